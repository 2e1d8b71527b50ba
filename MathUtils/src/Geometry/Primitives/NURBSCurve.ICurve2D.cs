using System;
using System.Collections.Generic;
using System.Linq;

namespace MathUtils.Geometry.Primitives
{
    /// <summary>
    /// The ICurve2D side of NURBSCurve: the curve seen in the XY plane. The parameter u is the
    /// kernel parameter t (DomainStart = TMin, DomainEnd = TMax); lengths come from a table of
    /// chord lengths at evenly spaced parameters, read by linear interpolation.
    /// </summary>
    public partial class NURBSCurve
    {
        const int LengthTableSegments = 1024;
        double[] _lengthTable;

        /// <summary>
        /// Cumulative XY length from TMin at TMin + i * (TMax - TMin) / LengthTableSegments.
        /// </summary>
        double[] LengthTable
        {
            get
            {
                if (_lengthTable != null) return _lengthTable;
                var table = new double[LengthTableSegments + 1];
                var step = (TMax - TMin) / LengthTableSegments;
                var prev = PointAt(TMin);
                for (int i = 1; i <= LengthTableSegments; i++)
                {
                    var p = PointAt(i == LengthTableSegments ? TMax : TMin + i * step);
                    table[i] = table[i - 1] + prev.Distance(p);
                    prev = p;
                }
                _lengthTable = table;
                return table;
            }
        }

        double LengthAtT(double t)
        {
            var table = LengthTable;
            var pos = (t - TMin) / (TMax - TMin) * LengthTableSegments;
            if (pos <= 0) return 0;
            if (pos >= LengthTableSegments) return table[LengthTableSegments];
            int i = (int)Math.Floor(pos);
            return table[i] + (pos - i) * (table[i + 1] - table[i]);
        }

        /// <summary>
        /// Parameter at a length from the start, clamped to the domain.
        /// </summary>
        double TAtLength(double length)
        {
            var table = LengthTable;
            if (length <= 0) return TMin;
            if (length >= table[LengthTableSegments]) return TMax;
            int i = Array.BinarySearch(table, length);
            if (i < 0) i = ~i - 1;
            var segment = table[i + 1] - table[i];
            var frac = segment > 0 ? (length - table[i]) / segment : 0;
            return TMin + (i + frac) * (TMax - TMin) / LengthTableSegments;
        }

        public double Length => LengthTable[LengthTableSegments];
        public double DomainStart => TMin;
        public double DomainEnd => TMax;

        BoundingBox2D ICurve2D.BoundingBox => BoundingBox().GetBoundingBoxXY();

        public VPoint2D PointAt(double u)
        {
            var p = PointAtT(u);
            return new VPoint2D(p.X, p.Y);
        }

        public VPoint2D PointAtLength(double distanceFromStart) => PointAt(TAtLength(distanceFromStart));

        public VVector2D TangentAt(double u) => TangentAtT(u).ToVVector2D().Normalized();

        public VVector2D TangentAtLength(double distanceFromStart) => TangentAt(TAtLength(distanceFromStart));

        public double uAtPoint(VPoint2D p) => tAtClosestPointTo(new VPoint3D(p.X, p.Y, 0));

        public double? uAtPoint(VPoint2D p, double tolerance) => IsPointOnCurve(p, tolerance) ? uAtPoint(p) : (double?)null;

        public double DistanceFromStart(VPoint2D p) => LengthAtT(uAtPoint(p));

        public double? DistanceFromStart(VPoint2D p, double tolerance = 1E-5)
        {
            var u = uAtPoint(p, tolerance);
            return u.HasValue ? LengthAtT(u.Value) : (double?)null;
        }

        /// <summary>
        /// The derivative jumps where an interior knot is repeated Degree times or more.
        /// </summary>
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints =>
            KnotVector.Where(k => k > TMin && k < TMax).Distinct()
                .Where(k => KnotVector.Count(x => x == k) >= Degree)
                .Select(k => PointAt(k));

        public bool HasContinuousDerivative => !NonContinuousDerivativePoints.Any();

        public VPoint2D ClosestPointTo(VPoint2D p) => PointAt(uAtPoint(p));

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1E-5) => ClosestPointTo(p).Distance(p) <= tolerance;

        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        /// <summary>
        /// Points about approximationDistance apart along the curve, both ends included, at most
        /// maxPoints of them.
        /// </summary>
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            var length = Length;
            var segments = (int)Math.Min(Math.Max(1, Math.Ceiling(length / approximationDistance)), Math.Max(1, (long)maxPoints - 1));
            for (int i = 0; i <= segments; i++)
                yield return PointAtLength(length * i / segments);
        }
    }
}
