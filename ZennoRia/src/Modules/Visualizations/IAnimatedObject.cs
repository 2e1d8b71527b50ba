/*
 * Declares the contract for objects driven by an animation position, giving their range, frame
 * count, speed and unit labels. Also defines render quality levels from Low at 0 to UltraHigh at
 * 3.
 */
namespace ZennoRia.Modules.Visualizations {
    public interface IAnimatedObject {
        void UpdatePosition(int frameIndex, double position, bool playing);
        double StartPosition { get; }
        double EndPosition { get; }
        int NumFrames { get; }
        string PositionUnits { get; }
        double Speed { get; }
        string SpeedUnits { get; }
    }

    public enum RenderQuality {
        Low = 0,
        Medium = 1,
        High = 2,
        UltraHigh = 3
    }
}
