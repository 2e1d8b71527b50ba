namespace ZennoRia.UTObjects.Base
{
    partial class ProbeReadoutPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.valSidePosition = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFrontY = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFrontPosition = new SYTAREX.UI.Graphite.SpinSlider();
            this.SuspendLayout();
            // 
            // valSidePosition
            // 
            this.valSidePosition.BackColor = System.Drawing.Color.Transparent;
            this.valSidePosition.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSidePosition.CaptionWidth = 100;
            this.valSidePosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Other;
            this.valSidePosition.FillVisible = true;
            this.valSidePosition.Format = "0.00";
            this.valSidePosition.Image = global::ZennoRia.Properties.Resources.ProbeTopPosition;
            this.valSidePosition.HardMax = 1E+07F;
            this.valSidePosition.HardMin = -1E+07F;
            this.valSidePosition.HideDisabledText = false;
            this.valSidePosition.Increment = 1F;
            this.valSidePosition.Location = new System.Drawing.Point(170, 26);
            this.valSidePosition.Margin = new System.Windows.Forms.Padding(2);
            this.valSidePosition.Max = 100F;
            this.valSidePosition.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valSidePosition.Min = 0F;
            this.valSidePosition.MinimumSize = new System.Drawing.Size(80, 15);
            this.valSidePosition.Name = "valSidePosition";
            this.valSidePosition.OverrideMax = true;
            this.valSidePosition.ScaleValue = 0F;
            this.valSidePosition.Size = new System.Drawing.Size(80, 15);
            this.valSidePosition.TabIndex = 3;
            this.valSidePosition.Text = "spinSlider1";
            this.valSidePosition.TicSpace = 0F;
            this.valSidePosition.UnitLabel = "mm";
            this.valSidePosition.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valSidePosition.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valSidePosition.UnitWidth = 45;
            this.valSidePosition.Value = 0F;
            this.valSidePosition.ValueCM = 0F;
            this.valSidePosition.ValueDM = 0F;
            this.valSidePosition.ValueFT = 0F;
            this.valSidePosition.ValueIN = 0F;
            this.valSidePosition.ValueM = 0F;
            this.valSidePosition.ValueMM = 0F;
            // 
            // valFrontY
            // 
            this.valFrontY.BackColor = System.Drawing.Color.Transparent;
            this.valFrontY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFrontY.CaptionWidth = 100;
            this.valFrontY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Other;
            this.valFrontY.FillVisible = true;
            this.valFrontY.Format = "0.00";
            this.valFrontY.Image = global::ZennoRia.Properties.Resources.ProbePositionElevation;
            this.valFrontY.HardMax = 1E+07F;
            this.valFrontY.HardMin = -1E+07F;
            this.valFrontY.HideDisabledText = false;
            this.valFrontY.Increment = 1F;
            this.valFrontY.Location = new System.Drawing.Point(86, 26);
            this.valFrontY.Margin = new System.Windows.Forms.Padding(2);
            this.valFrontY.Max = 100F;
            this.valFrontY.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valFrontY.Min = 0F;
            this.valFrontY.MinimumSize = new System.Drawing.Size(80, 15);
            this.valFrontY.Name = "valFrontY";
            this.valFrontY.OverrideMax = true;
            this.valFrontY.ScaleValue = 0F;
            this.valFrontY.Size = new System.Drawing.Size(80, 15);
            this.valFrontY.TabIndex = 2;
            this.valFrontY.Text = "spinSlider1";
            this.valFrontY.TicSpace = 0F;
            this.valFrontY.UnitLabel = "mm";
            this.valFrontY.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valFrontY.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valFrontY.UnitWidth = 45;
            this.valFrontY.Value = 0F;
            this.valFrontY.ValueCM = 0F;
            this.valFrontY.ValueDM = 0F;
            this.valFrontY.ValueFT = 0F;
            this.valFrontY.ValueIN = 0F;
            this.valFrontY.ValueM = 0F;
            this.valFrontY.ValueMM = 0F;
            // 
            // valFrontPosition
            // 
            this.valFrontPosition.BackColor = System.Drawing.Color.Transparent;
            this.valFrontPosition.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFrontPosition.CaptionWidth = 100;
            this.valFrontPosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Other;
            this.valFrontPosition.FillVisible = true;
            this.valFrontPosition.Format = "0.00";
            this.valFrontPosition.Image = global::ZennoRia.Properties.Resources.ProbePosition;
            this.valFrontPosition.HardMax = 1E+07F;
            this.valFrontPosition.HardMin = -1E+07F;
            this.valFrontPosition.HideDisabledText = false;
            this.valFrontPosition.Increment = 1F;
            this.valFrontPosition.Location = new System.Drawing.Point(2, 26);
            this.valFrontPosition.Margin = new System.Windows.Forms.Padding(2);
            this.valFrontPosition.Max = 100F;
            this.valFrontPosition.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valFrontPosition.Min = 0F;
            this.valFrontPosition.MinimumSize = new System.Drawing.Size(80, 15);
            this.valFrontPosition.Name = "valFrontPosition";
            this.valFrontPosition.OverrideMax = true;
            this.valFrontPosition.ScaleValue = 0F;
            this.valFrontPosition.Size = new System.Drawing.Size(80, 15);
            this.valFrontPosition.TabIndex = 1;
            this.valFrontPosition.Text = "spinSlider1";
            this.valFrontPosition.TicSpace = 0F;
            this.valFrontPosition.UnitLabel = "mm";
            this.valFrontPosition.UnitMode = SYTAREX.UI.UnitModes.Metric;
            this.valFrontPosition.UnitSystem = SYTAREX.Services.UnitsSystems.Imperial;
            this.valFrontPosition.UnitWidth = 45;
            this.valFrontPosition.Value = 0F;
            this.valFrontPosition.ValueCM = 0F;
            this.valFrontPosition.ValueDM = 0F;
            this.valFrontPosition.ValueFT = 0F;
            this.valFrontPosition.ValueIN = 0F;
            this.valFrontPosition.ValueM = 0F;
            this.valFrontPosition.ValueMM = 0F;
            // 
            // ProbeReadoutPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.valSidePosition);
            this.Controls.Add(this.valFrontY);
            this.Controls.Add(this.valFrontPosition);
            this.Name = "ProbeReadoutPanel";
            this.ResumeLayout(false);

        }

        #endregion

        private SYTAREX.UI.Graphite.SpinSlider valSidePosition;
        private SYTAREX.UI.Graphite.SpinSlider valFrontY;
        private SYTAREX.UI.Graphite.SpinSlider valFrontPosition;
    }
}
