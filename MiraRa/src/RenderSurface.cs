using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.IO.Compression;
using SYTAREX;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Drawing.Printing;

namespace MiraRa
{
    /// <summary>
    /// Every coordinate conversion divides by _extents.Width or _extents.Height, so the region
    /// needs a nonzero size before painting or hit-testing; ZoomFit and LayerExtents substitute
    /// fixed spans when the drawing has zero width or height.
    /// </summary>
    public class RenderSurface : System.Windows.Forms.Control, IFormatReadout
    {

        // API
        public event FormatDimensionArgs GetFormatDimension;
        /// <summary>
        /// Receives the length plus the two velocity values, which are -1 when the caller of
        /// GetPolyDimensionFormat supplies none.
        /// </summary>
        public event FormatPolyDimensionArgs GetFormatPolyDimension;
        /// <summary>
        /// Raised from StartTool and from the image and text paste paths after the new tool is
        /// stored but before its Init runs, with null event args.
        /// </summary>
        public event EventHandler ToolChanged;
        public event SimpleEventHandler SelectionChanged;
        /// <summary>
        /// RaisePrompt() sends an empty string through this event; RaisePrompt(string) sends the
        /// given message.
        /// </summary>
        public event StatusMessageArgs Prompt;
        /// <summary>
        /// Receives the snapped mouse position in user units as two numbers with two decimals, on
        /// every mouse move that reaches a new pixel.
        /// </summary>
        public event StatusMessageArgs PositionChanged;
        /// <summary>
        /// Same snapped position as a world-coordinate point, without formatting or unit
        /// conversion.
        /// </summary>
        public event EventHandler<esgPoint> PositionChanged2;
        /// <summary>
        /// Legacy form, raised after GeometriesChanged2 with the caption and flag but without the
        /// list of graphics.
        /// </summary>
        public event GeometriesChangedArgs GeometriesChanged;
        public event GeometriesChanged2Args GeometriesChanged2;
        /// <summary>
        /// Raised by RaiseUUIDLinkedGraphicClicked only for a non-null graphic.
        /// </summary>
        public event UUIDLinkedGraphicClickedDelegate UUIDLinkedGraphicClicked;
        /// <summary>
        /// Raised at most once per double-click, for the first selected graphic whose UUID is not
        /// empty.
        /// </summary>
        public event GeometryDoubleClickDelegate GeometryDoubleClick;
        /// <summary>
        /// Both constraint events carry true and the value when a constraint is set, and false with
        /// zero when a constraint that was on is removed.
        /// </summary>
        public event AngleConstraintChangedDelegate AngleConstraintChanged;
        public event DistanceConstraintChangedDelegate DistanceConstraintChanged;
        /// <summary>
        /// SetExtents raises this only when the region differs from the current one and raiseEvent
        /// is true; ZoomFit assigns _extents directly for its intermediate steps and raises it at
        /// its SetExtents call.
        /// </summary>
        public event EventHandler ExtentsChanged;
        /// <summary>
        /// Invoked as the last step of OnPaint, so subscribers draw on top of everything, rulers
        /// included.
        /// </summary>
        public event EventHandler<PaintEventArgs> OnAfterPaint;

        /// <summary>
        /// Ruler thickness in pixels; ZoomFit and RestoreViewStretch also convert it to world units
        /// to keep drawing content beside the rulers.
        /// </summary>
        public const int RULER_SIZE = 24;
        /// <summary>
        /// Handles are 6-pixel circles or squares whose top-left sits 3 pixels up and left of the
        /// handle point, which centres them on it.
        /// </summary>
        private const int HANDLE_PAD = 3;
        private const int HANDLE_WIDTH = 6;
        /// <summary>
        /// Custom clipboard format names: the selection format carries Layers.SelectionXML written
        /// by Cut and Copy, while the layers format is read back through Layers.ClipboardPaste.
        /// </summary>
        public const string CLIPBOARD_DATA_SELECTION = "ESGraphics.Selection.XML";
        public const string CLIPBOARD_DATA_GEOMETRIES = "ESGraphics.Layers.XML";
        /// <summary>
        /// The world region mapped onto the whole client area; the conversions, scale factors,
        /// rulers and grid all derive from it.
        /// </summary>
        private esgRegion _extents;
        /// <summary>
        /// When false, ProcessSnap ignores selected graphics as point, midpoint and nearest snap
        /// targets.
        /// </summary>
        internal bool AllowSnapSelected = false;

        // Move tool start logic into RenderSurface
        internal esgTool _ActiveTool;

        #region Private Data Members
        // Text Editing
        internal TextBox txtTextBoxEdit;
        // Crosshair client Size
        private CrosshairStyles _CrosshairStyle = CrosshairStyles.Large;
        // Default Tool type for this RenderSurface
        private esgTools _DefaultTool = esgTools.Arrow;
        // Last Tool Event Args
        internal ToolEventArgs _LastToolEventArgs;
        // Scale mode between USMetric and Metric
        internal SYTAREX.Services.UnitsSystems _ScaleMode = SYTAREX.Services.UnitsSystems.Metric;
        // This is the shift-crtl-drag target selection box; used to determine what geometries could be
        // selected if the selection area were to be finalized
        internal bool _blnSelectionBox;

        internal bool _blnShowAlignmentMarker = false;
        internal bool _blnShowCrossHair = false;
        internal bool _blnShowGrid = false;
        internal bool _blnShowGridAxis = false;
        internal bool _blnShowAxisLabels = false;
        /// <summary>
        /// When set, RenderLayer also draws each graphic's dynamic dimensions right after the
        /// graphic itself.
        /// </summary>
        internal bool _blnShowDynamicDimensions = false;
        /// <summary>
        /// Snap switches read by ProcessSnap; Ctrl+Alt with N, M, A, P, G or O in DoKeyDown toggles
        /// nearest, midpoint, alignment, point, grid and ortho snapping.
        /// </summary>
        internal bool _snapAlignment = false;
        internal bool _snapMidPoint = false;
        internal bool _snapNearest = false;
        internal bool _snapOrtho = false;
        internal bool _snapPoint = false;

        /// <summary>
        /// BackgroundRender(int) copies this flag and OverrideStyles into the off-screen surface,
        /// so exports made through it use the same override setting.
        /// </summary>
        internal bool _blnDoRenderOverride = false;
        internal bool _blnRetainTool;
        internal Dictionary<string, MiraRa.Geometry.Base.esgRenderOverrideStyle> _colOverrideStyles = null;


        /// <summary>
        /// Constraint values are in user units; ProcessSnap turns the distance into world units
        /// with ScaleDistanceValue (times 25.4 in imperial mode) and passes the angle to Project
        /// unchanged. A value of zero leaves a constraint inactive even when its flag is set.
        /// </summary>
        internal double _dblConstrainDistanceTo = 0.0;
        internal float _fltConstrainAngleTo = 0.0F;
        internal bool _blnConstrainDistance = false;
        internal bool _blnConstrainAngle = false;

        internal ContextMenuStrip _menuCommands;
        internal ContextMenuStrip _menuGeometries;

        //While editing ...
        private esgGraphic editTextBox;


        // Drawing constraints
        private FitAlignment mFitAlignment = FitAlignment.Center;

        // Tool status
        internal esgPoint ptLastClicked = new esgPoint();
        /// <summary>
        /// Last pixel seen by OnMouseMove; repeated move events at that same pixel are dropped by
        /// comparing against it.
        /// </summary>
        private Point ptLastMove = new Point(0, 0);
        /// <summary>
        /// Pan anchor for middle-button dragging; OnMouseMove moves it forward after each step, so
        /// every step pans by the pixels since the previous event.
        /// </summary>
        private PointF ptMouseDown;
        /// <summary>
        /// Rubber-band selection line in world coordinates; OnPaint draws it through
        /// PaintSelectionRectangle whenever it is not null.
        /// </summary>
        public esgLine rectSelection = null;

        // Handle colors
        private readonly Brush brushHandle = Brushes.Orange;
        private readonly Pen penHandle = new Pen(Color.FromArgb(83, 115, 153));

        // Scaling Units
        private static UnitsScales _linearUnits = UnitsScales.mm;

        // Border drawn around the rendered drawing
        private bool mblnBorder = true;

        // Alignment marker location
        internal esgPoint ptMarkerAlignment = new esgPoint(true);

        // Size of the control when the view was last saved
        private double oldWidth;
        /// <summary>
        /// Client size recorded by SaveView; RestoreViewStretch compares it with the new size to
        /// shift the ruler offset.
        /// </summary>
        private double oldHeight;
        #endregion //Private Data Members

        #region Public Data Members
        // Drawing flags
        public esgGraphic DefaultGraphicProperties = new esgGraphic();
        public Color GridColor = Color.LightGray;
        /// <summary>
        /// Grid spacing in world units, also used for grid snapping in ProcessSnap and as the step
        /// of arrow-key nudges in DoKeyDown.
        /// </summary>
        public float GridX = 1F;
        public float GridY = 1F;
        /// <summary>
        /// Margin in pixels that ZoomFit adds around the fitted drawing when Padding is true.
        /// </summary>
        public int Pad = 20;
        /// <summary>
        /// Snap radius in pixels; ProcessSnap converts it to world units before passing it to the
        /// graphics' snap tests.
        /// </summary>
        public float SnapTolerance = 25F;
        public float TextScale = 1.0F;

        internal bool _blnShowAnnotations = true;
        internal bool BlnShowImages = true;
        internal bool _blnShowRulers = true;
        internal bool _blnShowRulerMarkers = true;
        internal bool _blnShowViewports = true;
        internal bool _snapGrid = true;
        internal bool _blnMouseWheelZoom = true;
        /// <summary>
        /// Step for ortho snapping: the direction from the last clicked point is rounded to a
        /// multiple of this value.
        /// </summary>
        internal float _fltOrthoTolerance = 45F;

        // Alignment Markers
        private double _dblXAlignmentMarker = System.Double.NaN;
        /// <summary>
        /// Both alignment marker fields are filled in world units by IAlignmentHelper.Align during
        /// ProcessSnap and then rewritten as pixel coordinates for PaintAlignmentHelpers; NaN means
        /// no marker, and key presses reset both to NaN.
        /// </summary>
        private double _dblYAlignmentMarker = System.Double.NaN;

        private MouseZoomModes _MouseWheelMode = MouseZoomModes.CenterScreen;
        private esgLayers _Layers = new esgLayers();
        // last mouse location
        private PointF _ptLastMouseLocation = new Point();


        #endregion //Public Data Members

        #region Public Properties
        /// <summary>
        /// When false, FixAspectRatio returns at once unless called with force, so the two axes can
        /// keep different scales.
        /// </summary>
        public bool AutoFixAspectRatio { get; set; } = true;

        /// <summary>
        /// InitializeComponent runs first so the tooltip and print document exist.
        /// OptimizedDoubleBuffer with AllPaintingInWmPaint paints through an off-screen buffer in
        /// one pass, ResizeRedraw repaints on every size change, and Selectable lets the control
        /// take keyboard focus for the key handlers.
        /// </summary>
        public RenderSurface()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable 
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

           // AddEH
            MouseWheel += this.MouseWheelEvent;

            // Set the tool to arrow by default
            StartToolArrow();
        }

        /// <summary>
        /// Selects the OnResize path: RestoreViewStretch when true, otherwise RestoreView followed
        /// by FixAspectRatio.
        /// </summary>
        public bool StretchOnResize { get; set; }
        /// <summary>
        /// When true, larger world Y moves down the screen like pixel Y; the point conversions and
        /// GetTransWorldToView follow it, while TransYWorldToView and the Y alignment marker use
        /// the upward formula regardless.
        /// </summary>
        public bool InvertYAxis { get; set; }
        /// <summary>
        /// Makes OnResize return at once, leaving _extents as they were, so the drawing stretches
        /// with the control.
        /// </summary>
        public bool IgnoreResize { get; set; }

        /// <summary>
        /// Returns the active surface tool
        /// </summary>
        public esgTool ActiveTool => _ActiveTool;

        /// <summary>
        /// Gets or sets the Type of tool initially used when an object is constructed.
        /// </summary>
        public esgTools DefaultTool { get => _DefaultTool;
                     // Setting it starts that tool at once, replacing whatever tool is active.
                     set { _DefaultTool = value; StartDefaultTool(); } }

        /// <summary>
        /// Reads back only Pan or Arrow: any tool that is not esgToolPan is reported as Arrow.
        /// </summary>
        public esgTools CurrentTool { 
            get =>
                    _ActiveTool is esgToolPan ?
                        esgTools.Pan :
                        esgTools.Arrow;
            set
            {
                // Leaving a tool that does not implement ISelectSetTool repaints and raises
                // SelectionChanged before the new tool starts.
                if (!(_ActiveTool is ISelectSetTool))
                {
                    RefreshDrawing();
                    RaiseSelectionChanged();
                }

                // esgTool.CreateTool builds the tool for the enum value, and StartTool hands it an
                // empty command.
                StartTool(esgTool.CreateTool(value), "");
            }
        }

        public bool ConstrainDistance { get => _blnConstrainDistance;
            set => _blnConstrainDistance = value; 
            }

        public bool ConstrainAngle { get => _blnConstrainAngle;
            set => _blnConstrainAngle = value; }

        public double ConstrainDistanceTo
        {
            get => _dblConstrainDistanceTo;
            set => _dblConstrainDistanceTo = value;
        }

        public float ConstrainAngleTo
        {
            get => _fltConstrainAngleTo;
            set => _fltConstrainAngleTo = value;
        }

        /// <summary>
        /// Setting it repaints at once through Invalidate; the other show flags need an explicit
        /// RefreshDrawing.
        /// </summary>
        public bool DrawBorder
        {
            get => mblnBorder;
            set { mblnBorder = value; Invalidate(); }
        }

        /// <summary>
        /// BackgroundRender assigns this surface's Layers to the copy, so the copy draws these same
        /// layers.
        /// </summary>
        public esgLayers Layers
        {
            get => _Layers;
            set => _Layers = value;
        }

        public esgLayer CurrentLayer => _Layers.CurrentLayer;

        public bool ShowAnnotations
        {
            get => _blnShowAnnotations;
            set => _blnShowAnnotations = value;
        }

        public bool ShowImages
        {
            get => BlnShowImages;
            set => BlnShowImages = value;
        }

        public bool ShowAlignmentMarker
        {
            get => _blnShowAlignmentMarker;
            set => _blnShowAlignmentMarker = value;
        }

        public bool ShowRulers
        {
            get => _blnShowRulers;
            set => _blnShowRulers = value;
        }

        public bool ShowViewports
        {
            get => _blnShowViewports;
            set => _blnShowViewports = value;
        }

        public bool ShowAxisLabels
        {
            get => _blnShowAxisLabels;
            set => _blnShowAxisLabels = value;
        }

        public bool ShowGrid
        {
            get => _blnShowGrid;
            set => _blnShowGrid = value;
        }

        public bool ShowCrossHair
        {
            get => _blnShowCrossHair;
            set => _blnShowCrossHair = value;
        }

        public bool ShowGridAxis
        {
            get => _blnShowGridAxis;
            set => _blnShowGridAxis = value;
        }

        public bool SelectionBox
        {
            get => _blnSelectionBox;
            set => _blnSelectionBox = value;
        }

        public float OrthoTolerance
        {
            get => _fltOrthoTolerance;
            set => _fltOrthoTolerance = value;
        }

        public bool SnapGrid
        {
            get => _snapGrid;
            set => _snapGrid = value;
        }

        public bool SnapOrtho
        {
            get => _snapOrtho;
            set => _snapOrtho = value;
        }

        public bool SnapPoint
        {
            get => _snapPoint;
            set => _snapPoint = value;
        }

        public bool MouseWheelZoom
        {
            get => _blnMouseWheelZoom;
            set => _blnMouseWheelZoom = value;
        }

        public bool SnapMidPoint
        {
            get => _snapMidPoint;
            set => _snapMidPoint = value;
        }

        public bool SnapNearest
        {
            get => _snapNearest;
            set => _snapNearest = value;
        }

        public ContextMenuStrip MenuGeometries
        {
            get => _menuGeometries;
            set => _menuGeometries = value;
        }

        public ContextMenuStrip MenuCommands
        {
            get => _menuCommands;
            set => _menuCommands = value;
        }

        public esgRegion LayerExtents {
            get
                {
                    // The system layer's extents are included even when the user layers are hidden
                    // or empty.
                    esgRegion rRegion = esgRegion.Empty;
                    rRegion.UpdateExtents(Layers.SystemLayer.RefreshExtents());
                    // cant use empty here as it'll screw up the handling of center align mode.
                    if (Layers != null && Layers.Count > 0 && Layers.Visible)
                    {
                        rRegion.UpdateExtents(Layers.RefreshExtents());
                    }

                    // With nothing to measure, a flat 400-unit line centred on the origin is
                    // returned; ZoomFit later widens its zero height to 200 units.
                    if (rRegion.IsEmpty)
                    {
                        rRegion.UpdateExtents(new esgLine(-200, 0, 200, 0));
                    }
                    return rRegion;
                }
            }

        /// <summary>
        /// Per-surface unit system for rulers, FormatDistance and the user/world conversions; it is
        /// independent of the static LinearUnits used by the dimension formatters.
        /// </summary>
        public SYTAREX.Services.UnitsSystems ScaleMode
        {
            get => _ScaleMode;
            set => _ScaleMode = value;
        }

        public MouseZoomModes MouseWheelMode
        {
            get => _MouseWheelMode;
            set => _MouseWheelMode = value;
        }

        /// <summary>
        /// Used to scale Linetype Patterns and visible margins,
        /// if not scaled patterns will differ with zoom depending
        /// on the transform being different.
        /// </summary>
        /// <returns></returns>
        public double TransformScale
        {
            // Pixels per world unit along X: a 400-pixel-wide control showing 200 units gives 2.
            // DrawHandles and EditGeometryText pass it to GetHandle.
            get
            {
                return this.Width / (double)_extents.Width;
            }
        }

        /// <summary>
        /// Static, so it applies to every RenderSurface at once; it drives FormatDimension,
        /// FormatPolyDimension and the local fallback in GetPolyDimensionFormat.
        /// </summary>
        public static UnitsScales LinearUnits { get => _linearUnits; set => _linearUnits = value; }

        public CADSurface CADSurface
        {
            get
            {
                // Only the direct parent is checked; a CADSurface further up the control tree is
                // not found.
                if(this.Parent != null  && this.Parent is CADSurface)
                {
                    return (CADSurface)this.Parent;
                }

                return null;
            }
        }

        public bool RetainTool { get => _blnRetainTool; set => _blnRetainTool = value; }

        public bool ShowRulerMarkers { get => _blnShowRulerMarkers; set => _blnShowRulerMarkers = value; }

        public int CountSelected => Layers.CountSelected;

        public int CountGraphics => Layers.CountGraphics();

        public CrosshairStyles CrosshairStyle { get => _CrosshairStyle; set => _CrosshairStyle = value; }

        public bool DoRenderOverride {
            get => _blnDoRenderOverride;
            set => _blnDoRenderOverride = value;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<
            string,
            MiraRa.Geometry.Base.esgRenderOverrideStyle> OverrideStyles {

            get
            {
                // Created on first read so callers can add styles without assigning a dictionary
                // first; a null assigned through the setter is replaced by a new empty dictionary
                // on the next read.
                if(this._colOverrideStyles == null)
                {
                    this._colOverrideStyles = new Dictionary<
                        string,
                        MiraRa.Geometry.Base.esgRenderOverrideStyle>();
                }
                return this._colOverrideStyles;
            }

            set => this._colOverrideStyles = value;
        }
        #endregion //Public Properties

        /// <summary>
        /// Formats a millimetre measurement for the static LinearUnits: two decimals with a mm
        /// suffix, or converted to inches with three decimals and an inch mark; any other unit
        /// gives an empty string. StaticLocalization.ExtraDecimalPointStringHash is appended to the
        /// numeric format string in both cases.
        /// </summary>
        public static string FormatDimension(double Measurement)
        {
            if (_linearUnits == UnitsScales.mm)
            {
                return Measurement.ToString("0.00" + StaticLocalization.ExtraDecimalPointStringHash + " mm");
            }
            else if (_linearUnits == UnitsScales.IN)
            {
                return UnitConverter.Millimeters_Inches(Measurement).ToString("0.000" + StaticLocalization.ExtraDecimalPointStringHash) + "\"";

            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Produces the same strings as FormatDimension for every unit setting.
        /// </summary>
        public static string FormatPolyDimension(double Measurement)
        {
            if(_linearUnits == UnitsScales.mm)
            {
                return Measurement.ToString("0.00" + StaticLocalization.ExtraDecimalPointStringHash + " mm");
            }
            else if(_linearUnits == UnitsScales.IN)
            {
                return UnitConverter.Millimeters_Inches(Measurement).ToString("0.000" + StaticLocalization.ExtraDecimalPointStringHash) + "\"";
            }else
            {
                return "";
            }
        }

        /// <summary>
        /// Resolution order: an external GetFormatDimension handler, then a parent CADSurface, then
        /// the static FormatDimension with the float widened to double.
        /// </summary>
        internal string GetDimensionFormat(float Measurement)
        {
            if (GetFormatDimension != null) // external handler
            {
                return GetFormatDimension(this, Measurement);
            }

            // Legacy support for CADSurface
            CADSurface cadsurface = this.CADSurface;

            if (cadsurface != null)
            {
                return cadsurface.GetDimensionFormat(Measurement);
            }
            return FormatDimension(Measurement);
        }

        /// <summary>
        /// Same resolution order as GetDimensionFormat. The velocity values reach only the handler
        /// or the CADSurface; the local fallback ignores them and uses two decimals for inches,
        /// where FormatPolyDimension uses three.
        /// </summary>
        internal string GetPolyDimensionFormat(double Length, float VelocityShear=-1, float VelocityLong = -1)
        {

            if(GetFormatPolyDimension!=null) // external handler
            {
                return GetFormatPolyDimension(this, Length, VelocityShear, VelocityLong);
            }

            // Legacy support for CADSurface
            CADSurface cadsurface = this.CADSurface;

            if(cadsurface != null)
            {
                return cadsurface.GetPolyDimensionFormat(Length, VelocityShear, VelocityLong);
            }else
            {
                if (_linearUnits == UnitsScales.mm)
                {
                    return Length.ToString("0.00" + StaticLocalization.ExtraDecimalPointStringHash + " mm");
                }
                else if(_linearUnits == UnitsScales.IN)
                {
                    return UnitConverter.Millimeters_Inches(Length).ToString("0.00" + StaticLocalization.ExtraDecimalPointStringHash) + "\"";
                }else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the visible extents of the drawing
        /// </summary>
        public esgRegion Extents => _extents;
        #region Methods

        /// <summary>
        /// Sets the visible extents of the drawing display
        /// </summary>
        public void SetExtents(esgRegion extents, bool raiseEvent = true)
        {
            // A region that compares equal to the current one returns before anything is stored or
            // raised, so repeated calls with the same extents do not fire ExtentsChanged.
            if(extents == _extents)
            {
                return;
            }

            _extents = extents;


            // The wheel zoom-out passes false here; its following TranslateWorldToScreen call
            // raises the event if its shift changes the region.
            if (raiseEvent)
            {
                this.ExtentsChanged?.Invoke(this, new EventArgs());
            }
        }

        public esgRegion ExtentsMinusRulers
        {
            get {
                // Without rulers the full extents are returned.
                if (!this._blnShowRulers)
                {
                    return this._extents;
                }

                // Right and Bottom stay fixed while Left and Top move inward by the share of 12
                // pixels: with Width 412 and a 206-unit span the result spans 206 × 400 / 412 =
                // 200 units.
                esgRegion _newExtents = this._extents;

                // Redefine left and top to accomodate for rulers
                double ScaleFactorRectangleWidth = _newExtents.Width * (this.Width - 12) / this.Width;
                double ScaleFactorRectangleHeight = _newExtents.Height * (this.Height - 12) / this.Height;
                _newExtents.Left = _newExtents.Right - ScaleFactorRectangleWidth;
                _newExtents.Top = _newExtents.Bottom + ScaleFactorRectangleHeight;


                return _newExtents;
            }
        }

        /// <summary>
        /// Inverse of ExtentsMinusRulers: with rulers shown the region is widened leftward by Width
        /// / (Width − 12) and upward by Height / (Height − 12), so 200 units at Width 412 become
        /// 206. Without rulers the region is stored unchanged.
        /// </summary>
        public void SetExentsMinusRulers(esgRegion extents, bool raiseEvent = true)
        {
            if (this.ShowRulers)
            {
                // Redefine left and top to accomodate for rulers
                double ScaleFactorRectangleWidth = extents.Width * ((double)this.Width / (double)(this.Width - 12));
                double ScaleFactorRectangleHeight = extents.Height * ((double)this.Height / (double)(this.Height - 12));
                extents.Left = extents.Right - ScaleFactorRectangleWidth;
                extents.Top = extents.Bottom + ScaleFactorRectangleHeight;

                this.SetExtents(extents, raiseEvent);
            }
            else
            {
                this.SetExtents(extents, raiseEvent);
            }
        }

        /// <summary>
        /// Sets Hilighted on every graphic enumerated from Layers to whether its _UUID is among the
        /// arguments, so a call with no arguments clears every highlight; a repaint follows.
        /// </summary>
        public void SetHilightUUID(params string[] UUIDs)
        {
            foreach(esgLayer layer in this._Layers)
            {
                foreach(esgGraphic graphic in layer)
                {
                    graphic.Hilighted = UUIDs.Contains(graphic._UUID);
                }
            }

            this.RefreshDrawing();
        }

        /// <summary>
        /// The new tool is attached to this surface, the previous tool stopped, the new one stored
        /// and announced through ToolChanged, and only then initialised with Command. Afterwards
        /// the last clicked point is invalidated and the cursor is taken from the new tool.
        /// </summary>
        public void StartTool(esgTool NewTool, string Command = "")
        {
            NewTool.Surface = this;

            if (_ActiveTool != null)
            {
                _ActiveTool.Stop();
            }
            _ActiveTool = NewTool;

            if (ToolChanged != null)
            {
                ToolChanged(this, null);
            }

            _ActiveTool.Surface = this;
            _ActiveTool.Init(Command);
            ptLastClicked.Invalidate();
            UpdateMouseCursor();
            ptLastClicked.Invalidate();
        }

        /// <summary>
        /// Draws the left and top rulers and the corner square in raw pixel coordinates: the world
        /// origin is converted to a pixel first, shifted by the clip bounds' offset, and then the
        /// Graphics transform is reset.
        /// </summary>
        internal void PaintRulers(Graphics dc, PointF Location)
        {
            int RulerSize = RULER_SIZE;
            int TicSize;

            // World units are millimetres, so in imperial mode the major unit is 25.4 (one inch),
            // labelled ticks fall every inch and small ticks every 0.0625 inch; in metric mode
            // labelled ticks fall every 10 mm and small ticks every millimetre, before
            // AdjustTicIncrement adapts them to the scale.
            float MajorTicIncrement = _ScaleMode == SYTAREX.Services.UnitsSystems.Imperial ? 25.4F : 1F;
            float MinorTicIncrement = _ScaleMode == SYTAREX.Services.UnitsSystems.Imperial ? 1F : 10F;
            float MinorStep = _ScaleMode == SYTAREX.Services.UnitsSystems.Imperial ? 0.0625F : 1F;

            // Pixel position of world (0, 0); both rulers count their labels from it.
            PointF Zero = TransWorldToView(new esgPoint(0, 0));
            Zero.X -= dc.VisibleClipBounds.X;
            Zero.Y -= dc.VisibleClipBounds.Y;

            dc.ResetTransform();


            try
            {
                // Paint Left Ruler
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    new Point(0, 0),
                    new Point(RulerSize, 0),
                    Color.White,
                    Color.FromArgb(241, 241, 241)))
                {
                    float ScaleY = this.TransWorldToViewVertical(MajorTicIncrement);
                    // A zero-height view gives an infinite scale, which is replaced by 1 pixel per
                    // unit so the tick spacing stays finite.
                    if (double.IsInfinity(ScaleY))
                    {
                        ScaleY = 1.0F;
                    }
                    Rectangle rect = new Rectangle(0, 0, RulerSize, Height);
                    dc.FillRectangle(brush, rect);

                    // Each ruler is drawn twice: labelled ticks 8 pixels long at the coarser step,
                    // then unlabelled 4-pixel ticks at the finer step.
                    TicSize = 8; this.PaintTicsLeft(dc, ScaleY, Zero.Y, RulerSize, TicSize, MinorTicIncrement, true);
                    TicSize = 4; this.PaintTicsLeft(dc, ScaleY, Zero.Y, RulerSize, TicSize, MinorStep, false);
                    dc.DrawLine(Pens.Black, RulerSize, Height, RulerSize, 0);
                }

                // Paint Top Ruler
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    new Point(0, 0),
                    new Point(0, RulerSize),
                    Color.White,
                    Color.FromArgb(241, 241, 241)))
                {
                    float ScaleX = this.TransWorldToViewHorizontal(MajorTicIncrement);
                    if (double.IsInfinity(ScaleX))
                    {
                        ScaleX = 1.0F;
                    }
                    Rectangle rect = new Rectangle(0, -1, Width, 25);
                    dc.FillRectangle(brush, rect);

                    TicSize = 8; this.PaintTicsTop(dc, ScaleX, Zero.X, RulerSize, TicSize, MinorTicIncrement, true);
                    TicSize = 4; this.PaintTicsTop(dc, ScaleX, Zero.X, RulerSize, TicSize, MinorStep, false);
                    dc.DrawLine(Pens.Black, (int)0, RulerSize, Width, RulerSize);
                }

                // Paint Upper Left Corner
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    new Point(0, 0),
                    new Point(RulerSize, RulerSize),
                    Color.White,
                    Color.FromArgb(241, 241, 241)))
                {
                    dc.FillRectangle(brush, 0, 0, RulerSize, RulerSize);
                    dc.DrawRectangle(Pens.Black, -1, -1, 25, 25);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The threshold tests run in sequence and a later, smaller threshold overwrites an earlier
        /// result, so the last one passed wins. Metric: Scale 0.2 pixels per mm passes below 3, 2,
        /// 1, 0.5 and 0.25, giving 500; Scale 10 matches none and keeps the requested increment;
        /// above 30 forces 1. Imperial: Scale 3 gives 10. Once any threshold matches, labelled and
        /// small ticks get the same step.
        /// </summary>
        private float AdjustTicIncrement(float Increment, float Scale)
        {
            float result = Increment;

            if (_ScaleMode == SYTAREX.Services.UnitsSystems.Metric)
            {
                if (Scale > 30.0F)
                {
                    result = 1F;
                }

                if (Scale < 3.0F)
                {
                    result = 20F;
                }

                if (Scale < 2.0F)
                {
                    result = 50F;
                }

                if (Scale < 1.0F)
                {
                    result = 100F;
                }

                if (Scale < 0.5)
                {
                    result = 200F;
                }

                if (Scale < 0.25)
                {
                    result = 500F;
                }

                if (Scale < 0.125)
                {
                    result = 1000F;
                }

                if (Scale < 0.0625)
                {
                    result = 2000F;
                }

                if (Scale < 0.03125)
                {
                    result = 5000F;
                }

            }
            else if (_ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
            {
                if (Scale < 20.0F)
                {
                    result = 2F;
                }

                if (Scale < 10.0F)
                {
                    result = 5F;
                }

                if (Scale < 5.0F)
                {
                    result = 10F;
                }

                if (Scale < 2.0F)
                {
                    result = 20F;
                }

                if (Scale < 1.0F)
                {
                    result = 50F;
                }

                if (Scale < 0.5)
                {
                    result = 100F;
                }

            }
            return result;
        }

        /// <summary>
        /// Draws short red marks in the top and left rulers at the given pixel position; a (0, 0)
        /// point or NaN coordinates, which OnMouseLeave sets, draw nothing.
        /// </summary>
        private void PaintRulerPositionMarkers(Graphics dc, PointF Location)
        {
            if (!Location.IsEmpty)
            {
                if (!Location.IsNaN())
                {

                    dc.DrawLine(
                        Pens.Red,
                        Location.X,
                        0,
                        Location.X,
                        RULER_SIZE
                    );

                    dc.DrawLine(
                        Pens.Red,
                        0,
                        Location.Y,
                        RULER_SIZE,
                        Location.Y
                    );

                }
            }
        }

        /// <summary>
        /// Ticks run from a start at or left of pixel 0 up to the control's width, TicSpace pixels
        /// apart; LabelStart holds the world value of the current tick.
        /// </summary>
        private void PaintTicsTop(Graphics dc, float Scale, float ZeroLocation, int RulerSize, int TicSize, float TicIncrement, bool ShowLabel)
        {
            using (StringFormat labelFormat = new StringFormat())
            {
                labelFormat.LineAlignment = StringAlignment.Near;
                labelFormat.Alignment = StringAlignment.Center;

                TicIncrement = AdjustTicIncrement(TicIncrement, Scale);

                // An adjusted increment of 100 inches or 5000 mm and above, or ticks closer than 4
                // pixels, draw no ticks at all.
                if (_ScaleMode == SYTAREX.Services.UnitsSystems.Imperial && TicIncrement >= 100 || _ScaleMode == SYTAREX.Services.UnitsSystems.Metric && TicIncrement >= 5000)
                {
                    return;
                }

                float TicSpace = Scale * TicIncrement;

                if (TicSpace < 4.0F)
                {
                    return;  // doesnt have to be 4.0f now we are adjusting increment
                }

                float TicStart;
                float LabelStart = 0.0F;

                // Picks the first tick at or before pixel 0 that lies a whole number of steps from
                // the zero pixel. Example: zero at pixel 130 with 50-pixel spacing gives ceil(2.6)
                // = 3 steps back, a first tick at −20 and, with a 10 mm increment, a first label
                // of −30.
                if (ZeroLocation > 0)
                {
                    LabelStart = (int)-(Math.Ceiling(ZeroLocation / TicSpace));
                    TicStart = ZeroLocation + LabelStart * TicSpace;
                    LabelStart = LabelStart * TicIncrement;
                }
                else
                {
                    // Zero at or left of pixel 0: with zero at −130 and 50-pixel spacing,
                    // floor(−2.6) = −3 puts the first tick at −130 − 150 = −280, labelled −3
                    // steps; ticks left of the control are drawn off-screen until the loop reaches
                    // it.
                    LabelStart = (int)Math.Floor(ZeroLocation / TicSpace);
                    TicStart = ZeroLocation + (LabelStart * TicSpace);
                    LabelStart = LabelStart * TicIncrement;
                }

                Pen myPen = System.Drawing.Pens.DimGray;
                Brush myBrush = System.Drawing.Brushes.DimGray;

                float TicEnd = Width;

                for (float i = TicStart; i < TicEnd; i += TicSpace)
                {
                    dc.DrawLine(myPen, i, (float)RulerSize, (float)i, (float)(RulerSize - TicSize));

                    if (ShowLabel)
                    {
                        // Labels are written only when ticks are more than 15 pixels apart, but
                        // LabelStart still advances on every tick so values stay matched to
                        // positions.
                        if (TicSpace > 15)
                        {
                            if (_ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
                            {
                                dc.DrawString(LabelStart.ToString(), Font, myBrush, i, 1, labelFormat);
                            }
                            else
                            {
                                dc.DrawString(LabelStart.ToString(), Font, myBrush, i, 1, labelFormat);
                            }
                        }

                        LabelStart += TicIncrement;
                    }
                }

            }

        }

        /// <summary>
        /// Reuses the top-ruler layout in a rotated frame: after translating to the bottom-left
        /// corner and rotating by −90°, a point (i, y) lands at pixel (y, Height − i), so i counts
        /// pixels upward from the bottom and y = RulerSize is the ruler's inner edge.
        /// </summary>
        private void PaintTicsLeft(Graphics dc, float Scale, float ZeroLocation, int RulerSize, int TicSize, float TicIncrement, bool ShowLabel)
        {
            TicIncrement = AdjustTicIncrement(TicIncrement, Scale);

            if (_ScaleMode == SYTAREX.Services.UnitsSystems.Imperial && TicIncrement >= 100 || _ScaleMode == SYTAREX.Services.UnitsSystems.Metric && TicIncrement >= 5000)
            {
                return;
            }

            float TicSpace = Scale * TicIncrement;

            if (TicSpace < 4.0F)
            {
                return;     // doesnt have to be 4.0f now we are adjusting increment
            }


            dc.TranslateTransform(0, this.Height);
            dc.RotateTransform(-90F);
            try
            {
                // Turns the zero pixel row into a distance from the bottom, which is how the
                // rotated frame counts, so the top ruler's tick placement applies unchanged.
                ZeroLocation = Height - ZeroLocation;

                using (StringFormat StringFormat = new StringFormat())
                {
                    StringFormat.LineAlignment = StringAlignment.Near;
                    StringFormat.Alignment = StringAlignment.Center;


                    float TicStart;
                    float LabelStart = 0F;

                    if (ZeroLocation > 0F)
                    {
                        LabelStart = (int)-(Math.Ceiling(ZeroLocation / TicSpace));
                        TicStart = ZeroLocation + LabelStart * TicSpace;
                        LabelStart = LabelStart * TicIncrement;
                    }
                    else
                    {
                        LabelStart = (int)Math.Floor(ZeroLocation / TicSpace);
                        TicStart = ZeroLocation + LabelStart * TicSpace;
                        LabelStart = LabelStart * TicIncrement;
                    }

                    Pen myPen = Pens.DimGray;
                    Brush myBrush = Brushes.DimGray;

                    float TicEnd = Height;

                    for (float i = TicStart; i < TicEnd; i += TicSpace)
                    {
                        dc.DrawLine(myPen, i, (float)RulerSize, i, (float)(RulerSize - TicSize));

                        if (ShowLabel)
                        {
                            if (TicSpace > 15F)
                            {
                                if (_ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
                                {
                                    dc.DrawString(LabelStart.ToString(), Font, myBrush, i, 1, StringFormat);
                                }
                                else
                                {
                                    dc.DrawString(LabelStart.ToString(), Font, myBrush, i, 1, StringFormat);
                                }
                            }

                            LabelStart += TicIncrement;
                        }
                    }


                }

            }
            catch
            {

            }
            // Clears the rotation so later painting in OnPaint is not rotated.
            dc.ResetTransform();
        }

        internal void PaintSelectionRectangle(Graphics dc)
        {
            // Clamp the selection end to the visible screen area
            esgLine currentLine = this.TransWorldToView(this.rectSelection);
            if (currentLine.End.X < 0)
            {
                currentLine.End.X = 0;
            }

            if (currentLine.End.X > this.Width)
            {
                currentLine.End.X = this.Width;
            }

            if (currentLine.End.Y < 0)
            {
                currentLine.End.Y = 0;
            }

            if (currentLine.End.Y > this.Height)
            {
                currentLine.End.Y = this.Height;
            }

            Rectangle rectangle;
            rectangle = default(Rectangle);
            Point pt1 = (Point)currentLine.Start;
            Point pt2 = (Point)currentLine.End;

            // The two corners are ordered into a rectangle with non-negative width and height
            // whichever way the drag went.
            if (pt1.X < pt2.X)
            {
                rectangle.X = pt1.X;
                rectangle.Width = pt2.X - pt1.X;
            }
            else
            {
                rectangle.X = pt2.X;
                rectangle.Width = pt1.X - pt2.X;
            }

            if (pt1.Y < pt2.Y)
            {
                rectangle.Y = pt1.Y;
                rectangle.Height = pt2.Y - pt1.Y;
            }
            else
            {
                rectangle.Y = pt2.Y;
                rectangle.Height = pt1.Y - pt2.Y;
            }

            using (Pen pen = new Pen(Color.Black))
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(15, Color.Gray)))
                {
                    // A drag whose start is left of its end gets a blue fill and a solid outline;
                    // a right-to-left drag gets a green fill and a dashed outline. Both fills use
                    // alpha 15, so the drawing stays visible through them.
                    if (currentLine.Start.X < currentLine.End.X)
                    {
                        brush.Color = Color.FromArgb(15, Color.Blue);
                    }
                    else
                    {
                        brush.Color = Color.FromArgb(15, Color.Green);
                        pen.DashStyle = DashStyle.Dash;
                    }

                    dc.FillRectangle(brush, rectangle);
                }
                dc.DrawRectangle(pen, rectangle);
            }

        }

        internal void RenderGrid(Graphics dc)
        {
            if (_blnShowGrid)
            {
                // Grid bounds are the extents rounded to the nearest multiple of the spacing: with
                // GridY 1, a Bottom of −3.4 starts the horizontal lines at −3, so lines fall on
                // whole grid values.
                float Top = (float)(Math.Round(this.Extents.Top / GridY) * GridY);
                float Bottom = (float)(Math.Round(this.Extents.Bottom / GridY) * GridY);
                float Left = (float)(Math.Round(this.Extents.Left / GridX) * GridX);
                float Right = (float)(Math.Round(this.Extents.Right / GridX) * GridX);

                // Grid lines are drawn without antialiasing; RenderLayer switches antialiasing
                // back on for the geometry drawn after the grid.
                dc.SmoothingMode = SmoothingMode.None;
                dc.PixelOffsetMode = PixelOffsetMode.HighSpeed;
                dc.InterpolationMode = InterpolationMode.Low;

                using (Pen penGrid = new Pen(this.GridColor, 1.0F))
                {
                    // Spacings of 0.01 or less draw no lines, which keeps a zero or near-zero
                    // spacing from producing an endless or huge loop.
                    if (GridY > 0.01)
                    {
                        for (double y = Bottom; y <= Top; y += GridY)
                        {
                            dc.DrawLine(penGrid,
                                this.TransWorldToView(new esgPoint(this.Extents.Left, y)),
                                this.TransWorldToView(new esgPoint(this.Extents.Right, y))
                                );
                        }
                    }

                    if (GridX > 0.01)
                    {
                        for (double x = Left; x <= Right; x += GridX)
                        {
                            dc.DrawLine(penGrid,
                                this.TransWorldToView(new esgPoint(x, this.Extents.Top)),
                                this.TransWorldToView(new esgPoint(x, this.Extents.Bottom))
                                );
                        }
                    }
                }
            }

            // The blue axis lines through world x = 0 and y = 0 do not depend on ShowGrid.
            if (_blnShowGridAxis)
            {
                using (Pen penGrid = new Pen(Color.Blue, 1.0F))
                {
                    dc.DrawLine(penGrid,
                                this.TransWorldToView(new esgPoint(0, this.Extents.Top)),
                                this.TransWorldToView(new esgPoint(0, this.Extents.Bottom))
                                );

                    dc.DrawLine(penGrid,
                                this.TransWorldToView(new esgPoint(this.Extents.Left, 0)),
                                this.TransWorldToView(new esgPoint(this.Extents.Right, 0))
                                );
                }
            }
        }

        /// <summary>
        /// Drawn only while the active tool reports construction markers; the markers already hold
        /// pixel coordinates because ProcessSnap converted them. double.Equals treats NaN as equal
        /// to NaN, so an axis without a marker is skipped, which a == test could not detect.
        /// </summary>
        internal void PaintAlignmentHelpers(Graphics dc)
        {
            if (_ActiveTool == null || !_ActiveTool.ShowConstructionMarkers())
            {
                return;
            }
            Pen p = new Pen(Color.FromArgb(100, Color.Green));

            if (!double.Equals(_dblXAlignmentMarker, System.Double.NaN))
            {
                dc.DrawLine(p, (float)_dblXAlignmentMarker, 0, (float)_dblXAlignmentMarker, (float)this.ClientSize.Height);
            }

            if (!double.Equals(this._dblYAlignmentMarker, System.Double.NaN))
            {
                dc.DrawLine(p, 0, (float)_dblYAlignmentMarker, (float)this.ClientSize.Width, (float)_dblYAlignmentMarker);
            }
        }


        /// <summary>
        /// object.Equals is used because NaN never equals NaN under ==; a NaN location, set when
        /// the mouse leaves, draws nothing. The large style spans the client area, the other style
        /// draws arms of 30 pixels each way.
        /// </summary>
        internal void PaintCrossHair(Graphics dc, PointF Location)
        {
            if (
                object.Equals(float.NaN, Location.X) ||
                object.Equals(Location.Y, float.NaN))
            {
                return;
            }

            if (CrosshairStyle == MiraRa.CrosshairStyles.Large)
            {
                dc.DrawLine(System.Drawing.Pens.DarkBlue, new PointF(Location.X, 0), new PointF(Location.X, this.ClientSize.Height));
                dc.DrawLine(System.Drawing.Pens.DarkBlue, new PointF(0, Location.Y), new PointF(this.ClientSize.Width, Location.Y));
            }
            else
            {
                PointF pt1 = new PointF(Location.X, Location.Y - 30);
                PointF pt2 = new PointF(Location.X, Location.Y + 30);
                dc.DrawLine(System.Drawing.Pens.DarkBlue, pt1, pt2);

                pt1 = new PointF(Location.X - 30, Location.Y);
                pt2 = new PointF(Location.X + 30, Location.Y);
                dc.DrawLine(System.Drawing.Pens.DarkBlue, pt1, pt2);
            }
        }



        /// <summary>
        /// The array is copied to a list and each point converted with the single-point overload.
        /// </summary>
        public PointF[] TransWorldToView(esgPoint[] thePoints)
        {
            return TransWorldToView(thePoints.ToList());
        }


        public PointF[] TransWorldToView(IList<esgPoint> thePoints)
        {
            PointF[] screenPoints = new PointF[thePoints.Count];

            for (int i = 0; i < thePoints.Count; i++)
            {
                screenPoints[i] = TransWorldToView(thePoints[i]);
            }

            return screenPoints;
        }

        /// <summary>
        /// Converts world (document) coordinates to screen coordinates
        /// </summary>
        /// <param name="thePoint">A PointF in world coordinates</param>
        /// <returns>A screen coordinate PointF</returns>
        public PointF TransWorldToView(esgPoint thePoint)
        {
            // Linear map from _extents to pixels. Example: Width 400 and Height 300 showing Left
            // −100 with width 200 and Bottom −75 with height 150 give 2 pixels per unit both ways,
            // so world (0, 0) maps to x = 2 × 100 = 200 and, with Y up, y = 300 − 2 × 75 = 150,
            // the control's centre.
            double x = (Width / _extents.Width) * ((double)thePoint.X - _extents.Left);
            double y;

            // Without the flip, larger world Y moves down the screen.
            if (InvertYAxis)
            {
                y = (Height / _extents.Height) * ((double)thePoint.Y - _extents.Bottom);
            }
            else
            {
                y = Height - (Height / _extents.Height) * ((double)thePoint.Y - _extents.Bottom);
            }

            return new PointF((float)x, (float)y);
        }

        public float TransXWorldToView(double X)
        {
            return (float)((Width / _extents.Width) * (X - _extents.Left));
        }

        /// <summary>
        /// Uses the upward-Y formula whatever InvertYAxis says; ProcessSnap uses it to turn the Y
        /// alignment marker into a pixel row.
        /// </summary>
        public float TransYWorldToView(double Y)
        {
            return (float)(Height - (Height / _extents.Height) * (Y - _extents.Bottom));
        }

        /// <summary>
        /// Converts world (document) coordinates to screen coordinates
        /// </summary>
        /// <param name="Size">A SizeF in world coordinates</param>
        /// <returns>A screen coordinate SizeF</returns>
        public SizeF TransWorldToView(SizeF Size)
        {
            // Width and height are both converted as pure lengths at their axis scales.
            return new SizeF((float)((Width / _extents.Width) * Size.Width), (float)((Height / _extents.Height) * Size.Height));
        }

        /// <summary>
        /// Converts world (document) distance to screen distance
        /// </summary>
        /// <param name="Distance">World distance as a single</param>
        /// <returns>Screen distance as a single</returns>
        public float TransWorldToView(float Distance)
        {
            // Uses the horizontal scale only, which matches vertical distances once FixAspectRatio
            // has made the two scales equal.
            return (float)(Width / _extents.Width * Distance);
        }

        /// <summary>
        /// Converts world (document) distance to screen distance
        /// </summary>
        /// <param name="Distance">World distance as a double</param>
        /// <returns>Screen distance as a double</returns>
        public double TransWorldToView(double Distance)
        {
            return Width / _extents.Width * Distance;
        }

        /// <summary>
        /// Axis-specific scales used by the rulers, which stay correct even when the horizontal and
        /// vertical scales differ.
        /// </summary>
        public float TransWorldToViewHorizontal(float Distance)
        {
            return (float)(Width / _extents.Width) * Distance;
        }

        public float TransWorldToViewVertical(float Distance)
        {
            return (float)(Height / _extents.Height) * Distance;
        }

        /// <summary>
        /// Converts world (document) coordinates to screen coordinates
        /// </summary>
        /// <param name="theRectangle">A RectangleF in world coordinates</param>
        /// <returns>A screen coordinate RectangleF</returns>
        public RectangleF TransWorldToView(RectangleF theRectangle)
        {
            // The rectangle's Location is taken as its world top-left with Y up, so the opposite
            // corner is (X + Width, Y − Height). Example at 2 pixels per unit, Left and Bottom 0,
            // Height 100: world (0, 10, 10, 10) gives corners (0, 80) and (20, 100), a 20 × 20
            // size, and a returned Y of 80 − 20 = 60.
            PointF TopLeft = this.TransWorldToView((esgPoint)theRectangle.Location);
            PointF BottomRight = this.TransWorldToView((esgPoint)new PointF(theRectangle.X + theRectangle.Width, theRectangle.Location.Y - theRectangle.Height));
            PointF original;
            original = default(PointF);

            if (TopLeft.X < BottomRight.X)
            {
                original.X = TopLeft.X;
            }
            else
            {
                original.X = BottomRight.X;
            }

            if (TopLeft.Y < BottomRight.Y)
            {
                original.Y = TopLeft.Y;
            }
            else
            {
                original.Y = BottomRight.Y;
            }

            SizeF Size = new SizeF(Math.Abs(BottomRight.X - TopLeft.X), Math.Abs(BottomRight.Y - TopLeft.Y));

            return new RectangleF(original.X, original.Y - Size.Height, Size.Width, Size.Height);
        }

        /// <summary>
        /// Converts screen (view) coordinate rectangle to world (document) coordinates
        /// </summary>
        /// <param name="theRectangle">A RectangleF in view coordinates</param>
        /// <returns>A RectangleF in world coordinates</returns>
        public RectangleF TransViewToWorld(RectangleF theRectangle)
        {
            // Mirror of the world-to-view rectangle: the opposite corner is likewise taken at Y −
            // Height, and the result's Y is the smaller converted Y less the height.
            PointF TopLeft = (PointF)this.TransViewToWorld(theRectangle.Location);
            PointF BottomRight = (PointF)this.TransViewToWorld(new PointF(theRectangle.X + theRectangle.Width, theRectangle.Location.Y - theRectangle.Height));
            PointF original;
            original = default(PointF);

            if (TopLeft.X < BottomRight.X)
            {
                original.X = TopLeft.X;
            }
            else
            {
                original.X = BottomRight.X;
            }

            if (TopLeft.Y < BottomRight.Y)
            {
                original.Y = TopLeft.Y;
            }
            else
            {
                original.Y = BottomRight.Y;
            }

            SizeF Size = new SizeF(Math.Abs(BottomRight.X - TopLeft.X), Math.Abs(BottomRight.Y - TopLeft.Y));

            return new RectangleF(original.X, original.Y - Size.Height, Size.Width, Size.Height);
        }

        /// <summary>
        /// Converts screen (view) coordinates to world (document) coordinates
        /// </summary>
        /// <param name="X">The x view coordinate as a double</param>
        /// <param name="Y">The y view coordinate as a double</param>
        /// <returns>An esgPoint in world coordinates</returns>
        public esgPoint TransViewToWorld(double X, double Y)
        {
            // Inverse of TransWorldToView. With the same view (Width 400, Height 300, Left −100,
            // Bottom −75, 0.5 units per pixel), pixel (200, 150) gives x = −100 + 0.5 × 200 = 0
            // and y = −75 + 0.5 × (300 − 150) = 0.
            double worldX = _extents.Left + (_extents.Width / Width) * X;
            double worldY;

            if (InvertYAxis)
            {
                worldY = _extents.Bottom + (_extents.Height / Height) * Y;
            }
            else
            {
                worldY = _extents.Bottom + (_extents.Height / Height) * (Height - Y);
            }

            return new esgPoint(worldX, worldY);
        }

        /// <summary>
        /// Converts screen (view) coordinates to world (document) coordinates
        /// </summary>
        /// <param name="thePoint">A PointF in view coordinates</param>
        /// <returns>An esgPoint in world coordinates</returns>
        public esgPoint TransViewToWorld(PointF thePoint)
        {
            return this.TransViewToWorld(thePoint.X, thePoint.Y);
        }



        /// <summary>
        /// Converts screen (view) distance to world (document) distance
        /// </summary>
        /// <param name="Distance">The view distance as a double</param>
        /// <returns>A double in world coordinates</returns>
        public double TransViewToWorld(double Distance)
        {
            // Distances use the horizontal scale only: the default 25-pixel SnapTolerance becomes
            // 12.5 units at 0.5 units per pixel.
            return _extents.Width / Width * Distance;
        }

        /// <summary>
        /// Converts a view coordinate line to world coordinates
        /// </summary>
        /// <param name="theLine">A line in view coordinates</param>
        /// <returns>A line in world coordinates</returns>
        public esgLine TransViewToWorld(esgLine theLine)
        {
            return new esgLine(TransViewToWorld((PointF)theLine.Start), TransViewToWorld((PointF)theLine.End));
        }

        /// <summary>
        /// Converts a world coordinate line to view coordinates
        /// </summary>
        /// <param name="theLine">A line in world coordinates</param>
        /// <returns>A line in view coordinates</returns>
        public esgLine TransWorldToView(esgLine theLine)
        {
            return new esgLine((esgPoint)TransWorldToView(theLine.Start), (esgPoint)TransWorldToView(theLine.End));
        }


        /// <summary>
        /// Builds the TransWorldToView mapping as a matrix, scaling then translating. Without
        /// inversion the Y scale is negative and the Y offset is Height + Height × Bottom / h,
        /// which yields y' = Height − Height / h × (y − Bottom), the point formula.
        /// </summary>
        public Matrix2 GetTransWorldToView()
        {
            if (InvertYAxis)
            {
                Matrix2 PointFMatrix = new Matrix2();
                PointFMatrix.Scale(Width / _extents.Width, Height / _extents.Height, MatrixOrder.Append);
                PointFMatrix.Translate((-Width) * (_extents.Left / _extents.Width), (-Height) * (_extents.Bottom / _extents.Height), MatrixOrder.Append);
                return PointFMatrix;
            }
            else
            {
                Matrix2 PointFMatrix = new Matrix2();
                PointFMatrix.Scale(Width / _extents.Width, (-Height) / _extents.Height, MatrixOrder.Append);
                PointFMatrix.Translate((-Width) * (_extents.Left / _extents.Width), Height + Height * _extents.Bottom / _extents.Height, MatrixOrder.Append);
                return PointFMatrix;
            }
        }

        /// <summary>
        /// The inverse of the world-to-view matrix, mapping pixels back to world coordinates.
        /// </summary>
        public Matrix2 GetTransViewToWorld()
        {
            Matrix2 PointFMatrix = GetTransWorldToView();
            PointFMatrix.Invert();
            return PointFMatrix;
        }


        /// <summary>
        /// Zooms the extents of the drawing to fit the control
        /// </summary>
        public void ZoomFit(
            FitAlignment Alignment = FitAlignment.Center,
            int Buffer = 0,
            bool Padding = true,
            bool DoFixAspectRatio = true)
        {
            try
            {


                esgRegion rRegion;

                // first get extents
                rRegion = LayerExtents;

                // A drawing with zero height or width gets a fixed span from −100 to 100 on that
                // axis, so later divisions by the extents' size stay finite.
                if (rRegion.Height == 0)
                {
                    rRegion.Top = 100;
                    rRegion.Bottom = -100;
                }
                if (rRegion.Width == 0)
                {
                    rRegion.Right = 100;
                    rRegion.Left = -100;
                }

                // add addtional pad
                rRegion.Left -= Buffer;
                rRegion.Right += Buffer;
                rRegion.Top += Buffer;
                rRegion.Bottom -= Buffer;

                // Buffer is in world units. _extents is assigned before the padding step because
                // ScaleFactorH and ScaleFactorV read Extents, so the pixel pad is converted at the
                // scale of the buffered region.
                this._extents = rRegion; 

                if (Padding)
                {
                    // scale up for now
                    double l_PadX = Pad / ScaleFactorH;
                    double l_PadY = Pad / ScaleFactorV;

                    // Example: a 200-unit span on a 401-pixel-wide control gives ScaleFactorH =
                    // 400 / 200 = 2, so the default Pad of 20 pixels adds 10 units on each side.
                    rRegion.Top += l_PadY;
                    rRegion.Left -= l_PadX;
                    rRegion.Bottom -= l_PadY;
                    rRegion.Right += l_PadX;

                    _extents = rRegion;
                }

                mFitAlignment = Alignment;

                // With rulers, Top and Left are extended by RULER_SIZE pixels' worth of world
                // units so the fitted drawing starts beside the rulers instead of under them.
                if (_blnShowRulers)
                {
                    rRegion.Top += RULER_SIZE / ScaleFactorV;
                    rRegion.Left -= RULER_SIZE / ScaleFactorH;
                    this._extents = rRegion;
                }

                // The result is announced here; FixAspectRatio may then widen one axis and raise
                // ExtentsChanged again.
                SetExtents(rRegion, true);

                // If false, I want to bypass this otherwise when ZoomFitting using this
                // it will revert to a square as being exact instead of the ratio...
                if (DoFixAspectRatio)
                {
                    FixAspectRatio();
                }

                RefreshDrawing();
            }
            catch
            {

            }

            // SaveView sits outside the try block and records whatever extents resulted.
            SaveView();

        }

        /// <summary>
        /// Zooms the drawing surface by a specified factor
        /// </summary>
        /// <param name="Factor">Zoom factor as a single</param>
        public void Zoom(float Factor)
        {
            // _Zoom scales the spans while keeping Left and Top, and CenterAt is then given the
            // current extents to re-centre the result. Factor 0.5 halves both spans (zoom in), 2
            // doubles them.
            esgRegion rRegion = _Zoom(Factor);

            esgRegion extents = this.Extents;
            rRegion.CenterAt(ref extents);

            // Results smaller than one world unit on either axis are not applied, which bounds how
            // far zooming in can go; SaveView still runs.
            if (rRegion.Height >= 1 && rRegion.Width >= 1)
            {
                SetExtents(rRegion, true);
                RefreshDrawing();
            }

            SaveView();
        }



        /// <summary>
        /// Zooms the drawing surface by a specified factor
        /// </summary>
        /// <param name="Factor">Zoom factor as a single</param>
        public void Zoom(float Factor, esgPoint Center)
        {
            // Same as Zoom(Factor), except the scaled region is centred on the given world point.
            esgRegion rRegion = _Zoom(Factor);
            rRegion.CenterAt(Center);

            if (rRegion.Height >= 1 && rRegion.Width >= 1)
            {
                SetExtents(rRegion, true);
                RefreshDrawing();
            }

            SaveView();
        }


        /// <summary>
        /// Change the extents to match the supplied region
        /// </summary>
        /// <param name="objRegion">Assigns the region provided to the visible document area</param>
        public void Zoom(esgRegion objRegion, bool DoFixAxpectRatio = true, float ZoomFactor = 1.0F)
        {
            // The region is re-centred on itself, checked against the one-unit minimum, stored,
            // optionally fitted to the control's aspect, and then, when ZoomFactor is not 1,
            // scaled once more through Zoom(float), which repaints and saves the view itself.
            objRegion.CenterAt(ref objRegion);

            if (objRegion.Height >= 1 && objRegion.Width >= 1)
            {
                SetExtents(objRegion, true);

                // If false, I want to bypass this otherwise when ZoomFitting using this
                // it will revert to a square as being exact instead of the ratio...
                if (DoFixAxpectRatio)
                {
                    FixAspectRatio();
                }

                if (ZoomFactor != 1.0F)
                {
                    Zoom(ZoomFactor);
                }
                else
                {
                    RefreshDrawing();
                }
            }

            SaveView();
        }

        public void ZoomSelection()
        {
            // Zooms to the selection's region and then widens it by 10% through the ZoomFactor
            // step.
            this.Zoom(this.Layers.SelectionRegion, true, 1.10F);
        }

        /// <summary>
        /// Zooms a selected region on the drawing specified by a line.  The line represents the two
        /// opposite corner points of a rectangle.  The ends do not need to be the corner points; this function
        /// will figure it out automatically.
        /// </summary>
        /// <param name="Region">A line to zoom to as a corner of a rectangular region</param>
        public void Zoom(esgLine Region)
        {
            // The region is built from the line's two corners; unlike Zoom(esgRegion), the aspect
            // ratio is fixed without an option to skip it.
            esgRegion rRegion = new esgRegion(Region);
            rRegion.CenterAt(ref rRegion);
            if (rRegion.Height >= 1 && rRegion.Width >= 1)
            {
                SetExtents(rRegion, true);
                FixAspectRatio();
                RefreshDrawing();
            }

            SaveView();
        }

        public void ZoomCenter(double X, double Y)
        {
            // Setting Center keeps the extents' size and repaints but does not call SaveView, so a
            // later resize restores the previously saved centre.
            this.Center = new esgPoint(X, Y);
        }

        public void ZoomCenter(esgPoint point)
        {
            this.Center = point;
        }

        public void ZoomIn(float Factor = 2.0F)
        {
            // ZoomIn(2) calls Zoom(0.5), halving the spans; ZoomOut(2) calls Zoom(2), doubling
            // them.
            Zoom(1 / Factor);
        }

        public void ZoomOut(float Factor = 2.0F)
        {
            Zoom(Factor);
        }

        /// <summary>
        /// Pixels per world unit over Width − 1 pixels: a 401-pixel-wide control showing 200 units
        /// gives 2.
        /// </summary>
        public double ScaleFactorH => (Width - 1) / Extents.Width ;

        public double ScaleFactorV
        {
            get
            {
                return (Height - 1) / Extents.Height;
            }
        } 

        public double ScaleFactorAverage
        {
            get
            {
                return (ScaleFactorH + ScaleFactorV) / 2;
            }
        } // ScaleFactorAverage

        /// <summary>
        /// The smaller of the horizontal and vertical scales, the scale at which the whole extents
        /// fit. Example: a 401 × 201 control over 100 × 100 units first tries 4 pixels per unit,
        /// which would need 400 pixels of height, so 200 / 100 = 2 is returned.
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                double wx = this.Width - 1;
                double hx = this.Height - 1;

                double result = wx / this.Extents.Width;
                if (this.Extents.Height * result > hx)
                {
                    result = hx / this.Extents.Height;
                }

                return result;
            }
        }

        /// <summary>
        /// Saved view: world centre and world units per pixel on each axis, written by SaveView and
        /// read by RestoreView so a resize keeps both centre and scale.
        /// </summary>
        internal esgPoint viewCenter = esgPoint.EmptyPoint;
        internal double viewScaleH = 1;
        internal double viewScaleV = 1;

        /// <summary>
        /// With Width 401 showing 200 units, viewScaleH becomes 0.5 units per pixel.
        /// </summary>
        internal void SaveView()
        {
            this.viewCenter = this.Center;
            this.viewScaleH = _extents.Width / (this.Width - 1);
            this.viewScaleV = _extents.Height / (this.Height - 1);

            oldWidth = this.Width;
            oldHeight = this.Height;
        }

        /// <summary>
        /// Rebuilds extents at the saved units per pixel for the new size and centres them on the
        /// saved centre: growing a 401-pixel-wide control to 801 at 0.5 units per pixel shows 400
        /// units instead of stretching 200.
        /// </summary>
        internal void RestoreView()
        {
            esgRegion re = new esgRegion((Width - 1) * viewScaleH, (Height - 2) * viewScaleV);
            re.CenterAt(viewCenter);
            SetExtents(re, true);
            this.RefreshDrawing();
        }

        /// <summary>
        /// Restores the previous view extents, shifting them according to the amount that the view
        /// has moved compared.  Used to stretch the view so that when the rulers are visible 
        /// </summary>
        internal void RestoreViewStretch()
        {
            // Keeps the current extents but shifts Top and Left by how much the ruler's width in
            // world units changed between the old and new scale. Example: 24 pixels at an old 2
            // pixels per unit is 12 units; at a new 1.5 it is 16, so Top rises by 4 and Left moves
            // left by 4.
            double heightOldScaleFactor = (oldHeight - 1) / this._extents.Height;
            double widthOldScaleFactor = (oldWidth - 1) / this._extents.Width;

            double offsetHeightScaleOld = RULER_SIZE / heightOldScaleFactor;
            double offsetWidthScaleOld = RULER_SIZE / widthOldScaleFactor;

            double offsetHeightScaleNew = RULER_SIZE / this.ScaleFactorV;
            double offsetWidthScaleNew = RULER_SIZE / this.ScaleFactorH;


            esgRegion newExtents = this._extents;

            newExtents.Top += -offsetHeightScaleOld + offsetHeightScaleNew;
            newExtents.Left += offsetWidthScaleOld - offsetWidthScaleNew;
            this.SetExtents(newExtents, true);

            this.SaveView();
            this.RefreshDrawing();
        }

        /// <summary>
        /// The world point under the control's middle pixel; integer division picks the left or
        /// upper pixel for odd sizes.
        /// </summary>
        public esgPoint Center
        {
            get
            {
                return TransViewToWorld(this.Width / 2, this.Height / 2);
            }

            set
            {
                esgRegion Extents = this.Extents;
                Extents.CenterAt(value);
                SetExtents(Extents, true);
                this.RefreshDrawing();
            }
        }

        /// <summary>
        /// Clones are collected in a temporary layer, the originals unselected, and each clone then
        /// shifted by ShiftX, ShiftY world units, added to the current layer and selected. A single
        /// "Clone" change is raised for the whole batch.
        /// </summary>
        public void CloneSelectedGraphics(double ShiftX = 0, double ShiftY = 0)
        {
            esgLayer TempLayer = new esgLayer("");
            foreach (esgGraphic o in this.Layers.Selection)
            {
                TempLayer.Add(o.Clone());
            }

            this.Layers.UnselectAll();

            foreach (esgGraphic o in TempLayer)
            {
                o.Move(ShiftX, ShiftY);
                this.Layers.CurrentLayer.Add(o);
                o.Selected = true;
            }

            RaiseGeometriesChanged("Clone");
            this.RefreshDrawing();
            TempLayer.Clear();
            TempLayer = null;
        }

        /// <summary>
        /// Distance and angle constraints exclude each other: setting one removes the other, which
        /// raises that constraint's event only if it was on. A parent CADSurface's toolbar is
        /// refreshed afterwards.
        /// </summary>
        internal void SetDistanceConstraint(double Distance)
        {
            this._blnConstrainDistance = true;
            this._dblConstrainDistanceTo = Distance;

            if (this.DistanceConstraintChanged != null)
            {
                this.DistanceConstraintChanged(this, true, Distance);
            }

            this.RemoveAngleConstraint();
            if (this.Parent is CADSurface)
            {
                (this.Parent as CADSurface).UpdateToolbarState(true);
            }
        }

        internal void SetAngleConstraint(float Angle)
        {
            this._blnConstrainAngle = true;
            this._fltConstrainAngleTo = Angle;

            if (this.AngleConstraintChanged != null)
            {
                this.AngleConstraintChanged(this, true, Angle);
            }

            this.RemoveDistanceConstraint();

            if (this.Parent is CADSurface)
            {
                (this.Parent as CADSurface).UpdateToolbarState(true);
            }
        }

        internal void RemoveConstraints()
        {
            RemoveDistanceConstraint();
            RemoveAngleConstraint();
        }

        /// <summary>
        /// Raises its event only when the constraint was on, so repeated calls stay silent.
        /// </summary>
        internal void RemoveDistanceConstraint()
        {
            if(this._blnConstrainDistance)
            {
                this._blnConstrainDistance = false;

                if (this.DistanceConstraintChanged != null)
                {
                    this.DistanceConstraintChanged(this, false, 0.0);
                }
            }
        }

        internal void RemoveAngleConstraint()
        {
            if (this._blnConstrainAngle)
            {
                this._blnConstrainAngle = false;

                if (this.AngleConstraintChanged != null)
                {
                    this.AngleConstraintChanged(this, false, 0.0);
                }
            }
        }

        /// <summary>
        /// Forwarded only to a parent CADSurface; with any other parent or none, the prompt is
        /// dropped.
        /// </summary>
        internal void CLIPrompt(string Prompt, string Parameter = "")
        {
            if (this.Parent == null)
            {
                return;
            }

            if (this.Parent is CADSurface)
            {
                (this.Parent as CADSurface).CLIPrompt(Prompt, Parameter);
            }
        }

        /// <summary>
        /// Clears all layers and geometries from the drawing
        /// </summary>
        public void Clear()
        {
            // Each layer is emptied before the collection itself is cleared, and the selection is
            // reset last.
            foreach (esgLayer l in this.Layers)
            {
                l.Clear();
            }

            this.Layers.Clear();
            this.ClearSelection();
        }

        /// <summary>
        /// Clears the selection in all layers of the drawing
        /// </summary>
        public void ClearSelection()
        {
            // The system and overlay layers hold their own selections and are cleared separately.
            if (Layers != null)
            {
                this.Layers.UnselectAll();
            }
            this.Layers.SystemLayer.UnselectAll();
            this.Layers.OverlayLayer.UnselectAll();
        }

        /// <summary>
        /// Only invalidates; the repaint happens later through OnPaint, so several calls in a row
        /// lead to one paint.
        /// </summary>
        public void RefreshDrawing()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Keeps Left and Top and scales width and height by Factor; callers re-centre the result.
        /// Example: Left 0, Top 100, 200 × 100 with Factor 0.5 becomes Right 100, Bottom 50.
        /// </summary>
        private esgRegion _Zoom(float Factor)
        {
            esgRegion rRegion;
            rRegion = this.Extents;
            rRegion.Right = rRegion.Left + (rRegion.Width * Factor);
            rRegion.Bottom = rRegion.Top - rRegion.Height * Factor;
            return rRegion;
        }

        /// <summary>
        /// Widens one axis of the extents until pixels per unit match in both directions; nothing
        /// is cropped. Example for a 400 × 300 control: extents 200 × 200 would need 400 pixels of
        /// height at 2 per unit, so the scale drops to 1.5 and each side gains ((400 − 300) / 1.5)
        /// / 2 ≈ 33.3 units, giving 266.7 × 200.
        /// </summary>
        public void FixAspectRatio(bool force = false)
        {
            if (!this.AutoFixAspectRatio && !force)
            {
                return;
            }

            double nowWidth = this.Width;
            double nowHeight = this.Height;
            esgRegion rRegion = this.Extents;
            double l_InitialFactor = nowWidth / rRegion.Width;
            double l_WW, l_HH;
            if (rRegion.Height * l_InitialFactor > nowHeight)
            {
                l_InitialFactor = nowHeight / rRegion.Height;
                l_WW = ((nowWidth - (rRegion.Width * l_InitialFactor)) / l_InitialFactor) / 2;
                rRegion.Right = rRegion.Right + l_WW;
                rRegion.Left = rRegion.Left - l_WW;
            }
            else
            {
                // Height slack in world units. Bottom alignment grows Top only, keeping the bottom
                // edge. Top alignment lowers Bottom only, keeping the top edge. Any other
                // alignment splits the slack evenly.
                l_HH = ((nowHeight - (rRegion.Height * l_InitialFactor)) / l_InitialFactor) / 2;

                if (this.mFitAlignment == FitAlignment.Top)
                {
                    rRegion.Bottom = rRegion.Bottom - l_HH * 2;
                }

                else if (this.mFitAlignment == FitAlignment.Bottom)
                {
                    rRegion.Top = rRegion.Top + l_HH * 2;
                }
                else
                {
                    // Centred example: extents 200 × 100 on a 400 × 300 control fit at 2 per unit
                    // with 100 pixels spare, so l_HH is 25 units, added both below and above.
                    rRegion.Bottom = rRegion.Bottom - l_HH;
                    rRegion.Top = rRegion.Top + l_HH;
                }
            }

            SetExtents(rRegion, true);
        }

        /// <summary>
        /// Selects all geometries in the drawing, if possible
        /// </summary>
        public void SelectAll()
        {
            // Nothing is selected when the current layer is locked, even if other layers are not.
            if (Layers.CurrentLayer.Locked)
            {
                return;
            }

            this.Layers.SelectAll();
            this.RefreshDrawing();
            // CADSurface is null when the parent is not a CADSurface; the toolbar is then skipped.
            this.CADSurface?.UpdateToolbarState(false);
        }

        //Sets the rendersurface Cursor, to the given Cross, to make special cases for special drawing/editing situations
        public void SetCursor(Cursor theCursor)
        {
            this.Cursor = theCursor;
        }

        internal void ToolTipText(string TipText = "")
        {
            this.toolTips.SetToolTip(this, TipText);
        }

        /// <summary>
        /// Opens an inline TextBox over a text-bearing graphic, which must implement both
        /// IEditableText and IGeometryText. The box is created once and reused; leaving it commits
        /// the text through txtTextBoxEdit_Leave.
        /// </summary>
        internal void EditGeometryText(esgGraphic theGraphic)
        {
            if (!(theGraphic is IEditableText))
            {
                return;
            }

            if (!(theGraphic is IGeometryText))
            {
                return;
            }

            IEditableText ieTheGraphic = (IEditableText)theGraphic;
            IGeometryText igTheGraphic = (IGeometryText)theGraphic;

            if (this.txtTextBoxEdit == null)
            {
                this.txtTextBoxEdit = new TextBox();
                this.txtTextBoxEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.txtTextBoxEdit.Multiline = true;
                this.txtTextBoxEdit.Leave += this.txtTextBoxEdit_Leave;
                this.Controls.Add(this.txtTextBoxEdit);
            }

            // Font height follows the zoom: pixels per unit × 3 × the graphic's TextScale, so at 2
            // pixels per unit and TextScale 1 the editor text is 6 pixels high.
            txtTextBoxEdit.Font = new System.Drawing.Font(
                "Arial Unicode MS", 
                (float)((this.Width / this._extents.Width) * (3.0F * igTheGraphic.TextScale)),
                System.Drawing.GraphicsUnit.Pixel);

            // For esgTextBox the editor covers the box's screen rectangle, inset by 2 pixels.
            if(theGraphic is esgTextBox) // Nasty flavour!
            {
                this.editTextBox = theGraphic;
                esgTextBox theTextBoxGraphic = (esgTextBox)theGraphic;
                PointF TopLeftView = this.TransWorldToView(theTextBoxGraphic.TopLeft);
                PointF BottomRightView = this.TransWorldToView(theTextBoxGraphic.BottomRight);

                this.txtTextBoxEdit.Left = (int)TopLeftView.X + 2;
                this.txtTextBoxEdit.Top = (int)TopLeftView.Y + 2;
                this.txtTextBoxEdit.Width = (int)(BottomRightView.X - TopLeftView.X - 2.0F);
                this.txtTextBoxEdit.Height = (int)(BottomRightView.Y - TopLeftView.Y - 2.0F);
                this.txtTextBoxEdit.TextAlign = HorizontalAlignment.Left;
            }

            // For a dimension the editor is centred on the handle line's midpoint, sized from
            // handles 1 and 3, with centred text.
            if (theGraphic is esgDimension)
            {
                this.editTextBox = theGraphic;
                esgDimension theDimGraphic = (esgDimension)theGraphic;
                PointF CenterPt = this.TransWorldToView(theDimGraphic.HandleLine().Center);
                PointF StartHandle = this.TransWorldToView(this.editTextBox.GetHandle(1, this.TransformScale));
                PointF EndHandle = this.TransWorldToView(this.editTextBox.GetHandle(3, this.TransformScale));
                this.txtTextBoxEdit.Width = (int)Math.Abs(EndHandle.X - StartHandle.X - 6.0F);
                this.txtTextBoxEdit.Height = (int)Math.Abs((EndHandle.Y - StartHandle.Y - 1.0F));
                this.txtTextBoxEdit.Left = (int)CenterPt.X + 1 - (this.txtTextBoxEdit.Width / 2);
                this.txtTextBoxEdit.Top = (int)CenterPt.Y + 1;
                this.txtTextBoxEdit.TextAlign = HorizontalAlignment.Center;
            }

            // For a callout the editor takes the text bounding rectangle, made slightly taller,
            // and aligns text left when Start is left of End, otherwise right.
            if (theGraphic is esgCallOut)
            {
                this.editTextBox = theGraphic;
                esgCallOut theCallOutGraphic = (esgCallOut)theGraphic;
                Rectangle theRect = theCallOutGraphic.GetTextBoundingRectangle(this, Graphics.FromHwnd(this.Handle));
                this.txtTextBoxEdit.Width = theRect.Width;
                this.txtTextBoxEdit.Height = theRect.Height + 6;
                this.txtTextBoxEdit.Left = theRect.Left;
                this.txtTextBoxEdit.Top = theRect.Top - 2;
                this.txtTextBoxEdit.BorderStyle = BorderStyle.FixedSingle;

                if (theCallOutGraphic.Start.X < theCallOutGraphic.End.X)
                {
                    this.txtTextBoxEdit.TextAlign = HorizontalAlignment.Left;
                }
                else
                {
                    this.txtTextBoxEdit.TextAlign = HorizontalAlignment.Right;
                }
            }

            // Line breaks at the ends are trimmed before the text is shown, and the box is brought
            // in front of other child controls and focused.
            txtTextBoxEdit.Text = (ieTheGraphic.Text).TrimCRLF();
            txtTextBoxEdit.BringToFront();
            txtTextBoxEdit.Visible = true;
            txtTextBoxEdit.Focus();
        }

        /// <summary>
        /// Commits the edited text to the graphic being edited, then hides the editor, clears
        /// editTextBox, returns focus to the surface and repaints. OnMouseDown calls it directly
        /// with null args when the user clicks the surface while the box is open.
        /// </summary>
        private void txtTextBoxEdit_Leave(System.Object sender, EventArgs e)
        {
            try
            {
                txtTextBoxEdit.Text = txtTextBoxEdit.Text.TrimCRLF();

                if (editTextBox is esgTextBox)
                {
                    (editTextBox as esgTextBox).Text = txtTextBoxEdit.Text;
                }
                else if (editTextBox is esgDimension)
                {
                    esgDimension ed = (esgDimension)editTextBox;
                    ed.Text = txtTextBoxEdit.Text;
                    // When the dimension text is non-empty and does not end in CRLF, one is
                    // appended to _Text.
                    if(ed.Text.Length > 0 && !ed.Text.EndsWith("\r\n"))
                    {
                        ed._Text += "\r\n";
                    }
                }
                else if (editTextBox is esgCallOut)
                {
                    (editTextBox as esgCallOut).Text = txtTextBoxEdit.Text;
                }
                txtTextBoxEdit.Visible = false;
                editTextBox = null;
                this.Focus();
                RefreshDrawing();
            }
            catch
            {
            }

        }

        #endregion //[Methods]
        /// <summary>
        /// Starts a tool that draws lines that are reflective (Caption = "Piece") 
        /// </summary>
        internal void DrawPieceLine(string Command = "")
        {
            // Each Draw starter sets DefaultGraphicProperties.Reflective before StartTool, so the
            // flag is in place when the new tool's Init runs; the Piece variants set it true and
            // the rest false.
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawLine(), Command);
        }

        internal void DrawRulerLine(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawRulerLine(), Command);
        }

        /// <summary>
        /// Starts a tool that draws arcs that are reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        internal void DrawPieceArc(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawArc(), Command);
        }

        /// <summary>
        /// Starts a tool that draws curves that are constructed of arcs and lines that are 
        /// reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        internal void DrawPiecePolyline(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawCompositPolyline(), Command);
        }

        /// <summary>
        /// Starts a tool that draws curves that are constructed of arcs and lines that are 
        /// reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        public void DrawPieceCompositPolygon(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawCompositPolygon(), Command);
        }

        /// <summary>
        /// Starts a tool that draws curves that are constructed of arcs and lines that are 
        /// reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        public void DrawPieceCompositPolyline(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawCompositPolyline(), Command);
        }

        /// <summary>
        /// Starts a tool that draws circles that are reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        internal void DrawPieceCircle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawCircle(), Command);
        }

        /// <summary>
        /// Starts a tool that draws rectangles that are reflective (Caption = "Piece")
        /// </summary>
        internal void DrawPieceRectangle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawRectangle2(), Command);
        }

        /// <summary>
        /// Starts a tool that draws rectangles that are reflective (Caption = "Piece")
        /// </summary>
        public void DrawPieceCenterRectangle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawCenterRectangle(), Command);
        }

        /// <summary>
        /// Starts a tool that draws ellipses that are reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        internal void DrawPieceEllipse(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            StartTool(new esgToolDrawEllipse(), Command);
        }

        /// <summary>
        /// Starts a tool that draws polygons that are reflective (Caption = "Piece")
        /// </summary>
        /// <remarks></remarks>
        internal void DrawPiecePolygon(string Command = "")
        {
            DefaultGraphicProperties.Reflective = true;
            // Starts the same tool class as DrawPieceCompositPolygon; only the method's visibility
            // differs.
            StartTool(new esgToolDrawCompositPolygon(), Command);
        }

        /// <summary>
        /// Starts a tool that draws lines that are not reflective
        /// </summary>
        internal void DrawLine(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawLine(), Command);
        }

        /// <summary>
        /// Starts a tool that draws arcs that are not reflective
        /// </summary>
        /// <remarks></remarks>
        internal void DrawArc(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawArc(), Command);
        }

        /// <summary>
        /// Starts a tool that draws circles that are not reflective
        /// </summary>
        /// <remarks></remarks>
        internal void DrawCircle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCircle(), Command);
        }

        internal void DrawCardinalSpline(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCardinalSpline(), Command);
        }

        /// <summary>
        /// Starts a tool that draws cardinal spline polygons that are not reflective
        /// </summary>
        /// <remarks></remarks>
        internal void DrawCardinalPolygon(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCardinalPolygon(), Command);
        }

        internal void DrawArcBSpline(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawArcBSpline(), Command);
        }

        /// <summary>
        /// Starts a tool that draws polylines that are not reflective
        /// </summary>
        internal void DrawPolyline(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCompositPolyline(), Command);
        }

        /// <summary>
        /// Starts a tool that draws rectangles that are not reflective
        /// </summary>
        internal void DrawRectangle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawRectangle2(), Command);
        }

        /// <summary>
        /// Starts a tool that draws rectangles that are not reflective
        /// </summary>
        internal void DrawCenterRectangle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCenterRectangle(), Command);
        }

        /// <summary>
        /// Starts a tool that draws ellipses that are not reflective
        /// </summary>
        internal void DrawEllipse(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawEllipse(), Command);
        }

        /// <summary>
        /// Starts a tool that draws polygons that are not reflective
        /// </summary>
        internal void DrawPolygon(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCompositPolygon(), Command);
        }
    
        internal void DrawText(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawText(), Command);
        }

        internal void DrawFieldBox(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawFieldBox(), Command);
        }

        internal void DrawSymbol(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawSymbol(), Command);
        }

        internal void DrawImage(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawImage2(), Command);
        }


        public void DrawLegend(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawLegend(), Command);
        }

        public void DrawViewPort(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawViewPort(), Command);
        }

        public void DrawZone(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawZone(), Command);
        }

        internal void DrawDimLinear(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawDimension(), Command);
        }

        internal void DrawDimCallOut(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCallOut(), Command);
        }

        internal void DrawDimArc(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawArcDimension(), Command);
        }

        internal void DrawDimAngle(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawAngle(), Command);
        }

        #region targeting
        public void DrawTargetNotch(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawTargetNotch(), Command);
        }

        public void DrawTargetSideHole(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawTargetSideHole(), Command);
        }

        public void DrawTargetFlatHole(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawTargetFlatHole(), Command);
        }
        #endregion

        internal void DrawDimPoly(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawPolyDimension(), Command);
        }

        /// <summary>
        /// Starts a tool that draws curves that are constructed of arcs and lines that are not 
        /// reflective
        /// </summary>
        /// <remarks></remarks>
        public void DrawCompositPolyline(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCompositPolyline(), Command);
        }

        /// <summary>
        /// Starts a tool that draws curves that are constructed of arcs and lines that are not 
        /// reflective
        /// </summary>
        /// <remarks></remarks>
        public void DrawCompositPolygon(string Command = "")
        {
            DefaultGraphicProperties.Reflective = false;
            StartTool(new esgToolDrawCompositPolygon(), Command);
        }

        internal RenderSurface BackgroundRender()
        {
            // Uses the control's current width.
            return BackgroundRender(this.Width);
        }

        /// <summary>
        /// Builds an off-screen surface for exports and printing; clearing the selection first,
        /// which also clears it on screen, keeps handles out of the output. Its height follows the
        /// drawing's aspect: width 800 over layer extents 400 × 200 gives 400. It receives this
        /// surface's Layers, extents, pad, viewport flag and override styles, with rulers off.
        /// </summary>
        internal RenderSurface BackgroundRender(int Width)
        {
            this.ClearSelection();

            esgRegion rRegion = this.LayerExtents;

            RenderSurface RS = new RenderSurface();

            RS.Size = this.Size;
            RS.Width = Width;
            RS.ShowRulers = false;
            RS.Height = (int)((RS.Width / rRegion.Width) * rRegion.Height);
            RS.Refresh();
            RS.Layers = this.Layers;

            RS.SetExtents(this.Extents, true);
            RS.Pad = this.Pad;
            RS.ShowViewports = this._blnShowViewports;

            RS.RefreshDrawing();
            RS.DoRenderOverride = this.DoRenderOverride;
            RS.OverrideStyles = this.OverrideStyles;

            return RS;
        }

        /// <summary>
        /// Fixed-size variant: no selection clearing and no extents copy; the view is fitted with
        /// ZoomFit's defaults.
        /// </summary>
        RenderSurface BackgroundRender(int Width, int Height)
        {
            RenderSurface RS = new RenderSurface();

            RS.Size = this.Size;
            RS.Width = Width;
            RS.Height = Height;

            RS.Layers = this.Layers;
            RS.ZoomFit();

            return RS;
        } //BackgroundRender

        /// <summary>
        /// Renders this surface itself, with its current view and no border, rather than a
        /// background copy.
        /// </summary>
        public void CopyBitmapToClipboard()
        {
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics dc = Graphics.FromImage(bitmap);
            this.Render(dc, false, true);
            Clipboard.SetImage(bitmap);
        }

        /// <summary>
        /// Copies bitmap of the current control refreshed at the supplied bitmap width and height as atingle
        /// </summary>
        public Bitmap CopyBitmap(int Width = -1, int Height = -1,
            bool Fit = false,
            bool Border = false,
            IEnumerable<esgGraphic> overlayGraphics = null
            )
        {

            // Negative sizes mean the control's current size, so the default −1 gives a same-size
            // copy.
            if (Width < 0)
            {
                Width = this.Width;
            }

            if (Height < 0)
            {
                Height = this.Height;
            }

            RenderSurface RS = BackgroundRender(Width, Height);

            Bitmap bitmap = new Bitmap(Width, Height);
            using (Graphics dc = Graphics.FromImage(bitmap))
            {
                // BackgroundRender(int, int) already fitted the copy; Fit runs ZoomFit again with
                // explicit arguments.
                if (Fit)
                {
                    RS.ZoomFit(FitAlignment.Center,0, true, true);  
                }

                // Overlay graphics are drawn after all layers, and the temporary surface is
                // disposed once rendered.
                RS.Render(dc, Border, true, overlayGraphics);
                RS.Dispose();
            }
            return bitmap;
        }

        public esgImage CopyImage(int Width = -1, int Height = -1, bool Fit = false, bool Border = false)
        {
            Bitmap copied = CopyBitmap(Width, Height, Fit, Border);
            // The image geometry takes the size of the bitmap that was actually produced.
            esgImage theImage = new esgImage(0,0,(double)copied.Width, (double)copied.Height);
            theImage.Image = new SYTAREX.UI.Misc.CompressedImage();
            

            // The image geometry stores the bitmap as base64-encoded PNG bytes in its
            // CompressedImage.
            using (MemoryStream msOutput = new MemoryStream())
            {
                copied.Save(msOutput, System.Drawing.Imaging.ImageFormat.Png);

                theImage.Image.Base64 = Convert.ToBase64String(msOutput.ToArray());
            }

            return theImage;
        }

        /// <summary>
        /// Copies the drawing to the clipboard as SVG text
        /// </summary>
        public void CopySVGToClipboard()
        {
            // Layers.SVG output is wrapped in a bare svg root with no width, height or viewBox
            // attributes.
            string strRV = string.Format(
                "<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.1\">\r\n{0}\r\n</svg>",
                this.Layers.SVG(this)
                );

            Clipboard.SetText(strRV);
        }

        public void CopyMetafileToClipboard(System.Drawing.Imaging.EmfType MetafileType)
        {
            try
            {
                // The metafile is written as ExportTemp.emf in the application's base directory at
                // the control's size, and the clipboard receives that file as a file-drop entry; a
                // failure at any step shows an error box.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\ExportTemp.emf";
                ExportToFile(fileName, this.Width, this.Height);
                Clipboard.SetFileDropList(new System.Collections.Specialized.StringCollection { fileName });
            }
            catch
            {
                MessageBox.Show("Unable to copy metafile.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ExportToFile(string FileName, int Width, int Height = 0, 
            bool zoomToFit = true)
        {
            // A .dxf name, compared without regard to case, goes to ExportDXF; anything else is
            // rendered through a background surface in the format chosen by GetImageFormat.
            if (string.Compare(FileSpec.ExtractExtn(FileName), "DXF", true) == 0)
            {
                ExportDXF(FileName);
                return;
            }

            System.Drawing.Imaging.ImageFormat _ImageFormat = GetImageFormat(FileName);

            RenderSurface RS = this.BackgroundRender(Width);
            esgRegion r = RS.Extents;
            // A copy of the background surface's extents, used when zoomToFit is false to keep the
            // current view.
            esgRegion NewExtents = r.Clone();
            // This process reduces the size of the image,
            // as tif and png don't support arbitrary large sizes.

            if (Height > 0)
            {
                RS.Width = Width;
                RS.Height = Height;
            }
            else
            {
                // With Height 0 or negative the height follows the drawing: Width 1000 over layer
                // extents 400 × 300 gives 750; a negative Height acts as a maximum, so −500 caps
                // that at 500, while 0 leaves it uncapped.
                RS.Width = Width;
                esgRegion layerExtents = RS.LayerExtents;
                RS.Height = (int)(RS.Width * (layerExtents.Height / layerExtents.Width));
                // A negative computed height falls back to a 10 × 10 image.
                if (RS.Height < 0)
                {
                    RS.Width = RS.Height = 10;
                }

                if (Height < 0)
                {
                    Height = -Height;
                    if (RS.Height > Height)
                    {
                        RS.Height = Height;
                    }
                }
            }

            if (zoomToFit)
            {
                RS.ZoomFit();
            } else
            {
                RS.Zoom(NewExtents);
            }

            try
            {
                // EMF and WMF names are written as a metafile tied to this control's device
                // context; other formats are rendered to a bitmap of the background surface's size
                // and saved, with sizes below one pixel replaced by 10 × 10.
                if (_ImageFormat == System.Drawing.Imaging.ImageFormat.Emf || _ImageFormat == System.Drawing.Imaging.ImageFormat.Wmf)
                {

                    System.Drawing.Graphics gfx = CreateGraphics();
                    System.Drawing.Imaging.Metafile mf = new System.Drawing.Imaging.Metafile(FileName, gfx.GetHdc());
                    System.Drawing.Graphics dc = System.Drawing.Graphics.FromImage(mf);
                    RS.Render(dc, false, false);
                    dc.Dispose();
                    mf.Dispose();
                    gfx.ReleaseHdc();
                    gfx.Dispose();
                }
                else
                {
                    if (RS.Width < 1 || RS.Height < 1) RS.Width = RS.Height = 10;
                    using (Bitmap BM = new Bitmap(RS.Width, RS.Height))
                    {
                        using (System.Drawing.Graphics objGraphics = Graphics.FromImage(BM))
                        {
                            RS.Render(objGraphics,false,true); 
                        }
                        BM.Save(FileName, _ImageFormat);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and not passed on to the caller.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Exports two PNGs, one at the requested size and one at four times it, both displayed at
        /// the requested size and tagged noprint and noscreen. Path.GetTempFileName creates an
        /// empty file at the returned name; each PNG goes to that name with .png appended.
        /// </summary>
        public string GenerateImageHTML(int Width, int Height, bool ZoomFit = true, bool IncludeHighRes = true)
        {
            String FullPath = Path.GetTempFileName() + ".png";
            String FullPathHighRes = Path.GetTempFileName() + ".png";
            string HTML = String.Empty;

            ExportToFile(FullPath, Width, Height, ZoomFit);

            ExportToFile(FullPathHighRes, Width * 4, Height * 4, ZoomFit);
            HTML = "<IMG class='noprint' src='" + FullPath + "' width='" + Width + "' height='" + Height + "' />";
            if (IncludeHighRes)
            {
                HTML += "<IMG class='noscreen' src='" + FullPathHighRes + "' width='" + Width + "' height='" + Height + "' />";
            }
            return HTML;
        }

        /// <summary>
        /// Matches the text after the last dot, case-insensitively; no dot, a dot only at index 0,
        /// or an unknown extension falls back to BMP. Both .jpg and .jpeg map to JPEG, while .tiff
        /// matches no case and so gives BMP.
        /// </summary>
        internal static System.Drawing.Imaging.ImageFormat GetImageFormat(string FileName)
        {
            if (FileName.LastIndexOf(".") > 0)
            {
                switch (FileName.Substring(FileName.LastIndexOf(".")).ToLower())
                {
                    case ".bmp":
                        return System.Drawing.Imaging.ImageFormat.Bmp;
                    case ".emf":
                        return System.Drawing.Imaging.ImageFormat.Emf;
                    case ".exif":
                        return System.Drawing.Imaging.ImageFormat.Exif;
                    case ".gif":
                        return System.Drawing.Imaging.ImageFormat.Gif;
                    case ".ico":
                        return System.Drawing.Imaging.ImageFormat.Icon;
                    case ".jpeg":
                        return System.Drawing.Imaging.ImageFormat.Jpeg;
                    case ".jpg":
                        return System.Drawing.Imaging.ImageFormat.Jpeg;
                    case ".png":
                        return System.Drawing.Imaging.ImageFormat.Png;
                    case ".tif":
                        return System.Drawing.Imaging.ImageFormat.Tiff;
                    case ".wmf":
                        return System.Drawing.Imaging.ImageFormat.Wmf;
                }
            }
            return System.Drawing.Imaging.ImageFormat.Bmp;
        }

        /// <summary>
        /// DXF settings are static and shared: this overload sets SimpleExport to false but leaves
        /// SwapXY at whatever the last call set.
        /// </summary>
        public void ExportDXF(string FileName)
        {
            List<esgLayer> ll = new List<esgLayer>();
            ll.AddRange(this.Layers);
            DXF.SimpleExport = false;
            DXF.ExportDXF(FileName, ll);

            ll.Clear();
            ll = null;
        }

        /// <summary>
        /// Both static settings are assigned before exporting and persist for later calls.
        /// </summary>
        public void ExportDXF(string FileName, List<esgLayer> Layers, bool SwapXY, bool SimpleGeometry)
        {
            DXF.SwapXY = SwapXY;
            DXF.SimpleExport = SimpleGeometry;
            DXF.ExportDXF(FileName, Layers);
        }

        /// <summary>
        /// This method saves the specified image to the specified file path with 
        /// the specified jpeg compression level. 
        /// </summary>
        /// <param name="path">The path to save the image to.</param>
        /// <param name="img">The image to save.</param>
        /// <param name="quality">An integer from 0 to 100, with 100 being the 
        /// highest quality.</param>
        internal static void SaveJpeg(string path, Image img, int quality)
        {
            // Quality outside 0–100 throws before any encoding; the value is passed as the single
            // encoder parameter to the JPEG encoder found by MIME type.
            if (quality < 0 || quality > 100)
            {
                throw new System.ArgumentOutOfRangeException("quality must be between 0 and 100.");
            }

            // Encoder parameter for image quality. 
            System.Drawing.Imaging.EncoderParameter qualityParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

            // jpeg image codec. 
            System.Drawing.Imaging.ImageCodecInfo jpegCodec = GetEncoderInfo("image/jpeg");
            System.Drawing.Imaging.EncoderParameters encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
            encoderParams.Param[0] = qualityParam;
            img.Save(path, jpegCodec, encoderParams);
        }

        /// <summary>
        /// Returns the image codec with the given mime type. 
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            // Get image codecs for all image formats. 
            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

            // Find the correct image codec 
            for (int i = 0; i < codecs.Length; i++)
                if (codecs[i].MimeType == mimeType)
                {
                    return codecs[i];
                }

            // Reached when no installed encoder has exactly that MIME string.
            return null;
        }


        /// <summary>
        /// Format a measurementas a readable measurement
        /// </summary>
        public string FormatDistance(double Value)
        {
            // Value is in millimetres: imperial divides by 25.4 and shows two decimals with an
            // inch mark, so 50.8 becomes 2.00"; metric shows one decimal and mm, so 12.34 becomes
            // 12.3mm.
            if (this._ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
            {
                return string.Format("{0:0.00}\"", Value / 25.4F);
            }
            else
            {
                return string.Format("{0:0.0}mm", Value);
            }
        }

        public string FormatAngle(double Value)
        {
            return string.Format("{0:0.0}°", Value);
        }

        /// <summary>
        /// Returns a value in world coordinates (MM) scaled to the current scale mode
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        internal double ScaleDistanceValue(double Value)
        {
            // User to world: in imperial mode 2 inches become 50.8 mm; metric values pass through
            // unchanged. ScaleDistanceWorldToUser below is the inverse.
            if (this._ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
            {
                return Value * 25.4F;
            }

            return Value;
        }

        internal double ScaleDistanceWorldToUser(double Value)
        {
            if (this._ScaleMode == SYTAREX.Services.UnitsSystems.Imperial)
            {
                return Value / 25.4F;
            }

            return Value;
        }

        public void Render(Graphics dc)
        {
            // Uses the DrawBorder setting and clears to white first.
            this.Render(dc, mblnBorder, true);
        }

        /// <summary>
        /// Draw order, bottom to top: images if shown, the system layer, grid and axes, either all
        /// vectors or only reflective graphics depending on ShowAnnotations, the overlay layer,
        /// viewports if shown, the selection group's bounding box and square handles, then any
        /// overlay graphics and the border.
        /// </summary>
        public void Render(Graphics dc, bool Border, bool Clear, IEnumerable<esgGraphic> overlayGraphics=null)
        {
            try
            {
                if (Clear)
                {
                    dc.Clear(Color.White);
                }

                if (Layers != null)
                {
                    // Round per-graphic handles are drawn only when Layers reports a single
                    // selected item.
                    bool SelectionHandles = Layers.SingleItemSelected;

                    if (BlnShowImages)
                    {
                        RenderLayer(dc, Layers.Images, SelectionHandles);
                    }

                    RenderLayer(dc, Layers.SystemLayer, SelectionHandles);

                    RenderGrid(dc);

                    if (_blnShowAnnotations)
                    {
                        RenderLayer(dc, Layers.Vectors, SelectionHandles);
                    } else
                    {
                        RenderLayer(dc, Layers.Reflective, SelectionHandles);
                    }

                    RenderLayer(dc, Layers.OverlayLayer, SelectionHandles);


                    if (_blnShowViewports)
                    {
                        RenderLayer(dc, Layers.ViewportLayer, SelectionHandles);
                    }


                    esgGroup SelectionGroup = this.Layers.SelectionGroup;

                    if (SelectionGroup != null)
                    {
                        SelectionGroup.DrawMBR(this, dc);
                        DrawHandles(dc, SelectionGroup, false);
                    }
                }

                if (overlayGraphics != null)
                {
                    foreach(esgGraphic o in overlayGraphics)
                    {
                        o.Draw(this, dc);
                    }
                }

                if (Border)
                {
                    dc.SmoothingMode = SmoothingMode.None;
                    // The frame is drawn with antialiasing off so the 1-pixel gray line falls on
                    // the edge pixels.
                    dc.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
                }
            }
            catch (Exception)
            {
            }
        }

        private void RenderLayer(Graphics dc, IEnumerable Layer, bool DrawSelectionHandles)
        {
            if (Layer == null)
            {
                return;
            }

            // Nothing is drawn while _extents is empty, since every coordinate conversion depends
            // on it.
            if (_extents.IsEmpty)
            {
                return;
            }

            dc.SmoothingMode = SmoothingMode.AntiAlias;
            dc.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            foreach (esgGraphic r in Layer)
            {
                try
                {
                    r.Draw(this, dc);

                    if(this._blnShowDynamicDimensions)
                    {
                        List<DynamicDimension> dynDims = r.GetDynamicDimensions();
                        if(dynDims != null)
                        {
                            foreach(DynamicDimension dim in dynDims)
                            {
                                dim.Draw(this,dc);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Dont abort, just skip - These errors WILL happen.
                }

                // Handles are drawn for a selected graphic even when its Draw call threw.
                if (r.Selected & DrawSelectionHandles)
                {
                    DrawHandles(dc, r, true);
                }
            }
        }

        /// <summary>
        /// Handles are numbered from 1 to HandleCount; each is placed by GetHandle at the current
        /// TransformScale and drawn as a 6-pixel circle or square centred on its pixel position.
        /// </summary>
        internal void DrawHandles(Graphics dc, esgGraphic Graphic, bool StyleRound)
        {
            for (int i = 1; i <= Graphic.HandleCount; i++)
            {
                esgPoint esgHandle = (esgPoint)TransWorldToView(Graphic.GetHandle(i,TransformScale));
                Rectangle handleRect = new Rectangle((int)(esgHandle.X - HANDLE_PAD), (int)(esgHandle.Y - HANDLE_PAD),
                    HANDLE_WIDTH, HANDLE_WIDTH);

                if (StyleRound)
                {
                    dc.FillEllipse(brushHandle, handleRect);
                    dc.DrawEllipse(penHandle, handleRect);
                }
                else
                {
                    dc.FillRectangle(brushHandle, handleRect);
                    dc.DrawRectangle(penHandle, handleRect);
                }
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            // Three behaviours: IgnoreResize keeps the extents so the drawing stretches,
            // StretchOnResize keeps them but shifts them for the rulers, and otherwise the saved
            // scale and centre are restored and the aspect fixed.
            if (IgnoreResize)
            {
                return;
            }

            if (this.StretchOnResize)
            {
                RestoreViewStretch();
            } else
            {
                RestoreView();
                FixAspectRatio();
            }
        }

        internal void RaisePrompt()
        {
            if (Prompt != null)
            {
                Prompt("");
            }
        }

        internal void RaiseUndo()
        {
            // Undo and redo exist only through a parent CADSurface; without one these do nothing.
            if (this.CADSurface != null)
            {
                this.CADSurface.RaiseUndo();
            }
        }

        internal void RaiseRedo()
        {
            if (this.CADSurface != null)
            {
                this.CADSurface.RaiseRedo();
            }
        }

        internal void RaisePrompt(string Message)
        {
            if (Prompt != null)
            {
                Prompt(Message);
            }
        }

        /// <summary>
        /// Dynamic geometries are updated first so listeners see their new state. The newer event
        /// gets a non-null sequence, empty when no graphics were given, the legacy event follows
        /// without the list, and a repaint is requested last.
        /// </summary>
        public void RaiseGeometriesChanged(string Caption, bool GeometryChanged= true, IEnumerable<esgGraphic> graphics = null)
        {
            this.UpdateDynamicGeometries();

            if (GeometriesChanged2 != null)
            {
                GeometriesChanged2(this, Caption, GeometryChanged, graphics==null ? Enumerable.Empty<esgGraphic>() : graphics);
            }

            // Legacy support
            if (this.GeometriesChanged != null)
            {
                this.GeometriesChanged(this, Caption, GeometryChanged);
            }

            this.RefreshDrawing();
        }

        internal void RaiseUUIDLinkedGraphicClicked(esgGraphic Graphic)
        {
            if (Graphic == null)
            {
                return;
            }

            if (UUIDLinkedGraphicClicked != null)
            {
                UUIDLinkedGraphicClicked(this, Graphic);
            }
        }

        internal void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this);
            }
        }

        /// <summary>
        /// Pans so WorldPoint appears at ScreenPoint: it finds the world point now under that pixel
        /// and moves the extents by the difference. Example: if pixel (100, 50) shows (12, 8) but
        /// should show (10, 8), the extents move by (−2, 0).
        /// </summary>
        private void TranslateWorldToScreen(esgPoint WorldPoint, Point ScreenPoint)
        {
            esgPoint v = TransViewToWorld(ScreenPoint);
            esgRegion Extents = this.Extents;
            Extents.Move(WorldPoint.X - v.X, WorldPoint.Y - v.Y);
            SetExtents(Extents, true);
        }

        /// <summary>
        /// Zooms by 0.85 per notch toward the cursor: the world point under the mouse is taken
        /// first, the span is scaled from Left and Top, and TranslateWorldToScreen shifts the view
        /// so that point is back under the cursor.
        /// </summary>
        internal void MouseWheelEvent(System.Object sender, MouseEventArgs e)
        {
            if (!this._blnMouseWheelZoom)
            {
                return;
            }

            esgRegion rRegion = Extents;
            var pws = TransViewToWorld(e.Location);
           
            if (e.Delta > 0)
            {
                // Zooming in stops once either span is one world unit or less; the event is then
                // left unhandled.
                if (rRegion.Height <= 1 || rRegion.Width <= 1)
                    return;

                rRegion = _Zoom(0.85f);
                SetExtents(rRegion, true);

                // Center view at the center of a user defined region.
                TranslateWorldToScreen(pws, e.Location);
                SaveView();
                RefreshDrawing();
                ((HandledMouseEventArgs)e).Handled = true;
            }

            if (e.Delta < 0)
            {
                // Zooming out uses 1 / 0.85, so an in-and-out pair of notches returns to the same
                // span.
                rRegion = _Zoom(1 / 0.85f);
                SetExtents(rRegion, false);

                // Center view at the center of a user defined region.
                TranslateWorldToScreen(pws, e.Location);
                SaveView();
                RefreshDrawing();
                ((HandledMouseEventArgs)e).Handled = true;
            }

        }

        private void RenderSurface_Click(object sender, System.EventArgs e)
        {
            Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            Render(e.Graphics);

            // The alignment marker is a 6-pixel dot with a 12-pixel cross, drawn right after the
            // layers so the rulers, crosshair, selection rectangle and axis labels that follow sit
            // above it.
            if (this.ptMarkerAlignment.IsValid 
                && this._blnShowAlignmentMarker)
            {
                var pt = (esgPoint)TransWorldToView(this.ptMarkerAlignment);
                e.Graphics.FillEllipse(new SolidBrush(Color.DarkBlue), (float)pt.X - 3, (float)pt.Y - 3f, 6, 6f);
                e.Graphics.DrawEllipse(System.Drawing.Pens.DarkBlue, (float)pt.X - 3, (float)pt.Y - 3f, 6, 6f);
                e.Graphics.DrawLine(System.Drawing.Pens.DarkBlue, (float)pt.X, (float)pt.Y - 6f, (float)pt.X, (float)pt.Y + 6f);
                e.Graphics.DrawLine(System.Drawing.Pens.DarkBlue, (float)pt.X - 6f, (float)pt.Y, (float)pt.X + 6f, (float)pt.Y);
            }

            if (_blnShowRulers)
            {
                this.PaintRulers(e.Graphics, this._ptLastMouseLocation);
                if (this._blnShowRulerMarkers)
                {
                    this.PaintRulerPositionMarkers(e.Graphics, this._ptLastMouseLocation);
                }
            }

            if (_blnShowCrossHair)
            {
                PaintCrossHair(e.Graphics, this._ptLastMouseLocation);
            }

            if (_snapAlignment)
            {
                PaintAlignmentHelpers(e.Graphics);
            }

            if (this.rectSelection != null)
            {
                PaintSelectionRectangle(e.Graphics);
            }

            if (_blnShowAxisLabels)
            {
                PaintAxitLabels(e.Graphics);
            }

            OnAfterPaint?.Invoke(this, e);
        }

        /// <summary>
        /// Fixed pixel positions near the bottom-left corner: two 40-pixel arrows from (36, Height
        /// − 10), one up and one right, with the layers' Y and X axis labels beside their tips.
        /// </summary>
        private void PaintAxitLabels(Graphics g)
        {
            Pen p = new Pen(System.Drawing.Color.DarkSlateGray);
            p.Width = 2;
            p.CustomEndCap = new AdjustableArrowCap(4F, 5F);
            g.DrawLine(p, (int)36, this.Height - 10, 36, this.Height - 50);
            g.DrawLine(p, (int)36, this.Height - 10, 76, this.Height - 10);
            using (Font f = new Font("Tahoma", 9))
            {
                g.DrawString(this._Layers.AxisYLabel, f, Brushes.Black, (float)31, (float)this.Height - 64);
                g.DrawString(this._Layers.AxisXLabel, f, Brushes.Black, (float)76, (float)this.Height - 18);
            }
        }

        /// <summary>
        /// The tool is notified first; then, if anyone listens, only the first selected graphic
        /// with a non-empty UUID is reported.
        /// </summary>
        protected override void OnDoubleClick(System.EventArgs e)
        {
            this._ActiveTool.OnDoubleClick(e);

            if (GeometryDoubleClick != null)
            {
                foreach (esgGraphic o in this.Layers.Selection)
                {
                    if (o.UUID.Length > 0)
                    {
                        GeometryDoubleClick(o);
                        return;
                    }
                }
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // The middle button only records the pan anchor and is not passed to the tool; other
            // buttons first commit an open inline text edit, then go through ProcessSnap to the
            // active tool.
            if (e.Button == MouseButtons.Middle)
            {
                this.Cursor = this._ActiveTool.ToolCursor();
                this.ptMouseDown = new PointF(e.X, e.Y);
            }
            else
            {
                if (this.txtTextBoxEdit != null && this.txtTextBoxEdit.Visible)
                {
                    this.txtTextBoxEdit_Leave(this, null);
                }

                ToolEventArgs thisEvent = this.ProcessSnap(e);
                this._LastToolEventArgs = thisEvent;
                this._ActiveTool.OnMouseDown(this._LastToolEventArgs );
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Every button, middle included, is snapped and passed to the tool on release; a
            // middle release also saves the panned view so a later resize restores it.
            ToolEventArgs thisEvent = this.ProcessSnap(e);

            this._LastToolEventArgs = thisEvent;
            this._ActiveTool.OnMouseUp(this._LastToolEventArgs);

            if (this.CADSurface != null)
            {
                this.CADSurface.RenderSurfaceMouseUp();
            }

            if (e.Button == MouseButtons.Middle)
            {
                this.SaveView();
            }
           
            UpdateMouseCursor();
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            var locPt = new Point(e.X, e.Y);

            // Repeated events at the same pixel are ignored, so snapping and repainting run once
            // per actual move.
            if (locPt == ptLastMove)
            {
                return;
            }

            ptLastMove = locPt;

            this._LastToolEventArgs = this.ProcessSnap(e);

            var lastEventArgs = this._LastToolEventArgs;
            lastEventArgs.ModifierKeys = Control.ModifierKeys;

            // The stored pixel location is the snapped point, so the crosshair and ruler markers
            // show where a click would land rather than the raw cursor.
            if (_blnShowCrossHair || (_blnShowRulers && _blnShowRulerMarkers))
            {
                _ptLastMouseLocation = this.TransWorldToView(lastEventArgs.Snap);
            }

            // Middle-drag pans: the pixel step since the last event is turned into world units and
            // applied to the extents. X is negated so content follows the cursor; Y is not,
            // because screen Y grows downward while world Y grows upward. At 0.5 units per pixel a
            // 10-pixel drag right gives an X offset of −5 units.
            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                var click = new PointF(e.X - ptMouseDown.X, e.Y - ptMouseDown.Y);
                ptMouseDown = new PointF(e.X, e.Y);
                esgRegion rRegion = Extents;
                click.X = click.X * (-1 * (float)rRegion.Width / Width);
                click.Y = click.Y * ((float)rRegion.Height / Height);
                rRegion.Offset(click.X, click.Y);
                SetExtents(rRegion, true);
            }
            else
            {
                _ActiveTool.OnMouseMove(lastEventArgs);
            }

            // The text is in user units: a world X of 50.8 shows as 2.00 in imperial mode.
            if (PositionChanged != null)
            {
                esgPoint Pos = lastEventArgs.Snap;
                PositionChanged(string.Format("{0:#0.00} , {1:#0.00}", this.ScaleDistanceWorldToUser(Pos.X), this.ScaleDistanceWorldToUser(Pos.Y)));
            }

            this.PositionChanged2?.Invoke(this, lastEventArgs.Snap);

            RefreshDrawing();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // NaN marks the mouse as outside; the crosshair and ruler markers then draw nothing.
            this._ptLastMouseLocation = new PointF(float.NaN, float.NaN);

            if (this._blnShowCrossHair)
            {
                this.Invalidate();
            }
        }


        /// <summary>
        /// Arrow keys are claimed as input keys so they reach OnKeyDown for nudging instead of
        /// moving focus between controls.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Down || keyData == Keys.Up || keyData == Keys.Left || keyData == Keys.Right)
            {
                return true;
            }
            else
            {
                return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            DoKeyPress(e);
        }

        internal void DoKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Any key press clears the alignment markers before the tool sees it.
            this.ClearConstructionMarkers();

            this._ActiveTool.OnKeyPress(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            DoKeyUp(e);
        }

        /// <summary>
        /// Native focus query returning the window that has keyboard focus for this thread, which
        /// can be the inline text editor.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetFocus();

        /// <summary>
        /// Key releases are withheld from the tool while a TextBox has focus, so typing in the
        /// inline editor does not reach the tool.
        /// </summary>
        public void DoKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            this.ClearConstructionMarkers();

            if (Control.FromHandle(GetFocus()) is TextBox)
            {
                return;
            }

            this._ActiveTool.OnKeyUp(e);
        }

        /// <summary>
        /// Ctrl+A, X, C and V are handled here and stop; unmodified L, R, W, C, P, A and E start
        /// the matching Piece drawing tool, but only while the arrow tool is active. Everything
        /// else, other Ctrl keys included, goes to DoKeyDown.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.A: // SelectAll
                        this.SelectAll();
                        e.Handled = true;
                        return;
                    case Keys.X: // Cut
                        this.DoClipboardCut();
                        e.Handled = true;
                        return;
                    case Keys.C: // Copy
                        this.DoClipboardCopy();
                        e.Handled = true;
                        return;
                    case Keys.V: // Paste
                        this.DoClipboardPaste();
                        e.Handled = true;
                        return;
                }
            }
            else
            {
                if (_ActiveTool is esgToolArrow)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.L:
                            this.DrawPieceLine();
                            e.Handled = true;
                            return;
                        case Keys.R:
                            this.DrawPieceRectangle();
                            e.Handled = true;
                            return;
                        case Keys.W:
                            this.DrawPieceCompositPolyline();
                            e.Handled = true;
                            return;
                        case Keys.C:
                            this.DrawPieceCircle();
                            e.Handled = true;
                            return;
                        case Keys.P:
                            this.DrawPieceCompositPolygon();
                            e.Handled = true;
                            return;
                        case Keys.A:
                            this.DrawPieceArc();
                            e.Handled = true;
                            return;
                        case Keys.E:
                            this.DrawPieceEllipse();
                            e.Handled = true;
                            return;
                    }
                }
            }

            DoKeyDown(e, this);
        }

        internal void DoKeyDown(System.Windows.Forms.KeyEventArgs e, RenderSurface Surface)
        {
            ClearConstructionMarkers();

            if (e.Control)
            {
                // Ctrl+Alt keys only toggle snap modes and are not forwarded to the tool, even
                // when unrecognised.
                if (e.Alt)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.N:
                            this._snapNearest = !this._snapNearest;
                            (this.Parent as CADSurface)?.UpdateToolbarState(false);
                            e.Handled = true;
                            break;
                        case Keys.M:
                            this._snapMidPoint = !this._snapMidPoint;
                            (this.Parent as CADSurface)?.UpdateToolbarState(false);
                            e.Handled = true;
                            break;
                        case Keys.A:
                            this._snapAlignment = !this._snapAlignment;
                            (this.Parent as CADSurface)?.UpdateToolbarState(false);
                            e.Handled = true;
                            break;
                        case Keys.P:
                            this._snapPoint = !this._snapPoint;
                            (this.Parent as CADSurface )?.UpdateToolbarState(false);
                            e.Handled = true;
                            break;
                        case Keys.G:
                            this._snapGrid = !this._snapGrid;
                            (this.Parent as CADSurface)?.UpdateToolbarState(false);
                            e.Handled = true;
                            break;
                        case Keys.O:
                            this._snapOrtho = !this._snapOrtho;
                            (this.Parent as CADSurface)?.UpdateToolbarState(false);
                            e.Handled = true;
                            break;

                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        // Ctrl+F fits the drawing and Ctrl+G toggles the grid; any other Ctrl key
                        // goes to the tool.
                        case Keys.F:
                            this.ZoomFit();
                            e.Handled = true;
                            return;
                        case Keys.G:
                            this.ShowGrid = !this.ShowGrid;
                            this.RefreshDrawing();
                            e.Handled = true;
                            return;
                    }

                    _ActiveTool.OnKeyDown(e);
                }
            }
            else
            {
                // The selection used for Delete and nudging includes the system and overlay layers
                // as well as the user layers.
                var allGeoms = new esgLayer[] { Layers.SystemLayer, Layers.OverlayLayer }.Concat(Layers).SelectMany(l => l).Where(g => g.Selected).ToList();
                var notLockedGeoms = allGeoms.Where(g => g.Locked == false).ToList();

                switch (e.KeyCode)
                {

                    // Page Up halves the spans (zoom in) and Page Down doubles them (zoom out),
                    // both about the screen centre.
                    case Keys.Prior:
                        Zoom(0.5F);
                        e.Handled = true;
                        return;
                    case Keys.Next:
                        Zoom(2.0F);
                        e.Handled = true;
                        return;
                    // Delete reports only the unlocked graphics as changed, while nudges report
                    // every selected graphic; the step is one grid spacing, so with GridX 1 the
                    // Right key moves the selection by 1 world unit.
                    case Keys.Delete:
                        if (allGeoms.Count > 0)
                        {
                            Layers.DeleteSelected();
                            RaiseGeometriesChanged("Delete", true, notLockedGeoms);
                        }
                        e.Handled = true;
                        return;
                    case Keys.Up:
                        if (allGeoms.Count > 0)
                        {
                            Layers.MoveSelected(0, GridY, Surface);
                            RaiseGeometriesChanged("Move Up", true, allGeoms);
                        }
                        e.Handled = true;
                        return;
                    case Keys.Down:
                        if (allGeoms.Count > 0)
                        {
                            Layers.MoveSelected(0, -GridY, Surface);
                            RaiseGeometriesChanged("Move Down", true, allGeoms);
                        }
                        e.Handled = true;
                        return;
                    case Keys.Left:
                        if (allGeoms.Count > 0)
                        {
                            Layers.MoveSelected(-GridX, 0, Surface);
                            RaiseGeometriesChanged("Move Left", true, allGeoms);
                        }
                        e.Handled = true;
                        return;
                    case Keys.Right:
                        if (allGeoms.Count > 0)
                        {
                            Layers.MoveSelected(GridX, 0, Surface);
                            RaiseGeometriesChanged("Move Right", true, allGeoms);
                        }
                        e.Handled = true;
                        return;
                    default:
                        _ActiveTool.OnKeyDown(e);
                        break;
                }
            }
        }

        /// <summary>
        /// Clipboard content is tried in a fixed order: image, text, the layers format, then the
        /// selection XML. An image or text starts a drawing tool preloaded with the content,
        /// following StartTool's steps with a content-specific Init; the two geometry formats paste
        /// at once and raise a "Paste" change.
        /// </summary>
        internal void DoClipboardPaste()
        {
            if (Layers.CurrentLayer.Locked)
            {
                return;
            }

            try
            {
                //paste from external
                if (Clipboard.ContainsImage())
                {
                    var ActiveTool = new esgToolDrawImage2();

                    if (this._ActiveTool != null)
                    {
                        this._ActiveTool.Stop();
                    }

                    ActiveTool.Surface = this;
                    this._ActiveTool = ActiveTool;

                    if (ToolChanged != null)
                    {
                        ToolChanged(this, null);
                    }

                    this._ActiveTool.Surface = this;
                    ActiveTool.Init(Clipboard.GetImage());
                    this.ptLastClicked.Invalidate();
                    this.UpdateMouseCursor();
                    this.ptLastClicked.Invalidate();
                }
                else if (Clipboard.ContainsText())
                {
                    esgToolDrawText ActiveTool = new esgToolDrawText();

                    if (this._ActiveTool != null)
                    {
                        this._ActiveTool.Stop();
                    }

                    ActiveTool.Surface = this;
                    this._ActiveTool = ActiveTool;

                    if (ToolChanged != null)
                    {
                        ToolChanged(this, null);
                    }

                    this._ActiveTool.Surface = this;
                    ActiveTool.InitText(Clipboard.GetText());
                    this.ptLastClicked.Invalidate();
                    this.UpdateMouseCursor();
                    this.ptLastClicked.Invalidate();
                }
                else if (Clipboard.ContainsData(RenderSurface.CLIPBOARD_DATA_GEOMETRIES)) {
                    
                    this.Layers.ClipboardPaste();

                    this.RaiseGeometriesChanged("Paste");
                    this.RefreshDrawing();
                }
                else if (Clipboard.ContainsData(CLIPBOARD_DATA_SELECTION))
                {
                    XmlDocument xDoc = new XmlDocument();
                    // No XmlResolver is set, so loading the clipboard XML does not fetch external
                    // resources.
                    xDoc.XmlResolver = null;
                    xDoc.LoadXml((string)Clipboard.GetData(CLIPBOARD_DATA_SELECTION));
                    // The first child node of the loaded document is appended to the current
                    // layer.
                    Layers.CurrentLayer.XMLAppend(xDoc.FirstChild);
                    this.RaiseGeometriesChanged("Paste");
                    this.RefreshDrawing();
                }
            }
            catch
            {

            }
        }

        internal void DoClipboardCut()
        {
            if (Layers.CurrentLayer.Locked)
            {
                return;
            }

            try
            {
                if (Layers.ItemSelected)
                {
                    // The selection XML is written before deleting, so a failed clipboard write
                    // aborts the cut before anything is removed.
                    Clipboard.SetData(RenderSurface.CLIPBOARD_DATA_SELECTION, Layers.SelectionXML);
                    Layers.DeleteSelected();
                    this.RaiseGeometriesChanged("Cut");
                    this.RefreshDrawing();
                }
            }
            catch
            {

            }
        }

        internal void DoClipboardCopy()
        {
            // Copying does not check the layer lock and changes nothing in the drawing.
            try
            {
                Clipboard.SetData(RenderSurface.CLIPBOARD_DATA_SELECTION, Layers.SelectionXML);
            }
            catch
            {

            }
        }

        private void ClearConstructionMarkers()
        {
            this._dblXAlignmentMarker = System.Double.NaN;
            this._dblYAlignmentMarker = System.Double.NaN;
        }

        private void UpdateMouseCursor()
        {
            System.Windows.Forms.Cursor newCur = null;
            try
            {
                newCur = _ActiveTool.ToolCursor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            try
            {
                // A null tool cursor means the default cursor.
                if (newCur == null)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    this.Cursor = newCur;
                }
            }
            catch
            {

            }
        }

        internal esgPoint CalcSnapOrtho(esgPoint Origin, esgPoint Snap)
        {
            // The angle is measured from ptLastClicked but the projection starts at Origin,
            // keeping Origin's distance to Snap; with a step of 45, a direction of 50 rounds to
            // 45.
            double l_Angle = Math.Round((ptLastClicked.Angle(Snap)) / _fltOrthoTolerance) * _fltOrthoTolerance;
            return Origin.Project(Origin.Distance(Snap), l_Angle);
        }

        /// <summary>
        /// Turns a mouse event into a ToolEventArgs carrying both the raw world point and the
        /// snapped one. Stages run in order and each can override the last: ortho or grid,
        /// alignment per axis, point/midpoint/nearest snaps, then the distance or angle constraint.
        /// Holding Shift returns the raw point unchanged.
        /// </summary>
        private ToolEventArgs ProcessSnap(MouseEventArgs e)
        {
            //Translate where the mouse is to where it is in the document!
            esgPoint ActualPoint = TransViewToWorld(new PointF(e.X, e.Y));
            esgPoint SnapPoint = ActualPoint;
            double SnapTestDistance = SnapTolerance * 2.0F; // Start with worst case scinario - distanceFrom pointFrom to target is large.
            double Distance; //Distance between Actual mouse point and snap point being tested.
            // SnapTolerance is in pixels; this converts it to world units for the graphics' tests,
            // e.g. 25 pixels at 0.5 units per pixel becomes 12.5 units.
            double SnapTolerence = TransViewToWorld((double)SnapTolerance);
            // The active tool's last point is the origin for ortho snapping and for the
            // constraints; when it is invalid neither applies.
            ptLastClicked = _ActiveTool.LastPoint();

            if (ModifierKeys.HasFlag(Keys.Shift))
            {
                return new ToolEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, ActualPoint, SnapPoint, e.Location);
            }

            bool Found;

            

            // Ortho keeps the mouse's distance from the last point but rounds the direction to a
            // multiple of OrthoTolerance; grid snapping applies only when ortho does not.
            if (_snapOrtho && ptLastClicked.IsValid)
            {
                var ts =  esgMath.Distance(ptLastClicked, ActualPoint);
                var el = Math.Round(ptLastClicked.Angle(ActualPoint) / _fltOrthoTolerance) * _fltOrthoTolerance;
                SnapPoint = ptLastClicked.Project(ts, el);
            }
            else if (_snapGrid)
            {
                // Each coordinate is rounded to the nearest multiple of its spacing: with GridX 1,
                // an X of 3.6 becomes 4.
                var esgPoint = new esgPoint(Math.Round(ActualPoint.X / GridX) * GridX, 
                    Math.Round(ActualPoint.Y / GridY) * GridY);
                // With point snapping also on, the grid point is used only when twice
                // SnapTolerance exceeds the larger grid spacing; with the defaults, 50 > 1, so it
                // is used.
                if(_snapPoint && SnapTestDistance > -1){
                    if (SnapTestDistance > esgMath.MaxValue(GridX, GridY))
                    {
                        SnapPoint = esgPoint;
                    }
                } else
                {
                    SnapPoint = esgPoint;
                }
                
            }

            // The markers are reset on every event so a marker shows only while the current move
            // aligns with something.
            this._dblXAlignmentMarker = System.Double.NaN;
            this._dblYAlignmentMarker = System.Double.NaN;

            //Nearest Control Point Snap - On or Off
            if (_snapAlignment)
            {
                // alignX and alignY start at the world tolerance and are passed by reference to
                // every IAlignmentHelper together with the marker fields.
                double alignX = SnapTolerence;
                double alignY = SnapTolerence;

                foreach (esgGraphic objGraphic in Layers.Snappable)
                {
                    if (objGraphic is IAlignmentHelper)
                    {
                        ((IAlignmentHelper)objGraphic).Align(ActualPoint, SnapTolerence,
                            ref alignX, ref alignY, ref this._dblXAlignmentMarker,
                            ref this._dblYAlignmentMarker);
                    }
                }

                // An axis with an alignment replaces only that coordinate of the snap point, and
                // its marker is then rewritten in pixels for PaintAlignmentHelpers.
                if (!object.Equals(this._dblXAlignmentMarker, System.Double.NaN))
                {
                    SnapPoint.X = this._dblXAlignmentMarker;
                    this._dblXAlignmentMarker = this.TransXWorldToView(this._dblXAlignmentMarker);
                }

                if (!object.Equals(this._dblYAlignmentMarker, System.Double.NaN))
                {
                    SnapPoint.Y = this._dblYAlignmentMarker;
                    this._dblYAlignmentMarker = this.TransYWorldToView(this._dblYAlignmentMarker);
                }
            }

            Found = false;

            if (_snapPoint || _snapMidPoint || _snapNearest)
            {
                foreach (esgGraphic objGraphic in Layers.Snappable)
                {
                    // Selected graphics are skipped unless AllowSnapSelected is set, and graphics
                    // in edit are skipped in every case.
                    if (AllowSnapSelected || !objGraphic.Selected)
                    {
                        if(!objGraphic.InEdit)
                        {
                        esgPoint Snap;
                        // A candidate wins only if closer than the best so far; SnapTestDistance
                        // starts at twice SnapTolerance and shrinks to each accepted snap's
                        // distance, so the closest candidate across all graphics is kept.
                        if (_snapMidPoint && objGraphic is ISnapHelper && ((ISnapHelper)objGraphic).SnapMiddle(ActualPoint, SnapTolerence, out Snap))
                        {
                            Distance = ActualPoint.Distance(Snap);
                            if (Distance < SnapTestDistance)
                            {
                                SnapPoint = Snap;
                                SnapTestDistance = ActualPoint.Distance(ref SnapPoint);
                                Found = true;
                            }
                        }

                        if (_snapPoint && objGraphic.SnapPoint(ActualPoint, SnapTolerence, out Snap))
                        {
                            Distance = ActualPoint.Distance(Snap);
                            if (Distance < SnapTestDistance)
                            {
                                SnapPoint = Snap;
                                SnapTestDistance = ActualPoint.Distance(ref SnapPoint);
                                Found = true;
                            }
                        }

                        //Nearest Snap - On or Off
                        if (_snapNearest && !Found && (objGraphic is ISnapHelper))
                        {
                            // Found is not reset per graphic, so once any snap has been accepted,
                            // nearest-point tests are skipped for the remaining graphics; a
                            // nearest candidate must also lie within the world tolerance.
                            if (((ISnapHelper)objGraphic).SnapNearest(ActualPoint, SnapTolerence, out Snap))
                            {
                                Distance = ActualPoint.Distance(Snap);
                                if (Distance < SnapTolerence && Distance < SnapTestDistance)
                                {
                                    SnapPoint = Snap;
                                    SnapTestDistance = ActualPoint.Distance(ref SnapPoint);
                                    Found = true;
                                }
                            }
                        }
                    }
                }
            }
            }

            // Constraints apply last and override every snap, only while drawing from a previous
            // point with a tool other than the arrow; the distance constraint takes precedence
            // over the angle constraint.
            if (ptLastClicked.IsValid && !(ActiveTool is esgToolArrow))
            {
                if (_blnConstrainDistance && _dblConstrainDistanceTo > 0)
                {
                    // Distance constraint: keeps the mouse's direction and fixes the length; a
                    // 2-inch constraint in imperial mode projects 50.8 units from the last point.
                    double measureAngle = ptLastClicked.Angle(ActualPoint);
                    // Find a point that is a distance from pointFrom measured at a measured angle.
                    SnapPoint = ptLastClicked.Project(ScaleDistanceValue(_dblConstrainDistanceTo), measureAngle);
                }
                else if (_blnConstrainAngle && _fltConstrainAngleTo > 0)
                {
                    // Angle constraint: keeps the mouse's distance from the last point and fixes
                    // the direction.
                    float measureDistance = (float)esgMath.Distance(ptLastClicked, ActualPoint);
                    SnapPoint = ptLastClicked.Project(measureDistance, _fltConstrainAngleTo);
                    // Find a point that is a distance from pointFrom measured at a measured angle.
                }
            }

            return new ToolEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, ActualPoint, SnapPoint, e.Location);
        }

        public void StartDefaultTool()
        {
            this.StartTool(esgTool.CreateTool(_DefaultTool));
        }

        public void StartToolArrow()
        {
            this.StartTool(new esgToolArrow());
        }

        public void StartToolLinkInspector()
        {
            this.StartTool(new esgToolLinkInspector());
        }

        public void StartToolWindow()
        {
            this.StartTool(new esgToolWindow());
        }

        public void StartToolPan()
        {
            this.StartTool(new esgToolPan());
        }

        private void PrintDocument_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Each page renders a background copy sized to the margin bounds, fitted and
            // aspect-fixed, and adds rulers when this surface shows them; OriginAtMargins, set in
            // InitializeComponent, puts the copy's (0, 0) at the margin corner.
            RenderSurface CopiedSurface = this.BackgroundRender();

            CopiedSurface.Width = e.MarginBounds.Width;
            CopiedSurface.Height = e.MarginBounds.Height;
            CopiedSurface.ZoomFit();
            CopiedSurface.FixAspectRatio();
            CopiedSurface.Render(e.Graphics, false, true);

            if (this._blnShowRulers)
            {
                CopiedSurface.PaintRulers(e.Graphics, esgPoint.EmptyPoint);
            }
        }

        public void ShowPrintPreview(Control Form)
        {
            // The preview takes the given control's size and uses this surface's PrintDocument, so
            // every preview page goes through PrintDocument_PrintPage.
            MiraRa.Printing.PrintPreviewDialog P = new MiraRa.Printing.PrintPreviewDialog();
            P.Size = Form.Size;
            P.Document = this.PrintDocument;

            try
            {
                P.ShowDialog(this.Parent);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Simplifies the polylines that are selected
        /// </summary>
        public void SimplifySelectedPolylines()
        {
            // Only esgPolyline instances in the selection are simplified; no change event is
            // raised, only a repaint.
            foreach (esgGraphic o in this.Layers.Selection)
            {
                if (o is esgPolyline)
                {
                    (o as esgPolyline).Simplify();
                }
            }

            this.RefreshDrawing();
        }


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DrawingXML
        {
            get
            {
                // Round-trips the whole drawing through Layers.XML; the attributes keep it out of
                // the designer and its serialisation.
                return this.Layers.XML;
            }
            set
            {
                this.Layers.XML = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public byte[] DrawingCompressed
        {
            get
            {
                // UTF-8 bytes of DrawingXML are gzip-compressed. The GZipStream is disposed before
                // ToArray so its final block is flushed into the memory stream; reading the array
                // inside that using would give incomplete data.
                using(var decompStream = new MemoryStream(
                    System.Text.Encoding.UTF8.GetBytes(this.DrawingXML)
                    ))
                {
                    using (var compInStream = new MemoryStream())
                    {
                        using (var gzip = new GZipStream(compInStream, CompressionMode.Compress))
                        {

                            RenderSurface.CopyTo(decompStream, gzip);
                        }

                        return compInStream.ToArray();
                    }
                }
            }
            set
            {
                // Reverse path: the bytes are gunzipped, decoded as UTF-8 and assigned to
                // DrawingXML.
                using (var inputStream = new MemoryStream(
                    value
                    ))
                {
                    using (var outputTream = new MemoryStream())
                    {
                        using (var gzip = new GZipStream(inputStream, CompressionMode.Decompress))
                        {
                            RenderSurface.CopyTo(gzip, outputTream);
                        }

                        this.DrawingXML = System.Text.Encoding.UTF8.GetString(outputTream.ToArray());
                    }
                }
            }
        }

        public bool ShowDynamicDimensions
        {
            get => _blnShowDynamicDimensions; set => _blnShowDynamicDimensions = value;
        }

        public static void CopyTo(Stream src, Stream dest)
        {
            // Copies in 4096-byte chunks until Read returns 0, writing only the count actually
            // read each time.
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        public void UpdateDynamicGeometries()
        {
            // Every graphic implementing IDynamicGeometry recomputes itself against this surface;
            // RaiseGeometriesChanged calls this before notifying listeners.
            foreach (var graphic in this.Layers.Graphics)
            {
                if(graphic is IDynamicGeometry)
                {
                    (graphic as IDynamicGeometry).UpdateDynamics(this);
                }
            }
        }

        public void AlignSelectedGeometries(AlignmentModes AlignTo)
        {
            // Needs at least two selected graphics. The first graphic in selection order is the
            // anchor: the alignment point of its bounding region becomes the target, every other
            // graphic is aligned to it, and the anchor itself does not move.
            if(this.Layers.CountSelected < 2)
            {
                return;
            }

            var selection = this.Layers.Selection;
            var first = true;
            esgPoint targetPt = esgPoint.EmptyPoint;

            foreach (esgGraphic graphic in selection)
            {
                if(first)
                {
                    first = false;

                    // sets the anchor
                    var anchorPoints = new esgRegion(
                        graphic.BoundingPoints());
                    targetPt = anchorPoints.GetAllignmentPoint(AlignTo);
                    System.Diagnostics.Debug.WriteLine(targetPt);
                } else
                {
                    // for the rest, move to this point controlling the target alignment point.
                    graphic.Align(targetPt, AlignTo);
                }
            } 

        }

        /// <summary>
        /// Holds the tooltip and is disposed with the control in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTips;
        public System.Drawing.Printing.PrintDocument PrintDocument;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tooltip with no delay, always shown and without animation or fading, and the
        /// print document with its PrintPage handler, then wires Click and sets the white
        /// background and initial size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.PrintDocument = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // toolTips
            // 
            this.toolTips.AutomaticDelay = 0;
            this.toolTips.ShowAlways = true;
            this.toolTips.UseAnimation = false;
            this.toolTips.UseFading = false;
            // 
            // PrintDocument
            // 
            this.PrintDocument.OriginAtMargins = true;
            this.PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
            // 
            // RenderSurface
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Size = new System.Drawing.Size(278, 211);
            this.Click += new System.EventHandler(this.RenderSurface_Click);
            this.ResumeLayout(false);
        }
    }
}
