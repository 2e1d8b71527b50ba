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
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray;

namespace ZennoRia.Tests
{
    /// <summary>
    /// One main window for the job tests, started the way Main starts it and run on its own UI
    /// thread: each test runs its body on that thread (Run), so the program's modal dialogs nest
    /// in the same message loop as the window.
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
                    _frm.Shown += (s, e) => { StopKeyPoll(_frm.View); _ready.Set(); };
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

        /// <summary>
        /// The key poll's blacklist check fails here (no certificate) and shows the error dialog on
        /// its next tick, in the middle of the dialogs a test answers: the poll is stopped once the
        /// window is up. The window stays locked; nothing is unlocked.
        /// </summary>
        public static void StopKeyPoll(BeamToolView view)
        {
            var timer = (System.Windows.Forms.Timer)typeof(BeamToolView).GetField("timerHASPCheck", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
            timer.Enabled = false;
        }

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

        /// <summary>
        /// Calls a (private) handler or other member of a form or control by name, as its button
        /// or menu item does; a handler given no arguments gets (null, EventArgs.Empty).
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
        /// Runs an action and answers each modal window it opens (by default: closes it with
        /// Cancel); returns the windows that were opened.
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
            ((IButtonControl)dialog.AcceptButton).PerformClick();
        }

        /// <summary>A new workspace with one phased-array probe added as the toolbar does.</summary>
        public static PAProbe NewWorkspaceWithPAProbe(BeamToolView view)
        {
            Controller.Document.Changed = false;
            view.WorkspaceNew();
            // The option "open the parameter form of a new beamset" off: the tests open forms themselves.
            Field<frmOptions.OptionValues>(Controller.Options, "_values").AutoOpenNewBeamsetParameterForms = false;
            return (PAProbe)view.AddProbe(ProbeTypes.PA);
        }

        /// <summary>The probe's panel in the probe bar, whose beamset list adds beamsets.</summary>
        public static PAProbeEditSidePanel Panel(BeamToolView view, PAProbe probe) =>
            view.ProbeList.Controls.OfType<PAProbeEditSidePanel>().Single(p => p.Probe == probe);
    }

    [Collection("Main window")]
    public class BeamsetJobTests
    {
        private readonly MainWindowFixture _app;
        public BeamsetJobTests(MainWindowFixture app) { _app = app; }

        // Job 21 "Add beamset": a click on the add item of the panel's (empty) beamset list opens
        // the beamset gallery, whose Linear item adds a linear beamset; each type goes on the
        // probe with a label numbered within its type (two Reference beamsets once got the same
        // label); a zonal beamset needs the ZONAL module: without a key the module dialog shows
        // and nothing is added.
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

                foreach (BeamsetTypes type in new[] { BeamsetTypes.Sectorial, BeamsetTypes.Single,
                    BeamsetTypes.Spread, BeamsetTypes.FMC, BeamsetTypes.Reference, BeamsetTypes.Linear, BeamsetTypes.Reference })
                    panel.AddBeamset(type);

                Assert.Equal(new[] { "Linear Beamset 1", "Sectorial Beamset 1", "Single Beamset 1", "Spread Beamset 1",
                    "FMC Beamset 1", "Reference Beamset 1", "Linear Beamset 2", "Reference Beamset 2" },
                    probe.Beamsets.Select(b => b.Label));
                Assert.IsType<PABeamsetSectorial>(probe.Beamsets[1]);
                Assert.IsType<PABeamsetFMC>(probe.Beamsets[4]);

                List<Form> shown = Ui.Dialogs(() => panel.AddBeamset(BeamsetTypes.Zonal));
                Assert.Contains(shown, f => f is Misc_Forms.frmZonal);
                Assert.Equal(8, probe.Beamsets.Count);
                Assert.DoesNotContain(probe.Beamsets, b => b is PABeamsetZonal);
            });
        }

        // Job 22 "Edit beamset parameters": in the parameter form of each beamset type a moved
        // slider reaches the beamset and its beams are traced again with the new value (the
        // sliders bound by the Linear and FMC forms once changed nothing; Single, Sectorial,
        // Spread and Reference had a property grid that could not edit their fields); a beam
        // count whose apertures run past the array is refused and the beamset keeps its count.
        [Fact]
        public void MovingASliderInEachBeamsetFormRetracesItsBeams()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                PAProbeEditSidePanel panel = Ui.Panel(_app.View, probe);
                foreach (var (type, slider, value, field) in new (BeamsetTypes, string, float, Func<PABeam, double>)[] {
                    (BeamsetTypes.Single, "valRefractedAngle", 45, b => b.RefractedAngle),
                    (BeamsetTypes.Linear, "valRefractedAngle", 45, b => b.RefractedAngle),
                    (BeamsetTypes.Sectorial, "valAngleMin", 40, b => b.RefractedAngle),
                    (BeamsetTypes.Spread, "valAngleMin", 50, b => b.RefractedAngle),
                    (BeamsetTypes.Reference, "valRefractedAngle", 45, b => b.RefractedAngle),
                    (BeamsetTypes.FMC, "valTransducerTxStartElement", 3, b => b.ElementCenter) })
                {
                    panel.AddBeamset(type);
                    PABeamset beamset = probe.Beamsets.Last();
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
            });
        }

        // Job 21 on a Dual PA probe (dual-mode wedge): a Single beamset is taken (the single-beam
        // code receives on its transmit elements there) and so is a Linear one, whose parameter
        // form opens (its beam readout once threw for beams without a 3-D trace).
        [Fact]
        public void DualPAProbeTakesSingleAndLinearBeamsets()
        {
            _app.Run(() =>
            {
                Controller.Document.Changed = false;
                _app.View.WorkspaceNew();
                Ui.Field<frmOptions.OptionValues>(Controller.Options, "_values").AutoOpenNewBeamsetParameterForms = false;
                var probe = (PAProbe)_app.View.AddProbe(ProbeTypes.DUALPA);
                PAProbeEditSidePanel panel = Ui.Panel(_app.View, probe);

                Assert.Empty(Ui.Dialogs(() => panel.AddBeamset(BeamsetTypes.Single)));
                panel.AddBeamset(BeamsetTypes.Linear);
                Assert.True(probe.DualModeWedge);
                Assert.Equal(new[] { "Single Beamset 1", "Linear Beamset 1" }, probe.Beamsets.Select(b => b.Label));

                Assert.Empty(Ui.Dialogs(() => { probe.Beamsets[1].ShowProperties(); Application.DoEvents(); }));
                Assert.True(Ui.Field<Form>(probe.Beamsets[1], "_formProperties").Visible);
            });
        }

        // Job 23 "Show/hide all beams": the probe tools items set every beamset of the probe
        // hidden or shown, and the drawing loses or regains their beams.
        [Fact]
        public void HideAndShowAllBeamsOfAProbe()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                PAProbeEditSidePanel panel = Ui.Panel(_app.View, probe);
                panel.AddBeamset(BeamsetTypes.Linear);
                panel.AddBeamset(BeamsetTypes.Sectorial);

                Ui.Call(panel, "mnuHideAllBeams");
                Assert.All(probe.Beamsets, b => Assert.False(b.DisplayOnDrawing));
                Ui.Call(panel, "mnuShowAllBeams");
                Assert.All(probe.Beamsets, b => Assert.True(b.DisplayOnDrawing));
            });
        }

        // Job 30 "Import NDT data": a scan archive (.asa) is read only in its version 4 layout;
        // an older archive, or a file of a kind not offered, gives no scan, and the beamset keeps
        // no data. An archive SaveASA writes of the beamset's own scan (an echo per beam, gain
        // records, no scan gain) is imported through the file dialog and its image is drawn.
        [Fact]
        public void OnlyVersion4ScanArchivesAreImported()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ZennoRiaAsa" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string asa = Path.Combine(dir, "old.asa");
                using (var zip = System.IO.Compression.ZipFile.Open(asa, System.IO.Compression.ZipArchiveMode.Create))
                using (var w = new StreamWriter(zip.CreateEntry("Version.txt").Open()))
                    w.Write("3");
                string other = Path.Combine(dir, "scan.txt");
                File.WriteAllText(other, "1,2,3");
                string v4 = Path.Combine(dir, "scan.asa");

                _app.Run(() =>
                {
                    PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                    Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);
                    PABeamset linear = probe.Beamsets[0];
                    Assert.Empty(Modules.NDTDataImport.NDTDataImportHelper.LoadScans(asa, linear));
                    Assert.Empty(Modules.NDTDataImport.NDTDataImportHelper.LoadScans(other, linear));
                    Assert.False(linear.NDTImport.HasData);

                    var render = linear.GetCurrRenderResult();
                    var scan = Modules.AScan.AScanSimHelpers.MakeScanParams(render, render.Beams, Modules.AScan.AScanSimHelpers.AScanSimSamplingFreq_hz, 2000);
                    float[][][] echoes = { scan.Beams.Select(b => Enumerable.Range(0, 2000).Select(i => i >= 1000 && i < 1020 ? 1f : 0f).ToArray()).ToArray() };
                    AssistedAnalysis.OpenLoadSave.SaveASA(v4, new[] { new AssistedAnalysis.BasicPAScanData(scan, echoes, 0, 100, "") });
                    Ui.Dialogs(linear.LoadNDTData, f => Ui.TypeFileName(f, v4));
                    Assert.True(linear.NDTImport.HasData);
                    var image = linear.LongRunningPA.RenderNDTData.TaskWrapper.RunAsync().Task.Result;
                    Assert.True(image.Image.Image.Width > 1);
                });
            }
            finally { Directory.Delete(dir, true); }
        }

        // Jobs 25, 29, 31, 34, 37 behind the licence modules: with no key the add-on manager
        // shows no key and no active module; the A-scan form, the high-temperature wedge and the
        // zonal calibration block designer are refused (add-on manager or module message) and
        // nothing opens; a workspace holding a zonal beamset loads without it.
        [Fact]
        public void ModuleJobsAreRefusedWithoutKey()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);

                Controller.RefreshActiveSoftwareFeatures();
                Assert.False(Controller.MODULE_Zonal || Controller.MODULE_AScan || Controller.MODULE_HighTemp || Controller.MODULE_ZonalCalBlock);

                string keyShown = null;
                bool anyActive = true;
                List<Form> shown = Ui.Dialogs(() => _app.View.ShowAddonManager(), f =>
                {
                    if (f is Misc_Forms.frmAddOnManager)
                    {
                        keyShown = Ui.Field<ToolStripStatusLabel>(f, "txtSerial").Text;
                        anyActive = new[] { "addOnZonal", "addOnCalBlock", "addOnHighTemp", "addOnAScan" }
                            .Any(n => Ui.Field<Misc_Forms.AddOnStatus>(f, n).IsActive);
                    }
                    f.Close();
                });
                Assert.Contains(shown, f => f is Misc_Forms.frmAddOnManager);
                Assert.True(string.IsNullOrEmpty(keyShown));
                Assert.False(anyActive);

                AScan.frmAScan ascan = null;
                shown = Ui.Dialogs(() => ascan = Controller.GetAScanForm());
                Assert.Null(ascan);
                Assert.Contains(shown, f => f is Misc_Forms.frmAddOnManager);

                shown = Ui.Dialogs(() => Controller.AttachHighTempWedge(probe));
                Assert.Contains(shown, f => f is Misc_Forms.frmAddOnManager);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Modules.HighTemp.frmHighTempWedge);

                shown = Ui.Dialogs(() => Controller.ShowZonalCalBlockDesigner());
                Assert.Contains(shown, f => f is CalBlock.frmCalBlockModuleMessage);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is CalBlock.frmZonalCalBlockDesigner && f.Visible);

                // A saved zonal beamset (as a licensed copy writes it) is dropped on load.
                var doc = new XmlDocument();
                doc.LoadXml(_app.View.WorkspaceXML);
                XmlElement bsNode = (XmlElement)doc.SelectSingleNode("//Probe/Beamset");
                bsNode.SetAttribute("BeamsetType", "utBeamsetZonal");
                _app.View.WorkspaceXML = doc.OuterXml;
                Assert.Empty(Controller.Document.PAProbes.Single().Beamsets);
            });
        }
    }
}
