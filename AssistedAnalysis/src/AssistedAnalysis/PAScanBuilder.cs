/*
 * Serves voxel values and images for a phased-array scan by pairing a scan provider with a
 * PAScanBuilderParams built from the beams and scan positions. Every data and image member
 * forwards to BuilderParams and hands it ScanProvider, so the parameters hold the grid mapping
 * while the provider supplies the samples. Two ImageBuilder instances, one combining by maximum
 * and one by average, use this object as their data source, and MaxValue is read from the maximum
 * one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Linq;
using MathUtils;
using NDTLib.Imaging;

namespace AssistedAnalysis
{
    public class PAScanBuilder : NDTLib.Imaging.IImageDataSource
    {
        public IPAScanProvider ScanProvider { get; protected set; }

        public PAScanBuilderParams BuilderParams { get; protected set; }

        public ImageBuilder ImageBuilderMax { get; protected set; }

        public ImageBuilder ImageBuilderAvg { get; protected set; }

        public PAScanBuilder()
        {
            commonNew();
        }

        /// <summary>
        /// The grid size is given as sample counts along X and Y.
        /// </summary>
        public PAScanBuilder(IPAScanProvider provider, IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, int samplesX, int samplesY)
        {
            this.ScanProvider = provider;
            this.BuilderParams = new PAScanBuilderParams(Beams, ScanPositions, samplesX, samplesY);
            commonNew();
        }

        /// <summary>
        /// The grid shape is left to PAScanBuilderParams, and registration offsets are optional.
        /// </summary>
        public PAScanBuilder(IPAScanProvider provider, IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, ImmutableList<VPoint2D> ImageRegistrationOffsets = null)
        {
            this.ScanProvider = provider;
            this.BuilderParams = new PAScanBuilderParams(Beams, ScanPositions, ImageRegistrationOffsets);
            commonNew();
        }

        /// <summary>
        /// The grid is given by its X and Y resolution in millimetres.
        /// </summary>
        public PAScanBuilder(double gridXResolution_mm, double gridYResolution_mm, IPAScanProvider provider, IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, ImmutableList<VPoint2D> ImageRegistrationOffsets = null)
        {
            this.ScanProvider = provider;
            this.BuilderParams = new PAScanBuilderParams(gridXResolution_mm, gridYResolution_mm, Beams, ScanPositions, ImageRegistrationOffsets);
            commonNew();
        }

        /// <summary>
        /// Every constructor ends here, so both image builders exist even when the parameterless
        /// constructor leaves ScanProvider and BuilderParams unset.
        /// </summary>
        private void commonNew()
        {
            this.ImageBuilderMax = new ImageBuilder(this, ImageBuilder.DataOperation.Max, false);
            this.ImageBuilderAvg = new ImageBuilder(this, ImageBuilder.DataOperation.Average, false);
        }

        public GridVolume Grid => BuilderParams.Grid;

        public float MaxValue => ImageBuilderMax.MaxValueIfMax;

        public bool HasDataAt(int ix, int iy, int iz) => BuilderParams.HasDataAt(ix, iy, iz);

        /// <summary>
        /// The provider is passed on each call rather than stored in the parameters.
        /// </summary>
        public float GetDataAt(int ix, int iy, int iz) => BuilderParams.GetDataAt(ScanProvider, ix, iy, iz);

        public float GetDataAtOrZero(int ix, int iy, int iz) => BuilderParams.GetDataAtOrZero(ScanProvider, ix, iy, iz);

        public Func<int, float> GetGetDataAtZ(int ix, int iy, float defaultValue)
            => BuilderParams.GetGetDataAtZ(ScanProvider, ix, iy, defaultValue);

        public Bitmap BuildXYBitmap(int sliceIndex, ColorProvider colorProvider, XYRestrictionIndices indices)
            => BuilderParams.BuildXYBitmap(ScanProvider, sliceIndex, colorProvider, indices);

        public Bitmap BuildBScanImage_BySamples(int beamIndex, bool[] processPoint, ColorProvider colorp, bool upsideDown = false)
            => BuilderParams.BuildBScanImage_BySamples(ScanProvider, beamIndex, processPoint, colorp, upsideDown);

        public float GetDataAt(Point3I idx) => BuilderParams.GetDataAt(ScanProvider, idx);

        public float[,] BuildSliceData(int sliceIndex, DataRegion region = null) => BuilderParams.BuildSliceData(ScanProvider, sliceIndex, region);
    }
}
