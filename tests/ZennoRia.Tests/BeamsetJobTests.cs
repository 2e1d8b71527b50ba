using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZennoRia.PA;
using ZennoRia.UTObjects.PhasedArray;

namespace ZennoRia.Tests
{
    /// <summary>
    /// One main window for the job tests, made as Main makes it, on its own UI thread: Run runs a
    /// test's body there, so the program's modal dialogs nest in the window's message loop.
    /// </summary>
    public sealed class MainWindowFixture : IDisposable
    {
        private readonly Thread _thread;
        private readonly ManualResetEventSlim _ready = new ManualResetEventSlim();
        private frmApplication _frm;
        private Exception _startError;

        public MainWindowFixture()
        {
            _thread = new Thread(() =>
            {
                try
                {
                    string exeDir = AppDomain.CurrentDomain.BaseDirectory;
                    _frm = Program.CreateMainWindow(new string[0], exeDir, Path.Combine(exeDir, "ZennoRia.exe"));
                    // The key poll's blacklist check fails here and shows its error on the next tick,
                    // amid the dialogs a test answers: it is stopped. The window stays locked.
                    _frm.Shown += (s, e) => { Ui.Field<System.Windows.Forms.Timer>(_frm.View, "timerHASPCheck").Enabled = false; _ready.Set(); };
                    Application.Run(_frm);
                }
                catch (Exception ex)
                {
                    _startError = ex;
                    _ready.Set();
                }
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
            _ready.Wait(TimeSpan.FromMinutes(3));
            if (_startError != null) ExceptionDispatchInfo.Capture(_startError).Throw();
        }

        public frmApplication Form => _frm;
        public BeamToolView View => _frm.View;

        public void Run(Action body)
        {
            Exception error = null;
            _frm.Invoke((MethodInvoker)(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public void Dispose()
        {
            if (_frm == null || _frm.IsDisposed) return;
            _frm.Invoke((MethodInvoker)(() =>
            {
                Controller.Document.Changed = false;
                _frm.Close();
            }));
            _thread.Join(TimeSpan.FromSeconds(30));
        }
    }

    [CollectionDefinition("Main window")]
    public class MainWindowCollection : ICollectionFixture<MainWindowFixture> { }

    /// <summary>What the job tests do as the user: click handlers, answer dialogs.</summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly string Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ZennoRiaTests" + Guid.NewGuid().ToString("N"))).FullName;

        static Ui() => AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(Temp, true); } catch (IOException) { } };

        /// <summary>A path in the tests' temporary folder (removed when the tests end).</summary>
        public static string TempFile(string name) => Path.Combine(Temp, name);

        /// <summary>
        /// Calls a (private) handler or other member by name, as its button or menu item does; a
        /// handler given no arguments gets (null, EventArgs.Empty).
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            if (args.Length == 0) args = new object[] { null, EventArgs.Empty };
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try { return m.Invoke(target, args); }
                catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>Moves a slider of a form to a value as the user does (Validate, then Changed).</summary>
        public static void Slide(object form, string slider, float value) =>
            Call(Field<SYTAREX.UI.Graphite.SpinSlider>(form, slider), "SetValueByUser", value);

        /// <summary>A control or other field of a form, by its designer name.</summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>
        /// Runs an action and answers each modal window it opens (by default: Cancel); returns the
        /// windows that were opened.
        /// </summary>
        public static List<Form> Dialogs(Action run, Action<Form> answer = null)
        {
            var seen = new List<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    if (answer != null) answer(f);
                    else f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { run(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>Answers Mono's file dialog as the user does: types the name and confirms.</summary>
        public static void TypeFileName(Form dialog, string file)
        {
            dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            dialog.AcceptButton.PerformClick();
        }

        /// <summary>File > New with the edits dropped; new beamsets open no parameter form.</summary>
        public static void NewWorkspace()
        {
            Controller.Document.Changed = false;
            Controller.View.WorkspaceNew();
            Field<frmOptions.OptionValues>(Controller.Options, "_values").AutoOpenNewBeamsetParameterForms = false;
        }

        /// <summary>A new workspace with one phased-array probe added as the toolbar does.</summary>
        public static PAProbe NewWorkspaceWithPAProbe(BeamToolView view, ProbeTypes type = ProbeTypes.PA)
        {
            NewWorkspace();
            return (PAProbe)view.AddProbe(type);
        }

        /// <summary>The probe's panel in the probe bar, whose beamset list adds beamsets.</summary>
        public static PAProbeEditSidePanel Panel(BeamToolView view, PAProbe probe) =>
            view.ProbeList.Controls.OfType<PAProbeEditSidePanel>().Single(p => p.Probe == probe);

        /// <summary>A beamset added by the probe's panel.</summary>
        public static PABeamset AddBeamset(PAProbe probe, BeamsetTypes type)
        {
            Panel(Controller.View, probe).AddBeamset(type);
            return probe.Beamsets.Last();
        }

        /// <summary>Pumps the window's messages until done holds, or for the given seconds at most.</summary>
        public static void WaitFor(Func<bool> done, double seconds = 120)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; )
                Application.DoEvents();
        }

        /// <summary>How many colours a picture shows.</summary>
        public static int Colours(System.Drawing.Bitmap picture) =>
            Enumerable.Range(0, picture.Width * picture.Height).Select(i => picture.GetPixel(i % picture.Width, i / picture.Width)).Distinct().Count();

        /// <summary>Picks a bevel type (0 V, 2 J) in the weld editor's bevel menu.</summary>
        public static void WeldBevel(int type)
        {
            Controller.View.ShowWeldEditor();
            ((ToolStripDropDownButton)Controller.WeldEditor.Controls.OfType<ToolStrip>().Single().Items[0]).DropDownItems[type].PerformClick();
            Controller.WeldEditor.Hide();
        }
    }

    [Collection("Main window")]
    public class BeamsetJobTests
    {
        private readonly MainWindowFixture _app;
        public BeamsetJobTests(MainWindowFixture app) { _app = app; }

        // The add item of the panel's beamset list opens the gallery, whose Linear item
        // adds a linear beamset; labels are numbered within their type (two Reference beamsets got
        // the same label); Zonal without its module key shows the module dialog and adds nothing.
        // (MovingASliderInEachBeamsetFormRetracesItsBeams adds each other type.)
        [Fact]
        public void BeamsetsOfEachTypeAreAddedAndZonalIsRefusedWithoutKey()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                PAProbeEditSidePanel panel = Ui.Panel(_app.View, probe);

                Ui.Call(Ui.Field<Control>(panel, "lstBeamsets"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 20, 10, 0));
                var gallery = Ui.Field<SYTAREX.UI.Plastic.Gallery.GalleryDropDown>(panel, "_popupAddBeamset");
                Assert.True(gallery.Visible);
                int linearY = Ui.Field<System.Drawing.Rectangle>(gallery.Item("Linear"), "Client").Y + 5;
                Ui.Call(gallery.List, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 20, linearY, 0));
                Ui.Call(gallery.List, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, linearY, 0));
                Assert.IsType<PABeamsetLinear>(Assert.Single(probe.Beamsets));

                panel.AddBeamset(BeamsetTypes.Reference);
                panel.AddBeamset(BeamsetTypes.Reference);
                Assert.Equal(new[] { "Linear Beamset 1", "Reference Beamset 1", "Reference Beamset 2" }, probe.Beamsets.Select(b => b.Label));

                Assert.Contains(Ui.Dialogs(() => panel.AddBeamset(BeamsetTypes.Zonal)), f => f is Misc_Forms.frmZonal);
                Assert.Equal(3, probe.Beamsets.Count);
            });
        }

        // A slider moved in each type's parameter form reaches the beamset and its beams
        // are traced again (the Linear and FMC sliders changed nothing; the other types had a
        // property grid that could not edit them); a beam count running past the array is refused.
        [Fact]
        public void MovingASliderInEachBeamsetFormRetracesItsBeams()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                foreach (var (type, slider, value, field) in new (BeamsetTypes, string, float, Func<PABeam, double>)[] {
                    (BeamsetTypes.Single, "valRefractedAngle", 45, b => b.RefractedAngle),
                    (BeamsetTypes.Linear, "valRefractedAngle", 45, b => b.RefractedAngle),
                    (BeamsetTypes.Sectorial, "valAngleMin", 40, b => b.RefractedAngle),
                    (BeamsetTypes.Spread, "valAngleMin", 50, b => b.RefractedAngle),
                    (BeamsetTypes.Reference, "valRefractedAngle", 45, b => b.RefractedAngle),
                    (BeamsetTypes.FMC, "valTransducerTxStartElement", 3, b => b.ElementCenter) })
                {
                    PABeamset beamset = Ui.AddBeamset(probe, type);
                    beamset.ShowProperties();
                    Ui.Slide(Ui.Field<Form>(beamset, "_formProperties"), slider, value);
                    Assert.NotNull(beamset.Beams[0].LastRenderedBeamTree);
                    Assert.Equal(value, field(beamset.Beams[0]), 3);
                }

                Form linearForm = Ui.Field<Form>(probe.Beamsets[1], "_formProperties");
                Ui.Slide(linearForm, "valNumBeams", 9);
                Assert.Equal(9, probe.Beamsets[1].Beams.Count);
                Ui.Slide(linearForm, "valNumBeams", probe.Transducer.TotalElements);
                Assert.Equal(9, probe.Beamsets[1].NumBeams);

                // A crop type picked in the Linear and Sectorial forms keeps its own figure (the
                // crop slider's 150 mm distance was stored as 150 skips).
                Form sectorialForm = Ui.Field<Form>(probe.Beamsets[2], "_formProperties");
                var picker = Ui.Field<ToolStripCropPicker>(linearForm, "toolStripCropPicker");
                Action<MiraRa.BeamCropTypes> pick = t => picker.DropDownItems.Cast<ToolStripItem>().Single(i => (MiraRa.BeamCropTypes)i.Tag == t).PerformClick();
                pick(MiraRa.BeamCropTypes.Distance);
                Ui.Call(sectorialForm, "cmdCropDistance_Click");
                Ui.Slide(linearForm, "valCrop", 150);
                Ui.Slide(sectorialForm, "valCrop", 150);
                pick(MiraRa.BeamCropTypes.Skips);
                Ui.Call(sectorialForm, "cmdCropSkips_Click");
                Assert.All(probe.Beamsets.Skip(1).Take(2), b => Assert.Equal((2, 150f), (b.NumSkips, b.BeamCropDistance)));
            });
        }

        // The probe tools items hide and show every beamset of the probe.
        [Fact]
        public void HideAndShowAllBeamsOfAProbe()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.AddBeamset(probe, BeamsetTypes.Linear);
                Ui.AddBeamset(probe, BeamsetTypes.Sectorial);
                PAProbeEditSidePanel panel = Ui.Panel(_app.View, probe);
                Ui.Call(panel, "mnuHideAllBeams");
                Assert.All(probe.Beamsets, b => Assert.False(b.DisplayOnDrawing));
                Ui.Call(panel, "mnuShowAllBeams");
                Assert.All(probe.Beamsets, b => Assert.True(b.DisplayOnDrawing));
            });
        }

        // An archive SaveASA writes of the beamset's own scan (an echo per beam) is
        // imported through the file dialog and its image is drawn.
        [Fact]
        public void ScanArchiveIsImportedAndDrawn()
        {
            string asa = Ui.TempFile("scan.asa");
            _app.Run(() =>
            {
                PABeamset linear = Ui.AddBeamset(Ui.NewWorkspaceWithPAProbe(_app.View), BeamsetTypes.Linear);
                var render = linear.GetCurrRenderResult();
                var scan = Modules.AScan.AScanSimHelpers.MakeScanParams(render, render.Beams, Modules.AScan.AScanSimHelpers.AScanSimSamplingFreq_hz, 2000);
                float[][][] echoes = { scan.Beams.Select(b => Enumerable.Range(0, 2000).Select(i => i >= 1000 && i < 1020 ? 1f : 0f).ToArray()).ToArray() };
                AssistedAnalysis.OpenLoadSave.SaveASA(asa, new[] { new AssistedAnalysis.BasicPAScanData(scan, echoes, 0, 100, "") });
                Ui.Dialogs(linear.LoadNDTData, f => Ui.TypeFileName(f, asa));
                Assert.True(linear.NDTImport.HasData);
                var image = linear.LongRunningPA.RenderNDTData.TaskWrapper.RunAsync().Task.Result;
                Assert.True(image.Image.Image.Width > 1);
            });
        }

        // The FMC form's bandwidth button shows the capture's estimate (one A-scan per
        // TX/RX pair) in MB/frame; on a contact probe the quality map overlay is drawn with the
        // numerical aperture picture of the region, which varies over it.
        [Fact]
        public void FmcFormShowsBandwidthAndContactProbesNumericalAperture()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                probe.ShowProbeProperties(System.Drawing.Point.Empty);
                var probeForm = Ui.Field<PAProbePropertiesForm>(probe, "_propertiesForm");
                Ui.Call(probeForm, "ProbeWedgeModeSelected", null, "Contact");
                probeForm.Hide();
                var fmc = (PABeamsetFMC)Ui.AddBeamset(probe, BeamsetTypes.FMC);
                fmc.ShowProperties();
                Form form = Ui.Field<Form>(fmc, "_formProperties");

                Button bandwidth = Ui.Field<Button>(form, "cmdCalculateBitrate");
                bandwidth.PerformClick();
                Ui.WaitFor(() => bandwidth.Text.EndsWith("MB/frame"));
                ScanBandwidthParameters result = fmc.LongRunningFMC.ScanBandwidthParameters.Result;
                Assert.Equal((result?.BitsPerScanPosition / 8e6)?.ToString("0.0") + " MB/frame", bandwidth.Text);
                Assert.Equal(fmc.TXElementIndices.Count() * fmc.RXElementIndices.Count(), result.NumAscans);

                Ui.Field<ToolStripItem>(form, "cmdDisplayQualityMap").PerformClick();
                Assert.Contains(fmc.LongRunningFMC.NumericalApertureImage.Graphic, _app.View.CadSurface.RenderSurface.Layers.SystemLayer);
                var picture = (System.Drawing.Bitmap)((MiraRa.esgImage2)fmc.LongRunningFMC.NumericalApertureImage.TaskWrapper.RunAsync().Task.Result).Image.Image;
                Assert.True(Ui.Colours(picture) > 10);
                form.Hide();
            });
        }

        // The high-temperature wedge behind its gate (the window made as
        // Controller.AttachHighTempWedge makes it once the gate passes): the wedge picked in the
        // probe form gets its catalog temperature map; Calculate Correction's corrected beams of
        // the beamset leave the wedge away from the normal straight ones, much farther with the
        // piece at 300 °C than at the start's 50 °C; a catalog row is found for any air and piece
        // temperature.
        [Fact]
        public void HighTempWedgeCorrectsTheBeamsForAHotPiece()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.AddBeamset(probe, BeamsetTypes.Linear);
                probe.ShowProbeProperties(System.Drawing.Point.Empty);
                var probeForm = Ui.Field<PAProbePropertiesForm>(probe, "_propertiesForm");
                Ui.Dialogs(() => Ui.Call(probeForm, "cmdImportWedge_Click"), f => Ui.Call(Ui.Field<FlowLayoutPanel>(f, "flowList").Controls
                    .OfType<Misc_Forms.WedgePickerPreview>().Single(p => p._dr["PartNo"].Equals("PW16-N55S-HT")), "OnClick", EventArgs.Empty));
                probeForm.Hide();
                using (var form = new Modules.HighTemp.frmHighTempWedge())
                {
                    form.Probe = probe;
                    form.Show(_app.View);
                    Func<double[]> exitShifts = () =>
                    {
                        Ui.Dialogs(Ui.Field<ToolStripButton>(form, "cmrCalculateCorrection").PerformClick);
                        var beams = Ui.Field<MiraRa.esgLayer>(form, "layerBeam");
                        return beams.OfType<MiraRa.esgLine>().Where(g => g.Tag == "NORMAL_BEAM").Zip(beams.OfType<MiraRa.esgPolyline>().Where(g => g.Tag == "CORRECTED_BEAM"),
                            (normal, corrected) => MiraRa.esgMath.Distance(normal.End, corrected.Points.Last())).ToArray();
                    };
                    double[] warm = exitShifts();
                    Ui.Slide(form, "valTempPiece", 300);
                    double[] hot = exitShifts();
                    Assert.Equal(2, hot.Length);
                    Assert.All(hot.Zip(warm, (h, w) => (h, w)), shift => Assert.True(shift.w > 0 && shift.h > 2 * shift.w));

                    // A catalog whose nearest air (50) and nearest piece (100) temperatures sit in
                    // different rows still loads a map (nothing was loaded).
                    Action<string> catalog = sql =>
                    {
                        GC.Collect(); GC.WaitForPendingFinalizers(); // the lookups' undisposed readers let go of the file
                        using (var con = Controller.GetHighTempCatalogConnection())
                            new System.Data.SQLite.SQLiteCommand(sql, con).ExecuteNonQuery();
                    };
                    catalog("insert into HighTempCells select PartNo, 50, TempPiece, CellData from HighTempCells where TempPiece=300");
                    try
                    {
                        Ui.Slide(form, "valTempPiece", 110);
                        Ui.Slide(form, "valTempAir", 45);
                        Assert.Equal(45, probe.Wedge.HighTempWedgeObject.HighTempProperties.AirTemperature);
                    }
                    finally { catalog("delete from HighTempCells where TempAir=50"); }
                }
            });
        }

        // The add-on modules without a key: the add-on manager shows no key and no active
        // module; the A-scan form, the high-temperature wedge and the zonal calibration block
        // designer are refused; a saved zonal beamset is dropped when the workspace loads.
        [Fact]
        public void ModuleJobsAreRefusedWithoutKey()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.AddBeamset(probe, BeamsetTypes.Linear);

                string keyShown = null;
                bool anyActive = true;
                Assert.Contains(Ui.Dialogs(() => _app.View.ShowAddonManager(), f =>
                {
                    if (f is Misc_Forms.frmAddOnManager)
                    {
                        keyShown = Ui.Field<ToolStripStatusLabel>(f, "txtSerial").Text;
                        anyActive = new[] { "addOnZonal", "addOnCalBlock", "addOnHighTemp", "addOnAScan" }
                            .Any(n => Ui.Field<Misc_Forms.AddOnStatus>(f, n).IsActive);
                    }
                    f.Close();
                }), f => f is Misc_Forms.frmAddOnManager);
                Assert.True(string.IsNullOrEmpty(keyShown));
                Assert.False(anyActive);

                AScan.frmAScan ascan = null;
                Assert.Contains(Ui.Dialogs(() => ascan = Controller.GetAScanForm()), f => f is Misc_Forms.frmAddOnManager);
                Assert.Null(ascan);
                Assert.Contains(Ui.Dialogs(() => Controller.AttachHighTempWedge(probe)), f => f is Misc_Forms.frmAddOnManager);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Modules.HighTemp.frmHighTempWedge);
                Assert.Contains(Ui.Dialogs(() => Controller.ShowZonalCalBlockDesigner()), f => f is CalBlock.frmCalBlockModuleMessage);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is CalBlock.frmZonalCalBlockDesigner && f.Visible);

                var doc = new XmlDocument();
                doc.LoadXml(_app.View.WorkspaceXML);
                ((XmlElement)doc.SelectSingleNode("//Probe/Beamset")).SetAttribute("BeamsetType", "utBeamsetZonal");
                _app.View.WorkspaceXML = doc.OuterXml;
                Assert.Empty(Controller.Document.PAProbes.Single().Beamsets);
            });
        }
    }
}
