namespace MiraRa
{
    /// <summary>
    /// A graphic with a measurable length.
    /// </summary>
    public interface ILength
    {
        double Length { get; }
    }
}
