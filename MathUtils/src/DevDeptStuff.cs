/*
 * Extension helpers built on the geometry library's points, vectors, planes, rays,
 * transformations, curves and meshes. Most helpers clone first and then mutate the clone, so the
 * caller's object is left unchanged. Rays are made finite with the public static LONG_RAY_LENGTH
 * before intersection. Solve2x2 feeds IntersectPlane, which uses IsFinite to detect a singular
 * system and then retries on another coordinate plane. LONG_RAY_LENGTH and DEFAULT_TOLERANCE are
 * writable statics, so a change to either affects every later caller.
 */
using devDept.Geometry;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;

using MathUtils.Geometry;

namespace MathUtils
{
    /// <summary>
    /// Converts the library's point and vector types into the V-prefixed types, with XY or XZ
    /// variants that keep two coordinates and drop the third.
    /// </summary>
    public static class PointExtensions
    {
        public static VPoint2D ToVPoint2D(this Point2D p) => new VPoint2D(p.X, p.Y);
        public static VPoint3D ToVPoint3D(this Point3D p) => new VPoint3D(p.X, p.Y, p.Z);
        public static VPoint4D ToVPoint4D(this Point4D p) => new VPoint4D(p.X, p.Y, p.Z, p.W);
        public static VVector3D ToVVector3D(this Vector3D p) => new VVector3D(p.X, p.Y, p.Z);

        public static VVector2D ToVVector2D(this VVector3D p) => new VVector2D(p.X, p.Y);
        public static VVector2D ToVVector2DXY(this VVector3D p) => new VVector2D(p.X, p.Y);
        /// <summary>
        /// The second component of the result is Z, so a vector lying in the XZ plane keeps its
        /// magnitude.
        /// </summary>
        public static VVector2D ToVVector2DXZ(this VVector3D p) => new VVector2D(p.X, p.Z);

        public static Point2D ToPoint2DXY(this Point3D p) => new Point2D(p.X, p.Y);
        public static Point2D ToPoint2DXZ(this Point3D p) => new Point2D(p.X, p.Z);
        public static VPoint2D ToVPoint2DXY(this Point3D p) => new VPoint2D(p.X, p.Y);
        public static VPoint2D ToVPoint2DXZ(this Point3D p) => new VPoint2D(p.X, p.Z);

        /// <summary>
        /// The dot product is taken on Point3D, so a difference of two points can be dotted without
        /// first converting it to a vector.
        /// </summary>
        public static double Dot(this Point3D a, Point3D b) => (a.X * b.X) + (a.Y * b.Y) + (a.Z * b.Z);

        public static ImmutableRay3D ToVRay3D(this VRay2D ray) => new ImmutableRay3D(ray.Point.ToPoint3DXY(0), ray.Direction.ToVector3D());
    }

    public static class DevDeptStuff
    {
        /// <summary>
        /// The length a ray is stretched to when it becomes a Segment3D, so only hits within this
        /// distance of the ray's start are found.
        /// </summary>
        public static double LONG_RAY_LENGTH = 1e8;
        public static double DEFAULT_TOLERANCE = 1e-4;

        /// <summary>
        /// Passes t_0to1 unchanged to PointAt.
        /// </summary>
        public static Point3D PercentAcross(this Segment3D seg, double t_0to1)
        {
            return seg.PointAt(t_0to1);
        }

        #region Manipulate Stuff
        /// <summary>
        /// Clones before TransformBy, so the original point stays untransformed; the Vector3D,
        /// Plane and Mesh overloads follow the same pattern.
        /// </summary>
        public static Point3D Transformed(this Point3D p, Transformation trans)
        {
            Point3D p2 = p.Clone() as Point3D;
            p2.TransformBy(trans);
            return p2;
        }

        public static Vector3D Transformed(this Vector3D p, Transformation trans)
        {
            Vector3D p2 = p.Clone() as Vector3D;
            p2.TransformBy(trans);
            return p2;
        }

        public static Plane Transformed(this Plane p, Transformation trans)
        {
            Plane p2 = p.Clone() as Plane;
            p2.TransformBy(trans);
            return p2;
        }

        public static Vector3D Normalized(this Vector3D v)
        {
            Vector3D v2 = v.Clone() as Vector3D;
            v2.Normalize();
            return v2;
        }

        /// <summary>
        /// Aligns a plane whose normal is the Z axis with the plane through ray.Point normal to
        /// ray.Direction, so Z maps onto the ray's direction; the X and Y variants below do the
        /// same for their axes.
        /// </summary>
        public static Transformation AsZAxisTransformation(this ImmutableRay3D ray)
        {
            return new Align3D(new Plane(Vector3D.AxisZ), ray.ToPlane());
        }

        public static Transformation AsYAxisTransformation(this ImmutableRay3D ray)
        {
            return new Align3D(new Plane(Vector3D.AxisY), ray.ToPlane());
        }

        public static Transformation AsXAxisTransformation(this ImmutableRay3D ray)
        {
            return new Align3D(new Plane(Vector3D.AxisX), ray.ToPlane());
        }

        /// <summary>
        /// Flips v only when the dot product is strictly negative, so a perpendicular v2 (dot 0)
        /// keeps v as it is; for example, v=(1,0,0) and v2=(-1,1,0) give a dot of -1, so (-1,0,0)
        /// is returned.
        /// </summary>
        public static Vector3D ReversedIfOppositeDirection(this Vector3D v, Vector3D v2)
        {
            if (Vector3D.Dot(v, v2) < 0) return v.Reversed();
            return v;
        }

        public static ImmutableRay3D ReversedIfOppositeDirection(this ImmutableRay3D ray, Vector3D v2)
        {
            if (Vector3D.Dot(ray.Direction, v2) < 0) return ray.Reversed();
            return ray;
        }

        public static Vector3D ToVector(this Point3D p) { return new Vector3D(p.X, p.Y, p.Z); }

        /// <summary>
        /// Normalizes the target so the result is the scalar projection times a unit vector; for
        /// example, v=(3,4,0) onto (2,0,0) gives 3*(1,0,0)=(3,0,0).
        /// </summary>
        public static Vector3D ProjectTo(this Vector3D v, Vector3D vectorToProjectOnto)
        {
            Vector3D v_norm = vectorToProjectOnto.Normalized();
            return Vector3D.Dot(v, v_norm) * v_norm;
        }

        /// <summary>
        /// Projects the offset between the two base points onto the unit common normal. This only
        /// has meaning when the directions are not parallel, because the cross product's length is
        /// the divisor.
        /// </summary>
        public static double DistanceBetweenSkewLines(this ImmutableRay3D line1, ImmutableRay3D line2)
        {
            Vector3D direction_cross = Vector3D.Cross(line1.Direction, line2.Direction);
            return Math.Abs(Vector3D.Dot(direction_cross / direction_cross.Length, line1.Point - line2.Point));
        }

        /// <summary>
        /// Finds the common perpendicular of two lines. Each end point is found by intersecting one
        /// line with the plane that contains the other line and the common normal v3.
        /// </summary>
        public static Segment3D SegmentBetweenSkewLines(this ImmutableRay3D line1, ImmutableRay3D line2)
        {
            Vector3D v1 = line1.Direction;
            Vector3D v2 = line2.Direction;
            Vector3D v3 = Vector3D.Cross(line1.Direction, line2.Direction);
            Vector3D np1 = Vector3D.Cross(line1.Direction, v3); // normal to plane defined by pt1/dir1, plane is parallel to pt2/dir2
            Vector3D np2 = Vector3D.Cross(line2.Direction, v3); // normal to plane defined by pt2/dir2, plane is parallel to pt1/dir1

            // The difference is kept as a Point3D so the Dot extension above applies to it.
            Point3D p2p1 = (line2.Point - line1.Point);
            Point3D p = line1.Point + ((p2p1.Dot(np2) / v1.Dot(np2)) * v1); // closest point on line 1 to line 2
            Point3D p_2 = line2.Point - ((p2p1.Dot(np1) / v2.Dot(np1)) * v2); // closest point on line 2 to line 1
                                                                              // note that closest point on line 2 to line 1 is not the same as the closest on line 1 to line 2
            Segment3D s = new Segment3D(p, p_2);
            return s;
        }

        public static Transformation Inverse(this Transformation t)
        {
            Transformation t2 = t.Clone() as Transformation;
            // Invert works on the clone and reports failure, so a singular transformation raises
            // ArgumentException and the caller's transformation is never altered.
            if (!t2.Invert()) throw new ArgumentException("transformation not invertable");
            return t2;
        }

        public static Transformation Transposed(this Transformation t)
        {
            Transformation t2 = t.Clone() as Transformation;
            t2.Transpose();
            return t2;
        }

        public static Vector3D Reversed(this Vector3D v)
        {
            Vector3D vec_negated = v.Clone() as Vector3D;
            vec_negated.Negate();
            return vec_negated;
        }

        public static ImmutableRay3D Reversed(this ImmutableRay3D v)
        {
            return new ImmutableRay3D(v.Point, v.Direction.Reversed());
        }

        /// <summary>
        /// Any plane hit beyond LONG_RAY_LENGTH is not found; bothDirections is passed through to
        /// ToSegment.
        /// </summary>
        public static bool IntersectRay(this Plane plane, ImmutableRay3D ray, out Point3D point, bool bothDirections = false)
        {
            return ray.ToSegment(LONG_RAY_LENGTH, bothDirections).IntersectWith(plane, out point);
        }

        /// <summary>
        /// Returns false for NaN and for both infinities; IntersectPlane uses this to detect a zero
        /// determinant.
        /// </summary>
        public static bool IsFinite(this double v)
        {
            return !double.IsNaN(v) && !double.IsInfinity(v);
        }

        /// <summary>
        /// Uses Cramer's rule on [a b; c d][x y] = [B1 B2]; for example, a=2, b=1, c=1, d=3, B1=5,
        /// B2=10 gives a determinant of 5, x=1 and y=3. A zero determinant makes det_1 infinite, so
        /// x and y come back infinite or NaN instead of an exception being thrown.
        /// </summary>
        public static void Solve2x2(double a, double b, double c, double d, double B1, double B2, out double x, out double y)
        {
            double det_1 = 1.0 / (a * d - b * c);
            x = (B1 * d - B2 * b) * det_1;
            y = (-(B1 * c) + B2 * a) * det_1;
        }

        // https://resources.wolframcloud.com/FormulaRepository/resources/Intersection-Line-of-Two-Planes
        public static ImmutableRay3D IntersectPlane(this Plane p1, Plane p2)
        {
            // The line's direction is the cross product of the two plane normals; a point on the
            // line is then found by fixing one coordinate at zero and solving each plane's
            // a*x+b*y+c*z = -d.
            Vector3D direction = Vector3D.Cross((Vector3D)p1.Equation, (Vector3D)p2.Equation);

            // z = 0
            double x, y;
            // For example, the planes x=1 (1,0,0,-1) and y=2 (0,1,0,-2) give x=1 and y=2, so the
            // ray starts at (1,2,0) with direction (0,0,1).
            Solve2x2(p1.Equation.X, p1.Equation.Y, p2.Equation.X, p2.Equation.Y, -p1.Equation.D, -p2.Equation.D, out x, out y);
            if (x.IsFinite() && y.IsFinite())
            {
                return new ImmutableRay3D(new Point3D(x, y, 0), direction);
            }
            else
            {
                // y = 0
                double double_x, double_z;
                // This is reached when the z=0 system is singular, for instance when the line lies
                // parallel to the XY plane; y=0 and then x=0 are tried next.
                Solve2x2(p1.Equation.X, p1.Equation.Z, p2.Equation.X, p2.Equation.Z, -p1.Equation.D, -p2.Equation.D, out double_x, out double_z);
                if (double_x.IsFinite() && double_z.IsFinite())
                {
                    return new ImmutableRay3D(new Point3D(double_x, 0, double_z), direction);
                }
                else
                {
                    // x = 0
                    Solve2x2(p1.Equation.Y, p1.Equation.Z, p2.Equation.Y, p2.Equation.Z, -p1.Equation.D, -p2.Equation.D, out y, out double_z);
                    if (y.IsFinite() && double_z.IsFinite())
                    {
                        return new ImmutableRay3D(new Point3D(0, y, double_z), direction);
                    }
                    else
                    {
                        // All three systems are singular, as happens for parallel planes whose
                        // normals have a zero cross product.
                        throw new ApplicationException();
                    }
                }
            }
        }
        #endregion

        #region .EntityTypes
        public static Mesh Transformed(this Mesh p, Transformation trans)
        {
            Mesh p2 = p.Clone() as Mesh;
            p2.TransformBy(trans);
            return p2;
        }

        /// <summary>
        /// points is always assigned, even when the result is false or an exception is thrown; only
        /// Line and LinearPath are handled.
        /// </summary>
        public static bool IntersectCurve(this Plane plane, ICurve curve, out List<Point3D> points)
        {
            points = new List<Point3D>();
            if (curve is Line)
            {
                Line curve_as_line = curve as Line;
                Segment3D line_as_segment = new Segment3D(curve_as_line.StartPoint, curve_as_line.EndPoint);
                if (line_as_segment.IntersectWith(plane, out Point3D pointAtIntersection))
                { points.Add(pointAtIntersection); return true; }
                return false;
            }
            else if (curve is LinearPath)
            {
                bool anyIntersections = false;
                LinearPath curve_as_path = curve as LinearPath;
                // Each pair of consecutive vertices forms one segment; a path with fewer than two
                // vertices runs no iterations and returns false.
                for (int i = 0; i < curve_as_path.Vertices.Length - 1; i++)
                {
                    Segment3D dummy_segment = new Segment3D(curve_as_path.Vertices[i], curve_as_path.Vertices[i + 1]);
                    if (dummy_segment.IntersectWith(plane, out Point3D pointAtIntersection))
                    {
                        points.Add(pointAtIntersection);
                        anyIntersections = true;
                    }
                }
                return anyIntersections;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The direction is normalized. When backwards is true, the ray starts at EndPoint and
        /// points back toward StartPoint.
        /// </summary>
        public static ImmutableRay3D ToRay(this Line line, bool backwards = false)
        {
            Vector3D v = Vector3D.Subtract(line.EndPoint, line.StartPoint);
            v.Normalize();
            if (backwards)
            {
                v.Negate();
                return new ImmutableRay3D(line.EndPoint, v);
            }
            return new ImmutableRay3D(line.StartPoint, v);
        }

        public static Plane ToPlane(this ImmutableRay3D ray)
        {
            return new Plane(ray.Point, ray.Direction);
        }

        public static Segment3D ToSegment(this ImmutableRay3D ray)
        {
            return ray.ToSegment(LONG_RAY_LENGTH, false);
        }

        /// <summary>
        /// Uses only the parameter t from the closest-point query and evaluates the curve there.
        /// </summary>
        public static Point3D ClosestPointTo(this ICurve curve, Point3D p)
        {
            curve.ClosestPointTo(p, out double t);
            return curve.PointAt(t);
        }

        public static bool IsLinear(this ICurve curve)
        {
            // Tests linearity against DEFAULT_TOLERANCE and discards the fitted segment.
            return curve.IsLinear(DEFAULT_TOLERANCE, out Segment3D dummy);
        }
        #endregion .EntityTypes

        #region Mesh Stuff
        /// <summary>
        /// Reads the triangle's vertex indices in V1, V2, V3 order and passes the three points to
        /// the Vector3D constructor.
        /// </summary>
        public static Vector3D GetNormal(this Mesh mesh, IndexTriangle triangle)
        {
            Point3D p1 = mesh.Vertices[triangle.V1];
            Point3D p2 = mesh.Vertices[triangle.V2];
            Point3D p3 = mesh.Vertices[triangle.V3];
            return new Vector3D(p1, p2, p3);
        }
        #endregion

        #region Points
        /// <summary>
        /// Each element is cloned, so changing a returned point does not affect the source array.
        /// </summary>
        public static Point3D[] ClonePointArray(this Point3D[] points)
        {
            Point3D[] ret_points = new Point3D[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                ret_points[i] = points[i].Clone() as Point3D;
            }
            return ret_points;
        }

        /// <summary>
        /// Swaps the Y and Z components, for example (1,2,3) becomes (1,3,2); this is a reflection,
        /// so it reverses handedness.
        /// </summary>
        public static Vector3D SwapYZ(this Vector3D v) { return new Vector3D(v.X, v.Z, v.Y); }
        public static Point3D SwapYZ(this Point3D p) { return new Point3D(p.X, p.Z, p.Y); }
        public static ImmutableRay3D SwapYZ(this ImmutableRay3D r) { return new ImmutableRay3D(r.Point.SwapYZ(), r.Direction.SwapYZ()); }
        #endregion

        #region Polygonal Entity
        public static Segment2D ToSegment2DXY(this Segment3D seg)
        {
            return new Segment2D(seg.P0.ToPoint2DXY(), seg.P1.ToPoint2DXY());
        }

        /// <summary>
        /// Keeps X and Z, so each 2D point's second coordinate is the Z value.
        /// </summary>
        public static Segment2D ToSegment2DXZ(this Segment3D seg)
        {
            return new Segment2D(seg.P0.ToPoint2DXZ(), seg.P1.ToPoint2DXZ());
        }
        #endregion

        #region Vector
        /// <summary> Angle in radians </summary>
        public static double Angle_rad(this Vector2D v)
        {
            // Atan2 returns a value in (-π, π] measured from +X; for example, (0,1) gives π/2 and
            // (-1,0) gives π.
            return Math.Atan2(v.Y, v.X);
        }

        /// <summary> Angle in degrees </summary>
        public static double Angle_deg(this Vector2D v) { return Angles.Degrees(Math.Atan2(v.Y, v.X)); }
        #endregion
    }
}
