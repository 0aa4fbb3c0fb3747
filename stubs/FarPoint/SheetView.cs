// Stand-in for FarPoint Spread for Windows Forms, which cannot be had here: the sheet model.
// Only the members that Alvelio calls, written from its callers: cells with values, text,
// cell types and formulas, A1 labels, the active cell, selections, rows added and removed, and the
// CellChanged event.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
	public delegate void SheetViewEventHandler(object sender, SheetViewEventArgs e);

	public class SheetViewEventArgs : EventArgs
	{
		public SheetViewEventArgs(int row, int column, int rowCount, int columnCount)
		{
			Row = row;
			Column = column;
			RowCount = rowCount;
			ColumnCount = columnCount;
		}

		public int Row { get; private set; }
		public int Column { get; private set; }
		public int RowCount { get; private set; }
		public int ColumnCount { get; private set; }
	}

	/// <summary>A sheet of cells; saved inside documents with its cells and cell types.</summary>
	[Serializable]
	public class SheetView : IDisposable
	{
		private int m_nRowCount;
		private int m_nColumnCount;
		private int m_nActiveRow;
		private int m_nActiveColumn;
		private readonly CellStore m_cells = new CellStore();
		private readonly CellStore m_header = new CellStore();
		private readonly Dictionary<int, string> m_columnLabels = new Dictionary<int, string>();
		[NonSerialized] private FpSpread m_spread;
		[NonSerialized] private List<Rectangle> m_selections;
		/// <summary>True while no formula was ever set, so that filling a big table recalculates nothing; false again after loading.</summary>
		[NonSerialized] private bool m_bNoFormula = true;
		[field: NonSerialized] public event SheetViewEventHandler CellChanged;

		public bool ShowRowSelector { get; set; }

		public FpSpread FpSpread
		{
			get { return m_spread; }
			internal set { m_spread = value; }
		}

		public int RowCount
		{
			get { return m_nRowCount; }
			set { m_nRowCount = Math.Max(0, value); m_cells.Trim(m_nRowCount, m_nColumnCount); Repaint(); }
		}

		public int ColumnCount
		{
			get { return m_nColumnCount; }
			set { m_nColumnCount = Math.Max(0, value); m_cells.Trim(m_nRowCount, m_nColumnCount); Repaint(); }
		}

		public Rows Rows { get { return new Rows(this); } }
		public Columns Columns { get { return new Columns(this); } }
		public Cells Cells { get { return new Cells(this, false); } }
		public ColumnHeader ColumnHeader { get { return new ColumnHeader(this); } }

		public int ActiveRowIndex
		{
			get { return m_nActiveRow; }
			set { SetActiveCell(value, m_nActiveColumn, false); }
		}

		public int ActiveColumnIndex
		{
			get { return m_nActiveColumn; }
		}

		public Cell ActiveCell
		{
			get { return new Cell(this, false, m_nActiveRow, m_nActiveColumn); }
		}

		public void SetActiveCell(int row, int column, bool clearSelection)
		{
			bool bChanged = row != m_nActiveRow || column != m_nActiveColumn;
			m_nActiveRow = row;
			m_nActiveColumn = column;
			if (clearSelection)
				ClearSelection();
			if (m_spread != null)
				m_spread.OnActiveCellChanged(this, bChanged);
		}

		/// <summary>Adds a cell range to the selection; -1 in a count or index means whole rows or columns.</summary>
		public void AddSelection(int row, int column, int rowCount, int columnCount)
		{
			Selections.Add(new Rectangle(column, row, columnCount, rowCount));
			Repaint();
		}

		public void ClearSelection()
		{
			Selections.Clear();
			Repaint();
		}

		internal List<Rectangle> Selections
		{
			get { return m_selections ?? (m_selections = new List<Rectangle>()); }
		}

		internal bool IsSelected(int row, int column)
		{
			foreach (Rectangle rt in Selections)
			{
				bool bRow = rt.Y < 0 || (row >= rt.Y && (rt.Height < 0 || row < rt.Y + rt.Height));
				bool bColumn = rt.X < 0 || (column >= rt.X && (rt.Width < 0 || column < rt.X + rt.Width));
				if (bRow && bColumn)
					return true;
			}
			return false;
		}

		public object GetValue(int row, int column)
		{
			CellData data = m_cells.Find(row, column);
			return data == null ? null : data.Value;
		}

		public void SetValue(int row, int column, object value)
		{
			CellData data = m_cells.Get(row, column);
			data.Formula = null;
			data.Value = value;
			Changed(row, column);
		}

		/// <summary>Inserts count empty rows before row.</summary>
		public void AddRows(int row, int count)
		{
			m_cells.ShiftRows(row, count);
			m_nRowCount += count;
			Repaint();
		}

		/// <summary>Removes count rows from row on; the rows below move up.</summary>
		public void RemoveRows(int row, int count)
		{
			m_cells.ShiftRows(row + count, -count);
			m_nRowCount = Math.Max(0, m_nRowCount - count);
			Repaint();
		}

		/// <summary>
		/// The text is Convert.ToString of the stored value, and the cell type plays no part,
		/// unlike Spread, whose GetText gives the text as the cell's type formats it.
		/// </summary>
		public string GetText(int row, int column)
		{
			object value = GetValue(row, column);
			return value == null ? "" : Convert.ToString(value);
		}

		public void SetText(int row, int column, string text)
		{
			SetValue(row, column, text);
		}

		/// <summary>Sets a formula of numbers, + - * /, parentheses and A1 references; an empty one clears it.</summary>
		public void SetFormula(int row, int column, string formula)
		{
			CellData data = m_cells.Get(row, column);
			if (string.IsNullOrEmpty(formula))
			{
				data.Formula = null;
				return;
			}
			data.Formula = formula;
			m_bNoFormula = false;
			data.Value = Formula.Evaluate(formula, GetValue);
			Changed(row, column);
		}

		public BaseCellType GetCellType(int row, int column)
		{
			CellData data = m_cells.Find(row, column);
			return data == null ? null : data.CellType;
		}

		internal void SetCellType(int row, int column, BaseCellType cellType)
		{
			m_cells.Get(row, column).CellType = cellType;
			Repaint();
		}

		internal object GetHeaderValue(int column)
		{
			CellData data = m_header.Find(0, column);
			return data == null ? null : data.Value;
		}

		internal void SetHeaderValue(int column, object value)
		{
			m_header.Get(0, column).Value = value;
			Repaint();
		}

		internal string GetColumnLabel(int column)
		{
			string strLabel;
			return m_columnLabels.TryGetValue(column, out strLabel) ? strLabel : CellStore.ColumnName(column);
		}

		internal void SetColumnLabel(int column, string label)
		{
			m_columnLabels[column] = label;
			Repaint();
		}

		/// <summary>The width of the widest text in the column.</summary>
		public float GetPreferredColumnWidth(int column, bool ignoreHeaders, bool ignoreSpans)
		{
			// ignoreSpans is never read in this stub, which keeps no spans, while in Spread it
			// decides whether spanned cells count toward the width.
			Font font = m_spread != null ? m_spread.Font : Control.DefaultFont;
			float fWidth = 0;
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				for (int r = 0; r < m_nRowCount; r++)
					fWidth = Math.Max(fWidth, g.MeasureString(GetText(r, column), font).Width);
				if (!ignoreHeaders)
					fWidth = Math.Max(fWidth, g.MeasureString(Convert.ToString(GetHeaderValue(column) ?? GetColumnLabel(column)), font).Width);
			}
			return fWidth;
		}

		/// <summary>Raises CellChanged for the cell, then recalculates and raises it for every formula that depends on it.</summary>
		private void Changed(int row, int column)
		{
			if (CellChanged != null)
				CellChanged(this, new SheetViewEventArgs(row, column, 1, 1));
			if (!m_bNoFormula)
				foreach (long key in m_cells.Recalculate(row, column))
				{
					if (CellChanged != null)
						CellChanged(this, new SheetViewEventArgs(CellStore.RowOf(key), CellStore.ColumnOf(key), 1, 1));
				}
			Repaint();
		}

		private void Repaint()
		{
			if (m_spread != null)
				m_spread.Invalidate();
		}

		public void Dispose()
		{
			if (m_spread != null)
				m_spread.Sheets.Remove(this);
			m_cells.Clear();
			m_header.Clear();
		}
	}

	public class Rows
	{
		private readonly SheetView m_sheet;
		internal Rows(SheetView sheet) { m_sheet = sheet; }
		public int Count { get { return m_sheet.RowCount; } }
	}

	public class Column
	{
		private readonly SheetView m_sheet;
		private readonly int m_nIndex;
		internal Column(SheetView sheet, int index) { m_sheet = sheet; m_nIndex = index; }

		public string Label
		{
			get { return m_sheet.GetColumnLabel(m_nIndex); }
			set { m_sheet.SetColumnLabel(m_nIndex, value); }
		}
	}

	public class Columns
	{
		private readonly SheetView m_sheet;
		internal Columns(SheetView sheet) { m_sheet = sheet; }
		public Column Get(int index) { return new Column(m_sheet, index); }
		public Column this[int index] { get { return Get(index); } }
	}

	public class ColumnHeader
	{
		private readonly SheetView m_sheet;
		internal ColumnHeader(SheetView sheet) { m_sheet = sheet; }
		public Cells Cells { get { return new Cells(m_sheet, true); } }
	}

	public class Cells
	{
		private readonly SheetView m_sheet;
		private readonly bool m_bHeader;
		internal Cells(SheetView sheet, bool header) { m_sheet = sheet; m_bHeader = header; }

		public Cell Get(int row, int column) { return new Cell(m_sheet, m_bHeader, row, column); }
		public Cell this[int row, int column] { get { return Get(row, column); } }

		/// <summary>A cell by its A1 label, such as "B3" or "SG12"; null when the text is no such label.</summary>
		public Cell this[string label]
		{
			get
			{
				int nRow, nColumn;
				if (!CellStore.ParseLabel(label, out nRow, out nColumn))
					return null;
				return Get(nRow, nColumn);
			}
		}
	}

	public class Cell
	{
		private readonly SheetView m_sheet;
		private readonly bool m_bHeader;
		private readonly int m_nRow;
		private readonly int m_nColumn;

		internal Cell(SheetView sheet, bool header, int row, int column)
		{
			m_sheet = sheet;
			m_bHeader = header;
			m_nRow = row;
			m_nColumn = column;
		}

		public object Value
		{
			get { return m_bHeader ? m_sheet.GetHeaderValue(m_nColumn) : m_sheet.GetValue(m_nRow, m_nColumn); }
			set
			{
				if (m_bHeader)
					m_sheet.SetHeaderValue(m_nColumn, value);
				else
					m_sheet.SetValue(m_nRow, m_nColumn, value);
			}
		}

		public string Text
		{
			get { object value = Value; return value == null ? "" : Convert.ToString(value); }
			set { Value = value; }
		}

		public BaseCellType CellType
		{
			get { return m_sheet.GetCellType(m_nRow, m_nColumn); }
			set { m_sheet.SetCellType(m_nRow, m_nColumn, value); }
		}
	}
}
