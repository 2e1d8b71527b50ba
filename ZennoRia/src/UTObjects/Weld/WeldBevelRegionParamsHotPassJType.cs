/*
 * Edits a J-type hot-pass bevel region. The Region constructor builds the sliders and checkbox,
 * localizes their captions and loads the model into them. After that, each control's change
 * handler writes its value straight into the region and raises the parameter-changed notification.
 * Radius bounds the other two sliders: Height may not exceed it, and Landing may go down to its
 * negative.
 */
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Services;
using System;

namespace ZennoRia.UTObjects.Weld
{
	partial class WeldBevelRegionParamsHotPassJType : WeldBevelRegionParams
	{
		#region Construction
		public WeldBevelRegionParamsHotPassJType()
			: base()
		{
		}

		public WeldBevelRegionParamsHotPassJType(ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType Region)
			: base(Region)
		{
			InitializeComponent();
			valHeight.Text = StaticLocalization.GetLocalizedString("$1187 Height");
			valRadius.Text = StaticLocalization.GetLocalizedString("$1539 Radius");
			chkAutoHeight.Text = StaticLocalization.GetLocalizedString("$1540 Auto-Height");
			valLanding.Text = StaticLocalization.GetLocalizedString("$1541 Landing");
			CopyModelToView();
		}
		#endregion

		#region Functions
		/// <summary>
		/// Bounds are set after the values. A radius of 5 gives Height a maximum of 5 and Landing a
		/// minimum of -5.
		/// </summary>
		private void CopyObjectToControls(ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType Region)
		{
			valRadius.Value = Region.Radius;
			chkAutoHeight.Checked = Region.AutoHeight;
			valHeight.Value = Region.Height;
			valLanding.Value = Region.LandingWidth;
			valHeight.Max = Region.Radius;
			valLanding.Min = -valRadius.Value;
			this.Refresh();
		}

		public override void CopyModelToView()
		{
			// Let the base class make the equivalent calls on its members
			base.CopyModelToView();

			// WeldBevelRegion must be a J-type region, or the cast yields null and the copy throws
			// on its first property read.
			CopyObjectToControls(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType);
		}

		void valHeight_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType).Height = valHeight.Value;
			RaiseParameterChanged();
		}

		void valRadius_Changed(object sender, EventArgs e)
		{
			// Re-tie the Height and Landing bounds to the new radius before the model receives it.
			valHeight.Max = valRadius.Value;
			valLanding.Min = -valRadius.Value;
			this.Refresh();
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType).Radius = valRadius.Value;
			RaiseParameterChanged();
		}

		void valLanding_Changed(object sender, EventArgs e)
		{
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType).LandingWidth = valLanding.Value;
			RaiseParameterChanged();
		}

		void chkAutoHeight_CheckedChanged(object sender, EventArgs e)
		{
			// While auto-height is checked, the manual Height slider is disabled.
			valHeight.Enabled = !chkAutoHeight.Checked;
			(WeldBevelRegion as ZennoRia.UTObjects.Weld.Regions.WeldBevelRegionHotPassJType).AutoHeight = chkAutoHeight.Checked;
			RaiseParameterChanged();
		}
		#endregion

		#region Properties
		public override float MaxHeightValue
		{
			set
			{
				// With a value of 8 and the radius at 5, Radius can now reach 8 while Height stays
				// capped at 5, the current radius.
				valRadius.Max = value;
				valHeight.Max = valRadius.Value;
				this.Refresh();
			}
		}

		#endregion
	}
}
