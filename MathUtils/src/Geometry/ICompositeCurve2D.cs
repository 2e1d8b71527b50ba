/*
 * A curve made of a sequence of separate curve segments.
 */
using System.Collections.Generic;

namespace MathUtils.Geometry
{
    public interface ICompositeCurve2D
    {
        IEnumerable<ICurve2D> CurveSegments { get; }
    }
}
