namespace Alvelio.PropSheet.Commons
{
	partial class AdjustPrinterOffsetAuto0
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
			this.labelMessage = new System.Windows.Forms.Label ();
			this.butPrint = new System.Windows.Forms.Button ();
			this.butPrinted = new System.Windows.Forms.Button ();
			this.butCancel = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point (12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size (420, 110);
			this.labelMessage.TabIndex = 3;
			this.labelMessage.Text = "プリンタの印刷位置を自動で調整します。\r\n\r\nはじめに、テスト用紙をA4縦で印刷します。\r\nA4の白紙をプリンタにセットして、「テスト用紙を印刷」を押してください。\r\n\r\nテスト用紙を印刷済みの場合は、「印刷済み」を押すとスキャンに進みます。";
			// 
			// butPrint
			// 
			this.butPrint.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.butPrint.Location = new System.Drawing.Point (96, 132);
			this.butPrint.Name = "butPrint";
			this.butPrint.Size = new System.Drawing.Size (120, 23);
			this.butPrint.TabIndex = 0;
			this.butPrint.Text = "テスト用紙を印刷";
			this.butPrint.UseVisualStyleBackColor = true;
			// 
			// butPrinted
			// 
			this.butPrinted.DialogResult = System.Windows.Forms.DialogResult.No;
			this.butPrinted.Location = new System.Drawing.Point (222, 132);
			this.butPrinted.Name = "butPrinted";
			this.butPrinted.Size = new System.Drawing.Size (120, 23);
			this.butPrinted.TabIndex = 1;
			this.butPrinted.Text = "印刷済み";
			this.butPrinted.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point (348, 132);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size (84, 23);
			this.butCancel.TabIndex = 2;
			this.butCancel.Text = "キャンセル";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// AdjustPrinterOffsetAuto0
			// 
			this.AcceptButton = this.butPrint;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size (444, 167);
			this.Controls.Add (this.butCancel);
			this.Controls.Add (this.butPrinted);
			this.Controls.Add (this.butPrint);
			this.Controls.Add (this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdjustPrinterOffsetAuto0";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "自動印刷位置調整 - テスト用紙の印刷";
			this.ResumeLayout (false);
		}

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Button butPrinted;
		private System.Windows.Forms.Button butCancel;
	}
}
