/*
 * A self-drawn button control that can also serve as a form's button through IButtonControl.
 * Pointer and enable events keep hover and press flags. OnPaint reads these with Checked, the
 * default flag and the style enums to choose a Plastic face, a custom bitmap or no face. It then
 * draws the drop arrow at the right edge and the image and text in the space left. A click from
 * the mouse, Space, Enter or PerformClick runs OnClick, which toggles, opens any drop-down, sets
 * the form's DialogResult and raises Click, in that order. With ButtonType AutofitToText, the
 * width is recomputed when Text, Image or ButtonType change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// A Plastic push button for tool bars and dialogs: image and/or text on the Plastic gradient
    /// face, a checked state, an optional drop-down menu or control, and a DialogResult like a
    /// form button.
    /// </summary>
    [DefaultEvent("Click")]
    public class ToolButton : Control, IButtonControl
    {
        /// <summary>
        /// What a click does to Checked: Toggle flips it, the others leave it to the owner.
        /// AutofitToText also widens the button to its text.
        /// </summary>
        public enum ToolButtonType
        {
            Normal,
            Toggle,
            Button,
            Push,
            Standard,
            AutofitToText
        }

        /// <summary>
        /// What the face shows: Image and IconOnly the image alone, Dialog and NormalNoBorder
        /// text and image without the idle frame, the others image then text.
        /// </summary>
        public enum ToolButtonStyle
        {
            Normal,
            ImageAndText,
            Image,
            IconOnly,
            Check,
            CheckedFramedButton,
            Dialog,
            Fill,
            Flat,
            NormalAndDrop,
            NormalNoBorder,
            Plastic,
            RowFull,
            Small,
            ToolButton
        }

        /// <summary>
        /// Face drawn while the pointer is away: Invisible, Draw, Flat-like styles draw nothing
        /// until hover; the others draw the idle Plastic face.
        /// </summary>
        public enum ToolButtonBackground
        {
            Default,
            Auto,
            Normal,
            Solid,
            Filled,
            Gradient,
            Blend,
            OfficeTheme,
            DockBackground,
            Std,
            Draw,
            Indent,
            Invisible
        }

        /// <summary>
        /// When the drop arrow shows: never (None, Hidden), always (Always, DropAlways,
        /// SimpleDropArrow, Menu) or when a drop-down is set (Auto, Normal, Standard).
        /// </summary>
        public enum ToolButtonDropStyle
        {
            None,
            Auto,
            Normal,
            Standard,
            Always,
            DropAlways,
            SimpleDropArrow,
            Menu,
            Hidden
        }

        /// <summary>
        /// Center, Centered and Middle centre the text, Right right-aligns it, and Left, AlignLeft
        /// or any other value left-aligns it.
        /// </summary>
        public enum TextAlignments
        {
            Left,
            AlignLeft,
            Center,
            Centered,
            Middle,
            Right
        }

        /// <summary>
        /// Width in pixels of the band at the right edge kept for the drop arrow. It is used both
        /// when painting and in the autofit width.
        /// </summary>
        private const int ARROW_WIDTH = 10;

        private Image _image;
        private Bitmap _customDraw;
        private bool _checked;
        /// <summary>
        /// Set by the pointer handlers and cleared on leave and on enable changes. OnPaint reads
        /// them to pick the hover and pressed faces.
        /// </summary>
        private bool _mouseOver;
        private bool _mouseDown;
        private bool _showArrow;
        private bool _showDisabledBackground = true;
        /// <summary>
        /// Set through NotifyDefault when the form makes this its default button; while set and
        /// enabled, an inner focus frame is drawn.
        /// </summary>
        private bool _isDefault;
        private ToolButtonType _buttonType = ToolButtonType.Normal;
        private ToolButtonStyle _buttonStyle = ToolButtonStyle.ImageAndText;
        private ToolButtonBackground _backgroundStyle = ToolButtonBackground.Default;
        private ToolButtonDropStyle _dropArrowBehaviour = ToolButtonDropStyle.None;
        private TextAlignments _textAlignment = TextAlignments.Left;
        private DialogResult _dialogResult = DialogResult.None;
        private ContextMenuStrip _dropDownMenu;
        private Control _dropDownControl;
        /// <summary>
        /// Built on the first click that opens DropDownControl, then reused. It is disposed and
        /// cleared when the control changes or the button is disposed.
        /// </summary>
        private ToolStripDropDown _dropDownHost;

        public ToolButton() : base()
        {
            // Selectable lets the button take focus, so Space and Enter reach OnKeyUp. With
            // StandardDoubleClick off, a quick second click counts as another click rather than a
            // double-click.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            BackColor = Color.Transparent;
            Font = new Font("Tahoma", 8.25F);
            // Minimum and maximum are both 22 high, so the height is fixed. The width stays
            // between 24 and 200, and this clamp also applies to widths set by AutofitToText.
            MaximumSize = new Size(200, 22);
            MinimumSize = new Size(24, 22);
            Size = new Size(24, 22);
        }

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Refits before repainting, so an autofit button grows or shrinks to the new text.
                AutofitToText();
                Invalidate();
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                AutofitToText();
                Invalidate();
            }
        }

        /// <summary>
        /// An own face: drawn stretched over the button instead of the Plastic face.
        /// </summary>
        public Bitmap CustomDraw
        {
            get { return _customDraw; }
            set
            {
                _customDraw = value;
                Invalidate();
            }
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Setting the same value returns early, so no repaint happens.
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                Invalidate();
            }
        }

        public ToolButtonType ButtonType
        {
            get { return _buttonType; }
            set
            {
                _buttonType = value;
                AutofitToText();
                Invalidate();
            }
        }

        public ToolButtonStyle ButtonStyle
        {
            get { return _buttonStyle; }
            set
            {
                _buttonStyle = value;
                Invalidate();
            }
        }

        public ToolButtonBackground BackgroundStyle
        {
            get { return _backgroundStyle; }
            set
            {
                _backgroundStyle = value;
                Invalidate();
            }
        }

        public ToolButtonDropStyle DropArrowBehaviour
        {
            get { return _dropArrowBehaviour; }
            set
            {
                _dropArrowBehaviour = value;
                Invalidate();
            }
        }

        public TextAlignments TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                _textAlignment = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Shows the drop arrow whatever DropArrowBehaviour says.
        /// </summary>
        public bool ShowArrow
        {
            get { return _showArrow; }
            set
            {
                _showArrow = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draws the grey face while disabled; without it a disabled button shows only its
        /// greyed image and text.
        /// </summary>
        public bool ShowDisabledBackground
        {
            get { return _showDisabledBackground; }
            set
            {
                _showDisabledBackground = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Menu opened under the button on a click, before Click is raised.
        /// </summary>
        public ContextMenuStrip DropDownMenu
        {
            get { return _dropDownMenu; }
            set
            {
                _dropDownMenu = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Control shown in a drop-down under the button on a click.
        /// </summary>
        public Control DropDownControl
        {
            get { return _dropDownControl; }
            set
            {
                _dropDownControl = value;
                // The old host wraps the old control. Disposing it makes the next click build a
                // host around the new control.
                if (_dropDownHost != null)
                {
                    _dropDownHost.Dispose();
                    _dropDownHost = null;
                }
                Invalidate();
            }
        }

        public DialogResult DialogResult
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }

        #endregion

        #region IButtonControl

        /// <summary>
        /// The form calls this when the button becomes, or stops being, its default button.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            _isDefault = value;
            Invalidate();
        }

        public void PerformClick()
        {
            if (CanSelect || Enabled)
            {
                // Goes through the same OnClick as the mouse, so toggling, drop-downs and
                // DialogResult all apply.
                OnClick(EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Places the button right after another one in a row, on the same line.
        /// </summary>
        public void Position(ToolButton previous)
        {
            // The gap is the larger of the previous button's right margin and this button's left
            // margin. With previous.Right 100 and margins of 3 and 5, X is 105.
            Location = new Point(previous.Right + Math.Max(previous.Margin.Right, Margin.Left), previous.Top);
        }

        #region Layout and paint

        private bool ArrowVisible
        {
            get
            {
                // ShowArrow is checked first and wins; None, Hidden and any unlisted value give no
                // arrow.
                if (_showArrow)
                {
                    return true;
                }
                switch (_dropArrowBehaviour)
                {
                    case ToolButtonDropStyle.Always:
                    case ToolButtonDropStyle.DropAlways:
                    case ToolButtonDropStyle.SimpleDropArrow:
                    case ToolButtonDropStyle.Menu:
                        return true;
                    case ToolButtonDropStyle.Auto:
                    case ToolButtonDropStyle.Normal:
                    case ToolButtonDropStyle.Standard:
                        return _dropDownMenu != null || _dropDownControl != null;
                }
                return false;
            }
        }

        private bool ShowsText
        {
            // An empty or null Text counts as no text, which leaves the text undrawn and centres
            // the image.
            get { return _buttonStyle != ToolButtonStyle.Image && _buttonStyle != ToolButtonStyle.IconOnly && !string.IsNullOrEmpty(Text); }
        }

        /// <summary>
        /// DockBackground hides the idle face along with Invisible and Draw. The Flat and
        /// NormalNoBorder button styles hide it whatever the background style.
        /// </summary>
        private bool DrawsIdleFace
        {
            get
            {
                switch (_backgroundStyle)
                {
                    case ToolButtonBackground.Invisible:
                    case ToolButtonBackground.Draw:
                    case ToolButtonBackground.DockBackground:
                        return false;
                }
                return _buttonStyle != ToolButtonStyle.Flat && _buttonStyle != ToolButtonStyle.NormalNoBorder;
            }
        }

        /// <summary>
        /// With AutofitToText the width becomes image, text, arrow and padding, within the
        /// minimum and maximum sizes.
        /// </summary>
        private void AutofitToText()
        {
            if (_buttonType != ToolButtonType.AutofitToText)
            {
                return;
            }
            // The 8 covers the 4-pixel inset OnPaint leaves on each side, and an image adds its
            // width plus the 3-pixel gap before the text. For example, a 16-pixel image, text
            // measuring 40 and a visible arrow give 8 + 19 + 40 + 10 = 77. A result over 200 is
            // clamped by MaximumSize.
            int width = 8;
            if (_image != null)
            {
                width += _image.Width + 3;
            }
            if (ShowsText)
            {
                width += TextRenderer.MeasureText(Text, Font).Width;
            }
            if (ArrowVisible)
            {
                width += ARROW_WIDTH;
            }
            Width = width;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // One pixel short of the client size, so the face's right and bottom edges are drawn
            // inside the control.
            Rectangle face = new Rectangle(0, 0, Width - 1, Height - 1);

            if (_customDraw != null)
            {
                // A custom bitmap replaces only the face. The default frame, arrow, image and text
                // are still drawn over it.
                g.DrawImage(_customDraw, ClientRectangle);
            }
            else if (!Enabled)
            {
                // A disabled button shows the grey face only when both ShowDisabledBackground and
                // the idle-face rules allow it.
                if (_showDisabledBackground && DrawsIdleFace)
                {
                    PlasticGradientRenderer.PaintBackground(g, face, false);
                }
            }
            else if (_mouseDown || _mouseOver || _checked || DrawsIdleFace)
            {
                // When enabled, the face is drawn while hovered, pressed or checked even if the
                // idle face is off. So Flat-like buttons show a face only on interaction or when
                // checked.
                PlasticGradientRenderer.PaintBackground(g, face, true, _mouseOver, _mouseDown, _checked);
            }
            if (_isDefault && Enabled)
            {
                // The frame is inset two pixels inside the face.
                Rectangle inner = face;
                inner.Inflate(-2, -2);
                ControlPaint.DrawFocusRectangle(g, inner);
            }

            // The content area starts 4 pixels in and loses 4 on each side. The arrow band and
            // then the image are cut off it in turn.
            Rectangle content = new Rectangle(4, 0, Width - 8, Height);
            if (ArrowVisible)
            {
                // The arrow band sits 2 pixels from the right edge. On a 24 by 22 button it spans
                // x 12 to 22, with its centre at (17, 11), where a downward triangle 6 wide and 3
                // tall is filled.
                Rectangle arrow = new Rectangle(Width - ARROW_WIDTH - 2, 0, ARROW_WIDTH, Height);
                int cx = arrow.X + arrow.Width / 2;
                int cy = Height / 2;
                Point[] points = { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) };
                g.FillPolygon(Enabled ? Brushes.Black : Brushes.DimGray, points);
                content.Width -= ARROW_WIDTH;
            }

            bool showsText = ShowsText;
            if (_image != null)
            {
                int x;
                // With no text the image is centred in the content; with text it sits at the left
                // and the text follows.
                if (!showsText)
                {
                    x = content.X + (content.Width - _image.Width) / 2;
                }
                else
                {
                    x = content.X;
                }
                // Vertically centred. An image taller than the button gets a negative y and is
                // clipped at top and bottom.
                int y = (Height - _image.Height) / 2;
                if (Enabled)
                    g.DrawImage(_image, x, y, _image.Width, _image.Height);
                else
                    ControlPaint.DrawImageDisabled(g, _image, x, y, Color.Transparent);
                if (showsText)
                {
                    // The text starts after the image plus the same 3-pixel gap that AutofitToText
                    // counts.
                    content.X += _image.Width + 3;
                    content.Width -= _image.Width + 3;
                }
            }

            if (showsText)
            {
                // The text stays on one line and is cut with an ellipsis when it overflows the
                // content area.
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
                switch (_textAlignment)
                {
                    case TextAlignments.Center:
                    case TextAlignments.Centered:
                    case TextAlignments.Middle:
                        flags |= TextFormatFlags.HorizontalCenter;
                        break;
                    case TextAlignments.Right:
                        flags |= TextFormatFlags.Right;
                        break;
                    default:
                        flags |= TextFormatFlags.Left;
                        break;
                }
                TextRenderer.DrawText(g, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, flags);
            }
        }

        #endregion

        #region Mouse

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _mouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseOver = false;
            // Clearing the press too keeps the pressed face from lingering after the pointer
            // leaves with the button held.
            _mouseDown = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button shows the pressed face, while releasing any button clears it.
            if (e.Button == MouseButtons.Left)
            {
                _mouseDown = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _mouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// A click toggles Checked for Toggle buttons, opens the drop-down menu or control, sets
        /// the owning form's DialogResult when one is given, then raises Click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Order matters: Checked is already flipped, and any drop-down already open, when the
            // Click handlers run.
            if (_buttonType == ToolButtonType.Toggle)
            {
                Checked = !_checked;
            }
            // A menu takes precedence over a control when both are set. Either one opens at the
            // button's bottom-left corner.
            if (_dropDownMenu != null)
            {
                _dropDownMenu.Show(this, new Point(0, Height));
            }
            else if (_dropDownControl != null)
            {
                if (_dropDownHost == null)
                {
                    _dropDownHost = new ToolStripDropDown();
                    _dropDownHost.Padding = Padding.Empty;
                    // The hosted item takes the control's size with no margin or padding. That
                    // size is captured once, when the host is built.
                    _dropDownHost.Items.Add(new ToolStripControlHost(_dropDownControl) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = _dropDownControl.Size });
                }
                _dropDownHost.Show(this, new Point(0, Height));
            }
            if (_dialogResult != DialogResult.None)
            {
                // Setting DialogResult on a modal form closes it. A button with no owning form
                // sets nothing.
                Form form = FindForm();
                if (form != null)
                {
                    form.DialogResult = _dialogResult;
                }
            }
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Acting on key release means a held Space or Enter gives a single click, not a repeat
            // per key-down.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
            {
                PerformClick();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Clears stale hover and press, so a re-enabled button does not show a highlight left
            // over from before.
            _mouseDown = false;
            _mouseOver = false;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the host built by this class is disposed here. DropDownMenu and DropDownControl
            // are set from outside and are not disposed by this method.
            if (disposing && _dropDownHost != null)
            {
                _dropDownHost.Dispose();
                _dropDownHost = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
