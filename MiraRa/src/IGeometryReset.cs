namespace MiraRa
{
    /// <summary>
    /// A graphic that can put itself back to its initial state.
    /// </summary>
    public interface IGeometryReset
    {
        void Reset();
    }
}
