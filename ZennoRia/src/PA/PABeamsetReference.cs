/*
 * Models a phased-array beamset that fires one beam from a single transducer element at a set
 * refracted angle, and draws that beam with optional measurement overlays. The two-argument
 * constructor and PrepareBeamsArray keep a one-entry beam list built from StartElement.
 * RenderToLayer2 traces that beam, adds the beam tree to a layer, then appends whichever
 * dimensions the Show flags enable. Derived values such as surface distance, V-path distance and
 * weld reference angle each re-run CalculateBeam from the current StartElement, RefractedAngle and
 * probe side, so they follow those settings on every read. In 3D mode several dimensions keep
 * their 2D drawing but replace the shown value with one read from the beam tree's properties, and
 * the refracted angle and several display flags are stored as XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiraRa;
using MathUtils;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;
using ZennoRia.Controls;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using System.Windows.Forms;
using ZennoRia.Modules.FocalLaw;

using SYTAREX.UI;
using SYTAREX.UI.Services;
 

namespace ZennoRia.PA
{
    /// <summary>
    /// Keeps its single beam in the inherited _beams list and treats StartElement as a one-based
    /// element number throughout.
    /// </summary>
    public class PABeamsetReference : PABeamset
    {
        #region Constructor

        public PABeamsetReference() : base()
        {

        }

        /// <summary>
        /// Sets up a one-element aperture with a single beam at index 0, so code that reads
        /// _beams.First() finds a beam before PrepareBeamsArray has run.
        /// </summary>
        public PABeamsetReference(SubjectPiece theSubjectPiece, PAProbe theProbe) : base(theSubjectPiece, theProbe)
        {
            ApertureElements = 1;
            NumBeams = 1;
            BeamLineColor = Color.Purple;
            _beams = new List<PABeam>();
            PABeam newBeam = new PABeam(this) { BeamIndex = 0 };
            _beams.Clear();
            _beams.Add(newBeam);

        }


        #endregion

        


        public override bool Supports3DMode
        {
            get
            {
                return false;
            }
        }

        #region Graphics.

        public override Bitmap Glyph
        {
            get
            {
                return Properties.Resources.beamReference;

            }
        }

        #endregion


        public override bool IsValid()
        {
            // Because LastElementUsed is just StartElement, this holds when the firing element
            // lies within the transducer: for a 16-element transducer, StartElement 16 is valid
            // and 17 is not.
            return LastElementUsed <= Probe.Transducer.TotalElements;
        }


        public override void FitToTransducer()
        {
            int max = Probe.Transducer.TotalElements;

            //Now, ensure that the first element is as rightward as possible while keeping the 
            //required aperture elements in the real transducer
            if (LastElementUsed > max)
            {
                // Only when the element lies past the transducer's last element is StartElement
                // walked down one step at a time until it fits, never below 1; with 16 elements
                // and StartElement 20 the loop stops at 16.
                while (StartElement > 1)
                {
                    StartElement -= 1;
                    if (LastElementUsed <= max)
                    {
                        break;
                    }
                }
            }
        }

        public override string AutoLabel()
        {
            // Produces text such as "Reference 60° " followed by the mode label, using the
            // RefractedAngle field unchanged.
            return string.Format("Reference {0}° {1}", RefractedAngle, ModeLabel);
        }


        public double AlphaAngle
        {
            get
            {
                // Applies Snell's law backwards to get the probe-side angle from the refracted
                // angle: asin(probe velocity × sin(refracted) / piece velocity), in degrees. With
                // probe velocity 2000, piece velocity 4000 and 60°, the ratio is 0.433 and the
                // result about 25.7°; a ratio above 1 makes Math.Asin return NaN.
                return MathUtils.Angles.Degrees(Math.Asin(Probe.Velocity * Math.Sin(MathUtils.Angles.Radians(RefractedAngle)) / PieceVelocity));
            }
        }


        public override int LastElementUsed
        {
            get
            {
                // A single-element aperture starts and ends on the same element, so the last
                // element used is StartElement truncated to an integer.
                return (int)StartElement;
            }
        }

        public double BeamSweep
        {
            get
            {
                // Difference between the Snell angle and the transducer's own tilt; AlphaAngle
                // 25.7° with TransducerAngle 20° gives a sweep of 5.7°.
                return AlphaAngle - Probe.TransducerAngle;
            }
        }


        public double SurfaceDistance
        {
            get
            {
                // Traces with a fixed skip count of 2, independent of NumSkips;
                // CalcSurfaceDistance then returns 0 unless the resulting path has at least four
                // points.
                var bt = CalculateBeam(StartElement, 2, RefractedAngle, Probe.SidePosition, null, null);
                return CalcSurfaceDistance(bt);
            }
        }

        public double VPathDistance
        {
            get
            {
                // Traces with the beamset's own NumSkips; CalcVPathDistance returns the beam tree
                // value in 3D mode, otherwise the sum of the two legs after the first segment.
                var bt = CalculateBeam(StartElement, NumSkips, RefractedAngle, Probe.SidePosition, null, null);
                var FirstBeam = bt.GetBeamPath(VelocityMode);
                return CalcVPathDistance(FirstBeam, bt);
            }
        }

        /// <summary>
        /// Only calc for root or cap beams.
        /// </summary>
        public double WeldRefAngle
        {
            get
            {
                // Recomputes the beam on every read, so the result follows the current
                // StartElement, RefractedAngle, NumSkips and probe side.
                var bt = CalculateBeam(StartElement, NumSkips, RefractedAngle, Probe.SidePosition, null, null);

                // build a temporary scene for those elements
                var geomet = Controller.Document.SubjectPiece.WeldGeometry as esgCompositPolyline;
                var scene = geomet.CompositeSegments;
                foreach( var element in  scene)
                {
                    element.Reflective = true;
                }
                var tempretScene = MiraRa._3D.RayTracing.RayTraceScene2D.From(scene);
                var lines = bt.Lines();
                // A beam tree with no lines gives 0, the same value returned when no line meets
                // the weld geometry.
                if(lines == null)
                {
                    return 0;
                }
                foreach(var beamLine in lines)
                {
                    if(esgRayTrace.LocateClosestIntersectGeometry(Probe.SidePosition, "", tempretScene, beamLine, out var graphIntersect, out var pointIntersect, out var lineIntersect, out var interiorIntersect, out var closetGraph) )
                    {
                        // The first line in beam order that hits the weld decides the result: its
                        // angle relative to the hit segment minus 90, so 125° gives 35° and 55°
                        // gives -35°. Unlike the value drawn by RenderWeldRefAngle, the sign is
                        // kept here.
                        return beamLine.RelativeAngle(lineIntersect) - 90.0;
                    }
                }
                return 0;
            }   
        }


        public string WeldRefPart
        {
            get
            {
                // A mirrored wedge selects the right side; then an even NumSkips gives the cap
                // label and an odd one the root label, so NumSkips 1 unmirrored gives Left Root
                // and NumSkips 2 mirrored gives Right Cap.
                bool IsRightWeld = Probe.WedgeMirrored;
                if(IsRightWeld)
                {
                    if(NumSkips%2 == 0)
                    {
                        return StaticLocalization.GetLocalizedString("$1131 Right Cap");
                    }
                    else
                    {
                        return StaticLocalization.GetLocalizedString("$1132 Right Root");
                    }
                }
                else
                {
                    if(NumSkips % 2 == 0)
                    {
                        return StaticLocalization.GetLocalizedString("$1129 Left Cap");
                    }
                    else
                    {
                        return StaticLocalization.GetLocalizedString("$1130 Left Root");
                    }
                }
            }
        }



        public double SurfaceDistanceIN
        {
            get
            {
                // Divides by 25.4, the millimetres per inch, so a surface distance of 101.6 reads
                // as about 4.0.
                return SurfaceDistance / 25.4F;
            }
        }

        public double VPathDistanceIN
        {
            get
            {
                return VPathDistance / 25.4F;
            }
        }



        #region Overridables

        internal override IBeamForm NewBeamsetPropertiesForm()
        {
            // Returns a new properties form on every call.
            return new frmBSReference();
        }




        public override bool[] TxElementUsage
        {
            get
            {
                var ret = new bool[Probe.Transducer.TotalElements];
                // StartElement must lie between 1 and TotalElements for this index to fit; element
                // 1 maps to index 0, and only that one entry is set true.
                ret[(int)StartElement - 1] = true;
                return ret;
            }
        }

        public override Bitmap RenderElementUsage(int Width = 400, int Height = 60, int Scale = 1)
        {
            // Delegates drawing to ElementUsageRenderer, passing the transducer's element count
            // and StartElement as the only element data.
            return ElementUsageRenderer.RenderUsage(Width, Height, Scale, Probe.Transducer.TotalElements, StartElement);
        }

        /// <summary>
        /// Display switches read by RenderToLayer2; each one that is true adds its dimension to the
        /// beam's layer.
        /// </summary>
        public bool ShowBeamExitWedgeDim;
        public bool ShowBeamExitWeldDim;
        public bool ShowSurfaceDistance;
        public bool ShowVPathDistance;


        /// <summary>
        /// Refracted angle in degrees, converted with Radians before use, defaulting to 60 for new
        /// instances; ParseXMLNode falls back to 0 when the attribute is absent.
        /// </summary>
        public double RefractedAngle = 60.0;
        /// <summary>
        /// ShowSnells adds a Snell's law chart drawn by the beam tree, and ShowTOF is copied onto
        /// the beam tree's ShowTOFLabel before it is added.
        /// </summary>
        public bool ShowSnells = false;
        public bool ShowTOF = false;

        #endregion

        #region FocalLaw

        /// <summary>
        /// Force prepare beams
        /// </summary>
        public override void PrepareBeamsArray()
        {
            // The beam copies StartElement, ApertureElements and RefractedAngle at this moment, so
            // later changes to those settings reach the stored beam only when this runs again;
            // ElementCenter and StartElement coincide because the aperture is one element.
            _beams.Clear();
            //Now, generate the beams
            PABeam beam = new PABeam(this);
            beam.ElementCenter = StartElement;
            beam.StartElement = (int)StartElement;
            beam.ApertureElements = ApertureElements;
            beam.RefractedAngle = RefractedAngle;
            _beams.Add(beam);
        }

        #endregion
        #region Layer.

        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, FocalLawFinderSettings finderSettings, int Alpha = 255)
        {

            // layer1 gathers everything returned; layer2 holds the element graphics, which reach
            // the result only after PrepareTransformableGraphics converts them.
            esgLayer layer1 = new esgLayer("");
            esgLayer layer2 = new esgLayer("");

            srvBeamAndsrvRayTraceHack(correction);
 
            // First throws when the list is empty; the two-argument constructor and
            // PrepareBeamsArray each leave one beam in place.
            PABeam beam = this._beams.First();

            var rt = DefaultRayTrace();
            // The drawn beam is traced with EffectiveSkips, whereas the computed properties call
            // CalculateBeam with NumSkips or a fixed 2.
            GenerateBeamOptions options = new GenerateBeamOptions(this, beam, rt, EffectiveSkips, Probe.SidePosition, correction, BeamLineColor);
            GenerateBeamResult generateResult = GenerateBeam(options);

            // Without any beam result the still-empty layer is returned, so none of the overlays
            // or element graphics are drawn.
            if (!generateResult.HasAnyResult)
            {
                return BeamsetRenderResult.From(layer1);
            }
            else
            {
                BeamTree bt = generateResult.BeamTree2D;
                bt.ShowTOFLabel = ShowTOF;
                layer1.Add(bt);

                CatchBeams(layer1, new GenerateBeamResult[] { generateResult }, Ghosted);


                // Every overlay below measures from this one polyline, taken in the current
                // velocity mode, together with the beam tree.
                esgPolyline beam1 = bt.GetBeamPath(VelocityMode);

                if (ShowSurfaceDistance)
                {
                    AddDimSurfaceDistance(layer1, beam1,bt);
                }

                if (ShowVPathDistance)
                {
                    AddDimVPathDistance(layer1, beam1,bt);
                }
                if (ShowWeldRefAngle)
                {
                    RenderWeldRefAngle(layer1, beam1, bt);
                }

                if (ShowBeamExitWedgeDim)
                {
                    AddDimBeamExitWedge(layer1, beam1,bt);
                }

                if (ShowBeamExitWeldDim)
                {
                    AddDimBeamExitWeld(layer1, beam1,bt);
                }

                if (ShowSnells)
                {
                    bt.AddSnellsChartToLayer(layer1, VelocityMode, Controller.Options.DimensionLineColor, Controller.Options.DimensionTextColor);
                }

                // Element graphics go into the separate layer2, then are converted and appended to
                // layer1 as the last step.
                RenderElementsForMultiBeamBeamset(layer1, layer2);

                layer1.AddRange(PrepareTransformableGraphics(layer2));

                return BeamsetRenderResult.From(layer1);
            }
        }


        // render
        private void RenderWeldRefAngle(esgLayer layer, esgPolyline refLine, BeamTree beamTree)
        {


            // render text, 
            var textPos = refLine.LastSegment().PercentAlongLine(0.7F);
            // and weld ref angle.
            var bt = refLine;


            // build a temporary scene for those elements
            var geomet = Controller.Document.SubjectPiece.WeldGeometry as esgCompositPolyline;
            // Builds the same reflective weld scene as the WeldRefAngle property, but intersects
            // the already traced polyline passed in rather than a fresh CalculateBeam result.
            var scene = geomet.CompositeSegments;
            foreach (var element in scene)
            {
                element.Reflective = true;
            }
            var tempretScene = MiraRa._3D.RayTracing.RayTraceScene2D.From(scene);


            foreach (var beamLine in bt.Lines() )
            {
                // Only the first segment that meets the weld is labelled: the text shows the
                // absolute difference from 90° to one decimal, so a relative angle of 55° or 125°
                // both read 35.0°, placed at the hit point.
                if (esgRayTrace.LocateClosestIntersectGeometry(Probe.SidePosition, "", tempretScene, beamLine, out var graphIntersect, out var pointIntersect, out var lineIntersect, out var interiorIntersect, out var closetGraph))
                {
                    // draw the angle between their intersections.

                    esgText text = new esgText(Controller.Options.DimensionTextColor, pointIntersect.X, pointIntersect.Y, Math.Abs(beamLine.RelativeAngle(lineIntersect) - 90.0).ToString("0.0°"), TextAlignmentEnum.BottomRight);
                    text.Scale = 0.8F;
                    // A horizontal dimension then runs at the height of the polyline's second
                    // point, from that point's X to the hit point's X, and the loop stops.
                    layer.Add(text);

                    // render arrow
                    Common.AddStandardDimension(layer, bt.Points[1].X, bt.Points[1].Y, pointIntersect.X, bt.Points[1].Y,5, "");
 
                    break;
                }
            }   
        }


        protected void AddDimSurfaceDistance(esgLayer Layer, esgPolyline FirstBeam, BeamTree beamTree)
        {

            // With fewer than three points there is no point after index 1 to measure to.
            if (FirstBeam.Points.Count < 3)
                return; //We have no second leg to work with

            // Measures to point 3 when the path has one, else to point 2; a four-point path thus
            // spans point 1 to point 3, the same pair CalcSurfaceDistance uses.
            int indexV = 3;
            if (FirstBeam.Points.Count < 4)
            {
                indexV = 2;
            }

            //We have aV-path in this beam...and thus can get a surface distance

            if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinOD)
            {
                //We have an ax-crw...dimension to the right side
                esgArcDimension dim = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, SubjectPiece.IDODCenter, FirstBeam.Points[1], FirstBeam.Points[indexV]);
                // Axial pieces pinned on the OD get an arc around the ID/OD centre from point 1 to
                // the chosen point; a mirrored probe turns it clockwise, the handle sits at -6,
                // and the PinID branch below differs only in using +6 and top-right text.
                if (Probe.Mirrored)
                {
                    dim.Direction = ArcDirections.Clockwise;
                }
                dim.HandleHeight = -6;
                dim.Alignment = TextAlignmentEnum.MiddleRight;
                Layer.Add(dim);
            }

            else if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinID)
            {
                //We have an ax-crw...dimension to the right side
                esgArcDimension dim = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, SubjectPiece.IDODCenter, FirstBeam.Points[1], FirstBeam.Points[indexV]);

                if (Probe.Mirrored)
                {
                    dim.Direction = ArcDirections.Clockwise;
                }
                dim.HandleHeight = 6;
                dim.Alignment = TextAlignmentEnum.TopRight;
                Layer.Add(dim);
            }

            else
            {
                //3D : Overwrite the computation in 2D, since aout in 3D, use the surfacedistance directly in the beamprops.


                //We have an ax-hw dimension top side
                esgDimension dim = new esgDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, FirstBeam.Points[1], new esgPoint(FirstBeam.Points[indexV].X, 0), 0, 0.8F);
                // On other pieces the dimension runs from point 1 to the chosen point's X on the
                // line Y = 0, with text and bar scaled down.
                dim.TextScale = 0.8F;
                dim.BarHeight = 3;

                if (Is3DMode)
                {
                    // In 3D mode the drawn geometry stays 2D, but the displayed length is replaced
                    // by the beam tree's surface distance.
                    dim.OverrideLength = (float) beamTree.BeamTreeProperties.GetSurfaceDistance();
                }
                
                if (! Probe.Mirrored)
                {

                    // An unmirrored probe has the dimension turned 180° about its centre, flipping
                    // the side it is drawn on.
                    dim.Rotate(dim.Center, 180.0, ArcDirections.CounterClockwise);
                }

                Layer.Add(dim);
            }

        }


        protected void AddDimVPathDistance(esgLayer Layer, esgPolyline FirstBeam, BeamTree beamTree)
        {
            // Needs four points: points 1 and 3 bound the V and point 2 lies between them along
            // the path.
            if (FirstBeam.Points.Count < 4)
                return; //We don't have a Vpath to work with

            esgPoint pt1 = FirstBeam.Points[1];
            esgPoint pt2 = FirstBeam.Points[2];
            esgPoint pt3 = FirstBeam.Points[3];


            // offSet sets how far the tick lines extend, offSetText where the poly dimension runs
            // and offSetTextV where the label sits; their signs are set per case below.
            int offSet = 7;
            int offSetText = 5;
            int offSetTextV = offSetText;


            if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && (Probe.PinMode == ProbePinModes.PinOD ||
            Probe.PinMode == ProbePinModes.PinID))
            {




                // For PinOD the signs flip so ticks end inside point 1's radius, at ctd − 7, and
                // the label sits 5 toward negative Y from point 2; for PinID the ticks reach ctd +
                // 7 and the label is 9 toward positive Y.
                if (Probe.PinMode == ProbePinModes.PinOD)
                {
                    offSet = -offSet;
                    offSetText = -offSetText;
                    offSetTextV = -offSetTextV;
                }
                else if (Probe.PinMode == ProbePinModes.PinID)
                {
                    offSetTextV = offSetText + 4;
                }
                esgPoint @in = Controller.Document.SubjectPiece.IDODCenter;
                // ctd is point 1's distance from the centre and is reused for point 3, so both
                // ticks and both ends of the poly dimension sit at the same radius.
                double ctd = @in.Distance(pt1);

                esgLine dim1 = new esgLine(Controller.Options.DimensionLineColor, 1, pt1, @in.Project(ctd + offSet, @in.Angle(pt1)));
                esgLine dim2 = new esgLine(Controller.Options.DimensionLineColor, 1, pt3, @in.Project(ctd + offSet, @in.Angle(pt3)));
                Layer.Add(dim1);
                Layer.Add(dim2);


                esgPoint pt1a = @in.Project(ctd + offSetText, @in.Angle(pt1));
                esgPoint pt2a = @in.Project(@in.Distance(pt2) + offSetText, @in.Angle(pt2));
                esgPoint pt3a = @in.Project(ctd + offSetText, @in.Angle(pt3));

                esgPolyDimension dim3 = new esgPolyDimension(Controller.Options.DimensionLineColor, 1, new esgPoint[] { pt1a, pt2a, pt3a });
                // The poly dimension's own text is scaled to 0; the length is shown instead by the
                // separate label added at the end.
                dim3.TextScale = 0;
                Layer.Add(dim3);

            }
            else
            {
                // On flat pieces all offsets are negated, so ticks run 7 toward negative Y from
                // points 1 and 3, the dimension runs 5 toward negative Y, and the label sits 5
                // below point 2.
                offSet = -offSet;
                offSetText = -offSetText;
                offSetTextV = -offSetTextV;

                esgLine dim1 = new esgLine(Controller.Options.DimensionLineColor, 1, pt1, new esgPoint(pt1.X, pt1.Y + offSet));
                esgLine dim2 = new esgLine(Controller.Options.DimensionLineColor, 1, pt3, new esgPoint(pt3.X, pt3.Y + offSet));
                Layer.Add(dim1);
                Layer.Add(dim2);

                esgPoint pt1a = new esgPoint(pt1.X, pt1.Y + offSetText);
                esgPoint pt2a = new esgPoint(pt2.X, pt2.Y + offSetText);
                esgPoint pt3a = new esgPoint(pt3.X, pt3.Y + offSetText);
                esgPolyDimension dim3 = new esgPolyDimension(Controller.Options.DimensionLineColor, 1, new esgPoint[] { pt1a, pt2a, pt3a });
                dim3.TextScale = 0;
                Layer.Add(dim3);
            }

            // The label uses CalcVPathDistance, so in 3D mode it shows the beam tree's value while
            // the ticks still follow the 2D points.
            var text = "Vpath Distance = " + Common.FormatMeasurement(CalcVPathDistance(FirstBeam, beamTree));

            double x = FirstBeam.Points[2].X;
            double y = FirstBeam.Points[2].Y + offSetTextV;

            esgText vPath = new esgText(Controller.Options.DimensionTextColor, x, y, text, TextAlignmentEnum.MiddleCenter, 0, 0.8F);
            Layer.Add(vPath);
        }


        protected void AddDimBeamExitWedge(esgLayer Layer, esgPolyline FirstBeam, BeamTree beamTree)
        {

            if (!Probe.HasWedge)
                return; //We can't do this operation if we don't have a wedge
                        //Create and add the dimension to the layer
            esgPoint center = SubjectPiece.IDODCenter;
            esgPoint pt1 = FirstBeam.Points[1];
            // pt2 is level with the beam exit at the probe's FrontPositionWithOffset X; the axial
            // branches ignore it and arc to the wedge's front-bottom point instead.
            esgPoint pt2 = new esgPoint(Probe.FrontPositionWithOffset, pt1.Y);

            //We need to know whether the first point of the wedge is the bottom right or top right
            if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinOD)
            {
                esgArcDimension dim = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, center, FirstBeam.Points[1], Probe.Wedge.PointFrontBottom);
                if (Probe.Mirrored)
                {
                    dim.Direction = ArcDirections.Clockwise;
                }
                dim.HandleHeight = 6;
                dim.Alignment = TextAlignmentEnum.TopRight;
                Layer.Add(dim);
            }
            else if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinID)
            {
                esgArcDimension dim = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, SubjectPiece.IDODCenter, FirstBeam.Points[1], Probe.Wedge.PointFrontBottom);
                if (Probe.Mirrored)
                {
                    dim.Direction = ArcDirections.Clockwise;
                }
                dim.HandleHeight = -6;
                dim.Alignment = TextAlignmentEnum.MiddleRight;
                Layer.Add(dim);
            }
            else
            {


                // get beam exit to wedge, 
                var distance = -Math.Abs(pt1.X - pt2.X);
                // The 2D value is the negative horizontal gap, so an exit at X 12 and a front at X
                // 30 give -18; in 3D both the value and pt2's X come from the beam tree
                // properties.
                if (this.Is3DMode)
                {
                    distance = beamTree.BeamTreeProperties.GetBeamExitToWedge();
                    pt2.X = beamTree.BeamTreeProperties.GetWedgeFrontX_XZPlane();
                }




                // The vertical extension line from the exit point to Y = 9 is drawn before either
                // point is shifted.
                Layer.Add(new esgLine(Controller.Options.DimensionLineColor, 1, pt1, new esgPoint(pt1.X, 9)));


                // Both ends then move 6 in Y to form the double-arrow line, and the value is
                // printed at that line's midpoint.
                pt1.Y += 6;
                pt2.Y += 6;
                var line = new esgLine(pt1, pt2);
                line.LineStyle = new Pen(Controller.Options.DimensionLineColor, 1.0F);
                line.LineStyle.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                line.LineStyle.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                Layer.Add(line);
                pt1 = line.Center;
                esgText txt = new esgText(Controller.Options.DimensionTextColor, pt1.X, pt1.Y, Common.FormatMeasurement(distance), TextAlignmentEnum.MiddleCenter);
                txt.Scale = 0.8F;
                Layer.Add(txt);
            }



        }

        protected void AddDimBeamExitWeld(esgLayer Layer, esgPolyline FirstBeam, BeamTree beamTree)
        {
            esgPoint pt1 = FirstBeam.Points[1];

            
            // In the flat case the second end is the origin, so the dimension runs from the beam
            // exit to (0,0).
            esgPoint pt2 = new esgPoint(0, 0);


            if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinOD)
            {
                // Axial OD pieces get an arc from the exit to the point at radius OD/2 projected
                // at 90 from the centre; the PinID branch does the same with ID/2, flipping the
                // handle side and text alignment.
                var radius = Controller.Document.SubjectPiece.OD / 2F;
                var center = SubjectPiece.IDODCenter;
                esgArcDimension dim = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, center, FirstBeam.Points[1], center.Project(radius,90) );
                if (Probe.Mirrored)
                {
                    dim.Direction = ArcDirections.Clockwise;
                }
                dim.HandleHeight = -6;
                dim.Alignment = TextAlignmentEnum.MiddleRight;
                Layer.Add(dim);



            }
            else if (SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinID)
            {
                var radius = Controller.Document.SubjectPiece.ID / 2F;
                var center = SubjectPiece.IDODCenter;

                esgArcDimension dim = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, SubjectPiece.IDODCenter, FirstBeam.Points[1], center.Project(radius,90));
                if (Probe.Mirrored)
                {
                    dim.Direction = ArcDirections.Clockwise;
                }
                dim.HandleHeight = 6;
                dim.Alignment = TextAlignmentEnum.TopRight;
                Layer.Add(dim);

            }
            else
            {
                // In 3D mode only the shown length changes, to the beam tree's beam-exit-to-weld
                // value.
                var dimensionBeamExitToWeld = Common.AddStandardDimension(Layer, pt1, pt2, 10);
                if (this.Is3DMode)
                {
                    dimensionBeamExitToWeld.OverrideLength = (float)beamTree.BeamTreeProperties.GetBeamExitToWeld();
                }
            }

        }

        protected double CalcSurfaceDistance(BeamTree beamTree)
        {
            esgPolyline FirstBeam = beamTree.GetBeamPath(VelocityMode);
            return CalcSurfaceDistance(FirstBeam);
        }

        protected double CalcSurfaceDistance(esgPolyline FirstBeam)
        {

            // Straight-line distance from point 1 to point 3, so (10,0) and (50,0) give 40; paths
            // with fewer than four points give 0.
            if (FirstBeam.Points.Count < 4)
                //Cannot get a surface distance...
                return 0;
            //Now...Calculate the separation
            esgPoint pt2 = FirstBeam.Points[1];
            esgPoint pt3 = FirstBeam.Points[3];
            return pt2.Distance(pt3);
        }

        protected double CalcVPathDistance(esgPolyline FirstBeam, BeamTree beamTree)
        {

            try
            {
                // 3D mode takes the beam tree value and does not read the polyline at all.
                if (Is3DMode)
                {
                    return beamTree.BeamTreeProperties.GetVPathDistance();
                }

                //refraction leg 2.
                int ind = 1;
                // In 2D the result is the length of segment 1 plus segment 2, so legs of 25 and 25
                // give 50; any exception in either branch is caught and yields 0.
                if (FirstBeam.NumSegments < 2)
                    return 0;
                return FirstBeam.Segment(ind).Length + FirstBeam.Segment(ind + 1).Length;
            }
            catch
            {
                return 0;
            }
        }
        #endregion
        #region Xml...

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement xe = BuildXMLBaseNode(doc);

            // Writes the type tag ahead of the base attributes, then the refracted angle and the
            // display flags stored here.
            xe.AddFirstAttribute("BeamsetType", "utBeamsetReference");
            xe.AddAttribute("RefractedAngle", RefractedAngle);


            xe.AddAttribute("ShowSurfaceDistance", ShowSurfaceDistance);
            xe.AddAttribute("ShowVPathDistance", ShowVPathDistance);
            xe.AddAttribute("ShowBeamExitWedgeDim", ShowBeamExitWedgeDim);
            xe.AddAttribute("ShowSnells", ShowSnells);


            xe.AddAttribute("ShowTOF", ShowTOF);



            return xe;
        }

        public override void ParseXMLNode(XmlElement node)
        {
            // Returns before touching any field when the tag differs, so a node of another beamset
            // type leaves this instance unchanged.
            if (string.Compare(node.GetAttribute("BeamsetType"), "utBeamsetReference") != 0)
                return;

            ParseXMLBaseNode(node);

            // Missing attributes fall back to 0 for the angle and false for each flag.
            RefractedAngle = node.GetAttributeDouble("RefractedAngle", 0);
            ShowSurfaceDistance = node.GetAttributeBool("ShowSurfaceDistance", false);
            ShowVPathDistance = node.GetAttributeBool("ShowVPathDistance", false);
            ShowBeamExitWedgeDim = node.GetAttributeBool("ShowBeamExitWedgeDim", false);
            ShowSnells = node.GetAttributeBool("ShowSnells", false);
            ShowTOF = node.GetAttributeBool("ShowTOF", false);
        }

        public override PABeamset Clone()
        {
            // The clone starts from the two-argument constructor, so it has its own single-beam
            // list, then calls Copy with this instance before copying the fields declared in this
            // class one by one.
            PABeamsetReference R = new PABeamsetReference(this.SubjectPiece, Probe);
            R.Copy(this);
            R.RefractedAngle = this.RefractedAngle;
            R.ShowBeamExitWedgeDim = this.ShowBeamExitWedgeDim;
            R.ShowBeamExitWeldDim = this.ShowBeamExitWeldDim;

            R.ShowSurfaceDistance = this.ShowSurfaceDistance;
            R.ShowVPathDistance = this.ShowVPathDistance;

            R.ShowSnells = this.ShowSnells;
            R.ShowTOF = this.ShowTOF;


            return R;
        }
        #endregion
    }
}
