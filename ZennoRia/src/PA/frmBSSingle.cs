/*
 * Maps a single phased-array beamset onto a form of spin controls and toolbar toggles, and back
 * again. Loading copies the beamset's stored values into the controls and then refreshes the
 * read-only calculated readouts. Saving copies the control values back onto a beamset. Most edits
 * go through UpdateDrawing, which saves and then requests a render. Validation copies the control
 * values into a scratch beamset built on the same piece and probe and checks that copy. A user
 * close hides the form instead of closing it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using devDept.Eyeshot;
using devDept.Graphics;
using SYTAREX.UI.Popups;
using ZennoRia.UTObjects;
using MiraRa;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using ZennoRia.UTObjects.PhasedArray3D;


namespace ZennoRia.PA
{
    public partial class frmBSSingle : BeamsetPropertiesFormCommon
    {
        /// <summary>
        /// Built in the constructor rather than declared with the other controls; its Checked state
        /// is saved to ShowSnells and restored from it.
        /// </summary>
        ToolStripButton cmdShowSnell;
        SpinSlider valRefractedAngle;
        SpinSlider valTransducerStartElement;
        SpinSlider valApertureElements;
        SuperTooltip toolTips;
        SpinSlider valFocusLength;
        SpinSlider valGateLength;
        SpinSlider valGateStart;
        SpinSlider valNearFieldMin;
        SpinSlider valUsedAperture;
        /// <summary>
        /// Holds the dB drop as text, which SaveBeamsetProperties parses with float.Parse, so its
        /// value has to be a number string like the menu items InitDBDropMenu adds.
        /// </summary>
        SpinCombo valDBDrop;
        SpinSlider valBeamSweep;
        SpinSlider valBeamSpread;
        SpinSlider valAlphaAngle;
        SpinSlider valRxStartElement;
        SpinSlider valRxElements;
        SpinSlider valRxAngle;
        SYTAREX.UI.Graphite.GroupBox grpAcquisition;
        SpinSlider valSizingCorrectionFactor;
        SpinSlider valRotaryPosition;
        SpinSlider valReflectorSize;
        SpinCombo valUsage;
        SpinSlider valGateThreshold;
        SpinSlider valGlobalGain;
        SpinSlider valGain;
        SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        ToolStripLabel cmdCollapseAcquisition;
        ToolStripLabel lblAcquisition;
        SpinMultiCombo valPresentations;
        SpinSlider valFilter1;
        SpinSlider valFilter2;
        SpinCombo valFilterType;
        protected SpinSlider valWavelet;
        SpinCombo valViewPlane;
        /// <summary>
        /// Readout only: it is written from the first rendered beam in UpdateCalculatedProperties
        /// and never saved back.
        /// </summary>
        SpinSlider valRefractedAngleReadout;
        SpinSlider valGate2Length;
        /// <summary>
        /// Adds the Snell toggle and extra toolbar buttons, then fills the menus of the combo
        /// controls.
        /// </summary>
        public frmBSSingle()
        {
            InitializeComponent();

            // These two handlers flip Checked themselves before saving, so the buttons must not
            // also toggle on click or each click would cancel out.
            cmdShowWavelets.Click += toolStripButton2_Click;
            cmdShowFocusLines.Click += cmdShowFocusLines_Clicked;

            toolbar.Items.Add(new ToolStripSeparator());
            // With CheckOnClick set, a click toggles the button first and then UpdateDrawing saves
            // the new state and re-renders.
            cmdShowSnell = new ToolStripButton("", Properties.Resources.ShowSnell, UpdateDrawing);
            cmdShowSnell.CheckOnClick = true;
            toolTips.SetToolTip(cmdShowSnell,
                "Show Snells Law\r\n" +
                "Display a visualization of snells law where the beam refracts into the piece.");
            toolbar.Items.Add(cmdShowSnell);

            // Shows the base form's A-scan, beam-mode, pressure-map and wave-visualization buttons
            // for this beamset type.
            cmdShowAScan.Visible = true;
            sepAScan.Visible = true;
            cmdBeamModeBoth.Visible = true;
            cmdBeamModeCustom.Visible = true;
            cmdShowPressureMap.Visible = true;
            cmdShowWaveVisualization.Visible = true;
            
            InitDBDropMenu();
            InitFilterMenu();
            InitUsageMenu();
            InitPresentationsMenu();

            // Each item's tag is the enum value itself, which SaveBeamsetProperties casts back to
            // BeamTreeViewPoints from ValueTag.
            foreach (var v in new BeamTreeViewPoints[] {BeamTreeViewPoints.XZPlane, BeamTreeViewPoints.XYPlane, BeamTreeViewPoints.YZPlane,BeamTreeViewPoints.BeamPlane})
            {
                valViewPlane.AddMenuItem(BeamTreeProperties.ViewPointUserString(v), v);
            }
        }


        /// <summary>
        /// The getter casts the shared _beamset field, so Beamset and _beamset name the same object
        /// throughout this form.
        /// </summary>
        public PABeamsetSingle Beamset
        {
            get { return (PABeamsetSingle)_beamset; }
            set { _beamset = value; }
        }
        /// <summary>
        /// Each dB drop value from the lookup table becomes an item whose text is the number, and
        /// clicking it copies that text into the combo.
        /// </summary>
        void InitDBDropMenu()
        {
            float[] ar = Controller.srvTableLookup.DBDropVaues.ToArray();
            foreach (float n in ar)
            {
                ToolStripItem it = valDBDrop.AddMenuItem(n.ToString());
                it.Click += DBDropItemClick;
            }
        }
        /// <summary>
        /// The first, blank item lets the usage label be left empty; each tag equals its text.
        /// </summary>
        void InitUsageMenu()
        {
            valUsage.AddMenuItem("", "");
            valUsage.AddMenuItem("Fusion", "Fusion");
            valUsage.AddMenuItem("Volumetric", "Volumetric");
            valUsage.AddMenuItem("Coupling", "Coupling");
            valUsage.AddMenuItem("TOFD", "TOFD");
            valUsage.AddMenuItem("Wall Thickness", "Wall Thickness");
        }
        /// <summary>
        /// The frequency sliders stay hidden until SetFiilterVisibility sees a filter type that
        /// needs them.
        /// </summary>
        void InitFilterMenu()
        {
            valFilterType.AddMenuItem("", "");
            valFilterType.AddMenuItem("High Pass", "High Pass");
            valFilterType.AddMenuItem("Low Pass", "Low Pass");
            valFilterType.AddMenuItem("Band Pass", "Band Pass");
            valFilter1.Visible = false;
            valFilter2.Visible = false;
        }
        void InitPresentationsMenu()
        {
            valPresentations.AddMenuItem("B-Scan", Presentations.BScan);
            valPresentations.AddMenuItem("Weld Plot", Presentations.WeldPlot);
            valPresentations.AddMenuItem("Coupling", Presentations.Coupling);
            valPresentations.AddMenuItem("TOFD", Presentations.TOFD);
        }
        /// <summary>
        /// Copies the clicked item's text into the combo and pushes it through save and render at
        /// once.
        /// </summary>
        private void DBDropItemClick(object sender, EventArgs e)
        {
            ToolStripItem it = (ToolStripItem)sender;
            valDBDrop.Value = it.Text;
            UpdateDrawing(null, null);
        }
        /// <summary>
        /// Saves the controls onto the live beamset and then renders. Any exception from either
        /// step is swallowed. If float.Parse throws on the dB drop, the fields assigned before it
        /// are already stored, the fields after it are not, and no render is requested.
        /// </summary>
        void UpdateDrawing(object sender, EventArgs e)
        {
            try
            {
                SaveBeamsetProperties();
                RequestRender();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Builds a fresh beamset on the current piece and probe, fills it from the controls, and
        /// checks it. This keeps a rejected value from being saved onto the live beamset's own
        /// fields.
        /// </summary>
        bool IsBeamsetValid()
        {
            PABeamsetSingle p = new PABeamsetSingle(Beamset.SubjectPiece, Beamset.Probe);
            SaveBeamsetProperties(p);

            return p.IsValid() && p.ValidateElements(false);
        }
        private void frmBSLinear_Load(object sender, EventArgs e)
        {
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, null);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);

            // The LAW test button is added only when next-gen tools are switched on.
            if (Controller.ShowNextGenTools)
            {
                toolbar.Items.Add("LAW",Properties.Resources.AScan,LAWTest);
            }
            cmdShowWeldRefAngle.Visible = true;
            cmdShowDimVPath.Visible = false;
            cmdShowDimSurfaceDistance.Visible = false;
            cmdShowDimBeamExitWedge.Visible = false;
            cmdShowDimBeamExitWeld.Visible = false;
            // Fits the beamset to its transducer and reloads the controls. The collapse handler
            // then toggles the acquisition group, so the form opens in the opposite state to the
            // group's initial Collapsed value.
            UpdateParameterBounds();
            cmdCollapseAcquisition_Click(null, null);
        }

        /// <summary>
        /// Opens the test window on the live beamset, owned by the controller's view, and computes
        /// it straight away.
        /// </summary>
        void LAWTest(object sender, EventArgs e)
        {
            ZennoRia.UTObjects.PhasedArray.frmLAWTest law = new ZennoRia.UTObjects.PhasedArray.frmLAWTest(Beamset);
            law.Show(Controller.View);
            law.Recalc();
        }

        /// <summary>
        /// Records an undo step for the edits unless the form is being disposed. A close by the
        /// user is cancelled and the form is only hidden, so it can be shown again with its state
        /// intact. Other close reasons proceed.
        /// </summary>
        private void frmBSLinear_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Disposing)
                Controller.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters",
                    Beamset.Label), null);

            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                Controller.Focus();
            }
        }

        /// <summary>
        /// Cancels the spin control's change when the scratch beamset built from the current values
        /// fails validation.
        /// </summary>
        private void ValidateParameters(object sender, SpinSlider.ValidationEventArgs args)
        {
            args.Cancel = !IsBeamsetValid();
        }

        /// <summary>
        /// Saves the base form's shared settings first and then this form's beamset-specific
        /// values.
        /// </summary>
        public void SaveBeamsetProperties()
        {
            base.SaveBeamsetProperties();
            SaveBeamsetProperties(Beamset);
        }
        public override void LoadBeamsetProperties()
        {
            base.LoadBeamsetProperties();
            LoadBeamsetProperties(Beamset);
        }
        /// <summary>
        /// Focus length has no meaning without a focus type, so its control is greyed out then.
        /// </summary>
        public override void UpdateFocusLength()
        {
            if (FocusType == FocusTypes.None)
                    valFocusLength.Enabled = false;
            else
                valFocusLength.Enabled = true;
        }
        void UpdateElementPreview()
        {
            this.Preview.RxElements = Beamset.RxElementUsage;
            this.Preview.TxElements = Beamset.TxElementUsage;
        }
        /// <summary>
        /// The parameter shadows the Beamset property, so the same mapping can fill either the live
        /// beamset or the scratch copy made by IsBeamsetValid.
        /// </summary>
        public void SaveBeamsetProperties(PABeamsetSingle Beamset)
        {
            Beamset.StartElement = (int)valTransducerStartElement.ValueInt;
            Beamset.ApertureElements = (int)valApertureElements.ValueInt;

            Beamset.RefractedAngle = (double)valRefractedAngle.Value;
            Beamset.FocusLength = valFocusLength.Value;
            Beamset.GateStart = valGateStart.Value;
            Beamset.GateLength = valGateLength.Value;
            Beamset.Gate2Length = valGate2Length.Value;
            Beamset.DBDrop = float.Parse(valDBDrop.Value);
            Beamset.ShowSnells = cmdShowSnell.Checked;
            _beamset.FocusTypeUnfocused = cmdUnfocused.Checked;
            _beamset.WaveletShow = cmdShowWavelets.Checked;
            Beamset.Gain = valGain.Value;
            Beamset.GlobalGain = valGlobalGain.Value;
            Beamset.GateThreshold = valGateThreshold.Value;
            Beamset.RotaryPosition = valRotaryPosition.Value;
            Beamset.ReflectorSize = valReflectorSize.Value;
            Beamset.SizingCorrectionFactor = valSizingCorrectionFactor.Value;
            Beamset.UsageLabel = valUsage.Value;
            Beamset.PresentationsLabel = (string)valPresentations.ValueTag;
            Beamset.FilterType = valFilterType.Value;
            // Maps the two sliders onto low and high cutoffs by filter type. For example, Band
            // Pass with slider 1 at 10 and slider 2 at 2 gives FilterLow 2 and FilterHigh 10.
            // Single-ended types zero the unused cutoff, and a blank type zeroes both.
            switch (Beamset.FilterType)
            {
                case "Low Pass":
                    Beamset.FilterLow = valFilter1.Value;
                    Beamset.FilterHigh = 0;
                    break;
                case "High Pass":
                    Beamset.FilterLow = 0;
                    Beamset.FilterHigh = valFilter1.Value;
                    break;
                case "Band Pass":
                    Beamset.FilterLow = valFilter2.Value;
                    Beamset.FilterHigh = valFilter1.Value;
                    break;
                default:
                    Beamset.FilterLow = 0;
                    Beamset.FilterHigh = 0;
                    break;
            }
            Beamset.BeamTreeViewPoint = (BeamTreeViewPoints)valViewPlane.ValueTag;
        }
        /// <summary>
        /// Mirrors SaveBeamsetProperties, so each saved field is loaded back into its control.
        /// </summary>
        public void LoadBeamsetProperties(PABeamsetSingle Beamset)
        {
            valTransducerStartElement.Value = Beamset.StartElement;
            valApertureElements.Value = Beamset.ApertureElements;
            valRefractedAngle.Value = (float)Beamset.RefractedAngle;
            beamStyle.CopyBeamsetToParameters(Beamset);
            valFocusLength.Value = (float)Beamset.FocusLength;
            valGateStart.Value = (float)Beamset.GateStart;
            valGateLength.Value = (float)Beamset.GateLength;
            valGate2Length.Value = (float)Beamset.Gate2Length;
            valDBDrop.Value = Beamset.DBDrop.ToString();
            valGain.Value = (float)Beamset.Gain;
            valGlobalGain.Value = (float)Beamset.GlobalGain;
            valGateThreshold.Value = (float)Beamset.GateThreshold;
            valRotaryPosition.Value = (float)Beamset.RotaryPosition;
            valReflectorSize.Value = (float)Beamset.ReflectorSize;
            valSizingCorrectionFactor.Value = (float)Beamset.SizingCorrectionFactor;
            valUsage.Value = Beamset.UsageLabel;
            cmdShowSnell.Checked = Beamset.ShowSnells;
            cmdUnfocused.Checked = _beamset.FocusTypeUnfocused;
            // Without a focus type the unfocused toggle is always hidden. Otherwise
            // unfocusedButtonAllowed decides.
            if (FocusType == FocusTypes.None)
                cmdUnfocused.Visible = false;
            else
                cmdUnfocused.Visible = unfocusedButtonAllowed;

            cmdShowWavelets.Checked = _beamset.WaveletShow;
            cmdShowPressureMap.Checked = _beamset.ShowPressureMap;
            valWavelet.Value = _beamset.WaveletStart;

            valPresentations.ValueTag = Beamset.PresentationsLabel;
            valFilterType.Value = Beamset.FilterType;
            // Inverse of the save mapping: slider 1 always carries the single cutoff or the high
            // end, and slider 2 carries the band's low end.
            switch (Beamset.FilterType)
            {
                case "Low Pass":
                    valFilter1.Value = (float)Beamset.FilterLow;
                    valFilter2.Value = 0;
                    break;
                case "High Pass":
                    valFilter1.Value = (float)Beamset.FilterHigh;
                    valFilter2.Value = 0;
                    break;
                case "Band Pass":
                    valFilter1.Value = (float)Beamset.FilterHigh;
                    valFilter2.Value = (float)Beamset.FilterLow;
                    break;
                default:
                    valFilter1.Value = 0;
                    valFilter2.Value = 0;
                    break;
            }
            // Brings slider visibility in line with the filter type just loaded.
            SetFiilterVisibility();
            valViewPlane.ValueTag = Beamset.BeamTreeViewPoint;
            // Runs last so the readouts reflect the values just loaded.
            UpdateCalculatedProperties();
        }

        /// <summary>
        /// Fills the read-only readouts from the beamset. When the beamset does not receive, the
        /// receive controls are disabled and keep whatever values they last held.
        /// </summary>
        public override void UpdateCalculatedProperties()
        {
            valAlphaAngle.Value = (float)Beamset.AlphaAngle;
            valBeamSweep.Value = (float)(Beamset.BeamSweep);
            valUsedAperture.Value = (float)Beamset.UsedAperture;
            valNearFieldMin.Value = (float)Beamset.NearField;
            valRxStartElement.Enabled = Beamset.Receiving;
            valRxElements.Enabled = Beamset.Receiving;
            valRxAngle.Enabled = Beamset.Receiving;

            if (Beamset.Receiving)
            {
                valRxStartElement.Value = Beamset.CatchElementStart;
                valRxElements.Value = Beamset.CatchElements;
                valRxAngle.Value = (float)Beamset.CatchAngle;
            }

            _beamset.BeamCropType = Beamset.BeamCropType;

            valViewPlane.Visible = Beamset.Is3DMode;
            // Values from the first rendered beam override the alpha angle, near field and receive
            // angle set above, so the order matters. With no rendered beams, the beamset's own
            // values remain.
            if (Beamset.RenderedBeams.Any())
            {
                var firstBeam = Beamset.RenderedBeams.First();
                var firstProps = new BeamTreeProperties(firstBeam, Beamset.BeamTreeViewPoint,Beamset.SubjectPiece.GetConfig());
                valRxAngle.Value = (float)firstProps.GetRXAngle();
                valNearFieldMin.Value = (float)firstProps.GetNearField();
                valAlphaAngle.Value = (float)firstProps.GetAlphaAngle();
                valRefractedAngleReadout.Value = (float)firstProps.GetRefractedAngle();
                valBeamSpread.Value = (float)firstProps.BeamSpreadDegrees(); 
            }

            UpdateElementPreview();
            // In custom velocity mode the custom beam selector view is refreshed from its model as
            // well.
            if (_beamset.VelocityModeCustom)
                _customBeamSelector.CopyModelToView();
        }
        /// <summary>
        /// Fitting runs before the load so the controls receive values already clamped to the
        /// transducer.
        /// </summary>
        public override void UpdateParameterBounds()
        {
            Beamset.FitToTransducer();
            LoadBeamsetProperties();
            valTransducerStartElement.Max = Beamset.Probe.Transducer.TotalElements;
            valApertureElements.Max = Beamset.Probe.Transducer.TotalElements;

            // This replaces the element-count maximum set just above. With 64 elements and 32
            // instrument channels, the start element may reach 64 but the aperture only 32.
            valApertureElements.Max = Controller.Document.DrawingInfo.InstrumentLawChannels;

            // Immersion probes relabel the angle control as an alpha angle. Every other wedge mode
            // labels it as a refracted angle.
            if (Beamset.Probe.WedgeMode == ProbeWedgeModes.Immersion)
            {
                valRefractedAngle.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1081 Alpha Angle");
            }
            else
            {
                valRefractedAngle.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$1079 Refracted Angle");
            }

            this.Refresh();
        }

        /// <summary>
        /// Toggles the group and resizes the form to fit: group bottom plus caption bar plus
        /// preview height plus a 40-pixel margin. Layout is suspended so the form is laid out once.
        /// </summary>
        private void cmdCollapseAcquisition_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();
            grpAcquisition.Collapsed = !grpAcquisition.Collapsed;
            cmdCollapseAcquisition.Image = grpAcquisition.Collapsed ? Properties.Resources.GroupCollapsed : Properties.Resources.GroupExpanded;
            this.Height = grpAcquisition.Bottom + ControlExtenders.CaptionBarHeight(this) + Preview.Height + 40;
            this.ResumeLayout();
        }

        /// <summary>
        /// Updates which frequency sliders show before saving, so the new type's cutoffs are
        /// stored.
        /// </summary>
        private void valFilterType_Changed(object sender, EventArgs e)
        {
            SetFiilterVisibility();
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// Flips the wavelet toggle by hand, saves, and lets the probe update its property bounds.
        /// UpdateDrawing then saves again and renders.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            cmdShowWavelets.Checked = !cmdShowWavelets.Checked;
            SaveBeamsetProperties();
            _beamset.Probe.UpdatePropertyBounds();

            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// Low and high pass use one cutoff slider, band pass uses both, and a blank or unknown
        /// type hides both.
        /// </summary>
        void SetFiilterVisibility()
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
        /// The wavelet start is written straight onto the beamset rather than through
        /// SaveBeamsetProperties, and is then saved and rendered with everything else.
        /// </summary>
        private void valWavelet_Changed(object sender, EventArgs e)
        {
            _beamset.WaveletStart = valWavelet.Value;
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// Same sequence as the wavelet toggle: flip, save, update the probe's bounds, then save
        /// again and render.
        /// </summary>
        private void cmdShowFocusLines_Clicked(object sender, EventArgs e)
        {
            cmdShowFocusLines.Checked = !cmdShowFocusLines.Checked;
            SaveBeamsetProperties();
            _beamset.Probe.UpdatePropertyBounds();
            UpdateDrawing(sender, e);
        }
    }
}
