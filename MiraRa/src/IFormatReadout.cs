namespace MiraRa
{
    /// <summary>
    /// Formats distances and angles for the readouts of the graphics.
    /// </summary>
    public interface IFormatReadout
    {
        string FormatDistance(double Value);
        string FormatAngle(double Value);
    }
}
