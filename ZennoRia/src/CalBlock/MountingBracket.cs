/*
 * A user control that shows one checkbox and nine millimetre spinners for a ZonalCalBlock's
 * bracket settings and copies values between them and the model. The constructor builds the
 * controls, then CopyModelToControls fills them and CopyControlsToModel writes them back. Both
 * copy methods do nothing when given null.
 */
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.CalBlock
{
    /// <summary>
    /// Edits the calibration block's mounting bracket: whether it is drawn, its hole diameter
    /// and the X/Y positions of its outer and inner walls (outer and inner side of each).
    /// </summary>
    public class MountingBracket : UserControl
    {
        private CheckBox chkEnable;
        /// <summary>
        /// Hole diameter spins between 0.1 and 100 mm; the eight wall positions spin between -100
        /// and 100 mm.
        /// </summary>
        private SpinSlider valHoleDiameter;
        private SpinSlider valOuterOuterX;
        private SpinSlider valOuterOuterY;
        private SpinSlider valOuterInnerX;
        private SpinSlider valOuterInnerY;
        private SpinSlider valInnerOuterX;
        private SpinSlider valInnerOuterY;
        private SpinSlider valInnerInnerX;
        private SpinSlider valInnerInnerY;

        public MountingBracket()
        {
            // Must run first, since both copy methods dereference the control fields it creates.
            InitializeComponent();
        }

        /// <summary>
        /// Spinner rows sit 19 px apart from y = 25 down to y = 177; their tab indexes follow the
        /// same top-to-bottom order after the checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkEnable = new CheckBox();
            this.valHoleDiameter = new SpinSlider();
            this.valOuterOuterX = new SpinSlider();
            this.valOuterOuterY = new SpinSlider();
            this.valOuterInnerX = new SpinSlider();
            this.valOuterInnerY = new SpinSlider();
            this.valInnerOuterX = new SpinSlider();
            this.valInnerOuterY = new SpinSlider();
            this.valInnerInnerX = new SpinSlider();
            this.valInnerInnerY = new SpinSlider();
            this.SuspendLayout();
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new Point(3, 3);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new Size(59, 17);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // valHoleDiameter
            // 
            this.valHoleDiameter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valHoleDiameter.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valHoleDiameter.CaptionWidth = 90;
            this.valHoleDiameter.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valHoleDiameter.FillVisible = true;
            this.valHoleDiameter.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valHoleDiameter.Format = "0.00";
            this.valHoleDiameter.HardMax = 10000000F;
            this.valHoleDiameter.HardMin = -10000000F;
            this.valHoleDiameter.HideDisabledText = true;
            this.valHoleDiameter.Increment = 1F;
            this.valHoleDiameter.Location = new Point(27, 25);
            this.valHoleDiameter.Margin = new Padding(3, 2, 3, 2);
            this.valHoleDiameter.Max = 100F;
            this.valHoleDiameter.MaximumSize = new Size(500, 15);
            this.valHoleDiameter.Min = 0.1F;
            this.valHoleDiameter.MinimumSize = new Size(30, 15);
            this.valHoleDiameter.Name = "valHoleDiameter";
            this.valHoleDiameter.OverrideMax = true;
            this.valHoleDiameter.Size = new Size(323, 15);
            this.valHoleDiameter.TabIndex = 1;
            this.valHoleDiameter.Text = "Hole Diameter";
            this.valHoleDiameter.UnitLabel = "mm";
            this.valHoleDiameter.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valHoleDiameter.UnitWidth = 26;
            // 
            // valOuterOuterX
            // 
            this.valOuterOuterX.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valOuterOuterX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valOuterOuterX.CaptionWidth = 90;
            this.valOuterOuterX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOuterOuterX.FillVisible = true;
            this.valOuterOuterX.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valOuterOuterX.Format = "0.00";
            this.valOuterOuterX.HardMax = 10000000F;
            this.valOuterOuterX.HardMin = -10000000F;
            this.valOuterOuterX.HideDisabledText = true;
            this.valOuterOuterX.Increment = 1F;
            this.valOuterOuterX.Location = new Point(27, 44);
            this.valOuterOuterX.Margin = new Padding(3, 2, 3, 2);
            this.valOuterOuterX.Max = 100F;
            this.valOuterOuterX.MaximumSize = new Size(500, 15);
            this.valOuterOuterX.Min = -100F;
            this.valOuterOuterX.MinimumSize = new Size(30, 15);
            this.valOuterOuterX.Name = "valOuterOuterX";
            this.valOuterOuterX.OverrideMax = true;
            this.valOuterOuterX.Size = new Size(323, 15);
            this.valOuterOuterX.TabIndex = 2;
            this.valOuterOuterX.Text = "Outer Outer X";
            this.valOuterOuterX.UnitLabel = "mm";
            this.valOuterOuterX.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOuterOuterX.UnitWidth = 26;
            // 
            // valOuterOuterY
            // 
            this.valOuterOuterY.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valOuterOuterY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valOuterOuterY.CaptionWidth = 90;
            this.valOuterOuterY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOuterOuterY.FillVisible = true;
            this.valOuterOuterY.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valOuterOuterY.Format = "0.00";
            this.valOuterOuterY.HardMax = 10000000F;
            this.valOuterOuterY.HardMin = -10000000F;
            this.valOuterOuterY.HideDisabledText = true;
            this.valOuterOuterY.Increment = 1F;
            this.valOuterOuterY.Location = new Point(27, 63);
            this.valOuterOuterY.Margin = new Padding(3, 2, 3, 2);
            this.valOuterOuterY.Max = 100F;
            this.valOuterOuterY.MaximumSize = new Size(500, 15);
            this.valOuterOuterY.Min = -100F;
            this.valOuterOuterY.MinimumSize = new Size(30, 15);
            this.valOuterOuterY.Name = "valOuterOuterY";
            this.valOuterOuterY.OverrideMax = true;
            this.valOuterOuterY.Size = new Size(323, 15);
            this.valOuterOuterY.TabIndex = 3;
            this.valOuterOuterY.Text = "Outer Outer Y";
            this.valOuterOuterY.UnitLabel = "mm";
            this.valOuterOuterY.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOuterOuterY.UnitWidth = 26;
            // 
            // valOuterInnerX
            // 
            this.valOuterInnerX.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valOuterInnerX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valOuterInnerX.CaptionWidth = 90;
            this.valOuterInnerX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOuterInnerX.FillVisible = true;
            this.valOuterInnerX.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valOuterInnerX.Format = "0.00";
            this.valOuterInnerX.HardMax = 10000000F;
            this.valOuterInnerX.HardMin = -10000000F;
            this.valOuterInnerX.HideDisabledText = true;
            this.valOuterInnerX.Increment = 1F;
            this.valOuterInnerX.Location = new Point(27, 82);
            this.valOuterInnerX.Margin = new Padding(3, 2, 3, 2);
            this.valOuterInnerX.Max = 100F;
            this.valOuterInnerX.MaximumSize = new Size(500, 15);
            this.valOuterInnerX.Min = -100F;
            this.valOuterInnerX.MinimumSize = new Size(30, 15);
            this.valOuterInnerX.Name = "valOuterInnerX";
            this.valOuterInnerX.OverrideMax = true;
            this.valOuterInnerX.Size = new Size(323, 15);
            this.valOuterInnerX.TabIndex = 4;
            this.valOuterInnerX.Text = "Outer Inner X";
            this.valOuterInnerX.UnitLabel = "mm";
            this.valOuterInnerX.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOuterInnerX.UnitWidth = 26;
            // 
            // valOuterInnerY
            // 
            this.valOuterInnerY.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valOuterInnerY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valOuterInnerY.CaptionWidth = 90;
            this.valOuterInnerY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valOuterInnerY.FillVisible = true;
            this.valOuterInnerY.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valOuterInnerY.Format = "0.00";
            this.valOuterInnerY.HardMax = 10000000F;
            this.valOuterInnerY.HardMin = -10000000F;
            this.valOuterInnerY.HideDisabledText = true;
            this.valOuterInnerY.Increment = 1F;
            this.valOuterInnerY.Location = new Point(27, 101);
            this.valOuterInnerY.Margin = new Padding(3, 2, 3, 2);
            this.valOuterInnerY.Max = 100F;
            this.valOuterInnerY.MaximumSize = new Size(500, 15);
            this.valOuterInnerY.Min = -100F;
            this.valOuterInnerY.MinimumSize = new Size(30, 15);
            this.valOuterInnerY.Name = "valOuterInnerY";
            this.valOuterInnerY.OverrideMax = true;
            this.valOuterInnerY.Size = new Size(323, 15);
            this.valOuterInnerY.TabIndex = 5;
            this.valOuterInnerY.Text = "Outer Inner Y";
            this.valOuterInnerY.UnitLabel = "mm";
            this.valOuterInnerY.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valOuterInnerY.UnitWidth = 26;
            // 
            // valInnerOuterX
            // 
            this.valInnerOuterX.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valInnerOuterX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInnerOuterX.CaptionWidth = 90;
            this.valInnerOuterX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valInnerOuterX.FillVisible = true;
            this.valInnerOuterX.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valInnerOuterX.Format = "0.00";
            this.valInnerOuterX.HardMax = 10000000F;
            this.valInnerOuterX.HardMin = -10000000F;
            this.valInnerOuterX.HideDisabledText = true;
            this.valInnerOuterX.Increment = 1F;
            this.valInnerOuterX.Location = new Point(27, 120);
            this.valInnerOuterX.Margin = new Padding(3, 2, 3, 2);
            this.valInnerOuterX.Max = 100F;
            this.valInnerOuterX.MaximumSize = new Size(500, 15);
            this.valInnerOuterX.Min = -100F;
            this.valInnerOuterX.MinimumSize = new Size(30, 15);
            this.valInnerOuterX.Name = "valInnerOuterX";
            this.valInnerOuterX.OverrideMax = true;
            this.valInnerOuterX.Size = new Size(323, 15);
            this.valInnerOuterX.TabIndex = 6;
            this.valInnerOuterX.Text = "Inner Outer X";
            this.valInnerOuterX.UnitLabel = "mm";
            this.valInnerOuterX.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valInnerOuterX.UnitWidth = 26;
            // 
            // valInnerOuterY
            // 
            this.valInnerOuterY.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valInnerOuterY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInnerOuterY.CaptionWidth = 90;
            this.valInnerOuterY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valInnerOuterY.FillVisible = true;
            this.valInnerOuterY.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valInnerOuterY.Format = "0.00";
            this.valInnerOuterY.HardMax = 10000000F;
            this.valInnerOuterY.HardMin = -10000000F;
            this.valInnerOuterY.HideDisabledText = true;
            this.valInnerOuterY.Increment = 1F;
            this.valInnerOuterY.Location = new Point(27, 139);
            this.valInnerOuterY.Margin = new Padding(3, 2, 3, 2);
            this.valInnerOuterY.Max = 100F;
            this.valInnerOuterY.MaximumSize = new Size(500, 15);
            this.valInnerOuterY.Min = -100F;
            this.valInnerOuterY.MinimumSize = new Size(30, 15);
            this.valInnerOuterY.Name = "valInnerOuterY";
            this.valInnerOuterY.OverrideMax = true;
            this.valInnerOuterY.Size = new Size(323, 15);
            this.valInnerOuterY.TabIndex = 7;
            this.valInnerOuterY.Text = "Inner Outer Y";
            this.valInnerOuterY.UnitLabel = "mm";
            this.valInnerOuterY.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valInnerOuterY.UnitWidth = 26;
            // 
            // valInnerInnerX
            // 
            this.valInnerInnerX.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valInnerInnerX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInnerInnerX.CaptionWidth = 90;
            this.valInnerInnerX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valInnerInnerX.FillVisible = true;
            this.valInnerInnerX.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valInnerInnerX.Format = "0.00";
            this.valInnerInnerX.HardMax = 10000000F;
            this.valInnerInnerX.HardMin = -10000000F;
            this.valInnerInnerX.HideDisabledText = true;
            this.valInnerInnerX.Increment = 1F;
            this.valInnerInnerX.Location = new Point(27, 158);
            this.valInnerInnerX.Margin = new Padding(3, 2, 3, 2);
            this.valInnerInnerX.Max = 100F;
            this.valInnerInnerX.MaximumSize = new Size(500, 15);
            this.valInnerInnerX.Min = -100F;
            this.valInnerInnerX.MinimumSize = new Size(30, 15);
            this.valInnerInnerX.Name = "valInnerInnerX";
            this.valInnerInnerX.OverrideMax = true;
            this.valInnerInnerX.Size = new Size(323, 15);
            this.valInnerInnerX.TabIndex = 8;
            this.valInnerInnerX.Text = "Inner Inner X";
            this.valInnerInnerX.UnitLabel = "mm";
            this.valInnerInnerX.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valInnerInnerX.UnitWidth = 26;
            // 
            // valInnerInnerY
            // 
            this.valInnerInnerY.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))));
            this.valInnerInnerY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInnerInnerY.CaptionWidth = 90;
            this.valInnerInnerY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.NumericSpinner;
            this.valInnerInnerY.FillVisible = true;
            this.valInnerInnerY.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.valInnerInnerY.Format = "0.00";
            this.valInnerInnerY.HardMax = 10000000F;
            this.valInnerInnerY.HardMin = -10000000F;
            this.valInnerInnerY.HideDisabledText = true;
            this.valInnerInnerY.Increment = 1F;
            this.valInnerInnerY.Location = new Point(27, 177);
            this.valInnerInnerY.Margin = new Padding(3, 2, 3, 2);
            this.valInnerInnerY.Max = 100F;
            this.valInnerInnerY.MaximumSize = new Size(500, 15);
            this.valInnerInnerY.Min = -100F;
            this.valInnerInnerY.MinimumSize = new Size(30, 15);
            this.valInnerInnerY.Name = "valInnerInnerY";
            this.valInnerInnerY.OverrideMax = true;
            this.valInnerInnerY.Size = new Size(323, 15);
            this.valInnerInnerY.TabIndex = 9;
            this.valInnerInnerY.Text = "Inner Inner Y";
            this.valInnerInnerY.UnitLabel = "mm";
            this.valInnerInnerY.UnitMode = SYTAREX.UI.UnitModes.Distance;
            this.valInnerInnerY.UnitWidth = 26;
            // 
            // MountingBracket
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.chkEnable);
            this.Controls.Add(this.valHoleDiameter);
            this.Controls.Add(this.valOuterOuterX);
            this.Controls.Add(this.valOuterOuterY);
            this.Controls.Add(this.valOuterInnerX);
            this.Controls.Add(this.valOuterInnerY);
            this.Controls.Add(this.valInnerOuterX);
            this.Controls.Add(this.valInnerOuterY);
            this.Controls.Add(this.valInnerInnerX);
            this.Controls.Add(this.valInnerInnerY);
            this.Name = "MountingBracket";
            this.Size = new System.Drawing.Size(350, 196);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void CopyModelToControls(ZonalCalBlock calBlock)
        {
            if (calBlock == null)
                return;

            chkEnable.Checked = calBlock.BracketEnabled;
            // The model's doubles are narrowed to float, so a round trip can change them: 0.1
            // comes back as 0.10000000149011612.
            valHoleDiameter.Value = (float)calBlock.BracketHoleDiameter;
            valOuterOuterX.Value = (float)calBlock.BracketWOuterOuterX;
            valOuterOuterY.Value = (float)calBlock.BracketWOuterOuterY;
            valOuterInnerX.Value = (float)calBlock.BracketWOuterInnerX;
            valOuterInnerY.Value = (float)calBlock.BracketWOuterInnerY;
            valInnerOuterX.Value = (float)calBlock.BracketWInnerOuterX;
            valInnerOuterY.Value = (float)calBlock.BracketWInnerOuterY;
            valInnerInnerX.Value = (float)calBlock.BracketWInnerInnerX;
            valInnerInnerY.Value = (float)calBlock.BracketWInnerInnerY;
        }

        /// <summary>
        /// Overwrites all ten bracket properties at once, even ones the user did not touch.
        /// </summary>
        public void CopyControlsToModel(ZonalCalBlock calBlock)
        {
            if (calBlock == null)
                return;

            calBlock.BracketEnabled = chkEnable.Checked;
            calBlock.BracketHoleDiameter = (double)valHoleDiameter.Value;
            calBlock.BracketWOuterOuterX = (double)valOuterOuterX.Value;
            calBlock.BracketWOuterOuterY = (double)valOuterOuterY.Value;
            calBlock.BracketWOuterInnerX = (double)valOuterInnerX.Value;
            calBlock.BracketWOuterInnerY = (double)valOuterInnerY.Value;
            calBlock.BracketWInnerOuterX = (double)valInnerOuterX.Value;
            calBlock.BracketWInnerOuterY = (double)valInnerOuterY.Value;
            calBlock.BracketWInnerInnerX = (double)valInnerInnerX.Value;
            calBlock.BracketWInnerInnerY = (double)valInnerInnerY.Value;
        }
    }
}
