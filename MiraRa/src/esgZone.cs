/*
 * Represents a zone as a line segment, its face, plus a separate target point, and keeps the
 * target in step with the face. Each override calls the esgLine base first and then handles
 * Target. Draw adds a dashed leader from Center to the target and the name text, Move shifts the
 * target by the same offset, and XMLNodeSave and XMLNodeLoad store it in a PointTarget attribute.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A weld zone: its face runs from Start to End and its target point lies off the face; the
    /// name is written at the middle of the face and a dashed line joins the face to the target.
    /// </summary>
    public class esgZone : esgLine
    {
        public esgPoint Target = esgPoint.EmptyPoint;

        public esgZone()
        {
            // Zones are left out of ray tracing whichever constructor is used.
            CanRayTrace = false;
        }

        /// <summary>
        /// Only the face's end points are taken; its category is replaced by
        /// GeometryCategories.None.
        /// </summary>
        public esgZone(esgLine Face, esgPoint Target, string Name) : base(Face.Start, Face.End, GeometryCategories.None)
        {
            CanRayTrace = false;
            this.Target = Target;
            this.Name = Name;
        }

        public override string GeometryTypeName
        {
            get { return "Zone"; }
        }

        public override Bitmap GeometryGlyph
        {
            get { return MiraRa.Properties.Resources.ToolDrawZone; }
        }

        public override esgGraphic Clone()
        {
            esgZone zone = new esgZone();
            zone.Copy(this);
            return zone;
        }

        public void Copy(esgZone Source)
        {
            base.Copy(Source);
            Target = Source.Target;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            base.Draw(Surface, dc);
            PointF center = Surface.TransWorldToView(Center);
            if (!Target.IsEmpty)
            {
                // The dash is set on a copy, so the pen GetDrawLineStyle returns keeps its own
                // style; the using block disposes the copy.
                using (Pen pen = (Pen)GetDrawLineStyle(Surface).Clone())
                {
                    pen.DashStyle = DashStyle.Dash;
                    dc.DrawLine(pen, center, Surface.TransWorldToView(Target));
                }
            }
            if (!string.IsNullOrEmpty(Name))
            {
                // Text height follows the surface: ScaleFactor 2 and TextScale 1.5 give 2 × 3 ×
                // 1.5 = 9 pixels.
                using (Font font = new Font("Arial Unicode MS", (float)Surface.ScaleFactor * 3 * Surface.TextScale, GraphicsUnit.Pixel))
                using (SolidBrush brush = new SolidBrush(LineColor))
                {
                    dc.DrawString(Name, font, brush, center);
                }
            }
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
        {
            // The target moves by the same delta as the face, so the leader keeps its shape.
            Target.X += deltaX;
            Target.Y += deltaY;
            base.Move(deltaX, deltaY, surface);
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("PointTarget", Target.XMLString);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Target.XMLString = Node.GetAttribute("PointTarget");
        }
    }
}
