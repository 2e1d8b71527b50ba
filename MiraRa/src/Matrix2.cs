using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;

using MathUtils;

namespace MiraRa
{
    /// <summary>
    /// Mutable 2-D affine matrix in double precision, used the way System.Drawing.Drawing2D.Matrix
    /// is. The six elements are held by column {m11, m12, m21, m22, dx, dy}, so a point maps as
    /// x' = m11·x + m21·y + dx, y' = m12·x + m22·y + dy (the layout of MathUtils.Transformation2D).
    /// Prepend makes the new operation act first on points, Append makes it act last.
    /// </summary>
    public class Matrix2
    {
        internal double[] _elements;

        public Matrix2()
        {
            _elements = new double[] { 1, 0, 0, 1, 0, 0 };
        }

        private Matrix2(double[] elementsByColumn)
        {
            if (elementsByColumn.Length != 6) throw new ArgumentException();
            _elements = (double[])elementsByColumn.Clone();
        }

        /// <summary>
        /// A copy of the six elements by column.
        /// </summary>
        public double[] Elements => (double[])_elements.Clone();

        public static Matrix2 Identity()
        {
            return new Matrix2();
        }

        public static Matrix2 From6ColumnElements(double[] elements)
        {
            return new Matrix2(elements);
        }

        public static Matrix2 CreateTranslate(double offsetX, double offsetY)
        {
            var m = new Matrix2();
            m.Translate(offsetX, offsetY);
            return m;
        }

        public static Matrix2 CreateTranslate(esgPoint offset)
        {
            return CreateTranslate(offset.X, offset.Y);
        }

        /// <summary>
        /// The matrix that carries the three points p1, p2, p3 onto p1t, p2t, p3t. The source points
        /// must not lie on one line.
        /// </summary>
        public static Matrix2 BuildMatrixFromTransformActions(esgPoint p1, esgPoint p2, esgPoint p3,
            esgPoint p1t, esgPoint p2t, esgPoint p3t)
        {
            var xform = Transformation2D.BuildMatrixFromTransformActions(p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y,
                p1t.X, p1t.Y, p2t.X, p2t.Y, p3t.X, p3t.Y);
            return From6ColumnElements(xform.Elements.ToArray());
        }

        public Matrix2 Clone()
        {
            return new Matrix2(_elements);
        }

        public Matrix2 CloneInverse()
        {
            var m = Clone();
            m.Invert();
            return m;
        }

        /// <summary>
        /// A System.Drawing matrix with the same elements (narrowed to float), for Graphics and
        /// GraphicsPath.
        /// </summary>
        public Matrix CopyFromMe()
        {
            return new Matrix((float)_elements[0], (float)_elements[1], (float)_elements[2],
                (float)_elements[3], (float)_elements[4], (float)_elements[5]);
        }

        public void Multiply(Matrix2 other, MatrixOrder order = MatrixOrder.Prepend)
        {
            // Prepend: other acts first (this * other); Append: other acts after this (other * this).
            _elements = order == MatrixOrder.Prepend
                ? Product(_elements, other._elements)
                : Product(other._elements, _elements);
        }

        public void Translate(double offsetX, double offsetY, MatrixOrder order = MatrixOrder.Prepend)
        {
            Multiply(new Matrix2(new double[] { 1, 0, 0, 1, offsetX, offsetY }), order);
        }

        public void Translate(esgPoint offset, MatrixOrder order = MatrixOrder.Prepend)
        {
            Translate(offset.X, offset.Y, order);
        }

        public void Scale(double scaleX, double scaleY, MatrixOrder order = MatrixOrder.Prepend)
        {
            Multiply(new Matrix2(new double[] { scaleX, 0, 0, scaleY, 0, 0 }), order);
        }

        /// <summary>
        /// Rotates by an angle in degrees, counter-clockwise for a positive angle about the origin.
        /// </summary>
        public void Rotate(double angle, MatrixOrder order = MatrixOrder.Prepend)
        {
            double radians = Angles.Radians(angle);
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            Multiply(new Matrix2(new double[] { cos, sin, -sin, cos, 0, 0 }), order);
        }

        /// <summary>
        /// Rotates by an angle in degrees about the given center.
        /// </summary>
        public void Rotate(double angle, esgPoint center, MatrixOrder order = MatrixOrder.Prepend)
        {
            var m = CreateTranslate(-center.X, -center.Y);
            m.Rotate(angle, MatrixOrder.Append);
            m.Translate(center.X, center.Y, MatrixOrder.Append);
            Multiply(m, order);
        }

        /// <summary>
        /// Inverts in place; a singular matrix throws.
        /// </summary>
        public void Invert()
        {
            var e = _elements;
            double det = e[0] * e[3] - e[1] * e[2];
            if (det == 0) throw new InvalidOperationException("Matrix2 is not invertible.");
            double a = e[3] / det;
            double b = -e[1] / det;
            double c = -e[2] / det;
            double d = e[0] / det;
            _elements = new double[] { a, b, c, d, -(a * e[4] + c * e[5]), -(b * e[4] + d * e[5]) };
        }

        public void Transform(ref esgPoint point)
        {
            point.Transform(this);
        }

        /// <summary>
        /// Maps every point of the list in place.
        /// </summary>
        public void Transform(IList<esgPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                esgPoint p = points[i];
                p.Transform(this);
                points[i] = p;
            }
        }

        /// <summary>
        /// The points mapped through the matrix, as a new list.
        /// </summary>
        public List<esgPoint> CloneAndTransform(IEnumerable<esgPoint> points)
        {
            return points.Select(p => p.CloneAndTransform(this)).ToList();
        }

        /// <summary>
        /// Turns an angle in degrees the way the matrix turns a direction at that angle.
        /// </summary>
        public void TransformAngle(ref double angle)
        {
            angle = ToTransformation2D().GetTransformedAngle(angle);
        }

        /// <summary>
        /// True when the matrix mirrors (the diagonal elements have opposite signs).
        /// </summary>
        public bool ContainsFlip()
        {
            return ToTransformation2D().ContainsFlip();
        }

        /// <summary>
        /// The 3-D transform that acts in the XZ plane as this matrix does in XY.
        /// </summary>
        public devDept.Geometry.Transformation Make3DTransformFromXZ()
        {
            return ToTransformation2D().Make3DTransformFromXZ();
        }

        private Transformation2D ToTransformation2D()
        {
            return Transformation2D.From6ColumnElements(_elements);
        }

        private static double[] Product(double[] a, double[] b)
        {
            // b acts first, then a.
            return new double[]
            {
                a[0] * b[0] + a[2] * b[1],
                a[1] * b[0] + a[3] * b[1],
                a[0] * b[2] + a[2] * b[3],
                a[1] * b[2] + a[3] * b[3],
                a[0] * b[4] + a[2] * b[5] + a[4],
                a[1] * b[4] + a[3] * b[5] + a[5],
            };
        }
    }
}
