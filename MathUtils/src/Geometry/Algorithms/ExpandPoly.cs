/*
 * Offsets polygons and polylines by shifting each edge sideways by the offset and placing every
 * new vertex where neighbouring shifted edges cross. Each method returns one point per input
 * point, so the composite variants can keep their arc flags unchanged and still aligned with the
 * points.
 */
using MathUtils.Geometry.Primitives;
using System;
using System.Collections.Immutable;
using System.Linq;
using static System.Math;
namespace MathUtils.Geometry.Algorithms
{
    public static class ExpandPoly
    {
        /// <summary>
        /// Shifts lines AB and BC against their Left normals by the offset and returns their
        /// crossing, so both new edges stay at the full offset from the old ones.
        /// </summary>
        private static VPoint2D GetPoint(VPoint2D a, VPoint2D b, VPoint2D c, double offset)
        {
            //Left (positive)
            VVector2D NormAB = (b - a).Left.Normalized() * offset;

            //left (positive)
            VVector2D NormBC = (c - b).Left.Normalized() * offset;

            var lineAB = new InfiniteLine2D(a - NormAB, b - NormAB);

            var lineBC = new InfiniteLine2D(b - NormBC, c - NormBC);

            RayCurveIntersection i = Intersect2D.InfiniteLine_InfiniteLine(lineAB, lineBC, 1E-5).First();

            // Consecutive edges on one line give no single crossing, so B is simply shifted by the
            // BC normal.
            if (i.Colinear) { return b - NormBC; }
            return i.Point;
        }


        public static Polygon2D OffsetPolygon(this Polygon2D polygon, double offset)
        {
            // Clockwise input is reversed, offset and reversed back, so one offset sign acts on
            // the same side of the interior in either winding.
            if (polygon.Clockwise) { return new Polygon2D(OffsetPolygon(new Polygon2D(polygon.Points.Reverse().ToImmutableArray()), offset).Points.Reverse().ToImmutableArray()); }

            int n = polygon.Points.Length;

            return new Polygon2D(Enumerable.Range(0, n)
                .Select(i =>
                {
                    // Adding n before the modulo keeps the index non-negative: with n = 4, i = 0
                    // gives 3, and i = 3 gives a next index of 0.
                    VPoint2D ptPre = polygon.Points[(i - 1 + n) % n];
                    VPoint2D pt = polygon.Points[i];
                    VPoint2D ptPos = polygon.Points[(i + 1) % n];

                    return GetPoint(ptPre, pt, ptPos, offset);
                })
                .ToImmutableArray());
        }

        public static CompositePolygon2D OffsetCompositePolygon(this CompositePolygon2D polygon, double offset)
        {
            return new CompositePolygon2D(
                OffsetPolygon(new Polygon2D(polygon.Points), offset).Points,
                polygon.IsArcPoint);
        }

        public static CompositePolyline2D OffsetCompositePolyline(this CompositePolyline2D poly, double offsetRightPositive)
        {
            return new CompositePolyline2D(
                OffsetPolyline(new Polyline2D(poly.Points), offsetRightPositive).Points,
                poly.IsArcPoint);
        }


        public static Polyline2D OffsetPolyline(this Polyline2D poly,
            double offsetRightPositive)
        {
            // Needs at least two points; the end points have a single neighbouring edge, so they
            // are shifted along that edge's normal instead of going through GetPoint.
            int n = poly.Points.Length;

            VVector2D nraw = poly.Points[1] - poly.Points[0];

            VVector2D normalStart = nraw.Left.Normalized();

            nraw = poly.Points[n - 1] - poly.Points[n - 2];
            VVector2D normalEnd = nraw.Left.Normalized();

            VPoint2D ptStart = poly.Points[0] - normalStart * offsetRightPositive;
            VPoint2D ptEnd = poly.Points[n - 1] - normalEnd * offsetRightPositive;

            var middle = (n > 2 ? Enumerable.Range(1, n - 2) : Enumerable.Empty<int>()).Select(i =>
            {
                VPoint2D ptPre = poly.Points[(i - 1) % n];
                VPoint2D pt = poly.Points[i];
                VPoint2D ptPos = poly.Points[(i + 1) % n];

                VPoint2D intPt = GetPoint(ptPre, pt, ptPos, offsetRightPositive);

                return (i, intPt);
            });

            return new Polyline2D(new[] { (0, ptStart) }.Concat(middle).Append((n - 1, ptEnd)).Select(x=>x.Item2).ToImmutableArray());
        }
    }
}
