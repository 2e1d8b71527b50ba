/*
 * Draws a lightweight button into a host control's Graphics instead of being a control itself. On
 * each Paint call the host passes the mouse location and button state, and it uses PointOnButton
 * for hit testing. The bounds live in one Rectangle: AutoSize sets only its width and height, and
 * the PositionRelative overloads set only its X and Y, so size the button before positioning it.
 * Checked swaps in CheckedImage when one is given; without one, it shows the hover background.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;


namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// UI button class similar to ToolBarButton, but renders into an existing Graphics 
    /// context to be over-drawn onto a UserControl. Good for adding buttons to a UC 
    /// without having a full WinForms control
    /// </summary>
    public class GDIButton
    {
        /// <summary>
        /// Holds both position and size; every member reads or writes this field directly.
        /// </summary>
        private Rectangle _region = Rectangle.Empty;

        /// <summary>
        /// Gets/sets the rectangle for this button
        /// </summary>
        public Rectangle Region
        {
            get { return _region; }
            set { _region = value; }
        }

        /// <summary>
        /// Gets/set the image to display for this button
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets/sets the text to display for this button
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets/sets the font for this control
        /// </summary>
        public Font Font { get; set; } = new Font("Tahoma", 9);

        /// <summary>
        /// Gets/sets the size of this button
        /// </summary>

        public Size Size
        {
            get { return _region.Size; }
            // Works because _region is a field: the size is changed in place and the location is
            // kept.
            set { _region.Size = value; }
        }

        /// <summary>
        /// Same as image but when button is checked
        /// </summary>
        public Image CheckedImage
        { get; set; }

        /// <summary>
        /// Only affects Paint: with a CheckedImage it swaps the image, and without one it draws the
        /// hover background while the pointer is elsewhere.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Renders this button into the given graphics context
        /// </summary>
        public void Paint(Graphics g, Point mouseLocation, bool isMouseDown)
        {
            // A pointer over the button takes precedence: the pressed background while the mouse
            // is down, otherwise the hover background.
            if (_region.ContainsValid(mouseLocation))
            {
                if (isMouseDown)
                    ControlRenderHelper.DrawToolBackground(g, _region, ControlRenderHelper.ToolDrawStyle.Pressed);
                else
                    ControlRenderHelper.DrawToolBackground(g, _region, ControlRenderHelper.ToolDrawStyle.Hilight);
            }
            else if (Checked && (CheckedImage == null))
                ControlRenderHelper.DrawToolBackground(g, _region, ControlRenderHelper.ToolDrawStyle.Hilight);

            // Nothing is drawn without an Image, even when CheckedImage is set. A non-empty Text
            // moves the image from the centre to the left of the region.
            if (Image != null)
            {
                Image _image = Image;
                if (Checked && (CheckedImage != null))
                    _image = CheckedImage;

                if (String.IsNullOrEmpty(Text))
                    g.DrawImageCentered(_image, _region);
                else
                    g.DrawImageCenterLeft(_image, _region);
            }
        }

        /// <summary>
        /// Automatically adjusts the size of this control based upon the text
        /// and image
        /// </summary>
        public void AutoSize(IntPtr handle, int PAD = 2)
        {
            // Starts with PAD on each side horizontally; the height grows to the taller of image
            // and text, then PAD is added above and below. Example with PAD 2, a 16x16 image and
            // text measuring 40.6x14.8: width 4 + 16 + 40 + 2 = 62, height 16 + 4 = 20.
            Size retVal = new Size(PAD * 2, 0);

            if (Image != null)
            {
                retVal.Width += Image.Width;
                if (Image.Height > retVal.Height)
                    retVal.Height = Image.Height;
            }

            if (!String.IsNullOrEmpty(Text) && (Font != null))
            {
                // Text is measured with a Graphics created from handle and disposed right after;
                // the measured size is truncated to whole pixels.
                using (Graphics g = Graphics.FromHwnd(handle))
                {
                    SizeF size = g.MeasureString(Text, Font);
                    retVal.Width += (int)size.Width;
                    if (Image != null)
                        retVal.Width += PAD;
                    if (size.Height > retVal.Height)
                        retVal.Height = (int)size.Height;
                }
            }
            _region.Width = retVal.Width;
            _region.Height = retVal.Height + PAD * 2;
        }

        /// <summary>
        /// Positions this object relative to another rectangle
        /// </summary>
        public void PositionRelative(Rectangle rectangle, RectAlignment alignment, int padX = 4, int padY = -1)
        {
            // A padY of -1 means "same as padX", so a Y padding of exactly -1 cannot be requested.
            if (padY == -1)
                padY = padX;

            // Alignment names where the button sits inside rectangle. Edge alignments are inset by
            // the pad, and centred axes ignore it and use rectangle.Center(). Example: rectangle
            // (0,0,100,40), a 20x20 button and BR with pad 4 give X 100-20-4=76 and Y 40-20-4=16.
            // Values not listed leave the location unchanged.
            switch (alignment)
            {
                case RectAlignment.TL:
                    _region.X = rectangle.X + padX;
                    _region.Y = rectangle.Y + padY;
                    break;
                case RectAlignment.TC:
                    _region.X = rectangle.Center().X - _region.Width / 2;
                    _region.Y = rectangle.Y + padY;
                    break;
                case RectAlignment.TR:
                    _region.X = rectangle.Right - _region.Width - padX;
                    _region.Y = rectangle.Y + padY;
                    break;
                case RectAlignment.CL:
                    _region.X = rectangle.X + padX;
                    _region.Y = rectangle.Center().Y - _region.Height / 2;
                    break;
                case RectAlignment.CC:
                    _region.X = rectangle.Center().X - _region.Width / 2;
                    _region.Y = rectangle.Center().Y - _region.Height / 2;
                    break;
                case RectAlignment.CR:
                    _region.X = rectangle.Right - _region.Width - padX;
                    _region.Y = rectangle.Center().Y - _region.Height / 2;
                    break;
                case RectAlignment.BL:
                    _region.X = rectangle.X + padX;
                    _region.Y = rectangle.Bottom - _region.Height - padY;
                    break;
                case RectAlignment.BC:
                    _region.X = rectangle.Center().X - _region.Width / 2;
                    _region.Y = rectangle.Bottom - _region.Height - padY;
                    break;
                case RectAlignment.BR:
                    _region.X = rectangle.Right - _region.Width - padX;
                    _region.Y = rectangle.Bottom - _region.Height - padY;
                    break;
            }
        }

        /// <summary>
        /// Alignment names which part of the button is anchored at pt, and the pads push the button
        /// away from the point. Example: pt (50,50), a 20x10 button and TR with pad 4 give X
        /// 50-20-4=26 and Y 50+4=54, so the button hangs below and to the left of the point.
        /// </summary>
        public void PositionRelative(Point pt, RectAlignment alignment, int padX = 4, int padY = -1)
        {
            if (padY == -1)
                padY = padX;

            switch (alignment)
            {
                case RectAlignment.TL:
                    _region.X = pt.X + padX;
                    _region.Y = pt.Y + padY;
                    break;
                case RectAlignment.TC:
                    _region.X = pt.X - _region.Width / 2;
                    _region.Y = pt.Y + padY;
                    break;
                case RectAlignment.TR:
                    _region.X = pt.X - _region.Width - padX;
                    _region.Y = pt.Y + padY;
                    break;
                case RectAlignment.CL:
                    _region.X = pt.X + padX;
                    _region.Y = pt.Y - _region.Height / 2;
                    break;
                case RectAlignment.CC:
                    _region.Y = pt.Y - _region.Height / 2;
                    _region.X = pt.X - _region.Width / 2;
                    break;
                case RectAlignment.CR:
                    _region.X = pt.X - _region.Width - padX;
                    _region.Y = pt.Y - _region.Height / 2;
                    break;
                case RectAlignment.BL:
                    _region.X = pt.X + padX;
                    _region.Y = pt.Y - _region.Height - padY;
                    break;
                case RectAlignment.BC:
                    _region.X = pt.X - _region.Width / 2;
                    _region.Y = pt.Y - _region.Height - padY;
                    break;
                case RectAlignment.BR:
                    _region.X = pt.X - _region.Width - padX;
                    _region.Y = pt.Y - _region.Height - padY;
                    break;
            }
        }

        /// <summary>
        /// Determines whether or not the supplied location intersects this button
        /// </summary>
        internal bool PointOnButton(Point location)
        {
            // The same test Paint uses for the hover state, so hits match what is drawn
            // highlighted.
            return _region.ContainsValid(location);
        }
    }
}
