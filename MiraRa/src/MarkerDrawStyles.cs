/*
 * Flags combined with |, so Cross|Circle is 3; no member has the value zero.
 */
namespace MiraRa
{
    [System.Flags]
    public enum MarkerDrawStyles
    {
        Cross = 1,
        Circle = 2,
        Center = 4
    }
}
