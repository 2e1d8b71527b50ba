/*
 * Shows a grid of fixed-size blocks that wrap from left to right into rows. A block is selected on
 * mouse down, and double-clicking a block raises an event for it. AddBlock, RemoveBlock and Clear
 * maintain the list. LayoutBlocks gives each block its rectangle, then either sets up the vertical
 * scroll bar or resizes the control to fit and raises ClientHeightChanged. OnPaint and hit testing
 * both pass the scroll bar's value to each BlockListItem, so scrolling only needs a repaint.
 * OnResize always lays out in AdjustHeight mode. Commands from AddCommand go onto a docked toolbar
 * that is shown only while it holds items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Drawing2D;


namespace SYTAREX.UI.Plastic
{

    /// <summary>
    /// List of 'blocks'
    /// </summary>
    public class BlockList : UserControl
    {
        /// <summary>
        /// Gap in pixels between blocks and around the grid edges; it is also added to each block
        /// height when the layout moves to the next row.
        /// </summary>
        private const int _PAD = 3;

        /// <summary>
        /// Blocks in display and hit-test order; when rectangles overlap, the earliest block in
        /// this list wins in BlockAtPoint.
        /// </summary>
        List<BlockListItem> _blocks = new List<BlockListItem>();

        /// <summary>
        /// Internal, so other types in this assembly can read the block colours directly; the
        /// public properties below wrap them and trigger a repaint.
        /// </summary>
        internal Color
            _colorBlockTop = Color.WhiteSmoke,
            _colorBlockBottom = Color.LightGray,
            _colorBlockBorder = Color.DimGray;

        private Size _sizeBlock = new Size(128, 32);
        private VScrollBar scrollBar;
        private Bitmap _BlockImage;
        private PlasticToolStrip toolbar;
        /// <summary>
        /// Location of the last mouse down, kept because OnDoubleClick receives no coordinates.
        /// </summary>
        private Point _ptMouse = new Point();

        public delegate void BlockDoubleClickedDelegate(object source, BlockListItem block);

        public event BlockDoubleClickedDelegate BlockDoubleClicked;

        /// <summary>
        /// Raised by LayoutBlocks in AdjustHeight mode, and only when it actually changes Height.
        /// </summary>
        public event SimpleEventHandler ClientHeightChanged;

        // Optimized redraws == the world
        public BlockList() : base()
        {
            // ResizeRedraw repaints the whole control on every resize, and double buffering keeps
            // the block-by-block painting from flickering.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            scrollBar = new System.Windows.Forms.VScrollBar();
            this.toolbar = new PlasticToolStrip();
            this.SuspendLayout();
            // 
            // scrollBar
            // 
            scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            scrollBar.Location = new System.Drawing.Point(412, 0);
            scrollBar.Name = "scrollBar";
            scrollBar.Size = new System.Drawing.Size(17, 150);
            scrollBar.TabIndex = 0;
            scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBar_Scroll);
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Location = new System.Drawing.Point(429, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = OfficeRendererStyles.Office2010;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.Size = new System.Drawing.Size(28, 150);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 1;
            this.toolbar.Text = "plasticToolStrip1";
            // 
            // BlockList
            // 
            this.Controls.Add(scrollBar);
            this.Controls.Add(toolbar);
            this.Name = "BlockList";
            this.Size = new System.Drawing.Size(457, 150);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets/sets the size of the blocks
        /// </summary>
        public Size BlockSize
        {
            get { return _sizeBlock; }
            set { _sizeBlock = value; this.Invalidate(); }
        }

        public Color ColorBlockTop
        {
            get { return _colorBlockTop; }
            set { _colorBlockTop = value; this.Invalidate(); }
        }

        public Color ColorBlockBottom
        {
            get { return _colorBlockBottom; }
            set { _colorBlockBottom = value; this.Invalidate(); }
        }

        public Color ColorBlockBorder
        {
            get { return _colorBlockBorder; }
            set { _colorBlockBorder = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets/sets the image to use for all block buttons
        /// </summary>
        public Bitmap BlockImage
        {
            get { return _BlockImage; }
            set { _BlockImage = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets the selected item
        /// </summary>
        public BlockListItem SelectedItem
        {
            // Returns the first selected block, or null when none is; OnMouseDown leaves at most
            // one block selected.
            get
            {
                foreach (BlockListItem _item in _blocks)
                {
                    if (_item._IsSelected)
                        return _item;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a block to the list
        /// </summary>
        public void AddBlock(string Title, string Description = "", string UUID = "", Bitmap Image = null)
        {
            // A block added without its own image falls back to the current BlockImage. AddBlock
            // assigns no rectangle and does not repaint; the block is placed by the next
            // LayoutBlocks call.
            if ((Image == null) && (_BlockImage != null))
                Image = _BlockImage;

            _blocks.Add(new BlockListItem(Title, Description, UUID, Image));
        }

        public void RemoveBlock(BlockListItem item)
        {
            _blocks.Remove(item);
            // Removal re-lays out in AdjustHeight mode, which resizes the control to fit and hides
            // the scroll bar.
            LayoutBlocks(LayoutModes.AdjustHeight);
            this.Invalidate();
        }

        /// <summary>
        /// Removes all blocks from the list
        /// </summary>
        public void Clear()
        {
            _blocks.Clear();
            LayoutBlocks(LayoutModes.AdjustHeight);
            this.Invalidate();
        }

        /// <summary>
        /// Adds a tool to one or more of the embedded toolbars - used to provide additional buttons 
        /// that manipulate the chosen block
        /// </summary>
        public ToolStripButton AddCommand(string Text, EventHandler onClick, Image Image,
            ToolStripItemDisplayStyle DisplayStyle = ToolStripItemDisplayStyle.Image)
        {
            // The button is appended to the docked toolbar. The toolbar becomes visible at the
            // next LayoutBlocks, which then also narrows the width available to blocks in
            // AdjustHeight mode.
            var btn = new ToolStripButton(Text, Image, onClick);
            btn.DisplayStyle = DisplayStyle;
            this.toolbar.Items.Add(btn);

            return btn;
        }

        /// <summary>
        /// Places blocks in rows from the top left and wraps when a block's right edge would pass
        /// the usable width less _PAD. Example with 128x32 blocks, _PAD 3 and usable width 457: the
        /// lefts are 3, 134 and 265; a fourth block would end at 524 &gt; 454, so it wraps to left
        /// 3, top 38. The first block never wraps, even in a control narrower than one block.
        /// </summary>
        public void LayoutBlocks(LayoutModes adjustHeight = LayoutModes.Scrollbars)
        {
            // lay out the blocks
            int intLeft = _PAD;
            int intTop = _PAD;

            // Scrollbars mode reserves the scroll bar's width. AdjustHeight mode instead reserves
            // the toolbar's width when it has items, since the scroll bar is hidden there.
            int intWidth = this.Width - this.scrollBar.Width;

            bool blnFirst = true;

            if (adjustHeight == LayoutModes.AdjustHeight)
            {
                intWidth = this.Width;
                if (this.toolbar.Items.Count > 0)
                    intWidth -= this.toolbar.Width;
            }

            foreach (BlockListItem item in _blocks)
            {
                item._rectBlock = new Rectangle(intLeft, intTop, _sizeBlock.Width, _sizeBlock.Height);

                if (!blnFirst && (item._rectBlock.Right > intWidth - _PAD))
                {
                    intLeft = _PAD;
                    intTop += _sizeBlock.Height + _PAD;

                    item._rectBlock = new Rectangle(intLeft, intTop, _sizeBlock.Width, _sizeBlock.Height);
                }

                intLeft += item._rectBlock.Width + _PAD;

                blnFirst = false;
            }
            // Turns the last row's top into the total content height: the example above gives 38 +
            // 35 = 73, and an empty list still gives 38.
            intTop += _sizeBlock.Height + _PAD;

            if (adjustHeight == LayoutModes.Scrollbars)
            {
                // determine the scrollbar...
                if (intTop > this.ClientSize.Height)
                {
                    scrollBar.Enabled = true;
                    // Scroll range in pixels: the content height beyond the control height plus
                    // one extra row. Paging moves one row and the arrows move half a row.
                    scrollBar.Maximum = intTop - this.Height + _sizeBlock.Height + _PAD;
                    scrollBar.LargeChange = _sizeBlock.Height + _PAD;
                    scrollBar.SmallChange = scrollBar.LargeChange / 2;
                }
                else
                {
                    // The content fits, so scrolling resets to the top and blocks are not painted
                    // offset.
                    scrollBar.Enabled = false;
                    scrollBar.Value = 0;
                }

                scrollBar.Visible = true;
            }
            else
            {
                int intOrigHeight = this.Height;
                // Control height is the content height plus a bottom pad, but never less than 60:
                // the example gives 76, and an empty list gives 41, which is raised to 60.
                int intHeight = intTop + _PAD;

                if (intHeight < 60)
                    intHeight = 60;

                if (intHeight != intOrigHeight)
                {
                    // Setting Height raises another resize, which re-enters this method through
                    // OnResize; that second pass computes the same height and stops.
                    this.Height = intHeight;
                    ClientHeightChanged?.Invoke(this);
                }
                scrollBar.Value = 0;
                scrollBar.Visible = false;
            }

            toolbar.Visible = toolbar.Items.Count > 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is always painted white, whatever BackColor is; each block then
            // paints itself shifted by the scroll value.
            e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            foreach (BlockListItem item in _blocks)
            {
                item.Paint(this, e.Graphics, scrollBar.Value);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            // Uses the point stored by OnMouseDown; no event is raised when the double-click lands
            // between blocks.
            BlockListItem _block = BlockAtPoint(_ptMouse);

            if (_block != null)
                BlockDoubleClicked?.Invoke(this, _block);
        }

        private BlockListItem BlockAtPoint(Point pt)
        {
            foreach (BlockListItem item in _blocks)
            {
                // Tests against the rectangle BlockOnScreen returns for the current scroll value,
                // the same value OnPaint passes to each block.
                if (item.BlockOnScreen(scrollBar.Value).Contains(pt))
                    return item;
            }
            return null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Every resize switches to AdjustHeight layout, so the scroll bar is hidden and the
            // control grows or shrinks to fit its blocks.
            LayoutBlocks(LayoutModes.AdjustHeight);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            _ptMouse = e.Location;

            // was the mouse down on one of our blocks?
            foreach (BlockListItem item in _blocks)
            {
                // All selections are cleared first, so a click on empty space leaves nothing
                // selected.
                item._IsSelected = false;
            }

            BlockListItem _block = BlockAtPoint(_ptMouse);
            if (_block != null)
                _block._IsSelected = true;

            this.Invalidate();
        }


        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // OnPaint reads scrollBar.Value directly, so a repaint is enough to scroll.
            this.Invalidate();
        }


    }
}
