/*
 * Lists five mouse zoom modes, numbered from zero in order.
 */
namespace MiraRa
{
    public enum MouseZoomModes
    {
        Standard,
        ZoomOnly,
        ZoomOnCursor,
        CenterScreen,
        CenterMouse
    }
}
