/*
 * Binds one probe's position, angle, display and pin settings to sliders, toolbar toggles and
 * menus on a panel. Data flows both ways. UpdateReadouts pulls model values into the controls
 * through LoadProbe and then locks sliders by piece type, pin mode and wedge mode. Each control
 * handler pushes its value back into the probe and asks for a render. Renaming uses a text box
 * over the header that is built on first use, with bounds checking suspended while it is shown,
 * and the transverse angle is kept in one of two probe fields chosen by the origin menu.
 */
using ZennoRia.TOFD;
using ZennoRia.UTObjects;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.Base
{
    /// <summary>
    /// An editing panel bound to one probe. Each control writes straight to the probe and asks for
    /// a redraw; mirroring and renaming also record an undo step.
    /// </summary>
    public class ProbeEditPanel : ProbePanel
    {
        // UI
        TextBox _textBoxRename;

        #region autocodegen
        /// <summary>
        /// Holds every tooltip set in InitializeComponent, with a 1000 initial delay and a 10000
        /// show delay.
        /// </summary>
        protected SYTAREX.UI.Popups.SuperTooltip toolTips;
        /// <summary>
        /// Each of these sliders writes one probe field in its Changed handler, and LoadProbe
        /// writes the fields back into them.
        /// </summary>
        protected SYTAREX.UI.Graphite.SpinSlider valAngleOffset;
        protected SYTAREX.UI.Graphite.SpinSlider valFrontPosition;
        protected SYTAREX.UI.Graphite.SpinSlider valTopPosition;
        protected SYTAREX.UI.Graphite.SpinSlider valFrontY;
        ToolStripButton cmdShowProbeProperties;
        /// <summary>
        /// Protected so derived panels can reach it; AddToolDropDownItem appends to its drop-down
        /// list.
        /// </summary>
        protected ToolStripDropDownButton cmdProbeTools;
        protected ToolStripMenuItem cmdProbeClone;
        protected ToolStripMenuItem cmdDeleteProbe;
        protected ToolStripSeparator toolStripSeparator3;
        protected ToolStripMenuItem cmdProbeRename;
        protected ToolStripSeparator toolStripSeparatorMoveProbes;
        protected ToolStripMenuItem mnuProbeImport;
        protected ToolStripMenuItem mnuProbeExport;
        ToolStripSeparator toolStripSeparator2;
        protected internal ToolStripButton optProbeVisible;
        ToolStripSeparator toolStripSeparator1;
        ToolStripButton optShowProbeLabel;
        ToolStripButton optShowWedgePartNumber;
        ToolStripButton optShowTransducerPartNumber;
        ToolStripSeparator toolStripLabel5;
        ToolStripButton optShowDimWedge;
        ToolStripButton optShowDimPosition;
        /// <summary>
        /// Hidden in the designer, together with the TOFD toggles that follow it on the toolbar.
        /// </summary>
        protected ToolStripSeparator sepTOFD;
        protected ToolStripButton optMirrorProbe;
        /// <summary>
        /// Disabled in the designer. UpdatePinModeDisplay enables it only for axial pieces and
        /// swaps its image to match the pin mode.
        /// </summary>
        protected ToolStripDropDownButton optPin;
        ToolStripMenuItem mnuPinNone;
        ToolStripMenuItem mnuPinOD;
        ToolStripMenuItem mnuPinID;
        /// <summary>
        /// Hosts every toolbar item in the order given to Items.AddRange, from the properties
        /// button through to the pin drop-down.
        /// </summary>
        PlasticToolStrip toggleBar;
        protected ToolStripButton optTOFDShowCrossover;
        protected ToolStripButton optTOFDDeadZone;
        protected ToolStripButton optTOFDResolution;
        ToolStripSeparator toolStripSeparator5;
        ToolStripSeparator toolStripSeparator6;
        ToolStripMenuItem cmdMoveProbeLeft;
        ToolStripMenuItem cmdMoveProbeRight;
        protected ToolStripButton optTOFDLocusCurve;
        protected SYTAREX.UI.Popups.InfoTip infoTip;
        protected SYTAREX.UI.Graphite.SpinSlider valTransverseAngle;
        protected SYTAREX.UI.Plastic.ToolButton cmdTransverseAngleType;
        /// <summary>
        /// The drop-down menu attached to cmdTransverseAngleType in InitializeComponent; its two
        /// items choose the transverse angle origin.
        /// </summary>
        protected ContextMenuStrip acb;
        ToolStripMenuItem probeToolStripMenuItem;
        /// <summary>
        /// Its Click is wired to weldToolStripMenuItem_Click, so choosing it sets the origin to
        /// Weld.
        /// </summary>
        ToolStripMenuItem wedgeToolStripMenuItem;

        #endregion autocodegen

        public ProbeEditPanel()
        {
            // Localization must run after InitializeComponent, because it walks the controls and
            // components created there.
            InitializeComponent();
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, null);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);

            // In trial mode the whole panel is disabled, so none of these handlers can fire from
            // user input.
            Enabled = !Controller.TrialMode;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // The base handler runs first, and the rename check only follows it.
            base.OnMouseDoubleClick(e);

            // Only a double click inside the header starts a rename. The undo snapshot is taken
            // when editing starts, not when the name is committed.
            if (RectHeader().Contains(e.Location))
            {
                StartRename();
                Controller.UndoSnapshot("Rename Probe", null);
            }
        }

        /// <summary>
        /// Indexing Count - 1 assumes the drop-down is not empty; the designer fills it with ten
        /// items. A separator is added only when the last item is not one already, so repeated
        /// calls never stack two separators.
        /// </summary>
        protected void AddToolDropDownItem(ToolStripItem item)
        {
            if (!(cmdProbeTools.DropDownItems[cmdProbeTools.DropDownItems.Count - 1] is ToolStripSeparator))
                // Add a separator
                cmdProbeTools.DropDownItems.Add(new ToolStripSeparator());

            cmdProbeTools.DropDownItems.Add(item);
        }

        /// <summary>
        /// Elevation and rotation are locked for a wedge probe pinned on an axial piece. The
        /// transverse angle is also locked on a circumferential piece.
        /// </summary>
        public override void UpdateReadouts()
        {
            // Values are loaded even into sliders that are about to be disabled; the designer sets
            // ShowDisabledValue on them, so they still show the figure.
            LoadProbe();

            // For example, an axial piece with PinOD and a Wedge probe gives true, which locks
            // elevation, rotation and the transverse angle. An axial piece with PinNone gives
            // false and leaves all three free.
            bool viewProjectedData = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode != ProbePinModes.PinNone && Probe.WedgeMode == ProbeWedgeModes.Wedge;
            valFrontY.Enabled = !viewProjectedData;
            valAngleOffset.Enabled = !viewProjectedData;
            // On a circumferential piece viewProjectedData is false, because the piece is not
            // axial, so elevation and rotation stay enabled but the transverse angle is still
            // locked.
            valTransverseAngle.Enabled = !viewProjectedData && !(Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential);
        }

        /// <summary>
        /// This copies the model into the controls. UpdateReadouts calls it before working out
        /// which sliders are enabled.
        /// </summary>
        protected virtual void LoadProbe()
        {
            valAngleOffset.Value = _probe.OffsetAngle;
            valFrontPosition.Value = _probe.FrontPosition;
            valTopPosition.Value = _probe.SidePosition;
            valFrontY.Value = _probe.FrontY;
            // Mirrors valTransverseAngle_Changed: the Probe origin shows WedgeFrontAngle, and any
            // other origin shows TransverseAngle.
            valTransverseAngle.Value = _probe.TransverseAngleUIOrigin == TransverseAngleOrigins.Probe ? _probe.WedgeFrontAngle : _probe.TransverseAngle;

            // The toggle buttons take the probe's flags, so their checked state matches the model
            // before the user clicks.
            optShowDimPosition.Checked = _probe.ShowDimPosition;
            optShowDimWedge.Checked = _probe.ShowDimsWedge;
            optShowWedgePartNumber.Checked = _probe.ShowWedgePartNumber;
            optShowTransducerPartNumber.Checked = _probe.ShowTransducerPartNumber;
            optShowProbeLabel.Checked = _probe.ShowProbeLabel;
            optProbeVisible.Checked = _probe.DisplayOnDrawing;
            optMirrorProbe.Checked = _probe.Mirrored;
            // Refreshes the pin image and the enabled state of the pin button, which depends on
            // the current piece mode.
            UpdatePinModeDisplay(_probe.PinMode);

            // Keeps the origin button's image in step with the value source chosen just above.
            UpdateTransverseAngleDisplay();
        }

        /// <summary>
        /// The button image shows which origin the transverse angle is measured from: the probe
        /// front or the weld centre.
        /// </summary>
        protected virtual void UpdateTransverseAngleDisplay()
        {
            if (_probe.TransverseAngleUIOrigin == TransverseAngleOrigins.Probe)
                cmdTransverseAngleType.Image = Properties.Resources.ProbeAngleTransverse;
            else
                cmdTransverseAngleType.Image = Properties.Resources.ProbeAngleTransverse0;
        }

        void UpdatePinModeDisplay(ProbePinModes mode)
        {
            // Pinning is offered only on axial pieces, whatever mode the probe already holds.
            optPin.Enabled = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial;
            // Any mode other than PinOD or PinID, including PinNone, shows the PinNone image.
            switch (mode)
            {
                case ProbePinModes.PinOD:
                    optPin.Image = Properties.Resources.PinOD;
                    break;
                case ProbePinModes.PinID:
                    optPin.Image = Properties.Resources.PinID;
                    break;
                default:
                    optPin.Image = Properties.Resources.PinNone;
                    break;
            }
        }

        /// <summary>
        /// UpdateReadouts runs here because the pin mode feeds the enabled state of the position
        /// and angle sliders. The menu handlers render afterwards.
        /// </summary>
        private void SetProbePinMode(ProbePinModes mode)
        {
            // With no bound probe the mode is not stored, and no readouts are reloaded.
            if (_probe == null)
                return;
            _probe.PinMode = mode;
            // UpdateReadouts calls LoadProbe, which reaches UpdatePinModeDisplay, so the pin image
            // changes here as well.
            UpdateReadouts();
        }

        /// <summary>
        /// The rename box is created on first use and reused afterwards. Bounds checking stays
        /// suspended while it is visible; CancelRename resumes it.
        /// </summary>
        void StartRename()
        {
            if (_textBoxRename == null)
            {
                _textBoxRename = new TextBox();
                // Placed to the right of the glyph. With the designer width of 395 and a glyph 16
                // wide, X is 20 and the width is 395 - 20 - 10 = 365.
                _textBoxRename.Location = new Point(Glyph.Width + 4, 3);
                // The size is computed only when the box is first created and no Anchor is set, so
                // a later change in panel width does not resize it.
                _textBoxRename.Size = new Size(Width - _textBoxRename.Location.X - 10, 18);
                _textBoxRename.BorderStyle = BorderStyle.None;
                // Setting Parent adds the box to this panel's controls, so it draws over the
                // header.
                _textBoxRename.Parent = this;
                // Losing focus cancels the rename, so clicking away discards the typed name. Only
                // Return commits it.
                _textBoxRename.LostFocus += CancelRename;
                _textBoxRename.KeyDown += TextBoxRenameKeyDown;
            }

            // Suspended on every start, including reuse, and paired with the ResumeBoundsCheck in
            // CancelRename.
            SuspendBoundsCheck();

            // The box is reloaded from the current name each time, so text from an abandoned edit
            // does not carry over.
            _textBoxRename.Text = Probe.Name;
            _textBoxRename.Visible = true;
            // The box takes focus here so that the LostFocus handler fires once the user clicks
            // elsewhere.
            _textBoxRename.Focus();
        }

        private void CancelRename(object sender, EventArgs e)
        {
            // Shared by focus loss and both keys. It only hides the box and never touches the
            // probe name.
            _textBoxRename.Visible = false;
            ResumeBoundsCheck();
        }

        /// <summary>
        /// Return writes the name before the box is hidden. Escape hides it without changing the
        /// name.
        /// </summary>
        private void TextBoxRenameKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The name is written before CancelRename hides the box, so the typed text is read
                // while the box is still shown.
                Probe.Name = _textBoxRename.Text;
                CancelRename(sender, e);
                // The render follows the name change, so the new label can appear on the drawing.
                RequestRender();
            }
            if (e.KeyCode == Keys.Escape)
                CancelRename(sender, e);
        }

        private void optShowWedgePartNumber_Click(object sender, EventArgs e)
        {
            // These buttons have CheckOnClick set, so Checked has already flipped by the time
            // Click runs; the handler copies the new state.
            _probe.ShowWedgePartNumber = optShowWedgePartNumber.Checked;
            RequestRender();
        }

        private void optShowDimPosition_Click(object sender, EventArgs e)
        {
            _probe.ShowDimPosition = optShowDimPosition.Checked;
            RequestRender();
        }

        private void optProbeVisible_Click(object sender, EventArgs e)
        {
            // Copies the already toggled check state into the probe's drawing visibility flag.
            _probe.DisplayOnDrawing = optProbeVisible.Checked;

            RequestRender();
        }

        /// <summary>
        /// Virtual, so derived panels can override how the front position is applied.
        /// </summary>
        protected virtual void valFrontPosition_Changed(object sender, EventArgs e)
        {
            _probe.FrontPosition = valFrontPosition.Value;
            RequestRender();
        }

        /// <summary>
        /// These slider handlers return when no probe is bound.
        /// </summary>
        private void valFrontY_Changed(object sender, EventArgs e)
        {
            if (_probe == null)
                return;
            // Copies the slider value into the probe's elevation field, then asks for a redraw.
            _probe.FrontY = valFrontY.Value;
            RequestRender();
        }

        private void valTopPosition_Changed(object sender, EventArgs e)
        {
            if (_probe == null)
                return;
            _probe.SidePosition = valTopPosition.Value;
            RequestRender();
        }

        private void valAngleOffset_Changed(object sender, EventArgs e)
        {
            if (_probe == null)
                return;
            _probe.OffsetAngle = valAngleOffset.Value;
            RequestRender();
        }

        private void mnuPinNone_Click(object sender, EventArgs e)
        {
            // A render is requested even when SetProbePinMode returned early because no probe is
            // bound.
            SetProbePinMode(ProbePinModes.PinNone);
            RequestRender();
        }

        private void mnuPinOD_Click(object sender, EventArgs e)
        {
            SetProbePinMode(ProbePinModes.PinOD);
            RequestRender();
        }

        private void mnuPinID_Click(object sender, EventArgs e)
        {
            SetProbePinMode(ProbePinModes.PinID);
            RequestRender();
        }

        private void optShowDimWedge_Click(object sender, EventArgs e)
        {
            _probe.ShowDimsWedge = optShowDimWedge.Checked;
            RequestRender();
        }

        private void optShowTransducerPartNumber_Click(object sender, EventArgs e)
        {
            _probe.ShowTransducerPartNumber = optShowTransducerPartNumber.Checked;
            RequestRender();
        }

        private void cmdShowProbeProperties_Click(object sender, EventArgs e)
        {
            ShowProbeProperties();
        }

        private void cmdDeleteProbe_Click(object sender, EventArgs e)
        {
            // Deletion is handed to Controller along with the bound probe; the panel itself keeps
            // no list of probes.
            Controller.DeleteProbe(Probe);
        }

        private void cmdProbeClone_Click(object sender, EventArgs e)
        {
            // Cloning is likewise handed to Controller with the bound probe.
            Controller.CloneProbe(Probe);
        }

        /// <summary>
        /// Both the slider and the stored front position are negated, so flipping the probe moves
        /// it to the other side of the reference. For example, -30 becomes 30. The undo snapshot is
        /// taken only after the flip and the render.
        /// </summary>
        private void optMirrorProbe_Click(object sender, EventArgs e)
        {
            valFrontPosition.Value *= -1;

            Probe.FrontPosition *= -1;

            // The button has CheckOnClick set, so Checked already holds the state the user just
            // chose.
            Probe.Mirrored = optMirrorProbe.Checked;

            RequestRender();
            Controller.UndoSnapshot("Mirror Probe", null);
        }

        private void cmdProbeRename_Click(object sender, EventArgs e)
        {
            StartRename();
            Controller.UndoSnapshot("Rename Probe", null);
        }

        private void mnuProbeExport_Click(object sender, EventArgs e)
        {
            Probe.SaveProbe("");
        }

        private void mnuProbeImport_Click(object sender, EventArgs e)
        {
            // The render follows the load, so the drawing reflects whatever settings the probe now
            // holds.
            Probe.LoadProbe("");
            RequestRender();
        }

        /// <summary>
        /// Reordering can change which probe is first or last, so the move items are re-evaluated
        /// every time the menu opens. The first probe cannot move left and the last cannot move
        /// right.
        /// </summary>
        private void cmdProbeTools_DropDownOpening(object sender, EventArgs e)
        {
            // Compares references against the list's ends. With a single probe, both items are
            // disabled.
            cmdMoveProbeLeft.Enabled = Controller.View.ProbeList.FirstProbe != Probe;
            cmdMoveProbeRight.Enabled = Controller.View.ProbeList.LastProbe != Probe;
        }

        private void cmdMoveProbeLeft_Click(object sender, EventArgs e)
        {
            // The probe list performs the reorder; this panel asks for no render itself.
            Controller.View.ProbeList.MoveProbeLeft(Probe);
        }

        private void cmdMoveProbeRight_Click(object sender, EventArgs e)
        {
            Controller.View.ProbeList.MoveProbeRight(Probe);
        }

        /// <summary>
        /// The designer hides the time-of-flight diffraction buttons. The handlers still return
        /// early for any probe that is not a TOFDProbe.
        /// </summary>
        private void optTOFDShowCrossover_Click(object sender, EventArgs e)
        {
            // The cast below is reached only after this type test passes.
            if (!(Probe is TOFDProbe))
                return;

            ((TOFDProbe)Probe).ShowCrossoverDim = optTOFDShowCrossover.Checked;
            RequestRender();
        }

        private void optTOFDDeadZone_Click(object sender, EventArgs e)
        {
            if (!(Probe is TOFDProbe))
                return;

            ((TOFDProbe)Probe).ShowDeadZones = optTOFDDeadZone.Checked;
            RequestRender();
        }

        private void optTOFDResolution_Click(object sender, EventArgs e)
        {
            if (!(Probe is TOFDProbe))
                return;
         
            ((TOFDProbe)Probe).ShowSpatialResolution = optTOFDResolution.Checked;
            RequestRender();
        }

        private void optTOFDLLocusCurve_Click(object sender, EventArgs e)
        {
            if (!(Probe is TOFDProbe))
                return;

            ((TOFDProbe)Probe).ShowLocusCurve = optTOFDLocusCurve.Checked;
            RequestRender();
        }

        private void optShowProbeLabel_Click(object sender, EventArgs e)
        {
            _probe.ShowProbeLabel = optShowProbeLabel.Checked;
            RequestRender();
        }

        /// <summary>
        /// The tip is cleared before the probe rebuilds it, so entries do not pile up across
        /// openings.
        /// </summary>
        private void infoTip_PopupOpening(SYTAREX.UI.Popups.InfoTip sender)
        {
            sender.Clear();
            // BuildInfoTip fills the cleared tip from the bound probe.
            Probe.BuildInfoTip(sender);
        }

        /// <summary>
        /// Exactly one of TransverseAngle and WedgeFrontAngle carries the slider value and the
        /// other is forced to zero, chosen by the origin. For example, with origin Probe and the
        /// slider at 15, WedgeFrontAngle is 15 and TransverseAngle is 0.
        /// </summary>
        protected void valTransverseAngle_Changed(object sender, EventArgs e)
        {
            if (_probe == null)
                return;

            if (_probe.TransverseAngleUIOrigin == TransverseAngleOrigins.Probe)
            {
                _probe.TransverseAngle = 0;
                _probe.WedgeFrontAngle = valTransverseAngle.Value;
            }
            else
            {
                _probe.TransverseAngle = valTransverseAngle.Value;
                _probe.WedgeFrontAngle = 0;
            }

            // The menu handlers change the origin and then call this method, so the button image
            // is refreshed here.
            UpdateTransverseAngleDisplay();
            RequestRender();
        }

        /// <summary>
        /// Re-running the change handler after switching origin moves the current slider value into
        /// the field for the new origin, so the angle is kept rather than lost.
        /// </summary>
        protected void probeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_probe == null)
                return;
            // The origin must be set before the change handler runs, because that handler reads it
            // to choose the target field.
            _probe.TransverseAngleUIOrigin = TransverseAngleOrigins.Probe;

            // For example, with Weld as the origin and the slider at 15, switching to Probe sets
            // WedgeFrontAngle to 15 and TransverseAngle to 0.
            valTransverseAngle_Changed(sender, e);
        }

        /// <summary>
        /// Same as the probe origin: the current slider value moves across to TransverseAngle and
        /// WedgeFrontAngle is zeroed.
        /// </summary>
        protected void weldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_probe == null)
                return;
            _probe.TransverseAngleUIOrigin = TransverseAngleOrigins.Weld;

            // Sends the current slider value to TransverseAngle and zeroes WedgeFrontAngle.
            valTransverseAngle_Changed(sender, e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container, which holds the tooltip provider and the transverse
            // angle menu, is disposed here before the base class cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProbeEditPanel));
            toolTips = new SYTAREX.UI.Popups.SuperTooltip(components);
            valAngleOffset = new SYTAREX.UI.Graphite.SpinSlider();
            valFrontPosition = new SYTAREX.UI.Graphite.SpinSlider();
            valTopPosition = new SYTAREX.UI.Graphite.SpinSlider();
            valFrontY = new SYTAREX.UI.Graphite.SpinSlider();
            cmdShowProbeProperties = new ToolStripButton();
            cmdProbeTools = new ToolStripDropDownButton();
            cmdProbeClone = new ToolStripMenuItem();
            cmdDeleteProbe = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            cmdProbeRename = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            cmdMoveProbeLeft = new ToolStripMenuItem();
            cmdMoveProbeRight = new ToolStripMenuItem();
            toolStripSeparatorMoveProbes = new ToolStripSeparator();
            mnuProbeExport = new ToolStripMenuItem();
            mnuProbeImport = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            optProbeVisible = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            optShowProbeLabel = new ToolStripButton();
            optShowWedgePartNumber = new ToolStripButton();
            optShowTransducerPartNumber = new ToolStripButton();
            toolStripLabel5 = new ToolStripSeparator();
            optShowDimWedge = new ToolStripButton();
            optShowDimPosition = new ToolStripButton();
            sepTOFD = new ToolStripSeparator();
            optMirrorProbe = new ToolStripButton();
            optPin = new ToolStripDropDownButton();
            mnuPinNone = new ToolStripMenuItem();
            mnuPinOD = new ToolStripMenuItem();
            mnuPinID = new ToolStripMenuItem();
            toggleBar = new PlasticToolStrip();
            optTOFDShowCrossover = new ToolStripButton();
            optTOFDDeadZone = new ToolStripButton();
            optTOFDResolution = new ToolStripButton();
            optTOFDLocusCurve = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            infoTip = new SYTAREX.UI.Popups.InfoTip();
            valTransverseAngle = new SYTAREX.UI.Graphite.SpinSlider();
            cmdTransverseAngleType = new ToolButton();
            acb = new ContextMenuStrip(components);
            probeToolStripMenuItem = new ToolStripMenuItem();
            wedgeToolStripMenuItem = new ToolStripMenuItem();
            toggleBar.SuspendLayout();
            acb.SuspendLayout();
            SuspendLayout();
            // 
            // toolTips
            // 
            toolTips.InitialDelay = 1000;
            toolTips.ShowDelay = 10000;
            // 
            // valAngleOffset
            // 
            valAngleOffset.AllowMouseScrollWheel = true;
            valAngleOffset.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valAngleOffset.CaptionAlignment = CaptionAlignments.Left;
            valAngleOffset.CaptionWidth = 100;
            valAngleOffset.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            valAngleOffset.FillVisible = true;
            valAngleOffset.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            valAngleOffset.Format = "0.00";
            valAngleOffset.Image = Properties.Resources.ProbeAngle;
            valAngleOffset.HardMax = 10000000F;
            valAngleOffset.HardMin = -10000000F;
            valAngleOffset.HideDisabledText = false;
            valAngleOffset.Increment = 1F;
            valAngleOffset.Key = null;
            valAngleOffset.Location = new System.Drawing.Point(4, 110);
            valAngleOffset.Margin = new Padding(2);
            valAngleOffset.Max = 180F;
            valAngleOffset.MaximumSize = new System.Drawing.Size(5000, 15);
            valAngleOffset.Min = -180F;
            valAngleOffset.MinimumSize = new System.Drawing.Size(30, 15);
            valAngleOffset.Name = "valAngleOffset";
            valAngleOffset.OverrideMax = true;
            valAngleOffset.ScaleValue = 0F;
            valAngleOffset.ShowDisabledValue = true;
            valAngleOffset.Size = new System.Drawing.Size(388, 15);
            valAngleOffset.TabIndex = 4;
            valAngleOffset.Text = null;
            valAngleOffset.TicSpace = 0F;
            toolTips.SetToolTip(valAngleOffset, "$1346 Probe Rotation");
            toolTips.SetToolTipImage(valAngleOffset, null);
            valAngleOffset.UnitLabel = "°";
            valAngleOffset.UnitMode = UnitModes.Adimensional;
            valAngleOffset.UnitSystem = UnitsSystems.Imperial;
            valAngleOffset.UnitWidth = 23;
            valAngleOffset.Value = 0F;
            valAngleOffset.ValueCM = 0F;
            valAngleOffset.ValueDM = 0F;
            valAngleOffset.ValueFT = 0F;
            valAngleOffset.ValueIN = 0F;
            valAngleOffset.ValueM = 0F;
            valAngleOffset.ValueMM = 0F;
            valAngleOffset.Changed += new System.EventHandler(valAngleOffset_Changed);
            // 
            // valFrontPosition
            // 
            valFrontPosition.AllowMouseScrollWheel = true;
            valFrontPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valFrontPosition.CaptionAlignment = CaptionAlignments.Left;
            valFrontPosition.CaptionWidth = 100;
            valFrontPosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            valFrontPosition.FillVisible = true;
            valFrontPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            valFrontPosition.Format = "0.00";
            valFrontPosition.Image = Properties.Resources.ProbePosition;
            valFrontPosition.HardMax = 10000000F;
            valFrontPosition.HardMin = -10000000F;
            valFrontPosition.HideDisabledText = false;
            valFrontPosition.Increment = 1F;
            valFrontPosition.Key = null;
            valFrontPosition.Location = new System.Drawing.Point(4, 53);
            valFrontPosition.Margin = new Padding(2);
            valFrontPosition.Max = 200F;
            valFrontPosition.MaximumSize = new System.Drawing.Size(5000, 15);
            valFrontPosition.Min = -200F;
            valFrontPosition.MinimumSize = new System.Drawing.Size(30, 15);
            valFrontPosition.Name = "valFrontPosition";
            valFrontPosition.OverrideMax = true;
            valFrontPosition.ScaleValue = -30F;
            valFrontPosition.ShowDisabledValue = true;
            valFrontPosition.Size = new System.Drawing.Size(388, 15);
            valFrontPosition.TabIndex = 1;
            valFrontPosition.Text = null;
            valFrontPosition.TicSpace = 0F;
            toolTips.SetToolTip(valFrontPosition, "$1037 Probe Index Position ");
            toolTips.SetToolTipImage(valFrontPosition, null);
            valFrontPosition.UnitLabel = "mm";
            valFrontPosition.UnitMode = UnitModes.Length;
            valFrontPosition.UnitSystem = UnitsSystems.Imperial;
            valFrontPosition.UnitWidth = 23;
            valFrontPosition.Value = -30F;
            valFrontPosition.ValueCM = -3F;
            valFrontPosition.ValueDM = -0.3F;
            valFrontPosition.ValueFT = -0.0984252F;
            valFrontPosition.ValueIN = -1.181103F;
            valFrontPosition.ValueM = -0.03F;
            valFrontPosition.ValueMM = -30F;
            valFrontPosition.Changed += new System.EventHandler(valFrontPosition_Changed);
            // 
            // valTopPosition
            // 
            valTopPosition.AllowMouseScrollWheel = true;
            valTopPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valTopPosition.CaptionAlignment = CaptionAlignments.Left;
            valTopPosition.CaptionWidth = 100;
            valTopPosition.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            valTopPosition.FillVisible = true;
            valTopPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            valTopPosition.Format = "0.00";
            valTopPosition.Image = Properties.Resources.ProbeTopPosition;
            valTopPosition.HardMax = 10000000F;
            valTopPosition.HardMin = -10000000F;
            valTopPosition.HideDisabledText = false;
            valTopPosition.Increment = 1F;
            valTopPosition.Key = null;
            valTopPosition.Location = new System.Drawing.Point(4, 91);
            valTopPosition.Margin = new Padding(2);
            valTopPosition.Max = 200F;
            valTopPosition.MaximumSize = new System.Drawing.Size(5000, 15);
            valTopPosition.Min = -200F;
            valTopPosition.MinimumSize = new System.Drawing.Size(30, 15);
            valTopPosition.Name = "valTopPosition";
            valTopPosition.OverrideMax = true;
            valTopPosition.ScaleValue = 0F;
            valTopPosition.ShowDisabledValue = true;
            valTopPosition.Size = new System.Drawing.Size(388, 15);
            valTopPosition.TabIndex = 3;
            valTopPosition.Text = null;
            valTopPosition.TicSpace = 0F;
            toolTips.SetToolTip(valTopPosition, "$1194 Probe Scan Position ");
            toolTips.SetToolTipImage(valTopPosition, null);
            valTopPosition.UnitLabel = "mm";
            valTopPosition.UnitMode = UnitModes.Length;
            valTopPosition.UnitSystem = UnitsSystems.Imperial;
            valTopPosition.UnitWidth = 23;
            valTopPosition.Value = 0F;
            valTopPosition.ValueCM = 0F;
            valTopPosition.ValueDM = 0F;
            valTopPosition.ValueFT = 0F;
            valTopPosition.ValueIN = 0F;
            valTopPosition.ValueM = 0F;
            valTopPosition.ValueMM = 0F;
            valTopPosition.Changed += new System.EventHandler(valTopPosition_Changed);
            // 
            // valFrontY
            // 
            valFrontY.AllowMouseScrollWheel = true;
            valFrontY.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valFrontY.CaptionAlignment = CaptionAlignments.Left;
            valFrontY.CaptionWidth = 100;
            valFrontY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            valFrontY.FillVisible = true;
            valFrontY.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            valFrontY.Format = "0.00";
            valFrontY.Image = Properties.Resources.ProbePositionElevation;
            valFrontY.HardMax = 10000000F;
            valFrontY.HardMin = -10000000F;
            valFrontY.HideDisabledText = false;
            valFrontY.Increment = 1F;
            valFrontY.Key = null;
            valFrontY.Location = new System.Drawing.Point(4, 72);
            valFrontY.Margin = new Padding(2);
            valFrontY.Max = 50F;
            valFrontY.MaximumSize = new System.Drawing.Size(5000, 15);
            valFrontY.Min = -50F;
            valFrontY.MinimumSize = new System.Drawing.Size(30, 15);
            valFrontY.Name = "valFrontY";
            valFrontY.OverrideMax = true;
            valFrontY.ScaleValue = 0F;
            valFrontY.ShowDisabledValue = true;
            valFrontY.Size = new System.Drawing.Size(388, 15);
            valFrontY.TabIndex = 2;
            valFrontY.Text = null;
            valFrontY.TicSpace = 0F;
            toolTips.SetToolTip(valFrontY, "$1345 Probe Vertical Position ");
            toolTips.SetToolTipImage(valFrontY, null);
            valFrontY.UnitLabel = "mm";
            valFrontY.UnitMode = UnitModes.Length;
            valFrontY.UnitSystem = UnitsSystems.Imperial;
            valFrontY.UnitWidth = 23;
            valFrontY.Value = 0F;
            valFrontY.ValueCM = 0F;
            valFrontY.ValueDM = 0F;
            valFrontY.ValueFT = 0F;
            valFrontY.ValueIN = 0F;
            valFrontY.ValueM = 0F;
            valFrontY.ValueMM = 0F;
            valFrontY.Changed += new System.EventHandler(valFrontY_Changed);
            // 
            // cmdShowProbeProperties
            // 
            cmdShowProbeProperties.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdShowProbeProperties.Image = Properties.Resources.Design;
            cmdShowProbeProperties.ImageScaling = ToolStripItemImageScaling.None;
            cmdShowProbeProperties.ImageTransparentColor = Color.Magenta;
            cmdShowProbeProperties.Name = "cmdShowProbeProperties";
            cmdShowProbeProperties.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(cmdShowProbeProperties, "$1119 Probe configuration");
            toolTips.SetToolTipImage(cmdShowProbeProperties, null);
            cmdShowProbeProperties.Click += new System.EventHandler(cmdShowProbeProperties_Click);
            // 
            // cmdProbeTools
            // 
            cmdProbeTools.DisplayStyle = ToolStripItemDisplayStyle.Image;
            cmdProbeTools.DropDownItems.AddRange(new ToolStripItem[] { cmdProbeClone, cmdDeleteProbe, toolStripSeparator3, cmdProbeRename, toolStripSeparator6, cmdMoveProbeLeft, cmdMoveProbeRight, toolStripSeparatorMoveProbes, mnuProbeExport, mnuProbeImport });
            cmdProbeTools.Image = Properties.Resources.ProbeMore;
            cmdProbeTools.ImageScaling = ToolStripItemImageScaling.None;
            cmdProbeTools.ImageTransparentColor = Color.Magenta;
            cmdProbeTools.Name = "cmdProbeTools";
            cmdProbeTools.Size = new System.Drawing.Size(29, 22);
            toolTips.SetToolTip(cmdProbeTools, "$1375 Probe Tools");
            toolTips.SetToolTipImage(cmdProbeTools, null);
            cmdProbeTools.DropDownOpening += new EventHandler(cmdProbeTools_DropDownOpening);
            // 
            // cmdProbeClone
            // 
            cmdProbeClone.Image = Properties.Resources.CloneProbe;
            cmdProbeClone.ImageScaling = ToolStripItemImageScaling.None;
            cmdProbeClone.Name = "cmdProbeClone";
            cmdProbeClone.Size = new System.Drawing.Size(215, 22);
            cmdProbeClone.Text = "$1430 Clone";
            toolTips.SetToolTip(cmdProbeClone, "$1035 Clone Probe");
            toolTips.SetToolTipImage(cmdProbeClone, null);
            cmdProbeClone.Click += new System.EventHandler(cmdProbeClone_Click);
            // 
            // cmdDeleteProbe
            // 
            cmdDeleteProbe.Image = Properties.Resources.ProbeDelete;
            cmdDeleteProbe.ImageScaling = ToolStripItemImageScaling.None;
            cmdDeleteProbe.Name = "cmdDeleteProbe";
            cmdDeleteProbe.Size = new System.Drawing.Size(215, 22);
            cmdDeleteProbe.Text = "$1240 Delete";
            toolTips.SetToolTip(cmdDeleteProbe, "$1036 Delete probe from drawing");
            toolTips.SetToolTipImage(cmdDeleteProbe, null);
            cmdDeleteProbe.Click += new System.EventHandler(cmdDeleteProbe_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(212, 6);
            toolTips.SetToolTipImage(toolStripSeparator3, null);
            // 
            // cmdProbeRename
            // 
            cmdProbeRename.Image = Properties.Resources.Rename;
            cmdProbeRename.ImageScaling = ToolStripItemImageScaling.None;
            cmdProbeRename.Name = "cmdProbeRename";
            cmdProbeRename.Size = new System.Drawing.Size(215, 22);
            cmdProbeRename.Text = "$1431 Rename";
            toolTips.SetToolTipImage(cmdProbeRename, null);
            cmdProbeRename.Click += new System.EventHandler(cmdProbeRename_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(212, 6);
            toolTips.SetToolTipImage(toolStripSeparator6, null);
            // 
            // cmdMoveProbeLeft
            // 
            cmdMoveProbeLeft.Image = Properties.Resources.MoveLeft;
            cmdMoveProbeLeft.ImageScaling = ToolStripItemImageScaling.None;
            cmdMoveProbeLeft.Name = "cmdMoveProbeLeft";
            cmdMoveProbeLeft.Size = new System.Drawing.Size(215, 22);
            cmdMoveProbeLeft.Text = "$1696 Move Probe Left";
            toolTips.SetToolTipImage(cmdMoveProbeLeft, null);
            cmdMoveProbeLeft.Click += new System.EventHandler(cmdMoveProbeLeft_Click);
            // 
            // cmdMoveProbeRight
            // 
            cmdMoveProbeRight.Image = Properties.Resources.MoveRight;
            cmdMoveProbeRight.ImageScaling = ToolStripItemImageScaling.None;
            cmdMoveProbeRight.Name = "cmdMoveProbeRight";
            cmdMoveProbeRight.Size = new System.Drawing.Size(215, 22);
            cmdMoveProbeRight.Text = "$1697 Move Probe Right";
            toolTips.SetToolTipImage(cmdMoveProbeRight, null);
            cmdMoveProbeRight.Click += new System.EventHandler(cmdMoveProbeRight_Click);
            // 
            // toolStripSeparatorMoveProbes
            // 
            toolStripSeparatorMoveProbes.Name = "toolStripSeparatorMoveProbes";
            toolStripSeparatorMoveProbes.Size = new System.Drawing.Size(212, 6);
            toolTips.SetToolTipImage(toolStripSeparatorMoveProbes, null);
            // 
            // mnuProbeExport
            // 
            mnuProbeExport.Image = Properties.Resources.FileSave;
            mnuProbeExport.ImageScaling = ToolStripItemImageScaling.None;
            mnuProbeExport.Name = "mnuProbeExport";
            mnuProbeExport.Size = new System.Drawing.Size(215, 22);
            mnuProbeExport.Text = "$1402 Save...";
            toolTips.SetToolTipImage(mnuProbeExport, null);
            mnuProbeExport.Click += new System.EventHandler(mnuProbeExport_Click);
            // 
            // mnuProbeImport
            // 
            mnuProbeImport.Image = Properties.Resources.FileOpen;
            mnuProbeImport.ImageScaling = ToolStripItemImageScaling.None;
            mnuProbeImport.Name = "mnuProbeImport";
            mnuProbeImport.Size = new System.Drawing.Size(215, 22);
            mnuProbeImport.Text = "$1278 Load...";
            toolTips.SetToolTipImage(mnuProbeImport, null);
            mnuProbeImport.Click += new System.EventHandler(mnuProbeImport_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            toolTips.SetToolTipImage(toolStripSeparator2, null);
            // 
            // optProbeVisible
            // 
            optProbeVisible.CheckOnClick = true;
            optProbeVisible.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optProbeVisible.Image = Properties.Resources.ProbeVisible;
            optProbeVisible.ImageScaling = ToolStripItemImageScaling.None;
            optProbeVisible.ImageTransparentColor = Color.Magenta;
            optProbeVisible.Name = "optProbeVisible";
            optProbeVisible.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optProbeVisible, "$1028 Display Probe");
            toolTips.SetToolTipImage(optProbeVisible, null);
            optProbeVisible.Click += new System.EventHandler(optProbeVisible_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            toolTips.SetToolTipImage(toolStripSeparator1, null);
            // 
            // optShowProbeLabel
            // 
            optShowProbeLabel.CheckOnClick = true;
            optShowProbeLabel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optShowProbeLabel.Image = Properties.Resources.ProbeLabel;
            optShowProbeLabel.ImageScaling = ToolStripItemImageScaling.None;
            optShowProbeLabel.ImageTransparentColor = Color.Magenta;
            optShowProbeLabel.Name = "optShowProbeLabel";
            optShowProbeLabel.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optShowProbeLabel, "$1032 Display the probe name on the drawing");
            toolTips.SetToolTipImage(optShowProbeLabel, null);
            optShowProbeLabel.Click += new System.EventHandler(optShowProbeLabel_Click);
            // 
            // optShowWedgePartNumber
            // 
            optShowWedgePartNumber.CheckOnClick = true;
            optShowWedgePartNumber.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optShowWedgePartNumber.Image = Properties.Resources.ProbePartNumber;
            optShowWedgePartNumber.ImageScaling = ToolStripItemImageScaling.None;
            optShowWedgePartNumber.ImageTransparentColor = Color.Magenta;
            optShowWedgePartNumber.Name = "optShowWedgePartNumber";
            optShowWedgePartNumber.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optShowWedgePartNumber, "$1033 Display the wedge part number on the drawing");
            toolTips.SetToolTipImage(optShowWedgePartNumber, null);
            optShowWedgePartNumber.Click += new System.EventHandler(optShowWedgePartNumber_Click);
            // 
            // optShowTransducerPartNumber
            // 
            optShowTransducerPartNumber.CheckOnClick = true;
            optShowTransducerPartNumber.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optShowTransducerPartNumber.Image = Properties.Resources.TrasnducerPartNumber;
            optShowTransducerPartNumber.ImageScaling = ToolStripItemImageScaling.None;
            optShowTransducerPartNumber.ImageTransparentColor = Color.Magenta;
            optShowTransducerPartNumber.Name = "optShowTransducerPartNumber";
            optShowTransducerPartNumber.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optShowTransducerPartNumber, "$1034 Display the transducer part number on the drawing");
            toolTips.SetToolTipImage(optShowTransducerPartNumber, null);
            optShowTransducerPartNumber.Click += new System.EventHandler(optShowTransducerPartNumber_Click);
            // 
            // toolStripLabel5
            // 
            toolStripLabel5.Name = "toolStripLabel5";
            toolStripLabel5.Size = new System.Drawing.Size(6, 25);
            toolTips.SetToolTipImage(toolStripLabel5, null);
            // 
            // optShowDimWedge
            // 
            optShowDimWedge.CheckOnClick = true;
            optShowDimWedge.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optShowDimWedge.Image = Properties.Resources.DimWedge;
            optShowDimWedge.ImageScaling = ToolStripItemImageScaling.None;
            optShowDimWedge.ImageTransparentColor = Color.Magenta;
            optShowDimWedge.Name = "optShowDimWedge";
            optShowDimWedge.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optShowDimWedge, "$1030 Display wedge dimensions");
            toolTips.SetToolTipImage(optShowDimWedge, null);
            optShowDimWedge.Click += new System.EventHandler(optShowDimWedge_Click);
            // 
            // optShowDimPosition
            // 
            optShowDimPosition.CheckOnClick = true;
            optShowDimPosition.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optShowDimPosition.Image = Properties.Resources.DimPosition;
            optShowDimPosition.ImageScaling = ToolStripItemImageScaling.None;
            optShowDimPosition.ImageTransparentColor = Color.Magenta;
            optShowDimPosition.Name = "optShowDimPosition";
            optShowDimPosition.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optShowDimPosition, "$1031 Display wedge position dimension");
            toolTips.SetToolTipImage(optShowDimPosition, null);
            optShowDimPosition.Click += new System.EventHandler(optShowDimPosition_Click);
            // 
            // sepTOFD
            // 
            sepTOFD.Name = "sepTOFD";
            sepTOFD.Size = new System.Drawing.Size(6, 25);
            toolTips.SetToolTipImage(sepTOFD, null);
            sepTOFD.Visible = false;
            // 
            // optMirrorProbe
            // 
            optMirrorProbe.CheckOnClick = true;
            optMirrorProbe.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optMirrorProbe.Image = Properties.Resources.Mirror;
            optMirrorProbe.ImageScaling = ToolStripItemImageScaling.None;
            optMirrorProbe.ImageTransparentColor = Color.Magenta;
            optMirrorProbe.Name = "optMirrorProbe";
            optMirrorProbe.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optMirrorProbe, "$1029 Flip Probe");
            toolTips.SetToolTipImage(optMirrorProbe, null);
            optMirrorProbe.Click += new System.EventHandler(optMirrorProbe_Click);
            // 
            // optPin
            // 
            optPin.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optPin.DropDownItems.AddRange(new ToolStripItem[] { mnuPinNone, mnuPinOD, mnuPinID });
            optPin.Enabled = false;
            optPin.Image = Properties.Resources.PinNone;
            optPin.ImageScaling = ToolStripItemImageScaling.None;
            optPin.ImageTransparentColor = Color.Magenta;
            optPin.Name = "optPin";
            optPin.Size = new System.Drawing.Size(29, 22);
            toolTips.SetToolTip(optPin, "$1304 Pin");
            toolTips.SetToolTipImage(optPin, null);
            // 
            // mnuPinNone
            // 
            mnuPinNone.Image = Properties.Resources.PinNone;
            mnuPinNone.ImageScaling = ToolStripItemImageScaling.None;
            mnuPinNone.Name = "mnuPinNone";
            mnuPinNone.Size = new System.Drawing.Size(167, 22);
            mnuPinNone.Text = "$1432 No Pin";
            toolTips.SetToolTipImage(mnuPinNone, null);
            mnuPinNone.Click += new System.EventHandler(mnuPinNone_Click);
            // 
            // mnuPinOD
            // 
            mnuPinOD.Image = Properties.Resources.PinOD;
            mnuPinOD.ImageScaling = ToolStripItemImageScaling.None;
            mnuPinOD.Name = "mnuPinOD";
            mnuPinOD.Size = new System.Drawing.Size(167, 22);
            mnuPinOD.Text = "$1433 Pin to OD";
            toolTips.SetToolTipImage(mnuPinOD, null);
            mnuPinOD.Click += new System.EventHandler(mnuPinOD_Click);
            // 
            // mnuPinID
            // 
            mnuPinID.Image = Properties.Resources.PinID;
            mnuPinID.ImageScaling = ToolStripItemImageScaling.None;
            mnuPinID.Name = "mnuPinID";
            mnuPinID.Size = new System.Drawing.Size(167, 22);
            mnuPinID.Text = "$1434 Pin to ID";
            toolTips.SetToolTipImage(mnuPinID, null);
            mnuPinID.Click += new System.EventHandler(mnuPinID_Click);
            // 
            // toggleBar
            // 
            toggleBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            toggleBar.AutoSize = false;
            toggleBar.BackColor = Color.Transparent;
            toggleBar.ClickThrough = true;
            toggleBar.Dock = DockStyle.None;
            toggleBar.Font = new Font("Calibri", 10F);
            toggleBar.GripMargin = new Padding(0, 0, 2, 0);
            toggleBar.GripStyle = ToolStripGripStyle.Hidden;
            toggleBar.Items.AddRange(new ToolStripItem[] { cmdShowProbeProperties, cmdProbeTools, toolStripSeparator2, optProbeVisible, toolStripSeparator1, optShowProbeLabel, optShowWedgePartNumber, optShowTransducerPartNumber, toolStripLabel5, optShowDimWedge, optShowDimPosition, sepTOFD, optTOFDShowCrossover, optTOFDDeadZone, optTOFDResolution, optTOFDLocusCurve, toolStripSeparator5, optMirrorProbe, optPin });
            toggleBar.Location = new System.Drawing.Point(0, 22);
            toggleBar.Name = "toggleBar";
            toggleBar.OfficeRendererStyle = OfficeRendererStyles.Default;
            toggleBar.OverrideBackground = false;
            toggleBar.Padding = new Padding(3, 3, 3, 2);
            toggleBar.ShowButtonAlways = true;
            toggleBar.ShowDropButtonAlways = true;
            toggleBar.ShowItemToolTips = false;
            toggleBar.Size = new System.Drawing.Size(392, 30);
            toggleBar.SuppressHighlighting = false;
            toggleBar.TabIndex = 0;
            toggleBar.Text = "plasticToolStrip2";
            toolTips.SetToolTipImage(toggleBar, null);
            // 
            // optTOFDShowCrossover
            // 
            optTOFDShowCrossover.Checked = true;
            optTOFDShowCrossover.CheckOnClick = true;
            optTOFDShowCrossover.CheckState = CheckState.Checked;
            optTOFDShowCrossover.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optTOFDShowCrossover.Image = Properties.Resources.tofdCrossOver;
            optTOFDShowCrossover.ImageScaling = ToolStripItemImageScaling.None;
            optTOFDShowCrossover.ImageTransparentColor = Color.Magenta;
            optTOFDShowCrossover.Name = "optTOFDShowCrossover";
            optTOFDShowCrossover.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optTOFDShowCrossover, "$1191 Show crossover dimensions");
            toolTips.SetToolTipImage(optTOFDShowCrossover, null);
            optTOFDShowCrossover.Visible = false;
            optTOFDShowCrossover.Click += new System.EventHandler(optTOFDShowCrossover_Click);
            // 
            // optTOFDDeadZone
            // 
            optTOFDDeadZone.Checked = true;
            optTOFDDeadZone.CheckOnClick = true;
            optTOFDDeadZone.CheckState = CheckState.Checked;
            optTOFDDeadZone.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optTOFDDeadZone.Image = Properties.Resources.DeadZones;
            optTOFDDeadZone.ImageScaling = ToolStripItemImageScaling.None;
            optTOFDDeadZone.ImageTransparentColor = Color.Magenta;
            optTOFDDeadZone.Name = "optTOFDDeadZone";
            optTOFDDeadZone.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optTOFDDeadZone, "$1192 Show dead zones");
            toolTips.SetToolTipImage(optTOFDDeadZone, null);
            optTOFDDeadZone.Visible = false;
            optTOFDDeadZone.Click += new System.EventHandler(optTOFDDeadZone_Click);
            // 
            // optTOFDResolution
            // 
            optTOFDResolution.Checked = true;
            optTOFDResolution.CheckOnClick = true;
            optTOFDResolution.CheckState = CheckState.Checked;
            optTOFDResolution.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optTOFDResolution.Image = Properties.Resources.tofdResolution;
            optTOFDResolution.ImageScaling = ToolStripItemImageScaling.None;
            optTOFDResolution.ImageTransparentColor = Color.Magenta;
            optTOFDResolution.Name = "optTOFDResolution";
            optTOFDResolution.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optTOFDResolution, "$1365 Spatial Resolution");
            toolTips.SetToolTipImage(optTOFDResolution, null);
            optTOFDResolution.Visible = false;
            optTOFDResolution.Click += new System.EventHandler(optTOFDResolution_Click);
            // 
            // optTOFDLocusCurve
            // 
            optTOFDLocusCurve.CheckOnClick = true;
            optTOFDLocusCurve.DisplayStyle = ToolStripItemDisplayStyle.Image;
            optTOFDLocusCurve.Image = (Image)resources.GetObject("optTOFDLocusCurve.Image");
            optTOFDLocusCurve.ImageScaling = ToolStripItemImageScaling.None;
            optTOFDLocusCurve.ImageTransparentColor = Color.Magenta;
            optTOFDLocusCurve.Name = "optTOFDLocusCurve";
            optTOFDLocusCurve.Size = new System.Drawing.Size(23, 22);
            toolTips.SetToolTip(optTOFDLocusCurve, "Show locus curve");
            toolTips.SetToolTipImage(optTOFDLocusCurve, null);
            optTOFDLocusCurve.Visible = false;
            optTOFDLocusCurve.Click += new System.EventHandler(optTOFDLLocusCurve_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            toolTips.SetToolTipImage(toolStripSeparator5, null);
            // 
            // infoTip
            // 
            infoTip.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            infoTip.BackColor = Color.Transparent;
            infoTip.DropAlignment = CaptionAlignments.Right;
            infoTip.Location = new System.Drawing.Point(376, 3);
            infoTip.MaximumSize = new System.Drawing.Size(16, 16);
            infoTip.MinimumSize = new System.Drawing.Size(16, 16);
            infoTip.Name = "infoTip";
            infoTip.Size = new System.Drawing.Size(16, 16);
            infoTip.TabIndex = 5;
            toolTips.SetToolTipImage(infoTip, null);
            infoTip.PopupOpening += new SYTAREX.UI.Popups.InfoTip.TipOpeningDelegate(infoTip_PopupOpening);
            // 
            // valTransverseAngle
            // 
            valTransverseAngle.AllowMouseScrollWheel = true;
            valTransverseAngle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            valTransverseAngle.CaptionAlignment = CaptionAlignments.Left;
            valTransverseAngle.CaptionWidth = 100;
            valTransverseAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Both;
            valTransverseAngle.FillVisible = true;
            valTransverseAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            valTransverseAngle.Format = "0.00";
            valTransverseAngle.Image = Properties.Resources.ProbeAngleTransverse0;
            valTransverseAngle.HardMax = 10000000F;
            valTransverseAngle.HardMin = -10000000F;
            valTransverseAngle.HideDisabledText = false;
            valTransverseAngle.Increment = 1F;
            valTransverseAngle.Key = null;
            valTransverseAngle.Location = new System.Drawing.Point(4, 129);
            valTransverseAngle.Margin = new Padding(2);
            valTransverseAngle.Max = 180F;
            valTransverseAngle.MaximumSize = new System.Drawing.Size(5000, 15);
            valTransverseAngle.Min = -180F;
            valTransverseAngle.MinimumSize = new System.Drawing.Size(30, 15);
            valTransverseAngle.Name = "valTransverseAngle";
            valTransverseAngle.OverrideMax = true;
            valTransverseAngle.ScaleValue = 0F;
            valTransverseAngle.ShowDisabledValue = true;
            valTransverseAngle.Size = new System.Drawing.Size(388, 15);
            valTransverseAngle.TabIndex = 6;
            valTransverseAngle.Text = null;
            valTransverseAngle.TicSpace = 0F;
            toolTips.SetToolTip(valTransverseAngle, "$2237 Probe Rotation");
            toolTips.SetToolTipImage(valTransverseAngle, null);
            valTransverseAngle.UnitLabel = "°";
            valTransverseAngle.UnitMode = UnitModes.Adimensional;
            valTransverseAngle.UnitSystem = UnitsSystems.Imperial;
            valTransverseAngle.UnitWidth = 23;
            valTransverseAngle.Value = 0F;
            valTransverseAngle.ValueCM = 0F;
            valTransverseAngle.ValueDM = 0F;
            valTransverseAngle.ValueFT = 0F;
            valTransverseAngle.ValueIN = 0F;
            valTransverseAngle.ValueM = 0F;
            valTransverseAngle.ValueMM = 0F;
            valTransverseAngle.Changed += new System.EventHandler(valTransverseAngle_Changed);
            // 
            // cmdTransverseAngleType
            // 
            cmdTransverseAngleType.BackColor = Color.Transparent;
            cmdTransverseAngleType.BackgroundStyle = ToolButton.ToolButtonBackground.Draw;
            cmdTransverseAngleType.ButtonStyle = ToolButton.ToolButtonStyle.Small;
            cmdTransverseAngleType.ButtonType = ToolButton.ToolButtonType.Normal;
            cmdTransverseAngleType.Checked = false;
            cmdTransverseAngleType.CustomDraw = null;
            cmdTransverseAngleType.DialogResult = DialogResult.None;
            cmdTransverseAngleType.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.Menu;
            cmdTransverseAngleType.DropDownControl = null;
            cmdTransverseAngleType.DropDownMenu = acb;
            cmdTransverseAngleType.Font = new System.Drawing.Font("Tahoma", 8.25F);
            cmdTransverseAngleType.Image = Properties.Resources.ProbeAngleTransverse0;
            cmdTransverseAngleType.Location = new System.Drawing.Point(0, 126);
            cmdTransverseAngleType.Margin = new Padding(2);
            cmdTransverseAngleType.MaximumSize = new System.Drawing.Size(200, 22);
            cmdTransverseAngleType.MinimumSize = new System.Drawing.Size(24, 22);
            cmdTransverseAngleType.Name = "cmdTransverseAngleType";
            cmdTransverseAngleType.ShowArrow = true;
            cmdTransverseAngleType.ShowDisabledBackground = false;
            cmdTransverseAngleType.Size = new System.Drawing.Size(24, 22);
            cmdTransverseAngleType.TabIndex = 8;
            cmdTransverseAngleType.TextAlignment = ToolButton.TextAlignments.Left;
            toolTips.SetToolTipImage(cmdTransverseAngleType, null);
            // 
            // acb
            // 
            acb.Items.AddRange(new ToolStripItem[] { probeToolStripMenuItem, wedgeToolStripMenuItem });
            acb.Name = "dropdownTransverseAngle";
            acb.Size = new System.Drawing.Size(173, 70);
            toolTips.SetToolTipImage(acb, null);
            // 
            // probeToolStripMenuItem
            // 
            probeToolStripMenuItem.Image = Properties.Resources.ProbeAngleTransverse;
            probeToolStripMenuItem.Name = "probeToolStripMenuItem";
            probeToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            probeToolStripMenuItem.Text = "$2305 Probe Front";
            toolTips.SetToolTipImage(probeToolStripMenuItem, null);
            probeToolStripMenuItem.Click += new System.EventHandler(probeToolStripMenuItem_Click);
            // 
            // wedgeToolStripMenuItem
            // 
            wedgeToolStripMenuItem.Image = Properties.Resources.ProbeAngleTransverse0;
            wedgeToolStripMenuItem.Name = "wedgeToolStripMenuItem";
            wedgeToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            wedgeToolStripMenuItem.Text = "$2306 Weld Center";
            toolTips.SetToolTipImage(wedgeToolStripMenuItem, null);
            wedgeToolStripMenuItem.Click += new System.EventHandler(weldToolStripMenuItem_Click);
            // 
            // ProbeEditPanel
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(cmdTransverseAngleType);
            Controls.Add(valTransverseAngle);
            Controls.Add(infoTip);
            Controls.Add(valAngleOffset);
            Controls.Add(toggleBar);
            Controls.Add(valFrontPosition);
            Controls.Add(valTopPosition);
            Controls.Add(valFrontY);
            MaximumSize = new System.Drawing.Size(5000, 174);
            MinimumSize = new System.Drawing.Size(274, 154);
            Name = "ProbeEditPanel";
            Size = new System.Drawing.Size(395, 154);
            toolTips.SetToolTipImage(this, null);
            toggleBar.ResumeLayout(false);
            toggleBar.PerformLayout();
            acb.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }
}
