/*
 * Exercises ItiRect, the canvas text object, both on its own and inside a shown MainFrame. It
 * draws rects onto a bitmap and measures the dark pixels to check placement, formats numbers and
 * dates, and evaluates formulas over other rects through the formula sheet. It also carries text
 * and styles to and from the in-place ItiEditBox and the property sheet. Tests without a window
 * use a bare ItiDocument with a 300 by 200 back image at 144 dpi, and the others show a frame and
 * clear its modified flag before closing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Alvelio.Objects;
using Xunit;

namespace Alvelio.Tests
{
	/// <summary>Text rects (ItiRect): drawing, number format, formula, date, in-place editing, font list.</summary>
	public class TextRectTests
	{
		private static ItiDocument MakeDocument()
		{
			ItiDocument doc = new ItiDocument();
			doc.m_bmpBackImage = new Bitmap(300, 200);
			doc.m_bmpBackImage.SetResolution(144, 144);
			return doc;
		}

		private static MainFrame ShowFrame()
		{
			MainFrame frame = new MainFrame();
			frame.Show();
			// The back image is set after Show, and then ResizeBackScreen is called directly with
			// the frame as sender.
			frame.m_itiDoc.m_bmpBackImage = new Bitmap(300, 200);
			frame.ResizeBackScreen(frame, EventArgs.Empty);
			return frame;
		}

		/// <summary>Draws the rect on a white page and returns the bounds of the dark pixels (empty if none).</summary>
		private static Rectangle DrawAndFindInk(ItiRect rect, bool bPrint)
		{
			using (Bitmap bmp = new Bitmap(300, 200))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					// Draw gets null as its first argument, and bPrint goes to both of the next
					// two flags. The m_bNotPrinted check below relies on that.
					rect.Draw(null, g, bPrint, bPrint);
				}
				// The start values mean no hit. nRight stays -1 when no pixel is darker than
				// brightness 0.4, and the method then returns Rectangle.Empty.
				int nLeft = int.MaxValue, nTop = int.MaxValue, nRight = -1, nBottom = -1;
				for (int y = 0; y < bmp.Height; y++)
					for (int x = 0; x < bmp.Width; x++)
						if (bmp.GetPixel(x, y).GetBrightness() < 0.4f)
						{
							nLeft = Math.Min(nLeft, x); nTop = Math.Min(nTop, y);
							nRight = Math.Max(nRight, x); nBottom = Math.Max(nBottom, y);
						}
				// Right and bottom are inclusive pixel indexes, so 1 is added for the exclusive
				// edges of FromLTRB. For example, ink on x 40 to 59 gives a width of 20.
				return nRight < 0 ? Rectangle.Empty : Rectangle.FromLTRB(nLeft, nTop, nRight + 1, nBottom + 1);
			}
		}

		[Fact]
		public void TextIsDrawnInsideTheRectOnlyAndFollowsAlignmentAutoSizeAndNotPrinted()
		{
			TestSetup.Init();
			ItiRect rect = new ItiRect(MakeDocument());
			rect.Region = new RectangleF(40, 30, 160, 80);
			rect.fontSize = 12;
			rect.AddText("Text 文字");
			// not the saved defaults
			rect.AlignTextHorizon = rect.AlignTextVertical = ItiTextAlignment.Near;
			rect.Vertical = rect.NoWrap = rect.FontAutoSize = rect.m_bNotPrinted = false;

			Rectangle rtInk = DrawAndFindInk(rect, false);
			Assert.False(rtInk.IsEmpty);
			// The ink must fit inside the rounded region (40, 30)-(200, 110). With Near alignment
			// it starts within 20 pixels of the left edge.
			Assert.True(Rectangle.Round(rect.Region).Contains(rtInk), rtInk.ToString());
			Assert.True(rtInk.Left < 60);

			rect.AlignTextHorizon = ItiTextAlignment.Far;
			rect.AlignTextVertical = ItiTextAlignment.Far;
			Rectangle rtFar = DrawAndFindInk(rect, false);
			// Far alignment moves the ink right and down: right past 190 of 200, bottom past 100
			// of 110, and left past 60.
			Assert.True(rtFar.Right > 190 && rtFar.Left > 60 && rtFar.Bottom > 100, rtFar.ToString());

			// too long for one line: without wrapping it is cut at the edge, with auto size it shrinks to fit
			rect.TextFormat = rect.UnifiedTextFormat("ABCDEFGHIJKLMNOPQRSTUVWX");
			rect.NoWrap = true;
			Rectangle rtCut = DrawAndFindInk(rect, false);
			rect.FontAutoSize = true;
			Rectangle rtFit = DrawAndFindInk(rect, false);
			// Shrinking to fit must bring the ink height below 80 percent of the cut line's
			// height, and the right edge must stay inside the region.
			Assert.True(rtFit.Height < rtCut.Height * 0.8, rtCut + " " + rtFit);
			Assert.True(rtFit.Right <= rect.Region.Right);

			// vertical writing puts the characters one under another
			rect.FontAutoSize = false;
			rect.Vertical = true;
			rect.TextFormat = rect.UnifiedTextFormat("縦書");
			Rectangle rtVertical = DrawAndFindInk(rect, false);
			// Two stacked characters give ink at least 1.5 times taller than it is wide.
			Assert.True(rtVertical.Height > rtVertical.Width * 1.5, rtVertical.ToString());

			rect.m_bNotPrinted = true;
			// Printing skips a rect marked not printed, while screen drawing still shows it.
			Assert.True(DrawAndFindInk(rect, true).IsEmpty);
			Assert.False(DrawAndFindInk(rect, false).IsEmpty);
		}

		[Fact]
		public void NumberFormatAppliesCommaCurrencyDecimalsRoundingAndHidesZero()
		{
			TestSetup.Init();
			ItiRect rect = new ItiRect(MakeDocument());
			rect.m_bUseComma = true;
			rect.m_enumCurrencyIdx = ItiCurrencySign.Yen;
			rect.m_enumNumPoint = ItiNumPoint.Two;
			rect.m_enumRound = ItiRoundMethod.Round;
			// AddText keeps the plain number in m_strNumerical and shows it formatted with comma
			// groups, the yen sign and two decimals, so 1234.5 reads ¥1,234.50.
			rect.AddText("1234.5");
			Assert.Equal("1234.5", rect.m_strNumerical);
			Assert.Equal("¥1,234.50", rect.Text);

			rect.m_enumNumPoint = ItiNumPoint.Zero;
			// MakeFormatNumber formats again from m_strNumerical. With zero decimals and rounding,
			// 1234.5 becomes ¥1,235.
			rect.MakeFormatNumber();
			Assert.Equal("¥1,235", rect.Text);
			rect.m_enumRound = ItiRoundMethod.Down;
			rect.m_enumCurrencyIdx = ItiCurrencySign.Dollar;
			rect.MakeFormatNumber();
			// Rounding down drops the .5, giving 1234.
			Assert.Equal("$1,234", rect.Text);
			rect.m_bUseComma = false;
			rect.m_enumRound = ItiRoundMethod.Up;
			rect.m_strNumerical = "-1234.1";
			rect.MakeFormatNumber();
			// Up moves away from zero for negative values: -1234.1 becomes -1235, and the minus
			// sign goes before the currency sign.
			Assert.Equal("-$1235", rect.Text);

			rect.m_bHideZero = true;
			rect.m_strNumerical = "0.4";
			rect.m_enumRound = ItiRoundMethod.Round;
			rect.MakeFormatNumber();
			// With m_bHideZero, 0.4 rounds to 0 and the text becomes empty.
			Assert.Equal("", rect.Text);

			string strValue = "¥1,234.50";
			// RemoveFormatNumber removes the currency sign and the commas in place and returns
			// true when a number is left. The decimals stay as written.
			Assert.True(ItiRect.RemoveFormatNumber(ref strValue));
			Assert.Equal("1234.50", strValue);
			strValue = "abc";
			Assert.False(ItiRect.RemoveFormatNumber(ref strValue));

			// text that is not a number keeps its text
			rect.TextFormat = "";
			// AddText appends, so TextFormat is cleared first. Text that is not numeric leaves
			// m_strNumerical empty, and MakeFormatNumber keeps the text.
			rect.AddText("abc");
			Assert.Equal("", rect.m_strNumerical);
			rect.MakeFormatNumber();
			Assert.Equal("abc", rect.Text);
		}

		[Fact]
		public void FormulaRectShowsTheSumThroughTheFormulaSheetAndFollowsChanges()
		{
			TestSetup.Init();
			MainFrame frame = ShowFrame();
			try
			{
				ItiRect[] rects = new ItiRect[3];
				for (int i = 0; i < 3; i++)
				{
					rects[i] = new ItiRect(frame.m_itiDoc);
					rects[i].Region = new RectangleF(10, 10 + 50 * i, 100, 40);
					frame.m_itiDoc.m_listObjects.Add(rects[i]);
					// Adding a rect to the document's list gives it index i + 1, and formulas use
					// that number, so n1 is rects[0].
					Assert.Equal(i + 1, rects[i].m_nIndex);
				}
				ItiEditBox editBox = frame.GetItiEditBox();
				// rects[0] gets its value through the edit box and rects[1] through AddText, and
				// both feed the formula.
				editBox.BeginEdit(rects[0]);
				editBox.AddText("2");
				editBox.EndEdit();
				rects[1].AddText("3");

				rects[2].Formula = "n1+n2";
				Assert.Equal(ItiRectTextMode.Formula, rects[2].TextMode);
				// n1 + n2 = 2 + 3 = 5.
				Assert.Equal("5", rects[2].Text);

				editBox.BeginEdit(rects[0]);
				editBox.SelectAll();
				editBox.AddText("10");
				// Hiding the edit box commits its text, and the formula follows at once: 10 + 3 =
				// 13.
				editBox.Visible = false;
				Assert.Equal("10", rects[0].Text);
				Assert.Equal("13", rects[2].Text);

				// a formula that cannot be read is refused and the old one stays
				Exception ex = Assert.ThrowsAny<Exception>(delegate { rects[2].Formula = "n1+*"; });
				// The refusal arrives as an exception whose inner exception quotes the formula
				// text.
				Assert.Contains("'n1+*'", ex.InnerException.Message);
				Assert.Equal("n1+n2", rects[2].Formula);
				// also when it names a rect that holds text
				rects[1].AddText("x");
				Assert.ThrowsAny<Exception>(delegate { rects[2].Formula = "n2++"; });
				Assert.Equal("n1+n2", rects[2].Formula);
				// a refused formula leaves the rect's text as it was
				Assert.ThrowsAny<Exception>(delegate { rects[1].Formula = "2++"; });
				// AddText appended x to 3 earlier, and the refused formula did not change that
				// text.
				Assert.Equal("3x", rects[1].Text);

				// a date replaces the formula
				rects[2].DateTimeFormat = "yyyy";
				Assert.Equal("", rects[2].Formula);
				Assert.Equal(ItiRectTextMode.Date, rects[2].TextMode);
			}
			finally
			{
				frame.m_itiDoc.m_bIsModified = false;
				frame.Close();
				frame.Dispose();
			}
		}

		[Fact]
		public void PropertySheetShowsTheSelectedRectAndItsEditsReachIt()
		{
			TestSetup.Init();
			// The date format list is loaded first because the sheet's date combo and
			// ListDateTimeFormat[1] below rely on it.
			ItiRect.LoadDateTimeFormatList();
			MainFrame frame = ShowFrame();
			Timer timer = null;
			PropSheet.ItiPrpRect sheet = null;
			try
			{
				ItiRect rect1 = new ItiRect(frame.m_itiDoc);
				rect1.Region = new RectangleF(10, 10, 100, 40);
				frame.m_itiDoc.m_listObjects.Add(rect1);
				rect1.AddText("5");
				ItiRect rect = new ItiRect(frame.m_itiDoc);
				rect.Region = new RectangleF(10, 60, 100, 40);
				rect.fontSize = 12;
				frame.m_itiDoc.m_listObjects.Add(rect);
				// A favourite phrase containing a line break is added to the saved list, and the
				// finally block removes it again.
				ItiRegistry.AutoValue.WordListFavouriteA.Add("line1\r\nline2");
				frame.m_itiObjView.m_listSelectedObj.Add(rect);
				// ShowProperty opens the sheet for the selected rect, and the form is then found
				// among the open forms.
				frame.ShowProperty();
				foreach (Form form in Application.OpenForms)
					if (form is PropSheet.ItiPrpRect)
						sheet = (PropSheet.ItiPrpRect)form;
				// field and handler reach the sheet's private controls and event handlers by
				// reflection, so renaming one of them only fails when the test runs.
				Func<string, object> field = name => typeof(PropSheet.ItiPrpRect).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sheet);
				Action<string, object, EventArgs> handler = (name, sender, e) => typeof(PropSheet.ItiPrpRect).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sheet, new object[] { sender, e });
				ComboBox comboSize = (ComboBox)field("comboBoxFontSize");
				Assert.Equal("12", comboSize.Text);

				// a change of the rect shows when the sheet repaints
				rect.fontSize = 20;
				frame.NotifyProperty(false);
				((TabControl)field("tabRectPrp")).SelectedTab.Refresh();
				Assert.Equal("20", comboSize.Text);
				// a size button while the size box holds no number
				comboSize.Text = "abc";
				((Button)field("btnFontSizeIncrease")).PerformClick();
				Assert.Equal(3f, rect.fontSize);

				// a favourite phrase with a line break leaves the saved list too
				ListBox listFavourite = (ListBox)field("listFaboriteWords");
				// The list box shows the phrase with its CR LF removed, so it is found as
				// line1line2, while the saved list keeps the break.
				listFavourite.SelectedIndex = listFavourite.Items.IndexOf("line1line2");
				handler("buttonCommonDelete_Click", null, EventArgs.Empty);
				Assert.False(ItiRegistry.AutoValue.WordListFavouriteA.Contains("line1\r\nline2"));

				// formula pad: Back after a closing bracket takes off the bracket alone
				TextBox txtFormula = (TextBox)field("txtFormula");
				txtFormula.Text = "(n1+2)";
				handler("btnBack_Click", null, EventArgs.Empty);
				Assert.Equal("(n1+2", txtFormula.Text);
				// an edited formula goes into the rect when the focus moves on to a format control
				handler("formulaControl_GotFocus", txtFormula, EventArgs.Empty);
				txtFormula.Text = "n1+2";
				handler("formulaControl_GotFocus", field("chk1000"), EventArgs.Empty);
				Assert.Equal("n1+2", rect.Formula);
				Assert.Equal("7", rect.Text);

				// another date format while the date box is already checked marks the document modified
				((CheckBox)field("checkBoxUseDateFormat")).Checked = true;
				// The flag is cleared after the box is checked, so only the format change can set
				// it again.
				frame.m_itiDoc.m_bIsModified = false;
				((ComboBox)field("comboBoxUseDateFormat")).SelectedIndex = 1;
				Assert.Equal(ItiRect.ListDateTimeFormat[1], rect.DateTimeFormat);
				Assert.True(frame.m_itiDoc.m_bIsModified);

				// a size committed with no rect in the list gives its message only
				List<string> listMessage = new List<string>();
				timer = TestSetup.CloseMessages(listMessage);
				// With an empty rect list, the committed size reaches no rect and one message box
				// appears, which the timer closes and records.
				sheet.m_itiListRect = new List<ItiRect>();
				comboSize.Text = "12";
				handler("comboBoxFontSize_KeyDown", comboSize, new KeyEventArgs(Keys.Return));
				Assert.Single(listMessage);
			}
			finally
			{
				if (timer != null)
					timer.Dispose();
				if (sheet != null)
					sheet.Close();
				ItiRegistry.AutoValue.WordListFavouriteA.Remove("line1\r\nline2");
				// m_bInputSettle is static, so it is reset to true for the tests that run
				// afterwards.
				PropSheet.ItiPrpRect.m_bInputSettle = true;
				frame.m_itiDoc.m_bIsModified = false;
				frame.Close();
				frame.Dispose();
			}
		}

		[Fact]
		public void DateRectShowsTodayInTheChosenFormat()
		{
			TestSetup.Init();
			ItiRect.LoadDateTimeFormatList();
			Assert.Contains("yyyy年M月d日", ItiRect.ListDateTimeFormat);
			ItiRect rect = new ItiRect(MakeDocument());
			rect.DateTimeFormat = "yyyy年M月d日";
			DateTime today = DateTime.Now;
			// Month and day are built without leading zeros to match M and d.
			Assert.Equal(today.Year + "年" + today.Month + "月" + today.Day + "日", rect.Text);

			// the special year is the year of the Japanese era
			CultureInfo culture = new CultureInfo("ja-JP");
			// A ja-JP culture with the Japanese calendar formats yy as the era year. SpecialYear
			// without its first two characters must produce the same text.
			culture.DateTimeFormat.Calendar = new JapaneseCalendar();
			rect.DateTimeFormat = ItiRect.SpecialYear.Substring(2);
			Assert.Equal(today.ToString("yy", culture), rect.Text);
		}

		[Fact]
		public void InPlaceEditorLoadsTheFormatAndWritesTextAndStylesBack()
		{
			TestSetup.Init();
			MainFrame frame = ShowFrame();
			try
			{
				ItiRect rect = new ItiRect(frame.m_itiDoc);
				rect.Region = new RectangleF(10, 10, 200, 60);
				rect.fontSize = 14;
				rect.AddText("abcdef");
				frame.m_itiDoc.m_listObjects.Add(rect);

				ItiEditBox editBox = frame.GetItiEditBox();
				editBox.BeginEdit(rect);
				Assert.True(editBox.Visible);
				Assert.Same(rect, editBox.m_itiRect);
				Assert.Equal("abcdef", editBox.Text);
				Assert.Equal(14f, editBox.GetFirstFontSize());

				editBox.Select(0, 3);
				editBox.SetSelectionFontStyle(FontStyle.Bold, true);
				// Bold, size 20 and red apply only to the first three characters.
				editBox.SetSelectionFontSize(20);
				editBox.SetSelectionFontColor(Color.Red);
				Assert.Equal(20f, editBox.GetSelectionFontSize());
				editBox.Select(2, 2);
				// The selection covers one 20 point and one 14 point character, so the common size
				// reads 0 and slot 3 of IsSameFontFormat reads -1.
				Assert.Equal(0f, editBox.GetSelectionFontSize());
				Assert.Equal(-1, editBox.IsSameFontFormat()[3]);
				editBox.AlignTextHorizon = ItiTextAlignment.Center;
				// EndEdit writes the text, styles and alignment back to the rect, hides the box
				// and clears m_itiRect.
				editBox.EndEdit();

				Assert.False(editBox.Visible);
				Assert.Null(editBox.m_itiRect);
				Assert.Equal("abcdef", rect.Text);
				Assert.Equal(ItiTextAlignment.Center, rect.AlignTextHorizon);
				Assert.Equal(20f, rect.GetFirstFontSize());
				Assert.Equal(FontStyle.Bold, rect.GetFirstFontStyle());
				Assert.Equal(Color.Red.ToArgb(), rect.GetFirstFontColor().ToArgb());
				// Slots 1 and 3 read -1 because the first three characters are formatted
				// differently from the rest.
				int[] anSame = rect.IsSameFontFormat();
				Assert.Equal(-1, anSame[1]);
				Assert.Equal(-1, anSame[3]);
				Assert.True(frame.m_itiDoc.m_bIsModified);

				// a whole-rect size change keeps the text
				rect.fontSize = 9;
				// UpdateUserText with the first run's style and the new size 9 gives the whole
				// text one format, so slots 0 to 3 become 1.
				rect.UpdateUserText(rect.GetFirstFontSize(), rect.GetFirstFontStyle(), rect.GetFirstFontName(), rect.GetFirstFontColor());
				Assert.Equal(new int[] { 1, 1, 1, 1, 0, 0, 0, 0 }, rect.IsSameFontFormat());
				Assert.Equal("abcdef", rect.Text);
			}
			finally
			{
				frame.m_itiDoc.m_bIsModified = false;
				frame.Close();
				frame.Dispose();
			}
		}

		[Fact]
		public void OldDocumentRecordGivesARectWithItsTextAndFormat()
		{
			TestSetup.Init();
			ItiRect rect = new ItiRect(MakeDocument());
			// Tags are separated by CR CR LF. The four m_curPos numbers become X, Y, Width and
			// Height in that order, giving (10, 20, 120, 40).
			string strRecord = "<m_curPos>10,20,120,40</m_curPos>\r\r\n<m_nIndex>7</m_nIndex>\r\r\n<lfFaceName>DejaVu Serif</lfFaceName>\r\r\n"
				+ "<lfHeight>16</lfHeight>\r\r\n<lfWeight>700</lfWeight>\r\r\n<nHor>1</nHor>\r\r\n<bUseComma>1</bUseComma>\r\r\n"
				+ "<bCurrencyAttach>1</bCurrencyAttach>\r\r\n<nCurecyIndex>0</nCurecyIndex>\r\r\n<cDigit>0</cDigit>\r\r\n<m_strText>98765</m_strText>\r\r\n";
			Assert.True(rect.ParsingItiXML(strRecord));
			Assert.Equal(new RectangleF(10, 20, 120, 40), rect.Region);
			Assert.Equal(7, rect.m_nIndex);
			// Comma, attached currency with index 0 and no digits turn 98765 into ¥98,765.
			// lfWeight 700 gives bold, and nHor 1 gives centre alignment.
			Assert.Equal("¥98,765", rect.Text);
			Assert.Equal("DejaVu Serif", rect.GetFirstFontName());
			Assert.Equal(16f, rect.GetFirstFontSize());
			Assert.Equal(FontStyle.Bold, rect.GetFirstFontStyle());
			Assert.Equal(ItiTextAlignment.Center, rect.AlignTextHorizon);

			// A record without m_curPos makes ParsingItiXML return false, even for a rect with a
			// null document.
			Assert.False(new ItiRect(null).ParsingItiXML("<m_strText>no position</m_strText>\r\r\n"));
		}

		[Fact]
		public void FontListIsFilledFromTheInstalledFontFamilies()
		{
			TestSetup.Init();
			// Each line holds a family name and its charset separated by a comma, and lines end in
			// CR LF.
			string strList = ItiApp.GetEnumFontFamilies();
			string[] astrLines = strList.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			Assert.NotEmpty(astrLines);
			Assert.Contains("DejaVu Sans,0", astrLines);
			// These two families must be installed for the check to pass.
			Assert.Contains("Noto Sans CJK JP,128", astrLines);

			// Constructing the property sheet fills ItiApp.m_listFontNames and m_listCharset as
			// lists of equal length, one charset per name.
			using (new PropSheet.ItiPrpRect())
			{
				Assert.Contains("Noto Sans CJK JP", ItiApp.m_listFontNames);
				Assert.Equal(ItiApp.m_listFontNames.Count, ItiApp.m_listCharset.Count);
				Assert.Equal(128, ItiApp.GetFontCharset("Noto Sans CJK JP"));
			}
			// CreateItiFont keeps the requested face name in lfFaceName.
			Assert.Equal("Noto Sans CJK JP", ItiFont.CreateItiFont("Noto Sans CJK JP", 8, FontStyle.Bold).lfFaceName);
		}
	}
}
