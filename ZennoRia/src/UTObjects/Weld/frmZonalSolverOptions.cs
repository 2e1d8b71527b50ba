/*
 * A dialog for editing the document's zonal solver options, split into a general panel and a grid
 * of solver instructions. The constructor fills the menus and grid drop-downs, then calls
 * LoadOptions, which binds the controls to a clone of the document's options, so edits stay off
 * the document until SaveOptions copies every value and the instruction list back. OK and Export
 * both save. Import replaces the document's options from a file and reloads the form. Grid events
 * grey out and lock the angle cells of any instruction whose beam is perpendicular.
 */
using ZennoRia.PA;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld
{
    public partial class frmZonalSolverOptions : Form
    {
        public frmZonalSolverOptions()
        {
            InitializeComponent();

            // Localize the form.
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTipProvider);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);

            // With auto-generation off, the grid shows only the designer's columns and ignores any
            // other public properties of the bound instruction objects.
            dgvInstructions.AutoGenerateColumns = false;

            InitPresentationsMenus();
            InitInstructionsTable();

            
            LoadOptions();

            // Passing nulls is fine because the handler ignores its arguments; it opens the dialog
            // on the general panel.
            optGeneral_Click(null, null);
        }

        private void InitPresentationsMenus()
        {
            // Each menu item pairs a display label with a Presentations value, and ValueTag later
            // reads and writes the chosen value.
            valPresentationsFill.AddMenuItem("B-Scan", Presentations.BScan);
            valPresentationsFill.AddMenuItem("Weld Plot", Presentations.WeldPlot);
            valPresentationsFill.AddMenuItem("Coupling", Presentations.Coupling);
            valPresentationsFill.AddMenuItem("TOFD", Presentations.TOFD);

            valPresentationsVol.AddMenuItem("B-Scan", Presentations.BScan);
            valPresentationsVol.AddMenuItem("Weld Plot", Presentations.WeldPlot);
            valPresentationsVol.AddMenuItem("Coupling", Presentations.Coupling);
            valPresentationsVol.AddMenuItem("TOFD", Presentations.TOFD);
        }

        /// <summary>
        /// The combo columns list enum names as strings, so a cell value must match a member name
        /// exactly.
        /// </summary>
        private void InitInstructionsTable()
        {
            // Setup instructions table.
            clmZoneType.Items.AddRange(Enum.GetNames(typeof(ZoneTypes)));
            clmPathType.Items.AddRange(Enum.GetNames(typeof(PathTypes)));
            foreach (var entry in Enum.GetNames(typeof(PAReceiveModes)))
            {
                // This receive mode is left out of the list unless the module flag is set.
                if ((entry == "PitchCatchAutoModeConverted") && !Controller.MODULE_SPS)
                    continue;

                clmReceiveMode.Items.Add(entry);
            }
        }

        private void LoadOptions()
        {
            // The clone keeps grid and field edits away from the document's own options until
            // SaveOptions writes them back.
            ZonalSolverOptions options = Controller.Document.ZonalSolverOptions.Clone();

            valAngleIncrement.Value = options.AngleIncrement;
            valTargetThreshold.Value = options.TargetThreshold;
            valMaxSkips.Value = options.MaxSkips;

            valFusionDistBeforeWeld.Value = options.DistanceBeforeWeldFill;
            valFusionDistAfterCenter.Value = options.DistanceAfterWeldFill;
            valVolDistBeforeWeld.Value = options.DistanceBeforeWeldVol;
            valVolDistAfterWeld.Value = options.DistanceAfterWeldVol;

            valPresentationsFill.ValueTag = options.PresentationsFillLabel;
            valPresentationsVol.ValueTag = options.PresentationsVolLabel;

            List<ZonalSolverInstruction> instructions = options.Instructions;
            // The list sits behind a BindingSource, so code that changes the list directly must
            // call ResetBindings for the grid to show it.
            bsInstructions.DataSource = instructions;
            dgvInstructions.DataSource = bsInstructions;
        }

        private void SaveOptions()
        {
            Controller.Document.ZonalSolverOptions.AngleIncrement = valAngleIncrement.Value;
            Controller.Document.ZonalSolverOptions.TargetThreshold = valTargetThreshold.Value;
            // The control's value is cast to int, which drops any fractional part.
            Controller.Document.ZonalSolverOptions.MaxSkips = (int)valMaxSkips.Value;
            Controller.Document.ZonalSolverOptions.DistanceBeforeWeldFill = valFusionDistBeforeWeld.Value;
            Controller.Document.ZonalSolverOptions.DistanceAfterWeldFill = valFusionDistAfterCenter.Value;
            Controller.Document.ZonalSolverOptions.DistanceBeforeWeldVol = valVolDistBeforeWeld.Value = valVolDistBeforeWeld.Value;
            Controller.Document.ZonalSolverOptions.DistanceAfterWeldVol = valVolDistAfterWeld.Value;

            Controller.Document.ZonalSolverOptions.PresentationsFillLabel = valPresentationsFill.ValueTag;
            Controller.Document.ZonalSolverOptions.PresentationsVolLabel = valPresentationsVol.ValueTag;

            // The list taken from the binding source is the clone's list, including every row
            // added or removed in the grid.
            Controller.Document.ZonalSolverOptions.Instructions = (List<ZonalSolverInstruction>)bsInstructions.DataSource;
        }

        private void SizeForm(Control control)
        {
            // Resize and position the control.
            control.Location = new Point(0, dockToolbar.Height);

            // The outer size is the control's size plus the window frame overhead. For example,
            // with Width 816 and a client width of 800, the overhead is 16, so a 600-wide control
            // gives a form 616 wide. The height also adds both docked bars.
            int width = Width - ClientRectangle.Width + control.Width;
            int height = Height - ClientRectangle.Height + control.Height + dockToolbar.Height + dockBottom.Height;

            Size = new Size(width, height);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Any cell still being edited is committed to its bound instruction first; without
            // this, the last typed value would be lost on save.
            dgvInstructions.EndEdit();
            SaveOptions();

            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Reloading from the document throws away unsaved edits, because the form was bound to
            // a clone.
            LoadOptions();
            Close();
        }

        private void optGeneral_Click(object sender, EventArgs e)
        {
            optGeneral.Checked = panelGeneral.Visible = true;
            optInstructions.Checked = panelInstructions.Visible = false;
        }

        private void optInstructions_Click(object sender, EventArgs e)
        {
            optGeneral.Checked = panelGeneral.Visible = false;
            optInstructions.Checked = panelInstructions.Visible = true;
        }

        private void cmdImport_Click(object sender, EventArgs e)
        {
            if (dlgFileOpen.ShowDialog() != DialogResult.OK)
                return;
            // The file replaces the document's options directly, before the reload rebinds the
            // form to a new clone.
            Controller.Document.ZonalSolverOptions.XMLFileLoad(dlgFileOpen.FileName);
            LoadOptions();
        }

        private void cmdExport_Click(object sender, EventArgs e)
        {
            if (dlgFileSave.ShowDialog() != DialogResult.OK)
                return;
            // The form's values are written to the document before the file is written, so
            // exporting also commits the edits.
            SaveOptions();
            Controller.Document.ZonalSolverOptions.XMLFileSave(dlgFileSave.FileName);
        }

        private void dgvInstructions_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // New rows arrive as a range starting at RowIndex. Each bound row gets its cell
            // styling here, because styles are not stored on the instruction.
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                DataGridViewRow row = dgvInstructions.Rows[i];
                ZonalSolverInstruction instruction = (ZonalSolverInstruction)row.DataBoundItem;
                UpdateDGVRowDisplay(row, instruction);
            }
        }

        private void dgvInstructions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header row, which has no bound instruction.
            if (e.RowIndex < 0) return;
            DataGridViewRow row = dgvInstructions.Rows[e.RowIndex];
            ZonalSolverInstruction instruction = (ZonalSolverInstruction)row.DataBoundItem;
            UpdateDGVRowDisplay(row, instruction);
        }

        private void UpdateDGVRowDisplay(DataGridViewRow row, ZonalSolverInstruction instruction)
        {
            // When the beam is perpendicular, all three angle cells are locked and their text is
            // hidden.
            DisableDGVCell(row.Cells["clmAngleOptimal"], instruction.BeamPerpendicular);
            DisableDGVCell(row.Cells["clmAngleMin"], instruction.BeamPerpendicular);
            DisableDGVCell(row.Cells["clmAngleMax"], instruction.BeamPerpendicular);

            bool usesVolValue = instruction.ZoneType == ZoneTypes.FirstVolumetric
                             || instruction.ZoneType == ZoneTypes.Volumetrics
                             || instruction.ZoneType == ZoneTypes.FirstVolumetricRoot
                             || instruction.ZoneType == ZoneTypes.VolumetricRoots;
        }

        private void DisableDGVCell(DataGridViewCell cell, bool disable)
        {
            if (disable)
            {
                cell.ReadOnly = true;
                cell.Style.BackColor = Color.WhiteSmoke;
                // The foreground matches the background, so the value stays in the cell but cannot
                // be seen.
                cell.Style.ForeColor = Color.WhiteSmoke;
            }
            else
            {
                cell.ReadOnly = false;
                cell.Style.BackColor = Color.White;
                cell.Style.ForeColor = Color.Black;
            }
        }

        private void cmdAddInstruction_Click(object sender, EventArgs e)
        {
            // The new row goes just after the first selected row, or at the end when nothing is
            // selected. For example, with row 2 selected the insert index is 3.
            int index = dgvInstructions.Rows.Count;
            if (dgvInstructions.SelectedRows.Count > 0) index = dgvInstructions.SelectedRows[0].Index + 1;

            List<ZonalSolverInstruction> instructions = (List<ZonalSolverInstruction>)bsInstructions.DataSource;

            ZonalSolverInstruction i = new ZonalSolverInstruction();
            instructions.Insert(index, i);
            // The underlying List does not raise change notifications, so the bindings are reset
            // to rebuild the grid rows.
            bsInstructions.ResetBindings(false);

            dgvInstructions.Rows[instructions.Count - 1].Selected = true;
            dgvInstructions.Rows[index].Selected = true;

            // Editing starts in the first cell of the new row.
            dgvInstructions.CurrentCell = dgvInstructions.Rows[index].Cells[0];
            dgvInstructions.BeginEdit(false);
        }

        private void cmdRemoveInstruction_Click(object sender, EventArgs e)
        {
            if (dgvInstructions.SelectedRows.Count <= 0) return;

            int index = dgvInstructions.SelectedRows[0].Index;
            // When the last row is removed, the saved index steps back one so the selection lands
            // on the row before it. For example, with five rows and row 4 selected, index becomes
            // 3.
            if (index >= dgvInstructions.Rows.Count - 1)
                index--;

            List<ZonalSolverInstruction> instructions = (List<ZonalSolverInstruction>)bsInstructions.DataSource;
            // The item is removed by its bound object rather than by position, so the list entry
            // always matches the selected row.
            var selectedItem = (ZonalSolverInstruction)dgvInstructions.SelectedRows[0].DataBoundItem;
            instructions.Remove(selectedItem);
            bsInstructions.ResetBindings(false);

            if (dgvInstructions.SelectedRows.Count > 0) dgvInstructions.Rows[index].Selected = true;
        }
    }
}
