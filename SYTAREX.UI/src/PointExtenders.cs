using System;
using System.Drawing;

namespace SYTAREX.UI
{
    /// <summary>
    /// Point and rectangle geometry for painting. Angles are in degrees, counter-clockwise from
    /// the positive x axis with 90 pointing up the screen.
    /// </summary>
    public static class PointExtenders
    {
        public static Point Center(this Rectangle rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        public static PointF Center(this RectangleF rect)
        {
            return new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        /// <summary>
        /// Half the width: the radius of the circle drawn in the rectangle.
        /// </summary>
        public static float Radius(this RectangleF rect)
        {
            return rect.Width / 2;
        }

        /// <summary>
        /// The same rectangle moved so that its centre is at the point.
        /// </summary>
        public static RectangleF MoveCenterTo(this RectangleF rect, PointF center)
        {
            return new RectangleF(center.X - rect.Width / 2, center.Y - rect.Height / 2, rect.Width, rect.Height);
        }

        /// <summary>
        /// A rectangle centred on the point; a negative height makes it square.
        /// </summary>
        public static RectangleF RectangleAt(this PointF center, float width, float height = -1)
        {
            if (height < 0)
            {
                height = width;
            }
            return new RectangleF(center.X - width / 2, center.Y - height / 2, width, height);
        }

        /// <summary>
        /// The point at the distance from this one in the direction of the angle.
        /// </summary>
        public static PointF Project(this PointF origin, float distance, float angle)
        {
            double radians = angle * Math.PI / 180.0;
            return new PointF((float)(origin.X + distance * Math.Cos(radians)), (float)(origin.Y - distance * Math.Sin(radians)));
        }

        /// <summary>
        /// Direction from this point to the other, from -180 to 180.
        /// </summary>
        public static float Angle(this PointF origin, PointF point)
        {
            return (float)(Math.Atan2(origin.Y - point.Y, point.X - origin.X) * 180.0 / Math.PI);
        }

        public static float Distance(this PointF a, PointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static double Distance(this Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
