/*
 * Fits polynomials by least squares. PolynomialFitMatrix turns points into a power-basis design
 * matrix, SolveLeastSquares solves the normal equations for coefficients in ascending power, and
 * CalcPolynomialResult evaluates them. LeastSquaresResult runs the same solve, then keeps fitted
 * values, residuals and their squared sum for a mean squared error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyMatrix;


namespace MiraRa.Utilities
{
    public class LeastSquares
    {
        
        

        public static double[] SolveLeastSquares(Matrix X, double[] Y) {
            // Forms the normal equations (XᵀX)b = XᵀY, solves them against a one-column vector,
            // and returns that column as the coefficients.
            Matrix left = MatExtensions.TransposeClone(X);
            Matrix leftFinal = left * X;

            double[] rightSide = left.MultVec(Y);
            return leftFinal.SolveWith(MatExtensions.MakeVector(rightSide)).GetColumn(0);
        }

        public static void PolynomialFitMatrix(List<PointD> points, int degree, out Matrix X, out double[] Y, bool allowLesserDegree = true) {
            // Needs strictly more points than coefficients. Otherwise the degree is capped to
            // points.Count - 1, so 4 points at degree 5 fit a cubic, or it throws when capping is
            // disallowed.
            if (degree + 1 >= points.Count) {
                if (allowLesserDegree) {
                    degree = points.Count - 1;
                } else {
                    throw new System.ArgumentException("degree too high for data points");
                }
            }
            X = new Matrix(points.Count, degree + 1);
            Y = new double[points.Count];
            for (int i = 0; i < points.Count; i++) {
                for (int j = 0; j < degree + 1; j++) {
                    // Row i is [1, x, x², …] for point i, so column j holds the coefficient of
                    // x^j.
                    X[i, j] = Math.Pow(points[i].X, (double)j);
                }
                Y[i] = points[i].Y;
            }
        }
        public static double[] PolynomialFit(List<PointD> points, int degree) {
            Matrix X; double[] Y;
            PolynomialFitMatrix(points, degree, out X, out Y);
            return SolveLeastSquares(X, Y);
        }

        public static double CalcPolynomialResult(double x, double[] coefficents) {
            int degree = coefficents.Count() - 1;
            double result = 0;
            double xd = 1;
            // Coefficients run from the constant term upward: [1,2,3] at x = 2 adds 1, 4 and 12
            // for 17, and an empty array gives 0.
            for (int i = 0; i < degree + 1; i++) {
                result += coefficents[i] * xd;
                xd = xd * x;
            }
            return result;
        }

    }

    public class LeastSquaresResult {
        private double[] _b;
        private Matrix _X;
        private double[] _Y;
        private double[] _Yhat;
        private double[] _e;
        private double _SSE;

        double Dot(double[] a, double[] b) {
            double sum = 0;
            for (int i = 0; i < a.Length; i++) {
                sum += a[i] * b[i];
            }
            return sum;
        }

        double[] Subtract(double[] a, double[] b) {
            double[] results = new double[a.Length];
            for (int i = 0; i < a.Length; i++) {
                results[i] = a[i] - b[i];
            }
            return results;
        }

        public LeastSquaresResult(Matrix X, double[] Y) {
            _X = X;
            _Y = Y;
            go();
        }
        public LeastSquaresResult(List<PointD> points, int degree, bool allowLesserDegree = true) {
            // allowLesserDegree is passed through; when false, a degree too high for the data is
            // rejected rather than capped.
            LeastSquares.PolynomialFitMatrix(points, degree, out _X, out _Y, allowLesserDegree);
            go();
        }

        void go() {
            _b = LeastSquares.SolveLeastSquares(_X, _Y);
            _Yhat = _X.MultVec(_b);
            _e = Subtract(_Y, _Yhat);
            _SSE = Dot(_e, _e);
        }

        public double MSE() {
            // Divides by the residual degrees of freedom. A capped fit has as many columns as
            // rows, so the divisor is zero and double division yields infinity or NaN.
            return _SSE / (_X.rows - _X.cols);
        }



    }


}
