namespace Alvelio.PropSheet
{
	partial class ChangeRectField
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
			this.label1 = new System.Windows.Forms.Label ();
			this.labelOldFiled = new System.Windows.Forms.Label ();
			this.label2 = new System.Windows.Forms.Label ();
			this.numNewField = new System.Windows.Forms.NumericUpDown ();
			this.butOK = new System.Windows.Forms.Button ();
			this.butCancel = new System.Windows.Forms.Button ();
			((System.ComponentModel.ISupportInitialize)(this.numNewField)).BeginInit ();
			this.SuspendLayout ();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point (12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (124, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "現在のフィールド番号 : ";
			// 
			// labelOldFiled
			// 
			this.labelOldFiled.AutoSize = true;
			this.labelOldFiled.Location = new System.Drawing.Point (152, 15);
			this.labelOldFiled.Name = "labelOldFiled";
			this.labelOldFiled.Size = new System.Drawing.Size (13, 13);
			this.labelOldFiled.TabIndex = 5;
			this.labelOldFiled.Text = "0";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point (12, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (124, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "新しいフィールド番号 : ";
			// 
			// numNewField
			// 
			this.numNewField.Location = new System.Drawing.Point (152, 43);
			this.numNewField.Maximum = new decimal (new int [] {
			2001,
			0,
			0,
			0});
			this.numNewField.Minimum = new decimal (new int [] {
			1,
			0,
			0,
			0});
			this.numNewField.Name = "numNewField";
			this.numNewField.Size = new System.Drawing.Size (80, 20);
			this.numNewField.TabIndex = 0;
			this.numNewField.Value = new decimal (new int [] {
			1,
			0,
			0,
			0});
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point (96, 80);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size (75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point (177, 80);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size (75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "キャンセル";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// ChangeRectField
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size (264, 115);
			this.Controls.Add (this.butCancel);
			this.Controls.Add (this.butOK);
			this.Controls.Add (this.numNewField);
			this.Controls.Add (this.label2);
			this.Controls.Add (this.labelOldFiled);
			this.Controls.Add (this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeRectField";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "フィールド番号の変更";
			((System.ComponentModel.ISupportInitialize)(this.numNewField)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label labelOldFiled;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.NumericUpDown numNewField;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;
	}
}
