/*
 * Alignment choices whose values follow declaration order, Left being 0.
 */
namespace MiraRa
{
    public enum AlignmentModes
    {
        Left,
        Center,
        Right,
        Top,
        Middle,
        Bottom
    }
}
