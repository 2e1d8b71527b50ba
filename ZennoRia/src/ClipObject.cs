using System.Drawing.Drawing2D;
using MiraRa;

namespace ZennoRia
{
    /// <summary>
    /// One clipping step for drawing inside the piece: an outline and how it combines with the
    /// clip built so far (Intersect keeps only what lies inside, Exclude cuts the outline away).
    /// </summary>
    public class ClipObject
    {
        public GraphicsPath Path { get; }
        public CombineMode Mode { get; }

        public ClipObject(GraphicsPath path, CombineMode mode)
        {
            Path = path;
            Mode = mode;
        }

        public ClipObject(esgGraphic graphic, CombineMode mode)
            : this(graphic.GetGraphicsPath(), mode)
        {
        }
    }
}
