/*
 * Paints a rounded badge in two layers, a BorderColor shape and a smaller fill shape inset by
 * BorderSize, then any text centred on top. Each appearance setter repaints at once. Mouse enter
 * and leave track whether the pointer is over the control, which changes the fill only when
 * HotTracking is on, and a disabled badge is always filled Gainsboro.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A small rounded status badge: ButtonColor fill inside a BorderColor ring, with optional
    /// centred text. With HotTracking it lightens under the pointer.
    /// </summary>
    public class BadgeButton : Control
    {
        private Color _buttonColor = Color.Red;
        private Color _borderColor = Color.Silver;
        private int _borderSize = 2;
        private int _cornerRadius = 3;
        private bool _hotTracking;
        private bool _mouseOver;

        public BadgeButton() : base()
        {
            // SupportsTransparentBackColor must be set before the transparent BackColor below is
            // assigned; the buffering flags keep repaints from flickering.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Size = new Size(16, 16);
        }

        public Color ButtonColor
        {
            get { return _buttonColor; }
            set
            {
                _buttonColor = value;
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public int BorderSize
        {
            get { return _borderSize; }
            set
            {
                _borderSize = Math.Max(0, value);
                Invalidate();
            }
        }

        public int CornerRadius
        {
            get { return _cornerRadius; }
            set
            {
                _cornerRadius = Math.Max(0, value);
                Invalidate();
            }
        }

        public bool HotTracking
        {
            get { return _hotTracking; }
            set { _hotTracking = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // One pixel less than the size keeps the anti-aliased right and bottom edges inside
            // the control.
            Rectangle outer = new Rectangle(0, 0, Width - 1, Height - 1);
            Color fill = _hotTracking && _mouseOver ? ControlPaint.Light(_buttonColor) : _buttonColor;
            if (!Enabled)
            {
                fill = Color.Gainsboro;
            }
            // The ring is a full filled shape, and the face painted over it leaves only a band
            // BorderSize wide. Its radius is larger by BorderSize so it follows the face's
            // corners.
            using (GraphicsPath ring = GraphicsExtenders.GetRoundedRect(outer, _cornerRadius + _borderSize))
            using (var brush = new SolidBrush(_borderColor))
            {
                g.FillPath(brush, ring);
            }
            Rectangle inner = outer;
            // For the default 16 × 16 badge with border 2 and corner 3, the outer shape is
            // 0,0,15,15 with radius 5 and the face is 2,2,11,11 with radius 3.
            inner.Inflate(-_borderSize, -_borderSize);
            // A border of half the size or more leaves no face, so only the ring is drawn: border
            // 8 on 16 pixels gives a width of -1.
            if (inner.Width > 0 && inner.Height > 0)
            {
                using (GraphicsPath face = GraphicsExtenders.GetRoundedRect(inner, _cornerRadius))
                using (var brush = new SolidBrush(fill))
                {
                    g.FillPath(brush, face);
                }
            }
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(g, Text, Font, outer, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseOver = true;
            // The flag is kept even without hot tracking, but a repaint is needed only when it
            // changes the fill.
            if (_hotTracking)
                Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOver = false;
            if (_hotTracking)
                Invalidate();
        }
    }
}
