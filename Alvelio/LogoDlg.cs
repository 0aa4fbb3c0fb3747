/*
 * Shows the startup logo and closes it once another thread calls CloseLogo. A timer on the logo's
 * own thread polls the close flag every 100 ms, and WaitShown lets the main thread block until
 * OnShown has set the event.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Alvelio.Properties;

namespace Alvelio
{
	/// <summary>
	/// 起動時のロゴ。ItiApp.ThreadProc が別スレッドで表示し、メインウィンドウが表示されたら自分で閉じる。
	/// </summary>
	internal partial class LogoDlg : Form
	{
		/// <summary>
		/// Volatile because the main thread writes the flag and the logo thread's timer reads it.
		/// </summary>
		private static volatile bool m_bClose = false;
		private static ManualResetEvent m_eventShown = new ManualResetEvent(false);

		public LogoDlg()
		{
			InitializeComponent();
			pictureLogo.Image = Resources.Logo;
			ClientSize = Resources.Logo.Size;
		}

		/// <summary>
		/// ロゴのスレッドが動いていれば、ロゴが開き終わるまで待つ。Mono の GDI+ (libgdiplus) の文字の計測は
		/// スレッドをまたいで同時に使えないので、メインのスレッドはロゴが開くまで待つ。
		/// </summary>
		public static void WaitShown()
		{
			// The event stays set once the logo has appeared, so later calls return at once; the
			// wait never exceeds five seconds.
			if (ItiApp.threadLogo != null && ItiApp.threadLogo.IsAlive)
				m_eventShown.WaitOne(5000);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_eventShown.Set();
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
