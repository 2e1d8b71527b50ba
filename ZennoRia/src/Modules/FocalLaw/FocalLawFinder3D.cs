/*
 * Searches for focal-law ray paths in 3D for a phased-array beam, in two ways. The first
 * reprojects a source beam path through a substitute focusing wall to get a transmit path ending
 * in a focus ray. It then sends a grid of candidate rays from that focus back toward the probe
 * face and keeps those that refract onto the transducer. The second computes, for each element
 * position, the time taken to reach a plane across the transmit path's last segment. BuildTXPath
 * stores the transmit path's offset basis in instance fields, and the candidate workers read those
 * fields together with txPath and txPathEndRay, so BuildTXPath has to run before any candidate is
 * processed.
 */
using ZennoRia.Modules.FocalLaw;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.PhasedArray.Beamsets;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using devDept.Eyeshot.Entities;
using MathUtils;
using MoreLinq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using devDept.Geometry;

namespace ZennoRia.Modules.FocalLaw
{
	/// <summary>
	/// Holds per-search state (txPath, txPathEndRay, dxVec, dyVec, ForceParallelWave) in instance
	/// fields that parallel workers read, so each new search overwrites the state of the previous
	/// one on the same instance.
	/// </summary>
	public class FocalLawFinder3D
	{
		public FocalLawFinderSettings Settings { get; private set; }


		public const double LONG_LINE_LENGTH = 1000;

		/// <summary>
		/// Transmit path and its focus ray, assigned by FindPathsToProbe through BuildTXPath and
		/// read by every FindPathToProbe call; FindPaths2 keeps its own local transmit path
		/// instead.
		/// </summary>
		public BeamNodePath3D txPath;
		public ImmutableRay3D txPathEndRay;

		/// <summary>
		/// Does nothing when no debug layer is set; otherwise adds under a lock on this instance so
		/// that concurrent callers do not add to the layer at the same time.
		/// </summary>
		public void AddDebugGeom(esgGraphic obj)
		{
			if (Settings.__testDrawLayer == null) return;
			lock (this) {
				Settings.__testDrawLayer.Add(obj);
			}
		}

		Dictionary<BeamNodePath3D, Tuple<RayTraceScene3D, BeamNodePath3D>> _reprojectedPaths = new Dictionary<BeamNodePath3D, Tuple<RayTraceScene3D, BeamNodePath3D>>();

		/// <summary>
		/// Set by FindPathsToProbe and read by BuildTXPath, where it makes a focused beamset take
		/// the unfocused branch and end at the midpoint of its second segment.
		/// </summary>
		public bool ForceParallelWave = false;
		public FocalLawFinder3D(FocalLawFinderSettings settings)
		{
			Settings = settings;
		}

		/// <summary>
		/// Only the settings are cloned, so the copy starts with no transmit path, focus ray or
		/// offset basis until a search runs on it.
		/// </summary>
		public FocalLawFinder3D Clone()
		{
			FocalLawFinder3D result = new FocalLawFinder3D(Settings.Clone());
			return result;
		}

		static void ApplyMaterialProperties(esgGraphic from, esgGraphic to)
		{
			to.VelocityShear = from.VelocityShear;
			to.VelocityLong = from.VelocityLong;
			to.Reflective = from.Reflective;
			to.Refractive = from.Refractive;
			to.MaterialName = from.MaterialName;
			to.Density = from.Density;
			to.AbsorbRay = from.AbsorbRay;
		}


		/// <summary>
		/// Remainder by repeated subtraction, e.g. MOD(37, 10) gives 7 and MOD(3.5, 2) gives 1.5; a
		/// negative x or a non-positive y throws ApplicationException.
		/// </summary>
		static double MOD(double x, double y)
		{
			if (x<0 || y<= 0) throw new ApplicationException();
			while (x >= y)
				x -= y;

			return x;
		}


		/// <summary>
		/// Returns, for each element position on the face, the travel time to a plane across the
		/// transmit path's last segment, or NaN when no vector, trace or intersection is found; a
		/// source path with fewer than two nodes gives an empty dictionary.
		/// </summary>
		public Dictionary<TransducerPositionIndex, double> FindPaths2(BeamNodePath3D sourcePath, PABeamsetRenderResult renderResult, IPATransducerFace3D face, IEnumerable<IRayTraceable> bottom)
		{
			//calculate the incident for each piece of backwalls hit on the beam path
			//then do the math, then reproject the beams
			if (sourcePath.Count < 2) return new Dictionary<TransducerPositionIndex, double>();

			int skips;
			// Always uses the Standard focusing wall with one skip here, whatever focus mode the
			// document selects; BuildTXPath below uses the document's mode.
			var scene = GetRayTraceForFocusMode(sourcePath, FocusModes.Standard, out skips);

			BeamNodePath3D txPath = BuildTXPath(sourcePath, renderResult, out _);
			if (txPath == null) return new Dictionary<TransducerPositionIndex, double>();

			// The reference plane passes through the point halfway along the last segment's travel
			// parameter, taking its normal from the ray there, so it cuts straight across the
			// beam.
			var planeRay = txPath.Last().Incoming.TravelPath.RayAtDistance(txPath.Last().Incoming.TravelPath.tMax / 2);
			var plane = planeRay.ToPlane();

			var guess0 = txPath[1].Incoming.StartRay.Direction;
			guess0 = null;

			var elemPositions = face.AllElementPositions.ToArray();
			var result = new double[elemPositions.Length];
			// Each iteration writes only its own result slot, so the array needs no lock, and
			// every slot that is not reached keeps NaN.
			Parallel.For(0, elemPositions.Length, new ParallelOptions { TaskScheduler = TaskWrapperStuff.MyScheduler },
				i => {
					TransducerPositionIndex elemPos = elemPositions[i];
					// 3d stuff down here
					double foundTime = double.NaN;
					// Solves the element's ray direction against the first refraction of the
					// transmit path; an invalid vector leaves NaN for this element.
					var v = PABeamsetSolver3D.CalculateBeamVector3D_Parallel_FirstRefraction(renderResult.PABeamsetConfig, elemPos, txPath, face, bottom, guess0);
					if (v.IsValid)
					{
						UTBeam3D beam = BuildUTBeamFromBeamPath(txPath, renderResult);

						var reproj = beam.With(Ray: v, Skips: skips, Scene: scene);

						if (Settings.FromTransducerBeamCorrection != null)
							reproj = reproj.With(Correction: Settings.FromTransducerBeamCorrection);


						var traced = RayTracer3D.TraceRay(reproj);

						var tracedNodePath = traced.GetBeamNodePath(txPath);

						// At least three nodes are needed, because the crossing is searched on the
						// third node's incoming segment.
						if (tracedNodePath.Count > 2)
						{
							var ttt = tracedNodePath[2].Incoming.TravelPath;

							if (plane.IntersectCurve(ttt.PathCurve, out var iPoints))
							{
								// When the plane cuts the curve more than once, the crossing
								// nearest the plane's defining point is taken.
								Point3D iPoint = iPoints.MinBy(p => p.DistanceTo(planeRay.Point)).First();

								double t2 = ttt.tAtClosestPoint(iPoint);

								double timeToThisPoint = ttt.TravelTimeAt(t2);
								// Total time is the time along the second leg up to the crossing
								// plus the full travel time of the first leg.
								foundTime = timeToThisPoint + tracedNodePath[1].Incoming.TravelPath.TravelTime_us();
							}

							
							
						}
					}
					result[i] = foundTime;
				});

			// Pairs each position with its time by index; repeated positions in
			// AllElementPositions would make ToDictionary throw.
			var dict = Enumerable.Range(0, elemPositions.Length)
			   .ToDictionary(i => elemPositions[i], i => result[i]);

			return dict;
		}


		/// <summary>
		/// Builds the transmit path, then traces the given number of candidate rays back toward the
		/// probe and returns those that reach the transducer. Paths with fewer than three nodes, or
		/// with no transmit path, give an empty list.
		/// </summary>
		public List<BeamNodePathCandidate3D> FindPathsToProbe(BeamNodePath3D path, PABeamsetRenderResult renderResult, bool forceParallelWave = false, int iterations = 100, double maxAngle = 35, double maxBeamWidth = 25)
		{
			ForceParallelWave = forceParallelWave;
			if (path == null || renderResult == null || path.Count < 3) return new List<BeamNodePathCandidate3D>();


			//we only need to do the math up to the first reflection from the part's backwall (the one that is used to focus the beam)
			//we don't need to recalculate the whole 'f' factor since it only depends on the geometry up to the focusing backwall
			//except when the beam is divergent (FocusMode.None) then we need to recalculate f for each beam
			txPath = BuildTXPath(path, renderResult, out txPathEndRay);
			// Candidate workers below read the txPath, txPathEndRay, dxVec and dyVec just set, so
			// this early return also keeps them from running on a missing path.
			if (txPath == null) return new List<BeamNodePathCandidate3D>();



			// A concurrent collection, because candidates are added from Parallel.For workers; the
			// order of the returned list therefore varies from run to run.
			BlockingCollection<BeamNodePathCandidate3D> pathCands = new BlockingCollection<BeamNodePathCandidate3D>();

			if (renderResult.PABeamsetConfig.FocusType == FocusTypes.None | forceParallelWave)
			{
				void a4(int i)
				{
					// The index is laid out on a square grid of side sqrt(iterations). With 100
					// iterations and i = 37, X = 3 and Y = 7, which gives XperX = -0.4 and YperY =
					// 0.4, both in the range [-1, 1).
					double xxx = Math.Sqrt(iterations);
					int X = (int)(i / xxx);
					double Y = MOD(i, xxx);

					double XperX = (X - xxx * 0.5) / (xxx * 0.5);
					double YperY = (Y - xxx * 0.5) / (xxx * 0.5);

					// In parallel-wave mode the direction stays on the axis and only the start
					// point moves: dX spans half the beam width and dY a twelfth of it, so i = 37
					// with width 25 gives dX = -5 and dY ≈ 0.83.
					double dX = XperX * maxBeamWidth / 2;
					double dY = YperY * maxBeamWidth / 12;

					Vector2D deltaxy = new Vector2D(dX, dY);
					Vector3D newVector = Vector3D.AxisZ;

					var cand = new BeamNodePathCandidate3D(path, renderResult.PABeamsetConfig, newVector, deltaxy, forceParallelWave);
					ProcessCandidate(cand);
					if (cand.foundPath != null) pathCands.Add(cand);
				}
				Parallel.For(0, iterations, new ParallelOptions { TaskScheduler = TaskWrapperStuff.MyScheduler }, a4);
			}
			else
			{
				void a5(int i)
				{
					double xxx = Math.Sqrt(iterations);
					int X = (int)(i / xxx);
					double Y = MOD(i, xxx);

					double XperX = (X - xxx * 0.5) / (xxx * 0.5);
					double YperY = (Y - xxx * 0.5) / (xxx * 0.5);

					// The grid point becomes polar: r is the azimuth around Z, and the larger
					// magnitude of the two normalised coordinates sets the tilt as a fraction of maxAngle.
					double r = Math.Atan2(YperY, XperX);
					// Continuing i = 37: r = Atan2(0.4, -0.4) = 135° and dist = 0.4, so with
					// maxAngle 35 the candidate is tilted 14° from the axis.
					double dist = Math.Max(Math.Abs(XperX), Math.Abs(YperY));

					var Angle = Angles.Radians(maxAngle * dist);

					Vector3D result = Vector3D.AxisZ;
					var rotZ = new Rotation(r, Vector3D.AxisZ);
					var rotY = new Rotation(Angle, Vector3D.AxisY);

					// The tilt about Y sets the angle from Z and the turn about Z sets its
					// azimuth; the start offset stays zero in this mode.
					result.TransformBy(rotZ * rotY);

					Vector2D deltaxy = new Vector2D(0, 0);
					Vector3D newVector = result;

					var cand = new BeamNodePathCandidate3D(path, renderResult.PABeamsetConfig, newVector, deltaxy, forceParallelWave);
					ProcessCandidate(cand);
					if (cand.foundPath != null) pathCands.Add(cand);
				}
				Parallel.For(0, iterations, new ParallelOptions { TaskScheduler = TaskWrapperStuff.MyScheduler }, a5);
			}


			var foundPaths = pathCands.ToList();

			if (pathCands.Count > 0)
			{
				var z = pathCands.Select(x => x.foundPath).ToList().Select(x => x.CalcTravelTime(0, 1)).ToList();
				var zz = pathCands.First().foundPath.CalcTravelTime(0, 1);
			}
			return foundPaths;

		}

		private void ProcessCandidate(BeamNodePathCandidate3D cand)
		{
			BeamNodePath3D foundPath = FindPathToProbe(cand, cand.newVector, cand.deltaxy, cand.beamsetConfig);
			cand.foundPath = foundPath;
		}


		/// <summary>
		/// Builds a one-wall scene that makes the beam reflect as if off a large flat backwall at
		/// its first hit, and reports how many skips to trace. Paths with fewer than two nodes
		/// throw, and modes other than Standard throw NotImplementedException.
		/// </summary>
		public static RayTraceScene3D GetRayTraceForFocusMode(BeamNodePath3D path, FocusModes focusMode, out int numSkips, Action<esgGraphic> addDebug = null)
		{
			numSkips = -1;
			if (path.Count < 2) throw new ArgumentException();

			// The wall takes its material from the geometry hit first, falling back to the
			// document's subject piece, but its velocities always come from the subject piece.
			esgGraphic surfaceInnerMaterial = path[1].Incoming?.IntersectGeometry?.UnderlyingEsg;
			surfaceInnerMaterial = surfaceInnerMaterial ?? Controller.Document.SubjectPiece;


			switch (focusMode)
			{
				case FocusModes.Standard:
					numSkips = 1;


					//planar wall of large size normal to the incoming ray
					//positioned at wallhit point
					var wallHitThisPath = path[1].Incoming;

					// The wall lies in the plane through the first wall hit with that hit's end
					// normal; the alignment maps the XY plane onto it.
					var pln1 = new Plane(wallHitThisPath.Point, wallHitThisPath.EndNormal);
					var pln2 = new Plane(new Vector3D(0,0,1));

					var algn = new Align3D(pln2, pln1);

					var ESG = new esgGraphic() { Name = "SquareDummy" };
					ApplyMaterialProperties(surfaceInnerMaterial, ESG);
					ESG.VelocityLong = Controller.Document.SubjectPiece.VelocityLong;
					ESG.VelocityShear = Controller.Document.SubjectPiece.VelocityShear;

					// The 2000 cube is shifted so its top face is centred on the origin at Z = 0
					// and the box lies below it, which puts that face on the hit plane after
					// alignment.
					var meshB = devDept.Eyeshot.Entities.Mesh.CreateBox(StandardFocusModeSquareSize, StandardFocusModeSquareSize, StandardFocusModeSquareSize);
					meshB.Translate(-StandardFocusModeSquareSize / 2.0, -StandardFocusModeSquareSize / 2.0, -StandardFocusModeSquareSize);
					meshB.TransformBy(algn);

					var rtFace = new FastFlatMeshWrapperFace(pln1, meshB, ESG);
					// Only the wall and the original scene's ambient volume are in this scene, so
					// the trace cannot meet the part's real geometry.
					var rtScene = RayTraceScene3D.CreateEmpty(path.Tree.Beam.Scene.AmbientVolume).WithGeometries(rtFace);

					addDebug?.Invoke(ESG);

					return rtScene;


				case FocusModes.Enhanced:
					throw new NotImplementedException();
				case FocusModes.Advanced:
					throw new NotImplementedException();
				default:
					throw new NotImplementedException();
			}

		}

		private const double StandardFocusModeSquareSize = 2000.0;


		/// <summary>
		/// Without reversal this returns the path's own beam, which is null if that beam is not a
		/// UTBeam3D. With reversal it builds a new beam starting at the last segment's end node and
		/// pointing back along that segment.
		/// </summary>
		private UTBeam3D GetDefaultUTBeam(BeamNodePath3D path, PABeamsetRenderResult renderResult, bool reverseDirection = false)
		{
			var original = path.Tree.Beam as UTBeam3D;
			if (!reverseDirection)
			{
				return original;
			}

			var lastSegIndex = path.calcSegmentEndNode(-1);
			var lastNode = path[lastSegIndex];

			var beamReversedReversed = new UTBeam3D(new ImmutableRay3D(lastNode.Point, lastNode.Incoming.EndVector.Reversed()),
				lastNode.Incoming.EndVector.ToVVector3D(),
				renderResult.PABeamsetConfig.NumSkips,
				lastNode.Incoming.SoundMode,
				new BeamCorrection(),
				original.Scene,
				new RayTraceOptions(),
				lastNode.Incoming.TravelGeometry);
			return beamReversedReversed;
		}

		private UTBeam3D BuildUTBeamFromBeamPath(BeamNodePath3D path, PABeamsetRenderResult renderResult)
		{
			return GetDefaultUTBeam(path, renderResult);

		}



		/// <summary>
		/// Traces the path's original beam again in the given scene; a skips value of -1 means
		/// using as many skips as the source path has segments.
		/// </summary>
		BeamTree3D ReProjectBeamPathWithCustomRayTrace(BeamNodePath3D sourcePath, PABeamsetRenderResult renderResult, RayTraceScene3D scene, int skips = -1)
		{
			UTBeam3D beam = BuildUTBeamFromBeamPath(sourcePath, renderResult);
			var reproj = beam.With(Skips: skips == -1 ? sourcePath.NumSegments : skips, Scene: scene);

			if (Settings.FromTransducerBeamCorrection != null)
				reproj = reproj.With(Correction: Settings.FromTransducerBeamCorrection);



			BeamTree3D traced = RayTracer3D.TraceRay(reproj);
			return traced;



		}
		public BeamNodePath3D BuildTXPath(BeamNodePath3D originalPath, PABeamsetRenderResult renderResult, out ImmutableRay3D endRay)
		{
			return BuildTXPath(originalPath, renderResult, out endRay, out _);
		}

		/// <summary>
		/// Returns null when the path is null, has fewer than three nodes, does not give exactly
		/// two segments in a non-Advanced mode, or cannot be focused. On success it sets endRay and
		/// the offset basis fields.
		/// </summary>
		public BeamNodePath3D BuildTXPath(BeamNodePath3D originalPath, PABeamsetRenderResult renderResult, out ImmutableRay3D endRay, out RayTraceScene3D scene)
		{ 

			endRay = null;
			scene = null;
			if (originalPath == null) return null;
			if (originalPath.Count < 3)
			{
				return null;
			}

			var focusMode = Controller.Document.DrawingInfo.FocusMode;
			scene = GetRayTraceForFocusMode(originalPath, focusMode, out int skips, new Action<esgGraphic>(AddDebugGeom));

			var txPath = ReProjectBeamPathWithCustomRayTrace(originalPath, renderResult, scene, skips);	//this is the path using the focus geometry, returnPath is the path between this path + probe



			// The new trace is read back as a node path matched against the original path.
			var txPathRead = txPath.GetBeamNodePath(originalPath);

			// With the Standard wall a usable trace has two segments, down to the wall and back.
			if (focusMode != FocusModes.Advanced && (txPathRead.NumSegments != 2)) return null;



			if (renderResult.PABeamsetConfig.FocusType == FocusTypes.None || ForceParallelWave)
			{
				var line = txPathRead.getSegmentLine(1);
				// Unfocused or parallel-wave: the focus ray starts at the midpoint of segment 1,
				// while its direction is the end vector of the last incoming segment after
				// trimming to two segments.
				var origin = line.PointAt(1.0 * line.Length() / 2);

				txPathRead.TrimToSegmentCount(2);
				endRay = new ImmutableRay3D(origin, txPathRead.Last().Incoming.EndVector);
			}
			else
			{
				if (!GetFocuRayAndTrimPath(txPathRead, renderResult, out endRay, out var percentAlongLastSegment))
				{
					return null;
				}
			}

			// dxVec and dyVec form a unit basis perpendicular to the reversed focus direction;
			// FindPathToProbe scales them to shift candidate start points sideways.
			var v0 = endRay.Direction.Reversed();

			dxVec = new Vector3D();
			dxVec.PerpendicularTo(v0);

			dyVec = Vector3D.Cross(v0, dxVec);

			dxVec.Normalize();
			dyVec.Normalize();

			return txPathRead;
		}

		public Vector3D dxVec, dyVec;



		/// <summary>
		/// Finds the path for the beamNodePathCandidate. 
		/// </summary>
		/// <returns>The path to probe.</returns>
		/// <param name="newVector">New vector.</param>
		private BeamNodePath3D FindPathToProbe(BeamNodePathCandidate3D cand, Vector3D newVector, Vector2D positionOffset, PABeamsetConfig beamset)
		{
			// Candidate directions are built around the Z axis; this alignment turns Z into the
			// reversed focus direction, so a zero tilt points straight back along the transmit
			// path.
			var originalDir = txPathEndRay.Direction.Reversed();

			var translation = new Align3D(new Plane(Vector3D.AxisZ), new Plane(originalDir));

			var offsetVector = new Vector3D(0, 0, 0);
			if (positionOffset.X != 0) offsetVector += positionOffset.X * dxVec;
			if (positionOffset.Y != 0) offsetVector += positionOffset.Y * dyVec;

			// The lateral offset is only non-zero in parallel-wave mode.
			var candidateRay = new ImmutableRay3D(txPathEndRay.Point + offsetVector, translation * newVector);


			var txPathEndRefraction = txPath.Last().Incoming;

			// The returning beam reuses the last refraction's sound mode and travel geometry and
			// traces in the original scene, with one skip fewer than the transmit path has nodes.
			UTBeam3D beam = new UTBeam3D(candidateRay, candidateRay.Direction.Reversed().ToVVector3D(), txPath.Count - 1, txPathEndRefraction.SoundMode, Settings.ToTransducerBeamCorrection ?? new BeamCorrection(), txPath.Tree.Beam.Scene, new RayTraceOptions(), txPathEndRefraction.TravelGeometry);


			BeamTree3D traced = RayTracer3D.TraceRay(beam);

			var pathOriginal = txPath.Clone();
			// The first node is dropped from the transmit path before matching, because the
			// returning trace starts at the focus instead of at the probe.
			pathOriginal.RemoveAt(0);

			BeamNodePath3D returnPath = traced.GetBeamNodePath(pathOriginal, true, true);
						   
			// A candidate counts only if its path ends by refracting onto the transducer face;
			// otherwise it yields null and FindPathsToProbe drops it.
			if (!AddLastRefractionToTransducer(beam, returnPath, txPath, beamset, out Point3D transducerPoint, out BeamNode3D node)) return null;

				
			return returnPath;
			   
		}


		/// <summary>
		/// Appends a compression-mode refraction from the path's last node onto the transmit face
		/// and links it as that node's RefractCompress. Paths with fewer than two nodes and
		/// refractions that miss the face return false and change nothing.
		/// </summary>
		bool AddLastRefractionToTransducer(UTBeam3DBase utBeam, BeamNodePath3D returnPath, BeamNodePath3D txPath, PABeamsetConfig beamset, out Point3D transducerPoint, out BeamNode3D node)
		{
			node = null;
			transducerPoint = new Point3D();
			if (returnPath.Count < 2)
			{
				return false;
			}
			else
			{
				IPATransducerFace3D face = txPath.Tree.Beam.GetPATXTransducerFace();


				bool fromResult1 = UTBeam3D.BeamSegmentRefractsToFace(returnPath.Last(), face, SoundModes.Compression, out ImmutableRay3D startRay, out node, Settings.ToTransducerBeamCorrection);

				if (!fromResult1) return false;

				transducerPoint = startRay.Point;
				Debug.Assert(returnPath.Last().RefractCompress == null);
				returnPath.Last().RefractCompress = node;
				returnPath.Add(node);

				return true;
			}
		}



		/// <summary>
		/// Bisects over 0 to the curve's length until getVal comes within tol of Zval. The method
		/// needs getVal to rise along the curve, and it throws ApplicationException after 1000
		/// halvings without a match.
		/// </summary>
		private static Point3D PointAlongLine_BSearch(ICurve curve, Func<ICurve, Point3D, double> getVal, double Zval, double tol = 0.01)
		{
			double left = 0;
			double right = curve.Length();

			for (int i = 0; i < 1000; i++)
			{
				var mid = (left + right) / 2;
				var pt = curve.PointAt(mid);
				double val = getVal(curve, pt);
				if (Math.Abs(val - Zval) < tol) return pt;

				if (val > Zval) right = mid;
				else left = mid;
			}
			throw new ApplicationException("not found");
		}
		private static Point3D PointAlongLine_Depth(ICurve curve, double left)
		{
			// Finds the point whose vertical distance from the line's start equals left; only a
			// Line is accepted.
			if (curve is Line)
				return PointAlongLine_BSearch(curve, (c, v) => Math.Abs(v.Z - c.StartPoint.Z), left, 0.01);
			throw new NotImplementedException();
		}

		/// <summary>
		/// Like the depth search, but measures the distance along X from the line's start.
		/// </summary>
		private static Point3D PointAlongLine_Projection(ICurve curve, double left)
		{
			if (curve is Line)
				return PointAlongLine_BSearch(curve, (c, v) => Math.Abs(v.X - c.StartPoint.X), left, 0.01);
			throw new NotImplementedException();

		}
		/// <summary>
		/// Locates the focus ray on the path and trims the path to the segment holding it. Without
		/// a match the method returns false, unless forceFocusAtEndOfPath is set, in which case it
		/// returns a ray at the path's end with percentAlongLastSegment = 1 and leaves the path
		/// untrimmed.
		/// </summary>
		public static bool GetFocuRayAndTrimPath(BeamNodePath3D path, PABeamsetRenderResult renderResult, out ImmutableRay3D ray, out double percentAlongLastSegment, bool forceFocusAtEndOfPath = false)
		{
			percentAlongLastSegment = 0;

			if (!path.Any(nd => nd.Incoming.TravelPath is ConstantTravelPath)) throw new NotImplementedException();

			int segEndNodeIndex = -1;
			
			
			var focusReferencePoint = renderResult.FocusTypeReferencePoint;
			// The 2D reference point supplies X and Z, and Y comes from the frame of the
			// transmitting face.
			var offsetCoordinateFrame = renderResult.ProbeRenderResult.AllFrontCenterCoordinateFrames[(path[0].Tree.Beam as UTBeam3D).TXTransducerFace.TransducerFaceIdentifier];


			var focusReferencePoint3D = new Point3D(focusReferencePoint.X, offsetCoordinateFrame.Origin.Y, focusReferencePoint.Y);

			Func<ICurve, double> lineLength;
			Func<ICurve, double, Point3D> pointAlongLine;
			double focusDist;
			switch (renderResult.PABeamsetConfig.FocusType)
			{
				// Half-path distances are measured along the true segment lengths, and the first
				// segment's length is added to the focus length.
				case FocusTypes.HalfPath:
					var half = (path.getSegmentLine(0).Length());
					focusDist = renderResult.PABeamsetConfig.FocusLength + half;
					lineLength = (line => line.Length());
					pointAlongLine = ((line, left) => line.PointAt(left));
					break;
				case FocusTypes.Depth:
					// For depth focusing, segments are measured by their Z extent. With a focus
					// length of 20 and a first node 5 above the reference Z, the focus lies at a
					// depth of 25.
					focusDist = renderResult.PABeamsetConfig.FocusLength + Math.Abs(path.First().Point.Z - focusReferencePoint3D.Z);
					lineLength = (line => Math.Abs(line.StartPoint.Z - line.EndPoint.Z));
					pointAlongLine = PointAlongLine_Depth;
					break;
				case FocusTypes.Projection:
					focusDist = renderResult.PABeamsetConfig.FocusLength + Math.Abs(path.First().Point.X - focusReferencePoint3D.X);
					lineLength = (line => Math.Abs(line.StartPoint.X - line.EndPoint.X));
					pointAlongLine = PointAlongLine_Projection;
					break;
				case FocusTypes.None:
				default:
					throw new ArgumentException("invalid focus type " + renderResult.PABeamsetConfig.FocusType);
			}


			if (path.FindRayAlongPath(focusDist, lineLength, pointAlongLine, out ray, out segEndNodeIndex, out percentAlongLastSegment))
			{
				// Keeps the segments up to and including the one where the focus ray was found.
				path.TrimToSegmentCount(segEndNodeIndex + 1);
				return true;
			}
			else if (forceFocusAtEndOfPath)
			{
				percentAlongLastSegment = 1;
				ray = new ImmutableRay3D(path.getSegmentLine(-1).EndPoint, path.Last().Incoming.EndVector);
				return true;
			}
			else return false;
		}


		/// <summary>
		/// Collects the original path's nodes from index trimmedPath.Count - 2 to the end, e.g.
		/// from index 2 when the trimmed path has four nodes.
		/// </summary>
		public static BeamNodePath3D GetFocusPointAndTrimPathEndPath(BeamNodePath3D originalPath, BeamNodePath3D trimmedPath)
		{
			//used for debugging only to draw the part of the path after the trim
			//since the trim process usually only preserves part of the last segment

			var outPath = new BeamNodePath3D(trimmedPath.Tree);

			for (var i = trimmedPath.Count - 2; i < originalPath.Count; i++)
			{
				outPath.Add(originalPath[i]);
			}

			return outPath;
		}


		private BeamNodePath3D SetupPathToProbe(BeamNodePath3D path, PABeamsetRenderResult renderResult)
		{
			if (path.Count < 3)
			{
				return null;
			}

			// Works on a clone so the caller's path is not trimmed.
			path = path.Clone();
			if (renderResult.PABeamsetConfig.FocusType == FocusTypes.None)
			{
				path.TrimToSegmentCount(2);
				return path;
			}


			// Focused beamsets are trimmed at the focus point, and the ForceFocusAtEndOfBeamPath
			// setting lets a path that is too short still focus at its end.
			if (!GetFocuRayAndTrimPath(path, renderResult, out ImmutableRay3D ray, out var percentAlongLastSegment, Settings.ForceFocusAtEndOfBeamPath)) return null;

			//the ray is along the path, so we can ignore it here since it's already along the path since we trimmed it
			return path;

		}

	}

}
