/*
 * Shows text items with check boxes, flowed top to bottom into columns that a horizontal scroll
 * bar at the bottom pages through one column per step. DoLayout measures each item and stores its
 * rectangle in unscrolled coordinates. Painting and hit testing shift those rectangles left by the
 * offset of the column the scroll value selects. Mouse move, down and leave events store the state
 * used for hover and pressed drawing, and a release over an item toggles it.
 */
using SYTAREX.UI.Plastic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    public class CheckedListBox : UserControl
    {
        public event SimpleEventHandler SelectionChanged;


        List<CheckedListBoxItem> _items = new List<CheckedListBoxItem>();
        private HScrollBar scroll;
        Point _ptMouse = Point.Empty;
        bool _isMouseDown = false;
        private Image _itemImage;
        /// <summary>
        /// Holds the left edge, minus 2, of each column in layout order; the scroll value indexes
        /// into it to pick the horizontal offset.
        /// </summary>
        private List<int> colOffset = new List<int>();
        private int _xOffset;
        public CheckedListBox()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            BorderStyle = BorderStyle.FixedSingle;

            scroll = new HScrollBar();
            scroll.Dock = DockStyle.Bottom;
            scroll.ValueChanged += Scroll_ValueChanged;

            Controls.Add(scroll);

        }

        public Image ItemImage { get { return _itemImage; } set { _itemImage = value; } }
        /// <summary>
        /// The getter returns the texts of checked items in list order. The setter checks each item
        /// whose text is in the given sequence and unchecks the rest, so items sharing a text end
        /// up in the same state.
        /// </summary>
        public IEnumerable<string> SelectedItems
        {
            get
            {
                List<string> result = new List<string>();
                foreach (var item in _items)
                {
                    if (item.Checked)
                        result.Add(item.Text);
                }
                return result;
            }
            set
            {
                foreach (var item in _items)
                {
                    item.Checked = value.Contains(item.Text);
                }
                Invalidate();
            }
        }
        public void Clear() { _items.Clear(); }
        /// <summary>
        /// Appends without laying out: the new item's region stays an empty rectangle, so it cannot
        /// be clicked and has no place in the columns until DoLayout runs.
        /// </summary>
        public CheckedListBoxItem AddItem(string Text, bool Checked = false)
        {
            CheckedListBoxItem item = new CheckedListBoxItem();
            item.Text = Text;
            item.Checked = Checked;
            _items.Add(item);
            return item;
        }
        public void AddRange(IEnumerable<string> items)
        {
            foreach (var item in items)
            {
                AddItem(item);
            }
            DoLayout();
        }
        public bool IsSelected(string text)
        {
            foreach (var item in _items)
            {
                if (item.Text == text)
                    return item.Checked;
            }

            return false;
        }
        /// <summary>
        /// Row height is the measured height of "Mj" plus 4, at least 19, with rows 2 pixels apart.
        /// Each item's width is its text width + 4 + 18 for the check box + the image width.
        /// Example: a 19-pixel row, a 100-pixel-tall client and a 17-pixel scroll bar give a limit
        /// of 83. After the third item the next slot would end at 66 + 19 = 85, so every column
        /// holds three items.
        /// </summary>
        public void DoLayout()
        {

            using (Graphics g = Graphics.FromHwnd(Handle))
            {

                int DEFAULT_HIEGHT = 18;
                int nIndexCurrent = 1;
                int nMaxCols = 0;
                float wwidth = 0;
                int ttWidth = 0;
                colOffset.Clear();
                SizeF size;
                int itemImageWidth = _itemImage == null ? 0 : _itemImage.Width;
                size = g.MeasureString("Mj", Font);
                DEFAULT_HIEGHT = (int)size.Height + 4;
                if (DEFAULT_HIEGHT < 19)
                    DEFAULT_HIEGHT = 19;


                Rectangle rect = new Rectangle(2, 3, 0, DEFAULT_HIEGHT);
                foreach (var item in _items)
                {
                    size = g.MeasureString(item.Text, Font);
                    rect.Width = (int)size.Width + 4 + 18 + itemImageWidth;
                    if (rect.Width > wwidth) wwidth = rect.Width;

                    item.region = rect;
                    rect.Y += DEFAULT_HIEGHT + 2;

                    // The test runs on the slot after the item just placed, so the column wraps as
                    // soon as the next item would not fit above the scroll bar.
                    if (rect.Bottom > ClientSize.Height - scroll.Height)
                    {

                        colOffset.Add(rect.X - 2);


                        // Counts columns whose last rectangle ends within 20 pixels of the
                        // control's width or beyond it; the count becomes the scroll bar Maximum.
                        if ((rect.Right + 20) > Width)
                            nMaxCols++;

                        // create new column
                        rect.Y = 3;
                        // The next column starts 10 pixels past the widest item of the column just
                        // finished.
                        rect.X += (int)wwidth + 10;
                        nIndexCurrent++;
                        ttWidth += (int)wwidth;
                        wwidth = 0;


                    }

                }

                colOffset.Add(rect.X - 2);


                if ((rect.Right + 20) > Width)
                    nMaxCols++;


                ttWidth += (int)wwidth;
                // ttWidth sums column widths without the 10-pixel gaps. The scroll value is
                // clamped to the last recorded column, so a value left from a layout with more
                // columns cannot index past the list.
                if (ttWidth > ClientSize.Width)
                {
                    scroll.Maximum = nMaxCols;
                    scroll.Minimum = 0;
                    scroll.SmallChange = 1;
                    scroll.LargeChange = 1;
                    scroll.Enabled = true;
                    _xOffset = colOffset[Math.Min(scroll.Value, colOffset.Count - 1)];
                }
                else
                {
                    scroll.Enabled = false;
                    _xOffset = 0;
                }
            }





            Invalidate();
        }
        private Rectangle ToScreen(Rectangle rect)
        {
            Rectangle screen = rect;
            screen.X -= _xOffset;
            return screen;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Rectangle clientRect = this.ClientRectangle;
            clientRect.Height -= scroll.Height + 1;
            g.FillRectangle(Brushes.White, clientRect);

            int itemImageWidth = _itemImage == null ? 0 : _itemImage.Width;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (StringFormat format = new StringFormat())
            {
                format.LineAlignment = StringAlignment.Center;
                foreach (var item in _items)
                {

                    Rectangle itemRect = ToScreen(item.region);

                    // The pressed look goes to the item under the pointer while a button is held,
                    // and the hover look goes to it otherwise. A plain box marks checked items
                    // that are neither pressed nor hovered.
                    if (_isMouseDown && itemRect.Contains(_ptMouse))
                    {
                        ControlRenderHelper.DrawToolButton(g, itemRect, null, true, _isMouseDown && itemRect.Contains(_ptMouse));
                    }
                    else if (itemRect.Contains(_ptMouse))
                    {
                        ControlRenderHelper.DrawToolButton(g, itemRect, null, true, false);
                    }
                    else if (item.Checked)
                    {

                        g.DrawBox(itemRect, Color.WhiteSmoke, Color.Gray, 3f, 1);


                    }

                    Rectangle chkBounds = itemRect.NudgeLeftSide(2);
                    chkBounds.Y++;
                    if (item.Checked)
                        g.DrawImageCenterLeft(Properties.Resources.BoxChecked, chkBounds);
                    else
                        g.DrawImageCenterLeft(Properties.Resources.BoxUnChecked, chkBounds);

                    // The text, and the optional image before it, start after the 18-pixel check
                    // box slot. The image then pushes the text right by its own width, matching
                    // the widths added in DoLayout.
                    Rectangle txtBounds = itemRect.NudgeLeftSide(18);
                    if (_itemImage != null)
                    {
                        g.DrawImageCenterLeft(_itemImage, txtBounds);
                        txtBounds = txtBounds.NudgeLeftSide(itemImageWidth);
                    }



                    g.DrawString(item.Text, Font, Brushes.Black, txtBounds, format);
                }
            }


            g.ResetClip();
        }

        private void Scroll_ValueChanged(object sender, EventArgs e)
        {
            _xOffset = colOffset[Math.Min(scroll.Value, colOffset.Count - 1)];
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {

            // Point.Empty is (0,0), which lies outside the first column's items at (2,3) when the
            // list is not scrolled, so the hover look goes away on repaint.
            _ptMouse = Point.Empty;
            Invalidate();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            _ptMouse = e.Location;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _isMouseDown = true;
            Invalidate();
        }


        /// <summary>
        /// Toggles whichever item lies under the release point, regardless of where the button went
        /// down, then raises SelectionChanged. Changing SelectedItems does not raise it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _isMouseDown = false;

            CheckedListBoxItem item = IsMouseOverItem(e.Location);
            if (item != null)
            {
                item.Checked = !item.Checked;
                SelectionChanged?.Invoke(this);

            }
            Invalidate();

        }
        private CheckedListBoxItem IsMouseOverItem(Point location)
        {

            foreach (var item in _items)
            {
                if (ToScreen(item.region).Contains(location))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Every resize reruns DoLayout, so the columns reflow to the new height and the scroll
        /// range is recomputed.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            DoLayout();
        }
    }
    public class CheckedListBoxItem
    {
        public string Text = "";
        public bool Checked = false;
        internal Rectangle region;
    }
}
