// Stand-in for the devDept CAD library (devDept.Geometry points and vectors), written from the callers.
using System;
using System.Globalization;

namespace devDept.Geometry
{
    public class Point2D
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2D() { }
        public Point2D(double x, double y) { X = x; Y = y; }

        public double DistanceTo(Point2D other) { double dx = other.X - X, dy = other.Y - Y; return Math.Sqrt(dx * dx + dy * dy); }
        public double[] ToArray() => new[] { X, Y };
        public virtual object Clone() => new Point2D(X, Y);

        public static Point2D operator +(Point2D a, Point2D b) => new Point2D(a.X + b.X, a.Y + b.Y);
        public static Vector2D operator -(Point2D a, Point2D b) => new Vector2D(a.X - b.X, a.Y - b.Y);
        public static Point2D operator *(Point2D a, double s) => new Point2D(a.X * s, a.Y * s);
        public static Point2D operator *(double s, Point2D a) => new Point2D(a.X * s, a.Y * s);
        public static Point2D operator /(Point2D a, double s) => new Point2D(a.X / s, a.Y / s);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}, {1}", X, Y);
    }

    public class Vector2D : Point2D
    {
        public Vector2D(double x, double y) : base(x, y) { }

        public override object Clone() => new Vector2D(X, Y);
    }

    /// <summary>A 3-D point; it is also a Point2D (its X and Y).</summary>
    public class Point3D : Point2D
    {
        public double Z { get; set; }

        public Point3D() { }
        public Point3D(double x, double y) : base(x, y) { }
        public Point3D(double x, double y, double z) : base(x, y) { Z = z; }

        /// <summary>A new point at 0,0,0 on every call (callers may change it).</summary>
        public static Point3D Origin => new Point3D(0, 0, 0);

        public double DistanceTo(Point3D other)
        {
            double dx = other.X - X, dy = other.Y - Y, dz = other.Z - Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>Signed distance from the plane (positive on its normal's side).</summary>
        public double DistanceTo(Plane plane) => plane.DistanceTo(this);

        public override object Clone() => new Point3D(X, Y, Z);

        /// <summary>Moves this point by the transformation (rotation, scale and translation).</summary>
        public virtual void TransformBy(Transformation t)
        {
            var m = t.Matrix;
            double x = X, y = Y, z = Z;
            double w = m[3, 0] * x + m[3, 1] * y + m[3, 2] * z + m[3, 3];
            if (w == 0) w = 1;
            X = (m[0, 0] * x + m[0, 1] * y + m[0, 2] * z + m[0, 3]) / w;
            Y = (m[1, 0] * x + m[1, 1] * y + m[1, 2] * z + m[1, 3]) / w;
            Z = (m[2, 0] * x + m[2, 1] * y + m[2, 2] * z + m[2, 3]) / w;
        }

        public bool IsValid() => !(double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Z) || double.IsInfinity(X) || double.IsInfinity(Y) || double.IsInfinity(Z));

        public static Point3D operator +(Point3D a, Point3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3D operator +(Point3D a, Vector3D b) => new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3D operator -(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3D operator -(Point3D a, Vector3D b) => new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3D operator -(Point3D a) => new Point3D(-a.X, -a.Y, -a.Z);
        public static Point3D operator /(Point3D a, double s) => new Point3D(a.X / s, a.Y / s, a.Z / s);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", X, Y, Z);
    }

    public class Vector3D : Point3D
    {
        public Vector3D() { }
        public Vector3D(double x, double y) : base(x, y, 0) { }
        public Vector3D(double x, double y, double z) : base(x, y, z) { }
        /// <summary>The vector from one point to another.</summary>
        public Vector3D(Point3D from, Point3D to) : base(to.X - from.X, to.Y - from.Y, to.Z - from.Z) { }

        /// <summary>The unit normal of the triangle p1, p2, p3 (right-handed: (p2 - p1) x (p3 - p1)).</summary>
        public Vector3D(Point3D p1, Point3D p2, Point3D p3)
        {
            var n = Cross(new Vector3D(p1, p2), new Vector3D(p1, p3));
            n.Normalize();
            X = n.X; Y = n.Y; Z = n.Z;
        }

        public static Vector3D AxisX => new Vector3D(1, 0, 0);
        public static Vector3D AxisY => new Vector3D(0, 1, 0);
        public static Vector3D AxisZ => new Vector3D(0, 0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double LengthSquared => X * X + Y * Y + Z * Z;
        public bool IsZero => X == 0 && Y == 0 && Z == 0;

        /// <summary>Makes this vector unit length; false (and unchanged) for the zero vector.</summary>
        public bool Normalize()
        {
            double l = Length;
            if (l == 0) return false;
            X /= l; Y /= l; Z /= l;
            return true;
        }

        public void Negate() { X = -X; Y = -Y; Z = -Z; }

        public override object Clone() => new Vector3D(X, Y, Z);

        /// <summary>Turns this vector by the rotation and scale part of the transformation (no translation).</summary>
        public override void TransformBy(Transformation t)
        {
            var m = t.Matrix;
            double x = X, y = Y, z = Z;
            X = m[0, 0] * x + m[0, 1] * y + m[0, 2] * z;
            Y = m[1, 0] * x + m[1, 1] * y + m[1, 2] * z;
            Z = m[2, 0] * x + m[2, 1] * y + m[2, 2] * z;
        }

        /// <summary>Sets this vector to a unit vector perpendicular to the given one.</summary>
        public void PerpendicularTo(Vector3D v)
        {
            // cross with the axis least aligned with v
            double ax = Math.Abs(v.X), ay = Math.Abs(v.Y), az = Math.Abs(v.Z);
            Vector3D other = ax <= ay && ax <= az ? AxisX : ay <= az ? AxisY : AxisZ;
            var p = Cross(v, other);
            p.Normalize();
            X = p.X; Y = p.Y; Z = p.Z;
        }

        public double Dot(Vector3D v) => X * v.X + Y * v.Y + Z * v.Z;
        public static double Dot(Vector3D a, Vector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static Vector3D Cross(Vector3D a, Vector3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static Vector3D Subtract(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        /// <summary>The angle between two vectors, in radians (0..PI).</summary>
        public static double AngleBetween(Vector3D a, Vector3D b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0 || lb == 0) return 0;
            // atan2 of |a x b| and a.b keeps precision near 0 and PI
            return Math.Atan2(Cross(a, b).Length, Dot(a, b));
        }

        public static bool AreParallel(Vector3D a, Vector3D b) => AreParallel(a, b, 1e-6);
        /// <summary>True when the angle between the lines of a and b is within the tolerance (radians).</summary>
        public static bool AreParallel(Vector3D a, Vector3D b, double angularTolerance)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0 || lb == 0) return false;
            double s = Cross(a, b).Length / (la * lb);
            return Math.Asin(Math.Min(1, s)) <= angularTolerance;
        }

        public static bool AreOrthogonal(Vector3D a, Vector3D b)
        {
            double la = a.Length, lb = b.Length;
            if (la == 0 || lb == 0) return false;
            return Math.Abs(Dot(a, b) / (la * lb)) <= 1e-6;
        }

        public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3D operator -(Vector3D a) => new Vector3D(-a.X, -a.Y, -a.Z);
        public static Vector3D operator *(Vector3D a, double s) => new Vector3D(a.X * s, a.Y * s, a.Z * s);
        public static Vector3D operator *(double s, Vector3D a) => new Vector3D(a.X * s, a.Y * s, a.Z * s);
        public static Vector3D operator /(Vector3D a, double s) => new Vector3D(a.X / s, a.Y / s, a.Z / s);
        /// <summary>Dot product.</summary>
        public static double operator *(Vector3D a, Vector3D b) => Dot(a, b);
    }

    public class Point4D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }

        public Point4D(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", X, Y, Z, W);
    }

    public class Quaternion
    {
        public double X, Y, Z, W;
        public Quaternion(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }
    }

    public static class Utility
    {
        public static double DegToRad(double degrees) => degrees * Math.PI / 180.0;
    }

    /// <summary>Declared so that `using static devDept.Geometry.MathExtensions` resolves; no member is called.</summary>
    public static class MathExtensions { }
}
