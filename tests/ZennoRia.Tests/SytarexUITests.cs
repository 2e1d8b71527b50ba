using System.Windows.Forms;
using SYTAREX.UI.Graphite;
using Xunit;

namespace ZennoRia.Tests
{
    public class SytarexUITests
    {
        private class KeyedSlider : SpinSlider
        {
            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        // The editors fill their sliders from the model unguarded and save every slider back in
        // Changed: only a user edit raises Changed, after the Validate veto; code setting the
        // value never does (it did).
        [Fact]
        public void SpinSliderRaisesChangedForUserEditsOnly()
        {
            var slider = new KeyedSlider { Increment = 0.5f };
            int changed = 0;
            slider.Changed += (o, e) => changed++;

            slider.Value = 12f;
            Assert.Equal(0, changed);
            slider.Press(Keys.Up);
            Assert.Equal(12.5f, slider.Value, 3);
            Assert.Equal(1, changed);

            slider.Validate += (o, args) => args.Cancel = args.NewValue > 12.5f;
            slider.Press(Keys.Up);
            Assert.Equal(12.5f, slider.Value, 3);
            Assert.Equal(1, changed);
        }
    }
}
