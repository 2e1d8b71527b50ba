/*
 * Builds the dimension and angle annotations for a weld bevel cross-section. The frame puts the
 * top face at y=0, the bottom face at y=-Thickness and the centre line at x=0. The per-region
 * generators yield DimResult items for the left half, each tagged with a DimPos bucket.
 * AddDimsToLeftSide merges them, adds an overall thickness dimension, drops zero-length and
 * equal-length duplicates, and stacks each outer bucket by assigning BarHeight.
 * AddWeldDimensionsToLayer is the entry point: for an asymmetric weld it also builds the right
 * side in mirrored left coordinates and flips it back about the origin; otherwise it mirrors only
 * the inside items onto the right.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiraRa;

using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.Services.Extensions;
using MoreLinq;

namespace ZennoRia.UTObjects.Weld
{
    public static class WeldDimensionHelper
    {
        /// <summary>
        /// Returns a clone of a dimension or an angle, mirrored about x=0 by negating the X of its
        /// defining points; any other graphic type throws NotSupportedException.
        /// </summary>
        public static esgGraphic Flipped(esgGraphic grf)
        {
            if (grf is esgDimension)
            {
                var dim = grf.Clone() as esgDimension;
                dim.Start.X = -dim.Start.X;
                dim.End.X = -dim.End.X;
                return dim;
            }
            else if (grf is esgAngle)
            {
                var agl = grf.Clone() as esgAngle;
                agl.Start.X = -agl.Start.X;
                agl.Center.X = -agl.Center.X;
                agl.End.X = -agl.End.X;
                return agl;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reverses a dimension by swapping its end points and negates BarHeight along with it;
        /// used only on BottomLeft dims of an asymmetric weld, after their heights are set.
        /// </summary>
        private static void FlipTextSide(esgDimension dim)
        {
            var temp = dim.Start;
            dim.Start = dim.End;
            dim.End = temp;
            dim.BarHeight = -dim.BarHeight;
        }

        /// <summary>
        /// Pairs a generated graphic with its layout bucket. MaxTopHeight and MaxBottomHeight stay
        /// 0 except on cap dimensions, where they carry the cap height so the top or bottom row is
        /// raised clear of it.
        /// </summary>
        private class DimResult
        {
            public esgGraphic Graphic;
            public DimPos Position;
            public double MaxTopHeight = 0;
            public double MaxBottomHeight = 0;

            public DimResult(esgGraphic grf, DimPos position)
            {
                Graphic = grf;
                Position = position;
            }
        }

        /// <summary>
        /// TopLeft and BottomLeft hold horizontal dims on the top and bottom faces, LeftTop and
        /// LeftBottom hold vertical dims, and Inside holds items that are not stacked, such as
        /// angles and radius dims.
        /// </summary>
        private enum DimPos
        {
            TopLeft,
            LeftTop,
            LeftBottom,
            BottomLeft,
            Inside
        }

        private static DimResult AddDim(DimPos position, esgDimension dim)
        {
            dim.TextScale = 0.5f;
            dim.LineScale = 0.5f;
            return new DimResult(dim, position);
        }

        /// <summary>
        /// Inside dims get BarHeight 0 and keep it, because processDims only sets heights for the
        /// four outer buckets.
        /// </summary>
        private static DimResult AddInsideDim(esgDimension dim)
        {
            dim.TextScale = 0.5f;
            dim.LineScale = 0.5f;
            dim.BarHeight = 0;
            return new DimResult(dim, DimPos.Inside);
        }

        private static DimResult AddAngle(esgPoint start, esgPoint center, esgPoint end)
        {
            var angle = new esgAngle(start, center, end);
            angle.TextScale = 0.5f;
            angle.TextLevelled = true;
            angle.LineScale = 0.5f;
            return new DimResult(angle, DimPos.Inside);
        }

        /// <summary>
        /// Mirrors a point across x=0, returning a new point.
        /// </summary>
        private static esgPoint FlipH(esgPoint p)
        {
            return new esgPoint(-p.X, p.Y);
        }

        /// <summary>
        /// Walks the regions from root fills up through root, hot pass, fills and upper fill.
        /// Horizontal dims run from a region point's X to x=0 on a face, and vertical dims run from
        /// a region point to the face above or below it. Each angle is measured at the lower point,
        /// between the bevel edge and the vertical through that point.
        /// </summary>
        private static IEnumerable<DimResult> AddStandardWeldToLeftSide(SubjectPiece piece, esgAdvancedWeldBevel.StandardWeld weld)
        {
            if (weld == null)
                yield break;

            foreach (var rootFill in weld._rootFills)
            {
                yield return AddDim(DimPos.BottomLeft, new esgDimension(rootFill.PointBottom.X, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
                yield return AddDim(DimPos.LeftBottom, new esgDimension(rootFill.PointTop.X, rootFill.PointTop.Y, rootFill.PointTop.X, -piece.Thickness, 0.8f, ""));
                yield return AddAngle(new esgPoint(rootFill.PointBottom.X, rootFill.PointBottom.Y), new esgPoint(rootFill.PointTop.X, rootFill.PointTop.Y), new esgPoint(rootFill.PointTop.X, rootFill.PointBottom.Y));
            }

            // Set only when the root has a positive gap; the hot pass uses it to decide whether a
            // positive landing width is dimensioned.
            var rootGap = false;
            if (weld._root != null)
            {
                var root = weld._root;
                if (weld._root.GapWidth > 0)
                {
                    yield return AddDim(DimPos.BottomLeft, new esgDimension(root.PointBottom.X, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
                    rootGap = true;
                }
                yield return AddDim(DimPos.LeftBottom, new esgDimension(root.PointTop.X, root.PointTop.Y, root.PointTop.X, -piece.Thickness, 0.8f, ""));
            }

            if (weld._hotPass != null)
            {
                if (weld._hotPass is WeldBevelRegionHotPassJType)
                {
                    var hotPass = (WeldBevelRegionHotPassJType)weld._hotPass;
                    yield return AddDim(DimPos.BottomLeft, new esgDimension(hotPass.PointTop.X, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
                    yield return AddDim(DimPos.BottomLeft, new esgDimension(hotPass.PointBottom.X, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
                    yield return AddDim(DimPos.LeftTop, new esgDimension(hotPass.PointBottom.X, hotPass.PointBottom.Y, hotPass.PointBottom.X, 0, 0.8f, ""));
                    yield return AddInsideDim(new esgDimension(FlipH(hotPass.PointRadius), FlipH(hotPass.PointCenter), 0, 0.8f, ""));
                    // A positive landing is dimensioned only with a root gap; a zero landing, or a
                    // positive one without a gap, gets no dimension.
                    if (hotPass.LandingWidth > 0 & rootGap)
                    {
                        yield return AddInsideDim(new esgDimension(hotPass.PointBottom.X, hotPass.PointBottom.Y, (hotPass.PointBottom.X + hotPass.LandingWidth), hotPass.PointBottom.Y, 0.8f, ""));
                    }
                    else if (hotPass.LandingWidth < 0)
                    {
                        // A negative landing is drawn over a positive span and labelled with the
                        // signed value; e.g. PointBottom.X = -4 and LandingWidth = -1.5 give a dim
                        // from -4 to -2.5 shown as -1.5.
                        yield return AddInsideDim(new esgDimension(hotPass.PointBottom.X, hotPass.PointBottom.Y, (hotPass.PointBottom.X - hotPass.LandingWidth), hotPass.PointBottom.Y, 0.8f, "") { OverrideLength = hotPass.LandingWidth });
                    }
                }
                else if (weld._hotPass is WeldBevelRegionHotPassVType)
                {
                    var hotPass = (WeldBevelRegionHotPassVType)weld._hotPass;
                    yield return AddDim(DimPos.BottomLeft, new esgDimension(hotPass.PointTop.X, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
                    yield return AddDim(DimPos.BottomLeft, new esgDimension(hotPass.PointBottom.X, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
                    yield return AddDim(DimPos.LeftTop, new esgDimension(hotPass.PointBottom.X, hotPass.PointBottom.Y, hotPass.PointBottom.X, 0, 0.8f, ""));
                    yield return AddAngle(new esgPoint(hotPass.PointTop.X, hotPass.PointTop.Y), new esgPoint(hotPass.PointBottom.X, hotPass.PointBottom.Y), new esgPoint(hotPass.PointBottom.X, hotPass.PointTop.Y));
                }
            }

            foreach (var fill in weld._fills)
            {
                yield return AddDim(DimPos.TopLeft, new esgDimension(fill.PointTop.X, 0, 0, 0, 0.8f, ""));
                yield return AddDim(DimPos.LeftTop, new esgDimension(fill.PointBottom.X, fill.PointBottom.Y, fill.PointBottom.X, 0, 0.8f, ""));
                yield return AddAngle(new esgPoint(fill.PointTop.X, fill.PointTop.Y), new esgPoint(fill.PointBottom.X, fill.PointBottom.Y), new esgPoint(fill.PointBottom.X, fill.PointTop.Y));
            }

            if (weld._upperFill != null)
            {
                var upper = weld._upperFill;
                yield return AddDim(DimPos.TopLeft, new esgDimension(upper.PointTop.X, 0, 0, 0, 0.8f, ""));
                yield return AddDim(DimPos.LeftTop, new esgDimension(upper.PointBottom.X, upper.PointBottom.Y, upper.PointBottom.X, 0, 0.8f, ""));
                yield return AddAngle(new esgPoint(upper.PointTop.X, upper.PointTop.Y), new esgPoint(upper.PointBottom.X, upper.PointBottom.Y), new esgPoint(upper.PointBottom.X, upper.PointTop.Y));
            }

        }

        /// <summary>
        /// Reads the caps from piece.AdvancedWeldBevel, not from the region set passed to the other
        /// generators. For the right side the cap line's far end is negated, so the dim is built in
        /// left-side coordinates like the regions from GetWeldRightSide.
        /// </summary>
        private static IEnumerable<DimResult> AddTopBottomCapLeftSide(SubjectPiece piece, bool isRightSide)
        {
            if (!piece.HasAdvancedWeld)
                yield break;

            var esgWeld = piece.AdvancedWeldBevel;

            if (esgWeld.HasTopCap)
            {
                var topLine = esgWeld.BuildTopCapLine(piece);
                var x = isRightSide ? -topLine.End.X : topLine.Start.X;
                var dim = AddDim(DimPos.TopLeft, new esgDimension(new esgPoint(x, 0), new esgPoint(0, 0), 0, 0.8f, ""));
                dim.MaxTopHeight = esgWeld.TopCap.Height;
                yield return dim;
            }
            if (esgWeld.HasBottomCap)
            {
                var bottomLine = esgWeld.BuildBottomCapLine(piece, true);
                var x = isRightSide ? -bottomLine.Start.X : bottomLine.End.X;
                var dim = AddDim(DimPos.BottomLeft, new esgDimension(new esgPoint(x, -piece.Thickness), new esgPoint(0, -piece.Thickness), 0, 0.8f, ""));
                dim.MaxBottomHeight = esgWeld.BottomCap.Height;
                yield return dim;
            }
        }

        private static IEnumerable<DimResult> AddHAZLeftSide(SubjectPiece piece, bool isRightSide)
        {
            if (!piece.HasAdvancedWeld)
                yield break;

            var esgWeld = piece.AdvancedWeldBevel;

            if (piece.HAZWidth > 0)
            {
                // The HAZ edge is found by projecting the weld's outer corner points by HAZWidth,
                // with angle 180 on the left or 0 on the right; the right result is negated into
                // left coordinates.
                var topX = !isRightSide ? esgWeld.TopLeftPoint.Project(piece.HAZWidth, 180).X : -esgWeld.TopRightPoint.Project(piece.HAZWidth, 0).X;
                var bottomX = !isRightSide ? esgWeld.BottomLeftPoint.Project(piece.HAZWidth, 180).X : -esgWeld.BottomRightPoint.Project(piece.HAZWidth, 0).X;

                yield return AddDim(DimPos.TopLeft, new esgDimension(topX, 0, 0, 0, 0.8f, ""));

                yield return AddDim(DimPos.BottomLeft, new esgDimension(bottomX, -piece.Thickness, 0, -piece.Thickness, 0.8f, ""));
            }
        }

        /// <summary>
        /// Collects all left-side items, then lays out each outer bucket, returning the stacked
        /// outer dims followed by the inside items. The work runs at call time, so the DimResult
        /// objects returned are the same ones the caller later flips.
        /// </summary>
        private static IEnumerable<DimResult> AddDimsToLeftSide(SubjectPiece piece, esgAdvancedWeldBevel.StandardWeld weld, bool isRightSide, bool asymmetric)
        {
            var dims = AddStandardWeldToLeftSide(piece, weld)
                .Concat(AddTopBottomCapLeftSide(piece, isRightSide))
                .Concat(AddHAZLeftSide(piece, isRightSide)).ToList();
            
            // The overall thickness dim joins the vertical column that already has more dims, with
            // LeftTop taking a tie; e.g. two LeftTop and one LeftBottom put it in LeftTop.
            if (dims.Where(d => d.Position == DimPos.LeftTop).Count() >= dims.Where(d => d.Position == DimPos.LeftBottom).Count())
                dims.Add(AddDim(DimPos.LeftTop, new esgDimension(0, -piece.Thickness, 0, 0, 0.8f, "")));
            else
                dims.Add(AddDim(DimPos.LeftBottom, new esgDimension(0, 0, 0, -piece.Thickness, 0.8f, "")));
            
            var leftSmall = dims.Where(d => d.Position == DimPos.TopLeft || d.Position == DimPos.BottomLeft).Select(d => d.Graphic).OfType<esgDimension>();
            // With no TopLeft or BottomLeft dimension the widest length is taken as 0.
            var maxLeft = leftSmall.Select(d => d.Length).DefaultIfEmpty().Max();
            // Both maxima are 0 unless a cap dim is present, since only cap dims set these fields.
            var maxTop = dims.Max(d => d.MaxTopHeight);
            var maxBottom = dims.Max(d => d.MaxBottomHeight);
            
            var outerDims = dims.Where(d => d.Position != DimPos.Inside).ToList();
            var innerDims = dims.Where(d => d.Position == DimPos.Inside).ToList();

            // Lengths that round to 0.00 are dropped, for instance a fill whose PointTop.X is 0.
            // Every outer item is built by AddDim with an esgDimension, so the cast is not null
            // here.
            var outerDimsVisible = outerDims.Where(d => Math.Round(((d.Graphic as esgDimension).Length), 2) > 0).ToList();
            var uniqueDimensions = new List<DimResult>();

            Action<DimPos, Func<int, esgDimension, double>> processDims = (pos, getHeight) =>
            {
                // Keyed by length: of several dims in one bucket with equal length, only the last
                // one added is kept. Index i counts from the shortest, so shorter dims sit nearest
                // the part.
                var lengthDimDict = new SortedDictionary<double, DimResult>();

                foreach (var d in outerDimsVisible.Where(d => d.Position == pos))
                {
                    lengthDimDict[(d.Graphic as esgDimension).Length] = d;
                }

                if (pos == DimPos.BottomLeft & asymmetric)
                {
                    // For asymmetric bottom rows the order is reversed so the longest gets i = 0,
                    // then each dim is reversed by FlipTextSide. With maxBottom 0 and two dims,
                    // the longest ends with BarHeight 1 and the shorter with 3.
                    lengthDimDict.Values.Reverse().ForEach((i, dim) => (dim.Graphic as esgDimension).BarHeight = getHeight(i, dim.Graphic as esgDimension));
                    lengthDimDict.Values.ForEach(d => FlipTextSide(d.Graphic as esgDimension));
                }
                else
                {
                    lengthDimDict.Values.ForEach((i, dim) =>(dim.Graphic as esgDimension).BarHeight = getHeight(i, dim.Graphic as esgDimension));
                }
                
                uniqueDimensions.AddRange(lengthDimDict.Values);
            };

            // Rows are 2 apart, starting 1 beyond the cap; e.g. maxTop 0.5 with three lengths
            // gives bar heights 1.5, 3.5 and 5.5.
            processDims(DimPos.TopLeft, (i, dim) => maxTop + 1 + i * 2);
            processDims(DimPos.BottomLeft, (i, dim) => -maxBottom - 1 - i * 2);
            // The vertical columns start 3 beyond the widest horizontal dim and fold in each dim's
            // own Start.X. For example, for LeftTop with maxLeft 10 and i = 0, dims at x = -4 and
            // x = -6 get 9 and 7, differing by their x gap.
            processDims(DimPos.LeftBottom, (i, dim) => -maxLeft - 3 - dim.Start.X - i * 2);
            processDims(DimPos.LeftTop, (i, dim) => maxLeft + 3 + dim.Start.X + i * 2);

            // Inside items are appended unstacked and unfiltered, so zero-length or equal-length
            // inside dims are kept.
            return uniqueDimensions.Concat(innerDims.Select(d=>d));
        }

        /// <summary>
        /// Nothing is built until the result is enumerated, and a null weld yields nothing.
        /// </summary>
        public static IEnumerable<esgGraphic> AddWeldDimensionsToLayer(SubjectPiece piece, esgAdvancedWeldBevel weld)
        {
            if (weld == null)
                yield break;

            // Asymmetric requires an advanced weld, regions and at least one asymmetric region;
            // only then is a separate right side built.
            var asymmetric = piece.HasAdvancedWeld && weld.HasRegions & weld.StandardWeldRegions.AnyAsymmetric;
            var left = AddDimsToLeftSide(piece, weld.StandardWeldRegions, false, asymmetric);
            if (asymmetric)
            {
                var right = AddDimsToLeftSide(piece, weld.StandardWeldRegions.GetWeldRightSide(), true, asymmetric);

                foreach (var d in right)
                {
                    // Right-side items were built in mirrored left coordinates, so flipping about
                    // the origin places them to the right of the centre line.
                    d.Graphic.FlipH(esgPoint.Origin00);
                    yield return d.Graphic;
                }
            }
            else
            {
                // For a symmetric weld only the inside items are mirrored to the right, and the
                // outer dims stay on the left. The flip mutates the graphics held in left, so the
                // loop below yields the flipped ones.
                foreach (var d in left.Where(d=>d.Position == DimPos.Inside))
                    d.Graphic.FlipH(esgPoint.Origin00);
            }

            foreach (var d in left)
                yield return d.Graphic;
        }
    }
}
