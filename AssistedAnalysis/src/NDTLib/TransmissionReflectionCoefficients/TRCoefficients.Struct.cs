/*
 * Holds four public double coefficients: transmitted and reflected, longitudinal and shear.
 * TRCalculator fills them positionally through the constructor, so argument order alone decides
 * which field gets which value; ToString labels them TL, TS, RL, RS.
 */
namespace NDTLib.TransmissionReflectionCoefficients {
	public struct TRCoefficients {
		public double TransmittedLongitudinal;
		public double TransmittedShear;
		public double ReflectedLongitudinal;
		public double ReflectedShear;

		public TRCoefficients (double transmittedLongitudinal, double transmittedShear, double reflectedLongitudinal, double reflectedShear) {
			this.TransmittedLongitudinal = transmittedLongitudinal;
			this.TransmittedShear = transmittedShear;
			this.ReflectedLongitudinal = reflectedLongitudinal;
			this.ReflectedShear = reflectedShear;
		}

		public override string ToString () {
			return $"TL = {this.TransmittedLongitudinal} TS = {this.TransmittedShear} RL = {this.ReflectedLongitudinal} RS {this.ReflectedShear}";
		}
	}
	//=============================
}
