using SYTAREX.UI.Popups;

namespace MiraRa.Controls
{
    /// <summary>
    /// The layers popup of the CAD surface: a drop-down holding the layer list.
    /// </summary>
    public class frmLayers : Popup
    {
        public frmLayers() : base(new LayerList())
        {
        }

        public LayerList LayerList => (LayerList)Content;

        /// <summary>
        /// Fits the popup's height to the layers listed.
        /// </summary>
        public void AutoSizeHeight()
        {
            ResizeContents(new System.Drawing.Size(LayerList.Width, LayerList.BestHeight()));
        }
    }
}
