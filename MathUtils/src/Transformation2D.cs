/*
 * Represents 2D affine transforms as six doubles stored column by column, [a, b, c, d, tx, ty], so
 * a point maps to (a*x + c*y + tx, b*x + d*y + ty). Factory methods build a fresh System.Drawing
 * Matrix, append operations to it in order and copy its elements out, so those results carry float
 * precision. The * operator, point and vector mapping and decomposition work directly on the
 * doubles. Conversions lead out to GDI+ matrices and to devDept 4x4 transforms, the latter by
 * placing the 2x2 part and translation on chosen 3D axes.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Drawing2D = System.Drawing.Drawing2D;

namespace MathUtils
{
    /// <summary>
    /// Holds a devDept Transformation in a public field; ToTransformation3D produces one.
    /// </summary>
    public class Transformation3D
    {
		public devDept.Geometry.Transformation xform;

		public Transformation3D(devDept.Geometry.Transformation xform)
        {
			this.xform = xform;
        }
    }

    public class Transformation2D
	{
		public Transformation3D ToTransformation3D()
		{
			// Puts the 2x2 part in entries 0, 1, 4 and 5, the translation in entries 12 and 13,
			// and 1 in entries 10 and 15, so z passes through unchanged.
			double[] doubles = new double[] { Elements[0], Elements[1], 0, 0, Elements[2], Elements[3], 0, 0, 0, 0, 1, 0, Elements[4], Elements[5], 0, 1 };
			return new Transformation3D(new devDept.Geometry.Transformation(doubles, false));
		}

		/// <summary>
		/// Maps (x, y) to (-y, x), e.g. (1, 0) to (0, 1): a quarter turn counterclockwise when y
		/// points up.
		/// </summary>
		public static readonly Transformation2D Rotate90 = From6ColumnElements(new double[] { 0, 1, -1, 0, 0, 0 });

		/// <summary>
		/// Column-major 2x3 affine matrix in the same order as System.Drawing Matrix.Elements;
		/// every constructor leaves exactly six entries.
		/// </summary>
		public ImmutableArray<double> Elements { get; }

		/// <summary>
		/// The product applies right first, then left: Translation(1, 0) * Scale(2, 2) sends (1, 0)
		/// to (2, 0) and then to (3, 0).
		/// </summary>
		public static Transformation2D operator*(Transformation2D left, Transformation2D right)
		{
			var a = left.Elements;
			var b = right.Elements;
			double[] bytwo =
			{
				a[0] * b[0] + a[2] * b[1],
				a[1] * b[0] + a[3] * b[1],
				a[0] * b[2] + a[2] * b[3],
				a[1] * b[2] + a[3] * b[3],
				a[0] * b[4] + a[2] * b[5] + a[4],
				a[1] * b[4] + a[3] * b[5] + a[5],
			};
			return From6ColumnElements(bytwo);
		}
		/// <summary>
		/// Reads row rowIndex, column colIndex of the 2x3 matrix; (0, 2) is Elements[4], the x
		/// translation.
		/// </summary>
		public double GetElement(int rowIndex, int colIndex)
		{
			return Elements[colIndex * 2 + rowIndex];
		}

		public Transformation2D()
		{
			// Identity: diagonal entries 0 and 3 set to 1, the rest left 0.
			double[] elementsByColumn = new double[6];
			elementsByColumn[0] = 1;
			elementsByColumn[3] = 1;
			Elements = ImmutableArray.ToImmutableArray(elementsByColumn);
		}

		public Transformation2D(Drawing2D.Matrix m)
		{
			// Copies the Matrix's six float elements widened to double; the Matrix itself is not
			// kept.
			Elements = m.Elements.Select(x => (double)x).ToImmutableArray();
		}

		private Transformation2D(double[] elementsByColumn)
		{
			// From6ColumnElements, FromElements and the * operator all pass through this length
			// check.
			if (elementsByColumn.Length != 6) throw new ArgumentException();
			Elements = ImmutableArray.ToImmutableArray(elementsByColumn);
		}

		// Disposing this may or may not change the transform in the Graphics object that gets passed
		// around with paint actions. So dispose becomes a hit or miss.
		public Drawing2D.Matrix AsDrawing2DMatrix()
		{
			// Each call allocates a new Matrix with the elements narrowed to float, so converting
			// back loses precision.
			return new Drawing2D.Matrix(
				(float)Elements[0],
				(float)Elements[1],
				(float)Elements[2],
				(float)Elements[3],
				(float)Elements[4],
				(float)Elements[5]);
		}

		public Transformation2D Inverse()
		{
			// Inverts through the GDI+ matrix, so the result has float precision.
			var m = AsDrawing2DMatrix();
			m.Invert();
			return new Transformation2D(m);
		}

		public VPoint2D Transformed(VPoint2D p)
		{
			var e = Elements;
			var x = e[0] * p.X + e[2] * p.Y + e[4];
			var y = e[1] * p.X + e[3] * p.Y + e[5];
			return new VPoint2D(x, y);
		}

		public devDept.Geometry.Vector2D Transformed(devDept.Geometry.Vector2D p)
		{
			var e = Elements;
			// Vectors ignore the translation entries 4 and 5.
			var x = e[0] * p.X + e[2] * p.Y;
			var y = e[1] * p.X + e[3] * p.Y;
			return new devDept.Geometry.Vector2D(x, y);
		}

		public void TransformPoint(ref double x, ref double y)
		{
			var e = Elements;
			// newX holds the result because the y line still needs the original x.
			var newX = e[0] * x + e[2] * y + e[4];
			y = e[1] * x + e[3] * y + e[5];
			x = newX;
		}

		public void TransformVector(ref double x, ref double y)
		{
			var e = Elements;
			var newX = e[0] * x + e[2] * y;
			y = e[1] * x + e[3] * y;
			x = newX;
		}

		/// <summary>
		/// Maps the angle's unit direction through the linear part and returns the input as is if
		/// the vector is unchanged, otherwise the new vector's angle; Rotate90 turns 0 degrees into
		/// the direction (0, 1).
		/// </summary>
		public double GetTransformedAngle(double angleInDegrees)
		{
			var radians = Angles.Radians(angleInDegrees);
			var x = Math.Cos(radians);
			var y = Math.Sin(radians);
			var origX = x;
			var origY = y;
			this.TransformVector(ref x, ref y);
			if (origX == x && origY == y) return angleInDegrees;
			return DevDeptStuff.Angle_deg(new devDept.Geometry.Vector2D(x, y));
		}

		public bool ContainsFlip()
        {
			// Compares the signs of diagonal entries 0 and 3: FlipX(0) has -1 and 1 and counts as
			// a flip, while diagonals (-1, -1) and (0, 0) do not, since Math.Sign(0) is 0.
			if (Math.Sign(Elements[0]) == Math.Sign(Elements[3])) return false;
			return true;
        }

		public bool ContainsVFlip()
		{
			if (Math.Sign(Elements[0]) == Math.Sign(Elements[3])) return false;
			// A flip whose negative diagonal entry is entry 3, the y scale.
			return Math.Sign(Elements[3]) == -1;
		}

		public bool ContainsHFlip()
		{
			if (Math.Sign(Elements[0]) == Math.Sign(Elements[3])) return false;
			// A flip whose negative diagonal entry is entry 0, the x scale.
			return Math.Sign(Elements[0]) == -1;
		}

		/// <summary>
		/// Checks that columns (0, 1) and (2, 3) are unit length and perpendicular within
		/// tolerance; translation is ignored and reflections also pass.
		/// </summary>
		public bool IsOrthogonal(double tolerance = 1e-5)
		{
			double dot00 = Elements[0] * Elements[0] + Elements[1] * Elements[1];
			if (Math.Abs(dot00 - 1) > tolerance) return false;

            double dot01 = Elements[0] * Elements[2] + Elements[1] * Elements[3];
            if (Math.Abs(dot01) > tolerance) return false;

            double dot11 = Elements[2] * Elements[2] + Elements[3] * Elements[3];
            if (Math.Abs(dot11 - 1) > tolerance) return false;
            return true;
        }

		public void ToTranslationScaleRotation(out double tx, out double ty, out double scaleX, out double scaleY, out Angle angle)
        {
			tx = Elements[4];
			ty = Elements[5];
			// Scales are the lengths of the 2x2 part's rows, signed by the diagonal entries; the
			// angle is then read from entries 1 and 3 of the remaining matrix.
			scaleX = Math.Sign(Elements[0]) * Math.Sqrt(Elements[0] * Elements[0] + Elements[2] * Elements[2]);
			scaleY = Math.Sign(Elements[3]) * Math.Sqrt(Elements[3] * Elements[3] + Elements[1] * Elements[1]);
			// Undo (ie. subtract off) the effects of the translation, scaling
			var m = (Translation(-tx, -ty) * Scale(1/scaleX, 1/scaleY) * this);
			angle = Angle.FromRadians(Math.Atan2(m.Elements[1], m.Elements[3]));
		}

		public static Transformation2D FromElements(float[] elements)
		{
			// Widens a float element array; it must still hold six entries.
			double[] doubles = elements.Select(x => (double)x).ToArray();
			return From6ColumnElements(doubles);
		}

		public static Transformation2D From6ColumnElements(double[] elements)
		{
			return new Transformation2D(elements);
		}

		public static Transformation2D GetSwapXY()
		{
			// Maps (x, y) to (y, x).
			return From6ColumnElements(new double[] { 0, 1, 1, 0, 0, 0 });
		}

		// private

		// I want to be able to create matrices with no settings, 
		// but I can't make a default constructor that doesn't have an identity matrix
		// why, I don't know. Hence, the xidentity method.
		private static Drawing2D.Matrix xidentity => new Drawing2D.Matrix(1f, 0, 0, 1f, 0f, 0f);

		public static Transformation2D Rotation(Angle angle)
		{
			// xidentity creates a new Matrix on every read, so each builder starts from identity;
			// Append makes each later step apply after the earlier ones, with degrees narrowed to
			// float.
			var m = xidentity;
			m.Rotate((float)angle.Degrees, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

        public static Transformation2D Rotation_deg(double angle)
		{
			var m = xidentity;
			m.Rotate((float)angle, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D Rotation_deg(double angle, VPoint2D center)
		{
			return Rotation_deg(angle, center.X, center.Y);
		}

		public static Transformation2D Rotation_deg(double angle, double centerX, double centerY)
		{
			// Moves the centre to the origin, rotates, then moves it back, so the centre stays
			// fixed.
			var m = xidentity;
			m.Translate((float)-centerX, (float)-centerY, Drawing2D.MatrixOrder.Append);
			m.Rotate((float)angle, Drawing2D.MatrixOrder.Append);
			m.Translate((float)centerX, (float)centerY, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D Scale(double scaleX, double scaleY, double centerX, double centerY)
		{
			// Same centring pattern as the rotation: Scale(2, 2, 1, 1) sends (2, 1) to (3, 1).
			var m = xidentity;
			m.Translate((float)-centerX, (float)-centerY, Drawing2D.MatrixOrder.Append);
			m.Scale((float)scaleX, (float)scaleY, Drawing2D.MatrixOrder.Append);
			m.Translate((float)centerX, (float)centerY, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D Scale(double scaleX, double scaleY)
		{
			var m = xidentity;
			m.Scale((float)scaleX, (float)scaleY, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D Shear(double shearX, double shearY)
		{
			var m = xidentity;
			m.Shear((float)shearX, (float)shearY, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D Translation(VPoint2D offset)
		{
			return Translation(offset.X, offset.Y);
		}

		public static Transformation2D Translation(VVector2D offset)
		{
			return Translation(offset.X, offset.Y);
		}

		public static Transformation2D Translation(double offsetX, double offsetY)
		{
			var m = xidentity;
			m.Translate((float)offsetX, (float)offsetY, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D FlipY(double y)
		{
			// Reflects across the horizontal line at y: FlipY(5) sends (3, 0) to (3, 10).
			var m = xidentity;
			// Move it to the 'top'
			m.Translate(0, (float)-y, Drawing2D.MatrixOrder.Append);
			// Reflect it around the x axis
			m.Scale(1f, -1f, Drawing2D.MatrixOrder.Append);
			// Move it back
			m.Translate(0, (float)y, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		public static Transformation2D FlipX(double x)
		{
			// Reflects across the vertical line at x: FlipX(5) sends (0, 3) to (10, 3).
			var m = xidentity;
			// Move it to the 'left'
			m.Translate((float)-x, 0, Drawing2D.MatrixOrder.Append);
			// Reflect it around the y axis
			m.Scale(-1f, 1f, Drawing2D.MatrixOrder.Append);
			// Move it back
			m.Translate((float)x, 0, Drawing2D.MatrixOrder.Append);
			return new Transformation2D(m);
		}

		// https://gamedev.stackexchange.com/questions/52261/what-is-the-math-behind-the-drawimage-method
		// Retrieved 4/9/19
		public static Transformation2D BuildMatrixFromTransformActions(
			double x1, double y1, double x2, double y2, double x3, double y3,
			double x1t, double y1t, double x2t, double y2t, double x3t, double y3t)
		{
			// There was some trick here to get the generic matrix multiplies to go faster
			// See ThirdPartyMatrix code for details
			var M = new ThirdPartyMatrix.Matrix(3, 3);
			// Columns of M are the source points as (x, y, 1) and columns of N the targets; A = N
			// * M^-1 satisfies A * M = N, so A sends each source point to its target. The source
			// points must not be collinear, or M has no inverse.
			M[0, 0] = x1;
			M[1, 0] = y1;
			M[2, 0] = 1;
			M[0, 1] = x2;
			M[1, 1] = y2;
			M[2, 1] = 1;
			M[0, 2] = x3;
			M[1, 2] = y3;
			M[2, 2] = 1;

			var N = new ThirdPartyMatrix.Matrix(3, 3);
			N[0, 0] = x1t;
			N[1, 0] = y1t;
			N[2, 0] = 1;
			N[0, 1] = x2t;
			N[1, 1] = y2t;
			N[2, 1] = 1;
			N[0, 2] = x3t;
			N[1, 2] = y3t;
			N[2, 2] = 1;

			var MInv = M.Invert();
			var A = N * MInv;

			// Copies A's top two rows into column order; the bottom row of an affine result is (0,
			// 0, 1), so it is dropped.
			double[] elements = { A[0, 0], 0, A[0, 1], 0, 0, 0 };
			elements[1] = A[1, 0];
			elements[3] = A[1, 1];
			elements[4] = A[0, 2];
			elements[5] = A[1, 2];

			return From6ColumnElements(elements);
		}

		public static readonly Transformation2D Identity = new Transformation2D();
	}

	public static class MatExtensions2
	{
		public static void TransformXY(Transformation2D m, ref double X, ref double Y)
		{
			// Same mapping as TransformPoint, as a static helper.
			var e = m.Elements;
			var x = e[0] * X + e[2] * Y + e[4];
			Y = e[1] * X + e[3] * Y + e[5];
			X = x;
		}

		public static PointD Transformed(this PointD point, Transformation2D m)
		{
			var e = m.Elements;
			var x = e[0] * point.X + e[2] * point.Y + e[4];
			var y = e[1] * point.X + e[3] * point.Y + e[5];
			return new PointD(x, y);
		}

		public static devDept.Geometry.Transformation Make3DTransformFromXZ(this Transformation2D m)
		{
			// Sends 2D x to 3D axis 0 and 2D y to axis 2, leaving axis 1 unchanged.
			return m.Make3DTransformFrom2D(0, 2);
		}

		public static devDept.Geometry.Transformation Make3DTransformFrom2D(this Transformation2D m, int dstX, int dstY)
		{
			// dim2 is whichever of axes 0, 1, 2 is not a target and gets 1 on the diagonal: (0, 2)
			// gives 1, (1, 2) gives 0 and (0, 1) gives 2.
			int dim2 = (((dstX != 0) && (dstY != 0)) ? 0 : (((dstX != 1) && (dstY != 1)) ? 1 : 2));
			var xform = new double[4,4];
			// The 2x2 part fills rows and columns dstX and dstY, the translation goes in column 3,
			// and all other entries stay 0.
			xform[dstX, dstX] = m.GetElement(0, 0);
			xform[dstY, dstX] = m.GetElement(1, 0);
			xform[dstX, dstY] = m.GetElement(0, 1);
			xform[dstY, dstY] = m.GetElement(1, 1);
			xform[dstX, 3] = m.GetElement(0, 2);
			xform[dstY, 3] = m.GetElement(1, 2);
			xform[3, 3] = 1;
			xform[dim2, dim2] = 1;
			return new devDept.Geometry.Transformation(xform);
		}
	}
}
