using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiraRa;
using SYTAREX.UI.Graphite;
using Xunit;
using ZennoRia.PA;
using ZennoRia.UT;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class ProbeJobTests
    {
        private readonly MainWindowFixture _app;
        public ProbeJobTests(MainWindowFixture app) { _app = app; }

        // The UT and TOFD forms open without changing the probe (the shape option saved
        // the still empty wedge sliders) and an edit re-traces the beam; the PA form's catalog
        // lists transducers and the picked row sets the transducer.
        [Fact]
        public void ProbeFormsKeepTheProbeAndCatalogSetsTheTransducer()
        {
            _app.Run(() =>
            {
                PAProbe pa = Ui.NewWorkspaceWithPAProbe(_app.View);
                foreach (ProbeTypes type in new[] { ProbeTypes.UT, ProbeTypes.TOFD })
                {
                    var probe = (UTProbe)_app.View.AddProbe(type);
                    string saved = probe.XML();
                    BeamTree traced = probe.GetCurrRenderResult().BeamTree;
                    probe.ShowProbeProperties(Point.Empty);
                    var form = Ui.Field<UTProbePropertiesForm>(probe, "_propertiesForm");
                    Assert.Equal(saved, probe.XML());
                    Ui.Field<SpinSlider>(form, "valAngle").Value = 45;
                    Ui.Call(form, "UpdateDrawing");
                    Assert.Equal(45f, probe.Wedge.Angle);
                    Assert.NotSame(traced, probe.GetCurrRenderResult().BeamTree);
                    form.Hide();
                }

                pa.ShowProbeProperties(Point.Empty);
                var paForm = Ui.Field<PAProbePropertiesForm>(pa, "_propertiesForm");
                Ui.Dialogs(() => Ui.Call(paForm, "cmdImportTransducer_Click"), f =>
                {
                    var grid = f is Controls.frmTableList ? Ui.Field<DataGridView>(f, "gridRecords") : null;
                    if (grid?.Rows.Count > 1) grid.CurrentCell = grid.Rows[1].Cells[0];
                    f.DialogResult = grid?.CurrentRow != null ? DialogResult.OK : DialogResult.Cancel;
                });
                Assert.Equal("PT5-32L", pa.Transducer.PartNumber);
                Assert.Equal(32, pa.Transducer.TotalElements);
                paForm.Hide();
            });
        }

        // The Advanced Wedge Designer: Ctrl+A in its drawing selects the wedge outline (the
        // key reached for a CAD surface's toolbar, which the designer's drawing has none of);
        // its shape combo shows the wedge's bottom face shape and a pick sets it (it did neither).
        [Fact]
        public void WedgeDesignerDrawingSelectsAllWithCtrlA()
        {
            _app.Run(() =>
            {
                PAProbe pa = Ui.NewWorkspaceWithPAProbe(_app.View);
                pa.ShowProbeProperties(Point.Empty);
                var paForm = Ui.Field<PAProbePropertiesForm>(pa, "_propertiesForm");
                pa.Wedge.BottomFaceShape = "AOD";
                Exception error = null;
                int selected = 0;
                string shown = null;
                Assert.Contains(Ui.Dialogs(() => Ui.Call(paForm, "cmdAdvancedWedgeDesigner_Click"), f =>
                {
                    var drawing = Ui.Field<RenderSurface>(f, "drawing");
                    try { Ui.Call(drawing, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A)); }
                    catch (Exception ex) { error = ex; }
                    selected = drawing.Layers.CountSelected;
                    var shape = Ui.Field<SpinCombo>(f, "valBottomFaceShape");
                    shown = shape.Value;
                    Ui.Call(shape, "MenuItemClicked", shape.AddMenuItem("COD"), EventArgs.Empty);
                    f.DialogResult = DialogResult.Cancel;
                }), f => f is Modules.WedgeDesigner.frmWedgeDesigner);
                Assert.Null(error);
                Assert.True(selected > 0);
                Assert.Equal("AOD", shown);
                Assert.Equal("COD", pa.Wedge.BottomFaceShape);
                paForm.Hide();
            });
        }

        // The piece editor's velocity menus list the catalog's materials and a pick sets
        // the piece's material and velocities; a new thickness redraws the piece.
        [Fact]
        public void PieceEditorMaterialsAndThicknessRedraw()
        {
            _app.Run(() =>
            {
                Ui.NewWorkspace();
                _app.View.ShowPieceEditor();
                frmPieceEditor editor = Controller.PieceEditor;
                ToolStripItem[] materials = Ui.Field<ToolStripDropDownButton>(editor, "cmdVelocity").DropDownItems.Cast<ToolStripItem>().ToArray();
                Assert.Equal(materials.Length, Ui.Field<ToolStripDropDownButton>(editor, "cmdCladVelocity").DropDownItems.Count);
                materials.Single(i => i.Text == "Aluminum").PerformClick();
                SubjectPiece piece = Controller.Document.SubjectPiece;
                Assert.Equal("Aluminum", piece.MaterialName);
                Assert.Equal(6.32, piece.VelocityLong, 3);
                Assert.Equal(3.13, piece.VelocityShear, 3);

                Ui.Field<SpinSlider>(editor, "valPlateThickness").Value = 45;
                Ui.Call(editor, "valPlateThickness_Changed");
                Assert.Contains(_app.View.CadSurface.RenderSurface.Layers.SystemLayer.OfType<esgDimension>(), d => Math.Abs(d.Length - 45) < 1e-3);
                editor.Hide();
            });
        }
    }
}
