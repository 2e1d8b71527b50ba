/*
 * A panel paints a 28-pixel caption bar and places all of its other child controls as rows beneath
 * it. The image, check box, caption and collapse arrow are painted, not controls. Their rectangles
 * are recomputed from Width and the show flags each time they are used, so painting, layout and
 * mouse hit tests agree. OnLayout puts the tool strip at the right of the bar and stacks the rows
 * by FlowDirection. AutoSizeHeightToFitContents measures the rows to set Height, and
 * UpdateCollapseState shrinks the panel to the bar or grows it back. Caption renaming uses a
 * TextBox created on first use and hidden afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    /// <summary>
    /// A group of parameter rows under a caption bar. The bar shows the image, an optional check
    /// box, the caption, an optional tool bar and an optional collapse button. The rows are
    /// stacked below the bar in FlowDirection; collapsing leaves only the bar.
    /// </summary>
    public class ParameterPanel : Panel
    {
        /// <summary>
        /// Rows start at this height plus Padding.Top, and a collapsed panel is exactly this height
        /// plus Padding.Top.
        /// </summary>
        private const int HEADER_HEIGHT = 28;
        /// <summary>
        /// The image and the collapse arrow are both drawn in a square of this size.
        /// </summary>
        private const int GLYPH = 16;

        private readonly PlasticToolStrip _toolbar;
        /// <summary>
        /// Rows in this set keep their own width instead of being stretched across the panel.
        /// </summary>
        private readonly HashSet<Control> _noAutoLayout = new HashSet<Control>();
        private Image _image;
        private bool _checked;
        private bool _collapsed;
        private bool _showCheckbox;
        private bool _showCollapse;
        private bool _showToolbar;
        private bool _expandOnCheck;
        private bool _allowCaptionEdit;
        private FlowDirection _flowDirection = FlowDirection.TopDown;
        private int _expandedHeight;
        /// <summary>
        /// This editor is created on the first StartCaptionEdit and then only shown or hidden. Rows
        /// skips it.
        /// </summary>
        private TextBox _captionEditor;

        /// <summary>
        /// Raised when the user ticks or clears the caption check box.
        /// </summary>
        public event SimpleEventHandler CheckChanged;

        /// <summary>
        /// Raised when the panel collapses or expands.
        /// </summary>
        public event SimpleEventHandler StateChanged;

        /// <summary>
        /// Raised when the user renamed the caption.
        /// </summary>
        public event SimpleEventHandler CaptionChanged;

        public ParameterPanel() : base()
        {
            // The bar is painted by the control with double buffering. ResizeRedraw is needed
            // because the collapse arrow and caption positions depend on Width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            _toolbar = new PlasticToolStrip();
            _toolbar.GripStyle = ToolStripGripStyle.Hidden;
            // With Dock None, OnLayout alone positions the strip inside the caption bar.
            _toolbar.Dock = DockStyle.None;
            _toolbar.AutoSize = true;
            _toolbar.BackColor = Color.Transparent;
            _toolbar.OverrideBackground = true;
            // The strip stays hidden until ShowToolbar is set.
            _toolbar.Visible = false;
            Controls.Add(_toolbar);
            _expandedHeight = Height;
        }

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Only the bar is repainted, since that is the only place the caption is drawn.
                Invalidate(HeaderRect);
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate(HeaderRect);
            }
        }

        /// <summary>
        /// State of the caption check box. With ExpandOnCheck, checking expands the panel and
        /// clearing collapses it.
        /// </summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // The setter only stores the value and repaints. It does not change the collapse
                // state until UpdateCollapseState runs.
                _checked = value;
                Invalidate(HeaderRect);
            }
        }

        public bool Collapsed
        {
            get { return _collapsed; }
            set
            {
                // An unchanged value skips the height change and StateChanged.
                if (_collapsed == value)
                {
                    return;
                }
                _collapsed = value;
                UpdateCollapseState();
            }
        }

        public bool ShowCheckbox
        {
            get { return _showCheckbox; }
            set
            {
                _showCheckbox = value;
                // CaptionRect reads this flag, so showing the box shifts the caption 17 px to the
                // right on the next paint.
                Invalidate(HeaderRect);
            }
        }

        public bool ShowCollapse
        {
            get { return _showCollapse; }
            set
            {
                _showCollapse = value;
                // Layout runs again because the tool strip's right edge sits left of the collapse
                // button when that button is shown.
                PerformLayout();
                Invalidate(HeaderRect);
            }
        }

        public bool ShowToolbar
        {
            get { return _showToolbar; }
            set
            {
                _showToolbar = value;
                _toolbar.Visible = value;
                PerformLayout();
            }
        }

        public bool ExpandOnCheck
        {
            get { return _expandOnCheck; }
            set { _expandOnCheck = value; }
        }

        /// <summary>
        /// Lets a double click on the caption rename the panel.
        /// </summary>
        public bool AllowCaptionEdit
        {
            get { return _allowCaptionEdit; }
            set { _allowCaptionEdit = value; }
        }

        /// <summary>
        /// Direction in which the rows are stacked.
        /// </summary>
        public FlowDirection FlowDirection
        {
            get { return _flowDirection; }
            set
            {
                _flowDirection = value;
                PerformLayout();
            }
        }

        /// <summary>
        /// The tool bar in the caption bar, shown with ShowToolbar.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PlasticToolStrip Toolbar
        {
            get { return _toolbar; }
        }

        #endregion

        #region Tool bar

        public ToolStripButtonEx AddCommandButton(Image image, string text, EventHandler onClick)
        {
            var button = new ToolStripButtonEx();
            button.Image = image;
            button.Text = text;
            // An empty text makes the button show only its image.
            button.DisplayStyle = string.IsNullOrEmpty(text) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (onClick != null)
            {
                button.Click += onClick;
            }
            _toolbar.Items.Add(button);
            // Layout runs again so the strip is placed using its new PreferredSize.
            PerformLayout();
            return button;
        }

        public ToolStripDropDownButton AddDropDown(Image image, string text, EventHandler onClick)
        {
            var button = new ToolStripDropDownButton(text, image);
            button.DisplayStyle = string.IsNullOrEmpty(text) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            if (onClick != null)
            {
                button.Click += onClick;
            }
            _toolbar.Items.Add(button);
            PerformLayout();
            return button;
        }

        public ToolStripSeparator AddSeperator()
        {
            var separator = new ToolStripSeparator();
            _toolbar.Items.Add(separator);
            return separator;
        }

        #endregion

        #region Layout

        private Rectangle HeaderRect
        {
            get { return new Rectangle(0, 0, Width, HEADER_HEIGHT); }
        }

        private Rectangle CheckboxRect
        {
            get
            {
                // The check box follows the image when there is one. With an image it sits at (24,
                // 7); without one at (4, 7).
                int x = 4 + (_image != null ? GLYPH + 4 : 0);
                return new Rectangle(x, (HEADER_HEIGHT - 13) / 2, 13, 13);
            }
        }

        private Rectangle CollapseRect
        {
            // The arrow square is 4 px from the right edge, at y 6.
            get { return new Rectangle(Width - GLYPH - 4, (HEADER_HEIGHT - GLYPH) / 2, GLYPH, GLYPH); }
        }

        private Rectangle CaptionRect
        {
            get
            {
                // With an image and a check box the caption starts at x 41. In a 200-wide panel
                // with a collapse button it ends at x 176, so its width is 135.
                int x = 4 + (_image != null ? GLYPH + 4 : 0) + (_showCheckbox ? 17 : 0);
                int right = _showCollapse ? CollapseRect.Left - 2 : Width - 4;
                if (_showToolbar && _toolbar.Visible)
                {
                    // This reads the Left value that OnLayout last gave the strip, so the caption
                    // stops 2 px short of it.
                    right = Math.Min(right, _toolbar.Left - 2);
                }
                return new Rectangle(x, 0, Math.Max(right - x, 1), HEADER_HEIGHT);
            }
        }

        /// <summary>
        /// Keeps a control where it was placed instead of stretching it across the row.
        /// </summary>
        public void SetAutoLayout(Control control, bool autoLayout)
        {
            if (autoLayout)
                _noAutoLayout.Remove(control);
            else
                _noAutoLayout.Add(control);
            // Layout runs again so the new stretch rule takes effect.
            PerformLayout();
        }

        private IEnumerable<Control> Rows()
        {
            // Rows are stacked in the order they were added, as in a flow layout panel.
            for (int i = 0; i < Controls.Count; i++)
            {
                Control c = Controls[i];
                // The tool strip and caption editor live in the bar, so they are not laid out as
                // rows or measured for height.
                if (c != _toolbar && c != _captionEditor)
                    yield return c;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_showToolbar)
            {
                // The strip is right-aligned before the collapse button, centred vertically and no
                // taller than the bar. In a 200-wide panel with a collapse button, a 50x25 strip
                // lands at (126, 1).
                int right = _showCollapse ? CollapseRect.Left - 2 : Width - 4;
                Size size = _toolbar.PreferredSize;
                _toolbar.SetBounds(Math.Max(right - size.Width, 0), Math.Max((HEADER_HEIGHT - size.Height) / 2, 0), size.Width, Math.Min(size.Height, HEADER_HEIGHT));
            }
            // Padding applies to the row area below the bar, not to the bar itself.
            int x = Padding.Left;
            int y = Padding.Top + HEADER_HEIGHT;
            foreach (Control c in Rows())
            {
                if (!c.Visible)
                {
                    continue;
                }
                if (_flowDirection == FlowDirection.TopDown || _flowDirection == FlowDirection.BottomUp)
                {
                    // A row is stretched only if it is anchored right and not in _noAutoLayout. It
                    // then spans the client width minus Padding and its margins; otherwise it
                    // keeps its width.
                    int width = _noAutoLayout.Contains(c) || (c.Anchor & AnchorStyles.Right) == 0 ? c.Width : ClientSize.Width - Padding.Horizontal - c.Margin.Horizontal;
                    // BottomUp is stacked downward in the same way as TopDown.
                    c.SetBounds(x + c.Margin.Left, y + c.Margin.Top, width, c.Height);
                    y += c.Height + c.Margin.Vertical;
                }
                else
                {
                    // Both horizontal directions place rows left to right in a single line,
                    // without wrapping and without stretching.
                    c.SetBounds(x + c.Margin.Left, y + c.Margin.Top, c.Width, c.Height);
                    x += c.Width + c.Margin.Horizontal;
                }
            }
        }

        /// <summary>
        /// Fits the height to the caption bar and the visible rows (the caption bar alone when
        /// collapsed); with Refresh the panel is repainted at once.
        /// </summary>
        public void AutoSizeHeightToFitContents(bool Refresh = false)
        {
            if (_collapsed)
            {
                // This branch leaves _expandedHeight untouched.
                Height = HEADER_HEIGHT + Padding.Top;
            }
            else
            {
                // Layout runs first so every row's Bottom is current before it is measured.
                PerformLayout();
                int bottom = Padding.Top + HEADER_HEIGHT;
                foreach (Control c in Rows())
                {
                    // While the panel is hidden its children report Visible as false, so all rows
                    // are counted instead of none.
                    if (c.Visible || !Visible)
                    {
                        bottom = Math.Max(bottom, c.Bottom + c.Margin.Bottom);
                    }
                }
                // For example, with zero padding and rows ending at 60 and 90, Height becomes 90.
                Height = bottom + Padding.Bottom;
                _expandedHeight = Height;
            }
            if (Refresh)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Applies Collapsed (and, with ExpandOnCheck, Checked) to the height and repaints the
        /// caption bar; raises StateChanged when the height changed.
        /// </summary>
        public void UpdateCollapseState()
        {
            if (_expandOnCheck && _showCheckbox)
            {
                // When ExpandOnCheck applies to a shown check box, Checked decides the collapse
                // state and overrides Collapsed.
                _collapsed = !_checked;
            }
            int oldHeight = Height;
            if (_collapsed)
            {
                // The current height is kept only if it is larger than the bar, so collapsing
                // twice does not store the bar height.
                if (Height > HEADER_HEIGHT + Padding.Top)
                {
                    _expandedHeight = Height;
                }
                Height = HEADER_HEIGHT + Padding.Top;
            }
            else
            {
                AutoSizeHeightToFitContents();
            }
            // The whole panel is invalidated, because the arrow's direction and the rows'
            // visibility both change.
            Invalidate();
            // StateChanged is raised only when the height actually moved.
            if (oldHeight != Height)
            {
                StateChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// Derived panels copy their model into the rows here.
        /// </summary>
        public virtual void UpdateReadouts()
        {
        }

        #endregion

        #region Paint and mouse

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle header = HeaderRect;
            // The gradient runs vertically from light to darker. Its rectangle is at least 1 px
            // wide because the brush does not accept an empty rectangle.
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, Math.Max(Width, 1), HEADER_HEIGHT), Color.FromArgb(250, 250, 251), Color.FromArgb(220, 223, 228), 90f))
            {
                g.FillRectangle(brush, header);
            }
            g.DrawLine(Pens.Silver, 0, HEADER_HEIGHT - 1, Width, HEADER_HEIGHT - 1);
            if (_image != null)
            {
                if (Enabled)
                    g.DrawImage(_image, 4, (HEADER_HEIGHT - GLYPH) / 2, GLYPH, GLYPH);
                else
                    ControlPaint.DrawImageDisabled(g, _image, 4, (HEADER_HEIGHT - GLYPH) / 2, Color.Transparent);
            }
            if (_showCheckbox)
            {
                ControlPaint.DrawCheckBox(g, CheckboxRect, (_checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            }
            // While the editor is open it covers the caption, so the text is not drawn underneath
            // it as well.
            if (_captionEditor == null || !_captionEditor.Visible)
            {
                using (var font = new Font(Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(g, Text, font, CaptionRect, Enabled ? Color.FromArgb(30, 30, 30) : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                }
            }
            if (_showCollapse)
            {
                Rectangle r = CollapseRect;
                int cx = r.X + r.Width / 2;
                int cy = r.Y + r.Height / 2;
                // A collapsed panel shows a downward arrow, and an expanded one an upward arrow.
                Point[] arrow = _collapsed
                    ? new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) }
                    : new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) };
                g.FillPolygon(Enabled ? Brushes.DimGray : Brushes.Silver, arrow);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!Enabled || e.Button != MouseButtons.Left)
            {
                return;
            }
            // The check box is tested first, then the collapse button. A click elsewhere in the
            // bar does nothing.
            if (_showCheckbox && CheckboxRect.Contains(e.Location))
            {
                _checked = !_checked;
                Invalidate(HeaderRect);
                // CheckChanged is raised before any collapse update, so handlers see the old
                // height.
                CheckChanged?.Invoke(this);
                if (_expandOnCheck)
                {
                    UpdateCollapseState();
                }
            }
            else if (_showCollapse && CollapseRect.Contains(e.Location))
            {
                _collapsed = !_collapsed;
                UpdateCollapseState();
                StateChanged?.Invoke(this);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Double clicks are ignored unless renaming is allowed and the pointer is on the
            // caption.
            if (!_allowCaptionEdit || !CaptionRect.Contains(e.Location))
            {
                return;
            }
            StartCaptionEdit();
        }

        /// <summary>Opens the in-place editor over the caption.</summary>
        public void StartCaptionEdit()
        {
            if (_captionEditor == null)
            {
                _captionEditor = new TextBox();
                _captionEditor.KeyDown += (o, k) =>
                {
                    // Enter commits and Escape discards. SuppressKeyPress keeps the key from
                    // reaching the TextBox as input.
                    if (k.KeyCode == Keys.Enter || k.KeyCode == Keys.Escape)
                    {
                        EndCaptionEdit(k.KeyCode == Keys.Enter);
                        k.SuppressKeyPress = true;
                    }
                };
                // Moving focus away counts as a commit.
                _captionEditor.Leave += (o, a) => EndCaptionEdit(true);
                Controls.Add(_captionEditor);
            }
            Rectangle r = CaptionRect;
            _captionEditor.Font = Font;
            // The editor covers the caption's span and is centred vertically in the bar.
            _captionEditor.SetBounds(r.X, (HEADER_HEIGHT - _captionEditor.Height) / 2, r.Width, _captionEditor.Height);
            _captionEditor.Text = Text;
            _captionEditor.Visible = true;
            // The editor is brought to the front so it is drawn above the tool strip and the rows.
            _captionEditor.BringToFront();
            _captionEditor.Focus();
            _captionEditor.SelectAll();
        }

        private void EndCaptionEdit(bool commit)
        {
            // Hiding the focused editor can fire Leave again. Because Visible is cleared first,
            // that second call returns at this check.
            if (_captionEditor == null || !_captionEditor.Visible)
            {
                return;
            }
            _captionEditor.Visible = false;
            // Text that is unchanged or cancelled leaves Text alone and raises no CaptionChanged.
            if (commit && _captionEditor.Text != Text)
            {
                Text = _captionEditor.Text;
                CaptionChanged?.Invoke(this);
            }
            Invalidate(HeaderRect);
        }

        #endregion
    }
}
