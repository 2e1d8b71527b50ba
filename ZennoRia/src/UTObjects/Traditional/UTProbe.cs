/*
 * Models a single-element ultrasonic probe (wedge plus transducer) and turns its settings into
 * drawings, beam traces, gates, near-field marks, catch links and A-scan simulation input.
 * AddBeamsetsToDrawing is the main path: it bumps RenderIDCounter, traces a beam tree in 2D
 * through the shared srvBeam service or in 3D through RayTracer3D, crops it, and then decorates it
 * with spread, gates, A-scan, near field, Snell chart, catch and distance graphics. The traced
 * tree and RenderIDCounter are kept on the probe so GetCurrRenderResult and the LongRunningCalcsUT
 * task factories can build A-scan data later from the last render. Side, top and preview views
 * draw the wedge and transducer geometry, and ParseXMLNode, PopulateXMLNode and BuildXMLNode save
 * and load every setting.
 */
using ZennoRia.AScan;
using ZennoRia.Modules.AScan;
using ZennoRia.Modules.Visualizations;
using ZennoRia.UT;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Base3D;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using TelmeTra;
using SYTAREX;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace ZennoRia.UTObjects.Traditional
{
    public class UTProbe : ProbeBase, IBeamTreeProviderContext
    {

        #region Members and Properties

        #region Previously Public

        // Rendering Options
        public Color BeamFillColor = Controller.Options.BeamSpreadColor;
        public Color BeamLineColor = Color.Red;
        public BeamRenderStyle BeamStyle = BeamRenderStyle.SolidBeam;
        /// <summary>
        /// Used by GetBeamColor only when BeamStyle is BySoundMode, for beam paths whose last node
        /// is not a compression node.
        /// </summary>
        public Color ColorShear = Color.FromArgb(255, Color.Blue);
        /// <summary>
        /// Used by GetBeamColor when BeamStyle is BySoundMode and the last node of a path is in
        /// compression mode.
        /// </summary>
        public Color ColorCompress = Color.FromArgb(255, Color.Red);
        /// <summary>
        /// When false, DoBeamSpread draws nothing.
        /// </summary>
        public bool ShowBeamSpread = true;
        /// <summary>
        /// Gates DoParallelBeamSpread, which draws two beams traced from the edges of the
        /// transducer face instead of an angular spread.
        /// </summary>
        public bool ShowParallelBeamSpread = false;

        /// <summary>
        /// Only controls whether near-field markers are attached to the tree. RenderNearField still
        /// computes NearField and the first path length when this is false.
        /// </summary>
        public bool ShowNearField;

        // beam Crop
        public bool Crop;
        /// <summary>
        /// Chooses which of BeamCropDistance, BeamCropTime, BeamCropSignal or Skips the
        /// BeamCropValue property reads and writes. It also decides whether EffectiveNumSkips uses
        /// Skips or the fixed limit of 8.
        /// </summary>
        public BeamCropTypes BeamCropType = BeamCropTypes.Skips;
        public float BeamCropDistance;
        public float BeamCropTime;
        public float BeamCropSignal;
        /// <summary>
        /// Also serialized under the attribute name "HalfSkips", which ParseXMLNode reads back when
        /// no BeamCropValue attribute is present.
        /// </summary>
        public int Skips = 2;

        /// <summary>
        /// Written by the BeamCropValue setter. The getter does not read it; values come from the
        /// per-type fields.
        /// </summary>
        private float _beamCropValue;

        // render
        public UTTransmissionModes TransmissionMode;
        /// <summary>
        /// When true, ray tracing leaves out geometry tagged "WeldBevel", both in the 2D ray trace
        /// options and in the 3D geometry filter in TraceBeam3D.
        /// </summary>
        public bool IgnoreWeld = true;
        /// <summary>
        /// Reset to null and -1 at the start of each AddBeamsetsToDrawing. CatchBeams sets them
        /// again only when a receiving UT probe's transducer baseline is hit.
        /// </summary>
        public string CatchProbeID;
        public int CatchChannel = -1;
        public bool ShowSurfaceDistance = false;
        public bool ShowVPathDistance = false;
        public bool ShowSnells = false;
        /// <summary>
        /// Length of the first line of the last rendered beam tree, stored by RenderNearField and
        /// returned by FirstBeamLength.
        /// </summary>
        private float _fltWedgePathLength;
        /// <summary>
        /// Shared beam service taken from Controller. GenerateBeam writes its velocity, origin,
        /// angle, skip and wedge state before projecting, so those writes must come before
        /// ProjectBeam.
        /// </summary>
        protected UTBeam srvBeam = Controller.srvBeam;
        protected esgRayTrace srvRayTrace = new esgRayTrace();

        // gates
        public GateTypes GateType = GateTypes.None;
        public float GateStart = 5f;
        public float GateLength = 5f;
        /// <summary>
        /// Set by AddBeamsetsToDrawing before the A-scan step. GetAScanSimulationContext and
        /// GetCurrRenderResult read it, and the context is null while it is unset.
        /// </summary>
        public BeamTree _lastRenderedBeamTree;
        /// <summary>
        /// Cache for GetCurrRenderResult, valid only while its ID equals RenderIDCounter.
        /// </summary>
        public UTProbeRenderResult _lastRenderResult;

        // advanced properties
        private List<Presentations> _presentations = new List<Presentations>();
        public Usages Usage = Usages.None;
        public string Reflector = "";
        public double Gain = 30; // dB
        public double GlobalGain = 0; // dB
        public double GateThreshold = 20; // %
        public double RotaryPosition = 0;
        public double ReflectorSize = 1; // mm
        public double SizingCorrectionFactor = 0; // %
        public string FilterType = "";
        public double FilterLow = 0.1; // mhz
        public double FilterHigh = 10; // mhz
        public string ZoneName = "";

        // velocity
        private VelocityModes _velocityMode = VelocityModes.Shear;
        /// <summary>
        /// Raised by the VelocityMode setter only when the value really changes.
        /// </summary>
        public event SimpleEventHandler VelocityModeChanged;

        /// <summary>
        /// Null means no pressure map has been created. RenderVisualizations creates one on the
        /// next render, and RequestPressureMap resets it to null to force a fresh one.
        /// </summary>
        PressureMap _pressureMap = null;

        // A-scan
        protected frmAScan AscanForm = null;
        /// <summary>
        /// Holds the A-scan settings, context and pending data. It is replaced as a whole through
        /// With(...) calls, not edited in place.
        /// </summary>
        public UTAscanValues AscanValues = new UTAscanValues();
        /// <summary>
        /// Incremented once per AddBeamsetsToDrawing call. GetCurrRenderResult compares it against
        /// the cached result's ID to decide whether to rebuild.
        /// </summary>
        public int RenderIDCounter = 0;

        /// <summary>
        /// Drops the reference without closing it, so the next RenderVisualizations with
        /// ShowPressureMap set creates and renders a new map.
        /// </summary>
        public void RequestPressureMap()
        {
            _pressureMap = null;
        }

        public bool ShowPressureMap = false;

        public VelocityModes VelocityMode
        {
            get { return _velocityMode; }
            set
            {
                // An equal value returns early, so listeners are not notified for no-op
                // assignments such as Copy from a probe with the same mode.
                if (value == _velocityMode)
                    return;
                _velocityMode = value;
                if (VelocityModeChanged != null)
                    VelocityModeChanged(this);
            }
        }

        /// <summary>
        /// Exposes the crop amount that matches BeamCropType. The same number means millimetres,
        /// time, signal or skips depending on the type.
        /// </summary>
        public float BeamCropValue
        {
            get
            {
                switch (BeamCropType)
                {
                    case BeamCropTypes.Distance:
                    case BeamCropTypes.DistanceFromWedge:
                    case BeamCropTypes.DepthDistanceFromWedge:
                        return BeamCropDistance;
                    case BeamCropTypes.Signal:
                        return BeamCropSignal;
                    case BeamCropTypes.Skips:
                        return Skips;
                    case BeamCropTypes.Time:
                    case BeamCropTypes.TimeFromWedge:
                        return BeamCropTime;
                    default:
                        // Any crop type not listed, such as a type with no value, reads as 0.
                        return 0;
                }
            }
            set
            {
                // The value is also routed into the field for the current BeamCropType, so
                // BeamCropType must be set before this setter. ParseXMLNode keeps that order.
                _beamCropValue = value;
                switch (BeamCropType)
                {
                    case BeamCropTypes.Distance:
                    case BeamCropTypes.DistanceFromWedge:
                    case BeamCropTypes.DepthDistanceFromWedge:
                        BeamCropDistance = value;
                        break;
                    case BeamCropTypes.Signal:
                        BeamCropSignal = value;
                        break;
                    case BeamCropTypes.Skips:
                        // Truncates to a whole skip count, so a value of 2.7 stores 2 and then
                        // reads back as 2.
                        Skips = (int)value;
                        break;
                    case BeamCropTypes.Time:
                    case BeamCropTypes.TimeFromWedge:
                        BeamCropTime = value;
                        break;
                }
            }
        }

        #endregion

        #region Transducer

        // Transducer
        public UTTransducer Transducer
        {
            // Casts the base-class transducer field. Assigning a transducer of another type
            // through the base would make this getter throw.
            get { return (UTTransducer)_Transducer; }
            set { _Transducer = value; }
        }

        public UTWedge Wedge
        {
            get { return (UTWedge)_Wedge; }
            set { _Wedge = value; }
        }

        /// <summary>
        /// Compression selects the piece's longitudinal velocity. Every other velocity mode falls
        /// through to shear.
        /// </summary>
        public virtual float PieceVelocity
        {
            get
            {
                if (VelocityMode == VelocityModes.Compression)
                    return Controller.Document.SubjectPiece.VelocityLong;
                else
                    return Controller.Document.SubjectPiece.VelocityShear;
            }
        }

        /// <summary>
        /// Pinning to the ID inverts the wedge's own mirror flag, so an ID-pinned probe with an
        /// unmirrored wedge counts as mirrored.
        /// </summary>
        public bool WedgeMirrored => IsIDPinned ? !Wedge.Mirror : Wedge.Mirror;

        // -1 if the probe is mirrored horizontally, 1 if not mirrored
        public int Flip => WedgeMirrored ? -1 : 1;

        /// <summary>
        /// The wedge's own angle, or 0 when there is no wedge. BaseAngle is not included.
        /// </summary>
        public float TransducerAngle
        {
            get
            {
                if (HasWedge)
                    return Wedge.Angle;
                else
                    return 0;
            }
        }

        /// <summary>
        /// BaseAngle plus the wedge angle. ConstructPrePieceBeamPath uses it, times Flip, to aim
        /// the beam when there is no wedge.
        /// </summary>
        public float TotalTransducerAngle
        {
            get
            {
                float Angle = BaseAngle;
                if (HasWedge)
                    Angle += Wedge.Angle;
                return Angle;
            }
        }

        // Angle based only on transducer position
        public override float BaseAngle
        {
            // On axial pieces pinned to OD or ID, the angle follows the surface curvature at the
            // probe's scan position. Otherwise it is 0 minus OffsetAngle.
            get
            {
                float Angle = 0;

                float scanpos = 0;
                float frontlen = 0;

                if (HasWedge)
                {
                    // With a wedge, the wedge front position and length drive the curvature.
                    // Without one, the probe front position with offset and the transducer length
                    // are used.
                    scanpos = Wedge.FrontPosition;
                    frontlen = Wedge.Length;
                }
                else
                {
                    scanpos = FrontPositionWithOffset;
                    frontlen = Transducer.Length;
                }

                if ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) && (PinMode == ProbePinModes.PinOD || PinMode == ProbePinModes.PinID))
                {
                    float r = 0;
                    float a = 0;
                    if (PinMode == ProbePinModes.PinOD)
                    {
                        // For OD pinning with a wedge, a = 90 - acos(length/2/r) in degrees. For
                        // example, OD 100 and wedge length 20 give r = 50, acos(0.2) = 78.46°, so
                        // a = 11.54°. Without a wedge, a stays 0.
                        r = Controller.Document.SubjectPiece.OD / 2;
                        if (HasWedge)
                            a = (float)(90 - (Angles.Degrees((Math.Acos(frontlen / 2 / r)))));
                    }
                    else
                    {
                        // For ID pinning the chord term is added to 90, or a is 180 when there is
                        // no wedge, so the probe faces the inner surface.
                        r = Controller.Document.SubjectPiece.ID / 2;
                        if (HasWedge)
                            a = (float)(90 + Angles.Degrees((Math.Acos(frontlen / 2 / r))));
                        else
                            a = 180;
                    }
                    // Converts arc length along the surface into degrees. With scanpos 10 and r
                    // 50, DegPer = 3600/314.16 = 11.46°, and the angle becomes a - 11.46 × Flip.
                    float DegPer = (float)(360 * scanpos / (2 * Math.PI * r));
                    Angle = a - DegPer * Flip;

                    // Curved wedge probes return here, so OffsetAngle is not subtracted for them.
                    // All other cases, including curved probes without a wedge, subtract it below.
                    if (HasWedge)
                        return Angle;
                }
                return Angle - OffsetAngle;
            }
        }

        #endregion

        /// <summary>
        /// Round-trips with the setter: None maps to an empty string, WallThickness to "Wall
        /// Thickness", and other values to their enum names, which the setter accepts.
        /// </summary>
        public string UsageLabel
        {
            get
            {
                if (Usage == Usages.None)
                    return "";
                else if (Usage == Usages.WallThickness)
                    return "Wall Thickness";
                else
                    return Usage.ToString();
            }
            set
            {
                // Matching is exact and case-sensitive. An unknown or empty label resets Usage to
                // None.
                switch (value)
                {
                    case "Fusion":
                        Usage = Usages.Fusion;
                        break;
                    case "Volumetric":
                        Usage = Usages.Volumetric;
                        break;
                    case "Coupling":
                        Usage = Usages.Coupling;
                        break;
                    case "TOFD":
                        Usage = Usages.TOFD;
                        break;
                    case "Wall Thickness":
                        Usage = Usages.WallThickness;
                        break;
                    default:
                        Usage = Usages.None;
                        break;
                }
            }
        }

        public List<Presentations> Presentations
        {
            get { return _presentations; }
            set { _presentations = value; }
        }

        /// <summary>
        /// Stored as a comma-plus-space separated list so it fits in one XML attribute.
        /// </summary>
        public string PresentationsLabel
        {
            get
            {
                return _presentations.Count > 0 ? string.Join(", ", _presentations) : "";
            }
            set
            {
                List<Presentations> Temp = new List<Presentations>();
                // Splits only on ", " exactly. Items separated by a bare comma stay joined and
                // then fail to parse.
                var splits = value.Split(new string[] { ", " }, StringSplitOptions.None);
                foreach (string S in splits)
                {
                    Presentations X;
                    // Case-insensitive parse. Items that fail, including the single empty item
                    // produced by an empty label, are skipped. Enum.TryParse also accepts numeric
                    // strings.
                    if (System.Enum.TryParse(S, true, out X))
                        Temp.Add(X);
                }
                // Removes duplicates, so a label that repeats a presentation stores it once, in
                // first-seen order.
                _presentations = Temp.Distinct().ToList();
            }
        }

        /// <summary>
        /// Built with appended operations, so they apply in the order written: shift by the wedge
        /// exit point, mirror X by Flip, then move to the probe's front and side position in
        /// top-view coordinates.
        /// </summary>
        public override Matrix2 GetTopViewFrontMiddleTransformMatrix()
        {
            var matrix = new Matrix2();
            if (HasWedge)
                matrix.Translate(Wedge.ExitPoint, 0, MatrixOrder.Append);
            matrix.Scale(Flip, 1, MatrixOrder.Append);
            matrix.Translate(FrontPositionWithOffset, SidePosition, MatrixOrder.Append);
            return matrix;
        }

        /// <summary>
        /// Maps probe-local 2D points to the side view: local probe transform, rotation by
        /// BaseAngle, horizontal mirror by Flip, then translation to the wedge front-bottom point.
        /// It reads Wedge.PointFrontBottom even when HasWedge is false.
        /// </summary>
        public override Matrix2 GetFrontBottomTransformMatrix()
        {
            esgPoint frontBottom = Wedge.PointFrontBottom;
            var matrix = new Matrix2();
            matrix.Multiply(LocalProbeTransform, MatrixOrder.Append);
            matrix.Rotate(BaseAngle, MatrixOrder.Append);
            matrix.Scale(Flip, 1, MatrixOrder.Append);
            matrix.Translate(frontBottom.X, frontBottom.Y, MatrixOrder.Append);
            return matrix;
        }

        /// <summary>
        /// Same chain as GetFrontBottomTransformMatrix, except the final translation keeps Y at 0
        /// and moves only along X to the wedge front-bottom point.
        /// </summary>
        public override Matrix2 GetFrontBottomTransformMatrixNoY()
        {
            esgPoint frontBottom = Wedge.PointFrontBottom;
            var matrix = new Matrix2();
            matrix.Multiply(LocalProbeTransform, MatrixOrder.Append);
            matrix.Rotate(BaseAngle, MatrixOrder.Append);
            matrix.Scale(Flip, 1, MatrixOrder.Append);
            matrix.Translate(frontBottom.X, 0, MatrixOrder.Append);
            return matrix;
        }

        /// <summary>
        /// Created once in the constructor. The 3D trace, transducer faces and front-centre
        /// coordinate frames all come from it.
        /// </summary>
        private IProbe3D _probe3D = null;

        public override IProbe3D Probe3D => _probe3D;

        /// <summary>
        /// Holds two lazily run task factories for A-scan simulation. AScanSimulationData depends
        /// on AScanBeamTracing as a sub-calculation, so it must be built after it.
        /// </summary>
        public class LongRunningCalcsUT
        {
            public UTProbe parent;
            public MiraRa.Utilities.TaskWrapperFactory<Dictionary<int, AscanSimBeamResult[]>, System.ValueTuple<UTProbeRenderResult, UTAscanValues>> AScanBeamTracing;

            public MiraRa.Utilities.TaskWrapperFactory<AScanSimulationDataResults, System.ValueTuple<String, AScanSimulationContext>> AScanSimulationData;

            public LongRunningCalcsUT(UTProbe parent)
            {
                this.parent = parent;

                // Traces the A-scan beams from the current render result and A-scan values. It
                // uses the transmit face recorded in the beam tree, or the default face from the
                // render result when the tree has none.
                AScanBeamTracing = new TaskWrapperFactory<Dictionary<int, AscanSimBeamResult[]>, (UTProbeRenderResult, UTAscanValues)>
                    (nameof(AScanBeamTracing),
                    state =>
                        AScanSimHelpers.GetRenderAscanBeamsWithCatchUT(state.Item1,
                           UTProbe.GetTXTransducerFace(state.Item1.BeamTree) ?? state.Item1.DefaultTXFace,
                           state.Item2.AScanSettings),
                    () => (parent.GetCurrRenderResult(), parent.AscanValues),
                    (a, b) => a.Item1 == b.Item1 && a.Item2 == b.Item2
                     );

                // The state includes Environment.TickCount as a string, so two states taken at
                // different ticks never compare equal.
                AScanSimulationData = new TaskWrapperFactory<AScanSimulationDataResults, (String, AScanSimulationContext)>(nameof(AScanSimulationData),
                    () =>
                       (reportProgress, state) =>
                           BuildSingleAScanSimData(reportProgress, state),
                    () => (Environment.TickCount.ToString(), parent.GetAScanSimulationContext()),
                    (a, b) => a.Item1 == b.Item1 && a.Item2 == b.Item2
                    );
            }

            /// <summary>
            /// Returns true only when every task finishes and each result is non-null.
            /// Cancellation, faults and null results all return false, and non-cancellation faults
            /// are reported through Controller.HandleException.
            /// </summary>
            public static bool WaitTasksAndCheckNull<T>(params Task<T>[] tasks)
            {
                try
                {
                    System.Threading.Tasks.Task.WaitAll(tasks);
                    if (tasks.All(x => x.Result != null))
                        return true;
                }
                catch (TaskCanceledException) { }
                catch (AggregateException ex)
                {
                    // Cancelled inner tasks are ignored. Each other inner exception is reported
                    // along with the aggregate.
                    foreach (var innerEx in ex.AllInnerExceptions(false))
                    {
                        if (!(innerEx is TaskCanceledException))
                        {
                            Controller.HandleException(innerEx);
                            Controller.HandleException(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Controller.HandleException(ex);
                }
                return false;
            }


            /// <summary>
            /// Produces single-beam simulation data: one beam, with zero transmit and receive
            /// delays keyed by element 0.
            /// </summary>
            public AScanSimulationDataResults BuildSingleAScanSimData(IProgressReportProducer reportProgress, (string, AScanSimulationContext) state)
            {
                // Volumetric-scan and focal-law display modes return an empty result without
                // tracing.
                if (state.Item2.Settings.AScanBuild.AScanDisplayMode == AScanDisplayModes.VolumetricScan
                    || state.Item2.Settings.AScanBuild.AScanDisplayMode == AScanDisplayModes.FocalLaw)
                    return new AScanSimulationDataResults();


                var s1 = state.Item2;
                // Runs the beam tracing as a sub-calculation weighted at 95 percent of this
                // calculation's progress and takes its task.
                var beamTask = reportProgress.UseSubCalculation(AScanBeamTracing, Percent.FromPercent(95d))
                    .Item2;


                // A failed, cancelled or null beam trace makes the whole result null, which
                // callers must handle.
                if (!WaitTasksAndCheckNull(beamTask))
                    return null;

                return new AScanSimulationDataResults
                {
                    TXDelays = new Dictionary<int, double> { { 0, 0 } },
                    RXDelays = new Dictionary<int, double> { { 0, 0 } },
                    Results =
                        beamTask.Result, // NOTE: not possible in full volume mode: full volume mode uses FocalLaw 
                };
            }
        }

        public LongRunningCalcsUT LongRunningUT;

        /// <summary>
        /// Creates a default wedge and transducer and links each back to this probe. The initial
        /// front position is minus the wedge length. Probe3D is created before LongRunningCalcsUT.
        /// </summary>
        public UTProbe()
        {
            Name = StaticLocalization.GetLocalizedString("$1709 UT Probe");
            Wedge = new UTWedge();
            Wedge.Probe = this;
            Wedge.Parent = this;
            Transducer = new UTTransducer();
            Transducer.Probe = this;
            Transducer.Parent = this;
            Transducer._Probe = this;
            // Reads the length of the wedge just created, so it reflects that wedge's default
            // length.
            FrontPosition = -Wedge.Length;
            // Axial pieces start pinned to the OD surface. Other pieces keep the base default pin
            // mode.
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
                PinMode = ProbePinModes.PinOD;
            _probe3D = new UTProbe3D(this);
            LongRunningUT = new LongRunningCalcsUT(this);

        }

        /// <summary>
        /// The constructor's default wedge and transducer are replaced by clones. Their Probe and
        /// Parent links are pointed at the new probe before Copy brings over the remaining
        /// settings.
        /// </summary>
        public override ProbeBase Clone()
        {
            var probe = new UTProbe();
            probe.Wedge = Wedge.Clone();
            probe.Wedge.Probe = probe;
            probe.Wedge.Parent = probe;
            probe.Transducer = Transducer.Clone();
            probe.Transducer.Probe = probe;
            probe.Transducer.Parent = probe;
            probe.Copy(this);
            return probe;
        }

        /// <summary>
        /// Copies base settings, then rendering, crop, transmission, velocity, catch and usage
        /// fields. VelocityMode goes through its property, so VelocityModeChanged fires on the
        /// target when the mode differs.
        /// </summary>
        public virtual void Copy(UTProbe Source)
        {
            base.Copy(Source);
            BeamFillColor = Source.BeamFillColor;
            BeamLineColor = Source.BeamLineColor;
            BeamStyle = Source.BeamStyle;
            Mirrored = Source.Mirrored;
            ShowBeamSpread = Source.ShowBeamSpread;
            ShowNearField = Source.ShowNearField;
            BeamCropType = Source.BeamCropType;
            BeamCropTime = Source.BeamCropTime;
            BeamCropDistance = Source.BeamCropDistance;
            BeamCropSignal = Source.BeamCropSignal;
            Skips = Source.Skips;
            TransmissionMode = Source.TransmissionMode;
            ShowSurfaceDistance = Source.ShowSurfaceDistance;
            ShowVPathDistance = Source.ShowVPathDistance;
            VelocityMode = Source.VelocityMode;
            CatchProbeID = Source.CatchProbeID;
            CatchChannel = Source.CatchChannel;
            Usage = Source.Usage;
            Reflector = Source.Reflector;
            Gain = Source.Gain;
            GlobalGain = Source.GlobalGain;
            GateThreshold = Source.GateThreshold;
            RotaryPosition = Source.RotaryPosition;
            ReflectorSize = Source.ReflectorSize;
            SizingCorrectionFactor = Source.SizingCorrectionFactor;
            IgnoreWeld = Source.IgnoreWeld;
        }

        #endregion

        #region Geometry

        // when the angle is 0 the wedge/transducer should point towards the piece vertically so that line is located above
        // the probe position.  This is to make the geometry consistent for all configurations (flat, lefttangent, righttangent,
        // and center, inside and outside curved surface od and id.
        // the base angle is used by the renderSideview and renderTopview to construct the wedge and transducer and to draw 
        // the adjust by wall thickness arcdimension.
        // The cropping and projectbeam functions get the transmitter vector by calling esgLine.tangentangle

        protected override void OnAfterDisplayOnDrawingChanged()
        {
            // Closes any open pressure map when the probe's display-on-drawing state changes. The
            // reference is kept.
            _pressureMap?.Close();
        }

        #region 2DTopViewHelpers

        // Used with the DoBeamSpread method and cropping.
        public float Velocity => Wedge.Velocity;

        /// <summary>
        /// Wavelength is velocity divided by transducer frequency. For example, 3.24 / 5 = 0.648 in
        /// the velocity's length unit.
        /// </summary>
        public float WavelengthPieceShear => SubjectPiece.VelocityShear / Transducer.Frequency;

        public float WavelengthPieceCompress => SubjectPiece.VelocityLong / Transducer.Frequency;

        public float WavelengthProbe => Velocity / Transducer.Frequency;

        public float WavelengthWedge => WavelengthProbe;

        /// <summary>
        /// Refracted angle in the piece from the wedge angle and the wedge and piece velocities. It
        /// matches RefractedAngle().
        /// </summary>
        public float BeamAngle
        {
            get
            {
                var result = utMath.RefractedAngle(TransducerAngle, Velocity, PieceVelocity);
                return result;
            }
        }

        /// <summary>
        /// Full spread angle = 2 × asin(k × wavelength / size). Round transducers use their
        /// diameter and their own K factor. Other shapes use their length and a K factor looked up
        /// from the dB drop.
        /// </summary>
        public static float CalcBeamSpread(double velocity, double dbDrop, UTTransducer Transducer)
        {
            double size;
            float k;
            if (Transducer.ShapeType == UTTransducerType.Round)
            {
                size = Transducer.Diameter;
                k = Transducer.KFactor;
            }
            else
            {
                size = Transducer.Length;
                k = Controller.srvTableLookup.GetKFactor((float)dbDrop);
            }

            double wv = velocity / Transducer.Frequency;
            // For example, velocity 3.24, frequency 5, size 10 and k 1 give asin(0.0648) = 3.72°,
            // so the result is 7.43°. If k × wavelength exceeds size, Asin returns NaN.
            return (float)utMath.Degrees(Math.Asin(k * wv / size)) * 2;
        }

        /// <summary>
        /// Uses this probe's transducer and its configured dB drop.
        /// </summary>
        public float CalcBeamSpread(double velocity) => CalcBeamSpread(velocity, Transducer.DBDrop, Transducer);


        public float BeamSpreadPieceShear => CalcBeamSpread(SubjectPiece.VelocityShear);

        public float BeamSpreadPieceCompress => CalcBeamSpread(SubjectPiece.VelocityLong);

        public float BeamSpreadProbe => CalcBeamSpread(Velocity);

        public float BeamSpreadWedge => BeamSpreadProbe;

        /// <summary>
        /// Cuts the 2D tree by the current crop type and value. Tree nodes are changed in place.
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
        /// With a crop type other than Skips, tracing still stops after 8 skips, and the crop then
        /// shortens the result.
        /// </summary>
        int EffectiveNumSkips => BeamCropType == BeamCropTypes.Skips ? Skips : 8;

        /// <summary>
        /// Traces one 3D beam from a transducer face. The face's own element ray is used unless
        /// another ray is passed, as DoParallelBeamSpread does for the face edges.
        /// </summary>
        public BeamTree3D TraceBeam3D(ITransducerFace3D transducerFace3D, ImmutableRay3D ray = null)
        {
            Wedge.VelocityLong = Wedge.ActualVelocity;  // to change velocity of wedge while raytracing but not change the Wedge project.

            var opts = new RayTraceOptions();


            if (IgnoreWeld)
                opts.GetUsableGeometry = pm => pm.Beam.Scene.Geometry.Where(g => g.UnderlyingEsg.Tag != "WeldBevel");

            var scene = SubjectPiece.GetSceneBuilder(forRayTrace: true);


            ray = ray ?? transducerFace3D.GetElementRay();
            // Converts the wedge into its ray-trace object so the beam starts inside the wedge
            // medium.
            var initialUTWedge = scene.GetRayTraceObjects(new UTWedge[] { Wedge }).First();
            // The face normal is oriented relative to the ray direction before it is passed to the
            // beam.
            var normalVec = PointExtensions.ToVVector3D(transducerFace3D.GetNormal(ray.Point)).ReversedRelativeTo(
                PointExtensions.ToVVector3D(ray.Direction));
            // The beam starts in compression mode with a zero correction and the effective skip
            // limit.
            var beam = new UTBeam3D(ray, normalVec, EffectiveNumSkips, SoundModes.Compression, new BeamCorrection(0, 0),

                Controller.View.WorkspaceScene.RayTraceScene3D, opts, initialUTWedge, transducerFace3D);

            // The rule for continuing the trace depends on VelocityMode.
            opts.ShouldBeamRayTraceContinue = RayTraceOptions.StandardShouldBeamTraceContinue(VelocityMode);

            var bt = RayTracer3D.TraceRay(beam);

            return bt;
        }

        /// <summary>
        /// Projects a 3D tree onto the XZ plane using the subject piece configuration, giving the
        /// 2D tree that the drawing code uses.
        /// </summary>
        private BeamTree GetBeamTree2D(BeamTree3D bt3d)
        {
            var bt2d = ZennoRia.UTObjects.PhasedArray3D.BeamTreeProperties.GetBeamTree2D(Controller.Document.SubjectPiece.GetConfig(), bt3d, BeamTreeViewPoints.XZPlane);
            return bt2d;
        }

        /// <summary>
        /// Traces from the first face of the first 3D transducer, crops in 3D, and only then
        /// converts to 2D, so the projected tree is already cropped.
        /// </summary>
        BeamTree GenerateBeam3D()
        {
            var transducerFace3D = this.Probe3D.Transducers.First().Faces.First();
            var bt = TraceBeam3D(transducerFace3D);


            CropBeam3D(bt);

            return GetBeamTree2D(bt);
        }


        public bool Is3DMode => !Is2DModeForBeamsets;

        /// <summary>
        /// The wedge or no-wedge path is computed first. Its start and angle seed srvBeam for the
        /// 2D projection.
        /// </summary>
        BeamTree GenerateBeam()
        {
            esgLine WedgePath = ConstructPrePieceBeamPath();

            srvBeam.VelocityProbe = Velocity;
            srvBeam.VelocityPiece = PieceVelocity;

            srvBeam.Origin = WedgePath.Start;
            srvBeam.ProjectionAngle = WedgePath.Angle;
            srvBeam.Skips = EffectiveNumSkips;

            srvBeam.CurrentWedge = Wedge;
            srvBeam.Z = SidePosition;

            // This global ray-trace option tag is set before either branch runs.
            Controller.srvRayTrace.options.ExcludeGeometryTag = IgnoreWeld ? "WeldBevel" : "";

            // The 3D branch traces from the Probe3D face and does not read the srvBeam fields set
            // above.
            if (Is3DMode)
                return GenerateBeam3D();
            else
            {
                var TransducerBaseline = Transducer.TransducerBaseline();
                // The 2D beam is projected from the transducer baseline's tangent angle and placed
                // at the probe's side position.
                BeamTree bt = srvBeam.ProjectBeam(VelocityMode, TransducerBaseline.TangentAngle);
                bt.ExtrudeZ = SidePosition;
                return bt;
            }
        }

        /// <summary>
        /// Gives spread boundary trees 5-unit round-joined lines in the spread colour from options,
        /// for both line styles, with the second style forced solid.
        /// </summary>
        public void ApplyBeamSpreadColours(BeamTree bt)
        {
            bt.LineStyle.Width = 5;
            bt.LineStyle.LineJoin = LineJoin.Round;
            bt.LineStyle.Color = Controller.Options.BeamSpreadColor;
            bt.LineStyle2.Width = 5;
            bt.LineStyle2.LineJoin = LineJoin.Round;
            bt.LineStyle2.Color = Controller.Options.BeamSpreadColor;
            bt.LineStyle2.DashStyle = DashStyle.Solid;
        }

        /// <summary>
        /// In 3D mode the beam tree must carry a 3D builder result, because the source 3D tree and
        /// its transmit face are read from it. Crops are applied to every spread tree before
        /// projection.
        /// </summary>
        public void DoBeamSpread(esgLayer Layer, BeamTree beamTree)
        {
            if (ShowBeamSpread)
            {
                var Pen = new Pen(BeamFillColor, 5);
                Pen.MiterLimit = 0;
                Pen.LineJoin = LineJoin.Round;

                if (Is3DMode)
                {
                    var bt2d3 = beamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
                    BeamTree3D bt3d = bt2d3.SourceTree;
                    var uTBeam3D = bt3d.Beam as UTBeam3D;
                    var transducerFace3D = uTBeam3D.TXTransducerFace;
                    var cf = transducerFace3D.Element0CoordinateFrame;
                    // The spread options are built to match the 2D angles: probe-side spread from
                    // the wedge velocity, and piece-side spread chosen per sound mode. The ray is
                    // taken from the element-0 frame's origin along its Y axis. The 40 and 500
                    // arguments are passed through unchanged.
                    BeamsetHelpers.SpreadOptions spreadOptions = BeamsetHelpers.SpreadOptions.CreateMatch2D(BeamSpreadProbe,
                        soundMode => soundMode == SoundModes.Shear ? BeamSpreadPieceShear : BeamSpreadPieceCompress,
                        new ImmutableRay3D(cf.Origin, cf.AxisY), 40, 500);

                    var spreadResult = BeamsetHelpers.CalculateBeamSpread(bt3d, spreadOptions);
                    if (spreadResult.Success)
                    {
                        foreach (var bt3 in spreadResult.All)
                            CropBeam3D(bt3);

                        var outerBeams = spreadResult.Boundaries.Select(b => GetBeamTree2D(b)).ToArray();

                        foreach (var bt in outerBeams)
                            ApplyBeamSpreadColours(bt);


                        var innerBeams = spreadResult.Inner.Select(b => GetBeamTree2D(b)).ToArray();

                        // Inner spread trees take the fill pen for both line styles. Boundary
                        // trees keep the options colour from ApplyBeamSpreadColours.
                        foreach (var bt in innerBeams)
                            bt.LineStyle = bt.LineStyle2 = Pen;

                        // Inner trees are added first and boundary trees after them in the same
                        // layer.
                        Layer.AddRange(innerBeams.Concat<esgGraphic>(outerBeams));
                    }
                }
                else
                {
                    double x = Transducer.TransducerBaseline().TangentAngle;
                    BeamTree Inner = null;
                    BeamTree Outer = null;
                    // The service may replace beamTree through the ref parameter. It outputs the
                    // two boundary trees, or nulls when it cannot build them.
                    srvBeam.BeamSpreadBoundaries(x, ref beamTree, BeamSpreadProbe, BeamSpreadPieceShear, BeamSpreadPieceCompress, out Inner, out Outer, BeamCropType, BeamCropValue);
                    if ((Inner != null) && (Outer != null))
                    {
                        CropBeam(Inner);
                        CropBeam(Outer);
                        Inner.ExtrudeZ = SidePosition;
                        Outer.ExtrudeZ = SidePosition;
                        // The area between the boundaries is filled before the boundary trees are
                        // added. Each boundary is added only if IsBeamSpreadBeamTreeOk accepts it.
                        srvBeam.FillBeamBoundary(x, this, Layer, Inner, Outer, BeamFillColor, SidePosition, BeamCropType, BeamCropValue);
                        if (UTBeam.IsBeamSpreadBeamTreeOk(Inner))
                            Layer.Add(Inner);
                        if (UTBeam.IsBeamSpreadBeamTreeOk(Outer))
                            Layer.Add(Outer);
                    }
                }
            }

        }

        /// <summary>
        /// Draws a band as wide as the transducer instead of an angular spread. Unlike
        /// DoBeamSpread, the 2D branch only fills the band and adds no boundary trees.
        /// </summary>
        public void DoParallelBeamSpread(esgLayer Layer, BeamTree beamTree)
        {
            if (ShowParallelBeamSpread)
            {
                var Pen = new Pen(BeamFillColor, 5);
                Pen.MiterLimit = 0;
                Pen.LineJoin = LineJoin.Round;

                if (Is3DMode)
                {

                    var bt2d3 = beamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
                    BeamTree3D bt3D = bt2d3.SourceTree;

                    var uTbeam3D = bt3D.Beam as UTBeam3D;
                    // Two extra beams are traced from the minimum and maximum of the face's first
                    // axis, both in the main beam's direction, so they run parallel.
                    var faceExtents = uTbeam3D.TXTransducerFace.GetUVPointFaceExtents();
                    var ray1 = new ImmutableRay3D(uTbeam3D.TXTransducerFace.UVPointToPoint(faceExtents.Axis1Min), uTbeam3D.Ray.Direction);
                    var ray2 = new ImmutableRay3D(uTbeam3D.TXTransducerFace.UVPointToPoint(faceExtents.Axis1Max), uTbeam3D.Ray.Direction);
                    var bt3d1 = TraceBeam3D(uTbeam3D.TXTransducerFace, ray1);
                    var bt3d2 = TraceBeam3D(uTbeam3D.TXTransducerFace, ray2);
                    var cf = uTbeam3D.TXTransducerFace.Element0CoordinateFrame;
                    // A spread angle of 0 at the origin lets the calculation follow the two traced
                    // edge beams.
                    BeamsetHelpers.SpreadOptions spreadOptions = BeamsetHelpers.SpreadOptions.CreateOnlyAtOrigin(0, new ImmutableRay3D(cf.Origin, cf.AxisY), 40, 500);
                    var spreadResult = BeamsetHelpers.CalculateBeamSpread(bt3d1, bt3d2, spreadOptions);

                    if (spreadResult.Success)
                    {

                        foreach (var bt3 in spreadResult.All)
                            CropBeam3D(bt3);


                        var outerBeams = spreadResult.Boundaries.Select(b => GetBeamTree2D(b)).ToArray();
                        foreach (var bt in outerBeams)
                            ApplyBeamSpreadColours(bt);

                        var innerBeams = spreadResult.Inner.Select(b => GetBeamTree2D(b)).ToArray();
                        foreach (var bt in innerBeams)
                            bt.LineStyle = bt.LineStyle2 = Pen;


                        Layer.AddRange(innerBeams.Concat<esgGraphic>(outerBeams));
                    }
                }
                else
                {
                    // The band width is the diameter for round transducers and the length for any
                    // other shape.
                    float bs = (Transducer.ShapeType == UTTransducerType.Round) ? Transducer.Diameter : Transducer.Length;
                    BeamTree Inner = null;
                    BeamTree Outer = null;
                    var x = Transducer.TransducerBaseline().TangentAngle;
                    srvBeam.BeamParallelBoundariesAsNaturalTrace(x, beamTree, out Inner, out Outer, bs);
                    if ((Inner != null) && (Outer != null))
                    {
                        CropBeam(Inner);
                        CropBeam(Outer);
                        Inner.ExtrudeZ = SidePosition;
                        Outer.ExtrudeZ = SidePosition;
                        srvBeam.FillBeamBoundary(x, this, Layer, Inner, Outer, Pen.Color, SidePosition, BeamCropType, BeamCropValue);
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Rendering

        #region Top and side view

        public ZennoRia.UTObjects.Base.PieceBase SubjectPiece => Controller.Document.SubjectPiece;

        /// <summary>
        /// The start of the path from transducer to piece surface, recomputed on every read.
        /// </summary>
        public esgPoint BeamOriginPoint
        {
            get
            {
                esgLine ProbePath = ConstructPrePieceBeamPath();
                return ProbePath.Start;
            }
        }

        public float RefractedAngle()
        {
            var Result = utMath.RefractedAngle(TransducerAngle, Velocity, PieceVelocity);

            return Result;
        }

        /// <summary>
        /// Left wedges keep the sign of the refracted angle. Any other side negates it.
        /// </summary>
        public float RefractedAngle(WedgeSides WedgeSide)
        {
            var Result = RefractedAngle();
            return WedgeSide == WedgeSides.Left ? Result : -Result;
        }

        #region Beam Visual Options

        #region Beam 2D

        /// <summary>
        /// Dimensions the surface distance between points 1 and 3 of the first beam path. Paths
        /// with fewer than 4 points draw nothing.
        /// </summary>
        protected void AddSurfaceDistance(esgLayer Layer, esgPolyline FirstBeam)
        {
            if (FirstBeam.Points.Count < 4)
                return;
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
            {
                esgPoint pt1 = FirstBeam.Points[1];
                esgPoint pt2 = FirstBeam.Points[3];
                // On axial pieces the dimension is an arc about the ID/OD centre. It runs
                // clockwise when point 1 lies left of point 3.
                var Arc = new esgArcDimension(new Pen(Controller.Options.DimensionLineColor), Controller.Options.DimensionTextColor, Controller.Document.SubjectPiece.IDODCenter, pt2, pt1);
                if (pt1.X < pt2.X)
                    Arc.Direction = MathUtils.ArcDirections.Clockwise;
                // ID-pinned probes put the handle and text on one side, and any other pin mode
                // puts them on the opposite side.
                if (PinMode == ProbePinModes.PinID)
                {
                    Arc.HandleHeight = 6;
                    Arc.Alignment = TextAlignmentEnum.BottomCenter;
                }
                else
                {
                    Arc.HandleHeight = -6;
                    Arc.Alignment = TextAlignmentEnum.TopCenter;
                }
                Layer.Add(Arc);
            }
            else
            {
                esgPoint pt1 = FirstBeam.Points[1];
                esgPoint pt2 = FirstBeam.Points[3];
                var Dim = new esgDimension(pt1, pt2, 0, 0.8f, "");
                // On flat pieces the straight dimension is rotated 180° about its centre when
                // point 1 lies left of point 3.
                if (pt1.X < pt2.X)
                    Dim.Rotate(Dim.Center, 180, MathUtils.ArcDirections.CounterClockwise);
                Dim.TextScale = 0.8f;
                Dim.BarHeight = 3;
                Layer.Add(Dim);
            }

        }

        /// <summary>
        /// Draws the V-path dimension through points 1, 2 and 3 of the first beam path, with
        /// extension lines from points 1 and 3 and a text label at point 2.
        /// </summary>
        protected void AddVPathDistance(esgLayer Layer, esgPolyline FirstBeam)
        {
            if (FirstBeam.Points.Count < 4)
                return;

            esgPoint pt1 = FirstBeam.Points[1];
            esgPoint pt2 = FirstBeam.Points[2];
            esgPoint pt3 = FirstBeam.Points[3];
            int ExtensionDistance = 7;
            int DimOffset = 5;
            int YDif = DimOffset;
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
            {
                // Axial ID pinning keeps positive offsets and pushes the text out by 4 more, so
                // YDif = 9. Other axial cases and flat pieces negate all three values to -7, -5
                // and -5.
                if (PinMode == ProbePinModes.PinID)
                    YDif += 4;
                else
                {
                    ExtensionDistance = -ExtensionDistance;
                    DimOffset = -DimOffset;
                    YDif = -YDif;
                }
                esgPoint ODCenter = Controller.Document.SubjectPiece.IDODCenter;
                // On axial pieces, extension lines and dimension points are projected radially
                // from the centre. Points 1 and 3 share point 1's radius plus the offset.
                double BeamToODCenterDistance = ODCenter.Distance(pt1);
                var Line1 = new esgLine(Controller.Options.DimensionLineColor, 1, pt1, ODCenter.Project(BeamToODCenterDistance + ExtensionDistance, ODCenter.Angle(pt1)));
                var Line2 = new esgLine(Controller.Options.DimensionLineColor, 1, pt3, ODCenter.Project(BeamToODCenterDistance + ExtensionDistance, ODCenter.Angle(pt3)));
                Layer.Add(Line1);
                Layer.Add(Line2);
                esgPoint Dim1 = ODCenter.Project(BeamToODCenterDistance + DimOffset, ODCenter.Angle(pt1));
                esgPoint Dim2 = ODCenter.Project(ODCenter.Distance(pt2) + DimOffset, ODCenter.Angle(pt2));
                esgPoint Dim3 = ODCenter.Project(BeamToODCenterDistance + DimOffset, ODCenter.Angle(pt3));
                var Dim = new esgPolyDimension(Controller.Options.DimensionLineColor, 1, Dim1, Dim2, Dim3) { TextScale = 0 };
                Layer.Add(Dim);
            }
            else
            {
                ExtensionDistance = -ExtensionDistance;
                DimOffset = -DimOffset;
                YDif = -YDif;
                // On flat pieces the offsets are vertical. For example, a point 1 at (10, 0) gets
                // an extension line to (10, -7) and a dimension point at (10, -5).
                var Line1 = new esgLine(Controller.Options.DimensionLineColor, 1, pt1, new esgPoint(pt1.X, pt1.Y + ExtensionDistance));
                var Line2 = new esgLine(Controller.Options.DimensionLineColor, 1, pt3, new esgPoint(pt3.X, pt3.Y + ExtensionDistance));
                Layer.Add(Line1);
                Layer.Add(Line2);
                esgPoint Dim1 = new esgPoint(pt1.X, pt1.Y + DimOffset);
                esgPoint Dim2 = new esgPoint(pt2.X, pt2.Y + DimOffset);
                esgPoint Dim3 = new esgPoint(pt3.X, pt3.Y + DimOffset);
                var Dim = new esgPolyDimension(Controller.Options.DimensionLineColor, 1, Dim1, Dim2, Dim3) { TextScale = 0 };
                Layer.Add(Dim);
            }
            // The label shows CalcVPathDistance, which is the sum of the path's second and third
            // segments.
            string str = "Vpath Distance = " + Common.FormatMeasurement(CalcVPathDistance(FirstBeam));
            double x1 = FirstBeam.Points[2].X;
            double y1 = FirstBeam.Points[2].Y + YDif;
            Layer.Add(new esgText(Controller.Options.DimensionTextColor, x1, y1, str, TextAlignmentEnum.TopCenter, 0, 0.8f));
        }

        /// <summary>
        /// The straight-line distance between points 1 and 3, or 0 with fewer than 4 points. On
        /// axial pieces this is the chord, even though AddSurfaceDistance draws an arc.
        /// </summary>
        protected float CalcSurfaceDistance(esgPolyline FirstBeam)
        {
            if (FirstBeam.Points.Count < 4)
                return 0;
            esgPoint pt1 = FirstBeam.Points[1];
            esgPoint pt2 = FirstBeam.Points[3];
            return (float)pt1.Distance(pt2);
        }

        /// <summary>
        /// Adds the lengths of segments 1 and 2. Any exception while reading them yields 0.
        /// </summary>
        protected float CalcVPathDistance(esgPolyline FirstBeam)
        {
            try
            {
                if (FirstBeam.NumSegments < 2)
                    return 0;
                return (float)(FirstBeam.Segment(1).Length + FirstBeam.Segment(2).Length);
            }
            catch
            {
                return 0;
            }
        }
        #endregion
        #endregion



        /// <summary>
        /// Returns the sound path from the probe to the piece surface. With a wedge, the wedge
        /// builds it. Otherwise a 50-unit line starts at the probe's surface point and is shortened
        /// to its first strict crossing of the piece surface.
        /// </summary>
        public esgLine ConstructPrePieceBeamPath()
        {
            if (HasWedge)
                return Wedge.ConstructBeamPath();
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && (PinMode == ProbePinModes.PinOD || PinMode == ProbePinModes.PinID))
            {
                esgPoint c = Controller.Document.SubjectPiece.IDODCenter;
                float r = Controller.Document.SubjectPiece.OD / 2;
                // The surface point sits FrontY outside the OD radius, or FrontY inside the ID
                // radius when pinned to the ID. Its angle is 90° minus the front position
                // converted to degrees of arc.
                float surfaceRadius = r + FrontY;
                if (PinMode != ProbePinModes.PinOD)
                {
                    r = Controller.Document.SubjectPiece.ID / 2;
                    surfaceRadius = r - FrontY;
                }
                esgPoint surfacep = c.Project(surfaceRadius, (float)(90 - 360 * FrontPositionWithOffset / (2 * Math.PI * r)));


                float ll = 50;
                // The aim angle is TotalTransducerAngle mirrored by Flip and shifted by -90.
                float anglel = TotalTransducerAngle * Flip - 90;
                esgLine linel = new esgLine(surfacep, surfacep.Project(ll, anglel));
                esgCircle c3 = new esgCircle(Controller.Document.SubjectPiece.IDODCenter, r);

                esgPoint int1 = new esgPoint();
                esgPoint int2 = new esgPoint();
                // The line is clipped only when a circle intersection lies strictly inside the
                // segment. Otherwise the full 50-unit line is returned.
                if (c3.Intersect(linel, ref int1, ref int2) == true)
                {
                    if (linel.OnSegmentExclusive(ref int1))
                        linel = new esgLine(surfacep, int1);
                }
                return linel;
            }
            else
            {
                esgPoint surfacep = new esgPoint(FrontPositionWithOffset, FrontY);
                float ll = 50;
                float anglel = TotalTransducerAngle * Flip - 90;
                esgLine linel = new esgLine(surfacep, surfacep.Project(ll, anglel));
                // Flat pieces clip against the Y = 0 line between X = -1000 and 1000.
                esgLine cylml = new esgLine(-1000, 0, 1000, 0);
                esgPoint tempp = new esgPoint();
                if (cylml.Intersect(linel, out tempp) == true)
                {
                    if (linel.OnSegmentExclusive(ref tempp))
                        linel = new esgLine(surfacep, tempp);
                }
                return linel;
            }
        }

        /// <summary>
        /// Draws how far the probe sits from the piece index. OD and ID pinned axial pieces get arc
        /// dimensions about the centre, and others get a straight dimension at Y = 0. The optional
        /// transform applies only to the straight case.
        /// </summary>
        public void RenderSideOffsetDimension(esgLayer Layer, float ExitPointX, Func<esgPoint, esgPoint> pointTransform = null)

        {
            esgPoint odcenter = Controller.Document.SubjectPiece.IDODCenter;
            esgPoint odpoint = Controller.Document.SubjectPiece.PointODIndex;
            esgPoint idpoint = Controller.Document.SubjectPiece.PointIDIndex;
            float Index = Controller.Document.SubjectPiece.Index;
            esgPoint dimpoint1 = new esgPoint(FrontPositionWithOffset, 0);
            // The dimension anchors at the wedge exit point when there is a wedge. Otherwise it
            // anchors at the probe's surface point, computed the same way as in
            // ConstructPrePieceBeamPath.
            if (HasWedge)
                dimpoint1 = Wedge.PointExitBottom;
            else
            {
                if ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) && (PinMode == ProbePinModes.PinOD || PinMode == ProbePinModes.PinID))
                {
                    esgPoint C = Controller.Document.SubjectPiece.IDODCenter;
                    float R = Controller.Document.SubjectPiece.OD / 2;
                    if (PinMode != ProbePinModes.PinOD)
                    {
                        R = Controller.Document.SubjectPiece.ID / 2;
                    }
                    dimpoint1 = C.Project(R, (float)(90 - 360 * FrontPositionWithOffset / (2 * Math.PI * R)));
                }
                else
                    dimpoint1 = new esgPoint(FrontPositionWithOffset, FrontY);
            }
            if ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) && (PinMode == ProbePinModes.PinOD))
            {
                float Dim = Controller.Document.SubjectPiece.OD / 2;
                // The anchor is projected onto the OD circle along its angle from the centre.
                esgPoint dimpoint2 = odcenter.Project(Dim, odcenter.Angle(dimpoint1));
                // Probes beyond the index draw the arc from index to probe. Probes before it
                // reverse the endpoints and mark the value negative. The label shows FrontPosition
                // in both cases.
                if (FrontPositionWithOffset > Index)
                {
                    var Arc = Common.AddArcDimension(Layer, odcenter, odpoint, dimpoint2, 3, 0.8f);
                    Arc.OverrideLabel = Common.FormatMeasurement(FrontPosition);
                    Arc.Alignment = TextAlignmentEnum.BottomCenter;
                    Arc.FillStyle = null;
                    Arc.EnsureLessOrEqualTo180();
                }
                else
                {
                    var Arc = Common.AddArcDimension(Layer, odcenter, dimpoint2, odpoint, 3, 0.8f);
                    Arc.OverrideLabel = Common.FormatMeasurement(FrontPosition);
                    Arc.NegativeValue = true;
                    Arc.Alignment = TextAlignmentEnum.BottomCenter;
                    Arc.FillStyle = null;
                    Arc.EnsureLessOrEqualTo180();
                }
            }
            else if ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) && (PinMode == ProbePinModes.PinID))
            {
                float Dim = Controller.Document.SubjectPiece.ID / 2;
                // ID pinning projects onto the ID circle and uses a -7 offset with top-centred
                // text.
                esgPoint dimpoint2 = odcenter.Project(Dim, odcenter.Angle(dimpoint1));
                if (FrontPositionWithOffset > Index)
                {
                    var Arc = Common.AddArcDimension(Layer, odcenter, idpoint, dimpoint2, -7, 0.8f);
                    Arc.OverrideLabel = Common.FormatMeasurement(FrontPosition);
                    Arc.Alignment = TextAlignmentEnum.TopCenter;
                    Arc.FillStyle = null;
                    Arc.EnsureLessOrEqualTo180();
                }
                else
                {
                    var Arc = Common.AddArcDimension(Layer, odcenter, dimpoint2, idpoint, -7, 0.8f);
                    Arc.OverrideLabel = Common.FormatMeasurement(FrontPosition);
                    Arc.NegativeValue = true;
                    Arc.Alignment = TextAlignmentEnum.TopCenter;
                    Arc.FillStyle = null;
                    Arc.EnsureLessOrEqualTo180();
                }
            }
            else
            {
                esgPoint dimpoint = new esgPoint(Index, 0);
                esgPoint dimpoint2 = new esgPoint(ExitPointX, 0);
                if (pointTransform != null)
                    dimpoint2 = pointTransform(dimpoint2);
                // The straight dimension is always ordered left to right. Positions before the
                // index are flagged negative.
                if (ExitPointX > Index)
                    Common.AddStandardDimension(Layer, dimpoint, dimpoint2, 3, 0.8f);
                else
                {
                    var dim=Common.AddStandardDimension(Layer, dimpoint2, dimpoint, 3, 0.8f);
                    dim.NegativeValue = true;
                }
            }
        }

        // transducer and wedge render on planar surface with the dimension arrow or other probe path link located
        // on the base line of the render, to have the wedge and transducer appear to touch a geometry render must
        // transform with the base angle to set the correct position of the probe. proper render must take into original
        // render with an angle of zero to properly adjust for object wall thickness.
        public override void RenderSideView(esgLayer Layer, bool Simple = false)
        {
            // Nothing is drawn when the probe is hidden, unless the controller ignores render
            // visibility.
            if (!DisplayOnDrawing && !Controller.IgnoreRenderVisibility)
                return;

            esgLayer lyrTemp = new esgLayer("");
            // The wedge's mirror, exit position and front height are synced from the probe before
            // any outline is built, because the outlines read them.
            Wedge.Mirror = Mirrored;
            Wedge.ExitPosition = FrontPositionWithOffset;
            Wedge.FrontY = FrontY;
            if (HasWedge)
            {
                var outline = Wedge.SideViewOutline();
                lyrTemp.Add(outline);
                if ((Simple == false))
                {
                    if (ShowDimsWedge == true)
                        Wedge.RenderSideOutlineDimensions(lyrTemp, Mirrored, outline);
                    if (ShowWedgePartNumber)
                        Wedge.RenderSidePartLabel(lyrTemp, Mirrored, FrontPositionWithOffset);
                }
            }
            lyrTemp.Add(Transducer.SideViewOutline());
            if ((Simple == false))
            {
                // The transducer part label is drawn only when both ShowDimPosition and
                // ShowTransducerPartNumber are set.
                if (ShowDimPosition)
                    if (ShowTransducerPartNumber)
                        Transducer.RenderSidePartLabel(lyrTemp);
                if (ShowProbeLabel)
                    RenderSideProbeLabel(lyrTemp);
            }

            // The wedge, transducer and label are drawn in a temporary layer and transformed for
            // the transverse angle as a group.
            Layer.AddRange(TransformSideViewLayerForTransverse(lyrTemp));

            if ((Simple == false))
            {
                // The position dimension is added straight to the output layer. In non-2D side
                // views, the transverse point transform moves only its probe-side point.
                if (Is2DModeForSideView)
                {
                    if (ShowDimPosition)
                        RenderSideOffsetDimension(Layer, FrontPositionWithOffset);
                }
                else
                {
                    var sideViewProbePointTransform = TransformSideViewProbePointForTransverse();
                    if (ShowDimPosition)
                        RenderSideOffsetDimension(Layer, FrontPositionWithOffset, sideViewProbePointTransform);
                }
            }
            // 3D probe entities are appended after the 2D graphics.
            Layer.AddRange(GetProbe3DEntities());
        }

        // transducer and wedge render on planar surface, a rotate has to be applied to the probe to render properly on 
        // curved surface the dweg and top of transducer cof must be copied to side view to draw to proper dimensions and properly
        // adjust the raypath to the wall thickness
        public override void RenderTopView(esgLayer Layer)
        {
            if (!DisplayOnDrawing && !Controller.IgnoreRenderVisibility)
                return;

            esgLayer lyrTemp = new esgLayer("");

            Wedge.Mirror = Mirrored;
            Wedge.ExitPosition = FrontPositionWithOffset;
            Wedge.FrontY = FrontY;

            if (HasWedge)
                Wedge.RenderTopView(lyrTemp, ShowDimsWedge);
            Transducer.RenderTopView(lyrTemp);
            if (ShowProbeLabel)
                RenderTopProbeLabel(lyrTemp);


            // The transverse transform is applied only when a transverse, wedge-front or offset
            // angle is nonzero. Otherwise the temporary layer is copied over unchanged.
            if (!(TransverseAngle == 0 && WedgeFrontAngle == 0) || OffsetAngle != 0)
            {
                Func<esgGraphic, esgGraphic> TransformProbe = TransformForTopViewTransverse();
                Func<esgPoint, esgPoint> probePointTransform2 = TransformTopViewProbePointForTransverse();
                foreach (esgGraphic Geo in lyrTemp)
                    Layer.Add(TransformProbe(Geo));

                if (ShowDimPosition)
                    RenderTopOffsetDimension(Layer, probePointTransform2);
            }
            else
            {
                if (ShowDimPosition)
                    RenderTopOffsetDimension(lyrTemp);
                Layer.AddRange(lyrTemp);
            }
        }

        /// <summary>
        /// Draws the probe in a neutral pose for a preview. OffsetAngle, FrontY, FrontPosition and
        /// PinMode are zeroed, drawn and restored while DisableUpdates is set, so the temporary
        /// changes do not trigger rebuilds.
        /// </summary>
        public override void RenderPreview(esgLayer Layer)
        {
            // don't rebuild probe
            DisableUpdates = true;

            Wedge.Mirror = false;
            // The wedge is placed so that its exit point sits at X = 0.
            Wedge.ExitPosition = -Wedge.ExitPoint;
            float offangle = OffsetAngle;
            float fy = FrontY;
            float fpos = FrontPosition;
            ProbePinModes temp;
            temp = PinMode;
            OffsetAngle = 0;
            FrontY = 0;
            FrontPosition = 0;
            PinMode = ProbePinModes.PinNone;
            var outline = Wedge.SideViewOutline();
            outline.ExtrudeZ = SidePosition;
            Layer.Add(outline);
            Wedge.RenderFrontView(Layer);
            Wedge.RenderSideOutlineDimensions(Layer, false, outline);
            Layer.Add(Transducer.SideViewOutline());
            // The beam path here is computed from the neutral pose set above.
            Layer.Add(ConstructPrePieceBeamPath());

            OffsetAngle = offangle;
            FrontY = fy;
            FrontPosition = fpos;
            PinMode = temp;

            // done rebuilding probe
            DisableUpdates = false;
        }

        /// <summary>
        /// With a wedge, the label sits at the wedge's front-top point. Otherwise it sits at the
        /// transducer height above the baseline centre, perpendicular to the baseline.
        /// </summary>
        public void RenderSideProbeLabel(esgLayer Layer)
        {
            esgPoint ptLabel;
            if (HasWedge)
                ptLabel = Wedge.PointFrontTop;
            else
            {
                esgLine baseline = Transducer.TransducerBaseline();
                ptLabel = baseline.Center.Project(Transducer.Height, baseline.Angle + 90);
            }
            RenderSideProbeLabel(Layer, Mirrored, ptLabel);
        }

        public void RenderSideProbeLabel(esgLayer Layer, bool Mirror, esgPoint ptLabel)
        {
            // Text is rotated with the probe. ID-pinned probes turn it a further 180° and swap
            // bottom alignments for top ones.
            float angle = BaseAngle * Flip;
            TextAlignmentEnum alignment = TextAlignmentEnum.BottomRight;
            if (HasWedge & Mirror)
                alignment = TextAlignmentEnum.BottomLeft;
            else if (!HasWedge)
                alignment = TextAlignmentEnum.BottomCenter;
            if (IsIDPinned)
            {
                angle -= 180;
                alignment = TextAlignmentEnum.TopRight;
                if (HasWedge & Mirror)
                    alignment = TextAlignmentEnum.TopLeft;
                else if (!HasWedge)
                    alignment = TextAlignmentEnum.TopCenter;
            }
            Layer.Add(new esgText(Controller.Options.LabelTextColor, ptLabel.X, ptLabel.Y, Name, alignment, angle, 1f));
        }

        public void RenderTopProbeLabel(esgLayer Layer)
        {
            if (HasWedge)
            {
                // The label is moved by the wedge exit point toward the side the probe faces, and
                // aligned so it extends away from the probe.
                if (!Mirrored)
                    Layer.Add(new esgText(Controller.Options.LabelTextColor, FrontPositionWithOffset + Wedge.ExitPoint, SidePosition, Name, TextAlignmentEnum.MiddleRight));
                else
                    Layer.Add(new esgText(Controller.Options.LabelTextColor, FrontPositionWithOffset - Wedge.ExitPoint, SidePosition, Name, TextAlignmentEnum.MiddleLeft));
            }
            else
                Layer.Add(new esgText(Controller.Options.LabelTextColor, FrontPositionWithOffset, SidePosition, Name, TextAlignmentEnum.MiddleCenter));
        }

        public void RenderTopOffsetDimension(esgLayer Layer, Func<esgPoint, esgPoint> pointTransform = null)
        {
            esgPoint probePoint = new esgPoint(FrontPositionWithOffset, SidePosition);
            if (pointTransform != null)
                probePoint = pointTransform(probePoint);
            // The dimension runs from the piece index to the probe point at the probe's Y, and
            // shows a negative value when the probe is mirrored.
            var dim = Common.AddStandardDimension(Layer, new esgPoint(Controller.Document.SubjectPiece.Index, probePoint.Y), probePoint, 0, 0.5f);
            dim.NegativeValue = Mirrored;
            RenderTopViewAngleDimension(Layer, pointTransform);
        }

        public void RenderTopViewAngleDimension(esgLayer Layer, Func<esgPoint, esgPoint> pointTransform = null)
        {
            // Drawn only with a wedge, a nonzero transverse or wedge-front angle, and a point
            // transform.
            if (!((TransverseAngle != 0 || WedgeFrontAngle != 0) && HasWedge) || pointTransform == null)
                return;
            Common.AddAngleDimensionForRectangle(Layer, Wedge.TopViewOutline(), Wedge.Mirror, pointTransform);
        }

        /// <summary>
        /// Each render builds a candidate pressure map. The first one is kept and rendered. Later,
        /// if the active map's XML differs from the candidate's, the map is closed, ShowPressureMap
        /// is turned off and the properties form is refreshed.
        /// </summary>
        public void RenderVisualizations(BeamTree beamTree)
        {
            if (ShowPressureMap)
            {
                var nextPressureMap = new PressureMap();
                nextPressureMap.Setup(this, Transducer.Diameter, beamTree.GetBeamNodePathFromBeamset(VelocityMode), BuildXMLNode);

                if (_pressureMap == null)
                {
                    _pressureMap = nextPressureMap;
                    _pressureMap.RequestRender();
                }
                else
                {
                    if (_pressureMap.IsActive() && _pressureMap.XMLElement.OuterXml != nextPressureMap.XMLElement.OuterXml)
                    {
                        _pressureMap.Close();
                        ShowPressureMap = false;
                        UpdateProbeProperties();
                    }
                }
            }
            else if (!ShowPressureMap && _pressureMap != null)
            {
                _pressureMap.Close();
            }
        }
        #endregion

        #region Front and bottom views

        /// <summary>
        /// Gates are measured from the node where the beam enters the piece. Trees built from 3D
        /// compute gates in 3D and convert them to 2D markers. Gates are skipped when there is no
        /// piece entry node.
        /// </summary>
        public void RenderGates(BeamTree beamTree)
        {
            if (GateType == GateTypes.None )  return;
            if (beamTree.sourceBeamTree3dBuilderResult is BeamTree3D.BeamTree2DBuilderResult result)
            {
                BeamTree3D bt3 = result.SourceTree;
                var node = GetPieceIntersectNode(bt3);
                if (node == null) return;

                // HalfPath gates run along the path. Any other type measures depth from the
                // front-centre frame and also needs the first node inside the piece.
                var gates = GateType == GateTypes.HalfPath
                    ? Gate3D.GetGatesHalfPath(bt3, node, GateStart, GateLength)
                    : Gate3D.GetGatesDepth(GetFrontCenterCoordinateFrame(bt3), bt3, node, GateStart, GateLength,
                        GetFirstInsidePieceNode(bt3));
                var gate2Ds = gates.Select(gt => gt.GetGate2D(beamTree)).ToList();
                beamTree.EnableGateMarkers(gate2Ds, Controller.Options.GateColor);
            }
            else
            {
                var node = GetPieceIntersectNode(beamTree);
                if (node == null) return;

                var gate2Ds = GateType == GateTypes.HalfPath
                    ? Gate2D.GetGatesHalfPath(beamTree, node, GateStart, GateLength)
                    : Gate2D.GetGatesDepth(GetFrontCenterCoordinateFrame(beamTree), beamTree, node, GateStart,
                        GateLength, GetFirstInsidePieceNode(beamTree));
                beamTree.EnableGateMarkers(gate2Ds, Controller.Options.GateColor);
            }
        }

        /// <summary>
        /// Snell's law from the wedge side: asin(Vwedge × sin(angle) / Vpiece). For example, 2.73 ×
        /// sin 45° / 3.24 = 0.596, giving 36.6°. Immersion wedges return the angle unchanged.
        /// </summary>
        public double AlphaAngle(double RefractedAngle)
        {
            if (WedgeMode == ProbeWedgeModes.Immersion)
                return RefractedAngle;
            //NOTE: Math.Asin is in radians
            double Result = Angles.Degrees(Math.Asin(Velocity * Math.Sin(Angles.Radians(RefractedAngle)) / PieceVelocity));
            return Result;
        }

        /// <summary>
        /// Near-field length corrected for the path before the piece and the refraction angles.
        /// Round transducers use their diameter, square ones their width and length, and other
        /// shapes throw.
        /// </summary>
        public double NearFieldCorrected(double BeamDistanceBeforePiece, double RefractedAngle, double AlphaAngle)
        {
            if (Transducer.ShapeType == UTTransducerType.Round)
                return UTBeam.NearFieldLength(Transducer.Diameter, Transducer.Frequency, Velocity, PieceVelocity, (float)BeamDistanceBeforePiece, RefractedAngle, AlphaAngle);
            else if (Transducer.ShapeType == UTTransducerType.Square)
                return UTBeam.NearFieldLength(Transducer.Width, Transducer.Length, Transducer.Frequency, Velocity, PieceVelocity, (float)BeamDistanceBeforePiece, RefractedAngle, AlphaAngle);
            else
                throw new NotImplementedException();
        }

        private double _nearField;

        public double NearField
        {
            get { return _nearField; }
        }

        /// <summary>
        /// The near field is computed from transducer size, frequency and wedge velocity.
        /// BeamsetHelpers places it along the tree using this probe's entry-node, alpha-angle and
        /// corrected near-field callbacks.
        /// </summary>
        public void RenderNearField(esgLayer Layer, BeamTree beamTree)
        {

            double NF;
            #region Calculate Near Field
            // NOTE : nearfield calculation as described on pp.265-266 in chapter 8 of NDEenN15529
            // NOTE : NDT-Ebene 0.3 Kap. 8, pp.265-266
            // NOTE : uses second variation of NF equation regardless of mode
            // NOTE : Aussenfelddaempfering
            if (Transducer.ShapeType == UTTransducerType.Round)
                NF = UTBeam.NearFieldLength(Transducer.Diameter, Transducer.Frequency, Velocity);
            else if (Transducer.ShapeType == UTTransducerType.Square)
                NF = UTBeam.NearFieldLength(Transducer.Width, Transducer.Length, Transducer.Frequency, Velocity);
            else
                throw new NotImplementedException();
            #endregion


            var nearfieldgates = MiraRa._3D.BeamsetHelpers.RenderNearField(beamTree, RefractedAngle(), NF, VelocityMode, GetPieceIntersectNode, AlphaAngle, NearFieldCorrected);

            // Markers are attached only when ShowNearField is set and the helper returned gates.
            // NearField and the first path length are stored either way.
            if (nearfieldgates != null && ShowNearField)

                beamTree.EnableNearFieldMarkers(nearfieldgates, Controller.Options.NearFieldColor);

            _nearField = beamTree.NearField;


            float pathlength;
            // Records the first line of the tree, which FirstBeamLength returns.
            pathlength = (float)beamTree.FirstLine().Length;
            _fltWedgePathLength = pathlength;
        }


        public void CatchBeams(esgLayer Layer, BeamTree beamTree)
        {
            // Only transmitting pitch-catch probes look for a receiver.
            if (TransmissionMode == UTTransmissionModes.PitchCatchTx)
            {
                if (Is3DMode)
                {
                    var bt2d3 = beamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
                    // In 3D every compression-mode catch is collected from the source tree and
                    // drawn.
                    var catchInfos = UTBeam3D.CatchAll(bt2d3.SourceTree, SoundModes.Compression).ToList();
                    foreach (var catchInfo in catchInfos)
                        BeamsetHelpers.AddCatchGraphics3D(Layer, beamTree, catchInfo, false);
                }
                else
                {
                    ProbeBase RXProbe;
                    double BeamDistIDEntry;
                    esgPoint PathEntryPoint, RXEntryPoint;
                    Controller.srvBeam.CatchBeam(this, beamTree, false, Layer, out RXProbe, out BeamDistIDEntry, out PathEntryPoint, out RXEntryPoint);
                    if (RXProbe is UTProbe)
                    {
                        UTProbe RXUTProbe = RXProbe as UTProbe;
                        UTTransducer Tran = RXUTProbe.Transducer;
                        esgLine TransducerLine = Tran.TransducerBaseline();
                        // The catch counts only when the beam's entry point lies on the receiving
                        // transducer's baseline within 0.1. Only then are the receiver ID and
                        // start channel recorded.
                        if (!TransducerLine.OnLine(ref PathEntryPoint, 0.1f))
                            return;
                        CatchProbeID = RXProbe.ID;
                        CatchChannel = RXProbe.Transducer.StartChannel;
                    }
                }
            }
        }

        #endregion

        public float FirstBeamLength()
        {
            return _fltWedgePathLength;
        }

        #region Front and bottom views

        public void UpdateForm()
        {
            UpdateCalculatedProperties();
        }

        public override void UpdateCalculatedProperties()
        {
            // When the pressure map is no longer the visualization manager's current one,
            // ShowPressureMap is turned off and the reference dropped.
            if (ShowPressureMap && !Controller._VisualizationManager.IsCurrent(_pressureMap))
            {
                // If the visualization has been closed by the user, turn off ShowPressureMap.
                ShowPressureMap = false;
                _pressureMap = null;
            }

            base.UpdateCalculatedProperties();
        }


        #endregion

        #region UT AScan Routines - BeamProperties.AddOrHideAScan

        /// <summary>
        /// Only one A-scan form is attached at a time, and later calls are ignored until it closes.
        /// Closing the form clears the reference so another can be attached.
        /// </summary>
        public void AddAscanForm(frmAScan frm)
        {
            if (AscanForm != null) return ;
            AscanForm = frm;

            AscanForm.Show(Controller.View);
            AscanForm.FormClosing += (o, e) =>
            {
                AscanForm = null;
            };

            // properties form
            AscanForm.ValuesChangedUT += (o, e) =>
            {
                AScanChartSettings settings = frm.CurrSettings;
                UpdateCalculatedProperties();  
            };

             // Stores the incoming values. It reloads the simulation when asked to always
             // recompute, or on auto-refresh when auto-refresh is on, and returns the possibly
             // updated values.
             AscanForm.ProcessValuesChangedUT = vals =>                             // For Update
            {
                AscanValues = vals.Item1;

                if (vals.Item2==RecomputeOptions.Always
                || vals.Item2==RecomputeOptions.OnAutoRefresh  && vals.Item1.AScanSettings.AutoRefresh)
                {
                    // Recompute
                    LoadAScanSimulation();
                }
                return AscanValues;
            };
        }

        // Asynchrounsly or main thread
        public void LoadAScanSimulation()
        {
            // Shear maps to PulseEcho, Compression to PitchCatch, and any other mode to
            // InitialPitchCatchPulseEcho.
            var displayMode = VelocityMode == VelocityModes.Shear ? AScanDisplayModes.PulseEcho : (VelocityMode == VelocityModes.Compression) ? AScanDisplayModes.PitchCatch : AScanDisplayModes.InitialPitchCatchPulseEcho;
            var ascanValues = AscanValues;
            var newSettings = AscanValues.AScanSettings;
            var newAscanBuild = AscanValues.AScanSettings.AScanBuild;
            // Only the display mode changes here. The null arguments to With leave the other
            // settings as they are.
            var newAscanBuild2 = newAscanBuild.With(null,null, null,null,null,null,null,null,null, displayMode);
            var newSettings2 = newSettings.With(null,null,newAscanBuild2,null,null,null,null);
            // The updated values must be stored before the task factories are told the state
            // changed, because AScanBeamTracing reads parent.AscanValues as its state.
            AscanValues = ascanValues.With(null, null, newSettings2);

            LongRunningUT.AScanBeamTracing.OnExternalStateChange();
            LongRunningUT.AScanSimulationData.OnExternalStateChange();

            // Builds the context, which starts beam tracing, then starts the simulation data task
            // and stores both in AscanValues.
            AscanValues = AscanValues.With(AscanContext: GetAScanSimulationContext(),
                AscanData: LongRunningUT.AScanSimulationData.RunAsync());
        }

        protected void RenderAScanCharts(esgLayer layer, BeamTree beamTree)
        {
            // Without an open A-scan form nothing is computed. The simulation reloads when
            // auto-refresh is on or no data exists yet, and the form then receives the values.
            if (AscanForm == null) return;
            if (AscanValues.AScanSettings.AutoRefresh || AscanValues.AscanData == null)
            {
                LoadAScanSimulation();
            }

            // Update Form
            AscanForm.SetAScanData(AscanValues, RecomputeOptions.Always);
        }

        /// <summary>
        /// Unlike PieceVelocity, every mode other than Shear returns the longitudinal velocity
        /// here.
        /// </summary>
        public float GetPieceVelocity(VelocityModes mode)
        {
            if (mode == VelocityModes.Shear)
                return SubjectPiece.VelocityShear;
            return SubjectPiece.VelocityLong;

        }

        public AScanSimulationContext GetAScanSimulationContext()
        {
            // Returns null without a form or a rendered tree. Callers and the task state must
            // handle that.
            if (AscanForm == null || _lastRenderedBeamTree == null) return null;
            var settings = AscanForm.CurrSettings;
            var bti = GetPieceIntersectNode(_lastRenderedBeamTree);
            AScanSimulationContext ascanSimulationContext = new AScanSimulationContext
            {
                Title = Name,
                Frequency_mhz = Transducer.Frequency,
                PieceVelocity_mm_us = GetPieceVelocity(VelocityMode),
                WedgeVelocity_mm_us = Velocity,
                NumBeams = 1, // NOTE: There is only ever one beam.
                GateDistanceStartEnd_mm = Tuple.Create(GateStart, GateStart + GateLength),
                Settings = settings,
                BeamIndex = 0,
                OneWayTimeInWedge_us = bti.AsRayTraceResult(_lastRenderedBeamTree).TravelTime_us,
                TXElementIndices = new int[1] { 0 },
                RXElementIndices = new int[1] { 0 },
                TXElementCenterIndex = 0f, // NOTE: A value of 0.5 would cause AScanColumnIcons to be null.
                RXElementCenterIndex = 0f, // NOTE: A value of 0.5 would cause AScanColumnIcons to be null.
                ProbeSidePosition = base.SidePosition,
                AScanBeamTracing = LongRunningUT.AScanBeamTracing.RunAsync(),
                FocalLawsByBeamIndex3D = null
            };
            return ascanSimulationContext;
        }

        #endregion

        #region Beamtree refactor
        /// <summary>
        /// Returns the cached result while RenderIDCounter is unchanged. After each
        /// AddBeamsetsToDrawing it rebuilds the snapshot from the current piece, probe config, last
        /// tree, transforms and the coordinate frame of every 3D face.
        /// </summary>
        public UTProbeRenderResult GetCurrRenderResult()
        {
            if (_lastRenderResult != null
                && _lastRenderResult.ID == RenderIDCounter
                )
                return _lastRenderResult;
            _lastRenderResult = new UTProbeRenderResult()
            {
                ID = RenderIDCounter,
                SubjectPieceConfig = Controller.Document.SubjectPiece.GetConfig(),
                UTProbeConfig = GetConfig(),
                SubjectPieceSceneBuilder = Controller.Document.SubjectPiece.GetSceneBuilder(forRayTrace: true),
                BeamTree = _lastRenderedBeamTree,
                
                DefaultFrontCenterCoordinateFrame = this.GetFrontCenterCoordinateFrame(_lastRenderedBeamTree),

                DefaultTXFace = GetDefaultTransducerFace(),
                FrontBottomTransformMatrix = GetFrontBottomTransformMatrix(),
                FrontBottomTransformMatrixInverse = GetFrontBottomTransformMatrixInverse(),
                AllFrontCenterCoordinateFrames = Probe3D.AllFaces.ToDictionary(f=>f.TransducerFaceIdentifier, f=>Probe3D.GetFrontCenterCoordinates(f)),
            };
            return _lastRenderResult;
        }

        /// <summary>
        /// A snapshot of the settings that affect tracing and gating. The skip count is the raw
        /// Skips field, not the effective limit.
        /// </summary>
        public UTProbeConfig GetConfig() => new UTProbeConfig
        {
            IgnoreWeld = IgnoreWeld,
            NumSkips = Skips,
            VelocityMode = VelocityMode,
            GateLength = GateLength,
            GateStart = GateStart,
            GateType = GateType,
            ProbeBase = base.GetProbeBaseConfig().Item1,
            ProbeBaseDisplay = base.GetProbeBaseConfig().Item2,
            PieceVelocity = PieceVelocity,
            ProbeVelocity = Velocity,
        };



        #endregion

        #region AddBeamsetsToDrawing Override


        public override BeamsetRenderResult AddBeamsetsToDrawing()
        {
            // Bumping the counter invalidates the cached render result for GetCurrRenderResult.
            RenderIDCounter++;

            esgLayer layer = new esgLayer("");

            // Needed for detect catch:
            CatchProbeID = null;
            CatchChannel = - 1;

            // Receiving pitch-catch probes draw no beam of their own.
            if (TransmissionMode == UTTransmissionModes.PitchCatchRx)
                return BeamsetRenderResult.Empty;
            Controller.srvRayTrace.options.ExcludeGeometryTag = "WeldBevel";

            var beamTree = GenerateBeam();
            // Stored before the A-scan step because GetAScanSimulationContext reads it.
            _lastRenderedBeamTree = beamTree;
            beamTree.LineStyle = new Pen(new SolidBrush(BeamLineColor), 1);
            beamTree.LineStyle.LineJoin = LineJoin.MiterClipped;
            beamTree.Color = BeamLineColor;
            // ColorList colours come from the options array. BySoundMode colours each path through
            // GetBeamColor. Other styles use the solid line colour.
            if (BeamStyle == BeamRenderStyle.ColorList)
                beamTree.EnableColorList(Controller.Options.GetColorArray());
            else if (BeamStyle == BeamRenderStyle.BySoundMode)
                beamTree.CustomBeamColors = GetBeamColor;
            beamTree.IgnoreFirstBeam = false;
            // Cropping comes before spread, gates, near field and distances, so all of them work
            // on the cropped tree.
            CropBeam(beamTree);
            DoBeamSpread(layer, beamTree);
            DoParallelBeamSpread(layer, beamTree);
            RenderGates(beamTree);
            RenderAScanCharts(layer, beamTree);
            RenderNearField(layer, beamTree);
            if (ShowSnells)
                beamTree.AddSnellsChartToLayer(layer, VelocityMode, Controller.Options.DimensionLineColor, Controller.Options.DimensionTextColor);
            CatchBeams(layer, beamTree);

            // Surface and V-path dimensions read points of the first beam path for the current
            // velocity mode.
            esgPolyline FirstBeam = beamTree.GetBeamPath(VelocityMode);
            if (ShowSurfaceDistance)
                AddSurfaceDistance(layer, FirstBeam);
            if (ShowVPathDistance)
                AddVPathDistance(layer, FirstBeam);

            // The beam tree is added after the spread and distance graphics.
            layer.Add(beamTree);
            RenderVisualizations(beamTree);

            return BeamsetRenderResult.From(layer);
        }

        /// <summary>
        /// Colours a path by the sound mode of its last node. Styles other than BySoundMode get
        /// black.
        /// </summary>
        protected Color GetBeamColor(BeamPathDescriptor desc)
        {
            if (BeamStyle == BeamRenderStyle.BySoundMode)
            {
                if (desc.Last().SoundMode == SoundModes.Compression)
                    return ColorCompress;
                else
                    return ColorShear;
            }
            else
            {
                return Color.Black;

            }

        }

        /// <summary>
        /// The piece entry node is the root without a wedge, or the root's first child with a
        /// wedge. A tree whose root has no children yields null.
        /// </summary>
        public BeamNode GetPieceIntersectNode(BeamTree bt2d)
        {
            if (!bt2d.RootNode.ChildNodes.Any()) return null;
            var node = bt2d.RootNode;
            if (HasWedge)
                node = node.ChildNodes.First();

            return node;

        }

        public BeamNode3D GetPieceIntersectNode(BeamTree3D bt3d)
        {
            if (!bt3d.RootNode.ChildNodes.Any()) return null;
            var node = bt3d.RootNode;
            if (HasWedge)
                node = node.ChildNodes.First();

            return node;

        }
        /// <summary>
        /// Uses the transmit face recorded in the 3D beam, or the default face when there is none.
        /// </summary>
        public MiraRa._3D.CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree3D bt)
        {
            var transducerFace3D = GetTXTransducerFace(bt) ?? GetDefaultTransducerFace();
            return Probe3D.GetFrontCenterCoordinates(transducerFace3D);
        }

        public esgPoint ProbeBottomFrontRequestedValues => new esgPoint(FrontPositionWithOffset, FrontY);

        /// <summary>
        /// Builds a 3D frame from the 2D front-bottom transform. Side-view X and Y become 3D X and
        /// Z, and SidePosition supplies 3D Y. The Y axis points along world Y times Flip.
        /// </summary>
        public MiraRa._3D.CoordinateFrame GetFrontCenterCoordinateFrame(BeamTree bt)
        {
            var result = GetFrontBottomTransformMatrix();
            var p00 = new esgPoint(0, 0);
            var p10 = new esgPoint(1, 0);
            var p01 = new esgPoint(0, 1);
            p00.Transform(result);
            p10.Transform(result);
            p01.Transform(result);
            var origin = new devDept.Geometry.Point3D(p00.X, SidePosition, p00.Y);
            // The X axis is the image of the unit X point minus the image of the origin,
            // normalized, so the rotation is kept and the translation removed.
            var axisX = new devDept.Geometry.Vector3D(p10.X - p00.X, 0, p10.Y - p00.Y);
            axisX.Normalize();
            var axisY = devDept.Geometry.Vector3D.AxisY * Flip;
            var x = new MiraRa._3D.CoordinateFrame(origin, axisX, axisY);
            return x;
        }


        /// <summary>
        /// Null when the tree is null or has no 3D source.
        /// </summary>
        public static ITransducerFace3D GetTXTransducerFace(BeamTree bt)
        {
            if (bt?.sourceBeamTree3dBuilderResult == null) return null;
            return GetTXTransducerFace((bt.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult).SourceTree);
        }

        public static ITransducerFace3D GetTXTransducerFace(BeamTree3D bt)
        {
            return (bt?.Beam as UTBeam3D)?.TXTransducerFace;
        }

        /// <summary>
        /// The first node inside the piece is the shear or compression refraction of the entry
        /// node, chosen by VelocityMode. It is null when there is no entry node.
        /// </summary>
        public BeamNode3D GetFirstInsidePieceNode(BeamTree3D bt3d)
        {
            var pieceIntersectNode = GetPieceIntersectNode(bt3d);
            if (VelocityMode == VelocityModes.Shear)
                return pieceIntersectNode?.RefractShear;
            else return pieceIntersectNode?.RefractCompress;
        }

        public BeamNode GetFirstInsidePieceNode(BeamTree bt)
        {
            var pieceIntersectNode = GetPieceIntersectNode(bt);
            if (VelocityMode == VelocityModes.Shear)
                return pieceIntersectNode?.RefractShearNode;
            else return pieceIntersectNode?.RefractCompressNode;
        }


        /// <summary>
        /// Runs the full side-view render, which also bumps RenderIDCounter, and rebuilds each beam
        /// tree as top-view lines. Other graphics from that render are not included.
        /// </summary>
        public override BeamsetRenderResult AddBeamsetsToDrawingTopView()
        {
            esgLayer layer = new esgLayer("");
            var result = AddBeamsetsToDrawing();
            foreach (var bt in result.AllGraphics.OfType<BeamTree>())
                if (bt.sourceBeamTree3dBuilderResult is BeamTree3D.BeamTree2DBuilderResult)
                {
                    BeamTree3D bt3D = (bt.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult).SourceTree;

                    foreach (var node in bt3D.AllNodesButRoot)
                    {
                        // 3D trees draw each non-root node's incoming segment from its XY
                        // coordinates.
                        var line = new esgLine(node.Incoming.StartRay.Point.ToEsgPointXY(), node.Incoming.Point.ToEsgPointXY());
                        line.Color = bt.GetNodeDrawColor(node.GetBeamPathDescriptor());

                        layer.Add(line);
                    }
                }
                else
                {
                    // 2D trees have no lateral extent, so each node is drawn along X at the
                    // probe's side position.
                    var yPos = SidePosition;
                    var nodes = bt.AllNodes();

                    foreach (var node in nodes)
                    {
                        var line = new esgLine(node.StartPoint.X, yPos, node.Point.X, yPos);
                        line.Color = bt.GetNodeDrawColor(node.GetBeamPathDescriptor());
                        layer.Add(line);
                    }
                }

            return BeamsetRenderResult.From(layer);
        }

        #endregion

        public override void BuildInfoTip(InfoTip sender)
        {
            sender.AddItem(StaticLocalization.GetLocalizedString("$1186 Frequency"), Transducer.Frequency,
                UnitModes.Frequency, UnitsSystems.Metric);
            // Round transducers show diameter, and other shapes show width.
            if (Transducer.ShapeType == UTTransducerType.Round)
            {
                sender.AddItem(StaticLocalization.GetLocalizedString("$1188 Diameter"), Transducer.Diameter,
                    UnitModes.Length, StaticLocalization.UnitSystem);
            }
            else
            {
                sender.AddItem(StaticLocalization.GetLocalizedString("$1185 Width"), Transducer.Width,
                    UnitModes.Length, StaticLocalization.UnitSystem);
            }

            sender.AddItem(StaticLocalization.GetLocalizedString("$2041 Transducer Part #"), Transducer.PartNumber);
            sender.AddItem(StaticLocalization.GetLocalizedString("$2040 Wedge Part #"), Wedge.PartNumber);
        }


        /// <summary>
        /// The tree argument is ignored, so this always returns the default face.
        /// </summary>
        public ITransducerFace3D GetTransducerFace(BeamTree beamTree)
        {
            return this.GetDefaultTransducerFace();
        }
        /// <summary>
        /// The default face is the first face of the probe's 3D model.
        /// </summary>
        public ITransducerFace3D GetDefaultTransducerFace()
        {
            return Probe3D.AllFaces.First();
        }

        public override void MinorBeamsetUpdateHack()
        {
            // Forwarded only when the properties form is a UTProbePropertiesForm.
            var utPropForm = _propertiesForm as UTProbePropertiesForm;
            utPropForm?.MinorBeamsetUpdateHack();
        }

        #region Xml Save/Load
        public override void ParseXMLNode(XmlElement node)
        {
            try
            {
                // Errors from the base parse are swallowed, so UT-specific attributes still load.
                base.ParseXMLNode(node);
            }
            catch { }

            // Nodes typed as something other than UT or TOFD stop after the base parse. Nodes
            // without a Type attribute load fully.
            if (node.AttributeExists("Type"))
                if (node.Attributes["Type"].Value != "UT" && node.Attributes["Type"].Value != "TOFD")
                    return;

            string value = node.GetAttribute("BeamCropType");
            // Only known crop type names are accepted. An unrecognized value leaves BeamCropType
            // as it was.
            switch (value)
            {
                case "Distance":
                    BeamCropType = BeamCropTypes.Distance;
                    break;
                case "Signal":
                    BeamCropType = BeamCropTypes.Signal;
                    break;
                case "Skips":
                    BeamCropType = BeamCropTypes.Skips;
                    break;
                case "Time":
                    BeamCropType = BeamCropTypes.Time;
                    break;
                case "TimeFromWedge":
                    BeamCropType = BeamCropTypes.TimeFromWedge;
                    break;
                case "DistanceFromWedge":
                    BeamCropType = BeamCropTypes.DistanceFromWedge;
                    break;
                case "DepthDistanceFromWedge":
                    BeamCropType = BeamCropTypes.DepthDistanceFromWedge;
                    break;
            }

            BeamCropDistance = node.GetAttributeFloat("BeamCropDistance", 0);
            BeamCropTime = node.GetAttributeFloat("BeamCropTime", 0);
            BeamCropSignal = node.GetAttributeFloat("BeamCropSignal", 0);
            // BeamCropValue is routed by BeamCropType, so the type must be parsed first. It is
            // read again later with the legacy fallback, and that later read wins.
            BeamCropValue = node.GetAttributeFloat("BeamCropValue", 0);
            Wedge.ParseXMLNode(sytarexXML.FindNode((XmlNode)node, "UTWedge"));
            Transducer.ParseXMLNode(sytarexXML.FindNode((XmlNode)node, "UTTransducer"));
            // Wedge and transducer settings come from their named child elements.
            VelocityMode = (VelocityModes)node.GetAttributeInt("VelocityMode", 1);
            

            BeamFillColor = node.GetAttributeColor("BeamFillColor");
            if (node.HasAttribute("BeamFillAlpha"))
            {
                var alpha = node.GetAttributeInt("BeamFillAlpha", 0);
                // The alpha attribute is a percentage scaled to at most 128. For example, alpha 50
                // gives (int)(128 × 50 / 100) = 64.
                BeamFillColor = Color.FromArgb((int)(128.0 * alpha / 100), BeamFillColor);
            }
            BeamLineColor = node.GetAttributeColor("BeamLineColor");
            BeamStyle = (BeamRenderStyle)(node.GetAttributeInt("BeamStyle", 0));
            
            ColorShear = node.GetAttributeColor("ColorShear", ColorShear);
            ColorCompress = node.GetAttributeColor("ColorCompress", ColorCompress);
            ShowNearField = node.GetAttributeBool("ShowNearField", false);
            ShowBeamSpread = node.GetAttributeBool("ShowBeamSpread", false);
            ShowSnells = node.GetAttributeBool("ShowSnells", false);
            
            ShowSurfaceDistance = node.GetAttributeBool("ShowSurfaceDistance", false);
            ShowVPathDistance = node.GetAttributeBool("ShowVPathDistance", false);

            GateType = (GateTypes)node.GetAttributeInt("GateType", 3);
            GateStart = node.GetAttributeFloat("GateStart", 5);
            GateLength = node.GetAttributeFloat("GateLength", 5);
            // Usage and presentations go through their label setters, so unknown text becomes None
            // or is dropped.
            UsageLabel = node.GetAttributeString("Usage", "");
            PresentationsLabel = node.GetAttributeString("Presentations", "");
            Gain = node.GetAttributeDouble("Gain", 0);
            GlobalGain = node.GetAttributeDouble("GlobalGain", 0);
            GateThreshold = node.GetAttributeDouble("GateThreshold", 0);
            RotaryPosition = node.GetAttributeDouble("RotaryPosition", 0);
            ReflectorSize = node.GetAttributeDouble("ReflectorSize", 0);
            SizingCorrectionFactor = node.GetAttributeDouble("SizingCorrectionFactor", 0);
            FilterType = node.GetAttributeString("FilterType", "");
            FilterLow = node.GetAttributeDouble("FilterLow", 0);
            FilterHigh = node.GetAttributeDouble("FilterHigh", 0);

            ZoneName = node.GetAttributeString("ZoneName", "");
            IgnoreWeld = node.GetAttributeBool("IgnoreWeld", true);


            // Files without BeamCropValue take the crop amount from "HalfSkips".
            if (node.HasAttribute("BeamCropValue"))
                BeamCropValue = node.GetAttributeFloat("BeamCropValue", 0);
            else
                // Backwards compatibility for previously used "HalfSkips" attribute.
                BeamCropValue = node.GetAttributeFloat("HalfSkips", 0);

            // Without TransmissionMode, a true ShowCatch means PitchCatchTx and anything else
            // means PulseEcho.
            if (node.AttributeExists("TransmissionMode"))
                TransmissionMode = (UTTransmissionModes)node.GetAttributeInt("TransmissionMode", 0);
            else
                TransmissionMode = node.GetAttributeBool("ShowCatch", false) ? UTTransmissionModes.PitchCatchTx : UTTransmissionModes.PulseEcho; // restore legacy transmissonmode

        }
        /// <summary>
        /// Writes every UT setting as attributes on the node built by the base class.
        /// </summary>
        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);

            node.AddAttribute("BeamCropType", (int)BeamCropType);
            node.AddAttribute("BeamCropTime", BeamCropTime);
            node.AddAttribute("BeamCropDistance", BeamCropDistance);
            node.AddAttribute("BeamCropSignal", BeamCropSignal);
            // Skips is stored under "HalfSkips", which ParseXMLNode reads as the fallback crop
            // value.
            node.AddAttribute("HalfSkips", Skips);
            node.AddAttribute("VelocityMode", (int)VelocityMode);
            
            node.AddAttribute("BeamFillColor", BeamFillColor);
            node.AddAttribute("BeamLineColor", BeamLineColor);
            node.AddAttribute("BeamStyle", (int)BeamStyle);
            node.AddAttribute("ColorShear", ColorShear);
            node.AddAttribute("ColorCompress", ColorCompress);
            node.AddAttribute("ShowNearField", ShowNearField);
            node.AddAttribute("ShowBeamSpread", ShowBeamSpread);
            node.AddAttribute("ShowSnells", ShowSnells);
            node.AddAttribute("CatchProbeID", CatchProbeID);
            node.AddAttribute("CatchChannel", CatchChannel);
            node.AddAttribute("ShowSurfaceDistance", ShowSurfaceDistance);
            node.AddAttribute("ShowVPathDistance", ShowVPathDistance);
            node.AddAttribute("GateType", (int)GateType);
            // ShowGate is derived from GateType and not read back by ParseXMLNode.
            node.AddAttribute("ShowGate", GateType != GateTypes.None);
            node.AddAttribute("GateStart", GateStart);
            node.AddAttribute("GateLength", GateLength);
            node.AddAttribute("TransmissionMode", (int)TransmissionMode);
            node.AddAttribute("Usage", UsageLabel);
            node.AddAttribute("Presentations", PresentationsLabel);
            node.AddAttribute("Gain", Gain);
            node.AddAttribute("GlobalGain", GlobalGain);
            node.AddAttribute("GateThreshold", GateThreshold);
            node.AddAttribute("RotaryPosition", RotaryPosition);
            node.AddAttribute("ReflectorSize", ReflectorSize);
            node.AddAttribute("SizingCorrectionFactor", SizingCorrectionFactor);
            node.AddAttribute("FilterType", FilterType);
            node.AddAttribute("FilterLow", FilterLow);
            node.AddAttribute("FilterHigh", FilterHigh);

            node.AddAttribute("BeamCropType", BeamCropType.ToString());
            node.AddAttribute("BeamCropValue", BeamCropValue);
            // Written to match ParseXMLNode's fallback, where ShowCatch true means PitchCatchTx.
            node.AddAttribute("ShowCatch", TransmissionMode == UTTransmissionModes.PitchCatchTx);
            node.AddAttribute("ZoneName", ZoneName);
            node.AddAttribute("IgnoreWeld", IgnoreWeld);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement Result = base.BuildXMLNode(doc);
            // Type "UT" goes first so ParseXMLNode's type check accepts the node.
            Result.AddFirstAttribute("Type", "UT");

            PopulateXMLNode(Result);

            // The wedge and transducer are saved as child elements, which ParseXMLNode finds with
            // FindNode.
            Result.AppendChild(Wedge.BuildXMLNode(doc));
            Result.AppendChild(Transducer.BuildXMLNode(doc));
            Result.AddAttribute("BeamCropType", BeamCropType.ToString());
            Result.AddAttribute("BeamCropValue", BeamCropValue);
            return Result;
        }

        #endregion

        #region Other

        /// <summary>
        /// The transducer baseline carries the wedge's velocity and density, so users of the line
        /// know the medium the sound starts in.
        /// </summary>
        public override esgLine TransducerBaseLine()
        {
            esgLine line = Transducer.TransducerBaseline();
            line.Velocity = Wedge.Velocity;
            line.Density = Wedge.Density;
            return line;
        }

        public override esgPoint TransducerBaseNormalVector()
        {
            return Transducer.TransducerBaseLineNormalVector();
        }

        #region Load Probe Properties

        /// <summary>
        /// The properties form is created once per probe. Its value changes are forwarded to
        /// OnValueChanged, and its fields are filled from the model right away.
        /// </summary>
        protected override void LoadProbePropertiesForm()
        {
            if (_propertiesForm == null)
            {
                _propertiesForm = new UTProbePropertiesForm();
                _propertiesForm.Probe = this;
                _propertiesForm.ProbeValueChanged += new BasicEventHandler(_propertiesForm_ProbeValueChanged);
                // UT and TOFD should always have the new design, so just call CopyModelToUI directly.
                _propertiesForm.CopyModelToUI();
            }

        }

        private void _propertiesForm_ProbeValueChanged()
        {
            OnValueChanged();
        }
        #endregion

        /// <summary>
        /// Closes the pressure map and any A-scan form before the base deletion.
        /// </summary>
        public override void Delete()
        {
            if (_pressureMap != null)
                _pressureMap.Close();
            AscanForm?.Close();
            base.Delete();
        }

        /// <summary>
        /// Releases the same windows as Delete before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (_pressureMap != null)
                _pressureMap.Close();
            AscanForm?.Close();
            base.Dispose();
        }
        #endregion

        #endregion
    }

}
