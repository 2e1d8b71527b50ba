using System;

namespace SYTAREX.Services
{
    /// <summary>
    /// Converts loosely typed values (strings from text boxes, registry or XML, cells, boxed
    /// numbers) to a given type without throwing. Null, DBNull and anything that does not convert
    /// give the default. Text is read with the current culture.
    /// </summary>
    public static class SafeDataCaster
    {
        public static int ToInt(object value, int defaultValue = 0)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return int.TryParse(text.Trim(), out int result) ? result : defaultValue;
            try { return Convert.ToInt32(value); } catch { return defaultValue; }
        }

        public static short ToShort(object value, short defaultValue = 0)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return short.TryParse(text.Trim(), out short result) ? result : defaultValue;
            try { return Convert.ToInt16(value); } catch { return defaultValue; }
        }

        public static long ToLong(object value, long defaultValue = 0)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return long.TryParse(text.Trim(), out long result) ? result : defaultValue;
            try { return Convert.ToInt64(value); } catch { return defaultValue; }
        }

        public static float ToFloat(object value, float defaultValue = 0f)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return float.TryParse(text.Trim(), out float result) ? result : defaultValue;
            try { return Convert.ToSingle(value); } catch { return defaultValue; }
        }

        public static float ToSingle(object value, float defaultValue = 0f)
        {
            return ToFloat(value, defaultValue);
        }

        public static double ToDouble(object value, double defaultValue = 0d)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return double.TryParse(text.Trim(), out double result) ? result : defaultValue;
            try { return Convert.ToDouble(value); } catch { return defaultValue; }
        }

        public static decimal ToDecimal(object value, decimal defaultValue = 0)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return decimal.TryParse(text.Trim(), out decimal result) ? result : defaultValue;
            try { return Convert.ToDecimal(value); } catch { return defaultValue; }
        }

        public static decimal? ToNullableDecimal(object value, decimal? defaultValue = null)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return decimal.TryParse(text.Trim(), out decimal result) ? result : defaultValue;
            try { return Convert.ToDecimal(value); } catch { return defaultValue; }
        }

        /// <summary>
        /// Text "true"/"false" (any case) and numbers (0 is false, any other number true) convert;
        /// so does a boxed bool or number, such as a DWORD read from the registry.
        /// </summary>
        public static bool ToBool(object value, bool defaultValue = false)
        {
            return ToNullableBool(value, defaultValue) ?? defaultValue;
        }

        public static bool? ToNullableBool(object value, bool? defaultValue = null)
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text)
            {
                text = text.Trim();
                if (bool.TryParse(text, out bool flag)) return flag;
                if (double.TryParse(text, out double number)) return number != 0;
                return defaultValue;
            }
            try { return Convert.ToBoolean(value); } catch { return defaultValue; }
        }

        public static string ToString(object value, string defaultValue = "")
        {
            if (value == null || value is DBNull) return defaultValue;
            return Convert.ToString(value);
        }

        public static DateTime ToDateTime(object value, DateTime defaultValue = default(DateTime))
        {
            if (value == null || value is DBNull) return defaultValue;
            if (value is string text) return DateTime.TryParse(text.Trim(), out DateTime result) ? result : defaultValue;
            try { return Convert.ToDateTime(value); } catch { return defaultValue; }
        }

        /// <summary>
        /// A DateTime is taken as it is; anything else is read as a yyyyMMdd number (see Date).
        /// </summary>
        public static Date ToDate(object value)
        {
            if (value is DateTime dateTime) return new Date(dateTime);
            return new Date(ToInt(value, 0));
        }

        /// <summary>
        /// Turns a yyyyMMdd number, such as 20230405, into that day. A number that is no valid day
        /// (0 included) throws.
        /// </summary>
        public static DateTime DateFromValue(int value)
        {
            return new DateTime(value / 10000, value / 100 % 100, value % 100);
        }
    }
}
