/*
 * Keeps a subject piece's geometry and material settings in step with the slider, text and button
 * controls of this editor form. Edits move one way through TriggerUpdate, which copies every
 * control into Controller.Document.SubjectPiece, clears Controller.AllGeometry and broadcasts the
 * change. CopyModelToView goes the other way with the ignoreTriggerUpdate flag raised, so control
 * changes made during that copy do not push values back. UpdatePieceModeState shows, docks and
 * orders the groups for the current piece type, then refits the form height. Load fills the
 * velocity menus and pushes the starting values once. A user close hides the form instead of
 * disposing it.
 */
using SYTAREX.UI;
using ZennoRia.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Services;

namespace ZennoRia
{
    public partial class frmPieceEditor : TransparentMoveForm
    {
        /// <summary>
        /// These four toolbar items are built in code by InitButtons, not by the designer, so they
        /// are null until the constructor has run.
        /// </summary>
        private ToolStripButtonEx cmdTPlateRight;
        private ToolStripButtonEx cmdTPlateCenter;
        private ToolStripButtonEx cmdTPlateLeft;
        private ToolStripDropDownButton cmdCladVelocity;
        /// <summary>
        /// Reentrancy guard. While it is true, TriggerUpdate returns at once. TriggerUpdate raises
        /// it around its own work, and CopyModelToView raises it around the model-to-view copy.
        /// </summary>
        private bool ignoreTriggerUpdate;

        /// <summary>
        /// Selects which slope corner the shared offset, width and height sliders show.
        /// UpdateSlopeState reads it to check one corner button and load that corner's values.
        /// </summary>
        private SlopeEditModes _SlopeEditMode = SlopeEditModes.TopLeft;

        /// <summary>
        /// Handed to StaticLocalization.LocalizeComponents when the form loads.
        /// </summary>
        private IContainer components = null;

        public frmPieceEditor()
        {
            // InitButtons adds items to grpTPlate and grpClad, so it must run after
            // InitializeComponent.
            InitializeComponent();

            InitButtons();
            // ResizeForm sets the height to fit the visible content, so the form does not scroll.
            AutoScroll = false;
        }

        private void InitButtons()
        {
            // Three image-only alignment buttons with separators between them. CopyViewToModel
            // reads their Checked state to pick TPlateSide, and CopyModelToView sets exactly one
            // of them.
            cmdTPlateRight = grpTPlate.AddCommandButton(Resources.PieceTRight, "", cmdTPlateRight_Click);
            grpTPlate.AddSeperator();
            cmdTPlateCenter = grpTPlate.AddCommandButton(Resources.PieceTCenter, "", cmdTPlateCenter_Click);
            grpTPlate.AddSeperator();
            cmdTPlateLeft = grpTPlate.AddCommandButton(Resources.PieceTLeft, "", cmdTPlateLeft_Click);
            grpTPlate.Toolbar.ShowButtonAlways = true;

            // Dropdown with no click handler of its own. Load fills it with one item per material
            // through InitVelocityMenu.
            cmdCladVelocity = grpClad.AddDropDown(Resources.Velocity, "", null);
        }

        /// <summary>
        /// Write-only. It sets the weld mirror flag straight on the model, without TriggerUpdate or
        /// a broadcast.
        /// </summary>
        public bool MirrorWeld
        {
            set { Controller.Document.SubjectPiece.WeldGeometry.Mirror = value; }
        }

        /// <summary>
        /// Every branch enables cmdPieceIndexOffset. Only the help keyword differs, and it is
        /// chosen from SubjectPiece.PieceMode; the T type falls to the custom help page.
        /// </summary>
        private void frmPieceEditor_Load(object sender, EventArgs e)
        {
            switch (Controller.Document.SubjectPiece.PieceMode)
            {
                case PieceTypeEnum.Plate:
                    theHelpProvider.SetHelpKeyword(this, "Piece Configuration.html");
                    cmdPieceIndexOffset.Enabled = true;
                    break;
                case PieceTypeEnum.Axial:
                    theHelpProvider.SetHelpKeyword(this, "Axial Piece Configuration.html");
                    cmdPieceIndexOffset.Enabled = true;
                    break;
                case PieceTypeEnum.Circumferential:
                    theHelpProvider.SetHelpKeyword(this, "Circumferential Piece Configuration.html");
                    cmdPieceIndexOffset.Enabled = true;
                    break;
                default:
                    theHelpProvider.SetHelpKeyword(this, "Custom Piece Configuration.html");
                    cmdPieceIndexOffset.Enabled = true;
                    break;
            }
            // An exception anywhere in this block is swallowed by the empty catch. The remaining
            // steps are then skipped and the form still opens.
            try
            {
                StaticLocalization.LocalizeControls(this, toolTipProvider);
                StaticLocalization.LocalizeComponents(components);

                // The axial and custom groups are placed over the plate group, and
                // UpdatePieceModeState decides which one is visible.
                grpAxial.Location = grpPlate.Location;
                grpCustom.Location = grpPlate.Location;

                UpdateView();
                UpdatePieceModeState(Controller.Document.PieceMode);
                // UpdatePieceModeState only changes Visible on these two buttons, so the disabled
                // state set here survives later mode changes.
                if (Controller.TrialMode)
                {
                    cmdImportPiece.Enabled = false;
                    cmdExportPiece.Enabled = false;
                }

                dlgFileImport.InitialDirectory = Controller.DataPath;
                dlgFileExport.InitialDirectory = Controller.DataPath;

                // Both menus are built from the same merged material list. Each menu writes only
                // its own pair of velocity sliders and its own name box.
                InitVelocityMenu(cmdVelocity.DropDownItems,
                    valVelocityLong,
                    valVelocityShear,
                    txtMaterialName.TextBox);

                 InitVelocityMenu(cmdCladVelocity.DropDownItems,
                    valVelocityLongClad,
                    valVelocityShearClad,
                    txtMaterialNameClad.TextBox);

                // Copies the controls' current values into the piece and broadcasts them once the
                // setup is complete.
                TriggerUpdate(null, null);
            }
            catch
            {
            }
        }

        public void UpdateReadoutUnits()
        {
            UpdateReadoutUnits(this);
        }

        /// <summary>
        /// Depth-first walk. Children are visited before the control itself is tested, so every
        /// SpinSlider at any depth refreshes its unit display and repaints.
        /// </summary>
        public void UpdateReadoutUnits(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                UpdateReadoutUnits(c);
                if (c is SpinSlider)
                {
                    (c as SpinSlider).UpdateUnitState();
                    (c as SpinSlider).Invalidate();
                }
            }
        }

        /// <summary>
        /// Adds one item per material, with the Material object in Tag. Items are appended, not
        /// replaced, so each call adds another full set. Clicking an item writes the material's
        /// longitudinal and shear velocities and its name into the given controls, then calls
        /// TriggerUpdate. The lambda captures the loop's material variable, which C# gives a fresh
        /// copy on each iteration.
        /// </summary>
        public void InitVelocityMenu(ToolStripItemCollection ContextMenu, SpinSlider valLong, SpinSlider valShear, TextBox txtName)
        {
            foreach (ZennoRia.Material material in ZennoRia.Controls.MaterialsHelper.GetMergedMaterialsList())
            {
                var button = ContextMenu.Add(material.Name);
                button.Tag = material;
                button.Click += (object sender, EventArgs e) =>
                {
                    valLong.Value = material.VelocityLong;
                    valShear.Value = material.VelocityShear;
                    txtName.Text = material.Name;
                    TriggerUpdate(sender, e);
                };
            }
        }

        public void UpdatePieceModeState(PieceTypeEnum Mode)
        {
            // True for every type except Custom. Here it only drives whether the import and export
            // buttons are shown.
            bool ShowSlope = Mode != PieceTypeEnum.Custom;

            cmdImportPiece.Visible = ShowSlope;
            cmdExportPiece.Visible = ShowSlope;
            cmdPieceIndexOffset.Enabled = true;

            // The plate group serves both Plate and T. The T bevel and T plate groups appear only
            // for T, and the backer group only for Plate and Axial.
            grpTBevel.Visible = grpTPlate.Visible = Mode == PieceTypeEnum.T;
            grpThickness.Visible = Mode == PieceTypeEnum.Plate;
            grpPlate.Visible = Mode == PieceTypeEnum.Plate || Mode == PieceTypeEnum.T;
            groupBacker.Visible = Mode == PieceTypeEnum.Plate || Mode == PieceTypeEnum.Axial;

            grpAxial.Visible = Mode == PieceTypeEnum.Axial;
            // Among the axial, circumferential and custom groups, only the active one is docked to
            // the top; the others are undocked.
            grpAxial.Dock = Mode == PieceTypeEnum.Axial ? DockStyle.Top : DockStyle.None;

            grpCirc.Visible = Mode == PieceTypeEnum.Circumferential;
            grpCirc.Dock = Mode == PieceTypeEnum.Circumferential ? DockStyle.Top : DockStyle.None;

            grpCustom.Visible = Mode == PieceTypeEnum.Custom;
            grpCustom.Dock = Mode == PieceTypeEnum.Custom ? DockStyle.Top : DockStyle.None;

            // Clad is hidden for Custom and T. Its dock stays Top in T mode, so it is hidden but
            // still docked.
            grpClad.Visible = !(Mode == PieceTypeEnum.Custom) & !(Mode == PieceTypeEnum.T);
            grpClad.Dock = Mode == PieceTypeEnum.Custom ? DockStyle.None : DockStyle.Top;

            // Only the mode button that matches Mode ends up checked.
            grpCirc.Checked = modePlate.Checked = Mode == PieceTypeEnum.Plate;
            modeAxial.Checked = Mode == PieceTypeEnum.Axial;
            modeCircumferential.Checked = Mode == PieceTypeEnum.Circumferential;
            modeCustom.Checked = Mode == PieceTypeEnum.Custom;
            modeT.Checked = Mode == PieceTypeEnum.T;


            // Refreshes the collapse state of the backer, clad and thickness groups before layout
            // and resizing measure them.
            CollapseGroups();

            // WinForms docks controls from the back of the z-order forward. For top-docked groups,
            // each BringToFront therefore places that group below the ones docked before it, and
            // grpClad, brought forward last, ends up lowest.
            if(Mode == PieceTypeEnum.Plate)
            {
                groupBacker.BringToFront();
                grpThickness.BringToFront();
                grpPlate.Image = Resources.PieceSimple;
            }else if(Mode == PieceTypeEnum.T)
            {
                grpPlate.BringToFront();
                grpTPlate.BringToFront();
                grpTBevel.BringToFront();
                grpPlate.Image = Resources.PieceTPlatePiece;
            }
            grpClad.BringToFront();
            
            toolbar.ResumeLayout();
            // Here ScaleWeld runs after the broadcast. The dimension handlers call it before
            // TriggerUpdate.
            TriggerUpdate(null, null);
            Controller.Document.SubjectPiece.ScaleWeld();

            // Reloads the slope sliders for the current corner from the piece.
            UpdateSlopeState();
            toolbar.Refresh();

            // Same keyword mapping as Load: T and Custom both get the custom help page.
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Plate)
                theHelpProvider.SetHelpKeyword(this, "Piece Configuration.html");
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial)
                theHelpProvider.SetHelpKeyword(this, "Axial Piece Configuration.html");
            else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)
                theHelpProvider.SetHelpKeyword(this, "Circumferential Piece Configuration.html");
            else
                theHelpProvider.SetHelpKeyword(this, "Custom Piece Configuration.html");

            // Runs last so the measured sizes reflect the visibility and docking set above.
            RefreshPieceModeLayout();
        }

        private void RefreshPieceModeLayout()
        {
            // PerformLayout comes first so docked controls have their final Bottom values when
            // ResizeForm reads them.
            PerformLayout();
            ResizeForm();
        }

        /// <summary>
        /// Only top-level controls are measured. An expanded ParameterPanel is first fitted to its
        /// contents, and only then is its Bottom read, so its new height counts. The form height is
        /// the non-client overhead plus the deepest visible Bottom. Example: Height 600 and
        /// ClientSize.Height 570 give 30 of chrome, and a deepest Bottom of 420 gives a new Height
        /// of 450.
        /// </summary>
        private void ResizeForm()
        {
            int MaxSize = 0;
            foreach (Control c in Controls)
            {
                if (c is ParameterPanel)
                {
                    if (!(c as ParameterPanel).Collapsed)
                    {
                        (c as ParameterPanel).AutoSizeHeightToFitContents(false);
                    }
                } 
                // Collapsed panels still count if they are visible. With nothing visible, MaxSize
                // stays 0 and the client area shrinks to zero height.
                if (c.Visible)
                    if (c.Bottom > MaxSize)
                        MaxSize = c.Bottom;
            }

            Height = (Height - ClientSize.Height) + MaxSize;
        }

        private void CollapseGroups()
        {
            groupBacker.UpdateCollapseState();
            grpClad.UpdateCollapseState();
            grpThickness.UpdateCollapseState();
        }

        /// <summary>
        /// Listeners reached by the broadcast may change controls that call back here. The guard
        /// turns those calls into no-ops, and the finally block clears it even if the copy or the
        /// broadcast throws. AllGeometry is cleared before listeners are notified.
        /// </summary>
        public void TriggerUpdate(object sender, EventArgs e)
        {
            if (ignoreTriggerUpdate)
                return;

            try
            {
                ignoreTriggerUpdate = true;
                CopyViewToModel();
                Controller.AllGeometry = null;

                Controller.BroadcastPieceParameterChanged();
            }
            finally
            {
                ignoreTriggerUpdate = false;
            }
        }

        /// <summary>
        /// After the thickness is set, OD and ID are read back so the axial sliders show whatever
        /// the piece now reports. ScaleWeld runs before the view is copied and broadcast.
        /// </summary>
        private void valPlateThickness_Changed(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.Thickness = valPlateThickness.Value;
            valAxialOD.Value = Controller.Document.SubjectPiece.OD;
            valAxialID.Value = Controller.Document.SubjectPiece.ID;
            Controller.Document.SubjectPiece.ScaleWeld();
            TriggerUpdate(sender, e);
        }
        /// <summary>
        /// Axial counterpart of the plate thickness handler, with the same read-back of OD and ID.
        /// </summary>
        private void valIDODThickness_Changed(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.Thickness = valAxialThickness.Value;
            valAxialOD.Value = Controller.Document.SubjectPiece.OD;
            valAxialID.Value = Controller.Document.SubjectPiece.ID;
            Controller.Document.SubjectPiece.ScaleWeld();
            TriggerUpdate(sender, e);
        }

        /// <summary>
        /// The old OD is kept so the change can be undone. If the new OD makes the piece report an
        /// ID below the ID slider's HardMin, the old OD goes back into both the model and the
        /// slider, and nothing is broadcast. Example: HardMin 1 and a reported ID of 0.5 lead to a
        /// revert.
        /// </summary>
        private void valOD_Changed(object sender, EventArgs e)
        {
            float OD = Controller.Document.SubjectPiece.OD;

            Controller.Document.SubjectPiece.OD = valAxialOD.Value;

            if (Controller.Document.SubjectPiece.ID < valAxialID.HardMin)
            {
                Controller.Document.SubjectPiece.OD = OD;
                valAxialOD.Value = OD;

            }
            else
            {
                valAxialID.Value = Controller.Document.SubjectPiece.ID;
                Controller.Document.SubjectPiece.ScaleWeld();
                TriggerUpdate(sender, e);
            }
        }

        /// <summary>
        /// Setting ID can move OD, so the OD slider is refreshed from the piece.
        /// </summary>
        private void valID_Changed(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.ID = valAxialID.Value;
            valAxialOD.Value = Controller.Document.SubjectPiece.OD;
            Controller.Document.SubjectPiece.ScaleWeld();
            TriggerUpdate(sender, e);
        }

        /// <summary>
        /// Width may not fall below PieceWidth. Example: with PieceWidth 50, an entry of 40 is
        /// pushed back to 50. The width reaches the model only through CopyViewToModel, and only in
        /// Plate and T modes.
        /// </summary>
        private void valPlateWidth_Changed(object sender, EventArgs e)
        {
            if (valPlateWidth.Value < Controller.Document.SubjectPiece.PieceWidth)
                valPlateWidth.Value = Controller.Document.SubjectPiece.PieceWidth;
            TriggerUpdate(sender, e);
        }

        /// <summary>
        /// Circumferential counterpart of the thickness handlers. It refreshes the circumferential
        /// OD and ID sliders.
        /// </summary>
        private void valCircThickness_Changed(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.Thickness = valCircThickness.Value;
            valCircOD.Value = Controller.Document.SubjectPiece.OD;
            valCircID.Value = Controller.Document.SubjectPiece.ID;
            Controller.Document.SubjectPiece.ScaleWeld();
            TriggerUpdate(sender, e);
        }

        /// <summary>
        /// Same revert rule as valOD_Changed, checked against the circumferential ID slider's
        /// HardMin.
        /// </summary>
        private void valCircOD_Changed(object sender, EventArgs e)
        {
            float OD = Controller.Document.SubjectPiece.OD;

            Controller.Document.SubjectPiece.OD = valCircOD.Value;

            if (Controller.Document.SubjectPiece.ID < valCircID.HardMin)
            {
                Controller.Document.SubjectPiece.OD = OD;
                valCircOD.Value = OD;

            }
            else
            {
                valCircID.Value = Controller.Document.SubjectPiece.ID;
                Controller.Document.SubjectPiece.ScaleWeld();
                TriggerUpdate(sender, e);
            }
        }

        /// <summary>
        /// Circumferential counterpart of valID_Changed.
        /// </summary>
        private void valCircID_Changed(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.ID = valCircID.Value;
            valCircOD.Value = Controller.Document.SubjectPiece.OD;
            Controller.Document.SubjectPiece.ScaleWeld();
            TriggerUpdate(sender, e);
        }

        /// <summary>
        /// Controls are refreshed from the loaded file before TriggerUpdate. Otherwise the
        /// view-to-model copy would overwrite the loaded values with the old slider values.
        /// </summary>
        private void cmdOpenProbe_Click(object sender, EventArgs e)
        {
            if (dlgFileImport.ShowDialog() == DialogResult.OK)
            {
                Controller.Document.SubjectPiece.XMLFileLoad(dlgFileImport.FileName);
                CopyModelToView();
                TriggerUpdate(sender, e);
                Controller.View.UpdatePieceMode();
                Controller.BroadcastUpdateAllViews();

            }
        }

        /// <summary>
        /// The controls are copied into the piece first so the saved file matches what the form
        /// shows.
        /// </summary>
        private void cmdSaveProbe_Click(object sender, EventArgs e)
        {
            if (dlgFileExport.ShowDialog() == DialogResult.OK)
            {
                CopyViewToModel();
                Controller.Document.SubjectPiece.XMLFileSave(dlgFileExport.FileName);
               
            }
        }

        /// <summary>
        /// An undo snapshot is taken on every close attempt. A user close is cancelled and the form
        /// hidden, so the same instance can be shown again. Other close reasons let the form close.
        /// </summary>
        private void frmPieceEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            Controller.UndoSnapshot(String.Format("Edits to Piece"), null);

            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
                Owner?.Focus();
            }
        }

        private void CopyViewToModel()
        {
            CopyViewToModel(Controller.Document.SubjectPiece);
        }

        /// <summary>
        /// General values are copied first. Then the active type's panel overwrites Thickness,
        /// Length and IndexOffset with its own sliders. Example: in Axial mode, Thickness is first
        /// set from valPlateThickness and then replaced by valAxialThickness. In Custom mode,
        /// Thickness keeps the plate slider value. Width, OD and Sweep are written only by the
        /// types that use them.
        /// </summary>
        public void CopyViewToModel(SubjectPiece SubjectPiece)
        {
            #region Copy from general Velocity Panel
            SubjectPiece.Thickness = valPlateThickness.Value;
            SubjectPiece.IndexOffset = valPlateIndexOffset.Value;
            SubjectPiece.MaterialName = txtMaterialName.Value;
            SubjectPiece.VelocityLong = valVelocityLong.Value;
            SubjectPiece.VelocityShear = valVelocityShear.Value;

            SubjectPiece.Length = valPlateLength.Value;

            #endregion

            #region Copy from T panel

            SubjectPiece.TAngle = valTAngle.Value;
            SubjectPiece.THeight = valTHeight.Value;
            SubjectPiece.TThickness = valTThickness.Value;

            SubjectPiece.TBevelLeftAngle = valTBevelLeftAngle.Value;
            SubjectPiece.TBevelLeftHeight = valTBevelLeftHeight.Value;
            SubjectPiece.TBevelLeftCap = valTBevelLeftCap.Value;

            SubjectPiece.TBevelRightAngle = valTBevelRightAngle.Value;
            SubjectPiece.TBevelRightHeight = valTBevelRightHeight.Value;
            SubjectPiece.TBevelRightCap = valTBevelRightCap.Value;

            SubjectPiece.TBevelLock = chkBevelLock.Checked;

            SubjectPiece.TGap = valTGap.Value;

            #endregion

            #region Copy from clad panel

            SubjectPiece.CladShow = grpClad.Checked;
            SubjectPiece.MaterialNameClad = txtMaterialNameClad.Value;
            SubjectPiece.VelocityLongClad = valVelocityLongClad.Value;
            SubjectPiece.VelocityShearClad = valVelocityShearClad.Value;
            SubjectPiece.ThicknessClad = valThicknessClad.Value;
            SubjectPiece.CladShow = grpClad.Checked;

            #endregion

            
            //The misc. piece types (hopefully) don't use the general settings.  Only copy to model
            //what's relevant; prevent hidden stored values from  changing the rendering.
            if (SubjectPiece.PieceMode == PieceTypeEnum.Plate || SubjectPiece.PieceMode == PieceTypeEnum.T)
            {
                SubjectPiece.Thickness = valPlateThickness.Value;

                SubjectPiece.Width = valPlateWidth.Value;

                SubjectPiece.Length = valPlateLength.Value;


            }
            else if (SubjectPiece.PieceMode == PieceTypeEnum.Axial)
            {
                SubjectPiece.Thickness = valAxialThickness.Value;

                SubjectPiece.Length = valAxialLength.Value;

                SubjectPiece.IndexOffset = valAxialIndexOffset.Value;

                SubjectPiece.OD = valAxialOD.Value;

                SubjectPiece.Sweep = valAxialSweep.Value;
            }
            else if (SubjectPiece.PieceMode == PieceTypeEnum.Circumferential)
            {
                SubjectPiece.Thickness = valCircThickness.Value;

                SubjectPiece.IndexOffset = valCircIndexOffset.Value;

                SubjectPiece.OD = valCircOD.Value;

                SubjectPiece.Width = valCircWidth.Value;

                SubjectPiece.Sweep = valCircSweep.Value;
            }
            else
            {


                SubjectPiece.Length = valCustomLength.Value;

                SubjectPiece.IndexOffset = valCustomIndexOffset.Value;

            }

            // If both Left and Right are checked, Left wins. Center is the fallback when neither
            // is checked.
            if(SubjectPiece.PieceMode == PieceTypeEnum.T)
            {
                if (cmdTPlateLeft.Checked) SubjectPiece.TPlateSide = TPlateSides.Left;
                else if (cmdTPlateRight.Checked) SubjectPiece.TPlateSide = TPlateSides.Right;
                else SubjectPiece.TPlateSide = TPlateSides.Center;
            }

        }

        public void CopyModelToView()
        {
            CopyModelToView(Controller.Document.SubjectPiece);
        }

        /// <summary>
        /// The previous flag value is restored rather than cleared, so a call made while
        /// TriggerUpdate holds the guard leaves it raised. Every panel is filled whatever the mode.
        /// Shared values such as Thickness, Length and IndexOffset therefore appear in several
        /// sliders, and hidden panels stay in step with the model.
        /// </summary>
        public void CopyModelToView(SubjectPiece SubjectPiece)
        {
            bool OldIgnore = ignoreTriggerUpdate;
            try
            {
                ignoreTriggerUpdate = true;

                #region Copy to general velocity panel
                valVelocityLong.Value = SubjectPiece.VelocityLong;
                valVelocityShear.Value = SubjectPiece.VelocityShear;
                txtMaterialName.Value = SubjectPiece.MaterialName;
                valPlateThickness.Value = SubjectPiece.Thickness;
                valPlateLength.Value = SubjectPiece.Length;

                valPlateIndexOffset.Value = SubjectPiece.IndexOffset;


                #endregion

                #region Copy to plate panel
                valPlateWidth.Value = SubjectPiece.Width;
                #endregion

                #region T cope to T panel

                valTAngle.Value = SubjectPiece.TAngle;
                valTHeight.Value = SubjectPiece.THeight;
                valTThickness.Value = SubjectPiece.TThickness;
                valTBevelLeftAngle.Value = SubjectPiece.TBevelLeftAngle;
                valTBevelLeftHeight.Value = SubjectPiece.TBevelLeftHeight;
                valTBevelLeftCap.Value = SubjectPiece.TBevelLeftCap;
                valTBevelRightAngle.Value = SubjectPiece.TBevelRightAngle;

                valTBevelRightHeight.Value = SubjectPiece.TBevelRightHeight;
                valTBevelRightCap.Value = SubjectPiece.TBevelRightCap;

                chkBevelLock.Checked = SubjectPiece.TBevelLock;

                valTGap.Value = SubjectPiece.TGap;
                #endregion 

                #region Copy to backer panel
                valBackerWidth.Value = SubjectPiece.BackerBarWidth;
                valBackerThickness.Value = SubjectPiece.BackerBarThickness;
                groupBacker.Checked = SubjectPiece.BackerBarShow;
                #endregion

                #region Copy to slope panel
                grpThickness.Checked = SubjectPiece.SlopesShow;
                #endregion

                #region Copy to clad panel

                grpClad.Checked = SubjectPiece.CladShow;
                txtMaterialNameClad.Value = SubjectPiece.MaterialNameClad;
                valVelocityLongClad.Value = SubjectPiece.VelocityLongClad;
                valVelocityShearClad.Value = SubjectPiece.VelocityShearClad;
                valThicknessClad.Value = SubjectPiece.ThicknessClad;

                #endregion

                #region Copy to Axial panel
                valAxialThickness.Value = SubjectPiece.Thickness;
                valAxialID.Value = SubjectPiece.ID;
                valAxialOD.Value = SubjectPiece.OD;

                valAxialLength.Value = SubjectPiece.Length;

                valAxialSweep.Value = SubjectPiece.Sweep;
                valAxialIndexOffset.Value = SubjectPiece.IndexOffset;
                #endregion

                #region Copy to Circumferential panel
                valCircThickness.Value = SubjectPiece.Thickness;
                valCircID.Value = SubjectPiece.ID;
                valCircOD.Value = SubjectPiece.OD;
                valCircWidth.Value = SubjectPiece.Width;
                valCircIndexOffset.Value = SubjectPiece.IndexOffset;
                valCircSweep.Value = SubjectPiece.Sweep;

                #endregion

                #region Copy to Custom panel

                valCustomLength.Value = SubjectPiece.Length;
                valCustomIndexOffset.Value = SubjectPiece.IndexOffset;
                #endregion

                cmdPieceThickness.Checked = SubjectPiece.ShowPieceThickness;
                cmdPieceIndexOffset.Checked = SubjectPiece.ShowIndexOffset;

                // All three buttons are cleared and then exactly one is set. Center covers Center
                // and any other TPlateSide value.
                cmdTPlateLeft.Checked = false;
                cmdTPlateRight.Checked = false;
                cmdTPlateCenter.Checked = false;
                if (SubjectPiece.TPlateSide == TPlateSides.Left) cmdTPlateLeft.Checked = true;
                else if (SubjectPiece.TPlateSide == TPlateSides.Right) cmdTPlateRight.Checked = true;
                else cmdTPlateCenter.Checked = true;
            }
            finally
            {
                ignoreTriggerUpdate = OldIgnore;
            }
        }

        /// <summary>
        /// The toolbar is redrawn on every resize.
        /// </summary>
        private void frmPieceEditor_Resize(object sender, EventArgs e)
        {
            toolbar.Refresh();
        }

        /// <summary>
        /// The help page depends on the piece type, using the same mapping as the help keyword. T
        /// opens the custom page.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            PieceTypeEnum ptype = Controller.Document.SubjectPiece.PieceMode;
            if(ptype == PieceTypeEnum.Plate)
                Help.ShowHelp(this, theHelpProvider.HelpNamespace, "Piece Configuration.html");
            else if(ptype == PieceTypeEnum.Axial)
            {
                Help.ShowHelp(this, theHelpProvider.HelpNamespace, "Axial Piece Configuration.html");
            }
            else if (ptype == PieceTypeEnum.Circumferential)
            {
                Help.ShowHelp(this, theHelpProvider.HelpNamespace, "Circumferential Piece Configuration.html");
            }
            else
            {
                Help.ShowHelp(this, theHelpProvider.HelpNamespace, "Custom Piece Configuration.html");
            }
        }

        /// <summary>
        /// The four corner buttons act as a radio group by comparing against _SlopeEditMode. The
        /// shared sliders load the chosen corner's offset, width and height. The four link buttons
        /// come straight from the model, and UpdateReadouts runs last.
        /// </summary>
        private void UpdateSlopeState()
        {
            cmdSlopeEditTopLeft.Checked = (_SlopeEditMode == SlopeEditModes.TopLeft);
            cmdSlopeEditTopRight.Checked = (_SlopeEditMode == SlopeEditModes.TopRight);
            cmdSlopeEditBottomLeft.Checked = (_SlopeEditMode == SlopeEditModes.BottomLeft);
            cmdSlopeEditBottomRight.Checked = (_SlopeEditMode == SlopeEditModes.BottomRight);

            if (_SlopeEditMode == SlopeEditModes.TopLeft)
            {
                valSlopeOffset.Value = Controller.Document.SubjectPiece.SlopeTopLeftOffset;
                valSlopeWidth.Value = Controller.Document.SubjectPiece.SlopeTopLeftWidth;
                valSlopeHeight.Value = Controller.Document.SubjectPiece.SlopeTopLeftHeight;
            }
            else if (_SlopeEditMode == SlopeEditModes.TopRight)
            {
                valSlopeOffset.Value = Controller.Document.SubjectPiece.SlopeTopRightOffset;
                valSlopeWidth.Value = Controller.Document.SubjectPiece.SlopeTopRightWidth;
                valSlopeHeight.Value = Controller.Document.SubjectPiece.SlopeTopRightHeight;
            }
            else if (_SlopeEditMode == SlopeEditModes.BottomLeft)
            {
                valSlopeOffset.Value = Controller.Document.SubjectPiece.SlopeBottomLeftOffset;
                valSlopeWidth.Value = Controller.Document.SubjectPiece.SlopeBottomLeftWidth;
                valSlopeHeight.Value = Controller.Document.SubjectPiece.SlopeBottomLeftHeight;
            }
            else if (_SlopeEditMode == SlopeEditModes.BottomRight)
            {
                valSlopeOffset.Value = Controller.Document.SubjectPiece.SlopeBottomRightOffset;
                valSlopeWidth.Value = Controller.Document.SubjectPiece.SlopeBottomRightWidth;
                valSlopeHeight.Value = Controller.Document.SubjectPiece.SlopeBottomRightHeight;
            }

            cmdLinkSlopeTop.Checked = Controller.Document.SubjectPiece.SlopeLinkTop;
            cmdLinkSlopeBottom.Checked = Controller.Document.SubjectPiece.SlopeLinkBottom;
            cmdLinkSlopeLeft.Checked = Controller.Document.SubjectPiece.SlopeLinkLeft;
            cmdLinkSlopeRight.Checked = Controller.Document.SubjectPiece.SlopeLinkRight;

            UpdateReadouts();
        }
    }
}
