/*
 * A shape made of straight pieces, exposing its corner vertices.
 */
using System.Collections.Generic;

namespace MathUtils.Geometry
{
    public interface IPiecewiseLinear
    {
        IEnumerable<VPoint2D> Vertices { get; }
    }
}
