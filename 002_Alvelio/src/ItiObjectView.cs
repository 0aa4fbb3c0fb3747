using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alvelio.Objects;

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
		public List<ItiDrawObject> m_listSelectedObj = new List<ItiDrawObject>();
		/// <summary>マウスで描くもの</summary>
		public ItiDrawTool m_tool = ItiDrawTool.Select;
		/// <summary>図形ツールで描く図形</summary>
		public ItiKindShape m_kindShape = ItiKindShape.rectangle;

		public ItiObjectView(ItiDocument itiDoc)
		{
			m_itiDoc = itiDoc;
		}

		private static float Zoom
		{
			get
			{
				ItiDocument itiDoc = ItiApp.IsProcessCommandLine || ItiApp.MainFrame == null ? ItiApp.itiDoc : ItiApp.MainFrame.m_itiDoc;
				return itiDoc != null ? itiDoc.m_fZoom : 1f;
			}
		}

		/// <summary>文書の単位から画面のピクセルへの倍率</summary>
		private static SizeF PhysicScale
		{
			get
			{
				if (ItiDocument.DisplaySystemPixelUnit)
					return new SizeF(Zoom, Zoom);
				PointF ptResolution = ItiApp.ScreenResolution;
				return new SizeF(ptResolution.X / 72 * Zoom, ptResolution.Y / 72 * Zoom);
			}
		}

		public static Rectangle ConvertToPhysicPixel(RectangleF rt)
		{
			SizeF scale = PhysicScale;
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
			return Rectangle.Round(new RectangleF(rt.X / scale.Width, rt.Y / scale.Height, rt.Width / scale.Width, rt.Height / scale.Height));
		}

		/// <summary>画面のピクセルから文書の単位へ（倍率のみ）</summary>
		public static RectangleF ConvertToUnitPoint(Rectangle rt)
		{
			float fZoom = Zoom;
			return new RectangleF(rt.X / fZoom, rt.Y / fZoom, rt.Width / fZoom, rt.Height / fZoom);
		}

		/// <summary>メンバーをすべて囲む領域</summary>
		public RectangleF CalcGroupRegion(List<ItiDrawObject> listObject)
		{
			RectangleF rtGroup = RectangleF.Empty;
			foreach (ItiDrawObject itiObject in listObject)
				rtGroup = rtGroup.IsEmpty ? itiObject.Region : RectangleF.Union(rtGroup, itiObject.Region);
			return rtGroup;
		}

		/// <summary>選択をすべて解除する</summary>
		public void ClearSelectObjectList(PictureBox pictureBox)
		{
			foreach (ItiDrawObject itiObject in m_listSelectedObj)
				itiObject.SetSelection = false;
			m_listSelectedObj.Clear();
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
			graphics.ScaleTransform(m_itiDoc.m_fZoom, m_itiDoc.m_fZoom);
			if (m_itiDoc.m_bmpBackImage != null)
				graphics.DrawImage(m_itiDoc.m_bmpBackImage, new RectangleF(0, 0, m_itiDoc.m_bmpBackImage.Width, m_itiDoc.m_bmpBackImage.Height));
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				GraphicsContainer containerObject = graphics.BeginContainer();
				itiObject.Draw(sender, graphics, false, false);
				graphics.EndContainer(containerObject);
			}
			graphics.EndContainer(container);
			foreach (ItiDrawObject itiObject in m_listSelectedObj)
				itiObject.DrawOutline(sender, graphics);
		}

		public void OnMouseDown(PictureBox pictureBox, MouseEventArgs e) { }
		public void OnMouseMove(PictureBox pictureBox, MouseEventArgs e) { }
		public void OnMouseUp(PictureBox pictureBox, MouseEventArgs e) { }
		public void OnMouseDoubleClick(PictureBox pictureBox, MouseEventArgs e) { }
		public void OnKeyDown(PictureBox pictureBox, KeyEventArgs e) { }
		public void Paste(PictureBox pictureBox) { }
		public void PasteFormat(PictureBox pictureBox) { }
		public void DeleteSelected(PictureBox pictureBox) { }
		public void GroupSelected(PictureBox pictureBox) { }
		public void UngroupSelected(PictureBox pictureBox) { }
	}
}
