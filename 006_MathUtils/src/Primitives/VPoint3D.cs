using System;
using System.Globalization;

namespace MathUtils
{
	/// <summary>
	/// Immutable 3D point.
	/// </summary>
	public partial struct VPoint3D : IEquatable<VPoint3D>
	{
		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public VPoint3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static readonly VPoint3D Origin = new VPoint3D(0, 0, 0);
		public static readonly VPoint3D Invalid = new VPoint3D(double.NaN, double.NaN, double.NaN);

		public bool IsValid => !double.IsNaN(X) && !double.IsNaN(Y) && !double.IsNaN(Z);

		public double Distance(VPoint3D p)
		{
			var dx = p.X - X;
			var dy = p.Y - Y;
			var dz = p.Z - Z;
			return Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public VVector3D ToVector() => new VVector3D(X, Y, Z);
		public VPoint2D ToVPoint2DXY() => new VPoint2D(X, Y);
		public VPoint2D ToVPoint2DXZ() => new VPoint2D(X, Z);

		public override string ToString() => string.Join(",", new[] { X, Y, Z }.Select3());

		public bool Equals(VPoint3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
		public override bool Equals(object obj) => obj is VPoint3D p && Equals(p);
		public override int GetHashCode() => (X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode();

		public static bool operator ==(VPoint3D a, VPoint3D b) => a.Equals(b);
		public static bool operator !=(VPoint3D a, VPoint3D b) => !a.Equals(b);

		public static VPoint3D operator +(VPoint3D p, VVector3D v) => new VPoint3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
		public static VPoint3D operator -(VPoint3D p, VVector3D v) => new VPoint3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
		public static VVector3D operator -(VPoint3D a, VPoint3D b) => new VVector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
	}

	internal static class InvariantFormat
	{
		public static string[] Select3(this double[] values)
		{
			var r = new string[values.Length];
			for (int i = 0; i < values.Length; i++) r[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
			return r;
		}
	}
}
