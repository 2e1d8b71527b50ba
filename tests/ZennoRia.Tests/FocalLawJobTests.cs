using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZennoRia.PA;
using ZennoRia.UTObjects;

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
            else if (f.Text.StartsWith("Generating"))
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { EventArgs.Empty });
            else f.DialogResult = DialogResult.Cancel;
        }

        private static string TempFile(string name) => Path.Combine(Path.GetTempPath(), "ZennoRiaLaw" + Guid.NewGuid().ToString("N") + name);

        // Job 24 "Export focal laws": the export button of the Linear and Sectorial forms writes
        // .law V5.0, .law V5.2 and .fxml files with one law per beam, whose delays differ per
        // element; the sectorial laws also differ per beam. (No law was found back to the probe:
        // the return ray starts on the wedge bottom it must cross.) A beamset without laws says
        // so in the program's message (the error was thrown inside the progress window).
        [Fact]
        public void LinearAndSectorialFormsExportFocalLaws()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Sectorial);
                foreach (PABeamset bs in probe.Beamsets)
                {
                    bs.ShowProperties();
                    Form form = Ui.Field<Form>(bs, "_formProperties");
                    for (int type = 1; type <= 3; type++)
                    {
                        string file = TempFile(type == 3 ? ".fxml" : ".law");
                        Ui.Dialogs(() => Ui.Field<ToolStripItem>(form, "cmdExportFocalLaw").PerformClick(), f => SaveAs(f, file, type));
                        string[][] laws;
                        if (type == 3)
                        {
                            var doc = new XmlDocument();
                            doc.Load(file);
                            laws = doc.SelectNodes("//FocalLaw").Cast<XmlElement>()
                                .Select(l => l.SelectNodes("Delay/@TXDelay").Cast<XmlNode>().Select(a => a.Value).ToArray()).ToArray();
                        }
                        else
                        {
                            string[] lines = File.ReadAllLines(file);
                            Assert.StartsWith(type == 1 ? "V5.0" : "V5.2", lines[0]);
                            // A law: a header line led by its number of delays, then a line per
                            // element whose third field is the transmit delay.
                            var read = new List<string[]>();
                            for (int i = 1; i < lines.Length; i += 1 + read.Last().Length)
                                read.Add(lines.Skip(i + 1).Take(int.Parse(lines[i].Split('\t')[0])).Select(l => l.Split('\t')[2].Trim()).ToArray());
                            laws = read.ToArray();
                        }
                        File.Delete(file);
                        Assert.Equal(bs.Beams.Count, laws.Length);
                        Assert.All(laws, l => Assert.True(l.Length == 16 && l.Distinct().Count() > 1));
                        if (bs is PABeamsetSectorial) Assert.Equal(laws.Length, laws.Select(l => string.Join(",", l)).Distinct().Count());
                    }
                    form.Close();
                }

                // A beamset whose laws cannot be found (focus past the beam path) is reported in the
                // program's message and writes nothing.
                PABeamset linear = probe.Beamsets[0];
                linear.FocusType = FocusTypes.HalfPath;
                linear.FocusLength = 100000;
                string none = TempFile(".law");
                var shown = Ui.Dialogs(() => linear.SaveFocalLaw(), f => SaveAs(f, none, 2));
                Assert.Contains(shown, f => f.GetType().Name == "MessageBoxForm");
                Assert.False(File.Exists(none));
            });
        }

        // Job 47 "Export TD-Scan configuration": File > Export TD-Scan writes the workspace with a
        // focal law on every beam of each PA beamset, whose delays differ per element.
        [Fact]
        public void TDScanExportWritesAFocalLawPerBeam()
        {
            string file = TempFile(".tdsx");
            try
            {
                _app.Run(() =>
                {
                    PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                    Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);
                    Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Sectorial);
                    var shown = Ui.Dialogs(() => Ui.Call(_app.View, "mnuFileExportTDScan_Click"), f => SaveAs(f, file));
                    Assert.Single(shown);
                });
                var doc = new XmlDocument();
                doc.Load(file);
                var beams = doc.SelectNodes("//Probe/Beamset/Beams/Beam").Cast<XmlElement>().ToList();
                Assert.Equal(4 + 31, beams.Count);
                Assert.All(beams, b => Assert.True(b.SelectNodes("FocalLaw/Delay/@TXDelay").Cast<XmlNode>().Select(a => a.Value).Distinct().Count() > 1));
            }
            finally { File.Delete(file); }
        }

        // Job 25 "Zonal beamset" (behind the Zonal key gate: made as the gate's code makes it): on
        // the default plate with an advanced V weld, Solve in the zonal form gives a valid beam
        // for each zone within seconds. (Each candidate traced 10 skips back from its target and
        // never found the probe, so every candidate was tried and none was valid.)
        [Fact]
        public void ZonalBeamsetSolvesTheWeldZones()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                _app.View.ShowWeldEditor();
                ((ToolStripDropDownButton)Controller.WeldEditor.Controls.OfType<ToolStrip>().Single().Items[0]).DropDownItems[0].PerformClick(); // V-Type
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
                Controller.WeldEditor.Hide();
            });
        }
    }
}
