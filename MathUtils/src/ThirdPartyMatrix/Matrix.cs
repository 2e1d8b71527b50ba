using System;

namespace ThirdPartyMatrix
{
	/// <summary>
	/// Dense rows x cols matrix of doubles, stored in <see cref="mat"/> by [row, column].
	/// Invert and SolveWith use Gaussian elimination with partial pivoting and throw MException
	/// for a singular or non-square matrix.
	/// </summary>
	public class Matrix
	{
		public int rows;
		public int cols;
		public double[,] mat;

		public Matrix(int iRows, int iCols)
		{
			rows = iRows;
			cols = iCols;
			mat = new double[rows, cols];
		}

		public double this[int iRow, int iCol]
		{
			get { return mat[iRow, iCol]; }
			set { mat[iRow, iCol] = value; }
		}

		bool IsSquare() => rows == cols;

		static Matrix IdentityMatrix(int iRows, int iCols)
		{
			var m = new Matrix(iRows, iCols);
			for (int i = 0; i < Math.Min(iRows, iCols); i++) m[i, i] = 1;
			return m;
		}

		public static Matrix operator *(Matrix m1, Matrix m2)
		{
			if (m1.cols != m2.rows) throw new MException("Wrong dimensions of matrix!");
			var r = new Matrix(m1.rows, m2.cols);
			for (int i = 0; i < r.rows; i++)
				for (int j = 0; j < r.cols; j++)
				{
					double s = 0;
					for (int k = 0; k < m1.cols; k++) s += m1.mat[i, k] * m2.mat[k, j];
					r.mat[i, j] = s;
				}
			return r;
		}

		/// <summary>
		/// Solves this * X = rhs for X (rhs may hold several columns); this matrix is unchanged.
		/// </summary>
		public Matrix SolveWith(Matrix rhs)
		{
			if (!IsSquare()) throw new MException("The matrix is not square!");
			if (rhs.rows != rows) throw new MException("Wrong number of results in solution vector!");
			int n = rows;
			var a = (double[,])mat.Clone();
			var b = (double[,])rhs.mat.Clone();
			int m = rhs.cols;
			for (int k = 0; k < n; k++)
			{
				int p = k;
				double max = Math.Abs(a[k, k]);
				for (int i = k + 1; i < n; i++)
				{
					if (Math.Abs(a[i, k]) > max) { max = Math.Abs(a[i, k]); p = i; }
				}
				if (max == 0) throw new MException("The matrix is singular!");
				if (p != k)
				{
					for (int j = 0; j < n; j++) { var t = a[k, j]; a[k, j] = a[p, j]; a[p, j] = t; }
					for (int j = 0; j < m; j++) { var t = b[k, j]; b[k, j] = b[p, j]; b[p, j] = t; }
				}
				for (int i = k + 1; i < n; i++)
				{
					double f = a[i, k] / a[k, k];
					if (f == 0) continue;
					for (int j = k; j < n; j++) a[i, j] -= f * a[k, j];
					for (int j = 0; j < m; j++) b[i, j] -= f * b[k, j];
				}
			}
			var x = new Matrix(n, m);
			for (int j = 0; j < m; j++)
			{
				for (int i = n - 1; i >= 0; i--)
				{
					double s = b[i, j];
					for (int k = i + 1; k < n; k++) s -= a[i, k] * x.mat[k, j];
					x.mat[i, j] = s / a[i, i];
				}
			}
			return x;
		}

		/// <summary>
		/// A new matrix holding the inverse; throws MException when singular.
		/// </summary>
		public Matrix Invert() => SolveWith(IdentityMatrix(rows, rows));
	}
}
