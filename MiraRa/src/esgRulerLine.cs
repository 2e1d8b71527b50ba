/*
 * Draws a line with tick marks along it at major and minor spacings and offers the tick positions
 * as snap points. Draw lets the base line draw itself first. It then walks offsets from Start
 * along the line's angle, drawing a wider tick at each major step and a narrower one at each minor
 * step. SnapPoints walks the same offsets. Tick spacings and the tick side are copied, saved and
 * loaded with the line.
 */
using SYTAREX.Services;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using T = MiraRa.Properties.Resources;

namespace MiraRa
{
    public class esgRulerLine : esgLine
    {
        /// <summary>
        /// Chooses the side ticks stand on: Right or Left collapses that half of the tick to the
        /// center point, and any other value draws both halves.
        /// </summary>
        private RulerTicStyles _rulerTicStyle;
        /// <summary>
        /// Tick spacings in world units; zero or negative skips that set of ticks, which is what
        /// keeps the stepping loops finite.
        /// </summary>
        public float _majorTick = 10f;
        public float _minorTick = 1f;

        #region Public Constructors 
        public esgRulerLine() : base()
        {
            // Every constructor turns off CanRayTrace for ruler lines.
            CanRayTrace = false;
        }

        public esgRulerLine(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY) : base(Color, Weight, StartX, StartY, EndX, EndY)
        {
            CanRayTrace = false;
        }

        public esgRulerLine(double StartX, double StartY, double EndX, double EndY) : base(StartX, StartY, EndX, EndY)
        {
            CanRayTrace = false;
        }

        public esgRulerLine(esgPoint Start, esgPoint End) : base(Start, End)
        {
            CanRayTrace = false;
        }

        public esgRulerLine(Color Color, float Weight, esgPoint Start, esgPoint End) : base(Color, Weight, Start, End)
        {
            CanRayTrace = false;
        }

        #endregion

        public override esgGraphic Clone()
        {
            esgRulerLine clone = new esgRulerLine();
            clone.Copy(this);
            return clone;
        }

        public void Copy(esgRulerLine Source)
        {
            base.Copy(Source);
            _majorTick = Source._majorTick;
            _minorTick = Source._minorTick;
            _rulerTicStyle = Source._rulerTicStyle;
        }


        public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
        {
            base.Draw(Surface, dc);
            double dblLength = Length;
            double dblAngle = Angle;
            double Offset = 0;
            if (_majorTick > 0)
            {
                // Ticks start at offset 0, the Start point, and stop before the full length, so no
                // tick is drawn at End. Example: length 25 with major spacing 10 gives major ticks
                // at 0, 10 and 20.
                while (Offset < dblLength)
                {
                    // The width is per side, so a major tick spans 4 units across the line and a
                    // minor tick spans 2.
                    DrawTic(Surface, dc, Offset, dblAngle, 2);
                    Offset += _majorTick;
                }
            }
            if (_minorTick > 0)
            {
                // Minor ticks restart from 0, so they are also drawn on top of every major
                // position.
                Offset = 0;
                while (Offset < dblLength)
                {
                    DrawTic(Surface, dc, Offset, dblAngle, 1);
                    Offset += _minorTick;
                }
            }
        }

        /// <summary>
        /// Uses the same offsets as Draw, so positions shared by major and minor steps appear twice
        /// in the array.
        /// </summary>
        public override esgPoint[] SnapPoints()
		{
            List<esgPoint> list = new List<esgPoint>();
            double dblLength = Length;
            double dblAngle = Angle;
            double Offset = 0;
            if (_majorTick > 0)
            {
                while (Offset < dblLength)
                {
                    list.Add(Start.Project(Offset, dblAngle, PointTypes.Vertex));
                    Offset += _majorTick;
                }
            }
            if (_minorTick > 0)
            {
                Offset = 0;
                while (Offset < dblLength)
                {
                    list.Add(Start.Project(Offset, dblAngle, PointTypes.Vertex));
                    Offset += _minorTick;
                }
            }
            return list.ToArray();
        }

		private void DrawTic(RenderSurface Surface, System.Drawing.Graphics dc, double offset, double angle, double width)
		{
            // The tick is centered on the line at the offset and built perpendicular to it in
            // world units, then both ends are converted to pixels.
            esgPoint CenterPoint = Start.Project(offset, angle);
            esgPoint RightPoint;
            if (_rulerTicStyle == RulerTicStyles.Right)
                RightPoint = CenterPoint;
            else
                RightPoint = CenterPoint.Project(width, angle + 90);
            esgPoint LeftPoint;
            if (_rulerTicStyle == RulerTicStyles.Left)
                LeftPoint = CenterPoint;
            else
                LeftPoint = CenterPoint.Project(width, angle - 90);
            dc.DrawLine(GetDrawLineStyle(Surface), Surface.TransWorldToView(RightPoint), Surface.TransWorldToView(LeftPoint));
		}

		public override string GeometryTypeName
		{
			get
			{
				return "RulerLine";
			}
		}

		public override Bitmap GeometryGlyph
		{
			get
			{
				return T.tbbToolDrawSymbol;
			}
		}

		public RulerTicStyles RulerTicStyle
		{
			get
			{
				return _rulerTicStyle;
			}
			set
			{
				_rulerTicStyle = value;
			}
		}

		public float MajorTick
		{
			get
			{
				return _majorTick;
			}
			set
			{
				_majorTick = value;
			}
		}

		public float MinorTick
		{
			get
			{
				return _minorTick;
			}
			set
			{
				_minorTick = value;
			}
		}

		private RectangleF MBR()
		{
			PointF ptStart = (PointF)Start;
			// A square with side twice the line length, centered on Start, so it covers the line
			// at any angle.
			float Length = (float)((double)this.Length * 2.0);
			return new RectangleF(ptStart.X - Length / 2f, ptStart.Y - Length / 2f, Length, Length);
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			base.XMLNodeSave(Node);
			Node.AddAttribute("MajorTick", _majorTick);
			Node.AddAttribute("MinorTick", _minorTick);
			Node.AddAttribute("TicStyle", (int)_rulerTicStyle);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			base.XMLNodeLoad(Node);
			// Missing attributes load as 1 for both spacings and as style 0.
			_minorTick = Node.GetFloat("MinorTick", 1f);
			_majorTick = Node.GetFloat("MajorTick", 1f);
			_rulerTicStyle = (RulerTicStyles)Node.GetInt("TicStyle", 0);
		}

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			// Only another ruler line can be a duplicate; the geometry comparison itself is left
			// to the base line.
			if (!(Compare is esgRulerLine))
			{
				return false;
			}
			return base.IsGeometryDuplicate(Compare);
		}
	}
}
