/*
 * A parametric planar curve over DomainStart to DomainEnd, sampled by parameter u or by distance
 * along it, with inverse lookups, closest points, transformation and polyline approximation.
 */
using MathUtils.Geometry.Primitives;
using System;
using System.Collections.Generic;

namespace MathUtils.Geometry
{
    public interface ICurve2D
    {
        Boolean IsFinite { get; }

        BoundingBox2D BoundingBox { get; }

        Double Length { get; }

        Double DomainStart { get; }
        Double DomainEnd { get; }

        VPoint2D PointAt(Double u);
        VPoint2D PointAtLength(Double distanceFromStart);
        VVector2D TangentAt(Double u);
        VVector2D TangentAtLength(Double distanceFromStart);

        /// <summary>
        /// Each lookup has a form taking a tolerance that returns a nullable value.
        /// </summary>
        Double uAtPoint(VPoint2D p);
        Double? uAtPoint(VPoint2D p, Double tolerance);

        Double DistanceFromStart(VPoint2D p);
        Double? DistanceFromStart(VPoint2D p, Double tolerance = 1E-5);

        Boolean HasContinuousDerivative { get; }
        IEnumerable<VPoint2D> NonContinuousDerivativePoints { get; }

        VPoint2D ClosestPointTo(VPoint2D p);
        Boolean IsPointOnCurve(VPoint2D p, Double tolerance = 1E-5);

        ICurve2D TransformedCurve2D(Transformation2D xform);

        IEnumerable<VPoint2D> ApproximatePolyline(Double approximationDistance,
            Int32 maxPoints = Int32.MaxValue);
    }
}
