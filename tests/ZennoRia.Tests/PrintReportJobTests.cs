using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiraRa;
using Xunit;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class PrintReportJobTests
    {
        private readonly MainWindowFixture _app;
        public PrintReportJobTests(MainWindowFixture app) { _app = app; }

        // Job 31 "Zonal calibration block designer" (behind the ZonalCalBlock and Zonal module
        // gates: the designer is made as ShowZonalCalBlockDesigner makes it once they pass): the
        // report button's document renders every page in its frame, with no error box.
        [Fact]
        public void ZonalCalBlockReportRendersItsPages()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                _app.View.ShowWeldEditor();
                var bevelTypes = (ToolStripDropDownButton)Controller.WeldEditor.Controls.OfType<ToolStrip>().Single().Items[0];
                bevelTypes.DropDownItems[0].PerformClick();
                Controller.WeldEditor.Hide();
                using (var designer = new CalBlock.frmZonalCalBlockDesigner())
                {
                    designer.Show(_app.View);
                    designer.Reset();
                    PrintDocument report = null;
                    Ui.Dialogs(() => Ui.Call(designer, "cmdFileReport_Click"), f =>
                    {
                        report = ((PrintPreviewDialog)f).Document;
                        f.DialogResult = DialogResult.Cancel;
                    });
                    var pages = new PreviewPrintController();
                    report.PrintController = pages;
                    Assert.Empty(Ui.Dialogs(() => report.Print()));
                    Assert.True(pages.GetPreviewPageInfo().Length >= 5);
                    designer.Close();
                }
            });
        }

        // Job 48 "Import CAD": an arc of a KXL file comes in where it was: about (0,-20), radius
        // 8, counterclockwise from 0° to 90°, so its midpoint is at 45°.
        [Fact]
        public void KxlArcComesInWhereItWas()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".kxl");
            File.WriteAllText(file, "0\nSECTION\n2\nENTITIES\n0\nARC\n10\n0\n20\n-20\n40\n8\n50\n0\n51\n90\n0\nENDSEC\n0\nEOF\n");
            try
            {
                _app.Run(() =>
                {
                    Ui.NewWorkspaceWithPAProbe(_app.View);
                    Ui.Dialogs(() => Ui.Call(_app.View, "mnuFileImportKXL_Click"), f => Ui.TypeFileName(f, file));
                    var arc = _app.View.CadSurface.GeometryLayers.CurrentLayer.OfType<esgArc3pt>().Single();
                    Assert.Equal(5.657, arc.CenterArc.X, 3);
                    Assert.Equal(-14.343, arc.CenterArc.Y, 3);
                    Assert.Equal(8, arc.Radius, 6);
                });
            }
            finally { File.Delete(file); }
        }
    }
}
