namespace ZennoRia
{
	public partial class frmApplication
	{
		/// <summary>
		/// The view the window hosts, for Program.Main to hand it the command line.
		/// </summary>
		internal BeamToolView View
		{
			get { return viewBeamTool; }
		}
	}
}
