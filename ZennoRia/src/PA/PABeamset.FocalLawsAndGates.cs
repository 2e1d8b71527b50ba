/*
 * Generates every beam of a multi-beam beamset, renders the results, and derives focal-law delays,
 * gates and near-field markers from the rendered beam trees. GenericRenderToLayer2MultiBeamset
 * generates the beams in parallel and stores the near-field range in _nearFieldMin/_nearFieldMax.
 * It then draws the beam trees and the beam spread. At full opacity it also refreshes the
 * long-running calculations, the focus delays, the elements, the A-scan charts and the NDT data.
 * RenderFocusCalculations solves each rendered beam with a cloned FocalLawFinder and keeps a
 * single-entry cache in _lastPath/_lastPathCache. Gate and near-field rendering put markers on 2D
 * beam trees, and some of those trees are built from 3D trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray.Beamsets;

using MiraRa;
using MathUtils;

using SYTAREX;
using SYTAREX.Services;
using SYTAREX.UI;
using System.Collections;
using System.Drawing;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects.PhasedArray3D;
using MoreLinq;
using MiraRa._3D.RayTracing;
using MiraRa._3D;
using ZennoRia.Modules.AScan;

namespace ZennoRia.PA
{
    /// <summary>
    /// Contains functions that solve or guess at the solution of how a multibeamset works
    /// </summary>
    public abstract partial class PABeamset : IBeamTreeProviderContext
    {
        // rendering a multibeamset to a layer (or at least the center points) requires light shenanigans for every beamset implementation
    
        protected GenerateBeamResult[] GenericRenderToLayer2MultiBeamset(esgLayer Layer, BeamCorrection correction, FocalLawFinderSettings finderSettings, int Alpha, Action<int> populateBeam)
        {
            // With zero beams this returns before any ray-trace setup, so the near-field fields
            // and OnCalculatedValuesChanged are left untouched.
            if (NumBeams == 0) return new GenerateBeamResult[0];

            // Collects the element graphics from RenderElementsForMultiBeamBeamset. It reaches
            // Layer through PrepareTransformableGraphics at the end, and stays empty when Alpha is
            // not 255.
            var rayPointLayer = new esgLayer();
            // There is one slot per beam index. Each parallel iteration writes only its own slot
            // i, so the array needs no locking.
            var rayTraceBeamResults = new GenerateBeamResult[NumBeams];
            
            var graphicsToRender = new esgLayer();

            srvBeamAndsrvRayTraceHack(correction);

            // A single base ray trace is built here. Each parallel iteration works on its own
            // CloneForParallelRayTrace copy instead of sharing this instance.
            var rayTrace = DefaultRayTrace();
            // The 3D solver scene and ray-trace scene are built once and shared by every beam. In
            // 2D mode both stay null.
            var solverSceneProperties = Is3DMode ? new PABeamsetSolver3D.SceneProperties(this, this.GetDefaultTransducerFace(), DefaultBottomFace()) : null;
            var scene3D = Is3DMode ? Controller.View.WorkspaceScene.RayTraceScene3D : null;

            // populateBeam(i) runs inside the parallel body before _beams[i] is read, so the
            // callback can run concurrently for different indices.
            Parallel.For(0, NumBeams, i => {
                populateBeam(i);
                var opts = new GenerateBeamOptions(this, _beams[i], rayTrace.CloneForParallelRayTrace(), EffectiveSkips, Probe.SidePosition, correction, BeamLineColor);
                opts.RayTraceScene3D = scene3D;
                opts.Solver3DScene = solverSceneProperties;
                rayTraceBeamResults[i] = GenerateBeam(opts);
            });


            //  remove null beams
            var successfulBeams = rayTraceBeamResults
                .Where(b => b.HasAnyResult)
                .ToArray();

            //  compute eim dah near field
            if (successfulBeams.Any())
            {
                // The near-field range covers successful beams only. For example, near fields of
                // 12, 15 and 9 give a minimum of 9 and a maximum of 15.
                _nearFieldMin = successfulBeams.Min(b => b.BeamTree2D.NearField);
                _nearFieldMax = successfulBeams.Max(b => b.BeamTree2D.NearField);
            }
            else
            {
                // When no beam produced a result, both limits are reset to zero rather than
                // keeping the previous values.
                _nearFieldMin = _nearFieldMax = 0;
            }

            // Raised after the near-field range is updated and before the visibility check, so
            // listeners see the new range even when nothing is drawn.
            OnCalculatedValuesChanged();

            //  only render if the parameters allow...
            if (!DisplayOnDrawing && !Controller.IgnoreRenderVisibility)
            {
                // When hidden, the method returns an empty array, although the beams were
                // generated and the near-field values were already updated.
                return new GenerateBeamResult[0];
            }

            #region Render

            #region Beam Render Start

            // Walks every beam index; entries whose generation produced no result are skipped.
            for (int iN = 0, graphLength = NumBeams; iN < graphLength; iN++)
            {
                if (!rayTraceBeamResults[iN].HasAnyResult) continue;
            
                var temp = rayTraceBeamResults[iN];
                // Alpha replaces only the alpha channel of the tree's existing line colour and
                // keeps its RGB.
                temp.BeamTree2D.LineStyle.Color = Color.FromArgb(Alpha, temp.BeamTree2D.LineStyle.Color);
                graphicsToRender.Add(temp.BeamTree2D);
                graphicsToRender.AddRange(temp.ExtraGraphics);
                
                if(temp.DLADMARXBeam != null)
                {
                    // A DLADMARX beam is turned into an XZ-plane 2D tree and drawn in
                    // DLADMABeamColor with the same Alpha.
                    var temp2 = BeamTreeProperties.GetBeamTree2D(SubjectPiece.GetConfig(), temp.DLADMARXBeam, BeamTreeViewPoints.XZPlane);
                    temp2.Color = Color.FromArgb(Alpha, DLADMABeamColor);
                    graphicsToRender.Add(
                        esgGroup.MakeHide2D("dladmarxbeam group", temp2)
                        );
                }
            }

            // Catch beams get only the successful results and are drawn straight onto Layer, not
            // into graphicsToRender.
            CatchBeams(Layer, successfulBeams, false);

            // The angle range is taken over all _beams, including beams whose generation failed.
            double minAngle = _beams.Min(b => b.RefractedAngle),
                maxAngle = _beams.Max(b => b.RefractedAngle);
            CalculateBeamSpreadValues();
            RenderBeamSpread(graphicsToRender, minAngle, maxAngle);
            graphicsToRender.CopyGraphicsToLayer(Layer);

            // Long-running refreshes, focus delays, elements, A-scan charts and NDT data are
            // handled only at full opacity 255. A translucent render draws only the beams and the
            // beam spread.
            if (Alpha == 255)
            {
                foreach (var item in LongRunningCalculations)
                    item.OnExternalStateChange(false);
                
                // A-scan beam tracing is marked for refresh only when an NDT import exists and its
                // A-scan settings have auto refresh turned on.
                if(NDTImport != null && NDTImport.AScanSettings.AutoRefresh)
                    LongRunningPA.AScanBeamTracing.OnExternalStateChange(false);

                LongRunningPA.ReloadBeamsAndStuff(finderSettings);
                
                //  Render focus also depends on reload beams and stuff.
                if(ShowHighlightedBeam && HighlightedBeamValid && ShowElements)
                {
                    // Only the highlighted beam is solved. HighlightedBeamNumber is 1-based, so
                    // number 3 becomes beam index 2. In 3D mode only this index list is passed on.
                    RenderFocusCalculations(graphicsToRender, correction, finderSettings,
                        50, 2000,
                        false, false,
                        new int[] { HighlightedBeamNumber - 1 }
                        );
                }

                // Element graphics go into rayPointLayer rather than Layer, so they are added
                // together at the end.
                RenderElementsForMultiBeamBeamset(Layer, rayPointLayer);
                RenderAScanCharts(Layer);

                if (NDTImport != null)
                {
                    //  annoying bit:
                    //  i pass in this probe's position property update NDTImport,
                    //  but NDTImport requires a probe position update to set up
                    NDTImport = NDTImport.With(ProbeScanPosition: (double)Probe.SidePosition);

                    // RunAsync is started and the Graphic is added to Layer right away, without
                    // waiting for the task to finish.
                    if (NDTImport.ShowOnCAD)
                    {
                        LongRunningPA.RenderNDTData.TaskWrapper.OnExternalStateChange(false);
                        LongRunningPA.RenderNDTData.TaskWrapper.RunAsync();
                        Layer.Add(LongRunningPA.RenderNDTData.Graphic);
                    }
                }
            }

            // Runs at every opacity; below 255 the layer passed in is empty.
            Layer.AddRange(PrepareTransformableGraphics(rayPointLayer));


            // Returns the full array in beam-index order, failed entries included, unlike the
            // filtered array used for the near-field range and catch beams.
            return rayTraceBeamResults;
            #endregion

            #endregion
        }


        /// <summary>
        /// Computes focal-law delays for the requested rendered beams and returns the finder used
        /// for each one. In 3D mode it delegates to RenderFocusCalculations3D and returns null
        /// instead of a dictionary.
        /// </summary>
        public Dictionary<PABeam, FocalLawFinder> RenderFocusCalculations(esgLayer Layer, 
            BeamCorrection correction, FocalLawFinderSettings finderSettings,
            int iterations = 50, int iterations3D = 2000, 
            bool renderFocusBeam = false, bool forceFocusAtEndOfBeamPath = false,
            IEnumerable<int> specificBeamIndices = null)
        {

            Dictionary<PABeam, ZennoRia.Modules.FocalLaw.FocalLawFinder> finders = 
                new Dictionary<PABeam, FocalLawFinder>();

            if (Is3DMode)
            {
                RenderFocusCalculations3D(specificBeamIndices);
                return null;
            }


            // Only when no settings are passed does it build defaults that draw into Layer.
            // Settings passed by the caller are used as given.
            finderSettings = finderSettings ?? new FocalLawFinderSettings()
            {
                __testDrawLayer = Layer
            };

            var focalLawAngle = GetTransducerTangentAngleHack();
            
            // One finder is built from the transducer tangent angle. Each beam then works on a
            // clone, which receives the force-focus flag.
            var beamFinder = new FocalLawFinder(finderSettings, focalLawAngle);

            // A null index list selects every index in Beams. Only RenderedBeams that have a last
            // rendered tree and an index in this set are processed.
            var beamsToRender = Enumerable.ToHashSet(specificBeamIndices ?? Beams.Select(b => b.BeamIndex));

            foreach (var beam in RenderedBeams.Where(b => b.LastRenderedBeamTree != null 
                && beamsToRender.Contains(b.BeamIndex)))
            {
                var finder = beamFinder.Clone();
                finder.Settings.ForceFocusAtEndOfBeamPath = forceFocusAtEndOfBeamPath;
                var bnp = beam.LastRenderedBeamTree.GetBeamNodePathFromBeamset(VelocityMode);
                var xml = GetBeamsetUniqueSettingString();
                

                // This is a single-entry cache. It is reused only when the node points and the
                // settings string both match the previous path. Within one loop each beam
                // overwrites the entry, so reuse mostly happens when the same beam is solved again
                // with unchanged settings.
                var cache = new FocusCalculationCache()
                {
                    FoundPaths = null,
                    Finder = finder,
                };

                if (_lastPath != null && _lastPathCache != null && bnp.NodePointsEqual(_lastPath) && xml == _lastPathCache.XML)
                    cache = _lastPathCache;

                // The entry is stored even when it is new, so the next solve of an identical path
                // can skip FindPathsToProbe.
                _lastPath = bnp;
                _lastPathCache = cache;
                _lastPathCache.XML = xml;
                

                // Paths are searched only when the cache has none yet. The false flag requests the
                // focused search; the unfocused branch below passes true for the parallel search.
                cache.FoundPaths = cache.FoundPaths ?? finder.FindPathsToProbe(bnp, this, false, iterations);
                if (cache.FoundPaths.Any())
                {
                    // The unfocused case needs both focused and parallel paths, and the parallel
                    // set is cached as well. If no focused paths were found, LastCalculatedDelays
                    // keeps its previous value.
                    if (FocusTypeUnfocused && FocusType != FocusTypes.None)
                    {

                        cache.FoundPathsParallel = cache.FoundPathsParallel ?? finder.FindPathsToProbe(bnp, this, true, iterations);

                        beam.LastCalculatedDelays = BuildUnfocusedFocalLaws(iterations, finder, bnp, cache);

                    }
                    else
                    {
                        beam.LastCalculatedDelays = FocalLawDelays.BuildFocalLawDelays(
                            cache.FoundPaths.Select(x => x.foundPath), bnp, this);
                    }
                }
                
                if (renderFocusBeam)
                    RenderFocusBeam(Layer, bnp, cache.FoundPaths, finder,
                        correction, cache);
                // After a cache hit, cache.Finder is the finder from the earlier solve, not the
                // clone made in this iteration.
                finders[beam] = cache.Finder;
            }

            return finders;
        }

        /// <summary>
        /// Builds per-element delays as parallel − (focus − parallel), then shifts them so the
        /// smallest is zero. Example: focus delays [0,2,4] and parallel [1,1,1] give differences
        /// [-1,1,3] and values [2,0,-2], which become [4,2,0] after the shift. Returns null if
        /// either delay set could not be built.
        /// </summary>
        private FocalLawDelays BuildUnfocusedFocalLaws(int iterations, FocalLawFinder finder, BeamNodePath path, FocusCalculationCache cache)
        {
            var focusDelays = FocalLawDelays.BuildFocalLawDelays(
                            cache.FoundPaths.Select(x => x.foundPath), path, this);

            var parallelDelays = FocalLawDelays.BuildFocalLawDelays(
                cache.FoundPathsParallel.Select(x=>x.foundPath), path, this);
            if (focusDelays == null || parallelDelays == null)
                return null;

            //  this algorithm is grabbed from the old code, what was in OnSimulate
            //  back in 2021.
            var elFocusDelays = ActiveTXElementIndices.Select(x => focusDelays.GetDelay_us(x)).ToList();
            // Both lists follow ActiveTXElementIndices order. The ranges below index them up to
            // ApertureElements, so they must hold at least that many entries.
            var elParallelDelays = ActiveTXElementIndices.Select(x => parallelDelays.GetDelay_us(x)).ToList();

            //  now we move the focal point to the other side of the piece, to separate any "real" beams
            //  arriving first

            var elDifference = Enumerable.Range(0, ApertureElements)
                .Select(x => elFocusDelays[x] - elParallelDelays[x])
                .ToList();

            //  this is the "focal law", but is distributed differently time-wise so that it arrives
            //  later than the parallel beams. This should progressively arrive at the center of the gate
            //  as each element is activated.
            //  This could work well with "gel", where we're providing the "overshoot" in both directions,
            //  so that the measured output is roughly the same...
            var reversedFocusDelays = elDifference.Select(x => -x).ToList();


            // Adds the negated difference back onto the parallel delays, element by element.
            var newElFocusDelays = Enumerable.Range(0, ApertureElements)
                .Select(x => reversedFocusDelays[x] + elParallelDelays[x])
                .ToList();

            //  the reversed focal delays will drop to negative numbers, which need to be
            //  re-adjusted to be nonzero -- this will keep the total phase difference the same
            //  with respect to the parallel delays.
            var minDelay = newElFocusDelays.Min();
            // Subtracting the minimum makes every delay non-negative and leaves the differences
            // between elements unchanged.
            newElFocusDelays = newElFocusDelays.Select(x => x - minDelay).ToList();

            // The adjusted delays are paired back with ActiveTXElementIndices in the same order
            // they were read.
            var finalDelays = FocalLawDelays.BuildFocalLawDelays(this.ActiveTXElementIndices, newElFocusDelays, path, this);

            return finalDelays;
        }

        /// <summary>
        /// For each rendered 3D beam, optionally limited to the given indices, runs that beam's 3D
        /// focal-law task synchronously and blocks until it finishes. TX delays are always stored;
        /// RX delays are stored only when a catch tree exists.
        /// </summary>
        public void RenderFocusCalculations3D(IEnumerable<int> specificBeamIndices = null)
        {
            foreach (var beamToSolve in RenderedBeams.Where(b=> b.Beam3D?.LastRenderedBeamTree3D != null && (specificBeamIndices == null || specificBeamIndices.Contains(b.BeamIndex))))
            {
                //  this method  usually can't be called _outside_ of a render...
                var result = LongRunningPA.FocalLaw3DByBeamIndex[beamToSolve.BeamIndex]
                            .RunSync()
                            .Result;
                
                beamToSolve.Beam3D.LastCalculatedDelays3D = result.TXDelays;
                //  catch time
                if (beamToSolve.Beam3D.LastRenderedCatchBeamTree3D != null)
                    beamToSolve.Beam3D.LastCatchCalculatedDelays3D = result.RXDelays;
                
            }
        }

        /// <summary>
        /// Given the beam path and the focal law, deduce (approximately) which elemnts
        /// correspond. This will have a significant error in comparison to the actual
        /// thing.
        /// </summary>
        public bool FindRecommendedElemnts(esgLayer Layer,
            BeamCorrection correction, BeamNodePath path, FocalLawFinder focalLawFinder,
            out int startElement, out int endElement)
        {
            // Both outputs are zeroed first, so a false return leaves 0 and 0.
            startElement = 0;
            endElement = 0;
            var findEx = focalLawFinder.FindReversePathToProbe(path, this);
            if (findEx == null || findEx.foundPath == null)
                return false;
            // The last point of the reverse path is where it meets the transducer, and that point
            // gives the offset along the baseline.
            var start = findEx.foundPath.Last().Point; 
            var angle = GetTransducerIntersectionOffset(start);
            var range = 0.5d * Probe.Transducer.ElementWidth;
            // Converts the offset into a 1-based element position. With offset 10, element width
            // 0.5 and pitch 1, this gives 1 + 9.75 = 10.75. With 16 elements in use, the extents
            // are 2.75 and 18.75.
            var firstElem = 1 + (angle - range) / Probe.Transducer.ElementPitch;
            var intWidth = LastElementUsed - StartElement + 1;
            var minExtent = firstElem - intWidth * 0.5;
            var maxExtent = firstElem + intWidth * 0.5;

            // Math.Round rounds half to even by default. The results are clamped to the range 1
            // through TotalElements, so 2.75 and 18.75 become 3 and 19.
            startElement = Math.Max(1, (int)Math.Round(minExtent));
            endElement = Math.Min(Probe.Transducer.TotalElements, (int)Math.Round(maxExtent));
            return true;
        }

        /// <summary>
        /// Returns the scalar where the line crosses an axis starting at the transducer baseline's
        /// start point. Throws ApplicationException when there is no intersection.
        /// </summary>
        public double GetTransducerIntersectionOffset(esgLine line)
        {
            esgLine l1 = Probe.TransducerBaseLine();
            esgPoint pt = Probe.Wedge.GetInsetBufferBottomPointHACK();
            var isOnLine = l1.OnLine(ref pt, Tolerance: 0.1f);
            var ogDistance = esgMath.Distance(pt, l1.StartPoint);
            var axis = new AxisRay(l1.StartPoint, l1);
            double intersectionScalar;
            if(!axis.GetIntersectionScalar(line, out intersectionScalar))
                throw new ApplicationException("line did not intersect with transducer baseline");
            return intersectionScalar;
        }

        /// <summary>
        /// Same as the line overload, but intersects a point with the axis.
        /// </summary>
        public double GetTransducerIntersectionOffset(esgPoint point)
        {
            esgLine l1 = Probe.TransducerBaseLine();
            esgPoint pt = Probe.Wedge.GetInsetBufferBottomPointHACK();
            var isOnLine = l1.OnLine(ref pt, Tolerance: 0.1f);
            var ogDistance = esgMath.Distance(pt, l1.StartPoint);
            var axis = new AxisRay(l1.StartPoint, l1);
            double intersectionScalar;
            if (!axis.GetIntersectionScalar(point, out intersectionScalar))
                throw new ApplicationException("the point did not intersect with transducer baseline");
            return intersectionScalar;
        }

        /// <summary>
        /// Does nothing here; derived classes can override it to draw focus beams.
        /// </summary>
        protected virtual void RenderFocusBeam(esgLayer layer, BeamNodePath originalPath, List<BeamNodePathCandidate> paths, FocalLawFinder finder, BeamCorrection correction, FocusCalculationCache cache = null)
        {
        }

        /// <summary>
        /// Returns false with position 0 when the point is not within 0.1 of the catch transducer
        /// baseline. For a reversed transducer, the distance is measured from the other end. A
        /// distance of 5 with element width 0.6 gives 5.6.
        /// </summary>
        protected bool CalculateCatchBeamCenter(PAProbe catchProbe, esgPoint catchIntersectPoint, out float position)
        {
            var transducer = catchProbe.Transducer;
            esgLine tLine = transducer.TransducerBaseline();
            position = 0;
            if (!tLine.OnLine(ref catchIntersectPoint, Tolerance: 0.1f)) // NOTE: esgLine.BoundingBox is ALWAYS undefined, even for horizontal lines
                return false;

            if (transducer.TransducerReversed)
                tLine.Invert();

            position = (float)catchIntersectPoint.Distance(tLine.Start) + transducer.ElementWidth;

            return true;
        }

        public void RequestWaveVisualization()
        {
            // Clears the stored wave visualization; code reading _waveVisualization sees null
            // until it is set again.
            this._waveVisualization = null;
        }

        public void RequestPressureMap()
        {
            // Clears the stored pressure map in the same way.
            this._pressureMap = null;
        }

        public bool RequiresHighTempRendering { get => Probe.IsInHighTempMode; }

        public virtual bool FocalLawForceFocusAtEndOfBeamPath => false;

        /// <summary>
        /// In high-temp mode the to-transducer correction enables the wedge's black-box ray trace,
        /// and the from-transducer correction disables it. The from-correction is the one returned.
        /// Otherwise, null settings make RenderFocusCalculations build its own defaults, and a zero
        /// correction is returned. In both cases _lastfinderSettingsHACK is overwritten.
        /// </summary>
        public void GetDefaultFinderSettingsAndBeamCorrection(esgLayer layer, out FocalLawFinderSettings settings, out BeamCorrection correction)
        {
            if (Controller.MODULE_HighTemp && RequiresHighTempRendering)
            {
                var toCorrect = new BeamCorrection(0,0);
                toCorrect.ObjectSettings[Probe.Wedge] = new MiraRa.Utilities.RayTraceBlackBoxSettings()
                {
                    Enabled = true
                };

                var fromCorrect = new BeamCorrection(0, 0);
                fromCorrect.ObjectSettings[Probe.Wedge] = new MiraRa.Utilities.RayTraceBlackBoxSettings()
                {
                    Enabled = false
                };
                
                settings = new FocalLawFinderSettings()
                {
                    __testDrawLayer = layer,
                    ToTransducerBeamCorrection = toCorrect,
                    FromTransducerBeamCorrection = fromCorrect,
                    ForceFocusAtEndOfBeamPath = FocalLawForceFocusAtEndOfBeamPath,
                };
                
                correction = fromCorrect;
            }
            else
            {
                settings = null;
                correction = new BeamCorrection(0, 0);
            }

            //  beam export & beam info/calculations
            _lastfinderSettingsHACK = settings;
        }

        public double NearFieldMin { get
            {
                return this._nearFieldMin;
            } }
        public double NearFieldMax
        {
            get
            {
                return this._nearFieldMax;
            }
        }
        /// <summary>
        /// Converts millimetres to inches; for example, 50.8 mm gives about 2 in.
        /// </summary>
        public double NearFieldMinIN { get { return this.NearFieldMin / 25.4f; } }
        public double NearFieldMaxIN { get { return this.NearFieldMax / 25.4f; } }


        public esgPoint ProbeBottomFrontRequestedValues => new esgPoint(Probe.FrontPositionWithOffset, Probe.FrontY);
        #region Render Gates and Near Field
        /// <summary>
        /// Gate 2 (GateStart, Gate2Length) is rendered first, then the main gate, so the list holds
        /// gate-2 graphics followed by gate-1 graphics. Marker-based paths add nothing to it.
        /// </summary>
        internal void RenderGates(BeamTree beamTree, esgPolyline beamPath, out List<esgGraphic> graphics)
        {
            RenderGate(beamTree, beamPath, out graphics, GateStart, Gate2Length, Controller.Options.Gate2Color);
            List<esgGraphic> gateGraphics;
            RenderGate(beamTree, beamPath, out gateGraphics, GateStart, GateLength, Controller.Options.GateColor);
            graphics.AddRange(gateGraphics);
        }
        internal void RenderGate(BeamTree beamTree, esgPolyline beamPath, out List<esgGraphic> graphics, double start, double length, Color color)
        {
            graphics = new List<esgGraphic>();
            // A GateType of None returns an empty list and sets no markers.
            if (GateType == GateTypes.None) return;
            bool goLeft = true;
            

            // A 2D tree built from a 3D tree is gated in 3D. The resulting gates are converted
            // back onto this 2D tree.
            if(beamTree.sourceBeamTree3dBuilderResult != null)
            {
                var bt3d_internal = beamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
                var bt3d = bt3d_internal.SourceTree;

                BeamNode3D node = this.GetPieceIntersectNode(bt3d);
                if (node == null) return;
                // HalfPath gates measure along the path from the piece intersection node. Other
                // types use depth from the front-centre frame and the first node inside the piece.
                var gates = GateType == GateTypes.HalfPath ? 
                    Gate3D.GetGatesHalfPath(bt3d, node, start, length) : 
                    Gate3D.GetGatesDepth(this.GetFrontCenterCoordinateFrame(bt3d), bt3d, node, start, length, GetFirstInsidePieceNode(bt3d));
                var gates2d = gates.Select(gt => gt.GetGate2D(beamTree)).ToList();
                beamTree.EnableGateMarkers(gates2d, color);
            }
            else
            {

                #region Obsolete gate v3
                // For a targeted beamset without gate reflection, the gate becomes a new beam
                // projected from the point at distance start along the path. This beam has 3 skips
                // and the probe's side position.
                if (!GateReflect && this is PABeamsetTargetted)
                {
                    esgLine lineF;
                    var point = beamPath.PointAlongLine(start, goLeft, out lineF);
                    if (!point.IsEmpty)
                    {
                        // Expand the layer to allow transmission to the pass-through
                        var ge = Controller.srvRayTrace.options.ExcludeGeometryTag;
                        // Excludes the "WeldBevel" geometry while projecting. The restore below
                        // runs after the try/catch, so the previous tag comes back even if
                        // projection throws.
                        Controller.srvRayTrace.options.ExcludeGeometryTag = "WeldBevel";
                        var beam = new ZennoRia.UTObjects.Base.UTBeam();
                        beam.Origin = point;
                        beam.ProjectionAngle = lineF.Angle;
                        beam.VelocityProbe = Probe.Velocity;
                        beam.VelocityPiece = PieceVelocity;
                        beam.Skips = 3;
                        beam.Z = Probe.SidePosition;
                        BeamTree tempBeamTree = null;
                        try
                        {
                            var exEntryAngle = GetTransducerTangentAngleHack();
                            tempBeamTree = beam.ProjectBeam(VelocityMode, transducerTangentWorldAngle: exEntryAngle);
                        }
                        catch (Exception ex)
                        {
                            // A failed projection is only written to the console, and no gate
                            // graphic is added.
                            Console.WriteLine("Unable to generate pass-through gate: " + ex.Message);
                        }
                        if(tempBeamTree != null)
                        {
                            var pathGate = tempBeamTree.GetBeamPath(VelocityMode);
                            // The projected path is clipped to the gate length and drawn with a
                            // 4-wide pen with diamond caps, or light grey at alpha 100 when
                            // ghosted.
                            pathGate = pathGate.ClipToLength(length);
                            var penGate = new Pen(color, 4);
                            penGate.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                            penGate.EndCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                            if (Ghosted) penGate.Color = Color.FromArgb(100, Color.LightGray);
                            // Use LineStyle property only to convey rendering instructions
                            pathGate.LineStyle = penGate;
                            pathGate.Snappable = false; // Snapping path definition lines is just weird
                            graphics.Add(pathGate);
                        }
                        Controller.srvRayTrace.options.ExcludeGeometryTag = ge;
                    }
                }
                #endregion


                else
                {
                    // The plain 2D case puts markers on the tree and leaves the graphics list
                    // empty. A missing piece intersection node means no gate.
                    BeamNode node = this.GetPieceIntersectNode(beamTree);
                    if (node == null) return;
                    var gates = GateType == GateTypes.HalfPath ? Gate2D.GetGatesHalfPath(beamTree, node, start, length) : Gate2D.GetGatesDepth(this.GetFrontCenterCoordinateFrame(beamTree), beamTree, node, start, length, GetFirstInsidePieceNode(beamTree));
                    beamTree.EnableGateMarkers(gates, color);
                }
            }

        }

        internal void RenderNearField(BeamTree beamTree, double refractedAngle)
        {
            // Near-field length comes from the used aperture, the element passive width, the
            // frequency and the probe velocity. The helper runs every time, but markers are
            // enabled only when ShowNearField is set.
            var nearField = ZennoRia.UTObjects.Base.UTBeam.NearFieldLength(UsedAperture, Probe.Transducer.ElementPassiveWidth, Probe.Transducer.Frequency, Probe.Velocity);

            var gates = BeamsetHelpers.RenderNearField(beamTree, refractedAngle, nearField, VelocityMode, GetPieceIntersectNode, 
                angle => AlphaAngle(angle), 
                (angle, start, velocity) => NearFieldCorrected(angle, start, velocity));

            if (gates != null && ShowNearField)
                beamTree.EnableNearFieldMarkers(gates, Controller.Options.NearFieldColor);
        }

        internal void RenderNearField(BeamTree beamTree, double refractedAngle, ref double nearField)
        {
            //  hack hack removes redundant calculate
            RenderNearField(beamTree, refractedAngle);

            // Reads whatever NearField value the tree holds after RenderNearField has run.
            nearField = beamTree.NearField;
        }

        #endregion
        public BeamNode GetFirstInsidePieceNode(BeamTree bt2d)
        {
            return GetFirstInsidePieceNode(bt2d, Probe.HasWedge, VelocityMode);
        }

        /// <summary>
        /// Finds the piece intersection node, then returns its shear or compressional refracted
        /// node depending on the velocity mode. Returns null when there is no intersection.
        /// </summary>
        public static BeamNode GetFirstInsidePieceNode(BeamTree bt2d, bool HasWedge, VelocityModes VelocityMode)
        {
            var node = GetPieceIntersectNode(bt2d, HasWedge);
            if (VelocityMode == VelocityModes.Shear)
                return node?.RefractShearNode;
            else
                return node?.RefractCompressNode;
        }

        //  3d version of this
        public BeamNode3D GetFirstInsidePieceNode(BeamTree3D bt3d)
        {
            return GetFirstInsidePieceNode(bt3d, Probe.HasWedge, VelocityMode);
        }
        /// <summary>
        /// The 3D counterpart follows the same rule and returns null when there is no intersection
        /// node.
        /// </summary>
        public static BeamNode3D GetFirstInsidePieceNode(BeamTree3D bt3d, bool HasWedge, VelocityModes VelocityMode)
        {
            var node = GetPieceIntersectNode(bt3d, HasWedge);
            if (VelocityMode == VelocityModes.Shear)
                return node?.RefractShear;
            else
                return node?.RefractCompress;
        }
        /// <summary>
        /// Uses the probe's wedge flag for the 3D piece intersection lookup.
        /// </summary>
        public BeamNode3D GetPieceIntersectNode(BeamTree3D bt3d) => GetPieceIntersectNode(bt3d, Probe.HasWedge);
    }
}
