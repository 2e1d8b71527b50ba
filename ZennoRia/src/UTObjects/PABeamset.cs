/*
 * Plain serializable data containers for a phased-array beamset: its setup options, its calculated
 * catch data, acquisition settings, display options, render bookkeeping and a snapshot of render
 * results, plus probe frame data. None of the classes has methods, so every rule lives in the
 * field defaults. Each list and collection field that has an initializer gets a fresh instance per
 * object, so two objects never share one through those defaults. In pabeamsetother the last render
 * result is marked NonSerialized, so a serialized copy does not carry it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using ZennoRia.UTObjects;
using System.Windows.Forms;
using ZennoRia;
using System.Collections.Immutable;
using MiraRa;
using TelmeTra;
using ZennoRia.UTObjects.PhasedArray3D;
using MathUtils;
using ZennoRia.PA;
using MiraRa._3D.RayTracing;
using devDept.Graphics;
using System.Security.Principal;
using System.Windows;
using MiraRa._3D;
using devDept.Geometry;
using ZennoRia.Modules.FocalLaw;
using MathNet.Numerics.Integration;

namespace ZennoRia.UTObjects
{
    [Serializable]
    public class PABeamsetConfig
    {
        //Options to be transferred into the WPF Controls
        public string BeamsetID = Guid.NewGuid().ToString();
        public VelocityModes _velocityModePrimary = VelocityModes.Shear;
        public bool FocusTypeUnfocused = false;
        public int NumSkips;
        public float WaveletStart = 1;
        public FocusTypes FocusType;
        public double PieceVelocity;
        public double ProbeVelocity;
        public double FocusLength;
        public VelocityModes VelocityMode;
        public bool IgnoreWeld;
        public bool GateReflect = true;
        public GateTypes GateType;
        public double GateStart;
        /// <summary>
        /// The three crop amounts start at 0, and BeamCropType below starts at None, so no crop is
        /// set by default.
        /// </summary>
        public float BeamCropDistance = 0;
        public float BeamCropTime = 0;
        public float BeamCropSignal = 0;
        public double GateLength;
        public double TransducerFrequency;
        public int NumBeams;
        public bool HasWedge;

        public int HighlightedBeamNumber = 1;
        public int ApertureElements = 16;
        public float Gate2Length = 5;
        public float StartElement = 1;
        public BeamCropTypes BeamCropType = BeamCropTypes.None;
        public float BeamCropValue = 0;
        public bool ShowCatch = false;

        public MiraRa.BeamTreeViewPoints BeamTreeViewPoint = MiraRa.BeamTreeViewPoints.BeamPlane;
        /// <summary>
        /// Built per instance, so hiding a node in one config does not hide it in another.
        /// </summary>
        public List<MiraRa._3D.BeamPathDescriptor> TreeViewHideNodes = new List<MiraRa._3D.BeamPathDescriptor>();

        //protected
        protected bool _ghosted = false;
    }

    [Serializable]
    public class pacalculated
    {
        #region Variables
        public VelocityModes CatchVelocityMode = VelocityModes.Primary;
        public double CatchAngle; //Catch angle of this beamset
        public int CatchElementStart; //Catch element start of this beamset
        public int CatchApertureElements; //Catch aperture elements of this beamset
        public int CatchElementEnd; //Catch element end of this beamset
        public string CatchProbeID; //Catch probe ID of this beamset
        /// <summary>
        /// The list starts empty, not null, so callers can add to it without a null check.
        /// </summary>
        private List<Presentations> _presentations = new List<Presentations>(); //Controls where this data set will be shown
        private Usages _usage = Usages.None;
        private Categories _category = Categories.None;
        protected List<PABeam> _beams = new List<PABeam>();
        protected double _nearFieldMin;
        protected double _nearFieldMax;
        /// <summary>
        /// Stays null until some member assigns a path.
        /// </summary>
        private BeamNodePath _lastPath = null;
        #endregion
    }

    [Serializable]
    public class PAaquisitionsettings
    {
        #region Variables
        private double _gain = 28;
        private double _globalGain = 0;
        private double _gateThreshold = 20;
        private double _reflectorSize = 1;
        private double _sizingCorrectionFactor = 0;
        private string _filterType = "";
        private double _filterLow = 0.1;
        private double _filterHigh = 10;
        public string ZoneName = "";
        /// <summary>
        /// Negative by default, as a drop in dB below the peak.
        /// </summary>
        public float DBDrop = -6;
        public double _rotaryPosition = 0;
        #endregion
    }

    [Serializable]
    public class PABeamsetDisplayConfig
    {
        //Options to be loaded into the WPF Controls
        public bool ShowBeamSpread;
        public bool ShowNearField;
        public bool ShowWeldRefAngle;
        public bool ShowElements;

        public bool ShowCenterBeams;
        public Color DLADMABeamColor = Color.Goldenrod;
        /// <summary>
        /// Read from the static options when each object is built, so Controller.Options must
        /// already be set. Color is a value type, so later changes to that option do not reach
        /// existing objects.
        /// </summary>
        public Color BeamFillColor = Controller.Options.BeamSpreadColor;
        /// <summary>
        /// An alpha of 255 makes the colour fully opaque.
        /// </summary>
        public Color BeamLineColor = Color.FromArgb(255, Color.Blue);
        public Color GateColor = Color.FromArgb(255, Color.Blue);
        public Color ColorShear = Color.FromArgb(255, Color.Blue);
        public Color ColorCompress = Color.FromArgb(255, Color.Red);
        public BeamRenderStyle RenderStyle = BeamRenderStyle.SolidBeam;
        /// <summary>
        /// No initializer, so it stays null until assigned.
        /// </summary>
        public Color[] _colorArray;


        //private
        private bool _displayOnDrawing = true;

        public bool ShowFocusLines = false;

        public bool WaveletShow = false;

        public bool ShowWaveVisualization = false;
        public bool ShowPressureMap = false;
        public bool ShowHighlightedBeam = false;
    }

    [Serializable]
    public class pabeamsetother
    {
        public int RenderIDCounter = 0;

        /// <summary>
        /// Excluded from serialization, so it is null after a round trip and must be rebuilt.
        /// </summary>
        [NonSerialized]
        private PABeamsetRenderResult _lastRenderResult = null;

        /// <summary>
        /// Starts empty. Each integer key holds a face and ray pair.
        /// </summary>
        public Dictionary<int, Tuple<IPATransducerFace3D, ImmutableRay3D>> OverrideCalculatedRay = new Dictionary<int, Tuple<IPATransducerFace3D, ImmutableRay3D>>();

    }

    [Serializable]
    public class PABeamsetRenderResult
    {
        public bool Is3DMode;
        public string Label;
        public int ID;
        public PABeamsetConfig PABeamsetConfig;
        public PAProbeConfig PAProbeConfig;
        public Modules.FocalLaw.FocalLawFinderSettings FinderSettings;
        public SubjectPieceConfig SubjectPieceConfig;
        public SceneBuilder3D SubjectPieceSceneBuilder;
        /// <summary>
        /// The immutable collections cannot be changed in place, but the fields themselves are
        /// public and can be reassigned.
        /// </summary>
        public ImmutableList<PABeam> Beams;
        public ImmutableDictionary<PABeamBasicSpecification, PABeamRenderResult> BeamResults;
        public MiraRa.esgPoint FocusTypeReferencePoint;
        public IPATransducerFace3D DefaultTXFace;
        public ImmutableList<int> TXElementIndices;
        public PAProbeConfig ProbeConfig;
        public PAProbeRenderResult ProbeRenderResult;
    }

    [Serializable]
    public class PAProbeRenderResult
    {
        public MiraRa._3D.CoordinateFrame DefaultFrontCenterCoordinateFrame;
        public Dictionary<string, MiraRa._3D.CoordinateFrame> AllFrontCenterCoordinateFrames;

        /// <summary>
        /// The matrix and its named inverse are separate fields, and nothing here keeps them
        /// consistent, so whoever sets one must set the other.
        /// </summary>
        public MiraRa.Matrix2 FrontBottomTransformMatrix;
        public MiraRa.Matrix2 FrontBottomTransformMatrixInverse;
    }
}
