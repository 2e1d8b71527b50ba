/*
 * Converts a devDept Segment2D into the library's own LineSegment2D by converting each endpoint
 * with ToVPoint2D.
 */
using MoreLinq;

namespace MathUtils.Geometry
{
    public static class GeometryExtensions
    {
        public static Geometry.Primitives.LineSegment2D ToImmLineSegment(this devDept.Geometry.Segment2D segment)
        {
            return new Geometry.Primitives.LineSegment2D(segment.P0.ToVPoint2D(), segment.P1.ToVPoint2D());
        }
    }
}
