/*
 * Models an ellipse inscribed in a possibly rotated Rectangle2D, with the rectangle's width and
 * height as the two diameters. Every geometric query follows one path: transform the input into a
 * local frame with ToOriginEllipse, ask a library Ellipse centred at the origin, then map the
 * answer back with FromOriginEllipse. The constructor builds both transforms and the library
 * ellipse, and precomputes Length from a series, so a changed shape means a new instance. The
 * curve parameter u is the library ellipse's angle over 0..2π, and uToLength and lengthToU convert
 * it to arc length and back.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept;
using SYTAREX.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MathUtils.Geometry.Primitives
{
    public partial class Ellipse2D : IClosedCurve2D
    {
        /// <summary>
        /// Width runs along XHat and gives the local X radius; Height gives the local Y radius.
        /// </summary>
        public Rectangle2D RectangleRegion { get; }

        /// <summary>
        /// Axis-aligned copy of the ellipse in the local frame, with X radius Width/2 and Y radius
        /// Height/2. Every query shares it, so inputs must be moved into the local frame before
        /// they reach it.
        /// </summary>
        Ellipse devDeptEllipseAtOrigin;

        public Transformation2D ToOriginEllipse { get; }
        public Transformation2D FromOriginEllipse { get; }

        public Ellipse2D(Rectangle2D RectangleRegion)
        {
            this.RectangleRegion = RectangleRegion;
            // Combines a rotation by the XHat angle with a translation to the rectangle's centre,
            // so local points land on the real rectangle. ToOriginEllipse is its inverse.
            FromOriginEllipse = Transformation2D.Translation(RectangleRegion.Center) * Transformation2D.Rotation(RectangleRegion.XHat.Angle);

            ToOriginEllipse = FromOriginEllipse.Inverse();

            // The X radius is always Width/2 even when it is the smaller one, so the local X axis
            // is not necessarily the major axis.
            devDeptEllipseAtOrigin = new Ellipse(Point3D.Origin, RectangleRegion.Width/2.0, RectangleRegion.Height/2.0);

            // Example: a square of side 2 gives radii 1 and 1, so X is 0, the series adds nothing
            // and Length is 2π.
            Length = EllipseCircumference(RectangleRegion.Width / 2.0, RectangleRegion.Height / 2.0);
        }

        /// <summary>
        /// When width and height are equal, both radius properties return Height/2.
        /// </summary>
        public double RadiusMajorAxis => RectangleRegion.Width > RectangleRegion.Height ? RectangleRegion.Width / 2.0 : RectangleRegion.Height / 2.0;
        public double RadiusMinorAxis => RectangleRegion.Width < RectangleRegion.Height ? RectangleRegion.Width / 2.0 : RectangleRegion.Height / 2.0;

        #region Circumference Calculation
        /// <summary>
        /// Entry i is Binomial(1/2, i+1)² and multiplies X^(i+1), so the twelve entries cover X¹
        /// through X¹²; for example (1/2)² = 0.25 and (−1/8)² = 0.015625.
        /// </summary>
        static double[] CircumferenceCoefficients = new[] { 0.25, 0.015625, 0.00390625, 0.00152587890625, 0.0007476806640625, 0.00042057037353515625, 0.00025963783264160156, 0.00017140153795480728, 0.0001190288458019495, 8.599834109190851E-05, 6.414339077309705E-05, 4.910978356065243E-05 };
        public static double EllipseCircumference(double radiusa, double radiusb)
        {
            // If a+b is zero, x becomes 0/0 and the result is NaN.
            var h = (radiusa + radiusb);
            var x = (radiusa - radiusb) / h;
            x *= x;

            var stepx = x;
            // This is an approximation for the circumference.  The exact formula is (a+b)*PI*C(N)
            // C(N) = 1+(1/4)*X+(1/64)*X^2+(1/256)*X^3+...+Z*X^N
            // X=((a-b)/(a+b))^2
            // Z=(Binomial(1/2,N)^2
            // N>=2

            double c = 1.0;

            // Example: with a=2 and b=1, h is 3 and X is 1/9, so c ≈ 1 + 0.027778 + 0.000193 + … ≈
            // 1.02798 and the result is ≈ 9.688.
            for (int i = 0; i < CircumferenceCoefficients.Length; i++)
            {
                c += CircumferenceCoefficients[i] * stepx;
                stepx *= x;
            }

            return Math.PI * h * c;
        }

        /// <summary>
        /// Generalized to a real n as n(n−1)…(n−k+1)/k!, so k=0 returns 1. Example: n=0.5 and k=2
        /// give 0.5·(−0.5)/2 = −0.125.
        /// </summary>
        public static double BinomialCoefficient(double n, int k)
        {
            // compute n!/((n-k)! * k!)

            double ret = 1.0;
            double den = 1.0;

            for (int i = 1; i <= k; ++i)
            {
                ret *= n;
                den *= i;
                --n;
            }

            return ret / den;
        }


        /// <summary>
        /// Calculate the perimeter of an ellipse by the series definition of the ellipse: http://mathworld.wolfram.com/Ellipse.html
        /// Slower, but presumably more accurate calculation of the perimeter than the Circumference function
        /// Equation (22) of Ellipse Mathworld
        /// </summary>
        /// <param name="a">half the width of the axis</param>
        /// <param name="b">half the height of the axis</param>
        /// <param name="numTerms">The number of terms to calculate, 10 is probably sufficient</param>
        /// <returns>The perimeter</returns>
        public static double CalculatePerimeter(double a, double b, int numTerms = 10)
        {
            if (b > a)
                return CalculatePerimeter(b, a, numTerms);

            double h = ((a - b) * (a - b)) / ((a + b) * (a + b));

            double series = 1.0;
            double ht = 1.0;

            // Term i adds h^i times the squared binomial coefficient, and squaring removes the
            // alternating signs. A numTerms of zero or less returns π(a+b).
            for (int i = 1; i <= numTerms; i++)
            {
                ht *= h;
                double kn = BinomialCoefficient(0.5, i);
                series += ht * kn * kn;
            }

            return Math.PI * (a + b) * series;
        }
        #endregion
        #region IO2DCurve Stuff

        /// <summary>
        /// Builds a new ellipse from the transformed rectangle, so both transforms, the library
        /// ellipse and Length are recomputed.
        /// </summary>
        public Ellipse2D Transformed(Transformation2D xform)
        {
            return new Ellipse2D(RectangleRegion.Transformed(xform));
        }
        #endregion

        #region IClosedCurve2D
        public bool Clockwise => false;

        public double Length { get; }

        #endregion

        #region ICurve2D implementation
        public double DomainStart => 0;
        public double DomainEnd => Math.PI * 2;
        public bool HasContinuousDerivative => true;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints
         => Enumerable.Empty<VPoint2D>();
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox
        {
            get
            {
                // The half-extents of a rotated ellipse are u = √(a²cos²θ + b²sin²θ) and v =
                // √(a²sin²θ + b²cos²θ). Example: θ=90°, a=2 and b=1 give u=1 and v=2.
                double ca = Math.Cos(RectangleRegion.XHat.Angle.Radians);
                ca *= ca;

                double sa = Math.Sin(RectangleRegion.XHat.Angle.Radians);
                sa *= sa;

                double a = RectangleRegion.Width / 2.0;
                double b = RectangleRegion.Height / 2.0;

                double a2 = a * a;
                double b2 = b * b;

                double u = Math.Sqrt(a2 * ca + b2 * sa);
                double v = Math.Sqrt(a2 * sa + b2 * ca);

                var center = RectangleRegion.Center;
                return new BoundingBox2D(center.X - u, center.Y - v, center.X + u, center.Y + v);
            }
        }

        public VPoint2D ClosestPointTo(VPoint2D p)
        {
            var ellipse = devDeptEllipseAtOrigin;
            var pOrigin = p.Transformed(ToOriginEllipse);
            var intersection = DevDeptStuff.ClosestPointTo(ellipse, pOrigin.ToPoint3DXY());
            var result = intersection.ToVPoint2DXY();
            return result.Transformed(FromOriginEllipse);
        }

        public bool ContainsPoint(VPoint2D point)
        {
            return devDeptEllipseAtOrigin.IsPointInside(point.Transformed(ToOriginEllipse).ToPoint3DXY());
        }

        public double? DistanceFromStart(VPoint2D p, double tolerance = 0.00001)
        {
            return uToLength(uAtPoint(p, tolerance));
        }

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 0.00001)
        {
            return ClosestPointTo(p).Distance(p) <= tolerance;
        }

        public VPoint2D PointAt(double u)
        {
            return devDeptEllipseAtOrigin.PointAt(u).ToVPoint2D().Transformed(FromOriginEllipse);
        }

        public VPoint2D PointAtLength(double distanceFromStart) 
            => PointAt( lengthToU(distanceFromStart));

        /// <summary>
        /// The library tangent can point either way, so it is flipped whenever its Right side
        /// points toward the centre. This keeps Right as the outward normal that OutwardNormalAt
        /// relies on.
        /// </summary>
        public VVector2D TangentAt(double u)
        {
            var tangent = devDeptEllipseAtOrigin.TangentAt(u).ToVVector3D().ToVVector2D();
            var radialVector = devDeptEllipseAtOrigin.PointAt(u).ToVPoint2D().ToVector();
            if (tangent.Right.Dot(radialVector) < 0)
                tangent = tangent.Reversed();
            return tangent.Transformed(FromOriginEllipse);
        }

        public VVector2D TangentAtLength(double distanceFromStart) =>
            TangentAt(lengthToU(distanceFromStart));

        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        /// <summary>
        /// Returns null when p is at least tolerance away from the curve. Otherwise the parameter
        /// comes from a second closest-point query that runs directly on the library ellipse in the
        /// local frame.
        /// </summary>
        public double? uAtPoint(VPoint2D p, double tolerance = 1E-08)
        {
            var pClosest = ClosestPointTo(p);
            if (p.Distance(pClosest) >= tolerance)
                return null;
            var pOrigin = p.Transformed(ToOriginEllipse);
            double pos;
            devDeptEllipseAtOrigin.ClosestPointTo(new Point3D(pOrigin.X, pOrigin.Y, 0), out pos);
            return pos;
        }

        /// <summary>
        /// A tolerance of double.MaxValue makes the null branch unreachable for finite distances,
        /// so .Value returns the parameter of the nearest point.
        /// </summary>
        public double uAtPoint(VPoint2D p) => uAtPoint(p, double.MaxValue).Value;


        public VVector2D OutwardNormalAt(VPoint2D point) => TangentAt(uAtPoint(point)).Right;
        #endregion


        #region approximate
        /// <summary>
        /// Example: domain [0, 2π], four points and includeEndPoint false give an increment of π/2
        /// and yield 0, π/2, π and 3π/2.
        /// </summary>
        public static IEnumerable<double> PointsOnDevDeptDomain(Interval domain, int numPoints, bool includeEndPoint, double startOffset)
        {
            var start = Math.Min(domain.t0, domain.t1);
            var end = Math.Max(domain.t0, domain.t1);
            var increment = includeEndPoint
             ? (end - start) / (numPoints - 1)
             : (end - start) / numPoints;

            for (int i = 0; i < numPoints; i++)
            {
                // The code subtracts end rather than the domain width, so an offset past end wraps
                // by exactly one period only when the domain starts at 0.
                while (startOffset > end)
                    startOffset -= end;

                yield return startOffset;
                startOffset += increment;
            }
        }

        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            return ApproximatePolygon(approximationDistance, maxPoints-1).Repeat(1);
        }
        public IEnumerable<VPoint2D> ApproximatePolygon(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // Example: a Length of 9.688 and an approximationDistance of 1 give 9 points. The
            // points are evenly spaced in parameter, not arc length, so chord lengths vary on
            // elongated ellipses.
            var maxPts = Math.Min((int)(Length / approximationDistance), maxPoints);
            foreach(var pos in PointsOnDevDeptDomain(devDeptEllipseAtOrigin.Domain,maxPts, false, 0))
            {
                var p = devDeptEllipseAtOrigin.PointAt(pos).ToVPoint2DXY();
                var pt = p.Transformed(FromOriginEllipse);
                yield return pt;
            }
        }
        #endregion
    }

}
