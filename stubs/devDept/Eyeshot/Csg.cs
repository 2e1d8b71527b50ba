// Stand-in for the devDept CAD library: Boolean difference of closed triangle meshes, written for the callers of Solid.Difference.
// Method: binary space partitioning of the two boundaries (each polygon is split by the other body's
// planes; the parts of A inside B and the parts of B outside A are dropped, B's kept parts flipped).
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>
    /// Subtracts one closed triangle mesh from another by building a BSP tree from each boundary's
    /// polygons and clipping each tree's polygons against the other tree, in the order Subtract
    /// sets out between inversions. It then merges B's kept faces into A's tree, so the final
    /// inversion leaves them flipped, and fan-triangulates the result into a new mesh with A's
    /// MeshNature.
    /// </summary>
    internal static class Csg
    {
        const double Eps = 1e-7;

        sealed class Poly
        {
            public List<Point3D> Pts;
            public Vector3D N; public double W;
            public Poly(List<Point3D> pts)
            {
                Pts = pts;
                N = Vector3D.Cross(new Vector3D(pts[0], pts[1]), new Vector3D(pts[0], pts[2]));
                N.Normalize();
                W = Vector3D.Dot(N, new Vector3D(pts[0].X, pts[0].Y, pts[0].Z));
            }
            public Poly(List<Point3D> pts, Vector3D n, double w) { Pts = pts; N = n; W = w; }
            public Poly Flipped() { var p = Enumerable.Reverse(Pts).ToList(); return new Poly(p, -N, -W); }
        }

        sealed class Node
        {
            Vector3D _n; double _w;
            Node _front, _back;
            List<Poly> _polys = new List<Poly>();

            public Node(List<Poly> polys) { if (polys.Count > 0) Build(polys); }

            public void Invert()
            {
                _polys = _polys.Select(p => p.Flipped()).ToList();
                if (_n != null) { _n = -_n; _w = -_w; }
                _front?.Invert(); _back?.Invert();
                var t = _front; _front = _back; _back = t;
            }

            public List<Poly> ClipPolygons(List<Poly> polys)
            {
                if (_n == null) return polys.ToList();
                var front = new List<Poly>(); var back = new List<Poly>();
                foreach (var p in polys) Split(_n, _w, p, front, back, front, back);
                front = _front != null ? _front.ClipPolygons(front) : front;
                back = _back != null ? _back.ClipPolygons(back) : new List<Poly>();
                front.AddRange(back);
                return front;
            }

            public void ClipTo(Node other)
            {
                _polys = other.ClipPolygons(_polys);
                _front?.ClipTo(other); _back?.ClipTo(other);
            }

            public List<Poly> AllPolygons()
            {
                var r = _polys.ToList();
                if (_front != null) r.AddRange(_front.AllPolygons());
                if (_back != null) r.AddRange(_back.AllPolygons());
                return r;
            }

            public void Build(List<Poly> polys)
            {
                if (polys.Count == 0) return;
                if (_n == null) { _n = polys[0].N; _w = polys[0].W; }
                var front = new List<Poly>(); var back = new List<Poly>();
                foreach (var p in polys) Split(_n, _w, p, _polys, _polys, front, back);
                if (front.Count > 0) { if (_front == null) _front = new Node(new List<Poly>()); _front.Build(front); }
                if (back.Count > 0) { if (_back == null) _back = new Node(new List<Poly>()); _back.Build(back); }
            }
        }

        static void Split(Vector3D n, double w, Poly p, List<Poly> coFront, List<Poly> coBack, List<Poly> front, List<Poly> back)
        {
            // Each vertex is classed by its signed distance to the plane, with Eps as the
            // tolerance. OR-ing the bits gives the polygon's class, so Fr|Bk = Span means the
            // polygon crosses the plane and is cut there; for example, distances 1 and -1 put the
            // cut at s = 0.5.
            const int Co = 0, Fr = 1, Bk = 2, Span = 3;
            int type = 0;
            var types = new int[p.Pts.Count];
            for (int i = 0; i < p.Pts.Count; i++)
            {
                var q = p.Pts[i];
                double t = n.X * q.X + n.Y * q.Y + n.Z * q.Z - w;
                types[i] = t < -Eps ? Bk : t > Eps ? Fr : Co;
                type |= types[i];
            }
            switch (type)
            {
                case Co: (Vector3D.Dot(n, p.N) > 0 ? coFront : coBack).Add(p); break;
                case Fr: front.Add(p); break;
                case Bk: back.Add(p); break;
                default:
                    var f = new List<Point3D>(); var b = new List<Point3D>();
                    for (int i = 0; i < p.Pts.Count; i++)
                    {
                        int j = (i + 1) % p.Pts.Count;
                        int ti = types[i], tj = types[j];
                        Point3D vi = p.Pts[i], vj = p.Pts[j];
                        if (ti != Bk) f.Add(vi);
                        if (ti != Fr) b.Add(ti != Bk ? (Point3D)vi.Clone() : vi);
                        if ((ti | tj) == Span)
                        {
                            double di = n.X * vi.X + n.Y * vi.Y + n.Z * vi.Z - w;
                            double dj = n.X * vj.X + n.Y * vj.Y + n.Z * vj.Z - w;
                            double s = di / (di - dj);
                            var v = new Point3D(vi.X + s * (vj.X - vi.X), vi.Y + s * (vj.Y - vi.Y), vi.Z + s * (vj.Z - vi.Z));
                            f.Add(v); b.Add((Point3D)v.Clone());
                        }
                    }
                    if (f.Count >= 3) front.Add(new Poly(f, p.N, p.W));
                    if (b.Count >= 3) back.Add(new Poly(b, p.N, p.W));
                    break;
            }
        }

        static List<Poly> ToPolys(Mesh m)
        {
            var res = new List<Poly>();
            foreach (var t in m.Triangles)
            {
                var pts = new List<Point3D> { (Point3D)m.Vertices[t.V1].Clone(), (Point3D)m.Vertices[t.V2].Clone(), (Point3D)m.Vertices[t.V3].Clone() };
                if (Vector3D.Cross(new Vector3D(pts[0], pts[1]), new Vector3D(pts[0], pts[2])).Length > 1e-14) res.Add(new Poly(pts));
            }
            return res;
        }

        /// <summary>a minus b, both closed and outward-facing.</summary>
        public static Mesh Subtract(Mesh a, Mesh b)
        {
            var na = new Node(ToPolys(a));
            var nb = new Node(ToPolys(b));
            na.Invert();
            na.ClipTo(nb);
            nb.ClipTo(na);
            nb.Invert();
            nb.ClipTo(na);
            nb.Invert();
            na.Build(nb.AllPolygons());
            na.Invert();
            var v = new List<Point3D>(); var tris = new List<IndexTriangle>();
            foreach (var p in na.AllPolygons())
            {
                int start = v.Count;
                v.AddRange(p.Pts);
                for (int i = 1; i < p.Pts.Count - 1; i++) tris.Add(new IndexTriangle(start, start + i, start + i + 1));
            }
            return new Mesh(v, tris, a.MeshNature);
        }
    }
}
