using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A tree node that carries its own picture, which GraphiteTree draws in front of the text.
    /// </summary>
    public class TreeImageNode : TreeNode
    {
        public TreeImageNode(string text, Image image) : base(text)
        {
            Image = image;
        }

        public Image Image { get; set; }
    }

    /// <summary>
    /// Placeholder child of a node whose children are loaded on first expand: it gives the
    /// node its plus sign, and the expand handler replaces it.
    /// </summary>
    public class TreeWaitNode : TreeNode
    {
        public TreeWaitNode() : base("...")
        {
        }

        public static void AddWaitNode(TreeNode node)
        {
            node.Nodes.Add(new TreeWaitNode());
        }
    }

    /// <summary>
    /// Tree view of the Graphite look. With an owner-draw mode it paints the rows itself:
    /// highlight colours, check glyphs and each node's own image.
    /// </summary>
    public class GraphiteTree : TreeView
    {
        private Color _hilightBackground = Color.RoyalBlue;
        private Color _hilightText = Color.White;
        private Bitmap _glyphChecked;
        private Bitmap _glyphUnChecked;

        public GraphiteTree() : base()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            ImageList = new ImageList();
            ImageList.ColorDepth = ColorDepth.Depth32Bit;
            ImageList.ImageSize = new Size(16, 16);
        }

        public Color HilightBackground
        {
            get { return _hilightBackground; }
            set
            {
                _hilightBackground = value;
                Invalidate();
            }
        }

        public Color HilightText
        {
            get { return _hilightText; }
            set
            {
                _hilightText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Check box pictures of checked and unchecked nodes when the tree draws itself.
        /// </summary>
        public Bitmap GlyphChecked
        {
            get { return _glyphChecked; }
            set
            {
                _glyphChecked = value;
                Invalidate();
            }
        }

        public Bitmap GlyphUnChecked
        {
            get { return _glyphUnChecked; }
            set
            {
                _glyphUnChecked = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Owners set this while they change SelectedNode from code, so their AfterSelect
        /// handlers can tell those changes from the user's.
        /// </summary>
        [Browsable(false)]
        public bool Selecting { get; set; }

        /// <summary>
        /// Lets derived trees start a drag of the dragged node.
        /// </summary>
        public bool AutoDragDrop { get; set; } = true;

        public void Clear()
        {
            Nodes.Clear();
        }

        /// <summary>
        /// Every node, depth first.
        /// </summary>
        public IEnumerable<TreeNode> AllNodes()
        {
            var stack = new Stack<TreeNode>();
            for (int i = Nodes.Count - 1; i >= 0; i--)
                stack.Push(Nodes[i]);
            while (stack.Count > 0)
            {
                TreeNode node = stack.Pop();
                yield return node;
                for (int i = node.Nodes.Count - 1; i >= 0; i--)
                    stack.Push(node.Nodes[i]);
            }
        }

        /// <summary>
        /// The node's own image, else its image from the image list, else null.
        /// </summary>
        public Image GetNodeImage(TreeNode node)
        {
            if (node is TreeImageNode && ((TreeImageNode)node).Image != null)
            {
                return ((TreeImageNode)node).Image;
            }
            if (ImageList != null && ImageList.Images.Count > 0)
            {
                if (!string.IsNullOrEmpty(node.ImageKey) && ImageList.Images.ContainsKey(node.ImageKey))
                    return ImageList.Images[node.ImageKey];
                if (node.ImageIndex >= 0 && node.ImageIndex < ImageList.Images.Count)
                    return ImageList.Images[node.ImageIndex];
            }
            return null;
        }

        /// <summary>
        /// A picture of the node's image and text, for drag feedback.
        /// </summary>
        public Bitmap DrawNodeImage(TreeNode node)
        {
            Image image = GetNodeImage(node);
            Size textSize = TextRenderer.MeasureText(node.Text, Font);
            int imageWidth = image == null ? 0 : image.Width + 2;
            var bmp = new Bitmap(Math.Max(imageWidth + textSize.Width + 4, 1), Math.Max(Math.Max(textSize.Height, image == null ? 0 : image.Height), 1));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(BackColor);
                if (image != null)
                    g.DrawImage(image, 0, (bmp.Height - image.Height) / 2, image.Width, image.Height);
                TextRenderer.DrawText(g, node.Text, Font, new Point(imageWidth, (bmp.Height - textSize.Height) / 2), ForeColor);
            }
            return bmp;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            if (DrawMode == TreeViewDrawMode.Normal || e.Bounds.IsEmpty)
            {
                e.DrawDefault = true;
                base.OnDrawNode(e);
                return;
            }
            Graphics g = e.Graphics;
            TreeNode node = e.Node;
            bool selected = (e.State & TreeNodeStates.Selected) != 0 && (Focused || !HideSelection);
            Rectangle row = FullRowSelect ? new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height) : e.Bounds;
            using (var back = new SolidBrush(selected ? _hilightBackground : BackColor))
            {
                g.FillRectangle(back, new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height));
            }

            int x = node.Level * Indent + (ShowRootLines ? Indent : 2);
            int cy = e.Bounds.Y + e.Bounds.Height / 2;
            if (ShowPlusMinus && node.Nodes.Count > 0 && (ShowRootLines || node.Level > 0))
            {
                Rectangle box = new Rectangle(x - Indent + (Indent - 9) / 2, cy - 4, 8, 8);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(Pens.Black, box.X + 2, cy, box.Right - 2, cy);
                if (!node.IsExpanded)
                    g.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            }
            if (CheckBoxes)
            {
                Bitmap glyph = node.Checked ? _glyphChecked : _glyphUnChecked;
                if (glyph != null)
                {
                    g.DrawImage(glyph, x, cy - glyph.Height / 2, glyph.Width, glyph.Height);
                    x += glyph.Width + 2;
                }
                else
                {
                    CheckBoxRenderer.DrawCheckBox(g, new Point(x, cy - 6), node.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                    x += 15;
                }
            }
            Image image = GetNodeImage(node);
            if (image != null)
            {
                g.DrawImage(image, x, cy - image.Height / 2, image.Width, image.Height);
                x += image.Width + 2;
            }
            Font font = node.NodeFont ?? Font;
            Color color = selected ? _hilightText : (node.ForeColor.IsEmpty ? ForeColor : node.ForeColor);
            TextRenderer.DrawText(g, node.Text, font, new Rectangle(x, e.Bounds.Y, Math.Max(row.Right - x, 1), e.Bounds.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }
}
