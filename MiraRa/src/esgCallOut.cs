using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A label with a leader: an arrowed line from Start (the point pointed at) to End, where the
    /// text stands. The text runs away from the leader, to the right when End lies right of Start
    /// and to the left otherwise; ShowDivider draws a short bar under the text where the leader
    /// meets it.
    /// </summary>
    public class esgCallOut : esgLine, IGeometryText, IEditableText
    {
        protected Color _TextColor = Color.Green;
        protected float _TextScale = 0.8f;
        public string _Text = "";
        public bool ShowDivider = true;

        public esgCallOut()
        {
            LineColor = Color.Green;
            CanRayTrace = false;
        }

        public esgCallOut(esgPoint Start, esgPoint End, string Text) : base(Start, End, GeometryCategories.None)
        {
            LineColor = Color.Green;
            CanRayTrace = false;
            _Text = Text;
        }

        public override string GeometryTypeName
        {
            get { return "CallOut"; }
        }

        public override Bitmap GeometryGlyph
        {
            get { return MiraRa.Properties.Resources.GeometriesDrawCallOut; }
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

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public override esgGraphic Clone()
        {
            // Copy(this) binds to the esgCallOut overload, which also copies the base members.
            esgCallOut c = new esgCallOut();
            c.Copy(this);
            return c;
        }

        public void Copy(esgCallOut Source)
        {
            base.Copy(Source);
            _TextColor = Source._TextColor;
            _TextScale = Source._TextScale;
            _Text = Source._Text;
            ShowDivider = Source.ShowDivider;
        }

        public override esgLine[] Lines()
        {
            // No lines are offered, so code that gathers Lines() from graphics leaves the callout
            // out.
            return new esgLine[0];
        }

        private Font TextFont(RenderSurface Surface)
        {
            // The pixel size follows the zoom. ScaleFactor 10, TextScale 0.8 and surface TextScale
            // 1 give 10 * 0.8 * 3 * 1 = 24 px.
            return new Font("Arial Unicode MS", (float)Surface.ScaleFactor * _TextScale * 3 * Surface.TextScale, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The view rectangle the text takes, beside End.
        /// </summary>
        public Rectangle GetTextBoundingRectangle(RenderSurface Surface, Graphics dc)
        {
            PointF end = Surface.TransWorldToView(End);
            using (Font f = TextFont(Surface))
            {
                // Empty text is measured as a space, so the box keeps one line's height for the
                // fill and divider.
                SizeF size = dc.MeasureString(_Text.Length > 0 ? _Text : " ", f);
                // The text runs right from End when End lies right of Start, and otherwise ends at
                // End. Equal X counts as left.
                float left = Start.X < End.X ? end.X : end.X - size.Width;
                // The box's bottom is at End's height, so the text sits above the point and the
                // divider passes through End.
                return new Rectangle((int)left, (int)(end.Y - size.Height), (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
            }
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF start = Surface.TransWorldToView(Start);
            PointF end = Surface.TransWorldToView(End);
            Pen pen = GetDrawLineStyle(Surface);
            // The highlight is drawn first, so the leader lies over it.
            if (_Hilighted) { dc.DrawLine(HilightPen, start, end); }
            // A clone carries the arrow cap, so the style pen stays capless for the divider below.
            using (Pen leader = (Pen)pen.Clone())
            {
                float size = (float)Surface.ScaleFactor * 0.8f;
                // The start cap puts the arrow at Start, the point labelled, and its size grows
                // with the zoom.
                leader.CustomStartCap = new AdjustableArrowCap(size, size, false);
                dc.DrawLine(leader, start, end);
            }

            Rectangle textRect = GetTextBoundingRectangle(Surface, dc);
            // The fill is drawn before the text, so it stays behind it.
            if (FillStyle != null)
            {
                dc.FillRectangle(GetDrawFillStyle(Surface), textRect);
            }
            if (ShowDivider)
            {
                dc.DrawLine(pen, textRect.Left, textRect.Bottom, textRect.Right, textRect.Bottom);
            }
            using (Font f = TextFont(Surface))
            using (SolidBrush brush = new SolidBrush(_TextColor))
            {
                dc.DrawString(_Text, f, brush, textRect.Left, textRect.Top);
            }
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Text", _Text);
            Node.AddAttribute("Scale", _TextScale);
            Node.AddAttribute("TextColor", _TextColor);
            Node.AddAttribute("ShowDivider", ShowDivider);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            // A missing Text attribute reads as an empty string, never null.
            _Text = Node.GetAttribute("Text");
            // The defaults match the field initialisers, so a file without these attributes loads
            // as a new callout would.
            _TextScale = Node.GetAttributeFloat("Scale", 0.8f);
            _TextColor = Node.GetAttributeColor("TextColor");
            ShowDivider = Node.GetAttributeBool("ShowDivider", true);
        }
    }
}
