using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;

namespace MathUtils
{
	/// <summary>
	/// Axis-aligned 2D box, X1 &lt;= X2 and Y1 &lt;= Y2. Built from corner values or as the
	/// smallest box around a set of points or boxes.
	/// </summary>
	public class BoundingBox2D
	{
		public double X1 { get; }
		public double Y1 { get; }
		public double X2 { get; }
		public double Y2 { get; }

		/// <summary>
		/// Corners in any order: (x1, y1) and (x2, y2) are sorted into min and max.
		/// </summary>
		public BoundingBox2D(double x1, double y1, double x2, double y2)
		{
			X1 = Math.Min(x1, x2);
			X2 = Math.Max(x1, x2);
			Y1 = Math.Min(y1, y2);
			Y2 = Math.Max(y1, y2);
		}

		/// <summary>
		/// Smallest box holding every point; throws on an empty set.
		/// </summary>
		public BoundingBox2D(IEnumerable<VPoint2D> points)
		{
			bool any = false;
			double x1 = double.PositiveInfinity, y1 = double.PositiveInfinity, x2 = double.NegativeInfinity, y2 = double.NegativeInfinity;
			foreach (var p in points)
			{
				any = true;
				x1 = Math.Min(x1, p.X);
				y1 = Math.Min(y1, p.Y);
				x2 = Math.Max(x2, p.X);
				y2 = Math.Max(y2, p.Y);
			}
			if (!any) throw new ArgumentException("A bounding box needs at least one point.");
			X1 = x1; Y1 = y1; X2 = x2; Y2 = y2;
		}

		/// <summary>
		/// Smallest box holding every box; throws on an empty set.
		/// </summary>
		public BoundingBox2D(IEnumerable<BoundingBox2D> boxes)
			: this(boxes.SelectMany(b => new[] { b.MinCorner, b.MaxCorner }))
		{ }

		/// <summary>
		/// Smallest box holding the bounding box of every curve.
		/// </summary>
		public BoundingBox2D(IEnumerable<ICurve2D> curves)
			: this(curves.Select(c => c.BoundingBox))
		{ }

		public double LengthX => X2 - X1;
		public double LengthY => Y2 - Y1;
		public double Height => LengthY;

		public VPoint2D MinCorner => new VPoint2D(X1, Y1);
		public VPoint2D MaxCorner => new VPoint2D(X2, Y2);
		public VPoint2D Center => new VPoint2D((X1 + X2) / 2, (Y1 + Y2) / 2);

		/// <summary>
		/// The box scaled by <paramref name="factor"/> about its center (1.1 grows each side by 10%).
		/// </summary>
		public BoundingBox2D Expanded(double factor)
		{
			var c = Center;
			var hx = LengthX * factor / 2;
			var hy = LengthY * factor / 2;
			return new BoundingBox2D(c.X - hx, c.Y - hy, c.X + hx, c.Y + hy);
		}

		public bool CompletelyContains(BoundingBox2D other) =>
			other.X1 >= X1 && other.X2 <= X2 && other.Y1 >= Y1 && other.Y2 <= Y2;

		/// <summary>
		/// True when the boxes overlap or touch.
		/// </summary>
		public bool Intersects(BoundingBox2D other) =>
			other.X1 <= X2 && other.X2 >= X1 && other.Y1 <= Y2 && other.Y2 >= Y1;

		/// <summary>
		/// The four sides, counter-clockwise from the min corner: bottom, right, top, left.
		/// </summary>
		public List<LineSegment2D> GetRectangleLines()
		{
			var a = new VPoint2D(X1, Y1);
			var b = new VPoint2D(X2, Y1);
			var c = new VPoint2D(X2, Y2);
			var d = new VPoint2D(X1, Y2);
			return new List<LineSegment2D> { new LineSegment2D(a, b), new LineSegment2D(b, c), new LineSegment2D(c, d), new LineSegment2D(d, a) };
		}

		public static BoundingBox2D operator /(BoundingBox2D box, double s) => new BoundingBox2D(box.X1 / s, box.Y1 / s, box.X2 / s, box.Y2 / s);

		public override string ToString() => $"({X1},{Y1})-({X2},{Y2})";
	}
}
