/*
 * Edits a zone target's notch length and depth through two spinners: CopyObjectToControls loads
 * them from a ZoneTargetBuilder's Length and Depth, CopyControlsToObject writes them back, and a
 * Changed event on either spinner goes to RaiseParameterChanged; no spinner here maps to the
 * builder's Width.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Settings of a notch whose width is set by the block (the wall-thickness strip): its length and depth.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class ZoneTargetParamsNotchNoWidth : ZoneTargetParams
    {
        private SpinSlider valLength;
        private SpinSlider valDepth;

        public ZoneTargetParamsNotchNoWidth()
        {
            InitializeComponent();
            valLength.Changed += RaiseParameterChanged;
            valDepth.Changed += RaiseParameterChanged;
        }

        private void InitializeComponent()
        {
            this.valLength = new SpinSlider();
            this.valDepth = new SpinSlider();
            this.SuspendLayout();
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
            this.valLength.Location = new Point(27, 25);
            this.valLength.Margin = new Padding(3, 2, 3, 2);
            this.valLength.Max = 100F;
            this.valLength.MaximumSize = new Size(500, 15);
            this.valLength.Min = 0.1F;
            this.valLength.MinimumSize = new Size(30, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.Size = new Size(323, 15);
            this.valLength.TabIndex = 2;
            this.valLength.Text = "$1184 Length";
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valLength.UnitWidth = 26;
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
            // ZoneTargetParamsNotchNoWidth
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.valLength);
            this.Controls.Add(this.valDepth);
            this.Name = "ZoneTargetParamsNotchNoWidth";
            this.Size = new System.Drawing.Size(350, 63);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void CopyObjectToControls(ZoneTargetBuilder targetBuilder)
        {
            base.CopyObjectToControls(targetBuilder);

            if (targetBuilder == null)
                return;

            // Builder doubles narrow to float here and widen back in CopyControlsToObject, so a
            // round trip keeps only float precision.
            valLength.Value = (float)targetBuilder.Length;
            valDepth.Value = (float)targetBuilder.Depth;
        }

        public override void CopyControlsToObject(ZoneTargetBuilder targetBuilder)
        {
            base.CopyControlsToObject(targetBuilder);

            if (targetBuilder == null)
                return;

            targetBuilder.Length = (double)valLength.Value;
            targetBuilder.Depth = (double)valDepth.Value;
        }

        /// <summary>
        /// Two 15-pixel sliders stacked from y=25 in 19-pixel steps, plus a margin; unchecked falls back to the checkbox row.
        /// </summary>
        protected override int GetHeight()
        {
            // 63 is the depth spinner's top at y=44, plus its 15-pixel height, plus a 4-pixel
            // margin, which is the same as the Size set in InitializeComponent.
            return chkEnable.Checked ? 63 : 21;
        }
    }
}
