/*
 * The main form holds the current document and its object view, builds a hidden formula sheet, and
 * keeps the canvas size, the form and table panes and every menu and toolbar state in line with
 * the document. At most one property form is open at a time; selection changes and object moves
 * reach it through NotifyProperty, which sets ReloadProperty or ModifiedProperty and repaints
 * every control so the form reads the flags while painting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.Properties;
using Alvelio.PropSheet;
using Alvelio.PropSheet.Commons;

namespace Alvelio
{
	/// <summary>
	/// メインウィンドウ：キャンバス（背景とオブジェクト）と表を並べ、メニューとツールバーから各処理を呼ぶ。
	/// </summary>
	internal partial class MainFrame : Form
	{
		/// <summary>
		/// Replaced only through SetDocument, which also points m_itiObjView at the new document.
		/// </summary>
		public ItiDocument m_itiDoc;
		public ItiObjectView m_itiObjView;
		/// <summary>計算式用のシート（501 列 × 2001 行）。テキスト枠 n は SG 列の n 行目。</summary>
		public SheetView fpSheetForFormula;
		/// <summary>
		/// Never shown; it only hosts fpSheetForFormula.
		/// </summary>
		private FpSpread fpSpreadForFormula;
		/// <summary>図形を回転するときのカーソル（null なら移動カーソル）</summary>
		public static Cursor m_cursorRotate = null;
		public int m_nUndoRedoCounter = 0;
		/// <summary>印刷位置自動調整でスキャンした画像のファイル名</summary>
		public string strScanImageForAutoPrintAdjust = "";
		/// <summary>オブジェクトが動いたとき true：開いているプロパティ画面が値を読み直す</summary>
		public bool ModifiedProperty = false;
		/// <summary>選択が変わったとき true：開いているプロパティ画面が対象を読み直す</summary>
		public bool ReloadProperty = false;
		/// <summary>開いているプロパティ画面</summary>
		private Form m_frmProperty = null;

		public MainFrame()
		{
			InitializeComponent();
			Text = Application.ProductName;
			statusLabelMessage.Text = Resources.StatusNormalSTR;

			// 501 columns make column index 500 (SG) exist; 2001 rows hold frame indexes up to
			// 2001 at row n - 1.
			fpSpreadForFormula = new FpSpread();
			fpSheetForFormula = new SheetView();
			fpSpreadForFormula.Sheets.Add(fpSheetForFormula);
			fpSheetForFormula.ColumnCount = 501;
			fpSheetForFormula.RowCount = 2001;
			// Recalculated cells are handled by ItiApp.SheetFormula_CellChanged.
			fpSheetForFormula.CellChanged += new SheetViewEventHandler(ItiApp.SheetFormula_CellChanged);

			// セル編集中：Enter はセル内の改行、Ctrl+Enter で編集を終える
			fpSpread.SetEditAction(Keys.Enter, new ItiSpreadCellAction());
			fpSpread.SetEditAction(Keys.Control | Keys.Enter, new ItiSpreadCellEditingStopAction());
			fpSpread.ActiveCellChanged += new EventHandler(fpSpread_ActiveCellChanged);
			fpSpread.Change += new ChangeEventHandler(fpSpread_Change);
			// The window starts with no table.
			fpSpread.Sheets.Clear();

			// The view is built on the same document object that m_itiDoc holds.
			m_itiDoc = new ItiDocument();
			m_itiObjView = new ItiObjectView(m_itiDoc);
			UpdateToolStrip();
		}

		public PictureBox GetPictureBox()
		{
			return pictureBox;
		}

		public FpSpread GetSpread()
		{
			return fpSpread;
		}

		public ItiEditBox GetItiEditBox()
		{
			return itiEditBox;
		}

		private void MainFrame_Shown(object sender, EventArgs e)
		{
			LogoDlg.CloseLogo();
			Activate();
			// 帳票ファイルだけを渡されて起動したときは、それを開く
			if (ItiApp.FileName != "")
				OpenDocument(ItiApp.FileName);
		}

		#region 表示

		/// <summary>背景の大きさと倍率に合わせてキャンバスの大きさを決め直す</summary>
		public void ResizeBackScreen(object sender, EventArgs e)
		{
			// Without a background the canvas is hidden and the status text cleared.
			if (m_itiDoc.m_bmpBackImage == null)
			{
				pictureBox.Visible = false;
				statusLabelBackground.Text = "";
			}
			else
			{
				// A 2480 × 3508 background at zoom 0.5 gives a 1240 × 1754 canvas; Convert.ToInt32
				// rounds to the nearest integer.
				pictureBox.Size = new Size(
					Convert.ToInt32(m_itiDoc.m_bmpBackImage.Width * m_itiDoc.m_fZoom),
					Convert.ToInt32(m_itiDoc.m_bmpBackImage.Height * m_itiDoc.m_fZoom));
				pictureBox.Visible = true;
				// Only the horizontal resolution is shown, with the pixel size as width x height.
				statusLabelBackground.Text = string.Format(Resources.StatusBackDPI,
					m_itiDoc.m_bmpBackImage.HorizontalResolution,
					m_itiDoc.m_bmpBackImage.Width + "x" + m_itiDoc.m_bmpBackImage.Height);
			}
			pictureBox.Invalidate();
			UpdateToolStrip();
		}

		/// <summary>オブジェクトを描き直す。bAll のときはテキスト枠の表示文字も作り直す。</summary>
		public void RefreshObjects(bool bAll)
		{
			if (bAll)
			{
				// Group members are refreshed one level deep, and only those that are ItiRect.
				foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
				{
					if (itiObject is ItiRect)
						((ItiRect)itiObject).Refresh();
					else if (itiObject is ItiGroup)
						foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
							if (itiMember is ItiRect)
								((ItiRect)itiMember).Refresh();
				}
			}
			pictureBox.Invalidate();
		}

		private void pictureBox_Paint(object sender, PaintEventArgs e)
		{
			m_itiObjView.Paint(sender, e.Graphics, false, false, PointF.Empty, PointF.Empty);
		}

		private void menuViewZoom_Click(object sender, EventArgs e)
		{
			// Zoom in multiplies by 1.25 up to 8, zoom out divides by 1.25 down to 0.1, and any
			// other sender resets to 1; from 1, two zoom-ins give 1.25 and then 1.5625.
			if (sender == menuViewZoomIn || sender == toolStripZoomIn)
				m_itiDoc.m_fZoom = Math.Min(8f, m_itiDoc.m_fZoom * 1.25f);
			else if (sender == menuViewZoomOut || sender == toolStripZoomOut)
				m_itiDoc.m_fZoom = Math.Max(0.1f, m_itiDoc.m_fZoom / 1.25f);
			else
				m_itiDoc.m_fZoom = 1f;
			ResizeBackScreen(sender, e);
		}

		public void menuWindowBoth_Click(object sender, EventArgs e)
		{
			// Panel1 holds the form canvas and Panel2 the table.
			splitContainer.Panel1Collapsed = false;
			splitContainer.Panel2Collapsed = false;
			UpdateToolStrip();
		}

		private void menuWindowForm_Click(object sender, EventArgs e)
		{
			splitContainer.Panel1Collapsed = false;
			splitContainer.Panel2Collapsed = true;
			UpdateToolStrip();
		}

		private void menuWindowTable_Click(object sender, EventArgs e)
		{
			splitContainer.Panel2Collapsed = false;
			splitContainer.Panel1Collapsed = true;
			UpdateToolStrip();
		}

		/// <summary>表が見えていなければ帳票と表を並べて表示する</summary>
		public void ShowTablePane()
		{
			if (splitContainer.Panel2Collapsed)
				menuWindowBoth_Click(this, EventArgs.Empty);
		}

		/// <summary>メニューとツールバーを今の状態（選択、元に戻す履歴、表、背景）に合わせる</summary>
		public void UpdateToolStrip()
		{
			// Handles m_itiDoc and m_itiObjView being null, so it can run before either is set.
			bool bBack = m_itiDoc != null && m_itiDoc.m_bmpBackImage != null;
			int nSelected = m_itiObjView != null ? m_itiObjView.m_listSelectedObj.Count : 0;
			bool bGroupSelected = false;
			bool bRectSelected = false;
			if (m_itiObjView != null)
				foreach (ItiDrawObject itiObject in m_itiObjView.m_listSelectedObj)
				{
					bGroupSelected |= itiObject is ItiGroup;
					bRectSelected |= itiObject is ItiRect;
				}

			menuFileSave.Enabled = toolStripFileSave.Enabled = bBack;
			menuFileSaveAs.Enabled = bBack;
			menuFilePrint.Enabled = toolStripPrint.Enabled = bBack;
			menuFilePrintAdjust.Enabled = bBack;
			menuFilePrintBackground.Checked = m_itiDoc != null && m_itiDoc.m_bPrintBackImage;
			menuFileBookPrintMode.Checked = m_itiDoc != null && m_itiDoc.m_bIsBookPrintMode;
			menuEditUndo.Enabled = toolStripUndo.Enabled = ItiUndoRedoAction.CanUndo();
			menuEditRedo.Enabled = toolStripRedo.Enabled = ItiUndoRedoAction.CanRedo();
			menuEditCut.Enabled = menuEditCopy.Enabled = nSelected > 0;
			menuEditDelete.Enabled = toolStripDelete.Enabled = nSelected > 0;
			menuEditCopyFormat.Enabled = bRectSelected;
			menuEditPaste.Enabled = bBack;
			menuEditPasteFormat.Enabled = bRectSelected;
			menuEditGroup.Enabled = nSelected > 1;
			menuEditUngroup.Enabled = bGroupSelected;
			menuEditProperty.Enabled = toolStripProperty.Enabled = nSelected > 0;
			// Find and replace need either a background or a table.
			menuEditFind.Enabled = menuEditReplace.Enabled = bBack || fpSpread.Sheets.Count > 0;
			menuInsert.Enabled = bBack;
			foreach (ToolStripItem item in new ToolStripItem[] { toolStripSelect, toolStripRect, toolStripImage, toolStripShape, toolStripTableLink, toolStripRectSet, toolStripRecogRegion })
				item.Enabled = bBack;
			// A table link needs both a background and a loaded table.
			menuInsertTableLink.Enabled = toolStripTableLink.Enabled = bBack && fpSpread.Sheets.Count > 0;
			menuBackground.Enabled = bBack;
			menuViewGrid.Checked = m_itiDoc != null && m_itiDoc.m_bIsGridOn;
			menuViewGuide.Checked = m_itiDoc != null && m_itiDoc.m_bIsGuideOn;
			menuViewSnapGrid.Checked = m_itiDoc != null && m_itiDoc.m_bIsSnapeToGrid;
			menuViewSnapGuide.Checked = m_itiDoc != null && m_itiDoc.m_bIsSnapeToGuide;
			menuWindowForm.Checked = !splitContainer.Panel1Collapsed && splitContainer.Panel2Collapsed;
			menuWindowTable.Checked = splitContainer.Panel1Collapsed;
			menuWindowBoth.Checked = !splitContainer.Panel1Collapsed && !splitContainer.Panel2Collapsed;

			// The title is the file name, then " *" while modified, then the product name.
			if (m_itiDoc != null)
				Text = System.IO.Path.GetFileName(m_itiDoc.m_strFileName) + (m_itiDoc.m_bIsModified ? " *" : "") + " - " + Application.ProductName;
			// Column 0 is the print check, so it is left out of the count; Max keeps an empty
			// sheet from showing -1.
			statusLabelTable.Text = fpSpread.Sheets.Count > 0 ? fpSpread.Sheets[0].RowCount + " 行 × " + Math.Max(0, fpSpread.Sheets[0].ColumnCount - 1) + " 列" : "";
		}

		#endregion

		#region プロパティ画面

		/// <summary>選択したオブジェクトのプロパティ画面を開く（種類が混ざっていれば共通プロパティ）</summary>
		public void ShowProperty()
		{
			List<ItiDrawObject> listSelected = m_itiObjView.m_listSelectedObj;
			if (listSelected.Count < 1)
				return;
			// Only one property form may be open; the previous one is closed first.
			CloseProperty();

			Type typeFirst = listSelected[0].GetType();
			// Types are compared exactly: a mixed selection, or a subclass of these types, gets
			// the common property form.
			bool bSameKind = listSelected.TrueForAll(delegate(ItiDrawObject o) { return o.GetType() == typeFirst; });
			if (bSameKind && typeFirst == typeof(ItiRect))
				m_frmProperty = new ItiPrpRect();
			else if (bSameKind && typeFirst == typeof(ItiImage))
				m_frmProperty = new ItiPrpImage();
			else if (bSameKind && typeFirst == typeof(ItiShape))
				m_frmProperty = new ItiPrpShape();
			else
				m_frmProperty = new ItiCmmProp();
			// However the form closes, the reference is cleared and formula picking is switched
			// off.
			m_frmProperty.FormClosed += delegate { m_frmProperty = null; ItiObjectView.bPickObjectForFormula = false; };
			// Reset so the new form does not act on changes made before it opened.
			ReloadProperty = false;
			ModifiedProperty = false;
			m_frmProperty.Show(this);
		}

		private void CloseProperty()
		{
			if (m_frmProperty != null)
				m_frmProperty.Close();
			m_frmProperty = null;
		}

		/// <summary>選択が変わった（bReload）か、選択したオブジェクトが動いたことを開いているプロパティ画面に知らせる</summary>
		public void NotifyProperty(bool bReload)
		{
			// Nothing to tell when no property form is open.
			if (m_frmProperty == null)
				return;
			// With an empty selection the form has nothing to show, so it is closed.
			if (m_itiObjView.m_listSelectedObj.Count < 1)
			{
				CloseProperty();
				return;
			}
			if (bReload && m_frmProperty is ItiPrpRect)
			{
				// テキスト枠のプロパティ画面は開くときに選択を読むので開き直す
				ShowProperty();
				return;
			}
			if (bReload)
				ReloadProperty = true;
			else
				ModifiedProperty = true;
			// 各画面はタブページの描画で読み直す。Mono の Invalidate(true) は直下の子までなので、孫以下も描き直させる
			Stack<Control> stackControl = new Stack<Control>();
			// Iterative depth-first walk: every control under the form, at any depth, is
			// invalidated once.
			stackControl.Push(m_frmProperty);
			while (stackControl.Count > 0)
			{
				Control ctl = stackControl.Pop();
				ctl.Invalidate();
				foreach (Control ctlChild in ctl.Controls)
					stackControl.Push(ctlChild);
			}
		}

		private void menuEditProperty_Click(object sender, EventArgs e)
		{
			ShowProperty();
		}

		#endregion
	}
}
