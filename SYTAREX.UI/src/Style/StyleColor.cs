using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Popups;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// What a colour picker calls back while its palette is open: a colour was picked
    /// (ColorChanged), the pointer shows one (ColorPreview) or left the palette (ColorReset), or
    /// the alpha slider moved (AlphaChanged).
    /// </summary>
    public interface IColorPicker
    {
        void ColorChanged();
        void ColorReset();
        void ColorPreview();
        void AlphaChanged();
    }

    /// <summary>
    /// A colour box: shows the colour as a swatch, opens the colour palette on a click and
    /// raises Changed when the palette closes. Colours shown while the pointer moves over the
    /// palette are previews; only a picked colour stays.
    /// </summary>
    [DefaultEvent("Changed")]
    public class StyleColor : Control, IColorPicker
    {
        public enum ColorPreviewStyles { Default, Swatch, Full }

        private Color _color = Color.Black;
        private Color _oldColor;
        private bool _showAlpha;
        private bool _showNone;
        private ColorPreviewStyles _previewStyle = ColorPreviewStyles.Default;
        private Bitmap _glyph;
        private sytarexColorPickerPalette _palette;
        private Popup _popup;

        public event EventHandler Changed;

        public StyleColor() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            MinimumSize = new Size(24, 15);
            MaximumSize = new Size(136, 15);
            Size = new Size(50, 15);
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                Invalidate();
            }
        }

        public bool ShowAlpha
        {
            get { return _showAlpha; }
            set
            {
                _showAlpha = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Offers "none" (Color.Empty) in the palette.
        /// </summary>
        public bool ShowNone
        {
            get { return _showNone; }
            set { _showNone = value; }
        }

        /// <summary>
        /// Default draws the swatch after the glyph, Swatch only the swatch, Full fills the whole
        /// box with the colour.
        /// </summary>
        public ColorPreviewStyles PreviewStyle
        {
            get { return _previewStyle; }
            set
            {
                _previewStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Picture in front of the swatch.
        /// </summary>
        public Bitmap Glyph
        {
            get { return _glyph; }
            set
            {
                _glyph = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle box = new Rectangle(0, 0, Width - 1, Height - 1);
            if (_previewStyle == ColorPreviewStyles.Full)
            {
                PaintSwatch(g, box);
                g.DrawRectangle(Enabled ? Pens.DimGray : Pens.Silver, box);
                return;
            }
            if (_glyph != null && _previewStyle == ColorPreviewStyles.Default)
            {
                if (Enabled)
                    g.DrawImage(_glyph, 0, (Height - _glyph.Height) / 2);
                else
                    ControlPaint.DrawImageDisabled(g, _glyph, 0, (Height - _glyph.Height) / 2, Color.Transparent);
                box.X += _glyph.Width + 2;
                box.Width -= _glyph.Width + 2;
            }
            g.DrawBox(box, Color.White, Enabled ? Color.DimGray : Color.Silver, 2f, 1f);
            Rectangle swatch = box;
            swatch.Inflate(-2, -2);
            // The drop arrow takes the right end of the box.
            swatch.Width -= 9;
            if (Enabled)
            {
                PaintSwatch(g, swatch);
                g.DrawRectangle(Pens.SlateGray, swatch);
            }
            int cx = box.Right - 5;
            int cy = box.Y + box.Height / 2;
            g.FillPolygon(Enabled ? Brushes.Black : Brushes.DimGray, new[] { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) });
        }

        /// <summary>
        /// Empty (none) is drawn as a cross; with ShowAlpha the left half shows the colour opaque
        /// and the right half over a checker pattern.
        /// </summary>
        private void PaintSwatch(Graphics g, Rectangle r)
        {
            if (r.Width < 1 || r.Height < 1)
            {
                return;
            }
            if (_color == Color.Empty)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(Pens.Black, r.Left, r.Top, r.Right, r.Bottom);
                g.DrawLine(Pens.Black, r.Left, r.Bottom, r.Right, r.Top);
                g.SmoothingMode = SmoothingMode.Default;
                return;
            }
            if (_showAlpha && _color.A < 255)
            {
                using (var checker = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Silver, Color.White))
                using (var brush = new SolidBrush(_color))
                using (var opaque = new SolidBrush(Color.FromArgb(255, _color)))
                {
                    g.FillRectangle(checker, r);
                    g.FillRectangle(brush, r);
                    g.FillRectangle(opaque, new Rectangle(r.X, r.Y, r.Width / 2, r.Height));
                }
                return;
            }
            using (var brush = new SolidBrush(Color.FromArgb(255, _color)))
            {
                g.FillRectangle(brush, r);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!Enabled)
            {
                return;
            }
            if (_palette == null)
            {
                _palette = new sytarexColorPickerPalette(this);
                _popup = new Popup(_palette);
                _popup.Closed += Popup_Closed;
            }
            _oldColor = _color;
            _palette.PreviewColor = _color;
            _palette.ShowAlpha = _showAlpha;
            _palette.ShowNone = _showNone;
            _palette.Alpha.Value = _color == Color.Empty ? 0 : 255 - _color.A;
            // Same heights as the tool strip colour picker: 103, plus 15 for the alpha row and 13
            // for the None row.
            int height = 103;
            if (_showAlpha)
                height += 15;
            if (_showNone)
                height += 13;
            _palette.Size = _palette.MinimumSize = _palette.MaximumSize = new Size(_palette.Width, height);
            _popup.ResizeContents();
            _popup.ShowBelow(this);
        }

        /// <summary>
        /// Previews are dropped: the colour goes back to the last committed one. Changed is
        /// raised on every close, as the tool strip colour picker does.
        /// </summary>
        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _color = _oldColor;
            Invalidate();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        #region IColorPicker

        public void ColorChanged()
        {
            _oldColor = _palette.PreviewColor;
        }

        public void ColorReset()
        {
            _color = _oldColor;
            Invalidate();
        }

        public void ColorPreview()
        {
            _color = _palette.PreviewColor;
            Invalidate();
        }

        public void AlphaChanged()
        {
            _color = _oldColor = Color.FromArgb(_palette.PreviewColor.A, _oldColor);
            Invalidate();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_palette != null)
                {
                    _palette._Parent = null;
                    _palette.Dispose();
                }
                _popup?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A 3 by 3 anchor picker: Alignment is the picked point of a box, Changed is raised when
    /// the user picks another.
    /// </summary>
    [DefaultEvent("Changed")]
    public class StyleAlignment : Control
    {
        public enum StyleAlignments
        {
            TopLeft,
            TopCenter,
            TopRight,
            CenterLeft,
            CenterCenter,
            CenterRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        private StyleAlignments _alignment = StyleAlignments.CenterCenter;

        public event EventHandler Changed;

        public StyleAlignment() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(36, 36);
        }

        public StyleAlignments Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                Invalidate();
            }
        }

        private Rectangle CellRect(int index)
        {
            int w = (Width - 1) / 3;
            int h = (Height - 1) / 3;
            return new Rectangle((index % 3) * w, (index / 3) * h, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < 9; i++)
            {
                Rectangle cell = CellRect(i);
                Rectangle dot = new Rectangle(cell.X + cell.Width / 2 - 3, cell.Y + cell.Height / 2 - 3, 6, 6);
                if (i == (int)_alignment)
                {
                    g.FillEllipse(Enabled ? Brushes.RoyalBlue : Brushes.DarkGray, dot);
                }
                g.DrawEllipse(Enabled ? Pens.DimGray : Pens.Silver, dot);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!Enabled)
            {
                return;
            }
            for (int i = 0; i < 9; i++)
            {
                if (CellRect(i).Contains(e.Location))
                {
                    if ((StyleAlignments)i != _alignment)
                    {
                        Alignment = (StyleAlignments)i;
                        Changed?.Invoke(this, EventArgs.Empty);
                    }
                    return;
                }
            }
        }
    }
}
