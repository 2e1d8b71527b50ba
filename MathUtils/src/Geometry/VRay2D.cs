/*
 * Represents a 2D ray as an anchor Point and a Direction that the constructors pass through
 * Normalized(), and exposes it through the open-curve interfaces. Points are reached by moving
 * from Point along Direction, and the curve parameter u is that distance. Point queries project (p
 * - Point) onto Direction with a dot product; some clamp negative results to the anchor, others
 * return them signed. Equality and hashing use only Point and Direction.
 */
using MathNet.Numerics.LinearAlgebra;
using MathUtils.Geometry.Primitives;
using System;


namespace MathUtils.Geometry
{
    /// <summary>
    /// like line but without exact end. Shorter and more intuitive than Line.
    /// </summary>
    public readonly struct VRay2D : IOpenCurve2D, ICurve2D, IEquatable<VRay2D>
    {
        /// <summary>
        /// Representation of a point on an infinite line, and its direction this line.
        /// </summary>
        public VPoint2D Point { get; }

        public VVector2D Direction { get; }

        /// <summary>
        /// A sentinel built from the Invalid constants of the point and vector types.
        /// </summary>
        public static readonly VRay2D InvalidRay = new VRay2D(VPoint2D.Invalid, VVector2D.Invalid);

        /// <summary>
        /// Representation of a point on an infinite line, and this points relative position. Direction is result of normalizing (point2 - point1) point
        /// </summary>
        public VRay2D(VPoint2D point1, VPoint2D point2) : this(point1, (point2 - point1)) { }

        /// <summary>
        /// Converts both points and chains to the two-point constructor, so Direction runs from
        /// point1 toward point2; for example, (0,0) and (3,4) give the vector (3,4) before
        /// normalizing.
        /// </summary>
        public VRay2D(devDept.Geometry.Point2D point1, devDept.Geometry.Point2D point2) : this(point1.ToVPoint2D(), point2.ToVPoint2D())
        {

        }

        /// <summary>
        /// Representation of a point on an infinite line, and this points relative position. Direction is normalized.
        /// </summary>
        public VRay2D(VPoint2D point, VVector2D direction)
        {
            this.Point = point;
            // Every constructor path ends here, so each distance argument in the methods below is
            // scaled by the normalized Direction.
            this.Direction = direction.Normalized();
        }

        /// <summary>
        /// Point at startTangent * distanceFromStart
        /// </summary>
        /// <returns></returns>
        public VPoint2D PointAtDistance(double length)
        {
            return this.Point + Direction * length;
        }

        /// <summary>
        /// Scale, Rotate/Reflect/Sheer - means transform the Point and Direction 
        /// </summary>
        public VRay2D Transformed(Transformation2D trans)
        {
            // The transformed Direction is normalized again by the constructor, so a scaling moves
            // Point but leaves Direction at normalized length.
            return new VRay2D(this.Point.Transformed(trans), this.Direction.Transformed(trans));
        }

        public VRay2D RayAtDistance(double distance)
        {
            // Only the anchor moves; a negative distance moves it backwards. With Point (0,0),
            // Direction (1,0) and distance 2, the new anchor is (2,0).
            VPoint2D p = Point + Direction * distance;
            return new VRay2D(p, Direction);
        }

        /// <summary>
        /// Length is distance from ray's anchorPoint Point
        /// </summary>
        public MathUtils.Geometry.Primitives.LineSegment2D ToSegment(double length, bool bothDirections = false)
        {
            if(bothDirections)
            {
                // The segment is centred on Point and spans 2 * length in total.
                return new LineSegment2D(Point - Direction * length, Point + Direction * length);
            }
            return new LineSegment2D(Point, Point + Direction * length);
        }

        /// <summary>
        /// Signed length of the projection of (p - Point) on Direction
        /// </summary>
        public double ProjectPointToInfiniteLine(VPoint2D p)
        {
            var pointToP = p - Point;
            // Dotting with the normalized Direction gives a signed distance along the ray. With
            // Point (0,0) and Direction (1,0), p (3,5) gives 3 and p (-2,1) gives -2.
            var projectP = VVector2D.Dot(new VVector2D(pointToP.X, pointToP.Y), Direction);
            return projectP;
        }

        public VPoint2D ClosestPointTo(VPoint2D p)
        {
            var ret = ProjectPointToInfiniteLine(p);
            // The ray does not extend behind its anchor, so a negative projection clamps to Point.
            if (ret < 0)
            {
                return Point;
            }
            return Point + ret * Direction;
        }

        /// <summary>
        /// returns a boolean result of whether or not a point is on a valid segment or not.
        /// </summary>
        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1E-05)
        {
            // Repeats the projection. Any negative value is rejected outright, with no tolerance,
            // unlike DistanceFromStart, which accepts values down to -tolerance.
            var proj = VVector2D.Dot(p - Point, Direction);
            if (proj < 0)
                return false;
            // Measures the perpendicular gap between p and its foot point on the ray.
            if (PointAtDistance(proj).Distance(p) > tolerance)
                return false;
            return true;
        }

        /// <summary>
        /// Same Point, opposite Direction
        /// </summary>
        public VRay2D Reversed()
        {
            return new VRay2D(Point, -Direction);
        }

        public PointLeftRight PointOnLeftOrRightSide(VPoint2D p)
        {
            var lp = p - Point;
            // Only the sign of the cross product is used; an exact zero counts as OnLine, with no
            // tolerance.
            var cp = VVector2D.CrossProductZ(Direction, lp);
            if (cp < 0)
                return PointLeftRight.Right;
            if (cp > 0)
                return PointLeftRight.Left;
            return PointLeftRight.OnLine;
        }

        public bool IsValid
        {
            get
            {
                // All three conditions must hold: a valid direction, a positive direction length,
                // and a valid point.
                if (this.Direction.IsValid)
                {
                    if (this.Direction.Length > 0)
                    {
                        if (this.Point.IsValid)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public VPoint2D StartPoint { get { return this.Point; } }

        public VVector2D StartTangent { get { return this.Direction; } }

        public VVector2D EndTangent { get { return this.Direction; } }

        //Infinite
        public VPoint2D EndPoint { get { return this.Point + new VVector2D(Direction.X == 0 ? 0 : Direction.X * double.PositiveInfinity, Direction.Y == 0 ? 0 : Direction.Y * double.PositiveInfinity); } }

        public double Length { get { return double.PositiveInfinity; } }

        public double DomainStart { get { return 0; } }

        public double DomainEnd { get { return double.PositiveInfinity; } }

        public bool HasContinuousDerivative
        {
            get { return true; }
        }

        public System.Collections.Generic.IEnumerable<VPoint2D> NonContinuousDerivativePoints
        {
            get { return new VPoint2D[0]; }
        }

        public bool IsFinite { get { return false; } }

        /// <summary>
        /// EndPoint is infinite on each axis where Direction is nonzero. Zero components stay zero,
        /// which avoids 0 * infinity = NaN, so the box is unbounded only on those sides.
        /// </summary>
        public BoundingBox2D BoundingBox { get { return new BoundingBox2D(new VPoint2D[] { Point, EndPoint }); } }

        /// <summary>
        /// u is not limited to DomainStart, so a negative u returns points behind the anchor.
        /// </summary>
        public VPoint2D PointAt(double u)
        {
            return PointAtDistance(u);
        }

        public VPoint2D PointAtLength(double distanceFromStart)
        {
            return PointAtDistance(distanceFromStart);
        }

        public VVector2D TangentAt(double u)
        {
            return StartTangent;
        }

        public VVector2D TangentAtLength(double distanceFromStart)
        {
            return StartTangent;
        }

        /// <summary>
        /// Infinite Ray Always returns t
        /// </summary>
        public double? uAtPoint(VPoint2D p, double tolerance = 1E-05)
        {
            // Called with one argument, this binds to the non-optional double overload below. The
            // result is therefore the clamped distance, never null, and tolerance is not used.
            return DistanceFromStart(p);
        }
        /// <summary>
        /// if negative returns null
        /// </summary>
        public double? DistanceFromStart(VPoint2D p, double tolerance = 1E-05)
        {
            var lengthFromStart = ProjectPointToInfiniteLine(p);
            // A point behind the anchor by less than tolerance still returns its small negative
            // value rather than null.
            if (lengthFromStart <= -tolerance)
            {
                return null;
            }
            return lengthFromStart;
        }

        public double uAtPoint(VPoint2D p)
        {
            // Also binds to the double overload of DistanceFromStart, so the cast never meets
            // null.
            return (double)DistanceFromStart(p);
        }

        public double DistanceFromStart(VPoint2D p)
        {
            // Uses the clamped closest point. With Point (0,0) and Direction (1,0), p (3,5) gives
            // 3 and p (-2,1) gives 0.
            return ClosestPointTo(p).Distance(Point);
        }

        public double? SignedDistanceFromStart(VPoint2D p)
        {
            // The unclamped projection; despite the nullable type, it is never null.
            return ProjectPointToInfiniteLine(p);
        }
        /// <summary>
        /// 100% the same as Transformed.
        /// </summary>
        public ICurve2D TransformedCurve2D(Transformation2D xform)
        {
            return this.Transformed(xform);
        }

        public System.Collections.Generic.IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // Yields at most two points, and approximationDistance is not read. A maxPoints of 0
            // or less yields nothing, and 1 yields only the anchor.
            if(maxPoints > 0)
            {
                yield return Point;
            }
            if(maxPoints > 1)
            {
                //translation on the direction in < infinity> length 
                yield return PointAtDistance(1E+100);
            }
        }

        public override string ToString()
        {
            // The point 1000 units along the ray gives a finite second point to read.
            return "P:" + Point.ToString() + " D:" + Direction.ToString() + " t1000:" + PointAtDistance(1000).ToString();
        }

        public override int GetHashCode()
        {
            int hash = 17;
            // unchecked lets the additions wrap on overflow. Equal rays hash alike because ==
            // compares the same two members.
            unchecked
            {
                hash += 17 * 31 + Point.GetHashCode();
                hash += hash * 31 + Direction.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj)
        {
            if(obj is VRay2D)
            {
                var other = (VRay2D)obj;
                return (this == other);
            }
            return false;
        }

        public bool Equals(VRay2D other)
        {
            return (this == other);
        }

        public static bool operator ==(VRay2D a, VRay2D b)
        {
            // Uses exact comparison. Rays on the same line with different anchors, or with
            // opposite directions, are unequal.
            return a.Direction == b.Direction && a.Point == b.Point;
        }

        public static bool operator !=(VRay2D a, VRay2D b)
        {
            return !(a == b);
        }

    }
}
