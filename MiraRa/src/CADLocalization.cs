/*
 * Provides one lazily built, shared localization service and two helpers that pass WinForms
 * controls or component containers to it. The service loads its locale file once, on first access
 * to Service. Both helper methods go through that property, so calling either one is enough to
 * trigger loading.
 */
using System.Windows.Forms;
using System.ComponentModel;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.IO;

namespace MiraRa
{
    internal static class CADLocalization
    {
        /// <summary>
        /// Stays null until Service is first read and then holds the one instance for the process,
        /// so the locale file is loaded only once.
        /// </summary>
        private static sytarexLocalization srvLocale;
        /// <summary>
        /// Built once on first access. A ZenroTix.xmloc file under the startup path is preferred
        /// over the embedded resource, and the locale setting defaults to "English".
        /// </summary>
        public static sytarexLocalization Service
        {
            get
            {
                if (srvLocale==null)
                {
                    srvLocale = new sytarexLocalization();
                    string path = sytarexRegistry.StartupPath + @"\ZenroTix.xmloc";

                    if (File.Exists(path))
                    {
                        // LoadLocale is handed a file path here, while the fallback below hands
                        // LoadLocaleXML the embedded resource content; both get the same locale
                        // name.
                        srvLocale.LoadLocale(path, sytarexRegistry.AppSetting.Load("Locale", "English"));

                    }
                    else
                    {
                        srvLocale.LoadLocaleXML(Properties.Resources.Localization, sytarexRegistry.AppSetting.Load("Locale", "English"));
                    }
                }
                return srvLocale;
            }
        }

        /// <summary>
        /// toolTipProvider is passed through unchanged and may be null.
        /// </summary>
        public static void LocalizeControls(Control parent, object toolTipProvider = null)
        {
            Service.LocalizeControls(parent,toolTipProvider);            
        }

        public static void LocalizeComponents(IContainer parent)
        {
            Service.LocalizeComponents(parent);
        }
    }
}
