using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI;

namespace ZennoRia.UTObjects.TOFD
{
	/// <summary>
	/// TOFD probe properties popup extends the generic probe popup and adds fields for editing TOFD specific geometry properties.
	/// </summary>
	public class TOFDProbePropertiesPopup : ZennoRia.UTObjects.Base.ProbePropertiesPopup
	{
		#region " Controls "

		// Region: Controls 
		protected SYTAREX.UI.Graphite.SpinSlider valBackwallDepth;
		private SYTAREX.UI.Plastic.ToolButton cmdCrossOver;
		private ContextMenuStrip menuCrossover;
		private ToolStripMenuItem toolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		protected SYTAREX.UI.Graphite.SpinSlider valWedgeElevation;
		protected SYTAREX.UI.Graphite.SpinSlider valCrossoverDepth;
		protected SYTAREX.UI.Graphite.SpinSlider valPCS;
		private System.ComponentModel.IContainer components = null;

		// End Region

		#endregion

		/*
		Constructor
		-----------
		*/
		public TOFDProbePropertiesPopup()
		{
			// Initialize component controls
			InitializeComponent();

			// Localize the controls
			SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);

			// Show the sub-controls specific to TOFD
			optMirrorProbe.Visible = false;
			optTOFDDeadZone.Visible = true;
			optTOFDResolution.Visible = true;
			optTOFDShowCrossover.Visible = true;
			optTOFDLocusCurve.Visible = true;
			sepTOFD.Visible = true;
		}

		// End Constructor

		/*
		LoadProbe
		---------
		*/
		public override void LoadProbe()
		{
			// Base class first
			base.LoadProbe();

			// Cast the reference
			ZennoRia.TOFD.TOFDProbe TOFDProbe = (ZennoRia.TOFD.TOFDProbe)Probe;

			// Load controls with data
			optTOFDDeadZone.Checked = TOFDProbe.ShowDeadZones;
			optTOFDResolution.Checked = TOFDProbe.ShowSpatialResolution;
			optTOFDShowCrossover.Checked = TOFDProbe.ShowCrossoverDim;
			optTOFDLocusCurve.Checked = TOFDProbe.ShowLocusCurve;

			valFrontPosition.Value = TOFDProbe.IndexOffset;
			valCrossoverDepth.Value = TOFDProbe.CrossoverDepth;
			valWedgeElevation.Value = TOFDProbe.WedgeElevation;
			valBackwallDepth.Value = TOFDProbe.BackWallDepth;
			valPCS.Value = TOFDProbe.PCS;
		}

		// End LoadProbe

		/*
		SetCrossover
		------------
		Assigns a fixed percentage value to the crossover point (hard coded using the context menu)
		*/
		private void SetCrossover(object sender, EventArgs e)
		{
			// Coerce the value
			double crossover = double.Parse((sender as ToolStripMenuItem).Tag.ToString());
			double thickness = Controller.Document.SubjectPiece.Thickness;

			// If custom thickness
			if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom)
				thickness = valBackwallDepth.Value;

			// Percentage depth
			thickness = thickness * crossover / 100d;

			// Assign
			valCrossoverDepth.Value = (float)thickness;
			((ZennoRia.TOFD.TOFDProbe)Probe).CrossoverDepth = valCrossoverDepth.Value;

			RequestRender();
			LoadProbe();
		}

		// End SetCrossover

		/*
		UpdateReadout
		-------------
		Supplementary method that will update secondary readouts based on controller state or
		other variables that may not be assigned from the document.
		*/
		public override void UpdateReadout()
		{
			// Base first
			base.UpdateReadout();

			// Enable/disable wedge offset (axial, square 0 degree probe only)
			// Wedge offset only applies to axial shear transducer scanning on square probe blocks
			bool locked = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode != ProbePinModes.PinNone && Probe.WedgeMode == ProbeWedgeModes.Wedge;
			valWedgeElevation.Enabled = !locked;

			// Enable lock backwall depth..
			valBackwallDepth.Enabled = ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom));
		}

		// End UpdateReadout

		/*
		valFrontPosition_Changed
		------------------------
		Event handler for index offset changes made to the probe
		*/
		protected void valFrontPosition_Changed(object sender, EventArgs e)
		{
			((ZennoRia.TOFD.TOFDProbe)Probe).IndexOffset = valFrontPosition.Value;
			RequestRender();
		}

		// End valFrontPosition_Changed

		/*
		valWedgeElevation_Changed
		-------------------------
		Event handler for elevation changes made to the probe
		*/
		private void valWedgeElevation_Changed(object sender, EventArgs e)
		{
			((ZennoRia.TOFD.TOFDProbe)Probe).WedgeElevation = valWedgeElevation.Value;
			RequestRender();
		}

		// End valWedgeElevation_Changed

		/*
		valCrossoverDepth_Changed
		-------------------------
		Event handler for changes made to the crossover depth
		*/
		private void valCrossoverDepth_Changed(object sender, EventArgs e)
		{
			((ZennoRia.TOFD.TOFDProbe)Probe).CrossoverDepth = valCrossoverDepth.Value;
			RequestRender();
			LoadProbe();
		}

		// End valCrossoverDepth_Changed

		/*
		valBackwallDepth_Changed
		-------------------------
		Event handler for changes made to the backwall depth value
		*/
		private void valBackwallDepth_Changed(object sender, EventArgs e)
		{
			((ZennoRia.TOFD.TOFDProbe)Probe).BackWallDepth = valBackwallDepth.Value;
			Probe.UpdatePropertyBounds();
			RequestRender();
		}

		// End valBackwallDepth_Changed

		/*
		valPCS_Changed
		--------------
		Event handler for changes made to the PCS value
		*/
		private void valPCS_Changed(object sender, EventArgs e)
		{
			// Force arb update
			((ZennoRia.TOFD.TOFDProbe)Probe).CrossoverDepth = -1;

			// New PCS
			((ZennoRia.TOFD.TOFDProbe)Probe).PCS = valPCS.Value;
			RequestRender();
			LoadProbe();
		}

		// End valPCS_Changed

		#region " Generated Code "

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.valBackwallDepth = new SYTAREX.UI.Graphite.SpinSlider();
			this.cmdCrossOver = new SYTAREX.UI.Plastic.ToolButton();
			this.menuCrossover = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.valWedgeElevation = new SYTAREX.UI.Graphite.SpinSlider();
			this.valCrossoverDepth = new SYTAREX.UI.Graphite.SpinSlider();
			this.valPCS = new SYTAREX.UI.Graphite.SpinSlider();
			this.menuCrossover.SuspendLayout();
			this.SuspendLayout();
			// 
			// valAngleOffset
			// 
			this.valAngleOffset.Location = new System.Drawing.Point(304, 35);
			this.valAngleOffset.Size = new System.Drawing.Size(334, 15);
			this.valAngleOffset.TabIndex = 1;
			this.toolTips.SetToolTip(this.valAngleOffset, "Probe Rotation");
			this.toolTips.SetToolTipImage(this.valAngleOffset, null);
			this.valAngleOffset.Visible = false;
			// 
			// valFrontPosition
			// 
			this.valFrontPosition.Image = global::ZennoRia.Properties.Resources.ProbePCS;
			this.valFrontPosition.Location = new System.Drawing.Point(4, 57);
			this.valFrontPosition.Size = new System.Drawing.Size(331, 15);
			this.valFrontPosition.TabIndex = 2;
			this.toolTips.SetToolTip(this.valFrontPosition, "$1563 Index Offset");
			this.toolTips.SetToolTipImage(this.valFrontPosition, null);
			this.valFrontPosition.UnitWidth = 27;
			this.valFrontPosition.Changed += new System.EventHandler(this.valFrontPosition_Changed);
			// 
			// valFrontY
			// 
			this.valFrontY.Location = new System.Drawing.Point(304, 23);
			this.valFrontY.Size = new System.Drawing.Size(334, 15);
			this.valFrontY.TabIndex = 0;
			this.toolTips.SetToolTip(this.valFrontY, "Probe Elevation");
			this.toolTips.SetToolTipImage(this.valFrontY, null);
			this.valFrontY.Visible = false;
			// 
			// valTopPosition
			// 
			this.valTopPosition.Location = new System.Drawing.Point(4, 96);
			this.valTopPosition.Size = new System.Drawing.Size(331, 15);
			this.valTopPosition.TabIndex = 4;
			this.toolTips.SetToolTip(this.valTopPosition, "$1194 Probe Position (Top View)");
			this.toolTips.SetToolTipImage(this.valTopPosition, null);
			this.valTopPosition.UnitWidth = 27;
			// 
			// infoTip
			// 
			this.infoTip.Location = new System.Drawing.Point(315, 3);
			// 
			// valTransverseAngle
			// 
			this.valTransverseAngle.Location = new System.Drawing.Point(2, 176);
			this.valTransverseAngle.Size = new System.Drawing.Size(331, 15);
			// 
			// valBackwallDepth
			// 
			this.valBackwallDepth.AllowMouseScrollWheel = true;
			this.valBackwallDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.valBackwallDepth.BackColor = System.Drawing.Color.Transparent;
			this.valBackwallDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valBackwallDepth.CaptionWidth = 60;
			this.valBackwallDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Continuous;
			this.valBackwallDepth.FillVisible = true;
			this.valBackwallDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valBackwallDepth.Format = "0.00";
			this.valBackwallDepth.HardMax = 1E+07F;
			this.valBackwallDepth.HardMin = -1E+07F;
			this.valBackwallDepth.HideDisabledText = false;
			this.valBackwallDepth.Image = global::ZennoRia.Properties.Resources.ProbeTOFDBackWall;
			this.valBackwallDepth.Increment = 1F;
			this.valBackwallDepth.Key = null;
			this.valBackwallDepth.Location = new System.Drawing.Point(4, 156);
			this.valBackwallDepth.Margin = new System.Windows.Forms.Padding(2);
			this.valBackwallDepth.Max = 100F;
			this.valBackwallDepth.MaximumSize = new System.Drawing.Size(500, 15);
			this.valBackwallDepth.Min = 0F;
			this.valBackwallDepth.MinimumSize = new System.Drawing.Size(30, 15);
			this.valBackwallDepth.Name = "valBackwallDepth";
			this.valBackwallDepth.OverrideMax = true;
			this.valBackwallDepth.ScaleValue = 23F;
			this.valBackwallDepth.ShowDisabledValue = true;
			this.valBackwallDepth.Size = new System.Drawing.Size(331, 15);
			this.valBackwallDepth.TabIndex = 7;
			this.valBackwallDepth.TicSpace = 0F;
			this.toolTips.SetToolTip(this.valBackwallDepth, "$1564 Backwall Depth");
			this.toolTips.SetToolTipImage(this.valBackwallDepth, null);
			this.valBackwallDepth.UnitLabel = "mm";
			this.valBackwallDepth.UnitMode = SYTAREX.UI.UnitModes.Inches;
			this.valBackwallDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valBackwallDepth.UnitWidth = 27;
			this.valBackwallDepth.Value = 23F;
			this.valBackwallDepth.ValueCM = 2.3F;
			this.valBackwallDepth.ValueDM = 0.23F;
			this.valBackwallDepth.ValueFT = 0.07545932F;
			this.valBackwallDepth.ValueIN = 0.9055123F;
			this.valBackwallDepth.ValueM = 0.023F;
			this.valBackwallDepth.ValueMM = 23F;
			this.valBackwallDepth.Changed += new System.EventHandler(this.valBackwallDepth_Changed);
			// 
			// cmdCrossOver
			// 
			this.cmdCrossOver.BackColor = System.Drawing.Color.Transparent;
			this.cmdCrossOver.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Indent;
			this.cmdCrossOver.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.IconOnly;
			this.cmdCrossOver.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdCrossOver.Checked = false;
			this.cmdCrossOver.CustomDraw = null;
			this.cmdCrossOver.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdCrossOver.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Auto;
			this.cmdCrossOver.DropDownControl = null;
			this.cmdCrossOver.DropDownMenu = this.menuCrossover;
			this.cmdCrossOver.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.cmdCrossOver.Image = global::ZennoRia.Properties.Resources.ProbeTOFDCrossoverDepth;
			this.cmdCrossOver.Location = new System.Drawing.Point(0, 111);
			this.cmdCrossOver.Margin = new System.Windows.Forms.Padding(2);
			this.cmdCrossOver.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdCrossOver.MinimumSize = new System.Drawing.Size(24, 22);
			this.cmdCrossOver.Name = "cmdCrossOver";
			this.cmdCrossOver.ShowArrow = true;
			this.cmdCrossOver.ShowDisabledBackground = false;
			this.cmdCrossOver.Size = new System.Drawing.Size(24, 22);
			this.cmdCrossOver.TabIndex = 5;
			this.cmdCrossOver.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.AlignLeft;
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
			// valWedgeElevation
			// 
			this.valWedgeElevation.AllowMouseScrollWheel = true;
			this.valWedgeElevation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.valWedgeElevation.BackColor = System.Drawing.Color.Transparent;
			this.valWedgeElevation.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valWedgeElevation.CaptionWidth = 60;
			this.valWedgeElevation.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Continuous;
			this.valWedgeElevation.FillVisible = true;
			this.valWedgeElevation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valWedgeElevation.Format = "0.00";
			this.valWedgeElevation.HardMax = 1E+07F;
			this.valWedgeElevation.HardMin = -1E+07F;
			this.valWedgeElevation.HideDisabledText = false;
			this.valWedgeElevation.Image = global::ZennoRia.Properties.Resources.ProbeTOFDOffset;
			this.valWedgeElevation.Increment = 1F;
			this.valWedgeElevation.Key = null;
			this.valWedgeElevation.Location = new System.Drawing.Point(4, 76);
			this.valWedgeElevation.Max = 40F;
			this.valWedgeElevation.MaximumSize = new System.Drawing.Size(500, 15);
			this.valWedgeElevation.Min = -40F;
			this.valWedgeElevation.MinimumSize = new System.Drawing.Size(30, 15);
			this.valWedgeElevation.Name = "valWedgeElevation";
			this.valWedgeElevation.OverrideMax = true;
			this.valWedgeElevation.ScaleValue = 0F;
			this.valWedgeElevation.ShowDisabledValue = true;
			this.valWedgeElevation.Size = new System.Drawing.Size(331, 15);
			this.valWedgeElevation.TabIndex = 3;
			this.valWedgeElevation.TicSpace = 0F;
			this.toolTips.SetToolTip(this.valWedgeElevation, "$1562 Elevation Offset");
			this.toolTips.SetToolTipImage(this.valWedgeElevation, null);
			this.valWedgeElevation.UnitLabel = "mm";
			this.valWedgeElevation.UnitMode = SYTAREX.UI.UnitModes.Inches;
			this.valWedgeElevation.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valWedgeElevation.UnitWidth = 27;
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
			this.valCrossoverDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Continuous;
			this.valCrossoverDepth.FillVisible = true;
			this.valCrossoverDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valCrossoverDepth.Format = "0.00";
			this.valCrossoverDepth.HardMax = 1E+07F;
			this.valCrossoverDepth.HardMin = -1E+07F;
			this.valCrossoverDepth.HideDisabledText = false;
			this.valCrossoverDepth.Image = null;
			this.valCrossoverDepth.Increment = 1F;
			this.valCrossoverDepth.Key = null;
			this.valCrossoverDepth.Location = new System.Drawing.Point(23, 116);
			this.valCrossoverDepth.Max = 40F;
			this.valCrossoverDepth.MaximumSize = new System.Drawing.Size(500, 15);
			this.valCrossoverDepth.Min = 0F;
			this.valCrossoverDepth.MinimumSize = new System.Drawing.Size(30, 15);
			this.valCrossoverDepth.Name = "valCrossoverDepth";
			this.valCrossoverDepth.OverrideMax = true;
			this.valCrossoverDepth.ScaleValue = 10F;
			this.valCrossoverDepth.ShowDisabledValue = true;
			this.valCrossoverDepth.Size = new System.Drawing.Size(312, 15);
			this.valCrossoverDepth.TabIndex = 6;
			this.valCrossoverDepth.TicSpace = 0F;
			this.toolTips.SetToolTip(this.valCrossoverDepth, "$1449 Crossover Depth");
			this.toolTips.SetToolTipImage(this.valCrossoverDepth, null);
			this.valCrossoverDepth.UnitLabel = "mm";
			this.valCrossoverDepth.UnitMode = SYTAREX.UI.UnitModes.Inches;
			this.valCrossoverDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valCrossoverDepth.UnitWidth = 27;
			this.valCrossoverDepth.Value = 10F;
			this.valCrossoverDepth.ValueCM = 1F;
			this.valCrossoverDepth.ValueDM = 0.1F;
			this.valCrossoverDepth.ValueFT = 0.0328084F;
			this.valCrossoverDepth.ValueIN = 0.393701F;
			this.valCrossoverDepth.ValueM = 0.01F;
			this.valCrossoverDepth.ValueMM = 10F;
			this.valCrossoverDepth.Changed += new System.EventHandler(this.valCrossoverDepth_Changed);
			// 
			// valPCS
			// 
			this.valPCS.AllowMouseScrollWheel = true;
			this.valPCS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.valPCS.BackColor = System.Drawing.Color.Transparent;
			this.valPCS.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valPCS.CaptionWidth = 60;
			this.valPCS.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Continuous;
			this.valPCS.FillVisible = true;
			this.valPCS.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valPCS.Format = "0.00";
			this.valPCS.HardMax = 1E+07F;
			this.valPCS.HardMin = -1E+07F;
			this.valPCS.HideDisabledText = false;
			this.valPCS.Image = global::ZennoRia.Properties.Resources.ProbePCS;
			this.valPCS.Increment = 1F;
			this.valPCS.Key = null;
			this.valPCS.Location = new System.Drawing.Point(4, 136);
			this.valPCS.Margin = new System.Windows.Forms.Padding(2);
			this.valPCS.Max = 100F;
			this.valPCS.MaximumSize = new System.Drawing.Size(500, 15);
			this.valPCS.Min = 0F;
			this.valPCS.MinimumSize = new System.Drawing.Size(30, 15);
			this.valPCS.Name = "valPCS";
			this.valPCS.OverrideMax = true;
			this.valPCS.ScaleValue = 23F;
			this.valPCS.ShowDisabledValue = true;
			this.valPCS.Size = new System.Drawing.Size(331, 15);
			this.valPCS.TabIndex = 7;
			this.valPCS.TicSpace = 0F;
			this.toolTips.SetToolTip(this.valPCS, "$1193 Probe Center Spacing (PCS)");
			this.toolTips.SetToolTipImage(this.valPCS, null);
			this.valPCS.UnitLabel = "mm";
			this.valPCS.UnitMode = SYTAREX.UI.UnitModes.Inches;
			this.valPCS.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valPCS.UnitWidth = 27;
			this.valPCS.Value = 23F;
			this.valPCS.ValueCM = 2.3F;
			this.valPCS.ValueDM = 0.23F;
			this.valPCS.ValueFT = 0.07545932F;
			this.valPCS.ValueIN = 0.9055123F;
			this.valPCS.ValueM = 0.023F;
			this.valPCS.ValueMM = 23F;
			this.valPCS.Changed += new System.EventHandler(this.valPCS_Changed);
			// 
			// TOFDProbePropertiesPopup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(233)))), ((int)(((byte)(221)))));
			this.Controls.Add(this.valCrossoverDepth);
			this.Controls.Add(this.valPCS);
			this.Controls.Add(this.valBackwallDepth);
			this.Controls.Add(this.cmdCrossOver);
			this.Controls.Add(this.valWedgeElevation);
			this.MaximumSize = new System.Drawing.Size(336, 226);
			this.MinimumSize = new System.Drawing.Size(336, 226);
			this.Name = "TOFDProbePropertiesPopup";
			this.Size = new System.Drawing.Size(334, 224);
			this.toolTips.SetToolTipImage(this, null);
			this.Controls.SetChildIndex(this.valTransverseAngle, 0);
			this.Controls.SetChildIndex(this.infoTip, 0);
			this.Controls.SetChildIndex(this.valTopPosition, 0);
			this.Controls.SetChildIndex(this.valFrontY, 0);
			this.Controls.SetChildIndex(this.valFrontPosition, 0);
			this.Controls.SetChildIndex(this.valAngleOffset, 0);
			this.Controls.SetChildIndex(this.valWedgeElevation, 0);
			this.Controls.SetChildIndex(this.cmdCrossOver, 0);
			this.Controls.SetChildIndex(this.valBackwallDepth, 0);
			this.Controls.SetChildIndex(this.valPCS, 0);
			this.Controls.SetChildIndex(this.valCrossoverDepth, 0);
			this.menuCrossover.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}

}
