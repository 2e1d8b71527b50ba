/*
 * Provides a tool window for editing a full matrix capture beamset. An ObjectBinder links each
 * control to a named property of the selected beamset. The constructor fills the combos and sound
 * path pickers and routes data overlay events to beamset calls. OnLoad localizes the controls and
 * then copies the beamset into them. Any edit made through a bound control raises
 * BoundPropertyChanged, which leads to RequestRender, and UpdateParameterBounds fits the beamset
 * to its transducer before it resets slider limits and enabled states. A close by the user hides
 * the window, so the same instance keeps its beamset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoRia.Controls;
using ZennoRia.UTObjects.PhasedArray;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Services;
using MathUtils;

namespace ZennoRia.PA
{
    public class frmBSFMC2 : Form, IBeamForm 
    {
        /// <summary>
        /// Holds the beamset the binder is pointed at; reads in the handlers, OnLoad and
        /// UpdateParameterBounds all go through this field or the Beamset property.
        /// </summary>
        private PABeamsetFMC _beamset;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        /// <summary>
        /// Controls are registered with binder.SetProperty under property-name strings that are
        /// looked up on the selected beamset, so renaming a beamset property means changing the
        /// matching string here.
        /// </summary>
        private SYTAREX.UI.Services.ObjectBinder binder;
        private SYTAREX.UI.ParameterPanel parameterPanel1;
        private ToolStripSeparator toolStripSeparator3;
        private SuperTooltip toolTips;
        private SYTAREX.UI.Plastic.ToolStripButtonEx btnVisibility;
        private SYTAREX.UI.Plastic.ToolStripDropDownButtonEx toolStripDropDownButton2;
        protected ToolStripMenuItem cmdExportFocalLaw;
        protected ToolStripMenuItem cmdShowAScan;
        private SYTAREX.UI.Plastic.ToolStripDropDownButtonEx displayOptions;
        protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdShowNearField;
        protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdShowBeamSpread;
        protected ToolStripSeparator sepRef;
        protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdShowElements;
        private ParameterPanel panelSoundPath;
        private ColumnLayoutPanel columnLayoutPanel1;
        private SpinSlider valTransducerTxStartElement;
        private SpinSlider valTransducerTxApertureSize;
        private SpinSlider valTransducerTxElementStep;
        private SpinCombo valCaptureMode;
        private SpinSlider valHilightedBeamTX;
        private SpinSlider valHilightedBeamRX;
        private SpinSlider valHilightLeftOffset;
        private SpinSlider valHilightDepth;
        private ParameterPanel parameterPanel2;
        private SpinCombo valSamplingFreq;
        private SpinCombo valBitDepth;
        private RenderRegion renderRegion1;
        private ParameterPanel panelInfo;
        private Button cmdCalculateBitrate;
        private SpinSlider valTransducerRxStartElement;
        private SpinSlider valTransducerRxApertureSize;
        private SpinSlider valTransducerRxElementStep;
        private ElementUsageRenderer elementUsageRenderer1;
        protected SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx cmdDisplayQualityMap;
        private SYTAREX.UI.Plastic.PlasticToolStrip txPathToolStrip;
        private SYTAREX.UI.Plastic.PlasticToolStrip rxPathToolStrip;
        /// <summary>
        /// This toolbar item is filled from _beamset.NDTImport when properties load, and its
        /// settings are copied back into NDTImport when they change.
        /// </summary>
        private ToolStripDataVisulization DataVisulization;

        public frmBSFMC2()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Attached to the drop-down's own Closing event rather than to a designer event, so
            // displayOptionsDropDownClosing can veto the close.
            displayOptions.DropDown.Closing += displayOptionsDropDownClosing;

            // Assigned here so _beamset is set before the handlers below can run and before OnLoad
            // reads it.
            Beamset = new PABeamsetFMC();

            // This adds a checkable button to the Sound Path panel header with an empty caption,
            // and its checked state reaches the beamset through the binder as ShowHighlightedBeam.
            var PhasedArrayDisplayElementType = panelSoundPath.AddCommandButton(ZennoRia.Properties.Resources.HighlightedBeam, "", null);
            PhasedArrayDisplayElementType.CheckOnClick = true;
            PhasedArrayDisplayElementType.ShowButtonAlways = true;
            binder.SetProperty(PhasedArrayDisplayElementType, "ShowHighlightedBeam");
            toolTips.SetToolTip(PhasedArrayDisplayElementType, "Hilight Active Beam");

            // capture mode menu items
            valCaptureMode.AddMenuItem("Full Matrix", FMCCaptureModes.FullMatrix);
            // Each item pairs a caption with an FMCCaptureModes value, and UpdateParameterBounds
            // enables the step and Rx sliders only when the bound value is Custom.
            valCaptureMode.AddMenuItem("Half Matrix", FMCCaptureModes.HalfMatrix);
            valCaptureMode.AddMenuItem("Custom", FMCCaptureModes.Custom);

            // The bit depth items carry int values 8, 12 and 16, each shown as its decimal text.
            foreach (var bitDepth in new[] { 8, 12, 16 })
                valBitDepth.AddMenuItem(bitDepth.ToString(), bitDepth);

            // Sampling frequencies are float MHz values and bit depths are ints, matching the
            // bound beamset properties.
            foreach (var samplingFreq in new[] { 25f, 50f, 100f })
                valSamplingFreq.AddMenuItem(samplingFreq.ToString(), samplingFreq);

            // Each sound path picker starts at Shear, takes its choices from a gallery set, shows
            // only its image, and is bound by name: TXPathForUI here and RXPathForUI below.
            var txSoundPath = new ToolStripGenericEnumPicker<FMCSoundModes>(FMCSoundModes.Shear, GalleryConstructor.TXFMCSoundPaths);
            txSoundPath.DisplayStyle = ToolStripItemDisplayStyle.Image;
            txPathToolStrip.Items.Add(txSoundPath);
            binder.SetProperty(txSoundPath, "TXPathForUI");

            var rxSoundPath = new ToolStripGenericEnumPicker<FMCSoundModes>(FMCSoundModes.Shear, GalleryConstructor.RXFMCSoundPaths);
            rxSoundPath.DisplayStyle = ToolStripItemDisplayStyle.Image;
            rxPathToolStrip.Items.Add(rxSoundPath);
            binder.SetProperty(rxSoundPath, "RXPathForUI");

            // These lambdas read _beamset when the event fires, so after Beamset is replaced they
            // act on the new beamset rather than the one present at construction.
            DataVisulization.OpenDataFile += e => _beamset.LoadNDTData();
            DataVisulization.RemoveDataSet += e => _beamset.ClearNDTData();
            DataVisulization.RefreshDataSet += e => _beamset.RefreshNDTData();
            DataVisulization.ShowAScan += e => _beamset.ShowNDTAscans();
            DataVisulization.BoundPropertyChanged += e =>
            {
                // The changed overlay settings are copied into NDTImport before the render is
                // requested, so the render uses them.
                _beamset.NDTImport = DataVisulization.CopyDataVisulizationUIParams(_beamset.NDTImport);
                Controller.RequestRender();
            };
        }

        public PABeamset Beamset
        {
            // The getter returns the field typed as the base PABeamset.
            get { return _beamset; }
            set
            {
                // The value must be a non-null PABeamsetFMC; any other PABeamset type throws here,
                // and null fails on the next lines.
                _beamset = (PABeamsetFMC)value;
                // This points every bound control at the new beamset.
                binder.Select(_beamset);
                // The button text follows the bandwidth job: a result shows BitsPerScanPosition /
                // 8e6 (100,000,000 gives "12.5 MB/frame"), progress shows a truncated percent (42.9
                // gives "42%"), and the idle state restores the prompt.
                _beamset.LongRunningFMC.ScanBandwidthParameters.BindToWinforms(this,
                    v => cmdCalculateBitrate.Text = v == null ? "" : (v.BitsPerScanPosition/8e6).ToString("0.0") + " MB/frame",
                    v => cmdCalculateBitrate.Text = ((int)v.AsPercent).ToString() + "%",
                    () => cmdCalculateBitrate.Text = "Calculate Bitrate");
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event, whose handler here does nothing, so all load work
            // happens after it.
            base.OnLoad(e);
            StaticLocalization.LocalizeControls(this, toolTips);
            StaticLocalization.LocalizeComponents(components);
            // Controls are localized before the beamset values are copied into them.
            LoadBeamsetProperties();
        }

        /// <summary>
        /// Handles this form's FormClosing event as wired in InitializeComponent.
        /// </summary>
        private void frmBSLinear_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A snapshot is taken on every close request, including the hide path below, but not
            // while the form is being disposed.
            if (!Disposing) Controller.UndoSnapshot($"Edits to Beamset \"{Beamset.Label}\" Parameters");

            // Only a user close is turned into a hide, so the same form instance is reused; owner,
            // shutdown and other closes go through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                // Focus returns to the Controller once the window is hidden.
                Controller.Focus();
            }
        }

        private void displayOptionsDropDownClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The display options menu stays open after an item click, so several overlays can be
            // toggled at once.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked) e.Cancel = true;
        }

        private void frmBSLinear2_Load(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Any bound edit, whichever property it touches, ends in a render request.
        /// </summary>
        private void binder_BoundPropertyChanged(ObjectBinder sender, Component objectChanged)
        {
            RequestRender();
        }

        public void RequestRender()
        {
            Controller.RequestRender();
            // The render is requested first, then the derived readouts are refreshed.
            UpdateCalculatedProperties();
        }


        public void LoadBeamsetProperties()
        {
            // The binder copies values before and after UpdateCalculatedProperties, so the
            // controls reflect the beamset as it stands after that call.
            binder.CopyObjectToUI();
            DataVisulization.SetDataVisulizationUIParams(_beamset.NDTImport);
            // The data overlay item is shown only while the imported data set holds data.
            this.DataVisulization.Visible = _beamset.NDTImport.HasData;

            UpdateCalculatedProperties();
            binder.CopyObjectToUI();

            // The element usage strip takes the beamset's Tx and Rx usage arrays directly, and it
            // changes only when this method runs.
            elementUsageRenderer1.TxElements = _beamset.TxElementUsage;
            elementUsageRenderer1.RxElements = _beamset.RxElementUsage;
        }

        public void SaveBeamsetProperties()
        {
        }

        public void UpdateCalculatedProperties()
        {
        }

        public void UpdateParameterBounds()
        {
            // The quality map option is disabled whenever the probe has a wedge.
            cmdDisplayQualityMap.Enabled = !Beamset.Probe.HasWedge;

            // The beamset is fitted to the transducer before the UI is reloaded, so the sliders
            // show the fitted values.
            Beamset.FitToTransducer();

            LoadBeamsetProperties();

            int numTotalElements = Beamset.Probe.Transducer.TotalElements;
            // Slider limits follow the transducer: with 64 elements, highlighted beam, start and
            // aperture all cap at 64. Both element steps keep their designer maximum of 4.
            valHilightedBeamTX.Max = numTotalElements;
            valHilightedBeamRX.Max = numTotalElements;

            // The new maxima are set after LoadBeamsetProperties, so the values were copied while
            // the previous maxima were still in place.
            valTransducerTxApertureSize.Max = numTotalElements;
            valTransducerTxStartElement.Max = numTotalElements;
            valTransducerRxApertureSize.Max = numTotalElements;
            valTransducerRxStartElement.Max = numTotalElements;

            // Only Custom capture mode lets the Tx step and all Rx settings be edited; in Full and
            // Half Matrix only Tx start and aperture stay enabled.
            foreach (var control in new[] { valTransducerTxElementStep, valTransducerRxApertureSize, valTransducerRxElementStep, valTransducerRxStartElement })
                control.Enabled = (_beamset.FMCCaptureMode == FMCCaptureModes.Custom);

            // Refresh repaints the form and its child controls so the new limits and enabled
            // states show at once.
            Refresh();
        }

        public void UpdateReadoutUnits()
        {
        }

        public void UpdateReadoutUnits(Control Parent)
        {
        }

        private void cmdExportFocalLaw_Click(object sender, EventArgs e)
        {
            // This delegates entirely to the beamset, and the menu item holding it sits in
            // toolStripDropDownButton2, which the designer sets invisible.
            Beamset.SaveFocalLaw();
        }

        /// <summary>
        /// Collapsing or expanding a panel changes the content height, so the form is resized to
        /// fit.
        /// </summary>
        private void panelBeamInfo_StateChanged(object Sender)
        {
            ControlExtenders.SizeHeightToFitContents(this);
        }

        /// <summary>
        /// This also handles the Render Region panel's StateChanged, since the designer wires
        /// parameterPanel2 to it as well.
        /// </summary>
        private void panelInfo_StateChanged(object Sender)
        {
            ControlExtenders.SizeHeightToFitContents(this);
        }

        private void cmdBandwidth_Click(object sender, EventArgs e)
        {
            // Runs in the background; progress and the result reach the button through the
            // bindings set up in the Beamset setter.
            _beamset.LongRunningFMC.ScanBandwidthParameters.RunAsync();
        }

        private void frmBSFMC2_Activated(object sender, EventArgs e)
        {
            // This runs on every activation, so the height is recomputed each time the reused
            // window is shown and activated again.
            ControlExtenders.SizeHeightToFitContents(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns binder and toolTips, which were created with it as their container,
            // so both are disposed here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBSFMC2));
            this.parameterPanel2 = new SYTAREX.UI.ParameterPanel();
            this.renderRegion1 = new ZennoRia.Controls.RenderRegion();
            this.panelSoundPath = new SYTAREX.UI.ParameterPanel();
            this.columnLayoutPanel1 = new SYTAREX.UI.ColumnLayoutPanel();
            this.rxPathToolStrip = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.txPathToolStrip = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.valHilightedBeamTX = new SYTAREX.UI.Graphite.SpinSlider();
            this.valHilightedBeamRX = new SYTAREX.UI.Graphite.SpinSlider();
            this.valHilightLeftOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valHilightDepth = new SYTAREX.UI.Graphite.SpinSlider();
            this.parameterPanel1 = new SYTAREX.UI.ParameterPanel();
            this.valCaptureMode = new SYTAREX.UI.Graphite.SpinCombo();
            this.valTransducerTxStartElement = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerTxApertureSize = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerTxElementStep = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerRxStartElement = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerRxApertureSize = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerRxElementStep = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSamplingFreq = new SYTAREX.UI.Graphite.SpinCombo();
            this.valBitDepth = new SYTAREX.UI.Graphite.SpinCombo();
            this.elementUsageRenderer1 = new ZennoRia.Controls.ElementUsageRenderer();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.btnVisibility = new SYTAREX.UI.Plastic.ToolStripButtonEx();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton2 = new SYTAREX.UI.Plastic.ToolStripDropDownButtonEx();
            this.cmdExportFocalLaw = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdShowAScan = new System.Windows.Forms.ToolStripMenuItem();
            this.displayOptions = new SYTAREX.UI.Plastic.ToolStripDropDownButtonEx();
            this.cmdShowNearField = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
            this.cmdShowBeamSpread = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
            this.sepRef = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowElements = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
            this.cmdDisplayQualityMap = new SYTAREX.UI.Plastic.ToolStripCustomItems.ToolStripMenuItemEx();
            this.binder = new SYTAREX.UI.Services.ObjectBinder(this.components);
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.panelInfo = new SYTAREX.UI.ParameterPanel();
            this.cmdCalculateBitrate = new System.Windows.Forms.Button();
            this.DataVisulization = new ToolStripDataVisulization();
            this.parameterPanel2.SuspendLayout();
            this.panelSoundPath.SuspendLayout();
            this.columnLayoutPanel1.SuspendLayout();
            this.parameterPanel1.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // parameterPanel2
            // 
            this.parameterPanel2.AllowCaptionEdit = false;
            this.parameterPanel2.Checked = false;
            this.parameterPanel2.Collapsed = false;
            this.parameterPanel2.Controls.Add(this.renderRegion1);
            this.parameterPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel2.ExpandOnCheck = false;
            this.parameterPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel2.Image = null;
            this.parameterPanel2.Location = new System.Drawing.Point(0, 533);
            this.parameterPanel2.Name = "parameterPanel2";
            this.parameterPanel2.Padding = new System.Windows.Forms.Padding(4);
            this.parameterPanel2.ShowCheckbox = false;
            this.parameterPanel2.ShowCollapse = true;
            this.parameterPanel2.ShowToolbar = true;
            this.parameterPanel2.Size = new System.Drawing.Size(481, 187);
            this.parameterPanel2.TabIndex = 7;
            this.parameterPanel2.Text = "Render Region";
            this.toolTips.SetToolTipImage(this.parameterPanel2, null);
            this.parameterPanel2.StateChanged += this.panelInfo_StateChanged;
            // 
            // renderRegion1
            // 
            this.renderRegion1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.renderRegion1.Location = new System.Drawing.Point(4, 34);
            this.renderRegion1.Name = "renderRegion1";
            this.binder.SetProperty(this.renderRegion1, "RenderRegionTop,RenderRegionBottom,RenderRegionLeft,RenderRegionRight");
            this.renderRegion1.RenderRegionBottom = 20F;
            this.renderRegion1.RenderRegionLeft = -10F;
            this.renderRegion1.RenderRegionRight = 100F;
            this.renderRegion1.RenderRegionTop = 0F;
            this.renderRegion1.Size = new System.Drawing.Size(473, 149);
            this.renderRegion1.TabIndex = 1;
            this.toolTips.SetToolTipImage(this.renderRegion1, null);
            // 
            // panelSoundPath
            // 
            this.panelSoundPath.AllowCaptionEdit = false;
            this.panelSoundPath.Checked = false;
            this.panelSoundPath.Collapsed = false;
            this.panelSoundPath.Controls.Add(this.columnLayoutPanel1);
            this.panelSoundPath.Controls.Add(this.valHilightedBeamTX);
            this.panelSoundPath.Controls.Add(this.valHilightedBeamRX);
            this.panelSoundPath.Controls.Add(this.valHilightLeftOffset);
            this.panelSoundPath.Controls.Add(this.valHilightDepth);
            this.panelSoundPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSoundPath.ExpandOnCheck = false;
            this.panelSoundPath.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelSoundPath.Image = null;
            this.panelSoundPath.Location = new System.Drawing.Point(0, 249);
            this.panelSoundPath.Name = "panelSoundPath";
            this.panelSoundPath.Padding = new System.Windows.Forms.Padding(4);
            this.panelSoundPath.ShowCheckbox = false;
            this.panelSoundPath.ShowCollapse = true;
            this.panelSoundPath.ShowToolbar = true;
            this.panelSoundPath.Size = new System.Drawing.Size(481, 284);
            this.panelSoundPath.TabIndex = 6;
            this.panelSoundPath.Text = "Sound Path";
            this.toolTips.SetToolTipImage(this.panelSoundPath, null);
            this.panelSoundPath.StateChanged += this.panelBeamInfo_StateChanged;
            // 
            // columnLayoutPanel1
            // 
            this.columnLayoutPanel1.Controls.Add(this.rxPathToolStrip);
            this.columnLayoutPanel1.Controls.Add(this.txPathToolStrip);
            this.columnLayoutPanel1.Location = new System.Drawing.Point(4, 34);
            this.columnLayoutPanel1.Name = "columnLayoutPanel1";
            this.columnLayoutPanel1.Padding = new System.Windows.Forms.Padding(0);
            this.columnLayoutPanel1.Size = new System.Drawing.Size(473, 99);
            this.columnLayoutPanel1.TabIndex = 1;
            this.toolTips.SetToolTipImage(this.columnLayoutPanel1, null);
            // 
            // rxPathToolStrip
            // 
            this.rxPathToolStrip.AutoSize = false;
            this.rxPathToolStrip.ClickThrough = true;
            this.columnLayoutPanel1.SetColumn(this.rxPathToolStrip, 2);
            this.rxPathToolStrip.Font = new System.Drawing.Font("Calibri", 10F);
            this.rxPathToolStrip.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.rxPathToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.rxPathToolStrip.Location = new System.Drawing.Point(237, 0);
            this.rxPathToolStrip.Name = "rxPathToolStrip";
            this.rxPathToolStrip.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.rxPathToolStrip.OverrideBackground = false;
            this.rxPathToolStrip.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.rxPathToolStrip.ShowButtonAlways = false;
            this.rxPathToolStrip.ShowDropButtonAlways = false;
            this.rxPathToolStrip.Size = new System.Drawing.Size(235, 140);
            this.rxPathToolStrip.SuppressHighlighting = false;
            this.rxPathToolStrip.TabIndex = 153;
            this.rxPathToolStrip.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.rxPathToolStrip, null);
            // 
            // txPathToolStrip
            // 
            this.txPathToolStrip.AutoSize = false;
            this.txPathToolStrip.ClickThrough = true;
            this.txPathToolStrip.Font = new System.Drawing.Font("Calibri", 10F);
            this.txPathToolStrip.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.txPathToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.txPathToolStrip.Location = new System.Drawing.Point(0, 0);
            this.txPathToolStrip.Name = "txPathToolStrip";
            this.txPathToolStrip.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.txPathToolStrip.OverrideBackground = false;
            this.txPathToolStrip.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.txPathToolStrip.ShowButtonAlways = false;
            this.txPathToolStrip.ShowDropButtonAlways = false;
            this.txPathToolStrip.Size = new System.Drawing.Size(235, 140);
            this.txPathToolStrip.SuppressHighlighting = false;
            this.txPathToolStrip.TabIndex = 152;
            this.txPathToolStrip.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.txPathToolStrip, null);
            // 
            // valHilightedBeamTX
            // 
            this.valHilightedBeamTX.AllowMouseScrollWheel = true;
            this.valHilightedBeamTX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valHilightedBeamTX.BackColor = System.Drawing.Color.WhiteSmoke;
            this.valHilightedBeamTX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHilightedBeamTX.CaptionWidth = 100;
            this.valHilightedBeamTX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valHilightedBeamTX.FillVisible = true;
            this.valHilightedBeamTX.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHilightedBeamTX.Format = "0";
            this.valHilightedBeamTX.HardMax = 1E+07F;
            this.valHilightedBeamTX.HardMin = -1E+07F;
            this.valHilightedBeamTX.HideDisabledText = false;
            this.valHilightedBeamTX.Image = null;
            this.valHilightedBeamTX.Increment = 1F;
            this.valHilightedBeamTX.Key = null;
            this.valHilightedBeamTX.Location = new System.Drawing.Point(4, 137);
            this.valHilightedBeamTX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHilightedBeamTX.Max = 4F;
            this.valHilightedBeamTX.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valHilightedBeamTX.Min = 1F;
            this.valHilightedBeamTX.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHilightedBeamTX.Name = "valHilightedBeamTX";
            this.valHilightedBeamTX.OverrideMax = false;
            this.binder.SetProperty(this.valHilightedBeamTX, "HighlightBeamNumberTX");
            this.valHilightedBeamTX.ScaleValue = 1F;
            this.valHilightedBeamTX.ShowDisabledValue = true;
            this.valHilightedBeamTX.Size = new System.Drawing.Size(473, 15);
            this.valHilightedBeamTX.TabIndex = 150;
            this.valHilightedBeamTX.Text = "Hilighted Beam TX";
            this.valHilightedBeamTX.TicSpace = 1F;
            this.toolTips.SetToolTipImage(this.valHilightedBeamTX, null);
            this.valHilightedBeamTX.UnitLabel = "";
            this.valHilightedBeamTX.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valHilightedBeamTX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHilightedBeamTX.UnitWidth = 30;
            this.valHilightedBeamTX.Value = 1F;
            this.valHilightedBeamTX.ValueCM = 0.1F;
            this.valHilightedBeamTX.ValueDM = 0.01F;
            this.valHilightedBeamTX.ValueFT = 0.00328084F;
            this.valHilightedBeamTX.ValueIN = 0.0393701F;
            this.valHilightedBeamTX.ValueM = 0.001F;
            this.valHilightedBeamTX.ValueMM = 1F;
            // 
            // valHilightedBeamRX
            // 
            this.valHilightedBeamRX.AllowMouseScrollWheel = true;
            this.valHilightedBeamRX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valHilightedBeamRX.BackColor = System.Drawing.Color.WhiteSmoke;
            this.valHilightedBeamRX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHilightedBeamRX.CaptionWidth = 100;
            this.valHilightedBeamRX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valHilightedBeamRX.FillVisible = true;
            this.valHilightedBeamRX.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHilightedBeamRX.Format = "0";
            this.valHilightedBeamRX.HardMax = 1E+07F;
            this.valHilightedBeamRX.HardMin = -1E+07F;
            this.valHilightedBeamRX.HideDisabledText = false;
            this.valHilightedBeamRX.Image = null;
            this.valHilightedBeamRX.Increment = 1F;
            this.valHilightedBeamRX.Key = null;
            this.valHilightedBeamRX.Location = new System.Drawing.Point(4, 156);
            this.valHilightedBeamRX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHilightedBeamRX.Max = 4F;
            this.valHilightedBeamRX.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valHilightedBeamRX.Min = 1F;
            this.valHilightedBeamRX.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHilightedBeamRX.Name = "valHilightedBeamRX";
            this.valHilightedBeamRX.OverrideMax = false;
            this.binder.SetProperty(this.valHilightedBeamRX, "HighlightBeamNumberRX");
            this.valHilightedBeamRX.ScaleValue = 1F;
            this.valHilightedBeamRX.ShowDisabledValue = true;
            this.valHilightedBeamRX.Size = new System.Drawing.Size(473, 15);
            this.valHilightedBeamRX.TabIndex = 151;
            this.valHilightedBeamRX.Text = "$$$$ Hilighted Beam RX";
            this.valHilightedBeamRX.TicSpace = 1F;
            this.toolTips.SetToolTipImage(this.valHilightedBeamRX, null);
            this.valHilightedBeamRX.UnitLabel = "";
            this.valHilightedBeamRX.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valHilightedBeamRX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHilightedBeamRX.UnitWidth = 30;
            this.valHilightedBeamRX.Value = 1F;
            this.valHilightedBeamRX.ValueCM = 0.1F;
            this.valHilightedBeamRX.ValueDM = 0.01F;
            this.valHilightedBeamRX.ValueFT = 0.00328084F;
            this.valHilightedBeamRX.ValueIN = 0.0393701F;
            this.valHilightedBeamRX.ValueM = 0.001F;
            this.valHilightedBeamRX.ValueMM = 1F;
            // 
            // valHilightLeftOffset
            // 
            this.valHilightLeftOffset.AllowMouseScrollWheel = true;
            this.valHilightLeftOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valHilightLeftOffset.BackColor = System.Drawing.Color.WhiteSmoke;
            this.valHilightLeftOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHilightLeftOffset.CaptionWidth = 100;
            this.valHilightLeftOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valHilightLeftOffset.FillVisible = true;
            this.valHilightLeftOffset.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHilightLeftOffset.Format = "0.00";
            this.valHilightLeftOffset.HardMax = 100000F;
            this.valHilightLeftOffset.HardMin = -100000F;
            this.valHilightLeftOffset.HideDisabledText = false;
            this.valHilightLeftOffset.Image = null;
            this.valHilightLeftOffset.Increment = 1F;
            this.valHilightLeftOffset.Key = null;
            this.valHilightLeftOffset.Location = new System.Drawing.Point(4, 175);
            this.valHilightLeftOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHilightLeftOffset.Max = 100F;
            this.valHilightLeftOffset.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valHilightLeftOffset.Min = -10F;
            this.valHilightLeftOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHilightLeftOffset.Name = "valHilightLeftOffset";
            this.valHilightLeftOffset.OverrideMax = true;
            this.binder.SetProperty(this.valHilightLeftOffset, "HighlightPointLeftOffset");
            this.valHilightLeftOffset.ScaleValue = 5F;
            this.valHilightLeftOffset.ShowDisabledValue = true;
            this.valHilightLeftOffset.Size = new System.Drawing.Size(473, 15);
            this.valHilightLeftOffset.TabIndex = 149;
            this.valHilightLeftOffset.Text = "Left Offset";
            this.valHilightLeftOffset.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valHilightLeftOffset, null);
            this.valHilightLeftOffset.UnitLabel = "mm";
            this.valHilightLeftOffset.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valHilightLeftOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHilightLeftOffset.UnitWidth = 30;
            this.valHilightLeftOffset.Value = 5F;
            this.valHilightLeftOffset.ValueCM = 0.5F;
            this.valHilightLeftOffset.ValueDM = 0.05F;
            this.valHilightLeftOffset.ValueFT = 0.0164042F;
            this.valHilightLeftOffset.ValueIN = 0.1968505F;
            this.valHilightLeftOffset.ValueM = 0.005F;
            this.valHilightLeftOffset.ValueMM = 5F;
            // 
            // valHilightDepth
            // 
            this.valHilightDepth.AllowMouseScrollWheel = true;
            this.valHilightDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valHilightDepth.BackColor = System.Drawing.Color.WhiteSmoke;
            this.valHilightDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHilightDepth.CaptionWidth = 100;
            this.valHilightDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valHilightDepth.FillVisible = true;
            this.valHilightDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHilightDepth.Format = "0.00";
            this.valHilightDepth.HardMax = 100000F;
            this.valHilightDepth.HardMin = -100000F;
            this.valHilightDepth.HideDisabledText = false;
            this.valHilightDepth.Image = null;
            this.valHilightDepth.Increment = 1F;
            this.valHilightDepth.Key = null;
            this.valHilightDepth.Location = new System.Drawing.Point(4, 194);
            this.valHilightDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHilightDepth.Max = 100F;
            this.valHilightDepth.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valHilightDepth.Min = 0F;
            this.valHilightDepth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHilightDepth.Name = "valHilightDepth";
            this.valHilightDepth.OverrideMax = true;
            this.binder.SetProperty(this.valHilightDepth, "HighlightPointDepth");
            this.valHilightDepth.ScaleValue = 0F;
            this.valHilightDepth.ShowDisabledValue = true;
            this.valHilightDepth.Size = new System.Drawing.Size(473, 15);
            this.valHilightDepth.TabIndex = 148;
            this.valHilightDepth.Text = "Depth";
            this.valHilightDepth.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valHilightDepth, null);
            this.valHilightDepth.UnitLabel = "mm";
            this.valHilightDepth.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valHilightDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHilightDepth.UnitWidth = 30;
            this.valHilightDepth.Value = 0F;
            this.valHilightDepth.ValueCM = 0F;
            this.valHilightDepth.ValueDM = 0F;
            this.valHilightDepth.ValueFT = 0F;
            this.valHilightDepth.ValueIN = 0F;
            this.valHilightDepth.ValueM = 0F;
            this.valHilightDepth.ValueMM = 0F;
            // 
            // parameterPanel1
            // 
            this.parameterPanel1.AllowCaptionEdit = false;
            this.parameterPanel1.Checked = false;
            this.parameterPanel1.Collapsed = false;
            this.parameterPanel1.Controls.Add(this.valCaptureMode);
            this.parameterPanel1.Controls.Add(this.valTransducerTxStartElement);
            this.parameterPanel1.Controls.Add(this.valTransducerTxApertureSize);
            this.parameterPanel1.Controls.Add(this.valTransducerTxElementStep);
            this.parameterPanel1.Controls.Add(this.valTransducerRxStartElement);
            this.parameterPanel1.Controls.Add(this.valTransducerRxApertureSize);
            this.parameterPanel1.Controls.Add(this.valTransducerRxElementStep);
            this.parameterPanel1.Controls.Add(this.valSamplingFreq);
            this.parameterPanel1.Controls.Add(this.valBitDepth);
            this.parameterPanel1.Controls.Add(this.elementUsageRenderer1);
            this.parameterPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel1.ExpandOnCheck = false;
            this.parameterPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel1.Image = null;
            this.parameterPanel1.Location = new System.Drawing.Point(0, 30);
            this.parameterPanel1.Name = "parameterPanel1";
            this.parameterPanel1.Padding = new System.Windows.Forms.Padding(4);
            this.parameterPanel1.ShowCheckbox = false;
            this.parameterPanel1.ShowCollapse = false;
            this.parameterPanel1.ShowToolbar = false;
            this.parameterPanel1.Size = new System.Drawing.Size(481, 219);
            this.parameterPanel1.TabIndex = 2;
            this.parameterPanel1.Text = "parameterPanel1";
            this.toolTips.SetToolTipImage(this.parameterPanel1, null);
            // 
            // valCaptureMode
            // 
            this.valCaptureMode.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCaptureMode.CaptionWidth = 110;
            this.valCaptureMode.ComboWidth = 100;
            this.valCaptureMode.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.Fixed;
            this.valCaptureMode.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Normal;
            this.valCaptureMode.Location = new System.Drawing.Point(4, 4);
            this.valCaptureMode.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valCaptureMode.MinimumSize = new System.Drawing.Size(100, 15);
            this.valCaptureMode.Name = "valCaptureMode";
            this.valCaptureMode.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.binder.SetProperty(this.valCaptureMode, "FMCCaptureMode");
            this.valCaptureMode.ShowUnits = true;
            this.valCaptureMode.Size = new System.Drawing.Size(473, 15);
            this.valCaptureMode.TabIndex = 146;
            this.valCaptureMode.Text = "$$$$ Capture Mode";
            this.valCaptureMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTips.SetToolTipImage(this.valCaptureMode, null);
            this.valCaptureMode.UnitWidth = 250;
            this.valCaptureMode.Value = "Full Matrix";
            this.valCaptureMode.ValueTextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valTransducerTxStartElement
            // 
            this.valTransducerTxStartElement.AllowMouseScrollWheel = true;
            this.valTransducerTxStartElement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerTxStartElement.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerTxStartElement.CaptionWidth = 110;
            this.valTransducerTxStartElement.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valTransducerTxStartElement.FillVisible = true;
            this.valTransducerTxStartElement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerTxStartElement.Format = "0";
            this.valTransducerTxStartElement.HardMax = 1E+07F;
            this.valTransducerTxStartElement.HardMin = -1E+07F;
            this.valTransducerTxStartElement.HideDisabledText = false;
            this.valTransducerTxStartElement.Image = null;
            this.valTransducerTxStartElement.Increment = 1F;
            this.valTransducerTxStartElement.Key = null;
            this.valTransducerTxStartElement.Location = new System.Drawing.Point(4, 23);
            this.valTransducerTxStartElement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerTxStartElement.Max = 255F;
            this.valTransducerTxStartElement.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valTransducerTxStartElement.Min = 1F;
            this.valTransducerTxStartElement.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerTxStartElement.Name = "valTransducerTxStartElement";
            this.valTransducerTxStartElement.OverrideMax = false;
            this.binder.SetProperty(this.valTransducerTxStartElement, "StartElement");
            this.valTransducerTxStartElement.ScaleValue = 1F;
            this.valTransducerTxStartElement.ShowDisabledValue = true;
            this.valTransducerTxStartElement.Size = new System.Drawing.Size(473, 15);
            this.valTransducerTxStartElement.TabIndex = 143;
            this.valTransducerTxStartElement.Text = "$2029 Tx Start Element";
            this.valTransducerTxStartElement.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valTransducerTxStartElement, null);
            this.valTransducerTxStartElement.UnitLabel = "";
            this.valTransducerTxStartElement.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerTxStartElement.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerTxStartElement.UnitWidth = 30;
            this.valTransducerTxStartElement.Value = 1F;
            this.valTransducerTxStartElement.ValueCM = 0.1F;
            this.valTransducerTxStartElement.ValueDM = 0.01F;
            this.valTransducerTxStartElement.ValueFT = 0.00328084F;
            this.valTransducerTxStartElement.ValueIN = 0.0393701F;
            this.valTransducerTxStartElement.ValueM = 0.001F;
            this.valTransducerTxStartElement.ValueMM = 1F;
            // 
            // valTransducerTxApertureSize
            // 
            this.valTransducerTxApertureSize.AllowMouseScrollWheel = true;
            this.valTransducerTxApertureSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerTxApertureSize.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerTxApertureSize.CaptionWidth = 110;
            this.valTransducerTxApertureSize.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valTransducerTxApertureSize.FillVisible = true;
            this.valTransducerTxApertureSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerTxApertureSize.Format = "0";
            this.valTransducerTxApertureSize.HardMax = 1E+07F;
            this.valTransducerTxApertureSize.HardMin = -1E+07F;
            this.valTransducerTxApertureSize.HideDisabledText = false;
            this.valTransducerTxApertureSize.Image = null;
            this.valTransducerTxApertureSize.Increment = 1F;
            this.valTransducerTxApertureSize.Key = null;
            this.valTransducerTxApertureSize.Location = new System.Drawing.Point(4, 42);
            this.valTransducerTxApertureSize.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerTxApertureSize.Max = 255F;
            this.valTransducerTxApertureSize.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valTransducerTxApertureSize.Min = 1F;
            this.valTransducerTxApertureSize.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerTxApertureSize.Name = "valTransducerTxApertureSize";
            this.valTransducerTxApertureSize.OverrideMax = false;
            this.binder.SetProperty(this.valTransducerTxApertureSize, "ApertureElements");
            this.valTransducerTxApertureSize.ScaleValue = 32F;
            this.valTransducerTxApertureSize.ShowDisabledValue = true;
            this.valTransducerTxApertureSize.Size = new System.Drawing.Size(473, 15);
            this.valTransducerTxApertureSize.TabIndex = 144;
            this.valTransducerTxApertureSize.Text = "$2030 Tx Aperture Size";
            this.valTransducerTxApertureSize.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valTransducerTxApertureSize, null);
            this.valTransducerTxApertureSize.UnitLabel = "";
            this.valTransducerTxApertureSize.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerTxApertureSize.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerTxApertureSize.UnitWidth = 30;
            this.valTransducerTxApertureSize.Value = 32F;
            this.valTransducerTxApertureSize.ValueCM = 3.2F;
            this.valTransducerTxApertureSize.ValueDM = 0.32F;
            this.valTransducerTxApertureSize.ValueFT = 0.1049869F;
            this.valTransducerTxApertureSize.ValueIN = 1.259843F;
            this.valTransducerTxApertureSize.ValueM = 0.032F;
            this.valTransducerTxApertureSize.ValueMM = 32F;
            // 
            // valTransducerTxElementStep
            // 
            this.valTransducerTxElementStep.AllowMouseScrollWheel = true;
            this.valTransducerTxElementStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerTxElementStep.BackColor = System.Drawing.Color.WhiteSmoke;
            this.valTransducerTxElementStep.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerTxElementStep.CaptionWidth = 110;
            this.valTransducerTxElementStep.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valTransducerTxElementStep.FillVisible = true;
            this.valTransducerTxElementStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerTxElementStep.Format = "0";
            this.valTransducerTxElementStep.HardMax = 1E+07F;
            this.valTransducerTxElementStep.HardMin = -1E+07F;
            this.valTransducerTxElementStep.HideDisabledText = false;
            this.valTransducerTxElementStep.Image = null;
            this.valTransducerTxElementStep.Increment = 1F;
            this.valTransducerTxElementStep.Key = null;
            this.valTransducerTxElementStep.Location = new System.Drawing.Point(4, 61);
            this.valTransducerTxElementStep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerTxElementStep.Max = 4F;
            this.valTransducerTxElementStep.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valTransducerTxElementStep.Min = 1F;
            this.valTransducerTxElementStep.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerTxElementStep.Name = "valTransducerTxElementStep";
            this.valTransducerTxElementStep.OverrideMax = false;
            this.binder.SetProperty(this.valTransducerTxElementStep, "ElementStep");
            this.valTransducerTxElementStep.ScaleValue = 1F;
            this.valTransducerTxElementStep.ShowDisabledValue = true;
            this.valTransducerTxElementStep.Size = new System.Drawing.Size(473, 15);
            this.valTransducerTxElementStep.TabIndex = 145;
            this.valTransducerTxElementStep.Text = "$2031 Tx Element Step";
            this.valTransducerTxElementStep.TicSpace = 1F;
            this.toolTips.SetToolTipImage(this.valTransducerTxElementStep, null);
            this.valTransducerTxElementStep.UnitLabel = "";
            this.valTransducerTxElementStep.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerTxElementStep.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerTxElementStep.UnitWidth = 30;
            this.valTransducerTxElementStep.Value = 1F;
            this.valTransducerTxElementStep.ValueCM = 0.1F;
            this.valTransducerTxElementStep.ValueDM = 0.01F;
            this.valTransducerTxElementStep.ValueFT = 0.00328084F;
            this.valTransducerTxElementStep.ValueIN = 0.0393701F;
            this.valTransducerTxElementStep.ValueM = 0.001F;
            this.valTransducerTxElementStep.ValueMM = 1F;
            // 
            // valTransducerRxStartElement
            // 
            this.valTransducerRxStartElement.AllowMouseScrollWheel = true;
            this.valTransducerRxStartElement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerRxStartElement.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerRxStartElement.CaptionWidth = 110;
            this.valTransducerRxStartElement.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valTransducerRxStartElement.FillVisible = true;
            this.valTransducerRxStartElement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerRxStartElement.Format = "0";
            this.valTransducerRxStartElement.HardMax = 1E+07F;
            this.valTransducerRxStartElement.HardMin = -1E+07F;
            this.valTransducerRxStartElement.HideDisabledText = false;
            this.valTransducerRxStartElement.Image = null;
            this.valTransducerRxStartElement.Increment = 1F;
            this.valTransducerRxStartElement.Key = null;
            this.valTransducerRxStartElement.Location = new System.Drawing.Point(4, 80);
            this.valTransducerRxStartElement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerRxStartElement.Max = 255F;
            this.valTransducerRxStartElement.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valTransducerRxStartElement.Min = 1F;
            this.valTransducerRxStartElement.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerRxStartElement.Name = "valTransducerRxStartElement";
            this.valTransducerRxStartElement.OverrideMax = false;
            this.binder.SetProperty(this.valTransducerRxStartElement, "CatchElementStart");
            this.valTransducerRxStartElement.ScaleValue = 1F;
            this.valTransducerRxStartElement.ShowDisabledValue = true;
            this.valTransducerRxStartElement.Size = new System.Drawing.Size(473, 15);
            this.valTransducerRxStartElement.TabIndex = 158;
            this.valTransducerRxStartElement.Text = "$$$$ Rx Start Element";
            this.valTransducerRxStartElement.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valTransducerRxStartElement, null);
            this.valTransducerRxStartElement.UnitLabel = "";
            this.valTransducerRxStartElement.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerRxStartElement.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerRxStartElement.UnitWidth = 30;
            this.valTransducerRxStartElement.Value = 1F;
            this.valTransducerRxStartElement.ValueCM = 0.1F;
            this.valTransducerRxStartElement.ValueDM = 0.01F;
            this.valTransducerRxStartElement.ValueFT = 0.00328084F;
            this.valTransducerRxStartElement.ValueIN = 0.0393701F;
            this.valTransducerRxStartElement.ValueM = 0.001F;
            this.valTransducerRxStartElement.ValueMM = 1F;
            // 
            // valTransducerRxApertureSize
            // 
            this.valTransducerRxApertureSize.AllowMouseScrollWheel = true;
            this.valTransducerRxApertureSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerRxApertureSize.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerRxApertureSize.CaptionWidth = 110;
            this.valTransducerRxApertureSize.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valTransducerRxApertureSize.FillVisible = true;
            this.valTransducerRxApertureSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerRxApertureSize.Format = "0";
            this.valTransducerRxApertureSize.HardMax = 1E+07F;
            this.valTransducerRxApertureSize.HardMin = -1E+07F;
            this.valTransducerRxApertureSize.HideDisabledText = false;
            this.valTransducerRxApertureSize.Image = null;
            this.valTransducerRxApertureSize.Increment = 1F;
            this.valTransducerRxApertureSize.Key = null;
            this.valTransducerRxApertureSize.Location = new System.Drawing.Point(4, 99);
            this.valTransducerRxApertureSize.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerRxApertureSize.Max = 255F;
            this.valTransducerRxApertureSize.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valTransducerRxApertureSize.Min = 1F;
            this.valTransducerRxApertureSize.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerRxApertureSize.Name = "valTransducerRxApertureSize";
            this.valTransducerRxApertureSize.OverrideMax = false;
            this.binder.SetProperty(this.valTransducerRxApertureSize, "CatchApertureElements");
            this.valTransducerRxApertureSize.ScaleValue = 32F;
            this.valTransducerRxApertureSize.ShowDisabledValue = true;
            this.valTransducerRxApertureSize.Size = new System.Drawing.Size(473, 15);
            this.valTransducerRxApertureSize.TabIndex = 159;
            this.valTransducerRxApertureSize.Text = "$$$$ Rx Aperture Size";
            this.valTransducerRxApertureSize.TicSpace = 0F;
            this.toolTips.SetToolTipImage(this.valTransducerRxApertureSize, null);
            this.valTransducerRxApertureSize.UnitLabel = "";
            this.valTransducerRxApertureSize.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerRxApertureSize.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerRxApertureSize.UnitWidth = 30;
            this.valTransducerRxApertureSize.Value = 32F;
            this.valTransducerRxApertureSize.ValueCM = 3.2F;
            this.valTransducerRxApertureSize.ValueDM = 0.32F;
            this.valTransducerRxApertureSize.ValueFT = 0.1049869F;
            this.valTransducerRxApertureSize.ValueIN = 1.259843F;
            this.valTransducerRxApertureSize.ValueM = 0.032F;
            this.valTransducerRxApertureSize.ValueMM = 32F;
            // 
            // valTransducerRxElementStep
            // 
            this.valTransducerRxElementStep.AllowMouseScrollWheel = true;
            this.valTransducerRxElementStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerRxElementStep.BackColor = System.Drawing.Color.WhiteSmoke;
            this.valTransducerRxElementStep.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerRxElementStep.CaptionWidth = 110;
            this.valTransducerRxElementStep.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valTransducerRxElementStep.FillVisible = true;
            this.valTransducerRxElementStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransducerRxElementStep.Format = "0";
            this.valTransducerRxElementStep.HardMax = 1E+07F;
            this.valTransducerRxElementStep.HardMin = -1E+07F;
            this.valTransducerRxElementStep.HideDisabledText = false;
            this.valTransducerRxElementStep.Image = null;
            this.valTransducerRxElementStep.Increment = 1F;
            this.valTransducerRxElementStep.Key = null;
            this.valTransducerRxElementStep.Location = new System.Drawing.Point(4, 118);
            this.valTransducerRxElementStep.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerRxElementStep.Max = 4F;
            this.valTransducerRxElementStep.MaximumSize = new System.Drawing.Size(9999, 15);
            this.valTransducerRxElementStep.Min = 1F;
            this.valTransducerRxElementStep.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerRxElementStep.Name = "valTransducerRxElementStep";
            this.valTransducerRxElementStep.OverrideMax = false;
            this.binder.SetProperty(this.valTransducerRxElementStep, "CatchElementStep");
            this.valTransducerRxElementStep.ScaleValue = 1F;
            this.valTransducerRxElementStep.ShowDisabledValue = true;
            this.valTransducerRxElementStep.Size = new System.Drawing.Size(473, 15);
            this.valTransducerRxElementStep.TabIndex = 160;
            this.valTransducerRxElementStep.Text = "$$$$ Rx Element Step";
            this.valTransducerRxElementStep.TicSpace = 1F;
            this.toolTips.SetToolTipImage(this.valTransducerRxElementStep, null);
            this.valTransducerRxElementStep.UnitLabel = "";
            this.valTransducerRxElementStep.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerRxElementStep.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerRxElementStep.UnitWidth = 30;
            this.valTransducerRxElementStep.Value = 1F;
            this.valTransducerRxElementStep.ValueCM = 0.1F;
            this.valTransducerRxElementStep.ValueDM = 0.01F;
            this.valTransducerRxElementStep.ValueFT = 0.00328084F;
            this.valTransducerRxElementStep.ValueIN = 0.0393701F;
            this.valTransducerRxElementStep.ValueM = 0.001F;
            this.valTransducerRxElementStep.ValueMM = 1F;
            // 
            // valSamplingFreq
            // 
            this.valSamplingFreq.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSamplingFreq.CaptionWidth = 110;
            this.valSamplingFreq.ComboWidth = 100;
            this.valSamplingFreq.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.Fixed;
            this.valSamplingFreq.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Normal;
            this.valSamplingFreq.Location = new System.Drawing.Point(4, 137);
            this.valSamplingFreq.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valSamplingFreq.MinimumSize = new System.Drawing.Size(100, 15);
            this.valSamplingFreq.Name = "valSamplingFreq";
            this.valSamplingFreq.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.binder.SetProperty(this.valSamplingFreq, "SamplingFrequencyMhz");
            this.valSamplingFreq.ShowUnits = true;
            this.valSamplingFreq.Size = new System.Drawing.Size(473, 15);
            this.valSamplingFreq.TabIndex = 157;
            this.valSamplingFreq.Text = "$$$$ Sampling Freq";
            this.valSamplingFreq.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTips.SetToolTipImage(this.valSamplingFreq, null);
            this.valSamplingFreq.UnitWidth = 250;
            this.valSamplingFreq.Value = "";
            this.valSamplingFreq.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valBitDepth
            // 
            this.valBitDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valBitDepth.CaptionWidth = 110;
            this.valBitDepth.ComboWidth = 100;
            this.valBitDepth.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.Fixed;
            this.valBitDepth.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Normal;
            this.valBitDepth.Location = new System.Drawing.Point(4, 156);
            this.valBitDepth.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valBitDepth.MinimumSize = new System.Drawing.Size(100, 15);
            this.valBitDepth.Name = "valBitDepth";
            this.valBitDepth.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.binder.SetProperty(this.valBitDepth, "BitDepth");
            this.valBitDepth.ShowUnits = true;
            this.valBitDepth.Size = new System.Drawing.Size(473, 15);
            this.valBitDepth.TabIndex = 156;
            this.valBitDepth.Text = "$$$$ Bit Depth";
            this.valBitDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTips.SetToolTipImage(this.valBitDepth, null);
            this.valBitDepth.UnitWidth = 250;
            this.valBitDepth.Value = "";
            this.valBitDepth.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // elementUsageRenderer1
            // 
            this.elementUsageRenderer1.Location = new System.Drawing.Point(4, 175);
            this.elementUsageRenderer1.MarkerElement = 1F;
            this.elementUsageRenderer1.Name = "elementUsageRenderer1";
            this.elementUsageRenderer1.NumRxElements = 0;
            this.elementUsageRenderer1.NumTxElements = 0;
            this.elementUsageRenderer1.RenderMode = ZennoRia.Controls.ElementUsageRenderer.ElementUsageRenderModes.Usage;
            this.elementUsageRenderer1.RxElements = new bool[0];
            this.elementUsageRenderer1.Size = new System.Drawing.Size(473, 40);
            this.elementUsageRenderer1.TabIndex = 2;
            this.elementUsageRenderer1.Text = "elementUsageRenderer1";
            this.toolTips.SetToolTipImage(this.elementUsageRenderer1, null);
            this.elementUsageRenderer1.TxElements = new bool[0];
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnVisibility,
            this.toolStripSeparator3,
            this.toolStripDropDownButton2,
            this.displayOptions,
            this.DataVisulization});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = true;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(481, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.toolbar, null);
            // 
            // btnVisibility
            // 
            this.btnVisibility.CheckOnClick = true;
            this.btnVisibility.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnVisibility.Image = ZennoRia.Properties.Resources.BeamsetVisible;
            this.btnVisibility.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVisibility.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVisibility.Name = "btnVisibility";
            this.binder.SetProperty(this.btnVisibility, "DisplayOnDrawing");
            this.btnVisibility.ShowButtonAlways = true;
            this.btnVisibility.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.btnVisibility, "$1021 Toggle beamset visibility");
            this.toolTips.SetToolTipImage(this.btnVisibility, null);
            this.btnVisibility.Value = false;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdExportFocalLaw,
            this.cmdShowAScan});
            this.toolStripDropDownButton2.Image = ZennoRia.Properties.Resources.ProbeMore;
            this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.ShowButtonAlways = false;
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(29, 22);
            this.toolTips.SetToolTipImage(this.toolStripDropDownButton2, null);
            this.toolStripDropDownButton2.Visible = false;
            // 
            // cmdExportFocalLaw
            // 
            this.cmdExportFocalLaw.Image = ZennoRia.Properties.Resources.SaveFocalLaw;
            this.cmdExportFocalLaw.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdExportFocalLaw.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdExportFocalLaw.Name = "cmdExportFocalLaw";
            this.cmdExportFocalLaw.Size = new System.Drawing.Size(214, 22);
            this.cmdExportFocalLaw.Text = "$2158 Export Focal Laws";
            this.toolTips.SetToolTipImage(this.cmdExportFocalLaw, null);
            this.cmdExportFocalLaw.Click += new System.EventHandler(this.cmdExportFocalLaw_Click);
            // 
            // cmdShowAScan
            // 
            this.cmdShowAScan.Image = ZennoRia.Properties.Resources.AScan;
            this.cmdShowAScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowAScan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowAScan.Name = "cmdShowAScan";
            this.cmdShowAScan.Size = new System.Drawing.Size(214, 22);
            this.cmdShowAScan.Text = "A-Scan Simulator";
            this.toolTips.SetToolTipImage(this.cmdShowAScan, null);
            this.cmdShowAScan.Visible = false;
            // 
            // displayOptions
            // 
            this.displayOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.displayOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.displayOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdShowNearField,
            this.cmdShowBeamSpread,
            this.sepRef,
            this.cmdShowElements,
            this.cmdDisplayQualityMap});
            this.displayOptions.Image = ZennoRia.Properties.Resources.DisplaySettings;
            this.displayOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.displayOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.displayOptions.Name = "displayOptions";
            this.displayOptions.ShowButtonAlways = false;
            this.displayOptions.Size = new System.Drawing.Size(29, 22);
            this.toolTips.SetToolTipImage(this.displayOptions, null);
            // 
            // cmdShowNearField
            // 
            this.cmdShowNearField.CheckOnClick = true;
            this.cmdShowNearField.Image = ZennoRia.Properties.Resources.NearField;
            this.cmdShowNearField.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowNearField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowNearField.Name = "cmdShowNearField";
            this.binder.SetProperty(this.cmdShowNearField, "ShowNearField");
            this.cmdShowNearField.Size = new System.Drawing.Size(226, 22);
            this.cmdShowNearField.Text = "Display Nearfield";
            this.toolTips.SetToolTipImage(this.cmdShowNearField, null);
            this.cmdShowNearField.Value = false;
            this.cmdShowNearField.Visible = false;
            // 
            // cmdShowBeamSpread
            // 
            this.cmdShowBeamSpread.CheckOnClick = true;
            this.cmdShowBeamSpread.Image = ZennoRia.Properties.Resources.BeamSpread;
            this.cmdShowBeamSpread.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowBeamSpread.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowBeamSpread.Name = "cmdShowBeamSpread";
            this.binder.SetProperty(this.cmdShowBeamSpread, "ShowBeamSpread");
            this.cmdShowBeamSpread.Size = new System.Drawing.Size(226, 22);
            this.cmdShowBeamSpread.Text = "Display Beamspread";
            this.toolTips.SetToolTipImage(this.cmdShowBeamSpread, null);
            this.cmdShowBeamSpread.Value = false;
            // 
            // sepRef
            // 
            this.sepRef.Name = "sepRef";
            this.sepRef.Size = new System.Drawing.Size(223, 6);
            this.toolTips.SetToolTipImage(this.sepRef, null);
            // 
            // cmdShowElements
            // 
            this.cmdShowElements.CheckOnClick = true;
            this.cmdShowElements.Image = ZennoRia.Properties.Resources.ShowElements;
            this.cmdShowElements.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowElements.Name = "cmdShowElements";
            this.binder.SetProperty(this.cmdShowElements, "ShowElements");
            this.cmdShowElements.Size = new System.Drawing.Size(226, 22);
            this.cmdShowElements.Text = "Display Element Usage";
            this.toolTips.SetToolTipImage(this.cmdShowElements, null);
            this.cmdShowElements.Value = false;
            // 
            // cmdDisplayQualityMap
            // 
            this.cmdDisplayQualityMap.CheckOnClick = true;
            this.cmdDisplayQualityMap.Image = ZennoRia.Properties.Resources.qualitymap16x16;
            this.cmdDisplayQualityMap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDisplayQualityMap.Name = "cmdDisplayQualityMap";
            this.binder.SetProperty(this.cmdDisplayQualityMap, "ShowQualityMap");
            this.cmdDisplayQualityMap.Size = new System.Drawing.Size(226, 22);
            this.cmdDisplayQualityMap.Text = "$2337 Display Quality Map";
            this.cmdDisplayQualityMap.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTips.SetToolTip(this.cmdDisplayQualityMap, resources.GetString("cmdDisplayQualityMap.ToolTip"));
            this.toolTips.SetToolTipImage(this.cmdDisplayQualityMap, null);
            this.cmdDisplayQualityMap.Value = false;
            // 
            // binder
            // 
            this.binder.DiagOptions = SYTAREX.UI.Services.ObjectBinder.DiagOption.None;
            this.binder.BoundPropertyChanged += this.binder_BoundPropertyChanged;
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // panelInfo
            // 
            this.panelInfo.AllowCaptionEdit = false;
            this.panelInfo.Checked = false;
            this.panelInfo.Collapsed = false;
            this.panelInfo.Controls.Add(this.cmdCalculateBitrate);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInfo.ExpandOnCheck = false;
            this.panelInfo.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelInfo.Image = null;
            this.panelInfo.Location = new System.Drawing.Point(0, 720);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Padding = new System.Windows.Forms.Padding(4);
            this.panelInfo.ShowCheckbox = false;
            this.panelInfo.ShowCollapse = true;
            this.panelInfo.ShowToolbar = true;
            this.panelInfo.Size = new System.Drawing.Size(481, 144);
            this.panelInfo.TabIndex = 8;
            this.panelInfo.Text = "Info";
            this.toolTips.SetToolTipImage(this.panelInfo, null);
            this.panelInfo.StateChanged += this.panelInfo_StateChanged;
            // 
            // cmdCalculateBitrate
            // 
            this.cmdCalculateBitrate.Location = new System.Drawing.Point(4, 34);
            this.cmdCalculateBitrate.Name = "cmdCalculateBitrate";
            this.cmdCalculateBitrate.Size = new System.Drawing.Size(473, 23);
            this.cmdCalculateBitrate.TabIndex = 1;
            this.cmdCalculateBitrate.Text = "Calculate estimated bandwidth";
            this.toolTips.SetToolTipImage(this.cmdCalculateBitrate, null);
            this.cmdCalculateBitrate.UseVisualStyleBackColor = true;
            this.cmdCalculateBitrate.Click += new System.EventHandler(this.cmdBandwidth_Click);
            // 
            // DataVisulization
            // 
            this.DataVisulization.Checked = true;
            this.DataVisulization.DataFileName = "Data File Name.ESNDT";
            this.DataVisulization.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DataVisulization.FoldDataSet = true;
            this.DataVisulization.Gain = 0F;
            this.DataVisulization.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DataVisulization.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DataVisulization.IsSimulated = false;
            this.DataVisulization.Name = "DataVisulization";
            this.DataVisulization.ShowButtonAlways = false;
            this.DataVisulization.ShowDataSet = true;
            this.DataVisulization.Size = new System.Drawing.Size(32, 22);
            this.DataVisulization.Text = "toolStripDataVisulization1";
            this.DataVisulization.Threshold = 0F;
            this.toolTips.SetToolTipImage(this.DataVisulization, null);
            // 
            // frmBSFMC2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(481, 814);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.parameterPanel2);
            this.Controls.Add(this.panelSoundPath);
            this.Controls.Add(this.parameterPanel1);
            this.Controls.Add(this.toolbar);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBSFMC2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$2028 Full Matrix Capture Beamset Configuration";
            this.toolTips.SetToolTipImage(this, null);
            this.Activated += new System.EventHandler(this.frmBSFMC2_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBSLinear_FormClosing);
            this.Load += new System.EventHandler(this.frmBSLinear2_Load);
            this.parameterPanel2.ResumeLayout(false);
            this.panelSoundPath.ResumeLayout(false);
            this.columnLayoutPanel1.ResumeLayout(false);
            this.parameterPanel1.ResumeLayout(false);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.panelInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
