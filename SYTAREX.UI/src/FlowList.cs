/*
 * Implements a Windows Forms control that lays out text items, each with an optional image, as
 * rounded boxes flowing left to right, wrapping onto extra lines when they do not fit. Items live
 * in rows: AddItem appends to the current row, AddLineBreak starts a new one, and DoLayout turns
 * rows into item rectangles and a preferred height. Painting, hit testing and drag and drop all
 * read those stored rectangles, so DoLayout must run after any change to items or width. Items can
 * be dragged within the list, dropped in from another FlowList or as plain strings, and removed
 * through an optional per-item button.
 */
using SYTAREX.UI.Plastic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace SYTAREX.UI
{

    public class FlowList : Control
    {
        public delegate void ItemClickedDelegate(FlowList sender, FlowListItem item);
        public event ItemClickedDelegate ItemClicked;
        /// <summary>
        /// Last known mouse position in client coordinates; Point.Empty after the mouse leaves, so
        /// no item is drawn as hovered.
        /// </summary>
        protected Point _ptMouse = Point.Empty;
        /// <summary>
        /// Where the current press started; Point.Empty means no button is held, which IsMouseDown
        /// relies on.
        /// </summary>
        protected Point _ptMouseDown = Point.Empty;

        /// <summary>
        /// Each row always starts on a new line in DoLayout; items inside a row may still wrap over
        /// several lines.
        /// </summary>
        private List<FlowListRow> _rows = new List<FlowListRow>();
        private BorderStyle _borderStyle = BorderStyle.FixedSingle;

        /// <summary>
        /// Height of every item box; also sets the line step, BUTTON_HEIGHT + PAD, used between
        /// lines.
        /// </summary>
        private const int BUTTON_HEIGHT = 24;
        private const int PAD = 4;
        /// <summary>
        /// Set while DoDragDrop is running so mouse moves during the drag cannot start a second
        /// drag.
        /// </summary>
        private bool _inDrag;
        FlowListRow _currentRow;

        public FlowList()
        {
            // Double buffering avoids flicker, since nearly every mouse move and drag-over event
            // repaints the whole control.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        public bool AllowDrag { get; set; }

        public Image DefaultImage { get; set; }
        /// <summary>
        /// When set, DoLayout widens each item and places a 16x16 delete button inside it; a click
        /// on that button in OnMouseUp removes the item.
        /// </summary>
        public bool RemoveButton { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (Enabled == false)
            {
                g.FillRectangle(new SolidBrush(StandardColors.ComboFillDisabled), ClientRectangle);
            }
            else
            {
                g.FillRectangle(Brushes.White, ClientRectangle);
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // border
            Rectangle rDraw = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height);
            // The border is a plain outline; the contents are clipped to a rectangle 2 pixels
            // inside it so items cannot paint over it.
            if (_borderStyle != System.Windows.Forms.BorderStyle.None)
            {
                g.DrawBox(rDraw, Color.Empty, Color.DimGray, 1.0f, 1.0f);
            }

            rDraw.Inflate(-2, -2);
            g.SetClip(rDraw);

            if (_rows.Count > 0)
            {
                foreach (FlowListRow row in _rows)
                {
                    foreach (FlowListItem item in row.Items)
                    {
                        // item.region
                        if (RemoveButton && _insertPoint.IsEmpty)
                        {
                            if (item.removeBotton.Region.Contains(_ptMouse))
                            {
                                g.DrawBox(item.region, Color.WhiteSmoke, Color.Gray, 3f, 1.0f);

                                if (IsMouseDown)
                                {
                                    g.DrawBox(item.removeBotton.Region, StandardColors.ToolFillMouseOver, Color.Gray, 3f, 1.0f);
                                }
                                else
                                {
                                    g.DrawBox(item.removeBotton.Region, StandardColors.ToolFillPressed, Color.Gray, 3f, 1.0f);
                                }
                                g.DrawImageCentered(Properties.Resources.SmallDeleteGrey, item.removeBotton.Region);
                                DrawItem(g, item);
                                // Skips the generic hover and normal drawing below, because this
                                // item has already been drawn with its delete button highlighted.
                                continue;
                            }
                        }

                        if (item.region.Contains(_ptMouse) && _insertPoint.IsEmpty)
                        {
                            SYTAREX.UI.Plastic.ControlRenderHelper.DrawToolButton(g, item.region, null, true, IsMouseDown);
                            if (RemoveButton)
                            {
                                g.DrawImageCentered(Properties.Resources.SmallDeleteGrey, item.removeBotton.Region);
                            }
                        }
                        else
                        {
                            g.DrawBox(item.region, Color.WhiteSmoke, Color.Gray, 3f, 1.0f);
                            if (RemoveButton)
                            {
                                g.DrawImageCentered(Properties.Resources.SmallDeleteGrey, item.removeBotton.Region);
                            }
                        }

                        DrawItem(g, item);
                    }

                }
            }

            if (_insertPoint.IsEmpty == false)
            {
                // The orange line runs PAD above and below the item: for an item at Y=5 it spans
                // from Y=1 to Y=33.
                g.DrawLine(new Pen(Brushes.Orange, 3), _insertPoint.X, _insertPoint.Y - PAD, _insertPoint.X, _insertPoint.Y + BUTTON_HEIGHT + PAD);
            }
        }

        /// <summary>
        /// Walks all rows in order, measuring each item's text and growing a rectangle left to
        /// right; when the next box plus 2*PAD would pass the right edge it moves to a new line.
        /// Results are written into item.region, which every hit test and paint uses.
        /// </summary>
        private void DoLayout()
        {
            int iRows = 1;
            int X = PAD;
            int iRemoveButtonWidth = 0;
            if (RemoveButton)
            {
                // Extra width reserved at the right of each item for the delete button.
                iRemoveButtonWidth = 13;
            }

            Rectangle region = new Rectangle(X, 5, 0, BUTTON_HEIGHT);
            SizeF size;

            // Taking Handle creates the window handle if it does not exist yet, so a Graphics for
            // measuring is always available.
            using (Graphics g = Graphics.FromHwnd(Handle))
            {
                foreach (FlowListRow row in _rows)
                {
                    foreach (FlowListItem item in row.Items)
                    {
                        size = g.MeasureString(item.Text, this.Font);
                        // Width is measured text plus 10 pixels of padding; for example, text 50
                        // wide with the delete button gives 73.
                        region.Width = (int)size.Width + 10 + iRemoveButtonWidth;
                        if (item.Image != null)
                        {
                            region.Width += item.Image.Width;
                        }

                        // With a client width of 200, an item at X=158 and width 73 ends at 231,
                        // and 231 + 8 > 200, so it moves to X=4 and Y=5+24+4=33.
                        if (region.Right + PAD * 2 > ClientRectangle.Right)
                        {
                            region.X = X;
                            region.Y = region.Y + region.Height + PAD;
                            iRows++;
                        }
                        item.region = region;
                        if (RemoveButton)
                        {
                            item.removeBotton.PositionRelative(region, RectAlignment.CR, 1, -1);
                        }

                        region.X = region.Right + PAD;
                    }
                    // A new line is started between rows but not after the last one, so the final
                    // line's bottom gives the height below.
                    if (row != _rows.Last())
                    {

                        region.X = X;
                        region.Y = region.Y + region.Height + PAD;
                        iRows++;
                    }
                }
            }
            // The first line sits at Y=5, so a single line ends at 29 and gives 33. Each further
            // line adds BUTTON_HEIGHT + PAD
            // (28).
            this.PreferedHeight = region.Bottom + PAD;
            if (this.PreferedHeight < BUTTON_HEIGHT)
            {
                this.PreferedHeight = BUTTON_HEIGHT;
            }
            Invalidate();
        }

        /// <summary>
        /// Draws the item's image 4 pixels in from the left and centred vertically (a 16-high image
        /// in a 24-high box starts 4 below the top), then draws the text vertically centred in the
        /// space left to its right.
        /// </summary>
        private void DrawItem(Graphics g, FlowListItem i)
        {
            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;

                Image img = i.Image;
                int left = 0;
                if (img != null)
                {
                    g.DrawImage(img, i.region.X + 4, i.region.Top + (i.region.Height / 2 - img.Height / 2));
                    left = img.Width + 4;
                }

                Rectangle r = i.region;
                r.X += left;
                r.Width -= left;

                g.DrawString(i.Text, this.Font, Brushes.Black, r, sf);
            }
        }

        /// <summary>
        /// Draws the item into its own bitmap by moving its region to (0,0) for the drawing and
        /// then restoring it. The restore matters because hit testing and layout keep using
        /// item.region. The bitmap is one pixel wider than the region.
        /// </summary>
        private Bitmap CreateDragImage(FlowListItem item)
        {
            Rectangle origianl = item.region;
            item.region.Location = new Point(0, 0);

            Bitmap dragImage = new Bitmap(item.region.Width + 1, item.region.Height);
            using (Graphics g = Graphics.FromImage(dragImage))
            {
                g.DrawBox(item.region, Color.WhiteSmoke, Color.Gray, 3f, 1.0f);
                DrawItem(g, item);
            }
            item.region = origianl;

            return dragImage;
        }

        private bool IsMouseDown
        {
            get { return _ptMouseDown.IsEmpty == false; }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
            // Moves the drag image helper's picture along with the cursor on each feedback event
            // of a drag started by this control.
            DragImageHelper.DragMove();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Copy is the default effect; only drags whose FlowListDragData names this control as
            // source are shown as moves.
            e.Effect = DragDropEffects.Copy;
            if (e.Data.GetDataPresent(typeof(FlowListDragData)) &&
                ((FlowListDragData)e.Data.GetData(typeof(FlowListDragData))).Source == this)
            {
                e.Effect = DragDropEffects.Move;
            }

            // The cursor position is converted to client coordinates and turned into the spot
            // where the orange insert line is drawn.
            _insertPoint = GetInsertPoint(PointToClient(Cursor.Position));
            Invalidate();
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            FlowListRow row;
            int index;

            // The target row and slot come from the item under the cursor; if no item is hit, row
            // stays null and nothing is inserted.
            GetInsertRowAndIndex(PointToClient(Cursor.Position), out row, out index);
            if (row != null)
            {
                if (e.Data.GetDataPresent(typeof(FlowListDragData)))
                {
                    FlowListDragData dragData = (FlowListDragData)e.Data.GetData(typeof(FlowListDragData));
                    // dragged from youself
                    if (dragData.Source == this)
                    {
                        // Index of the dragged item in the target row; -1 when it comes from a
                        // different row of this list.
                        int oldIndex = row.Items.IndexOf(dragData.Item);
                        RemoveItem(dragData.Item);
                        // Removing an item that sat before the target slot shifts later items left
                        // by one, so the slot is adjusted: moving index 0 to slot 3 inserts at 2.
                        if (oldIndex >= 0 && oldIndex < index)
                        {
                            index--;
                        }
                        // Insert accepts an index equal to Count, so Add is only taken when the
                        // index is beyond the end.
                        if (index > row.Items.Count())
                        {
                            row.Items.Add(dragData.Item);
                        }
                        else
                        {
                            row.Items.Insert(index, dragData.Item);
                        }
                    }
                    else
                    {
                        // Items from another FlowList are copied rather than moved, so the source
                        // list keeps its item.
                        FlowListItem newItem = new FlowListItem(dragData.Item.Text, dragData.Item.Data, dragData.Item.Image);
                        if (index > row.Items.Count())
                        {
                            row.Items.Add(newItem);
                        }
                        else
                        {
                            row.Items.Insert(index, newItem);
                        }
                    }
                }
                else if (e.Data.GetDataPresent(typeof(string)))
                {
                    var dragData = (string)e.Data.GetData(typeof(string));
                    // A plain string becomes both text and data of a new item, with the default
                    // image, and is added to the end of the row instead of at the computed slot.
                    row.Items.Add(new FlowListItem(dragData, dragData, DefaultImage));
                }
            }

            DoLayout();
            // Clearing the insert point removes the orange indicator and re-enables hover drawing
            // in OnPaint.
            _insertPoint = Point.Empty;
            Invalidate();
        }

        /// <summary>
        /// Removes only the first occurrence found, searching rows in order.
        /// </summary>
        private void RemoveItem(FlowListItem item)
        {
            foreach (FlowListRow row in _rows)
            {
                if (row.Items.Contains(item))
                {
                    row.Items.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Where the orange drop line is drawn; Point.Empty means no drag target is shown.
        /// </summary>
        private Point _insertPoint = Point.Empty;

        /// <summary>
        /// Finds the row and slot for a drop at pt: left of an item's centre means before it,
        /// otherwise after it. The search does not stop at the first hit, so if several items
        /// match, the last one wins.
        /// </summary>
        private void GetInsertRowAndIndex(Point pt, out FlowListRow rowOut, out int index)
        {
            rowOut = null;
            index = 0;
            foreach (FlowListRow row in _rows)
            {
                foreach (FlowListItem item in row.Items)
                {
                    // The second test counts points up to 4 pixels left of an item as hits,
                    // covering the PAD gap before it.
                    if (item.region.Contains(pt) || item.region.Contains(pt.X + 4, pt.Y))
                    {
                        if (pt.X < item.region.Center().X)
                        {
                            rowOut = row;
                            index = row.Items.IndexOf(item);
                        }
                        else
                        {
                            rowOut = row;
                            index = row.Items.IndexOf(item) + 1;
                        }
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            _ptMouse = Point.Empty;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            _ptMouse = e.Location;

            // A drag starts only after the pointer moves more than 5 pixels from where the button
            // went down, so ordinary clicks still reach OnMouseUp.
            if (_inDrag == false && AllowDrag && IsMouseDown && _ptMouseDown.Distance(_ptMouse) > 5)
            {
                FlowListItem item = GetItemAtPoint(e.Location);
                if (item != null)
                {
                    DragImageHelper.BeginDrag(CreateDragImage(item), 0, -1);
                    _inDrag = true;
                    DataObject dataObject = new DataObject();
                    // The item's Data is offered on its own, so targets that only accept strings
                    // still get it, along with FlowListDragData for FlowList targets.
                    dataObject.SetData(item.Data);
                    dataObject.SetData(typeof(FlowListDragData), new FlowListDragData(this, item));
                    // DoDragDrop blocks until the drop or cancel, so the flags and press point are
                    // reset only after the drag has finished.
                    this.DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Move);
                    _inDrag = false;
                    _ptMouseDown = Point.Empty;
                    DragImageHelper.EndDrag();
                }
            }

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            _ptMouseDown = e.Location;

            if (this.Parent != null)
            {
                this.Parent.Focus();
            }

            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // The press is cleared before hit testing, so the repaint at the end draws the item in
            // its non-pressed state.
            _ptMouseDown = Point.Empty;

            FlowListItem item = GetItemAtPoint(e.Location);
            if (item != null)
            {
                if (RemoveButton)
                {
                    // A click on the delete button removes the item and returns early, so
                    // ItemClicked is not raised for it.
                    if (item.removeBotton.Region.Contains(e.Location))
                    {
                        RemoveItem(item);
                        DoLayout();
                        Invalidate();
                        return;
                    }
                }

                if (ItemClicked != null)
                {
                    ItemClicked(this, item);
                }
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Item positions depend on the client width, so they are recomputed whenever the
            // control is resized.
            DoLayout();
        }

        private FlowListItem GetItemAtPoint(Point location)
        {
            foreach (FlowListRow row in _rows)
            {
                foreach (FlowListItem item in row.Items)
                {
                    if (item.region.Contains(location))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Items added afterwards go to the new row and so start on a fresh line.
        /// </summary>
        public void AddLineBreak()
        {
            AddRow();
        }

        public void AddItem(string text, string data = "", Image image = null)
        {
            CurrentRow.Items.Add(new FlowListItem(text, data, image));
            DoLayout();
        }

        /// <summary>
        /// Height needed to show all lines, set by DoLayout; the control does not resize itself to
        /// it.
        /// </summary>
        public int PreferedHeight { get; internal set; }

        public void Clear()
        {
            foreach (FlowListRow c in _rows)
            {
                c.Clear();
            }

            _rows.Clear();
            // Resetting the current row makes the next AddItem create a new first row through
            // CurrentRow.
            _currentRow = null;
            Invalidate();
        }

        /// <summary>
        /// Creates the first row lazily, so AddItem works on an empty list without an explicit
        /// AddLineBreak.
        /// </summary>
        private FlowListRow CurrentRow
        {
            get
            {
                if (_currentRow == null)
                {
                    _currentRow = AddRow();
                }
                return _currentRow;
            }
        }

        private FlowListRow AddRow()
        {
            _currentRow = new FlowListRow();
            _rows.Add(_currentRow);
            return _currentRow;
        }

        /// <summary>
        /// Uses the same hit rule as GetInsertRowAndIndex but returns at the first hit, giving a
        /// point 2 pixels left or right of the item's box. Items start at Y=5 or lower, so a hit
        /// never yields Point.Empty, which stays free to mean no target.
        /// </summary>
        private Point GetInsertPoint(Point pt)
        {
            foreach (FlowListRow row in _rows)
            {
                foreach (FlowListItem item in row.Items)
                {
                    if (item.region.Contains(pt) || item.region.Contains(pt.X + 4, pt.Y))
                    {
                        if (pt.X < item.region.Center().X)
                        {
                            return new Point(item.region.X - 2, item.region.Y);
                        }
                        else
                        {
                            return new Point(item.region.Right + 2, item.region.Y);
                        }
                    }
                }
            }

            return Point.Empty;
        }
    }

    /// <summary>
    /// One entry in the list; region and removeBotton are filled in by DoLayout and read when
    /// painting and hit testing.
    /// </summary>
    public class FlowListItem
    {
        public string Data { get; internal set; }
        public string Text { get; internal set; }
        public Image Image { get; set; }
        internal Rectangle region;
        internal GDIButton removeBotton = new GDIButton();

        public FlowListItem(string text, string data, Image image = null)
        {
            this.Text = text;
            this.Data = data;
            this.Image = image;
            // The delete button has a fixed 16x16 size; DoLayout only sets its position.
            this.removeBotton.Size = new Size(16, 16);
        }
    };

    /// <summary>
    /// Groups items that must start on a new line; it holds no layout data of its own.
    /// </summary>
    class FlowListRow
    {
        internal List<FlowListItem> Items = new List<FlowListItem>();

        internal void Clear()
        {
            this.Items.Clear();
        }
    };

    /// <summary>
    /// Drag payload that names the source control, so a drop can tell a move within one list from a
    /// copy between lists.
    /// </summary>
    class FlowListDragData
    {
        internal FlowList Source;
        internal FlowListItem Item;

        public FlowListDragData(FlowList source, FlowListItem item)
        {
            this.Source = source;
            this.Item = item;
        }
    };
}
