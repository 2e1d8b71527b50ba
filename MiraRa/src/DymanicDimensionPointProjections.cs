/*
 * Two choices, None (0) and WorldCoordinates (1), for projecting dimension points.
 */
namespace MiraRa
{
    public enum DymanicDimensionPointProjections
    {
        None,
        WorldCoordinates
    }
}
