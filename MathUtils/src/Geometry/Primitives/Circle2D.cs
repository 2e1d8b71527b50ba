/*
 * Represents a full circle parametrized counterclockwise by arc length, where a length s maps to
 * the angle s / Radius measured from the positive x axis. Points, tangents and the reverse mapping
 * from a point back to a length all go through that one conversion. The approximation methods
 * sample the circle at even length steps. CalculateCircleCenter fits a centre to three points for
 * callers such as arc construction.
 */
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathUtils.Geometry.Primitives {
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
        /// <summary>
        /// Axis-aligned box spanning the centre plus and minus the radius on each axis.
        /// </summary>
        public BoundingBox2D BoundingBox => new BoundingBox2D(Center.X - Radius, Center.Y - Radius, Center.X + Radius, Center.Y + Radius);

        public Circle2D(VPoint2D Center, double Radius) {
            this.Center = Center;
            this.Radius = Radius;
            Length = Radius * Math.PI * 2;
        }
        /// <summary>
        /// Only the centre is mapped; Radius is carried over unchanged.
        /// </summary>
        public Circle2D Transformed(Transformation2D xform) => new Circle2D(Center.Transformed(xform), Radius);
        public Angle LengthToAngle(double length) => Angle.FromRadians(length / Radius);
        public VPoint2D PointAtAngle(Angle angle) => Center + angle.ToUnitVector() * Radius;
        /// <summary>
        /// Rotates the radial direction by 90 degrees and scales it by Radius, so the vector's
        /// length equals the radius rather than one.
        /// </summary>
        public VVector2D TangentAtAngle(Angle angle) => (angle + Angle.Degrees90).ToUnitVector() * Radius;
        public VPoint2D PointAt(double u) => PointAtLength(u);

        public VPoint2D PointAtLength(double distanceFromStart) => PointAtAngle(LengthToAngle(distanceFromStart));
        public VVector2D TangentAt(double u) => TangentAtLength(u);

        public VVector2D TangentAtLength(double distanceFromStart) => TangentAtAngle(LengthToAngle(distanceFromStart));

        public bool ContainsPoint(VPoint2D point) => Center.Distance(point) <= Radius;
        public double? uAtPoint(VPoint2D p, double tolerance = 0.00001) => DistanceFromStart(p, tolerance);

        /// <summary>
        /// Returns null for points more than tolerance away from the circle; otherwise returns the
        /// arc length of p's direction from the centre.
        /// </summary>
        public double? DistanceFromStart(VPoint2D p, double tolerance = 0.00001) => IsPointOnCurve(p, tolerance) ? (double?)uAtPoint(p) : null;
        public VPoint2D ClosestPointTo(VPoint2D p) => (p - Center).Angle.ToUnitVector() * Radius + Center;
        public bool IsPointOnCurve(VPoint2D p, double tolerance = 0.00001) => Math.Abs(Center.Distance(p) - Radius) <= tolerance;
        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        /// <summary>
        /// Turns p's direction into a length and back into an angle, which gives the unit vector
        /// from the centre towards p; the MaxValue tolerance stops points off the circle from
        /// producing null.
        /// </summary>
        public VVector2D OutwardNormalAt(VPoint2D p) => LengthToAngle(DistanceFromStart(p, double.MaxValue).Value).ToUnitVector();
        public double uAtPoint(VPoint2D p) => (p - Center).Angle.Radians * Radius;
        public double DistanceFromStart(VPoint2D p) => uAtPoint(p);
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = Int32.MaxValue) => ApproximatePolygon(approximationDistance, maxPoints - 1).Repeat(1);
        public IEnumerable<VPoint2D> ApproximatePolygon(double approximationDistance, int maxPoints = Int32.MaxValue) {
            // Samples start at angle 0 and do not repeat it at the end; e.g. radius 1 (Length
            // about 6.283) with approximationDistance 1 gives 7 points spaced about 0.898 apart.
            var nPoints = Math.Min((int)Math.Ceiling(Length / approximationDistance), maxPoints);
            var ds = Length / nPoints;
            return Enumerable.Range(0, nPoints).Select(i => PointAtLength(i * ds));
        }

        public static VPoint2D CalculateCircleCenter(VPoint2D A, VPoint2D B, VPoint2D C) {
            // Points that are collinear within 0.00001 have no finite circumcentre and yield
            // VPoint2D.Invalid.
            if (PointHelpers.ArePointsCollinear(A, B, C, 0.00001)) return VPoint2D.Invalid;
            // Intersects the perpendicular bisectors of AB and AC in closed form, which stays
            // finite when a chord is vertical or horizontal; B and C are taken relative to A so
            // that coordinates far from the origin keep their precision.
            double bx = B.X - A.X, by = B.Y - A.Y, cx = C.X - A.X, cy = C.Y - A.Y;
            // d is twice the cross product of AB and AC; e.g. A (0,0), B (2,0) and C (0,2) give d
            // = 8 and a centre of (1,1).
            var d = 2 * (bx * cy - by * cx);
            var Cx = A.X + (cy * (bx * bx + by * by) - by * (cx * cx + cy * cy)) / d;
            var Cy = A.Y + (bx * (cx * cx + cy * cy) - cx * (bx * bx + by * by)) / d;
            return new VPoint2D(Cx, Cy);
        }
    }
}
