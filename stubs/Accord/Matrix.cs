// Stand-in for Accord.Math.Matrix (Accord.NET), with only the Max and Min over a vector that
// ZennoRia Modules/OnScale/OnScaleLoadNDTData.cs calls.
using System;

namespace Accord.Math
{
    public static class Matrix
    {
        /// <summary>The largest value of a non-empty vector.</summary>
        public static T Max<T>(T[] values) where T : IComparable<T>
        {
            if (values.Length == 0)
                throw new ArgumentException("The vector is empty.", nameof(values));
            T max = values[0];
            for (int i = 1; i < values.Length; i++)
                if (values[i].CompareTo(max) > 0)
                    max = values[i];
            return max;
        }

        /// <summary>The smallest value of a non-empty vector.</summary>
        public static T Min<T>(T[] values) where T : IComparable<T>
        {
            if (values.Length == 0)
                throw new ArgumentException("The vector is empty.", nameof(values));
            T min = values[0];
            for (int i = 1; i < values.Length; i++)
                if (values[i].CompareTo(min) < 0)
                    min = values[i];
            return min;
        }
    }
}
