/*
 * Opens CSV, .xlsx and record-form .sid files into the table pane through MainFrame.OpenTable. It
 * checks the sheet the document's table view builds: column 0 holds CustomCheckCellType cells set
 * to true, the data cells are CustomCellType, and the labels start at A on column 1. Later tests
 * place field rects and table links on the canvas and check that they take values from the active
 * or checked rows and copy them into the formula sheet. Every test runs inside WithFrame, which
 * shows a fresh frame and always closes and disposes it.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using Alvelio.Objects;
using FarPoint.Win.Spread;
using Xunit;

namespace Alvelio.Tests
{
	/// <summary>Job 10: tables opened into the table pane, the check column, field rects and table links.</summary>
	public class TableTests
	{
		/// <summary>
		/// Writes into the shared work folder, so a second call with the same name overwrites the
		/// first file. bBom chooses whether the UTF-8 text starts with a byte order mark.
		/// </summary>
		private static string WriteFile(string strName, string strText, bool bBom)
		{
			string strPath = Path.Combine(ItiApp.WorkPath, strName);
			File.WriteAllText(strPath, strText, new UTF8Encoding(bBom));
			return strPath;
		}

		/// <summary>
		/// The finally block clears the modified flag before Close and disposes the frame even when
		/// an assertion inside action throws.
		/// </summary>
		private static void WithFrame(Action<MainFrame> action)
		{
			TestSetup.Init();
			MainFrame frame = new MainFrame();
			try
			{
				frame.Show();
				action(frame);
			}
			finally
			{
				frame.m_itiDoc.m_bIsModified = false;
				frame.Close();
				frame.Dispose();
			}
		}

		/// <summary>A table of price and quantity numbers with a name column between them.</summary>
		private static SheetView OpenPrices(MainFrame frame)
		{
			// Three rows and no header. After the check column, sheet column 1 holds the prices,
			// column 2 the names and column 3 the quantities.
			Assert.True(frame.OpenTable(WriteFile("prices.csv", "120,りんご,3\r\n800,みかん,1\r\n450,ぶどう,2\r\n", false)));
			return frame.GetSpread().Sheets[0];
		}

		[Fact]
		public void ACsvWithAHeaderAndAQuotedCommaLoadsIntoTheSheetWithTheCheckColumn()
		{
			WithFrame(delegate(MainFrame frame)
			{
				// Quoted fields keep an embedded comma, a doubled quote becomes one quote, and a
				// CR LF inside quotes stays in the cell. The text has four line breaks but only
				// three records.
				string strPath = WriteFile("names.csv", "名前,住所\r\n山田,\"東京都,港区\"\r\n\"言う \"\"はい\"\"\",\"二行\r\n目\"\r\n", false);

				Assert.True(frame.OpenTable(strPath));

				SheetView sheet = frame.m_itiDoc.m_itiTable.m_sheet;
				Assert.Equal(1, frame.GetSpread().Sheets.Count);
				Assert.Same(sheet, frame.GetSpread().Sheets[0]);
				// Three records give three rows. Two fields plus the check column give three
				// columns.
				Assert.Equal(3, sheet.RowCount);
				Assert.Equal(3, sheet.ColumnCount);
				for (int r = 0; r < 3; r++)
				{
					Assert.IsType<CustomCheckCellType>(sheet.GetCellType(r, 0));
					Assert.Equal(true, sheet.GetValue(r, 0));
					Assert.IsType<CustomCellType>(sheet.GetCellType(r, 1));
				}
				// Labels start at A on column 1 because column 0 holds the check boxes.
				Assert.Equal("A", sheet.Columns[1].Label);
				Assert.Equal("B", sheet.Columns[2].Label);
				Assert.Equal("東京都,港区", sheet.GetText(1, 2));
				Assert.Equal("言う \"はい\"", sheet.GetText(2, 1));
				Assert.Equal("二行\r\n目", sheet.GetText(2, 2));

				// 見出しにすると 1 行目が列の見出しに移る
				frame.m_itiDoc.m_itiTable.SetHeader(true);
				Assert.True(frame.m_itiDoc.m_itiTable.m_bSetHeader);
				// Moving the first row into the column header takes one row away (3 becomes 2),
				// and the old row 1 becomes row 0.
				Assert.Equal(2, sheet.RowCount);
				Assert.Equal("名前", sheet.ColumnHeader.Cells[0, 1].Value);
				Assert.Equal("住所", sheet.ColumnHeader.Cells[0, 2].Value);
				Assert.Equal("山田", sheet.GetText(0, 1));
				Assert.IsType<CustomCheckCellType>(sheet.GetCellType(1, 0));

				// 見出しの文書で開き直した表も 1 行目が見出しになる
				Assert.True(frame.OpenTable(strPath));
				// The sheet is read from the spread again after reopening instead of reusing the
				// earlier reference.
				sheet = frame.GetSpread().Sheets[0];
				Assert.Equal(2, sheet.RowCount);
				Assert.Equal("名前", sheet.ColumnHeader.Cells[0, 1].Value);

				// MakeDataTable is called directly on an empty CSV and returns false.
				Assert.False(frame.m_itiDoc.m_itiTable.MakeDataTable(WriteFile("empty.csv", "", false), 0, false));
			});
		}

		[Fact]
		public void AnXlsxMadeHereLoadsItsCells()
		{
			WithFrame(delegate(MainFrame frame)
			{
				// MakeBook writes the package parts itself, so no stored workbook file is needed.
				string strPath = MakeBook();
				Assert.True(frame.OpenTable(strPath));

				SheetView sheet = frame.GetSpread().Sheets[0];
				Assert.Same(frame.m_itiDoc.m_itiTable.m_sheet, sheet);
				// Two worksheet rows of two cells each, plus the check column, give 2 by 3. The
				// first row stays a data row.
				Assert.Equal(2, sheet.RowCount);
				Assert.Equal(3, sheet.ColumnCount);
				Assert.Equal("品名", sheet.GetText(0, 1));
				Assert.Equal("りんご", sheet.GetText(1, 1));
				// B2 has no t attribute, so under SpreadsheetML it is a number, and the value is
				// compared as a double.
				Assert.Equal(120.0, Convert.ToDouble(sheet.GetValue(1, 2)));
				Assert.IsType<CustomCheckCellType>(sheet.GetCellType(1, 0));
				Assert.IsType<CustomCellType>(sheet.GetCellType(1, 2));
			});
		}

		/// <summary>An .xlsx of two rows made here: 品名/単価 and りんご/120.</summary>
		internal static string MakeBook()
		{
			// The folder is removed first so parts left by an earlier run cannot end up in the
			// archive.
			string strDir = Path.Combine(ItiApp.WorkPath, "book");
			if (Directory.Exists(strDir))
				Directory.Delete(strDir, true);
			// Namespaces of the SpreadsheetML main part and of relationships, as Office Open XML
			// defines them.
			string strNs = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
			string strRel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
			// Five parts are written: content types, the package relationship to the workbook, the
			// workbook listing one sheet, its relationship to the worksheet, and the worksheet.
			// The strings are inline, so no shared-strings part is written.
			WriteBookPart(strDir, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
			WriteBookPart(strDir, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + strRel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
			WriteBookPart(strDir, "xl/workbook.xml", "<workbook xmlns=\"" + strNs + "\" xmlns:r=\"" + strRel + "\"><sheets><sheet name=\"表\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
			WriteBookPart(strDir, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + strRel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
			WriteBookPart(strDir, "xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + strNs + "\"><sheetData>"
				+ "<row r=\"1\"><c r=\"A1\" t=\"inlineStr\"><is><t>品名</t></is></c><c r=\"B1\" t=\"inlineStr\"><is><t>単価</t></is></c></row>"
				+ "<row r=\"2\"><c r=\"A2\" t=\"inlineStr\"><is><t>りんご</t></is></c><c r=\"B2\"><v>120</v></c></row>"
				+ "</sheetData></worksheet>");
			string strPath = Path.Combine(ItiApp.WorkPath, "book.xlsx");
			// ZipFile.CreateFromDirectory throws when the target file exists, so an old book.xlsx
			// is deleted first.
			if (File.Exists(strPath))
				File.Delete(strPath);
			// Entry names are relative to strDir, so [Content_Types].xml sits at the root of the
			// archive.
			ZipFile.CreateFromDirectory(strDir, strPath);
			return strPath;
		}

		private static void WriteBookPart(string strDir, string strName, string strXml)
		{
			// Part names use forward slashes. They are mapped to the platform separator, and
			// parent folders such as xl/_rels are created before writing.
			string strPath = Path.Combine(strDir, strName.Replace('/', Path.DirectorySeparatorChar));
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			File.WriteAllText(strPath, strXml, new UTF8Encoding(false));
		}

		[Fact]
		public void ASidInRecordFormLoadsThroughTheConverterWithItsHeaderAndChecks()
		{
			WithFrame(delegate(MainFrame frame)
			{
				// Record form with tags separated by CR CR LF. Each Row begins with the check
				// state, 1 or 0, followed by the fields, and a quoted field keeps its comma. The
				// file is written with a byte order mark.
				string strPath = WriteFile("goods.sid", "<m_pTable>\r\r\n<m_bSetSeperator>1</m_bSetSeperator>\r\r\n<Header>品名,単価</Header>\r\r\n"
					+ "<Row>1,りんご,120</Row>\r\r\n<Row>0,\"みかん,箱\",800</Row>\r\r\n</m_pTable>\r\r\n", true);

				Assert.True(frame.OpenTable(strPath));

				ItiTableView itiTable = frame.m_itiDoc.m_itiTable;
				SheetView sheet = frame.GetSpread().Sheets[0];
				Assert.Equal(1, frame.GetSpread().Sheets.Count);
				Assert.Same(itiTable.m_sheet, sheet);
				// The Header tag turns the header setting on, and the m_bSetSeperator tag sets
				// that flag.
				Assert.True(itiTable.m_bSetHeader);
				Assert.True(itiTable.m_bSetSeperator);
				Assert.Equal(2, sheet.RowCount);
				Assert.Equal(3, sheet.ColumnCount);
				Assert.Equal("単価", sheet.ColumnHeader.Cells[0, 2].Value);
				// The first Row field is the check state: 1 gives true and 0 gives false.
				Assert.Equal(true, sheet.GetValue(0, 0));
				Assert.Equal(false, sheet.GetValue(1, 0));
				Assert.Equal("みかん,箱", sheet.GetText(1, 1));
				Assert.Equal("800", sheet.GetText(1, 2));

				// 記録の形でないファイルは変換できない
				Assert.False(new ItiDocument().OpenJalrelin3File(WriteFile("binary.sid", "\u0001\u0002", false)));
			});
		}

		[Fact]
		public void AFieldRectShowsTheActiveRowAndFollowsIt()
		{
			WithFrame(delegate(MainFrame frame)
			{
				SheetView sheet = OpenPrices(frame);
				// TableFieldIndex 2 points at sheet column 2, the names column of OpenPrices.
				ItiRect itiRect = new ItiRect(frame.m_itiDoc);
				itiRect.Region = new RectangleF(10, 10, 100, 20);
				itiRect.TableFieldIndex = 2;
				frame.m_itiDoc.m_listObjects.Add(itiRect);

				// The text comes from column 2 even though column 1 is the active column; only the
				// active row is followed.
				sheet.SetActiveCell(1, 1, true);
				Assert.Equal(1, itiRect.TableRowIndex);
				Assert.Equal("みかん", itiRect.Text);

				sheet.SetActiveCell(2, 1, true);
				Assert.Equal("ぶどう", itiRect.Text);
			});
		}

		[Fact]
		public void ATableLinkShowsOneRectPerSelectedColumnAndCheckedRow()
		{
			WithFrame(delegate(MainFrame frame)
			{
				SheetView sheet = OpenPrices(frame);
				// Unchecking row 1 leaves rows 0 and 2 for the link.
				sheet.SetValue(1, 0, false);
				ItiTableLink itiLink = new ItiTableLink(frame.m_itiDoc);
				// The list is cleared before the two columns are added, so only they are used:
				// column 3 (quantity) first, then column 1 (price).
				itiLink.m_listSelectOrder.Clear();
				itiLink.m_listSelectOrder.AddRange(new int[] { 3, 1 });
				// Two rows times two selected columns give four rects, filled row by row.
				itiLink.m_nNumRows = 2;
				itiLink.Region = new RectangleF(10, 10, 200, 40);
				itiLink.Initialize();
				frame.m_itiDoc.m_listObjects.Add(itiLink);

				// 行 0 と、チェックを外した行 1 を飛ばして行 2
				Assert.Equal(4, itiLink.m_listLinkRect.Count);
				// A label is t, then a letter for the sheet column (column 1 is A, column 3 is C),
				// then the link row counted from 1. Rect 0 is column 3 in link row 1, and rect 3
				// is column 1 in link row 2.
				Assert.Equal("tC1", itiLink.m_listLinkRect[0].m_TableCellLabel);
				Assert.Equal("tA2", itiLink.m_listLinkRect[3].m_TableCellLabel);
				// A label maps to a formula sheet cell: the letter gives the column counting A as
				// 0, and the number minus one gives the row. So tC1 is (0, 2) and tA2 is (1, 0).
				Assert.Equal("3", frame.fpSheetForFormula.GetText(0, 2));
				Assert.Equal("450", frame.fpSheetForFormula.GetText(1, 0));
				Assert.Equal("3", itiLink.m_listLinkRect[0].Text);
				Assert.Equal("120", itiLink.m_listLinkRect[1].Text);
				Assert.Equal("2", itiLink.m_listLinkRect[2].Text);
				Assert.Equal("450", itiLink.m_listLinkRect[3].Text);

				// 表の画面で行 2 のセルを書き換えると、その行を出している表リンクの枠も変わる
				sheet.SetActiveCell(2, 1, true);
				// The edit goes through F2 and StopCellEditing, so the new value arrives by the
				// spread's own editing path.
				TableCellTests.PressF2(frame.GetSpread());
				((CustomCellType)sheet.GetCellType(2, 1)).editControl.Text = "500";
				frame.GetSpread().StopCellEditing();
				Assert.Equal("500", sheet.GetText(2, 1));
				// After the edit, the asserts read the new value from formula cell (0, 0) and from
				// rect 1, the price slots of link row 1.
				Assert.Equal("500", frame.fpSheetForFormula.GetText(0, 0));
				Assert.Equal("500", itiLink.m_listLinkRect[1].Text);
			});
		}

		[Fact]
		public void ATableLinkLabelsItsFormulaCellsByHeaderAndKeepsTheWidthsOfColumnsLeft()
		{
			WithFrame(delegate(MainFrame frame)
			{
				// With the header set, the labels use the header names Q, B, Bt and C in place of
				// letters.
				Assert.True(frame.OpenTable(WriteFile("heads.csv", "Q,B,Bt,C\r\n1,5,7,9\r\n", false)));
				frame.m_itiDoc.m_itiTable.SetHeader(true);
				ItiTableLink itiLink = new ItiTableLink(frame.m_itiDoc);
				itiLink.Region = new RectangleF(10, 10, 300, 20);
				itiLink.Initialize();
				frame.m_itiDoc.m_listObjects.Add(itiLink);

				// 見出し「Bt」の枠は tBt1 で、B 列の tB1 のセル B1 を書き換えない
				Assert.Equal("tBt1", itiLink.m_listLinkRect[2].m_TableCellLabel);
				// Formula cell (0, 1) still holds 5 from column B, not 7 from Bt.
				Assert.Equal("5", frame.fpSheetForFormula.GetText(0, 1));

				// 隣り合う 2 列を消すと、残る 2 列が同じ幅のままブロックの幅に広がる
				Assert.Equal(new float[] { 75, 150, 225, 300 }, itiLink.m_listWidth.ToArray());
				itiLink.RemoveColumns(2, 2);
				// The two columns left share the 300: 300 / 2 = 150 each, so the running widths
				// are 150 and 300.
				Assert.Equal(new float[] { 150, 300 }, itiLink.m_listWidth.ToArray());
			});
		}
	}
}
