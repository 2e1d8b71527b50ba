/*
 * Paints flat combo-box and tool-button visuals onto a Graphics supplied by the caller, for custom
 * controls to use in their own paint handlers. For combos, callers turn control flags into a
 * ComboDrawStyle with StyleFromFlags and pass it to DrawCombo or DrawPicker. Those two resolve
 * fill and border colours and forward to the colour-based DrawCombo. The colour-based DrawCombo
 * carves one rectangle from right to left: border box, arrow, optional image, and then the text
 * fills what is left. For tool buttons, DrawToolButton picks a gradient background from hover and
 * press state and then centres a glyph. No state is kept between calls.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.Plastic
{
    public static class ControlRenderHelper
    {
        public enum ComboDrawStyle
        {
            Normal,
            MouseOver,
            Pressed,
            Selected,
            Disabled,
            ReadOnly
        }

        public enum ToolDrawStyle
        {
            Normal,
            Hilight,
            Pressed,
            Checked,
            Disabled
        }
        /// <summary>
        /// Arrow geometry in pixels. ARROW_WIDTH equals the 7-pixel span that DrawArrow strokes,
        /// and it is the width DrawCombo reserves for the arrow.
        /// </summary>
        private const int ARROW_WIDTH = 7;
        private const int ARROW_HEIGHT = 4;
        private const float RADIUS = 1;
        private const int PAD = 2;

        public const int HEIGHT = 22;
        public static void DrawCombo(Graphics g,
                                     Rectangle rect,
                                     ComboDrawStyle style,
                                     Image image = null,
                                     string text = null,
                                     Font font = null,
                                     bool drawArrow = true,
                                     StringAlignment Alignment = StringAlignment.Near)
        {
            var fill = StandardColors.ComboFillNormal;
            var border = StandardColors.ComboBorderNormal;
            // GetColorFromStyle overwrites both outputs. It starts from the normal pair and
            // replaces only the colours the style changes.
            GetColorFromStyle(style, out fill, out border);
            // Only Disabled greys the text and suppresses the arrow. ReadOnly keeps the arrow and
            // black text and changes only the colours.
            DrawCombo(g, rect, fill, border, image, text, font, drawArrow, style == ComboDrawStyle.Disabled, Alignment);
        }

        public static void DrawPicker(Graphics g,
                                      Rectangle rect,
                                      ComboDrawStyle style,
                                      Image image = null,
                                      string text = null,
                                      Font font = null,
                                      bool drawArrow = true,
                                      StringAlignment Alignment = StringAlignment.Near)
        {
            var fill = StandardColors.ComboFillNormal;
            var border = StandardColors.ComboBorderNormal;
            GetColorFromStyle(style, out fill, out border);
            // A picker differs from a combo only in the Normal state, which uses the text-field
            // fill. Every other state matches DrawCombo.
            if (style == ComboDrawStyle.Normal)
                fill = StandardColors.ComboFillNormalText;
            DrawCombo(g, rect,
                      fill,
                      border,
                      image, text, font, drawArrow, style == ComboDrawStyle.Disabled, Alignment);
        }

        /// <summary>
        /// Pressed, Selected and Disabled change only the fill and keep the normal border. ReadOnly
        /// and MouseOver change both colours. Normal keeps the normal pair.
        /// </summary>
        private static void GetColorFromStyle(ComboDrawStyle style, out Color fillColor, out Color borderColor)
        {
            fillColor = StandardColors.ComboFillNormal;
            borderColor = StandardColors.ComboBorderNormal;
            if (style == ComboDrawStyle.Disabled)
            {
                fillColor = StandardColors.ComboFillDisabled;
            }
            else if (style == ComboDrawStyle.ReadOnly)
            {
                fillColor = StandardColors.ComboFillReadOnly;
                borderColor = StandardColors.ComboBorderReadOnly;
            }
            else if (style == ComboDrawStyle.MouseOver)
            {
                fillColor = StandardColors.ComboFillMouseOver;
                borderColor = StandardColors.ComboBorderMouseOver;
            }
            else if (style == ComboDrawStyle.Pressed)
            {
                fillColor = StandardColors.ComboFillPressed;
            }
            else if (style == ComboDrawStyle.Selected)
            {
                fillColor = StandardColors.ComboFillSelected;
            }
        }

        /// <summary>
        /// draws a standard combo type control
        /// 'draw arrow' makes the arrow invisible, but leaves the control width in tact
        /// use for standalone controls
        /// </summary>
        public static void DrawCombo(Graphics g,
                                     Rectangle rect,
                                     Color fillColor, Color borderColor,
                                     Image image = null,
                                     string text = null,
                                     Font font = null,
                                     bool drawArrow = true, bool Disabled = false, StringAlignment Alignment = StringAlignment.Near)
        {
            //now check some dimensions
            rect.Width--; //1 px on right            
            // rect is a value copy, so the shrinking steps below never alter the caller's
            // rectangle. Example: a rect at X 0 that is 100 wide becomes 99 wide here, then X 2
            // and 95 wide after the inset, then 88 wide once the arrow is reserved.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawBox(rect, fillColor, borderColor, RADIUS);
            rect.Inflate(-2, 0);
            // When drawArrow is false or the style is disabled, no arrow is drawn and nothing is
            // reserved on the right, so the text can run to the inset edge.
            if (drawArrow && !Disabled)
            {
                DrawArrow(g, rect);
                rect.Width -= ARROW_WIDTH;
            }

            if (image != null)
            {
                // The image sits 1 px further in, and the text starts 2 px past the image's right
                // edge. Continuing the example with a 16-wide image, X goes from 3 to 21 and the
                // width from 86 to 68.
                rect.Inflate(-1, 0);
                var x = rect.X;
                // Y is offset by rect.Y so the image is centered vertically within the rect.
                var y = rect.Y + (rect.Height / 2) - (image.Height / 2);
                g.DrawImage(image, x, y);
                var w = image.Width + 2;
                rect.X += w;
                rect.Width -= w;
            }

            if (!string.IsNullOrEmpty(text))
            {
                // The text box loses 1 px at the bottom, which moves the vertically centred text
                // up by half a pixel.
                rect.Height--;
                if (font == null)
                    font = new Font("Tahoma", 9f, FontStyle.Regular);
                using (var sel = new StringFormat())
                {
                    sel.LineAlignment = StringAlignment.Center;
                    // Text that does not fit the remaining width is cut with an ellipsis on one
                    // line rather than wrapping to a second line.
                    sel.Trimming = StringTrimming.EllipsisCharacter;
                    sel.FormatFlags = StringFormatFlags.NoWrap;
                    sel.Alignment = Alignment;
                    g.DrawString(text,
                                 font,
                                 Disabled ? Brushes.DimGray : Brushes.Black,
                                 rect,
                                 sel);
                }
            }
        }

        /// <summary>
        /// this draws the standard down arrow in the flat combo box (right part of the control)
        /// </summary>
        public static void DrawArrow(Graphics g, Rectangle r)
        {
            // x is the arrow's left edge, 10 px in from the rectangle's right edge; the two
            // strokes span x to x + 7.
            float x = r.Right - PAD - 8;
            //I don't know why this works, isn't there a better way to get good arrow pos?
            //must be more than just windows, GDI, GDI+ mixing
            float y = r.Y + (r.Height / 2) - (ARROW_HEIGHT) + 1.5f;
            using (var p = new Pen(Color.Black, 1.5f))
            {
                // The left stroke runs down to the tip at x + 3. The right stroke starts one pixel
                // further right and rises to x + 7, so the V has a 1-pixel flat bottom.
                g.DrawLine(p, x, y, x + 3, y + ARROW_HEIGHT - .5f);
                g.DrawLine(p, x + 3 + 1, y + ARROW_HEIGHT - .5f, x + 7, y);
            }

        }
        public static ComboDrawStyle StyleFromFlags(bool IsMouseOver,
                                                    bool IsEnabled,
                                                    bool IsPressed = false,
                                                    bool IsSelected = false,
                                                    bool IsReadOnly = false)
        {
            // Checks run in priority order: Disabled beats everything, then ReadOnly, Pressed,
            // Selected and MouseOver. For example, pressed and hovered together give Pressed.
            if (!IsEnabled)
                return ComboDrawStyle.Disabled;

            if (IsReadOnly)
                return ComboDrawStyle.ReadOnly;

            if (IsPressed)
                return ComboDrawStyle.Pressed;

            if (IsSelected)
                return ComboDrawStyle.Selected;

            if (IsMouseOver)
                return ComboDrawStyle.MouseOver;

            return ComboDrawStyle.Normal;
        }





        public static void DrawToolBackground(this Graphics dc, Rectangle Rect, ToolDrawStyle State)
        {
            // Normal and Disabled leave the background as it is, so only hover, press and checked
            // states paint a gradient.
            if (State == ToolDrawStyle.Normal || State == ToolDrawStyle.Disabled) return;
            //select appropriate colors
            GradientItemColors ColorSet;
            switch (State)
            {
                // Hilight uses the renderer's selected colour set.
                case ToolDrawStyle.Hilight:
                    ColorSet = PlasticGradientRenderer.ColorsSelected;
                    break;
                case ToolDrawStyle.Pressed:
                    ColorSet = PlasticGradientRenderer.ColorsPressed;
                    break;
                case ToolDrawStyle.Disabled:
                    ColorSet = PlasticGradientRenderer.ColorsDisabled;
                    break;
                case ToolDrawStyle.Checked:
                    ColorSet = PlasticGradientRenderer.ColorsChecked;
                    break;
                default:
                    ColorSet = PlasticGradientRenderer.ColorsEnabledNormal;
                    break;
            }

            // The gradient fills the whole rectangle with a border on all sides.
            PlasticGradientRenderer.DrawGradientRectangle(dc, Rect, ColorSet, ButtonBorders.Full);
        }

        public static void DrawToolButton(this Graphics g,
                                          Rectangle rectButton,
                                          Image glyph,
                                          bool isMouseOver = false,
                                          bool isMousePressed = false)
        {
            // A background is drawn only while the pointer is over the button, so a press without
            // hover draws just the glyph.
            if (isMouseOver)
            {
                if (isMousePressed)
                    DrawToolBackground(g, rectButton, ToolDrawStyle.Pressed);
                else
                    DrawToolBackground(g, rectButton, ToolDrawStyle.Hilight);
            }

            // The glyph is drawn after the background, so it lies on top of it.
            g.DrawImageCentered(glyph, rectButton);
        }
    }
}
