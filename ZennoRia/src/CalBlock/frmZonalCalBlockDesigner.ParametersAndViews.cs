/*
 * Keeps the zonal calibration block model and the designer form in step, and redraws whichever
 * view is selected. Control events run ParameterChanged, which copies every control into the
 * document's ZonalCalBlock with CopyViewToModel and then calls Generate. Generate rebuilds the
 * targets and renders the table, side, top or 3D view, then refreshes button states, enabled
 * states and calculated readouts. The shared _initializing flag stops these events from working
 * while the form loads or while AutoPositioningChanged sets checkboxes itself. The model's
 * AutoLength flag decides which way the four length values flow: from the spinners when it is off,
 * back to the spinners when it is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.Properties;
using ZennoRia.UTObjects.Piece;
using ZennoRia.UTObjects.Weld;
using ValriVik;
using MiraRa;
using MiraRa._3D;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using System.Drawing.Printing;
using ZennoRia.UTObjects;
using MathUtils;
using SYTAREX.UI;
using Microsoft.Win32;
using OneOf;

namespace ZennoRia.CalBlock
{
    public partial class frmZonalCalBlockDesigner : Form
    {
        // Copy view to model
        public void CopyViewToModel()
        {
            // Reads the block from the document on every copy, so edits always go to the
            // document's current block and not to one cached by an earlier Reset.
            _calBlock = Controller.Document.ZonalCalBlock;
            _calBlock.AutoGenerate = cmdAutoGenerate.Checked;
            _calBlock.Width = valWidth.Value;
            _calBlock.OverlapWidth = valOverlapWidth.Value;

            // AutoLength is stored before the branch below, and that branch tests the stored model
            // value.
            _calBlock.AutoLength = chkAutoLength.Checked;

            if (!_calBlock.AutoLength)
            {
                // Manual lengths only apply when auto length is off
                _calBlock.USWingLength = valUSWingLength.Value;
                _calBlock.USCenterLength = valUSCenterLength.Value;
                _calBlock.DSCenterLength = valDSCenterLength.Value;
                _calBlock.DSWingLength = valDSWingLength.Value;
            }

            // The mounting bracket control and each parameter panel below copy their own fields
            // into the model or into one of its target builders.
            _calBlock.ZBlock = rdoZBlock.Checked;
            mountingBracket1.CopyControlsToModel(_calBlock);

            centerNotchParams.CopyControlsToObject(_calBlock.CenterNotchBuilder);
            capNotch05Params.CopyControlsToObject(_calBlock.CapNotch05Builder);
            capNotch10Params.CopyControlsToObject(_calBlock.CapNotch10Builder);
            capNotchHAZParams.CopyControlsToObject(_calBlock.CapNotchHazBuilder);
            rootNotch05Params.CopyControlsToObject(_calBlock.RootNotch05Builder);
            rootNotch10Params.CopyControlsToObject(_calBlock.RootNotch10Builder);
            rootNotch15Params.CopyControlsToObject(_calBlock.RootNotch15Builder);
            rootNotchHAZParams.CopyControlsToObject(_calBlock.RootNotchHazBuilder);
            fillsParams.CopyControlsToObject(_calBlock.FillsBuilder);
            hotPassParams.CopyControlsToObject(_calBlock.HotPassBuilder);
            rootFillsParams.CopyControlsToObject(_calBlock.RootFillsBuilder);
            volumetricsParams.CopyControlsToObject(_calBlock.VolumetricsBuilder);
            volumetricRootsParams.CopyControlsToObject(_calBlock.VolumetricRootsBuilder);
            TOFDODParams.CopyControlsToObject(_calBlock.TOFDODBuilder);
            TOFDOD2Params.CopyControlsToObject(_calBlock.TOFDOD2Builder);
            TOFDIDParams.CopyControlsToObject(_calBlock.TOFDIDBuilder);
            transODParams.CopyControlsToObject(_calBlock.TransODBuilder);
            transIDParams.CopyControlsToObject(_calBlock.TransIDBuilder);
            wtStripParams.CopyControlsToObject(_calBlock.WTStripBuilder);
            sideDrilledHoleODParams.CopyControlsToObject(_calBlock.SDHODBuilder);
            sideDrilledHoleIDParams.CopyControlsToObject(_calBlock.SDHIDBuilder);

            _calBlock.NotchesVisible = cmdNotchesVisisble.Checked;
            _calBlock.NotchesDimsVisible = cmdNotchesDimsVisible.Checked;
            _calBlock.FillsVisible = cmdFillsVisible.Checked;
            _calBlock.FillsDimsVisible = cmdFillsDimsVisible.Checked;
            _calBlock.VolumetricsVisible = cmdVolumetricsVisible.Checked;
            _calBlock.VolumetricsDimsVisible = cmdVolumetricsDimsVisible.Checked;
            _calBlock.TOFDVisible = cmdTOFDVisible.Checked;
            _calBlock.TOFDDimsVisible = cmdTOFDDimsVisible.Checked;
            _calBlock.TransverseVisible = cmdTransverseVisible.Checked;
            _calBlock.TransverseDimsVisible = cmdTransverseDimsVisible.Checked;
            _calBlock.MiscVisible = cmdMiscVisible.Checked;
            _calBlock.MiscDimsVisible = cmdMiscDimsVisible.Checked;
            _calBlock.SlotVisible = cmdSlotsVisible.Checked;
            _calBlock.SlotDimsVisible = cmdSlotsDimsVisible.Checked;


            // The radio buttons are tested in order, Center then US edge; DS is the fallback, so
            // it is also chosen when neither of the first two is checked.
            _calBlock.PositionFrom = rdoCenter.Checked ? PositionFrom.Center : rdoUSEdge.Checked ? PositionFrom.US : PositionFrom.DS;

            _calBlock.AutoPositioning = chkAutoPositioning.Checked;
            _calBlock.Symmetrical = chkSymmetrical.Checked;
            _calBlock.OverlapNotches = chkOverlapNotches.Checked;
            _calBlock.OverlapFills = chkOverlapFills.Checked;
            _calBlock.OverlapVolumetrics = chkOverlapVolumetrics.Checked;
            _calBlock.OverlapFillsThreshold = valOverlapFillsThreshold.Value;
            _calBlock.OverlapVolumetricsThreshold = valOverlapVolumetricsThreshold.Value;

            _calBlock.ShowWeld = chkShowWeld.Checked;
            _calBlock.ShowHAZ = chkShowHAZ.Checked;

            _calBlock.ShowUSODPositionDims = chkShowUSODPositionDims.Checked;
            _calBlock.ShowUSIDPositionDims = chkShowUSIDPositionDims.Checked;
            _calBlock.ShowDSODPositionDims = chkShowDSODPositionDims.Checked;
            _calBlock.ShowDSIDPositionDims = chkShowDSIDPositionDims.Checked;

            _calBlock.ShowNotchEdgeDims = chkShowNotchEdgeDims.Checked;

            _calBlock.SeparateWings = chkSeparateWings.Checked;
            _calBlock.SeparateStreams = chkSeparateStreams.Checked;

            _calBlock.HorizontalTopView = chkHorizonalTopView.Checked;

            _calBlock.UpstreamLabel = txtUpstreamLabel.Text;
            _calBlock.DownstreamLabel = txtDownstreamLabel.Text;

            _calBlock.ShowOnMainSurface = cmdShow.Checked;

            // PositionOffsets is a 7 by 7 table keyed by target type, and both orders of a pair
            // read the same text box. For example, txtCenterNotch feeds both [Center][Notch] and
            // [Notch][Center], so the table stays symmetric from 28 boxes: 7 on the diagonal and
            // 21 shared pairs. double.Parse throws on text that is not a number, and if it does,
            // the values assigned before the failing box are already stored.
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Center] = double.Parse(txtCenterCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtCenterNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtTransCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtCenterFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtWTCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Center][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtWingCenter.Text);

            // Rows from here on repeat the shared boxes used in the rows above.
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Center] = double.Parse(txtCenterNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtNotchNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtTransNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtFBHNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtWTNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Notch][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtWingNotch.Text);

            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Center] = double.Parse(txtTransCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtTransNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtTransTrans.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtTransFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtWTTrans.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeTrans.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Transverse][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtWingTrans.Text);

            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Center] = double.Parse(txtCenterFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtFBHNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtTransFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtFBHFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtWTFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.FlatBottomHole][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtWingFBH.Text);

            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Center] = double.Parse(txtWTCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtWTNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtWTTrans.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtWTFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtWTWT.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeWT.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WTStrip][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtWingWT.Text);

            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Center] = double.Parse(txtEdgeCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtEdgeNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtEdgeTrans.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtEdgeFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtEdgeWT.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeEdge.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.Edge][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtEdgeWing.Text);

            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Center] = double.Parse(txtWingCenter.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Notch] = double.Parse(txtWingNotch.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Transverse] = double.Parse(txtWingTrans.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.FlatBottomHole] = double.Parse(txtWingFBH.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WTStrip] = double.Parse(txtWingWT.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.Edge] = double.Parse(txtEdgeWing.Text);
            _calBlock.PositionOffsets[CalBlockSimpleTargetTypes.WingEdge][CalBlockSimpleTargetTypes.WingEdge] = double.Parse(txtWingWing.Text);

            // Runs last so that the enabled state matches the values just stored.
            UpdateVisibility();
        }

        // Enable controls according to the positioning options
        private void UpdateVisibility()
        {
            // AutoPositioning
            chkAutoLength.Enabled = _calBlock.AutoPositioning;
            // The manual length spinners are editable only while AutoLength is off, which is the
            // same condition under which CopyViewToModel reads them.
            valUSWingLength.Enabled = !_calBlock.AutoLength;
            valUSCenterLength.Enabled = !_calBlock.AutoLength;
            valDSCenterLength.Enabled = !_calBlock.AutoLength;
            valDSWingLength.Enabled = !_calBlock.AutoLength;
            chkSymmetrical.Enabled = _calBlock.AutoPositioning;
            chkOverlapNotches.Enabled = _calBlock.AutoPositioning;
            chkOverlapFills.Enabled = _calBlock.AutoPositioning;
            chkOverlapVolumetrics.Enabled = _calBlock.AutoPositioning;
            // Auto-length, symmetry, the overlap options and the offset table only mean something
            // under auto positioning, so they are greyed out without it.
            panelPositionOffsets.Enabled = _calBlock.AutoPositioning;

            // A threshold needs both auto positioning and its own overlap option. For example,
            // AutoPositioning on with OverlapFills off leaves the fills threshold disabled.
            valOverlapFillsThreshold.Enabled = _calBlock.AutoPositioning && _calBlock.OverlapFills;
            valOverlapVolumetricsThreshold.Enabled = _calBlock.AutoPositioning && _calBlock.OverlapVolumetrics;
        }

        // Enabled cloned/removed toolbar buttons for selected row (if applicable)
        private void UpdateToolbarState()
        {
            // Add is always available. Clone and remove start disabled and are turned on only when
            // the table view is showing and a row is selected.
            cmdAddManual.Enabled = true;
            cmdCloneManual.Enabled = false;
            cmdRemoveManual.Enabled = false;

            if (cmdTable.Checked)
            {
                if (dgvTargets.SelectedRows.Count > 0)
                {
                    // Only the first selected row is checked, and the row's bound object is
                    // assumed to be a ZoneTarget.
                    var selectedRow = (ZoneTarget)dgvTargets.SelectedRows[0].DataBoundItem;
                    // Center (weld) rows can be removed under the rule below but are never offered for
                    // cloning.
                    if (selectedRow.Type != CalBlockTargetTypes.Center)
                        cmdCloneManual.Enabled = true;
                    // A row can be removed if it was added by hand, or if auto-generation is off.
                    // With auto-generation off, every row, including generated ones, becomes
                    // removable.
                    if (selectedRow.Manual || !_calBlock.AutoGenerate)
                        cmdRemoveManual.Enabled = true;
                }
            }
        }

        // Write out Calculated parameters
        private void UpdateCalculatedParameters()
        {
            // Thickness and OD are always shown as read-only readouts taken from the subject
            // piece.
            valThickness.Value = Controller.Document.SubjectPiece.Thickness;
            valOD.Value = Controller.Document.SubjectPiece.OD;
            // Auto-computed lengths are written back to the spinners only when AutoLength is on.
            // This mirrors CopyViewToModel, which reads the spinners only when it is off. The
            // casts are needed because the spinners take float values.
            if (_calBlock.AutoLength)
            {
                valUSWingLength.Value = (float)_calBlock.USWingLength;
                valUSCenterLength.Value = (float)_calBlock.USCenterLength;
                valDSCenterLength.Value = (float)_calBlock.DSCenterLength;
                valDSWingLength.Value = (float)_calBlock.DSWingLength;
            }
        }

        // Refresh units to current user selected
        public void UpdateReadoutUnits()
        {
            // Starts a walk over the whole form from the form itself.
            UpdateReadoutUnits(this);
        }
        /// <summary>
        /// Walks the control tree depth first: each child's subtree is handled before the child
        /// itself is checked. Only SpinSlider controls are refreshed; they are repainted so they
        /// show the new unit.
        /// </summary>
        public void UpdateReadoutUnits(Control Parent)
        {
            foreach (Control child in Parent.Controls)
            {
                UpdateReadoutUnits(child);
                if (child is SpinSlider spinSlider)
                {
                    spinSlider.UpdateUnitState();
                    spinSlider.Invalidate();
                }
            }
        }

        // Generate the target list and layers to display
        public void Generate(bool forceGenerate = false)
        {
            // Nothing is built for a piece without an advanced weld, and nothing is built while
            // the form is initializing. Events raised during load therefore render nothing.
            if (!Controller.Document.SubjectPiece.HasAdvancedWeld) return;
            if (_initializing) return;

            // Update the tables
            _calBlock.BuildTargets(forceGenerate);

            // Update layers
            surface.Layers.Clear();
            // The view buttons are kept mutually exclusive by the click handlers. The first
            // checked one in this chain decides which view is built.
            if (cmdTable.Checked)
            {
                dgvTargets.BringToFront();
                // Layout is suspended while the zone choices and data source are replaced, and
                // resumed after the columns are sized.
                dgvTargets.SuspendLayout();
                // Transer collection to datasource
                SetZonesColumn();
                // The grid is rebound to the ordered target list after the zone dropdown items are
                // loaded, so zone names in the rows can match the dropdown items.
                bsTargets.DataSource = _calBlock.AllTargetsOrdered;
                AutoSizeTable();
                dgvTargets.ResumeLayout();
            }
            else if (cmdSide.Checked)
            {
                // Populate side view
                // Add layers
                if (_calBlock.ShowWeld)
                    surface.Layers.SystemLayer.Add(Controller.Document.SubjectPiece.WeldGeometry);
                // Add layers
                if (_calBlock.ShowHAZ)
                    Controller.Document.SubjectPiece.RenderHAZToLayer(surface.Layers.SystemLayer, false, true);
                // Add cutline
                var line = new esgLine(0, 1, 0, -Controller.Document.SubjectPiece.Thickness - 1) { LineDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot };
                surface.CurrentLayer.Add(line);

                // Build calblock
                _calBlock.RenderSide(surface, true, true, true, true);
                surface.BringToFront();
            }
            else if (cmdTop.Checked)
            {
                // Build calblock
                _calBlock.RenderTop(surface);
                surface.BringToFront();
            }
            else if (cmd3D.Checked)
            {
                // The viewport is created only the first time the 3D view is shown.
                Start3DViewport();
                viewport3D.BringToFront();

                // Add layers
                _calBlock.Render3DView(surface);

                // Load layers to viewport
                viewport3D.Clear();
                viewport3D.LoadLayers(surface.Layers);
                viewport3D.LoadLayer(surface.Layers.SystemLayer);
                viewport3D.SetDefaults(true);
                viewport3D.RefreshView();

                viewport3D.BringToFront();
            }

            surface.Refresh();

            // These updates run after the view is built, so button states, enabled states, the
            // auto-computed lengths and table editability all reflect the rebuilt targets.
            UpdateToolbarState();
            UpdateVisibility();
            UpdateCalculatedParameters();
            UpdateTableEditability();

            // The main surface is asked to redraw only when the block is set to show there.
            if (_calBlock.ShowOnMainSurface)
            {
                // Force main surface update
                Controller.RequestRender();
            }
        }

        // Add the 3D viewport to the form
        private void Start3DViewport()
        {
            // Creates the viewport once and keeps it for the life of the form; later calls return
            // without doing anything.
            if (viewport3D == null)
            {
                viewport3D = new ESViewport();

                // Both exception events from the viewport are passed on to the controller's
                // handler. The tuple form passes its four parts on in order.
                viewport3D.OnHandleException += (object o, Exception e) => Controller.HandleException(e);
                viewport3D.OnHandleException2 += (object o, (string, Exception, bool, string) e) => Controller.HandleException(e.Item1, e.Item2, e.Item3, e.Item4);

                viewport3D.SceneBuilder = sceneBuilder3D = new SceneBuilder3D();
                viewport3D.ShowAxisLabels = false;

                // With Dock set to Fill, the panel's size governs the viewport, not this Location
                // and Size.
                viewport3D.Location = new Point(667, 247);
                viewport3D.Name = "viewport3D";
                viewport3D.Size = new Size(439, 290);
                viewport3D.TabIndex = 7;
                viewport3D.Dock = DockStyle.Fill;
                viewport3D.BringToFront();
                panelDetails.Controls.Add(viewport3D);
            }
        }

        // Resize the group boxes of the target sections
        private void ResizeGroups()
        {
            // Resizes the six target section groups; the display, dimension, positioning and
            // mounting groups are not resized here.
            ResizeGroup(groupNotches);
            ResizeGroup(groupFills);
            ResizeGroup(groupVolumetrics);
            ResizeGroup(groupTOFD);
            ResizeGroup(groupTransverse);
            ResizeGroup(groupMisc);
        }

        // Adjust group height to the controls inside of it
        private void ResizeGroup(SYTAREX.UI.Graphite.GroupBox group)
        {
            // Collapsed groups keep their current height.
            if (group.Collapsed == true) return;

            // The group height becomes the sum of its children's heights. For children of 20, 30
            // and 25 pixels it becomes 75. Assigning only when the value differs avoids an extra
            // layout pass.
            var height = 0;
            foreach (Control c in group.Controls)
            {
                height += c.Height;
            }
            if (group.Height != height)
                group.Height = height;
        }

        // Reset page
        public void Reset()
        {
            // Load to ensure current
            _calBlock = Controller.Document.ZonalCalBlock;

            // Update view
            CopyModelToView();

            // Resize controls
            ResizeGroups();
            // Calls the side view handler directly with null arguments: it selects the side view,
            // generates and zooms to fit.
            cmdSide_Click(null, null);
        }

        private void AutoSizeTable()
        {
            // Columns are sized to their contents after each rebind of the target table.
            dgvTargets.AutoResizeColumns();
        }

        #region Control events
        private void frmZonalCalBlockDesigner_Load(object sender, EventArgs e)
        {
            // Raising _initializing makes ParameterChanged and Generate ignore the events fired
            // while saved settings load, localization runs and the side button is checked.
            _initializing = true;
            SYTAREX.Services.sytarexRegistry.FormSetting.Load(this);
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTipProvider);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
            cmdSide.Checked = true;

            _initializing = false;
        }

        private void frmZonalCalBlockDesigner_Shown(System.Object sender, System.EventArgs e)
        {
            // With column auto-generation off, the grid does not add a column for each property of
            // the bound ZoneTarget items, so only the columns already defined on the grid appear.
            dgvTargets.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Every parameter control change follows the same path: copy the whole view into the
        /// model, force a rebuild, then resize the groups because visibility may have changed.
        /// </summary>
        private void ParameterChanged(object sender, EventArgs e)
        {
            if (_initializing) return;

            // Update model
            CopyViewToModel();

            // Rebuild geometry
            Generate(true);

            // Adjust group size for visible changes
            ResizeGroups();
        }

        /// <summary>
        /// A one-argument overload with the same steps. The Enter key handler for the spacing boxes
        /// calls it.
        /// </summary>
        private void ParameterChanged(object Sender)
        {
            if (_initializing) return;

            // Update model
            CopyViewToModel();

            // Rebuild geometry
            Generate(true);

            // Adjust group size for visible changes
            ResizeGroups();
        }

        private void objWeldEditor_ZonesChanged(object sender, EventArgs e)
        {
            // Update drop down with new zone values
            SetZonesColumn();
        }

        private void SetZonesColumn()
        {
            // Reload Zones Column
            clmZoneName.Items.Clear();

            // Zone names are added in the weld bevel's zone order.
            var zones = Controller.Document.SubjectPiece.AdvancedWeldBevel.Zones;
            var values = new object[zones.Count];
            for (int i = 0; i < zones.Count; i++)
            {
                WeldZone zone = zones[i];
                values[i] = zone.Name;
            }
            clmZoneName.Items.AddRange(values);
        }

        private void AutoPositioningChanged(object sender, EventArgs e)
        {
            // The flag is raised so that the checkbox changes below do not each start a copy and
            // rebuild through ParameterChanged. One rebuild runs at the end instead.
            if (_initializing) return;
            _initializing = true;

            // Check auto-alignment enabled with auto-length disabled
            if (!chkAutoPositioning.Checked && _calBlock.AutoLength)
            {
                var results = MessageBox.Show("Disabling Auto Positioning will also disable Auto Length.  Would you like to continue?", "Disable Auto Positioning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (results == DialogResult.Yes)
                {
                    chkAutoLength.Checked = false;
                }
                else
                {
                    chkAutoPositioning.Checked = true;
                }
            }
            else if (chkAutoPositioning.Checked && !_calBlock.AutoLength)
            {
                var results = MessageBox.Show("Enabling Auto Positioning allows Auto Length to be enabled.  Would you like to enable Auto Length now?", "Enable Auto Positioning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (results == DialogResult.Yes)
                {
                    chkAutoLength.Checked = true;
                }
            }

            // The flag is lowered before ParameterChanged, because that method returns at once
            // while the flag is set.
            _initializing = false;
            ParameterChanged(sender, e);
        }

        private void cmdShowTargetTable_Click(object sender, EventArgs e)
        {
            // Each view button unchecks the other three so only one view is active when Generate
            // picks its branch.
            cmdTable.Checked = true;
            cmdSide.Checked = false;
            cmdTop.Checked = false;
            cmd3D.Checked = false;
            Generate();
        }

        private void cmdSide_Click(object sender, EventArgs e)
        {
            cmdTable.Checked = false;
            cmdSide.Checked = true;
            cmdTop.Checked = false;
            cmd3D.Checked = false;
            Generate();
            // The view is zoomed to fit after it is generated, so the zoom covers the new
            // geometry.
            surface.ZoomFit();

        }
        private void cmdTop_Click(object sender, EventArgs e)
        {
            cmdTable.Checked = false;
            cmdSide.Checked = false;
            cmdTop.Checked = true;
            cmd3D.Checked = false;
            Generate();
            surface.ZoomFit();
        }
        private void cmd3D_Click(object sender, EventArgs e)
        {
            cmdTable.Checked = false;
            cmdSide.Checked = false;
            cmdTop.Checked = false;
            cmd3D.Checked = true;
            Generate();
            // The viewport may still be null here because Generate returns early for a piece
            // without an advanced weld, so the zoom is skipped in that case.
            viewport3D?.ZoomFit();
        }
        private void cmdCollapseDisplay_Click(object sender, EventArgs e)
        {
            // Each collapse button toggles its group and swaps the button image to match the new
            // collapsed state.
            groupDisplay.Collapsed = !groupDisplay.Collapsed;
            cmdCollapseGeneral.Image = groupDisplay.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseDimensions_Click(object sender, EventArgs e)
        {
            groupDimensions.Collapsed = !groupDimensions.Collapsed;
            cmdCollapseDimensions.Image = groupDimensions.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseNotches_Click(object sender, EventArgs e)
        {
            groupNotches.Collapsed = !groupNotches.Collapsed;
            cmdCollapseNotches.Image = groupNotches.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseFills_Click(object sender, EventArgs e)
        {
            groupFills.Collapsed = !groupFills.Collapsed;
            cmdCollapseFills.Image = groupFills.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseVolumetrics_Click(object sender, EventArgs e)
        {
            groupVolumetrics.Collapsed = !groupVolumetrics.Collapsed;
            cmdCollapseVolumetrics.Image = groupVolumetrics.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseTOFD_Click(object sender, EventArgs e)
        {
            groupTOFD.Collapsed = !groupTOFD.Collapsed;
            cmdCollapseTOFD.Image = groupTOFD.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseTransverse_Click(object sender, EventArgs e)
        {
            groupTransverse.Collapsed = !groupTransverse.Collapsed;
            cmdCollapseTransverse.Image = groupTransverse.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseMisc_Click(object sender, EventArgs e)
        {
            groupMisc.Collapsed = !groupMisc.Collapsed;
            cmdCollapseMisc.Image = groupMisc.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapsePositioning_Click(object sender, EventArgs e)
        {
            groupPositioning.Collapsed = !groupPositioning.Collapsed;
            cmdCollapsePositioning.Image = groupPositioning.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdCollapseSlots_Click(object sender, EventArgs e)
        {
            cmdCollapseSlots.Image = null;
        }
        private void cmdCollapseMounting_Click(object sender, EventArgs e)
        {
            groupMountingBracket.Collapsed = !groupMountingBracket.Collapsed;
            cmdCollapseMounting.Image = groupMountingBracket.Collapsed ? Resources.GroupCollapsed : Resources.GroupExpanded;
        }
        private void cmdToolZoomFit_Click(object sender, EventArgs e)
        {
            surface.ZoomFit();
        }
        private void cmdToolWindow_Click(object sender, EventArgs e)
        {
            surface.StartToolWindow();
        }
        private void cmdToolZoomIn_Click(object sender, EventArgs e)
        {
            surface.ZoomIn();
        }
        private void cmdToolZoomOut_Click(object sender, EventArgs e)
        {
            surface.ZoomOut();
        }
        #endregion

        private void SpacingValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The sender must be a TextBox. Valid spacing is any parseable number of zero or more.
            var textBox = (TextBox)sender;
            var value = -1.0;
            // TryParse sets value on both paths, so the -1.0 it starts with is never used. "2.5"
            // passes, "-1" cancels and "abc" cancels. Cancelling keeps focus in the box.
            if (double.TryParse(textBox.Text, out value))
            {
                e.Cancel = value < 0;
            }
            else e.Cancel = true;
        }

        private void SpacingKeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the carriage return sent by the Enter key. Enter runs the same check
            // with a fresh event argument and applies the change only if the check passes, so a
            // negative or non-numeric entry is not copied into the model.
            if (e.KeyChar == 13)
            {
                var saveE = new System.ComponentModel.CancelEventArgs();
                SpacingValidating(sender, saveE);
                if (!saveE.Cancel) this.ParameterChanged(sender);
            }
        }

        private void SpacingEnter(object sender, EventArgs e)
        {
            // Selecting all text on entry lets a new value replace the old one when typed.
            TextBox control = (TextBox)sender;
            control.SelectAll();
        }
    }
}
