/*
 * Builds a vertical stack of clickable description buttons, one per supplied option, inside a
 * fixed dialog. For an option that carries a scan result, its scan parameters get a zeroed index
 * offset, a mirror for right skew, and a move into the probe's front-bottom frame. They are then
 * classified as linear, sectorial or spread to choose an icon, and summarised in a description of
 * group, channel, beam and slice data. Options without a result show the caller's text instead.
 * Clicking any button runs the close callback first and then that option's action.
 */
using AssistedAnalysis;
using ZennoRia.PA;
using ZennoRia.Properties;
using SYTAREX.UI.Plastic;
using SYTAREX.UI;
using MoreLinq.Extensions;
using OneOf;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.Modules.NDTDataImport
{
    public class frmNDTDataImport : Form
    {
        private System.ComponentModel.IContainer components = null;

        public frmNDTDataImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each tuple is (scan result or null, label text, description used only when the result is
        /// null, action); call after construction so the buttons join the form's controls.
        /// </summary>
        public void LoadStuff(PABeamset beamset,
            IEnumerable<(NDTDataImportHelper.NDTImportScanResult, /* buttonText */string, /* buttonDescription */string,
            /* onClick: */ Action)> buttons, Action close)
        {
            // Running top offset: each button sits 4 px below the previous one, so with 95 px
            // heights the third starts at 2*(95+4)=198.
            int num = 0;
            foreach (var button in buttons)
            {
                var dlg = new DescriptionButton()
                {
                    Text = button.Item2,
                    Image = Resources.beamImport,
                    Width = 364,
                    Height = 95
                };

                if (button.Item1 != null)
                {
                    PAScanParameters scanParams = button.Item1.ScanData.ScanParams.WithUpdateIndexOffset(0);
                    // Scans with the 270-degree right skew are mirrored about X=0 before the probe
                    // transform; every other skew passes through unchanged.
                    PAScanParameters parameters = scanParams.BeamSkew == BeamSkews.Skew270_Right ? scanParams.Transformed(MathUtils.Transformation2D.FlipX(0.0)) : scanParams;
                    MathUtils.Transformation2D xf = new MathUtils.Transformation2D(beamset.Probe.GetFrontBottomTransformMatrix().CopyFromMe());
                    PAScanParameters p = parameters.Transformed(xf);

                    int numBeams = p.Beams.Count();

                    bool compatibleWithLinear = IsCompatible(new PABeamsetLinear(Controller.Document.SubjectPiece, beamset.Probe), p);
                    bool compatibleWithSectorial = IsCompatible(new PABeamsetSectorial(Controller.Document.SubjectPiece, beamset.Probe), p);
                    bool compatibleWithSpread = IsCompatible(new PABeamsetSpread(Controller.Document.SubjectPiece, beamset.Probe), p);

                    // Checks run in the order linear, sectorial, spread and the first match wins;
                    // when none match the string stays empty and the unknown icon is chosen.
                    string beamsetType = NDTDataImportHelper.CanBeLinear(p, beamset.Probe) ? "Linear" : NDTDataImportHelper.CanBeSectorial(p, beamset.Probe) ? "Sectorial" : NDTDataImportHelper.CanBeCompoundS(p, beamset.Probe) ? "Spread" : "";

                    if (beamsetType == "Linear")
                        dlg.Image = Resources.BSLinear;
                    else if (beamsetType == "Sectorial")
                        dlg.Image = Resources.BSSectorial;
                    else if (beamsetType == "Spread")
                        dlg.Image = Resources.BSSpread;
                    else
                        dlg.Image = Resources.BSUnknown;

                    string sAllSameAngle = $"Beams All Same Angle = {p.BeamsAllSameAngle.ToString()}";
                    // The refracted-angle range is appended only when beam angles differ.
                    if (!p.BeamsAllSameAngle)
                    {
                        sAllSameAngle = $"{sAllSameAngle}, Min Refracted Angle = {p.MinRefractedAngle.Degrees}, Max Refracted Angle = {p.MaxRefractedAngle.Degrees}";
                    }

                    dlg.Description = $"Group: {p.Identifier.GroupName}, " +
                        $"Channel = {p.Identifier.ChannelName}, " +
                        $"Beam Count = {p.Beams.Count()}, " +
                        $"Slice Count = {p.SliceCount}, " +
                        $"Slice Resolution = {p.SliceResolution_mm}mm, " +
                        $"{sAllSameAngle}";
                }
                else
                {
                    dlg.Name = button.Item2;
                    dlg.Description = button.Item3;
                }

                // close runs before the option's action, so the action executes after the dialog's
                // close callback has already been invoked.
                dlg.Click += (o, e) =>
                {
                    close();
                    button.Item4();
                };
                dlg.Top = num;
                num += dlg.Height + 4;
                Controls.Add(dlg);
            }

            // Sizes and renders a throwaway beamset to the scan's beam count, then reports
            // compatibility when the check returns a setter; spread beamsets reuse the sectorial
            // check and any other type throws.
            bool IsCompatible(PABeamset dummy, PAScanParameters scanParams)
            {
                dummy.NumBeams = scanParams.Beams.Length;
                dummy.RenderToLayer();

                var c = new NDTDataImportHelper.BasicComparisonValues(dummy, beamset.Probe, scanParams);

                var b = dummy switch
                {
                    PABeamsetLinear => NDTDataImportHelper.CheckLinear(c),
                    PABeamsetSectorial => NDTDataImportHelper.CheckSectorial(c),
                    PABeamsetSpread => NDTDataImportHelper.CheckSectorial(c),
                    _ => throw new NotImplementedException()
                };
                return b.setBeamsetToMatchParams != null;
            }
        }

        private void frmNDTDataImport_Activated(object sender, EventArgs e)
        {
            // Refits the form height to the stacked buttons each time the form becomes active.
            this.SizeHeightToFitContents(true, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNDTDataImport));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(364, 618);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmNDTDataImport";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("$2329 Import NDT Data");
            this.Activated += new EventHandler(this.frmNDTDataImport_Activated);
            this.ResumeLayout(false);
        }
    }
}
