using System;

namespace MathUtils
{
	/// <summary>
	/// Immutable 2D vector. Left and Right are the quarter turns counter-clockwise and clockwise;
	/// CrossProductZ(a, b) is positive when b lies counter-clockwise of a.
	/// </summary>
	public partial struct VVector2D : IEquatable<VVector2D>
	{
		public double X { get; }
		public double Y { get; }

		public VVector2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public static readonly VVector2D XHat = new VVector2D(1, 0);
		public static readonly VVector2D YHat = new VVector2D(0, 1);
		public static readonly VVector2D Invalid = new VVector2D(double.NaN, double.NaN);

		public bool IsValid => !double.IsNaN(X) && !double.IsNaN(Y);

		public double LengthSquared => X * X + Y * Y;
		public double Length => Math.Sqrt(LengthSquared);

		/// <summary>
		/// Unit vector in the same direction; a zero vector gives NaN components.
		/// </summary>
		public VVector2D Normalized()
		{
			var l = Length;
			return new VVector2D(X / l, Y / l);
		}

		public VVector2D Reversed() => new VVector2D(-X, -Y);

		/// <summary>
		/// This vector, reversed when it points against <paramref name="v"/> (negative dot).
		/// </summary>
		public VVector2D ReversedRelativeTo(VVector2D v) => Dot(v) < 0 ? Reversed() : this;

		public VVector2D Left => new VVector2D(-Y, X);
		public VVector2D Right => new VVector2D(Y, -X);

		/// <summary>
		/// Direction measured counter-clockwise from +X, in (-180, 180] degrees.
		/// </summary>
		public Angle Angle => Angle.FromRadians(Math.Atan2(Y, X));

		/// <summary>
		/// Distance between the tips of the two vectors, as positions.
		/// </summary>
		public double Distance(VVector2D v) => (this - v).Length;

		public double Dot(VVector2D v) => X * v.X + Y * v.Y;
		public static double Dot(VVector2D a, VVector2D b) => a.X * b.X + a.Y * b.Y;

		public static double CrossProductZ(VVector2D a, VVector2D b) => a.X * b.Y - a.Y * b.X;

		/// <summary>
		/// Unsigned angle between two vectors, 0 to 180 degrees.
		/// </summary>
		public static Angle AngleBetween(VVector2D a, VVector2D b)
		{
			var c = Dot(a, b) / (a.Length * b.Length);
			if (c > 1) c = 1;
			if (c < -1) c = -1;
			return Angle.FromRadians(Math.Acos(c));
		}

		public static VVector2D UnitVectorAtAngle(Angle angle) => new VVector2D(Math.Cos(angle.Radians), Math.Sin(angle.Radians));

		public VVector2D Transformed(Transformation2D xform)
		{
			var x = X;
			var y = Y;
			xform.TransformVector(ref x, ref y);
			return new VVector2D(x, y);
		}

		public VPoint2D ToPoint() => new VPoint2D(X, Y);

		public override string ToString() => $"{X},{Y}";

		public bool Equals(VVector2D other) => X.Equals(other.X) && Y.Equals(other.Y);
		public override bool Equals(object obj) => obj is VVector2D v && Equals(v);
		public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();

		public static bool operator ==(VVector2D a, VVector2D b) => a.Equals(b);
		public static bool operator !=(VVector2D a, VVector2D b) => !a.Equals(b);

		public static VVector2D operator +(VVector2D a, VVector2D b) => new VVector2D(a.X + b.X, a.Y + b.Y);
		public static VVector2D operator -(VVector2D a, VVector2D b) => new VVector2D(a.X - b.X, a.Y - b.Y);
		public static VVector2D operator -(VVector2D a) => new VVector2D(-a.X, -a.Y);
		public static VVector2D operator *(VVector2D a, double s) => new VVector2D(a.X * s, a.Y * s);
		public static VVector2D operator *(double s, VVector2D a) => new VVector2D(a.X * s, a.Y * s);
		public static VVector2D operator /(VVector2D a, double s) => new VVector2D(a.X / s, a.Y / s);
	}
}
