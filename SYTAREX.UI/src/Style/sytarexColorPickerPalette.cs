/*
 * Draws an 8-row by 10-column grid of fixed swatches, with an optional transparency slider and
 * "None" row, and reports to the owning IColorPicker. The working colour is kept in _previewColor.
 * Hovering a swatch sets it and calls ColorPreview, and leaving the control calls ColorReset.
 * Clicking a swatch or "None" sets it, calls ColorChanged and closes a hosting ToolStripDropDown.
 * Each time a colour is formed, the slider value is inverted into its alpha. The control's size is
 * fixed in the constructor, and ShowAlpha and ShowNone only re-run LayoutRows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace SYTAREX.UI.Style
{
    /// <summary>
    /// The drop-down of the colour pickers: a grid of swatches, an optional transparency slider
    /// and an optional "None" row. Moving over a swatch previews it, a click picks it and closes
    /// the drop-down, leaving the grid takes the preview back.
    /// </summary>
    public class sytarexColorPickerPalette : UserControl
    {
        /// <summary>
        /// Swatch pitch in pixels, so GridRect is COLUMNS*CELL by ROWS*CELL, which is 120 by 96.
        /// </summary>
        private const int CELL = 12;
        private const int COLUMNS = 10;
        private const int ROWS = 8;
        private const int ALPHA_HEIGHT = 15;
        private const int NONE_HEIGHT = 13;

        /// <summary>
        /// Built once and shared by every palette. Index i sits at row i / COLUMNS, column i %
        /// COLUMNS.
        /// </summary>
        private static readonly Color[] Swatches = BuildSwatches();

        internal IColorPicker _Parent;
        private Color _previewColor = Color.Black;
        private bool _showAlpha;
        private bool _showNone;
        /// <summary>
        /// Index of the swatch under the mouse, or -1 for none. OnPaint outlines that swatch in
        /// black.
        /// </summary>
        private int _hotIndex = -1;

        /// <summary>
        /// Transparency slider: 0 is opaque, 255 fully transparent.
        /// </summary>
        public Slider Alpha { get; private set; }

        public sytarexColorPickerPalette(IColorPicker parent)
        {
            _Parent = parent;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.White;
            Alpha = new Slider();
            Alpha.Min = 0;
            Alpha.Max = 255;
            Alpha.Visible = false;
            Alpha.Change += Alpha_Change;
            Controls.Add(Alpha);
            // The width is the grid plus a 2-pixel margin on each side: 10*12+4 = 124.
            Size = new Size(COLUMNS * CELL + 4, 103);
        }

        /// <summary>
        /// Ten hues across, from light to dark down the rows, with a grey row on top.
        /// </summary>
        private static Color[] BuildSwatches()
        {
            var colors = new Color[COLUMNS * ROWS];
            float[] hues = { 0f, 30f, 60f, 90f, 120f, 180f, 210f, 240f, 270f, 300f };
            for (int c = 0; c < COLUMNS; c++)
            {
                // Row 0 runs from white to black using integer division. Column 0 gives 255,
                // column 1 gives 255 - 28 = 227 and column 9 gives 0.
                int grey = 255 - c * 255 / (COLUMNS - 1);
                colors[c] = Color.FromArgb(grey, grey, grey);
            }
            for (int r = 1; r < ROWS; r++)
            {
                // Rows 1 to 7 get lightness from 0.9 down to 0.18 at full saturation, so each
                // column darkens a single hue.
                float light = 0.9f - (r - 1) * 0.12f;
                for (int c = 0; c < COLUMNS; c++)
                {
                    colors[r * COLUMNS + c] = FromHsl(hues[c], 1f, light);
                }
            }
            return colors;
        }

        private static Color FromHsl(float h, float s, float l)
        {
            // q and p are the upper and lower channel levels of HSL. With l = 0.9 and s = 1, q = 1
            // and p = 0.8.
            float q = l < 0.5f ? l * (1 + s) : l + s - l * s;
            float p = 2 * l - q;
            Func<float, int> channel = t =>
            {
                // Wraps t into 0..1 so the plus and minus 1/3 offsets for red and blue stay in
                // range.
                t = (t % 1f + 1f) % 1f;
                // Piecewise ramp: rising over the first sixth, holding at q up to one half,
                // falling until two thirds, then p. For hue 0 at l = 0.9, green has t = 0 and gets
                // p, giving round(0.8*255) = 204. Red has t = 1/3 and gets q, giving 255.
                float v = t < 1f / 6 ? p + (q - p) * 6 * t : t < 0.5f ? q : t < 2f / 3 ? p + (q - p) * (2f / 3 - t) * 6 : p;
                return (int)Math.Round(Math.Max(0f, Math.Min(1f, v)) * 255);
            };
            float hk = h / 360f;
            return Color.FromArgb(channel(hk + 1f / 3), channel(hk), channel(hk - 1f / 3));
        }

        /// <summary>
        /// The colour shown by the picker while the palette is open.
        /// </summary>
        public Color PreviewColor
        {
            get { return _previewColor; }
            set
            {
                _previewColor = value;
                Invalidate();
            }
        }

        public bool ShowAlpha
        {
            get { return _showAlpha; }
            set
            {
                _showAlpha = value;
                LayoutRows();
            }
        }

        public bool ShowNone
        {
            get { return _showNone; }
            set
            {
                _showNone = value;
                LayoutRows();
            }
        }

        private Rectangle GridRect
        {
            get { return new Rectangle(2, 2, COLUMNS * CELL, ROWS * CELL); }
        }

        private Rectangle NoneRect
        {
            get { return new Rectangle(2, GridRect.Bottom + (_showAlpha ? ALPHA_HEIGHT : 0), COLUMNS * CELL, NONE_HEIGHT); }
        }

        private void LayoutRows()
        {
            Alpha.Visible = _showAlpha;
            // The slider gets its bounds just under the grid, at y 100, whether it is shown or
            // not. NoneRect leaves ALPHA_HEIGHT for it when it is visible.
            Alpha.SetBounds(2, GridRect.Bottom + 2, COLUMNS * CELL, 12);
            Invalidate();
        }

        private int IndexAt(Point p)
        {
            Rectangle grid = GridRect;
            if (!grid.Contains(p))
                return -1;
            // Contains excludes the right and bottom edges, so the result is 0..79. A point at
            // (27, 15) gives row 13/12 = 1 and column 25/12 = 2, so index 12.
            return ((p.Y - grid.Y) / CELL) * COLUMNS + (p.X - grid.X) / CELL;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle grid = GridRect;
            for (int i = 0; i < Swatches.Length; i++)
            {
                // One pixel short of CELL, because DrawRectangle extends the outline one pixel
                // right and down. This keeps the outline within the cell's 12 pixels.
                Rectangle cell = new Rectangle(grid.X + (i % COLUMNS) * CELL, grid.Y + (i / COLUMNS) * CELL, CELL - 1, CELL - 1);
                using (var brush = new SolidBrush(Swatches[i]))
                {
                    g.FillRectangle(brush, cell);
                }
                g.DrawRectangle(i == _hotIndex ? Pens.Black : Pens.Gainsboro, cell);
            }
            if (_showNone)
            {
                Rectangle none = NoneRect;
                // Blue marks "None" as the current choice, which is stored as Color.Empty.
                TextRenderer.DrawText(g, "None", Font, none, _previewColor == Color.Empty ? Color.RoyalBlue : Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = IndexAt(e.Location);
            // Acts only when the hot swatch changes, so a resting mouse sends no repeated
            // previews. Moving off the grid but staying inside the control clears the highlight
            // without calling the parent.
            if (index == _hotIndex)
                return;
            _hotIndex = index;
            Invalidate();
            if (index >= 0 && _Parent != null)
            {
                // The preview keeps the alpha the slider shows.
                _previewColor = Color.FromArgb(255 - (int)Alpha.Value, Swatches[index]);
                _Parent.ColorPreview();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hotIndex = -1;
            Invalidate();
            // Called on every leave, even when no preview was sent.
            _Parent?.ColorReset();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = IndexAt(e.Location);
            if (index >= 0)
            {
                // A slider value of 0 gives alpha 255 (opaque), and 255 gives alpha 0.
                _previewColor = Color.FromArgb(255 - (int)Alpha.Value, Swatches[index]);
            }
            else if (_showNone && NoneRect.Contains(e.Location))
            {
                _previewColor = Color.Empty;
            }
            else
            {
                // A click outside the grid and outside a shown "None" row changes nothing and
                // leaves the drop-down open.
                return;
            }
            _Parent?.ColorChanged();
            (Parent as ToolStripDropDown)?.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        private void Alpha_Change(object sender, EventArgs e)
        {
            // After "None" (Color.Empty), the slider applies to black, so moving it leaves the
            // None state.
            Color baseColor = _previewColor == Color.Empty ? Color.Black : _previewColor;
            _previewColor = Color.FromArgb(255 - (int)Alpha.Value, baseColor);
            _Parent?.AlphaChanged();
        }
    }
}
