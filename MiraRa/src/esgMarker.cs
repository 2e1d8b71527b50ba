/*
 * Draws a marker at a centre point, sized in world units. Drawing turns the centre and half of
 * Size into view units and then draws a circle, a centre dot and a cross, each one only when its
 * flag is set in Style. The bounding points are opposite corners of a square Size wide around the
 * centre, the only snap point is the centre, and Move shifts that centre. XML holds the centre as
 * text, Size, Filled and Style as an integer, and loading falls back to defaults for the last
 * three.
 */
using System;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A marker at a point, Size world units across, drawn as any mix of a circle, a centre dot
    /// and a cross (Style flags); Filled fills the circle.
    /// </summary>
    public class esgMarker : esgGraphic
    {
        private esgPoint _center = new esgPoint(0.0, 0.0, PointTypes.Vertex);
        public double Size = 1;
        public bool Filled = false;
        public MarkerDrawStyles Style = MarkerDrawStyles.Cross;

        public esgMarker()
        {
            CanRayTrace = false;
        }

        public esgMarker(esgPoint Center, double Size, bool Filled)
        {
            CanRayTrace = false;
            _center = Center;
            this.Size = Size;
            this.Filled = Filled;
        }

        public override string GeometryTypeName
        {
            get { return "Marker"; }
        }

        public override esgPoint Center
        {
            get { return _center; }
            set { _center = value; }
        }

        public override esgGraphic Clone()
        {
            // Style is not a constructor argument, so it is set after Copy.
            esgMarker marker = new esgMarker(_center, Size, Filled);
            marker.Copy(this);
            marker.Style = Style;
            return marker;
        }

        public override esgPoint[] BoundingPoints()
        {
            // For a centre of (10,10) and a Size of 4, this gives (8,8) and (12,12).
            return new esgPoint[] { _center.Offset(-Size / 2, -Size / 2), _center.Offset(Size / 2, Size / 2) };
        }

        public override esgPoint[] SnapPoints()
        {
            return new esgPoint[] { _center };
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
            _center.X += deltaX;
            _center.Y += deltaY;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF c = Surface.TransWorldToView(_center);
            // Half of Size in view length is both the circle radius and the length of each cross
            // arm.
            float r = (float)Surface.TransWorldToView(Size / 2);
            Pen pen = _Hilighted ? HilightPen : GetDrawLineStyle(Surface);
            // Each flag is tested on its own, so any mix of shapes is drawn; a Style with none of
            // these three flags draws nothing.
            if ((Style & MarkerDrawStyles.Circle) == MarkerDrawStyles.Circle)
            {
                if (Filled)
                {
                    // The fill is drawn before the outline so the outline stays visible on top.
                    using (SolidBrush brush = new SolidBrush(Color))
                    {
                        dc.FillEllipse(brush, c.X - r, c.Y - r, 2 * r, 2 * r);
                    }
                }
                dc.DrawEllipse(pen, c.X - r, c.Y - r, 2 * r, 2 * r);
            }
            if ((Style & MarkerDrawStyles.Center) == MarkerDrawStyles.Center)
            {
                using (SolidBrush brush = new SolidBrush(Color))
                {
                    // The centre dot is a fixed 4 pixels across at every zoom.
                    dc.FillEllipse(brush, c.X - 2, c.Y - 2, 4, 4);
                }
            }
            if ((Style & MarkerDrawStyles.Cross) == MarkerDrawStyles.Cross)
            {
                dc.DrawLine(pen, c.X - r, c.Y, c.X + r, c.Y);
                dc.DrawLine(pen, c.X, c.Y - r, c.X, c.Y + r);
            }
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("PointCenter", _center.XMLString);
            Node.AddAttribute("Size", Size);
            Node.AddAttribute("Filled", Filled);
            // Style is stored as its integer value and cast back when loaded.
            Node.AddAttribute("Style", (int)Style);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            _center.XMLString = Node.GetAttribute("PointCenter");
            // When attributes are missing, Size defaults to 1, Filled to false and Style to Cross.
            Size = Node.GetAttributeDouble("Size", 1);
            Filled = Node.GetAttributeBool("Filled", false);
            Style = (MarkerDrawStyles)Node.GetAttributeInt("Style", (int)MarkerDrawStyles.Cross);
        }
    }
}
