namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a reference beamset.
	/// </summary>
	public class frmBSReference : BeamsetPropertiesGridForm
	{
		public frmBSReference()
		{
			Text = "Reference Beamset";
		}
	}
}
