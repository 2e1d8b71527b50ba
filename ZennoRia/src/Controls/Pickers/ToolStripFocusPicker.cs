namespace ZennoRia
{
	/// <summary>
	/// Picks how a beamset focuses (true depth, projection, half path, none).
	/// </summary>
	public class ToolStripFocusPicker : ToolStripGenericEnumPicker<FocusTypes>
	{
		public ToolStripFocusPicker() : base(FocusTypes.Depth, GalleryConstructor.FocusGallery)
		{
		}

		public FocusTypes FocusType
		{
			get { return CurrValue; }
			set { CurrValue = value; }
		}
	}
}
