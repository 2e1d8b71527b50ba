using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelmeTra;
using Xunit;
using ZennoRia.AScan;
using ZennoRia.PA;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia.Tests
{
    /// <summary>
    /// The A-scan simulator, behind the A-scan module gate: the window is made as
    /// Controller.GetAScanForm makes it once the gate passes, and handed on as the caller does.
    /// </summary>
    [Collection("Main window")]
    public class AScanJobTests
    {
        private readonly MainWindowFixture _app;
        public AScanJobTests(MainWindowFixture app) { _app = app; }

        /// <summary>The largest sample of the traces the window's chart shows once its simulation is in.</summary>
        private static float Peak(frmAScan form)
        {
            var chart = Ui.Field<AScanVisualizer>(form, "chart");
            Ui.WaitFor(() => Ui.Field<Dictionary<AScanData, Color>>(chart, "_traces").Count > 0);
            return Ui.Field<Dictionary<AScanData, Color>>(chart, "_traces").Keys.SelectMany(t => t.Samples).DefaultIfEmpty(0f).Max();
        }

        // The linear beamset form's "A-Scan Simulator" button simulates the beamset's scan and
        // shows it in the window; beams steered to 0° in compression get the back-wall echo.
        [Fact]
        public void AScanWindowShowsALinearBeamsetsEcho()
        {
            _app.Run(() =>
            {
                PAProbe probe = Ui.NewWorkspaceWithPAProbe(_app.View);
                Ui.Panel(_app.View, probe).AddBeamset(BeamsetTypes.Linear);
                var linear = (PABeamsetLinear)probe.Beamsets[0];
                linear.RefractedAngle = 0;
                linear.VelocityMode = MiraRa.VelocityModes.Compression;
                Controller.RequestRender();
                using (var form = new frmAScan())
                {
                    linear.LoadNDTDataSimulation();
                    typeof(PABeamset).GetField("AscanForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(linear, form);
                    linear.ShowNDTAscans();
                    Assert.True(Peak(form) > 0);
                }
            });
        }

        // A wedge's reflection and transmission factors into steel at normal incidence, shear and
        // compression, are those of an angle just off it (the cotangents of 0 made all four NaN).
        [Fact]
        public void WedgeFactorsAtNormalIncidenceAreThoseJustOffIt()
        {
            foreach (bool compression in new[] { false, true })
            {
                Func<double, double[]> factors = a =>
                {
                    var r = ZennoRia.Modules.AScan.Helpers.CalculateReflectionCoefficient("Wedge", compression, a, 1.16f, 2.33f, 1.18f, 3.24f, 5.89f, 7.85f);
                    return new[] { r.ReflectedLongitudinalFactor, r.ReflectedTransverseFactor, r.TransmittedLongitudinalFactor, r.TransmittedTransverseFactor };
                };
                double[] atZero = factors(0), nearZero = factors(1e-4);
                for (int i = 0; i < 4; i++) Assert.Equal(nearZero[i], atZero[i], 5);
            }
        }

        // The UT probe form's A-scan button hands the window to the probe; the next drawing
        // simulates the probe's beam. A straight compression probe (no wedge angle) gets the
        // back-wall echo, which the window shows after the wedge both ways and the plate's
        // thickness both ways at its compression velocity (one sample per ns), also when the time
        // base ends a fraction of a microsecond after it.
        [Fact]
        public void AScanWindowShowsAUTProbesEcho()
        {
            _app.Run(() =>
            {
                Controller.Document.Changed = false;
                _app.View.WorkspaceNew();
                var probe = (UTProbe)_app.View.AddProbe(ProbeTypes.UT);
                probe.Wedge.Angle = 0;
                probe.VelocityMode = MiraRa.VelocityModes.Compression;
                using (var form = new frmAScan())
                {
                    probe.AddAscanForm(form);
                    Controller.RequestRender();
                    Assert.True(Peak(form) > 0);
                    var samples = Ui.Field<Dictionary<AScanData, Color>>(Ui.Field<AScanVisualizer>(form, "chart"), "_traces").Keys.Single().Samples;
                    var piece = Controller.Document.SubjectPiece;
                    double echo_us = 2 * probe.GetAScanSimulationContext().OneWayTimeInWedge_us + 2.0 * piece.Thickness / piece.VelocityLong;
                    Assert.Equal(echo_us, Array.IndexOf(samples, samples.Max()) / 1000.0, 1);

                    // A time base just past the echo (a fractional one) keeps the echo on the trace.
                    Ui.Slide(form, "spinTimeBase", (float)Math.Ceiling(echo_us * 10 + 1) / 10);
                    Controller.RequestRender();
                    Ui.WaitFor(() => Ui.Field<Dictionary<AScanData, Color>>(Ui.Field<AScanVisualizer>(form, "chart"), "_traces").Keys.Single().Samples != samples);
                    samples = Ui.Field<Dictionary<AScanData, Color>>(Ui.Field<AScanVisualizer>(form, "chart"), "_traces").Keys.Single().Samples;
                    Assert.Equal(echo_us, Array.IndexOf(samples, samples.Max()) / 1000.0, 1);
                }
            });
        }
    }
}
