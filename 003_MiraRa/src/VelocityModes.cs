namespace MiraRa
{
    /// <summary>
    /// Which wave modes a probe or beamset traces and draws: shear only, compression only, both,
    /// or a custom choice of paths. The other names are the ones callers use for the same modes.
    /// </summary>
    public enum VelocityModes
    {
        Shear = 0,
        Compression = 1,
        Both = 2,
        Custom = 3,
        /// <summary>A path whose segments are of more than one mode.</summary>
        Mixed = 4,
        /// <summary>The mode of the primary beamset.</summary>
        Primary = 5,
        /// <summary>Refraction worked out with the primary beamset's mode.</summary>
        HybridBasedOnPrimary = 6,
        /// <summary>The mode is chosen from the wedge and piece.</summary>
        AutoMode = 7,
        /// <summary>A-scan time axes: flat, along the beam, or the actual velocities.</summary>
        Flat = 8,
        Beam = 9,
        Actual = 10,

        _Shear = Shear,
        SHEAR = Shear,
        ShearWave = Shear,
        ShearOnly = Shear,
        ShearVertical = Shear,
        vmShearWaves = Shear,

        Compress = Compression,
        COMP = Compression,
        Compressional = Compression,
        CompressionOnly = Compression,
        Longitudinal = Compression,
        LongitudinalWave = Compression,
        Long = Compression,
        _Long = Compression,

        BOTH = Both,
        ALL = Both,
        Mode2 = Both,
        ShearAndCompression = Both,

        CustomAngle = Custom,
    }
}
