/*
 * These are event handlers of a property sheet. Edits made in its controls are written either to
 * the in-place edit box, when that box is visible, or to every rectangle in m_itiListRect. The
 * handlers also read the selected objects back into the controls. The shared bIsLoad flag is set
 * while code fills the controls, so the change handlers that fire during a fill return early
 * instead of writing values back. Most writes then set the document's m_bIsModified flag, refresh
 * the main tool strip and invalidate the affected part of the picture box. The Rect tab's Paint
 * event acts as a deferred refresh: it consumes flags set on the main frame and reloads the font
 * and size controls from the current selection.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;


using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;


using Alvelio.Objects;
using Alvelio.Properties;
using Alvelio.PropSheet;

using DataFormats = System.Windows.Forms.DataFormats;

namespace Alvelio.PropSheet
{
    internal partial class ItiPrpRect : Form
    {
        #region Members

        #region Check Full Name

        /// <summary>
        /// Cleared by buttonCommonEdit_Click before it shows the InputSettleText dialog. A
        /// non-empty value afterwards is taken as the edited word, and an empty value leaves the
        /// list unchanged.
        /// </summary>
        public static string m_strSettleText = "";

        public static string strOperator = "+-*/";
        /// <summary>
        /// Each opening bracket sits at the same index as its closing partner in strBracketClose,
        /// so '(' at 0 pairs with ')' at 0.
        /// </summary>
        public static string strBracketOpen = "([{";
        public static string strBracketClose = ")]}";
        /// <summary>
        /// While false, tabRectPrp_SelectedIndexChanged keeps tab 1 selected and shows the settle
        /// message instead of letting the user switch tabs.
        /// </summary>
        [NonSerialized] public static bool m_bInputSettle = true;

        #endregion

        #region ListDropItem

        #endregion
        private enum InputSign
        {
            /// <summary>
            /// Error is -1, so Operator through Number take the values 0 to 3.
            /// </summary>
            Error = -1,
            Operator,
            OpenBracket,
            CloseBracket,
            Number
        } ;

        private enum ActionAdd
        {
            /// <summary>
            /// Not is -1, so Replace is 0 and Add is 1.
            /// </summary>
            Not = -1,
            Replace,
            Add
        } ;

        #endregion

        #region Property Event

        #region Shape Edit Property

        /// <summary>
        /// When the edit box is visible, only its margin changes: nothing is invalidated and the
        /// document is not marked modified. Otherwise the new top margin goes to every selected
        /// rectangle.
        /// </summary>
        private void numTop_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            Padding padTemp;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiEditBox itiEditBox = ItiApp.MainFrame.GetItiEditBox();
                // Padding is a struct, so the copy from GetMargin must be changed and passed back
                // through SetMargin, or the edit is lost.
                padTemp = itiEditBox.GetMargin();
                padTemp.Top = Convert.ToInt32(numTop.Value);
                itiEditBox.SetMargin(padTemp);
            }
            else
            {
                Region objRegion = new Region();
                foreach (ItiRect itiRect in m_itiListRect)
                {
                    padTemp = itiRect.GetMargin();
                    padTemp.Top = Convert.ToInt32(numTop.Value);
                    itiRect.SetMargin(padTemp);
                    // Each rectangle's clip region is unioned into one Region, which is handed to
                    // Invalidate once and then disposed.
                    objRegion.Union(itiRect.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(objRegion);
                objRegion.Dispose();
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /// <summary>
        /// Works the same way as numTop_ValueChanged, but sets the bottom margin.
        /// </summary>
        private void numBottom_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            Padding padTemp;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiEditBox itiEditBox = ItiApp.MainFrame.GetItiEditBox();
                padTemp = itiEditBox.GetMargin();
                padTemp.Bottom = Convert.ToInt32(numBottom.Value);
                itiEditBox.SetMargin(padTemp);
            }
            else
            {
                Region objRegion = new Region();
                foreach (ItiRect itiRect in m_itiListRect)
                {
                    padTemp = itiRect.GetMargin();
                    padTemp.Bottom = Convert.ToInt32(numBottom.Value);
                    itiRect.SetMargin(padTemp);
                    objRegion.Union(itiRect.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(objRegion);
                objRegion.Dispose();
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void checkBoxNotPrint_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            Region objRegion = new Region();
            foreach (ItiRect itiRect in m_itiListRect)
            {
                itiRect.m_bNotPrinted = checkBoxNotPrint.Checked;
                objRegion.Union(itiRect.ClipRegion());
            }
            // The checkbox state is also stored in ItiRegistry.AutoValue, in addition to being set
            // on each selected rectangle.
            ItiRegistry.AutoValue.NotPrint = checkBoxNotPrint.Checked;
            ItiApp.MainFrame.GetPictureBox().Invalidate(objRegion);
            objRegion.Dispose();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Unlike the not-print handler, no repaint is requested here; only the flags, the registry
        /// value and the modified state change.
        /// </summary>
        private void checkBoxNoBackground_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            foreach (ItiRect itiRect in m_itiListRect)
                itiRect.m_bNoBackInPrint = checkBoxNoBackground.Checked;
            ItiRegistry.AutoValue.NoBackInPrint = checkBoxNoBackground.Checked;
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void checkBoxLinkTable_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // 에디트 박스에서 데이터 링크를 수정할 경우, 수정된 문자열이 바뀌어 버리는 것을 예방하기 위해 에디트 박스는 무조건 사라지게 한다
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().Enabled = false;
                ItiApp.MainFrame.GetItiEditBox().Visible = false;
            }

            // Unchecking unlinks every selected rectangle by setting TableFieldIndex to -1 and
            // moves the field combo back to its first item. Checking only marks the document
            // modified and refreshes the controls.
            if (checkBoxLinkTable.Checked == false)
            {
                if (comboBoxField.Items.Count > 0) comboBoxField.SelectedIndex = 0;

                Region objRegion = new Region();

                foreach (ItiRect itiRect in m_itiListRect)
                {
                    itiRect.TableFieldIndex = -1;
                    objRegion.Union(itiRect.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(objRegion);
                objRegion.Dispose();
            }
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();

            UpdateControls();
        }

        #endregion

        /// <summary>
        /// The MainFrame null check guards paints that happen before the main frame exists.
        /// </summary>
        private void tabPage_Rect_Paint(object sender, PaintEventArgs e)
        {
            if (ItiApp.MainFrame == null)
                return;

            if (ItiApp.MainFrame.ReloadProperty)
            {
                // The flag is cleared first, so one reload request is handled by one paint and not
                // repeated on later paints.
                ItiApp.MainFrame.ReloadProperty = false;

                // This branch runs when an object id has just been picked for the formula. The id
                // is inserted into txtFormula, the first list entry containing it is selected, the
                // caret moves to the end, and then the pick state is reset.
                if (ItiObjectView.bPickObjectForFormula == false)
                {
                    if (ItiObjectView.SelectedObjectIdx != "")
                    {
                        try
                        {
                            // 코드에 의해 텍스트 변경 시 이벤트를 발생시키지 않음.
                            string strTemp = ItiObjectView.SelectedObjectIdx;
                            // bIsLoad is saved and restored around the text change, so the
                            // caller's loading state comes back whatever it was.
                            var bTemp = bIsLoad;
                            bIsLoad = false;

                            txtFormula.Text = AddStringInEquation(txtFormula.Text, strTemp);

                            bIsLoad = bTemp;
                            for (var i = 0; i < lstRectObject.Items.Count; i++)
                            {
                                if (((string) lstRectObject.Items[i]).IndexOf(strTemp) != -1)
                                {
                                    lstRectObject.SelectedIndex = i;
                                    break;
                                }
                            }
                            txtFormula.SelectionStart = txtFormula.TextLength;
                            txtFormula.Focus();
                        }
                        catch (Exception err)
                        {
                            ItiApp.WriteBJYLogFile(err.ToString());
                        }
                        // These resets run even if the insertion threw, so a failed pick is not
                        // replayed on the next paint.
                        ItiObjectView.SelectedObjectIdx = "";
                        ItiObjectView.bPickObjectForFormula = true;
                    }
                    else
                    {
                        tabRectPrp_VisibleChanged(sender, e);
                    }
                }
                else
                {
                    tabRectPrp_VisibleChanged(sender, e);
                }

                // A reload paint returns without looking at ModifiedProperty.
                return;
            }

            if (ItiApp.MainFrame.ModifiedProperty == false)
                return;
            // The flag is cleared before the visibility check, so a modification seen while this
            // page is hidden is dropped rather than deferred.
            ItiApp.MainFrame.ModifiedProperty = false;

            if (((Control) sender).Visible == false)
                return;

            // bIsLoad is held across both loaders and UpdateControls, because LoadFontInfo can
            // clear it partway through.
            bIsLoad = true;
            LoadFontInfo();
            LoadSizeInfo();
            UpdateControls();
            bIsLoad = false;
        }

        private void LoadSizeInfo()
        {                                      
            // The label text is looked up by the document's unit enum used as an index into
            // m_arrayUnitTxt.
            lblUnitX.Text = lblUnitY.Text = 
            lblUnitWidth.Text = lblUnitHeight.Text = ItiDocument.m_arrayUnitTxt[(int)ItiApp.MainFrame.m_itiDoc.m_enumUnit];

            // 선택된 개체들을 가져온다
            var listSelectedObj = ItiApp.MainFrame.m_itiObjView.m_listSelectedObj;

            // With nothing selected, only the unit labels are updated.
            if (listSelectedObj.Count < 1)
                return;

            // 첫 번째 사각형의 속성을 살펴보고 모든 사각형의 속성이 이것과 일치하면 해당 속성 값을 다이얼로그 상에 보여준다.
            RectangleF objFirstRegion = listSelectedObj[0].Region;

            // The first object's location and size are converted to the current unit. These
            // converted values are what get displayed whenever all selected objects agree.
            var ptSize = ItiDocument.GetValueInCurrentUnit(objFirstRegion.Size.ToPointF(), true);
            var objRectSize = new RectangleF(0, 0, ptSize.X, ptSize.Y);

            objRectSize.Location = ItiDocument.GetValueInCurrentUnit(listSelectedObj[0].Region.Location, true);
                
            szOldSize = objRectSize.Size;

            // 상하좌우 체크
            bIsLoad = true;            
            bool bIsSameObjCout = true;
            // Each check compares neighbouring objects only, which is enough to detect any
            // difference. For example, with lock flags true, true, false, the second pair differs
            // and the box shows Indeterminate.
            for (var i = 1; i < listSelectedObj.Count; i++)
            {
                if (listSelectedObj[i - 1].SetLockRegion != listSelectedObj[i].SetLockRegion)
                {
                    bIsSameObjCout = false;
                }
            }
            checkLockLocationSize.CheckState = (bIsSameObjCout
                ? (listSelectedObj[0].SetLockRegion ? CheckState.Checked : CheckState.Unchecked)
                : CheckState.Indeterminate);

            // X값 체크
            bIsLoad = true;
            bIsSameObjCout = true;
            for (var i = 1; i < listSelectedObj.Count; i++)
            {
                // X and Y are compared in raw Region units, but the shown value is the converted
                // one. With X values 10, 10, 12, the box is left blank.
                if (listSelectedObj[i-1].Region.X != listSelectedObj[i].Region.X)
                {
                    bIsSameObjCout = false;
                }
            }
            // A blank Text stands for mixed values; numericUpDown_LostFocus later refills it from
            // Value.
            numericX.Text = bIsSameObjCout ? 
                objRectSize.X.ToString()
                : "";

            // Y값 체크
            bIsLoad = true;
            bIsSameObjCout = true;
            for (var i = 1; i < listSelectedObj.Count; i++)
            {
                if (listSelectedObj[i-1].Region.Y != listSelectedObj[i].Region.Y)
                {
                    bIsSameObjCout = false;
                }
            }
            numericY.Text = bIsSameObjCout ?
                Convert.ToString(objRectSize.Y)
                : "";

            // 비율유지 체크
            bIsLoad = true;
            bIsSameObjCout = true;
            for (var i = 1; i < listSelectedObj.Count; i++)
            {
                if (listSelectedObj[i - 1].SetLockRate != listSelectedObj[i].SetLockRate)
                {
                    bIsSameObjCout = false;
                }
            }
            checkMatainRate.CheckState = 
                (bIsSameObjCout
                ? (listSelectedObj[0].SetLockRate ? CheckState.Checked : CheckState.Unchecked)
                : CheckState.Indeterminate);                                       

            // X/가로 값 체크
            bIsLoad = true;
            bIsSameObjCout = true;
            for (var i = 1; i < listSelectedObj.Count; i++)
            {
                if (listSelectedObj[i-1].Region.Width != listSelectedObj[i].Region.Width)
                {
                    bIsSameObjCout = false;
                }
            }
            // The width check compares Region.Width, but for an ItiShape the displayed width comes
            // from ShapeSize.
            numericWidth.Text = bIsSameObjCout ?
                Convert.ToString((listSelectedObj[0] is ItiShape
                    ? ItiDocument.GetValueInCurrentUnit(((ItiShape)listSelectedObj[0]).ShapeSize.ToPointF(), true).X
                    : objRectSize.Width))
                : "";

            // Y/세로 값 체크
            bIsLoad = true;
            bIsSameObjCout = true;
            // The height check uses ShapeSize.Height for shapes and Region.Height for other
            // objects, so a shape and a plain rectangle can match.
            for (var i = 1; i < listSelectedObj.Count; i++)
            {
                float fSizeHeight;
                if (listSelectedObj[i - 1] is ItiShape)
                {
                    fSizeHeight = ((ItiShape)listSelectedObj[i - 1]).ShapeSize.Height;
                }
                else
                {
                    fSizeHeight = listSelectedObj[i-1].Region.Height;
                }

                if (listSelectedObj[i] is ItiShape)
                {
                    if (fSizeHeight != ((ItiShape) listSelectedObj[i]).ShapeSize.Height)
                        bIsSameObjCout = false;
                }
                else
                {
                    if (fSizeHeight != listSelectedObj[i].Region.Height)
                        bIsSameObjCout = false;
                }
            }
            numericHeight.Text = bIsSameObjCout ?
                Convert.ToString((listSelectedObj[0] is ItiShape
                ? ItiDocument.GetValueInCurrentUnit(((ItiShape)listSelectedObj[0]).ShapeSize.ToPointF(), true).Y
                : objRectSize.Height))
                : "";                                  

            // This final assignment overwrites the converted size stored earlier with the first
            // object's raw Region size.
            szOldSize = listSelectedObj[0].Region.Size;
        }

        /// <summary>
        /// When the edit box is visible, the controls show the font of its current selection.
        /// Otherwise they show the first selected rectangle's font.
        /// </summary>
        private void LoadFontInfo()
        {
            ItiEditBox itiEditBox = ItiApp.MainFrame.GetItiEditBox();

            bIsLoad = true;
            if (itiEditBox.Visible)
            {
                // 텍스트가 중간에 선택되어 있다면 해당 선택 영역의 폰트 정보를 구해온다.
                try
                {
                    // Entries 3 to 6 are read as tri-states: a negative value gives Indeterminate,
                    // a positive value gives Checked, and zero gives Unchecked.
                    var anTemp = itiEditBox.IsSameFontFormat();
                    if (anTemp[3] < 0) checkBoxFontBold.CheckState = CheckState.Indeterminate;
                    else checkBoxFontBold.CheckState = (anTemp[3] > 0) ? CheckState.Checked : CheckState.Unchecked;

                    if (anTemp[4] < 0) checkBoxFontItalic.CheckState = CheckState.Indeterminate;
                    else checkBoxFontItalic.CheckState = (anTemp[4] > 0) ? CheckState.Checked : CheckState.Unchecked;

                    if (anTemp[5] < 0) checkBoxFontUnderline.CheckState = CheckState.Indeterminate;
                    else checkBoxFontUnderline.CheckState = (anTemp[5] > 0) ? CheckState.Checked : CheckState.Unchecked;

                    if (anTemp[6] < 0) checkBoxFontStrike.CheckState = CheckState.Indeterminate;
                    else checkBoxFontStrike.CheckState = (anTemp[6] > 0) ? CheckState.Checked : CheckState.Unchecked;

                    comboBoxFontName.Text = itiEditBox.GetSelectionFontName();
                    var fSize = itiEditBox.GetSelectionFontSize();
                    // A size of zero or less is shown as an empty box.
                    if (fSize > 0)
                        comboBoxFontSize.Text = Convert.ToString(fSize);
                    else comboBoxFontSize.Text = "";

                    labelFontColor.BackColor = itiEditBox.GetSelectionFontColor();
                }
                catch (Exception err)
                {
                    ItiApp.WriteBJYLogFile(err.ToString());
                }
            }
            else if (m_itiListRect != null && m_itiListRect.Count > 0)
            {
                // Only the first rectangle is read, so its font is shown even when other selected
                // rectangles differ. This branch clears bIsLoad at the end; the edit-box branch
                // leaves it set.
                bIsLoad = true;

                checkBoxFontItalic.Checked = ((m_itiListRect[0].fontStyle & FontStyle.Italic) == FontStyle.Italic);
                checkBoxFontBold.Checked = ((m_itiListRect[0].fontStyle & FontStyle.Bold) == FontStyle.Bold);
                checkBoxFontStrike.Checked = ((m_itiListRect[0].fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout);
                checkBoxFontUnderline.Checked = ((m_itiListRect[0].fontStyle & FontStyle.Underline) == FontStyle.Underline);
                comboBoxFontName.Text = m_itiListRect[0].fontName;
                comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
                labelFontColor.BackColor = m_itiListRect[0].fontColor;

                bIsLoad = false;
            }
        }

        private void comboBoxFontName_KeyDown(object sender, KeyEventArgs e)
        {
            // The user-click flag is raised on every key, not only Return, before Return is
            // forwarded to the selection handler.
            bIsUserMouseClick = true;
            if (e.KeyCode == Keys.Return)
                comboBoxFontName_SelectedIndexChanged(sender, e);
        }

        private void comboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            bIsUserMouseClick = true;
            if (e.KeyCode == Keys.Return)
                comboBoxFontSize_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Changing tabs while a formula is unsettled forces tab 1 back. Setting SelectedIndex
        /// raises this handler again, and that second call stops at the index-1 check, so the
        /// message is shown only once.
        /// </summary>
        private void tabRectPrp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;
            if (m_bInputSettle == false)
            {
                if (tabRectPrp.SelectedIndex == 1) return;
                tabRectPrp.SelectedIndex = 1;
                txtFormula.Focus();

                MessageBox.Show(Properties.Resources.MsgEquInputSettle, Application.ProductName);                

                return;
            }

            // 선택을 옮길 경우 조건에 따라 에디트 박스는 무조건 사라지도록 한다
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().Enabled = false;
                ItiApp.MainFrame.GetItiEditBox().Visible = false;
            }
        }

        /// <summary>
        /// When Return is pressed on an emptied box, its text is refilled from Value, so the box is
        /// not left blank.
        /// </summary>
        private void numericUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return) && ((NumericUpDown)sender).Text == "")
            {
                ((NumericUpDown)sender).Text = Convert.ToString(((NumericUpDown)sender).Value);
            }
        }

        private void numericUpDown_LostFocus(object sender, EventArgs e)
        {
            if (((NumericUpDown)sender).Text == "")
            {
                ((NumericUpDown)sender).Text = Convert.ToString(((NumericUpDown)sender).Value);
            }
        }

        private void checkBoxUseDateFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().Enabled = false;
                ItiApp.MainFrame.GetItiEditBox().Visible = false;
            }

            var objRegion = new Region();

            // Unchecking clears DateTimeFormat on every rectangle. Checking applies the format at
            // the combo's current index.
            if (checkBoxUseDateFormat.Checked == false)
            {
                foreach (ItiRect itiRect in m_itiListRect)
                {
                    itiRect.DateTimeFormat = "";
                    objRegion.Union(itiRect.ClipRegion());
                }
            }
            else
            {
                if (comboBoxUseDateFormat.SelectedIndex >= 0)
                {
                    foreach (ItiRect itiRect in m_itiListRect)
                    {
                        itiRect.DateTimeFormat = ItiRect.ListDateTimeFormat[comboBoxUseDateFormat.SelectedIndex];
                        objRegion.Union(itiRect.ClipRegion());
                    }
                }
                else
                {
                    // Selecting index 0 from -1 raises comboBoxUseDateFormat_SelectedIndexChanged.
                    // That handler applies the first format, because bIsLoad is false here.
                    comboBoxUseDateFormat.SelectedIndex = 0;
                }
            }
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
            // The tab is reloaded after the change so the controls reflect the new format state.
            tabRectPrp_VisibleChanged(sender, e);
            UpdateControls();

            ItiApp.MainFrame.GetPictureBox().Invalidate(objRegion);
            objRegion.Dispose();
        }

        private void comboBoxUseDateFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().Enabled = false;
                ItiApp.MainFrame.GetItiEditBox().Visible = false;
            }

            if (comboBoxUseDateFormat.SelectedIndex >= 0)
            {
                // If the checkbox was unchecked, this raises checkBoxUseDateFormat_CheckedChanged.
                // That handler applies the same format and refreshes the tab before the loop below
                // runs.
                checkBoxUseDateFormat.CheckState = CheckState.Checked;

                var objRegion = new Region();

                foreach (ItiRect itiRect in m_itiListRect)
                {
                    itiRect.DateTimeFormat = ItiRect.ListDateTimeFormat[comboBoxUseDateFormat.SelectedIndex];
                    objRegion.Union(itiRect.ClipRegion());
                }

                ItiApp.MainFrame.GetPictureBox().Invalidate(objRegion);
                objRegion.Dispose();
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void btnFontSizeIncrease_Click(object sender, EventArgs e)
        {
            // Both size buttons do nothing while the automatic font size is on.
            if (checkBoxFontSizeAuto.Checked)
                return;

            // An empty or non-numeric size box counts as 2, so one click gives 3. The result is
            // capped at 1000.
            float fTemp;
            if (!float.TryParse(comboBoxFontSize.Text, out fTemp)) fTemp = 2;

            fTemp = Math.Min(1000, fTemp + 1);
            // The flag is raised before the size handler is called directly, so the change is
            // treated as a user action.
            bIsUserMouseClick = true;

            comboBoxFontSize.Text = Convert.ToString(fTemp);
            comboBoxFontSize_SelectedIndexChanged(sender, e);
        }

        private void btnFontSizeDecrease_Click(object sender, EventArgs e)
        {
            if (checkBoxFontSizeAuto.Checked)
                return;

            // An empty or non-numeric size box counts as 0, and the floor of 2 then gives 2. For
            // example, 2.5 becomes 2, not 1.5.
            float fTemp;
            if (!float.TryParse(comboBoxFontSize.Text, out fTemp)) fTemp = 0;

            // Unlike the increase button, this one also refreshes the controls after applying the
            // size.
            fTemp = Math.Max(2, fTemp - 1);

            comboBoxFontSize.Text = Convert.ToString(fTemp);
            bIsUserMouseClick = true;

            comboBoxFontSize_SelectedIndexChanged(sender, e);
            UpdateControls();
        }

        #endregion

        #region Check Full Name

        /// <summary>
        /// Settling a formula uses the same path as the equals button.
        /// </summary>
        private void btnSettle_Click(object sender, EventArgs e)
        {
            btnNumEqual_Click(sender, e);
        }

        #endregion

        #region ListDropItem
        private void listFaboriteWords_Click(object sender, EventArgs e)
        {
            // The three buttons are enabled together only while an item is selected; an index of
            // -1 disables all of them.
            buttonCommonInput.Enabled = listFaboriteWords.SelectedIndex >= 0;
            buttonCommonDelete.Enabled = listFaboriteWords.SelectedIndex >= 0;
            buttonCommonEdit.Enabled = listFaboriteWords.SelectedIndex >= 0;
        }
        private void listbxStrHistory_Click(object sender, EventArgs e)
        {
            buttonHistoryInput.Enabled = listbxStrHistory.SelectedIndex >= 0;
        }
        #endregion

        /// <summary>
        /// The edited word is written at the same index in both the list box and the chosen
        /// favourite collection, so the list must show that collection in the same order.
        /// </summary>
        private void buttonCommonEdit_Click(object sender, EventArgs e)
        {
            if (listFaboriteWords.SelectedIndex < 0) return;

            m_strSettleText = "";

            var frmInputSettleText = new InputSettleText((string)listFaboriteWords.Items[listFaboriteWords.SelectedIndex]);
            frmInputSettleText.ShowDialog();

            if (m_strSettleText != "")
            {
                listFaboriteWords.Items[listFaboriteWords.SelectedIndex] = m_strSettleText;

                StringCollection stringCollection = null;
                // These are separate ifs, so if more than one radio button were checked, the last
                // one would win.
                if (radioA.Checked) stringCollection = ItiRegistry.AutoValue.WordListFavouriteA;
                if (radioB.Checked) stringCollection = ItiRegistry.AutoValue.WordListFavouriteB;
                if (radioC.Checked) stringCollection = ItiRegistry.AutoValue.WordListFavouriteC;
                if (radioD.Checked) stringCollection = ItiRegistry.AutoValue.WordListFavouriteD;

                // With no radio button checked, the list box shows the edited word but no stored
                // collection is updated.
                if (stringCollection == null) return;

                stringCollection[listFaboriteWords.SelectedIndex] = m_strSettleText;
            }
        }
    }
}
