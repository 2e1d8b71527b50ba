namespace MiraRa
{
    /// <summary>
    /// The plane a 3-D beam tree is read or drawn in: the beam's own plane, or its projection on one
    /// of the world planes (XZ is the side view the 2-D drawing shows). The other names are the
    /// ones callers use for the same views.
    /// </summary>
    public enum BeamTreeViewPoints
    {
        BeamPlane = 0,
        XZPlane = 1,
        XYPlane = 2,
        YZPlane = 3,

        Default = BeamPlane,
        BeamsetView = BeamPlane,
        Skewed = BeamPlane,
        Profile3D = BeamPlane,
        Section3D = BeamPlane,
        TransmitterToFrontCenter = BeamPlane,
        SkipColor = BeamPlane,
        PulsePoint = BeamPlane,
        Side = XZPlane,
        Orthogonal = XZPlane,
        Both = XZPlane,
        ModeConversion = XZPlane,
        FocalPoint = XZPlane,
        Top = XYPlane,
        TopPlaneAll = XYPlane,
        Front = YZPlane,
    }
}
