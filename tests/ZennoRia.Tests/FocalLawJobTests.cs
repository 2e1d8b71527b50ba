using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TelmeTra;
using Xunit;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class FocalLawJobTests
    {
        private readonly MainWindowFixture _app;
        public FocalLawJobTests(MainWindowFixture app) { _app = app; }

        /// <summary>
        /// Answers the dialogs of a save: the file dialog gets the file and file type, and the
        /// progress window is activated as a window manager would (Xvfb has none).
        /// </summary>
        private static void SaveAs(Form f, string file, int filterIndex = 1)
        {
            if (f.GetType().Name == "DialogForm" && Ui.Field<object>(f, "owner") is FileDialog d)
            {
                Ui.Field<ComboBox>(d, "fileTypeComboBox").SelectedIndex = filterIndex - 1;
                Ui.Field<ComboBox>(d, "fileNameComboBox").Text = file;
                // Clicked after this tick, so that a message of the file dialog is answered too.
                f.BeginInvoke((Action)(() => Ui.Field<Button>(d, "openSaveButton").PerformClick()));
            }
            else if (f.Text.StartsWith("Generating")) Ui.Call(f, "OnActivated", EventArgs.Empty);
            else f.DialogResult = DialogResult.Cancel;
        }

        private static string[][] Laws(XmlDocument doc, string beams) => doc.SelectNodes(beams + "/FocalLaw").Cast<XmlElement>()
            .Select(l => l.SelectNodes("Delay/@TXDelay").Cast<XmlNode>().Select(a => a.Value).ToArray()).ToArray();

        // The export button of the Linear and Sectorial forms writes .law and .fxml files
        // with a law per beam whose delays differ per element, and per beam for the sectorial (no
        // law was found back to the probe: the return ray started on the wedge bottom). A beamset
        // without laws says so in the program's message (it was thrown inside the progress
        // window) and writes nothing.
        [Fact]
        public void LinearAndSectorialFormsExportFocalLaws()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                foreach (PABeamset bs in new[] { Ui.AddBeamset(probe, BeamsetTypes.Linear), Ui.AddBeamset(probe, BeamsetTypes.Sectorial) })
                {
                    bs.ShowProperties();
                    Form form = Ui.Field<Form>(bs, "_formProperties");
                    foreach (int type in new[] { 1, 3 })
                    {
                        string file = Ui.TempFile(bs.GetType().Name + type + (type == 3 ? ".fxml" : ".law"));
                        Ui.Dialogs(() => Ui.Field<ToolStripItem>(form, "cmdExportFocalLaw").PerformClick(), f => SaveAs(f, file, type));
                        string[][] laws;
                        if (type == 3)
                        {
                            var doc = new XmlDocument();
                            doc.Load(file);
                            laws = Laws(doc, "/");
                        }
                        else
                        {
                            string[] lines = File.ReadAllLines(file);
                            Assert.StartsWith("V5.0", lines[0]);
                            // A law: a header led by its count of delays, then a line per element
                            // whose third field is the transmit delay.
                            var read = new List<string[]>();
                            for (int i = 1; i < lines.Length; i += 1 + read.Last().Length)
                                read.Add(lines.Skip(i + 1).Take(int.Parse(lines[i].Split('\t')[0])).Select(l => l.Split('\t')[2].Trim()).ToArray());
                            laws = read.ToArray();
                        }
                        Assert.Equal(bs.Beams.Count, laws.Length);
                        Assert.All(laws, l => Assert.True(l.Length == 16 && l.Distinct().Count() > 1));
                        if (bs is PABeamsetSectorial) Assert.Equal(laws.Length, laws.Select(l => string.Join(",", l)).Distinct().Count());
                    }
                    form.Close();
                }

                // A listed band pass filter is written as its code (2-10 MHz is 2), beside the
                // piece velocity of the beamset's wave type.
                PABeamset linear = probe.Beamsets[0];
                linear.FilterType = "Band Pass"; linear.FilterLow = 2; linear.FilterHigh = 10;
                linear.VelocityMode = MiraRa.VelocityModes.Compression;
                string fxml = Ui.TempFile("bandpass.fxml");
                Assert.Single(Ui.Dialogs(() => linear.SaveFocalLaw(), f => SaveAs(f, fxml, 3)));
                var export = new XmlDocument();
                export.Load(fxml);
                Assert.Equal(Enumerable.Repeat("2 5890", linear.Beams.Count), export.SelectNodes("//FocalLaw").Cast<XmlElement>().Select(l => l.GetAttribute("Filter") + " " + l.GetAttribute("Velocity")));

                linear.FocusType = FocusTypes.HalfPath;
                linear.FocusLength = 100000;
                string none = Ui.TempFile("none.law");
                Assert.Contains(Ui.Dialogs(() => linear.SaveFocalLaw(), f => SaveAs(f, none, 2)), f => f.GetType().Name == "MessageBoxForm");
                Assert.False(File.Exists(none));
            });
        }

        // File > Export TD-Scan writes the workspace with a focal law on every beam of
        // each PA beamset, whose delays differ per element.
        [Fact]
        public void TDScanExportWritesAFocalLawPerBeam()
        {
            string file = Ui.TempFile("scan.tdsx");
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.AddBeamset(probe, BeamsetTypes.Linear);
                Ui.AddBeamset(probe, BeamsetTypes.Sectorial);
                Assert.Single(Ui.Dialogs(() => Ui.Call(_app.View, "mnuFileExportTDScan_Click"), f => SaveAs(f, file)));
            });
            var doc = new XmlDocument();
            doc.Load(file);
            string[][] laws = Laws(doc, "//Probe/Beamset/Beams/Beam");
            Assert.Equal(4 + 31, laws.Length);
            Assert.All(laws, l => Assert.True(l.Distinct().Count() > 1));
        }

        // A dual PA probe's unfocused sectorial laws: a receive face whose channels are mapped
        // another way (as a workspace may map them) gets the same global delays, since the
        // mapping only numbers the channels (the receive centre was looked up with the transmit
        // mapping, so the receive wedge time came from other elements: 9206 ns, not 9189).
        [Fact]
        public void DualProbeLawsKeepTheirDelaysWhateverTheReceiveMapping()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View, ProbeTypes.DUALPA);
                PABeamset bs = Ui.AddBeamset(probe, BeamsetTypes.Sectorial);
                bs.FocusType = FocusTypes.None;
                bs.ApertureElements = 8;
                Func<int[]> delays = () => FocalLawHelper.MakeFocalLaws(bs, bs.RenderedBeams, new frmSaveFocalLaw.Options(new frmSaveFocalLaw()), LawFileVersion.V5_2).Select(l => l.GlobalDelay).ToArray();
                int[] laws = delays();
                var rx = probe.Probe3D.AllFaces.OfType<IPATransducerFace3D>().Single(f => f.TransducerFaceIdentifier == "Right");
                probe.Transducer.ChannelMappings = probe.Transducer.ChannelMappings.With(rx, TransducerMappingValues.DefaultValues.With(MappingType: "Type2"));
                Assert.Equal(laws, delays());
            });
        }

        // The zonal beamset (behind the Zonal gate: made as the gate's code makes it): on the
        // default plate with a V weld, Solve in the zonal form gives a valid beam for each zone
        // within seconds (the candidates traced back never found the probe, so none was valid).
        [Fact]
        public void ZonalBeamsetSolvesTheWeldZones()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.WeldBevel(0);
                var zonal = new PABeamsetZonal(Controller.Document.SubjectPiece, probe) { Label = "Zonal Beamset 1" };
                probe.Beamsets.Add(zonal);
                zonal.ShowProperties();
                frmBSZonal form = Application.OpenForms.OfType<frmBSZonal>().Single();

                var watch = Stopwatch.StartNew();
                Ui.Call(form, "cmdSolve_Click");
                Assert.InRange(watch.Elapsed.TotalSeconds, 0, 45);
                Assert.Equal(Controller.Document.SubjectPiece.AdvancedWeldBevel.LeftZones.Select(z => z.Name), zonal.Beams.Select(b => b.ZoneName).Distinct());
                Assert.All(zonal.Beams, b => Assert.True(b.Valid));
                form.Close();
                zonal.Dispose();
            });
        }
    }
}
