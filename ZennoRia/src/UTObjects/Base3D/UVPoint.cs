using devDept.Geometry;

namespace ZennoRia.UTObjects.Base3D
{
    /// <summary>
    /// A point in the local 2D coordinates of a transducer face: U runs along axis 1 (the
    /// element rows), V along axis 2. U and V are the same values as X and Y.
    /// </summary>
    public class UVPoint : Point2D
    {
        public UVPoint() { }

        public UVPoint(double u, double v) : base(u, v) { }

        public double U
        {
            get { return X; }
            set { X = value; }
        }

        public double V
        {
            get { return Y; }
            set { Y = value; }
        }
    }
}
