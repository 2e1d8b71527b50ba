/*
 * Names three trim choices: shortest, start, or end.
 */
namespace MiraRa
{
    public enum TrimModes
    {
        TrimShortest,
        TrimStart,
        TrimEnd
    }
}
