/*
 * Provides an angle value type stored as decimal degrees, together with conversions, formatting
 * and parsing. Every constructor and the Degrees setter pass through FixDegrees, so a value is
 * kept in the 0 to 360 range. A separate flag marks a "not available" angle, which carries degrees
 * of 0. Clock-style input and output treat the angle like an hour hand: 30 degrees per hour and
 * 0.5 degrees per minute. The parsers return NaN and false when no number can be read.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using SYTAREX.Services;

namespace SYTAREX.UI {
    [DebuggerDisplay("Degrees: {degrees} IsNaN: {isNan}")]
    public struct Angle : IEquatable<Angle>, IComparable<Angle> {
        /// <summary>
        /// Hour-hand rate: 360 degrees over 12 hours. For example, 3 hours gives 90°.
        /// </summary>
        private static readonly decimal degreesPerHour = 30m;

        private decimal degrees;
        /// <summary>
        /// Hour-hand rate per minute (30° / 60). Minutes and FormatClock divide by it, so 45° reads
        /// as 90 minutes.
        /// </summary>
        private static readonly decimal degreesPerMinute = 0.5m;

        /// <summary>
        /// Only AsNaN sets this flag; the constructor and the Degrees setter clear it.
        /// </summary>
        private bool isNan;

        public Angle(decimal degrees) {
            // Normalises the input, so 370 is stored as 10 and -30 as 330.
            this.degrees = FixDegrees(degrees);
            this.isNan = false;
        }

        public static Angle FromDegrees(decimal degrees) {
            return new Angle(degrees);
        }

        /// <summary>
        /// The angle in degrees; setting it normalises to 0 up to 360 and clears NaN.
        /// </summary>
        public decimal Degrees {
            get { return this.degrees; }
            set {
                this.degrees = FixDegrees(value);
                this.isNan = false;
            }
        }

        public static Angle FromRadians(decimal radians) {
            // The factor is 180/π. For example, 1 rad gives about 57.30°.
            var degrees = 57.2957795130823m * radians;
            return new Angle(degrees);
        }

        public static Angle FromMinutes(decimal minutes) {
            var degrees = minutes * degreesPerMinute;
            return new Angle(degrees);
        }

        public static Angle FromHoursMins(int hours, decimal minutes) {
            // For example, 2 hours and 15 minutes gives 60 + 7.5 = 67.5°.
            var degrees = hours * degreesPerHour + minutes * degreesPerMinute;
            return new Angle(degrees);
        }

        public static Angle FromHoursMins(string hoursMinutes) {
            // The success flag is ignored, so unreadable text yields the NaN angle that
            // TryParseClockFormat starts from.
            TryParseClockFormat(hoursMinutes, out var result);
            return result;
        }

        /// <summary>
        /// A default struct has degrees 0, so a NaN angle converts to 0 wherever it is used as a
        /// decimal.
        /// </summary>
        public static Angle AsNaN() => new Angle() {
            isNan = true
        };

        public static bool IsNaN(Angle angle) {
            return angle.isNan;
        }
        public Distance DegreesToArcLength(Distance diameter) {
            return DegreesToArcLength(this, diameter);
        }

        /// <summary>
        /// Measures the clockwise sweep from start to end, wrapping through 0 when end is not past
        /// start. For example, start 350 and end 10 gives 10 + (360 - 350) = 20.
        /// </summary>
        public static decimal DegreesSweepClockwise(Angle start, Angle end) {
            decimal retVal = 0.0m;
            if (end > start) {
                retVal = (decimal)(end - start);
            }
            else {
                retVal = (decimal)(end + (360 - start));
            }

            return retVal;
        }

        public static Distance DegreesToArcLength(decimal degrees, Distance diameter) {
            // Arc length is radius × degrees × π / 180, computed in Distance arithmetic. For
            // example, diameter 2 at 90° gives 1 × 90 × π / 180 ≈ 1.5708.
            return new Distance((decimal)((diameter / (Distance)2m) * (Distance)degrees * (Distance)3.14159265358979m / (Distance)180m));
        }

        public static Distance DegreesToArcLength(Angle degrees, Distance diameter) {
            // The NaN check must come first; otherwise the implicit decimal conversion would turn
            // NaN into 0° and return a zero length.
            if (IsNaN(degrees)) {
                return Distance.AsNaN();
            }

            return DegreesToArcLength((decimal)degrees, diameter);
        }

        public static Angle DegreesFromArcLength(Distance arcLength, Distance diameter) {
            // Only the arc length is checked for NaN. The result is normalised by the Angle
            // constructor, so arcs longer than a full turn wrap.
            if (Distance.IsNaN(arcLength)) {
                return Angle.AsNaN();
            }

            return new Angle((decimal)(arcLength / (diameter / (Distance)2m) * (Distance)180m / (Distance)3.14159265358979m));
        }

        [Browsable(false)]
        public decimal Radians => this.degrees * 3.14159265358979m / 180;

        [Browsable(false)]
        public decimal Minutes => this.degrees / degreesPerMinute;

        public string SmartFormat(AngleUnit unit, bool includeUnit = true) {
            var retVal = string.Empty;
            switch (unit) {
                case AngleUnit.Radians:
                    retVal = this.FormatRad(includeUnit);
                    break;
                case AngleUnit.HoursMins:
                    // The clock format takes no unit suffix, so includeUnit has no effect here.
                    retVal = this.FormatClock();
                    break;
                default:
                    retVal = this.FormatDegrees(includeUnit);
                    break;
            }
            return retVal;
        }

        public void MakeNegative() {
            if (this.degrees < 0)
                return;
            // The result is not normalised, so the degrees stay negative until the next set.
            this.degrees *= -1.0m;
        }

        public void MakePositive() {
            if (this.degrees < 0)
                this.degrees *= -1.0m;
        }

        public static decimal FixDegrees(decimal degrees) {
            if (degrees >= 0)
                degrees %= 360;
            else {
                // C# remainder keeps the dividend's sign, so the 360 brings it back into range.
                // For example, -30 % 360 = -30, and adding 360 gives 330.
                degrees = (degrees % 360) + 360;
            }

            return degrees;
        }

        public static string UnitCaption(AngleUnit unit) {
            var retVal = string.Empty;
            switch (unit) {
                case AngleUnit.Degrees:
                    retVal = "°";
                    break;
                case AngleUnit.Radians:
                    retVal = "rad";
                    break;
                case AngleUnit.HoursMins:
                    retVal = "hm";
                    break;
                default:
                    // Any value outside the three known units throws instead of returning an empty
                    // caption.
                    throw new InvalidEnumArgumentException("Unit", (int)unit, typeof(AngleUnit));
            }
            return retVal;
        }

        public string FormatDegrees(bool includeUnits = true) {
            // Keeps at most two decimals and drops trailing zeros, so 12.500 shows as "12.5".
            var retVal = string.Format("{0:0.##}", this.degrees);
            if (includeUnits) {
                retVal += "°";
            }

            return retVal;
        }

        public string FormatRad(bool includeUnits = true) {
            var retVal = string.Format("{0:0.##}", this.Radians);
            if (includeUnits) {
                retVal += "rad";
            }

            return retVal;
        }

        public string FormatClock() {
            var retVal = string.Empty;

            var totalMinutes = this.Minutes;
            // The cast applies before the division, so this is integer division. For example, 45°
            // gives 90 minutes, hours 1 and remainder 30, shown as "1:30".
            var hours = (int)totalMinutes / 60;
            totalMinutes %= 60;
            retVal = string.Format("{0}:{1:00}", hours, totalMinutes);
            return retVal;
        }

        public static AngleUnit ParseUnit(string s, AngleUnit defaultUnit = AngleUnit.Degrees) {
            if (string.IsNullOrEmpty(s)) {
                return defaultUnit;
            }

            if (!TryParseUnit(s, out var result)) {
                return defaultUnit;
            }

            return result;
        }

        public static bool TryParseUnit(string s, out AngleUnit result) {
            var retVal = false;
            result = AngleUnit.Degrees;
            if (!string.IsNullOrEmpty(s)) {
                // Enum.TryParse matches member names case-sensitively; any failure resets the
                // result to Degrees.
                retVal = Enum.TryParse(s, out result);
                if (!retVal) {
                    result = AngleUnit.Degrees;
                }
            }
            return retVal;
        }

        public static bool TryParse(string text, AngleUnit unit, out Angle result) {
            // Keeps only digits, '.', '-' and ':', so units and spaces typed by the user are
            // dropped. A null text throws from Where.
            var cleanText = new string(text.Where((c, index) => char.IsDigit(c) || c == '.' || c == '-' || c == ':').ToArray());

            // this is for UK culture where text number with more than one '.' will throw exception
            while (cleanText.Where((c, index) => c == '.').Count() > 1) {
                // Removes the rightmost dot each time until one is left. For example, "1.234.5"
                // becomes "1.2345".
                cleanText = cleanText.Remove(cleanText.LastIndexOf('.'), 1);
            }

            result = Angle.AsNaN();
            if (!string.IsNullOrWhiteSpace(cleanText)) {
                var valueFound = false;
                decimal value = 0.0m;
                if (cleanText.Contains(":")) {
                    // A colon means clock input. The decimal conversion yields degrees already,
                    // which is why HoursMins below builds the angle directly.
                    value = (decimal)FromHoursMins(cleanText);
                    valueFound = true;
                }
                else {
                    // Invariant culture fixes '.' as the decimal separator whatever the machine's
                    // locale is.
                    valueFound = decimal.TryParse(cleanText, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out value);
                }

                if (valueFound) {
                    switch (unit) {
                        case AngleUnit.Degrees:
                        case AngleUnit.HoursMins:
                            result = new Angle(value);
                            break;
                        case AngleUnit.Radians:
                            result = Angle.FromRadians(value);
                            break;
                    }
                }
            }
            // Success is judged only by whether a value replaced the initial NaN.
            return !result.isNan;
        }

        public static bool TryParse(string value, out Angle result) {
            // "NA" in any case, and empty input, are accepted as a valid NaN angle, so this
            // overload reports failure only through the clock parsers.
            if (string.Compare(value, "NA", true) == 0) {
                result = Angle.AsNaN();
                return true;
            }

            if (string.IsNullOrEmpty(value)) {
                result = Angle.AsNaN();
                return true;
            }

            value = value.Trim();

            if (value.Contains("'") || value.Contains("\"")) {
                return TryParseClockFormat(value, out result);
            }

            if (value.Contains(":")) {
                return TryParseClockFormat2(value, out result);
            }

            // Any other text is reduced to its digits and converted with 0 passed as the fallback
            // argument, and it is always reported as parsed.
            result = new Angle(SafeDataCaster.ToDecimal(value.ToDigitsOnly(), 0));
            return true;
        }

        public static bool TryParseClockFormat(string text, out Angle result) {
            var retVal = false;

            var minuetsString = "";
            var secondsString = "";

            result = Angle.AsNaN();

            // "11' 22\""
            if (text.Contains("'") && text.Contains("\"")) {
                // Splits at the apostrophe into the two parts. The second part still carries the
                // quote mark, which JustNumbers strips below.
                text.ParseKey(out minuetsString, out secondsString, "'", true);
            }

            else if (text.Contains(" ")) {
                text.ParseKey(out minuetsString, out secondsString, " ", true);
            }

            // "11'"
            else if (text.Contains("'")) {
                minuetsString = text;
                secondsString = string.Empty;
            }

            // "11:22"
            else if (text.Contains(":")) {
                text.ParseKey(out minuetsString, out secondsString, ":", true);
            }

            else {
                // Text with no separator is treated as the second, smaller part only.
                secondsString = text;
            }

            if (string.IsNullOrEmpty(secondsString) && string.IsNullOrEmpty(minuetsString)) {
                retVal = false;
            }

            else {
                minuetsString = minuetsString.JustNumbers();
                secondsString = secondsString.JustNumbers();

                var totalMinutes = 0m;
                if (!string.IsNullOrEmpty(minuetsString)) {
                    // The first part counts 60 of the second. For example, parts 2 and 30 give 150
                    // minutes, which is 75°.
                    totalMinutes = (minuetsString.ToInt() * 60);
                }

                if (!string.IsNullOrEmpty(secondsString)) {
                    totalMinutes += (secondsString.ToDecimal());
                }

                result = new Angle(totalMinutes * degreesPerMinute);
                retVal = true;
            }
            return retVal;
        }

        public static bool TryParseClockFormat2(string value, out Angle result) {
            var retVal = false;
            var hoursString = string.Empty;
            var minuetesString = String.Empty;
            result = Angle.AsNaN();

            // Splits at the colon, for example "2:30" into "2" and "30". After digit filtering
            // this gives 150 minutes, which FromMinutes turns into 75°.
            value.ParseKey(out hoursString, out minuetesString, ":", true);
            if (string.IsNullOrEmpty(minuetesString) && string.IsNullOrEmpty(hoursString)) {
                retVal = false;
            }

            else {
                hoursString = hoursString.ToDigitsOnly();
                minuetesString = minuetesString.ToDigitsOnly();

                var totalMinutes = 0m;
                if (!string.IsNullOrEmpty(hoursString)) {
                    totalMinutes = (hoursString.ToInt() * 60);
                }

                if (!string.IsNullOrEmpty(minuetesString)) {
                    totalMinutes += (minuetesString.ToDecimal());
                }

                result = Angle.FromMinutes(totalMinutes);
                retVal = true;
            }
            return retVal;
        }

        public static bool operator ==(Angle a, Angle b) {
            // Equality here includes the NaN flag, so a NaN angle differs from a real 0°.
            return a.degrees == b.degrees && a.isNan == b.isNan;
        }

        public static bool operator !=(Angle a, Angle b) {
            return a.degrees != b.degrees || a.isNan != b.isNan;
        }

        public static Angle operator +(Angle a, Angle b) {
            return new Angle(a.degrees + b.degrees);
        }

        public static bool operator >(Angle left, Angle right) {
            // Ordering is false whenever either side is NaN, so such comparisons never hold.
            return left.degrees > right.degrees && !left.isNan && !right.isNan;
        }

        public static bool operator <(Angle left, Angle right) {
            return left.degrees < right.degrees && !left.isNan && !right.isNan;
        }

        public static Angle operator -(Angle a, Angle b) {
            // The difference is normalised, so 10 - 30 gives 340, not -20.
            return new Angle(a.degrees - b.degrees);
        }

        public static implicit operator decimal(Angle value) {
            return value.degrees;
        }

        public static implicit operator Angle(decimal value) {
            return new Angle(value);
        }

        public static explicit operator double(Angle value) {
            return (double)value.degrees;
        }

        public static explicit operator Angle(double value) {
            return new Angle((decimal)value);
        }

        public override bool Equals(object other) {
            if (!(other is Angle)) {
                return false;
            }

            return this.Equals((Angle)other);
        }

        /// <summary>
        /// Compares degrees only, as CompareTo and GetHashCode also do, so hashing stays consistent
        /// with this method.
        /// </summary>
        public bool Equals(Angle other) {
            return this.degrees == other.degrees;
        }

        public int CompareTo(Angle other) {
            return this.degrees.CompareTo(other.degrees);
        }

        public override int GetHashCode() {
            return this.degrees.GetHashCode();
        }

        public string ToString(string formatString) {
            // Formats the raw degrees and ignores the NaN flag.
            return this.degrees.ToString(formatString);
        }

        public override string ToString() {
            var retVal = string.Empty;
            if (isNan)
                retVal = "NA";
            else
                retVal = this.degrees.ToString();
            return retVal;
        }
    }
}
