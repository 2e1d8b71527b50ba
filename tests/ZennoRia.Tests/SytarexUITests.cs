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

        // An ImageBox's toolbar has a (white) background while ShowToolbarBackground is set and
        // is transparent while it is cleared (the setter had them the other way round, so setting
        // it read back false).
        [Fact]
        public void ImageBoxToolbarBackgroundFollowsItsSetting()
        {
            using (var box = new SYTAREX.UI.Misc.ImageBox())
            {
                var toolbar = Ui.Field<System.Windows.Forms.ToolStrip>(box, "Toolbar");
                box.ShowToolbarBackground = true;
                Assert.Equal((true, System.Drawing.Color.White), (box.ShowToolbarBackground, toolbar.BackColor));
                box.ShowToolbarBackground = false;
                Assert.Equal((false, System.Drawing.Color.Transparent), (box.ShowToolbarBackground, toolbar.BackColor));
            }
        }

        // A click on a read-only picker inside a popup opens nothing and leaves the popup free
        // to close (the hold on the parent popup was taken before the read-only return and never
        // released, so that popup stayed open for good).
        [Fact]
        public void ReadOnlyPickerInAPopupLetsThePopupClose()
        {
            var content = new System.Windows.Forms.Panel();
            var picker = new SYTAREX.UI.Misc.NullableCalendar.NullableDatePicker { ReadOnly = true };
            content.Controls.Add(picker);
            using (var popup = new SYTAREX.UI.Popups.Popup(content))
            {
                popup.Show(new System.Drawing.Point(0, 0));
                Ui.Call(picker, "OnClick", System.EventArgs.Empty);
                popup.Close();
                Assert.False(popup.Visible);
            }
        }

        // A BorderControl (internal) that is already sized takes a new border width at once:
        // the wrapped control moves in to the new band (assigning the unchanged Size raised no
        // resize, so it kept the old bounds).
        [Fact]
        public void BorderControlTakesANewBorderWidthAtOnce()
        {
            var child = new System.Windows.Forms.Panel();
            var border = (System.Windows.Forms.Control)System.Activator.CreateInstance(typeof(SpinSlider).Assembly.GetType("SYTAREX.UI.BorderControl"), child);
            border.Size = new System.Drawing.Size(200, 100);
            border.GetType().GetProperty("BorderWidth").SetValue(border, 10);
            Assert.Equal(new System.Drawing.Rectangle(10, 10, 180, 80), child.Bounds);
        }
    }
}
