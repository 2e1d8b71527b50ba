using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Services;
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
                int changed = 0;
                slider.Changed += (o, e) => changed++;

                slider.Value = 50.8f;
                Assert.Equal(1, changed);
                Assert.Equal(50.8f, slider.ScaleValue, 3);
                Assert.Equal("mm", slider.DisplayUnit);
                Assert.Equal(2f, slider.ValueIN, 4);
                Assert.Equal(5.08f, slider.ValueCM, 4);

                StaticLocalization.UnitSystem = UnitsSystems.Imperial;
                slider.UpdateUnitState();
                Assert.Equal("in", slider.DisplayUnit);
                Assert.Equal(2f, slider.ScaleValue, 4);
                // A value typed in the display unit is stored in mm.
                slider.ScaleValue = 1f;
                Assert.Equal(25.4f, slider.Value, 3);
                Assert.Equal(2, changed);

                // Temperatures are stored in °C and shown in °F; modes without a unit rule show
                // the stored value with the designer's label.
                var temperature = new SpinSlider { UnitMode = UnitModes.Temperature, Value = 100f };
                Assert.Equal(212f, temperature.ScaleValue, 3);
                var angle = new SpinSlider { UnitMode = UnitModes.Angle, UnitLabel = "°", Value = 45f };
                Assert.Equal(45f, angle.ScaleValue, 3);
                Assert.Equal("°", angle.DisplayUnit);
                // Setting the same value again is not a change.
                slider.Value = 25.4f;
                Assert.Equal(2, changed);
            }
            finally
            {
                StaticLocalization.UnitSystem = saved;
            }
        }
    }
}
