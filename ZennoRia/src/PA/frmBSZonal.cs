/*
 * Edits a zonal phased-array beamset: a grid bound through bndsrcBeams lists the beamset's beams,
 * and the controls below it show the settings of the first selected beam. Assigning a beamset
 * through IBeamForm.Beamset subscribes to its BeamsChanged event, calls Solve when AutoSolve is
 * on, binds the grid and loads the selected beam. LoadBeamsetProperties copies the beam's
 * user-supplied values into the controls, UpdateCalculatedParameters copies its derived values,
 * and SaveBeamsetProperties writes the controls back into the beam; all three share the
 * _selectedBeam and _receiveMode fields. A null beam disables the parameter panel and hides the
 * element preview. Weld-zone changes from the weld editor refill the zone column of the grid.
 */
using ZennoRia.Controls;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.Weld;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Popups;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.PA
{
    public partial class frmBSZonal : SYTAREX.UI.TransparentMoveForm, IBeamForm
    {
        #region Private Variables

        /// <summary>
        /// Beamset being edited, assigned only through IBeamForm.Beamset. Its BeamsChanged event is
        /// subscribed while it is held, and its Beams list is the grid's data source.
        /// </summary>
        private PABeamsetZonal _beamset;

        /// <summary>
        /// Beam bound to the first selected grid row, or null when no row is selected.
        /// UpdateCalculatedProperties uses it as its target, so it must be reassigned whenever the
        /// selection changes.
        /// </summary>
        private PABeamZonal _selectedBeam;

        /// <summary>
        /// Beam colour pickers for the receive and transmit toolbars. They are built in the
        /// constructor rather than by the designer, and both use the BeamColorChanged handler.
        /// </summary>
        private SYTAREX.UI.Plastic.ToolStripColorPicker _colorRX;
        private SYTAREX.UI.Plastic.ToolStripColorPicker _colorTX;
        /// <summary>
        /// Drop-down shown by cmdRecieveMode. UpdateEditability reattaches it in manual mode and
        /// detaches it while AutoSolve is on.
        /// </summary>
        private SYTAREX.UI.Plastic.Gallery.GalleryDropDown _galleryRecieveMode;

        private System.Windows.Forms.HelpProvider theHelpProvider;
        private SYTAREX.UI.Popups.SuperTooltip toolTips;
        protected System.Windows.Forms.ContextMenuStrip contextDBDrop;
        private SYTAREX.UI.DataGridView.DataGridViewDoubleBuffered dgvBeams;
        private System.Windows.Forms.Panel pnlBeamset;
        /// <summary>
        /// Element usage preview. It shows the transmit elements and, outside pulse-echo mode, the
        /// receive elements of the selected beam.
        /// </summary>
        private ZennoRia.Controls.ElementUsageRenderer Preview;
        private System.Windows.Forms.Panel pnlList;
        private SYTAREX.UI.Plastic.PlasticToolStrip beamsToolStrip;
        private System.Windows.Forms.ToolStripButton cmdAddBeam;
        /// <summary>
        /// Binds _beamset.Beams to dgvBeams. ResetBindings(false) is called on it after any change
        /// to the list or the zones, so the rows re-read their items without rebuilding the
        /// columns.
        /// </summary>
        private System.Windows.Forms.BindingSource bndsrcBeams;
        private System.Windows.Forms.ToolStripButton cmdCloneBeam;
        private System.Windows.Forms.ToolStripButton cmdSolve;
        private System.Windows.Forms.ToolStripSplitButton cmdRemove;
        private System.Windows.Forms.ToolStripMenuItem cmdRemoveAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.ToolStripButton cmdMoveDown;
        private System.Windows.Forms.ToolStripButton cmdMoveUp;
        private System.Windows.Forms.ToolStripButton cmdBeamSolverOptions;
        private SYTAREX.UI.Graphite.SpinSlider valGateThreshold;
        private SYTAREX.UI.Graphite.SpinSlider valGlobalGain;
        private SYTAREX.UI.Graphite.SpinSlider valGain;
        private SYTAREX.UI.Graphite.SpinSlider valSizingCorrectionFactor;
        private SYTAREX.UI.Graphite.SpinCombo valUsage;
        private SYTAREX.UI.Graphite.SpinSlider valReflectorSize;
        private SYTAREX.UI.Graphite.SpinSlider valRotaryPosition;
        private SYTAREX.UI.Graphite.GroupBox rxGroup;
        private SYTAREX.UI.Plastic.PlasticToolStrip rxToolbar;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton rxVelocityShear;
        private System.Windows.Forms.ToolStripButton rxVelocityCompression;
        private SYTAREX.UI.Graphite.SpinSlider valRxTransducerStartElement;
        private SYTAREX.UI.Graphite.SpinSlider valRxFocusLength;
        private SYTAREX.UI.Graphite.SpinSlider valRxInspectionAngle;
        private SYTAREX.UI.Graphite.SpinSlider valRxUsedAperture;
        private SYTAREX.UI.Graphite.SpinSlider valRxApertureElements;
        private SYTAREX.UI.Graphite.SpinSlider valRxAlphaAngle;
        private SYTAREX.UI.Graphite.GroupBox txGroup;
        private SYTAREX.UI.Plastic.PlasticToolStrip txToolbar;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton txVelocityShear;
        private System.Windows.Forms.ToolStripButton txVelocityCompression;
        private SYTAREX.UI.Graphite.SpinSlider valTxTransducerStartElement;
        private SYTAREX.UI.Graphite.SpinSlider valTxFocusLength;
        private SYTAREX.UI.Graphite.SpinSlider valTxInspectionAngle;
        private SYTAREX.UI.Graphite.SpinSlider valTxUsedAperture;
        private SYTAREX.UI.Graphite.SpinSlider valTxApertureElements;
        private SYTAREX.UI.Graphite.SpinSlider valTxAlphaAngle;
        /// <summary>
        /// DB drop entered as text. It is filled from DBDrop.ToString() and read back with
        /// float.Parse, so its text must stay a number that float.Parse accepts.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinCombo valTxDBDrop;
        private SYTAREX.UI.Graphite.SpinSlider valTxNearField;
        private SYTAREX.UI.Graphite.SpinSlider valTxBeamSweep;
        private SYTAREX.UI.Graphite.SpinSlider valTxBeamSpread;
        protected SYTAREX.UI.Plastic.PlasticToolStrip beamToolbar;
        protected System.Windows.Forms.ToolStripButton cmdBeamsetVisible;
        protected System.Windows.Forms.ToolStripSeparator sep4;
        private System.Windows.Forms.ToolStripButton cmdShowBeamSpread;
        private System.Windows.Forms.ToolStripButton cmdShowNearField;
        protected System.Windows.Forms.ToolStripButton cmdShowElements;
        protected System.Windows.Forms.ToolStripSeparator sepSpread;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripDropDownButton cmdRecieveMode;
        private System.Windows.Forms.Panel pnlAcquisition;
        private System.Windows.Forms.ToolStripLabel toolStripSeparator1;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private SYTAREX.UI.Graphite.SpinSlider valGateStart;
        private SYTAREX.UI.Graphite.SpinSlider valGateLength;
        protected System.Windows.Forms.ContextMenuStrip contextDirection;
        private SYTAREX.UI.Graphite.SpinSlider valRxRefractedAngle;
        private System.Windows.Forms.ToolStripButton txSkipped;
        private System.Windows.Forms.ToolStripButton rxSkipped;
        private SYTAREX.UI.Graphite.SpinSlider valTxRefractedAngle;
        private SYTAREX.UI.Graphite.SpinSlider valGateOffset;
        private System.Windows.Forms.ToolStripButton cmdAutoSolve;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.DataGridViewTextBoxColumn labelDataGridViewTextBoxColumn;
        /// <summary>
        /// Zone-name combo column. SetZonesColumn rebuilds its items from the weld zones whenever
        /// those zones change.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn clmZoneName;
        private System.Windows.Forms.DataGridViewTextBoxColumn startElementLabelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn inspectionAngleLabelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn refractedAngleLabelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ApertureElementsLabel;
        private System.Windows.Forms.DataGridViewCheckBoxColumn catchLabelDataGridViewCheckBoxColumn;
        /// <summary>
        /// Filter value controls whose meaning depends on the filter type. Low Pass and High Pass
        /// use only valFilter1, while Band Pass puts the high value in valFilter1 and the low value
        /// in valFilter2.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valFilter1;
        private SYTAREX.UI.Graphite.SpinSlider valFilter2;
        private SYTAREX.UI.Graphite.SpinCombo valFilterType;
        private SYTAREX.UI.Graphite.SpinMultiCombo valPresentations;
        private SYTAREX.UI.Graphite.SpinCombo valCategory;
        private System.Windows.Forms.ToolStripButton cmdManual;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripButton cmdExportFocalLaws;
        private System.Windows.Forms.ToolStripButton cmdSolveSingle;
        /// <summary>
        /// Message panel shown with label1 whenever the beamset is missing or its
        /// SolverAllowedState is not OK.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Receive mode the form is currently showing, PulseEcho until a beam is loaded.
        /// UpdateEditability, UpdateCalculatedParameters, UpdateElementPreview and
        /// SaveBeamsetProperties all branch on it, and the save step copies it into the beam.
        /// </summary>
        private PAReceiveModes _receiveMode = PAReceiveModes.PulseEcho;

        /// <summary>
        /// Designer component container, disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Designer

        public frmBSZonal()
        {
            // Must run first, because every following line uses controls that the designer code
            // creates.
            InitializeComponent();
            // The weld editor's event keeps a reference to this form until Dispose removes the
            // handler again.
            Controller.WeldEditor.ZonesChanged += objWeldEditor_ZonesChanged;

            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, null);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);

            _colorTX = new SYTAREX.UI.Plastic.ToolStripColorPicker(BeamColorChanged);
            _colorTX.Alignment = ToolStripItemAlignment.Right;
            // Index 1 puts the picker right after the toolbar's first item, and its right
            // alignment pushes it to the toolbar's far end.
            txToolbar.Items.Insert(1, _colorTX);
            toolTips.SetToolTip(_colorTX, "$1249 Beam Color");

            _colorRX = new SYTAREX.UI.Plastic.ToolStripColorPicker(BeamColorChanged);
            _colorRX.Alignment = ToolStripItemAlignment.Right;
            rxToolbar.Items.Insert(1, _colorRX);
            toolTips.SetToolTip(_colorRX, "$1249 Beam Color");

            // Fills the zone column before any beamset is bound, so rows with zone names find
            // matching combo items.
            SetZonesColumn();
            InitDBDropMenu();
            InitFilterMenu();
            InitUsageMenu();
            InitPresentationsMenu();
            InitCategoryMenu();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Removed on every Dispose call, not only when disposing is true. Without this, the
            // editor would keep the form alive and call SetZonesColumn on a disposed grid.
            Controller.WeldEditor.ZonesChanged -= objWeldEditor_ZonesChanged;

            base.Dispose(disposing);
        }

        #endregion

        #region Providers
        private void objWeldEditor_ZonesChanged(object sender, EventArgs e)
        {
            // Reload the combo items first, then reset the bindings so existing rows are redrawn
            // against the new zone list.
            SetZonesColumn();
            bndsrcBeams.ResetBindings(false);
        }

        #endregion

        #region Beamset Events
        private void _beamset_BeamsChanged(object sender, EventArgs e)
        {
            // The beam list changed, so the rows are refreshed and the solver message is
            // recomputed for the new contents.
            bndsrcBeams.ResetBindings(false);
            UpdateSolverAllowedState();
        }

        private void UpdateSolverAllowedState()
        {
            // The panel is hidden only when a beamset exists and reports OK. A null beamset shows
            // the panel with an empty label.
            if (_beamset != null &&
                _beamset.SolverAllowedState == ZonalSolverAllowedState.OK)
            {
                panel1.Visible = false;
            }
            else
            {
                panel1.Visible = true;

                if (_beamset == null)
                {
                    label1.Text = "";
                }
                else
                {
                    string resourceID = "";
                    // Only three states have a message. Any other non-OK state leaves resourceID
                    // empty, so the panel shows with a blank label.
                    switch (_beamset.SolverAllowedState)
                    {
                       case ZonalSolverAllowedState.SimpleWeldError:
                            resourceID = "$1703 Unable to solve for simple weld";
                            break;
                        case ZonalSolverAllowedState.ProbePositionError:
                            resourceID = "$1704 Unable to solve due to current probe position/orientation";
                            break;
                        case ZonalSolverAllowedState.CustomPiece:
                            resourceID = "$2300 Cannot solve on a Custom Piece";
                            break;
                    }
                    
                    // The empty string marks a state with no message, which avoids a lookup for an
                    // empty resource.
                    if (resourceID == "")
                        label1.Text = "";
                    else
                        label1.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString(resourceID);
                }
            }
        }

        #endregion

        #region Private Methods.

        /// <summary>
        /// Occurs whenever the weld editor zones change (Simple and Advanced weld bevel).  
        /// Needs to refresh the column that has them in it.
        /// </summary>
        private void SetZonesColumn()
        {
            // Clear first so that repeated calls replace the items rather than append to them.
            clmZoneName.Items.Clear();
            // Zones are always read from AdvancedWeldBevel. An empty list leaves the column with
            // no items, and duplicate names are added once for each zone.
            List<WeldZone> zonesList = Controller.Document.SubjectPiece.AdvancedWeldBevel.Zones;
            object[] zonesArray = new object[zonesList.Count];
            for (int i = 0; i < zonesList.Count; i++)
            {
                WeldZone item = zonesList[i];
                zonesArray[i] = item.Name;
            }
            // Only the names are added, so cells in this column hold zone names, not WeldZone
            // objects.
            clmZoneName.Items.AddRange(zonesArray);
        }

        /// <summary>
        /// Get the validity of a beam
        /// </summary>
        /// <param name="beam"></param>
        /// <returns></returns>
        private bool IsBeamValid(PABeamZonal beam)
        {
            // Null returns false before anything is written to the beam.
            if (beam == null)
                return false;
            
            // Copies the current control values into the beam first, so the checks below see
            // unsaved edits. This means that checking a beam also changes it.
            SaveBeamsetProperties(beam);
           
            // Both the general validity check and the element check (called with false) must pass.
            return (beam.IsValid() && beam.ValidateElements(false));
        }
      
        /// <summary>
        /// Handles logic for a beam being null and the visibility set
        /// </summary>
        /// <param name="beam"></param>
        /// <returns></returns>
        private bool DisableBeamParams(PABeamZonal beam)
        {
            // Returns true for a null beam so callers can return at once. Load, save, calculated
            // update and preview all start with this call, so a null beam leaves the controls
            // disabled and untouched.
            if (beam == null)
            {
                pnlBeamset.Enabled = false;
                Preview.Visible = false;
                return true;
            }
            else
            {
                pnlBeamset.Enabled = true;
                Preview.Visible = true;
                return false;
            }
        }
        
        /// <summary>
        /// Based on the selection, bind the beam defining parameters to the beamset
        /// </summary>
        private void ApplyBeamsetSelection()
        {
            // Only the first selected row is used, even if more than one row is selected.
            if (dgvBeams.SelectedRows.Count > 0)
            {
                // The grid is bound to _beamset.Beams, so each row's bound item is a PABeamZonal.
                PABeamZonal beam = (PABeamZonal)dgvBeams.SelectedRows[0].DataBoundItem;
                _selectedBeam = beam;
                // Load the user-supplied values first, then the derived ones, which also updates
                // the element preview.
                LoadBeamsetProperties(_selectedBeam);
                UpdateCalculatedParameters(_selectedBeam);
            }
            else
            {
                _selectedBeam = null;
                DisableBeamParams(null);
            }
            // Runs for both branches. With no selection every beam is ghosted, and the caller must
            // have assigned _beamset because this loops over its beams.
            ApplyBeamSelection(_selectedBeam);
        }

        /// <summary>
        /// Taken from the ApplyBeamsetSelection, handles the ghosting and rendering of beams
        /// </summary>
        /// <param name="beamToSelect"></param>
        private void ApplyBeamSelection(PABeamZonal beamToSelect)
        {
            // Clears ghosting first. The loop below then sets Ghosted on every beam again.
            ResetBeamSelection();

            // Compared by reference. With three beams and the second one selected, the first and
            // third are ghosted and the second is not.
            foreach (PABeamZonal beam in _beamset.Beams)
                beam.Ghosted = (beam != beamToSelect);

            // Called with null arguments because it has an event-handler signature.
            UpdateDrawing(null, null);
        }

        /// <summary>
        /// Reset ghosted state for all beams, after we move to a new beamset
        /// </summary>
        private void ResetBeamSelection()
        {
            // Returns early so it can be called before any beamset is assigned.
            if (_beamset == null)
                return;
            foreach (PABeamZonal beam in _beamset.Beams)
                beam.Ghosted = false;
        }

        /// <summary>
        /// Removes all beams from the beam set
        /// </summary>
        public void RemoveAllBeams()
        {
            if (_beamset == null)
                return;
            // Clears the beamset's own list, then resets the binding so the grid drops its rows.
            _beamset.Beams.Clear();
            bndsrcBeams.ResetBindings(false);
        }

        /// <summary>
        /// Changes the selected row in the beam list based on selectedBeam
        /// </summary>
        /// <param name="selectedBeam"></param>
        private void UdpateSelection(PABeamZonal selectedBeam)
        {
            // Matches rows by reference to their bound beam. Only the matching row is set to
            // selected, and no other row is cleared here.
            foreach (DataGridViewRow row in dgvBeams.Rows)
            {
                if (row.DataBoundItem == selectedBeam)
                {
                    row.Selected = true;
                }
            }
        }
        
        /// <summary>
        /// Change the UI based on settings of AutoSolve and non-RemapComplete setups
        /// </summary>
        private void UpdateEditability()
        {
            // Reads _beamset without a null check, so it may only be called after a beamset has
            // been assigned.
            if (_beamset.AutoSolve)
            {
                // With AutoSolve on, every list-editing command is disabled.
                cmdSolve.Enabled = false;
                cmdAddBeam.Enabled = false;
                cmdCloneBeam.Enabled = false;
                cmdRemove.Enabled = false;
                cmdMoveUp.Enabled = false;
                cmdMoveDown.Enabled = false;
                // Detaching the drop-down stops the receive mode from being changed while
                // AutoSolve is on.
                cmdRecieveMode.DropDown = null;
                // Under AutoSolve every parameter control, including both receive controls,
                // switches to AlwaysSpin.
                valTxApertureElements.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valTxInspectionAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valGateOffset.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valGateLength.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valRxApertureElements.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valRxInspectionAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valGain.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valGlobalGain.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valGateThreshold.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valReflectorSize.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valSizingCorrectionFactor.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valRotaryPosition.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valFilter1.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valFilter2.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                valTxDBDrop.DisplayMode = SpinComboDisplayModes.AlwaysSpin;
                valFilterType.DisplayMode = SpinComboDisplayModes.AlwaysSpin;
                valUsage.DisplayMode = SpinComboDisplayModes.AlwaysSpin;
                valPresentations.DisplayMode = SpinComboDisplayModes.AlwaysSpin;
                valCategory.DisplayMode = SpinComboDisplayModes.AlwaysSpin;
            }
            else
            {
                cmdSolve.Enabled = true;
                cmdAddBeam.Enabled = true;
                cmdCloneBeam.Enabled = true;
                cmdRemove.Enabled = true; 
                cmdMoveUp.Enabled = true; 
                cmdMoveDown.Enabled = true; 
                cmdRecieveMode.DropDown = _galleryRecieveMode;
                valTxApertureElements.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valTxInspectionAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valGateOffset.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valGateLength.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valGain.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valGlobalGain.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valGateThreshold.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valReflectorSize.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valSizingCorrectionFactor.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                valRotaryPosition.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                // The two filter sliders use StandardLeft in manual mode, unlike the other
                // sliders.
                valFilter1.DisplayMode = SpinSlider.SpinSliderDisplayModes.StandardLeft;
                valFilter2.DisplayMode = SpinSlider.SpinSliderDisplayModes.StandardLeft;
                valTxDBDrop.DisplayMode = SpinComboDisplayModes.Standard;
                valFilterType.DisplayMode = SpinComboDisplayModes.Standard;
                valUsage.DisplayMode = SpinComboDisplayModes.Standard;
                valPresentations.DisplayMode = SpinComboDisplayModes.Standard;
                valCategory.DisplayMode = SpinComboDisplayModes.Standard;

                // In manual mode the two receive controls depend on the receive mode. Pulse echo
                // sets both to AlwaysSpin, manual pitch-catch sets both to Standard, and the two
                // automatic pitch-catch modes set aperture to Standard and angle to AlwaysSpin.
                // Any other mode leaves both unchanged.
                switch (_receiveMode)
                {
                    case PAReceiveModes.PulseEcho:
                        valRxApertureElements.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                        valRxInspectionAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                        break;
                    case PAReceiveModes.PitchCatchManual:
                        valRxApertureElements.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                        valRxInspectionAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                        break;
                    case PAReceiveModes.PitchCatchAuto:
                    case PAReceiveModes.PitchCatchAutoModeConverted:
                        valRxApertureElements.DisplayMode = SpinSlider.SpinSliderDisplayModes.Standard;
                        valRxInspectionAngle.DisplayMode = SpinSlider.SpinSliderDisplayModes.AlwaysSpin;
                        break;
                }
            }
        }
        #endregion

        #region IBeamForm Members
        PABeamset IBeamForm.Beamset
        {
            get
            {
                return _beamset;
            }
            set
            {
                // Unsubscribe from the previous beamset so its changes no longer refresh this
                // form.
                if (_beamset != null)
                    _beamset.BeamsChanged -= _beamset_BeamsChanged;
                // The value must be a non-null PABeamsetZonal. Any other beamset type makes the
                // cast throw InvalidCastException, and null fails at the subscription on the next
                // line.
                _beamset = (PABeamsetZonal)value;
                _beamset.BeamsChanged += _beamset_BeamsChanged;
                // The two toolbar buttons always show opposite states of AutoSolve.
                cmdAutoSolve.Checked = _beamset.AutoSolve;
                cmdManual.Checked = !_beamset.AutoSolve;

                // Solve runs before the list is bound, so the grid shows the solved beams.
                if (_beamset.AutoSolve)
                    Solve();

                // Binding comes before ApplyBeamsetSelection because that method reads the
                // selection from the grid.
                bndsrcBeams.DataSource = _beamset.Beams;
                dgvBeams.DataSource = bndsrcBeams;
                ApplyBeamsetSelection();
            }
        }

        /// <summary>
        /// Exposes the control's way to request the drawing re-render
        /// </summary>
        public void RequestRender()
        {
            Controller.RequestRender();
            // Because you can manually edit the parameters, also request an update to the parameter display.
            UpdateCalculatedProperties();
        }

        /// <summary>
        /// Reloads the UI from the beam currently selected in the beam list
        /// </summary>
        public virtual void LoadBeamsetProperties()
        {
            // Re-reads the grid selection, updates _selectedBeam and reloads both the input and
            // the derived values.
            ApplyBeamsetSelection();
        }

        /// <summary>
        /// I need to expose an overload so the BeamSetDockWnd can write the whole beamset
        /// parameters to the selected beam.
        /// </summary>
        public virtual void UpdateCalculatedProperties()
        {
            // Uses _selectedBeam. If no beam is selected, the parameter panel is disabled.
            UpdateCalculatedParameters(_selectedBeam);
        }

        /// <summary>
        /// This method writes the calculated parameters of a beam to the display
        /// This method only writes the calculated parameters (those that are not directly supplied by the user)
        /// It does this for the currently selected beam.
        /// This is useful after a beam is defined by a 3 point manipulator and we want 
        /// to receive all of the updated calulated values.
        /// </summary>
        /// <param name="beam"></param>
        public virtual void UpdateCalculatedParameters(PABeamZonal beam)
        {
            if (DisableBeamParams(beam))
                return;

            // The transmit velocity buttons are always refreshed, even when the transmit side is
            // not valid.
            txVelocityShear.Checked = (beam.VelocityMode == VelocityModes.Shear) ? true : false;
            txVelocityCompression.Checked = (beam.VelocityMode == VelocityModes.Compression) ? true : false;
            // An invalid transmit side shows zeros for all derived values except UsedAperture,
            // which is shown in both branches.
            if (beam.TxValid)
            {
                valTxAlphaAngle.Value = (float)beam.AlphaAngle;
                valTxBeamSweep.Value = (float)beam.BeamSweep;
                valTxUsedAperture.Value = (float)beam.UsedAperture;
                valTxNearField.Value = (float)beam.NearField;
                valTxBeamSpread.Value = (float)beam.BeamSpreadPiece;
                valTxRefractedAngle.Value = (float)beam.RefractedAngle;
                valTxTransducerStartElement.Value = (float)beam.StartElement;
                valGateStart.Value = (float)beam.GateStart;
                valTxFocusLength.Value = (float)beam.FocusLength;
            }
            else
            {
                valTxAlphaAngle.Value = 0f;
                valTxBeamSweep.Value = 0f;
                valTxUsedAperture.Value = (float)beam.UsedAperture;
                valTxNearField.Value = 0f;
                valTxBeamSpread.Value = 0f;
                valTxRefractedAngle.Value = 0f;
                valTxTransducerStartElement.Value = 0f;
                valGateStart.Value = 0f;
                valTxFocusLength.Value = 0f;
            }

            // The receive side is filled from beam.Rx, or zeros when it is not valid. The switch
            // below can then overwrite these values.
            if (beam.RxValid)
            {
                valRxAlphaAngle.Value = (float)beam.Rx.AlphaAngle;
                valRxUsedAperture.Value = (float)beam.Rx.UsedAperture;
                valRxRefractedAngle.Value = (float)beam.Rx.RefractedAngle;
                valRxTransducerStartElement.Value = (float)beam.Rx.StartElement;
                valRxFocusLength.Value = (float)beam.Rx.FocusLength;
            }
            else
            {
                valRxAlphaAngle.Value = 0f;
                valRxUsedAperture.Value = 0f;
                valRxRefractedAngle.Value = 0f;
                valRxTransducerStartElement.Value = 0f;
                valRxFocusLength.Value = 0f;
            }

            // Refreshed before the receive-mode switch. The preview reads _receiveMode and the
            // validity flags, not these controls.
            UpdateElementPreview(beam);

            // Branches on the form's _receiveMode, not on beam.ReceiveMode. Manual pitch-catch has
            // no case, so it keeps the receive values set above and leaves the receive velocity
            // and skip buttons unchanged.
            switch(_receiveMode)
            {
                case PAReceiveModes.PulseEcho:
                    // In pulse echo the receive controls mirror the transmit side: the velocity
                    // buttons, the skip check and the values all come from the transmit
                    // properties.
                    rxVelocityShear.Checked = (beam.VelocityMode == VelocityModes.Shear) ? true : false;
                    rxVelocityCompression.Checked = (beam.VelocityMode == VelocityModes.Compression) ? true : false;
                    rxSkipped.Checked = beam.TxSkipped;

                    // The values from beam.Rx set above are replaced by the transmit values. If
                    // the transmit side is invalid, aperture elements, inspection angle and focus
                    // length are still copied and the rest become zero.
                    if (beam.TxValid)
                    {
                        valRxTransducerStartElement.Value = (float)beam.StartElement;
                        valRxApertureElements.Value = (float)beam.ApertureElements;
                        valRxInspectionAngle.Value = (float)beam.TxInspectionAngle;
                        valRxFocusLength.Value = (float)beam.FocusLength;
                        valRxRefractedAngle.Value = (float)beam.RefractedAngle;
                        valRxAlphaAngle.Value = (float)beam.AlphaAngle;
                        valRxUsedAperture.Value = (float)beam.UsedAperture;
                        valRxFocusLength.Value = (float)beam.FocusLength;
                    }
                    else
                    {
                        valRxTransducerStartElement.Value = 0f;
                        valRxApertureElements.Value = (float)beam.ApertureElements;
                        valRxInspectionAngle.Value = (float)beam.TxInspectionAngle;
                        valRxFocusLength.Value = 0f;
                        valRxRefractedAngle.Value = 0f;
                        valRxAlphaAngle.Value = 0f;
                        valRxUsedAperture.Value = 0f;
                        valRxFocusLength.Value = (float)beam.FocusLength;
                    } 
                    break;
                case PAReceiveModes.PitchCatchAuto:
                case PAReceiveModes.PitchCatchAutoModeConverted:
                    // In the automatic pitch-catch modes, velocity comes from beam.Rx, and the
                    // skip check is set to the inverse of TxSkipped.
                    rxVelocityShear.Checked = (beam.Rx.VelocityMode == VelocityModes.Shear) ? true : false;
                    rxVelocityCompression.Checked = (beam.Rx.VelocityMode == VelocityModes.Compression) ? true : false;
                    rxSkipped.Checked = !beam.TxSkipped;

                    // Only the receive inspection angle is refreshed here. It shows zero when the
                    // receive side is invalid.
                    if (beam.RxValid)
                    {
                        valRxInspectionAngle.Value = (float)beam.RxInspectionAngle;
                    }
                    else
                    {
                        valRxInspectionAngle.Value = 0f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Write all the UI parameters for a beam.  Note that this should be extended
        /// by the SPS class (really need to break this class out)
        /// </summary>
        /// <param name="beam"></param>
        public void LoadBeamsetProperties(PABeamZonal beam)
        {
            // Null disables the panel and leaves every control unchanged.
            if (DisableBeamParams(beam))
                return;

            cmdBeamsetVisible.Checked = beam.DisplayOnDrawing;
            cmdShowNearField.Checked = beam.ShowNearField;
            cmdShowBeamSpread.Checked = beam.ShowBeamSpread;
            cmdShowElements.Checked = beam.ShowElements;

            // Set before UpdateEditability, which is called at the end and branches on the form's
            // receive mode.
            SetReceiveMode(beam.ReceiveMode);

            // Values are narrowed from double to float for the controls and widened again on save,
            // so they may not come back exactly. A Gain of 0.1 returns as about 0.10000000149.
            valGain.Value = (float)beam.Gain;
            valGlobalGain.Value = (float)beam.GlobalGain;
            valGateThreshold.Value = (float)beam.GateThreshold;
            valRotaryPosition.Value = (float)beam.RotaryPosition;
            valReflectorSize.Value = (float)beam.ReflectorSize;
            valSizingCorrectionFactor.Value = (float)beam.SizingCorrectionFactor;
            valUsage.Value = beam.UsageLabel;
            valPresentations.ValueTag = beam.PresentationsLabel;
            valCategory.Value = beam.CategoryLabel;
            valFilterType.Value = beam.FilterType;

            // Filter type strings must match these labels exactly. For Band Pass with FilterHigh
            // 10 and FilterLow 1, valFilter1 shows 10 and valFilter2 shows 1. Unknown types show
            // zero in both controls.
            switch(beam.FilterType)
            {
                case "Low Pass":
                    valFilter1.Value = (float)beam.FilterLow;
                    valFilter2.Value = 0f;
                    break;
                case "High Pass":
                    valFilter1.Value = (float)beam.FilterHigh;
                    valFilter2.Value = 0f;
                    break;
                case "Band Pass":
                    valFilter1.Value = (float)beam.FilterHigh;
                    valFilter2.Value = (float)beam.FilterLow;
                    break;

                default:
                    valFilter1.Value = 0f;
                    valFilter2.Value = 0f;
                    break;
            }
            // Called after the filter values are set so that only the controls that fit the type
            // stay visible.
            SetFiilterVisibility();
           
            txSkipped.Checked = beam.TxSkipped;
            txVelocityShear.Checked = (beam.VelocityMode == VelocityModes.Shear) ? true : false;
            txVelocityCompression.Checked = (beam.VelocityMode == VelocityModes.Compression) ? true : false;
            valTxTransducerStartElement.Value = (float)beam.StartElement;
            valTxApertureElements.Value = (float)beam.ApertureElements;
            valTxInspectionAngle.Value = (float)beam.TxInspectionAngle;
            valTxFocusLength.Value = (float)beam.FocusLength;
            valGateOffset.Value = (float)beam.GateOffset;
            valGateLength.Value = (float)beam.GateLength;
            // Formatted with the current culture, matching the float.Parse in
            // SaveBeamsetProperties, so a DBDrop of 6 round-trips as "6".
            valTxDBDrop.Value = beam.DBDrop.ToString();
            _colorTX.Color = beam.BeamLineColor;

            rxSkipped.Checked = beam.RxSkipped;
            // The receive velocity is first taken from beam.Rx. Outside SPS it is overwritten
            // below by the transmit velocity.
            rxVelocityShear.Checked = (beam.Rx.VelocityMode == VelocityModes.Shear) ? true : false;
            rxVelocityCompression.Checked = (beam.Rx.VelocityMode == VelocityModes.Compression) ? true : false;
            valRxTransducerStartElement.Value = (float)beam.Rx.StartElement;
            valRxApertureElements.Value = (float)beam.Rx.ApertureElements;
            valRxInspectionAngle.Value = (float)beam.RxInspectionAngle;
            valRxFocusLength.Value = (float)beam.Rx.FocusLength;
            _colorRX.Color = beam.Rx.BeamLineColor;

            // Outside SPS the receive velocity buttons mirror the transmit velocity, which matches
            // the forced copy in SaveBeamsetProperties.
            if (!Controller.MODULE_SPS)
            {
                rxVelocityShear.Checked = (beam.VelocityMode == VelocityModes.Shear) ? true : false;
                rxVelocityCompression.Checked = (beam.VelocityMode == VelocityModes.Compression) ? true : false;
            }

            // Runs last so it sees the receive mode and AutoSolve state that apply to this beam.
            UpdateEditability();
        }

        /// <summary>
        /// This updates only the element preview
        /// </summary>
        /// <param name="beam"></param>
        private void UpdateElementPreview(PABeamZonal beam)
        {
            if (DisableBeamParams(beam))
                return;

            // An empty array is used instead of null, so the preview still gets an array when a
            // side is invalid.
            if (beam.TxValid)
                Preview.TxElements = beam.TxElementUsage;
            else
                Preview.TxElements = new bool[0];

            // Receive elements appear only outside pulse echo and only when the receive side is
            // valid. They are read from beam.Rx.TxElementUsage.
            if ((_receiveMode != PAReceiveModes.PulseEcho) && beam.RxValid)
                Preview.RxElements = beam.Rx.TxElementUsage;
            else
                Preview.RxElements = new bool[0];
        }

        /// <summary>
        /// This method reads the required data from the UI and writes it to the selected beamset.
        /// It does NOT write the calculated values.
        /// Note that this should be extended by the SPS class (need to break this apart)
        /// </summary>
        public virtual void SaveBeamsetProperties(PABeamZonal beam)
        {
            if (DisableBeamParams(beam))
                return;

            // Writes only user-supplied values. Start element, focus length and the other derived
            // values are left to the beam.
            beam.DisplayOnDrawing = cmdBeamsetVisible.Checked;
            beam.ShowNearField = cmdShowNearField.Checked;
            beam.ShowBeamSpread = cmdShowBeamSpread.Checked;
            beam.ShowElements = cmdShowElements.Checked;


            beam.ReceiveMode = _receiveMode;

            // IgnoreWeld is true only in pulse-echo mode and false in every pitch-catch mode.
            beam.IgnoreWeld = (_receiveMode == PAReceiveModes.PulseEcho) ? true : false;

            beam.Gain = (double)valGain.Value;
            beam.GlobalGain = (double)valGlobalGain.Value;
            beam.GateThreshold = (double)valGateThreshold.Value;
            beam.RotaryPosition = (double)valRotaryPosition.Value;
            beam.ReflectorSize = (double)valReflectorSize.Value;
            beam.SizingCorrectionFactor = (double)valSizingCorrectionFactor.Value;
            beam.UsageLabel = valUsage.Value;
            beam.PresentationsLabel = valPresentations.ValueTag;
            beam.CategoryLabel = valCategory.Value;
            beam.FilterType = valFilterType.Value;
            // The inverse of the mapping used on load. For Band Pass, valFilter2 becomes FilterLow
            // and valFilter1 becomes FilterHigh. For Low Pass or High Pass the unused bound is set
            // to zero, and unknown types zero both bounds.
            switch (beam.FilterType)
            {
                case "Low Pass":
                    beam.FilterLow = valFilter1.Value;
                    beam.FilterHigh = 0.0;
                    break;
                case "High Pass":
                    beam.FilterLow = 0.0;
                    beam.FilterHigh = valFilter1.Value;
                    break;
                case "Band Pass":
                    beam.FilterLow = valFilter2.Value;
                    beam.FilterHigh = valFilter1.Value;
                    break;

                default:
                    beam.FilterLow = 0.0;
                    beam.FilterHigh = 0.0;
                    break;
            }

            beam.TxSkipped = txSkipped.Checked;
            // If neither velocity button is checked, the mode falls to Compression.
            beam.VelocityMode = (txVelocityShear.Checked) ? VelocityModes.Shear : VelocityModes.Compression;
            // Aperture counts are read as integers through ValueInt, while angles and gate values
            // are read as floats and widened to double.
            beam.ApertureElements = valTxApertureElements.ValueInt;
            beam.TxInspectionAngle = (double)valTxInspectionAngle.Value;

            beam.GateOffset = (double)valGateOffset.Value;
            beam.GateLength = valGateLength.Value;
            // Fails with FormatException if the combo text is not a number float.Parse accepts in
            // the current culture.
            beam.DBDrop = float.Parse(valTxDBDrop.Value);
            beam.BeamLineColor = _colorTX.Color;

            beam.RxSkipped = rxSkipped.Checked;
            // Set from the receive buttons first. The block below can then replace it with the
            // transmit velocity.
            beam.Rx.VelocityMode = (rxVelocityShear.Checked) ? VelocityModes.Shear : VelocityModes.Compression;
            beam.Rx.ApertureElements = valRxApertureElements.ValueInt;
            beam.RxInspectionAngle = (double)valRxInspectionAngle.Value;
            beam.Rx.BeamLineColor = _colorRX.Color;

            //Force Rx velocity mode to be equal to the Tx if not SPS.
            if (!Controller.MODULE_SPS)
            {
                // Runs after the receive velocity is set above, so outside SPS it always
                // overwrites that value.
                beam.Rx.VelocityMode = beam.VelocityMode;
            }
        }
        #endregion
    }
}
