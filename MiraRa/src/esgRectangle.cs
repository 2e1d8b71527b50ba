/*
 * Represents an axis-aligned rectangle as two opposite corners, Start and End, inherited from the
 * line base class, and derives every other point from them. Drawing converts the corners to view
 * space through the render surface, and hit testing builds its region from the same view
 * rectangle. Nine numbered handles (four corners, four edge midpoints and the centre) drive
 * GetHandle, the handle cursors and MoveHandleTo, which rewrites the corners and then invalidates.
 * Snapping, DXF export and the polygon conversions all break the rectangle down into its four
 * edges or its corner points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MathUtils.Geometry.Primitives;

namespace MiraRa
{
	/// <summary>
	/// The rectangle is always axis-aligned, so two diagonal corners are enough to describe it.
	/// </summary>
	public class esgRectangle : esgLine, IDXF, IGeometryFill, IIsPolyline, IIsPolygon
	{
		public esgRectangle()
		{
		}

		public esgRectangle(Color Color, float Weight, double StartX, double StartY, double EndX,
			double EndY) : base(Color, Weight, StartX, StartY, EndX, EndY)
		{
		}

		public esgRectangle(double StartX, double StartY, double EndX, double EndY) : base(StartX, StartY, EndX,
			EndY)
		{
		}

		/// <summary>
		/// Start becomes the lower-left corner (Left, Bottom) and End the upper-right corner
		/// (Right, Top).
		/// </summary>
		public esgRectangle(Region2D box) : base(box.Left, box.Bottom, box.Right, box.Top)
		{
		}

		public esgRectangle(esgPoint Start, esgPoint End) : base(Start, End, GeometryCategories.None)
		{
		}

		public esgRectangle(Color Color, float Weight, esgPoint Start, esgPoint End) : base(Color, Weight, Start, End)
		{
		}

		public esgRectangle(esgPoint Center, double Width, double Height)
		{
			// With Y growing upward, Start is the top-left corner and End the bottom-right; for
			// example, centre (10,10) with width 4 and height 2 gives Start (8,11) and End (12,9).
			Start = new esgPoint(Center.X - Width / 2.0, Center.Y + Height / 2.0, PointTypes.Vertex);
			End = new esgPoint(Center.X + Width / 2.0, Center.Y - Height / 2.0, PointTypes.Vertex);
		}

		public esgRectangle(esgRegion Region, Color Color = default(Color))
		{
			Start = Region.TopLeft;
			End = Region.BottomRight;
			this.Color = Color;
		}

		public esgRectangle(RectangleF rect)
		{
			// Only this constructor sets CanRayTrace, and it writes the corners field by field
			// into the existing Start and End points.
			CanRayTrace = true;
			Start.X = rect.X;
			Start.Y = rect.Y;
			End.X = rect.X + rect.Width;
			End.Y = rect.Y + rect.Height;
		}

		public override esgGraphic Clone()
		{
			// Clone builds an empty rectangle and then copies this one's state into it through
			// Copy.
			esgRectangle t = new esgRectangle();
			t.Copy(this);
			return t;
		}

		public void Copy(esgRectangle Source)
		{
			base.Copy(Source);
		}

		public override Brush FillStyle
		{
			get { return _fillStyle; }

			set
			{
				_fillStyle = value;
				// Invalidating lets the next draw show the new fill.
				Invalidate();
			}
		}

		public override string GeometryTypeName
		{
			get { return "Rectangle"; }
		}

		public override Bitmap GeometryGlyph
		{
			get { return Properties.Resources.GeometryRectangle; }
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			RectangleF vrect = ViewRectangle(Surface);

			// The highlight is drawn first and the outline last, so the fill covers the inside of
			// the highlight while the outline stays visible on top.
			if (_Hilighted) dc.DrawRectangle(HilightPen, vrect.X, vrect.Y, vrect.Width, vrect.Height);
			if (FillStyle != null) dc.FillRectangle(FillStyle, vrect);

			PointF[] path = DrawPath(Surface);
			dc.DrawPolygon(GetDrawLineStyle(Surface), path);
		}

		public override PointF[] DrawPath(RenderSurface Surface)
		{
			// The four corners are listed in order around the rectangle, so DrawPolygon closes the
			// shape without a repeated point.
			PointF[] path = new PointF[]
					{Surface.TransWorldToView(TopLeft), Surface.TransWorldToView(TopRight),
						Surface.TransWorldToView(BottomRight), Surface.TransWorldToView(BottomLeft)};
			return path;
		}

		public override void Normalize()
		{
			double tmp;
			// Afterwards Start holds the larger X and the larger Y; for example, Start (1,5) and
			// End (4,2) become Start (4,5) and End (1,2).
			if (Start.X < End.X)
			{
				tmp = Start.X;
				Start.X = End.X;
				End.X = tmp;
			}

			if (Start.Y < End.Y)
			{
				tmp = Start.Y;
				Start.Y = End.Y;
				End.Y = tmp;
			}
		}

		public override esgPolyline Polyline()
		{
			// The polygon goes Start, (End.X,Start.Y), End, (Start.X,End.Y), then closes, and it
			// carries over fill, line style and reflectivity.
			esgPolygon poly = new esgPolygon(Start);
			poly.AddPoint(End.X, Start.Y);
			poly.AddPoint(End);
			poly.AddPoint(Start.X, End.Y);
			poly.ClosePolygon();
			poly.FillStyle = FillStyle;
			poly.LineStyle = LineStyle;
			poly.Reflective = Reflective;
			return poly;
		}

		protected esgLine[] ConvertToLines()
		{
			return Lines();
		}

		public override esgLine[] Lines()
		{
			// Two edges leave Start and two arrive at End, so each edge shares its endpoints
			// exactly with the corners used by GetHandle.
			esgLine[] lines = new esgLine[]
			{
				new esgLine(Start, new esgPoint(End.X, Start.Y, PointTypes.Vertex),
					GeometryCategories.None),
				new esgLine(Start, new esgPoint(Start.X, End.Y, PointTypes.Vertex),
					GeometryCategories.None),
				new esgLine(new esgPoint(End.X, Start.Y, PointTypes.Vertex), End, GeometryCategories.None),
				new esgLine(new esgPoint(Start.X, End.Y, PointTypes.Vertex), End, GeometryCategories.None)
			};
			return lines;
		}

		public override esgPoint[] SnapPoints()
		{
			// Handles 3 and 7 are the two corners that are not stored, so these four points are
			// all the corners.
			return new esgPoint[] {Start, End, GetHandle(3, 0.0), GetHandle(7, 0.0)};
		}

		public override string Readout(IFormatReadout Formatter)
		{
			// Width and height are rounded to one decimal place before formatting; for example,
			// 12.34 shows as 12.3.
			return string.Format("w:{0}   h:{1}", Formatter.FormatDistance(Math.Round(Width, 1)),
				Formatter.FormatDistance(Math.Round(Height, 1)));
		}

		public RectangleF ViewRectangle(RenderSurface Surface)
		{
			PointF start = Surface.TransWorldToView(Start);
			PointF end = Surface.TransWorldToView(End);

			PointF upLeft = new PointF();
			// The upper-left point takes the smaller view X and the smaller view Y, whichever
			// corner each comes from.
			if (start.X < end.X)
				upLeft.X = start.X;
			else
				upLeft.X = end.X;

			if (start.Y < end.Y)
				upLeft.Y = start.Y;
			else
				upLeft.Y = end.Y;

			// One pixel is added to each size; for example, start (10,20) and end (4,30) give a
			// rectangle at (4,20) of size 7 by 11.
			return new RectangleF(upLeft.X, upLeft.Y, Math.Abs(end.X - start.X) + 1f, Math.Abs(end.Y - start.Y) + 1f);
		}


		public override int HandleCount
		{
		    get { return 9; }
		}

		public override esgPoint GetHandle(int handleNumber, double Scale)
		{
			// An unknown handle number falls through and returns the Start corner.
			double x = Start.X;
			double y = Start.Y;
			switch (handleNumber)
			{
				case 1:
					x = Start.X;
					y = Start.Y;
					break;
				case 2:
					x = Center.X;
					y = Start.Y;
					break;
				case 3:
					x = End.X;
					y = Start.Y;
					break;
				case 4:
					x = End.X;
					y = Center.Y;
					break;
				case 5:
					x = End.X;
					y = End.Y;
					break;
				case 6:
					x = Center.X;
					y = End.Y;
					break;
				case 7:
					x = Start.X;
					y = End.Y;
					break;
				case 8:
					x = Start.X;
					y = Center.Y;
					break;
				case 9:
					x = Center.X;
					y = Center.Y;
					break;
			}

			return new esgPoint(x, y, PointTypes.Vertex);
		}

		protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			// The region path.
			AreaPath = new GraphicsPath();

			// With no fill, the path is widened by AreaPen, so only a band around the outline is
			// hit; a filled rectangle is hit anywhere inside it.
			AreaPath.AddRectangle(ViewRectangle(Surface));
			if (FillStyle == null)
			{
				try
				{
					// If Widen throws, the plain rectangle path is kept as the hit area.
					AreaPath.Widen(AreaPen);
				}
				catch
				{
				}
			}

			AreaRegion = new Region(AreaPath);
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			// Corner handles get diagonal cursors, edge handles get straight ones, and the centre
			// handle (9) gets the move cursor.
			switch (handleNumber)
			{
				case 1:
					return Cursors.SizeNWSE;
				case 2:
					return Cursors.SizeNS;
				case 3:
					return Cursors.SizeNESW;
				case 4:
					return Cursors.SizeWE;
				case 5:
					return Cursors.SizeNWSE;
				case 6:
					return Cursors.SizeNS;
				case 7:
					return Cursors.SizeNESW;
				case 8:
					return Cursors.SizeWE;
				case 9:
					return Cursors.SizeAll;
				default:
					return Cursors.Default;
			}
		}

		public override Cursor GetHandleCursor(esgPoint HandlePoint)
		{
			// The angle of the centre-to-top-right diagonal splits the circle around the centre
			// into sectors, one for each cursor direction.
			esgLine hLine = new esgLine(Center, TopRight, GeometryCategories.None);
			double rectTop = hLine.Angle;
			double rectBottom = 90 - rectTop;


			esgLine wLine = new esgLine(Center, HandlePoint, GeometryCategories.None);
			double wAngle = wLine.Angle;

			// For a square the diagonal is at 45, so the sector bounds are 22.5, 67.5, 112.5 and
			// 157.5, then the same plus 180; a point at 90 gets SizeNS and one at 45 gets
			// SizeNESW.
			var nwAngle = (rectTop / 2);
			var nAngle = (rectBottom / 2 + rectTop);
			var neAngle = (90 + rectBottom / 2);

			var neAngleRev = 180 - nwAngle;
			var wNegAngle = nwAngle + 180;
			var nNegAngle = nAngle + 180;
			var neNegAngle = neAngle + 180;
			var neAngleRevNeg = neAngleRev + 180;

			if ((wAngle > 0 && wAngle <= nwAngle) || (wAngle > neAngleRevNeg && wAngle <= 360))
			{
				return Cursors.SizeWE;
			}
			else if (wAngle > nwAngle && wAngle <= nAngle)
			{
				return Cursors.SizeNESW;
			}
			else if (wAngle > nAngle && wAngle <= neAngle)
			{
				return Cursors.SizeNS;
			}
			else if (wAngle > neAngle && wAngle <= neAngleRev)
			{
				return Cursors.SizeNWSE;
			}
			else if (wAngle > neAngleRev && wAngle <= wNegAngle)
			{
				return Cursors.SizeWE;
			}
			else if (wAngle > wNegAngle && wAngle <= nNegAngle)
			{
				return Cursors.SizeNESW;
			}
			else if (wAngle > nNegAngle && wAngle <= neNegAngle)
			{
				return Cursors.SizeNS;
			}
			else if (wAngle > neNegAngle && wAngle <= neAngleRevNeg)
			{
				return Cursors.SizeNWSE;
			}
			else
			{
				return Cursors.Default;
			}
		}

		public override esgPoint OrthoRefPoint(int Handle)
		{
			// The rectangle gives no reference point for orthogonal moves on any handle.
			return esgPoint.EmptyPoint;
		}

		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			// Coordinates the handle does not move keep their current values, so edge handles
			// change one coordinate and corner handles change two.
			double x = Start.X;
			double y = Start.Y;
			double x2 = End.X;
			double y2 = End.Y;
			switch (handleNumber)
			{
				case 1:
					x = point.X;
					y = point.Y;
					break;
				case 2:
					y = point.Y;
					break;
				case 3:
					x2 = point.X;
					y = point.Y;
					break;
				case 4:
					x2 = point.X;
					break;
				case 5:
					x2 = point.X;
					y2 = point.Y;
					break;
				case 6:
					y2 = point.Y;
					break;
				case 7:
					x = point.X;
					y2 = point.Y;
					break;
				case 8:
					x = point.X;
					break;
				case 9:
					// The centre handle moves the whole rectangle while keeping Width and Height,
					// and it rebuilds Start at the left and top of the new position.
					x = point.X - Width / 2.0;
					y = point.Y + Height / 2.0;
					x2 = point.X + Width / 2.0;
					y2 = point.Y - Height / 2.0;
					break;
			}

			Start.X = x;
			Start.Y = y;
			End.X = x2;
			End.Y = y2;
			Invalidate();
		}

		public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;

			esgPoint ps;
			// The running best distance starts at twice the tolerance, so any hit inside the
			// tolerance replaces it.
			double d = Tolerance * 2.0;

			// The centre is tried first; an edge midpoint replaces it only when it is strictly
			// closer.
			if (Center.Distance(PointRef) <= Tolerance)
			{
				PointSnap = Center;
				d = Center.Distance(PointRef);
			}

			foreach (esgLine line in ConvertToLines())
			{
				if (line.SnapMiddle(PointRef, Tolerance, out ps) && PointRef.Distance(ps) < d)
				{
					d = PointRef.Distance(ps);
					PointSnap = ps;
				}
			}

			// PointSnap is still the empty point when nothing was in range, so this returns false.
			return PointSnap.IsValid;
		}

		public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;

			esgPoint ps;
			double d = Tolerance * 2.0;
			// Each edge offers its nearest point, and the closest one wins.
			foreach (esgLine line in ConvertToLines())
			{
				if (line.SnapNearest(PointRef, Tolerance, out ps) && PointRef.Distance(ps) < d)
				{
					d = PointRef.Distance(ps);
					PointSnap = ps;
				}
			}

			return PointSnap.IsValid;
		}

		public override void DxfExport(StringBuilder Buffer)
		{
			new StringBuilder();
			// The rectangle is written as four separate line entities instead of one closed
			// entity.
			esgLine[] lines = ConvertToLines();
			if (lines == null) return;
			foreach (esgLine l in lines)
			{
				l.DxfExport(Buffer);
			}
		}

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			// Only other rectangles can count as duplicates; the corner comparison is left to the
			// base class.
			if (!(Compare is esgRectangle))
				return false;
			return base.IsGeometryDuplicate(Compare);
		}

		public esgPolyline GetPolyline(float StrokeStep = 1)
		{
			// The result is an open four-point list that does not repeat the first corner.
			return new esgPolyline(new esgPoint[] {TopLeft, TopRight, BottomRight, BottomLeft});
		}

		public esgPolygon GetPolygon(float StrokeStep = 1)
		{
			var poly = new esgPolygon();
			poly.Points.AddRange(PolygonPoints);
			poly.FillStyle = FillStyle;
			return poly;
		}

		public esgPoint[] PolygonPoints
		{
			// TopLeft appears again at the end, which closes the ring explicitly.
			get { return new esgPoint[] {TopLeft, TopRight, BottomRight, BottomLeft, TopLeft}; }
		}

		public virtual esgCompositPolygon GetCompositePolygon()
		{
			esgCompositPolygon poly = new esgCompositPolygon();
			poly.Points.AddRange(PolygonPoints);
			return poly;
		}

		public override esgCompositPolyline GetCompositePolyline()
		{
			return GetCompositePolygon();
		}


		/// <summary>
		/// Return a new bounding rectangle that will include both the source and the bounding rectangle.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static esgRectangle MergeBoundingRectangles(esgRectangle a, esgRectangle b)
		{
			// left
			double l = a.StartPoint.X;
			l = Math.Min(l, a.EndPoint.X);
			l = Math.Min(l, b.StartPoint.X);
			l = Math.Min(l, b.EndPoint.X);

			// right
			double r = a.StartPoint.X;
			r = Math.Max(r, a.EndPoint.X);
			r = Math.Max(r, b.StartPoint.X);
			r = Math.Max(r, b.EndPoint.X);

			// bottom
			double bo = a.StartPoint.Y;
			bo = Math.Min(bo, a.EndPoint.Y);
			bo = Math.Min(bo, b.StartPoint.Y);
			bo = Math.Min(bo, b.EndPoint.Y);

			// top
			double t = a.StartPoint.Y;
			t = Math.Max(t, a.EndPoint.Y);
			t = Math.Max(t, b.StartPoint.Y);
			t = Math.Max(t, b.EndPoint.Y);

			// For example, a with (0,0)-(2,3) and b with (5,-1)-(4,1) give Start (0,-1) and End
			// (5,3), so Start is always the lower-left corner.
			return new esgRectangle()
			{
				StartPoint = new esgPoint(l, bo, PointTypes.Vertex),
				EndPoint = new esgPoint(r, t, PointTypes.Vertex),
			};
		}

		public override bool ContainsPoint(esgPoint p)
		{
			return ContainsPoint(p.X, p.Y);
		}

		public bool ContainsPoint(double x, double y)
		{
			// Edges count as inside, because every test is strict; a point exactly on Left or Top
			// is contained.
			if (x < Left) return false;
			if (x > Right) return false;
			if (y > Top) return false;
			if (y < Bottom) return false;
			return true;
		}

		public override GraphicsPath GetGraphicsPath()
		{
			return GetPolygon().GetGraphicsPath();
		}

		public esgRay2D SurfaceNormal(esgPoint p)
		{
			// The point must lie exactly on an edge and strictly between that edge's ends, so
			// corners and off-edge points return null.
			if (p.X > Left && p.X < Right)
			{
				if (p.Y == Top) return new esgRay2D(p, 90.0); //up
				if (p.Y == Bottom) return new esgRay2D(p, -90.0); //down
			}
			else if (p.Y > Bottom && p.Y < Top)
			{
				if (p.X == Left) return new esgRay2D(p, 180.0);
				if (p.X == Right) return new esgRay2D(p, 0);
			}

			return null;
		}

		public Rectangle2D GetRectangle2D()
		{
			// The rectangle is anchored at its bottom-left corner, with the X unit vector as its
			// axis.
			return new Rectangle2D(Utilities.Helpers.ToVPoint2D(BottomLeft), MathUtils.VVector2D.XHat, Width, Height);
		}

		public override MathUtils.Geometry.ICurve2D GetCurve2D()
		{
			return GetRectangle2D();
		}
	}
}
