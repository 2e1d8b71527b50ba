namespace MiraRa.Primitives
{
    /// <summary>
    /// A solid that exists only in the 3-D scene (the viewport builds its mesh); on the 2-D surface
    /// it draws nothing and takes no part in ray tracing.
    /// </summary>
    public abstract class esg3DPrimitive : esgGraphic
    {
        protected esg3DPrimitive()
        {
            CanRayTrace = false;
            Snappable = false;
        }

        /// <summary>
        /// The point mirrored across the vertical line through Center.
        /// </summary>
        protected static esgPoint MirroredH(esgPoint p, esgPoint Center)
        {
            return new esgPoint(Center.X + (Center.X - p.X), p.Y, p.Z, p.PointType);
        }

        /// <summary>
        /// The point mirrored across the horizontal line through Center.
        /// </summary>
        protected static esgPoint MirroredV(esgPoint p, esgPoint Center)
        {
            return new esgPoint(p.X, Center.Y + (Center.Y - p.Y), p.Z, p.PointType);
        }
    }
}
