/*
 * Paints a container control as a rounded box with optional aligned text. When IsClickable is set,
 * the fill changes colour as the pointer hovers or presses. The mouse handlers only update two
 * flags and invalidate; OnPaint derives the fill colour from them on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace SYTAREX.UI.Plastic
{
    public class RoundedButton : System.Windows.Forms.ContainerControl
    {
        Color _BorderColor = Color.Black, _FillColor = Color.DarkGray;
        Color _HilightColor = Color.Orange, _PressColor = Color.DarkOrange;
        float _CornerRadius = 7;
        ContentAlignment _TextAlign = ContentAlignment.TopLeft;

        /// <summary>
        /// Hover and press states are always tracked but only change the fill while this is true;
        /// the setter does not repaint.
        /// </summary>
        bool _isClickable = false;

        bool _isMouseDown = false;
        bool _blnMouseOver = false;

        private System.ComponentModel.IContainer components = null;

        public RoundedButton()
        {
            this.SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; this.Invalidate(); }
        }

        public Color FillColor
        {
            get { return _FillColor; }
            set { _FillColor = value; this.Invalidate(); }
        }

        public float CornerRadius
        {
            get { return _CornerRadius; }
            set { _CornerRadius = value; this.Invalidate(); }
        }

        public ContentAlignment TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; this.Invalidate(); }
        }

        public bool IsClickable
        {
            get { return _isClickable; }
            set { _isClickable = value; }
        }
        public Color HilightColor
        {
            get { return _HilightColor; }
            set { _HilightColor = value;  this.Invalidate(); }
        }

        public Color PressColor
        {
            get { return _PressColor; }
            set { _PressColor = value; this.Invalidate(); }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Shrinks width and height by one so the right and bottom edges of the 1-pixel border
            // stay inside the client area.
            RectangleF rectBounds = this.ClientRectangle;
            rectBounds.Width -= 1;
            rectBounds.Height -= 1;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Color clrTopFill = _FillColor;
            if (_isClickable)
            {
                // Press wins over hover; otherwise FillColor is used.
                if (_isMouseDown)
                    clrTopFill = _PressColor;
                else if (_blnMouseOver)
                    clrTopFill = _HilightColor;
            }

            // With BorderColor set to Color.Empty the whole box, fill included, is skipped and
            // only the text is drawn.
            if (_BorderColor != Color.Empty)
                e.Graphics.DrawBox(rectBounds, clrTopFill, _BorderColor, _CornerRadius, 1f);

            if (!String.IsNullOrEmpty(this.Text))
            {
                RectangleF _rectText = rectBounds;
                // Text is inset by half the corner radius on every side to clear the rounded
                // corners: a radius of 7 gives 3.5 pixels.
                _rectText.Inflate(-CornerRadius / 2, -CornerRadius / 2);

                using (StringFormat format = new StringFormat())
                {
                    format.LoadContentAlignment(_TextAlign);

                    e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), _rectText, format);
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _blnMouseOver = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOver = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _isMouseDown = true;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared on mouse up wherever the pointer is, so the pressed colour does not stay.
            _isMouseDown = false;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
