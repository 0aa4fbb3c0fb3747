/*
 * Runs a find and replace dialog over two areas: the text of ItiRect objects in the document's
 * object list, including those one level inside an ItiGroup, and the cells of the spread's single
 * sheet. Next, Replace and Replace All share three cursor fields that remember the last match, so
 * each click resumes after it. Objects are searched first, and only once bIsNoInObject marks them
 * exhausted does the search move on to the table. When no checked area has a further match, the
 * cursors are reset and the user is asked whether to keep the dialog open. The case and width
 * options work by lowercasing both sides and by converting both sides with ItiDocument.JaHalf2Full
 * before comparing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Alvelio.Properties;
using Alvelio.Objects;

namespace Alvelio.PropSheet.Commons
{
	/// <summary>
	/// 置換フォーム
	/// </summary>
	public partial class ReplaceString : Form
	{
		// vars on the object
		int m_nIdxItiRect = -1;
		/// <summary>
		/// Child index inside the ItiGroup at m_nIdxItiRect where the last object match was found.
		/// It only counts when that entry is a group, and FindInObject sets it to -1 when it moves
		/// to another group or finds nothing.
		/// </summary>
		int m_nIdxGroupRect = -1;
		// vars on the table
		int m_nIdxTableCell = -1;

		/// <summary>
		/// Set once the object search runs out of matches, so later clicks go straight to the
		/// table; cleared whenever the cursors are reset. m_nIdxTableCell holds a column-major cell
		/// number that FindInTable and ReplaceInTable decode.
		/// </summary>
		bool bIsNoInObject;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ReplaceString ()
		{
			InitializeComponent ();

			this.textFind.Focus ();

			// Sets the initial enabled state; the CheckedChanged hooks below and
			// textFind_TextChanged keep it current.
			UpdateControls ();
			// The buttons also follow the checked search areas.
			this.checkTable.CheckedChanged += delegate { UpdateControls (); };
			this.checkRect.CheckedChanged += delegate { UpdateControls (); };
		}

		/// <summary>
		/// 検索対象: 状態設定
		/// </summary>
		void UpdateControls () {
			// The table area can only be searched when the spread holds exactly one sheet, the
			// same test FindInTable uses. The object area needs at least one object in the list.
			this.checkTable.Enabled = ItiApp.MainFrame.GetSpread ().Sheets.Count == 1;
			this.checkRect.Enabled = ItiApp.MainFrame.m_itiDoc.m_listObjects.Count > 0;
			// All three action buttons need a non-empty search word and at least one checked area.
			this.butNext.Enabled = this.textFind.Text != "" && (this.checkTable.Checked || this.checkRect.Checked);
			this.butReplace.Enabled = this.butNext.Enabled;
			this.butRplaceAll.Enabled = this.butNext.Enabled;
		}

		/// <summary>
		/// 「次を検索」ボタンの処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void butNext_Click (object sender, EventArgs e)
		{
			string strFind = this.textFind.Text;
			if (strFind == "")
			{
				return;
			}
			if (this.checkRect.Checked && !this.bIsNoInObject)
			{
				// The returned index becomes the new cursor, and the group child index is updated
				// through ref, so the next click resumes after this match.
				this.m_nIdxItiRect = FindInObject (this.m_nIdxItiRect, ref this.m_nIdxGroupRect, strFind);
				if (this.m_nIdxItiRect >= 0)
				{
					return;
				}
				// Objects are exhausted, so this click goes on to the table.
				this.bIsNoInObject = true;
			}
			if (this.checkTable.Checked)
			{
				// The returned cell number becomes the start point for the next call.
				this.m_nIdxTableCell = FindInTable (this.m_nIdxTableCell, strFind);
				if (this.m_nIdxTableCell >= 0)
				{
					return;
				}
			}
			// No checked area has a further match. Clearing the cursors makes the next search wrap
			// round to the first object or cell.
			this.bIsNoInObject = false;
			this.m_nIdxItiRect = -1;
			this.m_nIdxTableCell = -1;
			// The cursors were just reset to -1, so this condition holds whenever at least one
			// area is checked.
			if ((!this.checkTable.Checked && this.checkRect.Checked && this.m_nIdxItiRect < 0) || (!this.checkRect.Checked && this.checkTable.Checked && this.m_nIdxTableCell < 0) || (this.checkRect.Checked && this.m_nIdxItiRect < 0 && this.checkTable.Checked && this.m_nIdxTableCell < 0))
			{
				// Yes keeps the dialog open for another pass from the top; any other answer closes
				// it.
				if (MessageBox.Show (Resources.ReplaceString0, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					return;
				}
				this.Close ();
			}
		}

		/// <summary>
		/// 指定文字の検索(図面内)
		/// </summary>
		/// <param name="nIdxRect">検索開始位置(多角形または添字): 検索した多角形の位置</param>
		/// <param name="nSubGroupIdx">検索開始位置(多角形または添字): ﾞグループの子要素の検索位置(見つからない場合は-1)</param>
		/// <param name="strFind">検索文字列</param>
		/// <returns>見つかった場合の配列添字</returns>
		int FindInObject (int nIdxRect, ref int nSubGroupIdx, string strFind)
		{
			MainFrame mainFrame = ItiApp.MainFrame;

			bool bIdentCaptain = this.checkIdentCaptain.Checked;
			bool bIdentWH = this.checkIdentWH.Checked;
			bool bMatchAll = this.checkMatchAll.Checked;

			// Both the search word and each candidate text get the same normalization, so the
			// comparisons below match across width or case only when the matching option is off.
			strFind = bIdentWH ? strFind : ItiDocument.JaHalf2Full(strFind);
			strFind = bIdentCaptain ? strFind : strFind.ToLower();

			bool bFind;
			string strIti = "";
			try
			{
				// Kept so the group loop can tell whether it is re-entering the group of the
				// previous match.
				int nIdxRectTop = nIdxRect;

				int nIdxPrev = nIdxRect;
				nIdxRect = -1;

				// If the previous match was inside a group, step back one so the loop revisits
				// that group and continues after child nSubGroupIdx. Example: a previous match in
				// group 4, child 2, makes nIdxPrev 3. The loop starts at 4, and since 4 equals
				// nIdxRectTop the child scan starts at 3.
				if (nIdxPrev >= 0 && nIdxPrev < mainFrame.m_itiDoc.m_listObjects.Count && mainFrame.m_itiDoc.m_listObjects [nIdxPrev] is ItiGroup)
				{
					nIdxPrev--;
				}
				for (int i = System.Math.Max (0, nIdxPrev + 1); i < mainFrame.m_itiDoc.m_listObjects.Count; i++)
				{
					if (mainFrame.m_itiDoc.m_listObjects [i] is ItiRect)
					{
						strIti = ((ItiRect)mainFrame.m_itiDoc.m_listObjects [i]).Text;
						strIti = bIdentWH ? strIti : ItiDocument.JaHalf2Full(strIti);
						strIti = bIdentCaptain ? strIti : strIti.ToLower();
						// Match-all compares the whole normalized text; otherwise any occurrence
						// counts.
						if (bMatchAll)
						{
							bFind = strIti == strFind;
						}
						else
						{
							bFind = !(strIti.IndexOf (strFind) == -1);
						}
						if (!bFind)
						{
							continue;
						}
						nIdxRect = i;

						// The hit replaces the current selection, is flagged as selected and is
						// invalidated so it is redrawn. ModifiedProperty is also set.
						mainFrame.m_itiObjView.ClearSelectObjectList (mainFrame.GetPictureBox ());
						mainFrame.m_itiObjView.m_listSelectedObj.Add (mainFrame.m_itiDoc.m_listObjects [nIdxRect]);
						ItiApp.MainFrame.ModifiedProperty = true;
						mainFrame.m_itiDoc.m_listObjects [nIdxRect].SetSelection = true;
						mainFrame.m_itiDoc.m_listObjects [nIdxRect].Invalidate ();
						return nIdxRect;
					}
					if (mainFrame.m_itiDoc.m_listObjects [i] is ItiGroup)
					{
						// A group other than the one holding the previous match is scanned from
						// its first child.
						if (i != nIdxRectTop)
						{
							nSubGroupIdx = -1;
						}
						var groupObj = mainFrame.m_itiDoc.m_listObjects [i] as ItiGroup;
						for (int k = System.Math.Max (0, nSubGroupIdx + 1); k < groupObj.m_listGroupObject.Count; k++)
						{
							// Only direct children are examined; children that are not ItiRect,
							// including nested groups, are skipped.
							if (!(groupObj.m_listGroupObject [k] is ItiRect))
							{
								continue;
							}
							strIti = ((ItiRect)groupObj.m_listGroupObject [k]).Text;
							strIti = bIdentWH ? strIti : ItiDocument.JaHalf2Full(strIti);
							strIti = bIdentCaptain ? strIti : strIti.ToLower();
							if (bMatchAll)
							{
								bFind = strIti == strFind;
							}
							else
							{
								bFind = !(strIti.IndexOf (strFind) == -1);
							}
							if (!bFind)
							{
								continue;
							}
							// For a child hit the group's own index is returned, and the child
							// position goes back through nSubGroupIdx.
							nIdxRect = i;
							nSubGroupIdx = k;

							mainFrame.m_itiObjView.ClearSelectObjectList (mainFrame.GetPictureBox ());
							mainFrame.m_itiObjView.m_listSelectedObj.Add (groupObj.m_listGroupObject [k]);
							ItiApp.MainFrame.ModifiedProperty = true;
							groupObj.m_listGroupObject [k].SetSelection = true;
							groupObj.m_listGroupObject [k].Invalidate ();
							return nIdxRect;
						}
					}
				}
				// Clearing the child index on failure keeps a stale value from being reused when
				// the cursor restarts at -1.
				nSubGroupIdx = -1;
				return -1;
			}
			catch (Exception ex)
			{
				// Errors are logged and reported as no match, which ends the object pass for the
				// caller.
				ItiApp.WriteBJYLogFile (ex.ToString ());
				nSubGroupIdx = -1;
				return -1;
			}
		}

		/// <summary>
		/// 指定文字の検索(表内)
		/// </summary>
		/// <param name="nIdxTable">検索開始セル位置</param>
		/// <param name="strFind">検索文字列</param>
		/// <returns>見つかった場合の配列添字</returns>
		int FindInTable (int nIdxTable, string strFind)
		{
			MainFrame mainFrame = ItiApp.MainFrame;

			bool bIdentCaptain = this.checkIdentCaptain.Checked;
			bool bIdentWH = this.checkIdentWH.Checked;
			bool bMatchAll = this.checkMatchAll.Checked;

			strFind = bIdentWH ? strFind : ItiDocument.JaHalf2Full(strFind);
			strFind = bIdentCaptain ? strFind : strFind.ToLower();

			bool bFind;
			string strTbl = "";
			try
			{
				if (ItiApp.MainFrame.GetSpread ().Sheets.Count == 1)
				{
					SheetView activeSheet = ItiApp.MainFrame.GetSpread ().Sheets [0];
					// Column 0 is never searched: nMaxC counts the columns 1 to ColumnCount - 1,
					// and the decode below adds 1.
					var nMaxC = activeSheet.ColumnCount - 1;
					var nMaxR = activeSheet.RowCount;

					int nR = -1, nC = -1;

					int nIdxPrev = nIdxTable;
					nIdxTable = -1;
					// Cells are numbered down each column in turn: i / RowCount picks the column
					// (plus 1) and i % RowCount the row. Example: with 10 rows, i = 23 gives
					// column 3, row 3. Starting at nIdxPrev + 1 skips the previous match.
					for (int i = System.Math.Max (0, nIdxPrev + 1); i < nMaxC * nMaxR; i++)
					{
						nC = i / nMaxR + 1;
						nR = i % nMaxR;
						// The displayed text is compared, not the stored value.
						strTbl = Convert.ToString (activeSheet.GetText (nR, nC));

						strTbl = bIdentWH ? strTbl : ItiDocument.JaHalf2Full(strTbl);
						strTbl = bIdentCaptain ? strTbl : strTbl.ToLower();
						if (bMatchAll)
						{
							bFind = strTbl == strFind;
						}
						else
						{
							bFind = !(strTbl.IndexOf (strFind) == -1);
						}

						if (bFind)
						{
							// Only the cell stays marked: the cell is made active and scrolled to
							// the centre, the row selector is shown and the table pane is brought
							// up. OnFormClosing hides the row selector again.
							mainFrame.m_itiObjView.ClearSelectObjectList (mainFrame.GetPictureBox ());
							nIdxTable = i;
							activeSheet.SetActiveCell (nR, nC, false);
							activeSheet.FpSpread.ShowActiveCell (FarPoint.Win.Spread.VerticalPosition.Center, FarPoint.Win.Spread.HorizontalPosition.Center);
							activeSheet.ShowRowSelector = true;
							ItiApp.MainFrame.ShowTablePane ();
							return i;
						}
					}
				}
				return -1;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile (ex.ToString ());
				return -1;
			}
		}

		/// <summary>
		/// Finds strFind in strSource with both sides converted by JaHalf2Full. It returns the
		/// length of the occurrence in original source characters and passes its start back in
		/// nStart, so the caller can cut the unconverted text. The outer loop grows a prefix until
		/// its converted form first contains the search word.
		/// </summary>
		public static int GetSourceLength(string strFind, string strSource, ref int nStart)
		{
			int nResult = -1;
			try
			{
				string strFindFull = ItiDocument.JaHalf2Full(strFind);
				for (int nEnd = 0; nEnd < strSource.Length; nEnd++)
				{
					string strHead = ItiDocument.JaHalf2Full(strSource.Substring(0, nEnd + 1));
					if (strHead.IndexOf(strFindFull) < 0)
					{
						continue;
					}
					// Walks the start back from that end and takes the first start whose converted
					// slice still contains the word, which is the shortest span ending at nEnd.
					// Example: if the prefix first matches at nEnd = 5 and the slice from 3 is the
					// first to contain it, nStart = 3 and the result is 3.
					for (int nBegin = nEnd; nBegin >= 0; nBegin--)
					{
						string strPart = ItiDocument.JaHalf2Full(strSource.Substring(nBegin, nEnd + 1 - nBegin));
						if (strPart.IndexOf(strFindFull) != -1)
						{
							nStart = nBegin;
							return nEnd - nBegin + 1;
						}
					}
				}
				// With no occurrence, including an empty source, both outputs are -1. After a
				// logged exception -1 is returned and nStart is left unchanged.
				nStart = -1;
				return -1;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
			return nResult;
		}

		/// <summary>
		/// 文字置き換えファンクション(置き換え)
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void butReplace_Click (object sender, EventArgs e)
		{
			MainFrame mainFrame = ItiApp.MainFrame;

			string strFind = this.textFind.Text;
			string strReplace = this.textReplace.Text;

			bool bChange = false;
			// The object branch also requires a loaded background image, besides a document and a
			// checked object area that is not yet exhausted.
			if (mainFrame.m_itiDoc != null && mainFrame.m_itiDoc.m_bmpBackImage != null && checkRect.Checked && !bIsNoInObject)
			{
				// With no current match, the replacement is applied to whatever is already
				// selected. The first match from the top is then searched, so the next click
				// replaces that one.
				if (m_nIdxItiRect < 0)
				{
					if (ItiApp.MainFrame.m_itiObjView.m_listSelectedObj.Count > 0)
					{
						Region regionInvalidate = new Region();
						foreach (ItiDrawObject drawObject in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
						{					// object is string
							if (drawObject is ItiRect)
							{
								ItiRect itiRect = drawObject as ItiRect;
								// Partial mode replaces occurrences inside the text. Match-all
								// rebuilds the whole text as strReplace with the font size, style,
								// name and colour from the GetFirst* calls.
								if (!this.checkMatchAll.Checked)
								{
									itiRect.ReplaceText (strFind, strReplace, checkIdentCaptain.Checked, checkIdentWH.Checked);
								}
								else
								{
									itiRect.TextFormat = itiRect.MakingFormatText(strReplace, itiRect.GetFirstFontSize (), itiRect.GetFirstFontStyle (), itiRect.GetFirstFontName (), itiRect.GetFirstFontColor ());
								}
							}
							// The clip region of every selected object, text or not, is merged so
							// the picture box repaints them all in one call.
							using (Region regionObject = drawObject.ClipRegion ())
								regionInvalidate.Union (regionObject);
						} 
						ItiApp.MainFrame.GetPictureBox ().Invalidate (regionInvalidate);
						regionInvalidate.Dispose ();
					}
					// Resets the child index so the search below starts from the first object.
					this.m_nIdxGroupRect = -1;
					this.m_nIdxItiRect = FindInObject (this.m_nIdxItiRect, ref this.m_nIdxGroupRect, strFind);
				}
				else
				{
					bChange = ReplaceInItiRect (m_nIdxItiRect, m_nIdxGroupRect, strFind, strReplace);
				}
				// bChange is only set in the else branch, because the branch above has already
				// searched at its end.
				if (bChange)
				{
					this.m_nIdxItiRect = FindInObject (this.m_nIdxItiRect, ref this.m_nIdxGroupRect, strFind);
				}
				if (this.m_nIdxItiRect >= 0)
				{
					return;
				}
				// Objects are exhausted; the table is tried in this same click.
				this.bIsNoInObject = true;
			}
			if (mainFrame.GetSpread ().Sheets.Count > 0 && checkTable.Checked)
			{
				// With the cursor at -1, ReplaceInTable changes nothing yet returns true. So the
				// first click only finds the first matching cell, and the next click replaces it.
				bChange = ReplaceInTable (this.m_nIdxTableCell, strFind, strReplace);
				if (bChange)
				{
					this.m_nIdxTableCell = FindInTable (this.m_nIdxTableCell, strFind);
				}
				if (this.m_nIdxTableCell >= 0)
				{
					return;
				}
			}
			// Same wrap-round and prompt as in butNext_Click.
			this.bIsNoInObject = false;
			this.m_nIdxItiRect = -1;
			this.m_nIdxTableCell = -1;
			if ((!this.checkTable.Checked && this.checkRect.Checked && this.m_nIdxItiRect < 0) || (!this.checkRect.Checked && this.checkTable.Checked && this.m_nIdxTableCell < 0) || (this.checkRect.Checked && this.m_nIdxItiRect < 0 && this.checkTable.Checked && this.m_nIdxTableCell < 0))
			{
				if (MessageBox.Show (Resources.ReplaceString0, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					return;
				}
				this.Close ();
			}
		}

		/// <summary>
		/// 指定文字の置き換え(図面内)
		/// </summary>
		/// <param name="nIdxRect">検索した多角形の位置</param>
		/// <param name="nSubGroupIdx">ﾞグループの子要素の検索位置(見つからない場合は-1)</param>
		/// <param name="strFind">検索文字列</param>
		/// <param name="strReplace">置き換え文字列</param>
		/// <returns>処理結果(true:成功/false:失敗)</returns>
		bool ReplaceInItiRect (int nIdxRect, int nSubGroupIdx, string strFind, string strReplace)
		{
			// Returns true whenever no exception occurs, even when nIdxRect is -1 or a group has
			// no child index and nothing changes. It returns false only after a logged exception.
			try
			{
				ItiRect itiRect = null;

				// Partial mode replaces occurrences using the case and width options. Match-all
				// mode replaces the whole text through UnifiedTextFormat and ignores the options.
				if (!this.checkMatchAll.Checked)
				{
					if (nIdxRect >= 0)
					{
						if (ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] is ItiGroup)
						{
							if (nSubGroupIdx >= 0)
							{
								ItiGroup itiGroup = ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] as ItiGroup;
								itiRect = itiGroup.m_listGroupObject [nSubGroupIdx] as ItiRect;
								itiRect.ReplaceText (strFind, strReplace, checkIdentCaptain.Checked, checkIdentWH.Checked);
							}
						}
						else
						{
							itiRect = ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] as ItiRect;
							itiRect.ReplaceText (strFind, strReplace, checkIdentCaptain.Checked, checkIdentWH.Checked);
						}
					}
				}
				else
				{
					if (nIdxRect >= 0)
					{
						if (ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] is ItiGroup)
						{
							if (nSubGroupIdx >= 0)
							{
								ItiGroup itiGroup = ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] as ItiGroup;
								itiRect = itiGroup.m_listGroupObject [nSubGroupIdx] as ItiRect;
								itiRect.TextFormat = itiRect.UnifiedTextFormat(strReplace);
							}
						}
						else if (ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] is ItiRect)
						{
							itiRect = ItiApp.MainFrame.m_itiDoc.m_listObjects [nIdxRect] as ItiRect;
							itiRect.TextFormat = itiRect.UnifiedTextFormat(strReplace);
						}
					}
				}
				if (itiRect != null)
				{
					// Only the changed object is invalidated for redraw.
					itiRect.Invalidate ();
				}
				return true;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile (ex.ToString ());
				return false;
			}
		}

		/// <summary>
		/// 指定文字置き換え(表内)
		/// </summary>
		/// <param name="nIdxTable">検索セル位置</param>
		/// <param name="strFind">検索文字列</param>
		/// <param name="strReplace">置き換え文字列</param>
		/// <returns>処理結果(true:成功/false:失敗)</returns>
		bool ReplaceInTable (int nIdxTable, string strFind, string strReplace)
		{
			// With no sheet the call reports failure, which also stops the table loop in
			// butRplaceAll_Click.
			if (ItiApp.MainFrame.GetSpread ().Sheets.Count < 1)
			{
				return false;
			}

			bool bIdentCaptain = this.checkIdentCaptain.Checked;
			bool bIdentWH = this.checkIdentWH.Checked;
			bool bMatchAll = this.checkMatchAll.Checked;

			// Same normalization as FindInTable.
			strFind = bIdentWH ? strFind : ItiDocument.JaHalf2Full(strFind);
			strFind = bIdentCaptain ? strFind : strFind.ToLower();

			try
			{
				SheetView activeSheet = ItiApp.MainFrame.GetSpread ().Sheets [0];
				// Exactly one sheet and a checked table area are required; otherwise nothing
				// changes and true is returned.
				if (checkTable.Checked && ItiApp.MainFrame.GetSpread ().Sheets.Count == 1)
				{
					var nMaxR = activeSheet.RowCount;

					if (nIdxTable >= 0)
					{
						// Same column-major decode as FindInTable, with column 0 skipped.
						var nC = nIdxTable / nMaxR + 1;
						var nR = nIdxTable % nMaxR;

						// The stored value is read here, whereas FindInTable matched the displayed
						// text.
						string strSrc = Convert.ToString(activeSheet.GetValue(nR, nC));
						int nStart = 0;
						string strDes = "";

						string strWork = strSrc;
						int nLen = GetSourceLength(strFind, strSrc, ref nStart);

						if (!bMatchAll)
						{
							// Rebuilds the cell text left to right. Each occurrence is cut out of
							// strWork, the text before it plus strReplace goes to strDes, and the
							// rest is searched again. Example with width distinction, find "-" and
							// replace "+": "a-b-c" gives "a+" and "b-c", then "a+b+" and "c", and
							// finally "a+b+c".
							while (strWork.Length > 0)
							{
								// With width distinction a plain IndexOf is used and the match
								// length is the search word's. Without it, GetSourceLength gives
								// the length in unconverted characters. Either way only the search
								// copy is lowercased, so unmatched text keeps its case.
								if (this.checkIdentWH.Checked)
								{
									nStart = (this.checkIdentCaptain.Checked ? strWork : strWork.ToLower()).IndexOf(strFind);
									nLen = strFind.Length;
								}
								else
								{
									nLen = GetSourceLength(strFind, this.checkIdentCaptain.Checked ? strWork : strWork.ToLower(), ref nStart);
								}

								// A missing or zero-length match appends the rest and empties
								// strWork, which ends the loop, so an empty search word cannot
								// loop forever.
								if (nLen < 1 || nStart < 0)
								{
									strDes = strDes + strWork;
									strWork = "";
								}
								else
								{
									strDes = strDes + strWork.Substring (0, nStart) + strReplace;
									strWork = strWork.Substring (nStart + nLen, strWork.Length - (nStart + nLen));
								}
							}
						}
						else
						{
							// Match-all replaces the whole cell.
							strDes = strReplace;
						}

						// When separators are off, or the result is not numeric, the string is
						// stored with SetValue.
						if (ItiApp.MainFrame.m_itiDoc.m_itiTable.m_bSetSeperator)
						{
							if (ItiApp.IsNumeric (strDes, false))
							{
								//一旦セパレータ付数値文字列に設定し
								//Excel同様カンマ区切り解除、
								//及び必要なﾀﾞｯﾌﾞﾙｾﾙﾌﾟﾛﾊﾟﾃｨと
								//dataTypeに従って値を設定する。
								activeSheet.SetText(nR, nC, strDes); 
							}
							else
							{
								activeSheet.SetValue (nR, nC, strDes);
							}
						}
						else
						{
							activeSheet.SetValue (nR, nC, strDes);
						}
						// Refreshes the document objects after the cell change.
						ItiApp.MainFrame.RefreshObjects (false);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile (ex.ToString ());
				return false;
			}
		}

		/// <summary>
		/// 検索フィールド変更時の処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void textFind_TextChanged (object sender, EventArgs e)
		{
			UpdateControls ();
			// A new search word makes the remembered positions meaningless, so the next search
			// restarts at the first object.
			this.bIsNoInObject = false;
			this.m_nIdxItiRect = -1;
			this.m_nIdxTableCell = -1;
		}

		/// <summary>
		/// 置換フィールド変更時の処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void textReplace_TextChanged(object sender, EventArgs e)
		{
			UpdateControls();
			// Same reset when the replacement word changes.
			this.bIsNoInObject = false;
			this.m_nIdxItiRect = -1;
			this.m_nIdxTableCell = -1;
		}

		/// <summary>
		/// 「すべて置換」ボタンの処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void butRplaceAll_Click (object sender, EventArgs e)
		{
			string strFind = textFind.Text;
			string strReplace = this.textReplace.Text;

			// Starts both passes from the top. m_nIdxGroupRect needs no reset, because
			// FindInObject clears it for any group when starting from -1.
			this.bIsNoInObject = false;
			this.m_nIdxItiRect = -1;
			this.m_nIdxTableCell = -1;
			if (checkRect.Checked)
			{
				// Each round finds the next match after the previous one and replaces it. Because
				// the search resumes after the match, text added by a replacement is not searched
				// again in this pass. The loop ends when no match remains or a replacement fails.
				do
				{
					this.m_nIdxItiRect = this.FindInObject (this.m_nIdxItiRect, ref this.m_nIdxGroupRect, strFind);
					if (this.m_nIdxItiRect >= 0 && !this.ReplaceInItiRect (this.m_nIdxItiRect, this.m_nIdxGroupRect, strFind, strReplace))
					{
						break;
					}
				}
				while (this.m_nIdxItiRect >= 0);
			}
			if (checkTable.Checked)
			{
				do
				{
					// Same loop for the table, one replacement pass per matching cell.
					this.m_nIdxTableCell = this.FindInTable (this.m_nIdxTableCell, strFind);
					if (this.m_nIdxTableCell >= 0 && !this.ReplaceInTable (this.m_nIdxTableCell, strFind, strReplace))
					{
						break;
					}
				}
				while (this.m_nIdxTableCell >= 0);
			}
			// Leaves the cursors reset so a later Next starts from the top; no prompt is shown
			// here.
			this.bIsNoInObject = false;
			this.m_nIdxItiRect = -1;
			this.m_nIdxTableCell = -1;
		}

		/// <summary>
		/// 「閉じる」ボタンの処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void butClose_Click (object sender, EventArgs e)
		{
			// Esc also lands here, because this button is the form's CancelButton.
			this.Close ();
		}

		/// <summary>
		/// フォームクローズ時の処理
		/// </summary>
		/// <param name="e">引数</param>
		protected override void OnFormClosing (FormClosingEventArgs e)
		{
			// Hides the row selector that FindInTable turns on for a match; this is skipped when
			// the spread has no active sheet.
			if (ItiApp.MainFrame.GetSpread().ActiveSheet == null)
			{
				return;
			}
			SheetView activeSheet = ItiApp.MainFrame.GetSpread ().Sheets [0];
			activeSheet.ShowRowSelector = false;
		}
	}
}
