/*
 * Edits the parameters of a weld bevel cap region in a small panel with a height slider, an
 * overlap slider and an auto-width checkbox. The constructor builds the controls and then loads
 * the region's values into them. Each control's change handler writes its value back into the
 * region and raises RaiseParameterChanged. The cap type is stored in the panel and is not sent to
 * the region.
 */
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld
{
    internal class WeldBevelRegionParamsCap : WeldBevelRegionParams
    {
        public WeldBevelRegionParamsCap()
        {
        }

        /// <summary>
        /// The order matters: the controls are built, given localized captions and the type is
        /// stored before CopyModelToView fills them from the region.
        /// </summary>
        public WeldBevelRegionParamsCap(WeldBevelRegionCap Region, WeldBevelRegionCap.CapTypes type) : base(Region)
        {
            InitializeComponent();

            valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
            valOverlap.Text = StaticLocalization.GetLocalizedString("$1654 Overlap");
            chkAutoWidth.Text = StaticLocalization.GetLocalizedString("$1655 Auto-Width");

            _type = type;

            CopyModelToView();
        }

        private void InitializeComponent()
        {
            this.chkAutoWidth = new System.Windows.Forms.CheckBox();
            this.valOverlap = new SYTAREX.UI.Graphite.SpinSlider();
            this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // chkAutoWidth
            // 
            this.chkAutoWidth.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoWidth.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chkAutoWidth.Location = new System.Drawing.Point(27, 37);
            this.chkAutoWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkAutoWidth.Name = "chkAutoWidth";
            this.chkAutoWidth.Size = new System.Drawing.Size(86, 17);
            this.chkAutoWidth.TabIndex = 1;
            this.chkAutoWidth.Text = "Auto-Width";
            this.chkAutoWidth.UseVisualStyleBackColor = true;
            this.chkAutoWidth.CheckedChanged += new System.EventHandler(this.chkAutoHeight_CheckedChanged);
            // 
            // valOverlap
            // 
            this.valOverlap.AllowMouseScrollWheel = false;
            this.valOverlap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valOverlap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valOverlap.CaptionWidth = 70;
            this.valOverlap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
            this.valOverlap.FillVisible = true;
            this.valOverlap.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valOverlap.Format = "0.00";
            this.valOverlap.Image = null;
            this.valOverlap.HardMax = 10000000F;
            this.valOverlap.HardMin = 0F;
            this.valOverlap.HideDisabledText = true;
            this.valOverlap.Increment = 1F;
            this.valOverlap.Key = null;
            this.valOverlap.Location = new System.Drawing.Point(27, 58);
            this.valOverlap.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valOverlap.Max = 10F;
            this.valOverlap.MaximumSize = new System.Drawing.Size(500, 15);
            this.valOverlap.Min = 0F;
            this.valOverlap.MinimumSize = new System.Drawing.Size(30, 15);
            this.valOverlap.Name = "valOverlap";
            this.valOverlap.OverrideMax = true;
            this.valOverlap.ScaleValue = 0F;
            this.valOverlap.ShowDisabledValue = true;
            this.valOverlap.Size = new System.Drawing.Size(339, 15);
            this.valOverlap.TabIndex = 2;
            this.valOverlap.Text = "Overlap";
            this.valOverlap.TicSpace = 0F;
            this.valOverlap.UnitLabel = "mm";
            this.valOverlap.UnitMode = SYTAREX.UI.UnitModes.Standard;
            this.valOverlap.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valOverlap.UnitWidth = 45;
            this.valOverlap.Value = 0F;
            this.valOverlap.ValueCM = 0F;
            this.valOverlap.ValueDM = 0F;
            this.valOverlap.ValueFT = 0F;
            this.valOverlap.ValueIN = 0F;
            this.valOverlap.ValueM = 0F;
            this.valOverlap.ValueMM = 0F;
            this.valOverlap.Changed += new System.EventHandler(this.valRadius_Changed);
            // 
            // valHeight
            // 
            this.valHeight.AllowMouseScrollWheel = false;
            this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHeight.CaptionWidth = 70;
            this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Value;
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
            this.valHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHeight.Max = 10F;
            this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valHeight.Min = 0.1F;
            this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHeight.Name = "valHeight";
            this.valHeight.OverrideMax = true;
            this.valHeight.ScaleValue = 0.1F;
            this.valHeight.ShowDisabledValue = true;
            this.valHeight.Size = new System.Drawing.Size(339, 15);
            this.valHeight.TabIndex = 0;
            this.valHeight.Text = "Height";
            this.valHeight.TicSpace = 0F;
            this.valHeight.UnitLabel = "mm";
            this.valHeight.UnitMode = SYTAREX.UI.UnitModes.Standard;
            this.valHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valHeight.UnitWidth = 45;
            this.valHeight.Value = 0.1F;
            this.valHeight.ValueCM = 0.01F;
            this.valHeight.ValueDM = 0.001F;
            this.valHeight.ValueFT = 0.000328084F;
            this.valHeight.ValueIN = 0.00393701F;
            this.valHeight.ValueM = 0.0001F;
            this.valHeight.ValueMM = 0.1F;
            this.valHeight.Changed += new System.EventHandler(this.valHeight_Changed);
            // 
            // WeldBevelRegionParamsCap
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valOverlap);
            this.Controls.Add(this.chkAutoWidth);
            this.Controls.Add(this.valHeight);
            this.Name = "WeldBevelRegionParamsCap";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.ShowDelete = false;
            this.ShowMove = false;
            this.Size = new System.Drawing.Size(350, 81);
            this.Text = "$1653 Cap";
            this.Controls.SetChildIndex(this.valHeight, 0);
            this.Controls.SetChildIndex(this.chkAutoWidth, 0);
            this.Controls.SetChildIndex(this.valOverlap, 0);
            this.Controls.SetChildIndex(this.chkAsymmetric, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void CopyObjectToControls(WeldBevelRegionCap Region)
        {
            valOverlap.Value = Region.Overlap;
            chkAutoWidth.Checked = Region.AutoWidth;
            valHeight.Value = Region.Height;
        }

        public override void CopyModelToView()
        {
            // The base class fills its own fields first, and then the cap fields are filled.
            base.CopyModelToView();
            CopyObjectToControls(WeldBevelRegion as WeldBevelRegionCap);
        }

        private void valHeight_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionCap).Height = valHeight.Value;
            RaiseParameterChanged();
        }

        private void valRadius_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionCap).Overlap = valOverlap.Value;
            RaiseParameterChanged();
        }

        private void chkAutoHeight_CheckedChanged(object sender, EventArgs e)
        {
            // Overlap can be edited only while auto-width is off, but the auto-width flag is
            // written to the region either way.
            valOverlap.Enabled = !chkAutoWidth.Checked;
            (WeldBevelRegion as WeldBevelRegionCap).AutoWidth = chkAutoWidth.Checked;
            RaiseParameterChanged();
        }

        private SYTAREX.UI.Graphite.SpinSlider valOverlap;
        private System.Windows.Forms.CheckBox chkAutoWidth;
        private SYTAREX.UI.Graphite.SpinSlider valHeight;

        public override float MaxHeightValue { set { } }

        private WeldBevelRegionCap.CapTypes _type;
        public WeldBevelRegionCap.CapTypes Type { get => _type; set => _type = value; }
    }
}
