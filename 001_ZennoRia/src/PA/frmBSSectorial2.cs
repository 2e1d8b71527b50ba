namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a sectorial (S-scan) beamset.
	/// </summary>
	public class frmBSSectorial2 : BeamsetPropertiesGridForm
	{
		public frmBSSectorial2()
		{
			Text = "Sectorial Beamset";
		}
	}
}
