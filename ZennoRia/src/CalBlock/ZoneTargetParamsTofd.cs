/*
 * Edits a TOFD notch's width, depth, length and angle through four stacked spinners.
 * CopyObjectToControls loads Width, Depth and Length from a ZoneTargetBuilder and the angle from
 * Angle2; this panel never reads or writes Angle. CopyControlsToObject writes the same four
 * properties back. Every spinner's Changed event goes to RaiseParameterChanged, and GetHeight
 * sizes the panel for the inherited chkEnable state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Settings of a TOFD notch: its width, its depth from the surface, its length and the notch angle (kept in the builder's second angle).
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsTofd : ZoneTargetParams
    {
        private SpinSlider valWidth;
        private SpinSlider valDepth;
        private SpinSlider valLength;
        private SpinSlider valNotchAngle;

        public ZoneTargetParamsTofd()
        {
            InitializeComponent();
            valWidth.Changed += RaiseParameterChanged;
            valDepth.Changed += RaiseParameterChanged;
            valLength.Changed += RaiseParameterChanged;
            valNotchAngle.Changed += RaiseParameterChanged;
        }

        private void InitializeComponent()
        {
            this.valWidth = new SpinSlider();
            this.valDepth = new SpinSlider();
            this.valLength = new SpinSlider();
            this.valNotchAngle = new SpinSlider();
            this.SuspendLayout();
            // 
            // valWidth
            // 
            this.valWidth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valWidth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valWidth.CaptionWidth = 70;
            this.valWidth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valWidth.FillVisible = true;
            this.valWidth.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valWidth.Format = "0.00";
            this.valWidth.HardMax = 10000000F;
            this.valWidth.HardMin = 0.1F;
            this.valWidth.HideDisabledText = true;
            this.valWidth.Increment = 1F;
            this.valWidth.Location = new Point(27, 25);
            this.valWidth.Margin = new Padding(3, 2, 3, 2);
            this.valWidth.Max = 25F;
            this.valWidth.MaximumSize = new Size(500, 15);
            this.valWidth.Min = 0.1F;
            this.valWidth.MinimumSize = new Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.Size = new Size(323, 15);
            this.valWidth.TabIndex = 2;
            this.valWidth.Text = "$1185 Width";
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.UnitWidth = 26;
            // 
            // valDepth
            // 
            this.valDepth.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDepth.CaptionWidth = 70;
            this.valDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valDepth.FillVisible = true;
            this.valDepth.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valDepth.Format = "0.00";
            this.valDepth.HardMax = 10000000F;
            this.valDepth.HardMin = 0.1F;
            this.valDepth.HideDisabledText = true;
            this.valDepth.Increment = 1F;
            this.valDepth.Location = new Point(27, 44);
            this.valDepth.Margin = new Padding(3, 2, 3, 2);
            this.valDepth.Max = 25F;
            this.valDepth.MaximumSize = new Size(500, 15);
            this.valDepth.Min = 0.1F;
            this.valDepth.MinimumSize = new Size(30, 15);
            this.valDepth.Name = "valDepth";
            this.valDepth.OverrideMax = true;
            this.valDepth.Size = new Size(323, 15);
            this.valDepth.TabIndex = 3;
            this.valDepth.Text = "$1536 Depth";
            this.valDepth.UnitLabel = "mm";
            this.valDepth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valDepth.UnitWidth = 26;
            // 
            // valLength
            // 
            this.valLength.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 70;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valLength.FillVisible = true;
            this.valLength.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valLength.Format = "0.00";
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = 0.1F;
            this.valLength.HideDisabledText = true;
            this.valLength.Increment = 1F;
            this.valLength.Location = new Point(27, 63);
            this.valLength.Margin = new Padding(3, 2, 3, 2);
            this.valLength.Max = 25F;
            this.valLength.MaximumSize = new Size(500, 15);
            this.valLength.Min = 0.1F;
            this.valLength.MinimumSize = new Size(30, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.Size = new Size(323, 15);
            this.valLength.TabIndex = 4;
            this.valLength.Text = "$1184 Length";
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valLength.UnitWidth = 26;
            // 
            // valNotchAngle
            // 
            this.valNotchAngle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valNotchAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valNotchAngle.CaptionWidth = 70;
            this.valNotchAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valNotchAngle.FillVisible = true;
            this.valNotchAngle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valNotchAngle.Format = "0.00";
            this.valNotchAngle.HardMax = 90F;
            this.valNotchAngle.HardMin = 0F;
            this.valNotchAngle.HideDisabledText = true;
            this.valNotchAngle.Increment = 1F;
            this.valNotchAngle.Location = new Point(27, 82);
            this.valNotchAngle.Margin = new Padding(3, 2, 3, 2);
            this.valNotchAngle.Max = 90F;
            this.valNotchAngle.MaximumSize = new Size(500, 15);
            this.valNotchAngle.Min = 0F;
            this.valNotchAngle.MinimumSize = new Size(30, 15);
            this.valNotchAngle.Name = "valNotchAngle";
            this.valNotchAngle.OverrideMax = true;
            this.valNotchAngle.Size = new Size(323, 15);
            this.valNotchAngle.TabIndex = 5;
            this.valNotchAngle.Text = "$1900 Notch Angle";
            this.valNotchAngle.UnitLabel = "°";
            this.valNotchAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valNotchAngle.UnitWidth = 26;
            // 
            // ZoneTargetParamsTofd
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valDepth);
            this.Controls.Add(this.valLength);
            this.Controls.Add(this.valNotchAngle);
            this.Name = "ZoneTargetParamsTofd";
            this.Size = new System.Drawing.Size(350, 101);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            if (targetBuilder == null)
                return;

            valWidth.Value = (float)targetBuilder.Width;
            valDepth.Value = (float)targetBuilder.Depth;
            valLength.Value = (float)targetBuilder.Length;
            // The notch angle goes to Angle2, not Angle, and CopyControlsToObject must use the
            // same property for the value to round-trip.
            valNotchAngle.Value = (float)targetBuilder.Angle2;
        }

        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            targetBuilder.Width = (double)valWidth.Value;
            targetBuilder.Depth = (double)valDepth.Value;
            targetBuilder.Length = (double)valLength.Value;
            targetBuilder.Angle2 = (double)valNotchAngle.Value;
        }

        /// <summary>
        /// Four 15-pixel sliders stacked from y=25 in 19-pixel steps, plus a margin; unchecked falls back to the checkbox row.
        /// </summary>
        protected override int GetHeight()
        {
            // 101 is the last spinner's top at y=82, plus its 15-pixel height, plus a 4-pixel
            // margin, which matches the Size set in InitializeComponent.
            return chkEnable.Checked ? 101 : 21;
        }
    }
}
