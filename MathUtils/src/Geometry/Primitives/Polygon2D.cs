using SYTAREX.Services.Extensions;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MathUtils.Geometry.Primitives
{
    /// <summary>
    /// A set of 2D points that are joined by line segments: 
    /// {A, B, C} becomes AB, BC, and CA.
    /// The polygon is closed, so the first and last point join back onto each other.
    /// </summary>
    /// <remarks>
    /// See: http://wwwimages.adobe.com/content/dam/Adobe/en/devnet/postscript/pdfs/PLRM.pdf (page 373)
    /// </remarks>
    public class Polygon2D : IClosedCurve2D
    {
        /// <summary>
        /// Initializes a new polygon from an array of points.
        /// </summary>
        /// <param name="points">
        /// An array of points {A, B, C} to be joined by implicit line segments AB, BC, and CA.
        /// </param>
        public Polygon2D(ImmutableArray<VPoint2D> points)
        {
            // Points are not repeated at the end; the closing segment from last to first is
            // implied.
            Points = points;
            // Every vertex gets a false flag, so the composite treats all segments as straight
            // lines.
            Composite = new CompositePolygon2D(points,
                                               points.Select(x => false).ToImmutableArray());
            // The cast relies on the composite producing only line segments for all-false flags.
            Segments = Composite.Segments.Cast<LineSegment2D>().ToImmutableArray();
        }

        public CompositePolygon2D Composite { get; }

        /// <summary>
        /// Gets the vertices defining this polygon. {A, B, C} becomes AB, BC, and CA. 
        /// </summary>
        public ImmutableArray<VPoint2D> Points { get; }

        /// <summary>
        /// Gets the line segments generated from the vertices of this polygon.
        /// </summary>
        public ImmutableArray<LineSegment2D> Segments { get; }

        /// <summary>
        /// Constructs a new polygon from a list of points.
        /// Undefined behavior if the points self-intersect.
        /// </summary>
        /// <param name="points">
        /// The points to become the vertices of the polygon.
        /// {A, B, C} becomes AB, BC, and CA.
        /// </param>
        /// <example>
        /// Creates a triangle with counter-clockwise orientation.
        /// The CCW orientation can be verified using the right-hand-rule:
        /// Rightward vector = {1, 0}
        /// Upward vector = {0, 1}
        /// Outward vector = {0, 0, 1}
        /// <code>
        /// var points = new List<Vector2D> {
        ///     new Vector2D(0, 0),
        ///     new Vector2D(1, 0),
        ///     new Vector2D(1, 1),
        /// };
        /// var p1 = Polygon2D.FromPoints(points);
        /// </code>
        /// Here is the radial normal vector found with the right-hand-rule:
        /// <code>
        ///
        ///      Y
        ///      ↑
        ///      ↑
        ///      *---> out
        ///      {0, 0, 1}
        ///      
        /// B    C
        /// *----*
        /// |   /
        /// |  / 
        /// | /
        /// |/
        /// *---→ X
        /// A
        /// </code>
        /// </example>
        public static Polygon2D FromPoints(params VPoint2D[] points)
        {
            return new Polygon2D(points.ToImmutableArray());
        }

        /// <summary>
        /// Returns a new polygon with an additional point added to the end.
        /// The new point is joined back to the first point, so the 
        /// polygon's perimeter increases.
        /// </summary>
        /// <param name="point">
        /// The new vertex to add to the end.
        /// </param>
        public Polygon2D AddPoint(VPoint2D point)
        {
            return new Polygon2D(Points.Add(point));
        }

        /// <summary>
        /// Returns a new polygon with the point at i removed.
        /// The polygon's perimeter it may decrease.
        /// </summary>
        /// <param name="i">
        /// The point at index i is removed.
        /// </param>
        public Polygon2D RemovePoint(int i)
        {
            return new Polygon2D(Points.RemoveAt(i));
        }

        /// <summary>
        /// Returns a new polygon with a point inserted at index i.
        /// The polygon's perimeter may increase.
        /// </summary>
        /// <param name="i">
        /// The new point is inserted at index i.
        /// </param>
        /// <param name="point">
        /// The point Q to be inserted at i.
        /// </param>
        public Polygon2D InsertPoint(int i, VPoint2D point)
        {
            return new Polygon2D(Points.Insert(i, point));
        }

        public Polygon2D Transform(Transformation2D xform)
        {
            return new Polygon2D(Points.Select(p => p.Transformed(xform)).ToImmutableArray());
        }

        /// <summary>
        /// True if the order of vertices contained within points are arranged in a clockwise
        /// orientation. Uses the right-hand-rule, but where the normal vector alternately points
        /// into or out of the page (Z = {0, 0, 1}).
        /// </summary>
        /// <remarks>
        /// Implementation taken from the following stackoverflow.com answer on 2018-06-15:
        /// https://stackoverflow.com/a/1165943
        /// </remarks>
        /// <example>
        /// The following vertices are arranged with a clockwise orientation.
        /// The CW orientation can be verified using the right-hand-rule:
        /// Rightward vector = {1, 0}
        /// Downward vector = {0, 1} (pointing into the page)
        /// Inward vector = {0, 0, -1}
        /// <code>
        /// Y
        /// ↑
        /// ↑
        /// * --→ out
        ///  {0, 0, -1}
        ///      
        /// *---→ X
        /// A    C
        /// *----*
        ///  \   |
        ///   \  |
        ///    \ |
        ///     \|
        ///      *
        ///      B
        /// </code>
        /// This is a counter-clockwise orientation:
        /// (p2.x - p1.x) * (p2.y + p1.y) = 
        /// (1 - 0) * (1 + 0) = 1
        /// (1 - 1) * (1 + 1) = 0
        /// (0 - 1) * (0 + 1) = -1
        /// Sum = 0
        /// 0 > 0?
        /// False
        /// </example>
        public bool Clockwise => PolygonPointsAreClockwise(Points);

        /// <inheritdoc />
        public double Length => Composite.Length;
        /// <summary>
        /// The parameter domain comes from the composite, not from vertex indices.
        /// </summary>
        public double DomainStart => Composite.DomainStart;
        public double DomainEnd => Composite.DomainEnd;
        public bool HasContinuousDerivative => false;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => Composite.NonContinuousDerivativePoints;
        public IEnumerable<ICurve2D> CurveSegments => Segments;
        public bool IsFinite => true;

        /// <inheritdoc />
        public BoundingBox2D BoundingBox => new BoundingBox2D(Points);

        /// <inheritdoc />
        public IEnumerable<VPoint2D> Vertices => Points;

        /// <param name="point">
        /// The point to check.
        /// </param>
        public bool ContainsPoint(VPoint2D point)
        {
            return IsPointInPolygon(Points, point.X, point.Y);
        }

        public VPoint2D PointAt(double u) => Composite.PointAt(u);

        public VPoint2D PointAtLength(double distanceFromStart) => Composite.PointAtLength(distanceFromStart);

        public VVector2D TangentAt(double u) => Composite.TangentAt(u);

        public VVector2D TangentAtLength(double distanceFromStart) => Composite.TangentAtLength(distanceFromStart);

        public double? uAtPoint(VPoint2D p, double tolerance = 1.0E-05) => Composite.uAtPoint(p, tolerance);

        public double? DistanceFromStart(VPoint2D p, double tolerance = 1.0E-05) => Composite.DistanceFromStart(p, tolerance);

        public VPoint2D ClosestPointTo(VPoint2D p) => Composite.ClosestPointTo(p);

        /// <summary>
        /// Uses uAtPoint rather than a nearest-point search, so p is expected to lie on the
        /// outline.
        /// </summary>
        public double uAtClosestPointTo(VPoint2D p) => Composite.uAtPoint(p);

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1.0E-05) => Composite.IsPointOnCurve(p, tolerance);

        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transform(xform);

        public VVector2D OutwardNormalAt(VPoint2D point) => Composite.OutwardNormalAt(point);

        public double uAtPoint(VPoint2D p) => Composite.uAtPoint(p);

        public double DistanceFromStart(VPoint2D p) => Composite.DistanceFromStart(p);

        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // One slot is reserved because Repeat(1) appends one more point to close the outline.
            return ApproximatePolygon(approximationDistance, maxPoints - 1).Repeat(1);
        }

        public IEnumerable<VPoint2D> ApproximatePolygon(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // The approximation distance is ignored; the output is only the vertices, truncated
            // when needed.
            if (Points.Length <= maxPoints)
            {
                return Points;
            }
            else
            {
                // Keeps maxPoints - 1 vertices and appends the first vertex, giving maxPoints
                // points in total.
                return Points.Take(maxPoints - 1).Append(Points[0]);
            }
        }

        public static bool PolygonPointsAreClockwise(IEnumerable<VPoint2D> points)
        {
            // Shoelace-style sum over edges, including the wrap-around edge. Example:
            // (0,0),(0,1),(1,0) sums to 1+1-2=0... a positive total means clockwise in a Y-up
            // frame.
            return points.ConsecutivePairs(true)
                         .Sum(v => (v.Item2.X - v.Item1.X) * (v.Item2.Y + v.Item1.Y)) > 0;
        }

        /// <summary>
        /// Even-odd ray casting toward negative X: each edge crossed left of the point flips the
        /// result.
        /// </summary>
        public static bool IsPointInPolygon(IList<VPoint2D> Points, double x, double y)
        {
            bool inside = false;
            // compute previous's index. "j" is left behind "i" by one index, properly wrapping around.
            int j = Points.Count - 1;
            for (int i = 0; i < Points.Count; i++)
            {
                // The half-open test (one end strictly below, the other at or above) counts a
                // vertex lying exactly on the ray only once.
                if (Points[i].Y < y && Points[j].Y >= y ||
                    Points[j].Y < y && Points[i].Y >= y)
                {
                    // The intersection X of the edge at height y; the denominator is nonzero
                    // because the test above guarantees the two Y values differ.
                    if (Points[i].X + (y - Points[i].Y) / (Points[j].Y - Points[i].Y) * (Points[j].X - Points[i].X) < x)
                    {
                        inside = !inside;
                    }
                }
                j = i; // left behind i by one index, for next loop's previous's index. 
            }
            return inside;
        }
    }
}
