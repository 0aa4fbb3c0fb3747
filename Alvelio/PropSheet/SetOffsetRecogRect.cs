using System;
using System.Windows.Forms;

namespace Alvelio.PropSheet.ItiRecogRegion
{
	/// <summary>
	/// 方形認識の認識オフセット設定フォーム
	/// </summary>
	/// <remarks>
	/// ItiDocument.RecogeRectangle runs the recognition only after OK and reads numericOffset.Value:
	/// each recognised box is shrunk by that many pixels of the background image on every side.
	/// </remarks>
	public partial class SetOffsetRecogRect : Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SetOffsetRecogRect ()
		{
			InitializeComponent ();
		}
	}
}
