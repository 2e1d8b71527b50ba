namespace MiraRa
{
    /// <summary>
    /// Wave mode of one beam segment. The ray tracers branch on Compression and Shear; the other
    /// names are the ones callers use for the same two modes, or a beam that has none yet.
    /// </summary>
    public enum SoundModes
    {
        None = 0,
        Compression = 1,
        Shear = 2,
        /// <summary>A transmit-receive beam: traced from the transmitter as a shear beam.</summary>
        TransmitReceive = 3,
        /// <summary>The mode of the beam itself, whatever it is (A-scan velocity choice).</summary>
        Beam = 4,

        Longitudinal = Compression,
        LongitudinalWave = Compression,
        Longitudinal_Dominant = Compression,
        hrvLongitudinal = Compression,
        P = Compression,
        L = Compression,

        ShearWave = Shear,
        Shear_Dominant = Shear,
        Transversal = Shear,
        hrvShearVert = Shear,
        S = Shear,
    }
}
