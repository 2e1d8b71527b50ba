using MiraRa.Properties;
using SYTAREX.Services;
using MathUtils;
using static MathUtils.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace MiraRa
{
    /// <summary>
    /// An arc defined by its center, radius, start and end angles and direction
    /// </summary>
    public class esgArcCenter : esgGraphic
    {
        /// <summary>
        /// Angle of opening end of the arc in degrees
        /// </summary>
        public double AngleEnd;
        /// <summary>
        /// Midpoint of the arc
        /// </summary>
        public esgPoint Center;
        /// <summary>
        /// Angle of closed end of the arc in degrees
        /// </summary>
        public double AngleStart = 90;
        /// <summary>
        /// Direction of the closed to open arc direction
        /// </summary>
        public ArcDirections Direction = ArcDirections.Clockwise;
        /// <summary>
        /// Radius of the arc
        /// </summary>
        public double Radius = 10.0;

        public esgArcCenter(Pen Line, esgPoint Center, double Radius, double AngleStart, double AngleEnd, ArcDirections Direction)
        {
            LineStyle = Line;
            this.Center = Center;
            this.Radius = Radius;
            this.AngleStart = AngleStart;
            this.AngleEnd = AngleEnd;
            this.Direction = Direction;
        }

        /// <summary>
        /// Creates an arc from its center, radius, angles and direction
        /// </summary>
        public esgArcCenter(esgPoint Center, double Radius, double AngleStart, double AngleEnd, ArcDirections Direction)
        {
            this.Center = Center;
            this.Radius = Radius;
            this.AngleStart = AngleStart;
            this.AngleEnd = AngleEnd;
            this.Direction = Direction;
        }

        /// <summary>
        /// Creates an arc from its center, start and end points
        /// </summary>
        public esgArcCenter(esgPoint Center, esgPoint Start, esgPoint End)
        {
            this.Center = Center;
            this.Start = Start;
            this.End = End;
        }

        /// <summary>
        /// Creates an arc from its center, start and end points, drawn with the provided line
        /// </summary>
        public esgArcCenter(Pen Line, esgPoint Center, esgPoint Start, esgPoint End)
        {
            LineStyle = Line;
            this.Center = Center;
            this.Start = Start;
            this.End = End;
        }

        #region "Draw"

        /// <summary>
        /// Draw the arc
        /// </summary>
        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            esgPoint VScreenCenter = Surface.TransWorldToView(Center);
            var VScreenRadius = (float)Surface.TransWorldToView(Radius);
            // The circle's bounding square in view pixels, which is what DrawArc expects; the
            // radius is truncated to int.
            var VScreenRectangle = new Rectangle((int)(VScreenCenter.X - VScreenRadius), (int)(VScreenCenter.Y - VScreenRadius), (int)(VScreenRadius * 2.0), (int)(VScreenRadius * 2.0));

            // An arc that shrinks below one pixel at the current zoom is skipped, because DrawArc
            // throws on an empty rectangle.
            if (VScreenRectangle.Width <= 0 || VScreenRectangle.Height <= 0) return;

            double VDirection;
            // DrawArc sweeps clockwise in screen space from its start angle, so a CW arc begins at
            // AngleStart and a CCW arc begins at AngleEnd; both then sweep the same clockwise
            // span.
            if (Direction == ArcDirections.Clockwise)
                VDirection = AngleStart;
            else
                VDirection = AngleEnd;

            // World angles run counter-clockwise while screen Y points down, so the angle is
            // mirrored as 360 minus the angle. For example, 90 in world becomes 270 on screen.
            VDirection = (float)MathUtils.Angles.FixAngle(360 - VDirection);
            if (_Hilighted)
                dc.DrawArc(HilightPen, VScreenRectangle, (float)VDirection, (float)Sweep);

            dc.DrawArc(LineStyle, VScreenRectangle, (float)VDirection, (float)Sweep);

            if (Selected)
            {
                using (Pen p = new Pen(Color.DarkGray, 1.0f))
                {
                    p.DashStyle = DashStyle.Dash;
                    esgPoint VScreenPoint;
                    // When selected, dashed radii are drawn from the centre to both arc ends.
                    VScreenPoint = (esgPoint)Surface.TransWorldToView(Center.Project(Radius, AngleStart, PointTypes.Vertex));
                    dc.DrawLine(p, VScreenCenter, VScreenPoint);
                    VScreenPoint = (esgPoint)Surface.TransWorldToView(Center.Project(Radius, AngleEnd, PointTypes.Vertex));
                    dc.DrawLine(p, VScreenCenter, VScreenPoint);
                }
            }
        }

        #endregion

        /// <summary>
        /// Number of degrees of the arc sweep
        /// </summary>
        [System.ComponentModel.Category("Geometry")]
        public double Sweep
        {
            get
            {
                double value;
                if (Direction == ArcDirections.Clockwise)
                {
                    // CW runs from AngleStart down to AngleEnd. If it passes through 0, the span
                    // wraps: start 30 and end 300 give 30 + 60 = 90.
                    if (AngleEnd > AngleStart)
                        value = AngleStart + (360 - AngleEnd);
                    else
                        value = AngleStart - AngleEnd;
                }
                else
                {
                    // CCW runs from AngleStart up to AngleEnd. Start 300 and end 30 wrap to 30 +
                    // 60 = 90.
                    if (AngleStart > AngleEnd)
                        value = AngleEnd + (360 - AngleStart);
                    else
                        value = AngleEnd - AngleStart;
                }
                return value;
            }
        }
        [System.ComponentModel.Category("Geometry")]
        public float Length => (float)(2 * Math.PI * Radius * (Sweep / 360));
        [System.ComponentModel.Category("Geometry")]
        public esgPoint ArcCenter
        {
            // Returns the point halfway along the arc, found by stepping half the sweep from
            // AngleStart in the arc's direction.
            get
            {
                if (Direction == ArcDirections.Clockwise)
                    return Center.Project(Radius, AngleStart - Sweep / 2, PointTypes.Vertex);
                else
                    return Center.Project(Radius, AngleStart + Sweep / 2, PointTypes.Vertex);
            }
        }
        [System.ComponentModel.Category("Geometry")]
        public double ArcCenterAngle
        {
            get
            {
                if (Direction == ArcDirections.Clockwise)
                    return AngleStart - Sweep / 2;
                else
                    return AngleStart + Sweep / 2;
            }
        }
        [System.ComponentModel.Category("Geometry")]
        public esgLine Cord => new esgLine(Center.Project(Radius, AngleStart, PointTypes.Vertex), Center.Project(Radius, AngleEnd, PointTypes.Vertex), GeometryCategories.None);
        [System.ComponentModel.Category("Geometry")]
        public double ArcLength => Length;
        /// <summary>
        /// Creates esgPoints at the start and end points of the arc and manipulates the arc's Angles and Radius
        /// to match.  The conventional approach would be to manipulate the Origin and Opposite points to match the
        /// arcs start and end points.
        /// </summary>
        [System.ComponentModel.Category("Geometry")]
        public new esgPoint Start
        {
            // Start and End are not stored; they are derived from Center, Radius and the angles.
            get { return Center.Project(Radius, AngleStart, PointTypes.Vertex); }
            set
            {
                // Setting Start re-derives both AngleStart and Radius from the point, so setting
                // Start and then End leaves the radius taken from End.
                AngleStart = (float)Center.Angle(ref value);
                Radius = Center.Distance(ref value);
            }
        }

        [System.ComponentModel.Category("Geometry")]
        public new esgPoint End
        {
            get { return Center.Project(Radius, AngleEnd, PointTypes.Vertex); }
            set
            {
                AngleEnd = (float)Center.Angle(ref value);
                Radius = Center.Distance(ref value);
            }
        }
        /// <summary>
        /// Returns a string representing the type of esgGraphic this is
        /// </summary>
        public override string GeometryTypeName => "ArcCenter";
        /// <summary>
        /// A bitmap representation of this esgGraphic consisting of a resource item and underlying code.
        /// </summary>
        public override Bitmap GeometryGlyph => Resources.GeometryArc;
        /// <summary>
        /// Moves the esgGraphic defined by these points so that it is relative to the provides ReferencePoint based on the provided Mode for this alignment.
        /// </summary>
        /// <param name="ReferencePoint">The point to align this geometry based on the desired movement type.</param>
        /// <param name="Mode">The movement type desired.  Left, Center, Right, etc.</param>
        public override void Align(esgPoint ReferencePoint, AlignmentModes Mode)
        {
            var dX = 0.0;
            var dY = 0.0;
            // Bounds come only from the two ends and the mid-arc point, not from the full circle's
            // extremes.
            var r = new esgRegion(BoundingPoints());
            switch (Mode)
            {
                case AlignmentModes.Top:
                    {
                        dY = ReferencePoint.Y - r.Top;
                        break;
                    }

                case AlignmentModes.Middle:
                    {
                        dY = ReferencePoint.Y - r.Center.Y;
                        break;
                    }

                case AlignmentModes.Bottom:
                    {
                        dY = ReferencePoint.Y - r.Bottom;
                        break;
                    }

                case AlignmentModes.Left:
                    {
                        dX = ReferencePoint.X - r.Left;
                        break;
                    }

                case AlignmentModes.Center:
                    {
                        dX = ReferencePoint.X - r.Center.X;
                        break;
                    }

                case AlignmentModes.Right:
                    {
                        dX = ReferencePoint.X - r.Right;
                        break;
                    }
            }
            // Only the centre moves; the radius and angles fix the rest of the arc.
            Center.Move(dX, dY);
        }
        #region "Handles"
        /// <summary>
        /// Returns the number of handles for this object 
        /// </summary>
        /// <returns>Number of handles</returns>
        public override int HandleCount => 3;
        /// <summary>
        /// Returns a point on the objects borders designated by the passed handle number
        /// </summary>
        /// <param name="handleNumber">Number of the handle to get the location for</param>
        /// <returns>The (X,Y) location of the passed handle</returns>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            if (handleNumber == 1)
                return Center;
            else if (handleNumber == 2)
                return Center.Project(Radius, AngleStart, PointTypes.Vertex);
            else
                return Center.Project(Radius, AngleEnd, PointTypes.Vertex);
        }
        /// <summary>
        /// Returns the cursor to use when hovering over this object's handles
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                case 2:
                case 3:
                    {
                        return Cursors.SizeAll;
                    }

                default:
                    {
                        return Cursors.Default;
                    }
            }
        }

        /// <summary>
        /// Moves the indicated handle to the provided point
        /// </summary>
        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            if (handleNumber == 1)
                Center = point;
            else if (handleNumber == 2)
                Start = point;
            else
                // moves the handle defining the end of the arc
                End = point;
            Invalidate();
        }

        #endregion
        #region "Geometric Analysis"
        /// <summary>
        /// Creates an interactive region around this graphic, used for scope.
        /// </summary>
        /// <param name="Surface">The view surface that we're using to translate our view coordinates to world or model coordinates</param>
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The hit region is the two radii, running start to centre to end, rather than the
            // curve itself.
            esgPoint PStart, P1, PEnd;
            PStart = Surface.TransWorldToView(Center);
            P1 = Surface.TransWorldToView(Center.Project(Radius, AngleStart, PointTypes.Vertex));
            PEnd = Surface.TransWorldToView(Center.Project(Radius, AngleEnd, PointTypes.Vertex));

            AreaPath = new GraphicsPath();
            AreaPath.AddLine((float)P1.X, (float)P1.Y, (float)PStart.X, (float)PStart.Y);
            AreaPath.AddLine((float)PStart.X, (float)PStart.Y, (float)PEnd.X, (float)PEnd.Y);
            try
            { AreaPath.Widen(AreaPen); }
            catch { }
            AreaRegion = new Region(AreaPath);
        }
        /// <summary>
        /// Provides the points that bound this arc: its start, end and midpoint
        /// </summary>
        public override esgPoint[] BoundingPoints() => new esgPoint[] { Start, End, ArcCenter };
        /// <summary>
        /// Moving shifts only the centre, because the ends are derived from it.
        /// </summary>
        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            Center.X += deltaX;
            Center.Y += deltaY;
            Invalidate();
        }
        /// <summary>
        /// Returns a line through the provided point, perpendicular to the direction from the arc's center to that point.
        /// </summary>
        public esgLine AngleCord(esgPoint Intersect)
        {
            double Angle = esgMath.Angle(Center, Intersect);
            // Each end of the returned line lies one Radius from the given point, so the line is 2
            // * Radius long.
            return new esgLine(Intersect.Project(Radius, Angle + 90d, PointTypes.Vertex), Intersect.Project(Radius, Angle - 90d, PointTypes.Vertex), GeometryCategories.None);
        }
        #endregion
        #region XMLIO
        /// <summary>
        /// Saves the node data for the graphic to the xml document
        /// </summary>
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Center", Center.XMLString);
            Node.AddAttribute("Radius", Radius);
            Node.AddAttribute("AngleStart", AngleStart);
            Node.AddAttribute("AngleEnd", AngleEnd);
            Node.AddAttribute("Direction", (int)Direction);
        }
        /// <summary>
        /// Loads the node data for the graphic from the xml document
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            LineStyle = new Pen(Color.Black);
            base.XMLNodeLoad(Node);
            Center.XMLString = Node.GetAttribute("Center");
            // Radius and angles are read back as float, so double values saved with more precision
            // come back rounded.
            Radius = Node.GetAttributeFloat("Radius");
            AngleStart = Node.GetAttributeFloat("AngleStart");
            AngleEnd = Node.GetAttributeFloat("AngleEnd");
            Direction = (ArcDirections)Node.GetAttributeInt("Direction");
        }
        #endregion
        /// <summary>
        /// Determines whether or not the geometry aspect of this esgGraphic as the same as another.
        /// </summary>
        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            if (!(Compare is esgArcCenter))
                return false;

            esgArcCenter TheLine = (esgArcCenter)Compare;
            // Values are compared exactly, so angles that differ only by rounding or by a multiple
            // of 360 are not counted as duplicates.
            if (Center == TheLine.Center & AngleStart == TheLine.AngleStart & AngleEnd == TheLine.AngleEnd & Direction == TheLine.Direction & Radius == TheLine.Radius)
                return true;
            return false;
        }
        /// <summary>
        /// Rotates this esgGraphic
        /// </summary>
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            esgPoint NewPoint;
            // CW rotation subtracts Degrees and CCW adds them. The ends are projected before
            // Center moves, because Start and End read Center.
            if (Direction == ArcDirections.Clockwise)
            {
                NewPoint = Start;
                NewPoint = RefPoint.Project(RefPoint.Distance(NewPoint), MathUtils.Angles.FixAngle(RefPoint.Angle(NewPoint) - Degrees), PointTypes.Vertex);
                var NewPoint2 = End;
                NewPoint2 = RefPoint.Project(RefPoint.Distance(NewPoint2), MathUtils.Angles.FixAngle(RefPoint.Angle(NewPoint2) - Degrees), PointTypes.Vertex);
                Center = RefPoint.Project(RefPoint.Distance(Center), MathUtils.Angles.FixAngle(RefPoint.Angle(Center) - Degrees), PointTypes.Vertex);
                // In the CW branch only the angles are reset, keeping the current Radius, while
                // the CCW branch uses the setters and re-derives Radius from End.
                AngleStart = (float)Center.Angle(ref NewPoint);
                AngleEnd = (float)Center.Angle(ref NewPoint2);
            }
            else
            {
                NewPoint = Start;
                NewPoint = RefPoint.Project(RefPoint.Distance(NewPoint), MathUtils.Angles.FixAngle(RefPoint.Angle(NewPoint) + Degrees), PointTypes.Vertex);
                var NewPoint2 = End;
                NewPoint2 = RefPoint.Project(RefPoint.Distance(NewPoint2), MathUtils.Angles.FixAngle(RefPoint.Angle(NewPoint2) + Degrees), PointTypes.Vertex);
                Center = RefPoint.Project(RefPoint.Distance(Center), MathUtils.Angles.FixAngle(RefPoint.Angle(Center) + Degrees), PointTypes.Vertex);
                Start = NewPoint;
                End = NewPoint2;
            }
        }
        /// <summary>
        /// Flips the angular values of this esgGraphic's Start and End points around the provided Flip Reference Point
        /// </summary>
        public override void FlipH(esgPoint Center)
        {
            // The centre is mirrored across the vertical line at the given X.
            this.Center.X = Center.X + (Center.X - this.Center.X);

            // Each angle maps to 180 minus itself, folded into the range 0 to 360. For example, 30
            // becomes 150 and 270 becomes 270. Angles outside 0 to 360 are left as they are.
            if (AngleStart > 0 & AngleStart < 180)
                AngleStart = 180 - AngleStart;
            else if (AngleStart == 180)
                AngleStart = 0;
            else if (AngleStart > 180 & AngleStart < 360)
                AngleStart = 360 - (AngleStart - 180);
            else if (AngleStart == 0)
                AngleStart = 180;

            if (AngleEnd > 0 & AngleEnd < 180)
                AngleEnd = 180 - AngleEnd;
            else if (AngleEnd == 180)
                AngleEnd = 0;
            else if (AngleEnd > 180 & AngleEnd < 360)
                AngleEnd = 360 - (AngleEnd - 180);
            else if (AngleEnd == 0)
                AngleEnd = 180;

            // Mirroring reverses the travel, so the direction is swapped to keep the same ends.
            if (Direction == ArcDirections.Clockwise)
                Direction = ArcDirections.CounterClockwise;
            else
                Direction = ArcDirections.Clockwise;
            Invalidate();
        }
        /// <summary>
        /// Vertical flipping leaves this esgGraphic unchanged
        /// </summary>
        public override void FlipV(esgPoint Center)
        {
        }

        /// <summary>
        /// Takes the current state of this esgGraphic determines what transformation matrix reflects the current state.
        /// This is useful for determining transform matrices for other things related to this esgGraphic.
        /// </summary>
        public Matrix2 GetMyTransMatrix()
        {
            // Maps the unit arc, centred at the origin and bisected by the 0 degree axis, onto
            // this arc. The order is scale, then rotate to the mid angle, then translate.
            Matrix2 m = new Matrix2();
            m.Scale(Radius, Radius, MatrixOrder.Append);
            m.Rotate(ArcCenterAngle, MatrixOrder.Append);
            m.Translate(Center, MatrixOrder.Append);
            return m;
        }

        public override void Transform(Matrix2 m)
        {
            // The radius after transforming is measured from the transformed mid-arc point, which
            // lets a scaling matrix resize the arc.
            esgPoint preArcCenter = ArcCenter;
            preArcCenter.Transform(m);
            Center.Transform(m);
            Radius = esgMath.Distance(preArcCenter, Center);
            m.TransformAngle(ref AngleStart);
            m.TransformAngle(ref AngleEnd);

            // A reflection reverses the winding, so the direction flips and the ends are swapped
            // to keep the same arc.
            if (m.ContainsFlip())
            {
                Direction = Direction == ArcDirections.CounterClockwise ? ArcDirections.Clockwise : ArcDirections.CounterClockwise;
                var tempAngle = AngleStart;
                AngleStart = AngleEnd;
                AngleEnd = tempAngle;
            }
        }

        public void TrimByLinesAndCenterLine(IEnumerable<esgLine> lines)
        {
            // Every hit of each line that falls on both the arc and the line segment is gathered.
            esgPoint ptIntercept1 = default, ptIntercept2 = default;
            var interceptpoints = new List<esgPoint>();
            foreach (var line in lines)
                if (Intersect(line, ref ptIntercept1, ref ptIntercept2))
                {
                    if (ptIntercept1.IsValid) interceptpoints.Add(ptIntercept1);
                    if (ptIntercept2.IsValid) interceptpoints.Add(ptIntercept2);
                }

            var m = GetMyTransMatrix();
            var mInverse = m.CloneInverse();
            // In the arc's own frame the arc lies symmetric about 0 degrees, from -Sweep/2 to
            // +Sweep/2, so hits can be ordered by signed angle.
            Transform(mInverse);
            mInverse.Transform(interceptpoints);

            var interceptPointAngles = interceptpoints.Select(p => Angles.FixAngle180(esgPoint.Origin00.Angle(p))).ToList();
            var negAngles = interceptPointAngles.Where(x => x < 0).ToList();
            negAngles.Sort();
            var posAngles = interceptPointAngles.Where(x => x > 0).ToList();
            posAngles.Sort();

            var halfSweep = Sweep / 2;
            // Keeps the nearest hit on each side of the midpoint. A side with no hit gets the half
            // sweep, giving the span from -Sweep/2 to +Sweep/2.
            var negEnd = Direction == ArcDirections.Clockwise ? AngleEnd : AngleStart;
            var posEnd = Direction == ArcDirections.Clockwise ? AngleStart : AngleEnd;
            var negAngle = negAngles.Any() ? Math.Max(negAngles.Last(), negEnd) : -halfSweep;
            var posAngle = posAngles.Any() ? Math.Min(posAngles.First(), posEnd) : halfSweep;
            AngleStart = MathUtils.Angles.FixAngle(Direction == ArcDirections.Clockwise ? posAngle : negAngle);
            AngleEnd = MathUtils.Angles.FixAngle(Direction == ArcDirections.Clockwise ? negAngle : posAngle);
            // The arc is mapped back to world space with its trimmed angles.
            Transform(m);
            return;
        }

        public bool Intersect(esgLine TheLine, ref esgPoint IntersectPoint, ref esgPoint IntersectPoint2)
        {
            esgPoint ptIntercept1, ptIntercept2;
            var Center = this.Center;
            var AngleStart = this.AngleStart;
            var Sweep = this.Sweep;

            if (IntersectCandidates(TheLine, out ptIntercept1, out ptIntercept2))
            {
                var d1 = esgMath.Distance(TheLine.Start, ptIntercept1);
                var d2 = esgMath.Distance(TheLine.Start, ptIntercept2);

                // A candidate point counts only if it lies within the arc's sweep and also on the
                // finite line segment.
                if (!(AngleOnSweep(esgMath.Angle(Center, ptIntercept1), AngleStart, Sweep) && TheLine.OnSegment(ref ptIntercept1)))
                    ptIntercept1.Invalidate();
                if (!(AngleOnSweep(esgMath.Angle(Center, ptIntercept2), AngleStart, Sweep) && TheLine.OnSegment(ref ptIntercept2)))
                    ptIntercept2.Invalidate();

                if (!(ptIntercept1.IsValid | ptIntercept2.IsValid))
                    return false;

                // IntersectPoint gets the valid hit closer to the line's Start. IntersectPoint2
                // may hold an invalidated point.
                if (ptIntercept1.IsValid & d1 < d2)
                {
                    IntersectPoint = ptIntercept1;
                    IntersectPoint2 = ptIntercept2;
                }
                else if (ptIntercept2.IsValid)
                {
                    IntersectPoint = ptIntercept2;
                    IntersectPoint2 = ptIntercept1;
                }
                else
                {
                    IntersectPoint = ptIntercept1;
                    IntersectPoint2 = ptIntercept2;
                }
                return true;
            }

            return false;
        }

        public bool IntersectCandidates(esgLine TheLine, out esgPoint ptIntercept1, out esgPoint ptIntercept2)
        {
            ptIntercept1 = default(esgPoint);
            ptIntercept2 = default(esgPoint);
            // Rounding to 13 places makes a nearly vertical line yield an exact zero run, so its
            // slope becomes infinity rather than a huge finite number.
            double m = ((Math.Round(TheLine.End.Y, 13) - Math.Round(TheLine.Start.Y, 13)) / (Math.Round(TheLine.End.X, 13) - Math.Round(TheLine.Start.X, 13)));
            double b = TheLine.Start.Y - m * TheLine.Start.X;
            // Substituting y = mx + b into the circle equation gives the quadratic A x^2 + B x + C
            // = 0.
            double A = (Math.Pow(m, 2d) + 1);
            double B = -2 * Center.X + m * ((b - Center.Y) * 2);
            double C = (Math.Pow(Center.X, 2d) + Math.Pow(b - Center.Y, 2d) - Math.Pow(Radius, 2d));
            double d = Math.Sqrt(Math.Pow(B, 2d) - 4 * A * C);

            // A vertical line cannot be written as y = mx + b, so the quadratic is solved for y at
            // the line's fixed X instead.
            if (double.IsInfinity(m))
            {
                // This means the slope is infinity, and x holds a single value so that y holds two values.
                A = 1;
                B = 2 * Center.Y;
                C = Math.Pow(TheLine.Start.X, 2d) + TheLine.Start.X * (-Center.X * 2) + Math.Pow(-Center.X, 2d) + Math.Pow(-Center.Y, 2d) - Math.Pow(Radius, 2d);
                d = Math.Sqrt(Math.Pow(B, 2) - 4 * A * C);

                ptIntercept1.X = TheLine.Start.X;
                ptIntercept1.Y = -(-B + d) / (2 * A);
                // A NaN root means the discriminant was negative and the vertical line misses the
                // circle.
                if (double.IsNaN(ptIntercept1.Y))
                    return false;

                ptIntercept2.X = TheLine.Start.X;
                ptIntercept2.Y = -(-B - d) / (2 * A);
                return true;
            }
            else if (double.IsNaN(d) || d <= 0)
                return false;
            else
            {
                ptIntercept1.X = (-B - d) / (2 * A);
                ptIntercept1.Y = m * ptIntercept1.X + b;
                ptIntercept2.X = (-B + d) / (2 * A);
                ptIntercept2.Y = m * ptIntercept2.X + b;
                return true;
            }
        }

        private bool AngleOnSweep(double TheAngle, double SweepStart, double SweepDegrees)
        {
            if (Direction == ArcDirections.Clockwise)
            {
                // Handles a CW span that wraps below 0. For example, start 30 with sweep 60
                // accepts 0 to 30 and angles above 330.
                if ((SweepStart - SweepDegrees) < 0)
                    return (TheAngle <= SweepStart && TheAngle >= SweepStart - SweepDegrees) || (TheAngle > Angles.FixAngle(SweepStart - SweepDegrees));
                else
                    return TheAngle <= SweepStart && TheAngle >= SweepStart - SweepDegrees;
            }
            else
            {
                // Handles a CCW span that wraps past 360. For example, start 330 with sweep 60
                // accepts 330 to 390 and angles below 30.
                if ((SweepStart + SweepDegrees) > 360)
                    return (TheAngle >= SweepStart && TheAngle <= SweepStart + SweepDegrees) || (TheAngle < Angles.FixAngle(SweepStart + SweepDegrees));
                else
                    return TheAngle >= SweepStart && TheAngle <= SweepStart + SweepDegrees;
            }
        }
    }
}
