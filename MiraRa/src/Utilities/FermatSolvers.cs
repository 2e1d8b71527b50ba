/*
 * Finds where a ray crosses between media of different speeds so that its travel time is
 * stationary, which is Snell's law. Most solvers write the refraction condition as a function of
 * one crossing coordinate and pass it with a bracket to a MathNet.Numerics root finder, either
 * Brent or Newton-Raphson. FermatSolveCurves instead minimises total travel time over curve
 * parameters. The CalculateDistance methods treat a flat interface at Y = 0: they call FermatSolve
 * or FermatSolveTest, then rebuild the crossing point, the path length and the travel time.
 * FermatSolveBounce sorts three layers by speed and then calls _FermatSolveBounce, and every
 * CalculateDistanceTest call updates the static counters allc and goodc.
 */
using MiraRa;
using MathNet.Numerics.Optimization;
using System;
using System.Linq;
using MiraRa;
using MathUtils;
using System.Drawing;
using static MiraRa.esgMath;

namespace MiraRa.Utilities
{
    public static class FermatSolvers
    {
        /// <summary>
        /// Counts CalculateDistanceTest calls that take the bounded branch (both bounds finite and
        /// p2.Y below -1), including calls where p1 and p2 share an X.
        /// </summary>
        public static int allc = 0;
        /// <summary>
        /// Counts the calls in that branch where FermatSolveTest's Newton-Raphson solve converged.
        /// </summary>
        public static int goodc = 0;


        /// <summary>
        /// Lower end of the DLADMA search bracket as a fraction of ytotal; the upper end 0.999 *
        /// ytotal keeps ytotal - y1 from reaching zero in x1 = y1 * x2 / (ytotal - y1).
        /// TryCalculateDistanceCircle reuses it as its angle tolerance in radians.
        /// </summary>
        public const double DLADMA_Y1_MIN_PCT = 1.0e-3;
        /// <summary>
        /// Iteration cap shared by the DLADMA solvers, TryCalculateDistanceCircle, FermatSolve and
        /// FermatSolveTest.
        /// </summary>
        public const int DLADMA_MAXITER = 100;
        /// <summary>
        /// Root accuracy passed to Brent by the three DLADMA solvers.
        /// </summary>
        public const double DLADMA_ACCURACY = 1.0e-6;

        /// <summary>
        /// Finds y1 in (0, ytotal), with x1 tied to it by x1 / y1 = x2 / (ytotal - y1), so that a
        /// leg with depth z1 and run (x1, y1) and a leg with depth z2 and run (x2, ytotal - y1)
        /// obey Snell's law for speeds v1 and v2. Returns false and sets both outputs to NaN when
        /// Brent finds no root, for example when the residual has the same sign at both bracket
        /// ends.
        /// </summary>
        public static bool DLADMA_Depth(double z1, double z2, double x2, double ytotal, double v1, double v2, out double X1, out double Y1)
        {
            double k = v1 / v2;

            var x2squared = x2 * x2;
            var z1squared = z1 * z1;
            var z2squared = z2 * z2;

            Func<double, double> foo = (y1) =>
            {
                var y1squared = y1 * y1;
                var yp1 = ytotal - y1;
                var yp1squared = yp1 * yp1;
                // Example: ytotal = 10, y1 = 4 and x2 = 3 give yp1 = 6 and x1 = 2.
                var x1 = y1 * x2 / yp1;
                var x1squared = x1 * x1;
                var a = x2squared + yp1squared;
                var b = x1squared + y1squared + z1squared;
                var c = x1squared + y1squared;
                var d = x2squared + yp1squared + z2squared;

                // c/b is sin² of the first leg's angle from the depth axis and a/d the same for
                // the second leg, so a zero here means sinθ1 = k sinθ2, i.e. sinθ1 / v1 = sinθ2 /
                // v2; the squared form needs no square roots.
                var r = k * k * a * b - c * d;
                return r;
            };

            // Brent needs the residual to change sign between 0.001 * ytotal and 0.999 * ytotal;
            // otherwise TryFindRoot returns false.
            bool worked = MathNet.Numerics.RootFinding.Brent.TryFindRoot(foo, ytotal * DLADMA_Y1_MIN_PCT, 0.999 * ytotal,
                DLADMA_ACCURACY, DLADMA_MAXITER, out double am);
            Y1 = am;

            double yp1b = ytotal - Y1;
            // Rebuilds X1 from Y1 with the same relation the residual uses.
            X1 = Y1 * x2 / yp1b;
            if (!worked) { X1 = Y1 = double.NaN; }
            return worked;
        }
        /// <summary>
        /// Variant of DLADMA_Depth in which the second leg's run shrinks linearly with y1, X2 =
        /// xtotal * (1 - y1 / ytotal), and its depth is X2 / tan(refractedAngleDegrees) instead of
        /// a given z2. When the search fails, X1 and Y1 are still computed from Brent's output and
        /// not set to NaN, so callers must check the return value.
        /// </summary>
        public static bool DLADMA_Proj(double z1, double refractedAngleDegrees, double xtotal, double ytotal, double v1, double v2, out double X1, out double Y1)
        {
            double k = v1 / v2;

            var z1squared = z1 * z1;
            // Cotangent of the refracted angle; at 45 degrees it is 1, so the second leg's depth
            // equals X2, and it grows without bound as the angle nears 0.
            var oneOnTanTheta = 1.0 / Math.Tan(Angles.Radians(refractedAngleDegrees));

            Func<double, double> foo = (y1) =>
            {
                var y1squared = y1 * y1;
                // Example: xtotal = 8, ytotal = 10 and y1 = 5 give X2 = 4, yp1 = 5 and x1 = 4.
                var X2 = xtotal * (1.0 - y1 / ytotal);
                var X2squared = X2 * X2;
                var yp1 = ytotal - y1;
                var yp1squared = yp1 * yp1;
                var x1 = y1 * X2 / yp1;
                var x1squared = x1 * x1;
                var oneOnTanThetaX12 = X2 * oneOnTanTheta;
                var oneOnTanThetaX1squared = oneOnTanThetaX12 * oneOnTanThetaX12;
                var a = X2squared + yp1squared;
                var b = x1squared + y1squared + z1squared;
                var c = x1squared + y1squared;
                // Same Snell residual as DLADMA_Depth, with oneOnTanThetaX1squared taking the
                // place of z2 squared.
                var d = X2squared + yp1squared + oneOnTanThetaX1squared;

                var r = k * k * a * b - c * d;
                return r;
            };

            bool worked = MathNet.Numerics.RootFinding.Brent.TryFindRoot(foo, ytotal * DLADMA_Y1_MIN_PCT, 0.999 * ytotal,
                DLADMA_ACCURACY, DLADMA_MAXITER, out double am);
            Y1 = am;
            // Repeats the residual's X2 and x1 formulas at the found Y1.
            double X1x = xtotal * (1.0 - Y1 / ytotal);
            double yp1t = ytotal - Y1;
            X1 = Y1 * X1x / yp1t;
            return worked;
        }

        /// <summary>
        /// Like DLADMA_Depth, but the second leg's end is given in polar form: focusLength along a
        /// direction tilted refractedAngleDegrees from the depth axis. Example: 30 degrees and
        /// focusLength 10 give z2 ≈ 8.66 and x2 = 5. Failure is reported only by the return value.
        /// </summary>
        public static bool DLADMA_HalfPath(double z1, double refractedAngleDegrees, double focusLength, double ytotal, double v1, double v2, out double X1, out double Y1)
        {
            double k = v1 / v2;

            var z1squared = z1 * z1;

            double focusAngle = Angles.Radians(refractedAngleDegrees);
            double z2 = Math.Cos(focusAngle) * focusLength;
            double z2squared = z2 * z2;
            double x2 = Math.Sin(focusAngle) * focusLength;
            double x2squared = x2 * x2;


            Func<double, double> foo = (y1) =>
            {
                var y1squared = y1 * y1;
                var yp1 = ytotal - y1;
                var y2 = yp1;
                var y2squared = y2 * y2;
                var x1 = y1 * x2 / yp1;
                var x1squared = x1 * x1;
                var x1y12 = x2squared + y2squared;
                var x1y12a = x1squared + y1squared + z1squared;
                var x1y1 = x1squared + y1squared;
                var x1y12b = x2squared + y2squared + z2squared;


                // Same residual as DLADMA_Depth, with x1y12, x1y12a, x1y1 and x1y12b in the roles
                // of a, b, c and d.
                var r = k * k * x1y12 * x1y12a - x1y1 * x1y12b;
                return r;
            };

            bool worked = MathNet.Numerics.RootFinding.Brent.TryFindRoot(foo, ytotal * DLADMA_Y1_MIN_PCT, 0.999 * ytotal,
                DLADMA_ACCURACY, DLADMA_MAXITER, out double am);
            Y1 = am;
            double yp1t = ytotal - Y1;
            X1 = Y1 * x2 / yp1t;
            return worked;
        }

        /// <summary>
        /// Finds where a path from p0 (speed c1) to p (speed c2) should cross the circle of radius
        /// r about r0. The crossing is parameterised by its angle theta from the ray r0→p0, and
        /// Brent finds the theta where travel time is stationary. On success it returns the
        /// crossing, the length d1 + d2 and the time, and it draws onto layer when one is given. On
        /// failure every output is zero.
        /// </summary>
        public static bool TryCalculateDistanceCircle(esgPoint p0, esgPoint p, double c1, double c2, esgPoint r0, double r,
            out double distance, out esgPoint ptIntersect, out double travelTime, esgLayer layer = null)
        {
            double p0r0 = r0.Distance(p0);
            // Gap from p0 to the circle along the radius through p0; it is negative when p0 lies
            // inside the circle.
            double d = p0r0 - r;
            double pr0 = r0.Distance(p);

            var l0p = new esgLine(r0, p0, GeometryCategories.None);
            var l0p0 = new esgLine(r0, p, GeometryCategories.None);

            // Unsigned angle at r0 between the rays to p0 and to p, converted from degrees because
            // the trigonometry below works in radians.
            double angle = Math.Abs(l0p.RelativeAngle(l0p0));
            angle = Angles.Radians(angle);

            Func<double, double> dl = new Func<double, double>((theta) =>
            {
                // Derivative in theta of the p0-to-crossing length, from the law of cosines:
                // length² = (d + r)² + r² - 2r(d + r)cos(theta), which expands to this
                // denominator.
                var num = r * (d + r) * Math.Sin(theta);
                var denom = d * d + 2 * r * (d + r) * (1 - Math.Cos(theta));
                return num / Math.Sqrt(denom);
            });

            Func<double, double> dl2 = new Func<double, double>((theta) =>
            {
                // Derivative in theta of the crossing-to-p length, whose angle at r0 is angle -
                // theta.
                var num = r * pr0 * Math.Sin(angle - theta);
                var denom = 2 * -r * pr0 * Math.Cos(angle - theta) + r * r + pr0 * pr0;
                return -num / Math.Sqrt(denom);
            });

            Func<double, double> f = new Func<double, double>((theta) =>
            {
                // Stationary time needs dl/c1 + dl2/c2 = 0; multiplying by c1 * c2 gives this form
                // without division.
                return c2 * dl.Invoke(theta) + c1 * dl2.Invoke(theta);
            });

            // Only crossings within 45 degrees either side of the r0→p0 ray are searched.
            if (MathNet.Numerics.RootFinding.Brent.TryFindRoot(f, -Math.PI / 4, +Math.PI / 4,
                DLADMA_Y1_MIN_PCT, DLADMA_MAXITER, out double di))
            {
                // theta came from an unsigned angle, so its direction is taken from which side of
                // the r0→p0 line p lies on.
                if (l0p.PointOnSide(p) == LineSides.Left)
                {
                    di = -di;
                }
                var l2 = new esgLine(r0, p0, GeometryCategories.None);
                var l2a = l2.Angle - Angles.Degrees(di);
                // Puts the crossing on the circle at radius r from r0, along the r0→p0 heading
                // turned by theta converted to degrees.
                ptIntersect = esgPoint.Project(r0, r, (float)l2a, PointTypes.Vertex);
                var d1 = p0.Distance(ptIntersect);
                var d2 = p.Distance(ptIntersect);

                travelTime = d1 / c1 + d2 / c2;

                // Drawing is optional and does not change the returned geometry.
                if (layer != null)
                {
                    var l = new esgLine(r0, ptIntersect, GeometryCategories.None);
                    l.Color = Color.Red;
                    layer.Add(l);
                    l.LineWidth = 2;
                }

                distance = d1 + d2;

                return true;
            }
            else
            {
                travelTime = 0;
                distance = 0;
                ptIntersect = new esgPoint();
                return false;
            }
        }

        /// <summary>
        /// Shifts both points by interfaceY in Y so that the interface, which lies at Y =
        /// -interfaceY in the caller's frame, sits at Y = 0 as the other overload assumes, then
        /// shifts the crossing back.
        /// </summary>
        public static double CalculateDistance(double interfaceY, esgPoint p1, esgPoint p2, double c1, double c2, out esgPoint ptIntersect, out double travelTime, double tolerance = 0.0001, bool test = false)
        {
            var p1t = p1; var p2t = p2;
            p1t.Y += interfaceY;
            p2t.Y += interfaceY;

            var r = CalculateDistance(p1t, p2t, c1, c2, out ptIntersect, out travelTime, tolerance, test);
            ptIntersect.Y -= interfaceY;

            return r;
        }
        /// <summary>
        /// Refracts a path from p1 (speed c1) to p2 (speed c2) at the line Y = 0. The crossing's
        /// horizontal offset from p1 comes from FermatSolve over [0, xtotal], solved as if p2 were
        /// to the right and mirrored when it is to the left. Returns the geometric length and gives
        /// the time through travelTime.
        /// </summary>
        public static double CalculateDistance(esgPoint p1, esgPoint p2, double c1, double c2, out esgPoint ptRefract, out double travelTime, double tolerance = 0.0001, bool test = false)
        {
            var xtotal = Math.Abs(p2.X - p1.X);

            // When the points are within tolerance horizontally, the crossing is placed at p1.X
            // and the solver is skipped, since its bracket would be almost empty.
            var xtotalx = (tolerance - Math.Abs(xtotal)) > 0;

            double x1;
            if (xtotalx)
                x1 = 0;
            else
            {
                x1 = FermatSolve(p1.Y, Math.Abs(p2.Y), Math.Abs(p2.X - p1.X), c1, c2
                    , 0, xtotal, tolerance, test);

                x1 = Math.Abs(x1);
                if (p1.X > p2.X) // mirror around p1.Y
                {
                    x1 = -x1;
                }
            }

            // The crossing always has Y = 0, the interface in this frame.
            var ptRefe = new esgPoint(p1.X + x1, 0, PointTypes.Vertex);

            var dist1 = esgMath.Distance(p1, ptRefe) / c1;
            var dist2 = esgMath.Distance(ptRefe, p2) / c2;

            travelTime = dist1 + dist2;
            ptRefract = ptRefe;

            var _dist1 = esgMath.Distance(p1, ptRefe);
            var _dist2 = esgMath.Distance(ptRefe, p2);
            return _dist1 + _dist2;
        }

        /// <summary>
        /// Tries a bounded Newton-Raphson solve before falling back to Brent. It goes straight to
        /// CalculateDistance when either bound is NaN or p2.Y is -1 or above. Otherwise minX and
        /// maxX become horizontal distances from p1, ordered so that a &lt;= b, and FermatSolveTest
        /// searches between them; if it fails, FermatSolve searches the full span.
        /// </summary>
        public static double CalculateDistanceTest(esgPoint p1, esgPoint p2, double c1, double c2, out esgPoint ptRefract, out double travelTime, double tolerance = 0.0001, bool test = false, double minX = double.NaN, double maxX = double.NaN)
        {
            if ((double.IsNaN(minX) || double.IsNaN(maxX)) || (p2.Y >= -1))
            {
                return CalculateDistance(p1, p2, c1, c2, out ptRefract, out travelTime, tolerance, test);
            }
            else
            {

                var a = minX;
                // Example: p1.X = 5, minX = 0 and maxX = 7 give a = 5 and b = 2, which the swap
                // below turns into a = 2, b = 5.
                a = Math.Abs(minX - p1.X);

                var b = maxX;
                b = Math.Abs(maxX - p1.X);

                if (a > b)
                {
                    var t = a; a = b; b = t;
                }

                allc++;

                double x1;
                // Equal X means a vertical path, so the crossing is at p1.X and neither solver
                // runs.
                if ((p1.X == p2.X))
                {
                    x1 = 0;
                }
                else if ((FermatSolveTest(out x1, p1.Y, Math.Abs(p2.Y), Math.Abs(p2.X - p1.X), c1, c2
                    , a, b, tolerance, test)))
                {
                    goodc++;
                    minX++;
                    minX--;
                }
                else
                {
                    // The fallback uses the full [0, horizontal span] bracket, where the residual
                    // changes sign as shown in FermatSolve.
                    x1 = FermatSolve(p1.Y, Math.Abs(p2.Y), Math.Abs(p2.X - p1.X), c1, c2
                   , 0, Math.Abs(p2.X - p1.X), tolerance, test);
                }

                x1 = Math.Abs(x1);
                if (p1.X > p2.X) // mirror around p1.Y
                {
                    x1 = -x1;
                }

                var ptRefe = new esgPoint(p1.X + x1, 0, PointTypes.Vertex);

                double dist1 = esgMath.Distance(p1, ptRefe);
                double dist2 = esgMath.Distance(ptRefe, p2);

                travelTime = dist1 / c1 + dist2 / c2;
                ptRefract = ptRefe;


                return dist1 + dist2;
            }
        }

        private static void swap(ref double a, ref double b)
        {
            var t = a;
            a = b;
            b = t;
        }

        /// <summary>
        /// Solves a three-layer path for the horizontal runs x1, x2 and x3 that share the total run
        /// xtotal, given layer thicknesses y1..y3 and speeds c1..c3. Equal speeds throw. The layers
        /// are passed to _FermatSolveBounce slowest first, and each result is routed back to the
        /// out parameter of its own layer, so callers get runs in their own order.
        /// </summary>
        public static void FermatSolveBounce(double y1, double y2, double y3, double xtotal,
            double c1, double c2, double c3, double x1min, double x1max,
            double tolerance, out double x1, out double x2, out double x3)
        {
            if (c1 == c2 || c2 == c3 || c1 == c3) throw new NotSupportedException();

            if (c1 < c2 && c2 < c3)
            {
                // c1 c2 c3
                _FermatSolveBounce(y1, y2, y3, xtotal, c1, c2, c3, x1min, x1max, tolerance, out x1, out x2, out x3);
                return;
            }
            else if (c1 < c3 && c3 < c2)
            {
                // c1 c3 c2
                _FermatSolveBounce(y1, y3, y2, xtotal, c1, c3, c2, x1min, x1max, tolerance, out x1, out x3, out x2);
                return;
            }

            else if (c2 < c3 && c3 < c1)
            {
                // c2 c3 c1
                _FermatSolveBounce(y2, y3, y1, xtotal, c2, c3, c1, x1min, x1max, tolerance, out x2, out x3, out x1);
                return;
            }
            else if (c2 < c1 && c1 < c3)
            {
                // c2 c1 c3
                _FermatSolveBounce(y2, y1, y3, xtotal, c2, c1, c3, x1min, x1max, tolerance, out x2, out x1, out x3);
                return;
            }
            else if (c3 < c1 && c1 < c2)
            {
                // c3 c1 c2
                _FermatSolveBounce(y3, y1, y2, xtotal, c3, c1, c2, x1min, x1max, tolerance, out x3, out x1, out x2);
                return;
            }
            else if (c3 < c2 && c2 < c1)
            {
                // c3 c2 c1
                _FermatSolveBounce(y3, y2, y1, xtotal, c3, c2, c1, x1min, x1max, tolerance, out x3, out x2, out x1);
                return;
            }
            // Reached when any speed is NaN, because every comparison above is then false.
            throw new ApplicationException("Should not be possible, c1=" + c1 + " c2=" + c2 + "c3=" + c3);
        }

        /// <summary>
        /// Expects c1 &lt; c2 &lt; c3. After layers 2 and 3 are swapped, it searches for the x1
        /// where Snell's law holds between layer 1 and the new layer 2, with the new layer 3's run
        /// derived from x1 by Snell's law and layer 2 taking what is left of xtotal. The x1max
        /// passed in is replaced here. Brent.FindRoot throws if it does not converge.
        /// </summary>
        public static void _FermatSolveBounce(double y1, double y2, double y3, double xtotal,
            double c1, double c2, double c3, double x1min, double x1max,
            double tolerance, out double x1, out double x2, out double x3)
        {
            swap(ref c2, ref c3);
            swap(ref y2, ref y3);
            // now c1 c3 c2

            var CC = c1 * c1 / (c3 * c3);
            // The x1 at which sinθ1 = c1/c3, so the ray would graze in layer 3: solving x² = CC(x²
            // + y1²) gives this. Example: c1 = 1, c3 = 2 and y1 = 3 give CC = 0.25 and x1max =
            // sqrt(3) ≈ 1.73.
            x1max = Math.Sqrt(CC * y1 * y1 / (1 - CC));

            Func<double, double> f = new Func<double, double>((X1) =>
            {
                var num = X1 * X1;

                var Bosq = Math.Sqrt(X1 * X1 + y1 * y1);
                var Bohsq = Bosq * Bosq;

                var aa = CC * Bohsq - num;
                // Past the grazing point aa would be negative; clamping it to 0 makes tc infinite
                // for positive y3 and X1 instead of taking the square root of a negative.
                if (aa < 0) aa = 0;

                // Run in layer 3 from Snell's law: tanθ3 = X1 / sqrt(CC * L1² - X1²), multiplied
                // by the thickness y3.
                var tc = y3 * X1 / Math.Sqrt(aa);
                var cv = xtotal - X1 - tc;
                var hosq = Math.Sqrt(cv * cv + y2 * y2);

                var cc = c1 * Bosq * cv;
                var hx = c2 * hosq * X1;

                // NaN residuals are returned as 0, which Brent treats as a root.
                if (double.IsNaN(cc - hx)) return 0;
                // Zero when (X1 / L1) / c1 = (cv / L2) / c2, Snell's law between layer 1 and layer
                // 2.
                return cc - hx;
            });

            var r = new double[300];
            var r2 = new double[300];

            for (int i = 0; i < 300; i++)
            {
                var xx = (x1max - x1min) * i / 300.0 + x1min;
                r2[i] = xx;
                var f2 = f(xx);
                r[i] = f2;
            }

            x1 = MathNet.Numerics.RootFinding.Brent.FindRoot(f, x1min, x1max, tolerance, 1000);

            // a = c1 / sinθ1 and a / c3 = 1 / sinθ3, so y3 / sqrt(a² / c3² - 1) = y3 * tanθ3, the
            // same run that tc gives inside f.
            var a = c1 * Math.Sqrt(x1 * x1 + y1 * y1) / x1;
            x3 = y3 / Math.Sqrt((1 / (c3 * c3)) * a * a - 1);
            x2 = xtotal - x1 - x3;

            // Undoes the layer 2/3 swap so that x2 and x3 match the thicknesses the caller passed.
            swap(ref x2, ref x3);
        }

        /// <summary>
        /// Same three-layer problem as _FermatSolveBounce with the same swap, but it ignores the
        /// bounds passed in and searches [0.1, x1max], where x1max stays 0.1 below the grazing x1
        /// for both other speeds. These bounds are real only when c2 and c3 both exceed c1. Any
        /// exception, including Brent's non-convergence, sets all three runs to 0.
        /// </summary>
        public static void FermatSolveBounce2(double y1, double y2, double y3, double xtotal,
           double c1, double c2, double c3, double x1min, double x1max,
           double tolerance, out double x1, out double x2, out double x3)
        {
            swap(ref y2, ref y3);
            swap(ref c2, ref c3);

            // The grazing x1 against c3 is y1 / sqrt(c3²/c1² - 1); c1 = 1, c3 = 2 and y1 = 3 give
            // ≈ 1.73, or 1.63 after the margin.
            x1max = y1 / Math.Sqrt((c3 * c3) / (c1 * c1) - 1) - .1;
            x1max = Math.Min(y1 / Math.Sqrt((c2 * c2) / (c1 * c1) - 1) - .1, x1max);
            x1min = .1;

            Func<double, double> f = new Func<double, double>((X1) =>
            {
                var Bosq = Math.Sqrt(X1 * X1 + y1 * y1);

                var X3 = y3 / Math.Sqrt((1 / (c3 * c3) * (c1 / X1 * Bosq) * (c1 / X1 * Bosq) - 1));
                var X2 = xtotal - X1 - X3;
                var Bhsq = Math.Sqrt(X2 * X2 + y2 * y2);

                var cc = c1 * Bosq;
                // Zero when c1 L1 X2 = c2 L2 X1, the same Snell condition as in
                // _FermatSolveBounce, with X2 divided out.
                var hx = c2 / X2 * Bhsq * X1;
                return cc - hx;
            });

            var r = new double[300];
            var r2 = new double[300];

            for (int i = 0; i < 300; i++)
            {
                var xx = (x1max - x1min) * i / 300.0 + x1min;
                r2[i] = xx;
                r[i] = f(xx);
            }


            try
            {
                x1 = MathNet.Numerics.RootFinding.Brent.FindRoot(f, x1min, x1max, tolerance, 1000);

                var _x = f(x1);
                x3 = _x;
                var a = c1 * Math.Sqrt(x1 * x1 + y1 * y1) / x1;
                x3 = y3 / Math.Sqrt((1 / (c3 * c3) * a * a - 1));
                x2 = xtotal - x1 - x3;

                swap(ref x2, ref x3);
            }
            catch
            {
                x1 = 0;
                x2 = 0;
                x3 = 0;
            }
        }
        /// <summary>
        /// Returns the horizontal offset of the crossing on a flat interface between points at
        /// distances y1 and y2 from it and xtotal apart, with speeds c1 and c2, found by Brent over
        /// [min, max]. FindRoot throws if it does not converge within tolerance and DLADMA_MAXITER
        /// iterations.
        /// </summary>
        public static double FermatSolve(double y1, double y2, double xtotal, double c1, double c2, double min, double max, double tolerance, bool test = true)
        {
            Func<double, double> foo = (x) =>
            {
                var X2 = xtotal - x;

                var k = y2 / X2;
                k *= k;
                var k1 = y1 / x;
                k1 *= k1;

                // sk = L1 / x, so 1 / sk = sinθ1 measured from the interface normal; likewise 1 /
                // sk2 = sinθ2.
                var sk = Math.Sqrt(1 + k1);
                var sk2 = Math.Sqrt(1 + k);

                var c2x = c2 / sk;
                var c1x = c1 / sk2;

                // Zero when sinθ1 / c1 = sinθ2 / c2. For nonzero y1 and y2 and positive speeds, x
                // = 0 gives a positive value and x = xtotal a negative one (an infinite k1 or k
                // zeroes one term), so [0, xtotal] brackets a root. Example: c1 = c2 and y1 = y2
                // give the root xtotal / 2.
                return c1x - c2x;
            };

            return MathNet.Numerics.RootFinding.Brent.FindRoot(foo, min, max, tolerance, DLADMA_MAXITER);
        }

        /// <summary>
        /// Same residual as FermatSolve, solved by Newton-Raphson from the midpoint of [min, max]
        /// using its exact derivative. It returns false instead of throwing when it does not
        /// converge, and CalculateDistanceTest then falls back to FermatSolve.
        /// </summary>
        public static bool FermatSolveTest(out double RRR, double y1, double y2, double xtotal, double c1, double c2, double min, double max, double tolerance, bool test = true)
        {
            Func<double, double> foo = (x) =>
            {
                var X2 = xtotal - x;

                var k = y2 / X2;
                k *= k;
                var k1 = y1 / x;
                k1 *= k1;

                var sk = Math.Sqrt(1 + k1);
                var sk2 = Math.Sqrt(1 + k);

                var c2x = c2 / sk;
                var c1x = c1 / sk2;

                return c1x - c2x;
            };


            Func<double, double> foo2 = (xa) =>
            {
                var x3 = xa * xa * xa;
                var y2squared = y2 * y2;
                var y1squared = y1 * y1;
                var X2 = xtotal - xa;
                var X23 = X2 * X2 * X2;
                var k = y2 / X2;
                k *= k;
                var k1 = y1 / xa;
                k1 *= k1;
                var den1 = Math.Pow(1 + k1, 1.5) * x3;
                var den2 = Math.Pow(1 + k, 1.5) * X23;

                // Derivative of foo, each term being d/dx of c / sqrt(1 + (y/run)²). For positive
                // speeds and runs both terms are negative, so foo decreases and has at most one
                // root.
                var _x1 = -c1 * y2squared / den2 - c2 * y1squared / den1;
                return _x1;
            };

            return MathNet.Numerics.RootFinding.NewtonRaphson.TryFindRoot(foo, foo2, (max + min) / 2,
                min, max, tolerance, DLADMA_MAXITER, out RRR);
        }

        /// <summary>
        /// Euclidean distance between tuple points, used by FermatSolveCurves.
        /// </summary>
        public static double Distance((double x, double y) a, (double x, double y) b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Given a set of n+1 velocities adjacent to n curves a start and end point, it will find a path from the start point to the end point, which obeys fermats's principle on all curves (similar to snells law)
        /// </summary>
        /// <param name="start">origin point</param>
        /// <param name="end">destination point</param>
        /// <param name="velocities">array of velocities where velocities[0] is in the direct space of start and end,
        /// velocities[velocities.Length - 1] is in the direct space of end, and for all i, velocities[i] is between curves[i-1] and curves[i], where
        /// curves[-1] is the imaginary straight line between start and end</param>
        /// <param name="curveDomains">restricted domain of curves, the solver will assume (artificially) that the parameter t is in this domain</param>
        /// <param name="curves">array of curves with decreasing visibility, as given from start to end</param>
        /// <param name="curvesDerivatives">array of curves with decreasing visibility, as given from start to end</param>
        /// <param name="tolerance">tolerance given to solver</param>
        /// <returns>array of doubles t[i] such that velocities[i] meets curves[i] at curvesDerivatives[i](t[i]) , where
        /// a velocity of infinity corresponds to a 90 degree angle of incidence</returns>
        public static double[] FermatSolveCurves((double x, double y) start, (double x, double y) end, double[] velocities,
            (double lo, double hi)[] curveDomains,
            Func<double, (double x, double y)>[] curves,
            Func<double, (double x, double y)>[] curvesDerivatives,
            double tolerance = 1.0e-8,
            int maxIterations = 10000)
        {
            // These checks match the indexing in the objective: one velocity per segment,
            // curves.Length + 1 segments, and one domain per curve.
            if (curves.Length < 1) throw new ArgumentException();
            if (velocities.Length != curves.Length + 1) throw new ArgumentException();
            if (curveDomains.Length != curves.Length) throw new ArgumentException();

            var curveLows = MathNet.Numerics.LinearAlgebra.CreateVector.Dense(curveDomains.Select(x => x.lo).ToArray());
            var curveHighs = MathNet.Numerics.LinearAlgebra.CreateVector.Dense(curveDomains.Select(x => x.hi).ToArray());
            // The minimisation starts from the midpoint of each curve's parameter domain.
            var curveMiddles = MathNet.Numerics.LinearAlgebra.CreateVector.Dense(curveDomains.Select(x => (x.lo + x.hi) / 2).ToArray());


            // Total travel time along the polyline start, curves[0](t0), …, end, where each
            // segment's length is divided by the velocity of the region it crosses.
            Func<MathNet.Numerics.LinearAlgebra.Vector<double>, double> foo = (ts) =>
            {
                double sum = 0;

                var lastPoint = start;

                for (int i = 0; i < ts.Count; i++)
                {
                    // Outside its domain a parameter is clamped to the nearest end for the
                    // geometry and penalised 100000 per unit of overshoot, which steers the
                    // minimiser back inside. Example: domain (0, 1) and t = 1.2 evaluate the curve
                    // at 1 and add 20000.
                    if (ts[i] < curveDomains[i].lo)
                    {
                        var end0 = curves[i](curveDomains[i].lo);
                        var diff = curveDomains[i].lo - ts[i];
                        sum += Distance(lastPoint, end0) / velocities[i] + diff * 100000;
                        lastPoint = end0;
                    }
                    else if (ts[i] > curveDomains[i].hi)
                    {
                        var end0 = curves[i](curveDomains[i].hi);
                        var diff = ts[i] - curveDomains[i].hi;
                        sum += Distance(lastPoint, end0) / velocities[i] + diff * 100000;
                        lastPoint = end0;
                    }
                    else
                    {
                        var end0 = curves[i](ts[i]);
                        sum += Distance(lastPoint, end0) / velocities[i];
                        lastPoint = end0;
                    }
                }


                // The final segment, from the last curve point to end, uses the last velocity.
                sum += Distance(lastPoint, end) / velocities[velocities.Length - 1];

                return sum;
            };

            // Minimises from function values only, to the given tolerance and iteration cap; the
            // parameters come back in curve order.
            var r = MathNet.Numerics.FindMinimum.OfFunction(foo, curveMiddles, tolerance, maxIterations);

            return r.ToArray();
        }

    }
}
