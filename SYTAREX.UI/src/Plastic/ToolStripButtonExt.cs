using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// ShowButtonAlways is read by PlasticToolStripRenderer, which then draws the button face
    /// even while the pointer is away.
    /// </summary>
    public class ToolStripButtonEx : ToolStripButton
    {
        bool showButtonAlways;

        /// <summary>
        /// The bound value of a check button: its Checked state.
        /// </summary>
        public bool Value
        {
            get { return Checked; }
            set { Checked = value; }
        }
        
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
