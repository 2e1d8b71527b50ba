using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using sytarexSoftLicense;

namespace ZennoRia
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			using (frmApplication frm = CreateMainWindow(args, Application.StartupPath, Application.ExecutablePath))
				Application.Run(frm);
		}

		/// <summary>
		/// Sets up what BeamToolView.LoadAsControl sets for a hosted view (culture, product
		/// information, paths, the string table), counts the start, and makes the main window with
		/// the command line handed to its view: a workspace named first on it is opened at start.
		/// An exception that escapes a handler goes to the program's error dialog, and the update
		/// check runs once after start.
		/// </summary>
		internal static frmApplication CreateMainWindow(string[] args, string startupPath, string executablePath)
		{
			// Number parsing and formatting stay en-US whatever the machine's culture.
			Application.CurrentCulture = new CultureInfo("en-US", true);
			Assembly a = typeof(Program).Assembly;
			sytarexRegistry.ProductName = a.GetProductName();
			sytarexRegistry.CompanyName = a.GetCompanyName();
			sytarexRegistry.ProductVersion = a.GetProductVersion();
			sytarexRegistry.StartupPath = startupPath;
			sytarexRegistry.ExecutablePath = executablePath;
			string locPath = Path.Combine(startupPath, "BeamTool.xmloc");
			StaticLocalization.LoadLocale(locPath, sytarexRegistry.AppSetting.Load("Locale", "English", ""));
			sytarexRegistry.AppSetting.SaveInt("TimesLaunched", Controller.TimesLaunched + 1);
			// One handler however often a window is made.
			Application.ThreadException -= OnThreadException;
			Application.ThreadException += OnThreadException;

			frmApplication frm = new frmApplication();
			frm.View.ProgramArgs = args;
			// The first argument, when it is not an option, names the workspace to open.
			if (args.Length > 0 && !args[0].StartsWith("-"))
				frm.View.StartupWorkspace = Path.GetFullPath(args[0]);
			frm.timerAutoUpdateCheck.Enabled = true;
			return frm;
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Controller.HandleException("", e.Exception, true);
		}

		/// <summary>
		/// The soft licence of the ZONAL add-on; like Controller.GetLicenseManager, with no trial.
		/// </summary>
		public static SoftLicense GetZonalLicenseManager()
		{
			SoftLicense SL = new SoftLicense("BeamToolZONAL", "EFID_PLACEHOLDER");
			SL.ProductName = "BeamToolZONAL";
			SL.AllowTrial = false;
			return SL;
		}
	}
}
