/*
 * Loads mail-merge tables into fpSpread, pushes a chosen table row into text frames and table
 * links, and writes text-frame formulas into the hidden formula sheet. Every walk covers the
 * top-level objects and one level of group members. OpenTable replaces the document's sheet,
 * ShowRow follows the active cell, and fpSpread_Change refreshes frames when cells or the print
 * check column change.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Alvelio.Objects;
using Alvelio.Properties;

namespace Alvelio
{
	/// <summary>メインウィンドウ：表（差し込みデータ）と計算式</summary>
	internal partial class MainFrame
	{
		private void menuFileOpenTable_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "表 (*.csv;*.xls;*.xlsx;*.sid)|*.csv;*.xls;*.xlsx;*.sid|すべてのファイル (*.*)|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
				OpenTable(dlg.FileName);
		}

		/// <summary>CSV、Excel、.sid の表を読み込んで表の画面に出す</summary>
		public bool OpenTable(string strFileName)
		{
			string strExtension = Path.GetExtension(strFileName).ToLower();
			// The old sheet is removed from the control and disposed before loading, so a failed
			// load leaves no table.
			fpSpread.Sheets.Clear();
			if (m_itiDoc.m_itiTable.m_sheet != null)
			{
				m_itiDoc.m_itiTable.m_sheet.Dispose();
				m_itiDoc.m_itiTable.m_sheet = null;
			}
			// 見出しつきの表の文書では、コマンドラインの印刷と同じく新しい表の 1 行目も見出しにする
			bool bHeader = m_itiDoc.m_itiTable.m_bSetHeader;
			// Unknown extensions leave this false and end with the no-table message.
			bool bOpened = false;
			if (strExtension == ".csv")
				bOpened = m_itiDoc.m_itiTable.MakeDataTable(strFileName, 0, true);
			else if (strExtension == ".xls" || strExtension == ".xlsx")
				bOpened = m_itiDoc.m_itiTable.MakeExcelTable(strFileName);
			else if (strExtension == ".sid")
				bOpened = m_itiDoc.OpenJalrelin3File(strFileName);
			if (!bOpened || m_itiDoc.m_itiTable.m_sheet == null)
			{
				MessageBox.Show(Resources.FileNoTableData, Application.ProductName);
				UpdateToolStrip();
				return false;
			}
			// A .sid file keeps its own header setting; other tables are reset and get a header
			// row only if the previous table had one.
			if (strExtension != ".sid")
			{
				m_itiDoc.m_itiTable.m_bSetHeader = false;
				if (bHeader)
					m_itiDoc.m_itiTable.SetHeader(true);
			}
			// Adds the sheet only if loading did not already put one into the control.
			if (fpSpread.Sheets.Count < 1)
				fpSpread.Sheets.Add(m_itiDoc.m_itiTable.m_sheet);
			m_itiDoc.m_bIsModified = true;
			ShowTablePane();
			// Sheet 0 exists here, so its active row is shown at once.
			ShowRow(fpSpread.Sheets[0].ActiveRowIndex);
			UpdateToolStrip();
			return true;
		}

		private void fpSpread_ActiveCellChanged(object sender, EventArgs e)
		{
			if (fpSpread.ActiveSheet != null)
				ShowRow(fpSpread.ActiveSheet.ActiveRowIndex);
		}

		/// <summary>
		/// 表のセルを書き換えたか印刷のチェックを変えたとき：テキスト枠と表リンクの表示を表に合わせる。
		/// チェックが変わると表リンクに出る行が変わるので並べ直す。
		/// </summary>
		private void fpSpread_Change(object sender, ChangeEventArgs e)
		{
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				// Column 0 is the print check column, so e.Column == 0 means the check changed
				// rather than cell text.
				RefreshRow(itiObject, e.Column == 0);
				if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						RefreshRow(itiMember, e.Column == 0);
			}
			m_itiDoc.m_bIsModified = true;
			UpdateToolStrip();
			pictureBox.Invalidate();
		}

		private static void RefreshRow(ItiDrawObject itiObject, bool bCheckChanged)
		{
			ItiTableLink itiLink = itiObject as ItiTableLink;
			if (itiLink != null && bCheckChanged)
				itiLink.BeginRow = itiLink.BeginRow;
			else if (itiLink != null)
				itiLink.Refresh();
			else if (itiObject is ItiRect)
				((ItiRect)itiObject).Refresh();
		}

		/// <summary>フィールドのテキスト枠と表リンクに表の nRow 行目を表示する</summary>
		private void ShowRow(int nRow)
		{
			// No table, or no active row (negative), leaves the frames as they are.
			if (fpSpread.Sheets.Count < 1 || nRow < 0)
				return;
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				ShowRow(itiObject, nRow);
				if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						ShowRow(itiMember, nRow);
			}
			pictureBox.Invalidate();
		}

		private static void ShowRow(ItiDrawObject itiObject, int nRow)
		{
			if (itiObject is ItiTableLink)
				((ItiTableLink)itiObject).BeginRow = nRow;
			else if (itiObject is ItiRect)
			{
				((ItiRect)itiObject).TableRowIndex = nRow;
				((ItiRect)itiObject).Refresh();
			}
		}

		/// <summary>計算式のテキスト枠の式を計算式シートに入れ直して計算し直す</summary>
		public void FormulaRefresh()
		{
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				FormulaRefresh(itiObject);
				if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						FormulaRefresh(itiMember);
			}
			pictureBox.Invalidate();
		}

		private void FormulaRefresh(ItiDrawObject itiObject)
		{
			ItiRect itiRect = itiObject as ItiRect;
			// Only formula-mode frames with an index of at least 1 and a non-empty formula are
			// written.
			if (itiRect == null || itiRect.TextMode != ItiRectTextMode.Formula || itiRect.m_nIndex < 1 || itiRect.Formula == "")
				return;
			// Frame n's formula goes to row n - 1 of column 500, which is SG; frame 3 goes to row
			// 2. Failures are logged and the frame is skipped.
			try
			{
				// 式の "n3" は計算式シートの "SG3"、"tB2" は "B2"
				fpSheetForFormula.SetFormula(itiRect.m_nIndex - 1, 500, itiRect.Formula.Replace("n", "SG").Replace("t", ""));
			}
			catch (Exception ex) { ItiApp.WriteBJYLogFile(ex.ToString()); }
		}
	}
}
