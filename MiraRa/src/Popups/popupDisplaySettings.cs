/*
 * Nine check boxes mirror the display flags of one RenderSurface. The constructor lays them out in
 * one column and wires each box to write its flag straight back to the surface and redraw it.
 * LoadSettings copies the surface's current flags into the boxes, with _loading muting those
 * handlers meanwhile. Every box starts unchecked, so LoadSettings has to run before the panel is
 * shown if the boxes are to match the surface.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Popups
{
    /// <summary>
    /// The display switches of a surface, one check box each; a change applies at once.
    /// </summary>
    public class popupDisplaySettings : UserControl
    {
        /// <summary>
        /// Kept for the panel's lifetime and not checked for null; a null surface fails at the
        /// first change or at LoadSettings.
        /// </summary>
        private readonly RenderSurface _surface;
        /// <summary>
        /// True only while LoadSettings runs, so the handlers ignore the Checked changes it makes
        /// itself.
        /// </summary>
        private bool _loading;
        private readonly CheckBox chkShowGrid = new CheckBox();
        private readonly CheckBox chkShowGridAxis = new CheckBox();
        private readonly CheckBox chkShowRulers = new CheckBox();
        private readonly CheckBox chkShowAxisLabels = new CheckBox();
        private readonly CheckBox chkShowCrossHair = new CheckBox();
        private readonly CheckBox chkShowAnnotations = new CheckBox();
        private readonly CheckBox chkShowImages = new CheckBox();
        private readonly CheckBox chkShowViewports = new CheckBox();
        private readonly CheckBox chkShowDynamicDimensions = new CheckBox();

        /// <summary>
        /// All boxes are created with the fields, so only their text, place and handler are set
        /// here.
        /// </summary>
        public popupDisplaySettings(RenderSurface Surface)
        {
            _surface = Surface;
            BackColor = Color.White;
            chkShowGrid.Text = "Grid";
            chkShowGrid.AutoSize = true;
            // Rows are 22 pixels apart starting at y 6: row n sits at 6 + n * 22, so Grid is at 6
            // and the ninth box, Dynamic dimensions, is at 182.
            chkShowGrid.Location = new Point(6, 6 + 0 * 22);
            // Each handler sets one surface property and redraws at once, so every click costs a
            // full RefreshDrawing.
            chkShowGrid.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowGrid = chkShowGrid.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowGrid);
            chkShowGridAxis.Text = "Grid axis";
            chkShowGridAxis.AutoSize = true;
            chkShowGridAxis.Location = new Point(6, 6 + 1 * 22);
            chkShowGridAxis.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowGridAxis = chkShowGridAxis.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowGridAxis);
            chkShowRulers.Text = "Rulers";
            chkShowRulers.AutoSize = true;
            chkShowRulers.Location = new Point(6, 6 + 2 * 22);
            chkShowRulers.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowRulers = chkShowRulers.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowRulers);
            chkShowAxisLabels.Text = "Axis labels";
            chkShowAxisLabels.AutoSize = true;
            chkShowAxisLabels.Location = new Point(6, 6 + 3 * 22);
            chkShowAxisLabels.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowAxisLabels = chkShowAxisLabels.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowAxisLabels);
            chkShowCrossHair.Text = "Crosshair";
            chkShowCrossHair.AutoSize = true;
            chkShowCrossHair.Location = new Point(6, 6 + 4 * 22);
            chkShowCrossHair.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowCrossHair = chkShowCrossHair.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowCrossHair);
            chkShowAnnotations.Text = "Annotations";
            chkShowAnnotations.AutoSize = true;
            chkShowAnnotations.Location = new Point(6, 6 + 5 * 22);
            chkShowAnnotations.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowAnnotations = chkShowAnnotations.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowAnnotations);
            chkShowImages.Text = "Images";
            chkShowImages.AutoSize = true;
            chkShowImages.Location = new Point(6, 6 + 6 * 22);
            chkShowImages.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowImages = chkShowImages.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowImages);
            chkShowViewports.Text = "Viewports";
            chkShowViewports.AutoSize = true;
            chkShowViewports.Location = new Point(6, 6 + 7 * 22);
            chkShowViewports.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowViewports = chkShowViewports.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowViewports);
            chkShowDynamicDimensions.Text = "Dynamic dimensions";
            chkShowDynamicDimensions.AutoSize = true;
            chkShowDynamicDimensions.Location = new Point(6, 6 + 8 * 22);
            chkShowDynamicDimensions.CheckedChanged += (s, e) => { if (!_loading) { _surface.ShowDynamicDimensions = chkShowDynamicDimensions.Checked; _surface.RefreshDrawing(); } };
            Controls.Add(chkShowDynamicDimensions);
            // Height 12 + 9 * 22 = 210 covers the nine rows plus the 6-pixel top and bottom
            // margins; the width is fixed at 180 and does not follow the box labels.
            Size = new Size(180, 12 + 9 * 22);
        }

        /// <summary>
        /// Shows the surface's current settings.
        /// </summary>
        public void LoadSettings()
        {
            // Without this flag each assignment below that changes a box would write the same
            // value back and redraw, up to nine times.
            _loading = true;
            chkShowGrid.Checked = _surface.ShowGrid;
            chkShowGridAxis.Checked = _surface.ShowGridAxis;
            chkShowRulers.Checked = _surface.ShowRulers;
            chkShowAxisLabels.Checked = _surface.ShowAxisLabels;
            chkShowCrossHair.Checked = _surface.ShowCrossHair;
            chkShowAnnotations.Checked = _surface.ShowAnnotations;
            chkShowImages.Checked = _surface.ShowImages;
            chkShowViewports.Checked = _surface.ShowViewports;
            chkShowDynamicDimensions.Checked = _surface.ShowDynamicDimensions;
            // Reset only after all nine boxes are set; a surface getter that throws would leave it
            // true and mute every box.
            _loading = false;
        }
    }
}
