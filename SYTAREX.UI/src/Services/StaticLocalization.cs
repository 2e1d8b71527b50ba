using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.Services;

namespace SYTAREX.UI.Services
{
    /// <summary>
    /// The program's one string table and display settings, shared by every form. Until a
    /// locale is loaded, "$ID fallback" texts resolve to their fallback part.
    /// </summary>
    public static class StaticLocalization
    {
        private static sytarexLocalization _localization = new sytarexLocalization();
        private static int _extraDecimalPoints = 0;

        /// <summary>
        /// Display system for values that have a metric and an imperial form.
        /// </summary>
        public static UnitsSystems UnitSystem { get; set; } = UnitsSystems.Metric;

        /// <summary>
        /// Digits shown beyond each format's own decimals; negative counts read as 0.
        /// </summary>
        public static int ExtraDecimalPoints
        {
            get { return _extraDecimalPoints; }
            set { _extraDecimalPoints = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// One optional digit per extra decimal point, to append to a "0.##" style format.
        /// </summary>
        public static string ExtraDecimalPointStringHash
        {
            get { return new string('#', _extraDecimalPoints); }
        }

        /// <summary>
        /// One fixed digit per extra decimal point, to append to a "0.00" style format.
        /// </summary>
        public static string ExtraDecimalPointStringZeros
        {
            get { return new string('0', _extraDecimalPoints); }
        }

        public static void LoadLocale(string LocaleFile, string LocaleID)
        {
            _localization.LoadLocale(LocaleFile, LocaleID);
        }

        public static string GetLocalizedString(string Source)
        {
            return _localization.GetLocalizedString(Source);
        }

        public static void LocalizeControls(Form form, object toolTipProvider = null)
        {
            _localization.LocalizeControls(form, toolTipProvider);
        }

        public static void LocalizeControls(Control parent, object toolTipProvider = null)
        {
            _localization.LocalizeControls(parent, toolTipProvider);
        }

        public static void LocalizeComponents(IContainer parent)
        {
            _localization.LocalizeComponents(parent);
        }
    }
}
