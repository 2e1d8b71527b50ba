/*
 * Edits a UTProbe held by the base form: its beam display, crop, gate, wedge, filter and
 * acquisition settings. Data moves two ways. CopyProbeModelToUI fills the controls from the probe
 * and CopyUIToProbeModel writes them back, while most toolbar and menu handlers change the probe
 * directly, refresh every control from it and then request a render. UpdateDialogState enables or
 * disables controls for the transmission mode, resizes the wedge group for the wedge mode and sets
 * the form height from the acquisition group. Setup runs in order: InitializeComponent, then the
 * menu fills, then load attaches the gate and wedge galleries.
 */
namespace ZennoRia.UT
{
    using ZennoRia.AScan;
    using ZennoRia.UTObjects.Traditional;
    using MiraRa;
    using SYTAREX.Services;
    using SYTAREX.UI;
    using SYTAREX.UI.Graphite;
    using SYTAREX.UI.Services;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Adds the beam toolbar, the shared crop slider, the filter and acquisition controls and the
    /// instrument ID to the base probe form. Members used here but not declared here, such as
    /// _Probe, GateType, RequestRender, UpdateDrawing, Controller, groupBeam, grpWedge and panel1,
    /// come from UTBaseProbePropertiesForm.
    /// </summary>
    public class UTProbePropertiesForm : UTBaseProbePropertiesForm
    {
        /// <summary>
        /// Remembers which image id each toolbar item currently shows, so SetImage can skip items
        /// that already show it. An item managed through SetImage must not have its Image set
        /// directly afterwards, or the stored id no longer matches what is shown.
        /// </summary>
        Dictionary<ToolStripItem, string> setImageDict = new Dictionary<ToolStripItem, string>();

        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The first call for an item always assigns the image. Later calls assign only when imgId
        /// differs, so the id, not the Image object, decides whether anything changes.
        /// </summary>
        void SetImage(ToolStripItem ctl, string imgId, Image image)
        {
            // Example: two calls on cmdCropMode with "Ruler" assign the image once. A later call
            // with "Time" assigns again, and a return to "Ruler" assigns a third time.
            if (!setImageDict.ContainsKey(ctl) || setImageDict[ctl] != imgId)
                ctl.Image = image;
            // The id is stored even when nothing was assigned, so the dictionary always holds the
            // last requested id for each item.
            setImageDict[ctl] = imgId;
        }

        /// <summary>
        /// The menus are filled after InitializeComponent because they add items to controls
        /// created there.
        /// </summary>
        public UTProbePropertiesForm()
        {
            this.InitializeComponent();
            // InitFilterMenu also hides both filter sliders. They reappear only when
            // SetFiilterVisibility sees a filter type.
            this.InitFilterMenu();
            this.InitUsageMenu();
            this.InitPresentationsMenu();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base load logic runs before the gate dropdown below is replaced.
            base.OnLoad(e);

            // The gate gallery is built on load rather than in the designer because its items call
            // back into OnGateClicked.
            this.cmdChooseGate.DropDown = GalleryConstructor.GateGallery(OnGateClicked);
        }

        /// <summary>
        /// The sender is ignored. Only the gallery key decides the gate.
        /// </summary>
        void OnGateClicked(object sender, string key)
        {
            // Keys that don't parse as a GateTypes value are ignored.
            if (Enum.TryParse(key, out GateTypes gateType))
                OnGateChanged(gateType);
        }

        /// <summary>
        /// GateType is set first so both copies below see the new gate. The model is read into the
        /// UI and then written back, so the two agree before rendering.
        /// </summary>
        void OnGateChanged(GateTypes GateTypeIn)
        {
            GateType = GateTypeIn;
            // cmdChooseGate.DropDown is the gallery attached in OnLoad, so this handler depends on
            // OnLoad having run.
            cmdChooseGate.DropDown.Close();
            // The override below picks the D, H or N icon from the GateType just set.
            UpdateGateButton();
            CopyModelToUI();
            CopyUIToModel();
            RequestRender();
        }

        public override void CopyModelToUI()
        {
            // Reads Probe.Transducer, so a probe must be attached. The instrument ID is handled
            // only in this pair of overrides, not in CopyProbeModelToUI or CopyUIToProbeModel.
            valInstrumentID.Value = Probe.Transducer.InstrumentID;
            base.CopyModelToUI();
        }

        public override void CopyUIToModel()
        {
            // ValueInt gives the slider as an integer. The slider is set up with format "0", Min 1
            // and Max 10.
            Probe.Transducer.InstrumentID = valInstrumentID.ValueInt;
            base.CopyUIToModel();
        }

        protected override void UpdateGateButton()
        {
            // Any GateType other than Depth or HalfPath shows the GateN icon. Image is set
            // directly because cmdChooseGate is not tracked by SetImage.
            if (GateType == GateTypes.Depth)
                cmdChooseGate.Image = Properties.Resources.GateD;
            else if (GateType == GateTypes.HalfPath)
                cmdChooseGate.Image = Properties.Resources.GateH;
            else
                cmdChooseGate.Image = Properties.Resources.GateN;
        }

        /// <summary>
        /// Each crop type sets caption, unit and Max before Value, so the value is never applied
        /// against the previous mode's range. Ranges: skips 0–8 as integers, distances 0–300 mm,
        /// times 0–100 µs, signal 0–100 %. Distance, DistanceFromWedge and DepthFromInterface share
        /// BeamCropDistance, and Time and TimeFromWedge share BeamCropTime, so switching between
        /// those keeps the value. An unlisted crop type leaves the slider unchanged.
        /// </summary>
        private void UpdateCropState()
        {
            if (Probe.BeamCropType == BeamCropTypes.Skips)
            {
                // The icon ids are the resource names, so a refresh that keeps the same crop type
                // does not reassign the image.
                SetImage(cmdCropMode, "HalfSkip", Properties.Resources.HalfSkip);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1990 Skips"));
                valCrop.UnitMode = UnitModes.Int;
                valCrop.Max = 8;
                valCrop.Value = Probe.Skips;
            }
            else if (Probe.BeamCropType == BeamCropTypes.Distance)
            {
                SetImage(cmdCropMode, "Ruler", Properties.Resources.Ruler);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1991 Distance"));
                valCrop.UnitMode = UnitModes.mm;
                valCrop.Max = 300;
                valCrop.Value = Probe.BeamCropDistance;
            }
            else if (Probe.BeamCropType == BeamCropTypes.Time)
            {
                SetImage(cmdCropMode, "Time", Properties.Resources.Time);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1992 Time"));
                valCrop.UnitMode = UnitModes.us;
                valCrop.Max = 100;
                valCrop.Value = Probe.BeamCropTime;
            }
            else if (Probe.BeamCropType == BeamCropTypes.Signal)
            {
                SetImage(cmdCropMode, "AScanDisplayModeAttenuation", Properties.Resources.AScanDisplayModeAttenuation);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1993 Signal"));
                valCrop.UnitMode = UnitModes.Per;
                valCrop.Max = 100;
                valCrop.Value = Probe.BeamCropSignal;
            }
            else if (Probe.BeamCropType == BeamCropTypes.DistanceFromWedge)
            {
                // This reuses the Distance caption, so only the icon tells it apart from the plain
                // Distance crop.
                SetImage(cmdCropMode, "distanceFromWedge", Properties.Resources.distanceFromWedge);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1991 Distance"));
                valCrop.UnitMode = UnitModes.mm;
                valCrop.Max = 300;
                valCrop.Value = Probe.BeamCropDistance;
            }
            else if (Probe.BeamCropType == BeamCropTypes.DepthDistanceFromWedge)
            {
                // The caption says Depth, but the value is read from and written to
                // BeamCropDistance, the same field that Distance and DistanceFromWedge use.
                SetImage(cmdCropMode, "depthFromWedge", Properties.Resources.depthFromWedge);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$2303 Depth"));
                valCrop.UnitMode = UnitModes.mm;
                valCrop.Max = 300;
                valCrop.Value = Probe.BeamCropDistance;
            }
            else if (Probe.BeamCropType == BeamCropTypes.TimeFromWedge)
            {
                // This shares the Time caption and the BeamCropTime field with the plain Time
                // crop, and differs only in its icon.
                SetImage(cmdCropMode, "timeFromWedge", Properties.Resources.timeFromWedge);
                valCrop.Text = string.Format("{0} {1}", StaticLocalization.GetLocalizedString("$1989 Crop"), StaticLocalization.GetLocalizedString("$1992 Time"));
                valCrop.UnitMode = UnitModes.us;
                valCrop.Max = 100;
                valCrop.Value = Probe.BeamCropTime;
            }
        }

        private void frmUTProbe_Load(object sender, EventArgs e)
        {
            // The gallery items call ProbeWedgeModeSelected with the chosen mode's name as the
            // key.
            this.cmdWedgeMode.DropDown = GalleryConstructor.WedgeModeGallery(this.ProbeWedgeModeSelected);

            // UpdateCalculatedParameters ends in CopyProbeModelToUI, so this gives the controls
            // their first fill from the probe.
            this.UpdateCalculatedParameters();
            this.cmdWedgeMode.Visible = true;
            this.lblWedgeMode.Visible = true;

            // The designer leaves the acquisition group expanded, and this toggle runs once at
            // load, so the form opens with it collapsed. The handler ignores sender and args, so
            // nulls are accepted.
            cmdCollapseAcquisition_Click(null, null);
        }

        /// <summary>
        /// Keep the filter strings identical to InitFilterMenu and to the switches in
        /// CopyProbeModelToUI and SetFiilterVisibility. Low and High Pass store valFilter1 in one
        /// bound and zero the other. Band Pass stores valFilter2 as FilterLow and valFilter1 as
        /// FilterHigh, e.g. 2.0 and 10.0 give 2 to 10 MHz. The empty entry, or any other text,
        /// zeroes both.
        /// </summary>
        public override void CopyUIToProbeModel(UTProbe Probe)
        {
            // The base copies its own controls first. The lines below add the beam toolbar flags,
            // acquisition values and filter bounds, and beamStyle1 writes its parameters last.
            base.CopyUIToProbeModel(Probe);

            Probe.ShowNearField = this.cmdShowNearField.Checked;
            Probe.ShowBeamSpread = this.cmdShowBeamSpread.Checked;
            Probe.ShowParallelBeamSpread = this.cmdShowParallelBeamSpread.Checked;
            // this.VelocityMode and this.TransmissionMode read the form's own probe, not the Probe
            // parameter, so for a different probe these two values come from the form's probe.
            Probe.VelocityMode = this.VelocityMode;
            Probe.ShowSurfaceDistance = this.cmdShowSurfaceDistance.Checked;
            Probe.ShowVPathDistance = this.cmdShowVPathDistance.Checked;
            Probe.ShowSnells = this.cmdShowShells.Checked;
            Probe.TransmissionMode = this.TransmissionMode;

            // GateStart and GateLength go across unconverted, while the reverse copy casts the
            // other numeric model fields to float.
            Probe.GateStart = this.valGateStart.Value;
            Probe.GateLength = this.valGateLength.Value;
            Probe.Gain = this.valGain.Value;
            Probe.GlobalGain = this.valGlobalGain.Value;
            Probe.GateThreshold = this.valGateThreshold.Value;
            Probe.RotaryPosition = this.valRotaryPosition.Value;
            Probe.ReflectorSize = this.valReflectorSize.Value;
            Probe.SizingCorrectionFactor = this.valSizingCorrectionFactor.Value;
            // UsageLabel stores the menu text, for example "TOFD" or "" for none, while
            // PresentationsLabel below stores the item tag.
            Probe.UsageLabel = this.valUsage.Value;
            Probe.PresentationsLabel = this.valPresentations.ValueTag;
            // txtZoneName_TextChanged also writes this on each keystroke, so both paths give the
            // same value.
            Probe.ZoneName = this.txtZoneName.Text;
            // The toolbar button means "reflect", so the model flag is its inverse.
            Probe.IgnoreWeld = !this.cmdReflectWeld.Checked;

            // FilterType is the exact menu text, so the switch below must use the strings added in
            // InitFilterMenu. Example: Low Pass with valFilter1 at 5 stores FilterLow 5 and
            // FilterHigh 0.
            Probe.FilterType = this.valFilterType.Value;
            switch (Probe.FilterType)
            {
                case "Low Pass":
                    Probe.FilterLow = this.valFilter1.Value;
                    Probe.FilterHigh = 0;
                    break;
                case "High Pass":
                    Probe.FilterLow = 0;
                    Probe.FilterHigh = this.valFilter1.Value;
                    break;
                case "Band Pass":
                    Probe.FilterLow = this.valFilter2.Value;
                    Probe.FilterHigh = this.valFilter1.Value;
                    break;
                default:
                    Probe.FilterLow = 0;
                    Probe.FilterHigh = 0;
                    break;
            }
            // The same call runs in beamStyle1_Changed, so beam style edits reach the model on
            // both paths.
            beamStyle1.CopyParametersToProbe(Probe);
        }

        /// <summary>
        /// Base values are copied first, so UpdateCropState and the toolbar see the probe's current
        /// state. Filter visibility and the toolbar are refreshed last because they read the
        /// controls and modes set above.
        /// </summary>
        public override void CopyProbeModelToUI(UTProbe Probe)
        {
            base.CopyProbeModelToUI(Probe);
            // The crop slider is re-labelled and re-ranged before the other controls are filled.
            UpdateCropState();

            this.cmdShowNearField.Checked = Probe.ShowNearField;
            this.cmdShowBeamSpread.Checked = Probe.ShowBeamSpread;
            this.cmdShowParallelBeamSpread.Checked = Probe.ShowParallelBeamSpread;
            // The setter writes to the form's own probe. When the argument is a different probe,
            // its velocity mode is copied into the form's probe, and the same holds for
            // TransmissionMode below.
            this.VelocityMode = Probe.VelocityMode;
            this.cmdShowSurfaceDistance.Checked = Probe.ShowSurfaceDistance;
            this.cmdShowVPathDistance.Checked = Probe.ShowVPathDistance;
            this.cmdShowShells.Checked = Probe.ShowSnells;
            this.TransmissionMode = Probe.TransmissionMode;

            this.valGateStart.Value = Probe.GateStart;
            this.valGateLength.Value = Probe.GateLength;
            // The model values are cast to float for the sliders. CopyUIToProbeModel writes the
            // slider floats back as they are.
            this.valGain.Value = (float)Probe.Gain;
            this.valGlobalGain.Value = (float)Probe.GlobalGain;
            this.valGateThreshold.Value = (float)Probe.GateThreshold;
            this.valRotaryPosition.Value = (float)Probe.RotaryPosition;
            this.valReflectorSize.Value = (float)Probe.ReflectorSize;
            this.valSizingCorrectionFactor.Value = (float)Probe.SizingCorrectionFactor;
            this.valUsage.Value = Probe.UsageLabel;
            // This is the inverse of the IgnoreWeld write in CopyUIToProbeModel, so a pressed
            // button means the weld is not ignored.
            this.cmdReflectWeld.Checked = !Probe.IgnoreWeld;
            this.txtZoneName.Text = Probe.ZoneName;

            this.valPresentations.ValueTag = Probe.PresentationsLabel;
            // ShowPressureMap is only read here. It changes through cmdPressureMap_Click and
            // UpdateToolbarState, not through CopyUIToProbeModel.
            this.cmdPressureMap.Checked = Probe.ShowPressureMap;

            this.valFilterType.Value = Probe.FilterType;
            switch (Probe.FilterType)
            {
                case "Low Pass":
                    // Low and High Pass each show their single stored bound in valFilter1, the
                    // right-hand slider.
                    this.valFilter1.Value = (float)Probe.FilterLow;
                    this.valFilter2.Value = 0;
                    break;
                case "High Pass":
                    this.valFilter1.Value = (float)Probe.FilterHigh;
                    this.valFilter2.Value = 0;
                    break;
                case "Band Pass":
                    // Band Pass puts the upper bound in valFilter1 and the lower bound in
                    // valFilter2, the reverse of the store in CopyUIToProbeModel.
                    this.valFilter1.Value = (float)Probe.FilterHigh;
                    this.valFilter2.Value = (float)Probe.FilterLow;
                    break;
                default:
                    this.valFilter1.Value = 0;
                    this.valFilter2.Value = 0;
                    break;
            }

            beamStyle1.CopyProbeToParameters(Probe);

            // Visibility is set after valFilterType is filled, because SetFiilterVisibility reads
            // that control's value.
            SetFiilterVisibility();
            UpdateToolbarState();
        }

        private void HalfSkipItemClicked(object sender, EventArgs e)
        {
            // The cast requires the sender to be a ToolStripDropDownItem. The skip count is parsed
            // from its Text, with 2 passed to SafeDataCaster.ToInt as its second argument.
            var TSMI = (ToolStripDropDownItem)sender;
            this.Probe.Skips = SafeDataCaster.ToInt(TSMI.Text, 2);
            // Unlike the crop handlers, this renders without refreshing the controls, so valCrop
            // keeps its old reading until the next model-to-UI copy.
            this.RequestRender();
        }

        /// <summary>
        /// This is the base class's probe viewed as a UTProbe. It is null when no probe is
        /// attached, and the cast throws if the base holds another probe type.
        /// </summary>
        public UTProbe Probe
        {
            get
            {
                return (UTProbe)this._Probe;
            }
        }

        /// <summary>
        /// This has no backing field: reading and writing go straight to the probe, so the mode
        /// handlers change the model before the UI is refreshed.
        /// </summary>
        VelocityModes VelocityMode
        {
            get
            {
                return Probe.VelocityMode;
            }
            set
            {
                Probe.VelocityMode = value;
            }
        }

        /// <summary>
        /// This is a pass-through to the probe like VelocityMode, so reading or writing it with no
        /// probe attached throws a NullReferenceException.
        /// </summary>
        UTTransmissionModes TransmissionMode
        {
            get
            {
                return Probe.TransmissionMode;
            }
            set
            {
                Probe.TransmissionMode = value;
            }
        }

        /// <summary>
        /// Nothing is done while no probe is attached.
        /// </summary>
        protected override void UpdateDialogState()
        {
            if (Probe == null)
                return;

            // Layout stays suspended through the enable toggles, the wedge resizing and the base
            // update, so the group sizes settle together.
            this.SuspendLayout();

            // Pitch-catch receive disables the beam display controls and the whole acquisition
            // group. The transmission button stays enabled in both branches so the user can always
            // leave that mode.
            if (TransmissionMode == UTTransmissionModes.PitchCatchRx)
            {
                cmdAScan.Enabled = false;
                cmdCropMode.Enabled = false;
                cmdBeamMode.Enabled = false;
                cmdShowBeamSpread.Enabled = false;
                cmdShowNearField.Enabled = false;
                cmdShowSurfaceDistance.Enabled = false;
                cmdShowVPathDistance.Enabled = false;
                cmdTransmissionMode.Enabled = true;

                valGateStart.Enabled = false;
                valGateLength.Enabled = false;
                valTransDBDrop.Enabled = false;
                valBeamSpread.Enabled = false;
                valNearField.Enabled = false;
                panel1.Enabled = false;
                grpAcquisition.Enabled = false;
            }
            else
            {
                cmdAScan.Enabled = true;
                cmdCropMode.Enabled = true;
                cmdBeamMode.Enabled = true;
                cmdShowBeamSpread.Enabled = true;
                cmdShowNearField.Enabled = true;
                cmdShowSurfaceDistance.Enabled = true;
                cmdShowVPathDistance.Enabled = true;
                cmdTransmissionMode.Enabled = true;

                valGateStart.Enabled = true;
                valGateLength.Enabled = true;
                valTransDBDrop.Enabled = true;
                valBeamSpread.Enabled = true;
                valNearField.Enabled = true;
                panel1.Enabled = true;
                grpAcquisition.Enabled = true;
            }

            // Each wedge mode moves the wedge velocity slider and resizes grpWedge to fit the
            // controls it shows: 255 for Wedge, 34 for Contact, 54 for Immersion. There is no
            // default case, so any other mode keeps the previous layout.
            switch (this.Probe.WedgeMode)
            {
                case ProbeWedgeModes.Wedge:
                    this.cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1106 Wedge");
                    SetImage(cmdWedgeMode, "Wedge3", Properties.Resources.Wedge3);
                    // The Wedge mode places the velocity slider at y 59, under the part number
                    // row. Contact and Immersion hide that row and move the slider up to y 35,
                    // where the row was.
                    valWedgeVelocity.Location = new Point(5, 59);
                    txtWedgePartNumber.Visible = true;
                    lblWedgePartNo.Visible = true;
                    valLength.Visible = true;
                    grpWedge.SetHeight(255);
                    colorWedgeLine.Visible = true;
                    colorWedgeFill.Visible = true;
                    break;
                case ProbeWedgeModes.Contact:
                    this.cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1463 Contact");
                    SetImage(cmdWedgeMode, "WedgeContact", Properties.Resources.WedgeContact);
                    valWedgeVelocity.Location = new Point(5, 35);
                    txtWedgePartNumber.Visible = false;
                    lblWedgePartNo.Visible = false;
                    valLength.Visible = false;
                    grpWedge.SetHeight(34);
                    this.colorWedgeLine.Visible = false;
                    this.colorWedgeFill.Visible = false;
                    break;
                case ProbeWedgeModes.Immersion:
                    this.cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1465 Immersion");
                    SetImage(cmdWedgeMode, "WedgeImmersion", Properties.Resources.WedgeImmersion);
                    valWedgeVelocity.Location = new Point(5, 35);
                    txtWedgePartNumber.Visible = false;
                    lblWedgePartNo.Visible = false;
                    valLength.Visible = false;
                    grpWedge.SetHeight(54);
                    this.colorWedgeLine.Visible = false;
                    this.colorWedgeFill.Visible = false;
                    break;
            }

            // The base update runs while layout is still suspended, after this form's toggles.
            base.UpdateDialogState();
            ResumeLayout();

            // cmdCollapseBeam_Click and cmdCollapseAcquisition_Click only flip the Collapsed
            // flags. The icons here follow those flags on every refresh.
            if (groupBeam.Collapsed)
                SetImage(cmdCollapseBeam, "GroupCollapsed", Properties.Resources.GroupCollapsed);
            else
                SetImage(cmdCollapseBeam, "GroupExpanded", Properties.Resources.GroupExpanded);

            if (grpAcquisition.Collapsed)
                SetImage(cmdCollapseAcquisition, "GroupCollapsed", Properties.Resources.GroupCollapsed);
            else
                SetImage(cmdCollapseAcquisition, "GroupExpanded", Properties.Resources.GroupExpanded);

            // The form's height becomes its non-client chrome plus the content down to the bottom
            // of the acquisition group, so the window shrinks and grows as groups collapse.
            // Example: Height 934 with ClientSize.Height 894 is 40 of chrome; with
            // grpAcquisition.Bottom at 905 the new Height is 945. It runs after
            // base.UpdateDialogState and ResumeLayout so that Bottom reflects the current layout.
            this.Height = this.Height - this.ClientSize.Height + (grpAcquisition.Bottom);

            ResumeLayout();
        }

        /// <summary>
        /// Keys that don't parse are ignored. Reselecting the current mode changes nothing, so
        /// FrontY and the other geometry are reset only on a real change.
        /// </summary>
        private void ProbeWedgeModeSelected(object Sender, string key)
        {
            if (!Enum.TryParse(key, out ProbeWedgeModes NewMode))
                return;

            if ((NewMode != this.Probe.WedgeMode))
            {
                // The new mode is stored first. The switch then resets the geometry for that mode.
                this.Probe.WedgeMode = NewMode;

                switch (NewMode)
                {
                    case ProbeWedgeModes.Wedge:
                        Probe.FrontY = 0;
                        Probe.OffsetAngle = 0;
                        break;
                    case ProbeWedgeModes.Contact:
                        // Example: Wedge to Contact sets FrontY 0.01 and OffsetAngle 0. A
                        // following Contact to Immersion sets FrontY 10 and keeps OffsetAngle at
                        // 0.
                        Probe.FrontY = 0.01f;
                        Probe.OffsetAngle = 0;
                        break;
                    // Immersion keeps the current OffsetAngle. The wedge velocity is written to
                    // the control rather than the probe, so it reaches the model on the next
                    // UI-to-model copy.
                    case ProbeWedgeModes.Immersion:
                        Probe.FrontY = 10;
                        this.valWedgeVelocity.Value = 1.48f;
                        break;
                }


                // After the model change, UpdateDialogState re-lays out grpWedge for the new mode
                // before the render.
                this.OnProbeValueChanged();
                this.UpdateDialogState();
                this.RequestRender();
            }
        }

        /// <summary>
        /// Lets designer-wired events share one handler for UpdateDrawing.
        /// </summary>
        private void BaseUpdateDrawing(object sender, EventArgs e)
        {
            this.UpdateDrawing(sender, e);
        }

        public override void cmdHelp_Click(object sender, EventArgs e)
        {
            // The topic name matches the help keyword set on the form in InitializeComponent, so
            // F1 and this button open the same page.
            Help.ShowHelp(this, theHelpProvider.HelpNamespace, "UT Probe Configuration.html");
        }

        private void cmdCollapseBeam_Click(object sender, EventArgs e)
        {
            // beamStyle1 is hidden together with the group. UpdateDialogState then swaps the
            // collapse icon and recomputes the form height.
            groupBeam.Collapsed = !groupBeam.Collapsed;
            beamStyle1.Visible = !groupBeam.Collapsed;

            UpdateDialogState();
        }

        private void cmdCollapseAcquisition_Click(object sender, EventArgs e)
        {
            // Collapsing changes grpAcquisition.Bottom, which UpdateDialogState uses to shrink or
            // grow the form.
            grpAcquisition.Collapsed = !grpAcquisition.Collapsed;

            UpdateDialogState();
        }

        private void cmdAScan_Click(object sender, EventArgs e)
        {
            // Nothing happens when no A-scan form is available.
            frmAScan AScan = Controller.GetAScanForm();

            if (AScan == null) return;

            UTProbe Probe = this.Probe;
            // The returned A-scan form is passed to the probe through AddAscanForm before the
            // render.
            Probe.AddAscanForm(AScan);

            this.RequestRender();
        }

        /// <summary>
        /// Any velocity mode other than shear or longitudinal shows the "both" icon. Any
        /// transmission mode other than pulse-echo or pitch-catch transmit shows the receive icon.
        /// </summary>
        private void UpdateToolbarState()
        {
            if (this.VelocityMode == VelocityModes.Shear)
            {
                SetImage(cmdBeamMode, "VelocityShear", Properties.Resources.VelocityShear);
            }
            else if (this.VelocityMode == VelocityModes.Compression)
            {
                SetImage(cmdBeamMode, "VelocityCompression", Properties.Resources.VelocityCompression);
            }
            else
            {
                SetImage(cmdBeamMode, "VelocityBoth", Properties.Resources.VelocityBoth);
            }

            if (this.TransmissionMode == UTTransmissionModes.PulseEcho)
            {
                SetImage(cmdTransmissionMode, "BeamCatch", Properties.Resources.BeamCatch);
            }
            else if (this.TransmissionMode == UTTransmissionModes.PitchCatchTx)
            {
                SetImage(cmdTransmissionMode, "BeamTransmit", Properties.Resources.BeamTransmit);
            }
            else
            {
                SetImage(cmdTransmissionMode, "BeamReceive", Properties.Resources.BeamReceive);
            }

            // When visualizations are not allowed, this also switches the pressure map off in the
            // model, not just the button.
            if (!Probe.VisualizationsAllowed)
                cmdPressureMap.Enabled = Probe.ShowPressureMap = false;
            else
                cmdPressureMap.Enabled = true;
        }

        private void cmdBeamModeShear_Click(object sender, EventArgs e)
        {
            // Each beam mode handler writes the mode through the VelocityMode property, refreshes
            // every control from the model and redraws. Example: choosing Compression stores
            // VelocityModes.Compression, so UpdateToolbarState shows the VelocityCompression icon.
            this.VelocityMode = VelocityModes.Shear;
            CopyProbeModelToUI(Probe);
            this.UpdateToolbarState();
            UpdateDrawing(sender, e);
        }

        private void cmdBeamModeCompression_Click(object sender, EventArgs e)
        {
            // This follows the same steps as the Shear handler, with VelocityModes.Compression.
            this.VelocityMode = VelocityModes.Compression;
            CopyProbeModelToUI(Probe);
            this.UpdateToolbarState();
            UpdateDrawing(sender, e);
        }

        private void cmdBeamModeBoth_Click(object sender, EventArgs e)
        {
            // Any velocity mode other than Shear or Compression, Both included, shows the
            // VelocityBoth icon.
            this.VelocityMode = VelocityModes.Both;
            CopyProbeModelToUI(Probe);
            this.UpdateToolbarState();
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// The transmission handlers also call UpdateDialogState, because pitch-catch receive
        /// changes which controls are enabled.
        /// </summary>
        private void pulseEchoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.TransmissionMode = UTTransmissionModes.PulseEcho;
            CopyProbeModelToUI(Probe);
            this.UpdateToolbarState();
            this.UpdateDialogState();
            UpdateDrawing(sender, e);
        }

        private void pitchCatchTransmitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.TransmissionMode = UTTransmissionModes.PitchCatchTx;
            CopyProbeModelToUI(Probe);
            this.UpdateToolbarState();
            this.UpdateDialogState();
            UpdateDrawing(sender, e);
        }

        private void pitchCatchReceiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // PitchCatchRx makes UpdateDialogState disable the beam display and acquisition
            // controls. Choosing either other mode enables them again.
            this.TransmissionMode = UTTransmissionModes.PitchCatchRx;
            CopyProbeModelToUI(Probe);
            this.UpdateToolbarState();
            this.UpdateDialogState();
            UpdateDrawing(sender, e);
        }

        public override void UpdateCalculatedParameters()
        {
            // The base recalculates first, so the refreshed controls show the new values.
            // frmUTProbe_Load uses this call for the first fill.
            base.UpdateCalculatedParameters();
            this.CopyProbeModelToUI(this.Probe);
        }

        /// <summary>
        /// The slider's current value is carried into the new mode. Max is set to 8 first, and the
        /// (int) cast truncates toward zero, so a slider reading 2.9 becomes 2 skips.
        /// </summary>
        private void cmdCropSkips_Click(object sender, EventArgs e)
        {
            this.valCrop.Max = 8;
            this.Probe.BeamCropType = BeamCropTypes.Skips;
            this.Probe.Skips = (int)this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        /// <summary>
        /// As with the other crop modes, the previous mode's number is reused as is: a 50 µs time
        /// crop becomes a 50 mm distance crop.
        /// </summary>
        private void cmdCropDistance_Click(object sender, EventArgs e)
        {
            this.Probe.BeamCropType = BeamCropTypes.Distance;
            this.Probe.BeamCropDistance = this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        private void cmdCropTime_Click(object sender, EventArgs e)
        {
            this.Probe.BeamCropType = BeamCropTypes.Time;
            // Example: a Distance crop of 40 mm becomes a 40 µs Time crop, and UpdateCropState
            // sets Max 100 and unit µs before it shows the value.
            this.Probe.BeamCropTime = this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        private void cmdCropSignal_Click(object sender, EventArgs e)
        {
            this.Probe.BeamCropType = BeamCropTypes.Signal;
            // The carried-over number is shown against a 0–100 % range once UpdateCropState runs.
            this.Probe.BeamCropSignal = this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        /// <summary>
        /// The slider value goes to the field of the active crop type, with skips truncated to an
        /// integer. It still renders for an unlisted type.
        /// </summary>
        private void CropChanged(object sender, EventArgs e)
        {
            if (this.Probe.BeamCropType == BeamCropTypes.Skips)
                Probe.Skips = (int)valCrop.Value;
            else if (this.Probe.BeamCropType == BeamCropTypes.Distance)
                this.Probe.BeamCropDistance = this.valCrop.Value;
            else if (this.Probe.BeamCropType == BeamCropTypes.Time)
                this.Probe.BeamCropTime = this.valCrop.Value;
            else if (this.Probe.BeamCropType == BeamCropTypes.Signal)
                this.Probe.BeamCropSignal = this.valCrop.Value;
            else if (this.Probe.BeamCropType == BeamCropTypes.DistanceFromWedge)
                this.Probe.BeamCropDistance = this.valCrop.Value;
            else if (this.Probe.BeamCropType == BeamCropTypes.DepthDistanceFromWedge)
                this.Probe.BeamCropDistance = this.valCrop.Value;
            else if (this.Probe.BeamCropType == BeamCropTypes.TimeFromWedge)
                this.Probe.BeamCropTime = this.valCrop.Value;

            this.RequestRender();
        }

        private void InitUsageMenu()
        {
            // The empty first entry means no usage. It is stored as an empty string.
            this.valUsage.AddMenuItem("", "");
            // Each entry's display text and stored value are the same string, and that string is
            // what UsageLabel receives.
            this.valUsage.AddMenuItem("Fusion", "Fusion");
            this.valUsage.AddMenuItem("Volumetric", "Volumetric");
            this.valUsage.AddMenuItem("Coupling", "Coupling");
            this.valUsage.AddMenuItem("TOFD", "TOFD");
            this.valUsage.AddMenuItem("Wall Thickness", "Wall Thickness");
        }

        private void InitFilterMenu()
        {
            // The empty entry means no filter. Its "" value falls to the default branches, which
            // zero both bounds and hide both sliders.
            this.valFilterType.AddMenuItem("", "");
            this.valFilterType.AddMenuItem("High Pass", "High Pass");
            this.valFilterType.AddMenuItem("Low Pass", "Low Pass");
            this.valFilterType.AddMenuItem("Band Pass", "Band Pass");

            // Both sliders start hidden, since the designer sets valFilterType to "".
            valFilter1.Visible = false;
            valFilter2.Visible = false;
        }

        private void InitPresentationsMenu()
        {
            // Items carry Presentations tags, and the model stores ValueTag rather than the
            // display text.
            this.valPresentations.AddMenuItem("B-Scan", Presentations.BScan);
            this.valPresentations.AddMenuItem("Weld Plot", Presentations.WeldPlot);
            this.valPresentations.AddMenuItem("Coupling", Presentations.Coupling);
            this.valPresentations.AddMenuItem("TOFD", Presentations.TOFD);
        }

        private void valFilterType_Changed(object sender, EventArgs e)
        {
            // Switching type keeps the slider values and changes only which sliders are shown.
            SetFiilterVisibility();
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// High and Low Pass need a single cutoff in valFilter1. Band Pass also shows valFilter2,
        /// placed left of valFilter1 with the unit "MHz to", so it reads low to high.
        /// </summary>
        private void SetFiilterVisibility()
        {
            // Value is the menu text, compared with the same strings that both copy methods use.
            var setting = valFilterType.Value;

            switch (setting)
            {
                // High and Low Pass both take one cutoff, so they show the same slider.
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

        private void cmdPressureMap_Click(object sender, EventArgs e)
        {
            var Probe = this.Probe;

            // Pressure data is requested only when the map is turned on.
            Probe.ShowPressureMap = !Probe.ShowPressureMap;

            if (Probe.ShowPressureMap)
                Probe.RequestPressureMap();

            // The copy and the render run again after BroadcastUpdateAllViews, so this form shows
            // the probe as it stands once the other views have updated.
            CopyProbeModelToUI(Probe);
            RequestRender();
            Controller.BroadcastUpdateAllViews();
            CopyProbeModelToUI(Probe);
            RequestRender();
        }

        private void cmdDistanceFromWedge_Click(object sender, EventArgs e)
        {
            this.Probe.BeamCropType = BeamCropTypes.DistanceFromWedge;
            // Like the other crop handlers, the slider's current number is carried into the new
            // type as it is.
            this.Probe.BeamCropDistance = this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        private void cmdTimeFromWedge_Click(object sender, EventArgs e)
        {
            this.Probe.BeamCropType = BeamCropTypes.TimeFromWedge;
            // This shares BeamCropTime with the plain Time crop, so switching between the two
            // keeps the value.
            this.Probe.BeamCropTime = this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        private void cmdDepthFromInterface_Click(object sender, EventArgs e)
        {
            this.Probe.BeamCropType = BeamCropTypes.DepthDistanceFromWedge;
            // The Depth From Interface item maps to DepthDistanceFromWedge and stores into
            // BeamCropDistance, which it shares with Distance and DistanceFromWedge.
            this.Probe.BeamCropDistance = this.valCrop.Value;
            CopyProbeModelToUI(Probe);
            this.RequestRender();
        }

        /// <summary>
        /// The zone name reaches the model on every keystroke, not only on the full UI-to-model
        /// copy.
        /// </summary>
        private void txtZoneName_TextChanged(object sender, EventArgs e)
        {
            Probe.ZoneName = txtZoneName.Text;
        }

        /// <summary>
        /// Refreshes only when the pressure map button's enabled state no longer matches
        /// VisualizationsAllowed, so unchanged calls cost nothing.
        /// </summary>
        public void MinorBeamsetUpdateHack()
        {
            // UpdateToolbarState sets Enabled from VisualizationsAllowed, so once it has run the
            // two match, and later calls do nothing until VisualizationsAllowed changes.
            if (cmdPressureMap.Enabled != Probe.VisualizationsAllowed)
            {
                UpdateToolbarState();
                Refresh();
            }
        }

        private void cmdReflectWeld_Click(object sender, EventArgs e)
        {
            UpdateDrawing(sender, e);
        }

        private void beamStyle1_Changed(object sender, EventArgs e)
        {
            // Beam style parameters go to the model immediately, before the drawing update reads
            // them.
            beamStyle1.CopyParametersToProbe(Probe);
            UpdateDrawing(sender, e);
        }

        private void ValInstrumentID_Changed(object sender, EventArgs e)
        {
            // An instrument ID change only redraws here. The value reaches Probe.Transducer in
            // CopyUIToModel.
            UpdateDrawing(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The base form's own resources are released by base.Dispose, which runs whether
                // or not this container exists.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The instrument ID slider accepts whole numbers from 1 to 10, and the filter sliders
        /// start at 0.1 MHz. grpAcquisition is docked to the top, so its Bottom drives the form
        /// height in UpdateDialogState.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UTProbePropertiesForm));
            this.toolbarBeam = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseBeam = new System.Windows.Forms.ToolStripLabel();
            this.beamLabel = new System.Windows.Forms.ToolStripLabel();
            this.cmdTransmissionMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.pulseEchoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pitchCatchTransmitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pitchCatchReceiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowVPathDistance = new System.Windows.Forms.ToolStripButton();
            this.cmdShowSurfaceDistance = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowShells = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdShowParallelBeamSpread = new System.Windows.Forms.ToolStripButton();
            this.cmdShowNearField = new System.Windows.Forms.ToolStripButton();
            this.cmdShowBeamSpread = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdChooseGate = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdBeamMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdBeamModeShear = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamModeCompression = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamModeBoth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdCropMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdCropSkips = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdCropDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdCropTime = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDistanceFromWedge = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdTimeFromWedge = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDepthFromInterface = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.cmdAScan = new System.Windows.Forms.ToolStripButton();
            this.cmdPressureMap = new System.Windows.Forms.ToolStripButton();
            this.cmdReflectWeld = new System.Windows.Forms.ToolStripButton();
            this.valGateStart = new SYTAREX.UI.Graphite.SpinSlider();
            this.valGateLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.grpAcquisition = new SYTAREX.UI.Graphite.GroupBox();
            this.txtZoneName = new System.Windows.Forms.TextBox();
            this.lblZoneName = new System.Windows.Forms.Label();
            this.valFilterType = new SYTAREX.UI.Graphite.SpinCombo();
            this.valFilter2 = new SYTAREX.UI.Graphite.SpinSlider();
            this.valFilter1 = new SYTAREX.UI.Graphite.SpinSlider();
            this.valPresentations = new SYTAREX.UI.Graphite.SpinMultiCombo();
            this.valSizingCorrectionFactor = new SYTAREX.UI.Graphite.SpinSlider();
            this.valRotaryPosition = new SYTAREX.UI.Graphite.SpinSlider();
            this.valReflectorSize = new SYTAREX.UI.Graphite.SpinSlider();
            this.valUsage = new SYTAREX.UI.Graphite.SpinCombo();
            this.valGateThreshold = new SYTAREX.UI.Graphite.SpinSlider();
            this.valGlobalGain = new SYTAREX.UI.Graphite.SpinSlider();
            this.valGain = new SYTAREX.UI.Graphite.SpinSlider();
            this.plasticToolStrip1 = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdCollapseAcquisition = new System.Windows.Forms.ToolStripLabel();
            this.lblAcquisition = new System.Windows.Forms.ToolStripLabel();
            this.valCrop = new SYTAREX.UI.Graphite.SpinSlider();
            this.beamStyle1 = new BeamStyle();
            this.valInstrumentID = new SYTAREX.UI.Graphite.SpinSlider();
            this.groupTransducer.SuspendLayout();
            this.grpWedge.SuspendLayout();
            this.groupBeam.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolbarBeam.SuspendLayout();
            this.grpAcquisition.SuspendLayout();
            this.plasticToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // valWedgeVelocity
            // 
            this.valWedgeVelocity.Location = new System.Drawing.Point(3, 61);
            this.toolTipProvider.SetToolTipImage(this.valWedgeVelocity, null);
            // 
            // valTransDiameter
            // 
            this.valTransDiameter.Location = new System.Drawing.Point(3, 118);
            this.valTransDiameter.TabIndex = 13;
            this.toolTipProvider.SetToolTip(this.valTransDiameter, "$1333 Transducer Diameter");
            this.toolTipProvider.SetToolTipImage(this.valTransDiameter, ((System.Drawing.Bitmap)(resources.GetObject("valTransDiameter.ToolTipImage"))));
            // 
            // valTransLength
            // 
            this.valTransLength.Location = new System.Drawing.Point(3, 137);
            this.valTransLength.TabIndex = 7;
            this.toolTipProvider.SetToolTip(this.valTransLength, "$1335 Transducer Length");
            this.toolTipProvider.SetToolTipImage(this.valTransLength, ((System.Drawing.Bitmap)(resources.GetObject("valTransLength.ToolTipImage"))));
            // 
            // valAngle
            // 
            this.valAngle.Location = new System.Drawing.Point(3, 194);
            this.toolTipProvider.SetToolTip(this.valAngle, "$1316 Wedge Angle");
            this.toolTipProvider.SetToolTipImage(this.valAngle, ((System.Drawing.Bitmap)(resources.GetObject("valAngle.ToolTipImage"))));
            // 
            // valFrontHeight
            // 
            this.valFrontHeight.Location = new System.Drawing.Point(3, 156);
            this.toolTipProvider.SetToolTip(this.valFrontHeight, "$1329 Front Height");
            this.toolTipProvider.SetToolTipImage(this.valFrontHeight, ((System.Drawing.Bitmap)(resources.GetObject("valFrontHeight.ToolTipImage"))));
            // 
            // valLength
            // 
            this.valLength.Location = new System.Drawing.Point(3, 80);
            this.toolTipProvider.SetToolTip(this.valLength, "$1327 Wedge Length");
            this.toolTipProvider.SetToolTipImage(this.valLength, ((System.Drawing.Bitmap)(resources.GetObject("valLength.ToolTipImage"))));
            // 
            // valBackHeight
            // 
            this.valBackHeight.Location = new System.Drawing.Point(3, 175);
            this.toolTipProvider.SetToolTip(this.valBackHeight, "$1330 Back Height");
            this.toolTipProvider.SetToolTipImage(this.valBackHeight, ((System.Drawing.Bitmap)(resources.GetObject("valBackHeight.ToolTipImage"))));
            // 
            // groupTransducer
            // 
            this.groupTransducer.Controls.Add(this.valInstrumentID);
            this.groupTransducer.Location = new System.Drawing.Point(0, 184);
            this.groupTransducer.Size = new System.Drawing.Size(484, 236);
            this.groupTransducer.Controls.SetChildIndex(this.valTransLength, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valTransWidth, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valTransHeight, 0);
            this.groupTransducer.Controls.SetChildIndex(this.optShapeRound, 0);
            this.groupTransducer.Controls.SetChildIndex(this.optShapeSquare, 0);
            this.groupTransducer.Controls.SetChildIndex(this.label1, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valTransDiameter, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valTransFrequence, 0);
            this.groupTransducer.Controls.SetChildIndex(this.lblTransducerPartNumber, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valTransStartChannel, 0);
            this.groupTransducer.Controls.SetChildIndex(this.colorTransducerLine, 0);
            this.groupTransducer.Controls.SetChildIndex(this.colorTransducerFill, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valTotalAperture, 0);
            this.groupTransducer.Controls.SetChildIndex(this.valInstrumentID, 0);
            // 
            // grpWedge
            // 
            this.grpWedge.Location = new System.Drawing.Point(0, 420);
            this.grpWedge.Size = new System.Drawing.Size(484, 257);
            // 
            // valTransWidth
            // 
            this.valTransWidth.Location = new System.Drawing.Point(3, 118);
            this.valTransWidth.TabIndex = 6;
            // 
            // valTransHeight
            // 
            this.valTransHeight.Location = new System.Drawing.Point(3, 99);
            this.valTransHeight.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 61);
            this.label1.TabIndex = 1;
            // 
            // optShapeSquare
            // 
            this.optShapeSquare.Location = new System.Drawing.Point(196, 61);
            this.optShapeSquare.TabIndex = 3;
            // 
            // optShapeRound
            // 
            this.optShapeRound.Location = new System.Drawing.Point(108, 60);
            this.optShapeRound.TabIndex = 2;
            // 
            // valWidth
            // 
            this.valWidth.Location = new System.Drawing.Point(3, 137);
            // 
            // valRefractedAngle
            // 
            this.valRefractedAngle.Location = new System.Drawing.Point(3, 213);
            // 
            // valTransFrequence
            // 
            this.valTransFrequence.Location = new System.Drawing.Point(3, 80);
            this.valTransFrequence.TabIndex = 0;
            // 
            // valExitPoint
            // 
            this.valExitPoint.Location = new System.Drawing.Point(3, 99);
            // 
            // valTransducerInset
            // 
            this.valTransducerInset.Location = new System.Drawing.Point(4, 118);
            // 
            // groupBeam
            // 
            this.groupBeam.Controls.Add(this.beamStyle1);
            this.groupBeam.Controls.Add(this.valGateLength);
            this.groupBeam.Controls.Add(this.valCrop);
            this.groupBeam.Controls.Add(this.valGateStart);
            this.groupBeam.Controls.Add(this.toolbarBeam);
            this.groupBeam.Size = new System.Drawing.Size(484, 154);
            this.groupBeam.Controls.SetChildIndex(this.panel1, 0);
            this.groupBeam.Controls.SetChildIndex(this.valTransDBDrop, 0);
            this.groupBeam.Controls.SetChildIndex(this.valNearField, 0);
            this.groupBeam.Controls.SetChildIndex(this.valBeamSpread, 0);
            this.groupBeam.Controls.SetChildIndex(this.toolbarBeam, 0);
            this.groupBeam.Controls.SetChildIndex(this.valGateStart, 0);
            this.groupBeam.Controls.SetChildIndex(this.valCrop, 0);
            this.groupBeam.Controls.SetChildIndex(this.valGateLength, 0);
            this.groupBeam.Controls.SetChildIndex(this.beamStyle1, 0);
            // 
            // lblWedgePartNo
            // 
            this.lblWedgePartNo.Location = new System.Drawing.Point(3, 38);
            // 
            // txtWedgePartNumber
            // 
            this.txtWedgePartNumber.Location = new System.Drawing.Point(106, 35);
            this.txtWedgePartNumber.Size = new System.Drawing.Size(339, 21);
            // 
            // valTransStartChannel
            // 
            this.valTransStartChannel.Location = new System.Drawing.Point(3, 176);
            this.valTransStartChannel.TabIndex = 8;
            // 
            // colorTransducerFill
            // 
            this.colorTransducerFill.Location = new System.Drawing.Point(85, 214);
            this.colorTransducerFill.TabIndex = 11;
            // 
            // colorTransducerLine
            // 
            this.colorTransducerLine.Location = new System.Drawing.Point(5, 214);
            this.colorTransducerLine.TabIndex = 10;
            // 
            // colorWedgeFill
            // 
            this.colorWedgeFill.Location = new System.Drawing.Point(82, 236);
            // 
            // colorWedgeLine
            // 
            this.colorWedgeLine.Location = new System.Drawing.Point(2, 236);
            // 
            // ColorFill
            // 
            this.ColorFill.Location = new System.Drawing.Point(84, 0);
            // 
            // ColorLine
            // 
            this.ColorLine.Location = new System.Drawing.Point(3, 0);
            // 
            // valTotalAperture
            // 
            this.valTotalAperture.Location = new System.Drawing.Point(280, 195);
            this.valTotalAperture.Size = new System.Drawing.Size(208, 15);
            this.valTotalAperture.TabIndex = 9;
            // 
            // valNearField
            // 
            this.valNearField.Location = new System.Drawing.Point(280, 110);
            this.valNearField.Size = new System.Drawing.Size(208, 15);
            this.valNearField.TabIndex = 3;
            // 
            // valBeamSpread
            // 
            this.valBeamSpread.Location = new System.Drawing.Point(280, 91);
            this.valBeamSpread.Size = new System.Drawing.Size(208, 15);
            this.valBeamSpread.TabIndex = 2;
            // 
            // valTransDBDrop
            // 
            this.valTransDBDrop.Location = new System.Drawing.Point(3, 91);
            this.valTransDBDrop.Size = new System.Drawing.Size(189, 15);
            this.valTransDBDrop.TabIndex = 1;
            this.valTransDBDrop.UnitWidth = 25;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(2, 129);
            this.panel1.Size = new System.Drawing.Size(482, 20);
            this.panel1.TabIndex = 4;
            // 
            // toolbarBeam
            // 
            this.toolbarBeam.AutoSize = false;
            this.toolbarBeam.BackColor = System.Drawing.Color.Transparent;
            this.toolbarBeam.ClickThrough = true;
            this.toolbarBeam.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolbarBeam.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbarBeam.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbarBeam.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseBeam,
            this.beamLabel,
            this.cmdTransmissionMode,
            this.toolStripSeparator3,
            this.cmdShowVPathDistance,
            this.cmdShowSurfaceDistance,
            this.toolStripSeparator6,
            this.cmdShowShells,
            this.toolStripSeparator2,
            this.cmdShowParallelBeamSpread,
            this.cmdShowNearField,
            this.cmdShowBeamSpread,
            this.toolStripSeparator5,
            this.cmdChooseGate,
            this.toolStripSeparator1,
            this.cmdBeamMode,
            this.toolStripSeparator4,
            this.cmdCropMode,
            this.toolStripLabel1,
            this.cmdAScan,
            this.cmdPressureMap,
            this.cmdReflectWeld});
            this.toolbarBeam.Location = new System.Drawing.Point(0, 0);
            this.toolbarBeam.Name = "toolbarBeam";
            this.toolbarBeam.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.toolbarBeam.OverrideBackground = false;
            this.toolbarBeam.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbarBeam.ShowButtonAlways = true;
            this.toolbarBeam.ShowDropButtonAlways = false;
            this.toolbarBeam.ShowItemToolTips = false;
            this.toolbarBeam.Size = new System.Drawing.Size(484, 30);
            this.toolbarBeam.SuppressHighlighting = false;
            this.toolbarBeam.TabIndex = 0;
            this.toolbarBeam.Text = "$1600 Beam";
            this.toolTipProvider.SetToolTipImage(this.toolbarBeam, null);
            // 
            // cmdCollapseBeam
            // 
            this.cmdCollapseBeam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseBeam.Image = Properties.Resources.GroupExpanded;
            this.cmdCollapseBeam.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCollapseBeam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCollapseBeam.Name = "cmdCollapseBeam";
            this.cmdCollapseBeam.Size = new System.Drawing.Size(18, 22);
            this.cmdCollapseBeam.Text = "cmdAScan";
            this.toolTipProvider.SetToolTipImage(this.cmdCollapseBeam, null);
            this.cmdCollapseBeam.Click += new System.EventHandler(this.cmdCollapseBeam_Click);
            // 
            // beamLabel
            // 
            this.beamLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beamLabel.Image = Properties.Resources.Beam;
            this.beamLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.beamLabel.Name = "beamLabel";
            this.beamLabel.Size = new System.Drawing.Size(93, 22);
            this.beamLabel.Text = "$1600 Beam";
            this.toolTipProvider.SetToolTipImage(this.beamLabel, null);
            // 
            // cmdTransmissionMode
            // 
            this.cmdTransmissionMode.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdTransmissionMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdTransmissionMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pulseEchoToolStripMenuItem,
            this.pitchCatchTransmitToolStripMenuItem,
            this.pitchCatchReceiveToolStripMenuItem});
            this.cmdTransmissionMode.Image = ((System.Drawing.Image)(resources.GetObject("cmdTransmissionMode.Image")));
            this.cmdTransmissionMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTransmissionMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdTransmissionMode.Name = "cmdTransmissionMode";
            this.cmdTransmissionMode.Size = new System.Drawing.Size(29, 22);
            this.toolTipProvider.SetToolTip(this.cmdTransmissionMode, "$2001 Transmission Mode");
            this.toolTipProvider.SetToolTipImage(this.cmdTransmissionMode, Properties.Resources.TipPitchCatch);
            // 
            // pulseEchoToolStripMenuItem
            // 
            this.pulseEchoToolStripMenuItem.Image = Properties.Resources.BeamCatch;
            this.pulseEchoToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pulseEchoToolStripMenuItem.Name = "pulseEchoToolStripMenuItem";
            this.pulseEchoToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.pulseEchoToolStripMenuItem.Text = "$1998 Pulse-Echo";
            this.toolTipProvider.SetToolTipImage(this.pulseEchoToolStripMenuItem, null);
            this.pulseEchoToolStripMenuItem.Click += new System.EventHandler(this.pulseEchoToolStripMenuItem_Click);
            // 
            // pitchCatchTransmitToolStripMenuItem
            // 
            this.pitchCatchTransmitToolStripMenuItem.Image = Properties.Resources.BeamTransmit;
            this.pitchCatchTransmitToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pitchCatchTransmitToolStripMenuItem.Name = "pitchCatchTransmitToolStripMenuItem";
            this.pitchCatchTransmitToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.pitchCatchTransmitToolStripMenuItem.Text = "$1999 Pitch-Catch Transmit";
            this.toolTipProvider.SetToolTipImage(this.pitchCatchTransmitToolStripMenuItem, null);
            this.pitchCatchTransmitToolStripMenuItem.Click += new System.EventHandler(this.pitchCatchTransmitToolStripMenuItem_Click);
            // 
            // pitchCatchReceiveToolStripMenuItem
            // 
            this.pitchCatchReceiveToolStripMenuItem.Image = Properties.Resources.BeamReceive;
            this.pitchCatchReceiveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pitchCatchReceiveToolStripMenuItem.Name = "pitchCatchReceiveToolStripMenuItem";
            this.pitchCatchReceiveToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.pitchCatchReceiveToolStripMenuItem.Text = "$2000 Pitch-Catch Receive";
            this.toolTipProvider.SetToolTipImage(this.pitchCatchReceiveToolStripMenuItem, null);
            this.pitchCatchReceiveToolStripMenuItem.Click += new System.EventHandler(this.pitchCatchReceiveToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator3, null);
            // 
            // cmdShowVPathDistance
            // 
            this.cmdShowVPathDistance.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowVPathDistance.CheckOnClick = true;
            this.cmdShowVPathDistance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowVPathDistance.Image = Properties.Resources.DimV;
            this.cmdShowVPathDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowVPathDistance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowVPathDistance.Name = "cmdShowVPathDistance";
            this.cmdShowVPathDistance.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdShowVPathDistance, "$1025 Show VPath");
            this.toolTipProvider.SetToolTipImage(this.cmdShowVPathDistance, null);
            this.cmdShowVPathDistance.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // cmdShowSurfaceDistance
            // 
            this.cmdShowSurfaceDistance.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowSurfaceDistance.CheckOnClick = true;
            this.cmdShowSurfaceDistance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowSurfaceDistance.Image = Properties.Resources.DimSurface;
            this.cmdShowSurfaceDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowSurfaceDistance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowSurfaceDistance.Name = "cmdShowSurfaceDistance";
            this.cmdShowSurfaceDistance.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdShowSurfaceDistance, "$1024 Display Surface Distance Dimension");
            this.toolTipProvider.SetToolTipImage(this.cmdShowSurfaceDistance, null);
            this.cmdShowSurfaceDistance.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator6, null);
            // 
            // cmdShowShells
            // 
            this.cmdShowShells.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowShells.CheckOnClick = true;
            this.cmdShowShells.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowShells.Image = Properties.Resources.ShowSnell;
            this.cmdShowShells.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowShells.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowShells.Name = "cmdShowShells";
            this.cmdShowShells.Size = new System.Drawing.Size(23, 22);
            this.cmdShowShells.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTip(this.cmdShowShells, "Show Snells Law\nDisplay a visualization of snells law where the beam refracts into the piece.");
            this.toolTipProvider.SetToolTipImage(this.cmdShowShells, null);
            this.cmdShowShells.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator2, null);
            // 
            // cmdShowParallelBeamSpread
            // 
            this.cmdShowParallelBeamSpread.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowParallelBeamSpread.CheckOnClick = true;
            this.cmdShowParallelBeamSpread.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowParallelBeamSpread.Image = Properties.Resources.beamParallelSpread;
            this.cmdShowParallelBeamSpread.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowParallelBeamSpread.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowParallelBeamSpread.Name = "cmdShowParallelBeamSpread";
            this.cmdShowParallelBeamSpread.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdShowParallelBeamSpread, "$2278 Display parallel beam spread");
            this.toolTipProvider.SetToolTipImage(this.cmdShowParallelBeamSpread, null);
            this.cmdShowParallelBeamSpread.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // cmdShowNearField
            // 
            this.cmdShowNearField.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowNearField.CheckOnClick = true;
            this.cmdShowNearField.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowNearField.Image = Properties.Resources.NearField;
            this.cmdShowNearField.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowNearField.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowNearField.Name = "cmdShowNearField";
            this.cmdShowNearField.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdShowNearField, "$1232 Display Beam Nearfield");
            this.toolTipProvider.SetToolTipImage(this.cmdShowNearField, null);
            this.cmdShowNearField.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // cmdShowBeamSpread
            // 
            this.cmdShowBeamSpread.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdShowBeamSpread.CheckOnClick = true;
            this.cmdShowBeamSpread.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdShowBeamSpread.Image = Properties.Resources.BeamSpread;
            this.cmdShowBeamSpread.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdShowBeamSpread.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdShowBeamSpread.Name = "cmdShowBeamSpread";
            this.cmdShowBeamSpread.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdShowBeamSpread, "$1233 Display Beam Spread");
            this.toolTipProvider.SetToolTipImage(this.cmdShowBeamSpread, null);
            this.cmdShowBeamSpread.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator5, null);
            // 
            // cmdChooseGate
            // 
            this.cmdChooseGate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdChooseGate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdChooseGate.Image = ((System.Drawing.Image)(resources.GetObject("cmdChooseGate.Image")));
            this.cmdChooseGate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdChooseGate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdChooseGate.Name = "cmdChooseGate";
            this.cmdChooseGate.Size = new System.Drawing.Size(29, 22);
            this.cmdChooseGate.Text = "toolStripDropDownButton1";
            this.toolTipProvider.SetToolTipImage(this.cmdChooseGate, null);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator1, null);
            // 
            // cmdBeamMode
            // 
            this.cmdBeamMode.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdBeamMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdBeamMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdBeamModeShear,
            this.cmdBeamModeCompression,
            this.cmdBeamModeBoth});
            this.cmdBeamMode.Image = Properties.Resources.VelocityShear;
            this.cmdBeamMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdBeamMode.Name = "cmdBeamMode";
            this.cmdBeamMode.Size = new System.Drawing.Size(29, 22);
            this.toolTipProvider.SetToolTip(this.cmdBeamMode, "$2299 Beam Mode");
            this.toolTipProvider.SetToolTipImage(this.cmdBeamMode, null);
            // 
            // cmdBeamModeShear
            // 
            this.cmdBeamModeShear.Image = Properties.Resources.VelocityShear;
            this.cmdBeamModeShear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeShear.Name = "cmdBeamModeShear";
            this.cmdBeamModeShear.Size = new System.Drawing.Size(168, 22);
            this.cmdBeamModeShear.Text = "$1995 Shear";
            this.toolTipProvider.SetToolTipImage(this.cmdBeamModeShear, null);
            this.cmdBeamModeShear.Click += new System.EventHandler(this.cmdBeamModeShear_Click);
            // 
            // cmdBeamModeCompression
            // 
            this.cmdBeamModeCompression.Image = Properties.Resources.VelocityCompression;
            this.cmdBeamModeCompression.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeCompression.Name = "cmdBeamModeCompression";
            this.cmdBeamModeCompression.Size = new System.Drawing.Size(168, 22);
            this.cmdBeamModeCompression.Text = "$1996 Compression";
            this.toolTipProvider.SetToolTipImage(this.cmdBeamModeCompression, null);
            this.cmdBeamModeCompression.Click += new System.EventHandler(this.cmdBeamModeCompression_Click);
            // 
            // cmdBeamModeBoth
            // 
            this.cmdBeamModeBoth.Image = Properties.Resources.VelocityBoth;
            this.cmdBeamModeBoth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdBeamModeBoth.Name = "cmdBeamModeBoth";
            this.cmdBeamModeBoth.Size = new System.Drawing.Size(168, 22);
            this.cmdBeamModeBoth.Text = "$1997 Both";
            this.toolTipProvider.SetToolTipImage(this.cmdBeamModeBoth, null);
            this.cmdBeamModeBoth.Click += new System.EventHandler(this.cmdBeamModeBoth_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            this.toolTipProvider.SetToolTipImage(this.toolStripSeparator4, null);
            // 
            // cmdCropMode
            // 
            this.cmdCropMode.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdCropMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCropMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCropSkips,
            this.cmdCropDistance,
            this.cmdCropTime,
            this.cmdDistanceFromWedge,
            this.cmdTimeFromWedge,
            this.cmdDepthFromInterface});
            this.cmdCropMode.Image = ((System.Drawing.Image)(resources.GetObject("cmdCropMode.Image")));
            this.cmdCropMode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCropMode.Name = "cmdCropMode";
            this.cmdCropMode.Size = new System.Drawing.Size(29, 22);
            this.toolTipProvider.SetToolTip(this.cmdCropMode, "$2002 Crop Mode");
            this.toolTipProvider.SetToolTipImage(this.cmdCropMode, null);
            // 
            // cmdCropSkips
            // 
            this.cmdCropSkips.Image = Properties.Resources.HalfSkip;
            this.cmdCropSkips.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropSkips.Name = "cmdCropSkips";
            this.cmdCropSkips.Size = new System.Drawing.Size(223, 22);
            this.cmdCropSkips.Text = "$1990 Skips";
            this.toolTipProvider.SetToolTipImage(this.cmdCropSkips, null);
            this.cmdCropSkips.Click += new System.EventHandler(this.cmdCropSkips_Click);
            // 
            // cmdCropDistance
            // 
            this.cmdCropDistance.Image = Properties.Resources.Ruler;
            this.cmdCropDistance.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropDistance.Name = "cmdCropDistance";
            this.cmdCropDistance.Size = new System.Drawing.Size(223, 22);
            this.cmdCropDistance.Text = "$2192 Distance From Elements";
            this.toolTipProvider.SetToolTipImage(this.cmdCropDistance, null);
            this.cmdCropDistance.Click += new System.EventHandler(this.cmdCropDistance_Click);
            // 
            // cmdCropTime
            // 
            this.cmdCropTime.Image = Properties.Resources.Time;
            this.cmdCropTime.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCropTime.Name = "cmdCropTime";
            this.cmdCropTime.Size = new System.Drawing.Size(223, 22);
            this.cmdCropTime.Text = "$2193 Time From Elements";
            this.toolTipProvider.SetToolTipImage(this.cmdCropTime, null);
            this.cmdCropTime.Click += new System.EventHandler(this.cmdCropTime_Click);
            // 
            // cmdDistanceFromWedge
            // 
            this.cmdDistanceFromWedge.Image = Properties.Resources.distanceFromWedge;
            this.cmdDistanceFromWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDistanceFromWedge.Name = "cmdDistanceFromWedge";
            this.cmdDistanceFromWedge.Size = new System.Drawing.Size(223, 22);
            this.cmdDistanceFromWedge.Text = "$2184 Distance From Interface";
            this.toolTipProvider.SetToolTipImage(this.cmdDistanceFromWedge, null);
            this.cmdDistanceFromWedge.Click += new System.EventHandler(this.cmdDistanceFromWedge_Click);
            // 
            // cmdTimeFromWedge
            // 
            this.cmdTimeFromWedge.Image = Properties.Resources.timeFromWedge;
            this.cmdTimeFromWedge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdTimeFromWedge.Name = "cmdTimeFromWedge";
            this.cmdTimeFromWedge.Size = new System.Drawing.Size(223, 22);
            this.cmdTimeFromWedge.Text = "$2185 Time From Interface";
            this.toolTipProvider.SetToolTipImage(this.cmdTimeFromWedge, null);
            this.cmdTimeFromWedge.Click += new System.EventHandler(this.cmdTimeFromWedge_Click);
            // 
            // cmdDepthFromInterface
            // 
            this.cmdDepthFromInterface.Image = Properties.Resources.depthFromWedge;
            this.cmdDepthFromInterface.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdDepthFromInterface.Name = "cmdDepthFromInterface";
            this.cmdDepthFromInterface.Size = new System.Drawing.Size(223, 22);
            this.cmdDepthFromInterface.Text = "$2304 Depth From Interface";
            this.toolTipProvider.SetToolTipImage(this.cmdDepthFromInterface, null);
            this.cmdDepthFromInterface.Click += new System.EventHandler(this.cmdDepthFromInterface_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabel1.Text = " ";
            this.toolTipProvider.SetToolTipImage(this.toolStripLabel1, null);
            // 
            // cmdAScan
            // 
            this.cmdAScan.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdAScan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAScan.Image = Properties.Resources.AScan;
            this.cmdAScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAScan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAScan.Name = "cmdAScan";
            this.cmdAScan.Size = new System.Drawing.Size(23, 22);
            this.toolTipProvider.SetToolTip(this.cmdAScan, "$1804 Display A-Scan");
            this.toolTipProvider.SetToolTipImage(this.cmdAScan, Properties.Resources.A_Scan);
            this.cmdAScan.Click += new System.EventHandler(this.cmdAScan_Click);
            // 
            // cmdPressureMap
            // 
            this.cmdPressureMap.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdPressureMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPressureMap.Image = Properties.Resources.SoundPressure;
            this.cmdPressureMap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdPressureMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPressureMap.Name = "cmdPressureMap";
            this.cmdPressureMap.Size = new System.Drawing.Size(23, 22);
            this.cmdPressureMap.Text = "PressureMap";
            this.toolTipProvider.SetToolTip(this.cmdPressureMap, "$2196 Display Sound Pressure Field");
            this.toolTipProvider.SetToolTipImage(this.cmdPressureMap, null);
            this.cmdPressureMap.Click += new System.EventHandler(this.cmdPressureMap_Click);
            // 
            // cmdReflectWeld
            // 
            this.cmdReflectWeld.CheckOnClick = true;
            this.cmdReflectWeld.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdReflectWeld.Image = Properties.Resources.BeamReflectWeld;
            this.cmdReflectWeld.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdReflectWeld.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdReflectWeld.Name = "cmdReflectWeld";
            this.cmdReflectWeld.Size = new System.Drawing.Size(23, 20);
            this.cmdReflectWeld.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTip(this.cmdReflectWeld, "$1379 Reflect Off Weld");
            this.toolTipProvider.SetToolTipImage(this.cmdReflectWeld, null);
            this.cmdReflectWeld.Click += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valGateStart
            // 
            this.valGateStart.AllowMouseScrollWheel = true;
            this.valGateStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valGateStart.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGateStart.CaptionWidth = 100;
            this.valGateStart.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valGateStart.FillVisible = true;
            this.valGateStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valGateStart.Format = "0.0";
            this.valGateStart.HardMax = 1E+07F;
            this.valGateStart.HardMin = 0F;
            this.valGateStart.HideDisabledText = false;
            this.valGateStart.Image = null;
            this.valGateStart.Increment = 1F;
            this.valGateStart.Key = null;
            this.valGateStart.Location = new System.Drawing.Point(3, 53);
            this.valGateStart.Max = 100F;
            this.valGateStart.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valGateStart.Min = 0F;
            this.valGateStart.MinimumSize = new System.Drawing.Size(80, 15);
            this.valGateStart.Name = "valGateStart";
            this.valGateStart.OverrideMax = true;
            this.valGateStart.ScaleValue = 0F;
            this.valGateStart.ShowDisabledValue = true;
            this.valGateStart.Size = new System.Drawing.Size(485, 15);
            this.valGateStart.TabIndex = 5;
            this.valGateStart.Text = "$1589 Gate Start";
            this.valGateStart.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valGateStart, null);
            this.valGateStart.UnitLabel = null;
            this.valGateStart.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valGateStart.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valGateStart.UnitWidth = 45;
            this.valGateStart.Value = 0F;
            this.valGateStart.ValueCM = 0F;
            this.valGateStart.ValueDM = 0F;
            this.valGateStart.ValueFT = 0F;
            this.valGateStart.ValueIN = 0F;
            this.valGateStart.ValueM = 0F;
            this.valGateStart.ValueMM = 0F;
            this.valGateStart.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valGateLength
            // 
            this.valGateLength.AllowMouseScrollWheel = true;
            this.valGateLength.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valGateLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGateLength.CaptionWidth = 100;
            this.valGateLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valGateLength.FillVisible = true;
            this.valGateLength.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valGateLength.Format = "0.0";
            this.valGateLength.HardMax = 1E+07F;
            this.valGateLength.HardMin = 0F;
            this.valGateLength.HideDisabledText = false;
            this.valGateLength.Image = null;
            this.valGateLength.Increment = 1F;
            this.valGateLength.Key = null;
            this.valGateLength.Location = new System.Drawing.Point(3, 72);
            this.valGateLength.Max = 100F;
            this.valGateLength.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valGateLength.Min = 0F;
            this.valGateLength.MinimumSize = new System.Drawing.Size(80, 15);
            this.valGateLength.Name = "valGateLength";
            this.valGateLength.OverrideMax = true;
            this.valGateLength.ScaleValue = 0F;
            this.valGateLength.ShowDisabledValue = true;
            this.valGateLength.Size = new System.Drawing.Size(485, 15);
            this.valGateLength.TabIndex = 6;
            this.valGateLength.Text = "$1590 Gate Length";
            this.valGateLength.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valGateLength, null);
            this.valGateLength.UnitLabel = null;
            this.valGateLength.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valGateLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valGateLength.UnitWidth = 45;
            this.valGateLength.Value = 0F;
            this.valGateLength.ValueCM = 0F;
            this.valGateLength.ValueDM = 0F;
            this.valGateLength.ValueFT = 0F;
            this.valGateLength.ValueIN = 0F;
            this.valGateLength.ValueM = 0F;
            this.valGateLength.ValueMM = 0F;
            this.valGateLength.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // grpAcquisition
            // 
            this.grpAcquisition.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpAcquisition.BarHeight = 29;
            this.grpAcquisition.Caption = "";
            this.grpAcquisition.ClientColor = System.Drawing.SystemColors.Control;
            this.grpAcquisition.Collapsed = false;
            this.grpAcquisition.Controls.Add(this.txtZoneName);
            this.grpAcquisition.Controls.Add(this.lblZoneName);
            this.grpAcquisition.Controls.Add(this.valFilterType);
            this.grpAcquisition.Controls.Add(this.valFilter2);
            this.grpAcquisition.Controls.Add(this.valFilter1);
            this.grpAcquisition.Controls.Add(this.valPresentations);
            this.grpAcquisition.Controls.Add(this.valSizingCorrectionFactor);
            this.grpAcquisition.Controls.Add(this.valRotaryPosition);
            this.grpAcquisition.Controls.Add(this.valReflectorSize);
            this.grpAcquisition.Controls.Add(this.valUsage);
            this.grpAcquisition.Controls.Add(this.valGateThreshold);
            this.grpAcquisition.Controls.Add(this.valGlobalGain);
            this.grpAcquisition.Controls.Add(this.valGain);
            this.grpAcquisition.Controls.Add(this.plasticToolStrip1);
            this.grpAcquisition.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpAcquisition.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.All;
            this.grpAcquisition.Glyph = null;
            this.grpAcquisition.Location = new System.Drawing.Point(0, 677);
            this.grpAcquisition.Name = "grpAcquisition";
            this.grpAcquisition.Size = new System.Drawing.Size(484, 228);
            this.grpAcquisition.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Plastic;
            this.grpAcquisition.TabIndex = 15;
            this.toolTipProvider.SetToolTipImage(this.grpAcquisition, null);
            // 
            // txtZoneName
            // 
            this.txtZoneName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZoneName.Location = new System.Drawing.Point(106, 205);
            this.txtZoneName.MaximumSize = new System.Drawing.Size(1000, 18);
            this.txtZoneName.Name = "txtZoneName";
            this.txtZoneName.Size = new System.Drawing.Size(100, 18);
            this.txtZoneName.TabIndex = 44;
            this.toolTipProvider.SetToolTipImage(this.txtZoneName, null);
            this.txtZoneName.TextChanged += new System.EventHandler(this.txtZoneName_TextChanged);
            // 
            // lblZoneName
            // 
            this.lblZoneName.AutoSize = true;
            this.lblZoneName.Location = new System.Drawing.Point(3, 205);
            this.lblZoneName.Name = "lblZoneName";
            this.lblZoneName.Size = new System.Drawing.Size(94, 13);
            this.lblZoneName.TabIndex = 43;
            this.lblZoneName.Text = "$2208 Zone Name";
            this.toolTipProvider.SetToolTipImage(this.lblZoneName, null);
            // 
            // valFilterType
            // 
            this.valFilterType.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFilterType.CaptionWidth = 149;
            this.valFilterType.ComboWidth = 100;
            this.valFilterType.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.Fill;
            this.valFilterType.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Standard;
            this.valFilterType.Location = new System.Drawing.Point(4, 149);
            this.valFilterType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valFilterType.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valFilterType.MinimumSize = new System.Drawing.Size(100, 15);
            this.valFilterType.Name = "valFilterType";
            this.valFilterType.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valFilterType.ShowUnits = false;
            this.valFilterType.Size = new System.Drawing.Size(252, 15);
            this.valFilterType.TabIndex = 42;
            this.valFilterType.Text = "$2109 Filter";
            this.valFilterType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valFilterType, null);
            this.valFilterType.UnitWidth = 5;
            this.valFilterType.Value = "";
            this.valFilterType.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valFilterType.Changed += new System.EventHandler(this.valFilterType_Changed);
            // 
            // valFilter2
            // 
            this.valFilter2.AllowMouseScrollWheel = true;
            this.valFilter2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.valFilter2.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFilter2.CaptionWidth = 100;
            this.valFilter2.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Spinner;
            this.valFilter2.FillVisible = true;
            this.valFilter2.Format = "0.00";
            this.valFilter2.HardMax = 1E+07F;
            this.valFilter2.HardMin = 0.1F;
            this.valFilter2.HideDisabledText = false;
            this.valFilter2.Image = null;
            this.valFilter2.Increment = 0.1F;
            this.valFilter2.Key = null;
            this.valFilter2.Location = new System.Drawing.Point(264, 149);
            this.valFilter2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valFilter2.Max = 100F;
            this.valFilter2.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valFilter2.Min = 0.1F;
            this.valFilter2.MinimumSize = new System.Drawing.Size(80, 15);
            this.valFilter2.Name = "valFilter2";
            this.valFilter2.OverrideMax = true;
            this.valFilter2.ScaleValue = 0.1F;
            this.valFilter2.ShowDisabledValue = true;
            this.valFilter2.Size = new System.Drawing.Size(109, 15);
            this.valFilter2.TabIndex = 41;
            this.valFilter2.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valFilter2, null);
            this.valFilter2.UnitLabel = "MHz   to";
            this.valFilter2.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valFilter2.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valFilter2.UnitWidth = 45;
            this.valFilter2.Value = 0.1F;
            this.valFilter2.ValueCM = 0.01F;
            this.valFilter2.ValueDM = 0.001F;
            this.valFilter2.ValueFT = 0.000328084F;
            this.valFilter2.ValueIN = 0.00393701F;
            this.valFilter2.ValueM = 0.0001F;
            this.valFilter2.ValueMM = 0.1F;
            this.valFilter2.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valFilter1
            // 
            this.valFilter1.AllowMouseScrollWheel = true;
            this.valFilter1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.valFilter1.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valFilter1.CaptionWidth = 100;
            this.valFilter1.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Spinner;
            this.valFilter1.FillVisible = true;
            this.valFilter1.Format = "0.00";
            this.valFilter1.HardMax = 1E+07F;
            this.valFilter1.HardMin = 0.1F;
            this.valFilter1.HideDisabledText = false;
            this.valFilter1.Image = null;
            this.valFilter1.Increment = 0.1F;
            this.valFilter1.Key = null;
            this.valFilter1.Location = new System.Drawing.Point(378, 149);
            this.valFilter1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valFilter1.Max = 100F;
            this.valFilter1.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valFilter1.Min = 0.1F;
            this.valFilter1.MinimumSize = new System.Drawing.Size(80, 15);
            this.valFilter1.Name = "valFilter1";
            this.valFilter1.OverrideMax = true;
            this.valFilter1.ScaleValue = 0.1F;
            this.valFilter1.ShowDisabledValue = true;
            this.valFilter1.Size = new System.Drawing.Size(95, 15);
            this.valFilter1.TabIndex = 40;
            this.valFilter1.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valFilter1, null);
            this.valFilter1.UnitLabel = "MHz";
            this.valFilter1.UnitMode = SYTAREX.UI.UnitModes.MHz;
            this.valFilter1.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valFilter1.UnitWidth = 30;
            this.valFilter1.Value = 0.1F;
            this.valFilter1.ValueCM = 0.01F;
            this.valFilter1.ValueDM = 0.001F;
            this.valFilter1.ValueFT = 0.000328084F;
            this.valFilter1.ValueIN = 0.00393701F;
            this.valFilter1.ValueM = 0.0001F;
            this.valFilter1.ValueMM = 0.1F;
            this.valFilter1.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valPresentations
            // 
            this.valPresentations.CaptionWidth = 61;
            this.valPresentations.ComboWidth = 337;
            this.valPresentations.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.Fill;
            this.valPresentations.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Standard;
            this.valPresentations.Location = new System.Drawing.Point(3, 187);
            this.valPresentations.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valPresentations.MinimumSize = new System.Drawing.Size(100, 15);
            this.valPresentations.Name = "valPresentations";
            this.valPresentations.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valPresentations.ShowUnits = true;
            this.valPresentations.Size = new System.Drawing.Size(485, 15);
            this.valPresentations.TabIndex = 38;
            this.valPresentations.Text = "$2025 Presentations";
            this.valPresentations.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valPresentations, null);
            this.valPresentations.UnitWidth = 44;
            this.valPresentations.Value = "";
            this.valPresentations.Values = ((System.Collections.Generic.List<string>)(resources.GetObject("valPresentations.Values")));
            this.valPresentations.ValueTag = "";
            this.valPresentations.ValueTags = ((System.Collections.Generic.List<object>)(resources.GetObject("valPresentations.ValueTags")));
            this.valPresentations.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valPresentations.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valSizingCorrectionFactor
            // 
            this.valSizingCorrectionFactor.AllowMouseScrollWheel = true;
            this.valSizingCorrectionFactor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valSizingCorrectionFactor.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valSizingCorrectionFactor.CaptionWidth = 100;
            this.valSizingCorrectionFactor.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valSizingCorrectionFactor.FillVisible = true;
            this.valSizingCorrectionFactor.Format = "0.00";
            this.valSizingCorrectionFactor.HardMax = 1E+07F;
            this.valSizingCorrectionFactor.HardMin = -1E+07F;
            this.valSizingCorrectionFactor.HideDisabledText = false;
            this.valSizingCorrectionFactor.Image = null;
            this.valSizingCorrectionFactor.Increment = 1F;
            this.valSizingCorrectionFactor.Key = null;
            this.valSizingCorrectionFactor.Location = new System.Drawing.Point(3, 111);
            this.valSizingCorrectionFactor.Max = 100F;
            this.valSizingCorrectionFactor.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valSizingCorrectionFactor.Min = 0F;
            this.valSizingCorrectionFactor.MinimumSize = new System.Drawing.Size(80, 15);
            this.valSizingCorrectionFactor.Name = "valSizingCorrectionFactor";
            this.valSizingCorrectionFactor.OverrideMax = true;
            this.valSizingCorrectionFactor.ScaleValue = 0F;
            this.valSizingCorrectionFactor.ShowDisabledValue = true;
            this.valSizingCorrectionFactor.Size = new System.Drawing.Size(485, 15);
            this.valSizingCorrectionFactor.TabIndex = 9;
            this.valSizingCorrectionFactor.Text = "$1757 Sizing Correction";
            this.valSizingCorrectionFactor.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valSizingCorrectionFactor, null);
            this.valSizingCorrectionFactor.UnitLabel = "mm";
            this.valSizingCorrectionFactor.UnitMode = SYTAREX.UI.UnitModes.mm;
            this.valSizingCorrectionFactor.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valSizingCorrectionFactor.UnitWidth = 45;
            this.valSizingCorrectionFactor.Value = 0F;
            this.valSizingCorrectionFactor.ValueCM = 0F;
            this.valSizingCorrectionFactor.ValueDM = 0F;
            this.valSizingCorrectionFactor.ValueFT = 0F;
            this.valSizingCorrectionFactor.ValueIN = 0F;
            this.valSizingCorrectionFactor.ValueM = 0F;
            this.valSizingCorrectionFactor.ValueMM = 0F;
            this.valSizingCorrectionFactor.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valRotaryPosition
            // 
            this.valRotaryPosition.AllowMouseScrollWheel = true;
            this.valRotaryPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valRotaryPosition.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valRotaryPosition.CaptionWidth = 100;
            this.valRotaryPosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valRotaryPosition.FillVisible = true;
            this.valRotaryPosition.Format = "0.00";
            this.valRotaryPosition.HardMax = 1E+07F;
            this.valRotaryPosition.HardMin = -1E+07F;
            this.valRotaryPosition.HideDisabledText = false;
            this.valRotaryPosition.Image = null;
            this.valRotaryPosition.Increment = 1F;
            this.valRotaryPosition.Key = null;
            this.valRotaryPosition.Location = new System.Drawing.Point(3, 130);
            this.valRotaryPosition.Max = 100F;
            this.valRotaryPosition.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valRotaryPosition.Min = 0F;
            this.valRotaryPosition.MinimumSize = new System.Drawing.Size(80, 15);
            this.valRotaryPosition.Name = "valRotaryPosition";
            this.valRotaryPosition.OverrideMax = true;
            this.valRotaryPosition.ScaleValue = 0F;
            this.valRotaryPosition.ShowDisabledValue = true;
            this.valRotaryPosition.Size = new System.Drawing.Size(485, 15);
            this.valRotaryPosition.TabIndex = 8;
            this.valRotaryPosition.Text = "$1755 Rotary Position";
            this.valRotaryPosition.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valRotaryPosition, null);
            this.valRotaryPosition.UnitLabel = "mm";
            this.valRotaryPosition.UnitMode = SYTAREX.UI.UnitModes.mm;
            this.valRotaryPosition.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valRotaryPosition.UnitWidth = 45;
            this.valRotaryPosition.Value = 0F;
            this.valRotaryPosition.ValueCM = 0F;
            this.valRotaryPosition.ValueDM = 0F;
            this.valRotaryPosition.ValueFT = 0F;
            this.valRotaryPosition.ValueIN = 0F;
            this.valRotaryPosition.ValueM = 0F;
            this.valRotaryPosition.ValueMM = 0F;
            this.valRotaryPosition.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valReflectorSize
            // 
            this.valReflectorSize.AllowMouseScrollWheel = true;
            this.valReflectorSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valReflectorSize.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valReflectorSize.CaptionWidth = 100;
            this.valReflectorSize.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valReflectorSize.FillVisible = true;
            this.valReflectorSize.Format = "0.00";
            this.valReflectorSize.HardMax = 1E+07F;
            this.valReflectorSize.HardMin = -1E+07F;
            this.valReflectorSize.HideDisabledText = false;
            this.valReflectorSize.Image = null;
            this.valReflectorSize.Increment = 1F;
            this.valReflectorSize.Key = null;
            this.valReflectorSize.Location = new System.Drawing.Point(3, 92);
            this.valReflectorSize.Max = 100F;
            this.valReflectorSize.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valReflectorSize.Min = 0F;
            this.valReflectorSize.MinimumSize = new System.Drawing.Size(80, 15);
            this.valReflectorSize.Name = "valReflectorSize";
            this.valReflectorSize.OverrideMax = true;
            this.valReflectorSize.ScaleValue = 0F;
            this.valReflectorSize.ShowDisabledValue = true;
            this.valReflectorSize.Size = new System.Drawing.Size(485, 15);
            this.valReflectorSize.TabIndex = 7;
            this.valReflectorSize.Text = "$1756 Reflector Size";
            this.valReflectorSize.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valReflectorSize, null);
            this.valReflectorSize.UnitLabel = "mm";
            this.valReflectorSize.UnitMode = SYTAREX.UI.UnitModes.mm;
            this.valReflectorSize.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valReflectorSize.UnitWidth = 45;
            this.valReflectorSize.Value = 0F;
            this.valReflectorSize.ValueCM = 0F;
            this.valReflectorSize.ValueDM = 0F;
            this.valReflectorSize.ValueFT = 0F;
            this.valReflectorSize.ValueIN = 0F;
            this.valReflectorSize.ValueM = 0F;
            this.valReflectorSize.ValueMM = 0F;
            this.valReflectorSize.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valUsage
            // 
            this.valUsage.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valUsage.CaptionWidth = 337;
            this.valUsage.ComboWidth = 100;
            this.valUsage.ContentSizeMode = SYTAREX.UI.Graphite.ContentSizeModes.Fill;
            this.valUsage.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.Standard;
            this.valUsage.Location = new System.Drawing.Point(3, 168);
            this.valUsage.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valUsage.MinimumSize = new System.Drawing.Size(100, 15);
            this.valUsage.Name = "valUsage";
            this.valUsage.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valUsage.ShowUnits = true;
            this.valUsage.Size = new System.Drawing.Size(485, 15);
            this.valUsage.TabIndex = 6;
            this.valUsage.Text = "$1585 Usage";
            this.valUsage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valUsage, null);
            this.valUsage.UnitWidth = 44;
            this.valUsage.Value = "";
            this.valUsage.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valUsage.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valGateThreshold
            // 
            this.valGateThreshold.AllowMouseScrollWheel = true;
            this.valGateThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valGateThreshold.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGateThreshold.CaptionWidth = 100;
            this.valGateThreshold.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valGateThreshold.FillVisible = true;
            this.valGateThreshold.Format = "0.00";
            this.valGateThreshold.HardMax = 1E+07F;
            this.valGateThreshold.HardMin = -1E+07F;
            this.valGateThreshold.HideDisabledText = false;
            this.valGateThreshold.Image = null;
            this.valGateThreshold.Increment = 1F;
            this.valGateThreshold.Key = null;
            this.valGateThreshold.Location = new System.Drawing.Point(3, 73);
            this.valGateThreshold.Max = 100F;
            this.valGateThreshold.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valGateThreshold.Min = 0F;
            this.valGateThreshold.MinimumSize = new System.Drawing.Size(80, 15);
            this.valGateThreshold.Name = "valGateThreshold";
            this.valGateThreshold.OverrideMax = true;
            this.valGateThreshold.ScaleValue = 0F;
            this.valGateThreshold.ShowDisabledValue = true;
            this.valGateThreshold.Size = new System.Drawing.Size(485, 15);
            this.valGateThreshold.TabIndex = 4;
            this.valGateThreshold.Text = "$1753 Gate Threshold";
            this.valGateThreshold.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valGateThreshold, null);
            this.valGateThreshold.UnitLabel = "%";
            this.valGateThreshold.UnitMode = SYTAREX.UI.UnitModes.Per;
            this.valGateThreshold.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valGateThreshold.UnitWidth = 45;
            this.valGateThreshold.Value = 0F;
            this.valGateThreshold.ValueCM = 0F;
            this.valGateThreshold.ValueDM = 0F;
            this.valGateThreshold.ValueFT = 0F;
            this.valGateThreshold.ValueIN = 0F;
            this.valGateThreshold.ValueM = 0F;
            this.valGateThreshold.ValueMM = 0F;
            this.valGateThreshold.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valGlobalGain
            // 
            this.valGlobalGain.AllowMouseScrollWheel = true;
            this.valGlobalGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valGlobalGain.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGlobalGain.CaptionWidth = 100;
            this.valGlobalGain.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valGlobalGain.FillVisible = true;
            this.valGlobalGain.Format = "0.0";
            this.valGlobalGain.HardMax = 1E+07F;
            this.valGlobalGain.HardMin = -1E+07F;
            this.valGlobalGain.HideDisabledText = false;
            this.valGlobalGain.Image = null;
            this.valGlobalGain.Increment = 1F;
            this.valGlobalGain.Key = null;
            this.valGlobalGain.Location = new System.Drawing.Point(3, 54);
            this.valGlobalGain.Max = 100F;
            this.valGlobalGain.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valGlobalGain.Min = 0F;
            this.valGlobalGain.MinimumSize = new System.Drawing.Size(80, 15);
            this.valGlobalGain.Name = "valGlobalGain";
            this.valGlobalGain.OverrideMax = true;
            this.valGlobalGain.ScaleValue = 0F;
            this.valGlobalGain.ShowDisabledValue = true;
            this.valGlobalGain.Size = new System.Drawing.Size(485, 15);
            this.valGlobalGain.TabIndex = 3;
            this.valGlobalGain.Text = "$1752 Global Gain";
            this.valGlobalGain.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valGlobalGain, null);
            this.valGlobalGain.UnitLabel = "dB";
            this.valGlobalGain.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valGlobalGain.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valGlobalGain.UnitWidth = 45;
            this.valGlobalGain.Value = 0F;
            this.valGlobalGain.ValueCM = 0F;
            this.valGlobalGain.ValueDM = 0F;
            this.valGlobalGain.ValueFT = 0F;
            this.valGlobalGain.ValueIN = 0F;
            this.valGlobalGain.ValueM = 0F;
            this.valGlobalGain.ValueMM = 0F;
            this.valGlobalGain.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // valGain
            // 
            this.valGain.AllowMouseScrollWheel = true;
            this.valGain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valGain.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valGain.CaptionWidth = 100;
            this.valGain.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valGain.FillVisible = true;
            this.valGain.Format = "0.0";
            this.valGain.HardMax = 1E+07F;
            this.valGain.HardMin = -1E+07F;
            this.valGain.HideDisabledText = false;
            this.valGain.Image = null;
            this.valGain.Increment = 1F;
            this.valGain.Key = null;
            this.valGain.Location = new System.Drawing.Point(3, 35);
            this.valGain.Max = 100F;
            this.valGain.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valGain.Min = 0F;
            this.valGain.MinimumSize = new System.Drawing.Size(80, 15);
            this.valGain.Name = "valGain";
            this.valGain.OverrideMax = true;
            this.valGain.ScaleValue = 0F;
            this.valGain.ShowDisabledValue = true;
            this.valGain.Size = new System.Drawing.Size(485, 15);
            this.valGain.TabIndex = 2;
            this.valGain.Text = "$1751 Gain";
            this.valGain.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valGain, null);
            this.valGain.UnitLabel = "dB";
            this.valGain.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valGain.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valGain.UnitWidth = 45;
            this.valGain.Value = 0F;
            this.valGain.ValueCM = 0F;
            this.valGain.ValueDM = 0F;
            this.valGain.ValueFT = 0F;
            this.valGain.ValueIN = 0F;
            this.valGain.ValueM = 0F;
            this.valGain.ValueMM = 0F;
            this.valGain.Changed += new System.EventHandler(this.BaseUpdateDrawing);
            // 
            // plasticToolStrip1
            // 
            this.plasticToolStrip1.AutoSize = false;
            this.plasticToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.plasticToolStrip1.ClickThrough = true;
            this.plasticToolStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.plasticToolStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.plasticToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdCollapseAcquisition,
            this.lblAcquisition});
            this.plasticToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.plasticToolStrip1.Name = "plasticToolStrip1";
            this.plasticToolStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.plasticToolStrip1.OverrideBackground = false;
            this.plasticToolStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticToolStrip1.ShowButtonAlways = true;
            this.plasticToolStrip1.ShowDropButtonAlways = false;
            this.plasticToolStrip1.Size = new System.Drawing.Size(484, 30);
            this.plasticToolStrip1.SuppressHighlighting = false;
            this.plasticToolStrip1.TabIndex = 1;
            this.plasticToolStrip1.Text = "plasticToolStrip2";
            this.toolTipProvider.SetToolTipImage(this.plasticToolStrip1, null);
            // 
            // cmdCollapseAcquisition
            // 
            this.cmdCollapseAcquisition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdCollapseAcquisition.Image = Properties.Resources.GroupExpanded;
            this.cmdCollapseAcquisition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdCollapseAcquisition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCollapseAcquisition.Name = "cmdCollapseAcquisition";
            this.cmdCollapseAcquisition.Size = new System.Drawing.Size(18, 22);
            this.cmdCollapseAcquisition.Text = "toolStripButton1";
            this.toolTipProvider.SetToolTipImage(this.cmdCollapseAcquisition, null);
            this.cmdCollapseAcquisition.Click += new System.EventHandler(this.cmdCollapseAcquisition_Click);
            // 
            // lblAcquisition
            // 
            this.lblAcquisition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAcquisition.Image = Properties.Resources.AScan;
            this.lblAcquisition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblAcquisition.Name = "lblAcquisition";
            this.lblAcquisition.Size = new System.Drawing.Size(85, 22);
            this.lblAcquisition.Text = "Acquisition";
            this.toolTipProvider.SetToolTipImage(this.lblAcquisition, null);
            // 
            // valCrop
            // 
            this.valCrop.AllowMouseScrollWheel = true;
            this.valCrop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valCrop.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valCrop.CaptionWidth = 100;
            this.valCrop.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valCrop.FillVisible = true;
            this.valCrop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valCrop.Format = "0.0";
            this.valCrop.HardMax = 1E+07F;
            this.valCrop.HardMin = 0F;
            this.valCrop.HideDisabledText = false;
            this.valCrop.Image = null;
            this.valCrop.Increment = 1F;
            this.valCrop.Key = null;
            this.valCrop.Location = new System.Drawing.Point(3, 34);
            this.valCrop.Max = 100F;
            this.valCrop.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valCrop.Min = 0F;
            this.valCrop.MinimumSize = new System.Drawing.Size(80, 15);
            this.valCrop.Name = "valCrop";
            this.valCrop.OverrideMax = true;
            this.valCrop.ScaleValue = 0F;
            this.valCrop.ShowDisabledValue = true;
            this.valCrop.Size = new System.Drawing.Size(485, 15);
            this.valCrop.TabIndex = 5;
            this.valCrop.Text = "$1989 Crop";
            this.valCrop.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valCrop, null);
            this.valCrop.UnitLabel = null;
            this.valCrop.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valCrop.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valCrop.UnitWidth = 45;
            this.valCrop.Value = 0F;
            this.valCrop.ValueCM = 0F;
            this.valCrop.ValueDM = 0F;
            this.valCrop.ValueFT = 0F;
            this.valCrop.ValueIN = 0F;
            this.valCrop.ValueM = 0F;
            this.valCrop.ValueMM = 0F;
            this.valCrop.Changed += new System.EventHandler(this.CropChanged);
            // 
            // beamStyle1
            // 
            this.beamStyle1.AlwaysShowFill = true;
            this.beamStyle1.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.beamStyle1.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.beamStyle1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.beamStyle1.Image = null;
            this.beamStyle1.Location = new System.Drawing.Point(0, 126);
            this.beamStyle1.Name = "beamStyle1";
            this.beamStyle1.Plastic = false;
            this.beamStyle1.RenderStyle = BeamRenderStyle.SolidBeam;
            this.beamStyle1.ShowSeperator = false;
            this.beamStyle1.Size = new System.Drawing.Size(484, 28);
            this.beamStyle1.TabIndex = 7;
            this.beamStyle1.Text = "beamStyle1";
            this.beamStyle1.Title = "";
            this.toolTipProvider.SetToolTipImage(this.beamStyle1, null);
            this.beamStyle1.TopBorder = false;
            this.beamStyle1.Changed += new System.EventHandler(this.beamStyle1_Changed);
            // 
            // valInstrumentID
            // 
            this.valInstrumentID.AllowMouseScrollWheel = true;
            this.valInstrumentID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valInstrumentID.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valInstrumentID.CaptionWidth = 100;
            this.valInstrumentID.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Standard;
            this.valInstrumentID.FillVisible = true;
            this.valInstrumentID.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valInstrumentID.Format = "0";
            this.valInstrumentID.HardMax = 1E+07F;
            this.valInstrumentID.HardMin = 0F;
            this.valInstrumentID.HideDisabledText = false;
            this.valInstrumentID.Image = null;
            this.valInstrumentID.Increment = 1F;
            this.valInstrumentID.Key = null;
            this.valInstrumentID.Location = new System.Drawing.Point(3, 157);
            this.valInstrumentID.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valInstrumentID.Max = 10F;
            this.valInstrumentID.MaximumSize = new System.Drawing.Size(500, 15);
            this.valInstrumentID.Min = 1F;
            this.valInstrumentID.MinimumSize = new System.Drawing.Size(30, 15);
            this.valInstrumentID.Name = "valInstrumentID";
            this.valInstrumentID.OverrideMax = true;
            this.valInstrumentID.ScaleValue = 1F;
            this.valInstrumentID.ShowDisabledValue = true;
            this.valInstrumentID.Size = new System.Drawing.Size(485, 15);
            this.valInstrumentID.TabIndex = 24;
            this.valInstrumentID.Text = "$$$$ Instrument ID";
            this.valInstrumentID.TicSpace = 0F;
            this.toolTipProvider.SetToolTip(this.valInstrumentID, "$$$$ Instrument ID");
            this.toolTipProvider.SetToolTipImage(this.valInstrumentID, null);
            this.valInstrumentID.UnitLabel = "";
            this.valInstrumentID.UnitMode = SYTAREX.UI.UnitModes.None;
            this.valInstrumentID.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valInstrumentID.UnitWidth = 45;
            this.valInstrumentID.Value = 1F;
            this.valInstrumentID.ValueCM = 0.1F;
            this.valInstrumentID.ValueDM = 0.01F;
            this.valInstrumentID.ValueFT = 0.00328084F;
            this.valInstrumentID.ValueIN = 0.0393701F;
            this.valInstrumentID.ValueM = 0.001F;
            this.valInstrumentID.ValueMM = 1F;
            this.valInstrumentID.Changed += new System.EventHandler(this.ValInstrumentID_Changed);
            // 
            // UTProbePropertiesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(484, 894);
            this.Controls.Add(this.grpAcquisition);
            this.theHelpProvider.SetHelpKeyword(this, "UT Probe Configuration.html");
            this.theHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "UTProbePropertiesForm";
            this.Opacity = 1D;
            this.theHelpProvider.SetShowHelp(this, true);
            this.toolTipProvider.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.frmUTProbe_Load);
            this.Controls.SetChildIndex(this.groupBeam, 0);
            this.Controls.SetChildIndex(this.groupTransducer, 0);
            this.Controls.SetChildIndex(this.grpWedge, 0);
            this.Controls.SetChildIndex(this.grpAcquisition, 0);
            this.groupTransducer.ResumeLayout(false);
            this.groupTransducer.PerformLayout();
            this.grpWedge.ResumeLayout(false);
            this.grpWedge.PerformLayout();
            this.groupBeam.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.toolbarBeam.ResumeLayout(false);
            this.toolbarBeam.PerformLayout();
            this.grpAcquisition.ResumeLayout(false);
            this.grpAcquisition.PerformLayout();
            this.plasticToolStrip1.ResumeLayout(false);
            this.plasticToolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private SYTAREX.UI.Plastic.PlasticToolStrip toolbarBeam;
        private System.Windows.Forms.ToolStripLabel beamLabel;
        private System.Windows.Forms.ToolStripButton cmdShowVPathDistance;
        private System.Windows.Forms.ToolStripButton cmdShowSurfaceDistance;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton cmdShowNearField;
        private System.Windows.Forms.ToolStripButton cmdShowBeamSpread;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// This is a label used as a button through its Click handler. Its expanded or collapsed
        /// icon is kept by SetImage in UpdateDialogState.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel cmdCollapseBeam;
        private System.Windows.Forms.ToolStripButton cmdAScan;
        /// <summary>
        /// Its icon follows VelocityMode through SetImage in UpdateToolbarState.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdBeamMode;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamModeShear;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamModeCompression;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamModeBoth;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private SYTAREX.UI.Graphite.SpinSlider valGateStart;
        private SYTAREX.UI.Graphite.SpinSlider valGateLength;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        /// <summary>
        /// It stays enabled in every transmission mode, so pitch-catch receive can always be left.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdTransmissionMode;
        private System.Windows.Forms.ToolStripMenuItem pulseEchoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pitchCatchTransmitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pitchCatchReceiveToolStripMenuItem;
        /// <summary>
        /// This group is docked to the top, and its Bottom decides the form height after each
        /// UpdateDialogState.
        /// </summary>
        private SYTAREX.UI.Graphite.GroupBox grpAcquisition;
        private SYTAREX.UI.Plastic.PlasticToolStrip plasticToolStrip1;
        private System.Windows.Forms.ToolStripLabel cmdCollapseAcquisition;
        private System.Windows.Forms.ToolStripLabel lblAcquisition;
        private SYTAREX.UI.Graphite.SpinSlider valGain;
        private SYTAREX.UI.Graphite.SpinSlider valGateThreshold;
        private SYTAREX.UI.Graphite.SpinSlider valGlobalGain;
        private SYTAREX.UI.Graphite.SpinSlider valSizingCorrectionFactor;
        private SYTAREX.UI.Graphite.SpinSlider valRotaryPosition;
        private SYTAREX.UI.Graphite.SpinSlider valReflectorSize;
        /// <summary>
        /// Menu texts are stored as they are in UsageLabel.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinCombo valUsage;
        /// <summary>
        /// The model stores the selected item's tag, a Presentations value, not the display text.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinMultiCombo valPresentations;
        /// <summary>
        /// This right-hand slider holds the only cutoff for Low and High Pass and the upper bound
        /// for Band Pass.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valFilter1;
        /// <summary>
        /// This left-hand slider is shown only for Band Pass and holds the lower bound.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valFilter2;
        /// <summary>
        /// Its text value selects the filter branch in both copy methods and in
        /// SetFiilterVisibility.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinCombo valFilterType;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Its icon follows the crop type through SetImage in UpdateCropState. It is disabled in
        /// pitch-catch receive.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdCropMode;
        private System.Windows.Forms.ToolStripMenuItem cmdCropSkips;
        private System.Windows.Forms.ToolStripMenuItem cmdCropDistance;
        private System.Windows.Forms.ToolStripMenuItem cmdCropTime;
        /// <summary>
        /// One slider serves every crop type. UpdateCropState sets its caption, unit and range, and
        /// CropChanged writes it back to the active crop field.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valCrop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton cmdShowShells;
        /// <summary>
        /// Enabled tracks Probe.VisualizationsAllowed. When visualizations are not allowed, the
        /// model flag is switched off too.
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdPressureMap;
        private System.Windows.Forms.ToolStripMenuItem cmdDistanceFromWedge;
        private System.Windows.Forms.ToolStripMenuItem cmdTimeFromWedge;
        /// <summary>
        /// Its text reaches Probe.ZoneName on every change and again on the full UI-to-model copy.
        /// </summary>
        private System.Windows.Forms.TextBox txtZoneName;
        private System.Windows.Forms.Label lblZoneName;
        private System.Windows.Forms.ToolStripButton cmdShowParallelBeamSpread;
        private System.Windows.Forms.ToolStripMenuItem cmdDepthFromInterface;
        /// <summary>
        /// The designer gives it no items. OnLoad replaces its DropDown with the gate gallery.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdChooseGate;
        /// <summary>
        /// Pressed means reflect off the weld, stored inverted as Probe.IgnoreWeld.
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmdReflectWeld;
        /// <summary>
        /// Its parameters go to the probe on every change and in CopyUIToProbeModel, and come back
        /// in CopyProbeModelToUI.
        /// </summary>
        private BeamStyle beamStyle1;
        /// <summary>
        /// It is kept in step with Probe.Transducer.InstrumentID only by CopyModelToUI and
        /// CopyUIToModel.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valInstrumentID;
    }
}
