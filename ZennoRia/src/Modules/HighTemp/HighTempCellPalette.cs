/*
 * Sets the shared temperature palette to a 256-step light blue to red ramp covering 30 to 350.
 */
using System.Drawing;

using TelmeTra;

namespace ZennoRia.Modules.HighTemp
{
	class HighTempCellPalette : TemperaturePaletteService
	{
		public HighTempCellPalette()
		{
			Init();
		}

		public static void Init()
		{
			Palette.RenderLinearPalette(Color.LightBlue, Color.Red, 256);
			MaxValue = 350f;
			MinValue = 30f;
		}

		
	}
}
