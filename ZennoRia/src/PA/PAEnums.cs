/*
 * Declares phased array enums for FMC capture, sound and velocity modes, path types, zonal solver
 * states and zone kinds, all with explicit values.
 */
namespace ZennoRia.PA {
    public enum FMCCaptureModes {
        FullMatrix = 0,
        HalfMatrix = 1,
        Custom = 2
    }

    public enum FMCSoundModes {
        Shear = 0,
        Compression = 1,
        ShearShear = 2,
        CompressionCompression = 3
    }

    public enum FMCVelocityModes {
        Shear = 0,
        Longitudinal = 1
    }

    public enum PathTypes {
        Direct = 0,
        Skipped = 1,
        SkipsMinimized = 2
    }

    /// <summary>
    /// OK is the only zero member.
    /// </summary>
    public enum ZonalSolverAllowedState {
        OK = 0,
        SimpleWeldError = 1,
        ProbePositionError = 2,
        CustomPiece = 3
    }

    /// <summary>
    /// Zone kinds are numbered 0 to 7, from Root through Volumetrics.
    /// </summary>
    public enum ZoneTypes {
        Root = 0,
        HotPass = 1,
        Fills = 2,
        UpperFill = 3,
        FirstVolumetricRoot = 4,
        VolumetricRoots = 5,
        FirstVolumetric = 6,
        Volumetrics = 7
    }
}
