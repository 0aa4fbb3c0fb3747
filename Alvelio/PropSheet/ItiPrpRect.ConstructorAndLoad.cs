/*
 * Partial WinForms property-sheet form that moves values between its controls and the selected
 * drawing objects, and fills its combo boxes. SetChangedToObject reads position and size text,
 * caps it, converts it to pixels, records an undo snapshot, then writes it to every selected
 * object and refits their parent groups before repainting. The constructor fills the font-size,
 * font-name, currency and date-format combos, building the shared font lists if they are empty.
 * LoadMainInfo takes a list of ItiRect, compares each property across the list, and shows the
 * shared value or a blank or indeterminate state. LoadTableData rebuilds the table-field combo,
 * and UpdateControls sets which controls are enabled from the current checkbox and selection
 * states.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using Alvelio.Objects;
using Alvelio.MainClasses;
using Alvelio.PropSheet.Commons;

//ItiPrpRect.cs
//該当プロジェクト -- Alvelio
//説明 -- 帳票タブのプロパティシートのソースファイル（帳票用新規参照）

namespace Alvelio.PropSheet
{
internal partial class ItiPrpRect : Form
{

		// setting value from controls to member variables
		private void SetChangedToObject()
		{
			// Any exception is logged with WriteBJYLogFile and not rethrown, so the remaining
			// steps are skipped and the form stays open.
			try {
			// Coordinates that fail to parse stay 0 here, so bSetX and bSetY record which ones
			// were given; a zero from a failed parse is then never applied.
			PointF f = new PointF();
			float fPos;
			bool bSetX = false;
			bool bSetY = false;
			// Only an upper bound is kept: a value above ItiCmmProp.fMaxPosition becomes that
			// maximum, and negative values pass through unchanged.
			if (float.TryParse(numericX.Text, out fPos)) {
				if (fPos > ItiCmmProp.fMaxPosition)
					fPos = ItiCmmProp.fMaxPosition;
				bSetX = true;
				f.X = fPos;
			}
			if (float.TryParse(numericY.Text, out fPos)) {
				if (fPos > ItiCmmProp.fMaxPosition)
					fPos = ItiCmmProp.fMaxPosition;
				bSetY = true;
				f.Y = fPos;
			}
			
			// Both coordinates are converted together, including any unparsed 0, which the flags
			// later ignore.
			f = ItiDocument.GetValueInPixel(f);

			// Width and height are held as a PointF so they can use the same GetValueInPixel
			// conversion; an unparsed axis stays 0, which the size loop treats as "keep the
			// current size".
			PointF s = new PointF();

			if (float.TryParse(numericWidth.Text, out fPos)) {
				if (fPos > ItiCmmProp.fMaxPosition)
					fPos = ItiCmmProp.fMaxPosition;
				s.X = fPos;
			}
			if (float.TryParse(numericHeight.Text, out fPos)) {
				if (fPos > ItiCmmProp.fMaxPosition)
					fPos = ItiCmmProp.fMaxPosition;
				s.Y = fPos;
			}
			s = ItiDocument.GetValueInPixel(s);
			SizeF vSize = new SizeF(s.X,s.Y);

			// The snapshot of the document's object list is taken before any region or size is
			// changed, even when only the size changes.
			MainClasses.ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);//undo/redo記憶に追加
			// Location is written only when bModifiedLocation is set, and it is cleared again
			// after the writes below.
			if (bModifiedLocation)
			{
				foreach (ItiDrawObject objDraw in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
				{
					objDraw.SetLockRegion = checkLockLocationSize.Checked;
					// For a line shape the entered Y is taken as its lower edge, e.g. Y 100 with
					// region height 20 gives region Y 80; other objects use Y as the top.
					if (objDraw is ItiShape && ((ItiShape)objDraw).m_shape == ItiKindShape.line)
						objDraw.Region = new RectangleF(new PointF(bSetX ? f.X : objDraw.Region.X, bSetY ? f.Y - objDraw.Region.Height : objDraw.Region.Y), objDraw.Region.Size);
					else
						objDraw.Region = new RectangleF(new PointF(bSetX ? f.X : objDraw.Region.X, bSetY ? f.Y : objDraw.Region.Y), objDraw.Region.Size);
				}
			}

			ItiGroup itiGroup;
            // This loop runs whether or not the location changed. For each axis, a converted size
            // of 0.01 px or less (including an unparsed 0) keeps the object's current value; e.g.
            // empty width and height 50 change only the height. Shapes take the size through
            // ShapeSize, other objects through Region.
            foreach (ItiDrawObject objDraw in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
            {
                objDraw.SetLockRate = checkMatainRate.Checked;
                if (objDraw is ItiShape)
                {
                  ((ItiShape)objDraw).ShapeSize = new SizeF(vSize.Width > 0.01 ? vSize.Width : ((ItiShape)objDraw).ShapeSize.Width, vSize.Height > 0.01 ? vSize.Height : ((ItiShape)objDraw).ShapeSize.Height);
                }
                else
					objDraw.Region = new RectangleF(objDraw.Region.Location, new SizeF(vSize.Width > 0.01 ? vSize.Width : objDraw.Region.Width, vSize.Height > 0.01 ? vSize.Height : objDraw.Region.Height));
				// After each member changes, its parent group's region is recomputed from all
				// group members; m_bChildResize is true only while that region is assigned.
				if (objDraw.m_bIsGroupMember && objDraw.m_itiGroupParent != null)
				{
					itiGroup = objDraw.m_itiGroupParent as ItiGroup;
					itiGroup.m_bChildResize = true;
					itiGroup.Region = ItiApp.MainFrame.m_itiObjView.CalcGroupRegion(itiGroup.m_listGroupObject);
					itiGroup.m_bChildResize = false;
				}
            }
			
			// Cleared so a later call with no location edit does not write X and Y again.
			bModifiedLocation = false;
			ItiApp.MainFrame.GetPictureBox().Invalidate();//画面を更新する

			}
			catch (Exception e)
			{
				ItiApp.WriteBJYLogFile(e.ToString());
			}
		}

		//特殊記号上下文字サイズを設定
		private string strD8Express = "(（*＊）)";

		private Keys[] nonShiftKeys = new Keys[] { Keys.Oemcomma, Keys.OemQuotes, Keys.Oemtilde, Keys.OemPipe };
		private Keys[] ShiftKeys = new Keys[] { Keys.OemMinus, Keys.OemPeriod, Keys.OemQuestion };

		/// <summary>
		/// bIsLoad starts true, and LoadMainInfo sets it true again before nearly every control
		/// write.
		/// </summary>
		private SizeF szOldSize = new SizeF();
		private bool bIsLoad = true;

		public ItiPrpRect()
		{
			InitializeComponent();

			//文字サイズのコンボボックス
			foreach (int i in ItiObjectView.m_nlistFontSize)
                comboBoxFontSize.Items.Add(Convert.ToString(i));
			
			// bSetted is true only when both shared lists already hold entries; if reading them
			// throws, both are replaced with empty lists and the fonts are enumerated below.
			bool bSetted = false;
			try { bSetted = ItiApp.m_listFontNames.Count > 0 && ItiApp.m_listCharset.Count > 0; }
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				ItiApp.m_listFontNames = new List<string>();
				ItiApp.m_listCharset = new List<byte>();
			}
			if (bSetted)
			{
				try
				{
					// Cached names are added as they are, without reading the enumeration again.
					foreach (string strFontName in ItiApp.m_listFontNames)
						comboBoxFontName.Items.Add(strFontName);
				}
				catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
			}
			else
			{
				try
				{
					string strTemp = ItiApp.GetEnumFontFamilies();
					int nIndex = 0;
					// Each line of the enumeration is "name,charset", split at the last comma so a
					// name that holds a comma stays whole. A last line with no CRLF is taken up to
					// the end of the string.
					while (strTemp.Length > 0)
					{
						// nIndex marks the end of the current line. For "Arial,0\r\nMS Gothic,128"
						// the first pass takes "Arial,0" (name "Arial", charset "0"), and the
						// second has no CRLF and takes all of "MS Gothic,128".
						nIndex = strTemp.IndexOf("\r\n");
						if (nIndex < 0)
							nIndex = strTemp.Length;
						string strLine = strTemp.Substring(0, nIndex);
						if (strLine.Length > 0)
						{
							int nIndexTemp = strLine.LastIndexOf(",");
							if (nIndexTemp >= 0)
							{
								try
								{
									string strName = strLine.Substring(0, nIndexTemp);
									string strTempValue = strLine.Substring(nIndexTemp + 1);
									// A name not yet listed is added only after its charset parses
									// as a byte. If Convert.ToByte throws (not a number, or above
									// 255), neither list gains an entry, so the two lists stay
									// parallel by index.
									nIndexTemp = ItiApp.m_listFontNames.IndexOf(strName);
									if (nIndexTemp == -1)
									{
										try
										{
											byte nTemp = Convert.ToByte(strTempValue);
											ItiApp.m_listFontNames.Add(strName);
											ItiApp.m_listCharset.Add(nTemp);
											// The combo item is the created font's lfFaceName
											// rather than strName itself.
											ItiFont fontItiTemp = ItiFont.CreateItiFont(strName, 8, FontStyle.Regular);
											fontItiTemp = ItiFont.CreateItiFont(strName, 8, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);
											comboBoxFontName.Items.Add(fontItiTemp.lfFaceName);
										}
										catch(Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }//文字セットの取得に失敗した場合書き込める
									}
									else
									{
										try
										{
											// For a name already listed, the stored charset is
											// replaced only while it is 0 or 1; if the new text
											// does not parse, the stored value stays.
											if (ItiApp.m_listCharset[nIndexTemp] <= 1)
												ItiApp.m_listCharset[nIndexTemp] = Convert.ToByte(strTempValue);
										}
										catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }//キャラクタセットが見つからない場合保存値を変更しない
									}
								}
								catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
							}
						}
						// nIndex equal to the length means the last line had no CRLF and has been
						// used up; otherwise the two CRLF characters are skipped.
						if (nIndex != strTemp.Length)
							strTemp = strTemp.Substring(nIndex + 2, strTemp.Length - (nIndex + 2));
						else
							strTemp = "";
					}
				}
				catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
			}
			// Sorting reorders all combo items, so a combo index no longer matches the order of
			// m_listFontNames.
			comboBoxFontName.Sorted = true;

			//通貨単位コンボボックスの初期化
			for (int i = 0; i < "¥$£€".Length; i++)
				cmbCurrency.Items.Add(Convert.ToString("¥$£€"[i] + "1234"));

			// Each date format is shown as a sample of the current time in the current culture.
			DateTime datetimeTemp;
            System.Globalization.DateTimeFormatInfo dateFormat;

			try
			{
                datetimeTemp = DateTime.Now;
				dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
				comboBoxUseDateFormat.Items.Clear();
				// Exactly one item is added per entry of ItiRect.ListDateTimeFormat, in order, so
				// a combo index equals the list index; LoadMainInfo relies on this when it uses
				// IndexOf as SelectedIndex.
				for (int i = 0; i < ItiRect.ListDateTimeFormat.Count; i++)
				{
					if (ItiRect.ListDateTimeFormat[i].ToLower() == "yyyy" || ItiRect.ListDateTimeFormat[i].ToLower() == "yy" || ItiRect.ListDateTimeFormat[i].ToLower() == "y")
						comboBoxUseDateFormat.Items.Add("年のみ(" + datetimeTemp.ToString(ItiRect.ListDateTimeFormat[i], dateFormat) + ")");
					else if (ItiRect.ListDateTimeFormat[i] == ItiRect.SpecialYear.Substring(2, ItiRect.SpecialYear.Length - 2))
						comboBoxUseDateFormat.Items.Add("年のみ(" + datetimeTemp.ToString(ItiRect.ListDateTimeFormat[i], dateFormat) + ")");
					else if (ItiRect.ListDateTimeFormat[i].ToLower() == "mm")
						comboBoxUseDateFormat.Items.Add("月のみ(" + datetimeTemp.ToString(ItiRect.ListDateTimeFormat[i], dateFormat) + ")");
					else if (ItiRect.ListDateTimeFormat[i].ToLower() == "dd")
						comboBoxUseDateFormat.Items.Add("日のみ(" + datetimeTemp.ToString(ItiRect.ListDateTimeFormat[i], dateFormat) + ")");
					else if (ItiRect.ListDateTimeFormat[i].ToLower() == "ddd")
						comboBoxUseDateFormat.Items.Add("曜日のみ(" + datetimeTemp.ToString(ItiRect.ListDateTimeFormat[i], dateFormat) + ")");
					else
					{
						// "gg" is removed only from the shown sample, e.g. "ggyy/MM/dd" shows as
						// "yy/MM/dd"; the list entry is not changed.
						string strItemTemp = ItiRect.ListDateTimeFormat[i].Replace("gg","");	//和暦を抜く（pro3と互換性を保つ）
						comboBoxUseDateFormat.Items.Add(datetimeTemp.ToString(strItemTemp, dateFormat));
					}
				}

				//演算記号
				strOperator += btnMultiply.Text + btnDivide.Text + btnPlus.Text + btnMinus.Text;
				//括弧
				strBracketOpen += btnLeftBraket.Text;
				strBracketClose += btnRightBraket.Text;

				txtFormula.Font = this.Font;						// Pro3.60(7) Change
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}

		/// <summary>
		/// 摘要関連する情報プレビュー
		/// </summary>
		private void LoadMainInfo(List<ItiRect> itilistRect)
		{
			try
			{
				// An empty list makes the index 0 access throw, which is logged by the outer
				// catch.
				bIsLoad = true;
				m_itiListRect = itilistRect;
				bool bSame = true;
				int[] nValueSameArr = m_itiListRect[0].IsSameFontFormat();
				// An entry keeps the first item's code only when every item has the same code, and
				// becomes -1 otherwise. Only entries 0 to 6 are read below, but the loop compares
				// 8, so each array must hold at least 8 entries.
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					int[] nValueSameArrTemp = m_itiListRect[i].IsSameFontFormat();
					for (int j = 0; j < 8; j++)
					{
						if (nValueSameArr[j] != nValueSameArrTemp[j])
							nValueSameArr[j] = -1;
					}
				}

				//フォント名
				bIsLoad = true;
				// Name, size and colour are shown only when the code is 1. The style checkboxes
				// below accept any non-negative code and then take their state from the first
				// item's fontStyle.
				if (nValueSameArr[0] == 1)
					comboBoxFontName.Text = m_itiListRect[0].fontName;
				else
					comboBoxFontName.SelectedIndex = -1;

				//フォントサイズ
				bIsLoad = true;
				if (nValueSameArr[1] == 1)
					comboBoxFontSize.Text = Convert.ToString(m_itiListRect[0].fontSize);
				else
					comboBoxFontSize.SelectedIndex = -1;
				// The auto-size checkbox is read here before it is reloaded further down, so this
				// uses its state from before this load.
				comboBoxFontSize.Enabled = !checkBoxFontSizeAuto.Checked;

				//フォント色
				bIsLoad = true;
				if (nValueSameArr[2] == 1)
					labelFontColor.BackColor = m_itiListRect[0].fontColor;
				else
					labelFontColor.BackColor = Color.FromKnownColor(KnownColor.InactiveBorder);

				//フォント太字
				bIsLoad = true;
				if (nValueSameArr[3] >= 0)
					checkBoxFontBold.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Bold) == FontStyle.Bold) ? CheckState.Checked : CheckState.Unchecked;
				else
					checkBoxFontBold.CheckState = CheckState.Indeterminate;

				//フォントイタリック
				bIsLoad = true;
				if (nValueSameArr[4] >= 0)
					checkBoxFontItalic.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Italic) == FontStyle.Italic) ? CheckState.Checked : CheckState.Unchecked;
				else
					checkBoxFontItalic.CheckState = CheckState.Indeterminate;

				//フォント下線
				bIsLoad = true;
				if (nValueSameArr[5] >= 0)
					checkBoxFontUnderline.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Underline) == FontStyle.Underline) ? CheckState.Checked : CheckState.Unchecked;
				else
					checkBoxFontUnderline.CheckState = CheckState.Indeterminate;

				//フォント取り消し線
				bIsLoad = true;
				if (nValueSameArr[6] >= 0)
					checkBoxFontStrike.CheckState = ((m_itiListRect[0].fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout) ? CheckState.Checked : CheckState.Unchecked;
				else
					checkBoxFontStrike.CheckState = CheckState.Indeterminate;

				//文字方向
				bIsLoad = true;
				bSame = true;
				// Comparing each item with its neighbour is enough because equality carries
				// through the list. With one item the loop does not run and bSame stays true.
				// Mixed values clear both radio buttons.
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].Vertical != m_itiListRect[i - 1].Vertical)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					radioButtonFontDirectVertical.Checked = m_itiListRect[0].Vertical;
					radioButtonFontDirectNormal.Checked = !m_itiListRect[0].Vertical;
				}
				else if (m_itiListRect.Count > 1)
				{
					radioButtonFontDirectVertical.Checked = false;
					radioButtonFontDirectNormal.Checked = false;
				}

				//文字サイズ自動調整
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].FontAutoSize != m_itiListRect[i - 1].FontAutoSize)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					bIsLoad = true;
					checkBoxFontSizeAuto.CheckState = m_itiListRect[0].FontAutoSize ? CheckState.Checked : CheckState.Unchecked;
					bIsLoad = true;
					checkBoxNoWrap.Enabled = !checkBoxFontSizeAuto.Checked;
					btnFontSizeIncrease.Enabled = !checkBoxFontSizeAuto.Checked;
					btnFontSizeDecrease.Enabled = !checkBoxFontSizeAuto.Checked;
				}
				else
				{
					bIsLoad = true;
					checkBoxFontSizeAuto.CheckState = CheckState.Indeterminate;
					bIsLoad = true;
					// An indeterminate CheckBox reports Checked as true, so a mixed auto-size
					// state disables NoWrap and both size buttons.
					checkBoxNoWrap.Enabled = !checkBoxFontSizeAuto.Checked;
					btnFontSizeIncrease.Enabled = !checkBoxFontSizeAuto.Checked;
					btnFontSizeDecrease.Enabled = !checkBoxFontSizeAuto.Checked;
				}

				//垂直方向位置
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].AlignTextVertical != m_itiListRect[i - 1].AlignTextVertical)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
					comboBoxAlignVer.SelectedIndex = Convert.ToInt32(m_itiListRect[0].AlignTextVertical);
				else if (m_itiListRect.Count > 1)
					comboBoxAlignVer.SelectedIndex = -1;

				//水平方向位置
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].AlignTextHorizon != m_itiListRect[i - 1].AlignTextHorizon)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
					comboBoxAlignHor.SelectedIndex = Convert.ToInt32(m_itiListRect[0].AlignTextHorizon);
				else if (m_itiListRect.Count > 1)
					comboBoxAlignHor.SelectedIndex = -1;
                
                //行間
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].LineSpace != m_itiListRect[i- 1].LineSpace)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					// A value outside the control's Minimum to Maximum range throws, and the outer
					// catch then ends the whole load. Text is set again so the box shows the
					// value.
					numericUpDownLineSpace.Value = Convert.ToDecimal(m_itiListRect[0].LineSpace);
					bIsLoad = true;
					numericUpDownLineSpace.Text = numericUpDownLineSpace.Value.ToString();
				}
				else if (m_itiListRect.Count > 1)
					numericUpDownLineSpace.Text = "";

				//文字間隔
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].CharDistance != m_itiListRect[i - 1].CharDistance)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					numericUpDownLetterDistance.Value = Convert.ToDecimal(m_itiListRect[0].CharDistance);
					bIsLoad = true;
					numericUpDownLetterDistance.Text = numericUpDownLetterDistance.Value.ToString();
				}
				else if (m_itiListRect.Count > 1)
					numericUpDownLetterDistance.Text = "";

				//テーブルセルの連動
				bIsLoad = true;
				// The field combo is refilled before an index is chosen. Item k matches
				// spreadsheet column k because item 0 is the placeholder and columns start at 1.
				LoadTableData();
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].TableFieldIndex != m_itiListRect[i - 1].TableFieldIndex)
					{
						bSame = false;
						break;
					}
				}
				if (bSame && comboBoxField.Items.Count > 0 && comboBoxField.Items.Count > m_itiListRect[0].TableFieldIndex)
				{
					// A negative field index shows the placeholder, and the link box is checked
					// only for an index above 0.
					comboBoxField.SelectedIndex = Math.Max(0, m_itiListRect[0].TableFieldIndex);
					bIsLoad = true;
					checkBoxLinkTable.CheckState = m_itiListRect[0].TableFieldIndex > 0 ? CheckState.Checked : CheckState.Unchecked;
					bIsLoad = true;

					comboBoxField.Enabled = checkBoxLinkTable.CheckState == CheckState.Checked;
				}
				else
				{
					// The link checkbox is enabled here even when LoadTableData has just disabled
					// it.
					checkBoxLinkTable.Enabled = true;
					if (m_itiListRect.Count > 1 && comboBoxField.Items.Count > 0)
					{
                        bIsLoad = true;
                        comboBoxField.Enabled = true;
						bIsLoad = true;
						comboBoxField.SelectedIndex = -1;
						bIsLoad = true;
						checkBoxLinkTable.CheckState = CheckState.Indeterminate;
					}
					else
					{
                        comboBoxField.Enabled = false;
						bIsLoad = true;
						checkBoxLinkTable.CheckState = CheckState.Unchecked;
					}
				}

				//折り返しますか？
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].NoWrap != m_itiListRect[i- 1].NoWrap)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
					checkBoxNoWrap.CheckState = m_itiListRect[0].NoWrap ? CheckState.Checked : CheckState.Unchecked;
				else if (m_itiListRect.Count > 1)
					checkBoxNoWrap.CheckState = CheckState.Indeterminate;

				//印刷しますか？
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].m_bNotPrinted != m_itiListRect[i - 1].m_bNotPrinted)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
					checkBoxNotPrint.CheckState = m_itiListRect[0].m_bNotPrinted ? CheckState.Checked : CheckState.Unchecked;
				else if (m_itiListRect.Count > 1)
					checkBoxNotPrint.CheckState = CheckState.Indeterminate;

				//背景を印刷しない
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].m_bNoBackInPrint != m_itiListRect[i - 1].m_bNoBackInPrint)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
					checkBoxNoBackground.CheckState = m_itiListRect[0].m_bNoBackInPrint ? CheckState.Checked : CheckState.Unchecked;
				else if (m_itiListRect.Count > 1)
					checkBoxNoBackground.CheckState = CheckState.Indeterminate;

				//透過度
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].m_nTransparent != m_itiListRect[i - 1].m_nTransparent)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					numericUpDownTransparent.Value = Convert.ToDecimal(m_itiListRect[0].m_nTransparent);
					bIsLoad = true;
					numericUpDownTransparent.Text = numericUpDownTransparent.Value.ToString();
				}
				else if (m_itiListRect.Count > 1)
					numericUpDownTransparent.Text = "";

				// Transparency cannot be edited while the main frame's edit box is visible.
				if (m_itiListRect.Count > 0 && ItiApp.MainFrame.GetItiEditBox().Visible)
					numericUpDownTransparent.Enabled = false;
				else
					numericUpDownTransparent.Enabled = true;

				//日付表示方式
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].DateTimeFormat != m_itiListRect[i - 1].DateTimeFormat)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					// An empty format string means no date formatting. IndexOf returns -1 for a
					// format not in the list, which clears the selection, and any exception is
					// silently ignored.
					checkBoxUseDateFormat.CheckState = m_itiListRect[0].DateTimeFormat != "" ? CheckState.Checked : CheckState.Unchecked;
					try
					{
						comboBoxUseDateFormat.SelectedIndex = ItiRect.ListDateTimeFormat.IndexOf(m_itiListRect[0].DateTimeFormat);
						bIsLoad = true;
						if (checkBoxUseDateFormat.CheckState == CheckState.Checked)
							comboBoxUseDateFormat.Enabled = true;
						else
							comboBoxUseDateFormat.Enabled = false;
					}
					catch { }
				}
				else
				{
					// When the formats differ, TextMode decides. If every item has the same mode,
					// the box is checked only for Date. Otherwise bSame is reused as "any item is
					// Date": modes Date and Text give Indeterminate, and no Date gives Unchecked.
					bSame = true;
					for (int i = 1; i < m_itiListRect.Count; i++)
					{
						if (m_itiListRect[i].TextMode != m_itiListRect[i - 1].TextMode)
						{
							bSame = false;
							break;
						}
					}
					if (bSame)
						checkBoxUseDateFormat.CheckState = m_itiListRect[0].TextMode == ItiRectTextMode.Date ? CheckState.Checked : CheckState.Unchecked;
					else
					{
						for (int i = 0; i < m_itiListRect.Count; i++)
						{
							if (m_itiListRect[i].TextMode == ItiRectTextMode.Date)
							{
								bSame = true;
								break;
							}
						}
						checkBoxUseDateFormat.CheckState = bSame ? CheckState.Indeterminate : CheckState.Unchecked;
					}
					if (checkBoxUseDateFormat.CheckState == CheckState.Unchecked)
						comboBoxUseDateFormat.Enabled = false;
					else
						comboBoxUseDateFormat.Enabled = true;
					comboBoxUseDateFormat.SelectedIndex = -1;
				}

				//通貨単位
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					if (m_itiListRect[i].m_enumCurrencyIdx != m_itiListRect[i - 1].m_enumCurrencyIdx)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					chkCurrency.CheckState = m_itiListRect[0].m_enumCurrencyIdx == ItiCurrencySign.None ? CheckState.Unchecked : CheckState.Checked;
					try
					{
						bIsLoad = true;
						// The currency enum value is used directly as the combo index; if it has
						// no matching item, the empty catch also skips the Enabled update below.
						cmbCurrency.SelectedIndex = (int)m_itiListRect[0].m_enumCurrencyIdx;
						bIsLoad = true;
						if (chkCurrency.CheckState != CheckState.Checked)
							cmbCurrency.Enabled = false;
						else
							cmbCurrency.Enabled = true;
					}
					catch { }
				}
				else
				{
					chkCurrency.CheckState = CheckState.Indeterminate;
					bIsLoad = true;
					cmbCurrency.Enabled = true;
					bIsLoad = true;
					cmbCurrency.SelectedIndex = -1;
				}

				//マージン
				bIsLoad = true;
				bSame = true;
				for (int i = 1; i < m_itiListRect.Count; i++)
				{
					Padding marginTemp = m_itiListRect[i].GetMargin();
					Padding marginPrev = m_itiListRect[i - 1].GetMargin();
					// All four sides must match; one differing side blanks all four boxes.
					if (marginTemp.Left != marginPrev.Left || marginTemp.Right != marginPrev.Right || marginTemp.Top != marginPrev.Top || marginTemp.Bottom != marginPrev.Bottom)
					{
						bSame = false;
						break;
					}
				}
				if (bSame)
				{
					Padding margin = m_itiListRect[0].GetMargin();
					numLeft.Value = Convert.ToDecimal(margin.Left);
					bIsLoad = true;
					numRight.Value = Convert.ToDecimal(margin.Right);
					bIsLoad = true;
					numTop.Value = Convert.ToDecimal(margin.Top);
					bIsLoad = true;
					numBottom.Value = Convert.ToDecimal(margin.Bottom);
					
					bIsLoad = true;
					numLeft.Text = numLeft.Value.ToString();
					numRight.Text = numRight.Value.ToString();
					numTop.Text = numTop.Value.ToString();
					numBottom.Text = numBottom.Value.ToString();
				}
				else if (m_itiListRect.Count > 1)
				{
					numLeft.Text = "";
                    bIsLoad = true;
					numRight.Text = "";
                    bIsLoad = true;
					numTop.Text = "";
                    bIsLoad = true;
					numBottom.Text = "";
				}
				// Position and size fields are loaded last, after every text setting.
				LoadSizeInfo();
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}
		
    /// <summary>
    /// テーブルの情報をコンボボックスに追加
    /// </summary>
		private void LoadTableData()
		{
			// The combo is cleared first so repeated loads do not add items twice.
			comboBoxField.Items.Clear();

			FarPoint.Win.Spread.FpSpread spreadTable = ItiApp.MainFrame.GetSpread();
			// Only a spread with exactly one sheet is used; otherwise the combo stays empty and
			// both controls are disabled.
			if (spreadTable == null || spreadTable.Sheets.Count != 1)
			{
				checkBoxLinkTable.Enabled = false;
				comboBoxField.Enabled = false;
				return;
			}
			checkBoxLinkTable.Enabled = true;

			comboBoxField.Items.Add("なし");
			string strTemp = "";

            // Column 0 is skipped. A column with no label uses its first header cell instead.
            for (int i = 1; i < spreadTable.Sheets[0].ColumnCount; i++)
            {
                strTemp = spreadTable.Sheets[0].Columns.Get(i).Label;
                if (strTemp.Length < 1)
                    strTemp = (string)spreadTable.Sheets[0].ColumnHeader.Cells.Get(0, i).Value;
                
                // A name that matches existing items gets their count as a suffix, e.g. two
                // columns named "A" are listed as "A" and "A(1)".
                int nTemp = 0;
                for (int j = 0; j < comboBoxField.Items.Count; j++)
                {
                    if (comboBoxField.Items[j].ToString() == strTemp)
                        nTemp++;
                }
                if (nTemp > 0)
                    strTemp += "(" + nTemp + ")";
                comboBoxField.Items.Add(strTemp);
            }
		}
		
		private void UpdateControls()
		{
			if (ItiApp.MainFrame.GetItiEditBox().Visible)
				numericUpDownTransparent.Enabled = false;
			else
				numericUpDownTransparent.Enabled = true;
			// Checked is true for an indeterminate box as well, so a mixed currency state leaves
			// the currency combo enabled.
			cmbCurrency.Enabled = chkCurrency.Checked;
            comboBoxFontSize.Enabled = !checkBoxFontSizeAuto.Checked;
            comboBoxField.Enabled = checkBoxLinkTable.CheckState == CheckState.Checked;
            // The field can be changed only when exactly one rectangle is loaded.
            btnModifyField.Enabled = m_itiListRect.Count == 1;
            btnClearHistory.Enabled = ItiRegistry.AutoValue.WordListRecent.Count > 0;
            comboBoxUseDateFormat.Enabled = checkBoxUseDateFormat.Checked;

			// Locking location and size disables all four position and size boxes and the
			// keep-ratio checkbox together.
			numericX.Enabled = numericY.Enabled = numericWidth.Enabled = numericHeight.Enabled = checkMatainRate.Enabled = !checkLockLocationSize.Checked;
			
			// The favourite-word buttons and the history input button each need a selected list
			// item.
			buttonCommonInput.Enabled = listFaboriteWords.SelectedIndex >= 0;
			buttonCommonDelete.Enabled = listFaboriteWords.SelectedIndex >= 0;
			buttonCommonEdit.Enabled = listFaboriteWords.SelectedIndex >= 0;
			buttonHistoryInput.Enabled = listbxStrHistory.SelectedIndex >= 0;
		}
	}
}
