/*
 * Draws an arc dimension from the centre, radius and start and end angles held by the esgArcCenter
 * base. The drawing is made of two radial extension lines, an arc with arrowheads at both ends
 * offset by HandleHeight / 2, and a length label rotated to follow the arc. The label is the
 * prefix Text plus the formatted arc length unless OverrideLabel or LegendID replaces it.
 * esgArc3ptDimension builds one of these on each draw to do its painting. The class also carries
 * its own copy, XML and duplicate logic, plus two helpers that flip the direction or swap the
 * angles.
 */
using System.Drawing;
using MiraRa.Properties;
using SYTAREX.Services;
using System.Xml;

namespace MiraRa
{
    public class esgArcDimension: esgArcCenter, IDimensionCaption
    {
        // FIELDS ===============================

        public bool HideEndHandle = false;
        public bool HideStartHandle = false;
        /// <summary>
        /// When set, the label shows the length with its sign flipped.
        /// </summary>
        public bool NegativeValue = false;


        public TextAlignmentEnum Alignment = TextAlignmentEnum.CC;
        public double HandleHeight = 10.0;
        public string OverrideLabel = "";
        public string Text = "";
        public Color TextColor = Color.Green;
        /// <summary>
        /// Multiplied by 3 and by the surface's text scale to give the font size.
        /// </summary>
        public float TextScale = 1.0f;

        private string _strLegendId = "";

        // CONSTRUCTORS ==============================

        public esgArcDimension(Pen Line, esgPoint Center, double Radius, double AngleStart, double AngleEnd, MathUtils.ArcDirections Direction)
            : base(Line, Center, Radius, AngleStart, AngleEnd, Direction)
        {
            this.CanRayTrace = false;
        }

        public esgArcDimension(esgPoint Center, double Radius, double AngleStart, double AngleEnd, MathUtils.ArcDirections Direction)
            : base(Center, Radius, AngleStart, AngleEnd, Direction)
        {
            this.CanRayTrace = false;
        }

        public esgArcDimension(esgPoint Center, esgPoint Start, esgPoint End)
            : base(Center, Start, End)
        {
            this.CanRayTrace = false;
        }

        public esgArcDimension(Pen Line, Color textColor, esgPoint Center, esgPoint Start, esgPoint End)
            : base(Line, Center, Start, End)
        {
            this.CanRayTrace = false;
            this.TextColor = textColor;
        }

        // PROPERTIES ===================

        // DRAW

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // A zero-length arc draws nothing at all.
            if (this.Start == this.End) { return; }

            // The extension lines overshoot the dimension arc by 2 world units on whichever side
            // HandleHeight puts it: Radius 50 and HandleHeight 10 give a line from 50 to 57, and
            // HandleHeight -10 gives one from 50 to 43.
            int ext = 2;
            if (HandleHeight < 0) { ext = -ext; }
            esgLine l1 = new esgLine(Center.Project(Radius, AngleStart, PointTypes.Vertex), Center.Project(Radius + HandleHeight / 2.0 + ext, AngleStart, PointTypes.Vertex), GeometryCategories.None);
            esgLine l2 = new esgLine(Center.Project(Radius, AngleEnd, PointTypes.Vertex), Center.Project(Radius + HandleHeight / 2.0 + ext, AngleEnd, PointTypes.Vertex), GeometryCategories.None);
            if (!HideStartHandle)
            {
                // The highlight pen is drawn first, so the normal line lies on top of it.
                if (this._Hilighted) { dc.DrawLine(this.HilightPen, Surface.TransWorldToView(l1.Start), Surface.TransWorldToView(l1.End)); }
                dc.DrawLine(LineStyle, Surface.TransWorldToView(l1.Start), Surface.TransWorldToView(l1.End));
            }
            if (!HideEndHandle)
            {
                if (this._Hilighted) { dc.DrawLine(this.HilightPen, Surface.TransWorldToView(l2.Start), Surface.TransWorldToView(l2.End)); }
                dc.DrawLine(LineStyle, Surface.TransWorldToView(l2.Start), Surface.TransWorldToView(l2.End));
            }

            esgPoint center = (esgPoint)Surface.TransWorldToView(this.Center);
            float r = (float)Surface.TransWorldToView(Radius + HandleHeight / 2.0);
            Rectangle rect = new Rectangle((int)(center.X - r), (int)(center.Y - r), (int)(r * 2.0), (int)(r * 2.0));
            double angle;

            // Clockwise starts the GDI+ arc at AngleStart and any other direction at AngleEnd; 360
            // - angle then turns the anticlockwise angle into GDI+'s clockwise one.
            if (this.Direction == MathUtils.ArcDirections.Clockwise)
            {
                angle = AngleStart;
            }
            else
            {
                angle = AngleEnd;
            }
            angle = (float)MathUtils.Angles.FixAngle(360 - angle);

            esgRegion ext2 = Surface.Extents;
            // Ratio of surface width to visible world width, so the arrowheads and text grow and
            // shrink with zoom.
            float factor = (float)(Surface.Width / ext2.Width);
            float size = factor * 0.8f;
            // The arrow caps go on a clone so LineStyle itself keeps plain ends; the clone is
            // disposed when drawing ends.
            using (Pen p = (Pen)LineStyle.Clone())
            {
                p.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(size, size, false);
                p.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(size, size, false);
                if (this._Hilighted) { dc.DrawArc(HilightPen, rect, (float)angle, (float)Sweep); }
                dc.DrawArc(p, rect, (float)angle, (float)Sweep);
            }

            double l = this.Length;
            if (this.NegativeValue) { l = -l; }
            // LegendID takes precedence over OverrideLabel, which takes precedence over Text plus
            // the formatted length; with both LegendID and OverrideLabel set, the label is
            // LegendID.
            string strText = Text + RenderSurface.FormatDimension(l);
            if (this.OverrideLabel.Length > 0) { strText = OverrideLabel; }
            if (this.LegendID.Length > 0) { strText = LegendID; }
            float strScale = TextScale * 3;
            using (StringFormat format = new StringFormat())
            {

                esgMath.SetStringFormatAlignment(format, Alignment);

                // Font height in pixels is factor × TextScale × 3 × Surface.TextScale, so at 4
                // pixels per unit, TextScale 1 and surface scale 1 the text is 12 pixels high.
                Font f = new Font("Arial Unicode MS", factor * strScale * Surface.TextScale, GraphicsUnit.Pixel);
                SizeF tSize = dc.MeasureString(strText, f);
                // The label is anchored on the dimension arc at the arc's middle angle.
                System.Drawing.PointF pt = Surface.TransWorldToView(Center.Project(Radius + HandleHeight / 2.0, ArcCenterAngle, PointTypes.Vertex));
                // The current transform is kept so the translation and rotation below can be
                // undone once the label is drawn.
                System.Drawing.Drawing2D.Matrix matrix = dc.Transform;
                dc.TranslateTransform(pt.X, pt.Y);
                // a is the tangent direction at the label; for a from 90 to 270 a further 180
                // degrees is turned, e.g. ArcCenterAngle 270 gives a 180 and a rotation of -360,
                // the same as none.
                double a = ArcCenterAngle - 90;
                // An exact 270 rotates by 90, so an arc centre angle of 360 gets the same rotation
                // as 0, which reaches the last branch with a = -90.
                if (a == 270)
                {
                    dc.RotateTransform(90);
                }
                else if (a >= 90 && a <= 270)
                {
                    dc.RotateTransform((float)(-a - 180));
                }
                else
                {
                    dc.RotateTransform((float)-a);
                }

                // The fill box is the measured text size centred on the anchor point and is
                // painted before the string, so it sits behind it.
                if (this.FillStyle != null)
                {
                    RectangleF r2 = new RectangleF(-tSize.Width / 2.0f, -tSize.Height / 2.0f, tSize.Width, tSize.Height);
                    dc.FillRectangle(FillStyle, r2);
                }
                dc.DrawString(strText, f, new SolidBrush(TextColor), 0, 0, format);
                dc.ResetTransform();
                dc.Transform = matrix;
            }
        }

        // Type

        public override string GeometryTypeName
        {
            get { return "ActualArcDimension"; }
        }

        public new esgArcDimension CloneGeometry()
        {
            // Carries only the arc geometry; text and handle settings stay at their defaults,
            // unlike Clone.
            return new esgArcDimension(this.Center, this.Radius, this.AngleStart, this.AngleEnd, this.Direction);
        }

        public override esgGraphic Clone()
        {
            esgArcDimension c = new esgArcDimension(this.Center, this.Radius, this.AngleStart, this.AngleEnd, this.Direction);
            c.Copy(this);
            return c;
        }

        public void Copy(esgArcDimension Source)
        {
            this.Text = Source.Text;
            this.TextScale = Source.TextScale;
            this.TextColor = Source.TextColor;
            this.Alignment = Source.Alignment;
            this.HideEndHandle = Source.HideEndHandle;
            this.HideStartHandle = Source.HideStartHandle;
            this.HandleHeight = Source.HandleHeight;
            this.NegativeValue = Source.NegativeValue;
            this.LegendID = Source.LegendID;
            base.Copy(Source);
        }

        // XML ==================================

        public override void XMLNodeSave(System.Xml.XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Scale", this.TextScale);
            Node.AddAttribute("TextColor", this.TextColor);
            Node.AddAttribute("Text", this.Text);
        }

        public override void XMLNodeLoad(System.Xml.XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // A missing Scale attribute loads as 0, not as the field's initial 1.
            this.TextScale = Node.GetAttributeFloat("Scale", 0f);
            this.TextColor = Node.GetAttributeColor("TextColor");
            this.Text = Node.GetAttribute("Text");
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            if (!(Compare is esgArcDimension)) { return false; }
            // Requires the other graphic to be an esgArcDimension too, then leaves the comparison
            // to the base; text settings do not count.
            return base.IsGeometryDuplicate(Compare);
        }

        public void ReverseArcDirection()
        {
            if (this.Direction == MathUtils.ArcDirections.Clockwise)
            {
                Direction = MathUtils.ArcDirections.CounterClockwise;
            }
            else
            {
                Direction = MathUtils.ArcDirections.Clockwise;
            }
        }

        /// <summary>
        /// When Sweep is over 180, AngleStart and AngleEnd trade places and Direction is left as it
        /// is.
        /// </summary>
        public void EnsureLessOrEqualTo180()
        {
            if (Sweep > 180)
            {
                // switch angles
                double save = AngleStart;
                AngleStart = AngleEnd;
                AngleEnd = save;
            }
        }

        public string LegendID
        {
            get { return _strLegendId; }
            set { _strLegendId = value; }
        }

        public string DimensionCaption(RenderSurface Surface)
        {
            // The length and the length times 0.0393700787 fill placeholders 0 and 1 of the format
            // string.
            float l = Length;
            return string.Format(RenderPreferences.DimensionFormat, l, l * 0.0393700787);
        }
    }
}
