using SYTAREX.Services;

namespace SYTAREX.UI
{
    /// <summary>
    /// Provides the global unit settings.
    /// </summary>
    public static class GlobalUnits
    {
        /// <summary>
        /// Gets /sets a system units mode, Imperial or metric.
        /// </summary>
        public static UnitsSystems System
        {
            // Any stored value other than "M", including a missing key read as the "M" default,
            // counts as Imperial only when it is something else.
            get { return (StaticAppSettings.Get("GlobalUnitsSystem", "M") == "M") ? UnitsSystems.Metric : UnitsSystems.Imperial; }
            set
            {
                // Stored as a one-letter code, "M" or "I", which the getter reads back.
                if (value == UnitsSystems.Metric)
                    StaticAppSettings.Set("GlobalUnitsSystem", "M");
                else
                    StaticAppSettings.Set("GlobalUnitsSystem", "I");
            }
        }

        /// <summary>
        /// Gets /sets whether various displays should be in tablet mode where it displays enlarged fonts where possible.
        /// </summary>
        public static bool SystemTabletMode
        {
            // Defaults to off when the setting was never stored.
            get { return StaticAppSettings.GetBool("SystemTabletMode", false); }
            set { StaticAppSettings.Set("SystemTabletMode", value); }
        }


    }
}
