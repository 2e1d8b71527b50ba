namespace TelmeTra
{
    /// <summary>
    /// The A-scan's horizontal axis: time of flight, or distance (half the two-way time times the
    /// velocity).
    /// </summary>
    public enum AScanTimeDistanceModes
    {
        Time,
        Distance
    }
}
