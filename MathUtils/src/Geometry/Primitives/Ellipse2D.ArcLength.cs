using System;

namespace MathUtils.Geometry.Primitives
{
    /// <summary>
    /// Arc length along the ellipse and back. In the local frame the ellipse is
    /// (a cos u, b sin u) with a = Width / 2 and b = Height / 2, so the length from u = 0 is the
    /// integral of sqrt(a² sin² t + b² cos² t), taken here by Simpson's rule.
    /// </summary>
    public partial class Ellipse2D
    {
        double SpeedAt(double t)
        {
            double a = RectangleRegion.Width / 2.0;
            double b = RectangleRegion.Height / 2.0;
            double s = Math.Sin(t), c = Math.Cos(t);
            return Math.Sqrt(a * a * s * s + b * b * c * c);
        }

        double ArcLength(double u)
        {
            if (u == 0) return 0;
            int n = 2 * Math.Max(8, (int)Math.Ceiling(128 * Math.Abs(u) / Math.PI));
            double h = u / n;
            double sum = SpeedAt(0) + SpeedAt(u);
            for (int i = 1; i < n; i++) sum += (i % 2 == 1 ? 4 : 2) * SpeedAt(i * h);
            return sum * h / 3;
        }

        /// <summary>
        /// Length along the ellipse from u = 0 to u; null stays null.
        /// </summary>
        double? uToLength(double? u) => u.HasValue ? ArcLength(u.Value) : (double?)null;

        /// <summary>
        /// The parameter whose arc length from u = 0 is <paramref name="length"/>, taken round the
        /// ellipse (a length past one turn continues on the next).
        /// </summary>
        double lengthToU(double length)
        {
            double full = ArcLength(Math.PI * 2);
            if (full == 0) return 0;
            double turns = Math.Floor(length / full);
            double rest = length - turns * full;
            // Newton's method on ArcLength(u) = rest, kept inside the bracket [lo, hi].
            double lo = 0, hi = Math.PI * 2;
            double u = rest / full * Math.PI * 2;
            for (int i = 0; i < 50; i++)
            {
                double f = ArcLength(u) - rest;
                if (Math.Abs(f) < 1e-12 * Math.Max(1, full)) break;
                if (f > 0) hi = u; else lo = u;
                double speed = SpeedAt(u);
                double next = speed > 0 ? u - f / speed : (lo + hi) / 2;
                if (next <= lo || next >= hi) next = (lo + hi) / 2;
                u = next;
            }
            return turns * Math.PI * 2 + u;
        }

        public double DistanceFromStart(VPoint2D p) => uToLength(uAtPoint(p)).Value;
    }
}
