/*
 * A WinForms panel that edits one offset-fill weld bevel region through three SpinSliders and a
 * Mirror checkbox. The constructor builds the controls, swaps in localized captions, then loads
 * the region's values into them. Each control's change handler casts the base region to
 * WeldBevelRegionOffsetFill, writes its value and raises ParameterChanged. MaxHeightValue lets a
 * caller change the upper end of the fill height slider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using ZennoRia.UTObjects.Weld.Regions;

namespace ZennoRia.UTObjects.Weld
{
    /// <summary>
    /// Panel for one offset-fill region: each control writes straight into the shared region object
    /// and then raises ParameterChanged so the bevel can be redrawn.
    /// </summary>
    class WeldBevelRegionParamsOffsetFill : WeldBevelRegionParams
    {
		#region Private Members
	
		/// <summary>
		/// Fill height is in millimetres, soft range 0.1 to 100, never below the hard minimum of
		/// 0.01.
		/// </summary>
		private SpinSlider valFillHeight;
		/// <summary>
		/// Both angles are in degrees with a soft range of 0 to 89.
		/// </summary>
		private SpinSlider valFillAngle;
		private SpinSlider valContactAngle;
		/// <summary>
		/// Bound to the region's Mirror flag; every toggle writes it and raises ParameterChanged.
		/// </summary>
		private CheckBox chkMirror;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public WeldBevelRegionParamsOffsetFill() : base() { }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Region">Weld Bevel Region.</param>
        public WeldBevelRegionParamsOffsetFill(WeldBevelRegion Region) : base(Region)
        {
            //
            // InitializeComponent
            //
            InitializeComponent();

            // Captions are set after InitializeComponent because the designer code assigns fixed
            // English Text values that these calls replace.
            valFillHeight.Text = StaticLocalization.GetLocalizedString("$1551 Fill Height");
            valFillAngle.Text = StaticLocalization.GetLocalizedString("$1552 Fill Angle");
            valContactAngle.Text = StaticLocalization.GetLocalizedString("$1553 Contact Angle");
            this.chkMirror.Text = StaticLocalization.GetLocalizedString("$1549 Mirror");

            // Loading runs after InitializeComponent has wired the Changed handlers, so setting
            // each control here may write the same values back to the region and raise
            // ParameterChanged.
            CopyModelToView();
        }
        #endregion

        #region Initialization Code

        #region Windows Form Designer generated code

        /// <summary>
        /// The unit values on valFillHeight are one length in several units: 0.1 mm is also 0.01 cm
        /// and 0.0001 m. Each SetChildIndex(..., 0) moves a control to the front, so chkAsymmetric
        /// from the base panel, moved last, ends at index 0.
        /// </summary>
        private void InitializeComponent()
        {
			this.valFillAngle = new SYTAREX.UI.Graphite.SpinSlider();
			this.valFillHeight = new SYTAREX.UI.Graphite.SpinSlider();
			this.valContactAngle = new SYTAREX.UI.Graphite.SpinSlider();
			this.chkMirror = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.valFillAngle.AllowMouseScrollWheel = false
;
			this.valFillAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
			this.valFillAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valFillAngle.CaptionWidth = 80;
			this.valFillAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valFillAngle.FillVisible = true;
			this.valFillAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valFillAngle.Format = "0.00";
			this.valFillAngle.Image = null;
			this.valFillAngle.HardMax = 1E+07F;
			this.valFillAngle.HardMin = 0F;
			this.valFillAngle.HideDisabledText = false;
			this.valFillAngle.Increment = 1F;
			this.valFillAngle.Key = null;
			this.valFillAngle.Location = new System.Drawing.Point(27, 37);
			this.valFillAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valFillAngle.Max = 89F;
			this.valFillAngle.MaximumSize = new System.Drawing.Size(500, 15);
			this.valFillAngle.Min = 0F;
			this.valFillAngle.MinimumSize = new System.Drawing.Size(30, 15);
			this.valFillAngle.Name = "valFillAngle";
			this.valFillAngle.OverrideMax = false;
			this.valFillAngle.ScaleValue = 0F;
			this.valFillAngle.ShowDisabledValue = true;
			this.valFillAngle.Size = new System.Drawing.Size(339, 15);
			this.valFillAngle.TabIndex = 1;
			this.valFillAngle.Text = "Fill Angle";
			this.valFillAngle.TicSpace = 0F;
			this.valFillAngle.UnitLabel = "°";
			this.valFillAngle.UnitMode = SYTAREX.UI.UnitModes.DegreesOnly;
			this.valFillAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valFillAngle.UnitWidth = 45;
			this.valFillAngle.Value = 0F;
			this.valFillAngle.ValueCM = 0F;
			this.valFillAngle.ValueDM = 0F;
			this.valFillAngle.ValueFT = 0F;
			this.valFillAngle.ValueIN = 0F;
			this.valFillAngle.ValueM = 0F;
			this.valFillAngle.ValueMM = 0F;
			this.valFillAngle.Changed += new System.EventHandler(this.valFillAngle_Changed);
			this.valFillHeight.AllowMouseScrollWheel = false;
			this.valFillHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
			this.valFillHeight.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valFillHeight.CaptionWidth = 80;
			this.valFillHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valFillHeight.FillVisible = true;
			this.valFillHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valFillHeight.Format = "0.00";
			this.valFillHeight.Image = null;
			this.valFillHeight.HardMax = 1E+07F;
			this.valFillHeight.HardMin = 0.01F;
			this.valFillHeight.HideDisabledText = false;
			this.valFillHeight.Increment = 1F;
			this.valFillHeight.Key = null;
			this.valFillHeight.Location = new System.Drawing.Point(27, 18);
			this.valFillHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valFillHeight.Max = 100F;
			this.valFillHeight.MaximumSize = new System.Drawing.Size(500, 15);
			this.valFillHeight.Min = 0.1F;
			this.valFillHeight.MinimumSize = new System.Drawing.Size(30, 15);
			this.valFillHeight.Name = "valFillHeight";
			this.valFillHeight.OverrideMax = false;
			this.valFillHeight.ScaleValue = 0.1F;
			this.valFillHeight.ShowDisabledValue = true;
			this.valFillHeight.Size = new System.Drawing.Size(339, 15);
			this.valFillHeight.TabIndex = 0;
			this.valFillHeight.Text = "Fill Height";
			this.valFillHeight.TicSpace = 0F;
			this.valFillHeight.UnitLabel = "mm";
			this.valFillHeight.UnitMode = SYTAREX.UI.UnitModes.MetersOnly;
			this.valFillHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valFillHeight.UnitWidth = 45;
			this.valFillHeight.Value = 0.1F;
			this.valFillHeight.ValueCM = 0.01F;
			this.valFillHeight.ValueDM = 0.001F;
			this.valFillHeight.ValueFT = 0.0003280839F;
			this.valFillHeight.ValueIN = 0.003937008F;
			this.valFillHeight.ValueM = 0.0001F;
			this.valFillHeight.ValueMM = 0.1F;
			this.valFillHeight.Changed += new System.EventHandler(this.valFillHeight_Changed);
			this.valContactAngle.AllowMouseScrollWheel = false
;
			this.valContactAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
| System.Windows.Forms.AnchorStyles.Right)));
			this.valContactAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valContactAngle.CaptionWidth = 80;
			this.valContactAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
			this.valContactAngle.FillVisible = true;
			this.valContactAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valContactAngle.Format = "0.00";
			this.valContactAngle.Image = null;
			this.valContactAngle.HardMax = 1E+07F;
			this.valContactAngle.HardMin = 0F;
			this.valContactAngle.HideDisabledText = false;
			this.valContactAngle.Increment = 1F;
			this.valContactAngle.Key = null;
			this.valContactAngle.Location = new System.Drawing.Point(27, 56);
			this.valContactAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valContactAngle.Max = 89F;
			this.valContactAngle.MaximumSize = new System.Drawing.Size(500, 15);
			this.valContactAngle.Min = 0F;
			this.valContactAngle.MinimumSize = new System.Drawing.Size(30, 15);
			this.valContactAngle.Name = "valContactAngle";
			this.valContactAngle.OverrideMax = false;
			this.valContactAngle.ScaleValue = 0F;
			this.valContactAngle.ShowDisabledValue = true;
			this.valContactAngle.Size = new System.Drawing.Size(339, 15);
			this.valContactAngle.TabIndex = 2;
			this.valContactAngle.Text = "Contact Angle";
			this.valContactAngle.TicSpace = 0F;
			this.valContactAngle.UnitLabel = "°";
			this.valContactAngle.UnitMode = SYTAREX.UI.UnitModes.DegreesOnly;
			this.valContactAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valContactAngle.UnitWidth = 45;
			this.valContactAngle.Value = 0F;
			this.valContactAngle.ValueCM = 0F;
			this.valContactAngle.ValueDM = 0F;
			this.valContactAngle.ValueFT = 0F;
			this.valContactAngle.ValueIN = 0F;
			this.valContactAngle.ValueM = 0F;
			this.valContactAngle.ValueMM = 0F;
			this.valContactAngle.Changed += new System.EventHandler(this.valContactAngle_Changed);
			this.chkMirror.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkMirror.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkMirror.Location = new System.Drawing.Point(27, 75);
			this.chkMirror.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.chkMirror.Name = "chkMirror";
			this.chkMirror.Size = new System.Drawing.Size(96, 15);
			this.chkMirror.TabIndex = 3;
			this.chkMirror.Text = "Mirror";
			this.chkMirror.UseVisualStyleBackColor = true;
			this.chkMirror.CheckedChanged += new System.EventHandler(this.chkMirror_CheckedChanged);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this.chkMirror);
			this.Controls.Add(this.valContactAngle);
			this.Controls.Add(this.valFillHeight);
			this.Controls.Add(this.valFillAngle);
			this.Name = "WeldBevelRegionParamsOffsetFill";
			this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
			this.ShowDelete = false;
			this.ShowMove = false;
			this.Size = new System.Drawing.Size(350, 95);
			this.Text = "$1550 Offset Fill";
			this.Controls.SetChildIndex(this.valFillAngle, 0);
			this.Controls.SetChildIndex(this.valFillHeight, 0);
			this.Controls.SetChildIndex(this.valContactAngle, 0);
			this.Controls.SetChildIndex(this.chkMirror, 0);
			this.Controls.SetChildIndex(this.chkAsymmetric, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        #endregion

        #endregion

        #region Helper Functions

        /// <summary>
        /// Region must be non-null; the controls are set in the order height, fill angle, contact
        /// angle, then mirror.
        /// </summary>
        private void CopyObjectToControls(WeldBevelRegionOffsetFill Region)
        {
            valFillHeight.Value = Region.FillHeight;
            valFillAngle.Value = Region.FillAngle;
            valContactAngle.Value = Region.ContactAngle;
            chkMirror.Checked = Region.Mirror;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The base part runs first, then the offset-fill fields are loaded.
        /// </summary>
        public override void CopyModelToView()
        {
            base.CopyModelToView();

            // The "as" cast gives null if the region is not an offset fill, and
            // CopyObjectToControls then throws on the first property read.
            CopyObjectToControls(this.WeldBevelRegion as WeldBevelRegionOffsetFill);
        }

        /// <summary>
        /// The region is cast again on each change, so the handler writes to whichever region the
        /// base currently holds.
        /// </summary>
        private void valFillHeight_Changed(object sender, EventArgs e)
        {
            (this.WeldBevelRegion as WeldBevelRegionOffsetFill).FillHeight = valFillHeight.Value;

            // Raised after the write, so listeners that redraw read the new height.
            RaiseParameterChanged();
        }

        private void valFillAngle_Changed(object sender, EventArgs e)
        {
            (this.WeldBevelRegion as WeldBevelRegionOffsetFill).FillAngle = valFillAngle.Value;

            RaiseParameterChanged();
        }

        private void valContactAngle_Changed(object sender, EventArgs e)
        {
            (this.WeldBevelRegion as WeldBevelRegionOffsetFill).ContactAngle = valContactAngle.Value;

            RaiseParameterChanged();
        }

        private void chkMirror_CheckedChanged(object sender, EventArgs e)
        {
            (this.WeldBevelRegion as WeldBevelRegionOffsetFill).Mirror = chkMirror.Checked;
            RaiseParameterChanged();
        }
        #endregion
        /// <summary>
        /// Only the slider's soft Max changes; HardMax stays at 1E+07 and Min at 0.1, so a value
        /// below 0.1 leaves Max under Min.
        /// </summary>
        public override float MaxHeightValue { set { valFillHeight.Max = value; Refresh(); } }
    }
}
