/*
 * Shows a vertically scrolling list of owner-drawn items beside a docked scroll bar, with hover,
 * press and selection highlights and an optional delete button on each item. OnLayout asks each
 * item for its height at the current width and stores a Region in unscrolled list coordinates.
 * Painting and hit testing both shift those regions up by the scroll value plus one pixel, so they
 * agree on where an item is. Fields hold the last mouse position and button state, which drive
 * hover painting, clicks through SelectAtLocation, and deletion on mouse-up. AddItem, InsertItem
 * and removal rerun layout; items changed directly through Items get no new Region until the next
 * layout.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Plastic
{
    public class CustomList : UserControl
    {
        private VScrollBar scrollBar;
        private Point _ptMouse;
        private bool _isMouseDown;
        /// <summary>
        /// Display order, top to bottom; Items returns this same list.
        /// </summary>
        private List<CustomListItem> _items = new List<CustomListItem>();
        private int listHeight;

        private Color _colorHilight = StandardColors.ListItemFillMouseOver;

        private SelectionModes _selectionMode;
        public CustomList()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            MouseWheel += CustomList_MouseWheel;
        }

        private void CustomList_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel is ignored while the scroll bar is disabled, which happens when the whole
            // list fits.
            if (scrollBar.Enabled)
            {
                var nItemHeight = 16;
                // Each wheel event moves 16 px. A positive Delta scrolls toward the top.
                if (e.Delta > 1) nItemHeight *= -1;
                var newVal = scrollBar.Value + nItemHeight;
                if (newVal < scrollBar.Minimum)
                    scrollBar.Value = scrollBar.Minimum;

                else if (newVal > scrollBar.Maximum - scrollBar.LargeChange + 1)
                    scrollBar.Value = scrollBar.Maximum - scrollBar.LargeChange + 1;
                else
                    scrollBar.Value = newVal;

                this.Invalidate();
            }
        }

        public void Clear()
        {
            _items.Clear();
            Invalidate();
        }

        private void InitializeComponent()
        {
            scrollBar = new VScrollBar();

            SuspendLayout();
            // 
            // scrollBar
            // 
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Location = new Point(392, 0);
            scrollBar.Name = "scrollBar";
            scrollBar.Size = new Size(17, 393);
            scrollBar.TabIndex = 1;
            scrollBar.Scroll += scrollBar_Scroll;

            Controls.Add(scrollBar);

            Name = "CustomList";
            Size = new Size(409, 393);
            ResumeLayout(false);
        }

        #region PROPERTIES

        public SelectionModes SelectionMode
        {
            get { return _selectionMode; }
            set { _selectionMode = value; }
        }

        private bool _showDelete;
        /// <summary>
        /// Read during painting and on mouse-up; setting it triggers no repaint.
        /// </summary>
        public bool ShowDelete
        {
            get { return _showDelete; }
            set { _showDelete = value; }
        }


        /// <summary>
        /// Fill for the item under the pointer while no button is held.
        /// </summary>
        public Color ColorHilight
        {
            get { return _colorHilight; }
            set { _colorHilight = value; }
        }

        public List<CustomListItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Returns the first selected item in list order, or null when nothing is selected.
        /// </summary>
        public CustomListItem SelectedItem
        {
            get
            {
                foreach (var item in _items)
                    if (item.IsSelected)
                        return item;
                return null;
            }
        }

        public List<CustomListItem> SelectedItems
        {
            get
            {
                var objSelected = new List<CustomListItem>();
                foreach (var item in _items)
                    if (item.IsSelected)
                        objSelected.Add(item);

                return objSelected;
            }
        }
        #endregion

        #region EVENTS


        public event SimpleEventHandler SelectionChanged;
        public event SimpleEventHandler ItemRemoved;

        #endregion
        #region FUNCTIONS


        /// <summary>
        /// returns a UUIDList of all the items 
        /// </summary>
        public UUIDList GetKeyList()
        {
            // Items with a null or empty Key are skipped, so the result can be shorter than Items.
            var objList = new UUIDList();
            foreach (var item in _items)
                if (!string.IsNullOrEmpty(item.Key))
                    objList.Add(item.Key);

            return objList;
        }
        public CustomListItem GetItem(string key)
        {
            // Plain string equality, case-sensitive; when keys repeat, the first match wins.
            foreach (var item in _items)
                if (item.Key == key)
                    return item;

            return null;
        }
        public bool KeyExists(string key)
        {
            foreach (var item in _items)
                if (item.Key == key)
                    return true;
            return false;
        }
        public void AddItem(CustomListItem item)
        {
            _items.Add(item);
            // PerformLayout runs OnLayout, which gives the new item a Region and updates the
            // scroll range.
            PerformLayout();
        }
        public void InsertItem(CustomListItem item, int index = 0)
        {
            // The default index 0 puts the item at the top. List.Insert throws for an index below
            // 0 or above Count.
            _items.Insert(index, item);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Layout can run before InitializeComponent has created the scroll bar; nothing is
            // laid out then.
            if (scrollBar == null) return;
            // Items get the width to the left of the docked scroll bar.
            var nWidth = scrollBar.Left;
            listHeight = 0;
            foreach (var _item in _items)
            {
                var nHeight = _item.GetHeight(nWidth);
                _item.Region = new Rectangle(0, listHeight, nWidth, nHeight);
                listHeight += nHeight;
            }

            // 4 px of extra space after the last item. For example, 13 items of 30 px give 394,
            // which exceeds a 393-high client area and enables scrolling.
            listHeight += 4;
            if (listHeight > ClientSize.Height)
            {
                scrollBar.Enabled = true;
                scrollBar.Maximum = listHeight;
                // Maximum is the content height and LargeChange is one control height, so the
                // reachable Value range covers the content that lies below the visible area.
                scrollBar.LargeChange = Height;
                scrollBar.SmallChange = 32;
            }
            else
            {
                // Value is reset to 0 when everything fits, so an old scroll offset cannot leave
                // items shifted up.
                scrollBar.Value = 0;
                scrollBar.Enabled = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            // Same offset as GetItemAtLocation, so painted boxes line up with hit tests.
            var nY = -1 - scrollBar.Value;
            foreach (var item in _items)
            {
                var r = item.Region;
                r.Y += nY;
                // The box is widened by 4 px on each side before drawing its background.
                r.Inflate(4, 0);
                // Hover beats selection: a selected item under the pointer is drawn with hover
                // colours.
                if (!_ptMouse.IsEmpty && r.Contains(_ptMouse))
                {
                    // In None mode a held button still shows only the hover fill, because no
                    // selection will follow.
                    if (_isMouseDown && _selectionMode != SelectionModes.None)
                        //nothing for none
                        g.DrawBox(r,
                                  StandardColors.ListItemFillPressed,
                                  StandardColors.ListItemBorderMouseOver);
                    else
                        g.DrawBox(r, _colorHilight, StandardColors.ListItemBorderMouseOver);
                }
                else
                {
                    if (item.IsSelected)
                    {
                        g.DrawBox(r,
                                  StandardColors.ListItemFillSelected,
                                  StandardColors.ListItemBorderNormal);
                    }
                    else
                    {
                        g.DrawBox(r, StandardColors.ListItemFillNormal, StandardColors.ListItemBorderNormal);
                        // Unselected items also get a gray line drawn along their bottom edge.
                        e.Graphics.DrawBottom(Pens.Gray, r);
                    }
                }

                // Undoes the 4-px widening and insets a further 2 px, so the item paints into its
                // Region shrunk by 2 px on every side.
                r.Inflate(-6, -2);
                item.OnPaint(g, r);
                if (_showDelete)
                {
                    // The delete box is stored in scrolled, on-screen coordinates, the same space
                    // as _ptMouse, so OnMouseUp can test it directly. It stays Empty for items
                    // never painted with ShowDelete.
                    r = item._rectDelete = item.GetDeleteBoxRect(r);
                    ControlRenderHelper.DrawToolButton(g, r, Resources.EditDelete, r.Contains(_ptMouse), _isMouseDown);
                }
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _ptMouse = e.Location;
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

            // Deletion happens on release, tested at the last mouse-move position; where the press
            // started is not checked.
            if (_showDelete)
            {
                var i = GetItemAtLocation(_ptMouse);
                if (i != null)
                {
                    if (i._rectDelete.Contains(_ptMouse))
                    {
                        RemoveIten(i);
                    }
                }

            }

            Invalidate();
        }



        private void RemoveIten(CustomListItem i)
        {
            _items.Remove(i);
            // ItemRemoved fires after the item has left the list but before layout, so Regions
            // still hold the old positions during handlers.
            if (ItemRemoved != null)
                ItemRemoved(this);
            PerformLayout();
            Invalidate();

        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // Point.Empty marks the pointer as outside; painting and GetItemAtLocation treat an
            // empty point as hitting nothing.
            _ptMouse = Point.Empty;
            Invalidate();
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            // The click uses the last mouse-move position, since Click carries no coordinates.
            SelectAtLocation(_ptMouse);
        }

        /// <summary>
        /// gets the item at a requested location; point is in control coords,
        /// item regions are shifted by the scroll position before the test
        /// </summary>
        private CustomListItem GetItemAtLocation(Point pt)
        {
            if (!pt.IsEmpty)
            {
                var nY = -1 - scrollBar.Value;
                foreach (var item in _items)
                {
                    var r = item.Region;
                    r.Y += nY;
                    if (r.Contains(pt))
                        return item;
                }
            }

            return null;
        }
        public void SelectAtLocation(Point pt)
        {
            if (_selectionMode == SelectionModes.None)
                return;

            // Single mode clears every selection before the hit test, so clicking empty space
            // deselects all. SelectionChanged fires only when an item is hit.
            if (_selectionMode == SelectionModes.Single)
                ClearSelection();

            var item = GetItemAtLocation(pt);
            if (item != null)
            {
                // Multi mode toggles the clicked item; other modes set it selected.
                if (_selectionMode == SelectionModes.Multi)
                    item.IsSelected = !item.IsSelected;
                else item.IsSelected = true;
                if (SelectionChanged != null)
                    SelectionChanged(this);
                Invalidate();
            }
        }
        private void ClearSelection()
        {
            foreach (var item in _items)
                item.IsSelected = false;
            Invalidate();
        }

        #endregion

        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
        }




    }

    public class CustomListItem
    {
        private string _key;
        private bool _isSelected;
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        internal Rectangle _region;
        public Rectangle Region
        {
            get { return _region; }
            set { _region = value; }
        }

        public virtual void OnPaint(Graphics g, Rectangle r)
        {

        }

        /// <summary>
        /// Fixed 30-px default; subclasses can return a height that depends on the width.
        /// </summary>
        protected internal virtual int GetHeight(int width) { return 30; }

        internal Rectangle _rectDelete = Rectangle.Empty;
        protected internal virtual Rectangle GetDeleteBoxRect(Rectangle r)
        {

            // A 22x22 box set 2 px in from the right edge (24 - 22) and 2 px down from the top of
            // the content rectangle.
            return new Rectangle(r.Right - 24, r.Y + 2, 22, 22);
        }
    }
}
