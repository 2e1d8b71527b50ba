/*
 * Edits volumetric hole settings through four stacked spinners: the diameter, kept in a
 * ZoneTargetBuilder's Width, and three angles, kept in Angle, Angle2 and Angle3.
 * CopyObjectToControls and CopyControlsToObject copy the same four properties in opposite
 * directions, and every spinner's Changed event goes to RaiseParameterChanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Settings of volumetric flat-bottom holes: the hole diameter (kept as Width) and the hole angles for the first zone (V1), the second (V2) and every further zone.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsVolumetric : ZoneTargetParams
    {
        private SpinSlider valWidth;
        private SpinSlider valAngle;
        private SpinSlider valAngle2;
        private SpinSlider valAngle3;

        public ZoneTargetParamsVolumetric()
        {
            InitializeComponent();
            valWidth.Changed += RaiseParameterChanged;
            valAngle.Changed += RaiseParameterChanged;
            valAngle2.Changed += RaiseParameterChanged;
            valAngle3.Changed += RaiseParameterChanged;
        }

        private void InitializeComponent()
        {
            this.valWidth = new SpinSlider();
            this.valAngle = new SpinSlider();
            this.valAngle2 = new SpinSlider();
            this.valAngle3 = new SpinSlider();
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
            this.valAngle.Text = "Angle V1";
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle.UnitWidth = 26;
            // 
            // valAngle2
            // 
            this.valAngle2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valAngle2.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle2.CaptionWidth = 70;
            this.valAngle2.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valAngle2.FillVisible = true;
            this.valAngle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valAngle2.Format = "0.00";
            this.valAngle2.HardMax = 90F;
            this.valAngle2.HardMin = 0F;
            this.valAngle2.HideDisabledText = true;
            this.valAngle2.Increment = 1F;
            this.valAngle2.Location = new Point(27, 63);
            this.valAngle2.Margin = new Padding(3, 2, 3, 2);
            this.valAngle2.Max = 90F;
            this.valAngle2.MaximumSize = new Size(500, 15);
            this.valAngle2.Min = 0F;
            this.valAngle2.MinimumSize = new Size(30, 15);
            this.valAngle2.Name = "valAngle2";
            this.valAngle2.OverrideMax = true;
            this.valAngle2.Size = new Size(323, 15);
            this.valAngle2.TabIndex = 4;
            this.valAngle2.Text = "Angle V2";
            this.valAngle2.UnitLabel = "°";
            this.valAngle2.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle2.UnitWidth = 26;
            // 
            // valAngle3
            // 
            this.valAngle3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valAngle3.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle3.CaptionWidth = 70;
            this.valAngle3.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valAngle3.FillVisible = true;
            this.valAngle3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valAngle3.Format = "0.00";
            this.valAngle3.HardMax = 90F;
            this.valAngle3.HardMin = 0F;
            this.valAngle3.HideDisabledText = true;
            this.valAngle3.Increment = 1F;
            this.valAngle3.Location = new Point(27, 82);
            this.valAngle3.Margin = new Padding(3, 2, 3, 2);
            this.valAngle3.Max = 90F;
            this.valAngle3.MaximumSize = new Size(500, 15);
            this.valAngle3.Min = 0F;
            this.valAngle3.MinimumSize = new Size(30, 15);
            this.valAngle3.Name = "valAngle3";
            this.valAngle3.OverrideMax = true;
            this.valAngle3.Size = new Size(323, 15);
            this.valAngle3.TabIndex = 5;
            this.valAngle3.Text = "Angle V3+";
            this.valAngle3.UnitLabel = "°";
            this.valAngle3.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle3.UnitWidth = 26;
            // 
            // ZoneTargetParamsVolumetric
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valWidth);
            this.Controls.Add(this.valAngle);
            this.Controls.Add(this.valAngle2);
            this.Controls.Add(this.valAngle3);
            this.Name = "ZoneTargetParamsVolumetric";
            this.Size = new System.Drawing.Size(350, 101);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            // The base call runs before this check, so it still receives a null builder; only the
            // four spinners are skipped.
            if (targetBuilder == null)
                return;

            valWidth.Value = (float)targetBuilder.Width;
            valAngle.Value = (float)targetBuilder.Angle;
            valAngle2.Value = (float)targetBuilder.Angle2;
            // Each builder double narrows to float for its spinner, and the writes in
            // CopyControlsToObject widen them back, so these values keep only float precision.
            valAngle3.Value = (float)targetBuilder.Angle3;
        }

        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            targetBuilder.Width = (double)valWidth.Value;
            targetBuilder.Angle = (double)valAngle.Value;
            targetBuilder.Angle2 = (double)valAngle2.Value;
            targetBuilder.Angle3 = (double)valAngle3.Value;
        }

        /// <summary>
        /// Four 15-pixel sliders stacked from y=25 in 19-pixel steps, plus a margin; unchecked falls back to the checkbox row.
        /// </summary>
        protected override int GetHeight()
        {
            // 101 is the last spinner's top at y=82, plus its 15-pixel height, plus a 4-pixel
            // margin, which is the Size set in InitializeComponent.
            return chkEnable.Checked ? 101 : 21;
        }
    }
}
