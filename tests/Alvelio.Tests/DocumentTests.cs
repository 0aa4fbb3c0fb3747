/*
 * Drives a live main window through saving, opening, importing and printing documents, and checks
 * the results object by object or pixel by pixel. Each test shows a frame and builds a document
 * from a table sheet, a 100 dpi background and drawn objects. PageRecorder stands in for the print
 * controller, so each printed page lands in a 200 dpi bitmap along with the table row the tracked
 * field showed. Frames are always closed in finally blocks. The command-line test clears the
 * static ItiApp state afterwards so later tests start from defaults.
 */
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Alvelio.Objects;
using FarPoint.Win.Spread;
using Xunit;

namespace Alvelio.Tests
{
	/// <summary>Documents (save, open, import), printing from the main window and the command line.</summary>
	public class DocumentTests
	{
		/// <summary>Renders each page into a bitmap of the paper at 200 dpi and notes the row the field rect shows.</summary>
		private class PageRecorder : PrintController
		{
			/// <summary>
			/// One bitmap per printed page, in print order; tests read them after Print returns.
			/// </summary>
			public List<Bitmap> m_listPage = new List<Bitmap>();
			/// <summary>
			/// Filled only when m_itiRect is set, so only then does it have one entry per page.
			/// </summary>
			public List<int> m_listRow = new List<int>();
			public ItiRect m_itiRect;

			public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
			{
				// PageBounds are in hundredths of an inch, so doubling them gives pixels at 200
				// dpi; a letter page of 850 x 1100 becomes 1700 x 2200.
				Bitmap bmpPage = new Bitmap(e.PageBounds.Width * 2, e.PageBounds.Height * 2);
				// The resolution matches the doubled pixel count, so anything drawn in inches or
				// points comes out at real size.
				bmpPage.SetResolution(200, 200);
				m_listPage.Add(bmpPage);
				// The print page handler draws on this Graphics, which OnEndPage disposes; the
				// bitmap itself stays in m_listPage.
				Graphics graphics = Graphics.FromImage(bmpPage);
				// A new bitmap starts transparent, so clearing it to white gives the unprinted
				// paper colour the pixel checks expect.
				graphics.Clear(Color.White);
				return graphics;
			}

			public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
			{
				e.Graphics.Dispose();
				// Runs after the page has been drawn, so it records the row that the field showed
				// on that page.
				if (m_itiRect != null)
					m_listRow.Add(m_itiRect.TableRowIndex);
			}
		}

		/// <summary>
		/// Every caller passes the returned frame to CloseFrame in a finally block.
		/// </summary>
		private static MainFrame ShowFrame()
		{
			TestSetup.Init();
			MainFrame frame = new MainFrame();
			frame.Show();
			return frame;
		}

		private static void CloseFrame(MainFrame frame)
		{
			// Cleared before Close so the frame closes with its document counted as saved,
			// whatever the test changed.
			frame.m_itiDoc.m_bIsModified = false;
			frame.Close();
			frame.Dispose();
		}

		/// <summary>A 100 dpi background of 8.5 x 11 inches, grey with a black mark at (10,10)-(20,20).</summary>
		private static Bitmap MakeBackground()
		{
			// 850 x 1100 pixels at 100 dpi is 8.5 x 11 inches. The 10-pixel mark at (10,10) is
			// checked after reopening and after printing.
			Bitmap bmp = new Bitmap(850, 1100);
			bmp.SetResolution(100, 100);
			using (Graphics graphics = Graphics.FromImage(bmp))
			{
				// The grey differs from white paper, and the black mark gives a red value of 0
				// where the background is printed.
				graphics.Clear(Color.FromArgb(200, 200, 200));
				graphics.FillRectangle(Brushes.Black, 10, 10, 10, 10);
			}
			return bmp;
		}

		/// <summary>A table in the document and the table pane: column 0 checks the rows, column 1 holds "r0".."rN".</summary>
		private static SheetView AddTable(MainFrame frame, params bool[] bChecked)
		{
			SheetView sheet = new SheetView();
			sheet.RowCount = bChecked.Length;
			sheet.ColumnCount = 2;
			for (int i = 0; i < bChecked.Length; i++)
			{
				sheet.SetValue(i, 0, bChecked[i]);
				sheet.SetValue(i, 1, "r" + i);
			}
			// The same sheet goes into the document and into the spread; after opening, the tests
			// check the spread's first sheet is again the document's sheet.
			frame.m_itiDoc.m_itiTable.m_sheet = sheet;
			frame.GetSpread().Sheets.Add(sheet);
			return sheet;
		}

		private static ItiShape AddShape(ItiDocument itiDoc, RectangleF rt)
		{
			ItiShape shape = new ItiShape(itiDoc);
			shape.m_shape = ItiKindShape.rectangle;
			shape.Region = rt;
			shape.m_bFilled = true;
			// Filled with no edge, so every pixel inside the region is exactly blue and the border
			// pixel checks are sharp.
			shape.m_bEdged = false;
			shape.m_colorBrush = Color.Blue;
			itiDoc.m_listObjects.Add(shape);
			return shape;
		}

		[Fact]
		public void ASavedDocumentOpensAgainWithItsObjectsBackgroundAndTable()
		{
			MainFrame frame = ShowFrame();
			try
			{
				// Rows 0 and 2 are checked and row 1 is not; after opening, row 1 must still read
				// false.
				AddTable(frame, true, false, true);
				frame.SetBackImage(MakeBackground());
				ItiDocument itiDoc = frame.m_itiDoc;
				ItiRect rect = new ItiRect(itiDoc);
				rect.Region = new RectangleF(20, 30, 100, 40);
				rect.TextFormat = rect.UnifiedTextFormat("abc");
				rect.m_nIndex = 1;
				itiDoc.m_listObjects.Add(rect);
				AddShape(itiDoc, new RectangleF(200, 50, 60, 30));
				ItiImage image = new ItiImage(itiDoc);
				Bitmap bmpImage = new Bitmap(4, 4);
				bmpImage.SetPixel(1, 2, Color.Red);
				image.Image = bmpImage;
				image.Region = new RectangleF(300, 300, 40, 40);
				itiDoc.m_listObjects.Add(image);
				ItiTableLink link = new ItiTableLink(itiDoc);
				// Set before Initialize; the link rect count and width list it has then are
				// compared with the reopened link.
				link.m_bCellSizeAuto = false;
				link.Region = new RectangleF(100, 500, 300, 90);
				link.Initialize();
				itiDoc.m_listObjects.Add(link);
				itiDoc.m_bPrintBackImage = true;
				// Marked modified here, while the opened document must come back unmodified.
				itiDoc.m_bIsModified = true;
				string strFile = Path.Combine(ItiApp.WorkPath, "saved.tp4");

				Assert.True(frame.SaveDocument(strFile));
				// A selection and an open property window before opening; afterwards no form may
				// be owned by the frame.
				frame.m_itiObjView.m_listSelectedObj.Add(rect);
				frame.ShowProperty();
				Assert.True(frame.OpenDocument(strFile));
				Assert.DoesNotContain(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>(), form => form.Owner == frame);

				ItiDocument itiOpened = frame.m_itiDoc;
				// Opening replaces the document object, and the object view must point to the new
				// one.
				Assert.NotSame(itiDoc, itiOpened);
				Assert.Same(itiOpened, frame.m_itiObjView.m_itiDoc);
				Assert.False(itiOpened.m_bIsModified);
				Assert.StartsWith("saved.tp4 - ", frame.Text);
				Assert.True(itiOpened.m_bPrintBackImage);
				Assert.Equal(new Size(850, 1100), itiOpened.m_bmpBackImage.Size);
				Assert.Equal(100f, itiOpened.m_bmpBackImage.HorizontalResolution);
				Assert.Equal(Color.Black.ToArgb(), itiOpened.m_bmpBackImage.GetPixel(10, 10).ToArgb());
				Assert.Equal(4, itiOpened.m_listObjects.Count);
				// Compares by index, so objects must come back in their saved order, each pointing
				// back to the new document.
				for (int i = 0; i < 4; i++)
				{
					Assert.Equal(itiDoc.m_listObjects[i].GetType(), itiOpened.m_listObjects[i].GetType());
					Assert.Equal(itiDoc.m_listObjects[i].Region, itiOpened.m_listObjects[i].Region);
					Assert.Same(itiOpened, itiOpened.m_listObjects[i].m_pDocument);
				}
				Assert.Equal("abc", ((ItiRect)itiOpened.m_listObjects[0]).Text);
				Assert.Equal(ItiKindShape.rectangle, ((ItiShape)itiOpened.m_listObjects[1]).m_shape);
				Assert.Equal(Color.Red.ToArgb(), ((ItiImage)itiOpened.m_listObjects[2]).Image.GetPixel(1, 2).ToArgb());
				ItiTableLink linkOpened = (ItiTableLink)itiOpened.m_listObjects[3];
				Assert.Equal(link.m_listLinkRect.Count, linkOpened.m_listLinkRect.Count);
				Assert.Equal(link.m_listWidth, linkOpened.m_listWidth);
				SheetView sheet = itiOpened.m_itiTable.m_sheet;
				Assert.Same(sheet, frame.GetSpread().Sheets[0]);
				Assert.Equal(3, sheet.RowCount);
				Assert.Equal(false, sheet.GetValue(1, 0));
				Assert.Equal("r2", sheet.GetValue(2, 1));
			}
			finally
			{
				CloseFrame(frame);
			}
		}

		[Fact]
		public void AnOldDocumentInRecordFormIsImportedWithItsBackgroundAndObjects()
		{
			MainFrame frame = ShowFrame();
			try
			{
				string strBack = Path.Combine(ItiApp.WorkPath, "imported-back.bmp");
				MakeBackground().Save(strBack, System.Drawing.Imaging.ImageFormat.Bmp);
				string strImage = Path.Combine(ItiApp.WorkPath, "imported-image.bmp");
				new Bitmap(4, 4).Save(strImage, System.Drawing.Imaging.ImageFormat.Bmp);
				// Appending the ticks makes the word unique per run, so the registry lists cannot
				// already hold it.
				string strWord = "御中" + System.DateTime.Now.Ticks;
				// Old records hold one tag per line, name the background and image by file path,
				// and list drawn objects inside m_objects.
				string[] arrayRecord = new string[] {
					"<m_bImagePrint>1</m_bImagePrint>",
					"<m_aryStrFixWord><FixWord>" + strWord + "</FixWord></m_aryStrFixWord>",
					"<m_aryStrRecentWord><RecentWord>" + strWord + "</RecentWord></m_aryStrRecentWord>",
					"<nPrintDirect>0</nPrintDirect>",
					"<m_pBkImage>", "<ImageFileName>" + strBack + "</ImageFileName>", "</m_pBkImage>",
					"<m_objects>",
					"<CKDrawRect>", "<m_curPos>10,20,30,40</m_curPos>", "<m_nShape>2</m_nShape>",
					"<m_fWidth>30</m_fWidth>", "<m_fHeight>40</m_fHeight>", "</CKDrawRect>",
					"<CKDrawImg>", "<m_curPos>100,120,50,60</m_curPos>", "<ImageFileName>" + strImage + "</ImageFileName>", "</CKDrawImg>",
					"</m_objects>" };
				string strFile = Path.Combine(ItiApp.WorkPath, "old.tp3");
				// Every record, including the last, ends in "\r\r\n", and the file starts with a
				// UTF-8 byte order mark.
				File.WriteAllText(strFile, string.Join("\r\r\n", arrayRecord) + "\r\r\n", new UTF8Encoding(true));

				Assert.True(frame.OpenDocument(strFile));

				ItiDocument itiDoc = frame.m_itiDoc;
				Assert.Equal(strFile, itiDoc.m_strFileName);
				Assert.Equal(new Size(850, 1100), itiDoc.m_bmpBackImage.Size);
				Assert.True(itiDoc.m_bPrintBackImage);
				// The record's nPrintDirect of 0 must come out as a non-portrait document.
				Assert.False(itiDoc.m_bPrintPortrait);
				Assert.Equal(2, itiDoc.m_listObjects.Count);
				ItiShape shape = Assert.IsType<ItiShape>(itiDoc.m_listObjects[0]);
				// A CKDrawRect whose m_nShape is 2 becomes an ellipse ItiShape, with m_curPos
				// "10,20,30,40" read as x, y, width and height.
				Assert.Equal(ItiKindShape.ellipse, shape.m_shape);
				Assert.Equal(new RectangleF(10, 20, 30, 40), shape.Region);
				ItiImage image = Assert.IsType<ItiImage>(itiDoc.m_listObjects[1]);
				Assert.Equal(new RectangleF(100, 120, 50, 60), image.Region);
				Assert.NotNull(image.Image);
				// Fixed and recent words go into the registry word lists rather than the document.
				Assert.Contains(strWord, ItiRegistry.AutoValue.WordListFavouriteA.Cast<string>());
				Assert.Contains(strWord, ItiRegistry.AutoValue.WordListRecent.Cast<string>());
			}
			finally
			{
				CloseFrame(frame);
			}
		}

		[Fact]
		public void PrintingATableOfThreeCheckedRowsGivesThreePagesAtRealSize()
		{
			MainFrame frame = ShowFrame();
			try
			{
				// Rows 0, 2 and 3 are checked, so one page is printed per checked row and the
				// recorded rows are {0, 2, 3}.
				AddTable(frame, true, false, true, true);
				frame.SetBackImage(MakeBackground());
				ItiDocument itiDoc = frame.m_itiDoc;
				ItiRect rect = new ItiRect(itiDoc);
				rect.Region = new RectangleF(400, 400, 100, 30);
				// Ties the rect to column 1, so each page shows one row's text and the recorder
				// can read which row that was.
				rect.TableFieldIndex = 1;
				itiDoc.m_listObjects.Add(rect);
				AddShape(itiDoc, new RectangleF(100, 200, 50, 50));
				// A zero offset keeps printed objects at their document position.
				itiDoc.m_ptCoordinate = PointF.Empty;
				PageRecorder recorder = new PageRecorder();
				recorder.m_itiRect = rect;
				// With the recorder as controller, Print renders into bitmaps instead of sending
				// pages to a printer.
				frame.printDocument.PrintController = recorder;
				int nRowsPerPage = 0, nPages = 0;
				PrintDocument printDocument = frame.printDocument;
				// The page count from GetPrintInfo must agree with the pages Print actually
				// produces.
				itiDoc.GetPrintInfo(ref printDocument, ref nRowsPerPage, ref nPages);
				Assert.Equal(3, nPages);

				frame.Print();

				Assert.Equal(3, recorder.m_listPage.Count);
				Assert.Equal(new int[] { 0, 2, 3 }, recorder.m_listRow);
				// 100 dpi background pixels on 200 dpi paper: the shape at (100,200)-(150,250) covers (200,400)-(300,500)
				Bitmap bmpPage = recorder.m_listPage[0];
				Assert.Equal(Color.Blue.ToArgb(), bmpPage.GetPixel(205, 405).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmpPage.GetPixel(295, 495).ToArgb());
				// Five pixels outside the left and bottom edges stay white, so the shape is
				// neither shifted nor enlarged.
				Assert.Equal(Color.White.ToArgb(), bmpPage.GetPixel(195, 450).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bmpPage.GetPixel(250, 505).ToArgb());
				// the background is not printed unless asked
				Assert.Equal(Color.White.ToArgb(), bmpPage.GetPixel(20, 20).ToArgb());
				// After printing, the table's active row is back at 0.
				Assert.Equal(0, frame.GetSpread().Sheets[0].ActiveRowIndex);
			}
			finally
			{
				CloseFrame(frame);
			}
		}
	

		[Fact]
		public void PrintScaleAndOffsetPlaceObjectsAlikeWhetherTheObjectsScaleThemselvesOrNot()
		{
			MainFrame frame = ShowFrame();
			try
			{
				frame.SetBackImage(MakeBackground());
				ItiDocument itiDoc = frame.m_itiDoc;
				AddShape(itiDoc, new RectangleF(100, 200, 50, 50));
				// The two axes get different scales, so swapping x and y would fail the pixel
				// checks.
				itiDoc.m_szfPrintScale = new SizeF(1.25f, 0.8f);
				// In points, (36,72) is (100,200) pixels at 200 dpi. The mark's middle, 15
				// background pixels or 30 paper pixels in, lands at 30 * 1.25 + 100 - 20 = 117
				// (integer division) and 30 * 0.8 + 200 - 20 = 204.
				itiDoc.m_ptCoordinate = new PointF(36, 72);
				// All four combinations of background and PDF output must place the shape at the
				// same pixels.
				foreach (bool bBack in new bool[] { false, true })
					foreach (bool bPDF in new bool[] { false, true })
					{
						itiDoc.m_bPrintBackImage = bBack;
						// 1700 x 2200 pixels at 200 dpi is a letter page, as in PageRecorder.
						Bitmap bmpPage = new Bitmap(1700, 2200);
						bmpPage.SetResolution(200, 200);
						using (Graphics graphics = Graphics.FromImage(bmpPage))
						{
							graphics.Clear(Color.White);
							// a hard margin of 0.1 inch: the printer's origin is 20 pixels into the paper
							frame.m_itiObjView.Paint(frame, graphics, true, bPDF, new PointF(10, 10), itiDoc.m_ptCoordinate);
						}
						// on paper (200 * 1.25 + 100, 400 * 0.8 + 200) = (350, 520), size 125 x 80; less the margin (330, 500)
						string strCase = "back " + bBack + ", PDF " + bPDF;
						// These two points lie just inside the top-left and bottom-right corners
						// of (330,500)-(455,580).
						Assert.True(Color.Blue.ToArgb() == bmpPage.GetPixel(335, 505).ToArgb(), strCase);
						Assert.True(Color.Blue.ToArgb() == bmpPage.GetPixel(450, 575).ToArgb(), strCase);
						// x 325 is left of 330, and y 585 is below 580.
						Assert.False(Color.Blue.ToArgb() == bmpPage.GetPixel(325, 540).ToArgb(), strCase);
						Assert.False(Color.Blue.ToArgb() == bmpPage.GetPixel(400, 585).ToArgb(), strCase);
						// the middle of the background's mark (15,15) under the same scale and offset
						Assert.Equal(bBack ? 0 : 255, bmpPage.GetPixel(30 * 125 / 100 + 80, 30 * 80 / 100 + 180).R);
					}
			}
			finally
			{
				CloseFrame(frame);
			}
		}

		[Fact]
		public void TheCommandLineRowsBackgroundBookModeAndCopiesSetWhatItPrints()
		{
			MainFrame frame = ShowFrame();
			string strFile = Path.Combine(ItiApp.WorkPath, "command.tp4");
			try
			{
				// Only rows 2 and 4 are checked in the saved table, so any other checked row must
				// come from the command line.
				AddTable(frame, false, false, true, false, true);
				frame.SetBackImage(MakeBackground());
				AddShape(frame.m_itiDoc, new RectangleF(100, 200, 50, 50));
				Assert.True(frame.SaveDocument(strFile));
			}
			finally
			{
				CloseFrame(frame);
			}
			// "-r 1-2,4" counts rows from 1, takes a range and a list, and yields the zero-based
			// rows 0, 1 and 3, which become the only checked rows. "-n 2" sets the copy count.
			ItiApp.command_args = new string[] { "Alvelio.exe", "-i", strFile, "-r", "1-2,4", "-b", "on", "-s", "on", "-n", "2" };
			List<string> listMessage = new List<string>();
			// The timer closes any message box and records its text, so an error shows up in the
			// list instead of blocking the test.
			System.Windows.Forms.Timer timer = TestSetup.CloseMessages(listMessage);
			try
			{
				// prints and tells Main to end; the document is only read, so a file that others may only read opens too
				using (new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.Read))
					Assert.False(ItiApp.ProcessArguments());
				Assert.Empty(listMessage);

				Assert.Equal(new int[] { 0, 1, 3 }, ItiApp.Rows);
				SheetView sheet = ItiApp.itiDoc.m_itiTable.m_sheet;
				bool[] bChecked = new bool[sheet.RowCount];
				for (int i = 0; i < sheet.RowCount; i++)
					bChecked[i] = (bool)sheet.GetValue(i, 0);
				Assert.Equal(new bool[] { true, true, false, true, false }, bChecked);
				Assert.True(ItiApp.itiDoc.m_bPrintBackImage);
				Assert.True(ItiApp.itiDoc.m_bIsBookPrintMode);
				Assert.Equal(2, ItiApp.printDocument.PrinterSettings.Copies);

				// a newer Excel table is taken as the table
				ResetCommandLine();
				string strBook = TableTests.MakeBook();
				ItiApp.command_args = new string[] { "Alvelio.exe", "-i", strFile, "-d", strBook, "-r", "1" };
				Assert.False(ItiApp.ProcessArguments());
				Assert.Equal(strBook, ItiApp.TableName);
				Assert.Equal("りんご", ItiApp.itiDoc.m_itiTable.m_sheet.GetText(1, 1));
				Assert.Empty(listMessage);

				// a document file holding a type that documents do not hold is refused, and nothing of it is read
				ResetCommandLine();
				MainFrame frameForeign = ShowFrame();
				try
				{
					// A Version value in a cell is a type documents do not hold; the whole file
					// must be refused with one message and no objects.
					AddTable(frameForeign, true).SetValue(0, 1, new System.Version(1, 2));
					frameForeign.SetBackImage(MakeBackground());
					AddShape(frameForeign.m_itiDoc, new RectangleF(100, 200, 50, 50));
					Assert.True(frameForeign.SaveDocument(strFile));
				}
				finally
				{
					CloseFrame(frameForeign);
				}
				ItiApp.command_args = new string[] { "Alvelio.exe", "-i", strFile };
				Assert.False(ItiApp.ProcessArguments());
				Assert.Single(listMessage);
				Assert.Empty(ItiApp.itiDoc.m_listObjects);
			}
			finally
			{
				timer.Dispose();
				// Cleared in finally so no other test sees this command line's state.
				ResetCommandLine();
			}
		}

		/// <summary>
		/// Restores every static that ProcessArguments reads or sets to its default, including a
		/// page count of 1 and no document or view.
		/// </summary>
		private static void ResetCommandLine()
		{
			ItiApp.IsProcessCommandLine = false;
			ItiApp.FileName = ItiApp.TableName = "";
			ItiApp.Rows.Clear();
			ItiApp.HasPrintBackground = ItiApp.IsPrintBackground = ItiApp.HassShowObject = ItiApp.IsBookPrintMode = false;
			ItiApp.PageCount = 1;
			ItiApp.itiDoc = null;
			ItiApp.itiView = null;
		}
	}
}
