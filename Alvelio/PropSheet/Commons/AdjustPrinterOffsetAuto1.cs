using System;
using System.Windows.Forms;

namespace Alvelio.PropSheet.Commons
{
	/// <summary>
	/// 自動印刷位置調整: テスト用紙のスキャン
	/// </summary>
	/// <remarks>
	/// Second step of ItiDocument.AdjustOffsetAuto. Yes scans the printed test sheet; anything
	/// else ends the adjustment.
	/// </remarks>
	public partial class AdjustPrinterOffsetAuto1 : Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdjustPrinterOffsetAuto1 ()
		{
			InitializeComponent ();
		}
	}
}
