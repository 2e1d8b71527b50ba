namespace ZennoRia
{
	/// <summary>
	/// Picks how a beamset's gate is measured (none, half path, true depth).
	/// </summary>
	public class ToolStripGatePicker : ToolStripGenericEnumPicker<GateTypes>
	{
		public ToolStripGatePicker() : base(GateTypes.None, GalleryConstructor.GateGallery)
		{
		}

		public GateTypes GateType
		{
			get { return CurrValue; }
			set { CurrValue = value; }
		}
	}
}
