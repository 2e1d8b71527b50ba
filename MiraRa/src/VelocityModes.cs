namespace MiraRa
{
    /// <summary>
    /// Which wave modes a probe or beamset traces and draws: compression only, shear only, both,
    /// or a custom choice of paths; Mixed for a path whose segments change mode, Primary and
    /// HybridBasedOnPrimary to follow the primary beamset, AutoMode to choose from the wedge and
    /// piece. Flat, Beam and Actual are the A-scan time axes (flat, along the beam, or with the
    /// actual velocities). Workspaces store the number, so the numbers stay fixed.
    /// </summary>
    public enum VelocityModes
    {
        Compression = 0,
        Shear = 1,
        Both = 2,
        Custom = 3,
        Mixed = 4,
        Primary = 5,
        HybridBasedOnPrimary = 6,
        AutoMode = 7,
        Flat = 8,
        Beam = 9,
        Actual = 10,
    }
}
