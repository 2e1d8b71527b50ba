#pragma warning disable 1591

namespace ZennoRia.UTObjects.Base
{
    partial class ProbePropertiesPopup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProbePropertiesPopup));
            this.valAngleOffset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFrontPosition = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFrontY = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTopPosition = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdProbeProperties = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdProbeClone = new System.Windows.Forms.ToolStripButton();
            this.cmdProbeDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdRename = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.cmdProbeOpen = new System.Windows.Forms.ToolStripButton();
            this.cmdProbeSave = new System.Windows.Forms.ToolStripButton();
            this.cmdMoveProbeLeft = new System.Windows.Forms.ToolStripButton();
            this.cmdMoveProbeRight = new System.Windows.Forms.ToolStripButton();
            this.toggleBar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.optProbeVisible = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.optShowProbeLabel = new System.Windows.Forms.ToolStripButton();
            this.optShowWedgePartNumber = new System.Windows.Forms.ToolStripButton();
            this.optShowTransducerPartNumber = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripSeparator();
            this.optShowDimWedge = new System.Windows.Forms.ToolStripButton();
            this.optShowDimPosition = new System.Windows.Forms.ToolStripButton();
            this.sepTOFD = new System.Windows.Forms.ToolStripSeparator();
            this.optTOFDShowCrossover = new System.Windows.Forms.ToolStripButton();
            this.optTOFDDeadZone = new System.Windows.Forms.ToolStripButton();
            this.optTOFDResolution = new System.Windows.Forms.ToolStripButton();
            this.optTOFDLocusCurve = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.optMirrorProbe = new System.Windows.Forms.ToolStripButton();
            this.optPin = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuPinNone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPinOD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPinID = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.infoTip = new SYTAREX.UI.Popups.InfoTip();
            this.valTransverseAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolbar.SuspendLayout();
            this.toggleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // valAngleOffset
            // 
            this.valAngleOffset.AllowMouseScrollWheel = true;
            this.valAngleOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAngleOffset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngleOffset.CaptionWidth = 100;
            this.valAngleOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            this.valAngleOffset.FillVisible = true;
            this.valAngleOffset.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valAngleOffset.Format = "0.00";
            this.valAngleOffset.HardMax = 10000000F;
            this.valAngleOffset.HardMin = -10000000F;
            this.valAngleOffset.HideDisabledText = false;
            this.valAngleOffset.Image = global::ZennoRia.Properties.Resources.ProbeAngle;
            this.valAngleOffset.Increment = 1F;
            this.valAngleOffset.Key = null;
            this.valAngleOffset.Location = new System.Drawing.Point(2, 111);
            this.valAngleOffset.Margin = new System.Windows.Forms.Padding(2);
            this.valAngleOffset.Max = 180F;
            this.valAngleOffset.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngleOffset.Min = -180F;
            this.valAngleOffset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngleOffset.Name = "valAngleOffset";
            this.valAngleOffset.OverrideMax = true;
            this.valAngleOffset.ScaleValue = 0F;
            this.valAngleOffset.ShowDisabledValue = true;
            this.valAngleOffset.Size = new System.Drawing.Size(358, 15);
            this.valAngleOffset.TabIndex = 4;
            this.valAngleOffset.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valAngleOffset, "$1346 Probe Rotation");
            this.toolTips.SetToolTipImage(this.valAngleOffset, null);
            this.valAngleOffset.UnitLabel = "°";
            this.valAngleOffset.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngleOffset.UnitSystem = SYTAREX.Services.UnitsSystems.UseStatic;
            this.valAngleOffset.UnitWidth = 25;
            this.valAngleOffset.Value = 0F;
            this.valAngleOffset.ValueCM = 0F;
            this.valAngleOffset.ValueDM = 0F;
            this.valAngleOffset.ValueFT = 0F;
            this.valAngleOffset.ValueIN = 0F;
            this.valAngleOffset.ValueM = 0F;
            this.valAngleOffset.ValueMM = 0F;
            this.valAngleOffset.Changed += new System.EventHandler(this.valAngleOffset_Changed);
            // 
            // valFrontPosition
            // 
            this.valFrontPosition.AllowMouseScrollWheel = true;
            this.valFrontPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valFrontPosition.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFrontPosition.CaptionWidth = 100;
            this.valFrontPosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            this.valFrontPosition.FillVisible = true;
            this.valFrontPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valFrontPosition.Format = "0.00";
            this.valFrontPosition.HardMax = 10000000F;
            this.valFrontPosition.HardMin = -10000000F;
            this.valFrontPosition.HideDisabledText = false;
            this.valFrontPosition.Image = global::ZennoRia.Properties.Resources.ProbePosition;
            this.valFrontPosition.Increment = 1F;
            this.valFrontPosition.Key = null;
            this.valFrontPosition.Location = new System.Drawing.Point(3, 54);
            this.valFrontPosition.Margin = new System.Windows.Forms.Padding(2);
            this.valFrontPosition.Max = 200F;
            this.valFrontPosition.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFrontPosition.Min = -200F;
            this.valFrontPosition.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFrontPosition.Name = "valFrontPosition";
            this.valFrontPosition.OverrideMax = true;
            this.valFrontPosition.ScaleValue = -30F;
            this.valFrontPosition.ShowDisabledValue = true;
            this.valFrontPosition.Size = new System.Drawing.Size(358, 15);
            this.valFrontPosition.TabIndex = 1;
            this.valFrontPosition.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valFrontPosition, "$1037 Probe Index Position ");
            this.toolTips.SetToolTipImage(this.valFrontPosition, null);
            this.valFrontPosition.UnitLabel = "mm";
            this.valFrontPosition.UnitMode = SYTAREX.UI.UnitModes.Normal;
            this.valFrontPosition.UnitSystem = SYTAREX.Services.UnitsSystems.UseStatic;
            this.valFrontPosition.UnitWidth = 25;
            this.valFrontPosition.Value = -30F;
            this.valFrontPosition.ValueCM = -3F;
            this.valFrontPosition.ValueDM = -0.3F;
            this.valFrontPosition.ValueFT = -0.09842522F;
            this.valFrontPosition.ValueIN = -1.181103F;
            this.valFrontPosition.ValueM = -0.03F;
            this.valFrontPosition.ValueMM = -30F;
            this.valFrontPosition.Changed += new System.EventHandler(this.valFrontPosition_Changed);
            // 
            // valFrontY
            // 
            this.valFrontY.AllowMouseScrollWheel = true;
            this.valFrontY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valFrontY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFrontY.CaptionWidth = 100;
            this.valFrontY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            this.valFrontY.FillVisible = true;
            this.valFrontY.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valFrontY.Format = "0.00";
            this.valFrontY.HardMax = 10000000F;
            this.valFrontY.HardMin = -10000000F;
            this.valFrontY.HideDisabledText = false;
            this.valFrontY.Image = global::ZennoRia.Properties.Resources.ProbePositionElevation;
            this.valFrontY.Increment = 1F;
            this.valFrontY.Key = null;
            this.valFrontY.Location = new System.Drawing.Point(2, 73);
            this.valFrontY.Margin = new System.Windows.Forms.Padding(2);
            this.valFrontY.Max = 50F;
            this.valFrontY.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFrontY.Min = -50F;
            this.valFrontY.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFrontY.Name = "valFrontY";
            this.valFrontY.OverrideMax = true;
            this.valFrontY.ScaleValue = 0F;
            this.valFrontY.ShowDisabledValue = true;
            this.valFrontY.Size = new System.Drawing.Size(358, 15);
            this.valFrontY.TabIndex = 2;
            this.valFrontY.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valFrontY, "$1345 Probe Vertical Position ");
            this.toolTips.SetToolTipImage(this.valFrontY, null);
            this.valFrontY.UnitLabel = "mm";
            this.valFrontY.UnitMode = SYTAREX.UI.UnitModes.Normal;
            this.valFrontY.UnitSystem = SYTAREX.Services.UnitsSystems.UseStatic;
            this.valFrontY.UnitWidth = 25;
            this.valFrontY.Value = 0F;
            this.valFrontY.ValueCM = 0F;
            this.valFrontY.ValueDM = 0F;
            this.valFrontY.ValueFT = 0F;
            this.valFrontY.ValueIN = 0F;
            this.valFrontY.ValueM = 0F;
            this.valFrontY.ValueMM = 0F;
            this.valFrontY.Changed += new System.EventHandler(this.valFrontY_Changed);
            // 
            // valTopPosition
            // 
            this.valTopPosition.AllowMouseScrollWheel = true;
            this.valTopPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTopPosition.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTopPosition.CaptionWidth = 100;
            this.valTopPosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            this.valTopPosition.FillVisible = true;
            this.valTopPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTopPosition.Format = "0.00";
            this.valTopPosition.HardMax = 10000000F;
            this.valTopPosition.HardMin = -10000000F;
            this.valTopPosition.HideDisabledText = false;
            this.valTopPosition.Image = global::ZennoRia.Properties.Resources.ProbeTopPosition;
            this.valTopPosition.Increment = 1F;
            this.valTopPosition.Key = null;
            this.valTopPosition.Location = new System.Drawing.Point(2, 92);
            this.valTopPosition.Margin = new System.Windows.Forms.Padding(2);
            this.valTopPosition.Max = 200F;
            this.valTopPosition.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTopPosition.Min = -200F;
            this.valTopPosition.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTopPosition.Name = "valTopPosition";
            this.valTopPosition.OverrideMax = true;
            this.valTopPosition.ScaleValue = 0F;
            this.valTopPosition.ShowDisabledValue = true;
            this.valTopPosition.Size = new System.Drawing.Size(358, 15);
            this.valTopPosition.TabIndex = 3;
            this.valTopPosition.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valTopPosition, "$1194 Probe Scan Position ");
            this.toolTips.SetToolTipImage(this.valTopPosition, null);
            this.valTopPosition.UnitLabel = "mm";
            this.valTopPosition.UnitMode = SYTAREX.UI.UnitModes.Normal;
            this.valTopPosition.UnitSystem = SYTAREX.Services.UnitsSystems.UseStatic;
            this.valTopPosition.UnitWidth = 25;
            this.valTopPosition.Value = 0F;
            this.valTopPosition.ValueCM = 0F;
            this.valTopPosition.ValueDM = 0F;
            this.valTopPosition.ValueFT = 0F;
            this.valTopPosition.ValueIN = 0F;
            this.valTopPosition.ValueM = 0F;
            this.valTopPosition.ValueMM = 0F;
            this.valTopPosition.Changed += new System.EventHandler(this.valTopPosition_Changed);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdProbeProperties,
            this.toolStripLabel1,
            this.cmdProbeClone,
            this.cmdProbeDelete,
            this.toolStripLabel2,
            this.cmdRename,
            this.toolStripLabel3,
            this.cmdProbeOpen,
            this.cmdProbeSave,
            this.cmdMoveProbeLeft,
            this.cmdMoveProbeRight});
            this.toolbar.Location = new System.Drawing.Point(0, 159);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.State;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(360, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 5;
            this.toolbar.Text = "plasticToolStrip1";
            this.toolTips.SetToolTipImage(this.toolbar, null);
            // 
            // cmdProbeProperties
            // 
            this.cmdProbeProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdProbeProperties.Image = global::ZennoRia.Properties.Resources.Design;
            this.cmdProbeProperties.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProbeProperties.Name = "cmdProbeProperties";
            this.cmdProbeProperties.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdProbeProperties, "$1119 Probe Configuration");
            this.toolTips.SetToolTipImage(this.cmdProbeProperties, null);
            this.cmdProbeProperties.Click += new System.EventHandler(this.cmdProbeProperties_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel1.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdProbeClone
            // 
            this.cmdProbeClone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdProbeClone.Image = global::ZennoRia.Properties.Resources.CloneProbe;
            this.cmdProbeClone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeClone.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProbeClone.Name = "cmdProbeClone";
            this.cmdProbeClone.Size = new System.Drawing.Size(23, 22);
            this.cmdProbeClone.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdProbeClone, "$1035 Clone Probe");
            this.toolTips.SetToolTipImage(this.cmdProbeClone, null);
            this.cmdProbeClone.Click += new System.EventHandler(this.cmdProbeClone_Click);
            // 
            // cmdProbeDelete
            // 
            this.cmdProbeDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdProbeDelete.Image = global::ZennoRia.Properties.Resources.ProbeDelete;
            this.cmdProbeDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProbeDelete.Name = "cmdProbeDelete";
            this.cmdProbeDelete.Size = new System.Drawing.Size(23, 22);
            this.cmdProbeDelete.Text = "toolStripButton3";
            this.toolTips.SetToolTip(this.cmdProbeDelete, "$1036 Delete probe from drawing");
            this.toolTips.SetToolTipImage(this.cmdProbeDelete, null);
            this.cmdProbeDelete.Click += new System.EventHandler(this.cmdProbeDelete_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel2.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // cmdRename
            // 
            this.cmdRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdRename.Image = global::ZennoRia.Properties.Resources.Rename;
            this.cmdRename.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRename.Name = "cmdRename";
            this.cmdRename.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdRename, "$1431 Rename probe");
            this.toolTips.SetToolTipImage(this.cmdRename, null);
            this.cmdRename.Click += new System.EventHandler(this.cmdRename_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(14, 22);
            this.toolStripLabel3.Text = "  ";
            this.toolTips.SetToolTipImage(this.toolStripLabel3, null);
            // 
            // cmdProbeOpen
            // 
            this.cmdProbeOpen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdProbeOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdProbeOpen.Image = global::ZennoRia.Properties.Resources.FileOpen;
            this.cmdProbeOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProbeOpen.Name = "cmdProbeOpen";
            this.cmdProbeOpen.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdProbeOpen, "$1141 Open probe configuration");
            this.toolTips.SetToolTipImage(this.cmdProbeOpen, null);
            this.cmdProbeOpen.Click += new System.EventHandler(this.cmdProbeOpen_Click);
            // 
            // cmdProbeSave
            // 
            this.cmdProbeSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdProbeSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdProbeSave.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdProbeSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdProbeSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdProbeSave.Name = "cmdProbeSave";
            this.cmdProbeSave.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.cmdProbeSave, "$1142 Save probe configuration");
            this.toolTips.SetToolTipImage(this.cmdProbeSave, null);
            this.cmdProbeSave.Click += new System.EventHandler(this.cmdProbeSave_Click);
            // 
            // cmdMoveProbeLeft
            // 
            this.cmdMoveProbeLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMoveProbeLeft.Image = global::ZennoRia.Properties.Resources.MoveLeft;
            this.cmdMoveProbeLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMoveProbeLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMoveProbeLeft.Name = "cmdMoveProbeLeft";
            this.cmdMoveProbeLeft.Size = new System.Drawing.Size(23, 22);
            this.cmdMoveProbeLeft.Text = "toolStripButton1";
            this.toolTips.SetToolTip(this.cmdMoveProbeLeft, "$1696 Move Probe Left");
            this.toolTips.SetToolTipImage(this.cmdMoveProbeLeft, null);
            this.cmdMoveProbeLeft.Click += new System.EventHandler(this.cmdMoveProbeLeft_Click);
            // 
            // cmdMoveProbeRight
            // 
            this.cmdMoveProbeRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdMoveProbeRight.Image = global::ZennoRia.Properties.Resources.MoveRight;
            this.cmdMoveProbeRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdMoveProbeRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMoveProbeRight.Name = "cmdMoveProbeRight";
            this.cmdMoveProbeRight.Size = new System.Drawing.Size(23, 22);
            this.cmdMoveProbeRight.Text = "toolStripButton2";
            this.toolTips.SetToolTip(this.cmdMoveProbeRight, "$1697 Move Probe Right");
            this.toolTips.SetToolTipImage(this.cmdMoveProbeRight, null);
            this.cmdMoveProbeRight.Click += new System.EventHandler(this.cmdMoveProbeRight_Click);
            // 
            // toggleBar
            // 
            this.toggleBar.AutoSize = false;
            this.toggleBar.BackColor = System.Drawing.Color.Transparent;
            this.toggleBar.ClickThrough = true;
            this.toggleBar.Dock = System.Windows.Forms.DockStyle.None;
            this.toggleBar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toggleBar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toggleBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toggleBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optProbeVisible,
            this.toolStripSeparator1,
            this.optShowProbeLabel,
            this.optShowWedgePartNumber,
            this.optShowTransducerPartNumber,
            this.toolStripLabel5,
            this.optShowDimWedge,
            this.optShowDimPosition,
            this.sepTOFD,
            this.optTOFDShowCrossover,
            this.optTOFDDeadZone,
            this.optTOFDResolution,
            this.optTOFDLocusCurve,
            this.toolStripSeparator5,
            this.optMirrorProbe,
            this.optPin});
            this.toggleBar.Location = new System.Drawing.Point(-1, 23);
            this.toggleBar.Name = "toggleBar";
            this.toggleBar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.State;
            this.toggleBar.OverrideBackground = false;
            this.toggleBar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toggleBar.ShowButtonAlways = true;
            this.toggleBar.ShowDropButtonAlways = true;
            this.toggleBar.ShowItemToolTips = false;
            this.toggleBar.Size = new System.Drawing.Size(362, 30);
            this.toggleBar.SuppressHighlighting = false;
            this.toggleBar.TabIndex = 0;
            this.toggleBar.Text = "plasticToolStrip2";
            this.toolTips.SetToolTipImage(this.toggleBar, null);
            // 
            // optProbeVisible
            // 
            this.optProbeVisible.CheckOnClick = true;
            this.optProbeVisible.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optProbeVisible.Image = global::ZennoRia.Properties.Resources.ProbeVisible;
            this.optProbeVisible.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optProbeVisible.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optProbeVisible.Name = "optProbeVisible";
            this.optProbeVisible.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optProbeVisible, "$1028 Display Probe");
            this.toolTips.SetToolTipImage(this.optProbeVisible, null);
            this.optProbeVisible.Click += new System.EventHandler(this.optProbeVisible_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // optShowProbeLabel
            // 
            this.optShowProbeLabel.CheckOnClick = true;
            this.optShowProbeLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optShowProbeLabel.Image = global::ZennoRia.Properties.Resources.ProbeLabel;
            this.optShowProbeLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optShowProbeLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optShowProbeLabel.Name = "optShowProbeLabel";
            this.optShowProbeLabel.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optShowProbeLabel, "$1032 Display the probe name on the drawing");
            this.toolTips.SetToolTipImage(this.optShowProbeLabel, null);
            this.optShowProbeLabel.Click += new System.EventHandler(this.optShowProbeLabel_Click);
            // 
            // optShowWedgePartNumber
            // 
            this.optShowWedgePartNumber.CheckOnClick = true;
            this.optShowWedgePartNumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optShowWedgePartNumber.Image = global::ZennoRia.Properties.Resources.ProbePartNumber;
            this.optShowWedgePartNumber.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optShowWedgePartNumber.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optShowWedgePartNumber.Name = "optShowWedgePartNumber";
            this.optShowWedgePartNumber.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optShowWedgePartNumber, "$1033 Display the wedge part number on the drawing");
            this.toolTips.SetToolTipImage(this.optShowWedgePartNumber, null);
            this.optShowWedgePartNumber.Click += new System.EventHandler(this.optShowWedgePartNumber_Click);
            // 
            // optShowTransducerPartNumber
            // 
            this.optShowTransducerPartNumber.CheckOnClick = true;
            this.optShowTransducerPartNumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optShowTransducerPartNumber.Image = global::ZennoRia.Properties.Resources.TrasnducerPartNumber;
            this.optShowTransducerPartNumber.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optShowTransducerPartNumber.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optShowTransducerPartNumber.Name = "optShowTransducerPartNumber";
            this.optShowTransducerPartNumber.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optShowTransducerPartNumber, "$1034 Display the transducer part number on the drawing");
            this.toolTips.SetToolTipImage(this.optShowTransducerPartNumber, null);
            this.optShowTransducerPartNumber.Click += new System.EventHandler(this.optShowTransducerPartNumber_Click);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripLabel5, null);
            // 
            // optShowDimWedge
            // 
            this.optShowDimWedge.CheckOnClick = true;
            this.optShowDimWedge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optShowDimWedge.Image = global::ZennoRia.Properties.Resources.DimWedge;
            this.optShowDimWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optShowDimWedge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optShowDimWedge.Name = "optShowDimWedge";
            this.optShowDimWedge.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optShowDimWedge, "$1030 Display wedge dimensions");
            this.toolTips.SetToolTipImage(this.optShowDimWedge, null);
            this.optShowDimWedge.Click += new System.EventHandler(this.optShowDimWedge_Click);
            // 
            // optShowDimPosition
            // 
            this.optShowDimPosition.CheckOnClick = true;
            this.optShowDimPosition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optShowDimPosition.Image = global::ZennoRia.Properties.Resources.DimPosition;
            this.optShowDimPosition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optShowDimPosition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optShowDimPosition.Name = "optShowDimPosition";
            this.optShowDimPosition.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optShowDimPosition, "$1031 Display wedge position dimension");
            this.toolTips.SetToolTipImage(this.optShowDimPosition, null);
            this.optShowDimPosition.Click += new System.EventHandler(this.optShowDimPosition_Click);
            // 
            // sepTOFD
            // 
            this.sepTOFD.Name = "sepTOFD";
            this.sepTOFD.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.sepTOFD, null);
            this.sepTOFD.Visible = false;
            // 
            // optTOFDShowCrossover
            // 
            this.optTOFDShowCrossover.Checked = true;
            this.optTOFDShowCrossover.CheckOnClick = true;
            this.optTOFDShowCrossover.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optTOFDShowCrossover.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optTOFDShowCrossover.Image = global::ZennoRia.Properties.Resources.tofdCrossOver;
            this.optTOFDShowCrossover.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optTOFDShowCrossover.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optTOFDShowCrossover.Name = "optTOFDShowCrossover";
            this.optTOFDShowCrossover.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optTOFDShowCrossover, "$1191 Show crossover dimensions");
            this.toolTips.SetToolTipImage(this.optTOFDShowCrossover, null);
            this.optTOFDShowCrossover.Visible = false;
            this.optTOFDShowCrossover.Click += new System.EventHandler(this.optTOFDShowCrossover_Click);
            // 
            // optTOFDDeadZone
            // 
            this.optTOFDDeadZone.Checked = true;
            this.optTOFDDeadZone.CheckOnClick = true;
            this.optTOFDDeadZone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optTOFDDeadZone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optTOFDDeadZone.Image = global::ZennoRia.Properties.Resources.DeadZones;
            this.optTOFDDeadZone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optTOFDDeadZone.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optTOFDDeadZone.Name = "optTOFDDeadZone";
            this.optTOFDDeadZone.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optTOFDDeadZone, "$1192 Show dead zones");
            this.toolTips.SetToolTipImage(this.optTOFDDeadZone, null);
            this.optTOFDDeadZone.Visible = false;
            this.optTOFDDeadZone.Click += new System.EventHandler(this.optTOFDDeadZone_Click);
            // 
            // optTOFDResolution
            // 
            this.optTOFDResolution.Checked = true;
            this.optTOFDResolution.CheckOnClick = true;
            this.optTOFDResolution.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optTOFDResolution.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optTOFDResolution.Image = global::ZennoRia.Properties.Resources.tofdResolution;
            this.optTOFDResolution.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optTOFDResolution.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optTOFDResolution.Name = "optTOFDResolution";
            this.optTOFDResolution.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optTOFDResolution, "$1365 Spatial Resolution");
            this.toolTips.SetToolTipImage(this.optTOFDResolution, null);
            this.optTOFDResolution.Visible = false;
            this.optTOFDResolution.Click += new System.EventHandler(this.optTOFDResolution_Click);
            // 
            // optTOFDLocusCurve
            // 
            this.optTOFDLocusCurve.CheckOnClick = true;
            this.optTOFDLocusCurve.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optTOFDLocusCurve.Image = ((System.Drawing.Image)(resources.GetObject("optTOFDLocusCurve.Image")));
            this.optTOFDLocusCurve.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optTOFDLocusCurve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optTOFDLocusCurve.Name = "optTOFDLocusCurve";
            this.optTOFDLocusCurve.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optTOFDLocusCurve, "Show locus curve");
            this.toolTips.SetToolTipImage(this.optTOFDLocusCurve, null);
            this.optTOFDLocusCurve.Visible = false;
            this.optTOFDLocusCurve.Click += new System.EventHandler(this.optTOFDLocusCurve_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            this.toolTips.SetToolTipImage(this.toolStripSeparator5, null);
            // 
            // optMirrorProbe
            // 
            this.optMirrorProbe.CheckOnClick = true;
            this.optMirrorProbe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optMirrorProbe.Image = global::ZennoRia.Properties.Resources.Mirror;
            this.optMirrorProbe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optMirrorProbe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optMirrorProbe.Name = "optMirrorProbe";
            this.optMirrorProbe.Size = new System.Drawing.Size(23, 22);
            this.toolTips.SetToolTip(this.optMirrorProbe, "$1029 Flip the probe horizontally");
            this.toolTips.SetToolTipImage(this.optMirrorProbe, null);
            this.optMirrorProbe.Click += new System.EventHandler(this.optMirrorProbe_Click);
            // 
            // optPin
            // 
            this.optPin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optPin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPinNone,
            this.mnuPinOD,
            this.mnuPinID});
            this.optPin.Image = global::ZennoRia.Properties.Resources.PinOD;
            this.optPin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optPin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optPin.Name = "optPin";
            this.optPin.Size = new System.Drawing.Size(29, 22);
            this.toolTips.SetToolTip(this.optPin, "$1304 Pin");
            this.toolTips.SetToolTipImage(this.optPin, null);
            // 
            // mnuPinNone
            // 
            this.mnuPinNone.Image = global::ZennoRia.Properties.Resources.PinNone;
            this.mnuPinNone.Name = "mnuPinNone";
            this.mnuPinNone.Size = new System.Drawing.Size(167, 22);
            this.mnuPinNone.Text = "$1432 No Pin";
            this.toolTips.SetToolTipImage(this.mnuPinNone, null);
            this.mnuPinNone.Click += new System.EventHandler(this.mnuPinNone_Click);
            // 
            // mnuPinOD
            // 
            this.mnuPinOD.Image = global::ZennoRia.Properties.Resources.PinOD;
            this.mnuPinOD.Name = "mnuPinOD";
            this.mnuPinOD.Size = new System.Drawing.Size(167, 22);
            this.mnuPinOD.Text = "$1433 Pin to OD";
            this.toolTips.SetToolTipImage(this.mnuPinOD, null);
            this.mnuPinOD.Click += new System.EventHandler(this.mnuPinOD_Click);
            // 
            // mnuPinID
            // 
            this.mnuPinID.Image = global::ZennoRia.Properties.Resources.PinID;
            this.mnuPinID.Name = "mnuPinID";
            this.mnuPinID.Size = new System.Drawing.Size(167, 22);
            this.mnuPinID.Text = "$1434 Pin to ID";
            this.toolTips.SetToolTipImage(this.mnuPinID, null);
            this.mnuPinID.Click += new System.EventHandler(this.mnuPinID_Click);
            // 
            // toolTips
            // 
            this.toolTips.InitialDelay = 1000;
            this.toolTips.ShowDelay = 10000;
            // 
            // infoTip
            // 
            this.infoTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.infoTip.BackColor = System.Drawing.Color.Transparent;
            this.infoTip.DropAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.infoTip.Location = new System.Drawing.Point(341, 3);
            this.infoTip.MaximumSize = new System.Drawing.Size(16, 16);
            this.infoTip.MinimumSize = new System.Drawing.Size(16, 16);
            this.infoTip.Name = "infoTip";
            this.infoTip.Size = new System.Drawing.Size(16, 16);
            this.infoTip.TabIndex = 6;
            this.toolTips.SetToolTipImage(this.infoTip, null);
            this.infoTip.PopupOpening += new SYTAREX.UI.Popups.InfoTip.TipOpeningDelegate(this.infoTip_PopupOpening);
            // 
            // valTransverseAngle
            // 
            this.valTransverseAngle.AllowMouseScrollWheel = true;
            this.valTransverseAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransverseAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransverseAngle.CaptionWidth = 100;
            this.valTransverseAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            this.valTransverseAngle.FillVisible = true;
            this.valTransverseAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTransverseAngle.Format = "0.00";
            this.valTransverseAngle.HardMax = 10000000F;
            this.valTransverseAngle.HardMin = -10000000F;
            this.valTransverseAngle.HideDisabledText = false;
            this.valTransverseAngle.Image = global::ZennoRia.Properties.Resources.ProbeAngleTransverse0;
            this.valTransverseAngle.Increment = 1F;
            this.valTransverseAngle.Key = null;
            this.valTransverseAngle.Location = new System.Drawing.Point(2, 130);
            this.valTransverseAngle.Margin = new System.Windows.Forms.Padding(2);
            this.valTransverseAngle.Max = 180F;
            this.valTransverseAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransverseAngle.Min = -180F;
            this.valTransverseAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransverseAngle.Name = "valTransverseAngle";
            this.valTransverseAngle.OverrideMax = true;
            this.valTransverseAngle.ScaleValue = 0F;
            this.valTransverseAngle.ShowDisabledValue = true;
            this.valTransverseAngle.Size = new System.Drawing.Size(358, 15);
            this.valTransverseAngle.TabIndex = 7;
            this.valTransverseAngle.TicSpace = 0F;
            this.toolTips.SetToolTip(this.valTransverseAngle, "$2237 Probe Rotation");
            this.toolTips.SetToolTipImage(this.valTransverseAngle, null);
            this.valTransverseAngle.UnitLabel = "°";
            this.valTransverseAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valTransverseAngle.UnitSystem = SYTAREX.Services.UnitsSystems.UseStatic;
            this.valTransverseAngle.UnitWidth = 25;
            this.valTransverseAngle.Value = 0F;
            this.valTransverseAngle.ValueCM = 0F;
            this.valTransverseAngle.ValueDM = 0F;
            this.valTransverseAngle.ValueFT = 0F;
            this.valTransverseAngle.ValueIN = 0F;
            this.valTransverseAngle.ValueM = 0F;
            this.valTransverseAngle.ValueMM = 0F;
            this.valTransverseAngle.Changed += new System.EventHandler(this.valTransverseAngle_Changed);
            // 
            // ProbePropertiesPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(211)))), ((int)(((byte)(247)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.valTransverseAngle);
            this.Controls.Add(this.infoTip);
            this.Controls.Add(this.valAngleOffset);
            this.Controls.Add(this.valFrontPosition);
            this.Controls.Add(this.valFrontY);
            this.Controls.Add(this.valTopPosition);
            this.Controls.Add(this.toggleBar);
            this.Controls.Add(this.toolbar);
            this.Name = "ProbePropertiesPopup";
            this.Size = new System.Drawing.Size(360, 189);
            this.toolTips.SetToolTipImage(this, null);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.toggleBar.ResumeLayout(false);
            this.toggleBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected SYTAREX.UI.Graphite.SpinSlider valAngleOffset;
        protected SYTAREX.UI.Graphite.SpinSlider valFrontPosition;
        protected SYTAREX.UI.Graphite.SpinSlider valFrontY;
        protected SYTAREX.UI.Graphite.SpinSlider valTopPosition;
        protected SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private System.Windows.Forms.ToolStripButton cmdProbeProperties;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton cmdProbeClone;
        private System.Windows.Forms.ToolStripButton cmdProbeDelete;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton cmdRename;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton cmdProbeOpen;
        private System.Windows.Forms.ToolStripButton cmdProbeSave;
        private SYTAREX.UI.Plastic.PlasticToolStrip toggleBar;
        private System.Windows.Forms.ToolStripButton optShowProbeLabel;
        private System.Windows.Forms.ToolStripButton optShowWedgePartNumber;
        private System.Windows.Forms.ToolStripButton optShowTransducerPartNumber;
        private System.Windows.Forms.ToolStripButton optShowDimWedge;
        private System.Windows.Forms.ToolStripButton optShowDimPosition;
        private System.Windows.Forms.ToolStripSeparator toolStripLabel5;
        protected System.Windows.Forms.ToolStripSeparator sepTOFD;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripButton optMirrorProbe;
        protected System.Windows.Forms.ToolStripDropDownButton optPin;
        protected internal System.Windows.Forms.ToolStripButton optProbeVisible;
        protected SYTAREX.UI.Popups.SuperTooltip toolTips;
        private System.Windows.Forms.ToolStripMenuItem mnuPinNone;
        private System.Windows.Forms.ToolStripMenuItem mnuPinOD;
        private System.Windows.Forms.ToolStripMenuItem mnuPinID;
        protected System.Windows.Forms.ToolStripButton optTOFDShowCrossover;
        protected System.Windows.Forms.ToolStripButton optTOFDDeadZone;
        protected System.Windows.Forms.ToolStripButton optTOFDResolution;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton cmdMoveProbeLeft;
        private System.Windows.Forms.ToolStripButton cmdMoveProbeRight;
        protected System.Windows.Forms.ToolStripButton optTOFDLocusCurve;
        protected SYTAREX.UI.Popups.InfoTip infoTip;
        protected SYTAREX.UI.Graphite.SpinSlider valTransverseAngle;
    }
}

#pragma warning restore 1591
