/*
 * A menu item, offered in the designer only for context menus, that sets its image to the Favorite
 * resource when constructed.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SYTAREX.UI
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ContextMenuStrip)]
    public class ToolStripMenuFavoriteItem : ToolStripMenuItem
    {
        public ToolStripMenuFavoriteItem()
        {
            this.Image = Properties.Resources.Favorite;
        }
    }
}
