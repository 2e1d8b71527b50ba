namespace MiraRa
{
    /// <summary>
    /// A graphic whose shape depends on the other graphics of the surface and is rebuilt on change.
    /// </summary>
    public interface IDynamicGeometry
    {
        void UpdateDynamics(RenderSurface Surface);
    }
}
