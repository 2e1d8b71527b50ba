/*
 * Imports recorded NDT scan data into a beamset, scores each rendered beam by directivity and
 * transmission losses, and runs background calculations for that beamset. LoadNDTData picks one
 * scan and matches its parameters to the beamset. It then stores the result in NDTImport and
 * requests a render. LongRunningCalcs holds task factories whose state is read from the parent:
 * the current render result, and for two of them NDTImport as well. Each factory compares old and
 * new state with ==, so a new render result or a new NDTImport value is what makes it recompute.
 * ReloadBeamsAndStuff rebuilds the per-beam 3D focal law factories.
 */
using AssistedAnalysis;
using ZennoRia.Modules.AScan;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.Modules.NDTDataImport;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using SYTAREX;
using MathNet.Numerics.LinearAlgebra;
using MathUtils;
using MathUtils.Geometry.Primitives;
using MoreLinq;
using NDTLib.TransmissionReflectionCoefficients;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using _C = ZennoRia.PA.PABeam;
using _T = ZennoRia.UTObjects.PABeamsetRenderResult;


namespace ZennoRia.PA;

/// <summary>
/// Represents a variety of beams
/// </summary>
public abstract partial class PABeamset : IBeamTreeProviderContext
{
    #region NDT Data
    /// <summary>
    /// Runs on the UI thread, since it shows message boxes and a modal dialog. Any exception is
    /// passed to Controller.HandleException, so nothing propagates to the caller.
    /// </summary>
    public void LoadNDTData()
    {
        try
        {
            // Only 2D beamsets are handled; otherwise the user is told so and nothing changes.
            if (!Probe.Is2DModeForBeamsets)
            {
                MessageBox.Show("Data import is only supported for standard phased array setups.");
                return;
            }

            // Materialised so Count and indexing do not enumerate the scans again; with no scans
            // the method returns silently.
            var results = NDTDataImportHelper.LoadScans(this).ToList();
            if (results.Count == 0) return;

            var frm = new ZennoRia.Modules.NDTDataImport.frmNDTDataImport();
            NDTDataImportHelper.NDTImportScanResult NDTImportScan = null;

            // A single scan is taken directly, without showing the picker.
            if (results.Count == 1)
            {
                NDTImportScan = results[0];
            }
            else
            {
                // Each row passes the scan, its unique name, an empty string and an action that
                // stores that scan in the captured local NDTImportScan. If the dialog closes
                // without a pick, the local stays null and the method returns below.
                frm.LoadStuff(this, results.Select(x => (x, x.ScanData.ScanParams.Identifier.UniqueName, string.Empty,

                    new Action(() => { NDTImportScan = x; })

                    )), () => frm.Close());

                frm.ShowDialog();
            }

            if (NDTImportScan == null) return;
            PAScanParameters paScanParameters = null;

            // A scan built from this beamset reuses its own parameters; any other scan must be
            // matched to this beamset first, and a failed match ends with a message.
            if (NDTImportScan.IsBuiltFromCurrentBeamset)
                paScanParameters = NDTImportScan.ScanData.ScanParams;

            else
            {
                paScanParameters = NDTDataImportHelper.LoadNDT_DoBeamsetMatch(this, NDTImportScan.ScanData);
                if (paScanParameters == null)
                {
                    MessageBox.Show("Unable to load data.");
                    return;
                }
            }

            // Wraps the already loaded scan data as a finished task result, so LoadNDT can consume
            // it like a completed background load.
            var resultWrapper = new CompletedTaskWrapper<NDTDataImportHelper.BuildScanDataResult, object>(new() { data = NDTImportScan.ScanData }, null);

            // A null result leaves NDTImport unchanged and shows no message.
            var result = NDTDataImportHelper.LoadNDT(this, resultWrapper, paScanParameters);
            if (result != null)
            {
                // Total gain is used both as data-source gain and blanking level so the displayed
                // amplitude starts at the recorded gain; without total gain, or without a gain at
                // all (a simulated scan has none), zero is used.
                var totalGain = paScanParameters.Gain?.HasTotalGain == true ? (float)paScanParameters.Gain.TotalGain : 0f;
                var simulationContext = GetAScanSimulationContext();

                // Assigning NDTImport changes the state that RenderNDTData and AScanBeamTracing
                // read through parent.NDTImport. The visualizer minimum is set to zero. Properties
                // and rendering are refreshed only after this assignment, so they see the new
                // data.
                NDTImport = NDTImport.With
                (
                    totalGain,
                    result,
                    false,
                    null,
                    null,
                    false,
                    true,
                    NDTImport.AScanSettings
                                    .With
                                    (
                                        NDTImport.AScanSettings.VisualizerProperties
                                                             .With
                                                             (
                                                              DataSourceBlankingDB: totalGain,
                                                              DataSourceGain: totalGain,
                                                              Min: 0f
                                                             ),
                                        null,
                                        null,
                                        null,
                                        null,
                                        true,
                                        null
                                    ),
                    simulationContext,
                    null
                );
                UpdateProperties();
                Controller.RequestRender();

                // The A-scan window is updated only when it is open, and a recompute is forced.
                if (AscanForm != null)
                {
                    AscanForm.SetAScanData(NDTImport, RecomputeOptions.Always);
                }
            }
        }
        catch (Exception ex)
        {
            Controller.HandleException("Error loading data.", ex);
        }
    }

    #endregion

    #region Calculations
    #region MinorBeamsetUpdateHack
    #region Standard (Non-3d)

    /// <summary>
    /// Does nothing unless the properties form is a BeamsetPropertiesFormCommon.
    /// </summary>
    public void MinorBeamsetUpdateHack()
    {
        if (_formProperties is BeamsetPropertiesFormCommon f)
        {
            f.MinorBeamsetUpdateHack();
        }
    }
    #endregion
    #endregion
    #region Rendering
    #region Splitting
    #region Progress

    /// <summary>
    /// The render result is ignored; the rectangle is always built from the constant bounds -10,
    /// -20, 10, 0.
    /// </summary>
    public static Rectangle2D GetDefaultProgressRectangle(PABeamsetRenderResult renderResult)
    {
        return new(new BoundingBox2D(-10, -20, 10, 0));
    }
    #endregion
    #endregion

    #region Misc
    /// <summary>
    /// Take in a RenderResult and generate the relative amplitudes of each beam based on the TR losses only and the transducer directivity
    /// Separate from the ray tracing calculations because the transmission/reflection losses are already calculated as part of it, but the directivity also includes velocities and such,
    /// so it can't be factored into the standard ray tracing calculations.
    /// </summary>
    /// <param name="renderResult"></param>
    /// <returns></returns>
    public static double[] CalcBeamQuality(PABeamsetRenderResult renderResult)
    {
        // Returns one value per beam, in Beams order: the element directivity multiplied by the
        // total transmission/reflection drop along the path to the first node inside the piece. A
        // beam with no tree, or no such node, gets NaN.
        var freq = renderResult.ProbeConfig.TransducerConfig.Frequency;
        var elemWidth = renderResult.ProbeConfig.TransducerConfig._fltElementWidth;
        var wedgeVelocity = renderResult.ProbeConfig.Wedge.ActualVelocity;

        if (renderResult.Is3DMode)
        {
            // A beam without Beam3D yields a null tree and therefore NaN.
            var btrees = renderResult.Beams.Select(b => b.Beam3D?.LastRenderedBeamTree3D);

            var result = btrees.Select(tree =>
            {
                if (tree == null) return double.NaN;

                var inter = GetFirstInsidePieceNode(tree, renderResult.PABeamsetConfig.HasWedge, renderResult.PABeamsetConfig.VelocityMode);

                if (inter == null) return double.NaN;

                // Uses the last node in inter's exclusive parent chain that itself has a parent.
                // Enumerable.Last throws if no node matches.
                var last = inter.ParentChainExclusive.Last(x => x.Parent != null);
                // In 3D the refracted angle is read directly from the incoming segment.
                var g = NDTLib.TransmissionReflectionCoefficients.TRCalculator.ElementDirectivity(last.Incoming.StartRefractedAngle, (double)freq, elemWidth, wedgeVelocity);

                var chain_tr_drops = BeamsetHelpers.CalculateTotalTRSoundDropOverPath(inter);
                return g * chain_tr_drops;
            }).ToArray();

            return result;
        }

        else
        {
            var btrees = renderResult.Beams.Select(b => b.LastRenderedBeamTree);

            var result = btrees.Select(tree =>
            {
                if (tree == null) return double.NaN;

                var inter = GetFirstInsidePieceNode(tree, renderResult.PABeamsetConfig.HasWedge, renderResult.PABeamsetConfig.VelocityMode);

                if (inter == null) return double.NaN;

                var last = inter.ParentChainExclusive.Last(x => x.Parent != null);
                // In 2D the angle is derived from the beam direction relative to the tangent of
                // the intersected reference line.
                var _x = last.StartIntersectRefLine;
                double refracted = (_x.TangentAngle - last.IncomingBeamStartWorldAngle);
                // The difference is folded into 0–90 and subtracted from 90, turning an angle from
                // the surface into one from its normal. For example, if the fold yields 60,
                // directivity is evaluated at 30 degrees.
                var _ = 90 - Angles.DegreesTo0To90ForIntersection(refracted);
                var g = NDTLib.TransmissionReflectionCoefficients.TRCalculator.ElementDirectivity(Angle.FromDegrees(_), (double)freq, elemWidth, wedgeVelocity);

                var chain_tr_drops = BeamsetHelpers.CalculateTotalTRSoundDropOverPath(inter);
                return g * chain_tr_drops;
            }).ToArray();

            return result;
        }
    }
    #endregion
    #endregion
    #endregion

    #region Focal Law Finder
    #region 3D

    /// <summary>
    /// Null, false and empty values mean nothing has been computed yet. The DLADMA fields hold a
    /// second set of delays per transducer position and candidate paths, kept apart from the direct
    /// ones. FocusPathsSet marks whether FocusPath1 and FocusPath2 are filled.
    /// </summary>
    protected class FocusCalculationCache3D
    {
        public BeamNodePath3D LastPath = null;
        public Dictionary<TransducerPositionIndex, double> FoundDelaysDirect = null;
        public List<BeamNodePathCandidate3D> FoundPaths = null;

        public Dictionary<TransducerPositionIndex, double> DLADMAFoundDelaysDirect = null;
        public List<BeamNodePathCandidate3D> DLADMAFoundPaths = null;

        public esgPolyline FocusPath1 = null, FocusPath2 = null;
        public bool FocusPathsSet = false;

        public string XML = "";
    }
    #endregion
    #region 2D
    /// <summary>
    /// Keeps the finder and the candidate paths from the serial and the parallel search, together
    /// with the two focus polylines and their set flag.
    /// </summary>
    protected class FocusCalculationCache
    {
        public FocalLawFinder Finder = null;

        public List<BeamNodePathCandidate> FoundPaths = null;
        public List<BeamNodePathCandidate> FoundPathsParallel = null;

        public esgPolyline FocusPath1 = null, FocusPath2 = null;
        public bool FocusPathsSet = false;

        public string XML = "";
    }
    /// <summary>
    /// Copies IgnoreWeld from the source beamset and takes BeamCenter from a writable field. Its
    /// RenderFocusBeam is empty, so it draws no focus beam.
    /// </summary>
    private class CatchBeamset : PABeamsetSingle
    {
        public float _beamCenter;
        public CatchBeamset(SubjectPiece subjectPiece, PAProbe probe, PABeamset sourceBeamset) : base(subjectPiece, probe)
        {
            IgnoreWeld = sourceBeamset.IgnoreWeld;
        }

        public override float BeamCenter => _beamCenter;

        protected override void RenderFocusBeam(esgLayer layer, BeamNodePath originalPath, List<BeamNodePathCandidate> paths, FocalLawFinder finder, BeamCorrection correction, FocusCalculationCache cache = null)
        {
        }
    }
    #endregion
    #endregion

    #region Long Running Calcs

    /// <summary>
    /// Owns the background task factories of one beamset. FocalLaw3DByBeamIndex stays empty until
    /// ReloadBeamsAndStuff fills it.
    /// </summary>
    public class LongRunningCalcs
    {
        public PABeamset parent;
        public LongRunningCalcs(PABeamset parent)
        {
            this.parent = parent;

            // Called once, when the data is imported
            RenderNDTData = new("RenderNDTData",
                () => DoRenderNDTData,
                () => (parent.GetCurrRenderResult(), parent.NDTImport),
                statesEqual: (a, b) => a.Item1 == b.Item1 && a.Item2 == b.Item2,
                getgetRect: state => () => state.Item2?.ActiveResult == null ? Rectangle2D.UnitSquare0to1 : new(state.Item2.ActiveBoundingBox.GetBoundingBox2D())
            );

            // The TX face comes from the first beam's rendered tree; DefaultTXFace is used when
            // that lookup yields null.
            AScanBeamTracing = new("AScanBeamTracing",
                state => ZennoRia.Modules.AScan.AScanSimHelpers.GetRenderAscanBeamsWithCatchPA(state.Item1, state.Item1.TXElementIndices, GetTXTransducerFace(state.Item1.Beams.FirstOrDefault()?.LastRenderedBeamTree) ?? state.Item1.DefaultTXFace, state.Item2.AScanSettings),
                () => (parent.GetCurrRenderResult(), parent.NDTImport),
                statesEqual: (a, b) => a.Item1 == b.Item1 && a.Item2 == b.Item2
                );

            FocalLaw3DByBeamIndex = [];
        }

        /// <summary>
        /// Lists the focal law factories first, then the NDT render wrapper; AScanBeamTracing is
        /// not included.
        /// </summary>
        public IEnumerable<ITaskWrapperFactory> All => FocalLaw3DByBeamIndex.Cast<ITaskWrapperFactory>().Concat(new[] { RenderNDTData.TaskWrapper });

        public TaskWrapperFactory<PABeamsetFocalLawFinder3DResults, PABeamsetRenderResult>[] FocalLaw3DByBeamIndex = [];

        /// <summary>
        /// ASCAN SIMULATION
        /// </summary>
        #region AScan
        public TaskWrapperFactory<Dictionary<int, AscanSimBeamResult[]>, (PABeamsetRenderResult, NDTDataValues)> AScanBeamTracing;
        #endregion
        #region Ref Beam

        /// <summary>
        /// RENDERING
        /// </summary>
        #region 3D

        public static bool WaitTasksAndCheckNull<T>(params Task<T>[] tasks)
        {
            try
            {
                // Blocks until every task ends and returns true only if every result is non-null.
                // Cancellation gives false silently, and any other failure is reported before
                // returning false.
                Task.WaitAll(tasks);

                if (tasks.All(x => x.Result != null))
                    return true;
            }
            catch (TaskCanceledException) { }
            catch (AggregateException x)
            {
                // Each inner exception that is not a cancellation is reported together with the
                // whole aggregate, so the aggregate is reported once per such inner exception.
                foreach (var q in x.AllInnerExceptions(false))
                    if (q is not TaskCanceledException)
                    {
                        Controller.HandleException(q);
                        Controller.HandleException(x);
                    }
            }
            catch (Exception x)
            {
                Controller.HandleException(x);
            }

            return false;
        }

        public static bool WaitTaskAndCheckNull<T>(Task<T> task)
        {
            try
            {
                // Follows the same rules as the multi-task version, for a single task.
                task.Wait();

                if (task.Result is not null)
                    return true;
            }
            catch (TaskCanceledException) { }
            catch (AggregateException x)
            {
                foreach (var q in x.AllInnerExceptions(false))
                    if (q is not TaskCanceledException)
                    {
                        Controller.HandleException(q);
                        Controller.HandleException(x);
                    }
            }
            catch (Exception x)
            {
                Controller.HandleException(x);
            }

            return false;
        }

        public void ReloadBeamsAndStuff(FocalLawFinderSettings finderSettings)
        {
            // The bottom face is materialised once, and each calculation receives its own copy of
            // it.
            var bottomFace = parent.DefaultBottomFace().ToArray();

            var tasks = FocalLaw3DByBeamIndex ?? [];
            // Existing factories are forcibly reset before they are replaced, so their running
            // work is abandoned.
            tasks.ForEach(o => o.OnExternalStateChange(forceReset: true));

            // Builds one factory per beam index from 0 to NumBeams-1. Each beam is captured when
            // its factory is created, so changes to _beams need another reload. A null
            // finderSettings becomes default settings, and each search runs 2000 iterations.
            FocalLaw3DByBeamIndex =
            [
                .. Enumerable.Range(0, parent.NumBeams).Select
                (
                    i =>
                    {
                        var beam = parent._beams[i];
                        return new TaskWrapperFactory<PABeamsetFocalLawFinder3DResults, PABeamsetRenderResult>
                        (
                            name: $"FocalLaw3D {i}",
                            state => PAFocalLawHelper.GetCalculateFocalLaws3D(state, beam, finderSettings ?? new(), [.. bottomFace], iterations: 2_000),
                            () => parent.GetCurrRenderResult(),
                            (a, b) => a == b
                        );
                    }
                )
            ];
        }
        #endregion
        #endregion

        /// <summary>
        /// IMAGE SIMULATION
        /// </summary>
        #region Data Render
        public GraphicTaskWrapperFactory<esgImage2, (PABeamsetRenderResult, NDTDataValues)> RenderNDTData;
        /// <summary>
        /// Returns an empty image when no result is active, or when the load fails, is cancelled or
        /// yields null. Otherwise it builds a slice image placed in the probe's frame.
        /// </summary>
        public esgImage2 DoRenderNDTData(ITaskWrapper report, (PABeamsetRenderResult, NDTDataValues) state)
        {
            var currResult = state.Item2.ActiveResult;

            if (currResult == null) return new(); // 0-size dummy

            report.Report(Percent.Zero);

            // The sub-calculation is given the whole 0–100% progress range.
            var tpl = report.UseSubCalculation(currResult, Percent.OneHundred);
            var task = tpl.Item2;

            if (!WaitTasksAndCheckNull(task))
                return new();

            var loadResult = task.Result;
            // The gain offset applied to the image, e.g. a UI gain of 40 over a data-source gain
            // of 30 gives 10.
            var ampDiff = state.Item2.UIGain - state.Item2.AScanSettings.VisualizerProperties.DataSourceGain;

            // Picks the volume slice at the probe scan position; -1 is used when there is no grid
            // volume.
            var slice = loadResult.GridVol?.WorldToPixel_Z(state.Item2.ProbeScanPosition) ?? -1;
            var image = loadResult.BuildImage((slice, 100f, ampDiff, state.Item2.AlphaThreshold));

            var origin = parent.Probe.GetFrontBottomTransformMatrix();
            // The image is cloned before transforming, so the image returned by BuildImage is left
            // untouched.
            var img = image.Clone() as esgImage2;
            img.Transform(origin);

            return img;
        }
        #endregion
    }

    #endregion
}
