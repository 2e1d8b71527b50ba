/*
 * Callback that returns the display text for a dimension's float measurement.
 */
namespace MiraRa
{
    public delegate string FormatDimensionArgs(object sender, float Measurement);
}
