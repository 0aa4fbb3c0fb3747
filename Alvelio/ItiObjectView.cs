/*
 * Implements the form canvas as a small state machine. OnMouseDown chooses an action (create,
 * rubber-band select, move, resize or cross-line drag) and stores it in m_action with the target
 * and start point. OnMouseMove applies it, and OnMouseUp or Escape finishes or cancels it. The
 * selection lives both in m_listSelectedObj and in each object's SetSelection flag, and the code
 * keeps the two in step. Every edit takes an undo snapshot of the whole object list before the
 * first change and then calls Modified. Coordinates are converted between screen pixels and
 * document units through PhysicScale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.Properties;

namespace Alvelio
{
	/// <summary>キャンバスで描くもの</summary>
	internal enum ItiDrawTool { Select, Rect, Image, Shape, TableLink, RectSet, RecogRegion }

	/// <summary>
	/// 帳票のキャンバス：背景とオブジェクトを描き、マウスとキーで編集する。
	/// 文書の座標は背景画像のピクセル（DisplaySystemPixelUnit）で、画面では m_fZoom 倍する。
	/// </summary>
	internal partial class ItiObjectView
	{
		/// <summary>フォントサイズの候補</summary>
		public static int[] m_nlistFontSize = new int[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
		/// <summary>計算式パッドが開いている間、クリックしたテキスト枠を式に入れる</summary>
		public static bool bPickObjectForFormula = false;
		/// <summary>式に入れるためにクリックされたテキスト枠の番号（"n3"、"tB2"）</summary>
		public static string SelectedObjectIdx = "";
		/// <summary>印刷位置自動調整のテスト用紙を印刷している間 true</summary>
		public static bool m_bNowAdjustOffsetPrint = false;

		public ItiDocument m_itiDoc;
		/// <summary>
		/// Kept in selection order. It may hold group members as well as top-level objects. Select
		/// never adds an object twice.
		/// </summary>
		public List<ItiDrawObject> m_listSelectedObj = new List<ItiDrawObject>();
		/// <summary>マウスで描くもの</summary>
		public ItiDrawTool m_tool = ItiDrawTool.Select;
		/// <summary>図形ツールで描く図形</summary>
		public ItiKindShape m_kindShape = ItiKindShape.rectangle;

		/// <summary>マウスのボタンを押している間にしていること</summary>
		private enum MouseAction { None, Create, Select, Move, Resize, CrossLine }

		/// <summary>
		/// Set on a left press and cleared at release or Escape. While it is not None, further
		/// presses are ignored.
		/// </summary>
		private MouseAction m_action = MouseAction.None;
		/// <summary>ボタンを押した位置（文書の座標。作るときはグリッドに合わせた位置）</summary>
		private PointF m_ptDown;
		/// <summary>作っている、リサイズしている、移動の基準の、または区切り線を動かしているオブジェクト</summary>
		private ItiDrawObject m_itiTarget = null;
		/// <summary>
		/// Holds the handle kind that IsMouseOnHandle returned at the press; Resize receives it on
		/// every move.
		/// </summary>
		private ItiEnumResize m_resizeState = ItiEnumResize.none;
		/// <summary>移動の基準のオブジェクトのボタンを押したときの領域</summary>
		private RectangleF m_rtDownTarget;
		/// <summary>範囲選択の枠、作っているオブジェクトの枠（文書の座標）</summary>
		private RectangleF m_rtRubber;
		/// <summary>ボタンを押してから実際に動かしたか（元に戻す履歴はそのときに取る）</summary>
		private bool m_bDragged = false;
		/// <summary>選択済みのグループを押した：動かさずに離せばその中のオブジェクトを選ぶ</summary>
		private ItiGroup m_itiClickedGroup = null;

		public ItiObjectView(ItiDocument itiDoc)
		{
			m_itiDoc = itiDoc;
		}

		private static float Zoom
		{
			get
			{
				// Reads the zoom of the application's current document rather than m_itiDoc, so
				// the static converters can use it. With no document the zoom is 1.
				ItiDocument itiDoc = ItiApp.IsProcessCommandLine || ItiApp.MainFrame == null ? ItiApp.itiDoc : ItiApp.MainFrame.m_itiDoc;
				return itiDoc != null ? itiDoc.m_fZoom : 1f;
			}
		}

		/// <summary>文書の単位から画面のピクセルへの倍率</summary>
		private static SizeF PhysicScale
		{
			get
			{
				// In pixel units the scale is just the zoom. Otherwise it is screen dpi over 72
				// times the zoom; for example, 96 dpi at zoom 2 gives about 2.67 screen pixels per
				// unit.
				if (ItiDocument.DisplaySystemPixelUnit)
					return new SizeF(Zoom, Zoom);
				PointF ptResolution = ItiApp.ScreenResolution;
				return new SizeF(ptResolution.X / 72 * Zoom, ptResolution.Y / 72 * Zoom);
			}
		}

		public static Rectangle ConvertToPhysicPixel(RectangleF rt)
		{
			SizeF scale = PhysicScale;
			// Each of X, Y, Width and Height is rounded on its own, so the edges can drift by a
			// pixel relative to rounding the corners.
			return Rectangle.Round(new RectangleF(rt.X * scale.Width, rt.Y * scale.Height, rt.Width * scale.Width, rt.Height * scale.Height));
		}

		public static Point ConvertToPhysicPixel(PointF pt)
		{
			SizeF scale = PhysicScale;
			return Point.Round(new PointF(pt.X * scale.Width, pt.Y * scale.Height));
		}

		public static Size ConvertToPhysicPixel(SizeF size)
		{
			SizeF scale = PhysicScale;
			return Size.Round(new SizeF(size.Width * scale.Width, size.Height * scale.Height));
		}

		/// <summary>画面のピクセルから文書の単位へ（ConvertToPhysicPixel の逆）</summary>
		public static Rectangle ConvertToLogicPixel(Rectangle rt)
		{
			SizeF scale = PhysicScale;
			// Because the result is rounded to whole units, converting to screen pixels and back
			// can lose fractions.
			return Rectangle.Round(new RectangleF(rt.X / scale.Width, rt.Y / scale.Height, rt.Width / scale.Width, rt.Height / scale.Height));
		}

		/// <summary>画面のピクセルから文書の単位へ（倍率のみ）</summary>
		public static RectangleF ConvertToUnitPoint(Rectangle rt)
		{
			float fZoom = Zoom;
			// Divides by the zoom only. Unlike ConvertToLogicPixel, it ignores the
			// screen-resolution factor used when units are not pixels.
			return new RectangleF(rt.X / fZoom, rt.Y / fZoom, rt.Width / fZoom, rt.Height / fZoom);
		}

		/// <summary>メンバーをすべて囲む領域（直線の負の幅・高さは向きを直して囲む）</summary>
		public RectangleF CalcGroupRegion(List<ItiDrawObject> listObject)
		{
			RectangleF rtGroup = RectangleF.Empty;
			bool bFirst = true;
			foreach (ItiDrawObject itiObject in listObject)
			{
				RectangleF rt = Normalize(itiObject.Region);
				// bFirst avoids a union with Empty, which would stretch the result to the origin.
				// An empty list returns RectangleF.Empty.
				rtGroup = bFirst ? rt : RectangleF.Union(rtGroup, rt);
				bFirst = false;
			}
			return rtGroup;
		}

		/// <summary>選択をすべて解除する</summary>
		public void ClearSelectObjectList(PictureBox pictureBox)
		{
			// The list is emptied first and the flags are then turned off through a copy. Callers
			// that repaint on their own pass null to skip the Invalidate.
			List<ItiDrawObject> listSelected = new List<ItiDrawObject>(m_listSelectedObj);
			m_listSelectedObj.Clear();
			foreach (ItiDrawObject itiObject in listSelected)
				itiObject.SetSelection = false;
			if (pictureBox != null)
				pictureBox.Invalidate();
		}

		/// <summary>
		/// 背景とオブジェクトを描く。bPrint のときは印刷用：選択枠を描かず、ptMargin（用紙の余白）と
		/// ptCoordinate（印刷位置の調整値）だけずらす。
		/// </summary>
		public void Paint(object sender, Graphics graphics, bool bPrint, bool bPDF, PointF ptMargin, PointF ptCoordinate)
		{
			if (bPrint)
			{
				PaintPrint(sender, graphics, bPDF, ptMargin, ptCoordinate);
				return;
			}
			GraphicsContainer container = graphics.BeginContainer();
			graphics.PageUnit = GraphicsUnit.Pixel;
			// Everything inside this container is drawn in document units multiplied by the zoom.
			graphics.ScaleTransform(m_itiDoc.m_fZoom, m_itiDoc.m_fZoom);
			if (m_itiDoc.m_bmpBackImage != null)
			{
				// 背景は傾き補正の角度だけ中心の周りに回し、表示のずれだけ動かす
				SizeF sizeBack = new SizeF(m_itiDoc.m_bmpBackImage.Width, m_itiDoc.m_bmpBackImage.Height);
				GraphicsContainer containerBack = graphics.BeginContainer();
				// The background is rotated about its own centre and shifted by the view offset.
				// The objects are not rotated with it.
				graphics.TranslateTransform(m_itiDoc.m_ptViewOffset.X + sizeBack.Width / 2, m_itiDoc.m_ptViewOffset.Y + sizeBack.Height / 2);
				graphics.RotateTransform(m_itiDoc.m_fAngle);
				graphics.DrawImage(m_itiDoc.m_bmpBackImage, new RectangleF(-sizeBack.Width / 2, -sizeBack.Height / 2, sizeBack.Width, sizeBack.Height));
				graphics.EndContainer(containerBack);
				// Grid and guides are drawn only when a background exists, because its size bounds
				// the lines. Here the grid goes under the objects; later code draws it on top when
				// that is set.
				if (m_itiDoc.m_bIsGridOn && !m_itiDoc.m_bIsGridOnTopOfObject)
					DrawGrid(graphics, sizeBack);
			}
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				GraphicsContainer containerObject = graphics.BeginContainer();
				itiObject.Draw(sender, graphics, false, false);
				graphics.EndContainer(containerObject);
			}
			// The object being created is not yet in m_listObjects, so it is drawn separately, on
			// top.
			if (m_action == MouseAction.Create && m_itiTarget != null)
			{
				GraphicsContainer containerObject = graphics.BeginContainer();
				m_itiTarget.Draw(sender, graphics, false, false);
				graphics.EndContainer(containerObject);
			}
			if (m_itiDoc.m_bmpBackImage != null)
			{
				SizeF sizeBack = new SizeF(m_itiDoc.m_bmpBackImage.Width, m_itiDoc.m_bmpBackImage.Height);
				if (m_itiDoc.m_bIsGridOn && m_itiDoc.m_bIsGridOnTopOfObject)
					DrawGrid(graphics, sizeBack);
				if (m_itiDoc.m_bIsGuideOn)
					DrawGuide(graphics, sizeBack);
			}
			// Selection outlines and the rubber band are drawn after the zoomed container ends.
			// That is why the rubber band is converted with ConvertToPhysicPixel.
			graphics.EndContainer(container);
			foreach (ItiDrawObject itiObject in m_listSelectedObj)
			{
				GraphicsContainer containerOutline = graphics.BeginContainer();
				itiObject.DrawOutline(sender, graphics);
				graphics.EndContainer(containerOutline);
			}
			if (m_action == MouseAction.Create || m_action == MouseAction.Select)
			{
				// 範囲選択と作っているオブジェクトの枠
				using (Pen pen = new Pen(Color.Black))
				{
					pen.DashStyle = DashStyle.Dash;
					Rectangle rtFrame = ConvertToPhysicPixel(m_rtRubber);
					graphics.DrawRectangle(pen, rtFrame);
				}
			}
		}

		/// <summary>グリッドの線（m_ptGridSize おき、m_colorGrid）。画面で 4 ピクセルより細かければ描かない。</summary>
		private void DrawGrid(Graphics graphics, SizeF sizeBack)
		{
			SizeF sizeGrid = m_itiDoc.m_ptGridSize;
			// The grid is skipped when a step would be finer than 4 screen pixels; for example, a
			// step of 5 at zoom 0.5 is 2.5 pixels. A pen of width 0 always draws one device pixel.
			if (sizeGrid.Width * m_itiDoc.m_fZoom < 4 || sizeGrid.Height * m_itiDoc.m_fZoom < 4)
				return;
			using (Pen pen = new Pen(m_itiDoc.m_colorGrid, 0))
			{
				pen.DashStyle = DashStyle.Dot;
				// Lines start one step in from the edge and stop before the background's far edge,
				// so no line is drawn on either border.
				for (float x = sizeGrid.Width; x < sizeBack.Width; x += sizeGrid.Width)
					graphics.DrawLine(pen, x, 0, x, sizeBack.Height);
				for (float y = sizeGrid.Height; y < sizeBack.Height; y += sizeGrid.Height)
					graphics.DrawLine(pen, 0, y, sizeBack.Width, y);
			}
		}

		/// <summary>ガイドの線：m_listVGuide は縦線の X、m_listHGuide は横線の Y</summary>
		private void DrawGuide(Graphics graphics, SizeF sizeBack)
		{
			using (Pen pen = new Pen(Color.DodgerBlue, 0))
			{
				foreach (float x in m_itiDoc.m_listVGuide)
					graphics.DrawLine(pen, x, 0, x, sizeBack.Height);
				foreach (float y in m_itiDoc.m_listHGuide)
					graphics.DrawLine(pen, 0, y, sizeBack.Width, y);
			}
		}

		#region 座標と当たり判定

		/// <summary>画面（PictureBox）のピクセルから文書の座標へ</summary>
		private static PointF ToDocument(Point pt)
		{
			SizeF scale = PhysicScale;
			// Not rounded, so the document point keeps fractions; this is the inverse of
			// PhysicScale.
			return new PointF(pt.X / scale.Width, pt.Y / scale.Height);
		}

		/// <summary>幅・高さが負の領域（直線）を左上からの正の領域に直す</summary>
		private static RectangleF Normalize(RectangleF rt)
		{
			// Example: a line at X 50 with width −30 becomes X 20 with width 30.
			return RectangleF.FromLTRB(Math.Min(rt.Left, rt.Right), Math.Min(rt.Top, rt.Bottom), Math.Max(rt.Left, rt.Right), Math.Max(rt.Top, rt.Bottom));
		}

		/// <summary>2 点を対角とする領域（直線のため向きは残す）</summary>
		private static RectangleF MakeRegion(PointF ptFrom, PointF ptTo)
		{
			// The width and height may be negative, which keeps a line's direction from ptFrom to
			// ptTo.
			return new RectangleF(ptFrom.X, ptFrom.Y, ptTo.X - ptFrom.X, ptTo.Y - ptFrom.Y);
		}

		/// <summary>pt がオブジェクトの上か（細い線も選べるよう画面で 3 ピクセル広げる）</summary>
		private static bool IsHit(ItiDrawObject itiObject, PointF pt)
		{
			RectangleF rt = Normalize(itiObject.Region);
			// The margin is 3 units divided by the zoom; at zoom 2 that is 1.5 document units.
			float fMargin = 3 / Zoom;
			rt.Inflate(fMargin, fMargin);
			return rt.Contains(pt);
		}

		/// <summary>pt にある一番上のオブジェクト。グループはメンバーの上で当たり、グループを返す。</summary>
		private ItiDrawObject HitTest(PointF pt)
		{
			// Searches from the end because Paint draws in list order, so the last object is the
			// top one. A group is hit only over one of its members, never over empty space inside
			// its region.
			for (int i = m_itiDoc.m_listObjects.Count - 1; i >= 0; i--)
			{
				ItiDrawObject itiObject = m_itiDoc.m_listObjects[i];
				if (itiObject is ItiGroup)
				{
					if (HitTestMember((ItiGroup)itiObject, pt) != null)
						return itiObject;
				}
				else if (IsHit(itiObject, pt))
					return itiObject;
			}
			return null;
		}

		/// <summary>グループの中で pt にある一番上のメンバー</summary>
		private static ItiDrawObject HitTestMember(ItiGroup itiGroup, PointF pt)
		{
			for (int i = itiGroup.m_listGroupObject.Count - 1; i >= 0; i--)
				if (IsHit(itiGroup.m_listGroupObject[i], pt))
					return itiGroup.m_listGroupObject[i];
			return null;
		}

		/// <summary>pt にある一番上のオブジェクト。グループならその中のメンバー。</summary>
		private ItiDrawObject HitTestInside(PointF pt)
		{
			ItiDrawObject itiObject = HitTest(pt);
			if (itiObject is ItiGroup)
				itiObject = HitTestMember((ItiGroup)itiObject, pt);
			return itiObject;
		}

		/// <summary>pt にあるテキスト枠（表リンクのセルとグループの中も見る）</summary>
		private static ItiRect HitTestRect(List<ItiDrawObject> listObject, PointF pt)
		{
			for (int i = listObject.Count - 1; i >= 0; i--)
			{
				ItiDrawObject itiObject = listObject[i];
				ItiRect itiRect = null;
				if (itiObject is ItiRect && IsHit(itiObject, pt))
					itiRect = (ItiRect)itiObject;
				else if (itiObject is ItiTableLink)
					itiRect = HitTestRect(new List<ItiDrawObject>(((ItiTableLink)itiObject).m_listLinkRect.ToArray()), pt);
				else if (itiObject is ItiGroup)
					itiRect = HitTestRect(((ItiGroup)itiObject).m_listGroupObject, pt);
				if (itiRect != null)
					return itiRect;
			}
			return null;
		}

		/// <summary>表リンクと連続テキスト枠の区切り線の上か（そのときカーソルを区切り線用にする）</summary>
		private static bool IsOnCrossLine(ItiDrawObject itiObject, PointF pt, ref Cursor cursor)
		{
			// The object decides whether the point is on a boundary and may set the cursor; cursor
			// stays unchanged when false is returned.
			if (!IsHit(itiObject, pt))
				return false;
			if (itiObject is ItiTableLink)
				return ((ItiTableLink)itiObject).IsMouseOnCrossLine(pt, ref cursor);
			if (itiObject is ItiRectSet)
				return ((ItiRectSet)itiObject).IsMouseOnCrossLine(pt, ref cursor);
			return false;
		}

		#endregion

		#region 選択

		private void Select(ItiDrawObject itiObject)
		{
			if (m_listSelectedObj.Contains(itiObject))
				return;
			m_listSelectedObj.Add(itiObject);
			itiObject.SetSelection = true;
		}

		private void Unselect(ItiDrawObject itiObject)
		{
			m_listSelectedObj.Remove(itiObject);
			itiObject.SetSelection = false;
		}

		/// <summary>メンバーが動いた後、グループの領域だけをメンバーに合わせ直す</summary>
		private void RecalcGroup(ItiDrawObject itiObject)
		{
			// Does nothing for objects outside a group and for an empty group. m_bChildResize is
			// true only during the region assignment and is reset right after.
			ItiGroup itiGroup = itiObject.m_itiGroupParent as ItiGroup;
			if (itiGroup == null || itiGroup.m_listGroupObject.Count < 1)
				return;
			itiGroup.m_bChildResize = true;
			itiGroup.Region = CalcGroupRegion(itiGroup.m_listGroupObject);
			itiGroup.m_bChildResize = false;
		}

		#endregion

		#region マウスとキー

		public void OnMouseDown(PictureBox pictureBox, MouseEventArgs e)
		{
			if (m_itiDoc.m_bmpBackImage == null)
				return;
			// 直接編集しているテキスト枠の外を押したら編集を終える
			ItiEditBox itiEditBox = ItiApp.MainFrame.GetItiEditBox();
			// Any press, of any button, ends inline text editing before anything else happens.
			if (itiEditBox.Visible)
				itiEditBox.EndEdit();
			// Only a left press starts an action, and only when none is running.
			if (e.Button != MouseButtons.Left || m_action != MouseAction.None)
				return;
			PointF pt = ToDocument(e.Location);
			m_ptDown = pt;
			m_bDragged = false;
			m_itiClickedGroup = null;

			// The formula pick mode takes priority over the drawing tools and the selection.
			if (bPickObjectForFormula)
			{
				PickObjectForFormula(pt);
				return;
			}
			if (m_tool != ItiDrawTool.Select)
			{
				BeginCreate(pictureBox, pt);
				return;
			}

			// 選択している表リンク・連続テキスト枠の区切り線
			Cursor cursor = pictureBox.Cursor;
			// Dragging a boundary works only with exactly one selected, unlocked object.
			if (m_listSelectedObj.Count == 1 && !m_listSelectedObj[0].SetLockRegion && IsOnCrossLine(m_listSelectedObj[0], pt, ref cursor))
			{
				m_itiTarget = m_listSelectedObj[0];
				m_action = MouseAction.CrossLine;
				return;
			}
			// 選択しているオブジェクトの調整点（回転は図形のみ）
			for (int i = m_listSelectedObj.Count - 1; i >= 0; i--)
			{
				ItiDrawObject itiObject = m_listSelectedObj[i];
				ItiEnumResize resizeState = itiObject.IsMouseOnHandle(pt, ref cursor);
				if (resizeState != ItiEnumResize.none)
				{
					if (itiObject.SetLockRegion)
						return;
					m_itiTarget = itiObject;
					m_resizeState = resizeState;
					m_action = MouseAction.Resize;
					return;
				}
			}

			ItiDrawObject itiHit = HitTest(pt);
			// Either Ctrl or Shift turns a press into a toggle of the selection.
			bool bAddSelect = (Control.ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
			if (itiHit == null)
			{
				// 何もないところから範囲選択
				if (!bAddSelect && m_listSelectedObj.Count > 0)
				{
					ClearSelectObjectList(null);
					ItiApp.MainFrame.NotifyProperty(true);
					ItiApp.MainFrame.UpdateToolStrip();
				}
				m_rtRubber = new RectangleF(pt, SizeF.Empty);
				m_action = MouseAction.Select;
				pictureBox.Invalidate();
				return;
			}

			// The target is the member under the pointer if that member is selected. Otherwise it
			// is the hit object if that is selected; otherwise it is null, meaning not yet
			// selected.
			ItiDrawObject itiMember = itiHit is ItiGroup ? HitTestMember((ItiGroup)itiHit, pt) : null;
			ItiDrawObject itiTarget = null;
			if (itiMember != null && m_listSelectedObj.Contains(itiMember))
				itiTarget = itiMember;
			else if (m_listSelectedObj.Contains(itiHit))
				itiTarget = itiHit;

			if (bAddSelect)
			{
				// Ctrl/Shift：押したオブジェクトを選択に加える、外す
				if (itiTarget != null)
					Unselect(itiTarget);
				else
					Select(itiHit);
				ItiApp.MainFrame.NotifyProperty(true);
				ItiApp.MainFrame.UpdateToolStrip();
				pictureBox.Invalidate();
				return;
			}
			// A press on an unselected object replaces the selection and starts a move of it. A
			// press on a selected group is remembered so that a release without a drag can select
			// the member under the pointer.
			if (itiTarget == null)
			{
				ClearSelectObjectList(null);
				Select(itiHit);
				itiTarget = itiHit;
				ItiApp.MainFrame.NotifyProperty(true);
				ItiApp.MainFrame.UpdateToolStrip();
			}
			else if (itiTarget is ItiGroup)
				m_itiClickedGroup = (ItiGroup)itiTarget;
			m_itiTarget = itiTarget;
			// The normalized region at the press is the reference for snapping during the move.
			m_rtDownTarget = Normalize(itiTarget.Region);
			m_action = MouseAction.Move;
			pictureBox.Invalidate();
		}

		public void OnMouseMove(PictureBox pictureBox, MouseEventArgs e)
		{
			if (m_itiDoc.m_bmpBackImage == null)
				return;
			PointF pt = ToDocument(e.Location);
			switch (m_action)
			{
				case MouseAction.None:
					pictureBox.Cursor = GetCursor(pictureBox, pt);
					return;
				case MouseAction.Create:
					{
						// The drawing end is snapped. A line keeps its direction; every other
						// shape gets the normalized rectangle. A table link gets its region only
						// in EndCreate, and the image tool has no object yet, so only the rubber
						// band shows.
						PointF ptSnap = m_itiDoc.ThroughSnap(pt);
						m_rtRubber = Normalize(MakeRegion(m_ptDown, ptSnap));
						if (m_itiTarget != null && !(m_itiTarget is ItiTableLink))
							m_itiTarget.Region = m_itiTarget is ItiShape && ((ItiShape)m_itiTarget).m_shape == ItiKindShape.line ? MakeRegion(m_ptDown, ptSnap) : m_rtRubber;
					}
					break;
				case MouseAction.Select:
					// The rubber band for selection is not snapped.
					m_rtRubber = Normalize(MakeRegion(m_ptDown, pt));
					break;
				case MouseAction.CrossLine:
					// No undo snapshot is taken here; it is taken at release.
					if (!BeginDrag(pt, false))
						return;
					if (m_itiTarget is ItiTableLink)
					{
						((ItiTableLink)m_itiTarget).m_bIsMovingCrossLine = true;
						((ItiTableLink)m_itiTarget).ResizeTexture(pictureBox, pt, false);
					}
					else
					{
						((ItiRectSet)m_itiTarget).m_bIsMovingCrossLine = true;
						((ItiRectSet)m_itiTarget).ResizeTexture(pictureBox, pt, false);
					}
					break;
				case MouseAction.Resize:
					if (!BeginDrag(pt, true))
						return;
					m_itiTarget.Resize(m_resizeState, m_ptDown, pt, 2);
					RecalcGroup(m_itiTarget);
					break;
				case MouseAction.Move:
					{
						if (!BeginDrag(pt, true))
							return;
						// 押したオブジェクトの左上をグリッドとガイドに合わせ、その分だけ全部を動かす
						PointF ptLeftTop = new PointF(m_rtDownTarget.Left + pt.X - m_ptDown.X, m_rtDownTarget.Top + pt.Y - m_ptDown.Y);
						PointF ptSnap = m_itiDoc.ThroughSnap(ptLeftTop);
						PointF ptMouse = new PointF(m_ptDown.X + ptSnap.X - m_rtDownTarget.Left, m_ptDown.Y + ptSnap.Y - m_rtDownTarget.Top);
						foreach (ItiDrawObject itiObject in m_listSelectedObj.ToArray())
						{
							// Locked objects stay in the selection but do not move.
							if (itiObject.SetLockRegion)
								continue;
							itiObject.Resize(ItiEnumResize.none, m_ptDown, ptMouse, 2);
							RecalcGroup(itiObject);
						}
					}
					break;
			}
			pictureBox.Invalidate();
		}

		/// <summary>
		/// ボタンを押したまま 2 ピクセル以上動いたら操作を始める。bUndo なら元に戻す履歴をその前に取る。
		/// </summary>
		private bool BeginDrag(PointF pt, bool bUndo)
		{
			// Once a drag has started it stays started until release or Escape.
			if (m_bDragged)
				return true;
			Point ptDown = ConvertToPhysicPixel(m_ptDown);
			Point ptNow = ConvertToPhysicPixel(pt);
			// The threshold is in screen pixels: fewer than 2 on both axes means still a click. At
			// zoom 1, a 1-pixel wobble neither moves anything nor takes an undo snapshot.
			if (Math.Abs(ptNow.X - ptDown.X) < 2 && Math.Abs(ptNow.Y - ptDown.Y) < 2)
				return false;
			if (bUndo)
				ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			m_bDragged = true;
			// After a real drag, releasing on a selected group must not select the member under
			// the pointer.
			m_itiClickedGroup = null;
			return true;
		}

		/// <summary>ボタンを押していないときのカーソル</summary>
		private Cursor GetCursor(PictureBox pictureBox, PointF pt)
		{
			// Checks follow the same order of priority as OnMouseDown.
			if (bPickObjectForFormula)
				return HitTestRect(m_itiDoc.m_listObjects, pt) != null ? Cursors.Hand : Cursors.Default;
			if (m_tool != ItiDrawTool.Select)
				return Cursors.Cross;
			Cursor cursor = Cursors.Default;
			if (m_listSelectedObj.Count == 1 && IsOnCrossLine(m_listSelectedObj[0], pt, ref cursor))
				return cursor;
			for (int i = m_listSelectedObj.Count - 1; i >= 0; i--)
			{
				if (m_listSelectedObj[i].IsMouseOnHandle(pt, ref cursor) != ItiEnumResize.none)
					return cursor;
			}
			return HitTest(pt) != null ? Cursors.SizeAll : Cursors.Default;
		}

		public void OnMouseUp(PictureBox pictureBox, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			PointF pt = ToDocument(e.Location);
			MouseAction action = m_action;
			// The action is read and cleared before dispatch. A release of any other button leaves
			// the state alone.
			m_action = MouseAction.None;
			switch (action)
			{
				case MouseAction.Create:
					EndCreate(pictureBox, pt);
					break;
				case MouseAction.Select:
					SelectInRubber();
					break;
				case MouseAction.CrossLine:
					if (m_bDragged)
					{
						ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
						if (m_itiTarget is ItiTableLink)
						{
							((ItiTableLink)m_itiTarget).ResizeTexture(pictureBox, pt, true);
							((ItiTableLink)m_itiTarget).m_bIsMovingCrossLine = false;
						}
						else
						{
							((ItiRectSet)m_itiTarget).ResizeTexture(pictureBox, pt, true);
							((ItiRectSet)m_itiTarget).m_bIsMovingCrossLine = false;
						}
						Modified(false);
					}
					break;
				case MouseAction.Resize:
				case MouseAction.Move:
					if (m_bDragged)
					{
						// A move ends on every selected object; a resize ends only on the one
						// target.
						List<ItiDrawObject> listMoved = action == MouseAction.Move ? m_listSelectedObj : new List<ItiDrawObject>(new ItiDrawObject[] { m_itiTarget });
						foreach (ItiDrawObject itiObject in listMoved)
						{
							itiObject.EndResize();
							RecalcGroup(itiObject);
						}
						Modified(false);
					}
					else if (m_itiClickedGroup != null)
					{
						// 選択済みのグループを押して離した：その中のオブジェクトを選ぶ
						ItiDrawObject itiMember = HitTestMember(m_itiClickedGroup, pt);
						if (itiMember != null)
						{
							ClearSelectObjectList(null);
							Select(itiMember);
							ItiApp.MainFrame.NotifyProperty(true);
							ItiApp.MainFrame.UpdateToolStrip();
						}
					}
					break;
			}
			// The per-press state is reset whatever the action was.
			m_itiTarget = null;
			m_itiClickedGroup = null;
			m_bDragged = false;
			pictureBox.Invalidate();
		}

		/// <summary>オブジェクトを変えた後：文書を変更済みにし、ツールバーとプロパティ画面に知らせる</summary>
		private void Modified(bool bSelectionChanged)
		{
			m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
			ItiApp.MainFrame.NotifyProperty(bSelectionChanged);
		}

		/// <summary>範囲選択の枠にすっぽり入ったオブジェクトを選ぶ</summary>
		private void SelectInRubber()
		{
			// A band smaller than 2 pixels on both axes counts as a click on empty space and
			// selects nothing. Only top-level objects whose whole normalized region lies inside
			// the band are added; the selection was already cleared on the press unless Ctrl or
			// Shift was held.
			Point ptSize = ConvertToPhysicPixel(new PointF(m_rtRubber.Width, m_rtRubber.Height));
			if (ptSize.X < 2 && ptSize.Y < 2)
				return;
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
				if (m_rtRubber.Contains(Normalize(itiObject.Region)))
					Select(itiObject);
			ItiApp.MainFrame.NotifyProperty(true);
			ItiApp.MainFrame.UpdateToolStrip();
		}

		public void OnMouseDoubleClick(PictureBox pictureBox, MouseEventArgs e)
		{
			if (m_itiDoc.m_bmpBackImage == null || e.Button != MouseButtons.Left || m_tool != ItiDrawTool.Select || bPickObjectForFormula)
				return;
			// ダブルクリックの 2 回目の押下で始めた移動は取りやめる
			m_action = MouseAction.None;
			m_itiTarget = null;
			m_itiClickedGroup = null;
			// Looks inside groups, so a double-click opens a member, not the group. Only text
			// boxes get inline editing; every object gets the property view.
			ItiDrawObject itiObject = HitTestInside(ToDocument(e.Location));
			if (itiObject == null)
				return;
			if (!m_listSelectedObj.Contains(itiObject))
			{
				ClearSelectObjectList(null);
				Select(itiObject);
				ItiApp.MainFrame.UpdateToolStrip();
			}
			pictureBox.Invalidate();
			if (itiObject is ItiRect)
				ItiApp.MainFrame.GetItiEditBox().BeginEdit((ItiRect)itiObject);
			ItiApp.MainFrame.ShowProperty();
		}

		public void OnKeyDown(PictureBox pictureBox, KeyEventArgs e)
		{
			// Delete works only while no mouse action is running.
			if (e.KeyCode == Keys.Delete && m_action == MouseAction.None)
			{
				DeleteSelected(pictureBox);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape && m_action != MouseAction.None)
			{
				// 動かしている途中なら元の位置と大きさに戻す
				if (m_bDragged && m_action == MouseAction.Move)
					foreach (ItiDrawObject itiObject in m_listSelectedObj)
					{
						itiObject.CancelResize();
						RecalcGroup(itiObject);
					}
				else if (m_bDragged && m_action == MouseAction.Resize)
				{
					m_itiTarget.CancelResize();
					RecalcGroup(m_itiTarget);
				}
				else if (m_action == MouseAction.CrossLine)
				{
					if (m_itiTarget is ItiTableLink)
						((ItiTableLink)m_itiTarget).m_bIsMovingCrossLine = false;
					else
						((ItiRectSet)m_itiTarget).m_bIsMovingCrossLine = false;
				}
				m_action = MouseAction.None;
				m_itiTarget = null;
				m_bDragged = false;
				pictureBox.Invalidate();
				e.Handled = true;
			}
		}

		/// <summary>計算式パッドが開いている間：押したテキスト枠の番号（"n3"、表リンクのセルは "tB2"）を式に入れる</summary>
		private void PickObjectForFormula(PointF pt)
		{
			ItiRect itiRect = HitTestRect(m_itiDoc.m_listObjects, pt);
			if (itiRect == null)
				return;
			// A text box with a number gets "n" and that number, so 3 gives "n3"; otherwise it
			// gets its table-cell label. Pick mode ends after one pick.
			SelectedObjectIdx = itiRect.m_nIndex > 0 ? "n" + itiRect.m_nIndex : itiRect.m_TableCellLabel;
			bPickObjectForFormula = false;
			ItiApp.MainFrame.NotifyPickedObject();
		}

		#endregion

		#region オブジェクトを作る

		/// <summary>選んでいる道具でオブジェクトを作り始める（画像は枠だけ）</summary>
		private void BeginCreate(PictureBox pictureBox, PointF pt)
		{
			// The limit is checked before anything starts.
			if (ItiDocument.GetObjectsCount(m_itiDoc.m_listObjects) >= ItiDocument.MaxObjects)
			{
				MessageBox.Show(Resources.ErrorOverloadObject, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// 連続テキスト枠は領域を変えると選択中のオブジェクトも合わせるので、先に選択を外す
			ClearSelectObjectList(null);
			ItiApp.MainFrame.NotifyProperty(true);
			// The start point is snapped, unlike a selection press.
			m_ptDown = m_itiDoc.ThroughSnap(pt);
			ItiDrawObject itiObject = null;
			switch (m_tool)
			{
				case ItiDrawTool.Rect:
					itiObject = new ItiRect(m_itiDoc);
					break;
				case ItiDrawTool.Shape:
					itiObject = NewShape();
					break;
				case ItiDrawTool.TableLink:
					// 表リンクは表の列から作る
					if (m_itiDoc.m_itiTable.m_sheet == null && ItiApp.MainFrame.GetSpread().Sheets.Count < 1)
						return;
					itiObject = new ItiTableLink(m_itiDoc);
					break;
				case ItiDrawTool.RectSet:
					itiObject = new ItiRectSet(m_itiDoc);
					break;
				case ItiDrawTool.RecogRegion:
					itiObject = new ItiRecogRegion(m_itiDoc);
					break;
			}
			// The image tool falls through with a null object, so only the rubber band is drawn
			// until EndCreate.
			if (itiObject != null)
				itiObject.m_bIsCreating = true;
			m_itiTarget = itiObject;
			m_rtRubber = new RectangleF(m_ptDown, SizeF.Empty);
			m_action = MouseAction.Create;
			pictureBox.Invalidate();
		}

		/// <summary>図形の道具の種類で、前回使った設定（ItiRegistry.AutoValue）の図形</summary>
		private ItiShape NewShape()
		{
			// Copies the last-used shape settings. The angle is applied in EndCreate, and only to
			// shapes that are not lines.
			ItiRegistry autoValue = ItiRegistry.AutoValue;
			ItiShape itiShape = new ItiShape(m_itiDoc);
			itiShape.m_shape = m_kindShape;
			itiShape.m_colorPen = autoValue.ItiShapePenColor;
			itiShape.m_colorBrush = autoValue.ItiShapeBrushColor;
			itiShape.m_fPenWidth = autoValue.ItiShapeFPenWidth;
			itiShape.m_bDashLine = autoValue.ItiShapeIsDashLine;
			itiShape.m_fDash1 = autoValue.ItiShapeFDash1;
			itiShape.m_fDash2 = autoValue.ItiShapeFDash2;
			itiShape.m_bEdged = autoValue.ItiShapeIsEdged;
			itiShape.m_bFilled = autoValue.ItiShapeIsFilled;
			itiShape.m_nFillPattern = autoValue.ItiShapeNFillPattern;
			itiShape.m_nLineStyleBegin = autoValue.ItiShapeLineStyleBegin;
			itiShape.m_nLineStyleEnd = autoValue.ItiShapeLineStyleEnd;
			itiShape.m_fSizeBeginPt = autoValue.ItiShapeSizeBeginPt;
			itiShape.m_fSizeEndPt = autoValue.ItiShapeSizeEndPt;
			itiShape.m_nNumberOfBorn = autoValue.ItiShapeNumOfBorn;
			itiShape.m_nRoundedSize = autoValue.ItiShapeRoundedSize;
			return itiShape;
		}

		/// <summary>ボタンを離した位置までの枠でオブジェクトを仕上げ、文書に加えて選ぶ。小さすぎる枠は取りやめる。</summary>
		private void EndCreate(PictureBox pictureBox, PointF pt)
		{
			ItiDrawObject itiObject = m_itiTarget;
			// The target is cleared first, so an early return discards the object being created.
			m_itiTarget = null;
			RectangleF rtRegion = MakeRegion(m_ptDown, m_itiDoc.ThroughSnap(pt));
			RectangleF rtNormal = Normalize(rtRegion);
			Point ptSize = ConvertToPhysicPixel(new PointF(rtNormal.Width, rtNormal.Height));
			// Creation is dropped only when both sides are under 3 screen pixels. For example, at
			// zoom 1 a 2×2 drag is dropped but a 2×10 drag is kept.
			if (ptSize.X < 3 && ptSize.Y < 3)
				return;
			switch (m_tool)
			{
				case ItiDrawTool.Image:
					itiObject = ItiApp.MainFrame.NewImageObject();
					// If no image object is returned, creation is cancelled.
					if (itiObject == null)
						return;
					itiObject.Region = rtNormal;
					break;
				case ItiDrawTool.Rect:
					((ItiRect)itiObject).m_nIndex = m_itiDoc.GetAvailableRectIndex();
					((ItiRect)itiObject).SetEmptyedDefaultFont();
					itiObject.Region = rtNormal;
					break;
				case ItiDrawTool.Shape:
					{
						ItiShape itiShape = (ItiShape)itiObject;
						if (itiShape.m_shape == ItiKindShape.line)
							itiShape.Region = rtRegion;
						else
						{
							itiShape.Region = rtNormal;
							itiShape.Angle = ItiRegistry.AutoValue.ItiShapeAngle;
						}
					}
					break;
				case ItiDrawTool.TableLink:
					// The creating flag is cleared here, before the region is set and Initialize
					// runs; the other kinds clear it only after their region is set.
					itiObject.m_bIsCreating = false;
					itiObject.Region = rtNormal;
					((ItiTableLink)itiObject).Initialize();
					break;
				case ItiDrawTool.RectSet:
					{
						// 区切りの位置は左上からの累計で、最後が全体の幅・高さ
						ItiRectSet itiRectSet = (ItiRectSet)itiObject;
						itiRectSet.Region = rtNormal;
						// One width and one height mean a single cell covering the whole
						// rectangle.
						itiRectSet.m_listWidth.Add(rtNormal.Width);
						itiRectSet.m_listHeight.Add(rtNormal.Height);
					}
					break;
				default:
					itiObject.Region = rtNormal;
					break;
			}
			itiObject.m_bIsCreating = false;
			// The snapshot is taken before the add, so undo removes the new object. The object
			// goes at the end, which puts it on top.
			ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			m_itiDoc.m_listObjects.Add(itiObject);
			Select(itiObject);
			Modified(true);
		}

		#endregion

		#region 編集

		/// <summary>クリップボードのオブジェクトの複製を少しずらして加え、それを選ぶ</summary>
		public void Paste(PictureBox pictureBox)
		{
			List<ItiDrawObject> listClip = ItiClipboard.GetObjects();
			if (listClip == null || listClip.Count < 1)
				return;
			// Members of groups are counted as well, and the limit is checked before anything is
			// copied or changed.
			if (ItiDocument.GetObjectsCount(m_itiDoc.m_listObjects) + ItiDocument.GetObjectsCount(listClip) > ItiDocument.MaxObjects)
			{
				MessageBox.Show(Resources.ErrorOverloadObject, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// クリップボードの物をそのまま使わないよう複製する
			List<ItiDrawObject> listCopy = CloneObjects(listClip);
			ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			ClearSelectObjectList(null);
			foreach (ItiDrawObject itiObject in listCopy)
			{
				// グループのメンバーを単独でコピーしたときはグループから出す
				itiObject.m_itiGroupParent = null;
				itiObject.m_bIsGroupMember = false;
				itiObject.m_pDocument = m_itiDoc;
				List<ItiRect> listRect = new List<ItiRect>();
				if (itiObject is ItiRect)
					listRect.Add((ItiRect)itiObject);
				else if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
					{
						itiMember.m_pDocument = m_itiDoc;
						if (itiMember is ItiRect)
							listRect.Add((ItiRect)itiMember);
					}
				RectangleF rt = itiObject.Region;
				// The pasted object is placed 10 document units right of and below the position
				// held in the clipboard.
				itiObject.Region = new RectangleF(rt.X + PasteOffset, rt.Y + PasteOffset, rt.Width, rt.Height);
				// テキスト枠には空いている番号を付け直す
				foreach (ItiRect itiRect in listRect)
					itiRect.m_nIndex = 0;
				m_itiDoc.m_listObjects.Add(itiObject);
				foreach (ItiRect itiRect in listRect)
					itiRect.m_nIndex = m_itiDoc.GetAvailableRectIndex();
			}
			foreach (ItiDrawObject itiObject in listCopy)
				Select(itiObject);
			Modified(true);
			pictureBox.Invalidate();
		}

		/// <summary>
		/// オブジェクトをシリアライズして複製する。Mono のクリップボードは物を複製しないので、
		/// コピーした時の状態を置き、貼り付けるたびに別の物にするために使う。
		/// </summary>
		internal static List<ItiDrawObject> CloneObjects(List<ItiDrawObject> listObject)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// Every object in the list must be serializable. References shared between objects
				// in the list are kept shared in the copy.
				formatter.Serialize(stream, listObject);
				stream.Position = 0;
				return (List<ItiDrawObject>)formatter.Deserialize(stream);
			}
		}

		/// <summary>貼り付けた物を元の物からずらす量（文書の座標）</summary>
		private const float PasteOffset = 10;

		/// <summary>クリップボードのテキスト枠の書式を、選んでいるテキスト枠（グループの中も）に移す</summary>
		public void PasteFormat(PictureBox pictureBox)
		{
			ItiRect itiFormat = ItiClipboard.GetFormat();
			if (itiFormat == null)
				return;
			List<ItiRect> listRect = new List<ItiRect>();
			// Only one level of group is searched for text boxes.
			foreach (ItiDrawObject itiObject in m_listSelectedObj)
			{
				if (itiObject is ItiRect)
					listRect.Add((ItiRect)itiObject);
				else if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						if (itiMember is ItiRect)
							listRect.Add((ItiRect)itiMember);
			}
			if (listRect.Count < 1)
				return;
			ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			foreach (ItiRect itiRect in listRect)
			{
				// テキスト枠の既定値（SetDefaultProperty）と同じ項目を書式とする
				itiRect.fontName = itiFormat.fontName;
				itiRect.fontSize = itiFormat.fontSize;
				itiRect.fontStyle = itiFormat.fontStyle;
				itiRect.fontColor = itiFormat.fontColor;
				itiRect.FontAutoSize = itiFormat.FontAutoSize;
				itiRect.AlignTextHorizon = itiFormat.AlignTextHorizon;
				itiRect.AlignTextVertical = itiFormat.AlignTextVertical;
				itiRect.CharDistance = itiFormat.CharDistance;
				itiRect.LineSpace = itiFormat.LineSpace;
				itiRect.Vertical = itiFormat.Vertical;
				itiRect.NoWrap = itiFormat.NoWrap;
				itiRect.m_bNotPrinted = itiFormat.m_bNotPrinted;
				itiRect.m_bNoBackInPrint = itiFormat.m_bNoBackInPrint;
				itiRect.m_bNoBackColor = itiFormat.m_bNoBackColor;
				itiRect.m_bHideZero = itiFormat.m_bHideZero;
				itiRect.m_bUseComma = itiFormat.m_bUseComma;
				itiRect.m_enumCurrencyIdx = itiFormat.m_enumCurrencyIdx;
				itiRect.m_enumNumPoint = itiFormat.m_enumNumPoint;
				itiRect.m_enumRound = itiFormat.m_enumRound;
				// The rich-text format is rebuilt from the box's own text with the first font of
				// the source box.
				itiRect.TextFormat = itiRect.MakingFormatText(itiRect.Text, itiFormat.GetFirstFontSize(), itiFormat.GetFirstFontStyle(), itiFormat.GetFirstFontName(), itiFormat.GetFirstFontColor());
				itiRect.Refresh();
			}
			Modified(false);
			pictureBox.Invalidate();
		}

		/// <summary>選んでいるオブジェクトを消す（グループの中のものはグループから外す）</summary>
		public void DeleteSelected(PictureBox pictureBox)
		{
			if (m_listSelectedObj.Count < 1)
				return;
			ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			// The selection is cleared first, working from a copy, so that the flags are off
			// before the objects leave the document.
			List<ItiDrawObject> listDelete = new List<ItiDrawObject>(m_listSelectedObj);
			ClearSelectObjectList(null);
			foreach (ItiDrawObject itiObject in listDelete)
			{
				ItiGroup itiGroup = itiObject.m_itiGroupParent as ItiGroup;
				if (itiGroup != null)
				{
					itiGroup.m_listGroupObject.Remove(itiObject);
					// A group whose last member is deleted is removed as well. Otherwise its
					// region is recomputed through any remaining member, since RecalcGroup looks
					// up the parent.
					if (itiGroup.m_listGroupObject.Count < 1)
						m_itiDoc.m_listObjects.Remove(itiGroup);
					else
						RecalcGroup(itiGroup.m_listGroupObject[0]);
				}
				else
					m_itiDoc.m_listObjects.Remove(itiObject);
				ClearFormulaCell(itiObject);
			}
			Modified(true);
			pictureBox.Invalidate();
		}

		/// <summary>
		/// 消したオブジェクトの値を計算式用のシートから消す（ItiUndoRedoAction で消えるときと同じ）。
		/// テキスト枠 n は 500 列の n-1 行、表リンクは列ごとの先頭の行。
		/// </summary>
		private static void ClearFormulaCell(ItiDrawObject itiObject)
		{
			FarPoint.Win.Spread.SheetView sheet = ItiApp.MainFrame.fpSheetForFormula;
			try
			{
				if (itiObject is ItiRect && ((ItiRect)itiObject).m_nIndex > 0)
				{
					// Text box n uses row n−1 in the column at index MaxColumns; for example, box
					// 3 clears row 2.
					sheet.SetFormula(((ItiRect)itiObject).m_nIndex - 1, ItiDocument.MaxColumns, "");
					sheet.SetValue(((ItiRect)itiObject).m_nIndex - 1, ItiDocument.MaxColumns, "0");
				}
				else if (itiObject is ItiTableLink)
				{
					ItiTableLink itiTableLink = (ItiTableLink)itiObject;
					// A table link clears its first m_nNumRows rows in each selected field's
					// column, field − 1.
					for (int i = 0; i < itiTableLink.m_nNumRows; i++)
						foreach (int nField in itiTableLink.m_listSelectOrder)
						{
							sheet.SetFormula(i, nField - 1, "");
							sheet.SetValue(i, nField - 1, "0");
						}
				}
				else if (itiObject is ItiGroup)
					foreach (ItiDrawObject itiMember in ((ItiGroup)itiObject).m_listGroupObject)
						ClearFormulaCell(itiMember);
			}
			catch (Exception ex)
			{
				// A failure is only logged, so deleting continues.
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}

		/// <summary>選んでいるオブジェクトを一つのグループにする（グループを含めばそのメンバーも一緒にする）</summary>
		public void GroupSelected(PictureBox pictureBox)
		{
			// 選択の一番上の階層のオブジェクト（メンバーを選んでいればそのグループ）を文書の順に
			List<ItiDrawObject> listTop = new List<ItiDrawObject>();
			foreach (ItiDrawObject itiObject in m_listSelectedObj)
			{
				// A selected member stands for its group. Objects that are not top-level in the
				// document are skipped.
				ItiDrawObject itiTop = itiObject.m_itiGroupParent != null ? itiObject.m_itiGroupParent : itiObject;
				if (!listTop.Contains(itiTop) && m_itiDoc.m_listObjects.Contains(itiTop))
					listTop.Add(itiTop);
			}
			if (listTop.Count < 2)
				return;
			// Document order keeps the members' stacking order inside the new group.
			listTop.Sort(delegate(ItiDrawObject a, ItiDrawObject b) { return m_itiDoc.m_listObjects.IndexOf(a).CompareTo(m_itiDoc.m_listObjects.IndexOf(b)); });
			ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			ClearSelectObjectList(null);

			// グループは一番上にあったメンバーの位置に置く
			int nIndex = m_itiDoc.m_listObjects.IndexOf(listTop[listTop.Count - 1]) - (listTop.Count - 1);
			ItiGroup itiGroup = new ItiGroup(m_itiDoc);
			foreach (ItiDrawObject itiTop in listTop)
			{
				m_itiDoc.m_listObjects.Remove(itiTop);
				// An existing group is dissolved into the new one: its members move over directly,
				// and the old group object leaves the document.
				List<ItiDrawObject> listMember = itiTop is ItiGroup ? ((ItiGroup)itiTop).m_listGroupObject : new List<ItiDrawObject>(new ItiDrawObject[] { itiTop });
				foreach (ItiDrawObject itiMember in listMember)
				{
					itiMember.m_itiGroupParent = itiGroup;
					itiMember.m_bIsGroupMember = true;
					itiGroup.m_listGroupObject.Add(itiMember);
				}
			}
			itiGroup.m_bChildResize = true;
			itiGroup.Region = CalcGroupRegion(itiGroup.m_listGroupObject);
			itiGroup.m_bChildResize = false;
			itiGroup.m_bDrawOutLine = true;
			m_itiDoc.m_listObjects.Insert(nIndex, itiGroup);
			Select(itiGroup);
			Modified(true);
			pictureBox.Invalidate();
		}

		/// <summary>選んでいるグループを解き、メンバーをグループのあった位置に戻して選ぶ</summary>
		public void UngroupSelected(PictureBox pictureBox)
		{
			List<ItiGroup> listGroup = new List<ItiGroup>();
			foreach (ItiDrawObject itiObject in m_listSelectedObj)
				if (itiObject is ItiGroup)
					listGroup.Add((ItiGroup)itiObject);
			if (listGroup.Count < 1)
				return;
			ItiUndoRedoAction.Add(m_itiDoc.m_listObjects);
			ClearSelectObjectList(null);
			foreach (ItiGroup itiGroup in listGroup)
			{
				// Members take the group's slot in their own order, so the stacking order is kept,
				// and each member is selected.
				int nIndex = m_itiDoc.m_listObjects.IndexOf(itiGroup);
				m_itiDoc.m_listObjects.RemoveAt(nIndex);
				foreach (ItiDrawObject itiMember in itiGroup.m_listGroupObject)
				{
					itiMember.m_itiGroupParent = null;
					itiMember.m_bIsGroupMember = false;
					m_itiDoc.m_listObjects.Insert(nIndex++, itiMember);
					Select(itiMember);
				}
				itiGroup.m_listGroupObject.Clear();
			}
			Modified(true);
			pictureBox.Invalidate();
		}

		#endregion
	}
}
