// Stand-in for the devDept CAD library (devDept.Geometry plane, segments, interval), written from the callers.
using System;

namespace devDept.Geometry
{
    /// <summary>The plane equation X*x + Y*y + Z*z + D = 0 with (X,Y,Z) the unit normal.</summary>
    public class PlaneEquation : Vector3D
    {
        public double D { get; set; }

        public PlaneEquation(double a, double b, double c, double d) : base(a, b, c) { D = d; }

        /// <summary>The unit normal of the equation.</summary>
        public Vector3D Normalized()
        {
            var n = new Vector3D(X, Y, Z);
            n.Normalize();
            return n;
        }

        public override object Clone() => new PlaneEquation(X, Y, Z, D);
    }

    /// <summary>A plane with an origin and a right-handed frame of unit axes; AxisZ is the normal.</summary>
    public class Plane
    {
        public Point3D Origin { get; private set; }
        public Vector3D AxisX { get; private set; }
        public Vector3D AxisY { get; private set; }
        public Vector3D AxisZ { get; private set; }

        public static Plane XY => new Plane(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY);
        public static Plane ZX => new Plane(Point3D.Origin, Vector3D.AxisZ, Vector3D.AxisX);

        /// <summary>The XY plane.</summary>
        public Plane() : this(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY) { }

        /// <summary>The plane through the origin with the given normal.</summary>
        public Plane(Vector3D normal) : this(Point3D.Origin, normal) { }

        /// <summary>The plane through a point with the given normal; the in-plane axes follow the arbitrary-axis rule.</summary>
        public Plane(Point3D origin, Vector3D normal)
        {
            var z = (Vector3D)normal.Clone();
            if (!z.Normalize()) throw new ArgumentException("The plane normal has zero length.");
            const double limit = 1.0 / 64.0;
            Vector3D x = Math.Abs(z.X) < limit && Math.Abs(z.Y) < limit ? Vector3D.Cross(Vector3D.AxisY, z) : Vector3D.Cross(Vector3D.AxisZ, z);
            x.Normalize();
            var y = Vector3D.Cross(z, x);
            y.Normalize();
            Set(origin, x, y, z);
        }

        /// <summary>The plane through a point spanned by two directions (the second is made perpendicular to the first).</summary>
        public Plane(Point3D origin, Vector3D xAxis, Vector3D yAxis)
        {
            var x = (Vector3D)xAxis.Clone();
            x.Normalize();
            var z = Vector3D.Cross(xAxis, yAxis);
            if (!z.Normalize()) throw new ArgumentException("The plane directions are parallel.");
            var y = Vector3D.Cross(z, x);
            y.Normalize();
            Set(origin, x, y, z);
        }

        /// <summary>The plane through three points: origin p0, AxisX toward p1, p2 on the positive-Y side.</summary>
        public Plane(Point3D p0, Point3D p1, Point3D p2) : this(p0, new Vector3D(p0, p1), new Vector3D(p0, p2)) { }

        private Plane(Point3D origin, Vector3D x, Vector3D y, Vector3D z, bool raw) { Set(origin, x, y, z); }

        private void Set(Point3D origin, Vector3D x, Vector3D y, Vector3D z)
        {
            Origin = new Point3D(origin.X, origin.Y, origin.Z);
            AxisX = x; AxisY = y; AxisZ = z;
        }

        public PlaneEquation Equation => new PlaneEquation(AxisZ.X, AxisZ.Y, AxisZ.Z, -(AxisZ.X * Origin.X + AxisZ.Y * Origin.Y + AxisZ.Z * Origin.Z));

        /// <summary>Signed distance of a point from the plane (positive on the normal's side).</summary>
        public double DistanceTo(Point3D p) => AxisZ.X * (p.X - Origin.X) + AxisZ.Y * (p.Y - Origin.Y) + AxisZ.Z * (p.Z - Origin.Z);

        /// <summary>The plane coordinates (along AxisX, AxisY) of the point projected onto the plane.</summary>
        public void Project(Point3D p, out double x, out double y)
        {
            var d = new Vector3D(Origin, p);
            x = Vector3D.Dot(d, AxisX);
            y = Vector3D.Dot(d, AxisY);
        }

        public Point2D Project(Point3D p)
        {
            Project(p, out double x, out double y);
            return new Point2D(x, y);
        }

        /// <summary>The 3-D point at plane coordinates (x, y).</summary>
        public Point3D PointAt(double x, double y) =>
            new Point3D(Origin.X + x * AxisX.X + y * AxisY.X, Origin.Y + x * AxisX.Y + y * AxisY.Y, Origin.Z + x * AxisX.Z + y * AxisY.Z);

        public Point3D PointAt(Point2D p) => PointAt(p.X, p.Y);

        public void TransformBy(Transformation t)
        {
            var o = (Point3D)Origin.Clone(); o.TransformBy(t);
            var x = (Vector3D)AxisX.Clone(); x.TransformBy(t);
            var y = (Vector3D)AxisY.Clone(); y.TransformBy(t);
            var z = Vector3D.Cross(x, y);
            x.Normalize(); z.Normalize();
            y = Vector3D.Cross(z, x);
            y.Normalize();
            Set(o, x, y, z);
        }

        public object Clone() => new Plane(Origin, (Vector3D)AxisX.Clone(), (Vector3D)AxisY.Clone(), (Vector3D)AxisZ.Clone(), true);
    }

    public class Segment3D
    {
        public Point3D P0 { get; set; }
        public Point3D P1 { get; set; }

        public Segment3D(Point3D p0, Point3D p1) { P0 = p0; P1 = p1; }

        /// <summary>The point at parameter t (0 at P0, 1 at P1).</summary>
        public Point3D PointAt(double t) => new Point3D(P0.X + t * (P1.X - P0.X), P0.Y + t * (P1.Y - P0.Y), P0.Z + t * (P1.Z - P0.Z));

        /// <summary>The point where the segment crosses the plane; false when it is parallel or does not reach it.</summary>
        public bool IntersectWith(Plane plane, out Point3D point)
        {
            point = null;
            double d0 = plane.DistanceTo(P0), d1 = plane.DistanceTo(P1);
            double den = d0 - d1;
            if (den == 0) return false;
            double t = d0 / den;
            if (t < 0 || t > 1) return false;
            point = PointAt(t);
            return true;
        }

        public object Clone() => new Segment3D((Point3D)P0.Clone(), (Point3D)P1.Clone());
    }

    public class Segment2D
    {
        public Point2D P0 { get; set; }
        public Point2D P1 { get; set; }

        public Segment2D(Point2D p0, Point2D p1) { P0 = p0; P1 = p1; }
    }

    /// <summary>A parameter range [t0, t1].</summary>
    public class Interval
    {
        public double t0 { get; set; }
        public double t1 { get; set; }

        public Interval(double t0, double t1) { this.t0 = t0; this.t1 = t1; }

        public double Min => Math.Min(t0, t1);
        public double Max => Math.Max(t0, t1);
    }
}
