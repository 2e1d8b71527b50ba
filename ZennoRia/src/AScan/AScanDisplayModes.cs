namespace TelmeTra
{
    /// <summary>
    /// What an A-scan shows: the modes of the A-scan form's display menu (Shear is Pulse,
    /// Compression is Build) and the ones only compared. From Combined on (Independent aside) the
    /// trace is built from the first reflection, so its zero offset is 0. The names after them are
    /// the ones the visualizer, the chart, UT probes and PA beamsets use for the same modes, in the
    /// order of their own switches (shear, compression, any other).
    /// </summary>
    public enum AScanDisplayModes
    {
        Signal,
        Pulse,
        Build,
        InitialPulse,
        AttenuationCurve,
        Combined,
        Independent,
        Composite,
        LookAhead,
        VolumetricScan,
        FocalLaw,

        Scaled = Pulse,
        PulseEcho = Pulse,
        PulseEcho_Shear = Pulse,
        Rectified = Build,
        PitchCatch = Build,
        PulseEcho_Longitudinal = Build,
        Waterfall = Combined,
        InitialPitchCatchPulseEcho = Combined,
        PulseEcho_Cumulative_Longitudinal = Combined,
        Pulse_RF = InitialPulse,
        Grass = AttenuationCurve,
    }
}
