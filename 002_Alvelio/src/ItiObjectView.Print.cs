using System.Drawing;
using System.Drawing.Drawing2D;
using Alvelio.Objects;

namespace Alvelio
{
	/// <summary>キャンバスの印刷</summary>
	internal partial class ItiObjectView
	{
		/// <summary>印刷するページに背景（印刷するとき）とオブジェクトを描く</summary>
		private void PaintPrint(object sender, Graphics graphics, bool bPDF, PointF ptMargin, PointF ptCoordinate)
		{
			GraphicsContainer container = graphics.BeginContainer();
			graphics.PageUnit = GraphicsUnit.Pixel;
			if (m_itiDoc.m_bmpBackImage != null && m_itiDoc.m_bPrintBackImage)
				graphics.DrawImage(m_itiDoc.m_bmpBackImage, new RectangleF(0, 0, m_itiDoc.m_bmpBackImage.Width, m_itiDoc.m_bmpBackImage.Height));
			foreach (ItiDrawObject itiObject in m_itiDoc.m_listObjects)
			{
				GraphicsContainer containerObject = graphics.BeginContainer();
				itiObject.Draw(sender, graphics, true, bPDF);
				graphics.EndContainer(containerObject);
			}
			graphics.EndContainer(container);
		}
	}
}
