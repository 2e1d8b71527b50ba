/*
 * Two polyline add modes: AddSingle is 0 and AddSegments is 1.
 */
namespace MiraRa
{
    public enum PolylineAddMode
    {
        AddSingle,
        AddSegments
    }
}
