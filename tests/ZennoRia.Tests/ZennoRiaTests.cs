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
        // The program starts as Main starts it and, with no hardware key, comes up locked: menu,
        // toolbar and status bar disabled, the lock panel in place of the drawing; the update
        // check is started; an unchanged new workspace closes without asking.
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
                ToolStrip[] strips = view.Controls.OfType<ToolStrip>().ToArray();
                Assert.Equal(3, strips.Length);
                Assert.All(strips, strip => Assert.False(strip.Enabled));
                Assert.Contains(view.Controls.OfType<Control>(), c => c is Misc_Forms.HardLocked && c.Visible);
                Assert.False(view.CadSurface.Visible);
                Assert.False(Controller.Document.Changed);

                frm.Close();
                Application.DoEvents();
                Assert.True(frm.IsDisposed || !frm.Visible);
            }
        }
    }
}
