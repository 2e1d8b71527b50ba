using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// Dimension ends marked WorldCoordinates take Start and End on each draw; other ends keep
    /// whatever the shared dimension already holds.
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
        /// Static, so every DynamicDimension draws through one shared dimension and they overwrite
        /// each other's ends.
        /// </summary>
        public static esgDimension _dimLinear = new esgDimension();
    }
}
