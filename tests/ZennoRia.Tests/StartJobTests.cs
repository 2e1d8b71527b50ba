using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SYTAREX.Services;
using Xunit;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class StartJobTests
    {
        private readonly MainWindowFixture _app;
        public StartJobTests(MainWindowFixture app) { _app = app; }

        // With a bad report template, the exception leaving the template list's handler, handed on
        // as the message loop does, shows the program's error dialog (Mono's showed).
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
                    Assert.IsType<SYTAREX.UI.Dialogs.ErrorMessage>(Assert.Single(Ui.Dialogs(() => Application.OnThreadException(error))));
                    list.SelectedNode = list.Nodes.Cast<TreeNode>().First(n => n.Text == "Scan Plan");
                    report.Close();
                });
            }
            finally { File.Delete(bad); }
        }

        // The update check started with the window ran once (its timer stops itself); run
        // again, a local feed of a newer version named by the UpdateURL setting offers the update
        // (the version carried "+<commit>" and did not parse); taken, a setup URL that cannot be
        // downloaded shows the error and closes the dialog (it stayed open with every button hidden
        // and no close box).
        [Fact]
        public void ALocalFeedOfANewerVersionOffersTheUpdate()
        {
            string feed = Ui.TempFile("update.xml");
            File.WriteAllText(feed, "<Update ProductName=\"ZennoRia\" ProductVersion=\"9.0.0\" URLHL=\"Setup.exe\"><Release Version=\"9.0.0\"><Item>New</Item></Release></Update>");
            sytarexRegistry.AppSetting.Save("UpdateURL", feed);
            sytarexRegistry.AppSetting.Save("LastAutoUpdate", "0");
            try
            {
                _app.Run(() =>
                {
                    System.Windows.Forms.Timer timer = _app.Form.timerAutoUpdateCheck;
                    Assert.False(timer.Enabled);
                    timer.Enabled = true;
                    DialogResult taken = DialogResult.None;
                    Assert.Contains(Ui.Dialogs(() => { while (timer.Enabled) Application.DoEvents(); }, f =>
                    {
                        if (!(f is SYTAREX.UI.WebUpdate.frmWebUpdate)) { f.DialogResult = DialogResult.Cancel; return; }
                        // OK is clicked from the dialog's own loop, so the error message it shows is answered too.
                        f.BeginInvoke((MethodInvoker)(() =>
                        {
                            Ui.Call(f, "cmdOK_Click");
                            taken = f.DialogResult;
                            f.DialogResult = DialogResult.Cancel;
                        }));
                    }), f => f is SYTAREX.UI.WebUpdate.frmWebUpdate);
                    Assert.Equal(DialogResult.Cancel, taken);
                });
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + sytarexRegistry.CompanyName + @"\" + sytarexRegistry.ProductName, true))
                    key.DeleteValue("UpdateURL", false);
            }
        }

        // About: the version is the plain product version (the build added "+<commit>").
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

        // Help > Application Tips shows a tip and Next another one; the check box stores
        // whether tips show at start.
        [Fact]
        public void ApplicationTipsStepAndStoreTheStartupChoice()
        {
            bool showAtStart = sytarexRegistry.AppSetting.LoadBool("ShowTipsOnStartup", true);
            try
            {
                _app.Run(() =>
                {
                    var shown = Application.OpenForms.OfType<Misc_Forms.frmUsageTips>().ToList();
                    Ui.Call(_app.View, "cmdHelpApplicationTips_Click");
                    using (var tips = Application.OpenForms.OfType<Misc_Forms.frmUsageTips>().Single(f => !shown.Contains(f)))
                    {
                        string first = Ui.Field<Label>(tips, "lblTip").Text;
                        Ui.Field<Button>(tips, "cmdNext").PerformClick();
                        Assert.NotEqual(first, Ui.Field<Label>(tips, "lblTip").Text);
                        Assert.NotEmpty(Ui.Field<Label>(tips, "lblTip").Text);

                        CheckBox atStart = Ui.Field<CheckBox>(tips, "chkShowOnStartup");
                        atStart.Checked = !atStart.Checked;
                        Assert.Equal(!showAtStart, sytarexRegistry.AppSetting.LoadBool("ShowTipsOnStartup", showAtStart));
                    }
                });
            }
            finally { sytarexRegistry.AppSetting.SaveBool("ShowTipsOnStartup", showAtStart); }
        }

        // Help > Localization starts the string-table editor beside the exe (a stand-in
        // here; it was missing and the start failed).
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
