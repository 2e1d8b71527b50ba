/*
 * Traces ultrasonic beams backward from a point on an existing beam path to a phased-array probe's
 * transducer, and searches for the start offset or angle whose trace lands where it is wanted. The
 * usual flow clones a source BeamNodePath and trims it at its focus point (SetupPathToProbe,
 * GetFocusPointAndTrimPath). It then re-projects the path through a ray trace chosen by the
 * document's focus mode, shoots a reverse UTBeam from the focus point or a sideways-shifted point,
 * and keeps the result only if its last leg finds the transducer. FindPathsToProbe sweeps that
 * delta in parallel, while FindClosePath brackets and bisects it until the last segment crosses
 * the baseline at a given point. The public FindPathToProbe overload instead searches projection
 * angles with SearchRangeParallelWithNoSeed followed by SearchRangeParallelWithSeed. Shared inputs
 * are Controller.srvRayTrace, Controller.Document, the corrections in Settings and the
 * _reprojectedPaths lookup.
 */
using ZennoRia.UTObjects.Base;
using ZennoRia.PA;
using MiraRa;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Drawing;
using MiraRa._3D.RayTracing;
using System.Collections.Generic;
using Accord.Math.Optimization;
using MiraRa._3D;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MoreLinq;
using System.Runtime.CompilerServices;

namespace ZennoRia.Modules.FocalLaw
{	
	/// <summary>
	/// Instance state is only Settings, transducerTangentAngle and the _reprojectedPaths lookup;
	/// everything else comes from the arguments and from Controller.
	/// </summary>
	public class FocalLawFinder
    {
        /// <summary>
        /// Length of the probe line cast by GeometryExistsInRange, and the range that method falls
        /// back to when the line misses its bound.
        /// </summary>
        public const double LONG_LINE_LENGTH = 1000;
        /// <summary>
        /// Side of the square reflector built in Standard focus mode; after the transforms in
        /// GetRayTraceForFocusMode the square spans 0 to this value along one axis and half of it
        /// either side of the other.
        /// </summary>
        private const double StandardFocusModeSquareSize = 2000;
        public FocalLawFinderSettings Settings { get; private set; }

        public void AddDebugGeom(esgGraphic obj)
        {
        }

        /// <summary>
        /// Passed as the second ProjectBeam argument when a source path is re-projected in
        /// ReProjectBeamPathWithCustomRayTrace; the other projections here pass ProjectionAngle +
        /// 90 in that place.
        /// </summary>
        private double transducerTangentAngle;
        /// <summary>
        /// Keyed by a trimmed test path; FindPathToProbe takes the ray trace and reprojected path
        /// from here when an entry exists and computes them otherwise.
        /// </summary>
        private Dictionary<BeamNodePath, Tuple<esgRayTrace, BeamNodePath>> _reprojectedPaths = new Dictionary<BeamNodePath, Tuple<esgRayTrace, BeamNodePath>>();

        public FocalLawFinder(FocalLawFinderSettings settings, double transducerTangentAngle)
        {
            Settings = settings;
            this.transducerTangentAngle = transducerTangentAngle;
        }

        /// <summary>
        /// Settings go through Settings.Clone, so the copy does not share that object; the new
        /// instance starts with its own empty _reprojectedPaths.
        /// </summary>
        public FocalLawFinder Clone()
        {
            FocalLawFinder ret = new FocalLawFinder(Settings.Clone(), transducerTangentAngle);
            return ret;
        }

        /// <summary>
        /// Using the beamset's source beam path, this will generate new beam paths using the given beamset and test how close they are to hitting the transducer
        /// Using an iterative bisection shooting method.
        /// </summary>
        public BeamNodePath FindClosePath(esgPoint point, BeamNodePath originalPath, PABeamset beamset, List<BeamNodePathCandidate> knownPaths = null, double tolerance = 0.01, int maxIter = 10)
        {
			// The list is copied so the caller's list is never changed; a null argument first
			// becomes an empty list.
			knownPaths = knownPaths ?? new List<BeamNodePathCandidate>();
			knownPaths = new List<BeamNodePathCandidate>(knownPaths);

			// Line through the target point running along the transducer baseline. A candidate is
			// scored by the scalar where its last segment crosses this line, so 0 means the
			// segment passes exactly through the point.
			AxisRay linePoint = new AxisRay(point, beamset.Probe.TransducerBaseLine());

			// bigger keeps the candidate with the smallest positive offset and smaller the one
			// with the largest negative offset; together they bracket the delta whose path would
			// pass through the point.
			Tuple<double, BeamNodePathCandidate> bigger = null;
			Tuple<double, BeamNodePathCandidate> smaller = null;

			// Trimmed copy of the source path shared by every new candidate; SetupPathToProbe
			// gives null for fewer than three nodes or when no focus point is found.
			BeamNodePath testPath = SetupPathToProbe(originalPath, beamset);

			SortedList<double, BeamNodePathCandidate> foundDeltas = new SortedList<double, BeamNodePathCandidate>();
			BeamNodePathCandidate foundACandidate = null;
			// Returns true only when the candidate tightens one side of the bracket. A candidate
			// within tolerance is remembered even if it tightens nothing; a candidate with no
			// path, or whose last segment never crosses the line, changes nothing.
			Func<BeamNodePathCandidate, bool> testCandidate = cand =>
			{
				if (cand.foundPath == null)
					return false;

				double offset;
				if (linePoint.GetIntersectionScalar(cand.foundPath.getSegmentLine(-1), out offset))
				{
					if (Math.Abs(offset) < tolerance)
					{
						foundACandidate = cand;
					}

					// if positive, positive delta are too small
					if (offset > 0)
					{
						if (bigger == null || offset < bigger.Item1)
						{
							bigger = new Tuple<double, BeamNodePathCandidate>(offset, cand);
							foundDeltas.Add(cand.delta, cand);
							return true;
						}
					}
					else if (offset < 0)
					{
						if (smaller == null || offset > smaller.Item1)
						{
							smaller = new Tuple<double, BeamNodePathCandidate>(offset, cand);
							foundDeltas.Add(cand.delta, cand);
							return true;
						}
					}
				}
				return false;
			};

            // Known candidates are scored first, so they can set the bracket or finish the search
            // before any new path is traced.
            foreach (var pathCand in knownPaths)
            {
                testCandidate(pathCand);
            }

			// set delta to 50mm in both directions -- projectile should go past probe in both ways.
			double searchRange = 50.0;

			// shrink 50% every iteration
			double shrinkRatio = 0.50;

			List<double> tempDeltas = new List<double>();

			// Each iteration traces at most two new candidates. Without a bracket it tries plus
			// and minus searchRange and halves it each time: 50 and -50, then 25 and -25, then
			// 12.5 and -12.5. Once both sides exist it tries the midpoint of their deltas; bracket
			// deltas 25 and -50 give -12.5.
			for (int i = 0; i < maxIter; i++)
			{
				// A hit is acted on only at the start of the next iteration, so one found in the
				// last iteration is returned by the check after the loop.
				if (foundACandidate != null)
				{
					return foundACandidate.foundPath;
				}
				// default delta search -- first, determine range of search
				// if no range is found, then automatically just jump outside of the search range. Eventually we'll find a Good one.
				if ((bigger == null || smaller == null))
				{
					tempDeltas.Add(searchRange);
					tempDeltas.Add(-searchRange);

					// search in 50% (shrink) more.
					searchRange *= shrinkRatio;
				}
				// otherwise, guess delta by using the in-between formula// the actual best distance is probably in between 'bigger' and 
				// 'smaller'
				else
				{
					tempDeltas.Add(.5 * (bigger.Item2.delta + smaller.Item2.delta));
				}

				foreach (double delta in tempDeltas)
				{
					BeamNodePathCandidate newPathCand = new BeamNodePathCandidate(originalPath, testPath, beamset, delta, false);
					ProcessCandidate(newPathCand);
					testCandidate(newPathCand);
				}
				// Cleared so the next iteration traces only its own deltas.
				tempDeltas.Clear();
			}
			// Null means maxIter iterations passed without any candidate landing within tolerance
			// of the point.
			if (foundACandidate == null)
				return null;
			return foundACandidate.foundPath;
        }

        /// <summary>
        /// Chooses what the candidate's delta varies. With no focus, or when a parallel wave is
        /// forced, it shifts the reverse start point sideways with no angle change; otherwise it
        /// rotates the reverse projection angle. The result, possibly null, is stored on the
        /// candidate.
        /// </summary>
        private void ProcessCandidate(BeamNodePathCandidate cand)
        {
            BeamNodePath beamPath;
            if (cand.beamset.FocusType == FocusTypes.None || cand.ForceParallelWave)
            {
                beamPath = FindPathToProbe(cand, 0, cand.delta, cand.testPath, cand.beamset);
            }
            else
            {
                beamPath = FindPathToProbe(cand, cand.delta, 0, cand.testPath, cand.beamset);
            }

            cand.foundPath = beamPath;
        }

        /// <summary>
        /// Projects a new beam backward from the end of returnPath using the probe's wedge and the
        /// global ray trace. The default skips of -1 becomes one less than the node count, so a
        /// 4-node path gives 3.
        /// </summary>
        public BeamTree ProjectPathFromReturnPath(BeamNodePath returnPath, PABeamset beamset, int skips = -1, BeamCorrection correction = null)
        {
            UTBeam ut = GetDefaultUTBeam(returnPath, beamset, true);
            ut.Skips = skips == -1 ? returnPath.Count - 1 : skips;
            ut.CurrentWedge = beamset.Probe.Wedge;
            ut.srvRayTrace = Controller.srvRayTrace;
            ut.Correction = correction;
            BeamTree tempTree = ut.ProjectBeam(beamset.VelocityMode, ut.ProjectionAngle + 90, null, false, null);

            return tempTree;
        }

        /// <summary>
        /// Traces a single candidate with delta 0, so neither width nor angle is changed; the
        /// candidate's foundPath is null when the trace misses the transducer.
        /// </summary>
        public BeamNodePathCandidate FindReversePathToProbe(BeamNodePath path, PABeamset beamset)
        {
            BeamNodePath testPath = SetupPathToProbe(path, beamset);
            BeamNodePathCandidate candidate = new BeamNodePathCandidate(path, testPath, beamset, 0, false);
            ProcessCandidate(candidate);
            return candidate;
        }

        /// <summary>
        /// Sweeps iterations evenly spaced deltas in parallel and returns only candidates whose
        /// reverse trace reached the transducer. For iterations = 100 the delta runs from -max at i
        /// = 0 through 0 at i = 50 to 0.98 times max at i = 99. The result follows completion
        /// order, not i.
        /// </summary>
        public List<BeamNodePathCandidate> FindPathsToProbe(BeamNodePath path, PABeamset beamset,
            bool forceParallelWave = false, int iterations = 100, double maxAngle = 45, double maxBeamWidth = 15)
        {
            // BlockingCollection lets the parallel workers add candidates concurrently.
            BlockingCollection<BeamNodePathCandidate> pathCands = new BlockingCollection<BeamNodePathCandidate>();
            
            // Every early exit returns an empty list.
            if (path == null || beamset == null || path.Count < 3)
                return pathCands.ToList();

            FocusModes focusMode = Controller.Document.DrawingInfo.FocusMode;
            int numSkips;
            esgRayTrace debugTrace = GetRayTraceForFocusMode(path, focusMode, out numSkips);
            if (debugTrace == null)
                return pathCands.ToList();

            // The source path is re-projected through the focus-mode trace and matched back to the
            // original before trimming, so testPath follows the reprojected geometry.
            BeamTree oldBeamTree = ReProjectBeamPathWithCustomRayTrace(path, beamset, debugTrace);
			BeamNodePath newBeamPath = oldBeamTree.GetBeamNodePath(path, false, true, false);
			BeamNodePath testPath = SetupPathToProbe(newBeamPath, beamset);

			if (testPath == null)
                return pathCands.ToList();

            if(beamset.FocusType == FocusTypes.None | forceParallelWave)
            {
                Action<int> lambdaParallelTraceWave = (int i) =>
                {
                    // go from -maxBeamWidth to maxBeamWidth
                    double delta = ((double)i - (double)iterations * .5) / ((double)iterations * .5) * maxBeamWidth;
                    // Parallel-wave candidates use the negated delta, so their sweep starts at
                    // +maxBeamWidth. Each candidate keeps the caller's path while its testPath
                    // comes from the reprojection.
                    BeamNodePathCandidate localCand = new BeamNodePathCandidate(path, testPath, beamset, -delta, forceParallelWave);

                    ProcessCandidate(localCand);

                    if (localCand.foundPath != null)
                        pathCands.Add(localCand);
                };
                Parallel.For(0, iterations, lambdaParallelTraceWave);
            }
            else
            {
                Action<int> lambdaParallelTrace = (int i) =>
                {
                    // go from -maxAngle to maxAngle.
                    double delta = ((double)i - (double)iterations * .5) / ((double)iterations * .5) * maxAngle;
                    BeamNodePathCandidate localCand = new BeamNodePathCandidate(path, testPath, beamset, delta, forceParallelWave);

                    ProcessCandidate(localCand);

                    if (localCand.foundPath != null)
                        pathCands.Add(localCand);
                };
                Parallel.For(0, iterations, lambdaParallelTrace);
            }

            return pathCands.ToList();
        }

        /// <summary>
        /// The search range is the distance from start to where a ray at angle crosses rangeBound
        /// extended infinitely both ways. If the LONG_LINE_LENGTH ray misses the bound, that length
        /// is the range.
        /// </summary>
        private bool GeometryExistsInRange(esgPoint start, double angle, esgLine rangeBound)
        {
            rangeBound = new InfiniteLine(rangeBound, LineExtensions.Start | LineExtensions.End);
            esgLine ln = esgLine.ProjectLine(start, FocalLawFinder.LONG_LINE_LENGTH, (float)angle);
            esgPoint intPt;
            double range;
            if (!rangeBound.Intersect(ln, out intPt, false))
            {
                range = FocalLawFinder.LONG_LINE_LENGTH;
            }
            else
            {
                range = esgMath.Distance(start, intPt);
            }
            return GeometryExistsInRange(start, angle, range);
        }

        /// <summary>
        /// True only when the nearest geometry hit by the global ray trace from start along angle
        /// lies strictly closer than range; no hit gives false.
        /// </summary>
        private bool GeometryExistsInRange(esgPoint start, double angle, double range)
        {
            esgRayTrace srvRayTrace = Controller.srvRayTrace;
            esgLine closestLine;
            esgGraphic closestGeom;
            esgLine nearestLine;
            esgPoint collisionPoint;
            bool rayExited;
            ISceneSolidObject2D obstacle;
            if (srvRayTrace.LocateClosestIntersectGeometry(
                Start: start,
                Angle: angle,
                Beam: out closestLine,
                IntersectGeometry: out closestGeom,
                IntersectPoint: out collisionPoint,
                IntersectLine: out nearestLine,
                sharedIntersect: out rayExited,
                solidObject: out obstacle,
                currentGeometry: null))
            {
                if (esgMath.Distance(start, collisionPoint) < range)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the beam whether the last node of returnPath finds the probe, using the wedge's
        /// bottom surface, the damper and the transducer baseline, and passing that last node's
        /// geometry in the graphic array. On success transducerPoint and node hold the hit point
        /// and the node that closes the path.
        /// </summary>
        private bool TestLastRefractionForTransducer(UTBeam utBeam, BeamNodePath returnPath, BeamNodePath txPath, PABeamset beamset,
            out esgPoint transducerPoint, out BeamNode node)
        {

            node = null;
            transducerPoint = default(esgPoint);

            // A single node has no last segment to test.
            if (returnPath.Count < 2)
            {
                return false;
            }

            esgLine surface = new esgLine(beamset.Probe.Wedge.PointBackBottom, beamset.Probe.Wedge.PointFrontBottom, GeometryCategories.Line);
            esgPolygon damper = beamset.Probe.Damper;

            double storage = 0;
            esgPoint reflectedPointStorage = new esgPoint();
            esgPoint unused;

            esgLine transducerBaseLine = beamset.Probe.TransducerBaseLine();
            transducerBaseLine.Extend(10);  // extend the line in case of partition error

            bool found = utBeam.BeamSegmentFindsProbe(beamset.Probe, returnPath.Last(), surface, damper, ref storage, ref transducerPoint,
                ref reflectedPointStorage, out unused, out node, transducerBaseLine, new esgGraphic[] { (esgGraphic)returnPath.Last().Geometry }, returnPath.Tree.CorrectionUsed);
            if (found)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a beam at one end of path. In reverse it starts at the last segment's end node
        /// and points back along it (+180 degrees), using the node's incoming end angle when the
        /// beam there is not straight. Forward, it starts at the first node and follows the first
        /// segment or path[1]'s start angle.
        /// </summary>
        private UTBeam GetDefaultUTBeam(BeamNodePath path, PABeamset beamset, bool reverseDirection = false)
        {
            BeamNode node;

            UTBeam utBeam = new UTBeam();

            if (reverseDirection)
            {
                int lastNode = path.calcSegmentEndNode(-1);
                node = path[lastNode];
                if (node.IncomingBeamIsStraightLine)
                {
                    utBeam.ProjectionAngle = path.getSegmentLine(-1).Angle + 180;
                }
                else
                {
                    utBeam.ProjectionAngle = node.IncomingBeamEndWorldAngle + 180;
                }
            }
            else
            {
                int firstNode = path.calcSegmentStartNode(0);
                node = path[firstNode];
                utBeam.ProjectionAngle = path[1].IncomingBeamIsStraightLine ? path.getSegmentLine(0).Angle : path[1].IncomingBeamStartWorldAngle;
            }

            utBeam.Origin = node.Point;
            // Both velocities come from the start node.
            utBeam.VelocityProbe = node.Velocity;
            utBeam.VelocityPiece = node.Velocity;
            // Skips default to the beamset's; callers overwrite them where they need another
            // count.
            utBeam.Skips = beamset.NumSkips;
            utBeam.Z = beamset.Probe.SidePosition;
            utBeam.CurrentWedge = beamset.Probe.Wedge;
            return utBeam;
        }

        private UTBeam GetUTBeamFromBeamPath(BeamNodePath path, PABeamset beamset)
        {
            UTBeam utBeam = GetDefaultUTBeam(path, beamset);
            return utBeam;
        }

        /// <summary>
        /// Closed polygon of five points, the last repeating the first: a square of side 1 centered
        /// on the origin.
        /// </summary>
        private esgPolygon UnitSquare()
        {
            esgPolygon ret = new esgPolygon();
            ret.Points.Add(new esgPoint(.5, .5));
            ret.Points.Add(new esgPoint(-.5, .5));
            ret.Points.Add(new esgPoint(-.5, -.5));
            ret.Points.Add(new esgPoint(.5, -.5));
            ret.Points.Add(new esgPoint(.5, .5));
            return ret;
        }

        /// <summary>
        /// Copies the seven material fields from one graphic to another; geometry is left
        /// unchanged.
        /// </summary>
        private void ApplyMaterialProperties(esgGraphic from, esgGraphic to)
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
        /// Returns the ray tracer the reverse projection should use. Standard and Enhanced clone
        /// the global tracer and replace its scene with one object, while Advanced returns the
        /// global tracer itself. numSkips is 1 for Standard and Enhanced and stays -1 otherwise; a
        /// mode not listed returns the clone with its scene unchanged.
        /// </summary>
        private esgRayTrace GetRayTraceForFocusMode(BeamNodePath path, FocusModes focusMode, out int numSkips)
        {
            numSkips = -1;
            esgGraphic refectGeom = path[1].Reflector;
            // Ray along the first segment, anchored at its end; its direction decides on which
            // side of the scan direction the square goes.
            esgLine structuralNeighborLine = path.getSegmentLine(0);
            AxisRay structuralNeighborAxisRay = new AxisRay(structuralNeighborLine.EndPoint, structuralNeighborLine);

            esgRayTrace oldSrv = Controller.srvRayTrace;
            esgRayTrace ret = oldSrv.Clone();

            switch (focusMode)
            {
                case FocusModes.Standard:
                    numSkips = 1;

                    // Standard mode needs the reflector line struck by the first segment; without
                    // it no square can be placed and null is returned.
                    if (path[1].IntersectRefLine == null)
                        return null;
                    esgLine scanDirection = new esgLine(path[1].IntersectRefLine);
                    AxisRay scanDirectionLine = new AxisRay(structuralNeighborLine.EndPoint, scanDirection);
                    // Normal to the scan direction at the first segment's end; its frame positions
                    // the square.
                    AxisRay normal = scanDirectionLine.GetPerpAxisRay();

                    var square = UnitSquare();
                    ApplyMaterialProperties(refectGeom, square);
                    // Reflector material is copied first, then the velocities are overridden with
                    // the subject piece's.
                    square.VelocityLong = Controller.Document.SubjectPiece.VelocityLong;
                    square.VelocityShear = Controller.Document.SubjectPiece.VelocityShear;

                    // Appended transforms run in order: shift half a unit in x, scale by 2000,
                    // then maybe rotate. Corner (-0.5, 0.5) goes to (0, 0.5) and then to (0,
                    // 1000), so the square spans x 0..2000 and y -1000..1000, or x -2000..0 after
                    // the 180 degree turn.
                    Matrix2 squareTransform = new Matrix2();
                    squareTransform.Translate(.5, 0, System.Drawing.Drawing2D.MatrixOrder.Append);
                    squareTransform.Scale(StandardFocusModeSquareSize, StandardFocusModeSquareSize, System.Drawing.Drawing2D.MatrixOrder.Append);

                    // dot product < 0 when square should go about the porportional point behind the transducer.
                    // 180 deg rotation ensures this.
                    if (AxisRay.Dot(structuralNeighborAxisRay.Vector, normal.Vector) < 0)
                        squareTransform.Rotate(180, System.Drawing.Drawing2D.MatrixOrder.Append);

                    square.Transform(squareTransform);

                    esgPoint squareCenter = new esgPoint(0, 0);
                    // Moves the square from the normal's local frame into world coordinates.
                    normal.TransformFromMyCoordinates(square, squareCenter);

                    // The square is the only object in the scene, so the reverse trace can reflect
                    // only off it.
                    ret._layerScene = RayTraceScene2D.From(new esgPolygon[] { square });

                    AddDebugGeom(square);
                    break;
                case FocusModes.Enhanced:
                    numSkips = 1;

                    // Enhanced keeps only the reflector the first segment struck.
                    ret._layerScene = RayTraceScene2D.From(new esgGraphic[] { refectGeom });
                    break;
                case FocusModes.Advanced:
                    // Advanced uses the shared global tracer and its full scene, not a clone.
                    return Controller.srvRayTrace;
            }

            return ret;
        }

        /// <summary>
        /// Re-projects sourcePath from its first node through the given trace and its scene in
        /// mixed velocity mode. skips of -1 means one skip per segment of the source path, and the
        /// from-transducer correction is applied only when the settings supply one.
        /// </summary>
        private BeamTree ReProjectBeamPathWithCustomRayTrace(BeamNodePath sourcePath, PABeamset beamset, esgRayTrace trace, int skips = -1)
        {
            UTBeam utbeam = GetUTBeamFromBeamPath(sourcePath, beamset);
            utbeam.Skips = skips == -1 ? sourcePath.NumSegments : skips;
            utbeam.srvRayTrace = trace;
            if (Settings.FromTransducerBeamCorrection != null)
            {
                utbeam.Correction = Settings.FromTransducerBeamCorrection;
            }

            VelocityModes velocityMode = VelocityModes.Mixed;

            BeamTree tempTree = utbeam.ProjectBeam(velocityMode, this.transducerTangentAngle, trace._layerScene, false, null);

            tempTree.ExtrudeZ = beamset.Probe.SidePosition;

            return tempTree;
        }

        /// <summary>
        /// Shoots a beam from the focus point, or from a sideways-shifted point, back toward the
        /// probe and returns the reversed path ending at the probe node, or null if any step fails.
        /// angleDelta rotates the reverse direction in degrees; beamWidthDelta shifts the start
        /// perpendicular to the reflected leg.
        /// </summary>
        private BeamNodePath FindPathToProbe(BeamNodePathCandidate cand, double angleDelta, double beamWidthDelta, BeamNodePath originalPath, PABeamset beamset)
        {
            if (originalPath == null)
                return null;
            
            /// Perform "projection" point trimming
            /// projection should not cause a beam path to be longer than it already is
            /// The trimmed path will be based off the newly re-projected path.
            /// So, re-project the beam path first, and then trim the re-projected path.
            /// Then, do the reverse focal law finding.
            if (originalPath.Count < 3)
            {
                return null;
            }

            bool applyDelta = beamset.FocusType == FocusTypes.None | cand.ForceParallelWave;
            FocusModes focusMode = Controller.Document.DrawingInfo.FocusMode;
            esgPoint newDeltaPointOrigin;

            int numSkips;
            esgRayTrace debugTrace;
            BeamNodePath newBeamPath;

            if (_reprojectedPaths.ContainsKey(originalPath))
            {
                debugTrace = _reprojectedPaths[originalPath].Item1;
                newBeamPath = _reprojectedPaths[originalPath].Item2;
            }
            else
            {
                // grab a new trace if the focus mode is no 'Advanced'
                debugTrace = GetRayTraceForFocusMode(originalPath, focusMode, out numSkips);
                if (debugTrace == null)
                    return null;

                // numSkips is 1 for Standard and Enhanced, so the reprojection covers the single
                // reflection; -1 from Advanced falls back to the source path's segment count.
                BeamTree oldBeamTree = ReProjectBeamPathWithCustomRayTrace(originalPath, beamset, debugTrace, numSkips);

                newBeamPath = oldBeamTree.GetBeamNodePathFromBeamset(beamset.VelocityMode);
                oldBeamTree.RootNode.SoundMode = SoundModes.Shear;
            }

            // Outside Advanced mode the reprojected path must have exactly two segments: into the
            // single scene object and out again.
            if ((focusMode != FocusModes.Advanced) && newBeamPath.NumSegments != 2)
                return null;

            esgLine l1, l2;
            // apply a delta offset to the reflected path to change the beam width.
            if(applyDelta)
            {
                // Segment 1 is the reflected leg. GetPerpendicularLine centers its result on the
                // leg's midpoint at twice the leg's length, so half that length lands back on the
                // midpoint and beamWidthDelta moves the start that far along the perpendicular: 5
                // shifts it to one side, -5 to the other.
                l1 = newBeamPath.getSegmentLine(1);
                esgPoint midPoint = l1.PercentAlongLine(.5);
                esgLine candidateLn = GetPerpendicularLine(midPoint, l1);

                newDeltaPointOrigin = candidateLn.PointAlongLine(candidateLn.Length * .5 + beamWidthDelta);
                // The shifted start stands in for the focus point, so only the first two segments
                // are kept.
                newBeamPath.TrimToSegmentCount(2);
            }
            else
            {
                double remLength;
                // This branch trims newBeamPath to the focus segment and uses the focus point as
                // the reverse start.
                if (!GetFocusPointAndTrimPath(newBeamPath, beamset, out newDeltaPointOrigin, out remLength))
                {
                    //The point is probably too far away that the projected path never hits it. 
                    return null;
                }
            }

            l2 = newBeamPath.getSegmentLine(-1);

            PAProbe probeForProjectingBackToProbe = beamset.Probe;
            UTBeam utbeamTransducerFinder = new UTBeam();
            utbeamTransducerFinder.Origin = newDeltaPointOrigin;

            // Reverse of the last segment plus angleDelta: a last segment at 30 degrees with
            // angleDelta 10 gives 220.
            utbeamTransducerFinder.ProjectionAngle = l2.Angle + 180 + angleDelta;
            // Probe-side velocity comes from the first node and piece-side velocity from the last.
            utbeamTransducerFinder.VelocityProbe = newBeamPath.First().Velocity;
            utbeamTransducerFinder.VelocityPiece = newBeamPath.Last().Velocity;

            // One more skip than the path has nodes, leaving the reverse beam room for each leg
            // back to the probe.
            utbeamTransducerFinder.Skips = newBeamPath.Count + 1;
            utbeamTransducerFinder.Z = probeForProjectingBackToProbe.SidePosition;
            utbeamTransducerFinder.srvRayTrace = debugTrace;

            if (Settings.ToTransducerBeamCorrection != null)            
                utbeamTransducerFinder.Correction = Settings.ToTransducerBeamCorrection;
            
            BeamTree transducerBeamTree = utbeamTransducerFinder.ProjectBeam(newBeamPath.GetSegmentVelocityMode(-1),
                utbeamTransducerFinder.ProjectionAngle + 90, debugTrace._layerScene, false, null);
            transducerBeamTree.ExtrudeZ = probeForProjectingBackToProbe.SidePosition;

            // The reverse tree is matched against the path minus its first node, read in reverse
            // with a guaranteed node chain.
            var pathWithoutFirstNode = newBeamPath.Clone();
            pathWithoutFirstNode.RemoveAt(0);

            BeamNodePath backToPath = transducerBeamTree.GetBeamNodePath(pathWithoutFirstNode, isReverse: true, incrementing: false, guarenteeNodeChain: true);

            if (!TestLastRefractionForTransducer(utbeamTransducerFinder, backToPath, newBeamPath, beamset, out esgPoint transducerPt, out BeamNode bubble))
            {
                return null;
            }

            // note that previous beams in the path are projected in the reverse direction, so their velocities are backward.
            // Meaning the velocity that was found in those nodes should be used for the "end velocity"
            backToPath.Last().Velocity = beamset.Probe.HasWedge ? beamset.Probe.Wedge.Velocity : beamset.Probe.Velocity;

            // The probe node from the transducer test closes the path.
            backToPath.Add(bubble);
            return backToPath;
		}

        /// <summary>
        /// Works on a clone, so the caller's path is not trimmed. perpLine is a long line through
        /// the focus point, perpendicular to the segment that holds it; on false it stays null.
        /// </summary>
        public bool GetFocalPerpPlane(BeamNodePath path, PABeamset beamset, out esgLine perpLine)
        {
            path = path.Clone();
            perpLine = null;
            esgPoint intPt;
            double remLength;
            if (!GetFocusPointAndTrimPath(path, beamset, out intPt, out remLength))
            {
                return false;
            }

            AxisRay axray = new AxisRay(intPt, path.getSegmentLine(-1));
            perpLine = axray.GetLongPerpLine();
            return true;
        }

        /// <summary>
        /// Takes the nodes of originalPath from index trimmedPath.Count - 2 to the end, in the
        /// trimmed path's tree. A 3-node trimmed path over a 5-node original yields nodes 1 to 4,
        /// starting at the focus segment's start node.
        /// </summary>
        public static BeamNodePath GetFocusPointAndTrimPathEndPath(BeamNodePath originalPath, BeamNodePath trimmedPath)
        {
            BeamNodePath endPath = new BeamNodePath(trimmedPath.Tree);
            for (int i = trimmedPath.Count - 2; i < originalPath.Count; i++)
            {
                endPath.Add(originalPath[i]);
            }
            return endPath;
        }

        /// <summary>
        /// Returns and gets the focal point given the path provided.
        /// </summary>
        /// <param name="path">The path to trim. If successful, the path will be trimmed. Otherwise path remains the same</param>
        /// <param name="beamset">beamset to retrieve different angles from the probe according to settings</param>
        public static bool GetFocusPointAndTrimPath(BeamNodePath path, PABeamset beamset, out esgPoint point, out double percentAlongLastSegment, bool forceFocusAtEndOfPath = false)
        {
            percentAlongLastSegment = 0;
            point = default(esgPoint);
            // At least two segments are needed, because the focus distance is measured past the
            // first one.
            if (path.Count < 3)
                return false;

            int focusSegment = -1;
            esgPoint focusReferencePoint = beamset.Probe.ConstructFocusReferencePoint(beamset.FocusType);

            // Depth and Projection map FocusLength through helpers built from the beamset's
            // front-center frame and the first reflection's nodes; a null result fails. HalfPath
            // uses FocusLength as it is, and any other focus type, None included, throws.
            double? length = beamset.FocusType switch
            {
                FocusTypes.Depth => GateFocusHelpers.GetDepthDistanceFromPlane(beamset.GetFrontCenterCoordinateFrame(path.Tree),
                    path.Tree, path[1], path[2])(beamset.FocusLength),
                FocusTypes.Projection => GateFocusHelpers.GetProjectionDistanceFromPlane(beamset.GetFrontCenterCoordinateFrame(path.Tree),
                    path.Tree, path[1], path[2])(beamset.FocusLength),
                FocusTypes.HalfPath => beamset.FocusLength,
                _ => throw new ArgumentException("invalid focus type " + beamset.FocusType.ToString()),
            }; 
            if (!length.HasValue)
                return false;

            var lengthAsPlane = length;
            // The first segment's length is added, so the focus distance counts from the end of
            // the first segment: a first segment of 20 with a HalfPath FocusLength of 30 puts the
            // point 50 along the path.
            var totalPathLength = path.getSegmentLine(0).Length;
            var lengthFocalPlanePlusNozzle = lengthAsPlane + totalPathLength;

            Func<esgLine, double> lineLength = line => line.Length;
            Func<esgLine, double, esgPoint> getPointByMetricFromLine = (esgLine line, double left) => line.PointAlongLine(left);
            // Walks the path by plain segment length to find the point and the index of the
            // segment holding it.
            if (path.FindPointAlongPath(lengthFocalPlanePlusNozzle.Value, lineLength, getPointByMetricFromLine, out point, out focusSegment))
            {
                // Keeps segments up to and including the focus segment; focusSegment 1 leaves two
                // segments.
                path.TrimToSegmentCount(focusSegment + 1);

                esgLine focusSegmentLine = path.getSegmentLine(-1);
                AxisRay ray = new AxisRay(focusSegmentLine.StartPoint, focusSegmentLine);

                esgPoint intPt;
                double distAlongLine;
                if (ray.GetIntersection(point, out intPt, out distAlongLine))
                {
                    // Percent is the point's distance along the focus segment over its length; 12
                    // along a 40-long segment gives 0.3.
                    percentAlongLastSegment = distAlongLine / focusSegmentLine.Length;
                    return true;
                }
            }
            else
            {
                // When the path is too short to reach the focus distance, forcing places the focus
                // at the end of the last segment without trimming.
                if (forceFocusAtEndOfPath)
                {
                    percentAlongLastSegment = 1;
                    point = path.getSegmentLine(-1).EndPoint;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a trimmed clone, never the caller's path. With no focus it keeps the first two
        /// segments; otherwise it cuts at the focus point, or returns null when none is found and
        /// ForceFocusAtEndOfBeamPath is off.
        /// </summary>
        private BeamNodePath SetupPathToProbe(BeamNodePath path, PABeamset beamset)
        {
            if (path.Count < 3)
                return null;

            path = path.Clone();
            if (beamset.FocusType == FocusTypes.None)
            {
                path.TrimToSegmentCount(2);
                return path;
            }

            if (!GetFocusPointAndTrimPath(path, beamset, out esgPoint point, out double unused, Settings.ForceFocusAtEndOfBeamPath))
                return null;

            return path;
        }

        /// <summary>
        /// Swaps and negates the components of start minus end, so the result crosses midPoint at a
        /// right angle and is twice as long as line. A line from (0,0) to (2,0) with midpoint (1,0)
        /// gives (1,2) to (1,-2).
        /// </summary>
        private esgLine GetPerpendicularLine(esgPoint midPoint, esgLine line)
        {
            double x;
            double y;

            x = line.Start.X - line.End.X;
            y = line.Start.Y - line.End.Y;

            esgLine ln = new esgLine(midPoint.X + y, midPoint.Y - x, midPoint.X - y, midPoint.Y + x);

            return ln;
        }

        /// <summary>
        /// Finds the projection angle from startPoint whose beam follows pathDescriptor and reaches
        /// the transducer nearest the given element. It then re-projects at that angle and returns
        /// the tree with the probe node, or (null, null) when the search never scores within .01.
        /// </summary>
        public (BeamTree tree, BeamNode node) FindPathToProbe(esgPoint startPoint, float elementIndex, BeamPathDescriptor pathDescriptor, PAProbe probe, RayTraceScene2D scene, double tolerance = .01)
        {
            List<SoundModes> modes = pathDescriptor.Select(x => x.SoundMode).Distinct().ToList();

            if (modes.Contains(SoundModes.None))
                throw new ApplicationException("sound mode = none");

            // Only the guards decide: two or more distinct modes give Mixed, a single Shear gives
            // Shear, and a single Compression gives Compression.
            VelocityModes velocityMode = SoundModes.Compression switch
            {
                var x when modes.Count > 1 => VelocityModes.Mixed,
                var x when modes[0] == SoundModes.Shear => VelocityModes.Shear,
                _ => VelocityModes.Compression
            };
            // Piece velocity follows the last entry of the distinct mode list.
            float pieceVelocity = modes.Last() == SoundModes.Shear ? Controller.Document.SubjectPiece.VelocityShear : Controller.Document.SubjectPiece.VelocityLong;


            esgLine lnBase = probe.Transducer.TransducerBaseline();
            lnBase.Velocity = probe.Velocity;

            // Target point lies elementIndex pitches along the transducer baseline; a fractional
            // index falls between elements, so 2.5 with pitch 0.6 gives 1.5 along the line.
            esgPoint desiredEndPoint = lnBase.PointAlongLine(elementIndex * probe.Transducer.ElementPitch);

            // First graphic of the scene, used as each tracer's starting geometry; First throws if
            // the scene is empty.
            esgGraphic geom0 = scene.AllGraphics(false).First();

			// Each call clones the global tracer for parallel use, so every worker of the search
			// gets its own beam and tracer bound to the given scene.
			Func<UTBeam> makeUTBeam = () => {
				UTBeam utbeam = new UTBeam();
				utbeam.Origin = startPoint;
				utbeam.ProjectionAngle = 0;
				utbeam.Skips = pathDescriptor.Count;
				utbeam.srvRayTrace = Controller.srvRayTrace.CloneForParallelRayTrace();
                utbeam.srvRayTrace._layerScene = scene;
                utbeam.VelocityPiece = pieceVelocity;
                utbeam.VelocityProbe = probe.Velocity;
                utbeam.Z = probe.SidePosition;
                utbeam.srvRayTrace._initialGeometry = geom0;
                return utbeam;
			};

			UTBeam utbeam = makeUTBeam();

            UTBeam.BeamSegmentFindsProbeDelegate findsProbe = UTBeam.GetBeamSetFindsProbe(probe);

			// An angle's score is the distance from the probe hit to the element point, or null
			// when the projected tree has no path matching the descriptor or the path misses the
			// probe. The search covers 0 to 360 degrees with a budget of 1000 positions.
			double bestAngle = SearchRangeParallelWithNoSeed<UTBeam>((0, 360), (double angle, ParallelLoopState state, UTBeam utbeam) => {
				utbeam.ProjectionAngle = angle;
				BeamTree tree = utbeam.ProjectBeam(velocityMode, angle + 90, scene, true, geom0);
				BeamNodePath path = tree.GetBeamNodePath(pathDescriptor);
				if (path == null)
					return null;
				BeamNode node = findsProbe(utbeam.srvRayTrace, pieceVelocity, path.Last(), lnBase, null, null);
                if (node == null)
                    return null;

                double dist = node.Point.Distance(desiredEndPoint);
                return dist;
            }, () => makeUTBeam(), 1000, .01);

            if (double.IsNaN(bestAngle))
            {
                return (null, null);
            }

            // The final projection reuses the first beam built above, now set to the chosen angle.
            utbeam.ProjectionAngle = bestAngle;
            BeamTree tree = utbeam.ProjectBeam(velocityMode, bestAngle + 90, null, true, null);
			BeamNodePath initialPath = tree.GetBeamNodePath(pathDescriptor);
			BeamNode bubble = findsProbe(utbeam.srvRayTrace, Controller.Document.SubjectPiece.Velocity, initialPath.Last(), null, null, null);

			return (tree, bubble);
        }

        /// <summary>
        /// Yields ever finer samples of [0, 1): first startN fractions i/startN, then, for n =
        /// startN, 2·startN and so on below maxSplits, the n midpoints of the previous grid. With
        /// startN 4 and maxSplits 16 this gives {0, .25, .5, .75}, then {.125, .375, .625, .875},
        /// then eight points from .0625 in steps of .125.
        /// </summary>
        public static IEnumerable<double[]> ConsecutivelySplitInterval(int startN, int maxSplits)
        {
            yield return Enumerable.Range(0, startN).Select(i => ((double)i) / startN).ToArray();
            for (int n = startN; n < maxSplits; n *= 2)
            {
                // could use linq + insertion sort, but would slow down considerably, not worth as this is a hot path
                // unless pre-computed for a dictionary
                double[] res;

                // split the interval
                double ndouble = n;
                double offset = .5 / ndouble;
                res = Enumerable.Range(0, n).Select(i => i / ndouble + offset).ToArray();
                yield return res;
            }
        }

        /// <summary>
        /// Coarse pass. Only each split's length is read: that many positions are spaced evenly
        /// from range.Item1 with step rangeLen / length, Item2 excluded. With 8 processors and
        /// maxPositions 1000 the passes have 8, 8, 16 and so on up to 512 positions. The first pass
        /// with any non-null score hands its best position and score to
        /// SearchRangeParallelWithSeed; NaN means no pass scored anything.
        /// </summary>
        public static double SearchRangeParallelWithNoSeed<TLocal>((double,double) range,
			Func<double, ParallelLoopState, TLocal, double?> calcValue,
			Func<TLocal> makeLocal,
			int maxPositions, double tolerance)
        {
            // retrieve machine stats
            int processorCount = Environment.ProcessorCount;
            ParallelOptions parallelOptions = new ParallelOptions();

            // all his hit angles to be evaluedted in parallel
            double rangeLen = range.Item2 - range.Item1;

            foreach (double[] split in ConsecutivelySplitInterval(processorCount, maxPositions))
            {
                Func<int,double> toPosition = i => ((double)i) / split.Length * rangeLen + range.Item1;
                var positions = Enumerable.Range(0, split.Length).Select(i => toPosition(i)).ToArray();
                var hits = new double?[split.Length];
                // localInit runs once per worker, so a worker reuses one local object across its
                // indices, and each index writes only its own hits slot.
                Parallel.For(
                    fromInclusive: 0,
                    toExclusive: split.Length,
                    parallelOptions,
                    localInit: makeLocal,
                    body: (i, state, local) => {
                        var hit = calcValue(positions[i], state, local);
                        hits[i] = hit;
                        return local;
                    },
                        localFinally: (local) => { }
                    );
                

                var hitIndices = Enumerable.Range(0, split.Length).Where(i => hits[i].HasValue).ToList();

                if (hitIndices.Count > 0)
                {
                    // offset is the step between positions: 45 degrees for eight positions over
                    // 360.
                    double offset = positions[1] - positions[0];

                    // The lowest score wins; on a tie the earliest index is taken.
                    int bestIndex = hitIndices.MinBy(i => hits[i].Value).First();
                    double bestPosition = positions[bestIndex];

                    // The wrap is taken relative to range.Item1; an upper bound that folds back
                    // below the lower one is moved up by one range length, so the window keeps its
                    // order. A negative sum stays negative because C# % keeps the dividend's
                    // sign, so best 0 gives succ -45.
                    double succPosed = (bestPosition - offset - range.Item1) % rangeLen + range.Item1;
                    double predPosed = (bestPosition + offset - range.Item1) % rangeLen + range.Item1;
                    if (predPosed < succPosed)
                        predPosed += rangeLen;
                    // The refinement window spans one step either side of the best position: best
                    // 90 with step 45 gives 45..135.
                    return SearchRangeParallelWithSeed<TLocal>((bestPosition, hits[bestIndex].Value),
                        (succPosed, predPosed),
                        calcValue, 
                        makeLocal,
                        maxPositions, tolerance);
                }
            }
            return double.NaN;
         }

        /// <summary>
        /// Refines around seed = (position, score) inside range. Each round samples nParallel
        /// evenly spaced positions, at least eight, and charges them to maxPositions, so 1000 at
        /// eight per round allows 125 rounds. It returns the first position scoring below
        /// tolerance, or NaN once the budget runs out.
        /// </summary>
        public static double SearchRangeParallelWithSeed<TLocal>((double, double) seed, (double, double) range,
			Func<double, ParallelLoopState, TLocal, double?> calcValue, 
			Func<TLocal> makeLocal,
            int maxPositions, double tolerance)
        {
            // retrieve machine stats
            int nParallel = Math.Max(8, Environment.ProcessorCount);
            ParallelOptions parallelOptions = new ParallelOptions();

            // Reused every round; each index is rewritten each round, so no stale score carries
            // over.
            double?[] hits = new double?[nParallel];

            while (maxPositions > 0)
            {
                maxPositions -= nParallel;

                // all his hit angles to be evaluedted in parallel
                double rangeLen = range.Item2 - range.Item1; 
                Func<int, double> toPosition = i => ((double)i) / nParallel * rangeLen + range.Item1;
                var positions = Enumerable.Range(0, nParallel).Select(i => toPosition(i)).ToArray();

                Parallel.For(
                    fromInclusive: 0, 
				    toExclusive: nParallel,
                    parallelOptions: parallelOptions,
                    localInit: makeLocal,
                    body: (i,state, local) => {
                        var hit = calcValue(positions[i], state, local);
                        hits[i] = hit;
                        return local;
                    },
                    localFinally: (utbeam) => { }
                    );

                var hitIndices = Enumerable.Range(0, hits.Length).Where(i => hits[i].HasValue).ToList();

                if (hitIndices.Count > 0) {
                    double offset = positions[1] - positions[0];

					int bestIndex = hitIndices.MinBy(i => hits[i].Value).First();
					double bestPosition = positions[bestIndex];
                    if (hits[bestIndex].Value < tolerance)
                        return bestPosition;

                    // A better score recenters the window on the new best, one step either side:
                    // range 45..135 with eight positions has step 11.25, so a best at 90 gives
                    // 78.75..101.25.
                    if(hits[bestIndex].Value < seed.Item2)
                    {
                        double rangeStart = range.Item1;
                        range.Item1 = (bestPosition - offset - rangeStart) % rangeLen + rangeStart;
                        range.Item2 = (bestPosition + offset - rangeStart) % rangeLen + rangeStart;
                        if (range.Item2 < range.Item1)
                            range.Item2 += rangeLen;
                        seed = (bestPosition, hits[bestIndex].Value);
                    }
                    else
                    {
                        // With no improvement the window is recentered on the seed at half its
                        // width: width 90 around seed 90 becomes 67.5..112.5.
                        range.Item1 = seed.Item1 - rangeLen / 4;
                        range.Item2 = seed.Item1 + rangeLen / 4;
                    }
                }
                else
                {
                    // A round with no hits at all narrows the window around the seed the same way.
                    range.Item1 = seed.Item1 - rangeLen / 4;
                    range.Item2 = seed.Item1 + rangeLen / 4;
                }
            }
            return double.NaN;
        }

    }
}
