/*
 * Models a wedge region whose sound velocity varies with position and traces curved ray paths
 * through it. HighTempObject is abstract: derived classes supply the outline, graphic, local and
 * world matrices and validity checks. The base class finds where an outside beam meets the
 * outline, refracts it using the grid velocity at that point and hands the internal path to a
 * HighTempTracer. The tracer steps position and angle through the velocity grid in fixed
 * increments until the ray leaves, then adds a straight segment to the boundary. It caches results
 * by start point and angle. The ray-tracer entry points move results back to world coordinates and
 * carry on tracing beyond the region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiraRa;
using MiraRa.Utilities;
using MathUtils;

namespace ZennoRia.Modules.HighTemp
{
	public abstract class HighTempObject : IRayTraceRefractBlackBox
	{
		/// <summary>
		/// Grids are stored as given; Refract returns a failed result when the grid it picks is
		/// null.
		/// </summary>
		public HighTempObject(InterpolationGrid shearVelocities, InterpolationGrid compressVelocities) {
			_shearVelocities = shearVelocities;
			_compressVelocities = compressVelocities;
		}

		protected abstract esgGraphic myGraphic();
		/// <summary>
		/// Length of the finite line that TraceIncomingRay builds from an origin point and angle
		/// before refracting.
		/// </summary>
		protected const double LONG_LINE_LENGTH = 1000;

		public abstract esgPolygon GetOutline();

		protected InterpolationGrid _shearVelocities;
		protected InterpolationGrid _compressVelocities;

		public InterpolationGrid VelocitiesShear {
			get { return _shearVelocities; }
		}
		public InterpolationGrid VelocitiesComp {
			get { return _compressVelocities; }
		}

		public bool FindIntersection(esgLine incomingLine, esgGraphic obj, out esgPoint point, out esgLine line)
		{
			return FindIntersection(incomingLine, Enumerable.Repeat(obj, 1), out point, out line);
		}

		/// <summary>
		/// Works on copies: the incoming line and each object are cloned and the clones marked
		/// reflective and refractive in a fresh layer, so the caller's graphics keep their flags.
		/// Refract uses the returned line as the surface normal at the hit point.
		/// </summary>
		public bool FindIntersection(esgLine incomingLine, IEnumerable<esgGraphic> objects, out esgPoint point, out esgLine line)
		{
			incomingLine = incomingLine.Clone() as esgLine;
			esgLayer l = new esgLayer("");
			foreach (var o in objects) {
				esgGraphic temp = o.Clone();
				temp.Reflective = true;
				temp.Refractive = true;
				l.Add(temp);
			}
			esgRayTrace rayTracer = new esgRayTrace();
			rayTracer._layerScene = MiraRa._3D.RayTracing.RayTraceScene2D.From(l);
			esgGraphic intGraphic;
			bool bIntersect = esgRayTrace.LocateClosestIntersectGeometry(
				rayTracer.options.Z,
				rayTracer.options.ExcludeGeometryTag,
				rayTracer._layerScene,
				incomingLine,
				out intGraphic,
				out point,
				out line,
				out var hitInside,
				out var s);
			if (bIntersect) return true;
			else return false;
		}

		InterpolationGrid GetGrid(SoundModes refractSoundMode)
		{
			switch (refractSoundMode)
			{
				case SoundModes.Shear:
					return _compressVelocities;
				case SoundModes.Compression:
					return _compressVelocities;
				default:
					throw new ApplicationException("invalid refractSoundMode");
			}
		}

		HighTempTracer _tracerShear;
		HighTempTracer _tracerComp;
		/// <summary>
		/// Tracers are created on first use for each mode and then reused, so their trace caches
		/// last as long as this object. The outline is read once, when the tracer is created.
		/// </summary>
		HighTempTracer GetTracer(SoundModes refractSoundMode) {
			switch (refractSoundMode) {
				case SoundModes.Compression:
					if (_tracerComp == null)
						return _tracerComp = new HighTempTracer(_compressVelocities, GetOutline());
					else
						return _tracerComp;
				case SoundModes.Shear:
					if (_tracerShear == null)
						return _tracerShear = new HighTempTracer(_compressVelocities, GetOutline());
					else
						return _tracerShear;
				default:
					throw new ApplicationException("invalid refractSoundMode");
			}
		}

		/// <summary>
		/// Start point and angle must already be in this object's local frame, and the result comes
		/// back in that frame; Refract and TraceInternalRay transform around this call.
		/// </summary>
		public HighTempTraceResult TraceInternalPath(esgPoint startPoint, double angle, SoundModes soundMode)
		{
			var tracer = GetTracer(soundMode);
			var result = tracer.TracePath(startPoint, angle);
			return result;
		}

		//wrapper for above
		public HighTempTraceResult TraceInternalPath(esgLine startBeam, SoundModes soundMode)
		{
			return TraceInternalPath(startBeam.StartPoint, startBeam.Angle, soundMode);
		}

		//Incoming beam come from the outside of the wedge and is only used to find the refraction node and angle
		//hence the startpoint and angle parameter
		public HighTempTraceResult Refract(esgLine incomingBeam, double incomingVelocity, SoundModes refractSoundMode)
		{
			var grid = GetGrid(refractSoundMode);
			var geometry = GetOutline();
			if (grid == null) {
				return new HighTempTraceResult(geometry);
			}

			incomingBeam = incomingBeam.CloneAndTransform(TransMatrixInverse);
			incomingBeam = new InfiniteLine(incomingBeam, LineExtensions.End);

			if (FindIntersection(incomingBeam, (esgGraphic)geometry, out var refractionNode, out var refractionNormal) == false)
				return new HighTempTraceResult(geometry);

			//see if the refraction Px node is valid, handled by derived wedge classes
			if (IsValidRefractPoint(incomingBeam, refractionNode) == false) {
				return new HighTempTraceResult(geometry);
			}

			//calc the refractangle
			var velocity = grid.CalcValue(refractionNode);
			var refractAngle = esgRayTrace.RefractionAngle(incomingBeam, refractionNode, refractionNormal, (float)incomingVelocity, (float)velocity);
			// A NaN angle means no refracted direction was produced, so the call ends with a
			// failed result.
			if (double.IsNaN(refractAngle)) {
				return new HighTempTraceResult(geometry);
			}

			//find out if the internal refractangle has a valid solution, and fail it if it doesn't
			var result = TraceInternalPath(refractionNode, refractAngle, refractSoundMode);
			// An invalid internal path is not discarded: it is marked failed and still transformed
			// and returned.
			if (IsValidResult(result) == false)
				result.Fail();

			result.Transform(TransMatrix);
			return result;
		}

		public abstract bool IsValidRefractPoint(esgLine incomingBeam, esgPoint point);

		public abstract bool IsValidResult(HighTempTraceResult result);

		//trace the refracted node and add the child node to the parent
		public BeamNode TraceIncomingRay(esgRayTrace rayTracer, BeamNode Origin, MiraRa._3D.BeamNodeDescriptor desc, BeamNode currentNode, double incomingRayAngle, int depth, Stack<esgGraphic> geometryStack, double firstSkipOverrideRefractionAngleShear, double firstSkipOverrideRefractionAngleCompression, float OriginVelocity, SoundModes WaveMode, double parallelAngleCompression = 9999, double parallelAngleShear = 9999, BeamCorrection correction = null)
		{
			var incomingBeam = new esgLine(Origin.Point, Origin.Point.Project(LONG_LINE_LENGTH, incomingRayAngle, PointTypes.Normal));
			var refractResult = Refract(incomingBeam, OriginVelocity, WaveMode);
			
			if (refractResult.Success && depth < rayTracer.options._intMaxReflections)
			{
				var endPoint = refractResult.ExitVector;
				endPoint.CloneAndTransform(TransMatrix);
				//Now trace from the new point to the point on Contour
				currentNode.RefractCompressNode = rayTracer.TraceRay(currentNode, desc, endPoint.Angle(new esgPoint(0, 0, 0)), depth + 1, geometryStack, firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression,
					(float)refractResult.ExitVelocity, WaveMode, parallelAngleCompression, parallelAngleShear, correction);
				return currentNode;
			}

			return null;
		}

		public bool TraceInternalRay(out BeamNode outNode,
			esgRayTrace rayTracer, BeamNode Origin, MiraRa._3D.BeamNodeDescriptor desc, double incomingRayAngle, int depth,
			Stack<esgGraphic> geometryStack,
			double firstSkipOverrideRefractionAngleShear, double firstSkipOverrideRefractionAngleCompression,
			float OriginVelocity, SoundModes WaveMode, double parallelAngleCompression = 9999, double parallelAngleShear = 9999, BeamCorrection correction = null)
		{
			outNode = null;
			// A BeamCorrection holding RayTraceBlackBoxSettings for this graphic with Enabled
			// false switches the region off: the method returns false with outNode null. Every
			// other path returns true.
			if (correction != null && correction.HasSetting<RayTraceBlackBoxSettings>(myGraphic()))
			{
				RayTraceBlackBoxSettings temp = correction.ObjectSettings[myGraphic()] as RayTraceBlackBoxSettings;
				if (temp.Enabled == false)
					return false;
			}
			// The origin point and incoming angle are moved into the local frame before the
			// internal trace.
			var transMatrix = TransMatrixInverse;
			esgPoint point = Origin.Point;
			point.Transform(transMatrix);
			double angle = incomingRayAngle;
			transMatrix.TransformAngle(ref angle);
			var result = TraceInternalPath(point, angle, WaveMode);

			// A failed internal trace still returns true, with outNode left null, as does reaching
			// the reflection limit below.
			if (result.Success == false)
				return true;

			if (depth < rayTracer.options._intMaxReflections)
			{
				// The result and outline are moved back to world coordinates, and StraddlePolygon
				// is applied to the exit line. The exit line's midpoint then replaces Origin.Point
				// as the start of the outward trace.
				result.Transform(TransMatrix);
				var internalLine = result.ExitLine;
				var highTempOutline = GetOutline();
				highTempOutline.Transform(TransMatrix);
				highTempOutline.StraddlePolygon(internalLine);
				Origin.Point = internalLine.PercentAlongLine(.5);
				var outwardBeam = rayTracer.TraceRay(Origin, desc, result.ExitAngle, depth, geometryStack, firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression,
					(float)result.ExitVelocity, WaveMode, parallelAngleCompression, parallelAngleShear, correction);
				// The beam from TraceRay is overwritten with the curved path's data. Velocity is
				// path length over travel time; for example, a length of 12 over a time of 4 gives
				// 3. The beam also gets the start and end angles and velocities, and a travel path
				// at the ray tracer's Z option.
				outwardBeam.StartPoint = Origin.Point;
				outwardBeam.StartIntersectRefLine = Origin.IntersectRefLine.Clone() as esgLine;
				outwardBeam.Length = result.PathLength;
				outwardBeam.TravelTimeIfNotStraightLine = result.TravelTime;
				outwardBeam.Velocity = (float)(outwardBeam.Length / outwardBeam.TravelTimeIfNotStraightLine);
				outwardBeam.IncomingBeamEndWorldAngle = result.ExitAngle;
				outwardBeam.IncomingBeamEndVelocity = result.ExitVelocity;
				outwardBeam.IncomingBeamStartWorldAngle = result.StartAngle;
				outwardBeam.IncomingBeamStartVelocity = result.StartVelocity;
				outwardBeam.IncomingBeamIsStraightLine = false;
				outwardBeam.SoundMode = WaveMode;
				outwardBeam.NonStraightTravelPath = result.ToTravelPath(rayTracer.options.Z);
				outNode = outwardBeam;
				return true;
			}
			return true;
		}

		//fastest way to get a velocity, for use when point is already local
		protected double GetVelocityAtLocalPoint(esgPoint point, SoundModes soundMode) {
			// Any mode other than Compression or Shear throws ArgumentException.
			switch (soundMode) {
				case SoundModes.Compression:
					return _compressVelocities.CalcValue(point);
				case SoundModes.Shear:
					return _shearVelocities.CalcValue(point);
				default:
					throw new ArgumentException("Invalid Sound Mode:" + soundMode.ToString());
			}
		}

		//gets the velocity diectly from the nearest cell, doesn't trace to upper surface, so will give inaccurate results if used to trace exit check failure
		public double GetVelocityAtPoint(esgPoint point, SoundModes soundMode) {
			point.Transform(TransMatrixInverse);
			return GetVelocityAtLocalPoint(point, soundMode);
		}

		/// <summary>
		/// Moves the angle and point to the local frame and casts a ray to the nearest outline
		/// crossing, then samples the velocity there. If the ray misses, the outline point closest
		/// to the start is sampled instead.
		/// </summary>
		public double GetVelocityAtExitPoint(esgPoint point, double angle, SoundModes soundMode) {
			TransMatrixInverse.TransformAngle(ref angle);
			point.Transform(TransMatrixInverse);
			var outline = GetOutline();
			if (outline.IntersectClosestAlongRay(point, angle, out esgPoint exit, out var _)) {
				return GetVelocityAtLocalPoint(exit, soundMode);
			}
			else {
				var pt = outline.ClosestPointTo(point);
				return GetVelocityAtLocalPoint(pt, soundMode);
			}
		}
		public abstract Matrix2 TransMatrix { get; }
		public abstract Matrix2 TransMatrixInverse { get; }
	}

	public class HighTempTracer
	{
		public esgPolygon _boundaries;
		public InterpolationGrid _velocities;//only depends on spatial coords
		/// <summary>
		/// The cache keeps insertion order, so once the count passes 300 the oldest entry is
		/// removed first.
		/// </summary>
		const int MaxTraceCacheSize = 300;
		System.Collections.Specialized.OrderedDictionary _traceCache = new System.Collections.Specialized.OrderedDictionary();

		public HighTempTracer(InterpolationGrid velocities, esgPolygon boundaries)
		{
			_boundaries = boundaries;
			_velocities = velocities;
		}

		/// <summary>
		/// Results are cached by exact start point and angle. Both the stored and the returned
		/// values are clones, so callers can transform or fail a result without changing the cache.
		/// The lock is not held during the trace, so two threads can trace the same key and the
		/// later write replaces the earlier one.
		/// </summary>
		public HighTempTraceResult TracePath(esgPoint x, double phi) //x==position, phi==angle 
		{
			var trace = new xtrace() { phi = phi, x = x };
			lock (_traceCache) {
				if (_traceCache.Contains(trace)) {
					return ((HighTempTraceResult)_traceCache[trace]).Clone();
				}
			}

			var ret = _TracePath(x, phi);

			lock (_traceCache) {
				_traceCache[trace] = ret.Clone();
				if (_traceCache.Count > MaxTraceCacheSize)
					_traceCache.RemoveAt(0);
			}
			return ret;
		}

		/// <summary>
		/// Cache key: equality uses esgPoint's == operator and GetHashCode, and exact double
		/// equality for phi.
		/// </summary>
		class xtrace : IEquatable<xtrace> {
			public esgPoint x;
			public double phi;
			public override int GetHashCode() {
				int hash = 17;
				hash = hash * 31 + x.GetHashCode();
				hash = hash * 31 + phi.GetHashCode();
				return hash;
			}

			public override bool Equals(object other) {
				return other is xtrace ? Equals((xtrace)other) : false;
			}

			public bool Equals(xtrace other) {
				return x == other.x && phi == other.phi;
			}

		}
		
		/// <summary>
		/// Integrates the ray with a fixed step delt_s. Each step moves the point by v·delt_s along
		/// phi and turns phi by (vx·sin phi − vy·cos phi)·delt_s, with v, vx and vy from CalcAll at
		/// the current point. Start points with Y below 0.5 loop while inside the outline; the
		/// others loop while Y stays above zero.
		/// </summary>
		private HighTempTraceResult _TracePath(esgPoint x, double phi) //x==position, phi==angle
		{
			HighTempTraceResult result = new HighTempTraceResult(_boundaries);

			// Travel time is counted as the number of steps times delt_s, so each step stands for
			// delt_s of time.
			double delt_s = 0.00625;
			List<double> phi_array = new List<double>();
			double v, vx, vy, s_time;
			vx = 0;
			vy = 0;
			int ITERS = 0;

			//Down or up
			if (x.Y < 0.5) //shear wave and longitudinal wave
			{
				// The angle arrives in degrees and is converted to radians; the start point is
				// recorded as the first iteration.
				phi = phi * Math.PI / 180.0; //angle to radian
				phi_array.Add(phi);
				v = _velocities.CalcValue(x);
				result.AddIteration(ref x, v, phi);
				// The 0.1 nudge lets a start on the boundary test as inside; the first loop pass
				// takes it back before stepping.
				x.Y = x.Y + 0.1;
				while (_boundaries.IsPointInPolygon(x.X, x.Y))
				{
					if (ITERS == 0)
					{
						x.Y = x.Y - 0.1;
					}
					// When CalcAll fails, the partial result is returned without Complete.
					if (_velocities.CalcAll(x.X, x.Y, ref v, ref vx, ref vy) == false)
						return result;
					x.X = x.X + v * Math.Cos(phi) * delt_s;
					x.Y = x.Y + v * Math.Sin(phi) * delt_s;
					phi = phi + (vx * Math.Sin(phi) - vy * Math.Cos(phi)) * delt_s;
					++ITERS;
					result.AddIteration(ref x, v, phi);
					phi_array.Add(phi);
				}

				//process remaining half loop with point outside wedge boundaries
				result.RemoveIteration(-1);
				phi_array.Remove(ITERS);
				var finishLine = new esgLine();
				finishLine.StartPoint = result.ExitPoint;
				finishLine.Angle = phi_array[ITERS - 1] * 180.0 / Math.PI;
				esgPoint intersect;
				int lineIndex;
				_boundaries.Intersect(ref finishLine, out intersect, out lineIndex);
				//calc correct straight time to wedge boundaries
				if (!_boundaries.Intersect(ref finishLine, out intersect, out lineIndex))
					return result;
				var dist = Math.Sqrt(Math.Pow(intersect.X - result.ExitPoint.X, 2) + Math.Pow(intersect.Y - result.ExitPoint.Y, 2)) / _velocities.CalcValue(result.ExitPoint);
				s_time = (ITERS - 1) * delt_s + dist;
				result.StraightLineTime = s_time;
				v = _velocities.CalcValue(intersect);
				result.AddIteration(ref intersect, v, phi);
				result.Complete();
			}
			else //Go Uppie
			{
				// The angle is converted to −(360 − phi) degrees in radians; for example, 300
				// becomes −60° = −π/3.
				phi = 360.0 - phi;
				phi = -phi * Math.PI / 180.0;
				phi_array.Add(phi);
				v = _velocities.CalcValue(x);
				result.AddIteration(ref x, v, phi);
				// This branch stops once Y is no longer above zero, not on leaving the outline;
				// the finishing segment below mirrors the first branch.
				while (x.Y > 0.0)
				{
					if (_velocities.CalcAll(x.X, x.Y, ref v, ref vx, ref vy) == false)
						return result;
					x.X = x.X + v * Math.Cos(phi) * delt_s;
					x.Y = x.Y + v * Math.Sin(phi) * delt_s;
					phi = phi + (vx * Math.Sin(phi) - vy * Math.Cos(phi)) * delt_s;
					++ITERS;
					result.AddIteration(ref x, v, phi);
					phi_array.Add(phi);
				}

				//process remaining half loop with point outside wedge boundaries
				result.RemoveIteration(-1);
				phi_array.RemoveAt(ITERS);
				var finishLine = new esgLine();
				finishLine.StartPoint = result.ExitPoint;
				finishLine.Angle = phi_array[ITERS - 1] * 180.0 / Math.PI;
				esgPoint intersect;
				int lineIndex;
				_boundaries.Intersect(ref finishLine, out intersect, out lineIndex);
				if (!_boundaries.Intersect(ref finishLine, out intersect, out lineIndex))
					return result;
				var dist = Math.Sqrt(Math.Pow(intersect.X - result.ExitPoint.X, 2) + Math.Pow(intersect.Y - result.ExitPoint.Y, 2)) / _velocities.CalcValue(result.ExitPoint);
				s_time = (ITERS - 1) * delt_s + dist;
				result.StraightLineTime = s_time;
				v = _velocities.CalcValue(intersect);
				result.AddIteration(ref intersect, v, phi);
				result.Complete();
			}
			return result;
		}

		/// <summary>
		/// Fourth-order Runge–Kutta form of the same ray equations: the state vector holds x, y and
		/// the angle, and DoStep returns their rates from the grid value and gradient.
		/// </summary>
		class ODESolveRK {
			public class MyState {
				public InterpolationGrid Velocities;
			}
			public static Vec DoStep(MyState state, double t, Vec y) {
				double V = state.Velocities.CalcValue(y[0], y[1]);
				MathUtils.PointD dv = state.Velocities.CalcGradient(y[0], y[1]);
				var phi = y[2];
				var yp = new Vec(3);
				yp[0] = V * Math.Cos(phi);
				yp[1] = V * Math.Sin(phi);
				yp[2] = dv.X * Math.Sin(phi) - dv.Y * Math.Cos(phi);
				return yp;
			}

			/// <summary>
			/// Combines four slope evaluations with weights 1, 2, 2, 1 over 6, scaled by dt.
			/// </summary>
			public static Vec SolveStep<TState>(Func<TState, double, Vec, Vec> f, TState state, double t, double dt, Vec y) {
				Vec k1 = f(state,t, y);
				var dth = dt * 0.5;
				Vec k2 = f(state,t + dth, y + 0.5 * k1);
				Vec k3 = f(state,t + dth, y + 0.5 * k2);
				Vec k4 = f(state,t + dt, y + k3);
				Vec r = y + dt * (k1 + 2 * (k2 + k3) + k4) / 6;
				return r;
			}
		}

		/// <summary>
		/// Fixed-length vector for the solver; each operator takes the result length from its first
		/// operand and indexes the second by it.
		/// </summary>
		public class Vec {
			public double[] vals;
			public Vec(int size) { vals = new double[size]; }

			public static Vec operator +(Vec c1, Vec c2) {
				var res = new Vec(c1.vals.Length);
				for (var i = 0; i < c1.vals.Length; i++) {
					res.vals[i] = c1.vals[i] + c2.vals[i];
				}
				return res;
			}
			public static Vec operator *(double d, Vec c2) {
				var res = new Vec(c2.vals.Length);
				for (var i = 0; i < c2.vals.Length; i++) {
					res.vals[i] = c2.vals[i] * d;
				}
				return res;
			}
			public static Vec operator *(Vec c, double d) { return d * c; }
			public static Vec operator /(Vec c, double d) {
				var res = new Vec(c.vals.Length);
				for (var i = 0; i < c.vals.Length; i++) {
					res.vals[i] = c.vals[i] / d;
				}
				return res;
			}
			public double this[int i] { get { return vals[i]; } set { vals[i] = value; } }
		}
	}
}
