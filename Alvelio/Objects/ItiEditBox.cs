/*
 * Edits a text frame's formatted text in place over the canvas. BeginEdit copies the frame's
 * settings and runs into the box, multiplying every font size by m_fScale so the text looks as
 * large as the zoomed canvas, then places the box over the frame's content area. While the box is
 * open, the Get and Set font methods convert between editor sizes and frame points through
 * MakeFont, FontNameOf and FontSizeOf, and m_mapFontNames turns substituted face names back into
 * the requested ones. EndEdit, also reached by hiding the box, rebuilds RTF from the characters,
 * records an undo step when anything differs, writes everything back and clears m_itiRect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alvelio.MainClasses;

namespace Alvelio.Objects
{
	/// <summary>
	/// テキスト枠の上で文字を直接編集するコントロール。キャンバスと同じ大きさに見えるように、文字の大きさは
	/// 枠のポイントに m_fScale を掛けて持つ（読み書きするメソッドは枠のポイントで受け渡す）。
	/// 閉じる（EndEdit、または Visible = false）と文字と書式を m_itiRect に書き戻す。
	/// </summary>
	internal class ItiEditBox : RichTextBox
	{
		/// <summary>
		/// The frame being edited, or null while closed; EndEdit, SetVisibleCore, PlaceOverRect and
		/// the deferred focus callback all use it as the open or closed flag.
		/// </summary>
		public ItiRect m_itiRect = null;

		/// <summary>エディタの文字の大きさ ÷ 枠の文字の大きさ</summary>
		private float m_fScale = 1f;
		/// <summary>編集を始めたときの文字</summary>
		private string m_strOldText = "";
		/// <summary>この環境にない書体は別の書体で表示されるので、表示の書体名から元の名前に戻す</summary>
		private Dictionary<string, string> m_mapFontNames = new Dictionary<string, string>();
		/// <summary>
		/// Re-entry guard: true only while EndEdit is writing back, so a nested call to EndEdit
		/// returns at once.
		/// </summary>
		private bool m_bEnding = false;

		/// <summary>
		/// Copy of the frame's horizontal alignment; ShowAlignment uses it for the paragraph
		/// alignment of the whole text.
		/// </summary>
		private ItiTextAlignment m_alignHorizon = ItiTextAlignment.Near;
		/// <summary>
		/// Copy of the frame's no-wrap setting; the NoWrap setter also turns RichTextBox word wrap
		/// off to match.
		/// </summary>
		private bool m_bNoWrap = false;
		/// <summary>
		/// Frame margin in points; PlaceOverRect shrinks the box by it.
		/// </summary>
		private Padding m_padMargin = new Padding(0);

		/// <summary>
		/// Setting this re-applies the alignment to all text at once, because ShowAlignment selects
		/// everything.
		/// </summary>
		public ItiTextAlignment AlignTextHorizon
		{
			get { return m_alignHorizon; }
			set { m_alignHorizon = value; ShowAlignment(); }
		}
		/// <summary>
		/// Like CharDistance, LineSpace, FontAutoSize and Vertical, this is only carried from
		/// BeginEdit to EndEdit, where it is compared and copied back; the box does not lay text
		/// out with it.
		/// </summary>
		public ItiTextAlignment AlignTextVertical { get; set; }
		public float CharDistance { get; set; }
		public float LineSpace { get; set; }
		public bool FontAutoSize { get; set; }
		public bool NoWrap
		{
			get { return m_bNoWrap; }
			// With no-wrap on the box does not wrap either, so lines break in the editor as they
			// do on the frame.
			set { m_bNoWrap = value; WordWrap = !value; }
		}
		public bool Vertical { get; set; }

		public Padding GetMargin() { return m_padMargin; }
		/// <summary>
		/// Moves the box at once, because the margin changes the content area it covers.
		/// </summary>
		public void SetMargin(Padding padding) { m_padMargin = padding; PlaceOverRect(); }

		/// <summary>カーソルの位置に文字を入れる</summary>
		public void AddText(string strText) { SelectedText = strText; }

		/// <summary>テキスト枠の上に開いて、その文字を編集する</summary>
		public void BeginEdit(ItiRect itiRect)
		{
			// Opening on another frame while one is open writes the first one back before anything
			// is replaced.
			if (m_itiRect != null)
				EndEdit();
			// A null frame only closes the current edit.
			if (itiRect == null)
				return;
			m_itiRect = itiRect;

			ItiDocument itiDoc = ItiApp.MainFrame.m_itiDoc;
			float fScreenDpi;
			using (Graphics graphics = CreateGraphics())
				fScreenDpi = graphics.DpiY;
			// PixelPerPoint × 72 is the document dpi; times the zoom it gives screen pixels per
			// inch, and dividing by the screen dpi gives the ratio of editor points to frame
			// points. Example: 300 dpi background, zoom 0.5, 96 dpi screen: 300 × 0.5 / 96 =
			// 1.5625, so a 10.5 point frame font shows at about 16.4 points.
			m_fScale = itiRect.PixelPerPoint * 72f * itiDoc.m_fZoom / fScreenDpi;

			m_alignHorizon = itiRect.AlignTextHorizon;
			AlignTextVertical = itiRect.AlignTextVertical;
			CharDistance = itiRect.CharDistance;
			LineSpace = itiRect.LineSpace;
			FontAutoSize = itiRect.FontAutoSize;
			NoWrap = itiRect.NoWrap;
			Vertical = itiRect.Vertical;
			// The field is set directly instead of through SetMargin, so the box is placed only
			// once, at PlaceOverRect after the text is loaded.
			m_padMargin = itiRect.GetMargin();

			// 文字と書式を読み込む
			m_mapFontNames.Clear();
			// TextRuns always holds at least one run, even for empty text, so the runFirst read
			// below is valid.
			List<ItiTextRun> listRuns = itiRect.TextRuns;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (ItiTextRun run in listRuns)
				sb.Append(run.m_strText);
			// Runs store line breaks as a single \n, so each run's length counts the same
			// characters as the box text; the selections below rely on that to format each run's
			// range.
			Text = sb.ToString();
			ItiTextRun runFirst = listRuns[0];
			// The box's base font and colour come from the first run; with empty text this is the
			// format the first typed character gets.
			Font = MakeFont(runFirst.m_strFontName, runFirst.m_fSize, runFirst.m_style);
			ForeColor = runFirst.m_color;
			int nPos = 0;
			foreach (ItiTextRun run in listRuns)
			{
				Select(nPos, run.m_strText.Length);
				SelectionFont = MakeFont(run.m_strFontName, run.m_fSize, run.m_style);
				SelectionColor = run.m_color;
				nPos += run.m_strText.Length;
			}
			ShowAlignment();
			// Snapshot taken after formatting; EndEdit compares the text with it to decide whether
			// typed input replaces a formula, date or table link.
			m_strOldText = Text;

			PlaceOverRect();
			Enabled = true;
			Visible = true;
			BringToFront();
			// Caret at the end with nothing selected.
			Select(TextLength, 0);
			Focus();
			// 続けて開くプロパティ画面に入力を取られないように、開いた後でメインウィンドウとこの箱に戻す
			BeginInvoke(new MethodInvoker(delegate
			{
				// The callback is queued; if the edit has already ended when it runs, it does
				// nothing.
				if (m_itiRect == null)
					return;
				Form form = FindForm();
				if (form != null)
					form.Activate();
				Focus();
			}));
		}

		/// <summary>編集を終えて、文字をテキスト枠に書き戻す</summary>
		public void EndEdit()
		{
			if (m_bEnding)
				return;
			ItiRect itiRect = m_itiRect;
			// Nothing is open: only hide the box.
			if (itiRect == null)
			{
				Visible = false;
				return;
			}
			m_bEnding = true;
			try
			{
				// GetRuns reads every character, so the RTF holds the box's current fonts
				// converted back to frame points and face names.
				string strFormat = ItiRect.MakeTextFormat(GetRuns(0, TextLength));
				// Only a change of plain text counts here; a change of format alone goes to the
				// TextFormat branch below, without number detection or clearing of links.
				bool bTextChanged = Text != m_strOldText;
				// Any difference in RTF or in any setting counts as a change for undo and the
				// modified flag.
				bool bChanged = strFormat != itiRect.TextFormat || m_alignHorizon != itiRect.AlignTextHorizon
					|| AlignTextVertical != itiRect.AlignTextVertical || CharDistance != itiRect.CharDistance
					|| LineSpace != itiRect.LineSpace || FontAutoSize != itiRect.FontAutoSize || NoWrap != itiRect.NoWrap
					|| Vertical != itiRect.Vertical || m_padMargin != itiRect.GetMargin();
				MainFrame mainFrame = ItiApp.MainFrame;
				// The undo step is added before the frame is touched, so it holds the frame's old
				// state.
				if (bChanged && mainFrame != null)
					ItiUndoRedoAction.Add(mainFrame.m_itiDoc.m_listObjects);

				itiRect.AlignTextHorizon = m_alignHorizon;
				itiRect.AlignTextVertical = AlignTextVertical;
				itiRect.CharDistance = CharDistance;
				itiRect.LineSpace = LineSpace;
				itiRect.FontAutoSize = FontAutoSize;
				itiRect.NoWrap = NoWrap;
				itiRect.Vertical = Vertical;
				itiRect.SetMargin(m_padMargin);
				// Typed text makes the frame a manual-input frame. Clearing Formula through its
				// setter also resets the formula sheet cell, and InputText then checks whether the
				// new text is a number.
				if (bTextChanged)
				{
					// 打ち込んだ文字は計算式、日付、表の値に代わる
					if (itiRect.Formula != "")
						itiRect.Formula = "";
					itiRect.DateTimeFormat = "";
					itiRect.TableFieldIndex = -1;
					itiRect.InputText(strFormat);
					// The box text uses \n line breaks; AddRecentWord turns them into CR LF.
					AddRecentWord(Text);
				}
				else if (strFormat != itiRect.TextFormat)
					itiRect.TextFormat = strFormat;

				// Cleared before the box is hidden, so the SetVisibleCore call made by the next
				// line does not start EndEdit again.
				m_itiRect = null;
				Visible = false;
				Enabled = false;
				if (bChanged && mainFrame != null)
				{
					mainFrame.m_itiDoc.m_bIsModified = true;
					mainFrame.UpdateToolStrip();
				}
				// The frame is redrawn with its new text and settings.
				itiRect.Invalidate();
			}
			finally
			{
				// Reset even when writing back throws, so later edits can still end.
				m_bEnding = false;
			}
		}

		/// <summary>ほかの画面が Visible = false で閉じたときも書き戻す（親が隠れただけでは書き戻さない）</summary>
		protected override void SetVisibleCore(bool value)
		{
			// The base call runs first; write-back happens only when the box is hidden while an
			// edit is open.
			base.SetVisibleCore(value);
			if (!value && m_itiRect != null)
				EndEdit();
		}

		/// <summary>入力した文字を最近使った語句の先頭に入れる</summary>
		private static void AddRecentWord(string strText)
		{
			// The box uses \n and the recent list is kept with CR LF line breaks.
			string strWord = strText.Replace("\n", "\r\n");
			// Text that is empty or only whitespace is not recorded.
			if (strWord.Trim() == "")
				return;
			System.Collections.Specialized.StringCollection listRecent = ItiRegistry.AutoValue.WordListRecent;
			// Removing first and then inserting at 0 moves a word that is already listed to the
			// front instead of listing it twice.
			listRecent.Remove(strWord);
			listRecent.Insert(0, strWord);
			// At most 20 entries; the oldest are dropped from the end.
			while (listRecent.Count > 20)
				listRecent.RemoveAt(listRecent.Count - 1);
		}

		/// <summary>枠（余白の内側）の上に置く</summary>
		private void PlaceOverRect()
		{
			// With no open edit or no main window the box keeps its current bounds.
			if (m_itiRect == null || ItiApp.MainFrame == null)
				return;
			float fPxPerPt = m_itiRect.PixelPerPoint;
			RectangleF rt = m_itiRect.Region;
			// Margins are in points and are converted with the frame's pixels per point. Example:
			// at 96 dpi a 3 point left margin moves the left edge by 4 pixels.
			rt = new RectangleF(rt.X + m_padMargin.Left * fPxPerPt, rt.Y + m_padMargin.Top * fPxPerPt,
				rt.Width - (m_padMargin.Left + m_padMargin.Right) * fPxPerPt, rt.Height - (m_padMargin.Top + m_padMargin.Bottom) * fPxPerPt);
			Rectangle rtScreen = ItiObjectView.ConvertToPhysicPixel(rt);
			// The size is held to at least 20 × 12 pixels, so a tiny frame, or one whose margins
			// leave no room, can still be edited.
			Bounds = new Rectangle(rtScreen.Location, new Size(Math.Max(20, rtScreen.Width), Math.Max(12, rtScreen.Height)));
		}

		/// <summary>水平方向の揃えを表示に使う（均等割り付けは中央）</summary>
		private void ShowAlignment()
		{
			// The selection is saved because SelectAll moves it; it is restored afterwards.
			int nStart = SelectionStart, nLength = SelectionLength;
			SelectAll();
			// Far maps to Right, Near to Left, and both Center and Justify map to Center.
			SelectionAlignment = m_alignHorizon == ItiTextAlignment.Far ? HorizontalAlignment.Right
				: m_alignHorizon == ItiTextAlignment.Near ? HorizontalAlignment.Left : HorizontalAlignment.Center;
			Select(nStart, nLength);
		}

		#region 書式の読み書き（大きさは枠のポイント）

		/// <summary>
		/// Size is the frame size × m_fScale, held to at least 1 point. When the system gives
		/// another face than the one asked for, the map records the displayed name so FontNameOf
		/// can return the requested one.
		/// </summary>
		private Font MakeFont(string strName, float fSize, FontStyle style)
		{
			Font font = new Font(strName, Math.Max(1f, fSize * m_fScale), style);
			if (font.Name != strName)
				m_mapFontNames[font.Name] = strName;
			return font;
		}

		/// <summary>
		/// Names not in the map are already the requested names and pass through unchanged.
		/// </summary>
		private string FontNameOf(Font font)
		{
			string strName;
			return m_mapFontNames.TryGetValue(font.Name, out strName) ? strName : font.Name;
		}

		/// <summary>
		/// Example with m_fScale 1.5625: an editor size of 16.4 gives 10.496, × 2 = 20.99, rounds
		/// to 21, / 2 = 10.5 points.
		/// </summary>
		private float FontSizeOf(Font font)
		{
			// 半ポイント単位に戻す
			return (float)(Math.Round(font.Size / m_fScale * 2) / 2);
		}

		/// <summary>nStart から nLength 文字の書式ごとの文字（文字がなければカーソルの書式の空の文字）</summary>
		private List<ItiTextRun> GetRuns(int nStart, int nLength)
		{
			// The loop below moves the selection one character at a time, so the user's selection
			// is saved here and restored after the loop.
			int nSelStart = SelectionStart, nSelLength = SelectionLength;
			List<ItiTextRun> listRuns = new List<ItiTextRun>();
			string strText = Text;
			// One character at a time; a neighbour with the same format is appended to the
			// previous run, so the result has one run per stretch of equal format.
			for (int i = nStart; i < nStart + nLength && i < strText.Length; i++)
			{
				Select(i, 1);
				// SelectionFont can be null, and then the box's base font stands in.
				Font font = SelectionFont ?? Font;
				ItiTextRun run = new ItiTextRun(strText[i].ToString(), FontNameOf(font), FontSizeOf(font), font.Style, SelectionColor);
				if (listRuns.Count > 0 && listRuns[listRuns.Count - 1].IsSameFormat(run))
					listRuns[listRuns.Count - 1].m_strText += run.m_strText;
				else
					listRuns.Add(run);
			}
			Select(nSelStart, nSelLength);
			// An empty range still yields one empty run in the caret's format, so callers can
			// always read element 0.
			if (listRuns.Count < 1)
			{
				Font font = SelectionFont ?? Font;
				listRuns.Add(new ItiTextRun("", FontNameOf(font), FontSizeOf(font), font.Style, SelectionColor));
			}
			return listRuns;
		}

		/// <summary>選んでいる文字の書式（選んでいなければカーソルの書式）</summary>
		private List<ItiTextRun> GetSelectionRuns()
		{
			// With nothing selected, the result is one empty run in the caret's format.
			if (SelectionLength > 0)
				return GetRuns(SelectionStart, SelectionLength);
			Font font = SelectionFont ?? Font;
			List<ItiTextRun> listRuns = new List<ItiTextRun>();
			listRuns.Add(new ItiTextRun("", FontNameOf(font), FontSizeOf(font), font.Style, SelectionColor));
			return listRuns;
		}

		private delegate Font FontChanger(Font font);

		/// <summary>選んでいる文字（選んでいなければカーソル）の書式を一文字ずつ変える</summary>
		private void ChangeSelectionFont(FontChanger changer)
		{
			// Without a selection only the caret's format changes, which sets the format of the
			// next typed text.
			int nSelStart = SelectionStart, nSelLength = SelectionLength;
			// Otherwise each character is changed on its own, so its other attributes (name, size
			// or style) are kept even when the selection mixes fonts.
			if (nSelLength < 1)
				SelectionFont = changer(SelectionFont ?? Font);
			else
			{
				for (int i = nSelStart; i < nSelStart + nSelLength; i++)
				{
					Select(i, 1);
					SelectionFont = changer(SelectionFont ?? Font);
				}
				Select(nSelStart, nSelLength);
			}
			Invalidate();
		}

		/// <summary>
		/// These read the first character's format, or the caret's format when the box is empty.
		/// </summary>
		public float GetFirstFontSize() { return GetRuns(0, 1)[0].m_fSize; }
		public FontStyle GetFirstFontStyle() { return GetRuns(0, 1)[0].m_style; }
		public string GetFirstFontName() { return GetRuns(0, 1)[0].m_strFontName; }
		public Color GetFirstFontColor() { return GetRuns(0, 1)[0].m_color; }

		/// <summary>選んでいる文字の大きさ（混在なら 0）</summary>
		public float GetSelectionFontSize()
		{
			List<ItiTextRun> listRuns = GetSelectionRuns();
			// CompareFormats element 1 is the size: 1 same, -1 mixed; a mixed selection gives 0.
			return ItiRect.CompareFormats(listRuns)[1] > 0 ? listRuns[0].m_fSize : 0;
		}

		/// <summary>選んでいる文字の書体名（混在なら空）</summary>
		public string GetSelectionFontName()
		{
			List<ItiTextRun> listRuns = GetSelectionRuns();
			// Element 0 is the face name; a mixed selection gives an empty string.
			return ItiRect.CompareFormats(listRuns)[0] > 0 ? listRuns[0].m_strFontName : "";
		}

		/// <summary>
		/// Colour of the first run only, even when the selection holds several colours.
		/// </summary>
		public Color GetSelectionFontColor() { return GetSelectionRuns()[0].m_color; }

		/// <summary>選んでいる文字の書式が同じか（ItiRect.IsSameFontFormat と同じ値）</summary>
		public int[] IsSameFontFormat() { return ItiRect.CompareFormats(GetSelectionRuns()); }

		/// <summary>これから打つ文字の書体</summary>
		public void SetFontName(string strName)
		{
			// One font is applied to the whole selection in a single step, using the size and
			// style of SelectionFont (or the base font when SelectionFont is null);
			// SetSelectionFontName keeps each character's own size and style instead.
			Font fontOld = SelectionFont ?? Font;
			SelectionFont = MakeFont(strName, FontSizeOf(fontOld), fontOld.Style);
		}

		public void SetSelectionFontName(string strName)
		{
			ChangeSelectionFont(delegate(Font font) { return MakeFont(strName, FontSizeOf(font), font.Style); });
		}

		public void SetSelectionFontSize(float fSize)
		{
			ChangeSelectionFont(delegate(Font font) { return MakeFont(FontNameOf(font), fSize, font.Style); });
		}

		/// <summary>
		/// The colour applies to the selection, or to the caret when nothing is selected.
		/// </summary>
		public void SetSelectionFontColor(Color color) { SelectionColor = color; }

		public void SetSelectionFontStyle(FontStyle style, bool bSet)
		{
			// bSet adds the style bit and otherwise removes it; the other style bits of each
			// character are kept.
			ChangeSelectionFont(delegate(Font font) { return MakeFont(FontNameOf(font), FontSizeOf(font), bSet ? font.Style | style : font.Style & ~style); });
		}

		/// <summary>文字がないとき：これから打つ文字を太字にする、しない（斜体、下線、取り消し線も同じ）</summary>
		public void SetFontBoldStyle(bool bSet) { SetSelectionFontStyle(FontStyle.Bold, bSet); }
		public void SetFontItalicStyle(bool bSet) { SetSelectionFontStyle(FontStyle.Italic, bSet); }
		public void SetFontUnderlineStyle(bool bSet) { SetSelectionFontStyle(FontStyle.Underline, bSet); }
		public void SetFontStrikeStyle(bool bSet) { SetSelectionFontStyle(FontStyle.Strikeout, bSet); }

		#endregion
	}
}
