/*
 * Draws and edits a three-point arc dimension. The arc geometry and its height live in the
 * esgArc3pt base, and Draw hands CenterCircle, Start and End to a fresh esgArcDimension, which
 * paints the extension lines, the arrowed arc and the length label. HandleHeight sets how far past
 * the arc the dimension line sits, at Radius + HandleHeight / 2. The bounding points, handle 4,
 * the hit region and MoveHandleTo all work from that same offset. Text colour, scale and LegendID
 * are passed to the helper on each draw, and are also copied, saved, loaded and compared here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MiraRa.Properties;
using SYTAREX.Services;
using System.Xml;

namespace MiraRa
{
    public class esgArc3ptDimension: esgArc3pt, IGeometryText, IDimensionCaption
    {
        // FIELDS ===============================
        public double HandleHeight = 10;
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 0.75f;
        private string _strLegendId = "";

        // CONSTRUCTORS ==============================
        public esgArc3ptDimension()
            : base()
        {
            this.CanRayTrace = false;
        }

        // PROPERTIES ===================

        // DRAW

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // A new helper is built on every draw, so nothing set on it outlives this call; it
            // takes the circle centre and the arc's two end points.
            esgArcDimension dim = new esgArcDimension(CenterCircle, Start, End);
            dim.HandleHeight = HandleHeight;
            // esgArcCenter's Clockwise runs down from its start angle, as this arc's
            // CounterClockwise does, so the direction is handed over reversed.
            dim.Direction = ReverseArcDirection(ArcDirection);
            dim.FillStyle = Brushes.White;
            dim.LineStyle = new Pen(Color.Green);
            dim.TextScale = _TextScale;
            dim.TextColor = _TextColor;

            // Preserve important properties
            dim.FillStyle = new SolidBrush(Color.White);
            // These later assignments take effect over the ones above, so the helper draws with
            // this arc's own pen, its LegendID label and its highlight state.
            dim.LineStyle = this.LineStyle;
            dim.LegendID = this.LegendID;
            dim._Hilighted = _Hilighted;
            dim.Draw(Surface, dc);
            // When selected, the base arc itself is drawn too as a light grey dash-dot line; dash
            // and colour are set while a clone of the pen is in LineStyle, and the original pen
            // object is put back afterwards.
            if (this.Selected)
            {
                Pen p = this.LineStyle;
                this.LineStyle = (Pen)p.Clone();
                this.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                this.LineColor = Color.LightGray;
                base.Draw(Surface, dc);
                this.LineStyle = p;
            }
        }

        // Type

        public override string GeometryTypeName
        {
            get { return "ArcDimension"; }
        }

        public override System.Drawing.Bitmap GeometryGlyph
        {
            get { return MiraRa.Properties.Resources.GeometriesDrawArcDim; }
        }

        /// <summary>
        /// Returns a blank dimension with default fields, unlike Clone, which copies this one's
        /// values.
        /// </summary>
        public new esgArc3ptDimension CloneGeometry()
        {
            return new esgArc3ptDimension();
        }

        public override esgGraphic Clone()
        {
            esgArc3ptDimension c = new esgArc3ptDimension();
            c.Copy(this);
            return c;
        }

        /// <summary>
        /// Copies the dimension's own fields, then calls the base Copy for the inherited state.
        /// </summary>
        public void Copy(esgArc3ptDimension Source)
        {
            this.HandleHeight = Source.HandleHeight;
            this._TextColor = Source._TextColor;
            this._TextScale = Source._TextScale;
            this.LegendID = Source.LegendID;
            base.Copy(Source);
        }

        // GEOMETRY =============================

        public override esgPoint[] BoundingPoints()
        {
            // Five points enclose the drawing: the arc's two ends, the point at Height +
            // HandleHeight / 2 from Center on the side given by ArcDirection, and two points at
            // Radius + HandleHeight from the circle centre along the start and end angles; Radius
            // 50 and HandleHeight 10 put the last two at 60.
            esgPoint[] pts = new esgPoint[5];
            pts[0] = this.Start;
            pts[1] = this.End;
            pts[2] = this.Center.Project(this.Height + this.HandleHeight / 2.0, this.Angle + 90 * (int)ArcDirection, PointTypes.Vertex);
            esgPoint c = CenterCircle;
            double r = Radius + HandleHeight;
            pts[3] = c.Project(r, StartAngle, PointTypes.Vertex);
            pts[4] = c.Project(r, EndAngle, PointTypes.Vertex);
            return pts;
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

        // HANDLES ===============================

        public override int HandleCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Handles are numbered 1 to 4: the two arc ends, the height point on the arc's side, and a
        /// point half a HandleHeight further out that sets the dimension offset. Any other number
        /// returns a new point at Start.
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            double x = Start.X;
            double y = Start.Y;
            switch (handleNumber)
            {
                case 1:
                    return this.Start;
                case 2:
                    return esgMath.OffsetDistanceDegrees(this.Center, this.Height, Angle + 90 * (int)this.ArcDirection);
                case 3:
                    return this.End;
                case 4:
                    return esgMath.OffsetDistanceDegrees(this.Center, this.Height + this.HandleHeight / 2.0, Angle + 90 * (int)this.ArcDirection);
            }
            return new esgPoint(x, y, PointTypes.Vertex);
        }

        public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
        {
            // Handle 4 only changes the offset, so it gets a cursor of its own.
            if (handleNumber == 4) { return Cursors.UpArrow; }
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    this.Start = point;
                    break;
                case 2:
                    // Handle 2 sets both the height, as the distance from Center, and the side:
                    // PointOnSide returning 0 selects Clockwise, any other value CounterClockwise.
                    this.Height = esgMath.Distance(Center, point);
                    // which side are they on
                    if (this.PointOnSide(point) == 0)
                    {
                        this.ArcDirection = MathUtils.ArcDirections.Clockwise;
                    }
                    else { this.ArcDirection = MathUtils.ArcDirections.CounterClockwise; }
                    break;
                case 3:
                    this.End = point;
                    break;
                case 4:
                    // Inverts the Radius + HandleHeight / 2 offset so the dimension line lands
                    // under the mouse: with Radius 50 and the point 56 from the circle centre,
                    // HandleHeight becomes 12. A point inside the arc gives a negative value.
                    this.HandleHeight = (CenterCircle.Distance(point) - this.Radius) * 2.0;
                    break;
            }

            // Runs for every handle number, including ones the switch ignores.
            this.Invalidate();
        }

        // Region

        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            // Builds the clickable outline in view coordinates: the start extension line, the
            // dimension arc at Radius + HandleHeight / 2, then the end extension line, each
            // extension reaching 2 units past the dimension arc.
            this.AreaPath = new System.Drawing.Drawing2D.GraphicsPath();
            esgPoint c = this.CenterCircle;
            double sweep = this.Sweep;

            // DEFINE EXTENSION LINES
            esgLine l1 = Surface.TransWorldToView(new esgLine(c.Project(Radius, StartAngle, PointTypes.Vertex), c.Project(Radius + HandleHeight / 2.0 + 2, StartAngle, PointTypes.Vertex), GeometryCategories.None));
            esgLine l2 = Surface.TransWorldToView(new esgLine(c.Project(Radius, EndAngle, PointTypes.Vertex), c.Project(Radius + HandleHeight / 2.0 + 2, EndAngle, PointTypes.Vertex), GeometryCategories.None));
            AreaPath.AddLine((Point)l1.Start, (Point)l1.End);
            double angle;

            // The GDI+ arc starts at Start's angle for a CounterClockwise arc and at End's
            // otherwise, matching the reversed direction handed to esgArcDimension in Draw.
            if (this.ArcDirection == MathUtils.ArcDirections.CounterClockwise)
            {
                angle = c.Angle(this.Start);
            }
            else
            {
                angle = c.Angle(this.End);
            }

            c = (esgPoint)Surface.TransWorldToView(c);
            double r = Surface.TransWorldToView(Radius + HandleHeight / 2.0);
            // A square around the view-space centre with half-side r, since AddArc takes the
            // bounding rectangle of the full circle.
            RectangleF rect = new RectangleF((float)(c.X - r), (float)(c.Y - r), (float)(r * 2.0), (float)(r * 2.0));

            // A full turn or a collapsed rectangle adds no arc, leaving only the two extension
            // lines.
            if (sweep < 360 && rect.Width > 0 && rect.Height > 0)
            {
                // These angles count anticlockwise while GDI+ counts clockwise, so 30 degrees
                // becomes 330.
                angle = (float)MathUtils.Angles.FixAngle(360 - angle);
                AreaPath.AddArc(rect, (float)angle, (float)sweep);
            }

            // DEFINE EXTENSION LINES
            AreaPath.AddLine((Point)l2.Start, (Point)l2.End);

            // Without a fill the path is only thin lines, so it is widened by AreaPen to give it a
            // width the mouse can hit; if Widen throws, the unwidened path is kept.
            if (this.FillStyle == null)
            {
                try
                {
                    AreaPath.Widen(esgGraphic.AreaPen);
                }
                catch
                {
                }
            }

            AreaRegion = new Region(AreaPath);
        }

        // XML ==================================

        public override void XMLNodeSave(XmlElement Node)
        {
            // Base attributes are written first; the load defaults of 10 and 0.75 match the field
            // initialisers, so a node without these attributes loads with the values a new
            // dimension has.
            base.XMLNodeSave(Node);
            Node.AddAttribute("HandleHeight", HandleHeight);
            Node.AddAttribute("Scale", this._TextScale);
            Node.AddAttribute("TextColor", _TextColor);
            Node.AddAttribute("LegendID", LegendID);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);

            this.HandleHeight = Node.GetAttributeDouble("HandleHeight", 10);
            _TextScale = Node.GetAttributeFloat("Scale", 0.75f);
            _TextColor = Node.GetAttributeColor("TextColor");
            this.LegendID = Node.GetAttribute("LegendID");
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // Beyond the arc's ends, height and direction, only HandleHeight is compared; text
            // colour, scale and LegendID do not count.
            if (!(Compare is esgArc3ptDimension)) { return false; }
            esgArc3ptDimension g = (esgArc3ptDimension)Compare;
            return (Start == g.Start && End == g.End && Height == g.Height
                && ArcDirection == g.ArcDirection && HandleHeight == g.HandleHeight);
        }


        public string LegendID
        {
            get { return _strLegendId; }
            set { _strLegendId = value; }
        }

        // IDimensionGeometry

        public string DimensionCaption(RenderSurface Surface)
        {
            // The length and the length times 0.0393700787 fill placeholders 0 and 1 of
            // RenderPreferences.DimensionFormat.
            float l = Length;
            return string.Format(RenderPreferences.DimensionFormat, l, l * 0.0393700787);
        }

        public float Length
        {
            get
            {
                // Circumference scaled by the swept fraction of a turn: Radius 50 and Sweep 90
                // give 2π·50·0.25 ≈ 78.54. Radius is the arc's own, not the offset dimension
                // line's.
                return (float)(2.0 * Math.PI * this.Radius * (this.Sweep / 360.0));
            }
        }
    }
}
