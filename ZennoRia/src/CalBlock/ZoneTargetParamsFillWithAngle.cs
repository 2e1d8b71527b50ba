/*
 * Edits a zone target's hole diameter and angle through two spinners: CopyObjectToControls loads
 * them from a ZoneTargetBuilder's Width and Angle, CopyControlsToObject writes them back, and a
 * Changed event on either spinner goes to RaiseParameterChanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Settings of fill-type flat-bottom holes with a fixed angle (the hot pass): the hole diameter (kept as Width) and the hole angle.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsFillWithAngle : ZoneTargetParams
    {
        private SpinSlider valWidth;
        private SpinSlider valAngle;

        public ZoneTargetParamsFillWithAngle()
        {
            InitializeComponent();
            // Subscribing must follow InitializeComponent, since the spinner fields are null until
            // it has run.
            valWidth.Changed += RaiseParameterChanged;
            valAngle.Changed += RaiseParameterChanged;
        }

        private void InitializeComponent()
        {
            this.valWidth = new SpinSlider();
            this.valAngle = new SpinSlider();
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
            this.valWidth.Max = 10F;
            this.valWidth.MaximumSize = new Size(500, 15);
            this.valWidth.Min = 0.1F;
            this.valWidth.MinimumSize = new Size(30, 15);
            this.valWidth.Name = "valWidth";
            this.valWidth.OverrideMax = true;
            this.valWidth.Size = new Size(323, 15);
            this.valWidth.TabIndex = 2;
            this.valWidth.Text = "$1188 Diameter";
            this.valWidth.UnitLabel = "mm";
            this.valWidth.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valWidth.UnitWidth = 26;
            // 
            // valAngle
            // 
            this.valAngle.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 70;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valAngle.FillVisible = true;
            this.valAngle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valAngle.Format = "0.00";
            this.valAngle.HardMax = 90F;
            this.valAngle.HardMin = 0F;
            this.valAngle.HideDisabledText = true;
            this.valAngle.Increment = 1F;
            this.valAngle.Location = new Point(27, 44);
            this.valAngle.Margin = new Padding(3, 2, 3, 2);
            this.valAngle.Max = 90F;
            this.valAngle.MaximumSize = new Size(500, 15);
            this.valAngle.Min = 0F;
            this.valAngle.MinimumSize = new Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = true;
            this.valAngle.Size = new Size(323, 15);
            this.valAngle.TabIndex = 3;
            this.valAngle.Text = "$1211 Angle";
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle.UnitWidth = 26;
            // 
            // ZoneTargetParamsFillWithAngle
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valAngle);
            this.Name = "ZoneTargetParamsFillWithAngle";
            this.Size = new System.Drawing.Size(350, 63);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            // The base call comes first and still receives a null builder; only this class's own
            // spinners are skipped when the builder is null.
            if (targetBuilder == null)
                return;

            valWidth.Value = (float)targetBuilder.Width;
            valAngle.Value = (float)targetBuilder.Angle;
        }

        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            targetBuilder.Width = (double)valWidth.Value;
            targetBuilder.Angle = (double)valAngle.Value;
        }

        /// <summary>
        /// Two 15-pixel sliders stacked from y=25 in 19-pixel steps, plus a margin; unchecked falls back to the checkbox row.
        /// </summary>
        protected override int GetHeight()
        {
            // 63 matches the Size set in InitializeComponent: the angle spinner starts at y=44 and
            // ends at 59, which leaves a 4-pixel margin below it.
            return chkEnable.Checked ? 63 : 21;
        }
    }
}
