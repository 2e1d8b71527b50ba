namespace MathUtils
{
    /// <summary>
    /// The values are signed so the direction can be used as a sign factor.
    /// </summary>
    public enum ArcDirections
    {
        Clockwise = 1,
        CounterClockwise = -1
    }
}
