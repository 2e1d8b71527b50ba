/*
 * Represents a temperature stored in degrees Celsius with a not-a-number flag, and refuses values
 * below absolute zero (-273.15 °C). Factory methods convert Kelvin, Rankine, Fahrenheit and
 * Reamure input to Celsius, and the properties convert back out. TryParse takes a unit from the
 * text through the StringExtn helpers, then parses the number through the matching factory.
 * Arithmetic carries the NaN flag and re-checks the absolute-zero limit.
 */
using System;
using System.Linq;

namespace SYTAREX.UI
{
    public struct Temperature : IEquatable<Temperature>, IComparable<Temperature>
    {
        /// <summary>
        /// The Celsius value. Every other scale is derived from it.
        /// </summary>
        readonly decimal celcius;
        static readonly decimal AbsoluteZero = -273.15m;
        bool isNaN;

        /// <summary>
        /// Throws ArgumentException for any degrees below -273.15, so values built through this
        /// constructor never fall below absolute zero.
        /// </summary>
        public Temperature(decimal degrees)
        {
            if (degrees < AbsoluteZero)
            {
                throw new ArgumentException("The Temperature must be greater than or equal to Absolute Zero");
            }
            this.celcius = degrees;
            this.isNaN = false;
        }

        public static decimal MinValue { get { return AbsoluteZero; } }
        public static decimal MaxValue { get { return decimal.MaxValue; } }

        /// <summary>
        /// Kelvin adds 273.15 (0 °C → 273.15 K). Rankine scales that by 1.8 (0 °C → 491.67).
        /// Fahrenheit is C × 1.8 + 32 (100 °C → 212 °F). Reamure is C × 0.8 (100 °C → 80).
        /// </summary>
        public decimal Kelvin { get { return celcius - AbsoluteZero; } }
        public decimal Reamure { get { return celcius * 0.8m; } }
        public decimal Rankine { get { return (celcius - AbsoluteZero) * 1.8m; } }
        public decimal Fahrenheit { get { return (celcius * 1.8m) + 32; } }

        /// <summary>
        /// Compares the Celsius value only. The NaN flag is not part of this equality, the hash
        /// code or CompareTo.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Temperature)
            {
                Temperature other = (Temperature)obj;
                return (other.celcius == celcius);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return celcius.GetHashCode();
        }

        public bool Equals(Temperature other)
        {
            return celcius == other.celcius;
        }

        public int CompareTo(Temperature other)
        {
            return celcius.CompareTo(other.celcius);
        }

        public static bool IsNaN(Temperature t)
        {
            return t.isNaN;
        }

        /// <summary>
        /// Negative Kelvin is rejected before conversion. 300 K becomes 26.85 °C.
        /// </summary>
        public static Temperature FromKelvin( decimal kelvin)
        {
            if (kelvin < 0.0m)
            {
                throw new ArgumentException("The Kelvin value cannot be less than Absolute Zero.", "kelvin");
            }

            return new Temperature(kelvin + (-273.15m));
        }

        public static Temperature FromRankine(decimal rankine)
        {
            if (rankine < 0.0m)
            {
                throw new ArgumentException("The Rankine value cannot be less than Absolute Zero.", "rankine");
            }

            // 491.67 maps to 0 °C and 0 maps to -273.15 °C.
            return new Temperature((rankine - 491.67m) / 1.8m);
        }

        public static Temperature FromFahrenheit(decimal fahrenheit)
        {
            // -459.67 °F is absolute zero. 212 °F becomes (212 − 32) / 1.8 = 100 °C.
            if (fahrenheit < -459.67m)
            {
                throw new ArgumentException("The Fahrenheit value cannot be less than Absolute Zero.", "fahrenheit");
            }
            return new Temperature((fahrenheit - 32.0m) / 1.8m);
        }

        public static Temperature FromReamure( decimal reamure)
        {
            // -218.52 is absolute zero on this scale (−273.15 × 0.8). 80 becomes 80 × 5 / 4 = 100
            // °C.
            if (reamure < -218.52m)
            {
                throw new ArgumentException("The Reamure value cannot be less than Absolute Zero.", "reamure");
            }

            return new Temperature((reamure * 5.0m) / 4.0m);
        }

        /// <summary>
        /// The parameterless struct constructor skips the absolute-zero check and leaves celcius at
        /// 0, so a NaN reads as 0 °C through any property.
        /// </summary>
        public static Temperature AsNan()
        {
            Temperature t = new Temperature();
            t.isNaN = true;
            return t;
        }

        [Obsolete]
        public string UnitCaption()
        {
            return UnitCaption(TemperatureUnit.C);
        }

        public static string UnitCaption(TemperatureUnit unit)
        {
            string displayFormat = string.Empty;
            switch (unit)
            {
                case TemperatureUnit.C:
                    displayFormat = "°C";
                    break;
                case TemperatureUnit.F:
                    displayFormat = "°F";
                    break;
                default:
                    displayFormat = string.Empty;
                    break;
            }
            return displayFormat;
        }

        /// <summary>
        /// Metric shows Celsius and Imperial shows Fahrenheit, each with at most two decimals.
        /// Other systems return an empty string.
        /// </summary>
        public string SmartFormat(SYTAREX.Services.UnitsSystems unitSystem)
        {
            string s = string.Empty;
            switch (unitSystem)
            {
                case SYTAREX.Services.UnitsSystems.Metric:
                    s = string.Format("{0:0.##}°C", celcius);
                    break;
                case SYTAREX.Services.UnitsSystems.Imperial:
                    s = string.Format("{0:0.##}°F", Fahrenheit);
                    break;
            }
            return s;
        }

        /// <summary>
        /// This Enum.TryParse overload is case-sensitive. An empty or unknown string returns
        /// defaultUnit.
        /// </summary>
        public static TemperatureUnit ParseUnit(string s, TemperatureUnit defaultUnit = TemperatureUnit.None)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultUnit;
            }
            TemperatureUnit theUnit;
            if (Enum.TryParse(s, out theUnit))
            {
                defaultUnit = theUnit;
            }
            return defaultUnit;
        }

        /// <summary>
        /// Whitespace-only input is rejected without parsing. A failed Enum.Parse is swallowed and
        /// reported as false with result None.
        /// </summary>
        public static bool TryParseUnit(string s, out TemperatureUnit result)
        {
            bool OK = false;
            result = TemperatureUnit.None;
            if (!string.IsNullOrWhiteSpace(s))
            {
                try
                {
                    result = (TemperatureUnit)Enum.Parse(typeof(TemperatureUnit), s);
                    OK = true;
                }
                catch
                {
                }
            }
            return OK;
        }

        /// <summary>
        /// The StringExtn.NoNumbers result is compared with "na" ignoring case, and a match returns
        /// true with a NaN temperature. Otherwise it is tried as a TemperatureUnit name, and None
        /// (treated as Celsius) is kept when it is not one. The number is then parsed with that
        /// unit.
        /// </summary>
        public static bool TryParse(string text, out Temperature theTemperature)
        {
            bool OK = false;
            TemperatureUnit theUnit = TemperatureUnit.None;
            string numericalValues = StringExtn.NoNumbers(text);
            theTemperature = AsNan();
            if (string.Compare(numericalValues, "na", StringComparison.OrdinalIgnoreCase) == 0)
            {
                OK = true;
            }
            else 
            {
                if (!string.IsNullOrEmpty(numericalValues))
                {
                    // The return value is ignored because a failed parse leaves theUnit at None.
                    TryParseUnit(numericalValues, out theUnit);
                }
                OK = TryParse(text, theUnit, out theTemperature);
            }
            return OK;
        }

        /// <summary>
        /// Extra '.' characters are removed from the end until one remains. A value below absolute
        /// zero in its unit makes the factory throw ArgumentException instead of returning false.
        /// </summary>
        public static bool TryParse(string text, TemperatureUnit unit, out Temperature theTemperature)
        {
            string justNumbers = StringExtn.JustNumbers(text);
            while (justNumbers.Where((c, index) => c == '.').Count() > 1)
            {
                justNumbers = justNumbers.Remove(justNumbers.LastIndexOf('.'), 1);
            }

            // Starts as NaN so a failed parse or an unlisted unit returns false.
            theTemperature = AsNan();
            if (!string.IsNullOrWhiteSpace(justNumbers))
            {
                decimal udsTemperature = 0.0m;
                if (decimal.TryParse(justNumbers, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out udsTemperature))
                {
                    switch (unit)
                    {
                        case TemperatureUnit.None:
                        case TemperatureUnit.C:
                            theTemperature = new Temperature(udsTemperature);
                            break;
                        case TemperatureUnit.F:
                            theTemperature = FromFahrenheit(udsTemperature);
                            break;
                        case TemperatureUnit.K:
                            theTemperature = FromKelvin(udsTemperature);
                            break;
                        case TemperatureUnit.Ra:
                            theTemperature = FromRankine(udsTemperature);
                            break;
                        case TemperatureUnit.Re:
                            theTemperature = FromReamure(udsTemperature);
                            break;
                        default:
                            break;
                    }
                }
            }

            return (!theTemperature.isNaN);
        }

        /// <summary>
        /// Compares both the value and the flag, so two NaN values are equal and a NaN differs from
        /// 0 °C.
        /// </summary>
        public static bool operator ==(Temperature a, Temperature b)
        {
            return a.celcius == b.celcius && a.isNaN == b.isNaN;
        }

        public static bool operator !=(Temperature a, Temperature b)
        {
            return (a.celcius != b.celcius || a.isNaN != b.isNaN);
        }

        /// <summary>
        /// Adds the Celsius values directly (20 + 30 = 50 °C). A sum below absolute zero makes the
        /// constructor throw ArgumentException.
        /// </summary>
        public static Temperature operator +(Temperature a, Temperature b)
        {
            if (a.isNaN || b.isNaN) return AsNan();
            return new Temperature(a.celcius + b.celcius);
        }

        /// <summary>
        /// Operands below absolute zero throw ArgumentException, and the result is checked
        /// separately. For example, -200 °C minus 100 °C gives -300 and throws OverflowException.
        /// </summary>
        public static Temperature operator -(Temperature a, Temperature b)
        {
            if (a.isNaN || b.isNaN) return AsNan();
            decimal cel = a.celcius - b.celcius;
            if (a.celcius < -273.15m || b.celcius < -273.15m)
            {
                throw new ArgumentException("Operands must be greater than or equal to Absolute Zero.");
            }
            if (cel < -273.15m)
            {
                throw new OverflowException("The result of the calculation cannot be less than Absolute Zero");
            }
            return new Temperature(cel);
        }

        public static implicit operator decimal(Temperature theTemperature)
        {
            return theTemperature.celcius;
        }

        /// <summary>
        /// Values below -273.15 throw ArgumentException before reaching the constructor.
        /// </summary>
        public static implicit operator Temperature(decimal celcius)
        {
            if (celcius < -273.15m)
            {
                throw new ArgumentException("The temperature cannot be less than Absolute Zero.");
            }
            return new Temperature(celcius);
        }

        public static explicit operator double(Temperature theTemperature)
        {
            return (double)theTemperature.celcius;
        }
    }
}
