/*
 * Wraps one esgPolyline as a 3-D primitive and hands its center and both flips straight to that
 * polyline, so the polyline holds all of the geometry.
 */
namespace MiraRa.Primitives
{
    /// <summary>
    /// A solid made by extruding a closed polyline, using the polyline's own extrusion settings.
    /// </summary>
    public class esg3DPolygon : esg3DPrimitive
    {
        /// <summary>
        /// Public and not checked; a null polyline fails in Clone, Center or either flip.
        /// </summary>
        public esgPolyline Polygon;

        public esg3DPolygon(esgPolyline Polygon)
        {
            this.Polygon = Polygon;
        }

        public override string GeometryTypeName
        {
            get { return "Polygon3D"; }
        }

        public override esgGraphic Clone()
        {
            // The copy gets its own clone of the polyline rather than the same reference, and then
            // Copy(this) is applied to it.
            esg3DPolygon c = new esg3DPolygon(Polygon.Clone() as esgPolyline);
            c.Copy(this);
            return c;
        }

        public override esgPoint Center
        {
            get { return Polygon.Center; }
        }

        /// <summary>
        /// Flips change the wrapped polyline in place.
        /// </summary>
        public override void FlipH(esgPoint Center)
        {
            Polygon.FlipH(Center);
        }

        public override void FlipV(esgPoint Center)
        {
            Polygon.FlipV(Center);
        }
    }
}
