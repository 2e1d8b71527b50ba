/*
 * Adds matrix operations used by the least-squares code: a matrix-vector product, copies, a
 * transpose, and conversions between plain arrays and single-column matrices. Each method
 * allocates a new result and does not write to its input.
 */
using ThirdPartyMatrix;

namespace MathUtils
{
  public static class MatrixExtensions
  {
    /// <summary>
    /// vec needs at least mat.cols entries; the result has one entry per row.
    /// </summary>
    public static double[] MultVec(this ThirdPartyMatrix.Matrix mat, double[] vec)
    {
      var res = new double[mat.rows];
      for (int i = 0; i < mat.rows; i++)
      {
        res[i] = 0.0;
        for (int j = 0; j < mat.cols; j++)
        {
          res[i] += mat.mat[i, j] * vec[j];
        }
      }

      return res;
    }

    public static ThirdPartyMatrix.Matrix Clone(this ThirdPartyMatrix.Matrix mat)
    {
      var res = new ThirdPartyMatrix.Matrix(mat.rows, mat.cols);
      for (var i = 0; i < mat.rows; i++)
      {
        for (var j = 0; j < mat.cols; j++)
        {
          res.mat[i, j] = mat[i, j];
        }
      }
      return res;
    }

    public static ThirdPartyMatrix.Matrix TransposeClone(this ThirdPartyMatrix.Matrix mat)
    {
      // The result has swapped dimensions, so a 4x3 input gives a 3x4 matrix with res[j, i] =
      // mat[i, j].
      var res = new ThirdPartyMatrix.Matrix(mat.cols, mat.rows);
      for (var i = 0; i < mat.rows; i++)
      {
        for (var j = 0; j < mat.cols; j++)
        {
          res[j, i] = mat[i, j];
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps an array as an n x 1 column, the form LeastSquares passes to SolveWith; GetColumn(0)
    /// turns such a column back into an array.
    /// </summary>
    public static ThirdPartyMatrix.Matrix MakeVector(double[] v)
    {
      var res = new ThirdPartyMatrix.Matrix(v.Length, 1);
      for (var i = 0; i < v.Length; i++)
      {
        res[i, 0] = v[i];
      }

      return res;
    }

    public static double[] GetColumn(this ThirdPartyMatrix.Matrix mat, int column)
    {
      var res = new double[mat.rows];
      for (var i = 0; i < mat.rows; i++)
      {
        res[i] = mat[i, column];
      }
      return res;
    }
  }
}
