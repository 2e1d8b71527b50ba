/*
 * Edits a V-type hot-pass bevel region through Height and Angle sliders. The Region constructor
 * builds and localizes them and loads the model. Each slider's change handler then writes its
 * value into the region and raises the parameter-changed notification.
 */
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Services;
using System;

namespace ZennoRia.UTObjects.Weld
{
	partial class WeldBevelRegionParamsHotPassVType : WeldBevelRegionParams
	{
		#region Construction
		public WeldBevelRegionParamsHotPassVType()
			: base()
		{
		}

		public WeldBevelRegionParamsHotPassVType(ZennoRia.UTObjects.Weld.Regions.WeldBevelRegion Region)
			: base(Region)
		{
			InitializeComponent();
			valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
			valAngle.Text = StaticLocalization.GetLocalizedString("$1211 Angle");
			CopyModelToView();
		}
		#endregion

		#region Functions
		private void CopyObjectToControls(ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassVType Region)
		{
			valHeight.Value = Region.Height;
			valAngle.Value = Region.Angle;
		}

		public override void CopyModelToView()
		{
			// Let the base class make the equivalent calls on its members
			base.CopyModelToView();

			// The region must be a V-type one; any other type makes the cast null, and the copy
			// throws on its first read.
			CopyObjectToControls(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassVType);
		}

		void valHeight_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassVType).Height = valHeight.Value;
			RaiseParameterChanged();
		}

		void valAngle_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassVType).Angle = valAngle.Value;
			RaiseParameterChanged();
		}
		#endregion

		#region Properties
		public override float MaxHeightValue
		{
			set
			{
				// The outer limit caps only the Height slider; Angle keeps its own designer range
				// of 0 to 89.
				valHeight.Max = value;
				this.Refresh();
			}
		}
		#endregion
	}
}
