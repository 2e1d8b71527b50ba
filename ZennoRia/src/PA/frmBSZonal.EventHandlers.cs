/*
 * Event handlers for a zonal phased-array beamset editor form. The form builds its drop-down menus
 * and keeps a grid of PABeamZonal beams, bound through bndsrcBeams, in step with _beamset. Most
 * edits go through UpdateDrawing, which writes the UI back into _selectedBeam, requests a render
 * and refreshes the grid. Changes to the beam list (add, clone, remove, move) change _beamset
 * first, then reset the binding source, then restore the selection, because the grid rows are
 * rebuilt from the bound list. Auto-solve mode blocks the manual velocity and skip toggles and
 * re-solves after the options change, and a user close records an undo snapshot and hides the form
 * instead of closing it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot;

using SYTAREX.UI;
using SYTAREX.UI.Plastic.Gallery;

using ZennoRia.UTObjects.Weld;
using ZennoRia.Controls;
using System.Collections.Immutable;
using System.Data.Common;

namespace ZennoRia.PA
{
    public partial class frmBSZonal : TransparentMoveForm, UTObjects.PhasedArray.IBeamForm
    {
        /// <summary>
        /// Fits the beamset to its transducer and reloads the selected beam into the UI, then sets
        /// the upper limits of the transmit and receive start-element and aperture sliders. The
        /// limit applied to all four is the beamset probe's TotalElements.
        /// </summary>
        public virtual void UpdateParameterBounds()
        {
            // FitToTransducer runs before LoadBeamsetProperties so that the UI is loaded from the
            // fitted values.
            _beamset.FitToTransducer();
            LoadBeamsetProperties(_selectedBeam);

            int maxAperture = Controller.Document.DrawingInfo.InstrumentLawChannels;
            if (_selectedBeam != null && _selectedBeam.Probe != null)
                maxAperture = System.Math.Min(Controller.Document.DrawingInfo.InstrumentLawChannels, _selectedBeam.Probe.Transducer.TotalElements);


            maxAperture = _beamset.Probe.Transducer.TotalElements;

            // Start element and aperture share one upper bound, so a 64-element transducer caps
            // both at 64.
            valTxTransducerStartElement.Max = maxAperture;
            valTxApertureElements.Max = maxAperture;

            maxAperture = Controller.Document.DrawingInfo.InstrumentLawChannels;
            if (_selectedBeam != null && _selectedBeam.Rx != null && _selectedBeam.Rx.Probe != null)
                maxAperture = System.Math.Min(Controller.Document.DrawingInfo.InstrumentLawChannels, _selectedBeam.Rx.Probe.Transducer.TotalElements);

            maxAperture = _beamset.Probe.Transducer.TotalElements;

            valRxTransducerStartElement.Max = maxAperture;
            valRxApertureElements.Max = maxAperture;
        }

        /// <summary>
        /// Writes the UI to the beam selected in the beam list, as LoadBeamsetProperties reads it.
        /// </summary>
        public virtual void SaveBeamsetProperties()
        {
            SaveBeamsetProperties(_selectedBeam);
        }

        /// <summary>
        /// Updates units across every control, then widens the format of the grid column bound to
        /// TxInspectionAngle when extra decimal places are configured. For example, if the
        /// extra-zeros string is "00", the format becomes "0.0000".
        /// </summary>
        public void UpdateReadoutUnits()
        {
            UpdateReadoutUnits(this);

            if (SYTAREX.UI.Services.StaticLocalization.ExtraDecimalPoints > 0)
            {
                // Columns is iterated without a type, so each item is cast and checked for null
                // before its DataPropertyName is read.
                foreach (var col in dgvBeams.Columns)
                {
                    var dgvCol = col as DataGridViewColumn;
                    if (dgvCol != null && dgvCol.DataPropertyName == "TxInspectionAngle")
                        dgvCol.DefaultCellStyle.Format = "0.00" + SYTAREX.UI.Services.StaticLocalization.ExtraDecimalPointStringZeros;
                }
            }
        }
        /// <summary>
        /// Recurses depth-first through the control tree, so SpinSliders nested inside panels or
        /// group boxes also refresh their unit state and repaint.
        /// </summary>
        public void UpdateReadoutUnits(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                UpdateReadoutUnits(c);

                if (c is SYTAREX.UI.Graphite.SpinSlider)
                {
                    (c as SYTAREX.UI.Graphite.SpinSlider).UpdateUnitState();
                    (c as SYTAREX.UI.Graphite.SpinSlider).Invalidate();
                }
            }
        }

        /// <summary>
        /// The preview takes the beamset panel's background colour. Each receive-mode item is keyed
        /// by its PAReceiveModes name, so OnReceiveModeChanged can parse the clicked key back into
        /// the enum.
        /// </summary>
        private void frmBSZonal_Load(object sender, EventArgs e)
        {
            Preview.BackColor = pnlBeamset.BackColor;

            _galleryRecieveMode = new GalleryDropDown();
            _galleryRecieveMode.AddItem(PAReceiveModes.PulseEcho.ToString(), "Pulse-Echo", "Transmit and receive using the same elements.", ZennoRia.Properties.Resources.DropDownItemPulseEcho);
            _galleryRecieveMode.AddItem(PAReceiveModes.PitchCatchManual.ToString(), "Pitch-Catch Manual", "Transmit and receive using different elements and manually steer the transmit and receive beams to the target.", ZennoRia.Properties.Resources.DropDownItemPitchCatchManual);
            _galleryRecieveMode.AddItem(PAReceiveModes.PitchCatchAuto.ToString(), "Pitch-Catch Auto", "Transmit and receive using different elements and automatically steer the transmit and receive beams to the target.", ZennoRia.Properties.Resources.DropDownItemPitchCatchAuto);
            _galleryRecieveMode.ItemClicked += OnReceiveModeChanged;
            cmdRecieveMode.DropDown = _galleryRecieveMode;

            // Bounds, editability and solver state are set once the gallery is attached and the
            // form's controls are loaded.
            UpdateParameterBounds();
            UpdateEditability();
            UpdateSolverAllowedState();
        }

        private void BeamColorChanged(object sender)
        {
            UpdateDrawing(null, null);
        }

        private void InitDBDropMenu()
        {
            // Each dB drop value is truncated to an int for its label, so 6.5 appears as "6". The
            // click handler writes that label text back as the value, so a fractional part is not
            // carried to the control.
            foreach (float v in Controller.srvTableLookup.DBDropVaues)
            {
                int i = (int)v;
                var item = valTxDBDrop.AddMenuItem(i.ToString(), null);
                item.Click += DBDropItemClick;
            }
        }
        private void DBDropItemClick(object sender, EventArgs e)
        {
            // The clicked item's text becomes the value, and UpdateDrawing then saves it into the
            // selected beam and redraws.
            var item = sender as ToolStripItem;
            valTxDBDrop.Value = item.Text;

            UpdateDrawing(null, null);
        }

        private void InitUsageMenu()
        {
            // A blank entry is offered first, giving an empty choice alongside the named usages.
            valUsage.AddMenuItem("", "");
            valUsage.AddMenuItem("Fusion", "Fusion");
            valUsage.AddMenuItem("Volumetric", "Volumetric");
            valUsage.AddMenuItem("Coupling", "Coupling");
            valUsage.AddMenuItem("TOFD", "TOFD");
            valUsage.AddMenuItem("Wall Thickness", "Wall Thickness");
        }

        private void InitFilterMenu()
        {
            valFilterType.AddMenuItem("", "");
            valFilterType.AddMenuItem("High Pass", "High Pass");
            valFilterType.AddMenuItem("Low Pass", "Low Pass");
            valFilterType.AddMenuItem("Band Pass", "Band Pass");

            // Both filter value fields start hidden. SetFiilterVisibility shows them according to
            // the filter type chosen later.
            valFilter1.Visible = false;
            valFilter2.Visible = false;
        }

        private void InitPresentationsMenu()
        {
            // Unlike the other menus, these items carry Presentations enum values rather than
            // strings, and there is no blank entry.
            valPresentations.AddMenuItem("B-Scan", Presentations.BScan);
            valPresentations.AddMenuItem("Weld Plot", Presentations.WeldPlot);
            valPresentations.AddMenuItem("Coupling", Presentations.Coupling);
            valPresentations.AddMenuItem("TOFD", Presentations.TOFD);
        }

        private void InitCategoryMenu()
        {
            valCategory.AddMenuItem("", "");
            valCategory.AddMenuItem("Normal", "Normal");
            valCategory.AddMenuItem("Long Seam", "Long Seam");
            valCategory.AddMenuItem("Other", "Other");
        }

        /// <summary>
        /// Central refresh path. It saves the UI into _selectedBeam, requests a render, then has
        /// the binding source re-read the current item and repaints the grid so edited values and
        /// validity colours show. Any exception from these steps is caught and discarded, so it
        /// does not propagate to the event that called this method.
        /// </summary>
        private void UpdateDrawing(object sender, EventArgs e)
        {
            try
            {
                SaveBeamsetProperties(_selectedBeam);
                RequestRender();

                bndsrcBeams.ResetCurrentItem();
                dgvBeams.Refresh();
                
            }
            catch { }
        }

        private void ValidateParameters(object sender, SYTAREX.UI.Graphite.SpinSlider.ValidationEventArgs args)
        {
            // Cancels a SpinSlider edit whenever the selected beam fails IsBeamValid after the
            // change.
            args.Cancel = !IsBeamValid(_selectedBeam);
        }

        private void frmBSZonal_VisibleChanged(object sender, EventArgs e)
        {
            // The selection is applied only while the form is visible, both here and in the grid's
            // SelectionChanged, so binding changes made while the form is hidden do not reapply
            // it.
            if (Visible)
                ApplyBeamsetSelection();
        }

        private void frmBSZonal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unless the form is disposing, every close records an undo snapshot named after the
            // beamset label. A user close is cancelled and the form is hidden, so the same
            // instance is reused. Focus goes back to Controller, the beam selection is reset, and
            // UpdateDrawing saves and redraws.
            if (!this.Disposing)
            {
                Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", _beamset.Label), null);

                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                    Controller.Focus();

                    ResetBeamSelection();
                    UpdateDrawing(null, null);
                }
            }
        }

        private void dgvBeams_SelectionChanged(object sender, EventArgs e)
        {
            if (Visible)
                ApplyBeamsetSelection();
        }

        private void dgvBeams_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on headers report a negative row or column index and are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            if (dgvBeams.Columns[e.ColumnIndex].ReadOnly)
                return;

            // A single click starts editing any editable cell, instead of needing a second click.
            dgvBeams.CurrentCell = dgvBeams.Rows[e.RowIndex].Cells[e.ColumnIndex];
            dgvBeams.BeginEdit(true);
        }

        private void dgvBeams_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the zone-name column does work here. The beam's target, target angle and side
            // are copied from the weld zone of that name on the subject piece's bevel. Reading
            // _selectedBeam.ZoneName depends on the binding having already written the new cell
            // value into the beam.
            if (_selectedBeam == null)
                return;

            var col = dgvBeams.Columns[e.ColumnIndex];
            if (col == clmZoneName)
            {
                var zoneName = _selectedBeam.ZoneName;

                WeldZone zone = Controller.Document.SubjectPiece.AdvancedWeldBevel.GetZoneByName(zoneName);
                _selectedBeam.Target = zone.Target;
                _selectedBeam.TargetAngle = zone.Angle;
                _selectedBeam.TargetSide = zone.Side;

                RequestRender();
            }
        }

        private void dgvBeams_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {            
                if (dgvBeams.Rows.Count < e.RowIndex)
                    return;

                DataGridViewRow row = dgvBeams.Rows[e.RowIndex];

                // A row is drawn red when its transmit leg is invalid, or when the beam is not
                // pulse-echo and its receive leg is invalid. Pulse-echo beams are not checked with
                // RxValid. Exceptions from the cast or the row lookup are caught and ignored.
                PABeamZonal beam = (PABeamZonal)(row.DataBoundItem);
                if (!beam.TxValid || (beam.ReceiveMode != PAReceiveModes.PulseEcho && !beam.RxValid))
                    e.CellStyle.ForeColor = System.Drawing.Color.Red;
            }
            catch (Exception)
            {
                
            }
        }

        private void cmdAddBeam_Click(object sender, EventArgs e)
        {
            // The new beam goes just below the selected row, or at the end when nothing is
            // selected. For example, with row 2 selected it is inserted at index 3. ResetBindings
            // runs before Rows is indexed, because the grid only gets the new row once the binding
            // source rebuilds.
            int newBeamIndex = dgvBeams.Rows.Count;
            if (dgvBeams.SelectedRows.Count > 0)
                newBeamIndex = dgvBeams.SelectedRows[0].Index + 1;
            _beamset.AddBeam(newBeamIndex);
            bndsrcBeams.ResetBindings(false);
            dgvBeams.Rows[newBeamIndex].Selected = true;
            dgvBeams.CurrentCell = dgvBeams.Rows[newBeamIndex].Cells[0];
            dgvBeams.BeginEdit(false);
        }

        private void cmdCloneBeam_Click(object sender, EventArgs e)
        {
            if (!(dgvBeams.SelectedRows.Count > 0))
                return;
            int newBeamIndex = dgvBeams.SelectedRows[0].Index + 1;

            // The clone copies the selected beam but clears Label and ZoneName, so the copy starts
            // unnamed and not tied to a zone. It is inserted directly below the original.
            PABeamZonal newBeam = (PABeamZonal)_selectedBeam.Clone();
            newBeam.Label = "";
            newBeam.ZoneName = "";
            _beamset.AddBeam(newBeam, newBeamIndex);
            bndsrcBeams.ResetBindings(false);
            dgvBeams.Rows[newBeamIndex].Selected = true;
            dgvBeams.CurrentCell = dgvBeams.Rows[newBeamIndex].Cells[0];
            dgvBeams.BeginEdit(false);
        }

        private void cmdRemove_ButtonClick(object sender, EventArgs e)
        {
            if (!(dgvBeams.SelectedRows.Count > 0))
                return;
            
            // When the selected row is the last one, the index to reselect moves up by one, so
            // removing index 4 of 5 rows reselects index 3. The beam itself is removed by
            // reference through _selectedBeam.
            int selectedBeam = dgvBeams.SelectedRows[0].Index;
            if (selectedBeam >= dgvBeams.Rows.Count - 1)
                selectedBeam--;

            _beamset.Beams.Remove(_selectedBeam);
            bndsrcBeams.ResetBindings(false);

            // A row is reselected only if the grid still has a selection after rebinding.
            if (dgvBeams.SelectedRows.Count > 0)
                dgvBeams.Rows[selectedBeam].Selected = true;

            UpdateDrawing(null, null);
        }

        private void removeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveAllBeams();
            UpdateDrawing(null, null);
        }

        private void cmdSolve_Click(object sender, EventArgs e)
        {
           Solve();
        }

        /// <summary>
        /// Passing null solves the whole beamset, whereas cmdSolveSingle passes one beam. Rebinding
        /// afterwards makes the grid show the solved values.
        /// </summary>
        private void Solve()
        {
            if (_beamset != null)
                _beamset.Solve(null);

            bndsrcBeams.ResetBindings(false);
        }

        private void cmdMoveUp_Click(object sender, EventArgs e)
        {
            if (dgvBeams.SelectedRows.Count != 1)
                return;

            // A reference to the moved beam is kept because the grid selection is cleared and the
            // rows are rebuilt. UdpateSelection then selects that beam at its new position.
            PABeamZonal selBeam = _selectedBeam;
            _beamset.MoveBeamUp(selBeam);
            dgvBeams.ClearSelection();
            bndsrcBeams.ResetBindings(false);
            UdpateSelection(selBeam);
            UpdateDrawing(null, null);
        }

        private void cmdMoveDown_Click(object sender, EventArgs e)
        {
            if (dgvBeams.SelectedRows.Count != 1)
                return;

            PABeamZonal selBeam = _selectedBeam;
            _beamset.MoveBeamDown(selBeam);
            dgvBeams.ClearSelection();
            bndsrcBeams.ResetBindings(false);
            UdpateSelection(selBeam);
            UpdateDrawing(null, null);
        }

        private void cmdBeamSolverOptions_Click(object sender, EventArgs e)
        {
            // The options dialog is modal. Once it closes, an auto-solve beamset is re-solved so
            // that the new options take effect.
            using (UTObjects.Weld.frmZonalSolverOptions frm = new UTObjects.Weld.frmZonalSolverOptions())
                frm.ShowDialog(this);

            if (_beamset.AutoSolve)
                Solve();
        }

        private void OnReceiveModeChanged(object sender, string key)
        {
            PAReceiveModes receiveMode;
            // A key that does not parse as PAReceiveModes leaves the mode unchanged, but the
            // drawing is still refreshed.
            if (Enum.TryParse(key, out receiveMode))
                SetReceiveMode(receiveMode);

            UpdateDrawing(this, null);
        }

        private void SetReceiveMode(PAReceiveModes receiveMode)
        {
            // The mode is stored in _receiveMode, the button shows its enum name, and editability
            // is recomputed for the new mode.
            _receiveMode = receiveMode;
            cmdRecieveMode.Text = receiveMode.ToString();

            UpdateEditability();
        }




        /// <summary>
        /// Shear and compression act as a radio pair: clicking one forces it on and turns the other
        /// off, then redraws. The click is ignored in auto-solve mode.
        /// </summary>
        private void txVelocityShear_Click(object sender, EventArgs e)
        {
            if (_beamset.AutoSolve)
                return;

            if (!txVelocityShear.Checked)
                txVelocityShear.Checked = true;

            txVelocityCompression.Checked = false;
            UpdateDrawing(sender, e);
        }

        private void txVelocityCompression_Click(object sender, EventArgs e)
        {
            if (_beamset.AutoSolve)
                return;

            if (!txVelocityCompression.Checked)
                txVelocityCompression.Checked = true;

            txVelocityShear.Checked = false;
            UpdateDrawing(sender, e);
        }

        private void rxVelocityShear_Click(object sender, EventArgs e)
        {
            if (_beamset.AutoSolve)
                return;

            if (!rxVelocityShear.Checked)
                rxVelocityShear.Checked = true;

            rxVelocityCompression.Checked = false;
            UpdateDrawing(sender, e);
        }

        private void rxVelocityCompression_Click(object sender, EventArgs e)
        {
            if (_beamset.AutoSolve)
                return;

            if (!rxVelocityCompression.Checked)
                rxVelocityCompression.Checked = true;

            rxVelocityShear.Checked = false;
            UpdateDrawing(sender, e);
        }

        private void txSkipped_Click(object sender, EventArgs e)
        {
            if (_beamset.AutoSolve)
                return;

            txSkipped.Checked = !txSkipped.Checked;

            UpdateDrawing(sender, e);
        }

        private void rxSkipped_Click(object sender, EventArgs e)
        {
            // The receive skip toggle is also ignored for pulse-echo beams, which receive on the
            // transmit elements.
            if (_beamset.AutoSolve || _selectedBeam.ReceiveMode == PAReceiveModes.PulseEcho)
                return;

            rxSkipped.Checked = !rxSkipped.Checked;

            UpdateDrawing(sender, e);
        }

        private void valFilterType_Changed(object sender, EventArgs e)
        {
            SetFiilterVisibility();
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// High pass and low pass show one value field and band pass shows both. Any other value,
        /// including the blank entry, hides both.
        /// </summary>
        private void SetFiilterVisibility()
        {
            var filterType = valFilterType.Value;
            switch (filterType)
            {
                case "High Pass":
                    valFilter1.Visible = true;
                    valFilter2.Visible = false;
                    break;
                case "Low Pass":
                    valFilter1.Visible = true;
                    valFilter2.Visible = false;
                    break;
                case "Band Pass":
                    valFilter1.Visible = true;
                    valFilter2.Visible = true;
                    break;
                default:
                    valFilter1.Visible = false;
                    valFilter2.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// The auto flag is set before UpdateEditability and Solve, so editability reflects auto
        /// mode and the solve runs under it. Switching to manual does not re-solve.
        /// </summary>
        private void cmdAutoSolve_Click(object sender, EventArgs e)
        {
            cmdAutoSolve.Checked = true;
            cmdManual.Checked = false;
            _beamset.AutoSolve = true;

            UpdateEditability();
            Solve();
        }

        private void cmdManual_Click(object sender, EventArgs e)
        {
            cmdAutoSolve.Checked = false;
            cmdManual.Checked = true;
            _beamset.AutoSolve = false;

            UpdateEditability();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            _beamset.SaveFocalLaw();
        }

        private void cmdSolveSingle_Click(object sender, EventArgs e)
        {
            // The selection is applied first, so _selectedBeam matches the current grid row before
            // that single beam is solved.
            ApplyBeamsetSelection();
            if (_selectedBeam == null)
                return;

            _beamset.Solve(_selectedBeam);
        }

        /// <summary>
        /// Because this handler exists, DataGridView does not show its default error dialog when a
        /// bound cell value fails to convert.
        /// </summary>
        private void dgvBeams_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }
    }
}
