/*
 * Edits a fill region's height and angle through two spin sliders. The constructor colors the
 * panel, builds the sliders, localizes their captions and loads the region's values. Each slider
 * change writes straight into the WeldBevelRegionFill and calls RaiseParameterChanged.
 */
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
	internal class WeldBevelRegionParamsFill : WeldBevelRegionParams
	{
		private SpinSlider valAngle;
		private SpinSlider valHeight;

		public WeldBevelRegionParamsFill()
		{
		}
		public WeldBevelRegionParamsFill(WeldBevelRegion Region): base(Region)
		{
			BackColor = WeldBevelRegionFill.Color;
			InitializeComponent();
			valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
			valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");
			CopyModelToView();
		}

		private void InitializeComponent()
		{
			valAngle = new SpinSlider();
			valHeight = new SpinSlider();
			SuspendLayout();
			// 
			// valAngle
			// 
			valAngle.AllowMouseScrollWheel = false;
			valAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			valAngle.CaptionAlignment = CaptionAlignments.Left;
			valAngle.CaptionWidth = 70;
			valAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
			valAngle.FillVisible = true;
			valAngle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			valAngle.Format = "0.00";
			valAngle.Image = null;
			valAngle.HardMax = 1E+07F;
			valAngle.HardMin = 0F;
			valAngle.HideDisabledText = false;
			valAngle.Increment = 1F;
			valAngle.Key = null;
			valAngle.Location = new Point(27, 39);
			valAngle.Max = 89F;
			valAngle.MaximumSize = new Size(500, 15);
			valAngle.Min = 0F;
			valAngle.MinimumSize = new Size(30, 15);
			valAngle.Name = "valAngle";
			valAngle.OverrideMax = false;
			valAngle.ScaleValue = 0F;
			valAngle.ShowDisabledValue = true;
			valAngle.Size = new Size(339, 15);
			valAngle.TabIndex = 1;
			valAngle.Text = "Angle";
			valAngle.TicSpace = 0F;
			valAngle.UnitLabel = "°";
			valAngle.UnitMode = UnitModes.Angle;
			valAngle.UnitSystem = UnitsSystems.Metric;
			valAngle.UnitWidth = 45;
			valAngle.Value = 0F;
			valAngle.ValueCM = 0F;
			valAngle.ValueDM = 0F;
			valAngle.ValueFT = 0F;
			valAngle.ValueIN = 0F;
			valAngle.ValueM = 0F;
			valAngle.ValueMM = 0F;
			valAngle.Changed += valAngle_Changed;
			// 
			// valHeight
			// 
			valHeight.AllowMouseScrollWheel = false;
			valHeight.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			valHeight.CaptionAlignment = CaptionAlignments.Left;
			valHeight.CaptionWidth = 70;
			valHeight.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
			valHeight.FillVisible = true;
			valHeight.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			valHeight.Format = "0.00";
			valHeight.Image = null;
			valHeight.HardMax = 1E+07F;
			valHeight.HardMin = 0F;
			valHeight.HideDisabledText = false;
			valHeight.Increment = 1F;
			valHeight.Key = null;
			valHeight.Location = new Point(27, 18);
			valHeight.Max = 100F;
			valHeight.MaximumSize = new Size(500, 15);
			valHeight.Min = 0F;
			valHeight.MinimumSize = new Size(30, 15);
			valHeight.Name = "valHeight";
			valHeight.OverrideMax = false;
			valHeight.ScaleValue = 0F;
			valHeight.ShowDisabledValue = true;
			valHeight.Size = new Size(339, 15);
			valHeight.TabIndex = 0;
			valHeight.Text = "Height";
			valHeight.TicSpace = 0F;
			valHeight.UnitLabel = "mm";
			valHeight.UnitMode = UnitModes.Distance;
			valHeight.UnitSystem = UnitsSystems.Metric;
			valHeight.UnitWidth = 45;
			valHeight.Value = 0F;
			valHeight.ValueCM = 0F;
			valHeight.ValueDM = 0F;
			valHeight.ValueFT = 0F;
			valHeight.ValueIN = 0F;
			valHeight.ValueM = 0F;
			valHeight.ValueMM = 0F;
			valHeight.Changed += valHeight_Changed;
			// 
			// WeldBevelRegionParamsFill
			// 
			BackColor = Color.Azure;
			Controls.Add(valHeight);
			Controls.Add(valAngle);
			Name = "WeldBevelRegionParamsFill";
			Padding = new Padding(24, 15, 0, 0);
			Size = new Size(350, 74);
			Text = "$1537 Fill";
			Controls.SetChildIndex(valAngle, 0);
			Controls.SetChildIndex(valHeight, 0);
			Controls.SetChildIndex(chkAsymmetric, 0);
			ResumeLayout(false);
			PerformLayout();
		}

		private void CopyObjectToControls(WeldBevelRegionFill Region)
		{
			valHeight.Value = Region.Height;
			valAngle.Value = Region.Angle;
		}
		/// <summary>
		/// Refreshes the base panel, then the sliders; the region must be a WeldBevelRegionFill.
		/// </summary>
		public override void CopyModelToView()
		{
			base.CopyModelToView();
			CopyObjectToControls(WeldBevelRegion as WeldBevelRegionFill);
		}
		private void valHeight_Changed(object sender, System.EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionFill).Height = valHeight.Value;
			RaiseParameterChanged();
		}
		private void valAngle_Changed(object sender, System.EventArgs e)
		{
			(WeldBevelRegion as WeldBevelRegionFill).Angle = valAngle.Value;
			RaiseParameterChanged();
		}
		/// <summary>
		/// Only the height slider's upper limit changes; the angle keeps its 0 to 89 range.
		/// </summary>
		public override float MaxHeightValue
		{
			set {
				valHeight.Max = value;
				Refresh();
			}
		}
	}
}
