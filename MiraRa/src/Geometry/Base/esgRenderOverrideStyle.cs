using System.Drawing;

namespace MiraRa.Geometry.Base
{
    /// <summary>
    /// The pen and brush a surface uses in place of a graphic's own styles while render override
    /// is on; the surface keys them by the graphic's UUID.
    /// </summary>
    public class esgRenderOverrideStyle
    {
        internal Pen _lineStyle;
        internal SolidBrush _fillStyle;
    }
}
