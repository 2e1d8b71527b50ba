/*
 * Traces a sound beam through a scene of ray-traceable geometry and builds a tree of segments.
 * TraceRay picks the starting medium, creates a zero-length root node and hands off to
 * TraceRayInternal. TraceRayInternal finds the next hit with PerformRayTrace, wraps it in a node,
 * and recurses into each reflected or refracted compression or shear branch that the beam options
 * allow. GetNextTraceParamsBuilder chooses the geometry and velocity each branch travels in and
 * computes its direction with CalcRefraction or CalcReflection. The tolerances are static and
 * shared by every trace.
 */
using MiraRa._3D.RayTracing;
using MathNet.Numerics.LinearAlgebra;
using MathUtils;
using MoreLinq;
using MoreLinq.Experimental;
using NDTLib;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using System.Collections.Immutable;
using System.Windows.Forms;
using SYTAREX.UI;
using MiraRa.Controls;









using static MoreLinq.Extensions.ForEachExtension;


namespace MiraRa._3D.RayTracing
{
    public class RayTracer3D
    {
        public static List<esgGraphic> DebugGraphics = new List<esgGraphic>();
        /// <summary>
        /// Small step past a point, used to sample which volume lies just ahead; at 1e-4 it is well
        /// under the 0.01 and 0.5 start-distance cutoffs in PerformRayTrace.
        /// </summary>
        public static readonly double REFRACT_NUDGE = 0.0001d;
        /// <summary>
        /// Distance a ray is extended by when PerformRayTrace finds no hit, giving an infinite beam
        /// a finite path.
        /// </summary>
        public static readonly double INFINITE_LING_LENGTH = 1000;
        /// <summary>
        /// Hits within this distance beyond the nearest hit count as simultaneous, so
        /// RaytracePriority picks among them.
        /// </summary>
        public static readonly double INTERSECTION_TOL = 0.001;

        /// <summary>
        /// Vector form of Snell's law using the velocity ratio r = v2/v1, with scalarC the cosine
        /// of incidence when the normal faces against the ray. Example: incoming (0,0,-1), normal
        /// (0,0,1) gives scalarC = 1 and a square root of 1, so the result is r(0,0,-1) +
        /// (r−1)(0,0,1) = (0,0,-1), straight through.
        /// </summary>
        public static Vector3D CalcRefraction(Vector3D incoming, devDept.Geometry.Vector3D faceNormal, double v1, double v2)
        {
            var r = v2 / v1;
            var scalarC = -Vector3D.Dot(faceNormal, incoming);
            // Past the critical angle the expression under the square root is negative, and
            // Math.Sqrt then returns NaN components.
            return r * incoming + (r * scalarC - Math.Sqrt(1 - r * r * (1 - scalarC * scalarC))) * faceNormal;
        }

        public static Vector3D CalcReflection(Vector3D incoming, devDept.Geometry.Vector3D faceNormal, double v1, double v2)
        {
            // Same velocity on both sides gives a mirror reflection, e.g. incoming (1,0,-1)/√2 off
            // normal (0,0,1) gives (1,0,1)/√2.
            if (v1 == v2)
            {
                return incoming - 2.0 * Vector3D.Dot(incoming, faceNormal) * faceNormal;
            }
            else
            {
                // For a mode change, the ray is refracted with the new velocity, then its normal
                // component is flipped by mirroring across the face plane, so the reflected angle
                // follows the velocity ratio.
                var refract = CalcRefraction(incoming, faceNormal, v1, v2);
                var m = new Mirror(new Plane(faceNormal));
                refract.TransformBy(m);
                return refract;
            }
        }

        /// <summary>
        /// Mirroring CalcReflection's result back across the face plane undoes its mirror step, so
        /// for unequal velocities this returns the same vector as CalcRefraction, and for equal
        /// velocities the incoming direction.
        /// </summary>
        public static Vector3D CalcRefraction2(Vector3D incoming, devDept.Geometry.Vector3D faceNormal, double v1, double v2)
        {
            var refract = CalcReflection(incoming, faceNormal, v1, v2);
            var m = new Mirror(new Plane(faceNormal));
            refract.TransformBy(m);
            return refract;
        }

        public static Vector3D CalcReflection2(Vector3D incoming, devDept.Geometry.Vector3D faceNormal, double v1, double v2)
        {
            var norm = MathUtils.DevDeptStuff.Normalized(faceNormal);
            // The normal is turned to point the same way as the incoming ray, so phi lies between
            // 0 and π/2.
            if (norm * incoming < 0)
                norm.Negate();
            double phi = Vector3D.AngleBetween(MathUtils.DevDeptStuff.Normalized(incoming), norm);
            // At normal incidence the ray goes straight back.
            if (phi == 0)
                return MathUtils.DevDeptStuff.Reversed(incoming);

            // The Snell angle on the other side, from sin(phi)·v2/v1; a product above 1 makes
            // Math.Asin return NaN.
            var old_phi = Math.Asin(Math.Sin(phi) * v2 / v1);
            var e = Vector3D.Cross(incoming, norm);
            // Rotates about the axis perpendicular to the plane of incidence; the extra π turns
            // the aligned normal back toward the incoming side.
            var rot = new Rotation(old_phi + Math.PI, e);
            norm.TransformBy(rot);
            return norm;
        }

        /// <summary>
        /// Builds the beam tree. The root node's Incoming is a zero-length path at the ray origin
        /// that carries the source normal, so child segments can read its end normal ray.
        /// </summary>
        public static BeamTree3D TraceRay(UTBeam3DBase beam)
        {
            Point3D testPoint;
            IRayTraceable travelGeometry = beam.InitialTravelGeometry;

            // With no given medium, the highest-priority non-ambient geometry containing a point
            // just ahead of the origin is used.
            if (travelGeometry == null)
            {
                testPoint = beam.Ray.PointAtDistance(REFRACT_NUDGE);
                travelGeometry =
                    beam.Scene.Geometry.Where(g => g != beam.Scene.AmbientVolume && g.ContainsPoint(testPoint))
                        .MaxByOrDefault(g => g.RaytracePriority);
                if (travelGeometry == null)
                {
                    travelGeometry = beam.Scene.AmbientVolume
                        ; //we cannot guarantee that the attached material is volumetric, so we will add the ambient volume as a catch-all for this case.
                }
                var vx = travelGeometry.GetMaterial(beam.Ray.Point).RayTraceMaterial;
                var velocity = beam.SoundMode == SoundModes.Compression
                    ? vx.VelocityLong
                    : vx.VelocityShear;
                // A material with zero velocity for this mode cannot carry the ray, so the ambient
                // volume carries it instead.
                if (velocity == 0)
                {
                    travelGeometry = beam.Scene.AmbientVolume;
                }
            }

            BeamNode3D rootNode = new BeamNode3D()
            {
                Parent = null,
                Incoming = new RayTraceResult(beam.SourceNormal.ToVector3D(),
                    false,
                    null,
                    null,
                    SoundModes.None,
                    new ConstantTravelPath(beam.Ray.Point, beam.Ray.Point, 0),
                    new ImmutableRay3D(beam.Ray.Point, MathUtils.DevDeptStuff.Reversed(beam.Ray.Direction)),
                    null)
            };


            BeamTree3D beamTree = new BeamTree3D()
            {
                Beam = beam,
                RootNode = rootNode
            };

            rootNode.Tree = beamTree;
            var ndtMaterial = travelGeometry.GetMaterial(beam.Ray.Point).RayTraceMaterial;
            var startVelocity = beam.SoundMode == SoundModes.Compression
                ? ndtMaterial.VelocityLong
                : ndtMaterial.VelocityShear;

            // The first segment is a refraction with a skip count of 1, and its geometry stack
            // holds only the starting medium.
            var refractParams = new RayTraceParameters(beam,
                beamTree,
                rootNode,
                beam.Ray,
                rootNode.Incoming.EndNormalRay,
                beam.SoundMode,
                ReflectRefract.Refract,
                1,
                travelGeometry,
                new List<IRayTraceable>() { travelGeometry },
                startVelocity,
                null);

            // The options hook can replace the parameters before tracing starts.
            var builder = beam?.Options?.ModifyRayTraceParameters;
            if (builder != null)
                refractParams = builder.Invoke(refractParams);

            // Any sound mode other than Compression, None included, fills the shear refraction
            // slot.
            if (beam.SoundMode == SoundModes.Compression)
            {
                rootNode.RefractCompress = TraceRayInternal(refractParams, true);
            }
            else
            {
                rootNode.RefractShear = TraceRayInternal(refractParams, true);
            }

            return beamTree;
        }


        /// <summary>
        /// Returns null, creating no node, when the skip limit is passed, the ray is invalid, or an
        /// infinite ray is not allowed. Otherwise it recurses depth-first into the branches the
        /// options accept. The skip limit and ShouldBeamRayTraceContinue are the only limits on
        /// recursion depth.
        /// </summary>
        public static BeamNode3D TraceRayInternal(RayTraceParameters pm, bool setChild, bool ignoreSkips = false)
        {
            if (!ignoreSkips)
            {
                if (pm.Skip > pm.Beam.Skips + 1)
                    return null;
            } //default to +1 because that is how skips traditionally worked.

            // Override options, when given, decide which geometry is usable and whether infinite
            // beams are allowed.
            var options = pm.OverrideOptions ?? pm.Beam.Options;
            var geometry = pm.Beam.Scene.Geometry;
            geometry = options.GetUsableGeometry(pm).ToImmutableArray();
            RayTraceResult hitResult = PerformRayTrace
            (pm.Ray,
             pm.SourceFaceNormalRay,
             pm.SoundMode,
             pm.StartVelocity,
             geometry,
             pm.TravelGeometry);

            if (hitResult == null)
                return null;


            // A null intersect geometry means PerformRayTrace found no hit and returned an
            // extended infinite segment.
            if (hitResult.IntersectGeometry == null)
            {
                if (!options.AllowInfiniteBeams)
                {
                    return null;

                }

                if (!options.AllowRefractOutOfPiece)
                {
                    // An infinite ray is dropped when the parent segment ended on an inward-facing
                    // surface.
                    if (pm.ParentNode?.Incoming?.RayIntersectResult?.NormalDirection == SurfaceNormalDirection.Inward)
                        return null;
                }
            }


            BeamNode3D beamNode = new BeamNode3D()
            {
                Tree = pm.BeamTree,
                Parameters = pm,
                Parent = pm.ParentNode,
                Incoming = hitResult,
            };

            // Attaching before recursion makes this node the parent that the children's parameters
            // point to.
            if (setChild)
            {
                beamNode.Parent.SetChild(beamNode);
            }

            // The branch checks below ask the beam's own options rather than the override options,
            // in the order reflect compression, reflect shear, refract compression, refract shear.
            var mkParams = GetNextTraceParamsBuilder(beamNode, pm, options);
            if (pm.Beam.Options.ShouldBeamRayTraceContinue(pm,
                    hitResult,
                    ReflectRefract.Reflect,
                    SoundModes.Compression,
                    hitResult.IntersectGeometry)
                && beamNode.ReflectCompress == null)
            {
                TraceRayInternal(mkParams(ReflectRefract.Reflect, SoundModes.Compression), true);
            }

            if (pm.Beam.Options.ShouldBeamRayTraceContinue(pm,
                    hitResult,
                    ReflectRefract.Reflect,
                    SoundModes.Shear,
                    hitResult.IntersectGeometry)
                && beamNode.ReflectShear == null)
            {
                TraceRayInternal(mkParams(ReflectRefract.Reflect, SoundModes.Shear), true);
            }

            if (pm.Beam.Options.ShouldBeamRayTraceContinue(pm,
                    hitResult,
                    ReflectRefract.Refract,
                    SoundModes.Compression,
                    hitResult.IntersectGeometry)
                && beamNode.RefractCompress == null)
            {
                TraceRayInternal(mkParams(ReflectRefract.Refract, SoundModes.Compression), true);
            }

            if (pm.Beam.Options.ShouldBeamRayTraceContinue(pm,
                    hitResult,
                    ReflectRefract.Refract,
                    SoundModes.Shear,
                    hitResult.IntersectGeometry)
                && beamNode.RefractShear == null)
            {
                TraceRayInternal(mkParams(ReflectRefract.Refract, SoundModes.Shear), true);
            }

            return beamNode;
        }


        /// <summary>
        /// Decides once, for a hit node, which geometry the reflected and refracted rays travel in.
        /// It returns a closure that builds the parameters for any pair of reflect or refract and
        /// sound mode.
        /// </summary>
        public static Func<ReflectRefract, SoundModes, RayTraceParameters> GetNextTraceParamsBuilder(BeamNode3D nd,
            RayTraceParameters pm,
            RayTraceOptions overrideOptions = null)
        {
            var useMin = true;
            var res = nd.Incoming;
            var hitGeom = res.IntersectGeometry;
            // A point just past the hit, along the incoming direction, used to find the volumes
            // the ray would enter.
            var nudgePointAfter = res.Point + pm.Ray.Direction * REFRACT_NUDGE;
            IRayTraceable nextRefractGeometry = res.TravelGeometry;

            // Lazy, so the containment scan over the whole scene runs only if a branch below needs
            // it.
            var nextRefractGeometries = new Lazy<HashSet<IRayTraceable>>(() => { return new HashSet<IRayTraceable>(pm.Beam.Scene.Geometry.Where(g => g.HasVolume && g.ContainsPoint(nudgePointAfter))); });
            

            // An outward-facing hit normal means the ray is entering the hit geometry.
            if (nd.Incoming.RayIntersectResult?.NormalDirection == SurfaceNormalDirection.Outward)
            {
                nextRefractGeometry = hitGeom;
            }

            else if (nd.Incoming.RayIntersectResult?.NormalDirection == SurfaceNormalDirection.Inward &&
                     nextRefractGeometries.Value.Any())
                {
                // Leaving through an inward-facing surface, the ray refracts into the
                // highest-priority volume just past the hit.
                nextRefractGeometry = nextRefractGeometries.Value.MaxBy(g => g.RaytracePriority).First();
            }
            else if (hitGeom == null)
            {
                // A null hit geometry means the segment was infinite, so refraction continues in
                // the ambient volume.
                nextRefractGeometry = pm.Beam.Scene.AmbientVolume;
            }
            else if (hitGeom != res.TravelGeometry && (useMin || !hitGeom.HasVolume ||
                                                       nextRefractGeometries.Value.Contains(hitGeom)))
            {
                // Because useMin is true, this branch is taken whenever the hit geometry differs
                // from the current medium.
                nextRefractGeometry = hitGeom;
            }
            else
            {
                // The ray hit the geometry it is already inside, so it refracts into the best
                // other volume past the hit, or the ambient volume if there is none.
                var array = nextRefractGeometries.Value.Where(g => g != hitGeom).ToArray();
                if (array.Any())
                {
                    nextRefractGeometry = array.MaxBy(g=>g.RaytracePriority).First();
                }
                else
                {
                    nextRefractGeometry = pm.Beam.Scene.AmbientVolume;
                }
            }


            // Reflected rays stay in the medium the incoming segment travelled through.
            var reflectTravelGeomety = res.TravelGeometry;

            if (overrideOptions?.ForceReflectTravelGeometry != null)
            {
                reflectTravelGeomety = overrideOptions.ForceReflectTravelGeometry;
            }

            if (overrideOptions?.ForceRefractTravelGeometry != null)
            {
                nextRefractGeometry = overrideOptions.ForceRefractTravelGeometry;
            }

            // The forced geometries take part in this choice.
            Func<ReflectRefract, IRayTraceable> nextGeom = (reflectRefract) =>
                reflectRefract == ReflectRefract.Refract ? nextRefractGeometry : reflectTravelGeomety;

            return (reflectRefract, soundMode) =>
            {
                var geom = nextGeom(reflectRefract);

                var ndtMaterial = geom.GetMaterial(res.Point).RayTraceMaterial;
                //Warning... I added the reflect/refract velocities assuming that these would be the materials on either side...
                //However it could be that the material on the outside does not represent what the material is on the other side of the geometry surface..
                //In that situtation they should be set in the constructor to represent that...

                var v = soundMode == SoundModes.Compression ? ndtMaterial.VelocityLong : ndtMaterial.VelocityShear;
                // A zero velocity for the chosen mode is replaced with the scene default
                // material's velocity, so the ray still travels.
                if (v == 0)
                    v = soundMode == SoundModes.Compression
                        ? pm.Beam.Scene.DefaultMaterial.RayTraceMaterial.VelocityLong
                        : pm.Beam.Scene.DefaultMaterial.RayTraceMaterial.VelocityShear;
                // The incoming velocity is the end velocity of the hit segment, so the velocity
                // ratio is the outgoing velocity over the incoming one.
                var v_dx = reflectRefract == ReflectRefract.Refract
                    ? CalcRefraction(res.EndVector, res.EndNormal, res.EndVelocity, v)
                    : CalcReflection(res.EndVector, res.EndNormal, res.EndVelocity, v);

                var newParams = pm.Next(nd,
                    new ImmutableRay3D(res.Point, v_dx),
                    soundMode,
                    reflectRefract,
                    geom,
                    v,
                    overrideOptions);

                // The stack for a refracted ray is rebuilt: the ambient volume, then the
                // refraction geometry if that is a different geometry.
                if (reflectRefract == ReflectRefract.Refract)
                {
                    newParams.GeometryStack = new List<IRayTraceable>();
                    if (!newParams.GeometryStack.Any())
                    {
                        newParams.GeometryStack.Add(newParams.Beam.Scene.AmbientVolume);
                    }

                    if (newParams.GeometryStack.Last() != nextRefractGeometry)
                    {
                        newParams.GeometryStack.Add(nextRefractGeometry);
                    }
                }

                // The override options' hook, not the beam's, may rewrite each branch's
                // parameters.
                var builder = overrideOptions?.ModifyRayTraceParameters;
                if (builder != null)
                    return builder.Invoke(newParams);

                return newParams;
            };
        }

        /// <summary>
        /// Finds the nearest acceptable hit of the ray among all geometry and returns it as a
        /// straight constant-velocity segment. If nothing is hit, it returns an infinite segment.
        /// It returns null for an invalid ray.
        /// </summary>
        public static RayTraceResult PerformRayTrace(ImmutableRay3D ray,
            ImmutableRay3D sourceNormalRay,
            SoundModes soundMode,
            double velocity,
            ImmutableArray<IRayTraceable> allGeometry,
            IRayTraceable travelGeometry)
        {
            if (!ray.IsValid)
            {
                return null;
            }

            Dictionary<IRayTraceable, List<RayIntersectResult>> dict =
                new Dictionary<IRayTraceable, List<RayIntersectResult>>();
            var nudge = 0.01;
            var tel = .5;
            foreach (var geom in allGeometry)
            {
                var intersections = geom.RayIntersect_NormalRays(ray).ToList();
                var src = ray.Point;

                // Hits on the current medium must be over 0.5 from the origin and others over
                // 0.01; e.g. a hit 0.3 away is dropped on the travel geometry but kept on any
                // other.
                var minDst = (geom == travelGeometry)
                    ? tel
                    : nudge; //if self destructs, or is too close, skip it

                // Hits whose normal has zero length are dropped too, because their normal cannot
                // be normalized.
                dict[geom] = intersections
                    .Where(v => v.NormalRay.Direction.LengthSquared > 0 && v.NormalRay.Point.DistanceTo(src) > minDst).ToList();
            }

            //deconstruct the enumeration
            var allIntersections = dict.SelectMany(kv => kv.Value, (Geom, NormRay) => new { geom = Geom.Key, NormRay })
                .ToArray();

            Func<IRayTraceable, IEnumerable<IRayTraceable>> geomsThatCanOverride = (hitGeom) =>
            {
                return allGeometry.Where(g => g.HasVolume && g.RaytracePriority > hitGeom.RaytracePriority);
            };

            // A hit on a volume is hidden when it lies inside a higher-priority volume; hits on
            // geometry without volume always stay.
            var iset = allIntersections.Where(hit =>
            {
                   if (!hit.geom.HasVolume)
                        return true;

                    foreach(var g in geomsThatCanOverride(hit.geom).ToArray())
                    {
                        if(g.ContainsPoint(hit.NormRay.NormalRay.Point))
                            return false;
                    }

                return true;
            }).ToArray();




            // No hit remains, so the ray is extended by INFINITE_LING_LENGTH, with the end normal
            // facing back along the ray.
            if (!iset.Any())
            {
                var finiteRay = ray.AddedDistance(INFINITE_LING_LENGTH);
                return new RayTraceResult(MathUtils.DevDeptStuff.Reversed(finiteRay.Direction),
                    true,
                    null,
                    travelGeometry,
                    soundMode,
                    new ConstantTravelPath(ray.Point, finiteRay.Point, velocity),
                    sourceNormalRay,
                    null);
            }

            var vals = iset.ToDictionary(v => v, v => v.NormRay.NormalRay.Point.DistanceTo(ray.Point));
            // Example: hits at 10.0 (priority 1), 10.0005 (priority 3) and 12 (priority 5) give a
            // cutoff of 10.001. The first two qualify, and the priority 3 hit wins despite being
            // farther.
            var maxDst = vals.Values.Min() + INTERSECTION_TOL;

            var winners = vals.Where(kv => kv.Value <= maxDst).ToList();
            var highestPriority = winners.Max(c => c.Key.geom.RaytracePriority);
            var best = winners.Where(c => c.Key.geom.RaytracePriority == highestPriority).ToList().MinBy(c => c.Value).First()
                .Key;


            var endGeom = best.geom;
            var endNormal = best.NormRay.NormalRay.Direction;
            // Constant velocity from the ray origin to the chosen hit, in the medium the ray
            // started in.
            var startPath = new ConstantTravelPath(ray.Point, best.NormRay.NormalRay.Point, velocity);

            return new RayTraceResult(endNormal, false, endGeom, travelGeometry, soundMode, startPath, sourceNormalRay, best.NormRay);

        }



    }



}
