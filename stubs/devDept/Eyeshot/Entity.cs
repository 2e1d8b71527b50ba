// Stand-in for the devDept CAD library (devDept.Eyeshot.Entities base entity and curve interface), written from the callers.
using System;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum colorMethodType { byLayer, byEntity, byParent }

    public enum sweepMethodType { FrenetSerret, RotationMinimizing }

    /// <summary>A drawable object: holds its vertices and display attributes and moves with TransformBy.</summary>
    public class Entity
    {
        public Color Color { get; set; } = Color.Black;
        public colorMethodType ColorMethod { get; set; } = colorMethodType.byLayer;
        public float LineWeight { get; set; } = 1;
        public int LayerIndex { get; set; }
        /// <summary>-1 when the entity belongs to no group.</summary>
        public int GroupIndex { get; set; } = -1;

        public virtual Point3D[] Vertices { get; set; }

        /// <summary>Corners of the axis-aligned box around the vertices (null when there are none).</summary>
        public Point3D BoxMin => Vertices == null || Vertices.Length == 0 ? null : new Point3D(Vertices.Min(p => p.X), Vertices.Min(p => p.Y), Vertices.Min(p => p.Z));
        public Point3D BoxMax => Vertices == null || Vertices.Length == 0 ? null : new Point3D(Vertices.Max(p => p.X), Vertices.Max(p => p.Y), Vertices.Max(p => p.Z));

        public virtual void TransformBy(Transformation t)
        {
            if (Vertices == null) return;
            // a point object listed more than once (shared by triangles) moves once
            foreach (var v in Vertices.Distinct()) v.TransformBy(t);
        }

        public void Translate(double dx, double dy, double dz) => TransformBy(new Translation(dx, dy, dz));
        public void Translate(Vector3D v) => TransformBy(new Translation(v));

        public void Rotate(double angle, Vector3D axis) => TransformBy(new Rotation(angle, axis));
        public void Rotate(double angle, Vector3D axis, Point3D center) => TransformBy(new Rotation(angle, axis, center));

        public void Scale(double sx, double sy, double sz) => TransformBy(new devDept.Geometry.Scale(sx, sy, sz));

        /// <summary>Rebuilds the vertices from the defining data; the chordal error bounds the tessellation.</summary>
        public virtual void Regen(double chordalErr) { }

        public virtual object Clone()
        {
            var e = (Entity)MemberwiseClone();
            e.Vertices = Vertices?.Select(p => (Point3D)p.Clone()).ToArray();
            return e;
        }

        protected void CopyAttributesTo(Entity e)
        {
            e.Color = Color; e.ColorMethod = ColorMethod; e.LineWeight = LineWeight; e.LayerIndex = LayerIndex; e.GroupIndex = GroupIndex;
        }
    }

    /// <summary>What every curve entity answers.</summary>
    public interface ICurve
    {
        Point3D StartPoint { get; }
        Point3D EndPoint { get; }
        Vector3D StartTangent { get; }
        Vector3D EndTangent { get; }
        bool IsClosed { get; }
        Interval Domain { get; }
        double Length();
        Point3D PointAt(double t);
        bool ClosestPointTo(Point3D p, out double t);
        bool IsPlanar(double tolerance, out Plane plane);
        bool IsLinear(double tolerance, out Segment3D segment);
        Mesh SweepAsMesh(ICurve rail, double tolerance, sweepMethodType method, Mesh.natureType nature);
        Solid SweepAsSolid(ICurve rail, double tolerance, sweepMethodType method);
        Mesh RevolveAsMesh(double startAngle, double revolveAngle, Vector3D axis, Point3D center, int slices, double tolerance, Mesh.natureType nature);
    }
}
