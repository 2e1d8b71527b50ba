/*
 * Models a phased-array beamset that fires one beam at a fixed refracted angle from a contiguous
 * block of transducer elements (StartElement and ApertureElements). RenderToLayer2 is the main
 * path: it traces the beam, stores the resulting beam path and near field in fields, and then, on
 * a fully opaque render, draws catch beams, focus lines, element delays, wavelets and wave or
 * pressure visualizations from that same trace. The stored path feeds UpdateTargetDistances, so
 * the transmit and receive target distances are only current after a render. Element usage arrays,
 * aperture fitting and XML round-tripping all work from the same 1-based element numbering.
 */
using ZennoRia.Modules.FocalLaw;
using ZennoRia.Modules.Visualizations;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D.RayTracing;
using SYTAREX.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace ZennoRia.PA
{
    //----------------------------------------------------------------------------------------
    //
    // PABeamsetSingle
    //
    //----------------------------------------------------------------------------------------

    public class PABeamsetSingle : PABeamset
    {
        // ----- protected variables
        protected esgPolyline _beamPath;
        /// <summary>
        /// Filled by RenderToLayer2 from the traced beam tree; it stays at its previous value until
        /// a render produces a result.
        /// </summary>
        protected double _nearField;
        /// <summary>
        /// Set from FocusLength by UpdateTargetDistances, or read back from XML; it is zeroed when
        /// the focus type is None.
        /// </summary>
        protected double _txTargetDistance;
        /// <summary>
        /// Only returned by RxTargetDistance when a catch probe ID is set; otherwise the transmit
        /// distance stands in for it.
        /// </summary>
        protected double _rxTargetDistance;

        // ----- public variables
        public bool ShowSnells = false;
        /// <summary>
        /// Refracted beam angle in degrees, as shown in AutoLabel; the alpha angle, beam spread and
        /// each per-element trace derive from it.
        /// </summary>
        public double RefractedAngle = 60.0;

        // ----- constructors
        public PABeamsetSingle() : base()
        {
            // NumBeams is overridden below with an empty setter, so this assignment has no effect.
            NumBeams = 1;
        }
        public PABeamsetSingle(SubjectPiece theSubjectPiece, PAProbe theProbe)
            : base(theSubjectPiece, theProbe)
        {
            // New beamsets start with a 16-element aperture and exactly one beam with index 0.
            ApertureElements = 16;
            NumBeams = 1;
            _beams = new List<PABeam>();
            PABeam beam = new PABeam(this) { BeamIndex = 0 };
            _beams.Clear();
            _beams.Add(beam);
        }
        public override bool Supports3DMode => true;
        public override Bitmap Glyph => ZennoRia.Properties.Resources.beamSingle;
        public override PABeamset Clone()
        {
            // Builds a fresh instance on the same subject piece and probe, then Copy brings across
            // the base state plus the single-beam fields.
            PABeamsetSingle r = new PABeamsetSingle(SubjectPiece, Probe);
            r.Copy(this);
            return r;
        }

        public override string AutoLabel()
        {
            // Gives labels such as "Single 60° " followed by the base class ModeLabel.
            return String.Format("Single {0}° {1}", RefractedAngle, ModeLabel);
        }
        public void Copy(PABeamsetSingle source)
        {
            // The base copy runs first, so the fields set below override anything it assigned.
            base.Copy(source);

            this.RefractedAngle = source.RefractedAngle;
            
            this._nearField = source._nearField;
            this._ghosted = source._ghosted;
            
            this._txTargetDistance = source._txTargetDistance;
            this._rxTargetDistance = source._rxTargetDistance;
        }
        /// <summary>
        /// Checks only the upper bound: the last element must not exceed the probe's element count.
        /// </summary>
        public override bool IsValid()
        {
            return LastElementUsed <= Probe.Transducer.TotalElements;
        }
        /// <summary>
        /// Shrinks the aperture first and moves the start element only if that is not enough.
        /// Example with 32 elements: start 20 and aperture 16 end at element 35, so the aperture
        /// drops to 13 to end at 32. Start 40 and aperture 16 shrink to aperture 1, which still
        /// ends at 40, so the start then steps down to 32. If the probe reports zero elements, both
        /// loops stop at 1 and IsValid stays false.
        /// </summary>
        public override void FitToTransducer()
        {
            int total = Probe.Transducer.TotalElements;
            if (LastElementUsed <= total) return;
            while (ApertureElements > 1)
            {
                ApertureElements--;
                if (LastElementUsed <= total) return;
            }

            while (StartElement > 1)
            {
                StartElement--;
                if (LastElementUsed <= total) return;
            }
        }
        /// <summary>
        /// Converts the refracted angle into the base class alpha angle.
        /// </summary>
        public double AlphaAngle => base.AlphaAngle(RefractedAngle);

        /// <summary>
        /// Difference between the alpha angle and the probe's transducer angle.
        /// </summary>
        public double BeamSweep
        {
            get
            {
                return AlphaAngle - Probe.TransducerAngle;
            }
        }

        /// <summary>
        /// 1-based inclusive end of the aperture; for example, start 5 with 16 elements ends at
        /// element 20.
        /// </summary>
        public override int LastElementUsed => (int)(StartElement + ApertureElements - 1);

        /// <summary>
        /// Midpoint of the aperture in element units; start 5 with 16 elements gives 5 + 7.5 =
        /// 12.5, so an even aperture lands between two elements.
        /// </summary>
        public virtual float BeamCenter => StartElement + (ApertureElements - 1) / 2F;

        /// <summary>
        /// Fixed at one beam; the empty setter makes every assignment to NumBeams a no-op.
        /// </summary>
        public override int NumBeams { get => 1; set { } }
        public override double BeamSpreadPiece
        {
            get
            {
                // Shear mode uses the shear spread formula, and every other velocity mode falls
                // through to the compression one.
                if (VelocityMode == VelocityModes.Shear)
                    return BeamSpreadPieceShear(RefractedAngle);

                return BeamSpreadPieceCompress(RefractedAngle);
            }
        }
        public double NearField => _nearField;
        /// <summary>
        /// Divides by 25.4, treating NearField as millimetres converted to inches.
        /// </summary>
        public double NearFieldIN => NearField / 25.4f;
        public esgPolyline BeamPath => _beamPath;
        /// <summary>
        /// Throws if _beams is empty; the constructor with a probe and PrepareBeamsArray each leave
        /// exactly one beam.
        /// </summary>
        public PABeam MyBeam => _beams.First();
        public double TxTargetDistance
        {
            get { return _txTargetDistance; }
            set { _txTargetDistance = value; }
        }

        public double RxTargetDistance
        {
            get
            {
                // Without a catch probe ID, the receive distance is taken to equal the transmit
                // distance, so the stored receive field is ignored.
                if (!string.IsNullOrEmpty(CatchProbeID))
                    return _rxTargetDistance;
                else
                    return _txTargetDistance;
            }
            set { _rxTargetDistance= value; }
        }

        /// <summary>
        /// Maps 1-based element numbers onto a 0-based array sized to the transducer. Elements past
        /// the end are dropped: start 20 and aperture 16 on 32 elements mark indices 19 to 31 only.
        /// </summary>
        public override bool[] TxElementUsage
        {
            get
            {
                int num = Probe.Transducer.TotalElements;
                bool[] res = new bool[num];
                for (int i = 0; i < ApertureElements; i++)
                {
                    int n = (int)(StartElement - 1 + i);
                    if (n < res.Length)
                        res[n] = true;
                }
                return res;
            }
        }
        public override bool[] RxElementUsage
        {
            get
            {
                // Without a catch display, a dual-mode wedge receives on the transmit elements;
                // otherwise no receive elements are reported.
                if (!ShowCatch)
                {
                    if (Probe.DualModeWedge)
                        return TxElementUsage;
                    return new bool[0];
                }
                else if (CatchElementStart == 0 && CatchElementEnd == 0)
                    return new bool[0];
                int num = Probe.Transducer.TotalElements;
                bool[] res = new bool[num];
                for (int n = 1; n <= num; n++)
                {
                    // Marks the inclusive catch range; element numbers outside 1 to the element
                    // count never match.
                    res[n - 1] = n >= CatchElementStart && n <= CatchElementEnd;
                }

                return res;
            }
        }

        internal override IBeamForm NewBeamsetPropertiesForm()
        {
            return new frmBSSingle();
        }

        public override esgLayer RenderWedgeBeams(bool RenderBounds = false)
        {
            esgLayer lay = new esgLayer("");

            esgPoint p1;
            esgLine l1;
            float d = StartElement + (ApertureElements - 1) / 2F;
            double angle = 270 + (base.AlphaAngle(RefractedAngle) + Probe.BaseAngle) * Probe.Flip;

            p1 = BeamOrigin(d);
            l1 = new esgLine(p1, p1.Project(1000, angle));
            l1.TagObject = 1;

            lay.Add(l1);
            return lay;
        }

        public override void PrepareBeamsArray()
        {
            // Rebuilds the single beam from the current aperture and angle, so it must run after
            // any aperture or angle change to keep Beams current.
            _beams.Clear();
            PABeam beam = new PABeam(this);
            beam.ElementCenter = BeamCenter;
            // The beam takes the integer part of StartElement, while ElementCenter keeps the
            // fractional BeamCenter.
            beam.StartElement = (int)StartElement;
            beam.ApertureElements = ApertureElements;
            beam.RefractedAngle = RefractedAngle;
            _beams.Add(beam);
        }

        /// <summary>
        /// A full render happens only when Alpha is 255. Any other alpha draws just the traced
        /// beam, spread and dimensions, for example as a translucent background copy, and skips
        /// catch beams, focus calculations and visualizations.
        /// </summary>
        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, FocalLawFinderSettings finderSettings = null, int Alpha = 0xFF)
        {
            esgLayer layer = new esgLayer("");
            _colorArray = Controller.Options.GetColorArray();
            esgLayer elementLayer = new esgLayer("");

            // Runs before tracing so the ray-trace service reflects the given correction.
            srvBeamAndsrvRayTraceHack(correction);

            PABeam myBeam = Beams.First();

            esgRayTrace trace = DefaultRayTrace();

            GenerateBeamOptions options = new GenerateBeamOptions(this, myBeam, trace, EffectiveSkips, Probe.SidePosition, correction, BeamLineColor)
            { Solver3DScene = Is3DMode ? new PABeamsetSolver3D.SceneProperties(this, GetDefaultTransducerFace(), DefaultBottomFace()) : null };
            GenerateBeamResult result = GenerateBeam(options);
            // With no trace result, an empty layer is returned and the stored beam path and near
            // field keep their previous values.
            if (!result.HasAnyResult)
                return BeamsetRenderResult.From(layer);

            BeamTree singleResult2 = result.BeamTree2D;
            // The stored beam path is needed by the dimension, target-distance and weld-angle
            // steps below, so it is set before them.
            _beamPath = singleResult2.GetBeamPath(VelocityMode);
            _nearField = singleResult2.NearField;

            if (Alpha == 255)
            {
                CatchBeams(layer, new GenerateBeamResult[] { result }, Ghosted);
                // CatchBeams runs first so that the beam's catch angle is computed before it is
                // copied to the beamset.
                CatchAngle = myBeam.CatchAngle;
            }

            CalculateBeamSpreadValues();
            RenderBeamSpread(layer, RefractedAngle, RefractedAngle);
            RenderDimensions(layer, _beamPath);

            singleResult2.Color = Color.FromArgb(Alpha, BeamLineColor);
            layer.Add(singleResult2);
            if (result.DLADMARXBeam != null)
            {
                // An extra receive beam, when present, is drawn in goldenrod inside a group hidden
                // in 2D.
                var configuration = SubjectPiece.GetConfig();
                // show dladma beam
                var tree = BeamTreeProperties.GetBeamTree2D(configuration, result.DLADMARXBeam, BeamTreeViewPoints.XZPlane);
                tree.Color = Color.FromArgb(Alpha, Color.Goldenrod);
                layer.Add(esgGroup.MakeHide2D("dladma beam group", tree));
            }
            // Uses the catch points filled in by CatchBeams, which only runs on a full render; on
            // other renders the beam's earlier catch points are used.
            UpdateTargetDistances(singleResult2, _beamPath, myBeam.CatchTransducerPoint, myBeam.CatchWedgePoint);
            if (ShowSnells)
                singleResult2.AddSnellsChartToLayer(layer, VelocityMode, Controller.Options.DimensionLineColor, Controller.Options.DimensionTextColor);
            if (Alpha == 255)
            {
                // Reloads the focal law beams before the element delays are drawn, and
                // RenderWavelets and the visualizations read those delays.
                LongRunningPA.ReloadBeamsAndStuff(finderSettings);

                if (ShowElements || WaveletShow || ShowWaveVisualization || ShowPressureMap)
                    RenderFocusCalculations(layer, correction, finderSettings);
                this.RenderElementsWithDelays(layer, elementLayer, 0);
                RenderVisualizations(layer, singleResult2, correction, finderSettings);
                RenderAScanCharts(layer);
            }

            layer.AddRange(PrepareTransformableGraphics(elementLayer));
            // Raised after every successful trace so listeners see the new near field, path and
            // target distances.
            OnCalculatedValuesChanged();
            return BeamsetRenderResult.From(layer);
        }

        /// <summary>
        /// Each visualization is rebuilt from the current element paths and delays and compared
        /// with the open one by the OuterXml of its XML element. An unchanged or inactive window
        /// keeps its instance and the new one is discarded. A changed, active window is closed and
        /// its show flag cleared rather than refreshed.
        /// </summary>
        private void RenderVisualizations(esgLayer Layer, BeamTree beamTree, BeamCorrection correction, FocalLawFinderSettings finderSettings)
        {
            if (WaveletShow)
                RenderWavelets(Layer, beamTree, correction);

            if (ShowWaveVisualization)
            {
                var elementPaths = new Dictionary<BeamNodePath, double>();
                foreach (var kvp in GetElementPathsAndDelays(correction))
                    elementPaths[kvp.Value.Item1.GetBeamNodePathFromBeamset(VelocityMode)] = kvp.Value.Item2;
                var anist = new WaveAnimation();
                anist.Setup(Probe, UsedAperture, elementPaths, this.BuildXMLNode);

                if (_waveVisualization == null)
                {
                    _waveVisualization = anist;
                    _waveVisualization.RequestRender();
                }
                else if (_waveVisualization.IsActive() && _waveVisualization.XMLElement.OuterXml != anist.XMLElement.OuterXml)
                {
                    _waveVisualization.Close();
                    // Clears the flag and refreshes the property display, so the user must reopen
                    // the animation to see the new setup.
                    ShowWaveVisualization = false;
                    UpdateProperties();
                }
            }
            else if (!ShowWaveVisualization && _waveVisualization != null)
            {
                _waveVisualization.Close();
                _waveVisualization = null;
            }

            if (ShowPressureMap)
            {
                var elementPaths = new Dictionary<BeamNodePath, double>();
                foreach (var kvp in GetElementPathsAndDelays(correction))
                    elementPaths[kvp.Value.Item1.GetBeamNodePathFromBeamset(VelocityMode)] = kvp.Value.Item2;
                var pressureMap = new PressureMap();
                pressureMap.Setup(Probe, UsedAperture, elementPaths, this.BuildXMLNode);

                if (_pressureMap == null)
                {
                    _pressureMap = pressureMap;
                    _pressureMap.RequestRender();
                }
                else if (_pressureMap.IsActive() && _pressureMap.XMLElement?.OuterXml != pressureMap.XMLElement?.OuterXml)
                {
                    _pressureMap.Close();
                    ShowPressureMap = false;
                    UpdateProperties();
                }
            }
            else if (!ShowPressureMap && _pressureMap != null)
            {
                _pressureMap.Close();
                _pressureMap = null;
            }
        }

        internal void RenderBeam(esgLayer Layer, BeamTree beamTree, Color beamColor)
        {
            // Color list and sound-mode styles set up coloring first, and the plain beam color is
            // then always applied as well.
            if (RenderStyle == BeamRenderStyle.ColorList)
                beamTree.EnableColorList(Controller.Options.GetColorArray());
            else if (RenderStyle == BeamRenderStyle.BySoundMode)
                beamTree.CustomBeamColors = GetBeamColor;
            beamTree.Color = beamColor;
            if (Ghosted)
                beamTree.EnableGhosting();
            Layer.Add(beamTree);
        }

        internal void RenderDimensions(esgLayer Layer, esgPolyline beamPath)
        {
            if (ShowWeldRefAngle) RenderWeldRefAngle(Layer, beamPath);
        }

        /// <summary>
        /// Needs a focus type other than None, otherwise both distances are reset to zero. With a
        /// catch on a wedge probe, segment lengths are summed from the second segment up to and
        /// including the one ending at the catch transducer or wedge point. Example: segments 10
        /// (wedge), 30 and 25, the last ending at the catch point, with FocusLength 20, give dis
        /// 55, transmit 20 and receive 35. Without a catch, only the transmit distance is updated
        /// and the receive one is left as it was.
        /// </summary>
        internal void UpdateTargetDistances(BeamTree beamTree, esgPolyline beamPath, esgPoint catchTransducerPoint, esgPoint catchWedgePoint)
        {
            if (FocusType != FocusTypes.None)
            {
                if (ShowCatch)
                {
                    double dis = 0.0;
                    if (Probe.HasWedge)
                    {
                        int count = 0;
                        foreach (esgLine l in beamPath.Segments)
                        {
                            if (count != 0 && count != beamPath.NumSegments)
                                dis += l.Length;
                            if (l.EndPoint == catchTransducerPoint || l.EndPoint == catchWedgePoint)
                            {
                                break;
                            }
                            count++;
                        }
                    }
                    else
                    {
                        // Without a wedge, the whole path length counts as the round-trip
                        // distance.
                        dis = beamPath.Length;
                    }

                    _txTargetDistance = FocusLength;
                    _rxTargetDistance = dis - FocusLength;
                }
                else
                {
                    _txTargetDistance = FocusLength;
                }
            }
            else
            {
                _txTargetDistance = 0.0;
                _rxTargetDistance = 0.0;
            }
        }

        /// <summary>
        /// Draws only when both element display and focus lines are enabled; it recolors and widens
        /// the given polyline in place.
        /// </summary>
        internal void RenderFocusBeam_DrawLine(esgLayer Layer, esgPolyline l)
        {
            if (!ShowElements || !ShowFocusLines)
                return;
            l.LineColor = Color.DarkSalmon;
            l.LineWidth = 2f;

            Layer.Add(l);
        }

        /// <summary>
        /// Used for unfocused beams. It finds the return paths closest to the origins of the first
        /// and last aperture elements, projects them back to the transducer, crops them and draws
        /// them as the two edges of the beam. If either path is missing, nothing is drawn or
        /// cached.
        /// </summary>
        protected void RenderFocusBeam_Parallel(esgLayer Layer, BeamNodePath originalPath, List<BeamNodePathCandidate> paths, FocalLawFinder finder, FocusCalculationCache cache)
        {
            esgPoint p1 = BeamOrigin(StartElement);
            esgPoint p2 = BeamOrigin(LastElementUsed);

            var beamset = this;
            BeamNodePath pathToP1 = finder.FindClosePath(p1, originalPath, beamset, paths);
            BeamNodePath pathToP2 = finder.FindClosePath(p2, originalPath, beamset, paths);

            if (pathToP1 == null || pathToP2 == null)
                return;

            // draw to the element
            BeamTree tree1 = finder.ProjectPathFromReturnPath(pathToP1, beamset, EffectiveSkips, finder.Settings.ToTransducerBeamCorrection);
            CropBeam(tree1);
            BeamNodePath projected1 = tree1.GetBeamNodePathFromBeamset(VelocityMode);
            RenderFocusBeam_DrawLine(Layer, projected1.getPolyLine());

            BeamTree tree2 = finder.ProjectPathFromReturnPath(pathToP2, beamset, EffectiveSkips, finder.Settings.ToTransducerBeamCorrection);
            CropBeam(tree2);
            BeamNodePath projected2 = tree2.GetBeamNodePathFromBeamset(VelocityMode);
            RenderFocusBeam_DrawLine(Layer, projected2.getPolyLine());

            // Caching stops RenderFocusBeam from searching for these paths again on later calls
            // that share the same cache.
            if (cache != null)
            {
                cache.FocusPathsSet = true;
                cache.FocusPath1 = projected1.getPolyLine();
                cache.FocusPath2 = projected2.getPolyLine();
            }
        }

        void TestCalcAperture(BeamNodePath og, BeamNodePath p1, BeamNodePath p2)
        {
            esgPolyline originalPath = og.getPolyLine(), p1Path = p1.getPolyLine(), p2Path = p2.getPolyLine();

            esgLine wedgePath1 = og.getSegmentLine(0);
            esgLine ogFirst = og.getSegmentLine(1);

            esgPoint wedgePathEnd2 = og.getSegmentLine(0).End.Project(wedgePath1.Length, ogFirst.Angle + 180);
            esgLine wpp = new esgLine(wedgePath1.End, wedgePathEnd2);

            esgPoint p1h, p2h;
            esgLine hline = new esgLine(wedgePathEnd2, wedgePathEnd2.Project(1, ogFirst.Angle + 90));
            hline.Extend(500);

            esgLine p1l = p1.getSegmentLine(0).Reversed();
            esgLine p2l = p2.getSegmentLine(0).Reversed();

            p1l.Intersect(hline, out p1h, false);
            p2l.Intersect(hline, out p2h, false);
            esgLine p1pa = new esgLine(p1h, p1l.Start);
            esgLine p2pa = new esgLine(p2h, p2l.Start);

            p1pa.Color = Color.Green;
            p2pa.Color = Color.Green;

            double aeff2 = p1h.Distance(p2h);
            Console.WriteLine(aeff2);

            Func<double, double> radToDeg = (double x) => x * 180 / Math.PI;
            double a1 = p1.getSegmentLine(1).End.Distance(p2.getSegmentLine(1).End);

            var angleRad = AlphaAngleRadians(RefractedAngle / 180 * Math.PI);
            var betaRad = (RefractedAngle / 180 * Math.PI);
            double a2 = a1 * Math.Cos(betaRad) / Math.Cos(angleRad);

            var list = new List<(string Name, double Value)>();
            list.Add(("A", a1));
            list.Add(("Aeff calc", a2));
            list.Add(("Aeff meas", aeff2));
            list.Add(("Alpha deg", radToDeg(angleRad)));
            list.Add(("Beta deg", radToDeg(betaRad)));
            var sj = string.Join("\n", list.Select(x => x.Name + ": " + x.Value.ToString()));

            var txt = new esgText() { Text = sj };

            Controller.TEMPDebugDrawGraphics.AddRange(new esgGraphic[] { wpp, hline, p1l, p2l, p1pa, p2pa, txt });
        }

        /// <summary>
        /// Project a path to the point that runs along the element, return as a polyline
        /// </summary>
        /// <returns></returns>
        protected esgPolyline RenderFocusBeam_GetFocusLine(esgLayer Layer, BeamNodePath closeReturnPath, BeamNodePath trimmedOriginalPath, FocalLawFinder finder, PABeamset beamset)
        {
            // Projects with NumSkips rather than EffectiveSkips, then trims to the length of the
            // focus-trimmed original so both paths end in the same segment.
            var tree = finder.ProjectPathFromReturnPath(closeReturnPath, beamset, NumSkips, finder.Settings.ToTransducerBeamCorrection);
            var projected = tree.GetBeamNodePathFromBeamset(VelocityMode);
            projected.TrimToCount(trimmedOriginalPath.Count, false);

            // intersect the last segment of the path with the plane that cuts through the focal point.
            var transducerLine = projected.getPolyLine();
            esgLine planeCutLine;
            // Replaces the last point with the spot where the last segment crosses the plane
            // through the focal point, so both edge lines end at the focal plane. It returns null
            // if there is no plane or no crossing.
            if (finder.GetFocalPerpPlane(trimmedOriginalPath, this, out planeCutLine))
            {
                esgPoint intersectPoint;
                var lastSegment = transducerLine.Segment(transducerLine.Points.Count - 1);
                if (planeCutLine.Intersect(lastSegment, out intersectPoint))
                {
                    transducerLine.Points.RemoveAt(transducerLine.Points.Count - 1);
                    transducerLine.Points.Add(intersectPoint);
                    return transducerLine;
                }
            }

            return null;
        }

        /// <summary>
        /// A cache already marked as set short-circuits all path finding and redraws its stored
        /// lines. Any failure below returns without drawing and without marking the cache, so a
        /// later call tries again.
        /// </summary>
        protected override void RenderFocusBeam(esgLayer layer, BeamNodePath originalPath, List<BeamNodePathCandidate> paths, FocalLawFinder finder, BeamCorrection correction, FocusCalculationCache cache = null)
        {
            if (cache != null)
            {
                if (cache.FocusPathsSet)
                {
                    if (cache.FocusPath1 != null) RenderFocusBeam_DrawLine(layer, cache.FocusPath1);
                    if (cache.FocusPath2 != null) RenderFocusBeam_DrawLine(layer, cache.FocusPath2);
                    return;
                }
            }

            var beamset = this;
            var transducerBase = Probe.Transducer.TransducerBaseline();

            if (beamset.FocusType == FocusTypes.None)
            {
                RenderFocusBeam_Parallel(layer, originalPath, paths, finder, cache);
            }
            else
            {
                esgPoint focusPoint;
                double _;
                // Works on a clone because GetFocusPointAndTrimPath trims the path it is given,
                // while originalPath is still needed whole for the plane and the closest-path
                // searches.
                BeamNodePath trimmedOriginalPath = originalPath.Clone();
                if (!FocalLawFinder.GetFocusPointAndTrimPath(trimmedOriginalPath, beamset, out focusPoint, out _))
                {
                    return;
                }

                esgLine focalPerpPlane;
                if (!finder.GetFocalPerpPlane(originalPath, this, out focalPerpPlane))
                    return;

                esgPoint p1 = BeamOrigin(StartElement);
                esgPoint p2 = BeamOrigin(LastElementUsed);

                BeamNodePath pathToP1 = finder.FindClosePath(p1, originalPath, beamset, paths);
                BeamNodePath pathToP2 = finder.FindClosePath(p2, originalPath, beamset, paths);

                if (pathToP1 == null || pathToP2 == null)
                    return;

                esgPolyline l1 = RenderFocusBeam_GetFocusLine(layer, pathToP1, trimmedOriginalPath, finder, beamset);
                esgPolyline l2 = RenderFocusBeam_GetFocusLine(layer, pathToP2, trimmedOriginalPath, finder, beamset);
  
                if (l1 == null || l2 == null)
                    return;
                RenderFocusBeam_DrawLine(layer, l1);
                RenderFocusBeam_DrawLine(layer, l2);
                if (cache != null)
                {
                    cache.FocusPathsSet = true;
                    cache.FocusPath1 = l1;
                    cache.FocusPath2 = l2;
                }
            }
        }

        /// <summary>
        /// The arc is centered on the segment start with the segment length as radius, spanning
        /// angleWidth degrees on each side of the segment direction. Opacity uses integer division:
        /// 16 elements give 255/16 = 15, times 5 = 75. One element gives 1275, capped at 255.
        /// </summary>
        public esgArcCenter MakeWaveletArc(IEnumerable<esgGraphic> graphics, esgLine segment, double angleWidth)
        {
            var arc = new esgArcCenter(segment.StartPoint, segment.Length, segment.Angle - angleWidth, segment.Angle + angleWidth, MathUtils.ArcDirections.CounterClockwise);

            arc.Color = Color.FromArgb(Math.Min(255, (255/ApertureElements) * 5), Color.FromArgb(150, Controller.Options.WaveletColor));
            arc.LineWidth = 3;

            var lines = graphics.SelectMany(g => g.Lines() ?? new esgLine[0]);

            // Clips the arc against the given scene lines so it does not pass through reflecting
            // geometry.
            arc.TrimByLinesAndCenterLine(lines);

            return arc;
        }


        /// <summary>
        /// Returns an empty dictionary when the rendered beam has no calculated delays yet.
        /// Otherwise each active element is traced on its own at the beamset's refracted angle and
        /// keyed by element number.
        /// </summary>
        protected Dictionary<int, Tuple<BeamTree, double>> GetElementPathsAndDelays(BeamCorrection correction)
        {
            Dictionary<int, Tuple<BeamTree, double>> result = new Dictionary<int, Tuple<BeamTree, double>>();

            var myBeam = this.RenderedBeams.First();
            IFocalLawDelays data = myBeam.LastCalculatedDelays;
            if (data == null)
                return result;
            var activeElementNumbers = this.ActiveElementNumbers;
            foreach (int i in activeElementNumbers)
            {
                double delay = data.GetDelay_us(i);
                var a = CalculateBeam(i, EffectiveSkips, RefractedAngle, Probe.SidePosition, correction);
                result[i] = new Tuple<BeamTree, double>(a, delay);
            }
            return result;
        }

        /// <summary>
        /// For each active element, the wavelet front is found by walking that element's path. The
        /// time budget is WaveletStart minus the element's delay, and each segment's length divided
        /// by its velocity is subtracted in turn. In the segment where the budget runs out, an arc
        /// is drawn whose radius is the distance already covered in that segment.
        /// </summary>
        internal void RenderWavelets(esgLayer layer, BeamTree tree, BeamCorrection correction)
        {
            var myBeam = this.RenderedBeams.First();
            IFocalLawDelays data = myBeam.LastCalculatedDelays;
            if (data == null)
                return;

            var activeElementNumbers = this.ActiveElementNumbers; // for range beamsets
            foreach (int i in activeElementNumbers)
            {
                double delay = data.GetDelay_us(i);
                var a = CalculateBeam(i, EffectiveSkips, RefractedAngle, Probe.SidePosition, correction);
                BeamNodePath path = a.GetBeamNodePathFromBeamset(VelocityMode);
                
                // Elements fired later have less time left, so their wavefronts lag behind.
                // Example: WaveletStart 5 and delay 1 leave 4. An 8-unit wedge segment at velocity
                // 2.5 takes 3.2, leaving 0.8. In a following segment at velocity 3.2, the arc
                // radius is 0.8 × 3.2 = 2.56.
                double timeleft = WaveletStart - delay;

                var currentPoint = path[0].Point;

                for (int ii = 0; ii < path.NumSegments; ii++)
                {
                    var lastPoint = currentPoint;

                    esgLine segment = path.getSegmentLine(ii);
                    var velocity = path.GetSegmentVelocity(ii);

                    double segmentTime = (segment.Length / velocity);
                    currentPoint = segment.StartPoint;
                    
                    // While the budget exceeds the segment time, the wave has already passed this
                    // segment, and only the subtraction at the end of the loop applies.
                    if (timeleft > segmentTime)
                    {
                        // continue
                    }
                    else
                    {
                        // interpolate along segment
                        double partPast = timeleft / segmentTime;
                        double dist = timeleft * velocity;
                        double remainingLength = dist;
                        esgPoint p = segment.PointAlongLine(dist);

                        esgLine iLine;
                        if (ii > 0)
                        {
                            var lastVelocity = path.GetSegmentVelocity(ii - 1);
                            esgLine lastSegnment = path.getSegmentLine(ii - 1);
                            var origLine = path[ii].IntersectRefLine;

                            currentPoint = origLine.ClosestPointToSegment(lastSegnment.StartPoint);
                            var distance = currentPoint.Distance(lastSegnment.StartPoint);
                            var timeback = distance / lastVelocity;

                            var lastSegTime = lastSegnment.Length / lastVelocity;
                            var timeToCoverOnOrigSegment = timeleft - timeback + lastSegTime;

                            var lastSegHypot = lastSegnment.Length + timeleft * lastVelocity;
                            var othside = Math.Sqrt((lastSegHypot) * (lastSegHypot) - (distance) * distance);

                            // Subtracts here because continue skips the subtraction at the end of
                            // the loop.
                            if (timeToCoverOnOrigSegment < 0)
                            {
                                // waveletStart is not up to where we are in the whole wave calculation.
                                timeleft -= segmentTime;
                                continue;
                            }

                            _ = othside;
                            remainingLength = timeToCoverOnOrigSegment * velocity;
                        }

                        // The clipped line runs from the segment start to the current front. Its
                        // length becomes the wavelet arc radius.
                        iLine = (segment.Clone() as esgLine);
                        iLine.EndPoint = iLine.PointAlongLine(dist);

                        // don't bother with really short segments
                        if (iLine.Length > 0.01 && timeleft > 0)
                        {
                            string tag = Controller.srvRayTrace.options.ExcludeGeometryTag;
                            // Only reflective graphics not excluded by the ray-trace tag are used
                            // to clip the arc.
                            var sceneFences = Controller.srvRayTrace._layerScene.AllGraphics(false)
                                .Where(x => (x.Reflective && !esgRayTrace.ExcludeGeometryByTag(x, ref tag)));
                            
                            var arc = MakeWaveletArc(sceneFences, iLine, angleWidth:70);
                            layer.Add(arc);
                        }
                    }

                    timeleft -= segmentTime;
                }

            }
        }

        /// <summary>
        /// Marks every weld geometry segment as reflective, which changes the shared document
        /// geometry, then ray-casts each beam path line against it. It throws InvalidCastException
        /// if WeldGeometry is not a composite polyline.
        /// </summary>
        protected void RenderWeldRefAngle(esgLayer Layer, esgPolyline RefLine)
        {
            esgPoint p1 = RefLine.LastSegment().PercentAlongLine(0.7F);
            esgGraphic weldGeometry;
            esgText t;

            foreach (esgGraphic doc in ((esgCompositPolyline)Controller.Document.SubjectPiece.WeldGeometry).CompositeSegments)
                doc.Reflective = true;
            var scene2 = RayTraceScene2D.From(((esgCompositPolyline)Controller.Document.SubjectPiece.WeldGeometry).CompositeSegments);
            double sideP = Probe.SidePosition;
            foreach (esgLine WeldGeometry in RefLine.Lines())
            {
                esgPoint p2;
                if (esgRayTrace.LocateClosestIntersectGeometry(sideP, "", scene2, WeldGeometry, 
                   out weldGeometry, out p2, out var InterceptLine, out var f, out _))
                {
                    // Shows the angle between the beam line and the weld face it hits, measured
                    // from the face normal; a relative angle of 125 gives 35.0°.
                    t = new esgText(Controller.Options.DimensionTextColor, p2.X, p2.Y, Math.Abs(WeldGeometry.RelativeAngle(InterceptLine) - 90).ToString("0.0°"), TextAlignmentEnum.AlignCenter);
                    t.Scale = 0.8f;
                    Layer.Add(t);
                    // Draws a horizontal dimension from the second beam path point to the hit's X,
                    // at that point's height.
                    Common.AddStandardDimension(Layer, RefLine.Points[1].X, RefLine.Points[1].Y, p2.X, RefLine.Points[1].Y, 5d, "");
                    // Only the first beam path line that hits the weld is labelled.
                    break;
                }
            }
        }
        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement subNode;
            subNode = BuildXMLBaseNode(doc);
            
            // The type tag goes first and must match the string ParseXMLNode checks for.
            subNode.AddFirstAttribute("BeamsetType", "utBeamsetSingle");
            subNode.AddAttribute("RefractedAngle", RefractedAngle);
            subNode.AddAttribute("TxTargetDistance", TxTargetDistance);
            // Writes the property, so a beamset without a catch probe ID saves its transmit
            // distance here.
            subNode.AddAttribute("RxTargetDistance", RxTargetDistance);
            subNode.AddAttribute("ShowSnells", ShowSnells);
            subNode.AddAttribute("WaveletShow", WaveletShow);
            subNode.AddAttribute("WaveletStart", WaveletStart);

            return subNode;

        }

        public override void ParseXMLNode(XmlElement node)
        {
            
            NumBeams = 1;
            // A node of another beamset type is ignored, and this instance keeps its current
            // state.
            if (String.Compare(node.GetAttribute("BeamsetType"), "utBeamsetSingle") != 0)
                return;

            ParseXMLBaseNode(node);

            // Read after the base parse, so this value overrides any velocity mode set there, with
            // 1 as the default when the attribute is missing.
            VelocityMode = (VelocityModes)node.GetAttributeInt("VelocityMode", 1);

            RefractedAngle = node.GetAttributeFloat("RefractedAngle", 0);

            // Writes the fields directly, so a stored receive distance is kept even when
            // RxTargetDistance would report the transmit value.
            _txTargetDistance = node.GetAttributeDouble("TxTargetDistance", 0);
            _rxTargetDistance = node.GetAttributeDouble("RxTargetDistance", 0);
            ShowSnells = node.GetAttributeBool("ShowSnells", false);

            WaveletShow = node.GetAttributeBool("WaveletShow", false);
            WaveletStart = node.GetAttributeFloat("WaveletStart", 0);
        }

        public ZennoRia.UTObjects.TransducerBase GetTransducer()
        {
            return Probe.Transducer;
        }

        public void UpdateForm()
        {
            UpdateProperties();
        }
    }

    //----------------------------------------------------------------------------------------
}
