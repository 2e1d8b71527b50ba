/*
 * Represents a finite straight segment parameterized by distance from StartPoint, so its domain is
 * 0..Length and u equals arc length. The constructor caches Length, the unit Tangent and the left
 * normal. Every point query projects onto the tangent and clamps the result to the segment's ends.
 */
using System.Collections.Generic;
using System.Linq;

namespace MathUtils.Geometry.Primitives
{
    public class LineSegment2D : IOpenCurve2D, IPiecewiseLinear
    {
        public VPoint2D StartPoint { get; }
        public VPoint2D EndPoint { get; }

        public VVector2D NormalLeftVec { get; }
        public VVector2D Tangent { get; }

        public double Length { get; }

        

        public double DomainStart => 0;
        public double DomainEnd => Length;

        public VVector2D StartTangent => Tangent;
        public VVector2D EndTangent => Tangent;

        public bool HasContinuousDerivative => true;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => new[] { StartPoint, EndPoint };

        public LineSegment2D(VPoint2D Start, VPoint2D End)
        {
            StartPoint = Start;
            EndPoint = End;
            Length = Start.Distance(End);
            Tangent = new VVector2D(End.X - Start.X, End.Y - Start.Y).Normalized();
            // NormalLeftVec is the tangent rotated by Rotate90, and NormalRightVec is its reverse.
            NormalLeftVec = Tangent.Transformed(Transformation2D.Rotate90);
        }
        public LineSegment2D(double x1, double y1, double x2, double y2)
            : this(new VPoint2D(x1, y1), new VPoint2D(x2, y2))
        {

        }

        public LineSegment2D Transformed(Transformation2D xform)
        {
            return new LineSegment2D(StartPoint.Transformed(xform), EndPoint.Transformed(xform));
        }

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 0.00001)
        {
            return ClosestPointTo(p).Distance(p) <= tolerance;
        }

        //Trying a couple of different ways to name things here.
        public VVector2D NormalRightVec => NormalLeftVec.Reversed();
        public VPoint2D CenterPoint => PointAtLength(Length / 2.0);
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox
            => new BoundingBox2D(new VPoint2D[] { StartPoint, EndPoint });

        public IEnumerable<VPoint2D> Vertices => new VPoint2D[] { StartPoint, EndPoint };
        public VPoint2D PointAt(double u) => PointAtLength(u);

        /// <summary>
        /// No clamping is done here, so distances outside 0..Length extrapolate along the segment's
        /// line.
        /// </summary>
        public VPoint2D PointAtLength(double distanceFromStart)
            => StartPoint + Tangent * distanceFromStart;

        public VVector2D TangentAt(double u) => Tangent;

        public VVector2D TangentAtLength(double distanceFromStart) => Tangent;

        /// <summary>
        /// Signed projection of p onto the tangent: negative before StartPoint and greater than
        /// Length past EndPoint.
        /// </summary>
        double dstAtPoint(VPoint2D p) => (p - StartPoint).Dot(Tangent);

        public double? uAtPoint(VPoint2D p, double tolerance = 0.00001)
            => DistanceFromStart(p, tolerance);

        /// <summary>
        /// Example: for the segment (0,0)–(10,0), p at (4,0.5) with tolerance 1 returns 4, while p
        /// at (12,0) clamps to (10,0), lies 2 away and returns null.
        /// </summary>
        public double? DistanceFromStart(VPoint2D p, double tolerance = 0.00001)
        {
            var pClosest = ClosestPointTo(p);
            if (pClosest.Distance(p) >= tolerance)
                return default(double?);

            return pClosest.Distance(StartPoint);
        }

        public VPoint2D ClosestPointTo(VPoint2D p)
        {
            // Clamping keeps the closest point on the segment instead of on its infinite
            // extension.
            var d = dstAtPoint(p);
            if (d < 0) d = 0;
            if (d > Length) d = Length;
            return PointAtLength(d);
        }

        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        public InfiniteLine2D ToInfiniteLine() => new InfiniteLine2D(StartPoint, EndPoint);

        public VRay2D ToRay() => new VRay2D(StartPoint, EndPoint);

        public double uAtPoint(VPoint2D p) => uAtPoint(p, double.MaxValue).Value;
        public double DistanceFromStart(VPoint2D p) => DistanceFromStart(p, double.MaxValue).Value;

        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // Always the two endpoints; a maxPoints of 1 keeps only StartPoint and 0 keeps none.
            return new[] { StartPoint, EndPoint }.Take(maxPoints);
        }
    }
}
