namespace MiraRa
{
    /// <summary>
    /// The editing flags of a graphic.
    /// </summary>
    public interface IesgGraphicCADProperties
    {
        bool LockAspectRatio { get; set; }
        bool FitIgnore { get; set; }
        bool InEdit { get; set; }
        bool Locked { get; set; }
        bool Selected { get; set; }
        bool Snappable { get; set; }
        bool IntersectDynamics { get; set; }
    }
}
