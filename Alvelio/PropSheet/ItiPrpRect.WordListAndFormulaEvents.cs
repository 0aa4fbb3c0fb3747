/*
 * Event handlers for a property sheet that edits text rectangles: picking phrases from word lists,
 * typing a calculation formula, and setting number formats. Phrases come from four favourite
 * collections, chosen with radio buttons, and one recent-history collection, all held in
 * ItiRegistry.AutoValue. A chosen phrase goes either into the visible in-place edit box or into
 * every selected rectangle, after an undo snapshot is taken. The formula box turns operator keys
 * into the characters shown on the operator buttons. The shared flag bIsLoad makes handlers ignore
 * programmatic changes, KeyDown sets bIsChanged for the next TextChanged, and m_bInputSettle
 * blocks format changes while a typed formula is unsettled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Alvelio.Objects;
using Alvelio.MainClasses;
using Alvelio.Properties;

namespace Alvelio.PropSheet
{
	internal partial class ItiPrpRect : Form
	{
		/// <summary>
		/// Fires both when radioA becomes checked and when it becomes unchecked; only the newly
		/// checked one refills the favourites list, but button states are updated either way.
		/// </summary>
		private void radioA_CheckedChanged(object sender, EventArgs e)
		{
			if (radioA.Checked == true)
			{
				listFaboriteWords.Items.Clear();
				foreach (string strWord in ItiRegistry.AutoValue.WordListFavouriteA)
				{
					// CR and LF are removed so each stored phrase shows as one row; the stored
					// collection keeps them, and list rows stay at the same index as the
					// collection entries, which the delete handler relies on.
					listFaboriteWords.Items.Add(strWord.Replace("\n", "").Replace("\r", ""));
				}
			}

			UpdateControls();
		}

		/// <summary>
		/// Same as radioA_CheckedChanged, for favourite list B.
		/// </summary>
		private void radioB_CheckedChanged(object sender, EventArgs e)
		{
			if (radioB.Checked == true)
			{
				listFaboriteWords.Items.Clear();
				foreach (string strWord in ItiRegistry.AutoValue.WordListFavouriteB)
				{
					listFaboriteWords.Items.Add(strWord.Replace("\n", "").Replace("\r", ""));
				}
			}

			UpdateControls();
		}

		/// <summary>
		/// Same as radioA_CheckedChanged, for favourite list C.
		/// </summary>
		private void radioC_CheckedChanged(object sender, EventArgs e)
		{
			if (radioC.Checked == true)
			{
				listFaboriteWords.Items.Clear();
				foreach (string strWord in ItiRegistry.AutoValue.WordListFavouriteC)
				{
					listFaboriteWords.Items.Add(strWord.Replace("\n", "").Replace("\r", ""));
				}
			}

			UpdateControls();
		}

		/// <summary>
		/// Same as radioA_CheckedChanged, for favourite list D.
		/// </summary>
		private void radioD_CheckedChanged(object sender, EventArgs e)
		{
			if (radioD.Checked == true)
			{
				listFaboriteWords.Items.Clear();
				foreach (string strWord in ItiRegistry.AutoValue.WordListFavouriteD)
				{
					listFaboriteWords.Items.Add(strWord.Replace("\n", "").Replace("\r", ""));
				}
			}

			UpdateControls();
		}

		/// <summary>
		/// Reloads the recent-history list on every call, but picks favourite list A only on the
		/// first call; setting radioA.Checked raises radioA_CheckedChanged when its state changes,
		/// and that handler fills the favourites list.
		/// </summary>
		private void LoadWordList()
		{
			listbxStrHistory.Items.Clear();
			foreach (string strWord in ItiRegistry.AutoValue.WordListRecent)
			{
				listbxStrHistory.Items.Add(strWord.Replace("\n", "").Replace("\r", ""));
			}

			// Once the flag is set, later calls leave the user's chosen favourite list in place.
			if (m_bLoadedWordList)
				return;
			radioA.Checked = true;
			m_bLoadedWordList = true;
		}

		/// <summary>
		/// Inserts the selected recent phrase. If the in-place edit box is visible it gets the
		/// phrase; otherwise each rectangle from GetSelectedObjects gets it. The undo snapshot is
		/// taken only after the phrase has passed the empty checks.
		/// </summary>
		private void buttonHistoryInput_Click(object sender, EventArgs e)
		{
			// Take the selected value, and then insert it into
			// the text displayed in the main edit box.
			if (listbxStrHistory.SelectedIndex < 0)
			{
				// No row selected: only the button states are refreshed.
				UpdateControls();
				return;
			}

			// ListBox.Text is the selected row's text; line breaks are removed again and an empty
			// phrase ends the method before anything is recorded.
			string strWord = this.listbxStrHistory.Text;
			strWord = strWord.Replace("\r", "").Replace("\n", "");
			if (strWord.Length < 1)
				return;

			// Snapshot of the document's object list, taken before any change so the insertion can
			// be undone.
			ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

			ItiEditBox editBox = ItiApp.MainFrame.GetItiEditBox();

			if (editBox.Visible == true)  //'User is editing a text rectangle
			{
				string strFormat = editBox.m_itiRect.TextFormat; //'Save the exiting format for the next operation
				editBox.m_itiRect.Formula = "";  //'Remove formula first
				editBox.m_itiRect.TextFormat = strFormat; //'Restore the exiting format
				// In this branch the phrase is always preceded by a line break, even when the edit
				// box is empty.
				editBox.AppendText(Environment.NewLine + strWord);            //'<--------Add here
			}
			else
			{
				// A null list means there are no rectangles to change; the method returns before
				// marking the document modified.
				System.Collections.Generic.List<ItiRect> itiListRect = GetSelectedObjects();
				if (itiListRect == null) return;

				//'Construct dirty region to be refreshed
				Region regionClip = new Region();
				string strRectFormat;

				bool bChanged = false;

				foreach (ItiRect itiRect in itiListRect)
				{
					strRectFormat = itiRect.TextFormat; //'Save the exiting format for the next operation
					// A rectangle holding a numeric value loses its number formatting: its format
					// is rebuilt by UnifiedTextFormat from that value, and the comma and currency
					// settings are turned off. bChanged records this so the formula panel is
					// reloaded afterwards.
					if (itiRect.m_strNumerical != "")
					{
						strRectFormat = itiRect.UnifiedTextFormat(itiRect.m_strNumerical);
						itiRect.m_bUseComma = false;
						itiRect.m_enumCurrencyIdx = ItiCurrencySign.None;
						bChanged = true;
					}
					itiRect.Formula = "";
					itiRect.TextFormat = strRectFormat; //'Recover the exiting format

					//'ignore existed formula
					if (itiRect.Text.Length < 1)
						itiRect.AddText(strWord);            //'<--------Add here
					else
						itiRect.AddText(Environment.NewLine + strWord);            //'<--------Add here
					// Each rectangle's clip region is merged into regionClip, which is passed to a
					// single Invalidate call after the loop.
					regionClip.Union(itiRect.ClipRegion());
				}

				if (bChanged)
				{
					// Reloads the formula panel from the changed rectangles so the panel shows
					// their cleared number settings.
					LoadFormulaInfo(itiListRect);
				}

				// Now refresh the picture box to show the new contents
				ItiApp.MainFrame.GetPictureBox().Invalidate(regionClip);
				// The Region owns a GDI+ handle, so it is disposed once Invalidate has used it.
				regionClip.Dispose();
			}
			// The rectangles' formulas were removed above, so the formula box is emptied to match.
			txtFormula.Text = "";

			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// Same flow as buttonHistoryInput_Click, with the phrase taken from the favourites list.
		/// </summary>
		private void buttonCommonInput_Click(object sender, EventArgs e)
		{
			// Take the selected value, and then insert it into
			// the text displayed in the main edit box.
			if (listFaboriteWords.SelectedIndex < 0)
			{
				UpdateControls();
				return;
			}

			string strWord = this.listFaboriteWords.Text;
			strWord = strWord.Replace("\r", "").Replace("\n", "");
			if (strWord.Length < 1)
				return;

			ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

			ItiEditBox editBox = ItiApp.MainFrame.GetItiEditBox();

			if (editBox.Visible == true)  //'User is editing a text rectangle
			{
				string strFormat = editBox.m_itiRect.TextFormat; //'Save the exiting format for the next operation
				editBox.m_itiRect.Formula = "";  //'Remove formula first
				editBox.m_itiRect.TextFormat = strFormat; //'Restore the exiting format
				// Unlike the history insert, no line break is put before the phrase in the edit
				// box.
				editBox.AddText(strWord);
			}
			else
			{
				System.Collections.Generic.List<ItiRect> itiListRect = GetSelectedObjects();
				if (itiListRect == null) return;

				//'Construct dirty region to be refreshed
				Region regionClip = new Region();
				bool bChanged = false;
				string strRectFormat;

				foreach (ItiRect itiRect in itiListRect)
				{
					strRectFormat = itiRect.TextFormat; //'Save the exiting format for the next operation
					if (itiRect.m_strNumerical != "")
					{
						strRectFormat = itiRect.UnifiedTextFormat(itiRect.m_strNumerical);
						itiRect.m_bUseComma = false;
						itiRect.m_enumCurrencyIdx = ItiCurrencySign.None;
						bChanged = true;
					}
					itiRect.Formula = "";
					itiRect.TextFormat = strRectFormat; //'Recover the exiting format

					//'ignore existed formula
					if (itiRect.Text.Length < 1)
						itiRect.AddText(strWord);            //'<--------Add here
					else
						itiRect.AddText(Environment.NewLine + strWord);            //'<--------Add here
					regionClip.Union(itiRect.ClipRegion());
				}

				if (bChanged)
				{
					LoadFormulaInfo(itiListRect);
				}

				//'Now refresh the picture box to show the new contents
				ItiApp.MainFrame.GetPictureBox().Invalidate(regionClip);
				regionClip.Dispose();
			}
			txtFormula.Text = "";

			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		private void listStrHistory_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double-click on a row acts as a press of the insert button; the MouseEventArgs is
			// passed on as plain EventArgs.
			buttonHistoryInput_Click(sender, e);
		}

		private void listFaboriteWords_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-click on a favourite row: same as pressing its insert button.
			buttonCommonInput_Click(sender, e);
		}

		/// <summary>
		/// Adds a phrase to the favourite collection of the checked radio button. It needs at least
		/// one target rectangle in m_itiListRect. Exceptions are written to the log and not
		/// rethrown.
		/// </summary>
		private void buttonCommonAdd_Click(object sender, EventArgs e)
		{
            try
            {
                if (m_itiListRect.Count < 1)
                    return;

                // If no radio button is checked, the variable stays null and the method stops.
                System.Collections.Specialized.StringCollection strCollectionWords = null;
                if (radioA.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteA;
                if (radioB.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteB;
                if (radioC.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteC;
                if (radioD.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteD;
                if (strCollectionWords == null)
                    return;

                // The phrase is read from m_strSettleText after the modal dialog closes; it is
                // reset first, so if it is still empty afterwards nothing is added.
                m_strSettleText = "";
                InputSettleText pDlg = new InputSettleText("");
                pDlg.ShowDialog();

                if (m_strSettleText != "")
                {
                    strCollectionWords.Add(m_strSettleText);
                    // The new row is added as typed, without the line-break removal that is
                    // applied when the lists are loaded.
                    listFaboriteWords.Items.Add(m_strSettleText);
                }
            }
            catch(Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
        }

		/// <summary>
		/// Deletes the selected favourite from both the stored collection of the checked radio
		/// button and the visible list. Exceptions are logged.
		/// </summary>
		private void buttonCommonDelete_Click(object sender, EventArgs e)
		{
            try
            {
                System.Collections.Specialized.StringCollection strCollectionWords = null;
                if (radioA.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteA;
                if (radioB.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteB;
                if (radioC.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteC;
                if (radioD.Checked)
                    strCollectionWords = ItiRegistry.AutoValue.WordListFavouriteD;
                if (strCollectionWords == null)
                    return;

                // With no row selected, only the button states are refreshed.
                if (listFaboriteWords.SelectedIndex < 0)
                {
                    UpdateControls();
                    return;
                }

                int nItem = this.listFaboriteWords.SelectedIndex;
                // Both removals go by the selected row: the list shows each stored phrase at the
                // same index with its line breaks taken out, so its text may differ from the stored.
                strCollectionWords.RemoveAt(nItem);
                this.listFaboriteWords.Items.RemoveAt(nItem);

                UpdateControls();
            }
            catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
        }

		/// <summary>
		/// Asks Yes/No first; on Yes, the stored recent-phrase collection and its list are both
		/// emptied.
		/// </summary>
		private void btnClearHistory_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.DialogResult result = MessageBox.Show(Resources.ConfirmClearRecentWord,
				Application.ProductName,
				MessageBoxButtons.YesNo);
			if (!(result == DialogResult.Yes))
				return;

			ItiRegistry.AutoValue.WordListRecent.Clear();
			listbxStrHistory.Items.Clear();

			UpdateControls();
		}

		/// <summary>
		/// Runs after each change of the formula text. It does nothing while bIsLoad is set. Any
		/// non-empty text clears m_bInputSettle, which makes the format controls below refuse
		/// changes.
		/// </summary>
		private void txtFormula_TextChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (txtFormula.Text.Length > 0) { m_bInputSettle = false; }

			txtFormula.Font = this.Font;

			int nPos;
			// bIsChanged is set by txtFormula_KeyDown, so this replacement runs only for edits
			// that came from a key press. The flag is cleared before Text is reassigned, so the
			// nested TextChanged raised by that assignment skips this block.
			if (bIsChanged)
			{
				bIsChanged = false;
				// Index of the character just typed, one before the caret. With the caret at 0
				// this is -1, Substring throws, and the empty catch ignores it.
				nPos = txtFormula.SelectionStart - 1;

				try
				{
					// Looks the typed character up in strD8Express. Positions 0–1 become the
					// left-bracket button text, 2–3 the multiply button text, and 4–5 the
					// right-bracket button text. For example, a character found at index 3 is
					// replaced by btnMultiply.Text.
					int nPosS = strD8Express.IndexOf(txtFormula.Text.Substring(nPos, 1), System.StringComparison.CurrentCulture);
					if (nPosS >= 0 && nPosS <= 1)
						txtFormula.Text = txtFormula.Text.Substring(0, nPos) + btnLeftBraket.Text + txtFormula.Text.Substring(nPos + 1, txtFormula.Text.Length - nPos - 1);
					else if (nPosS >= 2 && nPosS <= 3)
						txtFormula.Text = txtFormula.Text.Substring(0, nPos) + btnMultiply.Text + txtFormula.Text.Substring(nPos + 1, txtFormula.Text.Length - nPos - 1);
					else if (nPosS >= 4 && nPosS <= 5)
						txtFormula.Text = txtFormula.Text.Substring(0, nPos) + btnRightBraket.Text + txtFormula.Text.Substring(nPos + 1, txtFormula.Text.Length - nPos - 1);

					// Assigning Text moves the caret, so it is put back just after the replaced
					// character.
					if (nPosS > -1) txtFormula.SelectionStart = nPos + 1;
				}
				catch
				{
				}
			}

			if (bIsLoad) { txtFormula.Text = NomalizeFormula(txtFormula.Text, false); return; }//'ノーマライズ

			// Any accepted edit marks the document modified and refreshes the toolbar.
			bIsChanged = false;
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// Sets bIsChanged for the following TextChanged. With Shift held, digits 1–7 and keys in
		/// ShiftKeys are swallowed. Without Shift, the '=' key is swallowed and '/' inserts the
		/// divide button text. Numeric-pad operators and minus insert the matching button text, and
		/// Return commits the formula.
		/// </summary>
		private void txtFormula_KeyDown(object sender, KeyEventArgs e)
		{
			// Set for every key, including ones swallowed below; TextChanged clears it.
			bIsChanged = true;
			if (e.Shift) //'Shift+7(*)の場合
			{
				if ((e.KeyCode == Keys.ShiftKey))
					return; //ファンクション
				if ((e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D7))
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					return; //数字と*
				}
				else if (System.Linq.Enumerable.Contains(ShiftKeys, e.KeyCode))
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					return; //特殊文字
				}
			}
			else
			{
				if ((e.KeyCode == Keys.Oemplus))
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					return;
				}
				else if ((e.KeyCode == Keys.OemQuestion))  //'/
				{
					int nPos = txtFormula.SelectionStart;
					// Rebuilds the text as everything before the caret, then the divide button
					// text, then the rest. For example, with "12" and the caret at 2 the result is
					// "12" plus the button text, and the caret goes to 3.
					txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + btnDivide.Text + ((txtFormula.SelectionStart != txtFormula.Text.Length) ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
					e.Handled = true;
					e.SuppressKeyPress = true;
					txtFormula.SelectionStart = nPos + 1;
					return;
				}
			}

			// Keys.Divide is the numeric-pad slash; it goes through the same splice as the
			// main-keyboard slash above.
			if ((e.KeyCode == Keys.Divide)) //'/
			{
				int nPos = txtFormula.SelectionStart;
				txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + btnDivide.Text + ((txtFormula.SelectionStart != txtFormula.Text.Length) ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
				e.Handled = true;
				e.SuppressKeyPress = true;
				txtFormula.SelectionStart = nPos + 1;
			}
			else if ((e.KeyCode == Keys.Multiply)) //and keycode = 106 '*
			{
				int nPos = txtFormula.SelectionStart;
				txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + btnMultiply.Text + ((txtFormula.SelectionStart != txtFormula.Text.Length) ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
				e.Handled = true;
				e.SuppressKeyPress = true;
				txtFormula.SelectionStart = nPos + 1;
			}
			else if ((e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus))
			{
				int nPos = txtFormula.SelectionStart;
				txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + btnMinus.Text + ((txtFormula.SelectionStart != txtFormula.Text.Length) ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
				e.Handled = true;
				e.SuppressKeyPress = true;
				txtFormula.SelectionStart = nPos + 1;
			}
			else if ((e.KeyCode == Keys.Add || e.Shift && e.KeyCode == Keys.Oemplus))
			{
				int nPos = txtFormula.SelectionStart;
				txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + btnPlus.Text + ((txtFormula.SelectionStart != txtFormula.Text.Length) ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : "");
				e.Handled = true;
				e.SuppressKeyPress = true;
				txtFormula.SelectionStart = nPos + 1;
			}
			else if ((e.KeyCode == Keys.Return))
			{

				// Return hides the in-place edit box, turns any ASCII operators into button text,
				// and commits the formula with SetFormula(true).
				if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
				{
					ItiApp.MainFrame.GetItiEditBox().Visible = false;
				}
				bIsChanged = false;
				txtFormula.Text = NomalizeFormula(txtFormula.Text, false);

				if (SetFormula(true))
				{
					// An empty committed formula also clears each target rectangle's text format.
					if (txtFormula.Text == "")
					{
						foreach (ItiRect itiRect in this.m_itiListRect)
						{
							itiRect.TextFormat = "";
						}
					}
                    // bIsLoad is set while the date-format and link-table controls are reset, so
                    // handlers that test bIsLoad return early for these programmatic changes.
                    bIsLoad = true;
                    comboBoxUseDateFormat.SelectedIndex = -1;
                    comboBoxUseDateFormat.Enabled = false;
                    checkBoxUseDateFormat.CheckState = CheckState.Unchecked;
                    comboBoxField.SelectedIndex = -1;
                    comboBoxField.Enabled = false;
                    checkBoxLinkTable.CheckState = CheckState.Unchecked;
                    bIsLoad = false;
                }

				// Return is consumed whether or not SetFormula succeeded.
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Switches the mode in which rectangles are picked on the picture for the formula. The
		/// in-place edit box is hidden and disabled first. When the mode is on, focus moves to the
		/// picture box and the previous pick is cleared.
		/// </summary>
		void chkSelectFromBkGround_CheckedChanged(object sender, EventArgs e)
		{
			if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
			{
				ItiApp.MainFrame.GetItiEditBox().Enabled = false;
				ItiApp.MainFrame.GetItiEditBox().Visible = false;
			}
			ItiObjectView.bPickObjectForFormula = chkSelectFromBkGround.Checked;
			if (ItiObjectView.bPickObjectForFormula == true)
			{
				ItiApp.MainFrame.GetPictureBox().Focus();
				ItiObjectView.SelectedObjectIdx = "";
			}
		}

		/// <summary>
		/// Renumbers the first selected rectangle. The formula is committed first, then the
		/// ChangeRectField dialog offers the current index and the next free index from the
		/// document. A number already used by another ItiRect shows a message and reopens the
		/// dialog by calling this method again.
		/// </summary>
		private void btnModifyField_Click(object sender, EventArgs e)
		{
			if (!SetFormula(false)) return;

			ChangeRectField f = new ChangeRectField();
            f.labelOldFiled.Text = m_itiListRect[0].m_nIndex.ToString();
            f.numNewField.Value = m_itiListRect[0].m_pDocument.GetAvailableRectIndex();
			if (f.ShowDialog() == DialogResult.OK)
			{
				int nNewIdx = Convert.ToInt32(f.numNewField.Value);

				ItiDrawObject itiDrawObject;

				foreach (ItiDrawObject objTemp in m_itiListRect[0].m_pDocument.m_listObjects)
				{
					itiDrawObject = objTemp;
					if (itiDrawObject is ItiRect)
					{
						// Only another rectangle with the same index counts as a clash; keeping
						// the rectangle's own number is allowed.
						if (m_itiListRect[0] != itiDrawObject && ((ItiRect)itiDrawObject).m_nIndex == nNewIdx)
						{
							MessageBox.Show(Resources.SameFieldNo, Application.ProductName);
                            f.Dispose();
                            this.btnModifyField_Click(sender, e);
                            return;
						}
					}
				}

				try
				{
                    // In command-line processing the spreadsheet comes from ItiApp instead of the
                    // main frame.
                    FarPoint.Win.Spread.SheetView sheet;
                    if (!ItiApp.IsProcessCommandLine)
                        sheet = ItiApp.MainFrame.fpSheetForFormula;
                    else
                        sheet = ItiApp.fpSheetForFormula;

                    ItiRect itiRect;
					itiRect = m_itiListRect[0];

					int nOldIndex = itiRect.m_nIndex;
                    try
                    {
                        // Sheet row is the field index minus one, in column
                        // ItiDocument.MaxColumns. The old cell's formula is cleared and its value
                        // set to "0"; a failure here is logged and the move goes on.
                        sheet.SetFormula(nOldIndex - 1, ItiDocument.MaxColumns, "");
                        sheet.SetValue(nOldIndex - 1, ItiDocument.MaxColumns, "0");
                    }
                    catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }

					itiRect.m_nIndex = nNewIdx;
					if (itiRect.TextMode == ItiRectTextMode.Formula)
					{
						// The formula is rewritten for the sheet with these two replacements; for
						// example, "n1+n2" becomes "SG1+SG2".
						string sNewFormula = itiRect.Formula.Replace("n", "SG");
						sNewFormula = sNewFormula.Replace("t", "");
						sheet.SetFormula(itiRect.m_nIndex - 1, ItiDocument.MaxColumns, sNewFormula);
					}
					else
					{
						sheet.SetFormula(itiRect.m_nIndex - 1, ItiDocument.MaxColumns, "");

						// Date rectangles and rectangles without a numeric value store their
						// display text; the others store m_strNumerical.
						if (itiRect.TextMode == ItiRectTextMode.Date || itiRect.m_strNumerical == "")
							sheet.SetValue(itiRect.m_nIndex - 1, ItiDocument.MaxColumns, itiRect.Text);
						else
							sheet.SetValue(itiRect.m_nIndex - 1, ItiDocument.MaxColumns, itiRect.m_strNumerical);
					}
					if (itiRect.m_strNumerical != "")
					{
						ItiApp.MainFrame.FormulaRefresh();
					}
					itiRect.Invalidate();
				}

				catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }

				// The label shows the new field number prefixed with "n".
				lblFieldNumber.Text = "選択中のフィールド：n" + nNewIdx;

				ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
				ItiApp.MainFrame.UpdateToolStrip();
			}
			// Disposed on both the OK and the cancel path; the clash path disposes the dialog
			// itself before reopening.
			f.Dispose();
		}

		/// <summary>
		/// Clears the formula from the box and from every target rectangle, and resets their text
		/// formats with a repaint. Setting m_bInputSettle to true re-enables the format controls,
		/// and the background pick mode is turned off.
		/// </summary>
		private void btnClear_Click(object sender, EventArgs e)
		{
			txtFormula.Text = "";
			foreach (ItiRect itiRect in this.m_itiListRect)
			{
				itiRect.Formula = txtFormula.Text;
			}
			if (txtFormula.Text == "")
			{
				Region regionClip = new Region();
				foreach (ItiRect itiDrawObject in this.m_itiListRect)
				{
					itiDrawObject.TextFormat = "";
					regionClip.Union(itiDrawObject.ClipRegion());
				}
				ItiApp.MainFrame.GetPictureBox().Invalidate(regionClip);
				regionClip.Dispose();
			}
			if (txtFormula.CanFocus)
				txtFormula.Focus();
			m_bInputSettle = true;
			chkSelectFromBkGround.Checked = false;
			// Set directly as well, because unchecking a box that is already unchecked raises no
			// CheckedChanged event.
			ItiObjectView.bPickObjectForFormula = false;
		}

		/// <summary>
		/// Deletes the last token of the formula. A trailing operator or closing bracket is removed
		/// alone; otherwise everything after the last operator or opening bracket goes. For
		/// example, "12+345" keeps "12+".
		/// </summary>
		private void btnBack_Click(object sender, EventArgs e)
		{
			string strFormula = txtFormula.Text;

			if (strFormula.Length < 1)
			{
				if (txtFormula.CanFocus)
					txtFormula.Focus();
				return;
			}

			//'See if the last character a delimiter
			if (IsLastOperator(strFormula))
			{
				//'Yes, strip off the last char in strFormula
				strFormula = strFormula.Substring(0, strFormula.Length - 1);
			}
			else if (strBracketClose.IndexOf(strFormula.Substring(strFormula.Length - 1, 1), System.StringComparison.CurrentCulture) != -1)
			{
				//'A closing bracket: strip off the bracket alone
				strFormula = strFormula.Substring(0, strFormula.Length - 1);
			}
			else
			{
				//'No, strip off the characters after the last delimiter
				int nIndex = System.Math.Max(strFormula.LastIndexOfAny(System.Linq.Enumerable.ToArray<char>(strOperator)), strFormula.LastIndexOfAny(System.Linq.Enumerable.ToArray<char>(strBracketOpen)));
				// If the text holds no operator and no opening bracket, nIndex is -1 and
				// Substring(0, 0) leaves the formula empty.
				strFormula = strFormula.Substring(0, nIndex + 1);
			}

			txtFormula.Text = strFormula;
			txtFormula.SelectionStart = strFormula.Length;
			if (txtFormula.CanFocus)
				txtFormula.Focus();

			// An emptied formula counts as settled again, so the format controls accept changes.
			if (txtFormula.Text == "") { m_bInputSettle = true; }
		}

		/// <summary>
		/// Toggles the thousands separator for the target rectangles. If the formula is unsettled,
		/// the box is reset to the registry value and a message is shown. That reset raises this
		/// handler again, and the nested call returns at the equality test, so the message appears
		/// only once.
		/// </summary>
		private void chk1000_CheckedChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (!m_bInputSettle)
			{
				if (chk1000.Checked == ItiRegistry.AutoValue.Use1000) { return; }

				chk1000.Checked = ItiRegistry.AutoValue.Use1000;
				txtFormula.Focus();
				MessageBox.Show(Resources.MsgEquInputSettle, Application.ProductName);
				return;
			}

			// Commits the typed formula first; if that fails, no format is changed.
			if (!SetFormula(false)) return;

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
			{
				ItiApp.MainFrame.GetItiEditBox().Enabled = false;
				ItiApp.MainFrame.GetItiEditBox().Visible = false;
			}

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true) return;

			//'Record undo/redo info
			ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);
			// Each rectangle gets the new comma flag and repaints; the choice is then saved as the
			// default in the registry.
			foreach (ItiRect itiRect in this.m_itiListRect)
			{
				itiRect.m_bUseComma = this.chk1000.Checked;
				itiRect.Refresh();
			}

			//'Save into the register
			ItiRegistry.AutoValue.Use1000 = chk1000.Checked;

			//'And refresh the picture view
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// Same guard as chk1000_CheckedChanged, but the formula is committed through
		/// SetFormulaCurrency.
		/// </summary>
		private void chkCurrency_CheckedChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (!m_bInputSettle)
			{
				if (chkCurrency.Checked == ItiRegistry.AutoValue.CheckCurrency) { return; }

				chkCurrency.Checked = ItiRegistry.AutoValue.CheckCurrency;
				txtFormula.Focus();
				MessageBox.Show(Resources.MsgEquInputSettle, Application.ProductName);
				return;
			}

			//'Modifiy the format
			if (!SetFormulaCurrency()) return;

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
			{
				ItiApp.MainFrame.GetItiEditBox().Enabled = false;
				ItiApp.MainFrame.GetItiEditBox().Visible = false;
			}

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true) return;


			// Assigning an unchanged SelectedIndex raises no event, so the handler is called
			// directly in that case. Either way, cmbCurrency_SelectedIndexChanged then applies the
			// currency to the rectangles: index 0 when checked, -1 when unchecked.
			if (cmbCurrency.SelectedIndex == (chkCurrency.Checked ? 0 : -1)) //'Fixed for getting the right format!
				cmbCurrency_SelectedIndexChanged(sender, e);
			else
				cmbCurrency.SelectedIndex = ((this.chkCurrency.Checked) ? 0 : -1);

			//'Save into the register
			ItiRegistry.AutoValue.CheckCurrency = chkCurrency.Checked;

			//'Update the state of all command buttons
			UpdateControls();

			//'And refresh the picture view
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// Sets the hide-zero flag on each target rectangle and rebuilds its number text. It uses
		/// the same unsettled-formula guard as the other format controls, compared against
		/// AutoValue.HideZero.
		/// </summary>
		private void chkZeroShow_CheckedChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (!m_bInputSettle)
			{
				if (chkZeroShow.Checked == ItiRegistry.AutoValue.HideZero) { return; }

				chkZeroShow.Checked = ItiRegistry.AutoValue.HideZero;
				txtFormula.Focus();
				MessageBox.Show(Resources.MsgEquInputSettle, Application.ProductName);
				return; //'Not by mouse clicking
			}

			if (!SetFormula(false)) return;

			foreach (ItiRect itiRect in this.m_itiListRect)
			{
				itiRect.m_bHideZero = this.chkZeroShow.Checked;
				itiRect.MakeFormatNumber();
			}

			//'Save into the register
			ItiRegistry.AutoValue.HideZero = chkZeroShow.Checked;

			//'And refresh the picture view
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// The selected index is cast straight to ItiNumPoint, so the combo items must stay in the
		/// enum's order. It ends with FormulaRefresh on the main frame.
		/// </summary>
		private void cmbDecimalNum_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (!m_bInputSettle)
			{
				if (cmbDecimalNum.SelectedIndex == ItiRegistry.AutoValue.DecimalPoint) { return; }

				cmbDecimalNum.SelectedIndex = ItiRegistry.AutoValue.DecimalPoint;
				txtFormula.Focus();
				MessageBox.Show(Resources.MsgEquInputSettle, Application.ProductName);
				return; //'Not by mouse clicking
			}

			if (!SetFormula(false)) return;

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
			{
				ItiApp.MainFrame.GetItiEditBox().Enabled = false;
				ItiApp.MainFrame.GetItiEditBox().Visible = false;
			}

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true) return;

			//'Record undo/redo info
			ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

			foreach (ItiRect itiRect in this.m_itiListRect)
			{
				itiRect.m_enumNumPoint = (ItiNumPoint)this.cmbDecimalNum.SelectedIndex;
				itiRect.MakeFormatNumber();
			}

			//'Save into the register
			ItiRegistry.AutoValue.DecimalPoint = cmbDecimalNum.SelectedIndex;

			//'And refresh the picture view
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();

			ItiApp.MainFrame.FormulaRefresh();
		}

		/// <summary>
		/// The selected index is cast straight to ItiRoundMethod, so the item order must match that
		/// enum.
		/// </summary>
		private void cmbRound_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (!m_bInputSettle)
			{
				if (cmbRound.SelectedIndex == ItiRegistry.AutoValue.DecimalRound) { return; }

				cmbRound.SelectedIndex = ItiRegistry.AutoValue.DecimalRound;
				txtFormula.Focus();
				MessageBox.Show(Resources.MsgEquInputSettle, Application.ProductName);
				return; //'Not by mouse clicking
			}

			if (!SetFormula(false)) return;

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
			{
				ItiApp.MainFrame.GetItiEditBox().Enabled = false;
				ItiApp.MainFrame.GetItiEditBox().Visible = false;
			}

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true) return;

			//'Record undo/redo info
			ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

			foreach (ItiRect itiRect in this.m_itiListRect)
			{
				itiRect.m_enumRound = (ItiRoundMethod)cmbRound.SelectedIndex;
				itiRect.MakeFormatNumber();
			}

			//'Save into the register
			ItiRegistry.AutoValue.DecimalRound = cmbRound.SelectedIndex;

			//'And refresh the picture view
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();

			ItiApp.MainFrame.FormulaRefresh();
		}

		/// <summary>
		/// Applies the chosen currency to each target rectangle only while chkCurrency is checked;
		/// otherwise -1 is cast to ItiCurrencySign. The raw SelectedIndex is still saved to the
		/// registry.
		/// </summary>
		void cmbCurrency_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bIsLoad) return;
			if (!m_bInputSettle)
			{
				if (cmbCurrency.SelectedIndex == ItiRegistry.AutoValue.Currency) { return; }

				cmbCurrency.SelectedIndex = ItiRegistry.AutoValue.Currency;
				txtFormula.Focus();
				MessageBox.Show(Resources.MsgEquInputSettle, Application.ProductName);
				return; //'Not by mouse clicking
			}

			//'Change the format of the selected object
			if (!SetFormulaCurrency()) return;

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true)
			{
				ItiApp.MainFrame.GetItiEditBox().Enabled = false;
				ItiApp.MainFrame.GetItiEditBox().Visible = false;
			}

			if (ItiApp.MainFrame.GetItiEditBox().Visible == true) return;

			//'Record undo/redo info
			ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);
			foreach (ItiRect itiRect in m_itiListRect)
			{
				itiRect.m_enumCurrencyIdx = (ItiCurrencySign)((chkCurrency.Checked) ? cmbCurrency.SelectedIndex : -1);
				itiRect.MakeFormatNumber();
			}

			//'Save into the register
			ItiRegistry.AutoValue.Currency = cmbCurrency.SelectedIndex;

			//'And refresh the picture view
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// Takes the field name from a double-clicked row and adds it to the formula. The name
		/// starts at the first "n", or at the first "t" if there is no "n", and ends before the
		/// next "=". For example, "n12=345" gives "n12". With no selection or no "=", the exception
		/// is logged.
		/// </summary>
		private void lstRectObject_MouseDoubleClick(object sender, MouseEventArgs e)
		{
            try
            {
                string strRect = (string)(this.lstRectObject.SelectedItem);
                int nLeft = strRect.IndexOf("n");
                if (nLeft < 0)
                    nLeft = strRect.IndexOf("t");
                int nRight = strRect.IndexOf("=", nLeft + 1);
                strRect = strRect.Substring(nLeft, nRight - nLeft);
                this.txtFormula.Text = AddStringInEquation(txtFormula.Text, strRect);
                this.txtFormula.SelectionStart = this.txtFormula.TextLength;
                this.txtFormula.Focus();
            }
            catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }

		}

		/// <summary>
		/// Converts between ASCII operators and the operator buttons' text, removing line breaks in
		/// both directions. With bNomalize false, "*", "/", "+", "-", "(" and ")" become the
		/// matching button texts; with true, the button texts go back to ASCII. This file calls it
		/// only with false.
		/// </summary>
		private string NomalizeFormula(string strInput, bool bNomalize)
		{
			if (!bNomalize) //Out
			{
				strInput = strInput.Replace("\n", "");
				strInput = strInput.Replace("\r", "");
				strInput = strInput.Replace("*", btnMultiply.Text);
				strInput = strInput.Replace("/", btnDivide.Text);
				strInput = strInput.Replace("+", btnPlus.Text);
				strInput = strInput.Replace("-", btnMinus.Text);
				strInput = strInput.Replace("(", btnLeftBraket.Text);
				strInput = strInput.Replace(")", btnRightBraket.Text);
				return strInput;
			}

			// In
			strInput = strInput.Replace("\n", "");
			strInput = strInput.Replace("\r", "");
			strInput = strInput.Replace(btnMultiply.Text, "*");
			strInput = strInput.Replace(btnDivide.Text, "/");
			strInput = strInput.Replace(btnPlus.Text, "+");
			strInput = strInput.Replace(btnMinus.Text, "-");
			strInput = strInput.Replace(btnLeftBraket.Text, "(");
			strInput = strInput.Replace(btnRightBraket.Text, ")");

			return strInput;
		}
	}
}
