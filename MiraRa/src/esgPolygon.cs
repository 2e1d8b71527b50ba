/*
 * Represents a closed polygon graphic on top of the polyline base class, with the first point
 * repeated as the last stored point. It draws and fills the shape, builds hit-test regions, and
 * lets handle edits move both copies of the first point together. It also answers
 * point-in-polygon, outline-distance and nearest-segment queries, and tests convexity. It clips
 * one convex polygon against another, joins two polylines into a polygon, and converts to and from
 * Polygon2D, including outward offsetting. Several members rely on that closing duplicate being
 * present in the shared Points list, for example EndPoint, HandleCount, AppendPoint and
 * GetPolygon2D.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using devDept.Geometry;
using MiraRa.Utilities;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Algorithms;
using MathUtils.Geometry.Primitives;
using NDTLib;
using VPoint2D = MathUtils.VPoint2D;
using static MiraRa.MiraRaExtensions3D;

namespace MiraRa
{
    public class esgPolygon : esgPolyline, IGeometryFill
    {
        public esgPolygon()
        { }

        public esgPolygon(esgPoint StartPoint)
            : base(StartPoint)
        { }

        public esgPolygon(esgLine StartLine)
            : base(StartLine)
        { }

        public esgPolygon(params esgPoint[] ThePoints)
            : base(ThePoints)
        { }

        public esgPolygon(double X, double Y)
            : base(X, Y)
        { }

        public esgPolygon(Color Color, float Weight, esgPoint[] ThePoints)
            : base(Color, Weight, ThePoints)
        { }

        public esgPolygon(esgPolyline Polyline)
        {
            // State comes from the polyline through the inherited Copy; no ClosePolygon call is
            // made here, so the points stay as the polyline had them.
            Copy(Polyline);
        }

        public esgPolygon(MaterialInfo Material)
        {
            // Only material data is set here; the polygon starts with no points.
            _MaterialName = Material.MaterialName;
            _VelocityLong = Material.VelocityLong;
            _VelocityShear = Material.VelocityShear;
            Density = Material.Density;
        }

        public esgPolygon(Polygon2D polygon)
        {
            // Polygon2D holds only distinct vertices (GetPolygon2D drops the closing point), so
            // ClosePolygon restores the repeated first point this class expects.
            Points.AddRange(polygon.Points.Select(p => p.ToEsgPoint()));

            ClosePolygon();
        }

        public esgPolygon(Polygon2D polygon, NDTMaterial material)
        {
            Points.AddRange(polygon.Points.Select(p => p.ToEsgPoint()));

            ClosePolygon();

            // The material is applied after the geometry is complete.
            SetTrueMaterial(material);
        }

        public override esgGraphic Clone()
        {
            var poly = new esgPolygon();

            // Copy fills the new, empty instance from this one, so the clone does not share the
            // Points list object.
            poly.Copy(this);

            return poly;
        }

        public override Brush FillStyle
        {
            get { return _fillStyle; }
            set
            {
                _fillStyle = value;

                // Invalidate makes the new fill appear on the next redraw.
                Invalidate();
            }
        }

        public override string GeometryTypeName => "Polygon";
        public override Bitmap GeometryGlyph => Properties.Resources.GeometryPolygon;

        public esgPoint EndPoint
        {
            // Because the last stored point repeats the first, the last distinct vertex sits at
            // Count - 2; for A,B,C,A this is C.
            get { return Points[Points.Count - 2]; }
            set { Points[Points.Count - 2] = value; }
        }
        
        public override esgPoint FirstPoint
        {
            get { return Points[0]; }
            set
            {
                // Both ends are written so the closing duplicate keeps matching the first point.
                Points[0] = value;
                Points[Points.Count - 1] = value;
            }
        }

        [Category("Geometry")]
        public esgPoint LastPoint
        {
            get { return Points[LastIndex]; }
            set { Points[LastIndex] = value; }
        }

        private int LastIndex
        {
            // Returns the index of the last distinct vertex: Count - 2 when the first and last
            // points are equal, otherwise Count - 1. For A,B,C,A this gives 2, for an open A,B,C
            // it gives 2, and an empty list gives -1.
            get
            {
                if (Points.Count < 2) return Points.Count - 1;

                if (Points[0] == Points[Points.Count - 1])
                    return Points.Count - 2;

                return Points.Count - 1;
            }
        }

        public esgLine SecondLastSegment
        {
            // With more than two segments this is segment NumSegments - 2 (segment 1 of a closed
            // triangle); otherwise it falls back to the first segment.
            get { return NumSegments > 2 ? Segment(NumSegments - 2) : FirstSegment(); }
        }

        #region Drawing, Area

        public override esgPolyline Polyline()
        {
            // Returns this same object, so edits to the result change the polygon itself.
            return this;
        }

        public override string Readout(IFormatReadout Formatter)
        {
            return "";
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // Points are mapped into view coordinates; the closing duplicate makes DrawLines trace
            // the full outline.
            PointF[] points = Surface.TransWorldToView((IList<esgPoint>)Points);

            if (points.Length > 1)
            {
                // The highlight pen is drawn first so the fill and outline paint over it.
                if (_Hilighted)
                    dc.DrawLines(HilightPen, points);

                if (FillStyle != null)
                    dc.FillPolygon(GetDrawFillStyle(Surface), points);

                dc.DrawLines(GetDrawLineStyle(Surface), points);
            }
        }

        #endregion

        #region Handles, Construction, Movement

        public override int HandleCount
        {
            // One handle per distinct vertex, since the closing point is not counted; handles are
            // numbered from 1.
            get { return Points.Count - 1; }
        }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point,
            int handleNumber)
        {
            // Handle numbers are 1-based, so handle 1 is index 0, and it also moves the closing
            // duplicate so the outline stays closed.
            Points[handleNumber - 1] = point;

            if (handleNumber == 1)
                Points[Points.Count - 1] = point;

            Invalidate();
        }

        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // The area path is in view coordinates, matching what Draw paints.
            AreaPath = ConstructAreaPath(Surface);
            // Without a fill, only the outline is hit-testable, so the path is widened by AreaPen;
            // if Widen throws, the exception is swallowed and the unwidened path is used.
            if (FillStyle == null)
            {
                try
                {
                    AreaPath.Widen(AreaPen);
                }
                catch
                { }
            }
            // The Region built from the path is what hit tests use.
            AreaRegion = new Region(AreaPath);
        }

        internal GraphicsPath ConstructAreaPath(RenderSurface Surface)
        {
            // This also replaces the AreaPath field, so calling it directly changes the cached
            // path.
            AreaPath = new GraphicsPath();

            AreaPath.StartFigure();
            // Each consecutive pair of stored points becomes a line; CloseFigure then joins the
            // end back to the start.
            for (int i = 0; i < Points.Count - 1; i++)
                AreaPath.AddLine(Surface.TransWorldToView(Points[i]),
                    Surface.TransWorldToView(Points[i + 1]));
            AreaPath.CloseFigure();
            return AreaPath;
        }

        public override void AppendPoint()
        {
            // The center of LastSegment is inserted before the final point, so the closing
            // duplicate stays last.
            Points.Insert(Points.Count - 1, LastSegment().Center);
        }

        public override void TruncatePoint()
        {
            // Count must stay at least 3. The removed entry is the last distinct vertex, and the
            // closing duplicate is kept.
            if (Points.Count > 3)
            {
                Points.RemoveAt(Points.Count - 2);
            }
        }
        #endregion

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // Subclasses of esgPolygon also pass this type check.
            if (!(Compare is esgPolygon))
                return false;

            esgPolygon test_polyline = Compare as esgPolygon;

            if (test_polyline.Points.Count != Points.Count)
                return false;

            // Points must match in the same order from the same start point, using esgPoint's !=
            // operator. The same shape listed from another start point or in reverse order is not
            // a duplicate.
            for(var i = 0; i < Points.Count; i++)
            {
                if (Points[i] != test_polyline.Points[i])
                    return false;
            }

            return true;
        }

        #region Enclosures

        public bool Contains(esgPoint point)
        {
            // Counts edges that cross the vertical line through the point above it; an odd count
            // means inside.
            int count = 0;

            for (int i = 1; i < Points.Count; i++)
                if (DoesIntersect(point, Points[i], Points[i - 1]))
                    count++;

            // When the stored list is closed, this wrap edge has zero length, so the x straddle
            // test fails and it adds nothing.
            if (DoesIntersect(point, Points[Points.Count - 1], Points[0]))
                count++; //needed because Geometry polyline is not a polygon (wrap around needed)

            return count % 2 != 0;
        }

        public bool Contains(esgPolyline Polyline)
        {
            // Every vertex must be inside; an empty polyline yields true.
            foreach (esgPoint point in Polyline.Points)
                if (!Contains(point))
                    return false;

            return true;
        }

        public bool Touches(esgPolyline Polyline)
        {
            // Only vertices are tested, so a polyline whose edges cross the polygon while all its
            // points lie outside gives false.
            foreach (esgPoint point in Polyline.Points)
                if (Contains(point))
                    return true;

            return false;
        }

        public bool Intersects(esgPolyline Polyline)
        {
            // Uses the same vertex-only test as Touches.
            foreach (esgPoint point in Polyline.Points)
                if (Contains(point))
                    return true;

            return false;
        }

        private bool DoesIntersect(esgPoint point, esgPoint point1, esgPoint point2)
        {
            double testx = point2.X;
            double testy = point2.Y;
            double prevx = point1.X;
            double prevy = point1.Y;

            // The half-open x test (one end strictly left, the other at or right) counts a vertex
            // at exactly point.X once across its two edges. The edge's interpolated y at point.X
            // must then lie above the point; for edge (0,0)-(2,2) and point (1,0.5), y is 1 > 0.5,
            // so it counts.
            return (((testx < point.X) && (prevx >= point.X)) ||
                    ((testx >= point.X) && (prevx < point.X))) &&
                    (((testy - prevy) / (testx - prevx)) * (point.X - prevx) + prevy > point.Y);

        }
        #endregion

        #region Storage

        public override void XMLNodeSave(XmlElement Node)
        {
            // No polygon-specific data is stored beyond what the base saves.
            base.XMLNodeSave(Node);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
        }

        public override XmlElement SVGElement(XmlDocument doc)
        {
            // An SVG polygon element is closed by the viewer, so the points are written as they
            // are.
            XmlElement node = doc.CreateElement("polygon");
            SVGNodeSave(node);
            return node;
        }

        public override void SVGNodeSave(XmlElement node)
        {
            // The points attribute is added before the base class writes its own attributes.
            node.AddAttribute("points", PointsStringSVG);
            base.SVGNodeSave(node);
        }

        public override void SVGNodeLoad(XmlElement node)
        {
        }

        #endregion

        #region Transformations


        public void Reverse()
        {
            // The new list is created with the PointsChanged handler so change notifications keep
            // working after the swap. Reversing A,B,C,A gives A,C,B,A, so the closing duplicate is
            // kept at both ends.
            esgPointList newpoints = new esgPointList(PointsChanged);

            for (int i = Points.Count; i > 0; i--)
                newpoints.Add(Points[i - 1]);

            Points = newpoints;
        }

        public override void Transform(Matrix2 m)
        {
            // A snapshot is taken because Points is cleared next; each point is transformed by its
            // own Transform call and then re-added through AddPoint.
            List<esgPoint> new_points = new List<esgPoint>(Points);

            Points.Clear();

            foreach(esgPoint p in new_points)
            {
                p.Transform(m);
                
                AddPoint(p);
            }
        }
        #endregion

        #region Area

        public override bool HasArea()
        {
            // Fewer than three points cannot enclose area.
            if (Points.Count < 3)
                return false;

            // Any consecutive triple that is not colinear within 0.001 proves area. For
            // (0,0),(1,0),(2,0),(0,0), both triples are colinear, so the result is false.
            for (int i = 0; i < Points.Count - 2; i++)
            {
                if (!esgPoint.ArePointsColinear(Points[i], Points[i + 1], Points[i + 2], 0.001))
                    return true;
            }

            return false;
        }

        #endregion

        #region New Functions

        public override bool ContainsPoint(esgPoint p)
        {
            // Uses the even-odd horizontal-ray test below rather than Contains.
            return IsPointInPolygon(p.X, p.Y);
        }

        public bool IsPointInPolygon(double x, double y)
        {
            bool inside = false;

            // j trails i and starts at the last point, so the first edge tested is last-to-first;
            // for a closed list that edge is flat and fails the y test.
            int j = Points.Count - 1;

            for (int i = 0; i < Points.Count; i++)
            {
                // The half-open y straddle guarantees the two Y values differ, so the division
                // below is never by zero.
                if ((Points[i].Y < y && Points[j].Y >= y) || (Points[j].Y < y && Points[i].Y >= y))
                {
                    // If the edge crosses height y left of x, a leftward ray crosses it. For the
                    // square (0,0)-(2,2) and point (1,1), only the left edge at x 0 toggles, so
                    // the point is inside.
                    if (Points[i].X + ((y - Points[i].Y) / (Points[j].Y - Points[i].Y) * (Points[j].X - Points[i].X)) < x)
                    {
                        inside = !inside;
                    }
                }
                j = i;
            }

            return inside;
        }


        public bool IsPointOnPolygonOutline(esgPoint p, double distanceFromPolygonOutline = 0.1)
        {
            for (int i = 0; i < NumSegments; i++)
            {
                // The test treats the segment as running from (0,0) to (1,0) in this inverse
                // frame, and compares the offsets directly against distanceFromPolygonOutline.
                Matrix2 m = Segment(i).GetMyTransMatrix(false).CloneInverse();

                esgPoint transPoint = p.CloneAndTransform(m);

                if (transPoint.X >= 0 && transPoint.X <= 1)
                {
                    if (Math.Abs(transPoint.Y) <= distanceFromPolygonOutline)
                        return true;
                }
                else // We get here if the intersection falls outside of the range defined by the line, and then we check corners
                {
                    // Near an end of the segment, the point counts as on the outline when it lies
                    // close to either mapped endpoint.
                    if (esgMath.Distance(new esgPoint(0, 0, PointTypes.Vertex), transPoint) <= distanceFromPolygonOutline)
                        return true;

                    if (esgMath.Distance(new esgPoint(1, 0, PointTypes.Vertex), transPoint) <= distanceFromPolygonOutline)
                        return true;
                }
            }
            return false;
        }

        public int ClosestSegmentToPoint(esgPoint p)
        {
            return ClosestSegmentToPoint(p, out esgPoint junk);
        }

        public int ClosestSegmentToPoint(esgPoint p, out esgPoint perpedicularIntersectionPoint)
        {
            // If no segment qualifies, the result is -1 and the out point is EmptyPoint.
            perpedicularIntersectionPoint = esgPoint.EmptyPoint;
            int distIndex = -1;
            double dist2 = double.MaxValue;

            for (int i = 0; i < NumSegments; i++)
            {
                esgLine segment = Segment(i);
                esgPoint intp = esgPoint.EmptyPoint;

                double dist = 0;
                // Only segments for which esgMath.DistancePointLine returns a positive value are
                // candidates; dist and intp are filled by reference.
                if (esgMath.DistancePointLine(p, segment.Start, segment.End, ref dist, ref intp) > 0)
                {
                    // Strict less-than means ties keep the lower segment index.
                    if (dist < dist2)
                    {
                        perpedicularIntersectionPoint = intp;
                        dist2 = dist;
                        distIndex = i;
                    }
                }
            }

            return distIndex;
        }

        public bool StraddlePolygon(esgLine line)
        {
            // The line is extended both ways, so hits outside its own span are found too.
            IntersectAll(new InfiniteLine(line, LineExtensions.Both), out List<esgPoint> intersections, out List<int> _);

            // With fewer than two hits, false is returned and the line is left unchanged.
            if (intersections.Count < 2)
                return false;

            // The inverse of the line's matrix maps hits into the line's frame, where X orders
            // them along the line.
            Matrix2 m = line.GetMyTransMatrix(true);
            m.Invert();

            var tmpPoints = m.CloneAndTransform(intersections);

            // Indices are sorted instead of points so tmpPoints and intersections stay aligned.
            List<int> sortIndex = Enumerable.Range(0, tmpPoints.Count).ToList();

            sortIndex.Sort(((i1, i2) => tmpPoints[i1].X.CompareTo(tmpPoints[i2].X)));

            int startIndex = -1;

            // startIndex ends as the last sorted hit with X <= 0, the nearest hit at or behind the
            // line's start.
            for (int i = 0; i < tmpPoints.Count; i++)
            {
                if (tmpPoints[sortIndex[i]].X <= 0)
                    startIndex = i;
            }

            // The clamps keep startIndex + 1 valid. For X values -3,-1,2,5 the pair is -1 and 2;
            // if every X is positive it is the first two hits, and if every X is <= 0 it is the
            // last two.
            if (startIndex < 0)
                startIndex = 0;

            if (startIndex > tmpPoints.Count - 2)
                startIndex = tmpPoints.Count - 2;

            // The passed line object itself is changed to span the chosen pair of hits.
            line.Start = intersections[sortIndex[startIndex]];
            line.End = intersections[sortIndex[startIndex + 1]];

            return true;
        }

        public override GraphicsPath GetGraphicsPath()
        {
            GraphicsPath path = new GraphicsPath();
            // Uses world coordinates, unlike ConstructAreaPath; AddPolygon closes the figure
            // itself.
            PointF[] points = Points.Select(x => new PointF((float)x.X, (float)x.Y)).ToArray();
            path.AddPolygon(points);
            return path;
        }

        public bool IsConvex()
        {
            return IsConvex(out bool junk);
        }

        public bool IsConvex(out bool isClockwise)
        {
            isClockwise = true;

            // The validated copy always ends with the first point; removing it leaves one entry
            // per distinct vertex.
            List<esgPoint> localPoints = GetValidPolygonPoints(this, "this");

            localPoints.RemoveAt(localPoints.Count - 1);

            LineSides? sides = null;

            // For each wrapped triple, the side of the third vertex relative to the edge through
            // the first two must be the same every time.
            for (int i = 0; i < localPoints.Count; i++)
            {
                esgLine test_line = new esgLine(localPoints[i], localPoints[(i + 1) % localPoints.Count], GeometryCategories.None);
                esgPoint test_point = localPoints[(i + 2) % localPoints.Count];
                esgLine angle_test_line = new esgLine(localPoints[(i + 1) % localPoints.Count], localPoints[(i + 2) % localPoints.Count], GeometryCategories.None);

                // avoid points on the line
                if (test_line.RelativeAngle(angle_test_line) == 180)
                    continue;

                var test_sides = test_line.PointOnSide(test_point);

                if (sides == null)
                    sides = test_sides;
                else
                {
                    if (test_sides != sides)
                        return false;
                }
            }

            // In this code, a consistent Left side is reported as clockwise.
            isClockwise = sides.Value == LineSides.Left;

            return true;
        }

        private static List<esgPoint> GetValidPolygonPoints(esgPolygon p, string paramName = "this")
        {
            // Validation order: null, then empty, then append the first point if not Closed, and
            // finally require at least three stored points.
            if (p == null)
                throw new System.ArgumentNullException(paramName);

            var localPoints = p.Points.ToList();

            if (localPoints.Count == 0)
                throw new System.ArgumentException(paramName + " Points == 0");

            if (!p.Closed)
                localPoints.Add(localPoints[0]);

            if (p.Points.Count < 3)
                throw new System.ArgumentException(paramName + " Points.Count < 3");

            return localPoints;
        }



        public static esgPolygon ConvexIntersection(esgPolygon a, esgPolygon b)
        {
            // Uses edge-by-edge clipping: each edge of a cuts down b, and the result becomes the
            // input for the next edge.
            List<esgPoint> localPoints1 = GetValidPolygonPoints(a, nameof(a));
            List<esgPoint> localPoints2 = GetValidPolygonPoints(b, nameof(b));

            esgPolygon local_a = new esgPolygon(localPoints1.ToArray());
            esgPolygon local_b = new esgPolygon(localPoints2.ToArray());

            if (!local_a.IsConvex(out bool a_clockwise))
                throw new System.ArgumentException("a not convex");

            if (!local_b.IsConvex(out var b_clockwise))
                throw new System.ArgumentException("b not convex");

            // Only a is reoriented, so the side test against its edges always discards the same
            // side.
            if (!a_clockwise)
                local_a = new esgPolygon(localPoints1.AsEnumerable().Reverse().ToArray());

            foreach (esgLine seg in local_a.Segments.Cast<esgLine>())
            {
                esgPolygon test = new esgPolygon();

                foreach (esgLine bline in local_b.Segments.Cast<esgLine>())
                {
                    seg.Intersect(bline, out esgPoint cutPoint, false);

                    // Points to the right of seg are clipped away; everything else is kept.
                    bool start_in = seg.PointOnSide(bline.Start) == LineSides.Right;
                    bool end_in = seg.PointOnSide(bline.End) == LineSides.Right;

                    // Each b edge emits its start when that start is kept, and adds the crossing
                    // point when the edge changes side.
                    if (!start_in && end_in)
                    {
                        test.AddPoint(bline.Start);
                        test.AddPoint(cutPoint);
                    }
                    else if (start_in && !end_in)
                    {
                        test.AddPoint(cutPoint);
                    }
                    else if (!start_in && !end_in)
                    {
                        test.AddPoint(bline.Start);
                    }
                }

                // The clipped result becomes the input for the next edge of a; an empty result
                // stops early and is returned as it is.
                local_b = test;

                if (local_b.Points.Count == 0)
                    break;
                else
                    local_b.ClosePolygon();
            }

            return local_b;
        }

        public esgPolygon ConvexIntersection(esgPolygon poly)
        {
            return ConvexIntersection(this, poly);
        }

        public static esgPolygon ConstructFromPolylines(esgPolyline a, esgPolyline b)
        {
            // The four endpoint gaps decide which ends join. For example, if a.Start is nearest
            // b.Start, b is reversed so that it ends at b.Start and then runs on into a.
            var size1 = a.Start.Distance(b.Start);
            var size2 = a.Start.Distance(b.LastPoint);
            var size3 = a.LastPoint.Distance(b.Start);
            var size4 = a.LastPoint.Distance(b.LastPoint);

            double min_dist = new[] {size1, size2, size3, size4}.Min();

            System.Func<IEnumerable<esgPoint>, esgPolygon> create_polygon = points =>
            {
                // Distinct drops every repeated point, not only the one at the join, before the
                // polygon is closed.
                esgPolygon poly = new esgPolygon(points.Distinct().ToArray());
                poly.ClosePolygon();
                return poly;
            };

            System.Func<IEnumerable<esgPoint>, IEnumerable<esgPoint>> check_reverse = points =>
            {
                return points.Reverse();
            };

            if (size1 == min_dist)
            {
                return create_polygon(check_reverse(b.Points).Concat(a.Points));
            }
            else if (size2 == min_dist)
            {
                return create_polygon(b.Points.Concat(a.Points));
            }
            else if (size3 == min_dist)
            {
                return create_polygon(a.Points.Concat(b.Points));
            }
            else if (size4 == min_dist)
            {
                return create_polygon(a.Points.Concat(check_reverse(b.Points)));
            }
            else
            {
                throw new System.ApplicationException("Shouldn't happen");
            }
        }

        public bool IsClockwise()
        {
            // Sums (x2 - x1)(y2 + y1) over consecutive point pairs. For the square
            // (0,0),(0,1),(1,1),(1,0) only the top edge adds 2, so the sum is positive and the
            // square is clockwise in y-up coordinates.
            return Points.Pairs(true)
                .Sum(v => (v.Item2.X - v.Item1.X) * (v.Item2.Y + v.Item1.Y)) > 0;
        }

        #endregion 


        #region New Stuff 3-2021

        public esgCompositPolygon ToCompositePolygon()
        {

            esgCompositPolygon p = new esgCompositPolygon();

            // Only the points are transferred; style and material are not.
            p.Points.AddRange(Points);

            return p;
        }


        #endregion

        #region New Stuff 1-2021

        #region Convert to Polygon2D

        public Polygon2D GetPolygon2D()
        {
            // The last stored point is dropped as the closing duplicate; A,B,C,A becomes A,B,C.
            var points = Points.Take(Points.Count - 1).Select(p => p.ToVPoint2D()).ToImmutableArray();
            
            return new Polygon2D(points);
        }

        public override ICurve2D GetCurve2D() => GetPolygon2D();

        #endregion

        #region Expand Polygon

        // add a distance to all sides of the polygon (away from its center)
        public esgPolygon ExpandPolygon(double amount)
        {
            // The offset result is passed through the Polygon2D constructor, which closes it
            // again, and then this polygon's graphic properties are copied onto it.
            esgPolygon e = new esgPolygon(ExpandPoly.OffsetPolygon(GetPolygon2D(), amount));

            e.CopyEsgGraphicClassProperties(this);

            return e;
        }

        #endregion

        #endregion
    }
}
