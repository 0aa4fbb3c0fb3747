/*
 * Marks the area used for rectangle recognition with a red dashed outline on screen; nothing is
 * drawn when printing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Alvelio.Objects
{
	/// <summary>
	/// 方形認識の範囲を指定するオブジェクト（印刷しない）
	/// </summary>
	[Serializable]
	internal class ItiRecogRegion : ItiDrawObject
	{
		public ItiRecogRegion(ItiDocument itiDoc) : base(itiDoc) { }

		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			if (bprint)
				return;
			// The outline is drawn in pixel page units.
			graphics.PageUnit = GraphicsUnit.Pixel;
			using (Pen pen = new Pen(Color.Red, 1))
			{
				pen.DashStyle = DashStyle.Dash;
				graphics.DrawRectangle(pen, Region.X, Region.Y, Region.Width, Region.Height);
			}
		}
	}
}
