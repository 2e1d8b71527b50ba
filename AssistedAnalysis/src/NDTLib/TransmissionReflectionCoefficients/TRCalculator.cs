/*
 * Computes plane-wave reflection and transmission coefficients at a flat interface between two
 * materials, plus an element's directivity. Calculate gets each outgoing angle from Snell's law
 * through GetAngle and fills a 4x4 complex boundary-condition system from velocity and impedance
 * ratios. It solves that system with Math.NET and turns the amplitudes into energy ratios. Complex
 * angles carry incidence past a critical angle without NaN, and such transmitted modes are set to
 * zero. yy and test1 print results for a fixed material pair.
 */
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathUtils;
using System;
using System.Numerics;

namespace NDTLib.TransmissionReflectionCoefficients
{
	public enum WaveMode
	{
		Compression,
		Shear
	}
	//==============================================
	public static class TRCalculator
	{
		/// <summary>
		/// Lower bound for every velocity in Calculate, so a zero velocity, as a fluid's shear
		/// velocity would be, gives huge but finite ratios instead of a division by zero.
		/// </summary>
		public const float NearZeroVelocity = 1E-08f;
		//=================

		//==================================================================================
		public static double ElementDirectivity (Angle th, double centerFrequency_mhz, double elementWidth_mm, double wedgeVelocity_mm_us) {
			// The sinc argument 0.5·w·(2πf·sin th/c)/π reduces to w·f·sin(th)/c, dimensionless
			// since MHz·µs cancels; e.g. w=0.6 mm, f=5 MHz, c=2.33 mm/µs, th=30° gives about
			// 0.644. Math.Abs keeps the side lobes non-negative.
			return Math.Abs (MathUtils.SpecialFunctions.SincNormalized (0.5 * elementWidth_mm * (MathUtils.Angles.Sin (th) * centerFrequency_mhz * Math.PI * 2 / wedgeVelocity_mm_us) / Math.PI));
		}
		//==================================================================================

		//==================================================================================
		public static Complex GetAngle (double th, double c0, double c1) {
			// Snell's law, asin(sin th·c1/c0), with c0 the incident and c1 the outgoing velocity.
			// Complex.Asin returns a value with a nonzero imaginary part when the argument exceeds
			// 1, e.g. th=30°, c0=1, c1=2.5 gives asin(1.25), which Calculate then checks.
			return Complex.Asin ((Complex.Sin (th) * c1) / c0);
		}
		//=================

		//==================================================================================
		public static Complex Square (Complex c) { return c * c; }
		//=================
		//==================================================================================
		public static double Square (double c) { return c * c; }
		//=================

		//==================================================================================
		public static (TRCoefficients vectorCoeffs, TRCoefficients powerCoeffs) Calculate
			(bool incidentLongitudinal, double degrees, NDTMaterial material1, NDTMaterial material2, double imaginaryTolerance = 1E-12) {

			float cp_m1 = Math.Max (material1.VelocityLong, NearZeroVelocity); // avoid divide by zero
			float cp_m2 = Math.Max (material2.VelocityLong, NearZeroVelocity);
			float cs_m1 = Math.Max (material1.VelocityShear, NearZeroVelocity);
			float cs_m2 = Math.Max (material2.VelocityShear, NearZeroVelocity);

			float d_m1 = material1.Density;
			float d_m2 = material2.Density;

			//Z = Density * Velocity
			float Zp_m1 = cp_m1 * d_m1;
			float Zp_m2 = cp_m2 * d_m2;
			float Zs_m1 = cs_m1 * d_m1;
			float Zs_m2 = cs_m2 * d_m2;

			// D1 to D9 scale the stress rows; as each Z is density times velocity, several reduce
			// to velocity ratios, e.g. cp=1, cs=0.577 in material 1 gives D1≈1.732 and D4≈0.577.
			float D1 = cp_m1 / cs_m1;// shortened Zp_m1 / Zs_m1;
			float D2 = (cs_m2 * cp_m1 * Zs_m2) / (cp_m2 * cs_m1 * Zs_m1);
			float D3 = (cp_m1 * Zs_m2) / (cs_m1 * Zs_m1);
			float D4 = (cs_m1 / cp_m1);
			float D5 = Zp_m2 / Zp_m1;
			float D6 = Zs_m2 / Zp_m1;
			float D7 = Zs_m2 / Zs_m1;
			float D8 = (cs_m2 * Zs_m2) / (cp_m2 * Zs_m1);
			float D9 = Zp_m2 / Zs_m1;

			double angleOfIncidence_rad = (degrees * Math.PI / 180); ;
			Complex refrctd_the_s, refrctd_the_l, refrctd_the_t;
			if (incidentLongitudinal) {
				// Incidence is Longitudinal
				refrctd_the_s = GetAngle (angleOfIncidence_rad, cp_m1, cs_m1);
				refrctd_the_l = GetAngle (angleOfIncidence_rad, cp_m1, cp_m2);
				refrctd_the_t = GetAngle (angleOfIncidence_rad, cp_m1, cs_m2);
				// Rows state continuity of displacement, then of stress, across the interface;
				// columns follow the solution order noted below: reflected compression, reflected
				// shear, transmitted compression, transmitted shear.
				Complex[,] values = new Complex[,] {
					{ Complex.Sin (angleOfIncidence_rad), Complex.Cos (refrctd_the_s), -Complex.Sin (refrctd_the_l), Complex.Cos (refrctd_the_t) },
					{ Complex.Cos (angleOfIncidence_rad), -Complex.Sin (refrctd_the_s), Complex.Cos (refrctd_the_l), Complex.Sin (refrctd_the_t) },
					{ Complex.Sin (2 * angleOfIncidence_rad), D1 * Complex.Cos (2 * refrctd_the_s), D2 * Complex.Sin (2 * refrctd_the_l), -D3 * Complex.Cos (2 * refrctd_the_t) },
					{ Complex.Cos (2 * refrctd_the_s), -D4 * Complex.Sin (2 * refrctd_the_s), -D5 * Complex.Cos (2 * refrctd_the_t), -D6 * Complex.Sin (2 * refrctd_the_t) }
				};

				// These are the incident wave's own terms, so each solved amplitude is relative to
				// a unit incident amplitude.
				Complex[] values2 = new Complex[] {
					-Complex.Sin(angleOfIncidence_rad),
					Complex.Cos(angleOfIncidence_rad),
					Complex.Sin(2 * angleOfIncidence_rad),
					-Complex.Cos(2 * refrctd_the_s) }; // sign and type of mode conversion

				// build matrix
				Matrix<Complex> matrix = CreateMatrix.DenseOfArray (values);
				Vector<Complex> rightSide = CreateVector.DenseOfArray (values2);
				// solve
				Vector<Complex> solution = matrix.Solve (rightSide);

				// An imaginary part marks incidence past that mode's critical angle, where the
				// transmitted wave does not propagate, so its coefficient becomes 0; with cp1=1
				// and cp2=2.5 that happens above about 23.6°. Reflected modes are not zeroed here.
				if (Math.Abs (refrctd_the_l.Imaginary) > imaginaryTolerance) { solution[2] = 0; }
				if (Math.Abs (refrctd_the_t.Imaginary) > imaginaryTolerance) { solution[3] = 0; }
				Complex[] tmp = new Complex[4];
				// Energy ratios weight |amplitude|² by the impedance ratio and the cosine ratio of
				// beam widths; reflected compression shares the incident medium and angle, so it
				// needs no factor.
				tmp[0] = solution[0].MagnitudeSquared ();
				tmp[1] = solution[1].MagnitudeSquared () * (cs_m1 * Complex.Cos (refrctd_the_s)) / (cp_m1 * Complex.Cos (angleOfIncidence_rad));
				tmp[2] = solution[2].MagnitudeSquared () * (d_m2 * cp_m2 * Complex.Cos (refrctd_the_l)) / (d_m1 * cp_m1 * Complex.Cos (angleOfIncidence_rad));
				tmp[3] = solution[3].MagnitudeSquared () * (d_m2 * cs_m2 * Complex.Cos (refrctd_the_t)) / (d_m1 * cp_m1 * Complex.Cos (angleOfIncidence_rad));

				// The solution holds [0] reflected compression, [1] reflected shear, [2]
				// transmitted compression, [3] transmitted shear, passed in the constructor's order
				// (ReflectShear, TransmitShear, ReflectCompress, TransmitCompress). Only the real
				// part is kept.
				TRCoefficients TRLong = new TRCoefficients (solution[1].Real, solution[3].Real, solution[0].Real, solution[2].Real);
				TRCoefficients TRLongPower = new TRCoefficients (tmp[1].Real, tmp[3].Real, tmp[0].Real, tmp[2].Real);

				return (TRLong, TRLongPower);
			} else {
				// Incidence is shear
				refrctd_the_l = GetAngle (angleOfIncidence_rad, cs_m1, cp_m1);
				refrctd_the_s = GetAngle (angleOfIncidence_rad, cs_m1, cp_m2);
				refrctd_the_t = GetAngle (angleOfIncidence_rad, cs_m1, cs_m2);

				// Columns keep the longitudinal branch's order, so the same TRCoefficients
				// construction follows.
				Complex[,] values = new Complex[,] // in and out are sh waves so no need for polarization conversion eqn
				{
					{ Complex.Sin(refrctd_the_l), Complex.Cos(angleOfIncidence_rad), -Complex.Sin(refrctd_the_s), Complex.Cos(refrctd_the_t)},
					{ Complex.Cos(refrctd_the_l), -Complex.Sin(angleOfIncidence_rad), Complex.Cos(refrctd_the_s), Complex.Sin(refrctd_the_t)},
					{ D4*Complex.Sin(2*refrctd_the_l), Complex.Cos(2*angleOfIncidence_rad), D8*Complex.Sin(2*refrctd_the_s), -D7*Complex.Cos(2*refrctd_the_t)},
					{ D1*Complex.Cos(2*angleOfIncidence_rad), -Complex.Sin(2*angleOfIncidence_rad), -D9*Complex.Cos(2*refrctd_the_t), -D7*Complex.Sin (2*refrctd_the_t)} };

				Complex[] values2 = new Complex[] { Complex.Cos(angleOfIncidence_rad), Complex.Sin(angleOfIncidence_rad), -Complex.Cos(2 * angleOfIncidence_rad), -Complex.Sin(2 * angleOfIncidence_rad) };

				// build matrix
				Matrix<Complex> matrix = CreateMatrix.DenseOfArray (values);
				Vector<Complex> rightSide = CreateVector.DenseOfArray (values2);
				// solve
				Vector<Complex> solution = matrix.Solve (rightSide);

				if (Math.Abs (refrctd_the_s.Imaginary) > imaginaryTolerance) { solution[2] = 0; }
				if (Math.Abs (refrctd_the_t.Imaginary) > imaginaryTolerance) { solution[3] = 0; }

				Complex[] tmp = new Complex[4];
				// Here the reflected shear term is unweighted and reflected compression takes the
				// cp1/cs1 cosine factor.
				tmp[0] = solution[0].MagnitudeSquared () * (cp_m1 * Complex.Cos (refrctd_the_l)) / (cs_m1 * Complex.Cos (angleOfIncidence_rad));
				tmp[1] = solution[1].MagnitudeSquared ();
				tmp[2] = solution[2].MagnitudeSquared () * (d_m2 * cp_m2 * Complex.Cos (refrctd_the_s)) / (d_m1 * cs_m1 * Complex.Cos (angleOfIncidence_rad));
				tmp[3] = solution[3].MagnitudeSquared () * (d_m2 * cs_m2 * Complex.Cos (refrctd_the_t)) / (d_m1 * cs_m1 * Complex.Cos (angleOfIncidence_rad));

				TRCoefficients TRShear = new TRCoefficients (solution[1].Real, solution[3].Real, solution[0].Real, solution[2].Real);
				TRCoefficients TRShearPower = new TRCoefficients (tmp[1].Real, tmp[3].Real, tmp[0].Real, tmp[2].Real);

				return (TRShear, TRShearPower);
			}
		}
		//=================
		public static TRCoefficients yy (double ang) {
			NDTMaterial m1 = new NDTMaterial ("", 1.0f, 1.0f / (float)Math.Sqrt (3), 1f, 0f, MaterialStates.Solid);
			NDTMaterial m2 = new NDTMaterial ("", 2.5f, 2.5f / (float)Math.Sqrt (3), 1.22f, 0f, MaterialStates.Solid);
			// Returns only the amplitude coefficients for longitudinal incidence at ang degrees.
			return Calculate (true, ang, m1, m2).vectorCoeffs;
		}
		public static void test1 () {
			int[] arr = new[] { 1, 2, 3, 4, 5, 6, 7, 45 };
			// Prints yy's result for each listed angle in degrees, via TRCoefficients.ToString,
			// then a blank line.
			foreach (var item in arr) {
				System.Console.WriteLine (yy (item).ToString ());
			}
			System.Console.WriteLine ();
		}
	} // Class
}
