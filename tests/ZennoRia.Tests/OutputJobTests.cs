using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using Xunit;
using ZennoRia.CalBlock;
using ZennoRia.Defects;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class OutputJobTests
    {
        private readonly MainWindowFixture _app;
        public OutputJobTests(MainWindowFixture app) { _app = app; }

        // Auto Cal Block loads the CalblockTemplates block for the thickness (up to 51 mm
        // the 38 mm block, above 102 the 125 mm) and keeps the user's thickness; it asks before
        // replacing existing targets, and a refusal changes nothing.
        [Fact]
        public void AutoCalBlockLoadsTheTemplateForTheThickness()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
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

                block.Thickness = 110;
                Assert.Contains(Ui.Dialogs(() => Ui.Call(designer, "cmdAutoBlock_Click")), f => f is SYTAREX.UI.Dialogs.DeleteMessageBox);
                Assert.Equal("38mmT", block.BlockID);
                Ui.Dialogs(() => Ui.Call(designer, "cmdAutoBlock_Click"), f => f.DialogResult = DialogResult.OK);
                Assert.Equal("125mmT", block.BlockID);

                // Made circumferential, its targets are dimensioned along the face from their
                // corner toward the centre, for a left and a right corner: the base arc reads the
                // target's offset (it went the long way round and read the circumference less it).
                block.CalBlockShape = CalBlockShapes.Circumferential;
                block.OD = 600;
                block.ShowDimensions = true;
                foreach (var corner in new[] { Controls.Misc_IU.TargetAnchorCorners.BL, Controls.Misc_IU.TargetAnchorCorners.TR })
                {
                    foreach (StandardTarget t in block._targets)
                        t.Anchor = corner;
                    Controller.RequestRender();
                    var arcs = _app.View.CadSurface.RenderSurface.Layers.SystemLayer.OfType<esgArcDimension>().ToList();
                    foreach (StandardTargetSDH t in block._targets)
                        Assert.Contains(arcs, d => Math.Abs(d.Length - t.X) < 0.01);
                }
                Controller.CloseParameterForms();
                _app.View.ActivateDrawing("PIECE");
            });
        }

        // Add puts an indication in the table, and the table exported to .ebi imports back
        // with its indications, flags and columns.
        [Fact]
        public void DefectTableAddsAndRoundTripsThroughEbi()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                Controller.ShowDefectEditor();
                Ui.Call(Controller.DefectEditor, "cmdAdd_Click");
                DefectCollection defects = Controller.Document.Defects;
                Assert.Single(defects);
                defects[0].Name = "Crack 1";
                defects.Add(new Defect("Porosity", 10, 12, 1, 2, 8, 9, 70));
                defects.AnnotationVisible = true;
                int columns = defects.Columns.Count;

                string file = Ui.TempFile("indications.ebi");
                defects.XMLFileSave(file);
                defects.ClearAll();
                defects.XMLFileLoad(file);
                Assert.Equal(new[] { "Crack 1", "Porosity" }, defects.Select(d => d.Name));
                Assert.Equal(70, defects[1].MaxAmplitude);
                Assert.True(defects.AnnotationVisible);
                Assert.Equal(columns, defects.Columns.Count);
                Controller.HideDefectEditor();
            });
        }

        // Add Drawing names a new drawing in its dialog and shows it in place of the piece
        // (probe bar hidden); it is saved in the workspace; Remove asks, deletes it and goes back.
        [Fact]
        public void DrawingsAreAddedSavedAndRemoved()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                Ui.Dialogs(() => Ui.Call(_app.View, "cmdDrawingAdd_Click"), f =>
                {
                    Ui.Field<TextBox>(f, "txtName").Text = "Weld detail";
                    Ui.Call(f, "cmdOK_Click");
                });
                Drawing drawing = Controller.Document.DrawingSet.Single();
                Assert.Equal("Weld detail", drawing.Name);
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

        // The print window prints the subject page to the printer (the CUPS null printer
        // here); the page shows the drawing under its frame: the probe's blue is on it (the
        // frame's Clear wiped it).
        [Fact]
        public void DrawingsPrintToThePrinter()
        {
            _app.Run(() =>
            {
                Ui.AddBeamset(Ui.NewWorkspaceWithPAProbe(_app.View), BeamsetTypes.Linear);
                using (var frm = new PrintDrawings())
                {
                    frm.Show();
                    Application.DoEvents();
                    var document = Ui.Field<PrintDocument>(frm, "printDocument");
                    int pages = 0;
                    document.PrintPage += (s, e) => pages++;
                    Assert.Empty(Ui.Dialogs(() => document.Print()));
                    Assert.True(pages >= 1);

                    var preview = new PreviewPrintController();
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

        // The report window selects the default template (Scan Plan), fills its
        // [[Property]] tags from the document information, and Save As writes it to .html.
        [Fact]
        public void ReportFillsTheDefaultTemplateAndSavesIt()
        {
            string file = Ui.TempFile("report.html");
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                Controller.Document.DrawingInfo.JobNumber = "J-4711";
                using (var frm = new frmReport())
                {
                    frm.Show();
                    Application.DoEvents();
                    Assert.Equal("Scan Plan", Ui.Field<TreeView>(frm, "lstReports").SelectedNode.Text);
                    frm.RenderReport();
                    string html = Ui.Field<Reporting.ReportPreview>(frm, "htmlPreview").DocumentText;
                    Assert.Contains("<td>J-4711</td>", html);
                    Assert.DoesNotContain("[[", html);
                    Ui.Dialogs(() => Ui.Call(frm, "cmdSave_Click"), f => Ui.TypeFileName(f, file));
                    Assert.Equal(html, File.ReadAllText(file));
                    frm.Close();
                }
            });
        }

        // The drawing goes to the clipboard as a bitmap, and to an image file of the
        // chosen size and format.
        [Fact]
        public void DrawingIsCopiedAndExportedAsImage()
        {
            string png = Ui.TempFile("drawing.png");
            _app.Run(() =>
            {
                Ui.AddBeamset(Ui.NewWorkspaceWithPAProbe(_app.View), BeamsetTypes.Sectorial);
                Ui.Call(_app.View, "cmdSnapshotImage_Click");
                Assert.True(Clipboard.ContainsImage());
                _app.View.CadSurface.ExportToFile(png, 640, 480);
            });
            using (var image = Image.FromFile(png))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, image.RawFormat);
                Assert.Equal(new Size(640, 480), image.Size);
            }
        }

        // Units chosen in the options dialog decide how the drawing's dimensions read:
        // inches alone, or millimetres with inches beneath.
        [Fact]
        public void OptionsUnitsDecideHowDimensionsRead()
        {
            _app.Run(() =>
            {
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
                }
                finally { choose(ValueScaleUnit.mm, true); }
                Assert.Equal("50.80 mm\r\n2.000\"", _app.View.renderBox_FormatDimension(null, 50.8f));
            });
        }

        // Top shows the piece's top-view layers and Side its side-view layers; zoom in
        // halves the visible region about its centre, zoom out restores it; the 3-D scene holds the
        // piece (below the surface) and the probe (on it), drawn into the system layer (not loaded).
        [Fact]
        public void SideTopAnd3DViewsAndZoom()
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

                Ui.Call(_app.View, "cmdView3D_Click");
                var viewport = Ui.Field<ValriVik.ESViewport>(_app.View, "viewport3D");
                var meshes = Ui.Field<devDept.Eyeshot.ViewportLayout>(viewport, "view").Entities.OfType<devDept.Eyeshot.Entities.Mesh>().ToList();
                Ui.Call(_app.View, "cmdViewSide_Click");
                Assert.Contains(meshes, m => m.BoxMin.Z < 0 && m.BoxMax.Z <= 0);
                Assert.Contains(meshes, m => m.BoxMin.Z >= 0 && m.BoxMax.Z > 0);
            });
        }

        // The zonal calibration block report (behind the ZonalCalBlock and Zonal gates: the
        // designer made as ShowZonalCalBlockDesigner makes it): the report renders every page in
        // its frame, with no error box (its frame template was missing; its content cleared the
        // frame).
        [Fact]
        public void ZonalCalBlockReportRendersItsPages()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.WeldBevel(0);
                using (var designer = new frmZonalCalBlockDesigner())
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

        // A block design saved with manual generation and opened again in the designer
        // holds the saved auto targets once (they were added to the ones already there).
        [Fact]
        public void ZonalCalBlockDesignOpensWithItsOwnTargets()
        {
            string file = Ui.TempFile("block.ebcb");
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                Ui.WeldBevel(0);
                using (var designer = new frmZonalCalBlockDesigner())
                {
                    designer.Show(_app.View);
                    designer.Reset();
                    Ui.Call(designer, "cmdManual_Click");
                    int saved = Controller.Document.ZonalCalBlock.AutoZoneTargets.Count;
                    Assert.True(saved > 0);
                    Ui.Dialogs(() => Ui.Call(designer, "cmdSaveCalBlock_Click"), f => Ui.TypeFileName(f, file));
                    Ui.Dialogs(() => Ui.Call(designer, "cmdOpenCalBlock_Click"), f => Ui.TypeFileName(f, file));
                    Assert.Equal(saved, Controller.Document.ZonalCalBlock.AutoZoneTargets.Count);

                    // The block follows a thickness set in the piece editor: its centre notch was
                    // built through the old thickness. Side view of a side-drilled hole left of
                    // the centre line: its centre-line dimension bar sits above the block with the
                    // others (it was drawn below); with the misc Dims button off the hole gets no
                    // dimensions (it kept them).
                    _app.View.ShowPieceEditor();
                    Ui.Field<SYTAREX.UI.Graphite.SpinSlider>(Controller.PieceEditor, "valPlateThickness").Value = 40;
                    Ui.Call(Controller.PieceEditor, "valPlateThickness_Changed");
                    Controller.PieceEditor.Hide();
                    Controller.Document.ZonalCalBlock.ManualZoneTargets.Add(ZoneTargetBuilder.BuildTarget(CalBlockTargetTypes.SideDrilledHole, CalBlockSides.Upstream, "L", -20, -10, 2, 30, 10, 0, 0, false));
                    Ui.Call(designer, "cmdSide_Click");
                    var center = Controller.Document.ZonalCalBlock.AutoZoneTargets.Single(t => t.Type == CalBlockTargetTypes.Center);
                    Assert.Equal(40, center.Depth, 3);
                    Assert.Equal(-40, ((esgTargetNotch)center.SideTarget).Start.Y, 3);

                    Func<esgDimension[]> holeDims = () => Ui.Field<RenderSurface>(designer, "surface").CurrentLayer.OfType<esgDimension>()
                        .Where(d => d.Start.X == -20 && d.Start.Y == -10 || d.End.X == -20 && d.End.Y == -10).ToArray();
                    Assert.Contains(holeDims(), d => d.Start.Y == d.End.Y && d.HandleLine().Start.Y > 0);
                    Ui.Field<ToolStripButton>(designer, "cmdMiscDimsVisible").Checked = false;
                    Assert.Empty(holeDims());
                    designer.Close();
                }
            });
        }

        // Import CAD: a KXL arc about (0,-20), radius 8, from 0° to 90° comes in
        // counterclockwise (it came mirrored): its midpoint is at 45°.
        [Fact]
        public void KxlArcComesInWhereItWas()
        {
            string file = Ui.TempFile("arc.kxl");
            File.WriteAllText(file, "0\nSECTION\n2\nENTITIES\n0\nARC\n10\n0\n20\n-20\n40\n8\n50\n0\n51\n90\n0\nENDSEC\n0\nEOF\n");
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                Ui.Dialogs(() => Ui.Call(_app.View, "mnuFileImportKXL_Click"), f => Ui.TypeFileName(f, file));
                var arc = _app.View.CadSurface.GeometryLayers.CurrentLayer.OfType<esgArc3pt>().Single();
                Assert.Equal(5.657, arc.CenterArc.X, 3);
                Assert.Equal(-14.343, arc.CenterArc.Y, 3);
            });
        }
    }
}
