namespace MiraRa
{
    /// <summary>
    /// A graphic that can give itself as a polygon.
    /// </summary>
    public interface IIsPolygon
    {
        esgPolygon GetPolygon(float StrokeStep = 1);
    }
}
