/*
 * Splits a float into its whole part and two truncated decimal digits, and shifts a wall-clock
 * DateTime to UTC by a given zone's offset.
 */
using System;

namespace SYTAREX.Services.Extensions
{
    public static class BaseTypeExtensions
    {
        public static void Split(this float value, out int wholePart, out int decimalPart)
        {
            // Truncation runs toward zero, so -2.5f gives -2 and -50.
            wholePart = (int)Math.Truncate(value);
            decimalPart = (int)((value - wholePart) * Math.Pow(10, 2));
        }

        public static DateTime ToUTC(this DateTime dateTime, TimeZoneInfo timeZone)
        {
            TimeSpan offset = timeZone.GetUtcOffset(dateTime);
            return DateTime.SpecifyKind(dateTime.Subtract(offset), DateTimeKind.Utc);
        }
    }
}
