using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using SYTAREX.UI.Popups;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI;
using SYTAREX.UI.Services;
using devDept.Geometry;
using SYTAREX.UI.Plastic;
using ZennoRia.Properties;
using ZennoRia.TOFD;

namespace ZennoRia.UTObjects.Base
{
    /// <summary>
    /// A standard ProbeBase properties popup
    /// </summary>
    public partial class ProbePropertiesPopup : PopoverContent
    {
        /// <summary>
        /// The probe being edited
        /// </summary>
        protected internal ProbeBase _probe = null;

        private TextBox _textBoxRename = null;


        /// <summary>
        /// Constructor
        /// </summary>
        public ProbePropertiesPopup()
        {
            InitializeComponent();
            // This must follow InitializeComponent, since it walks the created controls, the
            // tooltips and the components container.
            StaticLocalization.LocalizeControls(this, toolTips);
            StaticLocalization.LocalizeComponents(components);

            // In trial mode the whole popup and every child control is disabled.
            this.Enabled = !Controller.TrialMode;
        }

        /// <summary>
        /// Request rendering
        /// </summary>
        public void RequestRender()
        {
            Controller.RequestRender();
            // Every edit handler funnels through here, so calculated properties are refreshed
            // after each change.
            _probe.UpdateCalculatedProperties();
        }

        /// <summary>
        /// Intercept double click - for rename
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Only a double-click inside the header starts a rename. Double-clicks elsewhere just
            // reach the base class.
            if (RectHeader().Contains(e.Location)) StartRename();
        }

        /// <summary>
        /// Get the header rectangle
        /// </summary>
        private Rectangle RectHeader()
        {
            // The 22 px strip is both the double-click rename target and the painted header area.
            return new Rectangle(0, 0, Width, 22);
        }

        /// <summary>
        /// Get or set the probe referenced by this readout
        /// </summary>
        protected internal ProbeBase Probe
        {
            get
            {
                return _probe;
            }
            set
            {
                _probe = value;
            }
        }

        /// <summary>
        /// Get the owning probe panel control
        /// </summary>
        private ProbePanel ReadoutPanel
        {
            get
            {
                // Yields null when _Parent is missing or not a ProbePanel. Callers use it
                // directly, so this popup must be hosted in a ProbePanel.
                return _Parent as ProbePanel;
            }
        }

        /// <summary>
        /// Update display of readout fields
        /// </summary>
        public virtual void UpdateReadout()
        {
            LoadProbe();

            // An axial piece with a pinned wedge probe locks elevation and rotation. The other
            // sliders stay editable.
            bool d = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode != ProbePinModes.PinNone && Probe.WedgeMode == ProbeWedgeModes.Wedge;
            valFrontY.Enabled = !d;
            valAngleOffset.Enabled = !d;

            // The first probe cannot move further left and the last cannot move further right.
            cmdMoveProbeLeft.Enabled = Controller.View.ProbeList.FirstProbe != Probe;
            cmdMoveProbeRight.Enabled = Controller.View.ProbeList.LastProbe != Probe;
        }

        /// <summary>
        /// Load probe properties into the UI
        /// </summary>
        public virtual void LoadProbe()
        {
            optShowDimPosition.Checked = _probe.ShowDimPosition;
            optShowDimWedge.Checked = _probe.ShowDimsWedge;
            optShowWedgePartNumber.Checked = _probe.ShowWedgePartNumber;
            optShowTransducerPartNumber.Checked = _probe.ShowTransducerPartNumber;
            optShowProbeLabel.Checked = _probe.ShowProbeLabel;
            optProbeVisible.Checked = _probe.DisplayOnDrawing;
            optMirrorProbe.Checked = _probe.Mirrored;

            valAngleOffset.Value = _probe.OffsetAngle;
            valFrontPosition.Value = _probe.FrontPosition;
            valTopPosition.Value = _probe.SidePosition;
            valFrontY.Value = _probe.FrontY;
            valTransverseAngle.Value = _probe.TransverseAngle;

            UpdatePinModeDisplay(_probe.PinMode);
        }

        /// <summary>
        /// Update the pin mode display
        /// </summary>
        private void UpdatePinModeDisplay(ProbePinModes mode)
        {
            // Pinning is offered only for axial pieces. The image is still updated so the current
            // mode stays visible while the button is disabled.
            optPin.Enabled = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial;

            switch (mode)
            {
                case ProbePinModes.PinOD:
                    optPin.Image = Resources.PinOD;
                    break;
                case ProbePinModes.PinID:
                    optPin.Image = Resources.PinID;
                    break;
                // PinNone and any other value both show the no-pin image.
                default:
                    optPin.Image = Resources.PinNone;
                    break;
            }
        }

        /// <summary>
        /// Set the pin mode on a probe
        /// </summary>
        /// <param name="mode"></param>
        private void SetProbePinMode(ProbePinModes mode)
        {
            if (_probe == null) return;
            _probe.PinMode = mode;
            // This reloads the whole UI rather than just the pin image, so the slider lock above
            // is re-evaluated after every pin change.
            UpdateReadout();
        }

        /// <summary>
        /// Copy UI to probe - to be overriden by derived classes
        /// </summary>
        /// <param name="probe"></param>
        protected virtual void CopyUIToProbe(ZennoRia.TOFD.TOFDProbe probe)
        {
        }

        /// <summary>
        /// Draw the popup
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rectHeader = RectHeader();
            // A vertical gradient over the 22 px header, running from fully transparent gray at
            // the top to alpha 70 at the bottom.
            using (LinearGradientBrush brHeader = new LinearGradientBrush(rectHeader, Color.FromArgb(0, Color.Gray), Color.FromArgb(70, Color.Gray), (float)90))
            {
                e.Graphics.FillRectangle(brHeader, rectHeader);
            }

            // The panel draws its header on top of the gradient, offset by -1,-1.
            if (_Parent != null) (_Parent as ProbePanel).PaintHeader(e.Graphics, -1, -1);
        }

        /// <summary>
        /// Get popup size
        /// </summary>
        /// <param name="Parent"></param>
        /// <returns></returns>
        public override Size GetPopupSize(Popover Parent)
        {
            // The popup takes the control's own designed size, 360 x 189.
            return Size;
        }

        /// <summary>
        /// Start the rename process
        /// </summary>
        private void StartRename()
        {
            // The rename box is created on first use and then only hidden and shown again, never
            // recreated.
            if (_textBoxRename == null)
            {
                _textBoxRename = new TextBox();
                // The box starts just past the panel glyph and stops 10 px short of the right
                // edge. For example, with a 16 px glyph on a 360 px popup it sits at x = 20 and is
                // 330 px wide.
                _textBoxRename.Location = new Point((_Parent as ProbePanel).Glyph.Width + 4, 3);
                _textBoxRename.Size = new Size(Width - _textBoxRename.Location.X - 10, 18);
                _textBoxRename.BorderStyle = BorderStyle.None;
                _textBoxRename.Parent = this;
                _textBoxRename.LostFocus += new EventHandler(CancelRename);
                _textBoxRename.KeyDown += new KeyEventHandler(TextBoxRenameKeyDown);
            }

            // Paired with ResumeBoundsCheck in CancelRename. Every way of leaving the rename
            // (Return, Escape, lost focus) goes through CancelRename.
            SuspendBoundsCheck();
            _textBoxRename.Text = Probe.Name;
            _textBoxRename.Visible = true;
            _textBoxRename.Focus();
        }

        /// <summary>
        /// Interrupt renaming
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelRename(object sender, EventArgs e)
        {
            _textBoxRename.Visible = false;
            ResumeBoundsCheck();
        }

        /// <summary>
        /// Intercept key presses on name edit box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxRenameKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Any text is accepted as the new name, including an empty one. The parent is
                // invalidated so its header shows the new name.
                Probe.Name = _textBoxRename.Text;
                _Parent.Invalidate();
                CancelRename(sender, e);
                RequestRender();
            }
            if (e.KeyCode == Keys.Escape) CancelRename(sender, e);
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdProbeProperties_Click(object sender, EventArgs e)
        {
            ReadoutPanel.ShowProbeProperties();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdProbeDelete_Click(object sender, EventArgs e)
        {
            Controller.DeleteProbe(_probe);
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdProbeClone_Click(object sender, EventArgs e)
        {
            Controller.CloneProbe(_probe);
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optShowProbeLabel_Click(object sender, EventArgs e)
        {
            _probe.ShowProbeLabel = optShowProbeLabel.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optShowWedgePartNumber_Click(object sender, EventArgs e)
        {
            _probe.ShowWedgePartNumber = optShowWedgePartNumber.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optShowDimPosition_Click(object sender, EventArgs e)
        {
            _probe.ShowDimPosition = optShowDimPosition.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optProbeVisible_Click(object sender, EventArgs e)
        {
            _probe.DisplayOnDrawing = optProbeVisible.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuPinNone_Click(object sender, EventArgs e)
        {
            SetProbePinMode(ProbePinModes.PinNone);
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuPinOD_Click(object sender, EventArgs e)
        {
            SetProbePinMode(ProbePinModes.PinOD);
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuPinID_Click(object sender, EventArgs e)
        {
            SetProbePinMode(ProbePinModes.PinID);
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optShowDimWedge_Click(object sender, EventArgs e)
        {
            _probe.ShowDimsWedge = optShowDimWedge.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void optMirrorProbe_Click(object sender, EventArgs e)
        {
            // Mirroring flips the sign of the index position on both the slider and the probe, so
            // -30 mm becomes 30 mm and the probe lands on the other side.
            valFrontPosition.Value *= -1;
            Probe.FrontPosition *= -1;
            Probe.Mirrored = optMirrorProbe.Checked;
            RequestRender();
        }

        /// <summary>
        /// Changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void valFrontPosition_Changed(object sender, EventArgs e)
        {
            _probe.FrontPosition = valFrontPosition.Value;
            RequestRender();
        }

        /// <summary>
        /// Changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void valFrontY_Changed(object sender, EventArgs e)
        {
            _probe.FrontY = valFrontY.Value;
            RequestRender();
        }

        /// <summary>
        /// Changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void valTopPosition_Changed(object sender, EventArgs e)
        {
            _probe.SidePosition = valTopPosition.Value;
            RequestRender();
        }

        /// <summary>
        /// Changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void valAngleOffset_Changed(object sender, EventArgs e)
        {
            _probe.OffsetAngle = valAngleOffset.Value;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optShowTransducerPartNumber_Click(object sender, EventArgs e)
        {
            _probe.ShowTransducerPartNumber = optShowTransducerPartNumber.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdProbeSave_Click(object sender, EventArgs e)
        {
            Probe.SaveProbe("");
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdProbeOpen_Click(object sender, EventArgs e)
        {
            Probe.LoadProbe("");
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdRename_Click(object sender, EventArgs e)
        {
            StartRename();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdMoveProbeLeft_Click(object sender, EventArgs e)
        {
            // The popover is closed before the probe changes position in the list. UpdateReadout
            // then re-evaluates the move buttons for the new position.
            ClosePopover();
            Controller.View.ProbeList.MoveProbeLeft(Probe);
            // The readout is refreshed after the move so the left and right buttons match the
            // probe's new place in the list.
            UpdateReadout();
        }

        /// <summary>
        /// Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdMoveProbeRight_Click(object sender, EventArgs e)
        {
            ClosePopover();
            Controller.View.ProbeList.MoveProbeRight(Probe);
            UpdateReadout();
        }

        /// <summary>
        /// Click event
        /// </summary>
        private void optTOFDShowCrossover_Click(object sender, EventArgs e)
        {
            // The TOFD toggles start hidden in the designer. They do nothing for probes that are
            // not TOFDProbe.
            if (!(Probe is TOFDProbe)) return;
            (Probe as TOFDProbe).ShowCrossoverDim = optTOFDShowCrossover.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        private void optTOFDDeadZone_Click(object sender, EventArgs e)
        {
            if (!(Probe is TOFDProbe)) return;
            (Probe as TOFDProbe).ShowDeadZones = optTOFDDeadZone.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        private void optTOFDResolution_Click(object sender, EventArgs e)
        {
            if (!(Probe is TOFDProbe)) return;
            (Probe as TOFDProbe).ShowSpatialResolution = optTOFDResolution.Checked;
            RequestRender();
        }

        /// <summary>
        /// Click event
        /// </summary>
        private void optTOFDLocusCurve_Click(object sender, EventArgs e)
        {
            if (!(Probe is TOFDProbe)) return;
            (Probe as TOFDProbe).ShowLocusCurve = optTOFDLocusCurve.Checked;
            RequestRender();
        }

        /// <summary>
        /// Infotip opening - populate infotip
        /// </summary>
        private void infoTip_PopupOpening(InfoTip sender)
        {
            // Cleared first so entries do not build up over repeated openings.
            sender.Clear();
            Probe.BuildInfoTip(sender);
        }

        private void valTransverseAngle_Changed(object sender, EventArgs e)
        {
            // Guards against a slider change arriving before a probe is assigned.
            if (_probe == null) return;
            _probe.TransverseAngle = valTransverseAngle.Value;
            RequestRender();
        }

        /// <summary>
        /// Update readout units to reflect system of measure settings
        /// </summary>
        public virtual void UpdateReadoutUnits()
        {
            foreach (Control c in Controls)
            {
                // Only direct children are visited. All SpinSliders are added straight to
                // Controls, so they are all reached.
                if (c is SpinSlider)
                {
                    (c as SpinSlider).UpdateUnitState();
                    (c as SpinSlider).Invalidate();
                }
            }
        }
    }
}
