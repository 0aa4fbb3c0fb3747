namespace Alvelio.PropSheet.Commons
{
	partial class ReplaceString
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			this.butClose = new System.Windows.Forms.Button ();
			this.butNext = new System.Windows.Forms.Button ();
			this.textFind = new System.Windows.Forms.TextBox ();
			this.checkIdentWH = new System.Windows.Forms.CheckBox ();
			this.checkMatchAll = new System.Windows.Forms.CheckBox ();
			this.groupBox1 = new System.Windows.Forms.GroupBox ();
			this.checkTable = new System.Windows.Forms.CheckBox ();
			this.checkRect = new System.Windows.Forms.CheckBox ();
			this.label1 = new System.Windows.Forms.Label ();
			this.checkIdentCaptain = new System.Windows.Forms.CheckBox ();
			this.butReplace = new System.Windows.Forms.Button ();
			this.butRplaceAll = new System.Windows.Forms.Button ();
			this.label2 = new System.Windows.Forms.Label ();
			this.textReplace = new System.Windows.Forms.TextBox ();
			this.groupBox1.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// butClose
			// 
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butClose.Location = new System.Drawing.Point (496, 50);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size (75, 23);
			this.butClose.TabIndex = 8;
			this.butClose.Text = "閉じる";
			this.butClose.UseVisualStyleBackColor = true;
			this.butClose.Click += new System.EventHandler (this.butClose_Click);
			// 
			// butNext
			// 
			this.butNext.Location = new System.Drawing.Point (496, 12);
			this.butNext.Name = "butNext";
			this.butNext.Size = new System.Drawing.Size (75, 23);
			this.butNext.TabIndex = 5;
			this.butNext.Text = "次を検索";
			this.butNext.UseVisualStyleBackColor = true;
			this.butNext.Click += new System.EventHandler (this.butNext_Click);
			// 
			// textFind
			// 
			this.textFind.Location = new System.Drawing.Point (79, 12);
			this.textFind.Name = "textFind";
			this.textFind.Size = new System.Drawing.Size (341, 20);
			this.textFind.TabIndex = 0;
			this.textFind.TextChanged += new System.EventHandler (this.textFind_TextChanged);
			// 
			// checkIdentWH
			// 
			this.checkIdentWH.AutoSize = true;
			this.checkIdentWH.Location = new System.Drawing.Point (223, 137);
			this.checkIdentWH.Name = "checkIdentWH";
			this.checkIdentWH.Size = new System.Drawing.Size (139, 17);
			this.checkIdentWH.TabIndex = 4;
			this.checkIdentWH.Text = "全角/半角を区別する。";
			this.checkIdentWH.UseVisualStyleBackColor = true;
			// 
			// checkMatchAll
			// 
			this.checkMatchAll.AutoSize = true;
			this.checkMatchAll.Location = new System.Drawing.Point (223, 114);
			this.checkMatchAll.Name = "checkMatchAll";
			this.checkMatchAll.Size = new System.Drawing.Size (258, 17);
			this.checkMatchAll.TabIndex = 3;
			this.checkMatchAll.Text = "完全な同一オブジェクトまたはｾﾙだけを検索する。";
			this.checkMatchAll.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add (this.checkTable);
			this.groupBox1.Controls.Add (this.checkRect);
			this.groupBox1.Location = new System.Drawing.Point (12, 79);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size (117, 70);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "検索領域";
			// 
			// checkTable
			// 
			this.checkTable.AutoSize = true;
			this.checkTable.Checked = true;
			this.checkTable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkTable.Location = new System.Drawing.Point (6, 42);
			this.checkTable.Name = "checkTable";
			this.checkTable.Size = new System.Drawing.Size (66, 17);
			this.checkTable.TabIndex = 1;
			this.checkTable.Text = "表データ";
			this.checkTable.UseVisualStyleBackColor = true;
			// 
			// checkRect
			// 
			this.checkRect.AutoSize = true;
			this.checkRect.Checked = true;
			this.checkRect.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkRect.Location = new System.Drawing.Point (6, 19);
			this.checkRect.Name = "checkRect";
			this.checkRect.Size = new System.Drawing.Size (101, 17);
			this.checkRect.TabIndex = 0;
			this.checkRect.Text = "文字オブジェクト";
			this.checkRect.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point (9, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (64, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "検索単語 : ";
			// 
			// checkIdentCaptain
			// 
			this.checkIdentCaptain.AutoSize = true;
			this.checkIdentCaptain.Location = new System.Drawing.Point (223, 91);
			this.checkIdentCaptain.Name = "checkIdentCaptain";
			this.checkIdentCaptain.Size = new System.Drawing.Size (169, 17);
			this.checkIdentCaptain.TabIndex = 2;
			this.checkIdentCaptain.Text = "大文字と小文字を 区別する。";
			this.checkIdentCaptain.UseVisualStyleBackColor = true;
			// 
			// butReplace
			// 
			this.butReplace.Location = new System.Drawing.Point (497, 88);
			this.butReplace.Name = "butReplace";
			this.butReplace.Size = new System.Drawing.Size (75, 23);
			this.butReplace.TabIndex = 6;
			this.butReplace.Text = "置換";
			this.butReplace.UseVisualStyleBackColor = true;
			this.butReplace.Click += new System.EventHandler (this.butReplace_Click);
			// 
			// butRplaceAll
			// 
			this.butRplaceAll.Location = new System.Drawing.Point (496, 126);
			this.butRplaceAll.Name = "butRplaceAll";
			this.butRplaceAll.Size = new System.Drawing.Size (75, 23);
			this.butRplaceAll.TabIndex = 7;
			this.butRplaceAll.Text = "すべて 置換";
			this.butRplaceAll.UseVisualStyleBackColor = true;
			this.butRplaceAll.Click += new System.EventHandler (this.butRplaceAll_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point (9, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (64, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "置換単語 : ";
			// 
			// textReplace
			// 
			this.textReplace.Location = new System.Drawing.Point (79, 45);
			this.textReplace.Name = "textReplace";
			this.textReplace.Size = new System.Drawing.Size (341, 20);
			this.textReplace.TabIndex = 1;
			this.textReplace.TextChanged += new System.EventHandler (this.textReplace_TextChanged);
			// 
			// ReplaceString
			// 
			this.AcceptButton = this.butNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butClose;
			this.ClientSize = new System.Drawing.Size (592, 166);
			this.Controls.Add (this.butRplaceAll);
			this.Controls.Add (this.butReplace);
			this.Controls.Add (this.butClose);
			this.Controls.Add (this.butNext);
			this.Controls.Add (this.textReplace);
			this.Controls.Add (this.textFind);
			this.Controls.Add (this.checkIdentWH);
			this.Controls.Add (this.checkMatchAll);
			this.Controls.Add (this.groupBox1);
			this.Controls.Add (this.label2);
			this.Controls.Add (this.label1);
			this.Controls.Add (this.checkIdentCaptain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplaceString";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "置換";
			this.groupBox1.ResumeLayout (false);
			this.groupBox1.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		private System.Windows.Forms.Button butClose;
		private System.Windows.Forms.Button butNext;
		private System.Windows.Forms.TextBox textFind;
		private System.Windows.Forms.CheckBox checkIdentWH;
		private System.Windows.Forms.CheckBox checkMatchAll;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkTable;
		private System.Windows.Forms.CheckBox checkRect;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkIdentCaptain;
		private System.Windows.Forms.Button butReplace;
		private System.Windows.Forms.Button butRplaceAll;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textReplace;
	}
}
