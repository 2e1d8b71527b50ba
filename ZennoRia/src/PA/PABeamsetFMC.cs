/*
 * Models a full-matrix-capture phased-array beamset. It turns a transmit start, aperture and step
 * plus a capture mode into per-element transmit and receive usage masks and keeps both inside the
 * transducer. Rendering draws one single-element beam per transmit element, the editable
 * calculation region, a beam-spread fan, the highlighted transmit/receive ray pair and an optional
 * quality map. The nested LongRunningCalcsFMC runs background jobs over the region: per-element
 * travel-time grids feed per-pair gate windows, which feed acquisition size figures, while
 * transmit and receive aperture grids are multiplied into the quality image. Settings round-trip
 * through BuildXMLNode and ParseXMLNode.
 */
using MiraRa;
using MiraRa._3D;
using MiraRa.Utilities;
using TelmeTra;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZennoRia.Modules;
using ZennoRia.Modules.Visualizations;
using ZennoRia.Properties;
using ZennoRia.UTObjects;
using SYTAREX.Services.Extensions;
using ZennoRia.UTObjects.Base;
using System.Xml;
using SYTAREX.Services;
using ZennoRia.Modules.FocalLaw;

namespace ZennoRia.PA
{
    /// <summary>
    /// Transmit usage comes from StartElement, ApertureElements and ElementStep; receive usage
    /// comes from the catch fields, which ValidateAndFixTXRXElements rewrites from the transmit
    /// side according to FMCCaptureMode.
    /// </summary>
    public class PABeamsetFMC : PABeamset
    {
        private bool _showParallelBeams;
        /// <summary>
        /// Output array of FillBoundary; each slot is written by exactly one parallel call of
        /// GenerateBeamParallelForFill.
        /// </summary>
        private BeamTree[] _beamsFMC;

        // Fill region render parallelSpreadWidth
        private double _parallelSpreadWidth = 1;

        /// <summary>
        /// Set by RenderFMCBeamSpread before any fill ray is generated and assigned to every fill
        /// ray, so it must exist before FillBoundary runs.
        /// </summary>
        private Pen _beamPen;

        /// <summary>
        /// The fill ray count grows by this many rays per element between the first and last beam
        /// centre and never falls below FILL_MINIMUM_DENSITY; RenderFMCBeamSpread then divides the
        /// count by ten.
        /// </summary>
        private const int FILL_DENSITY_FACTOR = 8;
        private const int FILL_MINIMUM_DENSITY = 100;

        // ==========
        public int ElementStep = 1;

        /// <summary>
        /// Overwritten by ValidateAndFixTXRXElements: it copies ElementStep (forced to 1) in
        /// full-matrix mode and becomes 2 in half-matrix mode.
        /// </summary>
        public int CatchElementStep = 1;

        public int CatchNumBeams = 1;

        public float SpreadFactor { get; set; } = 0.1f;

        // Transmitters==========
        public enum ProbeOrigins
        {
            FirstElementProjectDown,
            FrontOfTheWedge,
        };

        /// <summary>
        /// Chooses the zero point for the RenderRegion* values and HilightedBeamFocusPoint;
        /// ActiveProbeOriginToFrontOfWedge turns it into a transform.
        /// </summary>
        public ProbeOrigins ProbeOrigin = ProbeOrigins.FirstElementProjectDown;
        /// <summary>
        /// Fill-fan angle state shared between FillBoundary and the parallel
        /// GenerateBeamParallelForFill calls; a nonzero start-plus-increment makes a ray use that
        /// absolute angle instead of its geometric one.
        /// </summary>
        private double _refractionAngleShear;
        private double _incrementRefractionShear;
        private double _refractionAngleCompress;
        private double _incrementRefractionCompress;
        /// <summary>
        /// Segment joining the two boundary beam origins and segment joining their first refraction
        /// points; each fill ray starts on the first and aims at the matching point on the second.
        /// </summary>
        private esgLine _lnTrans;
        private esgLine _lnRefract;
        /// <summary>
        /// Spacing between fill ray points on each segment: the segment length divided by Segments
        /// - 1.
        /// </summary>
        private double _transDistance;
        private double _refractDistance;

        public bool ShowQualityMap { get; set; } = false;

        /// <summary>
        /// Used by CalculateScanBandwithParameters to turn a gate window in microseconds into a
        /// sample count.
        /// </summary>
        public float SamplingFrequencyMhz { get; set; } = 25;

        public int BitDepth { get; set; } = 12;

        public float RenderRegionLeft { get; set; } = 0;

        public float RenderRegionRight { get; set; } = 50;

        public float RenderRegionTop { get; set; } = 0;

        /// <summary>
        /// Region corners relative to ProbeOrigin; the defaults span x 0 to 50 and y -20 to 0, so
        /// the region lies below the origin, since negative Y is depth here.
        /// </summary>
        public float RenderRegionBottom { get; set; } = -20;

        /// <summary>
        /// Only these four transmit/receive paths are offered in the UI; TXPathForUI and
        /// RXPathForUI translate between a path and its mode through this list.
        /// </summary>
        public static List<(FMCSoundModes mode, BeamPathDescriptor path)> AllowedFMCSoundModes = new List<(FMCSoundModes mode, BeamPathDescriptor path)>
        {
            (FMCSoundModes.Shear, BeamPathDescriptor.RefractShear),
            (FMCSoundModes.Compression, BeamPathDescriptor.RefractComp),
            (FMCSoundModes.ShearShear, BeamPathDescriptor.RefractShear_ReflectShear),
            (FMCSoundModes.CompressionCompression, BeamPathDescriptor.RefractComp_ReflectComp)
        };

        public FMCSoundModes TXPathForUI
        {
            // First throws InvalidOperationException when no entry matches TXPath, so a path
            // outside this list cannot be read through this property.
            get => AllowedFMCSoundModes.First(x => x.path == TXPath).mode;
            set => TXPath = AllowedFMCSoundModes.First(x => x.mode == value).path;
        }

        public FMCSoundModes RXPathForUI
        {
            get => AllowedFMCSoundModes.First(x => x.path == RXPath).mode;
            set => RXPath = AllowedFMCSoundModes.First(x => x.mode == value).path;
        }

        public FMCCaptureModes FMCCaptureMode { get; set; } = FMCCaptureModes.FullMatrix;

        /// <summary>
        /// One-based beam number over the zero-based element index: number 1 maps to index 0.
        /// </summary>
        public int HighlightBeamNumberTX { get => HilightedBeamTXElementIndex + 1; set => HilightedBeamTXElementIndex = value - 1; }

        public int HighlightBeamNumberRX { get => HilightedBeamRXElementIndex + 1; set => HilightedBeamRXElementIndex = value - 1; }

        public int HilightedBeamTXElementIndex = 0;

        public int HilightedBeamRXElementIndex = 0;

        public VPoint2D HilightedBeamFocusPoint = new VPoint2D(0, -5);

        public BeamPathDescriptor TXPath = BeamPathDescriptor.RefractShear;

        public BeamPathDescriptor RXPath = BeamPathDescriptor.RefractShear;

        /// <summary>
        /// Returns the offset from the ProbeOrigin frame to the front-bottom-of-wedge frame.
        /// FrontOfTheWedge needs none; FirstElementProjectDown shifts X by the left end of the
        /// transducer base line once it is mapped into the front-bottom frame, so x = 0 sits below
        /// the first element. Any other enum value throws.
        /// </summary>
        public Transformation2D ActiveProbeOriginToFrontOfWedge()
        {
            if (ProbeOrigin == ProbeOrigins.FrontOfTheWedge)
            {
                return Transformation2D.Identity;
            }
            else if (ProbeOrigin == ProbeOrigins.FirstElementProjectDown)
            {
                var transducerBaseLine = Probe.TransducerBaseLine();
                transducerBaseLine.Transform(Probe.GetFrontBottomTransformMatrixInverse());
                return Transformation2D.Translation(transducerBaseLine.Left, 0);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The focus point goes from ProbeOrigin coordinates to front-of-wedge coordinates, then to
        /// world coordinates.
        /// </summary>
        public VPoint2D HilightPointWorldCoordinates => HilightedBeamFocusPoint.Transformed(ActiveProbeOriginToFrontOfWedge()).Transformed(Probe.FrontBottomToWorldTransformation2D());

        public double HighlightPointLeftOffset
        {
            get => HilightedBeamFocusPoint.X;
            set => HilightedBeamFocusPoint = HilightedBeamFocusPoint.WithX(value);
        }

        public double HighlightPointDepth
        {
            // Depth is positive downwards while the point's Y is negative below the surface:
            // setting depth 5 stores Y = -5, which is the default focus point.
            get => -HilightedBeamFocusPoint.Y;
            set => HilightedBeamFocusPoint = HilightedBeamFocusPoint.WithY(-value);
        }

        public PABeamsetFMC.LongRunningCalcsFMC LongRunningFMC { get; private set; }

        /// <summary>
        /// ScanBandwidthParameters depends on RegionGateMinMax_ms through a sub-calculation, while
        /// NumericalApertureImage runs on its own and is shown as a graphic.
        /// </summary>
        public class LongRunningCalcsFMC
        {
            public PABeamsetFMC parent;

            public TaskWrapperFactory<ScanBandwidthParameters, string> ScanBandwidthParameters;

            public GraphicTaskWrapperFactory<esgGraphic, string> NumericalApertureImage;

            public TaskWrapperFactory<Dictionary<(int receiveIndex, int transmitIndex), (double start_us, double end_us)>, string> RegionGateMinMax_ms;

            public TaskWrapperFactory<(double[,], int), string> xNumericalApertureImage;

            public LongRunningCalcsFMC(PABeamsetFMC parent)
            {
                this.parent = parent;
                this.ScanBandwidthParameters = new TaskWrapperFactory<ScanBandwidthParameters, string>("ScanBandwidthParameters", () => CalculateScanBandwithParameters, () => parent.GetBeamsetUniqueSettingString() + new Random().Next().ToString(), (a, b) => a == b);// we don't want the background process to hang onto old stale calcs
                RegionGateMinMax_ms = new TaskWrapperFactory<Dictionary<(int receiveIndex, int transmitIndex), (double start_us, double end_us)>, string>("RegionGateMinMax_ms", () => (ITaskWrapper rep) =>
                        CalculateRegionGateMinMax(rep), () => parent.GetBeamsetUniqueSettingString() + new Random().Next().ToString(), (a, b) => a == b);
                // Unlike the other factories this one yields a graphic; its last argument
                // supplies, per state, a function that builds the current region rectangle via
                // BuildRegionRectangle2D.
                NumericalApertureImage = new GraphicTaskWrapperFactory<esgGraphic, string>(
                    "NumericalApertureImage",
                    () => CalculateNumericalApertureImage,
                    () => parent.GetBeamsetUniqueSettingString() + new Random().Next().ToString(),
                    (a, b) => a == b,
                    (state) => () => parent.BuildRegionRectangle2D());
            }

            public esgText YY = new esgText();
            public esgRectangle2 PP = new esgRectangle2();
            public esgGroup gg = new esgGroup("");
            public ImmutableHashSet<esgGraphic> Graphics { get; }

            /// <summary>
            /// These three are what the outer LongRunningCalculations exposes; for the image, its
            /// TaskWrapper is yielded rather than the graphic factory itself.
            /// </summary>
            public IEnumerable<ITaskWrapperFactory> All
            {
                get
                {
                    yield return ScanBandwidthParameters;
                    yield return NumericalApertureImage.TaskWrapper;
                    yield return RegionGateMinMax_ms;
                }
            }

            /// <summary>
            /// Waits for all the tasks and checks that none of them produced a null result.
            /// </summary>
            /// <returns>True when every task completed with a non-null result; false otherwise, also when waiting failed.</returns>
            public static bool WaitTasksAndCheckNull<T>(params Task<T>[] tasks)
            {
                try
                {
                    // Waits for every task even after one fails; a faulted or cancelled task makes
                    // WaitAll throw an AggregateException, which the catch below turns into false.
                    Task.WaitAll(tasks);

                    return tasks.All(x => x.Result != null);
                }
                catch (Exception)
                {
                }

                return false;
            }

            /// <summary>
            /// Derives acquisition size from the gate windows. The region-gate job runs as a
            /// sub-calculation weighted at 95% of this progress; a null or failed result returns
            /// null, otherwise every transmit/receive pair is sized.
            /// </summary>
            public ScanBandwidthParameters CalculateScanBandwithParameters(IProgressReportProducer report)
            {
                var regionGateMinMaxs = report.UseSubCalculation(RegionGateMinMax_ms, Percent.FromUnitInterval(0.95));

                if (!regionGateMinMaxs.Item1.WaitAndCheckNull())
                {
                    return null;
                }

                var regionGateMinMax = regionGateMinMaxs.task.Result;


                var results = new ScanBandwidthParameters();

                results.AScanPRF = 1;

                var allApertureSpotUisu =
                    regionGateMinMax.Sum(kv => kv.Value.end_us);

                results.SamplingFrequency_Mhz = this.parent.SamplingFrequencyMhz;
                // Each pair's sample count is its window length times the sampling rate, rounded
                // up: a window from 5 to 12.3 us at 25 MHz gives 7.3 * 25 = 182.5, so 183 samples.
                results.SamplePointsPerAscan = regionGateMinMax.ToDictionary(
                                    kv => kv.Key,
                                    kv => (int)Math.Ceiling((kv.Value.end_us - kv.Value.start_us) * results.SamplingFrequency_Mhz));

                // Counts every transmit element against every receive element, the same pair set
                // that CalcRegionGatesEdges builds.
                results.NumAscans =
                    this.parent.RXElementIndices.Count() * this.parent.TXElementIndices.Count();
                // Total bits for one scan position: all pair sample counts summed, times BitDepth;
                // two pairs of 183 samples at 12 bits give 366 * 12 = 4392.
                results.BitsPerScanPosition =
                    results.SamplePointsPerAscan.Sum(kv => kv.Value) * this.parent.BitDepth;
                return results;
            }

            public static int numAppid = 0;

            /// <summary>
            /// Builds the quality-map image. Aperture grids for the transmit span (first to last
            /// transmit element) and the receive span are computed as sub-calculations of 49% each,
            /// multiplied cell by cell and coloured with a Hot palette scaled to the product's
            /// largest non-NaN value. Returns null when cancelled before the grid is built or when
            /// either grid fails or is null.
            /// </summary>
            public esgImage2 CalculateNumericalApertureImage(IProgressReportProducer report)
            {
                numAppid++;
                int appid = numAppid;
                report.ReportPercentChanged(Percent.Zero);
                var geom = Controller.AllGeometry.PieceScene.BasicPieceMaterialGeometry;

                if (report.CancelToken.IsCancellationRequested)
                {
                    return null;
                }

                var area = parent.GetRegionAsGridArea(geom);

                var txbm = report.UseSubCalculation(rep => NumericalAperture.CalculateNumericalAperture2D(rep, parent.Probe.Transducer, (parent.TXElementIndices.First(), parent.TXElementIndices.Last()), geom, false, parent.TXPath, area), Percent.FromPercent(49));
                var rxbm = report.UseSubCalculation(rep => NumericalAperture.CalculateNumericalAperture2D(rep, parent.Probe.Transducer, (parent.RXElementIndices.First(), parent.RXElementIndices.Last()), geom, false, parent.RXPath, area), Percent.FromPercent(49));

                if (!WaitTasksAndCheckNull(txbm.task, rxbm.task))
                {
                    return null;
                }

                var product = txbm.task.Result.ElementWiseMultiply(rxbm.task.Result);


                ESPalette newPalette = new ESPalette(StandardPalettes.Hot);
                // MaxIgnoreNaN yields null when no cell has a value, and the palette maximum then
                // becomes NaN.
                newPalette.MaxValue = (float)(product.MaxIgnoreNaN() ?? double.NaN);

                var image = NumericalAperture.BuildImage(area, product, newPalette);

                report.ReportPercentChanged(Percent.OneHundred);

                return image;
            }


            /// <summary>
            /// Gate windows for the configured calculation region; CalcRegionGatesEdges takes its
            /// sampling grid from GetRegionAsGridArea.
            /// </summary>
            public Dictionary<(int receiveIndex, int transmitIndex), (double start_us, double end_us)> CalculateRegionGateMinMax(IProgressReportProducer report)
            {
                var rect = parent.BuildRegionRectangle2D();

                var gatesEdges = CalcRegionGatesEdges(rect, new esgLayer(""), report);

                return gatesEdges;
            }



            /// <summary>
            /// For each transmit/receive element pair, finds the earliest and latest two-way travel
            /// time across the region grid. Each distinct (element, path) key gets one travel-time
            /// grid traced from its element origin with the solver setup for its path; a pair's
            /// grid is the transmit grid plus the receive grid, and its window is the min and max
            /// of that sum, ignoring NaN cells.
            /// </summary>
            public Dictionary<(int receiveIndex, int transmitIndex), (double start_us, double end_us)> CalcRegionGatesEdges(Rectangle2D region, esgLayer layer, IProgressReportProducer report)
            {
                var geoms = Controller.AllGeometry.PieceScene.BasicPieceMaterialGeometry;

                var grid = parent.GetRegionAsGridArea();


                var paths = new List<BeamPathDescriptor>();
                paths.Add(parent.TXPath);

                if (!parent.RXPath.Matches(parent.TXPath))
                {
                    paths.Add(parent.RXPath);
                }

                var txkeys = parent.TXElementIndices.Select(x => (elementIndex: x, path: parent.TXPath)).ToList();
                var rxkeys = parent.RXElementIndices.Select(x => (elementIndex: x, path: parent.RXPath)).ToList();

                // Distinct drops an element that appears on both sides with an equal path, so its
                // grid is traced once; it also keeps the ToDictionary below free of duplicate
                // keys.
                var all = txkeys.Concat(rxkeys).Distinct().ToList();

                int totalCount = all.Count;
                int completed = 0;

                Action incrementCompleted = () =>
                {
                    Interlocked.Increment(ref completed);
                    report.ReportPercentChanged(Percent.FromUnitInterval(completed / (double)totalCount));
                };



                // One solver setup per distinct path, shared by every element that uses that path.
                var solverSetups = all.Select(x => x.path).Distinct().ToDictionary(
                    x => x,
                    x => NumericalAperture.BuildSolverSetupForTopLineAndBottomLineBounces(parent.Probe.Transducer, geoms, false, x));

                var results = all.ToDictionary(key => key, key =>
                {
                    // Element indices here are zero-based, so BeamOrigin is given the one-based
                    // element number, as elsewhere in this class.
                    var sp = parent.BeamOrigin(key.elementIndex + 1).ToVPoint2D();
                    // Progress from each trace goes to a dummy report, not to the outer one.
                    var (beamPoints, time) = NumericalAperture.CalculateSimpleBeamPaths2DWithTime(report.MakeDummy(), solverSetups[key.path], grid, sp);
                    return time;
                });


                // Cross product of transmit and receive keys: 16 transmit and 8 receive elements
                // give 128 pairs.
                var prods = txkeys.SelectMany(tx => rxkeys.Select(rx => (tx: tx, rx: rx)));

                // Keys are built as (transmit element index, receive element index), both
                // zero-based.
                var pairRanges = prods.ToDictionary(
                    pair => (tx: pair.tx.elementIndex, rx: pair.rx.elementIndex),
                    pair =>
                    {
                        var sum = results[pair.tx].ElementWiseAdd(results[pair.rx]);
                        // A pair whose summed grid has no non-NaN cell gets (NaN, NaN).
                        return sum.MinMaxIgnoreNaN() ?? (double.NaN, double.NaN);
                    });

                return pairRanges;
            }




        }

        /// <summary>
        /// NumBeams = 1 goes through the override setter and sets ApertureElements to 1; validation
        /// returns early while Probe is unset.
        /// </summary>
        public PABeamsetFMC() : base()
        {
            NumBeams = 1;
            ApertureElements = NumBeams;
            StartElement = 1;
            this.ElementStep = 1;

            CatchApertureElements = NumBeams;
            CatchElementStart = 1;
            this.CatchElementStep = 1;
            this.LongRunningFMC = new PABeamsetFMC.LongRunningCalcsFMC(this);
        }

        public PABeamsetFMC(SubjectPiece theSubjectPiece, PAProbe theProbe) : base(theSubjectPiece, theProbe)
        {
            // Starts with every element transmitting; in the default full-matrix mode validation
            // makes every element receive too.
            NumBeams = Probe.Transducer.TotalElements;
            ApertureElements = NumBeams;
            StartElement = 1;
            this.ElementStep = 1;

            CatchApertureElements = NumBeams;
            CatchElementStart = 1;
            this.CatchElementStep = 1;
            this.LongRunningFMC = new PABeamsetFMC.LongRunningCalcsFMC(this);
        }

        /// <summary>
        /// FMC jobs come first, followed by the base class's jobs.
        /// </summary>
        public override IEnumerable<ITaskWrapperFactory> LongRunningCalculations => LongRunningFMC.All.Concat(base.LongRunningCalculations);

        public override bool Supports3DMode => false;

        public override Bitmap Glyph => Resources.beamFMC;

        public override string AutoLabel()
        {
            return "FMC";
        }

        /// <summary>
        /// Builds a new beamset on the same piece and probe, copies base state and the ghosted
        /// flag, then the two step fields that Copy does not carry.
        /// </summary>
        public override PABeamset Clone()
        {
            var beamset = new PABeamsetFMC(SubjectPiece, Probe);

            beamset.Copy(this);
            beamset.ElementStep = this.ElementStep;
            beamset.CatchElementStep = this.CatchElementStep;

            return beamset;
        }

        public void Copy(PABeamsetFMC source)
        {
            base.Copy(source);
            _ghosted = source._ghosted;
        }

        public override bool IsValid()
        {
            // True when the last used transmit element number does not exceed the transducer's
            // element count.
            return (LastElementUsed <= Probe.Transducer.TotalElements);
        }

        public override void FitToTransducer()
        {
            ValidateAndFixTXRXElements();
        }

        public double ParallelSpreadWidth
        {
            get { return _parallelSpreadWidth; }
            set
            {
                // Equal values return early so no render is requested for a no-op set.
                if (value == _parallelSpreadWidth) return;
                _parallelSpreadWidth = value;
                Controller.RequestRender();
            }
        }

        public bool ShowParallelBeams
        {
            get { return _showParallelBeams; }
            set
            {
                if (value == _showParallelBeams) return;
                _showParallelBeams = value;
                Controller.RequestRender();
            }
        }

        public double AlphaAngle
        {
            get { return Probe.TransducerAngle; }
        }

        public double BeamSweep
        {
            get { return AlphaAngle - Probe.TransducerAngle; }
        }

        public override int LastElementUsed
        {
            // Start 3, 4 beams, step 1 gives 3 + 4 - 1 = 6. NumBeams counts the transmit mask, so
            // elements dropped past the transducer end do not count.
            get { return (int)(StartElement + NumBeams * ElementStep - 1); }
        }

        public double FirstBeamCenter
        {
            get { return StartElement; }
        }

        public double LastBeamCenter
        {
            // Start 1, 16 beams, step 1 gives 16; RenderFMCBeamSpread uses this and
            // FirstBeamCenter as the outer edges of the 2D fan.
            get { return StartElement + (NumBeams - 1) * ElementStep; }
        }

        public float BeamCenter
        {
            // Middle of the aperture: start 1 with 16 elements gives 1 + 7.5 = 8.5.
            get { return StartElement + (ApertureElements - 1) / 2f; }
        }

        public override double BeamSpreadPiece
        {
            get
            {
                return VelocityMode == VelocityModes.Shear ? BeamSpreadPieceShear(Probe.TransducerAngle) : BeamSpreadPieceCompress(Probe.TransducerAngle);
            }
        }

        /// <summary>
        /// Reads as the number of set transmit flags; writing sets ApertureElements and
        /// re-validates, so the value read back can be smaller than the one written.
        /// </summary>
        public override int NumBeams
        {
            get
            {
                return TXElementIndices.Count();
            }
            set
            {
                ApertureElements = value;
                ValidateAndFixTXRXElements();
            }
        }

        public IEnumerable<int> TXElementIndices => TxElementUsage.IndicesWhere(x => x);

        public IEnumerable<int> RXElementIndices => RxElementUsage.IndicesWhere(x => x);

        /// <summary>
        /// Empty mask without a probe; otherwise one flag per transducer element, rebuilt on every
        /// read.
        /// </summary>
        public override bool[] TxElementUsage => Probe == null ? new bool[0] : CalcElementUsage(Probe.Transducer.TotalElements, (int)StartElement, ApertureElements, ElementStep);

        public override bool[] RxElementUsage => Probe == null ? new bool[0] : CalcElementUsage(Probe.Transducer.TotalElements, CatchElementStart, CatchApertureElements, CatchElementStep);

        /// <summary>
        /// Marks each aperture element's zero-based index start - 1 + n * step; indices at or past
        /// the element count are skipped. Total 8, start 3, aperture 4, step 2 gives indices 2, 4,
        /// 6 and 8; 8 is dropped, leaving three flags.
        /// </summary>
        static bool[] CalcElementUsage(int totalElements, int startElement, int apertureElements, int elementStep)
        {
            int N = totalElements;
            var bools = new bool[N];
            for (var n = 0; n < apertureElements; n++)
            {
                var index = startElement - 1 + n * elementStep;
                if (index < bools.Length)
                {
                    bools[index] = true;
                }
            }
            return bools;
        }

        /// <summary>
        /// Keeps transmit and receive apertures inside the transducer and derives the receive side
        /// from the transmit side. Does nothing without a probe.
        /// </summary>
        private void ValidateAndFixTXRXElements()
        {
            if (Probe == null)
            {
                return;
            }

            var maxElements = Probe.Transducer.TotalElements;

            // Transmitter side validation and correction.
            if (this.StartElement > maxElements)
            {
                this.StartElement = maxElements;
            }

            // Shrinks the aperture one element at a time until its last element fits: with 16
            // elements, start 10 and aperture 10, it stops at 7, since 10 + 6 = 16.
            while (this.StartElement + (this.ApertureElements - 1) * this.ElementStep > Probe.Transducer.TotalElements)
            {
                this.ApertureElements--;
            }

            // Catch Side validation and correction.
            if (this.FMCCaptureMode == FMCCaptureModes.FullMatrix)
            {
                // Full matrix: the step is forced to 1 and receive copies transmit start, count
                // and step.
                this.ElementStep = 1;
                this.CatchElementStart = (int)this.StartElement;
                this.CatchApertureElements = this.ApertureElements;
                this.CatchElementStep = this.ElementStep;
            }
            else if (this.FMCCaptureMode == FMCCaptureModes.HalfMatrix)
            {
                // Half matrix: receive starts with transmit but uses every second element, half as
                // many; transmitting on 1 to 16 receives on 1, 3, ... 15.
                this.ElementStep = 1;
                this.CatchElementStart = (int)this.StartElement;
                this.CatchApertureElements = this.ApertureElements / 2;
                this.CatchElementStep = this.ElementStep * 2;
            }

            // The same shrinking for the receive side.
            while (this.CatchElementStart + (this.CatchApertureElements - 1) * this.CatchElementStep > Probe.Transducer.TotalElements)
            {
                this.CatchApertureElements--;
            }

            // Writes through base to keep its count in sync; assigning this.NumBeams would
            // re-enter this method through the override setter.
            base.NumBeams = TXElementIndices.Count();
        }

        internal override ZennoRia.UTObjects.PhasedArray.IBeamForm NewBeamsetPropertiesForm()
        {
            return new frmBSFMC2();
        }

        /// <summary>
        /// Region box from the corners (Left, Bottom) and (Right, Top), moved from ProbeOrigin
        /// coordinates into front-of-wedge coordinates.
        /// </summary>
        public BoundingBox2D BuildRegionLocal()
        {
            var maxScanXform = this.ActiveProbeOriginToFrontOfWedge();
            var p1 = new VPoint2D(RenderRegionLeft, RenderRegionBottom).Transformed(maxScanXform);
            var p2 = new VPoint2D(RenderRegionRight, RenderRegionTop).Transformed(maxScanXform);
            var rd = new BoundingBox2D(new[] { p1, p2 });

            return rd;
        }

        /// <summary>
        /// Region as a world rectangle: the local box mapped through the frame at the first
        /// transducer face's front centre.
        /// </summary>
        Rectangle2D BuildRegionRectangle2D()
        {
            var (areaXform, unevenBoundingBox) = CalculationRegion();

            var transformRectangle = new Rectangle2D(unevenBoundingBox).Transformed(areaXform);
            return transformRectangle;
        }

        (Transformation2D areaXform, BoundingBox2D unevenBoundingBox) CalculationRegion()
        {
            // Only the first face of the first transducer serves as the region's frame.
            var face = Probe.Probe3D.Transducers.First().Faces.First();
            var receiveOrigin = Probe.Probe3D.GetFrontCenterCoordinates(face);
            var boundingBox = this.BuildRegionLocal();
            // The 3D frame at that point is reduced to a 2D transform in its XZ plane.
            var trapezoidXform = receiveOrigin.AlignFromOrigin().ToTransformation2DXZ();
            return (trapezoidXform, boundingBox);
        }

        /// <summary>
        /// Grid over the local region box that carries the local-to-world transform. The in-piece
        /// test maps each local point to world before checking the piece boundary; with no boundary
        /// the predicate stays null.
        /// </summary>
        public TransformedGridArea GetRegionAsGridArea(PieceGeometry2D geom = null)
        {
            geom = geom ?? Controller.AllGeometry.PieceScene.BasicPieceMaterialGeometry;
            var (areaXform, baseBounds) = this.CalculationRegion();
            var inverseXform = areaXform.Inverse();

            Func<VPoint2D, bool> isInPiece = null;

            if(geom.TotalBoundary != null)
            {
                isInPiece = p => geom.TotalBoundary.ContainsPoint(p.Transformed(areaXform));
            }

            var area = new TransformedGridArea(new GridArea(
                baseBounds,
                1, 1, //does not matter
                isInPiece), areaXform);
            return area;
        }

        /// <summary>
        /// Adds the region as a red, highlighted rectangle on the face plane and registers an edit
        /// handler for it. The handler reverses BuildRegionLocal: the edited world rectangle goes
        /// back to a face-plane box, the origin transform is undone, the minimum corner becomes
        /// Left/Bottom and the maximum corner Right/Top, and a render is requested.
        /// </summary>
        void AddFMCRegion(Dictionary<esgGraphic, Action<esgGraphic>> editLayer)
        {
            var face = GetDefaultTransducerFace();
            var facePlane = Probe.GetRenderResult().AllFrontCenterCoordinateFrames[face.TransducerFaceIdentifier];
            var localRectangle = this.BuildRegionLocal();
            var worldRectangle = ProbeHelpers.BoundingBoxToWorldRectangle(facePlane, localRectangle);

            var regionRect = worldRectangle.ToEsgRectangle2();
            regionRect.Color = Color.Red;
            regionRect.Hilighted = true;
            editLayer[regionRect] = g =>
            {
                var w = ((g as esgRectangle2).GetRectangle2D());
                var l = ProbeHelpers.WorldRectangleToBoundingBox(facePlane, w);
                var maxScanXform = this.ActiveProbeOriginToFrontOfWedge().Inverse();
                var p1 = l.MinCorner.Transformed(maxScanXform);
                var p2 = l.MaxCorner.Transformed(maxScanXform);
                this.RenderRegionLeft = (float)p1.X;
                this.RenderRegionBottom = (float)p1.Y;
                this.RenderRegionRight = (float)p2.X;
                this.RenderRegionTop = (float)p2.Y;
                Controller.RequestRender();
            };
        }

        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, FocalLawFinderSettings finderSettings, int Alpha = 255)
        {
            // Revalidates the element masks first, since every later step reads them.
            ValidateAndFixTXRXElements();

            esgLayer LayerFinal = new esgLayer("");
            var editLayer = new Dictionary<esgGraphic, Action<esgGraphic>>();
            var waitingTasks = new Dictionary<Task<esgGraphic>, GraphicInsertionRule>();

            var refractedAngle = CalculateRefractedAngle(Probe.TransducerAngle);

            var layerForEachBeam = new esgLayer("");

            var txElemIndices = TXElementIndices.ToList();
            var rxElemIndices = RXElementIndices.ToList();

            // Collects the sound modes along both paths; two distinct modes give Both, otherwise
            // the single mode picks Compression or Shear. VelocityMode is set before any beam is
            // built.
            var allModeUsages = TXPath.Union(RXPath).Select(x => x.SoundMode).Distinct().ToArray();
            if (allModeUsages.Length == 2)
            {
                VelocityMode = VelocityModes.Both;
            }
            else if(allModeUsages[0] == MiraRa.SoundModes.Compression)
            {
                VelocityMode = VelocityModes.Compression;
            }
            else
            {
                VelocityMode = VelocityModes.Shear;
            }

            // Configures beam i as a single-element beam from the i-th transmit element
            // (one-based) that receives on every receive element.
            base.GenericRenderToLayer2MultiBeamset(layerForEachBeam, correction, finderSettings, Alpha, i => 
            {
                var beam = this._beams[i];
                beam.ElementCenter = txElemIndices[i] + 1;
                beam.StartElement = (int)beam.ElementCenter;
                beam.ApertureElements = 1;
                beam.RefractedAngle = refractedAngle;
                beam.CatchElementIndicesHack = rxElemIndices;
            });



            // The editable region is offered only in 2D mode.
            if (!Is3DMode)
            {
                this.AddFMCRegion(editLayer);
            }

            if (ShowBeamSpread)
                RenderFMCBeamSpread(LayerFinal, refractedAngle);

            // When centre beams are hidden only BeamTree graphics are filtered out; other graphics
            // from the per-beam layer stay.
            if (ShowCenterBeams)
            {
                LayerFinal.AddRange(layerForEachBeam);
            }
            else
            {
                LayerFinal.AddRange(layerForEachBeam.Where(g => !(g is BeamTree)));
            }

            // The quality map is shown only for probes without a wedge; its current graphic is
            // added and its job is then started asynchronously.
            if (ShowQualityMap && !Probe.HasWedge)
            {
                LayerFinal.Add(LongRunningFMC.NumericalApertureImage.Graphic);
                LongRunningFMC.NumericalApertureImage.TaskWrapper.RunAsync();
            }

            if (this.ShowHighlightedBeam)
            {
                RenderHilightedBeams(LayerFinal);
            }

            this.UpdateParameterBounds();

            return BeamsetRenderResult.From(LayerFinal, editLayer, waitingTasks);
        }

        /// <summary>
        /// Traces the highlighted transmit and receive rays: each side gets a solver for its path,
        /// solves the shortest path from its element origin to the focus point in world
        /// coordinates, and the resulting points are drawn as a highlighted polyline.
        /// </summary>
        private void RenderHilightedBeams(esgLayer Layer)
        {
            var geom = Controller.AllGeometry.PieceScene.BasicPieceMaterialGeometry;

            var txSolverSetups =
                NumericalAperture.BuildSolverSetupForTopLineAndBottomLineBounces(Probe.Transducer, geom, false, this.TXPath);
            var rxSolverSetups =
                NumericalAperture.BuildSolverSetupForTopLineAndBottomLineBounces(Probe.Transducer, geom, false, this.RXPath);

            var txOrigin = BeamOrigin(this.HilightedBeamTXElementIndex + 1).ToVPoint2D();
            var rxOrigin = BeamOrigin(this.HilightedBeamRXElementIndex + 1).ToVPoint2D();

            var hilightFocus = this.HilightPointWorldCoordinates;

            var txAngles = txSolverSetups.SolveShortestPath(txOrigin, hilightFocus);
            var rxAngles = rxSolverSetups.SolveShortestPath(rxOrigin, hilightFocus);

            var txpoints = txSolverSetups.CalcPoints(txOrigin, txAngles, hilightFocus).Select(p => p.ToEsgPoint()).ToArray();
            var rxpoints = rxSolverSetups.CalcPoints(rxOrigin, rxAngles, hilightFocus).Select(p => p.ToEsgPoint()).ToArray();

            var txline = new esgPolyline(txpoints);
            var rxline = new esgPolyline(rxpoints);

            txline.Hilighted = true;
            rxline.Hilighted = true;

            Layer.Add(txline);
            Layer.Add(rxline);
        }

        /// <summary>
        /// Writes every FMC setting as an attribute on the base node; paths are stored as
        /// '-'-joined strings and a null path as an empty string.
        /// </summary>
        public override System.Xml.XmlElement BuildXMLNode(System.Xml.XmlDocument doc)
        {
            var node = base.BuildXMLBaseNode(doc);

            node.AddFirstAttribute("BeamsetType", "utBeamsetFMC");

            node.AddAttribute("ElementStep", ElementStep);
            node.AddAttribute("CatchElementStep", CatchElementStep);
            node.AddAttribute("CatchNumBeams", CatchNumBeams);

            node.AddAttribute("SpreadFactor", SpreadFactor);

            node.AddAttribute("RenderRegionLeft", this.RenderRegionLeft);
            node.AddAttribute("RenderRegionRight", this.RenderRegionRight);
            node.AddAttribute("RenderRegionTop", this.RenderRegionTop);
            node.AddAttribute("RenderRegionBottom", this.RenderRegionBottom);

            node.AddAttribute("ProbeOrigin", ProbeOrigin.ToString());

            node.AddAttribute("ShowQualityMap", ShowQualityMap);

            node.AddAttribute("FMCCaptureMode", FMCCaptureMode.ToString());

            node.AddAttribute("SamplingFrequencyMhz", SamplingFrequencyMhz);
            node.AddAttribute("BitDepth", BitDepth);

            node.AddAttribute("HilightedBeamTXElementIndex", this.HilightedBeamTXElementIndex);
            node.AddAttribute("HilightedBeamRXElementIndex", this.HilightedBeamRXElementIndex);

            node.AddAttribute("HilightedBeamFocusPoint", this.HilightedBeamFocusPoint.ToString());

            node.AddAttribute("TXPath", TXPath?.ToPathString("-") ?? "");
            node.AddAttribute("RXPath", RXPath?.ToPathString("-") ?? "");

            return node;
        }

        public override void ParseXMLNode(System.Xml.XmlElement node)
        {
            // This allows parse to be called over and over again a cause a default setup.
            base.NumBeams = 1;

            // Nodes of any other beamset type are ignored, leaving the reset above in place.
            if (string.Compare(node.GetAttribute("BeamsetType"), "utBeamsetFMC") != 0)
            {
                return;
            }

            ParseXMLBaseNode(node);

            // We need to set VelocityMode again since base.ParseXMLNode() replaces it with the default value.
            // We just set it back to the current value (which is in the node).
            VelocityMode = (VelocityModes)node.GetAttributeInt("VelocityMode", (int)VelocityModes.Shear);

            ElementStep = node.GetAttributeInt("ElementStep", 1);

            CatchElementStep = node.GetAttributeInt("CatchElementStep", 1);

            CatchNumBeams = node.GetAttributeInt("CatchNumBeams", 1);

            // Hack - we always set num beams to 1 at the beginning of this method,
            // so we have to set ApertureElements last - because NumBeams depends on ElementStep
            ApertureElements = node.GetAttributeInt("ApertureElements", 1);

            // Missing attributes fall back to the defaults given here, such as 1 for SpreadFactor
            // and 8 for BitDepth.
            this.SpreadFactor = node.GetAttributeFloat("SpreadFactor", 1);

            this.RenderRegionLeft = node.GetAttributeFloat("RenderRegionLeft", 0);
            this.RenderRegionRight = node.GetAttributeFloat("RenderRegionRight", 50);
            this.RenderRegionTop = node.GetAttributeFloat("RenderRegionTop", 0);
            this.RenderRegionBottom = node.GetAttributeFloat("RenderRegionBottom", -20);

            this.ProbeOrigin = node.GetAttributeEnum<ProbeOrigins>("ProbeOrigin", ProbeOrigins.FirstElementProjectDown);

            this.ShowQualityMap = node.GetAttributeBool("ShowQualityMap", false);

            this.FMCCaptureMode = node.GetAttributeEnum<FMCCaptureModes>("FMCCaptureMode", FMCCaptureModes.FullMatrix);

            this.SamplingFrequencyMhz = node.GetAttributeFloat("SamplingFrequencyMhz", 25);
            this.BitDepth = node.GetAttributeInt("BitDepth", 8);



            this.HilightedBeamTXElementIndex = node.GetAttributeInt("HilightedBeamTXElementIndex", 0);
            this.HilightedBeamRXElementIndex = node.GetAttributeInt("HilightedBeamRXElementIndex", 0);

            VPoint2D.TryParse(node.GetAttributeString("HilightedBeamFocusPoint", ""), ref this.HilightedBeamFocusPoint);

            BeamPathDescriptor.TryParse(node.GetAttributeString("TXPath", ""), out this.TXPath, "-");
            BeamPathDescriptor.TryParse(node.GetAttributeString("RXPath", ""), out this.RXPath, "-");

            // A path that TryParse leaves null falls back to RefractShear.
            this.TXPath = this.TXPath ?? BeamPathDescriptor.RefractShear;
            this.RXPath = this.RXPath ?? BeamPathDescriptor.RefractShear;
        }

        /// <summary>
        /// Draws the yellow beam-spread fan. The fill count is (last centre - first centre) * 8 +
        /// 1, at least 100, and a tenth of it is used: 64 elements from 1 give 63 * 8 + 1 = 505, so
        /// 50 rays, halved to 25 in 3D mode. 3D mode spreads between beams at the right- and
        /// left-most used elements; 2D mode builds boundary beams at the first and last beam
        /// centres and fills between them.
        /// </summary>
        void RenderFMCBeamSpread(esgLayer Layer, double refractedAngle)
        {
            // The spread angle is scaled by SpreadFactor and takes its sign from Probe.Flip.
            double spread = BeamSpreadProbe * Probe.Flip * SpreadFactor;
            int transparency = 75;
            int segments = 0;
            Color c = Color.FromArgb(transparency, Color.Yellow);
            int LineThickness = 5;
            segments = ((int)LastBeamCenter - (int)FirstBeamCenter) * FILL_DENSITY_FACTOR + 1;
            if (segments < FILL_MINIMUM_DENSITY) segments = FILL_MINIMUM_DENSITY;
            // Created before any fill ray, because GenerateBeamParallelForFill assigns this pen to
            // each ray.
            _beamPen = new Pen(c, LineThickness); _beamPen.MiterLimit = 0; _beamPen.LineJoin = LineJoin.Round;

            var beamSpreadSegments = segments / 10;

            if (Is3DMode)
            {
                beamSpreadSegments /= 2;
                var beam1 = this.CalculateBeam(RightMostUsedElement(), NumSkips, refractedAngle, Probe.SidePosition);
                var beam2 = this.CalculateBeam(LeftMostUsedElement(), NumSkips, refractedAngle, Probe.SidePosition);

                var tree1 = (beam1.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult).SourceTree;
                var tree2 = (beam2.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult).SourceTree;

                var transducerCoordinateFrame = tree1.Beam.GetTXTransducerFace().Element0CoordinateFrame;
                // Spread is applied only at the origin, about the reversed Y axis of element 0's
                // frame on the transmit face.
                var sproadOptions = BeamsetHelpers.SpreadOptions.CreateOnlyAtOrigin(spread, new ImmutableRay3D(transducerCoordinateFrame.Origin, transducerCoordinateFrame.AxisY.Reversed()), beamSpreadSegments, beamSpreadSegments);

                var spreadResult = BeamsetHelpers.CalculateBeamSpread(tree2, tree1, sproadOptions);

                // On failure nothing is drawn. All spread trees are cropped in 3D, while only the
                // inner ones are drawn, as 2D trees with the fan pen.
                if (spreadResult.Success)
                {
                    var trees3d = spreadResult.All;
                    foreach (var b in trees3d)
                        CropBeam3D(b);

                    var innerBeams2d = spreadResult.Inner;

                    var beams = innerBeams2d.Select(b => GetBeamTree2D(b)).ToArray();

                    foreach (var b in beams)
                    {
                        b.LineStyle = b.LineStyle2 = _beamPen;
                    }

                    Layer.AddRange(beams);
                }
            }
            else
            {
                esgPoint pt = BeamOrigin(FirstBeamCenter);
                BeamTree Boundary1 = BuildBeam(pt, 1, Probe.SidePosition);
                pt = BeamOrigin(LastBeamCenter);
                BeamTree Boundary2 = BuildBeam(pt, 1, Probe.SidePosition);

                if (Boundary1 != null && Boundary2 != null)
                {
                    double Angle1;
                    double Angle2;

                    // With a reversed transducer, Angle1 comes from the last-centre boundary with
                    // the negative half-spread and Angle2 from the first-centre boundary with the
                    // positive one.
                    if (Probe.Transducer.TransducerReversed)
                    {
                        Angle1 = BoundaryAngle(ref Boundary2, -spread);
                        Angle2 = BoundaryAngle(ref Boundary1, spread);
                    }
                    else
                    {
                        Angle1 = BoundaryAngle(ref Boundary1, -spread);
                        Angle2 = BoundaryAngle(ref Boundary2, spread);
                    }

                    FillBoundary(Layer, Boundary1, Boundary2, Angle1, Angle2, Probe.SidePosition, beamSpreadSegments, 1, true);
                }
            }
        }

        /// <summary>
        /// Builds one projected beam from origin through Controller.srvBeam: the projection angle
        /// is 270 + TransducerAngle * Flip, the probe and piece velocities and the wedge are set,
        /// and the beam is projected in the current VelocityMode. Returns null when that angle is
        /// NaN. Callers pass Probe.SidePosition as Z.
        /// </summary>
        BeamTree BuildBeam(esgPoint origin, int Skips, double Z, BeamCorrection Correction = null)
        {
            double PA = 270 + Probe.TransducerAngle * Probe.Flip; //Added 090 to get beam on correct side of probe.

            if (double.IsNaN(PA))
            {
                return null;
            }

            UTBeam Beam = Controller.srvBeam;
            Beam.Origin = origin;
            Beam.ProjectionAngle = (float)PA;
            Beam.VelocityProbe = Probe.Velocity;
            Beam.VelocityPiece = PieceVelocity;
            Beam.CurrentWedge = Probe.Wedge;
            Beam.Skips = (int)Skips;
            Beam.Correction = Correction;
            Beam.Z = Z;

            var tangentAngleHack = this.GetTransducerTangentAngleHack();

            BeamTree b = Beam.ProjectBeam(VelocityMode, tangentAngleHack);
            b.ExtrudeZ = Probe.SidePosition;

            return b;
        }

        /// <summary>
        /// Angle from the beam root to its first compression refraction point, offset by half the
        /// spread: a spread of 10 adds 5. The ref tree is only read.
        /// </summary>
        double BoundaryAngle(ref BeamTree beamTree, double ProbeSpread)
        {
            ProbeSpread = ProbeSpread / 2;
            esgPoint pPoint1 = beamTree.RootNode.Point;
            esgPoint pPoint2 = beamTree.RootNode.RefractCompressNode.Point;
            double Angle = pPoint1.Angle(pPoint2);
            Angle += ProbeSpread;
            return Angle;
        }

        /// <summary>
        /// Builds Segments rays between two boundary beams. Starts are spaced evenly from
        /// Boundary1's root to Boundary2's root, and aim points evenly between their compression
        /// refraction points. With a wedge, each ray instead gets an absolute angle from Angle1,
        /// stepped by the wrapped difference over Segments. Rays are traced in parallel, then
        /// cropped, given ExtrudeZ and an amplitude, and optionally added to Layer. Returns null if
        /// either boundary is null.
        /// </summary>
        private BeamTree[] FillBoundary(esgLayer Layer, BeamTree Boundary1, BeamTree Boundary2, double Angle1, double Angle2, double ExtrudeZ, int Segments = 0, int LineThickness = 5, bool AddToLayer = true)
        {
            if (Boundary1 == null || Boundary2 == null) return null;

            esgPoint pt1 = Boundary1.RootNode.Point;
            esgPoint pt2 = Boundary2.RootNode.Point;
            esgPoint pt3 = Boundary1.RootNode.RefractCompressNode.Point;
            esgPoint pt4 = Boundary2.RootNode.RefractCompressNode.Point;

            esgLine ln1 = new esgLine(pt1, pt2);
            esgLine ln2 = new esgLine(pt3, pt4);

            float transLength = (float)ln1.Length;
            float refractLength = (float)ln2.Length;

            // Reset so that without a wedge both overrides stay zero and each ray uses its
            // geometric angle.
            _refractionAngleShear = _incrementRefractionShear = 0;
            _refractionAngleCompress = _incrementRefractionCompress = 0;
            if (Probe.HasWedge)
            {
                var angle1 = Angle1;
                var angle2 = Angle2;
                var diff = angle2 - angle1;
                // Keeps the step the short way round: Angle1 350 and Angle2 10 give diff -340,
                // wrapped to +20.
                if (Math.Abs(diff) > 180)
                    diff -= 360 * Math.Sign(diff);
                _refractionAngleCompress = angle1;
                _incrementRefractionCompress= diff / Segments;
            }

            _beamsFMC = new BeamTree[Segments];
            _lnTrans = ln1; _lnRefract = ln2;
            // Dividing by Segments - 1 puts the last ray exactly on each segment's far end, while
            // index 0 sits on its near end.
            _transDistance = (transLength / (Segments - 1));
            _refractDistance = (refractLength / (Segments - 1));
            // Unless cropping by distance, NumSkips is set to 8 on the beamset, so fill rays are
            // traced with 9 skips.
            if (BeamCropType != BeamCropTypes.Distance) NumSkips = 8;

            // Each index writes only its own slot of _beamsFMC and reads the shared fields set
            // above, so those must be set before this call.
            Parallel.For(0, Segments, GenerateBeamParallelForFill);

            var drawingAmplitude = 0.2f;
            // Amplitude rises from 0.2 by 0.8 / (Segments / 2) over the first half and falls after
            // it: with 50 rays the step is 0.032, ray 25 reaches 1.0 and ray 49 is back down to
            // 0.232.
            var drawingAmplitudeStep = .8f / (Segments / 2f);

            for (int i = 0; i < Segments; i++)
            {
                CropBeam(_beamsFMC[i]);
                _beamsFMC[i].ExtrudeZ = ExtrudeZ;
                _beamsFMC[i].MaxAmplitude = drawingAmplitude;
                if (i < Segments / 2) drawingAmplitude += drawingAmplitudeStep;
                else drawingAmplitude -= drawingAmplitudeStep;
                if (AddToLayer) Layer.Add(_beamsFMC[i]);
            }
            return _beamsFMC;
        }

        /// <summary>
        /// Traces fill ray index from its start point on _lnTrans toward its point on _lnRefract. A
        /// nonzero compression angle overrides the shear one, and either overrides the geometric
        /// angle; a computed angle of exactly 0 counts as no override.
        /// </summary>
        private void GenerateBeamParallelForFill(int index)
        {
            var pt1 = _lnTrans.Start.Project(_transDistance * index, _lnTrans.Angle);
            var pt2 = _lnRefract.Start.Project(_refractDistance * index, _lnRefract.Angle);
            var angle = pt1.Angle(pt2);
            var a1 = _refractionAngleShear + _incrementRefractionShear * index;
            var a2 = _refractionAngleCompress + _incrementRefractionCompress * index;
            if (a1 != 0) angle = a1;
            if (a2 != 0) angle = a2;
            int skips = NumSkips + 1;
            var tangentAngleHack = this.GetTransducerTangentAngleHack();
            BeamTree beamTree = Controller.srvRayTrace.ProjectRay(pt1, angle, tangentAngleHack, skips, Controller.AllGeometry.RayTraceScene2D);
            beamTree.LineStyle = _beamPen;
            beamTree.LineStyle2 = _beamPen;
            _beamsFMC[index] = beamTree;
        }
    }
}
