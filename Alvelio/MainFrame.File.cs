/*
 * Opens, saves and prints the main window's document. New, open and the close button first check
 * for unsaved changes, and every document swap goes through SetDocument, which clears the
 * selection, points the object view at the new document and wipes the undo history. A failed open
 * puts the earlier document and its table back through RestoreDocument. Saving writes the whole
 * ItiDocument with BinaryFormatter and clears the modified flag. Printing copies the document's
 * paper and orientation into printDocument, and Print then sets m_nNowPage and m_nCurRowIdx, which
 * printDocument_PrintPage uses page by page to choose the table row shown on the form before each
 * page is painted.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.Properties;

namespace Alvelio
{
	/// <summary>メインウィンドウ：文書（新規、開く、保存）と印刷</summary>
	internal partial class MainFrame
	{
		/// <summary>
		/// Zero-based page counter: Print sets it to the first page to print, and each PrintPage
		/// call reads it for GetRowIdxOfPage and then increments it.
		/// </summary>
		private int m_nNowPage = 0;
		/// <summary>
		/// Active table row saved by Print before printing, because PrintPage moves the displayed
		/// row; Print restores this row afterwards.
		/// </summary>
		private int m_nCurRowIdx = 0;

		#region 文書

		/// <summary>変更された文書を保存するか尋ねる（NotifyFileSave）。続けてよければ true。背景のない文書は保存できないので尋ねない。</summary>
		private bool ConfirmSave()
		{
			// Save refuses a document with no background and returns false, so asking would be
			// pointless; an unmodified document needs no question.
			if (!m_itiDoc.m_bIsModified || m_itiDoc.m_bmpBackImage == null)
				return true;
			switch (MessageBox.Show(string.Format(Resources.NotifyFileSave, Path.GetFileName(m_itiDoc.m_strFileName)),
				Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					// The caller continues only if the save succeeds; a cancelled name dialog or a
					// write error returns false and stops it.
					return Save(false);
				case DialogResult.No:
					return true;
				// Cancel, or closing the message box, stops the caller.
				default:
					return false;
			}
		}

		/// <summary>変更された文書があれば、終了してよいか尋ねる（DecideAppExit）</summary>
		private void MainFrame_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The close is cancelled unless the user answers Yes; this question does not offer to
			// save.
			if (m_itiDoc.m_bIsModified && m_itiDoc.m_bmpBackImage != null &&
				MessageBox.Show(Resources.DecideAppExit, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				e.Cancel = true;
		}

		private void menuFileExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuFileNew_Click(object sender, EventArgs e)
		{
			// Must run before SetDocument, which discards the current document and its undo
			// history.
			if (!ConfirmSave())
				return;
			SetDocument(new ItiDocument());
			// Removes the old table so it is not shown with the empty document, then only the form
			// pane is shown.
			fpSpread.Sheets.Clear();
			menuWindowForm_Click(sender, e);
		}

		/// <summary>文書をメインウィンドウの文書にする</summary>
		private void SetDocument(ItiDocument itiDoc)
		{
			// Selection is cleared while the old document is still attached; with nothing
			// selected, NotifyProperty closes any open property form.
			m_itiObjView.ClearSelectObjectList(null);
			NotifyProperty(true);
			m_itiDoc = itiDoc;
			m_itiObjView.m_itiDoc = itiDoc;
			// Undo entries refer to the previous document's objects, so they cannot be kept.
			ItiUndoRedoAction.ClearHistory();
			// Sizes the canvas to the new background, or hides it when there is none.
			ResizeBackScreen(this, EventArgs.Empty);
		}

		private void menuFileOpen_Click(object sender, EventArgs e)
		{
			if (!ConfirmSave())
				return;
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "帳票ファイル (*.tp4;*.tp3;*.tp2)|*.tp4;*.tp3;*.tp2|すべてのファイル (*.*)|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
				OpenDocument(dlg.FileName);
		}

		/// <summary>
		/// .tp4 を読み込むか、.tp3/.tp2 を変換して読み込む。読めなければメッセージを出して、元の文書に戻す。
		/// </summary>
		public bool OpenDocument(string strFileName)
		{
			// Kept so any failure below can put the previous document back.
			ItiDocument itiDocOld = m_itiDoc;
			try
			{
				fpSpread.Sheets.Clear();
				// The extension test ignores case; every other extension, including files picked
				// with "all files", goes to the converter.
				if (Path.GetExtension(strFileName).ToLower() == ".tp4")
				{
					using (FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
					{
						// OnDeserialized が表を表の画面に入れ、メインウィンドウの文書にする
						ItiDocument itiDoc = (ItiDocument)new BinaryFormatter { Binder = new ItiDocumentBinder() }.Deserialize(fileStream);
						// Besides making it current, SetDocument clears undo history and sizes the
						// canvas to the loaded background.
						SetDocument(itiDoc);
					}
				}
				else
				{
					// The converter fills a document in place, so an empty one is made current
					// first.
					ItiDocument itiDoc = new ItiDocument();
					SetDocument(itiDoc);
					// On failure the previous document and table are restored before the message,
					// so the form never shows a half-converted file.
					if (!itiDoc.OpenJalrelin3File(strFileName))
					{
						RestoreDocument(itiDocOld);
						MessageBox.Show(Resources.FileOpenError0, Application.ProductName);
						return false;
					}
					// A converted file may have no table; the table pane is then left as it is.
					if (itiDoc.m_itiTable.m_sheet != null)
					{
						fpSpread.Sheets.Add(itiDoc.m_itiTable.m_sheet);
						ShowTablePane();
					}
				}
				// The opened path is stored after loading. An opened .tp3 or .tp2 keeps its own
				// name, so the next Save asks for a .tp4 name.
				m_itiDoc.m_strFileName = strFileName;
				// With a table, the text frames show its active row; without one, only the form
				// pane is shown.
				if (fpSpread.Sheets.Count > 0)
					ShowRow(fpSpread.Sheets[0].ActiveRowIndex);
				else
					menuWindowForm_Click(this, EventArgs.Empty);
				// Formulas are written into the formula sheet before RefreshObjects(true) rebuilds
				// the text frames' displayed text.
				FormulaRefresh();
				RefreshObjects(true);
				// Cleared after every loading step, so a freshly opened document starts as
				// unchanged.
				m_itiDoc.m_bIsModified = false;
				// The resize also calls UpdateToolStrip, so the title shows no modified mark.
				ResizeBackScreen(this, EventArgs.Empty);
				return true;
			}
			catch (Exception ex)
			{
				// Any exception, deserialization errors included, is logged in full while the user
				// sees only its message.
				ItiApp.WriteBJYLogFile(ex.ToString());
				RestoreDocument(itiDocOld);
				MessageBox.Show(Resources.FileOpenError0 + "\n" + ex.Message, Application.ProductName);
				return false;
			}
		}

		/// <summary>読み込めなかったとき、元の文書と表に戻す</summary>
		private void RestoreDocument(ItiDocument itiDoc)
		{
			// SetDocument clears the undo history, so the restored document's history is lost.
			SetDocument(itiDoc);
			fpSpread.Sheets.Clear();
			if (itiDoc.m_itiTable.m_sheet != null)
				fpSpread.Sheets.Add(itiDoc.m_itiTable.m_sheet);
		}

		private void menuFileSave_Click(object sender, EventArgs e)
		{
			Save(false);
		}

		private void menuFileSaveAs_Click(object sender, EventArgs e)
		{
			Save(true);
		}

		/// <summary>.tp4 に保存する（無題や .tp4 でない文書は名前を尋ねる）</summary>
		private bool Save(bool bAskName)
		{
			// No background means no save; UpdateToolStrip disables the save menus in that state
			// too.
			if (m_itiDoc.m_bmpBackImage == null)
				return false;
			string strFileName = m_itiDoc.m_strFileName;
			// A name is asked for Save As, for an untitled document and for any non-.tp4 file; for
			// example "form.tp3" proposes "form.tp4".
			if (bAskName || strFileName == Resources.NoTitle || Path.GetExtension(strFileName).ToLower() != ".tp4")
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = Resources.FilterTP4Save;
				dlg.FileName = Path.GetFileNameWithoutExtension(strFileName) + ".tp4";
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
				strFileName = dlg.FileName;
			}
			return SaveDocument(strFileName);
		}

		public bool SaveDocument(string strFileName)
		{
			try
			{
				// FileMode.Create replaces an existing file of the same name.
				using (FileStream fileStream = new FileStream(strFileName, FileMode.Create))
					new BinaryFormatter().Serialize(fileStream, m_itiDoc);
				// The name and the modified flag change only after the write has succeeded.
				m_itiDoc.m_strFileName = strFileName;
				m_itiDoc.m_bIsModified = false;
				UpdateToolStrip();
				return true;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				MessageBox.Show(ex.Message, Application.ProductName);
				return false;
			}
		}

		#endregion

		#region 印刷

		/// <summary>印刷の設定を文書の用紙と向きにする</summary>
		private void SetPageSettingsOfDocument()
		{
			// The document stores portrait and the page settings store landscape, hence the
			// negation; a null paper size keeps the printer's default.
			printDocument.DefaultPageSettings.Landscape = !m_itiDoc.m_bPrintPortrait;
			if (m_itiDoc.m_PaperSize != null)
				printDocument.DefaultPageSettings.PaperSize = m_itiDoc.m_PaperSize;
		}

		private void menuFilePageSetup_Click(object sender, EventArgs e)
		{
			// Seeds the dialog with the document's own paper and orientation.
			SetPageSettingsOfDocument();
			PageSetupDialog dlg = new PageSetupDialog();
			dlg.Document = printDocument;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			// Only an OK copies the choices back into the document, including the printer, and
			// marks it modified.
			m_itiDoc.m_PaperSize = printDocument.DefaultPageSettings.PaperSize;
			m_itiDoc.m_bPrintPortrait = !printDocument.DefaultPageSettings.Landscape;
			m_itiDoc.m_strPrinterName = printDocument.PrinterSettings.PrinterName;
			m_itiDoc.m_bIsModified = true;
			UpdateToolStrip();
		}

		private void menuFilePrintBackground_Click(object sender, EventArgs e)
		{
			// UpdateToolStrip refreshes the menu check mark and the title's modified mark.
			m_itiDoc.m_bPrintBackImage = !m_itiDoc.m_bPrintBackImage;
			m_itiDoc.m_bIsModified = true;
			UpdateToolStrip();
		}

		private void menuFileBookPrintMode_Click(object sender, EventArgs e)
		{
			m_itiDoc.m_bIsBookPrintMode = !m_itiDoc.m_bIsBookPrintMode;
			m_itiDoc.m_bIsModified = true;
			UpdateToolStrip();
		}

		private void menuFilePrint_Click(object sender, EventArgs e)
		{
			if (m_itiDoc.m_bmpBackImage == null)
				return;
			int nRowsPerPage = 0, nPages = 0;
			// GetPrintInfo runs first; SetPageSettingsOfDocument then applies the document's paper
			// and orientation before the dialog opens.
			m_itiDoc.GetPrintInfo(ref printDocument, ref nRowsPerPage, ref nPages);
			SetPageSettingsOfDocument();
			PrintDialog dlg = new PrintDialog();
			dlg.Document = printDocument;
			// Lets the user pick a page range, which Print turns into the starting m_nNowPage.
			dlg.AllowSomePages = true;
			dlg.UseEXDialog = true;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			// The chosen printer is stored in the document, which is marked modified only when it
			// actually changed.
			if (m_itiDoc.m_strPrinterName != printDocument.PrinterSettings.PrinterName)
			{
				m_itiDoc.m_strPrinterName = printDocument.PrinterSettings.PrinterName;
				m_itiDoc.m_bIsModified = true;
			}
			Print();
			UpdateToolStrip();
		}

		/// <summary>
		/// 印刷する。表があれば GetRowIdxOfPage が決める行ごとに、GetPrintInfo が決めたページ数（ページ指定のときはその範囲）まで
		/// ページを進める。終わったら表示を今の行に戻す。
		/// </summary>
		public void Print()
		{
			// FromPage is one-based: FromPage 3 starts at m_nNowPage 2; Max keeps a FromPage of 0
			// from giving -1.
			m_nNowPage = printDocument.PrinterSettings.PrintRange == PrintRange.SomePages ?
				Math.Max(0, printDocument.PrinterSettings.FromPage - 1) : 0;
			m_nCurRowIdx = fpSpread.Sheets.Count > 0 ? fpSpread.Sheets[0].ActiveRowIndex : 0;
			try
			{
				// PrintPage runs once per page inside this call, so the row restore below comes
				// after the last page.
				printDocument.Print();
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				MessageBox.Show(ex.Message, Application.ProductName);
			}
			// PrintPage moved the displayed row, so the active cell and the text frames go back to
			// the row saved above.
			if (fpSpread.Sheets.Count > 0)
			{
				fpSpread.Sheets[0].SetActiveCell(m_nCurRowIdx, 0, true);
				ShowRow(m_nCurRowIdx);
			}
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			try
			{
				// One page by default; only the table branch can ask for more.
				e.HasMorePages = false;
				// Rows advance per page only when no offset adjustment print is running, a table
				// exists and the range is not the current page; otherwise the page shows whatever
				// row is displayed.
				if (!ItiObjectView.m_bNowAdjustOffsetPrint && m_itiDoc.m_itiTable.m_sheet != null && fpSpread.Sheets.Count > 0 &&
					printDocument.PrinterSettings.PrintRange != PrintRange.CurrentPage)
				{
					int nRow = m_itiDoc.GetRowIdxOfPage(m_nNowPage);
					if (nRow >= 0)
					{
						ShowRowOfPage(nRow);
						// Another page follows while the next page has a row and its index stays
						// below ToPage. With FromPage 2 and ToPage 3: m_nNowPage 1, test 2 < 3
						// goes on; next m_nNowPage 2, test 3 < 3 stops, so pages 2 and 3 print.
						e.HasMorePages = m_itiDoc.GetRowIdxOfPage(m_nNowPage + 1) >= 0 && m_nNowPage + 1 < printDocument.PrinterSettings.ToPage;
					}
				}
				// Incremented after the row is chosen so the next call takes the next page.
				m_nNowPage++;
				// Painted after the rows are set, with the printer's hard margins and the
				// document's print coordinate as offsets.
				m_itiObjView.Paint(sender, e.Graphics, true, false, new PointF(e.PageSettings.HardMarginX, e.PageSettings.HardMarginY), m_itiDoc.m_ptCoordinate);
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}

		/// <summary>
		/// 印刷するページに表の nRow 行目を出す（ItiApp.PrintPageOfCommandLine と同じ決まり）：表リンクは冊子印刷でなければ
		/// その行から、テキスト枠は表リンクがないか冊子印刷のときにその行を表示する。
		/// </summary>
		private void ShowRowOfPage(int nRow)
		{
			// Only top-level objects are searched for a table link; members of groups are not.
			bool bPrintLink = m_itiDoc.m_listObjects.Exists(delegate(ItiDrawObject o) { return o is ItiTableLink; });
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				// A group is passed itself and then each member, one level deep.
				ShowRowOfPage(itiObject, nRow, bPrintLink);
				if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						ShowRowOfPage(itiMember, nRow, bPrintLink);
			}
		}

		private void ShowRowOfPage(ItiDrawObject itiObject, int nRow, bool bPrintLink)
		{
			// In book print mode a table link keeps its current BeginRow; only text frames follow
			// the page's row.
			if (itiObject is ItiTableLink)
			{
				if (!m_itiDoc.m_bIsBookPrintMode)
					((ItiTableLink)itiObject).BeginRow = nRow;
			}
			else if (itiObject is ItiRect && (!bPrintLink || m_itiDoc.m_bIsBookPrintMode))
			{
				((ItiRect)itiObject).TableRowIndex = nRow;
				((ItiRect)itiObject).Refresh();
			}
		}

		private void menuFilePrintAdjust_Click(object sender, EventArgs e)
		{
			SetPageSettingsOfDocument();
			// Page settings are applied first so the automatic adjustment uses the document's
			// paper and orientation.
			ItiDocument.AdjustOffsetAuto(printDocument);
			// AdjustOffsetAutoSecond が印刷位置（m_ptCoordinate）を決めたとき
			if (m_itiDoc.m_bUpdate)
			{
				// m_bUpdate is consumed here: it is reset and turned into the modified flag.
				m_itiDoc.m_bUpdate = false;
				m_itiDoc.m_bIsModified = true;
			}
			UpdateToolStrip();
		}

		/// <summary>印刷位置自動調整：印刷したテスト用紙をスキャンして、ずれを求める</summary>
		public void ReadFromTwain()
		{
			try
			{
				// A return of 0 from ScanImage ends without changing anything.
				if (ItiDocument.ScanImage(strScanImageForAutoPrintAdjust, Handle) == 0)
					return;
				// Only the scan's resolution is kept; the bitmap is disposed right after.
				using (Bitmap bmpScan = Alvelio.Extension.ImageCodec.Decode(strScanImageForAutoPrintAdjust))
					ItiDocument.m_DPIforAdjust = new PointF(bmpScan.HorizontalResolution, bmpScan.VerticalResolution);
				// Runs after m_DPIforAdjust is set, since it reads that resolution.
				ItiDocument.AdjustOffsetAutoSecond();
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}

		#endregion
	}
}
