/*
 * Drives cell editing as a user would. An F2 key press starts editing the active cell, and the
 * custom Enter and stop actions then run on a SpreadView that wraps the same control. A
 * CustomCellType gets an edit control parented to the spread, and a check cell gets none.
 */
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Xunit;

namespace Alvelio.Tests
{
	public class TableCellTests
	{
		/// <summary>
		/// Builds a 2 by 2 sheet in a new spread, so rows and columns 0 and 1 are the only valid
		/// indices.
		/// </summary>
		private static FpSpread MakeSpread(out SheetView sheet)
		{
			FpSpread spread = new FpSpread();
			sheet = new SheetView();
			sheet.RowCount = 2;
			sheet.ColumnCount = 2;
			spread.Sheets.Add(sheet);
			return spread;
		}

		/// <summary>F2 on the table pane edits the active cell, as a user starts editing.</summary>
		internal static void PressF2(FpSpread spread)
		{
			// OnKeyDown is protected on Control, so it is reached by reflection. The key goes
			// through the spread's own key handling.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(spread, new object[] { new KeyEventArgs(Keys.F2) });
		}

		[Fact]
		public void EnterWhileEditingACustomCellBreaksTheLineAtTheCaret()
		{
			SheetView sheet;
			FpSpread spread = MakeSpread(out sheet);
			CustomCellType cellType = new CustomCellType();
			sheet.Cells[1, 1].CellType = cellType;
			sheet.SetText(1, 1, "abcdef");
			sheet.SetActiveCell(1, 1, false);
			PressF2(spread);
			Assert.Same(spread, cellType.editControl.Parent);
			// The caret sits after "abc", and the action inserts CR LF there, so the caret ends at
			// 3 + 2 = 5.
			cellType.editControl.SelectionStart = 3;

			new ItiSpreadCellAction().PerformAction(new SpreadView(spread));

			Assert.Equal("abc\r\ndef", cellType.editControl.Text);
			Assert.Equal(5, cellType.editControl.SelectionStart);

			new ItiSpreadCellEditingStopAction().PerformAction(new SpreadView(spread));
			Assert.Null(cellType.editControl.Parent);
			Assert.Equal("abc\r\ndef", sheet.GetText(1, 1));
		}

		[Fact]
		public void ACheckCellGivesNoEditor()
		{
			SheetView sheet;
			FpSpread spread = MakeSpread(out sheet);
			sheet.Cells[0, 0].CellType = new CustomCheckCellType();
			sheet.SetActiveCell(0, 0, false);

			PressF2(spread);

			Assert.Empty(spread.Controls);
		}
	}
}
