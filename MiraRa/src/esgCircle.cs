using System;
using System.Collections.Generic;
using System.Drawing;

namespace MiraRa
{
    /// <summary>
    /// A circle: an ellipse whose bounding square is kept from Center and Radius.
    /// </summary>
    public class esgCircle : esgEllipse
    {
        public esgCircle() : base() { }

        public esgCircle(esgPoint Center, double Radius) : base(Center, (float)Radius)
        {
            this.Radius = Radius;
        }

        public esgCircle(Color Color, float Weight, esgPoint Center, double Radius) : this(Center, Radius)
        {
            this.Color = Color;
            this.Weight = Weight;
        }

        public override esgGraphic Clone()
        {
            esgCircle cloned = new esgCircle();
            cloned.Copy(this);
            return cloned;
        }

        public override string GeometryTypeName
        {
            get { return "Circle"; }
        }

        /// <summary>
        /// Setting the radius keeps the center.
        /// </summary>
        public double Radius
        {
            get { return Width / 2.0; }
            set
            {
                esgPoint center = Center;
                Start = new esgPoint(center.X - value, center.Y + value, PointTypes.Vertex);
                End = new esgPoint(center.X + value, center.Y - value, PointTypes.Vertex);
            }
        }

        public double Diameter
        {
            get { return Radius * 2.0; }
            set { Radius = value / 2.0; }
        }

        /// <summary>
        /// X of the center.
        /// </summary>
        public double X => Center.X;

        /// <summary>
        /// Y of the center.
        /// </summary>
        public double Y => Center.Y;

        /// <summary>
        /// Points on the outline count as inside.
        /// </summary>
        public override bool ContainsPoint(esgPoint p)
        {
            return esgMath.Distance(Center, p) <= Radius;
        }

        public esgCompositPolygon ToCompositePolygon()
        {
            return GetCompositePolygon();
        }

        /// <summary>
        /// The crossings of the circle with the infinite line through the given line, the one nearer
        /// the line start first; empty when the line misses the circle.
        /// </summary>
        public bool LineIntersections(esgLine line, out List<esgPoint> intersections)
        {
            intersections = new List<esgPoint>();
            esgPoint point1 = esgPoint.EmptyPoint;
            esgPoint point2 = esgPoint.EmptyPoint;
            if (!Intersect(line, ref point1, ref point2)) { return false; }
            intersections.Add(point1);
            intersections.Add(point2);
            return true;
        }

        /// <summary>
        /// The crossings of the circle with the infinite line through the given line, ordered by
        /// distance from FromPoint.
        /// </summary>
        public bool IntersectByDistance(esgLine line, esgPoint FromPoint, out esgPoint First, out esgPoint Second)
        {
            First = esgPoint.EmptyPoint;
            Second = esgPoint.EmptyPoint;
            if (!Intersect(line, ref First, ref Second)) { return false; }
            if (esgMath.Distance(FromPoint, Second) < esgMath.Distance(FromPoint, First))
            {
                esgPoint temp = First;
                First = Second;
                Second = temp;
            }
            return true;
        }

        /// <summary>
        /// The crossings of the circle with the infinite line through the given line; the points
        /// stay empty (invalid) when the line misses, and are the same point when it touches.
        /// </summary>
        public bool IntersectCandidates(esgLine line, out esgPoint Point1, out esgPoint Point2)
        {
            Point1 = esgPoint.EmptyPoint;
            Point2 = esgPoint.EmptyPoint;
            esgPoint p1 = esgPoint.EmptyPoint;
            esgPoint p2 = esgPoint.EmptyPoint;
            if (!Intersect(line, ref p1, ref p2)) { return false; }
            Point1 = p1;
            Point2 = p2;
            return true;
        }

        /// <summary>
        /// The points where the lines from FromPoint touch the circle. Returns 2 for a point
        /// outside, 1 for a point on the circle (both results are that point), 0 for a point inside.
        /// </summary>
        public int GetTangentPoints(esgPoint FromPoint, out esgPoint Tangent1, out esgPoint Tangent2)
        {
            Tangent1 = esgPoint.EmptyPoint;
            Tangent2 = esgPoint.EmptyPoint;
            esgPoint center = Center;
            double r = Radius;
            double d = esgMath.Distance(center, FromPoint);
            if (d < r) { return 0; }
            if (d == r)
            {
                Tangent1 = FromPoint;
                Tangent2 = FromPoint;
                return 1;
            }
            // Seen from the center, each tangent point lies acos(r/d) either side of the direction
            // to FromPoint.
            double toPoint = center.Angle(FromPoint);
            double spread = Math.Acos(r / d) * 180.0 / Math.PI;
            Tangent1 = center.Project(r, toPoint + spread);
            Tangent2 = center.Project(r, toPoint - spread);
            return 2;
        }

        /// <summary>
        /// The crossing points of two circles. Returns false when they do not meet (apart, one
        /// inside the other, or concentric); when they touch both points are the same.
        /// </summary>
        public static bool IntersectCircles(esgCircle a, esgCircle b, out esgPoint Intersection0, out esgPoint Intersection1)
        {
            Intersection0 = esgPoint.EmptyPoint;
            Intersection1 = esgPoint.EmptyPoint;

            esgPoint c0 = a.Center;
            esgPoint c1 = b.Center;
            double r0 = a.Radius;
            double r1 = b.Radius;
            double d = esgMath.Distance(c0, c1);
            if (d == 0 || d > r0 + r1 || d < Math.Abs(r0 - r1)) { return false; }

            // Distance from c0 along the center line to the chord through the crossings, and half
            // the chord length.
            double along = (r0 * r0 - r1 * r1 + d * d) / (2 * d);
            double h = Math.Sqrt(Math.Max(0, r0 * r0 - along * along));
            double ux = (c1.X - c0.X) / d;
            double uy = (c1.Y - c0.Y) / d;
            double mx = c0.X + along * ux;
            double my = c0.Y + along * uy;

            Intersection0 = new esgPoint(mx - h * uy, my + h * ux, PointTypes.Vertex);
            Intersection1 = new esgPoint(mx + h * uy, my - h * ux, PointTypes.Vertex);
            return true;
        }
    }
}
