namespace MiraRa
{
    /// <summary>
    /// A graphic whose text the surface can edit in place.
    /// </summary>
    public interface IEditableText
    {
        string Text { get; set; }
    }
}
