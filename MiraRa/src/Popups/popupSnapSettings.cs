/*
 * Five check boxes mirror the snap flags of one RenderSurface, in the same way as the display
 * panel: the constructor stacks them and wires each box to set its flag and redraw, and
 * LoadSettings copies the surface's flags in while _loading mutes the handlers. The boxes start
 * unchecked until LoadSettings runs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Popups
{
    /// <summary>
    /// The snap switches of a surface, one check box each; a change applies at once.
    /// </summary>
    public class popupSnapSettings : UserControl
    {
        /// <summary>
        /// Not checked for null; a null surface fails at the first change or at LoadSettings.
        /// </summary>
        private readonly RenderSurface _surface;
        /// <summary>
        /// Set only during LoadSettings, so the handlers skip the changes it makes.
        /// </summary>
        private bool _loading;
        private readonly CheckBox chkSnapGrid = new CheckBox();
        private readonly CheckBox chkSnapPoint = new CheckBox();
        private readonly CheckBox chkSnapMidPoint = new CheckBox();
        private readonly CheckBox chkSnapNearest = new CheckBox();
        private readonly CheckBox chkSnapOrtho = new CheckBox();

        public popupSnapSettings(RenderSurface Surface)
        {
            _surface = Surface;
            BackColor = Color.White;
            chkSnapGrid.Text = "Snap to grid";
            chkSnapGrid.AutoSize = true;
            // Rows are 6 + n * 22, so from Snap to grid at 6 down to Ortho at 94.
            chkSnapGrid.Location = new Point(6, 6 + 0 * 22);
            // A snap change redraws at once, even though snapping itself alters nothing that is
            // already drawn.
            chkSnapGrid.CheckedChanged += (s, e) => { if (!_loading) { _surface.SnapGrid = chkSnapGrid.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkSnapGrid);
            chkSnapPoint.Text = "Snap to points";
            chkSnapPoint.AutoSize = true;
            chkSnapPoint.Location = new Point(6, 6 + 1 * 22);
            chkSnapPoint.CheckedChanged += (s, e) => { if (!_loading) { _surface.SnapPoint = chkSnapPoint.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkSnapPoint);
            chkSnapMidPoint.Text = "Snap to middle points";
            chkSnapMidPoint.AutoSize = true;
            chkSnapMidPoint.Location = new Point(6, 6 + 2 * 22);
            chkSnapMidPoint.CheckedChanged += (s, e) => { if (!_loading) { _surface.SnapMidPoint = chkSnapMidPoint.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkSnapMidPoint);
            chkSnapNearest.Text = "Snap to nearest";
            chkSnapNearest.AutoSize = true;
            chkSnapNearest.Location = new Point(6, 6 + 3 * 22);
            chkSnapNearest.CheckedChanged += (s, e) => { if (!_loading) { _surface.SnapNearest = chkSnapNearest.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkSnapNearest);
            chkSnapOrtho.Text = "Ortho";
            chkSnapOrtho.AutoSize = true;
            chkSnapOrtho.Location = new Point(6, 6 + 4 * 22);
            chkSnapOrtho.CheckedChanged += (s, e) => { if (!_loading) { _surface.SnapOrtho = chkSnapOrtho.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkSnapOrtho);
            // Height 12 + 5 * 22 = 122: five rows plus 6-pixel margins.
            Size = new Size(180, 12 + 5 * 22);
        }

        /// <summary>
        /// Shows the surface's current settings.
        /// </summary>
        public void LoadSettings()
        {
            // Stops each assignment below from writing back and redrawing.
            _loading = true;
            chkSnapGrid.Checked = _surface.SnapGrid;
            chkSnapPoint.Checked = _surface.SnapPoint;
            chkSnapMidPoint.Checked = _surface.SnapMidPoint;
            chkSnapNearest.Checked = _surface.SnapNearest;
            chkSnapOrtho.Checked = _surface.SnapOrtho;
            _loading = false;
        }
    }
}
