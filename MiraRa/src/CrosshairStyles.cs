/*
 * Five crosshair choices whose integer values 0 to 4 follow declaration order.
 */
namespace MiraRa
{
    public enum CrosshairStyles
    {
        Small,
        Large,
        Cross,
        Inclined,
        FullScreen
    }
}
