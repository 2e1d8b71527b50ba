using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A named window on the drawing, from Start to End. Printing offers every viewport with
    /// PrintView set as a page of its own, zoomed to the viewport's rectangle.
    /// </summary>
    public class esgViewPort : esgRectangle
    {
        /// <summary>
        /// The caption shown on the surface and in the print options.
        /// </summary>
        public string Text = "";
        public bool PrintView = true;

        public esgViewPort()
        {
            CanRayTrace = false;
            Snappable = false;
            FitIgnore = true;
        }

        public override string GeometryTypeName
        {
            get { return "Viewport"; }
        }

        public override esgGraphic Clone()
        {
            esgViewPort viewPort = new esgViewPort();
            viewPort.Copy(this);
            return viewPort;
        }

        public void Copy(esgViewPort Source)
        {
            base.Copy(Source);
            Text = Source.Text;
            PrintView = Source.PrintView;
        }

        /// <summary>
        /// Sets the rectangle from two opposite corners.
        /// </summary>
        public void ConstructViewport(esgPoint Corner1, esgPoint Corner2)
        {
            Start = Corner1;
            End = Corner2;
            Invalidate();
        }

        public override esgLine[] Lines()
        {
            return new esgLine[0];
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            RectangleF rect = ViewRectangle(Surface);
            using (Pen pen = new Pen(_Hilighted ? Color.Yellow : Color.Gray))
            {
                pen.DashStyle = DashStyle.DashDot;
                dc.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }
            string caption = string.IsNullOrEmpty(Text) ? "Viewport" : Text;
            using (Font font = new Font("Arial Unicode MS", 8f, GraphicsUnit.Point))
            {
                dc.DrawString(caption, font, Brushes.Gray, rect.X + 2, rect.Y + 2);
            }
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Text", Text);
            Node.AddAttribute("PrintView", PrintView);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Text = Node.GetAttribute("Text");
            PrintView = Node.GetAttributeBool("PrintView", true);
        }
    }
}
