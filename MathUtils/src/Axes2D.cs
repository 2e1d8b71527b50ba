/*
 * Names the two coordinate axes of the plane, X and Y.
 */
namespace MathUtils
{
    public enum Axes2D
    {
        XAxis,
        YAxis
    }
}
