/*
 * Draws a polyline and writes its total length as a label above the path's middle point, with the
 * text formatted by the render surface. Text color and scale are kept by Copy, so Clone carries
 * them. They are written to and read back from the XML node after the base polyline's own data.
 */
using System;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A polyline labelled with its total length; the surface formats the label (with sound path
    /// times where the host supplies them). A TextScale of 0 hides the label.
    /// </summary>
    public class esgPolyDimension : esgPolyline
    {
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 0.8f;

        public esgPolyDimension()
        {
            CanRayTrace = false;
        }

        public esgPolyDimension(Color Color, float Weight, params esgPoint[] ThePoints) : base(Color, Weight, ThePoints)
        {
            CanRayTrace = false;
        }

        public override string GeometryTypeName
        {
            get { return "PolyDimension"; }
        }

        public override Bitmap GeometryGlyph
        {
            get { return MiraRa.Properties.Resources.GeometriesDrawPolyDim; }
        }

        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; }
        }

        public float TextScale
        {
            get { return _TextScale; }
            set { _TextScale = value; }
        }

        public override esgGraphic Clone()
        {
            esgPolyDimension c = new esgPolyDimension();
            c.Copy(this);
            return c;
        }

        public void Copy(esgPolyDimension Source)
        {
            base.Copy(Source);
            _TextColor = Source._TextColor;
            _TextScale = Source._TextScale;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            base.Draw(Surface, dc);
            // The base polyline is drawn first, so a hidden label or a path of fewer than two
            // points still leaves the line on screen. The anchor index is Count / 2, so 2 points
            // give the end point and 5 points give Points[2].
            if (_TextScale <= 0 || Points.Count < 2) { return; }

            // The label sits at the middle point of the path.
            esgPoint anchor = Points[Points.Count / 2];
            string text = Surface.GetPolyDimensionFormat(Length);
            // Font height in pixels is ScaleFactor × TextScale × 3 × Surface.TextScale: a scale
            // factor of 10 with TextScale 0.8 and surface scale 1 gives 24 pixels.
            using (Font f = new Font("Arial Unicode MS", (float)Surface.ScaleFactor * _TextScale * 3 * Surface.TextScale, GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(_TextColor))
            {
                // Centered across and bottom-aligned, so the text sits just above the anchor in
                // view coordinates.
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Far;
                dc.DrawString(text, f, brush, Surface.TransWorldToView(anchor), format);
            }
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("TextScale", _TextScale);
            Node.AddAttribute("TextColor", _TextColor);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // A missing TextScale falls back to 0.8, the same value a new dimension starts with.
            _TextScale = Node.GetAttributeFloat("TextScale", 0.8f);
            _TextColor = Node.GetAttributeColor("TextColor");
        }
    }
}
