/*
 * Represents an unbounded straight line through two points, stored as a VRay2D from Point1 toward
 * Point2. Both the parameter u and the distance from start are signed distances along
 * Ray.Direction measured from Point1, negative behind it. The projection in ClosestPointTo, which
 * uAtPoint and IsPointOnCurve build on, is exact only when Ray.Direction has unit length.
 */
using System.Collections.Generic;
using System.Linq;

namespace MathUtils.Geometry.Primitives
{
    public class InfiniteLine2D : IOpenCurve2D
    {
        public VPoint2D Point1 { get; }
        public VPoint2D Point2 { get; }
        public VRay2D Ray { get; }

        public InfiniteLine2D(VPoint2D Point1, VPoint2D Point2)
        {
            this.Point1 = Point1; this.Point2 = Point2;
            // If the two points coincide, the direction Point2 − Point1 is the zero vector.
            this.Ray = new VRay2D(Point1, Point2 - Point1);
        }

        public InfiniteLine2D(VPoint2D Point1, VVector2D v) : this(Point1, Point1 + v) { }
        public InfiniteLine2D(double x1, double y1, double x2, double y2)
            : this(new VPoint2D(x1, y1), new VPoint2D(x2, y2))
        {

        }
        /// <summary>
        /// The second point lies at distance 1 along the ray.
        /// </summary>
        public InfiniteLine2D(VRay2D ray) : this(ray.Point, ray.PointAtDistance(1)) { }

        public static InfiniteLine2D Horizontal(double y)
        {
            // Example: Horizontal(3) is the line through (0,3) and (1,3).
            return new InfiniteLine2D(0, y, 1, y);
        }
        public static InfiniteLine2D Vertical(double x)
        {
            return new InfiniteLine2D(x, 0, x, 1);
        }

        public InfiniteLine2D Transformed(Transformation2D xform) => new InfiniteLine2D(Point1.Transformed(xform), Point2.Transformed(xform));

        public VPoint2D StartPoint => Ray.EndPoint;
        public VVector2D StartTangent => Ray.Direction;
        public VVector2D EndTangent => Ray.Direction;
        public VPoint2D EndPoint => Ray.Reversed().EndPoint;
        public double Length => double.PositiveInfinity;
        public double DomainStart => double.NegativeInfinity;
        public double DomainEnd => double.PositiveInfinity;
        public bool HasContinuousDerivative => true;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => Enumerable.Empty<VPoint2D>();
        public bool IsFinite => false;
        /// <summary>
        /// The box is built only from StartPoint and EndPoint, whatever values the ray returns for
        /// them.
        /// </summary>
        public BoundingBox2D BoundingBox => new BoundingBox2D(new[] { StartPoint, EndPoint });

        public VPoint2D PointAt(double u) => Ray.PointAtDistance(u);
        public VPoint2D PointAtLength(double distanceFromStart) => Ray.PointAtDistance(distanceFromStart);


        public VVector2D TangentAt(double u) => Ray.Direction;
        public VVector2D TangentAtLength(double distanceFromStart) => Ray.Direction;

        /// Gets the parameter value at the specified point.
        /// If the Point is not on the curve, may return null or 
        /// a value which would be inconsistent with PointAt, TangentAt etc. Try IsPointOnCurve.

        public double? uAtPoint(VPoint2D p, double tolerance = 0.00001)
        {
            // Note: we cannot use distance from closest point here because that may yield false results
            // when p is outside of the domain even if it is very close to an endpoint
            if (ClosestPointTo(p).Distance(p) >= tolerance)
                return default(double?);

            // The sign comes from the dot product. Example: with Point1 at (0,0), Point2 at (1,0)
            // and p at (−3,0), the dot product is negative and the result is −3.
            var v = p - Point1;
            if (v.Dot(Ray.Direction) < 0)
                return -p.Distance(Point1);

            return p.Distance(Point1);

        }

        public double? DistanceFromStart(VPoint2D p, double tolerance = 0.00001) => uAtPoint(p, tolerance);

        public VPoint2D ClosestPointTo(VPoint2D p)
        {
            var v = p - Point1;

            // Projects p − Point1 onto the direction and steps that far from Point1.
            return Point1 + v.Dot(Ray.Direction) * Ray.Direction;
        }

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 0.00001)
        {
            return uAtPoint(p, tolerance).HasValue;
        }

        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        /// <summary>
        /// A tolerance of double.MaxValue keeps uAtPoint from returning null for finite distances,
        /// so .Value succeeds.
        /// </summary>
        public double uAtPoint(VPoint2D p) => uAtPoint(p, double.MaxValue).Value;
        public double DistanceFromStart(VPoint2D p) => DistanceFromStart(p, double.MaxValue).Value;

        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // Stands in for the whole line with two points 1e100 either side of the ray's origin;
            // approximationDistance and maxPoints are not used.
            return new[] { Ray.PointAtDistance(-1e+100), Ray.PointAtDistance(1e+100) };
        }
    }
}
