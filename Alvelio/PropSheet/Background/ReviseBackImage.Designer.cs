namespace Alvelio.PropSheet.Background
{
    partial class ReviseBackImage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReviseBackImage));
            this.buttonZoomOut = new System.Windows.Forms.Button();
            this.buttonZoomIn = new System.Windows.Forms.Button();
            this.labelColor = new System.Windows.Forms.Label();
            this.labelB = new System.Windows.Forms.Label();
            this.labelG = new System.Windows.Forms.Label();
            this.labelR = new System.Windows.Forms.Label();
            this.paneSelectCursor = new System.Windows.Forms.Panel();
            this.radioButtonLargest = new System.Windows.Forms.RadioButton();
            this.radioButtonLarge = new System.Windows.Forms.RadioButton();
            this.radioButtonMiddle = new System.Windows.Forms.RadioButton();
            this.radioButtonSmall = new System.Windows.Forms.RadioButton();
            this.panelForScroll = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.radioButtonSelect = new System.Windows.Forms.RadioButton();
            this.radioButtonEraser = new System.Windows.Forms.RadioButton();
            this.radioButtonPickColor = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.paneSelectCursor.SuspendLayout();
            this.panelForScroll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.buttonZoomOut);
            groupBox1.Controls.Add(this.buttonZoomIn);
            groupBox1.Location = new System.Drawing.Point(396, 235);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(84, 94);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "拡大/縮小";
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.Location = new System.Drawing.Point(13, 60);
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Size = new System.Drawing.Size(56, 23);
            this.buttonZoomOut.TabIndex = 1;
            this.buttonZoomOut.Text = "縮小";
            this.buttonZoomOut.UseVisualStyleBackColor = true;
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.Location = new System.Drawing.Point(13, 29);
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Size = new System.Drawing.Size(56, 23);
            this.buttonZoomIn.TabIndex = 0;
            this.buttonZoomIn.Text = "拡大";
            this.buttonZoomIn.UseVisualStyleBackColor = true;
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.labelColor);
            groupBox2.Controls.Add(this.labelB);
            groupBox2.Controls.Add(this.labelG);
            groupBox2.Controls.Add(this.labelR);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new System.Drawing.Point(395, 342);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(85, 95);
            groupBox2.TabIndex = 6;
            groupBox2.TabStop = false;
            groupBox2.Text = "選択された色";
            // 
            // labelColor
            // 
            this.labelColor.BackColor = System.Drawing.SystemColors.Window;
            this.labelColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelColor.Location = new System.Drawing.Point(14, 69);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(56, 23);
            this.labelColor.TabIndex = 2;
            this.labelColor.Click += new System.EventHandler(this.labelColor_Click);
            // 
            // labelB
            // 
            this.labelB.AutoSize = true;
            this.labelB.Location = new System.Drawing.Point(37, 51);
            this.labelB.Name = "labelB";
            this.labelB.Size = new System.Drawing.Size(35, 13);
            this.labelB.TabIndex = 1;
            this.labelB.Text = "label4";
            // 
            // labelG
            // 
            this.labelG.AutoSize = true;
            this.labelG.Location = new System.Drawing.Point(37, 38);
            this.labelG.Name = "labelG";
            this.labelG.Size = new System.Drawing.Size(35, 13);
            this.labelG.TabIndex = 1;
            this.labelG.Text = "label4";
            // 
            // labelR
            // 
            this.labelR.AutoSize = true;
            this.labelR.Location = new System.Drawing.Point(37, 25);
            this.labelR.Name = "labelR";
            this.labelR.Size = new System.Drawing.Size(35, 13);
            this.labelR.TabIndex = 1;
            this.labelR.Text = "label4";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(13, 51);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(17, 13);
            label3.TabIndex = 0;
            label3.Text = "B:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(13, 38);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(18, 13);
            label2.TabIndex = 0;
            label2.Text = "G:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(13, 25);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(18, 13);
            label1.TabIndex = 0;
            label1.Text = "R:";
            // 
            // paneSelectCursor
            // 
            this.paneSelectCursor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.paneSelectCursor.Controls.Add(this.radioButtonLargest);
            this.paneSelectCursor.Controls.Add(this.radioButtonLarge);
            this.paneSelectCursor.Controls.Add(this.radioButtonMiddle);
            this.paneSelectCursor.Controls.Add(this.radioButtonSmall);
            this.paneSelectCursor.Location = new System.Drawing.Point(396, 85);
            this.paneSelectCursor.Name = "paneSelectCursor";
            this.paneSelectCursor.Size = new System.Drawing.Size(45, 144);
            this.paneSelectCursor.TabIndex = 4;
            // 
            // radioButtonLargest
            // 
            this.radioButtonLargest.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonLargest.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonLargest.FlatAppearance.BorderSize = 0;
            this.radioButtonLargest.FlatAppearance.CheckedBackColor = System.Drawing.Color.Blue;
            this.radioButtonLargest.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.radioButtonLargest.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.radioButtonLargest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonLargest.Image = global::Alvelio.Properties.Resources.erasersize3;
            this.radioButtonLargest.Location = new System.Drawing.Point(7, 106);
            this.radioButtonLargest.Name = "radioButtonLargest";
            this.radioButtonLargest.Size = new System.Drawing.Size(30, 30);
            this.radioButtonLargest.TabIndex = 3;
            this.radioButtonLargest.UseVisualStyleBackColor = false;
            this.radioButtonLargest.CheckedChanged += new System.EventHandler(this.radioButtonEraserSize_CheckedChanged);
            // 
            // radioButtonLarge
            // 
            this.radioButtonLarge.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonLarge.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonLarge.FlatAppearance.BorderSize = 0;
            this.radioButtonLarge.FlatAppearance.CheckedBackColor = System.Drawing.Color.Blue;
            this.radioButtonLarge.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.radioButtonLarge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.radioButtonLarge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonLarge.Image = global::Alvelio.Properties.Resources.erasersize2;
            this.radioButtonLarge.Location = new System.Drawing.Point(7, 73);
            this.radioButtonLarge.Name = "radioButtonLarge";
            this.radioButtonLarge.Size = new System.Drawing.Size(30, 30);
            this.radioButtonLarge.TabIndex = 2;
            this.radioButtonLarge.UseVisualStyleBackColor = false;
            this.radioButtonLarge.CheckedChanged += new System.EventHandler(this.radioButtonEraserSize_CheckedChanged);
            // 
            // radioButtonMiddle
            // 
            this.radioButtonMiddle.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonMiddle.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonMiddle.FlatAppearance.BorderSize = 0;
            this.radioButtonMiddle.FlatAppearance.CheckedBackColor = System.Drawing.Color.Blue;
            this.radioButtonMiddle.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.radioButtonMiddle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.radioButtonMiddle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonMiddle.Image = global::Alvelio.Properties.Resources.erasersize1;
            this.radioButtonMiddle.Location = new System.Drawing.Point(7, 40);
            this.radioButtonMiddle.Name = "radioButtonMiddle";
            this.radioButtonMiddle.Size = new System.Drawing.Size(30, 30);
            this.radioButtonMiddle.TabIndex = 1;
            this.radioButtonMiddle.UseVisualStyleBackColor = false;
            this.radioButtonMiddle.CheckedChanged += new System.EventHandler(this.radioButtonEraserSize_CheckedChanged);
            // 
            // radioButtonSmall
            // 
            this.radioButtonSmall.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonSmall.BackColor = System.Drawing.SystemColors.Control;
            this.radioButtonSmall.Checked = true;
            this.radioButtonSmall.FlatAppearance.BorderSize = 0;
            this.radioButtonSmall.FlatAppearance.CheckedBackColor = System.Drawing.Color.Blue;
            this.radioButtonSmall.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.radioButtonSmall.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            this.radioButtonSmall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radioButtonSmall.Image = global::Alvelio.Properties.Resources.erasersize0;
            this.radioButtonSmall.Location = new System.Drawing.Point(7, 7);
            this.radioButtonSmall.Name = "radioButtonSmall";
            this.radioButtonSmall.Size = new System.Drawing.Size(30, 30);
            this.radioButtonSmall.TabIndex = 0;
            this.radioButtonSmall.TabStop = true;
            this.radioButtonSmall.UseVisualStyleBackColor = false;
            this.radioButtonSmall.CheckedChanged += new System.EventHandler(this.radioButtonEraserSize_CheckedChanged);
            // 
            // panelForScroll
            // 
            this.panelForScroll.AutoScroll = true;
            this.panelForScroll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelForScroll.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelForScroll.Controls.Add(this.pictureBox);
            this.panelForScroll.Location = new System.Drawing.Point(12, 12);
            this.panelForScroll.Name = "panelForScroll";
            this.panelForScroll.Size = new System.Drawing.Size(378, 490);
            this.panelForScroll.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(337, 381);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseUp);
            // 
            // radioButtonSelect
            // 
            this.radioButtonSelect.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonSelect.AutoSize = true;
            this.radioButtonSelect.Checked = true;
            this.radioButtonSelect.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonSelect.Image")));
            this.radioButtonSelect.Location = new System.Drawing.Point(396, 12);
            this.radioButtonSelect.Name = "radioButtonSelect";
            this.radioButtonSelect.Size = new System.Drawing.Size(22, 21);
            this.radioButtonSelect.TabIndex = 1;
            this.radioButtonSelect.TabStop = true;
            this.radioButtonSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.radioButtonSelect.UseVisualStyleBackColor = true;
            this.radioButtonSelect.CheckedChanged += new System.EventHandler(this.radioButtonTool_CheckedChanged);
            // 
            // radioButtonEraser
            // 
            this.radioButtonEraser.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonEraser.AutoSize = true;
            this.radioButtonEraser.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonEraser.Image")));
            this.radioButtonEraser.Location = new System.Drawing.Point(396, 35);
            this.radioButtonEraser.Name = "radioButtonEraser";
            this.radioButtonEraser.Size = new System.Drawing.Size(22, 21);
            this.radioButtonEraser.TabIndex = 2;
            this.radioButtonEraser.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.radioButtonEraser.UseVisualStyleBackColor = true;
            this.radioButtonEraser.CheckedChanged += new System.EventHandler(this.radioButtonTool_CheckedChanged);
            // 
            // radioButtonPickColor
            // 
            this.radioButtonPickColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.radioButtonPickColor.AutoSize = true;
            this.radioButtonPickColor.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonPickColor.Image")));
            this.radioButtonPickColor.Location = new System.Drawing.Point(396, 58);
            this.radioButtonPickColor.Name = "radioButtonPickColor";
            this.radioButtonPickColor.Size = new System.Drawing.Size(22, 21);
            this.radioButtonPickColor.TabIndex = 3;
            this.radioButtonPickColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.radioButtonPickColor.UseVisualStyleBackColor = true;
            this.radioButtonPickColor.CheckedChanged += new System.EventHandler(this.radioButtonTool_CheckedChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(396, 443);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(395, 479);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ReviseBackImage
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(493, 514);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.paneSelectCursor);
            this.Controls.Add(this.radioButtonPickColor);
            this.Controls.Add(this.radioButtonEraser);
            this.Controls.Add(this.radioButtonSelect);
            this.Controls.Add(this.panelForScroll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReviseBackImage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "背景画像の修正";
            this.Load += new System.EventHandler(this.ReviseBackImage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ReviseBackImage_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReviseBackImage_KeyDown);
            groupBox1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.paneSelectCursor.ResumeLayout(false);
            this.panelForScroll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioButtonSelect;
        private System.Windows.Forms.RadioButton radioButtonEraser;
        private System.Windows.Forms.RadioButton radioButtonPickColor;
        private System.Windows.Forms.RadioButton radioButtonLargest;
        private System.Windows.Forms.RadioButton radioButtonLarge;
        private System.Windows.Forms.RadioButton radioButtonMiddle;
        private System.Windows.Forms.RadioButton radioButtonSmall;
        private System.Windows.Forms.Button buttonZoomOut;
        private System.Windows.Forms.Button buttonZoomIn;
        private System.Windows.Forms.Label labelB;
        private System.Windows.Forms.Label labelG;
        private System.Windows.Forms.Label labelR;
        public System.Windows.Forms.Label labelColor;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Panel panelForScroll;
        private System.Windows.Forms.Panel paneSelectCursor;
    }
}
