namespace ZennoRia.UTObjects
{
    /// <summary>
    /// Common base of the beamsets a probe holds (PABeamset); the probe walks its beamsets through
    /// it.
    /// </summary>
    public abstract class BeamsetBase
    {
    }
}
