/*
 * Edits an upper fill region through a single angle slider. The Region constructor builds the
 * slider, localizes its caption and loads the region's angle into it. A slider change writes the
 * angle back to the region and raises a parameter change. ShowDelete and ShowMove are turned off
 * for this panel, and height limits are ignored.
 */
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// Panel for the upper fill region, which has only an angle to edit.
    /// </summary>
    internal class WeldBevelRegionParamsUpperFill : WeldBevelRegionParams
    {
        private SpinSlider valAngle;

        public WeldBevelRegionParamsUpperFill()
        {
        }

        public WeldBevelRegionParamsUpperFill(WeldBevelRegion Region)
            : base(Region)
        {
            // InitializeComponent afterwards sets BackColor to LemonChiffon, replacing this color.
            BackColor = WeldBevelRegionUpperFill.Color;
            InitializeComponent();
            valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");
            CopyModelToView();
        }

        /// <summary>
        /// Builds one angle slider limited to 0–89° at y 18, so the panel is 39 pixels high against
        /// 74 for the two-slider root fill panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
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
            this.valAngle.Location = new System.Drawing.Point(27, 18);
            this.valAngle.Max = 89F;
            this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngle.Min = 0F;
            this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = false;
            this.valAngle.ScaleValue = 0F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(339, 15);
            this.valAngle.TabIndex = 0;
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
            
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.Controls.Add(this.valAngle);
            this.Name = "WeldBevelRegionParamsUpperFill";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.ShowDelete = false;
            this.ShowMove = false;
            this.Size = new System.Drawing.Size(350, 39);
            this.Text = "$1557 Upper Fill";
            this.Controls.SetChildIndex(this.chkAsymmetric, 0);
            this.Controls.SetChildIndex(this.valAngle, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void CopyObjectToControls(WeldBevelRegionUpperFill Region)
        {
            valAngle.Value = Region.Angle;
        }

        public override void CopyModelToView()
        {
            base.CopyModelToView();
            // Needs a WeldBevelRegionUpperFill; otherwise the cast yields null.
            CopyObjectToControls(WeldBevelRegion as WeldBevelRegionUpperFill);
        }

        private void valAngle_Changed(object sender, System.EventArgs e)
        {
            ((WeldBevelRegion as WeldBevelRegionUpperFill)).Angle = valAngle.Value;
            // Listeners see the angle already stored in the region.
            RaiseParameterChanged();
        }

        /// <summary>
        /// Upper fill has no height slider, so a height limit is ignored.
        /// </summary>
        public override float MaxHeightValue
        {
            set
            {
            }
        }
    }
}
