namespace ZennoRia.CalBlock
{
	/// <summary>
	/// One revision of a zonal calibration block, as its report's revision table lists it.
	/// </summary>
	public class RevisionHistory
	{
		public string Description { get; set; }
		public string Author { get; set; }
		public string Date { get; set; }

		public RevisionHistory(string description, string author, string date)
		{
			Description = description;
			Author = author;
			Date = date;
		}
	}
}
