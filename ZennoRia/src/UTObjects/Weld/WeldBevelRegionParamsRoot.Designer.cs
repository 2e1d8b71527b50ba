using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld
{
	partial class WeldBevelRegionParamsRoot
	{
		private void InitializeComponent()
		{
			this.valGap = new SYTAREX.UI.Graphite.SpinSlider();
			this.valHeight = new SYTAREX.UI.Graphite.SpinSlider();
			this.SuspendLayout();
			// 
			// valGap
			// 
			this.valGap.AllowMouseScrollWheel = false;
			this.valGap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.valGap.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
			this.valGap.CaptionWidth = 70;
			this.valGap.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.ClassicModeSliderLeft;
			this.valGap.FillVisible = true;
			this.valGap.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valGap.Format = "0.00";
			this.valGap.Image = null;
			this.valGap.HardMax = 1E+07F;
			this.valGap.HardMin = 0F;
			this.valGap.HideDisabledText = false;
			this.valGap.Increment = 1F;
			this.valGap.Key = null;
			this.valGap.Location = new System.Drawing.Point(27, 37);
			this.valGap.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.valGap.Max = 100F;
			this.valGap.MaximumSize = new System.Drawing.Size(500, 15);
			this.valGap.Min = 0F;
			this.valGap.MinimumSize = new System.Drawing.Size(30, 15);
			this.valGap.Name = "valGap";
			this.valGap.OverrideMax = false;
			this.valGap.ScaleValue = 0F;
			this.valGap.ShowDisabledValue = true;
			this.valGap.Size = new System.Drawing.Size(339, 15);
			this.valGap.TabIndex = 1;
			this.valGap.Text = "Gap Width";
			this.valGap.TicSpace = 0F;
			this.valGap.UnitLabel = "mm";
			this.valGap.UnitMode = SYTAREX.UI.UnitModes.MetricModeMillimeter;
			this.valGap.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
			this.valGap.UnitWidth = 45;
			this.valGap.Value = 0F;
			this.valGap.ValueCM = 0F;
			this.valGap.ValueDM = 0F;
			this.valGap.ValueFT = 0F;
			this.valGap.ValueIN = 0F;
			this.valGap.ValueM = 0F;
			this.valGap.ValueMM = 0F;
			this.valGap.Changed += new System.EventHandler(this.valGap_Changed);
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
			// WeldBevelRegionParamsRoot
			// 
			this.BackColor = System.Drawing.Color.Honeydew;
			this.Controls.Add(this.valHeight);
			this.Controls.Add(this.valGap);
			this.Name = "WeldBevelRegionParamsRoot";
			this.Padding = new System.Windows.Forms.Padding(24, 15, 0, 0);
			this.ShowMove = false;
			this.Size = new System.Drawing.Size(350, 58);
			this.Text = "$1554 Root";
			this.Controls.SetChildIndex(this.valGap, 0);
			this.Controls.SetChildIndex(this.valHeight, 0);
			this.Controls.SetChildIndex(this.chkAsymmetric, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private SYTAREX.UI.Graphite.SpinSlider valHeight;
		private SYTAREX.UI.Graphite.SpinSlider valGap;
	}
}
