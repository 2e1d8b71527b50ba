/*
 * Two orientation lock modes with explicit values: None is 0, Vertical is 2.
 */
namespace MiraRa
{
    public enum OrientationLockModes
    {
        None = 0,
        Vertical = 2
    }
}
