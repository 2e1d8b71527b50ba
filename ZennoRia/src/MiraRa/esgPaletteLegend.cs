/*
 * Draw maps Start and End into view space and strokes the bar as 64 segments with a pen 12 wide,
 * each coloured by the palette at its midpoint value. With no Palette, it draws nothing.
 */
using System.Drawing;
using TelmeTra;

namespace MiraRa
{
    /// <summary>
    /// A colour bar for a palette, drawn from Start (highest value) to End (lowest value), with
    /// the palette's highest and lowest values written beside its ends.
    /// </summary>
    public class esgPaletteLegend : esgLine
    {
        const int Steps = 64;
        const float BarWidth = 12f;

        public ESPalette Palette { get; set; }

        public esgPaletteLegend()
        {
            // A legend takes no part in ray tracing and offers no snap points.
            CanRayTrace = false;
            Snappable = false;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            if (Palette == null) return;
            PointF start = Surface.TransWorldToView(Start);
            PointF end = Surface.TransWorldToView(End);
            for (int i = 0; i < Steps; i++)
            {
                float f0 = i / (float)Steps, f1 = (i + 1) / (float)Steps;
                var p0 = new PointF(start.X + (end.X - start.X) * f0, start.Y + (end.Y - start.Y) * f0);
                var p1 = new PointF(start.X + (end.X - start.X) * f1, start.Y + (end.Y - start.Y) * f1);
                // The midpoint fraction runs from 1/128 to 127/128; with MaxValue 100 and
                // ValueRange 50, the first segment is coloured for 99.6 and the last for 50.4.
                float value = Palette.MaxValue - Palette.ValueRange * (f0 + f1) / 2;
                using (var pen = new Pen(Palette.ValueColor(value), BarWidth))
                    dc.DrawLine(pen, p0, p1);
            }
            using (var font = new Font("Tahoma", 8f))
            {
                // Each label sits one bar width right of its end and 6 up; the format prints 12.34
                // as 12.3 and 12 as 12.
                dc.DrawString(Palette.MaxValue.ToString("0.#"), font, Brushes.Black, start.X + BarWidth, start.Y - 6);
                dc.DrawString(Palette.MinValue.ToString("0.#"), font, Brushes.Black, end.X + BarWidth, end.Y - 6);
            }
        }
    }
}
