using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Controls
{
    /// <summary>
    /// The graphics of a surface as a tree: one node per layer, one child per graphic. Selecting a
    /// graphic's node selects it on the surface.
    /// </summary>
    public class GeometryTree : UserControl
    {
        private readonly RenderSurface _surface;
        private readonly TreeView tvGeometry = new TreeView();

        public GeometryTree(RenderSurface Surface)
        {
            _surface = Surface;
            tvGeometry.Dock = DockStyle.Fill;
            tvGeometry.HideSelection = false;
            tvGeometry.AfterSelect += tvGeometry_AfterSelect;
            Controls.Add(tvGeometry);
            Size = new Size(220, 300);
        }

        /// <summary>
        /// Rebuilds the tree from the surface's layers.
        /// </summary>
        public void LoadTree()
        {
            tvGeometry.BeginUpdate();
            tvGeometry.Nodes.Clear();
            foreach (esgLayer layer in _surface.Layers)
            {
                TreeNode layerNode = tvGeometry.Nodes.Add(layer.Name);
                foreach (esgGraphic graphic in layer)
                {
                    string text = string.IsNullOrEmpty(graphic.Name) ? graphic.GeometryTypeName : graphic.GeometryTypeName + " " + graphic.Name;
                    TreeNode node = layerNode.Nodes.Add(text);
                    node.Tag = graphic;
                }
            }
            tvGeometry.ExpandAll();
            tvGeometry.EndUpdate();
        }

        private void tvGeometry_AfterSelect(object sender, TreeViewEventArgs e)
        {
            esgGraphic graphic = e.Node.Tag as esgGraphic;
            if (graphic == null) return;
            _surface.ClearSelection();
            graphic.Selected = true;
            _surface.RefreshDrawing();
        }
    }
}
