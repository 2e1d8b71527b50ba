/*
 * Shows a caption and a drop-down box whose context menu lists check items; the items the user
 * ticks form a multi-selection, read as texts (Values, Value) or as tags (ValueTags, ValueTag).
 * The items' Checked flags are the only selection state: every getter reads them in menu order and
 * every setter rewrites them. A click inside the box opens the menu unless the mode is Readout,
 * item clicks raise Changed, and each paint reads Value afresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A spin combo whose list items are check boxes, so several can be picked. Value shows the
    /// picked texts and ValueTag holds the picked tags, each joined with ", " in list order.
    /// </summary>
    [Designer(typeof(SpinSliderDesigner))]
    [DefaultEvent("Changed")]
    public class SpinMultiCombo : UserControl
    {
        /// <summary>
        /// Gap between the caption's text area and the box.
        /// </summary>
        private const int PAD = 2;
        /// <summary>
        /// Minimum and maximum height are both this value, which fixes the control's height.
        /// </summary>
        private const int SPIN_HEIGHT = 15;
        /// <summary>
        /// Setting Value splits on this exact string, so "a, b" becomes the two texts "a" and "b"
        /// while "a,b" stays one text.
        /// </summary>
        private const string SEPARATOR = ", ";

        private SpinComboDisplayModes _mode;
        private ContentSizeModes _contentSizeMode = ContentSizeModes.Combo;
        private CaptionAlignments _captionAlignment;
        private int _captionWidth = 61;
        private int _comboWidth = 100;
        private int _unitWidth = 45;
        private bool _showUnits = true;
        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
        private ContentAlignment _valueTextAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// Holds the items; their Checked flags make up the whole selection.
        /// </summary>
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public event EventHandler Changed;

        public SpinMultiCombo() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            MinimumSize = new Size(100, SPIN_HEIGHT);
            MaximumSize = new Size(99100, SPIN_HEIGHT);
            Padding = new Padding(0, 0, 47, 0);
            menu.ShowImageMargin = false;
            menu.ShowCheckMargin = true;
            // Picking keeps the list open so several items can be ticked in a row.
            menu.Closing += (o, e) =>
            {
                // An item click does not close the list, so several items can be ticked in a row;
                // any other close reason, such as a click elsewhere, closes it.
                if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
                    e.Cancel = true;
            };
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
                Invalidate();
            }
        }

        private IEnumerable<ToolStripMenuItem> Items
        {
            // OfType skips strip entries that are not menu items and keeps menu order, and that
            // order is the order of the joined values.
            get { return menu.Items.OfType<ToolStripMenuItem>(); }
        }

        /// <summary>
        /// The texts of the ticked items. Setting ticks the items with those texts.
        /// </summary>
        public List<string> Values
        {
            // Each read builds a new list, so editing the list returned does not tick anything.
            get { return Items.Where(i => i.Checked).Select(i => i.Text).ToList(); }
            set
            {
                foreach (ToolStripMenuItem item in Items)
                    item.Checked = value != null && value.Contains(item.Text);
                // Only repaints; Changed is not raised.
                Invalidate();
            }
        }

        /// <summary>
        /// The tags of the ticked items. Setting ticks the items with those tags.
        /// </summary>
        public List<object> ValueTags
        {
            get { return Items.Where(i => i.Checked).Select(i => i.Tag).ToList(); }
            set
            {
                // Tags are compared by their ToString text, so a tag of 5 matches "5"; null
                // entries are skipped.
                var texts = value == null ? new List<string>() : value.Where(v => v != null).Select(v => v.ToString()).ToList();
                foreach (ToolStripMenuItem item in Items)
                    item.Checked = item.Tag != null && texts.Contains(item.Tag.ToString());
                Invalidate();
            }
        }

        /// <summary>
        /// The ticked texts joined with ", ".
        /// </summary>
        [Description("Specifies the value."), Category("Data")]
        public string Value
        {
            // With items A, B and C and A and C ticked, this gives "A, C".
            get { return string.Join(SEPARATOR, Values); }
            set
            {
                // Null or empty unticks every item; "A, C" ticks A and C.
                Values = string.IsNullOrEmpty(value) ? new List<string>() : value.Split(new[] { SEPARATOR }, StringSplitOptions.None).ToList();
            }
        }

        /// <summary>
        /// The ticked tags joined with ", ", e.g. "BScan, WeldPlot". Setting ticks the items
        /// whose tag text is in the list.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ValueTag
        {
            // Null tags are left out of the joined text.
            get { return string.Join(SEPARATOR, ValueTags.Where(t => t != null).Select(t => t.ToString())); }
            set
            {
                // The pieces are strings, but ValueTags compares by ToString, so they match tags
                // of any type that print the same text.
                ValueTags = string.IsNullOrEmpty(value) ? new List<object>() : value.Split(new[] { SEPARATOR }, StringSplitOptions.None).Cast<object>().ToList();
            }
        }

        public SpinComboDisplayModes DisplayMode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                Invalidate();
            }
        }

        public ContentSizeModes ContentSizeMode
        {
            get { return _contentSizeMode; }
            set
            {
                _contentSizeMode = value;
                Invalidate();
            }
        }

        public CaptionAlignments CaptionAlignment
        {
            get { return _captionAlignment; }
            set
            {
                _captionAlignment = value;
                Invalidate();
            }
        }

        public int CaptionWidth
        {
            get { return _captionWidth; }
            set
            {
                _captionWidth = value;
                Invalidate();
            }
        }

        public int ComboWidth
        {
            get { return _comboWidth; }
            set
            {
                _comboWidth = value;
                Invalidate();
            }
        }

        public int UnitWidth
        {
            get { return _unitWidth; }
            set
            {
                _unitWidth = value;
                Invalidate();
            }
        }

        public bool ShowUnits
        {
            get { return _showUnits; }
            set
            {
                _showUnits = value;
                Invalidate();
            }
        }

        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
                Invalidate();
            }
        }

        public ContentAlignment ValueTextAlign
        {
            get { return _valueTextAlign; }
            set
            {
                _valueTextAlign = value;
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Adds a tickable item; without a tag the text is the tag.
        /// </summary>
        public ToolStripMenuItem AddMenuItem(string Name, object Tag = null)
        {
            var item = new ToolStripMenuItem(Name);
            // Without a tag, the text becomes the tag, so ValueTag and Value then agree.
            item.Tag = Tag ?? Name;
            // CheckOnClick flips Checked before Click fires, so Changed handlers see the new tick.
            item.CheckOnClick = true;
            // Only the user's ticks raise Changed; setting Value or ValueTag does not.
            item.Click += (o, e) =>
            {
                // Repaints at once, so the box shows the new value while the list stays open.
                Invalidate();
                Changed?.Invoke(this, EventArgs.Empty);
            };
            menu.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Same layout as SpinCombo: in Combo mode the box is right-anchored ComboWidth wide,
        /// otherwise it starts after the caption.
        /// </summary>
        private Rectangle RectSpinner
        {
            get
            {
                if (_contentSizeMode == ContentSizeModes.Combo)
                {
                    // Combo mode anchors the box to the right edge. With Width 300, UnitWidth 45
                    // and ComboWidth 100, it starts at 153 and is 100 wide.
                    if (_showUnits)
                        return new Rectangle(Width - _unitWidth - _comboWidth - 2, 0, _comboWidth, SPIN_HEIGHT);
                    // Without units this case uses CaptionWidth, 61 by default, as the box width.
                    return new Rectangle(Width - _captionWidth - 2, 0, _captionWidth, SPIN_HEIGHT);
                }
                if (_showUnits)
                    return new Rectangle(_captionWidth + 2, 0, Width - _captionWidth - 2 - _unitWidth - 2, SPIN_HEIGHT);
                return new Rectangle(_captionWidth + 2, 0, _comboWidth, SPIN_HEIGHT);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = RectSpinner;
            // The caption fills the space from x = 3 up to PAD before the box and is at least 1
            // wide.
            Rectangle textRect = new Rectangle(3, 0, Math.Max(r.Left - PAD - 3, 1), r.Height);
            using (var stringFormat = g.FormatFromContentAlignment(_textAlign))
            using (var stringFormatValue = g.FormatFromContentAlignment(_valueTextAlign))
            {
                // Only the vertical part of TextAlign is kept: any CaptionAlignment other than
                // Left right-aligns the caption.
                stringFormat.Alignment = _captionAlignment == CaptionAlignments.Left ? StringAlignment.Near : StringAlignment.Far;
                g.DrawString(Text, Font, Enabled ? Brushes.Black : Brushes.DimGray, textRect, stringFormat);
                g.DrawBox(r, Color.Gainsboro, Color.DimGray, 7.00f, 1.0f);
                if (Enabled && _mode != SpinComboDisplayModes.Readout)
                {
                    // The arrow is 6 pixels wide, centred 8 pixels in from the box's right edge.
                    int cx = r.Right - 8;
                    int cy = r.Y + r.Height / 2;
                    g.FillPolygon(Brushes.Black, new[] { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) });
                }
                // A disabled control shows an empty box.
                if (Enabled)
                {
                    stringFormatValue.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormatValue.FormatFlags = StringFormatFlags.NoWrap;
                    r.Inflate(-4, 0);
                    // A 100 wide box leaves 92 after the 4 pixel insets on both sides, then 82
                    // after 10 more are taken off the right for the arrow.
                    r.Width -= 10;
                    g.DrawString(Value, Font, Brushes.Black, r, stringFormatValue);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Returns before the base call, so MouseClick handlers do not run in Readout mode.
            if (_mode == SpinComboDisplayModes.Readout)
            {
                return;
            }
            base.OnMouseClick(e);
            Rectangle r = RectSpinner;
            // Clicks on the caption do not open the list.
            if (r.Contains(e.Location))
            {
                // The list opens at the box's bottom-left corner, converted to screen coordinates.
                menu.Show(PointToScreen(new Point(r.X, r.Bottom)));
            }
        }
    }
}
