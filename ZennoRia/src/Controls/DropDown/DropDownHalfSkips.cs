/*
 * Builds a context menu that lists half-skip counts 1 to 8 and passes the clicked count to the
 * callback given to the constructor.
 */
using System;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Services;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Popups;

namespace ZennoRia.Controls.DropDown
{
    class DropDownHalfSkips : PlasticContextMenuStrip
    {
        public delegate void HalfSkipsSelectedDelegate(int NumHalfSkips);
        public event HalfSkipsSelectedDelegate HalfSkipsSelected;

        public DropDownHalfSkips(HalfSkipsSelectedDelegate EventHalfSkipsSelected)
        {
            StaticLocalization.LocalizeControls(this);
            HalfSkipsSelected = EventHalfSkipsSelected;

            for (int i = 1; i < 9; i++)
                this.Items.Add(i.ToString(), null, NumHalfSkipsClicked);

            this.ShowImageMargin = false;
        }
        void NumHalfSkipsClicked(object sender, EventArgs e)
        {
            // The count is recovered by parsing the clicked item's text, so each item's text must
            // stay a plain integer.
            if (HalfSkipsSelected != null) HalfSkipsSelected(int.Parse((sender as ToolStripItem).Text));
        }
    }
}
