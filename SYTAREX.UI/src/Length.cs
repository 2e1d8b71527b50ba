using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;
using SYTAREX.Services;
using SYTAREX.UI.Services;



namespace SYTAREX.UI
{
    /// <summary>
    /// Represents a distance or length at millimeters precision.
    /// </summary>
    [DebuggerDisplay("Millimeters: {mm} Unit: {Unit}")]
    public struct Length
    {
        /// <summary>
        /// Constructs a new <see cref="Length"/>
        /// from the given millimeter counts.
        /// Use the extension properties for
        /// specific of unit values.
        /// </summary>
        /// <param name="millimeters">Millimeteres</param>
        public Length(decimal millimeters)
            : this()
        {
            // The millimetre count is the only stored magnitude; every unit property converts from
            // it.
            this.millimeters = millimeters;
            this.lengthUnit = LengthUnit.mm;
            this.isNaN = false;
        }

        /// <summary>
        /// Constructs a new Length from the given millimeter counts.
        /// Use the extension properties for
        /// specific of unit values.
        /// </summary>
        /// <param name="millimeters">Millimeteres</param>
        /// <param name="lengthUnit">Starting unit to use in the display properties</param>
        public Length(decimal millimeters, LengthUnit lengthUnit)
            : this()
        {
            this.millimeters = millimeters;
            this.lengthUnit = lengthUnit;
            this.isNaN = false;
        }

        /// <summary>
        /// Same as the single-argument constructor, written as a factory.
        /// </summary>
        public static Length FromMillimeters(decimal millimeters)
        {
            Length l = new Length();
            l.millimeters = millimeters;
            l.lengthUnit = LengthUnit.mm;
            l.isNaN = false;
            return l;
        }

        /// <summary>
        /// NaN carries 0 mm, so equality, arithmetic and the decimal cast treat it as zero; only
        /// IsNaN sets it apart.
        /// </summary>
        public static Length NaN()
        {
            Length l = new Length();
            l.millimeters = 0;
            l.lengthUnit = LengthUnit.None;
            l.isNaN = true;
            return l;
        }

        public static Length FromMillimeters(double Millimeters)
        {
            Length l = new Length();
            // The cast from double throws OverflowException for infinity, NaN or magnitudes beyond
            // the decimal range.
            l.millimeters = (decimal)Millimeters;
            l.lengthUnit = LengthUnit.mm;
            l.isNaN = false;
            return l;
        }

        public static Length FromMeters(decimal Meters)
        {
            Length l = new Length();
            // Goes through the m setter, so the value is stored as 1000 times Meters in
            // millimetres.
            l.m = Meters;
            l.lengthUnit = LengthUnit.m;
            l.isNaN = false;
            return l;
        }

        public static Length FromInches(decimal Inches)
        {
            Length l = new Length();
            l.IN = Inches;
            l.lengthUnit = LengthUnit.IN;
            l.isNaN = false;
            return l;
        }

        public static Length FromFeet(decimal Feet)
        {
            Length l = new Length();
            l.ft = Feet;
            l.lengthUnit = LengthUnit.ft;
            l.isNaN = false;
            return l;
        }

        /// <summary>
        /// null and blank text give defaultValue mm; DBNull and unparsable text give NaN; numbers
        /// and numeric strings are read as millimetres.
        /// </summary>
        public static Length FromObject(object objectValue, decimal defaultValue = 0)
        {
            Length l = Length.NaN();
            if (objectValue == null)
            {
                // null means "no value" and gets the default, unlike DBNull, which becomes NaN.
                return Length.FromMillimeters(defaultValue);
            }
            else if (objectValue is DBNull)
            {
                return Length.NaN();
            }
            else if (objectValue is decimal || objectValue is double || objectValue is float || objectValue is int)
            {
                // Other numeric types, such as long or short, do not take this branch and fall
                // through to the string handling below.
                return Length.FromMillimeters(Convert.ToDecimal(objectValue));
            }
            else if (SafeDataCaster.ToString(objectValue, "").IsNullOrEmpty())
            {
                return Length.FromMillimeters(defaultValue);
            }
            else
            {
                decimal resultValue;
                // Any other object reaching this point is read through its string form.
                if (decimal.TryParse(SafeDataCaster.ToString(objectValue, ""), out resultValue))
                {
                    return Length.FromMillimeters(resultValue);
                }
                else
                {
                    return l;
                }
            }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        public decimal mm
        {
            get { return millimeters; }
            set { millimeters = value; }
        }

        /// <summary>
        /// Gets and sets  'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal cm
        {
            // Decimal division is exact for these powers of ten, e.g. 1234 mm gives 123.4 cm.
            get { return millimeters / 10; }
            set { millimeters = value * 10; }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific  unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal dm
        {
            get { return millimeters / 100; }
            set { millimeters = value * 100; }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal m
        {
            get { return millimeters / 1000; }
            set { millimeters = value * 1000; }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal km
        {
            get { return millimeters / 1000000; }
            set { millimeters = value * 1000000; }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal IN
        {
            // Inch is 25.4 mm exactly, so 254 mm gives 10 in; a repeating result is rounded to the
            // precision of decimal.
            get { return millimeters / 25.4m; }
            set { millimeters = value * 25.4m; }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal ft
        {
            // Foot is 304.8 mm (12 × 25.4), so 609.6 mm gives 2 ft.
            get { return millimeters / 304.8m; }
            set { millimeters = value * 304.8m; }
        }

        /// <summary>
        /// Gets and sets 'Length' value given via
        /// the specific unit extension properties
        /// </summary>
        [Browsable(false)]
        public decimal mile
        {
            // Mile is 1,609,344 mm (5280 ft × 304.8).
            get { return millimeters / 1609344m; }
            set { millimeters = value * 1609344m; }
        }

        /// <summary>
        /// Gets and sets a lidt that the value is NA
        /// </summary>
        public bool IsNaN
        {
            get { return isNaN; }
            set { isNaN = value; }
        }

        /// <summary>
        /// Gets \ sets a value that tell us what length value shopuld be
        /// shown as;
        /// i.e length.Unit = LengthUnit.m;
        /// will show the lenht in meters.
        /// </summary>
        public LengthUnit Unit
        {
            get { return lengthUnit; }
            set { lengthUnit = value; }
        }

        /// <summary>
        /// Gets \ sets the length value in the unit set by the
        /// Unit property.
        /// i.e lenght.mm = 100; 
        /// length.Unit = LengthUnit.m;
        /// length.Value = 4;
        /// will change the Length.mm value to 4000.
        /// </summary>
        public decimal Value
        {
            // With Unit m and 2500 mm stored, Value reads 2.5.
            get
            {
                decimal displayValue = 0.0m;
                switch (lengthUnit)
                {
                    case LengthUnit.IN:
                        displayValue = this.IN;
                        break;
                    case LengthUnit.ft:
                        displayValue = this.ft;
                        break;
                    case LengthUnit.m:
                        displayValue = this.m;
                        break;
                    case LengthUnit.mm:
                        displayValue = this.mm;
                        break;
                    case LengthUnit.cm:
                        displayValue = this.cm;
                        break;
                    case LengthUnit.dm:
                        displayValue = this.dm;
                        break;
                    case LengthUnit.km:
                        displayValue = this.km;
                        break;
                    case LengthUnit.Mile:
                        displayValue = this.mile;
                        break;
                    // None and Auto read and write plain millimetres.
                    case LengthUnit.None:
                    case LengthUnit.Auto:
                        displayValue = mm;
                        break;
                    default:
                        // Reached only for values cast into LengthUnit that are not defined by it.
                        throw new InvalidEnumArgumentException("lengthUnit", (int)lengthUnit, typeof(LengthUnit));
                }
                return displayValue;
            }
            set
            {
                switch (lengthUnit)
                {
                    case LengthUnit.IN:
                        this.IN = value;
                        break;
                    case LengthUnit.ft:
                        this.ft = value;
                        break;
                    case LengthUnit.m:
                        this.m = value;
                        break;
                    case LengthUnit.mm:
                        this.mm = value;
                        break;
                    case LengthUnit.cm:
                        this.cm = value;
                        break;
                    case LengthUnit.dm:
                        this.dm = value;
                        break;
                    case LengthUnit.km:
                        this.km = value;
                        break;
                    case LengthUnit.Mile:
                        this.mile = value;
                        break;
                    case LengthUnit.None:
                    case LengthUnit.Auto:
                        this.mm = value;
                        break;
                    default:
                        throw new InvalidEnumArgumentException("lengthUnit", (int)lengthUnit, typeof(LengthUnit));
                }
            }
        }

        /// <summary>
        /// Makes sure that this <see cref="Length"/> is negative.
        /// </summary>
        public void MakeNegative()
        {
            // Zero stays zero, because -0 and 0 are equal here.
            if (this.millimeters < 0.0m)
                return;

            this.millimeters = this.millimeters * -1;
        }

        /// <summary>
        /// Makes sure that this <see cref="Length"/> is not negative.
        /// </summary>
        public void MakePositive()
        {
            if (this.millimeters >= 0.0m)
            {
                // ok, no change needed
            }
            else
            {
                this.millimeters = this.millimeters * -1;
            }
        }

        /// <summary>
        /// Gets the value of the specified unit expressed as <see cref="decimal"/>.
        /// </summary>
        /// <param name="Unit"></param>
        /// <returns></returns>
        public decimal GetValue(LengthUnit Unit)
        {
            // None and Auto are not handled here and give 0, unlike Value, which reads None as
            // mm.
            if (Unit == LengthUnit.m)
            {
                return this.m;
            }
            else if (Unit == LengthUnit.cm)
            {
                return this.cm;
            }
            else if (Unit == LengthUnit.dm)
            {
                return this.dm;
            }
            else if (Unit == LengthUnit.ft)
            {
                return this.ft;
            }
            else if (Unit == LengthUnit.IN)
            {
                return this.IN;
            }
            else if (Unit == LengthUnit.km)
            {
                return this.km;
            }
            else if (Unit == LengthUnit.Mile)
            {
                return this.mile;
            }
            else if (Unit == LengthUnit.mm)
            {
                return this.millimeters;
            }
            else
            {
                return 0.0m;
            }
        }

        /// <summary>
        /// Gets the unit caption.
        /// </summary>
        /// <returns></returns>
        public string UnitCaption()
        {
            return Length.UnitCaption(this.lengthUnit);
        }

        public static string UnitCaption(LengthUnit Unit)
        {
            if (Unit == LengthUnit.mm)
            {
                return "mm";
            }
            else if (Unit == LengthUnit.cm)
            {
                return "cm";
            }
            else if (Unit == LengthUnit.dm)
            {
                return "dm";
            }
            else if (Unit == LengthUnit.m)
            {
                return "m";
            }
            else if (Unit == LengthUnit.ft)
            {
                return "ft";
            }
            else if (Unit == LengthUnit.IN)
            {
                return "in";
            }
            else if (Unit == LengthUnit.km)
            {
                return "km";
            }
            else if (Unit == LengthUnit.Mile)
            {
                return "mile";
            }
            else
            {
                // Units without a caption, such as None and Auto, give an empty string.
                return "";
            }
        }

        public static LengthUnit ParseUnit(string s, LengthUnit defaultUnit = LengthUnit.None)
        {
            if (string.IsNullOrEmpty(s))
                return defaultUnit;

            LengthUnit result;
            if (!Length.TryParseUnit(s, out result))
                return defaultUnit;

            return result;
        }

        public static bool TryParseUnit(string s, out LengthUnit result)
        {
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    // The match ignores case, and Enum.Parse also accepts numeric strings, e.g.
                    // "2" parses to whichever member has value 2.
                    result = (LengthUnit)Enum.Parse(typeof(LengthUnit), s, true);
                    return true;
                }
                catch
                {
                }
            }
            result = LengthUnit.None;
            return false;
        }

        public static bool TryParse(string text, out Length result)
        {
            // Blank text and "NA", in any case, both give NaN and count as a successful parse.
            if (string.Compare(text, "NA", true) == 0 || string.IsNullOrWhiteSpace(text))
            {
                result = Length.NaN();
                return true;
            }

            text = text.Trim();
            // Find the unit part, if exists
            string lengthUnitString = "";
            int startOfUnit;
            // The first character is always taken into the number, so a leading sign or dot is
            // kept; the unit starts at the first later character that is not a digit, '-' or '.'.
            for (startOfUnit = 0; startOfUnit < text.Length; startOfUnit++)
            {
                char c = text[startOfUnit];
                // '-' and '.' after the start stay in the number part, so "1-2" is handed to
                // decimal.TryParse, which rejects it.
                if (startOfUnit != 0 && c != '-' && c != '.' && !char.IsDigit(c))
                    break;
            }

            if (startOfUnit < text.Length)
            {
                lengthUnitString = text.Substring(startOfUnit);
                // "12.5 mm" splits into "12.5" and " mm"; the space is trimmed from the unit
                // below.
                text = text.Substring(0, startOfUnit);
            }
            //extract the number part

            string lengthUnitTextValue = text;

            decimal lengthNumberPart;

            // Uses the invariant culture, so the dot kept by the scan above is always read as the
            // decimal point.
            if (!decimal.TryParse(lengthUnitTextValue, NumberStyles.Number, CultureInfo.InvariantCulture, out lengthNumberPart))
            {
                result = Length.NaN();
                // An unreadable number still returns true, with NaN; callers check IsNaN, not the
                // return value.
                return true;
            }

            if (!string.IsNullOrEmpty(lengthUnitString))
            {
                // Lower-cased, so "MM" and "M" are accepted; unlisted suffixes fall to the default
                // case.
                lengthUnitString = lengthUnitString.Trim().ToLower();
                switch (lengthUnitString)
                {
                    case "'":
                        result = Length.FromFeet(lengthNumberPart);
                        break;
                    case "\"":
                        result = Length.FromInches(lengthNumberPart);
                        break;
                    case "mm":
                        result = Length.FromMillimeters(lengthNumberPart);
                        break;
                    case "dm":
                        result = Length.FromMillimeters(lengthNumberPart * 100);
                        break;
                    case "cm":
                        result = Length.FromMillimeters(lengthNumberPart * 10);
                        break;
                    case "m":
                        result = Length.FromMeters(lengthNumberPart);
                        break;
                    case "ft":
                        result = Length.FromFeet(lengthNumberPart);
                        break;
                    case "in":
                        result = Length.FromInches(lengthNumberPart);
                        break;
                    case "km":
                        result = Length.FromMillimeters(lengthNumberPart * 1000000);
                        break;
                    case "mile":
                        result = Length.FromMillimeters(lengthNumberPart * 1609344m);
                        break;
                    default:
                        // Unknown suffixes are read as millimetres.
                        result = Length.FromMillimeters(lengthNumberPart);
                        break;
                }
            }
            else
                result = Length.FromMillimeters(lengthNumberPart);

            return true;
        }

        /// <summary>
        /// Formats the underlying <see cref="Length"/> value in the given <paramref name="Unit"/>.
        /// </summary>
        /// <param name="Unit">The unit of this value to print in.</param>
        /// <param name="Format">Formatting to use.</param>
        /// <returns>A specific string represent this value.</returns>
        public string Format(LengthUnit Unit, string Format = "", bool IncludeUnit = true)
        {
            // Units GetValue does not handle, such as None, format as 0.
            decimal dblValue = this.GetValue(Unit);
            string resultString;

            if (!string.IsNullOrEmpty(Format))
                resultString = dblValue.ToString(Format);
            else
                resultString = dblValue.ToString();

            if (IncludeUnit)
                resultString = string.Format("{0} {1}", resultString, UnitCaption(Unit));

            return resultString;
        }

        /// <summary>
        /// Formats the value for shortness and clarity using the settings in GlobalUnits.System
        /// </summary>
        /// <returns></returns>
        public string SmartFormat()
        {
            UnitsSystems unitsSystem = GlobalUnits.System;
            return SmartFormat(unitsSystem);
        }

        /// <summary>
        /// Formats the value for shortness and clarity.
        /// </summary>
        /// <param name="UnitSystem"></param>
        /// <returns></returns>
        public string SmartFormat(UnitsSystems UnitSystem)
        {

            if (UnitSystem == UnitsSystems.Metric)
            {
                // Metric bands: below 10 mm in mm, below 1 m in cm, from 1 km in km, otherwise in
                // m; e.g. 250 mm reads "25cm" and 1500000 mm reads "1.5km".
                if (this.mm < 10.0m)
                {
                    // Negative lengths are all below 10 mm, so they always format in millimetres.
                    return string.Format("{0:0.##" + StaticLocalization.ExtraDecimalPointStringHash + "}mm", this.mm);
                }
                else if (this.mm < 1000.0m)
                {
                    return string.Format("{0:0.###" + StaticLocalization.ExtraDecimalPointStringHash + "}cm", this.cm);
                }
                else if (this.km >= 1.0m)
                {
                    return string.Format("{0:0.####" + StaticLocalization.ExtraDecimalPointStringHash + "}km", this.km);
                }
                else
                {
                    return string.Format("{0:0.###" + StaticLocalization.ExtraDecimalPointStringHash + "}m", this.m);
                }
            }
            else if (UnitSystem == UnitsSystems.Imperial)
            {
                // Imperial bands: below 1 ft in inches, below 1 mile in feet and inches, otherwise
                // in miles.
                if (this.ft < 1.0m)
                {
                    return string.Format("{0:0.#" + StaticLocalization.ExtraDecimalPointStringHash + "}\"", this.IN);
                }
                else if (this.mile < 1.0m)
                {
                    // 1000 mm is 3.28 ft and 39.37 in: truncated feet 3, inches 39.37 % 12 = 3.37,
                    // shown as "3' 3.4\"".
                    return string.Format("{0:0}' {1:0.#" + StaticLocalization.ExtraDecimalPointStringHash + "}\"", Math.Truncate(this.ft), this.IN % 12);
                }
                else // >= 1 mile
                {
                    return string.Format("{0:0.###" + StaticLocalization.ExtraDecimalPointStringHash + "}mi.", this.mile);
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Copies the distance value from another <see cref="Length"/>.
        /// </summary>
        /// <param name="from"></param>
        public void Copy(Length from)
        {
            // Copies only the magnitude; Unit and IsNaN on this instance stay as they were.
            this.millimeters = from.millimeters;
        }

        /// <summary>
        /// Compare equalty of 2 <see cref="Length"/> instances. 
        /// </summary>
        public static bool operator ==(Length a, Length b)
        {
            // Compares millimetres only; Unit and IsNaN are ignored, so NaN equals any zero
            // length.
            return a.millimeters == b.millimeters;
        }

        /// <summary>
        /// Compares inequalty of 2 <see cref="Length"/> instances.
        /// </summary>
        public static bool operator !=(Length a, Length b)
        {
            return b.millimeters != a.millimeters;
        }

        /// <summary>
        /// Adds 2 <see cref="Length"/> values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Length operator +(Length a, Length b)
        {
            return new Length(a.millimeters + b.millimeters);
        }

        /// <summary>
        /// Substracts 2 <see cref="Length"/> values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Length operator -(Length a, Length b)
        {
            return new Length(a.millimeters - b.millimeters);
        }

        /// <summary>
        /// Divide 2 <see cref="Length"/> values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Length operator /(Length a, Length b)
        {
            // The result is a plain ratio wrapped in a Length, shown as millimetres; a zero
            // divisor throws DivideByZeroException.
            return new Length(a.millimeters / b.millimeters);
        }

        /// <summary>
        /// Multiplies 2 <see cref="Length"/> values.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Length operator *(Length a, Length b)
        {
            // The product of two lengths is stored as if it were millimetres, e.g. 2 mm × 3 mm
            // gives 6 mm.
            return new Length(a.millimeters * b.millimeters);
        }

        /// <summary>
        /// Implicitly casts a <see cref="Length"/> to a System.Decimal value.
        /// </summary>
        public static implicit operator decimal(Length value) { return value.millimeters; }

        public override bool Equals(object obj)
        {
            // Kept in line with ==, comparing millimetres only, so the hash code below agrees with
            // it.
            return obj is Length && ((Length)obj).millimeters == millimeters;
        }

        public override int GetHashCode()
        {
            return millimeters.GetHashCode();
        }



        decimal millimeters;

        LengthUnit lengthUnit;

        bool isNaN;
    }
}
