using System;
using System.Drawing;
using System.Globalization;

namespace MiraRa
{
    public static class esgMath
    {
        /// <summary>
        /// Invariant number format used to write and read coordinates in XML and text.
        /// </summary>
        public static readonly NumberFormatInfo NeutralNumberFormat = CultureInfo.InvariantCulture.NumberFormat;

        public static double Distance(esgPoint Point1, esgPoint Point2)
        {
            double dx = Point2.X - Point1.X;
            double dy = Point2.Y - Point1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Direction in degrees from Point1 toward Point2, counter-clockwise from +X (as esgPoint.Angle).
        /// </summary>
        public static double Angle(esgPoint Point1, esgPoint Point2)
        {
            return Point1.Angle(Point2);
        }

        /// <summary>
        /// Direction in degrees of the offset (X, Y), counter-clockwise from +X.
        /// </summary>
        public static double Angle(double X, double Y)
        {
            return Math.Atan2(Y, X) * 180.0 / Math.PI;
        }

        public static double Radians(double Degrees)
        {
            return Degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// The point at Distance from Point along Angle (degrees).
        /// </summary>
        public static esgPoint OffsetDistanceDegrees(esgPoint Point, double Distance, double Angle)
        {
            return Point.Project(Distance, Angle);
        }

        /// <summary>
        /// Perpendicular distance from Point to the segment LineStart-LineEnd. Returns 1 and sets
        /// Distance and Intersection to the foot of the perpendicular when the foot lies on the
        /// segment, 0 otherwise (also for a zero-length segment).
        /// </summary>
        public static int DistancePointLine(esgPoint Point, esgPoint LineStart, esgPoint LineEnd, ref double Distance, ref esgPoint Intersection)
        {
            double dx = LineEnd.X - LineStart.X;
            double dy = LineEnd.Y - LineStart.Y;
            double lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0) return 0;

            double u = ((Point.X - LineStart.X) * dx + (Point.Y - LineStart.Y) * dy) / lengthSquared;
            if (u < 0 || u > 1) return 0;

            Intersection = new esgPoint(LineStart.X + u * dx, LineStart.Y + u * dy);
            Distance = esgMath.Distance(Point, Intersection);
            return 1;
        }

        /// <summary>
        /// Direction in degrees of the line through Vertex that halves the angle between the
        /// directions toward Point1 and Point2.
        /// </summary>
        public static double BisectingAngle(esgPoint Vertex, esgPoint Point1, esgPoint Point2)
        {
            double a1 = Radians(Angle(Vertex, Point1));
            double a2 = Radians(Angle(Vertex, Point2));
            double x = Math.Cos(a1) + Math.Cos(a2);
            double y = Math.Sin(a1) + Math.Sin(a2);
            return Math.Atan2(y, x) * 180.0 / Math.PI;
        }

        /// <summary>
        /// -1 when Value is true (mirrored), 1 otherwise.
        /// </summary>
        public static int BoolFactor(bool Value)
        {
            return Value ? -1 : 1;
        }

        public static double MaxValue(double Value1, double Value2)
        {
            return Math.Max(Value1, Value2);
        }

        /// <summary>
        /// Sets the horizontal (Alignment) and vertical (LineAlignment) placement of Format from a
        /// text alignment.
        /// </summary>
        public static void SetStringFormatAlignment(StringFormat Format, TextAlignmentEnum Alignment)
        {
            switch (Alignment)
            {
                case TextAlignmentEnum.TL:
                case TextAlignmentEnum.CL:
                case TextAlignmentEnum.BL:
                    Format.Alignment = StringAlignment.Near;
                    break;
                case TextAlignmentEnum.TC:
                case TextAlignmentEnum.CC:
                case TextAlignmentEnum.BC:
                    Format.Alignment = StringAlignment.Center;
                    break;
                default:
                    Format.Alignment = StringAlignment.Far;
                    break;
            }
            switch (Alignment)
            {
                case TextAlignmentEnum.TL:
                case TextAlignmentEnum.TC:
                case TextAlignmentEnum.TR:
                    Format.LineAlignment = StringAlignment.Near;
                    break;
                case TextAlignmentEnum.CL:
                case TextAlignmentEnum.CC:
                case TextAlignmentEnum.CR:
                    Format.LineAlignment = StringAlignment.Center;
                    break;
                default:
                    Format.LineAlignment = StringAlignment.Far;
                    break;
            }
        }
    }
}
