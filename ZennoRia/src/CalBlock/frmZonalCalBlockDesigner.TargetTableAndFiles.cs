/*
 * Event handlers for the zonal calibration block designer: the target table, report printing,
 * drawing creation, probe rotary positions and cal block file open and save. Table edits pass
 * through dgvTargets_CellValidating, then dgvTargets_CellValueChanged rebuilds the manual and auto
 * target lists on _calBlock. The add, clone and remove buttons also change _calBlock directly, and
 * each of these paths ends with Generate(false). UpdateTableEditability locks cells by target type
 * and by the AutoGenerate and AutoPositioning flags. Opening a file sets _initializing for the
 * length of the load, and saving copies the view into the model before writing.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;


using ZennoRia.Modules.CalBlock.Auto;

using ZennoRia.UTObjects;

using MiraRa;

using System.Collections.Concurrent;
#endregion

namespace ZennoRia.CalBlock
{
    public partial class frmZonalCalBlockDesigner : Form
    {
        /// <summary>
        /// Selects the whole text on click so that typing replaces the value; the cast requires the
        /// sender to be a TextBox.
        /// </summary>
        private void SpacingClick(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.SelectAll();
        }
        private void SpacingLeave(object sender, EventArgs e)
        {
            // Leaving a spacing box runs the same path as any other parameter change.
            ParameterChanged(sender, e);
        }


        private void cmdFileReport_Click(object sender, EventArgs e)
        {
            // Stores thickness in Details in millimetres with two decimals and in inches (divided
            // by 25.4) with three; for example 12.7 mm gives "12.70" and "0.500".
            _calBlock.Details["_ThicknessMM"] = _calBlock.Thickness.ToString("0.00");
            _calBlock.Details["_ThicknessInch"] = (_calBlock.Thickness / 25.4).ToString("0.000");

            // The diameter uses the subject piece OD with the same mm and inch conversion, so the
            // report shows both units.
            _calBlock.Details["_DiameterMM"] = Controller.Document.SubjectPiece.OD.ToString("0.00");
            _calBlock.Details["_DiameterInch"] = (Controller.Document.SubjectPiece.OD / 25.4).ToString("0.000");

            // The report object provides the BeginPrint and PrintPage handlers that draw the
            // pages.
            ZonalCalBlockReport calBlockReport = new ZonalCalBlockReport(_calBlock);
            PrintDocument pdoc = new PrintDocument();

            pdoc.BeginPrint += new PrintEventHandler(calBlockReport.printDocument_BeginPrint);
            pdoc.PrintPage += new PrintPageEventHandler(calBlockReport.PrintDocument_PrintPage);

            // Landscape with 25-unit margins (hundredths of an inch in System.Drawing.Printing);
            // OriginAtMargins makes page drawing start at the margin corner instead of the paper
            // edge.
            pdoc.DefaultPageSettings.Landscape = true;
            pdoc.DefaultPageSettings.Margins.Top = 25;
            pdoc.DefaultPageSettings.Margins.Bottom = 25;
            pdoc.DefaultPageSettings.Margins.Left = 25;
            pdoc.DefaultPageSettings.Margins.Right = 25;
            pdoc.OriginAtMargins = true;

            try
            {
                // The preview dialog takes this form's size; any exception while showing it goes
                // to Controller.HandleException.
                var ppd = new MiraRa.Printing.PrintPreviewDialog();
                ppd.Document = pdoc;
                ppd.Size = base.Size;
                ppd.ShowDialog(this.Parent);
            }
            catch (Exception ex)
            {
                Controller.HandleException("Error creating report.", ex, true);
            }

            // Runs after the preview whether or not it failed.
            Generate(false);
        }

        private void cmdAddDrawingSet_Click(object sender, EventArgs e)
        {
            // One render surface serves both drawings: the side view first, then it is cleared and
            // reused for the top view.
            RenderSurface renderSurfaceTop = new RenderSurface();
            esgLayer layerSide = new esgLayer("System");
            renderSurfaceTop.Layers.Add(layerSide);

            if (_calBlock.ShowWeld)
            {
                // Adds the object returned by Clone rather than the subject piece's weld geometry
                // itself, and sets Reflective false on that object.
                esgCompositPolygon temp = (esgCompositPolygon)((esgCompositPolygon)Controller.Document.SubjectPiece.WeldGeometry).Clone();
                temp.Reflective = false;
                layerSide.Add(temp);
            }

            // The HAZ is rendered onto the side drawing being built here.
            if (_calBlock.ShowHAZ) Controller.Document.SubjectPiece.RenderHAZToLayer(layerSide, false, true);

            _calBlock.RenderSide(renderSurfaceTop,true,true,false,false,true,true,true,true,true,true,true);

            // Dash-dot-dot vertical line at x = 0 from y = 1 down to one unit below the thickness;
            // for a thickness of 20 it runs from 1 to -21.
            esgLine extraPath3 = new esgLine(0, 1, 0, -Controller.Document.SubjectPiece.Thickness - 1);
            extraPath3.LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            renderSurfaceTop.CurrentLayer.Add(extraPath3);

            renderSurfaceTop.ZoomFit();

            // NewDrawing can return null, and only a non-null drawing gets the cloned layers and
            // is activated.
            Drawing drawing1 = Controller.Document.DrawingSet.NewDrawing("Calibration Block - Side", "Side-view of zonal calibration block.", true, false, false, false, "");
            if (drawing1 != null)
            {
                drawing1.Layers = renderSurfaceTop.Layers.Clone();
                Controller.ActivateDrawing(drawing1);
            }

            // Clearing here keeps the side view content out of the top drawing.
            renderSurfaceTop.Clear();
            _calBlock.RenderTop(renderSurfaceTop,false,true);
            renderSurfaceTop.ZoomFit();

            Drawing drawing2 = Controller.Document.DrawingSet.NewDrawing("Calibration Block - Top", "Top-view of zonal calibration block.", true, false, false, false, "");
            if (drawing2 != null)
            {
                drawing2.Layers = renderSurfaceTop.Layers.Clone();
                Controller.ActivateDrawing(drawing2);
            }
        }

        private void cmdRotaryPositions_Click(object sender, EventArgs e)
        {
            // The top view is rendered onto a surface that is not kept, before PositionRelative is
            // read from the targets below.
            _calBlock.RenderTop(new RenderSurface(), false, true);

            foreach (ProbeBase p in Controller.Document.Probes)
            {
                if (p is PA.PAProbe)
                {
                    PA.PAProbe paProbe = (PA.PAProbe)p;

                    foreach (PA.PABeamset _ps in paProbe.Beamsets)
                    {
                        if (_ps is PA.PABeamsetZonal)
                        {
                            PA.PABeamsetZonal zonalBeamset = (PA.PABeamsetZonal)_ps;

                            foreach (PA.PABeamZonal _zb in zonalBeamset.Beams)
                            {
                                foreach (ZoneTarget _pd in _calBlock.AllTargets)
                                {
                                    double positionDistance = _pd.PositionRelative;

                                    // A negative FrontPosition pairs the beams with upstream
                                    // targets and a positive one with downstream targets; a
                                    // FrontPosition of exactly 0 matches neither, so those beams
                                    // keep their rotary position. If several targets in the
                                    // matching stream share a zone name, the last one in
                                    // AllTargets wins.
                                    if (paProbe.FrontPosition < 0 && _pd.Stream == CalBlockSides.Upstream)
                                    {
                                        if (_pd.ZoneName == _zb.ZoneName)
                                        {
                                            _zb.RotaryPosition = positionDistance;
                                        }
                                    }
                                    if (paProbe.FrontPosition > 0 && _pd.Stream == CalBlockSides.Downstream)
                                    {
                                        if (_pd.ZoneName == _zb.ZoneName)
                                        {
                                            _zb.RotaryPosition = positionDistance;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Toolbar Events None
        private void cmdInfo_Click(object sender, EventArgs e)
        {
            // Modal info dialog that gets the current cal block.
            frmCalBlockInfo frmInfo = new frmCalBlockInfo();

            frmInfo.ZonalCalBlock = _calBlock;
            frmInfo.ShowDialog(this);
        }
        #endregion

        
        private void cmdShow_Click(object sender, EventArgs e)
        {

            // View values are copied into the model before a render is requested, so the render
            // shows the latest edits.
            CopyViewToModel();
            Controller.RequestRender();
        }
        
        private void dgvTargets_SelectionChanged(object sender, EventArgs e)
        {
            UpdateToolbarState();
        }

        private void dgvTargets_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks give -1 for the row or column and are ignored; otherwise a single
            // click on an editable cell starts editing straight away.
            if (e.RowIndex == -1 | e.ColumnIndex == -1) return;
            if (dgvTargets.Columns[e.ColumnIndex].ReadOnly) return;
            dgvTargets.CurrentCell = dgvTargets.Rows[e.RowIndex].Cells[e.ColumnIndex];
            dgvTargets.BeginEdit(true);
        }

        private void dgvTargets_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Proceeds only when the binding source holds exactly a List<ZoneTarget>.
            if (bsTargets == null || bsTargets.DataSource == null || bsTargets.DataSource.GetType() != typeof(List<ZoneTarget>)) return;
            var targets = (List<ZoneTarget>)bsTargets.DataSource;
            // The edited target is taken from the first selected row.
            var editedTarget = (ZoneTarget)dgvTargets.SelectedRows[0].DataBoundItem;
            if (targets == null || editedTarget == null) return;

            var autoTargets = new List<ZoneTarget>();
            var manualTargets = new List<ZoneTarget>();

            // Every target is sorted into the manual or auto list by its Manual flag, keeping its
            // order. The edited one is replaced by a clone from ZoneTargetBuilder.CloneTarget.
            foreach (var target in targets)
            {
                if (target == editedTarget)
                {
                    var clonedTarget = ZoneTargetBuilder.CloneTarget(target, _calBlock);
                    if (target.Manual)
                    {
                        manualTargets.Add(clonedTarget);
                    }
                    else
                    {
                        autoTargets.Add(clonedTarget);
                    }
                }
                else
                {
                    if (target.Manual)
                    {
                        manualTargets.Add(target);
                    }
                    else
                    {
                        autoTargets.Add(target);
                    }
                }
            }

            // New lists are assigned in place of the old ones, and Generate then rebuilds the
            // block from them.
            _calBlock.ManualZoneTargets = manualTargets;
            _calBlock.AutoZoneTargets = autoTargets;
            Generate(false);
        }

        private void UpdateTableEditability()
        {
            var rowCount = dgvTargets.RowCount;
            for (var rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                var row = dgvTargets.Rows[rowIndex];

                var target = (ZoneTarget)row.DataBoundItem;

                // With AutoGenerate on, every auto target row is read-only as a whole and shaded
                // grey.
                if (!target.Manual && _calBlock.AutoGenerate)
                {
                    row.ReadOnly = true;
                    row.DefaultCellStyle.BackColor = Color.FromArgb(225, 225,225);
                }
                else
                {
                    // Otherwise columns are locked by target type. The checks run in order, so the
                    // first matching type wins, and a type matching none leaves every cell
                    // editable.
                    var cellsToLock = new List<string>();
                    if (ZoneTargetBuilder.IsTargetNotch(target.Type))
                    {
                        cellsToLock.Add("clmSection");
                        cellsToLock.Add("clmY");
                        cellsToLock.Add("clmNotchAngle");
                    }
                    else if (ZoneTargetBuilder.IsTargetFBH(target.Type))
                    {
                        cellsToLock.Add("clmSection");
                        cellsToLock.Add("clmDepth");
                        cellsToLock.Add("clmLength");
                        cellsToLock.Add("clmNotchAngle");
                        cellsToLock.Add("clmRadiused");
                    }
                    else if (ZoneTargetBuilder.IsTargetTOFD(target.Type))
                    {
                        cellsToLock.Add("clmSection");
                        cellsToLock.Add("clmDepth");
                        cellsToLock.Add("clmRadiused");
                    }
                    else if (ZoneTargetBuilder.IsTargetTransverse(target.Type))
                    {
                        cellsToLock.Add("clmSection");
                        cellsToLock.Add("clmDepth");
                        cellsToLock.Add("clmNotchAngle");
                    }
                    else if (ZoneTargetBuilder.IsTargetSDH(target.Type))
                    {
                        cellsToLock.Add("clmSection");
                        cellsToLock.Add("clmAngle");
                        cellsToLock.Add("clmNotchAngle");
                        cellsToLock.Add("clmRadiused");
                    }
                    else if (ZoneTargetBuilder.IsTargetSlot(target.Type))
                    {
                        cellsToLock.Add("clmDepth");
                        cellsToLock.Add("clmNotchAngle");
                        cellsToLock.Add("clmRadiused");
                    }

                    // Each cell's ReadOnly flag and colour are written only when they differ from
                    // the wanted value.
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cellsToLock.Contains(cell.OwningColumn.Name))
                        {
                            if (!cell.ReadOnly) cell.ReadOnly = true;
                            if(cell.Style.BackColor != Color.FromArgb(225, 225, 225)) cell.Style.BackColor = Color.FromArgb(225, 225, 225);
                            
                        }
                        else
                        {
                            if (cell.ReadOnly) cell.ReadOnly = false;
                            if (cell.Style.BackColor != Color.White) cell.Style.BackColor = Color.White;
                        }
                    }
                }

                // Update known specific areas like the "Position" 
                row.Cells["clmPosition"].ReadOnly = _calBlock.AutoPositioning;
                // These Position and Stream settings come after the type-based ones and overwrite
                // whatever those gave these two cells.
                row.Cells["clmPosition"].Style.BackColor = _calBlock.AutoPositioning? Color.FromArgb(225, 225, 225) : Color.White;

                // Update known specific areas like the "Stream" cell
                row.Cells["clmStream"].ReadOnly = !(_calBlock.AutoPositioning && target.Manual);
                // Stream is editable only when AutoPositioning is on and the target is manual; in
                // every other case it is read-only and grey.
                row.Cells["clmStream"].Style.BackColor = (_calBlock.AutoPositioning && target.Manual) ?  Color.White: Color.FromArgb(225, 225, 225);
            }
        }
        private void dgvTargets_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validation runs only while a cell is being edited.
            if (dgvTargets.EditingControl == null) return;
            var column = dgvTargets.Columns[e.ColumnIndex];
            var target = (ZoneTarget)dgvTargets.Rows[e.RowIndex].DataBoundItem;

            // A name must not be blank and must be unique among all targets in the same stream,
            // the target itself excluded; a failure shows a message and cancels the edit.
            if (column.DataPropertyName == nameof(ZoneTarget.Name))
            {
                var name = e.FormattedValue.ToString();
                if (string.IsNullOrWhiteSpace(name))
                {
                    MessageBox.Show("Name cannot be empty");
                    e.Cancel = true;
                    return;
                }

                foreach (ZoneTarget _dataRow in _calBlock.AllTargets)
                {
                    if (name == _dataRow.Name)
                    {
                        if (target.Stream == _dataRow.Stream)
                        {
                            if (target != _dataRow)
                            {
                                MessageBox.Show("Duplicate Target Name in this Stream");
                                e.Cancel = true;
                                return;
                            }
                        }
                        
                    }
                }
            }

            // A stream change is refused if another target with the same name already sits in the
            // new stream, compared by the stream's string form.
            if (column.DataPropertyName == nameof(ZoneTarget.Stream))
            {
                var stream = e.FormattedValue.ToString();
                foreach (ZoneTarget _dataRow in _calBlock.AllTargets)
                {
                    if (target.Name == _dataRow.Name && stream == _dataRow.Stream.ToString())
                    {
                        if (target != _dataRow)
                        {
                            MessageBox.Show("Duplicate Target Name in this Stream");
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            // Angle ranges by type: Center and SDH must be 0, Notch from -90 to 90, FBH, TOFD and
            // Transverse from -180 to 180, ends included. For example 95 is refused on a notch,
            // and other types are not checked.
            if (column.DataPropertyName == nameof(ZoneTarget.Angle))
            {
                var angle = double.Parse(e.FormattedValue.ToString());
                if (target.Type == CalBlockTargetTypes.Center)
                {
                    e.Cancel = angle != 0;
                    return;
                }

                if (ZoneTargetBuilder.IsTargetNotch(target.Type))
                {
                    e.Cancel = angle < -90 || angle > 90;
                    return;
                }

                if (ZoneTargetBuilder.IsTargetFBH(target.Type))
                {
                    e.Cancel = angle < -180 || angle > 180;
                    return;
                }

                if (ZoneTargetBuilder.IsTargetTOFD(target.Type))
                {
                    e.Cancel = angle < -180 || angle > 180;
                    return;
                }
                if (ZoneTargetBuilder.IsTargetTransverse(target.Type))
                {
                    e.Cancel = angle < -180 || angle > 180;
                    return;
                }

                if (ZoneTargetBuilder.IsTargetSDH(target.Type))
                {
                    e.Cancel = angle != 0;
                    return;
                }
            }

            if (column.DataPropertyName == nameof(ZoneTarget.Type))
            {
                // The typed text is parsed as a CalBlockTargetTypes value by name.
                var targetType = (CalBlockTargetTypes)Enum.Parse(typeof(CalBlockTargetTypes), e.FormattedValue.ToString());

                // Center and WTStrip cannot be chosen as a target type from the table.
                if (targetType == CalBlockTargetTypes.Center || targetType == CalBlockTargetTypes.WTStrip)
                {
                    e.Cancel = true;
                }
            }
        }

        


        private void cmdRemoveManual_Click(object sender, EventArgs e)
        {
            // Removes the target of the first selected row through the cal block, then
            // regenerates; with no row selected nothing happens.
            if (dgvTargets.SelectedRows.Count > 0)
            {
                var editedTarget = (ZoneTarget)dgvTargets.SelectedRows[0].DataBoundItem;
                _calBlock.RemoveTarget(editedTarget);
                Generate(false);
            }
        }

        private void cmdAddManual_Click(object sender, EventArgs e)
        {
            // On OK every target the dialog produced is added to the manual list, then the block
            // is regenerated.
            using (var dlg = new frmAddManualTarget())
            {
                dlg.CalBlock = _calBlock;

                var result = dlg.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    _calBlock.ManualZoneTargets.AddRange(dlg.NewTargets);
                    Generate(false);
                }
            }
        }

        private void cmdCloneManual_Click(object sender, EventArgs e)
        {
            if (dgvTargets.SelectedRows.Count > 0)
            {
                // The copy is marked manual and gets " (Copy)" added to its name, so "A1" becomes
                // "A1 (Copy)". The name checks in dgvTargets_CellValidating do not run on this
                // path.
                var target = (ZoneTarget)dgvTargets.SelectedRows[0].DataBoundItem;

                var newTarget = ZoneTargetBuilder.CloneTarget(target, _calBlock);
                newTarget.Manual = true;
                newTarget.Name = target.Name + " (Copy)";

                _calBlock.ManualZoneTargets.Add(newTarget);
                Generate(false);
            }
        }

        

        private void cmdOpenCalBlock_Click(object sender, EventArgs e)
        {
            if (dlgFileImport.ShowDialog() == DialogResult.OK)
            {
                // _initializing stays set during the load and is cleared after the try/catch,
                // whether the load succeeds or fails.
                _initializing = true;// needed to avoid the cmddatachange when load the full cal block
                try
                {
                    FileInfo fi = new FileInfo(dlgFileImport.FileName);
                    // The extension is compared case-sensitively, so only ".ebcb" and ".xls"
                    // match. Any other file is ignored, but Generate and ResizeGroups still run.
                    if (fi.Extension == ".ebcb")
                    {                        
                        _calBlock.XMLFileLoad(dlgFileImport.FileName);
                        
                        CopyModelToView();
                    }
                    else if (fi.Extension == ".xls")
                    {
                        if (ImportTORDALORTestPieceParameters(fi.FullName))
                        {
                            CopyModelToView();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from loading or from CopyModelToView are shown in a message box
                    // instead of being passed up.
                    MessageBox.Show("Unable to Open this Cal Block file: " + ex.Message,
                        "Open Cal Block");
                }
                _initializing = false;
                Generate(false);
                ResizeGroups();
            }
        }
        private void cmdSaveCalBlock_Click(object sender, EventArgs e)
        {
            if (dlgFileExport.ShowDialog() == DialogResult.OK)
            {
                // Unsaved edits in the view are copied into the model so the file holds what the
                // form shows.
                CopyViewToModel();
                _calBlock.XMLFileSave(dlgFileExport.FileName);
                
            }
        }
    }
}
