/*
 * Draws a clickable button with an image, a bold caption taken from Text and a smaller
 * description. The layout puts the image either left of the text or above it. Every property
 * setter and the mouse enter, leave, down and up handlers store a value and repaint. OnPaint first
 * chooses a background from Enabled, hover, press, Checked and ShowBackground. It then lays out
 * image, caption and description by shrinking one rectangle step by step, measuring the caption
 * after drawing it so the description starts just below however many lines it used. A designer
 * class draws a dashed outline at design time so the control's bounds show even when no background
 * is painted.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System;


namespace SYTAREX.UI.Plastic
{
    [DefaultEvent("Click")]
    [Designer(typeof(sytarexPlasticDescriptionButtonDesigner))]
    public class DescriptionButton : Control
    {
        /// <summary>
        /// Right puts the image at the left with the text beside it; Bottom stacks the text under
        /// the image.
        /// </summary>
        public enum CaptionPositions
        {
            Right,
            Bottom,
        }

        /// <summary>
        /// Used only by the Right layout: Center centres the image vertically and Top aligns it
        /// with the top inset.
        /// </summary>
        public enum ImagePositions
        {
            Top,
            Center,
        }

        // Bool fields.
        private bool _blnChecked;

        private bool _blnShowBackground;
        private bool _isMouseDown;
        private bool _isMouseOver;

        // Image fields.
        private Image _glyph;

        /// <summary>
        /// Defaults to Right, the enum's zero value.
        /// </summary>
        private DescriptionButton.CaptionPositions _CaptionPosition;
        private string _strDescription = "Description";
        /// <summary>
        /// Gap between the image and the text, exposed as CaptionPadding.
        /// </summary>
        private int _glyphOffset = 4;
        private ImagePositions _imagePosition = ImagePositions.Center;

        // Constructor.
        public DescriptionButton()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Font = new Font("Tahoma", 9f, FontStyle.Regular);
            ForeColor = Color.FromArgb(64, 64, 64);
            MinimumSize = new Size(24, 22);
            Name = "sytarexPlasticDescriptionButton";
            Size = new Size(24, 22);
        }

        /// <summary>
        /// OnPaint draws this image; the control never disposes it.
        /// </summary>
        public new Image Image
        {
            get { return _glyph; }
            set
            {
                _glyph = value;
                Invalidate();
            }
        }

        public ImagePositions ImagePosition
        {
            get { return _imagePosition; }
            set
            {
                _imagePosition = value;
                Invalidate();
            }
        }

        public string Description
        {
            get { return _strDescription; }
            set
            {
                _strDescription = value;
                Invalidate();
            }
        }

        public new bool Enabled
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

        public DescriptionButton.CaptionPositions CaptionPosition
        {
            get { return _CaptionPosition; }
            set
            {
                _CaptionPosition = value;
                Invalidate();
            }
        }

        public bool Checked
        {
            get { return _blnChecked; }
            set
            {
                _blnChecked = value;
                Invalidate();
            }
        }

        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public bool ShowBackground
        {
            get { return _blnShowBackground; }
            set
            {
                _blnShowBackground = value;
                Invalidate();
            }
        }

        public int CaptionPadding
        {
            get { return _glyphOffset; }
            set
            {
                _glyphOffset = value;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _isMouseOver = false;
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

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = ClientRectangle;
            // The rounded boxes use this rectangle, 1 px narrower, while the gradient fills use
            // the full ClientRectangle.
            rect.Width--;
            if (Enabled)
            {
                // While hovered, a held button gives pressed colours, with a separate set when
                // Checked. Hover alone gives the selected colours whether or not the button is
                // checked.
                if (_isMouseOver)
                {
                    if (_isMouseDown)
                    {
                        if (_blnChecked)
                            PlasticGradientRenderer.DrawGradientRectangle(g, ClientRectangle,
                                                                          PlasticGradientRenderer.ColorsCheckPress,
                                                                          ButtonBorders.Full);
                        else
                            PlasticGradientRenderer.DrawGradientRectangle(g, ClientRectangle,
                                                                          PlasticGradientRenderer.ColorsPressed,
                                                                          ButtonBorders.Full);
                    }
                    else
                    {
                        PlasticGradientRenderer.DrawGradientRectangle(g, ClientRectangle,
                                                                      PlasticGradientRenderer.ColorsSelected,
                                                                      ButtonBorders.Full);
                    }
                }
                else
                {
                    // Not hovered: a checked button gets a pale yellow rounded box, otherwise
                    // ShowBackground gives a light grey one, otherwise no background is drawn.
                    if (_blnChecked)
                        g.DrawBox(rect, Color.FromArgb(255, 248, 181), Color.FromArgb(192, 168, 119), 2f);
                    else if (_blnShowBackground)
                        g.DrawBox(rect, Color.FromArgb(249, 249, 249), Color.FromArgb(183, 183, 182), 2f);
                }
            }
            else
            {
                // Disabled: a gradient is drawn only with ShowBackground, and Checked has no
                // effect.
                if (_blnShowBackground)
                    PlasticGradientRenderer.DrawGradientRectangle(g, ClientRectangle,
                                                                  PlasticGradientRenderer.ColorsDisabled,
                                                                  ButtonBorders.Full);
            }

            var colorBrush = Brushes.Black;
            // Disabled text is DimGray over a background and the lighter Silver without one.
            if (!Enabled)
            {
                if (_blnShowBackground)
                    colorBrush = Brushes.DimGray;
                else
                    colorBrush = Brushes.Silver;
            }
            using (var nearStringFormat = new StringFormat())
            {
                if (_CaptionPosition == CaptionPositions.Right)
                {
                    try
                    {
                        // Example: a 200x48 control gives a rectangle 199 wide, which becomes X 4,
                        // Y 4, W 191, H 40 here.
                        rect.Inflate(-4, -4);

                        int nY;

                        if (_glyph != null)
                        {
                            // A 32-high glyph centred in that rectangle gets nY = 20 - 16 + 4 = 8.
                            if (_imagePosition == ImagePositions.Center)
                                nY = (rect.Height / 2) - (_glyph.Height / 2) + rect.Y;
                            else nY = rect.Y;


                            if (Enabled)
                                g.DrawImage(_glyph, rect.X, nY);
                            else
                                ControlPaint.DrawImageDisabled(g, _glyph, rect.X, nY, Color.Gray);
                            // Text starts after the glyph and CaptionPadding; with a 32-wide glyph
                            // and padding 4, X moves from 4 to 40 and the width drops from 191 to
                            // 155.
                            rect.X += (_glyph.Width + _glyphOffset);
                            rect.Width -= _glyph.Width + _glyphOffset;
                        }
                    }
                    catch { }

                    // An exception while placing or drawing the image is discarded above, and the
                    // text is still drawn in whatever rectangle had been reached. The caption uses
                    // a bold font one point larger, created and disposed on each paint.
                    using (var font = new Font(Font.Name, Font.Size + 1, FontStyle.Bold))
                    {

                        g.DrawString(Text, font, colorBrush, rect, nearStringFormat);
                        // The measurement is limited to the rectangle's size, so a wrapped caption
                        // counts all its lines. The rectangle then moves down by that height,
                        // truncated to an integer.
                        var stringSize = g.MeasureString(Text, font, rect.Size, nearStringFormat);

                        rect.Y += (int)stringSize.Height;
                        rect.Height -= (int)stringSize.Height;
                    };


                    // The description uses the control's own Font in the space left below the
                    // caption.
                    g.DrawString(_strDescription, Font, colorBrush, rect, nearStringFormat);
                }
                else
                {
                    //top
                    try
                    {

                        // Only a vertical inset here; the text may use the full width.
                        rect.Inflate(0, -4);
                        int nY;
                        if (_glyph != null)
                        {

                            nY = rect.Top;
                            // Centring uses the full control Height rather than the inset
                            // rectangle.
                            if (string.IsNullOrEmpty(Text)) //center if there is no text
                                nY = (Height / 2) - (_glyph.Height / 2);

                            // The image is centred on the control width; for example, an 80-wide
                            // control and a 32-wide glyph give X 24.
                            var nX = (Width / 2) - (_glyph.Width / 2);
                            if (Enabled)
                                g.DrawImage(_glyph, nX, nY);
                            else
                                ControlPaint.DrawImageDisabled(g, _glyph, nX, nY, Color.Silver);

                            // The text area moves below the image even when the image was centred
                            // for empty Text.
                            rect.Y += (_glyph.Height + _glyphOffset);
                            rect.Height -= _glyph.Height + _glyphOffset;
                        }
                    }
                    catch { }
                    // Caption and description are both centred horizontally in this layout.
                    nearStringFormat.Alignment = StringAlignment.Center;
                    using (var font = new Font(Font.Name, Font.Size + 1, FontStyle.Bold))
                    {

                        g.DrawString(Text, font, colorBrush, rect, nearStringFormat);
                        var stringSize = g.MeasureString(Text, font, rect.Size, nearStringFormat);

                        rect.Y += (int)stringSize.Height;
                        rect.Height -= (int)stringSize.Height;
                    };
                    g.DrawString(_strDescription, Font, colorBrush, rect, nearStringFormat);
                }
                }
        }
    }

    /// <summary>
    /// Designer for DescriptionButton that draws a dashed rectangle
    /// around the edge of the control while in design mode.
    /// </summary>
    internal class sytarexPlasticDescriptionButtonDesigner : ControlDesigner
    {
        #region Variables and constructor
        private Control objControl;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The control is kept so its size can be read when the outline is painted.
            objControl = (Control)component;
        }
        #endregion
        #region Methods

        // Draw the rectangle around the control.
        protected override void OnPaintAdornments(PaintEventArgs e)
        {
            // The outline is drawn 1 px inside the bounds so the right and bottom edges stay
            // visible. Any exception while painting it is ignored.
            base.OnPaintAdornments(e);

            try
            {
                Graphics g = e.Graphics;
                using (Pen objPen = new Pen(Color.Gray, 1))
                {
                    objPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                    // Draw the rectangle that just inside the visible bounds.

                    g.DrawRectangle(objPen, 0, 0, objControl.Width - 1, objControl.Height - 1);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
