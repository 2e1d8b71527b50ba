using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiraRa;
using Xunit;
using ZennoRia.Modules.Visualizations;
using ZennoRia.PA;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia.Tests
{
    [Collection("Main window")]
    public class VisualizationJobTests
    {
        private readonly MainWindowFixture _app;
        public VisualizationJobTests(MainWindowFixture app) { _app = app; }

        /// <summary>
        /// How many colours the pressure map shows once it is drawn, the only one over the piece.
        /// </summary>
        private static int MapColours(PressureMap map)
        {
            Ui.WaitFor(() => Ui.Field<List<esgGraphic>>(map, "_shown").Any());
            return Ui.Colours((Bitmap)Controller.View.CadSurface.Layers.OverlayLayer.OfType<InterpolationGridGraphic>().Single().Image.Image);
        }

        // The Pressure Map buttons of the Single beamset form and of the UT probe form
        // draw a coloured field over the piece (the computed values were not the ones drawn, and
        // the map was one black rectangle); the second map takes the place of the first.
        [Fact]
        public void PressureMapIsDrawnInColour()
        {
            _app.Run(() =>
            {
                PABeamset single = Ui.AddBeamset(Ui.NewWorkspaceWithPAProbe(_app.View), BeamsetTypes.Single);
                single.ShowProperties();
                Form form = Ui.Field<Form>(single, "_formProperties");
                Ui.Call(form, "cmdShowPressureMap_Click");
                Assert.True(MapColours(Ui.Field<PressureMap>(single, "_pressureMap")) > 10);
                form.Hide();

                var ut = (UTProbe)_app.View.AddProbe(ProbeTypes.UT);
                ut.ShowProbeProperties(Point.Empty);
                form = Ui.Field<Form>(ut, "_propertiesForm");
                Ui.Call(form, "cmdPressureMap_Click");
                PressureMap map = Ui.Field<PressureMap>(ut, "_pressureMap");
                Assert.True(MapColours(map) > 10);
                form.Hide();
                // The pressure is the same at an angle on either side of the beam axis.
                Func<double, double> at = angle => (double)Ui.Call(map, "PolarBeamPressure", 5.0, angle, 5.9, 2.25, 24.5, 1.0);
                Assert.Equal(at(0.6), at(-0.6), 9);
            });
        }

        // The Single beamset's wave visualization (as its button does once the A-scan
        // module is there) goes to the toolbar's animation control; Play moves the wave through
        // its frames in a few seconds (it played one frame a second) and Pause stops it.
        [Fact]
        public void WaveAnimationPlaysAndPauses()
        {
            _app.Run(() =>
            {
                PABeamset single = Ui.AddBeamset(Ui.NewWorkspaceWithPAProbe(_app.View), BeamsetTypes.Single);
                single.ShowWaveVisualization = true;
                single.RequestWaveVisualization();
                Controller.RequestRender();
                AnimationControl control = Controller._AnimationControl;
                Ui.WaitFor(() => control.AnimatedObject == Ui.Field<WaveAnimation>(single, "_waveVisualization"));
                TrackBar position = Ui.Field<TrackBar>(control, "trkPosition");

                Ui.Call(_app.View, "cmdAnimation_ButtonClick");
                Ui.WaitFor(() => false, 1);
                Assert.True(position.Value >= 10);

                Ui.Call(_app.View, "cmdAnimation_ButtonClick");
                int paused = position.Value;
                Ui.WaitFor(() => false, 0.5);
                Assert.False(control.Playing);
                Assert.Equal(paused, position.Value);
            });
        }
    }
}
