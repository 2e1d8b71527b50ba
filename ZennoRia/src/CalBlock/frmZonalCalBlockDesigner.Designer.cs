namespace ZennoRia.CalBlock
{
    public partial class frmZonalCalBlockDesigner
    {
        /// <summary>The button for cmdAddDrawingSet_Click, which no field of the form declared.</summary>
        private System.Windows.Forms.ToolStripButton cmdAddDrawingSet;

        /// <summary>
        /// Builds the tool bar, the parameter groups (each a tool strip over its controls, stacked
        /// top down), the offsets table, the target table and the drawing surface, and wires every
        /// handler the form holds to the control it is named after.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolBar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdSide = new System.Windows.Forms.ToolStripButton();
            this.cmd3D = new System.Windows.Forms.ToolStripButton();
            this.panelParameters = new System.Windows.Forms.Panel();
            this.groupMisc = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarMisc = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseMisc = new System.Windows.Forms.ToolStripLabel();
            this.lblMisc = new System.Windows.Forms.ToolStripLabel();
            this.groupTransverse = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarTransverse = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseTransverse = new System.Windows.Forms.ToolStripLabel();
            this.labelTransverse = new System.Windows.Forms.ToolStripLabel();
            this.groupTOFD = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarTOFD = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseTOFD = new System.Windows.Forms.ToolStripLabel();
            this.lblTOFD = new System.Windows.Forms.ToolStripLabel();
            this.groupVolumetrics = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarVolumetrics = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseVolumetrics = new System.Windows.Forms.ToolStripLabel();
            this.lblVolumetrics2 = new System.Windows.Forms.ToolStripLabel();
            this.groupFills = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarFills = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseFills = new System.Windows.Forms.ToolStripLabel();
            this.lblFills2 = new System.Windows.Forms.ToolStripLabel();
            this.groupNotches = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarNotches = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseNotches = new System.Windows.Forms.ToolStripLabel();
            this.lblNotches = new System.Windows.Forms.ToolStripLabel();
            this.groupDimensions = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarDimensions = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseDimensions = new System.Windows.Forms.ToolStripLabel();
            this.lblDimensions = new System.Windows.Forms.ToolStripLabel();
            this.valWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valOverlapWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.surface = new MiraRa.RenderSurface();
            this.cmdToolZoomFit = new System.Windows.Forms.ToolStripButton();
            this.cmdToolWindow = new System.Windows.Forms.ToolStripButton();
            this.cmdToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.cmdToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.cmdFileReport = new System.Windows.Forms.ToolStripButton();
            this.centerNotchParams = new ZoneTargetParamsNotchNoDepth();
            this.rootNotchHAZParams = new ZoneTargetParamsNotch();
            this.rootNotch15Params = new ZoneTargetParamsNotch();
            this.rootNotch10Params = new ZoneTargetParamsNotch();
            this.rootNotch05Params = new ZoneTargetParamsNotch();
            this.capNotchHAZParams = new ZoneTargetParamsNotch();
            this.capNotch10Params = new ZoneTargetParamsNotch();
            this.capNotch05Params = new ZoneTargetParamsNotch();
            this.rootFillsParams = new ZoneTargetParamsFill();
            this.hotPassParams = new ZoneTargetParamsFillWithAngle();
            this.fillsParams = new ZoneTargetParamsFill();
            this.volumetricRootsParams = new ZoneTargetParamsVolumetric();
            this.volumetricsParams = new ZoneTargetParamsVolumetric();
            this.TOFDODParams = new ZoneTargetParamsTofd();
            this.transIDParams = new ZoneTargetParamsNotch();
            this.transODParams = new ZoneTargetParamsNotch();
            this.wtStripParams = new ZoneTargetParamsNotchNoWidth();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdRotaryPositions = new System.Windows.Forms.ToolStripButton();
            this.cmdTop = new System.Windows.Forms.ToolStripButton();
            this.groupPositioning = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarPositioning = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapsePositioning = new System.Windows.Forms.ToolStripLabel();
            this.lblPositioning = new System.Windows.Forms.ToolStripLabel();
            this.cmdNotchesDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdNotchesVisisble = new System.Windows.Forms.ToolStripButton();
            this.chkOverlapVolumetrics = new System.Windows.Forms.CheckBox();
            this.chkOverlapFills = new System.Windows.Forms.CheckBox();
            this.chkOverlapNotches = new System.Windows.Forms.CheckBox();
            this.chkSymmetrical = new System.Windows.Forms.CheckBox();
            this.cmdMiscDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdMiscVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdTransverseDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdTransverseVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdTOFDDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdTOFDVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdVolumetricsDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdVolumetricsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdFillsDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdFillsVisible = new System.Windows.Forms.ToolStripButton();
            this.valOverlapVolumetricsThreshold = new SYTAREX.UI.Graphite.SpinSlider();
            this.valOverlapFillsThreshold = new SYTAREX.UI.Graphite.SpinSlider();
            this.cmdDetails = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.cmdShow = new System.Windows.Forms.ToolStripButton();
            this.cmdTable = new System.Windows.Forms.ToolStripButton();
            this.panelDetails = new System.Windows.Forms.Panel();
            this.dgvTargets = new SYTAREX.UI.DataGridView.DataGridViewDoubleBuffered();
            this.bsTargets = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAddManual = new System.Windows.Forms.ToolStripButton();
            this.cmdRemoveManual = new System.Windows.Forms.ToolStripButton();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.cmdOpenCalBlock = new System.Windows.Forms.ToolStripButton();
            this.cmdSaveCalBlock = new System.Windows.Forms.ToolStripButton();
            this.dlgFileExport = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileImport = new System.Windows.Forms.OpenFileDialog();
            this.sideDrilledHoleIDParams = new ZoneTargetParamsNotch();
            this.sideDrilledHoleODParams = new ZoneTargetParamsNotch();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.theHelpProvider = new System.Windows.Forms.HelpProvider();
            this.lblDSCenterLength = new System.Windows.Forms.Label();
            this.valDSCenterLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblUSCenterLength = new System.Windows.Forms.Label();
            this.lblUSWingLength = new System.Windows.Forms.Label();
            this.valUSCenterLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valUSWingLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkAutoLength = new System.Windows.Forms.CheckBox();
            this.lblDSWingLength = new System.Windows.Forms.Label();
            this.valDSWingLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.groupDisplay = new SYTAREX.UI.Graphite.GroupBox();
            this.chkSeparateWings = new System.Windows.Forms.CheckBox();
            this.chkShowDSIDPositionDims = new System.Windows.Forms.CheckBox();
            this.chkShowHAZ = new System.Windows.Forms.CheckBox();
            this.chkShowWeld = new System.Windows.Forms.CheckBox();
            this.toolbarDisplay = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseGeneral = new System.Windows.Forms.ToolStripLabel();
            this.lblDisplay = new System.Windows.Forms.ToolStripLabel();
            this.label13 = new System.Windows.Forms.Label();
            this.txtEdgeEdge = new System.Windows.Forms.TextBox();
            this.txtEdgeWing = new System.Windows.Forms.TextBox();
            this.txtEdgeWT = new System.Windows.Forms.TextBox();
            this.txtEdgeTrans = new System.Windows.Forms.TextBox();
            this.txtEdgeCenter = new System.Windows.Forms.TextBox();
            this.txtEdgeFBH = new System.Windows.Forms.TextBox();
            this.txtEdgeNotch = new System.Windows.Forms.TextBox();
            this.lblEdge2 = new System.Windows.Forms.Label();
            this.txtFBHFBH = new System.Windows.Forms.TextBox();
            this.txtCenterCenter = new System.Windows.Forms.TextBox();
            this.txtCenterFBH = new System.Windows.Forms.TextBox();
            this.txtTransTrans = new System.Windows.Forms.TextBox();
            this.txtTransCenter = new System.Windows.Forms.TextBox();
            this.txtTransFBH = new System.Windows.Forms.TextBox();
            this.txtWTWT = new System.Windows.Forms.TextBox();
            this.txtWTTrans = new System.Windows.Forms.TextBox();
            this.txtWTCenter = new System.Windows.Forms.TextBox();
            this.txtWTFBH = new System.Windows.Forms.TextBox();
            this.txtNotchNotch = new System.Windows.Forms.TextBox();
            this.txtFBHNotch = new System.Windows.Forms.TextBox();
            this.txtCenterNotch = new System.Windows.Forms.TextBox();
            this.txtTransNotch = new System.Windows.Forms.TextBox();
            this.txtWTNotch = new System.Windows.Forms.TextBox();
            this.txtWingWing = new System.Windows.Forms.TextBox();
            this.txtWingWT = new System.Windows.Forms.TextBox();
            this.txtWingTrans = new System.Windows.Forms.TextBox();
            this.txtWingCenter = new System.Windows.Forms.TextBox();
            this.txtWingFBH = new System.Windows.Forms.TextBox();
            this.txtWingNotch = new System.Windows.Forms.TextBox();
            this.lblWing = new System.Windows.Forms.Label();
            this.lblWT = new System.Windows.Forms.Label();
            this.lblTrans = new System.Windows.Forms.Label();
            this.lblCenter = new System.Windows.Forms.Label();
            this.lblFBH = new System.Windows.Forms.Label();
            this.lblNotch = new System.Windows.Forms.Label();
            this.lblNotch2 = new System.Windows.Forms.Label();
            this.lblFBH2 = new System.Windows.Forms.Label();
            this.lblCenter2 = new System.Windows.Forms.Label();
            this.lblTrans2 = new System.Windows.Forms.Label();
            this.lblWT2 = new System.Windows.Forms.Label();
            this.lblWing2 = new System.Windows.Forms.Label();
            this.lblSpacing = new System.Windows.Forms.Label();
            this.lblPositionFrom = new System.Windows.Forms.Label();
            this.rdoUSEdge = new System.Windows.Forms.RadioButton();
            this.rdoCenter = new System.Windows.Forms.RadioButton();
            this.chkAutoPositioning = new System.Windows.Forms.CheckBox();
            this.panelPositionOffsets = new System.Windows.Forms.Panel();
            this.chkShowNotchEdgeDims = new System.Windows.Forms.CheckBox();
            this.chkHorizonalTopView = new System.Windows.Forms.CheckBox();
            this.valThickness = new SYTAREX.UI.Graphite.SpinSlider();
            this.valOD = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblLayout = new System.Windows.Forms.Label();
            this.rdoSBlock = new System.Windows.Forms.RadioButton();
            this.rdoZBlock = new System.Windows.Forms.RadioButton();
            this.cmdCloneManual = new System.Windows.Forms.ToolStripButton();
            this.TOFDIDParams = new ZoneTargetParamsTofd();
            this.TOFDOD2Params = new ZoneTargetParamsTofd();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.chkSeparateStreams = new System.Windows.Forms.CheckBox();
            this.txtDownstreamLabel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUpstreamLabel = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAutoGenerate = new System.Windows.Forms.ToolStripButton();
            this.cmdGenerate = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.chkShowDSODPositionDims = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkShowUSIDPositionDims = new System.Windows.Forms.CheckBox();
            this.chkShowUSODPositionDims = new System.Windows.Forms.CheckBox();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.cmdManual = new System.Windows.Forms.ToolStripButton();
            this.rdoDSEdge = new System.Windows.Forms.RadioButton();
            this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmZoneName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmStream = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmSection = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmPosition = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmX = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmY = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmWidth = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmLength = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmDepth = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmAngle = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmNotchAngle = new SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn();
            this.clmRadiused = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupSlots = new SYTAREX.UI.Graphite.GroupBox();
            this.toolbarSlots = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseSlots = new System.Windows.Forms.ToolStripLabel();
            this.lblSlots = new System.Windows.Forms.ToolStripLabel();
            this.cmdSlotsDimsVisible = new System.Windows.Forms.ToolStripButton();
            this.cmdSlotsVisible = new System.Windows.Forms.ToolStripButton();
            this.groupMountingBracket = new SYTAREX.UI.Graphite.GroupBox();
            this.plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseMounting = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.mountingBracket1 = new MountingBracket();
            this.cmdAddDrawingSet = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdOpenCalBlock,
            this.cmdSaveCalBlock,
            this.toolStripLabel5,
            this.cmdFileReport,
            this.cmdAddDrawingSet,
            this.cmdRotaryPositions,
            this.cmdDetails,
            this.toolStripLabel4,
            this.cmdSide,
            this.cmdTop,
            this.cmd3D,
            this.cmdTable,
            this.toolStripLabel2,
            this.cmdToolZoomFit,
            this.cmdToolWindow,
            this.cmdToolZoomIn,
            this.cmdToolZoomOut,
            this.toolStripLabel1,
            this.cmdAutoGenerate,
            this.cmdManual,
            this.cmdGenerate,
            this.toolStripLabel7,
            this.cmdAddManual,
            this.cmdCloneManual,
            this.cmdRemoveManual,
            this.toolStripLabel8,
            this.cmdShow,
            this.toolStripLabel9,
            this.toolStripLabel6,
            this.cmdHelp
            });
            this.toolBar.Name = "toolBar";
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Size = new System.Drawing.Size(320, 30);
            this.cmdOpenCalBlock.Name = "cmdOpenCalBlock";
            this.cmdOpenCalBlock.Text = "Open";
            this.cmdOpenCalBlock.Click += new System.EventHandler(this.cmdOpenCalBlock_Click);
            this.cmdSaveCalBlock.Name = "cmdSaveCalBlock";
            this.cmdSaveCalBlock.Text = "Save";
            this.cmdSaveCalBlock.Click += new System.EventHandler(this.cmdSaveCalBlock_Click);
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Text = "|";
            this.cmdFileReport.Name = "cmdFileReport";
            this.cmdFileReport.Text = "Report";
            this.cmdFileReport.Click += new System.EventHandler(this.cmdFileReport_Click);
            this.cmdAddDrawingSet.Name = "cmdAddDrawingSet";
            this.cmdAddDrawingSet.Text = "Add Drawing Set";
            this.cmdAddDrawingSet.Click += new System.EventHandler(this.cmdAddDrawingSet_Click);
            this.cmdRotaryPositions.Name = "cmdRotaryPositions";
            this.cmdRotaryPositions.Text = "Rotary Positions";
            this.cmdRotaryPositions.Click += new System.EventHandler(this.cmdRotaryPositions_Click);
            this.cmdDetails.Name = "cmdDetails";
            this.cmdDetails.Text = "Details";
            this.cmdDetails.Click += new System.EventHandler(this.cmdInfo_Click);
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Text = "|";
            this.cmdSide.Name = "cmdSide";
            this.cmdSide.Text = "Side";
            this.cmdSide.Click += new System.EventHandler(this.cmdSide_Click);
            this.cmdTop.Name = "cmdTop";
            this.cmdTop.Text = "Top";
            this.cmdTop.Click += new System.EventHandler(this.cmdTop_Click);
            this.cmd3D.Name = "cmd3D";
            this.cmd3D.Text = "3D";
            this.cmd3D.Click += new System.EventHandler(this.cmd3D_Click);
            this.cmdTable.Name = "cmdTable";
            this.cmdTable.Text = "Table";
            this.cmdTable.Click += new System.EventHandler(this.cmdShowTargetTable_Click);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Text = "|";
            this.cmdToolZoomFit.Name = "cmdToolZoomFit";
            this.cmdToolZoomFit.Text = "Zoom Fit";
            this.cmdToolZoomFit.Click += new System.EventHandler(this.cmdToolZoomFit_Click);
            this.cmdToolWindow.Name = "cmdToolWindow";
            this.cmdToolWindow.Text = "Zoom Window";
            this.cmdToolWindow.Click += new System.EventHandler(this.cmdToolWindow_Click);
            this.cmdToolZoomIn.Name = "cmdToolZoomIn";
            this.cmdToolZoomIn.Text = "Zoom In";
            this.cmdToolZoomIn.Click += new System.EventHandler(this.cmdToolZoomIn_Click);
            this.cmdToolZoomOut.Name = "cmdToolZoomOut";
            this.cmdToolZoomOut.Text = "Zoom Out";
            this.cmdToolZoomOut.Click += new System.EventHandler(this.cmdToolZoomOut_Click);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "|";
            this.cmdAutoGenerate.Name = "cmdAutoGenerate";
            this.cmdAutoGenerate.Text = "Auto";
            this.cmdAutoGenerate.Click += new System.EventHandler(this.cmdAutoGenerate_Click);
            this.cmdManual.Name = "cmdManual";
            this.cmdManual.Text = "Manual";
            this.cmdManual.Click += new System.EventHandler(this.cmdManual_Click);
            this.cmdGenerate.Name = "cmdGenerate";
            this.cmdGenerate.Text = "Generate";
            this.cmdGenerate.Click += new System.EventHandler(this.cmdGenerate_Click);
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Text = "|";
            this.cmdAddManual.Name = "cmdAddManual";
            this.cmdAddManual.Text = "Add";
            this.cmdAddManual.Click += new System.EventHandler(this.cmdAddManual_Click);
            this.cmdCloneManual.Name = "cmdCloneManual";
            this.cmdCloneManual.Text = "Clone";
            this.cmdCloneManual.Click += new System.EventHandler(this.cmdCloneManual_Click);
            this.cmdRemoveManual.Name = "cmdRemoveManual";
            this.cmdRemoveManual.Text = "Remove";
            this.cmdRemoveManual.Click += new System.EventHandler(this.cmdRemoveManual_Click);
            this.toolStripLabel8.Name = "toolStripLabel8";
            this.toolStripLabel8.Text = "|";
            this.cmdShow.Name = "cmdShow";
            this.cmdShow.Text = "Show on Main";
            this.cmdShow.Click += new System.EventHandler(this.cmdShow_Click);
            this.toolStripLabel9.Name = "toolStripLabel9";
            this.toolStripLabel9.Text = "|";
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Text = "|";
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Text = "Help";
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // toolbarDimensions
            // 
            this.toolbarDimensions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarDimensions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseDimensions,
            this.lblDimensions
            });
            this.toolbarDimensions.Name = "toolbarDimensions";
            this.toolbarDimensions.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarDimensions.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseDimensions.Name = "cmdCollapseDimensions";
            this.cmdCollapseDimensions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseDimensions.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblDimensions.Name = "lblDimensions";
            this.lblDimensions.Text = "Dimensions";
            this.cmdCollapseDimensions.Click += new System.EventHandler(this.cmdCollapseDimensions_Click);
            // 
            // valThickness
            // 
            this.valThickness.Name = "valThickness";
            this.valThickness.Dock = System.Windows.Forms.DockStyle.Top;
            this.valThickness.Height = 15;
            this.valThickness.Text = "Thickness";
            this.valThickness.CaptionWidth = 120;
            this.valThickness.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valThickness.Format = "0.00";
            this.valThickness.Max = 1000F;
            this.valThickness.OverrideMax = true;
            this.valThickness.UnitLabel = "mm";
            this.valThickness.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valThickness.Enabled = false;
            // 
            // valOD
            // 
            this.valOD.Name = "valOD";
            this.valOD.Dock = System.Windows.Forms.DockStyle.Top;
            this.valOD.Height = 15;
            this.valOD.Text = "OD";
            this.valOD.CaptionWidth = 120;
            this.valOD.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOD.Format = "0.00";
            this.valOD.Max = 1000F;
            this.valOD.OverrideMax = true;
            this.valOD.UnitLabel = "mm";
            this.valOD.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOD.Enabled = false;
            // 
            // valWidth
            // 
            this.valWidth.Name = "valWidth";
            this.valWidth.Dock = System.Windows.Forms.DockStyle.Top;
            this.valWidth.Height = 15;
            this.valWidth.Text = "Width";
            this.valWidth.CaptionWidth = 120;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valWidth.Format = "0.00";
            this.valWidth.Max = 1000F;
            this.valWidth.OverrideMax = true;
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // valOverlapWidth
            // 
            this.valOverlapWidth.Name = "valOverlapWidth";
            this.valOverlapWidth.Dock = System.Windows.Forms.DockStyle.Top;
            this.valOverlapWidth.Height = 15;
            this.valOverlapWidth.Text = "Overlap Width";
            this.valOverlapWidth.CaptionWidth = 120;
            this.valOverlapWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOverlapWidth.Format = "0.00";
            this.valOverlapWidth.Max = 1000F;
            this.valOverlapWidth.OverrideMax = true;
            this.valOverlapWidth.UnitLabel = "mm";
            this.valOverlapWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOverlapWidth.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // chkAutoLength
            // 
            this.chkAutoLength.Name = "chkAutoLength";
            this.chkAutoLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAutoLength.Height = 20;
            this.chkAutoLength.Text = "Auto Length";
            this.chkAutoLength.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // lblUSWingLength
            // 
            this.lblUSWingLength.Name = "lblUSWingLength";
            this.lblUSWingLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblUSWingLength.Height = 20;
            this.lblUSWingLength.Text = "US Wing Length";
            // 
            // valUSWingLength
            // 
            this.valUSWingLength.Name = "valUSWingLength";
            this.valUSWingLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.valUSWingLength.Height = 15;
            this.valUSWingLength.CaptionWidth = 0;
            this.valUSWingLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valUSWingLength.Format = "0.00";
            this.valUSWingLength.Max = 1000F;
            this.valUSWingLength.OverrideMax = true;
            this.valUSWingLength.UnitLabel = "mm";
            this.valUSWingLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valUSWingLength.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // lblUSCenterLength
            // 
            this.lblUSCenterLength.Name = "lblUSCenterLength";
            this.lblUSCenterLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblUSCenterLength.Height = 20;
            this.lblUSCenterLength.Text = "US Center Length";
            // 
            // valUSCenterLength
            // 
            this.valUSCenterLength.Name = "valUSCenterLength";
            this.valUSCenterLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.valUSCenterLength.Height = 15;
            this.valUSCenterLength.CaptionWidth = 0;
            this.valUSCenterLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valUSCenterLength.Format = "0.00";
            this.valUSCenterLength.Max = 1000F;
            this.valUSCenterLength.OverrideMax = true;
            this.valUSCenterLength.UnitLabel = "mm";
            this.valUSCenterLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valUSCenterLength.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // lblDSCenterLength
            // 
            this.lblDSCenterLength.Name = "lblDSCenterLength";
            this.lblDSCenterLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDSCenterLength.Height = 20;
            this.lblDSCenterLength.Text = "DS Center Length";
            // 
            // valDSCenterLength
            // 
            this.valDSCenterLength.Name = "valDSCenterLength";
            this.valDSCenterLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.valDSCenterLength.Height = 15;
            this.valDSCenterLength.CaptionWidth = 0;
            this.valDSCenterLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valDSCenterLength.Format = "0.00";
            this.valDSCenterLength.Max = 1000F;
            this.valDSCenterLength.OverrideMax = true;
            this.valDSCenterLength.UnitLabel = "mm";
            this.valDSCenterLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valDSCenterLength.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // lblDSWingLength
            // 
            this.lblDSWingLength.Name = "lblDSWingLength";
            this.lblDSWingLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDSWingLength.Height = 20;
            this.lblDSWingLength.Text = "DS Wing Length";
            // 
            // valDSWingLength
            // 
            this.valDSWingLength.Name = "valDSWingLength";
            this.valDSWingLength.Dock = System.Windows.Forms.DockStyle.Top;
            this.valDSWingLength.Height = 15;
            this.valDSWingLength.CaptionWidth = 0;
            this.valDSWingLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valDSWingLength.Format = "0.00";
            this.valDSWingLength.Max = 1000F;
            this.valDSWingLength.OverrideMax = true;
            this.valDSWingLength.UnitLabel = "mm";
            this.valDSWingLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valDSWingLength.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // lblLayout
            // 
            this.lblLayout.Name = "lblLayout";
            this.lblLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLayout.Height = 20;
            this.lblLayout.Text = "Layout";
            // 
            // rdoZBlock
            // 
            this.rdoZBlock.Name = "rdoZBlock";
            this.rdoZBlock.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoZBlock.Height = 20;
            this.rdoZBlock.Text = "Z Block";
            this.rdoZBlock.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // rdoSBlock
            // 
            this.rdoSBlock.Name = "rdoSBlock";
            this.rdoSBlock.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoSBlock.Height = 20;
            this.rdoSBlock.Text = "S Block";
            this.rdoSBlock.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // groupDimensions
            // 
            this.groupDimensions.Name = "groupDimensions";
            this.groupDimensions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupDimensions.BarHeight = 30;
            this.groupDimensions.Height = 310;
            this.groupDimensions.Controls.Add(this.rdoSBlock);
            this.groupDimensions.Controls.Add(this.rdoZBlock);
            this.groupDimensions.Controls.Add(this.lblLayout);
            this.groupDimensions.Controls.Add(this.valDSWingLength);
            this.groupDimensions.Controls.Add(this.lblDSWingLength);
            this.groupDimensions.Controls.Add(this.valDSCenterLength);
            this.groupDimensions.Controls.Add(this.lblDSCenterLength);
            this.groupDimensions.Controls.Add(this.valUSCenterLength);
            this.groupDimensions.Controls.Add(this.lblUSCenterLength);
            this.groupDimensions.Controls.Add(this.valUSWingLength);
            this.groupDimensions.Controls.Add(this.lblUSWingLength);
            this.groupDimensions.Controls.Add(this.chkAutoLength);
            this.groupDimensions.Controls.Add(this.valOverlapWidth);
            this.groupDimensions.Controls.Add(this.valWidth);
            this.groupDimensions.Controls.Add(this.valOD);
            this.groupDimensions.Controls.Add(this.valThickness);
            this.groupDimensions.Controls.Add(this.toolbarDimensions);
            // 
            // toolbarPositioning
            // 
            this.toolbarPositioning.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarPositioning.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapsePositioning,
            this.lblPositioning
            });
            this.toolbarPositioning.Name = "toolbarPositioning";
            this.toolbarPositioning.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarPositioning.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapsePositioning.Name = "cmdCollapsePositioning";
            this.cmdCollapsePositioning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapsePositioning.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblPositioning.Name = "lblPositioning";
            this.lblPositioning.Text = "Positioning";
            this.cmdCollapsePositioning.Click += new System.EventHandler(this.cmdCollapsePositioning_Click);
            // 
            // chkAutoPositioning
            // 
            this.chkAutoPositioning.Name = "chkAutoPositioning";
            this.chkAutoPositioning.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAutoPositioning.Height = 20;
            this.chkAutoPositioning.Text = "Auto Positioning";
            this.chkAutoPositioning.CheckedChanged += new System.EventHandler(this.AutoPositioningChanged);
            // 
            // chkSymmetrical
            // 
            this.chkSymmetrical.Name = "chkSymmetrical";
            this.chkSymmetrical.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSymmetrical.Height = 20;
            this.chkSymmetrical.Text = "Symmetrical";
            this.chkSymmetrical.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkOverlapNotches
            // 
            this.chkOverlapNotches.Name = "chkOverlapNotches";
            this.chkOverlapNotches.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkOverlapNotches.Height = 20;
            this.chkOverlapNotches.Text = "Overlap Notches";
            this.chkOverlapNotches.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkOverlapFills
            // 
            this.chkOverlapFills.Name = "chkOverlapFills";
            this.chkOverlapFills.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkOverlapFills.Height = 20;
            this.chkOverlapFills.Text = "Overlap Fills";
            this.chkOverlapFills.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // valOverlapFillsThreshold
            // 
            this.valOverlapFillsThreshold.Name = "valOverlapFillsThreshold";
            this.valOverlapFillsThreshold.Dock = System.Windows.Forms.DockStyle.Top;
            this.valOverlapFillsThreshold.Height = 15;
            this.valOverlapFillsThreshold.Text = "Fills Threshold";
            this.valOverlapFillsThreshold.CaptionWidth = 120;
            this.valOverlapFillsThreshold.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOverlapFillsThreshold.Format = "0.00";
            this.valOverlapFillsThreshold.Max = 1000F;
            this.valOverlapFillsThreshold.OverrideMax = true;
            this.valOverlapFillsThreshold.UnitLabel = "mm";
            this.valOverlapFillsThreshold.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOverlapFillsThreshold.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // chkOverlapVolumetrics
            // 
            this.chkOverlapVolumetrics.Name = "chkOverlapVolumetrics";
            this.chkOverlapVolumetrics.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkOverlapVolumetrics.Height = 20;
            this.chkOverlapVolumetrics.Text = "Overlap Volumetrics";
            this.chkOverlapVolumetrics.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // valOverlapVolumetricsThreshold
            // 
            this.valOverlapVolumetricsThreshold.Name = "valOverlapVolumetricsThreshold";
            this.valOverlapVolumetricsThreshold.Dock = System.Windows.Forms.DockStyle.Top;
            this.valOverlapVolumetricsThreshold.Height = 15;
            this.valOverlapVolumetricsThreshold.Text = "Volumetrics Threshold";
            this.valOverlapVolumetricsThreshold.CaptionWidth = 120;
            this.valOverlapVolumetricsThreshold.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOverlapVolumetricsThreshold.Format = "0.00";
            this.valOverlapVolumetricsThreshold.Max = 1000F;
            this.valOverlapVolumetricsThreshold.OverrideMax = true;
            this.valOverlapVolumetricsThreshold.UnitLabel = "mm";
            this.valOverlapVolumetricsThreshold.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOverlapVolumetricsThreshold.Changed += new System.EventHandler(this.ParameterChanged);
            // 
            // lblPositionFrom
            // 
            this.lblPositionFrom.Name = "lblPositionFrom";
            this.lblPositionFrom.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPositionFrom.Height = 20;
            this.lblPositionFrom.Text = "Position From";
            // 
            // rdoUSEdge
            // 
            this.rdoUSEdge.Name = "rdoUSEdge";
            this.rdoUSEdge.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoUSEdge.Height = 20;
            this.rdoUSEdge.Text = "US Edge";
            this.rdoUSEdge.CheckedChanged += new System.EventHandler(this.PositionFromChanged);
            // 
            // rdoCenter
            // 
            this.rdoCenter.Name = "rdoCenter";
            this.rdoCenter.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoCenter.Height = 20;
            this.rdoCenter.Text = "Center";
            this.rdoCenter.CheckedChanged += new System.EventHandler(this.PositionFromChanged);
            // 
            // rdoDSEdge
            // 
            this.rdoDSEdge.Name = "rdoDSEdge";
            this.rdoDSEdge.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoDSEdge.Height = 20;
            this.rdoDSEdge.Text = "DS Edge";
            this.rdoDSEdge.CheckedChanged += new System.EventHandler(this.PositionFromChanged);
            // 
            // lblSpacing
            // 
            this.lblSpacing.Name = "lblSpacing";
            this.lblSpacing.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSpacing.Height = 20;
            this.lblSpacing.Text = "Spacing";
            // 
            // panelPositionOffsets
            // 
            this.panelPositionOffsets.Name = "panelPositionOffsets";
            this.panelPositionOffsets.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPositionOffsets.Height = 180;
            // 
            // groupPositioning
            // 
            this.groupPositioning.Name = "groupPositioning";
            this.groupPositioning.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPositioning.BarHeight = 30;
            this.groupPositioning.Height = 440;
            this.groupPositioning.Controls.Add(this.panelPositionOffsets);
            this.groupPositioning.Controls.Add(this.lblSpacing);
            this.groupPositioning.Controls.Add(this.rdoDSEdge);
            this.groupPositioning.Controls.Add(this.rdoCenter);
            this.groupPositioning.Controls.Add(this.rdoUSEdge);
            this.groupPositioning.Controls.Add(this.lblPositionFrom);
            this.groupPositioning.Controls.Add(this.valOverlapVolumetricsThreshold);
            this.groupPositioning.Controls.Add(this.chkOverlapVolumetrics);
            this.groupPositioning.Controls.Add(this.valOverlapFillsThreshold);
            this.groupPositioning.Controls.Add(this.chkOverlapFills);
            this.groupPositioning.Controls.Add(this.chkOverlapNotches);
            this.groupPositioning.Controls.Add(this.chkSymmetrical);
            this.groupPositioning.Controls.Add(this.chkAutoPositioning);
            this.groupPositioning.Controls.Add(this.toolbarPositioning);
            // 
            // toolbarDisplay
            // 
            this.toolbarDisplay.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarDisplay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseGeneral,
            this.lblDisplay
            });
            this.toolbarDisplay.Name = "toolbarDisplay";
            this.toolbarDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarDisplay.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseGeneral.Name = "cmdCollapseGeneral";
            this.cmdCollapseGeneral.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseGeneral.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Text = "Display";
            this.cmdCollapseGeneral.Click += new System.EventHandler(this.cmdCollapseDisplay_Click);
            // 
            // chkShowWeld
            // 
            this.chkShowWeld.Name = "chkShowWeld";
            this.chkShowWeld.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowWeld.Height = 20;
            this.chkShowWeld.Text = "Show Weld";
            this.chkShowWeld.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkShowHAZ
            // 
            this.chkShowHAZ.Name = "chkShowHAZ";
            this.chkShowHAZ.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowHAZ.Height = 20;
            this.chkShowHAZ.Text = "Show HAZ";
            this.chkShowHAZ.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // label3
            // 
            this.label3.Name = "label3";
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Height = 20;
            this.label3.Text = "Position Dimensions";
            // 
            // chkShowUSODPositionDims
            // 
            this.chkShowUSODPositionDims.Name = "chkShowUSODPositionDims";
            this.chkShowUSODPositionDims.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowUSODPositionDims.Height = 20;
            this.chkShowUSODPositionDims.Text = "US OD";
            this.chkShowUSODPositionDims.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkShowUSIDPositionDims
            // 
            this.chkShowUSIDPositionDims.Name = "chkShowUSIDPositionDims";
            this.chkShowUSIDPositionDims.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowUSIDPositionDims.Height = 20;
            this.chkShowUSIDPositionDims.Text = "US ID";
            this.chkShowUSIDPositionDims.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkShowDSODPositionDims
            // 
            this.chkShowDSODPositionDims.Name = "chkShowDSODPositionDims";
            this.chkShowDSODPositionDims.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowDSODPositionDims.Height = 20;
            this.chkShowDSODPositionDims.Text = "DS OD";
            this.chkShowDSODPositionDims.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkShowDSIDPositionDims
            // 
            this.chkShowDSIDPositionDims.Name = "chkShowDSIDPositionDims";
            this.chkShowDSIDPositionDims.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowDSIDPositionDims.Height = 20;
            this.chkShowDSIDPositionDims.Text = "DS ID";
            this.chkShowDSIDPositionDims.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkShowNotchEdgeDims
            // 
            this.chkShowNotchEdgeDims.Name = "chkShowNotchEdgeDims";
            this.chkShowNotchEdgeDims.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowNotchEdgeDims.Height = 20;
            this.chkShowNotchEdgeDims.Text = "Notch Edge Dimensions";
            this.chkShowNotchEdgeDims.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkSeparateWings
            // 
            this.chkSeparateWings.Name = "chkSeparateWings";
            this.chkSeparateWings.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSeparateWings.Height = 20;
            this.chkSeparateWings.Text = "Separate Wings";
            this.chkSeparateWings.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkSeparateStreams
            // 
            this.chkSeparateStreams.Name = "chkSeparateStreams";
            this.chkSeparateStreams.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSeparateStreams.Height = 20;
            this.chkSeparateStreams.Text = "Separate Streams";
            this.chkSeparateStreams.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // chkHorizonalTopView
            // 
            this.chkHorizonalTopView.Name = "chkHorizonalTopView";
            this.chkHorizonalTopView.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkHorizonalTopView.Height = 20;
            this.chkHorizonalTopView.Text = "Horizontal Top View";
            this.chkHorizonalTopView.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Height = 20;
            this.label1.Text = "Upstream Label";
            // 
            // txtUpstreamLabel
            // 
            this.txtUpstreamLabel.Name = "txtUpstreamLabel";
            this.txtUpstreamLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtUpstreamLabel.Height = 20;
            this.txtUpstreamLabel.Leave += new System.EventHandler(this.ParameterChanged);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Height = 20;
            this.label2.Text = "Downstream Label";
            // 
            // txtDownstreamLabel
            // 
            this.txtDownstreamLabel.Name = "txtDownstreamLabel";
            this.txtDownstreamLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtDownstreamLabel.Height = 20;
            this.txtDownstreamLabel.Leave += new System.EventHandler(this.ParameterChanged);
            // 
            // groupDisplay
            // 
            this.groupDisplay.Name = "groupDisplay";
            this.groupDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupDisplay.BarHeight = 30;
            this.groupDisplay.Height = 330;
            this.groupDisplay.Controls.Add(this.txtDownstreamLabel);
            this.groupDisplay.Controls.Add(this.label2);
            this.groupDisplay.Controls.Add(this.txtUpstreamLabel);
            this.groupDisplay.Controls.Add(this.label1);
            this.groupDisplay.Controls.Add(this.chkHorizonalTopView);
            this.groupDisplay.Controls.Add(this.chkSeparateStreams);
            this.groupDisplay.Controls.Add(this.chkSeparateWings);
            this.groupDisplay.Controls.Add(this.chkShowNotchEdgeDims);
            this.groupDisplay.Controls.Add(this.chkShowDSIDPositionDims);
            this.groupDisplay.Controls.Add(this.chkShowDSODPositionDims);
            this.groupDisplay.Controls.Add(this.chkShowUSIDPositionDims);
            this.groupDisplay.Controls.Add(this.chkShowUSODPositionDims);
            this.groupDisplay.Controls.Add(this.label3);
            this.groupDisplay.Controls.Add(this.chkShowHAZ);
            this.groupDisplay.Controls.Add(this.chkShowWeld);
            this.groupDisplay.Controls.Add(this.toolbarDisplay);
            // 
            // toolbarNotches
            // 
            this.toolbarNotches.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarNotches.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseNotches,
            this.lblNotches,
            this.cmdNotchesVisisble,
            this.cmdNotchesDimsVisible
            });
            this.toolbarNotches.Name = "toolbarNotches";
            this.toolbarNotches.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarNotches.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseNotches.Name = "cmdCollapseNotches";
            this.cmdCollapseNotches.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseNotches.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblNotches.Name = "lblNotches";
            this.lblNotches.Text = "Notches";
            this.cmdNotchesVisisble.Name = "cmdNotchesVisisble";
            this.cmdNotchesVisisble.Text = "Show";
            this.cmdNotchesDimsVisible.Name = "cmdNotchesDimsVisible";
            this.cmdNotchesDimsVisible.Text = "Dims";
            this.cmdNotchesVisisble.CheckOnClick = true;
            this.cmdNotchesVisisble.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdNotchesDimsVisible.CheckOnClick = true;
            this.cmdNotchesDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseNotches.Click += new System.EventHandler(this.cmdCollapseNotches_Click);
            // 
            // centerNotchParams
            // 
            this.centerNotchParams.Name = "centerNotchParams";
            this.centerNotchParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.centerNotchParams.Height = 82;
            this.centerNotchParams.Text = "Center Notch";
            this.centerNotchParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // capNotch05Params
            // 
            this.capNotch05Params.Name = "capNotch05Params";
            this.capNotch05Params.Dock = System.Windows.Forms.DockStyle.Top;
            this.capNotch05Params.Height = 82;
            this.capNotch05Params.Text = "Cap Notch 0.5";
            this.capNotch05Params.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // capNotch10Params
            // 
            this.capNotch10Params.Name = "capNotch10Params";
            this.capNotch10Params.Dock = System.Windows.Forms.DockStyle.Top;
            this.capNotch10Params.Height = 82;
            this.capNotch10Params.Text = "Cap Notch 1.0";
            this.capNotch10Params.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // capNotchHAZParams
            // 
            this.capNotchHAZParams.Name = "capNotchHAZParams";
            this.capNotchHAZParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.capNotchHAZParams.Height = 82;
            this.capNotchHAZParams.Text = "Cap Notch HAZ";
            this.capNotchHAZParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // rootNotch05Params
            // 
            this.rootNotch05Params.Name = "rootNotch05Params";
            this.rootNotch05Params.Dock = System.Windows.Forms.DockStyle.Top;
            this.rootNotch05Params.Height = 82;
            this.rootNotch05Params.Text = "Root Notch 0.5";
            this.rootNotch05Params.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // rootNotch10Params
            // 
            this.rootNotch10Params.Name = "rootNotch10Params";
            this.rootNotch10Params.Dock = System.Windows.Forms.DockStyle.Top;
            this.rootNotch10Params.Height = 82;
            this.rootNotch10Params.Text = "Root Notch 1.0";
            this.rootNotch10Params.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // rootNotch15Params
            // 
            this.rootNotch15Params.Name = "rootNotch15Params";
            this.rootNotch15Params.Dock = System.Windows.Forms.DockStyle.Top;
            this.rootNotch15Params.Height = 82;
            this.rootNotch15Params.Text = "Root Notch 1.5";
            this.rootNotch15Params.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // rootNotchHAZParams
            // 
            this.rootNotchHAZParams.Name = "rootNotchHAZParams";
            this.rootNotchHAZParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.rootNotchHAZParams.Height = 82;
            this.rootNotchHAZParams.Text = "Root Notch HAZ";
            this.rootNotchHAZParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // groupNotches
            // 
            this.groupNotches.Name = "groupNotches";
            this.groupNotches.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupNotches.BarHeight = 30;
            this.groupNotches.Height = 686;
            this.groupNotches.Controls.Add(this.rootNotchHAZParams);
            this.groupNotches.Controls.Add(this.rootNotch15Params);
            this.groupNotches.Controls.Add(this.rootNotch10Params);
            this.groupNotches.Controls.Add(this.rootNotch05Params);
            this.groupNotches.Controls.Add(this.capNotchHAZParams);
            this.groupNotches.Controls.Add(this.capNotch10Params);
            this.groupNotches.Controls.Add(this.capNotch05Params);
            this.groupNotches.Controls.Add(this.centerNotchParams);
            this.groupNotches.Controls.Add(this.toolbarNotches);
            // 
            // toolbarFills
            // 
            this.toolbarFills.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarFills.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseFills,
            this.lblFills2,
            this.cmdFillsVisible,
            this.cmdFillsDimsVisible
            });
            this.toolbarFills.Name = "toolbarFills";
            this.toolbarFills.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarFills.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseFills.Name = "cmdCollapseFills";
            this.cmdCollapseFills.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseFills.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblFills2.Name = "lblFills2";
            this.lblFills2.Text = "Fills";
            this.cmdFillsVisible.Name = "cmdFillsVisible";
            this.cmdFillsVisible.Text = "Show";
            this.cmdFillsDimsVisible.Name = "cmdFillsDimsVisible";
            this.cmdFillsDimsVisible.Text = "Dims";
            this.cmdFillsVisible.CheckOnClick = true;
            this.cmdFillsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdFillsDimsVisible.CheckOnClick = true;
            this.cmdFillsDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseFills.Click += new System.EventHandler(this.cmdCollapseFills_Click);
            // 
            // fillsParams
            // 
            this.fillsParams.Name = "fillsParams";
            this.fillsParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.fillsParams.Height = 82;
            this.fillsParams.Text = "Fills";
            this.fillsParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // hotPassParams
            // 
            this.hotPassParams.Name = "hotPassParams";
            this.hotPassParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.hotPassParams.Height = 82;
            this.hotPassParams.Text = "Hot Pass";
            this.hotPassParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // rootFillsParams
            // 
            this.rootFillsParams.Name = "rootFillsParams";
            this.rootFillsParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.rootFillsParams.Height = 82;
            this.rootFillsParams.Text = "Root Fills";
            this.rootFillsParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // groupFills
            // 
            this.groupFills.Name = "groupFills";
            this.groupFills.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupFills.BarHeight = 30;
            this.groupFills.Height = 276;
            this.groupFills.Controls.Add(this.rootFillsParams);
            this.groupFills.Controls.Add(this.hotPassParams);
            this.groupFills.Controls.Add(this.fillsParams);
            this.groupFills.Controls.Add(this.toolbarFills);
            // 
            // toolbarVolumetrics
            // 
            this.toolbarVolumetrics.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarVolumetrics.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseVolumetrics,
            this.lblVolumetrics2,
            this.cmdVolumetricsVisible,
            this.cmdVolumetricsDimsVisible
            });
            this.toolbarVolumetrics.Name = "toolbarVolumetrics";
            this.toolbarVolumetrics.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarVolumetrics.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseVolumetrics.Name = "cmdCollapseVolumetrics";
            this.cmdCollapseVolumetrics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseVolumetrics.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblVolumetrics2.Name = "lblVolumetrics2";
            this.lblVolumetrics2.Text = "Volumetrics";
            this.cmdVolumetricsVisible.Name = "cmdVolumetricsVisible";
            this.cmdVolumetricsVisible.Text = "Show";
            this.cmdVolumetricsDimsVisible.Name = "cmdVolumetricsDimsVisible";
            this.cmdVolumetricsDimsVisible.Text = "Dims";
            this.cmdVolumetricsVisible.CheckOnClick = true;
            this.cmdVolumetricsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdVolumetricsDimsVisible.CheckOnClick = true;
            this.cmdVolumetricsDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseVolumetrics.Click += new System.EventHandler(this.cmdCollapseVolumetrics_Click);
            // 
            // volumetricsParams
            // 
            this.volumetricsParams.Name = "volumetricsParams";
            this.volumetricsParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.volumetricsParams.Height = 82;
            this.volumetricsParams.Text = "Volumetrics";
            this.volumetricsParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // volumetricRootsParams
            // 
            this.volumetricRootsParams.Name = "volumetricRootsParams";
            this.volumetricRootsParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.volumetricRootsParams.Height = 82;
            this.volumetricRootsParams.Text = "Volumetric Roots";
            this.volumetricRootsParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // groupVolumetrics
            // 
            this.groupVolumetrics.Name = "groupVolumetrics";
            this.groupVolumetrics.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupVolumetrics.BarHeight = 30;
            this.groupVolumetrics.Height = 194;
            this.groupVolumetrics.Controls.Add(this.volumetricRootsParams);
            this.groupVolumetrics.Controls.Add(this.volumetricsParams);
            this.groupVolumetrics.Controls.Add(this.toolbarVolumetrics);
            // 
            // toolbarTOFD
            // 
            this.toolbarTOFD.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarTOFD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseTOFD,
            this.lblTOFD,
            this.cmdTOFDVisible,
            this.cmdTOFDDimsVisible
            });
            this.toolbarTOFD.Name = "toolbarTOFD";
            this.toolbarTOFD.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarTOFD.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseTOFD.Name = "cmdCollapseTOFD";
            this.cmdCollapseTOFD.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseTOFD.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblTOFD.Name = "lblTOFD";
            this.lblTOFD.Text = "TOFD";
            this.cmdTOFDVisible.Name = "cmdTOFDVisible";
            this.cmdTOFDVisible.Text = "Show";
            this.cmdTOFDDimsVisible.Name = "cmdTOFDDimsVisible";
            this.cmdTOFDDimsVisible.Text = "Dims";
            this.cmdTOFDVisible.CheckOnClick = true;
            this.cmdTOFDVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdTOFDDimsVisible.CheckOnClick = true;
            this.cmdTOFDDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseTOFD.Click += new System.EventHandler(this.cmdCollapseTOFD_Click);
            // 
            // TOFDODParams
            // 
            this.TOFDODParams.Name = "TOFDODParams";
            this.TOFDODParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.TOFDODParams.Height = 82;
            this.TOFDODParams.Text = "TOFD OD";
            this.TOFDODParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // TOFDOD2Params
            // 
            this.TOFDOD2Params.Name = "TOFDOD2Params";
            this.TOFDOD2Params.Dock = System.Windows.Forms.DockStyle.Top;
            this.TOFDOD2Params.Height = 82;
            this.TOFDOD2Params.Text = "TOFD OD 2";
            this.TOFDOD2Params.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // TOFDIDParams
            // 
            this.TOFDIDParams.Name = "TOFDIDParams";
            this.TOFDIDParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.TOFDIDParams.Height = 82;
            this.TOFDIDParams.Text = "TOFD ID";
            this.TOFDIDParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // groupTOFD
            // 
            this.groupTOFD.Name = "groupTOFD";
            this.groupTOFD.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupTOFD.BarHeight = 30;
            this.groupTOFD.Height = 276;
            this.groupTOFD.Controls.Add(this.TOFDIDParams);
            this.groupTOFD.Controls.Add(this.TOFDOD2Params);
            this.groupTOFD.Controls.Add(this.TOFDODParams);
            this.groupTOFD.Controls.Add(this.toolbarTOFD);
            // 
            // toolbarTransverse
            // 
            this.toolbarTransverse.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarTransverse.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseTransverse,
            this.labelTransverse,
            this.cmdTransverseVisible,
            this.cmdTransverseDimsVisible
            });
            this.toolbarTransverse.Name = "toolbarTransverse";
            this.toolbarTransverse.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarTransverse.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseTransverse.Name = "cmdCollapseTransverse";
            this.cmdCollapseTransverse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseTransverse.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.labelTransverse.Name = "labelTransverse";
            this.labelTransverse.Text = "Transverse";
            this.cmdTransverseVisible.Name = "cmdTransverseVisible";
            this.cmdTransverseVisible.Text = "Show";
            this.cmdTransverseDimsVisible.Name = "cmdTransverseDimsVisible";
            this.cmdTransverseDimsVisible.Text = "Dims";
            this.cmdTransverseVisible.CheckOnClick = true;
            this.cmdTransverseVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdTransverseDimsVisible.CheckOnClick = true;
            this.cmdTransverseDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseTransverse.Click += new System.EventHandler(this.cmdCollapseTransverse_Click);
            // 
            // transODParams
            // 
            this.transODParams.Name = "transODParams";
            this.transODParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.transODParams.Height = 82;
            this.transODParams.Text = "Transverse OD";
            this.transODParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // transIDParams
            // 
            this.transIDParams.Name = "transIDParams";
            this.transIDParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.transIDParams.Height = 82;
            this.transIDParams.Text = "Transverse ID";
            this.transIDParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // groupTransverse
            // 
            this.groupTransverse.Name = "groupTransverse";
            this.groupTransverse.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupTransverse.BarHeight = 30;
            this.groupTransverse.Height = 194;
            this.groupTransverse.Controls.Add(this.transIDParams);
            this.groupTransverse.Controls.Add(this.transODParams);
            this.groupTransverse.Controls.Add(this.toolbarTransverse);
            // 
            // toolbarMisc
            // 
            this.toolbarMisc.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarMisc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseMisc,
            this.lblMisc,
            this.cmdMiscVisible,
            this.cmdMiscDimsVisible
            });
            this.toolbarMisc.Name = "toolbarMisc";
            this.toolbarMisc.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarMisc.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseMisc.Name = "cmdCollapseMisc";
            this.cmdCollapseMisc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseMisc.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblMisc.Name = "lblMisc";
            this.lblMisc.Text = "Miscellaneous";
            this.cmdMiscVisible.Name = "cmdMiscVisible";
            this.cmdMiscVisible.Text = "Show";
            this.cmdMiscDimsVisible.Name = "cmdMiscDimsVisible";
            this.cmdMiscDimsVisible.Text = "Dims";
            this.cmdMiscVisible.CheckOnClick = true;
            this.cmdMiscVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdMiscVisible.Click += new System.EventHandler(this.cmdMiscVisible_Click);
            this.cmdMiscDimsVisible.CheckOnClick = true;
            this.cmdMiscDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseMisc.Click += new System.EventHandler(this.cmdCollapseMisc_Click);
            // 
            // wtStripParams
            // 
            this.wtStripParams.Name = "wtStripParams";
            this.wtStripParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.wtStripParams.Height = 82;
            this.wtStripParams.Text = "WT Strip";
            this.wtStripParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // sideDrilledHoleODParams
            // 
            this.sideDrilledHoleODParams.Name = "sideDrilledHoleODParams";
            this.sideDrilledHoleODParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.sideDrilledHoleODParams.Height = 82;
            this.sideDrilledHoleODParams.Text = "SDH OD";
            this.sideDrilledHoleODParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // sideDrilledHoleIDParams
            // 
            this.sideDrilledHoleIDParams.Name = "sideDrilledHoleIDParams";
            this.sideDrilledHoleIDParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.sideDrilledHoleIDParams.Height = 82;
            this.sideDrilledHoleIDParams.Text = "SDH ID";
            this.sideDrilledHoleIDParams.ParameterChanged += new SimpleEventHandler(this.ParameterChanged);
            // 
            // groupMisc
            // 
            this.groupMisc.Name = "groupMisc";
            this.groupMisc.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupMisc.BarHeight = 30;
            this.groupMisc.Height = 276;
            this.groupMisc.Controls.Add(this.sideDrilledHoleIDParams);
            this.groupMisc.Controls.Add(this.sideDrilledHoleODParams);
            this.groupMisc.Controls.Add(this.wtStripParams);
            this.groupMisc.Controls.Add(this.toolbarMisc);
            // 
            // toolbarSlots
            // 
            this.toolbarSlots.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarSlots.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseSlots,
            this.lblSlots,
            this.cmdSlotsVisible,
            this.cmdSlotsDimsVisible
            });
            this.toolbarSlots.Name = "toolbarSlots";
            this.toolbarSlots.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarSlots.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseSlots.Name = "cmdCollapseSlots";
            this.cmdCollapseSlots.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseSlots.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.lblSlots.Name = "lblSlots";
            this.lblSlots.Text = "Slots";
            this.cmdSlotsVisible.Name = "cmdSlotsVisible";
            this.cmdSlotsVisible.Text = "Show";
            this.cmdSlotsDimsVisible.Name = "cmdSlotsDimsVisible";
            this.cmdSlotsDimsVisible.Text = "Dims";
            this.cmdSlotsVisible.CheckOnClick = true;
            this.cmdSlotsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdSlotsDimsVisible.CheckOnClick = true;
            this.cmdSlotsDimsVisible.CheckedChanged += new System.EventHandler(this.ParameterChanged);
            this.cmdCollapseSlots.Click += new System.EventHandler(this.cmdCollapseSlots_Click);
            // 
            // groupSlots
            // 
            this.groupSlots.Name = "groupSlots";
            this.groupSlots.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupSlots.BarHeight = 30;
            this.groupSlots.Height = 30;
            this.groupSlots.Controls.Add(this.toolbarSlots);
            // 
            // plasticToolStrip1
            // 
            this.plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseMounting,
            this.toolStripLabel10
            });
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.plasticToolStrip1.Size = new System.Drawing.Size(320, 30);
            this.cmdCollapseMounting.Name = "cmdCollapseMounting";
            this.cmdCollapseMounting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseMounting.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Text = "|";
            this.cmdCollapseMounting.Click += new System.EventHandler(this.cmdCollapseMounting_Click);
            // 
            // mountingBracket1
            // 
            this.mountingBracket1.Name = "mountingBracket1";
            this.mountingBracket1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mountingBracket1.Height = 150;
            // 
            // groupMountingBracket
            // 
            this.groupMountingBracket.Name = "groupMountingBracket";
            this.groupMountingBracket.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupMountingBracket.BarHeight = 30;
            this.groupMountingBracket.Height = 180;
            this.groupMountingBracket.Controls.Add(this.mountingBracket1);
            this.groupMountingBracket.Controls.Add(this.plasticToolStrip1);
            // 
            // panelPositionOffsets
            // 
            this.lblNotch.Text = "Notch";
            this.lblNotch.Location = new System.Drawing.Point(50, 2);
            this.lblNotch.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.lblNotch);
            this.lblFBH.Text = "FBH";
            this.lblFBH.Location = new System.Drawing.Point(88, 2);
            this.lblFBH.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.lblFBH);
            this.lblCenter.Text = "Center";
            this.lblCenter.Location = new System.Drawing.Point(126, 2);
            this.lblCenter.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.lblCenter);
            this.lblTrans.Text = "Trans";
            this.lblTrans.Location = new System.Drawing.Point(164, 2);
            this.lblTrans.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.lblTrans);
            this.lblWT.Text = "WT";
            this.lblWT.Location = new System.Drawing.Point(202, 2);
            this.lblWT.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.lblWT);
            this.lblWing.Text = "Wing";
            this.lblWing.Location = new System.Drawing.Point(240, 2);
            this.lblWing.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.lblWing);
            this.label13.Text = "Edge";
            this.label13.Location = new System.Drawing.Point(278, 2);
            this.label13.Size = new System.Drawing.Size(36, 18);
            this.panelPositionOffsets.Controls.Add(this.label13);
            this.lblEdge2.Text = "Edge";
            this.lblEdge2.Location = new System.Drawing.Point(2, 24);
            this.lblEdge2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblEdge2);
            this.txtEdgeNotch.Location = new System.Drawing.Point(50, 22);
            this.txtEdgeNotch.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeNotch);
            this.txtEdgeFBH.Location = new System.Drawing.Point(88, 22);
            this.txtEdgeFBH.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeFBH.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeFBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeFBH.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeFBH.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeFBH.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeFBH);
            this.txtEdgeCenter.Location = new System.Drawing.Point(126, 22);
            this.txtEdgeCenter.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeCenter.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeCenter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeCenter.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeCenter.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeCenter.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeCenter);
            this.txtEdgeTrans.Location = new System.Drawing.Point(164, 22);
            this.txtEdgeTrans.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeTrans.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeTrans.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeTrans.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeTrans.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeTrans.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeTrans);
            this.txtEdgeWT.Location = new System.Drawing.Point(202, 22);
            this.txtEdgeWT.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeWT.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeWT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeWT.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeWT.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeWT.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeWT);
            this.txtEdgeWing.Location = new System.Drawing.Point(240, 22);
            this.txtEdgeWing.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeWing.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeWing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeWing.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeWing.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeWing.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeWing);
            this.txtEdgeEdge.Location = new System.Drawing.Point(278, 22);
            this.txtEdgeEdge.Size = new System.Drawing.Size(36, 20);
            this.txtEdgeEdge.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtEdgeEdge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtEdgeEdge.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtEdgeEdge.Click += new System.EventHandler(this.SpacingClick);
            this.txtEdgeEdge.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtEdgeEdge);
            this.lblWing2.Text = "Wing";
            this.lblWing2.Location = new System.Drawing.Point(2, 46);
            this.lblWing2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblWing2);
            this.txtWingNotch.Location = new System.Drawing.Point(50, 44);
            this.txtWingNotch.Size = new System.Drawing.Size(36, 20);
            this.txtWingNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWingNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWingNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWingNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtWingNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWingNotch);
            this.txtWingFBH.Location = new System.Drawing.Point(88, 44);
            this.txtWingFBH.Size = new System.Drawing.Size(36, 20);
            this.txtWingFBH.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWingFBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWingFBH.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWingFBH.Click += new System.EventHandler(this.SpacingClick);
            this.txtWingFBH.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWingFBH);
            this.txtWingCenter.Location = new System.Drawing.Point(126, 44);
            this.txtWingCenter.Size = new System.Drawing.Size(36, 20);
            this.txtWingCenter.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWingCenter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWingCenter.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWingCenter.Click += new System.EventHandler(this.SpacingClick);
            this.txtWingCenter.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWingCenter);
            this.txtWingTrans.Location = new System.Drawing.Point(164, 44);
            this.txtWingTrans.Size = new System.Drawing.Size(36, 20);
            this.txtWingTrans.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWingTrans.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWingTrans.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWingTrans.Click += new System.EventHandler(this.SpacingClick);
            this.txtWingTrans.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWingTrans);
            this.txtWingWT.Location = new System.Drawing.Point(202, 44);
            this.txtWingWT.Size = new System.Drawing.Size(36, 20);
            this.txtWingWT.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWingWT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWingWT.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWingWT.Click += new System.EventHandler(this.SpacingClick);
            this.txtWingWT.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWingWT);
            this.txtWingWing.Location = new System.Drawing.Point(240, 44);
            this.txtWingWing.Size = new System.Drawing.Size(36, 20);
            this.txtWingWing.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWingWing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWingWing.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWingWing.Click += new System.EventHandler(this.SpacingClick);
            this.txtWingWing.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWingWing);
            this.lblWT2.Text = "WT";
            this.lblWT2.Location = new System.Drawing.Point(2, 68);
            this.lblWT2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblWT2);
            this.txtWTNotch.Location = new System.Drawing.Point(50, 66);
            this.txtWTNotch.Size = new System.Drawing.Size(36, 20);
            this.txtWTNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWTNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWTNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWTNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtWTNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWTNotch);
            this.txtWTFBH.Location = new System.Drawing.Point(88, 66);
            this.txtWTFBH.Size = new System.Drawing.Size(36, 20);
            this.txtWTFBH.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWTFBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWTFBH.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWTFBH.Click += new System.EventHandler(this.SpacingClick);
            this.txtWTFBH.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWTFBH);
            this.txtWTCenter.Location = new System.Drawing.Point(126, 66);
            this.txtWTCenter.Size = new System.Drawing.Size(36, 20);
            this.txtWTCenter.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWTCenter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWTCenter.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWTCenter.Click += new System.EventHandler(this.SpacingClick);
            this.txtWTCenter.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWTCenter);
            this.txtWTTrans.Location = new System.Drawing.Point(164, 66);
            this.txtWTTrans.Size = new System.Drawing.Size(36, 20);
            this.txtWTTrans.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWTTrans.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWTTrans.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWTTrans.Click += new System.EventHandler(this.SpacingClick);
            this.txtWTTrans.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWTTrans);
            this.txtWTWT.Location = new System.Drawing.Point(202, 66);
            this.txtWTWT.Size = new System.Drawing.Size(36, 20);
            this.txtWTWT.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtWTWT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtWTWT.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtWTWT.Click += new System.EventHandler(this.SpacingClick);
            this.txtWTWT.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtWTWT);
            this.lblTrans2.Text = "Trans";
            this.lblTrans2.Location = new System.Drawing.Point(2, 90);
            this.lblTrans2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblTrans2);
            this.txtTransNotch.Location = new System.Drawing.Point(50, 88);
            this.txtTransNotch.Size = new System.Drawing.Size(36, 20);
            this.txtTransNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtTransNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtTransNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtTransNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtTransNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtTransNotch);
            this.txtTransFBH.Location = new System.Drawing.Point(88, 88);
            this.txtTransFBH.Size = new System.Drawing.Size(36, 20);
            this.txtTransFBH.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtTransFBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtTransFBH.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtTransFBH.Click += new System.EventHandler(this.SpacingClick);
            this.txtTransFBH.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtTransFBH);
            this.txtTransCenter.Location = new System.Drawing.Point(126, 88);
            this.txtTransCenter.Size = new System.Drawing.Size(36, 20);
            this.txtTransCenter.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtTransCenter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtTransCenter.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtTransCenter.Click += new System.EventHandler(this.SpacingClick);
            this.txtTransCenter.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtTransCenter);
            this.txtTransTrans.Location = new System.Drawing.Point(164, 88);
            this.txtTransTrans.Size = new System.Drawing.Size(36, 20);
            this.txtTransTrans.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtTransTrans.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtTransTrans.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtTransTrans.Click += new System.EventHandler(this.SpacingClick);
            this.txtTransTrans.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtTransTrans);
            this.lblCenter2.Text = "Center";
            this.lblCenter2.Location = new System.Drawing.Point(2, 112);
            this.lblCenter2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblCenter2);
            this.txtCenterNotch.Location = new System.Drawing.Point(50, 110);
            this.txtCenterNotch.Size = new System.Drawing.Size(36, 20);
            this.txtCenterNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtCenterNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtCenterNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtCenterNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtCenterNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtCenterNotch);
            this.txtCenterFBH.Location = new System.Drawing.Point(88, 110);
            this.txtCenterFBH.Size = new System.Drawing.Size(36, 20);
            this.txtCenterFBH.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtCenterFBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtCenterFBH.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtCenterFBH.Click += new System.EventHandler(this.SpacingClick);
            this.txtCenterFBH.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtCenterFBH);
            this.txtCenterCenter.Location = new System.Drawing.Point(126, 110);
            this.txtCenterCenter.Size = new System.Drawing.Size(36, 20);
            this.txtCenterCenter.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtCenterCenter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtCenterCenter.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtCenterCenter.Click += new System.EventHandler(this.SpacingClick);
            this.txtCenterCenter.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtCenterCenter);
            this.lblFBH2.Text = "FBH";
            this.lblFBH2.Location = new System.Drawing.Point(2, 134);
            this.lblFBH2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblFBH2);
            this.txtFBHNotch.Location = new System.Drawing.Point(50, 132);
            this.txtFBHNotch.Size = new System.Drawing.Size(36, 20);
            this.txtFBHNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtFBHNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtFBHNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtFBHNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtFBHNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtFBHNotch);
            this.txtFBHFBH.Location = new System.Drawing.Point(88, 132);
            this.txtFBHFBH.Size = new System.Drawing.Size(36, 20);
            this.txtFBHFBH.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtFBHFBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtFBHFBH.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtFBHFBH.Click += new System.EventHandler(this.SpacingClick);
            this.txtFBHFBH.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtFBHFBH);
            this.lblNotch2.Text = "Notch";
            this.lblNotch2.Location = new System.Drawing.Point(2, 156);
            this.lblNotch2.Size = new System.Drawing.Size(46, 18);
            this.panelPositionOffsets.Controls.Add(this.lblNotch2);
            this.txtNotchNotch.Location = new System.Drawing.Point(50, 154);
            this.txtNotchNotch.Size = new System.Drawing.Size(36, 20);
            this.txtNotchNotch.Validating += new System.ComponentModel.CancelEventHandler(this.SpacingValidating);
            this.txtNotchNotch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpacingKeyPress);
            this.txtNotchNotch.Enter += new System.EventHandler(this.SpacingEnter);
            this.txtNotchNotch.Click += new System.EventHandler(this.SpacingClick);
            this.txtNotchNotch.Leave += new System.EventHandler(this.SpacingLeave);
            this.panelPositionOffsets.Controls.Add(this.txtNotchNotch);
            // 
            // panelParameters
            // 
            this.panelParameters.AutoScroll = true;
            this.panelParameters.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelParameters.Name = "panelParameters";
            this.panelParameters.Width = 360;
            this.panelParameters.Controls.Add(this.groupMountingBracket);
            this.panelParameters.Controls.Add(this.groupSlots);
            this.panelParameters.Controls.Add(this.groupMisc);
            this.panelParameters.Controls.Add(this.groupTransverse);
            this.panelParameters.Controls.Add(this.groupTOFD);
            this.panelParameters.Controls.Add(this.groupVolumetrics);
            this.panelParameters.Controls.Add(this.groupFills);
            this.panelParameters.Controls.Add(this.groupNotches);
            this.panelParameters.Controls.Add(this.groupDisplay);
            this.panelParameters.Controls.Add(this.groupPositioning);
            this.panelParameters.Controls.Add(this.groupDimensions);
            // 
            // clmName
            // 
            this.clmName.DataPropertyName = "Name";
            this.clmName.HeaderText = "Name";
            this.clmName.Name = "clmName";
            // 
            // clmZoneName
            // 
            this.clmZoneName.DataPropertyName = "ZoneName";
            this.clmZoneName.HeaderText = "ZoneName";
            this.clmZoneName.Name = "clmZoneName";
            // 
            // clmType
            // 
            this.clmType.DataPropertyName = "Type";
            this.clmType.HeaderText = "Type";
            this.clmType.Name = "clmType";
            // 
            // clmStream
            // 
            this.clmStream.DataPropertyName = "Stream";
            this.clmStream.HeaderText = "Stream";
            this.clmStream.Name = "clmStream";
            // 
            // clmSection
            // 
            this.clmSection.DataPropertyName = "Section";
            this.clmSection.HeaderText = "Section";
            this.clmSection.Name = "clmSection";
            // 
            // clmPosition
            // 
            this.clmPosition.DataPropertyName = "Position";
            this.clmPosition.HeaderText = "Position";
            this.clmPosition.Name = "clmPosition";
            // 
            // clmX
            // 
            this.clmX.DataPropertyName = "X";
            this.clmX.HeaderText = "X";
            this.clmX.Name = "clmX";
            // 
            // clmY
            // 
            this.clmY.DataPropertyName = "Y";
            this.clmY.HeaderText = "Y";
            this.clmY.Name = "clmY";
            // 
            // clmWidth
            // 
            this.clmWidth.DataPropertyName = "Width";
            this.clmWidth.HeaderText = "Width";
            this.clmWidth.Name = "clmWidth";
            // 
            // clmLength
            // 
            this.clmLength.DataPropertyName = "Length";
            this.clmLength.HeaderText = "Length";
            this.clmLength.Name = "clmLength";
            // 
            // clmDepth
            // 
            this.clmDepth.DataPropertyName = "Depth";
            this.clmDepth.HeaderText = "Depth";
            this.clmDepth.Name = "clmDepth";
            // 
            // clmAngle
            // 
            this.clmAngle.DataPropertyName = "Angle";
            this.clmAngle.HeaderText = "Angle";
            this.clmAngle.Name = "clmAngle";
            // 
            // clmNotchAngle
            // 
            this.clmNotchAngle.DataPropertyName = "NotchAngle";
            this.clmNotchAngle.HeaderText = "NotchAngle";
            this.clmNotchAngle.Name = "clmNotchAngle";
            // 
            // clmRadiused
            // 
            this.clmRadiused.DataPropertyName = "Radiused";
            this.clmRadiused.HeaderText = "Radiused";
            this.clmRadiused.Name = "clmRadiused";
            // 
            // dgvTargets
            // 
            this.dgvTargets.AllowUserToAddRows = false;
            this.dgvTargets.AllowUserToDeleteRows = false;
            this.dgvTargets.AutoGenerateColumns = false;
            this.dgvTargets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmName,
            this.clmZoneName,
            this.clmType,
            this.clmStream,
            this.clmSection,
            this.clmPosition,
            this.clmX,
            this.clmY,
            this.clmWidth,
            this.clmLength,
            this.clmDepth,
            this.clmAngle,
            this.clmNotchAngle,
            this.clmRadiused
            });
            this.dgvTargets.DataSource = this.bsTargets;
            this.dgvTargets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTargets.MultiSelect = false;
            this.dgvTargets.Name = "dgvTargets";
            this.dgvTargets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTargets.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTargets_CellClick);
            this.dgvTargets.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvTargets_CellValidating);
            this.dgvTargets.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTargets_CellValueChanged);
            this.dgvTargets.SelectionChanged += new System.EventHandler(this.dgvTargets_SelectionChanged);
            // 
            // surface
            // 
            this.surface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.surface.Name = "surface";
            // 
            // panelDetails
            // 
            this.panelDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetails.Name = "panelDetails";
            this.panelDetails.Controls.Add(this.dgvTargets);
            this.panelDetails.Controls.Add(this.surface);
            // 
            // dlgFileImport / dlgFileExport
            // 
            this.dlgFileImport.Filter = "Cal Block (*.ebcb)|*.ebcb|Test Piece Parameters (*.xls)|*.xls";
            this.dlgFileExport.DefaultExt = "ebcb";
            this.dlgFileExport.Filter = "Cal Block (*.ebcb)|*.ebcb";
            // 
            // frmZonalCalBlockDesigner
            // 
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.panelDetails);
            this.Controls.Add(this.panelParameters);
            this.Controls.Add(this.toolBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmZonalCalBlockDesigner";
            this.ShowInTaskbar = false;
            this.Text = "Zonal Calibration Block Designer";
            this.Load += new System.EventHandler(this.frmZonalCalBlockDesigner_Load);
            this.Shown += new System.EventHandler(this.frmZonalCalBlockDesigner_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
