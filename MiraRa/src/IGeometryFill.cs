namespace MiraRa
{
    /// <summary>
    /// Marks a graphic that encloses an area and can be filled.
    /// </summary>
    public interface IGeometryFill
    {
    }
}
