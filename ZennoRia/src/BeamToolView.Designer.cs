namespace ZennoRia
{
    partial class BeamToolView
    {
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamToolView));
            MiraRa.esgGraphic esgGraphic1 = new MiraRa.esgGraphic();
            this.menuUndo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdEditUndo = new System.Windows.Forms.ToolStripSplitButton();
            this.cmdEditRedo = new System.Windows.Forms.ToolStripSplitButton();
            this.menuDraw = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dlgExportDrawing = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.menuMain = new SYTAREX.UI.Plastic.PlasticMenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileNewWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileOpenWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFilesRecentWorkspaces = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileSaveWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileImportDXF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportKXL = new System.Windows.Forms.ToolStripMenuItem();
            this.probeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportGeometries = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportCreaform = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileImportImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportAutodesk = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportInstrumentConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileExportDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdFileExportDXF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportTDScan = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportGeometries = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportSVG = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileExportSTEP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFileDocInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSnapshot = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnapshotImage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSnapshotMetafile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawingSet = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawingSetAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawingSetRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawingSetProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsCommandPrompt = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolsGeometryInspector = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdToolConvertSimplePieceToCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdToolsDeleteDuplicateGeometries = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsConstructTopView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsSimplifyPolyline = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuToolsZonalCalibrationBlockDesigner = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdOnScale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuToolsAddOnManager = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdTest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mhuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpApplicationTips = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdHelpUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpReleaseHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpCopySetupURL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdHelpSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpFastSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpDeactivate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdHelpLocalization = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdSetScreenshotSize = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdAdminScreen1024x768 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdAdminScreen1280x1024 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.CadSurface = new MiraRa.CADSurface();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdProbeBarShowAllProbes = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdProbeBarHideAllProbes = new System.Windows.Forms.ToolStripMenuItem();
            this.timerHASPCheck = new System.Windows.Forms.Timer(this.components);
            this.dlgExportDXF = new System.Windows.Forms.SaveFileDialog();
            this.theSatusBar = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.Progress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblPrompt = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblUnit = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolBar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdWorkspaceNew = new System.Windows.Forms.ToolStripButton();
            this.cmdWorkspaceLoad = new System.Windows.Forms.ToolStripButton();
            this.cmdWorkspaceSave = new System.Windows.Forms.ToolStripButton();
            this.sepUndo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.cmdDrawingCurrent = new System.Windows.Forms.ToolStripDropDownButton();
            this.sepDrawing = new System.Windows.Forms.ToolStripLabel();
            this.cmdPieceType = new System.Windows.Forms.ToolStripSplitButton();
            this.cmdCalBlockProperties = new System.Windows.Forms.ToolStripButton();
            this.cmdWeldProperties = new System.Windows.Forms.ToolStripButton();
            this.sepPiece = new System.Windows.Forms.ToolStripLabel();
            this.cmdInstrument = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuRecentItem1 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem2 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem3 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem4 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem5 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.cmdAddProbe = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdFileDocInfo = new System.Windows.Forms.ToolStripButton();
            this.cmdFileReport = new System.Windows.Forms.ToolStripButton();
            this.cmdShowDefectTable = new System.Windows.Forms.ToolStripButton();
            this.cmdSnapShot = new System.Windows.Forms.ToolStripSplitButton();
            this.cmdSnapshotImage = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdSnapshotMetafile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.cmdToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.cmdZoomSelected = new System.Windows.Forms.ToolStripButton();
            this.cmdToolWindow = new System.Windows.Forms.ToolStripButton();
            this.cmdToolZoomFit = new System.Windows.Forms.ToolStripButton();
            this.cmdToolPan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripLabel();
            this.cmdView3D = new System.Windows.Forms.ToolStripButton();
            this.cmdViewTop = new System.Windows.Forms.ToolStripButton();
            this.cmdViewSide = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdProbeBarState = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdProbeBarStateCompact = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdProbeBarStateSide = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdAnimation = new System.Windows.Forms.ToolStripSplitButton();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.probeList = new ZennoRia.UTObjects.Base.ProbeList();
            this.recentInstruments = new SYTAREX.UI.RecentItemsService(this.components);
            this.beamTreeDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuMain.SuspendLayout();
            this.theSatusBar.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuUndo
            // 
            this.menuUndo.Name = "menuUndo";
            this.menuUndo.OwnerItem = this.cmdEditRedo;
            this.menuUndo.Size = new System.Drawing.Size(61, 4);
            this.toolTips.SetToolTipImage(this.menuUndo, null);
            // 
            // cmdEditUndo
            // 
            this.cmdEditUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditUndo.DropDown = this.menuUndo;
            this.cmdEditUndo.Image = global::ZennoRia.Properties.Resources.Edit_Undo;
            this.cmdEditUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditUndo.Name = "cmdEditUndo";
            this.cmdEditUndo.Size = new System.Drawing.Size(32, 22);
            this.cmdEditUndo.Text = "toolStripSplitButton1";
            this.toolTips.SetToolTipImage(this.cmdEditUndo, null);
            this.cmdEditUndo.ButtonClick += new System.EventHandler(this.mnuEditUndo_Click);
            this.cmdEditUndo.DropDownOpening += new System.EventHandler(this.cmdEditUndo_BeforeDropDownMenu);
            // 
            // cmdEditRedo
            // 
            this.cmdEditRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdEditRedo.DropDown = this.menuUndo;
            this.cmdEditRedo.Image = global::ZennoRia.Properties.Resources.Edit_Redo;
            this.cmdEditRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdEditRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdEditRedo.Name = "cmdEditRedo";
            this.cmdEditRedo.Size = new System.Drawing.Size(32, 22);
            this.cmdEditRedo.Text = "toolStripSplitButton2";
            this.toolTips.SetToolTipImage(this.cmdEditRedo, null);
            this.cmdEditRedo.ButtonClick += new System.EventHandler(this.mnuEditRedo_Click);
            this.cmdEditRedo.DropDownOpening += new System.EventHandler(this.cmdEditRedo_BeforeDropDownMenu);
            // 
            // menuDraw
            // 
            this.menuDraw.MaximumSize = new System.Drawing.Size(135, 0);
            this.menuDraw.Name = "menuDraw";
            this.menuDraw.Size = new System.Drawing.Size(61, 4);
            this.toolTips.SetToolTipImage(this.menuDraw, null);
            // 
            // dlgExportDrawing
            // 
            this.dlgExportDrawing.DefaultExt = "jpg";
            this.dlgExportDrawing.Filter = "Image (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|GIF (*.gif)|*.gif|Windows" +
    " Metafile (*.wmf)|*.wmf|Enhanced Metafile (*.emf)|*.emf";
            this.dlgExportDrawing.FilterIndex = 2;
            this.dlgExportDrawing.Tag = "";
            this.dlgExportDrawing.Title = "Export Image";
            // 
            // dlgFileSave
            // 
            this.dlgFileSave.AutoUpgradeEnabled = false;
            this.dlgFileSave.DefaultExt = "ebwk";
            this.dlgFileSave.Filter = "Northwind Beam Workspace file (*.ebwk)|*.ebwk";
            this.dlgFileSave.Title = "Save Workspace";
            // 
            // theHelpProvider
            // 
            this.theHelpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // menuMain
            // 
            this.menuMain.ClickThrough = true;
            this.menuMain.Enabled = false;
            this.menuMain.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuMain.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuDrawingSet,
            this.mnuTools,
            this.mnuHelp});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.menuMain.ShowButtonAlways = true;
            this.theHelpProvider.SetShowHelp(this.menuMain, true);
            this.menuMain.Size = new System.Drawing.Size(1158, 24);
            this.menuMain.SuppressHighlighting = false;
            this.menuMain.TabIndex = 2;
            this.menuMain.Text = "menuStrip1";
            this.toolTips.SetToolTipImage(this.menuMain, null);
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileNewWorkspace,
            this.mnuFileOpenWorkspace,
            this.cmdFilesRecentWorkspaces,
            this.toolStripMenuItem6,
            this.mnuFileSaveWorkspace,
            this.cmdFileSaveAs,
            this.toolStripSeparator1,
            this.mnuFilePageSetup,
            this.mnuFilePrint,
            this.mnuFilePrintPreview,
            this.toolStripMenuItem4,
            this.mnuFileImport,
            this.mnuFileExport,
            this.toolStripMenuItem5,
            this.mnuFileReport,
            this.mnuFileDocInfo,
            this.toolStripMenuItem1,
            this.mnuFileExit});
            this.mnuFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(76, 19);
            this.mnuFile.Text = "$1026 File";
            this.toolTips.SetToolTipImage(this.mnuFile, null);
            // 
            // cmdFileNewWorkspace
            // 
            this.cmdFileNewWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileNewWorkspace.Image")));
            this.cmdFileNewWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileNewWorkspace.Name = "cmdFileNewWorkspace";
            this.cmdFileNewWorkspace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.cmdFileNewWorkspace.Size = new System.Drawing.Size(255, 22);
            this.cmdFileNewWorkspace.Text = "$1214 New Workspace";
            this.toolTips.SetToolTipImage(this.cmdFileNewWorkspace, null);
            this.cmdFileNewWorkspace.Click += new System.EventHandler(this.cmdFileNewWorkspace_Click);
            // 
            // mnuFileOpenWorkspace
            // 
            this.mnuFileOpenWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileOpenWorkspace.Image")));
            this.mnuFileOpenWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileOpenWorkspace.Name = "mnuFileOpenWorkspace";
            this.mnuFileOpenWorkspace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuFileOpenWorkspace.Size = new System.Drawing.Size(255, 22);
            this.mnuFileOpenWorkspace.Text = "$1215 Open Workspace...";
            this.toolTips.SetToolTipImage(this.mnuFileOpenWorkspace, null);
            this.mnuFileOpenWorkspace.Click += new System.EventHandler(this.mnuFileOpenWorkspace_Click);
            // 
            // cmdFilesRecentWorkspaces
            // 
            this.cmdFilesRecentWorkspaces.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFilesRecentWorkspaces.Name = "cmdFilesRecentWorkspaces";
            this.cmdFilesRecentWorkspaces.Size = new System.Drawing.Size(255, 22);
            this.cmdFilesRecentWorkspaces.Text = "$1143 Recent Files";
            this.toolTips.SetToolTipImage(this.cmdFilesRecentWorkspaces, null);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(252, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem6, null);
            // 
            // mnuFileSaveWorkspace
            // 
            this.mnuFileSaveWorkspace.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileSaveWorkspace.Image")));
            this.mnuFileSaveWorkspace.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileSaveWorkspace.Name = "mnuFileSaveWorkspace";
            this.mnuFileSaveWorkspace.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuFileSaveWorkspace.Size = new System.Drawing.Size(255, 22);
            this.mnuFileSaveWorkspace.Text = "$1216 Save Workspace";
            this.toolTips.SetToolTipImage(this.mnuFileSaveWorkspace, null);
            this.mnuFileSaveWorkspace.Click += new System.EventHandler(this.mnuFileSaveWorkspace_Click);
            // 
            // cmdFileSaveAs
            // 
            this.cmdFileSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileSaveAs.Name = "cmdFileSaveAs";
            this.cmdFileSaveAs.Size = new System.Drawing.Size(255, 22);
            this.cmdFileSaveAs.Text = "$1117 Save Workspace As...";
            this.toolTips.SetToolTipImage(this.cmdFileSaveAs, null);
            this.cmdFileSaveAs.Click += new System.EventHandler(this.cmdFileSaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(252, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // mnuFilePageSetup
            // 
            this.mnuFilePageSetup.Image = global::ZennoRia.Properties.Resources.FilePageSetup;
            this.mnuFilePageSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePageSetup.Name = "mnuFilePageSetup";
            this.mnuFilePageSetup.Size = new System.Drawing.Size(255, 22);
            this.mnuFilePageSetup.Text = "$1397 Page Setup...";
            this.toolTips.SetToolTipImage(this.mnuFilePageSetup, null);
            this.mnuFilePageSetup.Click += new System.EventHandler(this.mnuFilePageSetup_Click);
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Image = global::ZennoRia.Properties.Resources.Print;
            this.mnuFilePrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrint.Name = "mnuFilePrint";
            this.mnuFilePrint.Size = new System.Drawing.Size(255, 22);
            this.mnuFilePrint.Text = "$1398 Print...";
            this.toolTips.SetToolTipImage(this.mnuFilePrint, null);
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFilePrintPreview
            // 
            this.mnuFilePrintPreview.Image = global::ZennoRia.Properties.Resources.FilePreview;
            this.mnuFilePrintPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFilePrintPreview.Name = "mnuFilePrintPreview";
            this.mnuFilePrintPreview.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mnuFilePrintPreview.Size = new System.Drawing.Size(255, 22);
            this.mnuFilePrintPreview.Text = "$1399 Print Preview...";
            this.toolTips.SetToolTipImage(this.mnuFilePrintPreview, null);
            this.mnuFilePrintPreview.Visible = false;
            this.mnuFilePrintPreview.Click += new System.EventHandler(this.mnuFilePrintPreview_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(252, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem4, null);
            // 
            // mnuFileImport
            // 
            this.mnuFileImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdFileImportDXF,
            this.mnuFileImportKXL,
            this.probeToolStripMenuItem,
            this.mnuFileImportGeometries,
            this.mnuFileImportCreaform,
            this.mnuFileImportImage});
            this.mnuFileImport.Image = global::ZennoRia.Properties.Resources.FileImport;
            this.mnuFileImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImport.Name = "mnuFileImport";
            this.mnuFileImport.Size = new System.Drawing.Size(255, 22);
            this.mnuFileImport.Text = "$1278 Import...";
            this.toolTips.SetToolTipImage(this.mnuFileImport, null);
            // 
            // cmdFileImportDXF
            // 
            this.cmdFileImportDXF.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileImportDXF.Name = "cmdFileImportDXF";
            this.cmdFileImportDXF.Size = new System.Drawing.Size(156, 22);
            this.cmdFileImportDXF.Text = "Autodesk...";
            this.toolTips.SetToolTipImage(this.cmdFileImportDXF, null);
            this.cmdFileImportDXF.Click += new System.EventHandler(this.cmdFileImportDXF_Click);
            // 
            // mnuFileImportKXL
            // 
            this.mnuFileImportKXL.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImportKXL.Name = "mnuFileImportKXL";
            this.mnuFileImportKXL.Size = new System.Drawing.Size(156, 22);
            this.mnuFileImportKXL.Text = "KXL...";
            this.toolTips.SetToolTipImage(this.mnuFileImportKXL, null);
            this.mnuFileImportKXL.Click += new System.EventHandler(this.mnuFileImportKXL_Click);
            // 
            // probeToolStripMenuItem
            // 
            this.probeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.probeToolStripMenuItem.Name = "probeToolStripMenuItem";
            this.probeToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.probeToolStripMenuItem.Text = "$1401 Probe...";
            this.toolTips.SetToolTipImage(this.probeToolStripMenuItem, null);
            this.probeToolStripMenuItem.Click += new System.EventHandler(this.probeToolStripMenuItem_Click);
            // 
            // mnuFileImportGeometries
            // 
            this.mnuFileImportGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImportGeometries.Name = "mnuFileImportGeometries";
            this.mnuFileImportGeometries.Size = new System.Drawing.Size(156, 22);
            this.mnuFileImportGeometries.Text = "$1467 Layers...";
            this.toolTips.SetToolTipImage(this.mnuFileImportGeometries, null);
            this.mnuFileImportGeometries.Click += new System.EventHandler(this.mnuFileImportGeometries_Click);
            // 
            // mnuFileImportCreaform
            // 
            this.mnuFileImportCreaform.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImportCreaform.Name = "mnuFileImportCreaform";
            this.mnuFileImportCreaform.Size = new System.Drawing.Size(156, 22);
            this.mnuFileImportCreaform.Text = "Creaform...";
            this.toolTips.SetToolTipImage(this.mnuFileImportCreaform, null);
            this.mnuFileImportCreaform.Visible = false;
            this.mnuFileImportCreaform.Click += new System.EventHandler(this.mnuFileImportCreaform_Click);
            // 
            // mnuFileImportImage
            // 
            this.mnuFileImportImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileImportImage.Name = "mnuFileImportImage";
            this.mnuFileImportImage.Size = new System.Drawing.Size(156, 22);
            this.mnuFileImportImage.Text = "Image...";
            this.toolTips.SetToolTipImage(this.mnuFileImportImage, null);
            this.mnuFileImportImage.Click += new System.EventHandler(this.mnuFileImportImage_Click);
            // 
            // mnuFileExport
            // 
            this.mnuFileExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileExportAutodesk,
            this.mnuExportInstrumentConfiguration,
            this.cmdFileExportDrawing,
            this.cmdFileExportDXF,
            this.mnuFileExportTDScan,
            this.mnuFileExportGeometries,
            this.mnuFileExportSVG,
            this.mnuFileExportSTEP});
            this.mnuFileExport.Image = global::ZennoRia.Properties.Resources.FileExport;
            this.mnuFileExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExport.Name = "mnuFileExport";
            this.mnuFileExport.Size = new System.Drawing.Size(255, 22);
            this.mnuFileExport.Text = "$1402 Export";
            this.toolTips.SetToolTipImage(this.mnuFileExport, null);
            // 
            // mnuFileExportAutodesk
            // 
            this.mnuFileExportAutodesk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportAutodesk.Name = "mnuFileExportAutodesk";
            this.mnuFileExportAutodesk.Size = new System.Drawing.Size(260, 22);
            this.mnuFileExportAutodesk.Text = "Autodesk...";
            this.toolTips.SetToolTipImage(this.mnuFileExportAutodesk, null);
            this.mnuFileExportAutodesk.Click += new System.EventHandler(this.mnuFileExportAutodesk_Click);
            // 
            // mnuExportInstrumentConfiguration
            // 
            this.mnuExportInstrumentConfiguration.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuExportInstrumentConfiguration.Name = "mnuExportInstrumentConfiguration";
            this.mnuExportInstrumentConfiguration.Size = new System.Drawing.Size(260, 22);
            this.mnuExportInstrumentConfiguration.Text = "$1404 Instrument Configuration...";
            this.toolTips.SetToolTipImage(this.mnuExportInstrumentConfiguration, null);
            this.mnuExportInstrumentConfiguration.Click += new System.EventHandler(this.mnuExportInstrumentConfiguration_Click);
            // 
            // cmdFileExportDrawing
            // 
            this.cmdFileExportDrawing.Image = ((System.Drawing.Image)(resources.GetObject("cmdFileExportDrawing.Image")));
            this.cmdFileExportDrawing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileExportDrawing.Name = "cmdFileExportDrawing";
            this.cmdFileExportDrawing.Size = new System.Drawing.Size(260, 22);
            this.cmdFileExportDrawing.Text = "$1053 Export Drawing...";
            this.toolTips.SetToolTipImage(this.cmdFileExportDrawing, null);
            this.cmdFileExportDrawing.Click += new System.EventHandler(this.cmdFileExportDrawing_Click);
            // 
            // cmdFileExportDXF
            // 
            this.cmdFileExportDXF.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileExportDXF.Name = "cmdFileExportDXF";
            this.cmdFileExportDXF.Size = new System.Drawing.Size(260, 22);
            this.cmdFileExportDXF.Text = "Simplified DXF...";
            this.toolTips.SetToolTipImage(this.cmdFileExportDXF, null);
            this.cmdFileExportDXF.Click += new System.EventHandler(this.cmdFileExportDXF_Click);
            // 
            // mnuFileExportTDScan
            // 
            this.mnuFileExportTDScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportTDScan.Name = "mnuFileExportTDScan";
            this.mnuFileExportTDScan.Size = new System.Drawing.Size(260, 22);
            this.mnuFileExportTDScan.Text = "$1403 TD-Scan Configuration...";
            this.toolTips.SetToolTipImage(this.mnuFileExportTDScan, null);
            this.mnuFileExportTDScan.Click += new System.EventHandler(this.mnuFileExportTDScan_Click);
            // 
            // mnuFileExportGeometries
            // 
            this.mnuFileExportGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportGeometries.Name = "mnuFileExportGeometries";
            this.mnuFileExportGeometries.Size = new System.Drawing.Size(260, 22);
            this.mnuFileExportGeometries.Text = "$1467 Layers...";
            this.toolTips.SetToolTipImage(this.mnuFileExportGeometries, null);
            this.mnuFileExportGeometries.Click += new System.EventHandler(this.mnuFileExportGeometries_Click);
            // 
            // mnuFileExportSVG
            // 
            this.mnuFileExportSVG.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportSVG.Name = "mnuFileExportSVG";
            this.mnuFileExportSVG.Size = new System.Drawing.Size(260, 22);
            this.mnuFileExportSVG.Text = "SVG...";
            this.toolTips.SetToolTipImage(this.mnuFileExportSVG, null);
            this.mnuFileExportSVG.Click += new System.EventHandler(this.mnuFileExportSVG_Click);
            // 
            // mnuFileExportSTEP
            // 
            this.mnuFileExportSTEP.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExportSTEP.Name = "mnuFileExportSTEP";
            this.mnuFileExportSTEP.Size = new System.Drawing.Size(260, 22);
            this.mnuFileExportSTEP.Text = "STEP...";
            this.toolTips.SetToolTipImage(this.mnuFileExportSTEP, null);
            this.mnuFileExportSTEP.Click += new System.EventHandler(this.mnuFileExportSTEP_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(252, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem5, null);
            // 
            // mnuFileReport
            // 
            this.mnuFileReport.Image = global::ZennoRia.Properties.Resources.Report;
            this.mnuFileReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileReport.Name = "mnuFileReport";
            this.mnuFileReport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.mnuFileReport.Size = new System.Drawing.Size(255, 22);
            this.mnuFileReport.Text = "$1054 Report...";
            this.toolTips.SetToolTipImage(this.mnuFileReport, null);
            this.mnuFileReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // mnuFileDocInfo
            // 
            this.mnuFileDocInfo.Image = global::ZennoRia.Properties.Resources.DocInfo;
            this.mnuFileDocInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileDocInfo.Name = "mnuFileDocInfo";
            this.mnuFileDocInfo.Size = new System.Drawing.Size(255, 22);
            this.mnuFileDocInfo.Text = "$1075 Document Info...";
            this.toolTips.SetToolTipImage(this.mnuFileDocInfo, null);
            this.mnuFileDocInfo.Click += new System.EventHandler(this.cmdFileDocInfo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(252, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem1, null);
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Image = ((System.Drawing.Image)(resources.GetObject("mnuFileExit.Image")));
            this.mnuFileExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.Size = new System.Drawing.Size(255, 22);
            this.mnuFileExit.Text = "$1027 Exit";
            this.toolTips.SetToolTipImage(this.mnuFileExit, null);
            this.mnuFileExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.toolStripSeparator5,
            this.mnuSnapshot});
            this.mnuEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(78, 19);
            this.mnuEdit.Text = "$1690 Edit";
            this.toolTips.SetToolTipImage(this.mnuEdit, null);
            // 
            // mnuEditUndo
            // 
            this.mnuEditUndo.Image = global::ZennoRia.Properties.Resources.Edit_Undo;
            this.mnuEditUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditUndo.Name = "mnuEditUndo";
            this.mnuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnuEditUndo.Size = new System.Drawing.Size(180, 22);
            this.mnuEditUndo.Text = "$1392 Undo";
            this.toolTips.SetToolTipImage(this.mnuEditUndo, null);
            this.mnuEditUndo.Click += new System.EventHandler(this.mnuEditUndo_Click);
            // 
            // mnuEditRedo
            // 
            this.mnuEditRedo.Image = global::ZennoRia.Properties.Resources.Edit_Redo;
            this.mnuEditRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditRedo.Name = "mnuEditRedo";
            this.mnuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.mnuEditRedo.Size = new System.Drawing.Size(180, 22);
            this.mnuEditRedo.Text = "$1393 Redo";
            this.toolTips.SetToolTipImage(this.mnuEditRedo, null);
            this.mnuEditRedo.Click += new System.EventHandler(this.mnuEditRedo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator5, null);
            // 
            // mnuSnapshot
            // 
            this.mnuSnapshot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSnapshotImage,
            this.mnuSnapshotMetafile});
            this.mnuSnapshot.Image = global::ZennoRia.Properties.Resources.SnapShot;
            this.mnuSnapshot.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuSnapshot.Name = "mnuSnapshot";
            this.mnuSnapshot.Size = new System.Drawing.Size(180, 22);
            this.mnuSnapshot.Text = "Snapshot";
            this.toolTips.SetToolTip(this.mnuSnapshot, "$1691 Snapshot");
            this.toolTips.SetToolTipImage(this.mnuSnapshot, null);
            // 
            // mnuSnapshotImage
            // 
            this.mnuSnapshotImage.Image = global::ZennoRia.Properties.Resources.CopyDrawingImage;
            this.mnuSnapshotImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuSnapshotImage.Name = "mnuSnapshotImage";
            this.mnuSnapshotImage.Size = new System.Drawing.Size(188, 22);
            this.mnuSnapshotImage.Text = "$1410 Copy Image";
            this.toolTips.SetToolTipImage(this.mnuSnapshotImage, null);
            this.mnuSnapshotImage.Click += new System.EventHandler(this.cmdEditCopyImage_Click);
            // 
            // mnuSnapshotMetafile
            // 
            this.mnuSnapshotMetafile.Image = global::ZennoRia.Properties.Resources.CopyDrawingMetafile;
            this.mnuSnapshotMetafile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuSnapshotMetafile.Name = "mnuSnapshotMetafile";
            this.mnuSnapshotMetafile.Size = new System.Drawing.Size(188, 22);
            this.mnuSnapshotMetafile.Text = "$1411 Copy Metafile";
            this.toolTips.SetToolTipImage(this.mnuSnapshotMetafile, null);
            this.mnuSnapshotMetafile.Click += new System.EventHandler(this.cmdEditCopyMetafile_Click);
            // 
            // mnuDrawingSet
            // 
            this.mnuDrawingSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDrawingSetAdd,
            this.mnuDrawingSetRemove,
            this.mnuDrawingSetProperties});
            this.mnuDrawingSet.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDrawingSet.Name = "mnuDrawingSet";
            this.mnuDrawingSet.Size = new System.Drawing.Size(107, 19);
            this.mnuDrawingSet.Text = "$2130 Drawings";
            this.toolTips.SetToolTipImage(this.mnuDrawingSet, null);
            // 
            // mnuDrawingSetAdd
            // 
            this.mnuDrawingSetAdd.Image = global::ZennoRia.Properties.Resources.DrawingAdd;
            this.mnuDrawingSetAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDrawingSetAdd.Name = "mnuDrawingSetAdd";
            this.mnuDrawingSetAdd.Size = new System.Drawing.Size(214, 22);
            this.mnuDrawingSetAdd.Text = "$2131 Add Drawing...";
            this.toolTips.SetToolTipImage(this.mnuDrawingSetAdd, null);
            this.mnuDrawingSetAdd.Click += new System.EventHandler(this.cmdDrawingAdd_Click);
            // 
            // mnuDrawingSetRemove
            // 
            this.mnuDrawingSetRemove.Image = global::ZennoRia.Properties.Resources.DrawingRemove;
            this.mnuDrawingSetRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDrawingSetRemove.Name = "mnuDrawingSetRemove";
            this.mnuDrawingSetRemove.Size = new System.Drawing.Size(214, 22);
            this.mnuDrawingSetRemove.Text = "$2132 Remove Drawing...";
            this.toolTips.SetToolTipImage(this.mnuDrawingSetRemove, null);
            this.mnuDrawingSetRemove.Click += new System.EventHandler(this.cmdDrawingRemove_Click);
            // 
            // mnuDrawingSetProperties
            // 
            this.mnuDrawingSetProperties.Image = global::ZennoRia.Properties.Resources.DrawingProperties;
            this.mnuDrawingSetProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuDrawingSetProperties.Name = "mnuDrawingSetProperties";
            this.mnuDrawingSetProperties.Size = new System.Drawing.Size(214, 22);
            this.mnuDrawingSetProperties.Text = "$2133 Properties...";
            this.toolTips.SetToolTipImage(this.mnuDrawingSetProperties, null);
            this.mnuDrawingSetProperties.Click += new System.EventHandler(this.mnuDrawingSetProperties_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsCommandPrompt,
            this.cmdToolsGeometryInspector,
            this.toolStripMenuItem3,
            this.cmdToolConvertSimplePieceToCustom,
            this.cmdToolsDeleteDuplicateGeometries,
            this.mnuToolsConstructTopView,
            this.mnuToolsSimplifyPolyline,
            this.mnuToolsZonalCalibrationBlockDesigner,
            this.toolStripSeparator2,
            this.cmdOnScale,
            this.toolStripSeparator3,
            this.mnuToolsAddOnManager,
            this.cmdOptions,
            this.cmdTest,
            this.beamTreeDebugToolStripMenuItem});
            this.mnuTools.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuTools.Name = "mnuTools";
            this.mnuTools.Size = new System.Drawing.Size(84, 19);
            this.mnuTools.Text = "$1390 Tools";
            this.toolTips.SetToolTipImage(this.mnuTools, null);
            this.mnuTools.DropDownOpening += new System.EventHandler(this.mnuTools_DropDownOpening);
            // 
            // mnuToolsCommandPrompt
            // 
            this.mnuToolsCommandPrompt.CheckOnClick = true;
            this.mnuToolsCommandPrompt.Image = global::ZennoRia.Properties.Resources.CommandPrompt;
            this.mnuToolsCommandPrompt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsCommandPrompt.Name = "mnuToolsCommandPrompt";
            this.mnuToolsCommandPrompt.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D9)));
            this.mnuToolsCommandPrompt.Size = new System.Drawing.Size(293, 22);
            this.mnuToolsCommandPrompt.Text = "$1693 Command Prompt";
            this.toolTips.SetToolTipImage(this.mnuToolsCommandPrompt, null);
            this.mnuToolsCommandPrompt.Click += new System.EventHandler(this.mnuToolsCommandPrompt_Click);
            // 
            // cmdToolsGeometryInspector
            // 
            this.cmdToolsGeometryInspector.Image = global::ZennoRia.Properties.Resources.Properties;
            this.cmdToolsGeometryInspector.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolsGeometryInspector.Name = "cmdToolsGeometryInspector";
            this.cmdToolsGeometryInspector.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D0)));
            this.cmdToolsGeometryInspector.Size = new System.Drawing.Size(293, 22);
            this.cmdToolsGeometryInspector.Text = "$1395 Geometry Inspector";
            this.toolTips.SetToolTipImage(this.cmdToolsGeometryInspector, null);
            this.cmdToolsGeometryInspector.Click += new System.EventHandler(this.cmdToolsGeometryInspector_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(290, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem3, null);
            // 
            // cmdToolConvertSimplePieceToCustom
            // 
            this.cmdToolConvertSimplePieceToCustom.Image = global::ZennoRia.Properties.Resources.ConvertPieceToCustom;
            this.cmdToolConvertSimplePieceToCustom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolConvertSimplePieceToCustom.Name = "cmdToolConvertSimplePieceToCustom";
            this.cmdToolConvertSimplePieceToCustom.Size = new System.Drawing.Size(293, 22);
            this.cmdToolConvertSimplePieceToCustom.Text = "$1394 Convert Simple Piece to Custom";
            this.toolTips.SetToolTipImage(this.cmdToolConvertSimplePieceToCustom, null);
            this.cmdToolConvertSimplePieceToCustom.Click += new System.EventHandler(this.cmdToolConvertSimplePieceToCustom_Click);
            // 
            // cmdToolsDeleteDuplicateGeometries
            // 
            this.cmdToolsDeleteDuplicateGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolsDeleteDuplicateGeometries.Name = "cmdToolsDeleteDuplicateGeometries";
            this.cmdToolsDeleteDuplicateGeometries.Size = new System.Drawing.Size(293, 22);
            this.cmdToolsDeleteDuplicateGeometries.Text = "$1396 Delete Duplicate Geometries";
            this.toolTips.SetToolTipImage(this.cmdToolsDeleteDuplicateGeometries, null);
            this.cmdToolsDeleteDuplicateGeometries.Click += new System.EventHandler(this.cmdToolsDeleteDuplicateGeometries_Click);
            // 
            // mnuToolsConstructTopView
            // 
            this.mnuToolsConstructTopView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsConstructTopView.Name = "mnuToolsConstructTopView";
            this.mnuToolsConstructTopView.Size = new System.Drawing.Size(293, 22);
            this.mnuToolsConstructTopView.Text = "$1694 Construct Top View";
            this.toolTips.SetToolTipImage(this.mnuToolsConstructTopView, null);
            this.mnuToolsConstructTopView.Click += new System.EventHandler(this.mnuToolsConstructTopView_Click);
            // 
            // mnuToolsSimplifyPolyline
            // 
            this.mnuToolsSimplifyPolyline.Image = global::ZennoRia.Properties.Resources.SimplifyPolyline;
            this.mnuToolsSimplifyPolyline.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsSimplifyPolyline.Name = "mnuToolsSimplifyPolyline";
            this.mnuToolsSimplifyPolyline.Size = new System.Drawing.Size(293, 22);
            this.mnuToolsSimplifyPolyline.Text = "Simplify Poly-Geometry";
            this.toolTips.SetToolTipImage(this.mnuToolsSimplifyPolyline, null);
            this.mnuToolsSimplifyPolyline.Click += new System.EventHandler(this.mnuToolsSimplifyPolyline_Click);
            // 
            // mnuToolsZonalCalibrationBlockDesigner
            // 
            this.mnuToolsZonalCalibrationBlockDesigner.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsZonalCalibrationBlockDesigner.Name = "mnuToolsZonalCalibrationBlockDesigner";
            this.mnuToolsZonalCalibrationBlockDesigner.Size = new System.Drawing.Size(293, 22);
            this.mnuToolsZonalCalibrationBlockDesigner.Text = "$1843 Zonal Calibration Block Designer...";
            this.toolTips.SetToolTipImage(this.mnuToolsZonalCalibrationBlockDesigner, null);
            this.mnuToolsZonalCalibrationBlockDesigner.Click += new System.EventHandler(this.mnuToolsZonalCalibrationBlockDesigner_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(290, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // cmdOnScale
            // 
            this.cmdOnScale.Image = global::ZennoRia.Properties.Resources.Power2;
            this.cmdOnScale.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOnScale.Name = "cmdOnScale";
            this.cmdOnScale.Size = new System.Drawing.Size(293, 22);
            this.cmdOnScale.Text = "onscale";
            this.toolTips.SetToolTipImage(this.cmdOnScale, null);
            this.cmdOnScale.Click += new System.EventHandler(this.cmdOnScale_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(290, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // mnuToolsAddOnManager
            // 
            this.mnuToolsAddOnManager.Image = global::ZennoRia.Properties.Resources.AddOn;
            this.mnuToolsAddOnManager.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuToolsAddOnManager.Name = "mnuToolsAddOnManager";
            this.mnuToolsAddOnManager.Size = new System.Drawing.Size(293, 22);
            this.mnuToolsAddOnManager.Text = "$1516 Add-on Manager...";
            this.toolTips.SetToolTipImage(this.mnuToolsAddOnManager, null);
            this.mnuToolsAddOnManager.Click += new System.EventHandler(this.mnuToolsAddOnManager_Click);
            // 
            // cmdOptions
            // 
            this.cmdOptions.Image = ((System.Drawing.Image)(resources.GetObject("cmdOptions.Image")));
            this.cmdOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOptions.Name = "cmdOptions";
            this.cmdOptions.Size = new System.Drawing.Size(293, 22);
            this.cmdOptions.Text = "$1055 Options...";
            this.toolTips.SetToolTipImage(this.cmdOptions, null);
            this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);
            // 
            // cmdTest
            // 
            this.cmdTest.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.Size = new System.Drawing.Size(293, 22);
            this.cmdTest.Text = "Test";
            this.toolTips.SetToolTipImage(this.cmdTest, null);
            this.cmdTest.Click += new System.EventHandler(this.cmdTest_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mhuHelpContents,
            this.mnuHelpIndex,
            this.cmdHelpApplicationTips,
            this.toolStripMenuItem2,
            this.cmdHelpUpdate,
            this.cmdHelpReleaseHistory,
            this.mnuHelpCopySetupURL,
            this.toolStripMenuItem7,
            this.cmdHelpSupport,
            this.mnuHelpFastSupport,
            this.cmdHelpDeactivate,
            this.cmdHelpLocalization,
            this.mnuAdmin,
            this.toolStripSeparator8,
            this.mnuHelpAbout});
            this.mnuHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(82, 19);
            this.mnuHelp.Text = "$1056 Help";
            this.toolTips.SetToolTipImage(this.mnuHelp, null);
            this.mnuHelp.DropDownOpening += new System.EventHandler(this.mnuHelp_DropDownOpening);
            // 
            // mhuHelpContents
            // 
            this.mhuHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("mhuHelpContents.Image")));
            this.mhuHelpContents.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mhuHelpContents.Name = "mhuHelpContents";
            this.mhuHelpContents.Size = new System.Drawing.Size(225, 22);
            this.mhuHelpContents.Text = "$1057 Contents";
            this.toolTips.SetToolTipImage(this.mhuHelpContents, null);
            this.mhuHelpContents.Click += new System.EventHandler(this.mhuHelpContents_Click);
            // 
            // mnuHelpIndex
            // 
            this.mnuHelpIndex.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpIndex.Image")));
            this.mnuHelpIndex.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpIndex.Name = "mnuHelpIndex";
            this.mnuHelpIndex.Size = new System.Drawing.Size(225, 22);
            this.mnuHelpIndex.Text = "$1405 Index";
            this.toolTips.SetToolTipImage(this.mnuHelpIndex, null);
            this.mnuHelpIndex.Visible = false;
            this.mnuHelpIndex.Click += new System.EventHandler(this.mnuHelpIndex_Click);
            // 
            // cmdHelpApplicationTips
            // 
            this.cmdHelpApplicationTips.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpApplicationTips.Name = "cmdHelpApplicationTips";
            this.cmdHelpApplicationTips.Size = new System.Drawing.Size(225, 22);
            this.cmdHelpApplicationTips.Text = "Application Tips...";
            this.toolTips.SetToolTipImage(this.cmdHelpApplicationTips, null);
            this.cmdHelpApplicationTips.Click += new System.EventHandler(this.cmdHelpApplicationTips_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(222, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem2, null);
            // 
            // cmdHelpUpdate
            // 
            this.cmdHelpUpdate.Image = ((System.Drawing.Image)(resources.GetObject("cmdHelpUpdate.Image")));
            this.cmdHelpUpdate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpUpdate.Name = "cmdHelpUpdate";
            this.cmdHelpUpdate.Size = new System.Drawing.Size(225, 22);
            this.cmdHelpUpdate.Text = "$1058 Check for Update...";
            this.toolTips.SetToolTipImage(this.cmdHelpUpdate, null);
            this.cmdHelpUpdate.Click += new System.EventHandler(this.cmdHelpUpdate_Click);
            // 
            // cmdHelpReleaseHistory
            // 
            this.cmdHelpReleaseHistory.Image = ((System.Drawing.Image)(resources.GetObject("cmdHelpReleaseHistory.Image")));
            this.cmdHelpReleaseHistory.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpReleaseHistory.Name = "cmdHelpReleaseHistory";
            this.cmdHelpReleaseHistory.Size = new System.Drawing.Size(225, 22);
            this.cmdHelpReleaseHistory.Text = "$1059 Release History...";
            this.toolTips.SetToolTipImage(this.cmdHelpReleaseHistory, null);
            this.cmdHelpReleaseHistory.Visible = false;
            this.cmdHelpReleaseHistory.Click += new System.EventHandler(this.cmdHelpReleaseHistory_Click);
            // 
            // mnuHelpCopySetupURL
            // 
            this.mnuHelpCopySetupURL.Image = global::ZennoRia.Properties.Resources.EditCopy;
            this.mnuHelpCopySetupURL.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpCopySetupURL.Name = "mnuHelpCopySetupURL";
            this.mnuHelpCopySetupURL.Size = new System.Drawing.Size(225, 22);
            this.mnuHelpCopySetupURL.Text = "Copy setup URL";
            this.toolTips.SetToolTipImage(this.mnuHelpCopySetupURL, null);
            this.mnuHelpCopySetupURL.Click += new System.EventHandler(this.mnuHelpCopySetupURL_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(222, 6);
            this.toolTips.SetToolTipImage(this.toolStripMenuItem7, null);
            // 
            // cmdHelpSupport
            // 
            this.cmdHelpSupport.Image = global::ZennoRia.Properties.Resources.Support;
            this.cmdHelpSupport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpSupport.Name = "cmdHelpSupport";
            this.cmdHelpSupport.Size = new System.Drawing.Size(225, 22);
            this.cmdHelpSupport.Text = "$1175 Support...";
            this.toolTips.SetToolTipImage(this.cmdHelpSupport, null);
            this.cmdHelpSupport.Click += new System.EventHandler(this.cmdHelpSupport_Click);
            // 
            // mnuHelpFastSupport
            // 
            this.mnuHelpFastSupport.Image = global::ZennoRia.Properties.Resources.FastSupportSmall;
            this.mnuHelpFastSupport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpFastSupport.Name = "mnuHelpFastSupport";
            this.mnuHelpFastSupport.Size = new System.Drawing.Size(225, 22);
            this.mnuHelpFastSupport.Text = "Start Fast Support Session...";
            this.toolTips.SetToolTipImage(this.mnuHelpFastSupport, null);
            this.mnuHelpFastSupport.Click += new System.EventHandler(this.mnuHelpFastSupport_Click);
            // 
            // cmdHelpDeactivate
            // 
            this.cmdHelpDeactivate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpDeactivate.Name = "cmdHelpDeactivate";
            this.cmdHelpDeactivate.Size = new System.Drawing.Size(225, 22);
            this.cmdHelpDeactivate.Text = "$1406 Deactivate License...";
            this.toolTips.SetToolTipImage(this.cmdHelpDeactivate, null);
            this.cmdHelpDeactivate.Click += new System.EventHandler(this.cmdHelpDeactivate_Click);
            // 
            // cmdHelpLocalization
            // 
            this.cmdHelpLocalization.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelpLocalization.Name = "cmdHelpLocalization";
            this.cmdHelpLocalization.Size = new System.Drawing.Size(225, 22);
            this.cmdHelpLocalization.Text = "$1407 Localization...";
            this.toolTips.SetToolTipImage(this.cmdHelpLocalization, null);
            this.cmdHelpLocalization.Click += new System.EventHandler(this.cmdHelpLocalization_Click);
            // 
            // mnuAdmin
            // 
            this.mnuAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdSetScreenshotSize,
            this.cmdAdminScreen1024x768,
            this.cmdAdminScreen1280x1024});
            this.mnuAdmin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuAdmin.Name = "mnuAdmin";
            this.mnuAdmin.Size = new System.Drawing.Size(225, 22);
            this.mnuAdmin.Text = "$1408 Admin";
            this.toolTips.SetToolTipImage(this.mnuAdmin, null);
            this.mnuAdmin.Visible = false;
            // 
            // cmdSetScreenshotSize
            // 
            this.cmdSetScreenshotSize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSetScreenshotSize.Name = "cmdSetScreenshotSize";
            this.cmdSetScreenshotSize.Size = new System.Drawing.Size(218, 22);
            this.cmdSetScreenshotSize.Text = "$1409 Set Screenshot Size";
            this.toolTips.SetToolTipImage(this.cmdSetScreenshotSize, null);
            this.cmdSetScreenshotSize.Click += new System.EventHandler(this.cmdSetScreenshotSize_Click);
            // 
            // cmdAdminScreen1024x768
            // 
            this.cmdAdminScreen1024x768.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdminScreen1024x768.Name = "cmdAdminScreen1024x768";
            this.cmdAdminScreen1024x768.Size = new System.Drawing.Size(218, 22);
            this.cmdAdminScreen1024x768.Text = "Screen 1024 x 768";
            this.toolTips.SetToolTipImage(this.cmdAdminScreen1024x768, null);
            this.cmdAdminScreen1024x768.Click += new System.EventHandler(this.cmdAdminScreen1024x768_Click);
            // 
            // cmdAdminScreen1280x1024
            // 
            this.cmdAdminScreen1280x1024.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdminScreen1280x1024.Name = "cmdAdminScreen1280x1024";
            this.cmdAdminScreen1280x1024.Size = new System.Drawing.Size(218, 22);
            this.cmdAdminScreen1280x1024.Text = "Screen 1280 x 1024";
            this.toolTips.SetToolTipImage(this.cmdAdminScreen1280x1024, null);
            this.cmdAdminScreen1280x1024.Click += new System.EventHandler(this.cmdAdminScreen1280x1024_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(222, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator8, null);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpAbout.Image")));
            this.mnuHelpAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(225, 22);
            this.mnuHelpAbout.Text = "$1060 About...";
            this.toolTips.SetToolTipImage(this.mnuHelpAbout, null);
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // CadSurface
            // 
            this.CadSurface.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CadSurface.BackColor = System.Drawing.Color.White;
            this.CadSurface.CrosshairStyle = MiraRa.CrosshairStyles.Inclined;
            this.CadSurface.Cursor = System.Windows.Forms.Cursors.Default;
            esgGraphic1.AbsorbRay = false;
            esgGraphic1.CanRayTrace = true;
            esgGraphic1.Category = MiraRa.GeometryCategories.NotAvailable;
            esgGraphic1.Color = System.Drawing.Color.Black;
            esgGraphic1.ContributesToExtents = true;
            esgGraphic1.Density = 0F;
            esgGraphic1.ExtrudeDepth = 0D;
            esgGraphic1.ExtrudeFrom = MiraRa.ExtrudeFromModes.Z;
            esgGraphic1.ExtrudeTransformMode = MiraRa.ExtrudeTransformMode.None;
            esgGraphic1.ExtrudeZ = 0D;
            esgGraphic1.FillStyle = null;
            esgGraphic1.Hide3D = false;
            esgGraphic1.Hilighted = false;
            esgGraphic1.LineColor = System.Drawing.Color.Black;
            esgGraphic1.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            esgGraphic1.LineEndCap = System.Drawing.Drawing2D.LineCap.Flat;
            esgGraphic1.LineStartCap = System.Drawing.Drawing2D.LineCap.Flat;
            esgGraphic1.LineWidth = 1F;
            esgGraphic1.LockAspectRatio = true;
            esgGraphic1.MaterialName = "";
            esgGraphic1.Matrix3DTransform = null;
            esgGraphic1.Name = "";
            esgGraphic1.RayTracePriority = 0;
            esgGraphic1.Reflective = false;
            esgGraphic1.Refractive = false;
            esgGraphic1.Tag = "";
            esgGraphic1.TagObject = null;
            esgGraphic1.UUID = "";
            esgGraphic1.Velocity = 0F;
            esgGraphic1.VelocityLong = 0F;
            esgGraphic1.VelocityShear = 0F;
            this.CadSurface.DefaultGraphicProperties = esgGraphic1;
            this.CadSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CadSurface.DrawBorder = false;
            this.CadSurface.EditGeometryMenu = true;
            this.CadSurface.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CadSurface.GridColor = System.Drawing.Color.LightGray;
            this.CadSurface.GridX = 1F;
            this.CadSurface.GridY = 1F;
            this.CadSurface.LayerLocked = false;
            this.CadSurface.Location = new System.Drawing.Point(0, 134);
            this.CadSurface.MouseWheelMode = MiraRa.MouseZoomModes.ZoomOnly;
            this.CadSurface.Name = "CadSurface";
            this.CadSurface.Pad = 20;
            this.CadSurface.RetainTool = false;
            this.CadSurface.ScaleMode = SYTAREX.Services.UnitsSystems.Metric;
            this.CadSurface.SelectionBox = true;
            this.CadSurface.ShowAlignmentMarker = false;
            this.CadSurface.ShowAnnotations = true;
            this.CadSurface.ShowAxisLabels = true;
            this.CadSurface.ShowCLI = false;
            this.CadSurface.ShowCrossHair = false;
            this.CadSurface.ShowGeometryInspector = false;
            this.CadSurface.ShowGrid = false;
            this.CadSurface.ShowGridAxis = true;
            this.theHelpProvider.SetShowHelp(this.CadSurface, true);
            this.CadSurface.ShowImages = true;
            this.CadSurface.ShowNextGenFeatures = false;
            this.CadSurface.ShowRulerMarkers = true;
            this.CadSurface.ShowRulers = true;
            this.CadSurface.ShowToolbar = true;
            this.CadSurface.ShowViewports = true;
            this.CadSurface.Size = new System.Drawing.Size(1158, 463);
            this.CadSurface.SnapAlign = false;
            this.CadSurface.SnapGrid = true;
            this.CadSurface.SnapMidPoint = false;
            this.CadSurface.SnapNearest = false;
            this.CadSurface.SnapOrtho = false;
            this.CadSurface.SnapPoint = false;
            this.CadSurface.TabIndex = 7;
            this.toolTips.SetToolTipImage(this.CadSurface, null);
            this.CadSurface.ToolChanged += new System.EventHandler(this.renderBox_ToolChanged);
            this.CadSurface.FormatDimension += new MiraRa.FormatDimensionArgs(this.renderBox_FormatDimension);
            this.CadSurface.FormatPolyDimension += new MiraRa.FormatPolyDimensionArgs(this.renderBox_FormatPolyDimension);
            this.CadSurface.GeometriesChanged += new MiraRa.GeometriesChangedArgs(this.renderBox_GeometriesChanged);
            this.CadSurface.SelectionsChanged += new System.EventHandler(this.renderBox_SelectionChanged);
            this.CadSurface.Prompt += new MiraRa.StatusMessageArgs(this.renderBox_Prompt);
            this.CadSurface.PositionChanged += new MiraRa.StatusMessageArgs(this.renderBox_PositionChanged);
            this.CadSurface.ProgressChanged += new MiraRa.ProgressChangedHandler(this.renderBox_ProgressChanged);
            this.CadSurface.LayerVisibilityChanged += new System.EventHandler(this.renderBox_LayerVisibilityChanged);
            this.CadSurface.LayerVisibilityDeleted += new System.EventHandler(this.renderBox_LayerVisibilityDeleted);
            this.CadSurface.LayerAdded += new System.EventHandler(this.renderBox_LayerAdded);
            this.CadSurface.LayerDeleted += new System.EventHandler(this.renderBox_LayerDeleted);
            this.CadSurface.DoUndo += new SimpleEventHandler(this.CadSurface_DoUndo);
            this.CadSurface.DoRedo += new SimpleEventHandler(this.CadSurface_DoRedo);
            this.CadSurface.CLICommandEntered += new MiraRa.CommandEnteredDelegate(this.CadSurface_CLICommandEntered);
            this.CadSurface.MouseLeave += new System.EventHandler(this.renderBox_MouseLeave);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(201, 6);
            this.toolTips.SetToolTipImage(this.toolStripSeparator9, null);
            // 
            // cmdProbeBarShowAllProbes
            // 
            this.cmdProbeBarShowAllProbes.Image = global::ZennoRia.Properties.Resources.ProbeVisible;
            this.cmdProbeBarShowAllProbes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeBarShowAllProbes.Name = "cmdProbeBarShowAllProbes";
            this.cmdProbeBarShowAllProbes.Size = new System.Drawing.Size(204, 22);
            this.cmdProbeBarShowAllProbes.Text = "$2309 Show All Probes";
            this.toolTips.SetToolTip(this.cmdProbeBarShowAllProbes, "$2309 Show All Probes");
            this.toolTips.SetToolTipImage(this.cmdProbeBarShowAllProbes, null);
            this.cmdProbeBarShowAllProbes.Click += new System.EventHandler(this.cmdProbeBarShowAllProbes_Click);
            // 
            // cmdProbeBarHideAllProbes
            // 
            this.cmdProbeBarHideAllProbes.Image = global::ZennoRia.Properties.Resources.ProbeHidden;
            this.cmdProbeBarHideAllProbes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeBarHideAllProbes.Name = "cmdProbeBarHideAllProbes";
            this.cmdProbeBarHideAllProbes.Size = new System.Drawing.Size(204, 22);
            this.cmdProbeBarHideAllProbes.Text = "$2310 Hide All Probes";
            this.toolTips.SetToolTip(this.cmdProbeBarHideAllProbes, "$2310 Hide All Probes");
            this.toolTips.SetToolTipImage(this.cmdProbeBarHideAllProbes, null);
            this.cmdProbeBarHideAllProbes.Click += new System.EventHandler(this.cmdProbeBarHideAllProbes_Click);
            // 
            // timerHASPCheck
            // 
            this.timerHASPCheck.Enabled = true;
            this.timerHASPCheck.Interval = 20000;
            this.timerHASPCheck.Tick += new System.EventHandler(this.timerHASPCheck_Tick);
            // 
            // dlgExportDXF
            // 
            this.dlgExportDXF.DefaultExt = "dxf";
            this.dlgExportDXF.Filter = "DXF (*.dxf)|*.dxf";
            this.dlgExportDXF.FilterIndex = 1;
            this.dlgExportDXF.Tag = "";
            this.dlgExportDXF.Title = "Export DXF";
            // 
            // theSatusBar
            // 
            this.theSatusBar.Enabled = false;
            this.theSatusBar.Font = new System.Drawing.Font("Tahoma", 9F);
            this.theSatusBar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.theSatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Progress,
            this.lblPrompt,
            this.toolStripStatusLabel1,
            this.lblPosition,
            this.lblUnit,
            this.toolStripStatusLabel2});
            this.theSatusBar.Location = new System.Drawing.Point(0, 597);
            this.theSatusBar.Name = "theSatusBar";
            this.theSatusBar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Silver;
            this.theSatusBar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.theSatusBar.ShowButtonAlways = false;
            this.theSatusBar.ShowDropButtonAlways = false;
            this.theSatusBar.Size = new System.Drawing.Size(1158, 27);
            this.theSatusBar.TabIndex = 5;
            this.theSatusBar.Text = " ";
            this.toolTips.SetToolTipImage(this.theSatusBar, null);
            // 
            // Progress
            // 
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(300, 16);
            this.toolTips.SetToolTipImage(this.Progress, null);
            this.Progress.Visible = false;
            // 
            // lblPrompt
            // 
            this.lblPrompt.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(974, 17);
            this.lblPrompt.Spring = true;
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTips.SetToolTipImage(this.lblPrompt, null);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Image = global::ZennoRia.Properties.Resources.XY;
            this.toolStripStatusLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(16, 17);
            this.toolTips.SetToolTipImage(this.toolStripStatusLabel1, null);
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = false;
            this.lblPosition.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPosition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(124, 17);
            this.toolTips.SetToolTipImage(this.lblPosition, null);
            // 
            // lblUnit
            // 
            this.lblUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lblUnit.Image = global::ZennoRia.Properties.Resources.unit_mm;
            this.lblUnit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(27, 17);
            this.toolTips.SetToolTipImage(this.lblUnit, null);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(11, 17);
            this.toolStripStatusLabel2.Text = " ";
            this.toolTips.SetToolTipImage(this.toolStripStatusLabel2, null);
            // 
            // toolBar
            // 
            this.toolBar.AutoSize = false;
            this.toolBar.ClickThrough = true;
            this.toolBar.Enabled = false;
            this.toolBar.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolBar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdWorkspaceNew,
            this.cmdWorkspaceLoad,
            this.cmdWorkspaceSave,
            this.sepUndo,
            this.cmdEditUndo,
            this.cmdEditRedo,
            this.toolStripLabel4,
            this.cmdDrawingCurrent,
            this.sepDrawing,
            this.cmdPieceType,
            this.cmdCalBlockProperties,
            this.cmdWeldProperties,
            this.sepPiece,
            this.cmdInstrument,
            this.cmdAddProbe,
            this.toolStripLabel2,
            this.cmdFileDocInfo,
            this.cmdFileReport,
            this.cmdShowDefectTable,
            this.cmdSnapShot,
            this.toolStripLabel3,
            this.cmdToolZoomOut,
            this.cmdToolZoomIn,
            this.cmdZoomSelected,
            this.cmdToolWindow,
            this.cmdToolZoomFit,
            this.cmdToolPan,
            this.toolStripSeparator7,
            this.cmdView3D,
            this.cmdViewTop,
            this.cmdViewSide,
            this.toolStripLabel1,
            this.cmdProbeBarState,
            this.cmdAnimation});
            this.toolBar.Location = new System.Drawing.Point(0, 24);
            this.toolBar.Name = "toolBar";
            this.toolBar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Silver;
            this.toolBar.OverrideBackground = false;
            this.toolBar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolBar.ShowButtonAlways = false;
            this.toolBar.ShowDropButtonAlways = false;
            this.toolBar.ShowItemToolTips = false;
            this.toolBar.Size = new System.Drawing.Size(1158, 30);
            this.toolBar.SuppressHighlighting = false;
            this.toolBar.TabIndex = 3;
            this.toolBar.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.toolBar, null);
            // 
            // cmdWorkspaceNew
            // 
            this.cmdWorkspaceNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWorkspaceNew.Image = global::ZennoRia.Properties.Resources.WorkspaceNew;
            this.cmdWorkspaceNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWorkspaceNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWorkspaceNew.Name = "cmdWorkspaceNew";
            this.cmdWorkspaceNew.Size = new System.Drawing.Size(23, 22);
            this.cmdWorkspaceNew.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdWorkspaceNew, "$1050 New Workspace");
            this.toolTips.SetToolTipImage(this.cmdWorkspaceNew, null);
            this.cmdWorkspaceNew.Click += new System.EventHandler(this.cmdFileNewWorkspace_Click);
            // 
            // cmdWorkspaceLoad
            // 
            this.cmdWorkspaceLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWorkspaceLoad.Image = global::ZennoRia.Properties.Resources.FileOpen;
            this.cmdWorkspaceLoad.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWorkspaceLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWorkspaceLoad.Name = "cmdWorkspaceLoad";
            this.cmdWorkspaceLoad.Size = new System.Drawing.Size(23, 22);
            this.cmdWorkspaceLoad.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdWorkspaceLoad, "$1052 Open Workspace...");
            this.toolTips.SetToolTipImage(this.cmdWorkspaceLoad, null);
            this.cmdWorkspaceLoad.Click += new System.EventHandler(this.cmdWorkspaceLoad_Click);
            // 
            // cmdWorkspaceSave
            // 
            this.cmdWorkspaceSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWorkspaceSave.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdWorkspaceSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWorkspaceSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWorkspaceSave.Name = "cmdWorkspaceSave";
            this.cmdWorkspaceSave.Size = new System.Drawing.Size(23, 22);
            this.cmdWorkspaceSave.Text = "toolStripButton3";
            this.toolTips.SetToolTip(this.cmdWorkspaceSave, "$1051 Save Workspace");
            this.toolTips.SetToolTipImage(this.cmdWorkspaceSave, null);
            this.cmdWorkspaceSave.Click += new System.EventHandler(this.cmdWorkspaceSave_Click);
            // 
            // sepUndo
            // 
            this.sepUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sepUndo.Name = "sepUndo";
            this.sepUndo.Size = new System.Drawing.Size(17, 22);
            this.sepUndo.Text = "   ";
            this.toolTips.SetToolTipImage(this.sepUndo, null);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel4.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripLabel4, null);
            // 
            // cmdDrawingCurrent
            // 
            this.cmdDrawingCurrent.Image = global::ZennoRia.Properties.Resources.Drawing;
            this.cmdDrawingCurrent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDrawingCurrent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDrawingCurrent.Name = "cmdDrawingCurrent";
            this.cmdDrawingCurrent.Size = new System.Drawing.Size(136, 22);
            this.cmdDrawingCurrent.Text = "$2127 Workspace";
            this.toolTips.SetToolTip(this.cmdDrawingCurrent, "$2026 Active Drawing");
            this.toolTips.SetToolTipImage(this.cmdDrawingCurrent, null);
            this.cmdDrawingCurrent.DropDownOpening += new System.EventHandler(this.cmdDrawingCurrent_DropDownOpening);
            // 
            // sepDrawing
            // 
            this.sepDrawing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sepDrawing.Name = "sepDrawing";
            this.sepDrawing.Size = new System.Drawing.Size(17, 22);
            this.sepDrawing.Text = "   ";
            this.toolTips.SetToolTipImage(this.sepDrawing, null);
            // 
            // cmdPieceType
            // 
            this.cmdPieceType.Image = global::ZennoRia.Properties.Resources.PieceSimple;
            this.cmdPieceType.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPieceType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPieceType.Name = "cmdPieceType";
            this.cmdPieceType.Size = new System.Drawing.Size(122, 22);
            this.cmdPieceType.Text = "$1042 Piece";
            this.toolTips.SetToolTip(this.cmdPieceType, "$1118 Piece configuration");
            this.toolTips.SetToolTipImage(this.cmdPieceType, null);
            this.cmdPieceType.ButtonClick += new System.EventHandler(this.cmdPropertiesPiece_Click);
            // 
            // cmdCalBlockProperties
            // 
            this.cmdCalBlockProperties.Image = global::ZennoRia.Properties.Resources.CalBlock;
            this.cmdCalBlockProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCalBlockProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCalBlockProperties.Name = "cmdCalBlockProperties";
            this.cmdCalBlockProperties.Size = new System.Drawing.Size(96, 22);
            this.cmdCalBlockProperties.Text = "$2128 Block";
            this.toolTips.SetToolTip(this.cmdCalBlockProperties, "$1118 Piece configuration");
            this.toolTips.SetToolTipImage(this.cmdCalBlockProperties, null);
            this.cmdCalBlockProperties.Click += new System.EventHandler(this.cmdCalBlockProperties_Click);
            // 
            // cmdWeldProperties
            // 
            this.cmdWeldProperties.Image = global::ZennoRia.Properties.Resources.WeldProperties;
            this.cmdWeldProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWeldProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWeldProperties.Name = "cmdWeldProperties";
            this.cmdWeldProperties.Size = new System.Drawing.Size(94, 22);
            this.cmdWeldProperties.Text = "$1358 Weld";
            this.toolTips.SetToolTip(this.cmdWeldProperties, "$1517 Weld Configuration");
            this.toolTips.SetToolTipImage(this.cmdWeldProperties, null);
            this.cmdWeldProperties.Click += new System.EventHandler(this.cmdWeldProperties_Click);
            // 
            // sepPiece
            // 
            this.sepPiece.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sepPiece.Name = "sepPiece";
            this.sepPiece.Size = new System.Drawing.Size(17, 22);
            this.sepPiece.Text = "   ";
            this.toolTips.SetToolTipImage(this.sepPiece, null);
            // 
            // cmdInstrument
            // 
            this.cmdInstrument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuRecentItem1,
            this.toolStripMenuRecentItem2,
            this.toolStripMenuRecentItem3,
            this.toolStripMenuRecentItem4,
            this.toolStripMenuRecentItem5});
            this.cmdInstrument.Image = global::ZennoRia.Properties.Resources.Instrument;
            this.cmdInstrument.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdInstrument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdInstrument.Name = "cmdInstrument";
            this.cmdInstrument.Size = new System.Drawing.Size(136, 22);
            this.cmdInstrument.Text = "$1479 Instrument";
            this.toolTips.SetToolTip(this.cmdInstrument, "$1374 Acquisition Info");
            this.toolTips.SetToolTipImage(this.cmdInstrument, null);
            this.cmdInstrument.ButtonClick += new System.EventHandler(this.cmdInstrument_Click);
            // 
            // toolStripMenuRecentItem1
            // 
            this.toolStripMenuRecentItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuRecentItem1.Image")));
            this.toolStripMenuRecentItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem1.Name = "toolStripMenuRecentItem1";
            this.toolStripMenuRecentItem1.Size = new System.Drawing.Size(222, 22);
            this.toolStripMenuRecentItem1.Text = "toolStripMenuRecentItem1";
            this.toolTips.SetToolTipImage(this.toolStripMenuRecentItem1, null);
            // 
            // toolStripMenuRecentItem2
            // 
            this.toolStripMenuRecentItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuRecentItem2.Image")));
            this.toolStripMenuRecentItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem2.Name = "toolStripMenuRecentItem2";
            this.toolStripMenuRecentItem2.Size = new System.Drawing.Size(222, 22);
            this.toolStripMenuRecentItem2.Text = "toolStripMenuRecentItem2";
            this.toolTips.SetToolTipImage(this.toolStripMenuRecentItem2, null);
            // 
            // toolStripMenuRecentItem3
            // 
            this.toolStripMenuRecentItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuRecentItem3.Image")));
            this.toolStripMenuRecentItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem3.Name = "toolStripMenuRecentItem3";
            this.toolStripMenuRecentItem3.Size = new System.Drawing.Size(222, 22);
            this.toolStripMenuRecentItem3.Text = "toolStripMenuRecentItem3";
            this.toolTips.SetToolTipImage(this.toolStripMenuRecentItem3, null);
            // 
            // toolStripMenuRecentItem4
            // 
            this.toolStripMenuRecentItem4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuRecentItem4.Image")));
            this.toolStripMenuRecentItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem4.Name = "toolStripMenuRecentItem4";
            this.toolStripMenuRecentItem4.Size = new System.Drawing.Size(222, 22);
            this.toolStripMenuRecentItem4.Text = "toolStripMenuRecentItem4";
            this.toolTips.SetToolTipImage(this.toolStripMenuRecentItem4, null);
            // 
            // toolStripMenuRecentItem5
            // 
            this.toolStripMenuRecentItem5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuRecentItem5.Image")));
            this.toolStripMenuRecentItem5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem5.Name = "toolStripMenuRecentItem5";
            this.toolStripMenuRecentItem5.Size = new System.Drawing.Size(222, 22);
            this.toolStripMenuRecentItem5.Text = "toolStripMenuRecentItem5";
            this.toolTips.SetToolTipImage(this.toolStripMenuRecentItem5, null);
            // 
            // cmdAddProbe
            // 
            this.cmdAddProbe.Image = global::ZennoRia.Properties.Resources.ProbeAdd;
            this.cmdAddProbe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddProbe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddProbe.Name = "cmdAddProbe";
            this.cmdAddProbe.Size = new System.Drawing.Size(133, 22);
            this.cmdAddProbe.Text = "$1043 Add Probe";
            this.toolTips.SetToolTip(this.cmdAddProbe, "$1044 Add a Probe");
            this.toolTips.SetToolTipImage(this.cmdAddProbe, null);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(17, 22);
            this.toolStripLabel2.Text = "   ";
            this.toolTips.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // cmdFileDocInfo
            // 
            this.cmdFileDocInfo.Image = global::ZennoRia.Properties.Resources.DocInfo;
            this.cmdFileDocInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileDocInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileDocInfo.Name = "cmdFileDocInfo";
            this.cmdFileDocInfo.Size = new System.Drawing.Size(146, 22);
            this.cmdFileDocInfo.Text = "$1074 Document Info";
            this.toolTips.SetToolTip(this.cmdFileDocInfo, "$1362 Document Info");
            this.toolTips.SetToolTipImage(this.cmdFileDocInfo, null);
            this.cmdFileDocInfo.Click += new System.EventHandler(this.cmdFileDocInfo_Click);
            // 
            // cmdFileReport
            // 
            this.cmdFileReport.Image = global::ZennoRia.Properties.Resources.Report;
            this.cmdFileReport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdFileReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdFileReport.Name = "cmdFileReport";
            this.cmdFileReport.Size = new System.Drawing.Size(103, 20);
            this.cmdFileReport.Text = "$1423 Report";
            this.toolTips.SetToolTip(this.cmdFileReport, "$1363 Report");
            this.toolTips.SetToolTipImage(this.cmdFileReport, null);
            this.cmdFileReport.Click += new System.EventHandler(this.cmdReport_Click);
            // 
            // cmdShowDefectTable
            // 
            this.cmdShowDefectTable.AccessibleDescription = "";
            this.cmdShowDefectTable.CheckOnClick = true;
            this.cmdShowDefectTable.Image = global::ZennoRia.Properties.Resources.DefectTable;
            this.cmdShowDefectTable.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowDefectTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowDefectTable.Name = "cmdShowDefectTable";
            this.cmdShowDefectTable.Size = new System.Drawing.Size(135, 20);
            this.cmdShowDefectTable.Text = "$2129 Defect Table";
            this.toolTips.SetToolTip(this.cmdShowDefectTable, "$1685 Indication Table");
            this.toolTips.SetToolTipImage(this.cmdShowDefectTable, null);
            this.cmdShowDefectTable.Click += new System.EventHandler(this.cmdShowDefectTable_Click);
            // 
            // cmdSnapShot
            // 
            this.cmdSnapShot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdSnapShot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdSnapshotImage,
            this.cmdSnapshotMetafile});
            this.cmdSnapShot.Image = global::ZennoRia.Properties.Resources.SnapShot;
            this.cmdSnapShot.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSnapShot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSnapShot.Name = "cmdSnapShot";
            this.cmdSnapShot.Size = new System.Drawing.Size(32, 20);
            this.cmdSnapShot.Text = "toolStripSplitButton1";
            this.toolTips.SetToolTip(this.cmdSnapShot, "$1691 Snapshot\nTake a snapshot of the current workspace");
            this.toolTips.SetToolTipImage(this.cmdSnapShot, null);
            this.cmdSnapShot.ButtonClick += new System.EventHandler(this.cmdSnapShot_ButtonClick);
            // 
            // cmdSnapshotImage
            // 
            this.cmdSnapshotImage.Image = global::ZennoRia.Properties.Resources.CopyDrawingImage;
            this.cmdSnapshotImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSnapshotImage.Name = "cmdSnapshotImage";
            this.cmdSnapshotImage.Size = new System.Drawing.Size(189, 22);
            this.cmdSnapshotImage.Text = "$1410 Copy Image";
            this.toolTips.SetToolTipImage(this.cmdSnapshotImage, null);
            this.cmdSnapshotImage.Click += new System.EventHandler(this.cmdSnapshotImage_Click);
            // 
            // cmdSnapshotMetafile
            // 
            this.cmdSnapshotMetafile.Image = global::ZennoRia.Properties.Resources.CopyDrawingMetafile;
            this.cmdSnapshotMetafile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSnapshotMetafile.Name = "cmdSnapshotMetafile";
            this.cmdSnapshotMetafile.Size = new System.Drawing.Size(189, 22);
            this.cmdSnapshotMetafile.Text = "$1411 Copy Metafile";
            this.toolTips.SetToolTipImage(this.cmdSnapshotMetafile, null);
            this.cmdSnapshotMetafile.Click += new System.EventHandler(this.cmdSnapshotMetafile_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(17, 16);
            this.toolStripLabel3.Text = "   ";
            this.toolTips.SetToolTipImage(this.toolStripLabel3, null);
            // 
            // cmdToolZoomOut
            // 
            this.cmdToolZoomOut.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolZoomOut.Image = global::ZennoRia.Properties.Resources.ZoomOut;
            this.cmdToolZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolZoomOut.Name = "cmdToolZoomOut";
            this.cmdToolZoomOut.Size = new System.Drawing.Size(23, 20);
            this.cmdToolZoomOut.Text = "cmdToolZoomOut";
            this.toolTips.SetToolTip(this.cmdToolZoomOut, "$1049 Zoom Out (Mouse Scroll Wheel)");
            this.toolTips.SetToolTipImage(this.cmdToolZoomOut, null);
            this.cmdToolZoomOut.Click += new System.EventHandler(this.cmdZoomOut_Click);
            // 
            // cmdToolZoomIn
            // 
            this.cmdToolZoomIn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolZoomIn.Image = global::ZennoRia.Properties.Resources.ZoomIn;
            this.cmdToolZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolZoomIn.Name = "cmdToolZoomIn";
            this.cmdToolZoomIn.Size = new System.Drawing.Size(23, 20);
            this.cmdToolZoomIn.Text = "cmdToolZoomIn";
            this.toolTips.SetToolTip(this.cmdToolZoomIn, "$1048 Zoom In (Mouse Scroll Wheel)");
            this.toolTips.SetToolTipImage(this.cmdToolZoomIn, null);
            this.cmdToolZoomIn.Click += new System.EventHandler(this.cmdZoomIn_Click);
            // 
            // cmdZoomSelected
            // 
            this.cmdZoomSelected.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdZoomSelected.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdZoomSelected.Image = global::ZennoRia.Properties.Resources.ZoomSelected;
            this.cmdZoomSelected.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdZoomSelected.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdZoomSelected.Name = "cmdZoomSelected";
            this.cmdZoomSelected.Size = new System.Drawing.Size(23, 20);
            this.cmdZoomSelected.Text = "toolStripButton12";
            this.toolTips.SetToolTip(this.cmdZoomSelected, "Zoom Selection\nZoom to fit the selected geometries");
            this.toolTips.SetToolTipImage(this.cmdZoomSelected, null);
            this.cmdZoomSelected.Click += new System.EventHandler(this.cmdZoomSelected_Click);
            // 
            // cmdToolWindow
            // 
            this.cmdToolWindow.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolWindow.Image = global::ZennoRia.Properties.Resources.ZoomWindow;
            this.cmdToolWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolWindow.Name = "cmdToolWindow";
            this.cmdToolWindow.Size = new System.Drawing.Size(23, 20);
            this.cmdToolWindow.Text = "toolStripButton12";
            this.toolTips.SetToolTip(this.cmdToolWindow, "$1156 Zoom Window");
            this.toolTips.SetToolTipImage(this.cmdToolWindow, null);
            this.cmdToolWindow.Click += new System.EventHandler(this.cmdToolWindow_Click);
            // 
            // cmdToolZoomFit
            // 
            this.cmdToolZoomFit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolZoomFit.Image = global::ZennoRia.Properties.Resources.ZoomFit;
            this.cmdToolZoomFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolZoomFit.Name = "cmdToolZoomFit";
            this.cmdToolZoomFit.Size = new System.Drawing.Size(23, 20);
            this.cmdToolZoomFit.Text = "cmdToolZoomFit";
            this.toolTips.SetToolTip(this.cmdToolZoomFit, "$1047 Zoom Fit the drawing in the view port");
            this.toolTips.SetToolTipImage(this.cmdToolZoomFit, null);
            this.cmdToolZoomFit.Click += new System.EventHandler(this.cmdZoomFit_Click);
            // 
            // cmdToolPan
            // 
            this.cmdToolPan.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolPan.Image = global::ZennoRia.Properties.Resources.ToolPan;
            this.cmdToolPan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolPan.Name = "cmdToolPan";
            this.cmdToolPan.Size = new System.Drawing.Size(23, 20);
            this.cmdToolPan.Text = "toolStripButton10";
            this.toolTips.SetToolTip(this.cmdToolPan, "$1155 Pan Drawing");
            this.toolTips.SetToolTipImage(this.cmdToolPan, null);
            this.cmdToolPan.Click += new System.EventHandler(this.cmdToolPan_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(14, 16);
            this.toolStripSeparator7.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripSeparator7, null);
            // 
            // cmdView3D
            // 
            this.cmdView3D.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdView3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdView3D.Image = global::ZennoRia.Properties.Resources.View3D;
            this.cmdView3D.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdView3D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdView3D.Name = "cmdView3D";
            this.cmdView3D.Size = new System.Drawing.Size(23, 20);
            this.cmdView3D.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdView3D, "$1892 Display 3D View\nDisplays the drawing as a 3D View.");
            this.toolTips.SetToolTipImage(this.cmdView3D, null);
            this.cmdView3D.Click += new System.EventHandler(this.cmdView3D_Click);
            // 
            // cmdViewTop
            // 
            this.cmdViewTop.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdViewTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewTop.Image = global::ZennoRia.Properties.Resources.ViewTop;
            this.cmdViewTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewTop.Name = "cmdViewTop";
            this.cmdViewTop.Size = new System.Drawing.Size(23, 20);
            this.cmdViewTop.Text = "toolStripButton8";
            this.toolTips.SetToolTip(this.cmdViewTop, "$1198 Display top view");
            this.toolTips.SetToolTipImage(this.cmdViewTop, null);
            this.cmdViewTop.Click += new System.EventHandler(this.cmdViewTop_Click);
            // 
            // cmdViewSide
            // 
            this.cmdViewSide.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdViewSide.Checked = true;
            this.cmdViewSide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdViewSide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdViewSide.Image = global::ZennoRia.Properties.Resources.ViewFront;
            this.cmdViewSide.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdViewSide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdViewSide.Name = "cmdViewSide";
            this.cmdViewSide.Size = new System.Drawing.Size(23, 20);
            this.cmdViewSide.Text = "toolStripButton9";
            this.toolTips.SetToolTip(this.cmdViewSide, "$1197 Display side view");
            this.toolTips.SetToolTipImage(this.cmdViewSide, null);
            this.cmdViewSide.Click += new System.EventHandler(this.cmdViewSide_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(14, 16);
            this.toolStripLabel1.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdProbeBarState
            // 
            this.cmdProbeBarState.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdProbeBarState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdProbeBarState.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdProbeBarStateCompact,
            this.cmdProbeBarStateSide,
            this.toolStripSeparator9,
            this.cmdProbeBarShowAllProbes,
            this.cmdProbeBarHideAllProbes});
            this.cmdProbeBarState.Image = global::ZennoRia.Properties.Resources.ProbeBarCompact;
            this.cmdProbeBarState.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeBarState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProbeBarState.Name = "cmdProbeBarState";
            this.cmdProbeBarState.Size = new System.Drawing.Size(29, 20);
            this.cmdProbeBarState.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdProbeBarState, "Compact Probe Bar\nCompact view provides a minimal readout and a popover edit panel" +
        "");
            this.toolTips.SetToolTipImage(this.cmdProbeBarState, global::ZennoRia.Properties.Resources.TipProbeBarCompact);
            // 
            // cmdProbeBarStateCompact
            // 
            this.cmdProbeBarStateCompact.Image = global::ZennoRia.Properties.Resources.ProbeBarCompact;
            this.cmdProbeBarStateCompact.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeBarStateCompact.Name = "cmdProbeBarStateCompact";
            this.cmdProbeBarStateCompact.Size = new System.Drawing.Size(204, 22);
            this.cmdProbeBarStateCompact.Text = "Top";
            this.toolTips.SetToolTip(this.cmdProbeBarStateCompact, "$1707 Compact Probe Bar");
            this.toolTips.SetToolTipImage(this.cmdProbeBarStateCompact, global::ZennoRia.Properties.Resources.TipProbeBarCompact);
            this.cmdProbeBarStateCompact.Click += new System.EventHandler(this.cmdProbeBarStateCompact_Click);
            // 
            // cmdProbeBarStateSide
            // 
            this.cmdProbeBarStateSide.Image = global::ZennoRia.Properties.Resources.ProbeBarSide;
            this.cmdProbeBarStateSide.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeBarStateSide.Name = "cmdProbeBarStateSide";
            this.cmdProbeBarStateSide.Size = new System.Drawing.Size(204, 22);
            this.cmdProbeBarStateSide.Text = "Side";
            this.toolTips.SetToolTip(this.cmdProbeBarStateSide, "$1988 Side Probe Bar");
            this.toolTips.SetToolTipImage(this.cmdProbeBarStateSide, global::ZennoRia.Properties.Resources.TipProbeBarFull);
            this.cmdProbeBarStateSide.Click += new System.EventHandler(this.cmdProbeBarStateSide_Click);
            // 
            // cmdAnimation
            // 
            this.cmdAnimation.Image = global::ZennoRia.Properties.Resources.playpause;
            this.cmdAnimation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAnimation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAnimation.Name = "cmdAnimation";
            this.cmdAnimation.Size = new System.Drawing.Size(140, 20);
            this.cmdAnimation.Text = "$2170 Animations";
            this.toolTips.SetToolTip(this.cmdAnimation, "$2198 Animations\nControl the current animation");
            this.toolTips.SetToolTipImage(this.cmdAnimation, null);
            this.cmdAnimation.ButtonClick += new System.EventHandler(this.cmdAnimation_ButtonClick);
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1500;
            this.toolTips.ShowDelay = 10000;
            // 
            // probeList
            // 
            this.probeList.AutoScroll = true;
            this.probeList.DisplayMode = ZennoRia.UTObjects.Base.ProbeListDisplayMode.Side;
            this.probeList.Dock = System.Windows.Forms.DockStyle.Top;
            this.probeList.Location = new System.Drawing.Point(0, 54);
            this.probeList.Name = "probeList";
            this.probeList.Size = new System.Drawing.Size(1158, 80);
            this.probeList.TabIndex = 6;
            this.probeList.Text = "probeList1";
            this.toolTips.SetToolTipImage(this.probeList, null);
            // 
            // recentInstruments
            // 
            this.recentInstruments.DropDown = this.cmdInstrument;
            this.recentInstruments.RecentItemType = "Instruments";
            this.recentInstruments.RecentMode = SYTAREX.UI.RecentItemsService.RecentItemTypes.none;
            this.recentInstruments.ItemSelected += new SYTAREX.UI.RecentItemsService.RecentItemSelectedDelegate(this.recentInstruments_ItemSelected);
            // 
            // beamTreeDebugToolStripMenuItem
            // 
            this.beamTreeDebugToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.beamTreeDebugToolStripMenuItem.Name = "beamTreeDebugToolStripMenuItem";
            this.beamTreeDebugToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
            this.beamTreeDebugToolStripMenuItem.Text = "BeamTreeDebug";
            this.toolTips.SetToolTipImage(this.beamTreeDebugToolStripMenuItem, null);
            this.beamTreeDebugToolStripMenuItem.Click += new System.EventHandler(this.BeamTreeDebugToolStripMenuItem_Click);
            // 
            // BeamToolView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.CadSurface);
            this.Controls.Add(this.probeList);
            this.Controls.Add(this.theSatusBar);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.menuMain);
            this.Name = "BeamToolView";
            this.Size = new System.Drawing.Size(1158, 624);
            this.toolTips.SetToolTipImage(this, null);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.theSatusBar.ResumeLayout(false);
            this.theSatusBar.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
