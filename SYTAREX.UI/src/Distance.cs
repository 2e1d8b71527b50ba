/*
 * Holds a length as a decimal count of millimetres, plus a flag marking a not-available value. It
 * converts to and from kilometres, metres, centimetres, yards, miles, feet, inches and mils
 * through a chain of fixed factors. Factories and TryParse multiply input into millimetres, the
 * read-only properties divide back out, and the unit-aware ToString and SmartFormat build display
 * text from those properties. Only AsNaN sets the flag; it drives the "NA" text and TryParse's
 * result, while arithmetic, ordering, Equals and the decimal conversion read only the number.
 * SmartFormat picks a unit by size within the metric or imperial system, defaulting to
 * GlobalUnits.System.
 */
using System;
using System.Diagnostics;
using System.Linq;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace SYTAREX.UI
{
    /// <summary>
    /// The debugger shows the raw millimetre field next to the derived inch value.
    /// </summary>
    [DebuggerDisplay("Milimeters: {millimeters} Inches: {Inches}")]
    public struct Distance : IEquatable<Distance>, IComparable<Distance>
    {
        private static readonly decimal metersPerKilometer = 1000.0m; //1 km = 1000 m
        private static readonly decimal centimetersPerMeter = 100.0m; //1 m = 100 cm
        private static readonly decimal millimetersPerCentimeter = 10.0m; //1 cm = 10 mm

        private static readonly decimal millimetersPerKilometer = metersPerKilometer
            * centimetersPerMeter
            * millimetersPerCentimeter; //1 km = 1000000 mm

        /// <summary>
        /// Built from a double literal; the decimal(double) constructor yields exactly 25.4 here.
        /// Every inch, foot, yard and mil conversion passes through this factor.
        /// </summary>
        private static readonly decimal millimetersPerInch = new decimal(25.4); //1 in = 25.4 mm
        private static readonly decimal kilometersPerMile = new decimal(1609344) * new decimal(0.000001); //1 mi = 1.609344 km

        private static readonly decimal centimetersPerInch = 2.54m; //1 in = 2.54 cm

        private static readonly decimal inchesPerFoot = new decimal(12.0);
        private static readonly decimal feetPerYard = new decimal(3.0);

        /// <summary>
        /// Evaluated as 100 / (2.54 × 12) = 100 / 30.48 and kept to decimal's full precision of
        /// roughly 28 digits.
        /// </summary>
        private static readonly decimal feetPerMeter = centimetersPerMeter / (centimetersPerInch * inchesPerFoot); //1 m = 39.37 in / 12 in/ft = 3.2808 ft
        private static readonly decimal inchesPerMeter = centimetersPerMeter / centimetersPerInch;   //1 m = 100 cm / 2.54 cm/inch 


        private readonly decimal millimeters;

        /// <summary>
        /// Set only by AsNaN; default(Distance) leaves it false, so an uninitialised Distance is a
        /// valid 0 mm.
        /// </summary>
        bool isNaN;

        public Distance(decimal millimeters)
        {
            this.millimeters = millimeters;
            this.isNaN = false;
        }

        public static bool IsNaN(Distance d)
        {
            return d.isNaN;
        }

        public decimal Millimeters { get { return millimeters; } }

        public decimal Kilometers
        {
            get
            {
                // Divides by 1,000,000, so 2,500,000 mm gives 2.5 km.
                return millimeters / millimetersPerKilometer;
            }
        }

        public decimal Meters
        {
            get
            {
                // Divides by 10 × 100 = 1000, so 2500 mm gives 2.5 m.
                return (this.millimeters / (millimetersPerCentimeter * centimetersPerMeter));
            }
        }

        public decimal Centimeters
        {
            get
            {
                return this.millimeters / millimetersPerCentimeter;
            }
        }

        public decimal Yards
        {
            get
            {
                // Goes through inches and feet in turn: 914.4 mm / 25.4 = 36 in, / 12 = 3 ft, / 3
                // = 1 yd.
                return this.millimeters / millimetersPerInch / inchesPerFoot / feetPerYard;
            }
        }

        public decimal Miles
        {
            get
            {
                // Goes through kilometres: 1,609,344 mm / 1,000,000 = 1.609344 km, / 1.609344 = 1
                // mile.
                return (this.millimeters / millimetersPerKilometer / kilometersPerMile);
            } 

        }


        public decimal Feet
        {
            get
            {
                return (this.millimeters / millimetersPerInch / inchesPerFoot);
            }
        }

        public decimal Mils
        {
            get
            {
                // Converts inches to thousandths of an inch, so 0.0254 mm / 25.4 × 1000 = 1 mil.
                return (this.millimeters / millimetersPerInch * 1000.0m);
            }
        }

        public decimal Inches
        {
            get
            {
                return this.millimeters / millimetersPerInch;
            }
        }


        #region "Factory Methods"

        /// <summary>
        /// Lenient conversion that never yields NA. Null or DBNull give Default, a boxed decimal is
        /// used as millimetres, and an empty string gives Default. Other values are parsed from
        /// ToString under the current culture with any exception swallowed, so unparsable input
        /// also yields Default.
        /// </summary>
        public static Distance ToDistance(Object Value, decimal Default = 0.0m)
        {
            if (Value == null || Value is DBNull)
            {
                return (Default);
            }
            if (Value is decimal)
            {
                return new Distance((decimal)Value);
            }
            try
            {
                // The as-cast is null for non-strings, so only a real empty string takes this
                // early return.
                if ((Value as string) == "") { return new Distance(Default); }
                decimal x = decimal.Parse(Value.ToString());
                return new Distance(x);
            }
            catch { }
            return new Distance(Default);
        }

        /// <summary>
        /// Stricter than ToDistance: null gives defaultValue, DBNull gives NA, the listed numeric
        /// types go through Convert.ToDecimal, empty text gives defaultValue, and text that fails a
        /// current-culture parse falls through to the NA preset.
        /// </summary>
        public static Distance FromObject(object objectValue, decimal defaultValue)
        {
            Distance converted = Distance.AsNaN();
            if (objectValue == null)
            {
                return new Distance(defaultValue);
            }
            if (objectValue is System.DBNull)
            {
                return Distance.AsNaN();
            }

            // Convert.ToDecimal throws OverflowException for a double or float beyond decimal's
            // range or not a number; nothing here catches it.
            if (objectValue is decimal || objectValue is double || objectValue is float || objectValue is int || objectValue is long)
            {
                return new Distance(Convert.ToDecimal(objectValue));
            }
            else if (SafeDataCaster.ToString(objectValue).IsNullOrEmpty())
            {
                return new Distance(defaultValue);
            }
            else
            {
                decimal result;
                // The whole ToString text must parse under the current culture, so text with a
                // unit suffix such as "12 mm" fails and yields NA.
                if (decimal.TryParse(objectValue.ToString(), out result))
                {
                    return new Distance(result);
                }
            }
            return converted;
        }

        public static Distance FromKilometers(decimal value)
        {
            return new Distance(value * Distance.millimetersPerKilometer);
        }

        public static Distance FromMeters(decimal value)
        {
            return new Distance(value * millimetersPerCentimeter * centimetersPerMeter);
        }

        public static Distance FromCentimeters(decimal value)
        {
            return new Distance(value * millimetersPerCentimeter);
        }

        public static Distance FromYards(decimal value)
        {
            // One yard is 3 × 12 × 25.4 = 914.4 mm.
            return new Distance(value * feetPerYard * inchesPerFoot * millimetersPerInch);
        }

        public static Distance FromMiles(decimal value)
        {
            // One mile is 1.609344 × 1,000,000 = 1,609,344 mm.
            return new Distance(value * kilometersPerMile * millimetersPerKilometer);
        }

        public static Distance FromFeet(decimal value)
        {
            // One foot is 12 × 25.4 = 304.8 mm.
            return new Distance(value * inchesPerFoot * millimetersPerInch);
        }

        public static Distance FromInches(decimal value)
        {
            return new Distance(value * millimetersPerInch);
        }

        public static Distance FromMils(decimal value)
        {
            // Divides before multiplying: 1 mil is 1 / 1000 × 25.4 = 0.0254 mm.
            return new Distance(value / 1000 * millimetersPerInch);
        }

        public static Distance AsNaN()
        {
            // default(Distance) holds 0 mm, so an NA value converts to 0m and sorts as 0.
            Distance result = default(Distance);
            result.isNaN = true;
            return result;
        }

        #endregion

        #region "Customised Parse (works for distrupted text)"

        //Takes any text and parses it into a Distance object based on a specific unit.
        //E.g. ABC125.0cde gives 125.0 mm (the default)
        public static bool TryParse(string text, DistanceUnit unit, out Distance theDistance)
        {
            // Only the text returned by JustNumbers is parsed; the unit comes from the argument,
            // never from the text.
            string JustNumberString = text.JustNumbers();

            // Deletes the last '.' until one remains, so "3.1.4" becomes "3.14".
            while (JustNumberString.Where((c, index) => c == '.').Count() > 1) { JustNumberString = JustNumberString.Remove(JustNumberString.LastIndexOf('.'), 1); }


            // Preset to NA so blank text, a failed parse or an unhandled unit all end with the
            // flag set and a false return.
            theDistance = Distance.AsNaN();
            if (!string.IsNullOrWhiteSpace(JustNumberString))
            {
                decimal decimalValue = 0.0m;
                // Invariant culture makes '.' the only decimal separator; NumberStyles.Number also
                // allows a sign, surrounding spaces and ',' group separators.
                if (decimal.TryParse(JustNumberString, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimalValue))
                {
                    // Each case scales the number into millimetres: "2" with ft gives 609.6 mm,
                    // and with mils gives 0.0508 mm.
                    switch (unit)
                    {
                        case DistanceUnit.cm:
                            theDistance = Distance.FromCentimeters(decimalValue);
                            break;
                        case DistanceUnit.m:
                            theDistance = Distance.FromMeters(decimalValue);
                            break;
                        case DistanceUnit.km:
                            theDistance = Distance.FromKilometers(decimalValue);
                            break;
                        case DistanceUnit.mils:
                            theDistance = Distance.FromMils(decimalValue);
                            break;
                        case DistanceUnit.IN:
                            theDistance = Distance.FromInches(decimalValue);
                            break;
                        case DistanceUnit.ft:
                            theDistance = Distance.FromFeet(decimalValue);
                            break;
                        case DistanceUnit.Mile:
                            theDistance = Distance.FromMiles(decimalValue);
                            break;
                        // None and Auto are read as plain millimetres, the same as mm.
                        case DistanceUnit.None:
                        case DistanceUnit.mm:
                        case DistanceUnit.Auto:
                            theDistance = new Distance(decimalValue);
                            break;
                        // A unit with no case here leaves theDistance as NA, so the method returns
                        // false even when the digits parsed.
                        default:
                            break;
                    }
                }
            }
            return !(theDistance.isNaN); //ie we are returning true if the parsing was successful (indicated by NaN not being set)
        }
        #endregion


        #region "Pseudo Constructors"


        public static implicit operator Distance(decimal millimeters)
        {
            return new Distance(millimeters);
        }

        public static implicit operator decimal(Distance a)
        {
            // Returns raw millimetres and drops the flag, so an NA Distance converts to 0.
            return a.millimeters;
        }

        public static explicit operator double(Distance a)
        {
            return (double)a.millimeters;
        }

        #endregion

        #region "operators"
        //Equality Comparison

        public static bool operator ==(Distance a, Distance b)
        {
            // Requires both the number and the flag to match, so AsNaN() != new Distance(0)
            // although both hold 0 mm.
            return (a.millimeters == b.millimeters) && (a.isNaN == b.isNaN); 
        }

        public static bool operator !=(Distance a, Distance b)
        {
            return (a.millimeters != b.millimeters) || (a.isNaN != b.isNaN);
        }

        /// <summary>
        /// Multiplies the raw millimetre values and stores the product as millimetres, so 2 mm * 3
        /// mm gives a Distance of 6; the flag is cleared.
        /// </summary>
        public static Distance operator *(Distance left, Distance right)
        {
            return new Distance(left.millimeters * right.millimeters);
        }

        /// <summary>
        /// Divides the raw values the same way; a zero right operand makes decimal division throw
        /// DivideByZeroException.
        /// </summary>
        public static Distance operator /(Distance left, Distance right)
        {
            return new Distance(left.millimeters / right.millimeters);
        }

        public static Distance operator +(Distance left, Distance right)
        {
            // Addition and subtraction also ignore the flag, so an NA operand acts as 0 mm.
            return new Distance(left.millimeters + right.millimeters);
        }

        public static Distance operator -(Distance left, Distance right)
        {
            return new Distance(left.millimeters - right.millimeters);
        }

        public static Distance operator -(Distance a)
        {
            return new Distance(-a.millimeters);
        }

        public static bool operator >(Distance left, Distance right)
        {
            return left.millimeters > right.millimeters;
        }

        public static bool operator <(Distance left, Distance right)
        {
            return left.millimeters < right.millimeters;
        }



        //Type-safe versions of object-equality members to eliminate possible boxing operations

        public override bool Equals(object obj)
        {
            if (!(obj is Distance))
            {
                return false;
            }

            return this.Equals((Distance)obj);
        }

        public bool Equals(Distance other)
        {
            // Compares only the millimetres, so AsNaN().Equals(new Distance(0)) is true while ==
            // says otherwise; GetHashCode and CompareTo likewise use only the number.
            return this.millimeters == other.millimeters;
        }

        public int CompareTo(Distance other)
        {
            return this.millimeters.CompareTo(other.millimeters);
        }

        public override int GetHashCode()
        {
            return this.millimeters.GetHashCode();
        }


        //"ToString" always returns current value in mm
        //use the method to get string from in's or mm's

        public override string ToString()
        {
            string returnVal = string.Empty;
            
            if (isNaN == true)
            {
                returnVal = "NA";
            }
            else
            {
                // Current-culture formatting keeps the stored scale, so 12.50m prints as "12.50".
                returnVal = this.millimeters.ToString();
            }

            return returnVal;
        }

        /// <summary>
        /// roundTo goes to Math.Round, which throws ArgumentOutOfRangeException outside 0–28 and
        /// rounds midpoints to even. The 0.### pattern then rounds again to three decimals, so
        /// roundTo only changes output below 3: 2.5 cm with roundTo 0 prints 2.
        /// </summary>
        public string ToString(DistanceUnit unit, int roundTo = 15)
        {
            string returnVal = string.Empty;

            if (isNaN == true) { return "NA"; }

            switch (unit)
            {
                case DistanceUnit.cm:
                    returnVal = string.Format("{0:0.### } cm", Math.Round(this.Centimeters, roundTo));
                    break;
                case DistanceUnit.ft:
                    returnVal = string.Format("{0:0.### } '", Math.Round(this.Feet, roundTo));
                    break;
                case DistanceUnit.IN:
                    returnVal = string.Format("{0:0.### } \"", Math.Round(this.Inches, roundTo));
                    break;
                case DistanceUnit.km:
                    returnVal = string.Format("{0:0.### } km", Math.Round(this.Kilometers, roundTo));
                    break;
                case DistanceUnit.m:
                    returnVal = string.Format("{0:0.### } m", Math.Round(this.Meters, roundTo));
                    break;
                case DistanceUnit.Mile:
                    returnVal = string.Format("{0:0.### } mile", Math.Round(this.Miles, roundTo));
                    break;
                case DistanceUnit.mils:
                    returnVal = string.Format("{0:0.### } mils", Math.Round(this.Mils, roundTo));
                    break;
                // None, Auto, mm and any unlisted unit print as millimetres.
                default:  //mm
                    returnVal = string.Format("{0:0.### } mm", Math.Round(this.Millimeters, roundTo));
                    break;
            }

            return returnVal;
        }
        #endregion


        public static DistanceUnit ParseUnit(string s, DistanceUnit defaultUnit = DistanceUnit.None)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultUnit;
            }
            DistanceUnit result;
            if (!TryParseUnit(s, out result))
            {
                return defaultUnit;
            }

            return result;
        }

        public static bool TryParseUnit(string s, out DistanceUnit result)
        {
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    result = (DistanceUnit)Enum.Parse(typeof(DistanceUnit), s, ignoreCase: true);
                    return true;
                }
                catch { }
            }

            result = DistanceUnit.None;
            return false;
        }

        public string SmartFormat()
        {
            return SmartFormat(GlobalUnits.System);
        }

        public string SmartFormat(UnitsSystems UnitSystem)
        {
            // This string is spliced into each custom format after the digit placeholders, so its
            // characters become part of the pattern.
            string DecPointString = StaticLocalization.ExtraDecimalPointStringHash;

            // Metric = 0
            // English = 1

            if (UnitSystem == UnitsSystems.Metric)
            {
                // Metric thresholds by size: under 10 mm stays in mm with two decimals, and under
                // 1000 mm shows cm. From 1,000,000 mm up shows km, and the range between shows
                // metres; 254 mm shows 25.4 in cm and 2500 mm shows 2.5 in m. Any negative value
                // is under 10 and prints in mm.
                if (this.millimeters < 10.0m)
                {
                    return string.Format(("{0:0.##" + DecPointString + "}mm"), this.millimeters); 
                } 
                else if (this.millimeters < 1000.0m)
                {
                    return string.Format(("{0:0.###" + DecPointString + "}cm"), this.Centimeters); 
                }
                else if (this.Kilometers >= 1.0m)
                {
                    return string.Format(("{0:0.####" + DecPointString + "}km"), this.Kilometers);  
                }
                
                return string.Format(("{0:0.###" + DecPointString + "}m"), this.Meters);

            }
            else if (UnitSystem == UnitsSystems.Imperial)
            {
                // Under one foot (304.8 mm) prints inches to one decimal; under one mile prints
                // whole feet and leftover inches; otherwise prints miles to three decimals.
                if (this.Feet < 1.0m)
                {
                    return string.Format(("{0:0.#" + DecPointString + "}\""), this.Inches); 
                }
                else if (this.Miles < 1.0m)
                {
                    
                    // Truncate drops the fraction toward zero and % 12 keeps the fractional
                    // inches: 1000 mm is 3.2808 ft and 39.37 in, giving 3 feet and 39.37 % 12 =
                    // 3.37, shown as 3.4 inches.
                    decimal decFt = Math.Truncate(this.Feet);
                    return string.Format(("{0:0}' {1:0.#" + DecPointString + "}\""), decFt, (this.Inches % 12));
                }
                
                return string.Format(("{0:0.###" + DecPointString + "}mi."), this.Miles);

            }
            // Any UnitsSystems value other than Metric or Imperial yields an empty string.
            return "";

        }
    }
}
