using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using Newtonsoft.Json;
using SYTAREX.Services;
using Xunit;
using ZennoRia.PA;
using ZennoRia.RegressionTesting;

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

        // A Dual PA probe takes a Single beamset (whose code received on the
        // transmit elements) and a Linear one, whose form opens (its readout threw for beams
        // without a 3-D trace) and whose beams are drawn; a UT probe on an axial pipe draws its
        // beam entering the pipe at the outer surface.
        [Fact]
        public void DualPAAndUTOnAxialDrawTheirBeams()
        {
            _app.Run(() =>
            {
                PAProbe dual = Ui.NewWorkspaceWithPAProbe(_app.View, ProbeTypes.DUALPA);
                Assert.Empty(Ui.Dialogs(() => Ui.AddBeamset(dual, BeamsetTypes.Single)));
                PABeamset linear = Ui.AddBeamset(dual, BeamsetTypes.Linear);
                Assert.Equal(new[] { "Single Beamset 1", "Linear Beamset 1" }, dual.Beamsets.Select(b => b.Label));
                Assert.Equal(linear.NumBeams + 1, DrawnBeams().Length);
                Assert.Empty(Ui.Dialogs(() => { linear.ShowProperties(); Application.DoEvents(); }));
                Assert.True(Ui.Field<Form>(linear, "_formProperties").Visible);

                Ui.NewWorkspace();
                _app.View.SetPieceMode(PieceTypeEnum.Axial);
                _app.View.AddProbe(ProbeTypes.UT);
                esgPoint entry = DrawnBeams().First().RootNode.FirstChildNode.Point;
                Assert.Equal(Controller.Document.SubjectPiece.OD / 2, entry.Distance(Controller.Document.SubjectPiece.IDODCenter), 3);
            });
        }

        // A sectorial beamset of a probe pinned on an axial pipe traces each beam
        // at its refracted angle; "ZennoRia.exe <workspace> -GenerateTestingOutput <json>" writes
        // values that read back equal to the window's own (points read back as 0,0), and the
        // refracted angle is the beam's (the side view gave 0 for 2-D beam trees).
        [Fact]
        public void SectorialOnAxialIsTracedAndWrittenAsTestingOutput()
        {
            string workspace = Ui.TempFile("axial.ebwk"), json = Ui.TempFile("out.json");
            Dictionary<string, WorkspaceValue> values = null;
            PABeamset sectorial = null;
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                _app.View.SetPieceMode(PieceTypeEnum.Axial);
                probe.PinMode = ProbePinModes.PinOD;
                sectorial = Ui.AddBeamset(probe, BeamsetTypes.Sectorial);
                Assert.Equal(sectorial.NumBeams, DrawnBeams().Length);
                esgPoint center = Controller.Document.SubjectPiece.IDODCenter;
                foreach (PABeam beam in sectorial.Beams)
                {
                    BeamNode entry = beam.LastRenderedBeamTree.RootNode.FirstChildNode, inPiece = entry.FirstChildNode;
                    double refracted = new esgLine(entry.Point, center).RelativeAngle(new esgLine(entry.Point, inPiece.Point));
                    Assert.True(Math.Abs(refracted - beam.RefractedAngle) < 0.5, $"beam at {beam.RefractedAngle} refracts at {refracted}");
                }
                Assert.True(_app.View.WorkspaceSave(workspace));
                Assert.True(_app.View.WorkspaceOpen(new FileInfo(workspace)));
                values = RegressionTestingBuildValues.BuildWorkspace.BuildWorkspaceValues().ToDictionary(v => v.id);
            });

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZennoRia.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + workspace + "\" -GenerateTestingOutput \"" + json + "\"")
                { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            using (Process p = Process.Start(start))
                Assert.True(p.WaitForExit(120000));
            var written = JsonConvert.DeserializeObject<Dictionary<string, WorkspaceValue>>(File.ReadAllText(json), RegressionTesting.RegressionTesting.GetSerializerSettings());
            Assert.All(values, kv => Assert.False(kv.Value.CompareTo(written[kv.Key]).HasErrors, kv.Key));
            var refracted = (Comparisons.L2)written["PA Probe Sectorial Beamset 1 0GetRefractedAngle"];
            Assert.Equal(sectorial.Beams[0].RefractedAngle, refracted.vals["single"][0], 3);
        }

        // A targetted (zonal) pitch-catch beam on a J weld, received by hand at 45 degrees: its
        // transmit and receive paths end on the target face (the face added to their traces was
        // not reflective, so they ran past it), and the node saved holds the receive beam's catch
        // angle and start element (it was written before they were copied from the receive beam).
        [Fact]
        public void PitchCatchTargettedBeamEndsAtTheTargetAndSavesItsCatch()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.WeldBevel(2);
                var zonal = new PABeamsetZonal(Controller.Document.SubjectPiece, probe);
                probe.Beamsets.Add(zonal);
                zonal.Solve();
                PABeamZonal beam = zonal.Beams.First(b => b.ReceiveMode == PAReceiveModes.PitchCatchAuto);
                beam.ReceiveMode = PAReceiveModes.PitchCatchManual;
                beam.IgnoreWeld = false;
                beam.RxInspectionAngle = 45;
                beam.RenderToLayer();
                Assert.True(beam.Valid);
                Assert.Equal(0, beam.BeamPath.LastPoint.Distance(beam.TxTargetIntersection), 2);
                Assert.Equal(0, Ui.Field<esgPolyline>(beam, "_rxBeamPath").LastPoint.Distance(beam.RxTargetIntersection), 2);
                XmlElement node = beam.BuildXMLNode(new XmlDocument());
                Assert.Equal(beam.Rx.RefractedAngle, node.GetAttributeDouble("CatchAngle"), 3);
                Assert.Equal((int)beam.Rx.StartElement, node.GetAttributeInt("CatchElementStart"));
                zonal.Dispose();
            });
        }

        // A conventional probe at 10 skips (cropped by skips) with its parallel spread: the fill
        // traces as deep with the beam spread hidden as shown (hidden, it missed the step the
        // wedge adds), and drawing the beam spread leaves the shared beam service's skip count at
        // the probe's (it was set to 8 for every later trace).
        [Fact]
        public void UTParallelSpreadTracesAsDeepWithOrWithoutTheBeamSpread()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                var probe = (UTObjects.Traditional.UTProbe)_app.View.AddProbe(ProbeTypes.UT);
                probe.Skips = 10;
                probe.ShowParallelBeamSpread = true;
                int[] Depths() => DrawnBeams().Select(t => t.GetBeamPath(probe.VelocityMode).NumSegments).Distinct().OrderBy(n => n).ToArray();
                int[] shown = Depths();
                Assert.Equal(10, Controller.srvBeam.Skips);
                probe.ShowBeamSpread = false;
                Assert.Equal(shown, Depths());
            });
        }

        // OnScale: Check on the default plate with a beamset finds nothing to ignore (the
        // plate's end lines counted as open objects); Build writes the model and the variables CSV
        // with its focal-law delays.
        [Fact]
        public void OnScaleCheckAndBuildOnTheDefaultPlate()
        {
            string folder = Directory.CreateDirectory(Ui.TempFile("OnScale")).FullName;
            SYTAREX.Services.sytarexRegistry.AppSetting.Save("OnScaleFolder", folder);
            _app.Run(() =>
            {
                Ui.AddBeamset(Ui.NewWorkspaceWithPAProbe(_app.View), BeamsetTypes.Linear);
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
