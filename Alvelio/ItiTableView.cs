/*
 * Builds the merge-data grid from a CSV file, an Excel workbook or the tagged text of older table
 * formats. Every path goes through MakeSheet, which turns a list of value rows into a new
 * SheetView with a check column in front, and ShowSheet then puts that sheet into the visible
 * spreadsheet control. m_sheet is the only copy the class holds and is replaced only when a load
 * succeeds. SetHeader later moves the first data row into or out of the column headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ExcelDataReader;
using FarPoint.Win.Spread;

namespace Alvelio
{
	/// <summary>
	/// 差し込みデータの表（文書と一緒に保存される）。0 列目は印刷する行のチェック、1 列目からがデータ。
	/// データ列 c の列ラベルは c - 1 列目の A1 の列名（1 列目が "A"）で、表リンクのセルは計算式シートの
	/// その列に入る。見出しがあるとき（m_bSetHeader）は列の見出しに項目名が入る。
	/// </summary>
	[Serializable]
	internal class ItiTableView
	{
		public SheetView m_sheet = null;
		/// <summary>データの 1 行目を列の見出しにしている</summary>
		public bool m_bSetHeader = false;
		/// <summary>数値を桁区切りつきの文字列として入れる（置換で数値を書き戻すとき）</summary>
		public bool m_bSetSeperator = false;

		/// <summary>
		/// CSV を読んで表を作る。nCodePage が 0 のときは UTF-8 かどうかを調べ、違えばシステムの
		/// コードページで読む。"" で囲んだ項目はカンマや改行を含められる。bShow のときは表の画面に出す。
		/// 1 行目もデータのまま読む（見出しにするのは SetHeader）。
		/// </summary>
		public bool MakeDataTable(string strFileName, int nCodePage, bool bShow)
		{
			try
			{
				Encoding enc;
				if (nCodePage != 0)
					enc = Encoding.GetEncoding(nCodePage);
				else
				{
					// The file is opened here only to test its bytes for UTF-8, and the stream is
					// closed before the real read.
					using (FileStream fileStream = File.OpenRead(strFileName))
						enc = ItiApp.IsUTF8(fileStream) ? Encoding.UTF8 : Encoding.Default;
				}
				string strText;
				// The third argument lets a byte-order mark, if present, override the encoding
				// chosen above.
				using (StreamReader reader = new StreamReader(strFileName, enc, true))
					strText = reader.ReadToEnd();

				List<List<object>> listRows = new List<List<object>>();
				foreach (List<string> listFields in ParsingCsv(strText))
					listRows.Add(new List<object>(listFields.ToArray()));
				if (!MakeSheet(listRows, null))
					return false;
				if (bShow)
					ShowSheet();
				return true;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				return false;
			}
		}

		/// <summary>Excel（.xls、.xlsx）の最初のシートを読んで表を作り、表の画面に出す</summary>
		public bool MakeExcelTable(string strFileName)
		{
			try
			{
				List<List<object>> listRows = new List<List<object>>();
				using (FileStream fileStream = File.Open(strFileName, FileMode.Open, FileAccess.Read))
				using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(fileStream))
				{
					while (reader.Read())
					{
						List<object> listValues = new List<object>();
						// FieldCount is read for each row, so rows may differ in length and
						// MakeSheet pads to the widest. Values keep the types the reader returns,
						// unlike CSV fields, which stay strings.
						for (int i = 0; i < reader.FieldCount; i++)
							listValues.Add(reader.GetValue(i));
						listRows.Add(listValues);
					}
				}
				if (!MakeSheet(listRows, null))
					return false;
				ShowSheet();
				return true;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// 変換した旧形式の表（.sid と .tp2/.tp3 の m_pTable）を読んで表を作り、表の画面に出す。
		/// 値は "\r\r\n" で区切った &lt;tag&gt;value&lt;/tag&gt; のレコード：
		/// &lt;m_bSetSeperator&gt;0 か 1、&lt;Header&gt;列の見出し（カンマ区切り、あれば m_bSetHeader）、
		/// &lt;Row&gt;1 行ずつ、先頭が印刷のチェック（1 か 0）で続いてデータ（カンマ区切り、CSV と同じく
		/// "" で囲める）。
		/// </summary>
		public void ParsingItiXML(string strValue)
		{
			string strItor = strValue;
			string strBody, strTag;
			int nBegin, nEnd;
			List<string> listHeader = null;
			List<List<object>> listRows = new List<List<object>>();
			List<bool> listChecks = new List<bool>();
			try
			{
				while (strItor.Length > 0)
				{
					// Records end with "\r\r\n". The last one may have no terminator, so nEnd
					// falls back to the text length and Remove is capped at that length, which
					// ends the loop.
					nEnd = strItor.IndexOf("\r\r\n");
					if (nEnd < 0)
						nEnd = strItor.Length;
					strBody = strItor.Substring(0, nEnd);
					strItor = strItor.Remove(0, Math.Min(strItor.Length, nEnd + 3));
					nBegin = strBody.IndexOf("<");
					if (nBegin < 0)
						continue;
					nEnd = strBody.IndexOf(">", nBegin);
					if (nEnd < 0)
						continue;
					strTag = strBody.Substring(nBegin + 1, nEnd - nBegin - 1);
					nBegin = nEnd + 1;
					// The body runs to the last matching close tag. A record with no close tag
					// gives -1, which is less than nBegin, and is skipped, as is a record with no
					// '<...>' tag.
					nEnd = strBody.LastIndexOf("</" + strTag + ">");
					if (nEnd < nBegin)
						continue;
					strBody = strBody.Substring(nBegin, nEnd - nBegin);

					// Unknown tags are ignored. For example <Row>1,abc,"d,e"</Row> gives the
					// fields 1, abc and d,e: the row is checked and its data is abc and d,e.
					switch (strTag)
					{
						case "m_bSetSeperator":
							m_bSetSeperator = Convert.ToInt32(strBody) != 0;
							break;
						case "Header":
							listHeader = ParsingCsvLine(strBody);
							break;
						case "Row":
							List<string> listFields = ParsingCsvLine(strBody);
							// ParsingCsvLine always returns at least one field, so element 0
							// exists even for an empty row. listChecks and listRows grow together,
							// so their indexes match in MakeSheet.
							listChecks.Add(listFields[0].Trim() == "1");
							listFields.RemoveAt(0);
							listRows.Add(new List<object>(listFields.ToArray()));
							break;
					}
				}
				if (!MakeSheet(listRows, listChecks))
					return;
				m_bSetHeader = false;
				if (listHeader != null)
				{
					for (int c = 0; c < listHeader.Count && c + 1 < m_sheet.ColumnCount; c++)
						m_sheet.ColumnHeader.Cells[0, c + 1].Value = listHeader[c];
					m_bSetHeader = true;
				}
				ShowSheet();
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}

		/// <summary>
		/// bHeader のときはデータの 1 行目を列の見出しにしてその行を除き、そうでなければ見出しを
		/// 1 行目のデータに戻す。今と同じ状態なら何もしない。
		/// </summary>
		public void SetHeader(bool bHeader)
		{
			if (m_sheet == null || m_bSetHeader == bHeader)
				return;
			if (bHeader)
			{
				if (m_sheet.RowCount < 1)
					return;
				// Column 0 is the check column and gets no header; the first row's check is lost
				// when that row is removed.
				for (int c = 1; c < m_sheet.ColumnCount; c++)
					m_sheet.ColumnHeader.Cells[0, c].Value = m_sheet.GetText(0, c);
				m_sheet.RemoveRows(0, 1);
			}
			else
			{
				// Inserting at row 0 pushes the old first data row to row 1, which is where the
				// new row copies its cell types from. The restored row is always checked.
				m_sheet.AddRows(0, 1);
				m_sheet.Cells[0, 0].CellType = m_sheet.GetCellType(1, 0);
				m_sheet.SetValue(0, 0, true);
				for (int c = 1; c < m_sheet.ColumnCount; c++)
				{
					m_sheet.Cells[0, c].CellType = m_sheet.GetCellType(1, c);
					m_sheet.SetValue(0, c, m_sheet.ColumnHeader.Cells[0, c].Value);
					m_sheet.ColumnHeader.Cells[0, c].Value = null;
				}
			}
			m_bSetHeader = bHeader;
		}

		/// <summary>
		/// 行の値から m_sheet を作る。0 列目はチェック（listChecks がなければすべて印刷する）、
		/// データのセルは Enter で改行できる CustomCellType。行がなければ false。
		/// </summary>
		private bool MakeSheet(List<List<object>> listRows, List<bool> listChecks)
		{
			// The widest row sets the column count; shorter rows leave their last cells empty but
			// still get the data cell type.
			int nColumnCount = 0;
			foreach (List<object> listValues in listRows)
				nColumnCount = Math.Max(nColumnCount, listValues.Count);
			if (listRows.Count < 1 || nColumnCount < 1)
				return false;

			SheetView sheet = new SheetView();
			sheet.RowCount = listRows.Count;
			sheet.ColumnCount = nColumnCount + 1;
			CustomCheckCellType checkCellType = new CustomCheckCellType();
			CustomCellType cellType = new CustomCellType();
			for (int r = 0; r < listRows.Count; r++)
			{
				sheet.Cells[r, 0].CellType = checkCellType;
				sheet.SetValue(r, 0, listChecks == null || listChecks[r]);
				for (int c = 0; c < nColumnCount; c++)
				{
					sheet.Cells[r, c + 1].CellType = cellType;
					if (c < listRows[r].Count)
						sheet.SetValue(r, c + 1, listRows[r][c]);
				}
			}
			sheet.Columns[0].Label = "";
			for (int c = 1; c < sheet.ColumnCount; c++)
				sheet.Columns[c].Label = ColumnLetter(c - 1);
			m_sheet = sheet;
			return true;
		}

		/// <summary>表の画面（コマンドライン印刷では ItiApp.fpSpread）のシートを m_sheet にする</summary>
		private void ShowSheet()
		{
			FpSpread spread;
			if (ItiApp.IsProcessCommandLine)
				spread = ItiApp.fpSpread;
			else
				spread = ItiApp.MainFrame != null ? ItiApp.MainFrame.GetSpread() : null;
			if (spread == null)
				return;
			spread.Sheets.Clear();
			spread.Sheets.Add(m_sheet);
		}

		/// <summary>0 は "A"、25 は "Z"、26 は "AA"</summary>
		private static string ColumnLetter(int nColumn)
		{
			string strName = "";
			// Counts in base 26 with no zero digit. For 26: nColumn becomes 27, (27 - 1) % 26 = 0
			// gives 'A', then (27 - 1) / 26 = 1 gives another 'A', and (1 - 1) / 26 = 0 ends the
			// loop, so the result is "AA".
			for (nColumn++; nColumn > 0; nColumn = (nColumn - 1) / 26)
				strName = (char)('A' + (nColumn - 1) % 26) + strName;
			return strName;
		}

		/// <summary>CSV を行ごとの項目に分ける。"" で囲んだ項目の中ではカンマと改行も項目のうち、"" は " 1 つ。</summary>
		private static List<List<string>> ParsingCsv(string strText)
		{
			List<List<string>> listRows = new List<List<string>>();
			List<string> listFields = new List<string>();
			StringBuilder sbField = new StringBuilder();
			bool bQuoted = false;
			for (int i = 0; i < strText.Length; i++)
			{
				char ch = strText[i];
				// Inside quotes every character is literal, commas and line breaks included. A
				// quote followed by another quote adds one quote; any other quote ends the quoted
				// part and the field goes on unquoted, so ab"c,d"e gives abc,de.
				if (bQuoted)
				{
					if (ch != '"')
						sbField.Append(ch);
					else if (i + 1 < strText.Length && strText[i + 1] == '"')
						sbField.Append(strText[++i]);
					else
						bQuoted = false;
				}
				else if (ch == '"')
					bQuoted = true;
				else if (ch == ',')
				{
					listFields.Add(sbField.ToString());
					sbField.Length = 0;
				}
				else if (ch == '\r' || ch == '\n')
				{
					// CR LF counts as one line break. A lone CR or LF also ends the row, and an
					// empty line gives a row with one empty field.
					if (ch == '\r' && i + 1 < strText.Length && strText[i + 1] == '\n')
						i++;
					listFields.Add(sbField.ToString());
					sbField.Length = 0;
					listRows.Add(listFields);
					listFields = new List<string>();
				}
				else
					sbField.Append(ch);
			}
			// The last row is added only if it has content, so text that ends in a line break
			// yields no trailing empty row.
			if (sbField.Length > 0 || listFields.Count > 0)
			{
				listFields.Add(sbField.ToString());
				listRows.Add(listFields);
			}
			return listRows;
		}

		/// <summary>1 行の CSV の項目（空なら空の項目 1 つ）</summary>
		private static List<string> ParsingCsvLine(string strText)
		{
			List<List<string>> listRows = ParsingCsv(strText);
			return listRows.Count > 0 ? listRows[0] : new List<string>(new string[] { "" });
		}
	}
}
