/*
 * Edits a J-type root hot pass region through three sliders and a checkbox. The constructor builds
 * the controls, localizes their captions and loads the region. Each control's change handler then
 * writes its value back into the region, cast to the J type, and raises a parameter change. The
 * radius drives the height maximum and the landing minimum, both when the region is loaded and
 * when the radius slider moves. MaxHeightValue lets the owner cap the radius itself.
 */
using System;
using System.Windows.Forms;

using ZennoRia.UTObjects.Weld.Regions;

using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using System.Drawing;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// Panel for the J-shaped root hot pass. Height is capped by the radius, and landing may go as
    /// low as minus the radius.
    /// </summary>
    internal class WeldBevelRegionParamsRootHotPassJType : WeldBevelRegionParams
    {
        private SpinSlider valRadius;
        private SpinSlider valLanding;
        private CheckBox chkAutoHeight;
        private SpinSlider valHeight;


        //-------------------------------------------------------------------

        #region constructor methods

        public WeldBevelRegionParamsRootHotPassJType() { }

        /// <summary>
        /// Only this constructor builds the controls, while the parameterless one leaves every
        /// slider null. InitializeComponent has to run first because the caption and value writes
        /// below use the controls it creates.
        /// </summary>
        public WeldBevelRegionParamsRootHotPassJType(WeldBevelRegionRootHotPassJType Region) : base(Region)
        {
            InitializeComponent();

            valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
            valRadius.Text = StaticLocalization.GetLocalizedString("$1539 Radius");
            chkAutoHeight.Text = StaticLocalization.GetLocalizedString("$1540 Auto-Height");
            valLanding.Text = StaticLocalization.GetLocalizedString("$1541 Landing");

            CopyModelToView();
            // This variant offers no asymmetric setting, so the inherited checkbox is hidden.
            chkAsymmetric.Visible = false;
        }

        /// <summary>
        /// Designer layout. Radius and height have a hard minimum of 0.1, and landing is the only
        /// slider allowed below zero, down to -100, until the radius sets its limit.
        /// </summary>
        private void InitializeComponent()
        {
            this.valRadius = new SYTAREX.UI.Graphite.SpinSlider();
            this.chkAutoHeight = new System.Windows.Forms.CheckBox();
            this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLanding = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // valRadius
            // 
            this.valRadius.AllowMouseScrollWheel = false;
            this.valRadius.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRadius.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRadius.CaptionWidth = 70;
            this.valRadius.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Balloon;
            this.valRadius.FillVisible = true;
            this.valRadius.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valRadius.Format = "0.00";
            this.valRadius.Image = null;
            this.valRadius.HardMax = 10000000F;
            this.valRadius.HardMin = 0.1F;
            this.valRadius.HideDisabledText = false;
            this.valRadius.Increment = 1F;
            this.valRadius.Key = null;
            this.valRadius.Location = new System.Drawing.Point(27, 18);
            this.valRadius.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valRadius.Max = 100F;
            this.valRadius.MaximumSize = new System.Drawing.Size(500, 15);
            this.valRadius.Min = 0.1F;
            this.valRadius.MinimumSize = new System.Drawing.Size(30, 15);
            this.valRadius.Name = "valRadius";
            this.valRadius.OverrideMax = false;
            this.valRadius.ScaleValue = 0.1F;
            this.valRadius.ShowDisabledValue = true;
            this.valRadius.Size = new System.Drawing.Size(339, 15);
            this.valRadius.TabIndex = 0;
            this.valRadius.Text = "Radius";
            this.valRadius.TicSpace = 0F;
            this.valRadius.UnitLabel = "mm";
            this.valRadius.UnitMode = SYTAREX.UI.UnitModes.UI;
            this.valRadius.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRadius.UnitWidth = 45;
            this.valRadius.Value = 0.1F;
            this.valRadius.ValueCM = 0.01F;
            this.valRadius.ValueDM = 0.001F;
            this.valRadius.ValueFT = 0.000328084F;
            this.valRadius.ValueIN = 0.00393701F;
            this.valRadius.ValueM = 0.0001F;
            this.valRadius.ValueMM = 0.1F;
            this.valRadius.Changed += new System.EventHandler(this.valRadius_Changed);
            // 
            // chkAutoHeight
            // 
            this.chkAutoHeight.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoHeight.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chkAutoHeight.Location = new System.Drawing.Point(26, 37);
            this.chkAutoHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkAutoHeight.Name = "chkAutoHeight";
            this.chkAutoHeight.Size = new System.Drawing.Size(86, 17);
            this.chkAutoHeight.TabIndex = 1;
            this.chkAutoHeight.Text = "Auto-Height";
            this.chkAutoHeight.UseVisualStyleBackColor = true;
            this.chkAutoHeight.CheckedChanged += new System.EventHandler(this.chkAutoHeight_CheckedChanged);
            // 
            // valHeight
            // 
            this.valHeight.AllowMouseScrollWheel = false;
            this.valHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHeight.CaptionWidth = 70;
            this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Balloon;
            this.valHeight.FillVisible = true;
            this.valHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valHeight.Format = "0.00";
            this.valHeight.Image = null;
            this.valHeight.HardMax = 10000000F;
            this.valHeight.HardMin = 0.1F;
            this.valHeight.HideDisabledText = true;
            this.valHeight.Increment = 1F;
            this.valHeight.Key = null;
            this.valHeight.Location = new System.Drawing.Point(26, 58);
            this.valHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valHeight.Max = 70F;
            this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
            this.valHeight.Min = 0.1F;
            this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
            this.valHeight.Name = "valHeight";
            this.valHeight.OverrideMax = false;
            this.valHeight.ScaleValue = 0.1F;
            this.valHeight.ShowDisabledValue = true;
            this.valHeight.Size = new System.Drawing.Size(339, 15);
            this.valHeight.TabIndex = 2;
            this.valHeight.Text = "Height";
            this.valHeight.TicSpace = 0F;
            this.valHeight.UnitLabel = "mm";
            this.valHeight.UnitMode = SYTAREX.UI.UnitModes.UI;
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
            // valLanding
            // 
            this.valLanding.AllowMouseScrollWheel = false;
            this.valLanding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valLanding.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLanding.CaptionWidth = 70;
            this.valLanding.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Balloon;
            this.valLanding.FillVisible = true;
            this.valLanding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valLanding.Format = "0.00";
            this.valLanding.Image = null;
            this.valLanding.HardMax = 10000000F;
            this.valLanding.HardMin = -100F;
            this.valLanding.HideDisabledText = false;
            this.valLanding.Increment = 1F;
            this.valLanding.Key = null;
            this.valLanding.Location = new System.Drawing.Point(27, 77);
            this.valLanding.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valLanding.Max = 100F;
            this.valLanding.MaximumSize = new System.Drawing.Size(500, 15);
            this.valLanding.Min = -100F;
            this.valLanding.MinimumSize = new System.Drawing.Size(30, 15);
            this.valLanding.Name = "valLanding";
            this.valLanding.OverrideMax = true;
            this.valLanding.ScaleValue = 0F;
            this.valLanding.ShowDisabledValue = true;
            this.valLanding.Size = new System.Drawing.Size(339, 15);
            this.valLanding.TabIndex = 3;
            this.valLanding.Text = "Landing";
            this.valLanding.TicSpace = 0F;
            this.valLanding.UnitLabel = "mm";
            this.valLanding.UnitMode = SYTAREX.UI.UnitModes.UI;
            this.valLanding.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLanding.UnitWidth = 45;
            this.valLanding.Value = 0F;
            this.valLanding.ValueCM = 0F;
            this.valLanding.ValueDM = 0F;
            this.valLanding.ValueFT = 0F;
            this.valLanding.ValueIN = 0F;
            this.valLanding.ValueM = 0F;
            this.valLanding.ValueMM = 0F;
            this.valLanding.Changed += new System.EventHandler(this.valLanding_Changed);
            // 
            // WeldBevelRegionParamsRootHotPassJType
            // 
            this.BackColor = System.Drawing.Color.LavenderBlush;
            this.Controls.Add(this.valRadius);
            this.Controls.Add(this.chkAutoHeight);
            this.Controls.Add(this.valHeight);
            this.Controls.Add(this.valLanding);
            this.Name = "WeldBevelRegionParamsRootHotPassJType";
            this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
            this.ShowMove = false;
            this.Size = new System.Drawing.Size(350, 98);
            this.Text = "$2279 Root Hot Pass - J-Type";
            this.Controls.SetChildIndex(this.valLanding, 0);
            this.Controls.SetChildIndex(this.valHeight, 0);
            this.Controls.SetChildIndex(this.chkAutoHeight, 0);
            this.Controls.SetChildIndex(this.valRadius, 0);
            this.Controls.SetChildIndex(this.chkAsymmetric, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //-------------------------------------------------------------------

        #region model / view synchronisation

        private void CopyObjectToControls(WeldBevelRegionRootHotPassJType Region)
        {
            valRadius.Value = Region.Radius;
            // In WinForms, setting Checked to a new value raises CheckedChanged. Loading can
            // therefore run chkAutoHeight_CheckedChanged, which sets the height slider's enabled
            // state, writes the flag back and raises a parameter change.
            chkAutoHeight.Checked = Region.AutoHeight;
            valHeight.Value = Region.Height;
            valLanding.Value = Region.LandingWidth;
            // The radius sets both limits. For example, a radius of 5 allows a height of at most 5
            // and a landing of at least -5.
            valHeight.Max = Region.Radius;
            // This reads the slider value just set, so it matches Region.Radius.
            valLanding.Min = -valRadius.Value;
            // Repaints so the new limits show at once.
            Refresh();
        }

        public override void CopyModelToView()
        {
            base.CopyModelToView();
            // A region of another type gives null from this cast, and the first property read in
            // CopyObjectToControls then fails.
            CopyObjectToControls(WeldBevelRegion as WeldBevelRegionRootHotPassJType);
        }

        #endregion

        //-------------------------------------------------------------------

        #region user interface event handling

        private void valHeight_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionRootHotPassJType).Height = valHeight.Value;
            // Listeners are told only after the model holds the new height.
            RaiseParameterChanged();
        }

        private void valRadius_Changed(object sender, EventArgs e)
        {
            // The limits change before the model is updated and listeners are told, so the panel
            // already shows the new range when the change is reported.
            valHeight.Max = valRadius.Value;
            valLanding.Min = -valRadius.Value;
            Refresh();
            (WeldBevelRegion as WeldBevelRegionRootHotPassJType).Radius = valRadius.Value;
            RaiseParameterChanged();
        }

        private void valLanding_Changed(object sender, EventArgs e)
        {
            (WeldBevelRegion as WeldBevelRegionRootHotPassJType).LandingWidth = valLanding.Value;
            RaiseParameterChanged();
        }

        private void chkAutoHeight_CheckedChanged(object sender, EventArgs e)
        {
            // With auto-height on, the slider is disabled and the model keeps the height.
            valHeight.Enabled = !chkAutoHeight.Checked;
            (WeldBevelRegion as WeldBevelRegionRootHotPassJType).AutoHeight = chkAutoHeight.Checked;
            // Raised once per toggle, after both the slider state and the model flag are updated.
            RaiseParameterChanged();
        }
        #endregion

        //-------------------------------------------------------------------

        public override float MaxHeightValue
        {
            set
            {
                // The new value caps the radius. Height is then capped by the current radius, not
                // by the new value.
                valRadius.Max = value;
                // For example, with a radius of 5, setting 8 makes the radius maximum 8 and the
                // height maximum 5.
                valHeight.Max = valRadius.Value;
                Refresh();
            }
        }
    }
}
