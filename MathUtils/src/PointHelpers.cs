/*
 * Converts double arrays to and from comma-separated quoted values and tests three 2D points for
 * collinearity.
 */
using System;
using System.Linq;

namespace MathUtils
{
    public static class PointHelpers
	{
		public static string ToCSVString(double[] array)
		{
			return String.Join(",", array.Select(x => $"\"{x}\"").ToArray());
		}

		public static double[] FromCSVString(string s)
		{
			if (s == null)
			{
				throw new ArgumentException();
			}
			// Unparsable fields become NaN, so an empty string yields one NaN.
			return s.Split(',').Select(v => Double.TryParse(v.Trim('"'), out double n) ? n : Double.NaN).ToArray();
		}

		public static double[] FromCSVString(string s, int expectedLength)
		{
			var p = FromCSVString(s);
			if (p == null || p.Length != expectedLength)
			{
				throw new ArgumentException();
			}
			return p;
		}

		public static bool ArePointsCollinear(VPoint2D a, VPoint2D b, VPoint2D c, double tolerance = 1e-5)
		{
			// This is twice the signed triangle area, so tolerance bounds area, not distance.
			return Math.Abs(a.X * (b.Y - c.Y) +
						b.X * (c.Y - a.Y) +
						c.X * (a.Y - b.Y)) <= tolerance;
		}
	}
}
