namespace Alvelio.PropSheet.Commons
{
    partial class ItiCmmProp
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
            this.tabRectPrp = new System.Windows.Forms.TabControl();
            this.tabPageSize = new System.Windows.Forms.TabPage();
            this.checkLockLocationSize = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkMatainRate = new System.Windows.Forms.CheckBox();
            this.numericWidth = new System.Windows.Forms.TextBox();
            this.numericHeight = new System.Windows.Forms.TextBox();
            this.lblUnitHeight = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblUnitWidth = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numericY = new System.Windows.Forms.TextBox();
            this.numericX = new System.Windows.Forms.TextBox();
            this.lblUnitX = new System.Windows.Forms.Label();
            this.lblUnitY = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tabRectPrp.SuspendLayout();
            this.tabPageSize.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabRectPrp
            // 
            this.tabRectPrp.Controls.Add(this.tabPageSize);
            this.tabRectPrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRectPrp.Location = new System.Drawing.Point(0, 0);
            this.tabRectPrp.Name = "tabRectPrp";
            this.tabRectPrp.SelectedIndex = 0;
            this.tabRectPrp.Size = new System.Drawing.Size(895, 166);
            this.tabRectPrp.TabIndex = 1;
            this.tabRectPrp.VisibleChanged += new System.EventHandler(this.tabRectPrp_VisibleChanged);
            // 
            // tabPageSize
            // 
            this.tabPageSize.Controls.Add(this.checkLockLocationSize);
            this.tabPageSize.Controls.Add(this.groupBox4);
            this.tabPageSize.Controls.Add(this.groupBox3);
            this.tabPageSize.Location = new System.Drawing.Point(4, 22);
            this.tabPageSize.Name = "tabPageSize";
            this.tabPageSize.Size = new System.Drawing.Size(887, 140);
            this.tabPageSize.TabIndex = 3;
            this.tabPageSize.Text = "位置とサイズ";
            this.tabPageSize.UseVisualStyleBackColor = true;
            this.tabPageSize.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage_Rect_Paint);
            // 
            // checkLockLocationSize
            // 
            this.checkLockLocationSize.AutoSize = true;
            this.checkLockLocationSize.Location = new System.Drawing.Point(400, 23);
            this.checkLockLocationSize.Name = "checkLockLocationSize";
            this.checkLockLocationSize.Size = new System.Drawing.Size(129, 17);
            this.checkLockLocationSize.TabIndex = 2;
            this.checkLockLocationSize.Text = "オブジェクトを固定する";
            this.checkLockLocationSize.UseVisualStyleBackColor = true;
            this.checkLockLocationSize.CheckedChanged += new System.EventHandler(this.checkLockLocationSize_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkMatainRate);
            this.groupBox4.Controls.Add(this.numericWidth);
            this.groupBox4.Controls.Add(this.numericHeight);
            this.groupBox4.Controls.Add(this.lblUnitHeight);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.lblUnitWidth);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Location = new System.Drawing.Point(9, 62);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(375, 74);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "オブジェクトのサイズ";
            // 
            // checkMatainRate
            // 
            this.checkMatainRate.AutoSize = true;
            this.checkMatainRate.Location = new System.Drawing.Point(10, 48);
            this.checkMatainRate.Name = "checkMatainRate";
            this.checkMatainRate.Size = new System.Drawing.Size(114, 17);
            this.checkMatainRate.TabIndex = 6;
            this.checkMatainRate.Text = "縦横比を保護する";
            this.checkMatainRate.UseVisualStyleBackColor = true;
            this.checkMatainRate.CheckedChanged += new System.EventHandler(this.checkMatainRate_CheckedChanged);
            // 
            // numericWidth
            // 
            this.numericWidth.Location = new System.Drawing.Point(62, 19);
            this.numericWidth.Name = "numericWidth";
            this.numericWidth.Size = new System.Drawing.Size(49, 20);
            this.numericWidth.TabIndex = 1;
            this.numericWidth.TextChanged += new System.EventHandler(this.numericWidth_TextChanged);
            this.numericWidth.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericWidth.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
            // 
            // numericHeight
            // 
            this.numericHeight.Location = new System.Drawing.Point(242, 19);
            this.numericHeight.Name = "numericHeight";
            this.numericHeight.Size = new System.Drawing.Size(49, 20);
            this.numericHeight.TabIndex = 4;
            this.numericHeight.TextChanged += new System.EventHandler(this.numericHeight_TextChanged);
            this.numericHeight.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericHeight.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
            // 
            // lblUnitHeight
            // 
            this.lblUnitHeight.AutoSize = true;
            this.lblUnitHeight.Location = new System.Drawing.Point(297, 23);
            this.lblUnitHeight.Name = "lblUnitHeight";
            this.lblUnitHeight.Size = new System.Drawing.Size(35, 13);
            this.lblUnitHeight.TabIndex = 5;
            this.lblUnitHeight.Text = "label7";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(203, 23);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "高さ：";
            // 
            // lblUnitWidth
            // 
            this.lblUnitWidth.AutoSize = true;
            this.lblUnitWidth.Location = new System.Drawing.Point(117, 23);
            this.lblUnitWidth.Name = "lblUnitWidth";
            this.lblUnitWidth.Size = new System.Drawing.Size(35, 13);
            this.lblUnitWidth.TabIndex = 2;
            this.lblUnitWidth.Text = "label7";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(31, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "幅：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numericY);
            this.groupBox3.Controls.Add(this.numericX);
            this.groupBox3.Controls.Add(this.lblUnitX);
            this.groupBox3.Controls.Add(this.lblUnitY);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new System.Drawing.Point(9, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(375, 53);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "オブジェクトの位置";
            // 
            // numericY
            // 
            this.numericY.Location = new System.Drawing.Point(242, 21);
            this.numericY.Name = "numericY";
            this.numericY.Size = new System.Drawing.Size(49, 20);
            this.numericY.TabIndex = 4;
            this.numericY.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericY.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
            // 
            // numericX
            // 
            this.numericX.Location = new System.Drawing.Point(62, 20);
            this.numericX.Name = "numericX";
            this.numericX.Size = new System.Drawing.Size(49, 20);
            this.numericX.TabIndex = 1;
            this.numericX.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericX.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
            // 
            // lblUnitX
            // 
            this.lblUnitX.AutoSize = true;
            this.lblUnitX.Location = new System.Drawing.Point(117, 24);
            this.lblUnitX.Name = "lblUnitX";
            this.lblUnitX.Size = new System.Drawing.Size(35, 13);
            this.lblUnitX.TabIndex = 2;
            this.lblUnitX.Text = "label7";
            // 
            // lblUnitY
            // 
            this.lblUnitY.AutoSize = true;
            this.lblUnitY.Location = new System.Drawing.Point(297, 24);
            this.lblUnitY.Name = "lblUnitY";
            this.lblUnitY.Size = new System.Drawing.Size(35, 13);
            this.lblUnitY.TabIndex = 5;
            this.lblUnitY.Text = "label7";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(187, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "縦位置：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "横位置：";
            // 
            // ItiCmmProp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 166);
            this.Controls.Add(this.tabRectPrp);
            this.Name = "ItiCmmProp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ItiCmmProp";
            this.tabRectPrp.ResumeLayout(false);
            this.tabPageSize.ResumeLayout(false);
            this.tabPageSize.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabRectPrp;
        private System.Windows.Forms.TabPage tabPageSize;
        private System.Windows.Forms.CheckBox checkLockLocationSize;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox checkMatainRate;
        private System.Windows.Forms.TextBox numericWidth;
        private System.Windows.Forms.TextBox numericHeight;
        private System.Windows.Forms.Label lblUnitHeight;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblUnitWidth;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox numericY;
        private System.Windows.Forms.TextBox numericX;
        private System.Windows.Forms.Label lblUnitX;
        private System.Windows.Forms.Label lblUnitY;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
    }
}
