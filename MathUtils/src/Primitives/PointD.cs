namespace MathUtils
{
	/// <summary>
	/// Mutable pair of doubles (x and y of a data point, a gradient...); equal when X and Y are
	/// equal.
	/// </summary>
	public struct PointD
	{
		public double X { get; set; }
		public double Y { get; set; }

		public PointD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public override string ToString() => $"{X},{Y}";
	}
}
