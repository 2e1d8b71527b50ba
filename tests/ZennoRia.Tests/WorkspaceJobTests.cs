using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using Xunit;
using ZennoRia.PA;
using ZennoRia.PublicAPI;
using ZennoRia.TOFD;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class WorkspaceJobTests
    {
        readonly MainWindowFixture _app;
        readonly BeamToolView _view;

        public WorkspaceJobTests(MainWindowFixture app)
        {
            _app = app;
            _view = app.View;
            app.Run(Ui.NewWorkspace);
        }

        static Document Doc => Controller.Document;

        static double MinX(IEnumerable<esgGraphic> graphics) => graphics.Select(g => g.BoundingPoints()).Where(b => b != null).SelectMany(b => b).Min(p => p.X);

        // New: an edited workspace asks first; Cancel keeps it, No replaces it by an empty Plate
        // workspace with the default author, unchanged and with a fresh history.
        [Fact]
        public void NewWorkspaceAsksForEditsAndStartsEmpty()
        {
            _app.Run(() =>
            {
                string oldAuthor = sytarexRegistry.AppSetting.Load("DefaultAuthor", Environment.UserName, "");
                try
                {
                    sytarexRegistry.AppSetting.Save("DefaultAuthor", "J. Inspector", "");
                    _view.AddProbe(ProbeTypes.PA);
                    _view.SetPieceMode(PieceTypeEnum.Axial);
                    Doc.DrawingInfo.Title = "Line 4";

                    Assert.Single(Ui.Dialogs(() => Ui.Call(_view, "cmdFileNewWorkspace_Click")));
                    Assert.Single(Doc.Probes);

                    Ui.Dialogs(() => Ui.Call(_view, "cmdFileNewWorkspace_Click"), f => f.DialogResult = DialogResult.No);
                    Assert.Empty(Doc.Probes);
                    Assert.Empty(_view.ProbeList.Controls);
                    Assert.Equal(PieceTypeEnum.Plate, Doc.PieceMode);
                    Assert.Equal("", Doc.DrawingInfo.Title);
                    Assert.Equal("J. Inspector", Doc.DrawingInfo.Author);
                    Assert.False(Doc.Changed);
                    Assert.Equal(1, Controller.UndoManager.UndoCount);
                }
                finally
                {
                    sytarexRegistry.AppSetting.Save("DefaultAuthor", oldAuthor, "");
                }
            });
        }

        // A saved .ebwk carries a preview picture for the open dialog and opens
        // again with its piece, its probes in order and kind, and its document information.
        [Fact]
        public void SavedWorkspaceOpensAgainWithPieceProbesAndPreview()
        {
            _app.Run(() =>
            {
                _view.SetPieceMode(PieceTypeEnum.Axial);
                Doc.SubjectPiece.Thickness = 12;
                foreach (ProbeTypes t in new[] { ProbeTypes.PA, ProbeTypes.UT, ProbeTypes.TOFD, ProbeTypes.DUALPA })
                    _view.AddProbe(t);
                Doc.Probes[0].FrontPosition = -40;
                Doc.DrawingInfo.JobNumber = "J-17";
                string file = Ui.TempFile("round.ebwk");

                Assert.True(_view.WorkspaceSave(file));
                Assert.False(Doc.Changed);
                Assert.Contains("round.ebwk", _app.Form.Text);
                using (var dlg = new ZennoRia.Controls.OpenFileDialogPreview())
                {
                    dlg.OnFileNameChanged(file);
                    Assert.Equal(new Size(200, 150), Ui.Field<PictureBox>(dlg, "picPreview").Image.Size);
                }

                _view.WorkspaceNew();
                Assert.Empty(Ui.Dialogs(() => Assert.True(_view.WorkspaceOpen(new FileInfo(file)))));
                Assert.Equal(PieceTypeEnum.Axial, Doc.PieceMode);
                Assert.Equal(12f, Doc.SubjectPiece.Thickness);
                Assert.Equal("J-17", Doc.DrawingInfo.JobNumber);
                Assert.Collection(Doc.Probes,
                    p => { Assert.True(p is PAProbe pa && !pa.DualModeWedge); Assert.Equal(-40f, p.FrontPosition); },
                    p => Assert.Equal(typeof(UTProbe), p.GetType()),
                    p => Assert.IsType<TOFDProbe>(p),
                    p => Assert.True(p is PAProbe pa && pa.DualModeWedge));
                Assert.Equal(4, _view.ProbeList.Controls.Count);
                Assert.False(Doc.Changed);
            });
        }

        // A host makes the view, loads it as a control from the program's folder, opens a
        // saved workspace through the API and reads its piece and probes through it. (The hosted
        // view takes over Controller, as it would in the host; the main window's is put back.)
        [Fact]
        public void HostOpensAWorkspaceThroughTheEmbeddingApi()
        {
            string file = Ui.TempFile("hosted.ebwk");
            _app.Run(() =>
            {
                _view.SetPieceMode(PieceTypeEnum.Circumferential);
                Doc.SubjectPiece.Thickness = 17;
                _view.AddProbe(ProbeTypes.PA);
                _view.AddProbe(ProbeTypes.UT);
                Assert.True(_view.WorkspaceSave(file));
            });
            var controller = typeof(Controller).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));
            try
            {
                _app.Run(() =>
                {
                    using (var host = new Form())
                    {
                        var tool = new BeamToolView { Dock = DockStyle.Fill };
                        IBeamTool api = tool;
                        api.LoadAsControl(AppDomain.CurrentDomain.BaseDirectory);
                        host.Controls.Add(tool);
                        host.Show();
                        Ui.Field<Timer>(tool, "timerHASPCheck").Enabled = false;

                        Assert.True(api.WorkspaceOpen(new FileInfo(file)));
                        Assert.Equal(PieceTypeEnum.Circumferential, api.Workspace.PieceMode);
                        Assert.Contains("Thickness=\"17\"", api.Workspace.Piece.GetEBPData());
                        Assert.Single(api.Workspace.PAProbes);
                        Assert.Equal(typeof(UTProbe), Assert.Single(api.Workspace.UTProbes).GetType());
                        Assert.Equal(2, tool.ProbeList.Controls.Count);
                    }
                });
            }
            finally
            {
                foreach (var field in controller) field.Key.SetValue(null, field.Value);
            }
        }

        // Undo steps back through the snapshots, never past the first, redo steps forward
        // again, a new edit after an undo drops what could have been redone; ten states are kept.
        [Fact]
        public void UndoAndRedoWalkTheSnapshots()
        {
            _app.Run(() =>
            {
                _view.AddProbe(ProbeTypes.PA);
                Ui.Call(_view, "OnPieceTypeClicked", null, "T");

                Ui.Call(_view, "PerformUndo", 1);
                Assert.Equal(PieceTypeEnum.Plate, Doc.PieceMode);
                Assert.Single(Doc.Probes);
                Ui.Call(_view, "PerformUndo", 5);
                Assert.Empty(Doc.Probes);
                Assert.Empty(_view.ProbeList.Controls);

                Ui.Call(_view, "PerformRedo", 2);
                Assert.Equal(PieceTypeEnum.T, Doc.PieceMode);
                Assert.Single(_view.ProbeList.Controls);

                Ui.Call(_view, "PerformUndo", 1);
                _view.AddProbe(ProbeTypes.UT);
                Ui.Call(_view, "PerformRedo", 1);
                Assert.Equal(PieceTypeEnum.Plate, Doc.PieceMode);
                Assert.Equal(2, Doc.Probes.Count);

                for (int i = 0; i < 12; i++)
                    _view.UndoSnapshot("Move " + i);
                Assert.Equal(10, Controller.UndoManager.UndoCount);
            });
        }

        // The document information form edits a copy; only OK writes it to the workspace, whose
        // file keeps it.
        [Fact]
        public void DocumentInfoIsWrittenOnlyOnOK()
        {
            _app.Run(() =>
            {
                using (var frm = new frmWorkspaceInfo())
                {
                    frm.DrawingInfo = Doc.DrawingInfo;
                    ((WorkspaceInformation)frm.Controls.OfType<PropertyGrid>().Single().SelectedObject).Owner = "Plant 3";
                    Assert.Equal("", Doc.DrawingInfo.Owner);
                    Ui.Call(frm, "cmdOK_Click");
                }
                _view.WorkspaceXML = _view.WorkspaceXML;
                Assert.Equal("Plant 3", Doc.DrawingInfo.Owner);
            });
        }

        // Exit: an edited workspace asks, and Cancel keeps the window open; an unchanged one
        // closes without asking and stores the display settings read at start.
        [Fact]
        public void ExitAsksForEditsAndStoresSettings()
        {
            _app.Run(() =>
            {
                _view.AddProbe(ProbeTypes.UT);
                Assert.Single(Ui.Dialogs(() => Ui.Call(_view, "exitToolStripMenuItem_Click")));
                Assert.True(_app.Form.Visible);

                _view.WorkspaceNew();
                _view.ProbeList.DisplayMode = ProbeListDisplayMode.Compact;
                var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                Assert.Empty(Ui.Dialogs(() => Ui.Call(_view, "ParentFormClosing", _app.Form, closing)));
                Assert.False(closing.Cancel);
                _view.ProbeList.DisplayMode = ProbeListDisplayMode.Side;
                _view.LoadAppSettings();
                Assert.Equal(ProbeListDisplayMode.Compact, _view.ProbeList.DisplayMode);
                _view.ProbeList.DisplayMode = ProbeListDisplayMode.Side;
                _view.SaveAppSettings();
            });
        }

        // A known piece type is set and is an undo step; T hides the weld editor; an
        // unknown key changes nothing.
        [Fact]
        public void PieceGallerySetsTheTypeAndClosesTheWeldEditorForT()
        {
            _app.Run(() =>
            {
                _view.ShowWeldEditor();
                Ui.Call(_view, "OnPieceTypeClicked", null, "T");
                Assert.Equal(PieceTypeEnum.T, Doc.PieceMode);
                Assert.False(Controller.WeldEditor.Visible);
                Assert.Equal("Change Piece Type", Controller.UndoManager.UndoCaption);
                int steps = Controller.UndoManager.UndoCount;

                Ui.Call(_view, "OnPieceTypeClicked", null, "Hexagon");
                Assert.Equal(PieceTypeEnum.T, Doc.PieceMode);
                Assert.Equal(steps, Controller.UndoManager.UndoCount);
            });
        }

        // A circumferential piece's top view unrolls its sweep on the OD, so its seam
        // lines are OD / 2 × sweep (in radians) long.
        [Fact]
        public void CircumferentialTopViewUnrollsTheSweep()
        {
            _app.Run(() =>
            {
                Ui.Call(_view, "OnPieceTypeClicked", null, "Circumferential");
                Ui.Call(_view, "cmdViewTop_Click");
                double unrolled = Doc.SubjectPiece.OD / 2 * Doc.SubjectPiece.Sweep * Math.PI / 180;
                var lines = _view.CadSurface.RenderSurface.Layers.SystemLayer.OfType<esgLine>().ToList();
                Ui.Call(_view, "cmdViewSide_Click");
                Assert.Contains(lines, l => l.Start.Y == 0 && Math.Abs(l.End.Y - unrolled) < 0.01);
            });
        }

        // A full-circle axial piece whose weld is hidden (ShowWeld="0" in its file) is drawn
        // (its capped outline read the top cap, which is built only for a shown weld, and threw);
        // its clad circle lies at the ID plus the clad thickness (it lay on the OD); with the weld
        // shown a UT beam crosses the clad to the ID (a repeated point of the clad outline threw),
        // and so it does with the weld hidden (the clad was a disk of base metal over the bore).
        [Fact]
        public void FullCircleAxialPieceIsDrawnWithItsClad()
        {
            _app.Run(() =>
            {
                _view.SetPieceMode(PieceTypeEnum.Axial);
                SubjectPiece piece = Doc.SubjectPiece;
                piece.Sweep = 360;
                piece.ShowWeld = false;
                Controller.BroadcastPieceParameterChanged();
                Func<IEnumerable<esgCircle>> circles = () => _view.CadSurface.RenderSurface.Layers.SystemLayer.OfType<esgCircle>();
                Assert.Contains(circles(), c => c.Name == "OD");

                piece.CladShow = true;
                piece.ThicknessClad = 5;
                Controller.BroadcastPieceParameterChanged();
                Assert.Equal(piece.ID / 2 + 5, circles().Single(c => c.Name == "circleClad").Radius, 3);

                piece.VelocityLongClad = 5.7f;
                piece.VelocityShearClad = 3.1f;
                ((UTProbe)_view.AddProbe(ProbeTypes.UT)).Wedge.Angle = 20;
                foreach (bool weld in new[] { true, false })
                {
                    piece.ShowWeld = weld;
                    Controller.BroadcastPieceParameterChanged();
                    BeamTree beam = _view.CadSurface.RenderSurface.Layers.SystemLayer.OfType<BeamTree>().First();
                    Assert.Contains(beam.AllNodes(), n => Math.Abs(n.Point.Distance(piece.IDODCenter) - piece.ID / 2) < 1e-3 && n.Velocity == 3.1f);
                }
            });
        }

        // An axial piece from a file whose weld is a plain bevel (no "Advanced" type) draws its
        // cap line over the weld's top, between the two OD arcs (it ran the whole sweep, from one
        // end of the OD to the other).
        [Fact]
        public void AxialPieceWithAPlainWeldDrawsItsCapOverTheWeldTop()
        {
            _app.Run(() =>
            {
                _view.SetPieceMode(PieceTypeEnum.Axial);
                SubjectPiece piece = Doc.SubjectPiece;
                string file = Ui.TempFile("plainweld.ebp");
                piece.SaveEBPFile(file);
                File.WriteAllText(file, File.ReadAllText(file).Replace("Type=\"Advanced\"", ""));
                piece.LoadEBPFile(file);
                Controller.BroadcastPieceParameterChanged();
                Assert.False(piece.HasAdvancedWeld);
                var arcs = _view.CadSurface.RenderSurface.Layers.SystemLayer.OfType<esgArc3pt>().ToList();
                esgArc3pt cap = arcs.Single(a => a.Name == "" && a.Length > 0);
                Assert.Equal(0, cap.Start.Distance(arcs.Single(a => a.Name == "ODLeft").Start), 3);
                Assert.Equal(0, cap.End.Distance(arcs.Single(a => a.Name == "ODRight").End), 3);
            });
        }

        // Slope dimensions (shown while a slope slider is pressed) are drawn only for slopes
        // that are drawn: with the slopes hidden only the end thicknesses are dimensioned (three
        // corners put bogus dimensions at the weld from their unset slope points).
        [Fact]
        public void HiddenSlopesGetNoSlopeDimensions()
        {
            _app.Run(() =>
            {
                SubjectPiece piece = Doc.SubjectPiece;
                piece.SlopeTopLeftHeight = piece.SlopeTopRightHeight = piece.SlopeBottomLeftHeight = piece.SlopeBottomRightHeight = 3;
                piece.SlopesShow = false;
                _view.ShowPieceEditor();
                Ui.Call(Controller.PieceEditor, "SlopeMouseDown", null, null);
                var dims = _view.CadSurface.RenderSurface.Layers.SystemLayer.OfType<esgDimension>().ToList();
                Ui.Call(Controller.PieceEditor, "SlopeMouseUp", null, null);
                Controller.PieceEditor.Hide();
                Assert.Equal(new double[] { -piece.Width / 2, piece.Width / 2 }, dims.Select(d => d.Start.X).OrderBy(x => x));
            });
        }

        // A piece exported to .ebp imports back with its type and dimensions.
        [Fact]
        public void PieceFileImportsBackTheExportedPiece()
        {
            _app.Run(() =>
            {
                SubjectPiece piece = Doc.SubjectPiece;
                piece.Thickness = 22.5f;
                piece.Width = 300;
                string file = Ui.TempFile("plate.ebp");
                // A comma culture reads back the "22.5" that the file holds.
                CultureInfo saved = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    piece.SaveEBPFile(file);

                    _view.SetPieceMode(PieceTypeEnum.Circumferential);
                    piece.Thickness = 5;
                    piece.Width = 100;
                    piece.LoadEBPFile(file);
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = saved;
                }
                Assert.Equal(PieceTypeEnum.Plate, Doc.PieceMode);
                Assert.Equal(22.5f, piece.Thickness);
                Assert.Equal(300f, piece.Width);
            });
        }

        // Choosing a bevel type replaces the weld, is saved with the workspace and can be
        // undone.
        [Fact]
        public void WeldBevelTypeReplacesTheWeldAndIsAnUndoStep()
        {
            _app.Run(() =>
            {
                Func<string> weldXml = () =>
                {
                    var doc = new XmlDocument();
                    doc.AppendChild(Doc.SubjectPiece.BuildXMLNode(doc));
                    return ((XmlElement)doc.DocumentElement.SelectSingleNode("WeldGeometry")).GetAttribute("Points");
                };
                string vType = weldXml();
                Ui.WeldBevel(2);
                string jType = weldXml();
                Assert.NotEqual(vType, jType);
                Assert.Equal("Weld Bevel Type", Controller.UndoManager.UndoCaption);

                _view.WorkspaceXML = _view.WorkspaceXML;
                Assert.Equal(jType, weldXml());
                Ui.Call(_view, "PerformUndo", 1);
                Assert.Equal(vType, weldXml());
            });
        }

        // Converting asks first; on OK the simple piece becomes editable geometry of a Custom
        // piece, replacing what was drawn before.
        [Fact]
        public void ConvertToCustomTurnsThePieceIntoEditableGeometry()
        {
            _app.Run(() =>
            {
                var sketch = new esgLine(0, 0, 5, 5);
                Doc.SubjectPiece.SideViewGeometryLayers.CurrentLayer.Add(sketch);
                var item = Ui.Field<ToolStripMenuItem>(_view, "cmdToolConvertSimplePieceToCustom");

                Ui.Dialogs(() => Ui.Call(_view, "cmdToolConvertSimplePieceToCustom_Click", item, EventArgs.Empty));
                Assert.Equal(PieceTypeEnum.Plate, Doc.PieceMode);

                Ui.Dialogs(() => Ui.Call(_view, "cmdToolConvertSimplePieceToCustom_Click", item, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                Assert.Equal(PieceTypeEnum.Custom, Doc.PieceMode);
                List<esgGraphic> geometry = Doc.SubjectPiece.SideViewGeometryLayers.SelectMany(l => l).ToList();
                Assert.NotEmpty(geometry);
                Assert.DoesNotContain(sketch, geometry);
                Assert.All(geometry, g => Assert.False(g.Locked));
            });
        }

        // Duplicate geometries are deleted; Construct Top View draws the top view from
        // the reflective side-view extents, replacing what it drew before.
        [Fact]
        public void GeometryCleanUpDeletesDuplicatesAndConstructsTheTopView()
        {
            _app.Run(() =>
            {
                esgLayer layer = Doc.SubjectPiece.SideViewGeometryLayers.CurrentLayer;
                layer.Add(new esgLine(10, 0, 10, -20) { Reflective = true });
                layer.Add(new esgLine(10, 0, 10, -20) { Reflective = true });
                layer.Add(new esgLine(50, 0, 50, -20) { Reflective = true });
                Ui.Dialogs(() => Ui.Call(_view, "cmdToolsDeleteDuplicateGeometries_Click"), f => f.DialogResult = DialogResult.OK);
                Assert.Equal(2, layer.Count);

                for (int i = 0; i < 2; i++)
                    Ui.Dialogs(() => Ui.Call(_view, "mnuToolsConstructTopView_Click"), f => f.DialogResult = DialogResult.OK);
                List<esgGraphic> lines = Doc.SubjectPiece.TopViewGeometryLayers.SelectMany(l => l).Where(g => g.Tag == "ConstructedTopView").ToList();
                Assert.Equal(4, lines.Count);
                Assert.Equal(10d, MinX(lines));
                Assert.Equal(50d, lines.SelectMany(g => g.BoundingPoints()).Max(p => p.X));
            });
        }

        // Each kind of the Add Probe gallery gets its probe, its panel and an undo step;
        // an unknown key adds nothing.
        [Fact]
        public void AddProbeGalleryAddsEachKindWithItsPanel()
        {
            _app.Run(() =>
            {
                foreach (string key in new[] { "PA", "DUALPA", "TOFD", "UT", "EMAT" })
                    Ui.Call(_view, "OnAddProbe", null, key);

                Assert.Collection(Doc.Probes,
                    p => Assert.False(((PAProbe)p).DualModeWedge),
                    p => { Assert.True(((PAProbe)p).DualModeWedge); Assert.Equal(25f, p.SidePosition); },
                    p => Assert.IsType<TOFDProbe>(p),
                    p => Assert.Equal(typeof(UTProbe), p.GetType()));
                Assert.Collection(_view.ProbeList.Controls.Cast<Control>(),
                    c => Assert.IsType<PAProbeEditSidePanel>(c),
                    c => Assert.IsType<PAProbeEditSidePanel>(c),
                    c => Assert.IsType<ZennoRia.UTObjects.TOFD.TOFDProbeEditPanel>(c),
                    c => Assert.IsType<UTProbeEditPanel>(c));
                Assert.Equal("Add Probe", Controller.UndoManager.UndoCaption);
            });
        }

        // A new front position moves the drawn probe by as much; mirroring flips the front
        // position; an ID-pinned probe on an axial piece turns its wedge over.
        [Fact]
        public void ProbePanelPlacesAndMirrorsTheProbe()
        {
            _app.Run(() =>
            {
                ProbeBase probe = _view.AddProbe(ProbeTypes.PA);
                var panel = (ProbeEditPanel)_view.ProbeList.Controls[0];
                Func<double> drawnX = () =>
                {
                    var layer = new esgLayer("");
                    probe.RenderSideView(layer, false);
                    return MinX(layer);
                };

                probe.FrontPosition = -30;
                double x30 = drawnX();
                probe.FrontPosition = -10;
                Assert.Equal(20d, drawnX() - x30, 3);
                Ui.Field<SpinSlider>(panel, "valFrontPosition").Value = -10;

                Ui.Field<ToolStripButton>(panel, "optMirrorProbe").Checked = true;
                Ui.Call(panel, "optMirrorProbe_Click");
                Assert.True(probe.Mirrored);
                Assert.Equal(10f, probe.FrontPosition);
                Assert.Equal("Mirror Probe", Controller.UndoManager.UndoCaption);

                probe.PinMode = ProbePinModes.PinID;
                Assert.True(probe.WedgeMirrored);
                _view.SetPieceMode(PieceTypeEnum.Axial);
                Assert.False(probe.WedgeMirrored);
            });
        }

        // A clone is a separate probe with its own wedge; reorder keeps the ends in place;
        // rename takes the typed name on Return only; delete asks first.
        [Fact]
        public void ProbeToolsCloneReorderRenameAndDelete()
        {
            _app.Run(() =>
            {
                var a = (PAProbe)_view.AddProbe(ProbeTypes.PA);
                a.Name = "A";
                ProbeBase b = _view.AddProbe(ProbeTypes.UT);

                Controller.CloneProbe(a);
                var copy = (PAProbe)Doc.Probes[2];
                Assert.Equal("A", copy.Name);
                Assert.NotSame(a.Wedge, copy.Wedge);
                Assert.Same(copy, copy.Wedge.Probe);
                Assert.Equal(3, _view.ProbeList.Controls.Count);

                _view.ProbeList.MoveProbeLeft(b);
                _view.ProbeList.MoveProbeLeft(b);
                _view.ProbeList.MoveProbeRight(copy);
                Assert.Equal(new ProbeBase[] { b, a, copy }, Doc.Probes);

                var panel = _view.ProbeList.Controls.OfType<ProbeEditPanel>().Single(p => p.Probe == a);
                Ui.Call(panel, "cmdProbeRename_Click");
                var box = Ui.Field<TextBox>(panel, "_textBoxRename");
                box.Text = "Discarded";
                Ui.Call(panel, "TextBoxRenameKeyDown", box, new KeyEventArgs(Keys.Escape));
                Assert.Equal("A", a.Name);
                Ui.Call(panel, "cmdProbeRename_Click");
                box.Text = "Upstream";
                Ui.Call(panel, "TextBoxRenameKeyDown", box, new KeyEventArgs(Keys.Return));
                Assert.Equal("Upstream", a.Name);

                Ui.Dialogs(() => Controller.DeleteProbe(b));
                Assert.Equal(3, Doc.Probes.Count);
                Ui.Dialogs(() => Controller.DeleteProbe(b), f => f.DialogResult = DialogResult.OK);
                Assert.Equal(new ProbeBase[] { a, copy }, Doc.Probes);
                Assert.Equal(2, _view.ProbeList.Controls.Count);
            });
        }

        // A probe exported to .btps imports into another probe with its placement and
        // wedge.
        [Fact]
        public void ProbeSetFileImportsIntoAnotherProbe()
        {
            _app.Run(() =>
            {
                var source = (PAProbe)_view.AddProbe(ProbeTypes.PA);
                source.Name = "Exported";
                source.FrontPosition = -25;
                source.Wedge.Angle = 39;
                string file = Ui.TempFile("probe.btps");
                source.SaveProbe(file);

                var target = (PAProbe)_view.AddProbe(ProbeTypes.PA);
                target.LoadProbe(file);
                Assert.Equal("Exported", target.Name);
                Assert.Equal(-25f, target.FrontPosition);
                Assert.Equal(39f, target.Wedge.Angle);
            });
        }

        // Full shows the compact read-out bar along the top, Side the edit panels
        // down the side; Hide All Probes hides every probe and takes their beams off the side view
        // and all but the piece off the top view (hidden probes drew their beams); Show All shows them.
        [Fact]
        public void ProbeBarLayoutAndShowHideAll()
        {
            _app.Run(() =>
            {
                Ui.AddBeamset((PAProbe)_view.AddProbe(ProbeTypes.PA), BeamsetTypes.Sectorial);
                _view.AddProbe(ProbeTypes.TOFD);
                _view.AddProbe(ProbeTypes.UT);

                Ui.Call(_view, "cmdProbeBarStateFull_Click");
                Assert.Equal(DockStyle.Top, _view.ProbeList.Dock);
                Assert.Collection(_view.ProbeList.Controls.Cast<Control>(),
                    c => Assert.IsType<PAProbeReadoutPanel>(c),
                    c => Assert.IsType<ZennoRia.UTObjects.TOFD.TOFDProbeReadoutPanel>(c),
                    c => Assert.IsType<UTProbeReadoutPanel>(c));
                Ui.Call(_view, "cmdProbeBarStateSide_Click");
                Assert.Equal(DockStyle.Left, _view.ProbeList.Dock);
                Assert.All(_view.ProbeList.Controls.Cast<Control>(), c => Assert.IsAssignableFrom<ProbeEditPanel>(c));

                Func<esgLayer> drawn = () => _view.CadSurface.RenderSurface.Layers.SystemLayer;
                Assert.NotEmpty(drawn().OfType<BeamTree>());
                Ui.Call(_view, "cmdProbeBarHideAllProbes_Click");
                Assert.All(Doc.Probes, p => Assert.False(p.DisplayOnDrawing));
                Assert.Empty(drawn().OfType<BeamTree>());
                var piece = new esgLayer("");
                Doc.SubjectPiece.RenderTopView(piece, false);
                Ui.Call(_view, "cmdViewTop_Click");
                Assert.Equal(piece.Count, drawn().Count);
                Ui.Call(_view, "cmdViewSide_Click");
                Ui.Call(_view, "cmdProbeBarShowAllProbes_Click");
                Assert.All(Doc.Probes, p => Assert.True(p.DisplayOnDrawing));
            });
        }
    }
}
