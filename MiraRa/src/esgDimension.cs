using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A linear dimension of the distance from Start to End. The bar runs parallel to Start-End at
    /// BarHeight, measured to the left of the Start to End direction (a negative BarHeight puts it
    /// on the right); extension lines join the measured points to the bar, which carries arrowheads
    /// at both ends and the measured value as its label.
    /// Handles: 1 is Start, 2 is End, 3 is the middle of the bar.
    /// </summary>
    public class esgDimension : esgLine, IGeometryText, IDimensionCaption, IEditableText
    {
        public enum TextPositions
        {
            Center,
            CenterRight,
            Left,
            Right,
            Before,
            Outside
        }

        // FIELDS ===============================

        private double _BarHeight;
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 0.8f;
        private float _LineScale = 1;
        public string _Text = "";
        private string _strLegendId = "";

        public TextPositions TextPosition = TextPositions.Center;
        /// <summary>
        /// When true the label is drawn across the bar; when false it sits beside the bar, on the
        /// side away from the measured points.
        /// </summary>
        public bool TextOnBar = true;
        /// <summary>
        /// Shows the value without its unit.
        /// </summary>
        public bool SuppressUnit = false;
        /// <summary>
        /// Shows the value with the opposite sign; the geometry is unchanged.
        /// </summary>
        public bool NegativeValue = false;
        /// <summary>
        /// A value shown in place of the measured length; NaN shows the length.
        /// </summary>
        public float OverrideLength = float.NaN;
        public bool ShowStartHandle = true;

        // CONSTRUCTORS ==============================

        public esgDimension()
        {
            LineColor = Color.Green;
            CanRayTrace = false;
        }

        public esgDimension(esgPoint Start, esgPoint End, double BarHeight = 0.0, float TextScale = 0.8f, string Text = "")
            : base(Start, End, GeometryCategories.None)
        {
            LineColor = Color.Green;
            CanRayTrace = false;
            _BarHeight = BarHeight;
            _TextScale = TextScale;
            _Text = Text;
        }

        public esgDimension(double StartX, double StartY, double EndX, double EndY, float TextScale = 0.8f, string Text = "")
            : this(new esgPoint(StartX, StartY, PointTypes.Vertex), new esgPoint(EndX, EndY, PointTypes.Vertex), 0.0, TextScale, Text)
        {
        }

        public esgDimension(Pen Line, Color TextColor, esgPoint Start, esgPoint End, double BarHeight, float TextScale)
            : this(Start, End, BarHeight, TextScale, "")
        {
            LineStyle = Line;
            _TextColor = TextColor;
        }

        // PROPERTIES ===================

        /// <summary>
        /// The measured line; it is the dimension itself, so setting its ends moves the dimension.
        /// </summary>
        public esgLine Line => this;

        public double BarHeight
        {
            get { return _BarHeight; }
            set { _BarHeight = value; }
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

        public float LineScale
        {
            get { return _LineScale; }
            set { _LineScale = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public string LegendID
        {
            get { return _strLegendId; }
            set { _strLegendId = value; }
        }

        public override string GeometryTypeName
        {
            get { return "Dimension"; }
        }

        /// <summary>
        /// The value the label shows: the override when set, else the length, negated on request.
        /// </summary>
        public double DisplayValue
        {
            get
            {
                double value = float.IsNaN(OverrideLength) ? Length : OverrideLength;
                if (NegativeValue) { value = -value; }
                return value;
            }
        }

        // GEOMETRY =============================

        /// <summary>
        /// The dimension bar: Start-End moved sideways by BarHeight.
        /// </summary>
        public esgLine HandleLine()
        {
            // ParallelLine offsets to the right of the direction, BarHeight is taken to the left.
            return ParallelLine(-_BarHeight);
        }

        public override esgPoint[] BoundingPoints()
        {
            esgLine bar = HandleLine();
            return new esgPoint[] { Start, End, bar.Start, bar.End };
        }

        public override esgLine[] Lines()
        {
            // A dimension is an annotation; it offers no lines to the tools that walk geometry.
            return new esgLine[0];
        }

        // HANDLES ===============================

        public override int HandleCount
        {
            get { return 3; }
        }

        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
            switch (handleNumber)
            {
                case 1:
                    return Start;
                case 2:
                    return End;
                case 3:
                    return HandleLine().Center;
                default:
                    return new esgPoint(Start.X, Start.Y, PointTypes.Vertex);
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            if (handleNumber == 3) { return Cursors.UpArrow; }
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    Start = point;
                    break;
                case 2:
                    End = point;
                    break;
                case 3:
                    // The bar follows the point: its signed distance from Start-End, positive on the
                    // left of the direction. A zero-length dimension keeps its bar.
                    double length = Length;
                    if (length > 0)
                    {
                        double dx = End.X - Start.X;
                        double dy = End.Y - Start.Y;
                        _BarHeight = (dx * (point.Y - Start.Y) - dy * (point.X - Start.X)) / length;
                    }
                    break;
            }
            DoUpdateDynamics(Surface);
            Invalidate();
        }

        // DRAW ===============================

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // A zero-length dimension has no direction, so nothing is drawn.
            if (Start == End) { return; }

            esgLine bar = HandleLine();
            // The extension lines reach one unit past the bar, on the side of the bar.
            double overshoot = _BarHeight == 0 ? 0 : Math.Sign(_BarHeight);
            esgLine barOut = ParallelLine(-(_BarHeight + overshoot));
            esgLine ext1 = new esgLine(Start, barOut.Start, GeometryCategories.None);
            esgLine ext2 = new esgLine(End, barOut.End, GeometryCategories.None);

            Pen pen = GetDrawLineStyle(Surface);
            if (_BarHeight != 0)
            {
                if (ShowStartHandle)
                {
                    if (_Hilighted) { dc.DrawLine(HilightPen, Surface.TransWorldToView(ext1.Start), Surface.TransWorldToView(ext1.End)); }
                    dc.DrawLine(pen, Surface.TransWorldToView(ext1.Start), Surface.TransWorldToView(ext1.End));
                }
                if (_Hilighted) { dc.DrawLine(HilightPen, Surface.TransWorldToView(ext2.Start), Surface.TransWorldToView(ext2.End)); }
                dc.DrawLine(pen, Surface.TransWorldToView(ext2.Start), Surface.TransWorldToView(ext2.End));
            }

            // Pixels per world unit, so arrowheads and text keep a fixed world size at every zoom.
            float factor = (float)Surface.ScaleFactor;
            using (Pen barPen = (Pen)pen.Clone())
            {
                float size = factor * 0.8f * LineScale;
                if (Length < 1)
                {
                    // On short dimensions the arrowheads are made half size so they do not cover
                    // the bar.
                    size = size / 2;
                }
                barPen.CustomStartCap = new AdjustableArrowCap(size, size, false);
                barPen.CustomEndCap = new AdjustableArrowCap(size, size, false);
                if (_Hilighted) { dc.DrawLine(HilightPen, Surface.TransWorldToView(bar.Start), Surface.TransWorldToView(bar.End)); }
                dc.DrawLine(barPen, Surface.TransWorldToView(bar.Start), Surface.TransWorldToView(bar.End));
            }

            DrawLabel(Surface, dc, bar, factor);
        }

        private void DrawLabel(RenderSurface Surface, Graphics dc, esgLine bar, float factor)
        {
            string strText = LegendID.Length > 0 ? LegendID : _Text + FormatValue(Surface);
            if (strText.Length == 0) { return; }

            using (Font f = new Font("Arial Unicode MS", factor * TextScale * 3 * Surface.TextScale, GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(TextColor))
            {
                SizeF tSize = dc.MeasureString(strText, f);
                double textWidth = tSize.Width / factor;
                double textHeight = tSize.Height / factor;
                double gap = 0.5;

                // The label turns with the bar but never reads upside down.
                double angle = bar.Angle;
                bool turned = angle > 90 && angle <= 270;
                double textAngle = turned ? angle - 180 : angle;
                // The direction, in the turned label's frame, of the bar start and of the side away
                // from the measured points.
                double alongSign = turned ? -1 : 1;
                double outAngle = bar.Angle + (_BarHeight < 0 ? -90 : 90);

                esgPoint anchor = bar.Center;
                TextAlignmentEnum alignment = TextAlignmentEnum.CC;
                switch (TextPosition)
                {
                    case TextPositions.Left:
                    case TextPositions.Right:
                        // Level text beside the middle of the bar.
                        textAngle = 0;
                        anchor = bar.Center.Project(gap, TextPosition == TextPositions.Left ? 180 : 0);
                        alignment = TextPosition == TextPositions.Left ? TextAlignmentEnum.CR : TextAlignmentEnum.CL;
                        break;
                    case TextPositions.CenterRight:
                        alignment = alongSign > 0 ? TextAlignmentEnum.CL : TextAlignmentEnum.CR;
                        break;
                    case TextPositions.Before:
                        anchor = bar.Start.Project(gap, bar.Angle + 180);
                        alignment = alongSign > 0 ? TextAlignmentEnum.CR : TextAlignmentEnum.CL;
                        break;
                    case TextPositions.Outside:
                        anchor = bar.Center.Project(textHeight / 2 + gap, outAngle);
                        break;
                    default:
                        if (!TextOnBar)
                        {
                            anchor = bar.Center.Project(textHeight / 2 + gap / 2, outAngle);
                        }
                        break;
                }

                esgMath.SetStringFormatAlignment(format, alignment);

                // The transform is saved before translating and rotating and restored afterwards,
                // so later drawing is unaffected.
                Matrix matrix = dc.Transform;
                PointF pt = Surface.TransWorldToView(anchor);
                dc.TranslateTransform(pt.X, pt.Y);
                dc.RotateTransform((float)-textAngle);

                if (FillStyle != null)
                {
                    // A rectangle around the label masks the bar behind it.
                    float left = format.Alignment == StringAlignment.Near ? 0 : format.Alignment == StringAlignment.Center ? -tSize.Width / 2f : -tSize.Width;
                    dc.FillRectangle(FillStyle, new RectangleF(left, -tSize.Height / 2f, tSize.Width, tSize.Height));
                }
                dc.DrawString(strText, f, brush, 0, 0, format);
                dc.ResetTransform();
                dc.Transform = matrix;
            }
        }

        private string FormatValue(RenderSurface Surface)
        {
            string value = Surface.GetDimensionFormat((float)DisplayValue);
            if (SuppressUnit)
            {
                value = value.Replace(" mm", "").Replace("\"", "");
            }
            return value;
        }

        // Find the location of the hit region
        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
            esgLine bar = HandleLine();
            AreaPath = new GraphicsPath();
            AreaPath.AddLine(Surface.TransWorldToView(Start), Surface.TransWorldToView(bar.Start));
            AreaPath.AddLine(Surface.TransWorldToView(bar.Start), Surface.TransWorldToView(bar.End));
            AreaPath.AddLine(Surface.TransWorldToView(bar.End), Surface.TransWorldToView(End));

            // Widen can throw on degenerate paths, such as a zero-length dimension; the narrow
            // path is then used.
            try
            {
                AreaPath.Widen(AreaPen);
            }
            catch
            { }

            AreaRegion = new Region(AreaPath);
        }

        public string DimensionCaption(RenderSurface Surface)
        {
            float l = (float)DisplayValue;
            return string.Format(RenderPreferences.DimensionFormat, l, l * 0.0393700787);
        }

        // COPY ==================================

        public override esgGraphic Clone()
        {
            esgDimension c = new esgDimension();
            c.Copy(this);
            return c;
        }

        public void Copy(esgDimension Source)
        {
            base.Copy(Source);
            _BarHeight = Source._BarHeight;
            _TextColor = Source._TextColor;
            _TextScale = Source._TextScale;
            _LineScale = Source._LineScale;
            _Text = Source._Text;
            LegendID = Source.LegendID;
            TextPosition = Source.TextPosition;
            TextOnBar = Source.TextOnBar;
            SuppressUnit = Source.SuppressUnit;
            NegativeValue = Source.NegativeValue;
            OverrideLength = Source.OverrideLength;
            ShowStartHandle = Source.ShowStartHandle;
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            if (!(Compare is esgDimension)) { return false; }
            esgDimension d = (esgDimension)Compare;
            return Start == d.Start && End == d.End && _BarHeight == d._BarHeight;
        }

        // XML ==================================

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("BarHeight", _BarHeight);
            Node.AddAttribute("TextScale", _TextScale);
            Node.AddAttribute("LineScale", _LineScale);
            Node.AddAttribute("TextColor", _TextColor);
            Node.AddAttribute("Text", _Text);
            Node.AddAttribute("LegendID", LegendID);
            Node.AddAttribute("TextPosition", (int)TextPosition);
            Node.AddAttribute("TextOnBar", TextOnBar);
            Node.AddAttribute("SuppressUnit", SuppressUnit);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            _BarHeight = Node.GetAttributeDouble("BarHeight", 0);
            _TextScale = Node.GetAttributeFloat("TextScale", 0.8f);
            _LineScale = Node.GetAttributeFloat("LineScale", 1f);
            _TextColor = Node.GetAttributeColor("TextColor");
            _Text = Node.GetAttribute("Text");
            LegendID = Node.GetAttribute("LegendID");
            TextPosition = (TextPositions)Node.GetAttributeInt("TextPosition", 0);
            TextOnBar = Node.GetAttributeBool("TextOnBar", true);
            SuppressUnit = Node.GetAttributeBool("SuppressUnit", false);
        }
    }
}
