/*
 * Shows a button whose look comes entirely from one bitmap cut into five equal horizontal bands,
 * one per visual state. The control is resized to the size of one band. Mouse enter, leave, down
 * and up update two flags and repaint. OnPaint combines those flags with Enabled and Checked,
 * picks a band and copies it to the control's top-left corner. With no image assigned, the
 * embedded CustomButton resource is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    [DefaultEvent("Click")]
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Plastic\CustomButton\CustomButton.toolbox.png")]
    public class CustomButton : Control
    {
        private bool _blnChecked;

        private Bitmap _bmpCustomDraw = Properties.Resources.CustomButton;
        private bool _isMouseDown;

        private bool _blnMouseOver;
        /// <summary>
        /// Fixes the control to exactly one band, e.g. a 24x110 image gives a fixed 24x22 size. The
        /// constructor does not call this, so the 24x22 size from InitializeComponent stays until
        /// ButtonImage is set.
        /// </summary>
        private void AutoSizeToolbutton()
        {
            var objImage = _bmpCustomDraw == null ? Properties.Resources.CustomButton : _bmpCustomDraw;
            MaximumSize = new Size(objImage.Width, objImage.Height / 5);
            MinimumSize = MaximumSize;
            Size = MaximumSize;
        }

        public CustomButton()
        {
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Disposes whichever bitmap is held at that time, including one assigned through
            // ButtonImage.
            if (disposing && _bmpCustomDraw != null) _bmpCustomDraw.Dispose();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Gainsboro;
            DoubleBuffered = true;
            Font = new Font("Tahoma", 8.25F);
            MaximumSize = new Size(200, 22);
            MinimumSize = new Size(24, 22);
            Name = "sytarexPlasticToolButton";
            Size = new Size(24, 22);
            ResumeLayout(false);
        }

        [Description("The image that will appear on the tool button.")]
        [Category("Appearance")]
        public Bitmap ButtonImage
        {
            get { return _bmpCustomDraw; }
            set
            {
                _bmpCustomDraw = value;
                AutoSizeToolbutton();
                Invalidate();
            }
        }

        public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                Invalidate();
            }
        }

        [Description("Specifies is the button should appear checked.")]
        [Category("Appearance")]
        public bool Checked
        {
            get { return _blnChecked; }
            set
            {
                _blnChecked = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var objImage = _bmpCustomDraw == null ? Properties.Resources.CustomButton : _bmpCustomDraw;

            // Integer division: when the image height is not a multiple of 5, the leftover bottom
            // rows are never shown.
            var nHeight = objImage.Height / 5;
            ImageStateEnum eState = ImageStateEnum.Normal;
            // Disabled wins, then hover (Pressed while the button is held, else Hilight), then
            // Checked. A checked button therefore shows Hilight or Pressed while hovered.
            if (!Enabled)
                eState = ImageStateEnum.Disabled;

            else if (_blnMouseOver)
            {
                if (_isMouseDown)
                    eState = ImageStateEnum.Pressed;
                else
                    eState = ImageStateEnum.Hilight;
            }
            else if (_blnChecked)
                eState = ImageStateEnum.Checked;

            g.DrawImage(
                objImage,
                new Rectangle(0, 0, objImage.Width, nHeight),
                new Rectangle(0, (int)eState * nHeight, objImage.Width, nHeight),
                GraphicsUnit.Pixel);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _blnMouseOver = true;
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _blnMouseOver = false;
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _isMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _isMouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// The numeric order of these values is the order of the bands in the button image, so
        /// reordering them changes which band each state shows.
        /// </summary>
        private enum ImageStateEnum
        {
            Normal,
            Hilight,
            Pressed,
            Checked,
            Disabled
        }

    }
}
