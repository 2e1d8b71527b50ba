using System;

namespace MathUtils
{
	/// <summary>
	/// Immutable 3D vector.
	/// </summary>
	public partial struct VVector3D : IEquatable<VVector3D>
	{
		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public VVector3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static readonly VVector3D Invalid = new VVector3D(double.NaN, double.NaN, double.NaN);

		public bool IsValid => !double.IsNaN(X) && !double.IsNaN(Y) && !double.IsNaN(Z);

		public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

		/// <summary>
		/// Unit vector in the same direction; a zero vector gives NaN components.
		/// </summary>
		public VVector3D Normalized()
		{
			var l = Length;
			return new VVector3D(X / l, Y / l, Z / l);
		}

		public VVector3D Reversed() => new VVector3D(-X, -Y, -Z);

		public double Dot(VVector3D v) => X * v.X + Y * v.Y + Z * v.Z;
		public static double Dot(VVector3D a, VVector3D b) => a.Dot(b);

		public static VVector3D Cross(VVector3D a, VVector3D b) =>
			new VVector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

		/// <summary>
		/// This vector, reversed when it points against <paramref name="v"/> (negative dot).
		/// </summary>
		public VVector3D ReversedRelativeTo(VVector3D v) => Dot(v) < 0 ? Reversed() : this;

		public override string ToString() => $"{X},{Y},{Z}";

		public bool Equals(VVector3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
		public override bool Equals(object obj) => obj is VVector3D v && Equals(v);
		public override int GetHashCode() => (X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode();

		public static bool operator ==(VVector3D a, VVector3D b) => a.Equals(b);
		public static bool operator !=(VVector3D a, VVector3D b) => !a.Equals(b);

		public static VVector3D operator +(VVector3D a, VVector3D b) => new VVector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		public static VVector3D operator -(VVector3D a, VVector3D b) => new VVector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		public static VVector3D operator -(VVector3D a) => a.Reversed();
		public static VVector3D operator *(VVector3D a, double s) => new VVector3D(a.X * s, a.Y * s, a.Z * s);
		public static VVector3D operator *(double s, VVector3D a) => a * s;
	}
}
