/*
 * Caches settings in a static dictionary that sits in front of sytarexRegistry storage. Writes
 * update the cache and persist at once, choosing a typed save by the value's runtime type. Reads
 * check the cache first, and on a miss they load from storage and usually cache the result, so
 * repeat reads of a cached key never reach storage.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SYTAREX.Services
{
    public static class StaticAppSettings
    {
        private static Dictionary<string,object> _options = new Dictionary<string,object>();

        public static void  Set(string key, object value)
        {
            if (_options.ContainsKey(key))
            {
                _options[key] = value;
            } else
            {
                _options.Add(key,value);
            }

            // bool and int values are saved with their typed calls. Any other value, including a
            // string, is saved through SafeDataCaster.ToString.
            if (value is bool)
            {
                sytarexRegistry.SaveSettingBool(key, (bool)value, "");
            } else if (value is int) 
            {
                sytarexRegistry.SaveSettingInt(key, (int)value, "");
            } else
            {
                sytarexRegistry.SaveSetting(key, SafeDataCaster.ToString(value, ""));
            }
        }

        public static void Set(string key, Color value) 
        {
            if (_options.ContainsKey(key))
            {
                _options[key] = value;
            }
            else
            {
                _options.Add(key, value);
            }

            // Colors are stored as their ARGB integer, which GetColor turns back into a color with
            // Color.FromArgb.
            sytarexRegistry.SaveSettingInt(key, value.ToArgb(), "");
        }
        public static string Get(string key, string defaultValue = "") 
        {
            if (_options.ContainsKey(key))
            {
                return SafeDataCaster.ToString(_options[key], "");
            }

            string strValue = sytarexRegistry.LoadSetting(key, defaultValue);
            // An empty stored value falls back to the default, and that default is then cached, so
            // later reads return it without going to storage.
            if (string.IsNullOrEmpty(strValue))
            {
                strValue = defaultValue;
            }

            _options.Add(key, strValue);
            return strValue;
        }

        public static int GetInt(string key, int defaultValue = 0) 
        {
            // Get is called with an empty default, so the typed default is applied only in the
            // SafeDataCaster conversion.
            string strValue = StaticAppSettings.Get(key);
            return SafeDataCaster.ToInt(strValue, defaultValue);
        }

        public static bool GetBool(string key, bool defaultValue = false) 
        {
            string strValue = StaticAppSettings.Get(key);
            return SafeDataCaster.ToBool(strValue, defaultValue);
        }

        public static Color GetColor(string key, Color defaultValue)
        {
            if (_options.ContainsKey(key))
            {
                return (Color)_options[key];
            }

            string strValue = sytarexRegistry.AppSetting.Load(key, "", "");

            // An empty value returns the default without caching it, so each later call for this
            // key loads from storage again until a color is set.
            if (string.IsNullOrEmpty(strValue))
            {
                return defaultValue;
            } else
            {
                Color value = Color.FromArgb(SafeDataCaster.ToInt(strValue, 0));
                _options.Add(key, value);
                return value;
            }
        }

        public static Color GetColor(string key)
        {
            if (_options.ContainsKey(key))
            {
                return (Color)_options[key];
            }

            string strValue = sytarexRegistry.AppSetting.Load(key, "", "");
            if (string.IsNullOrEmpty(strValue))
            {
                return Color.Empty;
            } else
            {
                Color value = Color.FromArgb(SafeDataCaster.ToInt(strValue, 0));
                _options.Add(key, value);
                return value;
            }
        }
    }
}
