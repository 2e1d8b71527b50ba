/*
 * Fits a cubic polynomial y = c0 + c1·x + c2·x² + c3·x³ to a list of points by least squares and
 * evaluates it. The points constructor stores the points and the degree, then solves the
 * coefficients once through the normal equations in BuildCoefficients. CalcPoint reads those four
 * coefficients afterwards. The stored degree does not change the fit, which is always cubic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils;
using ThirdPartyMatrix;

namespace ZennoRia.Modules.FocalLaw
{
    public class PolynomialFitter
    {
        /// <summary>
        /// Coefficients in ascending power order: index k multiplies x^k in CalcPoint.
        /// </summary>
        private double[] _coefficients;
        private List<PointD> _points;
        private int _degree;
        
        /// <summary>
        /// Prints the points and builds ten MathUtils.LeastSquaresResult objects with i running
        /// from 0 to 9. It then collects the drop in MSE between each consecutive pair.
        /// </summary>
        private void Test()
        {
           
            var q = new List<MathUtils.LeastSquaresResult>();
            // get squared errors;
            var n = 10;
          
           
            Console.WriteLine();
            foreach (var p in _points) Console.WriteLine(p.X + " " + p.Y);
            for (int i = 0; i < n; i++) q.Add(new MathUtils.LeastSquaresResult(_points, i, true));
            var deltas = new List<double>();
            for (int i = 0; i < q.Count-1; i++) deltas.Add(q[i].MSE() - q[i + 1].MSE());   
            var deltaArray = deltas.ToArray();
        }

        public PolynomialFitter(List<PointD> points, int degree)
        {
            _points = points;
            _degree = degree;
            _coefficients = BuildCoefficients(points);
        }

        /// <summary>
        /// Solves the 4×4 normal equations (XᵀX)c = Xᵀy for a cubic. Matrix entry [r,c] is the sum
        /// of x^(r+c), and the right-hand side holds the sums of y·x^r. With fewer than four
        /// distinct X values the matrix is singular.
        /// </summary>
        private static double[] BuildCoefficients(List<PointD> points)
        {
            var X = new double[points.Count];
            var Y = new double[points.Count];
            for (var i = 0; i < points.Count; i++)
            {
                X[i] = points[i].X;
                Y[i] = points[i].Y;
            }        
            
            double number = X.Length;
            double xSum = 0;//Sum of all X
            double x2Sum = 0;// Sum over all X ^ 2
            double x3Sum = 0;// Sum over all X ^ 3
            double x4Sum = 0;// Sum over all X ^ 4
            double x5Sum = 0;// Sum over X ^ 5
            double x6Sum = 0;// Sum over X ^ 6
            
            for (var i = 0; i < X.Length; i++)
            {
                xSum += X[i];
                x2Sum += Math.Pow(X[i], 2);
                x3Sum += Math.Pow(X[i], 3);
                x4Sum += Math.Pow(X[i], 4);
                x5Sum += Math.Pow(X[i], 5);
                x6Sum += Math.Pow(X[i], 6);
            }
            var m = new ThirdPartyMatrix.Matrix(4, 4);
            m[0, 0] = number;
            m[0, 1] = xSum; 
            m[0, 2] = x2Sum; 
            m[0, 3] = x3Sum;

            m[1, 0] = xSum; 
            m[1, 1] = x2Sum; 
            m[1, 2] = x3Sum; 
            m[1, 3] = x4Sum;

            m[2, 0] = x2Sum;
            m[2, 1] = x3Sum; 
            m[2, 2] = x4Sum; 
            m[2, 3] = x5Sum;

            m[3, 0] = x3Sum; 
            m[3, 1] = x4Sum; 
            m[3, 2] = x5Sum;
            m[3, 3] = x6Sum;

            // Inverse of the normal equations matrix
            var matrix1 = m.Invert();

            var t = new double[4];
            // This is for matrix M2
            double yNumber = 0;//Number of Y
            double y1xSum = 0;//Y * X
            double y2xSum = 0;// Y * x^2
            double y3xSum = 0;// Y * x^3

            for (var i = 0; i < Y.Length; i++)
            {
                yNumber += Y[i];
                y1xSum += X[i] * Y[i];
                y2xSum += Math.Pow(X[i], 2) * Y[i];
                y3xSum += Math.Pow(X[i], 3) * Y[i];
            }

            // Multiplies the inverted matrix by the moment vector. For points lying on y = 1 + 2x
            // this gives t = [1, 2, 0, 0] up to rounding.
            t[0] = matrix1[0, 0] * yNumber + matrix1[0, 1] * y1xSum + matrix1[0, 2] * y2xSum + matrix1[0, 3] * y3xSum;
            t[1] = matrix1[1, 0] * yNumber + matrix1[1, 1] * y1xSum + matrix1[1, 2] * y2xSum + matrix1[1, 3] * y3xSum;
            t[2] = matrix1[2, 0] * yNumber + matrix1[2, 1] * y1xSum + matrix1[2, 2] * y2xSum + matrix1[2, 3] * y3xSum;
            t[3] = matrix1[3, 0] * yNumber + matrix1[3, 1] * y1xSum + matrix1[3, 2] * y2xSum + matrix1[3, 3] * y3xSum;
            
            return t;
        }

        public PolynomialFitter(int degree)  
        {
            _degree = degree;
        }

        public List<PointD> Points => _points;

        /// <summary>
        /// Evaluates the fitted cubic; with coefficients [1, 2, 0, 0], x = 3 gives 1 + 6 = 7. It
        /// needs the coefficients built by the points constructor.
        /// </summary>
        public double CalcPoint(double x)
        {
            var y = _coefficients[0] + _coefficients[1] * x + _coefficients[2] * Math.Pow(x, 2) + _coefficients[3] * Math.Pow(x, 3);
            return y;
        }
    }
}
