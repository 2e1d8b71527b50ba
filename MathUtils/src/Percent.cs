using System;

namespace MathUtils
{
    /// <summary>
    /// Describes a percentage -- i.e., a fraction between 0 and 100. The key difference between this type and a simple
    /// double is that this type keeps track of whether the fraction is expressed *as a percent* (0-100) or *as a unit
    /// interval* (0-1). Provided that you use the provided static constructors, you cannot get confused as to what the
    /// value actually represents.
    /// </summary>
    public struct Percent
    {
        /// <summary>
        /// The underlying unit interval on which this Percent is based.
        /// </summary>
        public double AsUnitInterval { get; }

        /// <summary>
        /// The underlying Percent as a factor between 0 and 100.
        /// </summary>
        public double AsPercent => AsUnitInterval * 100;

        /// <summary>
        /// The underlying percent as a whole number between 0 and 100.
        /// </summary>
        public int AsWholeNumberPercent => (int) AsPercent;

        /// <summary>
        /// Creates a new percentage on the specified unit interval.
        /// </summary>
        /// <param name="unitInterval">The percentage this represents, as a float between 0 and 1. The value is
        /// stored as given.</param>
        public Percent(double unitInterval)
        {
            // No range check happens here, so values below 0 or above 1 are stored as given, and
            // AsPercent and AsWholeNumberPercent then fall outside 0 to 100. The two-argument
            // constructor passes its quotient through unchecked, so a zero denominator stores
            // positive or negative infinity, and 0/0 stores NaN. ForceTo0To100 clamps the
            // out-of-range finite values and infinities, but Math.Min and Math.Max return NaN when
            // given NaN, so NaN survives the clamp. A default(Percent) holds 0, the same as Zero.
            // Because the fraction is kept as a double, scaling back by 100 can land just under a
            // whole number: FromPercent(57) stores 0.57, AsPercent gives 56.99999999999999,
            // ToString prints that digit string, and AsWholeNumberPercent truncates toward zero to
            // 56. A negative fraction also truncates toward zero, so -0.005 gives -0.5 and a
            // whole-number percent of 0.
            AsUnitInterval = unitInterval;
        }

        /// <summary>
        /// Creates a new percentage as the ratio between a numerator and denominator.
        /// </summary>
        /// <param name="numerator">The numerator of the fraction this percentage represents.</param>
        /// <param name="denominator">The denominator of the fraction this percentage represents.</param>
        public Percent(double numerator, double denominator) : this(numerator / denominator)
        {
        }

        /// <summary>
        /// Ensures that the Percent is between 0 and 1, by clamping too-high and too-low values.
        /// </summary>
        /// <returns>If the current values are between 0 and 1, returns the current value. Otherwise, clamps it to
        /// that range.</returns>
        public Percent ForceTo0To100() => new Percent(
            Math.Max(0, Math.Min(1, AsUnitInterval)));

        /// <summary>
        /// A percentage of 0%.
        /// </summary>
        public static readonly Percent Zero = new Percent(0);

        /// <summary>
        /// A percentage of 50%.
        /// </summary>
        public static readonly Percent Fifty = new Percent(0.5);

        /// <summary>
        /// A percentage of 100%.
        /// </summary>
        public static readonly Percent OneHundred = new Percent(1);

        /// <summary>
        /// Creates a percent from a value expressed as a percent.
        /// </summary>
        /// <param name="percent">The percent, as a percent. (e.g., 57 if you are trying to talk about 57% as a value.)
        /// </param>
        /// <returns>The corresponding percentage, that is percent/100.</returns>
        public static Percent FromPercent(double percent) => new Percent(percent / 100);

        /// <summary>
        /// Creates a percent from a value expressed as a unit interval.
        /// </summary>
        /// <param name="unitInterval">The percent, as a unit interval. (e.g., 0.57 if you are trying to talk about 57% 
        /// or 57/100 as a value.)</param>
        /// <returns>The percentage for the given unit interval.</returns>
        public static Percent FromUnitInterval(double unitInterval) => new Percent(unitInterval);

        /// <summary>
        /// Returns the underlying percentage as a string.
        /// </summary>
        public override string ToString() => AsPercent + "%";

        /// <summary>
        /// Returns the underlying percentage as a string, formatted as specified.
        /// </summary>
        public string ToString(string format) => $"{AsPercent.ToString(format)}%";

        /// <summary>
        /// Adds two percentages.
        /// </summary>
        public static Percent operator+(Percent a, Percent b) => FromUnitInterval(a.AsUnitInterval + b.AsUnitInterval);

        /// <summary>
        /// Subtracts two percentages.
        /// </summary>
        public static Percent operator-(Percent a, Percent b) => FromUnitInterval(a.AsUnitInterval - b.AsUnitInterval);

        /// <summary>
        /// Multiplies two percentages.
        /// </summary>
        public static Percent operator*(Percent a, Percent b) => FromUnitInterval(a.AsUnitInterval * b.AsUnitInterval);

        /// <summary>
        /// Multiplies a percentage by a number.
        /// </summary>
        public static Percent operator*(Percent a, double b) => FromUnitInterval(a.AsUnitInterval * b);

        /// <summary>
        /// Multiplies a number by a percentage.
        /// </summary>
        public static Percent operator*(double a, Percent b) => b * a;

        /// <summary>
        /// Divides two percentages.
        /// </summary>
        public static Percent operator/(Percent a, Percent b) => FromUnitInterval(a.AsUnitInterval / b.AsUnitInterval);

        /// <summary>
        /// Divides a percentage by a number.
        /// </summary>
        public static Percent operator/(Percent a, double b) => FromUnitInterval(a.AsUnitInterval / b);
    }
}
