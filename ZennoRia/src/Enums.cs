/*
 * Holds the shared enums for beams, probes, wedges, gates, units and views, and the delegate
 * signature for workspace change notifications. Most members carry explicit integers, so
 * reordering or renaming them leaves their numeric values unchanged.
 */
namespace ZennoRia {
    public enum BeamRenderStyle {
        SolidBeam = 0,
        GradientBeam = 1,
        Coverage = 2,
        ColorList = 3,
        BySoundMode = 4
    }

    public enum BeamsetTypes {
        Single = 0,
        Linear = 1,
        Sectorial = 2,
        Reference = 3,
        Spread = 4,
        Zonal = 5,
        FMC = 6
    }

    public enum CalTargetFaces {
        Front = 0,
        Back = 1,
        Middle = 2
    }

    public enum CatchModes {
        Single = 0,
        SameOrientation = 1,
        All = 2
    }

    public enum Categories {
        None = 0,
        Normal = 1,
        LongSeam = 2,
        Other = 3
    }

    public enum FactorModes {
        Absolute = 0,
        T = 1,
        D = 2
    }

    public enum FocusTypes {
        None = 0,
        Depth = 1,
        Projection = 2,
        HalfPath = 3
    }

    /// <summary>
    /// Numbering starts at 1 and None is 3, so the zero value of this type has no member name.
    /// </summary>
    public enum GateTypes {
        Depth = 1,
        HalfPath = 2,
        None = 3
    }

    public enum PAReceiveModes {
        PulseEcho = 0,
        PitchCatchManual = 1,
        PitchCatchAuto = 2,
        PitchCatchAutoModeConverted = 3
    }

    /// <summary>
    /// This enum inserts PitchCatchSimple at 2. PitchCatchAuto is 2 in PAReceiveModes but 3 here,
    /// and PitchCatchAutoModeConverted moves from 3 to 4. Converting between the two enums has to
    /// go by member name, not by integer value.
    /// </summary>
    public enum PAReceiveModesExtended {
        PulseEcho = 0,
        PitchCatchManual = 1,
        PitchCatchSimple = 2,
        PitchCatchAuto = 3,
        PitchCatchAutoModeConverted = 4
    }

    public enum Presentations {
        WeldPlot = 0,
        BScan = 1,
        Coupling = 2,
        TOFD = 3,
        Linear = 4,
        Sectorial = 5
    }

    public enum ProbePinModes {
        PinNone = 0,
        PinOD = 1,
        PinID = 2
    }

    public enum ProbeTypes {
        PA = 0,
        TOFD = 1,
        UT = 2,
        DUALPA = 3
    }

    public enum ProbeWedgeModes {
        Wedge = 0,
        Contact = 1,
        Immersion = 2
    }

    /// <summary>
    /// Left and Right are -1 and +1 around a Center of 0, so the sign of the value alone tells the
    /// side.
    /// </summary>
    public enum TPlateSides {
        Left = -1,
        Center = 0,
        Right = 1
    }

    public enum TransverseAngleOrigins {
        Weld = 0,
        Probe = 1
    }

    public enum UTTransmissionModes {
        PulseEcho = 0,
        PitchCatchTx = 1,
        PitchCatchRx = 2
    }

    public enum Usages {
        None = 0,
        Fusion = 1,
        Volumetric = 2,
        Coupling = 3,
        TOFD = 4,
        WallThickness = 5
    }

    /// <summary>
    /// The values are mm=0, IN=1 and None=2.
    /// </summary>
    public enum ValueScaleUnit {
        mm = 0,
        IN = 1,
        None = 2
    }

    public enum ViewModes {
        Side = 0,
        Top = 1,
        ISO = 2
    }

    public enum WedgeInsetBufferSides {
        Both = 0,
        Top = 1,
        Bottom = 2
    }

    /// <summary>
    /// Uses the same -1 and +1 values as TPlateSides but has no zero member.
    /// </summary>
    public enum WedgeSides {
        Left = -1,
        Right = 1
    }

    public enum WedgeTypes {
        Standard = 0,
        DLA = 1,
        DMA = 2,
        MA = 3
    }

    /// <summary>
    /// Handlers receive the workspace file specification as a single string.
    /// </summary>
    public delegate void WorkspaceChangedDelegate(string FileSpec);
}
