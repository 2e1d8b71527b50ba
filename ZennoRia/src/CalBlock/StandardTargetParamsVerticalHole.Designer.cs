namespace ZennoRia.CalBlock
{
    partial class StandardTargetParamsVerticalHole
    {
        private SYTAREX.UI.Graphite.SpinSlider valDiameter;
        private Controls.FactorSpinSlider valDepth;
        private Controls.FactorSpinSlider valY;
        private Controls.FactorSpinSlider valX;
        private SYTAREX.UI.Popups.SuperTooltip tooltip;




        #region Designer Initialization

        private void InitializeComponent()
        {
            this.valX = new ZennoRia.Controls.FactorSpinSlider();
            this.valDiameter = new SYTAREX.UI.Graphite.SpinSlider();
            this.valDepth = new ZennoRia.Controls.FactorSpinSlider();
            this.valY = new ZennoRia.Controls.FactorSpinSlider();
            this.SuspendLayout();
            // 
            // Anchor
            // 
            this.Anchor.AnchorTypes = ZennoRia.Controls.Misc_IU.TargetAnchorTypes.Notch;
            this.Anchor.Location = new System.Drawing.Point(0, 29);
            this.Anchor.MinimumSize = new System.Drawing.Size(23, 23);
            this.Anchor.Size = new System.Drawing.Size(63, 77);
            // 
            // TargetFace
            // 
            this.TargetFace.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.TargetFace.Location = new System.Drawing.Point(0, 105);
            this.TargetFace.ShowMiddle = true;
            // 
            // valX
            // 
            this.valX.AllowMouseScrollWheel = true;
            this.valX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valX.CaptionWidth = 100;
            this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valX.Factor = 0.5F;
            this.valX.FactorMode = ZennoRia.FactorModes.Absolute;
            this.valX.FillVisible = true;
            this.valX.Format = "0.00";
            this.valX.HardMax = 10000000F;
            this.valX.HardMin = -10000000F;
            this.valX.HideDisabledText = false;
            this.valX.Image = null;
            this.valX.Increment = 1F;
            this.valX.Key = null;
            this.valX.Location = new System.Drawing.Point(100, 34);
            this.valX.Margin = new System.Windows.Forms.Padding(2);
            this.valX.Max = 100F;
            this.valX.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valX.Min = 0F;
            this.valX.MinimumSize = new System.Drawing.Size(80, 15);
            this.valX.Name = "valX";
            this.valX.OverrideMax = true;
            this.valX.ScaleValue = 0F;
            this.valX.ShowDisabledValue = true;
            this.valX.Size = new System.Drawing.Size(568, 15);
            this.valX.TabIndex = 4;
            this.valX.Text = "X";
            this.valX.TicSpace = 0F;
            this.valX.UnitLabel = "mm";
            this.valX.UnitMode = SYTAREX.UI.UnitModes.All;
            this.valX.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valX.UnitWidth = 25;
            this.valX.Value = 0F;
            this.valX.ValueCM = 0F;
            this.valX.ValueDM = 0F;
            this.valX.ValueFT = 0F;
            this.valX.ValueIN = 0F;
            this.valX.ValueM = 0F;
            this.valX.ValueMM = 0F;
            this.valX.Changed += new System.EventHandler(this.valX_Changed);
            // 
            // valDiameter
            // 
            this.valDiameter.AllowMouseScrollWheel = true;
            this.valDiameter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valDiameter.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDiameter.CaptionWidth = 100;
            this.valDiameter.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valDiameter.FillVisible = true;
            this.valDiameter.Format = "0.00";
            this.valDiameter.HardMax = 10000000F;
            this.valDiameter.HardMin = 0.001F;
            this.valDiameter.HideDisabledText = false;
            this.valDiameter.Image = null;
            this.valDiameter.Increment = 1F;
            this.valDiameter.Key = null;
            this.valDiameter.Location = new System.Drawing.Point(100, 91);
            this.valDiameter.Margin = new System.Windows.Forms.Padding(2);
            this.valDiameter.Max = 100F;
            this.valDiameter.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valDiameter.Min = 0.001F;
            this.valDiameter.MinimumSize = new System.Drawing.Size(80, 15);
            this.valDiameter.Name = "valDiameter";
            this.valDiameter.OverrideMax = true;
            this.valDiameter.ScaleValue = 0.001F;
            this.valDiameter.ShowDisabledValue = true;
            this.valDiameter.Size = new System.Drawing.Size(568, 15);
            this.valDiameter.TabIndex = 5;
            this.valDiameter.Text = "$1188 Diameter";
            this.valDiameter.TicSpace = 0F;
            this.valDiameter.UnitLabel = "mm";
            this.valDiameter.UnitMode = SYTAREX.UI.UnitModes.All;
            this.valDiameter.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valDiameter.UnitWidth = 25;
            this.valDiameter.Value = 0.001F;
            this.valDiameter.ValueCM = 0.0001F;
            this.valDiameter.ValueDM = 1E-05F;
            this.valDiameter.ValueFT = 3.28084E-06F;
            this.valDiameter.ValueIN = 3.937008E-05F;
            this.valDiameter.ValueM = 1E-06F;
            this.valDiameter.ValueMM = 0.001F;
            this.valDiameter.Changed += new System.EventHandler(this.valWidth_Changed);
            // 
            // valDepth
            // 
            this.valDepth.AllowMouseScrollWheel = true;
            this.valDepth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valDepth.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valDepth.CaptionWidth = 100;
            this.valDepth.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valDepth.Factor = 0.5F;
            this.valDepth.FactorMode = ZennoRia.FactorModes.Absolute;
            this.valDepth.FillVisible = true;
            this.valDepth.Format = "0.00";
            this.valDepth.HardMax = 10000000F;
            this.valDepth.HardMin = 0.001F;
            this.valDepth.HideDisabledText = false;
            this.valDepth.Image = null;
            this.valDepth.Increment = 1F;
            this.valDepth.Key = null;
            this.valDepth.Location = new System.Drawing.Point(100, 72);
            this.valDepth.Margin = new System.Windows.Forms.Padding(2);
            this.valDepth.Max = 100F;
            this.valDepth.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valDepth.Min = 0.001F;
            this.valDepth.MinimumSize = new System.Drawing.Size(80, 15);
            this.valDepth.Name = "valDepth";
            this.valDepth.OverrideMax = true;
            this.valDepth.ScaleValue = 0.001F;
            this.valDepth.ShowDisabledValue = true;
            this.valDepth.Size = new System.Drawing.Size(568, 15);
            this.valDepth.TabIndex = 5;
            this.valDepth.Text = "$1536 Depth";
            this.valDepth.TicSpace = 0F;
            this.valDepth.UnitLabel = "mm";
            this.valDepth.UnitMode = SYTAREX.UI.UnitModes.All;
            this.valDepth.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valDepth.UnitWidth = 25;
            this.valDepth.Value = 0.001F;
            this.valDepth.ValueCM = 0.0001F;
            this.valDepth.ValueDM = 1E-05F;
            this.valDepth.ValueFT = 3.28084E-06F;
            this.valDepth.ValueIN = 3.937008E-05F;
            this.valDepth.ValueM = 1E-06F;
            this.valDepth.ValueMM = 0.001F;
            this.valDepth.Changed += new System.EventHandler(this.valDepth_Changed);
            // 
            // valY
            // 
            this.valY.AllowMouseScrollWheel = true;
            this.valY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valY.CaptionWidth = 100;
            this.valY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valY.Factor = 0.5F;
            this.valY.FactorMode = ZennoRia.FactorModes.Absolute;
            this.valY.FillVisible = true;
            this.valY.Format = "0.00";
            this.valY.HardMax = 10000000F;
            this.valY.HardMin = -10000000F;
            this.valY.HideDisabledText = false;
            this.valY.Image = null;
            this.valY.Increment = 1F;
            this.valY.Key = null;
            this.valY.Location = new System.Drawing.Point(100, 53);
            this.valY.Margin = new System.Windows.Forms.Padding(2);
            this.valY.Max = 100F;
            this.valY.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valY.Min = 0F;
            this.valY.MinimumSize = new System.Drawing.Size(80, 15);
            this.valY.Name = "valY";
            this.valY.OverrideMax = true;
            this.valY.ScaleValue = 0F;
            this.valY.ShowDisabledValue = true;
            this.valY.Size = new System.Drawing.Size(568, 15);
            this.valY.TabIndex = 4;
            this.valY.Text = "Z";
            this.valY.TicSpace = 0F;
            this.valY.UnitLabel = "mm";
            this.valY.UnitMode = SYTAREX.UI.UnitModes.All;
            this.valY.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valY.UnitWidth = 25;
            this.valY.Value = 0F;
            this.valY.ValueCM = 0F;
            this.valY.ValueDM = 0F;
            this.valY.ValueFT = 0F;
            this.valY.ValueIN = 0F;
            this.valY.ValueM = 0F;
            this.valY.ValueMM = 0F;
            this.valY.Changed += new System.EventHandler(this.valY_Changed);
            // 
            // StandardTargetParamsVerticalHole
            // 
            this.Controls.Add(this.valX);
            this.Controls.Add(this.valY);
            this.Controls.Add(this.valDepth);
            this.Controls.Add(this.valDiameter);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "StandardTargetParamsVerticalHole";
            this.Size = new System.Drawing.Size(672, 129);
            this.Controls.SetChildIndex(this.valDiameter, 0);
            this.Controls.SetChildIndex(this.valDepth, 0);
            this.Controls.SetChildIndex(this.valY, 0);
            this.Controls.SetChildIndex(this.TargetFace, 0);
            this.Controls.SetChildIndex(this.Anchor, 0);
            this.Controls.SetChildIndex(this.valX, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
