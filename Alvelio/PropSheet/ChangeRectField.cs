using System;
using System.Windows.Forms;

namespace Alvelio.PropSheet
{
	/// <summary>
	/// フィールド番号の変更フォーム
	/// </summary>
	/// <remarks>
	/// The caller fills labelOldFiled and numNewField, and reads numNewField.Value after OK.
	/// numNewField runs from 1 to 2001: field n lives at row n - 1 of the 2001-row formula
	/// sheet, and GetAvailableRectIndex hands in at most MaxObjects + 1.
	/// </remarks>
	public partial class ChangeRectField : Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ChangeRectField ()
		{
			InitializeComponent ();
		}
	}
}
