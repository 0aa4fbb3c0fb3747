/*
 * A group object that holds member shapes. Setting its Region moves and rescales every member in
 * proportion, unless m_bChildResize asks for the group's bounds alone to be refitted. Drawing
 * paints each member inside its own graphics container and then, on screen only and when
 * m_bDrawOutLine is set, a dotted outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Alvelio.Objects
{
	/// <summary>
	/// グループオブジェクト：メンバーをまとめて選択・移動・リサイズする
	/// </summary>
	[Serializable]
	internal class ItiGroup : ItiDrawObject
	{
		/// <summary>
		/// Members in drawing order; Draw paints them first to last.
		/// </summary>
		public List<ItiDrawObject> m_listGroupObject = new List<ItiDrawObject>();
		/// <summary>メンバー側の変更でグループの領域だけを合わせ直すとき true（メンバーは動かさない）</summary>
		[NonSerialized] public bool m_bChildResize = false;
		/// <summary>画面でグループの外枠を点線で描くか</summary>
		[NonSerialized] public bool m_bDrawOutLine = false;

		public ItiGroup(ItiDocument itiDoc) : base(itiDoc) { }

		/// <summary>読み込んだ（元に戻した、貼り付けた）グループも外枠を描く</summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			m_bDrawOutLine = true;
		}

		/// <summary>
		/// 領域を変えるとメンバーも同じ割合で動かし、伸縮する（m_bChildResize のときは領域だけ）。
		/// メンバーの角を写すので、直線の向き（負の幅・高さ）はそのまま残る。
		/// </summary>
		public override RectangleF Region
		{
			get { return _Position; }
			set
			{
				RectangleF rtOld = _Position;
				base.Region = value;
				// The first assignment, while the old region is still empty, only sets the bounds,
				// so members are not scaled from an empty rectangle.
				if (m_bChildResize || (rtOld.Location.IsEmpty && rtOld.Size.IsEmpty))
					return;
				// A zero old width or height gives a scale of 1 to avoid dividing by zero.
				// Example: width 100 → 150 gives 1.5, so a member at offset 20 with width 40 moves
				// to offset 30 with width 60.
				float fScaleX = rtOld.Width != 0 ? _Position.Width / rtOld.Width : 1;
				float fScaleY = rtOld.Height != 0 ? _Position.Height / rtOld.Height : 1;
				foreach (ItiDrawObject itiObject in m_listGroupObject)
				{
					RectangleF rt = itiObject.Region;
					float fLeft = _Position.Left + (rt.Left - rtOld.Left) * fScaleX;
					float fTop = _Position.Top + (rt.Top - rtOld.Top) * fScaleY;
					float fRight = _Position.Left + (rt.Right - rtOld.Left) * fScaleX;
					float fBottom = _Position.Top + (rt.Bottom - rtOld.Top) * fScaleY;
					itiObject.Region = new RectangleF(fLeft, fTop, fRight - fLeft, fBottom - fTop);
				}
			}
		}

		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			foreach (ItiDrawObject itiObject in m_listGroupObject)
			{
				// Each member gets its own container, so the page unit, clip and transforms a
				// member sets are undone before the next one draws.
				GraphicsContainer container = graphics.BeginContainer();
				itiObject.Draw(sender, graphics, bprint, bPDF);
				graphics.EndContainer(container);
			}
			// Outlines never go to print.
			if (bprint || !m_bDrawOutLine)
				return;
			// A pen width of 0 draws one device pixel wide at any zoom.
			using (Pen pen = new Pen(Color.Gray, 0))
			{
				pen.DashStyle = DashStyle.Dot;
				graphics.DrawRectangle(pen, _Position.X, _Position.Y, _Position.Width, _Position.Height);
			}
		}
	}
}
