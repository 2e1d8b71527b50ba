/*
 * Angle is an immutable value holding one angle in both degrees and radians, and IsDegrees records
 * the unit it was built from. Arithmetic and reduction build results in that unit through
 * FromDegrees or FromRadians. The 0To360 and 0To2Pi values come from AngleSweepSub360.doubleMod
 * with a full circle. Equality and hashing compare those reduced values rather than the raw
 * fields.
 */
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathUtils
{
    public struct Angle
    {
        public bool IsDegrees { get; }
        public double Degrees { get; }
        public double Radians { get; }
        public static readonly double TwoPi = System.Math.PI * 2;

        /// <summary>
        /// The unit not given is computed by Angles so both properties are always set.
        /// </summary>
        public Angle(bool isDegrees, double value)
        {
            IsDegrees = isDegrees;
            if (isDegrees)
            {
                Degrees = value;
                Radians = Angles.Radians(value);
            }
            else
            {
                Radians = value;
                Degrees = Angles.Degrees(value);
            }
        }

        public static readonly Angle NaN = FromDegrees(double.NaN);
        public static readonly Angle Degrees0 = FromDegrees(0);
        public static readonly Angle Degrees90 = FromDegrees(90);
        public static readonly Angle Degrees180 = FromDegrees(180);
        public static readonly Angle Degrees270 = FromDegrees(270);
        /// <summary>
        /// ToArray fixes the four angles once, so each enumeration returns the same stored values
        /// instead of rerunning Select.
        /// </summary>
        public static IEnumerable<Angle> Angles0_90_180_270 = new[] { 0, 90, 180, 270 }.Select(x => FromDegrees(x)).ToArray();

        public double Degrees0To360 { get { return AngleSweepSub360.doubleMod(Degrees, 360); } }
        public double Radians0To2Pi { get { return AngleSweepSub360.doubleMod(Radians, TwoPi); } }
        /// <summary>
        /// A reduced value above 180 is shifted down a circle, so 270 gives -90 while exactly 180
        /// stays 180.
        /// </summary>
        public double DegreesPlusMinus180 { get { var m = Degrees0To360; return m > 180 ? m - 360 : m; } }
        public double RadiansPlusMinusPi { get { var m = Radians0To2Pi; return m > System.Math.PI ? m - TwoPi : m; } }

        /// <summary>
        /// The result keeps this angle's unit, choosing the degree or radian reduction to match.
        /// </summary>
        public Angle ToPlusMinus180 => IsDegrees ? FromDegrees(DegreesPlusMinus180) : FromRadians(RadiansPlusMinusPi);

        public Angle AddHalfCircle()
        {
            return IsDegrees ? FromDegrees(Degrees + 180) : FromRadians(Radians + System.Math.PI);
        }

        public Angle AddCircle()
        {
            return IsDegrees ? FromDegrees(Degrees + 360) : FromRadians(Radians + TwoPi);
        }

        public Angle SubtractCircle()
        {
            return IsDegrees ? FromDegrees(Degrees - 360) : FromRadians(Radians - TwoPi);
        }

        public static Angle FromDegrees(double degrees) => new Angle(true, degrees);

        public static Angle FromRadians(double radians) => new Angle(false, radians);


        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                // Only the degree reduction feeds the hash, matching the degree half of the ==
                // test.
                hash += hash * 31 + Degrees0To360.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// NaN is built from double.NaN degrees, so IsValid is false for it.
        /// </summary>
        public bool IsValid { get { return !double.IsNaN(Degrees) && !double.IsNaN(Radians); } }

        public override bool Equals(object obj)
        {
            if (obj is Angle)
            {
                var a = (Angle)obj;
                // Equals defers to ==, so both share the reduced comparison.
                return this == a;
            }
            return false;
        }

        public bool Equals(Angle other)
        {
            return this == other;
        }

        public static bool operator ==(Angle a, Angle b)
        {
            // A match in either unit counts as equal, and the doubles are compared exactly with no
            // tolerance.
            return a.Degrees0To360 == b.Degrees0To360 || a.Radians0To2Pi == b.Radians0To2Pi;
        }

        public static bool operator !=(Angle a, Angle b)
        {
            return !(a == b);
        }

        public static Angle operator +(Angle a, Angle b)
        {
            // Mixed units give a degree result; only two radian operands give radians, so 90° plus
            // π radians is FromDegrees(90 + 180).
            if (a.IsDegrees && b.IsDegrees)
                return FromDegrees(a.Degrees + b.Degrees);
            if (a.IsDegrees != b.IsDegrees)
                return FromDegrees(a.Degrees + b.Degrees);
            return FromRadians(a.Radians + b.Radians);
        }

        public static Angle operator -(Angle a)
        {
            if (a.IsDegrees)
                return FromDegrees(-a.Degrees);
            return FromRadians(-a.Radians);
        }

        public static Angle operator -(Angle a, Angle b)
        {
            // b is negated in its own unit, then the unit rules of + decide the result's unit.
            return a + -b;
        }

        public static Angle operator *(Angle a, double b)
        {
            if (a.IsDegrees)
                return FromDegrees(a.Degrees * b);
            return FromRadians(a.Radians * b);
        }

        public static Angle operator *(double a, Angle b)
        {
            return b * a;
        }

        public static Angle operator /(Angle a, double b)
        {
            if (a.IsDegrees)
                return FromDegrees(a.Degrees / b);
            return FromRadians(a.Radians / b);
        }

        public VVector2D ToUnitVector()
        {
            // Radians is used whatever the unit, so 90° gives roughly (0, 1).
            return new VVector2D(System.Math.Cos(Radians), System.Math.Sin(Radians));
        }

        public static Angle Difference(Angle a, Angle b)
        {
            // Both directions are reduced and the one with fewer degrees wins; if a − b reduces to
            // 20° and b − a to 340°, the 20° angle is returned.
            var diff = (a - b).ToFirstCircle();
            var diff2 = (b - a).ToFirstCircle();
            return diff.Degrees < diff2.Degrees ? diff : diff2;
        }

        public Angle ToFirstCircle()
        {
            // The reduced value stays in this angle's unit.
            if (IsDegrees)
                return FromDegrees(Degrees0To360);
            return FromRadians(Radians0To2Pi);
        }
    }
}
