namespace MiraRa
{
    /// <summary>
    /// The measurements read off a rendered beam tree (ZennoRia's BeamTreeProperties works them out
    /// for a view point), as the dimensions of a drawing show them. Distances in mm.
    /// </summary>
    public interface IBeamTreeProperties
    {
        /// <summary>Surface distance from the beam exit point to where the beam comes back up.</summary>
        double GetSurfaceDistance();

        /// <summary>Sound path length of one V (down and back up).</summary>
        double GetVPathDistance();

        /// <summary>Distance from the beam exit point to the weld.</summary>
        double GetBeamExitToWeld();

        /// <summary>Distance from the beam exit point to the front of the wedge.</summary>
        double GetBeamExitToWedge();

        /// <summary>X of the wedge front in the XZ plane.</summary>
        double GetWedgeFrontX_XZPlane();
    }
}
