/*
 * A composite polygon drawn with GDI+ as a closed cardinal spline through its points, each point
 * being an editable handle. Handle edits and Move work directly on Points and then call
 * Invalidate. Length sums the arc and line pieces from CompositeSegments. Saving tags the XML node
 * with a CardinalPolygon attribute on top of the base data.
 */
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using devDept.Graphics;
using devDept.Eyeshot;
using SYTAREX.Services;
using System.Xml;

namespace MiraRa
{
    public class esgCardinalPolygon : esgCompositPolygon
    {
        public esgCardinalPolygon()
        : base()
        {
            // Ray tracing is switched off in both constructors.
            CanRayTrace = false;
        }

        public esgCardinalPolygon(Color Color, float Weight, esgPoint[] ThePoints)
        {
            this.Color = Color;
            this.Weight = Weight;
            // VerifyPoints receives the array by ref and may replace it before its points are
            // copied in.
            VerifyPoints(ref ThePoints);
            Points.AddRange(ThePoints);
            CanRayTrace = false;
        }

        public override void MoveHandleTo(
            RenderSurface Surface,
            esgPoint point,
            int handleNumber)
        {
            // Handles are numbered from 1, so handle n is Points[n-1]. A point replacing an Arc
            // point keeps the Arc type, and CleanArcPoints runs on the edited list before the
            // redraw.
            if (Points[handleNumber - 1].PointType == PointTypes.Arc)
            {
                point.PointType = PointTypes.Arc;
            }
            Points[handleNumber - 1] = point;
            CleanArcPoints();
            Invalidate();
            return;
        }

        public override esgPoint GetHandle(
            int handleNumber,
            double Scale)
        {
            esgPoint result;
            result = Points[handleNumber - 1];
            return result;
        }

        public override int HandleCount
        {
            get { return Points.Count; }
        }

        public override string GeometryTypeName
        {
            get { return "CardinalPolyline"; }
        }

        /// <summary>
        /// Counts the line and arc segments (number of vertices not counting the ones made with a arc).
        /// </summary>
        public int NumSegments
        {
            get
            {
                // Starts at -1 so n vertex points give n-1 segments (4 vertices give 3); Arc
                // points are not counted, and a list with no vertices gives -1.
                int localNumSegments = -1;
                foreach (esgPoint pt in Points)
                {
                    if (pt.PointType == PointTypes.Vertex)
                    {
                        localNumSegments++;
                    }
                }
                return localNumSegments;
            }
        }

        public double Length
        {
            get
            {
                double tot = 0;

                // Only esgArc3pt and esgLine pieces contribute; any other segment type adds
                // nothing.
                foreach (esgGraphic obj in CompositeSegments)
                {
                    if (obj is esgArc3pt)
                        tot += ((esgArc3pt)obj).ArcLength;
                    else if (obj is esgLine)
                    {
                        tot += ((esgLine)obj).Length;
                    }

                }
            
                return tot;
            }
        }


        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF[] pointarr;
            // Drawn in view coordinates, and fewer than two points draws nothing. The highlight
            // pen goes first, then the fill, then the outline on top; GDI+ closed curves pass
            // through every point and join the last back to the first.
            pointarr = Surface.TransWorldToView(Points);
            if (pointarr.Length < 2)
            {
                return;
            }
            if (_Hilighted)
            {
                dc.DrawClosedCurve(HilightPen, pointarr);
            }
            if (!(FillStyle == null))
            {
                dc.FillClosedCurve(GetDrawFillStyle(Surface), pointarr);
            }
            dc.DrawClosedCurve(GetDrawLineStyle(Surface), pointarr);
        }

        public override esgGraphic Clone()
        {
            // The clone is an esgCardinalPolygon, the same type as the original.
            esgCardinalPolygon copied_item = new esgCardinalPolygon();
            copied_item.Copy(this);
            return copied_item;
        }

        /// <summary>
        /// Takes an esgCardinalSpline and copies it through the base Copy.
        /// </summary>
        public void Copy(esgCardinalSpline Source)
        {
            base.Copy(Source);
        }

        public void AddPoint(
            esgPoint ThePoint,
            PointTypes PointType)
        {
            // Overwrites the point's type before adding it through the one-argument overload.
            ThePoint.PointType = PointType;
            AddPoint(ThePoint);
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            // Each point is read, offset and written back; surface is not used.
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint p = Points[i];
                p.X += deltaX;
                p.Y += deltaY;
                Points[i] = p;
            }

            Invalidate();
            return;
        }

        public override bool IsValid()
        {
            // Requires at least two points, the same minimum that Draw needs.
            return Points != null && Points.Count > 1;
        }


        public override void Scale(
            esgPoint RefPoint,
            double ScaleX,
            double ScaleY)
        {
            for (int i = 0; i < Points.Count; i++)
            {
                esgPoint p = Points[i];
                p.Scale(RefPoint, ScaleX, ScaleY);
                Points[i] = p;
            }
        }

        /// <summary>
        /// Builds a separate esgPolyline with the points in reverse order and every type reset to
        /// Vertex, so Arc markers are lost; this polygon is left unchanged.
        /// </summary>
        public esgPolyline Invert()
        {
            esgPolyline result = new esgPolyline();
            for (int i = Points.Count - 1; i >= 0; i--)
            {
                result.Points.Add(new esgPoint(Points[i].X, Points[i].Y, PointTypes.Vertex));
            }
            return result;
        }

        public override string ToString()
        {
            // Produces "{x,y  x,y}" with two spaces between points, e.g. {0,0  1,2}; numbers use
            // the current culture's format.
            var result = new StringBuilder("{");
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0) result.Append("  ");
                result.Append(Points[i].X);
                result.Append(',');
                result.Append(Points[i].Y);
            }
            result.Append('}');
            return result.ToString();
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // The marker is added after the base attributes; XMLNodeLoad reads only the base data
            // and does not look at it.
            Node.AddAttribute("CardinalPolygon", true);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            
        
        }
    }

   
}
