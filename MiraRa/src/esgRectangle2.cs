/*
 * A rotatable rectangle built on an esgLine. Start and End are the midpoints of the left and right
 * edges, the line's Angle is the rotation, and _Height is the full size across that line. Every
 * corner, edge midpoint, outline, snap and export result is worked out from those three values
 * when asked for, so any setter that moves a corner or an edge rewrites Start, End and _Height
 * together. When CornerRadius is above zero, drawing and ray-trace geometry switch to a composite
 * polygon with arcs. Editing uses ten numbered handles: GetHandle locates them, GetHandleCursor
 * picks a cursor, and MoveHandleTo applies a drag, with a uniform-scaling path when the runtime
 * type name is esgImage2.
 */
using devDept.Geometry;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using MathUtils;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.ComponentModel;
using SYTAREX.Services;
using static MathUtils.Angles;

namespace MiraRa
{

      /// <summary>
      /// All geometry lives in the inherited center line plus _Height, so anything that changes
      /// Start or End also changes Angle and therefore where every derived corner lies.
      /// </summary>
      public class esgRectangle2 : esgLine, IDXF, IGeometryFill, IGeometryReset, IIsPolygon, IIsPolyline, IIsRaytraceGeometryProvider
    {
        #region Delcartions

        /// <summary>
        /// Full height across the center line; half of it is projected to each side to reach the
        /// top and bottom edges.
        /// </summary>
        public double _Height = 0;
        /// <summary>
        /// Screen scale last stored by Draw or GetHandle(10). RotateHandle divides 10 by it so the
        /// rotate handle sits a fixed screen distance beyond the top edge.
        /// </summary>
        private double _fltScreenScale = 0;
        /// <summary>
        /// Corner rounding radius, in the same units as the coordinates. A value above zero sends
        /// Draw and ConstructRayTraceGeometry to the rounded composite polygon.
        /// </summary>
        private float _CornerRadius = 0f;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Leaves every field at its default, which Clone relies on before copying state in.
        /// </summary>
        public esgRectangle2()
        {

        }
        /// <summary>
        /// Start and End are the left and right edge midpoints; Height is the perpendicular size
        /// and defaults to zero.
        /// </summary>
        public esgRectangle2(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY, double Height = 0) : base(Color, Weight, StartX, StartY, EndX, EndY)
        {
            this._Height = Height;
        }

        public esgRectangle2(double StartX, double StartY, double EndX, double EndY, double Height = 0) : base(StartX, StartY, EndX, EndY)
        {
            this._Height = Height;
        }

        /// <summary>
        /// Same mapping as the coordinate overloads, taking the two edge midpoints as points.
        /// </summary>
        public esgRectangle2(esgPoint Start, esgPoint End, double Height = 0) : base(Start, End)
        {
            this._Height = Height;
        }

        public esgRectangle2(Color Color, float Weight, esgPoint Start, esgPoint End, double Height = 0) : base(Color, Weight, Start, End)
        {
            this._Height = Height;
        }

        /// <summary>
        /// Puts the center line through the vertical middle of rect. For X 0, Y 0, width 10 and
        /// height 4, Start is (0,2), End is (10,2) and the height is 4. Of the constructors here,
        /// only this one sets CanRayTrace.
        /// </summary>
        public esgRectangle2(System.Drawing.RectangleF rect)
        {
            CanRayTrace = true;
            this.Start.X = rect.X;
            this.Start.Y = rect.Y + rect.Height / 2;
            this.End.X = rect.X + rect.Width;
            this.End.Y = rect.Y + rect.Height / 2;
            this._Height = rect.Height;
        }

        /// <summary>
        /// Converts a corner-defined esgRectangle. After the shared state is copied, the midpoints
        /// of the two vertical edges, built from the X of Start and End, become Start and End. The
        /// result is therefore axis-aligned and takes its height from the Height of the left edge
        /// line.
        /// </summary>
        public esgRectangle2(esgRectangle objRectangle) : base()
        {
            Copy(objRectangle);
            esgLine line1 = new esgLine(objRectangle.Start, new esgPoint(objRectangle.Start.X, objRectangle.End.Y));
            esgLine line2 = new esgLine(new esgPoint(objRectangle.End.X, objRectangle.Start.Y), objRectangle.End);
            this.Start = line1.Center;
            this.End = line2.Center;
            this._Height = line1.Height;
        }

        /// <summary>
        /// Uses the 2D rectangle's center-left and center-right points as the center line, so its
        /// rotation carries over through Angle.
        /// </summary>
        public esgRectangle2(Rectangle2D rect)
        {
            Start = rect.CenterLeft.ToEsgPoint();
            End = rect.CenterRight.ToEsgPoint();
            _Height = rect.Height;
        }

        /// <summary>
        /// Lays the center line along the ray: Start is bottom, End lies height away at rayAngle,
        /// and width becomes the perpendicular extent. The ray therefore runs through the middle of
        /// the shape.
        /// </summary>
        public static esgRectangle2 FromRay(esgPoint bottom, double rayAngle, double width, double height) =>
           new esgRectangle2(bottom, bottom.Project(height, rayAngle, PointTypes.Vertex), width);


        #endregion

        #region Public Overrides

        /// <summary>
        /// Builds an empty instance and copies into it, so the clone carries height and corner
        /// radius as well as the base state.
        /// </summary>
        public override esgGraphic Clone()
        {
            esgRectangle2 newrectangle = new esgRectangle2();
            newrectangle.Copy(this);
            return newrectangle;
        }
        /// <summary>
        /// The base copy brings the line state across; the two fields specific to this class
        /// follow.
        /// </summary>
        public void Copy(esgRectangle2 Source)
        {
            base.Copy(Source);
            this._Height = Source._Height;
            this._CornerRadius = Source._CornerRadius;
        }

        /// <summary>
        /// Same mapping as the Rectangle2D constructor, applied to an existing object; corner
        /// radius and styles are kept.
        /// </summary>
        public void CopyFrom(Rectangle2D Source)
        {
            this.Start = Source.CenterLeft.ToEsgPoint();
            this.End = Source.CenterRight.ToEsgPoint();
            this._Height = Source.Height;
        }

        [Category("Geometry")]
        public float CornerRadius
        {
            get
            {
                return _CornerRadius;
            }
            set
            {
                _CornerRadius = value;
            }
        }

        /// <summary>
        /// Inch view of CornerRadius. The getter divides by 25.4 and the setter multiplies by it,
        /// so setting 1 stores 25.4 and reading it back gives 1; 25.4 is the number of millimetres
        /// per inch.
        /// </summary>
        [Category("Geometry")]
        public float CornerRadiusIN
        {
            get
            {
                return _CornerRadius / 25.4f;
            }

            set
            {
                _CornerRadius = value * 25.4f;
            }
        }
        /// <summary>
        /// Sits on the perpendicular through Center, at half the height plus 10 divided by the
        /// stored screen scale, so it keeps the same on-screen gap past the top edge at any zoom.
        /// </summary>
        public esgPoint RotateHandle
        {
            get
            {
                return this.Center.Project(this._Height / 2 + 10 / _fltScreenScale, Angle + 90);
            }
            set
            {
                // Rotation comes from the change in angle seen from Center. A handle at 90 degrees
                // dragged to 120 degrees spins the shape by 30 degrees about its center through
                // AngleOnCenter.
                double CurAngleFromCenter = Center.Angle(RotateHandle);
                double NewAngleFromCenter = Center.Angle(value);
                double SpinIncrement = NewAngleFromCenter - CurAngleFromCenter;
                AngleOnCenter = AngleOnCenter + SpinIncrement;
            }
        }
        /// <summary>
        /// Reads and writes _Height directly without rebuilding the center line.
        /// </summary>
        public override double Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                this._Height = value;
            }
        }

        /// <summary>
        /// Top corners lie half the height from the ends along Angle+90. Setting one rebuilds the
        /// shape between the new point and the opposite corner, which is read before anything
        /// changes, at the current Angle.
        /// </summary>
        public esgPoint TopLeft
        {
            get
            {
                return Start.Project(_Height / 2, Angle + 90);
            }
            set
            {
                ConstructRectangle(BottomRight, value);
            }
        }

        /// <summary>
        /// Same as TopLeft at the End side; the fixed corner is BottomLeft.
        /// </summary>
        public esgPoint TopRight
        {
            get
            {
                return End.Project(_Height / 2, Angle + 90);
            }
            set
            {
                ConstructRectangle(BottomLeft, value);
            }
        }

        /// <summary>
        /// Always produces an unrotated shape: Start and End are half the width on either side of
        /// Center, at 180 and 0 degrees.
        /// </summary>
        public void ConstructRectangle(esgPoint Center, double Width, double Height)
        {
            Start = Center.Project(Width / 2, 180);
            End = Center.Project(Width / 2, 0);
            _Height = Height;
        }

        /// <summary>
        /// construct a rectangle between two points
        /// </summary>
        /// <param name="pt1">point 1</param>
        /// <param name="pt2">point 2</param>
        public void ConstructRectangle(esgPoint pt1, esgPoint pt2)
        {
            // Keeps the current rotation, so the corner setters resize the shape without turning
            // it.
            ConstructRectangle(pt1, pt2, Angle);
        }

        /// <summary>
        /// construct a rectangle between two points
        /// </summary>
        /// <param name="pt1">point 1</param>
        /// <param name="pt2">point 2</param>
        public void ConstructRectangle(esgPoint pt1, esgPoint pt2, double BaseAngle)
        {

            // Coincident points collapse width and height to zero and stop here, since no
            // direction can be measured between them.
            if (pt1 == pt2)
            {
                this.Width = 0;
                this._Height = 0;
                this.Invalidate();
                return;
            }

            // BaseAngle, +90, +180 and +270 act as the right, up, left and down directions of the
            // rectangle relative to pt1.
            double rAngleP1A1 = BaseAngle;
            double rAngleP1A2 = BaseAngle + 90;
            double rAngleP1A3 = rAngleP1A2 + 90;
            double rAngleP1A4 = rAngleP1A3 + 90;
            // Angle of pt2 seen from pt1, measured from BaseAngle. The branches below treat it as
            // one of four 90-degree quadrants; a value outside 0 to 360 matches none of them and
            // leaves the shape unchanged apart from Invalidate.
            double rAngleInsert = (float)FixAngle(pt1.Angle(pt2) - rAngleP1A1);
            // Twice the corner distance makes every construction line long enough to reach its
            // intersection.
            double rConstructLength = pt1.Distance(pt2) * 2;

            double rSix1 = 0;
            double rSix2 = 0;


            // Two lines through pt1: the first runs across the base direction, the second along
            // it. Hits on them from lines leaving pt2 give the height and the width as distances
            // from pt1.
            esgLine xLineP1A2 = new esgLine(pt1.Project(rConstructLength, rAngleP1A2), pt1.Project(rConstructLength, rAngleP1A4));
            esgLine xLineP1A1 = new esgLine(pt1.Project(rConstructLength, rAngleP1A1), pt1.Project(rConstructLength, rAngleP1A3));

            esgPoint xPoint;

            esgLine xLineA;

            // In each quadrant pt2 is dropped onto both lines through pt1. The hit on the
            // perpendicular line gives the height (rSix2) and the hit on the base line gives the
            // width (rSix1); a failed intersection leaves the value at 0. Example: pt2 lying 10
            // along BaseAngle and 4 along BaseAngle+90 from pt1 gives rSix2 4 and rSix1 10.
            if (rAngleInsert < 90)
            {
                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A3));

                if (xLineP1A2.Intersect(xLineA, out xPoint))
                {
                    rSix2 = pt1.Distance(xPoint);
                }

                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A4));

                if (xLineP1A1.Intersect(xLineA, out xPoint))
                {
                    rSix1 = pt1.Distance(xPoint);
                }

                // Here pt2 is the upper-right corner. End is pt2 moved half the height toward
                // +270, and Start is End moved the full width toward +180; in the example End
                // moves 2 and Start lies 10 back, with height 4.
                this.End = pt2.Project(rSix2 / 2, rAngleP1A4);
                this.Start = End.Project(rSix1, rAngleP1A3);
                _Height = rSix2;
            }
            else if (rAngleInsert < 180)
            {
                // Here pt2 is upper left: the base-direction line from pt2 meets the perpendicular
                // through pt1, and Start sits half the height below pt2 so End can be laid forward
                // along BaseAngle.
                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A1));

                if (xLineP1A2.Intersect(xLineA, out xPoint))
                {
                    rSix2 = pt1.Distance(xPoint);
                }

                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A4));

                if (xLineP1A1.Intersect(xLineA, out xPoint))
                {
                    rSix1 = pt1.Distance(xPoint);
                }


                // In every quadrant Start ends up on the +180 side of End, so the center line
                // keeps pointing along BaseAngle and Angle stays as requested.
                this.Start = pt2.Project(rSix2 / 2, rAngleP1A4);
                this.End = Start.Project(rSix1, rAngleP1A1);
                _Height = rSix2;
            }
            else if (rAngleInsert < 270)
            {
                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A1));

                if (xLineP1A2.Intersect(xLineA, out xPoint))
                {
                    rSix2 = pt1.Distance(xPoint);
                }

                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A2));

                if (xLineP1A1.Intersect(xLineA, out xPoint))
                {
                    rSix1 = pt1.Distance(xPoint);
                }


                // Here pt2 is lower left: Start sits half the height above it, toward +90, and End
                // is laid forward along the base.
                this.Start = pt2.Project(rSix2 / 2, rAngleP1A2);
                this.End = Start.Project(rSix1, rAngleP1A1);
                _Height = rSix2;
            }
            else if (rAngleInsert < 360)
            {
                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A3));

                if (xLineP1A2.Intersect(xLineA, out xPoint))
                {
                    rSix2 = pt1.Distance(xPoint);
                }

                xLineA = new esgLine(pt2, pt2.Project(rConstructLength, rAngleP1A2));

                if (xLineP1A1.Intersect(xLineA, out xPoint))
                {
                    rSix1 = pt1.Distance(xPoint);
                }


                // Here pt2 is lower right: End sits half the height above it, and Start is laid
                // back toward +180.
                this.End = pt2.Project(rSix2 / 2, rAngleP1A2);
                this.Start = End.Project(rSix1, rAngleP1A3);
                _Height = rSix2;
            }


            this.Invalidate();
        }

        /// <summary>
        /// Bottom corners mirror the top ones at Angle-90. Setting one rebuilds the shape against
        /// the diagonally opposite top corner.
        /// </summary>
        public esgPoint BottomLeft
        {
            get
            {
                return Start.Project(_Height / 2, Angle - 90);
            }
            set
            {
                ConstructRectangle(TopRight, value);
            }
        }
        public esgPoint BottomRight
        {
            get
            {
                return End.Project(_Height / 2, Angle - 90);
            }
            set
            {
                ConstructRectangle(TopLeft, value);
            }
        }

        public esgPoint CenterTop
        {
            get
            {
                return Center.Project(_Height / 2, Angle + 90);
            }
            set
            {
                // The new height is the straight distance from the bottom midpoint to the dragged
                // point, not its projection onto the perpendicular axis.
                double xHeight = CenterBottom.Distance(value);

                esgLine xLine = new esgLine(Start, End);

                // The new height is split evenly about the center line, so the line shifts by half
                // the change: -1 for a height going from 4 to 6. CenterBottom uses the opposite
                // sign.
                xLine = xLine.ParallelLine(-(xHeight - _Height) / 2);

                Start = xLine.Start;
                End = xLine.End;
                _Height = xHeight;
            }
        }

        public esgPoint CenterBottom
        {
            get
            {
                return Center.Project(_Height / 2, Angle - 90);
            }
            set
            {
                // Mirror of CenterTop: the height is measured from the top midpoint and the shift
                // has the positive sign.
                double xHeight = CenterTop.Distance(value);

                esgLine xLine = new esgLine(Start, End);

                xLine = xLine.ParallelLine((xHeight - _Height) / 2);

                Start = xLine.Start;
                End = xLine.End;
                _Height = xHeight;
            }
        }

        /// <summary>
        /// CenterRight is End itself. Setting it keeps Start and the current direction and uses
        /// only the distance to the point, so a drag off the axis changes the length only.
        /// </summary>
        public esgPoint CenterRight
        {
            get
            {
                return End;
            }
            set
            {
                End = Start.Project(Start.Distance(value), Angle);
            }
        }

        /// <summary>
        /// Keeps End and the End-to-Start direction; only the distance to the new point is used.
        /// </summary>
        public esgPoint CenterLeft
        {
            get
            {
                return Start;
            }
            set
            {
                Start = End.Project(End.Distance(value), End.Angle(Start));
            }
        }

        public override string GeometryTypeName
        {
            get
            {
                return "Rectangle2";
            }
        }

        public override Bitmap GeometryGlyph
        {
            get
            {
                return Properties.Resources.GeometryRectangle;
            }
        }

        /// <summary>
        /// Width is the center line's length. The setter works out the new Start before moving End,
        /// because Center depends on both ends and would shift once End changed. Both ends then sit
        /// value/2 from the old Center, in their old directions.
        /// </summary>
        public override double Width
        {
            get
            {
                return this.Length;
            }
            set
            {
                esgPoint newStart = Center.Project(value / 2, Center.Angle(Start));
                End = Center.Project(value / 2, Center.Angle(End));
                Start = newStart;
            }
        }
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Rounded shapes are drawn through the composite polygon with this shape's styles and
            // return early, before the screen scale is stored.
            if (_CornerRadius > 0f)
            {
                esgCompositPolygon xCompo = ConstructCompositPolygon();
                xCompo.FillStyle = FillStyle;
                xCompo.LineStyle = LineStyle;
                xCompo.Draw(Surface, dc);
                return;
            }


            // Stored for RotateHandle so the rotate handle's gap stays in screen units.
            _fltScreenScale = Surface.ScaleFactor;

            PointF[] path = DrawPath(Surface);

            // The highlight outline is drawn first, the fill second and the regular pen last, on
            // top. A null pen or a transparent pen colour draws no outline.
            if (_Hilighted)
            {
                dc.DrawPolygon(HilightPen, path);
            }

            if (FillStyle != null)
            {
                dc.FillPolygon(GetDrawFillStyle(Surface), path);
            }

            if (_Pen != null && _Pen.Color != Color.Transparent)
            {
                dc.DrawPolygon(_Pen, path);
            }

        }

        /// <summary>
        /// Builds the rounded outline one corner at a time, in the order TopLeft, TopRight,
        /// BottomRight, BottomLeft. Each seg is a chord cutting one corner, from the point
        /// CornerRadius along one edge to the point CornerRadius along the other. The end of one
        /// chord joins straight to the start of the next, and those joins form the edges.
        /// </summary>
        protected esgCompositPolygon ConstructCompositPolygon()
        {
            esgCompositPolygon poly = new esgCompositPolygon();

            esgLine seg1 = new esgLine(TopLeft.Project(_CornerRadius, BottomLeft), TopLeft.Project(_CornerRadius, TopRight));
            esgLine seg2 = new esgLine(TopRight.Project(_CornerRadius, TopLeft), TopRight.Project(_CornerRadius, BottomRight));
            esgLine seg3 = new esgLine(BottomRight.Project(_CornerRadius, TopRight), BottomRight.Project(_CornerRadius, BottomLeft));
            esgLine seg4 = new esgLine(BottomLeft.Project(_CornerRadius, BottomRight), BottomLeft.Project(_CornerRadius, TopLeft));
            // Sagitta of an arc of radius r over a chord of length L: r minus half the square root
            // of 4r² - L². With right-angled corners L is r times the square root of 2, so r = 2
            // gives L ≈ 2.83 and a ≈ 0.59. One value serves all four chords because they are
            // equal.
            double a = this._CornerRadius - 0.5 * Math.Pow(4 * Math.Pow(_CornerRadius, 2) - Math.Pow(seg1.Length, 2), 0.5);

            //Top Use seg1

            poly.Append(seg1.Start);
            // The arc's middle point lies a from the chord center, at right angles to the chord,
            // and is tagged as an arc point so the outline curves through it between the chord
            // ends.
            poly.Append(seg1.Center.Project(a, seg1.Angle + 90, PointTypes.Arc));
            poly.Append(seg1.End);

            //Right Use Seg2

            poly.Append(seg2.Start);
            poly.Append(seg2.Center.Project(a, seg2.Angle + 90, PointTypes.Arc));
            poly.Append(seg2.End);

            //Bottom Use Seg3

            poly.Append(seg3.Start);
            poly.Append(seg3.Center.Project(a, seg3.Angle + 90, PointTypes.Arc));
            poly.Append(seg3.End);

            // Left Use Seg4

            poly.Append(seg4.Start);
            poly.Append(seg4.Center.Project(a, seg4.Angle + 90, PointTypes.Arc));
            poly.Append(seg4.End);
            poly.ClosePolygon();



            // Absorbing and reflective flags carry over, so ray tracing on the rounded form uses
            // the same surface behaviour.
            poly._AbsorbRay = base._AbsorbRay;
            poly._Reflective = base._Reflective;

            return poly;
        }
        /// <summary>
        /// Corners in the order TopLeft, TopRight, BottomRight, BottomLeft, converted to view
        /// coordinates; CreateInteractiveRegion reuses this path for hit testing.
        /// </summary>
        public override PointF[] DrawPath(RenderSurface Surface)
        {
            esgPoint xTopR, xTopL, xBottR, xBottL;

            xTopR = TopRight;
            xTopL = TopLeft;
            xBottR = BottomRight;
            xBottL = BottomLeft;

            return new PointF[]{Surface.TransWorldToView(xTopL), Surface.TransWorldToView(xTopR),
                Surface.TransWorldToView(xBottR), Surface.TransWorldToView(xBottL)};
        }

        /// <summary>
        /// Both values are rounded to one decimal before the formatter sees them.
        /// </summary>
        public override string Readout(IFormatReadout Formatter)
        {
            return String.Format("w:{0}   h:{1}", Formatter.FormatDistance(Math.Round(Width, 1)), Formatter.FormatDistance(Math.Round(_Height, 1)));
        }
        /// <summary>
        /// The four corners in the same order as DrawPath; SnapPoints returns them too.
        /// </summary>
        public override esgPoint[] BoundingPoints()
        {

            esgPoint xPt1 = TopLeft;
            esgPoint xPt2 = TopRight;
            esgPoint xPt3 = BottomRight;
            esgPoint xPt4 = BottomLeft;

            return new esgPoint[] { xPt1, xPt2, xPt3, xPt4 };
        }

        /// <summary>
        /// Closed four-corner polygon carrying fill, line style and reflectivity; it contains no
        /// corner rounding.
        /// </summary>
        public override esgPolyline Polyline()
        {
            esgPolygon poly = new esgPolygon(TopLeft);
            poly.AddPoint(TopRight);
            poly.AddPoint(BottomRight);
            poly.AddPoint(BottomLeft);

            poly.ClosePolygon();

            poly.FillStyle = FillStyle;
            poly.LineStyle = LineStyle;
            poly.Reflective = base.Reflective;

            return poly;
        }
        /// <summary>
        /// Edge list used by snapping and DXF export.
        /// </summary>
        protected esgLine[] ConvertToLines()
        {
            return Lines();
        }

        /// <summary>
        /// Edges run TopLeft to TopRight to BottomRight to BottomLeft and back to TopLeft, each
        /// starting where the previous one ends.
        /// </summary>
        public override esgLine[] Lines()
        {
            esgPoint p1 = TopLeft;
            esgPoint p2 = TopRight;
            esgPoint p3 = BottomRight;
            esgPoint p4 = BottomLeft;

            esgLine[] lns = new esgLine[4];
            lns[0] = new esgLine(p1, p2);
            lns[1] = new esgLine(p2, p3);
            lns[2] = new esgLine(p3, p4);
            lns[3] = new esgLine(p4, p1);

            return lns;

        }
        public override esgPoint[] SnapPoints()
        {
            return BoundingPoints();
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            // A zero factor on either axis returns at once and leaves the shape unchanged.
            if (ScaleX == 0 | ScaleY == 0) return;
            // The corners go into a polygon ordered TopLeft, BottomLeft, BottomRight, TopRight so
            // that its first segment is the left side. After scaling, Start is that side's
            // midpoint, End is the midpoint of Segment(2), and the height is the left side's
            // length, so the result is again a rectangle.
            esgPolygon xPoly = new esgPolygon(TopLeft, BottomLeft, BottomRight, TopRight);

            xPoly.Scale(RefPoint, ScaleX, ScaleY);

            this.Start = xPoly.FirstSegment().Center;
            this.End = xPoly.Segment(2).Center;
            this._Height = xPoly.FirstSegment().Length;


            Invalidate();
        }

        /// <summary>
        /// The base rotation moves Start and End; the height is unaffected, so the corners follow.
        /// </summary>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            base.Rotate(RefPoint, Degrees, Direction);
            Invalidate();
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            base.Move(deltaX, deltaY, surface);
            Invalidate();
        }

        /// <summary>
        /// Keeps the center, the length and the height, and lays the center line at 0 degrees,
        /// removing any rotation.
        /// </summary>
        public void Reset()
        {
            esgPoint xCenter = Center;
            double xLength = Length / 2;
            Start = xCenter.Project(xLength, 180);
            End = xCenter.Project(xLength, 0);
        }
        /// <summary>
        /// Hit region: filled shapes use the whole polygon, unfilled ones only a band along the
        /// outline widened by AreaPen. If Widen throws, the exception is swallowed and the
        /// unwidened polygon is used.
        /// </summary>
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            AreaPath = new GraphicsPath();

            AreaPath.AddPolygon(DrawPath(Surface));

            if (FillStyle == null)
            {
                try
                {
                    AreaPath.Widen(AreaPen);
                }
                catch
                {

                }
            }
            AreaRegion = new Region(AreaPath);
        }
        #endregion

        #region Control Point Overrides
        #region Control Points

        /// <summary>
        /// Handle numbers: 1 is the center, 2 to 5 the top, right, bottom and left edge midpoints,
        /// 6 to 9 the TopLeft, TopRight, BottomLeft and BottomRight corners, and 10 the rotate
        /// handle. Any other number returns Center.
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            switch (handleNumber)
            {
                case 1:
                    return Center;
                case 2:
                    return CenterTop;
                case 3:
                    return CenterRight;
                case 4:
                    return CenterBottom;
                case 5:
                    return CenterLeft;
                case 6:
                    return TopLeft;
                case 7:
                    return TopRight;
                case 8:
                    return BottomLeft;
                case 9:
                    return BottomRight;
                case 10:
                    // Scale is stored first because RotateHandle positions the handle with it.
                    _fltScreenScale = Scale;
                    return RotateHandle;
                default:
                    return Center;

            }
        }

        #endregion

        #region Control Point Cursors

        /// <summary>
        /// Handles 1 to 10, matching the cases in GetHandle and MoveHandleTo.
        /// </summary>
        public override int HandleCount { get { return 10; } }


        public override Cursor GetHandleCursor(int handleNumber)
        {
            if (handleNumber == 10)
            {
                // The rotate cursor is loaded from an embedded resource resolved relative to this
                // type.
                return new Cursor(this.GetType(), "Cursors.curRotate.cur");
            }
            else
            {
                return Cursors.SizeAll;
            }
        }
        /// <summary>
        /// Chooses a resize cursor from where HandlePoint lies around Center relative to the
        /// rectangle's axis, then turns that choice by the rectangle's own Angle.
        /// </summary>
        public override Cursor GetHandleCursor(esgPoint HandlePoint)
        {
            esgLine line1 = new esgLine(Center, TopRight);
            double totalProjectedAngle;
            // Angle between the axis and the Center-to-TopRight diagonal, wrapped into 0 to 360
            // when the subtraction would go negative.
            if (Angle > line1.Angle)
            {
                totalProjectedAngle = 360 - Math.Abs(line1.Angle - Angle);
            }
            else
            {
                totalProjectedAngle = line1.Angle - Angle;
            }

            // The remaining angle between that diagonal and the perpendicular.
            double SecondProjectedAngle = 90 - totalProjectedAngle;

            // Angle of the handle seen from Center, relative to the axis and wrapped the same way.
            esgLine xLine1 = new esgLine(Center, HandlePoint);
            double CurrentProjectedAngle;
            if (Angle > xLine1.Angle)
            {
                CurrentProjectedAngle = 360 - Math.Abs(xLine1.Angle - Angle);
            }
            else
            {
                CurrentProjectedAngle = Math.Abs(xLine1.Angle - Angle);
            }

            // The boundaries bisect the gaps between neighbouring handle directions (axis,
            // diagonal, perpendicular, next diagonal and so on round the circle), giving eight
            // sectors, one per edge-midpoint or corner handle. For a square at Angle 0 the
            // diagonal is at 45, so the limits are 22.5, 67.5, 112.5, 157.5, 202.5, 247.5, 292.5
            // and 337.5.
            double FirstHalf = totalProjectedAngle / 2;
            double SecondHalf = (SecondProjectedAngle / 2) + totalProjectedAngle;
            double ThirdHalf = 90 + (SecondProjectedAngle / 2);
            double FourthHalf = 180 - FirstHalf;
            double FifthHalf = FirstHalf + 180;
            double SixthHalf = SecondHalf + 180;
            double SeventhHalf = ThirdHalf + 180;
            double EighthHalf = FourthHalf + 180;

            //First Quadrant
            if (((CurrentProjectedAngle > 0) && (CurrentProjectedAngle <= FirstHalf)) || ((CurrentProjectedAngle > EighthHalf) && (CurrentProjectedAngle <= 360)))
            {
                // Within a sector, Angle is grouped into 45-degree bands centred on multiples of
                // 45, so the cursor turns in 45-degree steps with the shape. For the square at
                // Angle 0, CenterTop sits at 90, in the third sector, and gets SizeNS. Opposite
                // bands share a cursor because a double-headed arrow looks the same turned half a
                // turn.
                if (((Angle >= 0) && (Angle <= 22.5))
                   || ((Angle > 157.5) && (Angle <= 202.5))
                   || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeWE;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeNESW;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeNS;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeNWSE;

                }
            }
            //Second Quadrant
            else if ((CurrentProjectedAngle > FirstHalf) && (CurrentProjectedAngle <= SecondHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                   || ((Angle > 157.5) && (Angle <= 202.5))
                   || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeNESW;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeNS;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeNWSE;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeWE;

                }

            }
            //Third Quadrant
            else if ((CurrentProjectedAngle > SecondHalf) && (CurrentProjectedAngle <= ThirdHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                 || ((Angle > 157.5) && (Angle <= 202.5))
                 || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeNS;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeNWSE;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeWE;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeNESW;

                }

            }
            //Fourth Quadrant
            else if ((CurrentProjectedAngle > ThirdHalf) && (CurrentProjectedAngle <= FourthHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                 || ((Angle > 157.5) && (Angle <= 202.5))
                 || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeNWSE;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeWE;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeNESW;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeNS;

                }

            }
            //Fifth Quadrant
            else if ((CurrentProjectedAngle > FourthHalf) && (CurrentProjectedAngle <= FifthHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                 || ((Angle > 157.5) && (Angle <= 202.5))
                 || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeWE;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeNESW;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeNS;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeNWSE;

                }

            }
            //Sixth Quadrant
            else if ((CurrentProjectedAngle > FifthHalf) && (CurrentProjectedAngle <= SixthHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                 || ((Angle > 157.5) && (Angle <= 202.5))
                 || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeNESW;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeNS;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeNWSE;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeWE;

                }

            }
            //Seventh Quadrant
            else if ((CurrentProjectedAngle > SixthHalf) && (CurrentProjectedAngle <= SeventhHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                 || ((Angle > 157.5) && (Angle <= 202.5))
                 || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeNS;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeNWSE;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeWE;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeNESW;

                }

            }
            //Eighth Quadrant
            else if ((CurrentProjectedAngle > SeventhHalf) && (CurrentProjectedAngle <= EighthHalf))
            {
                if (((Angle >= 0) && (Angle <= 22.5))
                 || ((Angle > 157.5) && (Angle <= 202.5))
                 || ((Angle > 337.5) && (Angle <= 360)))

                {
                    return Cursors.SizeNWSE;

                }
                else if (((Angle > 22.5) && (Angle <= 67.5))
                   || ((Angle > 202.5) && (Angle <= 247.5)))
                {
                    return Cursors.SizeWE;

                }
                else if (((Angle > 67.5) && (Angle <= 112.5))
                   || ((Angle > 247.5) && (Angle <= 292.5)))
                {
                    return Cursors.SizeNESW;

                }
                else if (((Angle > 112.5) && (Angle <= 157.5))
                   || ((Angle > 292.5) && (Angle <= 337.5)))
                {
                    return Cursors.SizeNS;

                }

            }

            // Reached when no band matches, including a handle exactly on the axis direction,
            // whose relative angle of 0 no sector accepts.
            return Cursors.Default;
        }
        #endregion

        #region Move Handle API
        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {

            esgPoint start;
            esgPoint end;

            start = default(esgPoint);
            // The handle's current position, used by the image corner scaling below to size the
            // old box.
            esgPoint xpoint = GetHandle(handleNumber);
            end = default(esgPoint);
            // Zero-length line at the dragged point; it is later stretched and turned to act as
            // the perpendicular through the cursor.
            esgLine line1 = new esgLine(point, point);

            esgLine line2;

            //Special Cases
            if (this.GetType().Name == "esgImage2")
            {

                // When the runtime type name is esgImage2, corner handles scale the whole shape
                // uniformly about the opposite corner instead of reshaping it; the other handles
                // behave as in the general switch below.
                double WidthScale;
                double HeightScale;

                switch (handleNumber)
                {
                    case 1:
                        Center = point;
                        break;
                    case 2:
                        // Side handles project the cursor onto the shape's axis. line2 runs from
                        // the opposite midpoint through the dragged one and is extended 100 past
                        // it; line1 is extended 100 each way around the cursor and turned
                        // perpendicular to line2, and their intersection becomes the new midpoint.
                        line2 = new esgLine(this.CenterBottom, this.CenterTop);
                        line2.Extend(100, LineExtensions.End);
                        line1.Extend(100, LineExtensions.Both);
                        line1.AngleOnCenter = line2.Angle + 90;
                        line1.Intersect(line2, out end);

                        // The new edge is applied only if its Y stays on the side of the opposite
                        // midpoint that the edge has at this Angle; otherwise the drag is ignored
                        // and the shape is kept.
                        if ((this.Angle >= 90) && (this.Angle < 270))
                        {
                            if (end.Y < this.CenterBottom.Y)
                            {
                                this.CenterTop = end;
                            }
                        }
                        else
                        {
                            if (end.Y > this.CenterBottom.Y)
                            {
                                this.CenterTop = end;
                            }
                        }
                        break;
                    case 3:
                        line2 = new esgLine(this.CenterLeft, this.CenterRight);
                        line2.Extend(100, LineExtensions.End);
                        line1.Extend(100, LineExtensions.Both);
                        line1.AngleOnCenter = line2.Angle + 90;
                        line1.Intersect(line2, out end);

                        if ((this.Angle >= 90) && (this.Angle < 270))
                        {
                            if (end.X < this.CenterLeft.X)
                            {
                                this.CenterRight = end;
                            }
                        }
                        else
                        {
                            if (end.X > this.CenterLeft.X)
                            {
                                this.CenterRight = end;
                            }
                        }
                        break;
                    case 4:
                        line2 = new esgLine(this.CenterTop, this.CenterBottom);
                        line2.Extend(100, LineExtensions.End);
                        line1.Extend(100, LineExtensions.Both);
                        line1.AngleOnCenter = line2.Angle + 90;
                        line1.Intersect(line2, out end);

                        if ((this.Angle >= 90) && (this.Angle < 270))
                        {
                            if (end.Y > this.CenterTop.Y)
                            {
                                this.CenterBottom = end;
                            }
                        }
                        else
                        {
                            if (end.Y < this.CenterTop.Y)
                            {
                                this.CenterBottom = end;
                            }
                        }
                        break;
                    case 5:
                        line2 = new esgLine(this.CenterRight, this.CenterLeft);
                        line2.Extend(100, LineExtensions.End);
                        line1.Extend(100, LineExtensions.Both);
                        line1.AngleOnCenter = line2.Angle + 90;
                        line1.Intersect(line2, out end);

                        if ((this.Angle >= 90) && (this.Angle < 270))
                        {
                            if (end.X > this.CenterRight.X)
                            {
                                this.CenterLeft = end;
                            }
                        }
                        else
                        {
                            if (end.X < this.CenterRight.X)
                            {
                                this.CenterLeft = end;
                            }
                        }
                        break;
                    case 6:

                        // The opposite corner stays fixed. The old and new boxes are axis-aligned
                        // rectangles from it to the old handle and to the cursor.
                        start = GetHandle(9);
                        esgRectangle rectangleEnd = new esgRectangle(start, xpoint);
                        esgRectangle xNew = new esgRectangle(start, point);

                        WidthScale = xNew.Width / rectangleEnd.Width;
                        HeightScale = xNew.Height / rectangleEnd.Height;

                        // Both ratios take the larger value, keeping the aspect ratio: a box going
                        // from 10 by 5 to 12 by 5.5 gives 1.2 and 1.1, and both become 1.2.
                        if (HeightScale < WidthScale)
                        {
                            HeightScale = WidthScale;
                        }
                        else
                        {
                            WidthScale = HeightScale;
                        }

                        // Scale rebuilds Start, End and the height from the scaled corners.
                        Scale(start, WidthScale, HeightScale);

                        break;
                    case 7:
                        start = GetHandle(8);
                        esgRectangle rectangleEnd7 = new esgRectangle(start, xpoint);
                        esgRectangle xNew7 = new esgRectangle(start, point);

                        WidthScale = xNew7.Width / rectangleEnd7.Width;
                        HeightScale = xNew7.Height / rectangleEnd7.Height;

                        if (HeightScale < WidthScale)
                        {
                            HeightScale = WidthScale;
                        }
                        else
                        {
                            WidthScale = HeightScale;
                        }

                        Scale(start, WidthScale, HeightScale);

                        break;
                    case 8:
                        start = GetHandle(7);
                        esgRectangle rectangleEnd8 = new esgRectangle(start, xpoint);
                        esgRectangle xNew8 = new esgRectangle(start, point);

                        WidthScale = xNew8.Width / rectangleEnd8.Width;
                        HeightScale = xNew8.Height / rectangleEnd8.Height;

                        if (HeightScale < WidthScale)
                        {
                            HeightScale = WidthScale;
                        }
                        else
                        {
                            WidthScale = HeightScale;
                        }

                        Scale(start, WidthScale, HeightScale);

                        break;
                    case 9:
                        start = GetHandle(6);
                        esgRectangle rectangleEnd9 = new esgRectangle(start, xpoint);
                        esgRectangle xNew9 = new esgRectangle(start, point);

                        WidthScale = xNew9.Width / rectangleEnd9.Width;
                        HeightScale = xNew9.Height / rectangleEnd9.Height;

                        if (HeightScale < WidthScale)
                        {
                            HeightScale = WidthScale;
                        }
                        else
                        {
                            WidthScale = HeightScale;
                        }

                        Scale(start, WidthScale, HeightScale);

                        break;
                    case 10:

                        // The rotate handle turns the shape about its center by the angle change
                        // seen from Center.
                        RotateHandle = point;
                        break;
                }

                Invalidate();

                return;
            }

            switch (handleNumber)
            {
                case 1:
                    Center = point;
                    break;
                case 2:
                    // Same axis projection and side check as in the image branch.
                    line2 = new esgLine(this.CenterBottom, this.CenterTop);
                    line2.Extend(100, LineExtensions.End);
                    line1.Extend(100, LineExtensions.Both);
                    line1.AngleOnCenter = line2.Angle + 90;
                    line1.Intersect(line2, out end);

                    if ((this.Angle >= 90) && (this.Angle < 270))
                    {
                        if (end.Y < this.CenterBottom.Y)
                        {
                            this.CenterTop = end;
                        }
                    }
                    else
                    {
                        if (end.Y > this.CenterBottom.Y)
                        {
                            this.CenterTop = end;
                        }
                    }
                    break;
                case 3:
                    line2 = new esgLine(this.CenterLeft, this.CenterRight);
                    line2.Extend(100, LineExtensions.End);
                    line1.Extend(100, LineExtensions.Both);
                    line1.AngleOnCenter = line2.Angle + 90;
                    line1.Intersect(line2, out end);

                    if ((this.Angle >= 90) && (this.Angle < 270))
                    {
                        if (end.X < this.CenterLeft.X)
                        {
                            this.CenterRight = end;
                        }
                    }
                    else
                    {
                        if (end.X > this.CenterLeft.X)
                        {
                            this.CenterRight = end;
                        }
                    }
                    break;
                case 4:
                    line2 = new esgLine(this.CenterTop, this.CenterBottom);
                    line2.Extend(100, LineExtensions.End);
                    line1.Extend(100, LineExtensions.Both);
                    line1.AngleOnCenter = line2.Angle + 90;
                    line1.Intersect(line2, out end);

                    if ((this.Angle >= 90) && (this.Angle < 270))
                    {
                        if (end.Y > this.CenterTop.Y)
                        {
                            this.CenterBottom = end;
                        }
                    }
                    else
                    {
                        if (end.Y < this.CenterTop.Y)
                        {
                            this.CenterBottom = end;
                        }
                    }
                    break;
                case 5:
                    line2 = new esgLine(this.CenterRight, this.CenterLeft);
                    line2.Extend(100, LineExtensions.End);
                    line1.Extend(100, LineExtensions.Both);
                    line1.AngleOnCenter = line2.Angle + 90;
                    line1.Intersect(line2, out end);

                    if ((this.Angle >= 90) && (this.Angle < 270))
                    {
                        if (end.X > this.CenterRight.X)
                        {
                            this.CenterLeft = end;
                        }
                    }
                    else
                    {
                        if (end.X < this.CenterRight.X)
                        {
                            this.CenterLeft = end;
                        }
                    }
                    break;
                case 6:
                    // Corners go through the corner setters, which rebuild the shape against the
                    // opposite corner at the current Angle, so width and height change
                    // independently.
                    TopLeft = point;
                    break;
                case 7:
                    TopRight = point;
                    break;
                case 8:
                    BottomLeft = point;
                    break;
                case 9:
                    BottomRight = point;
                    break;
                case 10:

                    RotateHandle = point;
                    break;
            }
            Invalidate();
        }


        /// <summary>
        /// Orthogonal constraints are measured from the center for every handle.
        /// </summary>
        public override esgPoint OrthoRefPoint(int Handle)
        {
            return Center;
        }
        #endregion
        #endregion

        #region Snap API
        /// <summary>
        /// MinDist starts at twice the tolerance, so any edge snap the line accepts can win. The
        /// center, if within tolerance, is tried first, and edge midpoints replace it only when
        /// strictly closer. The result reports whether anything was found, judged by
        /// PointSnap.IsValid.
        /// </summary>
        public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {

            PointSnap = esgPoint.EmptyPoint;
            double MinDist = Tolerance * 2;
            esgPoint xSnap;

            if (Center.Distance(PointRef) <= Tolerance)
            {
                PointSnap = Center;
                MinDist = Center.Distance(PointRef);
            }

            foreach (esgLine xLine in ConvertToLines())
            {
                if (xLine.SnapMiddle(PointRef, Tolerance, out xSnap))
                {
                    if (PointRef.Distance(xSnap) < MinDist)
                    {
                        MinDist = PointRef.Distance(xSnap);
                        PointSnap = xSnap;
                    }
                }
            }

            return PointSnap.IsValid;
        }

        /// <summary>
        /// Same closest-wins scan over the four edges, without a center candidate.
        /// </summary>
        public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
        {
            PointSnap = esgPoint.EmptyPoint;
            double MinDist = Tolerance * 2;
            esgPoint xSnap;

            foreach (esgLine xLine in ConvertToLines())
            {
                if (xLine.SnapNearest(PointRef, Tolerance, out xSnap))
                {
                    if (PointRef.Distance(xSnap) < MinDist)
                    {
                        MinDist = PointRef.Distance(xSnap);
                        PointSnap = xSnap;
                    }
                }
            }

            return PointSnap.IsValid;
        }
        #endregion

        #region Export API

        /// <summary>
        /// Height and CornerRadius are saved as attributes next to the base line data.
        /// </summary>
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);

            Node.AddAttribute("Height", _Height);
            Node.AddAttribute("CornerRadius", _CornerRadius);

        }

        /// <summary>
        /// Absent attributes read as 0; values come back through a float reader.
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);

            _Height = Node.GetAttributeFloat("Height", 0);
            _CornerRadius = Node.GetAttributeFloat("CornerRadius", 0);

        }

        /// <summary>
        /// Writes the four edges as separate line entities through esgLine.DxfExport.
        /// </summary>
        public override void DxfExport(StringBuilder Buffer)
        {
            esgLine[] Lines = ConvertToLines();

            if (Lines == null) return;
            foreach (esgLine xLine in Lines)
            {
                xLine.DxfExport(Buffer);

            }


        }

        #endregion

        #region Synchronize API

        /// <summary>
        /// While editing, corners near the point being dragged are left out: the left corners are
        /// tested against Start and the right corners against End, using ExcludeBuffer. Each
        /// included corner passes the same ref tolerances and alignments to AlignHelper in turn.
        /// </summary>
        public override void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign)
        {
            if (!InEdit || Start.Distance(PointRef) > ExcludeBuffer)
            {
                TopLeft.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }

            if (!InEdit || End.Distance(PointRef) > ExcludeBuffer)
            {
                TopRight.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }

            if (!InEdit || Start.Distance(PointRef) > ExcludeBuffer)
            {
                BottomLeft.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }

            if (!InEdit || End.Distance(PointRef) > ExcludeBuffer)
            {
                BottomRight.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }
        }



        #endregion

        #region RayTrace API

        /// <summary>
        /// Only another esgRectangle2, or a subclass, can count as a duplicate; the base then
        /// compares the line geometry.
        /// </summary>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            if (!(Compare is esgRectangle2))
                return false;

            return base.IsGeometryDuplicate(Compare);
        }

        #endregion

        #region Conversion API
        /// <summary>
        /// Open polyline through the four corners, without repeating the first.
        /// </summary>
        public esgPolyline GetPolyline(float StrokeStep = 1)
        {
            return new esgPolyline(TopLeft, TopRight, BottomRight, BottomLeft);
        }

        /// <summary>
        /// Polygon from PolygonPoints, whose repeated first point closes it, with the shape's fill
        /// and line style.
        /// </summary>
        public esgPolygon GetPolygon(float StrokeStep = 1)
        {
            esgPolygon poly = new esgPolygon();

            poly.Points.AddRange(PolygonPoints);

            poly.FillStyle = FillStyle;
            poly.LineStyle = LineStyle;

            return poly;
        }

        /// <summary>
        /// Five points: the four corners plus TopLeft again to close the ring.
        /// </summary>
        public esgPoint[] PolygonPoints
        {
            get
            {
                return new esgPoint[]
               {
                    TopLeft,
                    TopRight,
                    BottomRight,
                    BottomLeft,
                    TopLeft
               };
            }
        }

        /// <summary>
        /// Plain-corner composite built from PolygonPoints; unlike ConstructCompositPolygon it has
        /// no arc points and no copied styles.
        /// </summary>
        public virtual esgCompositPolygon GetCompositePolygon()
        {
            esgCompositPolygon xComp = new esgCompositPolygon();
            xComp.Points.AddRange(PolygonPoints);

            return xComp;
        }

        #endregion

        #region Transformation API

        /// <summary>
        /// The corners are read before anything is assigned, because they depend on Start, Angle
        /// and _Height. Start and End are transformed directly, and the new height is the distance
        /// between the transformed left corners, so a scaling matrix changes the height as well as
        /// the center line.
        /// </summary>
        public override void Transform(Matrix2 m)
        {
            esgPoint xStart, xEnd;

            xStart = Start;
            xEnd = End;

            esgPoint xTL, xBL;

            xTL = TopLeft;
            xBL = BottomLeft;
       
            m.Transform(ref xTL);
            m.Transform(ref xBL);

            m.Transform(ref xStart);

            m.Transform(ref xEnd);

            End = xEnd;
            Start = xStart;
            _Height = xTL.Distance(xBL);
        }


        #endregion

        #region Raytracing API


        /// <summary>
        /// Path and bounds are built from the four-corner polygon.
        /// </summary>
        public override GraphicsPath GetGraphicsPath()
        {
            return GetPolygon(1).GetGraphicsPath();
        }

        public override esgRectangle BoundingRectangle()
        {
            return GetPolygon(1).BoundingRectangle();
        }

        #region ESGeometryProvider API implementations

        /// <summary>
        /// Ray tracing gets the rounded composite polygon when a radius is set, and otherwise this
        /// shape itself.
        /// </summary>
        public esgGraphic ConstructRayTraceGeometry()
        {
            if (_CornerRadius > 0)
                return ConstructCompositPolygon();

            return this;
        }

        #endregion

        /// <summary>
        /// Converts to Rectangle2D from the center line segment and the height through
        /// FromCenterLine_CCW.
        /// </summary>
        public Rectangle2D GetRectangle2D() =>
            Rectangle2D.FromCenterLine_CCW(GetLineSegment2D(), _Height);

        public override ICurve2D GetCurve2D() =>
            GetRectangle2D();

        #endregion
    }
}
