using System;
using System.Windows.Forms;
using Alvelio.Properties;

namespace Alvelio
{
	/// <summary>
	/// 起動時のロゴ。ItiApp.ThreadProc が別スレッドで表示し、メインウィンドウが表示されたら自分で閉じる。
	/// </summary>
	internal partial class LogoDlg : Form
	{
		private static volatile bool m_bClose = false;

		public LogoDlg()
		{
			InitializeComponent();
			pictureLogo.Image = Resources.Logo;
			ClientSize = Resources.Logo.Size;
			labelProduct.Text = Application.ProductName;
		}

		/// <summary>メインウィンドウが表示されたときに呼ぶ</summary>
		public static void CloseLogo()
		{
			m_bClose = true;
		}

		private void timerClose_Tick(object sender, EventArgs e)
		{
			if (m_bClose)
			{
				timerClose.Stop();
				Close();
			}
		}
	}
}
