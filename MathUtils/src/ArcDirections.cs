namespace MathUtils
{
    /// <summary>
    /// The values are signed so the direction can be used as a sign factor. Auto leaves the turn to
    /// the sign of the angle: Rotate takes it the way it takes CounterClockwise, adding the angle.
    /// </summary>
    public enum ArcDirections
    {
        Clockwise = -1,
        CounterClockwise = 1,
        Auto = 0
    }
}
