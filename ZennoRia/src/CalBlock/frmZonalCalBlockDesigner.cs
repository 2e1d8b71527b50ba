/*
 * Edits the zonal calibration block held by the current document. The constructor builds the
 * designer controls and relabels the two side-drilled-hole panels. It also binds the target grid's
 * combo columns to enum values, subscribes to the weld editor's ZonesChanged event and makes
 * panning the default surface tool. CopyModelToView takes the document's ZonalCalBlock into
 * _calBlock and pushes every property, builder and position offset into the matching control, then
 * calls UpdateVisibility. It keeps _initializing true for that whole span. Dispose removes the
 * ZonesChanged subscription that the constructor added, so the two calls must stay paired.
 */
namespace ZennoRia.CalBlock
{
    using System;
    using System.Windows.Forms;

    using ValriVik;

    using ZennoRia.Modules;

    using MiraRa;
    using MiraRa._3D;

    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Graphite;

    using OneOf;
    using SYTAREX.UI;

    using Newtonsoft.Json;

    /// <summary>
    /// Cal Block editor
    /// </summary>
    public partial class frmZonalCalBlockDesigner : System.Windows.Forms.Form
    {
        #region Private Fields

        /// <summary>
        ///CalBlock object
        /// </summary>
        private ZonalCalBlock _calBlock;

        /// <summary>
        /// Entity model
        /// </summary>
        private ESViewport viewport3D;
        private MiraRa._3D.SceneBuilder3D sceneBuilder3D;

        /// <summary>
        /// True only while CopyModelToView is writing model values into the controls, from just
        /// before the first control is set until after UpdateVisibility returns; anything that
        /// reads it in that span sees true, and it is false at all other times.
        /// </summary>
        private bool _initializing = false;

        /// <summary>
        /// Designer-created controls; none of these is usable until InitializeComponent has run in
        /// the constructor.
        /// </summary>
        private SYTAREX.UI.Plastic.PlasticToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton cmdSide;
        private System.Windows.Forms.ToolStripButton cmd3D;
        private System.Windows.Forms.Panel panelParameters;
        protected SYTAREX.UI.Graphite.GroupBox groupMisc;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarMisc;
        private System.Windows.Forms.ToolStripLabel cmdCollapseMisc;
        private System.Windows.Forms.ToolStripLabel lblMisc;
        protected SYTAREX.UI.Graphite.GroupBox groupTransverse;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarTransverse;
        private System.Windows.Forms.ToolStripLabel cmdCollapseTransverse;
        private System.Windows.Forms.ToolStripLabel labelTransverse;
        protected SYTAREX.UI.Graphite.GroupBox groupTOFD;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarTOFD;
        private System.Windows.Forms.ToolStripLabel cmdCollapseTOFD;
        private System.Windows.Forms.ToolStripLabel lblTOFD;
        protected SYTAREX.UI.Graphite.GroupBox groupVolumetrics;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarVolumetrics;
        private System.Windows.Forms.ToolStripLabel cmdCollapseVolumetrics;
        private System.Windows.Forms.ToolStripLabel lblVolumetrics2;
        protected SYTAREX.UI.Graphite.GroupBox groupFills;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarFills;
        private System.Windows.Forms.ToolStripLabel cmdCollapseFills;
        private System.Windows.Forms.ToolStripLabel lblFills2;
        protected SYTAREX.UI.Graphite.GroupBox groupNotches;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarNotches;
        private System.Windows.Forms.ToolStripLabel cmdCollapseNotches;
        private System.Windows.Forms.ToolStripLabel lblNotches;
        protected SYTAREX.UI.Graphite.GroupBox groupDimensions;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarDimensions;
        private System.Windows.Forms.ToolStripLabel cmdCollapseDimensions;
        private System.Windows.Forms.ToolStripLabel lblDimensions;
        private SYTAREX.UI.Graphite.SpinSlider valWidth;
        private SYTAREX.UI.Graphite.SpinSlider valOverlapWidth;
        private MiraRa.RenderSurface surface;
        private System.Windows.Forms.ToolStripButton cmdToolZoomFit;
        private System.Windows.Forms.ToolStripButton cmdToolWindow;
        private System.Windows.Forms.ToolStripButton cmdToolZoomIn;
        private System.Windows.Forms.ToolStripButton cmdToolZoomOut;
        private System.Windows.Forms.ToolStripButton cmdFileReport;
        /// <summary>
        /// Each target parameter panel in this block is paired with one builder on the cal block in
        /// CopyModelToView, for example capNotch05Params with CapNotch05Builder; adding a panel
        /// means adding its pairing there too.
        /// </summary>
        private ZoneTargetParamsNotchNoDepth centerNotchParams;
        private ZoneTargetParamsNotch rootNotchHAZParams;
        private ZoneTargetParamsNotch rootNotch15Params;
        private ZoneTargetParamsNotch rootNotch10Params;
        private ZoneTargetParamsNotch rootNotch05Params;
        private ZoneTargetParamsNotch capNotchHAZParams;
        private ZoneTargetParamsNotch capNotch10Params;
        private ZoneTargetParamsNotch capNotch05Params;
        private ZoneTargetParamsFill rootFillsParams;
        private ZoneTargetParamsFillWithAngle hotPassParams;
        private ZoneTargetParamsFill fillsParams;
        private ZoneTargetParamsVolumetric volumetricRootsParams;
        private ZoneTargetParamsVolumetric volumetricsParams;
        private ZoneTargetParamsTofd TOFDODParams;
        private ZoneTargetParamsNotch transIDParams;
        private ZoneTargetParamsNotch transODParams;
        private ZoneTargetParamsNotchNoWidth wtStripParams;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton cmdRotaryPositions;
        private System.Windows.Forms.ToolStripButton cmdTop;
        protected SYTAREX.UI.Graphite.GroupBox groupPositioning;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarPositioning;
        private System.Windows.Forms.ToolStripLabel cmdCollapsePositioning;
        private System.Windows.Forms.ToolStripLabel lblPositioning;
        private System.Windows.Forms.ToolStripButton cmdNotchesDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdNotchesVisisble;
        private System.Windows.Forms.CheckBox chkOverlapVolumetrics;
        private System.Windows.Forms.CheckBox chkOverlapFills;
        private System.Windows.Forms.CheckBox chkOverlapNotches;
        private System.Windows.Forms.CheckBox chkSymmetrical;
        private System.Windows.Forms.ToolStripButton cmdMiscDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdMiscVisible;
        private System.Windows.Forms.ToolStripButton cmdTransverseDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdTransverseVisible;
        private System.Windows.Forms.ToolStripButton cmdTOFDDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdTOFDVisible;
        private System.Windows.Forms.ToolStripButton cmdVolumetricsDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdVolumetricsVisible;
        private System.Windows.Forms.ToolStripButton cmdFillsDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdFillsVisible;
        private SYTAREX.UI.Graphite.SpinSlider valOverlapVolumetricsThreshold;
        private SYTAREX.UI.Graphite.SpinSlider valOverlapFillsThreshold;
        private System.Windows.Forms.ToolStripButton cmdDetails;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripButton cmdShow;
        private System.Windows.Forms.ToolStripButton cmdTable;
        private System.Windows.Forms.Panel panelDetails;
        private SYTAREX.UI.DataGridView.DataGridViewDoubleBuffered dgvTargets;
        private System.Windows.Forms.BindingSource bsTargets;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton cmdAddManual;
        private System.Windows.Forms.ToolStripButton cmdRemoveManual;
        private SYTAREX.UI.Popups.SuperTooltip toolTipProvider;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripButton cmdOpenCalBlock;
        private System.Windows.Forms.ToolStripButton cmdSaveCalBlock;
        private System.Windows.Forms.SaveFileDialog dlgFileExport;
        private System.Windows.Forms.OpenFileDialog dlgFileImport;
        /// <summary>
        /// These two panels use the notch parameter control type, but the constructor retitles
        /// their width field to read "Diameter".
        /// </summary>
        private ZoneTargetParamsNotch sideDrilledHoleIDParams;
        private ZoneTargetParamsNotch sideDrilledHoleODParams;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripButton cmdHelp;
        private System.Windows.Forms.HelpProvider theHelpProvider;
        private System.Windows.Forms.Label lblDSCenterLength;
        private SYTAREX.UI.Graphite.SpinSlider valDSCenterLength;
        private System.Windows.Forms.Label lblUSCenterLength;
        private System.Windows.Forms.Label lblUSWingLength;
        private SYTAREX.UI.Graphite.SpinSlider valUSCenterLength;
        private SYTAREX.UI.Graphite.SpinSlider valUSWingLength;
        private System.Windows.Forms.CheckBox chkAutoLength;
        private System.Windows.Forms.Label lblDSWingLength;
        private SYTAREX.UI.Graphite.SpinSlider valDSWingLength;
        protected SYTAREX.UI.Graphite.GroupBox groupDisplay;
        private System.Windows.Forms.CheckBox chkSeparateWings;
        private System.Windows.Forms.CheckBox chkShowDSIDPositionDims;
        private System.Windows.Forms.CheckBox chkShowHAZ;
        private System.Windows.Forms.CheckBox chkShowWeld;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarDisplay;
        private System.Windows.Forms.ToolStripLabel cmdCollapseGeneral;
        private System.Windows.Forms.ToolStripLabel lblDisplay;
        private System.Windows.Forms.Label label13;
        /// <summary>
        /// These text boxes show one triangle of the PositionOffsets table, one box per row/column
        /// pair with the Edge row widest: Edge 7, WingEdge 6, WTStrip 5, Transverse 4, Center 3,
        /// FlatBottomHole 2 and Notch 1, which gives 28 boxes. Only one ordered pair per
        /// combination is displayed, for example Edge-to-Notch but not Notch-to-Edge.
        /// </summary>
        private System.Windows.Forms.TextBox txtEdgeEdge;
        private System.Windows.Forms.TextBox txtEdgeWing;
        private System.Windows.Forms.TextBox txtEdgeWT;
        private System.Windows.Forms.TextBox txtEdgeTrans;
        private System.Windows.Forms.TextBox txtEdgeCenter;
        private System.Windows.Forms.TextBox txtEdgeFBH;
        private System.Windows.Forms.TextBox txtEdgeNotch;
        private System.Windows.Forms.Label lblEdge2;
        private System.Windows.Forms.TextBox txtFBHFBH;
        private System.Windows.Forms.TextBox txtCenterCenter;
        private System.Windows.Forms.TextBox txtCenterFBH;
        private System.Windows.Forms.TextBox txtTransTrans;
        private System.Windows.Forms.TextBox txtTransCenter;
        private System.Windows.Forms.TextBox txtTransFBH;
        private System.Windows.Forms.TextBox txtWTWT;
        private System.Windows.Forms.TextBox txtWTTrans;
        private System.Windows.Forms.TextBox txtWTCenter;
        private System.Windows.Forms.TextBox txtWTFBH;
        private System.Windows.Forms.TextBox txtNotchNotch;
        private System.Windows.Forms.TextBox txtFBHNotch;
        private System.Windows.Forms.TextBox txtCenterNotch;
        private System.Windows.Forms.TextBox txtTransNotch;
        private System.Windows.Forms.TextBox txtWTNotch;
        private System.Windows.Forms.TextBox txtWingWing;
        private System.Windows.Forms.TextBox txtWingWT;
        private System.Windows.Forms.TextBox txtWingTrans;
        private System.Windows.Forms.TextBox txtWingCenter;
        private System.Windows.Forms.TextBox txtWingFBH;
        private System.Windows.Forms.TextBox txtWingNotch;
        private System.Windows.Forms.Label lblWing;
        private System.Windows.Forms.Label lblWT;
        private System.Windows.Forms.Label lblTrans;
        private System.Windows.Forms.Label lblCenter;
        private System.Windows.Forms.Label lblFBH;
        private System.Windows.Forms.Label lblNotch;
        private System.Windows.Forms.Label lblNotch2;
        private System.Windows.Forms.Label lblFBH2;
        private System.Windows.Forms.Label lblCenter2;
        private System.Windows.Forms.Label lblTrans2;
        private System.Windows.Forms.Label lblWT2;
        private System.Windows.Forms.Label lblWing2;
        private System.Windows.Forms.Label lblSpacing;
        private System.Windows.Forms.Label lblPositionFrom;
        /// <summary>
        /// CopyModelToView sets the three position radio buttons (rdoUSEdge, rdoCenter, rdoDSEdge)
        /// from PositionFrom, checking only the one whose value matches.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoUSEdge;
        private System.Windows.Forms.RadioButton rdoCenter;
        private System.Windows.Forms.CheckBox chkAutoPositioning;
        private System.Windows.Forms.Panel panelPositionOffsets;
        private System.Windows.Forms.CheckBox chkShowNotchEdgeDims;
        private System.Windows.Forms.CheckBox chkHorizonalTopView;
        private SYTAREX.UI.Graphite.SpinSlider valThickness;
        private SYTAREX.UI.Graphite.SpinSlider valOD;
        private System.Windows.Forms.Label lblLayout;
        /// <summary>
        /// Set as a complementary pair from ZBlock: rdoZBlock gets ZBlock and rdoSBlock gets its
        /// negation, so exactly one is checked after a copy.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoSBlock;
        private System.Windows.Forms.RadioButton rdoZBlock;
        private System.Windows.Forms.ToolStripButton cmdCloneManual;
        private ZoneTargetParamsTofd TOFDIDParams;
        private ZoneTargetParamsTofd TOFDOD2Params;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private System.Windows.Forms.CheckBox chkSeparateStreams;
        private System.Windows.Forms.TextBox txtDownstreamLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtUpstreamLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        private System.Windows.Forms.ToolStripButton cmdAutoGenerate;
        private System.Windows.Forms.ToolStripButton cmdGenerate;
        private System.Windows.Forms.ToolStripLabel toolStripLabel8;
        private System.Windows.Forms.CheckBox chkShowDSODPositionDims;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkShowUSIDPositionDims;
        private System.Windows.Forms.CheckBox chkShowUSODPositionDims;
        private System.Windows.Forms.ToolStripLabel toolStripLabel9;
        private System.Windows.Forms.ToolStripButton cmdManual;
        private System.Windows.Forms.RadioButton rdoDSEdge;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmName;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmZoneName;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmType;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmStream;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmSection;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmPosition;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmX;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmY;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmWidth;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmLength;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmDepth;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmAngle;
        private SYTAREX.UI.DataGridView.DataGridViewNumericUpDownColumn clmNotchAngle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmRadiused;
        protected SYTAREX.UI.Graphite.GroupBox groupSlots;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarSlots;
        private System.Windows.Forms.ToolStripLabel cmdCollapseSlots;
        private System.Windows.Forms.ToolStripLabel lblSlots;
        private System.Windows.Forms.ToolStripButton cmdSlotsDimsVisible;
        private System.Windows.Forms.ToolStripButton cmdSlotsVisible;
        protected SYTAREX.UI.Graphite.GroupBox groupMountingBracket;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripLabel cmdCollapseMounting;
        private System.Windows.Forms.ToolStripLabel toolStripLabel10;
        /// <summary>
        /// Unlike the target panels, this control receives the whole cal block rather than a single
        /// builder.
        /// </summary>
        private MountingBracket mountingBracket1;
        /// <summary>
        /// Container for designer components; Dispose releases it only on the explicit disposal
        /// path.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public frmZonalCalBlockDesigner()
        {
            // Must run first, because every following line dereferences controls that
            // InitializeComponent creates; moving anything above it would throw a
            // NullReferenceException.
            InitializeComponent();

            // The side-drilled-hole panels reuse the notch parameter control, so their width field
            // is retitled to describe a hole diameter instead.
            sideDrilledHoleODParams.valWidth.Text = "Diameter";
            sideDrilledHoleIDParams.valWidth.Text = "Diameter";

            // With automatic generation off, the grid shows only the columns defined in the
            // designer; left on, DataGridView would add an extra column for each public property
            // of the bound target objects.
            dgvTargets.AutoGenerateColumns = false;
            // Each combo column's item list is the array returned by Enum.GetValues, so its cells
            // offer every member of the enum in declaration order. Section and Stream both draw on
            // CalBlockSides.
            clmType.DataSource = Enum.GetValues(typeof(CalBlockTargetTypes));
            clmSection.DataSource = Enum.GetValues(typeof(CalBlockSides));
            clmStream.DataSource = Enum.GetValues(typeof(CalBlockSides));

            // The event source holds a reference to this form until the handler is removed, which
            // is why Dispose removes it; ZonesChanged then lets the form react when zones change
            // while it is open.
            Controller.WeldEditor.ZonesChanged += objWeldEditor_ZonesChanged;
            // Fills the zone column once at construction, so the grid has zone choices before any
            // ZonesChanged event has fired.
            SetZonesColumn();

            // Pan becomes the surface's fallback tool, and UpdateToolbarState then brings the
            // toolbar buttons into line with the surface's state.
            surface.DefaultTool = esgTools.Pan;
            UpdateToolbarState();
        }

        /// <summary>
        /// Designer components are disposed only when disposing is true, that is, on an explicit
        /// Dispose call. The event unsubscription runs on both paths, before the base class
        /// finishes disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Removing the handler here pairs with the subscription in the constructor; without it
            // the weld editor would keep calling into, and holding on to, a disposed form.
            Controller.WeldEditor.ZonesChanged -= objWeldEditor_ZonesChanged;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the cal block from Controller.Document on every call, so calling it again after
        /// the document changes shows the new block. The body writes into the controls in a fixed
        /// order: generation mode, dimensions, mounting bracket, target builders, visibility
        /// toggles, positioning, display options and finally the offset table.
        /// </summary>
        public void CopyModelToView()
        {
            // Only the reference is stored. Later code in this form that works through _calBlock
            // acts on this document object, not on a separate copy.
            this._calBlock = Controller.Document.ZonalCalBlock;
            // Raised before the first control is assigned, so every value change made below
            // happens while the flag reads true.
            this._initializing = true;
            // Auto and manual generation are shown as two buttons with opposite states, both taken
            // from the single AutoGenerate flag.
            this.cmdAutoGenerate.Checked = this._calBlock.AutoGenerate;
            this.cmdManual.Checked = !this._calBlock.AutoGenerate;

            // Model values are narrowed to float for the spin sliders. A double with more
            // precision than float can hold is rounded; for example, 12.3456789012 comes out as
            // about 12.345679.
            this.valWidth.Value = (float)this._calBlock.Width;
            this.valOverlapWidth.Value = (float)this._calBlock.OverlapWidth;
            // The four length sliders are filled from the model whatever the AutoLength setting
            // is, so their stored values show even when automatic length is checked.
            this.chkAutoLength.Checked = this._calBlock.AutoLength;
            this.valUSWingLength.Value = (float)this._calBlock.USWingLength;
            this.valUSCenterLength.Value = (float)this._calBlock.USCenterLength;
            this.valDSCenterLength.Value = (float)this._calBlock.DSCenterLength;
            this.valDSWingLength.Value = (float)this._calBlock.DSWingLength;

            // ZBlock alone decides the layout: true checks rdoZBlock, and false checks rdoSBlock.
            this.rdoZBlock.Checked = this._calBlock.ZBlock;
            this.rdoSBlock.Checked = !this._calBlock.ZBlock;

            // The bracket control reads its own settings from the cal block, so it takes the whole
            // model rather than a builder.
            this.mountingBracket1.CopyModelToControls(this._calBlock);

            // Each parameter panel copies its fields from the builder with the matching role, for
            // example the root notch panels from the 05, 10, 15 and HAZ root builders. A panel
            // paired with the wrong builder would display and edit another target's settings.
            this.centerNotchParams.CopyObjectToControls(this._calBlock.CenterNotchBuilder);
            this.capNotch05Params.CopyObjectToControls(this._calBlock.CapNotch05Builder);
            this.capNotch10Params.CopyObjectToControls(this._calBlock.CapNotch10Builder);
            this.capNotchHAZParams.CopyObjectToControls(this._calBlock.CapNotchHazBuilder);
            this.rootNotch05Params.CopyObjectToControls(this._calBlock.RootNotch05Builder);
            this.rootNotch10Params.CopyObjectToControls(this._calBlock.RootNotch10Builder);
            this.rootNotch15Params.CopyObjectToControls(this._calBlock.RootNotch15Builder);
            this.rootNotchHAZParams.CopyObjectToControls(this._calBlock.RootNotchHazBuilder);
            this.fillsParams.CopyObjectToControls(this._calBlock.FillsBuilder);
            this.hotPassParams.CopyObjectToControls(this._calBlock.HotPassBuilder);
            this.rootFillsParams.CopyObjectToControls(this._calBlock.RootFillsBuilder);
            this.volumetricsParams.CopyObjectToControls(this._calBlock.VolumetricsBuilder);
            this.volumetricRootsParams.CopyObjectToControls(this._calBlock.VolumetricRootsBuilder);
            this.TOFDODParams.CopyObjectToControls(this._calBlock.TOFDODBuilder);
            this.TOFDOD2Params.CopyObjectToControls(this._calBlock.TOFDOD2Builder);
            this.TOFDIDParams.CopyObjectToControls(this._calBlock.TOFDIDBuilder);
            this.transODParams.CopyObjectToControls(this._calBlock.TransODBuilder);
            this.transIDParams.CopyObjectToControls(this._calBlock.TransIDBuilder);
            this.wtStripParams.CopyObjectToControls(this._calBlock.WTStripBuilder);
            this.sideDrilledHoleODParams.CopyObjectToControls(this._calBlock.SDHODBuilder);
            this.sideDrilledHoleIDParams.CopyObjectToControls(this._calBlock.SDHIDBuilder);

            // Each target group has a pair of toolbar toggles: one for the targets themselves and
            // one for their dimensions. Each button is checked straight from the model's
            // corresponding flag.
            cmdNotchesVisisble.Checked = this._calBlock.NotchesVisible;
            cmdNotchesDimsVisible.Checked = this._calBlock.NotchesDimsVisible;
            cmdFillsVisible.Checked = this._calBlock.FillsVisible;
            cmdFillsDimsVisible.Checked = this._calBlock.FillsDimsVisible;
            cmdVolumetricsVisible.Checked = this._calBlock.VolumetricsVisible;
            cmdVolumetricsDimsVisible.Checked = this._calBlock.VolumetricsDimsVisible;
            cmdTOFDVisible.Checked = this._calBlock.TOFDVisible;
            cmdTOFDDimsVisible.Checked = this._calBlock.TOFDDimsVisible;
            cmdTransverseVisible.Checked = this._calBlock.TransverseVisible;
            cmdTransverseDimsVisible.Checked = this._calBlock.TransverseDimsVisible;
            cmdMiscVisible.Checked = this._calBlock.MiscVisible;
            cmdMiscDimsVisible.Checked = this._calBlock.MiscDimsVisible;
            // The slot toggles read SlotVisible and SlotDimsVisible, which are named in the
            // singular, unlike the other groups' plural properties.
            cmdSlotsVisible.Checked = this._calBlock.SlotVisible;
            cmdSlotsDimsVisible.Checked = this._calBlock.SlotDimsVisible;

            // Each radio button is checked only when PositionFrom equals its value. Center checks
            // rdoCenter, US checks rdoUSEdge and DS checks rdoDSEdge; any other value leaves all
            // three unchecked.
            this.rdoCenter.Checked = this._calBlock.PositionFrom == PositionFrom.Center;
            this.rdoUSEdge.Checked = this._calBlock.PositionFrom == PositionFrom.US;
            this.rdoDSEdge.Checked = this._calBlock.PositionFrom == PositionFrom.DS;
            // Positioning and overlap options are copied one to one. Each overlap threshold slider
            // receives its value whether or not its overlap checkbox is checked.
            chkAutoPositioning.Checked = this._calBlock.AutoPositioning;
            chkSymmetrical.Checked = this._calBlock.Symmetrical;
            chkOverlapNotches.Checked = this._calBlock.OverlapNotches;
            chkOverlapFills.Checked = this._calBlock.OverlapFills;
            valOverlapFillsThreshold.Value = (float)this._calBlock.OverlapFillsThreshold;
            chkOverlapVolumetrics.Checked = this._calBlock.OverlapVolumetrics;
            valOverlapVolumetricsThreshold.Value = (float)this._calBlock.OverlapVolumetricsThreshold;

            // Display options, including the four ID/OD position dimension toggles for the
            // upstream and downstream sides, are copied one to one from the model.
            this.chkShowWeld.Checked = this._calBlock.ShowWeld;
            this.chkShowHAZ.Checked = this._calBlock.ShowHAZ;
            this.chkShowUSODPositionDims.Checked = this._calBlock.ShowUSODPositionDims;
            this.chkShowUSIDPositionDims.Checked = this._calBlock.ShowUSIDPositionDims;
            this.chkShowDSODPositionDims.Checked = this._calBlock.ShowDSODPositionDims;
            this.chkShowDSIDPositionDims.Checked = this._calBlock.ShowDSIDPositionDims;
            chkShowNotchEdgeDims.Checked = this._calBlock.ShowNotchEdgeDims;
            chkSeparateWings.Checked = this._calBlock.SeparateWings;
            chkSeparateStreams.Checked = this._calBlock.SeparateStreams;
            chkHorizonalTopView.Checked = this._calBlock.HorizontalTopView;
            // The upstream and downstream labels are plain strings shown as entered in the model.
            this.txtUpstreamLabel.Text = this._calBlock.UpstreamLabel;
            this.txtDownstreamLabel.Text = this._calBlock.DownstreamLabel;
            cmdShow.Checked = this._calBlock.ShowOnMainSurface;

            // PositionOffsets is indexed row type first, then column type, and each value is
            // turned into text with ToString, which uses the current culture's number format. Edge
            // is the widest row and fills seven boxes, from Notch through to Edge itself.
            this.txtEdgeNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Notch].ToString();
            this.txtEdgeFBH.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.FlatBottomHole].ToString();
            this.txtEdgeCenter.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Center].ToString();
            this.txtEdgeTrans.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Transverse].ToString();
            this.txtEdgeWT.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WTStrip].ToString();
            this.txtEdgeWing.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WingEdge].ToString();
            this.txtEdgeEdge.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Edge].ToString();

            // The WingEdge row covers six column types, stopping at WingEdge itself; it has no
            // Edge column.
            this.txtWingNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch].ToString();
            this.txtWingFBH.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole].ToString();
            this.txtWingCenter.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center].ToString();
            this.txtWingTrans.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse].ToString();
            this.txtWingWT.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip].ToString();
            this.txtWingWing.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge].ToString();

            // The WTStrip row has five entries, ending at WTStrip itself.
            this.txtWTNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Notch].ToString();
            this.txtWTFBH.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.FlatBottomHole].ToString();
            this.txtWTCenter.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Center].ToString();
            this.txtWTTrans.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Transverse].ToString();
            this.txtWTWT.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WTStrip].ToString();

            // The Transverse row has four entries, from Notch through to Transverse.
            this.txtTransNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Notch].ToString();
            this.txtTransFBH.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.FlatBottomHole].ToString();
            this.txtTransCenter.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Center].ToString();
            this.txtTransTrans.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Transverse].ToString();

            // The Center row has three entries: Notch, FlatBottomHole and Center.
            this.txtCenterNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Notch].ToString();
            this.txtCenterFBH.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.FlatBottomHole].ToString();
            this.txtCenterCenter.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Center].ToString();

            // The FlatBottomHole row has two entries: Notch and itself.
            this.txtFBHNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Notch].ToString();
            this.txtFBHFBH.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.FlatBottomHole].ToString();

            // Notch has a single self-pair, so the table narrows to one box at this corner.
            this.txtNotchNotch.Text = this._calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Notch].ToString();

            // Runs while the flag is still raised, so visibility changes it triggers also happen
            // during initialization.
            UpdateVisibility();
            // Lowered last, after every control and the visibility update have been applied;
            // control changes made after this point run with the flag false.
            this._initializing = false;
        }

        #endregion
    }
}
