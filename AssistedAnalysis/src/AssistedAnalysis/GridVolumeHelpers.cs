/*
 * Turns polygon outlines and an optional data region into per-row and per-column lists of grid
 * pixel indices that lie inside them. Horizontal or vertical scan lines are intersected with each
 * polygon's segments, the sorted crossings are paired into inside spans, and the span ends are
 * converted to pixel indices and expanded into integer arrays. BuildXYRestriction combines this
 * with a bounding index box and an optional point test to fill an XYRestrictionIndices, while
 * XYIndices yields the column lists as flat index pairs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using System;
using SYTAREX.Services.Extensions;

namespace AssistedAnalysis
{
    /// <summary>
    /// Holds the index lists that BuildXYRestriction produces; each pair of arrays is filled only
    /// when its build flag is set and otherwise stays null.
    /// </summary>
    public class XYRestrictionIndices
    {
        /// <summary>
        /// Row k lists the Y indices kept for the column ValidXs[k], so rows line up with ValidXs
        /// by position, not by X index value.
        /// </summary>
        public int[][] ValidYsForEachX;
        /// <summary>
        /// Contiguous X indices from the bounding box start to its end, inclusive.
        /// </summary>
        public int[] ValidXs;
        public int[] ValidYs;
        /// <summary>
        /// Row k lists the X indices kept for the row ValidYs[k].
        /// </summary>
        public int[][] ValidXsForEachY;
    }

    public static class GridVolumeHelpers
    {
        /// <summary>
        /// Returns inside spans in world X along the horizontal line at y by even-odd pairing of
        /// the sorted crossings. Crossings 1, 3, 5, 7 give (1, 3) and (5, 7); an odd count such as
        /// 1, 4, 6 collapses to the single span (1, 6); fewer than two crossings give no span.
        /// </summary>
        public static IEnumerable<(double Start, double End)> PolygonXStartEnd(this GridVolume grid, IEnumerable<LineSegment2D> pgLines, double y, Func<double, double, bool> validPoint = null)
        {
            var line = new InfiniteLine2D(grid.XPositions.First(), y, grid.XPositions.Last(), y);
            List<double> xs = new List<double>();
            VPoint2D intersection;
            foreach (var ln in pgLines)
            {
                if (Intersect2D.LineSegment_InfiniteLine(ln, line, out intersection))
                {
                    xs.Add(intersection.X);
                }
            }

            // Distinct drops the duplicate crossing produced where the line passes through a
            // vertex shared by two segments, which would otherwise break the pairing.
            xs = xs.Distinct().OrderBy(x => x).ToList();

            if (xs.Count < 2)
            {
                return Enumerable.Empty<(double, double)>();
            }
            else if (xs.Count % 2 == 1)
            {
                return new[] {(xs.First(), xs.Last())};
            }
            else
            {
                return Enumerable.Range(0, xs.Count / 2).Select(i => ( xs[i * 2], xs[i * 2 + 1]));
            }
        }

        /// <summary>
        /// For each y, gathers the spans from every polygon, maps span ends to pixel columns and
        /// expands them to inclusive index lists. Distinct merges overlaps between polygons, and
        /// each row's order follows polygon order rather than being sorted.
        /// </summary>
        public static int[][] PolygonXRanges(this GridVolume grid, IEnumerable<Polygon2D> pgs, IEnumerable<double> Ys)
        {
            var lines = pgs.Select(pg => pg.Segments).ToList();

            return Ys.Select(y => lines.SelectMany(lns => grid.PolygonXStartEnd(lns, y)))
                .Select(rngs => rngs.SelectMany(r => grid.GetIntArray((grid.WorldToPixel_X(r.Start), grid.WorldToPixel_X(r.End)))).Distinct().ToArray())
                .ToArray();
        }


        /// <summary>
        /// Vertical counterpart of PolygonXStartEnd that converts crossings to pixel rows itself;
        /// with fewer than two crossings it returns the marker (-1, -1), which GetIntArray turns
        /// into an empty array.
        /// </summary>
        public static IEnumerable<(int Start, int End)> PolygonYStartEnd(this GridVolume grid, IEnumerable<LineSegment2D> pgLines, double x)
        {
            var line = new InfiniteLine2D(x, grid.YPositions.First(), x, grid.YPositions.Last());
            List<double> ys = new List<double>();
            VPoint2D intersection;
            foreach (var ln in pgLines)
            {
                if (Intersect2D.LineSegment_InfiniteLine(ln, line, out intersection))
                {
                    ys.Add(intersection.Y);
                }
            }

            ys = ys.Distinct().OrderBy(y => y).ToList();

            if (ys.Count < 2)
            {
                return new[] { (-1, -1) };
            }
            else if (ys.Count % 2 == 1)
            {
                return new[] { (grid.WorldToPixel_Y(ys.First()), grid.WorldToPixel_Y(ys.Last())) };
            }
            else
            {
                return Enumerable.Range(0, ys.Count / 2).Select(i => (grid.WorldToPixel_Y(ys[i * 2]), grid.WorldToPixel_Y(ys[i * 2 + 1])));
            }
        }

        /// <summary>
        /// Expands an inclusive range into every index in it, so (2, 5) gives 2, 3, 4, 5, and a
        /// negative Start yields an empty array. End must be at least Start - 1, otherwise
        /// Enumerable.Range throws for the negative count.
        /// </summary>
        public static int[] GetIntArray(this GridVolume grid, (int Start, int End) range)
        {
            return range.Start >= 0 ? Enumerable.Range(range.Start, range.End - range.Start + 1).ToArray() : new int[] { };
        }

        /// <summary>
        /// Same as PolygonXRanges but per column x, giving rows of pixel Y indices; a column that
        /// no polygon covers gets an empty array.
        /// </summary>
        public static int[][] PolygonYRanges(this GridVolume grid, IEnumerable<Polygon2D> pgs, IEnumerable<double> Xs)
        {
            var lines = pgs.Select(pg => pg.Segments).ToList();

            return Xs.Select(x => lines.SelectMany(lns => grid.PolygonYStartEnd(lns, x)))
                .Select(rngs => rngs.SelectMany(r => grid.GetIntArray(r)).Distinct().ToArray())
                .ToArray();
        }

        /// <summary>
        /// Lazily yields every (X index, Y index) pair inside the polygons. The column lists are
        /// computed over all XPositions first, so Ys can be indexed directly by the X index i.
        /// </summary>
        public static IEnumerable<VPoint2I> XYIndices(this GridVolume grid, IEnumerable<Polygon2D> XYRestriction)
        {
            int[][] Ys = PolygonYRanges(grid, XYRestriction, Enumerable.Range(0, grid.XPositions.Length).Select(i => grid.XPositions[i]));

            foreach (int i in grid.XIndices)
            {
                foreach (int j in Ys[i])
                {
                    yield return new VPoint2I(i, j);
                }
            }
        }




        /// <summary>
        /// Fills ValidXs with ValidYsForEachX and/or ValidYs with ValidXsForEachY for the region's
        /// bounding index box. Without polygons every row is the full box span; with polygons, rows
        /// come from the polygon spans. When XYBlockers are present, each index is then kept only
        /// if the region's point test returns true at its world position.
        /// </summary>
        public static XYRestrictionIndices BuildXYRestriction(this GridVolume grid, 
            bool buildXPrimary,
            bool buildYPrimary,
            DataRegion region = null)
        {
            var box = region?.Box;
            var XYRestriction = region?.XYPolygons;

            XYRestrictionIndices res = new XYRestrictionIndices();
            var se = grid.GetBoundingStartEnd(box);
            Point3I StartIndex = se.Item1;
            Point3I EndIndex = se.Item2;
            
            // The point test is built only when blockers exist, so a null validPoint skips both
            // filtering steps below.
            Func<double, double, bool> validPoint = region?.XYBlockers == null || region.XYBlockers.Count == 0 ? null : new Func<double, double, bool>(region.GetRegionsContainsPointXY());

            if (buildXPrimary)
            {
                res.ValidXs = grid.GetIntArray((StartIndex.X, EndIndex.X));
                if (XYRestriction == null || XYRestriction.Count() == 0)
                {
                    int[] Yindices = grid.GetIntArray((StartIndex.Y, EndIndex.Y));
                    // Every row refers to the same Yindices array instance, so modifying one row
                    // in place would change all of them.
                    res.ValidYsForEachX = Enumerable.Range(StartIndex.X, EndIndex.X - StartIndex.X + 1).Select((a) => Yindices).ToArray();
                }
                else
                {
                    res.ValidYsForEachX = grid.PolygonYRanges(XYRestriction, Enumerable.Range(StartIndex.X, EndIndex.X - StartIndex.X + 1).Select(i => grid.XPositions[i]).ToArray());
                }

                if (validPoint != null)
                {
                    Func<VPoint2D, bool> validPoint2D = (p) => validPoint(p.X, p.Y);
                    // k is the row position and recovers the column's X index from ValidXs.
                    // Filtering creates new arrays, so the shared rows above are not altered.
                    res.ValidYsForEachX = res.ValidYsForEachX.SelectIndices((k, X) => X.Where(j => validPoint2D(grid.PixelToWorld2D(res.ValidXs[k], j))).ToArray()).ToArray();
                }
            }

            if (buildYPrimary)
            {
                res.ValidYs = grid.GetIntArray((StartIndex.Y, EndIndex.Y));

                if (XYRestriction == null || XYRestriction.Count() == 0)
                {
                    int[] Xindices = grid.GetIntArray((StartIndex.X, EndIndex.X));
                    // As above, every row shares the single Xindices array.
                    res.ValidXsForEachY = Enumerable.Range(StartIndex.Y, EndIndex.Y - StartIndex.Y + 1).Select((a) => Xindices).ToArray();
                }
                else
                {
                    res.ValidXsForEachY = grid.PolygonXRanges(XYRestriction, Enumerable.Range(StartIndex.Y, EndIndex.Y - StartIndex.Y + 1).Select(j => grid.YPositions[j]).ToArray());
                }

                if (validPoint != null)
                {
                    Func<VPoint2D, bool> validPoint2D = (p) => validPoint(p.X, p.Y);
                    // Same filter per row, with k giving the Y index through ValidYs.
                    res.ValidXsForEachY = res.ValidXsForEachY.SelectIndices((k, Y) => Y.Where(i => validPoint2D(grid.PixelToWorld2D(i, res.ValidYs[k]))).ToArray()).ToArray();
                }
            }

            return res;
        }
    }
}
