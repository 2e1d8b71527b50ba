/*
 * Fits a degree-4 polynomial that maps position along the probe's element row to a delay in
 * microseconds, then reads that curve once per element. One builder takes element indices with
 * measured times and fits each element's position against its time minus the smallest time. The
 * other intersects a segment of each path with the probe base line and fits signed distance along
 * that line against how far each path's travel time falls below the longest. Queries turn an
 * element index into a position by multiplying it by the element pitch, then evaluate the fitted
 * curve there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils;
using MiraRa;
using ZennoRia.PA;

namespace ZennoRia.Modules.FocalLaw
{
	public class FocalLawDelays: IFocalLawDelays
	{
		/// <summary>
		/// Polynomial degree; both builders also require at least this many inputs, so four points
		/// are the fewest that can be fitted.
		/// </summary>
		public const int Degree = 4;

		private PolynomialFitter _fitter;
		private PATransducer _transducer;
		/// <summary>
		/// Added to every computed element position; CalcFocalLaws resets it to 0 before fitting.
		/// </summary>
		double transducerOffsetDistance = 0;


		public FocalLawDelays(PATransducer transducer, PolynomialFitter fitter)
		{
			_transducer = transducer;
			_fitter = fitter;
		}

		private FocalLawDelays(IEnumerable<int> elementIndices, IEnumerable<double> times, BeamNodePath nodePath, PABeamset beamset)
		{
			_transducer = beamset.Probe.Transducer;
			_fitter = new PolynomialFitter(Degree);
			esgLine probeline = beamset.Probe.TransducerBaseLine();
			var thepos = elementIndices.Select(x=>CalcPosition(x));
			// Times are shifted so the earliest becomes 0; for example, 3.2, 3.0 and 3.5 become
			// 0.2, 0 and 0.5.
			var minDelay = times.Min();
			var thedelays = times.Select(x => x - minDelay);
			// Zip pairs positions and delays by order; if one sequence is longer, its extra
			// entries are dropped.
			var thepoints = thepos.Zip(thedelays, (x, y) => new PointD(x, y));
			_fitter = new PolynomialFitter(thepoints.ToList(), Degree);
		}

		private FocalLawDelays(IEnumerable<BeamNodePath> pathTimes, BeamNodePath nodePath, PABeamset beamset)
		{
			_transducer = beamset.Probe.Transducer;
			// Stays an unfitted placeholder if CalcFocalLaws finds too few intersections, which is
			// the case BuildFocalLawDelays detects through Points.
			_fitter = new PolynomialFitter(Degree);
			CalcFocalLaws(pathTimes);
		}

		public static FocalLawDelays BuildFocalLawDelays(IEnumerable<BeamNodePath> pathTimes, BeamNodePath nodePath, PABeamset beamset)
		{
			// The path sequence is enumerated here and again while fitting, so it must yield the
			// same items each time.
			if(pathTimes.Count() < Degree)
				return null;
			var delays = new FocalLawDelays(pathTimes, nodePath, beamset);
			// Fewer than Degree paths crossing the probe base line leave nothing fitted.
			return delays._fitter.Points == null ? null : delays;
		}

		public static FocalLawDelays BuildFocalLawDelays(IEnumerable<int> elementIndices, IEnumerable<double> times, BeamNodePath nodePath, PABeamset beamset)
		{
			// Only the index count is checked; the times sequence is not compared against it.
			if (elementIndices.Count() < Degree)
				return null;
			return new FocalLawDelays(elementIndices, times, nodePath, beamset);
		}

		public PATransducer Transducer
		{
			get { return _transducer; }
		}

		public double GetDelayByPosition_us(double distanceFromFirstElementStart)
		{
			return _fitter.CalcPoint(distanceFromFirstElementStart);
		}

		public double CalcPosition(double elementIndex)
		{
			double zeroOffset = 0;
			// Element 0 sits at position 0; with a pitch of 0.6, element 10 maps to 6.0 plus the
			// offset.
			var calcpos = zeroOffset + (elementIndex) * _transducer.ElementPitch;
			var rt = calcpos + transducerOffsetDistance;
			return rt;
		}

		public double GetDelay_us(int elementIndex)
		{
			var val = GetDelayByPosition_us(CalcPosition(elementIndex));
			return val;
		}

		public Dictionary<int, double> GetZeroedDelays_us(IEnumerable<int> elementIndices)
		{
			var res = elementIndices.ToDictionary(i => i, i => GetDelay_us(i));
			// Each delay is made relative to the smallest, so the earliest-firing element gets 0;
			// Min throws if no indices are given.
			var minval = res.Values.Min();
			res = res.ToDictionary((kv) => kv.Key, kv => kv.Value - minval);
			return res;
		}

		public Dictionary<int, double> GetZeroedDelays_us(IEnumerable<int> elementIndices, double zeroElementIndex/*position of element*/)
		{
			// Delays are relative to this position, which may be fractional, so elements that fire
			// earlier come out negative.
			var delayZero = GetDelayByPosition_us(CalcPosition(zeroElementIndex));
			return elementIndices.ToDictionary(i => i, i => GetDelayByPosition_us(CalcPosition(i)) - delayZero);
		}

		void CalcFocalLaws(IEnumerable<BeamNodePath> paths)
		{
			var ar = new List<PointD>();

			esgLine probeline = _transducer.Probe.TransducerBaseLine();
			var key00 = paths.First()[0].Point;
			transducerOffsetDistance = 0;
			// The ray starts at the base line's start and points along the line, so each scalar is
			// the signed distance from that end, negative behind it.
			AxisRay probelineA = new AxisRay(probeline.StartPoint, probeline);

			foreach (var path in paths)
			{
				var line = path.getSegmentLine(-1);
				double distanceFromPaddleZero;//thats the x axis
				// Paths whose segment does not meet the base line's long axis add no point.
				if (probelineA.GetIntersectionScalar(line, out distanceFromPaddleZero))
				{
					var timeTravelled = path.CalcTravelTime(0, 1);
					ar.Add(new PointD(distanceFromPaddleZero, timeTravelled));
				}
			}
			if (ar.Count < Degree)
				return;
			var maxTravelTime = ar.Max(x => x.Y);
			// Y becomes how far each travel time falls below the longest, so the longest path gets
			// delay 0; for example, times 10, 12 and 11 give 2, 0 and 1.
			var def = ar.Select(p => new PointD(p.X, Math.Abs(p.Y - maxTravelTime)));
			//now make a model out of this set
			_fitter = new PolynomialFitter(def.ToList(), Degree);

			var res = _fitter.CalcPoint(0);
		}
	}
}
