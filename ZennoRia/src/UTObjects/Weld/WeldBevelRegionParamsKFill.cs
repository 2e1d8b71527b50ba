/*
 * Edits a K-fill weld bevel region through four spin sliders, a root gap slider and a mirror
 * checkbox. Construction builds the controls, localizes their captions and then loads the region's
 * values into them. Each change handler casts the shared WeldBevelRegion to WeldBevelRegionKFill,
 * stores the new value on it and calls RaiseParameterChanged. That makes the region object the one
 * state the view reads from and the handlers write to. MaxHeightValue lets the owner narrow the
 * range of the two height sliders.
 */
using System;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
    internal class WeldBevelRegionParamsKFill : WeldBevelRegionParams
    {
        private SpinSlider valUpperHeight;
        private SpinSlider valUpperAngle;
        private SpinSlider valLowerHeight;
        private SpinSlider valLowerAngle;
        private SpinSlider valRootGap;
        private CheckBox chkMirror;

        public WeldBevelRegionParamsKFill()
        {
        }

        /// <summary>
        /// The controls only exist once InitializeComponent has run, so their captions are replaced
        /// after it. CopyModelToView runs last so the controls start out showing the region's
        /// current values.
        /// </summary>
        public WeldBevelRegionParamsKFill(WeldBevelRegion Region)
            : base(Region)
        {
            InitializeComponent();

            valUpperAngle.Text = StaticLocalization.GetLocalizedString("$1545 Upper Angle");
            valUpperHeight.Text = StaticLocalization.GetLocalizedString("$1546 Upper Height");
            valLowerHeight.Text = StaticLocalization.GetLocalizedString("$1547 Lower Height");
            valLowerAngle.Text = StaticLocalization.GetLocalizedString("$1548 Lower Angle");
            chkMirror.Text = StaticLocalization.GetLocalizedString("$1549 Mirror");
            valRootGap.Text = StaticLocalization.GetLocalizedString("$1555 Gap Width");

            CopyModelToView();
        }

        /// <summary>
        /// Angle sliders are limited to 0–89 with no unit mode, while the height and gap sliders
        /// span 0–100 in base units labeled mm. Each control's Changed or CheckedChanged event is
        /// wired to the handler that writes it into the region.
        /// </summary>
        private void InitializeComponent()
        {
            this.valUpperAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valUpperHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLowerHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLowerAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkMirror = new System.Windows.Forms.CheckBox();
            this.valRootGap = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // valUpperAngle
            // 
            this.valUpperAngle.AllowMouseScrollWheel = false;
            this.valUpperAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valUpperAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valUpperAngle.CaptionWidth = 80;
            this.valUpperAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valUpperAngle.FillVisible = true;
            this.valUpperAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valUpperAngle.Format = "0.00";
            this.valUpperAngle.Image = null;
            this.valUpperAngle.HardMax = 10000000F;
            this.valUpperAngle.HardMin = 0F;
            this.valUpperAngle.HideDisabledText = false;
            this.valUpperAngle.Increment = 1F;
            this.valUpperAngle.Key = null;
            this.valUpperAngle.Location = new System.Drawing.Point(27, 37);
            this.valUpperAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valUpperAngle.Max = 89F;
            this.valUpperAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valUpperAngle.Min = 0F;
            this.valUpperAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valUpperAngle.Name = "valUpperAngle";
            this.valUpperAngle.OverrideMax = false;
            this.valUpperAngle.ScaleValue = 0F;
            this.valUpperAngle.ShowDisabledValue = true;
            this.valUpperAngle.Size = new System.Drawing.Size(339, 15);
            this.valUpperAngle.TabIndex = 1;
            this.valUpperAngle.Text = "Upper Angle";
            this.valUpperAngle.TicSpace = 0F;
            this.valUpperAngle.UnitLabel = "°";
            this.valUpperAngle.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valUpperAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valUpperAngle.UnitWidth = 45;
            this.valUpperAngle.Value = 0F;
            this.valUpperAngle.ValueCM = 0F;
            this.valUpperAngle.ValueDM = 0F;
            this.valUpperAngle.ValueFT = 0F;
            this.valUpperAngle.ValueIN = 0F;
            this.valUpperAngle.ValueM = 0F;
            this.valUpperAngle.ValueMM = 0F;
            this.valUpperAngle.Changed += new System.EventHandler(this.valUpperAngle_Changed);
            // 
            // valUpperHeight
            // 
            this.valUpperHeight.AllowMouseScrollWheel = false;
            this.valUpperHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valUpperHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valUpperHeight.CaptionWidth = 80;
            this.valUpperHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valUpperHeight.FillVisible = true;
            this.valUpperHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valUpperHeight.Format = "0.00";
            this.valUpperHeight.Image = null;
            this.valUpperHeight.HardMax = 10000000F;
            this.valUpperHeight.HardMin = 0F;
            this.valUpperHeight.HideDisabledText = false;
            this.valUpperHeight.Increment = 1F;
            this.valUpperHeight.Key = null;
            this.valUpperHeight.Location = new System.Drawing.Point(27, 18);
            this.valUpperHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valUpperHeight.Max = 100F;
            this.valUpperHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valUpperHeight.Min = 0F;
            this.valUpperHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valUpperHeight.Name = "valUpperHeight";
            this.valUpperHeight.OverrideMax = false;
            this.valUpperHeight.ScaleValue = 0F;
            this.valUpperHeight.ShowDisabledValue = true;
            this.valUpperHeight.Size = new System.Drawing.Size(339, 15);
            this.valUpperHeight.TabIndex = 0;
            this.valUpperHeight.Text = "Upper Height";
            this.valUpperHeight.TicSpace = 0F;
            this.valUpperHeight.UnitLabel = "mm";
            this.valUpperHeight.UnitMode = SYTAREX.UI.UnitModes.Base;
            this.valUpperHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valUpperHeight.UnitWidth = 45;
            this.valUpperHeight.Value = 0F;
            this.valUpperHeight.ValueCM = 0F;
            this.valUpperHeight.ValueDM = 0F;
            this.valUpperHeight.ValueFT = 0F;
            this.valUpperHeight.ValueIN = 0F;
            this.valUpperHeight.ValueM = 0F;
            this.valUpperHeight.ValueMM = 0F;
            this.valUpperHeight.Changed += new System.EventHandler(this.valUpperHeight_Changed);
            // 
            // valLowerHeight
            // 
            this.valLowerHeight.AllowMouseScrollWheel = false;
            this.valLowerHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valLowerHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLowerHeight.CaptionWidth = 80;
            this.valLowerHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valLowerHeight.FillVisible = true;
            this.valLowerHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valLowerHeight.Format = "0.00";
            this.valLowerHeight.Image = null;
            this.valLowerHeight.HardMax = 10000000F;
            this.valLowerHeight.HardMin = 0F;
            this.valLowerHeight.HideDisabledText = false;
            this.valLowerHeight.Increment = 1F;
            this.valLowerHeight.Key = null;
            this.valLowerHeight.Location = new System.Drawing.Point(27, 76);
            this.valLowerHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valLowerHeight.Max = 100F;
            this.valLowerHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valLowerHeight.Min = 0F;
            this.valLowerHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valLowerHeight.Name = "valLowerHeight";
            this.valLowerHeight.OverrideMax = false;
            this.valLowerHeight.ScaleValue = 0F;
            this.valLowerHeight.ShowDisabledValue = true;
            this.valLowerHeight.Size = new System.Drawing.Size(339, 15);
            this.valLowerHeight.TabIndex = 2;
            this.valLowerHeight.Text = "Lower Height";
            this.valLowerHeight.TicSpace = 0F;
            this.valLowerHeight.UnitLabel = "mm";
            this.valLowerHeight.UnitMode = SYTAREX.UI.UnitModes.Base;
            this.valLowerHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valLowerHeight.UnitWidth = 45;
            this.valLowerHeight.Value = 0F;
            this.valLowerHeight.ValueCM = 0F;
            this.valLowerHeight.ValueDM = 0F;
            this.valLowerHeight.ValueFT = 0F;
            this.valLowerHeight.ValueIN = 0F;
            this.valLowerHeight.ValueM = 0F;
            this.valLowerHeight.ValueMM = 0F;
            this.valLowerHeight.Changed += new System.EventHandler(this.valLowerHeight_Changed);
            // 
            // valLowerAngle
            // 
            this.valLowerAngle.AllowMouseScrollWheel = false;
            this.valLowerAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valLowerAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLowerAngle.CaptionWidth = 80;
            this.valLowerAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valLowerAngle.FillVisible = true;
            this.valLowerAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valLowerAngle.Format = "0.00";
            this.valLowerAngle.Image = null;
            this.valLowerAngle.HardMax = 10000000F;
            this.valLowerAngle.HardMin = 0F;
            this.valLowerAngle.HideDisabledText = false;
            this.valLowerAngle.Increment = 1F;
            this.valLowerAngle.Key = null;
            this.valLowerAngle.Location = new System.Drawing.Point(27, 95);
            this.valLowerAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valLowerAngle.Max = 89F;
            this.valLowerAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valLowerAngle.Min = 0F;
            this.valLowerAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valLowerAngle.Name = "valLowerAngle";
            this.valLowerAngle.OverrideMax = false;
            this.valLowerAngle.ScaleValue = 0F;
            this.valLowerAngle.ShowDisabledValue = true;
            this.valLowerAngle.Size = new System.Drawing.Size(339, 15);
            this.valLowerAngle.TabIndex = 3;
            this.valLowerAngle.Text = "Lower Angle";
            this.valLowerAngle.TicSpace = 0F;
            this.valLowerAngle.UnitLabel = "°";
            this.valLowerAngle.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valLowerAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valLowerAngle.UnitWidth = 45;
            this.valLowerAngle.Value = 0F;
            this.valLowerAngle.ValueCM = 0F;
            this.valLowerAngle.ValueDM = 0F;
            this.valLowerAngle.ValueFT = 0F;
            this.valLowerAngle.ValueIN = 0F;
            this.valLowerAngle.ValueM = 0F;
            this.valLowerAngle.ValueMM = 0F;
            this.valLowerAngle.Changed += new System.EventHandler(this.valLowerAngle_Changed);
            // 
            // chkMirror
            // 
            this.chkMirror.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMirror.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMirror.Location = new System.Drawing.Point(27, 114);
            this.chkMirror.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkMirror.Name = "chkMirror";
            this.chkMirror.Size = new System.Drawing.Size(96, 15);
            this.chkMirror.TabIndex = 4;
            this.chkMirror.Text = "Mirror";
            this.chkMirror.UseVisualStyleBackColor = true;
            this.chkMirror.CheckedChanged += new System.EventHandler(this.chkMirror_CheckedChanged);
            // 
            // valRootGap
            // 
            this.valRootGap.AllowMouseScrollWheel = false;
            this.valRootGap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRootGap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRootGap.CaptionWidth = 80;
            this.valRootGap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valRootGap.FillVisible = true;
            this.valRootGap.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valRootGap.Format = "0.00";
            this.valRootGap.Image = null;
            this.valRootGap.HardMax = 10000000F;
            this.valRootGap.HardMin = 0F;
            this.valRootGap.HideDisabledText = false;
            this.valRootGap.Increment = 1F;
            this.valRootGap.Key = null;
            this.valRootGap.Location = new System.Drawing.Point(27, 56);
            this.valRootGap.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valRootGap.Max = 100F;
            this.valRootGap.MaximumSize = new System.Drawing.Size(500, 15);
            this.valRootGap.Min = 0F;
            this.valRootGap.MinimumSize = new System.Drawing.Size(30, 15);
            this.valRootGap.Name = "valRootGap";
            this.valRootGap.OverrideMax = false;
            this.valRootGap.ScaleValue = 0F;
            this.valRootGap.ShowDisabledValue = true;
            this.valRootGap.Size = new System.Drawing.Size(339, 15);
            this.valRootGap.TabIndex = 5;
            this.valRootGap.Text = "Root Gap";
            this.valRootGap.TicSpace = 0F;
            this.valRootGap.UnitLabel = "mm";
            this.valRootGap.UnitMode = SYTAREX.UI.UnitModes.Base;
            this.valRootGap.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valRootGap.UnitWidth = 45;
            this.valRootGap.Value = 0F;
            this.valRootGap.ValueCM = 0F;
            this.valRootGap.ValueDM = 0F;
            this.valRootGap.ValueFT = 0F;
            this.valRootGap.ValueIN = 0F;
            this.valRootGap.ValueM = 0F;
            this.valRootGap.ValueMM = 0F;
            this.valRootGap.Changed += new System.EventHandler(this.valRootGap_Changed);
            // 
            // WeldBevelRegionParamsKFill
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valRootGap);
            this.Controls.Add(this.chkMirror);
            this.Controls.Add(this.valLowerHeight);
            this.Controls.Add(this.valLowerAngle);
            this.Controls.Add(this.valUpperHeight);
            this.Controls.Add(this.valUpperAngle);
            this.Name = "WeldBevelRegionParamsKFill";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.ShowDelete = false;
            this.ShowMove = false;
            this.Size = new System.Drawing.Size(350, 133);
            this.Text = "$1544 K-Fill";
            this.Controls.SetChildIndex(this.valUpperAngle, 0);
            this.Controls.SetChildIndex(this.valUpperHeight, 0);
            this.Controls.SetChildIndex(this.valLowerAngle, 0);
            this.Controls.SetChildIndex(this.valLowerHeight, 0);
            this.Controls.SetChildIndex(this.chkMirror, 0);
            this.Controls.SetChildIndex(this.valRootGap, 0);
            this.Controls.SetChildIndex(this.chkAsymmetric, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Region must be a WeldBevelRegionKFill, because the caller's as-cast yields null
        /// otherwise and the first property read would throw.
        /// </summary>
        private void CopyObjectToControls(WeldBevelRegionKFill Region)
        {
            valUpperHeight.Value = Region.UpperHeight;
            valUpperAngle.Value = Region.UpperAngle;
            valLowerHeight.Value = Region.LowerHeight;
            valLowerAngle.Value = Region.LowerAngle;

            chkMirror.Checked = Region.Mirror;

            valRootGap.Value = Region.RootGap;
        }

        /// <summary>
        /// Base values are loaded first, then the K-fill specific ones.
        /// </summary>
        public override void CopyModelToView()
        {
            base.CopyModelToView();
            CopyObjectToControls(WeldBevelRegion as WeldBevelRegionKFill);
        }

        /// <summary>
        /// Every handler below uses this same pattern: write the control's value straight into the
        /// region, then signal listeners.
        /// </summary>
        private void valUpperHeight_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionKFill).UpperHeight = valUpperHeight.Value;
            RaiseParameterChanged();
        }

        private void valUpperAngle_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionKFill).UpperAngle = valUpperAngle.Value;
            RaiseParameterChanged();
        }

        private void valLowerHeight_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionKFill).LowerHeight = valLowerHeight.Value;
            RaiseParameterChanged();
        }

        private void valLowerAngle_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionKFill).LowerAngle = valLowerAngle.Value;
            RaiseParameterChanged();
        }

        private void chkMirror_CheckedChanged(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionKFill).Mirror = chkMirror.Checked;
            RaiseParameterChanged();
        }

        /// <summary>
        /// This property can only be set. A value of 25, for example, limits both upper and lower
        /// height to 0–25, while the root gap slider keeps its 100 maximum. Refresh then redraws
        /// the panel with the new ranges.
        /// </summary>
        public override float MaxHeightValue
        {
            set
            {
                valUpperHeight.Max = value;
                valLowerHeight.Max = value;
                this.Refresh();
            }
        }

        private void valRootGap_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionKFill).RootGap = valRootGap.Value;
            RaiseParameterChanged();
        }
    }
}
