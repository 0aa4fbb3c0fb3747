/*
 * Applies the text-format controls of the rectangle property panel to what the user is editing:
 * auto size, bold, italic, underline and strikeout, line and letter spacing, transparency,
 * wrapping, direction, font name and size, alignment, data field, color, and left and right
 * margins. Almost every handler follows one path. It returns while bIsLoad is raised during panel
 * loading, then writes the value to the in-place edit box if that box is visible, or otherwise to
 * every rect in m_itiListRect. The rect path usually pushes an undo snapshot of the object list,
 * invalidates the picture box with the rects' clip regions, marks the document modified and
 * refreshes the toolbar. Most handlers also copy the value into ItiRegistry.AutoValue as a
 * default, and combo box changes only take effect after a SelectionChangeCommitted raises
 * bIsUserMouseClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Alvelio.Objects;
using Alvelio.MainClasses;
using Alvelio.Properties;

namespace Alvelio.PropSheet
{
    internal partial class ItiPrpRect : Form
    {
        /* Font Size */
        private void checkBoxFontSizeAuto_CheckedChanged(object sender, EventArgs e)
        {
            // bIsLoad is raised while tabRectPrp_VisibleChanged fills the controls from the
            // selection, so the change events fired by that loading neither write the loaded
            // values back nor add undo entries.
            if (bIsLoad) return;

            // While the in-place edit box is showing, the setting goes to the text being edited
            // rather than to the selected rects, and this branch stores no default and does not
            // mark the document modified.
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().FontAutoSize = checkBoxFontSizeAuto.Checked;
                ItiApp.MainFrame.GetItiEditBox().Focus();
                ItiApp.MainFrame.GetItiEditBox().Invalidate();

                // Turning auto size off puts the font size of the current selection into the size
                // box, so the user starts from the size the text actually has.
                if (checkBoxFontSizeAuto.Checked == false)
                    comboBoxFontSize.Text = Convert.ToString(ItiApp.MainFrame.GetItiEditBox().GetSelectionFontSize());
            }
            else
            {
                // The whole object list is snapshotted before any rect changes, so undo restores
                // the state before this edit; the preview panel skips the snapshot.
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                // The clip region of every changed rect is merged into one Region that is passed
                // to the picture box's Invalidate; the Region is disposed afterwards because it
                // holds a GDI+ handle.
                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.FontAutoSize = checkBoxFontSizeAuto.Checked;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                // Stores the choice as the default in ItiRegistry.AutoValue.
                ItiRegistry.AutoValue.FontAutoSize = checkBoxFontSizeAuto.Checked;

                // The size box is refreshed from the first rect's fontSize with bIsLoad raised
                // around the write, so handlers that check bIsLoad ignore it; this step relies on
                // m_itiListRect holding at least one rect.
                bIsLoad = true;
                comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
                bIsLoad = false;

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            } // if (ItiEditBox.Visible)

            // Wrapping and the two size step buttons are usable only while auto size is off;
            // UpdateControls runs after this in both branches.
            checkBoxNoWrap.Enabled = !checkBoxFontSizeAuto.Checked;
            btnFontSizeIncrease.Enabled = !checkBoxFontSizeAuto.Checked;
            btnFontSizeDecrease.Enabled = !checkBoxFontSizeAuto.Checked;

            UpdateControls();
        }

        private void checkBoxFontBold_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Three cases: the edit box is showing with text, the edit box is showing but empty,
            // or no edit box is showing. With text, bold is applied to the current selection only.
            if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text != "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetSelectionFontStyle(FontStyle.Bold, checkBoxFontBold.Checked);
                // The rect bound to the edit box, if any, rebuilds its UserText from the box's
                // first font size, style, name and color, so the stored text follows the new
                // formatting.
                if (ItiApp.MainFrame.GetItiEditBox().m_itiRect != null)
                {
                    ItiEditBox nEditBox = ItiApp.MainFrame.GetItiEditBox();
                    nEditBox.m_itiRect.UpdateUserText(nEditBox.GetFirstFontSize(), nEditBox.GetFirstFontStyle(), nEditBox.GetFirstFontName(), nEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.GetItiEditBox().Invalidate();
                // Returns early, so in this case the default style in ItiRegistry.AutoValue is
                // left unchanged.
                return;
            }
            else if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text == "")
            {
                // An empty box has no selection to format, so the box's own bold setting changes;
                // this case falls through to the default update below.
                ItiApp.MainFrame.GetItiEditBox().SetFontBoldStyle(checkBoxFontBold.Checked);
                ItiApp.MainFrame.GetItiEditBox().Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {   
                    // Each rect has bold set or cleared and then rebuilds its UserText from its
                    // own first font values, keeping the stored text consistent with the new
                    // style.
                    r.SetFontStyle(FontStyle.Bold, checkBoxFontBold.Checked);
                    
                    /* 修改UserText */
                    r.UpdateUserText(r.GetFirstFontSize(), r.GetFirstFontStyle(), r.GetFirstFontName(), r.GetFirstFontColor());
                    
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
            
            // The default style is a flag set: OR adds Bold and AND with the complement removes
            // it, leaving the other flags alone. Example: Bold|Italic with this box cleared
            // becomes Italic.
            if (checkBoxFontBold.Checked)
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Bold;
            else
                ItiRegistry.AutoValue.FontStyle &= ~(FontStyle.Bold);
        }

        private void checkBoxFontItalic_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Same three cases as the bold handler, applied to the Italic flag.
            if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text != "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetSelectionFontStyle(FontStyle.Italic, checkBoxFontItalic.Checked);
                if (ItiApp.MainFrame.GetItiEditBox().m_itiRect != null)
                {
                    ItiEditBox nEditBox = ItiApp.MainFrame.GetItiEditBox();
                    nEditBox.m_itiRect.UpdateUserText(nEditBox.GetFirstFontSize(), nEditBox.GetFirstFontStyle(), nEditBox.GetFirstFontName(), nEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.GetItiEditBox().Invalidate();
                return;
            }
            else if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text == "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetFontItalicStyle(checkBoxFontItalic.Checked);
                ItiApp.MainFrame.GetItiEditBox().Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.SetFontStyle(FontStyle.Italic, checkBoxFontItalic.Checked);
                    /* 修改UserText */
                    r.UpdateUserText(r.GetFirstFontSize(), r.GetFirstFontStyle(), r.GetFirstFontName(), r.GetFirstFontColor());
                    
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }

            // Toggles only the Italic flag of the default style.
            if (checkBoxFontItalic.Checked)
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Italic;
            else
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Italic;
        }

        private void checkBoxFontUnderline_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Same three cases as the bold handler, applied to the Underline flag.
            if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text != "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetSelectionFontStyle(FontStyle.Underline, checkBoxFontUnderline.Checked);
                if (ItiApp.MainFrame.GetItiEditBox().m_itiRect != null)
                {
                    ItiEditBox nEditBox = ItiApp.MainFrame.GetItiEditBox();
                    nEditBox.m_itiRect.UpdateUserText(nEditBox.GetFirstFontSize(), nEditBox.GetFirstFontStyle(), nEditBox.GetFirstFontName(), nEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.GetItiEditBox().Invalidate();
                return;
            }
            else if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text == "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetFontUnderlineStyle(checkBoxFontUnderline.Checked);
                ItiApp.MainFrame.GetItiEditBox().Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.SetFontStyle(FontStyle.Underline, checkBoxFontUnderline.Checked);
                    /* 修改UserText */
                    r.UpdateUserText(r.GetFirstFontSize(), r.GetFirstFontStyle(), r.GetFirstFontName(), r.GetFirstFontColor());
                    
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }

            // Toggles only the Underline flag of the default style.
            if (checkBoxFontUnderline.Checked)
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Underline;
            else
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Underline;
        }

        private void checkBoxFontStrike_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Same three cases as the bold handler, applied to the Strikeout flag.
            if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text != "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetSelectionFontStyle(FontStyle.Strikeout, checkBoxFontStrike.Checked);
                if (ItiApp.MainFrame.GetItiEditBox().m_itiRect != null)
                {
                    ItiEditBox nEditBox = ItiApp.MainFrame.GetItiEditBox();
                    nEditBox.m_itiRect.UpdateUserText(nEditBox.GetFirstFontSize(), nEditBox.GetFirstFontStyle(), nEditBox.GetFirstFontName(), nEditBox.GetFirstFontColor());
                }
                ItiApp.MainFrame.GetItiEditBox().Invalidate();
                return;
            }
            else if (ItiApp.MainFrame.GetItiEditBox().Visible && ItiApp.MainFrame.GetItiEditBox().Text == "")
            {
                ItiApp.MainFrame.GetItiEditBox().SetFontStrikeStyle(checkBoxFontStrike.Checked);
                ItiApp.MainFrame.GetItiEditBox().Focus();
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.SetFontStyle(FontStyle.Strikeout, checkBoxFontStrike.Checked);
                    /* 修改UserText */
                    r.UpdateUserText(r.GetFirstFontSize(), r.GetFirstFontStyle(), r.GetFirstFontName(), r.GetFirstFontColor());
                    
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }

            // Toggles only the Strikeout flag of the default style.
            if (checkBoxFontStrike.Checked)
                ItiRegistry.AutoValue.FontStyle |= FontStyle.Strikeout;
            else
                ItiRegistry.AutoValue.FontStyle &= ~FontStyle.Strikeout;
        }

        private void numericUpDownLineSpace_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // NumericUpDown yields a decimal, which is converted once to float and then used for
            // either the edit box or the rects.
            float f = Convert.ToSingle(numericUpDownLineSpace.Value);

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                // In the edit box case only the box changes; the default and the modified flag are
                // not touched.
                ItiApp.MainFrame.GetItiEditBox().LineSpace = f;
            }
            else
            {
                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.LineSpace = f;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                // The default and the modified flag are updated only in the rect branch.
                ItiRegistry.AutoValue.LineSpace = f;
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void numericUpDownLetterDistance_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Same pattern as line spacing, applied to the distance between characters.
            float f = Convert.ToSingle(numericUpDownLetterDistance.Value);

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().CharDistance = f;
            }
            else
            {
                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.CharDistance = f;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiRegistry.AutoValue.CharDistance = f;
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void numericUpDownTransparent_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Transparency has no edit box case and always goes to the selected rects, even while
            // text is being edited.
            Region nRegion = new Region();
            foreach (ItiRect r in m_itiListRect)
            {
               // Convert.ToInt16 rounds the decimal to the nearest whole number with halves going
               // to even, so 12.5 becomes 12; values outside the Int16 range throw.
               r.m_nTransparent = Convert.ToInt16(numericUpDownTransparent.Value);
               nRegion.Union(r.ClipRegion());
            }
            // The default gets the same converted value that each rect received.
            ItiRegistry.AutoValue.DecimalTransparent = Convert.ToInt16(numericUpDownTransparent.Value);
            ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
            nRegion.Dispose();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void checkBoxNoWrap_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // In the edit box case only the box's wrapping changes.
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().NoWrap = checkBoxNoWrap.Checked;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.NoWrap = checkBoxNoWrap.Checked;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiRegistry.AutoValue.NoWrap = checkBoxNoWrap.Checked;
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void radioButtonFontDirectVertical_Click(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // This Click handler sets Checked itself and clears the other button when both hold
            // the same value, so after it runs exactly one of the two direction buttons is
            // checked.
            radioButtonFontDirectVertical.Checked = true;
            if (radioButtonFontDirectNormal.Checked == radioButtonFontDirectVertical.Checked)
                radioButtonFontDirectNormal.Checked = !radioButtonFontDirectVertical.Checked;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                // The edit box takes the vertical flag directly from this button.
                ItiApp.MainFrame.GetItiEditBox().Vertical = radioButtonFontDirectVertical.Checked;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.Vertical = radioButtonFontDirectVertical.Checked;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                // The default stores the direction as a bool, where true means vertical.
                ItiRegistry.AutoValue.StringVertical = radioButtonFontDirectVertical.Checked;
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void radioButtonFontDirectNormal_Click(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Mirror of the vertical handler; the vertical flag is stored as the negation of the
            // Normal button.
            radioButtonFontDirectNormal.Checked = true;
            if (radioButtonFontDirectVertical.Checked == radioButtonFontDirectNormal.Checked)
                radioButtonFontDirectVertical.Checked = !radioButtonFontDirectNormal.Checked;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiApp.MainFrame.GetItiEditBox().Vertical = !radioButtonFontDirectNormal.Checked;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.Vertical = !radioButtonFontDirectNormal.Checked;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                ItiRegistry.AutoValue.StringVertical = !radioButtonFontDirectNormal.Checked;

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        /* 設定文字顏色, 字型 & 大小, 文字左右對齊&上下對齊功能 */
        private void comboBoxFontSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Only commits made by the user set this flag; the matching SelectedIndexChanged
            // handler consumes it, so list reloads done while filling the panel do not write back
            // to the objects. Mono raises SelectedIndexChanged before this event, so the commit
            // calls the handler itself; whichever comes second finds the flag consumed.
            bIsUserMouseClick = true;
            comboBoxFontSize_SelectedIndexChanged(sender, e);
        }

        private void comboBoxFontName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Same pattern as the size combo: the change is marked as made by the user, then
            // applied.
            bIsUserMouseClick = true;
            comboBoxFontName_SelectedIndexChanged(sender, e);
        }

        private void comboBoxAlignHor_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bIsUserMouseClick = true;
            comboBoxAlignHor_SelectedIndexChanged(sender, e);
        }

        private void comboBoxAlignVer_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bIsUserMouseClick = true;
            comboBoxAlignVer_SelectedIndexChanged(sender, e);
        }

        private void comboBoxField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bIsUserMouseClick = true;
            // Forwards only when the event came from comboBoxField itself; for any other sender it
            // only raises the flag.
            if (sender == comboBoxField)
                comboBoxField_SelectedIndexChanged(sender, e);
        }

        private void comboBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes that no commit preceded are ignored. The flag is cleared at once, so one
            // commit applies exactly one change.
            if (!bIsUserMouseClick) return;
            bIsUserMouseClick = false;

            try
            {
                string strFontName = comboBoxFontName.Text;

                // An empty name or an empty rect list ends the handler here, so no default is
                // stored.
                if (strFontName == "" || m_itiListRect.Count == 0) return;

                if (ItiApp.MainFrame.GetItiEditBox().Visible)
                {
                    // Sets the box's base font name and also the font name of the selected text.
                    ItiApp.MainFrame.GetItiEditBox().SetFontName(strFontName);
                    ItiApp.MainFrame.GetItiEditBox().SetSelectionFontName(strFontName);
                }
                else
                {
                    if (!ItiApp.IsPreviewObjectPanel)
                        ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                    Region nRegion = new Region();
                    foreach (ItiRect r in m_itiListRect)
                    {
                        r.fontName = strFontName;
                        nRegion.Union(r.ClipRegion());
                    }

                    ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();

                    ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                    nRegion.Dispose();
                }

                // The name is stored as the default in both branches.
                ItiRegistry.AutoValue.FontName = strFontName;
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the panel and the objects keep whatever state they
                // reached.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIsUserMouseClick) return;

            try
            {
                // The flag is cleared before the Text write below, so a change event raised by
                // that write stops at the handler's first check.
                bIsUserMouseClick = false;

                // The typed value is rounded down and written back as a whole number; for example,
                // "12.7" becomes 12 and the box then shows 12.
                double f = Math.Floor(Convert.ToSingle(comboBoxFontSize.Text));
                float fNomValue = Convert.ToSingle(f);

                comboBoxFontSize.Text = Convert.ToString(f);

                // Accepted sizes run from 2 up to, but not including, 1000: "1.9" floors to 1 and
                // is rejected, while "999.9" floors to 999 and is accepted. An empty rect list
                // also lands here and shows the same message.
                if (fNomValue < 2f || fNomValue >= 1000f || m_itiListRect.Count == 0)
                {
                    MessageBox.Show(Resources.InvalidFontSizeRange, System.Windows.Forms.Application.ProductName);
                    // Puts the size box back to the first rect's size when there is one.
                    if (m_itiListRect.Count > 0) comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
                    return;
                }

                if (ItiApp.MainFrame.GetItiEditBox().Visible)
                {
                    // Only the selected text gets the new size; the bound rect then rebuilds its
                    // UserText from the box's first font values.
                    ItiApp.MainFrame.GetItiEditBox().SetSelectionFontSize(fNomValue);
                    if (ItiApp.MainFrame.GetItiEditBox().m_itiRect != null)
                    {
                        ItiEditBox nEditBox = ItiApp.MainFrame.GetItiEditBox();
                        nEditBox.m_itiRect.UpdateUserText(nEditBox.GetFirstFontSize(), nEditBox.GetFirstFontStyle(), nEditBox.GetFirstFontName(), nEditBox.GetFirstFontColor());
                    }
                }
                else
                {
                     if (!ItiApp.IsPreviewObjectPanel)
                        ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                    Region nRegion = new Region();
                    foreach (ItiRect r in m_itiListRect)
                    {
                        // Each rect's size is set, and then its UserText is rebuilt from its own
                        // first font values.
                        r.fontSize = fNomValue;
                        /* 修改UserText */
                        r.UpdateUserText(r.GetFirstFontSize(), r.GetFirstFontStyle(), r.GetFirstFontName(), r.GetFirstFontColor());
                        
                        nRegion.Union(r.ClipRegion());
                    }

                    // The default size is stored only in the rect branch.
                    ItiRegistry.AutoValue.FontSize = fNomValue;
                    ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();

                    ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                    nRegion.Dispose();
                }
            }
            catch (FormatException ex)
            {
                // Text that is not a number makes Convert.ToSingle throw a FormatException; the
                // message is shown and the box returns to the first rect's size.
                MessageBox.Show(ex.Message, Application.ProductName);
                if (m_itiListRect.Count > 0) comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
            }
            catch (OverflowException ex)
            {
                // Overflow from the conversion is handled the same way.
                MessageBox.Show(ex.Message, Application.ProductName);
                if (m_itiListRect.Count > 0) comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the edit box or the rects, shows its
                // message and restores the box as well.
                MessageBox.Show(ex.Message, Application.ProductName);
                if (m_itiListRect.Count > 0) comboBoxFontSize.Text = m_itiListRect[0].fontSize.ToString();
            }
        }

        private void comboBoxAlignHor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIsUserMouseClick) return;
            bIsUserMouseClick = false;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                // The index is cast straight to ItiTextAlignment, so the order of the combo's
                // items must match the enum's value order.
                ItiApp.MainFrame.GetItiEditBox().AlignTextHorizon = (ItiTextAlignment)comboBoxAlignHor.SelectedIndex;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.AlignTextHorizon = (ItiTextAlignment)comboBoxAlignHor.SelectedIndex;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                // The default keeps the raw index rather than the enum value.
                ItiRegistry.AutoValue.AlignTextHorizon = comboBoxAlignHor.SelectedIndex;
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();

            }
        }

        private void comboBoxAlignVer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIsUserMouseClick) return;
            bIsUserMouseClick = false;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                // Same cast as horizontal alignment, so this combo's item order must also match
                // ItiTextAlignment.
                ItiApp.MainFrame.GetItiEditBox().AlignTextVertical = (ItiTextAlignment)comboBoxAlignVer.SelectedIndex;
            }
            else
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                Region nRegion = new Region();
                foreach (ItiRect r in m_itiListRect)
                {
                    r.AlignTextVertical = (ItiTextAlignment)comboBoxAlignVer.SelectedIndex;
                    nRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                nRegion.Dispose();

                // The default keeps the raw index here too.
                ItiRegistry.AutoValue.AlignTextVertical = comboBoxAlignVer.SelectedIndex;

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void comboBoxField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the other combo handlers, this one checks bIsLoad first and then the user
            // flag.
            if (bIsLoad) return;

            if (!bIsUserMouseClick) return;
            bIsUserMouseClick = false;

            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                // The edit box is disabled and hidden first, so the field binding applies to the
                // rects and not to text in progress.
                ItiApp.MainFrame.GetItiEditBox().Enabled = false;
                ItiApp.MainFrame.GetItiEditBox().Visible = false;
            }

            Region nRegion = new Region();
            foreach (ItiRect r in m_itiListRect)
            {
                // Each rect is bound to the spread's active row, and a negative active row index
                // is clamped to 0.
                r.TableRowIndex = ItiApp.MainFrame.GetSpread().ActiveSheet.ActiveRowIndex;
                if (r.TableRowIndex < 0)
                {
                    r.TableRowIndex = 0;

                }
                // Item 0 and no selection (-1) both map to -1; any other index is used as the
                // field index unchanged, so item 2 gives field 2.
                r.TableFieldIndex = (comboBoxField.SelectedIndex <= 0) ? -1 : comboBoxField.SelectedIndex;
            
                nRegion.Union(r.ClipRegion());
            }
            ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
            nRegion.Dispose();

            // 文字內容來自資料表 啟用日期格式項目
            if (comboBoxField.SelectedIndex > 0 && checkBoxUseDateFormat.Checked)
                tabRectPrp_VisibleChanged(sender, e);
            
        }

        private void labelFontColor_Click(object sender, EventArgs e)
        {
            // The dialog starts at the label's current back color, which serves as the color
            // swatch.
            ColorDialog nColorDlg = new ColorDialog();
            nColorDlg.ShowHelp = true;
            nColorDlg.Color = labelFontColor.BackColor;
            if (nColorDlg.ShowDialog() == DialogResult.OK)
            {
                if (ItiApp.MainFrame.GetItiEditBox().Visible)
                {
                    // Only the selected text is recolored; the bound rect then rebuilds its
                    // UserText from the box's first font values.
                    ItiApp.MainFrame.GetItiEditBox().SetSelectionFontColor(nColorDlg.Color);
                    if (ItiApp.MainFrame.GetItiEditBox().m_itiRect != null)
                    {
                        ItiEditBox nEditBox = ItiApp.MainFrame.GetItiEditBox();
                        nEditBox.m_itiRect.UpdateUserText(nEditBox.GetFirstFontSize(), nEditBox.GetFirstFontStyle(), nEditBox.GetFirstFontName(), nEditBox.GetFirstFontColor());
                    }
                    // The swatch is updated only after OK, in both branches.
                    labelFontColor.BackColor = nColorDlg.Color;
                }
                else
                {
                    Region nRegion = new Region();
                    foreach (ItiRect r in m_itiListRect)
                    {
                        // Each rect takes the color and then rebuilds its UserText, so the stored
                        // text carries the new color.
                        r.fontColor = nColorDlg.Color;
                        /* 修改UserText */
                        r.UpdateUserText(r.GetFirstFontSize(), r.GetFirstFontStyle(), r.GetFirstFontName(), r.GetFirstFontColor());
                        
                        nRegion.Union(r.ClipRegion());
                    }
                    labelFontColor.BackColor = nColorDlg.Color;

                    ItiRegistry.AutoValue.FontColor = nColorDlg.Color;
                    ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();

                    ItiApp.MainFrame.GetPictureBox().Invalidate(nRegion);
                    nRegion.Dispose();
                }
            }
            // The dialog is disposed on every path, whether the user chose OK or cancel.
            nColorDlg.Dispose();
        }

        /// <summary>
        /// 取得目前使用者選取的物件
        /// 如果沒有選取,則回傳 null
        /// </summary>
        /// <returns>The selected objects.</returns>
        private List<ItiRect> GetSelectedObjects()
        {
            // Returns null rather than an empty list, both when there is no main frame and when
            // the selection holds no ItiRect.
            MainFrame mf = ItiApp.MainFrame;
            if (mf == null) return null;

            List<ItiRect> itiListRect = new List<ItiRect>();
            // Selected draw objects of other types are skipped; only ItiRect instances are
            // collected.
            foreach (ItiDrawObject it in mf.m_itiObjView.m_listSelectedObj)
                if (it is ItiRect) itiListRect.Add((ItiRect)it);
           
            if (itiListRect.Count < 1)
                return null;

            return itiListRect;
        }

        /* 載入文字內容即能設定的格式 */
        private void tabRectPrp_VisibleChanged(object sender, EventArgs ea)
        {
            try
            {
                // bIsLoad stays raised while the controls are filled, so handlers that check it
                // ignore the values being loaded.
                bIsLoad = true;

                /* 文字框文字屬性設定頁面 */
                if (tabRectPrp.Visible)
                {
                    try
                    {
                        m_bInputSettle = true;

                        List<ItiRect> itiList_rect = GetSelectedObjects();
                        // With nothing selected the panel keeps its previous values and is not
                        // reloaded; the load flag is still lowered.
                        if (itiList_rect == null || itiList_rect.Count < 1) { bIsLoad = false; return; }

                        // If any of the three loads throws, the ones after it are skipped; the
                        // error is logged with its stack trace and bIsLoad is still lowered below.
                        LoadMainInfo(itiList_rect);

                        LoadFormulaInfo(itiList_rect);

                        LoadWordList();
                    }
                    catch (Exception e)
                    {
                        ItiApp.WriteBJYLogFile(e.ToString());
                    }
                }
                else // if (tabRectPrp.Visible)
                {
                    // Leaving the page clears chkSelectFromBkGround while bIsLoad is raised.
                    chkSelectFromBkGround.Checked = false;
                }

                bIsLoad = false;
            }
            catch (Exception e)
            {
                // The outer catch logs only the exception message, not the stack trace.
                ItiApp.WriteBJYLogFile(e.Message);
            }
        }

        private void numLeft_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;
                       
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiEditBox edtRect = ItiApp.MainFrame.GetItiEditBox();
                // Padding is a struct, so GetMargin returns a copy; only its Left is changed, and
                // the copy is written back with SetMargin, which keeps the other three sides.
                Padding padding = edtRect.GetMargin();
                // Convert.ToInt32 rounds the decimal to the nearest integer with halves going to
                // even, so 2.5 becomes 2.
                padding.Left = Convert.ToInt32(numLeft.Value);
                edtRect.SetMargin(padding);
            }
            else
            {
                Region frRegion = new Region();
                Padding padding;
                // Each rect keeps its own top, right and bottom margins; only the left side takes
                // the new value.
                foreach (ItiRect r in m_itiListRect)
                {
                    padding = r.GetMargin();
                    padding.Left = Convert.ToInt32(numLeft.Value);
                    r.SetMargin(padding);
                    frRegion.Union(r.ClipRegion());
                }
                ItiApp.MainFrame.GetPictureBox().Invalidate(frRegion);
                frRegion.Dispose();
                // The document is marked modified and the toolbar refreshed only in the rect
                // branch.
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        private void numRight_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad) return;

            // Same as the left margin handler, but for the right side.
            if (ItiApp.MainFrame.GetItiEditBox().Visible)
            {
                ItiEditBox edtRect = ItiApp.MainFrame.GetItiEditBox();
                Padding padding = edtRect.GetMargin();
                padding.Right = Convert.ToInt32(numRight.Value);
                edtRect.SetMargin(padding);
            }
            else
            {
                Region frRegion = new Region();
                // The empty Padding is replaced by the copy returned from each rect's GetMargin.
                Padding padding = new Padding();
                foreach (ItiRect r in m_itiListRect)
                {
                    padding = r.GetMargin();
                    padding.Right = Convert.ToInt32(numRight.Value);
                    r.SetMargin(padding);
                    frRegion.Union(r.ClipRegion());
               }
                ItiApp.MainFrame.GetPictureBox().Invalidate(frRegion);
                frRegion.Dispose();
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

   }
}
