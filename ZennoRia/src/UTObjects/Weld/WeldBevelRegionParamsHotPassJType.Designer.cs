using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld
{
	partial class WeldBevelRegionParamsHotPassJType
	{
		private void InitializeComponent()
		{
			this.valRadius = new SYTAREX.UI.Graphite.SpinSlider();
			this.chkAutoHeight = new CheckBox();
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
			this.valRadius.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ClassicModeSliderLeft;
			this.valRadius.FillVisible = true;
			this.valRadius.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valRadius.Format = "0.00";
			this.valRadius.Image = null;
			this.valRadius.HardMax = 1E+07F;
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
			this.valRadius.UnitMode = SYTAREX.UI.UnitModes.MetricModeMillimeter;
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
			// valLanding
			// 
			this.valLanding.AllowMouseScrollWheel = false;
			this.valLanding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.valLanding.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valLanding.CaptionWidth = 70;
			this.valLanding.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ClassicModeSliderLeft;
			this.valLanding.FillVisible = true;
			this.valLanding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valLanding.Format = "0.00";
			this.valLanding.Image = null;
			this.valLanding.HardMax = 1E+07F;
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
			this.valLanding.UnitMode = SYTAREX.UI.UnitModes.MetricModeMillimeter;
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
			this.valHeight.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ClassicModeSliderLeft;
			this.valHeight.FillVisible = true;
			this.valHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valHeight.Format = "0.00";
			this.valHeight.Image = null;
			this.valHeight.HardMax = 1E+07F;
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
			this.valHeight.UnitMode = SYTAREX.UI.UnitModes.MetricModeMillimeter;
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
			// WeldBevelRegionParamsHotPassJType
			// 
			this.BackColor = System.Drawing.Color.LavenderBlush;
			this.Controls.Add(this.valRadius);
			this.Controls.Add(this.chkAutoHeight);
			this.Controls.Add(this.valHeight);
			this.Controls.Add(this.valLanding);
			this.Name = "WeldBevelRegionParamsHotPassJType";
			this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
			this.ShowMove = false;
			this.Size = new System.Drawing.Size(350, 98);
			this.Text = "$1542 Hot Pass - J-Type";
			this.Controls.SetChildIndex(this.valLanding, 0);
			this.Controls.SetChildIndex(this.valHeight, 0);
			this.Controls.SetChildIndex(this.chkAutoHeight, 0);
			this.Controls.SetChildIndex(this.valRadius, 0);
			this.Controls.SetChildIndex(this.chkAsymmetric, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private SYTAREX.UI.Graphite.SpinSlider valRadius;
		private SYTAREX.UI.Graphite.SpinSlider valHeight;
		private SYTAREX.UI.Graphite.SpinSlider valLanding;
		private CheckBox chkAutoHeight;
	}
}
