/*
 * Handles the editing side of the main window. Canvas mouse and key events go straight to
 * m_itiObjView, which holds the current tool and selection. Menu and toolbar handlers change that
 * tool, undo and redo, use the clipboard, group objects, and edit the grid and display settings
 * kept on m_itiDoc. Several handlers finish with UpdateToolStrip so the toolbar follows the new
 * state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.PropSheet;
using Alvelio.PropSheet.Commons;
using Alvelio.PropSheet.Settings;

namespace Alvelio
{
	/// <summary>メインウィンドウ：キャンバスの編集（ツール、元に戻す、クリップボード、グループ、検索と置換、設定）</summary>
	internal partial class MainFrame
	{
		#region キャンバスのマウスとキー

		private void pictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			// Focus is taken first because MainFrame_KeyDown forwards keys only while the canvas
			// is focused.
			pictureBox.Focus();
			m_itiObjView.OnMouseDown(pictureBox, e);
		}

		private void pictureBox_MouseMove(object sender, MouseEventArgs e)
		{
			m_itiObjView.OnMouseMove(pictureBox, e);
		}

		private void pictureBox_MouseUp(object sender, MouseEventArgs e)
		{
			m_itiObjView.OnMouseUp(pictureBox, e);
		}

		private void pictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			m_itiObjView.OnMouseDoubleClick(pictureBox, e);
		}

		private void MainFrame_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys reach the canvas only when it has focus inside the split container, so typing
			// in other controls is not handled as a canvas command.
			if (ActiveControl == splitContainer && pictureBox.Focused)
				m_itiObjView.OnKeyDown(pictureBox, e);
		}

		/// <summary>挿入メニューとツールバーで描くオブジェクトを選ぶ</summary>
		private void menuInsertTool_Click(object sender, EventArgs e)
		{
			// Any sender not matched below, such as the select button, falls back to Select.
			ItiDrawTool tool = ItiDrawTool.Select;
			if (sender == menuInsertRect || sender == toolStripRect) tool = ItiDrawTool.Rect;
			else if (sender == menuInsertImage || sender == toolStripImage) tool = ItiDrawTool.Image;
			else if (sender == menuInsertTableLink || sender == toolStripTableLink) tool = ItiDrawTool.TableLink;
			else if (sender == menuInsertRectSet || sender == toolStripRectSet) tool = ItiDrawTool.RectSet;
			else if (sender == menuInsertRecogRegion || sender == toolStripRecogRegion) tool = ItiDrawTool.RecogRegion;
			else if (sender == toolStripShape) tool = ItiDrawTool.Shape;
			else if (sender is ToolStripItem && ((ToolStripItem)sender).Tag is ItiKindShape)
			{
				// Shape items carry their ItiKindShape in Tag. toolStripShape itself matches an
				// earlier branch and keeps the shape kind chosen last.
				tool = ItiDrawTool.Shape;
				m_itiObjView.m_kindShape = (ItiKindShape)((ToolStripItem)sender).Tag;
			}
			m_itiObjView.m_tool = tool;
			// Every tool button is set from the one chosen tool, so exactly one stays checked.
			toolStripSelect.Checked = tool == ItiDrawTool.Select;
			toolStripRect.Checked = tool == ItiDrawTool.Rect;
			toolStripImage.Checked = tool == ItiDrawTool.Image;
			toolStripShape.Checked = tool == ItiDrawTool.Shape;
			toolStripTableLink.Checked = tool == ItiDrawTool.TableLink;
			toolStripRectSet.Checked = tool == ItiDrawTool.RectSet;
			toolStripRecogRegion.Checked = tool == ItiDrawTool.RecogRegion;
			pictureBox.Cursor = tool == ItiDrawTool.Select ? Cursors.Default : Cursors.Cross;
		}

		/// <summary>計算式に入れるテキスト枠をキャンバスで選んだ：開いているテキスト枠のプロパティ画面が式に入れる</summary>
		public void NotifyPickedObject()
		{
			ReloadProperty = true;
			if (m_frmProperty != null)
				m_frmProperty.Invalidate(true);
		}

		#endregion

		#region 元に戻す・やり直し

		private void menuEditUndo_Click(object sender, EventArgs e)
		{
			// The selection is cleared first because Undo takes the object list by ref and may put
			// a different list in its place.
			m_itiObjView.ClearSelectObjectList(pictureBox);
			if (ItiUndoRedoAction.Undo(ref m_itiDoc.m_listObjects))
				AfterObjectsReplaced();
		}

		private void menuEditRedo_Click(object sender, EventArgs e)
		{
			m_itiObjView.ClearSelectObjectList(pictureBox);
			if (ItiUndoRedoAction.Redo(ref m_itiDoc.m_listObjects))
				AfterObjectsReplaced();
		}

		/// <summary>オブジェクトの一覧が入れ替わった後：文書に結び付け直して描き直す</summary>
		private void AfterObjectsReplaced()
		{
			// Objects from the undo history are linked back to the current document, and so are
			// the members of top-level groups.
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				itiObject.m_pDocument = m_itiDoc;
				if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						itiMember.m_pDocument = m_itiDoc;
			}
			m_itiDoc.m_bIsModified = true;
			RefreshObjects(true);
			fpSpread_ActiveCellChanged(this, EventArgs.Empty);
			NotifyProperty(true);
			UpdateToolStrip();
		}

		#endregion

		#region クリップボード

		private void menuEditCopy_Click(object sender, EventArgs e)
		{
			if (m_itiObjView.m_listSelectedObj.Count > 0)
				ItiClipboard.SetData(ItiObjectView.CloneObjects(m_itiObjView.m_listSelectedObj));
			UpdateToolStrip();
		}

		private void menuEditCut_Click(object sender, EventArgs e)
		{
			// Copy must run before delete, because delete acts on the same selection.
			menuEditCopy_Click(sender, e);
			menuEditDelete_Click(sender, e);
		}

		private void menuEditPaste_Click(object sender, EventArgs e)
		{
			m_itiObjView.Paste(pictureBox);
		}

		private void menuEditCopyFormat_Click(object sender, EventArgs e)
		{
			// Only the first ItiRect in the selection is copied. Other object kinds are passed
			// over, and if there is none the clipboard is left as it was.
			foreach (ItiDrawObject itiObject in m_itiObjView.m_listSelectedObj)
				if (itiObject is ItiRect)
				{
					ItiClipboard.SetData((ItiRect)ItiObjectView.CloneObjects(new List<ItiDrawObject>(new ItiDrawObject[] { itiObject }))[0]);
					break;
				}
		}

		private void menuEditPasteFormat_Click(object sender, EventArgs e)
		{
			m_itiObjView.PasteFormat(pictureBox);
		}

		private void menuEditDelete_Click(object sender, EventArgs e)
		{
			m_itiObjView.DeleteSelected(pictureBox);
		}

		#endregion

		#region グループ

		private void menuEditGroup_Click(object sender, EventArgs e)
		{
			m_itiObjView.GroupSelected(pictureBox);
		}

		private void menuEditUngroup_Click(object sender, EventArgs e)
		{
			m_itiObjView.UngroupSelected(pictureBox);
		}

		#endregion

		#region 検索と置換、設定

		private void menuEditFind_Click(object sender, EventArgs e)
		{
			new FindString().Show(this);
		}

		private void menuEditReplace_Click(object sender, EventArgs e)
		{
			new ReplaceString().Show(this);
		}

		private void menuEditArrange_Click(object sender, EventArgs e)
		{
			new ArrangeSettings().ShowDialog(this);
		}

		private void menuEditDefaultProperty_Click(object sender, EventArgs e)
		{
			new SetDefaultProperty().ShowDialog(this);
			pictureBox.Invalidate();
		}

		/// <summary>グリッドの間隔（文書の単位で表示する）、色、オブジェクトの前か後ろか</summary>
		private void menuViewGridSetting_Click(object sender, EventArgs e)
		{
			bool bConsiderBackImage = m_itiDoc.m_bmpBackImage != null;
			SettingGrid dlg = new SettingGrid();
			// The stored grid size is converted to the display unit for editing and, on OK,
			// converted back with the same background-image flag, so both directions use the same
			// basis. Values are shown rounded to three places, e.g. 2.54321 as 2.543.
			PointF ptGrid = ItiDocument.GetValueInCurrentUnit(new PointF(m_itiDoc.m_ptGridSize.Width, m_itiDoc.m_ptGridSize.Height), bConsiderBackImage);
			dlg.textBoxXD.Text = Math.Round(ptGrid.X, 3).ToString();
			dlg.textBoxYD.Text = Math.Round(ptGrid.Y, 3).ToString();
			dlg.radioButtonGridToFront.Checked = m_itiDoc.m_bIsGridOnTopOfObject;
			dlg.radioButtonGridToBack.Checked = !m_itiDoc.m_bIsGridOnTopOfObject;
			dlg.lalSelectColor.BackColor = m_itiDoc.m_colorGrid;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				ptGrid = ItiDocument.GetValueInUnitCurrent(new PointF(Convert.ToSingle(dlg.textBoxXD.Text), Convert.ToSingle(dlg.textBoxYD.Text)), bConsiderBackImage);
				m_itiDoc.m_ptGridSize = new SizeF(ptGrid.X, ptGrid.Y);
				m_itiDoc.m_bIsGridOnTopOfObject = dlg.radioButtonGridToFront.Checked;
				m_itiDoc.m_colorGrid = dlg.lalSelectColor.BackColor;
				m_itiDoc.m_bIsModified = true;
			}
			// The canvas and toolbar are refreshed even when the dialog is cancelled.
			pictureBox.Invalidate();
			UpdateToolStrip();
		}

		private void menuViewGrid_Click(object sender, EventArgs e)
		{
			m_itiDoc.m_bIsGridOn = !m_itiDoc.m_bIsGridOn;
			pictureBox.Invalidate();
			UpdateToolStrip();
		}

		private void menuViewGuide_Click(object sender, EventArgs e)
		{
			m_itiDoc.m_bIsGuideOn = !m_itiDoc.m_bIsGuideOn;
			pictureBox.Invalidate();
			UpdateToolStrip();
		}

		private void menuViewSnapGrid_Click(object sender, EventArgs e)
		{
			// Unlike the grid and guide toggles, the snap toggles do not repaint the canvas.
			m_itiDoc.m_bIsSnapeToGrid = !m_itiDoc.m_bIsSnapeToGrid;
			UpdateToolStrip();
		}

		private void menuViewSnapGuide_Click(object sender, EventArgs e)
		{
			m_itiDoc.m_bIsSnapeToGuide = !m_itiDoc.m_bIsSnapeToGuide;
			UpdateToolStrip();
		}

		#endregion
	}
}
