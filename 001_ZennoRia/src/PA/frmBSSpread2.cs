namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a spread (compound S) beamset.
	/// </summary>
	public class frmBSSpread2 : BeamsetPropertiesGridForm
	{
		public frmBSSpread2()
		{
			Text = "Spread Beamset";
		}
	}
}
