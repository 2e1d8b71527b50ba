using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using ZennoRia.Properties;

namespace ZennoRia.PA
{
    public partial class frmBSZonal
    {
        /// <summary>
        /// Builds the zonal beamset editor: the beam list with its toolbar on top, the solver
        /// message under it, then the selected beam's display toolbar, transmit and receive groups,
        /// acquisition settings and element preview. Every handler the form holds is wired to the
        /// control it is named after.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.theHelpProvider = new HelpProvider();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.contextDBDrop = new ContextMenuStrip(this.components);
            this.contextDirection = new ContextMenuStrip(this.components);
            this.bndsrcBeams = new BindingSource(this.components);
            this.SuspendLayout();

            // Beam list
            this.cmdAddBeam = Button("cmdAddBeam", "Add Beam", Resources.tbbBeamAdd, this.cmdAddBeam_Click);
            this.cmdCloneBeam = Button("cmdCloneBeam", "Clone Beam", Resources.tbbBeamClone, this.cmdCloneBeam_Click);
            this.cmdRemoveAll = new ToolStripMenuItem("Remove All Beams", null, this.removeAllToolStripMenuItem_Click) { Name = "cmdRemoveAll" };
            this.cmdRemove = new ToolStripSplitButton("", Resources.tbbBeamDelete) { Name = "cmdRemove", ToolTipText = "Remove Beam" };
            this.cmdRemove.DropDownItems.Add(this.cmdRemoveAll);
            this.cmdRemove.ButtonClick += this.cmdRemove_ButtonClick;
            this.cmdMoveUp = Button("cmdMoveUp", "Move Beam Up", Resources.MoveUp, this.cmdMoveUp_Click);
            this.cmdMoveDown = Button("cmdMoveDown", "Move Beam Down", Resources.MoveDown, this.cmdMoveDown_Click);
            this.cmdSolve = Button("cmdSolve", "Solve All Beams", Resources.tbbBeamSolve, this.cmdSolve_Click);
            this.cmdSolveSingle = Button("cmdSolveSingle", "Solve Selected Beam", Resources.tbbBeamSolveSingle, this.cmdSolveSingle_Click);
            this.cmdBeamSolverOptions = Button("cmdBeamSolverOptions", "Solver Options", Resources.Options, this.cmdBeamSolverOptions_Click);
            this.cmdAutoSolve = new ToolStripButton("Auto", null, this.cmdAutoSolve_Click) { Name = "cmdAutoSolve" };
            this.cmdManual = new ToolStripButton("Manual", null, this.cmdManual_Click) { Name = "cmdManual" };
            this.cmdExportFocalLaws = Button("cmdExportFocalLaws", "$2158 Export Focal Laws", Resources.SaveFocalLaw, this.toolStripButton1_Click);
            this.toolStripSeparator1 = new ToolStripLabel(" ") { Name = "toolStripSeparator1" };
            this.toolStripSeparator2 = new ToolStripSeparator() { Name = "toolStripSeparator2" };
            this.toolStripSeparator3 = new ToolStripSeparator() { Name = "toolStripSeparator3" };
            this.toolStripLabel3 = new ToolStripLabel("Solve:") { Name = "toolStripLabel3" };
            this.toolStripLabel4 = new ToolStripLabel(" ") { Name = "toolStripLabel4" };
            this.beamsToolStrip = new SYTAREX.UI.Plastic.PlasticToolStrip() { Name = "beamsToolStrip", GripStyle = ToolStripGripStyle.Hidden };
            this.beamsToolStrip.Items.AddRange(new ToolStripItem[] {
                this.cmdAddBeam, this.cmdCloneBeam, this.cmdRemove, this.toolStripSeparator1, this.cmdMoveUp, this.cmdMoveDown,
                this.toolStripSeparator2, this.toolStripLabel3, this.cmdAutoSolve, this.cmdManual, this.cmdSolve, this.cmdSolveSingle,
                this.cmdBeamSolverOptions, this.toolStripSeparator3, this.toolStripLabel4, this.cmdExportFocalLaws });

            this.labelDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn() { Name = "labelDataGridViewTextBoxColumn", DataPropertyName = "Label", HeaderText = "Label" };
            this.clmZoneName = new DataGridViewComboBoxColumn() { Name = "clmZoneName", DataPropertyName = "ZoneName", HeaderText = "Zone", FlatStyle = FlatStyle.Flat };
            this.startElementLabelDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn() { Name = "startElementLabelDataGridViewTextBoxColumn", DataPropertyName = "StartElementLabel", HeaderText = "Start", ReadOnly = true };
            this.ApertureElementsLabel = new DataGridViewTextBoxColumn() { Name = "ApertureElementsLabel", DataPropertyName = "ApertureElementsLabel", HeaderText = "Elements", ReadOnly = true };
            this.inspectionAngleLabelDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn() { Name = "inspectionAngleLabelDataGridViewTextBoxColumn", DataPropertyName = "TxInspectionAngle", HeaderText = "Inspection Angle" };
            this.inspectionAngleLabelDataGridViewTextBoxColumn.DefaultCellStyle.Format = "0.00";
            this.refractedAngleLabelDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn() { Name = "refractedAngleLabelDataGridViewTextBoxColumn", DataPropertyName = "RefractedAngleLabel", HeaderText = "Refracted Angle", ReadOnly = true };
            this.catchLabelDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn() { Name = "catchLabelDataGridViewCheckBoxColumn", DataPropertyName = "CatchLabel", HeaderText = "Pitch-Catch", ReadOnly = true };
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();

            this.dgvBeams = new SYTAREX.UI.DataGridView.DataGridViewDoubleBuffered()
            {
                Name = "dgvBeams",
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                MultiSelect = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White,
            };
            this.dgvBeams.Columns.AddRange(new DataGridViewColumn[] {
                this.labelDataGridViewTextBoxColumn, this.clmZoneName, this.startElementLabelDataGridViewTextBoxColumn,
                this.ApertureElementsLabel, this.inspectionAngleLabelDataGridViewTextBoxColumn,
                this.refractedAngleLabelDataGridViewTextBoxColumn, this.catchLabelDataGridViewCheckBoxColumn });
            this.dgvBeams.SelectionChanged += this.dgvBeams_SelectionChanged;
            this.dgvBeams.CellClick += this.dgvBeams_CellClick;
            this.dgvBeams.CellValueChanged += this.dgvBeams_CellValueChanged;
            this.dgvBeams.CellFormatting += this.dgvBeams_CellFormatting;
            this.dgvBeams.DataError += this.dgvBeams_DataError;

            this.pnlList = new Panel() { Name = "pnlList", Dock = DockStyle.Top, Height = 190 };
            this.pnlList.Controls.Add(this.dgvBeams);
            this.pnlList.Controls.Add(this.beamsToolStrip);

            // Why the solver may not run
            this.label1 = new Label() { Name = "label1", Dock = DockStyle.Fill, ForeColor = Color.DarkRed, TextAlign = ContentAlignment.MiddleLeft };
            this.panel1 = new Panel() { Name = "panel1", Dock = DockStyle.Top, Height = 20, Visible = false };
            this.panel1.Controls.Add(this.label1);

            // Display toolbar of the selected beam
            this.cmdBeamsetVisible = Toggle("cmdBeamsetVisible", "$1021 Toggle beamset visibility", Resources.BeamsetVisible);
            this.sep4 = new ToolStripSeparator() { Name = "sep4" };
            this.cmdShowNearField = Toggle("cmdShowNearField", "$1232 Display beam nearfield", Resources.NearField);
            this.cmdShowBeamSpread = Toggle("cmdShowBeamSpread", "$1233 Display beam spread", Resources.BeamSpread);
            this.sepSpread = new ToolStripSeparator() { Name = "sepSpread" };
            this.cmdShowElements = Toggle("cmdShowElements", "$1662 Show Elements", Resources.ShowElements);
            this.toolStripSeparator11 = new ToolStripSeparator() { Name = "toolStripSeparator11" };
            this.cmdRecieveMode = new ToolStripDropDownButton(PAReceiveModes.PulseEcho.ToString()) { Name = "cmdRecieveMode", ToolTipText = "Receive Mode" };
            this.beamToolbar = new SYTAREX.UI.Plastic.PlasticToolStrip() { Name = "beamToolbar", GripStyle = ToolStripGripStyle.Hidden };
            this.beamToolbar.Items.AddRange(new ToolStripItem[] {
                this.cmdBeamsetVisible, this.sep4, this.cmdShowNearField, this.cmdShowBeamSpread, this.sepSpread,
                this.cmdShowElements, this.toolStripSeparator11, this.cmdRecieveMode });

            // Transmit
            this.toolStripLabel1 = new ToolStripLabel("Transmit") { Name = "toolStripLabel1" };
            this.txVelocityShear = Button("txVelocityShear", "Shear", Resources.VelocityShear, this.txVelocityShear_Click);
            this.txVelocityCompression = Button("txVelocityCompression", "Compression", Resources.VelocityCompression, this.txVelocityCompression_Click);
            this.txSkipped = Button("txSkipped", "Skipped", Resources.HalfSkip, this.txSkipped_Click);
            this.txToolbar = new SYTAREX.UI.Plastic.PlasticToolStrip() { Name = "txToolbar", GripStyle = ToolStripGripStyle.Hidden };
            this.txToolbar.Items.AddRange(new ToolStripItem[] { this.toolStripLabel1, this.txVelocityShear, this.txVelocityCompression, this.txSkipped });
            this.valTxTransducerStartElement = Slider("valTxTransducerStartElement", "$1076 Start Element", "0", UnitModes.None, false);
            this.valTxApertureElements = Slider("valTxApertureElements", "$1077 Aperture Elements", "0", UnitModes.None, true);
            this.valTxApertureElements.Min = 1;
            this.valTxInspectionAngle = Slider("valTxInspectionAngle", "Inspection Angle", "0.00", UnitModes.Angle, true);
            this.valTxInspectionAngle.Min = -90;
            this.valTxInspectionAngle.Max = 90;
            this.valTxRefractedAngle = Slider("valTxRefractedAngle", "$1079 Refracted Angle", "0.00", UnitModes.Angle, false);
            this.valTxFocusLength = Slider("valTxFocusLength", "$1588 Focus Length", "0.00", UnitModes.Length, false);
            this.valTxAlphaAngle = Slider("valTxAlphaAngle", "$1081 Alpha Angle", "0.00", UnitModes.Angle, false);
            this.valTxUsedAperture = Slider("valTxUsedAperture", "$1080 Used Aperture", "0.00", UnitModes.Length, false);
            this.valTxNearField = Slider("valTxNearField", "Near Field", "0.00", UnitModes.Length, false);
            this.valTxBeamSweep = Slider("valTxBeamSweep", "$1082 Beam Sweep", "0.00", UnitModes.Angle, false);
            this.valTxBeamSpread = Slider("valTxBeamSpread", "$1212 Beam Spread", "0.00", UnitModes.Angle, false);
            this.valTxDBDrop = new SpinCombo() { Name = "valTxDBDrop", Text = "$1264 DBDrop" };
            this.txGroup = Group("txGroup", "Transmit", this.txToolbar, this.valTxTransducerStartElement, this.valTxApertureElements,
                this.valTxInspectionAngle, this.valTxRefractedAngle, this.valTxFocusLength, this.valTxAlphaAngle, this.valTxUsedAperture,
                this.valTxNearField, this.valTxBeamSweep, this.valTxBeamSpread, this.valTxDBDrop);

            // Receive
            this.toolStripLabel2 = new ToolStripLabel("Receive") { Name = "toolStripLabel2" };
            this.rxVelocityShear = Button("rxVelocityShear", "Shear", Resources.VelocityShear, this.rxVelocityShear_Click);
            this.rxVelocityCompression = Button("rxVelocityCompression", "Compression", Resources.VelocityCompression, this.rxVelocityCompression_Click);
            this.rxSkipped = Button("rxSkipped", "Skipped", Resources.HalfSkip, this.rxSkipped_Click);
            this.rxToolbar = new SYTAREX.UI.Plastic.PlasticToolStrip() { Name = "rxToolbar", GripStyle = ToolStripGripStyle.Hidden };
            this.rxToolbar.Items.AddRange(new ToolStripItem[] { this.toolStripLabel2, this.rxVelocityShear, this.rxVelocityCompression, this.rxSkipped });
            this.valRxTransducerStartElement = Slider("valRxTransducerStartElement", "$1076 Start Element", "0", UnitModes.None, false);
            this.valRxApertureElements = Slider("valRxApertureElements", "$1077 Aperture Elements", "0", UnitModes.None, true);
            this.valRxApertureElements.Min = 1;
            this.valRxInspectionAngle = Slider("valRxInspectionAngle", "Inspection Angle", "0.00", UnitModes.Angle, true);
            this.valRxInspectionAngle.Min = -90;
            this.valRxInspectionAngle.Max = 90;
            this.valRxRefractedAngle = Slider("valRxRefractedAngle", "$1079 Refracted Angle", "0.00", UnitModes.Angle, false);
            this.valRxFocusLength = Slider("valRxFocusLength", "$1588 Focus Length", "0.00", UnitModes.Length, false);
            this.valRxAlphaAngle = Slider("valRxAlphaAngle", "$1081 Alpha Angle", "0.00", UnitModes.Angle, false);
            this.valRxUsedAperture = Slider("valRxUsedAperture", "$1080 Used Aperture", "0.00", UnitModes.Length, false);
            this.rxGroup = Group("rxGroup", "Receive", this.rxToolbar, this.valRxTransducerStartElement, this.valRxApertureElements,
                this.valRxInspectionAngle, this.valRxRefractedAngle, this.valRxFocusLength, this.valRxAlphaAngle, this.valRxUsedAperture);

            // Acquisition
            this.toolStripLabel5 = new ToolStripLabel("Acquisition") { Name = "toolStripLabel5" };
            this.plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip() { Name = "plasticToolStrip1", GripStyle = ToolStripGripStyle.Hidden };
            this.plasticToolStrip1.Items.Add(this.toolStripLabel5);
            this.valGateStart = Slider("valGateStart", "$1589 Gate Start", "0.00", UnitModes.Length, false);
            this.valGateOffset = Slider("valGateOffset", "Gate Offset", "0.00", UnitModes.Length, true);
            this.valGateOffset.Min = -100;
            this.valGateLength = Slider("valGateLength", "$1590 Gate Length", "0.00", UnitModes.Length, true);
            this.valGateThreshold = Slider("valGateThreshold", "Gate Threshold", "0.0", UnitModes.None, true);
            this.valGain = Slider("valGain", "Gain", "0.0", UnitModes.None, true);
            this.valGlobalGain = Slider("valGlobalGain", "Global Gain", "0.0", UnitModes.None, true);
            this.valReflectorSize = Slider("valReflectorSize", "Reflector Size", "0.00", UnitModes.Length, true);
            this.valSizingCorrectionFactor = Slider("valSizingCorrectionFactor", "Sizing Correction Factor", "0.00", UnitModes.None, true);
            this.valRotaryPosition = Slider("valRotaryPosition", "Rotary Position", "0.00", UnitModes.None, true);
            this.valRotaryPosition.Max = 360;
            this.valUsage = new SpinCombo() { Name = "valUsage", Text = "Usage" };
            this.valUsage.Changed += this.UpdateDrawing;
            this.valPresentations = new SpinMultiCombo() { Name = "valPresentations", Text = "$2025 Presentations" };
            this.valPresentations.Changed += this.UpdateDrawing;
            this.valCategory = new SpinCombo() { Name = "valCategory", Text = "Category" };
            this.valCategory.Changed += this.UpdateDrawing;
            this.valFilterType = new SpinCombo() { Name = "valFilterType", Text = "Filter" };
            this.valFilterType.Changed += this.valFilterType_Changed;
            this.valFilter1 = Slider("valFilter1", "Filter 1", "0.00", UnitModes.Frequency, true);
            this.valFilter2 = Slider("valFilter2", "Filter 2", "0.00", UnitModes.Frequency, true);
            this.pnlAcquisition = new Panel() { Name = "pnlAcquisition", Dock = DockStyle.Top };
            Stack(this.pnlAcquisition, this.plasticToolStrip1, this.valGateStart, this.valGateOffset, this.valGateLength,
                this.valGateThreshold, this.valGain, this.valGlobalGain, this.valReflectorSize, this.valSizingCorrectionFactor,
                this.valRotaryPosition, this.valUsage, this.valPresentations, this.valCategory, this.valFilterType, this.valFilter1,
                this.valFilter2);

            this.Preview = new ZennoRia.Controls.ElementUsageRenderer() { Name = "Preview", Dock = DockStyle.Top, Height = 70 };

            this.pnlBeamset = new Panel() { Name = "pnlBeamset", Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.FromArgb(239, 239, 239) };
            Stack(this.pnlBeamset, this.beamToolbar, this.txGroup, this.rxGroup, this.pnlAcquisition, this.Preview);

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(239, 239, 239);
            this.ClientSize = new Size(500, 820);
            this.Controls.Add(this.pnlBeamset);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlList);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.theHelpProvider.SetHelpKeyword(this, "Probe.htm");
            this.theHelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            this.theHelpProvider.SetShowHelp(this, true);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBSZonal";
            this.Text = "Zonal Beamset Configuration";
            this.Load += this.frmBSZonal_Load;
            this.VisibleChanged += this.frmBSZonal_VisibleChanged;
            this.FormClosing += this.frmBSZonal_FormClosing;
            this.ResumeLayout(false);
        }

        private ToolStripButton Button(string name, string tip, Image image, System.EventHandler click)
        {
            var button = new ToolStripButton("", image, click) { Name = name, DisplayStyle = ToolStripItemDisplayStyle.Image, ImageTransparentColor = Color.Magenta };
            this.toolTips.SetToolTip(button, tip);
            return button;
        }

        private ToolStripButton Toggle(string name, string tip, Image image)
        {
            var button = Button(name, tip, image, this.UpdateDrawing);
            button.CheckOnClick = true;
            return button;
        }

        /// <summary>
        /// Editable sliders redraw on change and refuse values that leave the beam invalid;
        /// readouts take any value.
        /// </summary>
        private SpinSlider Slider(string name, string caption, string format, UnitModes unitMode, bool editable)
        {
            var slider = new SpinSlider()
            {
                Name = name,
                Text = caption,
                Format = format,
                UnitMode = unitMode,
                CaptionWidth = 140,
                Height = 17,
                OverrideMax = !editable,
                DisplayMode = editable ? SpinSlider.SpinSliderDisplayModes.Standard : SpinSlider.SpinSliderDisplayModes.ReadOnly,
            };
            if (editable)
            {
                slider.Changed += this.UpdateDrawing;
                slider.Validate += this.ValidateParameters;
            }
            return slider;
        }

        private SYTAREX.UI.Graphite.GroupBox Group(string name, string caption, params Control[] controls)
        {
            var group = new SYTAREX.UI.Graphite.GroupBox()
            {
                Name = name,
                Caption = caption,
                BarHeight = 20,
                Padding = new Padding(2, 20, 2, 2),
                Dock = DockStyle.Top,
                Style = GroupBoxStyles.Flat,
                DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Bar | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Client,
            };
            Stack(group, controls);
            return group;
        }

        /// <summary>
        /// Docks the controls top-down in the given order and sizes the container to hold them.
        /// </summary>
        private static void Stack(Control container, params Control[] controls)
        {
            int height = container.Padding.Vertical;
            for (int i = controls.Length - 1; i >= 0; i--)
            {
                controls[i].Dock = DockStyle.Top;
                container.Controls.Add(controls[i]);
                height += controls[i].Height;
            }
            if (container.Dock == DockStyle.Top)
                container.Height = height;
        }
    }
}
