namespace SYTAREX.UI
{
    /// <summary>
    /// Which end of a circumferential area stays put when its width changes: the start, or the
    /// centre (the area grows evenly on both sides).
    /// </summary>
    public enum CalculationPriority { StartWidth, CenterWidth }
}
