/*
 * A Windows Forms user control that wraps a RenderSurface drawing canvas with toolbars, context
 * menus and popups for display, snap, layer, stored-view and geometry-tree settings. Most public
 * properties pass straight through to the surface or to its snap and tool fields, so drawing state
 * lives on the surface rather than here. The constructor builds the popups around the surface,
 * wires the layer list's events to handlers on this control, sets landscape print margins, and
 * hooks up the material editor and the mouse wheel. Edits are reported back out through
 * RaiseGeometriesChanged, which refreshes toolbar state and the construction helper before firing
 * GeometriesChanged. The geometry context menu rebuilds its item states from the current selection
 * each time it opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiraRa.Popups;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Style;
using MathUtils;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Graphics;

namespace MiraRa
{
    public partial class CADSurface : UserControl, IFormatReadout
    {
        private const float TEXT_SCALE_FACTOR = 10.0f;
        /// <summary>
        /// Backing flag for LayerLocked; LayersLoaded copies it from the current layer's Locked
        /// value.
        /// </summary>
        private bool _layerLocked = false;
        private bool _blnEditGeometryMenu = true;
        /// <summary>
        /// Material editor hosted inside menuMaterial by InitMaterialMenu; its Changed event raises
        /// GeometriesChanged with the caption "Material Properties".
        /// </summary>
        private MiraRa.Controls.MaterialProperties material;
        /// <summary>
        /// Set only by menuGeometries_Opening when exactly one graphic is selected, so with any
        /// other selection count it keeps the value from an earlier opening.
        /// </summary>
        private esgGraphic objFirstSelected;
        /// <summary>
        /// Handle index under the last tool event's world point, computed only when a single
        /// polyline is selected; values above zero mean the click was on a handle.
        /// </summary>
        private int intHandleSelected;
        private bool _showNextGenFeatures;
        private Popup _popupAddGeometry = null;
        private Popup _popupDisplaySettings = null;
        /// <summary>
        /// Inner controls are kept beside their Popup wrappers so the content can still be reached
        /// after it has been wrapped.
        /// </summary>
        private popupDisplaySettings _popupDisplaySettingsControl;
        /// <summary>
        /// The layer settings window is a form rather than a Popup, so it is hidden directly by
        /// _popupLayersControl_ClosePressed.
        /// </summary>
        private MiraRa.Controls.frmLayers _popupLayerSettings;
        private Popup _popupStoredViews;
        private MiraRa.Controls.ViewManager _popupViewManagerControl;
        private Popup _popupGeometryTree;
        private MiraRa.Controls.GeometryTree _popupGeometryTreeControl;
        private Popup _popupSnapSettings = null;
        private popupSnapSettings _popupSnapSettingsControl;
        /// <summary>
        /// Set through the write-only TrialMode property; ShowCLI also reads it to keep the command
        /// line hidden.
        /// </summary>
        internal bool _TrialMode = false;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem cmdZoomFit;
        private ToolStripSeparator toolStripMenuItem1;
        internal PlasticContextMenuStrip menuGeometries;
        private ToolStripMenuItem cmdGeometriesProperties;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem cmdGeometriesDeleteSelected;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem cmdToggleDefect;
        internal PlasticContextMenuStrip menuCommands;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem cloneSelectedToolStripMenuItem;
        private ToolTip toolTips;
        private ToolStripMenuItem cmdGeometriesToLines;
        private ToolStripMenuItem cmdGeometriesChangeImage;
        private ToolGroup toolbar;
        private ToolGroup panelStyle;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private StyleLineEnd lineCapEnd;
        private StyleLineEnd lineCapStart;
        private StyleColor fillColor;
        private StyleColor lineColor;
        private StyleLineWeight lineWeight;
        private PictureBox pictureBox6;
        private StyleLineStyle lineStyle;
        private ToolGroup panelTools;
        private ToolButton editGeometriesOrder;
        private ToolButton editGeometriesAlign;
        private ToolButton editGeometriesTransform;
        private ToolButton editGeometriesClone;
        private ToolButton editGeometriesDelete;
        private ToolButton drawDimLinear;
        private ToolButton drawArc;
        private ToolButton drawText;
        private ToolButton drawPolygon;
        private ToolButton drawLine;
        private ToolButton drawCircleGeometry;
        private ToolGroup panelGeometry;
        private ToolButton drawPieceLine;
        private ToolButton drawPiecePolygon;
        private ToolButton drawPieceArc;
        private ToolButton drawPieceCircleGeometry;
        private ToolButton cmdToolArrow;
        private SuperTooltip superTooltips;
        private RenderSurface surface;
        private ToolGroup panelAids;
        private ToolButton cmdLockDistance;
        private ToolButton cmdClickReletivePoint;
        private TextBox txtLockAngle;
        private TextBox txtLockDistance;
        private ToolButton cmdLockAngle;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTxt;
        private PictureBox pictureBox1;
        private StyleColor textColor;
        private PictureBox pictureBox2;
        private ContextMenuStrip menuTextScale;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private ToolStripMenuItem toolStripMenuItem18;
        private StyleFontScale textSize;
        private PictureBox pictureBox3;
        private TextBox txtHeight;
        private TextBox txtWidth;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private StyleAlignment alignSelected;
        private LockBar lockSize;
        private PictureBox pictureBox9;
        private PictureBox pictureBox10;
        private TextBox txtLocationY;
        private TextBox txtLocationX;
        private ToolStripMenuItem cmdImageExport;
        public System.Drawing.Printing.PrintDocument PrintDocument;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem cmdEditPaste;
        private ToolStripMenuItem cmdEditCopy;
        private ToolStripMenuItem cmdEditCut;
        private ToolStripMenuItem cmdEditPaste2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem cmdGeometriesClosePolyline;
        private ToolStripMenuItem cmdGeometriesUnGroup;
        private ToolStripMenuItem cmdGeometriesGroup;
        private ToolGroup panelEdit;
        private ToolButton editGeometriesGroup;
        private ToolButton editGeometriesUnGroup;
        private ToolButton editGeometriesPaste;
        private ToolButton editGeometriesCut;
        private ToolButton editGeometriesCopy;
        private ToolStripMenuItem mnuGeometriesSplitSegment;
        private ToolStripMenuItem mnuGeometriesPolylineRemovePoint;
        private ContextMenuStrip menuDimension;
        private ToolStripMenuItem mnuDimLinear;
        private ToolStripMenuItem mnuDimArc;
        private ToolStripMenuItem mnuDimAngle;
        private ToolStripMenuItem mnuDimPoly;
        private ToolStripMenuItem mnuDimCallOut;
        private ContextMenuStrip menuSnapSettings;
        private ToolButton cmdSnapSettings;
        private ToolButton cmdDisplaySettings;
        private ToolStripMenuItem cmdSelectAll;
        private ToolButton cmdAddGeometry;
        private SYTAREX.UI.Graphite.RotationSelector cmdRotateSelected;
        private ToolStripMenuItem mnuDisplaySettings;
        private ToolStripMenuItem mnuSnapSettings;
        private ToolStripMenuItem mnuGeometriesResetGeometry;
        private PictureBox pictureBox11;
        private ToolButton cmdInteractiveTools;
        private ContextMenuStrip menuInteractiveTools;
        private ToolStripMenuItem cmdToolInteractiveRotate;
        private ToolStripMenuItem cmdToolInteractiveMove;
        private ToolButton cmdLayersPopup;
        private ToolStripMenuItem mnuGeometriesMaterial;
        private ContextMenuStrip menuMaterial;
        private ToolStripMenuItem mnuMaterialList;
        private ToolStripSeparator toolStripSeparatorMaterial;
        private ToolStripMenuItem mnuMaterialSameAsPart;
        private ToolStripMenuItem cmdToggleRefractive;
        private ToolStripMenuItem mnuGeometriesPointType;
        private ToolStripMenuItem mnuGeometriesPointTypeVertex;
        private ToolStripMenuItem mnuGeometriesPointTypeArc;
        private ToolGroup panelSnap;
        private ToolButton cmdSnapPoint;
        private ToolButton cmdSnapMidpoint;
        private ToolButton cmdSnapAlign;
        private ToolButton cmdSnapNearest;
        private ToolButton cmdSnapOrtho;
        private ToolButton cmdSnapGrid;
        private ToolStripMenuItem cmdDrawLegend;
        private SYTAREX.UI.SizeablePanel panelGeometryBrowser;
        public PropertyGrid geometryProperties;
        private PictureBox pictureBox12;
        private TextBox txtCalloutID;
        private Controls.CLI promptCLI;
        private ToolButton drawPiecePolyline;
        private ToolButton drawPieceRectangle;
        private ToolButton drawPolyline;
        private ToolButton drawRectangle;
        private ToolStripMenuItem mnuGeometriesTrimPolyline;
        private ToolButton cmdShowGeometryBrowser;
        private ToolStripMenuItem cmdDrawViewPort;
        private ToolButton cmdViews;
        private ToolButton cmdShowCLI;
        private ToolStripMenuItem cmdDrawZone;
        private ToolButton cmdGeometryTree;
        private ToolStripMenuItem cmdToolEditTrim;
        private ToolStripMenuItem mnuCommandsGeometryInspector;
        private ToolStripMenuItem mnuAlign;
        private ToolStripMenuItem transformToolStripMenuItem;
        private ToolStripMenuItem orderToolStripMenuItem;
        private PlasticContextMenuStrip menuAlign;
        private ToolStripMenuItem cmdGeometriesAlignLeft;
        private ToolStripMenuItem cmdGeometriesAlignCenter;
        private ToolStripMenuItem cmdGeometriesAlignRight;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem cmdGeometriesAlignTop;
        private ToolStripMenuItem cmdGeometriesAlignMiddle;
        private ToolStripMenuItem cmdGeometriesAlignBottom;
        private PlasticContextMenuStrip menuTransform;
        private ToolStripMenuItem cmdGeometriesFlipVertically;
        private ToolStripMenuItem cmdGeometriesFlipHorizontally;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem cmdGeometriesRotateClockwise;
        private ToolStripMenuItem cmdGeometriesRotateCounterClockwise;
        private ToolStripMenuItem cmdGeometriesRotate180;
        private PlasticContextMenuStrip menuOrdering;
        private ToolStripMenuItem cmdGeometriesMoveToFront;
        private ToolStripMenuItem cmdGeometriesMoveToBack;
        private ToolStripMenuItem cmdGeometriesToPolygon;
        private ToolStripMenuItem cmdToolInteractiveScale;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem cmdDrawRulerLine;
        private ToolStripMenuItem cmdToolInteractiveMoveCenter;
        private ToolStripMenuItem combineLinesToolStripMenuItem;

        public CADSurface() {
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint makes the control do all of its drawing in
            // WM_PAINT and skip a separate background erase, which reduces flicker; ResizeRedraw
            // repaints the whole control whenever it is resized.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Each assignment inside the constructor argument keeps a field reference to the inner
            // control while the Popup wraps that same instance.
            _popupDisplaySettings = new Popup(_popupDisplaySettingsControl = new popupDisplaySettings(surface));
            _popupSnapSettings = new Popup(_popupSnapSettingsControl = new popupSnapSettings(surface));
            _popupAddGeometry = new Popup(new popupAddGeometry(surface, this));
            _popupLayerSettings = new Controls.frmLayers();
            // Layer list changes are routed to this control's handlers, and the list is given this
            // control as its CADSurface.
            _popupLayerSettings.LayerList.LayerVisibilityChanged += new EventHandler(lstLayers_LayerVisibilityChanged);
            _popupLayerSettings.LayerList.LayerVisibilityDeleted += new EventHandler(lstLayers_LayerVisibilityDeleted);
            _popupLayerSettings.LayerList.LayerAdded += new EventHandler(lstLayers_LayerAdded);
            _popupLayerSettings.LayerList.LayerDeleted += new EventHandler(lstLayers_LayerDeleted);
            _popupLayerSettings.LayerList.CADSurface = this;
            // The view manager and geometry tree are both bound to the same RenderSurface that
            // this control exposes.
            _popupViewManagerControl = new Controls.ViewManager(this.RenderSurface);
            _popupStoredViews = new Popup(_popupViewManagerControl);
            _popupGeometryTreeControl = new Controls.GeometryTree(this.RenderSurface);
            _popupGeometryTree = new Popup(_popupGeometryTreeControl);

            // PrintDocument margins are measured in hundredths of an inch, so 50 gives a half-inch
            // margin on every side of a landscape page.
            PrintDocument.DefaultPageSettings.Landscape = true;
            PrintDocument.DefaultPageSettings.Margins.Top = 50;
            PrintDocument.DefaultPageSettings.Margins.Bottom = 50;
            PrintDocument.DefaultPageSettings.Margins.Left = 50;
            PrintDocument.DefaultPageSettings.Margins.Right = 50;
            // Edits made in the property grid come back through Inspector_PropertyValueChanged.
            this.geometryProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(Inspector_PropertyValueChanged);
            this.UpdateToolbarState(false);
            this.material = new Controls.MaterialProperties();
            this.material.Changed += new SimpleEventHandler(MaterialChanged);            
            // Wheel events received by this control itself are passed on to the surface's wheel
            // handler.
            this.MouseWheel += new MouseEventHandler(surface.MouseWheelEvent);
            // Runs last because it hosts the material editor, which is created only two lines
            // earlier.
            this.InitMaterialMenu();
        }

        private void MaterialChanged(object Sender) {
            this.RaiseGeometriesChanged("Material Properties", true);
        }

        /// <summary>
        /// Wraps the material editor in a ToolStripControlHost and inserts it at index 3, so
        /// menuMaterial must already hold at least three items when this runs.
        /// </summary>
        private void InitMaterialMenu() {
            var layout = new ToolStripControlHost(this.material);
            this.menuMaterial.Items.Insert(3, layout);
        }

        private void _popupLayersControl_ClosePressed(object sender, EventArgs e) {
            _popupLayerSettings.Hide();
        }

        #region Properties
        /// <summary>
        /// Setting this also refreshes the toolbar and redraws, because showing or hiding the
        /// browser panel changes the layout.
        /// </summary>
        public bool ShowGeometryInspector {
            get { return panelGeometryBrowser.Visible; }
            set { panelGeometryBrowser.Visible = value; UpdateToolbarState(false); RefreshDrawing(); }
        }

        /// <summary>
        /// In trial mode the command line can't be shown: setting true while _TrialMode is true
        /// still leaves it hidden, so reading back may not return the value that was set.
        /// </summary>
        public bool ShowCLI {
            get { return promptCLI.Visible; }
            set { promptCLI.Visible = value && (!_TrialMode); UpdateToolbarState(false); RefreshDrawing(); }
        }

        public bool ShowAlignmentMarker {
            get { return this.surface.ShowAlignmentMarker; }
            set { this.surface.ShowAlignmentMarker = value; }
        }

        public bool ShowRulerMarkers {
            get { return this.surface.ShowRulerMarkers; }
            set { this.surface.ShowRulerMarkers = value; }
        }

        public bool ShowRulers {
            get { return this.surface.ShowRulers; }
            set { this.surface.ShowRulers = value; }
        }

        public bool ShowViewports {
            get { return this.surface.ShowViewports; }
            set {
                this.surface.ShowViewports = value;
            }
        }

        public bool ShowGrid {
            get { return this.surface.ShowGrid; }
            set { this.surface.ShowGrid = value; }
        }

        /// <summary>
        /// Reads and writes the surface's tool-retention field directly, with no toolbar refresh.
        /// </summary>
        public bool RetainTool {
            get { return this.surface._blnRetainTool; }
            set { this.surface._blnRetainTool = value; }
        }

        public bool ShowCrossHair {
            get { return this.surface.ShowCrossHair; }
            set { this.surface.ShowCrossHair = value; }
        }

        public CrosshairStyles CrosshairStyle {
            get { return this.surface.CrosshairStyle; }
            set { this.surface.CrosshairStyle = value; }
        }

        public bool ShowGridAxis {
            get { return this.surface.ShowGridAxis; }
            set { this.surface.ShowGridAxis = value; }
        }

        public bool ShowAxisLabels {
            get { return this.surface.ShowAxisLabels; }
            set { this.surface.ShowAxisLabels = value; }
        }

        public bool DrawBorder {
            get { return this.surface.DrawBorder; }
            set { this.surface.DrawBorder = value; }
        }

        /// <summary>
        /// Read-only; the scale is owned and computed by the surface.
        /// </summary>
        public double ScaleFactor {
            get { return this.surface.ScaleFactor; }
        }

        public int Pad {
            get { return this.surface.Pad; }
            set { this.surface.Pad = value; }
        }

        public RenderSurface RenderSurface {
            get { return this.surface; }
        }

        public esgLayers Layers {
            get { return this.surface.Layers; }
            set { this.surface.Layers = value; }
        }

        /// <summary>
        /// Same collection as Layers, offered under a second name; a set through either replaces
        /// the surface's layers for both.
        /// </summary>
        public esgLayers GeometryLayers {
            get { return this.surface.Layers; }
            set { this.surface.Layers = value; }
        }
        
        public esgGraphic DefaultGraphicProperties {
            get { return this.surface.DefaultGraphicProperties; }
            set { this.surface.DefaultGraphicProperties = value; }
        }

        /// <summary>
        /// Setting goes through SetExtents with true rather than a plain field write.
        /// </summary>
        public esgRegion Extents {
            get { return this.surface.Extents; }
            set { this.surface.SetExtents(value, true); }
        }

        public float GridX {
            get { return this.surface.GridX; }
            set { this.surface.GridX = value; }
        }

        public float GridY {
            get { return this.surface.GridY; }
            set { this.surface.GridY = value; }
        }

        public System.Drawing.Color GridColor {
            get { return this.surface.GridColor;}
            set { this.surface.GridColor = value; }
        }

        public bool ShowAnnotations {
            get { return surface.ShowAnnotations; }
            set { surface.ShowAnnotations = value; }
        }

        public bool ShowImages {
            get { return surface.ShowImages; }
            set { surface.ShowImages = value; }
        }

        /// <summary>
        /// Only stores the flag; nothing in this code passes it on to the surface or the layers.
        /// </summary>
        public bool LayerLocked
        {
            get {
                return _layerLocked;
            }
            set
            {
                _layerLocked = value;
            }
        }

        public bool SelectionBox {
            get { return surface.SelectionBox; }
            set { surface.SelectionBox = value; }
        }

        public bool ShowToolbar {
            get { return toolbar.Visible; }
            set { toolbar.Visible = value; }
        }

        /// <summary>
        /// The snap properties write the surface's fields directly, with no redraw or toolbar
        /// update, so any visible snap buttons are not refreshed here.
        /// </summary>
        public bool SnapGrid {
            get { return surface._snapGrid; }
            set { surface._snapGrid = value; }
        }

        public bool SnapOrtho {
            get { return surface._snapOrtho; }
            set { surface._snapOrtho = value; }
        }

        public bool SnapAlign {
            get { return surface._snapAlignment; }
            set { surface._snapAlignment = value; }
        }

        public bool SnapPoint {
            get { return surface._snapPoint; }
            set { surface._snapPoint = value; }
        }

        public bool SnapMidPoint {
            get { return surface._snapMidPoint; }
            set { surface._snapMidPoint = value; }
        }

        public bool SnapNearest {
            get { return surface._snapNearest; }
            set { surface._snapNearest = value; }
        }

        /// <summary>
        /// Write-only. Setting true disables the aids, tools, geometry and style panels, hides the
        /// toolbar and command line, and makes Pan the default tool. Setting false re-enables and
        /// shows them again but leaves the default tool as it was.
        /// </summary>
        public bool TrialMode {
            set {
                this._TrialMode = value; 
                panelAids.Enabled = !value;
                panelTools.Enabled = !value;
                panelGeometry.Enabled = !value;
                panelStyle.Enabled = !value;
                toolbar.Visible = !value;
                promptCLI.Visible = !value;
                if (_TrialMode)
                    this.surface.DefaultTool=esgTools.Pan;
            }
        }

        public SYTAREX.Services.UnitsSystems ScaleMode
        {
            get
            {
                return this.surface.ScaleMode;
            }
            
            set
            {
                this.surface.ScaleMode = value;
            }
        }

        public MouseZoomModes MouseWheelMode {
            get { return surface.MouseWheelMode; }
            set { surface.MouseWheelMode = value; }
        }

        /// <summary>
        /// True if the clipboard holds layer XML, an image or text. Selection XML counts only when
        /// the surface already has layers to paste into. An SEHException from clipboard access is
        /// treated as nothing to paste.
        /// </summary>
        private bool PasteEnabled {
            get {
                try {
                    return Clipboard.ContainsData("ESGraphics.Layers.XML") ||
                        Clipboard.ContainsImage() ||
                        Clipboard.ContainsText() ||
                        (Clipboard.ContainsData("ESGraphics.Selection.XML") && this.surface.Layers != null);
                } catch (System.Runtime.InteropServices.SEHException) { return false; }
            }
        }
        #endregion Properties

        /// <summary>
        /// Reads RenderSurface.CurrentLayer, so it must be called after layers have been assigned;
        /// it syncs LayerLocked and then the toolbar.
        /// </summary>
        public void LayersLoaded()
        {
           this.LayerLocked = this.RenderSurface.CurrentLayer.Locked;
           this.UpdateToolbarState(false);
        }
        /// <summary>
        /// Passes false through to the surface's own FixAspectRatio.
        /// </summary>
        internal void FixAspectRatio()
        {
            this.surface.FixAspectRatio(false);
        }

        #region Events

        public event EventHandler ToolChanged;

        public event FormatDimensionArgs FormatDimension;

        public event FormatPolyDimensionArgs FormatPolyDimension;

        public event GeometriesChangedArgs GeometriesChanged;

        public event EventHandler SelectionsChanged;

        public event StatusMessageArgs Prompt;

        public event StatusMessageArgs PositionChanged;

        public event ProgressChangedHandler ProgressChanged;

        internal void RaiseGeometriesChanged(string Caption)
        {
            // Shorthand that always reports the geometry as changed.
            RaiseGeometriesChanged(Caption, true);
        }
        /// <summary>
        /// The toolbar state and the selected construction helper are refreshed before the event
        /// fires, and this happens even when nothing is subscribed.
        /// </summary>
        internal void RaiseGeometriesChanged(string Caption, bool GeometryChanged)
        {
            this.UpdateToolbarState(false);
            this.UpdateSelectedConstructionHelper();
            if (this.GeometriesChanged != null)
                GeometriesChanged(this, Caption, GeometryChanged);
        }

        internal void RaisePrompt()
        {
            // Sends an empty message to Prompt subscribers; nothing is raised when there are none.
            if (this.Prompt != null) {
                Prompt("");
            }
        }

        internal void RaisePrompt(string  Message)
        {
            if (this.Prompt != null)
            {
                Prompt(Message);
            }
        }

        public event EventHandler LayerVisibilityChanged;

        public event EventHandler LayerVisibilityDeleted;

        public event EventHandler LayerAdded;

        public event EventHandler LayerDeleted;

        public event GeometryDoubleClickDelegate GeometryDoubleClick;

        public event SimpleEventHandler DoUndo;

        public event SimpleEventHandler DoRedo;

        /// <summary>
        /// The control does no undo or redo itself; it only raises DoUndo or DoRedo for subscribers
        /// to act on.
        /// </summary>
        internal void RaiseUndo()
        {
            if (DoUndo!=null)
            DoUndo(this);
        }

        internal void RaiseRedo()
        {
            if (DoRedo!=null)
            DoRedo(this);
        }

        public event CommandEnteredDelegate CLICommandEntered;

        #endregion Events

        #region UI Events

        private void cloneSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A zero offset in both directions places the clone exactly on top of the original.
            this.surface.CloneSelectedGraphics(0.0, 0.0);
        }

        private void menuCommands_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // Paste is re-evaluated against the clipboard each time the menu opens, and the
            // inspector item mirrors whether the browser panel is visible.
            cmdEditPaste2.Enabled = this.PasteEnabled;
            this.mnuCommandsGeometryInspector.Checked = this.panelGeometryBrowser.Visible;
        }

        private void menuGeometries_Opening(object sender, CancelEventArgs e)
        {
            // Reads surface.Layers without a null check, so layers must be loaded before this menu
            // can open.
            int intSelectedCount = surface.Layers.CountSelected;

            this.cmdEditCut.Enabled = intSelectedCount > 0;
            this.cmdEditCopy.Enabled = intSelectedCount > 0;
            this.cmdEditPaste.Enabled = this.PasteEnabled;
            // The strip is reused, so on every opening the selection-dependent items are first
            // hidden or disabled and then turned back on below only where the selection allows.
            this.mnuGeometriesPolylineRemovePoint.Visible = false;
            this.mnuGeometriesSplitSegment.Visible = false;
            this.mnuGeometriesTrimPolyline.Visible = false;
            this.cmdGeometriesChangeImage.Visible = false;
            this.cmdImageExport.Visible = false;
            this.cmdToggleDefect.Enabled = false;
            this.cmdToggleRefractive.Enabled = false;
            this.mnuGeometriesPointType.Visible = false;
            // Align needs at least two graphics to line up against each other.
            this.mnuAlign.Visible = intSelectedCount > 1;
            if (intSelectedCount == 1)
            {
                objFirstSelected = surface.Layers.FirstSelected;

                if (objFirstSelected is esgPolyline)
                {
                    esgPolyline poly = (esgPolyline)objFirstSelected;

                    // Close is offered only for a polyline with more than two points; the loop
                    // further down hides it again for polygons and for anything that isn't a
                    // polyline.
                    this.cmdGeometriesClosePolyline.Visible = poly.Points.Count > 2;

                    // Hit-tests the surface's last tool event point against the polyline's
                    // handles; a result above zero means the menu was opened on a vertex handle.
                    intHandleSelected = objFirstSelected.PointOnHandle(surface._LastToolEventArgs.World, surface);


                    if (intHandleSelected > 0)
                    {
                        // A closed polygon needs more than four points and an open polyline more
                        // than two before a point may be removed. For example, a four-point
                        // polygon gets no remove item, while a three-point polyline does.
                        bool blnCanRemovePoint = true;
                        if (objFirstSelected is esgPolygon)
                        {
                            // This check, like the one for open polylines below, only decides
                            // whether the point items are offered; the rest of the menu is still
                            // set up.
                            if (poly.Points.Count <= 4) blnCanRemovePoint = false;
                        }
                        else
                        {
                            if (poly.Points.Count <= 2) blnCanRemovePoint = false;
                        }

                        this.mnuGeometriesPolylineRemovePoint.Visible = blnCanRemovePoint;

                        // Only composit polylines carry a per-point type; exactly one of Vertex or
                        // Arc is checked, based on the handle under the click.
                        if (blnCanRemovePoint && objFirstSelected is esgCompositPolyline)
                        {
                            this.mnuGeometriesPointType.Visible = true;
                            mnuGeometriesPointTypeVertex.Checked = objFirstSelected.GetHandle(intHandleSelected).PointType == PointTypes.Vertex;
                            mnuGeometriesPointTypeArc.Checked = !mnuGeometriesPointTypeVertex.Checked;
                        }
                    }
                    else
                    {
                        // A click that isn't on a handle is treated as a click on a segment, so
                        // split and trim are offered instead of the point items.
                        this.mnuGeometriesSplitSegment.Visible = true;
                        this.mnuGeometriesTrimPolyline.Visible = true;
                    }
                }

                // Material can be set only on these closed shape types; the same result also gates
                // the refractive toggle below.
                bool blnCanHaveMaterial = objFirstSelected is esgCompositPolygon ||
                                objFirstSelected is esgPolygon ||
                                objFirstSelected is esgRectangle ||
                                objFirstSelected is esgRectangle2 ||
                                objFirstSelected is esgEllipse ||
                                objFirstSelected is esgCircle;

                this.mnuGeometriesMaterial.Visible = blnCanHaveMaterial;

                // Change-image and export are shown only for the two image types.
                this.cmdGeometriesChangeImage.Visible = objFirstSelected is esgImage2 ||
                                                        objFirstSelected is esgImage;

                this.cmdImageExport.Visible = objFirstSelected is esgImage2 ||
                                              objFirstSelected is esgImage;

                // The is-checks above are false for null, so this guard is where a null first
                // selection is actually excluded before a member is read.
                if (objFirstSelected != null) {
                    this.cmdToggleDefect.Enabled = objFirstSelected.CanRayTrace;
                    this.cmdToggleRefractive.Enabled = objFirstSelected.CanRayTrace && blnCanHaveMaterial;
                }
            }

            // Grouping needs at least two selected graphics.
            this.cmdGeometriesGroup.Enabled = intSelectedCount > 1;

            // The loop runs over every selected graphic. A toggle is checked if any selected
            // graphic is reflective or refractive, and UnGroup stays enabled only if every
            // selected graphic is a group. With an empty selection, UnGroup is left enabled.
            this.cmdToggleDefect.Checked = false;
            this.cmdToggleRefractive.Checked = false;
            this.cmdGeometriesUnGroup.Enabled = true;
            foreach (esgGraphic gra in surface.Layers.Selection)
            {
                if (!(gra is esgPolyline) || gra is esgPolygon)
                    this.cmdGeometriesClosePolyline.Visible = false;
                if (gra.Reflective)
                    this.cmdToggleDefect.Checked = true;
                if (gra.Refractive)
                    this.cmdToggleRefractive.Checked = true;
                if (!(gra is esgGroup))
                    this.cmdGeometriesUnGroup.Enabled = false;
            }

            // Converting to lines is enabled only if the first selection yields a non-null line
            // array. Any exception, including a null first selection, is swallowed and disables
            // the item.
            esgLine[] lines = null;
            try {
                lines = this.surface.Layers.FirstSelected.Lines();
            } catch { }
            this.cmdGeometriesToLines.Enabled = (lines != null);
        }

        /// <summary>
        /// The tip is attached to the drawing surface rather than to this control; the overload
        /// without arguments clears it by setting an empty string.
        /// </summary>
        internal void ToolTipText(string TipText) {
            this.toolTips.SetToolTip(this.surface, TipText);
        }

        internal void ToolTipText() {
            this.toolTips.SetToolTip(this.surface, "");
        }
        #endregion UI Events
    }
}
