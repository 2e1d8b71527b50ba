/*
 * Declares the calibration block enums for shape, side, target kind and position origin. Every
 * member has an explicit integer value, so renaming a member keeps its number.
 */
namespace ZennoRia.CalBlock {
    public enum CalBlockShapes {
        Regular = 0,
        Circumferential = 1
    }

    /// <summary>
    /// Members share their numbers with PositionFrom: Upstream or US is 0, Center is 1, and
    /// Downstream or DS is 2.
    /// </summary>
    public enum CalBlockSides {
        Upstream = 0,
        Center = 1,
        Downstream = 2
    }

    /// <summary>
    /// This is a shorter target list. Names it shares with CalBlockTargetTypes carry different
    /// numbers: Transverse is 2 here but 4 there, and WTStrip is 4 here but 12 there. Casting an
    /// integer from one enum to the other therefore does not keep the name.
    /// </summary>
    public enum CalBlockSimpleTargetTypes {
        Center = 0,
        Notch = 1,
        Transverse = 2,
        FlatBottomHole = 3,
        WTStrip = 4,
        Edge = 5,
        WingEdge = 6
    }

    public enum CalBlockTargetTypes {
        Center = 0,
        TOFD = 1,
        RootNotch = 2,
        CapNotch = 3,
        Transverse = 4,
        Volumetric = 5,
        VolumetricRoot = 6,
        HotPass = 7,
        Fill = 8,
        RootFill = 9,
        RootHAZ = 10,
        CapHAZ = 11,
        WTStrip = 12,
        SideDrilledHole = 13,
        CenterLine = 14,
        CrossPenetration = 15,
        Slot = 16
    }

    public enum PositionFrom {
        US = 0,
        Center = 1,
        DS = 2
    }
}
