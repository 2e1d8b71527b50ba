using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// ShowButtonAlways is only stored here; nothing in this class reads it.
    /// </summary>
    public class ToolStripButtonExt : ToolStripButton
    {
        bool showButtonAlways;
        
        public bool ShowButtonAlways
        {
            get { return showButtonAlways; }
            set
            {
                showButtonAlways = value;
            }
        }                
    }

    public class ToolStripDropDownButtonExt : ToolStripDropDownButton
    {
        bool showButtonAlways;

        public bool ShowButtonAlways
        {
            get { return showButtonAlways; }
            set
            {
                showButtonAlways = value;

            }
        }
    }
}
