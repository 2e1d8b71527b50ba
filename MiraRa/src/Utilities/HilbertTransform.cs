using MathNet.Numerics.IntegralTransforms;
using System;
using System.Numerics;

namespace MiraRa.Utilities
{
    /// <summary>
    /// implementation of the hilbert transform which can be used to deterime the envelope of a signal.
    /// </summary>
    public static class HilbertTransform
    {
        /// <summary>
        /// Returns the analytic signal, whose real part is x and whose imaginary part is its
        /// Hilbert transform. Bluestein handles any length, not only powers of two. Null or empty
        /// input throws ArgumentException.
        /// </summary>
        public static Complex[] HilbertAnalytic(double[] x)
        {
            if (x == null || x.Length==0)
                throw new ArgumentException(nameof(x));

            int N = x.Length;
            Complex[] X = new Complex[N];
            for (int i = 0; i < N; i++)
                X[i] = new Complex(x[i], 0);

            MathNet.Numerics.IntegralTransforms.Fourier.BluesteinForward(X, MathNet.Numerics.IntegralTransforms.FourierOptions.Default);

            // Bin 0 stays as is, positive frequencies are doubled and negative ones zeroed. For
            // N=5, bins 1-2 are doubled and 3-4 zeroed.
            if ((X.Length & 1) == 1)  //Odd- Handle the DC element differently from mirrored location
            {
                int i = 1;
                for (; i < (N + 1) / 2; i++) X[i] *= 2;
                for (; i < N; i++) X[i] = 0;
            }
            else                    //Even- Handle the DC and middle elements differently from each other and from mirrored locations
            {
                int i = 1;
                for (; i < N / 2; i++) X[i] *= 2;
                // For even N, the Nyquist bin N/2 is skipped, so it is neither doubled nor zeroed.
                // For N=6, bins 1-2 are doubled, 3 is kept and 4-5 are zeroed.
                ++i;
                for (; i < N; i++) X[i] = 0;
            }

            MathNet.Numerics.IntegralTransforms.Fourier.BluesteinInverse(X, MathNet.Numerics.IntegralTransforms.FourierOptions.Default);

            return X;
        }


        /// <summary>
        /// Each output value is the magnitude of the analytic signal at the same index; the input
        /// array is not changed.
        /// </summary>
        public static double[] GetHilbertEnvelope(double[] samples)
        {
            var X = HilbertAnalytic(samples);
            
            var Y = new double[samples.Length];
            for (int i = 0; i < samples.Length; i++)
                Y[i] = X[i].Magnitude;
            return Y;
        }

        /// <summary>
        /// Overwrites samples with the envelope in place.
        /// </summary>
        public static void HilbertEnvelope(double[] samples)
        {
            var X = HilbertAnalytic(samples);

            for (int i = 0; i < samples.Length; i++)
                samples[i] = X[i].Magnitude;
        }
    }

}
