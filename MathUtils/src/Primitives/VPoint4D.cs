using System;
using System.Globalization;

namespace MathUtils
{
	/// <summary>
	/// Homogeneous (weighted) point, as held by NURBS control points. ToString gives "X,Y,Z,W" in
	/// invariant culture and Parse reads it back.
	/// </summary>
	public partial struct VPoint4D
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
	}
}
