using System;
using System.Collections.Generic;
using MathUtils;
using ThirdPartyMatrix;
using Xunit;

namespace ZennoRia.Tests
{
    public class MathUtilsTests
    {
        // Focal-law fitting (PolynomialFitter, LeastSquares) rests on ThirdPartyMatrix: a solve
        // must give the exact solution even when the first pivot is zero, an inverse times the
        // matrix must be the identity, and a singular matrix must fail rather than give numbers.
        [Fact]
        public void MatrixSolveInvertAndLeastSquaresFit()
        {
            var m = new Matrix(3, 3);
            double[,] a = { { 0, 2, 1 }, { 1, 1, 1 }, { 2, 1, 3 } };
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) m[i, j] = a[i, j];
            // x = (1, 2, 3): rhs = a * x.
            var x = m.SolveWith(MatrixExtensions.MakeVector(new[] { 7.0, 6.0, 13.0 })).GetColumn(0);
            Assert.Equal(1.0, x[0], 10);
            Assert.Equal(2.0, x[1], 10);
            Assert.Equal(3.0, x[2], 10);
            Assert.Equal(new[] { 7.0, 6.0, 13.0 }, m.MultVec(x), new DoubleTolerance(1e-10));

            var id = m.Invert() * m;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(i == j ? 1.0 : 0.0, id[i, j], 10);
            // The solve leaves the matrix as it was.
            Assert.Equal(0.0, m[0, 0]);

            var singular = new Matrix(2, 2);
            singular[0, 0] = 1; singular[0, 1] = 2; singular[1, 0] = 2; singular[1, 1] = 4;
            Assert.Throws<MException>(() => singular.Invert());
            Assert.Throws<MException>(() => new Matrix(2, 3) * new Matrix(2, 3));

            // y = 1 - 2x + 0.5x^2 sampled exactly: the fit gives the coefficients in ascending
            // powers and no residual; noise gives a positive mean square error.
            var pts = new List<PointD>();
            for (int i = 0; i < 6; i++) pts.Add(new PointD(i, 1 - 2 * i + 0.5 * i * i));
            var c = LeastSquares.PolynomialFit(pts, 2);
            Assert.Equal(1.0, c[0], 8);
            Assert.Equal(-2.0, c[1], 8);
            Assert.Equal(0.5, c[2], 8);
            Assert.Equal(3.5, LeastSquares.CalcPolynomialResult(5, c), 8);
            Assert.Equal(0.0, new LeastSquaresResult(pts, 2).MSE(), 8);
            pts[2] = new PointD(pts[2].X, pts[2].Y + 1);
            Assert.True(new LeastSquaresResult(pts, 2).MSE() > 0.01);
        }

        class DoubleTolerance : IEqualityComparer<double>
        {
            readonly double tol;
            public DoubleTolerance(double tol) { this.tol = tol; }
            public bool Equals(double a, double b) => Math.Abs(a - b) <= tol;
            public int GetHashCode(double d) => 0;
        }
    }
}
