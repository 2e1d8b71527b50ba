/*
 * Models a circular arc through three points. The constructor fits the circle and computes the
 * endpoint angles, the sweep direction and the arc length once, and every later query answers from
 * those fields. Positions along the arc are arc lengths from StartPoint, so PointAt, TangentAt and
 * uAtPoint share one parameter that runs from 0 to Length. Queries convert a length to an angle on
 * Circle and back, stepping counterclockwise from StartPointAngle, or clockwise when
 * SweepIsClockwise is set. Transformed builds a new arc from mapped points rather than changing
 * this one.
 */
using SYTAREX.Services;
using MoreLinq.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
namespace MathUtils.Geometry.Primitives {
    public class ArcSegment2D : IOpenCurve2D, ICurve2D {
        public VPoint2D StartPoint { get; }
        public VPoint2D ArcPoint { get; }
        public VPoint2D EndPoint { get; }
        public ImmutableArray<VPoint2D> Points { get; }
        public ImmutableArray<bool> PointsIsArc => new bool[] { false, true, false }.ToImmutableArray();

        public Circle2D Circle { get; }
        public AngleSweepSub360 Sweep { get; }
        public Angle StartPointAngle { get; }
        public Angle ArcPointAngle { get; }
        public Angle EndPointAngle { get; }
        public bool SweepIsClockwise { get; }
        public LineSegment2D BaseLine { get; }
        public double Height { get; }
        public double Length { get; }
        public double DomainStart => 0;
        public double DomainEnd => Length;
        public VVector2D StartTangent => TangentAt(0);
        public VVector2D EndTangent => TangentAtLength(Length);
        public bool HasContinuousDerivative => true;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => Enumerable.Empty<VPoint2D>();
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox {
            get {
                // Each axis extreme of the circle (angles 0, 90, 180 and 270 degrees) that falls
                // inside the sweep widens the box beyond the two endpoints; e.g. a half circle
                // swept counterclockwise from angle 0 to 180 adds its top point at 90.
                var nonendpoints = Angle.Angles0_90_180_270
                    .Where(a => Sweep.AngleLiesOnOrBetweenSweep(a))
                    .Select(a => Circle.PointAtAngle(a));
                return new BoundingBox2D(new VPoint2D[] { StartPoint, EndPoint }.Concat(nonendpoints));
            }
        }

        public ArcSegment2D(VPoint2D StartPoint, VPoint2D ArcPoint, VPoint2D EndPoint) {
            // Equal start and end points leave no chord to span, so construction is refused.
            if (StartPoint == EndPoint) throw new ArgumentException();
            this.StartPoint = StartPoint;
            this.ArcPoint = ArcPoint;
            this.EndPoint = EndPoint;
            Points = new VPoint2D[] {
                StartPoint,
                ArcPoint,
                EndPoint
            }.ToImmutableArray();
            BaseLine = new LineSegment2D(StartPoint, EndPoint);
            // Distance from the midpoint of the chord to ArcPoint.
            Height = BaseLine.CenterPoint.Distance(ArcPoint);
            var center = Circle2D.CalculateCircleCenter(StartPoint, ArcPoint, EndPoint);
            Circle = new Circle2D(center, center.Distance(ArcPoint));
            StartPointAngle = Angle.FromRadians(Math.Atan2(StartPoint.Y - Circle.Center.Y, StartPoint.X - Circle.Center.X));
            EndPointAngle = Angle.FromRadians(Math.Atan2(EndPoint.Y - Circle.Center.Y, EndPoint.X - Circle.Center.X));
            ArcPointAngle = Angle.FromRadians((StartPointAngle.Radians + EndPointAngle.Radians) / 2);
            // The turning direction of the three points sets which way the sweep runs from
            // StartPointAngle to EndPointAngle, so ArcPoint chooses which of the two arcs between
            // the endpoints is kept.
            SweepIsClockwise = Polygon2D.PolygonPointsAreClockwise(new VPoint2D[] { StartPoint, ArcPoint, EndPoint });
            Sweep = AngleSweepSub360.FromStartAndEnd(
                StartPointAngle,
                EndPointAngle,
                clockwise: SweepIsClockwise);
            // Arc length is the swept angle in radians times the radius; e.g. a quarter turn on
            // radius 2 gives about 3.14.
            Length = Sweep.AbsoluteAmountSwept.Radians * Circle.Radius;
        }

        /// <summary>
        /// Builds the arc first and returns a straight segment from start to end whenever its
        /// Length comes out NaN; equal start and end points still throw from the constructor.
        /// </summary>
        public static IOpenCurve2D ArcSegmentOrLine(VPoint2D StartPoint, VPoint2D ArcPoint, VPoint2D EndPoint) {
            var a = new ArcSegment2D(StartPoint, ArcPoint, EndPoint);
            return double.IsNaN(a.Length) ? new LineSegment2D(StartPoint, EndPoint) : (IOpenCurve2D)a;
        }

        /// <summary>
        /// Maps the three defining points and fits the circle again, so the angles and the sweep
        /// direction are recomputed in the new frame.
        /// </summary>
        public ArcSegment2D Transformed(Transformation2D xform) =>
            new ArcSegment2D(
                StartPoint.Transformed(xform),
                ArcPoint.Transformed(xform),
                EndPoint.Transformed(xform)
            );

        public Angle AngleAtLength(double distanceFromStart) {
            // Converts a length to an angle: radius 2 and distance 3.14 give dA of about 1.57
            // radians, which is added for a counterclockwise sweep and subtracted for a clockwise
            // one.
            var dA = distanceFromStart / Circle.Radius;
            if (!SweepIsClockwise) {
                return Angle.FromRadians(StartPointAngle.Radians + dA);
            } else {
                return Angle.FromRadians(StartPointAngle.Radians - dA);
            }
        }

        /// <summary>
        /// Converts the sweep's angular distance from the start into arc length by multiplying it
        /// by the radius.
        /// </summary>
        public double LengthAtAngle(Angle angle) => Sweep.DistanceFromStart(angle, true).Radians * Circle.Radius;

        public CompositePolyline2D ToCompositePolyline2D() => new CompositePolyline2D(Points, PointsIsArc);
        public VPoint2D PointAt(double u) => PointAtLength(u);
        public VPoint2D PointAtLength(double distanceFromStart) => Circle.PointAtAngle(AngleAtLength(distanceFromStart));
        public VVector2D TangentAt(double u) => TangentAtLength(u);
        public VVector2D TangentAtLength(double distanceFromStart) => SweepIsClockwise ? Circle.TangentAtAngle(AngleAtLength(distanceFromStart)).Reversed() : Circle.TangentAtAngle(AngleAtLength(distanceFromStart));
        public double? uAtPoint(VPoint2D p, double tolerance = 0.00001) => DistanceFromStart(p, tolerance);
        public double? DistanceFromStart(VPoint2D p, double tolerance = 0.00001) {
            // Projects p radially onto the circle; a point at tolerance or farther from that
            // projection yields null, otherwise the result is the arc length at its angle.
            var angle = (p - Circle.Center).Angle;
            var cp = Circle.PointAtAngle(angle);
            return cp.Distance(p) >= tolerance ? null : (double?)LengthAtAngle(angle);
        }
        public VPoint2D ClosestPointTo(VPoint2D p) => ClosestPointAndAngleTo(p).Item1;
        public (VPoint2D, Angle) ClosestPointAndAngleTo(VPoint2D p) {
            var pclosest = Circle.ClosestPointTo(p);
            var angleatclosest = (p - Circle.Center).Angle;
            // The radial projection is the answer only when its angle lies inside the sweep;
            // otherwise the nearer endpoint wins, and ties go to EndPoint.
            if (Sweep.AngleLiesOnOrBetweenSweep(angleatclosest)) return (pclosest, angleatclosest);
            var distanceToStart = StartPoint.Distance(p);
            var distanceToEnd = EndPoint.Distance(p);
            return distanceToStart < distanceToEnd ? (StartPoint, StartPointAngle) : (EndPoint, EndPointAngle);
        }
        
        /// <summary>
        /// With double.MaxValue as the tolerance the null branch is not taken for finite distances,
        /// so this returns the length at p's radial angle; unlike ClosestPointTo, it does not clamp
        /// to the endpoints.
        /// </summary>
        public double uAtClosestPointTo(VPoint2D p) => DistanceFromStart(p, double.MaxValue).Value;
        
        public bool IsPointOnCurve(VPoint2D p, double tolerance = 0.00001) => ClosestPointTo(p).Distance(p) <= tolerance;
        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        public bool ClosedArcSegmentContainsPoint(VPoint2D p) {
            if (!Circle.ContainsPoint(p)) return false;
            // The chord ray's direction flips with SweepIsClockwise, so one test for left of or on
            // the line serves both sweep directions, combined with the test for inside the circle.
            var baseline = SweepIsClockwise ?
                new VRay2D(StartPoint, EndPoint) : new VRay2D(EndPoint, StartPoint);
            var pl = baseline.PointOnLeftOrRightSide(p);
            if (pl == PointLeftRight.Left || pl == PointLeftRight.OnLine) return true;
            else return false;
        }

        public double uAtPoint(VPoint2D p) => uAtPoint(p, double.MaxValue).Value;
        public double DistanceFromStart(VPoint2D p) => DistanceFromStart(p, double.MaxValue).Value;
        public VVector2D NormalLeft(VPoint2D p) => TangentAt(((IOpenCurve2D)this).uAtPoint(p)).Left;
        public VVector2D NormalRight(VPoint2D p) => TangentAt(((IOpenCurve2D)this).uAtPoint(p)).Right;
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = Int32.MaxValue) {
            // One slot of maxPoints is kept for EndPoint; e.g. Length 10 and approximationDistance
            // 3 give nPoints 4 and ds 2.5, so samples fall at 0, 2.5, 5 and 7.5, followed by
            // EndPoint, five points in all.
            var nPoints = Math.Min((int)Math.Ceiling(Length / approximationDistance), maxPoints - 1);
            var ds = Length / nPoints;
            return Enumerable.Append(Enumerable.Range(0, nPoints)
                .Select(i => PointAtLength(i * ds)), EndPoint);
        }
    }
}
