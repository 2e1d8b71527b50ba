// Stand-in for the devDept CAD library (devDept.Eyeshot.Entities solids, surfaces, text, blocks), written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    /// <summary>A closed body, kept as its boundary triangle mesh.</summary>
    public class Solid : Entity
    {
        internal Mesh Boundary { get; private set; }

        internal Solid(Mesh boundary) { Boundary = boundary; Color = boundary.Color; ColorMethod = boundary.ColorMethod; }

        public override Point3D[] Vertices { get => Boundary.Vertices; set => Boundary.Vertices = value; }

        public bool IsClosed => Boundary.IsClosed;
        public bool IsPointInside(Point3D p) => Boundary.IsPointInside(p);
        public Mesh ConvertToMesh() { var m = (Mesh)Boundary.Clone(); CopyAttributesTo(m); return m; }

        /// <summary>A box from the origin to (width, depth, height).</summary>
        public static Solid CreateBox(double width, double depth, double height) => new Solid(Mesh.CreateBox(width, depth, height));

        /// <summary>A cylinder whose axis runs from bottomCenter to topCenter.</summary>
        public static Solid CreateCylinder(double radius, Point3D bottomCenter, Point3D topCenter, int slices) =>
            new Solid(Mesh.CreateCylinder(radius, bottomCenter, topCenter, slices));

        /// <summary>What is left of a when b is taken away (Boolean difference of the closed boundaries); null when nothing is left.</summary>
        public static Solid[] Difference(Solid a, Solid b)
        {
            var result = Csg.Subtract(a.Boundary, b.Boundary);
            if (result.Triangles.Length == 0) return null;
            var s = new Solid(result);
            a.CopyAttributesTo(s);
            return new[] { s };
        }

        public override object Clone() { var s = new Solid((Mesh)Boundary.Clone()); CopyAttributesTo(s); return s; }
    }

    /// <summary>A boundary-represented solid: vertices, edges on curves, faces on surfaces bounded by loops of oriented edges.</summary>
    public class Solid3D : Entity
    {
        public class Vertex : Point3D
        {
            public Vertex(double x, double y, double z) : base(x, y, z) { }
            public override object Clone() => new Vertex(X, Y, Z);
        }

        public class Edge
        {
            public ICurve Curve { get; }
            public int Start { get; }
            public int End { get; }
            public Edge(ICurve curve, int start, int end) { Curve = curve; Start = start; End = end; }
        }

        public class OrientedEdge
        {
            public int Index { get; }
            public bool Sense { get; }
            public OrientedEdge(int index, bool sense) { Index = index; Sense = sense; }
        }

        public class Loop
        {
            public OrientedEdge[] Edges { get; }
            public bool Outer { get; }
            public Loop(OrientedEdge[] edges, bool outer = true) { Edges = edges; Outer = outer; }
        }

        public class Face
        {
            public Surface Surface { get; }
            public Loop[] Loops { get; }
            public bool Sense { get; }
            public Face(Surface surface, Loop loop, bool sense) { Surface = surface; Loops = new[] { loop }; Sense = sense; }
        }

        public Edge[] Edges { get; }
        public Face[] Faces { get; }

        public Solid3D(Point3D[] vertices, Edge[] edges, Face[] faces)
        {
            Vertices = vertices;
            Edges = edges;
            Faces = faces;
        }

        /// <summary>True when every edge bounds exactly two face loops.</summary>
        public bool IsClosed
        {
            get
            {
                var uses = new int[Edges.Length];
                foreach (var f in Faces) foreach (var l in f.Loops) foreach (var e in l.Edges) uses[e.Index]++;
                return uses.All(u => u == 2);
            }
        }

        /// <summary>The stand-in keeps the boundary data but does not evaluate its surfaces.</summary>
        public bool IsPointInside(Point3D p) =>
            throw new NotSupportedException("The devDept stand-in cannot test points against a boundary-represented Solid3D.");
    }

    /// <summary>Base of the surface entities (they keep their defining data).</summary>
    public abstract class Surface : Entity { }

    /// <summary>The plane through origin spanned by two directions.</summary>
    public class PlanarSurf : Surface
    {
        public Plane Plane { get; }
        public PlanarSurf(Point3D origin, Vector3D u, Vector3D v) { Plane = new Plane(origin, u, v); }
    }

    /// <summary>The cylinder of given radius about the axis through origin.</summary>
    public class CylindricalSurf : Surface
    {
        public Point3D Origin { get; }
        public Vector3D Axis { get; }
        public Vector3D RefDirection { get; }
        public double Radius { get; }
        public CylindricalSurf(Point3D origin, Vector3D axis, Vector3D refDirection, double radius) { Origin = origin; Axis = axis; RefDirection = refDirection; Radius = radius; }
    }

    /// <summary>The surface swept by a curve moved along a vector.</summary>
    public class TabulatedSurf : Surface
    {
        public ICurve Directrix { get; }
        public Vector3D Direction { get; }
        public TabulatedSurf(ICurve directrix, Vector3D direction) { Directrix = directrix; Direction = direction; }
    }

    /// <summary>A text label lying in a plane at an insertion point.</summary>
    public class Text : Entity
    {
        public enum alignmentType { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BaselineLeft, BaselineCenter, BaselineRight, BottomLeft, BottomCenter, BottomRight }

        public Plane Plane { get; private set; }
        public string TextString { get; set; }
        public double Height { get; set; }
        public alignmentType Alignment { get; set; }
        public Point3D InsertionPoint => Vertices[0];

        public Text(Plane plane, Point3D insertionPoint, string text, double height, alignmentType alignment)
        {
            Plane = new Plane(insertionPoint, plane.AxisX, plane.AxisY);
            Vertices = new[] { (Point3D)insertionPoint.Clone() };
            TextString = text; Height = height; Alignment = alignment;
        }

        public Text(Plane plane, string text, double height, alignmentType alignment) : this(plane, plane.Origin, text, height, alignment) { }

        public override void TransformBy(Transformation t)
        {
            base.TransformBy(t);
            Plane.TransformBy(t);
        }

        public override object Clone() { var x = (Text)base.Clone(); x.Plane = (Plane)Plane.Clone(); return x; }
    }

    /// <summary>A placed copy of a named block.</summary>
    public class BlockReference : Entity
    {
        public string BlockName { get; }
        public Transformation Transformation { get; }

        public BlockReference(string blockName, Transformation transformation) { BlockName = blockName; Transformation = transformation; }

        /// <summary>Copies of the block's entities moved to where this reference places them.</summary>
        public Entity[] GetEntities(Dictionary<string, Block> blocks)
        {
            if (!blocks.TryGetValue(BlockName, out var block)) return new Entity[0];
            return block.Entities.Select(e => { var c = (Entity)e.Clone(); c.TransformBy(Transformation); return c; }).ToArray();
        }
    }
}

namespace devDept.Eyeshot
{
    /// <summary>A named group of entities that block references place.</summary>
    public class Block
    {
        public string Name { get; }
        public List<Entities.Entity> Entities { get; } = new List<Entities.Entity>();
        public Block(string name) { Name = name; }
    }
}
