/*
 * Seven extrusion transform choices, numbered 0 to 6 in declaration order.
 */
namespace MiraRa
{
    public enum ExtrudeTransformMode
    {
        None,
        Sweep,
        Axial,
        TransformOnly,
        ExtrudeAndTransform,
        ScaleBothXandZ,
        FromZ
    }
}
