/*
 * Fit placement choices; None is 0, the value of an unset field.
 */
namespace MiraRa
{
    public enum FitAlignment
    {
        None,
        Center,
        Top,
        Bottom
    }
}
