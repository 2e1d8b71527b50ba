/*
 * Represents an indication as a polygon filled with the palette color for its amplitude, with an
 * outlined text label centered at TextCenter. Draw sets the brush, lets the base polygon paint
 * with it, then translates to the label point. It fits the font to the shape's Length in view
 * pixels, using the same sizing and outlining as the other indication shapes. Only Amplitude is
 * added to the base XML.
 */
using SYTAREX;
using TelmeTra;
using SYTAREX.Services;
using System.Drawing;
using System.Xml;

namespace MiraRa
{
	public class esgPolygonIndication : esgCompositPolygon
	{
		// Fields
		protected float _amplitude;
		private string _text;
		private esgPoint? _textCenter;
		private float _scale = 1;

		// Constructors
		public esgPolygonIndication()
		{
			this._amplitude = 0;
		}

		public esgPolygonIndication(float amplitude)
		{
			this._amplitude = amplitude;
		}

		public esgPolygonIndication(float amplitude, esgPoint[] points) : base(points)
		{
			this._amplitude = amplitude;
		}

		public esgPolygonIndication(float amplitude, double startX, double startY) : base(startX, startY)
		{
			this._amplitude = amplitude;
		}

		public esgPolygonIndication(float amplitude, esgLine startLine) : base(startLine)
		{
			this._amplitude = amplitude;
		}

        public override esgGraphic Clone()
        {
            esgPolygonIndication NewObject = new esgPolygonIndication();
            NewObject.Copy(this);
            // Amplitude is assigned after Copy, so the clone carries it whatever the inherited
            // Copy handles.
            NewObject.Amplitude = Amplitude;
            return NewObject;
        }

		// Properties (Public Members)
		public float Amplitude
		{
			set
			{
				this._amplitude = value;
			}
			get
			{
				return this._amplitude;
			}
		}

		public override string GeometryTypeName
		{
			get
			{
				// esgPolylineIndication reports this same name.
				return "PolyIndication";
			}
		}

		public string Text
		{
			get { return this._text; }
			set { this._text = value; }
		}

		public esgPoint TextCenter
		{
			get
			{
				// Until a center is assigned, the label follows the center of the polygon's MBR,
				// so it moves with edits to the points.
				if (!this._textCenter.HasValue)
				{
					return MBR().Center;
				}
				return this._textCenter.Value;
			}
			set { this._textCenter = value; }
		}

		public float Scale
		{
			get { return this._scale; }
			set { this._scale = value; }
		}

		// Public Methods
		public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
		{
			// The raw Amplitude is mapped to a color, and the brush is set before base.Draw so the
			// base fill uses it.
			this.FillStyle = new System.Drawing.SolidBrush(ESPaletteService.ValueColor(this.Amplitude));
			base.Draw(Surface, dc);

			var stdc = dc.Transform;
			PointF PointInView = Surface.TransWorldToView(TextCenter);
			dc.TranslateTransform(PointInView.X, PointInView.Y);
			var adjScale = this.Scale;
			var sc = (float)Surface.ScaleFactor;
			Font MyFont = new Font("Arial Unicode MS", sc * adjScale * Surface.TextScale, GraphicsUnit.Pixel);
			var thSize = dc.MeasureString(this.Text, MyFont);
			// Shrinks the label until it is no wider than Length in view pixels, or down to 1
			// pixel. The /2 inside the loop halves the size on the first retry, and each later
			// pass then removes 1%.
			while (thSize.Width > Surface.TransWorldToView(Length) && thSize.Width > 1)
			{
				adjScale *= 0.99f;
				MyFont = new Font("Arial Unicode MS", sc * adjScale * Surface.TextScale / 2, GraphicsUnit.Pixel);
				thSize = dc.MeasureString(this.Text, MyFont);
			}
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				// Black copies one pixel off on each diagonal, then a white copy on top, outline
				// the text.
				dc.DrawString(this.Text, MyFont, Brushes.Black, -1, 1, sf);
				dc.DrawString(this.Text, MyFont, Brushes.Black, 1, 1, sf);
				dc.DrawString(this.Text, MyFont, Brushes.Black, 1, -1, sf);
				dc.DrawString(this.Text, MyFont, Brushes.Black, -1, -1, sf);
				dc.DrawString(this.Text, MyFont, Brushes.White, 0, 0, sf);
			}
			// Restores the transform saved before the translation, so later drawing is not
			// shifted.
			dc.ResetTransform();
			dc.Transform = stdc;
		}

		// Public Methods
		public override void XMLNodeSave(XmlElement Node)
		{
			base.XMLNodeSave(Node);
			Node.AddAttribute("Amplitude", this.Amplitude);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			base.XMLNodeLoad(Node);
			this.Amplitude = Node.GetAttributeFloat("Amplitude");
		}
	}
}
