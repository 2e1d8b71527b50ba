/*
 * Offsets polygons and polylines by moving each vertex the offset distance along the bisector of
 * its corner, rather than shifting edges. LeftWardsUnitVector finds that direction for interior
 * vertices, while polyline ends use their single edge's Left normal. Because a vertex moves
 * exactly the offset along the bisector, edges beside a sharp corner end up closer to the old
 * edges than the offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using static System.Math;
using MathUtils.Geometry.Primitives;
using System.Collections.Immutable;

namespace MathUtils.Geometry.Algorithms
{
    public static class ExpandPolyVertices
    {
        /// <summary>
        /// Averages the directions from B towards A and from B towards C, which gives one of the
        /// two opposite bisectors of the corner.
        /// </summary>
        private static VVector2D LeftWardsUnitVector(VPoint2D a, VPoint2D b, VPoint2D c)
        {
            Angle ang = ((a - b).Angle + (c - b).Angle) / 2;

            Angle angDiff = ang - (b - a).Angle;

            // Flips the bisector by half a circle when it lies more than 180 degrees from the
            // A-to-B direction, so every corner's vector falls on the same side of the travel
            // direction.
            if (angDiff.Degrees0To360 > 180) { ang = ang.AddHalfCircle(); }

            return ang.ToUnitVector();
        }

        public static Polygon2D OffsetPolygon(this Polygon2D polygon, double offset)
        {
            // Reversing clockwise input, as in the edge-based offset, fixes which side of the
            // interior a positive offset moves towards.
            if (polygon.Clockwise) { return new Polygon2D(OffsetPolygon(new Polygon2D(polygon.Points.Reverse().ToImmutableArray()), offset).Points.Reverse().ToImmutableArray()); }

            int n = polygon.Points.Length;

            return new Polygon2D(Enumerable.Range(0, n)
                .Select(i => 
                {
                    VPoint2D ptPre = polygon.Points[(i - 1 + n) % n];
                    VPoint2D pt = polygon.Points[i];
                    VPoint2D ptPos = polygon.Points[(i + 1) % n];

                    VVector2D normal = LeftWardsUnitVector(ptPre, pt, ptPos);

                    return pt - normal * offset;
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
            int n = poly.Points.Length;

            VVector2D nraw = poly.Points[1] - poly.Points[0];

            VVector2D normalStart = nraw.Left.Normalized();

            nraw = poly.Points[n - 1] - poly.Points[n - 2];
            VVector2D normalEnd = nraw.Left.Normalized();

            // Pairs each interior index with its bisector; the end normals are added around it,
            // and every point is then moved by minus its vector times the offset.
            IEnumerable<(int index, VVector2D normalRightPos)> middle = (n > 2 ? Enumerable.Range(1, n - 2) : Enumerable.Empty<int>()).Select(i =>
            {
                VPoint2D ptPre = poly.Points[(i - 1) % n];
                VPoint2D pt = poly.Points[i];
                VPoint2D ptPos = poly.Points[(i + 1) % n];

                VVector2D normal = LeftWardsUnitVector(ptPre, pt, ptPos);

                return (i, normal);
            });


            return new Polyline2D(
                    new (int, VVector2D)[] { (0, normalStart) }.Concat(middle).Concat(new[] { (n - 1, normalEnd) })
                        .Select(iv => poly.Points[iv.Item1] - iv.Item2 * offsetRightPositive)
                        .ToImmutableArray()
                );
        }
    }
}
