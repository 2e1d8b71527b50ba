using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// Dimension ends marked WorldCoordinates take Start and End on each draw; other ends keep
    /// whatever this instance's own dimension already holds.
    /// </summary>
    public class DynamicDimension
    {
        public DymanicDimensionPointProjections StartProjection;
        public DymanicDimensionPointProjections EndProjection;

        public virtual void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            if(StartProjection == DymanicDimensionPointProjections.WorldCoordinates)
                _dimLinear.Start = Start;
            if (EndProjection == DymanicDimensionPointProjections.WorldCoordinates)
                _dimLinear.End = End;
            _dimLinear.Draw(Surface, dc);
        }

        public esgPoint Start = esgPoint.EmptyPoint;
        public esgPoint End = esgPoint.EmptyPoint;

        /// <summary>
        /// Each DynamicDimension draws through its own dimension, so no draw changes another's ends.
        /// </summary>
        public esgDimension _dimLinear = new esgDimension();
    }
}
