/*
 * Holds the geometry helpers, beam-spread calculation and drawing, display labels and layer
 * rendering for a phased-array beamset. The transducer-face lookups feed the front-center
 * coordinate frames, and those frames position the focus-point crops of 3D beam trees.
 * CalculateBeamSpreadValues and RenderBeamSpread each trace two edge beams; in 3D mode they run
 * BeamsetHelpers.CalculateBeamSpread on them, and in 2D mode they use per-sound-mode spread
 * angles. RenderToLayer rebuilds the shared _beams list through PrepareBeamsArray before
 * delegating to RenderToLayer2. RenderToLayerTopView calls RenderToLayer first and then reads each
 * beam's last rendered trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZennoRia.Modules.FocalLaw;
using MiraRa;
using MiraRa._3D;
using ZennoRia;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.Controls;

namespace ZennoRia.PA
{
    public abstract partial class PABeamset : IBeamTreeProviderContext
    {
        /// <summary>
        /// Looks up the face whose identifier string equals the probe's DefaultTXTransducerFace. If
        /// no face has that identifier, or the match is not an IPATransducerFace3D, it falls back
        /// to the first IPATransducerFace3D face. First throws when the probe has no such face at
        /// all.
        /// </summary>
        public static IPATransducerFace3D GetDefaultTransducerFace(PAProbe probe)
        {
            IPATransducerFace3D ret = probe.Probe3D.AllFaces.FirstOrDefault(f => f.TransducerFaceIdentifier == probe.DefaultTXTransducerFace.ToString()) as IPATransducerFace3D;
            if (ret == null)
                ret = probe.Probe3D.AllFaces.OfType<IPATransducerFace3D>().First();
            return ret;
        }

        /// <summary>
        /// Returns null when the 2D tree has no 3D source face, unless returnDefaultFace asks for
        /// the probe's default face instead.
        /// </summary>
        public static IPATransducerFace3D GetTXTransducerFace(BeamTree bt, PAProbe probe, bool returnDefaultFace)
        {
            IPATransducerFace3D ret = GetTXTransducerFace(bt);
            if (ret == null && returnDefaultFace)
                return GetDefaultTransducerFace(probe);
            else
                return ret;
        }

        /// <summary>
        /// A null tree, or a tree built without a 3D builder result, yields null rather than an
        /// exception. Otherwise the face is read from the 3D source tree the 2D tree was built
        /// from.
        /// </summary>
        public static IPATransducerFace3D GetTXTransducerFace(BeamTree bt)
        {
            if (bt?.sourceBeamTree3dBuilderResult == null)
                return null;
            IPATransducerFace3D ret = GetTXTransducerFace((bt.sourceBeamTree3dBuilderResult as MiraRa._3D.BeamTree3D.BeamTree2DBuilderResult).SourceTree);
            return ret;
        }

        /// <summary>
        /// Both casts use 'as', so a face that is not an IPATransducerFace3D comes back as null.
        /// </summary>
        public static IPATransducerFace3D GetTXTransducerFace(BeamTree3D bt)
        {
            return (bt.Beam as UTBeam3D).TXTransducerFace as IPATransducerFace3D;
        }

        public CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree3D bt) => GetFrontCenterCoordinateFrame(bt, Probe);

        /// <summary>
        /// The frame depends on which face transmits the beam, so beams from different faces of one
        /// probe get different frames.
        /// </summary>
        public static CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree3D bt, PAProbe Probe)
        {
            IPATransducerFace3D tx = GetTXTransducerFace(bt);
            return Probe.Probe3D.GetFrontCenterCoordinates(tx);
        }

        /// <summary>
        /// Returns the coordinate frame of the center of the wear face, based on coordinate frame where the 'frontBottom' (origin) 
        /// is the origin of the wear face, and where the x axis is the forward direction (towards where the beam goes), and the
        /// Y axis points up along the scan axis.
        /// </summary>
        public CoordinateFrame GetFrontCenterCoordinateFrame(IPATransducerFace3D txFace)
        {
            return Probe.Probe3D.GetFrontCenterCoordinates(txFace);
        }

        /// <summary>
        /// Instance shortcut that supplies this beamset's own probe to the static 2D overload.
        /// </summary>
        public CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree bt) => GetFrontCenterCoordinateFrame(bt, Probe);

        /// <summary>
        /// The frame is built from the probe's 2D front-bottom transform alone. The 2D drawing
        /// plane maps onto 3D as 2D x to 3D X, 2D y to 3D Z, and the probe's SidePosition to 3D Y.
        /// </summary>
        public static CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree bt, PAProbe Probe)
        {
            Matrix2 Transform = Probe.GetFrontBottomTransformMatrix();
            var origin = new esgPoint(0, 0);
            var point2 = new esgPoint(1, 0);
            var point3 = new esgPoint(0, 1);
            // Transforming the origin and the unit x point gives the face position and its forward
            // direction. For example, a transform that only translates by (10, -5) gives center
            // (10, SidePosition, -5) and X axis (1, 0, 0).
            origin.Transform(Transform);
            point2.Transform(Transform);
            point3.Transform(Transform);

            var center = new devDept.Geometry.Point3D(origin.X, Probe.SidePosition, origin.Y);
            // The forward axis lies in the XZ plane (its Y is 0) and is normalized, so scaled
            // transforms still give a unit axis.
            var X = new devDept.Geometry.Vector3D(point2.X - origin.X, 0, point2.Y - origin.Y);
            X.Normalize();

            // The Y axis is world Y multiplied by Flip, so a flipped probe gets a Y axis pointing
            // the other way.
            var ret = new CoordinateFrame(center,
            X, devDept.Geometry.Vector3D.AxisY * Probe.Flip);
            return ret;
        }

        /// <summary>
        /// Crops the 2D tree with this beamset's own BeamCropType and BeamCropValue.
        /// </summary>
        protected void CropBeam(BeamTree tree)
        {
            tree.CropBeam(this, BeamCropType, BeamCropValue);
        }

        protected void CropBeam3D(BeamTree3D bt)
        {
            bt.CropBeam(this, BeamCropType, BeamCropValue);
        }

        /// <summary>
        /// Same crop as CropBeam3D, but it takes the crop type and value from the given config
        /// instead of this beamset.
        /// </summary>
        public void CropBeam3D(BeamTree3D bt, PABeamsetConfig beamset)
        {
            bt.CropBeam(this, beamset.BeamCropType, beamset.BeamCropValue);
        }

        /// <summary>
        /// Crops the 3D tree at FocusLength, measured in the front-center frame of its transmitting
        /// face, using the focus marker mapped from FocusType.
        /// </summary>
        protected void CropBeam3DAtFocusPoint(BeamTree3D bt3d)
        {
            var node = GetPieceIntersectNode(bt3d);
            // Without a node where the beam meets the piece there is nothing to crop against, so
            // the tree is left unchanged.
            if (node == null)
                return;

            FocusPoint3D.CropBeamAtFocusPoint(
                GetFocusMarkerType(this.FocusType),
                this.GetFrontCenterCoordinateFrame(bt3d),
                node,
                FocusLength);
        }

        /// <summary>
        /// Same crop path and FocusLength as CropBeam3DAtFocusPoint, but it passes
        /// FocusMarker.FocusNone instead of the marker for FocusType.
        /// </summary>
        protected void CropBeam3DAtCenterPlane(BeamTree3D bt3d)
        {
            var node = GetPieceIntersectNode(bt3d);
            if (node == null)
                return;

            FocusPoint3D.CropBeamAtFocusPoint(
                FocusMarker.FocusNone,
                this.GetFrontCenterCoordinateFrame(bt3d),
                node,
                FocusLength);
        }

        /// <summary>
        /// Projects the 3D tree into a 2D tree for the XY-plane view, using the subject piece's
        /// config.
        /// </summary>
        protected BeamTree GetBeamTree2D(BeamTree3D bt3d)
        {
            var ret = BeamTreeProperties.GetBeamTree2D(SubjectPiece.GetConfig(), bt3d, BeamTreeViewPoints.XYPlane);
            return ret;
        }

        /// <summary>
        /// In 3D mode each beam gets two boundary trees, BeamSpreadBeam1 and BeamSpreadBeam2; in 2D
        /// mode each beam only gets the scalar BeamSpreadPiece angle.
        /// </summary>
        protected void CalculateBeamSpreadValues()
        {
            if (Is3DMode)
            {
                foreach (PABeam b in Beams)
                {
                    // Edge beams are traced from the beam's first element (StartElement, the right
                    // tree) and its last element (EndElement, the left tree), both at the beam's
                    // refracted angle and without a crop.
                    var RightTree = CalculateBeam(b.StartElement, NumSkips, b.RefractedAngle, Probe.SidePosition, null);
                    var LeftTree = CalculateBeam(b.EndElement, NumSkips, b.RefractedAngle, Probe.SidePosition, null);

                    BeamTree3D bt3dRight = (RightTree.sourceBeamTree3dBuilderResult as MiraRa._3D.BeamTree3D.BeamTree2DBuilderResult)?.SourceTree;
                    BeamTree3D bt3dLeft = (LeftTree.sourceBeamTree3dBuilderResult as MiraRa._3D.BeamTree3D.BeamTree2DBuilderResult)?.SourceTree;

                    // The spread ray starts at element 0 of the transmitting face and points along
                    // the reversed Y axis of that element's frame.
                    var txFace = bt3dRight.Beam.GetTXTransducerFace();
                    CoordinateFrame frame = txFace.Element0CoordinateFrame;

                    // SpreadAngleDegreesForValues supplies the spread per leg, so these values
                    // follow the beamset's piece spread rather than the per-sound-mode spread used
                    // for drawing.
                    var spreadOptions = BeamsetHelpers.SpreadOptions.CreateMatch2D(SpreadAngleDegreesForValues,
                        new MathUtils.ImmutableRay3D(frame.Origin, MathUtils.DevDeptStuff.Reversed(frame.AxisY)),
                        0, 0);

                    BeamsetHelpers.SpreadResultResult mResult = BeamsetHelpers.CalculateBeamSpread(bt3dRight, bt3dLeft, spreadOptions);

                    // A failed spread calculation leaves the beam's previous BeamSpreadBeam1 and
                    // BeamSpreadBeam2 as they were.
                    if (mResult.Success)
                    {
                        BeamTree3D[] bts = mResult.Boundaries.ToArray();
                        b.BeamSpreadBeam1 = bts[0];
                        b.BeamSpreadBeam2 = bts[1];
                    }
                }
            }
            else
            {
                foreach (PABeam b in Beams)
                    b.BeamSpreadAngle = BeamSpreadPiece;
            }
        }

        // Spread per leg for the 3D spread trees: the probe spread on the first leg (in the wedge),
        // the piece spread after the first refraction. The values take the beamset's piece spread,
        // as the 2D values do; the drawing takes it per sound mode, as the 2D drawing does.
        private double SpreadAngleDegreesForValues(MiraRa._3D.RayTracing.RayTraceParameters pm, BeamTree3D originalBeamTree) =>
            pm.Skip == 1 ? BeamSpreadProbe : BeamSpreadPiece;

        /// <summary>
        /// The first leg uses the probe spread. Later legs use the shear spread when the leg's
        /// sound mode is Shear and the compression spread for any other mode, each taken at the
        /// refracted angle computed from the original beam's BeamAngle.
        /// </summary>
        private double SpreadAngleDegreesForRender(MiraRa._3D.RayTracing.RayTraceParameters pm, BeamTree3D originalBeamTree) =>
            pm.Skip == 1 ? BeamSpreadProbe : pm.SoundMode == SoundModes.Shear
                ? BeamSpreadPieceShear(CalculateRefractedAngle(originalBeamTree.Beam.BeamAngle))
                : BeamSpreadPieceCompress(CalculateRefractedAngle(originalBeamTree.Beam.BeamAngle));

        // A spread boundary is drawn as the wide, round-joined, solid line UTBeam gives spread trees,
        // in the boundary colour.
        private static void CompleteSpreadBeam(BeamTree tree, Color boundaryColour)
        {
            // Both LineStyle and LineStyle2 are set so that the two strokes of the tree look the
            // same.
            tree.LineStyle.Width = tree.LineStyle2.Width = 5;
            tree.LineStyle.LineJoin = tree.LineStyle2.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            tree.LineStyle.Color = tree.LineStyle2.Color = boundaryColour;
            tree.LineStyle2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }

        /// <summary>
        /// Draws the spread envelope between the right-most used element at refractedAngleMin and
        /// the left-most used element at refractedAngleMax. It does nothing unless ShowBeamSpread
        /// is on.
        /// </summary>
        protected internal void RenderBeamSpread(esgLayer Layer, double refractedAngleMin, double refractedAngleMax)
        {
            if (ShowBeamSpread)
            {

                // The fill keeps the beam fill colour at 8% of its alpha; for example, A = 255
                // gives (int)20.4 = 20.
                Color shadowBackgroundColor = Color.FromArgb((int)(BeamFillColor.A * 0.08f), BeamFillColor);
                BeamTree RightTree = CalculateBeam(RightMostUsedElement(), NumSkips, refractedAngleMin, Probe.SidePosition, null);
                BeamTree LeftTree = CalculateBeam(LeftMostUsedElement(), NumSkips, refractedAngleMax, Probe.SidePosition, null);

                Color boundaryColour = Controller.Options.BeamSpreadColor;
                // Ghosted beamsets replace both the fill and the boundary colour with faint light
                // gray.
                if (this.Ghosted)
                {
                    shadowBackgroundColor = Color.FromArgb(25, Color.LightGray);
                    boundaryColour = Color.FromArgb(50, Color.LightGray); ;
                }

                // The lambda reads boundaryColour when it is invoked, so boundary trees get the
                // ghost colour whenever the beamset is ghosted.
                Action<BeamTree> completeSpreadBeam = tree => CompleteSpreadBeam(tree, boundaryColour);

                if (Is3DMode)
                {
                    // Inner spread trees share one round-joined pen 5 units wide in the faint fill
                    // colour.
                    int multiplier = 5;
                    Pen p = new Pen(shadowBackgroundColor, multiplier * 1);
                    p.MiterLimit = 0;
                    p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                    // The 3D spread is only drawn once at least one beam has a rendered tree.
                    if (RenderedBeams.Any())
                    {
                        BeamTree3D bt3dRight = (RightTree.sourceBeamTree3dBuilderResult as MiraRa._3D.BeamTree3D.BeamTree2DBuilderResult).SourceTree;
                        BeamTree3D bt3dLeft = (LeftTree.sourceBeamTree3dBuilderResult as MiraRa._3D.BeamTree3D.BeamTree2DBuilderResult).SourceTree;

                        var txFace = bt3dRight.Beam.GetTXTransducerFace();
                        CoordinateFrame frame = txFace.Element0CoordinateFrame;

                        // SpreadAngleDegreesForRender switches the spread by sound mode per leg,
                        // unlike the values computed in CalculateBeamSpreadValues.
                        var spreadOptions = BeamsetHelpers.SpreadOptions.CreateMatch2D(SpreadAngleDegreesForRender,
                            new MathUtils.ImmutableRay3D(frame.Origin, MathUtils.DevDeptStuff.Reversed(frame.AxisY)),
                            40, 500);

                        BeamsetHelpers.SpreadResultResult mResult = BeamsetHelpers.CalculateBeamSpread(bt3dLeft, bt3dRight, spreadOptions);

                        if (mResult.Success)
                        {
                            // Every tree in the result, inner and boundary, is cropped in 3D
                            // before being converted to 2D, so the drawn spread stops where the
                            // beams stop.
                            foreach (var bt in mResult.All)
                                CropBeam3D(bt);


                            // Each 3D tree is flattened to a single-incidence 2D tree in the
                            // origin frame before it is styled and added.
                            BeamTree[] boundaryTrees = mResult.Boundaries.Select(bt => bt.ToSingleIncidenceBeamTree(CoordinateFrame.OriginFrame())).ToArray();
                            foreach (BeamTree bt in boundaryTrees)
                                completeSpreadBeam?.Invoke(bt);

                            BeamTree[] innerTrees = mResult.Inner.Select(bt => bt.ToSingleIncidenceBeamTree(CoordinateFrame.OriginFrame())).ToArray();
                            foreach (BeamTree bt in innerTrees)
                                bt.LineStyle = bt.LineStyle2 = p;

                            // Inner trees are added before boundary trees.
                            Layer.AddRange(innerTrees.Concat(boundaryTrees));
                        }
                    }
                }
                else
                {
                    UTBeam bt = Controller.srvBeam;
                    BeamTree spreadBeam1 = null;
                    BeamTree spreadBeam2 = null;
                    // Every spread angle is multiplied by Flip, so the spread mirrors along with
                    // the probe.
                    double beamSpreadProbeAng = BeamSpreadProbe * Probe.Flip;
                    var beamProbeShearAng = BeamSpreadPieceShear(refractedAngleMin) * Probe.Flip;
                    var beamProbeCompressAng = BeamSpreadPieceCompress(refractedAngleMin) * Probe.Flip;
                    var beamProbeShearAngBelow = BeamSpreadPieceShear(refractedAngleMax) * Probe.Flip;
                    var beamProbeCompressAngBelow = BeamSpreadPieceCompress(refractedAngleMax) * Probe.Flip;
                    // NaN in any of the five angles makes the product NaN, and the method then
                    // returns without drawing any spread.
                    if (double.IsNaN(beamSpreadProbeAng * beamProbeCompressAng * beamProbeShearAng* beamProbeCompressAngBelow* beamProbeShearAngBelow))
                        return;
                    double transTangentHack = GetTransducerTangentAngleHack();
                    // spreadBeam1 offsets the right tree on the refractedAngleMin side with
                    // negated angles. RightTree is passed by ref, so BeamSpreadOffset can replace
                    // it.
                    spreadBeam1 = bt.BeamSpreadOffset(transTangentHack, ref RightTree, -beamSpreadProbeAng,
                        -beamProbeShearAng, -beamProbeCompressAng, BeamCropType, BeamCropValue);
                    spreadBeam1.MaxAmplitude = 0.5F;
                    // spreadBeam2 offsets the left tree on the refractedAngleMax side with
                    // positive angles.
                    spreadBeam2 = bt.BeamSpreadOffset(transTangentHack, ref LeftTree, beamSpreadProbeAng,
                        beamProbeShearAngBelow, beamProbeCompressAngBelow, BeamCropType, BeamCropValue);
                    CropBeam(spreadBeam1);
                    CropBeam(spreadBeam2);
                    spreadBeam2.MaxAmplitude = 0.5F;
                    // Both spread beams are extruded at the probe's SidePosition so they sit in
                    // the same plane as the probe.
                    spreadBeam1.ExtrudeZ = Probe.SidePosition;
                    spreadBeam2.ExtrudeZ = Probe.SidePosition;
                    completeSpreadBeam?.Invoke(spreadBeam1);
                    completeSpreadBeam?.Invoke(spreadBeam2);

                    Layer.Add(spreadBeam1);
                    Layer.Add(spreadBeam2);

                    // FillBeamBoundary shades the region between the two spread beams with the
                    // faint fill colour.
                    bt.FillBeamBoundary(transTangentHack, this, Layer, spreadBeam1, spreadBeam2, shadowBackgroundColor,
                        Probe.SidePosition, (BeamCropTypes)BeamCropType, BeamCropValue); // uses spread beams on extruded Z axis, must do this after extrusion
                }
            }
        }

        /// <summary>
        /// These inch values divide millimetres by 25.4; for example, a GateStart of 50.8 gives
        /// 2.0.
        /// </summary>
        public float GateStartIN => GateStart / 25.4F;
        public float GateLengthIN => GateLength / 25.4F;
        public float FocusLengthIN => FocusLength / 25.4F;
        public float UsedApertureIN => UsedAperture / 25.4F;
        public float VirtualDiameterIN => VirtualDiameter / 25.4F;

        /// <summary>
        /// Returns 8 whenever any beam crop type is set, otherwise NumSkips.
        /// </summary>
        public int EffectiveSkips
        {
            get
            {
                Int32 i = NumSkips;
                if (BeamCropType != BeamCropTypes.None)
                    i = 8; // 8 = Crop Beam Option
                else
                    i = NumSkips;
                return i;
            }
        }

        /// <summary>
        /// Marks the elements the given beam transmits on. StartElement is 1-based, so StartElement
        /// 5 with 4 aperture elements sets indices 4 to 7. First throws when no beam has that
        /// BeamIndex.
        /// </summary>
        public bool[] TXElementUsageForBeam(int beamIndex)
        {
            bool[] ret = new bool[Probe.Transducer.TotalElements];
            PABeam beam = Beams.First(b => b.BeamIndex == beamIndex);
            // StartElement - 1 + ApertureElements must not exceed TotalElements, or the array
            // write goes out of range.
            for (int i = 0; i < beam.ApertureElements; i++)
                ret[(beam.StartElement - 1) + i] = true;
            return ret;
        }

        public bool[] RXElementUsageForBeam(int beamIndex)
        {
            bool[] ret = new bool[Probe.Transducer.TotalElements];
            PABeam beam = Beams.First(b => b.BeamIndex == beamIndex);
            // A CatchElementStart of 0 means the beam does not receive, and the result stays all
            // false.
            if (beam.CatchElementStart > 0)
            {

                for (int i = 0; i < beam.CatchApertureElements; i++)
                    ret[(beam.CatchElementStart - 1) + i] = true;
            }
            return ret;
        }

        /// <summary>
        /// The base beamset reports no element usage; the empty arrays are what
        /// ElementUsageRenderer receives unless a subclass overrides them.
        /// </summary>
        public virtual bool[] TxElementUsage => new bool[0];
        public virtual bool[] RxElementUsage => new bool[0];

        /// <summary>
        /// Spans from the first element's edge to the last element's far edge. For example, 16
        /// elements at 0.6 pitch and 0.5 width give 15 × 0.6 + 0.5 = 9.5.
        /// </summary>
        public float UsedAperture => (ApertureElements - 1) * Probe.Transducer.ElementPitch + Probe.Transducer.ElementWidth;

        /// <summary>
        /// With UsedAperture 9.5, ElementWidth 0.5 and ElementPassiveWidth 10, this gives (9.5 +
        /// 0.5) × 10 × 0.25 = 25.
        /// </summary>
        public float VirtualDiameter => (UsedAperture + Probe.Transducer.ElementWidth) * Probe.Transducer.ElementPassiveWidth * 0.25F;
        public float ApertureArea => UsedAperture * Probe.Transducer.ElementPassiveWidth;

        /// <summary>
        /// Each read renders a 400×60 bitmap, saves it under a new GUID-named PNG in the temp path
        /// and returns an HTML img tag pointing at it.
        /// </summary>
        public string ElementUsageImage
        {
            get
            {
                var ret = "";
                try
                {
                    var bmp = RenderElementUsage(400, 60, 1);
                    var url = Controller.TempPath() + "ElementUsage" + System.Guid.NewGuid().ToString() + ".png";
                    bmp.Save(url);
                    ret = "<img src='" + url + "' />";
                }
                catch { }
                // Any failure while rendering or saving is swallowed, and the caller then gets an
                // empty string.
                return ret;
            }
        }

        public virtual Bitmap RenderElementUsage(int Width = 400, int Height = 60, int Scale = 1)
        {
            Bitmap ret = ElementUsageRenderer.RenderUsage(Width, Height, Scale, TxElementUsage, RxElementUsage);
            return ret;
        }

        /// <summary>
        /// Passes the used aperture, the passive width, the frequency, the probe and piece
        /// velocities and the distance before the piece (narrowed to float) to
        /// UTBeam.NearFieldLength.
        /// </summary>
        public double NearFieldCorrected(double BeamDistanceBeforePiece, double RefractedAngle, double AlphaAngle)
        {
            return UTBeam.NearFieldLength(UsedAperture, Probe.Transducer.ElementPassiveWidth, Probe.Transducer.Frequency, Probe.Velocity, PieceVelocity, (float)BeamDistanceBeforePiece, RefractedAngle, AlphaAngle);
        }

        /// <summary>
        /// Receiving needs both catch bounds to be nonzero. CatchElements counts inclusively, so
        /// catch elements 10 to 25 give 16.
        /// </summary>
        public bool Receiving => CatchElementStart != 0 && CatchElementEnd != 0;
        public int CatchElements => (CatchElementEnd - CatchElementStart) + 1;

        public string CatchElementsLabel
        {
            get
            {
                // A single space, not an empty string, is returned when the beamset does not
                // receive.
                if (!Receiving)
                    return " ";
                else
                    return ((CatchElementEnd - CatchElementStart) + 1).ToString();
            }
        }

        public string CatchAngleLabel
        {
            get
            {
                if (!Receiving)
                    return " ";
                else
                    return CatchAngle.ToString("0.00") + "°";
            }
        }

        public Usages Usage
        {
            get
            {
                return _usage;
            }
            set
            {
                _usage = value;
            }
        }

        /// <summary>
        /// The getter and setter form a round trip: WallThickness maps to "Wall Thickness", None
        /// maps to the empty string, and every other value uses its enum name. Any string the
        /// setter does not recognise stores None.
        /// </summary>
        public string UsageLabel
        {
            get
            {
                if (_usage == Usages.None)
                    return "";
                else if (_usage == Usages.WallThickness)
                    return "Wall Thickness";
                else
                    return _usage.ToString();
            }
            set
            {
                switch (value)
                {
                    case "Fusion":
                        _usage = Usages.Fusion;
                        break;
                    case "Volumetric":
                        _usage = Usages.Volumetric;
                        break;
                    case "Coupling":
                        _usage = Usages.Coupling;
                        break;
                    case "TOFD":
                        _usage = Usages.TOFD;
                        break;
                    case "Wall Thickness":
                        _usage = Usages.WallThickness;
                        break;
                    default:
                        _usage = Usages.None;
                        break;
                }
            }
        }

        /// <summary>
        /// Same round trip as UsageLabel: LongSeam maps to "Long Seam" and None to the empty
        /// string. Any string the setter does not recognise stores None.
        /// </summary>
        public string CategoryLabel
        {
            get
            {
                if (_category == Categories.None)
                    return "";
                else if (_category == Categories.LongSeam)
                    return "Long Seam";
                else
                    return _category.ToString();
            }
            set
            {
                switch (value)
                {
                    case "Normal":
                        _category = Categories.Normal;
                        break;
                    case "Long Seam":
                        _category = Categories.LongSeam;
                        break;
                    case "Other":
                        _category = Categories.Other;
                        break;
                    default:
                        _category = Categories.None;
                        break;
                }
            }
        }

        public string Reflector
        {
            get
            {
                return _reflector;
            }
            set
            {
                _reflector = value;
            }
        }

        public double Gain
        {
            get
            {
                return _gain;
            }
            set
            {
                _gain = value;
            }
        }
        public double GlobalGain
        {
            get
            {
                return _globalGain;
            }
            set
            {
                _globalGain = value;
            }
        }

        public double GateThreshold
        {
            get
            {
                return _gateThreshold;
            }
            set
            {
                _gateThreshold = value;
            }
        }

        public double RotaryPosition
        {
            get
            {
                return _rotaryPosition;
            }
            set
            {
                _rotaryPosition = value;
            }

        }

        public double ReflectorSize
        {
            get
            {
                return _reflectorSize;
            }
            set
            {
                _reflectorSize = value;
            }
        }

        public double SizingCorrectionFactor
        {
            get
            {
                return _sizingCorrectionFactor;
            }
            set
            {
                _sizingCorrectionFactor = value;
            }
        }

        //dependent props
        public virtual int LastElementUsed
        {
            // The base beamset reports 0; derived beamsets override this.
            get { return 0; }
        }

        public virtual int NumBeams
        {
            get
            {
                return _intNumBeams;
            }
            set
            {
                _intNumBeams = value;
            }
        }

        /// <summary>
        /// Lazily filters on each enumeration, so it reflects the beams' current
        /// LastRenderedBeamTree. After PrepareBeamsArray recreates the beams, it stays empty until
        /// those beams are rendered again.
        /// </summary>
        public IEnumerable<PABeam> RenderedBeams => _beams.Where(b => b.LastRenderedBeamTree != null);
        public List<PABeam> Beams
        {
            get { return _beams; }
        }

        /// <summary>
        /// HighlightedBeamNumber is 1-based, so beam number N is the list entry with BeamIndex N-1;
        /// a value of 0 or one beyond the count throws.
        /// </summary>
        public PABeam HilightedBeam => _beams[HighlightedBeamNumber - 1];

        public string FilterType
        {
            get
            {
                return _filterType;
            }
            set
            {
                _filterType = value;
            }
        }

        public double FilterLow
        {
            get
            {
                return _filterLow;
            }
            set
            {
                _filterLow = value;
            }
        }

        public double FilterHigh
        {
            get
            {
                return _filterHigh;
            }
            set
            {
                _filterHigh = value;
            }

        }

        public List<Presentations> Presentations
        {
            get
            {
                return _presentations;
            }
            set
            {
                _presentations = value;
            }
        }

        public string PresentationsLabel
        {
            get
            {
                // Entries are joined with ", ", the same separator the setter splits on, so the
                // label round-trips.
                if (_presentations.Count > 0)
                    return string.Join<Presentations>(", ", _presentations);
                else
                    return "";
            }
            set
            {
                var newPres = new List<Presentations>();
                // The split is on the exact ", " sequence, so a value separated by a bare comma
                // stays one token, fails to parse and is dropped.
                var strv = value.Split(new[] { ", " }, StringSplitOptions.None);
                foreach (string s in strv)
                {

                    // Parsing ignores case, and tokens that do not parse are skipped.
                    if (Enum.TryParse<Presentations>(s, true, out Presentations p))
                        newPres.Add(p);
                }

                // Distinct keeps the first occurrence of each presentation, in input order.
                _presentations = newPres.Distinct().ToList();
            }
        }

        /// <summary>
        /// Returns an empty result when the beamset is hidden (unless the controller ignores
        /// visibility) or has no beams. Otherwise it rebuilds the beams and renders them through
        /// RenderToLayer2.
        /// </summary>
        public virtual BeamsetRenderResult RenderToLayer()
        {
            try
            {
                // PABeamsetZonal instances throw ApplicationException here; the finally block
                // still runs.
                if (this is PABeamsetZonal)
                    throw new ApplicationException();
                if (!(DisplayOnDrawing || Controller.IgnoreRenderVisibility) || NumBeams == 0)
                    return BeamsetRenderResult.Empty;

                esgLayer localLayer = new esgLayer("");

                // The finder settings and beam correction are read first, and any graphics this
                // produces land in localLayer, which later becomes locked graphics of the result.
                GetDefaultFinderSettingsAndBeamCorrection(localLayer, out var finderSettings, out var correction);

                PrepareBeamsArray();
                RenderIDCounter++; // keep this here
                // The high-temperature path only applies to 2D rendering. It renders twice, first
                // with the to-transducer correction and a third argument of 50, then with the
                // from-transducer correction and 255.
                if (Controller.MODULE_HighTemp && Probe.RenderHighTemp && !this.Is3DMode)
                {
                    var toTransducerResult = RenderToLayer2(finderSettings.ToTransducerBeamCorrection, finderSettings, 50);

                    // The counter is bumped again so the second pass gets a different render ID
                    // from the first.
                    this.RenderIDCounter++;

                    BeamsetRenderResult renderResult = RenderToLayer2(finderSettings.FromTransducerBeamCorrection, finderSettings, 255);

                    // Both the locked and editable graphics of the first pass, plus localLayer,
                    // become locked graphics; only the second pass keeps editable graphics.
                    return renderResult.WithLockedGraphics(
                        toTransducerResult.LockedGraphics.Concat(toTransducerResult.EditableGraphics.Keys)
                        .Concat(localLayer));
                }
                else
                {
                    var result = RenderToLayer2(correction, finderSettings);
                    return result.WithLockedGraphics(localLayer);
                }
            }
            finally
            {
                // UpdateParameterBounds runs on every exit: the early return, a normal render, or
                // an exception.
                UpdateParameterBounds();
            }
        }

        // Plots beams based on setting changes such as Start element, End element, or Skips
        public virtual void PrepareBeamsArray()
        {
            // Create the Beams array
            _beams.Clear();
            // Every call discards the previous PABeam objects and their rendered trees. It creates
            // NumBeams new beams with 0-based BeamIndex values, which is the index that
            // TXElementUsageForBeam and RXElementUsageForBeam look up.
            _beams.AddRange(Enumerable.Range(0, NumBeams).Select(i => new PABeam(this) { BeamIndex = i }));

            // Create the color array
            _colorArray = Controller.Options.GetColorArray();
        }

        public void RenderToLayerTopView(esgLayer Layer)
        {
            if (!DisplayOnDrawing)
                return;

            // RenderToLayer has to run first because the loop below reads the trees it left on
            // each beam.
            var rr = RenderToLayer();
            // have to do this since sometimes we don't end up drawing a beam
            foreach (var beamObj in RenderedBeams)
            {
                // Beams with a 3D tree are drawn from its nodes; beams without one fall back to
                // their 2D tree.
                BeamTree3D bt3d = beamObj.Beam3D?.LastRenderedBeamTree3D;
                if (bt3d != null)
                {
                    //draw lines for top view
                    foreach (var node in bt3d.AllNodesButRoot)
                    {
                        // Each non-root node contributes the segment from where its incoming ray
                        // starts to where it arrives, projected onto XY, and coloured by the 2D
                        // tree's colour for that node's path.
                        var line = new esgLine(
                            node.Incoming.StartRay.Point.ToEsgPointXY(),
                            node.Incoming.Point.ToEsgPointXY());
                        line.Color = beamObj.LastRenderedBeamTree.GetNodeDrawColor(node.GetBeamPathDescriptor());
                        Layer.Add(line);
                    }

                    // Catch (receive) paths are drawn in DLADMABeamColor instead of the per-node
                    // colour.
                    var catchBT = beamObj.Beam3D.LastRenderedCatchBeamTree3D;
                    if (catchBT != null)
                    {
                        foreach (var node in catchBT.AllNodesButRoot)
                        {
                            var line = new esgLine(
                                node.Incoming.StartRay.Point.ToEsgPointXY(),
                                node.Incoming.Point.ToEsgPointXY());
                            line.Color = DLADMABeamColor;
                            Layer.Add(line);
                        }
                    }
                }
                else
                {
                    // In the 2D fallback every segment is drawn along X at a fixed Z equal to the
                    // probe's SidePosition, so the top view shows only the beam's X extent on the
                    // probe's side line.
                    float Z = this.Probe.SidePosition;
                    foreach (var node in beamObj.LastRenderedBeamTree.AllNodesAndDescriptors())
                    {
                        var line = new esgLine(node.Item1.StartPoint.X, Z, node.Item1.Point.X, Z);
                        line.Color = beamObj.LastRenderedBeamTree.GetNodeDrawColor(node.Item2);
                        Layer.Add(line);
                    }
                }
            }
        }
    }
}
