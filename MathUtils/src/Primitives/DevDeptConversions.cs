using devDept.Geometry;

namespace MathUtils
{
	// Conversions between the primitives and the devDept geometry types.

	public partial struct VPoint2D
	{
		public VPoint2D(Point2D p) : this(p.X, p.Y) { }

		public Point2D ToPoint2D() => new Point2D(X, Y);

		/// <summary>
		/// The point in the XY plane at height <paramref name="z"/>.
		/// </summary>
		public Point3D ToPoint3DXY(double z = 0) => new Point3D(X, Y, z);
	}

	public partial struct VVector2D
	{
		/// <summary>
		/// The vector in the XY plane (Z = 0).
		/// </summary>
		public Vector3D ToVector3D() => new Vector3D(X, Y, 0);
	}

	public partial struct VPoint3D
	{
		public Point3D ToPoint3D() => new Point3D(X, Y, Z);
	}

	public partial struct VVector3D
	{
		public Vector3D ToVector3D() => new Vector3D(X, Y, Z);
	}

	public partial struct VPoint4D
	{
		public Point4D ToPoint4D() => new Point4D(X, Y, Z, W);
	}

	public partial class BoundingBox3D
	{
		public BoundingBox3D(Point3D p1, Point3D p2) : this(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z) { }
	}
}
