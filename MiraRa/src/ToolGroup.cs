using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// A group of tool buttons on the CAD surface's toolbar, laid out in a row; a group is shown,
    /// hidden or disabled as one.
    /// </summary>
    public class ToolGroup : FlowLayoutPanel
    {
        public ToolGroup()
        {
            WrapContents = false;
            AutoSize = true;
        }
    }
}
