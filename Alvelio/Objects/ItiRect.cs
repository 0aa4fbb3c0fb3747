/*
 * A text frame on the document. Its visible text is kept as RTF in m_strTextFormat, parsed on
 * demand into ItiTextRun lists (cached in m_listRuns) and rebuilt with MakeTextFormat whenever
 * runs change. TextMode picks where the text comes from: a formula worked out on the formula
 * sheet, today's date, a table cell, or typed input. Refresh rebuilds the text for that mode, and
 * UpdateFormulaCell copies the shown value into the frame's row of the formula sheet so other
 * formulas can use it. Numbers are kept unformatted in m_strNumerical and shown through
 * FormatNumber. Drawing lays out each character itself in document pixels, using cached widths and
 * font metrics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Alvelio.Properties;

namespace Alvelio.Objects
{
	/// <summary>
	/// テキスト枠オブジェクト。表示する文字は TextFormat（RTF）に書式付きで持ち、
	/// 入力方法（TextMode）が手入力でなければ Refresh() で表の値、計算式の結果、今日の日付から作り直す。
	/// 文字の大きさ、余白、行間隔、文字間隔はポイントで持ち、背景画像の解像度で文書の単位（ピクセル）にする。
	/// </summary>
	[Serializable]
	internal class ItiRect : ItiDrawObject
	{
		#region 멤버 변수

		/// <summary>日付の表示方式の一覧（LoadDateTimeFormatList で作る）</summary>
		[NonSerialized] public static List<string> ListDateTimeFormat = new List<string>();
		/// <summary>和暦の年。一覧の SpecialYear.Substring(2)（"yy"）は和暦の年だけを表示する。</summary>
		[NonSerialized] public static string SpecialYear = "ggyy";

		/// <summary>フィールド番号（計算式の "n3"）。計算式シートでは SG 列の m_nIndex 行目。表のリンクのセルは -1。</summary>
		public int m_nIndex = 0;
		/// <summary>画面での背景の透明度（%）</summary>
		public int m_nTransparent = 0;
		/// <summary>
		/// When set, FormatNumber returns an empty string for a value that is zero after rounding.
		/// </summary>
		public bool m_bHideZero = false;
		/// <summary>表のリンクが移動中なのでセルを薄く描く</summary>
		[NonSerialized] public bool m_bIsCellAndMoving = false;
		/// <summary>
		/// No background fill on screen or in print.
		/// </summary>
		public bool m_bNoBackColor = false;
		/// <summary>
		/// No white background in print only; the screen background is still drawn.
		/// </summary>
		public bool m_bNoBackInPrint = false;
		/// <summary>
		/// Draw returns at once when printing.
		/// </summary>
		public bool m_bNotPrinted = false;
		/// <summary>
		/// Thousands separators in FormatNumber.
		/// </summary>
		public bool m_bUseComma = false;
		/// <summary>
		/// Currency sign, decimal digits and rounding used by FormatNumber.
		/// </summary>
		public ItiCurrencySign m_enumCurrencyIdx = ItiCurrencySign.None;
		public ItiNumPoint m_enumNumPoint = ItiNumPoint.Auto;
		public ItiRoundMethod m_enumRound = ItiRoundMethod.Round;
		/// <summary>表示している数値（書式なし）。数値でなければ空。</summary>
		public string m_strNumerical = "";
		/// <summary>表のリンクのセルの名前（"tB2"）。計算式シートの B2。</summary>
		public string m_TableCellLabel = "";

		/// <summary>
		/// The frame's default format, with size in points. It is used for runs whose RTF gives no
		/// font or colour, for empty text, and by UnifiedTextFormat.
		/// </summary>
		private string m_strFontName = "";
		private float m_fFontSize = 10.5f;
		private FontStyle m_fontStyle = FontStyle.Regular;
		private Color m_fontColor = Color.Black;

		/// <summary>
		/// Empty means no text; otherwise RTF, because the TextFormat setter wraps plain text in
		/// the frame format.
		/// </summary>
		private string m_strTextFormat = "";
		/// <summary>
		/// At most one of the formula, the date format and the table field (m_nTableFieldIndex) is
		/// active at a time; each setter clears the other two.
		/// </summary>
		private string m_strFormula = "";
		private string m_strDateTimeFormat = "";
		private ItiTextAlignment m_alignHorizon = ItiTextAlignment.Near;
		private ItiTextAlignment m_alignVertical = ItiTextAlignment.Near;
		private float m_fCharDistance = 0;
		private float m_fLineSpace = 0;
		private bool m_bFontAutoSize = false;
		private bool m_bNoWrap = false;
		private bool m_bVertical = false;
		private int m_nTableFieldIndex = -1;
		/// <summary>
		/// Row read from the table sheet in Field mode.
		/// </summary>
		private int m_nTableRowIndex = 0;
		private Padding m_padMargin = new Padding(0);

		/// <summary>TextFormat を読んだ結果（TextFormat が変わると作り直す）</summary>
		[NonSerialized] private List<ItiTextRun> m_listRuns = null;

		/// <summary>文字の幅（100 ピクセルの大きさで測った値、書体名・スタイル・文字ごと）</summary>
		private static readonly Dictionary<string, float> s_mapCharWidth = new Dictionary<string, float>();
		/// <summary>
		/// Created on first use on a 1 × 1 bitmap and shared by all frames for measuring.
		/// </summary>
		private static Graphics s_graphicsMeasure = null;
		/// <summary>
		/// Widths and metrics are measured at 100 pixels and divided by 100, which turns them into
		/// ratios per pixel of font size.
		/// </summary>
		private const float RefFontSize = 100f;
		/// <summary>
		/// Indexed by ItiCurrencySign: Yen 0, Dollar 1, Pound 2, Euro 3; None (-1) is ruled out
		/// before indexing.
		/// </summary>
		private static readonly string s_strCurrency = "¥$£€";
		private static readonly string s_strVerticalRotate = "ー－―‐…～〜()（）「」『』[]［］【】<>＜＞〈〉《》{}｛｝";

		#endregion

		#region 생성자

		/// <summary>新しいテキスト枠：空いているフィールド番号と、既定の書式（ItiRegistry.Default）</summary>
		public ItiRect(ItiDocument itiDoc) : base(itiDoc)
		{
			// Without a document m_nIndex stays 0, and the formula sheet code then leaves the
			// frame alone, because it needs an index of 1 or more.
			if (itiDoc != null)
				m_nIndex = itiDoc.GetAvailableRectIndex();

			// The registry's integer settings are cast to the enums without range checks.
			ItiRegistry reg = ItiRegistry.Default;
			m_strFontName = reg.FontName;
			m_fFontSize = reg.FontSize;
			m_fontStyle = reg.FontStyle;
			m_fontColor = reg.FontColor;
			m_bFontAutoSize = reg.FontAutoSize;
			m_alignHorizon = (ItiTextAlignment)reg.AlignTextHorizon;
			m_alignVertical = (ItiTextAlignment)reg.AlignTextVertical;
			m_fCharDistance = reg.CharDistance;
			m_fLineSpace = reg.LineSpace;
			m_bVertical = reg.StringVertical;
			m_bNoWrap = reg.NoWrap;
			m_bNotPrinted = reg.NotPrint;
			m_bNoBackInPrint = reg.NoBackInPrint;
			m_bNoBackColor = reg.NoBackColor;
			m_nTransparent = reg.DecimalTransparent;
			m_bHideZero = reg.HideZero;
			m_bUseComma = reg.Use1000;
			m_enumCurrencyIdx = (ItiCurrencySign)reg.Currency;
			m_enumNumPoint = (ItiNumPoint)reg.DecimalPoint;
			m_enumRound = (ItiRoundMethod)reg.DecimalRound;
		}

		#endregion

		#region 속성

		/// <summary>枠の書体名。文字全体の書体も変わる。</summary>
		public string fontName
		{
			get { return m_strFontName; }
			// The new name goes to every run as well; with empty text ChangeRuns does nothing, and
			// only the frame default changes.
			set { m_strFontName = value; ChangeRuns(delegate(ItiTextRun run) { run.m_strFontName = value; }); }
		}

		/// <summary>枠の文字の大きさ（ポイント）。文字全体の大きさも変わる。</summary>
		public float fontSize
		{
			get { return m_fFontSize; }
			set { m_fFontSize = value; ChangeRuns(delegate(ItiTextRun run) { run.m_fSize = value; }); }
		}

		/// <summary>枠の文字のスタイル。文字全体のスタイルも変わる。</summary>
		public FontStyle fontStyle
		{
			get { return m_fontStyle; }
			set { m_fontStyle = value; ChangeRuns(delegate(ItiTextRun run) { run.m_style = value; }); }
		}

		/// <summary>枠の文字の色。文字全体の色も変わる。</summary>
		public Color fontColor
		{
			get { return m_fontColor; }
			set { m_fontColor = value; ChangeRuns(delegate(ItiTextRun run) { run.m_color = value; }); }
		}

		/// <summary>表示している文字（改行は CR LF）</summary>
		public string Text
		{
			// Runs hold \n line breaks; the getter returns CR LF. Example: runs "A\nB" give
			// "A\r\nB".
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (ItiTextRun run in TextRuns)
					sb.Append(run.m_strText);
				return sb.ToString().Replace("\n", "\r\n");
			}
		}

		/// <summary>書式付きの文字（RTF）。空文字列は文字なし。RTF でない文字列は枠の書式の文字になる。</summary>
		public string TextFormat
		{
			get { return m_strTextFormat; }
			set
			{
				// Null becomes empty; text not starting with {\rtf is taken as plain text in the
				// frame format. Example: "abc" becomes RTF with the frame's font, size, style and
				// colour.
				string strFormat = value == null ? "" : value;
				if (strFormat != "" && !strFormat.StartsWith("{\\rtf"))
					strFormat = UnifiedTextFormat(strFormat);
				m_strTextFormat = strFormat;
				// The cache is dropped, so TextRuns parses the new RTF on its next read.
				m_listRuns = null;
			}
		}

		/// <summary>
		/// 計算式（"n1+n2*(tB2-1)"、n はフィールド番号、t は表のリンクのセル）。計算式シートの
		/// SG 列 m_nIndex 行目に入れ、結果は ItiApp.SheetFormula_CellChanged が MakeFormatNumber で表示する。
		/// 式を入れると日付とフィールドのリンクは外れる。読めない式は例外（InnerException に理由）。
		/// </summary>
		public string Formula
		{
			get { return m_strFormula; }
			set
			{
				// Everything is saved first, so it can all be restored if the sheet rejects the
				// formula.
				string strFormula = value == null ? "" : value;
				string strOldFormula = m_strFormula;
				string strOldDate = m_strDateTimeFormat;
				int nOldField = m_nTableFieldIndex;
				string strOldText = m_strTextFormat, strOldNumerical = m_strNumerical;
				m_strFormula = strFormula;
				// A non-empty formula clears the date and table links; an empty one leaves them as
				// they are.
				if (strFormula != "")
				{
					m_strDateTimeFormat = "";
					m_nTableFieldIndex = -1;
				}

				SheetView sheet = FormulaSheet;
				// With no sheet, or an index outside the sheet's rows, the formula is stored but
				// not worked out.
				if (sheet == null || m_nIndex < 1 || m_nIndex > sheet.RowCount)
					return;
				// The frame's value cell is row m_nIndex - 1 (indexes start at 1) in column
				// ItiDocument.MaxColumns.
				sheet.SetFormula(m_nIndex - 1, ItiDocument.MaxColumns, ToSheetFormula(strFormula));
				// An empty formula puts the frame's shown value back into its cell.
				if (strFormula == "")
				{
					UpdateFormulaCell();
					return;
				}
				// 式として読めなければ元に戻す
				if (Convert.ToString(sheet.GetValue(m_nIndex - 1, ItiDocument.MaxColumns)) == "#NAME?")
				{
					m_strFormula = strOldFormula;
					m_strDateTimeFormat = strOldDate;
					m_nTableFieldIndex = nOldField;
					// Restored through the setter, so the cached runs are dropped as well.
					TextFormat = strOldText;
					m_strNumerical = strOldNumerical;
					sheet.SetFormula(m_nIndex - 1, ItiDocument.MaxColumns, ToSheetFormula(strOldFormula));
					if (strOldFormula == "")
						UpdateFormulaCell();
					string strMess = string.Format(Resources.InvalidFormula, strFormula);
					// The outer and inner exceptions carry the same message, built from the
					// resource text and the rejected formula.
					throw new Exception(strMess, new FormatException(strMess));
				}
			}
		}

		/// <summary>日付の表示方式（ListDateTimeFormat の一つ）。空でなければ今日の日付を表示する。</summary>
		public string DateTimeFormat
		{
			get { return m_strDateTimeFormat; }
			set
			{
				string strFormat = value == null ? "" : value;
				// Setting the same value again does nothing and does not refresh.
				if (strFormat == m_strDateTimeFormat)
					return;
				if (strFormat != "")
				{
					// Cleared through the Formula setter, so the formula sheet cell is reset too.
					if (m_strFormula != "")
						Formula = "";
					m_nTableFieldIndex = -1;
				}
				m_strDateTimeFormat = strFormat;
				// An empty format only removes the date link; the shown text stays as it is.
				if (strFormat != "")
					Refresh();
			}
		}

		/// <summary>入力方法：計算式、日付、表のフィールド、手入力の順に決まる</summary>
		public ItiRectTextMode TextMode
		{
			// The order matters: a formula wins over a date, a date over a table link, because
			// ParsingItiXML can set several of these fields directly.
			get
			{
				if (m_strFormula != "")
					return ItiRectTextMode.Formula;
				if (m_strDateTimeFormat != "")
					return ItiRectTextMode.Date;
				// A field index of 0 or below means there is no table link.
				if (m_nTableFieldIndex > 0)
					return ItiRectTextMode.Field;
				return ItiRectTextMode.Text;
			}
		}

		public ItiTextAlignment AlignTextHorizon { get { return m_alignHorizon; } set { m_alignHorizon = value; } }
		public ItiTextAlignment AlignTextVertical { get { return m_alignVertical; } set { m_alignVertical = value; } }
		/// <summary>文字間隔（ポイント）</summary>
		public float CharDistance { get { return m_fCharDistance; } set { m_fCharDistance = value; } }
		/// <summary>行間隔（ポイント）</summary>
		public float LineSpace { get { return m_fLineSpace; } set { m_fLineSpace = value; } }
		/// <summary>文字が枠に入りきらなければ小さくする（折り返さない）</summary>
		public bool FontAutoSize { get { return m_bFontAutoSize; } set { m_bFontAutoSize = value; } }
		public bool NoWrap { get { return m_bNoWrap; } set { m_bNoWrap = value; } }
		/// <summary>縦書き</summary>
		public bool Vertical { get { return m_bVertical; } set { m_bVertical = value; } }

		/// <summary>表の列（1 から。0 以下はリンクなし）。リンクすると計算式と日付は外れ、表の値を表示する。</summary>
		public int TableFieldIndex
		{
			get { return m_nTableFieldIndex; }
			set
			{
				// The value is stored even when it is 0 or below, and then nothing else changes.
				m_nTableFieldIndex = value;
				if (value > 0)
				{
					if (m_strFormula != "")
						Formula = "";
					m_strDateTimeFormat = "";
					Refresh();
				}
			}
		}

		/// <summary>表示する表の行</summary>
		public int TableRowIndex { get { return m_nTableRowIndex; } set { m_nTableRowIndex = value; } }

		/// <summary>余白（ポイント）</summary>
		public Padding GetMargin() { return m_padMargin; }
		public void SetMargin(Padding padding) { m_padMargin = padding; }

		/// <summary>TextFormat の文字を書式ごとに分けたもの（変更しないこと）</summary>
		internal List<ItiTextRun> TextRuns
		{
			get
			{
				// Runs not given by the RTF take the frame's default format. The list is kept
				// until the TextFormat setter, BackgroundResized or InitTxtBound drops it; code
				// that needs to change runs works on CopyRuns instead.
				if (m_listRuns == null)
					m_listRuns = ParseTextFormat(m_strTextFormat, new ItiTextRun("", m_strFontName, m_fFontSize, m_fontStyle, m_fontColor));
				return m_listRuns;
			}
		}

		private ItiDocument Document
		{
			get
			{
				// In command-line mode the application-level document stands in; otherwise the
				// main window's document, or null when there is no main window.
				if (m_pDocument != null)
					return m_pDocument;
				if (ItiApp.IsProcessCommandLine)
					return ItiApp.itiDoc;
				MainFrame mainFrame = ItiApp.MainFrame;
				return mainFrame != null ? mainFrame.m_itiDoc : null;
			}
		}

		/// <summary>1 ポイントが文書の何ピクセルか（背景画像の解像度による）</summary>
		internal float PixelPerPoint
		{
			get
			{
				ItiDocument itiDoc = Document;
				// 解像度のない画像は 96 dpi
				if (itiDoc == null || itiDoc.m_bmpBackImage == null || itiDoc.m_bmpBackImage.HorizontalResolution <= 0)
					return 96f / 72f;
				// Example: a 300 dpi background gives 300 / 72 ≈ 4.17 document pixels per point,
				// so a 10.5 point font is 43.75 pixels; with no background, 96 / 72 ≈ 1.33.
				return itiDoc.m_bmpBackImage.HorizontalResolution / 72f;
			}
		}

		private static SheetView FormulaSheet
		{
			get
			{
				// Command-line mode uses the application-level formula sheet; otherwise the main
				// window's, or null when there is no window.
				if (ItiApp.IsProcessCommandLine)
					return ItiApp.fpSheetForFormula;
				MainFrame mainFrame = ItiApp.MainFrame;
				return mainFrame != null ? mainFrame.fpSheetForFormula : null;
			}
		}

		private static SheetView TableSheet
		{
			get
			{
				FpSpread spread = null;
				if (ItiApp.IsProcessCommandLine)
					spread = ItiApp.fpSpread;
				else if (ItiApp.MainFrame != null)
					spread = ItiApp.MainFrame.GetSpread();
				// Only the first sheet of the table is read; with no spread or no sheets the
				// result is null.
				return spread != null && spread.Sheets.Count > 0 ? spread.Sheets[0] : null;
			}
		}

		#endregion

		#region 入力方法

		/// <summary>起動時に日付の表示方式の一覧を作る</summary>
		public static void LoadDateTimeFormatList()
		{
			ListDateTimeFormat.Clear();
			// GetDateText compares the format with the same SpecialYear substring, so the
			// year-only entry here and the check there must stay built from the same expression.
			ListDateTimeFormat.AddRange(new string[] {
				"yyyy/MM/dd", "yyyy年M月d日", "ggyy年M月d日", "yyyy年M月d日(ddd)", "ggyy年M月d日(ddd)",
				"yy/MM/dd", "M月d日", "MM/dd", "yyyy", SpecialYear.Substring(2, SpecialYear.Length - 2), "MM", "dd", "ddd",
				"HH:mm", "H時m分" });
		}

		/// <summary>入力方法に従って表示する文字を作り直す</summary>
		public void Refresh()
		{
			switch (TextMode)
			{
				case ItiRectTextMode.Formula:
					{
						// 計算式シートに入れ直すと結果が SheetFormula_CellChanged から表示される
						SheetView sheet = FormulaSheet;
						// Only a valid sheet row gets the formula; otherwise the text stays as it
						// is.
						if (sheet != null && m_nIndex >= 1 && m_nIndex <= sheet.RowCount)
							sheet.SetFormula(m_nIndex - 1, ItiDocument.MaxColumns, ToSheetFormula(m_strFormula));
						break;
					}
				case ItiRectTextMode.Date:
					// A date is never treated as a number, and it replaces any per-run formatting
					// with the frame format.
					m_strNumerical = "";
					TextFormat = UnifiedTextFormat(GetDateText());
					UpdateFormulaCell();
					Invalidate();
					break;
				case ItiRectTextMode.Field:
					{
						SheetView sheet = TableSheet;
						// The field index is used directly as a sheet column and the row must lie
						// within the sheet; otherwise the text is left as it is.
						if (sheet == null || m_nTableFieldIndex >= sheet.ColumnCount || m_nTableRowIndex < 0 || m_nTableRowIndex >= sheet.RowCount)
							break;
						string strValue = Convert.ToString(sheet.GetValue(m_nTableRowIndex, m_nTableFieldIndex));
						string strNumber = strValue;
						// RemoveFormatNumber changes strNumber only when it succeeds, so strValue
						// stays the raw cell text for the non-numeric branch.
						if (RemoveFormatNumber(ref strNumber))
						{
							m_strNumerical = strNumber;
							MakeFormatNumber();
						}
						else
						{
							m_strNumerical = "";
							TextFormat = UnifiedTextFormat(strValue);
						}
						UpdateFormulaCell();
						Invalidate();
						break;
					}
				// Manual text: a number is formatted again, for example after the number settings
				// changed, and the value is copied to the sheet.
				default:
					if (m_strNumerical != "")
						MakeFormatNumber();
					UpdateFormulaCell();
					break;
			}
		}

		/// <summary>手で入れた文字（RTF）にする：数値なら数値の書式で表示し、計算式シートにも入れる</summary>
		internal void InputText(string strFormat)
		{
			// Example: input "1,234" parses as a number and is kept as "1234", then shown in the
			// frame's number format, which replaces any per-run formatting.
			TextFormat = strFormat;
			string strNumber = Text;
			if (RemoveFormatNumber(ref strNumber))
			{
				m_strNumerical = strNumber;
				MakeFormatNumber();
			}
			else
				m_strNumerical = "";
			UpdateFormulaCell();
		}

		/// <summary>文字を最後に足す（最後の文字の書式で）</summary>
		public void AddText(string strText)
		{
			// Works on copies, so the cached runs are not changed in place; with empty text the
			// copy is empty and a run in the frame format is added.
			List<ItiTextRun> listRuns = CopyRuns();
			if (listRuns.Count < 1)
				listRuns.Add(new ItiTextRun("", m_strFontName, m_fFontSize, m_fontStyle, m_fontColor));
			ItiTextRun runLast = listRuns[listRuns.Count - 1];
			// Line breaks are stored as \n in runs.
			runLast.m_strText += strText.Replace("\r\n", "\n").Replace("\r", "\n");
			InputText(MakeTextFormat(listRuns));
		}

		/// <summary>文字の中の strFind をすべて strReplace にする（置き換えた文字は見つかった所の書式）</summary>
		public void ReplaceText(string strFind, string strReplace, bool bMatchCase, bool bMatchWidth)
		{
			// An empty search string would match everywhere without moving i forward, so it is
			// ignored.
			if (strFind == null || strFind == "")
				return;
			strReplace = (strReplace == null ? "" : strReplace).Replace("\r\n", "\n");
			List<ItiTextRun> listRuns = TextRuns;
			StringBuilder sbPlain = new StringBuilder();
			// listOwner[i] is the run that holds plain character i, so each kept or replaced
			// character takes that run's format.
			List<int> listOwner = new List<int>();
			for (int r = 0; r < listRuns.Count; r++)
				foreach (char ch in listRuns[r].m_strText)
				{
					sbPlain.Append(ch);
					listOwner.Add(r);
				}
			// NormalizeForFind keeps a one-to-one mapping of characters, so the positions in
			// strPlain match those in sbPlain and listOwner.
			string strPlain = NormalizeForFind(sbPlain.ToString(), bMatchCase, bMatchWidth);
			string strKey = NormalizeForFind(strFind.Replace("\r\n", "\n"), bMatchCase, bMatchWidth);
			// No match leaves the frame untouched, with no number detection and no sheet update.
			if (strPlain.IndexOf(strKey, StringComparison.Ordinal) < 0)
				return;

			List<ItiTextRun> listNew = new List<ItiTextRun>();
			int i = 0;
			while (i < strPlain.Length)
			{
				// Matches are found left to right without overlap. Example: "aaa" with "aa"
				// replaced by "b" gives "ba".
				if (string.CompareOrdinal(strPlain, i, strKey, 0, strKey.Length) == 0)
				{
					// The replacement takes the format of the run that holds the first matched
					// character.
					AppendText(listNew, listRuns[listOwner[i]], strReplace);
					i += strKey.Length;
				}
				else
				{
					AppendText(listNew, listRuns[listOwner[i]], sbPlain[i].ToString());
					i++;
				}
			}
			// If everything was replaced by nothing, one empty run in the first run's format is
			// kept.
			if (listNew.Count < 1)
				listNew.Add(listRuns[0].CopyWith(""));
			// Goes through InputText, so number detection and the sheet cell follow the new text.
			InputText(MakeTextFormat(listNew));
		}

		private static string NormalizeForFind(string strText, bool bMatchCase, bool bMatchWidth)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in strText)
			{
				string strChar = ch.ToString();
				if (!bMatchWidth)
				{
					// When width is ignored, each character goes through ItiDocument.JaHalf2Full,
					// and the result is used only when it is a single character, which keeps
					// positions aligned.
					string strFull = ItiDocument.JaHalf2Full(strChar);
					if (strFull.Length == 1)
						strChar = strFull;
				}
				// Without case matching, each character is lowered with the current culture's
				// rules.
				sb.Append(bMatchCase ? strChar : strChar.ToLower());
			}
			return sb.ToString();
		}

		private static void AppendText(List<ItiTextRun> listRuns, ItiTextRun runFormat, string strText)
		{
			// Text with the same format as the last run is added to that run instead of starting a
			// new one.
			if (listRuns.Count > 0 && listRuns[listRuns.Count - 1].IsSameFormat(runFormat))
				listRuns[listRuns.Count - 1].m_strText += strText;
			else
				listRuns.Add(runFormat.CopyWith(strText));
		}

		/// <summary>今日の日付を DateTimeFormat で。"gg"（元号）と和暦の年は和暦で。</summary>
		private string GetDateText()
		{
			// The ja-JP culture uses the Japanese era calendar only for formats with "gg" or for
			// the year-only entry; any other format, for example "yyyy/MM/dd", keeps the Gregorian
			// calendar.
			CultureInfo culture = new CultureInfo("ja-JP");
			string strYear = SpecialYear.Substring(2, SpecialYear.Length - 2);
			if (m_strDateTimeFormat.Contains("gg") || m_strDateTimeFormat == strYear)
				culture.DateTimeFormat.Calendar = new JapaneseCalendar();
			return DateTime.Now.ToString(m_strDateTimeFormat, culture);
		}

		/// <summary>
		/// Example: "n1+n2*(tB2-1)" becomes "SG1+SG2*(B2-1)"; every n and t in the string is
		/// replaced.
		/// </summary>
		private static string ToSheetFormula(string strFormula)
		{
			// 式の "n3" は計算式シートの "SG3"、"tB2" は "B2"
			return strFormula.Replace("n", "SG").Replace("t", "");
		}

		/// <summary>
		/// 計算式シートの自分のセルに値を入れる（計算式の枠は式のまま）。日付と数値でない文字は表示文字、
		/// 数値は書式なしの値（ItiPrpRect.btnModifyField と同じ）。
		/// </summary>
		private void UpdateFormulaCell()
		{
			SheetView sheet = FormulaSheet;
			// Formula frames keep their formula in the cell, and without a sheet or a valid row
			// nothing is written.
			if (sheet == null || m_nIndex < 1 || m_nIndex > sheet.RowCount || TextMode == ItiRectTextMode.Formula)
				return;
			// Dates and non-numeric text are written as shown, with CR LF breaks; numbers are
			// written unformatted, so formulas that use the cell work with the value.
			if (TextMode == ItiRectTextMode.Date || m_strNumerical == "")
				sheet.SetValue(m_nIndex - 1, ItiDocument.MaxColumns, Text);
			else
				sheet.SetValue(m_nIndex - 1, ItiDocument.MaxColumns, m_strNumerical);
		}

		/// <summary>読み込んだ文書で書体名や大きさが空なら既定の書体にする</summary>
		public void SetEmptyedDefaultFont()
		{
			// Going through the setters also pushes the default to every run.
			if (m_strFontName == null || m_strFontName == "")
				fontName = ItiRegistry.Default.FontName;
			if (m_fFontSize <= 0)
				fontSize = ItiRegistry.Default.FontSize;
			// Runs can still be left with an empty name or a size of 0 or below, so they are
			// checked one by one.
			bool bEmptyRun = false;
			foreach (ItiTextRun run in TextRuns)
				bEmptyRun |= run.m_strFontName == "" || run.m_fSize <= 0;
			if (bEmptyRun)
			{
				// The cached runs are copied, patched, and written back as new RTF.
				List<ItiTextRun> listRuns = CopyRuns();
				foreach (ItiTextRun run in listRuns)
				{
					if (run.m_strFontName == "")
						run.m_strFontName = m_strFontName;
					if (run.m_fSize <= 0)
						run.m_fSize = m_fFontSize;
				}
				TextFormat = MakeTextFormat(listRuns);
			}
		}

		#endregion

		#region 数値の書式

		/// <summary>
		/// m_strNumerical を数値の書式（小数点以下の桁数と端数処理、3 桁区切り、通貨記号、0 を表示しない）で
		/// 表示する。数値でなければ何もしない。新しい TextFormat を返す。
		/// </summary>
		public string MakeFormatNumber()
		{
			// With no number the current format is returned unchanged.
			if (m_strNumerical == null || m_strNumerical == "")
				return m_strTextFormat;
			decimal dValue;
			string strText;
			// The text is read with invariant culture rules. A value beyond decimal range, such as
			// "1e30", fails here and is shown as stored.
			if (decimal.TryParse(m_strNumerical, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
				strText = FormatNumber(dValue);
			else
				strText = m_strNumerical;
			// Number text always takes the frame format, replacing any per-run formatting.
			TextFormat = UnifiedTextFormat(strText);
			Invalidate();
			return m_strTextFormat;
		}

		private string FormatNumber(decimal dValue)
		{
			// Auto gives -1: no rounding, and up to 28 optional decimals in the pattern below.
			int nDigits = m_enumNumPoint == ItiNumPoint.Auto ? -1 : (int)m_enumNumPoint;
			if (nDigits >= 0)
			{
				decimal dScale = 1;
				// dScale is 10 to the power of nDigits, for example 100 for two digits.
				for (int i = 0; i < nDigits; i++)
					dScale *= 10;
				switch (m_enumRound)
				{
					case ItiRoundMethod.Down:
						// Down cuts toward zero: 1.239 and -1.239 with two digits give 1.23 and
						// -1.23.
						dValue = decimal.Truncate(dValue * dScale) / dScale;
						break;
					case ItiRoundMethod.Up:
						// Up moves away from zero: 1.231 gives 1.24 and -1.231 gives -1.24.
						dValue = (dValue >= 0 ? decimal.Ceiling(dValue * dScale) : decimal.Floor(dValue * dScale)) / dScale;
						break;
					default:
						// Halves round away from zero: 2.5 with no digits gives 3, and -2.5 gives
						// -3.
						dValue = decimal.Round(dValue, nDigits, MidpointRounding.AwayFromZero);
						break;
				}
			}
			// The check comes after rounding, so 0.004 with two digits becomes 0.00 and is hidden.
			if (m_bHideZero && dValue == 0)
				return "";

			// Example: 1234.5 with comma, two digits and Yen gives "¥1,234.50"; -1234.5 gives
			// "-¥1,234.50", because the absolute value is formatted and the minus sign goes before
			// the currency sign.
			string strPattern = m_bUseComma ? "#,##0" : "0";
			if (nDigits > 0)
				strPattern += "." + new string('0', nDigits);
			else if (nDigits < 0)
				strPattern += ".############################";
			string strText = Math.Abs(dValue).ToString(strPattern, CultureInfo.InvariantCulture);
			// The sign is added only for an index inside the currency string.
			if (m_enumCurrencyIdx != ItiCurrencySign.None && (int)m_enumCurrencyIdx < s_strCurrency.Length)
				strText = s_strCurrency[(int)m_enumCurrencyIdx] + strText;
			if (dValue < 0)
				strText = "-" + strText;
			return strText;
		}

		/// <summary>
		/// 3 桁区切りと通貨記号を取り、数値として読めれば strValue をその数値にして true。
		/// 読めなければ strValue はそのままで false。
		/// </summary>
		public static bool RemoveFormatNumber(ref string strValue)
		{
			if (strValue == null)
				return false;
			// Commas, the full-width yen sign and each sign in s_strCurrency are stripped and the
			// result is trimmed. Example: "¥1,234.5" gives "1234.5" and true; "12a" gives false
			// and leaves strValue unchanged.
			string strNumber = strValue.Replace(",", "").Replace("￥", "");
			foreach (char ch in s_strCurrency)
				strNumber = strNumber.Replace(ch.ToString(), "");
			strNumber = strNumber.Trim();
			if (strNumber == "")
				return false;
			double dValue;
			if (!double.TryParse(strNumber, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
				return false;
			// The stripped text is kept as it is, not re-printed from the double, so "007" stays
			// "007".
			strValue = strNumber;
			return true;
		}

		#endregion

		#region 書式付きの文字

		/// <summary>strText を枠の書式（fontName、fontSize、fontStyle、fontColor）で</summary>
		public string UnifiedTextFormat(string strText)
		{
			return MakingFormatText(strText, m_fFontSize, m_fontStyle, m_strFontName, m_fontColor);
		}

		/// <summary>strText を一つの書式で</summary>
		public string MakingFormatText(string strText, float fSize, FontStyle style, string strName, Color color)
		{
			List<ItiTextRun> listRuns = new List<ItiTextRun>();
			// Null counts as empty, and CR LF or a lone CR becomes \n as runs expect.
			listRuns.Add(new ItiTextRun((strText == null ? "" : strText).Replace("\r\n", "\n").Replace("\r", "\n"), strName, fSize, style, color));
			return MakeTextFormat(listRuns);
		}

		/// <summary>枠の書式を与えられた書式にし、文字全体をその書式にする</summary>
		public void UpdateUserText(float fSize, FontStyle style, string strName, Color color)
		{
			// The frame default changes and all text is flattened to this one format, so per-run
			// formatting is lost.
			m_fFontSize = fSize;
			m_fontStyle = style;
			m_strFontName = strName;
			m_fontColor = color;
			TextFormat = MakingFormatText(Text, fSize, style, strName, color);
		}

		/// <summary>枠と文字全体のスタイルの一つ（太字など）を付ける、外す</summary>
		public void SetFontStyle(FontStyle style, bool bSet)
		{
			// The bit is set or cleared on the frame default and on every run alike, and the other
			// style bits are kept.
			m_fontStyle = bSet ? m_fontStyle | style : m_fontStyle & ~style;
			ChangeRuns(delegate(ItiTextRun run) { run.m_style = bSet ? run.m_style | style : run.m_style & ~style; });
		}

		/// <summary>
		/// 文字全体の書式が同じか：0 書体名、1 大きさ、2 色（1 同じ、-1 違う）、3 太字、4 斜体、5 下線、
		/// 6 取り消し線（1 すべて、0 なし、-1 混在）、7 使わない
		/// </summary>
		public int[] IsSameFontFormat()
		{
			// Empty runs are skipped, so an empty run does not make the format look mixed; with no
			// text at all, the first-format getters stand in.
			List<ItiTextRun> listRuns = new List<ItiTextRun>();
			foreach (ItiTextRun run in TextRuns)
				if (run.m_strText != "")
					listRuns.Add(run);
			if (listRuns.Count < 1)
				listRuns.Add(new ItiTextRun("", GetFirstFontName(), GetFirstFontSize(), GetFirstFontStyle(), GetFirstFontColor()));
			return CompareFormats(listRuns);
		}

		/// <summary>書式の一覧が同じか（IsSameFontFormat の値）</summary>
		internal static int[] CompareFormats(List<ItiTextRun> listRuns)
		{
			int[] anSame = new int[8];
			// Name, size and colour start as "same", and each style starts at the first run's bit
			// (1 set, 0 not set).
			anSame[0] = anSame[1] = anSame[2] = 1;
			FontStyle[] aStyles = new FontStyle[] { FontStyle.Bold, FontStyle.Italic, FontStyle.Underline, FontStyle.Strikeout };
			for (int s = 0; s < aStyles.Length; s++)
				anSame[3 + s] = (listRuns[0].m_style & aStyles[s]) != 0 ? 1 : 0;
			// Example: a bold run followed by a regular one: element 3 starts at 1, the second run
			// gives 0, and it becomes -1.
			for (int i = 1; i < listRuns.Count; i++)
			{
				if (listRuns[i].m_strFontName != listRuns[0].m_strFontName)
					anSame[0] = -1;
				if (listRuns[i].m_fSize != listRuns[0].m_fSize)
					anSame[1] = -1;
				// Colours are compared by ARGB value.
				if (listRuns[i].m_color.ToArgb() != listRuns[0].m_color.ToArgb())
					anSame[2] = -1;
				for (int s = 0; s < aStyles.Length; s++)
					if (((listRuns[i].m_style & aStyles[s]) != 0 ? 1 : 0) != anSame[3 + s])
						anSame[3 + s] = -1;
			}
			return anSame;
		}

		/// <summary>
		/// With empty text the frame defaults are returned; otherwise the first run's format, even
		/// when that run is empty.
		/// </summary>
		public float GetFirstFontSize() { return m_strTextFormat == "" ? m_fFontSize : TextRuns[0].m_fSize; }
		public FontStyle GetFirstFontStyle() { return m_strTextFormat == "" ? m_fontStyle : TextRuns[0].m_style; }
		public string GetFirstFontName() { return m_strTextFormat == "" ? m_strFontName : TextRuns[0].m_strFontName; }
		public Color GetFirstFontColor() { return m_strTextFormat == "" ? m_fontColor : TextRuns[0].m_color; }

		private delegate void RunChanger(ItiTextRun run);

		private void ChangeRuns(RunChanger changer)
		{
			// With no text there are no runs to change; the frame-level field has already been set
			// by the caller.
			if (m_strTextFormat == "")
				return;
			// Runs are changed on copies and written back as new RTF; the setter drops the cache.
			List<ItiTextRun> listRuns = CopyRuns();
			foreach (ItiTextRun run in listRuns)
				changer(run);
			TextFormat = MakeTextFormat(listRuns);
		}

		private List<ItiTextRun> CopyRuns()
		{
			List<ItiTextRun> listRuns = new List<ItiTextRun>();
			// Empty text gives an empty list, not one default run.
			if (m_strTextFormat != "")
				foreach (ItiTextRun run in TextRuns)
					listRuns.Add(run.CopyWith(run.m_strText));
			return listRuns;
		}

		/// <summary>書式ごとの文字から RTF を作る</summary>
		internal static string MakeTextFormat(List<ItiTextRun> listRuns)
		{
			// Font and colour tables are built in order of first use, and each run's body refers
			// to them by index.
			List<string> listFonts = new List<string>();
			List<int> listColors = new List<int>();
			StringBuilder sbBody = new StringBuilder();
			foreach (ItiTextRun run in listRuns)
			{
				int nFont = listFonts.IndexOf(run.m_strFontName);
				if (nFont < 0)
				{
					nFont = listFonts.Count;
					listFonts.Add(run.m_strFontName);
				}
				int nColor = listColors.IndexOf(run.m_color.ToArgb());
				if (nColor < 0)
				{
					nColor = listColors.Count;
					listColors.Add(run.m_color.ToArgb());
				}
				// \plain resets the state before each run, so no attribute carries over; the size
				// is in half points, so 10.5 points gives \fs21.
				sbBody.Append("\\plain\\f").Append(nFont).Append("\\fs").Append(Convert.ToInt32(Math.Round(run.m_fSize * 2)));
				// Colour indexes start at 1 because the colour table begins with an empty entry,
				// which ParseTextFormat reads as "use the default colour".
				sbBody.Append("\\cf").Append(nColor + 1);
				if ((run.m_style & FontStyle.Bold) != 0) sbBody.Append("\\b");
				if ((run.m_style & FontStyle.Italic) != 0) sbBody.Append("\\i");
				if ((run.m_style & FontStyle.Underline) != 0) sbBody.Append("\\ul");
				if ((run.m_style & FontStyle.Strikeout) != 0) sbBody.Append("\\strike");
				sbBody.Append(' ');
				AppendRtfText(sbBody, run.m_strText);
			}

			// Default font 0; each table entry is written as \fnil followed by the face name.
			StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl");
			for (int i = 0; i < listFonts.Count; i++)
			{
				sb.Append("{\\f").Append(i).Append("\\fnil ");
				AppendRtfText(sb, listFonts[i]);
				sb.Append(";}");
			}
			// The leading ";" is the empty first colour entry.
			sb.Append("}{\\colortbl ;");
			foreach (int nArgb in listColors)
			{
				Color color = Color.FromArgb(nArgb);
				// Only RGB is written, so alpha is lost; parsed colours come back opaque.
				sb.Append("\\red").Append(color.R).Append("\\green").Append(color.G).Append("\\blue").Append(color.B).Append(';');
			}
			sb.Append("}").Append(sbBody).Append("}");
			return sb.ToString();
		}

		private static void AppendRtfText(StringBuilder sb, string strText)
		{
			foreach (char ch in strText)
			{
				if (ch == '\\' || ch == '{' || ch == '}')
					sb.Append('\\').Append(ch);
				else if (ch == '\n')
					sb.Append("\\par ");
				else if (ch == '\r')
					continue;
				else if (ch == '\t')
					sb.Append("\\tab ");
				else if (ch > 127)
					sb.Append("\\u").Append((short)ch).Append('?');
				else
					sb.Append(ch);
			}
		}

		/// <summary>RTF の状態（読むときの書式）</summary>
		private struct RtfState
		{
			/// <summary>
			/// Pushed at "{" and popped at "}", so formatting set inside a group goes back when the
			/// group closes.
			/// </summary>
			public int nFont;
			public float fSize;
			public FontStyle style;
			public int nColor;
			/// <summary>
			/// Where the text goes: "" is body text, then "fonttbl", "colortbl", or "skip" for text
			/// that is ignored.
			/// </summary>
			public string strDest;
		}

		/// <summary>
		/// RTF（この枠が書く形と、よくある RTF の文字書式）を書式ごとの文字にする。文字がなければ
		/// 最後の書式の空の文字を一つ返す。書かれていない書式は runDefault のもの。
		/// </summary>
		internal static List<ItiTextRun> ParseTextFormat(string strFormat, ItiTextRun runDefault)
		{
			List<ItiTextRun> listRuns = new List<ItiTextRun>();
			Dictionary<int, string> mapFonts = new Dictionary<int, string>();
			List<Color> listColors = new List<Color>();
			Stack<RtfState> stack = new Stack<RtfState>();
			RtfState state = new RtfState();
			// The state starts with the default size and style, font 0 and colour 0.
			state.fSize = runDefault.m_fSize;
			state.style = runDefault.m_style;
			state.strDest = "";
			// \deff sets this, and \plain goes back to it.
			int nFontDefault = 0;
			int nFontNum = 0;
			StringBuilder sbFontName = new StringBuilder();
			int nRed = 0, nGreen = 0, nBlue = 0;
			bool bColorSet = false;
			int nUcSkip = 1;
			// \'hh bytes are decoded with code page 1252 until \ansicpg names another one.
			Encoding encoding = Encoding.GetEncoding(1252);
			// Consecutive \'hh bytes are collected, so characters that take several bytes in the
			// code page decode together.
			List<byte> listBytes = new List<byte>();

			int i = 0;
			while (i < strFormat.Length)
			{
				char ch = strFormat[i];
				// The collected bytes are decoded and flushed as soon as the next token is not
				// another \'hh.
				if (listBytes.Count > 0 && !(ch == '\\' && i + 1 < strFormat.Length && strFormat[i + 1] == '\''))
				{
					AddRunText(listRuns, encoding.GetString(listBytes.ToArray()), state, mapFonts, listColors, runDefault);
					listBytes.Clear();
				}
				if (ch == '{')
				{
					stack.Push(state);
					// A "{\*" group is marked "skip".
					if (string.CompareOrdinal(strFormat, i + 1, "\\*", 0, 2) == 0)
						state.strDest = "skip";
					i++;
				}
				else if (ch == '}')
				{
					// A font name still open when its group closes is stored too.
					if (state.strDest == "fonttbl" && sbFontName.Length > 0)
					{
						mapFonts[nFontNum] = sbFontName.ToString().Trim();
						sbFontName.Length = 0;
					}
					// An extra "}" with nothing on the stack is ignored.
					if (stack.Count > 0)
						state = stack.Pop();
					i++;
				}
				else if (ch == '\\' && i + 1 < strFormat.Length)
				{
					char chNext = strFormat[i + 1];
					// Control word: letters, then an optional signed number, then one optional
					// space that belongs to the word.
					if (char.IsLetter(chNext))
					{
						int nStart = i + 1;
						i = nStart;
						while (i < strFormat.Length && char.IsLetter(strFormat[i]))
							i++;
						string strWord = strFormat.Substring(nStart, i - nStart);
						int nParamStart = i;
						if (i < strFormat.Length && strFormat[i] == '-')
							i++;
						while (i < strFormat.Length && char.IsDigit(strFormat[i]))
							i++;
						bool bParam = i > nParamStart;
						int nParam = bParam ? Convert.ToInt32(strFormat.Substring(nParamStart, i - nParamStart)) : 0;
						if (i < strFormat.Length && strFormat[i] == ' ')
							i++;

						switch (state.strDest)
						{
							// Inside skipped groups, control words have no effect.
							case "skip":
								break;
							case "fonttbl":
								if (strWord == "f")
								{
									nFontNum = nParam;
									sbFontName.Length = 0;
								}
								break;
							case "colortbl":
								if (strWord == "red") nRed = nParam;
								else if (strWord == "green") nGreen = nParam;
								else if (strWord == "blue") nBlue = nParam;
								// Any control word inside the colour table marks the entry as
								// having a colour.
								bColorSet = true;
								break;
							default:
								switch (strWord)
								{
									case "fonttbl": state.strDest = "fonttbl"; break;
									case "colortbl": state.strDest = "colortbl"; break;
									// These groups hold no body text, so their content is skipped.
									case "stylesheet": case "info": case "pict": case "header": case "footer": case "object": case "listtable": case "listoverridetable":
										state.strDest = "skip";
										break;
									case "ansicpg":
										// Code pages the system does not know keep the current
										// encoding.
										try { encoding = Encoding.GetEncoding(nParam); }
										catch (Exception) { }
										break;
									case "deff": nFontDefault = nParam; state.nFont = nParam; break;
									// Resets to the default font and size, regular style and
									// colour 0, which MakeRun turns into the default colour.
									case "plain":
										state.nFont = nFontDefault;
										state.fSize = runDefault.m_fSize;
										state.style = FontStyle.Regular;
										state.nColor = 0;
										break;
									case "f": state.nFont = nParam; break;
									// Half points: \fs21 gives 10.5.
									case "fs": state.fSize = nParam / 2f; break;
									case "cf": state.nColor = nParam; break;
									case "b": state.style = SetStyle(state.style, FontStyle.Bold, !bParam || nParam != 0); break;
									case "i": state.style = SetStyle(state.style, FontStyle.Italic, !bParam || nParam != 0); break;
									case "ul": state.style = SetStyle(state.style, FontStyle.Underline, !bParam || nParam != 0); break;
									case "ulnone": state.style = SetStyle(state.style, FontStyle.Underline, false); break;
									case "strike": state.style = SetStyle(state.style, FontStyle.Strikeout, !bParam || nParam != 0); break;
									// Both \par and \line become \n.
									case "par": case "line": AddRunText(listRuns, "\n", state, mapFonts, listColors, runDefault); break;
									case "tab": AddRunText(listRuns, "\t", state, mapFonts, listColors, runDefault); break;
									case "uc": nUcSkip = nParam; break;
									case "u":
										// A negative parameter gets 65536 added to make a UTF-16
										// unit. Then nUcSkip fallback characters are skipped,
										// where a \'hh counts as one; skipping stops early at a
										// group brace or another control word.
										AddRunText(listRuns, ((char)(nParam < 0 ? nParam + 65536 : nParam)).ToString(), state, mapFonts, listColors, runDefault);
										for (int n = 0; n < nUcSkip && i < strFormat.Length; n++)
										{
											if (strFormat[i] == '\\' && i + 1 < strFormat.Length && strFormat[i + 1] == '\'')
												i += 4;
											else if (strFormat[i] == '{' || strFormat[i] == '}' || strFormat[i] == '\\')
												break;
											else
												i++;
										}
										break;
								}
								break;
						}
					}
					else
					{
						// Control symbol: the backslash and one character are used up.
						i += 2;
						if (chNext == '\'')
						{
							// Bytes count only in body text; elsewhere the two hex digits are
							// skipped.
							if (i + 2 <= strFormat.Length && state.strDest == "")
								listBytes.Add(Convert.ToByte(strFormat.Substring(i, 2), 16));
							i += 2;
						}
						else if (chNext == '*')
							state.strDest = "skip";
						else if (chNext == '~')
							AddBodyChar(listRuns, '\u00a0', state, mapFonts, listColors, runDefault, sbFontName);
						else if (chNext == '\\' || chNext == '{' || chNext == '}')
							AddBodyChar(listRuns, chNext, state, mapFonts, listColors, runDefault, sbFontName);
					}
				}
				else
				{
					// Raw CR and LF in RTF are not text.
					i++;
					if (ch == '\r' || ch == '\n')
						continue;
					if (state.strDest == "colortbl" && ch == ';')
					{
						// 色のない項目（最初の ";"）は自動の色
						listColors.Add(bColorSet ? Color.FromArgb(nRed, nGreen, nBlue) : Color.Empty);
						nRed = nGreen = nBlue = 0;
						bColorSet = false;
					}
					else if (state.strDest == "fonttbl" && ch == ';')
					{
						// In the font table, ";" ends one entry's name.
						mapFonts[nFontNum] = sbFontName.ToString().Trim();
						sbFontName.Length = 0;
					}
					else
						AddBodyChar(listRuns, ch, state, mapFonts, listColors, runDefault, sbFontName);
				}
			}
			// Bytes still collected at the end of the input are flushed.
			if (listBytes.Count > 0)
				AddRunText(listRuns, encoding.GetString(listBytes.ToArray()), state, mapFonts, listColors, runDefault);
			// The result always holds at least one run, in the last state's format.
			if (listRuns.Count < 1)
				listRuns.Add(MakeRun("", state, mapFonts, listColors, runDefault));
			return listRuns;
		}

		private static FontStyle SetStyle(FontStyle style, FontStyle styleBit, bool bSet)
		{
			return bSet ? style | styleBit : style & ~styleBit;
		}

		private static void AddBodyChar(List<ItiTextRun> listRuns, char ch, RtfState state, Dictionary<int, string> mapFonts, List<Color> listColors, ItiTextRun runDefault, StringBuilder sbFontName)
		{
			// Plain characters go into the body or into the font name being read; in other
			// destinations they are dropped.
			if (state.strDest == "fonttbl")
				sbFontName.Append(ch);
			else if (state.strDest == "")
				AddRunText(listRuns, ch.ToString(), state, mapFonts, listColors, runDefault);
		}

		private static void AddRunText(List<ItiTextRun> listRuns, string strText, RtfState state, Dictionary<int, string> mapFonts, List<Color> listColors, ItiTextRun runDefault)
		{
			ItiTextRun run = MakeRun(strText, state, mapFonts, listColors, runDefault);
			// Text with the same format as the last run is added to it instead of starting a new
			// run.
			if (listRuns.Count > 0 && listRuns[listRuns.Count - 1].IsSameFormat(run))
				listRuns[listRuns.Count - 1].m_strText += strText;
			else
				listRuns.Add(run);
		}

		private static ItiTextRun MakeRun(string strText, RtfState state, Dictionary<int, string> mapFonts, List<Color> listColors, ItiTextRun runDefault)
		{
			string strName;
			// A font index missing from the table falls back to the default face name.
			if (!mapFonts.TryGetValue(state.nFont, out strName))
				strName = runDefault.m_strFontName;
			// A colour index out of range, or an empty (default) table entry, gives the default
			// colour.
			Color color = state.nColor >= 0 && state.nColor < listColors.Count && !listColors[state.nColor].IsEmpty ? listColors[state.nColor] : runDefault.m_color;
			return new ItiTextRun(strText, strName, state.fSize, state.style, color);
		}

		#endregion

		#region 描画

		/// <summary>
		/// 画面（bprint が false）：背景（透明度、背景色なし）と枠線と文字。印刷と PDF：印刷しない枠は描かず、
		/// 背景は背景色なしと背景を印刷しないでなければ白。
		/// </summary>
		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			// A frame with zero or negative size draws nothing.
			if (_Position.Width <= 0 || _Position.Height <= 0)
				return;
			if (bprint && m_bNotPrinted)
				return;

			ItiDocument itiDoc = Document;
			// The container undoes the page unit, transforms and clip at the end, so other objects
			// are not affected.
			GraphicsContainer container = graphics.BeginContainer();
			graphics.PageUnit = GraphicsUnit.Pixel;
			// Print without PDF: the print scale is appended after any existing transform, and the
			// next three transforms map _Position onto rtPrint. When the background image is
			// printed, rtPrint is _Position divided by the scale, so the two cancel and the frame
			// lands at its document coordinates.
			if (bprint && !bPDF && itiDoc != null)
			{
				// 印刷の大きさの調整：画像（ItiImage）と同じ位置と大きさにする
				SizeF szfScale = itiDoc.m_szfPrintScale;
				graphics.ScaleTransform(szfScale.Width, szfScale.Height, MatrixOrder.Append);
				RectangleF rtPrint = itiDoc.m_bPrintBackImage
					? new RectangleF(_Position.X / szfScale.Width, _Position.Y / szfScale.Height, _Position.Width / szfScale.Width, _Position.Height / szfScale.Height)
					: new RectangleF(_Position.X * szfScale.Width, _Position.Y * szfScale.Height, _Position.Width * szfScale.Width, _Position.Height * szfScale.Height);
				graphics.TranslateTransform(rtPrint.X, rtPrint.Y);
				graphics.ScaleTransform(rtPrint.Width / _Position.Width, rtPrint.Height / _Position.Height);
				graphics.TranslateTransform(-_Position.X, -_Position.Y);
			}
			// Text and background are clipped to the frame.
			graphics.IntersectClip(_Position);

			// 作成中、複写中、移動中は薄く描く
			int nDepth = 255;
			// Faded while being created, copied, moved as a table cell, or selected once an old
			// region has been recorded; m_nMovingClrTrans then sets the alpha.
			if (m_bIsCellAndMoving || m_bCopying || m_bIsCreating
				|| (!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty) && m_bIsSelecting))
				nDepth = m_nMovingClrTrans;

			if (!bprint)
			{
				if (!m_bNoBackColor)
				{
					// Transparency is clamped to 0..100. Example: 30 gives 70 × 255 / 100 = 178,
					// and the result is never above nDepth.
					int nAlpha = Math.Min(nDepth, (100 - Math.Max(0, Math.Min(100, m_nTransparent))) * 255 / 100);
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(nAlpha, Color.White)))
						graphics.FillRectangle(brush, _Position);
				}
				// 表のリンクのセルは表が枠線を描く
				if (m_nIndex >= 0)
				{
					float fZoom = itiDoc != null && itiDoc.m_fZoom > 0 ? itiDoc.m_fZoom : 1f;
					// Width 1 / zoom stays about one screen pixel at any zoom; the rectangle is
					// inset by half the width so the line stays inside the clip.
					float fWidth = 1f / fZoom;
					// Locked frames get a red outline, others grey.
					Color colorLine = SetLockRegion ? Color.FromArgb(nDepth, 255, 0, 0) : Color.FromArgb(nDepth, 128, 128, 128);
					using (Pen pen = new Pen(colorLine, fWidth))
					{
						pen.DashStyle = DashStyle.Dot;
						graphics.DrawRectangle(pen, _Position.X + fWidth / 2, _Position.Y + fWidth / 2, _Position.Width - fWidth, _Position.Height - fWidth);
					}
				}
			}
			else if (!m_bNoBackColor && !m_bNoBackInPrint)
			{
				// Print: white background unless either no-background option is set.
				graphics.FillRectangle(Brushes.White, _Position);
			}

			DrawText(graphics, nDepth, bprint);
			graphics.EndContainer(container);
		}

		/// <summary>文字を一文字ずつ置いた位置に描く</summary>
		private void DrawText(Graphics graphics, int nDepth, bool bPrint)
		{
			List<ItiTextRun> listRuns = TextRuns;
			bool bEmpty = true;
			// When every run is empty, nothing is drawn.
			foreach (ItiTextRun run in listRuns)
				bEmpty &= run.m_strText == "";
			if (bEmpty)
				return;

			float fPxPerPt = PixelPerPoint;
			// Margins are in points and become document pixels here; no room left means no text.
			RectangleF rtContent = new RectangleF(_Position.X + m_padMargin.Left * fPxPerPt, _Position.Y + m_padMargin.Top * fPxPerPt,
				_Position.Width - (m_padMargin.Left + m_padMargin.Right) * fPxPerPt, _Position.Height - (m_padMargin.Top + m_padMargin.Bottom) * fPxPerPt);
			if (rtContent.Width <= 0 || rtContent.Height <= 0)
				return;

			List<ItiGlyph> listGlyphs = LayoutText(listRuns, rtContent, fPxPerPt);

			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			// Fonts are created once per name, size and style for this draw and disposed of in the
			// finally block.
			Dictionary<string, Font> mapFonts = new Dictionary<string, Font>();
			try
			{
				for (int g = 0; g < listGlyphs.Count; g++)
				{
					ItiGlyph glyph = listGlyphs[g];
					// 空白は下線と取り消し線がなければ描かない
					if (glyph.m_strChar == "\n" || (glyph.m_strChar.Trim() == "" && (glyph.m_run.m_style & (FontStyle.Underline | FontStyle.Strikeout)) == 0))
						continue;
					string strKey = glyph.m_run.m_strFontName + "\t" + glyph.m_fSize + "\t" + (int)glyph.m_run.m_style;
					Font font;
					if (!mapFonts.TryGetValue(strKey, out font))
					{
						// Sizes are pixel sizes, with a minimum of 0.1.
						font = new Font(glyph.m_run.m_strFontName, Math.Max(0.1f, glyph.m_fSize), glyph.m_run.m_style, GraphicsUnit.Pixel);
						mapFonts[strKey] = font;
					}
					Color color = glyph.m_run.m_color;
					// The alpha is the smaller of the fade depth and the colour's own alpha.
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(Math.Min(nDepth, (int)color.A), color)))
					{
						if (m_bVertical && s_strVerticalRotate.Contains(glyph.m_strChar))
						{
							// 縦書きの長音、ダッシュ、括弧は 90 度回す
							GraphicsState stateRotate = graphics.Save();
							// The character is rotated about the centre of its cell.
							graphics.TranslateTransform(glyph.m_fX + glyph.m_fWidth / 2, glyph.m_fY + glyph.m_fHeight / 2);
							graphics.RotateTransform(90);
							DrawChars(graphics, glyph.m_strChar, font, brush, -glyph.m_fWidth / 2, -glyph.m_fHeight / 2, bPrint);
							graphics.Restore(stateRotate);
							continue;
						}
						// 横書きで間を空けずに続く同じ書式の文字はまとめて描く（書体にない文字を別の書体で描くとき
						// ベースラインが揃う）
						StringBuilder sbChars = new StringBuilder(glyph.m_strChar);
						// Characters are merged only when they are horizontal, use the same run,
						// sit on the same line and follow each other with no more than 0.01 pixel
						// gap, so character spacing or justification keeps each character at its
						// own position.
						while (!m_bVertical && g + 1 < listGlyphs.Count)
						{
							ItiGlyph glyphPrev = listGlyphs[g], glyphNext = listGlyphs[g + 1];
							if (glyphNext.m_strChar == "\n" || glyphNext.m_run != glyph.m_run || glyphNext.m_fY != glyph.m_fY
								|| Math.Abs(glyphNext.m_fX - glyphPrev.m_fX - glyphPrev.m_fWidth) > 0.01f)
								break;
							sbChars.Append(glyphNext.m_strChar);
							g++;
						}
						DrawChars(graphics, sbChars.ToString(), font, brush, glyph.m_fX, glyph.m_fY, bPrint);
					}
				}
			}
			finally
			{
				foreach (Font font in mapFonts.Values)
					font.Dispose();
			}
		}

		/// <summary>
		/// 文字を描く。印刷では文字の輪郭を塗る（Mono の印刷は座標変換の下の DrawString を正しい位置と大きさに
		/// 描けない）。
		/// </summary>
		private static void DrawChars(Graphics graphics, string strChars, Font font, Brush brush, float fX, float fY, bool bPrint)
		{
			if (!bPrint)
			{
				// Screen text uses DrawString with the shared typographic format, which also
				// measured the widths.
				graphics.DrawString(strChars, font, brush, fX, fY, TypographicFormat);
				return;
			}
			using (GraphicsPath path = new GraphicsPath())
			{
				// font.Size is in pixels here, because the fonts were made with the Pixel unit.
				path.AddString(strChars, font.FontFamily, (int)font.Style, font.Size, new PointF(fX, fY), TypographicFormat);
				graphics.FillPath(brush, path);
			}
		}

		/// <summary>一文字の位置と大きさ（文書のピクセル）</summary>
		private class ItiGlyph
		{
			public string m_strChar;
			public ItiTextRun m_run;
			/// <summary>
			/// Font size, width, line height and ascent are in document pixels.
			/// </summary>
			public float m_fSize;
			public float m_fWidth;
			public float m_fHeight;
			public float m_fAscent;
			public float m_fX;
			public float m_fY;
		}

		/// <summary>
		/// 文字を並べる。横書きは行を上から、縦書きは列を右から。折り返しは枠の幅（縦書きは高さ）で。
		/// 文字サイズ自動調整は折り返さず、入りきらなければ全体を小さくする。
		/// </summary>
		private List<ItiGlyph> LayoutText(List<ItiTextRun> listRuns, RectangleF rtContent, float fPxPerPt)
		{
			float fScale = 1f;
			List<ItiGlyph> listGlyphs = null;
			// Example: a block 200 pixels wide in a 150-pixel area gives 150 / 200 = 0.75, × 0.99
			// = 0.7425, so the scale becomes 0.7425. The shrink per try is held between 0.05 and
			// 0.99, and there are at most 10 tries.
			for (int nTry = 0; nTry < 10; nTry++)
			{
				SizeF szBlock;
				listGlyphs = LayoutText(listRuns, rtContent, fPxPerPt * fScale, !m_bNoWrap && !m_bFontAutoSize, out szBlock);
				// A 0.5 pixel tolerance counts as a fit. Wrapping is off when no-wrap or auto size
				// is set.
				if (!m_bFontAutoSize || (szBlock.Width <= rtContent.Width + 0.5f && szBlock.Height <= rtContent.Height + 0.5f))
					break;
				float fShrink = Math.Min(rtContent.Width / szBlock.Width, rtContent.Height / szBlock.Height);
				fScale *= Math.Max(0.05f, Math.Min(0.99f, fShrink * 0.99f));
			}
			return listGlyphs;
		}

		private List<ItiGlyph> LayoutText(List<ItiTextRun> listRuns, RectangleF rtContent, float fPxPerPt, bool bWrap, out SizeF szBlock)
		{
			// Spacing is in points and is scaled like the text.
			float fCharGap = m_fCharDistance * fPxPerPt;
			float fLineGap = m_fLineSpace * fPxPerPt;

			// 一文字ずつの大きさ（改行も一文字として、その行の高さに使う）
			List<ItiGlyph> listGlyphs = new List<ItiGlyph>();
			foreach (ItiTextRun run in listRuns)
			{
				float fSize = run.m_fSize * fPxPerPt;
				float fLineRate, fAscentRate;
				GetFontMetrics(run.m_strFontName, run.m_style, out fLineRate, out fAscentRate);
				string strText = run.m_strText;
				for (int c = 0; c < strText.Length; c++)
				{
					string strChar = strText[c].ToString();
					// A surrogate pair is kept as one character.
					if (char.IsHighSurrogate(strText[c]) && c + 1 < strText.Length)
						strChar = strText.Substring(c++, 2);
					// CR is dropped and a tab is laid out as a space.
					if (strChar == "\r" || strChar == "\t")
						strChar = strChar == "\t" ? " " : "";
					if (strChar == "")
						continue;
					ItiGlyph glyph = new ItiGlyph();
					glyph.m_strChar = strChar;
					glyph.m_run = run;
					glyph.m_fSize = fSize;
					// A newline has no width but keeps its line height, so an empty line still
					// takes up space.
					glyph.m_fWidth = strChar == "\n" ? 0 : MeasureChar(run.m_strFontName, run.m_style, strChar) * fSize;
					glyph.m_fHeight = fLineRate * fSize;
					glyph.m_fAscent = fAscentRate * fSize;
					listGlyphs.Add(glyph);
				}
			}

			// 行（縦書きは列）に分ける。行の長さは横書きなら幅、縦書きなら文字の大きさの和。
			float fLimit = m_bVertical ? rtContent.Height : rtContent.Width;
			List<List<ItiGlyph>> listLines = new List<List<ItiGlyph>>();
			List<float> listLineHeight = new List<float>();
			List<ItiGlyph> listLine = new List<ItiGlyph>();
			float fLength = 0, fLineHeight = 0;
			foreach (ItiGlyph glyph in listGlyphs)
			{
				// In vertical text each character advances by the font size (a square cell); in
				// horizontal text, by its measured width.
				float fAdvance = m_bVertical ? glyph.m_fSize : glyph.m_fWidth;
				if (glyph.m_strChar == "\n")
				{
					listLines.Add(listLine);
					// A line ended by a newline is at least as tall as that newline.
					listLineHeight.Add(Math.Max(fLineHeight, glyph.m_fHeight));
					listLine = new List<ItiGlyph>();
					fLength = fLineHeight = 0;
					continue;
				}
				if (bWrap && listLine.Count > 0 && fLength + fCharGap + fAdvance > fLimit)
				{
					listLines.Add(listLine);
					listLineHeight.Add(fLineHeight);
					listLine = new List<ItiGlyph>();
					fLength = fLineHeight = 0;
				}
				fLength += (listLine.Count > 0 ? fCharGap : 0) + fAdvance;
				fLineHeight = Math.Max(fLineHeight, glyph.m_fHeight);
				listLine.Add(glyph);
			}
			// After a trailing newline the line is empty with height 0, so no extra empty last
			// line is added; empty text still gets one line.
			if (listLine.Count > 0 || listLines.Count == 0 || fLineHeight > 0)
			{
				listLines.Add(listLine);
				listLineHeight.Add(fLineHeight);
			}

			// 行の長さと、行を並べた全体の大きさ
			List<float> listLength = new List<float>();
			float fBlockLength = 0, fBlockThick = 0;
			for (int l = 0; l < listLines.Count; l++)
			{
				float fLen = 0;
				for (int g = 0; g < listLines[l].Count; g++)
					fLen += (g > 0 ? fCharGap : 0) + (m_bVertical ? listLines[l][g].m_fSize : listLines[l][g].m_fWidth);
				listLength.Add(fLen);
				fBlockLength = Math.Max(fBlockLength, fLen);
				// Thickness is the sum of line heights plus the line spacing between lines.
				fBlockThick += listLineHeight[l] + (l > 0 ? fLineGap : 0);
			}
			szBlock = m_bVertical ? new SizeF(fBlockThick, fBlockLength) : new SizeF(fBlockLength, fBlockThick);

			// 行を並べる方向の揃え（横書きは垂直方向、縦書きは水平方向）
			ItiTextAlignment alignAcross = m_bVertical ? m_alignHorizon : m_alignVertical;
			ItiTextAlignment alignAlong = m_bVertical ? m_alignVertical : m_alignHorizon;
			float fAcrossSpace = m_bVertical ? rtContent.Width : rtContent.Height;
			float fExtraGap = 0;
			float fPos = Align(alignAcross, fAcrossSpace, fBlockThick);
			// Example: space 100, block 70, 4 lines: the extra gap between lines is 30 / 3 = 10.
			// With one line, or when the block overflows, Align centres instead.
			if (alignAcross == ItiTextAlignment.Justify && listLines.Count > 1 && fAcrossSpace > fBlockThick)
			{
				fPos = 0;
				fExtraGap = (fAcrossSpace - fBlockThick) / (listLines.Count - 1);
			}

			for (int l = 0; l < listLines.Count; l++)
			{
				List<ItiGlyph> line = listLines[l];
				float fThick = listLineHeight[l];
				float fGap = fCharGap;
				float fAlong = Align(alignAlong, fLimit, listLength[l]);
				// Every line, the last one included, is stretched when it is shorter than the
				// limit. Example: limit 100, length 80, 5 characters: each gap grows by 20 / 4 =
				// 5.
				if (alignAlong == ItiTextAlignment.Justify && line.Count > 1 && fLimit > listLength[l])
				{
					fAlong = 0;
					fGap += (fLimit - listLength[l]) / (line.Count - 1);
				}
				float fAscent = 0;
				foreach (ItiGlyph glyph in line)
					fAscent = Math.Max(fAscent, glyph.m_fAscent);
				foreach (ItiGlyph glyph in line)
				{
					if (m_bVertical)
					{
						// 列は右から左へ。文字は列の中央。
						float fColumnRight = rtContent.Right - fPos;
						// Columns go right to left; each character is centred across its column
						// and moved up by half the difference between line height and font size.
						glyph.m_fX = fColumnRight - fThick + (fThick - glyph.m_fWidth) / 2;
						glyph.m_fY = rtContent.Top + fAlong - (glyph.m_fHeight - glyph.m_fSize) / 2;
						fAlong += glyph.m_fSize + fGap;
					}
					else
					{
						// 行の中で文字のベースラインを揃える
						glyph.m_fX = rtContent.Left + fAlong;
						// Each character is moved down by the line's largest ascent minus its own,
						// so all baselines in a line line up.
						glyph.m_fY = rtContent.Top + fPos + fAscent - glyph.m_fAscent;
						fAlong += glyph.m_fWidth + fGap;
					}
				}
				// The next line starts after this line's thickness, the line spacing and any
				// justification gap.
				fPos += fThick + fLineGap + fExtraGap;
			}
			return listGlyphs;
		}

		private static float Align(ItiTextAlignment align, float fSpace, float fLength)
		{
			switch (align)
			{
				case ItiTextAlignment.Center:
				case ItiTextAlignment.Justify:
					// Justify here centres; LayoutText handles the stretching itself. When text
					// overflows, the offset is negative and the text spills evenly on both sides.
					return (fSpace - fLength) / 2;
				case ItiTextAlignment.Far:
					return fSpace - fLength;
				default:
					return 0;
			}
		}

		private static StringFormat s_formatTypographic = null;

		private static StringFormat TypographicFormat
		{
			get
			{
				if (s_formatTypographic == null)
				{
					// A shared copy of GenericTypographic: trailing spaces are measured, so a
					// space has a width, and nothing wraps.
					StringFormat format = new StringFormat(StringFormat.GenericTypographic);
					format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
					s_formatTypographic = format;
				}
				return s_formatTypographic;
			}
		}

		/// <summary>文字の幅（文字の大きさ 1 ピクセルあたり）</summary>
		private static float MeasureChar(string strName, FontStyle style, string strChar)
		{
			// The key is name, style and character; the lock guards the shared static cache.
			// Example: a width of 55 at 100 pixels is stored as 0.55, giving 11 pixels for a
			// 20-pixel character.
			string strKey = strName + "\t" + (int)style + "\t" + strChar;
			lock (s_mapCharWidth)
			{
				float fWidth;
				if (s_mapCharWidth.TryGetValue(strKey, out fWidth))
					return fWidth;
				if (s_graphicsMeasure == null)
				{
					s_graphicsMeasure = Graphics.FromImage(new Bitmap(1, 1));
					s_graphicsMeasure.PageUnit = GraphicsUnit.Pixel;
				}
				using (Font font = new Font(strName, RefFontSize, style, GraphicsUnit.Pixel))
					fWidth = s_graphicsMeasure.MeasureString(strChar, font, PointF.Empty, TypographicFormat).Width / RefFontSize;
				s_mapCharWidth[strKey] = fWidth;
				return fWidth;
			}
		}

		/// <summary>行の高さと上端からベースラインまで（文字の大きさ 1 ピクセルあたり）</summary>
		private static void GetFontMetrics(string strName, FontStyle style, out float fLineRate, out float fAscentRate)
		{
			// Metrics live in the same dictionary as widths, under the keys "…metrics" and
			// "…metricsA".
			string strKey = strName + "\t" + (int)style + "\tmetrics";
			lock (s_mapCharWidth)
			{
				float fValue;
				if (s_mapCharWidth.TryGetValue(strKey, out fValue) && s_mapCharWidth.TryGetValue(strKey + "A", out fAscentRate))
				{
					fLineRate = fValue;
					return;
				}
				using (Font font = new Font(strName, RefFontSize, style, GraphicsUnit.Pixel))
				{
					FontFamily family = font.FontFamily;
					float fEm = family.GetEmHeight(font.Style);
					// When the em height is 0, the fallbacks are 1.2 for line spacing and 1 for
					// ascent.
					fLineRate = fEm > 0 ? family.GetLineSpacing(font.Style) / fEm : 1.2f;
					fAscentRate = fEm > 0 ? family.GetCellAscent(font.Style) / fEm : 1f;
				}
				s_mapCharWidth[strKey] = fLineRate;
				s_mapCharWidth[strKey + "A"] = fAscentRate;
			}
		}

		/// <summary>メインウィンドウのないとき（テスト）は描き直すものがない</summary>
		public override void Invalidate()
		{
			// With no main window outside command-line mode, there is nothing to redraw.
			if (!ItiApp.IsProcessCommandLine && ItiApp.MainFrame == null)
				return;
			base.Invalidate();
		}

		/// <summary>背景の解像度が変わった：文字の配置は描くたびに背景の解像度から作るので、読んだ書式を作り直すだけ</summary>
		public void BackgroundResized()
		{
			m_listRuns = null;
		}

		/// <summary>文字の配置を初めからやり直す</summary>
		public void InitTxtBound()
		{
			m_listRuns = null;
		}

		#endregion

		#region 複製・比較

		public ItiRect Clone()
		{
			// Shallow copy: the clone shares the cached m_listRuns list with the original until
			// either drops its cache.
			return (ItiRect)MemberwiseClone();
		}

		/// <summary>位置と文字と書式がすべて同じか</summary>
		public override bool IsEquals(ItiDrawObject itiObj)
		{
			ItiRect itiRect = itiObj as ItiRect;
			if (itiRect == null)
				return false;
			// Colours are compared by ARGB. m_strNumerical, the table row and the cell label are
			// not compared.
			return itiRect._Position == _Position && itiRect.m_strTextFormat == m_strTextFormat && itiRect.m_strFormula == m_strFormula
				&& itiRect.m_strDateTimeFormat == m_strDateTimeFormat && itiRect.m_nTableFieldIndex == m_nTableFieldIndex
				&& itiRect.m_nIndex == m_nIndex && itiRect.m_strFontName == m_strFontName && itiRect.m_fFontSize == m_fFontSize
				&& itiRect.m_fontStyle == m_fontStyle && itiRect.m_fontColor.ToArgb() == m_fontColor.ToArgb()
				&& itiRect.m_alignHorizon == m_alignHorizon && itiRect.m_alignVertical == m_alignVertical
				&& itiRect.m_fCharDistance == m_fCharDistance && itiRect.m_fLineSpace == m_fLineSpace
				&& itiRect.m_bFontAutoSize == m_bFontAutoSize && itiRect.m_bNoWrap == m_bNoWrap && itiRect.m_bVertical == m_bVertical
				&& itiRect.m_padMargin == m_padMargin && itiRect.m_nTransparent == m_nTransparent
				&& itiRect.m_bNoBackColor == m_bNoBackColor && itiRect.m_bNoBackInPrint == m_bNoBackInPrint && itiRect.m_bNotPrinted == m_bNotPrinted
				&& itiRect.m_bHideZero == m_bHideZero && itiRect.m_bUseComma == m_bUseComma && itiRect.m_enumCurrencyIdx == m_enumCurrencyIdx
				&& itiRect.m_enumNumPoint == m_enumNumPoint && itiRect.m_enumRound == m_enumRound;
		}

		#endregion

		#region 以前の形式

		/// <summary>
		/// 以前の文書（.tp2/.tp3、変換した記録）のテキスト枠 CDrawRect を読む。記録は "&lt;tag&gt;value&lt;/tag&gt;" を
		/// CR CR LF で区切ったもの（ItiTableLink と同じ）。位置 m_curPos（左,上,幅,高さ）、固定 m_bIsFix、
		/// 背景色なし m_bTrans、フィールド番号 m_nIndex、文字 m_strText、計算式 m_strFormula、表の列 m_nField、
		/// 日付 m_strDateFormat、余白 m_rcMargin（左,上,右,下）、透明度 m_nTransparent、印刷しない m_bNotPrint、
		/// 背景を印刷しない m_bNoBackPrint、0 を表示しない bHideZero、ほかは表のリンクの列と同じ名前
		/// （nHor、nVer、nLine、nLineDis、nCharDis、lfFaceName、lfHeight、lfItalic、lfUnderline、lfStrikeOut、lfWeight、
		/// bAuto、bVert、cDigit、nCutFormat、bUseComma、bCurrencyAttach、nCurecyIndex、nColor）。位置がなければ false。
		/// </summary>
		public override bool ParsingItiXML(string strItiRect)
		{
			string strItor = strItiRect;
			string strHeadTemp, strBodyTemp;
			int idx1, idx2;
			string strText = "";
			bool bUsedCurrency = false;
			int nCurrency = -1;
			try
			{
				// The loop stops once 7 or fewer characters remain.
				while (strItor.Length > 7)
				{
					// Records are split at CR CR LF; the last record may have no separator.
					idx2 = strItor.IndexOf("\r\r\n");
					if (idx2 < 0)
						idx2 = strItor.Length;
					strBodyTemp = strItor.Substring(0, idx2);
					// Math.Min stops the removal at the end of the string when the last record has
					// no separator.
					strItor = strItor.Remove(0, Math.Min(strItor.Length, idx2 + 3));
					idx1 = strBodyTemp.IndexOf("<");
					if (idx1 < 0)
						break;
					idx2 = strBodyTemp.IndexOf(">", idx1);
					if (idx2 < 0)
						break;
					strHeadTemp = strBodyTemp.Substring(idx1 + 1, idx2 - idx1 - 1);
					idx1 = strBodyTemp.IndexOf("<" + strHeadTemp + ">") + strHeadTemp.Length + 2;
					idx2 = strBodyTemp.IndexOf("</" + strHeadTemp + ">");
					// A value with no closing tag in its own record continues in later records:
					// the text up to the closing tag is joined with CR LF, and separators inside
					// it become CR LF. Example: "<m_strText>a" then "b</m_strText>" gives
					// "a\r\nb".
					if (idx2 < 0)
					{
						// 値が次の記録に続く（複数行の文字）
						int nEnd = strItor.IndexOf("</" + strHeadTemp + ">");
						// With no closing tag anywhere, the record is skipped.
						if (nEnd < 0)
							continue;
						strBodyTemp = strBodyTemp.Substring(idx1) + "\r\n" + strItor.Substring(0, nEnd).Replace("\r\r\n", "\r\n");
						strItor = strItor.Remove(0, nEnd);
					}
					else
						strBodyTemp = strBodyTemp.Substring(idx1, idx2 - idx1);

					// An empty value leaves the field at its default.
					if (strBodyTemp == "")
						continue;

					string[] astrValues = strBodyTemp.Split(',');
					switch (strHeadTemp)
					{
						case "m_curPos":
							// The signs of width and height are dropped.
							_Position = new RectangleF(Convert.ToSingle(astrValues[0]), Convert.ToSingle(astrValues[1]),
								Math.Abs(Convert.ToSingle(astrValues[2])), Math.Abs(Convert.ToSingle(astrValues[3])));
							break;
						case "m_bIsFix": SetLockRegion = Convert.ToInt32(strBodyTemp) != 0; break;
						case "m_bTrans": m_bNoBackColor = Convert.ToInt32(strBodyTemp) != 0; break;
						case "m_nIndex": m_nIndex = Convert.ToInt32(strBodyTemp); break;
						case "m_strText": strText = strBodyTemp; break;
						case "m_strFormula": m_strFormula = strBodyTemp; break;
						case "m_nField": m_nTableFieldIndex = Convert.ToInt32(strBodyTemp); break;
						case "m_strDateFormat": m_strDateTimeFormat = strBodyTemp; break;
						case "m_rcMargin":
							m_padMargin = new Padding(Convert.ToInt32(astrValues[0]), Convert.ToInt32(astrValues[1]), Convert.ToInt32(astrValues[2]), Convert.ToInt32(astrValues[3]));
							break;
						case "m_nTransparent": m_nTransparent = Convert.ToInt32(strBodyTemp); break;
						case "m_bNotPrint": m_bNotPrinted = Convert.ToInt32(strBodyTemp) != 0; break;
						case "m_bNoBackPrint": m_bNoBackInPrint = Convert.ToInt32(strBodyTemp) != 0; break;
						case "bHideZero": m_bHideZero = Convert.ToInt32(strBodyTemp) != 0; break;
						case "nHor": m_alignHorizon = (ItiTextAlignment)Convert.ToInt32(strBodyTemp); break;
						case "nVer": m_alignVertical = (ItiTextAlignment)Convert.ToInt32(strBodyTemp); break;
						// Only the value 1 means no wrapping.
						case "nLine": m_bNoWrap = Convert.ToInt32(strBodyTemp) == 1; break;
						case "nLineDis": m_fLineSpace = Convert.ToSingle(strBodyTemp); break;
						case "nCharDis": m_fCharDistance = Convert.ToSingle(strBodyTemp); break;
						case "lfFaceName": m_strFontName = strBodyTemp; break;
						// The value is taken directly as the point size.
						case "lfHeight": m_fFontSize = Convert.ToSingle(strBodyTemp); break;
						case "lfItalic": m_fontStyle = SetStyle(m_fontStyle, FontStyle.Italic, Convert.ToInt32(strBodyTemp) != 0); break;
						case "lfUnderline": m_fontStyle = SetStyle(m_fontStyle, FontStyle.Underline, Convert.ToInt32(strBodyTemp) != 0); break;
						case "lfStrikeOut": m_fontStyle = SetStyle(m_fontStyle, FontStyle.Strikeout, Convert.ToInt32(strBodyTemp) != 0); break;
						// 400 より太ければ太字
						case "lfWeight": m_fontStyle = SetStyle(m_fontStyle, FontStyle.Bold, Convert.ToInt32(strBodyTemp) > 400); break;
						case "bAuto": m_bFontAutoSize = Convert.ToInt32(strBodyTemp) != 0; break;
						case "bVert": m_bVertical = Convert.ToInt32(strBodyTemp) != 0; break;
						case "cDigit": m_enumNumPoint = (ItiNumPoint)Convert.ToInt32(strBodyTemp); break;
						case "nCutFormat": m_enumRound = (ItiRoundMethod)Convert.ToInt32(strBodyTemp); break;
						case "bUseComma": m_bUseComma = Convert.ToInt32(strBodyTemp) != 0; break;
						case "bCurrencyAttach": bUsedCurrency = Convert.ToInt32(strBodyTemp) != 0; break;
						case "nCurecyIndex": nCurrency = Convert.ToInt32(strBodyTemp); break;
						case "nColor":
							// Three comma-separated values give an opaque RGB colour.
							m_fontColor = Color.FromArgb(255, Convert.ToInt32(astrValues[0]), Convert.ToInt32(astrValues[1]), Convert.ToInt32(astrValues[2]));
							break;
					}
				}
			}
			catch (Exception exp)
			{
				// Any conversion error logs the exception and rejects the record; fields set
				// before the error keep their values.
				ItiApp.WriteBJYLogFile(exp.ToString());
				return false;
			}
			// A record without a position is rejected.
			if (_Position.IsEmpty)
				return false;

			// 通貨記号は付けるときだけ
			m_enumCurrencyIdx = bUsedCurrency ? (ItiCurrencySign)nCurrency : ItiCurrencySign.None;
			// The text is converted only after every record has been read, so it gets the final
			// font fields whatever order the records came in.
			m_strTextFormat = strText != "" ? UnifiedTextFormat(strText) : "";
			// The cache is dropped because m_strTextFormat was set directly instead of through the
			// setter.
			m_listRuns = null;
			// Only manual-text frames detect numbers and fill the sheet cell here; formula, date
			// and table frames get their text from Refresh.
			if (TextMode == ItiRectTextMode.Text)
			{
				string strNumber = Text;
				m_strNumerical = RemoveFormatNumber(ref strNumber) ? strNumber : "";
				if (m_strNumerical != "")
					MakeFormatNumber();
				UpdateFormulaCell();
			}
			return true;
		}

		#endregion
	}

	/// <summary>同じ書式の文字のまとまり（大きさはポイント）</summary>
	internal class ItiTextRun
	{
		/// <summary>
		/// Line breaks are stored as \n.
		/// </summary>
		public string m_strText;
		public string m_strFontName;
		public float m_fSize;
		public FontStyle m_style;
		public Color m_color;

		public ItiTextRun(string strText, string strFontName, float fSize, FontStyle style, Color color)
		{
			m_strText = strText;
			// A null face name becomes an empty string.
			m_strFontName = strFontName == null ? "" : strFontName;
			m_fSize = fSize;
			m_style = style;
			m_color = color;
		}

		public ItiTextRun CopyWith(string strText)
		{
			return new ItiTextRun(strText, m_strFontName, m_fSize, m_style, m_color);
		}

		public bool IsSameFormat(ItiTextRun run)
		{
			// Compares everything except the text, with colours compared by ARGB value.
			return run.m_strFontName == m_strFontName && run.m_fSize == m_fSize && run.m_style == m_style && run.m_color.ToArgb() == m_color.ToArgb();
		}
	}
}
