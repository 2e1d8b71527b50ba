/*
 * Converts between esgPoint, MathUtils.VPoint2D and devDept 2D points, and sets single coordinates
 * of a Point3D chosen by axis index. It also reduces a devDept 4x4 Transformation to a 2D affine
 * transform for the XY or XZ plane. The six elements are passed to From6ColumnElements as the 2x2
 * linear part, column by column, followed by the translation.
 */
using System.Drawing.Drawing2D;

namespace MiraRa
{
    public static partial class MiraRaExtensions3D
    {
        public static esgPoint ToEsgPoint(this MathUtils.VPoint2D p) { return new esgPoint(p.X, p.Y); }

        public static esgPoint ToEsgPoint(this devDept.Geometry.Point2D p) { return new esgPoint(p.X, p.Y); }

        public static devDept.Geometry.Point2D ToPoint2D(this esgPoint p) { return new devDept.Geometry.Point2D(p.X, p.Y); }
        /// <summary>
        /// The result is typed as Point2D although it is built as a Vector2D, so callers need a
        /// cast to reach vector members.
        /// </summary>
        public static devDept.Geometry.Point2D ToVector2D(this esgPoint p) { return new devDept.Geometry.Vector2D(p.X, p.Y); }

        /// <summary>
        /// Works on a clone, so the caller's point is never modified; a null dim returns an
        /// unchanged copy.
        /// </summary>
        public static devDept.Geometry.Point3D WithPointDim(this devDept.Geometry.Point3D p, int? dim, double v)
        {
            var ret = p.Clone() as devDept.Geometry.Point3D;
            SetPointDim(ret, dim, v);
            return ret;
        }
        /// <summary>
        /// Index 0 is X, 1 is Y and 2 is Z; null or any other value leaves the point as it was.
        /// </summary>
        public static void SetPointDim(this devDept.Geometry.Point3D p, int? dim, double v)
        {
            if (dim == null) { return; }
            else if (dim == 0) { p.X = v; }
            else if (dim == 1) { p.Y = v; }
            else if (dim == 2) { p.Z = v; }
        }

        /// <summary>
        /// Reads the upper-left 2x2 block in column order (m00, m10, m01, m11), then the
        /// translation column (m03, m13), and drops every Z term.
        /// </summary>
        public static Matrix2 To2DTransformationXY(this devDept.Geometry.Transformation xform)
        {
            return Matrix2.From6ColumnElements(new double[] { xform.Matrix[0, 0], xform.Matrix[1, 0], xform.Matrix[0, 1], xform.Matrix[1, 1], xform.Matrix[0, 3], xform.Matrix[1, 3] });
        }
        public static MathUtils.Transformation2D ToTransformation2DXY(this devDept.Geometry.Transformation xform)
        {
            return MathUtils.Transformation2D.From6ColumnElements(new double[] { xform.Matrix[0, 0], xform.Matrix[1, 0], xform.Matrix[0, 1], xform.Matrix[1, 1], xform.Matrix[0, 3], xform.Matrix[1, 3] });
        }
        /// <summary>
        /// Same layout as the XY version but uses rows and columns 0 and 2, so the Y terms are
        /// dropped and 3D Z becomes the second 2D axis.
        /// </summary>
        public static Matrix2 To2DTransformationXZ(this devDept.Geometry.Transformation xform)
        {
            return Matrix2.From6ColumnElements(new double[] { xform.Matrix[0, 0], xform.Matrix[2, 0], xform.Matrix[0, 2], xform.Matrix[2, 2], xform.Matrix[0, 3], xform.Matrix[2, 3] });
        }
        public static MathUtils.Transformation2D ToTransformation2DXZ(this devDept.Geometry.Transformation xform)
        {
            return MathUtils.Transformation2D.From6ColumnElements(new double[] { xform.Matrix[0, 0], xform.Matrix[2, 0], xform.Matrix[0, 2], xform.Matrix[2, 2], xform.Matrix[0, 3], xform.Matrix[2, 3] });
        }
        /// <summary>
        /// Transforms the origin and (1,0,1) and returns true only when both results have exactly
        /// the same Y, with no tolerance applied.
        /// </summary>
        public static bool StaysInPlaneFamilyXZ(this devDept.Geometry.Transformation xform)
        {
            var p = MathUtils.DevDeptStuff.Transformed(devDept.Geometry.Point3D.Origin, xform);
            if (MathUtils.DevDeptStuff.Transformed(new devDept.Geometry.Point3D(1, 0, 1), xform).Y == p.Y) { return true; }
            return false;
        }
    }
}
