namespace MiraRa.Utilities
{
    /// <summary>
    /// A graphic that can hand its inside to a ray-trace black box.
    /// </summary>
    public interface IRayTrackBlackBoxProvider
    {
        /// <summary>
        /// Whether the black box is used under this correction's settings.
        /// </summary>
        bool UseBlackBox(BeamCorrection correction);

        IRayTraceRefractBlackBox GetBlackBox();
    }
}
