namespace Alvelio.PropSheet.ItiRecogRegion
{
	partial class SetOffsetRecogRect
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
			this.labelExplain = new System.Windows.Forms.Label ();
			this.label1 = new System.Windows.Forms.Label ();
			this.numericOffset = new System.Windows.Forms.NumericUpDown ();
			this.label2 = new System.Windows.Forms.Label ();
			this.butOK = new System.Windows.Forms.Button ();
			this.butCancel = new System.Windows.Forms.Button ();
			((System.ComponentModel.ISupportInitialize)(this.numericOffset)).BeginInit ();
			this.SuspendLayout ();
			// 
			// labelExplain
			// 
			this.labelExplain.Location = new System.Drawing.Point (12, 12);
			this.labelExplain.Name = "labelExplain";
			this.labelExplain.Size = new System.Drawing.Size (320, 60);
			this.labelExplain.TabIndex = 3;
			this.labelExplain.Text = "背景画像の枠を認識して文字オブジェクトを作成します。\r\n作成する文字オブジェクトは、認識した枠から\r\n認識オフセットの分だけ内側に小さくなります。";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point (12, 84);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (94, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "認識オフセット : ";
			// 
			// numericOffset
			// 
			this.numericOffset.Location = new System.Drawing.Point (120, 82);
			this.numericOffset.Maximum = new decimal (new int [] {
			100,
			0,
			0,
			0});
			this.numericOffset.Name = "numericOffset";
			this.numericOffset.Size = new System.Drawing.Size (60, 20);
			this.numericOffset.TabIndex = 0;
			this.numericOffset.Value = new decimal (new int [] {
			2,
			0,
			0,
			0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point (186, 84);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (46, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "ピクセル";
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point (176, 118);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size (75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point (257, 118);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size (75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "キャンセル";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// SetOffsetRecogRect
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size (344, 153);
			this.Controls.Add (this.butCancel);
			this.Controls.Add (this.butOK);
			this.Controls.Add (this.label2);
			this.Controls.Add (this.numericOffset);
			this.Controls.Add (this.label1);
			this.Controls.Add (this.labelExplain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetOffsetRecogRect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "方形認識";
			((System.ComponentModel.ISupportInitialize)(this.numericOffset)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		private System.Windows.Forms.Label labelExplain;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.NumericUpDown numericOffset;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;
	}
}
