using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// A graphic that draws text, with its own text colour and scale.
    /// </summary>
    public interface IGeometryText
    {
        Color TextColor { get; set; }
        float TextScale { get; set; }
    }
}
