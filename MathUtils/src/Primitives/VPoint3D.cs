/*
 * Holds an immutable 3D point whose ToString writes "X,Y,Z" with round-trip formatting in
 * invariant culture, so a decimal comma never mixes with the separator.
 */
using System;
using System.Globalization;

namespace MathUtils
{
	/// <summary>
	/// Immutable 3D point.
	/// </summary>
	public partial struct VPoint3D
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

		public override string ToString() => string.Join(",", new[] { X, Y, Z }.Select3());
	}

	internal static class InvariantFormat
	{
		/// <summary>
		/// Formats every entry, whatever the array length; VPoint4D passes four values.
		/// </summary>
		public static string[] Select3(this double[] values)
		{
			var r = new string[values.Length];
			for (int i = 0; i < values.Length; i++) r[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
			return r;
		}
	}
}
