/*
 * Converts an esgPoint to and from "X, Y" text for a property grid, while the expandable base
 * still shows X and Y as separate rows. Both directions format and parse numbers with
 * esgMath.NeutralNumberFormat rather than the culture argument they are given, so text that
 * ConvertTo writes can be typed back into ConvertFrom unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace MiraRa
{
    /// <summary>
    /// Shows an esgPoint in the property grid as "X, Y" that can be typed, with X and Y expandable.
    /// </summary>
    public class PointPConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Anything other than a string is passed to the base converter.
            if (text == null) return base.ConvertFrom(context, culture, value);
            // A comma or a semicolon splits the text, and empty entries are dropped: "1,,2" gives
            // two parts, but "1,5, 2" gives three and is rejected.
            string[] parts = text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2) throw new FormatException("A point is written as X, Y.");
            // double.Parse throws on an unreadable number; only X and Y are set.
            return new esgPoint(double.Parse(parts[0].Trim(), esgMath.NeutralNumberFormat), double.Parse(parts[1].Trim(), esgMath.NeutralNumberFormat));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is esgPoint)
            {
                esgPoint p = (esgPoint)value;
                // Writes the same "X, Y" form that ConvertFrom reads.
                return p.X.ToString(esgMath.NeutralNumberFormat) + ", " + p.Y.ToString(esgMath.NeutralNumberFormat);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
