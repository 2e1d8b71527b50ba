/*
 * Keeps a list box in step with the esgViewPort graphics on the viewport layer of one esgLayers.
 * Only assigning Layers fills the list, so viewports added later appear only after Layers is set
 * again. Each entry wraps its viewport, and a click passes that viewport to the surface's Zoom
 * before a redraw.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Controls
{
    /// <summary>
    /// The stored views of a drawing: its viewports, listed by caption. Clicking one zooms the
    /// surface to it.
    /// </summary>
    public class ViewManager : UserControl
    {
        private readonly RenderSurface _surface;
        private readonly ListBox lstViews = new ListBox();
        private esgLayers _layers;

        public ViewManager(RenderSurface Surface)
        {
            _surface = Surface;
            lstViews.Dock = DockStyle.Fill;
            lstViews.IntegralHeight = false;
            lstViews.Click += lstViews_Click;
            Controls.Add(lstViews);
            Size = new Size(200, 160);
        }

        public esgLayers Layers
        {
            get { return _layers; }
            set
            {
                _layers = value;
                lstViews.Items.Clear();
                // A null value leaves the list empty, because the list was cleared first.
                if (_layers == null) return;
                foreach (esgGraphic graphic in _layers.ViewportLayer)
                {
                    // Other graphics on the viewport layer get no entry.
                    if (graphic is esgViewPort)
                    {
                        lstViews.Items.Add(new ViewItem((esgViewPort)graphic));
                    }
                }
            }
        }

        private void lstViews_Click(object sender, System.EventArgs e)
        {
            ViewItem item = lstViews.SelectedItem as ViewItem;
            // A click on blank list space gives no selected item.
            if (item == null) return;
            _surface.Zoom(item.View);
            _surface.RefreshDrawing();
        }

        private class ViewItem
        {
            public readonly esgViewPort View;

            public ViewItem(esgViewPort View)
            {
                this.View = View;
            }

            public override string ToString()
            {
                return string.IsNullOrEmpty(View.Text) ? "Viewport" : View.Text;
            }
        }
    }
}
