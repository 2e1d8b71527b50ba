/*
 * Models a ray as a start point plus a direction that the setter always normalizes. On that basis
 * it samples points, builds segments, projects points onto its line, and transforms in place or on
 * a clone.
 */
using MiraRa._3D;
using MoreLinq;
using devDept.Geometry;

namespace MiraRa
{
    public class Ray3D
    {
        Point3D _point;
        public Point3D Point {
            get { return _point; }
            set { _point = value.Clone() as Point3D;  }
        }
        Vector3D _direction;
        public Vector3D Direction {
            get { return _direction; }
            // All constructors and Clone go through this setter, so PointAtDistance, ToSegment and
            // ClosestPointTo measure lengths along the normalized direction.
            set { _direction = value.Clone() as Vector3D;
                  _direction.Normalize(); }
        }

        public Ray3D(Point3D point1, Point3D point2)
        {
            Point = point1;
            Direction = new Vector3D(point1, point2);
        }
        public Ray3D()
        {
            Point = Point3D.Origin;
            Direction = new Vector3D(0,0,0);
        }
        public Ray3D(Point3D point, Vector3D direction)
        {
            Point = point;
            Direction = direction;
        }

        public bool IsValid => Direction.IsValid() && !Direction.IsZero && Point.IsValid();
        public Segment3D ToSegment(double length, bool bothDirections = false)
        {
            // With bothDirections the segment is centred on Point and spans twice the length, e.g.
            // length 5 reaches from 5 behind Point to 5 ahead.
            if (bothDirections) return new Segment3D(Point - Direction * length, Point + Direction * length);
            else return new Segment3D(Point, Point + Direction * length);
        }

        public Point3D PointAtDistance(double length)
        {
            return Point + Direction * length;
        }

        public void TransformBy(devDept.Geometry.Transformation trans)
        {
            Point.TransformBy(trans);
            Direction.TransformBy(trans);
            // Re-normalizing keeps Direction normalized when trans includes scaling.
            Direction.Normalize();
        }

        public object Clone()
        {
            // The initializer runs both setters, which store Clone() results, so TransformBy on
            // the returned ray acts on the objects those Clone() calls returned.
            return new Ray3D() { Point = this.Point, Direction = this.Direction };
        }

        public Ray3D Transformed(Transformation trans)
        {
            var otherRay = this.Clone() as Ray3D;
            otherRay.TransformBy(trans);
            return otherRay;
        }

        public Ray3D AddedDistance(double distance)
        {
            return new Ray3D(Point + Direction * distance, Direction);
        }

        public Point3D ClosestPointTo(Point3D p)
        {
            // Projects onto the infinite line because d is not clamped: Point at origin, Direction
            // (1,0,0), p (-2,1,0) gives d = -2 and (-2,0,0).
            double d = Vector3D.Dot(p - Point, Direction);
            return Point + d * Direction;
        } 

        public override string ToString() {
            return $"P:{Point.ToString()} D:{Direction.ToString()}";
        }
        public static Ray3D InvalidRay { get { return new Ray3D(new Point3D(double.NaN, double.NaN, double.NaN), new Vector3D(double.NaN, double.NaN, double.NaN)); } }
    }
}
