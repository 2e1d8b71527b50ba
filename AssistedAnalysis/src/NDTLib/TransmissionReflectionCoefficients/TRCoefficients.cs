/*
 * Holds four shear and compression reflection and transmission coefficients.
 */
using System.Collections.Immutable;

namespace NDTLib.TransmissionReflectionCoefficients
{
    public class TRCoefficients
    {
        public double ReflectShear { get; }
        public double TransmitShear { get; }
        public double ReflectCompress { get; }
        public double TransmitCompress { get; }

        /// <summary>
        /// Ones and Invalid are shared read-only instances: every coefficient is 1 in Ones and NaN
        /// in Invalid.
        /// </summary>
        public static readonly TRCoefficients Ones = new TRCoefficients(1, 1, 1, 1);
        public static readonly TRCoefficients Invalid = new TRCoefficients(double.NaN, double.NaN, double.NaN, double.NaN);

        public TRCoefficients(double ReflectShear, double TransmitShear, double ReflectCompress, double TransmitCompress)
        {
            this.ReflectShear = ReflectShear;
            this.TransmitShear = TransmitShear;
            this.ReflectCompress = ReflectCompress;
            this.TransmitCompress = TransmitCompress;
        }

        public override string ToString()
        {
            // Lists the compression values as RL and TL and the shear values as RS and TS.
            return $"RL: {ReflectCompress}, RS: {ReflectShear}, TL: {TransmitCompress}, TS:{TransmitShear}";
        }
    }
}
