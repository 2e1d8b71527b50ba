/*
 * A curve that encloses a region, adding winding, point containment, outward normals and polygon
 * approximation.
 */
using System;
using System.Collections.Generic;

namespace MathUtils.Geometry
{
    public interface IClosedCurve2D : ICurve2D
    {
        Boolean Clockwise { get; }

        Boolean ContainsPoint(VPoint2D point);

        VVector2D OutwardNormalAt(VPoint2D point);

        IEnumerable<VPoint2D> ApproximatePolygon(Double approximationDistance,
            Int32 maxPoints = Int32.MaxValue);
    }
}
