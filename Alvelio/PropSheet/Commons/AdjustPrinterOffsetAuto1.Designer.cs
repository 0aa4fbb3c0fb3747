namespace Alvelio.PropSheet.Commons
{
	partial class AdjustPrinterOffsetAuto1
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
			this.butScan = new System.Windows.Forms.Button ();
			this.butCancel = new System.Windows.Forms.Button ();
			this.SuspendLayout ();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point (12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size (420, 80);
			this.labelMessage.TabIndex = 2;
			this.labelMessage.Text = "印刷したテスト用紙をスキャナにセットして、「スキャン」を押してください。\r\n\r\nテスト用紙は上端と左端を原稿台の角に合わせ、まっすぐにセットしてください。\r\nスキャンした画像からテスト枠の位置を読み取り、印刷位置を調整します。";
			// 
			// butScan
			// 
			this.butScan.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.butScan.Location = new System.Drawing.Point (222, 102);
			this.butScan.Name = "butScan";
			this.butScan.Size = new System.Drawing.Size (120, 23);
			this.butScan.TabIndex = 0;
			this.butScan.Text = "スキャン";
			this.butScan.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Location = new System.Drawing.Point (348, 102);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size (84, 23);
			this.butCancel.TabIndex = 1;
			this.butCancel.Text = "キャンセル";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// AdjustPrinterOffsetAuto1
			// 
			this.AcceptButton = this.butScan;
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ClientSize = new System.Drawing.Size (444, 137);
			this.Controls.Add (this.butCancel);
			this.Controls.Add (this.butScan);
			this.Controls.Add (this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdjustPrinterOffsetAuto1";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "自動印刷位置調整 - テスト用紙のスキャン";
			this.ResumeLayout (false);
		}

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button butScan;
		private System.Windows.Forms.Button butCancel;
	}
}
