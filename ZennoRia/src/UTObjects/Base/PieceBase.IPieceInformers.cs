/*
 * Attribute that tags a property or field with a unit string and a flag saying whether imperial
 * conversion applies.
 */
using SYTAREX.Services.Extensions;
using MoreLinq;
using System;

namespace ZennoRia.UTObjects.Base
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MeasurementAttribute : Attribute
    {
        public string Unit;
        public bool ConvertImperial;
        public MeasurementAttribute(string unit, bool convert)
        {
            Unit = unit;
            ConvertImperial = convert;
        }
    }
}
