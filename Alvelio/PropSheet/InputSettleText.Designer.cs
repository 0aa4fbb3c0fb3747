namespace Alvelio.PropSheet
{
	partial class InputSettleText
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
			this.textSettle = new System.Windows.Forms.TextBox ();
			this.butOK = new System.Windows.Forms.Button ();
			this.butCancel = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point (12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (52, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "定型文 : ";
			// 
			// textSettle
			// 
			this.textSettle.Location = new System.Drawing.Point (79, 12);
			this.textSettle.Name = "textSettle";
			this.textSettle.Size = new System.Drawing.Size (341, 20);
			this.textSettle.TabIndex = 0;
			// 
			// butOK
			// 
			this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOK.Location = new System.Drawing.Point (264, 48);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size (75, 23);
			this.butOK.TabIndex = 1;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler (this.butOK_Click);
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point (345, 48);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size (75, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "キャンセル";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// InputSettleText
			// 
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size (434, 84);
			this.Controls.Add (this.butCancel);
			this.Controls.Add (this.butOK);
			this.Controls.Add (this.textSettle);
			this.Controls.Add (this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputSettleText";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "定型文の入力";
			this.ResumeLayout (false);
			this.PerformLayout ();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textSettle;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butCancel;
	}
}
