using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathUtils.Geometry.Primitives {
    /// <summary>
    /// Parameter u is arc length measured counterclockwise from angle zero.
    /// </summary>
    public class Circle2D : IClosedCurve2D, ICurve2D {
        public VPoint2D Center { get; }
        public double Radius { get; }
        public bool Clockwise => false; //circle2d is always counterclockwise

        public double Length { get; }
        public double DomainStart => 0;
        public double DomainEnd => Length;
        public bool HasContinuousDerivative => true;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints { get { return Enumerable.Empty<VPoint2D>(); } }
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox => new BoundingBox2D(Center.X - Radius, Center.Y - Radius, Center.X + Radius, Center.Y + Radius);

        public Circle2D(VPoint2D Center, double Radius) {
            this.Center = Center;
            this.Radius = Radius;
            Length = Radius * Math.PI * 2;
        }
        /// <summary>
        /// Only the center is transformed, so a scaling transform leaves the radius unchanged.
        /// </summary>
        public Circle2D Transformed(Transformation2D xform) => new Circle2D(Center.Transformed(xform), Radius);
        public Angle LengthToAngle(double length) => Angle.FromRadians(length / Radius);
        public VPoint2D PointAtAngle(Angle angle) => Center + angle.ToUnitVector() * Radius;
        /// <summary>
        /// Tangent is scaled by Radius, not unit length, and points counterclockwise.
        /// </summary>
        public VVector2D TangentAtAngle(Angle angle) => (angle + Angle.Degrees90).ToUnitVector() * Radius;
        public VPoint2D PointAt(double u) => PointAtLength(u);

        public VPoint2D PointAtLength(double distanceFromStart) => PointAtAngle(LengthToAngle(distanceFromStart));
        public VVector2D TangentAt(double u) => TangentAtLength(u);

        public VVector2D TangentAtLength(double distanceFromStart) => TangentAtAngle(LengthToAngle(distanceFromStart));

        public bool ContainsPoint(VPoint2D point) => Center.Distance(point) <= Radius;
        public double? uAtPoint(VPoint2D p, double tolerance = 0.00001) => DistanceFromStart(p, tolerance);

        public double? DistanceFromStart(VPoint2D p, double tolerance = 0.00001) => IsPointOnCurve(p, tolerance) ? (double?)uAtPoint(p) : null;
        /// <summary>
        /// Projects p radially onto the circle; the angle of the zero vector decides the result
        /// when p is the center.
        /// </summary>
        public VPoint2D ClosestPointTo(VPoint2D p) => (p - Center).Angle.ToUnitVector() * Radius + Center;
        public bool IsPointOnCurve(VPoint2D p, double tolerance = 0.00001) => Math.Abs(Center.Distance(p) - Radius) <= tolerance;
        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        public VVector2D OutwardNormalAt(VPoint2D p) => LengthToAngle(DistanceFromStart(p, double.MaxValue).Value).ToUnitVector();
        /// <summary>
        /// u follows whatever range the angle's radians have, so it can be negative.
        /// </summary>
        public double uAtPoint(VPoint2D p) => (p - Center).Angle.Radians * Radius;
        public double DistanceFromStart(VPoint2D p) => uAtPoint(p);
        /// <summary>
        /// One point is held back and the first point is repeated to close the ring, so the count
        /// stays within maxPoints.
        /// </summary>
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = Int32.MaxValue) => ApproximatePolygon(approximationDistance, maxPoints - 1).Repeat(1);
        public IEnumerable<VPoint2D> ApproximatePolygon(double approximationDistance, int maxPoints = Int32.MaxValue) {
            // Point count rounds up so that spacing never exceeds approximationDistance, e.g.
            // length 6.28 and distance 1 give 7 points.
            var nPoints = Math.Min((int)Math.Ceiling(Length / approximationDistance), maxPoints);
            var ds = Length / nPoints;
            return Enumerable.Range(0, nPoints).Select(i => PointAtLength(i * ds));
        }

        public static VPoint2D CalculateCircleCenter(VPoint2D A, VPoint2D B, VPoint2D C) {
            // Collinear points, within 0.00001, have no finite center, so an invalid point is
            // returned.
            if (PointHelpers.ArePointsCollinear(A, B, C, 0.00001)) return VPoint2D.Invalid;
            var xdelt_a = B.Y - A.Y;
            var ydelt_a = B.X - A.X;
            var xdelt_b = C.Y - B.Y;
            var ydelt_b = C.X - B.X;
            var slope_a = xdelt_a / ydelt_a;
            var slope_b = xdelt_b / ydelt_b;
            // Intersects the perpendicular bisectors of AB and BC using their slopes; a vertical
            // or horizontal chord makes a slope infinite or zero.
            var Cx = (slope_a * slope_b * (A.Y - C.Y) + slope_b * (A.X + B.X) - slope_a * (B.X + C.X)) / (2 * (slope_b - slope_a));
            var Cy = -1 * (Cx - (A.X + B.X) / 2) / slope_a + (A.Y + B.Y) / 2;
            return new VPoint2D(Cx, Cy);
        }
    }
}
