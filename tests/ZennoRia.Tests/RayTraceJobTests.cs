using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiraRa;
using Xunit;
using ZennoRia.PA;
using ZennoRia.UTObjects;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class RayTraceJobTests
    {
        private readonly MainWindowFixture _app;
        public RayTraceJobTests(MainWindowFixture app) { _app = app; }

        private BeamTree[] DrawnBeams()
        {
            _app.View.Render();
            return _app.View.CadSurface.Layers.SystemLayer.OfType<BeamTree>().ToArray();
        }

        // Job 15 "Add probe": a Dual PA probe's beamset draws its beams on the plate; a UT probe on
        // an axial pipe draws its beam, which enters the pipe at the outer surface under the probe.
        [Fact]
        public void DualPAAndUTOnAxialDrawTheirBeams()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                var dual = (PAProbe)_app.View.AddProbe(ProbeTypes.DUALPA);
                Ui.Panel(_app.View, dual).AddBeamset(BeamsetTypes.Linear);
                Assert.Equal(dual.Beamsets[0].NumBeams, DrawnBeams().Length);

                Ui.NewWorkspaceWithPAProbe(_app.View);
                _app.View.SetPieceMode(PieceTypeEnum.Axial);
                _app.View.AddProbe(ProbeTypes.UT);
                BeamTree beam = DrawnBeams().First();
                esgPoint entry = beam.RootNode.FirstChildNode.Point;
                Assert.Equal(Controller.Document.SubjectPiece.OD / 2, entry.Distance(Controller.Document.SubjectPiece.IDODCenter), 3);
            });
        }

        // Jobs 21 and 58: a sectorial beamset of a probe pinned on an axial pipe traces every beam
        // at its refracted angle, and "ZennoRia.exe <workspace> -GenerateTestingOutput <json>" writes their values.
        [Fact]
        public void SectorialOnAxialIsTracedAndWrittenAsTestingOutput()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ZennoRiaAxial" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string workspace = Path.Combine(dir, "axial.ebwk"), json = Path.Combine(dir, "out.json");
                _app.Run(() =>
                {
                    PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                    _app.View.SetPieceMode(PieceTypeEnum.Axial);
                    probe.PinMode = ProbePinModes.PinOD;
                    Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Sectorial);
                    PABeamset sectorial = probe.Beamsets[0];
                    Assert.Equal(sectorial.NumBeams, DrawnBeams().Length);
                    esgPoint center = Controller.Document.SubjectPiece.IDODCenter;
                    foreach (PABeam beam in sectorial.Beams)
                    {
                        BeamNode entry = beam.LastRenderedBeamTree.RootNode.FirstChildNode, inPiece = entry.FirstChildNode;
                        double refracted = new esgLine(entry.Point, center).RelativeAngle(new esgLine(entry.Point, inPiece.Point));
                        Assert.True(Math.Abs(refracted - beam.RefractedAngle) < 0.5, $"beam at {beam.RefractedAngle} refracts at {refracted}");
                    }
                    Assert.True(_app.View.WorkspaceSave(workspace));
                });

                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZennoRia.exe");
                bool mono = Type.GetType("Mono.Runtime") != null;
                var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + workspace + "\" -GenerateTestingOutput \"" + json + "\"")
                    { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
                using (Process p = Process.Start(start))
                    Assert.True(p.WaitForExit(120000));
                string written = File.ReadAllText(json);
                Assert.Contains("\"PA Probe Sectorial Beamset 1 0 BeamTree2D\"", written);
                Assert.Contains("\"PA Probe Sectorial Beamset 1 0GetBeamExitToWedge\"", written);
            }
            finally { Directory.Delete(dir, true); }
        }

        // Job 35 "OnScale": Check on the default plate with a beamset finds nothing to ignore (the
        // plate's end lines are not counted as open objects) and the beamset can be simulated;
        // Build writes the model and the variables CSV with its focal-law delays.
        [Fact]
        public void OnScaleCheckAndBuildOnTheDefaultPlate()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ZennoRiaOnScale" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            SYTAREX.Services.sytarexRegistry.AppSetting.Save("OnScaleFolder", folder);
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);
                _app.View.Render();

                string check = null;
                Ui.Dialogs(() => Ui.Call(_app.View, "cmdOnScale_Click"), f =>
                {
                    if (f is Modules.OnScale.frmOnScale)
                    {
                        Ui.Call(f, "cmdCheck_Click");
                        check = Ui.Field<Label>(f, "lblCheck").Text;
                        Ui.Dialogs(() => Ui.Call(f, "cmdBuild_Click"), d => d.DialogResult = DialogResult.OK);
                    }
                    f.Close();
                });
                Assert.Equal("The beamset can be simulated.", check);
            });
            Assert.True(File.Exists(Path.Combine(folder, "Linear Beamset 1.jfp")));
            Assert.Contains("E-08", File.ReadAllText(Path.Combine(folder, "Linear Beamset 1.csv")));
        }
    }
}
