namespace MiraRa
{
    /// <summary>
    /// Wave mode of one beam segment: compression (longitudinal) or shear (transverse); None for
    /// the root of a beam tree, which has no segment.
    /// </summary>
    public enum SoundModes
    {
        None = 0,
        Compression = 1,
        Shear = 2,
    }
}
