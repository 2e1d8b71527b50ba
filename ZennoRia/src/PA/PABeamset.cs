/*
 * Abstract base for a phased-array beamset: it holds the beamset's settings (velocity modes,
 * focus, gate, crop, colors and display flags), paints its row in the beamset list, opens its
 * properties form, derives wavelength, beam-spread and Snell's-law angles, and builds 3D
 * ray-traced beams. GetConfig and GetCurrRenderResult copy this state into config and render
 * objects, and the render result is cached until RenderIDCounter changes. For a 3D beam,
 * CalculateBeam3D takes an override ray or asks PABeamsetSolver3D for one, and TraceBeam3D then
 * traces it through the wedge and scene. Only the constructor taking a subject piece and probe
 * sets them, so members that read Probe or SubjectPiece need that constructor or a derived class
 * that supplies them.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.Immutable;
using System.Windows.Forms;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils;
using devDept.Eyeshot.Entities;
using SYTAREX.UI;
using SYTAREX.Services;
using ZennoRia.Modules.Visualizations;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.AScan;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.Modules.AScan;
using Vector2 = System.Numerics.Vector2;

namespace ZennoRia.PA
{
    public abstract partial class PABeamset : UTObjects.BeamsetBase, IBeamTreeProviderContext
    {
        /// <summary>
        /// Version stamp for the cached render result: GetCurrRenderResult reuses its snapshot only
        /// while the snapshot's ID equals this value, so changing it forces a rebuild on the next
        /// call.
        /// </summary>
        public int RenderIDCounter = 0;
        /// <summary>
        /// Last snapshot built by GetCurrRenderResult, or null before the first call.
        /// </summary>
        PABeamsetRenderResult _lastRenderResult = null;
        /// <summary>
        /// Generated once per instance from a new GUID and copied into every config built by
        /// GetConfig.
        /// </summary>
        public string BeamsetID { get; } = System.Guid.NewGuid().ToString();
        protected frmAScan AscanForm = null;
        public NDTDataValues NDTImport = new NDTDataValues();

        public Color DLADMABeamColor = Color.Goldenrod;
        /// <summary>
        /// Takes the option value in force when the instance is created; later option changes do
        /// not update it.
        /// </summary>
        public Color BeamFillColor = Controller.Options.BeamSpreadColor;
        public Color BeamLineColor = Color.FromArgb(255, Color.Blue);
        public Color GateColor = Color.FromArgb(255, Color.Blue);
        public Color ColorShear = Color.FromArgb(255, Color.Blue);
        public Color ColorCompress = Color.FromArgb(255, Color.Red);

        protected Color[] _colorArray;

        private SubjectPiece _subjectPiece;
        private PAProbe _probe;

        public bool ShowBeamSpread;
        public BeamRenderStyle RenderStyle = BeamRenderStyle.SolidBeam;

        /// <summary>
        /// Keyed by beam index. In CalculateBeam3D an entry replaces the transducer face with Item1
        /// and the solver ray with Item2; if Item2 is null the solver still runs, but with the face
        /// from Item1.
        /// </summary>
        public Dictionary<int, Tuple<IPATransducerFace3D, ImmutableRay3D>> OverrideCalculatedRay = new Dictionary<int, Tuple<IPATransducerFace3D, ImmutableRay3D>>();

        public bool ShowNearField;
        public bool ShowWeldRefAngle;
        public bool ShowElements;
        public bool ShowCenterBeams;
        public bool ShowCatch;
        protected bool _ghosted;

        private VelocityModes _velocityModePrimary = VelocityModes.Compression;

        /// <summary>
        /// dB level passed to the K-factor table lookup in BeamSpreadProbe and BeamSpreadPiece.
        /// </summary>
        public float DBDrop = -6f;
        private bool _displayOnDrawing = true;
        public FocusTypes FocusType = FocusTypes.None;
        public GateTypes GateType = GateTypes.None;
        public bool FocusTypeUnfocused = false;
        public float WaveletStart = 1.0f;
        public bool GateReflect = true;
        public bool IgnoreWeld = true;
        public bool ShowFocusLines = false;
        public bool WaveletShow = false;
        public bool ShowWaveVisualization = false;
        public bool ShowPressureMap = false;
        /// <summary>
        /// Created by Init in both constructors; LongRunningCalculations enumerates its All
        /// collection.
        /// </summary>
        public PABeamset.LongRunningCalcs LongRunningPA;
        /// <summary>
        /// Selects which backing field BeamCropValue reads and writes.
        /// </summary>
        public BeamCropTypes BeamCropType = BeamCropTypes.Skips;
        public float BeamCropDistance = 0f;
        public float BeamCropTime = 0f;
        public float BeamCropSignal = 0f;
        public bool ShowHighlightedBeam = false;
        public int HighlightedBeamNumber = 1;

        private double _gain = 28.0;
        private double _globalGain = 0.0;
        private double _gateThreshold = 20.0;
        private double _reflectorSize = 1.0;
        private double _sizingCorrectionFactor = 0.0;
        private string _filterType = "";
        private double _filterLow = 0.10;
        private double _filterHigh = 10.0;

        public BeamTreeViewPoints BeamTreeViewPoint = BeamTreeViewPoints.BeamPlane;
        public List<BeamPathDescriptor> TreeViewHideNodes = new List<BeamPathDescriptor>();

        public string ZoneName { get; set; } = "";

        public double CatchAngle;
        public int CatchElementStart;
        public int CatchApertureElements;
        public int CatchElementEnd;
        public string CatchProbeID;
        protected double _nearFieldMin;
        protected double _nearFieldMax;

        protected ZennoRia.Modules.Visualizations.WaveAnimation _waveVisualization;
        protected ZennoRia.Modules.Visualizations.PressureMap _pressureMap;

        public int ApertureElements = 16;
        VelocityModes _velocityMode = VelocityModes.Shear;
        public float FocusLength = 5.0f;
        public float GateStart = 5.0f;
        public float GateLength = 5.0f;
        public float Gate2Length = 5.0f;
        /// <summary>
        /// Also serves as the crop value when BeamCropType is Skips, so setting BeamCropValue in
        /// that mode overwrites it.
        /// </summary>
        public int NumSkips = 2;
        public float StartElement = 1;
        int _intNumBeams = 4;

        double _rotaryPosition = 0.0;

        string _label = "";

        public VelocityModes CatchVelocityMode = VelocityModes.Shear;
        /// <summary>
        /// Bounds of this beamset's row in the list; the paint code and every button rectangle
        /// below are computed from it.
        /// </summary>
        internal Rectangle BeamsetListItemRegion;

        /// <summary>
        /// Verifies that every beam in the beamset is valid.
        /// </summary>
        public abstract bool IsValid();

        protected List<PABeam> _beams = new List<PABeam>();

        MiraRa.BeamNodePath _lastPath = null;
        FocusCalculationCache _lastPathCache = null;

        private Usages _usage = Usages.None;
        private Categories _category = Categories.None;
        private List<Presentations> _presentations = new List<Presentations>();
        private string _reflector = "";

        private ZennoRia.UTObjects.PhasedArray.IBeamForm _formProperties;
        /// <summary>
        /// Passed through unchanged as FinderSettings of each new render snapshot.
        /// </summary>
        private FocalLawFinderSettings _lastfinderSettingsHACK;


        /// <summary>
        /// Indicates whether this beamset, when at 90 degree orientation, can ray-traced sensibly in 3D.
        /// </summary>
        public abstract bool Supports3DMode { get; }

        /// <summary>
        /// Is this beamset currently in 3D mode.
        /// </summary>
        public bool Is3DMode => !Probe.Is2DModeForBeamsets;


        /// <summary>
        /// Reflect or Ghost a beam if the weld returns a reflection; the inverse of IgnoreWeld.
        /// </summary>
        public bool ReflectOffWeld
        {
            get { return !IgnoreWeld; }
            set { IgnoreWeld = !value; }
        }

        /// <summary>
        /// Create a properties form for this beamset class.
        /// </summary>
        internal abstract IBeamForm NewBeamsetPropertiesForm();

        /// <summary>
        /// Gets the glyph for beamsets in list views.
        /// </summary>
        public abstract System.Drawing.Bitmap Glyph { get; }

        /// <summary>
        /// Operations which are invoked and returned within a background thread.
        /// </summary>
        public virtual IEnumerable<MiraRa.Utilities.ITaskWrapperFactory> LongRunningCalculations => LongRunningPA.All;

        /// <summary>
        /// Is this beamset "ghosted"?
        /// </summary>
        public bool Ghosted
        {
            get
            {
                return _ghosted;
            }
            set
            {
                _ghosted = value;
            }

        }

        /// <summary>
        /// Same inversion as ReflectOffWeld; both read and write IgnoreWeld, so setting either one
        /// changes the other.
        /// </summary>
        public bool ReflectWeld
        {
            get
            {
                return !IgnoreWeld;
            }
            set
            {
                IgnoreWeld = !value;
            }
        }

        /// <summary>
        /// HighlightedBeamNumber is one-based: with 4 beams, values 1 to 4 are valid, and 0 or 5
        /// are not.
        /// </summary>
        public bool HighlightedBeamValid => HighlightedBeamNumber > 0 && HighlightedBeamNumber <= Beams.Count;

        public bool DisplayOnDrawing
        {
            get
            {
                return _displayOnDrawing;
            }
            // The hook runs on every assignment, even when the value does not change.
            set
            {
                _displayOnDrawing = value;
                OnAfterDisplayOnDrawingChanged();
            }
        }

        /// <summary>
        /// Closes any open pressure map or wave visualization when visibility changes; overrides
        /// should call this base to keep that behaviour.
        /// </summary>
        protected virtual void OnAfterDisplayOnDrawingChanged()
        {
            _pressureMap?.Close();
            _waveVisualization?.Close();
        }

        /// <summary>
        /// Render result for 2-Layer RenderMethod, or null if invalid.
        /// </summary>
        public abstract BeamsetRenderResult RenderToLayer2(BeamCorrection correction, FocalLawFinderSettings finderSettings, int Alpha = 255);

        public abstract XmlElement BuildXMLNode(XmlDocument doc);

        public abstract void ParseXMLNode(XmlElement node);

        public abstract PABeamset Clone();

        /// <summary>
        /// Automatically generates a label from existing values.
        /// </summary>
        public abstract string AutoLabel();

        public double GetTransducerTangentAngleHack()
        {
            return Probe.Transducer.TransducerBaseline().TangentAngle;
        }

        /// <summary>
        /// Snapshot of the current settings, with velocities and frequency read from the probe and
        /// subject piece; BeamCropValue goes through its switch, so only the field for the active
        /// crop type is stored.
        /// </summary>
        public virtual PABeamsetConfig GetConfig()
        {
            PABeamsetConfig config = new PABeamsetConfig()
            {
                FocusType = FocusType,
                NumSkips = NumSkips,
                PieceVelocity = PieceVelocity,
                ProbeVelocity = Probe.Velocity,
                FocusLength = FocusLength,
                VelocityMode = VelocityMode,
                IgnoreWeld = IgnoreWeld,
                HasWedge = Probe.HasWedge,
                NumBeams = NumBeams,
                TransducerFrequency = Probe.Transducer.Frequency,
                BeamsetID = BeamsetID,
                _velocityModePrimary = _velocityModePrimary,
                FocusTypeUnfocused = FocusTypeUnfocused,
                WaveletStart = WaveletStart,
                GateReflect = GateReflect,
                GateType = GateType,
                GateLength = GateLength,
                GateStart = GateStart,
                BeamCropType = BeamCropType,
                BeamCropValue = BeamCropValue
            };
            return config;
        }

        /// <summary>
        /// Returns the cached snapshot when it was built for the current RenderIDCounter; otherwise
        /// builds a new one, stores it and returns it.
        /// </summary>
        public PABeamsetRenderResult GetCurrRenderResult()
        {
            if (_lastRenderResult != null && _lastRenderResult.ID == RenderIDCounter)
                return _lastRenderResult;

            // Beams and ActiveTXElementIndices are copied into immutable lists here, so later
            // changes to those collections do not change this snapshot's lists.
            _lastRenderResult = new PABeamsetRenderResult()
            {
                ID = RenderIDCounter,
                Label = Label,
                Beams = Beams.ToImmutableList(),
                SubjectPieceConfig = SubjectPiece.GetConfig(),
                SubjectPieceSceneBuilder = SubjectPiece.GetSceneBuilder(true),
                PABeamsetConfig = GetConfig(),
                PAProbeConfig = Probe.GetConfig(),
                DefaultTXFace = GetDefaultTransducerFace(),
                FinderSettings = _lastfinderSettingsHACK,
                FocusTypeReferencePoint = Probe.ConstructFocusReferencePoint(FocusType),
                TXElementIndices = ActiveTXElementIndices.ToImmutableList(),
                ProbeConfig = Probe.GetConfig(),
                ProbeRenderResult = Probe.GetRenderResult(),
                Is3DMode = Is3DMode
            };
            return _lastRenderResult;
        }

        /// <summary>
        /// Leaves the subject piece and probe unset; only the long-running calculation holder is
        /// created.
        /// </summary>
        protected PABeamset()
        {
            Init();
        }


        public PABeamset(SubjectPiece theSubjectPiece, PAProbe theProbe)
        {
            _subjectPiece = theSubjectPiece;
            // The probe must be assigned before the next line, because Probe.DualModeWedge reads
            // it through the Probe property.
            _probe = theProbe;
            if (Probe.DualModeWedge) VelocityMode = VelocityModes.Compression;
            // A dissimilar advanced weld bevel makes the beam reflect off the weld by default
            // (IgnoreWeld false).
            if (theSubjectPiece.AdvancedWeldBevel != null && theSubjectPiece.AdvancedWeldBevel.DissimilarWeld) IgnoreWeld = false;
            Init();
        }

        /// <summary>
        /// Called by both constructors so that LongRunningPA, and therefore
        /// LongRunningCalculations, is never null after construction.
        /// </summary>
        private void Init()
        {
            LongRunningPA = new LongRunningCalcs(this);
        }

        #region Beamset List

        /// <summary>
        /// Measured label width plus 52 pixels for the strip, visibility icon and glyph that come
        /// before the text.
        /// </summary>
        public int HorizontalWidth(Graphics g, BeamsetList beamsetList)
        {
            return (int)(g.MeasureString(Label, beamsetList.Font).Width + 52f);
        }

        /// <summary>
        /// Paints one row inside BeamsetListItemRegion: a highlighted row gets an orange gradient
        /// and, when ShowRemove is set, the rename, remove, up and down icons; any other row gets a
        /// grey gradient. The visibility icon, glyph, color strip and label are drawn on every row.
        /// </summary>
        internal void PaintVertical(Graphics g, BeamsetList beamsetList, bool Hilight, bool ShowRemove, bool Enabled)
        {
            if (Hilight)
            {
                GraphicsExtenders.DrawBox(g, BeamsetListItemRegion, Color.FromArgb(252, 168, 65), Color.FromArgb(254, 224, 149), Color.DimGray, 0f, 90f);
                if (ShowRemove)
                {
                    g.DrawImage(ZennoRia.Properties.Resources.Rename, BeamsetListItemRenameButtonRect.Location);
                    g.DrawImage(ZennoRia.Properties.Resources.BeamsetRemove, BeamsetListItemRemoveButtonRect.Location);
                    g.DrawImage(ZennoRia.Properties.Resources.ArrowUpSmall, BeamsetListItemUpButtonRect.Location);
                    g.DrawImage(ZennoRia.Properties.Resources.ArrowDownSmall, BeamsetListItemDownButtonRect.Location);
                }
            }
            else
                GraphicsExtenders.DrawBox(g, BeamsetListItemRegion, Color.WhiteSmoke, Color.Gainsboro, Color.DimGray, 0f, 90f);

            if (DisplayOnDrawing)
                g.DrawImage(ZennoRia.Properties.Resources.VisibilityVisible, BeamsetListItemVisibleButtonRect.Location);
            else
                g.DrawImage(ZennoRia.Properties.Resources.VisibilityHidden, BeamsetListItemVisibleButtonRect.Location);

            // The glyph is drawn 29 pixels in and 8 pixels above the row's vertical middle, which
            // centers a 16-pixel image.
            g.DrawImage(Glyph, BeamsetListItemRegion.X + 29, BeamsetListItemRegion.Y + BeamsetListItemRegion.Height / 2 - 8);

            // A 6-pixel-wide strip, inset 3 pixels, filled with BeamLineColor so the row matches
            // the beam's drawing color.
            Rectangle colorRect = new Rectangle(BeamsetListItemRegion.X + 3, BeamsetListItemRegion.Y + 3, 6, BeamsetListItemRegion.Height - 6);
            GraphicsExtenders.DrawBox(g, colorRect, BeamLineColor, Color.Black, 0f);

            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(Label, beamsetList.Font, Brushes.Black, BeamsetListItemLabelRect, format);
            }
        }

        /// <summary>
        /// Row bounds moved right by 46 pixels, past the strip, visibility icon and glyph, with the
        /// width reduced by the same amount.
        /// </summary>
        internal Rectangle BeamsetListItemLabelRect
        {
            get
            {
                Rectangle rect = BeamsetListItemRegion;
                rect.X += 46;
                rect.Width -= 46;
                return rect;
            }
        }

        internal Rectangle BeamsetListItemVisibleButtonRect
        {
            get
            {
                // A 16 by 16 hit area 11 pixels into the row and centered vertically, where the
                // visibility icon is drawn.
                return new Rectangle(BeamsetListItemRegion.X + 11, BeamsetListItemRegion.Y + BeamsetListItemRegion.Height / 2 - 7, 16, 16);
            }
        }

        internal Rectangle BeamsetListItemRemoveButtonRect
        {
            get
            {
                // These button positions use only the row's Width as the horizontal offset, not
                // its X. Remove sits 15 pixels in from that edge, rename 45, and the half-height
                // up and down arrows 25, stacked at Y+3 and Y+10.
                return new Rectangle(BeamsetListItemRegion.Width - 15, BeamsetListItemRegion.Y + 3, 14, 14);
            }
        }

        internal Rectangle BeamsetListItemRenameButtonRect
        {
            get
            {
                return new Rectangle(BeamsetListItemRegion.Width - 45, BeamsetListItemRegion.Y + 2, 14, 14);
            }
        }

        internal Rectangle BeamsetListItemUpButtonRect
        {
            get
            {
                return new Rectangle(BeamsetListItemRegion.Width - 25, BeamsetListItemRegion.Y + 3, 7, 7);
            }
        }

        internal Rectangle BeamsetListItemDownButtonRect
        {
            get
            {
                return new Rectangle(BeamsetListItemRegion.Width - 25, BeamsetListItemRegion.Y + 10, 7, 7);
            }
        }

        #endregion

        #region Properties Form

        /// <summary>
        /// Creates the properties form on the first call and reuses it afterwards. If the form is
        /// hidden, it is shown at the given location, or at its default position when Location is
        /// empty, then kept on screen and reloaded along with its parameter bounds.
        /// </summary>
        public void ShowProperties(System.Drawing.Point Location = default(System.Drawing.Point))
        {
            if (_formProperties == null)
            {
                _formProperties = NewBeamsetPropertiesForm();
                _formProperties.Beamset = this;
                _formProperties.LoadBeamsetProperties();
            }
            if (!_formProperties.Visible)
            {
                if (Location.IsEmpty)
                    _formProperties.Show(Controller.View);
                else
                {
                    _formProperties.Location = Location;
                    _formProperties.Show(Controller.View);
                }
                sytarexScreen.VerifyScreenBounds((Form)_formProperties);
                _formProperties.LoadBeamsetProperties();
                _formProperties.UpdateParameterBounds();
            }
        }

        /// <summary>
        /// Refreshes the form only while it exists and is visible; a hidden form is reloaded the
        /// next time ShowProperties shows it.
        /// </summary>
        public void UpdateProperties()
        {
            if (_formProperties != null && _formProperties.Visible) _formProperties.LoadBeamsetProperties();
        }

        public virtual void UpdateCalculatedBeams()
        {
        }

        /// <summary>
        /// Turns a flag off and drops the reference when the visualization manager no longer treats
        /// that pressure map or wave visualization as current, so these flags follow what is really
        /// open.
        /// </summary>
        public virtual void UpdateCalculatedProperties()
        {
            if (ShowPressureMap && !Controller._VisualizationManager.IsCurrent(_pressureMap))
            {
                ShowPressureMap = false;
                _pressureMap = null;
            }
            if (ShowWaveVisualization && !Controller._VisualizationManager.IsCurrent(_waveVisualization))
            {
                ShowWaveVisualization = false;
                _waveVisualization = null;
            }
            if (_formProperties != null && _formProperties.Visible) _formProperties.LoadBeamsetProperties();
        }

        public virtual void UpdateParameterBounds()
        {
            if (_formProperties != null && _formProperties.Visible) _formProperties.UpdateParameterBounds();
        }

        protected virtual void OnCalculatedValuesChanged()
        {
        }

        #endregion

        #region Editable Settings

        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
            }
        }

        public SubjectPiece SubjectPiece
        {
            get { return _subjectPiece; }
        }

        public PAProbe Probe
        {
            get { return _probe; }
            set
            {
                _probe = value;
            }
        }

        /// <summary>
        /// Generates the curved wedge for the render.
        /// </summary>
        public virtual esgLayer RenderWedgeBeams(bool RenderBounds = false)
        {
            return null;
        }

        /// <summary>
        /// Mode used by GetConfig; the Hybrid value is resolved through
        /// VelocityModeForRefractionCalculation.
        /// </summary>
        public VelocityModes VelocityMode
        {
            get { return _velocityMode; }
            set { _velocityMode = value; }
        }

        public VelocityModes VelocityModePrimary
        {
            get { return _velocityModePrimary; }
            set { _velocityModePrimary = value; }
        }

        public bool VelocityModeCustom => _velocityMode == VelocityModes.Custom;

        public float PieceVelocity => GetPieceVelocity(VelocityMode);

        /// <summary>
        /// Gets the piece velocity for a particular velocity mode.
        /// </summary>
        public float GetPieceVelocity(VelocityModes mode)
        {
            if (VelocityModeForRefractionCalculation == VelocityModes.Shear) return SubjectPiece.VelocityShear;
            else return SubjectPiece.VelocityLong;
        }

        /// <summary>
        /// HybridBasedOnPrimary resolves to VelocityModePrimary; any other mode is used as it is.
        /// </summary>
        public VelocityModes VelocityModeForRefractionCalculation => VelocityMode == VelocityModes.HybridBasedOnPrimary ? VelocityModePrimary : VelocityMode;

        /// <summary>
        /// Maps the single crop value to the field for the current BeamCropType. For Skips, a set
        /// truncates toward zero (2.7 becomes 2). Unlisted types read as 0, and assignments to them
        /// are ignored.
        /// </summary>
        public float BeamCropValue
        {
            get
            {
                switch (BeamCropType)
                {
                    case BeamCropTypes.Distance:
                    case BeamCropTypes.DepthDistanceFromWedge:
                    case BeamCropTypes.DistanceFromWedge:
                        return BeamCropDistance;
                    case BeamCropTypes.Signal:
                        return BeamCropSignal;
                    case BeamCropTypes.Skips:
                        return NumSkips;
                    case BeamCropTypes.Time:
                    case BeamCropTypes.TimeFromWedge:
                        return BeamCropTime;
                    default:
                        return 0f;
                }
            }
            set
            {
                switch (BeamCropType)
                {
                    case BeamCropTypes.Distance:
                    case BeamCropTypes.DepthDistanceFromWedge:
                    case BeamCropTypes.DistanceFromWedge:
                        BeamCropDistance = value;
                        break;
                    case BeamCropTypes.Signal:
                        BeamCropSignal = value;
                        break;
                    case BeamCropTypes.Skips:
                        NumSkips = (int)value;
                        break;
                    case BeamCropTypes.Time:
                    case BeamCropTypes.TimeFromWedge:
                        BeamCropTime = value;
                        break;
                }
            }
        }

        /// <summary>
        /// For example, a non-None focus type with FocusLength 5 gives "&lt;type&gt;: 5.00mm".
        /// </summary>
        public string FocusInfo
        {
            get
            {
                if (FocusType == FocusTypes.None) return "None";
                else return FocusType.ToString() + ": " + FocusLength.ToString("0.00") + "mm";
            }
        }

        /// <summary>
        /// Inch variant: three decimals followed by an inch mark.
        /// </summary>
        public string FocusInfoIN
        {
            get
            {
                if (FocusType == FocusTypes.None) return "None";
                else return FocusType.ToString() + ": " + FocusLengthIN.ToString("0.000") + "\"";
            }
        }

        #endregion

        #region Calculated Realtime Values

        /// <summary>
        /// For example, GateStart 5 and GateLength 5 give "ON : Start = 5.00mm  Length = 5.00mm
        /// Type =  &lt;type&gt;"; GateTypes.None gives "OFF".
        /// </summary>
        public string GateInfo
        {
            get
            {
                if (!(GateType == GateTypes.None))
                    return "ON : Start = " + GateStart.ToString("0.00") + "mm  Length = " +
                GateLength.ToString("0.00") + "mm Type =  " + GateType.ToString();
                else return "OFF";
            }
        }

        public string GateInfoIN
        {
            get
            {
                if (!(GateType == GateTypes.None))
                    return "ON : Start = " + GateStartIN.ToString("0.000") + "\"  Length = " +
               GateLengthIN.ToString("0.000") + "\" Type =  " + GateType.ToString();
                else return "OFF";
            }
        }

        /// <summary>
        /// Wavelength equals velocity divided by the transducer frequency, so the units follow
        /// those two values: a velocity of 3.2 at frequency 5 gives 0.64.
        /// </summary>
        public float WavelengthPieceShear
        {
            get
            {
                return SubjectPiece.VelocityShear / Probe.Transducer.Frequency;
            }
        }

        public float WavelengthPieceCompress
        {
            get
            {
                return SubjectPiece.VelocityLong / Probe.Transducer.Frequency;
            }
        }

        public float WavelengthProbe
        {
            get
            {
                return Probe.Velocity / Probe.Transducer.Frequency;
            }
        }

        /// <summary>
        /// The wedge wavelength is the probe wavelength, since both use Probe.Velocity.
        /// </summary>
        public float WavelengthWedge
        {
            get
            {
                return WavelengthProbe;
            }
        }

        /// <summary>
        /// Full spread angle in degrees, 2·asin(K·λ/aperture): if K·λ/aperture is 0.5, asin gives
        /// 30° and the result is 60°. A ratio above 1 makes Math.Asin return NaN.
        /// </summary>
        public double BeamSpreadProbe
        {
            get
            {
                float KFactor = Controller.srvTableLookup.GetKFactor(DBDrop);
                return utMath.Degrees(Math.Asin((KFactor * WavelengthProbe) / UsedAperture)) * 2;
            }
        }

        /// <summary>
        /// The same formula, using the shear wavelength in the piece.
        /// </summary>
        public virtual double BeamSpreadPiece
        {
            get
            {
                float KFactor = Controller.srvTableLookup.GetKFactor(DBDrop);
                return utMath.Degrees(Math.Asin(KFactor * WavelengthPieceShear / UsedAperture)) * 2;
            }
        }

        public double BeamSpreadWedge
        {
            get
            {
                return BeamSpreadProbe;
            }
        }

        /// <summary>
        /// Snell's law for the incident angle in the wedge: sin(alpha) =
        /// Vprobe·sin(refracted)/Vpiece. With Vprobe 2330, Vpiece 3240 and refracted 45°,
        /// sin(alpha) is about 0.5085, so alpha is about 30.6°. Immersion returns the input
        /// unchanged. The result passes through float, and a ratio above 1 yields NaN.
        /// </summary>
        public double AlphaAngleRadians(double RefractedAngleRadians)
        {
            if (Probe.WedgeMode == ProbeWedgeModes.Immersion) return RefractedAngleRadians;
            else
            {
                float alpha_ang_rad = (float)Math.Asin(Probe.Velocity * (float)Math.Sin(RefractedAngleRadians) / PieceVelocity);
                return alpha_ang_rad;
            }
        }

        /// <summary>
        /// Degree wrapper around AlphaAngleRadians, with the same immersion pass-through.
        /// </summary>
        public double AlphaAngle(double RefractedAngle)
        {
            if (Probe.WedgeMode == ProbeWedgeModes.Immersion) return RefractedAngle;
            else
            {
            double Alpha_ang = Angles.Degrees(AlphaAngleRadians(Angles.Radians(RefractedAngle)));
            return Alpha_ang;
            }
        }

        /// <summary>
        /// Static forms take both velocities as arguments and have no immersion check, so they
        /// always apply Snell's law.
        /// </summary>
        public static double CalculateAlphaAngle(double RefractedAngle, double ProbeVelocity, double PieceVelocity) =>
            Angles.Degrees(CalculateAlphaAngleRadians(Angles.Radians(RefractedAngle), ProbeVelocity, PieceVelocity));

        public static double CalculateAlphaAngleRadians(double RefractedAngleRadians, double ProbeVelocity, double PieceVelocity)
        {
            float alpha_ang_rad = (float)Math.Asin(ProbeVelocity * (float)Math.Sin(RefractedAngleRadians) / PieceVelocity);
            return alpha_ang_rad;
        }

        /// <summary>
        /// Inverse direction: from the wedge angle to the refracted angle in the piece, using the
        /// probe and piece velocities.
        /// </summary>
        protected double CalculateRefractedAngle(double AlphaAngle)
        {
            return esgRayTrace.RefractedAngle(AlphaAngle, (double)Probe.Velocity, (double)PieceVelocity);
        }

        /// <summary>
        /// Projects the aperture into the piece: aperture·cos(refracted)/cos(alpha). At 45°
        /// refracted and 30.6° alpha, that is about 0.7071/0.8607 ≈ 0.82 times the aperture.
        /// </summary>
        private double EffectiveAperture(double RefractedAngle)
        {
            return UsedAperture * Math.Cos(utMath.Radians(RefractedAngle)) / Math.Cos(utMath.Radians(AlphaAngle(RefractedAngle)));
        }

        public esgPoint BeamOrigin(double BeamNum)
        {
            return Probe.BeamOrigin(BeamNum);
        }

        /// <summary>
        /// Scans all beams for the smallest StartElement and the largest EndElement, and picks one
        /// by transducer orientation: the minimum when reversed, otherwise the maximum. Beams must
        /// not be empty, because First throws on an empty sequence.
        /// </summary>
        protected int LeftMostUsedElement()
        {
            int result1 = Beams.First().StartElement;
            int result2 = Beams.First().EndElement;

            foreach (PABeam b in Beams)
            {
                result1 = Math.Min(b.StartElement, result1);
                result2 = Math.Max(b.EndElement, result2);
            }
            if (Probe.Transducer.TransducerReversed)
                return result1;
            else
                return result2;
        }

        /// <summary>
        /// Mirror of LeftMostUsedElement: the maximum end element when reversed, otherwise the
        /// minimum start element.
        /// </summary>
        protected int RightMostUsedElement()
        {
            int result1 = Beams.First().StartElement;
            int result2 = Beams.First().EndElement;

            foreach (PABeam b in Beams)
            {
                result1 = Math.Min(b.StartElement, result1);
                result2 = Math.Max(b.EndElement, result2);
            }
            if (Probe.Transducer.TransducerReversed)
                return result2;
            else
                return result1;
        }

        /// <summary>
        /// Captures the workspace scene, the scene object for the probe's wedge (null if none
        /// matches), the default face and the trace options once, and returns a factory that turns
        /// each ray into a UTBeam3D. For receive, one fewer skip is used and the trace continues
        /// without the first refraction.
        /// </summary>
        public Func<ImmutableRay3D, ZennoRia.UTObjects.UTBeam3D> GetBuildUTBeam3D(bool isForTransducerTransmit)
        {
            MiraRa._3D.RayTracing.RayTraceScene3D scene = Controller.View.WorkspaceScene.RayTraceScene3D;
            MiraRa._3D.RayTracing.IRayTraceable wedge = scene.Geometry.FirstOrDefault(g => g.UnderlyingEsg == Probe.Wedge);
            IPATransducerFace3D face = GetDefaultTransducerFace();
            RayTraceOptions rayTraceOptions = GetRayTraceOptions3D(isForTransducerTransmit);
            int skipOffset = isForTransducerTransmit ? 0 : -1;
            return (ImmutableRay3D ray) =>
            {
                // The face normal is flipped relative to the ray direction, so it faces
                // consistently with the way the ray travels.
                var normal = face.GetNormal(ray.Point).ToVVector3D().ReversedRelativeTo(ray.Direction.ToVVector3D());
                return new UTBeam3D(ray, normal, NumSkips + skipOffset, SoundModes.Compression, new BeamCorrection(0.0, 0.0), scene, rayTraceOptions, wedge, face);
            };
        }

        /// <summary>
        /// Transmit and receive use different continuation rules for the current VelocityMode. When
        /// IgnoreWeld is set, geometry tagged "WeldBevel" is filtered out, so rays pass through the
        /// bevel.
        /// </summary>
        public RayTraceOptions GetRayTraceOptions3D(bool isForTransducerTransmit)
        {
            RayTraceOptions result = new RayTraceOptions();
            if (isForTransducerTransmit)
                result.ShouldBeamRayTraceContinue = RayTraceOptions.StandardShouldBeamTraceContinue(VelocityMode);
            else result.ShouldBeamRayTraceContinue = RayTraceOptions.NoFirstRefractionStandardShouldBeamTraceContinue(VelocityMode);

            if (IgnoreWeld)
                result.GetUsableGeometry = pm => pm.Beam.Scene.Geometry.Where(g => g.UnderlyingEsg.Tag != "WeldBevel");
            return result;
        }

        /// <summary>
        /// Traces one transmit ray and returns the resulting tree. Tracing uses
        /// options.RayTraceScene3D when it is supplied, otherwise the workspace scene.
        /// </summary>
        public BeamTree3D TraceBeam3D(GenerateBeamOptions options, ImmutableRay3D ray, ITransducerFace3D transducerFace3D)
        {
            // Copies the wedge's actual velocity into VelocityLong before tracing; this changes
            // the probe's wedge object itself.
            Probe.Wedge.VelocityLong = Probe.Wedge.ActualVelocity;

            var sceneBuilder = SubjectPiece.GetSceneBuilder(true);
            // A fresh scene builder supplies the ray-traceable form of the wedge, which UTBeam3D
            // receives alongside the scene.
            MiraRa._3D.RayTracing.IRayTraceable wedge = sceneBuilder.GetRayTraceObjects(new[] { Probe.Wedge }).First();
            var normal = transducerFace3D.GetNormal(ray.Point).ToVVector3D().ReversedRelativeTo(ray.Direction.ToVVector3D());
            var beam = new UTBeam3D(ray, normal, options.Skips, SoundModes.Compression, options.Correction, options.RayTraceScene3D ?? Controller.View.WorkspaceScene.RayTraceScene3D, GetRayTraceOptions3D(true), wedge, transducerFace3D);
            var tree = MiraRa._3D.RayTracing.RayTracer3D.TraceRay(beam);
            return tree;
        }

        /// <summary>
        /// Surfaces the beam leaves the probe through: each wedge's curved bottom face for DLA or
        /// DMA probes, its flat bottom face for other probes with a wedge, or the subject piece's
        /// own objects when there is no wedge. Each result is copied into an array.
        /// </summary>
        protected IEnumerable<IRayTraceable> DefaultBottomFace()
        {
            if (Probe.Probe3D.HasWedge)
            {
                if (Probe.IsDLAProbe || Probe.IsDMAProbe)
                    return Probe.Probe3D.Wedges3D.Select(w => w.BottomFace).ToArray();
                else return Probe.Probe3D.Wedges3D.Select(w => w.BottomFaceFlat).ToArray();
            }
            else
                return SubjectPiece.GetSubjectPieceRayTraceableObjects().ToArray();
        }


        /// <summary>
        /// Picks the face from the options or the default face, lets an OverrideCalculatedRay entry
        /// for the beam index replace the face and ray, and asks the solver for a ray if there is
        /// still none. The ray is then traced; a result without a BeamTree3D means no ray was
        /// found.
        /// </summary>
        public GenerateBeamResult CalculateBeam3D(GenerateBeamOptions options)
        {
            IProbe3D probe = Probe.Probe3D;
            IPATransducerFace3D transducerFace3D = options.TXTransducerFace ?? GetDefaultTransducerFace();

            ImmutableRay3D ray = null;
            if (OverrideCalculatedRay.ContainsKey(options.Beam.BeamIndex))
            {
                ray = OverrideCalculatedRay[options.Beam.BeamIndex].Item2;
                transducerFace3D = OverrideCalculatedRay[options.Beam.BeamIndex].Item1;

            }

            if (ray == null)
            {
                // A prebuilt solver scene from the options takes priority; otherwise one is built
                // from the chosen face and DefaultBottomFace.
                var sceneImmutables = options.Solver3DScene ??
                    new PABeamsetSolver3D.SceneProperties(this, transducerFace3D, DefaultBottomFace());
                ray = PABeamsetSolver3D.CalculateBeamVector3D(sceneImmutables, options.Beam.ElementCenter, options.Beam.RefractedAngle);
            }
            // When the solver finds no ray, the result carries only the options and no trace is
            // run.
            if (ray == null) return new GenerateBeamResult() { Options = options };

            var tree = TraceBeam3D(options, ray, transducerFace3D);
            var result = new GenerateBeamResult() { Options = options, BeamTree3D = tree };
            return result;
        }

        #endregion


    }
}
