namespace Alvelio
{
	partial class LogoDlg
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureLogo;
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Timer timerClose;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureLogo = new System.Windows.Forms.PictureBox();
			this.labelProduct = new System.Windows.Forms.Label();
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// labelProduct
			//
			this.labelProduct.AutoSize = true;
			this.labelProduct.BackColor = System.Drawing.Color.White;
			this.labelProduct.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 24F, System.Drawing.FontStyle.Bold);
			this.labelProduct.Location = new System.Drawing.Point(24, 24);
			this.labelProduct.Name = "labelProduct";
			//
			// pictureLogo
			//
			this.pictureLogo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureLogo.Name = "pictureLogo";
			this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// timerClose
			//
			this.timerClose.Enabled = true;
			this.timerClose.Interval = 100;
			this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
			//
			// LogoDlg
			//
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.pictureLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LogoDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
