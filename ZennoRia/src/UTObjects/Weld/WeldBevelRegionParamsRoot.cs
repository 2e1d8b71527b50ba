/*
 * Edits a root bevel region through Height and Gap Width sliders. The Region constructor builds
 * and localizes them, then loads the model. Each change handler writes one value into the region
 * before raising the parameter-changed notification.
 */
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Services;
using System;

namespace ZennoRia.UTObjects.Weld
{
	partial class WeldBevelRegionParamsRoot : WeldBevelRegionParams
	{
		#region Construction
		public WeldBevelRegionParamsRoot()
			: base()
		{
		}

		public WeldBevelRegionParamsRoot(ZennoRia.UTObjects.Weld.Regions.WeldBevelRegion Region)
			: base(Region)
		{
			InitializeComponent();
			valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
			valGap.Text = StaticLocalization.GetLocalizedString("$1555 Gap Width");
			CopyModelToView();
		}
		#endregion

		#region Functions
		private void CopyObjectToControls(ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionRoot Region)
		{
			valHeight.Value = Region.Height;
			valGap.Value = Region.GapWidth;
		}

		public override void CopyModelToView()
		{
			// Let the base class make the equivalent calls on its members
			base.CopyModelToView();

			// Requires a root region; with any other type the cast yields null, and the copy
			// throws on its first read.
			CopyObjectToControls(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionRoot);
		}

		void valHeight_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionRoot).Height = valHeight.Value;
			RaiseParameterChanged();
		}

		void valGap_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionRoot).GapWidth = valGap.Value;
			RaiseParameterChanged();
		}
		#endregion
		#region Properties
		public override float MaxHeightValue
		{
			set
			{
				// Only Height is capped; Gap Width keeps its designer range of 0 to 100.
				valHeight.Max = value;
				this.Refresh();
			}
		}
		#endregion
	}
}
