/*
 * Shows the options offered before focal laws are saved for a beamset, and seeds the velocity
 * sliders from the subject piece. LoadBeamset decides which sections are visible and enabled, and
 * resizes the dialog to fit them, so AnyOptions and the layout depend on it having run. After OK,
 * Options reads the user's choices straight from the live controls. Save writes the slider
 * velocities back to the subject piece only when the temperature panel is visible.
 */
using ZennoRia.PA;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Modules.FocalLaw {
    public partial class frmSaveFocalLaw : Form {
        private PABeamset _bs;

        public frmSaveFocalLaw() {
            InitializeComponent();

            this.valVelocityLong.Value = Controller.Document.SubjectPiece.VelocityLong;
            this.valVelocityShear.Value = Controller.Document.SubjectPiece.VelocityShear;

            StaticLocalization.LocalizeControls(this, this.superTooltip1);
        }

        /// <summary>
        /// Enabled is checked, not Visible: LoadBeamset sets both together, and Visible reads false
        /// until the form is shown.
        /// </summary>
        public bool AnyOptions() {
            if (this.panelHighTemp.Enabled) return true;
            else if (this.lblHighTemp3DWarning.Enabled) return true;
            else if (this.chkOverideDisplayAngle.Enabled) return true;
            else if (this.lblSectorialDeviationWarning.Enabled) return true;
            else return false;
        }

        public Options MyOptions {
            get {
                return new Options(this);
            }
        }

        public void LoadBeamset(PABeamset bs) {
            _bs = bs;

            this.panelHighTemp.Enabled = this.panelHighTemp.Visible = _bs.Probe.RenderHighTemp;
            
            // A high-temperature wedge outside 2D beamset mode overrides the line above: the
            // temperature panel is hidden and the 3D warning is shown instead.
            if(_bs.Probe.WedgeIsInHighTempMode && !_bs.Probe.Is2DModeForBeamsets) {
                this.lblHighTemp3DWarning.Visible = this.lblHighTemp3DWarning.Enabled = true;
                this.panelHighTemp.Visible = this.panelHighTemp.Enabled = false;
            }
            else {
                this.lblHighTemp3DWarning.Visible = this.lblHighTemp3DWarning.Enabled = false;
            }

            this.chkOverideDisplayAngle.Visible = this.chkOverideDisplayAngle.Enabled = bs is PABeamsetSpread && Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial;

            if (bs is PABeamsetSectorial) {
                var bsec = bs as PABeamsetSectorial;
                // The remainder test works like this: a deviation of 1.5 gives 0 and hides the
                // warning, while 1.2 gives about 0.2 and shows it.
                if (bsec.BeamDeviation % 0.5 != 0) {
                    //Show warning message
                    this.lblSectorialDeviationWarning.Visible = this.lblSectorialDeviationWarning.Enabled = true;
                }
                else {
                    //hide warning message
                    this.lblSectorialDeviationWarning.Visible = this.lblSectorialDeviationWarning.Enabled = false;
                }
            }
            else {
                this.lblSectorialDeviationWarning.Visible = this.lblSectorialDeviationWarning.Enabled = false;
            }

            // Sets the window height so the client area ends 30 pixels below the docked button
            // panel, whose Bottom already leaves out hidden sections.
            Height = Height - ClientSize.Height + panelButtons.Bottom + 30;
        }

        private void btnSave_Click(object sender, EventArgs e) {
            if (panelHighTemp.Visible) {
                // With neither temperature radio chosen, the group box turns red and the dialog
                // stays open with no result set.
                if (!this.rdoNormalTemp.Checked && !this.rdoHighTemp.Checked) {
                    this.groupBoxHighTemp.BackColor = Color.Red;
                    return;
                }
                else {
                    this.groupBoxHighTemp.BackColor = SystemColors.Control;
                    Controller.Document.SubjectPiece.VelocityLong = this.valVelocityLong.Value;
                    Controller.Document.SubjectPiece.VelocityShear = this.valVelocityShear.Value;
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        public class Options {
            private frmSaveFocalLaw _parent;

            public Options(frmSaveFocalLaw parent) {
                _parent = parent;
            }

            public bool SetRefractedAngleToZero {
                get {
                    return _parent.chkOverideDisplayAngle.Checked;
                }
            }

            /// <summary>
            /// False whenever the high-temperature radio was never checked, including when its
            /// panel was hidden.
            /// </summary>
            public bool UseHighTempFocalLaws {
                get {
                    return _parent.rdoHighTemp.Checked;
                }
            }
        }

    }
}
