/*
 * Builds an open curve from points where a flagged point is the middle of a three-point arc and
 * each other step is a straight line. The constructor checks the flags, walks the points left to
 * right into a segment list and sums their lengths. Queries locate a segment by subtracting
 * segment lengths from a distance, or by taking the segment whose closest point lies nearest. The
 * curve parameter u is the arc length, so the u and length-based methods behave the same.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using SYTAREX.Services.Extensions;

using System.Numerics;
using MoreLinq;

namespace MathUtils.Geometry.Primitives
{
    public class CompositePolyline2D : IOpenCurve2D, ICompositeCurve2D
    {
        public ImmutableArray<VPoint2D> Points { get; }
        public ImmutableArray<bool> IsArcPoint { get; }
        public int NumSegments { get; }
        public int NumArcPoints { get; }
        public ImmutableList<IOpenCurve2D> Segments { get; }
        public double Length { get; }
        public int LastPointIndex { get; }

        public CompositePolyline2D(ImmutableArray<VPoint2D> Points, ImmutableArray<bool> IsArcPoint)
        {
            // Two points is the minimum, which gives a single straight segment.
            if (Points.Length < 2)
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
            // Each arc uses two point-to-point steps but forms one segment, e.g. 4 points with
            // flags [F,T,F,F] give 3 steps and 2 segments.
            NumSegments = Points.Length - 1 - NumArcPoints;
            LastPointIndex = Points.Length - 1;

            ImmutableList<IOpenCurve2D>.Builder os = ImmutableList.CreateBuilder<IOpenCurve2D>();
            // The ends must be unflagged because an arc needs a point on each side.
            if (IsArcPoint[0] || IsArcPoint[Points.Length - 1]) //make sure start and end are not arcs
            {
                throw new ArgumentException();
            }
            for (int i = 1; i < Points.Length; i++)
            {
                if (IsArcPoint[i])
                {
                    if (i == LastPointIndex || IsArcPoint[i + 1] || IsArcPoint[i - 1])
                    {
                        throw new ArgumentException();
                    }

                    // Unlike the polygon, this builds an ArcSegment2D directly, without the line
                    // fallback.
                    ArcSegment2D n = new ArcSegment2D(Points[i - 1], Points[i], Points[i + 1]);
                    os.Add(n);
                    i++;
                }
                else
                {
                    LineSegment2D n = new LineSegment2D(Points[i - 1], Points[i]);
                    os.Add(n);
                }
            }
            Segments = os.ToImmutable();
            Length = Segments.Sum(x => x.Length);
        }

        public (VPoint2D, ICurve2D, double) PointAndSegmentAtLength(double distanceFromStart)
        {
            var (seg, u) = SegmentAtLength(distanceFromStart);
            return (seg.PointAtLength(u), seg, u);
        }

        public (ICurve2D, double) SegmentAtLength(double distanceFromStart)
        {
            // A negative distance goes to the first segment unchanged, leaving that segment to
            // handle positions before its start.
            if (distanceFromStart < 0)
            {
                return (Segments.First(), distanceFromStart);
            }
            foreach (var s in Segments)
            {
                // A distance exactly on a joint resolves to the earlier segment. For example, with
                // lengths 3 and 4, distance 3 gives the first segment at 3, and distance 5 gives
                // the second at 2.
                if (distanceFromStart <= s.Length)
                {
                    return (s, distanceFromStart);
                }
                else
                {
                    distanceFromStart -= s.Length;
                }
            }
            // Reached only when the distance exceeds the total length.
            return (null, double.NaN);
        }

        (IOpenCurve2D, int, VPoint2D, double) SegSearch(VPoint2D p)
        {
            // Finds each segment's closest point and its distance to p; MinBy keeps all ties and
            // First picks the lowest segment index among them.
            return Segments.Select((seg, i) => { var closestPoint = seg.ClosestPointTo(p); return (seg, i, closestPoint, closestPoint.Distance(p)); }).MinBy(x => x.Item4).First();
        }

        public CompositePolyline2D Transformed(Transformation2D xform)
        {
            return new CompositePolyline2D(Points.Select(x => x.Transformed(xform)).ToImmutableArray(), IsArcPoint);
        }

        public double DomainStart => 0;
        public double DomainEnd => this.Length;
        public VPoint2D StartPoint => Points[0];
        public VVector2D StartTangent => Segments[0].StartTangent;
        public VVector2D EndTangent => Segments[Segments.Count - 1].EndTangent;
        public VPoint2D EndPoint => Points[LastPointIndex];
        public bool HasContinuousDerivative => false;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => Points;
        public IEnumerable<ICurve2D> CurveSegments => Segments;
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox => new BoundingBox2D(from x in Segments select x.BoundingBox);
        public VPoint2D PointAt(double u)
        {
            return PointAtLength(u);
        }
        public VPoint2D PointAtLength(double distanceFromStart)
        {
            return PointAndSegmentAtLength(distanceFromStart).Item1;
        }
        public VVector2D TangentAt(double u)
        {
            return TangentAtLength(u);
        }
        public VVector2D TangentAtLength(double distanceFromStart)
        {
            var tt = SegmentAtLength(distanceFromStart);
            return tt.Item1.TangentAtLength(tt.Item2);
        }
        public double? uAtPoint(VPoint2D p, double tolerance = 1E-05)
        {
            return DistanceFromStart(p, tolerance);
        }
        public double? DistanceFromStart(VPoint2D p, double tolerance = 1E-05)
        {
            var (seg, segidx, closestPoint, dist) = SegSearch(p);
            // p counts only when strictly closer than tolerance to the curve; otherwise the result
            // is null.
            if (dist >= tolerance)
            {
                return null;
            }
            // The result is the lengths of all earlier segments plus the closest point's distance
            // within its own segment.
            var seglength = Segments.Take(segidx).Sum(s => s.Length);
            return (seglength + seg.DistanceFromStart(closestPoint, tolerance)).Value;
        }
        public VPoint2D ClosestPointTo(VPoint2D p)
        {
            return SegSearch(p).Item3;
        }
        /// <summary>
        /// Each segment runs its own on-curve test, and the default tolerance here is tighter than
        /// the 1E-05 used by DistanceFromStart.
        /// </summary>
        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1E-08)
        {
            return Segments.Any(seg => seg.IsPointOnCurve(p, tolerance));
        }
        public ICurve2D TransformedCurve2D(Transformation2D xform)
        {
            return Transformed(xform);
        }
        public double uAtPoint(VPoint2D p)
        {
            // Passing double.MaxValue as tolerance makes the result always come from the nearest
            // curve point.
            return uAtPoint(p, double.MaxValue).Value;
        }
        public double DistanceFromStart(VPoint2D p)
        {
            return DistanceFromStart(p, double.MaxValue).Value;
        }
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            if (maxPoints <= Points.Length)
            {
                // With a small budget, the first maxPoints-1 points are kept and the final point
                // is added, so both ends survive.
                return Points.Take(maxPoints - 1).Concat(new[] { Points.Last() });
            }
            var numArc = IsArcPoint.Count(isarc => isarc);
            var numRemaining = maxPoints - Points.Length;
            // Example: 5 points with 1 arc and maxPoints 10 leave 5 spare, so the arc gets up to 7
            // samples, spaced at least approximationDistance apart.
            var perCurve = numArc == 0 ? 0 : 2 + numRemaining / numArc; //2 is extra for the start point and end point

            // Each segment omits its end point, because the next segment starts there, so the last
            // point is added once at the end.
            return Segments.SelectMany(
                seg => seg is ArcSegment2D arcSeg
                    ? arcSeg.ApproximatePolyline(Math.Max(approximationDistance, arcSeg.Length / (perCurve - 1)), perCurve).SkipLast()
                    : new[] { ((LineSegment2D)seg).StartPoint })
                    .Concat(new[] { Points.Last() });
        }
    }
}
