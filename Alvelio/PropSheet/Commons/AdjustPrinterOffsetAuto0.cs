using System;
using System.Windows.Forms;

namespace Alvelio.PropSheet.Commons
{
	/// <summary>
	/// 自動印刷位置調整: テスト用紙の印刷
	/// </summary>
	/// <remarks>
	/// First step of ItiDocument.AdjustOffsetAuto. Yes prints the test sheet and goes on to the
	/// scan, No (already printed) goes straight to the scan, Cancel ends the adjustment.
	/// </remarks>
	public partial class AdjustPrinterOffsetAuto0 : Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdjustPrinterOffsetAuto0 ()
		{
			InitializeComponent ();
		}
	}
}
