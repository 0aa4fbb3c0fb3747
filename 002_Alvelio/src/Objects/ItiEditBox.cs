using System.Drawing;
using System.Windows.Forms;

namespace Alvelio.Objects
{
	/// <summary>
	/// テキスト枠の上で文字を直接編集するコントロール
	/// </summary>
	internal class ItiEditBox : RichTextBox
	{
		public ItiRect m_itiRect = null;

		public ItiTextAlignment AlignTextHorizon { get; set; }
		public ItiTextAlignment AlignTextVertical { get; set; }
		public float CharDistance { get; set; }
		public float LineSpace { get; set; }
		public bool FontAutoSize { get; set; }
		public bool NoWrap { get; set; }
		public bool Vertical { get; set; }

		private Padding m_padMargin = new Padding(0);
		public Padding GetMargin() { return m_padMargin; }
		public void SetMargin(Padding padding) { m_padMargin = padding; }

		public void AddText(string strText) { SelectedText = strText; }

		/// <summary>テキスト枠の上に開いて、その文字を編集する</summary>
		public void BeginEdit(ItiRect itiRect) { m_itiRect = itiRect; }

		/// <summary>編集を終えて、文字をテキスト枠に書き戻す</summary>
		public void EndEdit() { }

		public float GetFirstFontSize() { return Font.Size; }
		public FontStyle GetFirstFontStyle() { return Font.Style; }
		public string GetFirstFontName() { return Font.Name; }
		public Color GetFirstFontColor() { return ForeColor; }

		public float GetSelectionFontSize() { return SelectionFont != null ? SelectionFont.Size : Font.Size; }
		public string GetSelectionFontName() { return SelectionFont != null ? SelectionFont.Name : Font.Name; }
		public Color GetSelectionFontColor() { return SelectionColor; }
		public int[] IsSameFontFormat() { return new int[8]; }

		public void SetFontName(string strName) { }
		public void SetSelectionFontName(string strName) { }
		public void SetSelectionFontSize(float fSize) { }
		public void SetSelectionFontColor(Color color) { SelectionColor = color; }
		public void SetSelectionFontStyle(FontStyle style, bool bSet) { }
		public void SetFontBoldStyle(bool bSet) { }
		public void SetFontItalicStyle(bool bSet) { }
		public void SetFontUnderlineStyle(bool bSet) { }
		public void SetFontStrikeStyle(bool bSet) { }
	}
}
