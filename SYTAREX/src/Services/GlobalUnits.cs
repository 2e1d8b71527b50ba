/*
 * Exposes app-wide preferences as static properties that read and write named keys through
 * StaticAppSettings. Each property maps a typed value to a stored key that has a default. The log
 * level is also held in a private field, loaded on its first read and updated on every write.
 */
using System.Linq;

namespace SYTAREX.Services
{
    public static class GlobalUnits
    {
        private static DiagLogLevel _logLeveL = DiagLogLevel.Debugging;
        private static bool _logLevelLoaded = false;

        public static UnitsSystems System
        {
            get
            {
                // The default "M" makes an unset key Metric. Any other stored value, not only "I",
                // reads as Imperial.
                if (StaticAppSettings.Get("GlobalUnitsSystem", "M") == "M")
                {
                    return UnitsSystems.Metric; 
                }
                else 
                {
                    return UnitsSystems.Imperial; 
                }
            }
            set
            {
                if (value == UnitsSystems.Metric) 
                {
                    StaticAppSettings.Set("GlobalUnitsSystem", "M");
                }
                else
                {
                    StaticAppSettings.Set("GlobalUnitsSystem", "I");
                }
                
            }
        }

        public static bool SystemTabletMode
        {
            get
            {
                return StaticAppSettings.GetBool("SystemTabletMode", false);
            }
            set
            {
                StaticAppSettings.Set("SystemTabletMode", value);
            }
        }

        public static int MouseWheelDirection
        {
            get
            {
                // The default of 1 applies when the key has no stored value.
                return StaticAppSettings.GetInt("MouseWheelDirection", 1);
            }
            set
            {
                StaticAppSettings.Set("MouseWheelDirection", value);
            }
        }

        public static bool Use24HourTime
        {
            get 
            {
                return StaticAppSettings.GetBool("Use24HourTime", false);
            }
            set
            {
                StaticAppSettings.Set("Use24HourTime", value);
            }
        }

        /// <summary>
        /// Global Log Level for logging, set from diagnostic settings menu. 
        /// </summary>
        public static DiagLogLevel DiagLogLevel
        {
            get
            {
                // Only the first read goes to storage, and later reads return the field. A
                // StaticAppSettings.Set of "DiagLogLevel" made without this setter is therefore
                // not seen here.
                if (!_logLevelLoaded)
                {
                    _logLeveL = (DiagLogLevel)StaticAppSettings.GetInt("DiagLogLevel", (int)DiagLogLevel.Debugging);
                    _logLevelLoaded = true;
                }
                return _logLeveL;
            }
            set
            {
                StaticAppSettings.Set("DiagLogLevel", (int)value);
                _logLeveL = value;
                // Marking the value as loaded stops the next read from replacing the new value
                // with a load from storage.
                _logLevelLoaded = true;
            }
        }
    }
}
