/*
 * Draws a rectangular grid of cells over a drawing area and fills it with rows read from a
 * spreadsheet sheet. Each shown cell also writes a numeric copy of its value into a formula sheet,
 * at an address taken from the cell's label. Column boundaries (m_listWidth), row boundaries
 * (m_listHeight) and the shown column list (m_listSelectOrder) together define the grid.
 * UpdateCellRegion turns them into cell rectangles in m_listLinkRect, but only when columns times
 * rows equals the cell count. Region changes, line dragging, column sizing and column removal all
 * adjust the boundaries first and then call UpdateCellRegion. BeginRow then refills the cell text
 * and AssignCellLabel renames the cells. A block is loaded either from an older tagged text format
 * or through binary serialization, and OnDeserialized restores its transient state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using FarPoint.Win.Spread;

namespace Alvelio.Objects
{
    /// <summary>
    /// Fields marked NonSerialized come back with default values after binary loading.
    /// OnDeserialized resets the ones whose default would be misleading, such as the focus indexes
    /// and the sizing flags.
    /// </summary>
    [Serializable]
    class ItiTableLink : ItiDrawObject
    {
        /// <summary>
        /// Smallest gap, in document units, kept between a dragged cell line and its neighbours or
        /// the block edge.
        /// </summary>
        public const float MiniDistance = 10;

        /// <summary>
        /// Cumulative bottom edges of each row measured from the block top; the last entry equals
        /// the block height.
        /// </summary>
        public List<float> m_listHeight = new List<float>();
        /// <summary>
        /// Cumulative right edges of each column measured from the block left; the last entry
        /// equals the block width.
        /// </summary>
        public List<float> m_listWidth = new List<float>();
        /// <summary>
        /// Number of display rows. Every layout assumes m_listHeight has this many entries and
        /// m_listLinkRect holds this many rows of cells.
        /// </summary>
        public int m_nNumRows = 5;
        /// <summary>
        /// Cell rects stored row by row: the cell for row r and column c is at r *
        /// m_listSelectOrder.Count + c.
        /// </summary>
        public List<ItiRect> m_listLinkRect = new List<ItiRect>();
        /// <summary>
        /// Pen width used by Draw for the outer frame and the inner grid lines.
        /// </summary>
        public int m_nWeightTextureLine = 1;
        /// <summary>
        /// When false, Draw skips the frame and the inner lines and draws only the cells.
        /// </summary>
        public bool m_bShowEdge = true;
        /// <summary>
        /// Only the red, green and blue parts are used. Draw replaces the alpha with its own depth
        /// value.
        /// </summary>
        public Color m_colorEdge = Color.Black;
        /// <summary>
        /// Sheet column indexes available to the block. Column 0 is left out because it holds the
        /// per-row flag that decides whether a row is shown.
        /// </summary>
        public List<int> m_listFieldOrder = new List<int>();
        /// <summary>
        /// Sheet column indexes actually shown, in display order; its count is the number of grid
        /// columns.
        /// </summary>
        public List<int> m_listSelectOrder = new List<int>();
        /// <summary>
        /// First sheet row scanned by BeginRow and Refresh. It is written only through the BeginRow
        /// setter, which clamps it.
        /// </summary>
        private int _nBeginRow = 0;
        [NonSerialized]
        public bool m_bCellSizeAuto = true;
        /// <summary>
        /// Horizontal space between neighbouring cells in document units. UpdateCellRegion insets
        /// each cell by half of it and lowers it when the columns are too narrow.
        /// </summary>
        public int m_nTextureHorizoDistance;
        /// <summary>
        /// Vertical counterpart of the horizontal gap, lowered in UpdateCellRegion from the average
        /// row height.
        /// </summary>
        public int m_nTextureVerticDistance;
        [NonSerialized]
        public bool m_bCellSizeFit = false;
        [NonSerialized]
        public bool m_bIsMovingCrossLine = false;
        [NonSerialized]
        public System.Drawing.RectangleF m_rtMovingCrossLine = new System.Drawing.RectangleF();
        [NonSerialized]
        private int nFocusIdxX = -1;
        [NonSerialized]
        private int nFocusIdxY = -1;
        [NonSerialized]
        private System.Drawing.Rectangle rtResizingLine = new System.Drawing.Rectangle();
        [NonSerialized]
        private PointF ptOldMouse = new PointF();

        #region Contructors and Destructors

        /// <summary>
        /// Seeds both column lists with every sheet column except column 0, and limits the row
        /// count to the sheet's rows. No cells or boundaries are created here; Initialize or a
        /// loader builds them.
        /// </summary>
        public ItiTableLink(ItiDocument itiDoc): base(itiDoc)
        {
            // The document's own table sheet is preferred. The fallback depends on whether the
            // program is running from the command line or with its main window.
            FarPoint.Win.Spread.SheetView objSheet = itiDoc.m_itiTable.m_sheet;
            if (objSheet == null)
            {
                if (!ItiApp.IsProcessCommandLine)
                {
                    objSheet = ItiApp.MainFrame.GetSpread().Sheets[0];
                }
                else
                {
                    objSheet = ItiApp.fpSpread.Sheets[0];
                }
            }

            // With no sheet from either source the lists stay empty and m_nNumRows stays 5, so the
            // block has no columns until data is loaded.
            if (objSheet == null)
            {
                return;
            }
            // A sheet with only column 0 gives empty field and select lists, because the loop
            // below starts at index 1.
            int nColumnCount = objSheet.ColumnCount;
            Int32 idx;
                        
            // Starts at 1 because sheet column 0 is read as a boolean row filter, not as data.
            for (idx = 1; idx < nColumnCount; idx++)
            {
                // Both lists start out identical. The field list holds the available columns and
                // the select list the shown ones, so removing a column from view touches only the
                // select list.
                m_listFieldOrder.Add(idx);
                m_listSelectOrder.Add(idx);
            }

            // A short sheet lowers the row count so the grid never asks for more rows than exist.
            if (objSheet.RowCount < 5)
            {
                // A sheet with no rows at all sets the row count to zero, and the later layout
                // loops then produce no rows.
                m_nNumRows = objSheet.RowCount;
            }
        } // public ItiTableLink( ... )

        /// <summary>
        /// Runs during garbage collection. It only empties and drops the lists, and unlike Dispose
        /// it does not dispose the cell rects.
        /// </summary>
        ~ItiTableLink()
        {
            if (m_listFieldOrder != null)
            {
                m_listFieldOrder.Clear();
            }
            m_listFieldOrder = null;

            if (m_listHeight != null)
            {
                m_listHeight.Clear();
            }
            m_listHeight = null;

            if (m_listLinkRect != null)
            {
                m_listLinkRect.Clear();
            }
            m_listLinkRect = null;
                       
            if (m_listSelectOrder != null)
            {
                m_listSelectOrder.Clear();
            }
            m_listSelectOrder = null;

            if (m_listWidth != null)
            {
                m_listWidth.Clear();
            }
            m_listWidth = null;
        } // ~ItiTableLink()

        /// <summary>
        /// The disposed flag makes a second call do nothing, so each cell rect is disposed at most
        /// once through this block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {

                if (m_listFieldOrder != null)
                {
                    m_listFieldOrder.Clear();
                }
                m_listFieldOrder = null;

                if (m_listHeight != null)
                {
                    m_listHeight.Clear();
                }
                m_listHeight = null;

                if (m_listLinkRect != null)
                {
                    // Every cell is disposed before the list is emptied, because after Clear the
                    // block no longer holds any reference to reach them.
                    for (int idx = 0; idx < m_listLinkRect.Count; idx++)
                    {
                        m_listLinkRect[idx].Dispose();
                    }
                    m_listLinkRect.Clear();
                    m_listLinkRect = null;
                }

                if (m_listSelectOrder != null)
                {
                    m_listSelectOrder.Clear();
                }
                m_listSelectOrder = null;

                if (m_listWidth != null)
                {
                    m_listWidth.Clear();
                }
                m_listWidth = null;

                // Set last, so a call that threw part way through would run the cleanup again on
                // the next call.
                this.disposed = true;
            }
        }

        #endregion


        #region properties

        /// <summary>
        /// The getter returns the stored rectangle unchanged. The setter normalizes the new
        /// rectangle, handles degenerate sizes, may rescale the boundaries, and lays the cells out
        /// again.
        /// </summary>
        public override System.Drawing.RectangleF Region
        {
            get { return this._Position; }
            set
            {
                // Normalizes a rectangle dragged in any direction into a positive width and
                // height.
                RectangleF rtTemp = new RectangleF(Math.Min(value.Left, value.Right), Math.Min(value.Top, value.Bottom ),
                    Math.Abs(value.Right - value.Left), Math.Abs(value.Top - value.Bottom ));

                // A degenerate size is clamped to 1. A block that is 1 by 1 is left alone;
                // otherwise the grid is rebuilt from scratch because scaling from a near-zero size
                // is meaningless.
                if (rtTemp.Width < 0.1 || rtTemp.Height < 0.1)
                {

                    // Each side below 0.1 becomes exactly 1, so a rectangle of 0.05 by 80 is
                    // stored as 1 by 80.
                    _Position = new RectangleF(rtTemp.Left, rtTemp.Top, rtTemp.Width < 0.1 ? 1 : rtTemp.Width,
                        rtTemp.Height < 0.1 ? 1 : rtTemp.Height);

                    // A 1 by 1 result is kept as is, with the boundaries untouched, so an
                    // accidental click does not rebuild the grid.
                    if (_Position.Width <= 1 && _Position.Height <= 1)
                    {
                        return;
                    }

                    // Initialize rebuilds the cells and boundaries for the clamped size. The old
                    // layout is discarded rather than scaled.
                    Initialize();
                    return;
                }

                RectangleF rect = rtTemp;
                              

                try
                {
                    // Scaling needs existing lists and a current position with positive width and
                    // height, which also keeps the ratios below from dividing by zero.
                    if (m_listWidth != null && m_listHeight != null &&  !_Position.IsEmpty )
                    {                        
                        // A locked block returns here before _Position is assigned, so both moves
                        // and resizes are ignored.
                        if (SetLockRegion)
                        {
                            return;
                        }

                        // With fit mode on, the block size is driven by its cells, so only pure
                        // moves are accepted here.
                        if (m_bCellSizeFit)
                        {
                            // Any change of width or height returns before assignment, so the
                            // stored rectangle stays as it was.
                            if (_Position.Width != rect.Width || _Position.Height != rect.Height)
                            {
                                return;
                            }
                        }

                        // Stays 1 when auto sizing is off. The boundaries then keep their values,
                        // and UpdateCellRegion later resets the size to the last boundaries, so
                        // only the new location takes effect.
                        float fTransfor = 1;
                        // Scales every boundary by the size ratio so the cells keep their
                        // proportions; doubling width from 100 to 200 turns boundaries 40 and 100
                        // into 80 and 200.
                        if (this.m_bCellSizeAuto && rect.Width > 1 && rect.Height > 1)
                        {
                            // The ratio divides by the old width because _Position is not yet
                            // replaced.
                            fTransfor = rect.Width / _Position.Width;
                            for (int idx = 0; idx < m_listWidth.Count; idx++)
                            {
                                m_listWidth[idx] = m_listWidth[idx] * fTransfor;
                            }

                            // Heights are scaled separately, so a stretch of 2 wide and 0.5 high
                            // changes columns and rows independently.
                            fTransfor = rect.Height / _Position.Height;
                            for (int idx = 0; idx < m_listHeight.Count; idx++)
                            {
                                m_listHeight[idx] = m_listHeight[idx] * fTransfor;
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    // A failure while scaling is only logged. The new rectangle is still stored
                    // below.
                    ItiApp.WriteBJYLogFile(exp.ToString());                    
                }

                // Stored only after scaling, so the ratios above always compare the new size with
                // the old one.
                _Position = rect;

                // Both boundary lists must be non-empty, because UpdateCellRegion indexes their
                // last entries.
                if (m_listWidth != null && m_listHeight != null && m_listWidth.Count > 0 && m_listHeight.Count > 0  && !_Position.IsEmpty  )
                {
                    UpdateCellRegion(); 
                }
            }
        }

        /// <summary>
        /// Setting this is the main refresh. It clamps the start row, publishes it app-wide, and
        /// refills every display cell and its formula cell from the sheet.
        /// </summary>
        public int BeginRow
        {
            get { return this._nBeginRow; }
            set
            {
                if (!ItiApp.IsProcessCommandLine)
                {
                    // Clamped to the last sheet row so the first shown data row always exists.
                    this._nBeginRow = Math.Min(ItiApp.MainFrame.GetSpread().ActiveSheet.Rows.Count - 1, value);
                }
                else
                {
                    // A sheet with no rows clamps the start row to -1, and the fill loop below
                    // then skips it.
                    this._nBeginRow = Math.Min(ItiApp.fpSpread.ActiveSheet.Rows.Count - 1, value);
                }

                // Keeps an application-wide copy, so other code reading ItiApp.m_nBeginRow sees
                // the start row last set on any block.
                ItiApp.m_nBeginRow = this._nBeginRow;

                // Without a document table the clamp and the app-wide copy still happen, but no
                // cells are filled.
                if (m_pDocument == null || m_pDocument.m_itiTable == null)
                {
                    return;
                }

                // Number of grid columns. It is also the row stride of the row-major cell list.
                int nSelectCount = m_listSelectOrder.Count;
                // Row data and column counts come from the first sheet of whichever spread is in
                // use, while the clamp above used the active sheet's row count.
                FarPoint.Win.Spread.SheetView sheet = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.GetSpread().Sheets[0] : ItiApp.fpSpread.Sheets[0];
                int nColCount = sheet.ColumnCount;
                int nRowCount = sheet.RowCount;

                // The formula sheet receives plain numeric copies of the shown values, addressed
                // by each cell's label.
                FarPoint.Win.Spread.SheetView sheetFormula = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.fpSheetForFormula : ItiApp.fpSheetForFormula;
                
                try
                {
                    // nDataRow walks sheet rows, including hidden ones; nRow counts display rows
                    // that have been filled or blanked.
                    int nDataRow = _nBeginRow;
                    int nRow = 0;
                    int index;
                    ItiRect itiRect;
                    string strValue;
                    // Fills display rows one at a time, skipping data rows whose column 0 flag is
                    // not true. Once the sheet runs out, the remaining display rows are blanked.
                    while (nRow < m_nNumRows)
                    {
                        // A row is shown only when column 0 is non-null and true. A non-boolean
                        // value there makes the cast throw, and the catch below then ends the
                        // whole fill.
                        if ((nDataRow < nRowCount) && (sheet.GetValue(nDataRow, 0) != null) && (bool)sheet.GetValue(nDataRow, 0))
                        {
                            
                            for (int idx = 0; idx < nSelectCount; idx++)
                            {
                                // Row-major index: with 4 columns, display row 2 and column 1 is
                                // cell 9.
                                index = nRow * nSelectCount + idx;
                                itiRect = m_listLinkRect[index];
                                // The cell label carries a leading "t"; stripping only that one
                                // gives the address of the matching cell in the formula sheet.
                                FarPoint.Win.Spread.Cell cell = sheetFormula.Cells[itiRect.m_TableCellLabel.Substring(Math.Min(1, itiRect.m_TableCellLabel.Length))];
                                // A selected column at or beyond the sheet's column count shows
                                // empty text.
                                if (m_listSelectOrder[idx] >= nColCount)
                                {
                                    strValue = "";
                                }
                                else
                                {
                                    // Convert.ToString returns an empty string for a null value,
                                    // so empty sheet cells show as blank.
                                    strValue = Convert.ToString(sheet.GetValue(nDataRow, m_listSelectOrder[idx]));
                                }

                                // Row 0 keeps its own formatting and just takes the new text.
                                if (nRow == 0)
                                {
                                    itiRect.TextFormat = itiRect.UnifiedTextFormat(strValue);
                                }
                                else
                                {
                                    // Rows below the first take their formatting from the cell
                                    // above, keeping only their own region, so all rows look like
                                    // row 0.
                                    ItiRect itiRect2 = m_listLinkRect[(nRow - 1) * nSelectCount + idx];
                                    if (itiRect2 == null)
                                    {
                                        itiRect.TextFormat = itiRect.UnifiedTextFormat(strValue);
                                    }
                                    else
                                    {
                                        RectangleF rt = itiRect.Region;
                                        // The list entry is replaced by a clone of the cell above.
                                        // Only the region of the old cell is carried over to the
                                        // clone.
                                        itiRect = itiRect2.Clone();
                                        itiRect.Region = rt;
                                        itiRect.TextFormat = itiRect.UnifiedTextFormat(strValue);
                                        // Writes the clone back, so later rows clone from this
                                        // already updated cell.
                                        m_listLinkRect[index] = itiRect;
                                    }
                                }

                                // Formula cells are written only when the label resolved to a cell
                                // in the formula sheet.
                                if (cell != null)
                                {
                                    // The formula cell gets the plain number when the text can be
                                    // read as one, and "0" otherwise, so formulas always see a
                                    // number.
                                    if ( ItiRect.RemoveFormatNumber( ref strValue ) )
                                    {
                                        // strValue has just been rewritten in place by
                                        // RemoveFormatNumber, so the formula cell gets the cleaned
                                        // number text.
                                        cell.Text = strValue;
                                    }
                                    else
                                    {
                                        cell.Text = "0";
                                    }
                                }
                            }
                            
                            // nRow advances only for a row that was filled. A hidden row leaves
                            // nRow unchanged and only nDataRow moves on.
                            nRow += 1;
                        }

                        // Past the end of the sheet, each remaining display row is emptied and its
                        // formula cell reset to "0"; the data row stops advancing.
                        if (nDataRow >= nRowCount)
                        {
                            for (int idx = 0; idx < nSelectCount; idx++)
                            {
                                // With 5 display rows and a 3-row sheet where every row is
                                // flagged, rows 0 to 2 are filled and rows 3 and 4 are blanked
                                // here.
                                index = nRow * nSelectCount + idx;
                                itiRect = m_listLinkRect[index];
                                FarPoint.Win.Spread.Cell cell = sheetFormula.Cells[itiRect.m_TableCellLabel.Substring(Math.Min(1, itiRect.m_TableCellLabel.Length))];
                                
                                // Blank rows keep their current formatting and only lose their
                                // text.
                                itiRect.TextFormat = itiRect.UnifiedTextFormat("");
                                if (cell != null)
                                {
                                    cell.Text = "0";
                                }
                            }

                            // Each pass past the sheet end blanks exactly one display row, so the
                            // loop ends after the remaining rows are cleared.
                            nRow += 1;
                        }
                        else
                        {
                            // Reached after every in-range pass, whether or not the row was shown,
                            // so each sheet row is looked at once.
                            nDataRow += 1;
                        }
                    }
                    // Labels are rebuilt after the fill, so every cell, including the clones made
                    // from the row above, carries the label for its own position.
                    AssignCellLabel();
                }
                catch (Exception exp)
                {
                    // A failure is logged and leaves the rows filled so far in place. Rows after
                    // the failure keep their old text.
                    ItiApp.WriteBJYLogFile(exp.ToString());
                }
            }
        }

        /// <summary>
        /// Repeats the row walk of BeginRow but rewrites only the display row that shows the
        /// sheet's active row, then stops.
        /// </summary>
        public void Refresh()
        {
            // Like BeginRow, this reads the first sheet of the spread in use and writes into the
            // matching formula sheet.
            int nSelectCount = m_listSelectOrder.Count;

            // Without a document table nothing is refreshed.
            if (m_pDocument == null || m_pDocument.m_itiTable == null)
            {
                return;
            }

            FarPoint.Win.Spread.SheetView sheet = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.GetSpread().Sheets[0] : ItiApp.fpSpread.Sheets[0];
            int nColCount = sheet.ColumnCount;
            int nRowCount = sheet.RowCount;

            FarPoint.Win.Spread.SheetView sheetFormula = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.fpSheetForFormula : ItiApp.fpSheetForFormula;

            try
            {
                // Starts from the stored start row without clamping again, because only the
                // BeginRow setter changes it.
                int nDataRow = _nBeginRow;
                int nRow = 0;                

                while (nRow < m_nNumRows)
                {
                    if ((nDataRow < nRowCount) && (sheet.GetValue(nDataRow, 0) != null) && (bool)sheet.GetValue(nDataRow, 0))
                    {
                        // Only the display row showing the sheet's active row is rewritten. If
                        // that row is hidden by its column 0 flag, no display row changes.
                        if (nDataRow == sheet.ActiveRowIndex)
                        {
                            int index;
                            ItiRect itiRect;
                            string strValue;

                            for (int idx = 0; idx < nSelectCount; idx++)
                            {
                                index = nRow * nSelectCount + idx;
                                itiRect = m_listLinkRect[index];
                                FarPoint.Win.Spread.Cell cell = sheetFormula.Cells[itiRect.m_TableCellLabel.Substring(Math.Min(1, itiRect.m_TableCellLabel.Length))];
                                
                                if (m_listSelectOrder[idx] >= nColCount)
                                {
                                    // A column outside the sheet shows one space here, while
                                    // BeginRow uses an empty string.
                                    strValue = " ";
                                }
                                else
                                {
                                    strValue = Convert.ToString(sheet.GetValue(nDataRow, m_listSelectOrder[idx]));
                                }

                                // Unlike BeginRow, no formatting is copied from the row above; the
                                // existing cell just gets new text.
                                itiRect.TextFormat = itiRect.UnifiedTextFormat(strValue);
                                if (cell != null)
                                {
                                    if (ItiRect.RemoveFormatNumber(ref strValue))
                                    {
                                        cell.Text = strValue;
                                    }
                                    else
                                    {
                                        cell.Text = "0";
                                    }
                                }
                            }
                            // Ends the walk as soon as the active row has been written.
                            break;
                        }
                        // Counts the shown rows above the active one, so the write lands on the
                        // right display row.
                        nRow += 1;
                    }

                    // Past the sheet end nRow still advances, so the loop always ends within
                    // m_nNumRows more passes.
                    if (nDataRow >= nRowCount)
                    {
                        nRow += 1;
                    }
                    else
                    {
                        nDataRow += 1;
                    }                    
                }                
            }
            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }

        /// <summary>
        /// The getter reads the first cell and the setter writes every cell, so the cells stay in
        /// step as long as they are changed only through this property.
        /// </summary>
        public bool NoBackColor
        {
            get {
                // The first cell stands for the whole grid; with no cells the registry default is
                // reported.
                if (m_listLinkRect.Count > 0)
                {
                    return m_listLinkRect[0].m_bNoBackColor;
                }
                
                return ItiRegistry.Default.NoBackColor; 
            }
            set {
                // With no cells the value is dropped, and the getter then keeps reporting the
                // registry default.
                if (m_listLinkRect.Count < 1)
                {
                    return;
                }
                foreach (ItiRect itiRect in m_listLinkRect)
                {
                    itiRect.m_bNoBackColor = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as NoBackColor: the first cell is read and all cells are written.
        /// </summary>
        public bool NoBackInPrint
        {
            get
            {
                if (m_listLinkRect.Count > 0)
                {
                    return m_listLinkRect[0].m_bNoBackInPrint;
                }

                return ItiRegistry.Default.NoBackInPrint;
            }
            set
            {
                if (m_listLinkRect.Count < 1)
                {
                    return;
                }
                foreach (ItiRect itiRect in m_listLinkRect)
                {
                    itiRect.m_bNoBackInPrint = value;
                }
            }
        }
        
        /// <summary>
        /// Keeps the block and all its cells in the same copying state.
        /// </summary>
        public override bool SetCopying
        {
            get
            {
                return this.m_bCopying;
            }
            set
            {
                this.m_bCopying = value;
                // Covers the cells present at the time of the call. Cells added later get the
                // value from Draw, which copies SetCopying to each cell before drawing it.
                foreach (ItiRect itiRect in this.m_listLinkRect)
                {
                    itiRect.SetCopying = value;
                }
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// With empty boundary lists the minimum is zero by zero.
        /// </summary>
        public override System.Drawing.SizeF MinimumSize()
        {
            // One unit per column and per row, so the block can never shrink to less than that.
            return new RectangleF(0, 0, m_listWidth.Count, m_listHeight.Count).Size; 
        }

        /// <summary>
        /// Copies layout, flags and transient drag state, and clones every cell rect so the copy
        /// does not share cells with this block.
        /// </summary>
        internal ItiTableLink Clone()
        {
            // The constructor seeds the field and select lists from the current sheet and may
            // lower the row count. All of these are overwritten below with this block's values.
            ItiTableLink itiLink = new ItiTableLink(m_pDocument);
            itiLink.SetPreview = this.SetPreview;
            itiLink.m_bCopying = this.m_bCopying;

            itiLink.SetLockRate = this.SetLockRate;
            itiLink.SetLockRegion = this.SetLockRegion;
            itiLink.fObjectHW = this.fObjectHW;

            // Boundary values are floats, so AddRange gives the copy independent lists.
            itiLink.m_listHeight.Clear();            
            itiLink.m_listHeight.AddRange(m_listHeight);

            itiLink.m_listWidth.Clear();            
            itiLink.m_listWidth.AddRange(m_listWidth);

            itiLink.m_listFieldOrder.Clear();            
            itiLink.m_listFieldOrder.AddRange(m_listFieldOrder);

            itiLink.m_listSelectOrder.Clear();
            itiLink.m_listSelectOrder.AddRange(m_listSelectOrder);

            itiLink.m_nNumRows = m_nNumRows;
            itiLink._nBeginRow = _nBeginRow;
            itiLink.m_nWeightTextureLine = m_nWeightTextureLine;
            itiLink.m_bShowEdge = m_bShowEdge;
            itiLink.m_colorEdge = m_colorEdge;

            itiLink.m_nTextureHorizoDistance = m_nTextureHorizoDistance;
            itiLink.m_nTextureVerticDistance = m_nTextureVerticDistance;
            itiLink.m_bCellSizeAuto = m_bCellSizeAuto;
            itiLink.m_bCellSizeFit = m_bCellSizeFit;


            itiLink.m_bIsMovingCrossLine = m_bIsMovingCrossLine;
            itiLink.m_rtMovingCrossLine = m_rtMovingCrossLine;
            itiLink.nFocusIdxX = nFocusIdxX;
            itiLink.nFocusIdxY = nFocusIdxY;
            itiLink.rtResizingLine = rtResizingLine;
            itiLink.ptOldMouse = ptOldMouse;

            // Assigned directly instead of through Region, so the copy is not rescaled or laid out
            // again.
            itiLink._Position = _Position;
            foreach (ItiRect rect in m_listLinkRect)
            {
                // The constructor adds no cells, so the copy ends up with exactly one clone per
                // source cell, in the same row-major order.
                itiLink.m_listLinkRect.Add(rect.Clone());
            }

            // Finishes the copy's resize state after its region and cells are in place.
            itiLink.EndResize();
            return itiLink;
        }


        public override void Draw(System.Object sender, System.Drawing.Graphics graphics, bool bprint, bool bPDF )
        {
            // A block with no width or no height draws nothing at all.
            if (_Position.IsEmpty )
            {
                return;
            }


            // With no cells yet, a green box marks the block; it is translucent while the block is
            // being created.
            if (m_listLinkRect.Count < 1)
            {
                SolidBrush br;
                if (m_bIsCreating)
                {
                    br = new SolidBrush(Color.FromArgb(m_nMovingClrTrans, 0, 255, 0));
                }
                else
                {
                    br = new SolidBrush(Color.Green );
                }
                graphics.FillRectangle(br ,_Position  );
                graphics.DrawRectangle(Pens.Black, _Position.X, _Position.Y, _Position.Width, _Position.Height);
                // The marker box is drawn in addition to whatever follows. With empty boundary
                // lists only the frame is added after it.
                br.Dispose();
            }

            // Lines are drawn translucent while the block is being created, dragged or its line is
            // moving.
            int depth = 255;
            // Fully opaque unless one of the moving states below lowers it.
            if (m_bIsCreating || m_bIsMovingCrossLine)
            {
                depth = m_nMovingClrTrans;
            }
            else if ((this.rtOldRegion.Location.IsEmpty == false || this.rtOldRegion.Size.IsEmpty == false) && this.SetSelection)
            {
                depth = m_nMovingClrTrans;
            }
            else if (this.m_itiGroupParent != null && (this.m_itiGroupParent.OldRegion.Location.IsEmpty == false || this.m_itiGroupParent.OldRegion.Size.IsEmpty == false) && this.m_itiGroupParent.SetSelection)
            {
                // The same check on the group parent makes every member of a dragged group
                // translucent as well.
                depth = m_nMovingClrTrans;
            }
            // Each cell gets the block's lock, selection and copy state just before it draws, so
            // the cells always follow the block.
            for (int i = 0; i < this.m_listLinkRect.Count; i++)
            {
                // Cells are told they are moving whenever the depth has been lowered for any of
                // the reasons above.
                this.m_listLinkRect[i].m_bIsCellAndMoving = (depth < 255);
                this.m_listLinkRect[i].SetLockRegion = this.SetLockRegion;
                this.m_listLinkRect[i].SetSelection = this.SetSelection;
                this.m_listLinkRect[i].SetCopying = this.SetCopying;

                m_listLinkRect[i].Draw(sender ,graphics,bprint,bPDF );
            }

            // The frame and inner lines share one pen, and the preview line below uses its own
            // pen.
            if (m_bShowEdge)
            {
                Pen pe;
                // On screen a locked block gets a red frame, while printing always uses the edge
                // colour.
                if (!SetLockRegion || bprint)
                {
                    // The block's edge colour is used with the computed depth as alpha, so a
                    // moving block's frame fades with its cells.
                    pe = new Pen(Color.FromArgb(depth, m_colorEdge.R, m_colorEdge.G, m_colorEdge.B), this.m_nWeightTextureLine);
                }
                else
                {
                    pe = new Pen(Color.FromArgb(depth, 255, 0, 0), this.m_nWeightTextureLine);
                }

                // Printing applies the document print scale to the transform for the edge drawing
                // and removes it at the end, so the transform is left as it was.
                if (bprint && !bPDF)
                {
                    graphics.ScaleTransform(ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, System.Drawing.Drawing2D.MatrixOrder.Append);
                }

                // All width boundaries are drawn, including the last one, which lies on the right
                // edge.
                for (int i = 0; i < this.m_listWidth.Count; i++)
                {
                    if (bprint && !bPDF)
                    {
                        // Without the back image the coordinates are multiplied by the print scale
                        // on top of the scaled transform. With scale 2 and no other transform, a
                        // boundary at 50 lands at 200.
                        if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
                        {
                            graphics.DrawLine(pe,
                                ((_Position.Left + m_listWidth[i]) * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                (_Position.Top * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height),
                                ((_Position.Left + m_listWidth[i]) * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                (_Position.Bottom * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height));
                        }
                        else
                        {
                            // With the back image the coordinates are divided by the print scale,
                            // which cancels the appended transform: 50 becomes 25 and is then
                            // drawn at 50.
                            graphics.DrawLine(pe,
                                ((_Position.Left + m_listWidth[i]) / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                (_Position.Top / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height),
                                ((_Position.Left + m_listWidth[i]) / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                (_Position.Bottom / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height));
                        }
                    }
                    else
                    {
                        // On screen, lines are drawn in document coordinates with no extra
                        // scaling.
                        graphics.DrawLine(pe, new PointF(_Position.Left + m_listWidth[i], _Position.Top), new PointF(_Position.Left + m_listWidth[i], _Position.Bottom));
                    }

                }

                // The last height boundary is the bottom edge, which the frame rectangle already
                // draws.
                for (int i = 0; i < this.m_listHeight.Count - 1; i++)
                {
                    // Horizontal lines use the same multiply-or-divide choice as the vertical
                    // ones.
                    if (bprint && !bPDF)
                    {
                        if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
                        {
                            graphics.DrawLine(pe,
                                (_Position.Left * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                ((_Position.Top + m_listHeight[i]) * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height),
                                (_Position.Right * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                ((_Position.Top + m_listHeight[i]) * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height));
                        }
                        else
                        {
                            graphics.DrawLine(pe,
                                (_Position.Left / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                ((_Position.Top + m_listHeight[i]) / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height),
                                (_Position.Right / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width),
                                ((_Position.Top + m_listHeight[i]) / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height));
                        }
 
                    }
                    else
                    {
                        graphics.DrawLine(pe, new PointF(_Position.Left, _Position.Top + m_listHeight[i]), new PointF(_Position.Right, _Position.Top + m_listHeight[i]));
                    }
                }

                // The frame follows the same scaling rule, so it lines up with the inner lines in
                // every mode.
                if (bprint && !bPDF)
                {
                    if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
                    {
                        graphics.DrawRectangle(pe , 
                            _Position.X * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, 
                            _Position.Y * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, 
                            _Position.Width * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, 
                            _Position.Height * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height);
                    }
                    else
                    {
                        graphics.DrawRectangle(pe, 
                            _Position.X / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, 
                            _Position.Y / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, 
                            _Position.Width / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, 
                            _Position.Height / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height);
                    }
                }
                else
                {
                    graphics.DrawRectangle(pe, _Position.X, _Position.Y, _Position.Width, _Position.Height);
                }

                if (bprint && !bPDF)
                {
                    // Appending the reciprocal scale undoes the one appended at the start, leaving
                    // the caller's transform as it was.
                    graphics.ScaleTransform(1 / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, 1 / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, System.Drawing.Drawing2D.MatrixOrder.Append);
                }
                // Disposed here because a new pen is created on every draw.
                pe.Dispose();
            }

            // The preview line is drawn whether or not the edge is shown.
            if (m_bIsMovingCrossLine)
            {
                Pen penCrossLine;

                if (m_bShowEdge)
                {
                    // An unlocked or printed block with a visible edge gets a fully opaque preview
                    // in the edge colour.
                    if (!SetLockRegion || bprint)
                    {
                        penCrossLine = new Pen ( Color.FromArgb(m_colorEdge .R , m_colorEdge .G ,m_colorEdge .B));
                    }
                    else
                    {
                        penCrossLine = new Pen(Color.FromArgb(depth, 255, 0, 0));
                    }

                }
                else
                {
                    if (m_bShowEdge && SetLockRegion && !bprint)
                    {
                        penCrossLine = new Pen(Color.FromArgb(depth, 255, 0, 0));
                    }
                    else
                    {
                        // Without a visible edge the preview line is black at the current depth.
                        penCrossLine = new Pen(Color.FromArgb(depth, 0, 0, 0));
                    }
                }


                // At this point the print transform has already been removed, so multiplying or
                // dividing is the only scaling the preview line gets.
                if (bprint && !bPDF)
                {
                    if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
                    {
                        graphics.DrawLine(penCrossLine, 
                            (m_rtMovingCrossLine.Location.X * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width ), 
                            (m_rtMovingCrossLine.Location.Y * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height ), 
                            ((m_rtMovingCrossLine.Left + m_rtMovingCrossLine.Width) * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width ), 
                            ((m_rtMovingCrossLine.Top + m_rtMovingCrossLine.Height) * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height ) );
                    }
                    else
                    {
                        graphics.DrawLine(penCrossLine, 
                            (m_rtMovingCrossLine.Location.X / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width ), 
                            (m_rtMovingCrossLine.Location.Y / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height ), 
                            ((m_rtMovingCrossLine.Left + m_rtMovingCrossLine.Width) / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width ), 
                            ((m_rtMovingCrossLine.Top + m_rtMovingCrossLine.Height) / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height) );
                    }
                }
                else
                {
                    // On screen the line goes from the rectangle's location to its far corner,
                    // which is a straight vertical or horizontal line because one size is zero.
                    graphics.DrawLine(penCrossLine, m_rtMovingCrossLine.Location, new PointF(m_rtMovingCrossLine.Left + m_rtMovingCrossLine.Width, m_rtMovingCrossLine.Top + m_rtMovingCrossLine.Height));
                }
                penCrossLine.Dispose();
            }

        } // public override void Draw( ... )

        /// <summary>
        /// Returns true, sets the cursor and records the focused boundary when the mouse is over an
        /// inner line. A held left button freezes the current focus instead of testing again.
        /// </summary>
        public bool IsMouseOnCrossLine(System.Drawing.PointF ptMouse,ref Cursor cursor)
        {
            // While the left button is held, a line that already has focus keeps it, so dragging
            // fast does not lose the line.
            if (nFocusIdxX >= 0 && Control.MouseButtons == MouseButtons.Left)
            {
                cursor = Cursors.VSplit;
                return true;
            }

            if (nFocusIdxY >= 0 && Control.MouseButtons == MouseButtons.Left )
            {
                cursor = Cursors.HSplit;
                return true;
            }
            // A press that starts away from any line clears focus so ResizeTexture does nothing.
            if (Control.MouseButtons == MouseButtons.Left )
            {
                nFocusIdxX = -1;
                nFocusIdxY = -1;
                return false ;
            }
            // The last boundary is the block edge, not an inner line, so it cannot be grabbed; a
            // line is hit within 5 units.
            for (int idx = 0; idx < m_listWidth.Count - 1; idx++)
            {
                // Boundaries are stored relative to the block's left edge. With Left 100 and
                // boundary 50, mouse X 153 is 3 away and counts as a hit.
                if (Math.Abs(m_listWidth[idx] - (ptMouse.X - _Position.Left)) < 5 )
                {
                    cursor = Cursors.VSplit;
                    nFocusIdxX = idx;
                    return true;
                }
            }
            // Cleared before rows are tested, so a later row hit never leaves a stale column focus
            // behind.
            nFocusIdxX = -1;

            // Rows are tested only after no column line matched, so where lines cross the column
            // line wins.
            for (int idx = 0; idx < m_listHeight.Count - 1; idx++)
            {
                if (Math.Abs(m_listHeight[idx] - (ptMouse.Y - _Position.Top)) < 5)
                {
                    cursor = Cursors.HSplit;
                    nFocusIdxY = idx;
                    return true;
                }
            }
            nFocusIdxY = -1;

            // No hit leaves both focus indexes at -1, so a following ResizeTexture only records
            // the mouse point.
            return false;
        }

        /// <summary>
        /// Without bChangeSize only the preview line follows the mouse; with it the focused
        /// boundary is set to the mouse position and the grid is rebuilt.
        /// </summary>
        internal void ResizeTexture(System.Object sender,System.Drawing.PointF ptMouse, bool bChangeSize)
        {
            // A working copy, replaced by ptOldMouse when the move breaks a spacing rule.
            PointF ptNew = ptMouse;

            // With Left 0 and boundaries 40, 100 and 160, dragging boundary 1 to X 45 is refused
            // because 40 + 10 > 45, while X 60 is accepted.
            if (nFocusIdxX >= 0)
            {
                // The move is refused when it would come closer than MiniDistance to the block
                // edge or a neighbouring line; the last accepted point is used instead.
                if ((nFocusIdxX == 0 && _Position.X + MiniDistance > ptNew.X) || (nFocusIdxX == (m_listWidth.Count - 1) && _Position.Right - MiniDistance < ptNew.X) || (nFocusIdxX > 0 && (m_listWidth[nFocusIdxX - 1] + MiniDistance > ptNew.X - _Position.X)) || (nFocusIdxX < (m_listWidth.Count - 1) && (m_listWidth[nFocusIdxX + 1] - MiniDistance < ptNew.X - _Position.X)))
                {
                    // The line stays at the last accepted point, so a fast drag into a neighbour
                    // stops just short of it.
                    ptNew = ptOldMouse;
                }
                else
                {
                    ptOldMouse = ptNew;
                }
            }
            else if (nFocusIdxY >= 0 && ((nFocusIdxY == 0 && _Position.Y + MiniDistance > ptNew.Y) || (nFocusIdxY == m_listHeight.Count - 1 && _Position.Bottom - MiniDistance < ptNew.Y) || (nFocusIdxY > 0 && (m_listHeight[nFocusIdxY - 1]) + MiniDistance > ptNew.Y - _Position.Y) || (nFocusIdxY < m_listHeight.Count - 1 && (m_listHeight[nFocusIdxY + 1] - MiniDistance < ptNew.Y - _Position.Y))))
            {
                // Rows follow the same four limits as columns, measured from the block top.
                ptNew = ptOldMouse;
            }
            else
            {
                // With no focused line the point is simply recorded.
                ptOldMouse = ptNew;
            }

            try
            {

                // The preview branch moves only the drawn line and leaves the boundaries
                // untouched.
                if (!bChangeSize)
                {

                    if (nFocusIdxX >= 0)
                    {
                        // Screen pixels come from the view's unit conversion, or from the document
                        // zoom when system pixel units are used.
                        if (!ItiDocument.DisplaySystemPixelUnit)
                        {
                            rtResizingLine.Location = ((System.Windows.Forms.PictureBox)sender).PointToScreen(ItiObjectView.ConvertToPhysicPixel(new System.Drawing.PointF(ptNew.X, _Position.Top)));
                            rtResizingLine.Size = ItiObjectView.ConvertToPhysicPixel(new System.Drawing.SizeF(0, _Position.Height));
                        }
                        else
                        {
                            // With zoom 1.5, document X 100 becomes pixel 150 before it is mapped
                            // to screen coordinates.
                            rtResizingLine.Location = ((System.Windows.Forms.PictureBox)sender).PointToScreen(new System.Drawing.Point(System.Convert.ToInt32(ptNew.X * ItiApp.MainFrame.m_itiDoc.m_fZoom), System.Convert.ToInt32(_Position.Top * ItiApp.MainFrame.m_itiDoc.m_fZoom)));
                            rtResizingLine.Size = new System.Drawing.Size(0, System.Convert.ToInt32(_Position.Height * ItiApp.MainFrame.m_itiDoc.m_fZoom));
                        }


                        // Draw reads this document-unit copy, while rtResizingLine holds the
                        // screen-pixel version.
                        m_rtMovingCrossLine.Location = new PointF(ptNew.X, _Position.Top);
                        m_rtMovingCrossLine.Size = new SizeF(0, _Position.Height);
                    }
                    else if (nFocusIdxY >= 0)
                    {
                        if (!ItiDocument.DisplaySystemPixelUnit)
                        {
                            rtResizingLine.Location = ((System.Windows.Forms.PictureBox)sender).PointToScreen(ItiObjectView.ConvertToPhysicPixel(new System.Drawing.PointF(_Position.Left, ptNew.Y)));
                            rtResizingLine.Size = ItiObjectView.ConvertToPhysicPixel(new System.Drawing.SizeF(_Position.Width, 0));
                        }
                        else
                        {
                            rtResizingLine.Location = ((System.Windows.Forms.PictureBox)sender).PointToScreen(new System.Drawing.Point(System.Convert.ToInt32(_Position.Left * ItiApp.MainFrame.m_itiDoc.m_fZoom), System.Convert.ToInt32(ptNew.Y * ItiApp.MainFrame.m_itiDoc.m_fZoom)));
                            rtResizingLine.Size = new System.Drawing.Size (System.Convert.ToInt32(_Position.Width * ItiApp.MainFrame.m_itiDoc.m_fZoom), 0);
                        }


                        m_rtMovingCrossLine.Location = new PointF(_Position.Left, ptNew.Y);
                        m_rtMovingCrossLine.Size = new SizeF(_Position.Width, 0);
                    }

                    // Only the preview has moved at this point; the cells still use the old
                    // boundaries.
                    Invalidate();
                }
                else
                {
                    // -1 marks that no boundary changed. Real old values are at least 0 because
                    // boundaries are clamped below.
                    float fWidthChange = -1;
                    float fHeightChange = -1;
                    if (nFocusIdxX >= 0)
                    {
                        fWidthChange = m_listWidth[nFocusIdxX];
                        // The new boundary is clamped into the block. With Left 100 and Width 200,
                        // a mouse X of 350 gives 200.
                        m_listWidth[nFocusIdxX] = Math.Min(_Position.Width, Math.Max(0, ptNew.X - _Position.Left));
                    }

                    else if (nFocusIdxY >= 0)
                    {
                        fHeightChange = m_listHeight[nFocusIdxY];
                        m_listHeight[nFocusIdxY] = Math.Min(_Position.Height, Math.Max(0, ptNew.Y - _Position.Top));
                    }

                    // The screen preview is cleared once the change is committed.
                    rtResizingLine = new System.Drawing.Rectangle();

                    // In fit mode the change is carried to every later boundary, so the cells
                    // after it keep their sizes and the block grows or shrinks by the same amount.
                    if (m_bCellSizeFit)
                    {
                        // Boundaries 40, 100 and 160 with boundary 0 moved to 60 give a change of
                        // 20, so the later ones become 120 and 180.
                        if (fWidthChange != -1 && nFocusIdxX != -1)
                        {
                            fWidthChange = m_listWidth[nFocusIdxX] - fWidthChange;
                            for (Int32 idx = nFocusIdxX + 1; idx < m_listWidth.Count; idx++)
                            {
                                m_listWidth[idx] = m_listWidth[idx] + fWidthChange;
                            }
                        }
                        else if (fHeightChange != -1 && nFocusIdxY != -1)
                        {
                            fHeightChange = m_listHeight[nFocusIdxY] - fHeightChange;

                            for (Int32 idx = nFocusIdxY + 1; idx < m_listHeight.Count; idx++)
                            {
                                m_listHeight[idx] = m_listHeight[idx] + fHeightChange;
                            }
                        }
                        // In fit mode the block now measures exactly the last boundaries, 180 wide
                        // in the example above.
                        _Position = new RectangleF(_Position.Location, new SizeF(m_listWidth[m_listWidth.Count - 1], m_listHeight[m_listHeight.Count - 1]));
                    }

                    // Focus is cleared, so the next drag needs a fresh hit test.
                    nFocusIdxY = -1;
                    nFocusIdxX = -1;
                    // Sorting keeps boundaries increasing even if a line was dropped past another.
                    m_listWidth.Sort();
                    m_listHeight.Sort();

                    // Relays the cells from the new boundaries and, outside the sizing rules, sets
                    // the block size to the last boundaries.
                    UpdateCellRegion();

                    ((System.Windows.Forms.PictureBox)sender).Invalidate();
                }

            }
            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }         
            
        }

        /// <summary>
        /// Grows or trims the cell list to exactly columns times rows; new cells are plain rects
        /// and labels are reassigned afterwards.
        /// </summary>
        internal void RegulateItiRectCount()
        {            
            try
            {                
                // An empty region leaves the cell list as it is.
                if (Region.IsEmpty)
                {
                    return;
                }

                // Two shown columns and five rows need ten cells.
                int nTotalCount = m_listSelectOrder.Count * m_nNumRows;

                int idx = m_listLinkRect.Count;

                ItiRect itiRect = null;
                
                // Starts at the current count, so existing cells and their formatting are kept and
                // only the missing ones are added.
                for (; idx < nTotalCount; idx++)
                {
                    itiRect = new ItiRect(m_pDocument);
                    itiRect.m_nIndex = -1;
                    itiRect.m_bNotPrinted = false;
                    itiRect.m_nTransparent = 0;

                    m_listLinkRect.Add(itiRect);
                }

                // After the loop idx is the larger of the old count and the target, so it exceeds
                // the target only when cells must be trimmed from the end.
                if (idx > nTotalCount)
                {
                    m_listLinkRect.RemoveRange(nTotalCount, (idx - nTotalCount));
                }

                // Labels are reassigned, because added or trimmed cells change which row each
                // label belongs to.
                AssignCellLabel();
            }
            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }

        /// <summary>
        /// Forwards the notice to every grid cell in row-major order. The cell list must hold at
        /// least columns times rows entries, or indexing throws.
        /// </summary>
        public void BackgroundResized()
        {
            int nSelectCount = m_listSelectOrder.Count;
            int index;
            ItiRect itiRect;
            for (int nRow = 0; nRow < m_nNumRows; nRow++)
            {
                for (int idx = 0; idx < nSelectCount; idx++)
                {
                    index = nRow * nSelectCount + idx;
                    itiRect = m_listLinkRect[index];
                    itiRect.BackgroundResized();
                }
            }
        }

        /// <summary>
        /// Lays every cell out from the cumulative boundaries and sets the block size to the last
        /// boundaries. Nothing happens unless all list counts agree with columns and rows.
        /// </summary>
        internal void UpdateCellRegion()
        {
            if (_Position.IsEmpty)
            {
                return;
            }

            try
            {
                int index = 0;
                ItiRect itiRect;
                // Number of columns. The width list and each row of cells must have exactly this
                // many entries.
                int nSelectCount = m_listSelectOrder.Count;

                // The grid is only laid out when every list agrees: one rect per column per row,
                // one width boundary per column and one height boundary per row. Any mismatch
                // leaves the cells where they are.
                if (m_listLinkRect.Count != nSelectCount * m_nNumRows || m_listWidth.Count != nSelectCount || m_listHeight.Count != m_nNumRows)
                {
                    return;
                }

                float fInitWidth;

                for (int i = 0; i < nSelectCount; i++)
                {
                    // Widths are cumulative right edges, so a column's own width is the difference
                    // from the previous boundary; boundaries 50 and 120 give widths 50 and 70.
                    fInitWidth = (i == 0 ? m_listWidth[0] : m_listWidth[i] - m_listWidth[i - 1]);
                    // The horizontal gap is capped so half a column minus three units stays at
                    // least the gap, and never drops below one.
                    if (fInitWidth / 2 - 3 < m_nTextureHorizoDistance)
                    {
                        // The new gap is taken from the current rect width of the first-row cell
                        // for that column. A 40-wide cell gives max(1, 17) = 17.
                        m_nTextureHorizoDistance = Convert.ToInt32(Math.Max(1, (m_listLinkRect[i].Region.Width / 2 - 3)));
                    }
                }

                // The vertical gap is capped the same way using the average row height, the block
                // height divided by the row count.
                if (Region.Height / m_nNumRows / 2 - 3 < m_nTextureVerticDistance)
                {
                    // A 100-high block with 4 rows gives 100 / 4 / 2 - 3 = 9.5, which
                    // Convert.ToInt32 rounds to 10.
                    m_nTextureVerticDistance = Convert.ToInt32(Math.Max(1, (Region.Height / m_nNumRows / 2 - 3)));
                }

                // Outside fit mode, negative boundaries are raised to 0 before layout.
                if (!m_bCellSizeFit)
                {
                    for (int i = 0; i < nSelectCount; i++)
                    {
                        m_listWidth[i] = Math.Max(0, m_listWidth[i]);
                    }

                    for (int i = 0; i < m_nNumRows; i++)
                    {
                        m_listHeight[i] = Math.Max(0, m_listHeight[i]);
                    }
                }

                for (int row = 0; row < m_nNumRows; row++)
                {
                    for (int col = 0; col < nSelectCount; col++)
                    {
                        index = row * nSelectCount + col;
                        itiRect =  m_listLinkRect [index];
                        // Each cell spans from the previous cumulative boundary to its own,
                        // shifted by the block origin; width 120 after a boundary at 80 gives a
                        // cell at Left+80 that is 40 wide. Abs keeps the size positive if
                        // boundaries are out of order.
                        System.Drawing.RectangleF rtAlteration = new RectangleF(new PointF(((col == 0 ? 0 : m_listWidth[col - 1]) + Region.Left), ((row == 0 ? 0 : m_listHeight[row - 1]) + Region.Top)), new SizeF(Math.Abs(m_listWidth[col] - ((col == 0 ? 0 : m_listWidth[col - 1]))), Math.Abs(m_listHeight[row] - ((row == 0 ? 0 : m_listHeight[row - 1])))));
                        // Shrinks each cell by half the gap on every side, so two neighbouring
                        // cells are separated by a full horizontal or vertical gap.
                        rtAlteration.Inflate(-m_nTextureHorizoDistance / 2, -m_nTextureVerticDistance / 2);
                        // Halving the gap uses integer division, so a gap of 5 insets each side by
                        // 2 and neighbours end up 4 apart.
                        itiRect.Region = rtAlteration;
                        // Every cell is deselected on each layout, so the selection belongs to the
                        // block rather than to single cells.
                        itiRect.SetSelection = false;
                    }
                }

                if (nSelectCount > 0 && m_nNumRows > 0)
                {
                    // The block size follows the last width and height boundary, so the outer
                    // frame always matches the right and bottom cell edges.
                    _Position = new RectangleF(_Position.Location, new SizeF(m_listWidth[nSelectCount - 1], m_listHeight[m_nNumRows - 1]));
                }
            }

            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }

        /// <summary>
        /// Sizes the columns from the sheet's preferred column widths, scaled to fill the block
        /// width, then lays the grid out again.
        /// </summary>
        internal void ReSizeColumnsByPreferedSize()
        {
            if (_Position.IsEmpty)
            {
                return;
            }

            try
            {
                // Reads from the document's table sheet, not from the spread that BeginRow uses.
                FarPoint.Win.Spread.SheetView sheet = m_pDocument.m_itiTable.m_sheet;
                float nWidths = 0;
                m_listWidth.Clear();
                for (int idx = 0; idx < m_listSelectOrder.Count; idx++)
                {
                    // Builds cumulative preferred widths from the sheet, then scales them so the
                    // last boundary equals the block width; preferred widths 30 and 70 in a
                    // 200-wide block give boundaries 60 and 200.
                    m_listWidth.Add(Convert.ToSingle(sheet.GetPreferredColumnWidth(m_listSelectOrder[idx], false, false)));
                    nWidths += m_listWidth[idx];
                    m_listWidth[idx] = nWidths;
                }


                for (int idx = 0; idx < m_listSelectOrder.Count; idx++)
                {
                    // Multiplying by the block width over the total gives a last boundary equal to
                    // the width.
                    m_listWidth[idx] = m_listWidth[idx] * Region.Width / nWidths;
                }

                UpdateCellRegion();
            }
            catch (Exception exp)
            {
                // Auto sizing is switched off after a failure so it is not retried on every
                // resize.
                m_bCellSizeAuto = false;
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }

        /// <summary>
        /// RemoveRange throws when there are fewer cells than columns. The failure is then only
        /// logged and no rows are rebuilt.
        /// </summary>
        internal void EqualSecondsToFirstCell()
        {
            try
            {
                ItiRect itiRect = null;
                // Keeps only the first row of cells and rebuilds the other rows as clones of it
                // with empty text, so every row shares row 0's formatting.
                m_listLinkRect.RemoveRange(m_listSelectOrder.Count, (m_listLinkRect.Count - m_listSelectOrder.Count));
                for (int nRow = 1; nRow < m_nNumRows; nRow++)
                {
                    for (int i = 0; i < m_listSelectOrder.Count; i++)
                    {
                        // Each clone is reset to an empty, unindexed, printable cell, so only
                        // formatting carries over from row 0.
                        itiRect = m_listLinkRect[i].Clone();
                        itiRect.m_nIndex = -1;
                        itiRect.m_nTransparent = 0;
                        itiRect.m_bNotPrinted = false;
                        itiRect.TextFormat = "";
                        itiRect.InitTxtBound();
                        m_listLinkRect.Add(itiRect);
                    }
                }
                // The rebuilt cells get labels for their own positions, since a clone starts from
                // row 0's state.
                AssignCellLabel();
            }
            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }


        /// <summary>
        /// Reads the older text format: lines end in CR CR LF and each holds a
        /// &lt;tag&gt;value&lt;/tag&gt; pair. Returns false when the block is not complete enough
        /// to show.
        /// </summary>
        public override bool ParsingItiXML(string strItiRect)
        {
            // The working copy is consumed from the front, one line at a time.
            string strItor = strItiRect;
            string strHeadTemp, strBodyTemp;
            Int32 idx1, idx2;
            bool bNoBackColor = false;
            bool bNoBackInPrint = false;
            int nColInfoCount = 0;
            
            // Only the select list is cleared. Cells and widths are appended to whatever the lists
            // hold, which after the constructor is nothing.
            m_listSelectOrder.Clear();
                       
            try
            {
                // Remaining text of 7 characters or fewer is ignored, because it cannot hold a tag
                // and a value.
                while (strItor.Length > 7)
                {
                    // A final line without the separator runs to the end of the text.
                    idx2 = strItor.IndexOf(("\r\r\n"));
                    if (idx2 < 0)
                    {
                        idx2 = strItor.Length;
                    }
                    strBodyTemp = strItor.Substring(0, idx2);
                    // Removes the line and its three-character separator, limited to the remaining
                    // length.
                    strItor = strItor.Remove(0, Math.Min(strItor.Length, (idx2 + 3)));
                    // A line without a tag ends the whole parse, not just that line.
                    idx1 = strBodyTemp.IndexOf(("<"));
                    if (idx1 < 0)
                    {
                        break;
                    }
                    idx2 = strBodyTemp.IndexOf((">"), idx1);
                    if (idx2 < 0)
                    {
                        break;
                    }
                    strHeadTemp = strBodyTemp.Substring(idx1 + 1, (idx2 - idx1 - 1));
                    // The value starts after the opening tag. If the closing tag is not on the
                    // same line, the value runs on into the following text up to that closing tag.
                    idx1 = strBodyTemp.IndexOf(("<" + strHeadTemp + ">")) + strHeadTemp.Length + 2;
                    idx2 = strBodyTemp.IndexOf(("/" + strHeadTemp));


                    if (idx2 < 0)
                    {
                        // A tag never closed anywhere is skipped.
                        if (strItor.IndexOf(("</" + strHeadTemp)) <= -1)
                        {
                            continue;
                        }
                        // The remaining text is not advanced past the joined part, so those lines
                        // are read again on later passes. In this loop their tags only matter if
                        // they match one of the names below.
                        strBodyTemp = strBodyTemp.Substring(idx1, (strBodyTemp.Length - idx1)) + strItor.Substring(0, strItor.IndexOf(("</" + strHeadTemp)));
                    }
                    else
                    {
                        // For the line <m_nRows>5</m_nRows> the value starts at 9 and ends before
                        // the '<' at 10, giving "5".
                        strBodyTemp = strBodyTemp.Substring(idx1, (idx2 - idx1 - 1));
                    }

                    // Empty values leave the current settings unchanged.
                    if (strBodyTemp == "") 
                    {
                        continue;
                    }

                    Int32 nLeft, nTop, nWidth, nHeight;
                    Int32 nOrgComma, nNextComma;

                    switch (strHeadTemp)
                    {
                        // Four comma-separated integers: left, top, width and height.
                        case "m_curPos":
                            {
                                nOrgComma = strBodyTemp.IndexOf((","));
                                nNextComma = strBodyTemp.IndexOf((","), (nOrgComma + 1));
                                Int32 nNextNextComma;
                                nNextNextComma = strBodyTemp.IndexOf((","), (nNextComma + 1));

                                nLeft = Convert.ToInt32(strBodyTemp.Substring(0, nOrgComma));
                                nTop = Convert.ToInt32(strBodyTemp.Substring((nOrgComma + 1), nNextComma - nOrgComma - 1));
                                nWidth = Convert.ToInt32(strBodyTemp.Substring((nNextComma + 1), nNextNextComma - nNextComma - 1));
                                nHeight = Convert.ToInt32(strBodyTemp.Substring((nNextNextComma + 1), strBodyTemp.Length - nNextNextComma - 1));

                                // Negative sizes are made positive without moving the origin, so
                                // 10,20,-100,50 becomes a rectangle at 10,20 of size 100 by 50.
                                _Position = new System.Drawing.Rectangle (new Point (nLeft, nTop), new Size ( Math.Abs(nWidth), Math.Abs(nHeight)));

                                break;
                            }

                        case "m_bIsFix":
                            // Any nonzero value counts as true.
                            SetLockRegion = Convert.ToInt32(strBodyTemp) == 0 ? false : true;

                            break;
                        case "m_bTrans":
                            // Held in a local until the end, because the cells it applies to are
                            // created later in the text.
                            bNoBackColor =   (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            
                            break;
                        case "m_bCheckRatio":
                            // Also held until the end and then applied to every cell as the
                            // no-background-in-print flag.
                            bNoBackInPrint = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                         
                            break;
                        case "m_nRows":
                            m_nNumRows = Convert.ToInt32(strBodyTemp);
                            break;
                        case "m_bShowFrame":
                            m_bShowEdge = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "m_nFrameWidth":
                            m_nWeightTextureLine = Convert.ToInt32(strBodyTemp);
                            break;
                        case "m_nFrameColor":
                            // Three comma-separated integers: red, green and blue.
                            nOrgComma = strBodyTemp.IndexOf((","));
                            nNextComma = strBodyTemp.IndexOf((","), (nOrgComma + 1));

                            Int32 nRed, nGreen, nBlue;
                            nRed = Convert.ToInt32(strBodyTemp.Substring(0, nOrgComma));
                            nGreen = Convert.ToInt32(strBodyTemp.Substring((nOrgComma + 1), nNextComma - nOrgComma - 1));
                            nBlue = Convert.ToInt32(strBodyTemp.Substring((nNextComma + 1), strBodyTemp.Length - nNextComma - 1));

                            m_colorEdge = Color.FromArgb(255, nRed, nGreen, nBlue);
                            break;
                        case "m_fHorGap":
                            // Parsed as a float and rounded to even, so "4.5" gives 4 and "5.5"
                            // gives 6.
                            m_nTextureHorizoDistance = Convert.ToInt32(Convert.ToSingle(strBodyTemp));
                            break;
                        case "m_fVerGap":
                            m_nTextureVerticDistance = Convert.ToInt32(Convert.ToSingle(strBodyTemp));
                            break;
                        case "m_bAutoWidth":
                            // The auto sizing flag read here is what the later loading and layout
                            // use.
                            m_bCellSizeAuto = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "m_fCellHeight":
                            Int32 nHeightTemp;
                            nHeightTemp = Convert.ToInt32(Convert.ToSingle(strBodyTemp));
                            m_listHeight.Clear();
                            // The older format stores a single row height, so the boundaries are
                            // its multiples: 20 with three rows gives 20, 40, 60. This relies on
                            // m_nRows appearing before it.
                            for (Int32 idx = 0; idx < m_nNumRows; idx++)
                            {
                                m_listHeight.Add(nHeightTemp * (idx + 1));
                            }
                            break;
                        case "m_bMatchCellSize":
                            m_bCellSizeFit = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "nColInfoCount":
                            // Only checked for being at least 1 at the end.
                            nColInfoCount = Convert.ToInt32(strBodyTemp);
                            break;
                        case "DRAWBOOKCOLINFO":
                            // Column data adds one cell, one select entry and one width boundary
                            // per column it contains.
                            ParsingItiXMLColumnData(strBodyTemp);
                            break;

                    }
                }

                // Background and lock flags are read once but apply to every cell, so they are
                // pushed out after all cells exist.
                foreach (ItiRect itiRect in m_listLinkRect)
                {
                    itiRect.m_bNoBackColor = bNoBackColor;
                    itiRect.m_bNoBackInPrint = bNoBackInPrint;
                    itiRect.SetLockRegion = SetLockRegion;
                }
            }
            catch (Exception exp)
            {
                // A parse failure returns false right away, before flags are spread to cells or
                // the completeness check runs.
                ItiApp.WriteBJYLogFile(exp.ToString());
                return false;
            }

            // All of position, columns, cells and sizes are needed; any one missing makes the load
            // fail.
            if (_Position.IsEmpty || nColInfoCount < 1 || m_listSelectOrder.Count < 1 || m_listLinkRect.Count < 1 || m_listWidth.Count < 1 || m_listHeight.Count < 1)
            {
                return false;
            }
            
            // The parsed cells form row 0. The remaining rows are created as copies of it, so the
            // cell count matches columns times rows.
            EqualSecondsToFirstCell();
            // Layout succeeds only if the width list has one entry per column and the height list
            // one per row.
            UpdateCellRegion();
            
            // Going through the setter clamps the start row and fills the freshly built cells from
            // the sheet.
            BeginRow = 0;
            

            return true;
        }

        /// <summary>
        /// Uses the same line and tag splitting as ParsingItiXML, but builds one cell per column
        /// and fills it from the tags that follow.
        /// </summary>
        private void ParsingItiXMLColumnData(string strColumInfo)
        {
            string strItor = strColumInfo ;
            string strHeadTemp, strBodyTemp;
            Int32 idx1, idx2;
            try
            {
                ItiRect itiRect = null;
                // Reset for each new column, so an attach flag from one column never carries into
                // the next.
                bool bUsedCurrency = false;
               
                while (strItor.Length > 7)
                {

                    idx2 = strItor.IndexOf(("\r\r\n"));
                    if (idx2 < 0)
                    {
                        idx2 = strItor.Length;
                    }
                    strBodyTemp = strItor.Substring(0, idx2);
                    strItor = strItor.Remove(0, Math.Min(strItor.Length, (idx2 + 3)));
                    idx1 = strBodyTemp.IndexOf(("<"));
                    if (idx1 < 0)
                    {
                        break;
                    }
                    idx2 = strBodyTemp.IndexOf((">"), idx1);
                    if (idx2 < 0)
                    {
                        break;
                    }
                    strHeadTemp = strBodyTemp.Substring(idx1 + 1, (idx2 - idx1 - 1));
                    idx1 = strBodyTemp.IndexOf("<" + strHeadTemp + ">") + strHeadTemp.Length + 2;
                    idx2 = strBodyTemp.IndexOf("/" + strHeadTemp);

                    if ((idx2 < 0))
                    {
                        if (strItor.IndexOf("</" + strHeadTemp) <= -1)
                        {
                            continue;
                        }
                        strBodyTemp = strBodyTemp.Substring(idx1, (strBodyTemp.Length - idx1)) + strItor.Substring(0, strItor.IndexOf("</" + strHeadTemp));
                    }
                    else
                    {
                        strBodyTemp = strBodyTemp.Substring(idx1, (idx2 - idx1 - 1));
                    }

                    if (strBodyTemp == "")
                    {
                        continue;
                    }

                    // Each tag containing ColInfo starts a new column cell; the tags after it fill
                    // that cell until the next one.
                    if (strHeadTemp.IndexOf("ColInfo") != -1)
                    {
                        itiRect = new ItiRect(m_pDocument);
                        itiRect.m_nIndex = -1;
                        itiRect.m_nTransparent = 0;
                        itiRect.m_bNotPrinted = false;
                        itiRect.FontAutoSize = false;
                        strItor.Replace(("</" + strHeadTemp + ">"), "");
                        // The cell is added as soon as its opening tag appears, so columns end up
                        // in the same order as in the text.
                        m_listLinkRect.Add(itiRect);
                        bUsedCurrency = false;
                        continue;
                    }

                    // Tags that come before the first column tag have no cell to fill and are
                    // skipped.
                    if (itiRect == null)
                    {
                        continue;
                    }

                    switch (strHeadTemp)
                    {
                        case "nField":
                            // Each column adds its sheet index, in the same order as the cells are
                            // added.
                            m_listSelectOrder.Add(Convert.ToInt32(strBodyTemp));
                            break;
                        case "fCellWidth":
                            Int32 nWidth;
                            nWidth = Convert.ToInt32(Convert.ToSingle(strBodyTemp));
                            // Widths are stored as plain column widths and turned into cumulative
                            // boundaries here; 40 then 60 gives 40 and 100.
                            if (m_listWidth.Count < 1)
                            {
                                m_listWidth.Add(nWidth);
                            }
                            else
                            {
                                m_listWidth.Add(m_listWidth[m_listWidth.Count - 1] + nWidth);
                            }
                            // Only the cell's width is set here. Position and height come from the
                            // later layout.
                            itiRect.Region = new System.Drawing.RectangleF(itiRect.Region.Location, new SizeF(nWidth, itiRect.Region.Size.Height));
                            
                            break;
                        case "nHor":
                            // The stored integer is cast directly to the alignment enum.
                            itiRect.AlignTextHorizon = (ItiTextAlignment)(Convert.ToInt32(strBodyTemp));
                            break;
                        case "nVer":
                            itiRect.AlignTextVertical = (ItiTextAlignment)(Convert.ToInt32(strBodyTemp));
                            break;
                        case "nLine":
                            // Only the value 1 turns wrapping off; every other value leaves it on.
                            itiRect.NoWrap = (Convert.ToInt32(strBodyTemp) == 1);
                            break;
                        case "nLineDis":
                            itiRect.LineSpace = Convert.ToInt32(strBodyTemp);
                            break;
                        case "nCharDis":
                            itiRect.CharDistance = Convert.ToInt32(strBodyTemp);
                            break;
                        case "lfFaceName":
                            itiRect.fontName = strBodyTemp;
                            break;
                        case "lfHeight":
                            // The height is parsed as a float and rounded to the nearest whole
                            // font size.
                            itiRect.fontSize = Convert.ToInt32(Convert .ToSingle (strBodyTemp));
                            break;
                        case "lfItalic":
                            Int32 nItalic;
                            nItalic = Convert.ToInt32(strBodyTemp);
                            bool bItalic;
                            bItalic = (nItalic == 0 ? false : true);
                            // Each style flag is set or cleared on its own, so the other font
                            // styles are kept.
                            if (bItalic)
                            {
                                itiRect.fontStyle = itiRect.fontStyle | FontStyle.Italic;
                            }
                            else
                            {
                                itiRect.fontStyle = itiRect.fontStyle & (~FontStyle.Italic);
                            }

                            break;
                        case "lfUnderline":
                            Int32 nUnderline;
                            nUnderline = Convert.ToInt32(strBodyTemp);
                            bool bUnderline;
                            bUnderline = (nUnderline == 0 ? false : true);
                            if (bUnderline)
                            {
                                itiRect.fontStyle = itiRect.fontStyle | FontStyle.Underline;
                            }
                            else
                            {
                                itiRect.fontStyle = itiRect.fontStyle & ~FontStyle.Underline;
                            }
                            break;
                        case "lfWeight":
                            Int32 nWeight;
                            nWeight = Convert.ToInt32(strBodyTemp);
                            bool bWeight;
                            // Font weights above 400 are treated as bold.
                            bWeight = (nWeight > 400);
                            if (bWeight)
                            {
                                itiRect.fontStyle = itiRect.fontStyle | FontStyle.Bold;
                            }
                            else
                            {
                                itiRect.fontStyle = itiRect.fontStyle & ~FontStyle.Bold;
                            }

                            break;
                        case "bAuto":
                            itiRect.FontAutoSize = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "bVert":
                            itiRect.Vertical = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "cDigit":
                            itiRect.m_enumNumPoint = (ItiNumPoint)(Convert.ToInt32(strBodyTemp));
                            break;
                        case "nCutFormat":
                            itiRect.m_enumRound = (ItiRoundMethod)(Convert.ToInt32(strBodyTemp));
                            break;
                        case "bUseComma":
                            itiRect.m_bUseComma = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "bCurrencyAttach":
                            bUsedCurrency = (Convert.ToInt32(strBodyTemp) == 0 ? false : true);
                            break;
                        case "nCurecyIndex":
                            itiRect.m_enumCurrencyIdx = (ItiCurrencySign)(Convert.ToInt32(strBodyTemp));
                            // The currency sign is kept only when the attach flag came before it
                            // for the same column.
                            if (!bUsedCurrency)
                            {
                                itiRect.m_enumCurrencyIdx = ItiCurrencySign.None;
                            }
                            break;
                        case "nColor":
                            {
                                Int32 nOrgComma, nNextComma;
                                nOrgComma = strBodyTemp.IndexOf((","));
                                nNextComma = strBodyTemp.IndexOf((","), (nOrgComma + 1));

                                Int32 nRed, nGreen, nBlue;
                                nRed = Convert.ToInt32(strBodyTemp.Substring(0, nOrgComma));
                                nGreen = Convert.ToInt32(strBodyTemp.Substring((nOrgComma + 1), nNextComma - nOrgComma - 1));
                                nBlue = Convert.ToInt32(strBodyTemp.Substring((nNextComma + 1), strBodyTemp.Length - nNextComma - 1));

                                // The font colour is always fully opaque.
                                itiRect.fontColor = Color.FromArgb(255, nRed, nGreen, nBlue);
                                break;
                            }
                    }
                }

                // Strikeout is removed from every cell, including any that were present before
                // this parse.
                foreach (ItiRect rect in m_listLinkRect)
                {
                    rect.fontStyle = rect.fontStyle & (~FontStyle.Strikeout);
                }

                // Labels are needed so BeginRow can find each cell's formula address.
                AssignCellLabel();

            }
            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }

        [System.Runtime.Serialization.OnDeserializing()]
        private void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
        {
        }

        /// <summary>
        /// Restores links and transient state that the stream does not carry, so a loaded block
        /// behaves like a new one.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // The document reference comes from the running application and is then passed on to
            // every cell.
            if (ItiApp.IsProcessCommandLine)
            {
                m_pDocument = ItiApp.itiDoc;
            }
            else
            {
                m_pDocument = ItiApp.MainFrame.m_itiDoc;
            }

            // Cells share the block's document, so they resolve against the same document as the
            // block.
            foreach (ItiRect rect in m_listLinkRect)
            {
                rect.m_pDocument = m_pDocument;
            }

            // Sizing modes are not saved, so every loaded block starts with auto sizing on and fit
            // off.
            m_bCellSizeAuto = true;
            m_bCellSizeFit = false;
            // Cells saved without labels get them rebuilt so the formula sheet links work after
            // loading.
            if (m_listLinkRect.Count > 0 && (m_listLinkRect[0].m_TableCellLabel == null || m_listLinkRect[0].m_TableCellLabel == ""))
            {
                AssignCellLabel();
            }
            // NonSerialized integers come back as 0, which would mean the first line is grabbed,
            // so they are set back to -1.
            nFocusIdxX = -1;
            nFocusIdxY = -1;
            m_bIsMovingCrossLine = false;
        }

        [System.Runtime.Serialization.OnSerializing()]
        private void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
        }

        [System.Runtime.Serialization.OnSerialized()]
        private void OnSerialized(System.Runtime.Serialization.StreamingContext context)
        {
        }

        /// <summary>
        /// Sizes each column by the longest text in it, scaled to the block width, after refilling
        /// the text from the sheet.
        /// </summary>
        internal void ReSizeColumnsByText()
        {
            if (Region.IsEmpty)
            {
                return;
            }

            try
            {
                FarPoint.Win.Spread.SheetView sheet = m_pDocument.m_itiTable.m_sheet;
                // The cells are refilled first, so the widths measure current data.
                BeginRow = _nBeginRow;

                float nWidths;
                nWidths = 0;
                m_listWidth.Clear();
                ItiRect itiRect;
                int index = 0;

                // Reading m_listLinkRect assumes it holds columns times rows cells. A shortfall
                // throws and turns auto sizing off.
                for (int idx = 0; idx < m_listSelectOrder.Count; idx++)
                {
                    m_listWidth.Add(0);

                    for (int nRow = 0; nRow < m_nNumRows; nRow++)
                    {
                        index = nRow * m_listSelectOrder.Count + idx;
                        itiRect = m_listLinkRect[index];
                        
                        // Column width is taken from the longest text in that column, in
                        // characters, with at least 0.5 so an empty column keeps a sliver.
                        m_listWidth [idx ]= Math.Max(m_listWidth[idx], itiRect.Text.Length );
                    }

                    // Longest lengths 3, 0 and 7 give cumulative boundaries 3, 3.5 and 10.5.
                    nWidths = nWidths + Math.Max((float)0.5, m_listWidth[idx]);
                    m_listWidth[idx] = nWidths;
                }

                for (int idx = 0; idx < m_listSelectOrder.Count; idx++)
                {
                    // In a 210-wide block those boundaries become 60, 70 and 210.
                    m_listWidth[idx] = m_listWidth[idx] * _Position.Width / nWidths;
                }
                UpdateCellRegion();
            }
            catch (Exception exp)
            {
                // As in the preferred-size method, a failure turns auto sizing off.
                m_bCellSizeAuto = false;
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }


        /// <summary>
        /// Rebuilds the grid from scratch for the current rectangle: it fixes the cell count,
        /// spaces the rows evenly, sizes the columns, then lays out.
        /// </summary>
        internal void Initialize()
        {
            // The cell count is fixed first, so UpdateCellRegion's count check can pass.
            RegulateItiRectCount();

            m_listHeight.Clear();
            for (int i = 0; i < m_nNumRows; i++)
            {
                // Rows start evenly spaced: a 100-high block with 4 rows gives boundaries 25, 50,
                // 75, 100.
                m_listHeight.Add((i + 1) * _Position.Height / m_nNumRows);
            }
            if (m_bCellSizeAuto)
            {
                // The text-based path refills the cells from the sheet and ends with its own
                // layout.
                ReSizeColumnsByText();
            }
            else
            {
                m_listWidth.Clear();
                // A 300-wide block with three columns gives boundaries 100, 200 and 300.
                for (int i = 0; i < m_listSelectOrder.Count; i++)
                {
                    // Without auto sizing columns are evenly spaced across the block width.
                    m_listWidth.Add((i + 1) * _Position.Width / m_listSelectOrder.Count);
                }
                UpdateCellRegion();
            }

            // Refreshes the main window's objects after the rebuild.
            ItiApp.MainFrame.RefreshObjects(false);
        }

        /// <summary>
        /// Removes sheet columns nBegin to nBegin + nCount - 1 from the block and shifts later
        /// indexes down by nCount. Widths are adjusted so the remaining columns keep their sizes.
        /// </summary>
        internal void RemoveColumns(int nBegin, int nCount)
        {
            try
            {
                List<int> listRemoveOrder = new List<int>();
                float nLastWidth;

                int idx;
                for (idx = 0; idx < m_listSelectOrder.Count; idx++)
                {
                    // Tests the sheet index stored in the select list against the removed range.
                    if (nBegin <= m_listSelectOrder[idx] && m_listSelectOrder[idx] < nBegin + nCount)
                    {
                        listRemoveOrder.Add(idx);

                        for (int idx1 = idx + 1; idx1 < m_listSelectOrder.Count; idx1++)
                        {
                            // Removing a column pulls every later boundary left by its width, so
                            // the remaining columns keep their sizes.
                            m_listWidth[idx1] = m_listWidth[idx1] - (idx == 0 ? m_listWidth[idx] : m_listWidth[idx] - m_listWidth[idx - 1]);
                        }
                        // The removed column keeps no width, so the next one's width is still
                        // measured from the boundary before it.
                        m_listWidth[idx] = (idx == 0 ? 0 : m_listWidth[idx - 1]);
                    }
                    else if (m_listSelectOrder[idx] >= nBegin + nCount)
                    {
                        // Removing 2 columns starting at 3 turns index 7 into 5.
                        m_listSelectOrder[idx] = m_listSelectOrder[idx] - nCount;
                    }
                }


                // The field list is shifted with the same rule as the select list.
                for (idx = 0; idx < m_listFieldOrder.Count; idx++)
                {

                    if (m_listFieldOrder[idx] >= nBegin + nCount)
                    {
                        m_listFieldOrder[idx] = m_listFieldOrder[idx] - nCount;
                    }

                }

                // Field indexes were shifted first, so the removed indexes are the only ones left
                // in the range being deleted.
                for (int idx2 = 0; idx2 < nCount; idx2++)
                {
                    for (int idx1 = 0; idx1 < m_listFieldOrder.Count; idx1++)
                    {
                        if (m_listFieldOrder[idx1] == nBegin + idx2)
                        {
                            // Remove deletes the first matching value, which is the only one left
                            // after the shift.
                            m_listFieldOrder.Remove(nBegin + idx2);
                            break;
                        }
                    }
                }

                // Removes from the highest index down so earlier removals do not move the later
                // indexes.
                for (int i = listRemoveOrder.Count - 1; i >= 0; i--)
                {
                    m_listSelectOrder.RemoveAt(listRemoveOrder[i]);
                    m_listWidth.RemoveAt(listRemoveOrder[i]);
                    // Index i in the cell list is a row-0 cell. The other rows are rebuilt from
                    // row 0 afterwards.
                    m_listLinkRect.RemoveAt(listRemoveOrder[i]);
                }

                // A block with no columns left is taken off the document.
                if (m_listSelectOrder.Count < 1)
                {
                    // The block removes itself from the document and returns without laying out
                    // again.
                    m_pDocument.m_listObjects.Remove(this);
                    return;
                }

                // The last remaining boundary is now the total width of the kept columns.
                nLastWidth = m_listWidth[m_listWidth.Count - 1];
                // Auto sizing stretches the remaining columns back to the block width; fit mode
                // instead shrinks the block to the columns.
                if (m_bCellSizeAuto)
                {
                    float fTransform;
                    // A 300-wide block whose kept columns reach 200 gets a factor of 1.5.
                    fTransform = _Position.Width / nLastWidth;

                    for (int idx1 = 0; idx1 < m_listWidth.Count; idx1++)
                    {
                        m_listWidth[idx1] = m_listWidth[idx1] * fTransform;
                    }
                }
                else if (m_bCellSizeFit)
                {
                    // Fit mode keeps the column sizes and narrows the block to match them.
                    _Position = new RectangleF (_Position.Location, new SizeF(nLastWidth, _Position.Height));
                }
                
                // The order matters: rows are rebuilt from row 0, the count is fixed to columns
                // times rows, and only then can the layout pass its count check.
                EqualSecondsToFirstCell();
                RegulateItiRectCount();
                UpdateCellRegion();
            }
            catch (Exception exp)
            {
                ItiApp.WriteBJYLogFile(exp.ToString());
            }
        }

        /// <summary>
        /// Names every cell "t" followed by its column header and a 1-based row number. Returns
        /// false when there are no columns or no sheet to read headers from.
        /// </summary>
        internal bool AssignCellLabel()
        {
            ItiRect itiRect = null;
            int nWide = m_listSelectOrder.Count;
            if (nWide == 0)
            {
                return false;
            }

            // Both spread sources are checked, matching the one the sheet is read from below.
            if (!ItiApp.IsProcessCommandLine && ItiApp.MainFrame.GetSpread().Sheets.Count < 1)
            {
                return false;
            }

            if (ItiApp.IsProcessCommandLine && ItiApp.fpSpread.Sheets.Count < 1)
            {
                return false;
            }

            // Headers are read from the first sheet of the spread in use.
            FarPoint.Win.Spread.SheetView objSheet =  ! ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.GetSpread().Sheets[0] :  ItiApp.fpSpread.Sheets[0];
            int col = -1, row = -1;
            string strCellName = "";

            for (int idx = 0; idx < m_listLinkRect.Count; idx++)
            {
                // Cells are walked row by row, so the column is the remainder and the row number,
                // starting at 1, is the quotient.
                col = idx % nWide;
                // With 3 columns, cell 7 is column 1 of row 3.
                row = idx / nWide + 1;
                itiRect = m_listLinkRect[idx];
                // A column past the sheet's end has no header name.
                strCellName = "";
                try
                {
                    if (m_listSelectOrder[col] < objSheet.ColumnCount)
                    {
                        // The label comes from the header text, or the column label when the
                        // header is empty, followed by the row number, such as "tPrice2".
                        strCellName = (string)objSheet.ColumnHeader.Cells.Get(0, m_listSelectOrder[col]).Value;
                        if (strCellName == null)
                        {
                            strCellName = objSheet.Columns[m_listSelectOrder[col]].Label;
                        }
                    }

                    // A column past the sheet's end gets a label with no name, such as "t3".
                    itiRect.m_TableCellLabel = "t" + strCellName + row;
                }
                catch
                {
                    // A failed lookup leaves an empty label. BeginRow then uses an empty address
                    // for that cell's formula lookup.
                    itiRect.m_TableCellLabel = "";
                }
            }
            // True means the walk ran, even if some cells ended up with empty labels.
            return true;
        }
        #endregion
    }

}
