using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic.Gallery;
using TableList = ZennoRia.Controls.TableList;
using ZennoRia.UTObjects.Base;

namespace ZennoRia.PA
{
    partial class PAProbePropertiesForm : ProbePropertiesForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PAProbePropertiesForm));
            this.dlgFileSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.grpWedge = new SYTAREX.UI.Graphite.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.valBottomFaceShape = new SYTAREX.UI.Graphite.SpinCombo();
            this.valYt = new SYTAREX.UI.Graphite.SpinSlider();
            this.valY = new SYTAREX.UI.Graphite.SpinSlider();
            this.valSquintAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRoofAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.colorWedgeFill = new SYTAREX.UI.Style.StyleColor();
            this.toolbarWedge = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseWedge = new System.Windows.Forms.ToolStripLabel();
            this.lblWedgeMode = new System.Windows.Forms.ToolStripLabel();
            this.cmdWedgeMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdWedge = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdWedgeImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdWedgeOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdWedgeSave = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdCreateWedgeDrawing = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdAdvancedWedgeDesigner = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuFavoriteItem6 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem7 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem8 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem9 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem10 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuRecentItem6 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem7 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem8 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem9 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem10 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdVelocity = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdHighTemp = new System.Windows.Forms.ToolStripDropDownButton();
            this.importHighTempWedgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visualizeHighTempToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoHighTempPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdShowHighTemp = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tbbRadiusing = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdRadiusNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdRadiusCirc = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdRadiusAxial = new System.Windows.Forms.ToolStripMenuItem();
            this.valLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.colorWedgeLine = new SYTAREX.UI.Style.StyleColor();
            this.lblWedgePartNo = new System.Windows.Forms.Label();
            this.txtWedgePartNumber = new System.Windows.Forms.TextBox();
            this.valWedgeVelocity = new SYTAREX.UI.Graphite.SpinSlider();
            this.valXT = new SYTAREX.UI.Graphite.SpinSlider();
            this.valX = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRadius = new SYTAREX.UI.Graphite.SpinSlider();
            this.valDampingGrooveDepth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFrontSlope = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valInsetBuffer = new SYTAREX.UI.Graphite.SpinSlider();
            this.valInset = new SYTAREX.UI.Graphite.SpinSlider();
            this.valZ = new SYTAREX.UI.Graphite.SpinSlider();
            this.grpTransducer = new SYTAREX.UI.Graphite.GroupBox();
            this.valInstrumentID = new SYTAREX.UI.Graphite.SpinSlider();
            this.channelLayoutControlRight = new ZennoRia.UTObjects.PhasedArray.ChannelLayoutControl();
            this.channelLayoutControlLeft = new ZennoRia.UTObjects.PhasedArray.ChannelLayoutControl();
            this.lblTXTransducer = new System.Windows.Forms.Label();
            this.rdoRightTransducer = new System.Windows.Forms.RadioButton();
            this.rdoLeftTransducer = new System.Windows.Forms.RadioButton();
            this.valAxis2TransducerElementPitch = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblSecondaryAxis = new System.Windows.Forms.Label();
            this.valAxis2TransducerTotalElements = new SYTAREX.UI.Graphite.SpinSlider();
            this.colorTransducerFill = new SYTAREX.UI.Style.StyleColor();
            this.colorTransducerLine = new SYTAREX.UI.Style.StyleColor();
            this.lblTransducerPartNumber = new System.Windows.Forms.Label();
            this.txtTransducerPartNumber = new System.Windows.Forms.TextBox();
            this.valTransElementLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransElementWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransFrequence = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerElementPitch = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransducerTotalElements = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTotalAperture = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransElementGap = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTransStartChannel = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolbarTransducer = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseTransducer = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdTransducer = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdTransducerImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdTransducerOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdTransducerSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuFavoriteItem5 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem4 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem3 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem2 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripMenuFavoriteItem1 = new SYTAREX.UI.ToolStripMenuFavoriteItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuRecentItem1 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem2 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem3 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem4 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripMenuRecentItem5 = new SYTAREX.UI.ToolStripMenuRecentItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdTransducerFlipped = new System.Windows.Forms.ToolStripButton();
            this.cmdTransducerNormal = new System.Windows.Forms.ToolStripButton();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.galleryDropDown1 = new SYTAREX.UI.Plastic.Gallery.GalleryDropDown();
            this.ImportTableList = new TableList(this.components);
            this.recentWedges = new SYTAREX.UI.RecentItemsService(this.components);
            this.recentTransducers = new SYTAREX.UI.RecentItemsService(this.components);
            this.recentWedgesDualPA = new SYTAREX.UI.RecentItemsService(this.components);
            this.grpWedge.SuspendLayout();
            this.toolbarWedge.SuspendLayout();
            this.grpTransducer.SuspendLayout();
            this.toolbarTransducer.SuspendLayout();
            this.SuspendLayout();
            // 
            // dlgFileSave
            // 
            this.dlgFileSave.DefaultExt = "ebw";
            this.dlgFileSave.Filter = "PA Probe file (*.ebw)|*.ebw";
            // 
            // dlgFileOpen
            // 
            this.dlgFileOpen.Filter = "PA Probe file (*.ebw)|*.ebw";
            // 
            // Menu
            // 
            this.Menu.Name = "contextMenuStrip1";
            this.Menu.Size = new System.Drawing.Size(61, 4);
            this.Menu.Text = "$1106 Wedge";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdHelp.Image = global::ZennoRia.Properties.Resources.Help;
            this.cmdHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(23, 22);
            // 
            // grpWedge
            // 
            this.grpWedge.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpWedge.BarHeight = 29;
            this.grpWedge.Caption = " ";
            this.grpWedge.ClientColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.grpWedge.Collapsed = false;
            this.grpWedge.Controls.Add(this.button1);
            this.grpWedge.Controls.Add(this.valBottomFaceShape);
            this.grpWedge.Controls.Add(this.valYt);
            this.grpWedge.Controls.Add(this.valY);
            this.grpWedge.Controls.Add(this.valSquintAngle);
            this.grpWedge.Controls.Add(this.valRoofAngle);
            this.grpWedge.Controls.Add(this.colorWedgeFill);
            this.grpWedge.Controls.Add(this.toolbarWedge);
            this.grpWedge.Controls.Add(this.valLength);
            this.grpWedge.Controls.Add(this.colorWedgeLine);
            this.grpWedge.Controls.Add(this.lblWedgePartNo);
            this.grpWedge.Controls.Add(this.txtWedgePartNumber);
            this.grpWedge.Controls.Add(this.valWedgeVelocity);
            this.grpWedge.Controls.Add(this.valXT);
            this.grpWedge.Controls.Add(this.valX);
            this.grpWedge.Controls.Add(this.valRadius);
            this.grpWedge.Controls.Add(this.valDampingGrooveDepth);
            this.grpWedge.Controls.Add(this.valFrontSlope);
            this.grpWedge.Controls.Add(this.valAngle);
            this.grpWedge.Controls.Add(this.valWidth);
            this.grpWedge.Controls.Add(this.valHeight);
            this.grpWedge.Controls.Add(this.valInsetBuffer);
            this.grpWedge.Controls.Add(this.valInset);
            this.grpWedge.Controls.Add(this.valZ);
            this.grpWedge.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpWedge.DrawOptions = ((SYTAREX.UI.Graphite.GroupBox.DrawFlags) (SYTAREX.UI.Graphite.GroupBox.DrawFlags.Background));
            this.grpWedge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.grpWedge.Glyph = null;
            this.grpWedge.Location = new System.Drawing.Point(0, 436);
            this.grpWedge.Margin = new System.Windows.Forms.Padding(0);
            this.grpWedge.Name = "grpWedge";
            this.grpWedge.Size = new System.Drawing.Size(484, 490);
            this.grpWedge.Style = ((SYTAREX.UI.Graphite.GroupBoxStyles) (((SYTAREX.UI.Graphite.GroupBoxStyles.Panel | SYTAREX.UI.Graphite.GroupBoxStyles.Glyph) 
            | SYTAREX.UI.Graphite.GroupBoxStyles.CollapseButton)));
            this.grpWedge.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(165, 289);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 21;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // valBottomFaceShape
            // 
            this.valBottomFaceShape.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valBottomFaceShape.CaptionWidth = 61;
            this.valBottomFaceShape.ComboWidth = 100;
            this.valBottomFaceShape.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.AdjustBounds;
            this.valBottomFaceShape.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Combo;
            this.valBottomFaceShape.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valBottomFaceShape.Location = new System.Drawing.Point(1, 288);
            this.valBottomFaceShape.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valBottomFaceShape.MinimumSize = new System.Drawing.Size(100, 15);
            this.valBottomFaceShape.Name = "valBottomFaceShape";
            this.valBottomFaceShape.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valBottomFaceShape.ShowUnits = true;
            this.valBottomFaceShape.Size = new System.Drawing.Size(483, 15);
            this.valBottomFaceShape.TabIndex = 20;
            this.valBottomFaceShape.Text = "$2254 Radiusing";
            this.valBottomFaceShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.valBottomFaceShape.UnitWidth = 45;
            this.valBottomFaceShape.Value = "";
            this.valBottomFaceShape.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valBottomFaceShape.Changed += new System.EventHandler(this.valBottomFaceShape_Changed);
            // 
            // valYt
            // 
            this.valYt.AllowMouseScrollWheel = true;
            this.valYt.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valYt.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valYt.CaptionWidth = 100;
            this.valYt.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valYt.FillVisible = true;
            this.valYt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valYt.Format = "0.00";
            this.valYt.HardMax = 10000000F;
            this.valYt.HardMin = -10000000F;
            this.valYt.HideDisabledText = false;
            this.valYt.Image = null;
            this.valYt.Increment = 1F;
            this.valYt.Key = null;
            this.valYt.Location = new System.Drawing.Point(3, 365);
            this.valYt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valYt.Max = 20F;
            this.valYt.MaximumSize = new System.Drawing.Size(500, 15);
            this.valYt.Min = -5F;
            this.valYt.MinimumSize = new System.Drawing.Size(30, 15);
            this.valYt.Name = "valYt";
            this.valYt.OverrideMax = true;
            this.valYt.ScaleValue = 10F;
            this.valYt.ShowDisabledValue = true;
            this.valYt.Size = new System.Drawing.Size(485, 15);
            this.valYt.TabIndex = 19;
            this.valYt.Text = "$2255 Yt";
            this.toolTipProvider.SetToolTip(this.valYt, "$2266 Wedge Yt");
            this.toolTipProvider.SetToolTipImage(this.valYt, global::ZennoRia.Properties.Resources.TipWedgeDimYt);
            this.valYt.TicSpace = 0F;
            this.valYt.UnitLabel = "mm";
            this.valYt.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valYt.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valYt.UnitWidth = 45;
            this.valYt.Value = 10F;
            this.valYt.ValueCM = 1F;
            this.valYt.ValueDM = 0.1F;
            this.valYt.ValueFT = 0.0328084F;
            this.valYt.ValueIN = 0.393701F;
            this.valYt.ValueM = 0.01F;
            this.valYt.ValueMM = 10F;
            this.valYt.Changed += new System.EventHandler(this.valYt_Changed);
            // 
            // valY
            // 
            this.valY.AllowMouseScrollWheel = true;
            this.valY.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valY.CaptionWidth = 100;
            this.valY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valY.FillVisible = true;
            this.valY.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valY.Format = "0.00";
            this.valY.HardMax = 10000000F;
            this.valY.HardMin = 0F;
            this.valY.HideDisabledText = false;
            this.valY.Image = null;
            this.valY.Increment = 1F;
            this.valY.Key = null;
            this.valY.Location = new System.Drawing.Point(3, 346);
            this.valY.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valY.Max = 120F;
            this.valY.MaximumSize = new System.Drawing.Size(500, 15);
            this.valY.Min = 0F;
            this.valY.MinimumSize = new System.Drawing.Size(30, 15);
            this.valY.Name = "valY";
            this.valY.OverrideMax = true;
            this.valY.ScaleValue = 20F;
            this.valY.ShowDisabledValue = true;
            this.valY.Size = new System.Drawing.Size(485, 15);
            this.valY.TabIndex = 18;
            this.valY.Text = "$2257 Y";
            this.toolTipProvider.SetToolTip(this.valY, "$2265 Wedge Y");
            this.toolTipProvider.SetToolTipImage(this.valY, global::ZennoRia.Properties.Resources.TipWedgeDimY);
            this.valY.TicSpace = 0F;
            this.valY.UnitLabel = "mm";
            this.valY.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valY.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valY.UnitWidth = 45;
            this.valY.Value = 20F;
            this.valY.ValueCM = 2F;
            this.valY.ValueDM = 0.2F;
            this.valY.ValueFT = 0.0656168F;
            this.valY.ValueIN = 0.787402F;
            this.valY.ValueM = 0.02F;
            this.valY.ValueMM = 20F;
            this.valY.Changed += new System.EventHandler(this.valY_Changed);
            // 
            // valSquintAngle
            // 
            this.valSquintAngle.AllowMouseScrollWheel = true;
            this.valSquintAngle.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valSquintAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSquintAngle.CaptionWidth = 100;
            this.valSquintAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valSquintAngle.FillVisible = true;
            this.valSquintAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valSquintAngle.Format = "0.00";
            this.valSquintAngle.HardMax = 90F;
            this.valSquintAngle.HardMin = -90F;
            this.valSquintAngle.HideDisabledText = false;
            this.valSquintAngle.Image = null;
            this.valSquintAngle.Increment = 1F;
            this.valSquintAngle.Key = null;
            this.valSquintAngle.Location = new System.Drawing.Point(3, 384);
            this.valSquintAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valSquintAngle.Max = 45F;
            this.valSquintAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valSquintAngle.Min = -45F;
            this.valSquintAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valSquintAngle.Name = "valSquintAngle";
            this.valSquintAngle.OverrideMax = true;
            this.valSquintAngle.ScaleValue = 0F;
            this.valSquintAngle.ShowDisabledValue = true;
            this.valSquintAngle.Size = new System.Drawing.Size(485, 15);
            this.valSquintAngle.TabIndex = 17;
            this.valSquintAngle.Text = "$2259 Squint Angle";
            this.toolTipProvider.SetToolTip(this.valSquintAngle, "$2267 Squint Angle");
            this.toolTipProvider.SetToolTipImage(this.valSquintAngle, global::ZennoRia.Properties.Resources.TipWedgeDimSquintAngle);
            this.valSquintAngle.TicSpace = 0F;
            this.valSquintAngle.UnitLabel = "°";
            this.valSquintAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valSquintAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valSquintAngle.UnitWidth = 45;
            this.valSquintAngle.Value = 0F;
            this.valSquintAngle.ValueCM = 0F;
            this.valSquintAngle.ValueDM = 0F;
            this.valSquintAngle.ValueFT = 0F;
            this.valSquintAngle.ValueIN = 0F;
            this.valSquintAngle.ValueM = 0F;
            this.valSquintAngle.ValueMM = 0F;
            this.valSquintAngle.Changed += new System.EventHandler(this.valSquintAngle_Changed);
            // 
            // valRoofAngle
            // 
            this.valRoofAngle.AllowMouseScrollWheel = true;
            this.valRoofAngle.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRoofAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRoofAngle.CaptionWidth = 100;
            this.valRoofAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valRoofAngle.FillVisible = true;
            this.valRoofAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valRoofAngle.Format = "0.00";
            this.valRoofAngle.HardMax = 10000000F;
            this.valRoofAngle.HardMin = -10000000F;
            this.valRoofAngle.HideDisabledText = false;
            this.valRoofAngle.Image = null;
            this.valRoofAngle.Increment = 1F;
            this.valRoofAngle.Key = null;
            this.valRoofAngle.Location = new System.Drawing.Point(3, 327);
            this.valRoofAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valRoofAngle.Max = 90F;
            this.valRoofAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valRoofAngle.Min = 0F;
            this.valRoofAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valRoofAngle.Name = "valRoofAngle";
            this.valRoofAngle.OverrideMax = false;
            this.valRoofAngle.ScaleValue = 0F;
            this.valRoofAngle.ShowDisabledValue = true;
            this.valRoofAngle.Size = new System.Drawing.Size(485, 15);
            this.valRoofAngle.TabIndex = 16;
            this.valRoofAngle.Text = "$2260 Roof Angle";
            this.toolTipProvider.SetToolTip(this.valRoofAngle, "$2264 Roof Angle");
            this.toolTipProvider.SetToolTipImage(this.valRoofAngle, global::ZennoRia.Properties.Resources.TipWedgeDimRoofAngle);
            this.valRoofAngle.TicSpace = 0F;
            this.valRoofAngle.UnitLabel = "°";
            this.valRoofAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valRoofAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRoofAngle.UnitWidth = 45;
            this.valRoofAngle.Value = 0F;
            this.valRoofAngle.ValueCM = 0F;
            this.valRoofAngle.ValueDM = 0F;
            this.valRoofAngle.ValueFT = 0F;
            this.valRoofAngle.ValueIN = 0F;
            this.valRoofAngle.ValueM = 0F;
            this.valRoofAngle.ValueMM = 0F;
            this.valRoofAngle.Changed += new System.EventHandler(this.valRoofAngle_Changed);
            // 
            // colorWedgeFill
            // 
            this.colorWedgeFill.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorWedgeFill.Color = System.Drawing.Color.Red;
            this.colorWedgeFill.Glyph = global::ZennoRia.Properties.Resources.DrawFillColor;
            this.colorWedgeFill.Location = new System.Drawing.Point(81, 466);
            this.colorWedgeFill.MaximumSize = new System.Drawing.Size(200, 16);
            this.colorWedgeFill.MinimumSize = new System.Drawing.Size(18, 16);
            this.colorWedgeFill.Name = "colorWedgeFill";
            this.colorWedgeFill.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Full;
            this.colorWedgeFill.ShowAlpha = true;
            this.colorWedgeFill.ShowNone = false;
            this.colorWedgeFill.Size = new System.Drawing.Size(74, 16);
            this.colorWedgeFill.TabIndex = 14;
            this.colorWedgeFill.Text = "styleColor1";
            this.colorWedgeFill.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // toolbarWedge
            // 
            this.toolbarWedge.AutoSize = false;
            this.toolbarWedge.BackColor = System.Drawing.Color.Transparent;
            this.toolbarWedge.ClickThrough = true;
            this.toolbarWedge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.toolbarWedge.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbarWedge.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarWedge.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseWedge,
            this.lblWedgeMode,
            this.cmdWedgeMode,
            this.cmdWedge,
            this.toolStripSeparator1,
            this.cmdVelocity,
            this.toolStripSeparator3,
            this.cmdHighTemp,
            this.cmdShowHighTemp,
            this.toolStripLabel2,
            this.tbbRadiusing});
            this.toolbarWedge.Location = new System.Drawing.Point(0, 0);
            this.toolbarWedge.Name = "toolbarWedge";
            this.toolbarWedge.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Classic;
            this.toolbarWedge.OverrideBackground = false;
            this.toolbarWedge.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbarWedge.ShowButtonAlways = true;
            this.toolbarWedge.ShowDropButtonAlways = false;
            this.toolbarWedge.ShowItemToolTips = false;
            this.toolbarWedge.Size = new System.Drawing.Size(484, 30);
            this.toolbarWedge.SuppressHighlighting = false;
            this.toolbarWedge.TabIndex = 0;
            this.toolbarWedge.Text = "plasticToolStrip1";
            // 
            // cmdCollapseWedge
            // 
            this.cmdCollapseWedge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseWedge.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.cmdCollapseWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCollapseWedge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCollapseWedge.Name = "cmdCollapseWedge";
            this.cmdCollapseWedge.Size = new System.Drawing.Size(18, 22);
            this.cmdCollapseWedge.Text = "toolStripButton1";
            this.cmdCollapseWedge.Click += new System.EventHandler(this.cmdCollapseWedge_Click);
            // 
            // lblWedgeMode
            // 
            this.lblWedgeMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblWedgeMode.Name = "lblWedgeMode";
            this.lblWedgeMode.Size = new System.Drawing.Size(10, 22);
            this.lblWedgeMode.Text = " ";
            // 
            // cmdWedgeMode
            // 
            this.cmdWedgeMode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.cmdWedgeMode.Image = global::ZennoRia.Properties.Resources.Wedge3;
            this.cmdWedgeMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWedgeMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWedgeMode.Name = "cmdWedgeMode";
            this.cmdWedgeMode.Size = new System.Drawing.Size(113, 22);
            this.cmdWedgeMode.Text = "$1106 Wedge";
            // 
            // cmdWedge
            // 
            this.cmdWedge.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdWedge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdWedge.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdWedgeImport,
            this.cmdWedgeOpen,
            this.cmdWedgeSave,
            this.cmdCreateWedgeDrawing,
            this.cmdAdvancedWedgeDesigner,
            this.toolStripSeparator4,
            this.toolStripMenuFavoriteItem6,
            this.toolStripMenuFavoriteItem7,
            this.toolStripMenuFavoriteItem8,
            this.toolStripMenuFavoriteItem9,
            this.toolStripMenuFavoriteItem10,
            this.toolStripSeparator7,
            this.toolStripMenuRecentItem6,
            this.toolStripMenuRecentItem7,
            this.toolStripMenuRecentItem8,
            this.toolStripMenuRecentItem9,
            this.toolStripMenuRecentItem10});
            this.cmdWedge.Image = global::ZennoRia.Properties.Resources.Wedge;
            this.cmdWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWedge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWedge.Name = "cmdWedge";
            this.cmdWedge.Size = new System.Drawing.Size(29, 22);
            this.cmdWedge.Text = "toolStripButton3";
            // 
            // cmdWedgeImport
            // 
            this.cmdWedgeImport.Image = global::ZennoRia.Properties.Resources.ImportWedge;
            this.cmdWedgeImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWedgeImport.Name = "cmdWedgeImport";
            this.cmdWedgeImport.Size = new System.Drawing.Size(216, 22);
            this.cmdWedgeImport.Text = "Import from Catalog...";
            this.cmdWedgeImport.Click += new System.EventHandler(this.cmdImportWedge_Click);
            // 
            // cmdWedgeOpen
            // 
            this.cmdWedgeOpen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdWedgeOpen.Image = global::ZennoRia.Properties.Resources.WedgeOpen;
            this.cmdWedgeOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWedgeOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWedgeOpen.Name = "cmdWedgeOpen";
            this.cmdWedgeOpen.Size = new System.Drawing.Size(216, 22);
            this.cmdWedgeOpen.Text = "Import Wedge...";
            this.cmdWedgeOpen.Click += new System.EventHandler(this.cmdWedgeOpen_Click);
            // 
            // cmdWedgeSave
            // 
            this.cmdWedgeSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdWedgeSave.Image = global::ZennoRia.Properties.Resources.WedgeSave;
            this.cmdWedgeSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdWedgeSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdWedgeSave.Name = "cmdWedgeSave";
            this.cmdWedgeSave.Size = new System.Drawing.Size(216, 22);
            this.cmdWedgeSave.Text = "Export Wedge...";
            this.cmdWedgeSave.Click += new System.EventHandler(this.cmdWedgeSave_Click);
            // 
            // cmdCreateWedgeDrawing
            // 
            this.cmdCreateWedgeDrawing.Image = global::ZennoRia.Properties.Resources.DrawingAdd;
            this.cmdCreateWedgeDrawing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCreateWedgeDrawing.Name = "cmdCreateWedgeDrawing";
            this.cmdCreateWedgeDrawing.Size = new System.Drawing.Size(216, 22);
            this.cmdCreateWedgeDrawing.Text = "Create Wedge Drawing";
            this.toolTipProvider.SetToolTip(this.cmdCreateWedgeDrawing, "Drawing\nGenerate editable cad drawing of the probe wedge and transducer.");
            this.cmdCreateWedgeDrawing.Click += new System.EventHandler(this.cmdShowDrawingClicked);
            // 
            // cmdAdvancedWedgeDesigner
            // 
            this.cmdAdvancedWedgeDesigner.Image = global::ZennoRia.Properties.Resources.PieceProperties;
            this.cmdAdvancedWedgeDesigner.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdvancedWedgeDesigner.Name = "cmdAdvancedWedgeDesigner";
            this.cmdAdvancedWedgeDesigner.Size = new System.Drawing.Size(216, 22);
            this.cmdAdvancedWedgeDesigner.Text = "Advanced Wedge Designer...";
            this.cmdAdvancedWedgeDesigner.Click += new System.EventHandler(this.cmdAdvancedWedgeDesigner_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(213, 6);
            this.toolStripSeparator4.Visible = false;
            // 
            // toolStripMenuFavoriteItem6
            // 
            this.toolStripMenuFavoriteItem6.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem6.Image")));
            this.toolStripMenuFavoriteItem6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem6.Name = "toolStripMenuFavoriteItem6";
            this.toolStripMenuFavoriteItem6.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuFavoriteItem6.Text = "toolStripMenuFavoriteItem6";
            this.toolStripMenuFavoriteItem6.Visible = false;
            // 
            // toolStripMenuFavoriteItem7
            // 
            this.toolStripMenuFavoriteItem7.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem7.Image")));
            this.toolStripMenuFavoriteItem7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem7.Name = "toolStripMenuFavoriteItem7";
            this.toolStripMenuFavoriteItem7.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuFavoriteItem7.Text = "toolStripMenuFavoriteItem7";
            this.toolStripMenuFavoriteItem7.Visible = false;
            // 
            // toolStripMenuFavoriteItem8
            // 
            this.toolStripMenuFavoriteItem8.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem8.Image")));
            this.toolStripMenuFavoriteItem8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem8.Name = "toolStripMenuFavoriteItem8";
            this.toolStripMenuFavoriteItem8.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuFavoriteItem8.Text = "toolStripMenuFavoriteItem8";
            this.toolStripMenuFavoriteItem8.Visible = false;
            // 
            // toolStripMenuFavoriteItem9
            // 
            this.toolStripMenuFavoriteItem9.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem9.Image")));
            this.toolStripMenuFavoriteItem9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem9.Name = "toolStripMenuFavoriteItem9";
            this.toolStripMenuFavoriteItem9.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuFavoriteItem9.Text = "toolStripMenuFavoriteItem9";
            this.toolStripMenuFavoriteItem9.Visible = false;
            // 
            // toolStripMenuFavoriteItem10
            // 
            this.toolStripMenuFavoriteItem10.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem10.Image")));
            this.toolStripMenuFavoriteItem10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem10.Name = "toolStripMenuFavoriteItem10";
            this.toolStripMenuFavoriteItem10.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuFavoriteItem10.Text = "toolStripMenuFavoriteItem10";
            this.toolStripMenuFavoriteItem10.Visible = false;
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(213, 6);
            // 
            // toolStripMenuRecentItem6
            // 
            this.toolStripMenuRecentItem6.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem6.Image")));
            this.toolStripMenuRecentItem6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem6.Name = "toolStripMenuRecentItem6";
            this.toolStripMenuRecentItem6.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuRecentItem6.Text = "toolStripMenuRecentItem6";
            // 
            // toolStripMenuRecentItem7
            // 
            this.toolStripMenuRecentItem7.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem7.Image")));
            this.toolStripMenuRecentItem7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem7.Name = "toolStripMenuRecentItem7";
            this.toolStripMenuRecentItem7.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuRecentItem7.Text = "toolStripMenuRecentItem7";
            // 
            // toolStripMenuRecentItem8
            // 
            this.toolStripMenuRecentItem8.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem8.Image")));
            this.toolStripMenuRecentItem8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem8.Name = "toolStripMenuRecentItem8";
            this.toolStripMenuRecentItem8.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuRecentItem8.Text = "toolStripMenuRecentItem8";
            // 
            // toolStripMenuRecentItem9
            // 
            this.toolStripMenuRecentItem9.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem9.Image")));
            this.toolStripMenuRecentItem9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem9.Name = "toolStripMenuRecentItem9";
            this.toolStripMenuRecentItem9.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuRecentItem9.Text = "toolStripMenuRecentItem9";
            // 
            // toolStripMenuRecentItem10
            // 
            this.toolStripMenuRecentItem10.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem10.Image")));
            this.toolStripMenuRecentItem10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem10.Name = "toolStripMenuRecentItem10";
            this.toolStripMenuRecentItem10.Size = new System.Drawing.Size(216, 22);
            this.toolStripMenuRecentItem10.Text = "toolStripMenuRecentItem10";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // cmdVelocity
            // 
            this.cmdVelocity.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdVelocity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdVelocity.Image = global::ZennoRia.Properties.Resources.Velocity;
            this.cmdVelocity.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdVelocity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdVelocity.Name = "cmdVelocity";
            this.cmdVelocity.Size = new System.Drawing.Size(29, 22);
            this.cmdVelocity.Text = "toolStripDropDownButton2";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // cmdHighTemp
            // 
            this.cmdHighTemp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdHighTemp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.cmdHighTemp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importHighTempWedgeToolStripMenuItem,
            this.visualizeHighTempToolStripMenuItem,
            this.gotoHighTempPageToolStripMenuItem});
            this.cmdHighTemp.Image = global::ZennoRia.Properties.Resources.HighTemp;
            this.cmdHighTemp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdHighTemp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHighTemp.Name = "cmdHighTemp";
            this.cmdHighTemp.Size = new System.Drawing.Size(13, 22);
            this.cmdHighTemp.Text = "toolStripButton1";
            // 
            // importHighTempWedgeToolStripMenuItem
            // 
            this.importHighTempWedgeToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.ImportWedge;
            this.importHighTempWedgeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.importHighTempWedgeToolStripMenuItem.Name = "importHighTempWedgeToolStripMenuItem";
            this.importHighTempWedgeToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.importHighTempWedgeToolStripMenuItem.Text = "Import HighTemp Wedge...";
            this.importHighTempWedgeToolStripMenuItem.Click += new System.EventHandler(this.importHighTempWedgeToolStripMenuItem_Click);
            // 
            // visualizeHighTempToolStripMenuItem
            // 
            this.visualizeHighTempToolStripMenuItem.Image = global::ZennoRia.Properties.Resources.HighTempWedge;
            this.visualizeHighTempToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.visualizeHighTempToolStripMenuItem.Name = "visualizeHighTempToolStripMenuItem";
            this.visualizeHighTempToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.visualizeHighTempToolStripMenuItem.Text = "Visualize HighTemp...";
            this.visualizeHighTempToolStripMenuItem.Click += new System.EventHandler(this.cmdHighTemp_Click);
            // 
            // gotoHighTempPageToolStripMenuItem
            // 
            this.gotoHighTempPageToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.gotoHighTempPageToolStripMenuItem.Name = "gotoHighTempPageToolStripMenuItem";
            this.gotoHighTempPageToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.gotoHighTempPageToolStripMenuItem.Text = "Goto HighTemp Page";
            this.gotoHighTempPageToolStripMenuItem.Click += new System.EventHandler(this.gotoHighTempPageToolStripMenuItem_Click);
            // 
            // cmdShowHighTemp
            // 
            this.cmdShowHighTemp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowHighTemp.CheckOnClick = true;
            this.cmdShowHighTemp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowHighTemp.Image = global::ZennoRia.Properties.Resources.HighTemp;
            this.cmdShowHighTemp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowHighTemp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowHighTemp.Name = "cmdShowHighTemp";
            this.cmdShowHighTemp.Size = new System.Drawing.Size(23, 22);
            this.cmdShowHighTemp.Text = "toolStripButton1";
            this.cmdShowHighTemp.Click += new System.EventHandler(this.cmdShowHighTemp_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabel2.Text = "  ";
            // 
            // tbbRadiusing
            // 
            this.tbbRadiusing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbbRadiusing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdRadiusNone,
            this.cmdRadiusCirc,
            this.cmdRadiusAxial});
            this.tbbRadiusing.Image = global::ZennoRia.Properties.Resources.WedgeRadiusNone;
            this.tbbRadiusing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbbRadiusing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbRadiusing.Name = "tbbRadiusing";
            this.tbbRadiusing.Size = new System.Drawing.Size(29, 22);
            this.tbbRadiusing.Text = "toolStripDropDownButton1";
            // 
            // cmdRadiusNone
            // 
            this.cmdRadiusNone.Image = global::ZennoRia.Properties.Resources.WedgeRadiusNone;
            this.cmdRadiusNone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRadiusNone.Name = "cmdRadiusNone";
            this.cmdRadiusNone.Size = new System.Drawing.Size(146, 22);
            this.cmdRadiusNone.Text = "No Radiusing";
            this.cmdRadiusNone.Click += new System.EventHandler(this.cmdRadiusNone_Click);
            // 
            // cmdRadiusCirc
            // 
            this.cmdRadiusCirc.Image = global::ZennoRia.Properties.Resources.WedgeRadiusCirc;
            this.cmdRadiusCirc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRadiusCirc.Name = "cmdRadiusCirc";
            this.cmdRadiusCirc.Size = new System.Drawing.Size(146, 22);
            this.cmdRadiusCirc.Text = "Circ Radiusing";
            this.cmdRadiusCirc.Click += new System.EventHandler(this.cmdRadiusCirc_Click);
            // 
            // cmdRadiusAxial
            // 
            this.cmdRadiusAxial.Image = global::ZennoRia.Properties.Resources.WedgeRadiusAxial;
            this.cmdRadiusAxial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRadiusAxial.Name = "cmdRadiusAxial";
            this.cmdRadiusAxial.Size = new System.Drawing.Size(146, 22);
            this.cmdRadiusAxial.Text = "Axial Radiusing";
            this.cmdRadiusAxial.Click += new System.EventHandler(this.cmdRadiusAxial_Click);
            // 
            // valLength
            // 
            this.valLength.AllowMouseScrollWheel = true;
            this.valLength.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valLength.CaptionWidth = 100;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.EditSideBar;
            this.valLength.FillVisible = true;
            this.valLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valLength.Format = "0.00";
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = -10000000F;
            this.valLength.HideDisabledText = false;
            this.valLength.Image = null;
            this.valLength.Increment = 1F;
            this.valLength.Key = null;
            this.valLength.Location = new System.Drawing.Point(165, 308);
            this.valLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valLength.Max = 256F;
            this.valLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valLength.Min = 1F;
            this.valLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = false;
            this.valLength.ScaleValue = 64F;
            this.valLength.ShowDisabledValue = true;
            this.valLength.Size = new System.Drawing.Size(323, 15);
            this.valLength.TabIndex = 12;
            this.valLength.Text = "$1067 Wedge Length";
            this.toolTipProvider.SetToolTip(this.valLength, "$1319 Wedge Length");
            this.toolTipProvider.SetToolTipImage(this.valLength, global::ZennoRia.Properties.Resources.TipWedgeDimLength);
            this.valLength.TicSpace = 0F;
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 45;
            this.valLength.Value = 64F;
            this.valLength.ValueCM = 6.4F;
            this.valLength.ValueDM = 0.64F;
            this.valLength.ValueFT = 0.2099738F;
            this.valLength.ValueIN = 2.519686F;
            this.valLength.ValueM = 0.064F;
            this.valLength.ValueMM = 64F;
            this.valLength.Changed += new System.EventHandler(this.UpdateValuesNoRefresh);
            // 
            // colorWedgeLine
            // 
            this.colorWedgeLine.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.colorWedgeLine.Color = System.Drawing.Color.Red;
            this.colorWedgeLine.Glyph = global::ZennoRia.Properties.Resources.DrawLineColor;
            this.colorWedgeLine.Location = new System.Drawing.Point(1, 466);
            this.colorWedgeLine.MaximumSize = new System.Drawing.Size(200, 16);
            this.colorWedgeLine.MinimumSize = new System.Drawing.Size(18, 16);
            this.colorWedgeLine.Name = "colorWedgeLine";
            this.colorWedgeLine.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Full;
            this.colorWedgeLine.ShowAlpha = true;
            this.colorWedgeLine.ShowNone = false;
            this.colorWedgeLine.Size = new System.Drawing.Size(74, 16);
            this.colorWedgeLine.TabIndex = 13;
            this.colorWedgeLine.Text = "styleColor1";
            this.colorWedgeLine.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // lblWedgePartNo
            // 
            this.lblWedgePartNo.AutoSize = true;
            this.lblWedgePartNo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblWedgePartNo.Location = new System.Drawing.Point(2, 38);
            this.lblWedgePartNo.Name = "lblWedgePartNo";
            this.lblWedgePartNo.Size = new System.Drawing.Size(100, 13);
            this.lblWedgePartNo.TabIndex = 1;
            this.lblWedgePartNo.Text = "$1435 Part Number";
            // 
            // txtWedgePartNumber
            // 
            this.txtWedgePartNumber.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWedgePartNumber.BackColor = System.Drawing.Color.White;
            this.txtWedgePartNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWedgePartNumber.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.txtWedgePartNumber.Location = new System.Drawing.Point(106, 35);
            this.txtWedgePartNumber.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtWedgePartNumber.Name = "txtWedgePartNumber";
            this.txtWedgePartNumber.Size = new System.Drawing.Size(335, 21);
            this.txtWedgePartNumber.TabIndex = 2;
            this.txtWedgePartNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PartNumKeyDown);
            this.txtWedgePartNumber.Leave += new System.EventHandler(this.PartNumLeave);
            // 
            // valWedgeVelocity
            // 
            this.valWedgeVelocity.AllowMouseScrollWheel = true;
            this.valWedgeVelocity.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valWedgeVelocity.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWedgeVelocity.CaptionWidth = 100;
            this.valWedgeVelocity.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valWedgeVelocity.FillVisible = true;
            this.valWedgeVelocity.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valWedgeVelocity.Format = "0.000";
            this.valWedgeVelocity.HardMax = 10000000F;
            this.valWedgeVelocity.HardMin = -10000000F;
            this.valWedgeVelocity.HideDisabledText = false;
            this.valWedgeVelocity.Image = null;
            this.valWedgeVelocity.Increment = 0.1F;
            this.valWedgeVelocity.Key = null;
            this.valWedgeVelocity.Location = new System.Drawing.Point(3, 60);
            this.valWedgeVelocity.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valWedgeVelocity.Max = 15F;
            this.valWedgeVelocity.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valWedgeVelocity.Min = 0F;
            this.valWedgeVelocity.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWedgeVelocity.Name = "valWedgeVelocity";
            this.valWedgeVelocity.OverrideMax = true;
            this.valWedgeVelocity.ScaleValue = 2.4F;
            this.valWedgeVelocity.ShowDisabledValue = true;
            this.valWedgeVelocity.Size = new System.Drawing.Size(485, 15);
            this.valWedgeVelocity.TabIndex = 3;
            this.valWedgeVelocity.Text = "$1125 Velocity";
            this.valWedgeVelocity.TicSpace = 0F;
            this.valWedgeVelocity.UnitLabel = "mm/µs";
            this.valWedgeVelocity.UnitMode = SYTAREX.UI.UnitModes.Velocity;
            this.valWedgeVelocity.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWedgeVelocity.UnitWidth = 45;
            this.valWedgeVelocity.Value = 2.4F;
            this.valWedgeVelocity.ValueCM = 0.24F;
            this.valWedgeVelocity.ValueDM = 0.024F;
            this.valWedgeVelocity.ValueFT = 0.007874017F;
            this.valWedgeVelocity.ValueIN = 0.09448825F;
            this.valWedgeVelocity.ValueM = 0.0024F;
            this.valWedgeVelocity.ValueMM = 2.4F;
            this.valWedgeVelocity.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valXT
            // 
            this.valXT.AllowMouseScrollWheel = true;
            this.valXT.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valXT.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valXT.CaptionWidth = 100;
            this.valXT.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valXT.FillVisible = true;
            this.valXT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valXT.Format = "0.00";
            this.valXT.HardMax = 10000000F;
            this.valXT.HardMin = -10000000F;
            this.valXT.HideDisabledText = false;
            this.valXT.Image = null;
            this.valXT.Increment = 1F;
            this.valXT.Key = null;
            this.valXT.Location = new System.Drawing.Point(3, 98);
            this.valXT.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valXT.Max = 20F;
            this.valXT.MaximumSize = new System.Drawing.Size(500, 15);
            this.valXT.Min = -5F;
            this.valXT.MinimumSize = new System.Drawing.Size(30, 15);
            this.valXT.Name = "valXT";
            this.valXT.OverrideMax = true;
            this.valXT.ScaleValue = 10F;
            this.valXT.ShowDisabledValue = true;
            this.valXT.Size = new System.Drawing.Size(485, 15);
            this.valXT.TabIndex = 5;
            this.valXT.Text = "$1444 Xt";
            this.toolTipProvider.SetToolTip(this.valXT, "$1313 Wedge Xt");
            this.toolTipProvider.SetToolTipImage(this.valXT, global::ZennoRia.Properties.Resources.TipWedgeDimXt);
            this.valXT.TicSpace = 0F;
            this.valXT.UnitLabel = "mm";
            this.valXT.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valXT.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valXT.UnitWidth = 45;
            this.valXT.Value = 10F;
            this.valXT.ValueCM = 1F;
            this.valXT.ValueDM = 0.1F;
            this.valXT.ValueFT = 0.0328084F;
            this.valXT.ValueIN = 0.393701F;
            this.valXT.ValueM = 0.01F;
            this.valXT.ValueMM = 10F;
            this.valXT.Changed += new System.EventHandler(this.valXT_Changed);
            // 
            // valX
            // 
            this.valX.AllowMouseScrollWheel = true;
            this.valX.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valX.CaptionWidth = 100;
            this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valX.FillVisible = true;
            this.valX.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valX.Format = "0.00";
            this.valX.HardMax = 10000000F;
            this.valX.HardMin = 0.01F;
            this.valX.HideDisabledText = false;
            this.valX.Image = null;
            this.valX.Increment = 1F;
            this.valX.Key = null;
            this.valX.Location = new System.Drawing.Point(3, 79);
            this.valX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valX.Max = 120F;
            this.valX.MaximumSize = new System.Drawing.Size(500, 15);
            this.valX.Min = 0.01F;
            this.valX.MinimumSize = new System.Drawing.Size(30, 15);
            this.valX.Name = "valX";
            this.valX.OverrideMax = true;
            this.valX.ScaleValue = 58.6F;
            this.valX.ShowDisabledValue = true;
            this.valX.Size = new System.Drawing.Size(485, 15);
            this.valX.TabIndex = 4;
            this.valX.Text = "$1445 X";
            this.toolTipProvider.SetToolTip(this.valX, "$1312 Wedge X");
            this.toolTipProvider.SetToolTipImage(this.valX, global::ZennoRia.Properties.Resources.TipWedgeDimX);
            this.valX.TicSpace = 0F;
            this.valX.UnitLabel = "mm";
            this.valX.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valX.UnitWidth = 45;
            this.valX.Value = 58.6F;
            this.valX.ValueCM = 5.86F;
            this.valX.ValueDM = 0.586F;
            this.valX.ValueFT = 0.1922572F;
            this.valX.ValueIN = 2.307088F;
            this.valX.ValueM = 0.0586F;
            this.valX.ValueMM = 58.6F;
            this.valX.Changed += new System.EventHandler(this.valX_Changed);
            // 
            // valRadius
            // 
            this.valRadius.AllowMouseScrollWheel = true;
            this.valRadius.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRadius.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRadius.CaptionWidth = 100;
            this.valRadius.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valRadius.FillVisible = true;
            this.valRadius.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valRadius.Format = "0.00";
            this.valRadius.HardMax = 10000000F;
            this.valRadius.HardMin = -10000000F;
            this.valRadius.HideDisabledText = false;
            this.valRadius.Image = null;
            this.valRadius.Increment = 1F;
            this.valRadius.Key = null;
            this.valRadius.Location = new System.Drawing.Point(3, 268);
            this.valRadius.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valRadius.Max = 1000F;
            this.valRadius.MaximumSize = new System.Drawing.Size(500, 15);
            this.valRadius.Min = 0F;
            this.valRadius.MinimumSize = new System.Drawing.Size(30, 15);
            this.valRadius.Name = "valRadius";
            this.valRadius.OverrideMax = true;
            this.valRadius.ScaleValue = 2F;
            this.valRadius.ShowDisabledValue = true;
            this.valRadius.Size = new System.Drawing.Size(485, 15);
            this.valRadius.TabIndex = 11;
            this.valRadius.Text = "$2119 Radius";
            this.valRadius.TicSpace = 0F;
            this.valRadius.UnitLabel = "mm";
            this.valRadius.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valRadius.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRadius.UnitWidth = 45;
            this.valRadius.Value = 2F;
            this.valRadius.ValueCM = 0.2F;
            this.valRadius.ValueDM = 0.02F;
            this.valRadius.ValueFT = 0.00656168F;
            this.valRadius.ValueIN = 0.0787402F;
            this.valRadius.ValueM = 0.002F;
            this.valRadius.ValueMM = 2F;
            this.valRadius.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valDampingGrooveDepth
            // 
            this.valDampingGrooveDepth.AllowMouseScrollWheel = true;
            this.valDampingGrooveDepth.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valDampingGrooveDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDampingGrooveDepth.CaptionWidth = 100;
            this.valDampingGrooveDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valDampingGrooveDepth.FillVisible = true;
            this.valDampingGrooveDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valDampingGrooveDepth.Format = "0.00";
            this.valDampingGrooveDepth.HardMax = 10000000F;
            this.valDampingGrooveDepth.HardMin = -10000000F;
            this.valDampingGrooveDepth.HideDisabledText = false;
            this.valDampingGrooveDepth.Image = null;
            this.valDampingGrooveDepth.Increment = 1F;
            this.valDampingGrooveDepth.Key = null;
            this.valDampingGrooveDepth.Location = new System.Drawing.Point(3, 250);
            this.valDampingGrooveDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valDampingGrooveDepth.Max = 10F;
            this.valDampingGrooveDepth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valDampingGrooveDepth.Min = 0F;
            this.valDampingGrooveDepth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valDampingGrooveDepth.Name = "valDampingGrooveDepth";
            this.valDampingGrooveDepth.OverrideMax = true;
            this.valDampingGrooveDepth.ScaleValue = 2F;
            this.valDampingGrooveDepth.ShowDisabledValue = true;
            this.valDampingGrooveDepth.Size = new System.Drawing.Size(485, 15);
            this.valDampingGrooveDepth.TabIndex = 11;
            this.valDampingGrooveDepth.Text = "$1460 Damping Depth";
            this.toolTipProvider.SetToolTip(this.valDampingGrooveDepth, "$1380 Damping Depth");
            this.toolTipProvider.SetToolTipImage(this.valDampingGrooveDepth, global::ZennoRia.Properties.Resources.TipWedgeDamping);
            this.valDampingGrooveDepth.TicSpace = 0F;
            this.valDampingGrooveDepth.UnitLabel = "mm";
            this.valDampingGrooveDepth.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valDampingGrooveDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valDampingGrooveDepth.UnitWidth = 45;
            this.valDampingGrooveDepth.Value = 2F;
            this.valDampingGrooveDepth.ValueCM = 0.2F;
            this.valDampingGrooveDepth.ValueDM = 0.02F;
            this.valDampingGrooveDepth.ValueFT = 0.00656168F;
            this.valDampingGrooveDepth.ValueIN = 0.0787402F;
            this.valDampingGrooveDepth.ValueM = 0.002F;
            this.valDampingGrooveDepth.ValueMM = 2F;
            this.valDampingGrooveDepth.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valFrontSlope
            // 
            this.valFrontSlope.AllowMouseScrollWheel = true;
            this.valFrontSlope.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valFrontSlope.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFrontSlope.CaptionWidth = 100;
            this.valFrontSlope.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valFrontSlope.FillVisible = true;
            this.valFrontSlope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valFrontSlope.Format = "0.00";
            this.valFrontSlope.HardMax = 10000000F;
            this.valFrontSlope.HardMin = -10000000F;
            this.valFrontSlope.HideDisabledText = false;
            this.valFrontSlope.Image = null;
            this.valFrontSlope.Increment = 1F;
            this.valFrontSlope.Key = null;
            this.valFrontSlope.Location = new System.Drawing.Point(3, 231);
            this.valFrontSlope.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valFrontSlope.Max = 90F;
            this.valFrontSlope.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFrontSlope.Min = 0F;
            this.valFrontSlope.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFrontSlope.Name = "valFrontSlope";
            this.valFrontSlope.OverrideMax = false;
            this.valFrontSlope.ScaleValue = 36F;
            this.valFrontSlope.ShowDisabledValue = true;
            this.valFrontSlope.Size = new System.Drawing.Size(485, 15);
            this.valFrontSlope.TabIndex = 10;
            this.valFrontSlope.Text = "$2120 Front Slope";
            this.toolTipProvider.SetToolTip(this.valFrontSlope, "Front Slope\nSpecifies the angle of the slope at the front of the wedge");
            this.toolTipProvider.SetToolTipImage(this.valFrontSlope, global::ZennoRia.Properties.Resources.TipWedgeAngleFront);
            this.valFrontSlope.TicSpace = 0F;
            this.valFrontSlope.UnitLabel = "°";
            this.valFrontSlope.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valFrontSlope.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valFrontSlope.UnitWidth = 45;
            this.valFrontSlope.Value = 36F;
            this.valFrontSlope.ValueCM = 3.6F;
            this.valFrontSlope.ValueDM = 0.36F;
            this.valFrontSlope.ValueFT = 0.1181102F;
            this.valFrontSlope.ValueIN = 1.417324F;
            this.valFrontSlope.ValueM = 0.036F;
            this.valFrontSlope.ValueMM = 36F;
            this.valFrontSlope.Changed += new System.EventHandler(this.valAngle_Changed);
            // 
            // valAngle
            // 
            this.valAngle.AllowMouseScrollWheel = true;
            this.valAngle.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 100;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valAngle.FillVisible = true;
            this.valAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valAngle.Format = "0.00";
            this.valAngle.HardMax = 10000000F;
            this.valAngle.HardMin = -10000000F;
            this.valAngle.HideDisabledText = false;
            this.valAngle.Image = null;
            this.valAngle.Increment = 1F;
            this.valAngle.Key = null;
            this.valAngle.Location = new System.Drawing.Point(3, 174);
            this.valAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAngle.Max = 90F;
            this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngle.Min = 0F;
            this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = false;
            this.valAngle.ScaleValue = 36F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(485, 15);
            this.valAngle.TabIndex = 10;
            this.valAngle.Text = "$1069 Angle";
            this.toolTipProvider.SetToolTip(this.valAngle, "$1316 Wedge Angle");
            this.toolTipProvider.SetToolTipImage(this.valAngle, global::ZennoRia.Properties.Resources.TipWedgeDimAngle);
            this.valAngle.TicSpace = 0F;
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAngle.UnitWidth = 45;
            this.valAngle.Value = 36F;
            this.valAngle.ValueCM = 3.6F;
            this.valAngle.ValueDM = 0.36F;
            this.valAngle.ValueFT = 0.1181102F;
            this.valAngle.ValueIN = 1.417324F;
            this.valAngle.ValueM = 0.036F;
            this.valAngle.ValueMM = 36F;
            this.valAngle.Changed += new System.EventHandler(this.valAngle_Changed);
            // 
            // valWidth
            // 
            this.valWidth.AllowMouseScrollWheel = true;
            this.valWidth.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 100;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valWidth.FillVisible = true;
            this.valWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valWidth.Format = "0.00";
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = 0.01F;
            this.valWidth.HideDisabledText = false;
            this.valWidth.Image = null;
            this.valWidth.Increment = 1F;
            this.valWidth.Key = null;
            this.valWidth.Location = new System.Drawing.Point(3, 155);
            this.valWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valWidth.Max = 60F;
            this.valWidth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valWidth.Min = 5F;
            this.valWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.ScaleValue = 10F;
            this.valWidth.ShowDisabledValue = true;
            this.valWidth.Size = new System.Drawing.Size(485, 15);
            this.valWidth.TabIndex = 9;
            this.valWidth.Text = "$1185 Width";
            this.toolTipProvider.SetToolTip(this.valWidth, "$1318 Wedge Width");
            this.toolTipProvider.SetToolTipImage(this.valWidth, global::ZennoRia.Properties.Resources.TipWedgeDimWidth);
            this.valWidth.TicSpace = 0F;
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 45;
            this.valWidth.Value = 10F;
            this.valWidth.ValueCM = 1F;
            this.valWidth.ValueDM = 0.1F;
            this.valWidth.ValueFT = 0.0328084F;
            this.valWidth.ValueIN = 0.393701F;
            this.valWidth.ValueM = 0.01F;
            this.valWidth.ValueMM = 10F;
            this.valWidth.Changed += new System.EventHandler(this.valWidth_Changed);
            // 
            // valHeight
            // 
            this.valHeight.AllowMouseScrollWheel = true;
            this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHeight.CaptionWidth = 100;
            this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valHeight.FillVisible = true;
            this.valHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valHeight.Format = "0.00";
            this.valHeight.HardMax = 10000000F;
            this.valHeight.HardMin = 0.01F;
            this.valHeight.HideDisabledText = false;
            this.valHeight.Image = null;
            this.valHeight.Increment = 1F;
            this.valHeight.Key = null;
            this.valHeight.Location = new System.Drawing.Point(3, 136);
            this.valHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHeight.Max = 60F;
            this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valHeight.Min = 5F;
            this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHeight.Name = "valHeight";
            this.valHeight.OverrideMax = true;
            this.valHeight.ScaleValue = 43F;
            this.valHeight.ShowDisabledValue = true;
            this.valHeight.Size = new System.Drawing.Size(485, 15);
            this.valHeight.TabIndex = 8;
            this.valHeight.Text = "$1068 Height";
            this.toolTipProvider.SetToolTip(this.valHeight, "$1315 Wedge Height");
            this.toolTipProvider.SetToolTipImage(this.valHeight, global::ZennoRia.Properties.Resources.TipWedgeDimHeight);
            this.valHeight.TicSpace = 0F;
            this.valHeight.UnitLabel = "mm";
            this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHeight.UnitWidth = 45;
            this.valHeight.Value = 43F;
            this.valHeight.ValueCM = 4.3F;
            this.valHeight.ValueDM = 0.43F;
            this.valHeight.ValueFT = 0.1410761F;
            this.valHeight.ValueIN = 1.692914F;
            this.valHeight.ValueM = 0.043F;
            this.valHeight.ValueMM = 43F;
            this.valHeight.Changed += new System.EventHandler(this.valHeight_Changed);
            // 
            // valInsetBuffer
            // 
            this.valInsetBuffer.AllowMouseScrollWheel = true;
            this.valInsetBuffer.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valInsetBuffer.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInsetBuffer.CaptionWidth = 100;
            this.valInsetBuffer.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valInsetBuffer.FillVisible = true;
            this.valInsetBuffer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valInsetBuffer.Format = "0.00";
            this.valInsetBuffer.HardMax = 10000000F;
            this.valInsetBuffer.HardMin = -10000000F;
            this.valInsetBuffer.HideDisabledText = false;
            this.valInsetBuffer.Image = null;
            this.valInsetBuffer.Increment = 1F;
            this.valInsetBuffer.Key = null;
            this.valInsetBuffer.Location = new System.Drawing.Point(3, 212);
            this.valInsetBuffer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valInsetBuffer.Max = 30F;
            this.valInsetBuffer.MaximumSize = new System.Drawing.Size(500, 15);
            this.valInsetBuffer.Min = 0F;
            this.valInsetBuffer.MinimumSize = new System.Drawing.Size(30, 15);
            this.valInsetBuffer.Name = "valInsetBuffer";
            this.valInsetBuffer.OverrideMax = true;
            this.valInsetBuffer.ScaleValue = 11F;
            this.valInsetBuffer.ShowDisabledValue = true;
            this.valInsetBuffer.Size = new System.Drawing.Size(485, 15);
            this.valInsetBuffer.TabIndex = 7;
            this.valInsetBuffer.Text = "$1770 Outset Buffer";
            this.toolTipProvider.SetToolTip(this.valInsetBuffer, "$1771 Outset Butter\nThe space between the outset on the wedge and the edges.");
            this.toolTipProvider.SetToolTipImage(this.valInsetBuffer, global::ZennoRia.Properties.Resources.TipWedgeDimInsetPad);
            this.valInsetBuffer.TicSpace = 0F;
            this.valInsetBuffer.UnitLabel = "mm";
            this.valInsetBuffer.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valInsetBuffer.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valInsetBuffer.UnitWidth = 45;
            this.valInsetBuffer.Value = 11F;
            this.valInsetBuffer.ValueCM = 1.1F;
            this.valInsetBuffer.ValueDM = 0.11F;
            this.valInsetBuffer.ValueFT = 0.03608924F;
            this.valInsetBuffer.ValueIN = 0.4330711F;
            this.valInsetBuffer.ValueM = 0.011F;
            this.valInsetBuffer.ValueMM = 11F;
            this.valInsetBuffer.Changed += new System.EventHandler(this.valInsetBuffer_Changed);
            // 
            // valInset
            // 
            this.valInset.AllowMouseScrollWheel = true;
            this.valInset.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valInset.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInset.CaptionWidth = 100;
            this.valInset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valInset.FillVisible = true;
            this.valInset.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valInset.Format = "0.00";
            this.valInset.HardMax = 10000000F;
            this.valInset.HardMin = -10000000F;
            this.valInset.HideDisabledText = false;
            this.valInset.Image = null;
            this.valInset.Increment = 1F;
            this.valInset.Key = null;
            this.valInset.Location = new System.Drawing.Point(3, 193);
            this.valInset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valInset.Max = 30F;
            this.valInset.MaximumSize = new System.Drawing.Size(500, 15);
            this.valInset.Min = -10F;
            this.valInset.MinimumSize = new System.Drawing.Size(30, 15);
            this.valInset.Name = "valInset";
            this.valInset.OverrideMax = true;
            this.valInset.ScaleValue = 11F;
            this.valInset.ShowDisabledValue = true;
            this.valInset.Size = new System.Drawing.Size(485, 15);
            this.valInset.TabIndex = 7;
            this.valInset.Text = "$1442 Inset";
            this.toolTipProvider.SetToolTip(this.valInset, "$1317 Wedge Inset");
            this.toolTipProvider.SetToolTipImage(this.valInset, global::ZennoRia.Properties.Resources.TipWedgeDimInset);
            this.valInset.TicSpace = 0F;
            this.valInset.UnitLabel = "mm";
            this.valInset.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valInset.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valInset.UnitWidth = 45;
            this.valInset.Value = 11F;
            this.valInset.ValueCM = 1.1F;
            this.valInset.ValueDM = 0.11F;
            this.valInset.ValueFT = 0.03608924F;
            this.valInset.ValueIN = 0.4330711F;
            this.valInset.ValueM = 0.011F;
            this.valInset.ValueMM = 11F;
            this.valInset.Changed += new System.EventHandler(this.valInset_Changed);
            // 
            // valZ
            // 
            this.valZ.AllowMouseScrollWheel = true;
            this.valZ.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valZ.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valZ.CaptionWidth = 100;
            this.valZ.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valZ.FillVisible = true;
            this.valZ.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valZ.Format = "0.00";
            this.valZ.HardMax = 10000000F;
            this.valZ.HardMin = -10000000F;
            this.valZ.HideDisabledText = false;
            this.valZ.Image = null;
            this.valZ.Increment = 1F;
            this.valZ.Key = null;
            this.valZ.Location = new System.Drawing.Point(3, 117);
            this.valZ.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valZ.Max = 100F;
            this.valZ.MaximumSize = new System.Drawing.Size(500, 15);
            this.valZ.Min = 0F;
            this.valZ.MinimumSize = new System.Drawing.Size(30, 15);
            this.valZ.Name = "valZ";
            this.valZ.OverrideMax = true;
            this.valZ.ScaleValue = 11F;
            this.valZ.ShowDisabledValue = true;
            this.valZ.Size = new System.Drawing.Size(485, 15);
            this.valZ.TabIndex = 6;
            this.valZ.Text = "$1443 Z";
            this.toolTipProvider.SetToolTip(this.valZ, "$1314 Wedge Z");
            this.toolTipProvider.SetToolTipImage(this.valZ, global::ZennoRia.Properties.Resources.TipWedgeDimZ);
            this.valZ.TicSpace = 0F;
            this.valZ.UnitLabel = "mm";
            this.valZ.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valZ.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valZ.UnitWidth = 45;
            this.valZ.Value = 11F;
            this.valZ.ValueCM = 1.1F;
            this.valZ.ValueDM = 0.11F;
            this.valZ.ValueFT = 0.03608924F;
            this.valZ.ValueIN = 0.4330711F;
            this.valZ.ValueM = 0.011F;
            this.valZ.ValueMM = 11F;
            this.valZ.Changed += new System.EventHandler(this.valZ_Changed);
            // 
            // grpTransducer
            // 
            this.grpTransducer.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpTransducer.BarHeight = 29;
            this.grpTransducer.Caption = " ";
            this.grpTransducer.ClientColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this.grpTransducer.Collapsed = false;
            this.grpTransducer.Controls.Add(this.valInstrumentID);
            this.grpTransducer.Controls.Add(this.channelLayoutControlRight);
            this.grpTransducer.Controls.Add(this.channelLayoutControlLeft);
            this.grpTransducer.Controls.Add(this.lblTXTransducer);
            this.grpTransducer.Controls.Add(this.rdoRightTransducer);
            this.grpTransducer.Controls.Add(this.rdoLeftTransducer);
            this.grpTransducer.Controls.Add(this.valAxis2TransducerElementPitch);
            this.grpTransducer.Controls.Add(this.lblSecondaryAxis);
            this.grpTransducer.Controls.Add(this.valAxis2TransducerTotalElements);
            this.grpTransducer.Controls.Add(this.colorTransducerFill);
            this.grpTransducer.Controls.Add(this.colorTransducerLine);
            this.grpTransducer.Controls.Add(this.lblTransducerPartNumber);
            this.grpTransducer.Controls.Add(this.txtTransducerPartNumber);
            this.grpTransducer.Controls.Add(this.valTransElementLength);
            this.grpTransducer.Controls.Add(this.valTransElementWidth);
            this.grpTransducer.Controls.Add(this.valTransFrequence);
            this.grpTransducer.Controls.Add(this.valTransducerElementPitch);
            this.grpTransducer.Controls.Add(this.valTransducerTotalElements);
            this.grpTransducer.Controls.Add(this.valTotalAperture);
            this.grpTransducer.Controls.Add(this.valTransElementGap);
            this.grpTransducer.Controls.Add(this.valTransStartChannel);
            this.grpTransducer.Controls.Add(this.toolbarTransducer);
            this.grpTransducer.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTransducer.DrawOptions = ((SYTAREX.UI.Graphite.GroupBox.DrawFlags) ((SYTAREX.UI.Graphite.GroupBox.DrawFlags.Background | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Glyph)));
            this.grpTransducer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.grpTransducer.Glyph = null;
            this.grpTransducer.Location = new System.Drawing.Point(0, 30);
            this.grpTransducer.Margin = new System.Windows.Forms.Padding(0);
            this.grpTransducer.Name = "grpTransducer";
            this.grpTransducer.Size = new System.Drawing.Size(484, 406);
            this.grpTransducer.Style = ((SYTAREX.UI.Graphite.GroupBoxStyles) (((SYTAREX.UI.Graphite.GroupBoxStyles.Panel | SYTAREX.UI.Graphite.GroupBoxStyles.Glyph) 
            | SYTAREX.UI.Graphite.GroupBoxStyles.CollapseButton)));
            this.grpTransducer.TabIndex = 0;
            // 
            // valInstrumentID
            // 
            this.valInstrumentID.AllowMouseScrollWheel = true;
            this.valInstrumentID.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valInstrumentID.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInstrumentID.CaptionWidth = 100;
            this.valInstrumentID.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valInstrumentID.FillVisible = true;
            this.valInstrumentID.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valInstrumentID.Format = "0";
            this.valInstrumentID.HardMax = 10000000F;
            this.valInstrumentID.HardMin = 0F;
            this.valInstrumentID.HideDisabledText = false;
            this.valInstrumentID.Image = null;
            this.valInstrumentID.Increment = 1F;
            this.valInstrumentID.Key = null;
            this.valInstrumentID.Location = new System.Drawing.Point(3, 137);
            this.valInstrumentID.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valInstrumentID.Max = 10F;
            this.valInstrumentID.MaximumSize = new System.Drawing.Size(500, 15);
            this.valInstrumentID.Min = 1F;
            this.valInstrumentID.MinimumSize = new System.Drawing.Size(30, 15);
            this.valInstrumentID.Name = "valInstrumentID";
            this.valInstrumentID.OverrideMax = true;
            this.valInstrumentID.ScaleValue = 1F;
            this.valInstrumentID.ShowDisabledValue = true;
            this.valInstrumentID.Size = new System.Drawing.Size(485, 15);
            this.valInstrumentID.TabIndex = 23;
            this.valInstrumentID.Text = "$$$$ Instrument ID";
            this.toolTipProvider.SetToolTip(this.valInstrumentID, "$$$$ Instrument ID");
            this.valInstrumentID.TicSpace = 0F;
            this.valInstrumentID.UnitLabel = "";
            this.valInstrumentID.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valInstrumentID.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valInstrumentID.UnitWidth = 45;
            this.valInstrumentID.Value = 1F;
            this.valInstrumentID.ValueCM = 0.1F;
            this.valInstrumentID.ValueDM = 0.01F;
            this.valInstrumentID.ValueFT = 0.00328084F;
            this.valInstrumentID.ValueIN = 0.0393701F;
            this.valInstrumentID.ValueM = 0.001F;
            this.valInstrumentID.ValueMM = 1F;
            this.valInstrumentID.Changed += new System.EventHandler(this.valInstrumentID_Changed);
            // 
            // channelLayoutControlRight
            // 
            this.channelLayoutControlRight.Face = null;
            this.channelLayoutControlRight.Location = new System.Drawing.Point(233, 300);
            this.channelLayoutControlRight.Name = "channelLayoutControlRight";
            this.channelLayoutControlRight.Size = new System.Drawing.Size(225, 75);
            this.channelLayoutControlRight.TabIndex = 22;
            // 
            // channelLayoutControlLeft
            // 
            this.channelLayoutControlLeft.Face = null;
            this.channelLayoutControlLeft.Location = new System.Drawing.Point(2, 300);
            this.channelLayoutControlLeft.Name = "channelLayoutControlLeft";
            this.channelLayoutControlLeft.Size = new System.Drawing.Size(225, 75);
            this.channelLayoutControlLeft.TabIndex = 21;
            // 
            // lblTXTransducer
            // 
            this.lblTXTransducer.AutoSize = true;
            this.lblTXTransducer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblTXTransducer.Location = new System.Drawing.Point(3, 284);
            this.lblTXTransducer.Name = "lblTXTransducer";
            this.lblTXTransducer.Size = new System.Drawing.Size(76, 13);
            this.lblTXTransducer.TabIndex = 20;
            this.lblTXTransducer.Text = "TX Transducer";
            // 
            // rdoRightTransducer
            // 
            this.rdoRightTransducer.AutoSize = true;
            this.rdoRightTransducer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.rdoRightTransducer.Location = new System.Drawing.Point(408, 284);
            this.rdoRightTransducer.Name = "rdoRightTransducer";
            this.rdoRightTransducer.Size = new System.Drawing.Size(50, 17);
            this.rdoRightTransducer.TabIndex = 19;
            this.rdoRightTransducer.TabStop = true;
            this.rdoRightTransducer.Text = "Right";
            this.rdoRightTransducer.UseVisualStyleBackColor = true;
            this.rdoRightTransducer.CheckedChanged += new System.EventHandler(this.rdoRightTransducer_CheckedChanged);
            // 
            // rdoLeftTransducer
            // 
            this.rdoLeftTransducer.AutoSize = true;
            this.rdoLeftTransducer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.rdoLeftTransducer.Location = new System.Drawing.Point(183, 284);
            this.rdoLeftTransducer.Name = "rdoLeftTransducer";
            this.rdoLeftTransducer.Size = new System.Drawing.Size(44, 17);
            this.rdoLeftTransducer.TabIndex = 18;
            this.rdoLeftTransducer.TabStop = true;
            this.rdoLeftTransducer.Text = "Left";
            this.rdoLeftTransducer.UseVisualStyleBackColor = true;
            this.rdoLeftTransducer.CheckedChanged += new System.EventHandler(this.rdoLeftTransducer_CheckedChanged);
            // 
            // valAxis2TransducerElementPitch
            // 
            this.valAxis2TransducerElementPitch.AllowMouseScrollWheel = true;
            this.valAxis2TransducerElementPitch.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxis2TransducerElementPitch.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxis2TransducerElementPitch.CaptionWidth = 100;
            this.valAxis2TransducerElementPitch.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valAxis2TransducerElementPitch.FillVisible = true;
            this.valAxis2TransducerElementPitch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valAxis2TransducerElementPitch.Format = "0.00";
            this.valAxis2TransducerElementPitch.HardMax = 10000000F;
            this.valAxis2TransducerElementPitch.HardMin = -10000000F;
            this.valAxis2TransducerElementPitch.HideDisabledText = false;
            this.valAxis2TransducerElementPitch.Image = null;
            this.valAxis2TransducerElementPitch.Increment = 1F;
            this.valAxis2TransducerElementPitch.Key = null;
            this.valAxis2TransducerElementPitch.Location = new System.Drawing.Point(4, 194);
            this.valAxis2TransducerElementPitch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxis2TransducerElementPitch.Max = 3F;
            this.valAxis2TransducerElementPitch.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAxis2TransducerElementPitch.Min = 0F;
            this.valAxis2TransducerElementPitch.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxis2TransducerElementPitch.Name = "valAxis2TransducerElementPitch";
            this.valAxis2TransducerElementPitch.OverrideMax = true;
            this.valAxis2TransducerElementPitch.ScaleValue = 0.6F;
            this.valAxis2TransducerElementPitch.ShowDisabledValue = true;
            this.valAxis2TransducerElementPitch.Size = new System.Drawing.Size(485, 15);
            this.valAxis2TransducerElementPitch.TabIndex = 15;
            this.valAxis2TransducerElementPitch.Text = "$1071 Element Pitch";
            this.toolTipProvider.SetToolTip(this.valAxis2TransducerElementPitch, "$1320 Element Pitch");
            this.toolTipProvider.SetToolTipImage(this.valAxis2TransducerElementPitch, global::ZennoRia.Properties.Resources.TipTransPitch);
            this.valAxis2TransducerElementPitch.TicSpace = 0F;
            this.valAxis2TransducerElementPitch.UnitLabel = "mm";
            this.valAxis2TransducerElementPitch.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valAxis2TransducerElementPitch.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxis2TransducerElementPitch.UnitWidth = 45;
            this.valAxis2TransducerElementPitch.Value = 0.6F;
            this.valAxis2TransducerElementPitch.ValueCM = 0.06F;
            this.valAxis2TransducerElementPitch.ValueDM = 0.006F;
            this.valAxis2TransducerElementPitch.ValueFT = 0.001968504F;
            this.valAxis2TransducerElementPitch.ValueIN = 0.02362206F;
            this.valAxis2TransducerElementPitch.ValueM = 0.0006F;
            this.valAxis2TransducerElementPitch.ValueMM = 0.6F;
            this.valAxis2TransducerElementPitch.Changed += new System.EventHandler(this.valAxis2TransducerElementPitch_Changed);
            // 
            // lblSecondaryAxis
            // 
            this.lblSecondaryAxis.AutoSize = true;
            this.lblSecondaryAxis.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblSecondaryAxis.Location = new System.Drawing.Point(2, 156);
            this.lblSecondaryAxis.Name = "lblSecondaryAxis";
            this.lblSecondaryAxis.Size = new System.Drawing.Size(114, 13);
            this.lblSecondaryAxis.TabIndex = 14;
            this.lblSecondaryAxis.Text = "$2262 Secondary Axis";
            // 
            // valAxis2TransducerTotalElements
            // 
            this.valAxis2TransducerTotalElements.AllowMouseScrollWheel = true;
            this.valAxis2TransducerTotalElements.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAxis2TransducerTotalElements.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAxis2TransducerTotalElements.CaptionWidth = 100;
            this.valAxis2TransducerTotalElements.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valAxis2TransducerTotalElements.FillVisible = true;
            this.valAxis2TransducerTotalElements.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valAxis2TransducerTotalElements.Format = "0";
            this.valAxis2TransducerTotalElements.HardMax = 10000000F;
            this.valAxis2TransducerTotalElements.HardMin = -10000000F;
            this.valAxis2TransducerTotalElements.HideDisabledText = false;
            this.valAxis2TransducerTotalElements.Image = null;
            this.valAxis2TransducerTotalElements.Increment = 1F;
            this.valAxis2TransducerTotalElements.Key = null;
            this.valAxis2TransducerTotalElements.Location = new System.Drawing.Point(4, 175);
            this.valAxis2TransducerTotalElements.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAxis2TransducerTotalElements.Max = 256F;
            this.valAxis2TransducerTotalElements.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAxis2TransducerTotalElements.Min = 1F;
            this.valAxis2TransducerTotalElements.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAxis2TransducerTotalElements.Name = "valAxis2TransducerTotalElements";
            this.valAxis2TransducerTotalElements.OverrideMax = false;
            this.valAxis2TransducerTotalElements.ScaleValue = 1F;
            this.valAxis2TransducerTotalElements.ShowDisabledValue = true;
            this.valAxis2TransducerTotalElements.Size = new System.Drawing.Size(485, 15);
            this.valAxis2TransducerTotalElements.TabIndex = 13;
            this.valAxis2TransducerTotalElements.Text = "$1070 Total Elements";
            this.toolTipProvider.SetToolTip(this.valAxis2TransducerTotalElements, "$2263 Total Elements");
            this.valAxis2TransducerTotalElements.TicSpace = 0F;
            this.valAxis2TransducerTotalElements.UnitLabel = "";
            this.valAxis2TransducerTotalElements.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valAxis2TransducerTotalElements.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAxis2TransducerTotalElements.UnitWidth = 45;
            this.valAxis2TransducerTotalElements.Value = 1F;
            this.valAxis2TransducerTotalElements.ValueCM = 0.1F;
            this.valAxis2TransducerTotalElements.ValueDM = 0.01F;
            this.valAxis2TransducerTotalElements.ValueFT = 0.00328084F;
            this.valAxis2TransducerTotalElements.ValueIN = 0.0393701F;
            this.valAxis2TransducerTotalElements.ValueM = 0.001F;
            this.valAxis2TransducerTotalElements.ValueMM = 1F;
            this.valAxis2TransducerTotalElements.Changed += new System.EventHandler(this.valAxis2TransducerTotalElements_Changed);
            // 
            // colorTransducerFill
            // 
            this.colorTransducerFill.Color = System.Drawing.Color.Red;
            this.colorTransducerFill.Glyph = global::ZennoRia.Properties.Resources.DrawFillColor;
            this.colorTransducerFill.Location = new System.Drawing.Point(80, 387);
            this.colorTransducerFill.MaximumSize = new System.Drawing.Size(200, 16);
            this.colorTransducerFill.MinimumSize = new System.Drawing.Size(18, 16);
            this.colorTransducerFill.Name = "colorTransducerFill";
            this.colorTransducerFill.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Full;
            this.colorTransducerFill.ShowAlpha = true;
            this.colorTransducerFill.ShowNone = false;
            this.colorTransducerFill.Size = new System.Drawing.Size(74, 16);
            this.colorTransducerFill.TabIndex = 12;
            this.colorTransducerFill.Text = "styleColor1";
            this.colorTransducerFill.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // colorTransducerLine
            // 
            this.colorTransducerLine.Color = System.Drawing.Color.Red;
            this.colorTransducerLine.Glyph = global::ZennoRia.Properties.Resources.DrawLineColor;
            this.colorTransducerLine.Location = new System.Drawing.Point(0, 387);
            this.colorTransducerLine.MaximumSize = new System.Drawing.Size(200, 16);
            this.colorTransducerLine.MinimumSize = new System.Drawing.Size(18, 16);
            this.colorTransducerLine.Name = "colorTransducerLine";
            this.colorTransducerLine.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Full;
            this.colorTransducerLine.ShowAlpha = true;
            this.colorTransducerLine.ShowNone = false;
            this.colorTransducerLine.Size = new System.Drawing.Size(74, 16);
            this.colorTransducerLine.TabIndex = 11;
            this.colorTransducerLine.Text = "styleColor1";
            this.colorTransducerLine.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // lblTransducerPartNumber
            // 
            this.lblTransducerPartNumber.AutoSize = true;
            this.lblTransducerPartNumber.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblTransducerPartNumber.Location = new System.Drawing.Point(2, 38);
            this.lblTransducerPartNumber.Name = "lblTransducerPartNumber";
            this.lblTransducerPartNumber.Size = new System.Drawing.Size(100, 13);
            this.lblTransducerPartNumber.TabIndex = 1;
            this.lblTransducerPartNumber.Text = "$1435 Part Number";
            // 
            // txtTransducerPartNumber
            // 
            this.txtTransducerPartNumber.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTransducerPartNumber.BackColor = System.Drawing.Color.White;
            this.txtTransducerPartNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTransducerPartNumber.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.txtTransducerPartNumber.Location = new System.Drawing.Point(106, 35);
            this.txtTransducerPartNumber.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtTransducerPartNumber.Name = "txtTransducerPartNumber";
            this.txtTransducerPartNumber.Size = new System.Drawing.Size(335, 21);
            this.txtTransducerPartNumber.TabIndex = 2;
            this.txtTransducerPartNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PartNumKeyDown);
            this.txtTransducerPartNumber.Leave += new System.EventHandler(this.PartNumLeave);
            // 
            // valTransElementLength
            // 
            this.valTransElementLength.AllowMouseScrollWheel = true;
            this.valTransElementLength.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransElementLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransElementLength.CaptionWidth = 100;
            this.valTransElementLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valTransElementLength.FillVisible = true;
            this.valTransElementLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransElementLength.Format = "0.00";
            this.valTransElementLength.HardMax = 10000000F;
            this.valTransElementLength.HardMin = -10000000F;
            this.valTransElementLength.HideDisabledText = false;
            this.valTransElementLength.Image = null;
            this.valTransElementLength.Increment = 1F;
            this.valTransElementLength.Key = null;
            this.valTransElementLength.Location = new System.Drawing.Point(4, 214);
            this.valTransElementLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransElementLength.Max = 40F;
            this.valTransElementLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransElementLength.Min = 0F;
            this.valTransElementLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransElementLength.Name = "valTransElementLength";
            this.valTransElementLength.OverrideMax = true;
            this.valTransElementLength.ScaleValue = 0.6F;
            this.valTransElementLength.ShowDisabledValue = true;
            this.valTransElementLength.Size = new System.Drawing.Size(485, 15);
            this.valTransElementLength.TabIndex = 7;
            this.valTransElementLength.Text = "$1311 Passive Width";
            this.toolTipProvider.SetToolTip(this.valTransElementLength, "$1322 Passive Width");
            this.toolTipProvider.SetToolTipImage(this.valTransElementLength, global::ZennoRia.Properties.Resources.TipTransPassiveWidth);
            this.valTransElementLength.TicSpace = 0F;
            this.valTransElementLength.UnitLabel = "mm";
            this.valTransElementLength.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valTransElementLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransElementLength.UnitWidth = 45;
            this.valTransElementLength.Value = 0.6F;
            this.valTransElementLength.ValueCM = 0.06F;
            this.valTransElementLength.ValueDM = 0.006F;
            this.valTransElementLength.ValueFT = 0.001968504F;
            this.valTransElementLength.ValueIN = 0.02362206F;
            this.valTransElementLength.ValueM = 0.0006F;
            this.valTransElementLength.ValueMM = 0.6F;
            this.valTransElementLength.Changed += new System.EventHandler(this.valTransElementLength_Changed);
            // 
            // valTransElementWidth
            // 
            this.valTransElementWidth.AllowMouseScrollWheel = true;
            this.valTransElementWidth.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransElementWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransElementWidth.CaptionWidth = 100;
            this.valTransElementWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valTransElementWidth.FillVisible = true;
            this.valTransElementWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransElementWidth.Format = "0.00";
            this.valTransElementWidth.HardMax = 10000000F;
            this.valTransElementWidth.HardMin = -10000000F;
            this.valTransElementWidth.HideDisabledText = false;
            this.valTransElementWidth.Image = null;
            this.valTransElementWidth.Increment = 1F;
            this.valTransElementWidth.Key = null;
            this.valTransElementWidth.Location = new System.Drawing.Point(3, 117);
            this.valTransElementWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransElementWidth.Max = 3F;
            this.valTransElementWidth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransElementWidth.Min = 0F;
            this.valTransElementWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransElementWidth.Name = "valTransElementWidth";
            this.valTransElementWidth.OverrideMax = true;
            this.valTransElementWidth.ScaleValue = 0.6F;
            this.valTransElementWidth.ShowDisabledValue = true;
            this.valTransElementWidth.Size = new System.Drawing.Size(485, 15);
            this.valTransElementWidth.TabIndex = 6;
            this.valTransElementWidth.Text = "$1309 Element Width";
            this.toolTipProvider.SetToolTip(this.valTransElementWidth, "$1321 Element Width");
            this.toolTipProvider.SetToolTipImage(this.valTransElementWidth, global::ZennoRia.Properties.Resources.TipTransWidth);
            this.valTransElementWidth.TicSpace = 0F;
            this.valTransElementWidth.UnitLabel = "mm";
            this.valTransElementWidth.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valTransElementWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransElementWidth.UnitWidth = 45;
            this.valTransElementWidth.Value = 0.6F;
            this.valTransElementWidth.ValueCM = 0.06F;
            this.valTransElementWidth.ValueDM = 0.006F;
            this.valTransElementWidth.ValueFT = 0.001968504F;
            this.valTransElementWidth.ValueIN = 0.02362206F;
            this.valTransElementWidth.ValueM = 0.0006F;
            this.valTransElementWidth.ValueMM = 0.6F;
            this.valTransElementWidth.Changed += new System.EventHandler(this.valTransElementWidth_Changed);
            // 
            // valTransFrequence
            // 
            this.valTransFrequence.AllowMouseScrollWheel = true;
            this.valTransFrequence.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransFrequence.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransFrequence.CaptionWidth = 100;
            this.valTransFrequence.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valTransFrequence.FillVisible = true;
            this.valTransFrequence.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransFrequence.Format = "0.00";
            this.valTransFrequence.HardMax = 10000000F;
            this.valTransFrequence.HardMin = -10000000F;
            this.valTransFrequence.HideDisabledText = false;
            this.valTransFrequence.Image = null;
            this.valTransFrequence.Increment = 0.1F;
            this.valTransFrequence.Key = null;
            this.valTransFrequence.Location = new System.Drawing.Point(3, 60);
            this.valTransFrequence.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransFrequence.Max = 20F;
            this.valTransFrequence.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransFrequence.Min = 1F;
            this.valTransFrequence.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransFrequence.Name = "valTransFrequence";
            this.valTransFrequence.OverrideMax = true;
            this.valTransFrequence.ScaleValue = 5F;
            this.valTransFrequence.ShowDisabledValue = true;
            this.valTransFrequence.Size = new System.Drawing.Size(485, 15);
            this.valTransFrequence.TabIndex = 3;
            this.valTransFrequence.Text = "$1186 Frequency";
            this.toolTipProvider.SetToolTip(this.valTransFrequence, "$1326 Frequency");
            this.toolTipProvider.SetToolTipImage(this.valTransFrequence, global::ZennoRia.Properties.Resources.TipTransFrequency);
            this.valTransFrequence.TicSpace = 0F;
            this.valTransFrequence.UnitLabel = "MHz";
            this.valTransFrequence.UnitMode = SYTAREX.UI.UnitModes.Frequency;
            this.valTransFrequence.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransFrequence.UnitWidth = 45;
            this.valTransFrequence.Value = 5F;
            this.valTransFrequence.ValueCM = 0.5F;
            this.valTransFrequence.ValueDM = 0.05F;
            this.valTransFrequence.ValueFT = 0.0164042F;
            this.valTransFrequence.ValueIN = 0.1968505F;
            this.valTransFrequence.ValueM = 0.005F;
            this.valTransFrequence.ValueMM = 5F;
            this.valTransFrequence.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // valTransducerElementPitch
            // 
            this.valTransducerElementPitch.AllowMouseScrollWheel = true;
            this.valTransducerElementPitch.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerElementPitch.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerElementPitch.CaptionWidth = 100;
            this.valTransducerElementPitch.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valTransducerElementPitch.FillVisible = true;
            this.valTransducerElementPitch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransducerElementPitch.Format = "0.00";
            this.valTransducerElementPitch.HardMax = 10000000F;
            this.valTransducerElementPitch.HardMin = -10000000F;
            this.valTransducerElementPitch.HideDisabledText = false;
            this.valTransducerElementPitch.Image = null;
            this.valTransducerElementPitch.Increment = 1F;
            this.valTransducerElementPitch.Key = null;
            this.valTransducerElementPitch.Location = new System.Drawing.Point(3, 98);
            this.valTransducerElementPitch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerElementPitch.Max = 3F;
            this.valTransducerElementPitch.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransducerElementPitch.Min = 0F;
            this.valTransducerElementPitch.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerElementPitch.Name = "valTransducerElementPitch";
            this.valTransducerElementPitch.OverrideMax = false;
            this.valTransducerElementPitch.ScaleValue = 0.6F;
            this.valTransducerElementPitch.ShowDisabledValue = true;
            this.valTransducerElementPitch.Size = new System.Drawing.Size(485, 15);
            this.valTransducerElementPitch.TabIndex = 5;
            this.valTransducerElementPitch.Text = "$1071 Element Pitch";
            this.toolTipProvider.SetToolTip(this.valTransducerElementPitch, "$1320 Element Pitch");
            this.toolTipProvider.SetToolTipImage(this.valTransducerElementPitch, global::ZennoRia.Properties.Resources.TipTransPitch);
            this.valTransducerElementPitch.TicSpace = 0F;
            this.valTransducerElementPitch.UnitLabel = "mm";
            this.valTransducerElementPitch.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valTransducerElementPitch.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerElementPitch.UnitWidth = 45;
            this.valTransducerElementPitch.Value = 0.6F;
            this.valTransducerElementPitch.ValueCM = 0.06F;
            this.valTransducerElementPitch.ValueDM = 0.006F;
            this.valTransducerElementPitch.ValueFT = 0.001968504F;
            this.valTransducerElementPitch.ValueIN = 0.02362206F;
            this.valTransducerElementPitch.ValueM = 0.0006F;
            this.valTransducerElementPitch.ValueMM = 0.6F;
            this.valTransducerElementPitch.Changed += new System.EventHandler(this.valTransducerElementPitch_Changed);
            // 
            // valTransducerTotalElements
            // 
            this.valTransducerTotalElements.AllowMouseScrollWheel = true;
            this.valTransducerTotalElements.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransducerTotalElements.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransducerTotalElements.CaptionWidth = 100;
            this.valTransducerTotalElements.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valTransducerTotalElements.FillVisible = true;
            this.valTransducerTotalElements.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransducerTotalElements.Format = "0";
            this.valTransducerTotalElements.HardMax = 10000000F;
            this.valTransducerTotalElements.HardMin = -10000000F;
            this.valTransducerTotalElements.HideDisabledText = false;
            this.valTransducerTotalElements.Image = null;
            this.valTransducerTotalElements.Increment = 1F;
            this.valTransducerTotalElements.Key = null;
            this.valTransducerTotalElements.Location = new System.Drawing.Point(3, 79);
            this.valTransducerTotalElements.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransducerTotalElements.Max = 256F;
            this.valTransducerTotalElements.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransducerTotalElements.Min = 4F;
            this.valTransducerTotalElements.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransducerTotalElements.Name = "valTransducerTotalElements";
            this.valTransducerTotalElements.OverrideMax = false;
            this.valTransducerTotalElements.ScaleValue = 64F;
            this.valTransducerTotalElements.ShowDisabledValue = true;
            this.valTransducerTotalElements.Size = new System.Drawing.Size(485, 15);
            this.valTransducerTotalElements.TabIndex = 4;
            this.valTransducerTotalElements.Text = "$1070 Total Elements";
            this.toolTipProvider.SetToolTip(this.valTransducerTotalElements, "$1325 Total Elements");
            this.valTransducerTotalElements.TicSpace = 0F;
            this.valTransducerTotalElements.UnitLabel = "";
            this.valTransducerTotalElements.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransducerTotalElements.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransducerTotalElements.UnitWidth = 45;
            this.valTransducerTotalElements.Value = 64F;
            this.valTransducerTotalElements.ValueCM = 6.4F;
            this.valTransducerTotalElements.ValueDM = 0.64F;
            this.valTransducerTotalElements.ValueFT = 0.2099738F;
            this.valTransducerTotalElements.ValueIN = 2.519686F;
            this.valTransducerTotalElements.ValueM = 0.064F;
            this.valTransducerTotalElements.ValueMM = 64F;
            this.valTransducerTotalElements.Changed += new System.EventHandler(this.valTransducerTotalElements_Changed);
            // 
            // valTotalAperture
            // 
            this.valTotalAperture.AllowMouseScrollWheel = true;
            this.valTotalAperture.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTotalAperture.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valTotalAperture.CaptionWidth = 100;
            this.valTotalAperture.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.EditSideBar;
            this.valTotalAperture.FillVisible = true;
            this.valTotalAperture.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTotalAperture.Format = "0.00";
            this.valTotalAperture.HardMax = 10000000F;
            this.valTotalAperture.HardMin = -10000000F;
            this.valTotalAperture.HideDisabledText = false;
            this.valTotalAperture.Image = null;
            this.valTotalAperture.Increment = 1F;
            this.valTotalAperture.Key = null;
            this.valTotalAperture.Location = new System.Drawing.Point(4, 252);
            this.valTotalAperture.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTotalAperture.Max = 256F;
            this.valTotalAperture.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTotalAperture.Min = 1F;
            this.valTotalAperture.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTotalAperture.Name = "valTotalAperture";
            this.valTotalAperture.OverrideMax = false;
            this.valTotalAperture.ScaleValue = 64F;
            this.valTotalAperture.ShowDisabledValue = true;
            this.valTotalAperture.Size = new System.Drawing.Size(485, 15);
            this.valTotalAperture.TabIndex = 10;
            this.valTotalAperture.Text = "$1108 Total Aperture";
            this.toolTipProvider.SetToolTip(this.valTotalAperture, "$1324 Total Aperture");
            this.toolTipProvider.SetToolTipImage(this.valTotalAperture, global::ZennoRia.Properties.Resources.TipTransTotalAperture);
            this.valTotalAperture.TicSpace = 0F;
            this.valTotalAperture.UnitLabel = "mm";
            this.valTotalAperture.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valTotalAperture.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTotalAperture.UnitWidth = 45;
            this.valTotalAperture.Value = 64F;
            this.valTotalAperture.ValueCM = 6.4F;
            this.valTotalAperture.ValueDM = 0.64F;
            this.valTotalAperture.ValueFT = 0.2099738F;
            this.valTotalAperture.ValueIN = 2.519686F;
            this.valTotalAperture.ValueM = 0.064F;
            this.valTotalAperture.ValueMM = 64F;
            this.valTotalAperture.Changed += new System.EventHandler(this.UpdateValuesNoRefresh);
            // 
            // valTransElementGap
            // 
            this.valTransElementGap.AllowMouseScrollWheel = true;
            this.valTransElementGap.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransElementGap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Right;
            this.valTransElementGap.CaptionWidth = 100;
            this.valTransElementGap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.EditSideBar;
            this.valTransElementGap.FillVisible = true;
            this.valTransElementGap.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransElementGap.Format = "0.00";
            this.valTransElementGap.HardMax = 10000000F;
            this.valTransElementGap.HardMin = -10000000F;
            this.valTransElementGap.HideDisabledText = false;
            this.valTransElementGap.Image = null;
            this.valTransElementGap.Increment = 1F;
            this.valTransElementGap.Key = null;
            this.valTransElementGap.Location = new System.Drawing.Point(4, 233);
            this.valTransElementGap.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransElementGap.Max = 256F;
            this.valTransElementGap.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransElementGap.Min = 0F;
            this.valTransElementGap.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransElementGap.Name = "valTransElementGap";
            this.valTransElementGap.OverrideMax = false;
            this.valTransElementGap.ScaleValue = 64F;
            this.valTransElementGap.ShowDisabledValue = true;
            this.valTransElementGap.Size = new System.Drawing.Size(485, 15);
            this.valTransElementGap.TabIndex = 9;
            this.valTransElementGap.Text = "$1310 Element Gap";
            this.toolTipProvider.SetToolTip(this.valTransElementGap, "$1323 Element Gap");
            this.toolTipProvider.SetToolTipImage(this.valTransElementGap, global::ZennoRia.Properties.Resources.TipTransGap);
            this.valTransElementGap.TicSpace = 0F;
            this.valTransElementGap.UnitLabel = "mm";
            this.valTransElementGap.UnitMode = SYTAREX.UI.UnitModes.Length;
            this.valTransElementGap.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransElementGap.UnitWidth = 45;
            this.valTransElementGap.Value = 64F;
            this.valTransElementGap.ValueCM = 6.4F;
            this.valTransElementGap.ValueDM = 0.64F;
            this.valTransElementGap.ValueFT = 0.2099738F;
            this.valTransElementGap.ValueIN = 2.519686F;
            this.valTransElementGap.ValueM = 0.064F;
            this.valTransElementGap.ValueMM = 64F;
            this.valTransElementGap.Changed += new System.EventHandler(this.UpdateValuesNoRefresh);
            // 
            // valTransStartChannel
            // 
            this.valTransStartChannel.AllowMouseScrollWheel = true;
            this.valTransStartChannel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTransStartChannel.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTransStartChannel.CaptionWidth = 100;
            this.valTransStartChannel.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Edit;
            this.valTransStartChannel.FillVisible = true;
            this.valTransStartChannel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.valTransStartChannel.Format = "0";
            this.valTransStartChannel.HardMax = 10000000F;
            this.valTransStartChannel.HardMin = -10000000F;
            this.valTransStartChannel.HideDisabledText = false;
            this.valTransStartChannel.Image = null;
            this.valTransStartChannel.Increment = 1F;
            this.valTransStartChannel.Key = null;
            this.valTransStartChannel.Location = new System.Drawing.Point(3, 156);
            this.valTransStartChannel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTransStartChannel.Max = 256F;
            this.valTransStartChannel.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTransStartChannel.Min = 1F;
            this.valTransStartChannel.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTransStartChannel.Name = "valTransStartChannel";
            this.valTransStartChannel.OverrideMax = false;
            this.valTransStartChannel.ScaleValue = 64F;
            this.valTransStartChannel.ShowDisabledValue = true;
            this.valTransStartChannel.Size = new System.Drawing.Size(485, 15);
            this.valTransStartChannel.TabIndex = 8;
            this.valTransStartChannel.Text = "$1448 Start Channel";
            this.valTransStartChannel.TicSpace = 0F;
            this.valTransStartChannel.UnitLabel = "";
            this.valTransStartChannel.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valTransStartChannel.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTransStartChannel.UnitWidth = 45;
            this.valTransStartChannel.Value = 64F;
            this.valTransStartChannel.ValueCM = 6.4F;
            this.valTransStartChannel.ValueDM = 0.64F;
            this.valTransStartChannel.ValueFT = 0.2099738F;
            this.valTransStartChannel.ValueIN = 2.519686F;
            this.valTransStartChannel.ValueM = 0.064F;
            this.valTransStartChannel.ValueMM = 64F;
            this.valTransStartChannel.Changed += new System.EventHandler(this.UpdateDrawing);
            // 
            // toolbarTransducer
            // 
            this.toolbarTransducer.AutoSize = false;
            this.toolbarTransducer.BackColor = System.Drawing.Color.Transparent;
            this.toolbarTransducer.ClickThrough = true;
            this.toolbarTransducer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.toolbarTransducer.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbarTransducer.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarTransducer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseTransducer,
            this.toolStripLabel1,
            this.cmdTransducer,
            this.toolStripSeparator2,
            this.cmdTransducerFlipped,
            this.cmdTransducerNormal});
            this.toolbarTransducer.Location = new System.Drawing.Point(0, 0);
            this.toolbarTransducer.Name = "toolbarTransducer";
            this.toolbarTransducer.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Classic;
            this.toolbarTransducer.OverrideBackground = false;
            this.toolbarTransducer.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbarTransducer.ShowButtonAlways = true;
            this.toolbarTransducer.ShowDropButtonAlways = false;
            this.toolbarTransducer.ShowItemToolTips = false;
            this.toolbarTransducer.Size = new System.Drawing.Size(484, 30);
            this.toolbarTransducer.SuppressHighlighting = false;
            this.toolbarTransducer.TabIndex = 0;
            this.toolbarTransducer.Text = "plasticToolStrip1";
            // 
            // cmdCollapseTransducer
            // 
            this.cmdCollapseTransducer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseTransducer.Image = global::ZennoRia.Properties.Resources.GroupExpanded;
            this.cmdCollapseTransducer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCollapseTransducer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCollapseTransducer.Name = "cmdCollapseTransducer";
            this.cmdCollapseTransducer.Size = new System.Drawing.Size(18, 22);
            this.cmdCollapseTransducer.Text = "toolStripButton1";
            this.cmdCollapseTransducer.Click += new System.EventHandler(this.cmdCollapseTransducer_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.toolStripLabel1.Image = global::ZennoRia.Properties.Resources.Transducer;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(125, 22);
            this.toolStripLabel1.Text = "$1107 Transducer";
            // 
            // cmdTransducer
            // 
            this.cmdTransducer.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdTransducer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdTransducer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdTransducerImport,
            this.cmdTransducerOpen,
            this.cmdTransducerSave,
            this.toolStripSeparator5,
            this.toolStripMenuFavoriteItem5,
            this.toolStripMenuFavoriteItem4,
            this.toolStripMenuFavoriteItem3,
            this.toolStripMenuFavoriteItem2,
            this.toolStripMenuFavoriteItem1,
            this.toolStripSeparator6,
            this.toolStripMenuRecentItem1,
            this.toolStripMenuRecentItem2,
            this.toolStripMenuRecentItem3,
            this.toolStripMenuRecentItem4,
            this.toolStripMenuRecentItem5});
            this.cmdTransducer.Image = global::ZennoRia.Properties.Resources.Tranducer;
            this.cmdTransducer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransducer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransducer.Name = "cmdTransducer";
            this.cmdTransducer.Size = new System.Drawing.Size(29, 22);
            this.cmdTransducer.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTip(this.cmdTransducer, "$1012 Import Transducer");
            // 
            // cmdTransducerImport
            // 
            this.cmdTransducerImport.Image = global::ZennoRia.Properties.Resources.ImportTransducer;
            this.cmdTransducerImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransducerImport.Name = "cmdTransducerImport";
            this.cmdTransducerImport.Size = new System.Drawing.Size(208, 22);
            this.cmdTransducerImport.Text = "Import from Catalog...";
            this.cmdTransducerImport.Click += new System.EventHandler(this.cmdImportTransducer_Click);
            // 
            // cmdTransducerOpen
            // 
            this.cmdTransducerOpen.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdTransducerOpen.Image = global::ZennoRia.Properties.Resources.TransducerOpen;
            this.cmdTransducerOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransducerOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransducerOpen.Name = "cmdTransducerOpen";
            this.cmdTransducerOpen.Size = new System.Drawing.Size(208, 22);
            this.cmdTransducerOpen.Text = "Import Transducer...";
            this.toolTipProvider.SetToolTip(this.cmdTransducerOpen, "$1139 Open Transducer");
            this.cmdTransducerOpen.Click += new System.EventHandler(this.cmdTransducerOpen_Click);
            // 
            // cmdTransducerSave
            // 
            this.cmdTransducerSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdTransducerSave.Image = global::ZennoRia.Properties.Resources.TransducerSave;
            this.cmdTransducerSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransducerSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransducerSave.Name = "cmdTransducerSave";
            this.cmdTransducerSave.Size = new System.Drawing.Size(208, 22);
            this.cmdTransducerSave.Text = "Export Transducer...";
            this.toolTipProvider.SetToolTip(this.cmdTransducerSave, "$1140 Save Transducer");
            this.cmdTransducerSave.Click += new System.EventHandler(this.cmdTransducerSave_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(205, 6);
            this.toolStripSeparator5.Visible = false;
            // 
            // toolStripMenuFavoriteItem5
            // 
            this.toolStripMenuFavoriteItem5.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem5.Image")));
            this.toolStripMenuFavoriteItem5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem5.Name = "toolStripMenuFavoriteItem5";
            this.toolStripMenuFavoriteItem5.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuFavoriteItem5.Text = "toolStripMenuFavoriteItem5";
            this.toolStripMenuFavoriteItem5.Visible = false;
            // 
            // toolStripMenuFavoriteItem4
            // 
            this.toolStripMenuFavoriteItem4.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem4.Image")));
            this.toolStripMenuFavoriteItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem4.Name = "toolStripMenuFavoriteItem4";
            this.toolStripMenuFavoriteItem4.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuFavoriteItem4.Text = "toolStripMenuFavoriteItem4";
            this.toolStripMenuFavoriteItem4.Visible = false;
            // 
            // toolStripMenuFavoriteItem3
            // 
            this.toolStripMenuFavoriteItem3.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem3.Image")));
            this.toolStripMenuFavoriteItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem3.Name = "toolStripMenuFavoriteItem3";
            this.toolStripMenuFavoriteItem3.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuFavoriteItem3.Text = "toolStripMenuFavoriteItem3";
            this.toolStripMenuFavoriteItem3.Visible = false;
            // 
            // toolStripMenuFavoriteItem2
            // 
            this.toolStripMenuFavoriteItem2.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem2.Image")));
            this.toolStripMenuFavoriteItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem2.Name = "toolStripMenuFavoriteItem2";
            this.toolStripMenuFavoriteItem2.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuFavoriteItem2.Text = "toolStripMenuFavoriteItem2";
            this.toolStripMenuFavoriteItem2.Visible = false;
            // 
            // toolStripMenuFavoriteItem1
            // 
            this.toolStripMenuFavoriteItem1.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuFavoriteItem1.Image")));
            this.toolStripMenuFavoriteItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFavoriteItem1.Name = "toolStripMenuFavoriteItem1";
            this.toolStripMenuFavoriteItem1.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuFavoriteItem1.Text = "toolStripMenuFavoriteItem1";
            this.toolStripMenuFavoriteItem1.Visible = false;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(205, 6);
            // 
            // toolStripMenuRecentItem1
            // 
            this.toolStripMenuRecentItem1.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem1.Image")));
            this.toolStripMenuRecentItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem1.Name = "toolStripMenuRecentItem1";
            this.toolStripMenuRecentItem1.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuRecentItem1.Text = "toolStripMenuRecentItem1";
            // 
            // toolStripMenuRecentItem2
            // 
            this.toolStripMenuRecentItem2.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem2.Image")));
            this.toolStripMenuRecentItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem2.Name = "toolStripMenuRecentItem2";
            this.toolStripMenuRecentItem2.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuRecentItem2.Text = "toolStripMenuRecentItem2";
            // 
            // toolStripMenuRecentItem3
            // 
            this.toolStripMenuRecentItem3.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem3.Image")));
            this.toolStripMenuRecentItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem3.Name = "toolStripMenuRecentItem3";
            this.toolStripMenuRecentItem3.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuRecentItem3.Text = "toolStripMenuRecentItem3";
            // 
            // toolStripMenuRecentItem4
            // 
            this.toolStripMenuRecentItem4.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem4.Image")));
            this.toolStripMenuRecentItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem4.Name = "toolStripMenuRecentItem4";
            this.toolStripMenuRecentItem4.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuRecentItem4.Text = "toolStripMenuRecentItem4";
            // 
            // toolStripMenuRecentItem5
            // 
            this.toolStripMenuRecentItem5.Image = ((System.Drawing.Image) (resources.GetObject("toolStripMenuRecentItem5.Image")));
            this.toolStripMenuRecentItem5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuRecentItem5.Name = "toolStripMenuRecentItem5";
            this.toolStripMenuRecentItem5.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuRecentItem5.Text = "toolStripMenuRecentItem5";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // cmdTransducerFlipped
            // 
            this.cmdTransducerFlipped.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdTransducerFlipped.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdTransducerFlipped.Image = global::ZennoRia.Properties.Resources.TransducerReversed;
            this.cmdTransducerFlipped.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransducerFlipped.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransducerFlipped.Name = "cmdTransducerFlipped";
            this.cmdTransducerFlipped.Size = new System.Drawing.Size(23, 22);
            this.cmdTransducerFlipped.Text = "toolStripButton4";
            this.toolTipProvider.SetToolTip(this.cmdTransducerFlipped, "$1446 Reversed Mount");
            this.toolTipProvider.SetToolTipImage(this.cmdTransducerFlipped, global::ZennoRia.Properties.Resources.tipTransducerReversed);
            this.cmdTransducerFlipped.Click += new System.EventHandler(this.cmdTransducerFlipped_Click);
            // 
            // cmdTransducerNormal
            // 
            this.cmdTransducerNormal.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdTransducerNormal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdTransducerNormal.Image = global::ZennoRia.Properties.Resources.TransducerNormal;
            this.cmdTransducerNormal.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransducerNormal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransducerNormal.Name = "cmdTransducerNormal";
            this.cmdTransducerNormal.Size = new System.Drawing.Size(23, 22);
            this.cmdTransducerNormal.Text = "toolStripButton5";
            this.toolTipProvider.SetToolTip(this.cmdTransducerNormal, "$1447 Normal Mount");
            this.toolTipProvider.SetToolTipImage(this.cmdTransducerNormal, global::ZennoRia.Properties.Resources.tipTransducerNormal);
            this.cmdTransducerNormal.Click += new System.EventHandler(this.cmdTransducerNormal_Click);
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // galleryDropDown1
            // 
            this.galleryDropDown1.AlternatingBackground = false;
            this.galleryDropDown1.ImagePadding = new System.Drawing.Size(3, 3);
            this.galleryDropDown1.ItemWidth = 400;
            this.galleryDropDown1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.galleryDropDown1.Name = "galleryDropDown1";
            this.galleryDropDown1.Padding = new System.Windows.Forms.Padding(0);
            this.galleryDropDown1.ShowScrollBar = false;
            this.galleryDropDown1.Size = new System.Drawing.Size(400, 32);
            // 
            // recentWedges
            // 
            this.recentWedges.DropDown = this.cmdWedge;
            this.recentWedges.RecentItemType = "RecentPAWedges";
            this.recentWedges.RecentMode = SYTAREX.UI.RecentItemsService.RecentItemTypes.FullPath;
            this.recentWedges.ItemSelected += new RecentItemsService.RecentItemSelectedDelegate(this.recentWedges_ItemSelected);
            // 
            // recentTransducers
            // 
            this.recentTransducers.DropDown = this.cmdTransducer;
            this.recentTransducers.RecentItemType = "RecentPATransducers";
            this.recentTransducers.RecentMode = SYTAREX.UI.RecentItemsService.RecentItemTypes.FullPath;
            this.recentTransducers.ItemSelected += new RecentItemsService.RecentItemSelectedDelegate(this.recentTransducers_ItemSelected);
            // 
            // recentWedgesDualPA
            // 
            this.recentWedgesDualPA.DropDown = null;
            this.recentWedgesDualPA.RecentItemType = "RecentDualPAWedges";
            this.recentWedgesDualPA.RecentMode = SYTAREX.UI.RecentItemsService.RecentItemTypes.FullPath;
            this.recentWedgesDualPA.ItemSelected += new RecentItemsService.RecentItemSelectedDelegate(this.recentWedgesDualPA_ItemSelected);
            // 
            // PAProbePropertiesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(484, 864);
            this.Controls.Add(this.grpWedge);
            this.Controls.Add(this.grpTransducer);
            this.theHelpProvider.SetHelpKeyword(this, "PA Probe Configuration.html");
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PAProbePropertiesForm";
            this.theHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$1701 Probe Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWedge_FormClosing);
            this.Load += new System.EventHandler(this.frmWedge_Load);
            this.Controls.SetChildIndex(this.grpTransducer, 0);
            this.Controls.SetChildIndex(this.grpWedge, 0);
            this.grpWedge.ResumeLayout(false);
            this.grpWedge.PerformLayout();
            this.toolbarWedge.ResumeLayout(false);
            this.toolbarWedge.PerformLayout();
            this.grpTransducer.ResumeLayout(false);
            this.grpTransducer.PerformLayout();
            this.toolbarTransducer.ResumeLayout(false);
            this.toolbarTransducer.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SaveFileDialog dlgFileSave;
        private System.Windows.Forms.OpenFileDialog dlgFileOpen;
        private System.Windows.Forms.ContextMenuStrip Menu;
        private System.Windows.Forms.ToolStripButton cmdHelp;
        private SYTAREX.UI.Graphite.GroupBox grpWedge;
        private System.Windows.Forms.Button button1;
        private SYTAREX.UI.Graphite.SpinCombo valBottomFaceShape;
        private SYTAREX.UI.Graphite.SpinSlider valYt;
        private SYTAREX.UI.Graphite.SpinSlider valY;
        private SYTAREX.UI.Graphite.SpinSlider valSquintAngle;
        private SYTAREX.UI.Graphite.SpinSlider valRoofAngle;
        private SYTAREX.UI.Style.StyleColor colorWedgeFill;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarWedge;
        private System.Windows.Forms.ToolStripLabel cmdCollapseWedge;
        private System.Windows.Forms.ToolStripLabel lblWedgeMode;
        private System.Windows.Forms.ToolStripDropDownButton cmdWedgeMode;
        private System.Windows.Forms.ToolStripDropDownButton cmdWedge;
        private System.Windows.Forms.ToolStripMenuItem cmdWedgeImport;
        private System.Windows.Forms.ToolStripMenuItem cmdWedgeOpen;
        private System.Windows.Forms.ToolStripMenuItem cmdWedgeSave;
        private System.Windows.Forms.ToolStripMenuItem cmdCreateWedgeDrawing;
        private System.Windows.Forms.ToolStripMenuItem cmdAdvancedWedgeDesigner;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem6;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem7;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem8;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem9;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem6;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem7;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem8;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem9;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton cmdVelocity;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton cmdHighTemp;
        private System.Windows.Forms.ToolStripMenuItem importHighTempWedgeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visualizeHighTempToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gotoHighTempPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton cmdShowHighTemp;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripDropDownButton tbbRadiusing;
        private System.Windows.Forms.ToolStripMenuItem cmdRadiusNone;
        private System.Windows.Forms.ToolStripMenuItem cmdRadiusCirc;
        private System.Windows.Forms.ToolStripMenuItem cmdRadiusAxial;
        private SYTAREX.UI.Graphite.SpinSlider valLength;
        private SYTAREX.UI.Style.StyleColor colorWedgeLine;
        private System.Windows.Forms.Label lblWedgePartNo;
        private System.Windows.Forms.TextBox txtWedgePartNumber;
        private SYTAREX.UI.Graphite.SpinSlider valWedgeVelocity;
        private SYTAREX.UI.Graphite.SpinSlider valXT;
        private SYTAREX.UI.Graphite.SpinSlider valX;
        private SYTAREX.UI.Graphite.SpinSlider valRadius;
        private SYTAREX.UI.Graphite.SpinSlider valDampingGrooveDepth;
        private SYTAREX.UI.Graphite.SpinSlider valFrontSlope;
        private SYTAREX.UI.Graphite.SpinSlider valAngle;
        private SYTAREX.UI.Graphite.SpinSlider valWidth;
        private SYTAREX.UI.Graphite.SpinSlider valHeight;
        private SYTAREX.UI.Graphite.SpinSlider valInsetBuffer;
        private SYTAREX.UI.Graphite.SpinSlider valInset;
        private SYTAREX.UI.Graphite.SpinSlider valZ;
        private SYTAREX.UI.Graphite.GroupBox grpTransducer;
        private SYTAREX.UI.Graphite.SpinSlider valInstrumentID;
        private ZennoRia.UTObjects.PhasedArray.ChannelLayoutControl channelLayoutControlRight;
        private ZennoRia.UTObjects.PhasedArray.ChannelLayoutControl channelLayoutControlLeft;
        private System.Windows.Forms.Label lblTXTransducer;
        private System.Windows.Forms.RadioButton rdoRightTransducer;
        private System.Windows.Forms.RadioButton rdoLeftTransducer;
        private SYTAREX.UI.Graphite.SpinSlider valAxis2TransducerElementPitch;
        private System.Windows.Forms.Label lblSecondaryAxis;
        private SYTAREX.UI.Graphite.SpinSlider valAxis2TransducerTotalElements;
        private SYTAREX.UI.Style.StyleColor colorTransducerFill;
        private SYTAREX.UI.Style.StyleColor colorTransducerLine;
        private System.Windows.Forms.Label lblTransducerPartNumber;
        private System.Windows.Forms.TextBox txtTransducerPartNumber;
        private SYTAREX.UI.Graphite.SpinSlider valTransElementLength;
        private SYTAREX.UI.Graphite.SpinSlider valTransElementWidth;
        private SYTAREX.UI.Graphite.SpinSlider valTransFrequence;
        private SYTAREX.UI.Graphite.SpinSlider valTransducerElementPitch;
        private SYTAREX.UI.Graphite.SpinSlider valTransducerTotalElements;
        private SYTAREX.UI.Graphite.SpinSlider valTotalAperture;
        private SYTAREX.UI.Graphite.SpinSlider valTransElementGap;
        private SYTAREX.UI.Graphite.SpinSlider valTransStartChannel;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarTransducer;
        private System.Windows.Forms.ToolStripLabel cmdCollapseTransducer;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripDropDownButton cmdTransducer;
        private System.Windows.Forms.ToolStripMenuItem cmdTransducerImport;
        private System.Windows.Forms.ToolStripMenuItem cmdTransducerOpen;
        private System.Windows.Forms.ToolStripMenuItem cmdTransducerSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem5;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem4;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem3;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem2;
        private SYTAREX.UI.ToolStripMenuFavoriteItem toolStripMenuFavoriteItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem1;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem2;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem3;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem4;
        private SYTAREX.UI.ToolStripMenuRecentItem toolStripMenuRecentItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton cmdTransducerFlipped;
        private System.Windows.Forms.ToolStripButton cmdTransducerNormal;
        private SYTAREX.UI.Plastic.Gallery.GalleryDropDown galleryDropDown1;
        private TableList ImportTableList;
        private SYTAREX.UI.RecentItemsService recentWedges;
        private SYTAREX.UI.RecentItemsService recentTransducers;
        private SYTAREX.UI.RecentItemsService recentWedgesDualPA;
    }
}
