namespace MiraRa
{
    /// <summary>
    /// Marks a graphic that supplies its own geometry for ray tracing.
    /// </summary>
    public interface IIsRaytraceGeometryProvider
    {
    }
}
