/*
 * Lists four notch types, numbered from zero in declaration order.
 */
namespace MiraRa
{
    public enum NotchTypes
    {
        Square,
        V,
        Groove,
        CrownNotch
    }
}
