/*
 * Builds the A-Scan window: a split view with display and simulation settings on the left and the
 * chart on the right, with control events wired to the form's handlers.
 */
namespace ZennoRia.AScan
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ZennoRia;
    using ZennoRia.AScan;
    using ZennoRia.Properties;
    using SYTAREX;
    using SYTAREX.Services;
    using SYTAREX.UI;
    using SYTAREX.UI.Graphite;
    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Popups;

    public partial class frmAScan : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated components.
        /// <summary>
        /// Layout stays suspended while properties are set, so docking is computed once at the end;
        /// the left panel is fixed, so it keeps its 289-pixel width when the window resizes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAScan));
            split = new System.Windows.Forms.SplitContainer();
            panel2 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            cmdMoreInfo = new SYTAREX.UI.Plastic.ToolButton();
            panel1 = new System.Windows.Forms.Panel();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            lblIndependentDescription = new System.Windows.Forms.Label();
            groupBoxSimulation = new SYTAREX.UI.Graphite.GroupBox();
            plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            cmdSimulationParameters = new System.Windows.Forms.ToolStripButton();
            toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            parallelBeamToolStrip = new SYTAREX.UI.Plastic.PlasticToolStrip();
            chkApplyTRCoefficients = new SYTAREX.UI.Graphite.SpinCheckbox();
            chkApplyDirectivity = new SYTAREX.UI.Graphite.SpinCheckbox();
            valAttenuation = new SYTAREX.UI.Graphite.SpinSlider();
            chkAutoRegenerate = new SYTAREX.UI.Graphite.SpinCheckbox();
            cmdRegenerate = new SYTAREX.UI.Plastic.ToolButton();
            spinSpreadDensity = new SYTAREX.UI.Graphite.SpinSlider();
            spinPulseWidth = new SYTAREX.UI.Graphite.SpinSlider();
            chkMaterialAttenuation = new SYTAREX.UI.Graphite.SpinCheckbox();
            groupDisplay = new SYTAREX.UI.Graphite.GroupBox();
            spinRangeInches = new SYTAREX.UI.Graphite.SpinSlider();
            button1 = new System.Windows.Forms.Button();
            chkApplyGate = new SYTAREX.UI.Graphite.SpinCheckbox();
            cmdSScan = new SYTAREX.UI.Plastic.ToolButton();
            valGrass = new SYTAREX.UI.Graphite.SpinSlider();
            valBeamNumber = new SYTAREX.UI.Graphite.SpinSlider();
            spinGain = new SYTAREX.UI.Graphite.SpinSlider();
            chkLockZeroOffset = new SYTAREX.UI.Graphite.SpinCheckbox();
            cmdTimeAxis = new SYTAREX.UI.Plastic.ToolButton();
            mnuTimeAxis = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(components);
            mnuTimeAxisTime = new System.Windows.Forms.ToolStripMenuItem();
            mnuTimeAxisDistance = new System.Windows.Forms.ToolStripMenuItem();
            cmdCompressionVelocity = new SYTAREX.UI.Plastic.ToolButton();
            cmdShearVelocity = new SYTAREX.UI.Plastic.ToolButton();
            lblXAxis = new System.Windows.Forms.Label();
            spinTimeBase = new SYTAREX.UI.Graphite.SpinSlider();
            plasticToolStrip3 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            cmdDisplay = new System.Windows.Forms.ToolStripButton();
            lblDisplay = new System.Windows.Forms.ToolStripLabel();
            spinZeroOffset = new SYTAREX.UI.Graphite.SpinSlider();
            cmdShowGrid = new SYTAREX.UI.Plastic.ToolButton();
            mnuShowGrid = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(components);
            mnuShowGridX = new System.Windows.Forms.ToolStripMenuItem();
            mnuShowGridY = new System.Windows.Forms.ToolStripMenuItem();
            mnuShowGridBoth = new System.Windows.Forms.ToolStripMenuItem();
            lblShowGrid = new System.Windows.Forms.Label();
            cmdDisplayMode = new SYTAREX.UI.Plastic.ToolButton();
            mnuDisplayMode = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(components);
            mnuDisplayModeShear = new System.Windows.Forms.ToolStripMenuItem();
            mnuDisplayModeCompession = new System.Windows.Forms.ToolStripMenuItem();
            mnuDisplayModeCombined = new System.Windows.Forms.ToolStripMenuItem();
            mnuDisplayModeInitialPulse = new System.Windows.Forms.ToolStripMenuItem();
            mnuDisplayModeAttenuationCurve = new System.Windows.Forms.ToolStripMenuItem();
            mnuDisplayModeIndependent = new System.Windows.Forms.ToolStripMenuItem();
            label3 = new System.Windows.Forms.Label();
            spinRange = new SYTAREX.UI.Graphite.SpinSlider();
            chart = new AScanChart();
            menuChart = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(components);
            mnuChartFitSignal = new System.Windows.Forms.ToolStripMenuItem();
            helpProvider = new System.Windows.Forms.HelpProvider();
            mnuWaveType = new SYTAREX.UI.Plastic.PlasticContextMenuStrip(components);
            mnuWaveTypeSine = new System.Windows.Forms.ToolStripMenuItem();
            mnuWaveTypeSquare = new System.Windows.Forms.ToolStripMenuItem();
            tooltipProvider = new SYTAREX.UI.Popups.SuperTooltip(components);
            ((System.ComponentModel.ISupportInitialize)(split)).BeginInit();
            split.Panel1.SuspendLayout();
            split.Panel2.SuspendLayout();
            split.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            groupBoxSimulation.SuspendLayout();
            plasticToolStrip1.SuspendLayout();
            groupDisplay.SuspendLayout();
            mnuTimeAxis.SuspendLayout();
            plasticToolStrip3.SuspendLayout();
            mnuShowGrid.SuspendLayout();
            mnuDisplayMode.SuspendLayout();
            menuChart.SuspendLayout();
            mnuWaveType.SuspendLayout();
            SuspendLayout();
            // 
            // split
            // 
            split.BackColor = System.Drawing.Color.Silver;
            split.Dock = System.Windows.Forms.DockStyle.Fill;
            split.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            split.Location = new System.Drawing.Point(0, 0);
            split.Name = "split";
            split.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            split.Panel1.Controls.Add(panel2);
            split.Panel1.Controls.Add(panel1);
            split.Panel1.Controls.Add(groupBoxSimulation);
            split.Panel1.Controls.Add(groupDisplay);
            tooltipProvider.SetToolTipImage(split.Panel1, null);
            split.Panel2.Controls.Add(chart);
            tooltipProvider.SetToolTipImage(split.Panel2, null);
            split.Size = new System.Drawing.Size(773, 900);
            split.SplitterDistance = 289;
            split.TabIndex = 3;
            tooltipProvider.SetToolTipImage(split, null);
            split.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(split_SplitterMoved);
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Info;
            panel2.Controls.Add(label1);
            panel2.Controls.Add(cmdMoreInfo);
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 848);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(289, 52);
            panel2.TabIndex = 5;
            tooltipProvider.SetToolTipImage(panel2, null);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 6);
            label1.MaximumSize = new System.Drawing.Size(200, 50);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(199, 39);
            label1.TabIndex = 1;
            label1.Text = "BeamTool ascan simulation is an approximation to be used for instructional purposes.";
            tooltipProvider.SetToolTipImage(label1, null);
            // 
            // cmdMoreInfo
            // 
            cmdMoreInfo.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdMoreInfo.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            cmdMoreInfo.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdMoreInfo.Checked = false;
            cmdMoreInfo.CustomDraw = null;
            cmdMoreInfo.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdMoreInfo.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdMoreInfo.DropDownControl = null;
            cmdMoreInfo.DropDownMenu = null;
            cmdMoreInfo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdMoreInfo.Image = null;
            cmdMoreInfo.Location = new System.Drawing.Point(225, 25);
            cmdMoreInfo.Margin = new System.Windows.Forms.Padding(2);
            cmdMoreInfo.MaximumSize = new System.Drawing.Size(200, 22);
            cmdMoreInfo.MinimumSize = new System.Drawing.Size(24, 20);
            cmdMoreInfo.Name = "cmdMoreInfo";
            cmdMoreInfo.ShowArrow = false;
            cmdMoreInfo.ShowDisabledBackground = true;
            cmdMoreInfo.Size = new System.Drawing.Size(59, 20);
            cmdMoreInfo.TabIndex = 0;
            cmdMoreInfo.Text = "More Info";
            cmdMoreInfo.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTipImage(cmdMoreInfo, null);
            cmdMoreInfo.Click += new System.EventHandler(cmdMoreInfo_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(progressBar1);
            panel1.Controls.Add(lblIndependentDescription);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 541);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(289, 79);
            panel1.TabIndex = 1;
            tooltipProvider.SetToolTipImage(panel1, null);
            // 
            // progressBar1
            // 
            progressBar1.Location = new System.Drawing.Point(0, 0);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(289, 23);
            progressBar1.TabIndex = 5;
            tooltipProvider.SetToolTipImage(progressBar1, null);
            // 
            // lblIndependentDescription
            // 
            lblIndependentDescription.AutoSize = true;
            lblIndependentDescription.Location = new System.Drawing.Point(2, 25);
            lblIndependentDescription.Name = "lblIndependentDescription";
            lblIndependentDescription.Size = new System.Drawing.Size(852, 13);
            lblIndependentDescription.TabIndex = 0;
            lblIndependentDescription.Text = "$2291 When using the independent display mode, the shear (red) mode displayed in the ascan is the shear component created from the beam transmitted at the compression angle.";
            tooltipProvider.SetToolTipImage(lblIndependentDescription, null);
            // 
            // groupBoxSimulation
            // 
            groupBoxSimulation.BackColor = System.Drawing.Color.Transparent;
            groupBoxSimulation.BarHeight = 29;
            groupBoxSimulation.Caption = "";
            groupBoxSimulation.ClientColor = System.Drawing.SystemColors.Control;
            groupBoxSimulation.Collapsed = false;
            groupBoxSimulation.Controls.Add(plasticToolStrip1);
            groupBoxSimulation.Controls.Add(parallelBeamToolStrip);
            groupBoxSimulation.Controls.Add(chkApplyTRCoefficients);
            groupBoxSimulation.Controls.Add(chkApplyDirectivity);
            groupBoxSimulation.Controls.Add(valAttenuation);
            groupBoxSimulation.Controls.Add(chkAutoRegenerate);
            groupBoxSimulation.Controls.Add(cmdRegenerate);
            groupBoxSimulation.Controls.Add(spinSpreadDensity);
            groupBoxSimulation.Controls.Add(spinPulseWidth);
            groupBoxSimulation.Controls.Add(chkMaterialAttenuation);
            groupBoxSimulation.Dock = System.Windows.Forms.DockStyle.Top;
            groupBoxSimulation.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.GradientClient | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder | SYTAREX.UI.Graphite.GroupBox.DrawFlags.ShowMouseDown;
            groupBoxSimulation.Glyph = null;
            groupBoxSimulation.Location = new System.Drawing.Point(0, 274);
            groupBoxSimulation.Name = "groupBoxSimulation";
            groupBoxSimulation.Size = new System.Drawing.Size(289, 267);
            groupBoxSimulation.Style = SYTAREX.UI.Graphite.GroupBoxStyles.PlasticGreen;
            groupBoxSimulation.TabIndex = 4;
            tooltipProvider.SetToolTipImage(groupBoxSimulation, null);
            // 
            // plasticToolStrip1
            // 
            plasticToolStrip1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            plasticToolStrip1.AutoSize = false;
            plasticToolStrip1.ClickThrough = true;
            plasticToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            plasticToolStrip1.Font = new System.Drawing.Font("Calibri", 10F);
            plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            cmdSimulationParameters,
            toolStripLabel1});
            plasticToolStrip1.Location = new System.Drawing.Point(0, 0);
            plasticToolStrip1.Name = "plasticToolStrip1";
            plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            plasticToolStrip1.OverrideBackground = false;
            plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            plasticToolStrip1.ShowButtonAlways = false;
            plasticToolStrip1.ShowDropButtonAlways = false;
            plasticToolStrip1.Size = new System.Drawing.Size(290, 30);
            plasticToolStrip1.SuppressHighlighting = false;
            plasticToolStrip1.TabIndex = 11;
            plasticToolStrip1.Text = "plasticToolStrip1";
            tooltipProvider.SetToolTipImage(plasticToolStrip1, null);
            // 
            // cmdSimulationParameters
            // 
            cmdSimulationParameters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            cmdSimulationParameters.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            cmdSimulationParameters.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            cmdSimulationParameters.ImageTransparentColor = System.Drawing.Color.Magenta;
            cmdSimulationParameters.Name = "cmdSimulationParameters";
            cmdSimulationParameters.Size = new System.Drawing.Size(23, 22);
            tooltipProvider.SetToolTipImage(cmdSimulationParameters, null);
            cmdSimulationParameters.Click += new System.EventHandler(cmdSimulationParameters_Click);
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new System.Drawing.Size(174, 22);
            toolStripLabel1.Text = "$1808 Simulation Parameters";
            tooltipProvider.SetToolTipImage(toolStripLabel1, null);
            // 
            // parallelBeamToolStrip
            // 
            parallelBeamToolStrip.AutoSize = false;
            parallelBeamToolStrip.ClickThrough = true;
            parallelBeamToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            parallelBeamToolStrip.Font = new System.Drawing.Font("Calibri", 10F);
            parallelBeamToolStrip.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            parallelBeamToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            parallelBeamToolStrip.Location = new System.Drawing.Point(0, 30);
            parallelBeamToolStrip.Name = "parallelBeamToolStrip";
            parallelBeamToolStrip.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            parallelBeamToolStrip.OverrideBackground = false;
            parallelBeamToolStrip.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            parallelBeamToolStrip.ShowButtonAlways = false;
            parallelBeamToolStrip.ShowDropButtonAlways = false;
            parallelBeamToolStrip.Size = new System.Drawing.Size(289, 78);
            parallelBeamToolStrip.SuppressHighlighting = false;
            parallelBeamToolStrip.TabIndex = 19;
            parallelBeamToolStrip.Text = "plasticToolStrip4";
            tooltipProvider.SetToolTipImage(parallelBeamToolStrip, null);
            // 
            // chkApplyTRCoefficients
            // 
            chkApplyTRCoefficients.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            chkApplyTRCoefficients.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            chkApplyTRCoefficients.CaptionWidth = 90;
            chkApplyTRCoefficients.Checked = true;
            chkApplyTRCoefficients.FillVisible = true;
            chkApplyTRCoefficients.Image = null;
            chkApplyTRCoefficients.Location = new System.Drawing.Point(8, 200);
            chkApplyTRCoefficients.MaximumSize = new System.Drawing.Size(99100, 15);
            chkApplyTRCoefficients.MinimumSize = new System.Drawing.Size(80, 15);
            chkApplyTRCoefficients.Name = "chkApplyTRCoefficients";
            chkApplyTRCoefficients.Size = new System.Drawing.Size(182, 15);
            chkApplyTRCoefficients.TabIndex = 16;
            chkApplyTRCoefficients.Text = "$$$$ Refraction loss";
            tooltipProvider.SetToolTipImage(chkApplyTRCoefficients, null);
            chkApplyTRCoefficients.Changed += new System.EventHandler(chkApplyTRCoefficients_Changed);
            // 
            // chkApplyDirectivity
            // 
            chkApplyDirectivity.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            chkApplyDirectivity.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            chkApplyDirectivity.CaptionWidth = 90;
            chkApplyDirectivity.Checked = true;
            chkApplyDirectivity.FillVisible = true;
            chkApplyDirectivity.Image = null;
            chkApplyDirectivity.Location = new System.Drawing.Point(8, 181);
            chkApplyDirectivity.MaximumSize = new System.Drawing.Size(99100, 15);
            chkApplyDirectivity.MinimumSize = new System.Drawing.Size(80, 15);
            chkApplyDirectivity.Name = "chkApplyDirectivity";
            chkApplyDirectivity.Size = new System.Drawing.Size(182, 15);
            chkApplyDirectivity.TabIndex = 15;
            chkApplyDirectivity.Text = "$$$$ Directivity";
            tooltipProvider.SetToolTipImage(chkApplyDirectivity, null);
            chkApplyDirectivity.Changed += new System.EventHandler(chkApplyDirectivity_Changed);
            // 
            // valAttenuation
            // 
            valAttenuation.AllowMouseScrollWheel = true;
            valAttenuation.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            valAttenuation.BackColor = System.Drawing.Color.Transparent;
            valAttenuation.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valAttenuation.CaptionWidth = 90;
            valAttenuation.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            valAttenuation.FillVisible = true;
            valAttenuation.Format = "0";
            valAttenuation.HardMax = 1E+07F;
            valAttenuation.HardMin = 0F;
            valAttenuation.HideDisabledText = false;
            valAttenuation.Image = null;
            valAttenuation.Increment = 1F;
            valAttenuation.Key = null;
            valAttenuation.Location = new System.Drawing.Point(9, 240);
            valAttenuation.Max = 200F;
            valAttenuation.MaximumSize = new System.Drawing.Size(99100, 15);
            valAttenuation.Min = 0F;
            valAttenuation.MinimumSize = new System.Drawing.Size(100, 15);
            valAttenuation.Name = "valAttenuation";
            valAttenuation.OverrideMax = true;
            valAttenuation.ScaleValue = 200F;
            valAttenuation.ShowDisabledValue = true;
            valAttenuation.Size = new System.Drawing.Size(280, 15);
            valAttenuation.TabIndex = 14;
            valAttenuation.Text = "$$$$ Attenuation (dB)";
            valAttenuation.TicSpace = 0F;
            tooltipProvider.SetToolTipImage(valAttenuation, null);
            valAttenuation.UnitLabel = "/m";
            valAttenuation.UnitMode = SYTAREX.UI.UnitModes.MmC;
            valAttenuation.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            valAttenuation.UnitWidth = 20;
            valAttenuation.Value = 200F;
            valAttenuation.ValueCM = 20F;
            valAttenuation.ValueDM = 2F;
            valAttenuation.ValueFT = 0.656168F;
            valAttenuation.ValueIN = 7.87402F;
            valAttenuation.ValueM = 0.2F;
            valAttenuation.ValueMM = 200F;
            valAttenuation.Changed += new System.EventHandler(valAttenuation_Changed);
            // 
            // chkAutoRegenerate
            // 
            chkAutoRegenerate.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            chkAutoRegenerate.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            chkAutoRegenerate.CaptionWidth = 90;
            chkAutoRegenerate.Checked = true;
            chkAutoRegenerate.FillVisible = true;
            chkAutoRegenerate.Image = null;
            chkAutoRegenerate.Location = new System.Drawing.Point(9, 122);
            chkAutoRegenerate.MaximumSize = new System.Drawing.Size(99100, 15);
            chkAutoRegenerate.MinimumSize = new System.Drawing.Size(80, 15);
            chkAutoRegenerate.Name = "chkAutoRegenerate";
            chkAutoRegenerate.Size = new System.Drawing.Size(182, 15);
            chkAutoRegenerate.TabIndex = 13;
            chkAutoRegenerate.Text = "$$$$ Auto-Regenerate";
            tooltipProvider.SetToolTipImage(chkAutoRegenerate, null);
            chkAutoRegenerate.Changed += new System.EventHandler(chkAutoRegenerate_Changed);
            // 
            // cmdRegenerate
            // 
            cmdRegenerate.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdRegenerate.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            cmdRegenerate.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdRegenerate.Checked = false;
            cmdRegenerate.CustomDraw = null;
            cmdRegenerate.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdRegenerate.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdRegenerate.DropDownControl = null;
            cmdRegenerate.DropDownMenu = null;
            cmdRegenerate.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdRegenerate.Image = null;
            cmdRegenerate.Location = new System.Drawing.Point(202, 115);
            cmdRegenerate.Margin = new System.Windows.Forms.Padding(2);
            cmdRegenerate.MaximumSize = new System.Drawing.Size(200, 22);
            cmdRegenerate.MinimumSize = new System.Drawing.Size(24, 22);
            cmdRegenerate.Name = "cmdRegenerate";
            cmdRegenerate.ShowArrow = false;
            cmdRegenerate.ShowDisabledBackground = true;
            cmdRegenerate.Size = new System.Drawing.Size(68, 22);
            cmdRegenerate.TabIndex = 12;
            cmdRegenerate.Text = "Regenerate";
            cmdRegenerate.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTipImage(cmdRegenerate, null);
            cmdRegenerate.Click += new System.EventHandler(cmdRegenerate_Click);
            // 
            // spinSpreadDensity
            // 
            spinSpreadDensity.AllowMouseScrollWheel = true;
            spinSpreadDensity.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            spinSpreadDensity.BackColor = System.Drawing.Color.Transparent;
            spinSpreadDensity.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinSpreadDensity.CaptionWidth = 90;
            spinSpreadDensity.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinSpreadDensity.FillVisible = true;
            spinSpreadDensity.Format = "0";
            spinSpreadDensity.HardMax = 1E+07F;
            spinSpreadDensity.HardMin = -1E+07F;
            spinSpreadDensity.HideDisabledText = false;
            spinSpreadDensity.Image = null;
            spinSpreadDensity.Increment = 1F;
            spinSpreadDensity.Key = null;
            spinSpreadDensity.Location = new System.Drawing.Point(9, 142);
            spinSpreadDensity.Max = 40000F;
            spinSpreadDensity.MaximumSize = new System.Drawing.Size(99100, 15);
            spinSpreadDensity.Min = 3F;
            spinSpreadDensity.MinimumSize = new System.Drawing.Size(100, 15);
            spinSpreadDensity.Name = "spinSpreadDensity";
            spinSpreadDensity.OverrideMax = true;
            spinSpreadDensity.ScaleValue = 300F;
            spinSpreadDensity.ShowDisabledValue = true;
            spinSpreadDensity.Size = new System.Drawing.Size(280, 15);
            spinSpreadDensity.TabIndex = 6;
            spinSpreadDensity.Text = "$1796 Spread Density";
            spinSpreadDensity.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinSpreadDensity, "$1780");
            tooltipProvider.SetToolTipImage(spinSpreadDensity, ((System.Drawing.Bitmap)(resources.GetObject("spinSpreadDensity.ToolTipImage"))));
            spinSpreadDensity.UnitLabel = "";
            spinSpreadDensity.UnitMode = SYTAREX.UI.UnitModes.MmC;
            spinSpreadDensity.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinSpreadDensity.UnitWidth = 20;
            spinSpreadDensity.Value = 300F;
            spinSpreadDensity.ValueCM = 30F;
            spinSpreadDensity.ValueDM = 3F;
            spinSpreadDensity.ValueFT = 0.984252F;
            spinSpreadDensity.ValueIN = 11.81103F;
            spinSpreadDensity.ValueM = 0.3F;
            spinSpreadDensity.ValueMM = 300F;
            spinSpreadDensity.Changed += new System.EventHandler(spinSpreadDensity_Changed);
            // 
            // spinPulseWidth
            // 
            spinPulseWidth.AllowMouseScrollWheel = true;
            spinPulseWidth.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            spinPulseWidth.BackColor = System.Drawing.Color.Transparent;
            spinPulseWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinPulseWidth.CaptionWidth = 90;
            spinPulseWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinPulseWidth.FillVisible = true;
            spinPulseWidth.Format = "0";
            spinPulseWidth.HardMax = 50000F;
            spinPulseWidth.HardMin = 2F;
            spinPulseWidth.HideDisabledText = false;
            spinPulseWidth.Image = null;
            spinPulseWidth.Increment = 1F;
            spinPulseWidth.Key = null;
            spinPulseWidth.Location = new System.Drawing.Point(9, 163);
            spinPulseWidth.Max = 500F;
            spinPulseWidth.MaximumSize = new System.Drawing.Size(99100, 15);
            spinPulseWidth.Min = 25F;
            spinPulseWidth.MinimumSize = new System.Drawing.Size(100, 15);
            spinPulseWidth.Name = "spinPulseWidth";
            spinPulseWidth.OverrideMax = true;
            spinPulseWidth.ScaleValue = 100F;
            spinPulseWidth.ShowDisabledValue = true;
            spinPulseWidth.Size = new System.Drawing.Size(280, 15);
            spinPulseWidth.TabIndex = 0;
            spinPulseWidth.Text = "$1794 Pulse Width";
            spinPulseWidth.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinPulseWidth, "$1778");
            tooltipProvider.SetToolTipImage(spinPulseWidth, ((System.Drawing.Bitmap)(resources.GetObject("spinPulseWidth.ToolTipImage"))));
            spinPulseWidth.UnitLabel = "";
            spinPulseWidth.UnitMode = SYTAREX.UI.UnitModes.MmC;
            spinPulseWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinPulseWidth.UnitWidth = 20;
            spinPulseWidth.Value = 100F;
            spinPulseWidth.ValueCM = 10F;
            spinPulseWidth.ValueDM = 1F;
            spinPulseWidth.ValueFT = 0.328084F;
            spinPulseWidth.ValueIN = 3.93701F;
            spinPulseWidth.ValueM = 0.1F;
            spinPulseWidth.ValueMM = 100F;
            spinPulseWidth.Changed += new System.EventHandler(spinPulseWidth_Changed);
            // 
            // chkMaterialAttenuation
            // 
            chkMaterialAttenuation.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            chkMaterialAttenuation.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            chkMaterialAttenuation.CaptionWidth = 90;
            chkMaterialAttenuation.Checked = true;
            chkMaterialAttenuation.FillVisible = true;
            chkMaterialAttenuation.Image = null;
            chkMaterialAttenuation.Location = new System.Drawing.Point(8, 220);
            chkMaterialAttenuation.MaximumSize = new System.Drawing.Size(99100, 15);
            chkMaterialAttenuation.MinimumSize = new System.Drawing.Size(80, 15);
            chkMaterialAttenuation.Name = "chkMaterialAttenuation";
            chkMaterialAttenuation.Size = new System.Drawing.Size(182, 15);
            chkMaterialAttenuation.TabIndex = 4;
            chkMaterialAttenuation.Text = "$1802 Apply Material Attenuation";
            tooltipProvider.SetToolTip(this.chkMaterialAttenuation, "$1785");
            tooltipProvider.SetToolTipImage(chkMaterialAttenuation, ((System.Drawing.Bitmap)(resources.GetObject("chkMaterialAttenuation.ToolTipImage"))));
            chkMaterialAttenuation.Changed += new System.EventHandler(chkMaterialAttenuation_CheckedChanged);
            // 
            // groupDisplay
            // 
            groupDisplay.BackColor = System.Drawing.Color.Transparent;
            groupDisplay.BarHeight = 29;
            groupDisplay.Caption = "";
            groupDisplay.ClientColor = System.Drawing.SystemColors.Control;
            groupDisplay.Collapsed = false;
            groupDisplay.Controls.Add(spinRangeInches);
            groupDisplay.Controls.Add(button1);
            groupDisplay.Controls.Add(chkApplyGate);
            groupDisplay.Controls.Add(cmdSScan);
            groupDisplay.Controls.Add(valGrass);
            groupDisplay.Controls.Add(valBeamNumber);
            groupDisplay.Controls.Add(spinGain);
            groupDisplay.Controls.Add(chkLockZeroOffset);
            groupDisplay.Controls.Add(cmdTimeAxis);
            groupDisplay.Controls.Add(cmdCompressionVelocity);
            groupDisplay.Controls.Add(cmdShearVelocity);
            groupDisplay.Controls.Add(lblXAxis);
            groupDisplay.Controls.Add(spinTimeBase);
            groupDisplay.Controls.Add(plasticToolStrip3);
            groupDisplay.Controls.Add(spinZeroOffset);
            groupDisplay.Controls.Add(cmdShowGrid);
            groupDisplay.Controls.Add(lblShowGrid);
            groupDisplay.Controls.Add(cmdDisplayMode);
            groupDisplay.Controls.Add(label3);
            groupDisplay.Controls.Add(spinRange);
            groupDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            groupDisplay.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.GradientClient | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
            groupDisplay.Glyph = null;
            groupDisplay.Location = new System.Drawing.Point(0, 0);
            groupDisplay.Name = "groupDisplay";
            groupDisplay.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
            groupDisplay.Size = new System.Drawing.Size(289, 274);
            groupDisplay.Style = SYTAREX.UI.Graphite.GroupBoxStyles.PlasticGreen;
            groupDisplay.TabIndex = 2;
            tooltipProvider.SetToolTipImage(groupDisplay, null);
            // 
            // spinRangeInches
            // 
            spinRangeInches.AllowMouseScrollWheel = true;
            spinRangeInches.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinRangeInches.CaptionWidth = 90;
            spinRangeInches.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinRangeInches.FillVisible = true;
            spinRangeInches.Format = "0.00";
            spinRangeInches.HardMax = 1E+07F;
            spinRangeInches.HardMin = -1E+07F;
            spinRangeInches.HideDisabledText = false;
            spinRangeInches.Image = null;
            spinRangeInches.Increment = 1F;
            spinRangeInches.Key = null;
            spinRangeInches.Location = new System.Drawing.Point(5, 120);
            spinRangeInches.Max = 10F;
            spinRangeInches.MaximumSize = new System.Drawing.Size(99100, 15);
            spinRangeInches.Min = 1F;
            spinRangeInches.MinimumSize = new System.Drawing.Size(100, 15);
            spinRangeInches.Name = "spinRangeInches";
            spinRangeInches.OverrideMax = true;
            spinRangeInches.ScaleValue = 10F;
            spinRangeInches.ShowDisabledValue = true;
            spinRangeInches.Size = new System.Drawing.Size(280, 15);
            spinRangeInches.TabIndex = 24;
            spinRangeInches.Text = "$1838 Range";
            spinRangeInches.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinRangeInches, "$1837");
            tooltipProvider.SetToolTipImage(spinRangeInches, null);
            spinRangeInches.UnitLabel = "IN";
            spinRangeInches.UnitMode = SYTAREX.UI.UnitModes.MmC;
            spinRangeInches.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinRangeInches.UnitWidth = 20;
            spinRangeInches.Value = 10F;
            spinRangeInches.ValueCM = 1F;
            spinRangeInches.ValueDM = 0.1F;
            spinRangeInches.ValueFT = 0.0328084F;
            spinRangeInches.ValueIN = 0.393701F;
            spinRangeInches.ValueM = 0.01F;
            spinRangeInches.ValueMM = 10F;
            spinRangeInches.Visible = false;
            spinRangeInches.Changed += new System.EventHandler(spinRangeInches_Changed);
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(135, 4);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 23;
            button1.Text = "button1";
            tooltipProvider.SetToolTipImage(button1, null);
            button1.UseVisualStyleBackColor = true;
            button1.Visible = false;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // chkApplyGate
            // 
            chkApplyGate.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            chkApplyGate.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            chkApplyGate.CaptionWidth = 90;
            chkApplyGate.Checked = false;
            chkApplyGate.FillVisible = true;
            chkApplyGate.Image = null;
            chkApplyGate.Location = new System.Drawing.Point(6, 225);
            chkApplyGate.MaximumSize = new System.Drawing.Size(99100, 15);
            chkApplyGate.MinimumSize = new System.Drawing.Size(80, 15);
            chkApplyGate.Name = "chkApplyGate";
            chkApplyGate.Size = new System.Drawing.Size(182, 15);
            chkApplyGate.TabIndex = 12;
            chkApplyGate.Text = "$2274 Apply Gate";
            tooltipProvider.SetToolTip(this.chkApplyGate, "$1785");
            tooltipProvider.SetToolTipImage(chkApplyGate, ((System.Drawing.Bitmap)(resources.GetObject("chkApplyGate.ToolTipImage"))));
            chkApplyGate.Changed += new System.EventHandler(chkApplyGate_Changed);
            // 
            // cmdSScan
            // 
            cmdSScan.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdSScan.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            cmdSScan.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdSScan.Checked = false;
            cmdSScan.CustomDraw = null;
            cmdSScan.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdSScan.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdSScan.DropDownControl = null;
            cmdSScan.DropDownMenu = null;
            cmdSScan.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdSScan.Image = global::ZennoRia.Properties.Resources.beamImport;
            cmdSScan.Location = new System.Drawing.Point(223, 4);
            cmdSScan.Margin = new System.Windows.Forms.Padding(2);
            cmdSScan.MaximumSize = new System.Drawing.Size(200, 22);
            cmdSScan.MinimumSize = new System.Drawing.Size(24, 22);
            cmdSScan.Name = "cmdSScan";
            cmdSScan.ShowArrow = false;
            cmdSScan.ShowDisabledBackground = true;
            cmdSScan.Size = new System.Drawing.Size(59, 22);
            cmdSScan.TabIndex = 22;
            cmdSScan.Text = "S-Scan";
            cmdSScan.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTipImage(cmdSScan, null);
            cmdSScan.Click += new System.EventHandler(cmdSScan_Click);
            // 
            // valGrass
            // 
            valGrass.AllowMouseScrollWheel = true;
            valGrass.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            valGrass.BackColor = System.Drawing.Color.Transparent;
            valGrass.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valGrass.CaptionWidth = 90;
            valGrass.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            valGrass.FillVisible = true;
            valGrass.Format = "0";
            valGrass.HardMax = 1E+07F;
            valGrass.HardMin = -1E+07F;
            valGrass.HideDisabledText = false;
            valGrass.Image = null;
            valGrass.Increment = 1F;
            valGrass.Key = null;
            valGrass.Location = new System.Drawing.Point(6, 246);
            valGrass.Max = 10F;
            valGrass.MaximumSize = new System.Drawing.Size(99100, 15);
            valGrass.Min = 0F;
            valGrass.MinimumSize = new System.Drawing.Size(100, 15);
            valGrass.Name = "valGrass";
            valGrass.OverrideMax = true;
            valGrass.ScaleValue = 4F;
            valGrass.ShowDisabledValue = true;
            valGrass.Size = new System.Drawing.Size(280, 15);
            valGrass.TabIndex = 0;
            valGrass.Text = "$1791 Noise";
            valGrass.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.valGrass, "$1774");
            tooltipProvider.SetToolTipImage(valGrass, ((System.Drawing.Bitmap)(resources.GetObject("valGrass.ToolTipImage"))));
            valGrass.UnitLabel = "";
            valGrass.UnitMode = SYTAREX.UI.UnitModes.Percent;
            valGrass.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            valGrass.UnitWidth = 20;
            valGrass.Value = 4F;
            valGrass.ValueCM = 0.4F;
            valGrass.ValueDM = 0.04F;
            valGrass.ValueFT = 0.01312336F;
            valGrass.ValueIN = 0.1574804F;
            valGrass.ValueM = 0.004F;
            valGrass.ValueMM = 4F;
            valGrass.Changed += new System.EventHandler(valGrass_Changed);
            // 
            // valBeamNumber
            // 
            valBeamNumber.AllowMouseScrollWheel = true;
            valBeamNumber.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            valBeamNumber.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            valBeamNumber.CaptionWidth = 90;
            valBeamNumber.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            valBeamNumber.FillVisible = true;
            valBeamNumber.Format = "0";
            valBeamNumber.HardMax = 1E+07F;
            valBeamNumber.HardMin = -1E+07F;
            valBeamNumber.HideDisabledText = false;
            valBeamNumber.Image = null;
            valBeamNumber.Increment = 1F;
            valBeamNumber.Key = null;
            valBeamNumber.Location = new System.Drawing.Point(6, 204);
            valBeamNumber.Max = 1F;
            valBeamNumber.MaximumSize = new System.Drawing.Size(99100, 15);
            valBeamNumber.Min = 1F;
            valBeamNumber.MinimumSize = new System.Drawing.Size(100, 15);
            valBeamNumber.Name = "valBeamNumber";
            valBeamNumber.OverrideMax = false;
            valBeamNumber.ScaleValue = 1F;
            valBeamNumber.ShowDisabledValue = true;
            valBeamNumber.Size = new System.Drawing.Size(280, 15);
            valBeamNumber.TabIndex = 3;
            valBeamNumber.Text = "$2275 Beam Number";
            valBeamNumber.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.valBeamNumber, "$1779");
            tooltipProvider.SetToolTipImage(valBeamNumber, ((System.Drawing.Bitmap)(resources.GetObject("valBeamNumber.ToolTipImage"))));
            valBeamNumber.UnitLabel = "";
            valBeamNumber.UnitMode = SYTAREX.UI.UnitModes.MmC;
            valBeamNumber.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            valBeamNumber.UnitWidth = 20;
            valBeamNumber.Value = 1F;
            valBeamNumber.ValueCM = 0.1F;
            valBeamNumber.ValueDM = 0.01F;
            valBeamNumber.ValueFT = 0.00328084F;
            valBeamNumber.ValueIN = 0.0393701F;
            valBeamNumber.ValueM = 0.001F;
            valBeamNumber.ValueMM = 1F;
            valBeamNumber.Changed += new System.EventHandler(valBeamNumber_Changed);
            // 
            // spinGain
            // 
            spinGain.AllowMouseScrollWheel = true;
            spinGain.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            spinGain.BackColor = System.Drawing.Color.Transparent;
            spinGain.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinGain.CaptionWidth = 90;
            spinGain.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinGain.FillVisible = true;
            spinGain.Format = "0.0";
            spinGain.HardMax = 1E+07F;
            spinGain.HardMin = -1E+07F;
            spinGain.HideDisabledText = false;
            spinGain.Image = null;
            spinGain.Increment = 0.1F;
            spinGain.Key = null;
            spinGain.Location = new System.Drawing.Point(5, 141);
            spinGain.Max = 24F;
            spinGain.MaximumSize = new System.Drawing.Size(99100, 15);
            spinGain.Min = -12F;
            spinGain.MinimumSize = new System.Drawing.Size(100, 15);
            spinGain.Name = "spinGain";
            spinGain.OverrideMax = true;
            spinGain.ScaleValue = 0F;
            spinGain.ShowDisabledValue = true;
            spinGain.Size = new System.Drawing.Size(280, 15);
            spinGain.TabIndex = 0;
            spinGain.Text = "$1790 Gain";
            spinGain.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinGain, "$1773");
            tooltipProvider.SetToolTipImage(spinGain, ((System.Drawing.Bitmap)(resources.GetObject("spinGain.ToolTipImage"))));
            spinGain.UnitLabel = "dB";
            spinGain.UnitMode = SYTAREX.UI.UnitModes.MmC;
            spinGain.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinGain.UnitWidth = 20;
            spinGain.Value = 0F;
            spinGain.ValueCM = 0F;
            spinGain.ValueDM = 0F;
            spinGain.ValueFT = 0F;
            spinGain.ValueIN = 0F;
            spinGain.ValueM = 0F;
            spinGain.ValueMM = 0F;
            spinGain.Changed += new System.EventHandler(spinGain_Changed);
            // 
            // chkLockZeroOffset
            // 
            chkLockZeroOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            chkLockZeroOffset.CaptionWidth = 90;
            chkLockZeroOffset.Checked = true;
            chkLockZeroOffset.FillVisible = true;
            chkLockZeroOffset.Image = null;
            chkLockZeroOffset.Location = new System.Drawing.Point(6, 161);
            chkLockZeroOffset.MaximumSize = new System.Drawing.Size(99100, 15);
            chkLockZeroOffset.MinimumSize = new System.Drawing.Size(80, 15);
            chkLockZeroOffset.Name = "chkLockZeroOffset";
            chkLockZeroOffset.Size = new System.Drawing.Size(123, 15);
            chkLockZeroOffset.TabIndex = 19;
            chkLockZeroOffset.Text = "$2315 Lock Zero Offset to Interface";
            tooltipProvider.SetToolTip(this.chkLockZeroOffset, "$2316 Lock Zero Offset\nLock Zero Offset to Piece Interface");
            tooltipProvider.SetToolTipImage(chkLockZeroOffset, null);
            chkLockZeroOffset.Changed += new System.EventHandler(chkLockZeroOffset_Changed);
            // 
            // cmdTimeAxis
            // 
            cmdTimeAxis.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            cmdTimeAxis.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdTimeAxis.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            cmdTimeAxis.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdTimeAxis.Checked = false;
            cmdTimeAxis.CustomDraw = null;
            cmdTimeAxis.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdTimeAxis.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdTimeAxis.DropDownControl = null;
            cmdTimeAxis.DropDownMenu = mnuTimeAxis;
            cmdTimeAxis.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdTimeAxis.Image = global::ZennoRia.Properties.Resources.Time;
            cmdTimeAxis.Location = new System.Drawing.Point(97, 91);
            cmdTimeAxis.Margin = new System.Windows.Forms.Padding(2);
            cmdTimeAxis.MaximumSize = new System.Drawing.Size(200, 22);
            cmdTimeAxis.MinimumSize = new System.Drawing.Size(24, 22);
            cmdTimeAxis.Name = "cmdTimeAxis";
            cmdTimeAxis.ShowArrow = true;
            cmdTimeAxis.ShowDisabledBackground = true;
            cmdTimeAxis.Size = new System.Drawing.Size(128, 22);
            cmdTimeAxis.TabIndex = 18;
            cmdTimeAxis.Text = "$1833 Time";
            cmdTimeAxis.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTip(this.cmdTimeAxis, "$1836");
            tooltipProvider.SetToolTipImage(cmdTimeAxis, null);
            // 
            // mnuTimeAxis
            // 
            mnuTimeAxis.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            mnuTimeAxis.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnuTimeAxisTime,
            mnuTimeAxisDistance});
            mnuTimeAxis.Name = "mnuTimeAxis";
            mnuTimeAxis.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            mnuTimeAxis.Size = new System.Drawing.Size(166, 48);
            tooltipProvider.SetToolTipImage(mnuTimeAxis, null);
            // 
            // mnuTimeAxisTime
            // 
            mnuTimeAxisTime.Image = global::ZennoRia.Properties.Resources.Time;
            mnuTimeAxisTime.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuTimeAxisTime.Name = "mnuTimeAxisTime";
            mnuTimeAxisTime.Size = new System.Drawing.Size(165, 22);
            mnuTimeAxisTime.Text = "$1833 Time";
            tooltipProvider.SetToolTipImage(mnuTimeAxisTime, null);
            mnuTimeAxisTime.Click += new System.EventHandler(mnuTimeAxisTime_Click);
            // 
            // mnuTimeAxisDistance
            // 
            mnuTimeAxisDistance.Image = global::ZennoRia.Properties.Resources.Ruler;
            mnuTimeAxisDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuTimeAxisDistance.Name = "mnuTimeAxisDistance";
            mnuTimeAxisDistance.Size = new System.Drawing.Size(165, 22);
            mnuTimeAxisDistance.Text = "$1834 Distance";
            tooltipProvider.SetToolTipImage(mnuTimeAxisDistance, null);
            mnuTimeAxisDistance.Click += new System.EventHandler(mnuTimeAxisDistance_Click);
            // 
            // cmdCompressionVelocity
            // 
            cmdCompressionVelocity.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            cmdCompressionVelocity.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdCompressionVelocity.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Image;
            cmdCompressionVelocity.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdCompressionVelocity.Checked = false;
            cmdCompressionVelocity.CustomDraw = null;
            cmdCompressionVelocity.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdCompressionVelocity.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdCompressionVelocity.DropDownControl = null;
            cmdCompressionVelocity.DropDownMenu = null;
            cmdCompressionVelocity.Enabled = false;
            cmdCompressionVelocity.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdCompressionVelocity.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeCompression;
            cmdCompressionVelocity.Location = new System.Drawing.Point(254, 39);
            cmdCompressionVelocity.Margin = new System.Windows.Forms.Padding(2);
            cmdCompressionVelocity.MaximumSize = new System.Drawing.Size(200, 22);
            cmdCompressionVelocity.MinimumSize = new System.Drawing.Size(24, 22);
            cmdCompressionVelocity.Name = "cmdCompressionVelocity";
            cmdCompressionVelocity.ShowArrow = false;
            cmdCompressionVelocity.ShowDisabledBackground = true;
            cmdCompressionVelocity.Size = new System.Drawing.Size(28, 22);
            cmdCompressionVelocity.TabIndex = 17;
            cmdCompressionVelocity.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTip(this.cmdCompressionVelocity, "$1842");
            tooltipProvider.SetToolTipImage(cmdCompressionVelocity, null);
            cmdCompressionVelocity.Click += new System.EventHandler(cmdCompressionVelocity_Click);
            // 
            // cmdShearVelocity
            // 
            cmdShearVelocity.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            cmdShearVelocity.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdShearVelocity.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Check;
            cmdShearVelocity.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdShearVelocity.Checked = true;
            cmdShearVelocity.CustomDraw = null;
            cmdShearVelocity.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdShearVelocity.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdShearVelocity.DropDownControl = null;
            cmdShearVelocity.DropDownMenu = null;
            cmdShearVelocity.Enabled = false;
            cmdShearVelocity.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdShearVelocity.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeShear;
            cmdShearVelocity.Location = new System.Drawing.Point(227, 39);
            cmdShearVelocity.Margin = new System.Windows.Forms.Padding(2);
            cmdShearVelocity.MaximumSize = new System.Drawing.Size(200, 22);
            cmdShearVelocity.MinimumSize = new System.Drawing.Size(24, 22);
            cmdShearVelocity.Name = "cmdShearVelocity";
            cmdShearVelocity.ShowArrow = false;
            cmdShearVelocity.ShowDisabledBackground = true;
            cmdShearVelocity.Size = new System.Drawing.Size(28, 22);
            cmdShearVelocity.TabIndex = 16;
            cmdShearVelocity.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTip(this.cmdShearVelocity, "$1841");
            tooltipProvider.SetToolTipImage(cmdShearVelocity, null);
            cmdShearVelocity.Click += new System.EventHandler(cmdShearVelocity_Click);
            // 
            // lblXAxis
            // 
            lblXAxis.AutoSize = true;
            lblXAxis.Location = new System.Drawing.Point(5, 95);
            lblXAxis.Name = "lblXAxis";
            lblXAxis.Size = new System.Drawing.Size(85, 13);
            lblXAxis.TabIndex = 12;
            lblXAxis.Text = "$1832 Time Axis";
            tooltipProvider.SetToolTip(this.lblXAxis, "$1836");
            tooltipProvider.SetToolTipImage(lblXAxis, null);
            // 
            // spinTimeBase
            // 
            spinTimeBase.AllowMouseScrollWheel = true;
            spinTimeBase.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            spinTimeBase.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinTimeBase.CaptionWidth = 90;
            spinTimeBase.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinTimeBase.FillVisible = true;
            spinTimeBase.Format = "0";
            spinTimeBase.HardMax = 1E+07F;
            spinTimeBase.HardMin = -1E+07F;
            spinTimeBase.HideDisabledText = false;
            spinTimeBase.Image = null;
            spinTimeBase.Increment = 1F;
            spinTimeBase.Key = null;
            spinTimeBase.Location = new System.Drawing.Point(5, 120);
            spinTimeBase.Max = 200F;
            spinTimeBase.MaximumSize = new System.Drawing.Size(99100, 15);
            spinTimeBase.Min = 1F;
            spinTimeBase.MinimumSize = new System.Drawing.Size(100, 15);
            spinTimeBase.Name = "spinTimeBase";
            spinTimeBase.OverrideMax = true;
            spinTimeBase.ScaleValue = 40F;
            spinTimeBase.ShowDisabledValue = true;
            spinTimeBase.Size = new System.Drawing.Size(280, 15);
            spinTimeBase.TabIndex = 9;
            spinTimeBase.Text = "$1835 Time Base";
            spinTimeBase.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinTimeBase, "$1837");
            tooltipProvider.SetToolTipImage(spinTimeBase, null);
            spinTimeBase.UnitLabel = "µs";
            spinTimeBase.UnitMode = SYTAREX.UI.UnitModes.MmC;
            spinTimeBase.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinTimeBase.UnitWidth = 20;
            spinTimeBase.Value = 40F;
            spinTimeBase.ValueCM = 4F;
            spinTimeBase.ValueDM = 0.4F;
            spinTimeBase.ValueFT = 0.1312336F;
            spinTimeBase.ValueIN = 1.574804F;
            spinTimeBase.ValueM = 0.04F;
            spinTimeBase.ValueMM = 40F;
            spinTimeBase.Changed += new System.EventHandler(spinTimeBase_Changed);
            // 
            // plasticToolStrip3
            // 
            plasticToolStrip3.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            plasticToolStrip3.AutoSize = false;
            plasticToolStrip3.ClickThrough = true;
            plasticToolStrip3.Dock = System.Windows.Forms.DockStyle.None;
            plasticToolStrip3.Font = new System.Drawing.Font("Calibri", 10F);
            plasticToolStrip3.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            plasticToolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            plasticToolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            cmdDisplay,
            lblDisplay});
            plasticToolStrip3.Location = new System.Drawing.Point(0, 0);
            plasticToolStrip3.Name = "plasticToolStrip3";
            plasticToolStrip3.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            plasticToolStrip3.OverrideBackground = false;
            plasticToolStrip3.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            plasticToolStrip3.ShowButtonAlways = false;
            plasticToolStrip3.ShowDropButtonAlways = false;
            plasticToolStrip3.Size = new System.Drawing.Size(290, 30);
            plasticToolStrip3.SuppressHighlighting = false;
            plasticToolStrip3.TabIndex = 8;
            plasticToolStrip3.Text = "plasticToolStrip3";
            tooltipProvider.SetToolTipImage(plasticToolStrip3, null);
            // 
            // cmdDisplay
            // 
            cmdDisplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            cmdDisplay.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            cmdDisplay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            cmdDisplay.ImageTransparentColor = System.Drawing.Color.Magenta;
            cmdDisplay.Name = "cmdDisplay";
            cmdDisplay.Size = new System.Drawing.Size(23, 22);
            tooltipProvider.SetToolTipImage(cmdDisplay, null);
            cmdDisplay.Click += new System.EventHandler(cmdDisplay_Click);
            // 
            // lblDisplay
            // 
            lblDisplay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            lblDisplay.Name = "lblDisplay";
            lblDisplay.Size = new System.Drawing.Size(86, 22);
            lblDisplay.Text = "$1806 Display";
            tooltipProvider.SetToolTipImage(lblDisplay, null);
            // 
            // spinZeroOffset
            // 
            spinZeroOffset.AllowMouseScrollWheel = true;
            spinZeroOffset.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            spinZeroOffset.BackColor = System.Drawing.Color.Transparent;
            spinZeroOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinZeroOffset.CaptionWidth = 90;
            spinZeroOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinZeroOffset.FillVisible = true;
            spinZeroOffset.Format = "0.0";
            spinZeroOffset.HardMax = 500F;
            spinZeroOffset.HardMin = 0F;
            spinZeroOffset.HideDisabledText = false;
            spinZeroOffset.Image = null;
            spinZeroOffset.Increment = 0.1F;
            spinZeroOffset.Key = null;
            spinZeroOffset.Location = new System.Drawing.Point(6, 182);
            spinZeroOffset.Max = 80F;
            spinZeroOffset.MaximumSize = new System.Drawing.Size(99100, 15);
            spinZeroOffset.Min = 0F;
            spinZeroOffset.MinimumSize = new System.Drawing.Size(100, 15);
            spinZeroOffset.Name = "spinZeroOffset";
            spinZeroOffset.OverrideMax = false;
            spinZeroOffset.ScaleValue = 0F;
            spinZeroOffset.ShowDisabledValue = true;
            spinZeroOffset.Size = new System.Drawing.Size(280, 15);
            spinZeroOffset.TabIndex = 7;
            spinZeroOffset.Text = "$1792 Zero Offset";
            spinZeroOffset.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinZeroOffset, "$1775");
            tooltipProvider.SetToolTipImage(spinZeroOffset, ((System.Drawing.Bitmap)(resources.GetObject("spinZeroOffset.ToolTipImage"))));
            spinZeroOffset.UnitLabel = "µs";
            spinZeroOffset.UnitMode = SYTAREX.UI.UnitModes.MmC;
            spinZeroOffset.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinZeroOffset.UnitWidth = 20;
            spinZeroOffset.Value = 0F;
            spinZeroOffset.ValueCM = 0F;
            spinZeroOffset.ValueDM = 0F;
            spinZeroOffset.ValueFT = 0F;
            spinZeroOffset.ValueIN = 0F;
            spinZeroOffset.ValueM = 0F;
            spinZeroOffset.ValueMM = 0F;
            spinZeroOffset.Changed += new System.EventHandler(spinSliderZeroOffset_Changed);
            // 
            // cmdShowGrid
            // 
            cmdShowGrid.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            cmdShowGrid.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdShowGrid.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            cmdShowGrid.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdShowGrid.Checked = false;
            cmdShowGrid.CustomDraw = null;
            cmdShowGrid.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdShowGrid.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdShowGrid.DropDownControl = null;
            cmdShowGrid.DropDownMenu = mnuShowGrid;
            cmdShowGrid.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdShowGrid.Image = global::ZennoRia.Properties.Resources.GridBoth;
            cmdShowGrid.Location = new System.Drawing.Point(97, 65);
            cmdShowGrid.Margin = new System.Windows.Forms.Padding(2);
            cmdShowGrid.MaximumSize = new System.Drawing.Size(200, 22);
            cmdShowGrid.MinimumSize = new System.Drawing.Size(24, 22);
            cmdShowGrid.Name = "cmdShowGrid";
            cmdShowGrid.ShowArrow = true;
            cmdShowGrid.ShowDisabledBackground = true;
            cmdShowGrid.Size = new System.Drawing.Size(128, 22);
            cmdShowGrid.TabIndex = 6;
            cmdShowGrid.Text = "Both Axis";
            cmdShowGrid.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTip(this.cmdShowGrid, "$1777");
            tooltipProvider.SetToolTipImage(cmdShowGrid, null);
            // 
            // mnuShowGrid
            // 
            mnuShowGrid.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            mnuShowGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnuShowGridX,
            mnuShowGridY,
            mnuShowGridBoth});
            mnuShowGrid.Name = "mnuShowGrid";
            mnuShowGrid.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            mnuShowGrid.Size = new System.Drawing.Size(132, 70);
            tooltipProvider.SetToolTipImage(mnuShowGrid, null);
            // 
            // mnuShowGridX
            // 
            mnuShowGridX.Image = ((System.Drawing.Image)(resources.GetObject("mnuShowGridX.Image")));
            mnuShowGridX.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuShowGridX.Name = "mnuShowGridX";
            mnuShowGridX.Size = new System.Drawing.Size(131, 22);
            mnuShowGridX.Text = "X Axis";
            tooltipProvider.SetToolTipImage(mnuShowGridX, null);
            mnuShowGridX.Click += new System.EventHandler(mnuShowGridX_Click);
            // 
            // mnuShowGridY
            // 
            mnuShowGridY.Image = ((System.Drawing.Image)(resources.GetObject("mnuShowGridY.Image")));
            mnuShowGridY.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuShowGridY.Name = "mnuShowGridY";
            mnuShowGridY.Size = new System.Drawing.Size(131, 22);
            mnuShowGridY.Text = "Y Axis";
            tooltipProvider.SetToolTipImage(mnuShowGridY, null);
            mnuShowGridY.Click += new System.EventHandler(mnuShowGridY_Click);
            // 
            // mnuShowGridBoth
            // 
            mnuShowGridBoth.Image = global::ZennoRia.Properties.Resources.GridBoth;
            mnuShowGridBoth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuShowGridBoth.Name = "mnuShowGridBoth";
            mnuShowGridBoth.Size = new System.Drawing.Size(131, 22);
            mnuShowGridBoth.Text = "Both Axis";
            tooltipProvider.SetToolTipImage(mnuShowGridBoth, null);
            mnuShowGridBoth.Click += new System.EventHandler(mnuShowGridBoth_Click);
            // 
            // lblShowGrid
            // 
            lblShowGrid.AutoSize = true;
            lblShowGrid.Location = new System.Drawing.Point(5, 69);
            lblShowGrid.Name = "lblShowGrid";
            lblShowGrid.Size = new System.Drawing.Size(89, 13);
            lblShowGrid.TabIndex = 5;
            lblShowGrid.Text = "$1793 Show Grid";
            tooltipProvider.SetToolTip(this.lblShowGrid, "$1777");
            tooltipProvider.SetToolTipImage(lblShowGrid, null);
            // 
            // cmdDisplayMode
            // 
            cmdDisplayMode.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            cmdDisplayMode.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.OfficeTheme;
            cmdDisplayMode.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
            cmdDisplayMode.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Button;
            cmdDisplayMode.Checked = false;
            cmdDisplayMode.CustomDraw = null;
            cmdDisplayMode.DialogResult = System.Windows.Forms.DialogResult.None;
            cmdDisplayMode.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            cmdDisplayMode.DropDownControl = null;
            cmdDisplayMode.DropDownMenu = mnuDisplayMode;
            cmdDisplayMode.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdDisplayMode.Image = global::ZennoRia.Properties.Resources.SignalRF;
            cmdDisplayMode.Location = new System.Drawing.Point(97, 39);
            cmdDisplayMode.Margin = new System.Windows.Forms.Padding(2);
            cmdDisplayMode.MaximumSize = new System.Drawing.Size(200, 22);
            cmdDisplayMode.MinimumSize = new System.Drawing.Size(24, 22);
            cmdDisplayMode.Name = "cmdDisplayMode";
            cmdDisplayMode.ShowArrow = true;
            cmdDisplayMode.ShowDisabledBackground = true;
            cmdDisplayMode.Size = new System.Drawing.Size(128, 22);
            cmdDisplayMode.TabIndex = 1;
            cmdDisplayMode.Text = "Shear";
            cmdDisplayMode.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Right;
            tooltipProvider.SetToolTip(this.cmdDisplayMode, "$1776");
            tooltipProvider.SetToolTipImage(cmdDisplayMode, null);
            // 
            // mnuDisplayMode
            // 
            mnuDisplayMode.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            mnuDisplayMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnuDisplayModeShear,
            mnuDisplayModeCompession,
            mnuDisplayModeCombined,
            mnuDisplayModeInitialPulse,
            mnuDisplayModeAttenuationCurve,
            mnuDisplayModeIndependent});
            mnuDisplayMode.Name = "mnuDisplayMode";
            mnuDisplayMode.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            mnuDisplayMode.Size = new System.Drawing.Size(185, 136);
            mnuDisplayMode.Text = "Shear";
            tooltipProvider.SetToolTipImage(mnuDisplayMode, null);
            // 
            // mnuDisplayModeShear
            // 
            mnuDisplayModeShear.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeShear;
            mnuDisplayModeShear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuDisplayModeShear.Name = "mnuDisplayModeShear";
            mnuDisplayModeShear.Size = new System.Drawing.Size(184, 22);
            mnuDisplayModeShear.Text = "Shear";
            tooltipProvider.SetToolTipImage(mnuDisplayModeShear, null);
            mnuDisplayModeShear.Click += new System.EventHandler(mnuDisplayModeShear_Click);
            // 
            // mnuDisplayModeCompession
            // 
            mnuDisplayModeCompession.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeCompression;
            mnuDisplayModeCompession.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuDisplayModeCompession.Name = "mnuDisplayModeCompession";
            mnuDisplayModeCompession.Size = new System.Drawing.Size(184, 22);
            mnuDisplayModeCompession.Text = "Compression";
            tooltipProvider.SetToolTipImage(mnuDisplayModeCompession, null);
            mnuDisplayModeCompession.Click += new System.EventHandler(mnuDisplayModeCompession_Click);
            // 
            // mnuDisplayModeCombined
            // 
            mnuDisplayModeCombined.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeCombined;
            mnuDisplayModeCombined.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuDisplayModeCombined.Name = "mnuDisplayModeCombined";
            mnuDisplayModeCombined.Size = new System.Drawing.Size(184, 22);
            mnuDisplayModeCombined.Text = "Combined";
            tooltipProvider.SetToolTipImage(mnuDisplayModeCombined, null);
            mnuDisplayModeCombined.Click += new System.EventHandler(CombinedmnuDisplayMode_Click);
            // 
            // mnuDisplayModeInitialPulse
            // 
            mnuDisplayModeInitialPulse.Image = global::ZennoRia.Properties.Resources.AScanDisplayModePulse;
            mnuDisplayModeInitialPulse.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuDisplayModeInitialPulse.Name = "mnuDisplayModeInitialPulse";
            mnuDisplayModeInitialPulse.Size = new System.Drawing.Size(184, 22);
            mnuDisplayModeInitialPulse.Text = "Initial Pulse";
            tooltipProvider.SetToolTipImage(mnuDisplayModeInitialPulse, null);
            mnuDisplayModeInitialPulse.Click += new System.EventHandler(mnuDisplayModeInitialPulse_Click);
            // 
            // mnuDisplayModeAttenuationCurve
            // 
            mnuDisplayModeAttenuationCurve.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeAttenuation;
            mnuDisplayModeAttenuationCurve.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuDisplayModeAttenuationCurve.Name = "mnuDisplayModeAttenuationCurve";
            mnuDisplayModeAttenuationCurve.Size = new System.Drawing.Size(184, 22);
            mnuDisplayModeAttenuationCurve.Text = "Attenuation Curve";
            tooltipProvider.SetToolTipImage(mnuDisplayModeAttenuationCurve, null);
            mnuDisplayModeAttenuationCurve.Click += new System.EventHandler(mnuDisplayModeAttenuationCurve_Click);
            // 
            // mnuDisplayModeIndependent
            // 
            mnuDisplayModeIndependent.Image = global::ZennoRia.Properties.Resources.AScanDisplayModeOverlay;
            mnuDisplayModeIndependent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuDisplayModeIndependent.Name = "mnuDisplayModeIndependent";
            mnuDisplayModeIndependent.Size = new System.Drawing.Size(184, 22);
            mnuDisplayModeIndependent.Text = "Independent";
            tooltipProvider.SetToolTipImage(mnuDisplayModeIndependent, null);
            mnuDisplayModeIndependent.Visible = false;
            mnuDisplayModeIndependent.Click += new System.EventHandler(mnuDisplayModeIndependent_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(5, 43);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(104, 13);
            label3.TabIndex = 2;
            label3.Text = "$1789 Display Mode";
            tooltipProvider.SetToolTip(this.label3, "$1776");
            tooltipProvider.SetToolTipImage(label3, null);
            // 
            // spinRange
            // 
            spinRange.AllowMouseScrollWheel = true;
            spinRange.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            spinRange.CaptionWidth = 90;
            spinRange.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Numeric;
            spinRange.FillVisible = true;
            spinRange.Format = "0.00";
            spinRange.HardMax = 1E+07F;
            spinRange.HardMin = -1E+07F;
            spinRange.HideDisabledText = false;
            spinRange.Image = null;
            spinRange.Increment = 1F;
            spinRange.Key = null;
            spinRange.Location = new System.Drawing.Point(5, 120);
            spinRange.Max = 280F;
            spinRange.MaximumSize = new System.Drawing.Size(99100, 15);
            spinRange.Min = 1F;
            spinRange.MinimumSize = new System.Drawing.Size(100, 15);
            spinRange.Name = "spinRange";
            spinRange.OverrideMax = true;
            spinRange.ScaleValue = 50F;
            spinRange.ShowDisabledValue = true;
            spinRange.Size = new System.Drawing.Size(280, 15);
            spinRange.TabIndex = 13;
            spinRange.Text = "$1838 Range";
            spinRange.TicSpace = 0F;
            tooltipProvider.SetToolTip(this.spinRange, "$1837");
            tooltipProvider.SetToolTipImage(spinRange, null);
            spinRange.UnitLabel = "mm";
            spinRange.UnitMode = SYTAREX.UI.UnitModes.Length;
            spinRange.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            spinRange.UnitWidth = 20;
            spinRange.Value = 50F;
            spinRange.ValueCM = 5F;
            spinRange.ValueDM = 0.5F;
            spinRange.ValueFT = 0.164042F;
            spinRange.ValueIN = 1.968505F;
            spinRange.ValueM = 0.05F;
            spinRange.ValueMM = 50F;
            spinRange.Visible = false;
            spinRange.Changed += new System.EventHandler(spinRange_Changed);
            // 
            // chart
            // 
            chart.AScanDisplayMode = TelmeTra.AScanDisplayModes.Signal;
            chart.AutoRefresh = false;
            chart.AutoRefreshInterval = 100;
            chart.BackColor = System.Drawing.Color.Silver;
            chart.BeamsPerElement = 20000;
            chart.ChartMargin = new System.Windows.Forms.Padding(40, 20, 15, 40);
            chart.ContextMenuStrip = menuChart;
            chart.Dock = System.Windows.Forms.DockStyle.Fill;
            chart.Gain = 20F;
            chart.Grass = 5F;
            chart.Location = new System.Drawing.Point(0, 0);
            chart.Name = "chart";
            chart.PulseChargePercent = 25;
            chart.PulseNumberOfRings = 3;
            chart.PulsePolarityPositive = true;
            chart.PulseWidth = 100;
            chart.Rectified = false;
            chart.ScaleX = 1F;
            chart.ScaleY = 1F;
            chart.ShapeSpread = false;
            chart.ShowGridX = true;
            chart.ShowGridY = true;
            chart.Size = new System.Drawing.Size(480, 900);
            chart.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            chart.TabIndex = 1;
            chart.TimebaseMax_ns = 100000;
            chart.TimeDistanceMode = TelmeTra.AScanTimeDistanceModes.Time;
            tooltipProvider.SetToolTipImage(chart, null);
            chart.UseGate = false;
            chart.UseInches = false;
            chart.UseMaterialAttenuation = true;
            chart.Velocity = 0D;
            // 
            // menuChart
            // 
            menuChart.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            menuChart.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnuChartFitSignal});
            menuChart.Name = "menuChart";
            menuChart.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            menuChart.Size = new System.Drawing.Size(129, 26);
            tooltipProvider.SetToolTipImage(menuChart, null);
            // 
            // mnuChartFitSignal
            // 
            mnuChartFitSignal.Image = global::ZennoRia.Properties.Resources.ZoomFit;
            mnuChartFitSignal.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuChartFitSignal.Name = "mnuChartFitSignal";
            mnuChartFitSignal.Size = new System.Drawing.Size(128, 22);
            mnuChartFitSignal.Text = "Fit Signal";
            tooltipProvider.SetToolTipImage(mnuChartFitSignal, null);
            mnuChartFitSignal.Click += new System.EventHandler(mnuChartFitSignal_Click);
            // 
            // helpProvider
            // 
            helpProvider.HelpNamespace = "ZennoRia.chm";

            // 
            // mnuWaveType
            // 
            mnuWaveType.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            mnuWaveType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            mnuWaveTypeSine,
            mnuWaveTypeSquare});
            mnuWaveType.Name = "mnuWaveType";
            mnuWaveType.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Match;
            mnuWaveType.Size = new System.Drawing.Size(119, 48);
            mnuWaveType.Text = "Sine";
            tooltipProvider.SetToolTipImage(mnuWaveType, null);
            // 
            // mnuWaveTypeSine
            // 
            mnuWaveTypeSine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuWaveTypeSine.Name = "mnuWaveTypeSine";
            mnuWaveTypeSine.Size = new System.Drawing.Size(118, 22);
            mnuWaveTypeSine.Text = "Sine";
            tooltipProvider.SetToolTipImage(mnuWaveTypeSine, null);
            // 
            // mnuWaveTypeSquare
            // 
            mnuWaveTypeSquare.Image = global::ZennoRia.Properties.Resources.Square;
            mnuWaveTypeSquare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            mnuWaveTypeSquare.Name = "mnuWaveTypeSquare";
            mnuWaveTypeSquare.Size = new System.Drawing.Size(118, 22);
            mnuWaveTypeSquare.Text = "Square";
            tooltipProvider.SetToolTipImage(mnuWaveTypeSquare, null);

            tooltipProvider.InitialDelay = 1000;
            tooltipProvider.ShowDelay = 10000;
            // 
            // frmAScan
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(773, 900);
            Controls.Add(split);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            HelpButton = true;
            helpProvider.SetHelpKeyword(this, "ZennoRia_A-Scan.htm");
            helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            MinimumSize = new System.Drawing.Size(587, 313);
            Name = "frmAScan";
            helpProvider.SetShowHelp(this, true);
            ShowInTaskbar = false;
            Text = "$1805 A-Scan";
            tooltipProvider.SetToolTipImage(this, null);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmAScan_FormClosing);
            Load += new System.EventHandler(frmAScan_Load);
            split.Panel1.ResumeLayout(false);
            split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(split)).EndInit();
            split.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBoxSimulation.ResumeLayout(false);
            plasticToolStrip1.ResumeLayout(false);
            plasticToolStrip1.PerformLayout();
            groupDisplay.ResumeLayout(false);
            groupDisplay.PerformLayout();
            mnuTimeAxis.ResumeLayout(false);
            plasticToolStrip3.ResumeLayout(false);
            plasticToolStrip3.PerformLayout();
            mnuShowGrid.ResumeLayout(false);
            mnuDisplayMode.ResumeLayout(false);
            menuChart.ResumeLayout(false);
            mnuWaveType.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
