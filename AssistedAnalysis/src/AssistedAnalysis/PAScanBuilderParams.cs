/*
 * Maps a phased-array scan onto a regular XY grid for each slice, then reads values or draws
 * images through that mapping. The scan is held as 2D beams with sample points plus a list of scan
 * positions. The constructors work out the grid, optionally coarsened to a maximum cell count, and
 * build PixelMapping, whose BeamIndices and SampleIndices arrays give the beam and sample behind
 * each grid pixel. When per-slice registration offsets are given, they are rounded to whole
 * pixels. The registered lookups subtract the slice's offset before indexing, so one unshifted
 * mapping serves every slice. Scan values come from an IPAScanProvider by slice and beam index;
 * B-scan images skip the grid and draw one beam across all scan positions.
 */
using devDept.Graphics;
using devDept.Geometry;
using static SYTAREX.Services.Extensions.BitmapExtensions;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using NDTLib;
using NDTLib.Imaging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AssistedAnalysis
{
    /// <summary>
    /// Holds the geometry needed to turn beam and sample indices into grid pixels and back, and
    /// builds slice data and bitmaps from it.
    /// </summary>
    public class PAScanBuilderParams
    {
        #region Construction
        /// <summary>
        /// Maps each distinct whole-pixel registration offset to copies of Beams whose origin is
        /// moved by that offset in mm. It is filled only when registration offsets are given, and
        /// GetClosestBeam reads it.
        /// </summary>
        protected Dictionary<VPoint2I, PAScanBeam2D[]> _beamsByRegistration { get; set; }

        /// <summary>
        /// Registration offsets in grid pixels, one per slice and indexed by slice index. Each is
        /// rounded from ImageRegistrationOffsets by the grid spacing, and it is null when no
        /// offsets were supplied.
        /// </summary>
        protected ImmutableList<VPoint2I> _imageRegInt { get; set; }

        /// <summary>
        /// Per-slice offsets in mm. A null value is the test used throughout to decide whether
        /// registration is applied at all.
        /// </summary>
        public ImmutableList<VPoint2D> ImageRegistrationOffsets { get; protected set; }
        public GridVolume Grid { get; protected set; }
        public PAAscanPixelMapping PixelMapping { get; protected set; }
        public ImmutableArray<PAScanBeam2D> Beams { get; protected set; }

        /// <summary>
        /// One entry per scan position. The sample-count constructor takes its Z range from them,
        /// and the B-scan builder draws one image column per entry.
        /// </summary>
        public ImmutableArray<double> ScanPositions { get; protected set; }

        /// <summary>
        /// Takes the sample spacing as the distance between the first two sample points of the
        /// first beam that has more than one sample. Fewer than two beams throws
        /// NotImplementedException, and if no beam has two samples, First throws.
        /// </summary>
        public static double GetGridRes_mm(IEnumerable<PAScanBeam2D> Beams)
        {
            if (Beams.Count() < 2)
                throw new NotImplementedException();

            var testPoints = Beams.Select(b => b.SamplePoints_mm()).First(pts => pts.Length > 1);

            return testPoints[0].Distance(testPoints[1]);
        }

        /// <summary>
        /// Builds the box only from the first and last sample of each beam, so interior samples do
        /// not widen it.
        /// </summary>
        public static BoundingBox2D CalcBoundingBox(IEnumerable<PAScanBeam2D> Beams)
        {
            var pts = Beams.Select(x => x.SamplePosition(0)).Concat(Beams.Select(x => x.SamplePosition(x.SampleCount - 1))).ToArray();
            var xMin = pts.Min(pt => pt.X);
            var yMin = pts.Min(pt => pt.Y);
            var xMax = pts.Max(pt => pt.X);
            var yMax = pts.Max(pt => pt.Y);

            return new BoundingBox2D(pts);
        }

        /// <summary>
        /// Uses the same sample spacing for both X and Y before the optional cap is applied.
        /// </summary>
        public static GridVolume CalcGridVolume(IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> zPositions, (int, int)? maxResolution = null)
        {
            var resInMM = GetGridRes_mm(Beams);
            return CalcGridVolume(Beams, zPositions, (resInMM, resInMM), maxResolution);
        }

        /// <summary>
        /// If the extent divided by the resolution exceeds the cap, the resolution is coarsened to
        /// extent/cap. For example, LengthX 100 mm at 0.1 mm gives 1000 cells; with a cap of 500 it
        /// becomes 0.2 mm. The Z spacing is taken from the first two depths only, and a single
        /// depth gets spacing 1.
        /// </summary>
        public static GridVolume CalcGridVolume(IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> zPositions, (double x, double y) gridResolution_mm, (int, int)? maxResolution = null)
        {
            var bb = CalcBoundingBox(Beams);

            if (maxResolution != null && bb.LengthX / gridResolution_mm.x > maxResolution.Value.Item1)
            {
                gridResolution_mm.x = bb.LengthX / maxResolution.Value.Item1;
            }

            if (maxResolution != null && bb.LengthY / gridResolution_mm.y > maxResolution.Value.Item2)
            {
                gridResolution_mm.y = bb.LengthY / maxResolution.Value.Item2;
            }

            var ascanDepths = zPositions.ToArray();
            if (ascanDepths.Length == 0)
                throw new ArgumentException("zPositions empty");

            if (ascanDepths.Length == 1)
                return new GridVolume(new BoundingBox3D(bb, ascanDepths), gridResolution_mm.x, gridResolution_mm.y, 1);

            return new GridVolume(new BoundingBox3D(bb, ascanDepths), gridResolution_mm.x, gridResolution_mm.y, ascanDepths[1] - ascanDepths[0]);
        }

        public PAScanBuilderParams() { }
        /// <summary>
        /// Sizes the grid by sample counts rather than spacing and applies no registration. The box
        /// spans all non-null beam segments and the scan position range.
        /// </summary>
        public PAScanBuilderParams(IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, int samplesX, int samplesY)
        {
            this.Beams = Beams.ToImmutableArray();
            this.ScanPositions = ScanPositions.ToImmutableArray();

            var bb = new BoundingBox3D(new BoundingBox2D(Beams.Select(b => b.BeamSegment()).Where(b => b != null)), ScanPositions.Min(), ScanPositions.Max());
            // A zero Z extent, for example a single scan position, is widened to length 1 so the
            // volume keeps a depth.
            if(bb.LengthZ == 0)
                bb = bb.WithLength(PlaneRegion.Z, 1);
            Grid = GridVolume.FromNumSamples(bb, samplesX, samplesY, 1);
            PixelMapping = new PAAscanPixelMapping(this.Beams, Grid);
        }

        /// <summary>
        /// Uses the beam sample spacing for both axes and hands off to the resolution-based
        /// constructor.
        /// </summary>
        public PAScanBuilderParams(IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, ImmutableList<VPoint2D> ImageRegistrationOffsets = null, (int, int)? maxResolution = null) : this(
            GetGridRes_mm(Beams), GetGridRes_mm(Beams), Beams, ScanPositions, ImageRegistrationOffsets, maxResolution)
        {
        }

        /// <summary>
        /// Uses a grid supplied by the caller. Registration offsets are converted to pixels with
        /// that grid's spacing.
        /// </summary>
        public PAScanBuilderParams(GridVolume grid, IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, ImmutableList<VPoint2D> ImageRegistrationOffsets = null)
        {
            this.Grid = grid;
            this.Beams = Beams.ToImmutableArray();
            this.ScanPositions = ScanPositions.ToImmutableArray();

            if (ImageRegistrationOffsets != null)
            {
                // Math.Round rounds midpoints to even by default. With spacing 0.5, an offset of
                // (1.26, -0.4) mm gives (2.52, -0.8) and becomes (3, -1) pixels.
                Func<VPoint2D, VPoint2I> toPixelOffset = (p) => { return new VPoint2I((int)Math.Round(p.X / grid.XSpacing), (int)Math.Round(p.Y / grid.YSpacing)); };
                this.ImageRegistrationOffsets = ImageRegistrationOffsets;
                this._imageRegInt = ImageRegistrationOffsets?.Select(p => toPixelOffset(p))?.ToImmutableList();

                _beamsByRegistration = new Dictionary<VPoint2I, PAScanBeam2D[]>();

                // Distinct builds one shifted beam set per unique offset. The shift is the snapped
                // pixel offset times the spacing, not the raw mm offset.
                foreach (var offset in _imageRegInt.Distinct())
                {
                    var p2d = new Point2D(offset.X * grid.XSpacing, offset.Y * grid.YSpacing);
                    _beamsByRegistration[offset] = this.Beams.Select(b => (b.With(OriginRay_mm: new VRay2D(b.Origin_mm + p2d.ToVPoint2D(), b.OriginRay_mm.Direction)))).ToArray();
                }
            }

            // The mapping is built from the unshifted beams; registration is applied later, at
            // lookup time.
            PixelMapping = new PAAscanPixelMapping(this.Beams, Grid);
        }

        /// <summary>
        /// Takes the XY extent from the first and last sample point of every beam that has samples.
        /// It then applies the optional cell cap before registration offsets are rounded, so the
        /// rounding uses the final resolution.
        /// </summary>
        public PAScanBuilderParams(double gridXResolution_mm, double gridYResolution_mm, IEnumerable<PAScanBeam2D> Beams, IEnumerable<double> ScanPositions, ImmutableList<VPoint2D> ImageRegistrationOffsets = null, (int, int)? maxResolution = null)
        {
            {
                this.Beams = Beams.ToImmutableArray();
                this.ScanPositions = ScanPositions.ToImmutableArray();

                var allPts = this.Beams.Select(b => b.SamplePoints_mm()).Where(b => b.Length > 0).ToArray().SelectMany(b => new[] { b.First(), b.Last() }).ToArray();
                var xMin = allPts.Min(pt => pt.X);
                var yMin = allPts.Min(pt => pt.Y);
                var xMax = allPts.Max(pt => pt.X);
                var yMax = allPts.Max(pt => pt.Y);

                if (maxResolution != null && ((xMax - xMin) / gridXResolution_mm) > maxResolution.Value.Item1)
                {
                    gridXResolution_mm = (xMax - xMin) / maxResolution.Value.Item1;
                }

                if (maxResolution != null && ((yMax - yMin) / gridYResolution_mm) > maxResolution.Value.Item2)
                {
                    gridYResolution_mm = (yMax - yMin) / maxResolution.Value.Item2;
                }

                Func<VPoint2D, VPoint2I> toPixelOffset = (p) => { return new VPoint2I((int)Math.Round(p.X / gridXResolution_mm), (int)Math.Round(p.Y / gridYResolution_mm)); };
                this.ImageRegistrationOffsets = ImageRegistrationOffsets;
                this._imageRegInt = ImageRegistrationOffsets?.Select(p => toPixelOffset(p))?.ToImmutableList();

                if (_imageRegInt != null)
                {
                    // The range of the pixel offsets across all slices is passed to GridVolume
                    // along with the beam extent.
                    var minX = _imageRegInt.Min(p => p.X);
                    var minY = _imageRegInt.Min(p => p.Y);
                    var maxX = _imageRegInt.Max(p => p.X);
                    var maxY = _imageRegInt.Max(p => p.Y);

                    Grid = new GridVolume(xMin, xMax, yMin, yMax, gridXResolution_mm, gridYResolution_mm, ScanPositions, minX, maxX, minY, maxY);

                    _beamsByRegistration = new Dictionary<VPoint2I, PAScanBeam2D[]>();

                    foreach (var offset in _imageRegInt.Distinct())
                    {
                        var p2d = new Point2D(offset.X * gridXResolution_mm, offset.Y * gridYResolution_mm);
                        _beamsByRegistration[offset] = this.Beams.Select(b => (b.With(OriginRay_mm: new VRay2D(b.Origin_mm + p2d.ToVPoint2D(), b.OriginRay_mm.Direction)))).ToArray();
                    }
                }
                else
                {
                    // With no registration, the offset range passed to GridVolume is zero on every
                    // side.
                    Grid = new GridVolume(xMin, xMax, yMin, yMax, gridXResolution_mm, gridYResolution_mm, ScanPositions, 0, 0, 0, 0);
                }
            }

            PixelMapping = new PAAscanPixelMapping(this.Beams, Grid);
        }
        #endregion

        #region Data Retrieval


        /// <summary>
        /// Shifts a registered grid pixel back to the unshifted mapping by subtracting the slice's
        /// offset. With offset (3, -1), pixel (10, 5) reads mapping (7, 6). The ref parameters
        /// change only the caller's local copies, and iz must index _imageRegInt when registration
        /// is on.
        /// </summary>
        private void ApplyImageRegToPixelMap(ref int ix, ref int iy, int iz)
        {
            if (ImageRegistrationOffsets != null)
            {
                ix -= _imageRegInt[iz].X;
                iy -= _imageRegInt[iz].Y;
            }
        }

        /// <summary>
        /// Performs no bounds or no-data check, so callers test HasDataAt first.
        /// </summary>
        private int AscanIndexAtPixel(int ix, int iy, int iz)
        {
            ApplyImageRegToPixelMap(ref ix, ref iy, iz);
            return PixelMapping.BeamIndices[ix, iy];
        }

        private int SampleIndexAtPixel(int ix, int iy, int iz)
        {
            ApplyImageRegToPixelMap(ref ix, ref iy, iz);
            return PixelMapping.SampleIndices[ix, iy];
        }

        /// <summary>
        /// For coordinates that have already been shifted; iz is ignored.
        /// </summary>
        private int AscanIndexAtPixelNoReg(int ix, int iy, int iz)
        {
            return PixelMapping.BeamIndices[ix, iy];
        }

        private int SampleIndexAtPixelNoReg(int ix, int iy, int iz)
        {
            return PixelMapping.SampleIndices[ix, iy];
        }

        /// <summary>
        /// Clamps an index above the last beam down to the last beam. With registration, it returns
        /// that beam's copy shifted by the slice's offset.
        /// </summary>
        public PAScanBeam2D GetClosestBeam(int beamIndex, int iz)
        {
            if (beamIndex >= Beams.Length) beamIndex = Beams.Length - 1;

            if (ImageRegistrationOffsets == null) return (Beams[beamIndex]);

            var registration = _imageRegInt[iz];
            var beams = _beamsByRegistration[registration];
            return beams[beamIndex];
        }

        /// <summary>
        /// Picks the slice from the world Z, then works on a clone so the caller's point is left
        /// unchanged.
        /// </summary>
        public (int ascanIndex, int sampleIndex) GetClosestIndicesToWorldPoint(Point3D p)
        {
            var iz = Grid.WorldToPixel_Z(p.Z, true);

            var point2D = p.Clone() as Point3D;

            if (ImageRegistrationOffsets != null)
            {
                // Removes the slice's offset in mm, the pixel offset times the spacing, so the
                // point lands in unshifted beam space.
                point2D.X -= _imageRegInt[iz].X * Grid.XSpacing;
                point2D.Y -= _imageRegInt[iz].Y * Grid.YSpacing;
            }

            var closestInfo = PixelMapping.GetClosestIndices(point2D.ToVPoint2DXY());
            var ascanIndex = closestInfo.beamIndex;
            var sampleIndex = closestInfo.beamSampleIndex;
            var beam = Beams[ascanIndex];
            // Clamps the sample index to 0..SampleCount-1. Min runs before Max, so a beam with no
            // samples gives Min(s, -1) = -1 and then Max(-1, 0) = 0.
            sampleIndex = Math.Min(sampleIndex, beam.SampleCount - 1);
            sampleIndex = Math.Max(sampleIndex, 0);

            return (ascanIndex, sampleIndex);
        }

        /// <summary>
        /// Inverse of GetClosestIndicesToWorldPoint: it takes the sample's XY on the beam and the
        /// slice's Z, then adds back the slice's offset in mm.
        /// </summary>
        public Point3D WorldPoint_mm(int sliceIndex, int beamIndex, int sampleIndex)
        {
            var pos = Beams[beamIndex].SamplePosition(sampleIndex).ToPoint3DXY(0);
            pos.Z = Grid.ZPositions[sliceIndex];

            if (ImageRegistrationOffsets != null)
            {
                pos.X += _imageRegInt[sliceIndex].X * Grid.XSpacing;
                pos.Y += _imageRegInt[sliceIndex].Y * Grid.YSpacing;
            }

            return pos;
        }

        /// <summary>
        /// Performs no bounds check; the beam index is negative where the mapping has no data.
        /// </summary>
        public (int ascanIndex, int sampleIndex) AscanAndSampleIndexAtPixel(int ix, int iy, int iz)
        {
            ApplyImageRegToPixelMap(ref ix, ref iy, iz);
            return (PixelMapping.BeamIndices[ix, iy], PixelMapping.SampleIndices[ix, iy]);
        }

        /// <summary>
        /// Treats a voxel as a peak when none of its six face neighbours that have data is strictly
        /// larger, so ties still count as peaks. If the voxel itself has no data, val is NaN, every
        /// comparison is false, and the result is true.
        /// </summary>
        public bool IsPeak(IPAScanProvider ScanProvider, int ix, int iy, int iz)
        {
            var val = GetDataAt(ScanProvider, ix, iy, iz);

            foreach (var delta in conn6)
            {
                var x = ix + delta[0];
                var y = iy + delta[1];
                var z = iz + delta[2];

                if (HasDataAt(x, y, z))
                {
                    var valAtConn = GetDataAt(ScanProvider, x, y, z);

                    if (valAtConn > val)
                        return false;
                }
            }

            return true;
        }

        public float GetDataAt(IPAScanProvider ScanProvider, Point3I idx)
        {
            return GetDataAt(ScanProvider, idx.X, idx.Y, idx.Z);
        }

        /// <summary>
        /// Shifts once, then uses the NoReg helpers so the offset is not subtracted a second time.
        /// It returns 0 instead of NaN where there is no data.
        /// </summary>
        public float GetDataAtOrZero(IPAScanProvider ScanProvider, int ix, int iy, int iz)
        {
            ApplyImageRegToPixelMap(ref ix, ref iy, iz);

            if (HasDataAtNoReg(ix, iy, iz))
            {
                return ScanProvider.GetSliceAscan(iz, this.AscanIndexAtPixelNoReg(ix, iy, iz))[this.SampleIndexAtPixelNoReg(ix, iy, iz)];
            }
            return 0;
        }

        /// <summary>
        /// Each helper applies registration to its own copy of ix and iy, so passing the unshifted
        /// values to all three is correct. It returns NaN where there is no data.
        /// </summary>
        public float GetDataAt(IPAScanProvider ScanProvider, int ix, int iy, int iz)
        {
            if (HasDataAt(ix, iy, iz))
            {
                return ScanProvider.GetSliceAscan(iz, this.AscanIndexAtPixel(ix, iy, iz))[this.SampleIndexAtPixel(ix, iy, iz)];
            }
            return float.NaN;
        }

        /// <summary>
        /// Returns a per-slice reader for a fixed grid column. With registration, the offset
        /// changes per slice, so each call does a full lookup, and pixels without data give NaN,
        /// not defaultValue.
        /// </summary>
        public Func<int, float> GetGetDataAtZ(IPAScanProvider ScanProvider, int ix, int iy, float defaultValue)
        {
            if (ImageRegistrationOffsets != null)
            {
                return (iz) => GetDataAt(ScanProvider, ix, iy, iz);
            }
            else
            {
                // Without registration, the mapping is the same for every slice, so the indices
                // are resolved once at slice 0 and captured in the closure.
                if (!HasDataAt(ix, iy, 0))
                    return (iz) => defaultValue;

                var ascanIndex = this.AscanIndexAtPixel(ix, iy, 0);
                var sampleIndex = this.SampleIndexAtPixel(ix, iy, 0);

                return (iz) => ScanProvider.GetSliceAscan(iz, ascanIndex)[sampleIndex];
            }
        }

        /// <summary>
        /// Bounds are checked after the shift, against the grid's X and Y position counts; a
        /// negative beam index marks a pixel with no data.
        /// </summary>
        public bool HasDataAt(int ix, int iy, int iz)
        {
            ApplyImageRegToPixelMap(ref ix, ref iy, iz);

            if (ix < 0 || ix >= Grid.XPositions.Length) return false;
            if (iy < 0 || iy >= Grid.YPositions.Length) return false;

            return PixelMapping.BeamIndices[ix, iy] >= 0;
        }

        public bool HasDataAtNoReg(int ix, int iy, int iz)
        {
            if (ix < 0 || ix >= Grid.XPositions.Length) return false;
            if (iy < 0 || iy >= Grid.YPositions.Length) return false;

            return PixelMapping.BeamIndices[ix, iy] >= 0;
        }

        #endregion

        /// <summary>
        /// Returns a grid-sized array in which pixels with no data, outside every region polygon,
        /// or with a sample index past the A-scan end keep the default 0.
        /// </summary>
        public float[,] BuildSliceData(IPAScanProvider ScanProvider, int sliceIndex, DataRegion region = null)
        {
            var box = region?.Box;

            var polygons = region?.XYPolygons;

            var ascans = ScanProvider.GetSliceAScans(sliceIndex);
            var data = new float[Grid.XPositions.Length, Grid.YPositions.Length];

            List<Polygon2D> regionPolys = null;
            // A null or empty polygon list means no polygon filter is applied.
            if (polygons != null && polygons.Any())
                regionPolys = polygons.Select(pg => new Polygon2D(pg.Points.ToImmutableArray())).ToList();

            var dataPoints = 0;
            var importantDataPoints = 0;
            var failedDataPoints = 0;
            var badAccess = 0;

            foreach (var ix in Grid.XIndices)
                foreach (var iy in Grid.YIndices)
                {
                    if (!this.HasDataAt(ix, iy, sliceIndex)) { failedDataPoints++; continue; }

                    // The polygon test uses the grid's own XY position for the pixel, before any
                    // registration shift.
                    if (regionPolys != null && !regionPolys.Any(p => Polygon2D.IsPointInPolygon(p.Points, Grid.XPositions[ix], Grid.YPositions[iy]))) continue;

                    var ascan = ascans[AscanIndexAtPixel(ix, iy, sliceIndex)];
                    var i = SampleIndexAtPixel(ix, iy, sliceIndex);
                    if (i >= ascan.Length) { badAccess++; continue; }
                    var val = ascan[i];
                    data[ix, iy] = val;
                    dataPoints++;
                    if (val != 0) importantDataPoints++;
                }

            return data;
        }

        /// <summary>
        /// Returns the bitmap of a DirectBitmap that is not disposed here.
        /// </summary>
        public Bitmap BuildXYBitmap(IPAScanProvider ScanProvider, int sliceIndex, ColorProvider colorp, XYRestrictionIndices indices) => BuildXYBitmapDBMP(ScanProvider, sliceIndex, colorp, indices).Bitmap;
        /// <summary>
        /// Disposes the DirectBitmap after saving it as PNG. The returned stream's position is at
        /// its end, so readers must seek to 0 first.
        /// </summary>
        public MemoryStream BuildXYBitmapMemoryStream(IPAScanProvider ScanProvider, int sliceIndex, ColorProvider colorp, XYRestrictionIndices indices)
        {
            using (var bmp = BuildXYBitmapDBMP(ScanProvider, sliceIndex, colorp, indices))
            {
                var ms = new MemoryStream();
                bmp.Bitmap.Save(ms, ImageFormat.Png);
                return ms;
            }
        }

        /// <summary>
        /// Each entry is read as a [dx, dy, dz] offset to a face neighbour, and the array is shared
        /// by all instances.
        /// </summary>
        private static int[][] conn6 = ComponentLabelling.Connectivity6();

        /// <summary>
        /// Colours only the pixels listed in indices and that have data; other pixels are not
        /// written. The Y list for a given ix is found at position ix minus the first valid X, so
        /// an empty ValidXs makes First throw.
        /// </summary>
        private DirectBitmap BuildXYBitmapDBMP(IPAScanProvider ScanProvider, int sliceIndex, ColorProvider colorp, XYRestrictionIndices indices)
        {
            var ascans = ScanProvider.GetSliceAScans(sliceIndex);

            int width = Grid.XPositions.Length;
            int height = Grid.YPositions.Length;

            var directBitmap = new DirectBitmap(width, height);

            var (colors, multiplier) = ColorProvider.BuildGetColour2(colorp.Max);
            var numCols = colors.Count - 1;
            var multiplier1 = multiplier;
            void ProcessPoint(int ix, int iy)
            {
                if (HasDataAt(ix, iy, sliceIndex))
                {
                    // Colour index is |value| × multiplier, truncated to int and capped at the
                    // last colour. With multiplier 10, a value of -3.7 gives 37, which is clamped
                    // to 19 for a 20-colour table.
                    var ivalue = (int)Math.Min((Math.Abs(GetDataAt(ScanProvider, ix, iy, sliceIndex)) * multiplier1), numCols);
                    var col = colors[ivalue];

                    // Rows are flipped so iy 0 is the bottom image row, at 4 bytes per pixel. With
                    // width 4 and height 3, pixel (1, 0) starts at byte (1 + 2*4)*4 = 36.
                    var p = (ix + (height - iy - 1) * width) * 4;

                    // Bytes are written in B, G, R, A order within each pixel.
                    directBitmap.Bits[p] = col.B;
                    directBitmap.Bits[p + 1] = col.G;
                    directBitmap.Bits[p + 2] = col.R;
                    directBitmap.Bits[p + 3] = col.A;
                }
            }

            var minx = indices.ValidXs.First();

            foreach (var ix in indices.ValidXs)
            {
                foreach (var iy in indices.ValidYsForEachX[ix - minx])
                {
                    ProcessPoint(ix, iy);
                }
            }

            return directBitmap;
        }

        /// <summary>
        /// Returns the bitmap of a DirectBitmap that is not disposed here.
        /// </summary>
        public Bitmap BuildXYBitmapNoReg(IPAScanProvider ScanProvider, int sliceIndex, Color[] colors, double max, double multiplier) => BuildXYBitmapDBMPNoReg(ScanProvider, sliceIndex, colors, max, multiplier).Bitmap;

        /// <summary>
        /// The returned PNG stream is left positioned at its end.
        /// </summary>
        public MemoryStream BuildXYBitmapNoRegMemoryStream(IPAScanProvider ScanProvider, int sliceIndex, Color[] colors, double max, double multiplier)
        {
            using (var bmp = BuildXYBitmapDBMPNoReg(ScanProvider, sliceIndex, colors, max, multiplier))
            {
                var ms = new MemoryStream();
                bmp.Bitmap.Save(ms, ImageFormat.Png);
                return ms;
            }
        }

        /// <summary>
        /// Reads PixelMapping directly without registration offsets and colours every mapped pixel
        /// through getColour. Pixels with a negative beam index, or a sample index past the A-scan
        /// end, are left unwritten.
        /// </summary>
        public DirectBitmap BuildXYBitmapDBMPNoReg(IPAScanProvider ScanProvider, int sliceIndex, Color[] colors, double max, double multiplier)
        {
            var ascans = ScanProvider.GetSliceAScans(sliceIndex);

            int width = Grid.XPositions.Length;
            int height = Grid.YPositions.Length;

            var directBitmap = new DirectBitmap(width, height);

            var getColour = ColorProvider.BuildGetColourWithMultiplier(max, multiplier, colors);

            for (int x = 0; x < width; ++x)
            {
                for (int y = 0; y < height; ++y)
                {
                    var si = this.PixelMapping.BeamIndices[x, y];
                    if (si < 0) continue;

                    var i = this.PixelMapping.SampleIndices[x, y];
                    if (i >= ascans[si].Length) continue;

                    var col = getColour.Invoke(ascans[si][i]);

                    var p = (x + (height - y - 1) * width) * 4;

                    directBitmap.Bits[p] = col.B;
                    directBitmap.Bits[p + 1] = col.G;
                    directBitmap.Bits[p + 2] = col.R;
                    directBitmap.Bits[p + 3] = col.A;
                }
            }

            return directBitmap;
        }


        #region Bscan Functions		
        /// <summary>
        /// Returns the bitmap of a DirectBitmap that is not disposed here.
        /// </summary>
        public Bitmap BuildBScanImage_BySamples(IPAScanProvider ScanProvider, int beamIndex, bool[] processPoint, ColorProvider colorp, bool upsideDown = false) => BuildBScanImage_BySamplesDBMP(ScanProvider, beamIndex, processPoint, colorp, upsideDown).Bitmap;

        /// <summary>
        /// The returned PNG stream is left positioned at its end.
        /// </summary>
        public MemoryStream BuildBScanImage_BySamplesMemoryStream(IPAScanProvider ScanProvider, int beamIndex, bool[] processPoint, ColorProvider colorp, bool upsideDown = false)
        {
            using (var bmp = BuildBScanImage_BySamplesDBMP(ScanProvider, beamIndex, processPoint, colorp, upsideDown))
            {
                var ms = new MemoryStream();
                bmp.Bitmap.Save(ms, ImageFormat.Png);
                return ms;
            }
        }

        /// <summary>
        /// Draws one beam as columns per scan position and rows per sample index, expecting one
        /// A-scan per scan position. processPoint must have one flag per sample of the longest
        /// beam, otherwise ArgumentException is thrown.
        /// </summary>
        public DirectBitmap BuildBScanImage_BySamplesDBMP(IPAScanProvider ScanProvider, int beamIndex, bool[] processPoint, ColorProvider colorp, bool upsideDown = false)
        {
            if (processPoint.Length != Beams.Max(b => b.SampleCount))
                throw new ArgumentException();

            var ascans = ScanProvider.GetAscansByBeamIndex(beamIndex);

            int width = ScanPositions.Length;
            int height = processPoint.Length;

            var directBitmap = new DirectBitmap(width, height);

            var (colors, multiplier) = ColorProvider.BuildGetColour2(colorp.Max);
            var numCols = colors.Count - 1;

            for (int x = 0; x < width; ++x)
            {
                for (int y = 0; y < height; ++y)
                {
                    // Draws only flagged samples that exist in that scan's A-scan, so shorter
                    // A-scans leave their lower rows unwritten.
                    if (processPoint[y] && y < ascans[x].Length)
                    {
                        var ivalue = (int)Math.Min((Math.Abs(ascans[x][y]) * multiplier), numCols);
                        var col = colors[ivalue];

                        // By default, sample 0 is the bottom row; for height 100, y 0 goes to row
                        // 99. upsideDown puts sample 0 at the top instead.
                        int p = upsideDown ? (x + y * width) * 4 : (x + (height - y - 1) * width) * 4;

                        directBitmap.Bits[p] = col.B;
                        directBitmap.Bits[p + 1] = col.G;
                        directBitmap.Bits[p + 2] = col.R;
                        directBitmap.Bits[p + 3] = col.A;
                    }
                }
            }

            return directBitmap;
        }

        #endregion
    }
}
