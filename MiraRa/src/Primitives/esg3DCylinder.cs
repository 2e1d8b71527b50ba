namespace MiraRa.Primitives
{
    /// <summary>
    /// A cylinder of the given radius along the axis from Start to End (points with X, Y and Z),
    /// built with Slices facets round.
    /// </summary>
    public class esg3DCylinder : esg3DPrimitive
    {
        public esgPoint Start;
        public esgPoint End;
        public double Radius;
        public int Slices;

        public esg3DCylinder(esgPoint Start, esgPoint End, double Radius, int Slices = 16)
        {
            this.Start = Start;
            this.End = End;
            this.Radius = Radius;
            this.Slices = Slices;
        }

        public override string GeometryTypeName
        {
            get { return "Cylinder3D"; }
        }

        public override esgGraphic Clone()
        {
            esg3DCylinder c = new esg3DCylinder(Start, End, Radius, Slices);
            c.Copy(this);
            return c;
        }

        public override esgPoint Center
        {
            get { return new esgPoint((Start.X + End.X) / 2, (Start.Y + End.Y) / 2, (Start.Z + End.Z) / 2); }
        }

        public override void FlipH(esgPoint Center)
        {
            Start = MirroredH(Start, Center);
            End = MirroredH(End, Center);
        }

        public override void FlipV(esgPoint Center)
        {
            Start = MirroredV(Start, Center);
            End = MirroredV(End, Center);
        }
    }
}
