// Stand-in for the devDept CAD library (devDept.Geometry transformations), written from the callers.
// A transformation is a 4x4 matrix M[row, col] acting on column vectors: p' = M * p, translation in column 3.
using System;

namespace devDept.Geometry
{
    public class Transformation
    {
        public double[,] Matrix { get; protected set; }

        protected Transformation() { Matrix = IdentityMatrix(); }

        /// <summary>Takes a copy of a 4x4 matrix [row, col].</summary>
        public Transformation(double[,] matrix)
        {
            Matrix = new double[4, 4];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    Matrix[r, c] = matrix[r, c];
        }

        /// <summary>Takes 16 values, by rows when rowMajor is true, else by columns.</summary>
        public Transformation(double[] values, bool rowMajor)
        {
            Matrix = new double[4, 4];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    Matrix[r, c] = rowMajor ? values[r * 4 + c] : values[c * 4 + r];
        }

        protected static double[,] IdentityMatrix()
        {
            var m = new double[4, 4];
            m[0, 0] = m[1, 1] = m[2, 2] = m[3, 3] = 1;
            return m;
        }

        public virtual object Clone() => new Transformation(Matrix);

        public void Transpose()
        {
            for (int r = 0; r < 4; r++)
                for (int c = r + 1; c < 4; c++)
                {
                    double t = Matrix[r, c];
                    Matrix[r, c] = Matrix[c, r];
                    Matrix[c, r] = t;
                }
        }

        /// <summary>Replaces this matrix with its inverse (Gauss-Jordan with partial pivoting); false, and unchanged, when it has none.</summary>
        public bool Invert()
        {
            var a = new double[4, 8];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++) a[r, c] = Matrix[r, c];
                a[r, 4 + r] = 1;
            }
            for (int col = 0; col < 4; col++)
            {
                int piv = col;
                for (int r = col + 1; r < 4; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[piv, col])) piv = r;
                if (Math.Abs(a[piv, col]) < 1e-300) return false;
                if (piv != col)
                    for (int c = 0; c < 8; c++) { double t = a[col, c]; a[col, c] = a[piv, c]; a[piv, c] = t; }
                double d = a[col, col];
                for (int c = 0; c < 8; c++) a[col, c] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r, col];
                    if (f == 0) continue;
                    for (int c = 0; c < 8; c++) a[r, c] -= f * a[col, c];
                }
            }
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++) Matrix[r, c] = a[r, 4 + c];
            return true;
        }

        /// <summary>The transformed copy of a point (a Vector3D is turned without translation).</summary>
        public Point3D Apply(Point3D p)
        {
            var q = (Point3D)p.Clone();
            q.TransformBy(this);
            return q;
        }

        /// <summary>a * b applies b first, then a.</summary>
        public static Transformation operator *(Transformation a, Transformation b)
        {
            var m = new double[4, 4];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.Matrix[r, k] * b.Matrix[k, c];
                    m[r, c] = s;
                }
            return new Transformation(m);
        }

        public static Point3D operator *(Transformation t, Point3D p) => t.Apply(p);
        public static Vector3D operator *(Transformation t, Vector3D v) => (Vector3D)t.Apply(v);

        /// <summary>Rotation about an axis through the origin (Rodrigues' formula) into the upper-left 3x3.</summary>
        protected static void SetRotation(double[,] m, double angle, Vector3D axis)
        {
            var u = (Vector3D)axis.Clone();
            if (!u.Normalize()) throw new ArgumentException("The rotation axis has zero length.");
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            m[0, 0] = t * x * x + c;     m[0, 1] = t * x * y - s * z; m[0, 2] = t * x * z + s * y;
            m[1, 0] = t * x * y + s * z; m[1, 1] = t * y * y + c;     m[1, 2] = t * y * z - s * x;
            m[2, 0] = t * x * z - s * y; m[2, 1] = t * y * z + s * x; m[2, 2] = t * z * z + c;
        }
    }

    public class Identity : Transformation
    {
        public Identity() { }
    }

    public class Translation : Transformation
    {
        public Translation(double dx, double dy, double dz)
        {
            Matrix[0, 3] = dx; Matrix[1, 3] = dy; Matrix[2, 3] = dz;
        }

        public Translation(Vector3D v) : this(v.X, v.Y, v.Z) { }
    }

    public class Rotation : Transformation
    {
        /// <summary>Turns by angle (radians, right-handed) about an axis through the origin.</summary>
        public Rotation(double angle, Vector3D axis)
        {
            SetRotation(Matrix, angle, axis);
        }

        /// <summary>Turns by angle (radians) about an axis through the given center.</summary>
        public Rotation(double angle, Vector3D axis, Point3D center)
        {
            SetRotation(Matrix, angle, axis);
            SetCenter(center);
        }

        /// <summary>Turns by angle (radians) about the axis from p1 to p2.</summary>
        public Rotation(double angle, Point3D p1, Point3D p2)
        {
            SetRotation(Matrix, angle, new Vector3D(p1, p2));
            SetCenter(p1);
        }

        private void SetCenter(Point3D c)
        {
            // T(c) * R * T(-c): translation column = c - R c
            for (int r = 0; r < 3; r++)
                Matrix[r, 3] = (r == 0 ? c.X : r == 1 ? c.Y : c.Z) - (Matrix[r, 0] * c.X + Matrix[r, 1] * c.Y + Matrix[r, 2] * c.Z);
        }
    }

    public class Scale : Transformation
    {
        public Scale(double sx, double sy, double sz)
        {
            Matrix[0, 0] = sx; Matrix[1, 1] = sy; Matrix[2, 2] = sz;
        }
    }

    public class Mirror : Transformation
    {
        /// <summary>Reflection through a plane: p' = p - 2 ((n.p + d) / |n|^2) n.</summary>
        public Mirror(Plane plane)
        {
            var e = plane.Equation;
            double a = e.X, b = e.Y, c = e.Z, d = e.D;
            double n2 = a * a + b * b + c * c;
            double[] n = { a, b, c };
            for (int r = 0; r < 3; r++)
            {
                for (int col = 0; col < 3; col++)
                    Matrix[r, col] = (r == col ? 1 : 0) - 2 * n[r] * n[col] / n2;
                Matrix[r, 3] = -2 * n[r] * d / n2;
            }
        }
    }

    public class Align3D : Transformation
    {
        /// <summary>Moves the frame of plane 'from' (origin and axes) onto the frame of plane 'to'.</summary>
        public Align3D(Plane from, Plane to)
        {
            // M = F_to * F_from^-1, where F maps local (u,v,w) to world: origin + u AxisX + v AxisY + w AxisZ.
            var fTo = Frame(to);
            var fFrom = Frame(from);
            fFrom.Invert();
            Matrix = (fTo * fFrom).Matrix;
        }

        private static Transformation Frame(Plane p)
        {
            var m = IdentityMatrix();
            Vector3D x = p.AxisX, y = p.AxisY, z = p.AxisZ;
            Point3D o = p.Origin;
            m[0, 0] = x.X; m[1, 0] = x.Y; m[2, 0] = x.Z;
            m[0, 1] = y.X; m[1, 1] = y.Y; m[2, 1] = y.Z;
            m[0, 2] = z.X; m[1, 2] = z.Y; m[2, 2] = z.Z;
            m[0, 3] = o.X; m[1, 3] = o.Y; m[2, 3] = o.Z;
            return new Transformation(m);
        }
    }
}
