/*
 * Edits a TOFD probe in a panel built on ProbeEditPanel. The constructor shows the TOFD-only
 * options, and LoadProbe copies the probe's values into the sliders and check boxes. Each slider's
 * Changed handler writes its value back to the probe and calls RequestRender. Every handler casts
 * Probe to TOFDProbe, so a TOFD probe must be assigned before any of them run. Handlers that
 * change crossover depth or PCS end by calling LoadProbe, so the controls show the probe's values
 * after the change.
 */
using ZennoRia.TOFD;
using ZennoRia.UTObjects.Base;
using SYTAREX.UI.Services;
using System;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.TOFD
{
    internal partial class TOFDProbeEditPanel : ProbeEditPanel
    {
        public TOFDProbeEditPanel()
        {
            InitializeComponent();
            // Localization runs after InitializeComponent because it works on the controls and
            // tool tips that method creates.
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this, toolTips);

            Glyph = Properties.Resources.ProbeTypeTOFD;

            optMirrorProbe.Visible = false;
            optTOFDDeadZone.Visible = true;
            optTOFDResolution.Visible = true;
            optTOFDShowCrossover.Visible = true;
            optTOFDLocusCurve.Visible = true;
            
            sepTOFD.Visible = true;
        }


        public override void UpdateReadouts()
        {
            base.UpdateReadouts();

            // Elevation is locked only when all three conditions hold: an axial piece, a pinned
            // probe and wedge mode. Backwall depth is editable only for a Custom piece, the same
            // case in which SetCrossover takes its thickness from the backwall slider.
            bool WedgeMode = ((Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial) &&
                                       (Probe.PinMode != ProbePinModes.PinNone) && (Probe.WedgeMode == ProbeWedgeModes.Wedge));
            valWedgeElevation.Enabled = !WedgeMode;
            valBackwallDepth.Enabled = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom;
        }

        protected override void LoadProbe()
        {
            base.LoadProbe();

            TOFDProbe myTOFDProbe = (TOFDProbe)Probe;
            optTOFDDeadZone.Checked = myTOFDProbe.ShowDeadZones;
            optTOFDResolution.Checked = myTOFDProbe.ShowSpatialResolution;
            optTOFDShowCrossover.Checked = myTOFDProbe.ShowCrossoverDim;
            optTOFDLocusCurve.Checked = myTOFDProbe.ShowLocusCurve;

            valFrontPosition.Value = myTOFDProbe.IndexOffset;
            valCrossoverDepth.Value = myTOFDProbe.CrossoverDepth;
            valWedgeElevation.Value = myTOFDProbe.WedgeElevation;
            valBackwallDepth.Value = myTOFDProbe.BackWallDepth;
            valPCS.Value = myTOFDProbe.PCS;
        }

        protected override void valFrontPosition_Changed(object sender, EventArgs e)
        {
            // Front position and index offset are kept equal, and both take the slider value.
            Probe.FrontPosition = valFrontPosition.Value;
            ((TOFDProbe)Probe).IndexOffset = valFrontPosition.Value;
            RequestRender();
        }

        private void valWedgeElevation_Changed(object sender, EventArgs e)
        {
            ((TOFDProbe)Probe).WedgeElevation = valWedgeElevation.Value;
            RequestRender();
        }

        private void valCrossoverDepth_Changed(object sender, EventArgs e)
        {
            ((TOFDProbe)Probe).CrossoverDepth = valCrossoverDepth.Value;
            RequestRender();
            LoadProbe(); // update the under/over value since it's based on crossover depth.
        }

        private void valBackwallDepth_Changed(object sender, EventArgs e)
        {
            ((TOFDProbe)Probe).BackWallDepth = valBackwallDepth.Value;
            // Bounds are refreshed after the new backwall depth is stored, so they are computed
            // from it.
            Probe.UpdatePropertyBounds();
            RequestRender();
        }

        private void SetCrossover(object sender, EventArgs e)
        {
            // The menu item's Tag holds the percentage as text, for example "66". With a 25 mm
            // thickness, the crossover becomes 25 * 66 / 100 = 16.5 mm.
            double thisSetting = double.Parse((sender as ToolStripMenuItem).Tag.ToString());
            double thickness = Controller.Document.SubjectPiece.Thickness;
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom)
            {
                thickness = valBackwallDepth.Value;
            }
            thickness = thickness * thisSetting / 100.0;
            valCrossoverDepth.Value = (float)thickness;
            ((TOFDProbe)Probe).CrossoverDepth = valCrossoverDepth.Value;
            RequestRender();
            LoadProbe(); // update the under/over value since it's based on crossover depth.
        }

        private void valPCS_Changed(object sender, EventArgs e)
        {
            ((TOFDProbe)Probe).CrossoverDepth = -1;
            ((TOFDProbe)Probe).PCS = valPCS.Value;
            // Crossover depth is set to -1 before the new PCS is stored, and LoadProbe then reads
            // back whatever crossover depth the probe holds.
            RequestRender();
            LoadProbe(); // update the under/over value since it's based on crossover depth.
        }

        private void probeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            base.probeToolStripMenuItem_Click(sender, e);
        }

        private void weldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            base.weldToolStripMenuItem_Click(sender, e);
        }

        protected override void UpdateTransverseAngleDisplay()
        {
            base.UpdateTransverseAngleDisplay();

            // The button image follows the origin, using the same two images as the Probe Front
            // and Weld Center menu items.
            if (_probe.TransverseAngleUIOrigin == TransverseAngleOrigins.Probe)
            {
                cmdTransverseAngleType2.Image = Properties.Resources.ProbeAngleTransverse;
            }
            else
            {
                cmdTransverseAngleType2.Image = Properties.Resources.ProbeAngleTransverse0;
            }
        }
    }
}
