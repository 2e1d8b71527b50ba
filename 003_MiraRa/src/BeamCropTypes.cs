namespace MiraRa
{
    /// <summary>
    /// How a drawn beam is cut short: after a number of skips, after a path length or a time of
    /// flight (measured from the probe, or from where the beam leaves the wedge), at a depth below
    /// the wedge, or where the signal has dropped to a level. The other names are the ones callers
    /// use for the same rules.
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

        beamMaxSkips = Skips,
        Skip = Skips,
        HalfSkip = Skips,
        beamMaxDistance = Distance,
        rtbcDistance = Distance,
        SoundPath = Distance,
        CustomDistance = Distance,
        beamMaxTime = Time,
        TimeOfFlight = Time,
        CustomTime = Time,
        beamMaxSignal = Signal,
        SignalStrength = Signal,
        CustomSignalAmp = Signal,
        distanceFromWedge = DistanceFromWedge,
        SurfaceDistance = DistanceFromWedge,
        CustomDistanceWaterPath = DistanceFromWedge,
        timeFromWedge = TimeFromWedge,
        TimeInPart = TimeFromWedge,
        depthFromWedge = DepthDistanceFromWedge,
        Depth = DepthDistanceFromWedge,
        DepthFromInterface = DepthDistanceFromWedge,
    }
}
