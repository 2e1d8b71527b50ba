/*
 * Draws a horizontal bar with a fill and a thumb, and turns the mouse x position into a float
 * value between Min and Max. A left-button press while enabled sets the value at once and starts a
 * drag; each mouse move during the drag sets it again, and a mouse up ends the drag. SetFromX and
 * OnPaint share the same Width - 7 span with a 3 pixel offset, so the 6 pixel thumb is centred on
 * the pointer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A bare slider bar: drag or click sets Value between Min and Max and raises Change.
    /// </summary>
    [DefaultEvent("Change")]
    public class Slider : Control
    {
        private float _min = 0f;
        private float _max = 100f;
        private float _value = 0f;
        private bool _fillVisible = true;
        /// <summary>
        /// Set by a left-button press while enabled and cleared by any mouse up; while it is set,
        /// every mouse move updates the value.
        /// </summary>
        private bool _dragging;

        public event EventHandler Change;

        public Slider() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            // Minimum and maximum height are both 12, so only the width can change, from 20 to
            // 10000.
            MinimumSize = new Size(20, 12);
            MaximumSize = new Size(10000, 12);
            Size = new Size(50, 12);
        }

        public float Min
        {
            get { return _min; }
            set
            {
                // Neither Min nor Max clamps Value or checks their order; Fraction copes with a
                // range that is empty or inverted.
                _min = value;
                Invalidate();
            }
        }

        public float Max
        {
            get { return _max; }
            set
            {
                _max = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting the value from code repaints without raising Change.
        /// </summary>
        public float Value
        {
            get { return _value; }
            set
            {
                _value = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Fills the bar up to the value; without it only the thumb marks the value.
        /// </summary>
        public bool FillVisible
        {
            get { return _fillVisible; }
            set
            {
                _fillVisible = value;
                Invalidate();
            }
        }

        private float Fraction
        {
            get
            {
                // When Max equals Min the division below would be by zero, so the thumb stays at
                // the left, as it also does for an inverted range.
                if (_max <= _min)
                    return 0f;
                // With Min 0 and Max 100, Value 25 gives 0.25; Value 150 is clamped to 1, which
                // keeps the thumb at the right end.
                return Math.Max(0f, Math.Min(1f, (_value - _min) / (_max - _min)));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bar = new Rectangle(0, Height / 2 - 3, Width - 1, 6);
            g.DrawBox(bar, Color.WhiteSmoke, Enabled ? Color.DimGray : Color.Silver, 2f, 1f);
            // x is the thumb's left edge: with Width 50 the span is 43, and a fraction of 0.25
            // gives 10.75, truncated to 10.
            int x = (int)((Width - 7) * Fraction);
            if (_fillVisible && x > 0)
            {
                using (var brush = new SolidBrush(Enabled ? Color.FromArgb(130, 170, 215) : Color.Silver))
                {
                    // The fill runs from x = 1 to x + 3, so it ends under the middle of the thumb.
                    g.FillRectangle(brush, new Rectangle(1, bar.Y + 1, x + 3, bar.Height - 1));
                }
            }
            Rectangle thumb = new Rectangle(x, 0, 6, Height - 1);
            g.DrawBox(thumb, Enabled ? Color.Gainsboro : Color.WhiteSmoke, Enabled ? Color.DimGray : Color.Silver, 2f, 1f);
        }

        private void SetFromX(int x)
        {
            // Inverse of the paint mapping: the 3 pixel offset centres the thumb on the pointer.
            // With Width 50, x = 13 gives 10/43 ≈ 0.233. Positions past either end clamp to Min or
            // Max, and the value is not snapped to any step.
            float fraction = Math.Max(0f, Math.Min(1f, (x - 3f) / Math.Max(Width - 7, 1)));
            float v = _min + fraction * (_max - _min);
            // A move that leaves the value unchanged, such as dragging beyond an end, neither
            // repaints nor raises Change.
            if (v == _value)
                return;
            _value = v;
            Invalidate();
            Change?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base call comes first, so MouseDown handlers run before the value changes.
            base.OnMouseDown(e);
            if (Enabled && e.Button == MouseButtons.Left)
            {
                _dragging = true;
                SetFromX(e.X);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // WinForms captures the mouse on a button press, so moves outside the control still
            // arrive here and SetFromX clamps their x.
            if (_dragging)
                SetFromX(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Released by a mouse up of any button, not only the left one.
            _dragging = false;
        }
    }
}
