using System;
using System.Globalization;

namespace MathUtils
{
	/// <summary>
	/// Homogeneous (weighted) point, as held by NURBS control points. ToString gives "X,Y,Z,W" in
	/// invariant culture and Parse reads it back.
	/// </summary>
	public partial struct VPoint4D : IEquatable<VPoint4D>
	{
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public double W { get; }

		public VPoint4D(double x, double y, double z, double w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public override string ToString() => string.Join(",", new[] { X, Y, Z, W }.Select3());

		public static VPoint4D Parse(string s)
		{
			var parts = s.Split(',');
			if (parts.Length != 4) throw new FormatException("VPoint4D needs four comma separated values: " + s);
			var v = new double[4];
			for (int i = 0; i < 4; i++) v[i] = double.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
			return new VPoint4D(v[0], v[1], v[2], v[3]);
		}

		public bool Equals(VPoint4D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z) && W.Equals(other.W);
		public override bool Equals(object obj) => obj is VPoint4D p && Equals(p);
		public override int GetHashCode() => ((X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode()) * 397 ^ W.GetHashCode();
	}
}
