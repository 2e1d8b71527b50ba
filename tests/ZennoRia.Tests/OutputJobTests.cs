using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZennoRia.CalBlock;
using ZennoRia.Defects;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class OutputJobTests
    {
        private readonly MainWindowFixture _app;
        public OutputJobTests(MainWindowFixture app) { _app = app; }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ZennoRiaOut" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Job 32 "Standard calibration block": Auto Cal Block loads the template for the block's
        // thickness from CalblockTemplates (up to 25 mm the 19 mm block, up to 51 the 38 mm, up
        // to 102 the 76 mm, above that the 125 mm), asks before replacing existing targets, and
        // keeps the user's thickness.
        [Fact]
        public void AutoCalBlockLoadsTheTemplateForTheThickness()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                _app.View.ActivateDrawing("BLOCK");
                Controller.ShowStandardCalBlockDesigner(Point.Empty);
                frmStandardCalBlockDesigner designer = Controller.StandardCalBlockEditor;
                CalBlockPiece block = Controller.Document.CalBlock;

                block.AutoThickness = false;
                block.Thickness = 51;
                Ui.Call(designer, "cmdAutoBlock_Click");
                Assert.Equal("38mmT", block.BlockID);
                Assert.Equal(new[] { "SDH T/4", "SDH T/2", "SDH 3T/4" }, block._targets.Select(t => t.Name));
                Assert.Equal(51f, block.Thickness);
                Assert.False(block.AutoThickness);

                // Targets exist now: the user is asked first, and a refusal changes nothing.
                block.Thickness = 110;
                var asked = Ui.Dialogs(() => Ui.Call(designer, "cmdAutoBlock_Click"));
                Assert.Contains(asked, f => f is SYTAREX.UI.Dialogs.DeleteMessageBox);
                Assert.Equal("38mmT", block.BlockID);
                Ui.Dialogs(() => Ui.Call(designer, "cmdAutoBlock_Click"), f => f.DialogResult = DialogResult.OK);
                Assert.Equal("125mmT", block.BlockID);

                block.Thickness = 25;
                Ui.Dialogs(() => Ui.Call(designer, "cmdAutoBlock_Click"), f => f.DialogResult = DialogResult.OK);
                Assert.Equal("19mmT", block.BlockID);
                Assert.Equal(3, block._targets.Count);
                Controller.CloseParameterForms();
                _app.View.ActivateDrawing("PIECE");
            });
        }

        // Job 33 "Defect table": Add puts an indication in the table, and the table exported to
        // .ebi imports back with its indications, flags and columns; a file without columns gets
        // the default columns.
        [Fact]
        public void DefectTableAddsAndRoundTripsThroughEbi()
        {
            string dir = TempDir();
            try
            {
                _app.Run(() =>
                {
                    Ui.NewWorkspaceWithPAProbe(_app.View);
                    Controller.ShowDefectEditor();
                    Ui.Call(Controller.DefectEditor, "cmdAdd_Click");
                    DefectCollection defects = Controller.Document.Defects;
                    Assert.Single(defects);
                    defects[0].Name = "Crack 1";
                    defects.Add(new Defect("Porosity", 10, 12, 1, 2, 8, 9, 70));
                    defects.AnnotationVisible = true;
                    int columns = defects.Columns.Count;

                    string file = Path.Combine(dir, "indications.ebi");
                    defects.XMLFileSave(file);
                    defects.ClearAll();
                    defects.XMLFileLoad(file);
                    Assert.Equal(new[] { "Crack 1", "Porosity" }, defects.Select(d => d.Name));
                    Assert.Equal(70, defects[1].MaxAmplitude);
                    Assert.True(defects.AnnotationVisible);
                    Assert.Equal(columns, defects.Columns.Count);

                    var doc = new XmlDocument();
                    doc.Load(file);
                    doc.DocumentElement.RemoveChild(doc.DocumentElement.SelectSingleNode("DefectColumns"));
                    doc.Save(file);
                    defects.XMLFileLoad(file);
                    Assert.Equal(2, defects.Count);
                    Assert.Equal(columns, defects.Columns.Count);
                    Controller.HideDefectEditor();
                });
            }
            finally { Directory.Delete(dir, true); }
        }

        // Job 38 "Drawing set": Add Drawing names a new drawing in its properties dialog and shows
        // it in place of the piece (probe bar hidden); it is saved in the workspace; Remove asks,
        // deletes it and goes back to the piece.
        [Fact]
        public void DrawingsAreAddedSavedAndRemoved()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Dialogs(() => Ui.Call(_app.View, "cmdDrawingAdd_Click"), f =>
                {
                    Ui.Field<TextBox>(f, "txtName").Text = "Weld detail";
                    Ui.Call(f, "cmdOK_Click");
                });
                Drawing drawing = Controller.Document.DrawingSet.Single();
                Assert.Equal("Weld detail", drawing.Name);
                Assert.Same(drawing, Controller.Document.DrawingSet.CurrentDrawing);
                Assert.Same(drawing.Layers, _app.View.CadSurface.Layers);
                Assert.False(_app.View.ProbeList.Visible);

                var saved = new XmlDocument();
                saved.LoadXml(Controller.Document.BuildWorkspaceXML());
                Assert.NotNull(saved.SelectSingleNode("//DrawingSet/Drawing[@Name='Weld detail']"));

                Ui.Dialogs(() => Ui.Call(_app.View, "cmdDrawingRemove_Click"), f => f.DialogResult = DialogResult.OK);
                Assert.Empty(Controller.Document.DrawingSet);
                Assert.Equal("PIECE", _app.View.GetCurrentDrawingKey());
                Assert.True(_app.View.ProbeList.Visible);
            });
        }

        // Job 39 "Print": the print window sends the subject page (side and top views with the
        // title block) to the printer: here the CUPS null printer; a previewed page shows them.
        [Fact]
        public void DrawingsPrintToThePrinter()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);
                Controller.Document.DrawingInfo.Title = "Print test";
                using (var frm = new PrintDrawings())
                {
                    frm.Show();
                    Application.DoEvents();
                    var document = Ui.Field<System.Drawing.Printing.PrintDocument>(frm, "printDocument");
                    int pages = 0;
                    document.PrintPage += (s, e) => pages++;
                    var errors = Ui.Dialogs(() => document.Print());
                    Assert.Empty(errors);
                    Assert.True(pages >= 1);

                    // The page shows the drawing under its frame: the probes' blue is on it.
                    var preview = new System.Drawing.Printing.PreviewPrintController();
                    document.PrintController = preview;
                    document.Print();
                    var page = (Bitmap)preview.GetPreviewPageInfo()[0].Image;
                    bool blue = false;
                    for (int x = 0; x < page.Width; x += 4)
                        for (int y = 0; y < page.Height; y += 4)
                            blue |= page.GetPixel(x, y).B - page.GetPixel(x, y).R > 40;
                    Assert.True(blue);
                    frm.Close();
                }
            });
        }

        // Job 40 "Report": the report window selects the default template (Scan Plan), fills its
        // [[Property]] tags from the document information, and Save As writes that report to an
        // .html file.
        [Fact]
        public void ReportFillsTheDefaultTemplateAndSavesIt()
        {
            string file = Path.Combine(TempDir(), "report.html");
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                Controller.Document.DrawingInfo.Author = "J. Tester";
                Controller.Document.DrawingInfo.JobNumber = "J-4711";
                using (var frm = new frmReport())
                {
                    frm.Show();
                    Application.DoEvents();
                    Assert.Equal("Scan Plan", Ui.Field<SYTAREX.UI.Graphite.GraphiteTree>(frm, "lstReports").SelectedNode.Text);
                    frm.RenderReport();
                    string html = Ui.Field<Reporting.ReportPreview>(frm, "htmlPreview").DocumentText;
                    Assert.Contains("J. Tester", html);
                    Assert.Contains("<td>J-4711</td>", html);
                    Assert.DoesNotContain("[[", html);
                    Ui.Dialogs(() => Ui.Call(frm, "cmdSave_Click"), f => Ui.TypeFileName(f, file));
                    Assert.Equal(html, File.ReadAllText(file));
                    frm.Close();
                }
            });
        }

        // Jobs 41/42 "Snapshot" and "Export drawing": the drawing goes to the clipboard as a
        // bitmap, and to an image file of the chosen size and format.
        [Fact]
        public void DrawingIsCopiedAndExportedAsImage()
        {
            string dir = TempDir();
            try
            {
                _app.Run(() =>
                {
                    PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                    Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Sectorial);

                    Ui.Call(_app.View, "cmdSnapshotImage_Click");
                    Assert.True(Clipboard.ContainsImage());

                    string png = Path.Combine(dir, "drawing.png");
                    _app.View.CadSurface.ExportToFile(png, 640, 480);
                    using (var image = Image.FromFile(png))
                    {
                        Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, image.RawFormat);
                        Assert.Equal(new Size(640, 480), image.Size);
                    }
                    string jpg = Path.Combine(dir, "drawing.jpg");
                    _app.View.CadSurface.ExportToFile(jpg, 300);
                    using (var image = Image.FromFile(jpg))
                        Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                });
            }
            finally { Directory.Delete(dir, true); }
        }

        // Job 36 "Options": units chosen in the options dialog decide how the drawing's
        // dimensions read: inches alone, or millimetres with inches beneath.
        [Fact]
        public void OptionsUnitsDecideHowDimensionsRead()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                Action<ValueScaleUnit, bool> choose = (units, both) =>
                    Ui.Dialogs(() => Ui.Call(_app.View, "cmdOptions_Click"), f =>
                    {
                        var edit = Ui.Field<frmOptions.OptionValues>(f, "_edit");
                        edit.Units = units;
                        edit.ShowSecondaryUnit = both;
                        Ui.Call(f, "cmdOK_Click");
                        f.DialogResult = DialogResult.OK;
                    });
                try
                {
                    choose(ValueScaleUnit.IN, false);
                    Assert.Equal("2.000\"", _app.View.renderBox_FormatDimension(null, 50.8f));
                    choose(ValueScaleUnit.mm, false);
                    Assert.Equal("50.80 mm", _app.View.renderBox_FormatDimension(null, 50.8f));
                }
                finally { choose(ValueScaleUnit.mm, true); }
                Assert.Equal("50.80 mm\r\n2.000\"", _app.View.renderBox_FormatDimension(null, 50.8f));
            });
        }

        // Job 49 "Views and zoom": Top shows the piece's top-view layers and Side its side-view
        // layers; zoom in halves the visible region about its centre, zoom out restores it, and
        // zoom fit frames the drawing.
        [Fact]
        public void SideAndTopViewsAndZoom()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                var surface = _app.View.CadSurface;
                Ui.Call(_app.View, "cmdViewTop_Click");
                Assert.Same(Controller.Document.SubjectPiece.TopViewGeometryLayers, surface.GeometryLayers);
                Ui.Call(_app.View, "cmdViewSide_Click");
                Assert.Same(Controller.Document.SubjectPiece.SideViewGeometryLayers, surface.GeometryLayers);

                Ui.Call(_app.View, "cmdZoomFit_Click");
                var fit = surface.Extents.Clone();
                Ui.Call(_app.View, "cmdZoomIn_Click");
                Assert.Equal(fit.Width / 2, surface.Extents.Width, 6);
                Assert.Equal(fit.Center.X, surface.Extents.Center.X, 6);
                Ui.Call(_app.View, "cmdZoomOut_Click");
                Assert.Equal(fit.Width, surface.Extents.Width, 6);
            });
        }
    }
}
