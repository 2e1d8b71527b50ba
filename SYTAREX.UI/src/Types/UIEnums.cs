namespace SYTAREX.UI
{
    /// <summary>
    /// How a caption is placed in its column (spin sliders, spin combos, row lists).
    /// </summary>
    public enum CaptionAlignments { Left, Right, Center, Top }

    /// <summary>
    /// What a value stands for, and so how it is converted and labelled for display. Length-like
    /// modes are stored in mm and shown in inches when the imperial system is in force.
    /// </summary>
    public enum UnitModes
    {
        None,
        Absolute,
        Length,
        Distance,
        Linear,
        Position,
        Ruler,
        mm,
        MM,
        MmC,
        Metric,
        MetricModeMillimeter,
        MetersOnly,
        LengthInSteelMM,
        Inches,
        Angle,
        Angular,
        Angle_DEG,
        Degrees,
        DegreesOnly,
        Velocity,
        Wave_Velocity,
        Temperature,
        Time,
        TimeMS,
        us,
        Frequency,
        MHz,
        Percent,
        Per,
        Count,
        Quantity,
        Integer,
        Int,
        Skips,
        WDB,
        NoneDB,
        AmplitudeDigitizerCounts,
        Adimensional,
        Constant,
        Custom,
        SpecifiedUnit,
        LabelOnly,
        ValueOnly,
        Unknown,
        UI,
        All,
        SI,
        Normal,
        Base,
        Standard,
        Auto
    }

    /// <summary>
    /// The nine anchor points of a rectangle: top, centre or bottom row by left, centre or right
    /// column.
    /// </summary>
    public enum RectAlignment { TL, TC, TR, CL, CC, CR, BL, BC, BR }

    /// <summary>
    /// Kind of a filter field, which picks the editor and comparison a filter row uses.
    /// </summary>
    public enum FieldTypes { String, FloatNumber, DateType, DateInt }

    /// <summary>
    /// How an image is fitted into a box: Fit scales it up or down, Shrink only scales it down.
    /// </summary>
    public enum ScaleImageModes { Fit, Shrink }

    public enum LengthUnit { mm, cm, dm, m, km, IN, ft, Mile, None, Auto }

    public enum DistanceUnit { mm, cm, m, km, mils, IN, ft, Mile, None, Auto }

    public enum AngleUnit { Degrees, Radians, HoursMins }

    public enum TemperatureUnit { C, F, K, Ra, Re, None }

    public enum PressureUnit { Pa, kPa, mPa, psi, ksi, bar, None }

    public enum VoltageUnit { V, mV, None }

    public enum AreaUnit { mmSq, inSq, None }

    /// <summary>
    /// Raised by gallery lists when an item is picked, with the picked item and its key.
    /// </summary>
    public delegate void ItemClickedHandler(object sender, string key);
}

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// Frame and caption styles of the Graphite group box.
    /// </summary>
    public enum GroupBoxStyles
    {
        Flat,
        Plastic,
        PlasticGreen,
        Header,
        Panel,
        Glyph,
        CollapseButton,
        UnderlineCaption,
        Toolbar,
        ToolbarNoBorder,
        Office2007,
        Linked,
        FormPageGroup,
        Aqua,
        Aperature
    }

    /// <summary>
    /// How the value box of a spin combo is sized: Combo keeps ComboWidth right-anchored, Fill
    /// stretches it between caption and units, Fixed keeps ComboWidth after the caption and
    /// AdjustBounds stretches it like Fill.
    /// </summary>
    public enum ContentSizeModes { Combo, Fill, Fixed, AdjustBounds }

    /// <summary>
    /// Display modes of the spin combos and the spin text box: Readout shows the value without
    /// the drop arrow and takes no clicks; the others open the list.
    /// </summary>
    public enum SpinComboDisplayModes { Normal, Standard, AlwaysSpin, ListOnly, Readout, Textbox, Combo, Edit }
}

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// Colour schemes of the Plastic tool strip renderer.
    /// </summary>
    public enum OfficeRendererStyles
    {
        Default,
        Normal,
        Office,
        Office2007,
        Office2010,
        Office2K3,
        Office365,
        Silver,
        Classic,
        White,
        Scene2010,
        Plastic,
        Gradient,
        ExplorerBarRenderer,
        State,
        Match
    }

    /// <summary>
    /// Which edges of a button in a row of joined buttons get rounded: the whole outline, only
    /// the start (left) edge or only the end (right) edge.
    /// </summary>
    public enum ButtonBorders { Full, Start, End }

    public enum SelectionModes { None, Single, Multi }

    /// <summary>
    /// AdjustHeight grows the control to show every block; Scrollbars keeps its height and
    /// scrolls.
    /// </summary>
    public enum LayoutModes { Scrollbars, AdjustHeight }
}

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// Hour kinds of the hour chart, in the order HourChartDay indexes them: straight, over,
    /// double and travel time.
    /// </summary>
    public enum TimeTypes { ST, OT, DT, TT }
}
