namespace MiraRa
{
    /// <summary>
    /// A graphic that offers alignment guides for a point.
    /// </summary>
    public interface IAlignmentHelper
    {
        void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign);
    }
}
