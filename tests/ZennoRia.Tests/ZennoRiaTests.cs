using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The program's settings, document and view are static (sytarexRegistry, Controller): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZennoRia.Tests
{
    public class ZennoRiaTests
    {
        // The program starts the way Main starts it (settings, string table, main window with its
        // view) and, with no hardware key attached, comes up locked: menu, toolbar and status bar
        // disabled and the lock panel in place of the drawing; the update check is started (it
        // runs once, job 52); it then closes cleanly.
        [Fact]
        public void MainWindowStartsLockedWithoutKeyAndCloses()
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            using (frmApplication frm = Program.CreateMainWindow(new string[0], exeDir, Path.Combine(exeDir, "ZennoRia.exe")))
            {
                Assert.True(frm.timerAutoUpdateCheck.Enabled);
                frm.Show();
                Application.DoEvents();

                BeamToolView view = frm.View;
                Assert.True(view.IsInternal);
                Assert.True(Controller.TimesLaunched > 0);
                // Menu, toolbar and status bar.
                ToolStrip[] strips = view.Controls.OfType<ToolStrip>().ToArray();
                Assert.Equal(3, strips.Length);
                Assert.All(strips, strip => Assert.False(strip.Enabled));
                Assert.Contains(view.Controls.OfType<Control>(), c => c is Misc_Forms.HardLocked && c.Visible);
                Assert.False(view.CadSurface.Visible);
                // A new workspace is open and unchanged, so closing asks nothing.
                Assert.False(Controller.Document.Changed);

                frm.Close();
                Application.DoEvents();
                Assert.True(frm.IsDisposed || !frm.Visible);
            }
        }
    }
}
