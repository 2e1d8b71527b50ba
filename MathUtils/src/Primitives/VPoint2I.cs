namespace MathUtils
{
	/// <summary>
	/// Integer 2D point (a pixel index); equal when X and Y are equal, so it can key a dictionary.
	/// </summary>
	public struct VPoint2I : System.IEquatable<VPoint2I>
	{
		public int X { get; }
		public int Y { get; }

		public VPoint2I(int x, int y)
		{
			X = x;
			Y = y;
		}

		public bool Equals(VPoint2I other) => X == other.X && Y == other.Y;
		public override bool Equals(object obj) => obj is VPoint2I p && Equals(p);
		public override int GetHashCode() => X * 397 ^ Y;
		public static bool operator ==(VPoint2I a, VPoint2I b) => a.Equals(b);
		public static bool operator !=(VPoint2I a, VPoint2I b) => !a.Equals(b);
		public override string ToString() => $"{X},{Y}";
	}
}
