/*
 * Works out where a phased-array beamset's beam enters the part, finds its focus points, draws
 * focus markers and transducer elements scaled by their delays, and exports focal laws to a file.
 * RenderFocus chooses the 3D path when the 2D beam tree carries a 3D builder result, and the 2D
 * path otherwise. Both paths start from the piece-intersect node and the first in-piece node and
 * pass them to the focus-point builders. Element drawing goes from the multi-beam entry point to
 * the per-beam overload, which picks TX and RX delays and hands them to the static renderer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiraRa;
using MiraRa._3D;
using MiraRa.Utilities;
using TelmeTra;
using ZennoRia;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects.PhasedArray3D;
using SYTAREX.UI.Services;
using MathUtils;
using TaskAwaitHelper = MiraRa.Utilities.TaskWrapperFactory<ZennoRia.PA.PABeamsetFocalLawFinder3DResults, ZennoRia.UTObjects.PABeamsetRenderResult>;
using System.Xml;
using ZennoRia.AScan;
using ZennoRia.Modules.AScan;

namespace ZennoRia
{
    namespace PA
    {
        public abstract partial class PABeamset : IBeamTreeProviderContext
        {
            /// <summary>
            /// Returns the first child of the 3D tree's root node, or null when the root has no
            /// children.
            /// </summary>
            public static BeamNode3D GetPieceIntersectNode(BeamTree3D bt3d, bool HasWedge)
            {
                if (!bt3d.RootNode.ChildNodes.Any()) return null;
                var root = bt3d.RootNode;
                var node = root.ChildNodes.First();

                return node;
            }
            /// <summary>
            /// Instance shortcut that supplies Probe.HasWedge to the static 2D lookup.
            /// </summary>
            public BeamNode GetPieceIntersectNode(BeamTree bt2d) => GetPieceIntersectNode(bt2d, Probe.HasWedge);
            /// <summary>
            /// Same lookup on a 2D tree: the first child of the root, or null when there is none.
            /// </summary>
            public static BeamNode GetPieceIntersectNode(BeamTree bt2d, bool HasWedge)
            {
                if (!bt2d.RootNode.ChildNodes.Any()) return null;
                var root = bt2d.RootNode;
                var node = root.ChildNodes.First();

                return node;
            }

            /// <summary>
            /// AutoMode is first replaced by VelocityModePrimary, so the result follows the primary
            /// mode. Any value other than Compression then maps to Shear; for example AutoMode with
            /// a Compression primary gives Compression.
            /// </summary>
            public SoundModes VelocityModeToSoundMode(VelocityModes velocityMode)
            {
                if (velocityMode == VelocityModes.AutoMode)
                    velocityMode = VelocityModePrimary;
                return velocityMode == VelocityModes.Compression ? SoundModes.Compression : SoundModes.Shear;
            }
            
            
            /// <summary>
            /// Picks the first 3D focus point whose intermediate nodes and end node all have
            /// incoming rays in the beamset's sound mode. All() is true on an empty list, so a
            /// point with no intermediate nodes needs only its end node to match. Returns null when
            /// no point qualifies.
            /// </summary>
            internal Gate3D GetPrimaryFocusPoint3D(BeamTree beamTree)
            {
                var sm = VelocityModeToSoundMode(VelocityMode);
                var points = GetFocusPoints3D(beamTree);
                var fp3d = points.FirstOrDefault(g => g.IntermediateNodes.All(nd => nd.Incoming.SoundMode == sm) && g.EndPointEndNode.Incoming.SoundMode == sm);
                return fp3d;
            }

            /// <summary>
            /// 2D counterpart of the primary focus point search; here the sound mode is read from
            /// each node directly instead of from its incoming ray.
            /// </summary>
            internal Gate2D GetPrimaryFocusPoint2D(BeamTree beamTree)
            {
                var sm = VelocityModeToSoundMode(VelocityMode);
                var points = GetFocusPoints2D(beamTree);
                var fp3d = points.FirstOrDefault(g => g.IntermediateNodes.All(nd => nd.SoundMode == sm) && g.EndPointEndNode.SoundMode == sm);
                return fp3d;
            }
            
            /// <summary>
            /// Needs a 2D tree that was built from a 3D tree. A null tree, or a builder result of
            /// another type, fails the 'as' cast and gives an empty sequence.
            /// </summary>
            internal IEnumerable<Gate3D> GetFocusPoints3D(BeamTree beamTree)
            {
                var btx = beamTree?.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
                if (btx == null)
                    return Enumerable.Empty<Gate3D>();
                var bt3d = btx.SourceTree;
                var pieceIntersectNode = GetPieceIntersectNode(bt3d);
                // A tree with no nodes under its root has no entry point into the part, so no
                // focus points can be placed.
                if (pieceIntersectNode == null)
                    return Enumerable.Empty<Gate3D>();
                var firstInsideNode = GetFirstInsidePieceNode(bt3d);

                // The builder gets the marker type for FocusType, the front-center frame, the
                // entry node, FocusLength and the first in-piece node.
                var focusPoints = FocusPoint3D.GetFocusPoints(GetFocusMarkerType(FocusType), GetFrontCenterCoordinateFrame(bt3d), pieceIntersectNode, FocusLength, firstInsideNode);
                return focusPoints;
            }
            
            /// <summary>
            /// Same flow as the 3D version, but it uses the 2D tree directly and also passes the
            /// tree itself to the builder.
            /// </summary>
            internal IEnumerable<Gate2D> GetFocusPoints2D(BeamTree beamTree)
            {
                if (beamTree == null)
                    return Enumerable.Empty<Gate2D>();
                var pieceIntersectNode = GetPieceIntersectNode(beamTree);
                if (pieceIntersectNode == null)
                    return Enumerable.Empty<Gate2D>();
                var firstInsideNode = GetFirstInsidePieceNode(beamTree);

                var focusPoints = FocusPoint2D.GetFocusPoints(GetFocusMarkerType(FocusType), GetFrontCenterCoordinateFrame(beamTree), beamTree, pieceIntersectNode, FocusLength, firstInsideNode);
                return focusPoints;
            }


            internal void RenderFocus(BeamTree beamTree)
            {
                // Markers are also drawn for a dual-mode wedge even when FocusType is None; in
                // that case the marker type resolves to FocusNone.
                if (FocusType != FocusTypes.None || Probe.DualModeWedge)
                {
                    if (beamTree.sourceBeamTree3dBuilderResult != null)
                    {
                        var focusPoints = GetFocusPoints3D(beamTree);
                        // 3D gates are projected into this 2D tree, so one EnableFocusMarkers call
                        // can draw both kinds.
                        var fPoints = focusPoints.Select(fp => fp.GetGate2D(beamTree)).ToList();
                        beamTree.EnableFocusMarkers(fPoints, Controller.Options.FocalPointColor);
                    }
                    else
                    {
                        var focusPoints = GetFocusPoints2D(beamTree);
                        beamTree.EnableFocusMarkers(focusPoints, Controller.Options.FocalPointColor);
                    }
                }
            }
            
            /// <summary>
            /// Moves the first in-piece ray into the frame where the front-center point is the
            /// origin, then intersects it with a plane through that origin built from the Y axis.
            /// The depth is the negated Z of the hit, and the result is NaN when the ray misses the
            /// plane.
            /// </summary>
            public double CalculateFocalDepthForDLA(BeamTree3D bt3d)
            {
                var firstInsideNode = GetFirstInsidePieceNode(bt3d);

                var frontcCenterPoint = GetFrontCenterCoordinateFrame(bt3d);

                var inverseTransform = frontcCenterPoint.AlignToOrigin();
                var transform = inverseTransform.Inverse();

                var plane = new devDept.Geometry.Plane(new devDept.Geometry.Point3D(0, 0, 0), devDept.Geometry.Vector3D.AxisY);
                
                var ray = firstInsideNode.Incoming.StartRay.Transformed(inverseTransform);
                if (!plane.IntersectRay(ray, out var i))
                    return double.NaN;

                return -i.Z;
            }

            /// <summary>
            /// Maps each focus type to the marker with the same meaning. Any value not listed
            /// throws NotImplementedException.
            /// </summary>
            public static FocusMarker GetFocusMarkerType(FocusTypes focusType)
            {
                switch (focusType)
                {
                    case FocusTypes.None:
                        return FocusMarker.FocusNone;
                    case FocusTypes.Depth:
                        return FocusMarker.Depth;
                    case FocusTypes.Projection:
                        return FocusMarker.Projection;
                    case FocusTypes.HalfPath:
                        return FocusMarker.HalfPath;
                    default:
                        throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Sets both cached path fields to null together, so code reading either one sees no
            /// cached value.
            /// </summary>
            public void ClearLastDelayCache()
            {
                _lastPath = null;
                _lastPathCache = null;
            }


            public void SaveFocalLaw()
            {
                //First ask for options, then ask where to save the file.
                frmSaveFocalLaw options = new frmSaveFocalLaw();
                // The dialog is loaded from this beamset before AnyOptions decides whether it must
                // be shown. Cancelling it ends the save before any file dialog opens.
                options.LoadBeamset(this);

                //If there are options to show, show them - otherwise skip the dialog.
                if (options.AnyOptions())
                    if (options.ShowDialog() != DialogResult.OK)
                        return;

                SaveFileDialog diag = new SaveFileDialog();
                diag.OverwritePrompt = true;
                diag.DefaultExt = "law";
                diag.Filter = "Law File V5.0 (*.law)|*.law|Law File V5.2 (*.law)|*.law|XML Law File (*.fxml)|*.fxml|All files (*.*)|*.*";
                // FilterIndex is 1-based, so 2 makes V5.2 the default choice. Index 3 is XML, and
                // index 1 and All files (4) both fall through to the V5 law format.
                diag.FilterIndex = 2;
                DialogResult result = diag.ShowDialog();
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(diag.FileName))
                {
                    // The XML export writes this beamset's single-beamset workspace XML, with the
                    // focal laws added, straight to the chosen file.
                    if (diag.FilterIndex == 3)
                    {
                        //Export XML.
                        XmlDocument export = Controller.Document.GetSingleBeamsetWorkspaceXML(this);
                        FocalLawHelper.AddFocalLaws(export);
                        export.Save(diag.FileName);
                    }
                    else
                    {
                        //Show the generating dialog box.

                        //Export Law File.
                        LawFileVersion fileVersion = LawFileVersion.V5;
                        if (diag.FilterIndex == 2)
                            fileVersion = LawFileVersion.V5_2;

                        try
                        {
                            var beamset = this;

                            // An ad hoc window whose label is centered vertically on the form's
                            // default height and spans its width.
                            System.Windows.Forms.Form f = new Form();
                            f.Text = StaticLocalization.GetLocalizedString("$2317 Generating focal laws...");
                            f.StartPosition = FormStartPosition.CenterParent;
                            Label l = new Label();
                            l.Text = StaticLocalization.GetLocalizedString("$2317 Generating focal laws...");
                            l.Top = f.Height / 2 - l.Height / 2;
                            l.Width = f.Width;

                            f.Controls.Add(l);

                            // Generation runs from the Activated handler so the progress window is
                            // visible before the blocking export begins; the form closes itself
                            // when done. An export error is kept and raised once the window is
                            // closed, since one thrown in the handler does not reach the catch below.
                            FocalLawExportException error = null;
                            f.Activated += (a, b) =>
                            {
                                //Start the generation process.
                                try
                                {
                                    // Laws are built from the currently rendered beams with the
                                    // options chosen above and saved in the selected version.
                                    LawFile x = FocalLawHelper.MakeFocalLaws(beamset, beamset.RenderedBeams, options.MyOptions, fileVersion, 100, 10000);
                                    x.SaveLawFile(diag.FileName, fileVersion, true);
                                }
                                catch (FocalLawExportException ex) { error = ex; }
                                f.Close();
                            };

                            f.ShowDialog();
                            if (error != null) throw error;
                        }
                        catch (FocalLawExportException ex)
                        {
                            // Only FocalLawExportException is caught and shown to the user; any
                            // other exception from the export propagates to the caller.
                            MessageBox.Show(ex.ErrorMessage);
                        }

                        
                    }
                }
            }
            

            internal void RenderElementsWithDelays(esgLayer Layer, esgLayer transformableLayer, int beamIndex)
            {
                // Don't show TX elements on non-active beams.
                if (!ShowElements || Ghosted)
                    return;

                // Find the beam in question.
                var beam = RenderedBeams?.FirstOrDefault(b => b.BeamIndex == beamIndex);

                // beamIndex is matched against each rendered beam's BeamIndex; a null
                // RenderedBeams list or no match draws nothing.
                if (beam == null)
                    return;
                
                var txElementUsage = TXElementUsageForBeam(beamIndex);
                var rxElementUsage = RXElementUsageForBeam(beamIndex);
                
                var txDelays = beam.LastCalculatedDelays;
                var rxDelays = beam.LastCatchCalculatedDelays;

                // The 3D delays are read only from a task that has completed. An index past the
                // array, or a pending task, leaves them null, so .Result never blocks rendering.
                var delays3D = LongRunningPA.FocalLaw3DByBeamIndex;
                var txDelays3D = delays3D.Length <= beamIndex || !delays3D[beamIndex].IsCompleted ? null : delays3D[beamIndex].Result.TXDelays;
                var rxDelays3D = delays3D.Length <= beamIndex || !delays3D[beamIndex].IsCompleted ? null : delays3D[beamIndex].Result.RXDelays;

                // Split-pair drawing needs RX delays of either kind and at least one RX element in
                // use.
                bool workWithSplitPair = (rxDelays != null || rxDelays3D != null) && rxElementUsage.Any(x => x == true);

                // RX delays that belong to a different probe turn split-pair drawing back off.
                if (rxDelays != null && rxDelays.Transducer.Probe != Probe)
                    workWithSplitPair = false;
                if (rxDelays3D != null && rxDelays3D.Face.Transducer3D.Probe3D.Probe != Probe)
                    workWithSplitPair = false;

                var face = GetDefaultTransducerFace();


                

                if (workWithSplitPair)
                {
                    // RX is drawn green and TX blue, each at half width and shifted by plus or
                    // minus a quarter element width, so they sit side by side. For example, an
                    // element width of 0.6 gives offsets of ±0.15 and bars 0.3 wide.
                    RenderElementsWithDelays(Layer, transformableLayer, Probe, face, rxDelays, rxDelays3D, Color.Green, rxElementUsage, Probe.Transducer.ElementWidth * 0.25, 0.5);
                    RenderElementsWithDelays(Layer, transformableLayer, Probe, face, txDelays, txDelays3D, Color.Blue, txElementUsage, -Probe.Transducer.ElementWidth * 0.25, 0.5);
                }
                else
                {
                    RenderElementsWithDelays(Layer, transformableLayer, Probe, face, txDelays, txDelays3D, Color.Blue, txElementUsage);
                }

            }
            
            internal static void RenderElementsWithDelays(esgLayer Layer, esgLayer transformableLayer, PAProbe probe, IPATransducerFace3D defaultTransducerFace, IFocalLawDelays delayCalculator, IFocalLawDelays3D delayCalculator3D, Color activeColor, bool[] ElementUsage, double offset = 0, double sizeMult = 1)
            {
                //No delays available 
                if (delayCalculator == null && delayCalculator3D == null)
                    return;
                
                // A white background is used when 3D delays exist and a transparent one otherwise.
                var backgroundColor = delayCalculator3D != null ? Color.White : Color.Transparent;

                // The 2D path gets delays for the used axis-1 indices and keys them with axis-2
                // index 0. The 3D path takes every face position whose axis-1 index is in use.
                // ElementUsage is indexed by axis-1 index and must cover every index below
                // TotalElements.
                var zeroedDelays = delayCalculator3D == null ? delayCalculator.GetZeroedDelays_us(probe.Transducer.AllAxis1ElementIndices.Where(i => ElementUsage[i])).ToDictionary(kv => new TransducerPositionIndex(kv.Key, 0), kv => kv.Value) : delayCalculator3D.GetZeroedDelays(delayCalculator3D.Face.AllElementPositions.Where(p => ElementUsage[p.Axis1Index]));

                for (int elementIndex = 0; elementIndex < probe.Transducer.TotalElements; elementIndex++)
                {
                    var e = zeroedDelays.Where(kv => kv.Key.Axis1Index == elementIndex).Select(kv => kv.Value);
                    // Gathers this element's delays across axis 2, drops NaN values and sorts them
                    // from largest to smallest.
                    var arr = e.Where(d => !double.IsNaN(d)).OrderBy(d => -d).ToList();
                    
                    // An element with no usable delay still gets one zero entry, so it is drawn at
                    // base height.
                    if (arr.Count == 0)
                        arr.Add(0);

                    // Draws one bar per axis-2 row, but only as many bars as there are delays for
                    // the element.
                    for (int i = 0; i < probe.Transducer.Axis2TotalElements && i < arr.Count; i++)
                    {
                        // Used elements grow by five units per microsecond of delay; for example,
                        // a delay of 0.2 gives a height of 0.5 + 1.0 = 1.5. Unused elements stay
                        // at 0.5.
                        double height = 0.5;
                        if (ElementUsage[elementIndex])
                            height += arr[i] * 5;

                        // The mirrored, reversed and ID-pinned settings each flip the sign of the
                        // height, so any two of them cancel out.
                        if (probe.Mirrored)
                            height *= -1;
                        if (probe.Transducer.TransducerReversed)
                            height *= -1;
                        if (probe.IsIDPinned)
                            height *= -1;

                        double baseline = probe.Transducer.TransducerBaseline().Angle;

                        // BeamOrigin takes 1-based element numbers, hence the +1. The point is
                        // then shifted by the split-pair offset along the baseline.
                        var midpoint = probe.BeamOrigin(elementIndex + 1);
                        midpoint = midpoint.Project(offset, baseline);

                        // A zero-length line is stretched to the bar height and rotated by 90
                        // minus the baseline angle, so the bar stands perpendicular to the element
                        // row.
                        var line = new esgLine(midpoint, midpoint, GeometryCategories.UtilityPlane);
                        line.Extend(height);
                        line.Rotate(line.Start, 90 - probe.Transducer.TransducerBaseline().Angle, ArcDirections.Clockwise);
                        var r = new esgRectangle2(backgroundColor, 1f, line.Start, line.End, probe.Transducer.ElementWidth * sizeMult);
                        r.ExtrudeDepth = probe.Transducer.ElementPassiveWidth;
                        r.ExtrudeZ = probe.SidePosition;
                        r.ExtrudeFrom = ExtrudeFromModes.MinusOneToPlusOne;
                        r.ExtrudeTransformMode = ExtrudeTransformMode.ScaleBothXandZ;
                        if (ElementUsage[elementIndex])
                            r.FillStyle = new SolidBrush(activeColor);
                        else
                            r.FillStyle = new SolidBrush(Color.Silver);
                        r.Hide3D = true;



                        transformableLayer.Add(r);
                    }

                }

                //Render the 3D face too.
                var face = delayCalculator3D?.Face ?? defaultTransducerFace;

                if (face != null)
                {
                    var g = new esgGraphic() {Reflective=true, Get3DEntities = sb => face.DrawElements(activeColor, zeroedDelays.ToDictionary(kv => kv.Key, kv => kv.Value*5)), Name = "elements dummy"};

                    Layer.Add(g);
                }
            }

            public void RenderElementsForMultiBeamBeamset(esgLayer Layer, esgLayer transformableLayer)
            {
                if (!ShowElements)
                {
                    return;
                }

                // HighlightedBeamNumber is 1-based, while the per-beam renderer expects a 0-based
                // index.
                if (ShowHighlightedBeam && HighlightedBeamValid)
                {
                    //Render highlighted element delays.
                    RenderElementsWithDelays(Layer, transformableLayer, HighlightedBeamNumber - 1);
                }
                else
                {                    

                    //Render all elements.
                    for (int i = 1; i < Probe.Transducer.TotalElements + 1; i++)
                    {
                        var p1 = BeamOrigin(i);

                        var l = new esgLine(p1, p1, GeometryCategories.UtilityPlane);
                        // Without a highlighted beam, every bar has the fixed base height, and
                        // only usage sets its color.
                        var height = 0.5;
                        if (Probe.Mirrored)
                            height *= -1;
                        if (Probe.Transducer.TransducerReversed)
                            height *= -1;

                        l.Extend(height);
                        l.Rotate(l.Start, 90 - Probe.Transducer.TransducerBaseline().Angle, ArcDirections.Clockwise);

                        var r = new esgRectangle2(Color.Transparent, 1f, l.Start, l.End, Probe.Transducer.ElementWidth);
                        r.ExtrudeDepth = Probe.Transducer.ElementPassiveWidth;
                        r.ExtrudeZ = Probe.SidePosition;
                        r.ExtrudeFrom = ExtrudeFromModes.MinusOneToPlusOne;
                        r.ExtrudeTransformMode = ExtrudeTransformMode.ScaleBothXandZ;
                        if (TxElementUsage[i-1])
                            r.FillStyle = new SolidBrush(Color.Blue);
                        else
                            r.FillStyle = new SolidBrush(Color.Silver);

                        r.Hide3D = true;

                        transformableLayer.Add(r);
                    }

                    // The first beam that has a rendered 3D tree supplies the face; when no beam
                    // qualifies, a null tree is passed.
                    var beam = Beams.Where(b => b.Beam3D?.LastRenderedBeamTree3D != null).FirstOrDefault();

                    var face = GetTXTransducerFace(beam?.LastRenderedBeamTree, Probe, true);

                    if (face != null)
                    {
                         // Used TX elements get a height value of 2 and unused ones 0, in place of
                         // real delays.
                         var g = new esgGraphic() {Reflective=true, Get3DEntities = sb => face.DrawElements(Color.Blue, face.AllElementPositions.ToDictionary(p => p, p => TxElementUsage[p.Axis1Index] ? 2d : 0d)), Name = "elements dummy"};

                        Layer.Add(g);
                    }
                }
            }

            /// <summary>
            /// This is an iterator, so nothing runs until it is enumerated. Each graphic goes
            /// through the side-view transform, and a non-null result is yielded hidden in 3D.
            /// Graphics not hidden in 3D also go through the 3D transform into one group hidden in
            /// 2D, and that group is yielded last.
            /// </summary>
            public IEnumerable<esgGraphic> PrepareTransformableGraphics(IEnumerable<esgGraphic> graphics)
            {
                var fn = Probe.GetTransformForSideViewTransverse();
                var fn2 = Probe.GetTransformGraphicFor3DViewTransverse();
                var gp = esgGroup.MakeHide2D("transformablegraphics");
                var graphics3d = new List<esgGraphic>();
                foreach (var grf in graphics)
                {
                    var grf2d = fn(grf);
                    if (grf2d != null)
                    {
                        grf2d.Hide3D = true;
                        yield return grf2d;
                    }
                    if (!grf.Hide3D)
                    {
                        var grf3d = fn2(grf);
                        if (grf3d != null)
                        {
                            grf3d.Hide3D = false;
                            gp.Add(grf3d);
                        }
                    }
                }
                yield return gp;
            }
            protected void RenderAScanCharts(esgLayer layer)
            {                
                // Nothing is drawn without an A-scan form. With auto refresh on and simulated
                // import data, the simulation is reloaded first, and the data is then pushed with
                // a forced recompute.
                if (AscanForm == null)
                    return;
                if (NDTImport.AScanSettings.AutoRefresh == true)
                {
                    if (NDTImport.IsSimulated == true)
                    {
                        LoadNDTDataSimulation();
                    }    
                }

                AscanForm.SetAScanData(NDTImport, RecomputeOptions.Always);   
            }
        }
    }
}
