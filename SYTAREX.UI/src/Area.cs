/*
 * Holds an area as a decimal count of square millimetres, plus a flag that marks a value as not
 * available (NA). It converts that area to and from square inches, loose objects, free text and
 * unit names. Every factory, parse, operator and conversion that yields a number goes through the
 * single-argument constructor, which clears the flag; only AsNaN sets it. The flag produces the
 * text "NA" in both ToString forms and decides TryParse's result. Arithmetic, ordering, Equals and
 * the decimal conversion read only the stored number.
 */
using System;
using System.Diagnostics;
using System.Linq;
using SYTAREX.Services;

namespace SYTAREX.UI
{
    [DebuggerDisplay("Milimeters: {millimeters} Inches: {Inches}")]
    public struct Area : IEquatable<Area>, IComparable<Area>
    {
        /// <summary>
        /// Square inches in one square millimetre: 1000 mm² gives 1000 × 0.00155 = 1.55 in², and
        /// FromInchesSquared divides by the same factor to go back.
        /// </summary>
        private static readonly decimal inSqPermmSq = 0.00155m;

        private readonly decimal mmSq;

        /// <summary>
        /// Set only by AsNaN; default(Area) leaves it false, so an uninitialised Area reads as a
        /// valid 0 mm² rather than NA.
        /// </summary>
        bool isNaN;

        public Area(decimal mmSq)
        {
            this.mmSq = mmSq;
            this.isNaN = false;
        }

        public static bool IsNaN(Area d)
        {
            return d.isNaN;
        }

        public decimal MmSq { get { return mmSq; } }

        public decimal inSq
        {
            get { return mmSq * inSqPermmSq; }
        }

        #region "Factory Methods"

        /// <summary>
        /// Lenient conversion that never yields NA. Null or DBNull give Default, a boxed decimal is
        /// taken as mm², and an empty string gives Default. Anything else is parsed from its
        /// ToString text under the current culture, and any parse exception is swallowed so the
        /// result falls back to Default; the string "abc" yields new Area(Default).
        /// </summary>
        public static Area ToArea(Object Value, decimal Default = 0.0m)
        {
            if (Value == null || Value is DBNull)
            {
                // Default passes through the implicit decimal-to-Area operator, which is the same
                // as new Area(Default).
                return (Default);
            }
            if (Value is decimal)
            {
                return new Area((decimal)Value);
            }
            try
            {
                // The as-cast is null for non-strings, so this test matches only an actual empty
                // string.
                if ((Value as string) == "") { return new Area(Default); }
                decimal x = decimal.Parse(Value.ToString());
                return new Area(x);
            }
            catch { }
            return new Area(Default);
        }

        /// <summary>
        /// Stricter than ToArea: null gives defaultValue but DBNull gives NA, the five numeric
        /// types listed go through Convert.ToDecimal, and text that fails a current-culture parse
        /// falls through to the NA preset held in converted.
        /// </summary>
        public static Area FromObject(object objectValue, decimal defaultValue)
        {
            Area converted = Area.AsNaN();
            if (objectValue == null)
            {
                return new Area(defaultValue);
            }
            if (objectValue is System.DBNull)
            {
                return Area.AsNaN();
            }

            // Convert.ToDecimal throws OverflowException for a double or float outside decimal's
            // range or not a number, and nothing here catches it.
            if (objectValue is decimal || objectValue is double || objectValue is float || objectValue is int || objectValue is long)
            {
                return new Area(Convert.ToDecimal(objectValue));
            }
            else if (SafeDataCaster.ToString(objectValue).IsNullOrEmpty())
            {
                return new Area(defaultValue);
            }
            else
            {
                decimal result;
                // The whole ToString text must parse under the current culture, so text with a
                // unit suffix such as "12 mm" fails and yields NA.
                if (decimal.TryParse(objectValue.ToString(), out result))
                {
                    return new Area(result);
                }
            }
            return converted;
        }

        public static Area FromInchesSquared(decimal value)
        {
            return new Area(value / inSqPermmSq);
        }

        public static Area AsNaN()
        {
            // default(Area) holds 0 mm², so an NA value converts to 0m through the implicit
            // decimal operator and compares as 0 in the ordering operators.
            Area result = default(Area);
            result.isNaN = true;
            return result;
        }

        #endregion


        #region "Customised Parse (works for distrupted text)"

        //Takes any text and parses it into an Area object based on a specific unit.
        //E.g. ABC125.0cde gives 125.0 mm² (the default)
        public static bool TryParse(string text, AreaUnit unit, out Area theArea)
        {
            // Only the text returned by JustNumbers is parsed below; the unit comes from the
            // argument, never from the text.
            string JustNumberString = text.JustNumbers();

            while (JustNumberString.Where((c, index) => c == '.').Count() > 1) { JustNumberString = JustNumberString.Remove(JustNumberString.LastIndexOf('.'),1);  }  


            // Preset to NA so every early exit reports failure through the flag that the return
            // statement reads.
            theArea = Area.AsNaN();
            if (!string.IsNullOrWhiteSpace(JustNumberString))
            {
                decimal decimalValue = 0.0m;
                // Invariant culture makes '.' the only decimal separator whatever the regional
                // settings; NumberStyles.Number also admits a leading sign, surrounding spaces and
                // ',' group separators.
                if (decimal.TryParse(JustNumberString, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimalValue))
                {
                    // Any unit other than inSq, including None, is read as mm²; "2" with inSq
                    // becomes 2 / 0.00155 ≈ 1290.32 mm².
                    if (unit == AreaUnit.inSq)
                    {
                        theArea = Area.FromInchesSquared(decimalValue);
                    }
                    else
                    {
                        theArea = new Area(decimalValue);
                    }
                }
            }
            return !(theArea.isNaN); //ie we are returning true if the parsing was successful (indicated by NaN not being set)
        }
        #endregion


        #region "Pseudo Constructors"


        public static implicit operator Area(decimal millimeters)
        {
            return new Area(millimeters);
        }

        /// <summary>
        /// Returns the raw mm² and drops the flag, so AsNaN() converts to 0.
        /// </summary>
        public static implicit operator decimal(Area a)
        {
            return a.mmSq;
        }

        public static explicit operator double(Area a)
        {
            return (double)a.mmSq;
        }

        #endregion

        #region "operators"
        //Equality Comparison

        public static bool operator ==(Area a, Area b)
        {
            // Requires both the number and the flag to match, so AsNaN() != new Area(0) even
            // though both hold 0 mm².
            return (a.mmSq == b.mmSq) && (a.isNaN == b.isNaN); 
        }

        public static bool operator !=(Area a, Area b)
        {
            return (a.mmSq != b.mmSq) || (a.isNaN != b.isNaN);
        }


        /// <summary>
        /// Sums the raw values and clears the flag, so adding an NA value gives a valid Area equal
        /// to the other operand.
        /// </summary>
        public static Area operator +(Area left, Area right)
        {
            return new Area(left.mmSq + right.mmSq);
        }

        public static Area operator -(Area left, Area right)
        {
            return new Area(left.mmSq - right.mmSq);
        }

        public static Area operator -(Area a)
        {
            return new Area(-a.mmSq);
        }

        public static bool operator >(Area left, Area right)
        {
            return left.mmSq > right.mmSq;
        }

        public static bool operator <(Area left, Area right)
        {
            return left.mmSq < right.mmSq;
        }



        //Type-safe versions of object-equality members to eliminate possible boxing operations

        public override bool Equals(object obj)
        {
            if (!(obj is Area))
            {
                return false;
            }

            return this.Equals((Area)obj);
        }

        /// <summary>
        /// Unlike ==, compares only mmSq, so AsNaN().Equals(new Area(0)) is true; GetHashCode and
        /// CompareTo likewise use only the number.
        /// </summary>
        public bool Equals(Area other)
        {
            return this.mmSq == other.mmSq;
        }

        public int CompareTo(Area other)
        {
            return this.mmSq.CompareTo(other.mmSq);
        }

        public override int GetHashCode()
        {
            return this.mmSq.GetHashCode();
        }

        //"ToString" always returns current value in mm²
        //use the method to get string from in² or mm²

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
                returnVal = this.mmSq.ToString();
            }

            return returnVal;
        }

        public string ToString(AreaUnit unit)
        {
            string returnVal = string.Empty;
            
            if (isNaN == true) { return "NA"; }

            if (unit == AreaUnit.inSq)
            {
                // The 0.### pattern rounds to at most three decimals and drops trailing zeros:
                // 1000 mm² shows as 1.55.
                returnVal = string.Format("{0:0.### } in", this.inSq);
            }
            else
            {
                returnVal = string.Format("{0:0.### } mm", this.mmSq);
            }

            return returnVal;

        }


        #endregion

        /// <summary>
        /// Null or empty text and names that do not parse both fall back to defaultUnit.
        /// </summary>
        public static AreaUnit ParseUnit(string s, AreaUnit defaultUnit = AreaUnit.None)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultUnit;
            }
            AreaUnit result;
            if (!TryParseUnit(s, out result))
            {
                return defaultUnit;
            }

            return result;
        }

        public static bool TryParseUnit(string s, out AreaUnit result)
        {
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    // Enum.Parse matches member names case-insensitively and also accepts a
                    // numeric string even if no member has that value; any other text throws, is
                    // caught, and leaves None with a false return.
                    result = (AreaUnit)Enum.Parse(typeof(AreaUnit), s, ignoreCase: true);
                    return true;
                }
                catch { }
            }

            result = AreaUnit.None;
            return false;
        }
    }
}
