using System.Windows.Forms;
using System;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Services;

namespace ZennoRia.Modules.WedgeDesigner
{
    public class frmWedgeDesigner : Form
    {
        private ZennoRia.PA.PAWedge _wedge;
        protected SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private ToolStripButton cmdOpen;
        private ToolStripButton cmdSave;
        protected ToolStripButton cmdHelp;
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private SYTAREX.UI.Graphite.SpinCombo valBottomFaceShape;
        private SYTAREX.UI.Graphite.SpinSlider valLength;
        private SYTAREX.UI.Graphite.SpinSlider valWedgeVelocity;
        private SYTAREX.UI.Graphite.SpinSlider valXT;
        private SYTAREX.UI.Graphite.SpinSlider valX;
        private SYTAREX.UI.Graphite.SpinSlider valRadius;
        private SYTAREX.UI.Graphite.SpinSlider valDampingGrooveDepth;
        private SYTAREX.UI.Graphite.SpinSlider valFrontSlope;
        private SYTAREX.UI.Graphite.SpinSlider valAngle;
        private SYTAREX.UI.Graphite.SpinSlider valWidth;
        private SYTAREX.UI.Graphite.SpinSlider valHeight;
        private SYTAREX.UI.Graphite.SpinSlider valZ;
        private MiraRa.RenderSurface drawing;
        private SYTAREX.UI.ParameterPanel parameterPanel1;
        private SYTAREX.UI.ParameterPanel parameterPanel3;
        private SYTAREX.UI.ParameterPanel parameterPanel2;
        private SYTAREX.UI.Graphite.SpinSlider valCarbX;
        private SYTAREX.UI.Graphite.SpinSlider spinSlider2;
        private SYTAREX.UI.ParameterPanel parameterPanel4;
        private ToolStripLabel toolStripLabel2;
        private SYTAREX.UI.Graphite.SpinTextbox spinTextbox1;
        private ToolStripDropDownButton tbbRadiusing;
        private ToolStripMenuItem cmdRadiusNone;
        private ToolStripMenuItem cmdRadiusCirc;
        private ToolStripMenuItem cmdRadiusAxial;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton cmdVelocity;
        private SYTAREX.UI.ParameterPanel parameterPanel5;
        private SYTAREX.UI.Graphite.SpinSlider spinSlider3;
        private SYTAREX.UI.Graphite.SpinSlider spinSlider4;
        private SYTAREX.UI.Graphite.SpinSlider spinSlider5;
        private SYTAREX.UI.Graphite.SpinSlider spinSlider1;
        private SYTAREX.UI.Graphite.SpinSlider spinSlider6;
        private SYTAREX.UI.Popups.SuperTooltip tooltips;
        private SYTAREX.UI.Services.ObjectBinder binder;

        public ZennoRia.PA.PAWedge Wedge
        {
            get { return _wedge; }
            set
            {
                _wedge = value;
                
                binder.Select(_wedge);
                binder.DiagOptions = SYTAREX.UI.Services.ObjectBinder.DiagOption.ChangedEvents;
                
                UpdatePreview();
                this.Controls.SizeHeightToFitContents(false);
            }
        }

        public frmWedgeDesigner()
        {
            InitializeComponent();
        }
        #region "Copy methods"

        private void CopyModelToUI()
        {
            binder.CopyObjectToUI(null);
            valBottomFaceShape.ValueTag = _wedge.BottomFaceShape ?? "";
        }

        private void CopyUIToModel()
        {
            binder.CopyUIToObject(null);
        }

        private void UpdateUIState()
        {
        }
        #endregion
        private void UpdateDrawing(object sender, EventArgs e)
        {
            binder.CopyControlToObject(sender, null);
            UpdatePreview();
        }
        private void UpdatePreview()
        {
            var l = new MiraRa.esgLayer("");
            _wedge.ConstructWedgeDrawing(l);
            drawing.Layers.Clear();
            drawing.Layers.Add(l);
            drawing.ZoomFit();
            drawing.RefreshDrawing();
        }
        private void frmWedgeDesigner_Load(object sender, EventArgs e)
        {
            SYTAREX.Services.sytarexRegistry.FormSetting.Load(this);

            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, tooltips);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
        }

        private void frmWedgeDesigner_FormClosing(object sender, FormClosingEventArgs e)
        {
            SYTAREX.Services.sytarexRegistry.FormSetting.Save(this);
        }

        private void valLength_Changed(object sender, EventArgs e)
        {
            _wedge.X = valLength.Value - _wedge.Xt;
            binder.CopyObjectToControl(_wedge, new Control[] { valX }); 
            UpdatePreview();
        }

        private void binder_BoundPropertyChanged(SYTAREX.UI.Services.ObjectBinder sender, System.ComponentModel.Component objectChanged)
        {
            UpdatePreview();
        }

        private void frmWedgeDesigner_Activated(object sender, EventArgs e)
        {
            this.Controls.SizeHeightToFitContents(false);
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region --- Windows Form Designer generated code ---

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWedgeDesigner));
            this.panel1 = new System.Windows.Forms.Panel();
            this.parameterPanel5 = new SYTAREX.UI.ParameterPanel();
            this.spinSlider3 = new SYTAREX.UI.Graphite.SpinSlider();
            this.spinSlider4 = new SYTAREX.UI.Graphite.SpinSlider();
            this.spinSlider5 = new SYTAREX.UI.Graphite.SpinSlider();
            this.parameterPanel3 = new SYTAREX.UI.ParameterPanel();
            this.parameterPanel2 = new SYTAREX.UI.ParameterPanel();
            this.parameterPanel1 = new SYTAREX.UI.ParameterPanel();
            this.spinSlider6 = new SYTAREX.UI.Graphite.SpinSlider();
            this.spinSlider1 = new SYTAREX.UI.Graphite.SpinSlider();
            this.valCarbX = new SYTAREX.UI.Graphite.SpinSlider();
            this.spinSlider2 = new SYTAREX.UI.Graphite.SpinSlider();
            this.parameterPanel4 = new SYTAREX.UI.ParameterPanel();
            this.spinTextbox1 = new SYTAREX.UI.Graphite.SpinTextbox();
            this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valWedgeVelocity = new SYTAREX.UI.Graphite.SpinSlider();
            this.valZ = new SYTAREX.UI.Graphite.SpinSlider();
            this.valWidth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFrontSlope = new SYTAREX.UI.Graphite.SpinSlider();
            this.valDampingGrooveDepth = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRadius = new SYTAREX.UI.Graphite.SpinSlider();
            this.valX = new SYTAREX.UI.Graphite.SpinSlider();
            this.valXT = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valBottomFaceShape = new SYTAREX.UI.Graphite.SpinCombo();
            this.drawing = new MiraRa.RenderSurface();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdOpen = new System.Windows.Forms.ToolStripButton();
            this.cmdSave = new System.Windows.Forms.ToolStripButton();
            this.cmdHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tbbRadiusing = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdRadiusNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdRadiusCirc = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdRadiusAxial = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdVelocity = new System.Windows.Forms.ToolStripDropDownButton();
            this.tooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.binder = new SYTAREX.UI.Services.ObjectBinder(this.components);
            this.panel1.SuspendLayout();
            this.parameterPanel5.SuspendLayout();
            this.parameterPanel1.SuspendLayout();
            this.parameterPanel4.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.parameterPanel5);
            this.panel1.Controls.Add(this.parameterPanel3);
            this.panel1.Controls.Add(this.parameterPanel2);
            this.panel1.Controls.Add(this.parameterPanel1);
            this.panel1.Controls.Add(this.parameterPanel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(487, 693);
            this.panel1.TabIndex = 2;
            this.tooltips.SetToolTipImage(this.panel1, null);
            // 
            // parameterPanel5
            // 
            this.parameterPanel5.AllowCaptionEdit = false;
            this.parameterPanel5.Checked = false;
            this.parameterPanel5.Collapsed = false;
            this.parameterPanel5.Controls.Add(this.spinSlider3);
            this.parameterPanel5.Controls.Add(this.spinSlider4);
            this.parameterPanel5.Controls.Add(this.spinSlider5);
            this.parameterPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel5.ExpandOnCheck = false;
            this.parameterPanel5.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel5.Image = null;
            this.parameterPanel5.Location = new System.Drawing.Point(0, 521);
            this.parameterPanel5.Name = "parameterPanel5";
            this.parameterPanel5.Padding = new System.Windows.Forms.Padding(4);
            this.parameterPanel5.ShowCheckbox = true;
            this.parameterPanel5.ShowCollapse = false;
            this.parameterPanel5.ShowToolbar = true;
            this.parameterPanel5.Size = new System.Drawing.Size(487, 91);
            this.parameterPanel5.TabIndex = 11;
            this.parameterPanel5.Text = "Mounting Hole";
            this.tooltips.SetToolTipImage(this.parameterPanel5, null);
            // 
            // spinSlider3
            // 
            this.spinSlider3.AllowMouseScrollWheel = true;
            this.spinSlider3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spinSlider3.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.spinSlider3.CaptionWidth = 100;
            this.spinSlider3.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.spinSlider3.FillVisible = true;
            this.spinSlider3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spinSlider3.Format = "0.00";
            this.spinSlider3.HardMax = 10000000F;
            this.spinSlider3.HardMin = -10000000F;
            this.spinSlider3.HideDisabledText = false;
            this.spinSlider3.Image = null;
            this.spinSlider3.Increment = 1F;
            this.spinSlider3.Key = null;
            this.spinSlider3.Location = new System.Drawing.Point(4, 34);
            this.spinSlider3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinSlider3.Max = 20F;
            this.spinSlider3.MaximumSize = new System.Drawing.Size(500, 15);
            this.spinSlider3.Min = -5F;
            this.spinSlider3.MinimumSize = new System.Drawing.Size(30, 15);
            this.spinSlider3.Name = "spinSlider3";
            this.spinSlider3.OverrideMax = true;
            this.spinSlider3.ScaleValue = 10F;
            this.spinSlider3.ShowDisabledValue = true;
            this.spinSlider3.Size = new System.Drawing.Size(479, 15);
            this.spinSlider3.TabIndex = 6;
            this.spinSlider3.Text = "Center from Front";
            this.spinSlider3.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.spinSlider3, null);
            this.spinSlider3.UnitLabel = "mm";
            this.spinSlider3.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.spinSlider3.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.spinSlider3.UnitWidth = 45;
            this.spinSlider3.Value = 10F;
            this.spinSlider3.ValueCM = 1F;
            this.spinSlider3.ValueDM = 0.1F;
            this.spinSlider3.ValueFT = 0.0328084F;
            this.spinSlider3.ValueIN = 0.393701F;
            this.spinSlider3.ValueM = 0.01F;
            this.spinSlider3.ValueMM = 10F;
            // 
            // spinSlider4
            // 
            this.spinSlider4.AllowMouseScrollWheel = true;
            this.spinSlider4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spinSlider4.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.spinSlider4.CaptionWidth = 100;
            this.spinSlider4.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.spinSlider4.FillVisible = true;
            this.spinSlider4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spinSlider4.Format = "0.00";
            this.spinSlider4.HardMax = 10000000F;
            this.spinSlider4.HardMin = 0.01F;
            this.spinSlider4.HideDisabledText = false;
            this.spinSlider4.Image = null;
            this.spinSlider4.Increment = 1F;
            this.spinSlider4.Key = null;
            this.spinSlider4.Location = new System.Drawing.Point(4, 53);
            this.spinSlider4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinSlider4.Max = 120F;
            this.spinSlider4.MaximumSize = new System.Drawing.Size(500, 15);
            this.spinSlider4.Min = 0.01F;
            this.spinSlider4.MinimumSize = new System.Drawing.Size(30, 15);
            this.spinSlider4.Name = "spinSlider4";
            this.spinSlider4.OverrideMax = true;
            this.spinSlider4.ScaleValue = 58.6F;
            this.spinSlider4.ShowDisabledValue = true;
            this.spinSlider4.Size = new System.Drawing.Size(479, 15);
            this.spinSlider4.TabIndex = 4;
            this.spinSlider4.Text = "Center from Base";
            this.spinSlider4.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.spinSlider4, null);
            this.spinSlider4.UnitLabel = "mm";
            this.spinSlider4.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.spinSlider4.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.spinSlider4.UnitWidth = 45;
            this.spinSlider4.Value = 58.6F;
            this.spinSlider4.ValueCM = 5.86F;
            this.spinSlider4.ValueDM = 0.586F;
            this.spinSlider4.ValueFT = 0.1922572F;
            this.spinSlider4.ValueIN = 2.307088F;
            this.spinSlider4.ValueM = 0.0586F;
            this.spinSlider4.ValueMM = 58.6F;
            // 
            // spinSlider5
            // 
            this.spinSlider5.AllowMouseScrollWheel = true;
            this.spinSlider5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spinSlider5.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.spinSlider5.CaptionWidth = 100;
            this.spinSlider5.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.spinSlider5.FillVisible = true;
            this.spinSlider5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spinSlider5.Format = "0.00";
            this.spinSlider5.HardMax = 10000000F;
            this.spinSlider5.HardMin = -10000000F;
            this.spinSlider5.HideDisabledText = false;
            this.spinSlider5.Image = null;
            this.spinSlider5.Increment = 1F;
            this.spinSlider5.Key = null;
            this.spinSlider5.Location = new System.Drawing.Point(4, 72);
            this.spinSlider5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinSlider5.Max = 20F;
            this.spinSlider5.MaximumSize = new System.Drawing.Size(500, 15);
            this.spinSlider5.Min = -5F;
            this.spinSlider5.MinimumSize = new System.Drawing.Size(30, 15);
            this.spinSlider5.Name = "spinSlider5";
            this.spinSlider5.OverrideMax = true;
            this.spinSlider5.ScaleValue = 10F;
            this.spinSlider5.ShowDisabledValue = true;
            this.spinSlider5.Size = new System.Drawing.Size(479, 15);
            this.spinSlider5.TabIndex = 5;
            this.spinSlider5.Text = "Diameter";
            this.spinSlider5.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.spinSlider5, null);
            this.spinSlider5.UnitLabel = "mm";
            this.spinSlider5.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.spinSlider5.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.spinSlider5.UnitWidth = 45;
            this.spinSlider5.Value = 10F;
            this.spinSlider5.ValueCM = 1F;
            this.spinSlider5.ValueDM = 0.1F;
            this.spinSlider5.ValueFT = 0.0328084F;
            this.spinSlider5.ValueIN = 0.393701F;
            this.spinSlider5.ValueM = 0.01F;
            this.spinSlider5.ValueMM = 10F;
            // 
            // parameterPanel3
            // 
            this.parameterPanel3.AllowCaptionEdit = false;
            this.parameterPanel3.Checked = false;
            this.parameterPanel3.Collapsed = false;
            this.parameterPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel3.ExpandOnCheck = false;
            this.parameterPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel3.Image = null;
            this.parameterPanel3.Location = new System.Drawing.Point(0, 460);
            this.parameterPanel3.Name = "parameterPanel3";
            this.parameterPanel3.Padding = new System.Windows.Forms.Padding(4);
            this.parameterPanel3.ShowCheckbox = true;
            this.parameterPanel3.ShowCollapse = false;
            this.parameterPanel3.ShowToolbar = true;
            this.parameterPanel3.Size = new System.Drawing.Size(487, 61);
            this.parameterPanel3.TabIndex = 8;
            this.parameterPanel3.Text = "Probe Mounting";
            this.tooltips.SetToolTipImage(this.parameterPanel3, null);
            // 
            // parameterPanel2
            // 
            this.parameterPanel2.AllowCaptionEdit = false;
            this.parameterPanel2.Checked = false;
            this.parameterPanel2.Collapsed = false;
            this.parameterPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel2.ExpandOnCheck = false;
            this.parameterPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel2.Image = null;
            this.parameterPanel2.Location = new System.Drawing.Point(0, 396);
            this.parameterPanel2.Name = "parameterPanel2";
            this.parameterPanel2.Padding = new System.Windows.Forms.Padding(4);
            this.parameterPanel2.ShowCheckbox = true;
            this.parameterPanel2.ShowCollapse = false;
            this.parameterPanel2.ShowToolbar = true;
            this.parameterPanel2.Size = new System.Drawing.Size(487, 64);
            this.parameterPanel2.TabIndex = 7;
            this.parameterPanel2.Text = "Irrigation";
            this.tooltips.SetToolTipImage(this.parameterPanel2, null);
            // 
            // parameterPanel1
            // 
            this.parameterPanel1.AllowCaptionEdit = false;
            this.parameterPanel1.Checked = false;
            this.parameterPanel1.Collapsed = false;
            this.parameterPanel1.Controls.Add(this.spinSlider6);
            this.parameterPanel1.Controls.Add(this.spinSlider1);
            this.parameterPanel1.Controls.Add(this.valCarbX);
            this.parameterPanel1.Controls.Add(this.spinSlider2);
            this.parameterPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel1.ExpandOnCheck = true;
            this.parameterPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel1.Image = null;
            this.parameterPanel1.Location = new System.Drawing.Point(0, 286);
            this.parameterPanel1.Name = "parameterPanel1";
            this.parameterPanel1.Padding = new System.Windows.Forms.Padding(4);
            this.binder.SetProperty(this.parameterPanel1, "CarbideShow");
            this.parameterPanel1.ShowCheckbox = true;
            this.parameterPanel1.ShowCollapse = false;
            this.parameterPanel1.ShowToolbar = true;
            this.parameterPanel1.Size = new System.Drawing.Size(487, 110);
            this.parameterPanel1.TabIndex = 6;
            this.parameterPanel1.Text = "Carbides";
            this.tooltips.SetToolTipImage(this.parameterPanel1, null);
            // 
            // spinSlider6
            // 
            this.spinSlider6.AllowMouseScrollWheel = true;
            this.spinSlider6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spinSlider6.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.spinSlider6.CaptionWidth = 100;
            this.spinSlider6.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.spinSlider6.FillVisible = true;
            this.spinSlider6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spinSlider6.Format = "0.00";
            this.spinSlider6.HardMax = 10000000F;
            this.spinSlider6.HardMin = -10000000F;
            this.spinSlider6.HideDisabledText = false;
            this.spinSlider6.Image = null;
            this.spinSlider6.Increment = 1F;
            this.spinSlider6.Key = null;
            this.spinSlider6.Location = new System.Drawing.Point(4, 34);
            this.spinSlider6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinSlider6.Max = 20F;
            this.spinSlider6.MaximumSize = new System.Drawing.Size(500, 15);
            this.spinSlider6.Min = -5F;
            this.spinSlider6.MinimumSize = new System.Drawing.Size(30, 15);
            this.spinSlider6.Name = "spinSlider6";
            this.spinSlider6.OverrideMax = true;
            this.binder.SetProperty(this.spinSlider6, "CarbideInsetBack");
            this.spinSlider6.ScaleValue = 10F;
            this.spinSlider6.ShowDisabledValue = true;
            this.spinSlider6.Size = new System.Drawing.Size(479, 15);
            this.spinSlider6.TabIndex = 7;
            this.spinSlider6.Text = "Inset Back";
            this.spinSlider6.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.spinSlider6, null);
            this.spinSlider6.UnitLabel = "mm";
            this.spinSlider6.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.spinSlider6.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.spinSlider6.UnitWidth = 45;
            this.spinSlider6.Value = 10F;
            this.spinSlider6.ValueCM = 1F;
            this.spinSlider6.ValueDM = 0.1F;
            this.spinSlider6.ValueFT = 0.0328084F;
            this.spinSlider6.ValueIN = 0.393701F;
            this.spinSlider6.ValueM = 0.01F;
            this.spinSlider6.ValueMM = 10F;
            // 
            // spinSlider1
            // 
            this.spinSlider1.AllowMouseScrollWheel = true;
            this.spinSlider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spinSlider1.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.spinSlider1.CaptionWidth = 100;
            this.spinSlider1.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.spinSlider1.FillVisible = true;
            this.spinSlider1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spinSlider1.Format = "0.00";
            this.spinSlider1.HardMax = 10000000F;
            this.spinSlider1.HardMin = -10000000F;
            this.spinSlider1.HideDisabledText = false;
            this.spinSlider1.Image = null;
            this.spinSlider1.Increment = 1F;
            this.spinSlider1.Key = null;
            this.spinSlider1.Location = new System.Drawing.Point(4, 53);
            this.spinSlider1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinSlider1.Max = 20F;
            this.spinSlider1.MaximumSize = new System.Drawing.Size(500, 15);
            this.spinSlider1.Min = -5F;
            this.spinSlider1.MinimumSize = new System.Drawing.Size(30, 15);
            this.spinSlider1.Name = "spinSlider1";
            this.spinSlider1.OverrideMax = true;
            this.binder.SetProperty(this.spinSlider1, "CarbideInsetSide");
            this.spinSlider1.ScaleValue = 10F;
            this.spinSlider1.ShowDisabledValue = true;
            this.spinSlider1.Size = new System.Drawing.Size(479, 15);
            this.spinSlider1.TabIndex = 6;
            this.spinSlider1.Text = "Inset Side";
            this.spinSlider1.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.spinSlider1, null);
            this.spinSlider1.UnitLabel = "mm";
            this.spinSlider1.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.spinSlider1.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.spinSlider1.UnitWidth = 45;
            this.spinSlider1.Value = 10F;
            this.spinSlider1.ValueCM = 1F;
            this.spinSlider1.ValueDM = 0.1F;
            this.spinSlider1.ValueFT = 0.0328084F;
            this.spinSlider1.ValueIN = 0.393701F;
            this.spinSlider1.ValueM = 0.01F;
            this.spinSlider1.ValueMM = 10F;
            // 
            // valCarbX
            // 
            this.valCarbX.AllowMouseScrollWheel = true;
            this.valCarbX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valCarbX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCarbX.CaptionWidth = 100;
            this.valCarbX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valCarbX.FillVisible = true;
            this.valCarbX.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valCarbX.Format = "0.00";
            this.valCarbX.HardMax = 10000000F;
            this.valCarbX.HardMin = 0.01F;
            this.valCarbX.HideDisabledText = false;
            this.valCarbX.Image = null;
            this.valCarbX.Increment = 1F;
            this.valCarbX.Key = null;
            this.valCarbX.Location = new System.Drawing.Point(4, 72);
            this.valCarbX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valCarbX.Max = 120F;
            this.valCarbX.MaximumSize = new System.Drawing.Size(500, 15);
            this.valCarbX.Min = 0.01F;
            this.valCarbX.MinimumSize = new System.Drawing.Size(30, 15);
            this.valCarbX.Name = "valCarbX";
            this.valCarbX.OverrideMax = true;
            this.binder.SetProperty(this.valCarbX, "CarbideInsetFront");
            this.valCarbX.ScaleValue = 58.6F;
            this.valCarbX.ShowDisabledValue = true;
            this.valCarbX.Size = new System.Drawing.Size(479, 15);
            this.valCarbX.TabIndex = 4;
            this.valCarbX.Text = "Inset Front";
            this.valCarbX.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valCarbX, null);
            this.valCarbX.UnitLabel = "mm";
            this.valCarbX.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valCarbX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCarbX.UnitWidth = 45;
            this.valCarbX.Value = 58.6F;
            this.valCarbX.ValueCM = 5.86F;
            this.valCarbX.ValueDM = 0.586F;
            this.valCarbX.ValueFT = 0.1922572F;
            this.valCarbX.ValueIN = 2.307088F;
            this.valCarbX.ValueM = 0.0586F;
            this.valCarbX.ValueMM = 58.6F;
            // 
            // spinSlider2
            // 
            this.spinSlider2.AllowMouseScrollWheel = true;
            this.spinSlider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.spinSlider2.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.spinSlider2.CaptionWidth = 100;
            this.spinSlider2.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.spinSlider2.FillVisible = true;
            this.spinSlider2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spinSlider2.Format = "0.00";
            this.spinSlider2.HardMax = 10000000F;
            this.spinSlider2.HardMin = -10000000F;
            this.spinSlider2.HideDisabledText = false;
            this.spinSlider2.Image = null;
            this.spinSlider2.Increment = 1F;
            this.spinSlider2.Key = null;
            this.spinSlider2.Location = new System.Drawing.Point(4, 91);
            this.spinSlider2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.spinSlider2.Max = 20F;
            this.spinSlider2.MaximumSize = new System.Drawing.Size(500, 15);
            this.spinSlider2.Min = -5F;
            this.spinSlider2.MinimumSize = new System.Drawing.Size(30, 15);
            this.spinSlider2.Name = "spinSlider2";
            this.spinSlider2.OverrideMax = true;
            this.spinSlider2.ScaleValue = 10F;
            this.spinSlider2.ShowDisabledValue = true;
            this.spinSlider2.Size = new System.Drawing.Size(479, 15);
            this.spinSlider2.TabIndex = 5;
            this.spinSlider2.Text = "Diameter";
            this.spinSlider2.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.spinSlider2, null);
            this.spinSlider2.UnitLabel = "mm";
            this.spinSlider2.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.spinSlider2.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.spinSlider2.UnitWidth = 45;
            this.spinSlider2.Value = 10F;
            this.spinSlider2.ValueCM = 1F;
            this.spinSlider2.ValueDM = 0.1F;
            this.spinSlider2.ValueFT = 0.0328084F;
            this.spinSlider2.ValueIN = 0.393701F;
            this.spinSlider2.ValueM = 0.01F;
            this.spinSlider2.ValueMM = 10F;
            // 
            // parameterPanel4
            // 
            this.parameterPanel4.AllowCaptionEdit = false;
            this.parameterPanel4.Checked = false;
            this.parameterPanel4.Collapsed = false;
            this.parameterPanel4.Controls.Add(this.spinTextbox1);
            this.parameterPanel4.Controls.Add(this.valHeight);
            this.parameterPanel4.Controls.Add(this.valWedgeVelocity);
            this.parameterPanel4.Controls.Add(this.valZ);
            this.parameterPanel4.Controls.Add(this.valWidth);
            this.parameterPanel4.Controls.Add(this.valAngle);
            this.parameterPanel4.Controls.Add(this.valFrontSlope);
            this.parameterPanel4.Controls.Add(this.valDampingGrooveDepth);
            this.parameterPanel4.Controls.Add(this.valRadius);
            this.parameterPanel4.Controls.Add(this.valX);
            this.parameterPanel4.Controls.Add(this.valXT);
            this.parameterPanel4.Controls.Add(this.valLength);
            this.parameterPanel4.Controls.Add(this.valBottomFaceShape);
            this.parameterPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.parameterPanel4.ExpandOnCheck = false;
            this.parameterPanel4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.parameterPanel4.Image = null;
            this.parameterPanel4.Location = new System.Drawing.Point(0, 0);
            this.parameterPanel4.Name = "parameterPanel4";
            this.parameterPanel4.Padding = new System.Windows.Forms.Padding(4);
            this.parameterPanel4.ShowCheckbox = false;
            this.parameterPanel4.ShowCollapse = true;
            this.parameterPanel4.ShowToolbar = true;
            this.parameterPanel4.Size = new System.Drawing.Size(487, 286);
            this.parameterPanel4.TabIndex = 10;
            this.parameterPanel4.Text = "General";
            this.tooltips.SetToolTipImage(this.parameterPanel4, null);
            // 
            // spinTextbox1
            // 
            this.spinTextbox1.CaptionWidth = 100;
            this.spinTextbox1.Image = null;
            this.spinTextbox1.Location = new System.Drawing.Point(4, 34);
            this.spinTextbox1.MaximumSize = new System.Drawing.Size(99100, 20);
            this.spinTextbox1.MinimumSize = new System.Drawing.Size(100, 20);
            this.spinTextbox1.Name = "spinTextbox1";
            this.spinTextbox1.Padding = new System.Windows.Forms.Padding(100, 0, 45, 0);
            this.spinTextbox1.ShowUnits = true;
            this.spinTextbox1.Size = new System.Drawing.Size(479, 20);
            this.spinTextbox1.TabIndex = 21;
            this.spinTextbox1.Text = "Part Number";
            this.spinTextbox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tooltips.SetToolTipImage(this.spinTextbox1, null);
            this.spinTextbox1.UnitWidth = 45;
            this.spinTextbox1.Value = "";
            this.spinTextbox1.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valHeight
            // 
            this.valHeight.AllowMouseScrollWheel = true;
            this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHeight.CaptionWidth = 100;
            this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valHeight.FillVisible = true;
            this.valHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHeight.Format = "0.00";
            this.valHeight.HardMax = 10000000F;
            this.valHeight.HardMin = 0.01F;
            this.valHeight.HideDisabledText = false;
            this.valHeight.Image = null;
            this.valHeight.Increment = 1F;
            this.valHeight.Key = null;
            this.valHeight.Location = new System.Drawing.Point(4, 58);
            this.valHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHeight.Max = 60F;
            this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valHeight.Min = 5F;
            this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHeight.Name = "valHeight";
            this.valHeight.OverrideMax = true;
            this.binder.SetProperty(this.valHeight, "Height");
            this.valHeight.ScaleValue = 43F;
            this.valHeight.ShowDisabledValue = true;
            this.valHeight.Size = new System.Drawing.Size(479, 15);
            this.valHeight.TabIndex = 8;
            this.valHeight.Text = "$1068 Height";
            this.valHeight.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valHeight, null);
            this.valHeight.UnitLabel = "mm";
            this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHeight.UnitWidth = 45;
            this.valHeight.Value = 43F;
            this.valHeight.ValueCM = 4.3F;
            this.valHeight.ValueDM = 0.43F;
            this.valHeight.ValueFT = 0.1410761F;
            this.valHeight.ValueIN = 1.692914F;
            this.valHeight.ValueM = 0.043F;
            this.valHeight.ValueMM = 43F;
            // 
            // valWedgeVelocity
            // 
            this.valWedgeVelocity.AllowMouseScrollWheel = true;
            this.valWedgeVelocity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valWedgeVelocity.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWedgeVelocity.CaptionWidth = 100;
            this.valWedgeVelocity.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valWedgeVelocity.FillVisible = true;
            this.valWedgeVelocity.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valWedgeVelocity.Format = "0.000";
            this.valWedgeVelocity.HardMax = 10000000F;
            this.valWedgeVelocity.HardMin = -10000000F;
            this.valWedgeVelocity.HideDisabledText = false;
            this.valWedgeVelocity.Image = null;
            this.valWedgeVelocity.Increment = 0.1F;
            this.valWedgeVelocity.Key = null;
            this.valWedgeVelocity.Location = new System.Drawing.Point(4, 77);
            this.valWedgeVelocity.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valWedgeVelocity.Max = 15F;
            this.valWedgeVelocity.MaximumSize = new System.Drawing.Size(1000, 15);
            this.valWedgeVelocity.Min = 0F;
            this.valWedgeVelocity.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWedgeVelocity.Name = "valWedgeVelocity";
            this.valWedgeVelocity.OverrideMax = true;
            this.binder.SetProperty(this.valWedgeVelocity, "Velocity");
            this.valWedgeVelocity.ScaleValue = 2.4F;
            this.valWedgeVelocity.ShowDisabledValue = true;
            this.valWedgeVelocity.Size = new System.Drawing.Size(479, 15);
            this.valWedgeVelocity.TabIndex = 3;
            this.valWedgeVelocity.Text = "$1125 Velocity";
            this.valWedgeVelocity.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valWedgeVelocity, null);
            this.valWedgeVelocity.UnitLabel = "mm/µs";
            this.valWedgeVelocity.UnitMode = SYTAREX.UI.UnitModes.Wave_Velocity;
            this.valWedgeVelocity.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWedgeVelocity.UnitWidth = 45;
            this.valWedgeVelocity.Value = 2.4F;
            this.valWedgeVelocity.ValueCM = 0.24F;
            this.valWedgeVelocity.ValueDM = 0.024F;
            this.valWedgeVelocity.ValueFT = 0.007874017F;
            this.valWedgeVelocity.ValueIN = 0.09448825F;
            this.valWedgeVelocity.ValueM = 0.0024F;
            this.valWedgeVelocity.ValueMM = 2.4F;
            // 
            // valZ
            // 
            this.valZ.AllowMouseScrollWheel = true;
            this.valZ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valZ.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valZ.CaptionWidth = 100;
            this.valZ.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valZ.FillVisible = true;
            this.valZ.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valZ.Format = "0.00";
            this.valZ.HardMax = 10000000F;
            this.valZ.HardMin = -10000000F;
            this.valZ.HideDisabledText = false;
            this.valZ.Image = null;
            this.valZ.Increment = 1F;
            this.valZ.Key = null;
            this.valZ.Location = new System.Drawing.Point(4, 96);
            this.valZ.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valZ.Max = 100F;
            this.valZ.MaximumSize = new System.Drawing.Size(500, 15);
            this.valZ.Min = 0F;
            this.valZ.MinimumSize = new System.Drawing.Size(30, 15);
            this.valZ.Name = "valZ";
            this.valZ.OverrideMax = true;
            this.binder.SetProperty(this.valZ, "Z");
            this.valZ.ScaleValue = 11F;
            this.valZ.ShowDisabledValue = true;
            this.valZ.Size = new System.Drawing.Size(479, 15);
            this.valZ.TabIndex = 6;
            this.valZ.Text = "$1443 Z";
            this.valZ.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valZ, null);
            this.valZ.UnitLabel = "mm";
            this.valZ.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valZ.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valZ.UnitWidth = 45;
            this.valZ.Value = 11F;
            this.valZ.ValueCM = 1.1F;
            this.valZ.ValueDM = 0.11F;
            this.valZ.ValueFT = 0.03608924F;
            this.valZ.ValueIN = 0.4330711F;
            this.valZ.ValueM = 0.011F;
            this.valZ.ValueMM = 11F;
            // 
            // valWidth
            // 
            this.valWidth.AllowMouseScrollWheel = true;
            this.valWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 100;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valWidth.FillVisible = true;
            this.valWidth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valWidth.Format = "0.00";
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = 0.01F;
            this.valWidth.HideDisabledText = false;
            this.valWidth.Image = null;
            this.valWidth.Increment = 1F;
            this.valWidth.Key = null;
            this.valWidth.Location = new System.Drawing.Point(4, 115);
            this.valWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valWidth.Max = 60F;
            this.valWidth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valWidth.Min = 5F;
            this.valWidth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.binder.SetProperty(this.valWidth, "Width");
            this.valWidth.ScaleValue = 10F;
            this.valWidth.ShowDisabledValue = true;
            this.valWidth.Size = new System.Drawing.Size(479, 15);
            this.valWidth.TabIndex = 9;
            this.valWidth.Text = "$1185 Width";
            this.valWidth.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valWidth, null);
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valWidth.UnitWidth = 45;
            this.valWidth.Value = 10F;
            this.valWidth.ValueCM = 1F;
            this.valWidth.ValueDM = 0.1F;
            this.valWidth.ValueFT = 0.0328084F;
            this.valWidth.ValueIN = 0.393701F;
            this.valWidth.ValueM = 0.01F;
            this.valWidth.ValueMM = 10F;
            // 
            // valAngle
            // 
            this.valAngle.AllowMouseScrollWheel = true;
            this.valAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 100;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valAngle.FillVisible = true;
            this.valAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valAngle.Format = "0.00";
            this.valAngle.HardMax = 10000000F;
            this.valAngle.HardMin = -10000000F;
            this.valAngle.HideDisabledText = false;
            this.valAngle.Image = null;
            this.valAngle.Increment = 1F;
            this.valAngle.Key = null;
            this.valAngle.Location = new System.Drawing.Point(4, 134);
            this.valAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAngle.Max = 90F;
            this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngle.Min = 0F;
            this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = false;
            this.binder.SetProperty(this.valAngle, "Angle");
            this.valAngle.ScaleValue = 36F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(479, 15);
            this.valAngle.TabIndex = 10;
            this.valAngle.Text = "$1069 Angle";
            this.valAngle.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valAngle, null);
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle_DEG;
            this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAngle.UnitWidth = 45;
            this.valAngle.Value = 36F;
            this.valAngle.ValueCM = 3.6F;
            this.valAngle.ValueDM = 0.36F;
            this.valAngle.ValueFT = 0.1181102F;
            this.valAngle.ValueIN = 1.417324F;
            this.valAngle.ValueM = 0.036F;
            this.valAngle.ValueMM = 36F;
            // 
            // valFrontSlope
            // 
            this.valFrontSlope.AllowMouseScrollWheel = true;
            this.valFrontSlope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valFrontSlope.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFrontSlope.CaptionWidth = 100;
            this.valFrontSlope.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valFrontSlope.FillVisible = true;
            this.valFrontSlope.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valFrontSlope.Format = "0.00";
            this.valFrontSlope.HardMax = 10000000F;
            this.valFrontSlope.HardMin = -10000000F;
            this.valFrontSlope.HideDisabledText = false;
            this.valFrontSlope.Image = null;
            this.valFrontSlope.Increment = 1F;
            this.valFrontSlope.Key = null;
            this.valFrontSlope.Location = new System.Drawing.Point(4, 153);
            this.valFrontSlope.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valFrontSlope.Max = 90F;
            this.valFrontSlope.MaximumSize = new System.Drawing.Size(500, 15);
            this.valFrontSlope.Min = 0F;
            this.valFrontSlope.MinimumSize = new System.Drawing.Size(30, 15);
            this.valFrontSlope.Name = "valFrontSlope";
            this.valFrontSlope.OverrideMax = false;
            this.binder.SetProperty(this.valFrontSlope, "FrontSlope");
            this.valFrontSlope.ScaleValue = 36F;
            this.valFrontSlope.ShowDisabledValue = true;
            this.valFrontSlope.Size = new System.Drawing.Size(479, 15);
            this.valFrontSlope.TabIndex = 10;
            this.valFrontSlope.Text = "$2120 Front Slope";
            this.valFrontSlope.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valFrontSlope, null);
            this.valFrontSlope.UnitLabel = "°";
            this.valFrontSlope.UnitMode = SYTAREX.UI.UnitModes.Angle_DEG;
            this.valFrontSlope.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valFrontSlope.UnitWidth = 45;
            this.valFrontSlope.Value = 36F;
            this.valFrontSlope.ValueCM = 3.6F;
            this.valFrontSlope.ValueDM = 0.36F;
            this.valFrontSlope.ValueFT = 0.1181102F;
            this.valFrontSlope.ValueIN = 1.417324F;
            this.valFrontSlope.ValueM = 0.036F;
            this.valFrontSlope.ValueMM = 36F;
            // 
            // valDampingGrooveDepth
            // 
            this.valDampingGrooveDepth.AllowMouseScrollWheel = true;
            this.valDampingGrooveDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valDampingGrooveDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDampingGrooveDepth.CaptionWidth = 100;
            this.valDampingGrooveDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valDampingGrooveDepth.FillVisible = true;
            this.valDampingGrooveDepth.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valDampingGrooveDepth.Format = "0.00";
            this.valDampingGrooveDepth.HardMax = 10000000F;
            this.valDampingGrooveDepth.HardMin = -10000000F;
            this.valDampingGrooveDepth.HideDisabledText = false;
            this.valDampingGrooveDepth.Image = null;
            this.valDampingGrooveDepth.Increment = 1F;
            this.valDampingGrooveDepth.Key = null;
            this.valDampingGrooveDepth.Location = new System.Drawing.Point(4, 172);
            this.valDampingGrooveDepth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valDampingGrooveDepth.Max = 10F;
            this.valDampingGrooveDepth.MaximumSize = new System.Drawing.Size(500, 15);
            this.valDampingGrooveDepth.Min = 0F;
            this.valDampingGrooveDepth.MinimumSize = new System.Drawing.Size(30, 15);
            this.valDampingGrooveDepth.Name = "valDampingGrooveDepth";
            this.valDampingGrooveDepth.OverrideMax = true;
            this.binder.SetProperty(this.valDampingGrooveDepth, "DampingGrooveDepth");
            this.valDampingGrooveDepth.ScaleValue = 2F;
            this.valDampingGrooveDepth.ShowDisabledValue = true;
            this.valDampingGrooveDepth.Size = new System.Drawing.Size(479, 15);
            this.valDampingGrooveDepth.TabIndex = 11;
            this.valDampingGrooveDepth.Text = "$1460 Damping Depth";
            this.valDampingGrooveDepth.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valDampingGrooveDepth, null);
            this.valDampingGrooveDepth.UnitLabel = "mm";
            this.valDampingGrooveDepth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valDampingGrooveDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valDampingGrooveDepth.UnitWidth = 45;
            this.valDampingGrooveDepth.Value = 2F;
            this.valDampingGrooveDepth.ValueCM = 0.2F;
            this.valDampingGrooveDepth.ValueDM = 0.02F;
            this.valDampingGrooveDepth.ValueFT = 0.00656168F;
            this.valDampingGrooveDepth.ValueIN = 0.0787402F;
            this.valDampingGrooveDepth.ValueM = 0.002F;
            this.valDampingGrooveDepth.ValueMM = 2F;
            // 
            // valRadius
            // 
            this.valRadius.AllowMouseScrollWheel = true;
            this.valRadius.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valRadius.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRadius.CaptionWidth = 100;
            this.valRadius.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valRadius.FillVisible = true;
            this.valRadius.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valRadius.Format = "0.00";
            this.valRadius.HardMax = 10000000F;
            this.valRadius.HardMin = -10000000F;
            this.valRadius.HideDisabledText = false;
            this.valRadius.Image = null;
            this.valRadius.Increment = 1F;
            this.valRadius.Key = null;
            this.valRadius.Location = new System.Drawing.Point(4, 191);
            this.valRadius.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valRadius.Max = 1000F;
            this.valRadius.MaximumSize = new System.Drawing.Size(500, 15);
            this.valRadius.Min = 0F;
            this.valRadius.MinimumSize = new System.Drawing.Size(30, 15);
            this.valRadius.Name = "valRadius";
            this.valRadius.OverrideMax = true;
            this.binder.SetProperty(this.valRadius, "Radius");
            this.valRadius.ScaleValue = 2F;
            this.valRadius.ShowDisabledValue = true;
            this.valRadius.Size = new System.Drawing.Size(479, 15);
            this.valRadius.TabIndex = 11;
            this.valRadius.Text = "$2119 Radius";
            this.valRadius.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valRadius, null);
            this.valRadius.UnitLabel = "mm";
            this.valRadius.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valRadius.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRadius.UnitWidth = 45;
            this.valRadius.Value = 2F;
            this.valRadius.ValueCM = 0.2F;
            this.valRadius.ValueDM = 0.02F;
            this.valRadius.ValueFT = 0.00656168F;
            this.valRadius.ValueIN = 0.0787402F;
            this.valRadius.ValueM = 0.002F;
            this.valRadius.ValueMM = 2F;
            // 
            // valX
            // 
            this.valX.AllowMouseScrollWheel = true;
            this.valX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valX.CaptionWidth = 100;
            this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valX.FillVisible = true;
            this.valX.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valX.Format = "0.00";
            this.valX.HardMax = 10000000F;
            this.valX.HardMin = 0.01F;
            this.valX.HideDisabledText = false;
            this.valX.Image = null;
            this.valX.Increment = 1F;
            this.valX.Key = null;
            this.valX.Location = new System.Drawing.Point(4, 210);
            this.valX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valX.Max = 120F;
            this.valX.MaximumSize = new System.Drawing.Size(500, 15);
            this.valX.Min = 0.01F;
            this.valX.MinimumSize = new System.Drawing.Size(30, 15);
            this.valX.Name = "valX";
            this.valX.OverrideMax = true;
            this.binder.SetProperty(this.valX, "X");
            this.valX.ScaleValue = 58.6F;
            this.valX.ShowDisabledValue = true;
            this.valX.Size = new System.Drawing.Size(479, 15);
            this.valX.TabIndex = 4;
            this.valX.Text = "$1445 X";
            this.valX.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valX, null);
            this.valX.UnitLabel = "mm";
            this.valX.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valX.UnitWidth = 45;
            this.valX.Value = 58.6F;
            this.valX.ValueCM = 5.86F;
            this.valX.ValueDM = 0.586F;
            this.valX.ValueFT = 0.1922572F;
            this.valX.ValueIN = 2.307088F;
            this.valX.ValueM = 0.0586F;
            this.valX.ValueMM = 58.6F;
            // 
            // valXT
            // 
            this.valXT.AllowMouseScrollWheel = true;
            this.valXT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valXT.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valXT.CaptionWidth = 100;
            this.valXT.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valXT.FillVisible = true;
            this.valXT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valXT.Format = "0.00";
            this.valXT.HardMax = 10000000F;
            this.valXT.HardMin = -10000000F;
            this.valXT.HideDisabledText = false;
            this.valXT.Image = null;
            this.valXT.Increment = 1F;
            this.valXT.Key = null;
            this.valXT.Location = new System.Drawing.Point(4, 229);
            this.valXT.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valXT.Max = 20F;
            this.valXT.MaximumSize = new System.Drawing.Size(500, 15);
            this.valXT.Min = -5F;
            this.valXT.MinimumSize = new System.Drawing.Size(30, 15);
            this.valXT.Name = "valXT";
            this.valXT.OverrideMax = true;
            this.binder.SetProperty(this.valXT, "Xt");
            this.valXT.ScaleValue = 10F;
            this.valXT.ShowDisabledValue = true;
            this.valXT.Size = new System.Drawing.Size(479, 15);
            this.valXT.TabIndex = 5;
            this.valXT.Text = "$1444 Xt";
            this.valXT.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valXT, null);
            this.valXT.UnitLabel = "mm";
            this.valXT.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valXT.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valXT.UnitWidth = 45;
            this.valXT.Value = 10F;
            this.valXT.ValueCM = 1F;
            this.valXT.ValueDM = 0.1F;
            this.valXT.ValueFT = 0.0328084F;
            this.valXT.ValueIN = 0.393701F;
            this.valXT.ValueM = 0.01F;
            this.valXT.ValueMM = 10F;
            // 
            // valLength
            // 
            this.valLength.AllowMouseScrollWheel = true;
            this.valLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 100;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Textbox;
            this.valLength.FillVisible = true;
            this.valLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valLength.Format = "0.00";
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = -10000000F;
            this.valLength.HideDisabledText = false;
            this.valLength.Image = null;
            this.valLength.Increment = 1F;
            this.valLength.Key = null;
            this.valLength.Location = new System.Drawing.Point(4, 248);
            this.valLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valLength.Max = 256F;
            this.valLength.MaximumSize = new System.Drawing.Size(500, 15);
            this.valLength.Min = 1F;
            this.valLength.MinimumSize = new System.Drawing.Size(30, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = false;
            this.binder.SetProperty(this.valLength, "Length");
            this.valLength.ScaleValue = 64F;
            this.valLength.ShowDisabledValue = true;
            this.valLength.Size = new System.Drawing.Size(479, 15);
            this.valLength.TabIndex = 12;
            this.valLength.Text = "$1067 Wedge Length";
            this.valLength.TicSpace = 0F;
            this.tooltips.SetToolTipImage(this.valLength, null);
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 45;
            this.valLength.Value = 64F;
            this.valLength.ValueCM = 6.4F;
            this.valLength.ValueDM = 0.64F;
            this.valLength.ValueFT = 0.2099738F;
            this.valLength.ValueIN = 2.519686F;
            this.valLength.ValueM = 0.064F;
            this.valLength.ValueMM = 64F;
            this.valLength.Changed += new System.EventHandler(this.valLength_Changed);
            // 
            // valBottomFaceShape
            // 
            this.valBottomFaceShape.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Textbox;
            this.valBottomFaceShape.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valBottomFaceShape.Location = new System.Drawing.Point(4, 267);
            this.valBottomFaceShape.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valBottomFaceShape.MinimumSize = new System.Drawing.Size(100, 15);
            this.valBottomFaceShape.Name = "valBottomFaceShape";
            this.valBottomFaceShape.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.binder.SetProperty(this.valBottomFaceShape, "BottomFaceShape");
            this.valBottomFaceShape.ShowUnits = true;
            this.valBottomFaceShape.Size = new System.Drawing.Size(479, 15);
            this.valBottomFaceShape.CaptionWidth = 61;
            this.valBottomFaceShape.TabIndex = 20;
            this.valBottomFaceShape.Text = "$2254 Radiusing";
            this.valBottomFaceShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tooltips.SetToolTipImage(this.valBottomFaceShape, null);
            this.valBottomFaceShape.UnitWidth = 45;
            this.valBottomFaceShape.Value = "";
            this.valBottomFaceShape.ValueTag = "";
            this.valBottomFaceShape.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // drawing
            // 
            this.drawing.AutoFixAspectRatio = true;
            this.drawing.BackColor = System.Drawing.Color.White;
            this.drawing.ConstrainAngle = false;
            this.drawing.ConstrainAngleTo = 0F;
            this.drawing.ConstrainDistance = false;
            this.drawing.ConstrainDistanceTo = 0D;
            this.drawing.CrosshairStyle = MiraRa.CrosshairStyles.FullScreen;
            this.drawing.CurrentTool = MiraRa.esgTools.Select;
            this.drawing.Cursor = System.Windows.Forms.Cursors.Default;
            this.drawing.DefaultTool = MiraRa.esgTools.Select;
            this.drawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawing.DoRenderOverride = false;
            this.drawing.DrawBorder = true;
            this.drawing.IgnoreResize = false;
            this.drawing.InvertYAxis = false;
            this.drawing.Location = new System.Drawing.Point(487, 30);
            this.drawing.MenuCommands = null;
            this.drawing.MenuGeometries = null;
            this.drawing.MouseWheelMode = MiraRa.MouseZoomModes.ZoomOnCursor;
            this.drawing.MouseWheelZoom = true;
            this.drawing.Name = "drawing";
            this.drawing.OrthoTolerance = 45F;
            this.drawing.RetainTool = false;
            this.drawing.ScaleMode = SYTAREX.Services.UnitsSystems.Metric;
            this.drawing.SelectionBox = false;
            this.drawing.ShowAlignmentMarker = false;
            this.drawing.ShowAnnotations = true;
            this.drawing.ShowAxisLabels = false;
            this.drawing.ShowCrossHair = false;
            this.drawing.ShowDynamicDimensions = false;
            this.drawing.ShowGrid = false;
            this.drawing.ShowGridAxis = false;
            this.drawing.ShowImages = true;
            this.drawing.ShowRulerMarkers = true;
            this.drawing.ShowRulers = true;
            this.drawing.ShowViewports = true;
            this.drawing.Size = new System.Drawing.Size(1011, 693);
            this.drawing.SnapGrid = true;
            this.drawing.SnapMidPoint = false;
            this.drawing.SnapNearest = false;
            this.drawing.SnapOrtho = false;
            this.drawing.SnapPoint = false;
            this.drawing.StretchOnResize = false;
            this.drawing.TabIndex = 3;
            this.drawing.Text = "renderSurface1";
            this.tooltips.SetToolTipImage(this.drawing, null);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdOpen,
            this.cmdSave,
            this.cmdHelp,
            this.toolStripLabel2,
            this.tbbRadiusing,
            this.toolStripSeparator1,
            this.toolStripSeparator3,
            this.cmdVelocity});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Default;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(1498, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 1;
            this.tooltips.SetToolTipImage(this.toolbar, null);
            // 
            // cmdOpen
            // 
            this.cmdOpen.Image = global::ZennoRia.Properties.Resources.ProbeOpen;
            this.cmdOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdOpen.Name = "cmdOpen";
            this.cmdOpen.Size = new System.Drawing.Size(96, 22);
            this.cmdOpen.Text = "$1099 Import";
            this.tooltips.SetToolTipImage(this.cmdOpen, null);
            this.cmdOpen.ToolTipText = "$1278 Import...";
            // 
            // cmdSave
            // 
            this.cmdSave.Image = global::ZennoRia.Properties.Resources.ProbeSave;
            this.cmdSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(93, 22);
            this.cmdSave.Text = "$1100 Export";
            this.tooltips.SetToolTipImage(this.cmdSave, null);
            this.cmdSave.ToolTipText = "$1402 Export...";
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
            this.tooltips.SetToolTipImage(this.cmdHelp, null);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(13, 22);
            this.toolStripLabel2.Text = "  ";
            this.tooltips.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // tbbRadiusing
            // 
            this.tbbRadiusing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdRadiusNone,
            this.cmdRadiusCirc,
            this.cmdRadiusAxial});
            this.tbbRadiusing.Image = global::ZennoRia.Properties.Resources.WedgeRadiusNone;
            this.tbbRadiusing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbbRadiusing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbbRadiusing.Name = "tbbRadiusing";
            this.tbbRadiusing.Size = new System.Drawing.Size(88, 22);
            this.tbbRadiusing.Text = "Radiusing";
            this.tooltips.SetToolTipImage(this.tbbRadiusing, null);
            // 
            // cmdRadiusNone
            // 
            this.cmdRadiusNone.Image = global::ZennoRia.Properties.Resources.WedgeRadiusNone;
            this.cmdRadiusNone.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRadiusNone.Name = "cmdRadiusNone";
            this.cmdRadiusNone.Size = new System.Drawing.Size(154, 22);
            this.cmdRadiusNone.Text = "No Radiusing";
            this.tooltips.SetToolTipImage(this.cmdRadiusNone, null);
            // 
            // cmdRadiusCirc
            // 
            this.cmdRadiusCirc.Image = global::ZennoRia.Properties.Resources.WedgeRadiusCirc;
            this.cmdRadiusCirc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRadiusCirc.Name = "cmdRadiusCirc";
            this.cmdRadiusCirc.Size = new System.Drawing.Size(154, 22);
            this.cmdRadiusCirc.Text = "Circ Radiusing";
            this.tooltips.SetToolTipImage(this.cmdRadiusCirc, null);
            // 
            // cmdRadiusAxial
            // 
            this.cmdRadiusAxial.Image = global::ZennoRia.Properties.Resources.WedgeRadiusAxial;
            this.cmdRadiusAxial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRadiusAxial.Name = "cmdRadiusAxial";
            this.cmdRadiusAxial.Size = new System.Drawing.Size(154, 22);
            this.cmdRadiusAxial.Text = "Axial Radiusing";
            this.tooltips.SetToolTipImage(this.cmdRadiusAxial, null);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.tooltips.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.tooltips.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // cmdVelocity
            // 
            this.cmdVelocity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdVelocity.Image = global::ZennoRia.Properties.Resources.Velocity;
            this.cmdVelocity.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdVelocity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdVelocity.Name = "cmdVelocity";
            this.cmdVelocity.Size = new System.Drawing.Size(29, 22);
            this.cmdVelocity.Text = "toolStripDropDownButton2";
            this.tooltips.SetToolTipImage(this.cmdVelocity, null);
            // 
            // tooltips
            // 
            this.tooltips.InitialDelay = 1000;
            this.tooltips.ShowDelay = 10000;
            // 
            // binder
            // 
            this.binder.BoundPropertyChanged += new SYTAREX.UI.Services.ObjectBinder.BoundPropertyChangedHandler(this.binder_BoundPropertyChanged);
            this.binder.DiagOptions = SYTAREX.UI.Services.ObjectBinder.DiagOption.None;
            // 
            // frmWedgeDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1498, 723);
            this.Controls.Add(this.drawing);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmWedgeDesigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Wedge Designer";
            this.tooltips.SetToolTipImage(this, null);
            this.Activated += new System.EventHandler(this.frmWedgeDesigner_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWedgeDesigner_FormClosing);
            this.Load += new System.EventHandler(this.frmWedgeDesigner_Load);
            this.panel1.ResumeLayout(false);
            this.parameterPanel5.ResumeLayout(false);
            this.parameterPanel1.ResumeLayout(false);
            this.parameterPanel4.ResumeLayout(false);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
