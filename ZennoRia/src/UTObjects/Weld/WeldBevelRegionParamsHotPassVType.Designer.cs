using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld
{
	partial class WeldBevelRegionParamsHotPassVType
	{
		private void InitializeComponent()
		{
			this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
			this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
			this.SuspendLayout();
			// 
			// valAngle
			// 
			this.valAngle.AllowMouseScrollWheel = false;
			this.valAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valAngle.CaptionWidth = 70;
			this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ClassicModeSliderLeft;
			this.valAngle.FillVisible = true;
			this.valAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valAngle.Format = "0.00";
			this.valAngle.Image = null;
			this.valAngle.HardMax = 1E+07F;
			this.valAngle.HardMin = 0F;
			this.valAngle.HideDisabledText = false;
			this.valAngle.Increment = 1F;
			this.valAngle.Key = null;
			this.valAngle.Location = new System.Drawing.Point(27, 37);
			this.valAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valAngle.Max = 89F;
			this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
			this.valAngle.Min = 0F;
			this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
			this.valAngle.Name = "valAngle";
			this.valAngle.OverrideMax = false;
			this.valAngle.ScaleValue = 0F;
			this.valAngle.ShowDisabledValue = true;
			this.valAngle.Size = new System.Drawing.Size(339, 15);
			this.valAngle.TabIndex = 1;
			this.valAngle.Text = "Angle";
			this.valAngle.TicSpace = 0F;
			this.valAngle.UnitLabel = "°";
			this.valAngle.UnitMode = SYTAREX.UI.UnitModes.SpecifiedUnit;
			this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valAngle.UnitWidth = 45;
			this.valAngle.Value = 0F;
			this.valAngle.ValueCM = 0F;
			this.valAngle.ValueDM = 0F;
			this.valAngle.ValueFT = 0F;
			this.valAngle.ValueIN = 0F;
			this.valAngle.ValueM = 0F;
			this.valAngle.ValueMM = 0F;
			this.valAngle.Changed += new System.EventHandler(this.valAngle_Changed);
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
			this.valHeight.HardMin = 0F;
			this.valHeight.HideDisabledText = false;
			this.valHeight.Increment = 1F;
			this.valHeight.Key = null;
			this.valHeight.Location = new System.Drawing.Point(27, 18);
			this.valHeight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valHeight.Max = 100F;
			this.valHeight.MaximumSize = new System.Drawing.Size(500, 15);
			this.valHeight.Min = 0F;
			this.valHeight.MinimumSize = new System.Drawing.Size(30, 15);
			this.valHeight.Name = "valHeight";
			this.valHeight.OverrideMax = false;
			this.valHeight.ScaleValue = 0F;
			this.valHeight.ShowDisabledValue = true;
			this.valHeight.Size = new System.Drawing.Size(339, 15);
			this.valHeight.TabIndex = 0;
			this.valHeight.Text = "Height";
			this.valHeight.TicSpace = 0F;
			this.valHeight.UnitLabel = "mm";
			this.valHeight.UnitMode = SYTAREX.UI.UnitModes.MetricModeMillimeter;
			this.valHeight.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valHeight.UnitWidth = 45;
			this.valHeight.Value = 0F;
			this.valHeight.ValueCM = 0F;
			this.valHeight.ValueDM = 0F;
			this.valHeight.ValueFT = 0F;
			this.valHeight.ValueIN = 0F;
			this.valHeight.ValueM = 0F;
			this.valHeight.ValueMM = 0F;
			this.valHeight.Changed += new System.EventHandler(this.valHeight_Changed);
			// 
			// WeldBevelRegionParamsHotPassVType
			// 
			this.BackColor = System.Drawing.Color.LavenderBlush;
			this.Controls.Add(this.valHeight);
			this.Controls.Add(this.valAngle);
			this.Name = "WeldBevelRegionParamsHotPassVType";
			this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
			this.ShowMove = false;
			this.Size = new System.Drawing.Size(350, 57);
			this.Text = "$1543 Hot Pass - V-Type";
			this.Controls.SetChildIndex(this.valAngle, 0);
			this.Controls.SetChildIndex(this.valHeight, 0);
			this.Controls.SetChildIndex(this.chkAsymmetric, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private SYTAREX.UI.Graphite.SpinSlider valHeight;
		private SYTAREX.UI.Graphite.SpinSlider valAngle;
	}
}
