using System;

namespace MathUtils
{
	/// <summary>
	/// Immutable 3D vector.
	/// </summary>
	public partial struct VVector3D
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

		public VVector3D Reversed() => new VVector3D(-X, -Y, -Z);

		public double Dot(VVector3D v) => X * v.X + Y * v.Y + Z * v.Z;

		/// <summary>
		/// This vector, reversed when it points against <paramref name="v"/> (negative dot).
		/// </summary>
		public VVector3D ReversedRelativeTo(VVector3D v) => Dot(v) < 0 ? Reversed() : this;

		public override string ToString() => $"{X},{Y},{Z}";
	}
}
