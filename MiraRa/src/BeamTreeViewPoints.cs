namespace MiraRa
{
    /// <summary>
    /// The plane a 3-D beam tree is read or drawn in: the beam's own plane, or its projection on one
    /// of the world planes (XZ is the side view the 2-D drawing shows, XY the top view, YZ the
    /// front view).
    /// </summary>
    public enum BeamTreeViewPoints
    {
        BeamPlane = 0,
        XZPlane = 1,
        XYPlane = 2,
        YZPlane = 3,
        /// <summary>
        /// The beam as the side view reports it, as a beamset does by default: a 2-D tree read as
        /// drawn, a 3-D tree in its own plane (the same value as BeamPlane).
        /// </summary>
        Side = BeamPlane,
    }
}
