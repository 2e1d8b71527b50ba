/*
 * Which side of a line a point lies on, or on it.
 */
namespace MathUtils.Geometry
{
    public enum PointLeftRight
    {
        OnLine,
        Left,
        Right
    }
}
