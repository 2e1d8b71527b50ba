using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
using System.Windows.Forms;
using Xunit;

namespace ZennoRia.Tests
{
    public class SytarexUITests
    {
        // Every dimension box of the piece, probe and beamset editors is a SpinSlider: the model
        // value stays in mm while the box shows and takes inches once the program switches to
        // imperial units (UpdateReadoutUnits calls UpdateUnitState on every slider).
        [Fact]
        public void SpinSliderKeepsMillimetresAndShowsTheProgramsUnitSystem()
        {
            UnitsSystems saved = StaticLocalization.UnitSystem;
            try
            {
                StaticLocalization.UnitSystem = UnitsSystems.Metric;
                var slider = new SpinSlider { UnitMode = UnitModes.Length, UnitLabel = "mm", Format = "0.00" };

                slider.Value = 50.8f;
                Assert.Equal(50.8f, slider.ScaleValue, 3);

                StaticLocalization.UnitSystem = UnitsSystems.Imperial;
                slider.UpdateUnitState();
                Assert.Equal(2f, slider.ScaleValue, 4);
                // A value typed in the display unit is stored in mm.
                slider.ScaleValue = 1f;
                Assert.Equal(25.4f, slider.Value, 3);

                // Temperatures are stored in °C and shown in °F; angles are shown as stored.
                var temperature = new SpinSlider { UnitMode = UnitModes.Temperature, Value = 100f };
                Assert.Equal(212f, temperature.ScaleValue, 3);
                var angle = new SpinSlider { UnitMode = UnitModes.Angle, UnitLabel = "°", Value = 45f };
                Assert.Equal(45f, angle.ScaleValue, 3);
            }
            finally
            {
                StaticLocalization.UnitSystem = saved;
            }
        }

        private class KeyedSlider : SpinSlider
        {
            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        // The beamset, probe, piece and defect editors fill their sliders from the model without
        // a guard, and their Changed handlers save every slider back: only a user edit (typed,
        // spun, dragged) raises Changed, after the Validate veto; a value set from code never does.
        [Fact]
        public void SpinSliderRaisesChangedForUserEditsOnly()
        {
            var slider = new KeyedSlider { Increment = 0.5f };
            int changed = 0;
            slider.Changed += (o, e) => changed++;

            slider.Value = 10f;
            slider.ScaleValue = 12f;
            Assert.Equal(0, changed);

            slider.Press(Keys.Up);
            Assert.Equal(12.5f, slider.Value, 3);
            Assert.Equal(1, changed);

            // A vetoed edit goes back and raises nothing.
            slider.Validate += (o, args) => args.Cancel = args.NewValue > 12.5f;
            slider.Press(Keys.Up);
            Assert.Equal(12.5f, slider.Value, 3);
            Assert.Equal(1, changed);
        }
    }
}
