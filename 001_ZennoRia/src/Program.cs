using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using sytarexSoftLicense;

namespace ZennoRia
{
	static class Program
	{
		/// <summary>
		/// Sets up what BeamToolView.LoadAsControl sets for a hosted view, hands the command line to
		/// the view (a workspace file named on it is opened at start) and runs the main window.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Number parsing and formatting stay en-US whatever the machine's culture.
			Application.CurrentCulture = new CultureInfo("en-US", true);
			Assembly a = typeof(Program).Assembly;
			sytarexRegistry.ProductName = a.GetProductName();
			sytarexRegistry.CompanyName = a.GetCompanyName();
			sytarexRegistry.ProductVersion = a.GetProductVersion();
			sytarexRegistry.StartupPath = Application.StartupPath;
			sytarexRegistry.ExecutablePath = Application.ExecutablePath;
			string locPath = Path.Combine(Application.StartupPath, "BeamTool.xmloc");
			StaticLocalization.LoadLocale(locPath, sytarexRegistry.AppSetting.Load("Locale", "English", ""));
			sytarexRegistry.AppSetting.SaveInt("TimesLaunched", Controller.TimesLaunched + 1);

			using (frmApplication frm = new frmApplication())
			{
				frm.View.ProgramArgs = args;
				// The first argument, when it is not an option, names the workspace to open.
				if (args.Length > 0 && !args[0].StartsWith("-"))
					frm.View.StartupWorkspace = Path.GetFullPath(args[0]);
				Application.Run(frm);
			}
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
