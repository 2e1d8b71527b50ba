namespace MiraRa._3D
{
    /// <summary>
    /// How a focus length is measured: along the beam path (half path), as a depth below the probe,
    /// as a projection in front of it, or not at all.
    /// </summary>
    public enum FocusMarker
    {
        FocusNone = 0,
        HalfPath = 1,
        Depth = 2,
        Projection = 3,
    }
}
