/*
 * A modeless-style find dialog that steps through text-bearing drawing objects and then cells of
 * the single table sheet, selecting one hit per click of the next button. butNext_Click drives
 * each round: FindInObject walks the document's object list, descending one level into groups, and
 * FindInTable walks the table column by column. The last hit positions are kept in fields so each
 * click resumes just after the previous hit. When both areas are exhausted, all positions are
 * reset and the user is asked whether to continue, so the next click starts again from the top.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Alvelio.Objects;


namespace Alvelio.PropSheet.Commons
{
    /// <summary>
    /// 検索するダイアログボックス。
    /// </summary>
    public class FindString : Form
    {

	private System.ComponentModel.IContainer components;

        private Label	label1;
        private GroupBox	groupBox1;
	private CheckBox	checkRect;
	private CheckBox	checkTable;
        private CheckBox	checkIdentCaptain;
        private CheckBox	checkMatchAll;
        private CheckBox	checkIdentWH;
        private TextBox		textFind;
	private Button		butNext;
	private Button		butClose;
        /// <summary>
        /// Set once the object area has no more hits in the current round, so later clicks skip
        /// straight to the table. Cleared when a round ends or the search text changes.
        /// </summary>
        private bool		bIsNoInObject;

        /// <summary>
        /// すべての使用されているリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it was created; base.Dispose must still run in both
            // cases.
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
		this.label1 = new System.Windows.Forms.Label();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.checkTable = new System.Windows.Forms.CheckBox();
		this.checkRect = new System.Windows.Forms.CheckBox();
		this.checkIdentCaptain = new System.Windows.Forms.CheckBox();
		this.checkMatchAll = new System.Windows.Forms.CheckBox();
		this.checkIdentWH = new System.Windows.Forms.CheckBox();
		this.textFind = new System.Windows.Forms.TextBox();
		this.butNext = new System.Windows.Forms.Button();
		this.butClose = new System.Windows.Forms.Button();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(11, 17);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(64, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "検索単語 : ";
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.checkTable);
		this.groupBox1.Controls.Add(this.checkRect);
		this.groupBox1.Location = new System.Drawing.Point(14, 49);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(110, 70);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "検索領域";
		// 
		// checkTable
		// 
		this.checkTable.AutoSize = true;
		this.checkTable.Checked = true;
		this.checkTable.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkTable.Location = new System.Drawing.Point(6, 42);
		this.checkTable.Name = "checkTable";
		this.checkTable.Size = new System.Drawing.Size(66, 17);
		this.checkTable.TabIndex = 1;
		this.checkTable.Text = "表データ";
		this.checkTable.UseVisualStyleBackColor = true;
		// 
		// checkRect
		// 
		this.checkRect.AutoSize = true;
		this.checkRect.Checked = true;
		this.checkRect.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkRect.Location = new System.Drawing.Point(6, 19);
		this.checkRect.Name = "checkRect";
		this.checkRect.Size = new System.Drawing.Size(101, 17);
		this.checkRect.TabIndex = 0;
		this.checkRect.Text = "文字オブジェクト";
		this.checkRect.UseVisualStyleBackColor = true;
		// 
		// checkIdentCaptain
		// 
		this.checkIdentCaptain.AutoSize = true;
		this.checkIdentCaptain.Location = new System.Drawing.Point(134, 56);
		this.checkIdentCaptain.Name = "checkIdentCaptain";
		this.checkIdentCaptain.Size = new System.Drawing.Size(169, 17);
		this.checkIdentCaptain.TabIndex = 1;
		this.checkIdentCaptain.Text = "大文字と小文字を 区別する。";
		this.checkIdentCaptain.UseVisualStyleBackColor = true;
		// 
		// checkMatchAll
		// 
		this.checkMatchAll.AutoSize = true;
		this.checkMatchAll.Location = new System.Drawing.Point(134, 79);
		this.checkMatchAll.Name = "checkMatchAll";
		this.checkMatchAll.Size = new System.Drawing.Size(258, 17);
		this.checkMatchAll.TabIndex = 2;
		this.checkMatchAll.Text = "完全な同一オブジェクトまたはｾﾙだけを検索する。";
		this.checkMatchAll.UseVisualStyleBackColor = true;
		// 
		// checkIdentWH
		// 
		this.checkIdentWH.AutoSize = true;
		this.checkIdentWH.Location = new System.Drawing.Point(134, 102);
		this.checkIdentWH.Name = "checkIdentWH";
		this.checkIdentWH.Size = new System.Drawing.Size(139, 17);
		this.checkIdentWH.TabIndex = 3;
		this.checkIdentWH.Text = "全角/半角を区別する。";
		this.checkIdentWH.UseVisualStyleBackColor = true;
		// 
		// textFind
		// 
		this.textFind.Location = new System.Drawing.Point(81, 14);
		this.textFind.Name = "textFind";
		this.textFind.Size = new System.Drawing.Size(311, 20);
		this.textFind.TabIndex = 0;
		this.textFind.TextChanged += new System.EventHandler(this.textFindString_TextChanged);
		// 
		// butNext
		// 
		this.butNext.Location = new System.Drawing.Point(424, 33);
		this.butNext.Name = "butNext";
		this.butNext.Size = new System.Drawing.Size(75, 23);
		this.butNext.TabIndex = 4;
		this.butNext.Text = "次を検索";
		this.butNext.UseVisualStyleBackColor = true;
		this.butNext.Click += new System.EventHandler(this.butNext_Click);
		// 
		// butClose
		// 
		this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.butClose.Location = new System.Drawing.Point(424, 75);
		this.butClose.Name = "butClose";
		this.butClose.Size = new System.Drawing.Size(75, 23);
		this.butClose.TabIndex = 5;
		this.butClose.Text = "閉じる";
		this.butClose.UseVisualStyleBackColor = true;
		this.butClose.Click += new System.EventHandler(this.butClose_Click);
		// 
		// FindString
		// 
		this.AcceptButton = this.butNext;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.butClose;
		this.ClientSize = new System.Drawing.Size(514, 135);
		this.Controls.Add(this.butClose);
		this.Controls.Add(this.butNext);
		this.Controls.Add(this.textFind);
		this.Controls.Add(this.checkIdentWH);
		this.Controls.Add(this.checkMatchAll);
		this.Controls.Add(this.checkIdentCaptain);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.label1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FindString";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "検索";
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Holds the list index of the last hit, not the next index to test: searches start at this
        /// value plus one, and -1 means from the beginning.
        /// </summary>
        private int m_nIdxItiRect = -1;         // 図形のListの、検索をはじめる位置
        /// <summary>
        /// Index of the last hit inside the group found at m_nIdxItiRect; meaningful only while
        /// that index points at an ItiGroup.
        /// </summary>
        private int m_nIdxGroupRect = -1;       // グループ図形の中の、検索をはじめる位置
        private int m_nIdxTableCell = -1;       // 表データの、検索をはじめる位置


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FindString()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            // フォームが開いたら、検索文字列にフォーカスを設定しておく。
            textFind.Focus();

            // Runs before the CheckedChanged handlers are attached, so the initial enabled states
            // come from this call.
            UpdateControls();
            // The button also follows the checked search areas.
            checkTable.CheckedChanged += delegate { UpdateControls(); };
            checkRect.CheckedChanged += delegate { UpdateControls(); };
        }

        /// <summary>
        /// コントロールの状態を制御する。
        /// </summary>
        private void UpdateControls()
        {
            // Table search needs exactly one sheet, matching the check in FindInTable. Disabling a
            // box does not uncheck it, so a checked but disabled box still takes part in the
            // search.
            checkTable.Enabled = ItiApp.MainFrame.GetSpread().Sheets.Count == 1;
            checkRect.Enabled = ItiApp.MainFrame.m_itiDoc.m_listObjects.Count > 0;
            butNext.Enabled = textFind.Text != "" && (checkTable.Checked || checkRect.Checked);
        }


        /// <summary>
        /// [次を検索]ボタンをクリックしたら呼ばれるハンドラ。
        /// </summary>
        private void butNext_Click(object sender, EventArgs e)
        {
            // The option boxes are read on every click rather than stored, so changing them
            // mid-series affects only the next step.
            string	strFind = textFind.Text;

            if (strFind == "")
                return;

		// オブジェクト領域を検索するなら
            if (checkRect.Checked && !bIsNoInObject)
            {
                // m_nIdxGroupRect is passed by ref so FindInObject can record or clear the
                // position inside a group along with the list index.
                m_nIdxItiRect = FindInObject(m_nIdxItiRect, ref m_nIdxGroupRect, strFind);

                if (m_nIdxItiRect >= 0) {
			// 検索文字があったなら、終了
                    return;
                }
                else {
			// 検索文字がなかったなら、オブジェクトの検索を終える
                    bIsNoInObject = true;
                }
            }
            // 表データも検索するなら
            if (checkTable.Checked)
            {
                // Resumes after the last cell hit; -1 starts at the first searchable cell.
                m_nIdxTableCell = FindInTable(m_nIdxTableCell, strFind);

                if (m_nIdxTableCell >= 0) {
			// 検索文字があったなら、終了
                    return;
                }
            }

            // Reached only when neither area produced a hit, so the whole search state is reset
            // and the next click starts a new round from the top.
            bIsNoInObject = false;
            m_nIdxItiRect = -1;
            m_nIdxTableCell = -1;

            // Both indices were just set to -1, so this holds whenever at least one area box is
            // checked, and is false only when neither is.
            if (checkTable.Checked == false  &&  checkRect.Checked == true  &&  m_nIdxItiRect < 0  ||
                checkRect.Checked == false  &&  checkTable.Checked == true  &&  m_nIdxTableCell < 0  ||
                checkRect.Checked == true && m_nIdxItiRect < 0  &&  checkTable.Checked == true  &&  m_nIdxTableCell < 0)
            {
                // Answering Yes keeps the dialog open with the reset state; No falls through to
                // Close.
                var dr = MessageBox.Show(Alvelio.Properties.Resources.ReplaceString0, Application.ProductName, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes) {
                    return;
                }

                // Closing runs OnFormClosing, which hides the table's row selector again.
                Close();
            }
        }

        /// <summary>
        /// オブジェクトの中から、入力された文字を検索する
        /// </summary>
        /// <param name="nIdxRect">Listの検索を始める位置</param>
        /// <param name="nSubGroupIdx">グループ図形の中の、検索を始める位置</param>
        /// <param name="strFind">検索文字</param>
        /// <returns>検索された位置(不明ならー１)</returns>
        private int FindInObject(int nIdxRect, ref int nSubGroupIdx, string strFind)
        {
            // The search text is normalised the same way as each candidate text below, so both
            // sides are compared in the same form.
            MainFrame  f = ItiApp.MainFrame;
                    // 大文字・小文字を区別するか
            bool	bCaptain = checkIdentCaptain.Checked;
                    // 全角・半角を区別するか
            bool	bWidthHarf = checkIdentWH.Checked;
                    // 単語の完全一致、部分一致の判定
            bool	bMatch = checkMatchAll.Checked;

                    // 「全角・半角を区別しない」場合、アルファベットは半角、カタカナ数字は全角に変換
            strFind = bWidthHarf ? strFind : ItiDocument.JaHalf2Full(strFind);
                    // 「大文字・小文字を区別しない」場合、小文字に変換
            strFind = bCaptain ? strFind : strFind.ToLower();

		// 図形の文字内に検索文字があるかどうか
            bool bIsValid;
		// 比較する図形の文字バッファ
            string strRect = "";
// 検索をする　グループの場合で比較
            try
            {
                // Remembers which group held the previous hit, so its inner position is kept only
                // when the loop reaches that same group again.
                int         nIdxRectBase = nIdxRect;
		// グループの場合、検索する領域は図形の外とｸﾞﾙｰﾌﾟ内の両方 
                int         nIdxPrev = nIdxRect;
                // Cleared so that falling off the end of the list returns -1.
                nIdxRect = -1;

                // 最初の図形がグループだったら
                if (nIdxPrev >= 0  &&  nIdxPrev < f.m_itiDoc.m_listObjects.Count)
                {
                    // Stepping back one makes the loop revisit the group that held the last hit
                    // and continue inside it. Example: last hit in group 3, member 1 gives
                    // nIdxPrev 2, the loop starts at 3, and the inner loop starts at member 2. A
                    // plain object hit at 3 instead starts the loop at 4.
                    if (f.m_itiDoc.m_listObjects[nIdxPrev] is ItiGroup)
                    {
                        nIdxPrev--;
                    }
                }

		// 前回検索した要素の次から重複をせずに検索する。
                for (int i = Math.Max(0, nIdxPrev + 1);i < f.m_itiDoc.m_listObjects.Count;i++)
                {
                    if (f.m_itiDoc.m_listObjects[i] is ItiRect)
                    {
                        strRect = ((ItiRect)f.m_itiDoc.m_listObjects[i]).Text;
                        // 「全角・半角を区別しない」場合、アルファベットは半角、カタカナ数字は全角に変換
                        strRect = bWidthHarf ? strRect : ItiDocument.JaHalf2Full(strRect);
                        // 「大文字・小文字を区別しない」場合、小文字に変換
                        strRect = bCaptain ? strRect : strRect.ToLower();

                        // Exact match compares the whole normalised text; otherwise any substring
                        // occurrence counts.
                        bIsValid = bMatch ? (strRect == strFind) : (strRect.IndexOf(strFind) != -1);

                        if (!bIsValid)
                            continue;

                        // Only one hit is selected at a time: the previous selection is cleared
                        // before adding this object.
                        nIdxRect = i;

                        // 画面上で、オブジェクトを選択状態にする。
                        f.m_itiObjView.ClearSelectObjectList(f.GetPictureBox());

                        f.m_itiObjView.m_listSelectedObj.Add(f.m_itiDoc.m_listObjects[nIdxRect]);
                        ItiApp.MainFrame.ModifiedProperty = true;
			// 選択状態にする
                        f.m_itiDoc.m_listObjects[nIdxRect].SetSelection = true;
			// 再描画
                        f.m_itiDoc.m_listObjects[nIdxRect].Invalidate();
                        return nIdxRect;
                    }
                    else
                    {
                        // グループの場合
                        if (f.m_itiDoc.m_listObjects[i] is ItiGroup)
                        {
                            // 前回検索したグループでなければ、グループ内の検索位置を初期化する。
                            if (i != nIdxRectBase)
                                nSubGroupIdx = -1;

                            var pG = f.m_itiDoc.m_listObjects[i] as ItiGroup;

                            // その中のオブジェクトも順々に調べる。
                            for (int j = Math.Max(0, nSubGroupIdx + 1);j < pG.m_listGroupObject.Count;j++)
                            {
                                if (pG.m_listGroupObject[j] is ItiRect)
                                {
                                    strRect = ((ItiRect)pG.m_listGroupObject[j]).Text;
                                    // 「全角・半角を区別しない」場合、アルファベットは半角、カタカナ数字は全角に変換
                                    strRect = bWidthHarf ? strRect : ItiDocument.JaHalf2Full(strRect);
                                    // 「大文字・小文字を区別しない」場合、小文字に変換
                                    strRect = bCaptain ? strRect : strRect.ToLower();

                                    // 判定
                                    bIsValid = bMatch ? (strRect == strFind) : (strRect.IndexOf(strFind) != -1);

                                    if (bIsValid)
                                    {
                                        nIdxRect = i;
                                        nSubGroupIdx = j;

                                        // 画面上で、オブジェクトを選択状態にする。
                                        f.m_itiObjView.ClearSelectObjectList(f.GetPictureBox());
                                        f.m_itiObjView.m_listSelectedObj.Add(pG.m_listGroupObject[j]);
                                        ItiApp.MainFrame.ModifiedProperty = true;
					// 選択状態にする
                                        pG.m_listGroupObject[j].SetSelection = true;
					// 再描画
					pG.m_listGroupObject[j].Invalidate();
                                        return nIdxRect;
                                    }
                                }
                            }
                        }
                    }
                }

                // End of list: the inner position is cleared along with returning -1, so a later
                // round cannot resume inside a stale group.
                nSubGroupIdx = -1;
                return -1;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as no hit, which ends the object part of the
                // round in butNext_Click.
                ItiApp.WriteBJYLogFile(ex.ToString());
                nSubGroupIdx = -1;
                return -1;
            }
        }

        /// <summary>
        /// 表データの中から、入力された文字を検索する
        /// </summary>
        /// <param name="nIdxTable">表データの検索を始める位置</param>
        /// <param name="strFind">検索文字</param>
        /// <returns>検索された位置(不明ならー１)</returns>
        private int FindInTable(int nIdxTable, string strFind)
        {
            MainFrame f = ItiApp.MainFrame;
                    // 大文字・小文字を区別するか
            bool	bCaptain = checkIdentCaptain.Checked;
                    // 全角・半角を区別するか
            bool	bWidthHarf = checkIdentWH.Checked;
                    // 単語の完全一致、部分一致の判定
            bool	bMatch = checkMatchAll.Checked;

		// 「全角・半角を区別しない」場合、アルファベットは半角、カタカナ数字は全角に変換
            strFind = bWidthHarf ? strFind : ItiDocument.JaHalf2Full(strFind);

		// 「大文字・小文字を区別しない」場合、小文字に変換
            strFind = bCaptain ? strFind : strFind.ToLower();

		// セルの文字内に検索文字があるかどうか
            bool	bIsValid;
		// 比較するセルの文字バッファ
            string strRect = "";

            try
            {
                // With zero or several sheets nothing is searched and -1 is returned.
                if (ItiApp.MainFrame.GetSpread().Sheets.Count == 1)
                {
                    SheetView	sheetJalrelin = ItiApp.MainFrame.GetSpread().Sheets[0];
                    // Column 0 is left out; only columns from 1 upward are searched.
                    int	nColumnCnt = sheetJalrelin.ColumnCount - 1;
                    int	nRowCnt = sheetJalrelin.RowCount;

                    int	nRow = -1;
                    int	nCol = -1;

                    int		nIdxPrev = nIdxTable;

                    nIdxTable = -1;

                    // 前回検索した要素の次から重複をせずに検索する。
                    for (int i = Math.Max(0, nIdxPrev + 1);i < nColumnCnt * nRowCnt;i++)
                    {
                        // Cells are numbered column by column. Example: with 10 rows, i = 23 gives
                        // column 3, row 3. When the row count or searchable column count is zero,
                        // the loop bound is zero or less, so the division is never reached.
                        nCol = i / nRowCnt + 1;
                        nRow = i % nRowCnt;

                        // Convert.ToString turns an empty cell's null value into an empty string.
                        strRect = Convert.ToString(sheetJalrelin.GetValue(nRow, nCol));

                        // 「全角・半角を区別しない」場合、アルファベットは半角、カタカナ数字は全角に変換
                        strRect = bWidthHarf ? strRect : ItiDocument.JaHalf2Full(strRect);
                        // 「大文字・小文字を区別しない」場合、小文字に変換
                        strRect = bCaptain ? strRect : strRect.ToLower();
                        bIsValid = bMatch ? (strRect == strFind) : (strRect.IndexOf(strFind) != -1);

                        if (bIsValid)
                        {
                            // Drawing-object selection is cleared so the highlighted cell is the
                            // only visible hit.
                            f.m_itiObjView.ClearSelectObjectList(f.GetPictureBox());
                            nIdxTable = i;

                            sheetJalrelin.ClearSelection();
                            sheetJalrelin.SetActiveCell(nRow, nCol, false);
                            sheetJalrelin.FpSpread.ShowActiveCell(VerticalPosition.Center,
                                                                HorizontalPosition.Center);

                            // The row selector is shown while searching and hidden again in
                            // OnFormClosing.
                            sheetJalrelin.ShowRowSelector = true;

                            ItiApp.MainFrame.ShowTablePane();

                            return i;
                        }
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                return -1;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Without an active sheet, the row selector is left as it is; otherwise it is turned
            // off on the first sheet.
            if (ItiApp.MainFrame.GetSpread().ActiveSheet == null)
                return;

            SheetView	sheet = ItiApp.MainFrame.GetSpread().Sheets[0];
            sheet.ShowRowSelector = false;
        }

        /// <summary>
        /// 検索文字が変更されたら呼ばれるハンドラ。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textFindString_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();

            // m_nIdxGroupRect is not reset here, but with m_nIdxItiRect at -1 FindInObject clears
            // it at the first group it reaches.
            m_nIdxItiRect = -1;
            m_nIdxTableCell = -1;

            bIsNoInObject = false;
        }

        /// <summary>
        /// [閉じる]ボタンのハンドラ。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butClose_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, the button's DialogResult already closes it;
            // Close also covers a modeless dialog. The same handler serves Esc, through
            // CancelButton.
            Close();
        }

    }
}
