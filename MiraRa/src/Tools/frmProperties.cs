/*
 * Keeps one Appearance object that the PropertyGrid edits in place. LoadGraphics copies the first
 * graphic's line settings and fill into it, and UpdateGraphic copies them back onto whichever
 * graphic it is given. The form never calls UpdateGraphic itself: Apply only raises the Apply
 * event, while OK and Cancel close the dialog through their DialogResult values. Fill is held as a
 * Filled flag plus FillColor, and only a SolidBrush counts as filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace MiraRa.Tools
{
    /// <summary>
    /// Edits the appearance of the selected graphics: line colour, width and dash style, and fill
    /// colour. It starts from the first graphic; OK or Apply writes the values to each graphic
    /// through UpdateGraphic.
    /// </summary>
    public class frmProperties : Form
    {
        private readonly PropertyGrid grid = new PropertyGrid();
        private readonly Button cmdOK = new Button();
        private readonly Button cmdCancel = new Button();
        private readonly Button cmdApply = new Button();
        /// <summary>
        /// The grid writes edits straight into this object, so its values are what UpdateGraphic
        /// later copies out.
        /// </summary>
        private readonly Appearance _appearance = new Appearance();

        public event EventHandler Apply;

        public frmProperties()
        {
            Text = "Appearance";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 300);

            grid.Dock = DockStyle.Top;
            grid.Height = 256;
            grid.ToolbarVisible = false;
            grid.SelectedObject = _appearance;

            cmdApply.Text = "Apply";
            cmdApply.Location = new Point(76, 266);
            // Apply sets no DialogResult, so the form stays open after the event is raised.
            cmdApply.Click += (s, e) => { if (Apply != null) Apply(this, EventArgs.Empty); };
            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new Point(156, 266);
            cmdCancel.Text = "Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(236, 266);

            Controls.Add(grid);
            Controls.Add(cmdApply);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            // Enter triggers OK and Esc triggers Cancel, and each closes the form with its
            // DialogResult.
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
        }

        /// <summary>
        /// Shows the appearance of the first graphic.
        /// </summary>
        public void LoadGraphics(IEnumerable<esgGraphic> Graphics)
        {
            esgGraphic first = Graphics.FirstOrDefault();
            // With no graphics, the grid keeps the values it already holds, which are the defaults
            // on a new form.
            if (first == null) return;
            _appearance.LineColor = first.LineColor;
            _appearance.LineWidth = first.LineWidth;
            _appearance.LineDashStyle = first.LineDashStyle;
            // Any brush that is not a SolidBrush reads as unfilled, and FillColor is then shown as
            // white.
            SolidBrush fill = first.FillStyle as SolidBrush;
            _appearance.Filled = fill != null;
            _appearance.FillColor = fill != null ? fill.Color : Color.White;
            // Without this refresh, the grid does not show values that were changed in code.
            grid.Refresh();
        }

        public void UpdateGraphic(esgGraphic Graphic)
        {
            Graphic.LineColor = _appearance.LineColor;
            Graphic.LineWidth = _appearance.LineWidth;
            Graphic.LineDashStyle = _appearance.LineDashStyle;
            // Each call creates its own brush, and an unchecked Filled box clears the fill to
            // null.
            Graphic.FillStyle = _appearance.Filled ? new SolidBrush(_appearance.FillColor) : null;
        }

        /// <summary>
        /// The Category attributes group the grid's rows under Line and Fill.
        /// </summary>
        internal class Appearance
        {
            [Category("Line")]
            public Color LineColor { get; set; }
            [Category("Line")]
            public float LineWidth { get; set; }
            [Category("Line")]
            public DashStyle LineDashStyle { get; set; }
            [Category("Fill")]
            public bool Filled { get; set; }
            [Category("Fill")]
            public Color FillColor { get; set; }
        }
    }
}
