namespace MiraRa
{
    /// <summary>
    /// A graphic that can give itself as a polyline.
    /// </summary>
    public interface IIsPolyline
    {
        esgPolyline GetPolyline(float StrokeStep = 1);
    }
}
