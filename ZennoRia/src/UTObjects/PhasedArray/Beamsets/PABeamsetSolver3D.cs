/*
 * Finds the direction a phased-array element must fire so that its ray, after refracting at the
 * wedge or piece bottom, meets a target: either a refracted angle under a focus rule or the
 * refracted ray of a given reference beam path. CalculateBeamVector3D is the entry point for the
 * refracted-angle case; it tries closed-form or one-dimensional searches first (element on the
 * center plane, a single flat bottom, unfocused or single-row arrays) and falls back to a
 * two-dimensional minimisation over spherical angles. Every search scores a candidate by tracing
 * it through CalcPieceRayResult, which intersects the bottom surfaces and applies refraction with
 * the probe and piece velocities. SceneProperties gathers the probe, face, transforms and bottoms
 * once so the many cost evaluations can reuse them.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.RootFinding;
using MathUtils;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using Vector3D = devDept.Geometry.Vector3D;
using Point3D = devDept.Geometry.Point3D;
using Plane = devDept.Geometry.Plane;
using Rotation = devDept.Geometry.Rotation;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{


    /// <summary>
    /// Stateless: every method works only on its arguments and the SceneProperties passed in.
    /// </summary>
    public static class PABeamsetSolver3D
    {
        /// <summary>
        /// Shared convergence threshold; depending on the caller it is compared with an angle in
        /// radians, a scaled angle cost or a root-finder tolerance.
        /// </summary>
        public const double TOLERANCE = 1e-11;

        /// <summary>
        /// Key of the values that identify one beam solution; two keys are equal only when all five
        /// fields are exactly equal.
        /// </summary>
        public class FindProps
        {
            public double beamNum;
            public double refractedAngle;
            public string ProbeID = "";
            public FocusTypes focusType;
            public double FocusLength;

            /// <summary>
            /// Doubles are compared with exact equality, so keys built from angles computed in
            /// different ways may not match.
            /// </summary>
            public static bool Match(FindProps a, FindProps b)
            {
                if (a.beamNum != b.beamNum)
                    return false;
                if (a.refractedAngle != b.refractedAngle)
                    return false;
                if (a.ProbeID != b.ProbeID)
                    return false;
                if (a.focusType != b.focusType)
                    return false;
                if (a.FocusLength != b.FocusLength)
                    return false;
                return true;
            }

            /// <summary>
            /// Delegates to Match so that Equals and GetHashCode use the same five fields, which
            /// lets the class act as a dictionary key.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as FindProps;
                if (other == null)
                    return false;
                return Match(other, this);
            }

            /// <summary>
            /// The 17/23 multiply-and-add combines the five field hashes in order; unchecked lets
            /// the product wrap on overflow instead of throwing. ProbeID defaults to "" so its hash
            /// can be taken without setting it.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hash = 17;
                    hash = hash * 23 + beamNum.GetHashCode();
                    hash = hash * 23 + refractedAngle.GetHashCode();
                    hash = hash * 23 + ProbeID.GetHashCode();
                    hash = hash * 23 + focusType.GetHashCode();
                    hash = hash * 23 + FocusLength.GetHashCode();
                    return hash;
                }
            }
        }

        /// <summary>
        /// Converts azimuth th (around Z from +X) and polar angle ph (from +Z) to a unit vector;
        /// for example th = 0, ph = π/2 gives (1, 0, 0) and ph = 0 gives +Z whatever th is.
        /// </summary>
        static Vector3D ToXY(double th, double ph)
        {
            return new Vector3D()
            {
                X = Math.Cos(th) * Math.Sin(ph),
                Y = Math.Sin(th) * Math.Sin(ph),
                Z = Math.Cos(ph),
            };
        }

        /// <summary>
        /// Inverse of ToXY; it expects a unit vector, because Acos of a Z outside [-1, 1] gives
        /// NaN.
        /// </summary>
        static void ToSpherical(Vector3D v, out double th, out double ph)
        {
            th = Math.Atan2(v.Y, v.X);
            ph = Math.Acos(v.Z);
        }

        // cost: return cost of direction vector [x, y, z]
        // theta0, phi0: initial guess (radians)
        // tol: tolerance (cost)
        // maxIter: stop after this many iterations
        static Tuple<double, double, double> FindAngle2(Func<Vector3D, double> cost, double theta0, double phi0, out bool converged, double tol = 0.01, double maxIter = 5000)
        {
            // The cost takes either spherical angles (third argument zero) or a Cartesian X, Y, Z
            // (third argument nonzero), so the same finite-difference code below can differentiate
            // in either coordinate system.
            Func<double, double, double, double> kindaCost = (p1, p2, p3) =>
            {
                if (p3 != 0)
                {
                    var ps = new Vector3D(p1, p2) { Z = p3 };
                    return cost(ps);
                }

                var p = ToXY(p1, p2);
                return cost(p);
            };

            converged = false;
            var lastCost = double.MaxValue;
            var epsTheta = 0.00001; // step size
            var epsPhi = 0.00001; // step size

            // Step multiplier for the Newton step; shrunk by 0.8 after each rejected step and
            // reset to 1 after an accepted one.
            var scale = 1.0;
            Vector<double> solution = new DenseVector(2) { [0] = theta0, [1] = phi0 }; // initial guess for minimum


            // Counts rejected steps; every 201 rejections the search switches between
            // differentiating in spherical angles and in the direction's X and Y.
            int stuck = 0;
            bool xyBad = false;

            var rdn = new Random(Environment.TickCount);




            Action handleStuck = () =>
            {
                stuck++;
                if (stuck > 200)
                {
                    xyBad = !xyBad;
                    stuck = 0;
                }
            };

            // Identity matrix; ten times it is added to the Hessian so the system stays invertible
            // and the step is damped where the curvature is small or negative.
            var I = new DenseMatrix(2);
            I[0, 0] = 1; I[0, 1] = 0;
            I[1, 0] = 0; I[1, 1] = 1;

            int numXy = 0;
            int numSph = 0;

            // The start is checked first because a NaN cost means the initial direction does not
            // trace into the piece.
            var cost0 = kindaCost(solution[0], solution[1], 0);
            if (double.IsNaN(cost0))
            {
                // restart!
                // guess new solution
                var theta_min = 0.01;
                var theta_max = 2 * Math.PI - theta_min;

                var phi_min = 0.01;
                var phi_max = Math.PI - phi_min;
                var thetaCount = 50;
                var phiCount = 25;
                double ns = double.NaN;
                var t1Final = 0.0;
                var t2Final = 0.0;
                // Grid search of 50 azimuths by 25 polar angles, stopping at the first direction
                // with a non-NaN cost; the 0.01 margins keep away from the poles and the azimuth
                // wrap-around.
                for (var thetaCountI = 0; thetaCountI < thetaCount && double.IsNaN(ns); thetaCountI++)
                {
                    t1Final = (theta_max - theta_min) / thetaCount * thetaCountI + theta_min;
                    for (var phiCountI = 0; phiCountI < phiCount && double.IsNaN(ns); phiCountI++)
                    {
                        t2Final = (phi_max - phi_min) / phiCount * phiCountI + phi_min;
                        ns = kindaCost(t1Final, t2Final, 0);
                    }
                }

                // No grid point traces into the piece, so all three results are NaN and converged
                // stays false.
                if (double.IsNaN(ns))
                    return new Tuple<double, double, double>(double.NaN, double.NaN, double.NaN);

                solution[0] = t1Final;
                solution[1] = t2Final;
            }

            // Each iteration proposes one candidate and keeps it only if its spherical cost is
            // finite and lower than the last accepted cost.
            for (int i = 0; i < maxIter; i++)
            {
                // Every fifth iteration uses a random difference step below 0.001 (a product of
                // three uniforms skews it toward small values) to avoid fixed sampling artifacts;
                // other iterations use 1e-5.
                if (i % 5 == 0)
                {
                    epsTheta = 0.001 * rdn.NextDouble() * rdn.NextDouble() * rdn.NextDouble();
                    epsPhi = 0.001 * rdn.NextDouble() * rdn.NextDouble() * rdn.NextDouble();
                }
                else
                {
                    epsTheta = 0.00001;
                    epsPhi = 0.00001;
                }

                var H = new DenseMatrix(2);
                // multi-variate central differences

                //
                // [dtt, dtp]
                // [dpt, dpp]
                //

                var thet = solution[0];
                var phi = solution[1];
                var ro = 0.0;

                // In the Cartesian mode the derivatives are taken in the direction's X and Y with
                // Z held fixed, which avoids the singular behaviour of the angles near the poles.
                if (xyBad)
                {
                    var direction = ToXY(thet, phi);
                    thet = direction.X;
                    phi = direction.Y;
                    ro = direction.Z;
                }


                // Central first differences, each with O(eps²) error.
                var dt = (kindaCost(thet + epsTheta, phi, ro) - kindaCost(thet - epsTheta, phi, ro)) / (2 * epsTheta);
                var dp = (kindaCost(thet, phi + epsPhi, ro) - kindaCost(thet, phi - epsPhi, ro)) / (2 * epsPhi);

                // Second differences for the diagonal and a four-point mixed difference for the
                // off-diagonal term of the Hessian.
                var dtt = (kindaCost(thet + epsTheta, phi, ro) - 2 * kindaCost(thet, phi, ro) + kindaCost(thet - epsTheta, phi, ro)) / (epsTheta * epsTheta);
                var dpp = (kindaCost(thet, phi + epsPhi, ro) - 2 * kindaCost(thet, phi, ro) + kindaCost(thet, phi - epsPhi, ro)) / (epsPhi * epsPhi);
                var dtp = (
                    kindaCost(thet + epsTheta, phi + epsPhi, ro)
                    - kindaCost(thet + epsTheta, phi - epsPhi, ro)
                    - kindaCost(thet - epsTheta, phi + epsPhi, ro)
                    + kindaCost(thet - epsTheta, phi - epsPhi, ro)
                    ) / (4 * epsTheta * epsPhi);

                H[0, 0] = dtt;
                H[0, 1] = dtp;
                H[1, 0] = dtp; // 2nd deriv commute
                H[1, 1] = dpp;

                H += I * 10;

                var h = new DenseVector(2);
                h[0] = dt;
                h[1] = dp;

                // apply step
                var Hinv = H.Inverse();
                // Newton step (H + 10I)⁻¹·gradient; a singular or ill-conditioned inverse shows up
                // as NaN or infinity and is rejected below.
                Vector<double> ndelta = Hinv * h;

                Vector<double> nx;
                // Even iterations discard the Newton step and try a random perturbation of up to
                // ±0.5 radians, mostly much smaller, which lets the search leave flat regions and
                // local minima.
                if (i % 2 == 0)
                {
                    ndelta[0] = (rdn.NextDouble() - 0.5) * rdn.NextDouble() * rdn.NextDouble() * rdn.NextDouble();
                    ndelta[1] = (rdn.NextDouble() - 0.5) * rdn.NextDouble() * rdn.NextDouble() * rdn.NextDouble();

                    nx = solution - ndelta;
                }
                else if (xyBad)
                {
                    // In Cartesian mode the step moves the direction's X and Y, the result is
                    // renormalised to unit length and converted back to angles, so the stored
                    // solution is always spherical.
                    var direction = ToXY(solution[0], solution[1]);
                    direction.X -= scale * ndelta[0];
                    direction.Y -= scale * ndelta[1];
                    direction.Normalize();

                    ToSpherical(direction, out double th, out double ph);
                    nx = new DenseVector(2)
                    {
                        [0] = th,
                        [1] = ph,
                    };
                }
                else
                {
                    // Spherical mode subtracts the scaled Newton step directly from (theta, phi).
                    nx = solution - scale * ndelta;
                }



                // A non-finite step counts as a failure: the scale shrinks and the stuck counter
                // advances.
                if (IsNaNorInf(nx[0]) || IsNaNorInf(nx[1]))
                {
                    scale *= 0.8;
                    handleStuck();
                    continue;
                }
                // Candidates are always scored as spherical angles; lastCost starts at
                // double.MaxValue, so the first finite candidate is accepted.
                var c1 = kindaCost(nx[0], nx[1], 0);
                if (IsNaNorInf(c1) || c1 >= lastCost)
                {
                    scale *= 0.8;
                    handleStuck();
                    continue;
                }



                // After a successful step the full Newton step is tried again.
                scale = 1;


                // Convergence is judged only on the cost falling below tol, not on the step size.
                if (c1 < tol)
                {
                    converged = true;
                    return Tuple.Create(nx[0], nx[1], c1);
                }

                if (xyBad)
                    numXy++;
                else
                    numSph++;

                lastCost = c1;
                solution = nx;
            }


            // Out of iterations: the last accepted point and its cost are returned with converged
            // still false.
            var cost1 = kindaCost(solution[0], solution[1], 0);
            return Tuple.Create(solution[0], solution[1], cost1);
        }

        static bool IsNaNorInf(double v)
        {
            return double.IsInfinity(v) || double.IsNaN(v);
        }

        static bool IsFinite(double v)
        {
            return !(double.IsInfinity(v) || double.IsNaN(v));
        }


        /// <summary>
        /// Finds the element direction whose refracted ray matches the direction of
        /// pathToMatch[2]'s incoming ray, starting from pathToMatch[1]'s incoming direction;
        /// returns InvalidRay when no search converges.
        /// </summary>
        public static ImmutableRay3D CalculateBeamVector3D_Parallel_FirstRefraction(PABeamsetConfig beamset, TransducerPositionIndex pos, BeamNodePath3D pathToMatch, IPATransducerFace3D transducerFace3D, IEnumerable<IRayTraceable> pieceOrWedgeBottom, Vector3D guess0 = null)
        {
            // Needs at least three nodes because nodes 1 and 2 are read.
            if (pathToMatch.Count < 3)
                throw new ArgumentException();

            var elementRay = transducerFace3D.GetElementRay(pos.Axis1Index, pos.Axis2Index);
            var rayToMatch = pathToMatch[2].Incoming.StartRay;

            // Trying the reference path's own incident direction first avoids any search when it
            // already refracts to within TOLERANCE radians of the target.
            var firstCalcedRay = CalcPieceRay(beamset, new ImmutableRay3D(elementRay.Point, pathToMatch[1].Incoming.StartRay.Direction), transducerFace3D, pieceOrWedgeBottom);
            var angleToAdjust = Math.Abs(Vector3D.AngleBetween(firstCalcedRay.Direction, rayToMatch.Direction));
            if (angleToAdjust < TOLERANCE)
            {
                return new ImmutableRay3D(elementRay.Point, pathToMatch[1].Incoming.StartRay.Direction);
            }

            // When every node shares one Y coordinate the path lies in a plane of constant Y, and
            // a one-dimensional rotation search is used instead of the two-angle search.
            var allZAreTheSame = pathToMatch.All(nd => nd.Point.Y == pathToMatch[0].Point.Y);
            if (allZAreTheSame)
            {
                return CalculateBeamVector3D_Parallel_FirstRefractionZXPlane(beamset, pos, pathToMatch, transducerFace3D, pieceOrWedgeBottom, guess0);
            }


            guess0 = guess0 ?? elementRay.Direction;
            Func<Vector3D, double> cost = (v) =>
            {
                var resRay = CalcPieceRay(beamset, new ImmutableRay3D(elementRay.Point, v), transducerFace3D, pieceOrWedgeBottom);
                // The angle is scaled by 100, so convergence with tol = TOLERANCE needs an angle
                // below 1e-13 radians.
                return Vector3D.AngleBetween(resRay.Direction, rayToMatch.Direction) * 100;
            };

            var spherical = (Vector3D)guess0;
            var theta = Math.Atan2(spherical.Y, spherical.X);
            var phi = Math.Acos(spherical.Z);

            // Up to 20 runs of 500 iterations, each restarting from the previous run's end point
            // with fresh random steps; the first converged run wins.
            for (int i = 0; i < 20; i++)
            {
                var final = FindAngle2(cost, theta, phi, out bool res, TOLERANCE, 500);
                theta = final.Item1;
                phi = final.Item2;

                var mv = ToXY(theta, phi);
                if (res)
                    return new ImmutableRay3D(elementRay.Point, mv);
            }

            return ImmutableRay3D.InvalidRay;
        }

        /// <summary>
        /// One-dimensional search over a tilt of the element ray about the global Y axis, used when
        /// the reference path has constant Y.
        /// </summary>
        public static ImmutableRay3D CalculateBeamVector3D_Parallel_FirstRefractionZXPlane(PABeamsetConfig beamset, TransducerPositionIndex pos, BeamNodePath3D pathToMatch, IPATransducerFace3D transducerFace3D, IEnumerable<IRayTraceable> pieceOrWedgeBottom, Vector3D guess0 = null)
        {
            var elementRay = transducerFace3D.GetElementRay(pos.Axis1Index, pos.Axis2Index);

            // Coordinate system transform from global to probe space
            // Only works for 180 aligned.
            guess0 = guess0 ?? elementRay.Direction;

            var rayToMatch = pathToMatch[2].Incoming.StartRay;

            // Cost of a tilt offset: the angle between the refracted ray and the target. An
            // infinite offset scores 360, and a miss scores 180 plus the offset's magnitude, so
            // misses always rank worse than hits and still steer the minimiser back toward zero
            // offset.
            Func<double, double> find_ray_xy = (angleOffset) =>
            {
                if (double.IsInfinity(angleOffset))
                    return 360;
                var theta = transducerFace3D.GetElementRayAngled(pos.Axis1Index, pos.Axis2Index, angleOffset);
                var res = CalcPieceRayResult(beamset, theta, transducerFace3D, pieceOrWedgeBottom);
                var ray0 = res.Item1;
                var ray1 = res.Item2;

                if (!ray1.IsValid)
                    return Math.Abs(angleOffset) + 180;

                var dot = Math.Abs(Vector3D.AngleBetween(ray1.Direction, rayToMatch.Direction));
                return dot;
            };

            // The offset is searched in [-89.9, 89.9] and accepted only if the residual angle is
            // at most 0.05 degrees.
            if (bfgsTest(find_ray_xy, 0, 30, -89.9, 89.9, TOLERANCE, 1000, out double _roth))
            {
                // The found offset is treated as degrees and converted to radians for the rotation
                // about the global Y axis.
                return new ImmutableRay3D(elementRay.Point, elementRay.Direction.Transformed(new Rotation(-Angles.Radians(_roth), Vector3D.AxisY)));
            }

            return ImmutableRay3D.InvalidRay;
        }

        /// <summary>
        /// Calculate the beam vector of an element for the given refracted angle.
        /// </summary>
        /// <param name="scene">Scene props container.</param>
        /// <param name="beamNum">Which beam</param>
        /// <param name="refractedAngle">What angle</param>
        /// <returns></returns>
        public static ImmutableRay3D CalculateBeamVector3D(SceneProperties scene, double beamNum, double refractedAngle)
        {
            // beamNum is 1-based here; the face's element index is 0-based.
            var elementRay = scene.TXFace.GetElementRay(beamNum - 1);
            var centerPlane = scene.CenterPlane;
            var tray = scene.PieceOrWedgeBottom.ToArray();

            // An element lying on the center plane fires within that plane, which allows simpler
            // solutions.
            if (Math.Abs(elementRay.Point.DistanceTo(centerPlane)) < TOLERANCE)
            {
                var iray = tray.OfType<IRayTraceableFace>().SelectMany(bot => bot.IntersectWith(centerPlane)).ToArray();
                // If the bottoms cut the center plane in exactly one straight segment, the
                // direction is built geometrically; otherwise a one-dimensional search is done in
                // the plane.
                if (iray.Length == 1 && iray[0].IsLinear(0, out var seg))
                    return CalculateBeamVector3D_StraightDown(scene, refractedAngle, elementRay, seg);

                return CalculateBeamVector3D_StraightDownInPlane(beamNum - 1, scene, refractedAngle, elementRay);
            }

            // check fast flat bottoms
            if (scene.PieceOrWedgeBottom.Count == 1 && scene.PieceOrWedgeBottom[0] is FastFlatMeshWrapperFace ffmwf)
            {
                var calced = CalculateBeamVector3D_FastFlatBottom(scene, beamNum, refractedAngle, elementRay);
                if (calced != null)
                    return calced;
            }

            // Unfocused beams and single-row arrays first try the one-dimensional natural roof
            // angle root search.
            if (scene.Beamset.FocusType == FocusTypes.None || scene.IsDLA)
            {
                if (CalculateBeamVector3DAtNaturalRoofAngle(scene, beamNum, refractedAngle, out var _res))
                {
                    return _res;
                }
            }

            // The general two-dimensional minimisation is the last resort and may return
            // InvalidRay.
            var ray = CalculateBeamVector3D_DMA(scene, beamNum, refractedAngle);
            return ray;
        }

        /// <summary>
        /// Solves the focus law on a single flat bottom by parameterising the aimed point as an
        /// offset (x, y) on the bottom plane from the foot of the perpendicular dropped from the
        /// element; returns null when the geometry is degenerate or no solver succeeds.
        /// </summary>
        public static ImmutableRay3D CalculateBeamVector3D_FastFlatBottom(SceneProperties scene, double beamNum, double refractedAngle, ImmutableRay3D elementRay)
        {
            Vector3D xhat;
            Vector3D yhat;

            var flatFace = (scene.PieceOrWedgeBottom.First() as FastFlatMeshWrapperFace);
            var probePoints = scene.TXFaceFrontCenter;
            var probe = scene.Probe;
            var plane = scene.CenterPlane;

            // z1Base is the foot of the perpendicular from the element onto the bottom plane, the
            // point hit when x = y = 0.
            var z1Base = flatFace.Plane.ClosestPointOnPlane(elementRay.Point);

            // Bottom-plane normal oriented from the element toward the plane.
            var yDir = flatFace.PlaneVec.ReversedIfOppositeDirection((z1Base - elementRay.Point).ToVector()).Normalized();
            // Exact test: a normal parallel to the center plane normal makes the cross product
            // used for yhat degenerate.
            if (Math.Abs(yDir.Dot(plane.Equation.Normalized())) == 1)
            {
                // If the front side of the probe is in the Y axis going in the wrong direction, then it will be backwards.
                return null;
            }

            // xhat runs along the line where the bottom and center planes meet, so it lies in the
            // bottom plane; yhat is perpendicular to it and to the normal, also in the bottom
            // plane, and points toward the center plane.
            var topBotIsect = flatFace.Plane.IntersectPlane(plane).ReversedIfOppositeDirection(probePoints.AxisX);
            var yHelpPoint = plane.ClosestPointOnPlane(elementRay.Point);
            var yHelpVector = (yHelpPoint - elementRay.Point).ToVector();
            xhat = topBotIsect.Direction.Normalized().ReversedIfOppositeDirection(probePoints.AxisZ);
            yhat = Vector3D.Cross(xhat, yDir).ReversedIfOppositeDirection(yHelpVector).Normalized();

            var Z1 = yDir.Normalized();
            // Z1 essentially is happening when x = 0 here.
            Func<double, double, ImmutableRay3D> calcRay = (x, y) =>
            {
                // Direction from the element to z1Base + x·xhat + y·yhat, a point on the bottom
                // plane.
                var oX = (xhat * x + yhat * y) + (z1Base - elementRay.Point).ToVector();
                var ret = new ImmutableRay3D(elementRay.Point, oX);

                return ret;
            };


            // targetX is the element's height above the bottom and targetY its distance from the
            // center plane; both are passed to the Fermat solvers.
            var targetX = elementRay.Point.DistanceTo(z1Base);
            var targetY = Math.Abs(plane.DistanceTo(elementRay.Point));

            // If the natural roof angle search fails here, no other branch is tried and null is
            // returned.
            if (scene.Beamset.FocusType == FocusTypes.None || scene.IsDLA)
            {
                if (CalculateBeamVector3DAtNaturalRoofAngle(scene, beamNum, refractedAngle, out var _res))
                {
                    return _res;
                }
            }
            else if (scene.Beamset.FocusType == FocusTypes.Depth)
            {
                // For depth focusing the lateral reach is tan(refracted angle) times the focus
                // depth, e.g. 45° with a depth of 20 gives 20.
                var widTan = Math.Tan(MathUtils.Angles.Radians(refractedAngle)) * scene.Beamset.FocusLength;
                if (FermatSolvers.DLADMA_Depth(targetX, scene.Beamset.FocusLength, widTan, targetY, scene.Beamset.Probe.Velocity, scene.Beamset.PieceVelocity, out var x, out var y))
                    return calcRay(x, y);
            }
            else if (scene.Beamset.FocusType == FocusTypes.Projection)
            {
                // For projection focusing the focus distance is extended by the element's offset
                // from the front center along xhat.
                var backRG = probePoints.Origin - elementRay.Point;
                var aRG = backRG.ToVector().ProjectTo(xhat);
                var widx = scene.Beamset.FocusLength + Math.Abs(aRG.Length);

                if (FermatSolvers.DLADMA_Proj(targetX, refractedAngle, widx, targetY, scene.Beamset.Probe.Velocity, scene.Beamset.PieceVelocity, out var x, out var y))
                    return calcRay(x, y);
            }
            else if (scene.Beamset.FocusType == FocusTypes.HalfPath)
            {
                if (FermatSolvers.DLADMA_HalfPath(targetX, refractedAngle, scene.Beamset.FocusLength, targetY, scene.Beamset.Probe.Velocity, scene.Beamset.PieceVelocity, out var x, out var y))
                    return calcRay(x, y);
            }



            // Unhandled focus type or no solver success; the caller falls through to the next
            // method.
            return null;
        }

        /// <summary>
        /// Builds the direction for an element on the center plane whose bottom trace there is a
        /// straight segment: start from the perpendicular onto that segment's line and rotate it
        /// within the plane containing the perpendicular and the segment.
        /// </summary>
        public static ImmutableRay3D CalculateBeamVector3D_StraightDown(SceneProperties scene, double refractedAngle, ImmutableRay3D elementRay, devDept.Geometry.Segment3D baseLine)
        {
            var elemRayDir = scene.TXFaceFrontCenter.AxisX;
            var alpha = new devDept.Eyeshot.Entities.Line(baseLine);
            // The segment is extended to an infinite line so the perpendicular foot can lie beyond
            // its ends.
            var aray = new ImmutableRay3D(baseLine.P0, baseLine.P1);
            var pt = aray.ClosestPointTo(elementRay.Point);
            var nray = new ImmutableRay3D(elementRay.Point, pt);

            // flip the beam shoot direction, if we need to shoot the other way
            var beamShootDirection = ((elemRayDir.Dot(aray.Direction)) < 0) ? -1 : 1;
            // Rotating about the normal of the plane spanned by the perpendicular and the segment
            // keeps the rotated ray in that plane.
            var cprod = devDept.Geometry.Vector3D.Cross(nray.Direction, aray.Direction);
            // The rotation is the angle AlphaAngleRadians returns for the refracted angle, negated
            // when the probe's X axis points against the segment direction.
            var resultingAngle = beamShootDirection * scene.Beamset.AlphaAngleRadians(MathUtils.Angles.Radians(refractedAngle));
            var rot = new devDept.Geometry.Rotation(resultingAngle, cprod);
            var ele0 = new ImmutableRay3D(elementRay.Point, nray.Direction.Transformed(rot));

            return ele0;
        }


        /// <summary>
        /// guess0 and guess1 are not read; only the domain bounds limit the search. Success means
        /// the function value at the minimum, an angle in radians for the callers here, is at most
        /// 0.05 degrees.
        /// </summary>
        public static bool bfgsTest(Func<double, double> f, double guess0, double guess1, double domstart, double domend, double tol, int maxiter, out double angle)
        {
            angle = FindMinimum.OfScalarFunctionConstrained(f, domstart, domend, tol, maxiter);
            var r_cost = f(angle);

            // 0.05 degrees is about 0.000873 radians.
            if (r_cost <= Angles.Radians(0.05))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// One-dimensional search for an element on the center plane when its bottom trace is not a
        /// single straight segment; beamIndex is already 0-based.
        /// </summary>
        public static ImmutableRay3D CalculateBeamVector3D_StraightDownInPlane(double beamIndex, SceneProperties scene, double refractedAngle, ImmutableRay3D elementRay)
        {
            // The target is set locally at each hit point, so curved bottoms are handled.
            double desiredAngleRad = MathUtils.Angles.Radians(refractedAngle);

            Func<double, double> find_ray_xy = (angleOffset) =>
            {
                if (double.IsInfinity(angleOffset))
                    return 360;
                var theta = scene.TXFace.GetElementRayAngled(beamIndex, angleOffset);
                var res = CalcPieceRayResult(scene.BeamsetConfig, theta, scene.TXFace, scene.PieceOrWedgeBottom);
                var ray0 = res.Item1;
                var ray1 = res.Item2;

                if (!ray1.IsValid)
                    return Math.Abs(angleOffset) + 180;

                // Target direction: the surface normal at the hit, oriented along the refracted
                // ray, then rotated by the refracted angle about the center plane's Z axis through
                // the hit point.
                var vr0 = ray0.NormalRay.Direction.ReversedIfOppositeDirection(ray1.Direction);
                var v = vr0.Transformed(new Rotation(-desiredAngleRad, scene.CenterPlane.AxisZ, ray0.NormalRay.Point));

                var dot = Math.Abs(Vector3D.AngleBetween(ray1.Direction, v));
                return dot;
            };

            // GetElementRayAngled takes the offset directly, so unlike the ZX-plane variant no
            // rotation is built here.
            if (bfgsTest(find_ray_xy, 0, 30, -89.9, 89.9, TOLERANCE, 1000, out double _roth))
                return scene.TXFace.GetElementRayAngled(beamIndex, _roth);

            return ImmutableRay3D.InvalidRay;
        }

        /// <summary>
        /// Two-dimensional minimisation of the focus-law cost over the element direction's
        /// spherical angles, refined by Nelder–Mead; returns InvalidRay if neither stage reaches an
        /// acceptable cost.
        /// </summary>
        public static ImmutableRay3D CalculateBeamVector3D_DMA(SceneProperties scene, double beamNum, double refractedAngle, Vector3D guess0 = null)
        {
            var elementRay = scene.TXFace.GetElementRay(beamNum - 1);
            guess0 = guess0 ?? elementRay.Direction;

            // GetCost throws NotSupportedException for an unknown focus type before any search
            // starts.
            var cost = GetCost(scene, elementRay.Point, refractedAngle);

            var spherical = (Vector3D)guess0;
            var theta = Math.Atan2(spherical.Y, spherical.X);
            var phi = Math.Acos(spherical.Z);
            // The Newton-style search runs first; its end point seeds the Nelder–Mead simplex.
            var res = FindAngle2(cost, theta, phi, out bool converged, tol: 0.000001d, maxIter: 2000);
            theta = res.Item1;
            phi = res.Item2;

            var pts = new List<(double, double)>();

            var final = ToXY(theta, phi);
            var minFinalCost = cost(final);

            double areYouSerious;
            


            // Nelder–Mead needs no derivatives, so it can improve on the finite-difference search
            // where the cost is noisy.
            var problem = new Accord.Math.Optimization.NonlinearObjectiveFunction(2, (tp) =>
            {
                return cost(ToXY(tp[0], tp[1]));
            });
            var solver = new Accord.Math.Optimization.NelderMead(problem);
            solver.Convergence.MaximumEvaluations = 1000;
            solver.Convergence.AbsoluteFunctionTolerance = TOLERANCE;
            var ok = solver.Minimize(new[] { theta, phi });
            var gy = ToXY(solver.Solution[0], solver.Solution[1]);
            var sc = cost(gy);
            // The Nelder–Mead result replaces the first result only if it scores lower.
            if (sc < minFinalCost)
            {
                minFinalCost = sc;
                theta = solver.Solution[0];
                phi = solver.Solution[1];
                final = gy;
            }


            // Acceptance bound for a non-converged search, in the cost's own units of squared
            // distance plus ten times the squared angle error.
            areYouSerious = 0.005;

            // A converged first stage is accepted whatever the refinement found.
            if (converged || minFinalCost < areYouSerious)
                return new ImmutableRay3D(elementRay.Point, final);
                
            return ImmutableRay3D.InvalidRay;
        }

        /// <summary>
        /// Builds the cost of an element direction: the refracted ray is taken into probe space,
        /// where the beam should head toward -Z, and scored by its signed angle error in the XZ
        /// plane plus a focus term chosen by the focus type.
        /// </summary>
        private static Func<Vector3D, double> GetCost(SceneProperties scene, Point3D beamOrigin, double refractedAngle)
        {
            Func<ImmutableRay3D, double> calcDst;

            // working in probe space, we look for a ray that goes in the -Z direction.
            var negZ = Vector3D.AxisZ.Reversed();
            var angleRad = MathUtils.Angles.Radians(refractedAngle);
            var worldInverse = scene.ProbeTransformInverse;
            // The center plane is moved into probe space so the focus planes below can be stated
            // in probe coordinates.
            var centerPlane = scene.CenterPlane.Transformed(worldInverse);

            switch (scene.Beamset.FocusType)
            {
                case FocusTypes.Projection:
                    {
                        // Projection: focus points lie on the line where the plane x = FocusLength
                        // meets the center plane, and the term is the skew-line distance from the
                        // refracted ray to that line.
                        var isectPlane = new Plane(new Point3D(scene.Beamset.FocusLength, 0, 0), Vector3D.AxisX);
                        var isectLine = centerPlane.IntersectPlane(isectPlane);
                        calcDst = pr => isectLine.DistanceBetweenSkewLines(pr);
                    }
                    break;

                case FocusTypes.Depth:
                    {
                        // Depth: same as projection, using the plane z = -FocusLength.
                        var isectPlane = new Plane(new Point3D(0, 0, -scene.Beamset.FocusLength), Vector3D.AxisZ);
                        var isectLine = centerPlane.IntersectPlane(isectPlane);
                        calcDst = pr => isectLine.DistanceBetweenSkewLines(pr);
                    }
                    break;

                case FocusTypes.HalfPath:
                    // Half path: the point FocusLength along the refracted ray from its hit point
                    // should lie on the center plane.
                    calcDst = pr =>
                    {
                        var modPt = pr.PointAtDistance(scene.Beamset.FocusLength);
                        return Math.Abs(modPt.DistanceTo(centerPlane));
                    };
                    break;

                case FocusTypes.None:
                    {
                        // Unfocused: no focus point exists, so the focus term is replaced by an
                        // angle that keeps the beam close to the element's normal across the
                        // array.
                        var elementRay = new ImmutableRay3D(beamOrigin, scene.TXFace.GetNormal(beamOrigin))
                            .Transformed(worldInverse);
                        var txFacePartial = scene.TXFaceElement0CoordinateFrame.Transformed(worldInverse);
                        // Plane through the element spanned by element 0's Y and Z axes;
                        // projecting onto it drops the candidate's component along that frame's X
                        // axis.
                        var beamPlanePerp = new Plane(elementRay.Point, txFacePartial.AxisY, txFacePartial.AxisZ);
                        var zRayForAngle = new ImmutableRay3D(elementRay.Point, new Vector3D(0, elementRay.Direction.Y, elementRay.Direction.Z));

                        return v =>
                        {
                            var pr = CalcPieceRay(scene.BeamsetConfig, new ImmutableRay3D(beamOrigin, v), scene.TXFace, scene.PieceOrWedgeBottom);
                            pr = pr.Transformed(worldInverse);
                            var rpProject = new Vector3D(pr.Direction.X, 0, pr.Direction.Z);
                            rpProject.Normalize();



                            var angZ = Math.Abs(Vector3D.AngleBetween(negZ, rpProject));
                            if (pr.Direction.X < 0)
                                angZ *= -1;
                            var angCostZ = angZ - angleRad;


                            var yZ0 = new ImmutableRay3D(beamOrigin, v).Transformed(worldInverse);

                            // cc is the angle between the element normal and the candidate
                            // direction once its frame-X component is removed, i.e. how far the
                            // beam leans sideways.
                            var ptc = beamPlanePerp.PointAt(beamPlanePerp.Project(yZ0.PointAtDistance(1)));
                            var rayC = new Vector3D(elementRay.Point, ptc).Normalized();
                            var cc = Math.Abs(Vector3D.AngleBetween(rayC, elementRay.Direction));
                            var cost = cc;

                            // Same form as the focused cost below, with cc in place of the focus
                            // distance.
                            return cc * cc + angCostZ * angCostZ * 10;
                        };
                    }
                default:
                    throw new NotSupportedException("FocusType=" + scene.Beamset.FocusType);
            }

            // Common cost: squared focus distance plus ten times the squared angle error.
            return v =>
            {
                var pr = CalcPieceRay(scene.BeamsetConfig, new ImmutableRay3D(beamOrigin, v), scene.TXFace, scene.PieceOrWedgeBottom);
                pr = pr.Transformed(worldInverse);
                // Y is dropped so only the angle in the probe's XZ plane is measured.
                var rpProject = new Vector3D(pr.Direction.X, 0, pr.Direction.Z);
                rpProject.Normalize();



                // Signed angle from -Z, positive toward +X: e.g. a refracted direction (0.5, 0.2,
                // -0.866) projects to about (0.5, 0, -0.866), 30° or 0.524 radians, so
                // refractedAngle = 30 makes the angle term zero.
                var angZ = Math.Abs(Vector3D.AngleBetween(negZ, rpProject));
                if (pr.Direction.X < 0)
                    angZ *= -1;

                var iray = calcDst(pr);

                var angCostZ = angZ - angleRad;
                return iray * iray + angCostZ * angCostZ * 10;
            };
        }

        /// <summary>
        /// Traces one element ray into the piece: intersects all bottom surfaces, keeps the hit
        /// nearest the ray origin, and refracts there; returns (null, InvalidRay) when nothing is
        /// hit.
        /// </summary>
        static (RayIntersectResult, ImmutableRay3D) CalcPieceRayResult(PABeamsetConfig beamset, ImmutableRay3D trRay, IPATransducerFace3D transducerFace3D, IEnumerable<IRayTraceable> pieceOrWedgeBottom)
        {
            var probe3D = transducerFace3D.Transducer3D.Probe3D;

            var iprs = pieceOrWedgeBottom.SelectMany(bottom => bottom.RayIntersect_NormalRays(trRay)).ToArray();
            if (iprs.Length == 0)
                return (null, ImmutableRay3D.InvalidRay);

            var ipr = iprs.Length == 1 ? iprs[0] : iprs.MinBy(n => n.NormalRay.Point.DistanceTo(trRay.Point)).First();
            // Refraction uses the beamset's probe and piece velocities and the surface normal at
            // the hit.
            var resultingDirection = RayTracer3D.CalcRefraction(trRay.Direction, ipr.NormalRay.Direction, beamset.ProbeVelocity, beamset.PieceVelocity);
            var resultRay = new ImmutableRay3D(ipr.NormalRay.Point, resultingDirection);
            return (ipr, resultRay);
        }

        /// <summary>
        /// Refracted ray only, for callers that do not need the hit's surface normal.
        /// </summary>
        static ImmutableRay3D CalcPieceRay(PABeamsetConfig beamset, ImmutableRay3D trRay, IPATransducerFace3D transducerFace3D, IEnumerable<IRayTraceable> pieceOrWedgeBottom)
        {
            return CalcPieceRayResult(beamset, trRay, transducerFace3D, pieceOrWedgeBottom).Item2;
        }










        /// <summary>
        /// Yields dyadic fractions of (0, 1) level by level without repeats: 1/2; 1/4, 3/4; 1/8,
        /// 3/8, 5/8, 7/8; and so on, 2^maxDepth − 1 values in total (4095 for the default 12).
        /// </summary>
        public static IEnumerable<double> ContinuallyHalve(int maxDepth = 12)
        {
            var n = 2;
            for (int d = 1; d <= maxDepth; d++)
            {
                for (int i = 1; i < n; i += 2)
                    yield return (double)i / n;
                n *= 2;
            }
        }


        /// <summary>
        /// Looks for a sign change of f in [min, max]: first the coarsest dyadic sample with a
        /// non-NaN value, then probes halfway toward each bound. Returns true with a bracket, or
        /// with luckyfind set when the first sample is exactly zero; false if nothing usable is
        /// found.
        /// </summary>
        public static bool FindBounds(Func<double, double> f, double min, double max, int maxIter, out Tuple<double, double> between, out double? luckyfind)
        {
            luckyfind = null;
            between = null;
            double cspot = double.NaN, cachedY = double.NaN;

            // Sampling coarse-to-fine finds a defined point even when f is NaN over most of the
            // interval.
            foreach (var d in ContinuallyHalve(12))
            {
                var nIndex = (max - min) * d + min;
                var nn = f(nIndex);
                if (!double.IsNaN(nn))
                {
                    cspot = nIndex;
                    cachedY = nn;
                    break;
                }
            }

            if (double.IsNaN(cspot))
                return false;
            if (cachedY == 0)
            {
                luckyfind = cspot;
                return true;
            }

            // Each iteration probes between min and cspot, then between cspot and max; cspot moves
            // to any probe with a smaller magnitude of the same sign. For example f(0) = 0.3 and
            // f(-10) = 0.1 move cspot to -10, then f(-15) = -0.05 gives the bracket (-15, -10).
            for (int i = 0; i < maxIter; i++)
            {
                var nL = (min + cspot) / 2;
                var yL = f(nL);
                if (!double.IsNaN(yL))
                {
                    // Opposite signs across cspot bracket a root for Brent's method.
                    if (yL * cachedY < 0)
                    {
                        between = new Tuple<double, double>(Math.Min(nL, cspot), Math.Max(nL, cspot));
                        return true;
                    }
                    else if (yL != 0)
                    {
                        if (Math.Abs(yL) < Math.Abs(cachedY))
                        {
                            cspot = nL;
                            cachedY = yL;
                        }
                    }
                }
                else
                {
                    // A NaN probe pulls the lower bound in, so later probes stay in the defined
                    // region.
                    min = nL;
                }

                var nU = (max + cspot) / 2;
                var yU = f(nU);
                if (!double.IsNaN(yU))
                {
                    if (yU * cachedY < 0)
                    {
                        between = new Tuple<double, double>(Math.Min(nU, cspot), Math.Max(nU, cspot));
                        return true;
                    }
                    else if (yU != 0)
                    {
                        if (Math.Abs(yU) < Math.Abs(cachedY))
                        {
                            cspot = nU;
                            cachedY = yU;
                        }
                    }
                }
                else
                {
                    max = nU;
                }
            }

            return false;
        }

        /// <summary>
        /// Solves for the scalar a such that the direction elementRay.Direction + a·(element-0
        /// frame X axis) refracts at the requested signed angle in the probe's XZ plane, using a
        /// bracket search then Brent's method.
        /// </summary>
        static bool SolveBeamVector3dAtNaturalRoofAngle(SceneProperties scene, ImmutableRay3D elementRay, double refractedAngle, Plane beamPlane, out ImmutableRay3D resultRay)
        {
            resultRay = ImmutableRay3D.InvalidRay;
            var txFace = scene.TXFaceFrontCenter;
            var elemRayDir = scene.TXFaceElement0CoordinateFrame.AxisX;
            var negZ = Vector3D.AxisZ.Reversed();
            var angleRad = MathUtils.Angles.Radians(refractedAngle);

            Func<double, double> calcErr = (a) =>
            {
                // Sweeping a tilts the beam along the element-0 X axis only.
                var or = new ImmutableRay3D(elementRay.Point, elementRay.Direction + (a * elemRayDir));
                var rw = CalcPieceRay(scene.BeamsetConfig, or, scene.TXFace, scene.PieceOrWedgeBottom);
                var ir = rw.Transformed(scene.ProbeTransformInverse); // system space

                // A NaN direction marks a ray that did not refract into the piece; FindBounds
                // skips NaN values.
                if (double.IsNaN(ir.Direction.X))
                    return double.NaN;
                var rpProject = new Vector3D(ir.Direction.X, 0, ir.Direction.Z);
                rpProject.Normalize();

                var angZ = Math.Abs(Vector3D.AngleBetween(negZ, rpProject));
                if (ir.Direction.X < 0)
                    angZ *= -1;
                var angCostZ = angZ - angleRad;


                return angCostZ;
            };

            const double tol = TOLERANCE;
            const int maxIter = 1000;

            double? luckyguess = null;

            // A narrow range is tried first, then a wide one with more iterations.
            if (!FindBounds(calcErr, -20, 20, 100, out var between, out luckyguess))
                if (!FindBounds(calcErr, -1000, 1000, 200, out between, out luckyguess))
                    return false;

            // The bracket search already hit an exact zero, so no root finding is needed.
            if (luckyguess.HasValue)
            {
                resultRay = new ImmutableRay3D(elementRay.Point, elementRay.Direction + (luckyguess.Value * elemRayDir));
                return true;
            }

            // Brent's method needs f to change sign over the bracket, which FindBounds guarantees
            // when it returns a bracket.
            if (!Brent.TryFindRoot(calcErr, between.Item1, between.Item2, tol, maxIter, out var a))
                return false;

            if (double.IsNaN(a))
                return false;

            resultRay = new ImmutableRay3D(elementRay.Point, elementRay.Direction + (a * elemRayDir));
            return true;
        }

        /// <summary>
        /// Natural roof angle method for unfocused or single-row beams; false when the beamset
        /// gives no incident angle (NaN) or no root is found.
        /// </summary>
        public static bool CalculateBeamVector3DAtNaturalRoofAngle(SceneProperties scene, double beamNum, double refractedAngle, out ImmutableRay3D resultRay)
        {
            resultRay = null;
            var computeReflection = false;
            var beamAngle = scene.Beamset.AlphaAngle(refractedAngle);

            if (double.IsNaN(beamAngle))
                return false;

            var beamAngleRad = MathUtils.Angles.Radians(beamAngle);
            var elementRay = scene.TXFace.GetElementRay(beamNum - 1);

            var elemRayDir = scene.TXFaceElement0CoordinateFrame.AxisX;

            var txFace = scene.TXFaceFrontCenter;
            var beamPlane = new Plane(elementRay.Point, elementRay.Direction, elemRayDir);

            return SolveBeamVector3dAtNaturalRoofAngle(scene, elementRay, refractedAngle, beamPlane, out resultRay);
        }

        /// <summary>
        /// Per-scene inputs gathered once so the repeated cost evaluations do not recompute
        /// transforms and frames.
        /// </summary>
        public class SceneProperties
        {
            public PABeamset Beamset;
            public PABeamsetConfig BeamsetConfig;
            public IProbe3D Probe;
            public IPATransducerFace3D TXFace;
            public devDept.Geometry.Transformation ProbeTransform;
            public devDept.Geometry.Transformation ProbeTransformInverse;
            public Plane CenterPlane;
            public CoordinateFrame TXFaceFrontCenter;
            public CoordinateFrame TXFaceElement0CoordinateFrame;
            public List<IRayTraceable> PieceOrWedgeBottom;

            /// <summary>
            /// A face with one element along axis 2 is a single-row array.
            /// </summary>
            public bool IsDLA => TXFace.Axis2NumElements == 1;

            /// <summary>
            /// The beamset config, probe transforms and frames are computed here; later changes to
            /// the probe are not seen.
            /// </summary>
            public SceneProperties(PABeamset beamset, IPATransducerFace3D txFace, IEnumerable<IRayTraceable> pieceOrWedgeBottom)
            {
                BeamsetConfig = beamset.GetConfig();
                Beamset = beamset;
                TXFace = txFace;
                Probe = txFace.Transducer3D.Probe3D;
                ProbeTransform = Probe.WorldTransform;
                ProbeTransformInverse = ProbeTransform.Inverse();
                CenterPlane = Probe.CenterPlane;
                TXFaceFrontCenter = Probe.GetFrontCenterCoordinates(txFace);
                TXFaceElement0CoordinateFrame = txFace.Element0CoordinateFrame;
                // The bottoms are copied into a list so cost functions can enumerate them many
                // times without re-running a lazy source.
                PieceOrWedgeBottom = pieceOrWedgeBottom.ToList();
            }
        }


    }

}
