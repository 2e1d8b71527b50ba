namespace MiraRa
{
    /// <summary>
    /// Whether a surface reflects and refracts the rays that hit it.
    /// </summary>
    public interface IMaterialInterationProperties
    {
        bool CanReflect { get; }
        bool CanRefract { get; }
    }
}
