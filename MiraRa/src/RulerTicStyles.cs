/*
 * Two ruler tic styles: Right is 0 and Left is 1.
 */
namespace MiraRa
{
    public enum RulerTicStyles
    {
        Right,
        Left
    }
}
