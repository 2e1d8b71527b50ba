/*
 * Represents a pressure as a decimal number of pascals plus a not-a-number flag, so a missing
 * reading can travel alongside real values. Factory methods convert kPa, mPa, psi, ksi and bar
 * input to pascals, and the read-only properties divide back out. TryParse strips text down to its
 * numeric characters and passes the number to the factory for the given PressureUnit. FromObject
 * sends database and boxed values through the same path. Arithmetic carries the flag, so any sum
 * or difference with a NaN operand is NaN.
 */
using System;
using System.Linq;

namespace SYTAREX.UI
{
    public struct Pressure : IEquatable<Pressure>, IComparable<Pressure>
    {
        /// <summary>
        /// The only stored magnitude. Every unit property is derived from it, and it is 0 for NaN
        /// values.
        /// </summary>
        readonly decimal pascals;
        static readonly decimal pascalsPerPSI = 6894.75729m;
        static readonly decimal pascalsPerBar = 100000m;
        /// <summary>
        /// A default-constructed Pressure has this false, so new Pressure() is a real zero. Only
        /// AsNan sets it.
        /// </summary>
        private bool isNan;

        /// <summary>
        /// this() zero-initializes every field first, which lets the struct constructor assign just
        /// the two fields it names.
        /// </summary>
        public Pressure(decimal pascals) : this()
        {
            this.pascals = pascals;
            isNan = false;
        }

        public static Pressure AsNan()
        {
            Pressure p = new Pressure();
            p.isNan = true;
            return p;
        }

        public static bool IsNaN(Pressure p)
        {
            return p.isNan;
        }


        /// <summary>
        /// Null yields defaultValue in pascals and DBNull yields NaN. Decimal, double, float and
        /// int are taken as pascals, and anything else is parsed from its ToString text in Pa. For
        /// example, a boxed long 500 falls through to "500" and becomes 500 Pa. A double NaN or
        /// infinity makes Convert.ToDecimal throw OverflowException.
        /// </summary>
        public static Pressure FromObject(Object objectValue, decimal defaultValue)
        {
            if (objectValue == null)
            {
                return new Pressure(defaultValue);
            }
            if (objectValue is DBNull)
            {
                return Pressure.AsNan();
            }
            if (objectValue is Decimal || objectValue is Double || objectValue is float || objectValue is int)
            {
                decimal dValue = Convert.ToDecimal(objectValue);
                return new Pressure(dValue);
            }

            Pressure thePressure = new Pressure();
            bool ok = TryParse(objectValue.ToString(), PressureUnit.Pa, out thePressure);
            if (ok)
            {
                return thePressure;
            }

            return Pressure.AsNan();
        }

        public static Pressure FromPA(decimal pascals)
        {
            return new Pressure(pascals);
        }

        public static Pressure FromKPA(decimal kpa)
        {
            return new Pressure(kpa * 1000);
        }
        public static Pressure FromMPA(decimal mpa)
        {
            return new Pressure(mpa * 1_000_000);
        }
        /// <summary>
        /// Create a pressure struct from PSI (1psi = 6894.75729Pa)
        /// </summary>
        /// <param name="psi"></param>
        /// <returns></returns>
        public static Pressure FromPSI(decimal psi)
        {

            return new Pressure(psi * pascalsPerPSI);
        }

        public static Pressure FromKSI(decimal ksi)
        {
            // 2 ksi becomes 2 × 1000 × 6894.75729 = 13,789,514.58 Pa.
            return new Pressure(ksi * 1000 * pascalsPerPSI);
        }

        public static Pressure FromBar(decimal bar)
        {
            return new Pressure(bar * pascalsPerBar);
        }

        public decimal Pa { get { return pascals; } }
        public decimal kPa { get { return pascals / 1000m; } }
        public decimal mPa { get { return pascals / 1000000m; } }
        public decimal psi { get { return pascals / pascalsPerPSI; } }
        /// <summary>
        /// Reverses FromKSI: 6,894,757.29 Pa gives 1 ksi.
        /// </summary>
        public decimal ksi { get { return pascals / 1000m / pascalsPerPSI; } }

        public decimal bar { get { return pascals / pascalsPerBar; } }

        /// <summary>
        /// NaN prints as "NA". Otherwise the raw pascal count is printed with the current culture's
        /// decimal separator.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            if (isNan)
            {
                s = "NA";
            }
            else
            {
                s = pascals.ToString();
            }
            return s;
        }

        /// <summary>
        /// Imperial shows psi and Metric shows Pa, each with at most two decimals. Any other system
        /// returns an empty string.
        /// </summary>
        public string SmartFormat(SYTAREX.Services.UnitsSystems UnitSystem)
        {
            string s = string.Empty;
            if (UnitSystem == SYTAREX.Services.UnitsSystems.Imperial)
            {
                s = string.Format("{0:0.##}psi", psi);
            }
            else if (UnitSystem == SYTAREX.Services.UnitsSystems.Metric)
            {
                s = string.Format("{0:0.##}Pa", Pa);
            }
            return s;
        }

        [Obsolete]
        public string UnitCaption()
        {
            return UnitCaption(PressureUnit.Pa);
        }

        public static string UnitCaption(PressureUnit Unit)
        {
            string s = string.Empty;
            switch (Unit)
            {
                case PressureUnit.Pa:
                    s = "Pa";
                    break;
                case PressureUnit.kPa:
                    s = "kPa";
                    break;
                case PressureUnit.mPa:
                    s = "mPa";
                    break;
                case PressureUnit.psi:
                    s = "psi";
                    break;
                case PressureUnit.ksi:
                    s = "ksi";
                    break;
                case PressureUnit.bar:
                    s = "bar";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Returns defaultUnit when s is null, empty or not a PressureUnit name.
        /// </summary>
        public static PressureUnit ParseUnit(string s, PressureUnit defaultUnit = PressureUnit.None)
        {
            if (!string.IsNullOrEmpty(s))
            {
                PressureUnit theUnit = PressureUnit.None;
                bool OK = TryParseUnit(s, out theUnit);
                if (OK)
                {
                    return theUnit;
                }
            }

            return defaultUnit;
        }

        /// <summary>
        /// Enum.Parse matches names case-sensitively and also accepts numeric strings. Any parse
        /// exception is swallowed and reported as false with result None.
        /// </summary>
        public static bool TryParseUnit(string s, out PressureUnit result )
        {
            bool OK = false;
            PressureUnit theResult = PressureUnit.None;
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    theResult = (PressureUnit)Enum.Parse(typeof(PressureUnit), s);
                    OK = true;
                }
                catch
                {
                }
            }

            result = theResult;
            return OK;
        }

        /// <summary>
        /// Keeps only digits, '.' and '-', then removes the last '.' until one remains. So "1.2.3
        /// psi" becomes "1.23" and then 1.23 × 6894.75729 Pa, and "1,000" becomes 1000. A '-' left
        /// in the middle, as in "12-5", fails decimal.TryParse and returns false. text must not be
        /// null, since Where throws on a null source.
        /// </summary>
        public static bool TryParse(string text, PressureUnit unit, out Pressure thePressure)
        {
            string justNumbers = new string(text.Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            while (justNumbers.Where((c, index) => c == '.').Count() > 1)
            {
                justNumbers = justNumbers.Remove(justNumbers.LastIndexOf('.'), 1);
            }

            // Starts as NaN so every failure path, including an unlisted unit reaching the default
            // branch, returns false.
            thePressure = AsNan();
            if (!string.IsNullOrWhiteSpace(justNumbers))
            {
                decimal udsPressure = 0.0m;
                if (decimal.TryParse(justNumbers, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out udsPressure))
                {
                    switch (unit)
                    {
                        case PressureUnit.kPa:
                            thePressure = FromKPA(udsPressure);
                            break;
                        case PressureUnit.mPa:
                            thePressure = FromMPA(udsPressure);
                            break;
                        case PressureUnit.bar:
                            thePressure = FromBar(udsPressure);
                            break;
                        case PressureUnit.psi:
                            thePressure = FromPSI(udsPressure);
                            break;
                        case PressureUnit.ksi:
                            thePressure = FromKSI(udsPressure);
                            break;
                        case PressureUnit.None:
                        case PressureUnit.Pa:
                            thePressure = new Pressure(udsPressure);
                            break;
                        default:
                            break;
                    }
                }
            }

            return (!thePressure.isNan);
        }

        /// <summary>
        /// Compares both the pascals and the flag, so two NaN values are equal to each other and a
        /// NaN differs from a real zero.
        /// </summary>
        public static bool operator ==(Pressure a, Pressure b)
        {
            return a.pascals == b.pascals && a.isNan == b.isNan;
        }

        public static bool operator !=(Pressure a, Pressure b)
        {
            return (a.pascals != b.pascals || a.isNan != b.isNan);
        }

        public static Pressure operator +(Pressure a, Pressure b)
        {
            if (a.isNan || b.isNan) return AsNan();
            return new Pressure(a.pascals + b.pascals);
        }

        public static Pressure operator -(Pressure a, Pressure b)
        {
            if (a.isNan || b.isNan) return AsNan();
            return new Pressure(a.pascals - b.pascals);
        }

        /// <summary>
        /// The implicit conversions let a Pressure be used as a decimal of pascals and the other
        /// way round. Converting a NaN to decimal gives 0 and drops the flag.
        /// </summary>
        public static implicit operator Pressure(decimal pascals)
        {
            return new Pressure(pascals);
        }

        public static implicit operator decimal(Pressure thePressure)
        {
            return thePressure.pascals;
        }

        public static explicit operator double(Pressure thePressure)
        {
            return (double)thePressure.pascals;
        }

        /// <summary>
        /// Compares pascals only. The NaN flag is not part of this equality, the hash code or
        /// CompareTo.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Pressure)
            {
                Pressure other = (Pressure)obj;
                return (other.pascals == pascals);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return pascals.GetHashCode();
        }

        public bool Equals(Pressure other)
        {
            return pascals == other.pascals;
        }

        public int CompareTo(Pressure other)
        {
            return pascals.CompareTo(other.pascals);
        }
    }
}
