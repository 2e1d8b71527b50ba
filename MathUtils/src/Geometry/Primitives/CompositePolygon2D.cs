/*
 * Builds a closed curve from a cyclic list of points, where a flagged point is the middle of a
 * three-point arc and the other points start straight segments or arcs. The constructor walks the
 * points once, wrapping with the small ModInt counter from the first unflagged point. That walk
 * yields the segment list and total length, plus a CompositePolyline2D that runs the same loop
 * from that point back to itself. Point, tangent, parameter and closest-point queries go to that
 * polyline, so parameters are arc lengths measured from the walk's starting point, not from
 * Points[0].
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using SYTAREX.Services.Extensions;

using System.Numerics;

namespace MathUtils.Geometry.Primitives
{
    public class CompositePolygon2D : IClosedCurve2D, ICompositeCurve2D
    {
        public readonly ImmutableArray<VPoint2D> Points;
        /// <summary>
        /// Parallel to Points: a true entry marks the middle point of an arc running from the
        /// previous point to the next one, so that point starts no segment of its own.
        /// </summary>
        public readonly ImmutableArray<bool> IsArcPoint;
        public int NumSegments { get; }
        public int NumArcPoints { get; }
        public ImmutableList<IOpenCurve2D> Segments { get; }
        /// <summary>
        /// Index of the first unflagged point; the segment walk starts here and so does
        /// PolylineFromSegments, so every length-based query counts from this point.
        /// </summary>
        ModInt SegmentStartIndex { get; }  
        public double Length { get; }
        public int LastPointIndex { get; }
        public CompositePolyline2D PolylineFromSegments { get; }
        public bool Clockwise { get; }

        public double DomainStart => 0;
        public double DomainEnd => this.Length;
        public bool HasContinuousDerivative => false;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => Points;
        public IEnumerable<ICurve2D> CurveSegments => Segments;
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox => new BoundingBox2D(from x in Segments select x.BoundingBox);


        public CompositePolygon2D(ImmutableArray<VPoint2D> Points, ImmutableArray<bool> IsArcPoint)
        {
            // At least three points are needed to close a loop, and two adjacent arc points are
            // rejected because an arc needs unflagged points on both sides.
            if (Points.Length < 3)
            {
                throw new ArgumentException();
            }
            if (IsArcPoint.ConsecutivePairs(true).Any(x => x.Item1 && x.Item2))
            {
                throw new ArgumentException();
            }
            this.Points = Points;
            this.IsArcPoint = IsArcPoint;
            NumArcPoints = IsArcPoint.Count(isArc => isArc);
            // In a closed loop each unflagged point starts one segment, e.g. 4 points with flags
            // [F,T,F,F] give 1 arc point and 3 segments.
            NumSegments = Points.Length - NumArcPoints;
            LastPointIndex = Points.Length - 1;
            ImmutableList<IOpenCurve2D>.Builder os = ImmutableList.CreateBuilder<IOpenCurve2D>();
            // Starting on an unflagged point keeps the walk from starting in the middle of an arc.
            ModInt i = new ModInt(Points.Length, IsArcPoint.IndexOf(false));
            SegmentStartIndex = i;
            for (int j = 0; j < NumSegments; j++)
            {
                ModInt nextIdx = i + 1;
                if (IsArcPoint[nextIdx.Value])
                {
                    IOpenCurve2D n = ArcSegment2D.ArcSegmentOrLine(Points[i.Value], Points[nextIdx.Value], Points[(i + 2).Value]);
                    os.Add(n);
                    i += 2;
                }
                else
                {
                    LineSegment2D n = new LineSegment2D(Points[i.Value], Points[nextIdx.Value]);
                    os.Add(n);
                    i += 1;
                }
            }
            Segments = os.ToImmutable();
            Length = Segments.Sum(x => x.Length);
            // The orientation test uses all points, arc middles included.
            Clockwise = Polygon2D.PolygonPointsAreClockwise(Points);
            // Takes Points.Length + 1 indices so the start point is repeated at the end and the
            // loop closes. For example, start 2 with 4 points gives 2,3,0,1,2, and both polyline
            // ends are unflagged as CompositePolyline2D requires.
            var range = Enumerable.Range(0, Points.Length + 1).Select(k => (SegmentStartIndex + k).Value);
            PolylineFromSegments = new CompositePolyline2D(range.Select(k => Points[k]).ToImmutableArray(), range.Select(k => IsArcPoint[k]).ToImmutableArray());
        }
        public CompositePolygon2D Transformed(Transformation2D xform)
        {
            return new CompositePolygon2D(Points.Select(x => x.Transformed(xform)).ToImmutableArray(), IsArcPoint);
        }

        public bool ContainsPoint(VPoint2D point)
        {
            return Helpers.ContainsPoint_RayIntersectionAlgorithm(this, point, null);
        }
        /// <summary>
        /// u is passed through unchanged, and the polyline treats it as distance along the curve
        /// from Points[SegmentStartIndex].
        /// </summary>
        public VPoint2D PointAt(double u)
        {
            return PolylineFromSegments.PointAt(u);
        }
        public VPoint2D PointAtLength(double distanceFromStart)
        {
            return PolylineFromSegments.PointAtLength(distanceFromStart);
        }
        public VVector2D TangentAt(double u)
        {
            return PolylineFromSegments.TangentAt(u);
        }
        public VVector2D TangentAtLength(double distanceFromStart)
        {
            return PolylineFromSegments.TangentAtLength(distanceFromStart);
        }
        public double? uAtPoint(VPoint2D p, double tolerance = 1E-05)
        {
            return PolylineFromSegments.uAtPoint(p, tolerance);
        }
        public double? DistanceFromStart(VPoint2D p, double tolerance = 1E-05)
        {
            return PolylineFromSegments.DistanceFromStart(p, tolerance);
        }
        public VPoint2D ClosestPointTo(VPoint2D p)
        {
            return PolylineFromSegments.ClosestPointTo(p);
        }
        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1E-05)
        {
            return PolylineFromSegments.IsPointOnCurve(p, tolerance);
        }
        public ICurve2D TransformedCurve2D(Transformation2D xform)
        {
            return Transformed(xform);
        }
        public VVector2D OutwardNormalAt(VPoint2D p)
        {
            // The parameter of p comes from its nearest curve point. The tangent is turned left
            // when the loop is clockwise and right otherwise, so the normal points away from the
            // enclosed area.
            return Clockwise ? TangentAt(uAtPoint(p)).Left : TangentAt(uAtPoint(p)).Right;
        }
        public double uAtPoint(VPoint2D p)
        {
            return PolylineFromSegments.uAtPoint(p);
        }
        public double DistanceFromStart(VPoint2D p)
        {
            // Passing double.MaxValue as tolerance makes the nearest point on the curve count, so
            // points off the curve still get a distance.
            return DistanceFromStart(p, double.MaxValue).Value;
        }
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // Asks the polygon approximation for one point fewer than maxPoints before applying
            // Repeat(1).
            return this.ApproximatePolygon(approximationDistance, maxPoints - 1).Repeat(1);
        }
        public IEnumerable<VPoint2D> ApproximatePolygon(double approximationDistance, int maxPoints = int.MaxValue)
        {
            var points = Points.ToArray();
            // When the budget does not exceed the vertex count, the first maxPoints vertices are
            // returned as stored, arc middles included, and no arc is sampled.
            if (maxPoints <= points.Length)
            {
                return points.Take(maxPoints);
            }
            var numArc = IsArcPoint.Count(isarc => isarc);
            var numRemaining = maxPoints - points.Length;
            // Spare points are shared equally among the arcs, plus 2 for each arc's ends. For
            // example, 6 points, 2 arcs and maxPoints 16 leave 10 spare, so each arc gets up to 7
            // points.
            var perCurve = numArc == 0 ? 0 : 2 + numRemaining / numArc;
            return Segments.SelectMany(
                seg => seg is ArcSegment2D arcSeg
                     ? arcSeg.ApproximatePolyline(Math.Max(approximationDistance, arcSeg.Length / (perCurve - 1)), perCurve).SkipLast()
                     : new[] { ((LineSegment2D)seg).StartPoint });
        }
    }
    /// <summary>
    /// Integer paired with a modulus, used to step around the point list so that indices wrap past
    /// the end.
    /// </summary>
    public struct ModInt
    {
        public int Value { get; }
        public int ModValue { get; }
        public ModInt(int ModValue, int Value)
        {
            this.ModValue = ModValue;
            // Reduced with C# %, which keeps the sign of the dividend, so Value lies in
            // 0..ModValue-1 only for non-negative input; e.g. ModValue 4 with 3 + 2 gives 1.
            this.Value = Value % ModValue;
        }
        public static ModInt operator +(ModInt a, int b)
        {
            return new ModInt(a.ModValue, a.Value + b);
        }
        public static ModInt operator +(int b, ModInt a)
        {
            return new ModInt(a.ModValue, a.Value + b);
        }
        public static ModInt operator -(ModInt a, int b)
        {
            return new ModInt(a.ModValue, a.Value - b);
        }
    }
}
