/*
 * The two sides of a line, where Left is 0 and Right is 1.
 */
namespace MiraRa
{
    public enum LineSides
    {
        Left,
        Right
    }
}
