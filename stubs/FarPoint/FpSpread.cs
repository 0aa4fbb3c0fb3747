// Stand-in for FarPoint Spread for Windows Forms (GrapeCity's spreadsheet control), which cannot
// be had here. A small working replacement written from Alvelio's calls: the control draws its
// active sheet as a grid, a click makes a cell active and toggles a check cell, a double-click or
// typing edits the cell in its cell type's editor, keys bound with SetEditAction reach an Action
// while a cell is edited, and Change tells of the user's changes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
	public enum TabStripPolicy { AsNeeded, Always, Never }
	public enum SplitBoxPolicy { AsNeeded, Always, Never }
	public enum VerticalPosition { Top, Center, Bottom, Nearest }
	public enum HorizontalPosition { Left, Center, Right, Nearest }

	/// <summary>An action that a key performs while a cell is edited; the sender is a SpreadView.</summary>
	public abstract class Action
	{
		public abstract void PerformAction(object sender);
	}

	public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);

	/// <summary>The cell whose value the user changed.</summary>
	public class ChangeEventArgs : EventArgs
	{
		public ChangeEventArgs(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public int Row { get; private set; }
		public int Column { get; private set; }
	}

	/// <summary>The view of a spread handed to actions.</summary>
	public class SpreadView
	{
		private readonly FpSpread m_spread;

		public SpreadView(FpSpread spread) { m_spread = spread; }

		public SheetViewCollection Sheets { get { return m_spread.Sheets; } }

		public void StopCellEditing() { m_spread.StopCellEditing(); }
	}

	public class SheetViewCollection
	{
		private readonly FpSpread m_spread;
		private readonly List<SheetView> m_list = new List<SheetView>();

		internal SheetViewCollection(FpSpread spread) { m_spread = spread; }

		public int Count { get { return m_list.Count; } }
		public SheetView this[int index] { get { return m_list[index]; } }

		public void Add(SheetView sheet)
		{
			m_list.Add(sheet);
			sheet.FpSpread = m_spread;
			m_spread.SheetsChanged();
		}

		public void Remove(SheetView sheet)
		{
			if (m_list.Remove(sheet))
				sheet.FpSpread = null;
			m_spread.SheetsChanged();
		}

		public void Clear()
		{
			foreach (SheetView sheet in m_list)
				sheet.FpSpread = null;
			m_list.Clear();
			m_spread.SheetsChanged();
		}
	}

	public class FpSpread : ScrollableControl
	{
		private const int RowHeaderWidth = 40;
		/// <summary>
		/// Every column is drawn 64 pixels wide and every row Font.Height + 6 pixels high in this
		/// stub, unlike Spread, which lays out each column by its own Width and each row by its own
		/// Height.
		/// </summary>
		private const int ColumnWidth = 64;
		private readonly SheetViewCollection m_sheets;
		private readonly Dictionary<Keys, Action> m_editActions = new Dictionary<Keys, Action>();
		private readonly GeneralCellType m_defaultCellType = new GeneralCellType();
		private Control m_editor;
		private int m_nEditRow, m_nEditColumn;
		private bool m_bStopping;

		public FpSpread()
		{
			m_sheets = new SheetViewCollection(this);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			AutoScroll = true;
		}

		public SheetViewCollection Sheets { get { return m_sheets; } }

		/// <summary>
		/// ActiveSheet is always the first sheet and has no setter in this stub, unlike Spread,
		/// where setting ActiveSheet or ActiveSheetIndex chooses which sheet is shown and edited.
		/// </summary>
		public SheetView ActiveSheet { get { return m_sheets.Count > 0 ? m_sheets[0] : null; } }

		/// <summary>
		/// These three policies are only stored in this stub, which draws no sheet tab strip and no
		/// split boxes, unlike Spread, which shows them according to the policy.
		/// </summary>
		public TabStripPolicy TabStripPolicy { get; set; }
		public SplitBoxPolicy ColumnSplitBoxPolicy { get; set; }
		public SplitBoxPolicy RowSplitBoxPolicy { get; set; }

		/// <summary>Raised when the active cell of the active sheet moves to another cell.</summary>
		public event EventHandler ActiveCellChanged;

		/// <summary>Raised when the user changes a cell: an edit ends or a check cell is clicked.</summary>
		public event ChangeEventHandler Change;

		/// <summary>Binds a key to an action while a cell is edited.</summary>
		public void SetEditAction(Keys keyData, Action action)
		{
			m_editActions[keyData] = action;
		}

		private int RowHeight { get { return Font.Height + 6; } }

		internal void SheetsChanged()
		{
			CancelCellEditing();
			UpdateScrollSize();
			Invalidate();
		}

		internal void OnActiveCellChanged(SheetView sheet, bool changed)
		{
			if (sheet != ActiveSheet)
				return;
			Invalidate();
			if (changed && ActiveCellChanged != null)
				ActiveCellChanged(this, EventArgs.Empty);
		}

		private void UpdateScrollSize()
		{
			SheetView sheet = ActiveSheet;
			if (sheet == null)
			{
				AutoScrollMinSize = Size.Empty;
				return;
			}
			int nWidth = RowHeaderWidth;
			for (int c = 0; c < sheet.ColumnCount; c++)
				nWidth += ColumnWidth;
			AutoScrollMinSize = new Size(nWidth, RowHeight * (sheet.RowCount + 1));
		}

		/// <summary>The cell's bounds in client coordinates.</summary>
		private Rectangle CellBounds(int row, int column)
		{
			SheetView sheet = ActiveSheet;
			int x = RowHeaderWidth + AutoScrollPosition.X;
			for (int c = 0; c < column; c++)
				x += ColumnWidth;
			return new Rectangle(x, RowHeight * (row + 1) + AutoScrollPosition.Y, ColumnWidth, RowHeight);
		}

		private bool HitTest(Point pt, out int row, out int column)
		{
			row = column = -1;
			SheetView sheet = ActiveSheet;
			if (sheet == null || pt.X < RowHeaderWidth || pt.Y < RowHeight)
				return false;
			row = (pt.Y - RowHeight - AutoScrollPosition.Y) / RowHeight;
			int x = RowHeaderWidth + AutoScrollPosition.X;
			for (int c = 0; c < sheet.ColumnCount; c++)
			{
				x += ColumnWidth;
				if (pt.X < x)
				{
					column = c;
					break;
				}
			}
			return row < sheet.RowCount && column >= 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			SheetView sheet = ActiveSheet;
			if (sheet == null)
				return;
			UpdateScrollSize();
			Graphics g = e.Graphics;
			int nRowHeight = RowHeight;
			int nFirstRow = Math.Max(0, -AutoScrollPosition.Y / nRowHeight);
			int nLastRow = Math.Min(sheet.RowCount - 1, nFirstRow + ClientSize.Height / nRowHeight + 1);
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.Character };
			using (Pen penGrid = new Pen(Color.LightGray))
			using (Brush brushText = new SolidBrush(ForeColor))
			using (Brush brushSelect = new SolidBrush(Color.FromArgb(210, 225, 245)))
			{
				for (int r = nFirstRow; r <= nLastRow; r++)
				{
					for (int c = 0; c < sheet.ColumnCount; c++)
					{
						Rectangle rt = CellBounds(r, c);
						if (rt.Right < RowHeaderWidth || rt.Left > ClientSize.Width)
							continue;
						if (sheet.IsSelected(r, c) || (sheet.ShowRowSelector && r == sheet.ActiveRowIndex))
							g.FillRectangle(brushSelect, rt);
						g.DrawRectangle(penGrid, rt);
						if (sheet.GetCellType(r, c) is CheckBoxCellType)
						{
							int nSize = Math.Min(13, rt.Height - 4);
							ControlPaint.DrawCheckBox(g, rt.Left + (rt.Width - nSize) / 2, rt.Top + (rt.Height - nSize) / 2, nSize, nSize,
								sheet.GetValue(r, c) is bool && (bool)sheet.GetValue(r, c) ? ButtonState.Checked : ButtonState.Normal);
						}
						else
							g.DrawString(sheet.GetText(r, c).Replace("\r\n", " "), Font, brushText, Rectangle.Inflate(rt, -2, 0), format);
					}
				}
				if (sheet.ActiveRowIndex >= 0 && sheet.ActiveColumnIndex >= 0 && sheet.ActiveColumnIndex < sheet.ColumnCount && sheet.ActiveRowIndex < sheet.RowCount)
				{
					Rectangle rtActive = CellBounds(sheet.ActiveRowIndex, sheet.ActiveColumnIndex);
					rtActive.Width--;
					rtActive.Height--;
					using (Pen penActive = new Pen(Color.Black, 2))
						g.DrawRectangle(penActive, rtActive);
				}
				// Headers stay in place: column headers scroll only sideways, row numbers only up and down.
				for (int c = 0; c < sheet.ColumnCount; c++)
				{
					Rectangle rt = CellBounds(0, c);
					rt.Y = 0;
					if (rt.Right < RowHeaderWidth || rt.Left > ClientSize.Width)
						continue;
					g.FillRectangle(SystemBrushes.Control, rt);
					g.DrawRectangle(SystemPens.ControlDark, rt);
					object header = sheet.ColumnHeader.Cells[0, c].Value;
					string strHeader = header != null ? Convert.ToString(header) : sheet.Columns[c].Label;
					g.DrawString(strHeader, Font, SystemBrushes.ControlText, rt, new StringFormat(format) { Alignment = StringAlignment.Center });
				}
				for (int r = nFirstRow; r <= nLastRow; r++)
				{
					Rectangle rt = CellBounds(r, 0);
					rt.X = 0;
					rt.Width = RowHeaderWidth;
					g.FillRectangle(SystemBrushes.Control, rt);
					g.DrawRectangle(SystemPens.ControlDark, rt);
					g.DrawString((r + 1).ToString(), Font, SystemBrushes.ControlText, rt, new StringFormat(format) { Alignment = StringAlignment.Center });
				}
				g.FillRectangle(SystemBrushes.Control, 0, 0, RowHeaderWidth, nRowHeight);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			int nRow, nColumn;
			if (e.Button != MouseButtons.Left || !HitTest(e.Location, out nRow, out nColumn))
				return;
			StopCellEditing();
			SheetView sheet = ActiveSheet;
			sheet.SetActiveCell(nRow, nColumn, true);
			if (sheet.GetCellType(nRow, nColumn) is CheckBoxCellType)
			{
				object value = sheet.GetValue(nRow, nColumn);
				sheet.SetValue(nRow, nColumn, !(value is bool && (bool)value));
				OnChange(nRow, nColumn);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			int nRow, nColumn;
			if (HitTest(e.Location, out nRow, out nColumn))
				StartCellEditing(nRow, nColumn, null);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			SheetView sheet = ActiveSheet;
			if (sheet == null || m_editor != null)
				return;
			int nRow = sheet.ActiveRowIndex, nColumn = sheet.ActiveColumnIndex;
			switch (e.KeyCode)
			{
				case Keys.Up: nRow = Math.Max(0, nRow - 1); break;
				case Keys.Down: nRow = Math.Min(sheet.RowCount - 1, nRow + 1); break;
				case Keys.Left: nColumn = Math.Max(0, nColumn - 1); break;
				case Keys.Right: nColumn = Math.Min(sheet.ColumnCount - 1, nColumn + 1); break;
				case Keys.F2: StartCellEditing(nRow, nColumn, null); return;
				default: return;
			}
			sheet.SetActiveCell(nRow, nColumn, true);
			ShowActiveCell(VerticalPosition.Nearest, HorizontalPosition.Nearest);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			SheetView sheet = ActiveSheet;
			if (sheet != null && m_editor == null && !char.IsControl(e.KeyChar))
			{
				StartCellEditing(sheet.ActiveRowIndex, sheet.ActiveColumnIndex, e.KeyChar.ToString());
				e.Handled = true;
			}
		}

		private void StartCellEditing(int row, int column, string text)
		{
			SheetView sheet = ActiveSheet;
			if (sheet == null || row < 0 || column < 0 || row >= sheet.RowCount || column >= sheet.ColumnCount)
				return;
			StopCellEditing();
			BaseCellType cellType = sheet.GetCellType(row, column) ?? m_defaultCellType;
			Control editor = cellType.GetEditorControl(Appearance.Normal, 1f);
			if (editor == null)
				return;
			sheet.SetActiveCell(row, column, false);
			m_nEditRow = row;
			m_nEditColumn = column;
			m_editor = editor;
			editor.Bounds = CellBounds(row, column);
			editor.Text = text ?? sheet.GetText(row, column);
			if (!Controls.Contains(editor))
			{
				editor.KeyDown -= Editor_KeyDown;
				editor.KeyDown += Editor_KeyDown;
				editor.Leave -= Editor_Leave;
				editor.Leave += Editor_Leave;
				Controls.Add(editor);
			}
			editor.Visible = true;
			editor.Focus();
			TextBoxBase textBox = editor as TextBoxBase;
			if (textBox != null)
				textBox.SelectionStart = textBox.TextLength;
		}

		/// <summary>Ends editing and writes the editor's text into the cell.</summary>
		public void StopCellEditing()
		{
			if (m_editor == null || m_bStopping)
				return;
			string strText = m_editor.Text;
			CloseEditor();
			SheetView sheet = ActiveSheet;
			if (sheet != null)
			{
				sheet.SetText(m_nEditRow, m_nEditColumn, strText);
				OnChange(m_nEditRow, m_nEditColumn);
			}
		}

		private void OnChange(int row, int column)
		{
			if (Change != null)
				Change(this, new ChangeEventArgs(row, column));
		}

		private void CancelCellEditing()
		{
			if (m_editor != null && !m_bStopping)
				CloseEditor();
		}

		private void CloseEditor()
		{
			m_bStopping = true;
			Control editor = m_editor;
			m_editor = null;
			Controls.Remove(editor);
			m_bStopping = false;
			if (Visible)
				Focus();
			Invalidate();
		}

		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			Action action;
			if (m_editActions.TryGetValue(e.KeyData, out action))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				action.PerformAction(new SpreadView(this));
			}
			else if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				CancelCellEditing();
			}
			else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				StopCellEditing();
			}
		}

		private void Editor_Leave(object sender, EventArgs e)
		{
			StopCellEditing();
		}

		/// <summary>Scrolls so that the active cell is seen.</summary>
		public void ShowActiveCell(VerticalPosition vertical, HorizontalPosition horizontal)
		{
			SheetView sheet = ActiveSheet;
			if (sheet == null || sheet.ActiveRowIndex < 0 || sheet.ActiveColumnIndex < 0)
				return;
			UpdateScrollSize();
			Rectangle rt = CellBounds(sheet.ActiveRowIndex, sheet.ActiveColumnIndex);
			rt.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
			int x = -AutoScrollPosition.X, y = -AutoScrollPosition.Y;
			// Only Center is told apart in this stub: Top, Bottom and Nearest all put an
			// out-of-view row just under the column header, and Left, Right and Nearest all put an
			// out-of-view column just right of the row header. Spread instead places the cell at
			// the top, bottom, left or right edge when asked.
			if (vertical == VerticalPosition.Center)
				y = rt.Top - ClientSize.Height / 2;
			else if (rt.Top - RowHeight < y || rt.Bottom > y + ClientSize.Height)
				y = rt.Top - RowHeight;
			if (horizontal == HorizontalPosition.Center)
				x = rt.Left - ClientSize.Width / 2;
			else if (rt.Left - RowHeaderWidth < x || rt.Right > x + ClientSize.Width)
				x = rt.Left - RowHeaderWidth;
			AutoScrollPosition = new Point(Math.Max(0, x), Math.Max(0, y));
			Invalidate();
		}
	}
}
