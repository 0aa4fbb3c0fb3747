using System;
using System.Windows.Forms;

namespace Alvelio.PropSheet
{
	/// <summary>
	/// 定型文の入力フォーム
	/// </summary>
	public partial class InputSettleText : Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strSettleText">編集する定型文(新規登録の時は空文字列)</param>
		public InputSettleText (string strSettleText)
		{
			InitializeComponent ();

			this.textSettle.Text = strSettleText;
		}

		/// <summary>
		/// 「OK」ボタンの処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void butOK_Click (object sender, EventArgs e)
		{
			// The callers clear ItiPrpRect.m_strSettleText before showing the dialog and read it
			// afterwards; only OK writes it, so Cancel (or an empty text) leaves it empty.
			ItiPrpRect.m_strSettleText = this.textSettle.Text;
		}
	}
}
