/*
 * Fits polynomials by least squares: PolynomialFitMatrix builds a design matrix whose column j
 * holds x to the power j, SolveLeastSquares solves the normal equations for the coefficients, and
 * CalcPolynomialResult evaluates them in the same ascending order. LeastSquaresResult runs the
 * same solve in its constructor and keeps the residuals so the mean squared error can be read
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathUtils
{
  public class LeastSquares
  {
    /// <summary>
    /// Forms XᵀX and XᵀY and passes them to SolveWith; Y needs one entry per row of X, and the
    /// result holds one coefficient per column of X.
    /// </summary>
    public static double[] SolveLeastSquares(ThirdPartyMatrix.Matrix X, double[] Y)
    {
      var Xt = X.TransposeClone();
      var XtX = Xt * X;
      var XtYvec = Xt.MultVec(Y);

      var b = XtX.SolveWith(MatrixExtensions.MakeVector(XtYvec));
      return b.GetColumn(0);
    }
    
    public static void PolynomialFitMatrix(List<PointD> points, int degree, out ThirdPartyMatrix.Matrix X, out double[] Y, bool allowLesserDegree = true)
    {
      // Degree is capped at points.Count - 1: 3 points with degree 5 become degree 2, an exact fit
      // through every point; with allowLesserDegree false the same check throws, even when degree
      // + 1 equals the count.
      if (degree + 1 >= points.Count)
      {
        if (allowLesserDegree) degree = points.Count - 1;
        else throw new ArgumentException("degree too high for data points");
      }

      X = new ThirdPartyMatrix.Matrix(points.Count, degree + 1);
      Y = new double[points.Count];

      for (int i = 0; i < points.Count; i++)
      {
        for (int j = 0; j < degree + 1; j++)
        {
          // For x = 2 and degree 2 the row is 1, 2, 4.
          X[i, j] = Math.Pow(points[i].X, j);
        }

        Y[i] = points[i].Y;
      }
    }

    public static double[] PolynomialFit(List<PointD> points, int degree)
    {
      double[] Y;
      ThirdPartyMatrix.Matrix X;
      PolynomialFitMatrix(points, degree, out X, out Y);

      return SolveLeastSquares(X, Y);
    }

    public static double CalcPolynomialResult(double x, double[] coefficents)
    {
      var deg = coefficents.Count() - 1;

      var sum = 0.0;

      // x_curr holds x to the power i, so coefficients [1, 2, 3] at x = 2 give 1 + 2*2 + 3*4 = 17.
      var x_curr = 1.0;
      for (int i = 0; i < deg + 1; i++)
      {
        sum += coefficents[i] * x_curr;
        x_curr *= x;
      }

      return sum;
    }
  }

  public class LeastSquaresResult
  {
    double[] _b;
    ThirdPartyMatrix.Matrix _X;
    double[] _Y;
    double[] _Yhat;
    double[] _e;
    double _SSE;

    double Dot(double[] a, double[] b)
    {
      var r = 0.0;
      for (var i = 0; i < a.Length; i++)
      {
        r += a[i] * b[i];
      }
      return r;
    }

    double[] Subtract(double[] a, double[] b)
    {
      var r = new double[a.Length];
      for (var i = 0; i < a.Length; i++)
      {
        r[i] = a[i] - b[i];
      }
      return r;
    }


    public LeastSquaresResult(ThirdPartyMatrix.Matrix X, double[] Y)
    {
      _X = X;
      _Y = Y;

      go();
    }

    public LeastSquaresResult(List<PointD> points, int degree, bool allowLesserDegree = true)
    {
      LeastSquares.PolynomialFitMatrix(points, degree, out _X, out _Y, allowLesserDegree);

      go();
    }

    /// <summary>
    /// Both constructors call this once the matrices are set; it computes coefficients, fitted
    /// values, residuals and their sum of squares.
    /// </summary>
    void go()
    {
      _b = LeastSquares.SolveLeastSquares(_X, _Y);
      _Yhat = _X.MultVec(_b);
      _e = Subtract(_Y, _Yhat);
      _SSE = Dot(_e, _e);
    }

    public double MSE()
    {
      // Divides the residual sum of squares by rows minus columns, that is, the number of points
      // minus the number of fitted coefficients.
      return _SSE / (_X.rows - _X.cols);
    }
  }
}
