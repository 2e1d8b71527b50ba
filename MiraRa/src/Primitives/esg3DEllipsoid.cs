namespace MiraRa.Primitives
{
    /// <summary>
    /// An ellipsoid around Center (a point with X, Y and Z): Width across X, Length across Y and
    /// Height across Z.
    /// </summary>
    public class esg3DEllipsoid : esg3DPrimitive
    {
        private esgPoint _center;
        public double Width;
        public double Length;
        public double Height;

        public override string GeometryTypeName
        {
            get { return "Ellipsoid3D"; }
        }

        public override esgGraphic Clone()
        {
            esg3DEllipsoid c = new esg3DEllipsoid();
            c.Copy(this);
            c._center = _center;
            c.Width = Width;
            c.Length = Length;
            c.Height = Height;
            return c;
        }

        public override esgPoint Center
        {
            get { return _center; }
            set { _center = value; }
        }

        public override void FlipH(esgPoint Center)
        {
            _center = MirroredH(_center, Center);
        }

        public override void FlipV(esgPoint Center)
        {
            _center = MirroredV(_center, Center);
        }
    }
}
