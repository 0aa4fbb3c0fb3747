/*
 * A Windows Forms sheet that shows and edits the location, size, lock flag and keep-ratio flag of
 * the objects selected in the main frame. When the tab control becomes visible, or a paint finds
 * ReloadProperty set, tabRectPrp_VisibleChanged raises bIsLoad and LoadMainInfo fills the boxes
 * and check boxes from the selection. bIsLoad then drops so user edits take effect. Edits are
 * applied by pressing Enter in a box or by toggling a check box; both paths end in
 * SetChangedToObject, which parses the four boxes, converts them to pixels and writes them to
 * every selected object. After that the caller marks the document modified and refreshes the tool
 * strip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alvelio.MainClasses;
using System.Drawing;
using Alvelio.Objects;

namespace Alvelio.PropSheet.Commons
{
    public partial class ItiCmmProp : Form
    {
        /// <summary>
        /// Upper clamp applied to X, Y, width and height in SetChangedToObject before pixel
        /// conversion; only the upper bound is clamped, so an entry of 250000 becomes 100000.
        /// </summary>
        public static float fMaxPosition = 100000.0f;
        /// <summary>
        /// When true, SetChangedToObject also rewrites location and the lock flag of each selected
        /// object; it is set by the lock check box and by Enter, and cleared after each apply.
        /// </summary>
        private bool bModifiedLocation = false;
        /// <summary>
        /// Width/height pair whose proportion drives the keep-ratio update in the TextChanged
        /// handlers; it ends each load as the first selected object's Region size.
        /// </summary>
        private SizeF szOldSize = new SizeF(0, 0);
        /// <summary>
        /// True while this form writes to its own controls, so the change handlers return early; it
        /// starts true so nothing applies before the first load.
        /// </summary>
        private bool bIsLoad = true;
        /// <summary>
        /// Each box's value when it gained focus or last committed with Enter, restored if the box
        /// is left empty; -100000 marks text that did not parse and restores as an empty box.
        /// </summary>
        private float fPrevWidth = 0;
        private float fPrevHeight = 0;
        private float fPrevX = 0;
        private float fPrevY = 0;

        public ItiCmmProp()
        {
            InitializeComponent();
        }

        private void UpdateControls()
        {
            // CheckBox.Checked is also true in the Indeterminate state, so a selection with mixed
            // lock flags disables all editors too.
            numericX.Enabled = numericY.Enabled = numericWidth.Enabled = numericHeight.Enabled = checkMatainRate.Enabled = !checkLockLocationSize.Checked;
        }

        private void checkLockLocationSize_CheckedChanged(object sender, EventArgs e)
        {
            // Loads set CheckState programmatically; without this guard every load would write
            // back to the objects.
            if (bIsLoad)
                return;
            // The lock flag is written only inside SetChangedToObject's location loop, so that
            // loop must run; it also reapplies any parsed X and Y.
            bModifiedLocation = true;
            UpdateControls();
            SetChangedToObject();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void checkMatainRate_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            // bModifiedLocation is left as is, so only the size loop runs: it stores the new ratio
            // flag and reapplies any parsed width and height.
            UpdateControls();
            SetChangedToObject();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void numericLocationSize_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppresses every key except digits (top row or keypad), Backspace, Delete, period,
            // keypad decimal, Left, Right, Home and End; KeyData includes modifiers, so Ctrl
            // combinations are blocked, while any key with exactly Shift held passes. Minus is
            // blocked, so negative values cannot be typed.
            if (((e.KeyData < Keys.D0) || (e.KeyData > Keys.D9)) && ((e.KeyData < Keys.NumPad0) || (e.KeyData > Keys.NumPad9)) &&
                (e.KeyData != Keys.Back) && (e.KeyData != Keys.Delete) && (e.KeyData != Keys.OemPeriod) &&
                (e.KeyData != Keys.Left) && (e.KeyData != Keys.Right) && (e.KeyData != Keys.End) && (e.KeyData != Keys.Decimal) &&
                (e.KeyData != Keys.Home) && (e.Modifiers != Keys.Shift))
            {
                e.Handled = e.SuppressKeyPress = true;
            }
            // KeyCode ignores modifiers, so Enter is detected here even though the filter above
            // has already suppressed it.
            if (e.KeyCode == Keys.Return)
            {
                // numeric handling
                if (((Control)sender).Text == "")
                {
                    // An emptied box is not applied; it gets back the value it had on focus, the
                    // same as on leaving the box.
                    if (((Control)sender).Name == "numericX")
                        ((Control)sender).Text = fPrevX == -100000.0f ? "" : Convert.ToString(fPrevX);
                    else if (((Control)sender).Name == "numericY")
                        ((Control)sender).Text = fPrevY == -100000.0f ? "" : Convert.ToString(fPrevY);
                    else if (((Control)sender).Name == "numericHeight")
                        ((Control)sender).Text = fPrevHeight == -100000.0f ? "" : Convert.ToString(fPrevHeight);
                    else
                        ((Control)sender).Text = fPrevWidth == -100000.0f ? "" : Convert.ToString(fPrevWidth);
                }
                else
                {
                    // Re-records the committed text as the previous value, so a later emptied box
                    // restores to it rather than to the value from before this commit.
                    numericLocationSize_GotFocus(sender, new EventArgs());
                    // Set even for the width and height boxes, so Enter in any box reapplies both
                    // location and size from all four boxes.
                    bModifiedLocation = true;
                    SetChangedToObject();
                    ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                    ItiApp.MainFrame.UpdateToolStrip();
                }
            }
        }

        private void numericLocationSize_GotFocus(object sender, EventArgs e)
        {
            // Convert.ToSingle uses the current culture and throws on empty or malformed text,
            // which the catch turns into the -100000 marker.
            try
            {
                if (((Control)sender).Name == "numericX")
                    fPrevX = Convert.ToSingle(((Control)sender).Text);
                else if (((Control)sender).Name == "numericY")
                    fPrevY = Convert.ToSingle(((Control)sender).Text);
                else if (((Control)sender).Name == "numericWidth")
                    fPrevWidth = Convert.ToSingle(((Control)sender).Text);
                else
                    fPrevHeight = Convert.ToSingle(((Control)sender).Text);
            }
            catch
            {
                if (((Control)sender).Name == "numericX")
                    fPrevX = -100000.0f;
                else if (((Control)sender).Name == "numericY")
                    fPrevY = -100000.0f;
                else if (((Control)sender).Name == "numericWidth")
                    fPrevWidth = -100000.0f;
                else
                    fPrevHeight = -100000.0f;
            }
        }

        /// <summary>
        /// Only an empty box is touched; non-empty text that was never committed with Enter stays
        /// in the box without reaching the objects.
        /// </summary>
        private void numericLocationSize_LostFocus(object sender, EventArgs e)
        {
            if (((Control)sender).Text == "")
            {
                if (((Control)sender).Name == "numericX")
                    ((Control)sender).Text = fPrevX == -100000.0f ? "" : Convert.ToString(fPrevX);
                else if (((Control)sender).Name == "numericY")
                    ((Control)sender).Text = fPrevY == -100000.0f ? "" : Convert.ToString(fPrevY);
                else if (((Control)sender).Name == "numericHeight")
                    ((Control)sender).Text = fPrevHeight == -100000.0f ? "" : Convert.ToString(fPrevHeight);
                else
                    ((Control)sender).Text = fPrevWidth == -100000.0f ? "" : Convert.ToString(fPrevWidth);
            }
        }

        /// <summary>
        /// Keeps the proportion while the width is typed. Example: with szOldSize 200x100 and
        /// keep-ratio checked, typing 50 sets height to 100 / 200 * 50 = 25.
        /// </summary>
        private void numericWidth_TextChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            try
            {
                float fNewValue = Convert.ToSingle(numericWidth.Text);
                if (checkMatainRate.Checked)
                {
                    // Raised around the write so numericHeight_TextChanged does not react and
                    // recompute the width in turn.
                    bIsLoad = true;
                    numericHeight.Text = Convert.ToString(szOldSize.Height / szOldSize.Width * fNewValue);
                    bIsLoad = false;
                }
                else
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
            }
            catch
            {
            }
            UpdateControls();
        }
        /// <summary>
        /// Mirror of numericWidth_TextChanged: with keep-ratio checked, height 50 on a 200x100 pair
        /// gives width 200 / 100 * 50 = 100.
        /// </summary>
        private void numericHeight_TextChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            try
            {
                float fNewValue = Convert.ToSingle(numericHeight.Text);
                if (checkMatainRate.Checked)
                {
                    bIsLoad = true;
                    numericWidth.Text = Convert.ToString(szOldSize.Width / szOldSize.Height * fNewValue);
                    bIsLoad = false;
                }
                else
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
            }
            catch
            {
            }
            UpdateControls();
        }

        /// <summary>
        /// Each box is parsed on its own; a box that fails to parse leaves its component at 0 with
        /// its flag false, and that component keeps each object's current value.
        /// </summary>
        private void SetChangedToObject()
        {
            try
            {
                // adjust too big value
                PointF pt1 = new PointF();
                float value = 0.0f;
                bool bIsXValid = false, bIsYValid = false, bIsWidthValid = false, bIsHeightValid = false;
                if (float.TryParse(numericX.Text, out value))
                {
                    if (value > fMaxPosition)
                        value = fMaxPosition;
                    bIsXValid = true;
                    pt1.X = value;
                }
                if (float.TryParse(numericY.Text, out value))
                {
                    if (value > fMaxPosition)
                        value = fMaxPosition;
                    bIsYValid = true;
                    pt1.Y = value;
                }
                // Boxes hold values in the document's current unit; objects store pixels.
                pt1 = ItiDocument.GetValueInPixel(pt1);
                PointF pt2 = new PointF();
                if (float.TryParse(numericWidth.Text, out value))
                {
                    if (value > fMaxPosition)
                        value = fMaxPosition;
                    bIsWidthValid = true;
                    pt2.X = value;
                }
                if (float.TryParse(numericHeight.Text, out value))
                {
                    if (value > fMaxPosition)
                        value = fMaxPosition;
                    bIsHeightValid = true;
                    pt2.Y = value;
                }
                pt2 = ItiDocument.GetValueInPixel(pt2);
                SizeF szNewValue = new SizeF(pt2.X, pt2.Y);
                // Hands the document's object list to the undo helper before any object changes.
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);
                // modify location
                if (bModifiedLocation)
                    foreach (ItiDrawObject itiObject in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
                    {
                        itiObject.SetLockRegion = checkLockLocationSize.Checked;
                        // For a line whose Region width or height is negative, the entered value
                        // is shifted by that extent. Example: width -30 and entered X 100 give
                        // Region.X 130, so the line's smaller x is 130 - 30 = 100.
                        if (itiObject is ItiShape && ((ItiShape)itiObject).m_shape == ItiKindShape.line)
                            itiObject.Region = new RectangleF(new PointF(bIsXValid ? (pt1.X - (itiObject.Region.Width > 0 ? 0 : itiObject.Region.Width)) : itiObject.Region.X, bIsYValid ? (pt1.Y - (itiObject.Region.Height > 0 ? 0 : itiObject.Region.Height)) : itiObject.Region.Y), itiObject.Region.Size);
                        else
                            itiObject.Region = new RectangleF(new PointF(bIsXValid ? pt1.X : itiObject.Region.X, bIsYValid ? pt1.Y : itiObject.Region.Y), itiObject.Region.Size);
                    }
                // modify size
                foreach (ItiDrawObject itiObject in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
                {
                    // Indeterminate, shown for mixed states, keeps each object's own.
                    if (checkMatainRate.CheckState != CheckState.Indeterminate)
                        itiObject.SetLockRate = checkMatainRate.Checked;
                    // Any parsed size reaches this point, but each dimension is applied only if
                    // its converted value exceeds 0.01; otherwise the object keeps its own value
                    // in that dimension.
                    if (bIsWidthValid || bIsHeightValid)
                    {
                        // Lines keep their size; only the keep-ratio flag above is written to
                        // them.
                        if (!(itiObject is ItiShape) || ((ItiShape)itiObject).m_shape != ItiKindShape.line)
                        {
                            if (itiObject is ItiShape)
                            {
                                ItiShape itiShape = itiObject as ItiShape;
                                // Top-left is captured before ShapeSize is set and written back
                                // after, so the shape keeps its corner while Region's width and
                                // height are read after the change.
                                PointF ptLeftTop = new PointF(itiShape.Region.Left, itiShape.Region.Top);
                                itiShape.ShapeSize = new SizeF(szNewValue.Width > 0.01 ? szNewValue.Width : itiShape.ShapeSize.Width, szNewValue.Height > 0.01 ? szNewValue.Height : itiShape.ShapeSize.Height);
                                itiShape.Region = new RectangleF(ptLeftTop.X, ptLeftTop.Y, itiShape.Region.Width, itiShape.Region.Height);
                            }
                            else
                            {
                                itiObject.Region = new RectangleF(itiObject.Region.Location, new SizeF(szNewValue.Width > 0.01 ? szNewValue.Width : itiObject.Region.Width, szNewValue.Height > 0.01 ? szNewValue.Height : itiObject.Region.Height));
                            }
                        }
                    }
                }
                // Cleared so that a later keep-ratio toggle does not also move the objects; the
                // picture box is invalidated to redraw them.
                bModifiedLocation = false;
                ItiApp.MainFrame.GetPictureBox().Invalidate();
            }
            catch (Exception exc)
            {
                ItiApp.WriteBJYLogFile(exc.ToString());
            }
        }

        /// <summary>
        /// Returns null when there is no main frame or nothing is selected, otherwise the main
        /// frame's selection list itself.
        /// </summary>
        private List<ItiDrawObject> GetSelectedObjects()
        {
            MainFrame pMain = ItiApp.MainFrame;
            if (pMain == null)
                return null;
            if (pMain.m_itiObjView.m_listSelectedObj.Count < 1)
                return null;
            return pMain.m_itiObjView.m_listSelectedObj;
        }

        private void LoadMainInfo(List<ItiDrawObject> itilistRect)
        {
            try
            {
                // All four unit labels show the text for the document's current unit enum.
                lblUnitX.Text = lblUnitY.Text = lblUnitWidth.Text = lblUnitHeight.Text = ItiDocument.m_arrayUnitTxt[(int)ItiApp.MainFrame.m_itiDoc.m_enumUnit];
                List<ItiDrawObject> listObj = ItiApp.MainFrame.m_itiObjView.m_listSelectedObj;
                if (listObj.Count < 1)
                    return;
                // get old size
                RectangleF rcValue = listObj[0].Region;
                // Location is borrowed to carry the size through the point-based unit conversion,
                // then the size is moved out and the real location is converted.
                rcValue.Location = ItiDocument.GetValueInCurrentUnit(rcValue.Size.ToPointF(), true);
                rcValue.Size = new SizeF(rcValue.X, rcValue.Y);
                rcValue.Location = ItiDocument.GetValueInCurrentUnit(listObj[0].Region.Location, true);

                // Temporary value; it is replaced by the raw Region size at the end of the load.
                szOldSize = rcValue.Size;
                // Lock Location & Size
                bIsLoad = true;
                // Tri-state: equal flags on all objects give Checked or Unchecked, any difference
                // gives Indeterminate; the resulting CheckedChanged returns early under bIsLoad.
                bool bIsValid = true;
                for (int i = 1; i < listObj.Count; i++)
                    if (listObj[i - 1].SetLockRegion != listObj[i].SetLockRegion)
                        bIsValid = false;
                if (bIsValid)
                    checkLockLocationSize.CheckState = listObj[0].SetLockRegion ? CheckState.Checked : CheckState.Unchecked;
                else
                    checkLockLocationSize.CheckState = CheckState.Indeterminate;
                // Location X
                bIsLoad = true;
                bIsValid = true;
                // -1 stands for no value yet. The box shows the first object's converted X only if
                // every selected object has the same raw Region.X and none is a line; otherwise it
                // is left empty.
                float fPreviousValue = -1.0f;
                for (int i = 0; i < listObj.Count; i++)
                {
                    float fValue = listObj[i].Region.X;
                    if (listObj[i] is ItiShape && ((ItiShape)listObj[i]).m_shape == ItiKindShape.line)
                    {
                        bIsValid = false;
                        break;
                    }
                    if (fPreviousValue == -1.0f)
                        fPreviousValue = fValue;
                    else if (fPreviousValue != fValue)
                    {
                        bIsValid = false;
                        break;
                    }
                    else
                        fPreviousValue = fValue;
                }
                if (bIsValid)
                    numericX.Text = rcValue.X.ToString();
                else
                    numericX.Text = "";

                // Location Y
                bIsLoad = true;
                // Same rule as for X, applied to Region.Y.
                bIsValid = true;
                fPreviousValue = -1.0f;
                for (int i = 0; i < listObj.Count; i++)
                {
                    float fValue = listObj[i].Region.Y;
                    if (listObj[i] is ItiShape && ((ItiShape)listObj[i]).m_shape == ItiKindShape.line)
                    {
                        bIsValid = false;
                        break;
                    }
                    if (fPreviousValue == -1.0f)
                        fPreviousValue = fValue;
                    else if (fPreviousValue != fValue)
                    {
                        bIsValid = false;
                        break;
                    }
                    else
                        fPreviousValue = fValue;
                }
                if (bIsValid)
                    numericY.Text = Convert.ToString(rcValue.Y);
                else
                    numericY.Text = "";

                //  -------------- Size
                // Lock Rate        
                bIsLoad = true;
                // Same tri-state rule as the lock flag, applied to the keep-ratio flag.
                bIsValid = true;
                for (int i = 1; i < listObj.Count; i++)
                    if (listObj[i - 1].SetLockRate != listObj[i].SetLockRate)
                        bIsValid = false;
                if (bIsValid)
                    checkMatainRate.CheckState = listObj[0].SetLockRate ? CheckState.Checked : CheckState.Unchecked;
                else
                    checkMatainRate.CheckState = CheckState.Indeterminate;
                // Width
                bIsLoad = true;
                bIsValid = true;
                fPreviousValue = -1.0f;
                // Shapes are compared by ShapeSize.Width, other objects by Region.Width; any line
                // in the selection leaves the box empty.
                for (int i = 0; i < listObj.Count; i++)
                {
                    float fValue = listObj[i].Region.Width;
                    if (listObj[i] is ItiShape)
                    {
                        ItiShape itiShape = listObj[i] as ItiShape;
                        if (itiShape.m_shape == ItiKindShape.line)
                        {
                            bIsValid = false;
                            break;
                        }
                        fValue = itiShape.ShapeSize.Width;
                    }
                    if (fPreviousValue == -1.0f)
                        fPreviousValue = fValue;
                    else if (fPreviousValue != fValue)
                    {
                        bIsValid = false;
                        break;
                    }
                    else
                        fPreviousValue = fValue;
                }
                // A shape shows its converted ShapeSize width; other objects show the converted
                // Region width.
                if (bIsValid)
                    numericWidth.Text = Convert.ToString(listObj[0] is ItiShape ? (ItiDocument.GetValueInCurrentUnit(((ItiShape)listObj[0]).ShapeSize.ToPointF(), true)).X : rcValue.Width);
                else
                    numericWidth.Text = "";

                // Height
                bIsLoad = true;
                bIsValid = true;
                fPreviousValue = -1.0f;
                // Same rule as width, applied to ShapeSize.Height or Region.Height.
                for (int i = 0; i < listObj.Count; i++)
                {
                    float fValue = listObj[i].Region.Height;
                    if (listObj[i] is ItiShape)
                    {
                        ItiShape itiShape = listObj[i] as ItiShape;
                        if (itiShape.m_shape == ItiKindShape.line)
                        {
                            bIsValid = false;
                            break;
                        }
                        fValue = itiShape.ShapeSize.Height;
                    }
                    if (fPreviousValue == -1.0f)
                        fPreviousValue = fValue;
                    else if (fPreviousValue != fValue)
                    {
                        bIsValid = false;
                        break;
                    }
                    else
                        fPreviousValue = fValue;
                }
                if (bIsValid)
                    numericHeight.Text = Convert.ToString(listObj[0] is ItiShape ? (ItiDocument.GetValueInCurrentUnit(((ItiShape)listObj[0]).ShapeSize.ToPointF(), true)).Y : rcValue.Height);
                else
                    numericHeight.Text = "";

                // The keep-ratio proportion comes from the first object's raw Region size; only
                // the ratio matters to the TextChanged handlers.
                szOldSize = listObj[0].Region.Size;
                // Enables or disables the editors to match the lock state just loaded.
                UpdateControls();

            }
            catch (Exception exc)
            {
                ItiApp.WriteBJYLogFile(exc.ToString());
            }
        }


        private void tabPage_Rect_Paint(object sender, PaintEventArgs e)
        {
            if (ItiApp.MainFrame == null)
                return;
            if (ItiApp.MainFrame.ReloadProperty)
            {
                // The flag is cleared before reloading so the reload is done once per request.
                ItiApp.MainFrame.ReloadProperty = false;
                tabRectPrp_VisibleChanged(sender, e);
            }
        }
   
        private void tabRectPrp_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Guards the control writes in LoadMainInfo; an empty selection returns before it
                // is cleared, so the change handlers stay inactive until a later load finds a
                // selection.
                bIsLoad = true;
                if (tabRectPrp.Visible)
                {
                    try
                    {
                        List<ItiDrawObject> pl = GetSelectedObjects();
                        if (pl == null || pl.Count < 1)
                            return;
                        LoadMainInfo(pl);
                        UpdateControls();
                    }
                    catch (Exception exc)
                    {
                        ItiApp.WriteBJYLogFile(exc.ToString());
                    }
                }
                // Also reached when the tab is hidden, which leaves the handlers active without
                // any reload.
                bIsLoad = false;
            }
            catch (Exception exc)
            {
                ItiApp.WriteBJYLogFile(exc.Message);
            }
        }
    }
}
