/*
 * A tool strip drop-down button that shows a color swatch beside a glyph and opens a palette popup
 * for editing that color. Init creates the palette and popup once, and OnDropDownShow copies the
 * current color and options into the palette and sizes it before each opening. _Color is the color
 * being shown while _OldColor is the committed one: ColorPreview changes only _Color, ColorChanged
 * and AlphaChanged commit, and closing the popup always copies _OldColor back into _Color. Because
 * of this, a previewed color that was never committed is dropped on close. ConstructImage rebuilds
 * the button image whenever the shown color or glyph changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Style;
using static SYTAREX.UI.Style.StyleColor;

namespace SYTAREX.UI.Plastic
{
    public class ToolStripColorPicker : ToolStripDropDownButton, IColorPicker
    {
        /// <summary>
        /// Color.Empty stands for "no color" and is drawn as a black cross instead of a swatch.
        /// </summary>
        private Color _Color = Color.BlueViolet;
        private Popup _popup;
        private sytarexColorPickerPalette _Palette;
        private bool _blnShowNone;
        private ColorPreviewStyles _PreviewStyle;
        private bool _blnShowAlpha;
        /// <summary>
        /// A null glyph shrinks the generated image to 16x16, but the default resource is still
        /// drawn in its place.
        /// </summary>
        private Bitmap _bmpGlyph = Properties.Resources.SMStyleColor;
        /// <summary>
        /// Committed color, snapshotted on each drop-down show and restored into _Color when the
        /// popup closes.
        /// </summary>
        private Color _OldColor;


        public ToolStripColorPicker()
        {
            Init();
        }

        public ToolStripColorPicker(SimpleEventHandler ChangedDelegate)
        {
            Init();
            // The handler runs on every popup close, whether or not the color actually changed.
            Changed += ChangedDelegate;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (_Palette != null)
                {
                    // The palette is detached from this button before it is disposed, and the
                    // popup is disposed after it.
                    _Palette._Parent = null;
                    _Palette.Dispose();
                }
                
                if (_popup != null)
                {
                    _popup.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public Color Color
        {
            get { return _Color; }
            set
            {
                // Redraws the swatch but does not raise Changed.
                _Color = value;
                ConstructImage();
            }
        }

        public bool ShowAlpha
        {
            get { return _blnShowAlpha; }
            set
            {
                _blnShowAlpha = value;
                // Only invalidates the item; the swatch image picks up the new setting on the next
                // ConstructImage call.
                this.Invalidate();
            }
        }

        public ColorPreviewStyles PreviewStyle
        {
            get { return _PreviewStyle; }
            set
            {
                _PreviewStyle = value;
                this.Invalidate();
            }
        }


        public bool ShowNone
        {
            get { return _blnShowNone; }
            // Read only when the drop-down opens, where it adds 13 pixels of palette height.
            set { _blnShowNone = value; }
        }

        public Bitmap Glyph
        {
            get { return _bmpGlyph; }
            set { _bmpGlyph = value; ConstructImage(); this.Invalidate(); }
        }

        private void Init()
        {
            DisplayStyle = ToolStripItemDisplayStyle.Image;

            // The palette is created first because the popup wraps it; assigning DropDown makes
            // the base button open this popup.
            _Palette = new sytarexColorPickerPalette(this);
            _popup = new Popup(_Palette);
            _popup.Closed += new ToolStripDropDownClosedEventHandler(popup_Closed);

            DropDown = _popup;

            // Builds the image at construction so the item has a swatch before any color is set.
            ConstructImage();
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            if (_Color == Color.Empty)
            {
                // The palette's alpha slider is inverted: opaque A=255 maps to 0 and A=128 maps to
                // 127, and Empty counts as opaque.
                _Palette.Alpha.Value = 0;
            }
            else
            {
                _Palette.Alpha.Value = 255 - _Color.A;
            }

            // Snapshot used by popup_Closed and ColorReset to restore the color.
            _OldColor = _Color;

            _Palette.PreviewColor = _Color;
                                    
            _Palette.ShowAlpha = _blnShowAlpha;
            _Palette.ShowNone = _blnShowNone;

            // Base height 103, plus 15 for the alpha row and 13 for the none row, so showing both
            // gives 131.
            const int DefaultHeight = 103;
            int Height = DefaultHeight;

            if (_blnShowAlpha)
                Height += 15;

            if (_blnShowNone)
                Height += 13;

            // Setting minimum and maximum to the same size pins the palette height before the
            // popup resizes to fit it.
            _Palette.Size = _Palette.MinimumSize = _Palette.MaximumSize = new Size(_Palette.Width, Height);
            _Palette.Size = _Palette.Size;
            _popup.ResizeContents();

            base.OnDropDownShow(e);
        }
        
        private void ConstructImage()
        {
            //always create image twice the expected width
            //like content width is 16, then create image
            //with width 32

            Bitmap bmpGlyph;

            if (_bmpGlyph == null)
            {
                bmpGlyph = new Bitmap(16, 16);
            }
            else
            {
                // With a 32x16 image the swatch rectangle below becomes (13,3,17,10), to the right
                // of the glyph drawn at (0,3); a 16x16 image leaves it only 1 pixel wide.
                bmpGlyph = new Bitmap(32, 16);
            }

            using (Graphics g = Graphics.FromImage(bmpGlyph))
            {
                Rectangle imgRect = bmpGlyph.GetRectBounds();
                Rectangle innerRect =
                        new Rectangle(imgRect.X + 13, imgRect.Y + 3,
                        imgRect.Width - 15, imgRect.Height - 6);

                if (this.Enabled == true)
                {
                    g.DrawImage(_bmpGlyph ?? Properties.Resources.SMStyleColor, 0, 3);

                    if (_Color == Color.Empty)
                    {                        
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.DrawLine(Pens.Black, innerRect.Left, innerRect.Top, innerRect.Right, innerRect.Bottom);
                        g.DrawLine(Pens.Black, innerRect.Left, innerRect.Bottom, innerRect.Right, innerRect.Top);
                    }
                    else
                    {
                        // This brush forces full opacity so the swatch shows the pure color.
                        using (SolidBrush sb = new SolidBrush(Color.FromArgb(255, _Color)))
                        {
                            if (_blnShowAlpha == true)
                            {
                                // With alpha shown, a checker pattern is painted first, then the
                                // translucent color over the whole rectangle, then the opaque
                                // color over the left half, so both versions are visible side by
                                // side.
                                using (TextureBrush texture = new TextureBrush(Properties.Resources.TransPat))
                                {
                                    g.FillRectangle(texture, innerRect);
                                    Rectangle sophisticatedRect = innerRect;
                                    sophisticatedRect.Width /= 2;
                                    g.FillRectangle(new SolidBrush(_Color), innerRect);
                                    g.FillRectangle(sb, sophisticatedRect);
                                }
                            }
                            else
                            {
                                g.FillRectangle(sb, innerRect);
                            }
                        }
                    }

                    g.DrawRectangle(Pens.SlateGray, innerRect);            
                }
                else
                {
                    // When disabled, only a grayed glyph is drawn and no swatch.
                    ControlPaint.DrawImageDisabled(g, _bmpGlyph ?? Properties.Resources.SMStyleColor, 0, 3, Color.Gray);
                }
            }

            this.Image = bmpGlyph;
        }

        private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Any preview that was not committed is reverted before Changed fires.
            _Color = _OldColor;
            ConstructImage();

            if (Changed != null)            
                Changed(this);            
        }

        #region iic_Glyph_Color Members
        public event SimpleEventHandler Changed;        
        public void ColorChanged()
        {
            // Commits the palette's preview so that closing keeps it.
            _OldColor = _Palette.PreviewColor;
        }

        public void ColorReset()
        {
            // Reverts the shown color to the committed one and redraws.
            _Color = _OldColor;
            ConstructImage();
        }

        public void ColorPreview()
        {
            // Changes the shown color without redrawing or committing.
            _Color = _Palette.PreviewColor;
        }

        public void AlphaChanged()
        {
            // Only the alpha is taken from the preview: with old (255,10,20,30) and preview alpha
            // 128, both fields become (128,10,20,30).
            Color color = _Palette.PreviewColor;
            byte bAlpha = color.A;

            _Color = _OldColor = Color.FromArgb(bAlpha, _OldColor);
            ConstructImage();
        }
        #endregion
    }
}
