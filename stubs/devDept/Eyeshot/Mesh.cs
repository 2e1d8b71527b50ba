// Stand-in for the devDept CAD library (devDept.Eyeshot.Entities meshes), written from the callers.
// A mesh is a vertex array and triangles of vertex indices; the queries (section, ray hits,
// inside test, closedness) work on those triangles directly.
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public class IndexTriangle
    {
        public int V1 { get; set; }
        public int V2 { get; set; }
        public int V3 { get; set; }

        public IndexTriangle(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }
    }

    /// <summary>One triangle crossed by a segment, and where.</summary>
    public class TriangleHit
    {
        public int TriangleIndex { get; }
        public Point3D IntersectionPoint { get; }
        /// <summary>Distance from the segment start.</summary>
        public double Distance { get; }

        public TriangleHit(int triangleIndex, Point3D point, double distance) { TriangleIndex = triangleIndex; IntersectionPoint = point; Distance = distance; }
    }

    public class Mesh : Entity
    {
        public enum natureType { Plain, Smooth, RichPlain, RichSmooth, ColorPlain, ColorSmooth, MulticolorPlain, MulticolorSmooth }

        public natureType MeshNature { get; set; }
        public IndexTriangle[] Triangles { get; set; }

        public Mesh() : this(natureType.Plain) { }

        public Mesh(natureType nature)
        {
            MeshNature = nature;
            Vertices = new Point3D[0];
            Triangles = new IndexTriangle[0];
        }

        internal Mesh(IList<Point3D> vertices, IEnumerable<IndexTriangle> triangles, natureType nature)
        {
            MeshNature = nature;
            Vertices = vertices.ToArray();
            Triangles = triangles.ToArray();
        }

        /// <summary>Replaces the contents with the given triangles, three points each.</summary>
        public void FromTriangles(Point3D[] points)
        {
            Vertices = points;
            Triangles = Enumerable.Range(0, points.Length / 3).Select(i => new IndexTriangle(3 * i, 3 * i + 1, 3 * i + 2)).ToArray();
        }

        #region construction
        /// <summary>A box from the origin to (width, depth, height).</summary>
        public static Mesh CreateBox(double width, double depth, double height)
        {
            var v = new List<Point3D>();
            for (int i = 0; i < 8; i++) v.Add(new Point3D((i & 1) != 0 ? width : 0, (i & 2) != 0 ? depth : 0, (i & 4) != 0 ? height : 0));
            int[][] quads = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
            var t = new List<IndexTriangle>();
            foreach (var q in quads) { t.Add(new IndexTriangle(q[0], q[1], q[2])); t.Add(new IndexTriangle(q[0], q[2], q[3])); }
            return new Mesh(v, t, natureType.Plain);
        }

        /// <summary>A closed cylinder about the Z axis from z = 0 to z = height.</summary>
        public static Mesh CreateCylinder(double radius, double height, int slices) =>
            CreateCylinder(radius, Point3D.Origin, new Point3D(0, 0, height), slices, natureType.Plain);

        public static Mesh CreateCylinder(double radius, Point3D bottomCenter, Point3D topCenter, int slices) =>
            CreateCylinder(radius, bottomCenter, topCenter, slices, natureType.Plain);

        /// <summary>A closed cylinder whose axis runs from bottomCenter to topCenter.</summary>
        public static Mesh CreateCylinder(double radius, Point3D bottomCenter, Point3D topCenter, int slices, natureType nature)
        {
            var axis = new Vector3D(bottomCenter, topCenter);
            var frame = new Plane(bottomCenter, axis);
            var circle = new Circle(frame, bottomCenter, radius);
            return MeshBuilder.Extrude(MeshBuilder.RegularPolygon(circle, slices), axis, nature);
        }

        /// <summary>A sphere about the origin.</summary>
        public static Mesh CreateSphere(double radius, int slices, int stacks)
        {
            var v = new List<Point3D> { new Point3D(0, 0, -radius) };
            for (int i = 1; i < stacks; i++)
            {
                double phi = -Math.PI / 2 + Math.PI * i / stacks;
                for (int j = 0; j < slices; j++)
                {
                    double th = 2 * Math.PI * j / slices;
                    v.Add(new Point3D(radius * Math.Cos(phi) * Math.Cos(th), radius * Math.Cos(phi) * Math.Sin(th), radius * Math.Sin(phi)));
                }
            }
            v.Add(new Point3D(0, 0, radius));
            int top = v.Count - 1;
            var t = new List<IndexTriangle>();
            int Ring(int i, int j) => 1 + (i - 1) * slices + ((j % slices) + slices) % slices;
            for (int j = 0; j < slices; j++)
            {
                t.Add(new IndexTriangle(0, Ring(1, j + 1), Ring(1, j)));
                t.Add(new IndexTriangle(top, Ring(stacks - 1, j), Ring(stacks - 1, j + 1)));
            }
            for (int i = 1; i < stacks - 1; i++)
                for (int j = 0; j < slices; j++)
                {
                    t.Add(new IndexTriangle(Ring(i, j), Ring(i, j + 1), Ring(i + 1, j + 1)));
                    t.Add(new IndexTriangle(Ring(i, j), Ring(i + 1, j + 1), Ring(i + 1, j)));
                }
            return new Mesh(v, t, natureType.Plain);
        }

        /// <summary>The flat region inside a closed planar outline (the last point may repeat the first).</summary>
        public static Mesh CreatePlanar(IList<Point3D> outline, natureType nature)
        {
            var pts = MeshBuilder.Clean(outline.Select(p => (Point3D)p.Clone()).ToList(), true);
            var tris = MeshBuilder.Triangulate(pts, MeshBuilder.Newell(pts));
            return new Mesh(pts, tris, nature);
        }

        /// <summary>Adds the other mesh's vertices and triangles; with weldVertices, coincident vertices are shared.</summary>
        public void MergeWith(Mesh other, bool weldVertices, bool sameNature = false)
        {
            var v = Vertices.ToList();
            var t = Triangles.ToList();
            var map = new int[other.Vertices.Length];
            var index = weldVertices ? v.Select((p, i) => (p, i)).GroupBy(x => MeshBuilder.Key(x.p)).ToDictionary(g => g.Key, g => g.First().i) : null;
            for (int i = 0; i < other.Vertices.Length; i++)
            {
                var p = (Point3D)other.Vertices[i].Clone();
                if (weldVertices && index.TryGetValue(MeshBuilder.Key(p), out int found)) { map[i] = found; continue; }
                map[i] = v.Count;
                v.Add(p);
                if (weldVertices) index[MeshBuilder.Key(p)] = map[i];
            }
            t.AddRange(other.Triangles.Select(x => new IndexTriangle(map[x.V1], map[x.V2], map[x.V3])));
            Vertices = v.ToArray();
            Triangles = t.ToArray();
        }

        public Solid ConvertToSolid() => new Solid((Mesh)Clone());
        #endregion

        #region queries
        /// <summary>True when every edge is shared by exactly two triangles (edges matched by vertex position).</summary>
        public bool IsClosed
        {
            get
            {
                if (Triangles.Length == 0) return false;
                var count = new Dictionary<(string, string), int>();
                foreach (var tr in Triangles)
                {
                    var k = new[] { MeshBuilder.Key(Vertices[tr.V1]), MeshBuilder.Key(Vertices[tr.V2]), MeshBuilder.Key(Vertices[tr.V3]) };
                    for (int e = 0; e < 3; e++)
                    {
                        string a = k[e], b = k[(e + 1) % 3];
                        if (a == b) continue;
                        var key = string.CompareOrdinal(a, b) < 0 ? (a, b) : (b, a);
                        count.TryGetValue(key, out int c);
                        count[key] = c + 1;
                    }
                }
                return count.Values.All(c => c == 2);
            }
        }

        /// <summary>Inside test by counting the triangles a ray from p crosses (odd = inside); meaningful for closed meshes.</summary>
        public bool IsPointInside(Point3D p)
        {
            // a direction unlikely to run along edges of axis-aligned meshes
            var dir = new Vector3D(0.5773502691896258, 0.5773502691896258 + 1.3e-4, 0.5773502691896258 - 2.1e-4);
            int crossings = 0;
            foreach (var tr in Triangles)
                if (MeshBuilder.RayTriangle(p, dir, Vertices[tr.V1], Vertices[tr.V2], Vertices[tr.V3], out double s) && s > 1e-12) crossings++;
            return crossings % 2 == 1;
        }

        /// <summary>Every triangle the segment crosses (mesh moved by the transformation first), nearest first.</summary>
        public TriangleHit[] FindClosestTriangle(Transformation transform, Segment3D segment)
        {
            var m = transform.Matrix;
            bool identity = Enumerable.Range(0, 16).All(i => m[i / 4, i % 4] == (i / 4 == i % 4 ? 1 : 0));
            var pts = identity ? Vertices : Vertices.Select(v => transform.Apply(v)).ToArray();
            var dir = new Vector3D(segment.P0, segment.P1);
            var hits = new List<TriangleHit>();
            for (int i = 0; i < Triangles.Length; i++)
            {
                var tr = Triangles[i];
                if (MeshBuilder.RayTriangle(segment.P0, dir, pts[tr.V1], pts[tr.V2], pts[tr.V3], out double s) && s >= 0 && s <= 1)
                    hits.Add(new TriangleHit(i, segment.PointAt(s), s * dir.Length));
            }
            // a crossing on an edge shared by two triangles counts once
            var sorted = hits.OrderBy(h => h.Distance).ToList();
            var res = new List<TriangleHit>();
            foreach (var h in sorted)
                if (!res.Any(o => o.Distance > h.Distance - 1e-9 && o.IntersectionPoint.DistanceTo(h.IntersectionPoint) <= 1e-9)) res.Add(h);
            return res.ToArray();
        }

        /// <summary>The curves where the plane X*x + Y*y + Z*z + D = 0 cuts the mesh, as polylines.</summary>
        public ICurve[] Section(PlaneEquation plane)
        {
            var n = new Vector3D(plane.X, plane.Y, plane.Z);
            double len = n.Length;
            double Dist(Point3D p) => (plane.X * p.X + plane.Y * p.Y + plane.Z * p.Z + plane.D) / len;
            var segments = new List<(Point3D, Point3D)>();
            foreach (var tr in Triangles)
            {
                var v = new[] { Vertices[tr.V1], Vertices[tr.V2], Vertices[tr.V3] };
                var d = v.Select(Dist).ToArray();
                var cut = new List<Point3D>();
                for (int e = 0; e < 3; e++)
                {
                    int f = (e + 1) % 3;
                    if (d[e] == 0) cut.Add((Point3D)v[e].Clone());
                    if ((d[e] < 0 && d[f] > 0) || (d[e] > 0 && d[f] < 0))
                    {
                        double s = d[e] / (d[e] - d[f]);
                        cut.Add(new Point3D(v[e].X + s * (v[f].X - v[e].X), v[e].Y + s * (v[f].Y - v[e].Y), v[e].Z + s * (v[f].Z - v[e].Z)));
                    }
                }
                if (cut.Count == 2 && cut[0].DistanceTo(cut[1]) > 0) segments.Add((cut[0], cut[1]));
            }
            return MeshBuilder.Chain(segments).Select(c => (ICurve)new LinearPath(MeshBuilder.DropStraightVertices(c).ToArray())).ToArray();
        }
        #endregion

        public override object Clone()
        {
            var m = new Mesh(Vertices.Select(p => (Point3D)p.Clone()).ToArray(), Triangles.Select(t => new IndexTriangle(t.V1, t.V2, t.V3)), MeshNature);
            CopyAttributesTo(m);
            return m;
        }
    }

    /// <summary>A four-cornered flat face (two triangles).</summary>
    public class Quad : Mesh
    {
        public Quad(Point3D p0, Point3D p1, Point3D p2, Point3D p3)
            : base(new[] { p0, p1, p2, p3 }, new[] { new IndexTriangle(0, 1, 2), new IndexTriangle(0, 2, 3) }, natureType.Plain) { }
    }

    /// <summary>Mesh building and geometry helpers of the stand-in.</summary>
    internal static class MeshBuilder
    {
        /// <summary>Position key for matching coincident vertices (1e-7 grid).</summary>
        public static string Key(Point3D p) =>
            string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}", Math.Round(p.X, 7) + 0.0, Math.Round(p.Y, 7) + 0.0, Math.Round(p.Z, 7) + 0.0);

        /// <summary>Drops repeated consecutive points (and the closing repeat of a closed outline).</summary>
        public static List<Point3D> Clean(List<Point3D> pts, bool closed)
        {
            var res = new List<Point3D>();
            foreach (var p in pts)
                if (res.Count == 0 || res[res.Count - 1].DistanceTo(p) > 1e-9) res.Add(p);
            if (closed && res.Count > 1 && res[0].DistanceTo(res[res.Count - 1]) <= 1e-9) res.RemoveAt(res.Count - 1);
            return res;
        }

        /// <summary>Area-weighted normal of a polygon (Newell's method), not normalised.</summary>
        public static Vector3D Newell(IList<Point3D> pts)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                Point3D a = pts[i], b = pts[(i + 1) % pts.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return new Vector3D(x, y, z);
        }

        /// <summary>Ear-clipping triangulation of a simple polygon; triangles wind counter-clockwise about the given normal.</summary>
        public static List<IndexTriangle> Triangulate(IList<Point3D> pts, Vector3D normal)
        {
            var res = new List<IndexTriangle>();
            var own = Newell(pts);
            if (pts.Count < 3 || own.Length == 0) return res;
            // clip ears in the frame of the polygon's own normal, where it runs counter-clockwise
            var frame = new Plane(pts[0], own);
            var uv = pts.Select(p => frame.Project(p)).ToList();
            var idx = Enumerable.Range(0, pts.Count).ToList();
            double Cross(Point2D a, Point2D b, Point2D c) => (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            while (idx.Count > 3)
            {
                bool clipped = false;
                for (int i = 0; i < idx.Count; i++)
                {
                    int ia = idx[(i + idx.Count - 1) % idx.Count], ib = idx[i], ic = idx[(i + 1) % idx.Count];
                    Point2D a = uv[ia], b = uv[ib], c = uv[ic];
                    if (Cross(a, b, c) <= 1e-14) continue;
                    bool inside = false;
                    foreach (int j in idx)
                    {
                        if (j == ia || j == ib || j == ic) continue;
                        var q = uv[j];
                        if (Cross(a, b, q) >= 0 && Cross(b, c, q) >= 0 && Cross(c, a, q) >= 0) { inside = true; break; }
                    }
                    if (inside) continue;
                    res.Add(new IndexTriangle(ia, ib, ic));
                    idx.RemoveAt(i);
                    clipped = true;
                    break;
                }
                if (!clipped) break;
            }
            if (idx.Count == 3) res.Add(new IndexTriangle(idx[0], idx[1], idx[2]));
            if (Vector3D.Dot(own, normal) < 0)
                res = res.Select(t => new IndexTriangle(t.V1, t.V3, t.V2)).ToList();
            return res;
        }

        /// <summary>Möller–Trumbore: the ray p + s*dir crosses triangle abc at parameter s.</summary>
        public static bool RayTriangle(Point3D p, Vector3D dir, Point3D a, Point3D b, Point3D c, out double s)
        {
            s = 0;
            var e1 = new Vector3D(a, b); var e2 = new Vector3D(a, c);
            var h = Vector3D.Cross(dir, e2);
            double det = Vector3D.Dot(e1, h);
            if (Math.Abs(det) < 1e-15) return false;
            double inv = 1 / det;
            var tv = new Vector3D(a, p);
            double u = inv * Vector3D.Dot(tv, h);
            if (u < 0 || u > 1) return false;
            var q = Vector3D.Cross(tv, e1);
            double v = inv * Vector3D.Dot(dir, q);
            if (v < 0 || u + v > 1) return false;
            s = inv * Vector3D.Dot(e2, q);
            return true;
        }

        /// <summary>Joins segments sharing end points into polylines.</summary>
        public static List<List<Point3D>> Chain(List<(Point3D, Point3D)> segments)
        {
            var res = new List<List<Point3D>>();
            var left = new LinkedList<(Point3D, Point3D)>(segments);
            const double tol = 1e-7;
            while (left.Count > 0)
            {
                var first = left.First.Value; left.RemoveFirst();
                var chain = new List<Point3D> { first.Item1, first.Item2 };
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    for (var node = left.First; node != null; node = node.Next)
                    {
                        var (a, b) = node.Value;
                        var head = chain[0]; var tail = chain[chain.Count - 1];
                        if (tail.DistanceTo(a) <= tol) chain.Add(b);
                        else if (tail.DistanceTo(b) <= tol) chain.Add(a);
                        else if (head.DistanceTo(b) <= tol) chain.Insert(0, a);
                        else if (head.DistanceTo(a) <= tol) chain.Insert(0, b);
                        else continue;
                        left.Remove(node);
                        grown = true;
                        break;
                    }
                }
                res.Add(chain);
            }
            return res;
        }

        /// <summary>Drops inner vertices that lie on the straight line through their neighbours (triangle edges crossed along a flat face).</summary>
        public static List<Point3D> DropStraightVertices(List<Point3D> chain)
        {
            var res = new List<Point3D> { chain[0] };
            for (int i = 1; i < chain.Count - 1; i++)
            {
                var a = res[res.Count - 1];
                var u = new Vector3D(a, chain[i]); var w = new Vector3D(a, chain[i + 1]);
                double wl = w.Length;
                bool straight = wl > 0 && Vector3D.Dot(u, w) > 0 && Vector3D.Cross(u, w).Length / wl <= 1e-9 * Math.Max(1, wl);
                if (!straight) res.Add(chain[i]);
            }
            res.Add(chain[chain.Count - 1]);
            return res;
        }

        /// <summary>The closed polygon of n points on a circle.</summary>
        public static LinearPath RegularPolygon(Arc circle, int n)
        {
            var d = circle.Domain;
            var pts = Enumerable.Range(0, n + 1).Select(i => circle.PointAt(d.t0 + (d.t1 - d.t0) * (i % n) / n)).ToArray();
            return new LinearPath(pts);
        }

        static List<Point3D> ProfilePoints(ICurve profile, out bool closed)
        {
            var raw = profile is CurveEntity ce ? ce.Tessellate() : new[] { profile.StartPoint, profile.EndPoint };
            closed = profile.IsClosed || raw[0].DistanceTo(raw[raw.Length - 1]) <= 1e-9;
            return Clean(raw.Select(p => (Point3D)p.Clone()).ToList(), closed);
        }

        /// <summary>Sweep along a straight rail: the profile moved by the rail's vector.</summary>
        public static Mesh Sweep(ICurve profile, ICurve rail, Mesh.natureType nature)
        {
            // The rail is only tested for straightness to 1e-9, and its shape is never followed,
            // unlike Eyeshot's sweeps, which move the profile along curved rails.
            if (!(rail is CurveEntity r) || !r.IsLinear(1e-9, out var seg))
                throw new NotSupportedException("The devDept stand-in sweeps only along straight rails.");
            return Extrude(profile, new Vector3D(seg.P0, seg.P1), nature);
        }

        /// <summary>Side faces between the profile and its copy moved by dir; closed planar profiles get both ends capped.</summary>
        public static Mesh Extrude(ICurve profile, Vector3D dir, Mesh.natureType nature)
        {
            var row = ProfilePoints(profile, out bool closed);
            int n = row.Count;
            var v = new List<Point3D>(row);
            v.AddRange(row.Select(p => p + dir));
            var t = new List<IndexTriangle>();
            var normal = Newell(row);
            bool ccw = !closed || Vector3D.Dot(normal, dir) >= 0;
            int edges = closed ? n : n - 1;
            for (int i = 0; i < edges; i++)
            {
                int a = i, b = (i + 1) % n, a2 = a + n, b2 = b + n;
                if (ccw) { t.Add(new IndexTriangle(a, b, b2)); t.Add(new IndexTriangle(a, b2, a2)); }
                else { t.Add(new IndexTriangle(a, b2, b)); t.Add(new IndexTriangle(a, a2, b2)); }
            }
            if (closed && n >= 3 && CurveMath.FitPlane(row, 1e-6 * (1 + row.Max(p => Math.Abs(p.X) + Math.Abs(p.Y) + Math.Abs(p.Z))), out _) && Math.Abs(Vector3D.Dot(normal, dir)) > 0)
            {
                // bottom faces against dir, top along dir
                var outward = (Vector3D)dir.Clone(); outward.Normalize();
                foreach (var tr in Triangulate(row, -outward)) t.Add(tr);
                foreach (var tr in Triangulate(row, outward)) t.Add(new IndexTriangle(tr.V1 + n, tr.V2 + n, tr.V3 + n));
            }
            return new Mesh(v, t, nature);
        }

        /// <summary>The profile turned about the axis through center, in slices steps from startAngle over revolveAngle.</summary>
        public static Mesh Revolve(ICurve profile, double startAngle, double revolveAngle, Vector3D axis, Point3D center, int slices, Mesh.natureType nature)
        {
            var row = ProfilePoints(profile, out bool closed);
            int n = row.Count;
            bool full = Math.Abs(Math.Abs(revolveAngle) - 2 * Math.PI) < 1e-9;
            int rows = full ? slices : slices + 1;
            var v = new List<Point3D>();
            for (int k = 0; k < rows; k++)
            {
                var rot = new Rotation(startAngle + revolveAngle * k / slices, axis, center);
                v.AddRange(row.Select(p => rot.Apply(p)));
            }
            var t = new List<IndexTriangle>();
            int edges = closed ? n : n - 1;
            for (int k = 0; k < slices; k++)
            {
                int r0 = k * n, r1 = ((k + 1) % rows) * n;
                for (int i = 0; i < edges; i++)
                {
                    int a = r0 + i, b = r0 + (i + 1) % n, a2 = r1 + i, b2 = r1 + (i + 1) % n;
                    t.Add(new IndexTriangle(a, b, b2)); t.Add(new IndexTriangle(a, b2, a2));
                }
            }
            if (!full && closed && n >= 3)
            {
                var normal = Newell(row);
                foreach (var tr in Triangulate(row, normal)) t.Add(new IndexTriangle(tr.V1, tr.V3, tr.V2));
                int last = (rows - 1) * n;
                foreach (var tr in Triangulate(row, normal)) t.Add(new IndexTriangle(tr.V1 + last, tr.V2 + last, tr.V3 + last));
            }
            return new Mesh(v, t, nature);
        }
    }
}
