/*
 * Holds a voltage as a decimal count of millivolts, plus a flag marking a not-available value. It
 * converts to and from volts, loose objects, free text and unit names. Factories and TryParse
 * scale input into millivolts through the constructor, which clears the flag; only AsNaN sets it.
 * The flag yields "NA" from both ToString forms, makes TryParse return false, and carries through
 * + and -. The other operators, Equals, CompareTo and the decimal conversion read only the number.
 * SmartFormat picks mV or V by magnitude.
 */
using System;
using System.Linq;
using SYTAREX.Services;
using SYTAREX.UI.Services;

namespace SYTAREX.UI
{
    public struct Voltage : IEquatable<Voltage>, IComparable<Voltage>
    {
        /// <summary>
        /// Volts divides by this and FromVolts multiplies by it, so 1.5 V corresponds to 1500 mV.
        /// </summary>
        private static readonly decimal millivoltsPerVolt = new decimal(1000);
        private static readonly decimal voltsPerMillivolt = new decimal(0.001);

        private readonly decimal millivolts;

        /// <summary>
        /// Set only by AsNaN; default(Voltage) leaves it false, so an uninitialised Voltage is a
        /// valid 0 mV.
        /// </summary>
        bool isNaN;

        public Voltage(decimal millivolts)
        {
            this.millivolts = millivolts;
            this.isNaN = false;
        }

        public static bool IsNaN(Voltage d)
        {
            return d.isNaN;
        }

        public decimal Millivolts { get { return millivolts; } }

        public decimal Volts
        {
            get
            {
                return millivolts / millivoltsPerVolt;
            }
        }


        #region "Factory Methods"

        /// <summary>
        /// Lenient conversion that never yields NA. Null or DBNull give Default, a boxed decimal is
        /// taken as millivolts, and an empty string gives Default. Other values are parsed from
        /// ToString under the current culture, with any exception swallowed so bad input also gives
        /// Default.
        /// </summary>
        public static Voltage ToVoltage(Object Value, decimal Default = 0.0m)
        {
            if (Value == null || Value is DBNull)
            {
                return (Default);
            }
            if (Value is decimal)
            {
                return new Voltage((decimal)Value);
            }
            try
            {
                // The as-cast is null for non-strings, so this matches only a real empty string.
                if ((Value as string) == "") { return new Voltage(Default); }
                decimal x = decimal.Parse(Value.ToString());
                return new Voltage(x);
            }
            catch { }
            return new Voltage(Default);
        }

        /// <summary>
        /// Null gives defaultValue but DBNull gives NA. The numeric types listed, here including
        /// short, go through Convert.ToDecimal, and empty text gives defaultValue. Text that fails
        /// a current-culture parse falls through to the NA preset.
        /// </summary>
        public static Voltage FromObject(object objectValue, decimal defaultValue)
        {
            Voltage converted = Voltage.AsNaN();
            if (objectValue == null)
            {
                return new Voltage(defaultValue);
            }
            if (objectValue is System.DBNull)
            {
                return Voltage.AsNaN();
            }

            // Convert.ToDecimal throws OverflowException for a double or float out of decimal's
            // range or not a number, and this method does not catch it.
            if (objectValue is decimal || objectValue is double || objectValue is float || objectValue is int || objectValue is long || objectValue is short)
            {
                return new Voltage(Convert.ToDecimal(objectValue));
            }
            else if (SafeDataCaster.ToString(objectValue).IsNullOrEmpty())
            {
                return new Voltage(defaultValue);
            }
            else
            {
                decimal result;
                if (decimal.TryParse((string)objectValue, out result))
                {
                    return new Voltage(result);
                }
            }
            return converted;
        }

        public static Voltage FromVolts(decimal value)
        {
            return new Voltage(value * Voltage.millivoltsPerVolt);
        }



        public static Voltage AsNaN()
        {
            Voltage result = default(Voltage);
            // The number stays 0, so an NA Voltage converts to 0m and sorts as 0.
            result.isNaN = true;
            return result;
        }

        
        #endregion

        #region "Customised Parse (works for distrupted text)"

        //Takes any text and parses it into a Voltage object based on a specific unit.
        //E.g. ABC125.0cde gives 125.0 mV (the default)
        public static bool TryParse(string text, VoltageUnit unit, out Voltage  theVoltage)
        {
            // Only the text returned by JustNumbers is parsed; the unit comes from the argument.
            string JustNumberString = text.JustNumbers();

            // Removes the last '.' until one remains, so "1.2.5" becomes "1.25".
            while (JustNumberString.Where((c, index) => c == '.').Count() > 1) { JustNumberString = JustNumberString.Remove(JustNumberString.LastIndexOf('.'), 1); }


            // Preset to NA so blank text, a failed parse or a unit without a case all return
            // false.
            theVoltage = Voltage.AsNaN();
            if (!string.IsNullOrWhiteSpace(JustNumberString))
            {
                decimal decimalValue = 0.0m;
                // Invariant culture makes '.' the decimal separator regardless of regional
                // settings.
                if (decimal.TryParse(JustNumberString, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimalValue))
                {
                    // Only mV and V are handled; any other unit, including None (the default of
                    // ParseUnit), leaves the value NA. With V, "1.5" gives 1500 mV.
                    switch (unit)
                    {
                        case VoltageUnit.mV:
                            theVoltage = new Voltage(decimalValue);
                            break;
                        case VoltageUnit.V:
                            theVoltage = Voltage.FromVolts(decimalValue);
                            break;
                    }
                }
            }
            return !(theVoltage.isNaN); //ie we are returning true if the parsing was successful (indicated by NaN not being set)
        }
        #endregion


        #region "Pseudo Constructors"


        public static implicit operator Voltage(decimal millivolts)
        {
            return new Voltage(millivolts);
        }

        public static implicit operator decimal(Voltage a)
        {
            // Returns raw millivolts and drops the flag, so an NA Voltage gives 0.
            return a.millivolts;
        }

        public static explicit operator double(Voltage a)
        {
            return (double)a.millivolts;
        }

        #endregion

        #region "operators"
        //Equality Comparison

        public static bool operator ==(Voltage a, Voltage b)
        {
            // Both the number and the flag must match, so AsNaN() != new Voltage(0) though both
            // hold 0 mV.
            return (a.millivolts == b.millivolts) && (a.isNaN == b.isNaN);
        }

        public static bool operator !=(Voltage a, Voltage b)
        {
            return (a.millivolts != b.millivolts) || (a.isNaN != b.isNaN);
        }

        /// <summary>
        /// Multiplies raw millivolt values and stores the product as millivolts, so 2 mV * 3 mV
        /// gives 6 mV with the flag cleared. Division likewise throws DivideByZeroException on a
        /// zero right operand.
        /// </summary>
        public static Voltage operator *(Voltage left, Voltage right)
        {
            return new Voltage(left.millivolts * right.millivolts);
        }

        public static Voltage operator /(Voltage left, Voltage right)
        {
            return new Voltage(left.millivolts / right.millivolts);
        }

        public static Voltage operator +(Voltage left, Voltage right)
        {
            // Unlike the other operators here, + and - return NA when either side is NA instead of
            // treating it as 0.
            if (left.isNaN || right.isNaN) return AsNaN();
            return new Voltage(left.millivolts + right.millivolts);
        }

        public static Voltage operator -(Voltage left, Voltage right)
        {
            if (left.isNaN || right.isNaN) return AsNaN();
            return new Voltage(left.millivolts - right.millivolts);
        }

        public static Voltage operator -(Voltage a)
        {
            // Negation ignores the flag, so -AsNaN() is a valid 0 mV.
            return new Voltage(-a.millivolts);
        }

        public static bool operator >(Voltage left, Voltage right)
        {
            return left.millivolts > right.millivolts;
        }

        public static bool operator <(Voltage left, Voltage right)
        {
            return left.millivolts < right.millivolts;
        }



        //Type-safe versions of object-equality members to eliminate possible boxing operations

        public override bool Equals(object obj)
        {
            if (!(obj is Voltage))
            {
                return false;
            }

            return this.Equals((Voltage)obj);
        }

        public bool Equals(Voltage other)
        {
            // Compares only millivolts, so AsNaN().Equals(new Voltage(0)) is true while == is
            // false; GetHashCode and CompareTo also ignore the flag.
            return this.millivolts == other.millivolts;
        }

        public int CompareTo(Voltage other)
        {
            return this.millivolts.CompareTo(other.millivolts);
        }

        public override int GetHashCode()
        {
            return this.millivolts.GetHashCode();
        }

        //"ToString" always returns current value in mV
        //use the method to get string in V or mV

        public override string ToString()
        {
            if (isNaN == true)
            {
                return "NA";
            }
            else
            {
                // Current-culture text keeps the stored scale, so 12.50m prints "12.50".
                return this.millivolts.ToString();
            }
        }

        public string ToString(VoltageUnit unit)
        {
            if (isNaN == true) { return "NA"; }

            // Any unit other than V, including None, prints millivolts; 0.### rounds to three
            // decimals, so 1234.5678 mV shows as 1.235 V.
            if (unit == VoltageUnit.V)
            {
                return string.Format("{0:0.### } V", this.Volts);
            }
            else
            {
                return string.Format("{0:0.### } mV", this.Millivolts);
            }
        }
        #endregion

        public static VoltageUnit ParseUnit(string s, VoltageUnit defaultUnit = VoltageUnit.None)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultUnit;
            }
            VoltageUnit result;
            if (!TryParseUnit(s, out result))
            {
                return defaultUnit;
            }

            return result;
        }

        public static bool TryParseUnit(string s, out VoltageUnit result)
        {
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    // Case-insensitive name match that also accepts a numeric string even if no
                    // member has that value; any other text throws, is caught, and gives None with
                    // a false return.
                    result = (VoltageUnit)Enum.Parse(typeof(VoltageUnit), s, ignoreCase: true);
                    return true;
                }
                catch { }
            }

            result = VoltageUnit.None;
            return false;
        }

        public string SmartFormat()
        {
            return SmartFormat(GlobalUnits.System);
        }

        /// <summary>
        /// UnitSystem is not read. Below 1000 mV prints millivolts to two decimals, otherwise volts
        /// to three, so 1500 mV shows 1.5 V. Negative values are below 1000 and stay in mV.
        /// </summary>
        public string SmartFormat(UnitsSystems UnitSystem)
        {
            string DecPointString = StaticLocalization.ExtraDecimalPointStringHash;
            if (millivolts < 1000.0m)
            {
                return string.Format(("{0:0.##" + DecPointString + "}mV"), this.millivolts); 
            }
            
            return string.Format(("{0:0.###" + DecPointString + "}V"), this.Volts);

        }
    }
}
