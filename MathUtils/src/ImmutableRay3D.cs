/*
 * Represents a 3D ray as a start point and a direction that the constructors normalize, and
 * derives points, segments, projections and transformed or shifted copies from them. Each derived
 * ray is built through a constructor rather than by changing fields, so the direction is
 * normalized again every time.
 */
using devDept.Geometry;
using MathUtils.Geometry;

namespace MathUtils
{
  public class ImmutableRay3D
  {
    /// <summary>
    /// Holds a Clone of the caller's point rather than the instance passed in.
    /// </summary>
    public readonly Point3D Point;
    /// <summary>
    /// Unit length after the point-and-vector and two-point constructors; the parameterless
    /// constructor leaves it zero, which makes IsValid false.
    /// </summary>
    public readonly Vector3D Direction;

    public ImmutableRay3D(VPoint3D point1, VPoint3D point2) : this(point1.ToPoint3D(), point2.ToPoint3D()) { }

    public ImmutableRay3D(Point3D point1, Point3D point2)
    {
      Point = point1.Clone() as Point3D;
      // Points from point1 towards point2; normalizing keeps only the heading, so the distance
      // between the two points is not kept.
      Direction = new Vector3D(point1, point2).Normalized();
    }

    public ImmutableRay3D()
    {
      Point = Point3D.Origin.Clone() as Point3D;
      Direction = new Vector3D(0, 0, 0);
    }

    public ImmutableRay3D(Point3D point, Vector3D direction)
    {
      Point = point.Clone() as Point3D;
      Direction = direction.Normalized();
    }

    public bool IsValid
    {
      get
      {
        return Direction.IsValid() && !Direction.IsZero && Point.IsValid();
      }
    }

    public Segment3D ToSegment(double length, bool bothDirections = false)
    {
      // Both-directions mode gives a segment of twice the length centred on Point, e.g. length 2
      // spans from Point - 2*Direction to Point + 2*Direction.
      if (bothDirections) return new Segment3D(Point - Direction * length, Point + Direction * length);
      else return new Segment3D(Point, Point + Direction * length);
    }

    public Point3D PointAtDistance(double length)
    {
      return Point + Direction * length;
    }

    public object Clone()
    {
      return new ImmutableRay3D(Point, Direction);
    }

    public ImmutableRay3D Transformed(devDept.Geometry.Transformation trans)
    {
      // Transforming Direction may change its length, but the constructor normalizes it again.
      return new ImmutableRay3D(Point.Transformed(trans), Direction.Transformed(trans));
    }

    public ImmutableRay3D AddedDistance(double distance)
    {
      return new ImmutableRay3D(Point + Direction * distance, Direction);
    }

    public Point3D ClosestPointTo(Point3D p)
    {
      var p1 = p - Point;
      // Projects p onto the infinite line through Point: dot is the signed distance along the unit
      // Direction, so with Point at the origin, Direction along X and p = (-3, 2, 0), dot is -3
      // and the result is (-3, 0, 0), behind the start.
      var dot = Vector3D.Dot(new Vector3D(p1.X, p1.Y, p1.Z), Direction);
      return Point + dot * Direction;
    }

    public ImmutableRay3D Reversed()
    {
      return new ImmutableRay3D(Point, Direction.Reversed());
    }

    public override string ToString()
    {
      return "P:" + Point.ToString() + " D:" + Direction.ToString();
    }

    public static ImmutableRay3D InvalidRay {
      get
      {
        // A new NaN-filled instance is built on each access.
        return new ImmutableRay3D(new Point3D(double.NaN, double.NaN, double.NaN), new Vector3D(double.NaN, double.NaN, double.NaN));
      }
    }

    public Geometry.VRay2D ToVRay2DXY() { return new Geometry.VRay2D(Point.ToVPoint2DXY(), Direction.ToVVector3D().ToVVector2DXY()); }
    public Geometry.VRay2D ToVRay2DXZ() { return new Geometry.VRay2D(Point.ToVPoint2DXZ(), Direction.ToVVector3D().ToVVector2DXZ()); }

    /// <summary>
    /// Static instances created once and shared by all callers.
    /// </summary>
    public static ImmutableRay3D OriginAxisX = new ImmutableRay3D(Point3D.Origin, Vector3D.AxisX);
    public static ImmutableRay3D OriginAxisY = new ImmutableRay3D(Point3D.Origin, Vector3D.AxisY);
    public static ImmutableRay3D OriginAxisZ = new ImmutableRay3D(Point3D.Origin, Vector3D.AxisZ);
  }
}
