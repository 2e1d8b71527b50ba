using System;

namespace MathUtils {
	/// <summary>
	/// Represents a sweep of under 360 degrees (that is, no overlap).
	/// </summary>
	public class AngleSweepSub360 {
		/// <summary>
		/// A clockwise-wise sweep. Explains 4 different formats (an angle is 2 or 4 total, does not include 0/360).
		/// 4: 90
		/// 3: 120
		/// 2: 270, or 90ccw = 360 - 90 = 270
		/// 1: 240, or 120ccw = 360 - 120 = 240
		/// </summary>
		public bool Clockwise { get; }
		public Angle StartAngle { get; }
		public Angle AbsoluteAmountSwept { get; }
		/// <summary>
		/// CCW:
		/// 4: s: 60, c: 120
		/// 3: s: -135, c: 45
		/// 2: s: 270, c: 330
		/// 1: s: 240, c: 120
		/// </summary>
		public AngleSweepSub360(Angle StartAngle, Angle AbsoluteAmountSwept, bool Clockwise){
			// This check reads the argument, before the property is assigned.
			if(AbsoluteAmountSwept.Degrees >= 360.0 || AbsoluteAmountSwept.Degrees < 0){ throw new ArgumentException(); }
			this.StartAngle = StartAngle;
			this.AbsoluteAmountSwept = AbsoluteAmountSwept;
			this.Clockwise = Clockwise;
		}
		/// <summary>
		/// Creates an AngleSweepSub360 from a starting and ending angle position.
		/// If clockwise is true, the start must be GREATER than the end MOD 360. If it is less, the start + 360 is used.
		/// Same for if clockwise is false.
		/// </summary>
		public static AngleSweepSub360 FromStartAndEnd(Angle StartAngle, Angle EndAngle, bool clockwise){
			if(clockwise){
				// A clockwise sweep is measured backward, e.g. start 30 and end 300 gives 90.
				return new AngleSweepSub360(StartAngle, Angle.FromDegrees(ModDistanceBackward(StartAngle.Degrees, EndAngle.Degrees, 360)), clockwise);
			}
			return new AngleSweepSub360(StartAngle, Angle.FromDegrees(ModDistanceForward(StartAngle.Degrees, EndAngle.Degrees, 360)), clockwise);
		}
		/// <summary>
		/// Returns the angle at which the sweep ends.
		/// </summary>
		public Angle EndAngle(){
			if(Clockwise){
				// The end angle is not wrapped, so it may lie outside 0 to 360.
				return StartAngle - AbsoluteAmountSwept;
			}
			return StartAngle + AbsoluteAmountSwept;
		}
		/// <summary>
		/// Returns the same sweep expressed as a clockwise sweep.
		/// </summary>
		public AngleSweepSub360 AsClockwiseSweep(){
			if(!Clockwise){
				return new AngleSweepSub360(EndAngle(), AbsoluteAmountSwept, true);
			}
			return this;
		}
		/// <summary>
		/// Returns the same sweep expressed as a counter-clockwise sweep.
		/// </summary>
		public AngleSweepSub360 AsCounterClockwiseSweep(){
			if(Clockwise){
				return new AngleSweepSub360(EndAngle(), AbsoluteAmountSwept, false);
			}
			return this;
		}
		/// <summary>
		/// Uses Angle.ToFirstCircle and Angle.SubstractCircle to find the distance of the angle parameter from the start angle,
		/// if this is a CCW angle sweep, the  distance is how CCW you need to move from START to get to ANGLE.
		/// Think about it. Reference the Rotation2D class for more info.
		/// Make sure to remember what is in/out of bounds.
		/// For angles past the end (straight, otherwise the sweep would get to the angle via the shortest path),
		/// returns the smallest negative distance from the end.
		/// </summary>
		public Angle DistanceFromStart(Angle angle, bool returnNegatives = true){
			// The result is the distance from the start in the direction of the sweep, brought into
			// the first circle.
			Angle result = (angle - StartAngle).ToFirstCircle();
			if(Clockwise){
				result = (StartAngle - angle).ToFirstCircle();
			}
			if (!returnNegatives)
			{
				return result;
			}
			// This is the point opposite the middle of the sweep; results beyond it count as
			// nearer going backward, so a negative distance is returned.
			Angle halfPoint = AbsoluteAmountSwept / 2.0 + Angle.Degrees180; //Going this way CCW must be shorter than CW.
			if (result.Degrees > halfPoint.Degrees) //Go 0 -> 360 -> 359 if the result goes from 0 (180) to 359 (179)
			{
				return result.SubtractCircle();
			}
			return result;
		}
		/// <summary>
		/// Uses Angle.ToFirstCircle and Angle.SubstractCircle to determine if a given angle lies on or in between the given sweep.
		/// </summary>
		public bool AngleLiesOnOrBetweenSweep(Angle angle){
			return angle == StartAngle || angle == EndAngle() || AngleLiesBetweenSweep(angle);
		}
		/// <summary>
		/// Uses Angle.ToFirstCircle and Angle.SubstractCircle to determine if a given angle lies in between the given sweep.
		/// </summary>
		public bool AngleLiesBetweenSweep(Angle angle){
			// A zero sweep counts only an angle of exactly 0 as inside, whatever the start.
			if(AbsoluteAmountSwept.Degrees == 0){
				return angle.Degrees == 0;
			}
			AngleSweepSub360 equivalent = Clockwise ? AsCounterClockwiseSweep() : this;
			double start = equivalent.StartAngle.Degrees;
			double end = equivalent.EndAngle().Degrees;
			return ModIsInbetween(start, end, 360.0, angle.Degrees);
		}

		public static double doubleMod(double value, double mod){
			// Adding the modulus until the value is non-negative makes % land in 0 up to mod, e.g.
			// -30 becomes 330.
			while(value < 0){ value += mod; }
			value %= mod;
			return value;
		}
		public static bool ModIsInbetween(double start, double end, double mod, double check){
			start = doubleMod(start, mod); end = doubleMod(end, mod); check = doubleMod(check, mod);
			// Both ends are excluded; when the range wraps past 0, e.g. 300 to 60, 10 counts as
			// inside.
			if (end > start){
				return (check > start && check < end);
			}
			return check < end || check > start;
		}
		public static double ModDistanceBackward(double start, double end, double mod){
			return ModDistanceForward(end, start, mod);
		}
		public static double ModDistanceForward(double start, double end, double mod){
			start = doubleMod(start, mod); end = doubleMod(end, mod);
			double dif = end - start;
			if(end > start){
				return dif;
			}
			// Equal ends give a full mod rather than 0, e.g. 90 to 90 gives 360.
			return mod + dif;
		}
	}
}
