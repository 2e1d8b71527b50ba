/*
 * Draws a line in view pixels with a short perpendicular bar centered on each end, EndSize pixels
 * long.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using T = MiraRa.Properties.Resources;

namespace MiraRa
{
    public class ralrovoGateDimension : esgLine
    {
        public float EndSize = 5;

        public ralrovoGateDimension(esgLine line):base(line.Start, line.End)
        {

        }

		public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
		{
            var start = Surface.TransWorldToView(Start);
            var end = Surface.TransWorldToView(End);
			if (_Hilighted)
				dc.DrawLine(HilightPen, start, end);
			Pen Pen = GetDrawLineStyle(Surface);
            dc.DrawLine(Pen, start, end);
            // The offset is half of EndSize along the line angle plus 90°, in pixels; adding it to
            // and subtracting it from each endpoint gives a bar EndSize long. Example: EndSize 5
            // puts 2.5 pixels on each side.
            var addPt = PointOnCircle(MathUtils.Angles.Radians(Angle + 90d), EndSize/2f);
            dc.DrawLine(Pen, Add(start, addPt), Sub(start, addPt));
            dc.DrawLine(Pen, Add(end, addPt), Sub(end, addPt));
        }

        private PointF Add(PointF a, PointF b)
        {
            return new PointF(a.X + b.X, a.Y + b.Y);
        }

        private PointF Sub(PointF a, PointF b)
        {
            return new PointF(a.X - b.X, a.Y - b.Y);
        }

        public static PointF PointOnCircle(double angleRadians, float distance = 1)
        {
            float x = (float)Math.Cos(angleRadians) * distance;
            float y = (float)Math.Sin(angleRadians) * distance;
            return new PointF(x, y);
        }
    }
}
