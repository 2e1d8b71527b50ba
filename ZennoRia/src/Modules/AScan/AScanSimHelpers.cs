/*
 * Simulates ultrasonic A-scans. Transmit rays are traced from transducer element positions at a
 * spread of angles, and rays that return to a transducer face are kept as catches. Each catch
 * becomes a timed, weighted hit, and a shaped pulse is summed into a sample array at each hit's
 * time. The render delegates (phased array or single-element) must run first; their per-channel
 * result dictionaries feed GetBuildAscanHits, which also needs the delay tables built by
 * BuildAScanDataProperties. The hits then go to BuildAscan, which places the pulse from
 * BuildPulseSymmetric and rectifies the result. MakeDataBeam and MakeScanParams separately turn a
 * rendered beamset into beam geometry and scan parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using AssistedAnalysis;
using devDept.Geometry;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MathUtils;
using MathUtils.Geometry;
using MoreLinq;
using NDTLib;
using NDTLib.Imaging;

namespace ZennoRia.Modules.AScan
{
	public static class AScanSimHelpers
	{
		/// <summary>
		/// Exposes a jagged array indexed [slice][ascan][sample] through IPAScanProvider. The
		/// accessors return the stored arrays themselves, so a caller that writes to a returned
		/// array changes data.
		/// </summary>
		class MyScanProvider : IPAScanProvider
		{
			/// <summary>
			/// Must be assigned before any accessor is called; every member reads it directly.
			/// </summary>
			public float[][][] data;

			public float DataAt(int sliceIndex, int ascanIndex, int sampleIndex) => data[sliceIndex][ascanIndex][sampleIndex];

			/// <summary>
			/// Item1 is the A-scan index and Item2 the sample index, the same order as the
			/// three-argument overload.
			/// </summary>
			public float DataAt(int sliceIndex, (int, int) indexes) => data[sliceIndex][indexes.Item1][indexes.Item2];

			public float[][][] GetAllAScans() => data;

			/// <summary>
			/// Builds a new outer array with one A-scan per slice, but each inner array is the
			/// stored one.
			/// </summary>
			public float[][] GetAscansByBeamIndex(int ascanIndex) => data.Select(x => x[ascanIndex]).ToArray();

			public float[] GetSliceAscan(int sliceIndex, int beamIndex) => data[sliceIndex][beamIndex];

			public float[][] GetSliceAScans(int sliceIndex) => data[sliceIndex];
		}

		/// <summary>
		/// Pulse sampling rate used by the settings-driven BuildAscan: 100 MHz gives a sample
		/// spacing of 0.01 µs.
		/// </summary>
		public static readonly double AScanSimSamplingFreq_hz = 100 * 1000 * 1000;

		/// <summary>
		/// Converts each gate distance to one-way time in the piece, adds the one-way wedge time
		/// converted from µs to ns, then doubles both for a round trip. Example: a 10 mm start at
		/// 5.9 mm/µs is about 1694.9 ns; with 2 µs of wedge time that is 3694.9 ns, and the
		/// returned start is about 7389.8 ns.
		/// </summary>
		public static Tuple<double, double> GateStartEnd_ns(AScanSimulationContext data, double velocity_mm_us)
		{
			double gateStart = Distance_mm_ToTime_ns(data.GateDistanceStartEnd_mm.Item1, velocity_mm_us) + data.OneWayTimeInWedge_us * 1000;
			double gateEnd = Distance_mm_ToTime_ns(data.GateDistanceStartEnd_mm.Item2, velocity_mm_us) + data.OneWayTimeInWedge_us * 1000;

			return Tuple.Create(gateStart * 2, gateEnd * 2);
		}

		/// <summary>
		/// mm divided by mm/µs gives µs, and ×1000 gives ns. For example, 59 mm at 5.9 mm/µs is 10
		/// µs, returned as 10000 ns.
		/// </summary>
		public static double Distance_mm_ToTime_ns(double distance, double velocity_mm_us)
		{
			return distance / velocity_mm_us * 1000;
		}

		/// <summary>
		/// Returns the absolute ratio of an element-size-weighted normalized sinc of (size ×
		/// frequency × sin θ / kLong) to a denominator built from density, velocities and angular
		/// frequency. Callers divide by the value at angle 0, so only the sinc term's angle
		/// dependence remains. At θ = 0 the sinc is 1, so the numerator equals elementSize_mm.
		/// </summary>
		public static double Directivity(double angle_radians, double vLong_mm_per_ms, double vShear_mm_per_ms, double massDensity_g_per_cm3, double centerFrequency_mhz, double elementSize_mm)
		{
			double omega = Math.PI * 2 * centerFrequency_mhz;
			double kLong = vLong_mm_per_ms;
			double kShear = vShear_mm_per_ms;

			// Contains no angle, so it cancels when callers normalize against the zero-angle
			// value.
			double denominator = massDensity_g_per_cm3 * vShear_mm_per_ms * vShear_mm_per_ms / (kLong * kLong) - omega * omega;
			double numerator = elementSize_mm * MathUtils.SpecialFunctions.SincNormalized(elementSize_mm * centerFrequency_mhz * Math.Sin(angle_radians) / kLong);

			return Math.Abs(numerator / denominator);
		}

		/// <summary>
		/// Adds sourceArray × multiplyBy into destArray starting at destArrayIndex. Any part of the
		/// source that falls before index 0 or past the end of destArray is dropped rather than
		/// throwing.
		/// </summary>
		public static void AddArrayValuesWithBoundsChecks(float[] sourceArray, float[] destArray, int destArrayIndex, float multiplyBy = 1)
		{
			// if array index is negative => use part of the array that falls out of bounds
			// then shift index to 0 and multiple by offset
			if (destArrayIndex < 0)
			{
				// The whole source lies before destArray, so nothing overlaps.
				if (destArrayIndex <= -sourceArray.Length) return;
				// Example: a source of length 5 at index -2 adds source[2..4] into dest[0..2]; the
				// bound is also capped by destArray.Length.
				int loopBounds = Math.Min(sourceArray.Length + destArrayIndex, destArray.Length);
				for (int i = 0; i < loopBounds; i++)
				{
					destArray[i] += sourceArray[i - destArrayIndex] * multiplyBy;
				}

			}
			else
			{
				// Example: dest length 10, index 8, source length 5 gives a bound of 2, so only
				// dest[8] and dest[9] change. An index at or past the end gives a bound of zero or
				// less, so the loop does not run.
				int loopBounds = Math.Min(sourceArray.Length, destArray.Length - destArrayIndex);
				for (int i = 0; i < loopBounds; i++)
				{
					destArray[i + destArrayIndex] += sourceArray[i] * multiplyBy;
				}
			}
		}

		/// <summary>
		/// Turns hits into samples by mapping each hit's time linearly onto the [timeStart_us,
		/// timeEnd_us] window and adding a copy of the pulse, scaled by the hit's attenuation,
		/// centred on that sample.
		/// </summary>
		public static float[] BuildAscan(
			AScanSimulationDataResults data,
			IEnumerable<AScanHit> hits,
			double timeStart_us,
			double timeEnd_us,
			int numSamples,
			float[] initialPulse,
			int pulseCenterIndex,
			bool useOneWayTravelTime)
		{
			// Counts every AscanSimBeamResult across all channels. The pulse amplitude is divided
			// by this count, so the summed A-scan does not grow with the number of simulated
			// beams.
			int numBeamsSent = data.Results.Sum(kv => kv.Value.Length);
			float[] scaledInitialPulse = initialPulse.Select(x => 500f * x / numBeamsSent).ToArray();

			float[] ascan = new float[numSamples];

			double timeTotal = timeEnd_us - timeStart_us;
			// Samples per µs across the window. Example: 0–10 µs with 1001 samples gives 100 per
			// µs. With useOneWayTravelTime the factor is halved to 50, so a 4 µs round-trip hit
			// lands at sample 200.
			double outputFactor = 1.0 / timeTotal * (numSamples - 1);
			if (useOneWayTravelTime) outputFactor *= 0.5;

			int sampleIndex;
			foreach (AScanHit hit in hits)
			{
				// Subtracting pulseCenterIndex aligns the pulse peak, rather than its first
				// sample, with the hit time. The int cast truncates toward zero, and negative
				// indices are clipped by AddArrayValuesWithBoundsChecks.
				sampleIndex = (int)((hit.twoWayTravelTime_us - timeStart_us) * outputFactor) - pulseCenterIndex;
				AddArrayValuesWithBoundsChecks(scaledInitialPulse, ascan, sampleIndex, (float)hit.attenuation);
			}

			return ascan;
		}

		/// <summary>
		/// Forwards the directivity, coefficient and attenuation switches from the A-scan build
		/// settings.
		/// </summary>
		public static IEnumerable<AScanHit> GetBuildAscanHits(AScanSimulationDataResults data, AScanChartSettings settings)
			=> GetBuildAscanHits(
				data,
				settings.AScanBuild.UseDirectivity,
				settings.AScanBuild.UseTRCoefficients,
				settings.AScanBuild.UseMaterialAttenuation,
				settings.AScanBuild.MaterialAttenuation_db_per_mm);

		/// <summary>
		/// An iterator, so nothing is computed until enumeration, and every enumeration redoes all
		/// the work. It flattens each (beam result, catch result) pair and yields one weighted,
		/// timed hit per usable catch.
		/// </summary>
		public static IEnumerable<AScanHit> GetBuildAscanHits(AScanSimulationDataResults data, bool applyDirectivity,
			bool applyTransmissionReflectionCoefficients, bool applyMaterialAttenuation, double dB_per_mm)
		{
			var catchResults = data.Results.SelectMany(kv => kv.Value).SelectMany(res => res.CatchResults, (AscanSimBeamResult res, UTBeam3D.CatchResult catchResult) => (res, catchResult)).ToList();
			if (!catchResults.Any()) yield break;

			// The transducer face and the material are taken from the first pair only and applied
			// to every catch.
			var first = catchResults.First();
			var transducerFace = first.res.UTBeam.TXTransducerFace;

			var material = first.res.UTBeam.InitialTravelGeometry.GetMaterial(first.res.UTBeam.Ray.Point).RayTraceMaterial;
			float vLong = material.VelocityLong;
			float vShear = material.VelocityShear;
			// Replaces a shear velocity that is zero or equal to the longitudinal one with half
			// the longitudinal velocity, e.g. 5.9 → 2.95.
			if (vShear == vLong || vShear == 0) vShear = vLong * 0.5f;
			// Zero-angle directivity, used below to normalize both transmit and receive
			// directivity to 1 at normal incidence.
			double directivityBase = AScanSimHelpers.Directivity(0, vLong, vShear, 1, transducerFace.Frequency, transducerFace.ElementWidth);

			Random random = new Random();
			// Caches element mappings per phased-array face, so GetElementMapping runs once per
			// face rather than once per catch.
			Dictionary<IPATransducerFace3D, TransducerFaceElementMapping> paFaceToTXEm = new();
			foreach (var set in catchResults)
			{
				var catchResult = set.catchResult;

				// if transducer face = PA => use channel index for RX delay
				int rxChannelIndex = 0;
				var paFace = catchResult.TransducerFace as IPATransducerFace3D;
				if (paFace != null)
				{
					// The catch point snaps to the closest element, and that element's channel
					// selects the receive delay.
					var catchPoint = paFace.ClosestElement(catchResult.TransducerHitNormalRay.Point);
					var em = paFaceToTXEm.GetOrAdd(paFace, _ => paFace.GetElementMapping());
					rxChannelIndex = em.TransducerPositionIndexToChannelIndex(catchPoint);
				}
				int txChannelIndex = set.res.TXChannelIndex;

				// A channel missing from either delay table drops the catch instead of treating
				// its delay as zero.
				if (!data.RXDelays.ContainsKey(rxChannelIndex)) continue;
				if (!data.TXDelays.ContainsKey(txChannelIndex)) continue;

				double rxDelay = data.RXDelays[rxChannelIndex];
				double txDelay = data.TXDelays[txChannelIndex];

				// The node chain includes the catch node and its ancestors. Summing each node's
				// incoming time and length gives the full path from transmission to catch, and the
				// receive and transmit focal delays are then added to the time.
				var beamNodes = catchResult.NewNode.ParentChainInclusive.ToArray();
				double timeOfFlight_us = beamNodes.Sum(nd => nd.Incoming.TravelTime_us);
				double twoWayTravelTime_us = timeOfFlight_us + rxDelay + txDelay;
				double travelLength_mm = beamNodes.Sum(nd => nd.Incoming.TravelLength);

				// Fixed weight of 100 when coefficients are disabled.
				double reflectionCoefficient = 100;
				if (applyTransmissionReflectionCoefficients)
				{
					double lastTransmissionCoefficient = catchResult.NewNode.CalculateSoundDropOverPreviousNode();
					// Takes the node two places before the catch node, so the chain must hold at
					// least three nodes or indexing throws. The two sound drops are multiplied,
					// and a NaN product falls back to 5.
					var secondToLast = beamNodes[beamNodes.Length - 3];
					double previousTransmissionCoefficient = secondToLast.CalculateSoundDropOverPreviousNode();
					reflectionCoefficient = previousTransmissionCoefficient * lastTransmissionCoefficient * 100;
					if (double.IsNaN(reflectionCoefficient)) reflectionCoefficient = 5;
				}

				double directivityMult = 1;
				if (applyDirectivity)
				{
					// Transmit directivity uses the beam's launch angle offset converted from
					// degrees. Receive directivity uses the angle between the face normal at the
					// hit point and the reversed arrival direction. Both are divided by the
					// zero-angle base before being multiplied together.
					double localDirectivity = AScanSimHelpers.Directivity(Angles.Radians(set.res.AngleOffset), vLong, vShear, 1, transducerFace.Frequency, transducerFace.ElementWidth) / directivityBase;
					double localRelativeAngle = Vector3D.AngleBetween(catchResult.TransducerHitNormalRay.Direction, catchResult.NewNode.Incoming.EndVector.Reversed());
					double localReceptionDirectivity = AScanSimHelpers.Directivity(localRelativeAngle, vLong, vShear, 1, transducerFace.Frequency, transducerFace.ElementWidth) / directivityBase;

					directivityMult = localDirectivity * localReceptionDirectivity;
				}

				double attenuation = 1;
				if (applyMaterialAttenuation)
				{
					// Uses the dB-per-mm rate over the summed path length from the node chain.
					attenuation = Attenuation.AttenuateByDB(dB_per_mm, travelLength_mm);
				}

				double result = directivityMult * attenuation * reflectionCoefficient;
				// The negated comparison also skips NaN, along with zero and negative weights.
				if (!(result > 0)) continue;

				yield return new AScanHit(twoWayTravelTime_us, result, beamNodes);
			}
		}

		/// <summary>
		/// Pairs a display context (gate, wedge time, velocities) with the delay tables that
		/// GetBuildAscanHits reads, using the raytraced beams unchanged as Results.
		/// </summary>
		public static (AScanSimulationContext, AScanSimulationDataResults) BuildAScanDataProperties(
			string label,
			PABeamsetRenderResult renderResult,
			PABeamsetFocalLawFinder3DResults focalLawResult,
			AScanChartSettings ascanSettings,
			Dictionary<int, AscanSimBeamResult[]> raytracedBeams)
		{
			var paProps = renderResult.PABeamsetConfig;
			var beam = focalLawResult.Beam;

			// Finds where the beam enters the piece; without that node the wedge time falls back
			// to 0.
			var node = PABeamset.GetPieceIntersectNode(beam.LastRenderedBeamTree, paProps.HasWedge);
			// Falls back to the render result's default face when the beam tree names no transmit
			// face.
			var paFace = PABeamset.GetTXTransducerFace(beam.LastRenderedBeamTree) ?? renderResult.DefaultTXFace;

			AScanSimulationContext props = new AScanSimulationContext()
			{
				Title = label,
				Frequency_mhz = (float)paProps.TransducerFrequency,
				PieceVelocity_mm_us = (float)paProps.PieceVelocity,
				WedgeVelocity_mm_us = (float)paProps.ProbeVelocity,
				NumBeams = paProps.NumBeams,
				GateDistanceStartEnd_mm = Tuple.Create((float)paProps.GateStart, (float)(paProps.GateStart + paProps.GateLength)),
				OneWayTimeInWedge_us = node?.TravelPath(beam.LastRenderedBeamTree).TravelTime_us() ?? 0,
				ProbeSidePosition = renderResult.ProbeConfig.Probe.SidePosition,
				Settings = ascanSettings,
			};

			var mapping = paFace.GetElementMapping();

			var axisZeroIndices = beam.ApertureElementIndices;
			var axisDestIndices = axisZeroIndices;


			// Delays are flattened through the face's element mapping and zeroed against the
			// aperture indices and ElementCenter - 1. Receive delays reuse the transmit delays
			// when the focal law result has none.
			AScanSimulationDataResults data = new AScanSimulationDataResults()
			{
				Results = raytracedBeams,
				TXDelays = focalLawResult.TXDelays.Get1DDelays(mapping).GetZeroedDelays_us(axisZeroIndices, beam.ElementCenter- 1 ),
				RXDelays = 
				(focalLawResult.RXDelays ?? focalLawResult.TXDelays)
						.Get1DDelays(mapping).GetZeroedDelays_us(axisDestIndices, beam.ElementCenter - 1)
			};

			return (props, data);
		}

		/// <summary>
		/// Produces a rectified A-scan from hits, using the data beam's sample count and resolution
		/// for the time window and a pulse from the pulse-width setting.
		/// </summary>
		public static float[] BuildAscan(
			IProgressReportProducer report,
			PABeamsetConfig paProps,
			PAScanBeam2D beam,
			AScanSimulationContext props,
			AScanSimulationDataResults results,
			IEnumerable<AScanHit> hits,
			AScanChartSettings settings,
			Dictionary<int, AscanSimBeamResult[]> raytracedBeams)
		{
			// 3000 pulse samples at 100 MHz span 30 µs centred on the peak. The pulse width
			// setting is divided by 100 to get the width factor.
			var pulsePair = BuildPulseSymmetric(
				paProps.TransducerFrequency,
				3000,
				AScanSimSamplingFreq_hz,
				settings.PulseProprties.PulseWidth / 100.0);
			float[] pulse = pulsePair.Item1;
			int peakPulseIndex = pulsePair.Item2;

			// Round-trip wedge time in whole ns. Example: 2.5 µs one way gives 5000.
			int ctstart = (int)(props.OneWayTimeInWedge_us * 1000 * 2);
			int sampleCount = beam.SampleCount;
			// Window length in ns: sample count × resolution in seconds × 1e9. Example: 1000
			// samples at 1e-8 s gives 10000 ns.
			double timePeriod_ns = sampleCount * beam.SampleResolution_s * 1e9;
			double ctEnd = ctstart + timePeriod_ns;

			// Converts the window back to µs. Passing true halves the sample factor for the hit
			// times.
			var ascan = AScanSimHelpers.BuildAscan(results, hits, ctstart / 1000.0, ctEnd / 1000.0, sampleCount, pulse, peakPulseIndex, true);
			Rectify(ascan);

			if (settings.UseGate)
			{
				var gates = AScanSimHelpers.GateStartEnd_ns(props, props.PieceVelocity_mm_us);
			}

			return ascan;
		}

		/// <summary>
		/// Samples a Gaussian-windowed cosine at the centre frequency, symmetric about t = 0. The
		/// returned index nSamples/2 is the t = 0 sample, where the value is exactly 1
		/// (exp(0)·cos(0)).
		/// </summary>
		public static (float[] values, int peakIndex) BuildPulseSymmetric(double centerFrequency_mhz, int nSamples, double samplingFreq_hz, double widthFactor, double amplitude = 1, double spreadN = 0.25)
		{
			double sampleSpacing_us = (1 / samplingFreq_hz) * 1e6;
			// sigma is in µs because MHz is cycles per µs. Example: a width factor of 0.5 at 5 MHz
			// gives 0.1 µs.
			double sigma = widthFactor / centerFrequency_mhz;

			//  place values so that 3 * sigma hits make 1 - e-1 exp(-1), 3 sigma points are 20~ of peak
			// so that negatives aren't too much = mgh < 0.2
			double A = sigma * sigma * Math.PI * Math.PI / (4 * Math.Log(2));
			// This value replaces the one computed on the previous line: the Gaussian's full width at
			// half maximum is 2 * sigma * sqrt(spreadN), so the default spreadN of 0.25 gives sigma.
			A = Math.Log(2) / (spreadN * sigma * sigma);
			// Angular frequency in rad/µs, matching t_us.
			double B = Math.PI * 2 * centerFrequency_mhz;
			Func<double, double> pulse = t_us => Math.Exp(-A * t_us * t_us) * Math.Cos(B * t_us);

			// For even nSamples, the sample at index nSamples/2 is at startTime +
			// (nSamples/2)·spacing = 0. Example: 3000 samples at 0.01 µs start at -15 µs.
			double startTime = -sampleSpacing_us * nSamples / 2.0;
			float[] result = Enumerable.Range(0, nSamples)
				.Select(t => (float)pulse(startTime + t * sampleSpacing_us)).ToArray();

			return (result, nSamples / 2);
		}

		/// <summary>
		/// Does the scene, wedge, base beam and angle setup immediately. It returns a delegate that
		/// runs the parallel ray trace only when invoked with a progress reporter.
		/// </summary>
		public static Func<IProgressReportProducer, Dictionary<int, AscanSimBeamResult[]>> GetRenderAscanBeamsWithCatchPA(PABeamsetRenderResult renderResult,
			IEnumerable<int> elementIndices, IPATransducerFace3D txFace,
			AScanChartSettings settings)
		{
			var paProps = renderResult.PABeamsetConfig;

			// The frozen face is used for the base beam and passed to the render call, so every
			// traced beam and catch refers to the same face object.
			var probe = txFace.Transducer3D.Transducer._Probe;
			var frozenTxFace = txFace.Frozen() as IPATransducerFace3D;

			// ignore weld bevel to enable transducers hitting the opposite of a weld
			var rayTraceScene = paProps.IgnoreWeld
				? Controller.View.WorkspaceScene.RayTraceScene3D.WithFilteredGeometry(g => g.UnderlyingEsg.Tag != "WeldBevel")
				: Controller.View.WorkspaceScene.RayTraceScene3D;

			var sceneBuilder = renderResult.SubjectPieceSceneBuilder;
			RayTraceOptions rayTraceOptions = new RayTraceOptions()
			{
				ShouldBeamRayTraceContinue = RayTraceOptions.StandardShouldBeamTraceContinue(settings.EffectiveBeamsetVelocityMode),
			};

			// The first ray-trace object built for the probe's wedge becomes the starting geometry
			// of every beam.
			var wedge = sceneBuilder.GetRayTraceObjects(new WedgeBase[] { probe.Wedge }).First();

			// Skips are doubled here, while the single-element setup passes NumSkips unchanged.
			// Each traced beam replaces Ray and SourceNormal through With.
			UTBeam3D baseUTBeam = new(
				Ray: null,
				SourceNormal: VVector3D.Invalid,
				Skips: paProps.NumSkips * 2,
				SoundMode: SoundModes.Compression,
				Correction: new BeamCorrection(0, 0),
				Scene: rayTraceScene,
				Options: rayTraceOptions,
				InitialTravelGeometry: wedge,
				TXTransducerFace: frozenTxFace
				// note: frozenTxFace should equal txFace from this point forward
				);

			// build angle offsets
			if (settings.AScanBuild.UseParallelBeams)
			{
				// BeamNumber is treated as 1-based.
				int centralBeamIndex = settings.AScanBuild.BeamNumber - 1;
				var centralBeam = renderResult.Beams[centralBeamIndex];

				// The deviation is the negated difference between the central beam's world start
				// angle and the XZ angle of its centre element's ray. Every element then fires at
				// this one offset, so all simulated beams run parallel.
				Angle rayAngle = Angle.FromDegrees(centralBeam.LastRenderedBeamTree.RootNode.FirstChildNode.IncomingBeamStartWorldAngle);
				var d = ((ITransducerFace3D)txFace).GetElementRay(centralBeam.ElementCenter - 1).Direction;
				Angle faceAngle = Angle.FromDegrees(d.ToEsgPointXZ().AngleWithXAxis);
				Angle angleDeviation = -(rayAngle - faceAngle);

				return (report) => RenderAscanBeamsWithCatchPA(report, baseUTBeam, elementIndices.ToArray(),
					frozenTxFace,
					settings.AScanBuild.NumSimulationBeams, oneSidedAngleRange: 45, onlyParallelBeams: true,
					new Angle[] { angleDeviation }
					);
			}
			else
			{
				// Each rendered beam contributes the angle between its incoming ray and the
				// piece-entry surface normal (flipped to face the ray), measured about the Y axis.
				// Beams with no tree or no entry node are skipped.
				var requiredAngleOffsets = renderResult.Beams
					.Select(b =>
					{
						var bt = b.LastRenderedBeamTree;
						if (bt == null) return (MathUtils.Angle?)null;

						var node = PABeamset.GetPieceIntersectNode(bt, renderResult.PABeamsetConfig.HasWedge);
						if (node == null) return (MathUtils.Angle?)null;

						var rayNode = node.AsRayTraceResult(bt);
						var normal = rayNode.StartNormalRay.Direction.ReversedIfOppositeDirection(rayNode.StartRay.Direction);
						double angledeg = normal.AngleTo(rayNode.StartRay.Direction, ImmutableRay3D.OriginAxisY);
						// AngleTo's result is used as radians despite the local variable's name.
						return (MathUtils.Angle?)MathUtils.Angle.FromRadians(angledeg);
					})
					.Where(x => x.HasValue).Select(x => x.Value)
					.ToList();

				return (report) => RenderAscanBeamsWithCatchPA(report, baseUTBeam, elementIndices.ToArray(),
					frozenTxFace,
					settings.AScanBuild.NumSimulationBeams, oneSidedAngleRange: 45, onlyParallelBeams: false,
					requiredAngleOffsets
					);
			}
		}

		/// <summary>
		/// Spreads numAngles evenly spaced angles from -range up to just below +range, then adds 0
		/// if requested and every required angle. Example: 4 angles over 45 gives -45, -22.5, 0,
		/// 22.5.
		/// </summary>
		private static double[] CalcAngleOffsets(int numAngles, double oneSidedAngleRange, bool enforce0degrees, IEnumerable<MathUtils.Angle> requiredOffsetAngleByElementIndex = null)
		{
			var angleFactors = Enumerable
									.Range(0, numAngles)
									.Select(i => ((i - numAngles / 2.0) / (numAngles / 2.0)));

			// A hash set, so an enforced 0 or a required angle equal to an existing value is not
			// traced twice.
			var angles = Enumerable.ToHashSet(angleFactors
						.Select(x => x * oneSidedAngleRange));
			if (enforce0degrees) angles.Add(0.0);

			requiredOffsetAngleByElementIndex = requiredOffsetAngleByElementIndex ?? Array.Empty<MathUtils.Angle>();
			foreach (var a in requiredOffsetAngleByElementIndex) angles.Add(a.Degrees);

			double[] anglesDeg = angles.ToArray();
			return anglesDeg;
		}

		/// <summary>
		/// Traces every combination of element, angle and sub-element position in parallel. Results
		/// are grouped per element into an array ordered by position, then angle.
		/// </summary>
		public static Dictionary<int, AscanSimBeamResult[]> RenderAscanBeamsWithCatchPA(
				IProgressReportProducer report,
				UTBeam3D baseUTBeam, int[] elementIndices,
				IPATransducerFace3D txFace,
				int numBeams, double oneSidedAngleRange,
				bool onlyParallelBeams,
				IEnumerable<MathUtils.Angle> requiredOffsetAngleByElementIndex = null
				)
		{
			requiredOffsetAngleByElementIndex = requiredOffsetAngleByElementIndex ?? Array.Empty<MathUtils.Angle>();

			double[] anglesDeg;

			// Integer division, e.g. 100 beams over 16 elements gives 6; an empty element list
			// divides by zero.
			int beamsPerElement = numBeams / elementIndices.Length;
			// Cube root rounded up: 6 gives 2 sub-element positions. Only the parallel branch
			// keeps this; the other branch resets it to 1.
			int numberOfPointsPerElement = (int)Math.Ceiling(Math.Pow(beamsPerElement, 1.0 / 3));
			if (onlyParallelBeams)
			{
				// only simulation beam per element, matching angle with central beam
				anglesDeg =
					requiredOffsetAngleByElementIndex
					.Select(x => x.DegreesPlusMinus180)
					.ToArray();
			}
			else
			{
				numberOfPointsPerElement = 1;
				anglesDeg = CalcAngleOffsets(beamsPerElement / numberOfPointsPerElement, oneSidedAngleRange, true,
					requiredOffsetAngleByElementIndex);
			}
			int numAngles = anglesDeg.Length;


			var mapping = txFace.GetElementMapping();
			int[] txIndices = elementIndices.Select(i => mapping.TransducerPositionIndexToChannelIndex(new TransducerPositionIndex(i, 0))).ToArray();

			// Centres n positions inside the element: n = 2 gives -0.25 and 0.25, and n = 1 gives
			// a single 0.
			double[] elementOffsets = numberOfPointsPerElement == 1
				? new double[numberOfPointsPerElement]
				: Enumerable.Range(0, numberOfPointsPerElement).Select(x => (double)x / numberOfPointsPerElement - .5 * (1 - 1.0 / numberOfPointsPerElement)).ToArray();

			// Writes below index this dictionary by TXChannelIndex, so each element's mapped
			// channel index must be one of these keys.
			Dictionary<int, AscanSimBeamResult[]> results = elementIndices.ToDictionary(idx => idx, idx => new AscanSimBeamResult[numAngles * numberOfPointsPerElement]);
			// Each element's source normal is the face normal at its ray origin, oriented relative
			// to the ray direction.
			Dictionary<int, VVector3D> elementSourceNormals = elementIndices.ToDictionary(idx => idx, idx =>
			{
				var ray = ((ITransducerFace3D)txFace).GetElementRay(idx);
				var n = txFace.GetNormal(ray.Point);

				return n.ToVVector3D().ReversedRelativeTo(ray.Direction.ToVVector3D());
			});

			int numComplete = 0;
			int total = numAngles * numberOfPointsPerElement * elementIndices.Length;

			// Each iteration fills a distinct array slot and only reads the dictionaries. The
			// shared counter is the only contended state and is updated through Interlocked.
			Parallel.For(0, total, new ParallelOptions()
			{
				TaskScheduler = MiraRa.Utilities.TaskWrapperStuff.MyScheduler,
			}, i =>
			{
				if (report.CancelToken.IsCancellationRequested) return;

				// loops over every angle combination
				//  j adjusts angle
				//  i over elements

				int ei = i % numberOfPointsPerElement;
				// The flat index is (element × numAngles + angle) × points + point. Example with 2
				// points and 3 angles: i = 7 gives point 1, angle 0, element 1, stored at
				// arrayIndex 1·3 + 0 = 3.
				int j = ((i / numberOfPointsPerElement) % numAngles);
				int elIndex = (i / (numberOfPointsPerElement * numAngles));

				int absoluteElemIndex = elementIndices[elIndex];

				AscanSimBeamResult result = new AscanSimBeamResult()
				{
					ElementOffsetMinusHalfToHalf = elementOffsets[ei],
					AngleOffset = anglesDeg[j],
					TXChannelIndex = txIndices[elIndex]
				};

				// Passes the channel index plus the sub-element offset as a continuous element
				// position.
				var txLoc = result.TXChannelIndex + result.ElementOffsetMinusHalfToHalf;
				ImmutableRay3D ray = ((ITransducerFace3D)txFace).GetElementRayAngled(txLoc, result.AngleOffset);

				result.UTBeam = baseUTBeam.With(ray, elementSourceNormals[absoluteElemIndex]);

				(result.BeamTree, result.CatchResults) = UTBeam3D.TXAndCatchAll(result.UTBeam, SoundModes.Compression, new[] { txFace });

				int arrayIndex = ((ei * numAngles) + j);
				results[
					result.TXChannelIndex
				][arrayIndex] = result;

				int complete = Interlocked.Increment(ref numComplete);

				report.ReportPercentChanged(new Percent(complete, total));
			});

			// A cancelled run returns null instead of partial results. Iterations skipped after
			// cancellation would otherwise leave null slots.
			if (report.CancelToken.IsCancellationRequested) return null;

			int numCatchResults = results.SelectMany(kv => kv.Value.SelectMany(x => x.CatchResults)).Count();

			return results;
		}

		/// <summary>
		/// Same scene and base-beam setup as the phased-array version, for a single-element face.
		/// Skips are not doubled, and angle offsets are computed inside the returned delegate.
		/// </summary>
		public static Func<IProgressReportProducer, Dictionary<int, AscanSimBeamResult[]>> GetRenderAscanBeamsWithCatchUT(
			UTProbeRenderResult renderResult,
			ITransducerFace3D txFace,
			AScanChartSettings settings)
		{
			var paProps = renderResult.UTProbeConfig;

			var probe = txFace.Transducer3D.Transducer._Probe;
			var frozenTxFace = txFace.Frozen();

			// ignore weld bevel to enable transducers hitting the opposite of a weld
			var rayTraceScene = paProps.IgnoreWeld
				? Controller.View.WorkspaceScene.RayTraceScene3D.WithFilteredGeometry(g => g.UnderlyingEsg.Tag != "WeldBevel")
				: Controller.View.WorkspaceScene.RayTraceScene3D;

			var sceneBuilder = renderResult.SubjectPieceSceneBuilder;
			RayTraceOptions rayTraceOptions = new RayTraceOptions()
			{
				ShouldBeamRayTraceContinue = RayTraceOptions.StandardShouldBeamTraceContinue(settings.EffectiveBeamsetVelocityMode),
			};

			var wedge = sceneBuilder.GetRayTraceObjects(new WedgeBase[] { probe.Wedge }).First();

			UTBeam3D baseUTBeam = new(
				Ray: null,
				SourceNormal: VVector3D.Invalid,
				Skips: paProps.NumSkips,
				SoundMode: SoundModes.Compression,
				Correction: new BeamCorrection(0, 0),
				Scene: rayTraceScene,
				Options: rayTraceOptions,
				InitialTravelGeometry: wedge,
				TXTransducerFace: frozenTxFace
				// note: frozenTxFace should equal txFace from this point forward
				);

			return (report) => RenderAscanBeamsWithCatchUT(report, renderResult, baseUTBeam, frozenTxFace,
					settings.AScanBuild.NumSimulationBeams, settings.AScanBuild.UseParallelBeams,
					oneSidedAngleRange: 45);
		}

		/// <summary>
		/// Single-element counterpart: one element ray, many angles and positions across the face,
		/// all stored under channel key 0.
		/// </summary>
		public static Dictionary<int, AscanSimBeamResult[]> RenderAscanBeamsWithCatchUT(
			IProgressReportProducer report,
			UTProbeRenderResult renderResult,
			UTBeam3D baseUTBeam,
			ITransducerFace3D txFace,
			int numBeams,
			bool onlyParallelBeams, double oneSidedAngleRange = 45)
		{
			// build angle offsets
			double[] anglesDeg;
			if (onlyParallelBeams)
			{
				// Parallel mode uses one angle: the negated difference between the rendered beam's
				// world start angle and the element ray's XZ angle.
				Angle rayAngle = Angle.FromDegrees(renderResult.BeamTree.RootNode.FirstChildNode.IncomingBeamStartWorldAngle);
				var d = txFace.GetElementRay().Direction;
				Angle faceAngle = Angle.FromDegrees(d.ToEsgPointXZ().AngleWithXAxis);
				Angle angleDeviation = -(rayAngle - faceAngle);

				anglesDeg = new[] { angleDeviation.DegreesPlusMinus180 };
			}
			else
			{
				// Example: 100 beams gives 5 positions and 20 angles from -45 to 40.5 in steps of
				// 4.5.
				int pointsPerElement = (int)Math.Ceiling(Math.Pow(numBeams, 1.0 / 3)); // to nearest power of 3 for 3D
				int angleCount = numBeams / pointsPerElement;
				var angleFactors = Enumerable.Range(0, angleCount).Select(i => ((i - angleCount / 2.0) / (angleCount / 2.0)));
				anglesDeg = angleFactors.Select(x => x * oneSidedAngleRange).ToArray();
			}
			int numAngles = anglesDeg.Length;
			// With a single parallel angle, every requested beam becomes a position, e.g. 100
			// positions across the face.
			int numberOfPointsPerElement = numBeams / numAngles;

			double[] elementOffsets = MathUtils.Range.RegularIntervals_StartAndEnd(-.5, .5, numberOfPointsPerElement);

			int numComplete = 0;
			int total = numAngles * numberOfPointsPerElement;

			AscanSimBeamResult[] results = new AscanSimBeamResult[total];

			// One ray and one source normal are shared by all beams, since the face has a single
			// element.
			var ray = txFace.GetElementRay();
			var sourceNormal = txFace
								.GetNormal(ray.Point)
								.ToVVector3D()
								.ReversedRelativeTo(ray.Direction.ToVVector3D());

			Parallel.For(0, total, new ParallelOptions()
			{
				TaskScheduler = MiraRa.Utilities.TaskWrapperStuff.MyScheduler,
			}, i =>
			{
				if (report.CancelToken.IsCancellationRequested) return;

				// loops over every angle combination
				//  j adjusts angle
				//  i over elements

				int ei = i % numberOfPointsPerElement;
				// Same decomposition as the phased-array loop; the element index is always 0 here
				// because total covers one element.
				int j = ((i / numberOfPointsPerElement) % numAngles);
				int _ = (i / (numberOfPointsPerElement * numAngles));

				AscanSimBeamResult result = new AscanSimBeamResult()
				{
					ElementOffsetMinusHalfToHalf = elementOffsets[ei],
					AngleOffset = anglesDeg[j],
					TXChannelIndex = 0, // UT => no TX channel index
				};

				// With channel 0, the position passed to GetElementRayAngled is just the offset
				// within -0.5..0.5.
				var txLoc = result.TXChannelIndex + result.ElementOffsetMinusHalfToHalf;
				ImmutableRay3D ray = txFace.GetElementRayAngled(txLoc, result.AngleOffset);

				result.UTBeam = baseUTBeam.With(ray, sourceNormal);

				(result.BeamTree, result.CatchResults) = UTBeam3D.TXAndCatchAll(result.UTBeam, SoundModes.Compression, new[] { txFace });

				int arrayIndex = (ei * numAngles) + j;
				results[arrayIndex] = result;

				int complete = Interlocked.Increment(ref numComplete);

				report.ReportPercentChanged(new Percent(complete, total));
			});

			if (report.CancelToken.IsCancellationRequested) return null;

			int numCatchResults = results.SelectMany(x => x.CatchResults).Count();

			// Key 0 matches the channel that GetBuildAscanHits uses for catches on a
			// non-phased-array face.
			return new() { [0] = results };
		}

		/// <summary>
		/// Builds a 2D data beam as a ray from the piece-entry point through the first point inside
		/// the piece, with a sample period of 1/samplingFreq_hz. Returns null when the tree or
		/// either node is missing.
		/// </summary>
		public static PAScanBeam2D MakeDataBeam(PABeamsetRenderResult renderResult, BeamTree bt, double samplingFreq_hz, string id, int numSamples)
		{
			if (bt == null) return null;
			const double ustoNS = 1e6;

			var paProps = renderResult.PABeamsetConfig;
			var subjectPiece = renderResult.SubjectPieceConfig;

			var nodePath = bt.GetBeamNodePathFromBeamset(paProps.VelocityMode);

			// get node that just hit the piece and the first node that is in the piece
			var intersectNode = PABeamset.GetPieceIntersectNode(bt, paProps.HasWedge);
			var firstInsidePieceNode = PABeamset.GetFirstInsidePieceNode(bt, paProps.HasWedge, paProps.VelocityMode);
			if (intersectNode == null || firstInsidePieceNode == null) return null;

			double gateStart = 0;
			double gateLength;
			var paFace = PABeamset.GetTXTransducerFace(bt) ?? renderResult.DefaultTXFace;

			if (paProps.GateType == GateTypes.None)
			{
				// calculate travel time based off of thickness and sound traveling between
				// first and second piece intersects
				// do this in local coordinate frame of the PA to account for transducers being tilted

				var cf = renderResult.ProbeRenderResult.AllFrontCenterCoordinateFrames[paFace.TransducerFaceIdentifier];
				var conversion = cf.AlignToOrigin().To2DTransformationXZ();
				var a = intersectNode.Point.CloneAndTransform(conversion);
				var b = firstInsidePieceNode.Point.CloneAndTransform(conversion);

				var travelDist = b - a;

				double sine = Angles.SinDeg(travelDist.AngleWithXAxis);
				if (sine <= 0)
					gateLength = subjectPiece._thickness / paProps.PieceVelocity / ustoNS;
				else
					gateLength = subjectPiece._thickness / paProps.PieceVelocity / ustoNS / sine;
			}
			else
			{
				gateStart = paProps.GateStart / paProps.PieceVelocity / ustoNS;
				gateLength = paProps.GateLength / paProps.PieceVelocity / ustoNS;
			}

			var direction = firstInsidePieceNode.Point.ToVPoint2D() - intersectNode.Point.ToVPoint2D();

			var susv = new VRay2D(intersectNode.Point.ToVPoint2D(), firstInsidePieceNode.Point.ToVPoint2D());

			// PieceVelocity in mm/µs × 1000 gives m/s.
			PAScanBeam2D beam = new PAScanBeam2D(susv, 0, 1 / samplingFreq_hz, numSamples, id, 0, paProps.PieceVelocity * 1000.0);
			return beam;
		}

		/// <summary>
		/// Single-element counterpart that defines the beam by the entry point and an angle instead
		/// of a two-point ray.
		/// </summary>
		public static PAScanBeam2D MakeDataBeam(UTProbeRenderResult renderResult, BeamTree bt, double samplingFreq_hz, string id, int numSamples)
		{
			if (bt == null) return null;
			const double ustoNS = 1e6;

			var paProps = renderResult.UTProbeConfig;
			var subjectPiece = renderResult.SubjectPieceConfig;

			var nodePath = bt.GetBeamNodePathFromBeamset(paProps.VelocityMode);

			// get node that just hit the piece and the first node that is in the piece
			var intersectNode = PABeamset.GetPieceIntersectNode(bt, paProps.HasWedge);
			var firstInsidePieceNode = PABeamset.GetFirstInsidePieceNode(bt, paProps.HasWedge, paProps.VelocityMode);
			if (intersectNode == null || firstInsidePieceNode == null) return null;

			double gateStart = 0;
			double gateLength;
			var paFace = PABeamset.GetTXTransducerFace(bt) ?? renderResult.DefaultTXFace;

			if (paProps.GateType == GateTypes.None)
			{
				// calculate travel time based off of thickness and sound traveling between
				// first and second piece intersects
				// do this in local coordinate frame of the PA to account for transducers being tilted

				var cf = renderResult.AllFrontCenterCoordinateFrames[paFace.TransducerFaceIdentifier];
				var conversion = cf.AlignToOrigin().To2DTransformationXZ();
				var a = intersectNode.Point.CloneAndTransform(conversion);
				var b = firstInsidePieceNode.Point.CloneAndTransform(conversion);

				var travelDist = b - a;

				double sine = Angles.SinDeg(travelDist.AngleWithXAxis);
				if (sine <= 0)
					gateLength = subjectPiece._thickness / paProps.PieceVelocity / ustoNS;
				else
					gateLength = subjectPiece._thickness / paProps.PieceVelocity / ustoNS / sine;
			}
			else
			{
				gateStart = paProps.GateStart / paProps.PieceVelocity / ustoNS;
				gateLength = paProps.GateLength / paProps.PieceVelocity / ustoNS;
			}

			// The beam angle is the first inside-piece node's world start angle shifted by -270
			// degrees.
			PAScanBeam2D beam = new PAScanBeam2D(new VPoint2D(intersectNode.Point.ToPoint2D()),
				firstInsidePieceNode.IncomingBeamStartWorldAngle - 270, 0, 1 / samplingFreq_hz, numSamples, id, 0, paProps.PieceVelocity * 1000.0);
			return beam;
		}

		/// <summary>
		/// Lazy projection; beams whose tree lacks the needed nodes yield null entries.
		/// </summary>
		public static IEnumerable<PAScanBeam2D> MakeDataBeams(PABeamsetRenderResult renderResult, IEnumerable<PABeam> beams
			, double samplingFreq_hz, int numSamples)
			=> beams.Select(b => MakeDataBeam(renderResult, b.LastRenderedBeamTree, samplingFreq_hz, id: b.BeamIndex.ToString(), numSamples));

		/// <summary>
		/// Returns null if any beam could not be built. Otherwise it wraps the beams with part
		/// thickness, radius OD/2, and a skew picked from whether the probe is mirrored.
		/// </summary>
		public static PAScanParameters MakeScanParams(PABeamsetRenderResult renderResult, IEnumerable<PABeam> beams
			, double samplingFreq_hz, int numSamples)
		{
			var subjectPiece = renderResult.SubjectPieceConfig;
			var probe = renderResult.ProbeConfig;
			var paProps = renderResult.PABeamsetConfig;

			var partInfo = new PAScanPartInfo(subjectPiece._thickness, subjectPiece.OD / 2, null);

			var beamsArr = ImmutableArray.ToImmutableArray(MakeDataBeams(renderResult, beams, samplingFreq_hz, numSamples));
			if (beamsArr.Any(b => b == null))
				return null;

			var analysisParams = new PAScanParameters(beamsArr, null, paProps.PieceVelocity, 1, 1, 0.0, partInfo,
						  new PAScanLawIdentifier("law", 1, 1, 1, "", "", ""), 0.0, probe.Probe.SidePosition,
						  probe.Probe.Mirrored ? BeamSkews.Skew270_Right : BeamSkews.Skew90_Left,
						  null
						  );

			return analysisParams;
		}

		/// <summary>
		/// Propagates the null from MakeScanParams when any beam failed.
		/// </summary>
		public static PAScanBuilderParams MakeScanBuilderParams(PABeamsetRenderResult renderResult, IEnumerable<PABeam> beams
			, double samplingFreq_hz, int numSamples)
		{
			var analysisParams = MakeScanParams(renderResult, beams, samplingFreq_hz, numSamples);
			if (analysisParams == null) return null;

			var builderParams = new PAScanBuilderParams(analysisParams.Beams, analysisParams.ScanPositions, 400, 400);
			return builderParams;
		}

		/// <summary>
		/// Full-wave rectification in place: each sample is replaced by its absolute value.
		/// </summary>
		public static void Rectify(float[] values)
		{
			for (int i = 0; i < values.Length; i++)
				values[i] = Math.Abs(values[i]);
		}
	}
}
