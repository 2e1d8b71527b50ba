/*
 * Lays a regular grid of sample points over a 2D box, widened or narrowed by whole multiples of
 * the spacing on each side, and maps between world coordinates and integer pixel indices. Every
 * public constructor except the empty one funnels into the one taking raw bounds. That constructor
 * fills the index and position arrays and the bounding box. When a predicate is given it also
 * fills a per-point boolean mask held as an ImmutableArray2D indexed [x, y]. World-to-pixel
 * lookups scan all positions for the nearest one, so points off the grid snap to an edge index,
 * while pixel-to-world throws on out-of-range indices.
 */
using MoreLinq;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace MathUtils.Geometry
{
    // No particular orientation relative to world
    public class GridArea
    {
        /// <summary>
        /// Sample x coordinates, starting at the widened minimum and stepping by XSpacing; entry i
        /// belongs to index i.
        /// </summary>
        public ImmutableArray<double> XPositions { get; protected set; }
        public ImmutableArray<double> YPositions { get; protected set; }
        /// <summary>
        /// Filled as 0..n-1 by the constructor, so an index is also a position into XPositions;
        /// kept as a sequence for the nearest-position searches.
        /// </summary>
        public ImmutableArray<int> XIndices { get; protected set; }
        public ImmutableArray<int> YIndices { get; protected set; }
        public double XSpacing { get; protected set; }
        public double YSpacing { get; protected set; }

        // Bounding box reflecting min and max positions rather than indices
        public BoundingBox2D BoundingBox { get; protected set; }

        /// <summary>
        /// Null when no predicate was given; otherwise mask[xi, yi] holds the predicate's result at
        /// XPositions[xi], YPositions[yi].
        /// </summary>
        public ImmutableArray2D<bool>? OptionalMask { get { return optionalMask; } }

        private readonly ImmutableArray2D<bool>? optionalMask;

        /// <summary>
        /// Leaves every property at its default; the protected setters let a derived class fill
        /// them in.
        /// </summary>
        public GridArea()
        {
        }

        /// <summary>
        /// Spacing is box length over sample count, e.g. LengthX 10 with 4 samples gives 2.5 and
        /// positions at min + 0, 2.5, 5 and 7.5.
        /// </summary>
        public static GridArea FromNumSamples(BoundingBox2D box, int numPositionsX, int numPositionsY, Func<VPoint2D, bool> showPixel = null)
        {
            var xspacing = box.LengthX / numPositionsX;
            var yspacing = box.LengthY / numPositionsY;
            return new GridArea(box, xspacing, yspacing, showPixel);
        }

        /// <summary>
        /// Covers the box exactly, with no offset on any side.
        /// </summary>
        public GridArea(BoundingBox2D box, double XSpacing, double YSpacing, Func<VPoint2D, bool> showPixel = null)
            : this(box, XSpacing, YSpacing, 0, 0, 0, 0, showPixel) { }

        public GridArea(BoundingBox2D box, double XSpacing, double YSpacing, int minXoffset, int maxXoffset, int minYoffset, int maxYoffset, Func<VPoint2D, bool> showPixel = null)
            : this(box.MinCorner.X, box.MaxCorner.X, box.MinCorner.Y, box.MaxCorner.Y, XSpacing, YSpacing, minXoffset, maxXoffset, minYoffset, maxYoffset, showPixel)
        {
        }

        public GridArea(double xmin, double xmax, double ymin, double ymax, double XSpacing, double YSpacing, int minXoffset, int maxXoffset, int minYoffset, int maxYoffset, Func<VPoint2D, bool> showPixel = null)
        {
            this.XSpacing = XSpacing;
            this.YSpacing = YSpacing;
            // Offsets count whole spacings: a negative min offset or a positive max offset widens
            // the span, and the opposite signs shrink it.
            var fullxmin = xmin + minXoffset * XSpacing;
            var fullymin = ymin + minYoffset * YSpacing;
            var fullxmax = xmax + maxXoffset * XSpacing;
            var fullymax = ymax + maxYoffset * YSpacing;

            // The count is span over spacing rounded up, so the max itself is not sampled: span 10
            // at spacing 3 gives 4 indices at 0, 3, 6, 9, and with offsets -1 and +1 the span
            // becomes -3..13, giving 6 indices at -3, 0, 3, 6, 9, 12.
            XIndices = Enumerable.Range(0, (int)Math.Ceiling((fullxmax - fullxmin) / XSpacing)).ToImmutableArray();
            YIndices = Enumerable.Range(0, (int)Math.Ceiling((fullymax - fullymin) / YSpacing)).ToImmutableArray();
            XPositions = XIndices.Select(v => fullxmin + v * XSpacing).ToImmutableArray();
            YPositions = YIndices.Select(v => fullymin + v * YSpacing).ToImmutableArray();

            // The box pairs the min corners with the min offsets and the max corners with the max
            // offsets, so it matches the expanded span.
            BoundingBox = new BoundingBox2D(
                xmin + minXoffset * XSpacing,
                ymin + minYoffset * YSpacing,
                xmax + maxXoffset * XSpacing,
                ymax + maxYoffset * YSpacing
            );

            // Arrays of indices don't need to be stored because we can assume that if a pixel is included it'll be below
            if (showPixel == null)
            {
                optionalMask = null;
            }
            else
            {
                // Built x-major: for each x every y is visited, giving flat index xi * yc + yi,
                // which is what ImmutableArray2D's [i, j] with Dim1 = yc reads back.
                var xc = XIndices.Length;
                var yc = YIndices.Length;
                var builder = ImmutableArray.CreateBuilder<bool>(xc * yc);
                for (int xi = 0; xi < xc; xi++)
                {
                    var x = XPositions[xi];
                    for (int yi = 0; yi < yc; yi++)
                    {
                        var y = YPositions[yi];
                        // showPixel runs once per grid point, xc * yc calls in all.
                        builder.Add(showPixel(new VPoint2D(x, y)));
                    }
                }
                optionalMask = new ImmutableArray2D<bool>(xc, yc, builder.ToImmutable());
            }
        }

        public VPoint2I WorldToPixel(VPoint2D p)
        {
            return WorldToPixel(p.X, p.Y);
        }

        public VPoint2I WorldToPixel(devDept.Geometry.Point2D p)
        {
            return WorldToPixel(p.X, p.Y);
        }

        public VPoint2I WorldToPixel(devDept.Geometry.Point3D p)
        {
            return WorldToPixel(p.X, p.Y);
        }

        public VPoint2I WorldToPixel(VPoint3D p)
        {
            return WorldToPixel(p.X, p.Y);
        }

        /// <summary>
        /// Each axis is searched on its own by a linear scan. MinBy yields every index tied for the
        /// smallest distance and First takes the lowest, so x = 1.5 between samples at 0 and 3 maps
        /// to index 0. An axis with no positions makes First throw.
        /// </summary>
        public VPoint2I WorldToPixel(double x, double y)
        {
            var closestXindex = XIndices.MinBy(i => Math.Abs(x - XPositions[i])).First();
            var closestYindex = YIndices.MinBy(i => Math.Abs(y - YPositions[i])).First();
            return new VPoint2I(closestXindex, closestYindex);
        }

        /// <summary>
        /// Same nearest-position search as WorldToPixel, for the x axis alone.
        /// </summary>
        public int WorldToPixel_X(double x)
        {
            var closestXindex = XIndices.MinBy(i => Math.Abs(x - XPositions[i])).First();
            return closestXindex;
        }

        public int WorldToPixel_Y(double y)
        {
            var closestYindex = YIndices.MinBy(i => Math.Abs(y - YPositions[i])).First();
            return closestYindex;
        }

        /// <summary>
        /// Unlike WorldToPixel this does not snap: any index outside the arrays throws
        /// ArgumentException.
        /// </summary>
        public VPoint2D PixelToWorld(int xIndex, int yIndex)
        {
            if (xIndex < 0 || yIndex < 0 || xIndex >= XPositions.Length || yIndex >= YPositions.Length)
            {
                throw new ArgumentException();
            }
            return new VPoint2D(XPositions[xIndex], YPositions[yIndex]);
        }

        /// <summary>
        /// Extends the outermost samples by half a spacing so the range covers whole cells centred
        /// on them: positions 0..9 at spacing 3 give (-1.5, 10.5). dim 0 is x, 1 is y; anything
        /// else throws.
        /// </summary>
        private (double dmin, double dmax) BoundingDimMinMax(int dim)
        {
            var xbuffer = XSpacing / 2;
            var ybuffer = YSpacing / 2;
            switch (dim)
            {
                case 0:
                    return (XPositions.First() - xbuffer, XPositions.Last() + xbuffer);
                case 1:
                    return (YPositions.First() - ybuffer, YPositions.Last() + ybuffer);
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// dims picks which grid axis supplies the box's x and which its y, so (0, 1) keeps the
        /// grid's orientation and (1, 0) swaps it; unlike BoundingBox, it is sized from the sample
        /// cells.
        /// </summary>
        public BoundingBox2D GetBoundingBox2D((int dim1, int dim2) dims)
        {
            var dim1 = BoundingDimMinMax(dims.dim1);
            var dim2 = BoundingDimMinMax(dims.dim2);
            return new BoundingBox2D(dim1.dmin, dim2.dmin, dim1.dmax, dim2.dmax);
        }
    }
}
