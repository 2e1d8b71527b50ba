/*
 * Fits a two-variable polynomial z = Σ c·x^a·y^b over all a + b ≤ degree to sampled (point, value)
 * pairs by least squares, and evaluates it. CalcColIndex gives each monomial a fixed column index,
 * so FillRow, CalcPoint and DoRowDebug all agree on the coefficient layout. Fit builds one
 * design-matrix row per sample through FillRow and solves it with Math.NET. The returned FitResult
 * keeps the coefficients and the degree for later evaluation. DoTest checks a fit against a known
 * function on a grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

namespace ZennoRia.Modules.FocalLaw
{
    public class PolynomialFitter2D
    {
        /// <summary>
        /// Holds a fitted coefficient vector together with the degree needed to read it.
        /// </summary>
        public class FitResult
        {
            public int degree;
            public Vector<double> coefs;
            public double CalcPoint(Point2D p)
            {
                var d = DoRowDebug(degree);
                return PolynomialFitter2D.CalcPoint(p, coefs, degree);
            }
        }
        /// <summary>
        /// Triangular number, which is also the count of monomials with total degree below n;
        /// gauss(3) = 6.
        /// </summary>
        static int gauss(int n)
        {
            return n * (n + 1) / 2;
        }

        /// <summary>
        /// Orders monomials by total degree, then by power of y. For total degree 2, gauss(2) = 3
        /// gives x² → 3, xy → 4, y² → 5.
        /// </summary>
        static int CalcColIndex(int degreeX, int degreeY)
        {
            var i = gauss(degreeX + degreeY) + degreeY;
            return i;
        }

        static void FillRow(Action<int, double> action, int degree, Point2D p)
        {
            for (int x = 0; x <= degree; x++)
            for (int y = 0; y <= degree; y++)
            {
                if (x + y > degree) continue;
                var s = CalcColIndex(x, y);
                var v = Math.Pow(p.X, x) * Math.Pow(p.Y, y);
                action(s, v);
            }
        }
        /// <summary>
        /// Returns a label for each column, such as "xxy" for x²y at index 7 (gauss(3) + 1), for
        /// reading a coefficient vector.
        /// </summary>
        public static string[] DoRowDebug(int degree)
        {
            var n = gauss(degree + 1);
            var r = new string[n];
            for (int x = 0; x <= degree; x++)
            {
                var xs = new string('x', x);
                for (int y = 0; y <= degree; y++)
                {
                    var ys = new string('y', y);
                    // x^4 + x^3y + x^2y^2 + xy^3 + y^4
                    if (x + y > degree) continue;
                    var i = CalcColIndex(x, y);
                    r[i] = xs + ys;
                }
            }

            return r;
        }

        static double CalcPoint(Point2D p, Vector<double> coefs, int degree)
        {
            var sum = 0.0;
            for (int x = 0; x <= degree; x++)
                for (int y = 0; y <= degree; y++)
                {
                    if (x + y > degree) continue;
                    var i = CalcColIndex(x, y);
                    sum += Math.Pow(p.X, x) * Math.Pow(p.Y, y) * coefs[i];
                }

            return sum;
        }

        /// <summary>
        /// Number of coefficients, so a fit needs at least this many samples; degree 3 gives 10.
        /// </summary>
        public static int MinDataPoints(int degree)
        {
            var n = gauss(degree + 1);
            return n;
        }

        /// <summary>
        /// Each row of A holds the monomials of one sample point, and b holds its value; degree 3
        /// uses n = 10 columns.
        /// </summary>
        public static FitResult Fit(IEnumerable<Tuple<Point2D, double>> data, int degree)
        {
            var list = data.ToList();
            int m = list.Count;
            int n = gauss(degree + 1);
            var A = new DenseMatrix(m, n);
            var b = new DenseVector(m);

            for (int i = 0; i < m; i++)
            {
                FillRow((j, v) => A[i, j] = v, degree, list[i].Item1);
                b[i] = list[i].Item2;
            }

            // Least squares fit:
            var coefs = A.Solve(b);
            var r = new FitResult()
            {
                coefs = coefs,
                degree = degree,
            };
            return r;
        }

        public static void Test()
        {
            double max = DoTest(p => p.X * 3.1 + p.Y * p.Y * -0.01 + 2, 1.0);
        }

        /// <summary>
        /// Samples f on the 30 × 30 integer grid from -10 to 19 and adds uniform noise in [-noise,
        /// noise). It fits degree 3, then returns the largest absolute error at points randomly
        /// shifted inside each grid cell.
        /// </summary>
        static double DoTest(Func<Point2D, double> f, double noise = 0.0)
        {
            var data = new List<Tuple<Point2D, double>>();
            var random = new Random();
            for (int x = -10; x < 20; x++)
                for (int y = -10; y < 20; y++)
                {
                    var p = new Point2D(x, y);
                    var z = f(p);
                    z += (random.NextDouble() * 2 - 1) * noise;
                    data.Add(Tuple.Create(p, z));
                }

            var fit = Fit(data, degree: 3);
            double max = 0.0;
            for (int x = -10; x < 20; x++)
                for (int y = -10; y < 20; y++)
                {
                    var p = new Point2D(x + random.NextDouble(), y + random.NextDouble());
                    var z1 = f(p);
                    var z2 = fit.CalcPoint(p);
                    var d = Math.Abs(z1 - z2);
                    max = Math.Max(max, d);
                }

            return max;
        }

        public PolynomialFitter2D()
        {
        }
    }
}
