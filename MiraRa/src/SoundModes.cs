namespace MiraRa
{
    /// <summary>
    /// Wave mode of one beam segment: compression (longitudinal) or shear (transverse); None for
    /// the root of a beam tree, which has no segment; Beam for the A-scan velocity choice that
    /// follows the mode of the beam itself.
    /// </summary>
    public enum SoundModes
    {
        None = 0,
        Compression = 1,
        Shear = 2,
        Beam = 3,
    }
}
