namespace MiraRa
{
    /// <summary>
    /// A graphic that offers middle and nearest snap points.
    /// </summary>
    public interface ISnapHelper
    {
        bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap);
        bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap);
    }
}
