/*
 * Builds 2D projection images from a 3D scan grid by collapsing one axis, keeping either the
 * largest magnitude or the average magnitude along it. BuildImage picks a builder from an axis
 * pair, and each builder takes index bounds from the region's Box. When the region has no XY
 * polygons and a cache exists, the builder reads from the cache. Otherwise it walks the X/Y
 * indices that GridVolumeHelpers.BuildXYRestriction allows. With Max, the constructor precomputes
 * a full XY image, and later XY builds that span every Z level copy from it.
 */
using NDTLib.Imaging;
using System;
using System.Runtime.Serialization;
using System.Linq;
using MathUtils;
using MathUtils.Geometry.Primitives;

namespace AssistedAnalysis
{
    public class ImageBuilder : IImageBuilder
    {
        /// <summary>
        /// Max keeps the largest magnitude along the collapsed axis; Average sums the magnitudes
        /// and the builders then divide by the sample count.
        /// </summary>
        public enum DataOperation
        {
            Max,
            Average
        }

        public DataOperation Operation;
        public IImageDataSource ScanBuilder;
        public ImageDataCache2<float> Cache;
        public float[,] XYData;
        public static float[,,] ascans;
        public static int[,] beamIndexes;
        public static int[,] ascanIndexes;

        /// <summary>
        /// For Average this returns a plain sum, so every caller has to divide afterwards.
        /// Accumulators start from the float array default of 0, which works for both operations
        /// because the inputs are magnitudes.
        /// </summary>
        private static Func<float,float,float> GetOperation(DataOperation op)
        {
            if (op == DataOperation.Max)
            {
                return (a, b) => Math.Max(a, b);
            }
            else return (a, b) => a + b;
        }

        /// <summary>
        /// We need to rebuild the buildcache after serialization since functions are not serializable!
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Cache delegates are not serializable, so both are reattached here. When the instance
            // was built without a cache there is nothing to restore.
            if (Cache != null)
            {
                Cache._getDataValue = (int[] idx) => GetPixelValue(idx[0], idx[1], idx[2]);
                Cache._op = GetOperation(Operation);
            }
        }

        public ImageBuilder() { }

        public ImageBuilder(IImageDataSource scanBuilder, DataOperation operation, bool buildCache)
        {
            this.ScanBuilder = scanBuilder;
            this.Operation = operation;
            if (buildCache)
            {
                // The cache spans the whole grid, one dimension per axis, and reads through
                // GetPixelValue, so cached values are magnitudes as well.
                Cache = new ImageDataCache2<float>(
                    new int[] { Grid.XPositions.Length, Grid.YPositions.Length, Grid.ZPositions.Length },
                    (int[] idx) => GetPixelValue(idx[0], idx[1], idx[2]), 
                    GetOperation(Operation), 
                    3);
            }
            else this.Cache = null;

            // Passing no region means the full grid. Because Cache is already assigned, a cached
            // builder fills XYData from the cache; otherwise the direct loop runs and also sets
            // MaxValueIfMax.
            if (operation == DataOperation.Max)
            {
                XYData = BuildImageXY();
            }
        }

        /// <summary>
        /// Stays NaN until BuildImageXY runs its direct loop, which resets it and then raises it to
        /// the largest magnitude read.
        /// </summary>
        public float MaxValueIfMax = float.NaN;

        GridVolume Grid { get { return ScanBuilder.Grid; } }

        float GetPixelValue(int ix, int iy, int iz)
        {
            // Missing samples read as zero, and the sign is dropped, so every image value is
            // non-negative.
            return Math.Abs(ScanBuilder.GetDataAtOrZero(ix, iy, iz));
        }

        public delegate TAcc AggregateDelegate<TAcc, T>(TAcc acc, T val);

        /// <summary>
        /// Folds the signed values from GetDataAt, unlike the image builders, seeding with seed and
        /// visiting X, then Y, then Z. First throws if the restriction leaves no valid X.
        /// </summary>
        public TAcc Aggregate<TAcc>(DataRegion region, AggregateDelegate<TAcc, float> f, TAcc seed)
        {
            var (bstart, bend) = Grid.GetBoundingStartEnd(region?.Box);
            XYRestrictionIndices validIndices = GridVolumeHelpers.BuildXYRestriction(Grid, true, false, region);
            var indexOffsetX = validIndices.ValidXs.First();

            var acc = seed;
            foreach (int ix in validIndices.ValidXs)
            {
                // ValidYsForEachX is indexed relative to the first valid X; for example, if
                // ValidXs starts at 4, then ix 6 reads entry 2.
                foreach (int iy in validIndices.ValidYsForEachX[ix - indexOffsetX])
                {
                    for (int iz = bstart.Z; iz <= bend.Z; iz++)
                    {
                        float val = ScanBuilder.GetDataAt(ix, iy, iz);
                        acc = f(acc, val);
                    }
                }
            }

            return acc;
        }

        public float[,] BuildImage((int, int) dims, DataRegion region = null)
        {
            // The pair gives the (row, column) axes of the result, with 0 = X, 1 = Y and 2 = Z;
            // for example, (2, 0) returns an array indexed [z, x]. Any other pair throws.
            if (dims.Equals((2, 0)))
            {
                return BuildImageZX(region);
            }
            else if (dims.Equals((2, 1)))
            {
                return BuildImageZY(region);
            }
            else if (dims.Equals((0, 1)))
            {
                return BuildImageXY(region);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        private float[,] BuildImageZY(DataRegion region = null)
        {
            var (bstart, bend) = Grid.GetBoundingStartEnd(region?.Box);

            if (Cache != null)
            {
                // The cache is used only when no polygon restricts XY, so the index bounds from
                // Box are the only limit here.
                if(region?.XYPolygons == null || (region != null && region.XYPolygons.Count() == 0))
                {
                    // Each cached cell holds a sum over X; for example, bstart.X = 2 and bend.X =
                    // 5 give 4 samples to divide by.
                    var numXs = bend.X - bstart.X + 1;
                    // The loop below indexes d with absolute grid indices, starting at bstart.
                    var d = (float[,])Cache.GetData(bstart.ToArray(), bend.ToArray(), new[] { 2, 1 });
                    if (Operation == DataOperation.Average)
                    {
                        for (int iz = bstart.Z; iz <= bend.Z; iz++)
                        {
                            for (int iy = bstart.Y; iy <= bend.Y; iy++)
                            {
                                d[iz, iy] /= numXs;
                            }
                        }
                    }
                    return d;
                }
            }

            var operation = GetOperation(Operation);
            // Sized to the whole grid, so cells outside the region stay 0.
            var arr = new float[ScanBuilder.Grid.ZIndices.Length, Grid.YPositions.Length];
            XYRestrictionIndices validIndices = GridVolumeHelpers.BuildXYRestriction(Grid, false, true, region);
            // ValidXsForEachY is indexed relative to the first valid Y.
            var indexOffsetY = validIndices.ValidYs.First();
            for (int iz = bstart.Z; iz <= bend.Z; iz++)
            {
                foreach (int iy in validIndices.ValidYs)
                {
                    foreach (int ix in validIndices.ValidXsForEachY[iy - indexOffsetY])
                    {
                        arr[iz, iy] = operation(arr[iz, iy], GetPixelValue(ix, iy, iz));
                    }
                    if (Operation== DataOperation.Average)
                    {
                        // Divides by the number of X samples that actually fell inside this Y row;
                        // for example, 3 samples summing to 6 give 2.
                        arr[iz, iy] /= validIndices.ValidXsForEachY[iy - indexOffsetY].Count();
                    }
                }
            }

            return arr;
        }

        private float[,] BuildImageZX(DataRegion region = null)
        {
            // Mirrors BuildImageZY with the roles of X and Y swapped.
            var (bstart, bend) = Grid.GetBoundingStartEnd(region?.Box);

            if (Cache != null)
            {
                if (region?.XYPolygons == null || (region != null && region.XYPolygons.Count() == 0))
                {
                    // Every cell in the cached range collapses the same span of Y indices, so one
                    // divisor fits all cells.
                    var numYs = bend.Y - bstart.Y + 1;
                    var d = (float[,])Cache.GetData(bstart.ToArray(), bend.ToArray(), new[] { 2, 0 });
                    if (Operation == DataOperation.Average)
                    {
                        for (int iz = bstart.Z; iz <= bend.Z; iz++)
                        {
                            for (int ix = bstart.X; ix <= bend.X; ix++)
                            {
                                d[iz, ix] /= numYs;
                            }
                        }
                    }
                    return d;
                }
            }

            var operation = GetOperation(Operation);
            var arr = new float[ScanBuilder.Grid.ZIndices.Length, Grid.XPositions.Length];
            // Restricts by X first so that each X column lists its valid Ys.
            XYRestrictionIndices validIndices = GridVolumeHelpers.BuildXYRestriction(Grid, true, false, region);
            var indexOffsetX = validIndices.ValidXs.First();

            for (int iz = bstart.Z; iz <= bend.Z; iz++)
            {
                foreach (int ix in validIndices.ValidXs)
                {
                    foreach (int iy in validIndices.ValidYsForEachX[ix - indexOffsetX])
                    {
                        arr[iz, ix] = operation(arr[iz, ix], GetPixelValue(ix, iy, iz));
                    }
                    if (Operation == DataOperation.Average)
                    {
                        // The divisor is the number of Ys inside the region for this X, not the
                        // grid height.
                        arr[iz, ix] /= validIndices.ValidYsForEachX[ix - indexOffsetX].Count();
                    }
                }
            }

            return arr;
        }

        private float[,] BuildImageXY(DataRegion region = null)
        {
            var (bstart, bend) = Grid.GetBoundingStartEnd(region?.Box);
            // Number of Z samples per cell; for example, bstart.Z = 10 and bend.Z = 19 give 10.
            var zCount = bend.Z - bstart.Z + 1;

            if (Cache != null)
            {
                if (region?.XYPolygons == null || (region != null && region.XYPolygons.Count() == 0))
                {
                    var d = (float[,])Cache.GetData(bstart.ToArray(), bend.ToArray(), new[] { 0, 1 });
                    if (Operation == DataOperation.Average)
                    {
                        for (int ix = bstart.X; ix <= bend.X; ix++)
                        {
                            for (int iy = bstart.Y; iy <= bend.Y; iy++)
                            {
                                d[ix, iy] /= zCount;
                            }
                        }
                    }
                    return d;
                }
            }

            var operation = GetOperation(Operation);
            var arr = new float[Grid.XPositions.Length, Grid.YPositions.Length];
            XYRestrictionIndices validIndices = GridVolumeHelpers.BuildXYRestriction(Grid, true, false, region);
            var indexOffsetX = validIndices.ValidXs.First();

            // The precomputed image covers every Z level, so it can be reused only when the
            // requested Z range is the full grid. Only cells inside the XY restriction are copied.
            if (this.XYData != null
                    && bstart.Z == 0 && bend.Z == ScanBuilder.Grid.ZIndices.Length - 1
                )
            {
                foreach (int ix in validIndices.ValidXs)
                {
                    foreach (int iy in validIndices.ValidYsForEachX[ix - indexOffsetX])
                    {
                        arr[ix, iy] = this.XYData[ix, iy];
                    }
                }
            }
            else
            {
                // Reset to 0 rather than NaN. Values read through dg are taken as magnitudes,
                // matching GetPixelValue, so they are never negative.
                this.MaxValueIfMax = 0f;
                foreach (int ix in validIndices.ValidXs)
                {
                    foreach (int iy in validIndices.ValidYsForEachX[ix - indexOffsetX])
                    {
                        // Gets one reader per (x, y) column and then calls it for each Z in the
                        // range.
                        var dg = ScanBuilder.GetGetDataAtZ(ix, iy, 0f); 
                        for (int iz = bstart.Z; iz <= bend.Z; iz++)
                        {
                            float val = Math.Abs(dg(iz));
                            // Updated under both operations, so it always holds the peak magnitude
                            // within the region and Z range of this build.
                            this.MaxValueIfMax = Math.Max(val, this.MaxValueIfMax);
                            arr[ix, iy] = operation(arr[ix, iy], val);
                        }
                        if (Operation == DataOperation.Average)
                        {
                            // Divides by the full Z range size, since every Z in the range is read
                            // for this column.
                            arr[ix, iy] /= zCount;
                        }
                    }
                }
            }

            return arr;
        }
    }
}
