/*
 * Draws an indication as a turned ellipse whose fill colour is taken from the palette, by
 * amplitude, each time it is drawn, and then centres an optional outlined label on the ellipse
 * centre. Amplitude, Scale and Text are kept in fields. Copy carries all three along with the
 * ellipse geometry, but XML save and load add only Amplitude to what the ellipse itself stores.
 */
using System;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;
using TelmeTra;

namespace MiraRa
{
    /// <summary>
    /// Indication drawn as a turned ellipse (esgEllipse2), filled with the palette colour of its
    /// amplitude, with an optional centred label.
    /// </summary>
    public class esgIndication2 : esgEllipse2
    {
        private float _amplitude;
        private string _text = "";
        private float _scale = 1;

        public esgIndication2()
        {
        }

        /// <summary>
        /// Takes the geometry of the given ellipse.
        /// </summary>
        public esgIndication2(float Amplitude, esgEllipse2 Ellipse)
        {
            // Only the ellipse geometry is taken, so Scale stays 1 and Text stays empty.
            base.Copy(Ellipse);
            this._amplitude = Amplitude;
        }

        /// <summary>
        /// The palette colour of an amplitude, capped at the palette maximum.
        /// </summary>
        public static Color CalculateColor(double Amplitude)
        {
            // Amplitudes above the palette maximum are lowered to it, so with a maximum of 100 an
            // amplitude of 250 gets the colour of 100; lower values pass through unchanged.
            return ESPaletteService.ValueColor((float)Math.Min(Amplitude, ESPaletteService.Palette.MaxValue));
        }

        public override esgGraphic Clone()
        {
            esgIndication2 NewObject = new esgIndication2();
            NewObject.Copy(this);
            return NewObject;
        }

        public void Copy(esgIndication2 Source)
        {
            // The indication's own fields are set before the ellipse part is copied.
            this._amplitude = Source.Amplitude;
            this._scale = Source.Scale;
            this._text = Source.Text;
            base.Copy(Source);
        }

        public float Amplitude
        {
            get { return this._amplitude; }
            set { this._amplitude = value; }
        }

        public float Scale
        {
            get { return this._scale; }
            set { this._scale = value; }
        }

        public string Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public override string GeometryTypeName
        {
            get { return "Indication2"; }
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // The fill is replaced on every draw, so a changed Amplitude shows on the next draw
            // without any other update.
            this.FillStyle = new SolidBrush(CalculateColor(this.Amplitude));
            base.Draw(Surface, dc);

            // A null or empty label stops drawing after the ellipse.
            if (string.IsNullOrEmpty(this.Text)) { return; }
            PointF PointInView = Surface.TransWorldToView(this.Center);
            // The pixel size of the font is ScaleFactor times Scale times TextScale, for example 2
            // × 1 × 10 gives 20 pixels, so the label grows with zoom.
            using (Font MyFont = new Font("Arial Unicode MS", (float)Surface.ScaleFactor * this.Scale * Surface.TextScale, GraphicsUnit.Pixel))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Black copies offset by 1 pixel diagonally, with white drawn on top, give an
                // outlined label that reads on any fill colour.
                dc.DrawString(this.Text, MyFont, Brushes.Black, PointInView.X - 1, PointInView.Y + 1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.Black, PointInView.X + 1, PointInView.Y + 1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.Black, PointInView.X + 1, PointInView.Y - 1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.Black, PointInView.X - 1, PointInView.Y - 1, sf);
                dc.DrawString(this.Text, MyFont, Brushes.White, PointInView.X, PointInView.Y, sf);
            }
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // Text and Scale are not written, so loading leaves them as they already were.
            Node.AddAttribute(nameof(Amplitude), Amplitude);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Amplitude = Node.GetAttributeFloat(nameof(Amplitude));
        }
    }
}
