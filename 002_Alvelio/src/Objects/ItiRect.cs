using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alvelio.Objects
{
	/// <summary>
	/// テキスト枠オブジェクト
	/// </summary>
	[Serializable]
	internal class ItiRect : ItiDrawObject
	{
		[NonSerialized] public static List<string> ListDateTimeFormat = new List<string>();
		[NonSerialized] public static string SpecialYear = "ggyy";

		public int m_nIndex = 0;
		public int m_nTransparent = 0;
		public bool m_bHideZero = false;
		public bool m_bIsCellAndMoving = false;
		public bool m_bNoBackColor = false;
		public bool m_bNoBackInPrint = false;
		public bool m_bNotPrinted = false;
		public bool m_bUseComma = false;
		public ItiCurrencySign m_enumCurrencyIdx = ItiCurrencySign.None;
		public ItiNumPoint m_enumNumPoint = ItiNumPoint.Auto;
		public ItiRoundMethod m_enumRound = ItiRoundMethod.Round;
		public string m_strNumerical = "";
		public string m_TableCellLabel = "";

		public string fontName = "";
		public float fontSize = 10.5f;
		public FontStyle fontStyle = FontStyle.Regular;
		public Color fontColor = Color.Black;

		private string m_strText = "";
		private string m_strTextFormat = "";
		private string m_strFormula = "";
		private string m_strDateTimeFormat = "";
		private ItiRectTextMode m_enumTextMode = ItiRectTextMode.Text;
		private ItiTextAlignment m_alignHorizon = ItiTextAlignment.Near;
		private ItiTextAlignment m_alignVertical = ItiTextAlignment.Near;
		private float m_fCharDistance = 0;
		private float m_fLineSpace = 0;
		private bool m_bFontAutoSize = false;
		private bool m_bNoWrap = false;
		private bool m_bVertical = false;
		private int m_nTableFieldIndex = -1;
		private int m_nTableRowIndex = 0;
		private Padding m_padMargin = new Padding(0);

		public ItiRect(ItiDocument itiDoc) : base(itiDoc) { }

		public string Text { get { return m_strText; } set { m_strText = value; } }
		public string TextFormat { get { return m_strTextFormat; } set { m_strTextFormat = value; } }
		public string Formula { get { return m_strFormula; } set { m_strFormula = value; } }
		public string DateTimeFormat { get { return m_strDateTimeFormat; } set { m_strDateTimeFormat = value; } }
		public ItiRectTextMode TextMode { get { return m_enumTextMode; } set { m_enumTextMode = value; } }
		public ItiTextAlignment AlignTextHorizon { get { return m_alignHorizon; } set { m_alignHorizon = value; } }
		public ItiTextAlignment AlignTextVertical { get { return m_alignVertical; } set { m_alignVertical = value; } }
		public float CharDistance { get { return m_fCharDistance; } set { m_fCharDistance = value; } }
		public float LineSpace { get { return m_fLineSpace; } set { m_fLineSpace = value; } }
		public bool FontAutoSize { get { return m_bFontAutoSize; } set { m_bFontAutoSize = value; } }
		public bool NoWrap { get { return m_bNoWrap; } set { m_bNoWrap = value; } }
		public bool Vertical { get { return m_bVertical; } set { m_bVertical = value; } }
		public int TableFieldIndex { get { return m_nTableFieldIndex; } set { m_nTableFieldIndex = value; } }
		public int TableRowIndex { get { return m_nTableRowIndex; } set { m_nTableRowIndex = value; } }

		public Padding GetMargin() { return m_padMargin; }
		public void SetMargin(Padding padding) { m_padMargin = padding; }

		public static void LoadDateTimeFormatList() { }

		public void AddText(string strText) { Text += strText; TextFormat = UnifiedTextFormat(Text); }
		public void BackgroundResized() { }
		public void InitTxtBound() { }
		public void Refresh() { }
		public void SetEmptyedDefaultFont() { }
		public void SetFontStyle(FontStyle style, bool bSet) { fontStyle = bSet ? fontStyle | style : fontStyle & ~style; }
		public void UpdateUserText(float fSize, FontStyle style, string strName, Color color) { }
		public void ReplaceText(string strFind, string strReplace, bool bMatchCase, bool bMatchWidth) { }
		public string UnifiedTextFormat(string strText) { return strText; }
		public string MakingFormatText(string strText, float fSize, FontStyle style, string strName, Color color) { return strText; }
		public string MakeFormatNumber() { return m_strNumerical; }
		public static bool RemoveFormatNumber(ref string strValue) { return true; }
		public int[] IsSameFontFormat() { return new int[8]; }

		public float GetFirstFontSize() { return fontSize; }
		public FontStyle GetFirstFontStyle() { return fontStyle; }
		public string GetFirstFontName() { return fontName; }
		public Color GetFirstFontColor() { return fontColor; }

		public ItiRect Clone()
		{
			return (ItiRect)MemberwiseClone();
		}
	}
}
