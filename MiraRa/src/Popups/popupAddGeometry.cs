/*
 * Builds a fixed-layout palette of drawing-tool buttons in six stacked groups and turns each
 * button click into one drawing command on the RenderSurface given to the constructor. Most
 * handlers make a single RenderSurface call. The four plain polyline and polygon handlers instead
 * use the Ctrl key to choose between a plain and a composite variant. After a tool starts, every
 * handler asks the CADSurface to close the popup through ClosePopup. When the control loads, its
 * captions and tooltip texts are passed through CADLocalization.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiraRa;
using SYTAREX.UI.Graphite;
using devDept.Graphics;

namespace MiraRa.Popups
{
	/// <summary>
	/// Tool palette popup. Each button starts one drawing tool on the render surface, then asks the
	/// CAD surface to close the popup.
	/// </summary>
	public class popupAddGeometry : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Both surfaces are set only in the constructor. Every click handler uses them without a
		/// null check.
		/// </summary>
		private RenderSurface _renderBox = null;
		/// <summary>
		/// ClosePopup is the only place that reads this field.
		/// </summary>
		private CADSurface _CadSurface = null;

		private SYTAREX.UI.Graphite.GroupBox groupBox1;
		private SYTAREX.UI.Plastic.ToolButton drawPieceLine;
		private SYTAREX.UI.Plastic.ToolButton drawPiecePolyline;
		private SYTAREX.UI.Plastic.ToolButton drawPiecePolygon;
		private SYTAREX.UI.Plastic.ToolButton drawPieceEllipse;
		private SYTAREX.UI.Plastic.ToolButton drawPieceArc;
		private SYTAREX.UI.Plastic.ToolButton drawPieceRectangle;

		private SYTAREX.UI.Graphite.GroupBox groupBox2;
		private SYTAREX.UI.Graphite.GroupBox groupBox3;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawDimLinear;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawDimPoly;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawDimArc;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawDimAngle;
		private SYTAREX.UI.Plastic.ToolButton drawPolyline;
		private SYTAREX.UI.Plastic.ToolButton drawArc;
		private SYTAREX.UI.Plastic.ToolButton drawPolygon;
		private SYTAREX.UI.Plastic.ToolButton drawLine;
		private SYTAREX.UI.Plastic.ToolButton drawRectangle;
		private SYTAREX.UI.Plastic.ToolButton drawEllipse;
		private SYTAREX.UI.Graphite.GroupBox groupBox4;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawTextBox;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawTextCallout;
		private SYTAREX.UI.Graphite.GroupBox groupMisc;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawSymbol;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawImage;
		private System.ComponentModel.IContainer components;
		private SYTAREX.UI.Popups.SuperTooltip superTooltips;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawPieceCircle;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawCircle;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawLegend;
		private SYTAREX.UI.Plastic.ToolButton cmdDrawViewPort;
        private SYTAREX.UI.Graphite.GroupBox groupTargets;
        private SYTAREX.UI.Plastic.ToolButton drawVNotch;
        private SYTAREX.UI.Plastic.ToolButton drawZone;
        private SYTAREX.UI.Plastic.ToolButton drawSideHole;
        private SYTAREX.UI.Plastic.ToolButton drawFlatHole;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawFieldBox;
        private SYTAREX.UI.Plastic.ToolButton cmdDrawSpline;
		/// <summary>
		/// In the designer values, buttons given SetColumn(..., 2) sit at x 82 inside their panel
		/// and the rest sit at x 0, giving two 80 px columns with a 2 px gap.
		/// </summary>
		private SYTAREX.UI.ColumnLayoutPanel columnLayoutPanel1;
        private SYTAREX.UI.Plastic.ToolButton cmdCardinalPolygon;
		private SYTAREX.UI.ColumnLayoutPanel colPanelRGeo;
		private SYTAREX.UI.ColumnLayoutPanel columnLayoutPanel6;
		private SYTAREX.UI.ColumnLayoutPanel columnLayoutPanel5;
		private SYTAREX.UI.ColumnLayoutPanel columnLayoutPanel4;
		private SYTAREX.UI.ColumnLayoutPanel columnLayoutPanel3;
		private SYTAREX.UI.Plastic.ToolButton drawArcBSpline;
	
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="renderBox"></param>
		/// <param name="CadSurface"></param>
		public popupAddGeometry(RenderSurface renderBox, CADSurface CadSurface)
		{
			// This must come first, because the fit and height steps below read controls that only
			// exist after this call.
			InitializeComponent();
			SYTAREX.UI.ControlExtenders.SizeHeightToFitContents(this.Controls, true);
			// groupMisc is added to Controls first, and with Dock.Top the later-added groups stack
			// above it, so it is the bottom group. The extra 2 px covers the FixedSingle border's
			// top and bottom pixel. With the designer values, Bottom is 679 + 86 = 765, giving a
			// height of 767 instead of the designer's 756. This must run after InitializeComponent
			// and the fit-to-contents pass, or it reads stale bounds.
			this.Height = this.groupMisc.Bottom + 2;

			// The popup only keeps references to these surfaces, and its Dispose releases neither
			// of them.
			_renderBox = renderBox;
			_CadSurface = CadSurface;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the tooltip extender, so it is disposed along with this control.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// The base call also disposes the group boxes and buttons, because they live in
			// Controls rather than in components.
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Every container is suspended before its children are set up, and each is resumed with
		/// false at the end, so docking is not laid out while controls are still being added. The
		/// groups are added to this.Controls in reverse of their on-screen order, because Dock.Top
		/// stacks later-added controls above earlier ones. superTooltips is created with components
		/// as its container, and that is how its texts reach the LocalizeComponents call on Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupTargets = new SYTAREX.UI.Graphite.GroupBox();
			this.columnLayoutPanel4 = new SYTAREX.UI.ColumnLayoutPanel();
			this.drawVNotch = new SYTAREX.UI.Plastic.ToolButton();
			this.drawSideHole = new SYTAREX.UI.Plastic.ToolButton();
			this.drawZone = new SYTAREX.UI.Plastic.ToolButton();
			this.drawFlatHole = new SYTAREX.UI.Plastic.ToolButton();
			this.groupMisc = new SYTAREX.UI.Graphite.GroupBox();
			this.columnLayoutPanel6 = new SYTAREX.UI.ColumnLayoutPanel();
			this.cmdDrawImage = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawSymbol = new SYTAREX.UI.Plastic.ToolButton();
			this.groupBox4 = new SYTAREX.UI.Graphite.GroupBox();
			this.columnLayoutPanel5 = new SYTAREX.UI.ColumnLayoutPanel();
			this.cmdDrawTextBox = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawFieldBox = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawTextCallout = new SYTAREX.UI.Plastic.ToolButton();
			this.groupBox3 = new SYTAREX.UI.Graphite.GroupBox();
			this.columnLayoutPanel3 = new SYTAREX.UI.ColumnLayoutPanel();
			this.cmdDrawDimLinear = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawDimPoly = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawLegend = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawDimAngle = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawDimArc = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawViewPort = new SYTAREX.UI.Plastic.ToolButton();
			this.groupBox2 = new SYTAREX.UI.Graphite.GroupBox();
			this.columnLayoutPanel1 = new SYTAREX.UI.ColumnLayoutPanel();
			this.drawLine = new SYTAREX.UI.Plastic.ToolButton();
			this.drawArc = new SYTAREX.UI.Plastic.ToolButton();
			this.drawArcBSpline = new SYTAREX.UI.Plastic.ToolButton();
			this.drawRectangle = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawCircle = new SYTAREX.UI.Plastic.ToolButton();
			this.drawEllipse = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPolygon = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdCardinalPolygon = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPolyline = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawSpline = new SYTAREX.UI.Plastic.ToolButton();
			this.groupBox1 = new SYTAREX.UI.Graphite.GroupBox();
			this.colPanelRGeo = new SYTAREX.UI.ColumnLayoutPanel();
			this.drawPieceLine = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPieceRectangle = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPieceArc = new SYTAREX.UI.Plastic.ToolButton();
			this.cmdDrawPieceCircle = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPiecePolyline = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPieceEllipse = new SYTAREX.UI.Plastic.ToolButton();
			this.drawPiecePolygon = new SYTAREX.UI.Plastic.ToolButton();
			this.superTooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
			this.groupTargets.SuspendLayout();
			this.columnLayoutPanel4.SuspendLayout();
			this.groupMisc.SuspendLayout();
			this.columnLayoutPanel6.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.columnLayoutPanel5.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.columnLayoutPanel3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.columnLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.colPanelRGeo.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupTargets
			// 
			this.groupTargets.BarHeight = 18;
			this.groupTargets.Caption = "Targets";
			this.groupTargets.ClientColor = System.Drawing.SystemColors.Control;
			this.groupTargets.Collapsed = false;
			this.groupTargets.Controls.Add(this.columnLayoutPanel4);
			this.groupTargets.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupTargets.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
			this.groupTargets.Glyph = null;
			this.groupTargets.Location = new System.Drawing.Point(0, 559);
			this.groupTargets.Name = "groupTargets";
			this.groupTargets.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupTargets.Size = new System.Drawing.Size(166, 120);
			this.groupTargets.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
			this.groupTargets.TabIndex = 5;
			this.superTooltips.SetToolTipImage(this.groupTargets, null);
			// 
			// columnLayoutPanel4
			// 
			this.columnLayoutPanel4.Controls.Add(this.drawVNotch);
			this.columnLayoutPanel4.Controls.Add(this.drawSideHole);
			this.columnLayoutPanel4.Controls.Add(this.drawZone);
			this.columnLayoutPanel4.Controls.Add(this.drawFlatHole);
			this.columnLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.columnLayoutPanel4.Location = new System.Drawing.Point(2, 20);
			this.columnLayoutPanel4.Name = "columnLayoutPanel4";
			this.columnLayoutPanel4.Padding = new System.Windows.Forms.Padding(0);
			this.columnLayoutPanel4.Size = new System.Drawing.Size(162, 98);
			this.columnLayoutPanel4.TabIndex = 59;
			this.superTooltips.SetToolTipImage(this.columnLayoutPanel4, null);
			// 
			// drawVNotch
			// 
			this.drawVNotch.BackColor = System.Drawing.Color.White;
			this.drawVNotch.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawVNotch.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawVNotch.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawVNotch.Checked = false;
			this.drawVNotch.CustomDraw = null;
			this.drawVNotch.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawVNotch.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawVNotch.DropDownControl = null;
			this.drawVNotch.DropDownMenu = null;
			this.drawVNotch.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawVNotch.Image = global::MiraRa.Properties.Resources.ToolDrawNotchV;
			this.drawVNotch.Location = new System.Drawing.Point(0, 0);
			this.drawVNotch.Margin = new System.Windows.Forms.Padding(0);
			this.drawVNotch.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawVNotch.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawVNotch.Name = "drawVNotch";
			this.drawVNotch.ShowArrow = false;
			this.drawVNotch.ShowDisabledBackground = true;
			this.drawVNotch.Size = new System.Drawing.Size(80, 22);
			this.drawVNotch.TabIndex = 56;
			this.drawVNotch.Text = "Notch";
			this.drawVNotch.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawVNotch, "$1313 Draw Linear Dimension");
			this.superTooltips.SetToolTipImage(this.drawVNotch, null);
			this.drawVNotch.Click += new System.EventHandler(this.drawVNotch_Click);
			// 
			// drawSideHole
			// 
			this.drawSideHole.BackColor = System.Drawing.Color.White;
			this.drawSideHole.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawSideHole.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawSideHole.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawSideHole.Checked = false;
			this.drawSideHole.CustomDraw = null;
			this.drawSideHole.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawSideHole.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawSideHole.DropDownControl = null;
			this.drawSideHole.DropDownMenu = null;
			this.drawSideHole.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawSideHole.Image = global::MiraRa.Properties.Resources.DrawSideHole;
			this.drawSideHole.Location = new System.Drawing.Point(0, 22);
			this.drawSideHole.Margin = new System.Windows.Forms.Padding(0);
			this.drawSideHole.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawSideHole.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawSideHole.Name = "drawSideHole";
			this.drawSideHole.ShowArrow = false;
			this.drawSideHole.ShowDisabledBackground = true;
			this.drawSideHole.Size = new System.Drawing.Size(80, 22);
			this.drawSideHole.TabIndex = 56;
			this.drawSideHole.Text = "Side Hole";
			this.drawSideHole.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTipImage(this.drawSideHole, null);
			this.drawSideHole.Click += new System.EventHandler(this.drawSideHole_Click);
			// 
			// drawZone
			// 
			this.drawZone.BackColor = System.Drawing.Color.White;
			this.drawZone.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawZone.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawZone.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawZone.Checked = false;
			this.columnLayoutPanel4.SetColumn(this.drawZone, 2);
			this.drawZone.CustomDraw = null;
			this.drawZone.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawZone.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawZone.DropDownControl = null;
			this.drawZone.DropDownMenu = null;
			this.drawZone.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawZone.Image = global::MiraRa.Properties.Resources.ToolDrawZone;
			this.drawZone.Location = new System.Drawing.Point(82, 0);
			this.drawZone.Margin = new System.Windows.Forms.Padding(0);
			this.drawZone.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawZone.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawZone.Name = "drawZone";
			this.drawZone.ShowArrow = false;
			this.drawZone.ShowDisabledBackground = true;
			this.drawZone.Size = new System.Drawing.Size(80, 22);
			this.drawZone.TabIndex = 58;
			this.drawZone.Text = "Zone";
			this.drawZone.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTipImage(this.drawZone, null);
			this.drawZone.Click += new System.EventHandler(this.cmdDrawZone_Click);
			// 
			// drawFlatHole
			// 
			this.drawFlatHole.BackColor = System.Drawing.Color.White;
			this.drawFlatHole.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawFlatHole.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawFlatHole.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawFlatHole.Checked = false;
			this.columnLayoutPanel4.SetColumn(this.drawFlatHole, 2);
			this.drawFlatHole.CustomDraw = null;
			this.drawFlatHole.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawFlatHole.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawFlatHole.DropDownControl = null;
			this.drawFlatHole.DropDownMenu = null;
			this.drawFlatHole.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawFlatHole.Image = global::MiraRa.Properties.Resources.ToolDrawFlatHole;
			this.drawFlatHole.Location = new System.Drawing.Point(82, 22);
			this.drawFlatHole.Margin = new System.Windows.Forms.Padding(0);
			this.drawFlatHole.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawFlatHole.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawFlatHole.Name = "drawFlatHole";
			this.drawFlatHole.ShowArrow = false;
			this.drawFlatHole.ShowDisabledBackground = true;
			this.drawFlatHole.Size = new System.Drawing.Size(80, 22);
			this.drawFlatHole.TabIndex = 56;
			this.drawFlatHole.Text = "Flat Hole";
			this.drawFlatHole.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTipImage(this.drawFlatHole, null);
			this.drawFlatHole.Click += new System.EventHandler(this.drawFlatHole_Click);
			// 
			// groupMisc
			// 
			this.groupMisc.BarHeight = 18;
			this.groupMisc.Caption = "$1457 Misc";
			this.groupMisc.ClientColor = System.Drawing.SystemColors.Control;
			this.groupMisc.Collapsed = false;
			this.groupMisc.Controls.Add(this.columnLayoutPanel6);
			this.groupMisc.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupMisc.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
			this.groupMisc.Glyph = null;
			this.groupMisc.Location = new System.Drawing.Point(0, 679);
			this.groupMisc.Name = "groupMisc";
			this.groupMisc.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupMisc.Size = new System.Drawing.Size(166, 86);
			this.groupMisc.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
			this.groupMisc.TabIndex = 4;
			this.superTooltips.SetToolTipImage(this.groupMisc, null);
			// 
			// columnLayoutPanel6
			// 
			this.columnLayoutPanel6.Controls.Add(this.cmdDrawImage);
			this.columnLayoutPanel6.Controls.Add(this.cmdDrawSymbol);
			this.columnLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.columnLayoutPanel6.Location = new System.Drawing.Point(2, 20);
			this.columnLayoutPanel6.Name = "columnLayoutPanel6";
			this.columnLayoutPanel6.Padding = new System.Windows.Forms.Padding(0);
			this.columnLayoutPanel6.Size = new System.Drawing.Size(162, 64);
			this.columnLayoutPanel6.TabIndex = 61;
			this.superTooltips.SetToolTipImage(this.columnLayoutPanel6, null);
			// 
			// cmdDrawImage
			// 
			this.cmdDrawImage.BackColor = System.Drawing.Color.White;
			this.cmdDrawImage.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawImage.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawImage.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawImage.Checked = false;
			this.cmdDrawImage.CustomDraw = null;
			this.cmdDrawImage.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawImage.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawImage.DropDownControl = null;
			this.cmdDrawImage.DropDownMenu = null;
			this.cmdDrawImage.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawImage.Image = global::MiraRa.Properties.Resources.GeometriesDrawImage1;
			this.cmdDrawImage.Location = new System.Drawing.Point(0, 0);
			this.cmdDrawImage.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawImage.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawImage.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawImage.Name = "cmdDrawImage";
			this.cmdDrawImage.ShowArrow = false;
			this.cmdDrawImage.ShowDisabledBackground = true;
			this.cmdDrawImage.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawImage.TabIndex = 60;
			this.cmdDrawImage.Text = "$1459 Image";
			this.cmdDrawImage.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawImage, "$1505 Draw Viewport");
			this.superTooltips.SetToolTipImage(this.cmdDrawImage, null);
			this.cmdDrawImage.Click += new System.EventHandler(this.cmdDrawImage_Click);
			// 
			// cmdDrawSymbol
			// 
			this.cmdDrawSymbol.BackColor = System.Drawing.Color.White;
			this.cmdDrawSymbol.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawSymbol.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawSymbol.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawSymbol.Checked = false;
			this.columnLayoutPanel6.SetColumn(this.cmdDrawSymbol, 2);
			this.cmdDrawSymbol.CustomDraw = null;
			this.cmdDrawSymbol.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawSymbol.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawSymbol.DropDownControl = null;
			this.cmdDrawSymbol.DropDownMenu = null;
			this.cmdDrawSymbol.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawSymbol.Image = global::MiraRa.Properties.Resources.tbbToolDrawSymbol;
			this.cmdDrawSymbol.Location = new System.Drawing.Point(82, 0);
			this.cmdDrawSymbol.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawSymbol.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawSymbol.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawSymbol.Name = "cmdDrawSymbol";
			this.cmdDrawSymbol.ShowArrow = false;
			this.cmdDrawSymbol.ShowDisabledBackground = true;
			this.cmdDrawSymbol.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawSymbol.TabIndex = 56;
			this.cmdDrawSymbol.Text = "$1458 Symbol";
			this.cmdDrawSymbol.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawSymbol, "$1314 Draw Annotation Symbol");
			this.superTooltips.SetToolTipImage(this.cmdDrawSymbol, null);
			this.cmdDrawSymbol.Click += new System.EventHandler(this.cmdDrawSymbol_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.BarHeight = 18;
			this.groupBox4.Caption = "$1383 Text";
			this.groupBox4.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox4.Collapsed = false;
			this.groupBox4.Controls.Add(this.columnLayoutPanel5);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox4.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
			this.groupBox4.Glyph = null;
			this.groupBox4.Location = new System.Drawing.Point(0, 492);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupBox4.Size = new System.Drawing.Size(166, 67);
			this.groupBox4.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
			this.groupBox4.TabIndex = 3;
			this.superTooltips.SetToolTipImage(this.groupBox4, null);
			// 
			// columnLayoutPanel5
			// 
			this.columnLayoutPanel5.Controls.Add(this.cmdDrawTextBox);
			this.columnLayoutPanel5.Controls.Add(this.cmdDrawFieldBox);
			this.columnLayoutPanel5.Controls.Add(this.cmdDrawTextCallout);
			this.columnLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.columnLayoutPanel5.Location = new System.Drawing.Point(2, 20);
			this.columnLayoutPanel5.Name = "columnLayoutPanel5";
			this.columnLayoutPanel5.Padding = new System.Windows.Forms.Padding(0);
			this.columnLayoutPanel5.Size = new System.Drawing.Size(162, 45);
			this.columnLayoutPanel5.TabIndex = 61;
			this.superTooltips.SetToolTipImage(this.columnLayoutPanel5, null);
			// 
			// cmdDrawTextBox
			// 
			this.cmdDrawTextBox.BackColor = System.Drawing.Color.White;
			this.cmdDrawTextBox.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawTextBox.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawTextBox.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawTextBox.Checked = false;
			this.cmdDrawTextBox.CustomDraw = null;
			this.cmdDrawTextBox.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawTextBox.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawTextBox.DropDownControl = null;
			this.cmdDrawTextBox.DropDownMenu = null;
			this.cmdDrawTextBox.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawTextBox.Image = global::MiraRa.Properties.Resources.tbbToolDrawText;
			this.cmdDrawTextBox.Location = new System.Drawing.Point(0, 0);
			this.cmdDrawTextBox.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawTextBox.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawTextBox.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawTextBox.Name = "cmdDrawTextBox";
			this.cmdDrawTextBox.ShowArrow = false;
			this.cmdDrawTextBox.ShowDisabledBackground = true;
			this.cmdDrawTextBox.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawTextBox.TabIndex = 56;
			this.cmdDrawTextBox.Text = "$1456 Text Box";
			this.cmdDrawTextBox.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawTextBox, "$1310 Draw Annotation Text");
			this.superTooltips.SetToolTipImage(this.cmdDrawTextBox, null);
			this.cmdDrawTextBox.Click += new System.EventHandler(this.cmdDrawTextBox_Click);
			// 
			// cmdDrawFieldBox
			// 
			this.cmdDrawFieldBox.BackColor = System.Drawing.Color.White;
			this.cmdDrawFieldBox.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawFieldBox.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawFieldBox.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawFieldBox.Checked = false;
			this.cmdDrawFieldBox.CustomDraw = null;
			this.cmdDrawFieldBox.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawFieldBox.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawFieldBox.DropDownControl = null;
			this.cmdDrawFieldBox.DropDownMenu = null;
			this.cmdDrawFieldBox.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawFieldBox.Image = global::MiraRa.Properties.Resources.DrawFieldBox;
			this.cmdDrawFieldBox.Location = new System.Drawing.Point(0, 22);
			this.cmdDrawFieldBox.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawFieldBox.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawFieldBox.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawFieldBox.Name = "cmdDrawFieldBox";
			this.cmdDrawFieldBox.ShowArrow = false;
			this.cmdDrawFieldBox.ShowDisabledBackground = true;
			this.cmdDrawFieldBox.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawFieldBox.TabIndex = 56;
			this.cmdDrawFieldBox.Text = "$1512 Field Box";
			this.cmdDrawFieldBox.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawFieldBox, "$1513 Draw Field Box\nPlaces a field box geometry with a caption, name and value.");
			this.superTooltips.SetToolTipImage(this.cmdDrawFieldBox, null);
			this.cmdDrawFieldBox.Click += new System.EventHandler(this.cmdDrawFieldBox_Click);
			// 
			// cmdDrawTextCallout
			// 
			this.cmdDrawTextCallout.BackColor = System.Drawing.Color.White;
			this.cmdDrawTextCallout.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawTextCallout.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawTextCallout.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawTextCallout.Checked = false;
			this.columnLayoutPanel5.SetColumn(this.cmdDrawTextCallout, 2);
			this.cmdDrawTextCallout.CustomDraw = null;
			this.cmdDrawTextCallout.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawTextCallout.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawTextCallout.DropDownControl = null;
			this.cmdDrawTextCallout.DropDownMenu = null;
			this.cmdDrawTextCallout.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawTextCallout.Image = global::MiraRa.Properties.Resources.GeometriesDrawCallOut;
			this.cmdDrawTextCallout.Location = new System.Drawing.Point(82, 0);
			this.cmdDrawTextCallout.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawTextCallout.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawTextCallout.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawTextCallout.Name = "cmdDrawTextCallout";
			this.cmdDrawTextCallout.ShowArrow = false;
			this.cmdDrawTextCallout.ShowDisabledBackground = true;
			this.cmdDrawTextCallout.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawTextCallout.TabIndex = 60;
			this.cmdDrawTextCallout.Text = "$1423 Call Out";
			this.cmdDrawTextCallout.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawTextCallout, "$1481 Draw Call Out");
			this.superTooltips.SetToolTipImage(this.cmdDrawTextCallout, null);
			this.cmdDrawTextCallout.Click += new System.EventHandler(this.cmdDrawTextCallout_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.BarHeight = 18;
			this.groupBox3.Caption = "$1453 Dimensions";
			this.groupBox3.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox3.Collapsed = false;
			this.groupBox3.Controls.Add(this.columnLayoutPanel3);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
			this.groupBox3.Glyph = null;
			this.groupBox3.Location = new System.Drawing.Point(0, 372);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupBox3.Size = new System.Drawing.Size(166, 120);
			this.groupBox3.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
			this.groupBox3.TabIndex = 2;
			this.superTooltips.SetToolTipImage(this.groupBox3, null);
			// 
			// columnLayoutPanel3
			// 
			this.columnLayoutPanel3.Controls.Add(this.cmdDrawDimLinear);
			this.columnLayoutPanel3.Controls.Add(this.cmdDrawDimPoly);
			this.columnLayoutPanel3.Controls.Add(this.cmdDrawLegend);
			this.columnLayoutPanel3.Controls.Add(this.cmdDrawDimAngle);
			this.columnLayoutPanel3.Controls.Add(this.cmdDrawDimArc);
			this.columnLayoutPanel3.Controls.Add(this.cmdDrawViewPort);
			this.columnLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.columnLayoutPanel3.Location = new System.Drawing.Point(2, 20);
			this.columnLayoutPanel3.Name = "columnLayoutPanel3";
			this.columnLayoutPanel3.Padding = new System.Windows.Forms.Padding(0);
			this.columnLayoutPanel3.Size = new System.Drawing.Size(162, 66);
			this.columnLayoutPanel3.TabIndex = 61;
			this.superTooltips.SetToolTipImage(this.columnLayoutPanel3, null);
			// 
			// cmdDrawDimLinear
			// 
			this.cmdDrawDimLinear.BackColor = System.Drawing.Color.White;
			this.cmdDrawDimLinear.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawDimLinear.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawDimLinear.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawDimLinear.Checked = false;
			this.cmdDrawDimLinear.CustomDraw = null;
			this.cmdDrawDimLinear.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawDimLinear.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawDimLinear.DropDownControl = null;
			this.cmdDrawDimLinear.DropDownMenu = null;
			this.cmdDrawDimLinear.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawDimLinear.Image = global::MiraRa.Properties.Resources.tbbToolDrawDimension;
			this.cmdDrawDimLinear.Location = new System.Drawing.Point(0, 0);
			this.cmdDrawDimLinear.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawDimLinear.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawDimLinear.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawDimLinear.Name = "cmdDrawDimLinear";
			this.cmdDrawDimLinear.ShowArrow = false;
			this.cmdDrawDimLinear.ShowDisabledBackground = true;
			this.cmdDrawDimLinear.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawDimLinear.TabIndex = 56;
			this.cmdDrawDimLinear.Text = "$1454 Linear";
			this.cmdDrawDimLinear.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawDimLinear, "$1313 Draw Linear Dimension");
			this.superTooltips.SetToolTipImage(this.cmdDrawDimLinear, null);
			this.cmdDrawDimLinear.Click += new System.EventHandler(this.cmdDrawDimLinear_Click);
			// 
			// cmdDrawDimPoly
			// 
			this.cmdDrawDimPoly.BackColor = System.Drawing.Color.White;
			this.cmdDrawDimPoly.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawDimPoly.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawDimPoly.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawDimPoly.Checked = false;
			this.cmdDrawDimPoly.CustomDraw = null;
			this.cmdDrawDimPoly.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawDimPoly.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawDimPoly.DropDownControl = null;
			this.cmdDrawDimPoly.DropDownMenu = null;
			this.cmdDrawDimPoly.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawDimPoly.Image = global::MiraRa.Properties.Resources.GeometriesDrawPolyDim;
			this.cmdDrawDimPoly.Location = new System.Drawing.Point(0, 22);
			this.cmdDrawDimPoly.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawDimPoly.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawDimPoly.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawDimPoly.Name = "cmdDrawDimPoly";
			this.cmdDrawDimPoly.ShowArrow = false;
			this.cmdDrawDimPoly.ShowDisabledBackground = true;
			this.cmdDrawDimPoly.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawDimPoly.TabIndex = 58;
			this.cmdDrawDimPoly.Text = "$1449 Polyline";
			this.cmdDrawDimPoly.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawDimPoly, "$1364 Draw Polydimension");
			this.superTooltips.SetToolTipImage(this.cmdDrawDimPoly, null);
			this.cmdDrawDimPoly.Click += new System.EventHandler(this.cmdDrawDimPoly_Click);
			// 
			// cmdDrawLegend
			// 
			this.cmdDrawLegend.BackColor = System.Drawing.Color.White;
			this.cmdDrawLegend.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawLegend.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawLegend.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawLegend.Checked = false;
			this.cmdDrawLegend.CustomDraw = null;
			this.cmdDrawLegend.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawLegend.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawLegend.DropDownControl = null;
			this.cmdDrawLegend.DropDownMenu = null;
			this.cmdDrawLegend.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawLegend.Image = global::MiraRa.Properties.Resources.ToolDrawLegend;
			this.cmdDrawLegend.Location = new System.Drawing.Point(0, 44);
			this.cmdDrawLegend.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawLegend.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawLegend.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawLegend.Name = "cmdDrawLegend";
			this.cmdDrawLegend.ShowArrow = false;
			this.cmdDrawLegend.ShowDisabledBackground = true;
			this.cmdDrawLegend.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawLegend.TabIndex = 58;
			this.cmdDrawLegend.Text = "Legend";
			this.cmdDrawLegend.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawLegend, "$1504 Draw Legend");
			this.superTooltips.SetToolTipImage(this.cmdDrawLegend, null);
			this.cmdDrawLegend.Click += new System.EventHandler(this.cmdDrawLegend_Click);
			// 
			// cmdDrawDimAngle
			// 
			this.cmdDrawDimAngle.BackColor = System.Drawing.Color.White;
			this.cmdDrawDimAngle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawDimAngle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawDimAngle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawDimAngle.Checked = false;
			this.columnLayoutPanel3.SetColumn(this.cmdDrawDimAngle, 2);
			this.cmdDrawDimAngle.CustomDraw = null;
			this.cmdDrawDimAngle.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawDimAngle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawDimAngle.DropDownControl = null;
			this.cmdDrawDimAngle.DropDownMenu = null;
			this.cmdDrawDimAngle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawDimAngle.Image = global::MiraRa.Properties.Resources.GeometriesDrawAngle;
			this.cmdDrawDimAngle.Location = new System.Drawing.Point(82, 0);
			this.cmdDrawDimAngle.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawDimAngle.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawDimAngle.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawDimAngle.Name = "cmdDrawDimAngle";
			this.cmdDrawDimAngle.ShowArrow = false;
			this.cmdDrawDimAngle.ShowDisabledBackground = true;
			this.cmdDrawDimAngle.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawDimAngle.TabIndex = 57;
			this.cmdDrawDimAngle.Text = "$1455 Angle";
			this.cmdDrawDimAngle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawDimAngle, "$1322 Draw Angular Dimension");
			this.superTooltips.SetToolTipImage(this.cmdDrawDimAngle, null);
			this.cmdDrawDimAngle.Click += new System.EventHandler(this.cmdDrawDimAngle_Click);
			// 
			// cmdDrawDimArc
			// 
			this.cmdDrawDimArc.BackColor = System.Drawing.Color.White;
			this.cmdDrawDimArc.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawDimArc.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawDimArc.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawDimArc.Checked = false;
			this.columnLayoutPanel3.SetColumn(this.cmdDrawDimArc, 2);
			this.cmdDrawDimArc.CustomDraw = null;
			this.cmdDrawDimArc.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawDimArc.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawDimArc.DropDownControl = null;
			this.cmdDrawDimArc.DropDownMenu = null;
			this.cmdDrawDimArc.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawDimArc.Image = global::MiraRa.Properties.Resources.GeometriesDrawArcDim;
			this.cmdDrawDimArc.Location = new System.Drawing.Point(82, 22);
			this.cmdDrawDimArc.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawDimArc.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawDimArc.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawDimArc.Name = "cmdDrawDimArc";
			this.cmdDrawDimArc.ShowArrow = false;
			this.cmdDrawDimArc.ShowDisabledBackground = true;
			this.cmdDrawDimArc.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawDimArc.TabIndex = 60;
			this.cmdDrawDimArc.Text = "$1407 Arc";
			this.cmdDrawDimArc.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawDimArc, "$1374 Draw Arc Dimension");
			this.superTooltips.SetToolTipImage(this.cmdDrawDimArc, null);
			this.cmdDrawDimArc.Click += new System.EventHandler(this.cmdDrawDimArc_Click);
			// 
			// cmdDrawViewPort
			// 
			this.cmdDrawViewPort.BackColor = System.Drawing.Color.White;
			this.cmdDrawViewPort.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawViewPort.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawViewPort.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawViewPort.Checked = false;
			this.columnLayoutPanel3.SetColumn(this.cmdDrawViewPort, 2);
			this.cmdDrawViewPort.CustomDraw = null;
			this.cmdDrawViewPort.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawViewPort.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawViewPort.DropDownControl = null;
			this.cmdDrawViewPort.DropDownMenu = null;
			this.cmdDrawViewPort.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawViewPort.Image = global::MiraRa.Properties.Resources.View;
			this.cmdDrawViewPort.Location = new System.Drawing.Point(82, 44);
			this.cmdDrawViewPort.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawViewPort.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawViewPort.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawViewPort.Name = "cmdDrawViewPort";
			this.cmdDrawViewPort.ShowArrow = false;
			this.cmdDrawViewPort.ShowDisabledBackground = true;
			this.cmdDrawViewPort.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawViewPort.TabIndex = 58;
			this.cmdDrawViewPort.Text = "Viewport";
			this.cmdDrawViewPort.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawViewPort, "$1505 Draw Viewport\nPlaces a viewport rectangle geometry that indicates the bounds of the viewport.");
			this.superTooltips.SetToolTipImage(this.cmdDrawViewPort, null);
			this.cmdDrawViewPort.Click += new System.EventHandler(this.cmdDrawViewPort_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.BarHeight = 18;
			this.groupBox2.Caption = "$1452 Annotative Geometry ";
			this.groupBox2.ClientColor = System.Drawing.SystemColors.Control;
			this.groupBox2.Collapsed = false;
			this.groupBox2.Controls.Add(this.columnLayoutPanel1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption | SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
			this.groupBox2.Glyph = null;
			this.groupBox2.Location = new System.Drawing.Point(0, 175);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupBox2.Size = new System.Drawing.Size(166, 197);
			this.groupBox2.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
			this.groupBox2.TabIndex = 1;
			this.superTooltips.SetToolTipImage(this.groupBox2, null);
			// 
			// columnLayoutPanel1
			// 
			this.columnLayoutPanel1.Controls.Add(this.drawLine);
			this.columnLayoutPanel1.Controls.Add(this.drawArc);
			this.columnLayoutPanel1.Controls.Add(this.drawArcBSpline);
			this.columnLayoutPanel1.Controls.Add(this.drawRectangle);
			this.columnLayoutPanel1.Controls.Add(this.cmdDrawCircle);
			this.columnLayoutPanel1.Controls.Add(this.drawEllipse);
			this.columnLayoutPanel1.Controls.Add(this.drawPolygon);
			this.columnLayoutPanel1.Controls.Add(this.cmdCardinalPolygon);
			this.columnLayoutPanel1.Controls.Add(this.drawPolyline);
			this.columnLayoutPanel1.Controls.Add(this.cmdDrawSpline);
			this.columnLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.columnLayoutPanel1.Location = new System.Drawing.Point(2, 20);
			this.columnLayoutPanel1.Name = "columnLayoutPanel1";
			this.columnLayoutPanel1.Padding = new System.Windows.Forms.Padding(0);
			this.columnLayoutPanel1.Size = new System.Drawing.Size(162, 175);
			this.columnLayoutPanel1.TabIndex = 70;
			this.superTooltips.SetToolTipImage(this.columnLayoutPanel1, null);
			// 
			// drawLine
			// 
			this.drawLine.BackColor = System.Drawing.Color.White;
			this.drawLine.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawLine.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawLine.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawLine.Checked = false;
			this.drawLine.CustomDraw = null;
			this.drawLine.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawLine.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawLine.DropDownControl = null;
			this.drawLine.DropDownMenu = null;
			this.drawLine.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawLine.Image = global::MiraRa.Properties.Resources.tbbToolDrawLine;
			this.drawLine.Location = new System.Drawing.Point(0, 0);
			this.drawLine.Margin = new System.Windows.Forms.Padding(0);
			this.drawLine.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawLine.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawLine.Name = "drawLine";
			this.drawLine.ShowArrow = false;
			this.drawLine.ShowDisabledBackground = true;
			this.drawLine.Size = new System.Drawing.Size(80, 22);
			this.drawLine.TabIndex = 63;
			this.drawLine.Text = "$1382 Line";
			this.drawLine.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawLine, "$1307 Draw Annotation Line");
			this.superTooltips.SetToolTipImage(this.drawLine, null);
			this.drawLine.Click += new System.EventHandler(this.drawLine_Click);
			// 
			// drawArc
			// 
			this.drawArc.BackColor = System.Drawing.Color.White;
			this.drawArc.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawArc.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawArc.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawArc.Checked = false;
			this.drawArc.CustomDraw = null;
			this.drawArc.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawArc.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawArc.DropDownControl = null;
			this.drawArc.DropDownMenu = null;
			this.drawArc.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawArc.Image = global::MiraRa.Properties.Resources.GeometriesDrawArc;
			this.drawArc.Location = new System.Drawing.Point(0, 22);
			this.drawArc.Margin = new System.Windows.Forms.Padding(0);
			this.drawArc.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawArc.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawArc.Name = "drawArc";
			this.drawArc.ShowArrow = false;
			this.drawArc.ShowDisabledBackground = true;
			this.drawArc.Size = new System.Drawing.Size(80, 22);
			this.drawArc.TabIndex = 66;
			this.drawArc.Text = "$1407 Arc";
			this.drawArc.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawArc, "$1315 Draw Annotation Arc");
			this.superTooltips.SetToolTipImage(this.drawArc, null);
			this.drawArc.Click += new System.EventHandler(this.drawArc_Click);
			// 
			// drawArcBSpline
			// 
			this.drawArcBSpline.BackColor = System.Drawing.Color.White;
			this.drawArcBSpline.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawArcBSpline.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawArcBSpline.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawArcBSpline.Checked = false;
			this.drawArcBSpline.CustomDraw = null;
			this.drawArcBSpline.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawArcBSpline.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawArcBSpline.DropDownControl = null;
			this.drawArcBSpline.DropDownMenu = null;
			this.drawArcBSpline.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawArcBSpline.Image = global::MiraRa.Properties.Resources.ToolDrawArcBSpline;
			this.drawArcBSpline.Location = new System.Drawing.Point(0, 44);
			this.drawArcBSpline.Margin = new System.Windows.Forms.Padding(0);
			this.drawArcBSpline.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawArcBSpline.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawArcBSpline.Name = "drawArcBSpline";
			this.drawArcBSpline.ShowArrow = false;
			this.drawArcBSpline.ShowDisabledBackground = true;
			this.drawArcBSpline.Size = new System.Drawing.Size(80, 22);
			this.drawArcBSpline.TabIndex = 69;
			this.drawArcBSpline.Text = "Arc Spline";
			this.drawArcBSpline.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTipImage(this.drawArcBSpline, null);
			this.drawArcBSpline.Click += new System.EventHandler(this.drawArcBSpline_Click);
			// 
			// drawRectangle
			// 
			this.drawRectangle.BackColor = System.Drawing.Color.White;
			this.drawRectangle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawRectangle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawRectangle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawRectangle.Checked = false;
			this.columnLayoutPanel1.SetColumn(this.drawRectangle, 2);
			this.drawRectangle.CustomDraw = null;
			this.drawRectangle.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawRectangle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawRectangle.DropDownControl = null;
			this.drawRectangle.DropDownMenu = null;
			this.drawRectangle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawRectangle.Image = global::MiraRa.Properties.Resources.tbbToolDrawRectangle;
			this.drawRectangle.Location = new System.Drawing.Point(82, 0);
			this.drawRectangle.Margin = new System.Windows.Forms.Padding(0);
			this.drawRectangle.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawRectangle.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawRectangle.Name = "drawRectangle";
			this.drawRectangle.ShowArrow = false;
			this.drawRectangle.ShowDisabledBackground = true;
			this.drawRectangle.Size = new System.Drawing.Size(80, 22);
			this.drawRectangle.TabIndex = 64;
			this.drawRectangle.Text = "$1447 Rectangle";
			this.drawRectangle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawRectangle, "$1308 Draw Annotation Rectangle");
			this.superTooltips.SetToolTipImage(this.drawRectangle, null);
			this.drawRectangle.Click += new System.EventHandler(this.drawRectangle_Click);
			// 
			// cmdDrawCircle
			// 
			this.cmdDrawCircle.BackColor = System.Drawing.Color.White;
			this.cmdDrawCircle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawCircle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawCircle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawCircle.Checked = false;
			this.columnLayoutPanel1.SetColumn(this.cmdDrawCircle, 2);
			this.cmdDrawCircle.CustomDraw = null;
			this.cmdDrawCircle.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawCircle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawCircle.DropDownControl = null;
			this.cmdDrawCircle.DropDownMenu = null;
			this.cmdDrawCircle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawCircle.Image = global::MiraRa.Properties.Resources.DrawCircle;
			this.cmdDrawCircle.Location = new System.Drawing.Point(82, 22);
			this.cmdDrawCircle.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawCircle.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawCircle.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawCircle.Name = "cmdDrawCircle";
			this.cmdDrawCircle.ShowArrow = false;
			this.cmdDrawCircle.ShowDisabledBackground = true;
			this.cmdDrawCircle.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawCircle.TabIndex = 68;
			this.cmdDrawCircle.Text = "$1451 Circle";
			this.cmdDrawCircle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawCircle, "$1377 Draw Annotation Circle");
			this.superTooltips.SetToolTipImage(this.cmdDrawCircle, null);
			this.cmdDrawCircle.Click += new System.EventHandler(this.cmdDrawCircle_Click);
			// 
			// drawEllipse
			// 
			this.drawEllipse.BackColor = System.Drawing.Color.White;
			this.drawEllipse.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawEllipse.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawEllipse.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawEllipse.Checked = false;
			this.columnLayoutPanel1.SetColumn(this.drawEllipse, 2);
			this.drawEllipse.CustomDraw = null;
			this.drawEllipse.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawEllipse.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawEllipse.DropDownControl = null;
			this.drawEllipse.DropDownMenu = null;
			this.drawEllipse.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawEllipse.Image = global::MiraRa.Properties.Resources.tbbToolDrawEllipse;
			this.drawEllipse.Location = new System.Drawing.Point(82, 44);
			this.drawEllipse.Margin = new System.Windows.Forms.Padding(0);
			this.drawEllipse.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawEllipse.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawEllipse.Name = "drawEllipse";
			this.drawEllipse.ShowArrow = false;
			this.drawEllipse.ShowDisabledBackground = true;
			this.drawEllipse.Size = new System.Drawing.Size(80, 22);
			this.drawEllipse.TabIndex = 65;
			this.drawEllipse.Text = "$1448 Ellipse";
			this.drawEllipse.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawEllipse, "$1309 Draw Annotation Ellipsis");
			this.superTooltips.SetToolTipImage(this.drawEllipse, null);
			this.drawEllipse.Click += new System.EventHandler(this.drawEllipse_Click);
			// 
			// drawPolygon
			// 
			this.drawPolygon.BackColor = System.Drawing.Color.White;
			this.drawPolygon.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPolygon.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPolygon.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPolygon.Checked = false;
			this.columnLayoutPanel1.SetColumn(this.drawPolygon, 2);
			this.drawPolygon.CustomDraw = null;
			this.drawPolygon.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPolygon.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPolygon.DropDownControl = null;
			this.drawPolygon.DropDownMenu = null;
			this.drawPolygon.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPolygon.Image = global::MiraRa.Properties.Resources.DrawPolygon;
			this.drawPolygon.Location = new System.Drawing.Point(82, 66);
			this.drawPolygon.Margin = new System.Windows.Forms.Padding(0);
			this.drawPolygon.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPolygon.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPolygon.Name = "drawPolygon";
			this.drawPolygon.ShowArrow = false;
			this.drawPolygon.ShowDisabledBackground = true;
			this.drawPolygon.Size = new System.Drawing.Size(80, 22);
			this.drawPolygon.TabIndex = 67;
			this.drawPolygon.Text = "$1450 Polygon";
			this.drawPolygon.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPolygon, "$1312 Draw Annotation Polygon");
			this.superTooltips.SetToolTipImage(this.drawPolygon, null);
			this.drawPolygon.Click += new System.EventHandler(this.drawPolygon_Click);
			// 
			// cmdCardinalPolygon
			// 
			this.cmdCardinalPolygon.BackColor = System.Drawing.Color.White;
			this.cmdCardinalPolygon.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdCardinalPolygon.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdCardinalPolygon.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdCardinalPolygon.Checked = false;
			this.columnLayoutPanel1.SetColumn(this.cmdCardinalPolygon, 2);
			this.cmdCardinalPolygon.CustomDraw = null;
			this.cmdCardinalPolygon.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdCardinalPolygon.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdCardinalPolygon.DropDownControl = null;
			this.cmdCardinalPolygon.DropDownMenu = null;
			this.cmdCardinalPolygon.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdCardinalPolygon.Image = global::MiraRa.Properties.Resources.tbbToolDrawCardinalPolygon;
			this.cmdCardinalPolygon.Location = new System.Drawing.Point(82, 88);
			this.cmdCardinalPolygon.Margin = new System.Windows.Forms.Padding(0);
			this.cmdCardinalPolygon.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdCardinalPolygon.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdCardinalPolygon.Name = "cmdCardinalPolygon";
			this.cmdCardinalPolygon.ShowArrow = false;
			this.cmdCardinalPolygon.ShowDisabledBackground = true;
			this.cmdCardinalPolygon.Size = new System.Drawing.Size(80, 22);
			this.cmdCardinalPolygon.TabIndex = 70;
			this.cmdCardinalPolygon.Text = "Polyspline";
			this.cmdCardinalPolygon.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdCardinalPolygon, "$1311 Draw Annotation Polyline");
			this.superTooltips.SetToolTipImage(this.cmdCardinalPolygon, null);
			this.cmdCardinalPolygon.Click += new System.EventHandler(this.cmdCardinalPolygon_Click);
			// 
			// drawPolyline
			// 
			this.drawPolyline.BackColor = System.Drawing.Color.White;
			this.drawPolyline.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPolyline.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPolyline.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPolyline.Checked = false;
			this.drawPolyline.CustomDraw = null;
			this.drawPolyline.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPolyline.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPolyline.DropDownControl = null;
			this.drawPolyline.DropDownMenu = null;
			this.drawPolyline.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPolyline.Image = global::MiraRa.Properties.Resources.tbbToolDrawPolyline;
			this.drawPolyline.Location = new System.Drawing.Point(0, 66);
			this.drawPolyline.Margin = new System.Windows.Forms.Padding(0);
			this.drawPolyline.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPolyline.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPolyline.Name = "drawPolyline";
			this.drawPolyline.ShowArrow = false;
			this.drawPolyline.ShowDisabledBackground = true;
			this.drawPolyline.Size = new System.Drawing.Size(80, 22);
			this.drawPolyline.TabIndex = 68;
			this.drawPolyline.Text = "$1449 Polyline";
			this.drawPolyline.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPolyline, "$1311 Draw Annotation Polyline");
			this.superTooltips.SetToolTipImage(this.drawPolyline, null);
			this.drawPolyline.Click += new System.EventHandler(this.drawPolyline_Click);
			// 
			// cmdDrawSpline
			// 
			this.cmdDrawSpline.BackColor = System.Drawing.Color.White;
			this.cmdDrawSpline.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawSpline.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawSpline.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawSpline.Checked = false;
			this.cmdDrawSpline.CustomDraw = null;
			this.cmdDrawSpline.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawSpline.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawSpline.DropDownControl = null;
			this.cmdDrawSpline.DropDownMenu = null;
			this.cmdDrawSpline.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawSpline.Image = global::MiraRa.Properties.Resources.GeometrySpline;
			this.cmdDrawSpline.Location = new System.Drawing.Point(0, 88);
			this.cmdDrawSpline.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawSpline.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawSpline.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawSpline.Name = "cmdDrawSpline";
			this.cmdDrawSpline.ShowArrow = false;
			this.cmdDrawSpline.ShowDisabledBackground = true;
			this.cmdDrawSpline.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawSpline.TabIndex = 69;
			this.cmdDrawSpline.Text = "Spline";
			this.cmdDrawSpline.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawSpline, "$1311 Draw Annotation Polyline");
			this.superTooltips.SetToolTipImage(this.cmdDrawSpline, null);
			this.cmdDrawSpline.Click += new System.EventHandler(this.cmdDrawSpline_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.BarHeight = 18;
			this.groupBox1.Caption = "$1446 Piece Geometry (Reflective)";
			this.groupBox1.ClientColor = System.Drawing.Color.WhiteSmoke;
			this.groupBox1.Collapsed = false;
			this.groupBox1.Controls.Add(this.colPanelRGeo);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.BackgroundBorder;
			this.groupBox1.Glyph = null;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 20, 2, 2);
			this.groupBox1.Size = new System.Drawing.Size(166, 175);
			this.groupBox1.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Flat;
			this.groupBox1.TabIndex = 0;
			this.superTooltips.SetToolTipImage(this.groupBox1, null);
			// 
			// colPanelRGeo
			// 
			this.colPanelRGeo.Controls.Add(this.drawPieceLine);
			this.colPanelRGeo.Controls.Add(this.drawPieceRectangle);
			this.colPanelRGeo.Controls.Add(this.drawPieceArc);
			this.colPanelRGeo.Controls.Add(this.cmdDrawPieceCircle);
			this.colPanelRGeo.Controls.Add(this.drawPiecePolyline);
			this.colPanelRGeo.Controls.Add(this.drawPieceEllipse);
			this.colPanelRGeo.Controls.Add(this.drawPiecePolygon);
			this.colPanelRGeo.Dock = System.Windows.Forms.DockStyle.Top;
			this.colPanelRGeo.Location = new System.Drawing.Point(2, 20);
			this.colPanelRGeo.Name = "colPanelRGeo";
			this.colPanelRGeo.Padding = new System.Windows.Forms.Padding(0);
			this.colPanelRGeo.Size = new System.Drawing.Size(162, 153);
			this.colPanelRGeo.TabIndex = 62;
			this.superTooltips.SetToolTipImage(this.colPanelRGeo, null);
			// 
			// drawPieceLine
			// 
			this.drawPieceLine.BackColor = System.Drawing.Color.White;
			this.drawPieceLine.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPieceLine.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPieceLine.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPieceLine.Checked = false;
			this.drawPieceLine.CustomDraw = null;
			this.drawPieceLine.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPieceLine.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPieceLine.DropDownControl = null;
			this.drawPieceLine.DropDownMenu = null;
			this.drawPieceLine.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPieceLine.Image = global::MiraRa.Properties.Resources.redToolDrawLine;
			this.drawPieceLine.Location = new System.Drawing.Point(0, 0);
			this.drawPieceLine.Margin = new System.Windows.Forms.Padding(0);
			this.drawPieceLine.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPieceLine.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPieceLine.Name = "drawPieceLine";
			this.drawPieceLine.ShowArrow = false;
			this.drawPieceLine.ShowDisabledBackground = true;
			this.drawPieceLine.Size = new System.Drawing.Size(80, 22);
			this.drawPieceLine.TabIndex = 56;
			this.drawPieceLine.Text = "$1382 Line";
			this.drawPieceLine.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPieceLine, "$1304 Draw piece line");
			this.superTooltips.SetToolTipImage(this.drawPieceLine, null);
			this.drawPieceLine.Click += new System.EventHandler(this.drawPieceLine_Click);
			// 
			// drawPieceRectangle
			// 
			this.drawPieceRectangle.BackColor = System.Drawing.Color.White;
			this.drawPieceRectangle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPieceRectangle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPieceRectangle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPieceRectangle.Checked = false;
			this.colPanelRGeo.SetColumn(this.drawPieceRectangle, 2);
			this.drawPieceRectangle.CustomDraw = null;
			this.drawPieceRectangle.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPieceRectangle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPieceRectangle.DropDownControl = null;
			this.drawPieceRectangle.DropDownMenu = null;
			this.drawPieceRectangle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPieceRectangle.Image = global::MiraRa.Properties.Resources.redToolDrawRectangle;
			this.drawPieceRectangle.Location = new System.Drawing.Point(82, 0);
			this.drawPieceRectangle.Margin = new System.Windows.Forms.Padding(0);
			this.drawPieceRectangle.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPieceRectangle.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPieceRectangle.Name = "drawPieceRectangle";
			this.drawPieceRectangle.ShowArrow = false;
			this.drawPieceRectangle.ShowDisabledBackground = true;
			this.drawPieceRectangle.Size = new System.Drawing.Size(80, 22);
			this.drawPieceRectangle.TabIndex = 57;
			this.drawPieceRectangle.Text = "$1447 Rectangle";
			this.drawPieceRectangle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPieceRectangle, "$1319 Draw Rectangle");
			this.superTooltips.SetToolTipImage(this.drawPieceRectangle, null);
			this.drawPieceRectangle.Click += new System.EventHandler(this.drawPieceRectangle_Click);
			// 
			// drawPieceArc
			// 
			this.drawPieceArc.BackColor = System.Drawing.Color.White;
			this.drawPieceArc.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPieceArc.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPieceArc.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPieceArc.Checked = false;
			this.drawPieceArc.CustomDraw = null;
			this.drawPieceArc.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPieceArc.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPieceArc.DropDownControl = null;
			this.drawPieceArc.DropDownMenu = null;
			this.drawPieceArc.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPieceArc.Image = global::MiraRa.Properties.Resources.redDrawArc;
			this.drawPieceArc.Location = new System.Drawing.Point(0, 22);
			this.drawPieceArc.Margin = new System.Windows.Forms.Padding(0);
			this.drawPieceArc.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPieceArc.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPieceArc.Name = "drawPieceArc";
			this.drawPieceArc.ShowArrow = false;
			this.drawPieceArc.ShowDisabledBackground = true;
			this.drawPieceArc.Size = new System.Drawing.Size(80, 22);
			this.drawPieceArc.TabIndex = 60;
			this.drawPieceArc.Text = "$1407 Arc";
			this.drawPieceArc.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPieceArc, "$1305 Draw piece arc\n");
			this.superTooltips.SetToolTipImage(this.drawPieceArc, null);
			this.drawPieceArc.Click += new System.EventHandler(this.drawPieceArc_Click);
			// 
			// cmdDrawPieceCircle
			// 
			this.cmdDrawPieceCircle.BackColor = System.Drawing.Color.White;
			this.cmdDrawPieceCircle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.cmdDrawPieceCircle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.cmdDrawPieceCircle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdDrawPieceCircle.Checked = false;
			this.colPanelRGeo.SetColumn(this.cmdDrawPieceCircle, 2);
			this.cmdDrawPieceCircle.CustomDraw = null;
			this.cmdDrawPieceCircle.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdDrawPieceCircle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.cmdDrawPieceCircle.DropDownControl = null;
			this.cmdDrawPieceCircle.DropDownMenu = null;
			this.cmdDrawPieceCircle.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdDrawPieceCircle.Image = global::MiraRa.Properties.Resources.DrawPieceCircle;
			this.cmdDrawPieceCircle.Location = new System.Drawing.Point(82, 22);
			this.cmdDrawPieceCircle.Margin = new System.Windows.Forms.Padding(0);
			this.cmdDrawPieceCircle.MaximumSize = new System.Drawing.Size(200, 22);
			this.cmdDrawPieceCircle.MinimumSize = new System.Drawing.Size(25, 22);
			this.cmdDrawPieceCircle.Name = "cmdDrawPieceCircle";
			this.cmdDrawPieceCircle.ShowArrow = false;
			this.cmdDrawPieceCircle.ShowDisabledBackground = true;
			this.cmdDrawPieceCircle.Size = new System.Drawing.Size(80, 22);
			this.cmdDrawPieceCircle.TabIndex = 58;
			this.cmdDrawPieceCircle.Text = "$1451 Circle";
			this.cmdDrawPieceCircle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.cmdDrawPieceCircle, "$1376 Draw Piece Circle");
			this.superTooltips.SetToolTipImage(this.cmdDrawPieceCircle, null);
			this.cmdDrawPieceCircle.Click += new System.EventHandler(this.cmdDrawPieceCircle_Click);
			// 
			// drawPiecePolyline
			// 
			this.drawPiecePolyline.BackColor = System.Drawing.Color.White;
			this.drawPiecePolyline.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPiecePolyline.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPiecePolyline.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPiecePolyline.Checked = false;
			this.drawPiecePolyline.CustomDraw = null;
			this.drawPiecePolyline.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPiecePolyline.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPiecePolyline.DropDownControl = null;
			this.drawPiecePolyline.DropDownMenu = null;
			this.drawPiecePolyline.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPiecePolyline.Image = global::MiraRa.Properties.Resources.redToolDrawPolyline;
			this.drawPiecePolyline.Location = new System.Drawing.Point(0, 44);
			this.drawPiecePolyline.Margin = new System.Windows.Forms.Padding(0);
			this.drawPiecePolyline.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPiecePolyline.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPiecePolyline.Name = "drawPiecePolyline";
			this.drawPiecePolyline.ShowArrow = false;
			this.drawPiecePolyline.ShowDisabledBackground = true;
			this.drawPiecePolyline.Size = new System.Drawing.Size(80, 22);
			this.drawPiecePolyline.TabIndex = 58;
			this.drawPiecePolyline.Text = "$1449 Polyline";
			this.drawPiecePolyline.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPiecePolyline, "$1306 Draw piece polyline");
			this.superTooltips.SetToolTipImage(this.drawPiecePolyline, null);
			this.drawPiecePolyline.Click += new System.EventHandler(this.drawPiecePolyline_Click);
			// 
			// drawPieceEllipse
			// 
			this.drawPieceEllipse.BackColor = System.Drawing.Color.White;
			this.drawPieceEllipse.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPieceEllipse.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPieceEllipse.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPieceEllipse.Checked = false;
			this.colPanelRGeo.SetColumn(this.drawPieceEllipse, 2);
			this.drawPieceEllipse.CustomDraw = null;
			this.drawPieceEllipse.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPieceEllipse.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPieceEllipse.DropDownControl = null;
			this.drawPieceEllipse.DropDownMenu = null;
			this.drawPieceEllipse.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPieceEllipse.Image = global::MiraRa.Properties.Resources.redToolDrawEllipse;
			this.drawPieceEllipse.Location = new System.Drawing.Point(82, 44);
			this.drawPieceEllipse.Margin = new System.Windows.Forms.Padding(0);
			this.drawPieceEllipse.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPieceEllipse.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPieceEllipse.Name = "drawPieceEllipse";
			this.drawPieceEllipse.ShowArrow = false;
			this.drawPieceEllipse.ShowDisabledBackground = true;
			this.drawPieceEllipse.Size = new System.Drawing.Size(80, 22);
			this.drawPieceEllipse.TabIndex = 61;
			this.drawPieceEllipse.Text = "$1448 Ellipse";
			this.drawPieceEllipse.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPieceEllipse, "$1321 Draw Ellipsis");
			this.superTooltips.SetToolTipImage(this.drawPieceEllipse, null);
			this.drawPieceEllipse.Click += new System.EventHandler(this.drawPieceEllipse_Click);
			// 
			// drawPiecePolygon
			// 
			this.drawPiecePolygon.BackColor = System.Drawing.Color.White;
			this.drawPiecePolygon.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Solid;
			this.drawPiecePolygon.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.ImageAndText;
			this.drawPiecePolygon.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
			this.drawPiecePolygon.Checked = false;
			this.colPanelRGeo.SetColumn(this.drawPiecePolygon, 2);
			this.drawPiecePolygon.CustomDraw = null;
			this.drawPiecePolygon.DialogResult = System.Windows.Forms.DialogResult.None;
			this.drawPiecePolygon.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
			this.drawPiecePolygon.DropDownControl = null;
			this.drawPiecePolygon.DropDownMenu = null;
			this.drawPiecePolygon.Font = new System.Drawing.Font("Arial Unicode MS", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.drawPiecePolygon.Image = global::MiraRa.Properties.Resources.DrawPiecePolygon;
			this.drawPiecePolygon.Location = new System.Drawing.Point(82, 66);
			this.drawPiecePolygon.Margin = new System.Windows.Forms.Padding(0);
			this.drawPiecePolygon.MaximumSize = new System.Drawing.Size(200, 22);
			this.drawPiecePolygon.MinimumSize = new System.Drawing.Size(25, 22);
			this.drawPiecePolygon.Name = "drawPiecePolygon";
			this.drawPiecePolygon.ShowArrow = false;
			this.drawPiecePolygon.ShowDisabledBackground = true;
			this.drawPiecePolygon.Size = new System.Drawing.Size(80, 22);
			this.drawPiecePolygon.TabIndex = 59;
			this.drawPiecePolygon.Text = "$1450 Polygon";
			this.drawPiecePolygon.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
			this.superTooltips.SetToolTip(this.drawPiecePolygon, "$1320 Draw Polygon");
			this.superTooltips.SetToolTipImage(this.drawPiecePolygon, null);
			this.drawPiecePolygon.Click += new System.EventHandler(this.drawPiecePolygon_Click);
			// 
			// superTooltips
			// 
			this.superTooltips.InitialDelay = 2000;
			this.superTooltips.ShowDelay = 5000;
			// 
			// popupAddGeometry
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.groupMisc);
			this.Controls.Add(this.groupTargets);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.Name = "popupAddGeometry";
			this.Size = new System.Drawing.Size(166, 756);
			this.superTooltips.SetToolTipImage(this, null);
			this.Load += new System.EventHandler(this.popupAddGeometry_Load);
			this.groupTargets.ResumeLayout(false);
			this.columnLayoutPanel4.ResumeLayout(false);
			this.groupMisc.ResumeLayout(false);
			this.columnLayoutPanel6.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.columnLayoutPanel5.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.columnLayoutPanel3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.columnLayoutPanel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.colPanelRGeo.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events

		/// <summary>
		/// Each handler starts its tool first and closes the popup afterwards; cmdDrawImage_Click
		/// is the only handler that does these in the other order.
		/// </summary>
		private void drawPieceLine_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawPieceLine("");
			ClosePopup();
		}

		private void drawPieceArc_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawPieceArc("");
			ClosePopup();
		}

		private void drawPiecePolyline_Click(object sender, System.EventArgs e)
		{
			// This is an exact match, so Ctrl+Shift or Ctrl+Alt starts the plain polyline tool,
			// not the composite one.
			if( Control.ModifierKeys == Keys.Control )
			{
				// When Ctrl alone is held, the composite variant replaces the plain piece
				// polyline; the popup is closed afterwards in both branches.
				_renderBox.DrawPieceCompositPolyline("");
			}
			else
			{
				_renderBox.DrawPiecePolyline("");
			}
			
			ClosePopup();
		}

		private void drawPieceRectangle_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawPieceRectangle("");
			ClosePopup();
		}

		private void drawPieceEllipse_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawPieceEllipse("");
			ClosePopup();
		}

		private void drawPiecePolygon_Click(object sender, System.EventArgs e)
		{
			// Only Ctrl on its own selects the composite polygon. Any other modifier combination
			// falls through to the plain tool.
			if( Control.ModifierKeys == Keys.Control )
			{
				_renderBox.DrawPieceCompositPolygon("");
			}
			else
			{
				_renderBox.DrawPiecePolygon("");
			}
			
			ClosePopup();
		}

		private void drawLine_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawLine("");
			ClosePopup();
		}

		private void drawRectangle_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawRectangle("");
			ClosePopup();
		}

		private void drawArc_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawArc("");
			ClosePopup();
		}

		private void drawPolyline_Click(object sender, System.EventArgs e)
		{
			// Only Ctrl on its own selects the composite polyline.
			if( Control.ModifierKeys == Keys.Control )
			{
				_renderBox.DrawCompositPolyline("");
			}
			else
			{
				_renderBox.DrawPolyline("");
			}
			
			ClosePopup();
		}

		private void drawEllipse_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawEllipse("");
			ClosePopup();
		}

		private void drawPolygon_Click(object sender, System.EventArgs e)
		{
			// Only Ctrl on its own selects the composite polygon.
			if( Control.ModifierKeys == Keys.Control )
			{
				_renderBox.DrawCompositPolygon("");
			}
			else
			{
				_renderBox.DrawPolygon("");
			}
			
			ClosePopup();
		}

		private void cmdDrawDimLinear_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawDimLinear("");
			ClosePopup();
		}

		private void cmdDrawDimArc_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawDimArc("");
			ClosePopup();
		}

		private void cmdDrawDimPoly_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawDimPoly("");
			ClosePopup();
		}

		private void cmdDrawDimAngle_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawDimAngle("");
			ClosePopup();
		}

		private void cmdDrawTextBox_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawText("");
			ClosePopup();
		}

		private void cmdDrawTextCallout_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawDimCallOut("");
			ClosePopup();
		}

		private void cmdDrawSymbol_Click(object sender, System.EventArgs e)
		{
			_renderBox.DrawSymbol("");
			ClosePopup();
		}

		private void cmdDrawImage_Click(object sender, System.EventArgs e)
		{
			// Unlike the other tools, the popup closes before the image tool starts.
			ClosePopup();
			_renderBox.DrawImage("");
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// All tool handlers close the popup through the CAD surface, not by hiding this control.
		/// </summary>
		private void ClosePopup()
		{
			_CadSurface.ClosePopupAddGeometry();
		}
			
		#endregion

		/// <summary>
		/// This runs when the control first loads, after the constructor has built the whole
		/// control tree, so every caption and tooltip already exists when localization walks it.
		/// </summary>
		private void popupAddGeometry_Load(object sender, EventArgs e)
		{
			// Localization
			try
			{
				// If localization throws, the exception is swallowed and the popup keeps its
				// designer captions, including the "$nnnn" prefixes.
				CADLocalization.LocalizeControls( this, null );
				// components holds superTooltips, so this call is the one that reaches the tooltip
				// texts; LocalizeControls covers only the controls.
				CADLocalization.LocalizeComponents( components );
			}
			catch( Exception ) { }
		}

		/// <summary>
		/// The piece circle and the annotation circle use separate RenderSurface calls, one for
		/// each group.
		/// </summary>
		private void cmdDrawPieceCircle_Click(object sender, EventArgs e)
		{
			_renderBox.DrawPieceCircle("");
			ClosePopup();
		}

		private void cmdDrawCircle_Click(object sender, EventArgs e)
		{
			_renderBox.DrawCircle("");
			ClosePopup();
		}

		/// <summary>
		/// The next six handlers each start a single tool with no modifier check.
		/// </summary>
		private void cmdDrawPieceCenterRectangle_Click(object sender, EventArgs e)
		{
			_renderBox.DrawPieceCenterRectangle("");
			ClosePopup();
		}

		private void cmdDrawCenterRectangle_Click(object sender, EventArgs e)
		{
			_renderBox.DrawCenterRectangle("");
			ClosePopup();
		}

		/// <summary>
		/// This makes the same call that drawPiecePolygon_Click makes when only Ctrl is held, but
		/// without checking the key.
		/// </summary>
		private void drawPieceCompositPolygon_Click(object sender, EventArgs e)
		{
			_renderBox.DrawPieceCompositPolygon("");
			ClosePopup();
		}

		/// <summary>
		/// This makes the same call as the Ctrl branch of drawPiecePolyline_Click.
		/// </summary>
		private void drawPieceCompositPolyline_Click(object sender, EventArgs e)
		{
			_renderBox.DrawPieceCompositPolyline("");
			ClosePopup();
		}

		/// <summary>
		/// This matches the Ctrl branch of drawPolyline_Click.
		/// </summary>
		private void drawCompositPolyline_Click(object sender, EventArgs e)
		{
			_renderBox.DrawCompositPolyline("");
			ClosePopup();
		}

		/// <summary>
		/// This matches the Ctrl branch of drawPolygon_Click.
		/// </summary>
		private void drawCompositPolylgon_Click(object sender, EventArgs e)
		{
			_renderBox.DrawCompositPolygon("");
			ClosePopup();
		}

		/// <summary>
		/// This handler is attached to the Legend button in the Dimensions group.
		/// </summary>
		private void cmdDrawLegend_Click(object sender, EventArgs e)
		{
			_renderBox.DrawLegend("");
			ClosePopup();
		}

		/// <summary>
		/// This handler is attached to the Viewport button, which is also in the Dimensions group.
		/// </summary>
		private void cmdDrawViewPort_Click(object sender, EventArgs e)
		{
			_renderBox.DrawViewPort("");
			ClosePopup();
		}

		/// <summary>
		/// InitializeComponent attaches this handler to the drawZone button, even though the
		/// handler name has a cmd prefix.
		/// </summary>
		private void cmdDrawZone_Click(object sender, EventArgs e)
		{
			_renderBox.DrawZone("");
			ClosePopup();
		}

		/// <summary>
		/// The Targets group buttons (notch, side hole, flat hole) map to the DrawTarget* methods,
		/// while Zone in the same group calls DrawZone.
		/// </summary>
		private void drawVNotch_Click(object sender, EventArgs e)
		{
			_renderBox.DrawTargetNotch("");
			ClosePopup();
		}

		private void drawSideHole_Click(object sender, EventArgs e)
		{
			_renderBox.DrawTargetSideHole("");
			ClosePopup();
		}

		private void drawFlatHole_Click(object sender, EventArgs e)
		{
			_renderBox.DrawTargetFlatHole("");
			ClosePopup();
		}

		private void cmdDrawFieldBox_Click(object sender, EventArgs e)
		{
			_renderBox.DrawFieldBox("");
			ClosePopup();
		}

		/// <summary>
		/// This handler belongs to the button captioned Spline, and it starts the cardinal spline
		/// tool.
		/// </summary>
		private void cmdDrawSpline_Click(object sender, EventArgs e)
		{
            _renderBox.DrawCardinalSpline("");
			ClosePopup();
        }

        /// <summary>
        /// This handler belongs to the button captioned Polyspline, and it starts the cardinal
        /// polygon tool.
        /// </summary>
        private void cmdCardinalPolygon_Click( object sender, EventArgs e )
        {
            _renderBox.DrawCardinalPolygon(""); 
            ClosePopup();
        }

		/// <summary>
		/// This handler belongs to the button captioned Arc Spline in the annotative geometry
		/// group.
		/// </summary>
		private void drawArcBSpline_Click(object sender, EventArgs e)
		{
			_renderBox.DrawArcBSpline("");
			ClosePopup();
		}
	}
}
