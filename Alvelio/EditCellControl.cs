/*
 * Bordered text box whose key-down handler inserts a CRLF at the caret when Return arrives with a
 * null sender, then moves the caret past it.
 */
using System.Windows.Forms;

namespace Alvelio
{	
	public class EditCellControl : TextBox
	{
		public EditCellControl()
		{ 
			BorderStyle = BorderStyle.FixedSingle;
		}

		public void EditKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyValue == (int)Keys.Return && sender == null)
			{
				int selectIndex = this.SelectionStart;

				if (Text.Length == 0)
				{
					Text += "\r\n";
				}
				else
				{
					string tmpStr = Text.Substring(0, selectIndex);
					tmpStr += "\r\n" + Text.Substring(selectIndex);
					Text = tmpStr;
				}

				// Skips both inserted characters; caret 3 in "abcdef" gives "abc\r\ndef" with
				// caret 5.
				SelectionStart = selectIndex + 2;
			}
		}
	}
}
