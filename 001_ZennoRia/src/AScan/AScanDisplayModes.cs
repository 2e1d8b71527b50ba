namespace TelmeTra
{
    /// <summary>
    /// What an A-scan shows. The visualizer modes come first, then the simulation build modes;
    /// from Combined on (Independent aside) the trace is built from the first reflection, so its
    /// zero offset is 0.
    /// </summary>
    public enum AScanDisplayModes
    {
        Signal,
        Rectified,
        Scaled,
        Waterfall,
        Grass,
        Pulse_RF,
        Pulse,
        Build,
        InitialPulse,
        AttenuationCurve,
        Combined,
        Independent,
        PulseEcho,
        PitchCatch,
        InitialPitchCatchPulseEcho,
        PulseEcho_Longitudinal,
        PulseEcho_Shear,
        PulseEcho_Cumulative_Longitudinal,
        Composite,
        LookAhead,
        VolumetricScan,
        FocalLaw
    }
}
