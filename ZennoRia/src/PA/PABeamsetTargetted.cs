/*
 * Models a phased-array beamset aimed at a target point on a reflective target face, with a
 * transmit path (this beamset) and a receive path (the inner _rx beamset). RenderToLayer2 projects
 * a beam backward from the target toward the probe and finds which probe elements catch it. It
 * then recomputes the forward TX beam with a ray trace that includes the target face, and records
 * the face intersection, focus point, focus length and gate start. Depending on ReceiveMode, it
 * derives an RX projection angle, either manually or from the reflection at the face, and runs the
 * same catch, recalculate and render steps on _rx. Copy, Clone and the XML methods carry the
 * target settings, the result fields and the nested _rx beamset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ZennoRia.UTObjects;

using ZennoRia.Modules;
using ZennoRia.UTObjects.Weld;
using ZennoRia.Modules.FocalLaw;



using MiraRa;
using SYTAREX.Services;

using System.Xml;
using ZennoRia.UTObjects.Base;
using ZoneSides = ZennoRia.UTObjects.Weld.WeldZone.ZoneSides;

namespace ZennoRia.PA {
    /// <summary>
    /// Beamset with two beams - transmit and receive, targetted to specific side
    /// </summary>
    public class PABeamsetTargetted : PABeamsetSingle {
        /// <summary>
        /// Chooses the side the projection angle swings toward in RenderToLayer2; Symmetric defers
        /// to the sign of Probe.FrontPosition.
        /// </summary>
        private ZoneSides _targetSide;
        /// <summary>
        /// Origin of both back-projected UTBeams and the point the rendered paths are snapped to
        /// when finding the focus point.
        /// </summary>
        private esgPoint _target;
        private double _targetAngle;
        /// <summary>
        /// PulseEcho makes Valid depend on the TX beam alone and makes RxElementUsage empty; the
        /// PitchCatch modes drive the RX half of RenderToLayer2.
        /// </summary>
        protected PAReceiveModes _receiveMode;
        /// <summary>
        /// Passed as UTBeam.Skips when the TX beam is projected back from the target.
        /// </summary>
        private int _txMaxSkips = 10;
        private int _rxMaxSkips = 10;

        /// <summary>
        /// Input in PitchCatchManual mode; in the PitchCatchAuto modes RenderToLayer2 overwrites it
        /// with an angle derived from the reflection at the target face.
        /// </summary>
        private double _rxInspectionAngle;
        private double _gateOffset;
        /// <summary>
        /// When true, the projection angle uses 180 minus the inspection angle instead of the
        /// inspection angle itself.
        /// </summary>
        private bool _txSkipped = true;
        private bool _rxSkipped = true;
        private double _txInspectionAngle = 45;
        /// <summary>
        /// Both are reset to false at the start of every RenderToLayer2 and set true only after
        /// that beam has been fully recalculated and rendered.
        /// </summary>
        bool _txValid = false, _rxValid = false;

        /// <summary>
        /// Result fields filled by RenderToLayer2 and copied by Copy; they hold whatever the last
        /// successful render stored.
        /// </summary>
        private esgPoint _txTargetIntersection;
        private esgPoint _rxTargetIntersection;
        private esgPoint _txFocusPoint;
        private esgPoint _rxFocusPoint;
        /// <summary>
        /// Receive beamset, created in both constructors and replaced in ParseXMLNode when a nested
        /// Beamset node is present.
        /// </summary>
        protected PABeamsetSingle _rx;
        
        /// <summary>
        /// Forward RX beam path from the last render; RenderRx draws nothing while it is null.
        /// </summary>
        protected esgPolyline _rxBeamPath;


        /// <summary>
        /// The RX beamset is drawn in green so it can be told apart from the TX beam.
        /// </summary>
        public PABeamsetTargetted() {
            _rx = new PABeamsetSingle();
            _rx.BeamLineColor = Color.Green;

        }

        /// <summary>
        /// The RX beamset shares the same subject piece and probe as the TX beamset.
        /// </summary>
        public PABeamsetTargetted(SubjectPiece theSubjectPiece, PAProbe theProbe) : base(theSubjectPiece, theProbe) {
            _rx = new PABeamsetSingle(theSubjectPiece, theProbe);
            _rx.BeamLineColor = Color.Green;
        }

        public PAReceiveModes ReceiveMode {
            get {
                return _receiveMode;
            }
            set {
                _receiveMode = value;
            }
        }
        /// <summary>
        /// Inspection point (e.g.SL1, in ISO 2400 means) center of beam
        /// </summary>
        public esgPoint Target {
            get {
                return _target;
            }
            set {
                _target = value;
            }
        }
        /// <summary>
        /// Tangent to the inspection point, usually parallel to the weld outer surface - for teeta = 90
        /// </summary>
        public double TargetAngle {
            get {
                return _targetAngle;
            }
            set {
                _targetAngle = value;
            }
        }
        /// <summary>
        /// Side of weld for inspection
        /// </summary>
        public ZoneSides TargetSide {
            get {
                return _targetSide;
            }
            set {
                _targetSide = value;
            }
        }
        /// <summary>
        /// Target face line at target to terminate and reflect beams
        /// </summary>
        public esgLine TargetFace {
            get {
                // Builds a new 10-unit line centred on the target, with its ends projected 5 units
                // along TargetAngle+90 and TargetAngle-90, so each get returns a fresh line;
                // RenderToLayer2 marks its own copy as reflective.
                return new esgLine(_target.Project(5, _targetAngle + 90), _target.Project(5, _targetAngle - 90), GeometryCategories.ToolGeometry);
            }
        }
        /// <summary>
        /// Inspection Angle for TX from vertical (usually 45 for side inspection)
        /// </summary>
        public double TxInspectionAngle {
            get {
                return _txInspectionAngle;
            }
            set {
                _txInspectionAngle = value;
            }
        }
        /// <summary>
        /// Does the TX beam have a half skip?
        /// </summary>
        public bool TxSkipped {
            get {
                return _txSkipped;
            }
            set {
                _txSkipped = value;
            }
        }
        /// <summary>
        /// Inspection Angle for RX from vertical (usually 45 for side inspection)
        /// </summary>
        public double RxInspectionAngle {
            get {
                return _rxInspectionAngle;
            }
            set {
                _rxInspectionAngle = value;
            }
        }
        /// <summary>
        /// Does the RX beam have a half skip?
        /// </summary>
        public bool RxSkipped {
            get {
                return _rxSkipped;
            }
            set {
                _rxSkipped = value;
            }
        }
        /// <summary>
        /// Offset added to the start of the gate
        /// </summary>
        public double GateOffset {
            get {
                return _gateOffset;
            }
            set {
                _gateOffset = value;
            }
        }
        /// <summary>
        /// Maximum half skips allowed in TX beam rendering
        /// </summary>
        public int TxMaxSkips {
            get {
                return _txMaxSkips;
            }
            set {
                _txMaxSkips = value;
            }
        }
        /// <summary>
        /// Maximum half skips allowed in RX beam rendering
        /// </summary>
        public int RxMaxSkips {
            get {
                return _rxMaxSkips;
            }
            set {
                _rxMaxSkips = value;
            }
        }
        /// <summary>
        /// Absolute starting distance of gate
        /// </summary>
        public double GateStart {
            get {
                // Only meaningful after a render has set FocusLength; for example a focus length
                // of 50 and an offset of 5 give a gate start of 45.
                return FocusLength - _gateOffset;
            }
        }
        /// <summary>
        /// Whether the beam is valid to store for reporting
        /// </summary>
        public bool Valid {
            // In any pitch-catch mode both halves must have succeeded in the last render.
            get {
                if (_receiveMode == PAReceiveModes.PulseEcho)
                    return TxValid;
                else
                    return TxValid && RxValid;
            }
        }
        /// <summary>
        /// Whether the inspection (transmit) beam is valid to store for reporting
        /// </summary>
        public bool TxValid {
            get {
                return _txValid;
            }
        }
        /// <summary>
        /// Whether the inspection (receive) beam is valid to store for reporting
        /// </summary>
        public bool RxValid {
            get {
                return _rxValid;
            }
        }
        /// <summary>
        /// Target face intersection point for TX beam
        /// </summary>
        public esgPoint TxTargetIntersection {
            get {
                return _txTargetIntersection;
            }
        }
        /// <summary>
        /// Target face intersection point for RX beam
        /// </summary>
        public esgPoint RxTargetIntersection {
            get {
                return _rxTargetIntersection;
            }
        }
        /// <summary>
        /// Point on TX beam path closest to target
        /// </summary>
        public esgPoint TxFocusPoint {
            get {
                return _txFocusPoint;
            }
        }
        /// <summary>
        /// Point on RX beam path closest to target
        /// </summary>
        public esgPoint RxFocusPoint {
            get {
                return _rxFocusPoint;
            }
        }
        /// <summary>
        /// The RX beam object itself
        /// </summary>
        public PABeamsetSingle Rx {
            get {
                return _rx;
            }
        }
        /// <summary>
        /// Aperture number of elements in the calculated RX beam
        /// </summary>
        public int RxApertureElements {
            get {
                return _rx.ApertureElements;
            }
        }
        /// <summary>
        /// First element in the calculated RX beam (1 indexed)
        /// </summary>
        public float RxStartElement {
            get {
                return _rx.StartElement;
            }
        }
        /// <summary>
        /// Last element in the calculated RX beam (1 indexed)
        /// </summary>
        public int RxLastElementUsed {
            get {
                return _rx.LastElementUsed;
            }
        }
        /// <summary>
        /// Refracted beam angle of calculated RX beam
        /// </summary>
        public double RxRefractedAngle {
            get {
                return _rx.RefractedAngle;
            }
        }
        /// <summary>
        /// Long form of focused inspection information of RX beam
        /// </summary>
        public string RxFocusInfo {
            get {
                return _rx.FocusInfo;
            }
        }
        /// <summary>
        /// RX beam velocity mode
        /// </summary>
        public VelocityModes RxVelocityMode {
            get {
                return _rx.VelocityMode;
            }
        }
        /// <summary>
        /// Reads true only when both beamsets are ghosted, while setting writes the value to both.
        /// </summary>
        public new bool Ghosted {
            get {
                return base.Ghosted && _rx.Ghosted;
            }
            set {
                base.Ghosted = value;
                _rx.Ghosted = value;
            }
        }

        public bool Receiving {
            get {
                // Zero start or end elements are what CalculateCatchElements leaves after a failed
                // catch, so this reads false until this beamset has caught successfully.
                return CatchElementStart != 0 && CatchElementEnd != 0;
            }
        }
        /// <summary>
        /// Same pattern as Ghosted: the value is written to both beamsets but reads true only when
        /// both agree.
        /// </summary>
        public new bool IgnoreWeld {
            get {
                return base.IgnoreWeld && _rx.IgnoreWeld;
            }
            set {
                base.IgnoreWeld = value;
                _rx.IgnoreWeld = value;

            }
        }
        public override bool IsValid() {
            // The targetted beamset is valid only if both the TX and RX halves are valid.
            return base.IsValid() && _rx.IsValid();
        }
        public override void FitToTransducer() {
            // Only the RX beamset is refitted here; the base implementation is not called.
            if (_rx == null)
                return;

            _rx.FitToTransducer();
        }
        public override Bitmap Glyph {
            get {
                return Properties.Resources.beamSingle;
            }
        }

        public override PABeamset Clone() {
            // Built with the same subject piece and probe, so the new _rx exists before Copy fills
            // it.
            PABeamsetTargetted lBeam = new PABeamsetTargetted(SubjectPiece, Probe);
            lBeam.Copy(this);
            return lBeam;
        }

        public void Copy(PABeamsetTargetted source) {
            // Copies the targeting inputs and the last render results, then copies into the
            // existing _rx rather than sharing the source's RX object.
            base.Copy(source);
            _target = source._target;
            _targetAngle = source._targetAngle;
            _targetSide = source._targetSide;

            _receiveMode = source._receiveMode;
            _txInspectionAngle = source._txInspectionAngle;
            _txSkipped = source._txSkipped;
            _txValid = source._txValid;
            _txTargetIntersection = source._txTargetIntersection;
            _txFocusPoint = source._txFocusPoint;


            _rxInspectionAngle = source._rxInspectionAngle;
            _rxSkipped = source._rxSkipped;
            _rxValid = source._rxValid;            
            _rxTargetIntersection = source._rxTargetIntersection;
            _rxFocusPoint = source._rxFocusPoint;

            _gateOffset = source._gateOffset;
            _rx.Copy(source._rx);
        }


        //Added to correctly calculate the focus point of the reflected ray from calibration blocks
        public override bool FocalLawForceFocusAtEndOfBeamPath => true;

        /// <summary>
        /// Renders in two stages that share the ray trace template and the reflective target face.
        /// TX: project back from the target, catch on the probe, set this beamset's aperture, angle
        /// and skips, then recalculate forward and derive the focus and gate. RX: choose a
        /// projection angle by mode, then repeat the same steps on _rx. Any early return leaves the
        /// layer partly filled and skips OnCalculatedValuesChanged.
        /// </summary>
        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, FocalLawFinderSettings finderSettings, int Alpha = 255) {
            var lBeamLayer = new esgLayer("");
            // A hidden beamset returns an empty layer unless the controller ignores render
            // visibility.
            if (!this.DisplayOnDrawing && !Controller.IgnoreRenderVisibility)
                return BeamsetRenderResult.From(lBeamLayer);

            // A single PABeam at index 0 represents this beamset; element and aperture data from
            // the TX catch are copied onto it.
            _beams = new List<PABeam>();
            PABeam lBeam = new PABeam(this);
            lBeam.BeamIndex = 0;
            _beams.Clear();
            _beams.Add(lBeam);

            //leave this behind for first and last RT
            var lRT = DefaultRayTrace();
            // This ray trace is the template that each forward CalculateBeam call clones; it
            // excludes geometry tagged WeldBevel.
            lRT.options.ExcludeGeometryTag = "WeldBevel";

            esgLine lLine = TargetFace;

            // Marking the face reflective lets the cloned ray traces bounce the beam off the
            // target instead of passing through it.
            lLine.Reflective = true;

            //Feed both RX TX beam to lBeam

            _rxValid = false;
            _txValid = false;

            BeamTree lBT = null;
            _beamPath = null;
            // Worked example: TargetAngle 0, Left, TxSkipped, TxInspectionAngle 45 gives 90+135 =
            // 225; not skipped gives 135; Right and skipped gives 90-135 = -45. Symmetric with
            // FrontPosition exactly 0 matches neither branch and leaves 90+TargetAngle.
            double angle = 90;
            angle += _targetAngle;

            if (TargetSide == ZoneSides.Left || (TargetSide == ZoneSides.Symmetric && Probe.FrontPosition < 0))
                angle += _txSkipped ? (180 - _txInspectionAngle) : _txInspectionAngle; //adding projection towards left of target
            else if (TargetSide == ZoneSides.Right || (TargetSide == ZoneSides.Symmetric && Probe.FrontPosition > 0))
                angle -= _txSkipped ? (180 - _txInspectionAngle) : _txInspectionAngle; //adding projection towards right of target

            // The probe and piece velocities both follow this beamset's velocity mode, shear or
            // longitudinal.
            float lVelocityProbe = VelocityMode == VelocityModes.Shear ? Probe.VelocityShear : Probe.VelocityLong;
            float lVelocityPiece = this.VelocityMode == VelocityModes.Shear ? this.SubjectPiece.VelocityShear : this.SubjectPiece.VelocityLong;
            // The beam starts at the target and runs toward the probe, so its path is the reverse
            // of the one the transmitted sound takes.
            UTBeam uTBeam = new UTBeam {
                Origin = _target,
                ProjectionAngle = angle,
                VelocityProbe = lVelocityProbe,
                VelocityPiece = lVelocityPiece,
                Skips = TxMaxSkips,
                Z = Probe.SidePosition

            };

            // The transducer baseline's tangent angle is passed as the wedge angle to both back
            // projections.
            double lwedgeAngle = Probe.Transducer.TransducerBaseline().TangentAngle;

            lBT = uTBeam.ProjectBeam(this.VelocityMode, lwedgeAngle, null, false);

            // Places the projected tree at the probe's side position in Z.
            lBT.ExtrudeZ = (double)Probe.SidePosition;

            bool lValid = false;

            // Each result pairs a catching probe with the point where the back-projected beam
            // meets its transducer and the point where it leaves the piece.
            IEnumerable<UTBeam.CatchBeamsResult> CatchingBeams = uTBeam.CatchBeams(Probe, lBT, CatchModes.Single);



            // With no catching results, TX stays invalid and no dotted path is drawn.
            if(CatchingBeams.Any())
            {
                //Cycle through all probes
                esgPolyline lRxBeamPath = new esgPolyline();
                foreach (UTBeam.CatchBeamsResult item in CatchingBeams)
                {
                    // Converts the catch angle into a refracted angle, including the probe's
                    // offset angle, and writes it back into the result.
                    double lAlphaAngle = AlphaAngle(item.Angle);
                    item.Angle = CalculateRefractedAngle( lAlphaAngle + this.Probe.OffsetAngle );
                    // The same tree gives the same path on every pass; it is kept so it can be
                    // drawn dotted if no catch proves valid.
                    lRxBeamPath = lBT.GetBeamPath(VelocityMode);

                    //Check if the beam is within roof angle
                    lValid = CalculateCatchElements(this, (PAProbe)item.Probe, item.TransducerPoint);

                    if (lValid)
                    {
                        // Counts path segments up to the one ending at the piece exit point; an
                        // exit at the end of the second segment gives 2. With no match the count
                        // is the number of segments plus one.
                        int lSkipNumber = 1;
                        //Check the indexes the line the line segment was found
                        foreach (esgLine searchLine in lRxBeamPath.Segments)
                        {
                            if (searchLine.EndPoint == item.PieceExitPoint)
                            { break; }
                            lSkipNumber++;                            
                        }

                        NumSkips = lSkipNumber;
                        IgnoreWeld = IgnoreWeld;
                        //Update velocity mode

                        this.VelocityMode = VelocityMode;
                        //Update Angle
                        this.RefractedAngle = item.Angle;
                        //Update ApertureElements and starting element
                        ApertureElements = this.CatchElements;
                        // This beamset takes its aperture and start element from the catch, so the
                        // forward beam fires from the elements the back projection reached.
                        StartElement = this.CatchElementStart;

                        lBeam.StartElement = (int)this.StartElement;
                        lBeam.ApertureElements = ApertureElements;



                        // Clones the template and adds the reflective target face so the forward
                        // beam can stop or reflect at it.
                        esgRayTrace lrt2 = lRT.CloneForParallelRayTrace();
                        lrt2._layerScene = lrt2._layerScene.With(lLine);
                        // Forward recalculation from the probe, using the skip count and refracted
                        // angle just derived from the catch.
                        lBT = CalculateBeam(BeamCenter, NumSkips, RefractedAngle, Probe.SidePosition, Correction: null, rayTrace: lrt2);

                        // A null tree returns at once, leaving TX invalid and skipping the RX
                        // stage.
                        if (lBT == null)
                            return BeamsetRenderResult.From(lBeamLayer);

                        _beamPath = lBT.GetBeamPath(VelocityMode);
                        
                        
                        // With a wedge the path needs at least two segments, because the distance
                        // step below ignores the first one.
                        if (Probe.HasWedge && _beamPath.NumSegments < 2)
                            return BeamsetRenderResult.From(lBeamLayer); //Avoid exception


                        // The last segment is extended by 10 on a copy, so the face is still hit
                        // when the path stops just short of it, without altering _beamPath.
                        esgPolyline lTxIntersect = (esgPolyline)_beamPath.Clone(); //lLengthToCheck;
                        lTxIntersect.ExtendLastSegment(10);

                        lTxIntersect.Intersect(ref lLine, out _txTargetIntersection, out int compressindex);
                        // If the beam never crosses the target face, the render ends with TX
                        // invalid.
                        if (!_txTargetIntersection.IsValid)
                            return BeamsetRenderResult.From(lBeamLayer);

                        // Snaps the target onto the path within a tolerance of 1; if nothing is
                        // found, the path end is used.
                        _beamPath.SnapNearest(_target, 1, out esgPoint lSnappedPoint);
                        if (lSnappedPoint.IsEmpty)
                            lSnappedPoint = _beamPath.LastPoint;

                        _txFocusPoint = lSnappedPoint; //If FocusPoint is closer to BeamPath.FirstPoint than BeamPath.LastPoint, use the LastPoint to calculate the FocusDistance below (see Eyeshot doc) 
                        // Measures along the path excluding the first segment; the total length is
                        // not used.
                        _beamPath.DistanceAlongPath(ref lSnappedPoint, out double distanceALongPath, out double totalPathLength, ignoreFirstSegment: true, ignoreLastSegment: false);
                        FocusType = FocusTypes.HalfPath;
                        // FocusLength must be set before GateStart is read below, because
                        // GateStart is FocusLength minus GateOffset.
                        FocusLength = (float)distanceALongPath; //if FocalLawForceFocusAtEndOfBeamPath it must be the distance

                        // Kept as the TX target distance for later use elsewhere in the class
                        // hierarchy.
                        _txTargetDistance = distanceALongPath;

                        GateType = GateTypes.HalfPath;
                        // Pushes this class's computed gate start (FocusLength - GateOffset) into
                        // the base gate start.
                        base.GateStart = (float)GateStart;

                        // Only the first valid catch is rendered; the loop then stops.
                        RenderTx(lBeamLayer, lBT, item.TransducerPoint, item.PieceExitPoint);
                        _txValid = true;
                        break;

                    }  

                }
                // No catch passed CalculateCatchElements, so the back-projected path is drawn
                // dotted, red or translucent light gray when ghosted.
                if (!_txValid)
                {
                    lRxBeamPath.Color = Ghosted ? System.Drawing.Color.FromArgb(100, System.Drawing.Color.LightGray) : System.Drawing.Color.Red;
                    lRxBeamPath.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    lBeamLayer.Add(lRxBeamPath);
                }
            } 

            // RX stage; reaching this point means the TX stage either succeeded or found no catch
            // at all.
            BeamTree lBT_RX = null;
            _rxBeamPath = null;
            // Zero means no RX projection angle was chosen; the RX beam is built only when this is
            // non-zero.
            double lProjectionAngle = 0;

            // The RX mode comes from _rx, so the receive leg may use a different wave mode than
            // the transmit leg.
            VelocityModes lVelocityModeRx = this._rx.VelocityMode;

            ShowCatch = false; //Assume false, then correct according to ReceivedModes

            // Manual mode uses the same formula as TX but with RxInspectionAngle and RxSkipped;
            // for example TargetAngle 0, Left, skipped, 45 gives 225.
            if (ReceiveMode == PAReceiveModes.PitchCatchManual)
            {
                ShowCatch = false;
                lProjectionAngle = 90 + _targetAngle;
                if (TargetSide == ZoneSides.Left || (TargetSide == ZoneSides.Symmetric && Probe.FrontPosition < 0))
                    lProjectionAngle += _rxSkipped ? (180 - _rxInspectionAngle) : _rxInspectionAngle; //adding projection towards left of target
                else if (TargetSide == ZoneSides.Right || (TargetSide == ZoneSides.Symmetric && Probe.FrontPosition > 0))
                    lProjectionAngle -= _rxSkipped ? (180 - _rxInspectionAngle) : _rxInspectionAngle;
            } else if (lValid && (ReceiveMode == PAReceiveModes.PitchCatchAuto || ReceiveMode == PAReceiveModes.PitchCatchAutoModeConverted))
            {
                //We 1 need to calcuate the probe angle, then put the value into the single beam

                ShowCatch = true;

                //RxBeam
                PABeamsetSingle single = new PABeamsetSingle(this.SubjectPiece, Probe);
                // A temporary copy of this beamset, set to compression, is traced to the target
                // face so the reflection there can be read.
                single.Copy(this);
                single.VelocityMode = VelocityModes.Compression; //We want to find the compressional mode first!
                single.VelocityModePrimary = this.VelocityMode;
                esgRayTrace lrt2 = lRT.CloneForParallelRayTrace();
                lrt2._layerScene = lrt2._layerScene.With(lLine);
                // Allows RxMaxSkips beyond the TX skips so the reflected leg can travel back after
                // hitting the face.
                BeamTree bt2 = single.CalculateBeam(single.BeamCenter, RxMaxSkips + NumSkips, single.RefractedAngle, single.Probe.SidePosition, Correction: null, rayTrace: lrt2);

                if (bt2 == null)
                    return BeamsetRenderResult.From(lBeamLayer);

                BeamNode findNode;
                // Picks the path branch matching the TX wave mode and returns the node where it
                // meets the target face.
                if (VelocityMode  == VelocityModes.Shear)
                    bt2.GetShearBeamPathToGraphic(lLine, out findNode);
                else
                    bt2.GetCompressBeamPathToGraphic(lLine, out findNode);

                if (findNode != null)
                {
                    // The RX direction is the angle from the face node to its reflected node in
                    // the RX mode; with no such node the angle stays 0 and RX is skipped.
                    if (lVelocityModeRx == VelocityModes.Shear && findNode.ReflectShearNode != null)
                        lProjectionAngle = findNode.Point.Angle(findNode.ReflectShearNode.Point);
                    else if (findNode.ReflectCompressNode != null)
                        lProjectionAngle = findNode.Point.Angle(findNode.ReflectCompressNode.Point);
                }

                // Derives the reported RX inspection angle; lProjectionAngle itself drives the RX
                // beam. Example: Left, TxSkipped, projection 225, TargetAngle 0 gives 225-90 =
                // 135; not skipped gives 180-135 = 45.
                _rxInspectionAngle = lProjectionAngle;
                _rxInspectionAngle -= 90;

                if (TargetSide == ZoneSides.Left)
                {
                    if (TxSkipped) // use the center reflection angle - note most incident and refracted angles are not the same in 45WVR
                        _rxInspectionAngle -= _targetAngle;
                    else
                    {
                        _rxInspectionAngle -= _targetAngle;
                        _rxInspectionAngle = 180 - _rxInspectionAngle;
                    }

                }
                else
                {
                    // Right or Symmetric targets take the absolute value when TX is skipped, so a
                    // projection of -45 with TargetAngle 0 gives |-135| = 135.
                    if (TxSkipped)
                    {
                        _rxInspectionAngle -= _targetAngle;
                        _rxInspectionAngle = Math.Abs(_rxInspectionAngle);
                    }
                    else
                    {
                        _rxInspectionAngle -= _targetAngle;
                        _rxInspectionAngle -= 180;
                    }
                }

            }
            // A projection angle of exactly 0 cannot be told apart from "not set", so it also
            // skips the RX beam.
            if (lProjectionAngle != 0)
            {
                // Velocities follow the RX wave mode, not this beamset's mode.
                float rxVelocityProbe = lVelocityModeRx == VelocityModes.Shear ? Probe.VelocityShear : Probe.VelocityLong;
                float rxVelocityPiece = lVelocityModeRx == VelocityModes.Shear ? this.SubjectPiece.VelocityShear : this.SubjectPiece.VelocityLong;
                // Back projection from the target along the RX direction, capped by RxMaxSkips.
                UTBeam ub2 = new UTBeam
                {
                    Origin = _target,
                    ProjectionAngle = lProjectionAngle,
                    VelocityProbe = rxVelocityProbe,
                    VelocityPiece = rxVelocityPiece,
                    Skips = RxMaxSkips,
                    Z = Probe.SidePosition
                };

                BeamTree lRxBeamTree = ub2.ProjectBeam( lVelocityModeRx, lwedgeAngle, null, false);
                lRxBeamTree.ExtrudeZ = (double)Probe.SidePosition;


                // Catches with CatchModes.SameOrientation, where the TX stage used
                // CatchModes.Single.
                IEnumerable<UTBeam.CatchBeamsResult> CatchingBeams2 = ub2.CatchBeams(Probe, lRxBeamTree, CatchModes.SameOrientation);

                if (CatchingBeams2.Any())
                {
                    //Cycle through all probes
                    esgPolyline lRxBeamPath = new esgPolyline();
                    foreach (UTBeam.CatchBeamsResult item in CatchingBeams2)
                    {
                        double lAlphaAngle = AlphaAngle(item.Angle);
                        item.Angle = CalculateRefractedAngle(lAlphaAngle + this.Probe.OffsetAngle);
                        lRxBeamPath = lRxBeamTree.GetBeamPath(lVelocityModeRx);

                        //Check if the beam is within roof angle
                        lValid = CalculateCatchElements(Rx, (PAProbe)item.Probe, item.TransducerPoint);

                        if (lValid)
                        {
                            // Same skip count rule as TX: segments up to the one ending at the
                            // exit point.
                            int lSkipNumber = 1;
                            //Check the indexes the line the line segment was found
                            foreach (esgLine searchLine in lRxBeamPath.Segments)
                            {
                                if (searchLine.EndPoint == item.PieceExitPoint)
                                { break; }
                                lSkipNumber++;
                            }

                            // Configures _rx from the catch; its gate is turned off, so only the
                            // TX beamset carries a gate.
                            _rx.Label = Label + " Rx";
                            _rx.NumSkips = lSkipNumber;
                            _rx.IgnoreWeld = IgnoreWeld;
                            _rx.VelocityMode = lVelocityModeRx;
                            _rx.RefractedAngle = item.Angle;
                            _rx.ApertureElements = Rx.CatchElements;
                            _rx.StartElement = Rx.CatchElementStart;
                            _rx.CatchProbeID = Rx.CatchProbeID;    
                            _rx.GateType = GateTypes.None;

                            // Follows the base ghost state only, not the combined Ghosted
                            // property.
                            _rx.Ghosted = base.Ghosted;
                            esgRayTrace lrt2 = lRT.CloneForParallelRayTrace();
                            lrt2._layerScene = lrt2._layerScene.With(lLine);
                            // Forward RX recalculation through a fresh clone that also contains
                            // the reflective face.
                            lBT_RX = _rx.CalculateBeam(_rx.BeamCenter, _rx.NumSkips, _rx.RefractedAngle, _rx.Probe.SidePosition, Correction: null, rayTrace: lrt2);

                            // Any failure from here returns with TX already rendered but RX
                            // invalid.
                            if (lBT_RX == null)
                                return BeamsetRenderResult.From(lBeamLayer);

                            _rxBeamPath = lBT_RX.GetBeamPath(_rx.VelocityMode);

                            // Same two-segment requirement as TX, for the same reason.
                            if (Probe.HasWedge && _rxBeamPath.NumSegments < 2)
                                return BeamsetRenderResult.From(lBeamLayer); //Avoid exception

                            esgPolyline lTxIntersect = (esgPolyline)_rxBeamPath.Clone(); //lLengthToCheck;
                            lTxIntersect.ExtendLastSegment(10); //if the flaw is very close to the weld surface, i.e. within weld

                            lTxIntersect.Intersect(ref lLine, out _rxTargetIntersection, out int compressindex);
                            if (!_rxTargetIntersection.IsValid)
                                return BeamsetRenderResult.From(lBeamLayer);

                            // Same snap and fallback rule as TX, applied to the RX path.
                            _rxBeamPath.SnapNearest(_target, 1, out esgPoint lSnappedPoint);
                            if (lSnappedPoint.IsEmpty)
                                lSnappedPoint = _rxBeamPath.LastPoint;

                            _rxFocusPoint = lSnappedPoint; //If FocusPoint is closer to BeamPath.FirstPoint than BeamPath.LastPoint, use the LastPoint to calculate the FocusDistance below (see Eyeshot doc) 
                            _rxBeamPath.DistanceAlongPath(ref lSnappedPoint, out double distanceALongPath, out double totalPathLength, ignoreFirstSegment: true, ignoreLastSegment: false);

                            _rx.FocusType = FocusTypes.HalfPath;
                            // The RX focus length is the distance along the RX path to the snapped
                            // point, excluding the first segment.
                            _rx.FocusLength = (float)distanceALongPath; //if FocalLawForceFocusAtEndOfBeamPath it must be the distance

                            _rxTargetDistance = distanceALongPath;

                            // Renders the RX beam and copies its delays and catch data onto this
                            // beamset's beam before marking RX valid.
                            RenderRx(lBeamLayer, lBT_RX, item.TransducerPoint, item.PieceExitPoint);
                            _rxValid = true;
                            break;

                        }

                    }
                    // No valid RX catch: draw the back-projected RX path dotted, as in the TX
                    // stage.
                    if (!_rxValid)
                    {
                        lRxBeamPath.Color = Ghosted ? System.Drawing.Color.FromArgb(100, System.Drawing.Color.LightGray) : System.Drawing.Color.Red;
                        lRxBeamPath.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        lBeamLayer.Add(lRxBeamPath);
                    }
                }

            }


            
            // Raised only when no early return happened, after both stages have run.
            OnCalculatedValuesChanged();
            return BeamsetRenderResult.From(lBeamLayer);
        }

        /// <summary>
        /// Find the elements that couple with the given point
        /// </summary>
        /// <param name="beam"></param>
        /// <param name="catchProbe"></param>
        /// <param name="catchIntersectPoint"></param>
        /// <returns></returns>
        protected bool CalculateCatchElements(PABeamsetSingle beam, PAProbe catchProbe, esgPoint catchIntersectPoint) {
            // Clears the catch fields first so every failing check leaves zeros, which Receiving
            // and the render loops depend on.
            beam.CatchProbeID = null;
            beam.CatchElementStart = 0;
            beam.CatchElementEnd = 0;
            if (catchProbe == null)
                return false;

            if (!catchIntersectPoint.IsValid)
                return false;

            PATransducer transducer = catchProbe.Transducer;
            esgLine baseLine = transducer.TransducerBaseline();
            // The catch point must lie on the transducer baseline within 0.1, otherwise no
            // elements couple.
            if (!baseLine.OnLine(ref catchIntersectPoint, 0.1f))
                return false;

            // Reversing the baseline makes the distance below run from the opposite end for
            // reversed transducers.
            if (transducer.TransducerReversed) baseLine.Invert();

            // Example: distance 10, element width 0.5, used aperture 4 gives 10+0.5-2 = 8.5; with
            // pitch 0.6, (8.5-0.25)/0.6+1 = 14.75, rounded to 15. With 8 aperture elements the end
            // is 22, and this must not exceed TotalElements.
            double distance = catchIntersectPoint.Distance(baseLine.Start);
            double startPosition = distance + transducer.ElementWidth;
            startPosition -= beam.UsedAperture / 2;



            // Math.Round with no mode rounds exact halves to the even integer.
            int startElement = (int)Math.Round((startPosition - transducer.ElementWidth / 2) / transducer.ElementPitch + 1);
            if (startElement < 1) return false;
            int endElement = startElement + beam.ApertureElements - 1;
            if (endElement > transducer.TotalElements) return false;

            beam.CatchElementStart = startElement;
            beam.CatchElementEnd = endElement;

            beam.CatchProbeID = catchProbe.ID;
            return true;
        }

        /// <summary>
        /// Skipped in PulseEcho or when no RX tree or path exists; the RX focus is rendered before
        /// its target distances, elements and beam.
        /// </summary>
        private void RenderRx(esgLayer Layer, BeamTree rxBeamTree, esgPoint catchTransducerPoint, esgPoint catchWedgePoint) {
            if (_receiveMode != PAReceiveModes.PulseEcho && rxBeamTree != null && _rxBeamPath != null) {
                _rx.MyBeam.LastRenderedBeamTree = rxBeamTree;
                _rx.RenderFocus(rxBeamTree);

                _rx.UpdateTargetDistances(rxBeamTree, _rxBeamPath, catchTransducerPoint, catchWedgePoint);

                _rx.RenderElementsWithDelays(Layer, Layer, 0);
                _rx.RenderBeam(Layer, rxBeamTree, _rx.BeamLineColor);
                _rx.GetDefaultFinderSettingsAndBeamCorrection(Layer, out FocalLawFinderSettings lFinderSettings, out BeamCorrection correction);
                _rx.RenderFocusCalculations(Layer, correction, lFinderSettings);
                // Copies the RX delays, angle, elements and probe onto this beamset's beam so the
                // TX beam carries the catch data.
                MyBeam.LastCatchCalculatedDelays = _rx.MyBeam.LastCalculatedDelays;
                MyBeam.CatchAngle = _rx.RefractedAngle;
                MyBeam.CatchElementStart = _rx.CatchElementStart;
                MyBeam.CatchElementEnd = _rx.CatchElementEnd;
                MyBeam.CatchProbeID = _rx.CatchProbeID;


                // Redraws this beamset's elements after the catch data has been copied onto its
                // beam.
                RenderElementsWithDelays(Layer, Layer, 0);
            }
        }
        /// <summary>
        /// Draws spread, near field, gates, focus, dimensions, elements, A-scan charts and finally
        /// the beam line; it does nothing when the tree is null.
        /// </summary>
        private void RenderTx(esgLayer Layer, BeamTree txBeamTree, esgPoint catchTransducerPoint, esgPoint catchWedgePoint) {
            if (txBeamTree != null) {
                RenderBeamSpread(Layer, RefractedAngle, RefractedAngle);
                RenderNearField(txBeamTree, RefractedAngle, ref _nearField);

                // Gates are computed along _beamPath, so the gate start set in RenderToLayer2 must
                // already be in place.
                RenderGates(txBeamTree, _beamPath, out List<esgGraphic> gates);

                Layer.AddRange(gates);

                RenderFocus(txBeamTree);


                UpdateTargetDistances(txBeamTree, _beamPath, catchTransducerPoint, catchWedgePoint);

                // Stores the rendered tree and angle on the beam for later reads.
                MyBeam.LastRenderedBeamTree = txBeamTree;
                MyBeam.RefractedAngle = RefractedAngle;

                GetDefaultFinderSettingsAndBeamCorrection(Layer, out FocalLawFinderSettings lFinderSettings, out BeamCorrection correction);
                RenderFocusCalculations(Layer, correction, lFinderSettings);
                RenderDimensions(Layer, _beamPath);

                this.RenderElementsWithDelays(Layer, Layer, 0);




                RenderAScanCharts(Layer);

                RenderBeam(Layer, txBeamTree, BeamLineColor);
            }
        }


        

        /// <summary>
        /// Pulse-echo uses no receive elements; otherwise the RX beamset's transmit element usage
        /// is the receive usage.
        /// </summary>
        public override bool[] RxElementUsage {
            get {
                if (_receiveMode == PAReceiveModes.PulseEcho)
                    return new bool[0];
                else
                    return _rx.TxElementUsage;
            }
        }


        #region XML
        /// <summary>
        /// Copies the RX angle, elements, probe and mode into the Catch properties before the base
        /// node is built.
        /// </summary>
        public override XmlElement BuildXMLNode(XmlDocument doc) {

            ShowCatch = (_receiveMode != PAReceiveModes.PulseEcho);


            CatchAngle = _rx.RefractedAngle;
            CatchElementStart = (int)_rx.StartElement;
            CatchApertureElements = _rx.ApertureElements;
            // Example: RX start element 15 with 8 aperture elements gives a catch end of 22.
            CatchElementEnd = (int)_rx.StartElement + _rx.ApertureElements - 1;
            CatchProbeID = _rx.CatchProbeID;
            CatchVelocityMode = _rx.VelocityMode;

            XmlElement lNode = base.BuildXMLNode(doc);

            // Overwrites the type attribute written by the base node.
            lNode.Attributes["BeamsetType"].Value = "utBeamsetDual";
            lNode.AddAttribute("ReceiveMode", (int)_receiveMode);
            lNode.AddAttribute("CatchVelocityMode", (int)_rx.VelocityMode);
            lNode.AddAttribute("CatchFocusLength", _rx.FocusLength);



            // The nested RX node is the one ParseXMLNode finds with FindNode("Beamset").
            lNode.AppendChild(_rx.BuildXMLNode(doc));

            lNode.AddAttribute("ReceiveMode", _receiveMode.ToString());
            // Target settings are written last; ParseXMLNode reads them only when the Target
            // attribute exists.
            lNode.AddAttribute("Target", _target.XMLString);
            lNode.AddAttribute("TargetAngle", _targetAngle);
            lNode.AddAttribute("TargetSide", _targetSide.ToString());
            lNode.AddAttribute("TxInspectionAngle", _txInspectionAngle);
            lNode.AddAttribute("TxSkipped", _txSkipped);
            lNode.AddAttribute("RxInspectionAngle", _rxInspectionAngle);
            lNode.AddAttribute("RxSkipped", _rxSkipped);
            lNode.AddAttribute("GateOffset", _gateOffset);


            return lNode;

        }

        /// <summary>
        /// Parses an XML Node
        /// </summary>
        /// <param name="node">XML Node</param>
        public override void ParseXMLNode(XmlElement node) {
            // After the base parse, velocity mode, refracted angle and target distances are read
            // again with their own defaults.
            base.ParseXMLNode(node);

            this.ParseXMLBaseNode(node);
            VelocityMode = (VelocityModes)node.GetAttributeInt("VelocityMode", 1);
            RefractedAngle = node.GetAttributeFloat("RefractedAngle", 0);
            TxTargetDistance = node.GetAttributeDouble("TxTargetDistance", 0);
            RxTargetDistance = node.GetAttributeDouble("RxTargetDistance", 0);
            XmlElement X = node.FindNode("Beamset");

            // Without a nested Beamset node, parsing stops here: _rx and all target settings keep
            // their current values.
            if (X == null)
                return;

            // The new RX beamset uses the controller document's subject piece and this beamset's
            // probe.
            _rx = new PABeamsetSingle(Controller.Document.SubjectPiece, this.Probe);
            _rx.ParseXMLNode(X);

            // ReceiveMode is parsed by name with PulseEcho as the default; Enum.Parse throws on a
            // name it does not recognise.
            _receiveMode = (PAReceiveModes)Enum.Parse(typeof(PAReceiveModes), sytarexXML.GetAttribute(node, "ReceiveMode", "PulseEcho"));

            // The defaults here differ from the field initializers: the inspection angles default
            // to 0 and the skip flags default to false.
            if (node.AttributeExists("Target")) {
                _target.XMLString = node.GetAttribute("Target");
                _targetAngle = node.GetAttributeDouble("TargetAngle", 0);
                _targetSide = (ZoneSides)Enum.Parse(typeof(ZoneSides), sytarexXML.GetAttribute(node, "TargetSide", "Left"));
                _txInspectionAngle = node.GetAttributeDouble("TxInspectionAngle", 0);
                _txSkipped = node.GetAttributeBool("TxSkipped", false);
                _rxInspectionAngle = node.GetAttributeDouble("RxInspectionAngle", 0);
                _rxSkipped = node.GetAttributeBool("RxSkipped", false);
                _gateOffset = node.GetAttributeDouble("GateOffset", 0);
            }
        }
        #endregion
    }
}
