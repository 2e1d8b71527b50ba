using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SYTAREX
{
    public static class ExtensionMethods
    {

        /// <summary>
        /// The parameter is not used, and Application is a static class, so this cannot be called
        /// as an extension. Returns the earliest form still open, or null.
        /// </summary>
        public static Form FirstForm(this Application application)
        {
            if (Application.OpenForms.Count > 0)
            {
                return Application.OpenForms[0];
            }
            else
            {
                return null;
            }
        }

        [Obsolete("Use attribute on ENUM Instead.")]
        public static string GetDisplayName(this Enum enumValue)
        {
            // Throws if the member has no DisplayAttribute.
            var member = enumValue.GetType().GetMember(enumValue.ToString()).First();
            return member.GetCustomAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>().GetName();
        }

        public static string GetProgID(this Type type)
        {
            var assemblyName = new AssemblyName(type.Assembly.FullName);
            // The result has the form "Namespace.Type, AssemblyName", with version and key left
            // out.
            var progId = string.Format("{0}, {1}", type.FullName, assemblyName.Name);
            return progId;
        }

        public static string GetProgID(this object obj)
        {
            return GetProgID(obj.GetType());
        }

        public static bool IsNumericType(this object obj)
        {
            // Boxed enums report the type code of their underlying type, so they count as numeric
            // here. Char and Boolean do not. A null object throws.
            switch (Type.GetTypeCode(obj.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if the X or Y or X and Y is an NaN.
        /// </summary>
        public static bool IsNaN(this PointF value)
        {
            return float.IsNaN(value.X) || float.IsNaN(value.Y);
        }

        /// <summary>
        /// Returns a Point from Drag Drop Coordinates provided by Drag Drop Event
        /// </summary>
        public static Point Location(this DragEventArgs e)
        {
            return new Point(e.X, e.Y);
        }


        /// <summary>
        /// Keys become element names, so every key must be a valid XML name or CreateElement
        /// throws. Values are escaped as element text.
        /// </summary>
        public static string XML(this Dictionary<string, string> dictionary) //dynamically convert a dictonary to an XML representation
        {
            XmlDocument X = new XmlDocument();
            XmlElement R = X.CreateElement("Dictionary.String.String");
            X.AppendChild(R);
            string[] Names = dictionary.Keys.ToArray();
            foreach (string S in Names)
            {
                XmlElement T = X.CreateElement(S);
                T.InnerText = dictionary[S];
                R.AppendChild(T);
            }
            return X.InnerXml;
        }

        public static Dictionary<string, string> DictionaryXMLLoad(String XML) //creates a dictionary from an XML string
        {
            Dictionary<string, string> Result = new Dictionary<string, string>();
            XmlDocument X = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while loading.
            X.XmlResolver = null;
            X.LoadXml(XML);
            // Returns null and then throws if the root is not "Dictionary.String.String". A
            // duplicate element name throws from Add, and a child that is not an element fails the
            // cast.
            XmlElement R = (XmlElement)X.SelectSingleNode("Dictionary.String.String");
            foreach (XmlElement E in R.ChildNodes)
            {
                Result.Add(E.Name, E.InnerText);
            }
            return Result;
        }

        /// <summary>
        /// Returns the string value from the provided key if it exists, otherwise returns an empty string.
        /// </summary>
        public static string SafeGetValue(this Dictionary<string, string> dictionary, string Key)
        {
            if (dictionary.ContainsKey(Key))
            {
                return dictionary[Key];
            }
            else
            {
                return "";
            }
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            return dictionary.ContainsKey(key) ? dictionary[key] : defaultValue;
        }

        public static void LoadFromCSVString(this Dictionary<string, string> dict, string source)
        {
            foreach (var line in source.SplitLines())
            {
                // Each line splits at its first comma and is trimmed. A line with no comma adds
                // its text with an empty value. Duplicate names throw.
                line.ParseKey(out string Name, out string Value, ",");
                dict.Add(Name, Value);
            }
        }



        //these relate to the converstion of datetimes to yyyyMMddHHmmss format for use in a database

        /// <summary>
        /// Returns an integer in the form yyyyMMddHHmmss
        /// </summary>
        public static long AsInt(this DateTime value)
        {
            // Example 2023-04-05 14:30:09 gives 20230405143009.
            return Services.SafeDataCaster.ToLong(string.Format("{0:yyyyMMddHHmmss}", value));
        }

        public static int AsDateInt(this DateTime value)
        {
            return Services.SafeDataCaster.ToInt(string.Format("{0:yyyyMMdd}", value));
        }

        public static string YYYYMMDD(this DateTime value)
        {
            return string.Format("{0:yyyyMMdd}", value);
        }


        /// <summary>
        /// Converts a DateTime Time to a number.  Hours are on the left of the decimal.  Minutes are represented as a percent.  3am = 3.0,  3:30am = 3.50  10:45pm = 22.75
        /// </summary>
        public static float TimeAsNumber(this DateTime value)
        {
            int H = value.Hour;
            // Minutes become a fraction of an hour, so 22:45 gives 22 + 0.75 = 22.75. Seconds are
            // ignored.
            float M = ((float)value.Minute) / (float)60;
            return H + M;
        }

        /// <summary>
        /// This will return a datetime where H and M are set to the provided values, such as result = value.setTimeAsNumber(10.50)  would return value with h/m = 10,30
        /// </summary>
        public static DateTime SetTimeAsNumber(this DateTime value, float time)
        {
            try
            {
                int H = (int)Math.Truncate(time);
                // Float rounding can give one minute less, for example 10.1 may give 10:05 instead
                // of 10:06.
                int M = (int)((time - (float)H) * (float)60);
                // Hour 24 is out of range for DateTime, so an input of 24 or more throws and is
                // rethrown below.
                if (H > 24) H = 24;
                if (M > 59) M = 59;
                return new DateTime(value.Year, value.Month, value.Day, H, M, 0);
            }
            catch (Exception E)
            {
                // Records the failing input so that error reports can show it.
                OperationalContext.OpInfo = $"DateTime.SetTimeAsNumber - time={time}";
                throw E;
            }
        }

        /// <summary>
        /// Returns the number of days between the DateTime dates (value2 - value1)
        /// </summary>
        public static int DiffDays(this DateTime value1, DateTime value2)
        {
            TimeSpan diff = value2.Date - value1.Date;
            return diff.Days;
        }


        
        private static int[] moveByDays = { 6, 7, 8, 9, 10, 4, 5 };

        public static DateTime PreviousSunday(this DateTime date)
        {
            try
            {
                DateTime result = date.Date;
                // DayOfWeek counts Sunday as 0, so a Sunday returns itself at midnight.
                result = result.AddDays(-(int)date.DayOfWeek);
                return result;
            }
            catch
            {
                return DateTime.MinValue;
            }

        }

        /// <summary>
        /// Returns the first day of the month for the date provided.
        /// </summary>
        public static DateTime FirstDayOfMonth(this DateTime date) => 
            new DateTime(date.Year, date.Month, 1);

        /// <summary>
        /// Returns the last day of the month for the date provided
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime date)
        {
            var result = new DateTime(date.Year, date.Month, 1);
            result = result.AddMonths(1);
            // Going back one day from the first of next month handles 28, 29, 30 and 31 day
            // months.
            result = result.AddDays(-1);
            return result;
        }

        /// <summary>
        /// Returns the first day of the week for the date provided
        /// </summary>
        public static DateTime FirstDayOfWeek(this DateTime date) =>
            date.AddDays(-(((int)date.DayOfWeek + 6) % 7));


        public static int WeekOfYear(this DateTime date)
        {
            var dfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            // Week numbering follows the current culture's rule and first weekday, so results
            // differ between machines.
            return dfi.Calendar.GetWeekOfYear(date, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
        }


        public static decimal Average(params decimal[] values)
        {
            var valuesList = new List<decimal>(values);
            // No values throws InvalidOperationException from Average.
            return valuesList.Average();
        }

        public static IEnumerable<Exception> AllInnerExceptions(this AggregateException exception, bool returnAggregateExceptions)
        {
            foreach (var innerException in exception.InnerExceptions)
            {
                // Nested aggregates are flattened depth first. When requested, a wrapper is
                // yielded after its own inner exceptions.
                if (innerException is AggregateException aggregateException)
                {
                    foreach (var innerInnerException in aggregateException.AllInnerExceptions(returnAggregateExceptions))
                    {
                        yield return innerInnerException;
                    }
                    if (returnAggregateExceptions)
                    {
                        yield return innerException;
                    }
                }
                else
                {
                    yield return innerException;
                }
            }
        }

        /// <summary>
        /// This executes a BeginInvoke but won't fail if a control is disposed.  Instead it returns false.
        /// </summary>
        public static bool TryBeginInvoke(this Control control, Action a)
        {
            try
            {
                // Returns false rather than throwing when the handle is gone or not yet created.
                // Errors from the action itself come later on the UI thread.
                control.BeginInvoke(a);
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            return true;
        }

        public static StringBuilder ToCsvRowColumn<T>(this T[,] array, string seperator = ",", Func<T, string> toString = null)
        {
            StringBuilder csv = new StringBuilder();
            // Dimension 0 is the column (x) and dimension 1 is the row (y). There is no newline
            // after the last row, and values are not quoted.
            int width = array.GetLength(0);
            int height = array.GetLength(1);
            for (int y = 0; y < height; y++)
            {
                // for the current row (y), iterate over all of the columns
                for (int x = 0; x < width; x++)
                {
                    if (toString == null)
                    {
                        csv.Append(array[x, y].ToString());
                    }
                    else
                    {
                        csv.Append(toString(array[x, y]));
                    }
                    if (x < width - 1)
                    {
                        csv.Append(seperator);
                    }
                }
                if (y < height - 1)
                {
                    csv.AppendLine();
                }
            }
            return csv;
        }
    }
}
