using System;
using System.Globalization;
using Newtonsoft.Json;

namespace MathUtils
{
	/// <summary>
	/// Immutable 2D point. Invalid is (NaN, NaN); ToString gives "X,Y" in invariant culture and
	/// TryParse reads it back. JSON (the regression values) reads X and Y back through the constructor.
	/// </summary>
	public partial struct VPoint2D : IEquatable<VPoint2D>
	{
		public double X { get; }
		public double Y { get; }

		[JsonConstructor]
		public VPoint2D(double x, double y)
		{
			X = x;
			Y = y;
		}

		public static readonly VPoint2D Origin = new VPoint2D(0, 0);
		public static readonly VPoint2D Invalid = new VPoint2D(double.NaN, double.NaN);

		public bool IsValid => !double.IsNaN(X) && !double.IsNaN(Y);

		public double Distance(VPoint2D p)
		{
			var dx = p.X - X;
			var dy = p.Y - Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		public VVector2D ToVector() => new VVector2D(X, Y);

		public VPoint2D Transformed(Transformation2D xform) => xform.Transformed(this);

		public VPoint2D WithX(double x) => new VPoint2D(x, Y);
		public VPoint2D WithY(double y) => new VPoint2D(X, y);

		public (double X, double Y) ToValueTuple() => (X, Y);

		public override string ToString() => X.ToString("R", CultureInfo.InvariantCulture) + "," + Y.ToString("R", CultureInfo.InvariantCulture);

		/// <summary>
		/// Reads "X,Y" as written by ToString; on failure <paramref name="p"/> keeps its value.
		/// </summary>
		public static bool TryParse(string s, ref VPoint2D p)
		{
			if (string.IsNullOrEmpty(s)) return false;
			var parts = s.Split(',');
			if (parts.Length != 2) return false;
			if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)) return false;
			if (!double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y)) return false;
			p = new VPoint2D(x, y);
			return true;
		}

		public bool Equals(VPoint2D other) => X.Equals(other.X) && Y.Equals(other.Y);
		public override bool Equals(object obj) => obj is VPoint2D p && Equals(p);
		public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();

		public static bool operator ==(VPoint2D a, VPoint2D b) => a.Equals(b);
		public static bool operator !=(VPoint2D a, VPoint2D b) => !a.Equals(b);

		public static VPoint2D operator +(VPoint2D p, VVector2D v) => new VPoint2D(p.X + v.X, p.Y + v.Y);
		public static VPoint2D operator +(VVector2D v, VPoint2D p) => new VPoint2D(p.X + v.X, p.Y + v.Y);
		/// <summary>
		/// Adds the coordinates, as for a point shifted by an offset given as a point.
		/// </summary>
		public static VPoint2D operator +(VPoint2D a, VPoint2D b) => new VPoint2D(a.X + b.X, a.Y + b.Y);
		public static VPoint2D operator /(VPoint2D p, double s) => new VPoint2D(p.X / s, p.Y / s);
		public static VPoint2D operator -(VPoint2D p, VVector2D v) => new VPoint2D(p.X - v.X, p.Y - v.Y);
		public static VVector2D operator -(VPoint2D a, VPoint2D b) => new VVector2D(a.X - b.X, a.Y - b.Y);
	}
}
