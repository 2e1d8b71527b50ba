namespace MiraRa
{
    public static class MatExtensions
    {
        /// <summary>
        /// Maps the point (X, Y) through the matrix in place.
        /// </summary>
        public static void TransformXY(Matrix2 m, ref double X, ref double Y)
        {
            double[] e = m._elements;
            double x = e[0] * X + e[2] * Y + e[4];
            Y = e[1] * X + e[3] * Y + e[5];
            X = x;
        }
    }
}
