using SYTAREX.Services;

namespace ZennoRia
{
	internal static partial class Controller
	{
		/// <summary>
		/// How many times the program has been started; Program.Main counts each start in the app
		/// settings. A hosted view, which no Main counts, sees 0.
		/// </summary>
		public static int TimesLaunched
		{
			get { return sytarexRegistry.AppSetting.LoadInt("TimesLaunched", 0); }
		}
	}
}
