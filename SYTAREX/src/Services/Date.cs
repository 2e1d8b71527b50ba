using System;

namespace SYTAREX.Services
{
    /// <summary>
    /// A calendar day kept as a yyyyMMdd number (2023-04-05 is 20230405), the form dates take in
    /// XML attributes; 0 is no date. ToString gives the number, which new Date(int) reads back.
    /// </summary>
    public class Date
    {
        public int Value { get; }

        public Date(int value)
        {
            Value = value;
        }

        public Date(DateTime? value)
        {
            Value = value.HasValue ? value.Value.AsDateInt() : 0;
        }

        public static explicit operator DateTime(Date date)
        {
            return SafeDataCaster.DateFromValue(date.Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
