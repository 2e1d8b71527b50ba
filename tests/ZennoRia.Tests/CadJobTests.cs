using System;
using System.Linq;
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

        // Job 12: a line command typed in the Command Prompt draws the line, an undo step; the arc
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

        // Job 6: an instrument entered in the Instrument form is offered in the toolbar drop-down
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
