// Stand-in for the devDept CAD library (devDept.Eyeshot.Entities curve entities), written from the callers.
// Every curve is a parametric function PointAt(t) over its Domain; lengths, closest points, planarity,
// sweeps and revolutions work on a fine tessellation of it.
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>Common base of the curve entities of this stand-in (parametric curve plus tessellation).</summary>
    public abstract class CurveEntity : Entity, ICurve
    {
        protected const int DefaultSamples = 256;

        public abstract Interval Domain { get; }
        public abstract Point3D PointAt(double t);

        /// <summary>The unit tangent at t (central difference of PointAt).</summary>
        public virtual Vector3D TangentAt(double t)
        {
            var d = Domain;
            double h = (d.t1 - d.t0) * 1e-6;
            double a = Math.Max(d.Min, t - h), b = Math.Min(d.Max, t + h);
            var v = new Vector3D(PointAt(a), PointAt(b));
            v.Normalize();
            return v;
        }

        public virtual Point3D StartPoint => PointAt(Domain.t0);
        public virtual Point3D EndPoint => PointAt(Domain.t1);
        public Vector3D StartTangent => TangentAt(Domain.t0);
        public Vector3D EndTangent => TangentAt(Domain.t1);
        public virtual bool IsClosed => StartPoint.DistanceTo(EndPoint) <= 1e-9;

        /// <summary>Points along the curve, first and last included.</summary>
        internal virtual Point3D[] Tessellate() => Sample(DefaultSamples);

        protected Point3D[] Sample(int segments)
        {
            var d = Domain;
            var pts = new Point3D[segments + 1];
            for (int i = 0; i <= segments; i++) pts[i] = PointAt(d.t0 + (d.t1 - d.t0) * i / segments);
            return pts;
        }

        /// <summary>Segments for an angular sweep: 256 to the full turn.</summary>
        protected static int AngularSegments(double sweep) => Math.Max(2, (int)Math.Ceiling(Math.Abs(sweep) / (2 * Math.PI) * DefaultSamples - 1e-9));

        public override Point3D[] Vertices { get => Tessellate(); set { } }

        public virtual double Length()
        {
            var p = Tessellate();
            double l = 0;
            for (int i = 1; i < p.Length; i++) l += p[i - 1].DistanceTo(p[i]);
            return l;
        }

        /// <summary>The parameter of the curve point nearest to p (sampled, then refined by golden-section search).</summary>
        public virtual bool ClosestPointTo(Point3D p, out double t)
        {
            var d = Domain;
            int n = DefaultSamples;
            int best = 0; double bestDist = double.MaxValue;
            for (int i = 0; i <= n; i++)
            {
                double dist = PointAt(d.t0 + (d.t1 - d.t0) * i / n).DistanceTo(p);
                if (dist < bestDist) { bestDist = dist; best = i; }
            }
            double lo = d.t0 + (d.t1 - d.t0) * Math.Max(0, best - 1) / n;
            double hi = d.t0 + (d.t1 - d.t0) * Math.Min(n, best + 1) / n;
            double g = (Math.Sqrt(5) - 1) / 2;
            double x1 = hi - g * (hi - lo), x2 = lo + g * (hi - lo);
            double f1 = PointAt(x1).DistanceTo(p), f2 = PointAt(x2).DistanceTo(p);
            for (int k = 0; k < 60; k++)
            {
                if (f1 < f2) { hi = x2; x2 = x1; f2 = f1; x1 = hi - g * (hi - lo); f1 = PointAt(x1).DistanceTo(p); }
                else { lo = x1; x1 = x2; f1 = f2; x2 = lo + g * (hi - lo); f2 = PointAt(x2).DistanceTo(p); }
            }
            t = (lo + hi) / 2;
            return true;
        }

        /// <summary>Line-plane crossings of the tessellated curve.</summary>
        public Point3D[] IntersectWith(Plane plane, double tolerance)
        {
            var pts = Tessellate();
            var res = new List<Point3D>();
            for (int i = 1; i < pts.Length; i++)
            {
                var seg = new Segment3D(pts[i - 1], pts[i]);
                if (seg.IntersectWith(plane, out var q) && !res.Any(r => r.DistanceTo(q) <= tolerance)) res.Add(q);
            }
            return res.ToArray();
        }

        public virtual bool IsPlanar(double tolerance, out Plane plane) => CurveMath.FitPlane(Tessellate(), tolerance, out plane);

        public virtual bool IsLinear(double tolerance, out Segment3D segment)
        {
            var pts = Tessellate();
            segment = new Segment3D((Point3D)pts[0].Clone(), (Point3D)pts[pts.Length - 1].Clone());
            var dir = new Vector3D(segment.P0, segment.P1);
            double len = dir.Length;
            if (len == 0) return false;
            // rounding of the vertices is allowed for even with a zero tolerance
            double tol = Math.Max(tolerance, 1e-9 * len);
            foreach (var q in pts)
                if (Vector3D.Cross(dir, new Vector3D(segment.P0, q)).Length / len > tol) return false;
            return true;
        }

        /// <summary>
        /// The tolerance and sweep method are ignored here, and a rail that is not straight throws,
        /// unlike Eyeshot, which sweeps the profile along curved rails; along a straight rail the
        /// result is the profile extruded by the rail's end-to-end vector.
        /// </summary>
        public Mesh SweepAsMesh(ICurve rail, double tolerance, sweepMethodType method, Mesh.natureType nature) =>
            MeshBuilder.Sweep(this, rail, nature);

        public Solid SweepAsSolid(ICurve rail, double tolerance, sweepMethodType method) =>
            MeshBuilder.Sweep(this, rail, Mesh.natureType.Plain).ConvertToSolid();

        /// <summary>
        /// The tolerance is ignored in this stub: the profile is tessellated at a fixed count (256
        /// segments per full domain, or per full turn for arcs), and only slices sets the steps
        /// around the axis, whereas Eyeshot tessellates to the given tolerance.
        /// </summary>
        public Mesh RevolveAsMesh(double startAngle, double revolveAngle, Vector3D axis, Point3D center, int slices, double tolerance, Mesh.natureType nature) =>
            MeshBuilder.Revolve(this, startAngle, revolveAngle, axis, center, slices, nature);

        /// <summary>Extrudes the curve by (dx, dy, dz); a closed planar curve gets both ends capped.</summary>
        public Mesh ExtrudeAsMesh(double dx, double dy, double dz, double tolerance, Mesh.natureType nature) =>
            MeshBuilder.Extrude(this, new Vector3D(dx, dy, dz), nature);

        /// <summary>Extrudes the curve along Z by the given amount.</summary>
        public Mesh ExtrudeAsMesh(double amount, double tolerance, Mesh.natureType nature) =>
            MeshBuilder.Extrude(this, new Vector3D(0, 0, amount), nature);
    }

    public class Line : CurveEntity
    {
        private Point3D _start, _end;

        public Line(Point3D start, Point3D end) { _start = start; _end = end; }
        public Line(double x1, double y1, double z1, double x2, double y2, double z2) : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2)) { }
        public Line(Segment3D segment) : this((Point3D)segment.P0.Clone(), (Point3D)segment.P1.Clone()) { }

        public override Point3D StartPoint => _start;
        public override Point3D EndPoint => _end;
        /// <summary>The parameter is the distance from the start point.</summary>
        public override Interval Domain => new Interval(0, Length());
        public override Point3D PointAt(double t) { double l = Length(); if (l > 0) t /= l; return new Point3D(_start.X + t * (_end.X - _start.X), _start.Y + t * (_end.Y - _start.Y), _start.Z + t * (_end.Z - _start.Z)); }
        public override Vector3D TangentAt(double t) { var v = new Vector3D(_start, _end); v.Normalize(); return v; }
        public override bool IsClosed => false;
        internal override Point3D[] Tessellate() => new[] { _start, _end };
        public override Point3D[] Vertices { get => new[] { _start, _end }; set { _start = value[0]; _end = value[1]; } }
        public override double Length() => _start.DistanceTo(_end);

        public override bool ClosestPointTo(Point3D p, out double t)
        {
            var d = new Vector3D(_start, _end);
            double l2 = d.LengthSquared;
            t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, Vector3D.Dot(new Vector3D(_start, p), d) / l2)) * Math.Sqrt(l2);
            return true;
        }

        /// <summary>The nearest point of the segment to p.</summary>
        public Point3D ClosestPointTo(Point3D p) { ClosestPointTo(p, out double t); return PointAt(t); }

        public override void TransformBy(Transformation t) { _start.TransformBy(t); _end.TransformBy(t); }

        public override object Clone() { var l = new Line((Point3D)_start.Clone(), (Point3D)_end.Clone()); CopyAttributesTo(l); return l; }
    }

    /// <summary>A polyline through its vertices, parameterised by the distance along it.</summary>
    public class LinearPath : CurveEntity
    {
        private Point3D[] _pts;

        public LinearPath(params Point3D[] points) { _pts = points; }
        public LinearPath(IList<Point3D> points) { _pts = points.ToArray(); }

        public override Point3D[] Vertices { get => _pts; set => _pts = value; }
        public override Interval Domain => new Interval(0, Length());
        public override Point3D StartPoint => _pts[0];
        public override Point3D EndPoint => _pts[_pts.Length - 1];
        internal override Point3D[] Tessellate() => _pts;

        /// <summary>The segment that holds the point at distance t (the first or last one beyond the ends), and the distance into it.</summary>
        private int SegmentAt(double t, out double along)
        {
            int i = 0;
            for (; i < _pts.Length - 2 && t > _pts[i].DistanceTo(_pts[i + 1]); i++) t -= _pts[i].DistanceTo(_pts[i + 1]);
            along = t;
            return i;
        }

        public override Point3D PointAt(double t)
        {
            int i = SegmentAt(t, out double along);
            return new Line(_pts[i], _pts[i + 1]).PointAt(along);
        }

        public override Vector3D TangentAt(double t)
        {
            int i = SegmentAt(t, out _);
            var v = new Vector3D(_pts[i], _pts[i + 1]);
            v.Normalize();
            return v;
        }

        public override bool ClosestPointTo(Point3D p, out double t)
        {
            t = 0; double best = double.MaxValue, start = 0;
            for (int i = 0; i < _pts.Length - 1; i++)
            {
                var segment = new Line(_pts[i], _pts[i + 1]);
                segment.ClosestPointTo(p, out double u);
                double d = segment.PointAt(u).DistanceTo(p);
                if (d < best) { best = d; t = start + u; }
                start += segment.Length();
            }
            return true;
        }

        public override object Clone() { var l = new LinearPath(_pts.Select(p => (Point3D)p.Clone()).ToArray()); CopyAttributesTo(l); return l; }
    }

    /// <summary>Circular arc in a plane: center, radius, start and end angles (radians, counter-clockwise about the plane normal).</summary>
    public class Arc : CurveEntity
    {
        protected Plane _plane;
        protected double _radius, _a0, _a1;

        /// <summary>Arc in the XY plane around a center.</summary>
        public Arc(Point3D center, double radius, double startAngle, double endAngle)
            : this(new Plane(center, Vector3D.AxisX, Vector3D.AxisY), center, radius, startAngle, endAngle) { }

        internal Arc(Plane plane, Point3D center, double radius, double startAngle, double endAngle)
        {
            _plane = new Plane(center, plane.AxisX, plane.AxisY);
            _radius = radius; _a0 = startAngle; _a1 = endAngle;
            while (_a1 < _a0) _a1 += 2 * Math.PI;
        }

        /// <summary>Arc around center from the start point to the end point (the shorter way, in the plane of the three points).</summary>
        public Arc(Point3D center, Point3D start, Point3D end)
        {
            _plane = new Plane(center, new Vector3D(center, start), new Vector3D(center, end));
            _radius = center.DistanceTo(start);
            _a0 = 0;
            _plane.Project(end, out double x, out double y);
            _a1 = Math.Atan2(y, x);
            if (_a1 < 0) _a1 += 2 * Math.PI;
        }

        /// <summary>Arc through three points, from first over mid to last.</summary>
        public Arc(Point3D first, Point3D mid, Point3D last, bool flip)
        {
            // Eyeshot accepts flip set to true; this stub throws on it and builds only the arc
            // from first over mid to last.
            if (flip) throw new NotSupportedException("The devDept stand-in builds three-point arcs only unflipped.");
            var pl = new Plane(first, new Vector3D(first, mid), new Vector3D(first, last));
            pl.Project(mid, out double bx, out double by);
            pl.Project(last, out double cx, out double cy);
            // circumcenter of (0,0), (bx,by), (cx,cy) in plane coordinates
            double d = 2 * (bx * cy - by * cx);
            if (d == 0) throw new ArgumentException("The three points of the arc are colinear.");
            double ux = (cy * (bx * bx + by * by) - by * (cx * cx + cy * cy)) / d;
            double uy = (bx * (cx * cx + cy * cy) - cx * (bx * bx + by * by)) / d;
            var center = pl.PointAt(ux, uy);
            _radius = Math.Sqrt(ux * ux + uy * uy);
            // In the three-point plane the mid point lies counter-clockwise between first and last.
            _plane = new Plane(center, pl.AxisX, pl.AxisY);
            _a0 = Math.Atan2(-uy, -ux);
            _a1 = Math.Atan2(cy - uy, cx - ux);
            while (_a1 < _a0) _a1 += 2 * Math.PI;
        }

        public Point3D Center => _plane.Origin;
        public double Radius => _radius;
        public Point3D MidPoint => PointAt((_a0 + _a1) / 2);
        public override Interval Domain => new Interval(_a0, _a1);
        internal override Point3D[] Tessellate() => Sample(AngularSegments(_a1 - _a0));

        public override Point3D PointAt(double t) => _plane.PointAt(_radius * Math.Cos(t), _radius * Math.Sin(t));

        public override Vector3D TangentAt(double t)
        {
            var v = _plane.AxisX * -Math.Sin(t) + _plane.AxisY * Math.Cos(t);
            v.Normalize();
            return v;
        }

        public override double Length() => _radius * (_a1 - _a0);

        public override bool ClosestPointTo(Point3D p, out double t)
        {
            _plane.Project(p, out double x, out double y);
            double a = Math.Atan2(y, x);
            while (a < _a0) a += 2 * Math.PI;
            if (a > _a1)
            {
                // outside the sweep: the nearer end
                t = PointAt(_a0).DistanceTo(p) <= PointAt(_a1).DistanceTo(p) ? _a0 : _a1;
            }
            else t = a;
            return true;
        }

        public override void TransformBy(Transformation t)
        {
            var rim = PointAt(_a0); rim.TransformBy(t);
            _plane.TransformBy(t);
            double r = _plane.Origin.DistanceTo(rim);
            // keep the start angle where the start point went (the frame may have been turned or mirrored)
            _plane.Project(rim, out double x, out double y);
            double shift = Math.Atan2(y, x) - _a0;
            _a0 += shift; _a1 += shift;
            _radius = r;
        }

        public override object Clone() { var a = (Arc)MemberwiseClone(); a._plane = (Plane)_plane.Clone(); return a; }
    }

    public class Circle : Arc
    {
        public Circle(Point3D center, double radius) : base(center, radius, 0, 2 * Math.PI) { }
        internal Circle(Plane plane, Point3D center, double radius) : base(plane, center, radius, 0, 2 * Math.PI) { }

        public override bool IsClosed => true;
    }

    /// <summary>Ellipse arc in a plane: center, radii along AxisX and AxisY, angles in radians.</summary>
    public class EllipticalArc : CurveEntity
    {
        protected Plane _plane;
        protected double _rx, _ry, _a0, _a1;

        internal EllipticalArc(Plane plane, Point3D center, double radiusX, double radiusY, double startAngle, double endAngle)
        {
            _plane = new Plane(center, plane.AxisX, plane.AxisY);
            _rx = radiusX; _ry = radiusY; _a0 = startAngle; _a1 = endAngle;
            while (_a1 < _a0) _a1 += 2 * Math.PI;
        }

        public Point3D Center => _plane.Origin;
        public override Interval Domain => new Interval(_a0, _a1);
        internal override Point3D[] Tessellate() => Sample(AngularSegments(_a1 - _a0));
        public override Point3D PointAt(double t) => _plane.PointAt(_rx * Math.Cos(t), _ry * Math.Sin(t));

        public override Vector3D TangentAt(double t)
        {
            var v = _plane.AxisX * (-_rx * Math.Sin(t)) + _plane.AxisY * (_ry * Math.Cos(t));
            v.Normalize();
            return v;
        }

        /// <summary>True when p (projected onto the plane) lies inside the full ellipse.</summary>
        public bool IsPointInside(Point3D p)
        {
            _plane.Project(p, out double x, out double y);
            return (x * x) / (_rx * _rx) + (y * y) / (_ry * _ry) < 1;
        }

        /// <summary>The curve as a rational quadratic NURBS with the same parameter range mapped to its knots.</summary>
        public Curve GetNurbsForm()
        {
            // piecewise quadratic arcs of at most 90 degrees
            int n = Math.Max(1, (int)Math.Ceiling((_a1 - _a0) / (Math.PI / 2) - 1e-9));
            double step = (_a1 - _a0) / n, w = Math.Cos(step / 2);
            var cps = new List<Point4D>();
            var knots = new List<double> { 0, 0, 0 };
            for (int i = 0; i < n; i++)
            {
                double a = _a0 + i * step, b = a + step, m = (a + b) / 2;
                if (i == 0) { var p0 = PointAt(a); cps.Add(new Point4D(p0.X, p0.Y, p0.Z, 1)); }
                var mid = _plane.PointAt(_rx * Math.Cos(m) / w, _ry * Math.Sin(m) / w);
                cps.Add(new Point4D(mid.X, mid.Y, mid.Z, w));
                var p1 = PointAt(b); cps.Add(new Point4D(p1.X, p1.Y, p1.Z, 1));
                if (i < n - 1) { knots.Add(i + 1); knots.Add(i + 1); }
            }
            knots.AddRange(new double[] { n, n, n });
            return new Curve(2, knots.ToArray(), cps.ToArray());
        }

        public override void TransformBy(Transformation t)
        {
            var ax = PointAt(0); ax.TransformBy(t);
            var ay = PointAt(Math.PI / 2); ay.TransformBy(t);
            var c = (Point3D)_plane.Origin.Clone(); c.TransformBy(t);
            var vx = new Vector3D(c, ax); var vy = new Vector3D(c, ay);
            _rx = vx.Length; _ry = vy.Length;
            _plane = new Plane(c, vx, vy);
        }

        public override object Clone() { var a = (EllipticalArc)MemberwiseClone(); a._plane = (Plane)_plane.Clone(); return a; }
    }

    public class Ellipse : EllipticalArc
    {
        public Ellipse(Point3D center, double radiusX, double radiusY) : this(Plane.XY, center, radiusX, radiusY) { }
        public Ellipse(Plane plane, Point3D center, double radiusX, double radiusY) : base(plane, center, radiusX, radiusY, 0, 2 * Math.PI) { }

        public override bool IsClosed => true;
    }

    /// <summary>A chain of curves, parameterised 0..n by curve index (each piece's own domain scaled into [i, i+1]).</summary>
    public class CompositeCurve : CurveEntity
    {
        private Point3D[] _vertices;

        public List<ICurve> CurveList { get; } = new List<ICurve>();

        public CompositeCurve() { }
        public CompositeCurve(params ICurve[] curves) { CurveList.AddRange(curves); }
        internal CompositeCurve(IEnumerable<ICurve> curves) { CurveList.AddRange(curves); }

        public override Interval Domain => new Interval(0, CurveList.Count);

        public override Point3D PointAt(double t)
        {
            int i = Math.Max(0, Math.Min(CurveList.Count - 1, (int)Math.Floor(t)));
            var c = CurveList[i];
            var d = c.Domain;
            return c.PointAt(d.t0 + (t - i) * (d.t1 - d.t0));
        }

        public override Point3D StartPoint => CurveList[0].StartPoint;
        public override Point3D EndPoint => CurveList[CurveList.Count - 1].EndPoint;

        internal override Point3D[] Tessellate()
        {
            var res = new List<Point3D>();
            foreach (var c in CurveList)
            {
                var pts = c is CurveEntity ce ? ce.Tessellate() : new[] { c.StartPoint, c.EndPoint };
                res.AddRange(res.Count > 0 && res[res.Count - 1].DistanceTo(pts[0]) <= 1e-12 ? pts.Skip(1) : pts);
            }
            return res.Select(p => (Point3D)p.Clone()).ToArray();
        }

        /// <summary>Null until Regen builds them from the pieces.</summary>
        public override Point3D[] Vertices { get => _vertices; set => _vertices = value; }

        public override void Regen(double chordalErr) { _vertices = Tessellate(); }

        public override double Length() => CurveList.Sum(c => c.Length());

        public override void TransformBy(Transformation t)
        {
            foreach (var c in CurveList.OfType<Entity>()) c.TransformBy(t);
            if (_vertices != null) Regen(0);
        }

        public override object Clone()
        {
            var c = new CompositeCurve(CurveList.Select(x => (ICurve)((Entity)x).Clone()));
            CopyAttributesTo(c);
            if (_vertices != null) c.Regen(0);
            return c;
        }
    }

    /// <summary>A NURBS curve. Control points are Point4D (X, Y, Z the position, W the weight).</summary>
    public class Curve : CurveEntity
    {
        public int Degree { get; private set; }
        public double[] KnotVector { get; private set; }
        public Point4D[] ControlPoints { get; private set; }

        public Curve(int degree, double[] knots, Point4D[] controlPoints)
        {
            Degree = degree; KnotVector = knots; ControlPoints = controlPoints;
        }

        public override Interval Domain => new Interval(KnotVector[Degree], KnotVector[KnotVector.Length - Degree - 1]);

        /// <summary>De Boor evaluation in homogeneous coordinates.</summary>
        public override Point3D PointAt(double t)
        {
            int p = Degree, n = ControlPoints.Length - 1;
            var U = KnotVector;
            t = Math.Max(U[p], Math.Min(U[n + 1], t));
            int k = p;
            while (k < n && t >= U[k + 1]) k++;
            var d = new double[p + 1, 4];
            for (int j = 0; j <= p; j++)
            {
                var c = ControlPoints[k - p + j];
                d[j, 0] = c.X * c.W; d[j, 1] = c.Y * c.W; d[j, 2] = c.Z * c.W; d[j, 3] = c.W;
            }
            for (int r = 1; r <= p; r++)
                for (int j = p; j >= r; j--)
                {
                    int i = k - p + j;
                    double den = U[i + p - r + 1] - U[i];
                    double a = den == 0 ? 0 : (t - U[i]) / den;
                    for (int q = 0; q < 4; q++) d[j, q] = (1 - a) * d[j - 1, q] + a * d[j, q];
                }
            return new Point3D(d[p, 0] / d[p, 3], d[p, 1] / d[p, 3], d[p, 2] / d[p, 3]);
        }

        public override void TransformBy(Transformation t)
        {
            foreach (var c in ControlPoints)
            {
                var q = new Point3D(c.X, c.Y, c.Z);
                q.TransformBy(t);
                c.X = q.X; c.Y = q.Y; c.Z = q.Z;
            }
        }

        public override object Clone()
        {
            var c = new Curve(Degree, (double[])KnotVector.Clone(), ControlPoints.Select(p => new Point4D(p.X, p.Y, p.Z, p.W)).ToArray());
            CopyAttributesTo(c);
            return c;
        }
    }

    internal static class CurveMath
    {
        /// <summary>A plane through the points when they all lie within tolerance of one (false for colinear points).</summary>
        public static bool FitPlane(IList<Point3D> pts, double tolerance, out Plane plane)
        {
            plane = null;
            if (pts.Count < 3) return false;
            var p0 = pts[0];
            // the point farthest from p0, then the point farthest from that line
            var p1 = pts.OrderByDescending(p => p.DistanceTo(p0)).First();
            var dir = new Vector3D(p0, p1);
            if (dir.Length == 0) return false;
            var p2 = pts.OrderByDescending(p => Vector3D.Cross(dir, new Vector3D(p0, p)).Length).First();
            var n = Vector3D.Cross(dir, new Vector3D(p0, p2));
            if (n.Length <= 1e-12 * dir.LengthSquared) return false;
            var candidate = new Plane(p0, dir, new Vector3D(p0, p2));
            if (pts.Any(p => Math.Abs(candidate.DistanceTo(p)) > tolerance)) return false;
            plane = candidate;
            return true;
        }
    }
}
