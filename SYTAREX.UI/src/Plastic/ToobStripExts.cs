/*
 * Extension methods append a separator or a menu item to a ToolStripItemCollection and return the
 * new item. Two tool strip button subclasses add only extra flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace SYTAREX.UI.Plastic
{
    public static class ToolStripExtensions
    {
        /// <summary>
        /// Creates, appends and returns the separator, so callers can keep a reference to it.
        /// </summary>
        public static ToolStripSeparator AddSeperator(this ToolStripItemCollection items)
        {
            var separator = new ToolStripSeparator();
            items.Add(separator);
            return separator;
        }

        public static ToolStripMenuItem AddMenuItem(this ToolStripItemCollection items, string text, Image image, EventHandler onClick)
        {
            var menuItem = new ToolStripMenuItem(text, image, onClick);
            items.Add(menuItem);
            return menuItem;
        }
    }

    public class ToolStripSplitButtonEx : ToolStripSplitButton
    {
        /// <summary>
        /// Both setters repaint the item after storing the flag.
        /// </summary>
        private bool _checked = false;
        private bool _showButtonAlways;

        public bool ShowButtonAlways
        {
            get { return _showButtonAlways; }
            set { _showButtonAlways = value; this.Invalidate(); }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; this.Invalidate(); }
        }
    }

    public class ToolStripDropDownButtonEx : ToolStripDropDownButton
    {
        /// <summary>
        /// Unlike ToolStripSplitButtonEx, setting this flag does not repaint.
        /// </summary>
        bool showButtonAlways;

        public bool ShowButtonAlways
        {
            get { return showButtonAlways; }
            set { showButtonAlways = value; }
        }
    }
}
