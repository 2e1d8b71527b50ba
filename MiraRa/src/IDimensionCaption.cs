namespace MiraRa
{
    /// <summary>
    /// A dimension that can show a legend id in place of its measured value.
    /// </summary>
    public interface IDimensionCaption
    {
        string LegendID { get; set; }
        string DimensionCaption(RenderSurface Surface);
    }
}
