namespace Alvelio
{
	partial class LogoDlg
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureLogo;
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
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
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
