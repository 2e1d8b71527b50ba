using System;
using MathNet.Numerics;
using System.Collections.Immutable;
using SYTAREX.Services.Extensions;
using System.Linq;
using System.Runtime.CompilerServices;
using static MathUtils.Extensions;

namespace MathUtils {
	/// <summary>
	/// Examples:
	/// Angles.Sin(Angle.FromDegrees(360.0)) = 0.0
	/// Angles.Cos(Angle.FromDegrees(180.0)) = -1.0
	/// </summary>
	public static class Angles {
		public static double Sin(Angle angle){ return Math.Sin(angle.Radians); }
		public static double Cos(Angle angle){ return Math.Cos(angle.Radians); }
		public static double Tan(Angle angle){ return Math.Tan(angle.Radians); }
		public static Angle ASin(double d){ return Angle.FromRadians(Math.Asin(d)); }
		public static Angle ACos(double d){ return Angle.FromRadians(Math.Acos(d)); }
		public static Angle ATan(double d){ return Angle.FromRadians(Math.Atan(d)); }
		public static Angle ATan2(double y, double x){ return Angle.FromRadians(Math.Atan2(y, x)); }

		/// <summary>
		/// Brings degrees into the range 0 to 360, for example -90 degrees becomes 270 degrees.
		/// </summary>
		public static double ClampDegreesTo360(double degrees){
			while(degrees < 0) { degrees += 360.0; }
			// Exactly 360 is kept, so the range is 0 to 360 inclusive, unlike FixAngle.
			while(degrees > 360.0) { degrees -= 360.0; }
			return degrees;
		}
		/// <summary>
		/// Converts 270 degrees to -90 degrees, for example.
		/// </summary>
		public static double DegreesToPlusMinus180(double degrees){
			double clampedDegrees = ClampDegreesTo360(degrees);
			// Exactly 180 stays 180 and does not become -180.
			if(clampedDegrees > 180.0) { return clampedDegrees - 360.0; }
			return clampedDegrees;
		}
		/// <summary>
		/// Converts an angle in degrees to one from 0 to 90; angles past 90 fold back down.
		/// </summary>
		public static double DegreesTo0To90ForIntersection(double degrees) {
			// This folds any angle to its acute angle with a line, e.g. 135 becomes 45 and -100
			// becomes 80.
			double result = Math.Abs(DegreesToPlusMinus180(degrees));
			if(result > 90) {
				return 180 - result;
			}
			else{
				return result;
			}
		}
		/// <summary>
		/// Converts degrees to radians.
		/// </summary>
		public static double Radians(double Degrees){ return Degrees * Math.PI / 180.0; }
		/// <summary>
		/// Converts radians to degrees.
		/// </summary>
		public static double Degrees(double Radians){ return (57.29577951308232 * Radians); }
		/// <summary>
		/// Just trig
		/// </summary>
		public static double SinDeg(double degrees){ return Math.Sin(Radians(degrees)); }
		/// <summary>
		/// Just trig
		/// </summary>
		public static double CosDeg(double degrees){ return Math.Cos(Radians(degrees)); }
		/// <summary>
		/// Just trig
		/// </summary>
		public static double TanDeg(double degrees){ return Math.Tan(Radians(degrees)); }
		/// <summary>
		/// Just trig
		/// </summary>
		public static double Atan2Deg(double y, double x){ return Degrees(Math.Atan2(y, x)); }
		/// <summary>
		/// Makes sure an angle is 0-360.
		/// </summary>
		public static double FixAngle(double Angle){
			while(Angle >= 360.0){ Angle -= 360.0; }
			while(Angle < 0){ Angle += 360.0; }
			return Angle;
		}
		/// <summary>
		/// Makes sure an angle is from -180 to 180.
		/// </summary>
		public static double FixAngle180(double Angle){
			// The range is half-open: 180 becomes -180.
			while(Angle >= 180.0){ Angle -= 360.0; }
			while(Angle < -180.0){ Angle += 360.0; }
			return Angle;
		}
		/// <summary>
		/// Finds how far you need to go from Angle1 in the given direction to get to Angle2
		/// </summary>
		public static double Sweep(double Angle1, double Angle2, ArcDirections Direction){
			if(Direction == ArcDirections.CounterClockwise){
				// Equal angles give a full turn of 360 rather than 0, and the inputs are not
				// normalised first.
				if(Angle2 > Angle1) { return Angle2 - Angle1; }
				else { return Angle2 + 360 - Angle1; }
			}
			else{
				if(Angle2 < Angle1) { return Angle1 - Angle2; }
				else { return 360 - Angle2 + Angle1; }
			}
		}

		public static double LawOfCosines_SolveAngle_rad(double sideALength, double sideBLength, double sideCLength, double angleA, double angleB){
			// This gives the angle opposite side C; angleA and angleB are not used.
			return Math.Acos((sideALength*sideALength + sideBLength*sideBLength - sideCLength*sideCLength) / (2*sideALength*sideBLength));
		}
	}
}
