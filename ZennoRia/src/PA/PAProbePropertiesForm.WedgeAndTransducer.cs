/*
 * Moves a phased-array probe's wedge and transducer values between the model and the form's
 * controls, and handles the form's wedge and transducer menus. CopyModelToUI fills the controls
 * with _copyingToUI set, so change events raised by those assignments return early instead of
 * writing half-filled controls back. The value handlers go the other way through CopyUIToModel;
 * edits that change the transducer's elements also call MakeBeamsetsFitTransducer. Edits that
 * change the probe then call OnProbeValueChanged and request a render. ModelReplaced runs the same
 * steps after a file, a catalog row or the designer has put new values into the wedge or
 * transducer. Readouts such as wedge length, aperture and element gap are shown from the model
 * and, when typed into, turned back into the values they come from.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.Modules.HighTemp;
using ZennoRia.Modules.WedgeDesigner;
using ZennoRia.Misc_Forms;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.PA
{
    /// <summary>
    /// The PA probe configuration form: copies the wedge and transducer of a PAProbe to the
    /// controls and back, and serves the wedge and transducer menus (catalog, files, recent
    /// items, wedge designer, high temperature).
    /// </summary>
    public partial class PAProbePropertiesForm
    {
        /// <summary>
        /// Setting a radio button or colour from code raises its change event; while the model is
        /// copied to the controls the handlers must not copy the half-filled controls back.
        /// </summary>
        bool _copyingToUI;

        /// <summary>
        /// Localization runs after InitializeComponent because it rewrites the text of controls and
        /// components that exist only once the designer code has created them.
        /// </summary>
        public PAProbePropertiesForm()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this, toolTipProvider);
            StaticLocalization.LocalizeComponents(components);
        }

        /// <summary>
        /// This is the base class's probe viewed as a PAProbe.
        /// </summary>
        public new PAProbe Probe
        {
            // A null base probe passes through the cast as null, which is why the methods below
            // check Probe == null; a probe of another type makes the cast throw.
            get { return (PAProbe)this._Probe; }
        }

        #region Copy methods

        /// <summary>
        /// Called from frmWedge_Load, ModelReplaced, SetBottomFaceShape and the wedge mode handler;
        /// with no probe the controls keep whatever they showed before.
        /// </summary>
        public override void CopyModelToUI()
        {
            if (Probe == null)
                return;

            // Set before the first assignment because each assignment below can raise its
            // control's change event at once. The finally clears the flag even if a getter throws;
            // otherwise every later edit would be ignored.
            _copyingToUI = true;
            try
            {
                PAWedge wedge = Probe.Wedge;
                txtWedgePartNumber.Text = wedge.PartNumber;
                valWedgeVelocity.Value = wedge.Velocity;
                valXT.Value = wedge.Xt;
                valX.Value = wedge.X;
                valLength.Value = wedge.Length;
                valZ.Value = wedge.Z;
                valHeight.Value = wedge.Height;
                valAngle.Value = wedge.Angle;
                valFrontSlope.Value = wedge.FrontSlope;
                valWidth.Value = wedge.Width;
                valInset.Value = wedge.TransducerInset;
                valInsetBuffer.Value = wedge.InsetBuffer;
                valDampingGrooveDepth.Value = wedge.DampingGrooveDepth;
                valRadius.Value = wedge.Radius;
                // A null shape is shown as empty; UpdateDialogState treats null and empty alike
                // through IsNullOrEmpty.
                valBottomFaceShape.Value = wedge.BottomFaceShape ?? "";
                valRoofAngle.Value = wedge.RoofAngle;
                valSquintAngle.Value = wedge.SquintAngle;
                valY.Value = wedge.YPos;
                valYt.Value = wedge.Yt;
                colorWedgeLine.Color = wedge.LineColor;
                colorWedgeFill.Color = wedge.FillColor;

                PATransducer transducer = Probe.Transducer;
                txtTransducerPartNumber.Text = transducer.PartNumber;
                valTransFrequence.Value = transducer.Frequency;
                valTransducerTotalElements.Value = transducer.TotalElements;
                valTransducerElementPitch.Value = transducer.ElementPitch;
                valTransElementWidth.Value = transducer.ElementWidth;
                // valTransElementLength holds ElementPassiveWidth; CopyUIToModel uses the same
                // pairing, so the two must change together.
                valTransElementLength.Value = transducer.ElementPassiveWidth;
                valAxis2TransducerTotalElements.Value = transducer.Axis2TotalElements;
                valAxis2TransducerElementPitch.Value = transducer.Axis2ElementPitch;
                valTransStartChannel.Value = transducer.StartChannel;
                valInstrumentID.Value = transducer.InstrumentID;
                colorTransducerLine.Color = transducer.LineColor;
                colorTransducerFill.Color = transducer.FillColor;

                // A face other than "Left" or "Right" leaves both radios unchecked. Their
                // CheckedChanged handlers see _copyingToUI and do nothing.
                rdoLeftTransducer.Checked = Probe.DefaultTXTransducerFace == "Left";
                rdoRightTransducer.Checked = Probe.DefaultTXTransducerFace == "Right";
                // The channel layout controls get new faces only when the 3D probe is of this dual
                // type; otherwise they keep the faces they already had.
                if (Probe.Probe3D is PAProbeMinozaDMA dualProbe3D)
                {
                    channelLayoutControlLeft.Face = dualProbe3D.TransducerFace3DLeft;
                    channelLayoutControlRight.Face = dualProbe3D.TransducerFace3DRight;
                }

                // UpdateReadouts saves and restores the flag, so the flag is still set here until
                // the finally below.
                UpdateReadouts();
            }
            finally
            {
                _copyingToUI = false;
            }
            // Visibility and button states are refreshed from the model after the copy, once the
            // flag is back to false.
            UpdateDialogState();
        }

        /// <summary>
        /// Nothing is written while the model is being copied to the controls.
        /// </summary>
        public override void CopyUIToModel()
        {
            // Writes the wedge and transducer fields back in one pass, so a handler that calls
            // this also commits other values still sitting in the controls. Length, aperture and
            // gap are not written; they are readouts worked out from X, Xt, pitch and width.
            if (Probe == null || _copyingToUI)
                return;

            PAWedge wedge = Probe.Wedge;
            wedge.PartNumber = txtWedgePartNumber.Text;
            wedge.Velocity = valWedgeVelocity.Value;
            wedge.Xt = valXT.Value;
            wedge.X = valX.Value;
            wedge.Z = valZ.Value;
            wedge.Height = valHeight.Value;
            wedge.Angle = valAngle.Value;
            wedge.FrontSlope = valFrontSlope.Value;
            wedge.Width = valWidth.Value;
            wedge.TransducerInset = valInset.Value;
            wedge.InsetBuffer = valInsetBuffer.Value;
            wedge.DampingGrooveDepth = valDampingGrooveDepth.Value;
            wedge.Radius = valRadius.Value;
            wedge.BottomFaceShape = valBottomFaceShape.Value ?? "";
            wedge.RoofAngle = valRoofAngle.Value;
            wedge.SquintAngle = valSquintAngle.Value;
            wedge.YPos = valY.Value;
            wedge.Yt = valYt.Value;
            wedge.LineColor = colorWedgeLine.Color;
            wedge.FillColor = colorWedgeFill.Color;

            PATransducer transducer = Probe.Transducer;
            transducer.PartNumber = txtTransducerPartNumber.Text;
            transducer.Frequency = valTransFrequence.Value;
            // Counts, start channel and instrument ID are read through ValueInt because the model
            // holds them as integers.
            transducer.TotalElements = valTransducerTotalElements.ValueInt;
            transducer.ElementPitch = valTransducerElementPitch.Value;
            transducer.ElementWidth = valTransElementWidth.Value;
            transducer.ElementPassiveWidth = valTransElementLength.Value;
            transducer.Axis2TotalElements = valAxis2TransducerTotalElements.ValueInt;
            transducer.Axis2ElementPitch = valAxis2TransducerElementPitch.Value;
            transducer.StartChannel = valTransStartChannel.ValueInt;
            transducer.InstrumentID = valInstrumentID.ValueInt;
            transducer.LineColor = colorTransducerLine.Color;
            transducer.FillColor = colorTransducerFill.Color;
        }

        /// <summary>
        /// The values worked out from others: wedge length (X + Xt), total aperture (elements ×
        /// pitch) and element gap (pitch − element width).
        /// </summary>
        void UpdateReadouts()
        {
            // Saves the previous flag rather than clearing it afterwards, because this also runs
            // inside CopyModelToUI, where the flag must stay set until that method's finally.
            bool copying = _copyingToUI;
            _copyingToUI = true;
            try
            {
                valLength.Value = Probe.Wedge.Length;
                valTotalAperture.Value = Probe.Transducer.Length;
                // E.g. pitch 0.6 and width 0.5 show a gap of 0.1; a width larger than the pitch
                // shows a negative gap.
                valTransElementGap.Value = Probe.Transducer.ElementPitch - Probe.Transducer.ElementWidth;
            }
            finally
            {
                _copyingToUI = copying;
            }
        }

        /// <summary>
        /// The null check matters because UpdateReadouts uses Probe without testing it.
        /// </summary>
        public override void UpdateCalculatedParameters()
        {
            base.UpdateCalculatedParameters();
            if (Probe != null)
                UpdateReadouts();
        }

        /// <summary>
        /// Shows the controls the probe's wedge mode and wedge type use: the dual (DLA/DMA) wedge
        /// shape and the TX side only for dual wedges, the radius
        /// only for a curved bottom.
        /// </summary>
        void UpdateDialogState()
        {
            if (Probe == null)
                return;

            // Visibility follows the probe's DualModeWedge flag, not the Probe3D type that
            // CopyModelToUI tests.
            bool dual = Probe.DualModeWedge;
            valRoofAngle.Visible = dual;
            valSquintAngle.Visible = dual;
            valY.Visible = dual;
            valYt.Visible = dual;
            lblTXTransducer.Visible = dual;
            rdoLeftTransducer.Visible = dual;
            rdoRightTransducer.Visible = dual;
            channelLayoutControlLeft.Visible = dual;
            channelLayoutControlRight.Visible = dual;

            // Only a null or empty shape counts as flat. Any other string enables the radius, and
            // a shape other than AOD or COD leaves all three radius buttons unchecked.
            valRadius.Enabled = !string.IsNullOrEmpty(Probe.Wedge.BottomFaceShape);
            cmdRadiusNone.Checked = string.IsNullOrEmpty(Probe.Wedge.BottomFaceShape);
            cmdRadiusCirc.Checked = Probe.Wedge.BottomFaceShape == "AOD";
            cmdRadiusAxial.Checked = Probe.Wedge.BottomFaceShape == "COD";

            cmdTransducerFlipped.Checked = Probe.Transducer.TransducerReversed;
            cmdTransducerNormal.Checked = !Probe.Transducer.TransducerReversed;

            // The high-temperature buttons are shown only when that module is on, and the display
            // toggle is enabled only for probes that support it.
            cmdHighTemp.Visible = Controller.MODULE_HighTemp;
            cmdShowHighTemp.Visible = Controller.MODULE_HighTemp;
            cmdShowHighTemp.Enabled = Probe.SupportsHighTemp;
            cmdShowHighTemp.Checked = Probe.RenderHighTemp;

            // A mode outside these three leaves the button's text and image as they were.
            switch (Probe.WedgeMode)
            {
                case ProbeWedgeModes.Wedge:
                    cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1106 Wedge");
                    cmdWedgeMode.Image = Properties.Resources.Wedge3;
                    break;
                case ProbeWedgeModes.Contact:
                    cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1463 Contact");
                    cmdWedgeMode.Image = Properties.Resources.WedgeContact;
                    break;
                case ProbeWedgeModes.Immersion:
                    cmdWedgeMode.Text = StaticLocalization.GetLocalizedString("$1465 Immersion");
                    cmdWedgeMode.Image = Properties.Resources.WedgeImmersion;
                    break;
            }

            // The collapse icons are refreshed here, so the collapse click handlers only toggle
            // the group and call this method.
            cmdCollapseWedge.Image = grpWedge.Collapsed ? Properties.Resources.GroupCollapsed : Properties.Resources.GroupExpanded;
            cmdCollapseTransducer.Image = grpTransducer.Collapsed ? Properties.Resources.GroupCollapsed : Properties.Resources.GroupExpanded;
        }

        /// <summary>
        /// Writes the controls into the probe and redraws, unless the model is being copied to the
        /// controls.
        /// </summary>
        void ApplyEdit(object sender, EventArgs e)
        {
            // Unlike ApplyTransducerEdit, this does not refit the beamsets; the wedge geometry,
            // part number and instrument ID edits come through here.
            if (_copyingToUI || Probe == null)
                return;
            UpdateDrawing(sender, e);
        }

        /// <summary>
        /// After a change of the transducer's elements the beamsets are fitted to it again.
        /// </summary>
        void ApplyTransducerEdit(object sender, EventArgs e)
        {
            if (_copyingToUI || Probe == null)
                return;
            // The model is written first, so the refit sees the edited element values.
            CopyUIToModel();
            Probe.MakeBeamsetsFitTransducer();
            OnProbeValueChanged();
            RequestRender();
        }

        /// <summary>
        /// After a whole wedge or transducer has been replaced (file, catalog, designer) the
        /// controls show it and the drawing is redone.
        /// </summary>
        void ModelReplaced()
        {
            // The controls are filled from the new values first; CopyModelToUI's guard keeps their
            // change events from writing the old control values back over them.
            CopyModelToUI();
            // Beamsets are refit every time, since a loaded or picked transducer may have a
            // different element layout.
            Probe.MakeBeamsetsFitTransducer();
            OnProbeValueChanged();
            RequestRender();
        }

        #endregion

        #region Form

        private void frmWedge_Load(object sender, EventArgs e)
        {
            // The gallery calls ProbeWedgeModeSelected with the key of the picked mode.
            this.cmdWedgeMode.DropDown = GalleryConstructor.WedgeModeGallery(this.ProbeWedgeModeSelected);

            // Cleared first, so the shape menu holds just the BottomFaceShapes entries, each with
            // its name as both text and value.
            valBottomFaceShape.MenuItems.Clear();
            foreach (string shape in BottomFaceShapes)
                valBottomFaceShape.AddMenuItem(shape, shape);

            // A dual wedge lists the recent dual wedges under the wedge button, a single wedge the
            // recent single wedges.
            if (Probe != null && Probe.DualModeWedge)
            {
                // This choice is made only at load, so it follows the probe's dual mode at that
                // moment; RecentWedgeList, by contrast, chooses the list again on each call.
                recentWedges.DropDown = null;
                recentWedgesDualPA.DropDown = cmdWedge;
            }
            // The recent items services list the recent files below their own separator; the
            // designer's placeholder items and separators before them stay hidden.
            foreach (ToolStripItem item in cmdWedge.DropDownItems.Cast<ToolStripItem>().Concat(cmdTransducer.DropDownItems.Cast<ToolStripItem>()))
                if (item is SYTAREX.UI.ToolStripMenuRecentItem)
                    item.Visible = false;
            toolStripSeparator5.Visible = false;
            toolStripSeparator6.Visible = false;
            toolStripSeparator7.Visible = false;

            // The controls are filled last; CopyModelToUI ends with UpdateDialogState, which sets
            // the form's first visibility and button states.
            CopyModelToUI();
        }

        /// <summary>
        /// The form belongs to its probe and is shown again on the next configuration request, so
        /// closing by the user only hides it.
        /// </summary>
        private void frmWedge_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close for any other reason, such as the application shutting down, goes ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void ProbeWedgeModeSelected(object Sender, string key)
        {
            // A key that doesn't parse as a mode is ignored; Enum.TryParse here matches names
            // case-sensitively and also accepts numeric strings.
            if (!Enum.TryParse(key, out ProbeWedgeModes NewMode))
                return;

            // Picking the current mode again does nothing, so a FrontY, offset angle or velocity
            // set by hand is not reset.
            if (NewMode != Probe.WedgeMode)
            {
                Probe.WedgeMode = NewMode;
                switch (NewMode)
                {
                    case ProbeWedgeModes.Wedge:
                        // Each mode sets its own FrontY. Wedge and Contact reset OffsetAngle;
                        // Immersion leaves it and sets the wedge velocity to 1.48, which stays
                        // when the mode is later switched back.
                        Probe.FrontY = 0;
                        Probe.OffsetAngle = 0;
                        break;
                    case ProbeWedgeModes.Contact:
                        Probe.FrontY = 0.01f;
                        Probe.OffsetAngle = 0;
                        break;
                    case ProbeWedgeModes.Immersion:
                        Probe.FrontY = 10;
                        Probe.Wedge.Velocity = 1.48f;
                        break;
                }
                // The mode change rewrote model values the form shows, so the controls are filled
                // again.
                CopyModelToUI();
                OnProbeValueChanged();
                RequestRender();
            }
        }

        private void cmdCollapseWedge_Click(object sender, EventArgs e)
        {
            grpWedge.Collapsed = !grpWedge.Collapsed;
            UpdateDialogState();
        }

        private void cmdCollapseTransducer_Click(object sender, EventArgs e)
        {
            grpTransducer.Collapsed = !grpTransducer.Collapsed;
            UpdateDialogState();
        }

        /// <summary>
        /// The designer keeps this button hidden and gives it no action.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Value handlers

        /// <summary>
        /// Handles the readout boxes: a typed length, aperture or gap is turned into X, pitch or
        /// element width, written to the model, and drawn.
        /// </summary>
        private void UpdateValuesNoRefresh(object sender, EventArgs e)
        {
            if (_copyingToUI || Probe == null)
                return;

            // The derived values are turned back into the ones they come from.
            _copyingToUI = true;
            // The flag keeps the X, pitch and width change handlers from running on the
            // assignments below; CopyUIToModel commits everything once afterwards.
            try
            {
                // E.g. length 40 with Xt 12 gives X 28; aperture 9.6 with 16 elements gives pitch
                // 0.6; gap 0.1 with pitch 0.6 gives width 0.5. With zero elements the aperture is
                // not converted, which avoids a division by zero, and the pitch stays as it was.
                if (sender == valLength)
                    valX.Value = valLength.Value - valXT.Value;
                else if (sender == valTotalAperture && valTransducerTotalElements.ValueInt > 0)
                    valTransducerElementPitch.Value = valTotalAperture.Value / valTransducerTotalElements.ValueInt;
                else if (sender == valTransElementGap)
                    valTransElementWidth.Value = valTransducerElementPitch.Value - valTransElementGap.Value;
            }
            finally
            {
                _copyingToUI = false;
            }

            // Runs after the flag is cleared, since CopyUIToModel returns early while it is set.
            CopyUIToModel();
            // A new length only moves X, so the beamsets are refit only after an aperture or gap
            // change, which alters the elements.
            if (sender != valLength)
                Probe.MakeBeamsetsFitTransducer();
            OnProbeValueChanged();
            Controller.RequestRender();
        }

        /// <summary>
        /// Wedge geometry and instrument ID edits go through ApplyEdit, without refitting the
        /// beamsets.
        /// </summary>
        private void valX_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valXT_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valZ_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valAngle_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valWidth_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valHeight_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valInset_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valInsetBuffer_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valY_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valYt_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valRoofAngle_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valSquintAngle_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void valInstrumentID_Changed(object sender, EventArgs e) { ApplyEdit(sender, e); }

        /// <summary>
        /// Element layout edits go through ApplyTransducerEdit, which writes the model and refits
        /// the beamsets to the new elements.
        /// </summary>
        private void valTransducerElementPitch_Changed(object sender, EventArgs e) { ApplyTransducerEdit(sender, e); }

        private void valTransducerTotalElements_Changed(object sender, EventArgs e) { ApplyTransducerEdit(sender, e); }

        private void valTransElementWidth_Changed(object sender, EventArgs e) { ApplyTransducerEdit(sender, e); }

        private void valTransElementLength_Changed(object sender, EventArgs e) { ApplyTransducerEdit(sender, e); }

        private void valAxis2TransducerElementPitch_Changed(object sender, EventArgs e) { ApplyTransducerEdit(sender, e); }

        private void valAxis2TransducerTotalElements_Changed(object sender, EventArgs e) { ApplyTransducerEdit(sender, e); }

        private void valBottomFaceShape_Changed(object sender, EventArgs e)
        {
            if (_copyingToUI || Probe == null)
                return;
            UpdateDrawing(sender, e);
            // The shape can also be typed or picked from its menu; UpdateDialogState then brings
            // the radius buttons and the radius box's enabled state in line with it.
            UpdateDialogState();
        }

        /// <summary>
        /// Radiusing: none is a flat bottom, circumferential radiusing curves the bottom across
        /// the width (AOD), axial radiusing along the length (COD).
        /// </summary>
        void SetBottomFaceShape(string shape)
        {
            // The model is set first and then copied to the controls, so the shape box and radius
            // state follow the button without its change event writing back.
            Probe.Wedge.BottomFaceShape = shape;
            CopyModelToUI();
            OnProbeValueChanged();
            RequestRender();
        }

        private void cmdRadiusNone_Click(object sender, EventArgs e) { SetBottomFaceShape(""); }

        private void cmdRadiusCirc_Click(object sender, EventArgs e) { SetBottomFaceShape("AOD"); }

        private void cmdRadiusAxial_Click(object sender, EventArgs e) { SetBottomFaceShape("COD"); }

        /// <summary>
        /// Enter in a part-number box commits it as leaving the box does.
        /// </summary>
        private void PartNumKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // SuppressKeyPress keeps the Enter key out of the text box before the value is
                // committed.
                e.SuppressKeyPress = true;
                PartNumLeave(sender, e);
            }
        }

        private void PartNumLeave(object sender, EventArgs e) { ApplyEdit(sender, e); }

        private void cmdTransducerFlipped_Click(object sender, EventArgs e) { SetTransducerReversed(true); }

        private void cmdTransducerNormal_Click(object sender, EventArgs e) { SetTransducerReversed(false); }

        void SetTransducerReversed(bool reversed)
        {
            // Changes the model directly without CopyUIToModel; only the flipped and normal
            // buttons on the form depend on this value.
            Probe.Transducer.TransducerReversed = reversed;
            UpdateDialogState();
            OnProbeValueChanged();
            RequestRender();
        }

        private void rdoLeftTransducer_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the radio that gets checked and for the one that loses
            // it; only the checked one sets the face, so each switch writes once.
            if (!_copyingToUI && rdoLeftTransducer.Checked) SetTXTransducerFace("Left");
        }

        private void rdoRightTransducer_CheckedChanged(object sender, EventArgs e)
        {
            if (!_copyingToUI && rdoRightTransducer.Checked) SetTXTransducerFace("Right");
        }

        /// <summary>
        /// The face (Left or Right of a dual wedge) that transmits by default.
        /// </summary>
        void SetTXTransducerFace(string face)
        {
            // No copy to the controls is needed, because the radios already show the choice.
            Probe.DefaultTXTransducerFace = face;
            OnProbeValueChanged();
            RequestRender();
        }

        #endregion

        #region Wedge and transducer files

        RecentItemsList RecentWedgeList()
        {
            // The list is chosen from the probe's current mode on each call, so saved and opened
            // files go under dual or single recent wedges.
            return new RecentItemsList(Probe.DualModeWedge ? recentWedgesDualPA.RecentItemType : recentWedges.RecentItemType);
        }

        private void cmdWedgeOpen_Click(object sender, EventArgs e)
        {
            if (dlgFileOpen.ShowDialog(this) == DialogResult.OK)
                OpenWedge(dlgFileOpen.FileName);
        }

        private void cmdWedgeSave_Click(object sender, EventArgs e)
        {
            // The part number is offered as the file name.
            dlgFileSave.FileName = Probe.Wedge.PartNumber;
            if (dlgFileSave.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllText(dlgFileSave.FileName, Probe.Wedge.XML());
                // The file is added to the recent list only after the write has returned.
                RecentWedgeList().AccessItem(dlgFileSave.FileName);
            }
        }

        void OpenWedge(string fileName)
        {
            try
            {
                // When loading fails the message is shown and the method returns before the recent
                // list and the controls are touched.
                Probe.Wedge.LoadXML(File.ReadAllText(fileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, cmdWedgeOpen.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            RecentWedgeList().AccessItem(fileName);
            ModelReplaced();
        }

        private void cmdTransducerOpen_Click(object sender, EventArgs e)
        {
            if (dlgFileOpen.ShowDialog(this) == DialogResult.OK)
                OpenTransducer(dlgFileOpen.FileName);
        }

        private void cmdTransducerSave_Click(object sender, EventArgs e)
        {
            dlgFileSave.FileName = Probe.Transducer.PartNumber;
            if (dlgFileSave.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllText(dlgFileSave.FileName, Probe.Transducer.XML());
                new RecentItemsList(recentTransducers.RecentItemType).AccessItem(dlgFileSave.FileName);
            }
        }

        void OpenTransducer(string fileName)
        {
            try
            {
                Probe.Transducer.LoadXML(File.ReadAllText(fileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, cmdTransducerOpen.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            new RecentItemsList(recentTransducers.RecentItemType).AccessItem(fileName);
            ModelReplaced();
        }

        /// <summary>
        /// Recent items pass the file path as their key.
        /// </summary>
        private void recentWedges_ItemSelected(string Key, string Value) { OpenWedge(Key); }

        private void recentWedgesDualPA_ItemSelected(string Key, string Value) { OpenWedge(Key); }

        private void recentTransducers_ItemSelected(string Key, string Value) { OpenTransducer(Key); }

        #endregion

        #region Catalog

        /// <summary>
        /// The catalog's PAWedges rows of the probe's kind (dual wedges have a roof angle) are
        /// shown by the visual wedge picker, which loads the picked row into the wedge.
        /// </summary>
        private void cmdImportWedge_Click(object sender, EventArgs e)
        {
            // The filter is a data expression on RoofAngle: a dual wedge lists only rows with a
            // positive roof angle, other wedges only rows where it is zero or null.
            frmVisualWedgePicker.ImportWedge(Probe.Wedge, Probe.DualModeWedge ? "IsNull(RoofAngle, 0) > 0" : "IsNull(RoofAngle, 0) = 0");
            // ModelReplaced runs whether or not a row was picked.
            ModelReplaced();
        }

        /// <summary>
        /// Picks a row of the catalog's PATransducers table; its columns are named like the
        /// transducer fields (PartNo for the part number), and a column the table lacks leaves the
        /// value as it is.
        /// </summary>
        private void cmdImportTransducer_Click(object sender, EventArgs e)
        {
            ImportTableList.Caption = cmdTransducerImport.Text;
            ImportTableList.TableName = "PATransducers";
            ImportTableList.ClearFilterList();
            ImportTableList.AddFilterField("PartNo", SYTAREX.UI.FieldTypes.String);
            ImportTableList.AddFilterField("Manufacturer", SYTAREX.UI.FieldTypes.String);
            ImportTableList.AddFilterField("Frequency", SYTAREX.UI.FieldTypes.FloatNumber);
            ImportTableList.AddFilterField("TotalElements", SYTAREX.UI.FieldTypes.FloatNumber);
            ImportTableList.AddCriteria("PartNo");

            // Cancelling, or closing with no selection, leaves the transducer untouched.
            if (ImportTableList.ShowTable() != DialogResult.OK || ImportTableList.Selection == null)
                return;

            Dictionary<string, string> row = ImportTableList.Selection;
            PATransducer transducer = Probe.Transducer;
            // A row without a PartNo column keeps the current part number.
            if (row.TryGetValue("PartNo", out string partNo)) transducer.PartNumber = partNo.Trim();
            transducer.Frequency = SelectionFloat(row, "Frequency", transducer.Frequency);
            // Counts come through SelectionFloat and are truncated by the cast, so 15.9 becomes
            // 15.
            transducer.TotalElements = (int)SelectionFloat(row, "TotalElements", transducer.TotalElements);
            transducer.ElementPitch = SelectionFloat(row, "ElementPitch", transducer.ElementPitch);
            transducer.ElementWidth = SelectionFloat(row, "ElementWidth", transducer.ElementWidth);
            transducer.ElementPassiveWidth = SelectionFloat(row, "ElementPassiveWidth", transducer.ElementPassiveWidth);
            transducer.Axis2TotalElements = (int)SelectionFloat(row, "Axis2TotalElements", transducer.Axis2TotalElements);
            transducer.Axis2ElementPitch = SelectionFloat(row, "Axis2ElementPitch", transducer.Axis2ElementPitch);
            ModelReplaced();
        }

        static float SelectionFloat(Dictionary<string, string> row, string column, float current)
        {
            // Parsed in the current culture, so "7.5" gives 7.5 where the period is the decimal
            // separator. Text that doesn't parse keeps the current value, just as a missing column
            // does.
            if (row.TryGetValue(column, out string text) &&
                float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out float value))
                return value;
            return current;
        }

        #endregion

        #region Wedge drawing and designer

        /// <summary>
        /// Adds a drawing to the workspace's drawing set holding the editable geometry of the
        /// probe's wedge and transducer, and shows it.
        /// </summary>
        private void cmdShowDrawingClicked(object sender, EventArgs e)
        {
            Drawing drawing = Controller.Document.DrawingSet.NewDrawing(Probe.Name + " Wedge", "Drawing of the probe wedge and transducer.", false, false, false, true, "");
            // When NewDrawing returns null, nothing is built or shown.
            if (drawing != null)
            {
                var layer = new MiraRa.esgLayer(Probe.Name);
                Probe.ConstructProbeDrawing(layer);
                // The drawing's layers are replaced by the single probe layer.
                drawing.Layers.Clear();
                drawing.Layers.Add(layer);
                Controller.ActivateDrawing(drawing);
            }
        }

        private void cmdAdvancedWedgeDesigner_Click(object sender, EventArgs e)
        {
            using (var designer = new frmWedgeDesigner())
            {
                designer.Wedge = Probe.Wedge;
                designer.ShowDialog(this);
            }
            // ModelReplaced runs however the designer was closed.
            ModelReplaced();
        }

        #endregion

        #region High temperature

        /// <summary>
        /// Picks, with the visual wedge picker, a catalog wedge that has high-temperature data and
        /// attaches the temperature solution nearest to the piece and air temperatures.
        /// </summary>
        private void importHighTempWedgeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing happens when the high-temperature catalog file is missing.
            if (!Controller.HighTempCatalogFileExists())
                return;

            // Builds the quoted list for the picker's IN filter; quotes inside a part number are
            // doubled, so A'B becomes 'A''B'.
            var partNumbers = HighTempCache.GetHighTempTable().Rows.Cast<System.Data.DataRow>()
                .Select(row => Convert.ToString(row["PartNo"]))
                .Distinct()
                .Select(partNo => "'" + partNo.Replace("'", "''") + "'")
                .ToList();
            // An empty table ends the import before the picker opens.
            if (partNumbers.Count == 0)
                return;

            frmVisualWedgePicker.ImportWedge(Probe.Wedge, "PartNo IN (" + string.Join(",", partNumbers) + ")");

            var piece = Controller.Document.SubjectPiece;
            // The lookup uses the part number the wedge holds after the picker, together with the
            // piece's air and piece temperatures.
            HighTempCache.Get(Probe, Probe.Wedge.PartNumber, piece.TemperatureAir, piece.TemperaturePiece, out HighTempWedgeObject highTemp, true);
            if (highTemp != null)
            {
                Probe.Wedge.HighTempWedgeObject = highTemp;
                // The attached solution is also marked for use in back tracing.
                Probe.Wedge.HighTempWedgeObject.useForBackTrace = true;
            }
            ModelReplaced();
        }

        private void cmdHighTemp_Click(object sender, EventArgs e)
        {
            Controller.AttachHighTempWedge(Probe);
        }

        /// <summary>
        /// Opens the information page of the High Temperature add-on.
        /// </summary>
        private void gotoHighTempPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://vendor.example/hightemp.html") { UseShellExecute = true });
        }

        /// <summary>
        /// Turns the high-temperature beam correction of the probe on or off.
        /// </summary>
        private void cmdShowHighTemp_Click(object sender, EventArgs e)
        {
            // Flips the flag; UpdateDialogState then sets the button's checked state from it.
            Probe.RenderHighTemp = !Probe.RenderHighTemp;
            UpdateDialogState();
            OnProbeValueChanged();
            RequestRender();
        }

        #endregion
    }
}
