using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    /// <summary>
    /// Panel painted through a back buffer, so images drawn in its Paint handler do not flicker.
    /// </summary>
    public class DoubleBufferPanel : Panel
    {
        public DoubleBufferPanel() : base()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }
    }
}
