using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alvelio.Extension
{
    public partial class ItiOpenItiImage
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TableLayoutPanel tablePreview;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Downloads", 5, 28);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("My Music", 33, 34);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("My Pictures", 35, 36);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Virtual CD v7", 5, 28, new System.Windows.Forms.TreeNode[] {
            treeNode9});
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Virtual CDs", 5, 28);
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Visual Studio 2008", 5, 28, new System.Windows.Forms.TreeNode[] {
            treeNode12});
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("My Documents", 9, 23, new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode10,
            treeNode11,
            treeNode13});
            this.btnSelectTransColor = new System.Windows.Forms.Button();
            this.labelTransColor = new System.Windows.Forms.Label();
            this.chkTransparent = new System.Windows.Forms.CheckBox();
            this.numStar = new System.Windows.Forms.NumericUpDown();
            this.cmbClipStyle = new System.Windows.Forms.ComboBox();
            this.chkFixRate = new System.Windows.Forms.CheckBox();
            this.pxPreview = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.browser = new Alvelio.Extension.ItiFileExplorer();
            tablePreview = new System.Windows.Forms.TableLayoutPanel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            tablePreview.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxPreview)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePreview
            // 
            tablePreview.BackColor = System.Drawing.Color.Transparent;
            tablePreview.ColumnCount = 3;
            tablePreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tablePreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tablePreview.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tablePreview.Controls.Add(groupBox1, 1, 2);
            tablePreview.Controls.Add(groupBox2, 1, 1);
            tablePreview.Controls.Add(this.chkFixRate, 1, 0);
            tablePreview.Controls.Add(this.pxPreview, 0, 0);
            tablePreview.Controls.Add(this.btnOK, 1, 3);
            tablePreview.Controls.Add(this.btnCancel, 2, 3);
            tablePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePreview.Location = new System.Drawing.Point(0, 0);
            tablePreview.Name = "tablelayPDF";
            tablePreview.RowCount = 4;
            tablePreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tablePreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tablePreview.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tablePreview.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tablePreview.Size = new System.Drawing.Size(477, 228);
            tablePreview.TabIndex = 2;
            // 
            // groupBox1
            // 
            tablePreview.SetColumnSpan(groupBox1, 2);
            groupBox1.Controls.Add(this.btnSelectTransColor);
            groupBox1.Controls.Add(this.labelTransColor);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(this.chkTransparent);
            groupBox1.Location = new System.Drawing.Point(264, 78);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(210, 70);
            groupBox1.TabIndex = 15;
            groupBox1.TabStop = false;
            groupBox1.Text = "透過色設定";
            // 
            // btnSelectTransColor
            // 
            this.btnSelectTransColor.AutoSize = true;
            this.btnSelectTransColor.Location = new System.Drawing.Point(112, 42);
            this.btnSelectTransColor.Name = "btnSelectTransColor";
            this.btnSelectTransColor.Size = new System.Drawing.Size(92, 23);
            this.btnSelectTransColor.TabIndex = 4;
            this.btnSelectTransColor.Text = "画像から選択...";
            this.btnSelectTransColor.UseVisualStyleBackColor = true;
            this.btnSelectTransColor.Click += new System.EventHandler(this.btnSelectTransColor_Click);
            // 
            // labelTransColor
            // 
            this.labelTransColor.BackColor = System.Drawing.SystemColors.Window;
            this.labelTransColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTransColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelTransColor.Location = new System.Drawing.Point(135, 16);
            this.labelTransColor.Name = "labelTransColor";
            this.labelTransColor.Size = new System.Drawing.Size(69, 23);
            this.labelTransColor.TabIndex = 2;
            this.labelTransColor.Click += new System.EventHandler(this.labelTransColor_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(77, 21);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(52, 13);
            label1.TabIndex = 1;
            label1.Text = "透過色 : ";
            // 
            // chkTransparent
            // 
            this.chkTransparent.AutoSize = true;
            this.chkTransparent.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTransparent.Location = new System.Drawing.Point(16, 19);
            this.chkTransparent.Name = "chkTransparent";
            this.chkTransparent.Size = new System.Drawing.Size(50, 17);
            this.chkTransparent.TabIndex = 0;
            this.chkTransparent.Text = "透過";
            this.chkTransparent.UseVisualStyleBackColor = true;
            this.chkTransparent.CheckedChanged += new System.EventHandler(this.chkTransparent_CheckedChanged);
            // 
            // groupBox2
            // 
            tablePreview.SetColumnSpan(groupBox2, 2);
            groupBox2.Controls.Add(this.numStar);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(this.cmbClipStyle);
            groupBox2.Location = new System.Drawing.Point(264, 26);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(210, 46);
            groupBox2.TabIndex = 14;
            groupBox2.TabStop = false;
            groupBox2.Text = "形状";
            // 
            // numStar
            // 
            this.numStar.Location = new System.Drawing.Point(158, 19);
            this.numStar.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numStar.Name = "numStar";
            this.numStar.Size = new System.Drawing.Size(46, 20);
            this.numStar.TabIndex = 2;
            this.numStar.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numStar.ValueChanged += new System.EventHandler(this.numStar_ValueChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(118, 23);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(37, 13);
            label2.TabIndex = 1;
            label2.Text = "角数 :";
            // 
            // cmbClipStyle
            // 
            this.cmbClipStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClipStyle.FormattingEnabled = true;
            this.cmbClipStyle.Items.AddRange(new object[] {
            "なし",
            "楕円",
            "丸い四角形",
            "星形",
            "ひし形",
            "ﾊｰﾄ形"});
            this.cmbClipStyle.Location = new System.Drawing.Point(6, 19);
            this.cmbClipStyle.Name = "cmbClipStyle";
            this.cmbClipStyle.Size = new System.Drawing.Size(86, 21);
            this.cmbClipStyle.TabIndex = 0;
            this.cmbClipStyle.SelectedIndexChanged += new System.EventHandler(this.cmbClipStyle_SelectedIndexChanged);
            // 
            // chkFixRate
            // 
            this.chkFixRate.AutoSize = true;
            this.chkFixRate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            tablePreview.SetColumnSpan(this.chkFixRate, 2);
            this.chkFixRate.Location = new System.Drawing.Point(264, 3);
            this.chkFixRate.Name = "chkFixRate";
            this.chkFixRate.Size = new System.Drawing.Size(86, 17);
            this.chkFixRate.TabIndex = 13;
            this.chkFixRate.Text = "縦横比保護";
            this.chkFixRate.UseVisualStyleBackColor = true;
            this.chkFixRate.CheckedChanged += new System.EventHandler(this.chkFixRate_CheckedChanged);
            // 
            // pxPreview
            // 
            this.pxPreview.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pxPreview.Location = new System.Drawing.Point(3, 3);
            this.pxPreview.Name = "pxPreview";
            tablePreview.SetRowSpan(this.pxPreview, 4);
            this.pxPreview.Size = new System.Drawing.Size(255, 222);
            this.pxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pxPreview.TabIndex = 1;
            this.pxPreview.TabStop = false;
            this.pxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pxPreview_Paint);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(264, 154);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(399, 154);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(5, 5);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.browser);
            this.splitContainer3.Panel2.Controls.Add(tablePreview);
            this.splitContainer3.Size = new System.Drawing.Size(477, 481);
            this.splitContainer3.SplitterDistance = 249;
            this.splitContainer3.TabIndex = 4;
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.FileFilter = "All Files(*.*)|*.*||";
            this.browser.ListViewMode = System.Windows.Forms.View.LargeIcon;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.Name = "browser";
            treeNode6.ImageIndex = 5;
            treeNode6.Name = "Downloads";
            treeNode6.SelectedImageIndex = 28;
            treeNode6.Text = "Downloads";
            treeNode7.ImageIndex = 33;
            treeNode7.Name = "My Music";
            treeNode7.SelectedImageIndex = 34;
            treeNode7.Text = "My Music";
            treeNode8.ImageIndex = 35;
            treeNode8.Name = "My Pictures";
            treeNode8.SelectedImageIndex = 36;
            treeNode8.Text = "My Pictures";
            treeNode9.Name = "";
            treeNode9.Text = "";
            treeNode10.ImageIndex = 5;
            treeNode10.Name = "Virtual CD v7";
            treeNode10.SelectedImageIndex = 28;
            treeNode10.Text = "Virtual CD v7";
            treeNode11.ImageIndex = 5;
            treeNode11.Name = "Virtual CDs";
            treeNode11.SelectedImageIndex = 28;
            treeNode11.Text = "Virtual CDs";
            treeNode12.Name = "";
            treeNode12.Text = "";
            treeNode13.ImageIndex = 5;
            treeNode13.Name = "Visual Studio 2008";
            treeNode13.SelectedImageIndex = 28;
            treeNode13.Text = "Visual Studio 2008";
            treeNode14.ImageIndex = 9;
            treeNode14.Name = "My Documents";
            treeNode14.SelectedImageIndex = 23;
            treeNode14.Text = "My Documents";
            this.browser.SelectedNode = treeNode14;
            this.browser.Size = new System.Drawing.Size(477, 249);
            this.browser.SplitterDistance = 100;
            this.browser.TabIndex = 0;
            this.browser.SelectedFileChanged += new Alvelio.Extension.SelectedFileChangedEventHandler(this.browser_SelectedFileChanged);
            // 
            // ItiOpenItiImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 491);
            this.Controls.Add(this.splitContainer3);
            this.Name = "ItiOpenItiImage";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "ItiOpenItiImage";
            tablePreview.ResumeLayout(false);
            tablePreview.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxPreview)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PictureBox pxPreview;
        private Button btnOK;
        private Button btnCancel;
        private SplitContainer splitContainer3;
        private ItiFileExplorer browser;
        private CheckBox chkFixRate;
        private NumericUpDown numStar;
        private ComboBox cmbClipStyle;
        private Label labelTransColor;
        private CheckBox chkTransparent;
        private Button btnSelectTransColor;
    }
}
