/*
 * A curve with distinct ends, exposing the point and tangent at each.
 */
namespace MathUtils.Geometry
{
    public interface IOpenCurve2D : ICurve2D
    {
        VPoint2D StartPoint { get; }
        VVector2D StartTangent { get; }
        VVector2D EndTangent { get; }
        VPoint2D EndPoint { get; }
    }
}
