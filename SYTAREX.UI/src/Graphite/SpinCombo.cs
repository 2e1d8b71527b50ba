/*
 * Shows a caption, a bordered value box with a drop-down arrow, and room for units, all laid out
 * from RectSpinner. A click on the box pops up a context menu of items. Picking an item sets the
 * displayed Value and the ValueTag, then raises Changed, and raises BoundPropertyChanged if the
 * tag changed. Each item's Tag is the key: setting ValueTag looks up the item whose tag string
 * matches and shows that item's text. The object binder reads and writes ValueTag rather than the
 * display text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Graphite
{
    [Designer(typeof(SpinSliderDesigner))]
    public class SpinCombo : UserControl, IObjectBinderColumn, IObjectBinderChangeNotification
    {
        private const int PAD = 2;
        private const int SPIN_HEIGHT = 15;
        private const int SPIN_WIDTH = 10;
        private IContainer components;
        private SpinComboDisplayModes _Mode;
        private ContentSizeModes _contentSizeMode = ContentSizeModes.Combo;
        private CaptionAlignments _captionAlignment;

        private string _strValue = "";

        public event EventHandler Changed;
        public event SimpleEventHandler BoundPropertyChanged;
        /// <summary>
        /// Starts as an empty string, so the initial ValueTag is "" rather than null.
        /// </summary>
        private object _objValueTag = "";
        private int _captionWidth = 61;
        private int _comboWidth = 100;
        private int _unitWidth = 45;

        private ContextMenuStrip menu = new ContextMenuStrip();

        private bool _showUnits = true;

        private ContentAlignment _textAlign = ContentAlignment.MiddleLeft;
        private ContentAlignment _valueTextAlign = ContentAlignment.MiddleCenter;
        public SpinCombo() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            MinimumSize = new Size(100, SPIN_HEIGHT);
            MaximumSize = new Size(99100, SPIN_HEIGHT);
            // The 47-pixel right padding equals the default UnitWidth of 45 plus the 2-pixel gap
            // RectSpinner leaves before the unit area.
            Padding = new Padding(0, 0, 47, 0);
            menu.Name = "menu";
            menu.ShowImageMargin = false;
            menu.ShowItemToolTips = false;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // menu
            // 
            this.menu.Name = "menu";
            this.menu.ShowImageMargin = false;
            this.menu.ShowItemToolTips = false;
            this.menu.Size = new System.Drawing.Size(108, 92);
            this.ResumeLayout(false);

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = RectSpinner;
            // The caption fills the space from x=3 up to PAD pixels before the box. Example: a box
            // at Left=153 gives a caption width of 153-2-3=148.
            Rectangle textRect = new Rectangle(3, 0, r.Left - PAD - 3, r.Height);
            using (var stringFormat = g.FormatFromContentAlignment(_textAlign))
            {
                using (var stringFormatValue = g.FormatFromContentAlignment(_valueTextAlign))
                {
                    // Horizontal alignment from CaptionAlignment overrides the one derived from
                    // TextAlign; the vertical part still comes from TextAlign.
                    if (_captionAlignment == CaptionAlignments.Left)
                    {
                        stringFormat.Alignment = StringAlignment.Near;
                    }
                    else
                    {
                        stringFormat.Alignment = StringAlignment.Far;
                    }
                    if (Enabled)
                    {
                        g.DrawString(Text, Font, Brushes.Black, textRect, stringFormat);
                    }
                    else
                    {
                        g.DrawString(Text, Font, Brushes.DimGray, textRect, stringFormat);
                    }
                    g.DrawBox(r, Color.Gainsboro, Color.DimGray, 7.00f, 1.0f);
                    // The arrow marks the box as clickable, so it is hidden in Readout mode, where
                    // OnMouseClick opens no menu.
                    if (Enabled == true && _Mode != SpinComboDisplayModes.Readout)
                    {
                        g.DrawImage(UI.Properties.Resources.ArrowDown, RectSpinner.Right - 14, -1);
                    }
                    if (Enabled)
                    {
                        // The value text is inset 4 pixels on each side and is drawn only when
                        // enabled.
                        r.Inflate(-4, 0);
                        g.DrawString(_strValue, Font, Brushes.Black, r, stringFormatValue);
                    }

                }
            }
        }
        /// <summary>
        /// In Combo mode the box is right-anchored. Example with Width=300, UnitWidth=45,
        /// ComboWidth=100: X=153, Right=253, leaving 47 pixels for units. Without units, the box
        /// uses CaptionWidth as its width: X=300-61-2=237. In the other mode the box starts after
        /// the caption at X=63. With units it stretches to 300-61-2-45-2=190 wide; without units it
        /// is ComboWidth wide.
        /// </summary>
        private Rectangle RectSpinner
        {
            get
            {
                if (_contentSizeMode == ContentSizeModes.Combo)
                {
                    if (_showUnits)
                    {
                        return new Rectangle(Width - _unitWidth - _comboWidth - 2, 0, _comboWidth, SPIN_HEIGHT);
                    }
                    else
                    {
                        return new Rectangle(Width - _captionWidth - 2, 0, _captionWidth, SPIN_HEIGHT);
                    }
                }
                else
                {
                    if (_showUnits)
                    {
                        return new Rectangle(_captionWidth + 2, 0, Width - _captionWidth - 2 - _unitWidth - 2, SPIN_HEIGHT);
                    }
                    else
                    {
                        return new Rectangle(_captionWidth + 2, 0, _comboWidth, SPIN_HEIGHT);
                    }
                }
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

        public ContentSizeModes ContentSizeMode
        {
            get
            {
                return _contentSizeMode;
            }
            set
            {
                _contentSizeMode = value;
                Invalidate();
            }
        }
        public CaptionAlignments CaptionAlignment
        {
            get
            {
                return _captionAlignment;
            }
            set
            {
                _captionAlignment = value;
                Invalidate();
            }
        }

        [Description("Specifies the value."), Category("Data")]
        public string Value
        {
            get
            {
                return _strValue;
            }

            // Assigning the current text returns early without repainting. This setter never
            // raises Changed or BoundPropertyChanged.
            set
            {
                if ((value == _strValue))
                {
                    return;
                }
                _strValue = value;
                Invalidate();
            }
        }
        object IObjectBinderColumn.Value
        {
            get
            {
                return ValueTag;
            }
            set
            {
                ValueTag = value;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ValueTag
        {
            get
            {
                return _objValueTag;
            }
            set
            {
                // This is a reference comparison on object, so an equal value in a different box
                // or instance still runs the lookup.
                if ((value == _objValueTag))
                {
                    return;
                }
                _objValueTag = value;
                bool found = false;
                // Tags and the value are matched by their ToString text, and the first matching
                // item wins. Example: a tag of 2 finds an item tagged "2" or 2 and shows that
                // item's text.
                foreach (ToolStripItem i in MenuItems)
                {
                    if (value != null && i.Tag != null && i.Tag.ToString() == value.ToString())
                    {
                        Value = i.Text;
                        found = true;
                        break;
                    }
                }
                // With no matching item, the tag's own string is shown, and null shows an empty
                // value.
                if (!found)
                {
                    if (value == null)
                    {
                        Value = "";
                    }
                    else
                    {
                        Value = value.ToString();
                    }
                }
                Invalidate();
            }
        }

        public ContentAlignment TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                _textAlign = value;
                Invalidate();
            }
        }

        public ContentAlignment ValueTextAlign
        {
            get
            {
                return _valueTextAlign;
            }
            set
            {
                _valueTextAlign = value;
                Invalidate();
            }
        }

        public ToolStripItemCollection MenuItems
        {
            get
            {
                // The menu is created again on demand if it is null, so callers always get a live
                // collection.
                if (menu == null)
                {
                    menu = new ContextMenuStrip();
                }
                return menu.Items;
            }
            set
            {
                // A null assignment is ignored; otherwise the current items are replaced by the
                // given ones.
                if (value == null)
                {
                    return;
                }
                menu.Items.Clear();
                menu.Items.AddRange(value);
            }
        }

        public ContextMenuStrip DropDownMenu
        {
            get
            {
                if (menu == null)
                {
                    menu = new ContextMenuStrip();
                }
                return menu;
            }
        }

        public int CaptionWidth
        {
            get
            {
                return _captionWidth;
            }
            set
            {
                _captionWidth = value;
                Invalidate();
            }
        }

        public int ComboWidth
        {
            get
            {
                return _comboWidth;
            }
            set
            {
                _comboWidth = value;
                Invalidate();
            }
        }

        public int UnitWidth
        {
            get
            {
                return _unitWidth;
            }
            set
            {
                _unitWidth = value;
                Invalidate();
            }
        }

        public bool ShowUnits
        {
            get
            {
                return _showUnits;
            }
            set
            {
                _showUnits = value;
                Invalidate();
            }
        }

        public SpinComboDisplayModes DisplayMode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
                Invalidate();
            }
        }
        public ToolStripMenuItem AddMenuItem(string Name, object Tag = null)
        {
            // Every item added here routes its click to MenuItemClicked. Without a tag, the item's
            // text becomes its tag, so text and tag lookups agree.
            ToolStripMenuItem MenuItem = new ToolStripMenuItem(Name, null, new EventHandler(MenuItemClicked));
            if (Tag == null)
            {
                Tag = Name;
            }
            MenuItem.Tag = Tag;
            menu.Items.Add(MenuItem);
            return MenuItem;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Readout mode returns before base.OnMouseClick, so no MouseClick event is raised and
            // no menu opens.
            if (_Mode == SpinComboDisplayModes.Readout)
            {
                return;
            }
            base.OnMouseClick(e);
            Rectangle r = RectSpinner;
            if (r.Contains(e.Location))
            {
                // The menu opens in screen coordinates at the box's bottom-left corner, directly
                // under the value box.
                menu.Show(PointToScreen(new Point(r.X, r.Bottom)));
            }
        }

        private void MenuItemClicked(object sender, EventArgs e)
        {
            ToolStripItem i = (ToolStripItem)sender;
            // Re-selecting the item already shown changes nothing and raises no events.
            if (i.Text == Value)
            {
                return;
            }
            object oldTag = _objValueTag;
            // Value is set first, but the ValueTag setter that follows may replace it with the
            // text of the first item whose tag string matches.
            Value = i.Text;
            ValueTag = i.Tag;
            Invalidate();
            Changed?.Invoke(this, new System.EventArgs());
            // A reference comparison of the old and new tags decides whether the binder is told
            // the bound value changed.
            if (oldTag != _objValueTag)
            {
                BoundPropertyChanged?.Invoke(this);
            }
        }
    }
}
