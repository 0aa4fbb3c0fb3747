/*
 * Builds the device transform for a printed page and draws the document onto it. Each step
 * converts one unit to device pixels: margins in 1/100 inch, the offset adjustment in 1/72 inch,
 * and document units through the background's resolution or through stretching it to the paper. A
 * test-sheet mode draws only the calibration frame and returns early. Every exit path ends the
 * outer container, so the caller's Graphics state is restored.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Alvelio.Objects;

namespace Alvelio
{
	/// <summary>キャンバスの印刷</summary>
	internal partial class ItiObjectView
	{
		/// <summary>
		/// 印刷するページに背景（印刷するとき）とオブジェクトを描く。
		/// 文書の単位は背景画像のピクセルなので、背景の解像度で用紙上の実寸にする（m_bStretchToPage のときは
		/// 背景を用紙いっぱいに伸ばす）。それに印刷の倍率 m_szfPrintScale を掛け、ptCoordinate（印刷位置の調整、
		/// 1/72 インチ）だけずらし、ptMargin（プリンタの印刷できない余白、1/100 インチ）だけ戻して用紙の左上を原点にする。
		/// bPDF が false のとき、オブジェクトは自分で印刷の倍率を変換の後ろに掛け、位置を背景を印刷するときは倍率で割り、
		/// しないときは掛けて描く（ItiImage、ItiShape、ItiTableLink）。その分をここで打ち消しておくので、
		/// bPDF が true（オブジェクトは何もしない）でも false でも同じ所に印刷される。
		/// 印刷位置自動調整のテスト用紙（m_bNowAdjustOffsetPrint）には、調整しない位置にテスト枠だけを描く。
		/// </summary>
		private void PaintPrint(object sender, Graphics graphics, bool bPDF, PointF ptMargin, PointF ptCoordinate)
		{
			GraphicsContainer container = graphics.BeginContainer();
			graphics.PageUnit = GraphicsUnit.Pixel;
			float fDpiX = graphics.DpiX, fDpiY = graphics.DpiY;
			// The margin is moved back so that the paper's corner becomes the origin. With 600 dpi
			// and a 25/100-inch margin, the origin is −150 device pixels.
			PointF ptOrigin = new PointF(-ptMargin.X * fDpiX / 100f, -ptMargin.Y * fDpiY / 100f);

			if (m_bNowAdjustOffsetPrint)
			{
				// テスト枠 AdjustOffsetRect は 1/72 インチ単位。AdjustOffsetAutoSecond は枠の内側を読むので、
				// 1 ポイントの線を枠の外側に塗る（Mono の印刷ではペンの太さが解像度で変わるので、ペンは使わない）。
				graphics.Transform = new Matrix(fDpiX / 72f, 0, 0, fDpiY / 72f, ptOrigin.X, ptOrigin.Y);
				// With the default alternate fill mode, the inner rectangle cuts a hole in the
				// inflated one. Only a band one point wide outside the test frame is painted.
				RectangleF rtTest = ItiDocument.AdjustOffsetRect;
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddRectangle(RectangleF.Inflate(rtTest, 1f, 1f));
					path.AddRectangle(rtTest);
					graphics.FillPath(Brushes.Black, path);
				}
				graphics.EndContainer(container);
				return;
			}

			Bitmap bmpBack = m_itiDoc.m_bmpBackImage;
			// With no background there is no unit to scale by, so nothing is printed.
			if (bmpBack == null)
			{
				graphics.EndContainer(container);
				return;
			}
			// 文書の 1 単位が何デバイスピクセルか
			SizeF szfUnit = new SizeF(fDpiX / bmpBack.HorizontalResolution, fDpiY / bmpBack.VerticalResolution);
			if (m_itiDoc.m_bStretchToPage && m_itiDoc.m_PaperSize != null)
			{
				SizeF szfPaper = m_itiDoc.m_bPrintPortrait ?
					new SizeF(m_itiDoc.m_PaperSize.Width, m_itiDoc.m_PaperSize.Height) :
					new SizeF(m_itiDoc.m_PaperSize.Height, m_itiDoc.m_PaperSize.Width);
				// Paper sizes are in 1/100 inch. For example, 827 wide at 600 dpi over a bitmap
				// 1654 pixels wide gives 3 device pixels per unit.
				szfUnit = new SizeF(szfPaper.Width / 100f * fDpiX / bmpBack.Width, szfPaper.Height / 100f * fDpiY / bmpBack.Height);
			}
			SizeF szfScale = m_itiDoc.m_szfPrintScale;
			// The adjustment is in points. For example, 36 at 600 dpi adds 300 pixels, so with the
			// −150 margin the offset is 150.
			PointF ptOffset = new PointF(ptOrigin.X + ptCoordinate.X * fDpiX / 72f, ptOrigin.Y + ptCoordinate.Y * fDpiY / 72f);

			// A document point p lands at p·unit·scale + offset. The background is drawn in its
			// own pixels under this matrix.
			graphics.Transform = new Matrix(szfUnit.Width * szfScale.Width, 0, 0, szfUnit.Height * szfScale.Height, ptOffset.X, ptOffset.Y);
			if (m_itiDoc.m_bPrintBackImage)
				graphics.DrawImage(bmpBack, new RectangleF(0, 0, bmpBack.Width, bmpBack.Height));

			if (!bPDF)
			{
				// オブジェクトが位置に掛ける値（背景を印刷するときは倍率の逆数）と、後ろに掛ける倍率を打ち消す
				SizeF szfObject = m_itiDoc.m_bPrintBackImage ?
					new SizeF(1f / szfScale.Width, 1f / szfScale.Height) : szfScale;
				// After the object appends its scale s, the matrix becomes unit/szfObject·s and
				// the offset becomes ptOffset. For example, with unit 3 and s 0.5 while the
				// background is printed, the scale is 1.5 before and 0.75 after. The position p/s
				// = 2p then maps to 1.5p = p·3·0.5, the same place the background uses. Without
				// the background, the scale is unit, and p·s lands at the same place.
				graphics.Transform = new Matrix(szfUnit.Width / szfObject.Width, 0, 0, szfUnit.Height / szfObject.Height,
					ptOffset.X / szfScale.Width, ptOffset.Y / szfScale.Height);
			}
			// Objects are drawn in list order, so later objects print over earlier ones.
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				GraphicsContainer containerObject = graphics.BeginContainer();
				// 入れ物の中の単位は既定（プリンタでは 1/100 インチ）に戻るので、単位を決めないオブジェクト（ItiTableLink）のために戻す
				graphics.PageUnit = GraphicsUnit.Pixel;
				itiObject.Draw(sender, graphics, true, bPDF);
				graphics.EndContainer(containerObject);
			}
			graphics.EndContainer(container);
		}
	}
}
