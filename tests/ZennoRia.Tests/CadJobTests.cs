using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MiraRa;
using Xunit;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class CadJobTests
    {
        private readonly MainWindowFixture _app;
        public CadJobTests(MainWindowFixture app) { _app = app; }

        /// <summary>Types a line into the CAD surface's Command Prompt and presses Return.</summary>
        private static void Type(CADSurface cad, string text)
        {
            var cli = Ui.Field<MiraRa.Controls.CLI>(cad, "promptCLI");
            var box = Ui.Field<TextBox>(cli, "txtCommand");
            box.Text = text;
            Ui.Call(cli, "txtCommand_KeyDown", box, new KeyEventArgs(Keys.Return));
        }

        // A line command typed in the Command Prompt draws the line, an undo step; the arc
        // tool takes start, end and radius from the prompt, and the reflective arc (whose scene
        // halved it without end) spans the angle of its radius and joins the traced scene.
        [Fact]
        public void CommandPromptDrawsALineAndAnArcOfTheTypedRadius()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                CADSurface cad = _app.View.CadSurface;
                esgLayer layer = cad.GeometryLayers.CurrentLayer;

                Type(cad, "line 0,0 100,50");
                esgLine line = Assert.IsType<esgLine>(layer.Cast<esgGraphic>().Single());
                Assert.Equal(new esgPoint(100, 50), line.End);
                Assert.Equal("Geometry Add Line", Controller.UndoManager.UndoCaption);

                Ui.Call(cad, "drawPieceArc_Click");
                foreach (string typed in new[] { "0,0", "100,0", "70" })
                    Type(cad, typed);
                esgArc3pt arc = layer.OfType<esgArc3pt>().Single();
                Assert.True(arc.Reflective);
                Assert.Equal(70, arc.Radius, 9);
                Assert.Equal(2 * Math.Asin(50 / 70.0) * 180 / Math.PI, arc.Sweep, 6);
                Assert.Contains(_app.View.WorkspaceScene.GeometryLayers.Layers.SelectMany(l => l.Graphics), g => g.Graphic is esgArc3pt a && Math.Abs(a.Radius - 70) < 1e-6);
            });
        }

        // A notch or flat-hole target cloned with the clone command stops on a line drawn after
        // it, as the original does (the clone kept tracing against the original's old snapshot
        // of the surface and ran on to the piece's bottom).
        [Fact]
        public void ClonedTargetStopsOnALineDrawnAfterIt()
        {
            _app.Run(() =>
            {
                foreach (esgTargetLine target in new esgTargetLine[] { new esgTargetNotch(), new esgTargetFlatHole() })
                {
                    Ui.NewWorkspace();
                    CADSurface cad = _app.View.CadSurface;
                    esgLayer layer = cad.GeometryLayers.CurrentLayer;
                    target.Start = new esgPoint(0, 0);
                    layer.Add(target);
                    target.MoveHandleTo(cad.RenderSurface, new esgPoint(0, -5), 2);
                    Assert.Equal(new esgPoint(0, -20), target.End);
                    target.Selected = true;
                    Type(cad, "clone 40,0");
                    esgTargetLine clone = layer.OfType<esgTargetLine>().Single(g => g != target);
                    Type(cad, "line -100,-10 200,0");
                    clone.MoveHandleTo(cad.RenderSurface, new esgPoint(40, -5), 2);
                    Assert.Equal(new esgPoint(40, -10), clone.End);
                }
            });
        }

        // A notch target brought in by File > Import Geometries, not traced since, flips
        // horizontally (the flip of its missing boundary threw a NullReferenceException).
        [Fact]
        public void ImportedTargetFlipsHorizontally()
        {
            string file = Ui.TempFile("target.btrl");
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                var layer = new esgLayer("Targets");
                layer.Add(new esgTargetNotch { Start = new esgPoint(10, 0), End = new esgPoint(0, -10) });
                new esgLayers(layer).Export(file);
                Ui.Dialogs(() => Ui.Call(_app.View, "mnuFileImportGeometries_Click", null, EventArgs.Empty), f => Ui.TypeFileName(f, file));
                CADSurface cad = _app.View.CadSurface;
                esgTargetNotch notch = cad.GeometryLayers.Graphics.OfType<esgTargetNotch>().Single();
                notch.Selected = true;
                Ui.Call(cad, "cmdGeometriesFlipHorizontally_Click", null, EventArgs.Empty);
                Assert.Equal(new esgPoint(0, 0), notch.Start);
                Assert.Equal(new esgPoint(10, -10), notch.End);
            });
        }

        // The geometry menu's Close Polyline turns the selected polyline into a polygon as an
        // undo step of a changed workspace (it returned before the change was raised).
        [Fact]
        public void ClosePolylineIsAnUndoStep()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                CADSurface cad = _app.View.CadSurface;
                esgLayer layer = cad.GeometryLayers.CurrentLayer;
                var polyline = new esgCompositPolyline(new esgPoint(0, 0));
                polyline.AddPoint(new esgPoint(100, 0));
                polyline.AddPoint(new esgPoint(100, 50));
                layer.Add(polyline);
                polyline.Selected = true;
                Controller.Document.Changed = false;

                Ui.Call(cad, "cmdGeometriesClosePolyline_Click");
                Assert.IsType<esgCompositPolygon>(layer.Cast<esgGraphic>().Single());
                Assert.Equal("Geometry Close Polyline", Controller.UndoManager.UndoCaption);
                Assert.True(Controller.Document.Changed);
            });
        }

        // An angle typed with a dot in the rotate box of the edit bar turns the selection
        // by that angle, also where the user's culture writes a decimal comma (it turned 125°).
        [Fact]
        public void SelectionTurnsByTheAngleTypedInTheRotateBox()
        {
            _app.Run(() =>
            {
                CultureInfo saved = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Ui.NewWorkspace();
                    CADSurface cad = _app.View.CadSurface;
                    Type(cad, "line 0,0 100,0");
                    esgLine line = cad.GeometryLayers.CurrentLayer.OfType<esgLine>().Single();
                    cad.SelectAll();

                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    var rotate = Ui.Field<SYTAREX.UI.Graphite.RotationSelector>(cad, "cmdRotateSelected");
                    var box = Ui.Field<TextBox>(rotate, "txtAngle");
                    box.Text = "12.5";
                    Ui.Call(rotate, "txtAngle_KeyUp", box, new KeyEventArgs(Keys.Return));
                    Assert.Equal(12.5, Math.Abs(Math.Atan2(line.End.Y - line.Start.Y, line.End.X - line.Start.X) * 180 / Math.PI), 3);
                    // The box itself writes angles with the culture's comma; such text turns by as much.
                    box.Text = 7.5f.ToString("0.0");
                    Ui.Call(rotate, "txtAngle_KeyUp", box, new KeyEventArgs(Keys.Return));
                    Assert.Equal(20, Math.Abs(Math.Atan2(line.End.Y - line.Start.Y, line.End.X - line.Start.X) * 180 / Math.PI), 3);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = saved;
                }
            });
        }

        // An instrument entered in the Instrument form is offered in the toolbar drop-down
        // (not the designer's placeholders), and picking it fills the workspace's instrument.
        [Fact]
        public void InstrumentEnteredOnceIsOfferedAndFillsTheWorkspace()
        {
            string model = "Scan " + Guid.NewGuid().ToString("N").Substring(0, 6);   // not offered before
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                Ui.Dialogs(() => Ui.Call(_app.View, "cmdInstrument_Click"), f =>
                {
                    Ui.Field<TextBox>(f, "txtManufacturer").Text = "Acme";
                    Ui.Field<TextBox>(f, "txtModel").Text = model;
                    Ui.Field<NumericUpDown>(f, "valPAChannels").Value = 64;
                    Ui.Field<NumericUpDown>(f, "valLawChannels").Value = 256;
                    Ui.Field<NumericUpDown>(f, "valUTChannels").Value = 4;
                    f.DialogResult = DialogResult.OK;
                });
                Ui.NewWorkspace();
                Assert.Equal("", Controller.Document.DrawingInfo.InstrumentModel);

                var drop = Ui.Field<ToolStripSplitButton>(_app.View, "cmdInstrument");
                drop.ShowDropDown();
                ToolStripItem[] offered = drop.DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).ToArray();
                Assert.DoesNotContain(offered, i => i is SYTAREX.UI.ToolStripMenuRecentItem);
                offered.Single(i => i.Text == "Acme " + model).PerformClick();
                drop.HideDropDown();

                WorkspaceInformation info = Controller.Document.DrawingInfo;
                Assert.Equal(new object[] { "Acme", model, 64, 256, 4 }, new object[] { info.InstrumentManufacturer,
                    info.InstrumentModel, info.InstrumentPAChannels, info.InstrumentLawChannels, info.InstrumentUTChannels });
            });
        }
    }
}
