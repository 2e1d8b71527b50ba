namespace MiraRa
{
    /// <summary>
    /// Marks a graphic that gives the ray tracer geometry of its own.
    /// </summary>
    public interface IIsRaytraceGeometryProvider
    {
    }
}
