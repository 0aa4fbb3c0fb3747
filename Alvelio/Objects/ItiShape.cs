/*
 * Models one editable vector shape on a document canvas: it keeps an unrotated size, a centre and
 * a clockwise angle in degrees, plus an axis-aligned bounding box in _Position. A line is the
 * exception and keeps its two end points as the corners of _Position instead. Draw gets an
 * origin-centred path from GetItiShapeGraphicsPath, then translates and rotates it into place,
 * using pens and brushes from GetItiShapePen and GetItiShapeBrush. Editing runs through
 * GetHandlePoint and IsMouseOnHandle to pick a handle, then repeated Resize calls that all work
 * from a snapshot taken on the first call; EndResize ends the drag and CancelResize undoes it.
 * ResetRegion must follow any change of centre, size or angle so the bounding box keeps up, and
 * ParsingItiXML fills the same fields from tagged text records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Alvelio.Objects
{
	/// <summary>
	/// Binary-serializable. The drag snapshot fields are NonSerialized, so a restored shape starts
	/// with no drag in progress, and OnDeserialized rebuilds the centre and re-links the owning
	/// document.
	/// </summary>
	[Serializable]
	internal class ItiShape : ItiDrawObject
	{
		/// <summary>
		/// Distance of the rotation knob beyond the shape's top edge, or beyond a line's midpoint.
		/// Handle code divides it by the zoom so the knob stays the same distance away on screen.
		/// </summary>
		private const float RotateHeight = 17f;

		/// <summary>
		/// Kind of shape. It is none until set, and Draw paints a violet placeholder box while it
		/// stays none.
		/// </summary>
		public ItiKindShape m_shape;

		public Color m_colorPen = Color.FromArgb(77, 115, 153);

		/// <summary>
		/// Pen width in the current page unit, which is points unless pixel display is on.
		/// ParsingItiXML never sets it below 1.
		/// </summary>
		public float m_fPenWidth = 7f;

		/// <summary>
		/// Cap style at a line's start: 0 means no cap and 1 to 5 pick a custom cap in
		/// GetItiShapePen. Any other value makes GetItiShapePen return null. It is ignored for
		/// shapes that are not lines.
		/// </summary>
		public int m_nLineStyleBegin;

		public int m_nLineStyleEnd;

		/// <summary>
		/// WidthScale given to the start and end caps, so cap size also grows with the pen width.
		/// </summary>
		public float m_fSizeBeginPt = 1f;

		public float m_fSizeEndPt = 1f;

		/// <summary>
		/// Dashing is used only when this is set and both m_fDash1 and m_fDash2 are nonzero. The
		/// two values are the dash and gap lengths that become the pen's DashPattern.
		/// </summary>
		public bool m_bDashLine;

		public float m_fDash1 = 1f;

		public float m_fDash2 = 1f;

		/// <summary>
		/// Fill is skipped for lines and for both check kinds whatever this says. m_bEdged decides
		/// whether the outline is stroked.
		/// </summary>
		public bool m_bFilled;

		public bool m_bEdged = true;

		public Color m_colorBrush = Color.FromArgb(79, 129, 189);

		/// <summary>
		/// Index 0 to 6 into the solid and hatch brushes of GetItiShapeBrush.
		/// </summary>
		public int m_nFillPattern;

		/// <summary>
		/// Rotation in degrees, applied with RotateTransform, so with y pointing down a positive
		/// value turns clockwise on screen. It is not used for lines, whose Angle comes from the
		/// end points.
		/// </summary>
		private float _fAngle;

		/// <summary>
		/// Centre of the rotated shape in document units. It is also kept up to date for lines,
		/// where it is the midpoint of _Position.
		/// </summary>
		private PointF _centre = default(PointF);

		/// <summary>
		/// Width and height before rotation, always kept positive by Resize. _Position is the box
		/// around this size after it is turned by _fAngle.
		/// </summary>
		private SizeF _sizeShape = default(SizeF);

		/// <summary>
		/// Number of outer points of a star. GetItiShapeGraphicsPath builds twice this many
		/// vertices.
		/// </summary>
		public int m_nNumberOfBorn = 5;

		/// <summary>
		/// Size of each corner arc of a rounded rectangle. GetItiShapeGraphicsPath clamps it
		/// against the shape size when it draws.
		/// </summary>
		public int m_nRoundedSize = 20;

		/// <summary>
		/// Drag snapshot. Location holds the old centre, not a corner, and Size holds the old
		/// unrotated size. An all-zero value means no drag is in progress, which Resize tests
		/// before taking a new snapshot.
		/// </summary>
		[NonSerialized]
		private RectangleF rtOldPos = default(RectangleF);

		/// <summary>
		/// Angle saved with rtOldPos so that CancelResize can restore it.
		/// </summary>
		[NonSerialized]
		private float fOldAngle;

		/// <summary>
		/// Setting the centre moves the shape without changing its size or angle.
		/// </summary>
		public PointF Centre
		{
			get
			{
				return _centre;
			}
			set
			{
				_centre = value;
				// Lines are skipped because their end points live in _Position and would need
				// moving too. For other shapes the box is recentred and keeps its size.
				if (m_shape != ItiKindShape.line)
				{
					_Position = new RectangleF(_centre.X - _Position.Width / 2f, _centre.Y - _Position.Height / 2f, _Position.Width, _Position.Height);
				}
			}
		}

		/// <summary>
		/// For a line this is the direction from the start (Left, Top) to the end (Right, Bottom).
		/// For other shapes it is the stored rotation.
		/// </summary>
		public float Angle
		{
			get
			{
				if (m_shape == ItiKindShape.line)
				{
					// atan2 gives -180 to 180 degrees, and adding 360 then taking the remainder
					// maps that to 0 up to 360. For example, a line from (0,0) to (-10,0) gives
					// 180, and one to (10,10) gives 45.
					return Convert.ToSingle((Math.Atan2(_Position.Bottom - _Position.Top, _Position.Right - _Position.Left) * 180.0 / Math.PI + 360.0) % 360.0);
				}
				return _fAngle;
			}
			set
			{
				if (m_shape == ItiKindShape.line)
				{
					// Turns the line about its midpoint and keeps its length. For example, box
					// (0,0,6,8) has midpoint (3,4) and half length 5, so angle 0 gives the box
					// (-2,4,10,0).
					PointF center = new PointF((_Position.Left + _Position.Right) / 2f, (_Position.Top + _Position.Bottom) / 2f);
					PointF xy = new PointF(_Position.Width, _Position.Height);
					float fHalfLength = Convert.ToSingle(Math.Sqrt(xy.X * xy.X + xy.Y * xy.Y) / 2.0);
					xy.X = fHalfLength * Convert.ToSingle(Math.Cos(value * Math.PI / 180.0));
					xy.Y = fHalfLength * Convert.ToSingle(Math.Sin(value * Math.PI / 180.0));
					_Position = new RectangleF(center.X - xy.X, center.Y - xy.Y, 2f * xy.X, 2f * xy.Y);
				}
				else
				{
					// The bounding box must be rebuilt because rotation changes the area the shape
					// covers.
					_fAngle = value;
					ResetRegion();
				}
			}
		}

		/// <summary>
		/// Unrotated size; setting it is ignored for lines, whose length comes from _Position.
		/// </summary>
		public SizeF ShapeSize
		{
			get
			{
				return _sizeShape;
			}
			set
			{
				if (m_shape != ItiKindShape.line)
				{
					_sizeShape = value;
					ResetRegion();
				}
			}
		}

		/// <summary>
		/// Get returns the bounding box, or a line's end points. Set either moves the shape or
		/// refits it to a new box.
		/// </summary>
		public override RectangleF Region
		{
			get
			{
				return _Position;
			}
			set
			{
				// Same size means a plain move. Only the centre is refreshed, from the smaller
				// corner plus half the absolute size, so boxes with negative width or height still
				// give the true middle.
				if (_Position.Size == value.Size)
				{
					_Position = value;
					_centre = new PointF(Math.Min(_Position.Left, _Position.Right) + Math.Abs(_Position.Width) / 2f, Math.Min(_Position.Top, _Position.Bottom) + Math.Abs(_Position.Height) / 2f);
					return;
				}
				_Position = value;
				// Aspect ratios of the stored shape and of the new box. A zero in either one sends
				// the shape down the refit path below.
				float rateShape = _sizeShape.Height / _sizeShape.Width;
				float ratePosition = _Position.Height / _Position.Width;
				// An unrotated, empty or flat shape takes the new box as its own size and centre;
				// for example, box (10,20,30,40) at angle 0 gives size 30x40 and centre (25,40). A
				// rotated shape keeps its stored size and centre, and only _Position changes.
				if (_fAngle == 0f || _sizeShape.IsEmpty || rateShape == 0f || ratePosition == 0f)
				{
					_sizeShape = new SizeF(Math.Abs(_Position.Width), Math.Abs(_Position.Height));
					_centre = new PointF(Math.Min(_Position.Left, _Position.Right) + Math.Abs(_sizeShape.Width) / 2f, Math.Min(_Position.Top, _Position.Bottom) + Math.Abs(_sizeShape.Height) / 2f);
				}
			}
		}

		/// <summary>
		/// A new shape has no kind, so it draws as a placeholder until m_shape is set.
		/// </summary>
		public ItiShape(ItiDocument itiDoc)
			: base(itiDoc)
		{
			m_shape = ItiKindShape.none;
		}

		~ItiShape()
		{
		}

		/// <summary>
		/// Copies style, geometry and lock state from another shape. EndResize runs last so the
		/// copy does not inherit a drag snapshot or the copied old region.
		/// </summary>
		public void Clone(ItiShape itiSource)
		{
			SetPreview = itiSource.SetPreview;
			m_bCopying = itiSource.m_bCopying;
			SetLockRate = itiSource.SetLockRate;
			SetLockRegion = itiSource.SetLockRegion;
			rtOldRegion = itiSource.rtOldRegion;
			fObjectHW = itiSource.fObjectHW;
			m_shape = itiSource.m_shape;
			m_bDashLine = itiSource.m_bDashLine;
			m_fDash1 = itiSource.m_fDash1;
			m_fDash2 = itiSource.m_fDash2;
			m_fPenWidth = itiSource.m_fPenWidth;
			m_colorPen = itiSource.m_colorPen;
			m_colorBrush = itiSource.m_colorBrush;
			m_bFilled = itiSource.m_bFilled;
			m_nFillPattern = itiSource.m_nFillPattern;
			m_bEdged = itiSource.m_bEdged;
			m_nNumberOfBorn = itiSource.m_nNumberOfBorn;
			Angle = itiSource.Angle;
			m_nRoundedSize = itiSource.m_nRoundedSize;
			m_nLineStyleBegin = itiSource.m_nLineStyleBegin;
			m_nLineStyleEnd = itiSource.m_nLineStyleEnd;
			m_fSizeBeginPt = itiSource.m_fSizeBeginPt;
			m_fSizeEndPt = itiSource.m_fSizeEndPt;
			_Position = itiSource._Position;
			_fAngle = itiSource._fAngle;
			_centre = itiSource._centre;
			_sizeShape = itiSource._sizeShape;
			EndResize();
		}

		/// <summary>
		/// Paints the shape with the document's page unit. Nothing is drawn while copying. Changes
		/// to the page unit and transform are kept inside a graphics container and undone at the
		/// end.
		/// </summary>
		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			if (SetCopying)
			{
				return;
			}
			// A shape still being created, or one with no kind, is shown as a violet box over its
			// normalised bounds.
			if (m_shape == ItiKindShape.none || m_bIsCreating)
			{
				RectangleF tempRegion = new RectangleF(Math.Min(_Position.Left, _Position.Right), Math.Min(_Position.Top, _Position.Bottom), Math.Abs(_Position.Width), Math.Abs(_Position.Height));
				graphics.FillRectangle(Brushes.Violet, tempRegion);
				graphics.DrawRectangle(Pens.DarkViolet, tempRegion.Left, tempRegion.Top, tempRegion.Width, tempRegion.Height);
				return;
			}
			GraphicsContainer gcontainer = graphics.BeginContainer();
			if (!ItiDocument.DisplaySystemPixelUnit)
			{
				graphics.PageUnit = GraphicsUnit.Point;
			}
			else
			{
				graphics.PageUnit = GraphicsUnit.Pixel;
			}
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			// The fill and pen colours are rewritten on each paint. They take the moving
			// transparency while this shape, or its selected group, has a drag in progress, and
			// return to fully opaque otherwise.
			if (!(rtOldPos.Location.IsEmpty && rtOldPos.Size.IsEmpty) && SetSelection)
			{
				m_colorBrush = Color.FromArgb(m_nMovingClrTrans, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
				m_colorPen = Color.FromArgb(m_nMovingClrTrans, m_colorPen.R, m_colorPen.G, m_colorPen.B);
			}
			else if (m_itiGroupParent != null && (!m_itiGroupParent.OldRegion.Location.IsEmpty || !m_itiGroupParent.OldRegion.Size.IsEmpty) && m_itiGroupParent.SetSelection)
			{
				m_colorBrush = Color.FromArgb(m_nMovingClrTrans, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
				m_colorPen = Color.FromArgb(m_nMovingClrTrans, m_colorPen.R, m_colorPen.G, m_colorPen.B);
			}
			else
			{
				m_colorBrush = Color.FromArgb(255, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
				m_colorPen = Color.FromArgb(255, m_colorPen.R, m_colorPen.G, m_colorPen.B);
			}
			if (m_shape == ItiKindShape.line)
			{
				// When printing but not exporting to PDF, the print scale is appended to the
				// transform. The end points are then multiplied by it, or divided by it when the
				// back image is printed.
				if (bprint && !bPDF)
				{
					graphics.ScaleTransform(ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, MatrixOrder.Append);
					if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
					{
						using (Pen pen = GetItiShapePen())
							graphics.DrawLine(pen, _Position.Left * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, _Position.Top * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, _Position.Right * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, _Position.Bottom * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height);
					}
					else
					{
						using (Pen pen = GetItiShapePen())
							graphics.DrawLine(pen, _Position.Left / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, _Position.Top / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, _Position.Right / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, _Position.Bottom / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height);
					}
				}
				else
				{
					using (Pen pen = GetItiShapePen())
						graphics.DrawLine(pen, _Position.Left, _Position.Top, _Position.Right, _Position.Bottom);
				}
			}
			else
			{
				// Shapes other than lines are built around the origin, so the canvas is moved to
				// the centre and turned by _fAngle first. The print cases scale the centre and the
				// size the same way the line case scales its end points.
				SizeF sizeShapePrint = default(SizeF);
				if (bprint && !bPDF)
				{
					graphics.ScaleTransform(ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, MatrixOrder.Append);
					if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
					{
						graphics.TranslateTransform(_centre.X * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, _centre.Y * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height);
						sizeShapePrint.Width = _sizeShape.Width * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width;
						sizeShapePrint.Height = _sizeShape.Height * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height;
					}
					else
					{
						graphics.TranslateTransform(_centre.X / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, _centre.Y / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height);
						sizeShapePrint.Width = _sizeShape.Width / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width;
						sizeShapePrint.Height = _sizeShape.Height / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height;
					}
				}
				else
				{
					graphics.TranslateTransform(_centre.X, _centre.Y);
					sizeShapePrint = _sizeShape;
				}
				graphics.RotateTransform(_fAngle);
				GraphicsPath gp = GetItiShapeGraphicsPath(m_shape, sizeShapePrint, m_nRoundedSize, m_nNumberOfBorn);
				// Lines and check marks are open strokes, so they are never filled.
				if (m_bFilled && m_shape != ItiKindShape.check1 && m_shape != ItiKindShape.check2 && m_shape != ItiKindShape.line)
				{
					Brush brush = GetItiShapeBrush();
					// GetItiShapeBrush returns the shared white brush when nothing new was made.
					// Only newly created brushes are disposed.
					graphics.FillPath(brush, gp);
					// The shared white brush is not ours to dispose.
					if (brush != Brushes.White)
						brush.Dispose();
				}
				if (m_bEdged)
				{
					// A check2 path is a chevron opening to the left. Its check3 mirror on the
					// right is stroked too, and the two meet at the centre to make a cross.
					if (m_shape == ItiKindShape.check2)
					{
						GraphicsPath gpCheck3 = GetItiShapeGraphicsPath(ItiKindShape.check3, sizeShapePrint, m_nRoundedSize, m_nNumberOfBorn);
						using (Pen pen = GetItiShapePen())
							graphics.DrawPath(pen, gpCheck3);
						gpCheck3.Dispose();
					}
					using (Pen pen = GetItiShapePen())
						graphics.DrawPath(pen, gp);
				}
				gp.Dispose();
			}
			graphics.EndContainer(gcontainer);
		}

		/// <summary>
		/// Returns the page-space bounding box of a path under the graphics' current world
		/// transform, rounded to whole units. On any exception it logs the error and returns
		/// _Position. For example, an empty path leaves left at float.MaxValue, and the int
		/// conversion then throws.
		/// </summary>
		public RectangleF MeasureItiShapeRegion(Graphics graphics, GraphicsPath grppathDrawSahpe)
		{
			try
			{
				PointF[] points = grppathDrawSahpe.PathPoints;
				// World to page coordinates, so the result matches what lands on the page after
				// any transforms.
				graphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, points);
				float left = float.MaxValue;
				float right = float.MinValue;
				float top = float.MaxValue;
				float bottom = float.MinValue;
				foreach (PointF pont in points)
				{
					left = Math.Min(pont.X, left);
					right = Math.Max(pont.X, right);
					top = Math.Min(pont.Y, top);
					bottom = Math.Max(pont.Y, bottom);
				}
				return new Rectangle(Convert.ToInt32(left), Convert.ToInt32(top), Convert.ToInt32(right - left), Convert.ToInt32(bottom - top));
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				return _Position;
			}
		}

		/// <summary>
		/// Patterns 0 to 6 give a new solid or hatched brush in the fill colour with a white
		/// background; any other value, or no fill, gives the shared white brush. Draw disposes
		/// the new brushes.
		/// </summary>
		public Brush GetItiShapeBrush()
		{
			Brush brush = Brushes.White;
			if (m_bFilled)
			{
				switch (m_nFillPattern)
				{
				case 0:
					brush = new SolidBrush(m_colorBrush);
					break;
				case 1:
					brush = new HatchBrush(HatchStyle.Horizontal, m_colorBrush, Color.White);
					break;
				case 2:
					brush = new HatchBrush(HatchStyle.Vertical, m_colorBrush, Color.White);
					break;
				case 3:
					brush = new HatchBrush(HatchStyle.ForwardDiagonal, m_colorBrush, Color.White);
					break;
				case 4:
					brush = new HatchBrush(HatchStyle.BackwardDiagonal, m_colorBrush, Color.White);
					break;
				case 5:
					brush = new HatchBrush(HatchStyle.Cross, m_colorBrush, Color.White);
					break;
				case 6:
					brush = new HatchBrush(HatchStyle.OutlinedDiamond, m_colorBrush, Color.White);
					break;
				}
			}
			return brush;
		}

		/// <summary>
		/// Builds a new pen, which the caller owns and disposes. For lines the start and end caps
		/// come from the style fields, and an unknown style returns null instead of a pen.
		/// </summary>
		public Pen GetItiShapePen()
		{
			Pen pen = new Pen(m_colorPen, m_fPenWidth);
			if (m_shape == ItiKindShape.line)
			{
				switch (m_nLineStyleBegin)
				{
				// Filled triangle with its tip on the line end. The base inset of 2 pulls the line
				// back so it stops inside the triangle. Cap units scale with pen width times
				// WidthScale.
				case 1:
				{
					Point[] pts = new Point[4]
					{
						new Point(-1, -2),
						new Point(0, 0),
						new Point(1, -2),
						new Point(-1, -2)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pts);
					CustomLineCap start = new CustomLineCap(path, null, LineCap.Custom, 2f);
					start.WidthScale = m_fSizeBeginPt;
					pen.CustomStartCap = start;
					break;
				}
				// Open arrowhead drawn as a stroke, not a fill, with no inset. Its WidthScale is
				// divided by 2.2, so the same size setting gives a smaller head than the filled
				// caps.
				case 2:
				{
					PointF[] pts = new PointF[3]
					{
						new PointF(-2f, -4f),
						new PointF(0f, -0.75f),
						new PointF(2f, -4f)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddLines(pts);
					CustomLineCap start = new CustomLineCap(null, path, LineCap.Triangle, 0f);
					start.WidthScale = m_fSizeBeginPt / 2.2f;
					pen.CustomStartCap = start;
					break;
				}
				case 3:
				{
					// Filled arrow with its base notched in towards the tip at (0,-1).
					Point[] pts = new Point[5]
					{
						new Point(-1, -2),
						new Point(0, 0),
						new Point(1, -2),
						new Point(0, -1),
						new Point(-1, -2)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pts);
					path.AddPolygon(pts);
					CustomLineCap start = new CustomLineCap(path, null, LineCap.Custom, 1f);
					start.WidthScale = m_fSizeBeginPt;
					pen.CustomStartCap = start;
					break;
				}
				case 4:
				{
					// Filled diamond with one corner at the line end, reaching two units back
					// along the line.
					Point[] pts = new Point[5]
					{
						new Point(-1, -1),
						new Point(0, 0),
						new Point(1, -1),
						new Point(0, -2),
						new Point(-1, -1)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pts);
					path.AddPolygon(pts);
					CustomLineCap start = new CustomLineCap(path, null, LineCap.Custom, 1f);
					start.WidthScale = m_fSizeBeginPt;
					pen.CustomStartCap = start;
					break;
				}
				// Filled circle of radius 1 centred one unit back, so it touches the line end.
				case 5:
				{
					GraphicsPath path = new GraphicsPath();
					path.AddEllipse(-1, -2, 2, 2);
					CustomLineCap start = new CustomLineCap(path, null, LineCap.Custom, 1f);
					start.WidthScale = m_fSizeBeginPt;
					pen.CustomStartCap = start;
					break;
				}
				default:
					return null;
				case 0:
					break;
				}
				// The end cap uses the same six styles as the start cap, sized by m_fSizeEndPt.
				switch (m_nLineStyleEnd)
				{
				case 1:
				{
					Point[] pts = new Point[4]
					{
						new Point(-1, -2),
						new Point(0, 0),
						new Point(1, -2),
						new Point(-1, -2)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pts);
					CustomLineCap end = new CustomLineCap(path, null, LineCap.Custom, 2f);
					end.WidthScale = m_fSizeEndPt;
					pen.CustomEndCap = end;
					break;
				}
				case 2:
				{
					PointF[] pts = new PointF[3]
					{
						new PointF(-2f, -4f),
						new PointF(0f, -0.75f),
						new PointF(2f, -4f)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddLines(pts);
					CustomLineCap end = new CustomLineCap(null, path, LineCap.Triangle, 0f);
					end.WidthScale = m_fSizeEndPt / 2.2f;
					pen.CustomEndCap = end;
					break;
				}
				case 3:
				{
					Point[] pts = new Point[5]
					{
						new Point(-1, -2),
						new Point(0, 0),
						new Point(1, -2),
						new Point(0, -1),
						new Point(-1, -2)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pts);
					path.AddPolygon(pts);
					CustomLineCap end = new CustomLineCap(path, null, LineCap.Custom, 1f);
					end.WidthScale = m_fSizeEndPt;
					pen.CustomEndCap = end;
					break;
				}
				case 4:
				{
					Point[] pts = new Point[5]
					{
						new Point(-1, -1),
						new Point(0, 0),
						new Point(1, -1),
						new Point(0, -2),
						new Point(-1, -1)
					};
					GraphicsPath path = new GraphicsPath();
					path.AddPolygon(pts);
					path.AddPolygon(pts);
					CustomLineCap end = new CustomLineCap(path, null, LineCap.Custom, 1f);
					end.WidthScale = m_fSizeEndPt;
					pen.CustomEndCap = end;
					break;
				}
				case 5:
				{
					GraphicsPath path = new GraphicsPath();
					path.AddEllipse(-1, -2, 2, 2);
					CustomLineCap end = new CustomLineCap(path, null, LineCap.Custom, 1f);
					end.WidthScale = m_fSizeEndPt;
					pen.CustomEndCap = end;
					break;
				}
				default:
					return null;
				case 0:
					break;
				}
			}
			float[] dash = new float[2]
			{
				m_fDash1,
				m_fDash2
			};
			// Both lengths must be nonzero; otherwise the pen stays solid even when dashing is on.
			if (m_fDash1 != 0f && m_fDash2 != 0f && m_bDashLine)
			{
				pen.DashPattern = dash;
			}
			// Center alignment puts half the stroke on each side of the path.
			pen.Alignment = PenAlignment.Center;
			return pen;
		}

		/// <summary>
		/// Paints the selection handles in screen pixels. For shapes other than lines there are
		/// eight squares around the rotated box and a yellow rotation knob on a stem. For lines
		/// there are two end squares and a knob on a stem from the midpoint. While copying, only a
		/// thin outline is drawn.
		/// </summary>
		public override void DrawOutline(object sender, Graphics graphics)
		{
			if (m_shape == ItiKindShape.none || m_bIsCreating)
			{
				return;
			}
			SizeF ScreenZoom;
			// Document units to screen pixels. In point mode that is dpi/72 times zoom, for
			// example 96/72 × 1.5 = 2; in pixel mode it is the zoom alone.
			if (!ItiDocument.DisplaySystemPixelUnit)
			{
				ScreenZoom = new SizeF(ItiApp.ScreenResolution.X / 72f * ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.ScreenResolution.Y / 72f * ItiApp.MainFrame.m_itiDoc.m_fZoom);
			}
			else
			{
				ScreenZoom = new SizeF(ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.MainFrame.m_itiDoc.m_fZoom);
			}
			PointF ptIndentCenter = new PointF(_centre.X * ScreenZoom.Width, _centre.Y * ScreenZoom.Height);
			SizeF szfIndent = new SizeF(_sizeShape.Width * ScreenZoom.Width, _sizeShape.Height * ScreenZoom.Height);
			float fPointSize = ItiDrawObject.m_nTrackPointOffset;
			SizeF szfPointReal = new SizeF(2f * fPointSize, 2f * fPointSize);
			RectangleF rtReal = new RectangleF(_Position.Left * ScreenZoom.Width, _Position.Top * ScreenZoom.Height, _Position.Width * ScreenZoom.Width, _Position.Height * ScreenZoom.Height);
			RectangleF[] trackpoint = null;
			// Half the diagonal of the scaled shape. fAng is the diagonal's angle from the width
			// axis; corners sit at the centre plus or minus this length at fAng ± the rotation.
			float fSize = Convert.ToSingle(Math.Sqrt(szfIndent.Width * szfIndent.Width / 4f + szfIndent.Height * szfIndent.Height / 4f));
			float fAng = Convert.ToSingle(Math.Atan2(_sizeShape.Height, _sizeShape.Width));
			float fAngle = Convert.ToSingle(_fAngle * Math.PI / 180.0);
			if (m_shape == ItiKindShape.line)
			{
				ptIndentCenter = new PointF((rtReal.Left + rtReal.Right) / 2f, (rtReal.Top + rtReal.Bottom) / 2f);
				// The line's direction in radians plus 90 degrees, so the knob sits off to the
				// side of the line. ScreenZoom/zoom cancels the zoom, keeping the knob
				// RotateHeight units from the midpoint on screen.
				fAngle = Convert.ToSingle((Convert.ToSingle((Math.Atan2(rtReal.Bottom - rtReal.Top, rtReal.Right - rtReal.Left) * 180.0 / Math.PI + 360.0) % 360.0) + 90f) * Math.PI / 180.0);
				// Order: start, end, midpoint, knob. The knob is 1.5 times the size of the other
				// handles.
				trackpoint = new RectangleF[4]
				{
					new RectangleF(new PointF(rtReal.Left - fPointSize, rtReal.Top - fPointSize), szfPointReal),
					new RectangleF(new PointF(rtReal.Right - fPointSize, rtReal.Bottom - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X - fPointSize, ptIndentCenter.Y - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle((ScreenZoom.Width * RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Cos(fAngle)) - 1.5f * fPointSize, ptIndentCenter.Y - Convert.ToSingle((ScreenZoom.Height * RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Sin(fAngle)) - 1.5f * fPointSize), new SizeF(3f * fPointSize, 3f * fPointSize))
				};
			}
			else
			{
				// Order at angle 0: top-left, top-middle, top-right, right-middle, bottom-right,
				// bottom-middle, bottom-left, left-middle, then the knob above the top middle.
				// Each handle is rotated about the centre with the shape. This order matches
				// GetHandlePoint.
				trackpoint = new RectangleF[9]
				{
					new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(fSize * Math.Cos(fAng + fAngle)) - fPointSize, ptIndentCenter.Y - Convert.ToSingle(fSize * Math.Sin(fAng + fAngle)) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(szfIndent.Height * Math.Sin(fAngle) / 2.0) - fPointSize, ptIndentCenter.Y - Convert.ToSingle(szfIndent.Height * Math.Cos(fAngle) / 2.0) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(fSize * Math.Cos(fAng - fAngle)) - fPointSize, ptIndentCenter.Y - Convert.ToSingle(fSize * Math.Sin(fAng - fAngle)) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(szfIndent.Width * Math.Cos(fAngle) / 2.0) - fPointSize, ptIndentCenter.Y + Convert.ToSingle(szfIndent.Width * Math.Sin(fAngle) / 2.0) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(fSize * Math.Cos(fAng + fAngle)) - fPointSize, ptIndentCenter.Y + Convert.ToSingle(fSize * Math.Sin(fAng + fAngle)) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(szfIndent.Height * Math.Sin(fAngle) / 2.0) - fPointSize, ptIndentCenter.Y + Convert.ToSingle(szfIndent.Height * Math.Cos(fAngle) / 2.0) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(fSize * Math.Cos(fAng - fAngle)) - fPointSize, ptIndentCenter.Y + Convert.ToSingle(fSize * Math.Sin(fAng - fAngle)) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(szfIndent.Width * Math.Cos(fAngle) / 2.0) - fPointSize, ptIndentCenter.Y - Convert.ToSingle(szfIndent.Width * Math.Sin(fAngle) / 2.0) - fPointSize), szfPointReal),
					new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle((szfIndent.Height / 2f + ScreenZoom.Width * RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Sin(fAngle)) - 1.5f * fPointSize, ptIndentCenter.Y - Convert.ToSingle((szfIndent.Height / 2f + ScreenZoom.Height * RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Cos(fAngle)) - 1.5f * fPointSize), new SizeF(3f * fPointSize, 3f * fPointSize))
				};
			}
			if (SetCopying)
			{
				if (m_shape == ItiKindShape.line)
				{
					PointF ptBegin = new PointF(trackpoint[0].Left + trackpoint[0].Width / 2f, trackpoint[0].Top + trackpoint[0].Height / 2f);
					PointF ptEnd = new PointF(trackpoint[1].Left + trackpoint[1].Width / 2f, trackpoint[1].Top + trackpoint[1].Height / 2f);
					graphics.DrawLine(Pens.Black, ptBegin, ptEnd);
					return;
				}
				// j = 2, 4, 6, 8 joins corners 0→2, 2→4, 4→6 and 6→0. The j % 8 wraps the last
				// side back to the first corner.
				for (int j = 2; j <= 8; j += 2)
				{
					PointF ptNextPrev = new PointF((trackpoint[j - 2].Left + trackpoint[j - 2].Right) / 2f, (trackpoint[j - 2].Top + trackpoint[j - 2].Bottom) / 2f);
					PointF ptNext = new PointF((trackpoint[j % 8].Left + trackpoint[j % 8].Right) / 2f, (trackpoint[j % 8].Top + trackpoint[j % 8].Bottom) / 2f);
					graphics.DrawLine(Pens.Black, ptNextPrev, ptNext);
				}
				return;
			}
			if (m_shape != ItiKindShape.line)
			{
				// Stem from the top-middle handle (index 1) to the knob (the last index).
				graphics.DrawLine(Pens.Black, trackpoint[1].Left + trackpoint[1].Width / 2f, trackpoint[1].Top + trackpoint[1].Height / 2f, trackpoint[trackpoint.Length - 1].Left + trackpoint[trackpoint.Length - 1].Width / 2f, trackpoint[trackpoint.Length - 1].Top + trackpoint[trackpoint.Length - 1].Height / 2f);
				graphics.FillEllipse(Brushes.Yellow, trackpoint[trackpoint.Length - 1]);
				graphics.DrawEllipse(Pens.Black, trackpoint[trackpoint.Length - 1]);
				for (int i = 0; i < trackpoint.Length - 1; i++)
				{
					graphics.FillRectangle(Brushes.White, trackpoint[i]);
					graphics.DrawRectangle(Pens.Black, new Rectangle(Convert.ToInt32(trackpoint[i].X), Convert.ToInt32(trackpoint[i].Y), Convert.ToInt32(trackpoint[i].Width), Convert.ToInt32(trackpoint[i].Height)));
				}
				return;
			}
			// For a line the stem runs from the midpoint handle (2) to the knob (3), and only the
			// two end handles get squares.
			graphics.DrawLine(Pens.Black, trackpoint[2].Left + trackpoint[2].Width / 2f, trackpoint[2].Top + trackpoint[2].Height / 2f, trackpoint[3].Left + trackpoint[3].Width / 2f, trackpoint[3].Top + trackpoint[3].Height / 2f);
			graphics.FillEllipse(Brushes.Yellow, trackpoint[3]);
			graphics.DrawEllipse(Pens.Black, trackpoint[3]);
			for (int k = 0; k < 2; k++)
			{
				graphics.FillRectangle(Brushes.White, trackpoint[k]);
				graphics.DrawRectangle(Pens.Black, new Rectangle(Convert.ToInt32(trackpoint[k].X), Convert.ToInt32(trackpoint[k].Y), Convert.ToInt32(trackpoint[k].Width), Convert.ToInt32(trackpoint[k].Height)));
			}
		}

		/// <summary>
		/// Always false, so no shape counts as equal to another object.
		/// </summary>
		public override bool IsEquals(ItiDrawObject itiObj)
		{
			return false;
		}

		/// <summary>
		/// Draws a dashed black preview of the shape straight onto the PictureBox during a drag. It
		/// returns at once for any other sender, for a shape with no kind, or while the shape is
		/// being created. rtRect is in control pixels; its location is taken as the shape's centre
		/// and its width and height as the shape's size, and fAngle is in degrees.
		/// </summary>
		public void DrawTrackline(object sender, Rectangle rtRect, float fAngle)
		{
			if (!(sender is PictureBox))
			{
				return;
			}
			if (m_shape <= ItiKindShape.none || m_bIsCreating)
			{
				return;
			}
			// The preview is drawn on a temporary Graphics from the control, so it is gone at the
			// next repaint. It is disposed on both return paths.
			Graphics g = ((PictureBox)sender).CreateGraphics();
			if (!ItiDocument.DisplaySystemPixelUnit)
			{
				g.PageUnit = GraphicsUnit.Point;
			}
			else
			{
				g.PageUnit = GraphicsUnit.Pixel;
			}
			g.ScaleTransform(ItiApp.MainFrame.m_itiDoc.m_fZoom, ItiApp.MainFrame.m_itiDoc.m_fZoom, MatrixOrder.Append);
			Pen pen = new Pen(Color.Black, 2f);
			pen.DashPattern = new float[2]
			{
				1f,
				1f
			};
			pen.Alignment = PenAlignment.Outset;
			// Screen rectangle to document units, in points or pixels to match the page unit. It
			// is kept in ItiDrawObject.rtLast for use by other code.
			RectangleF rtShape = (!ItiDocument.DisplaySystemPixelUnit) ? ItiObjectView.ConvertToLogicPixel(rtRect) : ItiObjectView.ConvertToUnitPoint(rtRect);
			PointF ptShape = rtShape.Location;
			SizeF szfShape = rtShape.Size;
			ItiDrawObject.rtLast = rtShape;
			if (m_shape == ItiKindShape.line)
			{
				// For a line, width is the length and the location is the midpoint. The end points
				// lie half the length away on either side along fAngle, and each offset is rounded
				// to whole units.
				g.DrawLine(pen, ptShape.X - Convert.ToInt32(szfShape.Width * Math.Cos(fAngle * Math.PI / 180.0) / 2.0), ptShape.Y - Convert.ToInt32(szfShape.Width * Math.Sin(fAngle * Math.PI / 180.0) / 2.0), ptShape.X + Convert.ToInt32(szfShape.Width * Math.Cos(fAngle * Math.PI / 180.0) / 2.0), ptShape.Y + Convert.ToInt32(szfShape.Width * Math.Sin(fAngle * Math.PI / 180.0) / 2.0));
				pen.Dispose();
				g.Dispose();
				return;
			}
			// Other shapes use the same origin-centred path as Draw, moved to the centre and
			// turned by fAngle.
			GraphicsContainer gcontainer = g.BeginContainer();
			if (!ItiDocument.DisplaySystemPixelUnit)
			{
				g.PageUnit = GraphicsUnit.Point;
			}
			else
			{
				g.PageUnit = GraphicsUnit.Pixel;
			}
			g.TranslateTransform(ptShape.X, ptShape.Y);
			g.RotateTransform(fAngle);
			GraphicsPath gp = GetItiShapeGraphicsPath(m_shape, szfShape, m_nRoundedSize, m_nNumberOfBorn);
			if (gp.PointCount >= 1)
			{
				g.DrawPath(pen, gp);
			}
			g.EndContainer(gcontainer);
			gp.Dispose();
			pen.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Builds a path for one shape kind, centred on the origin and not rotated, so callers
		/// place it with a translate and a rotate. Any exception is logged, and the path is
		/// returned with whatever was added before it.
		/// </summary>
		public static GraphicsPath GetItiShapeGraphicsPath(ItiKindShape shape, SizeF sizeShape, float fRoundedSize, int nNumberOfBorn)
		{
			GraphicsPath gpShape = new GraphicsPath();
			try
			{
				switch (shape)
				{
				case ItiKindShape.line:
					// Runs from the bottom-left corner to the top-right corner of the size box.
					gpShape.AddLine((0f - sizeShape.Width) / 2f, sizeShape.Height / 2f, sizeShape.Width / 2f, (0f - sizeShape.Height) / 2f);
					break;
				case ItiKindShape.rectangle:
					gpShape.AddRectangle(new RectangleF((0f - sizeShape.Width) / 2f, (0f - sizeShape.Height) / 2f, sizeShape.Width, sizeShape.Height));
					break;
				case ItiKindShape.ellipse:
					gpShape.AddEllipse((0f - sizeShape.Width) / 2f, (0f - sizeShape.Height) / 2f, sizeShape.Width, sizeShape.Height);
					break;
				case ItiKindShape.roundedrectangle:
				{
					// Each arc's width and height equal this value. It is kept at least 5 and at
					// most one less than the shorter side, then raised to 1 if that left it at
					// zero or below. For example, 20 on a 30x8 shape becomes 7, and on a 1x1 shape
					// becomes 1.
					fRoundedSize = Math.Max(5f, fRoundedSize);
					fRoundedSize = Math.Min(fRoundedSize, Math.Min(sizeShape.Height - 1f, sizeShape.Width - 1f));
					gpShape.StartFigure();
					if (fRoundedSize <= 0f)
					{
						fRoundedSize = 1f;
					}
					// Corners clockwise from the top-right: arcs start at 270, 0, 90 and 180
					// degrees. GraphicsPath joins each arc to the next with a straight edge.
					gpShape.AddArc(sizeShape.Width / 2f - fRoundedSize, (0f - sizeShape.Height) / 2f, fRoundedSize, fRoundedSize, 270f, 90f);
					gpShape.AddArc(sizeShape.Width / 2f - fRoundedSize, sizeShape.Height / 2f - fRoundedSize, fRoundedSize, fRoundedSize, 0f, 90f);
					gpShape.AddArc((0f - sizeShape.Width) / 2f, sizeShape.Height / 2f - fRoundedSize, fRoundedSize, fRoundedSize, 90f, 90f);
					gpShape.AddArc((0f - sizeShape.Width) / 2f, (0f - sizeShape.Height) / 2f, fRoundedSize, fRoundedSize, 180f, 90f);
					gpShape.CloseFigure();
					break;
				}
				case ItiKindShape.star:
				{
					gpShape.StartFigure();
					// The box is rounded to whole units. Integer division then halves the width
					// and height, for example width 101 gives an outer radius of 50.
					Rectangle rtArea = new Rectangle(Convert.ToInt32((0f - sizeShape.Width) / 2f), Convert.ToInt32((0f - sizeShape.Height) / 2f), Convert.ToInt32(sizeShape.Width), Convert.ToInt32(sizeShape.Height));
					float fInnerRate = 0.4f;
					float fOuter = rtArea.Width / 2;
					float fHifOuter = rtArea.Height / 2;
					float fInner = fOuter * fInnerRate;
					float fHifInner = fHifOuter * fInnerRate;
					// Outer and inner vertices alternate. Each inner one sits half a step past its
					// outer one, with steps of 360/n degrees starting at the top, and y is negated
					// because screen y points down. With n = 5 the inner radius is 0.4 of the
					// outer one.
					PointF[] ptsPoly = new PointF[2 * nNumberOfBorn];
					int i = 0;
					float fAng = Convert.ToSingle(Math.PI / 2.0);
					while (i < nNumberOfBorn)
					{
						ptsPoly[i * 2].X = fOuter * Convert.ToSingle(Math.Cos(fAng));
						ptsPoly[i * 2].Y = (0f - fHifOuter) * Convert.ToSingle(Math.Sin(fAng));
						ptsPoly[i * 2 + 1].X = fInner * Convert.ToSingle(Math.Cos(fAng + Math.PI / nNumberOfBorn));
						ptsPoly[i * 2 + 1].Y = (0f - fHifInner) * Convert.ToSingle(Math.Sin(fAng + Math.PI / nNumberOfBorn));
						fAng += Convert.ToSingle(Math.PI * 2.0 / nNumberOfBorn);
						i++;
					}
					gpShape.AddPolygon(ptsPoly);
					gpShape.CloseFigure();
					break;
				}
				case ItiKindShape.heart:
				{
					gpShape.StartFigure();
					// The heart is six cubic Bezier segments, which take 1 + 6 × 3 = 19 points.
					// Points 0 to 9 trace the left half from the top centre dip, over the lobe,
					// down to the bottom tip at (0, Bottom).
					Rectangle rtArea = new Rectangle(Convert.ToInt32((0f - sizeShape.Width) / 2f), Convert.ToInt32((0f - sizeShape.Height) / 2f), Convert.ToInt32(sizeShape.Width), Convert.ToInt32(sizeShape.Height));
					Point[] pts = new Point[19];
					pts[0] = new Point(0, rtArea.Top + rtArea.Height / 5);
					pts[3] = new Point(rtArea.Left + rtArea.Width / 5, rtArea.Top);
					pts[1] = new Point(pts[0].X - (pts[0].X - pts[3].X) * 4 / 9, pts[3].Y + (pts[0].Y - pts[3].Y) / 6);
					pts[2] = new Point(pts[0].X - (pts[0].X - pts[3].X) * 2 / 3, pts[3].Y);
					pts[6] = new Point(rtArea.Left, rtArea.Top + rtArea.Height * 4 / 15);
					pts[4] = new Point(pts[3].X - (pts[3].X - pts[6].X) / 3, pts[3].Y);
					pts[5] = new Point(pts[6].X, pts[3].Y + (pts[6].Y - pts[3].Y) / 5);
					pts[9] = new Point(0, rtArea.Bottom);
					pts[7] = new Point(pts[6].X, pts[6].Y + (pts[9].Y - pts[6].Y) * 6 / 22);
					pts[8] = new Point(pts[6].X + (pts[9].X - pts[6].X) / 5, pts[6].Y + (pts[9].Y - pts[6].Y) * 14 / 22);
					// Points 10 to 17 mirror points 8 down to 1 across the box, using x' = Right -
					// (x - Left). This traces the right half from the tip back up, and point 18
					// closes the curve at the start.
					for (int j = 10; j < 18; j++)
					{
						pts[j].X = rtArea.Right - (pts[18 - j].X - rtArea.Left);
						pts[j].Y = pts[18 - j].Y;
					}
					pts[18] = pts[0];
					gpShape.AddBeziers(pts);
					gpShape.CloseFigure();
					break;
				}
				case ItiKindShape.diamond:
					// Left-to-top and right-to-bottom are added in the same figure. The path links
					// top to right, and CloseFigure links bottom back to left, giving four sides.
					gpShape.StartFigure();
					gpShape.AddLine((0f - sizeShape.Width) / 2f, 0f, 0f, (0f - sizeShape.Height) / 2f);
					gpShape.AddLine(sizeShape.Width / 2f, 0f, 0f, sizeShape.Height / 2f);
					gpShape.CloseFigure();
					break;
				case ItiKindShape.check1:
					// Tick mark: from the left side down to the bottom at a sixth of the width
					// left of centre, then up to the top-right corner.
					gpShape.AddLine((0f - sizeShape.Width) / 2f, sizeShape.Height / 6f, (0f - sizeShape.Width) / 6f, sizeShape.Height / 2f);
					gpShape.AddLine((0f - sizeShape.Width) / 6f, sizeShape.Height / 2f, sizeShape.Width / 2f, (0f - sizeShape.Height) / 2f);
					break;
				case ItiKindShape.check2:
					// check2 draws a chevron from the top-left to the centre and back to the
					// bottom-left. check3 is its mirror on the right side.
					gpShape.AddLine((0f - sizeShape.Width) / 2f, (0f - sizeShape.Height) / 2f, 0f, 0f);
					gpShape.AddLine(0f, 0f, (0f - sizeShape.Width) / 2f, sizeShape.Height / 2f);
					break;
				case ItiKindShape.check3:
					gpShape.AddLine(sizeShape.Width / 2f, sizeShape.Height / 2f, 0f, 0f);
					gpShape.AddLine(0f, 0f, sizeShape.Width / 2f, (0f - sizeShape.Height) / 2f);
					break;
				}
			}
			catch (Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
			return gpShape;
		}

		/// <summary>
		/// Hit areas of the handles in document units. The offset is divided by the zoom, so hits
		/// follow what DrawOutline paints in screen pixels. The index of each rectangle sets the
		/// resize state that IsMouseOnHandle reports.
		/// </summary>
		public override RectangleF[] GetHandlePoint()
		{
			PointF ptIndentCenter = _centre;
			SizeF szfIndent = _sizeShape;
			float fPoint = ItiDrawObject.m_nTrackPointOffset / ItiApp.MainFrame.m_itiDoc.m_fZoom;
			SizeF szfPointHandle = new SizeF(fPoint * 2f, fPoint * 2f);
			float fSize = Convert.ToSingle(Math.Sqrt(szfIndent.Width * szfIndent.Width / 4f + szfIndent.Height * szfIndent.Height / 4f));
			float fAng = Convert.ToSingle(Math.Atan2(_sizeShape.Height, _sizeShape.Width));
			float fAngle = Convert.ToSingle(_fAngle * Math.PI / 180.0);
			RectangleF rtShape = _Position;
			// A line gets three rectangles: start, end and rotation knob. Its knob lies beside the
			// midpoint, perpendicular to the line. IsMouseOnHandle tests them as indices 0, 1 and
			// 2.
			if (m_shape == ItiKindShape.line)
			{
				ptIndentCenter = new PointF((rtShape.Left + rtShape.Right) / 2f, (rtShape.Top + rtShape.Bottom) / 2f);
				fAngle = Convert.ToSingle((Angle + 90f) * Math.PI / 180.0);
				fPoint = System.Convert.ToSingle(ItiDrawObject.m_nTrackPointOffset);
				return new RectangleF[3]
				{
					new RectangleF(new PointF(rtShape.Left - fPoint, rtShape.Top - fPoint), szfPointHandle),
					new RectangleF(new PointF(rtShape.Right - fPoint, rtShape.Bottom - fPoint), szfPointHandle),
					new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle((RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Cos(fAngle)) - 1.5f * fPoint, ptIndentCenter.Y - Convert.ToSingle((RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Sin(fAngle)) - 1.5f * fPoint), new SizeF(6f * fPoint, 6f * fPoint))
				};
			}
			// Same clockwise layout as DrawOutline, starting at the top-left, with the knob last.
			return new RectangleF[9]
			{
				new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(fSize * Math.Cos(fAng + fAngle)) - fPoint, ptIndentCenter.Y - Convert.ToSingle(fSize * Math.Sin(fAng + fAngle)) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(szfIndent.Height * Math.Sin(fAngle) / 2.0) - fPoint, ptIndentCenter.Y - Convert.ToSingle(szfIndent.Height * Math.Cos(fAngle) / 2.0) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(fSize * Math.Cos(fAng - fAngle)) - fPoint, ptIndentCenter.Y - Convert.ToSingle(fSize * Math.Sin(fAng - fAngle)) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(szfIndent.Width * Math.Cos(fAngle) / 2.0) - fPoint, ptIndentCenter.Y + Convert.ToSingle(szfIndent.Width * Math.Sin(fAngle) / 2.0) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle(fSize * Math.Cos(fAng + fAngle)) - fPoint, ptIndentCenter.Y + Convert.ToSingle(fSize * Math.Sin(fAng + fAngle)) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(szfIndent.Height * Math.Sin(fAngle) / 2.0) - fPoint, ptIndentCenter.Y + Convert.ToSingle(szfIndent.Height * Math.Cos(fAngle) / 2.0) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(fSize * Math.Cos(fAng - fAngle)) - fPoint, ptIndentCenter.Y + Convert.ToSingle(fSize * Math.Sin(fAng - fAngle)) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X - Convert.ToSingle(szfIndent.Width * Math.Cos(fAngle) / 2.0) - fPoint, ptIndentCenter.Y - Convert.ToSingle(szfIndent.Width * Math.Sin(fAngle) / 2.0) - fPoint), szfPointHandle),
				new RectangleF(new PointF(ptIndentCenter.X + Convert.ToSingle((szfIndent.Height / 2f + RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Sin(fAngle)) - 1.5f * fPoint, ptIndentCenter.Y - Convert.ToSingle((szfIndent.Height / 2f + RotateHeight / ItiApp.MainFrame.m_itiDoc.m_fZoom) * Math.Cos(fAngle)) - 1.5f * fPoint), new SizeF(3f * fPoint, 3f * fPoint))
			};
		}

		/// <summary>
		/// Finds the handle under a one-unit square at the mouse and returns its resize state, or
		/// none. It also sets the cursor that fits the handle's direction on screen. As a side
		/// effect it folds _fAngle into the range 0 up to 360.
		/// </summary>
		public override ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref Cursor cursor)
		{
			RectangleF rtRead = new RectangleF(ptMouseLocation, new SizeF(1f, 1f));
			RectangleF[] rectArray = GetHandlePoint();
			ItiEnumResize itiResizeState = ItiEnumResize.none;
			// Adds 360 once and then takes the remainder from 360 upward. For example, -30 becomes
			// 330 and 400 becomes 40.
			_fAngle = _fAngle < 0f ? _fAngle + 360f : _fAngle;
			_fAngle = ((!(_fAngle >= 360f)) ? _fAngle : (_fAngle % 360f));
			if (m_shape == ItiKindShape.line)
			{
				// An end handle gets a diagonal cursor that matches its quadrant around the
				// centre. If it lies level with the centre on either axis, the cursor stays
				// SizeAll.
				if (rtRead.IntersectsWith(rectArray[0]))
				{
					cursor = Cursors.SizeAll;
					if (rectArray[0].X > _centre.X && rectArray[0].Y > _centre.Y)
					{
						cursor = Cursors.SizeNWSE;
					}
					else if (rectArray[0].X < _centre.X && rectArray[0].Y < _centre.Y)
					{
						cursor = Cursors.SizeNWSE;
					}
					else if (rectArray[0].X > _centre.X && rectArray[0].Y < _centre.Y)
					{
						cursor = Cursors.SizeNESW;
					}
					else if (rectArray[0].X < _centre.X && rectArray[0].Y > _centre.Y)
					{
						cursor = Cursors.SizeNESW;
					}
					return ItiEnumResize.resizeLeftTop;
				}
				if (rtRead.IntersectsWith(rectArray[1]))
				{
					cursor = Cursors.SizeAll;
					if (rectArray[1].X > _centre.X && rectArray[1].Y > _centre.Y)
					{
						cursor = Cursors.SizeNWSE;
					}
					else if (rectArray[1].X < _centre.X && rectArray[1].Y < _centre.Y)
					{
						cursor = Cursors.SizeNWSE;
					}
					else if (rectArray[1].X > _centre.X && rectArray[1].Y < _centre.Y)
					{
						cursor = Cursors.SizeNESW;
					}
					else if (rectArray[1].X < _centre.X && rectArray[1].Y > _centre.Y)
					{
						cursor = Cursors.SizeNESW;
					}
					return ItiEnumResize.resizeRightBottom;
				}
				// The line's knob only reacts while the shape is selected.
				if (rtRead.IntersectsWith(rectArray[2]) && m_bIsSelecting)
				{
					cursor = ((MainFrame.m_cursorRotate != null) ? MainFrame.m_cursorRotate : Cursors.SizeAll);
					return ItiEnumResize.resizeRotate;
				}
				cursor = Cursors.Default;
				return ItiEnumResize.none;
			}
			// Rotation in eighths of a turn. Convert.ToInt32 rounds halves to even, so 22.5
			// degrees gives 0 and 67.5 gives 2.
			int index = Convert.ToInt32(_fAngle / 45f);
			int nHandle = 0;
			// The first hit in array order wins: corners and edges come before the knob.
			while (true)
			{
				if (nHandle < rectArray.GetLength(0))
				{
					if (rtRead.IntersectsWith(rectArray[nHandle]))
					{
						break;
					}
					nHandle++;
					continue;
				}
				cursor = Cursors.Default;
				return ItiEnumResize.none;
			}
			// The state is the handle index plus one. The knob, the last handle, returns the
			// rotate state before any cursor mapping.
			itiResizeState = (ItiEnumResize)(nHandle + 1);
			if (itiResizeState == ItiEnumResize.resizeRotate)
			{
				cursor = ((MainFrame.m_cursorRotate != null) ? MainFrame.m_cursorRotate : Cursors.SizeAll);
				return ItiEnumResize.resizeRotate;
			}
			// The handle number is moved on by the rotation steps and wrapped into 1 to 8, so the
			// cursor fits where the handle now sits. For example, at 90 degrees the top-middle
			// handle (2) becomes 4, the right-middle position.
			int direction = (Convert.ToInt32(itiResizeState) + index) % 8;
			direction = ((direction == 0) ? 8 : direction);
			switch ((ItiEnumResize)direction)
			{
			case ItiEnumResize.resizeLeftTop:
			case ItiEnumResize.resizeRightBottom:
				cursor = Cursors.SizeNWSE;
				break;
			case ItiEnumResize.resizeRightTop:
			case ItiEnumResize.resizeLeftBottom:
				cursor = Cursors.SizeNESW;
				break;
			case ItiEnumResize.resizeTop:
			case ItiEnumResize.resizeBottom:
				cursor = Cursors.SizeNS;
				break;
			case ItiEnumResize.resizeRight:
			case ItiEnumResize.resizeLeft:
				cursor = Cursors.SizeWE;
				break;
			default:
				cursor = Cursors.Default;
				return ItiEnumResize.none;
			}
			return itiResizeState;
		}

		/// <summary>
		/// Reads shape settings from text records separated by "\r\r\n", each of the form
		/// &lt;tag&gt;value&lt;/tag&gt;. It returns false when a value fails to convert, or when a
		/// shape that is not a line ends up with an empty box, size, centre or kind. Fields read
		/// before a failure keep their new values.
		/// </summary>
		public override bool ParsingItiXML(string strItiRect)
		{
			bool bPosWInvert = false;
			bool bPosHInvert = false;
			string strRects = strItiRect;
			while (strRects.Length > 0)
			{
				int nLen = strRects.IndexOf("\r\r\n");
				if (nLen < 0)
				{
					nLen = strRects.Length;
				}
				string strRect = strRects.Substring(0, nLen);
				// Skips the record and its three-character separator. At the end of the text, the
				// Min keeps Remove inside the string.
				strRects = strRects.Remove(0, Math.Min(strRects.Length, nLen + 3));
				// A record with no tag ends the whole parse, but the fields already read are kept.
				int nPosS = strRect.IndexOf("<");
				if (nPosS < 0)
				{
					break;
				}
				int nPosE = strRect.IndexOf(">", nPosS);
				if (nPosE < 0)
				{
					break;
				}
				string strIdent = strRect.Substring(nPosS + 1, nPosE - nPosS - 1);
				nPosS = strRect.IndexOf("<" + strIdent + ">") + strIdent.Length + 2;
				nPosE = strRect.IndexOf("</" + strIdent + ">");
				string strContent;
				// When the closing tag is not on this line, the content runs on into the remaining
				// text up to that tag. The remaining text is not consumed, so inner lines such as
				// <m_realRect0> are later read as records of their own and match no case.
				if (nPosE < 0)
				{
					if (strRects.IndexOf("</" + strIdent + ">") <= -1)
					{
						continue;
					}
					strContent = strRect.Substring(nPosS, strRect.Length - nPosS) + strRects.Substring(0, strRects.IndexOf("</" + strIdent + ">"));
				}
				else
				{
					strContent = strRect.Substring(nPosS, nPosE - nPosS);
				}
				// Empty values are skipped, so the fields keep their defaults.
				if (strContent == "")
				{
					continue;
				}
				try
				{
					switch (strIdent)
					{
					// "x,y,w,h" in whole units. The sizes are made positive and the centre is set
					// from them, for example "10,20,-30,40" gives the box (10,20,30,40) and centre
					// (25,40).
					case "m_curPos":
					{
						int nStart = strContent.IndexOf(",");
						int nTemp = strContent.IndexOf(",", nStart + 1);
						int nSection = strContent.IndexOf(",", nTemp + 1);
						int nPosX = Convert.ToInt32(strContent.Substring(0, nStart));
						int nPosY = Convert.ToInt32(strContent.Substring(nStart + 1, nTemp - nStart - 1));
						int nWidth = Convert.ToInt32(strContent.Substring(nTemp + 1, nSection - nTemp - 1));
						int nHeight = Convert.ToInt32(strContent.Substring(nSection + 1, strContent.Length - nSection - 1));
						_Position = new Rectangle(new Point(nPosX, nPosY), new Size(Math.Abs(nWidth), Math.Abs(nHeight)));
						_centre = new PointF(_Position.Left + _Position.Width / 2f, _Position.Top + _Position.Height / 2f);
						break;
					}
					case "PosW_Invert_EVNETEC":
						bPosWInvert = (strContent == "1");
						break;
					case "PosH_Invert_EVNETEC":
						bPosHInvert = (strContent == "1");
						break;
					case "m_nShape":
						// The stored kind number is one lower than ItiKindShape, so 1 is added.
						m_shape = (ItiKindShape)(Convert.ToInt32(strContent) + 1);
						break;
					case "m_fHeight":
						_sizeShape = new SizeF(_sizeShape.Width, Convert.ToSingle(strContent));
						break;
					case "m_fWidth":
						_sizeShape = new SizeF(Convert.ToSingle(strContent), _sizeShape.Height);
						break;
					case "m_realRect":
					{
						PointF pt1 = default(PointF);
						PointF pt2 = default(PointF);
						// Two points, "x,y", are read from the inner m_realRect0 and m_realRect1
						// tags, skipping the 13 characters of each opening tag. The angle is 180
						// plus the direction from the first point to the second, modulo 360. For
						// example, (0,0) to (10,0) gives 180, and (0,0) to (0,10) gives 270.
						int nIndex = strContent.IndexOf("<m_realRect0>") + 13;
						int nPos = strContent.IndexOf(",", nIndex + 1);
						string strTmp = strContent.Substring(nIndex, nPos - nIndex);
						pt1.X = Convert.ToSingle(strTmp);
						strContent = strContent.Remove(0, nPos + 1);
						nIndex = strContent.IndexOf("</m_realRect0>");
						strTmp = strContent.Substring(0, nIndex);
						pt1.Y = Convert.ToSingle(strTmp);
						strContent = strContent.Remove(0, nIndex);
						nIndex = strContent.IndexOf("<m_realRect1>") + 13;
						nPos = strContent.IndexOf(",", nIndex + 1);
						strTmp = strContent.Substring(nIndex, nPos - nIndex);
						pt2.X = Convert.ToSingle(strTmp);
						strContent = strContent.Remove(0, nPos + 1);
						nIndex = strContent.IndexOf("</m_realRect1>");
						strTmp = strContent.Substring(0, nIndex);
						pt2.Y = Convert.ToSingle(strTmp);
						_fAngle = Convert.ToSingle(180.0 + Math.Atan2(pt2.Y - pt1.Y, pt2.X - pt1.X) * 180.0 / Math.PI) % 360f;
						break;
					}
					case "m_ptRound":
					{
						int nIndex = strContent.IndexOf(",");
						float x = Convert.ToSingle(strContent.Substring(0, nIndex));
						int nStart = nIndex;
						Convert.ToSingle(strContent.Substring(nStart + 1, strContent.Length - (nStart + 1)));
						// The first number becomes the corner size, clamped between 0 and half the
						// smaller side. It therefore depends on m_fWidth and m_fHeight appearing
						// earlier in the text. For example, size 40x30 with 25 gives 15.
						m_nRoundedSize = Convert.ToInt32(Math.Min(_sizeShape.Height / 2f, Math.Min(_sizeShape.Width / 2f, Math.Max(0f, x))));
						break;
					}
					case "m_nVertex":
						m_nNumberOfBorn = Convert.ToInt32(strContent);
						break;
					// Comma-separated colour, width and style. The pen is made opaque, the width
					// is kept at least 1, and a nonzero style turns dashing on. A later
					// m_bDashLine record can override that.
					case "m_logpen":
					{
						int nIndex = strContent.IndexOf(",");
						int nRed = Convert.ToInt32(strContent.Substring(0, nIndex));
						int nStart = nIndex;
						nIndex = strContent.IndexOf(",", nStart + 1);
						int nGreen = Convert.ToInt32(strContent.Substring(nStart + 1, nIndex - nStart - 1));
						nStart = nIndex;
						nIndex = strContent.IndexOf(",", nStart + 1);
						int nBlue = Convert.ToInt32(strContent.Substring(nStart + 1, nIndex - nStart - 1));
						nStart = nIndex;
						nIndex = strContent.IndexOf(",", nStart + 1);
						float fLineWidth = Convert.ToSingle(strContent.Substring(nStart + 1, nIndex - nStart - 1));
						nStart = nIndex;
						nIndex = strContent.IndexOf(",", nStart + 1);
						Convert.ToSingle(strContent.Substring(nStart + 1, nIndex - nStart - 1));
						nStart = nIndex;
						int nLineStyle = Convert.ToInt32(strContent.Substring(nStart + 1, strContent.Length - (nStart + 1)));
						m_colorPen = Color.FromArgb(255, nRed, nGreen, nBlue);
						m_fPenWidth = Math.Max(1f, Math.Max(fLineWidth, fLineWidth));
						m_bDashLine = nLineStyle != 0;
						break;
					}
					// "r,g,b,hatch,visible". Hatch plus one becomes the fill pattern, floored at
					// 0, so -1 gives solid and 2 gives pattern 3, the forward diagonal. The shape
					// is filled unless visible equals 1.
					case "m_logbrush":
					{
						int nIndex = strContent.IndexOf(",");
						int nRed = Convert.ToInt32(strContent.Substring(0, nIndex));
						int nStart2 = nIndex;
						nIndex = strContent.IndexOf(",", nStart2 + 1);
						int nGreen = Convert.ToInt32(strContent.Substring(nStart2 + 1, nIndex - nStart2 - 1));
						nStart2 = nIndex;
						nIndex = strContent.IndexOf(",", nStart2 + 1);
						int nBlue = Convert.ToInt32(strContent.Substring(nStart2 + 1, nIndex - nStart2 - 1));
						nStart2 = nIndex;
						nIndex = strContent.IndexOf(",", nStart2 + 1);
						int nHatch = Convert.ToInt32(strContent.Substring(nStart2 + 1, nIndex - nStart2 - 1));
						nStart2 = nIndex;
						int nBrushVisible = Convert.ToInt32(strContent.Substring(nStart2 + 1, strContent.Length - nStart2 - 1));
						m_colorBrush = Color.FromArgb(255, nRed, nGreen, nBlue);
						m_nFillPattern = Math.Max(0, nHatch + 1);
						m_bFilled = nBrushVisible != 1;
						break;
					}
					case "m_bOutline":
						m_bEdged = (Convert.ToInt32(strContent) != 0);
						break;
					case "m_bDashLine":
						m_bDashLine = (Convert.ToInt32(strContent) != 0);
						break;
					case "m_nDashLength":
						m_fDash1 = Convert.ToSingle(strContent);
						break;
					case "m_nDashGap":
						m_fDash2 = Convert.ToSingle(strContent);
						break;
					case "m_nLineSizeEnd":
						m_fSizeEndPt = Convert.ToSingle(strContent);
						break;
					case "m_nLineSizeStart":
						m_fSizeBeginPt = Convert.ToSingle(strContent);
						break;
					case "m_nLineStyleEnd":
						m_nLineStyleEnd = Convert.ToInt32(strContent);
						break;
					case "m_nLineStyleStart":
						m_nLineStyleBegin = Convert.ToInt32(strContent);
						break;
					}
				}
				catch (Exception ex)
				{
					// Any conversion or index error is logged and stops the parse with false.
					ItiApp.WriteBJYLogFile(ex.ToString());
					return false;
				}
			}
			// A line's box was stored with positive sizes. Without a "1" invert flag, each axis is
			// mirrored so the start and end swap on that axis. For example, (10,20,30,40) with
			// neither flag set becomes (40,60,-30,-40), running from (40,60) to (10,20).
			if (m_shape == ItiKindShape.line)
			{
				if (!bPosWInvert)
				{
					_Position = new RectangleF(_Position.Right, _Position.Top, 0f - _Position.Width, _Position.Height);
				}
				if (!bPosHInvert)
				{
					_Position = new RectangleF(_Position.Left, _Position.Bottom, _Position.Width, 0f - _Position.Height);
				}
			}
			// Lines skip this check. A centre exactly at the origin also counts as empty.
			if (m_shape != ItiKindShape.line && (_Position.IsEmpty || m_shape == ItiKindShape.none || _sizeShape.IsEmpty || _centre.IsEmpty))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Applies one step of a drag to the handle given by the resize state. Each call starts
		/// again from the snapshot taken on the first call and uses the total offset from
		/// ptMouseDown, so steps do not pile up. The drag ends with EndResize or is undone with
		/// CancelResize.
		/// </summary>
		public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
		{
			switch (nIsMovingMode)
			{
			default:
				return;
			// Only moving mode 2 changes anything; every other mode returns with the shape
			// untouched.
			case 2:
				if (m_shape != ItiKindShape.line && nIsMovingMode != 2)
				{
					ptMousePoint = m_pDocument.ThroughSnap(ptMousePoint);
				}
				// xy is the total mouse offset since the button went down, and xy2 is the same
				// offset reversed.
				PointF xy = new PointF(ptMousePoint.X - ptMouseDown.X, ptMousePoint.Y - ptMouseDown.Y);
				PointF xy2 = new PointF(ptMouseDown.X - ptMousePoint.X, ptMouseDown.Y - ptMousePoint.Y);
				float fMouseAngle = 0f;
				PointF ptRotated = default(PointF);
				RectangleF newPos = default(RectangleF);
				// First call of a drag: save the centre and size (centre in Location), the angle
				// and the bounding box.
				if (rtOldPos.Location.IsEmpty && rtOldPos.Size.IsEmpty)
				{
					rtOldPos = new RectangleF(new PointF(_centre.X, _centre.Y), _sizeShape);
					fOldAngle = _fAngle;
					rtOldRegion = _Position;
				}
				if (m_shape == ItiKindShape.line)
				{
					// Line edits work on end points in the saved box, and the result goes through
					// the Region setter.
					PointF centerPos = new PointF((_Position.Left + _Position.Right) / 2f, (_Position.Top + _Position.Bottom) / 2f);
					RectangleF region = default(Rectangle);
					float rateOld = Math.Abs(_Position.Height / _Position.Width);
					float rate = 1f;
					switch (m_itiResizeState)
					{
					// Moves the start by the offset and snaps it, keeping the end fixed. With
					// Shift, the shorter side is stretched to the old slope, for example rateOld
					// 0.5 with 100x20 gives width 40. The start is then placed back from the saved
					// end.
					case ItiEnumResize.resizeLeftTop:
						region = rtOldRegion;
						region.Location = new PointF(region.Location.X + xy.X, region.Location.Y + xy.Y);
						region.Size = new SizeF(region.Width + xy2.X, region.Height + xy2.Y);
						newPos.Location = m_pDocument.ThroughSnap(new PointF(region.Left, region.Top));
						newPos = new RectangleF(newPos.X, newPos.Y, region.Right - newPos.X, 0f - newPos.Y + region.Bottom);
						if (Control.ModifierKeys == Keys.Shift && newPos.Width != 0f && Region.Width != 0f)
						{
							rate = Math.Abs(newPos.Height / newPos.Width);
							if (rate < rateOld)
							{
								if (rateOld != 0f)
								{
									newPos.Width = Math.Abs(newPos.Height) / rateOld * Math.Sign(newPos.Width);
								}
							}
							else
							{
								newPos.Height = Math.Abs(newPos.Width) * rateOld * Math.Sign(newPos.Height);
							}
							newPos.Location = new PointF(rtOldRegion.Right - newPos.Width, rtOldRegion.Bottom - newPos.Height);
						}
						break;
					// Mirror of the start case: the end moves and snaps, while the start stays at
					// the saved top-left.
					case ItiEnumResize.resizeRightBottom:
						region = rtOldRegion;
						region.Size = new SizeF(region.Width + xy.X, region.Height + xy.Y);
						newPos.Location = m_pDocument.ThroughSnap(new PointF(region.Right, region.Bottom));
						newPos = new RectangleF(region.Left, region.Top, newPos.X - region.Left, newPos.Y - region.Top);
						if (Control.ModifierKeys == Keys.Shift && newPos.Width != 0f && Region.Width != 0f)
						{
							rate = Math.Abs(newPos.Height / newPos.Width);
							if (rate < rateOld)
							{
								if (rateOld != 0f)
								{
									newPos.Width = Math.Abs(newPos.Height) / rateOld * Math.Sign(newPos.Width);
								}
							}
							else
							{
								newPos.Height = Math.Abs(newPos.Width) * rateOld * Math.Sign(newPos.Height);
							}
							newPos.Location = new PointF(rtOldRegion.Left, rtOldRegion.Top);
						}
						break;
					case ItiEnumResize.resizeRotate:
						// Angle is measured from straight up, clockwise, so a mouse directly right
						// of the midpoint gives 90. Shift rounds to 15-degree steps, with halves
						// going to even. The line is set to that direction, which keeps the knob
						// (placed 90 degrees off the line) under the mouse.
						fMouseAngle = Convert.ToSingle(Math.Atan2(ptMousePoint.X - centerPos.X, 0f - ptMousePoint.Y + centerPos.Y) * 180.0 / Math.PI);
						if (Control.ModifierKeys == Keys.Shift)
						{
							fMouseAngle = Convert.ToInt32(fMouseAngle / 15f) * 15;
						}
						Angle = fMouseAngle;
						return;
					// Plain move of the saved box. With Shift, the smaller axis of the offset is
					// zeroed; on a tie the horizontal part is zeroed first, so the move stays
					// vertical.
					default:
						newPos = rtOldRegion;
						if (Control.ModifierKeys == Keys.Shift)
						{
							xy.X = ((!(Math.Abs(xy.X) > Math.Abs(xy.Y))) ? 0f : xy.X);
							xy.Y = ((!(Math.Abs(xy.Y) > Math.Abs(xy.X))) ? 0f : xy.Y);
						}
						newPos.Offset(xy);
						break;
					}
					Region = newPos;
				}
				else
				{
					// The mouse offset turned into the shape's own axes by rotating it by minus
					// the angle. For example, at 90 degrees a move of (0,10) down the screen
					// becomes (10,0), which grows the width.
					ptRotated.X = Convert.ToSingle(Math.Sqrt(xy.X * xy.X + xy.Y * xy.Y) * Math.Cos(Math.Atan2(xy.Y, xy.X) - _fAngle * Math.PI / 180.0));
					ptRotated.Y = Convert.ToSingle(Math.Sqrt(xy.X * xy.X + xy.Y * xy.Y) * Math.Sin(Math.Atan2(xy.Y, xy.X) - _fAngle * Math.PI / 180.0));
					newPos.Location = new PointF(rtOldPos.X, rtOldPos.Y);
					newPos.Size = rtOldPos.Size;
					fMouseAngle = _fAngle;
					// Old height-to-width ratio, kept when the ratio is locked or Shift is held.
					float rateOld2 = rtOldPos.Height / rtOldPos.Width;
					float rate2 = 1f;
					bool bKeyShiftPressed = Control.ModifierKeys == Keys.Shift;
					switch (m_itiResizeState)
					{
					// Same upward, clockwise angle as for lines, measured from the shape's centre.
					// It is stored as the new angle at the end.
					case ItiEnumResize.resizeRotate:
						fMouseAngle = Convert.ToSingle(Math.Atan2(ptMousePoint.X - _centre.X, _centre.Y - ptMousePoint.Y) * 180.0 / Math.PI);
						if (Control.ModifierKeys == Keys.Shift)
						{
							fMouseAngle = Convert.ToInt32(fMouseAngle / 15f) * 15;
						}
						break;
					// Corner drags move the centre by half the screen offset and resize by the
					// local offset, with the signs set by which corner is held.
					case ItiEnumResize.resizeLeftTop:
						newPos.Location = new PointF(newPos.X + xy.X / 2f, newPos.Y + xy.Y / 2f);
						newPos.Size = new SizeF(newPos.Width - ptRotated.X, newPos.Size.Height - ptRotated.Y);
						// With the ratio kept, the shorter side is stretched to the old ratio. The
						// centre is then moved half the size change along the old diagonal, turned
						// by the angle, so the opposite corner stays put.
						if (SetLockRate || bKeyShiftPressed)
						{
							if (newPos.Width != 0f && rtOldPos.Width != 0f)
							{
								rate2 = Math.Abs(newPos.Height / newPos.Width);
								if (rate2 < rateOld2)
								{
									if (rateOld2 != 0f)
									{
										newPos.Width = ((newPos.Width < 0f) ? (-1) : 1) * Math.Abs(newPos.Height) / rateOld2;
									}
								}
								else
								{
									newPos.Height = newPos.Width * rateOld2;
								}
								double fOldSlope = Math.PI / 2.0 - (0.0 - _fAngle * Math.PI / 180.0 + Math.Atan2(rtOldPos.Width, rtOldPos.Height));
								double fDistance = Math.Sqrt((double)(newPos.Width - rtOldPos.Width) * (double)(newPos.Width - rtOldPos.Width) + (double)(newPos.Height - rtOldPos.Height) * (double)(newPos.Height - rtOldPos.Height));
								xy.X = (float)(fDistance * Math.Cos(fOldSlope));
								xy.Y = (float)(fDistance * Math.Sin(fOldSlope));
								newPos.Location = new PointF(rtOldPos.X + Math.Sign(rtOldPos.Width - newPos.Width) * xy.X / 2f, rtOldPos.Y + Math.Sign(rtOldPos.Height - newPos.Height) * xy.Y / 2f);
							}
						}
						break;
					// Bottom-right corner: the local offset adds to both sides, and in the ratio
					// case the centre shift has the opposite sign to the top-left case.
					case ItiEnumResize.resizeRightBottom:
						newPos.Location = new PointF(newPos.Location.X + xy.X / 2f, newPos.Location.Y + xy.Y / 2f);
						newPos.Size = new SizeF(newPos.Width + ptRotated.X, newPos.Size.Height + ptRotated.Y);
						if (SetLockRate || bKeyShiftPressed)
						{
							if (newPos.Width != 0f && rtOldPos.Width != 0f)
							{
								rate2 = Math.Abs(newPos.Height / newPos.Width);
								if (rate2 < rateOld2)
								{
									if (rateOld2 != 0f)
									{
										newPos.Width = ((newPos.Width < 0f) ? (-1) : 1) * Math.Abs(newPos.Height) / rateOld2;
									}
								}
								else
								{
									newPos.Height = newPos.Width * rateOld2;
								}
								double fOldSlope = Math.PI / 2.0 - (0.0 - _fAngle * Math.PI / 180.0 + Math.Atan2(rtOldPos.Width, rtOldPos.Height));
								double fDistance = Math.Sqrt((double)(newPos.Width - rtOldPos.Width) * (double)(newPos.Width - rtOldPos.Width) + (double)(newPos.Height - rtOldPos.Height) * (double)(newPos.Height - rtOldPos.Height));
								xy.X = (float)(fDistance * Math.Cos(fOldSlope));
								xy.Y = (float)(fDistance * Math.Sin(fOldSlope));
								newPos.Location = new PointF(rtOldPos.X - Math.Sign(rtOldPos.Width - newPos.Width) * xy.X / 2f, rtOldPos.Y - Math.Sign(rtOldPos.Height - newPos.Height) * xy.Y / 2f);
							}
						}
						break;
					// Bottom-left and top-right corners use the other diagonal. One side grows and
					// the other shrinks, with the centre shift signs to match.
					case ItiEnumResize.resizeLeftBottom:
						newPos.Location = new PointF(newPos.Location.X + xy.X / 2f, newPos.Location.Y + xy.Y / 2f);
						newPos.Size = new SizeF(newPos.Width - ptRotated.X, newPos.Size.Height + ptRotated.Y);
						if (SetLockRate || bKeyShiftPressed)
						{
							if (newPos.Width != 0f && rtOldPos.Width != 0f)
							{
								rate2 = Math.Abs(newPos.Height / newPos.Width);
								if (rate2 < rateOld2)
								{
									if (rateOld2 != 0f)
									{
										newPos.Width = ((newPos.Width < 0f) ? (-1) : 1) * Math.Abs(newPos.Height) / rateOld2;
									}
								}
								else
								{
									newPos.Height = newPos.Width * rateOld2;
								}
								double fOldSlope = Math.PI / 2.0 - Math.Atan2(rtOldPos.Width, rtOldPos.Height) - _fAngle * Math.PI / 180.0;
								double fDistance = Math.Sqrt((double)(newPos.Width - rtOldPos.Width) * (double)(newPos.Width - rtOldPos.Width) + (double)(newPos.Height - rtOldPos.Height) * (double)(newPos.Height - rtOldPos.Height));
								xy.X = (float)(fDistance * Math.Cos(fOldSlope));
								xy.Y = (float)(fDistance * Math.Sin(fOldSlope));
								newPos.Location = new PointF(rtOldPos.X + Math.Sign(rtOldPos.Width - newPos.Width) * xy.X / 2f, rtOldPos.Y - Math.Sign(rtOldPos.Height - newPos.Height) * xy.Y / 2f);
							}
						}
						break;
					case ItiEnumResize.resizeRightTop:
						newPos.Location = new PointF(newPos.Location.X + xy.X / 2f, newPos.Location.Y + xy.Y / 2f);
						newPos.Size = new SizeF(newPos.Width + ptRotated.X, newPos.Size.Height - ptRotated.Y);
						if (SetLockRate || bKeyShiftPressed)
						{
							if (newPos.Width != 0f && rtOldPos.Width != 0f)
							{
								rate2 = Math.Abs(newPos.Height / newPos.Width);
								if (rate2 < rateOld2)
								{
									if (rateOld2 != 0f)
									{
										newPos.Width = ((newPos.Width < 0f) ? (-1) : 1) * Math.Abs(newPos.Height) / rateOld2;
									}
								}
								else
								{
									newPos.Height = newPos.Width * rateOld2;
								}
								double fOldSlope = Math.PI / 2.0 - Math.Atan2(rtOldPos.Width, rtOldPos.Height) - _fAngle * Math.PI / 180.0;
								double fDistance = Math.Sqrt((double)(newPos.Width - rtOldPos.Width) * (double)(newPos.Width - rtOldPos.Width) + (double)(newPos.Height - rtOldPos.Height) * (double)(newPos.Height - rtOldPos.Height));
								xy.X = (float)(fDistance * Math.Cos(fOldSlope));
								xy.Y = (float)(fDistance * Math.Sin(fOldSlope));
								newPos.Location = new PointF(rtOldPos.X - Math.Sign(rtOldPos.Width - newPos.Width) * xy.X / 2f, rtOldPos.Y + Math.Sign(rtOldPos.Height - newPos.Height) * xy.Y / 2f);
							}
						}
						break;
					// Edge drags change one local side. The centre moves half the local change
					// along that axis, turned back to the screen, so the opposite edge stays
					// fixed. For example, at angle 0, dragging the right edge by 10 widens the
					// shape by 10 and moves the centre by 5.
					case ItiEnumResize.resizeTop:
						newPos.Location = new PointF(newPos.Location.X - Convert.ToSingle(Math.Sin(_fAngle * Math.PI / 180.0) * ptRotated.Y / 2.0), newPos.Location.Y + Convert.ToSingle(Math.Cos(_fAngle * Math.PI / 180.0) * ptRotated.Y / 2.0));
						newPos.Size = new SizeF(newPos.Width, newPos.Size.Height - ptRotated.Y);
						break;
					case ItiEnumResize.resizeBottom:
						newPos.Location = new PointF(newPos.Location.X - Convert.ToSingle(Math.Sin(_fAngle * Math.PI / 180.0) * ptRotated.Y / 2.0), newPos.Location.Y + Convert.ToSingle(Math.Cos(_fAngle * Math.PI / 180.0) * ptRotated.Y / 2.0));
						newPos.Size = new SizeF(newPos.Width, newPos.Size.Height + ptRotated.Y);
						break;
					case ItiEnumResize.resizeLeft:
						newPos.Location = new PointF(newPos.Location.X + Convert.ToSingle(Math.Cos(_fAngle * Math.PI / 180.0) * ptRotated.X / 2.0), newPos.Location.Y + Convert.ToSingle(Math.Sin(_fAngle * Math.PI / 180.0) * ptRotated.X / 2.0));
						newPos.Size = new SizeF(newPos.Width - ptRotated.X, newPos.Size.Height);
						break;
					case ItiEnumResize.resizeRight:
						newPos.Location = new PointF(newPos.Location.X + Convert.ToSingle(Math.Cos(_fAngle * Math.PI / 180.0) * ptRotated.X / 2.0), newPos.Location.Y + Convert.ToSingle(Math.Sin(_fAngle * Math.PI / 180.0) * ptRotated.X / 2.0));
						newPos.Size = new SizeF(newPos.Width + ptRotated.X, newPos.Size.Height);
						break;
					// Body drag moves only the centre. Shift keeps the move on its dominant axis,
					// as in the line case.
					default:
						if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
						{
							xy.X = ((!(Math.Abs(xy.X) > Math.Abs(xy.Y))) ? 0f : xy.X);
							xy.Y = ((!(Math.Abs(xy.Y) > Math.Abs(xy.X))) ? 0f : xy.Y);
						}
						newPos.Location = new PointF(newPos.X + xy.X, newPos.Y + xy.Y);
						break;
					}
					// newPos.Location holds the centre here, not a corner. Negative sizes from
					// dragging past the opposite edge are flipped to positive.
					_centre = newPos.Location;
					_sizeShape = new SizeF(Math.Abs(newPos.Width), Math.Abs(newPos.Height));
					_fAngle = fMouseAngle;
					// The stored angle is whole degrees from 0 to 359, for example -30.6 becomes
					// floor(329.4) = 329. It is also saved as the last used shape angle.
					_fAngle = Convert.ToSingle(Math.Floor((_fAngle + 360f) % 360f));
					ItiRegistry.AutoValue.ItiShapeAngle = _fAngle;
					ResetRegion();
				}
				break;
			}
		}

		/// <summary>
		/// Clears the snapshot and old region. The next Resize call then takes a fresh snapshot,
		/// and CancelResize has nothing to restore.
		/// </summary>
		internal override void EndResize()
		{
			rtOldPos = new Rectangle(0, 0, 0, 0);
			rtOldRegion = new Rectangle(0, 0, 0, 0);
		}

		internal override void CancelResize()
		{
			// An empty rtOldPos means this shape was not dragged, so there is nothing to put back.
			if (rtOldPos.Location.IsEmpty && rtOldPos.Size.IsEmpty)
			{
				return;
			}
			// rtOldPos.Location holds the saved centre, not a corner.
			_centre = new PointF(rtOldPos.Left, rtOldPos.Top);
			_sizeShape = rtOldPos.Size;
			_fAngle = fOldAngle;
			// The box is put back too: a line from its saved end points, other shapes from the
			// restored centre, size and angle.
			if (m_shape == ItiKindShape.line)
				_Position = rtOldRegion;
			else
				ResetRegion();
			rtOldPos = new Rectangle(0, 0, 0, 0);
			EndResize();
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
		}

		/// <summary>
		/// Rebuilds the centre from the box; for a line with negative sizes this is still the
		/// midpoint. It then re-links the document that belongs to the running mode, command-line
		/// or main window.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			_centre = new PointF(_Position.Left + _Position.Width / 2f, _Position.Top + _Position.Height / 2f);
			m_pDocument = ((!ItiApp.IsProcessCommandLine) ? ItiApp.MainFrame.m_itiDoc : ItiApp.itiDoc);
		}

		[OnSerializing]
		private void OnSerializing(StreamingContext context)
		{
		}

		[OnSerialized]
		private void OnSerialized(StreamingContext context)
		{
		}

		/// <summary>
		/// Rebuilds _Position as the axis-aligned box around the four corners of the size box
		/// rotated about the centre. For example, 20x10 at 90 degrees gives a 10x20 box on the same
		/// centre.
		/// </summary>
		private void ResetRegion()
		{
			PointF center = _centre;
			SizeF sizeShape = _sizeShape;
			float size = Convert.ToSingle(Math.Sqrt(sizeShape.Width * sizeShape.Width / 4f + sizeShape.Height * sizeShape.Height / 4f));
			float fAng = Convert.ToSingle(Math.Atan2(_sizeShape.Height, _sizeShape.Width));
			float fAngle = Convert.ToSingle(_fAngle * Math.PI / 180.0);
			// Corners in order: top-left, top-right, bottom-right and bottom-left before rotation.
			// They come from half the diagonal at fAng plus or minus the angle, as in the handle
			// code.
			PointF[] pterect = new PointF[4]
			{
				new PointF(center.X - Convert.ToSingle(size * Math.Cos(fAng + fAngle)), center.Y - Convert.ToSingle(size * Math.Sin(fAng + fAngle))),
				new PointF(center.X + Convert.ToSingle(size * Math.Cos(fAng - fAngle)), center.Y - Convert.ToSingle(size * Math.Sin(fAng - fAngle))),
				new PointF(center.X + Convert.ToSingle(size * Math.Cos(fAng + fAngle)), center.Y + Convert.ToSingle(size * Math.Sin(fAng + fAngle))),
				new PointF(center.X - Convert.ToSingle(size * Math.Cos(fAng - fAngle)), center.Y + Convert.ToSingle(size * Math.Sin(fAng - fAngle)))
			};
			// The width and height slots first receive the largest X and Y. The next line turns
			// them into sizes by subtracting the left and top.
			_Position = new RectangleF(Math.Min(Math.Min(pterect[0].X, pterect[2].X), Math.Min(pterect[1].X, pterect[3].X)), Math.Min(Math.Min(pterect[0].Y, pterect[2].Y), Math.Min(pterect[1].Y, pterect[3].Y)), Math.Max(Math.Max(pterect[0].X, pterect[2].X), Math.Max(pterect[1].X, pterect[3].X)), Math.Max(Math.Max(pterect[0].Y, pterect[2].Y), Math.Max(pterect[1].Y, pterect[3].Y)));
			_Position.Size = new SizeF(_Position.Width - _Position.Left, _Position.Height - _Position.Top);
		}
	}
}
