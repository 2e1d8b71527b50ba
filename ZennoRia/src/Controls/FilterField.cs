namespace ZennoRia.Controls
{
	/// <summary>
	/// A catalog column the table list can be filtered on.
	/// </summary>
	public class FilterField
	{
		public string Name;
		public SYTAREX.UI.FieldTypes Type;

		public FilterField(string Name, SYTAREX.UI.FieldTypes Type)
		{
			this.Name = Name;
			this.Type = Type;
		}
	}
}
