// Stand-in for FarPoint Spread for Windows Forms, which cannot be had here: the cell data model
// behind a sheet (values, formulas, cell types by A1 address) and its formula evaluator.
using System;
using System.Collections.Generic;
using System.Globalization;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread.Model
{
	[Serializable]
	public class CellData
	{
		public object Value;
		public string Formula;
		public BaseCellType CellType;
	}

	[Serializable]
	public class CellStore
	{
		private readonly Dictionary<long, CellData> m_cells = new Dictionary<long, CellData>();

		public static long Key(int row, int column) { return ((long)row << 20) | (uint)column; }
		public static int RowOf(long key) { return (int)(key >> 20); }
		public static int ColumnOf(long key) { return (int)(key & 0xFFFFF); }

		public CellData Find(int row, int column)
		{
			CellData data;
			return m_cells.TryGetValue(Key(row, column), out data) ? data : null;
		}

		public CellData Get(int row, int column)
		{
			if (row < 0 || column < 0)
				throw new ArgumentOutOfRangeException(row < 0 ? "row" : "column");
			CellData data = Find(row, column);
			if (data == null)
				m_cells[Key(row, column)] = data = new CellData();
			return data;
		}

		public void Clear() { m_cells.Clear(); }

		/// <summary>Moves the rows from row on by delta rows; with a negative delta the -delta rows above row are dropped.</summary>
		public void ShiftRows(int row, int delta)
		{
			List<KeyValuePair<long, CellData>> listCells = new List<KeyValuePair<long, CellData>>(m_cells);
			m_cells.Clear();
			foreach (KeyValuePair<long, CellData> pair in listCells)
			{
				int nRow = RowOf(pair.Key);
				if (nRow >= row)
					m_cells[Key(nRow + delta, ColumnOf(pair.Key))] = pair.Value;
				else if (nRow < row + delta)
					m_cells[pair.Key] = pair.Value;
			}
		}

		/// <summary>Drops the cells outside the given size.</summary>
		public void Trim(int rowCount, int columnCount)
		{
			List<long> listOut = new List<long>();
			foreach (long key in m_cells.Keys)
				if (RowOf(key) >= rowCount || ColumnOf(key) >= columnCount)
					listOut.Add(key);
			foreach (long key in listOut)
				m_cells.Remove(key);
		}

		/// <summary>Recalculates every formula that depends on the cell, directly or through others, each after
		/// the cells it reads; returns their keys in that order.</summary>
		public List<long> Recalculate(int row, int column)
		{
			HashSet<long> setAffected = new HashSet<long>();
			Queue<long> queue = new Queue<long>();
			queue.Enqueue(Key(row, column));
			while (queue.Count > 0)
			{
				long changed = queue.Dequeue();
				foreach (KeyValuePair<long, CellData> pair in m_cells)
					if (pair.Value.Formula != null && !setAffected.Contains(pair.Key) && Formula.References(pair.Value.Formula).Contains(changed))
					{
						setAffected.Add(pair.Key);
						queue.Enqueue(pair.Key);
					}
			}
			List<long> listDone = new List<long>();
			HashSet<long> setBusy = new HashSet<long>();
			foreach (long key in setAffected)
				Evaluate(key, setAffected, setBusy, listDone);
			return listDone;
		}

		private void Evaluate(long key, HashSet<long> setAffected, HashSet<long> setBusy, List<long> listDone)
		{
			if (listDone.Contains(key) || setBusy.Contains(key))
				return;
			setBusy.Add(key);
			CellData data = m_cells[key];
			foreach (long reference in Formula.References(data.Formula))
				if (setAffected.Contains(reference))
					Evaluate(reference, setAffected, setBusy, listDone);
			data.Value = Formula.Evaluate(data.Formula, delegate(int r, int c) { CellData d = Find(r, c); return d == null ? null : d.Value; });
			listDone.Add(key);
		}

		/// <summary>0 is "A", 25 "Z", 26 "AA", 500 "SG".</summary>
		public static string ColumnName(int column)
		{
			string strName = "";
			for (column++; column > 0; column = (column - 1) / 26)
				strName = (char)('A' + (column - 1) % 26) + strName;
			return strName;
		}

		/// <summary>"B3" is row 2, column 1; letters then a row number from 1.</summary>
		public static bool ParseLabel(string label, out int row, out int column)
		{
			row = column = -1;
			if (label == null)
				return false;
			int i = 0, nColumn = 0;
			while (i < label.Length && label[i] >= 'A' && label[i] <= 'Z' && i < 4)
				nColumn = nColumn * 26 + (label[i++] - 'A' + 1);
			int nRow;
			if (i == 0 || i == label.Length || !int.TryParse(label.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out nRow) || nRow < 1)
				return false;
			row = nRow - 1;
			column = nColumn - 1;
			return true;
		}
	}

	/// <summary>Formulas of numbers, + - * /, parentheses and A1 references, such as "SG3+SG4*(B2-1)".</summary>
	public static class Formula
	{
		public static List<long> References(string formula)
		{
			List<long> list = new List<long>();
			string text = formula.ToUpperInvariant();
			for (int i = 0; i < text.Length; )
			{
				if (char.IsLetter(text[i]))
				{
					int nStart = i;
					while (i < text.Length && char.IsLetterOrDigit(text[i])) i++;
					int nRow, nColumn;
					if (CellStore.ParseLabel(text.Substring(nStart, i - nStart), out nRow, out nColumn))
						list.Add(CellStore.Key(nRow, nColumn));
				}
				else
					i++;
			}
			return list;
		}

		/// <summary>The value as a double, or an error text: "#DIV/0!", "#VALUE!", "#NAME?".</summary>
		public static object Evaluate(string formula, Func<int, int, object> getValue)
		{
			try
			{
				// The form is checked before any value is read.
				Parser check = new Parser(formula.ToUpperInvariant(), null);
				check.Expression();
				if (check.Position < check.Text.Length)
					return "#NAME?";
				return new Parser(check.Text, getValue).Expression();
			}
			catch (DivideByZeroException) { return "#DIV/0!"; }
			catch (InvalidCastException) { return "#VALUE!"; }
			catch (FormatException) { return "#NAME?"; }
		}

		private class Parser
		{
			public readonly string Text;
			public int Position;
			private readonly Func<int, int, object> m_getValue;

			public Parser(string text, Func<int, int, object> getValue) { Text = text; m_getValue = getValue; }

			private char Peek()
			{
				while (Position < Text.Length && char.IsWhiteSpace(Text[Position])) Position++;
				return Position < Text.Length ? Text[Position] : '\0';
			}

			public double Expression()
			{
				double dValue = Term();
				for (char op = Peek(); op == '+' || op == '-'; op = Peek())
				{
					Position++;
					dValue = op == '+' ? dValue + Term() : dValue - Term();
				}
				return dValue;
			}

			private double Term()
			{
				double dValue = Factor();
				for (char op = Peek(); op == '*' || op == '/'; op = Peek())
				{
					Position++;
					double dRight = Factor();
					if (op == '/' && dRight == 0 && m_getValue != null)
						throw new DivideByZeroException();
					dValue = op == '*' ? dValue * dRight : dValue / dRight;
				}
				return dValue;
			}

			private double Factor()
			{
				char c = Peek();
				if (c == '+' || c == '-')
				{
					Position++;
					return c == '-' ? -Factor() : Factor();
				}
				if (c == '(')
				{
					Position++;
					double dValue = Expression();
					if (Peek() != ')')
						throw new FormatException();
					Position++;
					return dValue;
				}
				int nStart = Position;
				if (char.IsDigit(c) || c == '.')
				{
					while (Position < Text.Length && (char.IsDigit(Text[Position]) || Text[Position] == '.')) Position++;
					return double.Parse(Text.Substring(nStart, Position - nStart), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
				}
				while (Position < Text.Length && char.IsLetterOrDigit(Text[Position])) Position++;
				int nRow, nColumn;
				// A function call such as SUM(A1), a range such as A1:A3 or an absolute reference
				// such as $A$1 makes the formula give "#NAME?" in this stub, unlike Spread, which
				// evaluates its built-in functions, ranges and absolute references.
				if (!CellStore.ParseLabel(Text.Substring(nStart, Position - nStart), out nRow, out nColumn))
					throw new FormatException();
				return m_getValue == null ? 0 : ToNumber(m_getValue(nRow, nColumn));
			}

			private static double ToNumber(object value)
			{
				if (value == null)
					return 0;
				if (value is bool)
					return (bool)value ? 1 : 0;
				string strValue = value as string;
				if (strValue == null)
					return Convert.ToDouble(value, CultureInfo.InvariantCulture);
				if (strValue.Trim().Length == 0)
					return 0;
				if (strValue.StartsWith("#"))
					throw strValue == "#DIV/0!" ? (Exception)new DivideByZeroException() : new InvalidCastException();
				double dValue;
				if (!double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
					throw new InvalidCastException();
				return dValue;
			}
		}
	}
}
