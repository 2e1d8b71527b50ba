namespace MiraRa
{
    /// <summary>
    /// A graphic made of a point list that can grow or shrink at its end.
    /// </summary>
    public interface IPolyHelper
    {
        void AppendPoint();
        void TruncatePoint();
    }
}
