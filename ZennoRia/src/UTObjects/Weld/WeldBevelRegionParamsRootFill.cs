/*
 * Edits a root fill region through a height slider and an angle slider. The Region constructor
 * builds the sliders, localizes their captions and loads the region's values into them. Each
 * slider's Changed handler writes its value back to the region and raises a parameter change.
 * MaxHeightValue lets a host lower the height slider's limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// Panel for the root fill region: edits its height and angle and writes each change straight
    /// to the region.
    /// </summary>
    internal class WeldBevelRegionParamsRootFill : WeldBevelRegionParams
    {
        private SpinSlider valAngle;
        private SpinSlider valHeight;

        /// <summary>
        /// Creates no sliders, as only the Region constructor calls InitializeComponent.
        /// </summary>
        public WeldBevelRegionParamsRootFill()
        {
        }

        public WeldBevelRegionParamsRootFill(WeldBevelRegion Region)
            : base(Region)
        {
            InitializeComponent();
            valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
            valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");
            // Runs after InitializeComponent so the sliders exist and their localized captions are
            // set before values are loaded.
            CopyModelToView();
        }

        /// <summary>
        /// Places height above angle (y 18 and 39) and limits angle to 0–89° and height to 0–100
        /// mm. The SetChildIndex calls leave the base chkAsymmetric at the front of the child
        /// order.
        /// </summary>
        private void InitializeComponent()
        {
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            
            this.valAngle.AllowMouseScrollWheel = false;
            this.valAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 70;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ReadWrite;
            this.valAngle.FillVisible = true;
            this.valAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valAngle.Format = "0.00";
            this.valAngle.Image = null;
            this.valAngle.HardMax = 10000000F;
            this.valAngle.HardMin = 0F;
            this.valAngle.HideDisabledText = false;
            this.valAngle.Increment = 1F;
            this.valAngle.Key = null;
            this.valAngle.Location = new System.Drawing.Point(27, 39);
            this.valAngle.Max = 89F;
            this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngle.Min = 0F;
            this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = false;
            this.valAngle.ScaleValue = 0F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(339, 15);
            this.valAngle.TabIndex = 1;
            this.valAngle.Text = "Angle";
            this.valAngle.TicSpace = 0F;
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Constant;
            this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAngle.UnitWidth = 45;
            this.valAngle.Value = 0F;
            this.valAngle.ValueCM = 0F;
            this.valAngle.ValueDM = 0F;
            this.valAngle.ValueFT = 0F;
            this.valAngle.ValueIN = 0F;
            this.valAngle.ValueM = 0F;
            this.valAngle.ValueMM = 0F;
            this.valAngle.Changed += new System.EventHandler(this.valAngle_Changed);
            
            this.valHeight.AllowMouseScrollWheel = false;
            this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHeight.CaptionWidth = 70;
            this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ReadWrite;
            this.valHeight.FillVisible = true;
            this.valHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHeight.Format = "0.00";
            this.valHeight.Image = null;
            this.valHeight.HardMax = 10000000F;
            this.valHeight.HardMin = 0F;
            this.valHeight.HideDisabledText = false;
            this.valHeight.Increment = 1F;
            this.valHeight.Key = null;
            this.valHeight.Location = new System.Drawing.Point(27, 18);
            this.valHeight.Max = 100F;
            this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valHeight.Min = 0F;
            this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHeight.Name = "valHeight";
            this.valHeight.OverrideMax = false;
            this.valHeight.ScaleValue = 0F;
            this.valHeight.ShowDisabledValue = true;
            this.valHeight.Size = new System.Drawing.Size(339, 15);
            this.valHeight.TabIndex = 0;
            this.valHeight.Text = "Height";
            this.valHeight.TicSpace = 0F;
            this.valHeight.UnitLabel = "mm";
            this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Auto;
            this.valHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHeight.UnitWidth = 45;
            this.valHeight.Value = 0F;
            this.valHeight.ValueCM = 0F;
            this.valHeight.ValueDM = 0F;
            this.valHeight.ValueFT = 0F;
            this.valHeight.ValueIN = 0F;
            this.valHeight.ValueM = 0F;
            this.valHeight.ValueMM = 0F;
            this.valHeight.Changed += new System.EventHandler(this.valHeight_Changed);
            
            this.BackColor = System.Drawing.Color.Linen;
            this.Controls.Add(this.valHeight);
            this.Controls.Add(this.valAngle);
            this.Name = "WeldBevelRegionParamsRootFill";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.Size = new System.Drawing.Size(350, 74);
            this.Text = "$1556 Root Fill";
            this.Controls.SetChildIndex(this.valAngle, 0);
            this.Controls.SetChildIndex(this.valHeight, 0);
            this.Controls.SetChildIndex(this.chkAsymmetric, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void CopyObjectToControls(WeldBevelRegionRootFill Region)
        {
            valHeight.Value = Region.Height;
            valAngle.Value = Region.Angle;
        }

        public override void CopyModelToView()
        {
            // Base state loads first, then this region's own fields.
            base.CopyModelToView();
            // The region must be a WeldBevelRegionRootFill; any other type gives null here and
            // fails on access.
            CopyObjectToControls(WeldBevelRegion as WeldBevelRegionRootFill);
        }

        private void valHeight_Changed(object sender, EventArgs e)
        {
            ((WeldBevelRegion as WeldBevelRegionRootFill)).Height = valHeight.Value;
            // Raised after the model is updated, so listeners redraw from the new value.
            RaiseParameterChanged();
        }

        private void valAngle_Changed(object sender, EventArgs e)
        {
            ((WeldBevelRegion as WeldBevelRegionRootFill)).Angle = valAngle.Value;
            RaiseParameterChanged();
        }

        public override float MaxHeightValue
        {
            set
            {
                // Caps the height slider, for example a value of 40 stops it at 40 mm.
                valHeight.Max = value;
                // Repaints so the new limit shows at once.
                this.Refresh();
            }
        }
    }
}
