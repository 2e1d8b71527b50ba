/*
 * Holds an axis-aligned 3D box as two corner points and uses it for point containment, a quick
 * line-crossing test, and flattening into 2D rectangles. Create scans the points for per-axis
 * minima and maxima. An empty set yields the box spanning the whole double range, so every
 * containment and crossing test passes. LineIntersects picks an axis the line moves along, finds
 * where the line meets that axis's two box faces, and checks the segment between those points
 * against the other two axes with IsInside.
 */
namespace MiraRa._3D
{
    using devDept.Geometry;
    using MathUtils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BoundingRectangle
    {
        /// <summary>
        /// BoxMin and BoxMax are public and mutable; the tests assume each BoxMin coordinate is no
        /// greater than the matching BoxMax one, which both factory methods produce.
        /// </summary>
        public Point3D BoxMin;
        public Point3D BoxMax;

        public BoundingRectangle(Point3D pMin, Point3D pMax)
        {
            this.BoxMin = pMin;
            this.BoxMax = pMax;
        }

        /// <summary>
        /// Spans from the lowest to the highest double on every axis; Create returns it for empty
        /// input, so a caller using the box as a pre-filter rejects nothing.
        /// </summary>
        public static BoundingRectangle CreateMaxExtents()
        {
            var a = new Point3D(double.MinValue, double.MinValue, double.MinValue);
            var b = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
            return new BoundingRectangle(a, b);
        }

        public static BoundingRectangle Create(IEnumerable<Point3D> points)
        {
            // Materialised once so the input is not enumerated twice (length check, then loop).
            var pts = points.ToArray();
            if (pts.Length == 0)
                return CreateMaxExtents();

            // Seeds are the opposite extremes, so the first point overwrites all six; e.g. points
            // (1,5,2) and (3,0,2) give min (1,0,2) and max (3,5,2).
            var minX = double.MaxValue;
            var maxX = double.MinValue;
            var minY = double.MaxValue;
            var maxY = double.MinValue;
            var minZ = double.MaxValue;
            var maxZ = double.MinValue;

            foreach (var pt in pts)
            {
                minX = Math.Min(minX, pt.X);
                minY = Math.Min(minY, pt.Y);
                minZ = Math.Min(minZ, pt.Z);
                maxX = Math.Max(maxX, pt.X);
                maxY = Math.Max(maxY, pt.Y);
                maxZ = Math.Max(maxZ, pt.Z);
            }

            return new BoundingRectangle(new Point3D(minX, minY, minZ), new Point3D(maxX, maxY, maxZ));
        }

        /// <summary>
        /// Bounds are inclusive: a point exactly on a face counts as inside.
        /// </summary>
        public bool ContainsPoint(Point3D p)
        {
            if (p.X < this.BoxMin.X || p.X > this.BoxMax.X)
                return false;

            if (p.Y < this.BoxMin.Y || p.Y > this.BoxMax.Y)
                return false;

            if (p.Z < this.BoxMin.Z || p.Z > this.BoxMax.Z)
                return false;

            return true;
        }

        /// <summary>
        /// Reports whether the interval between two coordinates overlaps [boxMin, boxMax]: each end
        /// is classed below (-1), within (0) or above (1), and the product is non-positive when an
        /// end lies within or the ends lie on opposite sides. E.g. ends -5 and 5 against [0,1] give
        /// -1*1 = -1, true; ends 2 and 3 give 1*1 = 1, false.
        /// </summary>
        private static bool IsInside(double ptMin, double ptMax, double boxMin, double boxMax)
        {
            int minSide = ptMin < boxMin ? -1 : ptMin > boxMax ? 1 : 0;    // which side of boxPlane 1
            int maxSide = ptMax < boxMin ? -1 : ptMax > boxMax ? 1 : 0;    // which side of boxPlane 2
            bool doesCrossOrBothInside = (minSide * maxSide <= 0);

            return doesCrossOrBothInside;
        }

        private bool LineIntersects_Z(MathUtils.ImmutableRay3D line)
        {
            // Line parameters where the line reaches the box's low and high Z faces; no sign limit
            // is applied, so a crossing behind line.Point also counts.
            var minZ_x = (this.BoxMin.Z - line.Point.Z) / line.Direction.Z;
            var maxZ_x = (this.BoxMax.Z - line.Point.Z) / line.Direction.Z;

            var minPoint = ((line.Direction * minZ_x) + line.Point);
            var maxPoint = ((line.Direction * maxZ_x) + line.Point);

            // The line passes through the box only if, between the two Z faces, both its X span
            // and its Y span overlap the box.
            var xIsInsideZRange = IsInside(minPoint.X, maxPoint.X, this.BoxMin.X, this.BoxMax.X);
            var yIsInsideZRange = IsInside(minPoint.Y, maxPoint.Y, this.BoxMin.Y, this.BoxMax.Y);

            return xIsInsideZRange && yIsInsideZRange;
        }

        private bool LineIntersects_Y(MathUtils.ImmutableRay3D line)
        {
            var minY_x = ((this.BoxMin.Y - line.Point.Y) / line.Direction.Y);
            var maxY_x = ((this.BoxMax.Y - line.Point.Y) / line.Direction.Y);

            var minPoint = (line.Direction * minY_x) + line.Point;
            var maxPoint = (line.Direction * maxY_x) + line.Point;

            var xIsInside = IsInside(minPoint.X, maxPoint.X, this.BoxMin.X, this.BoxMax.X);
            var zIsInside = IsInside(minPoint.Z, maxPoint.Z, this.BoxMin.Z, this.BoxMax.Z);

            return xIsInside && zIsInside;
        }

        private bool LineIntersects_X(MathUtils.ImmutableRay3D line)
        {
            var minY_x = ((this.BoxMin.X - line.Point.X) / line.Direction.X);
            var maxY_x = ((this.BoxMax.X - line.Point.X) / line.Direction.X);

            var minPoint = (line.Direction * minY_x) + line.Point;
            var maxPoint = (line.Direction * maxY_x) + line.Point;

            var yIsInside = IsInside(minPoint.Y, maxPoint.Y, this.BoxMin.Y, this.BoxMax.Y);
            var zIsInside = IsInside(minPoint.Z, maxPoint.Z, this.BoxMin.Z, this.BoxMax.Z);

            return yIsInside && zIsInside;
        }

        /// <summary>
        /// Chooses the axis to divide by: Z when Direction.Z is at least 0.1, else Y when
        /// Direction.Y is at least 0.1, else X; e.g. direction (0.7, 0.7, 0.05) goes to
        /// LineIntersects_Y.
        /// </summary>
        public bool LineIntersects(MathUtils.ImmutableRay3D line)
        {
            if (line.Direction.Z < 0.1)
                if (line.Direction.Y < 0.1)
                    return LineIntersects_X(line);
                else
                    return LineIntersects_Y(line);
            else
                return LineIntersects_Z(line);
        }

        /// <summary>
        /// Drops Y and passes X and Z in min, min, max, max order; ToEsgRectangleXY drops Z the
        /// same way.
        /// </summary>
        public esgRectangle ToEsgRectangleXZ()
        {
            return new esgRectangle(this.BoxMin.X, this.BoxMin.Z, this.BoxMax.X, this.BoxMax.Z);
        }

        public esgRectangle ToEsgRectangleXY()
        {
            return new esgRectangle(this.BoxMin.X, this.BoxMin.Y, this.BoxMax.X, this.BoxMax.Y);
        }
    }
}
