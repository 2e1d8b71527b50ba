using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils.Geometry.Primitives;

namespace MathUtils
{
	/// <summary>
	/// Axis-aligned 3D box between MinCorner and MaxCorner.
	/// </summary>
	public partial class BoundingBox3D
	{
		public VPoint3D MinCorner { get; }
		public VPoint3D MaxCorner { get; }

		/// <summary>
		/// Corners in any order: each axis is sorted into min and max.
		/// </summary>
		public BoundingBox3D(double x1, double y1, double z1, double x2, double y2, double z2)
		{
			MinCorner = new VPoint3D(Math.Min(x1, x2), Math.Min(y1, y2), Math.Min(z1, z2));
			MaxCorner = new VPoint3D(Math.Max(x1, x2), Math.Max(y1, y2), Math.Max(z1, z2));
		}

		public BoundingBox3D(VPoint3D p1, VPoint3D p2) : this(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z) { }

		/// <summary>
		/// The XY box extruded over the range of <paramref name="zValues"/>.
		/// </summary>
		public BoundingBox3D(BoundingBox2D xy, IEnumerable<double> zValues)
			: this(xy.X1, xy.Y1, zValues.Min(), xy.X2, xy.Y2, zValues.Max())
		{ }

		public BoundingBox3D(BoundingBox2D xy, double z1, double z2)
			: this(xy.X1, xy.Y1, z1, xy.X2, xy.Y2, z2)
		{ }

		/// <summary>
		/// The empty box: min corner at +infinity and max corner at -infinity, so it holds no point.
		/// </summary>
		public static readonly BoundingBox3D Empty = new BoundingBox3D(
			new VPoint3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity),
			new VPoint3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity), true);

		private BoundingBox3D(VPoint3D min, VPoint3D max, bool unsorted)
		{
			MinCorner = min;
			MaxCorner = max;
		}

		public double LengthX => MaxCorner.X - MinCorner.X;
		public double LengthY => MaxCorner.Y - MinCorner.Y;
		public double LengthZ => MaxCorner.Z - MinCorner.Z;

		public VPoint3D Center => new VPoint3D((MinCorner.X + MaxCorner.X) / 2, (MinCorner.Y + MaxCorner.Y) / 2, (MinCorner.Z + MaxCorner.Z) / 2);

		public (double, double) RangeZ => (MinCorner.Z, MaxCorner.Z);

		public BoundingBox2D GetBoundingBoxXY() => new BoundingBox2D(MinCorner.X, MinCorner.Y, MaxCorner.X, MaxCorner.Y);

		/// <summary>
		/// The box seen along Z (its XY box).
		/// </summary>
		public BoundingBox2D GetBoundingBox2D() => GetBoundingBoxXY();

		double Min(int axis) => axis == 0 ? MinCorner.X : axis == 1 ? MinCorner.Y : MinCorner.Z;
		double Max(int axis) => axis == 0 ? MaxCorner.X : axis == 1 ? MaxCorner.Y : MaxCorner.Z;

		/// <summary>
		/// The rectangle over two axes of the box (0 = X, 1 = Y, 2 = Z), e.g. (0, 1) for XY.
		/// </summary>
		public Region2D GetRect((int dim1, int dim2) dims) => new Region2D(Min(dims.dim1), Min(dims.dim2), Max(dims.dim1), Max(dims.dim2));

		public Region2D RectXY() => GetRect((0, 1));

		/// <summary>
		/// The same box with its extent along <paramref name="axis"/> set to
		/// <paramref name="length"/>; the min corner stays where it is.
		/// </summary>
		public BoundingBox3D WithLength(PlaneRegion axis, double length)
		{
			var min = MinCorner;
			return new BoundingBox3D(min.X, min.Y, min.Z,
				axis == PlaneRegion.X ? min.X + length : MaxCorner.X,
				axis == PlaneRegion.Y ? min.Y + length : MaxCorner.Y,
				axis == PlaneRegion.Z ? min.Z + length : MaxCorner.Z);
		}

		public override string ToString() => $"({MinCorner})-({MaxCorner})";
	}
}
