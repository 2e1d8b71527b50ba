namespace MiraRa
{
    /// <summary>
    /// How a surface treats a ray that hits it: whether a reflected and a refracted ray go on.
    /// </summary>
    public interface IMaterialInterationProperties
    {
        bool CanReflect { get; }
        bool CanRefract { get; }
    }
}
