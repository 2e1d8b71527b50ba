/*
 * Draws a single-row breadcrumb trail for a TreeNode and its ancestors, root first, in one of
 * three styles, and lets a click on a crumb select that node in an attached TreeView. The trail is
 * rebuilt whenever TreeNode is set or the attached tree raises AfterSelect. CalculateRenderOffset
 * then sets the x position where drawing starts, and OnPaint or DrawSimple lays the crumbs out
 * left to right. Painting also does the hit testing: the crumb under the cursor is drawn in blue
 * and stored in _ciCurrent, which OnMouseClick reads. For that reason, mouse moves and leaves both
 * trigger a repaint.
 */
using SYTAREX.UI.Properties;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Drawing.Drawing2D;

namespace Test.Prototype.BreadCrumb
{
    [ToolboxBitmap(@"P:\SYTAREX\Library\UI\Graphite\AngleSelector\AngleSelector.toolbox.png")]

    public class BreadCrumbBar : Control
    {
        /// <summary>
        /// Width of the separator drawn before each crumb after the first, or before every crumb
        /// when the home icon is shown.
        /// </summary>
        private const int SIZE_DIV = 9;
        private const int PAD_CAPTION = 3;
        /// <summary>
        /// A glyph is drawn at 14 x 14 pixels and adds this much to a crumb's width.
        /// </summary>
        private const int GLYPH_SIZE = 14;

        /// <summary>
        /// One crumb: the text that is drawn and the object it stands for, which is a TreeNode when
        /// the trail is built from a tree.
        /// </summary>
        internal class CrumbItem
        {
            internal object Tag;
            internal string Text;

            public CrumbItem(string Text, object Tag)
            {
                this.Text = Text;
                this.Tag = Tag;
            }
        }

        /// <summary>
        /// The crumb under the mouse as found by the last paint; it is null when the cursor is over
        /// no crumb or no tree is attached.
        /// </summary>
        private CrumbItem _ciCurrent;
        private List<CrumbItem> _lstCrumbNames = new List<CrumbItem>();
        private TreeView _tree;
        private bool _blnShowGlyph;
        private bool _blnShowHome;

        private TreeNode _treeNode;
        private ToolStripItemAlignment _alignment = ToolStripItemAlignment.Right;
        /// <summary>
        /// X position where the first crumb starts. It goes negative when a right-aligned trail is
        /// wider than the control, so the leftmost crumbs are clipped and the last one stays
        /// visible.
        /// </summary>
        private int _renderOffset;

        private BreadCrumbBarStyles _Style;    
        
        public BreadCrumbBar()
        {
            BackColor = Color.FromArgb(214,221,229);
            // The bar repaints on every mouse move, so double buffering together with
            // AllPaintingInWmPaint avoids flicker.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor| ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            SuspendLayout();
            this.MaximumSize = new Size(3000, 18);
            this.MinimumSize = new Size(30, 18);
            this.Name ="BreadCrumbBar";
            this.Size = new System.Drawing.Size(30, 18);
            ResumeLayout(false);

        }
        #region Properties
        public TreeView TreeView
        {
            get { return _tree; }
            set
            {
                // The old tree is unhooked before the new one is hooked, so a replaced tree stops
                // updating this bar and no handler is attached twice.
                if (_tree != null)
                {
                    _tree.AfterSelect -= TreeViewAfterSelect;
                }
                _tree = value;
                if (_tree != null)
                {
                    _tree.AfterSelect += TreeViewAfterSelect;
                }
            }
        }

        public Boolean ShowGlyph
        {
            get { return _blnShowGlyph; }
            set { _blnShowGlyph = value; }
        }

        public Boolean ShowHome
        {
            get { return _blnShowHome; }
            set { _blnShowHome = value; }
        }

        public TreeNode TreeNode
        {
            get { return _treeNode; }
            set
            {
                _treeNode = value;

                // The loop walks up the Parent links and inserts each node at the front; for node
                // C under B under A, the trail becomes A, B, C. A null node gives an empty trail.
                this._lstCrumbNames = new List<CrumbItem>();
                TreeNode tn = _treeNode;
                while (tn != null)
                {
                    _lstCrumbNames.Insert(0,new CrumbItem(tn.Text,tn));
                    tn = tn.Parent;
                }

                // The offset depends on the new text widths, so it is recomputed before the
                // repaint.
                CalculateRenderOffset();

                this.Invalidate();
            }
        }

        public ToolStripItemAlignment Alignment
        {
            get { return _alignment; }
            // Changing Alignment or ShowHome neither recomputes the offset nor repaints; the
            // change shows after the next resize or trail change.
            set { _alignment = value; }  
        }

        public BreadCrumbBarStyles RenderStyle
        {
            get { return _Style; }
            // This setter only repaints; the offset stays as last computed until the trail or the
            // size changes.
            set { _Style = value; this.Invalidate(); }
        }
        #endregion


        private void TreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The handler stays attached to the tree after this bar is disposed, so a later
            // selection returns here early.
            if (IsDisposed)
            {
                return;
            }

             // Same rebuild as the TreeNode setter, except that _treeNode is left unchanged.
             this._lstCrumbNames = new List<CrumbItem>();
            TreeNode tn = e.Node;
            while (tn != null)
            {
                _lstCrumbNames.Insert(0,new CrumbItem(tn.Text,tn));
                tn = tn.Parent;
            }

            CalculateRenderOffset();
            this.Invalidate();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CalculateRenderOffset();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The repaint re-runs the hit test that sets _ciCurrent and the blue highlight.
            this.Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Once the cursor is outside, no crumb contains it, so this repaint clears the
            // highlight and sets _ciCurrent to null.
            this.Invalidate();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_ciCurrent != null && _tree!=null)
            {
                // Changing SelectedNode raises AfterSelect on the tree, which rebuilds this trail
                // so that it ends at the clicked crumb.
                _tree.SelectedNode = (TreeNode)_ciCurrent.Tag;
            }
        }
        private void CalculateRenderOffset()
        {
            // Left alignment starts after the home icon (28) or after a 4-pixel margin, and lets a
            // long trail run off the right edge.
            if (_alignment == ToolStripItemAlignment.Left)
            {
                if (_blnShowHome)
                {
                    _renderOffset = 28;
                }
                else
                {
                    _renderOffset = 4;
                }
            }
            else if (_alignment == ToolStripItemAlignment.Right)
            {
                // Right alignment sums the width the trail would need, mirroring the paint loop:
                // the margin, a separator per crumb, the text width plus 6, and 14 for each glyph.
                int tw = 4;
                if (_blnShowHome)
                {
                    tw = 28;
                }
                bool first = true;

                using (Font BoldFont = new Font("Tahoma", 9f, FontStyle.Bold))
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    if (_lstCrumbNames != null)
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Alignment = StringAlignment.Center;

                            foreach (CrumbItem s in _lstCrumbNames)
                            {
                                if (_blnShowHome || !first)
                                {
                                    tw = tw + SIZE_DIV;
                                }

                                // Measured with the bold font for the Grey style, as DrawSimple
                                // draws it, and with Font for the White and Blocks styles.
                                SizeF sz = g.MeasureString(s.Text, _Style == BreadCrumbBarStyles.Grey ? BoldFont : this.Font);

                                tw = tw + (int)sz.Width + 6;

                                if (_blnShowGlyph && s.Tag is TreeNode)
                                {
                                    tw = tw + GLYPH_SIZE;
                                }

                                first = false;
                            }
                        }
                    }
                }

                // Example with no home icon: a trail summing to 250 in a 200-wide bar gives an
                // offset of -50, so the first 50 pixels are clipped and the trail ends at 196,
                // which is 4 from the right edge. A trail that fits starts at 4, or at 28 with the
                // home icon, just as with Left.
                if (tw > Width)
                {
                    _renderOffset = Width - tw;
                }
                else
                {
                    if (_blnShowHome)
                    {
                        _renderOffset = 28;
                    }
                    else
                    {
                        _renderOffset = 4;
                    }
                }

            }
        }
        /// <summary>
        /// Painter for the Grey style: a flat fill with a top and a bottom line, bold Tahoma text,
        /// and glyphs taken from GraphiteTree.GetNodeImage or from the tree's ImageList.
        /// </summary>
        protected void DrawSimple(Graphics g)
        {
            using (Font BoldFont = new Font("Tahoma", 9f, FontStyle.Bold))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                g.FillRectangle(Brushes.WhiteSmoke, ClientRectangle);
                g.DrawLine(Pens.Gainsboro, 0, 0, Width, 0);
                g.DrawLine(Pens.DarkGray, 0, Height - 1, Width, Height - 1);

                int tw = _renderOffset;
                bool first = true;

                Bitmap bmpGlyph;
                // Cursor position in client coordinates, used to hit-test each crumb as it is
                // drawn.
                Point p = PointToClient(Cursor.Position);

                if (_blnShowHome)
                {
                    using (Bitmap bmp = Resources.BreadCrumbHome)
                    {
                        g.DrawImage(bmp, 4, 1);
                    }
                }

                // Reset before the loop, so the click target is null unless the cursor lies in a
                // crumb drawn in this paint.
                _ciCurrent = null;
                if (_lstCrumbNames != null)
                {
                    Bitmap bmpArrow = Resources.BreadCrumbArrow;
                    try
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            sf.LineAlignment = StringAlignment.Center;
                            sf.Alignment = StringAlignment.Center;

                            //as we draw each step in the bread crumb trail, keep an eye on 
                            // whether the mouse hovers over the location to highlight it
                            foreach (CrumbItem s in _lstCrumbNames)
                            {
                                bmpGlyph = null;
                                bool blnGlyphCopy = false;

                                if (_blnShowHome || !first)
                                {
                                    g.DrawImage(bmpArrow, tw, 6);
                                    tw = tw + SIZE_DIV;
                                }

                                // The crumb box is the text width plus 6 and 18 pixels high; text
                                // measuring 40.7 wide gives a 46-pixel box.
                                SizeF sz = g.MeasureString(s.Text, BoldFont);

                                Rectangle r = new Rectangle(tw, 0, (int)sz.Width + 6, 18);

                                Rectangle rText = r;
                                if (_blnShowGlyph)
                                {
                                    TreeNode tn = s.Tag as TreeNode;
                                    if (tn != null)
                                    {
                                        if (tn.TreeView != null)
                                        {
                                            if (tn.TreeView is SYTAREX.UI.Graphite.GraphiteTree)
                                            {
                                                bmpGlyph = (Bitmap)(tn.TreeView as SYTAREX.UI.Graphite.GraphiteTree).GetNodeImage(tn);
                                            }else
                                            {
                                                // Needs a non-null ImageList on the tree when
                                                // ShowGlyph is on; a key not found there yields no
                                                // bitmap, and then no glyph is drawn.
                                                bmpGlyph = (tn.TreeView.ImageList.Images[tn.ImageKey]) as Bitmap;
                                                blnGlyphCopy = true;
                                            }
                                           
                                            // The box widens by 14 while the text box keeps its
                                            // width and moves right by 14, so the text stays
                                            // centred in the space after the icon.
                                            r.Width += GLYPH_SIZE;
                                            rText.X += GLYPH_SIZE;
                                        }
                                    }
                                }

                                if (bmpGlyph != null)
                                {
                                    g.DrawImage (
                                        bmpGlyph,
                                        new Rectangle(r.X + 2, r.Y + 2, GLYPH_SIZE, GLYPH_SIZE),
                                        0, 0, bmpGlyph.Width, bmpGlyph.Height, GraphicsUnit.Pixel);
                                    // Only a bitmap taken from the ImageList is disposed after
                                    // drawing; an image from GraphiteTree is left as it is.
                                    if (blnGlyphCopy)
                                    {
                                        bmpGlyph.Dispose();
                                    }
                                }

                                // Without an attached tree nothing is highlighted or made
                                // clickable, which matches the check in OnMouseClick.
                                if (r.Contains(p) && _tree != null)
                                {
                                    g.DrawString(s.Text, BoldFont, Brushes.Blue, rText, sf);
                                    _ciCurrent = s;
                                }
                                else
                                {
                                    g.DrawString(s.Text, BoldFont, Brushes.Black, rText, sf);
                                }

                                // The position advances by the full box width, including any
                                // glyph.
                                tw = tw + r.Width;
                                first = false;
                            }

                        }
                    }
                    finally
                    {
                        // The arrow bitmap is disposed in finally, so it is released even if
                        // drawing throws.
                        if (bmpArrow != null)
                        {
                            bmpArrow.Dispose();
                        }
                    }
                }
            }
        }      
        /// <summary>
        /// Grey is handed to DrawSimple. Every other style is assembled from slices of a single
        /// strip bitmap, with text in Font rather than bold.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int tw = _renderOffset;
            bool first = true;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (_Style == BreadCrumbBarStyles.Grey)
            {              
                DrawSimple(e.Graphics);
            }else 
            {
                Bitmap bmpSplit;
                // White uses the light strip, Blocks the block strip, and any other value the
                // simple strip.
                if (_Style == BreadCrumbBarStyles.White)
                {
                    bmpSplit = Resources.BreadCrumbBGLight;
                }
                else
                {
                    if (_Style == BreadCrumbBarStyles.Blocks)
                    {
                        bmpSplit = Resources.BreadCrumbBG;
                    }
                    else
                    {
                        bmpSplit = Resources.BreadCrumbBGSimple; 
                    }
                }


                if (_blnShowHome)
                {                
                    // Both branches draw the strip's first _renderOffset columns into the area
                    // left of the first crumb.
                    e.Graphics.DrawImage(bmpSplit, 0, 0,new Rectangle(0,0, tw,18), GraphicsUnit.Pixel);
                }else
                {
                    e.Graphics.DrawImage(bmpSplit, 0, 0, new Rectangle(0, 0, tw, 18), GraphicsUnit.Pixel);
                }
            
                Bitmap bmpGlyph;
                Point p = PointToClient(Cursor.Position);
            
                _ciCurrent = null;
                if (_lstCrumbNames != null)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Alignment = StringAlignment.Center;

                        //as we draw each step in the bread crumb trail, keep an eye on 
                        // whether the mouse hovers over the location to highlight it
                        foreach (CrumbItem s in _lstCrumbNames)
                        {                   
                            bmpGlyph = null;

                            if (_blnShowHome || !first)
                            {
                                // Columns 30 to 38 of the strip, 9 pixels wide to match SIZE_DIV,
                                // form the separator.
                                e.Graphics.DrawImage(bmpSplit, tw, 0, new Rectangle(30, 0, 9, 18), GraphicsUnit.Pixel);
                                tw = tw + SIZE_DIV;
                            }
                            // Measured with Font here, which is what CalculateRenderOffset
                            // measures for these styles.
                            SizeF sz = e.Graphics.MeasureString(s.Text, this.Font);

                            Rectangle r = new Rectangle(tw, 0, (int)sz.Width + 6, 18);

                            Rectangle rText = r;
                            if (_blnShowGlyph)
                            {
                                TreeNode tn = s.Tag as TreeNode;
                                if (tn != null)
                                {
                                    if (tn.TreeView != null)
                                    {                                        
                                        // The same ImageList precondition applies as in
                                        // DrawSimple; this glyph is disposed after it is drawn.
                                        bmpGlyph = (tn.TreeView.ImageList.Images[tn.ImageKey]) as Bitmap;
                                        r.Width += GLYPH_SIZE;
                                        rText.X += GLYPH_SIZE;
                                    }
                                }
                            }

                            // A 3-pixel-wide slice at column 22 is stretched across the whole
                            // crumb box as its background.
                            e.Graphics.DrawImage(bmpSplit, r, new Rectangle(22, 0, 3, 18), GraphicsUnit.Pixel);

                            if (bmpGlyph != null)
                            {
                                e.Graphics.DrawImage
                                    (
                                    bmpGlyph, 
                                    new Rectangle(r.X + 2, r.Y + 2, GLYPH_SIZE, GLYPH_SIZE),
                                    0, 0, bmpGlyph.Width, bmpGlyph.Height, GraphicsUnit.Pixel
                                    );
                                bmpGlyph.Dispose();
                            }

                            if (r.Contains(p) && _tree != null)                        
                            {
                                e.Graphics.DrawString(s.Text, Font, Brushes.Blue, rText, sf);
                                _ciCurrent = s;
                            }
                            else
                            {
                                e.Graphics.DrawString(s.Text , Font, Brushes.Black, rText, sf);
                            }

                            tw = tw + r.Width;
                            first = false;
                        }

                    }


                }



                // Fills from the end of the trail to the right edge. White and Blocks add a gray
                // line at y 17; the other branch uses the same color as the constructor's
                // BackColor.
                if (_Style == BreadCrumbBarStyles.White)
                {
                    e.Graphics.FillRectangle(Brushes.WhiteSmoke, new Rectangle(tw, 0, Width - tw, 18));
                    e.Graphics.DrawLine(Pens.Gray, tw, 17, Width, 17);
                }
                else 
                {
                    if (_Style == BreadCrumbBarStyles.Blocks)
                    {
                        e.Graphics.FillRectangle(Brushes.WhiteSmoke, new Rectangle(tw, 0, Width - tw, 18));
                        e.Graphics.DrawLine(Pens.Gray, tw, 17, Width, 17);
                    }
                    else
                    {
                        e.Graphics.FillRectangle
                            (
                            new SolidBrush(Color.FromArgb(214, 221, 229)), 
                            new Rectangle(tw, 0, Width - tw, 18)
                            );
                    }
                }


                // Columns 45 to 49 form the trail's end cap, and the strip is disposed at the end
                // of each paint.
                e.Graphics.DrawImage(bmpSplit, tw, 0, new Rectangle(45, 0, 5, 18), GraphicsUnit.Pixel);               
                bmpSplit.Dispose();
            }
        }

        /// <summary>
        /// Grey is drawn by DrawSimple, and White and Blocks by the strip painter. Grey is value 0,
        /// which is the default of _Style.
        /// </summary>
        public enum BreadCrumbBarStyles
        {
            Grey,
            White,
            Blocks
        }
    }
}
