using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using Microsoft.Win32;
using Newtonsoft.Json;
using SYTAREX.Services;
using SYTAREX.UI.Dialogs;
using SYTAREX.UI.WebUpdate;
using Xunit;
using ZennoRia.PA;
using ZennoRia.RegressionTesting;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class StartJobTests
    {
        private readonly MainWindowFixture _app;
        public StartJobTests(MainWindowFixture app) { _app = app; }

        // Job 40 "Report" with a bad template: the exception that leaves the template list's
        // handler, handed on as the message loop does, shows the program's own error dialog (no
        // handler was set: Mono's showed), and the report form goes on.
        [Fact]
        public void AHandlersExceptionShowsTheProgramsErrorDialog()
        {
            string bad = Path.Combine(Controller.ReportTemplatePath(), "Broken.btr");
            File.WriteAllText(bad, "not a template");
            try
            {
                _app.Run(() =>
                {
                    Ui.Call(_app.View, "cmdReport_Click");
                    frmReport report = Application.OpenForms.OfType<frmReport>().Single();
                    TreeView list = Ui.Field<TreeView>(report, "lstReports");
                    Exception error = Record.Exception(() => list.SelectedNode = list.Nodes.Cast<TreeNode>().First(n => n.Text == "Broken"));
                    Assert.IsType<ErrorMessage>(Assert.Single(Ui.Dialogs(() => Application.OnThreadException(error))));
                    list.SelectedNode = list.Nodes.Cast<TreeNode>().First(n => n.Text == "Scan Plan");
                    report.Close();
                });
            }
            finally { File.Delete(bad); }
        }

        // Job 52 "Check for updates": the check started with the window ran once (its timer stops
        // itself); run again, a local feed of a newer version, named by the UpdateURL setting the
        // check reads, offers the update (the version carried "+<commit>" and did not parse).
        [Fact]
        public void ALocalFeedOfANewerVersionOffersTheUpdate()
        {
            string feed = Path.Combine(Path.GetTempPath(), "ZennoRiaUpdate" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(feed, "<Update ProductName=\"ZennoRia\" ProductVersion=\"9.0.0\" URLHL=\"Setup.exe\"><Release Version=\"9.0.0\"><Item>New</Item></Release></Update>");
            sytarexRegistry.AppSetting.Save("UpdateURL", feed);
            sytarexRegistry.AppSetting.Save("LastAutoUpdate", "0");
            try
            {
                _app.Run(() =>
                {
                    System.Windows.Forms.Timer timer = ((frmApplication)_app.View.ParentForm).timerAutoUpdateCheck;
                    Assert.False(timer.Enabled);
                    timer.Enabled = true;
                    List<Form> shown = Ui.Dialogs(() => { while (timer.Enabled) Application.DoEvents(); });
                    Assert.Contains(shown, f => f is frmWebUpdate);
                });
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + sytarexRegistry.CompanyName + @"\" + sytarexRegistry.ProductName, true))
                    key.DeleteValue("UpdateURL", false);
                File.Delete(feed);
            }
        }

        // Job 56 "About": the version is the plain product version (the build added "+<commit>").
        [Fact]
        public void AboutShowsAPlainVersion()
        {
            _app.Run(() =>
            {
                string details = null;
                Ui.Dialogs(() => Ui.Call(_app.View, "mnuHelpAbout_Click"), f => { details = Ui.Field<Label>(f, "lblDetails").Text; f.DialogResult = DialogResult.OK; });
                Assert.Matches(@"^Version \d+\.\d+\.\d+\r?\n", details);
            });
        }

        // Job 49 "3-D view": the scene holds the piece (below the surface) and the probe (on it),
        // both drawn into the system layer, which was not loaded.
        [Fact]
        public void The3DViewShowsThePieceAndTheProbe()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Call(_app.View, "cmdView3D_Click");
                var viewport = Ui.Field<ValriVik.ESViewport>(_app.View, "viewport3D");
                List<Mesh> meshes = Ui.Field<devDept.Eyeshot.ViewportLayout>(viewport, "view").Entities.OfType<Mesh>().ToList();
                Ui.Call(_app.View, "cmdViewSide_Click");
                Assert.Contains(meshes, m => m.BoxMin.Z < 0 && m.BoxMax.Z <= 0);
                Assert.Contains(meshes, m => m.BoxMin.Z >= 0 && m.BoxMax.Z > 0);
            });
        }

        // Job 58 "Regression testing": the values written for a workspace read back equal to
        // themselves (points read back as 0,0: every file failed), and the refracted angle is the
        // beam's (the side view point gave 0 for 2-D beam trees).
        [Fact]
        public void RegressionValuesReadBackEqualAndFollowTheBeamAngle()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Single);
                var beamset = (PABeamsetSingle)probe.Beamsets[0];
                var settings = RegressionTesting.RegressionTesting.GetSerializerSettings();
                foreach (double angle in new[] { 45.0, 60.0 })
                {
                    beamset.RefractedAngle = angle;
                    var values = RegressionTestingBuildValues.BuildWorkspace.BuildWorkspaceValues().ToDictionary(v => v.id);
                    var back = JsonConvert.DeserializeObject<Dictionary<string, WorkspaceValue>>(JsonConvert.SerializeObject(values, settings), settings);
                    Assert.All(values, kv => Assert.False(kv.Value.CompareTo(back[kv.Key]).HasErrors, kv.Key));
                    var refracted = (Comparisons.L2)values[probe.Name + " " + beamset.Label + " 0GetRefractedAngle"];
                    Assert.Equal(angle, refracted.vals["single"][0], 3);
                }
            });
        }

        // Job 55 "Edit translations": Help > Localization starts the string-table editor beside
        // the exe (a stand-in here; it was missing and the start failed).
        [Fact]
        public void LocalizationStartsTheStringTableEditor()
        {
            _app.Run(() =>
            {
                int[] before = Process.GetProcesses().Select(p => p.Id).ToArray();
                Ui.Call(_app.View, "cmdHelpLocalization_Click");
                Process editor = null;
                for (int i = 0; i < 50 && editor == null; i++, Thread.Sleep(100))
                    editor = Process.GetProcesses().FirstOrDefault(p => !before.Contains(p.Id) && CommandLine(p).Contains("XMLocalize.exe"));
                Assert.NotNull(editor);
                editor.Kill();
            });
        }

        private static string CommandLine(Process p)
        {
            try { return File.ReadAllText("/proc/" + p.Id + "/cmdline"); }
            catch (IOException) { return ""; }
        }
    }
}
