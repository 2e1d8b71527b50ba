/*
 * Keeps an ordered list of points inherited from the composite polyline and draws a smooth GDI+
 * cardinal spline through their view positions. NumSegments counts vertex-type points, and Length
 * sums the composite segments. The XML save adds a flag marking the polyline as a spline, and
 * loading reads nothing beyond the base attributes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using SYTAREX.Services;
using System.Xml;

namespace MiraRa
{
    public class esgCardinalSpline : esgCompositPolyline
    {
        public esgCardinalSpline()
        {
            // Ray tracing this entity is very slow, especially for large entities.
            CanRayTrace = false;
        }

        public esgCardinalSpline(System.Drawing.Color Color, float Weight, esgPoint[] ThePoints)
        {
            this.Color = Color;
            this.Weight = Weight;
            // The points go through VerifyPoints by reference before being appended, and ray
            // tracing is then turned off as in the default constructor.
            VerifyPoints(ref ThePoints);
            // For Composit Polyline, we need intermediate points to show add points correctly
            Points.AddRange(ThePoints);
            CanRayTrace = false;

        }

        public override string GeometryTypeName
        {
            get
            {
                return "CardinalPolyline";
            }
        }

        /// <summary>
        /// One less than the number of Vertex-type points, so no vertices give -1 and a single
        /// vertex gives 0; points of other types are not counted.
        /// </summary>
        public int NumSegments
        {
            get
            {
                int retVal = -1;
                foreach (esgPoint pnt in Points)
                {
                    if (pnt.PointType == PointTypes.Vertex)
                    {
                        retVal += 1;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Adds ArcLength for esgArc3pt segments and Length for esgLine segments; segments of any
        /// other type add nothing.
        /// </summary>
        public double Length
        {
            get
            {
                double retVal = 0.0d;
                foreach (esgGraphic seg in CompositeSegments)
                {
                    if (seg is esgArc3pt)
                    {
                        retVal += ((esgArc3pt)seg).ArcLength;
                    }
                    else if (seg is esgLine)
                    {
                        retVal += ((esgLine)seg).Length;
                    }
                }
                return retVal;
            }
        }

        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            Pen pen = new Pen(Color, Weight);

            System.Drawing.PointF[] args = Surface.TransWorldToView(Points);

            // DrawCurve passes through every point with the default tension; with fewer than two
            // view points nothing is drawn.
            if (args.Length > 1)
            {
                if (_Hilighted)
                {
                    dc.DrawCurve(HilightPen, args);
                }
                dc.DrawCurve(pen, args);
            }

        }

        public override esgGraphic Clone()
        {
            esgCardinalSpline retVal = new esgCardinalSpline();
            retVal.Copy(this);
            return retVal;
        }

        public void Copy(esgCardinalSpline Source)
        {
            base.Copy(Source);
        }

        public void AddPoint(esgPoint ThePoint, PointTypes PointType)
        {
            ThePoint.PointType = PointType;
            AddPoint(ThePoint);
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            // Each point is read, shifted and written back to the list, and Invalidate is called
            // after the loop.
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint pnt = Points[i];
                pnt.X += deltaX;
                pnt.Y += deltaY;
                Points[i] = pnt;
            }
            Invalidate();
        }

        public override bool IsValid()
        {
            // At least two points
            return !((Points == null) || (Points.Count <= 1));
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint pnt = Points[i];
                pnt.Scale(RefPoint, ScaleX, ScaleY);
                Points[i] = pnt;
            }
        }
        /// <summary>
        /// Returns a new plain polyline with the points in reverse order, each one re-typed as
        /// Vertex; the spline itself is left unchanged.
        /// </summary>
        public esgPolyline Invert()
        {
            esgPolyline retVal = new esgPolyline();
            for (int i = Points.Count - 1; i >= 0; i -= 1)
            {
                retVal.Points.Add(new esgPoint(Points[i].X, Points[i].Y, PointTypes.Vertex));
            }
            return retVal;
        }

        /// <summary>
        /// Formats the points as "{x,y  x,y}" with two spaces between them; e.g. (1,2) and (3,4)
        /// give "{1,2  3,4}".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0) { sb.Append("  "); }
                sb.Append(Points[i].X.ToString() + "," + Points[i].Y.ToString());
            }
            sb.Append("}");
            return sb.ToString();
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // The CardinalSpline attribute set to true is the only thing this class adds to the
            // base save.
            Node.AddAttribute("CardinalSpline", true);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
        }
    }
}
