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
		private int m_nNowPage = 0;
		private int m_nCurRowIdx = 0;

		#region 文書

		/// <summary>変更された文書を保存するか尋ねる。続けてよければ true。</summary>
		private bool ConfirmSave()
		{
			if (!m_itiDoc.m_bIsModified)
				return true;
			switch (MessageBox.Show(string.Format(Resources.NotifyFileSave, Path.GetFileName(m_itiDoc.m_strFileName)),
				Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					return Save(false);
				case DialogResult.No:
					return true;
				default:
					return false;
			}
		}

		private void MainFrame_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!ConfirmSave())
				e.Cancel = true;
		}

		private void menuFileExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuFileNew_Click(object sender, EventArgs e)
		{
			if (!ConfirmSave())
				return;
			SetDocument(new ItiDocument());
			fpSpread.Sheets.Clear();
			menuWindowForm_Click(sender, e);
		}

		/// <summary>文書をメインウィンドウの文書にする</summary>
		private void SetDocument(ItiDocument itiDoc)
		{
			m_itiObjView.ClearSelectObjectList(null);
			m_itiDoc = itiDoc;
			m_itiObjView.m_itiDoc = itiDoc;
			ItiUndoRedoAction.ClearHistory();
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

		/// <summary>.tp4 を読み込むか、.tp3/.tp2 を変換して読み込む</summary>
		public bool OpenDocument(string strFileName)
		{
			try
			{
				fpSpread.Sheets.Clear();
				if (Path.GetExtension(strFileName).ToLower() == ".tp4")
				{
					using (FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
					{
						// OnDeserialized がメインウィンドウの文書と表を入れ替える
						ItiDocument itiDoc = (ItiDocument)new BinaryFormatter().Deserialize(fileStream);
						SetDocument(itiDoc);
					}
				}
				else
				{
					ItiDocument itiDoc = new ItiDocument();
					SetDocument(itiDoc);
					if (!itiDoc.OpenJalrelin3File(strFileName))
					{
						MessageBox.Show(Resources.FileOpenError0, Application.ProductName);
						return false;
					}
					if (itiDoc.m_itiTable.m_sheet != null)
					{
						fpSpread.Sheets.Add(itiDoc.m_itiTable.m_sheet);
						ShowTablePane();
					}
				}
				m_itiDoc.m_strFileName = strFileName;
				m_itiDoc.m_bIsModified = false;
				ResizeBackScreen(this, EventArgs.Empty);
				RefreshObjects(true);
				return true;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				MessageBox.Show(Resources.FileOpenError0 + "\n" + ex.Message, Application.ProductName);
				return false;
			}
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
			if (m_itiDoc.m_bmpBackImage == null)
				return false;
			string strFileName = m_itiDoc.m_strFileName;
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
				using (FileStream fileStream = new FileStream(strFileName, FileMode.Create))
					new BinaryFormatter().Serialize(fileStream, m_itiDoc);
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

		private void menuFilePageSetup_Click(object sender, EventArgs e)
		{
			PageSetupDialog dlg = new PageSetupDialog();
			dlg.Document = printDocument;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			m_itiDoc.m_PaperSize = printDocument.DefaultPageSettings.PaperSize;
			m_itiDoc.m_bPrintPortrait = !printDocument.DefaultPageSettings.Landscape;
			m_itiDoc.m_strPrinterName = printDocument.PrinterSettings.PrinterName;
			m_itiDoc.m_bIsModified = true;
			UpdateToolStrip();
		}

		private void menuFilePrintBackground_Click(object sender, EventArgs e)
		{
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
			m_itiDoc.GetPrintInfo(ref printDocument, ref nRowsPerPage, ref nPages);
			printDocument.DefaultPageSettings.Landscape = !m_itiDoc.m_bPrintPortrait;
			if (m_itiDoc.m_PaperSize != null)
				printDocument.DefaultPageSettings.PaperSize = m_itiDoc.m_PaperSize;
			PrintDialog dlg = new PrintDialog();
			dlg.Document = printDocument;
			dlg.AllowSomePages = true;
			dlg.UseEXDialog = true;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			Print();
		}

		/// <summary>印刷する：表があればチェックした行ごとに 1 ページ、終わったら表示を今の行に戻す</summary>
		public void Print()
		{
			m_nNowPage = 0;
			m_nCurRowIdx = fpSpread.Sheets.Count > 0 ? fpSpread.Sheets[0].ActiveRowIndex : 0;
			try
			{
				printDocument.Print();
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				MessageBox.Show(ex.Message, Application.ProductName);
			}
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
				e.HasMorePages = false;
				if (m_itiDoc.m_itiTable.m_sheet != null && fpSpread.Sheets.Count > 0 &&
					printDocument.PrinterSettings.PrintRange != PrintRange.CurrentPage)
				{
					int nRow = m_itiDoc.GetRowIdxOfPage(m_nNowPage);
					if (nRow >= 0)
					{
						fpSpread.Sheets[0].SetActiveCell(nRow, 0, true);
						ShowRow(nRow);
						e.HasMorePages = m_itiDoc.GetRowIdxOfPage(m_nNowPage + 1) >= 0;
					}
				}
				m_nNowPage++;
				m_itiObjView.Paint(sender, e.Graphics, true, false, new PointF(e.PageSettings.HardMarginX, e.PageSettings.HardMarginY), m_itiDoc.m_ptCoordinate);
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}

		private void menuFilePrintAdjust_Click(object sender, EventArgs e)
		{
			ItiDocument.AdjustOffsetAuto(printDocument);
			UpdateToolStrip();
		}

		/// <summary>印刷位置自動調整：印刷したテスト用紙をスキャンして、ずれを求める</summary>
		public void ReadFromTwain()
		{
			try
			{
				if (ItiDocument.ScanImage(strScanImageForAutoPrintAdjust, Handle) == 0)
					return;
				using (Bitmap bmpScan = Alvelio.Extension.ImageCodec.Decode(strScanImageForAutoPrintAdjust))
					ItiDocument.m_DPIforAdjust = new PointF(bmpScan.HorizontalResolution, bmpScan.VerticalResolution);
				ItiDocument.AdjustOffsetAutoSecond();
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}

		#endregion
	}
}
