/*
 * Hosts the main editing surface, probe list, menus, toolbar and status bar, and ties them to the
 * shared static Controller and its Document. The constructor runs Initialize, which loads
 * settings, sets up the controller and subscribes to geometry and visualization-progress events.
 * The heavier UI setup in _OnLoad runs once, and only after both Initialize and the WinForms
 * OnLoad have happened, whichever comes last. Geometry-change events send defect graphics to their
 * Defect objects and other registered graphics to the callbacks in editableGraphics. Piece display
 * settings are mirrored between fields here and the document's SubjectPiece, and the Broadcast
 * methods forward to the probe list.
 */
using ZennoRia.Controls;
using ZennoRia.Defects;
using ZennoRia.Modules.Visualizations;
using ZennoRia.PublicAPI;
using ZennoRia.RegressionTesting;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ValriVik;
using MiraRa;
using MiraRa._3D;
using SYTAREX;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static SYTAREX.UI.Services.StaticLocalization;

namespace ZennoRia
{
    public partial class BeamToolView : UserControl, IMessageFilter, IBeamTool
    {
        /// <summary>
        /// Standard Windows message codes for the vertical wheel (0x020A = 522) and the horizontal
        /// wheel (0x020E = 526), matching the IMessageFilter the class implements.
        /// </summary>
        private const int WM_MOUSEWHEEL = 522;
        private const int WM_MOUSEHWHEEL = 526;

        /// <summary>
        /// Command-line arguments handed in by the host; _OnLoad passes them to the
        /// regression-testing helpers, which read them for a silent-test flag and other options.
        /// </summary>
        public string[] ProgramArgs;
        private RecentFileList srvRecentFileList;
        internal bool SuspendRender;
        private esgLayer layerPiece;
        private esgLayer layerProbe;
        private esgLayer layerDefects;
        private esgLayer layerTargets;
        private DrawingGallery _drawingGallery;
        private ESViewport viewport3D;
        /// <summary>
        /// Created empty in _OnLoad, so it is null until the load sequence has run.
        /// </summary>
        private Dictionary<ProbeBase, esgGraphic> _overlays;
        private bool _ShowGrid;
        private bool _ShowGridAxis;
        internal string _ActiveDrawing;
        /// <summary>
        /// Startup workspace path; _OnLoad opens it only when it is non-blank and the file exists,
        /// and otherwise creates a new workspace.
        /// </summary>
        private bool isHosted;
        private string startupWorkspace;

        private SuperTooltip toolTips;
        private ContextMenuStrip menuUndo;
        private ContextMenuStrip menuDraw;
        private SaveFileDialog dlgExportDrawing;
        internal RecentItemsService recentInstruments;
        private SaveFileDialog dlgFileSave;
        private HelpProvider theHelpProvider;
        private Timer timerHASPCheck;
        private SaveFileDialog dlgExportDXF;
        private PlasticMenuStrip menuMain;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem cmdFileNewWorkspace;
        private ToolStripMenuItem mnuFileOpenWorkspace;
        private ToolStripMenuItem cmdFilesRecentWorkspaces;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem mnuFileSaveWorkspace;
        private ToolStripMenuItem cmdFileSaveAs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuFilePageSetup;
        private ToolStripMenuItem mnuFilePrint;
        private ToolStripMenuItem mnuFilePrintPreview;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem mnuFileImport;
        private ToolStripMenuItem cmdFileImportDXF;
        private ToolStripMenuItem mnuFileImportKXL;
        private ToolStripMenuItem probeToolStripMenuItem;
        private ToolStripMenuItem mnuFileImportGeometries;
        private ToolStripMenuItem mnuFileImportCreaform;
        private ToolStripMenuItem mnuFileExport;
        private ToolStripMenuItem mnuFileExportAutodesk;
        private ToolStripMenuItem mnuExportInstrumentConfiguration;
        private ToolStripMenuItem cmdFileExportDrawing;
        private ToolStripMenuItem cmdFileExportDXF;
        private ToolStripMenuItem mnuFileExportTDScan;
        private ToolStripMenuItem mnuFileExportGeometries;
        private ToolStripMenuItem mnuFileExportSVG;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem mnuFileReport;
        private ToolStripMenuItem mnuFileDocInfo;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuFileExit;
        private ToolStripMenuItem mnuEdit;
        private ToolStripMenuItem mnuEditUndo;
        private ToolStripMenuItem mnuEditRedo;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem mnuSnapshot;
        private ToolStripMenuItem mnuSnapshotImage;
        private ToolStripMenuItem mnuSnapshotMetafile;
        private ToolStripMenuItem mnuDrawingSet;
        private ToolStripMenuItem mnuDrawingSetAdd;
        private ToolStripMenuItem mnuDrawingSetRemove;
        private ToolStripMenuItem mnuDrawingSetProperties;
        private ToolStripMenuItem mnuTools;
        private ToolStripMenuItem mnuToolsCommandPrompt;
        private ToolStripMenuItem cmdToolsGeometryInspector;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem cmdToolConvertSimplePieceToCustom;
        private ToolStripMenuItem cmdToolsDeleteDuplicateGeometries;
        private ToolStripMenuItem mnuToolsConstructTopView;
        private ToolStripMenuItem mnuToolsSimplifyPolyline;
        private ToolStripMenuItem mnuToolsZonalCalibrationBlockDesigner;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuToolsAddOnManager;
        private ToolStripMenuItem cmdOptions;
        private ToolStripMenuItem mnuHelp;
        private ToolStripMenuItem mhuHelpContents;
        private ToolStripMenuItem mnuHelpIndex;
        private ToolStripMenuItem cmdHelpApplicationTips;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem cmdHelpUpdate;
        private ToolStripMenuItem cmdHelpReleaseHistory;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem cmdHelpSupport;
        private ToolStripMenuItem cmdHelpDeactivate;
        private ToolStripMenuItem cmdHelpLocalization;
        private ToolStripMenuItem mnuAdmin;
        private ToolStripMenuItem cmdSetScreenshotSize;
        private ToolStripMenuItem cmdAdminScreen1024x768;
        private ToolStripMenuItem cmdAdminScreen1280x1024;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mnuHelpAbout;
        private ToolStripSplitButton cmdEditRedo;
        private PlasticToolStrip toolBar;
        private ToolStripButton cmdWorkspaceNew;
        private ToolStripButton cmdWorkspaceLoad;
        private ToolStripButton cmdWorkspaceSave;
        private ToolStripSplitButton cmdSnapShot;
        private ToolStripMenuItem cmdSnapshotImage;
        private ToolStripMenuItem cmdSnapshotMetafile;
        private ToolStripLabel toolStripLabel4;
        private ToolStripDropDownButton cmdDrawingCurrent;
        private ToolStripLabel sepDrawing;
        private ToolStripButton cmdFileReport;
        private ToolStripButton cmdFileDocInfo;
        private ToolStripButton cmdShowDefectTable;
        private ToolStripLabel toolStripLabel3;
        private ToolStripSplitButton cmdInstrument;
        private ToolStripMenuRecentItem toolStripMenuRecentItem1;
        private ToolStripMenuRecentItem toolStripMenuRecentItem2;
        private ToolStripMenuRecentItem toolStripMenuRecentItem3;
        private ToolStripMenuRecentItem toolStripMenuRecentItem4;
        private ToolStripMenuRecentItem toolStripMenuRecentItem5;
        private ToolStripLabel toolStripLabel2;
        private ToolStripButton cmdWeldProperties;
        private ToolStripLabel sepPiece;
        private ToolStripDropDownButton cmdAddProbe;
        private ToolStripLabel sepUndo;
        private ToolStripSplitButton cmdEditUndo;
        private ToolStripButton cmdToolZoomOut;
        private ToolStripButton cmdToolZoomIn;
        private ToolStripButton cmdZoomSelected;
        private ToolStripButton cmdToolWindow;
        private ToolStripButton cmdToolZoomFit;
        private ToolStripButton cmdToolPan;
        private ToolStripLabel toolStripSeparator7;
        private ToolStripButton cmdView3D;
        private ToolStripButton cmdViewTop;
        private ToolStripButton cmdViewSide;
        private ToolStripLabel toolStripLabel1;
        private ToolStripDropDownButton cmdProbeBarState;
        private ToolStripMenuItem cmdProbeBarStateCompact;
        private ToolStripMenuItem cmdProbeBarShowAllProbes;
        private ToolStripMenuItem cmdProbeBarHideAllProbes;
        private ToolStripMenuItem cmdProbeBarStateSide;
        private PlasticStatusStrip theSatusBar;
        private ToolStripProgressBar Progress;
        private ToolStripStatusLabel lblPrompt;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel lblPosition;
        private ToolStripStatusLabel lblUnit;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ProbeList probeList;
        public CADSurface CadSurface;
        private ToolStripSplitButton cmdPieceType;
        private ToolStripButton cmdCalBlockProperties;
        private ToolStripMenuItem mnuHelpFastSupport;
        private ToolStripMenuItem mnuFileExportSTEP;
        private ToolStripSplitButton cmdAnimation;
        private ToolStripMenuItem mnuHelpCopySetupURL;
        private ToolStripMenuItem mnuFileImportImage;
        private ToolStripMenuItem cmdOnScale;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem cmdTest;
        private ToolStripMenuItem beamTreeDebugToolStripMenuItem;

        /// <summary>
        /// Win32 call that shows or hides one scroll bar of the window with the given handle; wBar
        /// selects which bar.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowScrollBar")]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        /// <summary>
        /// Win32 call that returns the handle of the window at a screen point, or IntPtr.Zero when
        /// there is none.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(Point pt);

        /// <summary>
        /// Win32 call that sends a message directly to a window procedure and waits for it to
        /// return, for example to forward a wheel message to the window found by WindowFromPoint.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        /// <summary>
        /// Raised for workspace changes by the code of this partial class; subscribers attach
        /// through this event.
        /// </summary>
        public event WorkspaceChangedDelegate WorkspaceChanged;

        //>================================================================================
        #region HasPnet / HASP key Stuff

        UserControl panelHardLocked = null;

        #endregion

        internal string mstrFileName = "";

        internal bool _IsHASPLocked = true;

        bool _showPieceDimensions = true;
        bool _showPieceIndexOffset = true;
        bool _ShowRuler = true;

        /// <summary>
        /// Initialized, OnLoadHappened and Loaded together decide when _OnLoad may run: the first
        /// two are its preconditions, and Loaded keeps it from running twice.
        /// </summary>
        bool Initialized = false;
        bool OnLoadHappened = false;
        bool Loaded = false;

        //blacklisting stuff
        HASPBlacklistState _blacklistState = HASPBlacklistState.NotChecked;
        string _haspBlacklistMessage = "";

        //MoreSlow
        SceneGeometryWorkspace _lastScene = null;
        /// <summary>
        /// Only used for testing speed of my new custom scene builder
        /// </summary>
        SceneGeometryWorkspace _sceneCache = null;
        private long RenderID = 0;

        /// <summary>
        /// Maps a graphic to the action called whenever the render surface reports that graphic as
        /// changed; graphics with no entry are not called back.
        /// </summary>
        public Dictionary<esgGraphic, Action<esgGraphic>> editableGraphics = new Dictionary<esgGraphic, Action<esgGraphic>>();

        /// <summary>
        /// Container for designer-created components; _OnLoad passes it to LocalizeComponents so
        /// non-control components get localized text as well.
        /// </summary>
        private IContainer components = null;

        public BeamToolView()
        {
            InitializeComponent();
            // Initialize guards itself with the Initialized flag, so a later call from
            // LoadAsControl does nothing once this one has finished.
            Initialize();
        }


        public void Initialize()
        {
            // Makes repeated calls harmless, because both the constructor and LoadAsControl call
            // this method.
            if (Initialized) return;
            try
            {
                // The render hack stays disabled for the whole setup; the finally block turns it
                // back on and marks the control initialized even when a step throws, so the flags
                // never stay half set.
                Controller.DisableRenderHack = true;
                LoadAppSettings();
                Controller.InitController(this);
                // 3D extrusion failures are reported through the controller's exception handler,
                // with the failing graphic's XML attached, or an empty string when no graphic is
                // given.
                SceneBuilder3D.OnException += (Exception ex, esgGraphic grf) => Controller.HandleException("Failure in 3D extrusion", ex, false, grf?.ToXMLString() ?? "");
                CadSurface.RenderSurface.GeometriesChanged2 += RenderSurface_GeometriesChanged2;
                Controller._VisualizationManager.ProgressChanged += _VisualizationManager_ProgressChanged;
                StaticReference.Materials = MaterialsHelper.GetCatalogMaterialsXML();
                StaticReference.UserMaterials = MaterialsHelper.GetUserMaterialsXML();
                // The test and beam-tree debug menu items are shown only when a debugger is
                // attached at startup.
                cmdTest.Visible = Debugger.IsAttached;
                beamTreeDebugToolStripMenuItem.Visible = Debugger.IsAttached;
                // The two handlers subscribed above are detached on dispose, so the render surface
                // and visualization manager stop calling into a disposed control.
                Disposed += (o, e) =>
                {
                    CadSurface.RenderSurface.GeometriesChanged2 -= RenderSurface_GeometriesChanged2;
                    Controller._VisualizationManager.ProgressChanged -= _VisualizationManager_ProgressChanged;
                };
            }
            finally
            {
                Controller.DisableRenderHack = false;
                Initialized = true;
            }
        }

        /// <summary>
        /// Entry point for hosting the view inside another application: it sets up culture, product
        /// registry values and localization from the given install folder before initializing.
        /// </summary>
        public void LoadAsControl(string beamToolPath)
        {
            // Fixes the current culture to en-US so that numbers are formatted and parsed the same
            // way whatever the host machine's settings are.
            Application.CurrentCulture = new System.Globalization.CultureInfo("en-US", true);
            Assembly a = typeof(BeamToolView).Assembly;
            sytarexRegistry.ProductName = a.GetProductName();
            sytarexRegistry.CompanyName = a.GetCompanyName();
            sytarexRegistry.ProductVersion = a.GetProductVersion();
            sytarexRegistry.StartupPath = beamToolPath;
            sytarexRegistry.ExecutablePath = Path.Combine(beamToolPath, "BeamTool.exe");
            string locPath = Path.Combine(beamToolPath, "BeamTool.xmloc");
            // Loads the locale file from the install folder, using the saved "Locale" setting or
            // "English" when none has been stored.
            StaticLocalization.LoadLocale(locPath, sytarexRegistry.AppSetting.Load("Locale", "English", ""));

            Initialize();
            // If the control's OnLoad already fired before this call, the deferred load sequence
            // runs now instead of waiting.
            if (OnLoadHappened) _OnLoad();
        }

        /// <summary>
        /// Cancels the form close when SaveChanges returns false, and persists display and app
        /// settings only when the close goes ahead.
        /// </summary>
        private void ParentFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!SaveChanges())
            {
                e.Cancel = true; //<<<Prevent Close
            }
            else
            {
                SaveDisplaySettings();
                SaveAppSettings();
            }
        }

        /// <summary>
        /// Not an override: it is internal, runs the base key handling first, and passes the key to
        /// the CAD surface only if nothing has handled it yet.
        /// </summary>
        internal void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                CadSurface.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Handles changes on the render surface in two passes: defect graphics first, then any
        /// graphic that has a callback in editableGraphics, so a graphic can be handled by both.
        /// </summary>
        private void RenderSurface_GeometriesChanged2(object sender, string Caption, bool GeometryChanged, IEnumerable<esgGraphic> graphics)
        {
            // Materialized with ToList so that the filter is evaluated once for both the Any check
            // and the loop.
            var defectGrfs = graphics.Where(grf => grf.TagObject is Defect).ToList();
            if(defectGrfs.Any())
            {
                foreach (var grf in defectGrfs)
                {
                    var defect = grf.TagObject as Defect;
                    defect.HandleGrfChanged(grf);
                }
                // The defect editor refresh and the render request happen once per event, after
                // all changed defects are updated, not once per defect.
                Controller.DefectEditor.UpdateAll();
                Controller.RequestRender();
            }
            foreach (var grf in graphics)
                if (editableGraphics.ContainsKey(grf))
                    editableGraphics[grf](grf);
        }

        /// <summary>
        /// The progress bar is shown on every report and hidden only at exactly 100 percent; a run
        /// that stops below 100 leaves it visible.
        /// </summary>
        private void _VisualizationManager_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Progress.Visible = true;
            renderBox_ProgressChanged(e.ProgressPercentage);
            if (e.ProgressPercentage == 100)
            {
                Progress.Visible = false;
            }
        }

        /// <summary>
        /// Sets OnLoadHappened first, so LoadAsControl can run the load sequence later if this
        /// control is not yet initialized.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnLoadHappened = true;
            if (Initialized) _OnLoad();
        }

        /// <summary>
        /// I made this because the Initialized function may not be complete, due to it's pseudo asynch completion.
        /// I need to be sure when OnLoad is called to call everything if I wish to use OnLoad more.
        /// </summary>
        private void _OnLoad() {
            // Set before any work, so a second call returns at once, even one made while this
            // sequence is still running.
            if (Loaded) return;
            Loaded = true;
            // Everything below is skipped in the designer, so no form hooks, galleries or
            // workspace loading happen at design time.
            if (!this.IsDesignerHosted())
            {
                if (ParentForm != null)
                {
                    ParentForm.FormClosing += new FormClosingEventHandler(ParentFormClosing);
                }
                // Startup tips are shown only when the saved setting allows it, defaulting to on,
                // and IsInternal is true.
                if (sytarexRegistry.AppSetting.LoadBool("ShowTipsOnStartup", true, "") && IsInternal)
                {
                    ShowApplicationTips();
                }

                CadSurface.Dock = DockStyle.Fill;

                menuMain.SetBestUnicodeFont();
                theSatusBar.SetBestUnicodeFont();
                toolBar.SetBestUnicodeFont();

                _drawingGallery = new DrawingGallery();
                cmdDrawingCurrent.DropDown = _drawingGallery;
                CadSurface.BringToFront();

                // The recent-file list drives the Recent Workspaces menu and calls OpenRecentFile
                // when an entry is picked.
                srvRecentFileList = new RecentFileList(cmdFilesRecentWorkspaces);
                srvRecentFileList.OpenRecentFile += new OpenRecentFileHandler(OpenRecentFile);

                // Sets the shared renderer for all tool strips, then hands the same instance to
                // the status bar.
                ToolStripManager.Renderer = new PlasticToolStripRenderer();
                theSatusBar.Renderer = ToolStripManager.Renderer;
                Controller.Document.SubjectPiece.TopViewGeometryLayers.AxisYLabel = "Z";
                LocalizeControls(this, toolTips);
                LocalizeComponents(components);
                #region Piece Type Gallery
                // Gallery keys come back through OnPieceTypeClicked, which parses them as
                // PieceTypeEnum names.
                cmdPieceType.DropDown = GalleryConstructor.PieceModeGallery(OnPieceTypeClicked);
                #endregion
                #region probe gallery
                CadSurface.DefaultGraphicProperties.ExtrudeFrom = ExtrudeFromModes.Front;
                CadSurface.StartToolArrow();
                CadSurface.BringToFront();
                CadSurface.Dock = DockStyle.Fill;
                // The surface starts on the side-view geometry layers of the subject piece.
                CadSurface.GeometryLayers = Controller.Document.SubjectPiece.SideViewGeometryLayers;
                _overlays = new Dictionary<ProbeBase, esgGraphic>();

                GalleryDropDown probeGallery = new GalleryDropDown();
                // Each key given to AddItem ("PA", "DUALPA", "TOFD", "UT") must match a ProbeTypes
                // member name, because OnAddProbe parses it with Enum.TryParse and ignores keys
                // that fail.
                probeGallery.AddItem("PA", GetLocalizedString("$1251 Phased Array"),
                    GetLocalizedString("$1252 PA probe consists of many small elements, each of which can be pulsed separately."),
                    Properties.Resources.ProbePA);
                probeGallery.AddItem("DUALPA", GetLocalizedString("$2238 Dual Phased Array"),
                    GetLocalizedString("$2239 Dual phased array is for use with wedges that contain a seperate transmit and recieve transducer."),
                    Properties.Resources.ProbePADual);
                probeGallery.AddItem("TOFD", GetLocalizedString("$1253 Time-of-Flight Diffraction"),
                    GetLocalizedString("$1254 This method relies on the diffraction of ultrasonic energies of internal structures  in the part using a pair of probes."),
                    Properties.Resources.ProbeTOFD);
                probeGallery.AddItem("UT", GetLocalizedString("$1255 Conventional UT"),
                    GetLocalizedString("$1256 A conventional probe uses a single transducer in a pulse echo configuration."),
                    Properties.Resources.ProbeUT);
                probeGallery.ItemClicked += new ItemClickedHandler(OnAddProbe);
                cmdAddProbe.DropDown = probeGallery;
                #endregion

                #region Animation Control Stuff
                // The controller's animation control is hosted in a ToolStripControlHost inside a
                // drop-down, with zero margins and padding, so it opens under the animation split
                // button; the minimum size keeps it at 200 by 130 or larger.
                var AnimationCtrl = Controller._AnimationControl;
                LocalizeControls(AnimationCtrl, AnimationCtrl.superTooltip1);
                AnimationCtrl.Width = 200;
                AnimationCtrl.Height = 130;
                AnimationCtrl.MinimumSize = new Size(200, 130);
                AnimationCtrl.Visible = true;
                AnimationCtrl.SetExternalPlayPauseButton(cmdAnimation);
                ToolStripControlHost SCTemp = new ToolStripControlHost(AnimationCtrl);
                SCTemp.Margin = Padding.Empty;
                SCTemp.Padding = Padding.Empty;
                ToolStripDropDown AnimationSelect = new ToolStripDropDown();
                AnimationSelect.Margin = Padding.Empty;
                AnimationSelect.Padding = Padding.Empty;
                AnimationSelect.Items.Add(SCTemp);
                cmdAnimation.DropDown = AnimationSelect;
                #endregion
                UpdateProbeListState();
                // The undo history is started before Changed is cleared, so startup setup is
                // neither undoable nor counted as an unsaved change.
                Controller.UndoInit();
                Controller.Document.Changed = false;
                CadSurface.ShowNextGenFeatures = Controller.ShowNextGenTools;
                // Menu, toolbar and status bar begin disabled here; the code in this file does not
                // enable them again.
                toolBar.Enabled = false;
                menuMain.Enabled = false;
                theSatusBar.Enabled = false;
                // The save dialog opens in the last folder used, falling back to the controller's
                // data path.
                dlgFileSave.InitialDirectory = sytarexRegistry.AppSetting.Load("LastOpenFolder", Controller.DataPath, "");
                InitFormOptions();
                UpdateReadoutUnits();
                DoVerifyLicense();

                // Setting _ViewMode stores the mode in the controller and broadcasts an update to
                // all probes; the side-view click handler runs right after it.
                _ViewMode = ViewModes.Top;
                cmdViewSide_Click(null, null);
                if (IsInternal)
                {
                    // Only a silent-test flag in ProgramArgs turns on regression-testing mode; the
                    // full arguments are parsed afterward, once a workspace is loaded.
                    if (RegressionTesting.RegressionTesting.IsSilentTest(ProgramArgs))
                        Controller.IsRegressionTesting = true;
                    if (string.IsNullOrWhiteSpace(startupWorkspace) || !File.Exists(startupWorkspace))
                    {
                        WorkspaceNew();
                    }
                    else
                    {
                        // The startup file becomes the current file only when opening it succeeds.
                        if (WorkspaceOpen(GetXmlDocument(new FileInfo(startupWorkspace))))
                        {
                            SetCurrentFile(startupWorkspace);
                        }
                    }
                    RegressionTesting.RegressionTesting.ParseProgramArgs(ProgramArgs);
                }
                else
                {
                    // When IsInternal is false, no workspace is created or opened; only the
                    // drawing for an empty name is activated.
                    ActivateDrawing("");
                }
            }
        }

        /// <summary>
        /// Unknown keys are ignored; for a valid key the mode changes first and the undo snapshot
        /// is taken next, so the snapshot holds the new piece type.
        /// </summary>
        private void OnPieceTypeClicked(object sender, string key)
        {
            PieceTypeEnum pm;
            if (Enum.TryParse(key, out pm))
            {
                SetPieceMode(pm);
                Controller.UndoSnapshot("Change Piece Type");
            }
        }



        /// <summary>
        /// Keys that do not parse as a ProbeTypes name add nothing.
        /// </summary>
        private void OnAddProbe(object sender, string key)
        {
            ProbeTypes t;
            if (Enum.TryParse(key, out t))
            {
                AddProbe(t);
            }
        }

        #region Form & Controls Accessors
        public bool ShowMenubar
        {
            get { return menuMain.Visible; }
            set { menuMain.Visible = value; }
        }

        public bool ShowToolbar
        {
            get { return toolBar.Visible; }
            set { toolBar.Visible = value; }
        }
        public bool ShowStatusbar
        {
            get { return theSatusBar.Visible; }
            set { theSatusBar.Visible = value; }
        }
        /// <summary>
        /// The setter turns the CAD toolbar and the command line on or off together, but the getter
        /// reports only the toolbar.
        /// </summary>
        public bool ShowCADToolbar
        {
            get => CadSurface.ShowToolbar;
            set
            {
                CadSurface.ShowToolbar = value;
                CadSurface.ShowCLI = value;
            }
        }

        public ProbeList ProbeList { get => probeList; }
        #endregion

        #region ViewMode

        /// <summary>
        /// The view mode lives in the controller, not in this control; each assignment broadcasts a
        /// full update to the probe list, even when the value does not change.
        /// </summary>
        private ViewModes _ViewMode
        {
            get
            {
                return Controller.ViewMode;
            }
            set
            {
                Controller.ViewMode = value;
                BroadcastUpdateAll();
            }
        }
        #endregion
        #region geometry update functions
        /// <summary>
        /// Each Broadcast method passes its probe argument, null by default, straight to the probe
        /// list.
        /// </summary>
        public void BroadcastUpdateAll(ProbeBase probe = null)
        {
            probeList.BroadcastUpdateAll(probe);
        }
        public void BroadcastUpdatePropertyBounds(ProbeBase probe = null)
        {
            probeList.BroadcastUpdatePropertyBounds(probe);
        }
        public void BroadcastUpdateCalculatedProperties(ProbeBase probe = null)
        {
            probeList.BroadcastUpdateCalculatedProperties(probe);
        }
        public void BroadcastUpdateReadouts(ProbeBase probe = null)
        {
            probeList.BroadcastUpdateReadouts(probe);
        }
        public void BroadcastUpdateCalculatedBeams(ProbeBase probe = null)
        {
            probeList.BroadcastUpdateCalculatedBeams(probe);
        }

        public void CloseProbePropertyPopovers()
        {
            probeList.CloseProbePropertyPopovers();
        }

        #region velocity string parsers
        #endregion
        #endregion
        #region File I/O

        /// <summary>
        /// Unsaved changes are handled first, and a refusal aborts the open; a missing file is
        /// reported and removed from the recent list instead of being opened.
        /// </summary>
        private void OpenRecentFile(string FileName)
        {
            if (!SaveChanges()) return;
            if (!File.Exists(FileName))
            {
                MessageBox.Show(this, FileName + "\r\nCannot be found.", "Open File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                srvRecentFileList.RemoveRecentFile(FileName);
            }
            else
            {
                if (WorkspaceOpen(GetXmlDocument(new FileInfo(FileName))))
                {
                    SetCurrentFile(FileName);
                }
            }
        }
        #endregion
        #region Piece parameters


        /// <summary>
        /// Copies the dimension and index-offset display flags from this view into the document's
        /// subject piece; LoadPieceParameters copies them the other way.
        /// </summary>
        private void UpdatePieceParameters()
        {
            SubjectPiece p = Controller.Document.SubjectPiece;
            p.ShowPieceThickness = ShowPieceDimensions;
            p.ShowIndexOffset = ShowPieceIndexOffset;
        }

        /// <summary>
        /// Writes the backing fields directly rather than through the properties, so loading values
        /// from the piece does not trigger a render.
        /// </summary>
        private void LoadPieceParameters()
        {
            _showPieceDimensions = Controller.Document.SubjectPiece.ShowPieceThickness;
            _showPieceIndexOffset = Controller.Document.SubjectPiece.ShowIndexOffset;
        }

        /// <summary>
        /// Refreshes the zonal calibration block editor only when the piece has an advanced weld
        /// and the editor exists and is visible; otherwise it does nothing.
        /// </summary>
        public void UpdateZonalCalBlockForm()
        {
            if (Controller.Document.SubjectPiece.HasAdvancedWeld && Controller.ZonalCalBlockEditor != null && Controller.ZonalCalBlockEditor.Visible)
                Controller.ZonalCalBlockEditor.CopyModelToView();
        }

        /// <summary>
        /// Changes the document's piece mode and then refreshes the UI to match; it takes no undo
        /// snapshot, which OnPieceTypeClicked adds itself.
        /// </summary>
        public void SetPieceMode(PieceTypeEnum PieceMode)
        {
            Controller.Document.SubjectPiece.PieceMode = PieceMode;
            UpdatePieceMode();
        }

        /// <summary>
        /// Each assignment re-renders, even when the value does not change; the piece itself is
        /// updated separately by UpdatePieceParameters.
        /// </summary>
        public bool ShowPieceDimensions
        {
            get { return _showPieceDimensions; }
            set
            {
                _showPieceDimensions = value;
                Render();
            }
        }

        public bool ShowPieceIndexOffset
        {
            get { return _showPieceIndexOffset; }
            set
            {
                _showPieceIndexOffset = value;
                Render();
            }
        }
        #endregion

        #region Gadolinium Setup
        #endregion

        private bool _isUndoDoingSnapshot = false;
    }
}
