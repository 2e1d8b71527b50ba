/*
 * Stores an axis-aligned rectangle as its four edge coordinates. Corners can be given in any
 * order. It tests whether a point lies inside, with the edges counted as inside, and lists the
 * four edges as line segments.
 */
using System;
using System.Collections.Generic;

namespace MathUtils.Geometry.Primitives
{
    /// <summary>
    /// A rectangular area.
    /// </summary>
    public class Region2D
    {
        /// <summary>
        /// Orders the coordinates, so any two opposite corners work. Example: (3,5) and (1,2) give
        /// Left 1, Right 3, Top 5, Bottom 2.
        /// </summary>
        public Region2D(double x1, double y1,
                        double x2, double y2)
        {
            this.Left = Math.Min(x1, x2);
            this.Right = Math.Max(x1, x2);
            this.Top = Math.Max(y1, y2);
            this.Bottom = Math.Min(y1, y2);
        }

        public Region2D(VPoint2D p1, VPoint2D p2)
        : this(p1.X, p1.Y, p2.X, p2.Y)
        { }

        /// <summary>
        /// Min x.
        /// </summary>
        public double Left { get; }
        /// <summary>
        /// Max x.
        /// </summary>
        public double Right { get; }
        /// <summary>
        /// Max y.
        /// </summary>
        public double Top { get; }
        /// <summary>
        /// Min y.
        /// </summary>
        public double Bottom { get; }

        public bool ContainsPoint(double x, double y) => ContainsPoint(this, x, y);
        public bool ContainsPoint(VPoint2D p) => ContainsPoint(this, p.X, p.Y);

        /// <summary>
        /// The comparisons are strict, so points on the edges or corners count as contained. With
        /// the region above, (1,2) is inside and (0.9,2) is not.
        /// </summary>
        public static bool ContainsPoint(Region2D rect, double x, double y)
        {
            if (x < rect.Left || x > rect.Right)
                return false;
            else if (y > rect.Top || y < rect.Bottom)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Yields the bottom, right, top and left edges in that order, each starting where the
        /// previous one ends. This runs counter-clockwise when y increases upward.
        /// </summary>
        public IEnumerable<LineSegment2D> Lines()
        {
            yield return new LineSegment2D(Left, Bottom, Right, Bottom);
            yield return new LineSegment2D(Right, Bottom, Right, Top);
            yield return new LineSegment2D(Right, Top, Left, Top);
            yield return new LineSegment2D(Left, Top, Left, Bottom);
        }
    }
}
