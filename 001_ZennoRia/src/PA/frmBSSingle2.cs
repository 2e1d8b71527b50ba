namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a single-beam beamset.
	/// </summary>
	public class frmBSSingle2 : BeamsetPropertiesGridForm
	{
		public frmBSSingle2()
		{
			Text = "Single Beam";
		}
	}
}
