/*
 * Kinds of point. vertex is an alias of Vertex, so both are 0, and numbering then carries on from
 * it, which makes Arc 1.
 */
namespace MiraRa
{
    public enum PointTypes
    {
        Vertex,
        vertex = Vertex,
        Arc,
        ArcMiddle,
        ThreePointArc,
        Center,
        Line,
        Normal,
        Projected,
        Global,
        Undefined,
        ptDefined,
        Interface,
        ECI,
        CalBlock,
        Point,
        t2D
    }
}
