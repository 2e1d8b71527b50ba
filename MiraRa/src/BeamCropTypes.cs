namespace MiraRa
{
    /// <summary>
    /// How a drawn beam is cut short: after a number of skips (legs in the piece), after a path
    /// length or a time of flight (from the probe, or from where the beam leaves the wedge), at a
    /// depth below the wedge, or where the signal has dropped to a level. Workspaces store the
    /// name, so the names stay as they are.
    /// </summary>
    public enum BeamCropTypes
    {
        None = 0,
        Skips = 1,
        Distance = 2,
        Time = 3,
        Signal = 4,
        DistanceFromWedge = 5,
        TimeFromWedge = 6,
        DepthDistanceFromWedge = 7,
    }
}
