namespace ZennoRia.UTObjects.TOFD
{
    partial class TOFDProbeEditPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected SYTAREX.UI.Graphite.SpinSlider valWedgeElevation;
        private SYTAREX.UI.Plastic.ToolButton cmdCrossOver;
        protected SYTAREX.UI.Graphite.SpinSlider valBackwallDepth;
        private System.Windows.Forms.ContextMenuStrip menuCrossover;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        protected SYTAREX.UI.Graphite.SpinSlider valPCS;
        protected SYTAREX.UI.Plastic.ToolButton cmdTransverseAngleType2;
        protected System.Windows.Forms.ContextMenuStrip dropdownTransverseAngle;
        private System.Windows.Forms.ToolStripMenuItem probeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wedgeToolStripMenuItem;
        protected SYTAREX.UI.Graphite.SpinSlider valCrossoverDepth;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.valWedgeElevation = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCrossoverDepth = new SYTAREX.UI.Graphite.SpinSlider();
            this.cmdCrossOver = new SYTAREX.UI.Plastic.ToolButton();
            this.menuCrossover = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.valBackwallDepth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valPCS = new SYTAREX.UI.Graphite.SpinSlider();
            this.cmdTransverseAngleType2 = new SYTAREX.UI.Plastic.ToolButton();
            this.dropdownTransverseAngle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.probeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wedgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCrossover.SuspendLayout();
            this.dropdownTransverseAngle.SuspendLayout();
            this.SuspendLayout();
            // 
            // valAngleOffset
            // 
            this.valAngleOffset.Location = new System.Drawing.Point(4, 112);
            this.valAngleOffset.Size = new System.Drawing.Size(346, 15);
            this.valAngleOffset.Visible = false;
            // 
            // valFrontPosition
            // 
            this.valFrontPosition.Image = global::ZennoRia.Properties.Resources.ProbePCS;
            this.valFrontPosition.Location = new System.Drawing.Point(4, 55);
            this.valFrontPosition.Size = new System.Drawing.Size(346, 15);
            this.valFrontPosition.TabIndex = 0;
            // 
            // valTopPosition
            // 
            this.valTopPosition.Location = new System.Drawing.Point(4, 93);
            this.valTopPosition.Size = new System.Drawing.Size(346, 15);
            this.valTopPosition.TabIndex = 2;
            // 
            // valFrontY
            // 
            this.valFrontY.Location = new System.Drawing.Point(4, 74);
            this.valFrontY.Size = new System.Drawing.Size(346, 15);
            this.valFrontY.Visible = false;
            // 
            // infoTip
            // 
            this.infoTip.Location = new System.Drawing.Point(334, 3);
            // 
            // valTransverseAngle
            // 
            this.valTransverseAngle.Location = new System.Drawing.Point(4, 169);
            this.valTransverseAngle.Size = new System.Drawing.Size(346, 15);
            // 
            // valWedgeElevation
            // 
            this.valWedgeElevation.AllowMouseScrollWheel = true;
            this.valWedgeElevation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valWedgeElevation.BackColor = System.Drawing.Color.Transparent;
            this.valWedgeElevation.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWedgeElevation.CaptionWidth = 60;
            this.valWedgeElevation.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.MeasurementStyle;
            this.valWedgeElevation.FillVisible = true;
            this.valWedgeElevation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valWedgeElevation.Format = "0.00";
            this.valWedgeElevation.Image = global::ZennoRia.Properties.Resources.ProbeTOFDOffset;
            this.valWedgeElevation.HardMax = 1E+07F;
            this.valWedgeElevation.HardMin = -1E+07F;
            this.valWedgeElevation.HideDisabledText = false;
            this.valWedgeElevation.Increment = 1F;
            this.valWedgeElevation.Key = null;
            this.valWedgeElevation.Location = new System.Drawing.Point(3, 74);
            this.valWedgeElevation.Max = 40F;
            this.valWedgeElevation.MaximumSize = new System.Drawing.Size(500, 15);
            this.valWedgeElevation.Min = -40F;
            this.valWedgeElevation.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWedgeElevation.Name = "valWedgeElevation";
            this.valWedgeElevation.OverrideMax = true;
            this.valWedgeElevation.ScaleValue = 0F;
            this.valWedgeElevation.ShowDisabledValue = true;
            this.valWedgeElevation.Size = new System.Drawing.Size(347, 15);
            this.valWedgeElevation.TabIndex = 1;
            this.valWedgeElevation.Text = null;
            this.valWedgeElevation.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valWedgeElevation, "$1562 Elevation Offset");
            this.toolTips.SetToolTipImage(this.valWedgeElevation, null);
            this.valWedgeElevation.UnitLabel = "mm";
            this.valWedgeElevation.UnitMode = SYTAREX.UI.UnitModes.MM;
            this.valWedgeElevation.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWedgeElevation.UnitWidth = 23;
            this.valWedgeElevation.Value = 0F;
            this.valWedgeElevation.ValueCM = 0F;
            this.valWedgeElevation.ValueDM = 0F;
            this.valWedgeElevation.ValueFT = 0F;
            this.valWedgeElevation.ValueIN = 0F;
            this.valWedgeElevation.ValueM = 0F;
            this.valWedgeElevation.ValueMM = 0F;
            this.valWedgeElevation.Changed += new System.EventHandler(this.valWedgeElevation_Changed);
            // 
            // valCrossoverDepth
            // 
            this.valCrossoverDepth.AllowMouseScrollWheel = true;
            this.valCrossoverDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valCrossoverDepth.BackColor = System.Drawing.Color.Transparent;
            this.valCrossoverDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCrossoverDepth.CaptionWidth = 60;
            this.valCrossoverDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.MeasurementStyle;
            this.valCrossoverDepth.FillVisible = true;
            this.valCrossoverDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valCrossoverDepth.Format = "0.00";
            this.valCrossoverDepth.Image = null;
            this.valCrossoverDepth.HardMax = 1E+07F;
            this.valCrossoverDepth.HardMin = -1E+07F;
            this.valCrossoverDepth.HideDisabledText = false;
            this.valCrossoverDepth.Increment = 1F;
            this.valCrossoverDepth.Key = null;
            this.valCrossoverDepth.Location = new System.Drawing.Point(23, 112);
            this.valCrossoverDepth.Max = 40F;
            this.valCrossoverDepth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valCrossoverDepth.Min = 0F;
            this.valCrossoverDepth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCrossoverDepth.Name = "valCrossoverDepth";
            this.valCrossoverDepth.OverrideMax = true;
            this.valCrossoverDepth.ScaleValue = 10F;
            this.valCrossoverDepth.ShowDisabledValue = true;
            this.valCrossoverDepth.Size = new System.Drawing.Size(327, 15);
            this.valCrossoverDepth.TabIndex = 5;
            this.valCrossoverDepth.Text = null;
            this.valCrossoverDepth.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valCrossoverDepth, "$1449 Crossover Depth");
            this.toolTips.SetToolTipImage(this.valCrossoverDepth, null);
            this.valCrossoverDepth.UnitLabel = "mm";
            this.valCrossoverDepth.UnitMode = SYTAREX.UI.UnitModes.MM;
            this.valCrossoverDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCrossoverDepth.UnitWidth = 23;
            this.valCrossoverDepth.Value = 10F;
            this.valCrossoverDepth.ValueCM = 1F;
            this.valCrossoverDepth.ValueDM = 0.1F;
            this.valCrossoverDepth.ValueFT = 0.0328084F;
            this.valCrossoverDepth.ValueIN = 0.393701F;
            this.valCrossoverDepth.ValueM = 0.01F;
            this.valCrossoverDepth.ValueMM = 10F;
            this.valCrossoverDepth.Changed += new System.EventHandler(this.valCrossoverDepth_Changed);
            // 
            // cmdCrossOver
            // 
            this.cmdCrossOver.BackColor = System.Drawing.Color.Transparent;
            this.cmdCrossOver.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Filled;
            this.cmdCrossOver.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.NormalAndDrop;
            this.cmdCrossOver.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Standard;
            this.cmdCrossOver.Checked = false;
            this.cmdCrossOver.CustomDraw = null;
            this.cmdCrossOver.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdCrossOver.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdCrossOver.DropDownControl = null;
            this.cmdCrossOver.DropDownMenu = this.menuCrossover;
            this.cmdCrossOver.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdCrossOver.Image = global::ZennoRia.Properties.Resources.ProbeTOFDCrossoverDepth;
            this.cmdCrossOver.Location = new System.Drawing.Point(-1, 106);
            this.cmdCrossOver.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCrossOver.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdCrossOver.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdCrossOver.Name = "cmdCrossOver";
            this.cmdCrossOver.ShowArrow = true;
            this.cmdCrossOver.ShowDisabledBackground = false;
            this.cmdCrossOver.Size = new System.Drawing.Size(24, 22);
            this.cmdCrossOver.TabIndex = 3;
            this.cmdCrossOver.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Centered;
            this.toolTips.SetToolTip(this.cmdCrossOver, "$1449 Crossover Depth");
            this.toolTips.SetToolTipImage(this.cmdCrossOver, null);
            // 
            // menuCrossover
            // 
            this.menuCrossover.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.menuCrossover.Name = "menuCrossover";
            this.menuCrossover.Size = new System.Drawing.Size(150, 92);
            this.toolTips.SetToolTipImage(this.menuCrossover, null);
            // 
            // toolStripMenuItem
            // 
            this.toolStripMenuItem.Name = "toolStripMenuItem";
            this.toolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.toolStripMenuItem.Tag = "20";
            this.toolStripMenuItem.Text = "20% crossover";
            this.toolTips.SetToolTipImage(this.toolStripMenuItem, null);
            this.toolStripMenuItem.Click += new System.EventHandler(this.SetCrossover);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 22);
            this.toolStripMenuItem1.Tag = "66";
            this.toolStripMenuItem1.Text = "66% crossover";
            this.toolTips.SetToolTipImage(this.toolStripMenuItem1, null);
            this.toolStripMenuItem1.Click += new System.EventHandler(this.SetCrossover);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 22);
            this.toolStripMenuItem2.Tag = "75";
            this.toolStripMenuItem2.Text = "75% crossover";
            this.toolTips.SetToolTipImage(this.toolStripMenuItem2, null);
            this.toolStripMenuItem2.Click += new System.EventHandler(this.SetCrossover);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 22);
            this.toolStripMenuItem3.Tag = "90";
            this.toolStripMenuItem3.Text = "90% crossover";
            this.toolTips.SetToolTipImage(this.toolStripMenuItem3, null);
            this.toolStripMenuItem3.Click += new System.EventHandler(this.SetCrossover);
            // 
            // valBackwallDepth
            // 
            this.valBackwallDepth.AllowMouseScrollWheel = true;
            this.valBackwallDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valBackwallDepth.BackColor = System.Drawing.Color.Transparent;
            this.valBackwallDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valBackwallDepth.CaptionWidth = 60;
            this.valBackwallDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.MeasurementStyle;
            this.valBackwallDepth.FillVisible = true;
            this.valBackwallDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valBackwallDepth.Format = "0.00";
            this.valBackwallDepth.Image = global::ZennoRia.Properties.Resources.ProbeTOFDBackWall;
            this.valBackwallDepth.HardMax = 1E+07F;
            this.valBackwallDepth.HardMin = -1E+07F;
            this.valBackwallDepth.HideDisabledText = false;
            this.valBackwallDepth.Increment = 1F;
            this.valBackwallDepth.Key = null;
            this.valBackwallDepth.Location = new System.Drawing.Point(3, 150);
            this.valBackwallDepth.Margin = new System.Windows.Forms.Padding(2);
            this.valBackwallDepth.Max = 100F;
            this.valBackwallDepth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valBackwallDepth.Min = 0F;
            this.valBackwallDepth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valBackwallDepth.Name = "valBackwallDepth";
            this.valBackwallDepth.OverrideMax = true;
            this.valBackwallDepth.ScaleValue = 20F;
            this.valBackwallDepth.ShowDisabledValue = true;
            this.valBackwallDepth.Size = new System.Drawing.Size(347, 15);
            this.valBackwallDepth.TabIndex = 6;
            this.valBackwallDepth.Text = null;
            this.valBackwallDepth.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valBackwallDepth, "$1564 Backwall Depth");
            this.toolTips.SetToolTipImage(this.valBackwallDepth, null);
            this.valBackwallDepth.UnitLabel = "mm";
            this.valBackwallDepth.UnitMode = SYTAREX.UI.UnitModes.MM;
            this.valBackwallDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valBackwallDepth.UnitWidth = 23;
            this.valBackwallDepth.Value = 20F;
            this.valBackwallDepth.ValueCM = 2F;
            this.valBackwallDepth.ValueDM = 0.2F;
            this.valBackwallDepth.ValueFT = 0.0656168F;
            this.valBackwallDepth.ValueIN = 0.787402F;
            this.valBackwallDepth.ValueM = 0.02F;
            this.valBackwallDepth.ValueMM = 20F;
            this.valBackwallDepth.Changed += new System.EventHandler(this.valBackwallDepth_Changed);
            // 
            // valPCS
            // 
            this.valPCS.AllowMouseScrollWheel = true;
            this.valPCS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valPCS.BackColor = System.Drawing.Color.Transparent;
            this.valPCS.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valPCS.CaptionWidth = 60;
            this.valPCS.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.MeasurementStyle;
            this.valPCS.FillVisible = true;
            this.valPCS.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valPCS.Format = "0.00";
            this.valPCS.Image = global::ZennoRia.Properties.Resources.ProbePCS;
            this.valPCS.HardMax = 1E+07F;
            this.valPCS.HardMin = -1E+07F;
            this.valPCS.HideDisabledText = false;
            this.valPCS.Increment = 1F;
            this.valPCS.Key = null;
            this.valPCS.Location = new System.Drawing.Point(4, 131);
            this.valPCS.Margin = new System.Windows.Forms.Padding(2);
            this.valPCS.Max = 100F;
            this.valPCS.MaximumSize = new System.Drawing.Size(500, 15);
            this.valPCS.Min = 0F;
            this.valPCS.MinimumSize = new System.Drawing.Size(30, 15);
            this.valPCS.Name = "valPCS";
            this.valPCS.OverrideMax = true;
            this.valPCS.ScaleValue = 23F;
            this.valPCS.ShowDisabledValue = true;
            this.valPCS.Size = new System.Drawing.Size(347, 15);
            this.valPCS.TabIndex = 8;
            this.valPCS.Text = null;
            this.valPCS.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valPCS, "$1193 Probe Center Spacing (PCS)");
            this.toolTips.SetToolTipImage(this.valPCS, null);
            this.valPCS.UnitLabel = "mm";
            this.valPCS.UnitMode = SYTAREX.UI.UnitModes.MM;
            this.valPCS.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valPCS.UnitWidth = 23;
            this.valPCS.Value = 23F;
            this.valPCS.ValueCM = 2.3F;
            this.valPCS.ValueDM = 0.23F;
            this.valPCS.ValueFT = 0.07545932F;
            this.valPCS.ValueIN = 0.9055123F;
            this.valPCS.ValueM = 0.023F;
            this.valPCS.ValueMM = 23F;
            this.valPCS.Changed += new System.EventHandler(this.valPCS_Changed);
            // 
            // cmdTransverseAngleType2
            // 
            this.cmdTransverseAngleType2.BackColor = System.Drawing.Color.Transparent;
            this.cmdTransverseAngleType2.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Filled;
            this.cmdTransverseAngleType2.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.NormalAndDrop;
            this.cmdTransverseAngleType2.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Standard;
            this.cmdTransverseAngleType2.Checked = false;
            this.cmdTransverseAngleType2.CustomDraw = null;
            this.cmdTransverseAngleType2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdTransverseAngleType2.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdTransverseAngleType2.DropDownControl = null;
            this.cmdTransverseAngleType2.DropDownMenu = this.dropdownTransverseAngle;
            this.cmdTransverseAngleType2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdTransverseAngleType2.Image = global::ZennoRia.Properties.Resources.ProbeAngleTransverse0;
            this.cmdTransverseAngleType2.Location = new System.Drawing.Point(-1, 166);
            this.cmdTransverseAngleType2.Margin = new System.Windows.Forms.Padding(2);
            this.cmdTransverseAngleType2.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdTransverseAngleType2.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdTransverseAngleType2.Name = "cmdTransverseAngleType2";
            this.cmdTransverseAngleType2.ShowArrow = true;
            this.cmdTransverseAngleType2.ShowDisabledBackground = false;
            this.cmdTransverseAngleType2.Size = new System.Drawing.Size(24, 22);
            this.cmdTransverseAngleType2.TabIndex = 11;
            this.cmdTransverseAngleType2.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Centered;
            this.toolTips.SetToolTipImage(this.cmdTransverseAngleType2, null);
            // 
            // dropdownTransverseAngle
            // 
            this.dropdownTransverseAngle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.probeToolStripMenuItem,
            this.wedgeToolStripMenuItem});
            this.dropdownTransverseAngle.Name = "dropdownTransverseAngle";
            this.dropdownTransverseAngle.Size = new System.Drawing.Size(173, 70);
            this.toolTips.SetToolTipImage(this.dropdownTransverseAngle, null);
            // 
            // probeToolStripMenuItem
            // 
            this.probeToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.ProbeAngleTransverse;
            this.probeToolStripMenuItem.Name = "probeToolStripMenuItem";
            this.probeToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.probeToolStripMenuItem.Text = "$2305 Probe Front";
            this.toolTips.SetToolTipImage(this.probeToolStripMenuItem, null);
            this.probeToolStripMenuItem.Click += new System.EventHandler(this.probeToolStripMenuItem_Click);
            // 
            // wedgeToolStripMenuItem
            // 
            this.wedgeToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.ProbeAngleTransverse0;
            this.wedgeToolStripMenuItem.Name = "wedgeToolStripMenuItem";
            this.wedgeToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.wedgeToolStripMenuItem.Text = "$2306 Weld Center";
            this.toolTips.SetToolTipImage(this.wedgeToolStripMenuItem, null);
            this.wedgeToolStripMenuItem.Click += new System.EventHandler(this.weldToolStripMenuItem_Click);
            // 
            // TOFDProbeEditPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(233)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.cmdTransverseAngleType2);
            this.Controls.Add(this.valPCS);
            this.Controls.Add(this.valBackwallDepth);
            this.Controls.Add(this.cmdCrossOver);
            this.Controls.Add(this.valWedgeElevation);
            this.Controls.Add(this.valCrossoverDepth);
            this.MaximumSize = new System.Drawing.Size(353, 190);
            this.Name = "TOFDProbeEditPanel";
            this.Size = new System.Drawing.Size(353, 190);
            this.toolTips.SetToolTipImage(this, null);
            this.Controls.SetChildIndex(this.cmdTransverseAngleType, 0);
            this.Controls.SetChildIndex(this.valCrossoverDepth, 0);
            this.Controls.SetChildIndex(this.valWedgeElevation, 0);
            this.Controls.SetChildIndex(this.cmdCrossOver, 0);
            this.Controls.SetChildIndex(this.valBackwallDepth, 0);
            this.Controls.SetChildIndex(this.valPCS, 0);
            this.Controls.SetChildIndex(this.valTransverseAngle, 0);
            this.Controls.SetChildIndex(this.infoTip, 0);
            this.Controls.SetChildIndex(this.valFrontY, 0);
            this.Controls.SetChildIndex(this.valTopPosition, 0);
            this.Controls.SetChildIndex(this.valFrontPosition, 0);
            this.Controls.SetChildIndex(this.valAngleOffset, 0);
            this.Controls.SetChildIndex(this.cmdTransverseAngleType2, 0);
            this.menuCrossover.ResumeLayout(false);
            this.dropdownTransverseAngle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
