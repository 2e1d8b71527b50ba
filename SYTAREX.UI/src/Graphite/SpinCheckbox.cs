/*
 * Draws a fixed-height checkbox row: an optional image at the far left, a caption, and a checkbox
 * glyph placed at the caption's right edge. RectCaption is the single layout source; OnPaint and
 * RectCheckBox both read it, so the glyph and its hit area stay in the same place. Mouse handlers
 * keep hover and pressed flags that pick one of six glyph bitmaps. A press that starts inside the
 * glyph and is then released toggles the checked state and raises Changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    [DefaultEvent("Changed")]
    public class SpinCheckbox : Control
    {
        private int _intCaptionWidth = 100;
        private CaptionAlignments _CaptionAlignment = default(CaptionAlignments);
        private bool _isChecked = false;
        private const int PAD = 2;
        private const int SPIN_HEIGHT = 15;
        private const int SPIN_WIDTH = 10;
        private bool _mouseOver = false;
        private bool _mouseDown = false;
        private Bitmap _bmpImage;
        public event EventHandler Changed;
        public SpinCheckbox() : base()
        {
            // Double buffering with AllPaintingInWmPaint keeps repaints from flickering, and
            // ResizeRedraw makes every resize repaint.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Minimum and maximum heights are both SPIN_HEIGHT, so the height is locked at 15
            // pixels while the width can range from 80 to 99100.
            MinimumSize = new Size(80, SPIN_HEIGHT);
            MaximumSize = new Size(99100, SPIN_HEIGHT);
        }

        public Bitmap Image
        {
            get
            {
                return _bmpImage;
            }
            set
            {
                _bmpImage = value;
                Invalidate();
            }
        }

        public Boolean FillVisible
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public CaptionAlignments CaptionAlignment
        {
            get
            {
                return _CaptionAlignment;
            }
            set
            {
                _CaptionAlignment = value;
                Invalidate();
            }
        }

        public int CaptionWidth
        {
            get
            {
                return _intCaptionWidth;
            }
            set
            {
                _intCaptionWidth = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (_bmpImage != null)
            {
                int imageX = 0;
                if (Enabled)
                    g.DrawImage(_bmpImage, imageX, 0);
                else
                    ControlPaint.DrawImageDisabled(g, _bmpImage, imageX, 0, Color.Gray);
            }
            // r also gives the glyph position below: the glyph is drawn at r.Right, r.Top, so it
            // sits just after the caption text area.
            r = RectCaption;
            using (var stringFormat = new StringFormat())
            {
                if (_CaptionAlignment == CaptionAlignments.Left)
                {
                    stringFormat.Alignment = StringAlignment.Near;
                }
                else
                {
                    stringFormat.Alignment = StringAlignment.Far;
                }
                if (Enabled)
                {
                    g.DrawString(Text, Font, Brushes.Black, r, stringFormat);
                }
                else
                {
                    g.DrawString(Text, Font, Brushes.DimGray, r, stringFormat);
                }
            }

            // The glyph bitmap comes from the checked state plus the mouse state, and a press
            // takes precedence over hover.
            if (Checked == true)
            {
                if (_mouseDown)
                {
                    g.DrawImage(UI.Properties.Resources.CheckBoxCheckedDown, r.Right, r.Top);
                }
                else if (_mouseOver)
                {
                    g.DrawImage(UI.Properties.Resources.CheckBoxCheckedOver, r.Right, r.Top);
                }
                else
                {
                    g.DrawImage(UI.Properties.Resources.CheckBoxChecked, r.Right, r.Top);
                }
            }
            else
            {
                if (_mouseDown)
                {
                    g.DrawImage(UI.Properties.Resources.CheckBoxUnCheckedDown, r.Right, r.Top);
                }
                else if (_mouseOver)
                {
                    g.DrawImage(UI.Properties.Resources.CheckBoxUnCheckedOver, r.Right, r.Top);
                }
                else
                {
                    g.DrawImage(UI.Properties.Resources.CheckBoxUnChecked, r.Right, r.Top);
                }
            }
        }

        /// <summary>
        /// The area starts at x=3 and is CaptionWidth wide. An image takes its width from the area,
        /// and with Left alignment it also pushes the area right. Example: width 100 with a
        /// 16-pixel image gives X=19, Width=84, Right=103 for Left, and X=3, Width=84, Right=87
        /// otherwise.
        /// </summary>
        private Rectangle RectCaption
        {
            get
            {
                Rectangle r = new Rectangle(3, 0, _intCaptionWidth, SPIN_HEIGHT);
                if (_bmpImage != null)
                {
                    r.Width -= _bmpImage.Width;
                    switch (_CaptionAlignment)
                    {
                        case CaptionAlignments.Left:
                            {
                                r.X += _bmpImage.Width;
                                break;
                            }
                    }
                }
                return r;
            }
        }

        public Boolean Checked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Setting Checked in code repaints but does not raise Changed; only a mouse toggle
                // does.
                _isChecked = value;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SetMouseOver(RectCheckBox().Contains(e.Location));
        }

        protected override void OnLeave(EventArgs e)
        {
            SetMouseOver(false);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetMouseOver(false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The pressed state is set only when the press lands inside the glyph, so clicks on
            // the caption or image do nothing.
            _mouseDown = RectCheckBox().Contains(e.Location);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The toggle happens whenever the press began inside the glyph, wherever the button is
            // released. The event args passed are null.
            if (_mouseDown == true)
            {
                _isChecked = !_isChecked;
                Changed?.Invoke(this, null);
            }
            _mouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// Repaints only when the hover state actually flips, so ordinary mouse movement does not
        /// force a redraw on every event.
        /// </summary>
        private void SetMouseOver(Boolean mouseOver)
        {
            if (_mouseOver != mouseOver)
            {
                _mouseOver = mouseOver;
                Invalidate();
            }
        }

        public delegate void ChangeVaidationHandler(object sender, ValidationEventArgs cancelEventArgs);
        public class ValidationEventArgs
        {

            private float _oldValue;
            private float _newValue;
            private bool _cancel;

            public ValidationEventArgs(float OldValue, float NewValue)
            {
                _oldValue = OldValue;
                _newValue = NewValue;
                Cancel = false;
            }

            public float OldValue
            {
                get
                {
                    return _oldValue;
                }
            }

            public float NewValue
            {
                get
                {
                    return _newValue;
                }
            }

            public bool Cancel
            {
                get
                {
                    return _cancel;
                }
                set
                {
                    _cancel = value;
                }
            }
        }

        /// <summary>
        /// The hit area is square in width (r.Height, 15 pixels) and 16 pixels tall, anchored at
        /// the caption's right edge where OnPaint draws the glyph.
        /// </summary>
        private Rectangle RectCheckBox()
        {
            Rectangle r = RectCaption;
            return new Rectangle(r.Right, r.Top, r.Height, 16);
        }
    }
}
