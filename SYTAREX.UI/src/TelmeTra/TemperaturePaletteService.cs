/*
 * Keeps one process-wide ESPalette in static state and maps values to colors through it. The
 * palette is created lazily from ESPalette.StandardPalette on the first read. Assigning a new
 * palette sets the public changed flag, which nothing here resets.
 */
using System.Drawing;

namespace TelmeTra
{
    public class TemperaturePaletteService
    {
        protected static ESPalette _palette;
        public static bool changed = false;

        public static ESPalette Palette
        {
            get
            {
                if (_palette == null)
                {
                    _palette = ESPalette.StandardPalette();
                }
                return _palette;
            }
            set
            {
                _palette = value;
                Changed();
            }
        }
        public static float MaxValue
        {
            get { return Palette.MaxValue; }
            // MinValue and MaxValue pass straight through to the current palette object and do not
            // set changed.
            set { Palette.MaxValue = value; }
        }

        public static float MinValue
        {
            get { return Palette.MinValue; }
            set { Palette.MinValue = value; }
        }

        public static Color ValueColor(float Value)
        {
            return Palette.ValueColor(Value);
        }
        public static Color ValueColorAlpha(int alpha,float Value)
        {
            // The given alpha replaces the palette color's own alpha: 0 is fully transparent and
            // 255 is opaque.
            return Color.FromArgb(alpha, Palette.ValueColor(Value));
        }


        public static void Changed()
        {
            changed = true;
        }
    }
}
