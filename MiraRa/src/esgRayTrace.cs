/*
 * Traces 2D sound beams through a scene of geometry and records each branch in a BeamTree.
 * ProjectRay stores the scene in _layerScene and finds the medium around the start point. It then
 * either hands the ray to a black box or calls TraceRay. TraceRay recursively finds the nearest
 * hit, builds a node and spawns shear and compression reflection and refraction children until
 * absorption, a miss or the reflection limit stops it. A stack of geometries, copied for each
 * refraction branch, tracks the medium the ray is in. Hits come from
 * LocateClosestIntersectGeometry down to a per-shape FindIntersection, and Snell's law helpers set
 * each new direction.
 */
using devDept.Geometry;
using devDept.Graphics;
using MiraRa._3D.RayTracing;
using MiraRa.Utilities;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Prim = MathUtils.Geometry.Primitives;
using static MathUtils.Angles;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using MiraRa._3D;
using MoreLinq;
using SYTAREX.Services.Extensions;

namespace MiraRa
{
    public class esgRayTrace
    {
        /// <summary>
        /// Length of every traced beam segment. Hits are searched only along this distance, and a
        /// ray that hits nothing ends this far from its origin as an infinite node.
        /// </summary>
        public const int BEAM_LENGTH = 20000;

        /// <summary>
        /// Minimum distance from the beam start at which a hit counts, so a ray leaving a surface
        /// does not hit that same surface again at its own start point.
        /// </summary>
        private const double BUFFER = 0.0009765625;
        /// <summary>
        /// Hits whose distance from the beam start is within this of the nearest hit count as near
        /// hits. Two or more of them mark the intersection as shared, which changes how ModifyStack
        /// updates the medium stack.
        /// </summary>
        private const float THRESHOLD_INTERSECT = 0.03125f;

        /// <summary>
        /// Incidence limit, compared with BeamNode.AngleIntersect, below which a reflection may
        /// change wave mode. At this value or above, only the reflection that keeps the incoming
        /// mode is traced.
        /// </summary>
        private const double MAX_ANGLE_CONVERSION = 87;

        /// <summary>
        /// Trace settings read throughout: Z, tag exclusion, reflection limit, which modes to
        /// render and default velocities. ProjectRay replaces this with its clone before writing
        /// the reflection limit into it.
        /// </summary>
        public RayTrace2DOptions options = new RayTrace2DOptions();

        /// <summary>
        /// Medium the first ray starts in. ProjectRay fills it only while it is null, so once found
        /// it is reused by later ProjectRay calls on this instance and on memberwise clones made
        /// afterwards.
        /// </summary>
        public esgGraphic _initialGeometry;

        /// <summary>
        /// Scene searched by TraceRay and by the instance overloads of
        /// LocateClosestIntersectGeometry. It is only assigned in ProjectRay, so those calls depend
        /// on a ProjectRay having run first.
        /// </summary>
        public RayTraceScene2D _layerScene;

        public esgRayTrace()
        {
            
        }

        /// <summary>
        /// Builds a BeamTree rooted at Start and fills one refracted child of the root, either from
        /// a black box or from TraceRay at depth 1. Segments becomes the reflection limit. The
        /// first-skip angles replace the depth-1 refraction angle when non-zero. The parallel
        /// angles replace depth-2 reflection and depth-1 refraction angles when they differ from
        /// the sentinel 9999. waveMode None is treated as shear.
        /// </summary>
        public BeamTree ProjectRay(esgPoint Start, 
                                        double Angle, 
                                        double sourceTangentAngle,
                                        int Segments, 
                                        RayTraceScene2D Reflectors, 
                                        double firstSkipOverrideRefractionAngleShear = 0, 
                                        double firstSkipOverrideRefractionAngleCompression = 0, 
                                        double parallelAngleCompression = 9999, 
                                        double parallelAngleShear = 9999, 
                                        BeamCorrection correction = null,
                                        SoundModes waveMode = SoundModes.None,
                                        bool initialNodeRespectsSoundMode = false)
        {
            //create two points that we will conver into a vertical line segment so we can visualize the intersect position
            var startLinePt = Start.Project(10, sourceTangentAngle);
            // The two points lie 10 units either side of Start along sourceTangentAngle, giving a
            // 20-unit line. It becomes the root's IntersectRefLine, and TraceRay copies it into
            // the first child's StartIntersectRefLine.
            var endLinePt = Start.Project(-10, sourceTangentAngle);

            // Takes the clone before the next line writes the reflection limit, so the limit is
            // written into the cloned options object.
            options = options.Clone();

            //modifications based on parameters
            options._intMaxReflections = Segments;
            // Must be stored before DetermineInitialGeometry runs, because that lookup goes
            // through the instance overload that searches _layerScene.
            _layerScene = Reflectors;

            // Medium stack: its top is the geometry the ray currently travels through. Refraction
            // pushes, pops or replaces entries via ModifyStack.
            var infiniteGeometrySafeguard = new Stack<esgGraphic>();


            // When no medium was set, the first geometry hit along the ray, starting from one unit
            // behind Start, is taken as the medium the ray starts inside.
            if (_initialGeometry == null) _initialGeometry = DetermineInitialGeometry(Start, Angle);

            // If no geometry is found the stack stays empty, and TraceRay starts with no current
            // geometry.
            if(_initialGeometry != null) infiniteGeometrySafeguard.Push(_initialGeometry);

            // A start medium that provides a black box for this correction gets the first chance
            // to trace the ray internally.
            if(_initialGeometry is IRayTrackBlackBoxProvider blackBoxer && blackBoxer.UseBlackBox(correction))
            {
                var blackBox = blackBoxer.GetBlackBox();
                
                var initialNodeLocal = new BeamTree(Start);
                initialNodeLocal.RootNode.IntersectRefLine = new esgLine(startLinePt, endLinePt);

                initialNodeLocal.CorrectionUsed = correction;

                // The black box path traces compression whatever waveMode was passed in. waveMode
                // stays Compression if the black box declines, so the ordinary path below then
                // also starts a compression ray.
                waveMode = SoundModes.Compression;
                initialNodeLocal.RootNode.Velocity = (float)blackBox.GetVelocityAtPoint(Start, SoundModes.Compression);

                // Only a true result ends here, with the black box node as the root's compression
                // refraction. On false, this local tree is not returned and the ordinary path
                // below builds a new one.
                if (blackBox.TraceInternalRay(
                        out var nodeIntComp, this,
                        initialNodeLocal.RootNode, BeamNodeDescriptor.RefractComp, Angle, 1,
                        infiniteGeometrySafeguard,
                        firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression,
                        initialNodeLocal.RootNode.Velocity, waveMode,
                        parallelAngleCompression, parallelAngleShear, correction) is true
                    )
                {
                    initialNodeLocal.RootNode.RefractCompressNode = nodeIntComp;
                    if (nodeIntComp != null) nodeIntComp.SoundMode = SoundModes.Compression;
                    // Sets the root point back to Start after the black box call, which was given
                    // this root node.
                    initialNodeLocal.RootNode.Point = Start;

                    return initialNodeLocal;
                }
            }

            var initialNode = new BeamTree(Start);
            initialNode.CorrectionUsed = correction;

            //save start line in the first node's class properties, so we can use it later in visualization
            if (waveMode == SoundModes.Shear || waveMode == SoundModes.None)
            {
                waveMode = SoundModes.Shear;
                if (_initialGeometry != null) initialNode.RootNode.Velocity = _initialGeometry.VelocityShear;
            }
            else
            {
                waveMode = SoundModes.Compression;
                if (_initialGeometry != null) initialNode.RootNode.Velocity = _initialGeometry.VelocityLong;
            }

            initialNode.RootNode.IntersectRefLine = new esgLine(startLinePt, endLinePt);

            // Only a shear start with initialNodeRespectsSoundMode set is described as a shear
            // refraction. Every other start, including a shear start without that flag, is
            // labelled a compression refraction while still travelling at the velocity and mode
            // chosen above. The & on two bools gives the same result as &&.
            BeamNodeDescriptor initNodeDescriptor = waveMode == SoundModes.Shear & initialNodeRespectsSoundMode ? BeamNodeDescriptor.RefractShear : BeamNodeDescriptor.RefractComp;

            var refractNode = TraceRay(
                initialNode.RootNode, initNodeDescriptor, 
                Angle, 1, infiniteGeometrySafeguard, 
                firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression,
                initialNode.RootNode.Velocity, waveMode, parallelAngleCompression, parallelAngleShear, correction);

            // The same condition as the descriptor choice decides which slot of the root receives
            // the child. The child's SoundMode is then overwritten to match that slot, so an
            // unflagged shear start ends up with SoundMode Compression.
            if (waveMode == SoundModes.Shear && initialNodeRespectsSoundMode)
            {
                initialNode.RootNode.RefractShearNode = refractNode;
                initialNode.RootNode.RefractShearNode.SoundMode = SoundModes.Shear;
            }
            else
            {
                initialNode.RootNode.RefractCompressNode = refractNode;
                initialNode.RootNode.RefractCompressNode.SoundMode = SoundModes.Compression;
            }
            

            return initialNode;
        }

        /// <summary>
        /// Traces one straight segment from Origin.Point at rayAngle, returns the node at its end
        /// and recursively attaches reflection and refraction children to it. depth counts segments
        /// from 1, and TravelVelocity and TravelSoundMode describe the incoming segment. A miss
        /// gives an infinite node, except after an Outward solid interaction, where it gives null.
        /// Reflection children share geometryStack, but each refraction branch works on its own
        /// copy.
        /// </summary>
        public BeamNode TraceRay(
            BeamNode Origin, BeamNodeDescriptor newNodeDescriptor, 
            double rayAngle, int depth, Stack<esgGraphic> geometryStack, 
            double firstSkipOverrideRefractionAngleShear, double firstSkipOverrideRefractionAngleCompression, 
            float TravelVelocity, SoundModes TravelSoundMode,
            double parallelAngleCompression = 9999, double parallelAngleShear = 9999, BeamCorrection correction = null)
        {
            // The correction's angle offset applies only to segments traced at depth 3.
            if (depth == 3 && correction != null)
                rayAngle += correction.Depth3AngleOffset;

            // Kept because rayAngle is reassigned below for each child, while the black box exit
            // velocity lookups need the angle that brought the ray to this hit.
            var originalProjectingAngle = rayAngle;

            esgLine IntersectLine = null;
            esgGraphic IntersectGeometry = null;
            esgPoint IntersectPoint = new esgPoint();
            esgLine IntersectRefLine = null;
            bool sharedIntersect = false;

            // The top of the medium stack is the geometry this segment travels through. An empty
            // stack gives null.
            var currentGeometry = geometryStack.Count > 0 ? geometryStack.Peek() : null;
            // Goes through the overload that takes an explicit scene and builds a BEAM_LENGTH beam
            // from Origin.Point. IntersectLine receives that beam segment and IntersectRefLine the
            // surface line at the hit, which is null on a miss. sharedIntersect says whether
            // another hit lay within THRESHOLD_INTERSECT, and solidObject gives the solid owning
            // the hit, if any.
            LocateClosestIntersectGeometry(options.Z, options.ExcludeGeometryTag, _layerScene,
                Origin.Point, rayAngle, out IntersectLine, out IntersectGeometry, out IntersectPoint, out IntersectRefLine, out sharedIntersect, out var solidObject, currentGeometry);

            // Classifies the hit against the solid's surface normal. A positive dot product with
            // the ray direction is recorded as Outward and a negative one as Inward; zero, or no
            // solid, leaves Unknown. For example, a ray heading along +x against a normal of (1,0)
            // gives a positive product and so Outward.
            var surfaceNormalDirection = SurfaceNormalDirection.Unknown;
            if (solidObject is not null)
            {
                var ray = new esgRay2D(Origin.Point, rayAngle);
                var dot = solidObject.SurfaceNormal(IntersectPoint).Direction.Dot(ray.Direction);
                if (dot > 0) surfaceNormalDirection = SurfaceNormalDirection.Outward;
                else if (dot < 0) surfaceNormalDirection = SurfaceNormalDirection.Inward;
            }

            // The forward point, just past the surface, is what the Outward case below tests for
            // containment to find the solid the ray enters.
            esgPoint NudgeForwardPoint = IntersectPoint.Project(RayTracer3D.REFRACT_NUDGE, rayAngle); // Nudge in ray direction
            esgPoint NudgeBackwardPoint = IntersectPoint.Project(-RayTracer3D.REFRACT_NUDGE, rayAngle); // Nudge in the opposite direction

            // No surface line means no hit within BEAM_LENGTH.
            if (IntersectRefLine == null)
            {
                // A ray that left a solid outward and then finds nothing is dropped entirely
                // rather than drawn to infinity.
                if (Origin?.SolidObjectRefractInteraction is (not null, SurfaceNormalDirection.Outward)) return null;
                // Otherwise the segment is drawn to BEAM_LENGTH and flagged infinite. It gets no
                // Length here; a reflecting parent fills that in after the call.
                var endPoint = Origin.Point.Project(BEAM_LENGTH, rayAngle);

                return new BeamNode(Origin, newNodeDescriptor, endPoint)
                {
                    Velocity = TravelVelocity,
                    StartPoint = Origin.Point,
                    StartIntersectRefLine = Origin.IntersectRefLine,
                    IsInfinite = true,
                    SoundMode = TravelSoundMode
                };
            }

            // A zero incoming velocity is replaced by the default shear velocity, whatever the
            // travel mode, before it divides the length below.
            if(TravelVelocity == 0) TravelVelocity = options.DefaultVelocityShear;

            // The node sits at the hit point and records the medium it crossed and the geometry
            // hit. For solids it also records the solid and the normal direction.
            var thisNode = new BeamNode(Origin, newNodeDescriptor, IntersectPoint);
            thisNode.Geometry = currentGeometry;
            if (solidObject is not null) thisNode.SolidObjectRefractInteraction = (solidObject, surfaceNormalDirection);
            thisNode.Reflector = IntersectGeometry;
            thisNode.Velocity = TravelVelocity;
            thisNode.StartPoint = Origin.Point;
            thisNode.StartIntersectRefLine = Origin.IntersectRefLine;
            thisNode.IntersectRefLine = IntersectRefLine;
            // Incidence is taken between the surface line and the straight segment from origin to
            // hit. It decides below whether a reflection may change wave mode.
            thisNode.AngleIntersect = IntersectRefLine.RelativeAngle(new esgLine(Origin.Point, IntersectPoint));
            thisNode.Length = Origin.Point.Distance(thisNode.Point);

            thisNode.SoundMode = TravelSoundMode;
            // Segments here are straight at constant speed, so start and end velocity and world
            // angle are equal. Travel time is length over velocity: 50 units at 5 units per time
            // unit gives 10.
            thisNode.IncomingBeamIsStraightLine = true;
            thisNode.IncomingBeamEndVelocity = TravelVelocity;
            thisNode.IncomingBeamStartVelocity = TravelVelocity;
            thisNode.IncomingBeamTravelTime = thisNode.Length / thisNode.Velocity;
            thisNode.IncomingBeamEndWorldAngle = rayAngle;
            thisNode.IncomingBeamStartWorldAngle = rayAngle;

            // Absorbing geometry ends the branch with no children.
            if (IntersectGeometry._AbsorbRay) return thisNode;
            
            // Nodes at depth Segments get no children. With Segments set to 1, only the first hit
            // node is returned, so a path built by this method alone holds at most Segments nodes
            // below the root.
            if (depth >= options._intMaxReflections) return thisNode;

            // The shear reflection uses the current medium's shear velocity, or the default shear
            // velocity when that medium's Velocity is zero. Snell's law from the incoming velocity
            // then gives the reflected direction.
            if (options.RenderShear)
            {
                //Shear Reflections
                var TravelShearVelocity = currentGeometry.VelocityShear;
                if (currentGeometry.Velocity == 0) TravelShearVelocity = options.DefaultVelocityShear;
                rayAngle = ReflectionAngle(IntersectLine, IntersectPoint, IntersectRefLine, TravelVelocity, TravelShearVelocity);
                // At depth 2, the parallel shear angle replaces the computed angle when it is not
                // the 9999 sentinel.
                if (depth == 2 && parallelAngleShear != 9999) rayAngle = parallelAngleShear;

                if (IntersectGeometry.Reflective)
                {
                    // With ForceRefraction on, the first hit produces no reflections at all;
                    // deeper hits reflect as usual.
                    if (!options.ForceRefraction || depth != 1)
                    {
                        // NaN means no converted angle exists, because Snell's ratio exceeded 1 or
                        // a velocity was zero. Otherwise a reflection is traced when incidence is
                        // below MAX_ANGLE_CONVERSION or the incoming wave is already shear.
                        // Near-grazing hits therefore reflect only without a mode change.
                        if (!double.IsNaN(rayAngle) && (thisNode.AngleIntersect < MAX_ANGLE_CONVERSION
                                    || TravelSoundMode == SoundModes.Shear))
                        {
                            // Reflect shearwave to shearwave
                            thisNode.ReflectShearNode = TraceRay(
                                thisNode, BeamNodeDescriptor.ReflectShear, 
                                rayAngle, depth + 1, 
                                geometryStack, 
                                firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression, 
                                TravelShearVelocity, SoundModes.Shear, 
                                parallelAngleCompression, parallelAngleShear, correction);

                            // Restates the child's length from this node and sets its velocity to
                            // the shear velocity. For a finite child the length matches what
                            // TraceRay computed; for an infinite one it is the BEAM_LENGTH
                            // distance.
                            if (thisNode.ReflectShearNode != null)
                            {
                                thisNode.ReflectShearNode.Length = thisNode.ReflectShearNode.Point.Distance(thisNode.Point);
                                thisNode.ReflectShearNode.Velocity = TravelShearVelocity;
                            }
                        }
                    }
                }
            }

            // Mirrors the shear branch with longitudinal velocities and the compression parallel
            // angle. rayAngle is simply overwritten, so its value from the shear branch is not
            // reused.
            if (options.RenderCompress)
            {
                //Longitudinal Reflections
                var TravelLongVelocity = currentGeometry.VelocityLong;
                if (currentGeometry.Velocity == 0) TravelLongVelocity = options.DefaultVelocityLong;

                rayAngle = ReflectionAngle(IntersectLine, IntersectPoint, IntersectRefLine, TravelVelocity, TravelLongVelocity);
                if (depth == 2 && parallelAngleCompression != 9999) rayAngle = parallelAngleCompression;

                if (IntersectGeometry.Reflective)
                {
                    if (!options.ForceRefraction || depth != 1)
                    {
                        // Here it is an incoming compression wave that may still reflect at
                        // near-grazing incidence.
                        if (!double.IsNaN(rayAngle) && (thisNode.AngleIntersect < MAX_ANGLE_CONVERSION
                                    || TravelSoundMode == SoundModes.Compression))
                        {
                            thisNode.ReflectCompressNode = TraceRay(thisNode, 
                                BeamNodeDescriptor.ReflectComp, rayAngle, depth + 1, 
                                geometryStack, 
                                firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression, 
                                TravelLongVelocity, SoundModes.Compression, 
                                parallelAngleCompression, parallelAngleShear, correction);

                            // Same restating of length and velocity for the compression child.
                            if (thisNode.ReflectCompressNode != null)
                            {
                                thisNode.ReflectCompressNode.Length = thisNode.ReflectCompressNode.Point.Distance(thisNode.Point);
                                thisNode.ReflectCompressNode.Velocity = TravelLongVelocity;
                            }
                        }
                    }
                }
            }
            // Refraction is traced at refractive surfaces, and also at the first hit of any
            // surface when ForceRefraction is on.
            if (IntersectGeometry.Refractive || (options.ForceRefraction && depth == 1))
            {
                var intersectedGeometry = IntersectGeometry;

                // The medium the ray was travelling in before crossing this surface.
                var oldGeometry = geometryStack.Peek();

                // Re-hitting the current medium while it is the only entry in the stack leaves no
                // enclosing medium to return to, so no refraction is traced.
                if (!intersectedGeometry.Equals(oldGeometry) || geometryStack.Count > 1)
                {
                    // Building a Stack from a Stack enumerates from the top and pushes in that
                    // order, so one copy reverses the entries and the second restores their order.
                    // The copy keeps this branch's medium changes out of the stack shared with the
                    // caller and the reflection children.
                    var newStack = new Stack<esgGraphic>(geometryStack);
                    newStack = new Stack<esgGraphic>(newStack);
                    ModifyStack(newStack, intersectedGeometry, oldGeometry, sharedIntersect);
                    // The top of the updated stack is the medium on the far side of the surface,
                    // unless a solid object overrides it below.
                    intersectedGeometry = newStack.Peek();

                    // For solid objects the stack top is overridden. An Inward hit enters the hit
                    // geometry itself. An Outward hit enters the highest-RayTracePriority solid
                    // containing the point just past the surface, or keeps the stack top if none
                    // does. The stack itself is not changed by this override.
                    if (surfaceNormalDirection == SurfaceNormalDirection.Inward) intersectedGeometry = IntersectGeometry;
                    else if(surfaceNormalDirection == SurfaceNormalDirection.Outward)
                        intersectedGeometry = _layerScene.SolidObjects
                            .Where(x => x.ContainsPoint(NudgeForwardPoint))
                            .MaxByOrDefault(x => x.RayTracePriority, null, null)?.UnderlyingEsg ?? intersectedGeometry;

                    // The incoming shear speed is the travel velocity, or a black box exit
                    // velocity when the old medium is a black box provider for this correction.
                    // The default shear velocity replaces both when the old medium's Velocity is
                    // zero.
                    if (options.RenderShear)
                    {
                        var TravelShearVelocity = TravelVelocity;
                        if (oldGeometry is IRayTrackBlackBoxProvider provider && provider.UseBlackBox(correction))
                            TravelShearVelocity = (float)provider.GetBlackBox().GetVelocityAtExitPoint(Origin.Point, originalProjectingAngle, TravelSoundMode);//must be the angle that brought us here, not the angle after it gets modified
                        if (oldGeometry.Velocity == 0) TravelShearVelocity = options.DefaultVelocityShear;

                        // A refract black box on the far side takes over the trace from here. It
                        // is handed Origin, this node, the copied stack and the angle from
                        // IntersectPoint.Angle(Origin.Point).
                        if(intersectedGeometry is IRayTraceRefractBlackBox blackBox)
                        {
                            var newStartAngle = IntersectPoint.Angle(Origin.Point);
                            thisNode.RefractShearNode = blackBox.TraceIncomingRay(this, Origin, BeamNodeDescriptor.RefractShear, thisNode, newStartAngle, depth + 1, newStack, firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression, TravelShearVelocity, SoundModes.Shear, parallelAngleCompression, parallelAngleShear, correction);
                        }
                        else
                        {
                            // Otherwise Snell's law, from the incoming speed to the new medium's
                            // shear speed (or the default), gives the refracted angle.
                            var intersectedShearVelocity = intersectedGeometry.VelocityShear;
                            if (intersectedGeometry.Velocity == 0) intersectedShearVelocity = options.DefaultVelocityShear;

                            rayAngle = RefractionAngle(IntersectLine, IntersectPoint, IntersectRefLine, TravelShearVelocity, intersectedShearVelocity);
                            // At depth 1, a non-zero first-skip angle replaces the computed angle.
                            // A parallel angle other than 9999 replaces both, since it is applied
                            // last.
                            if (depth == 1 && firstSkipOverrideRefractionAngleShear != 0) rayAngle = firstSkipOverrideRefractionAngleShear;
                            if (depth == 1 && parallelAngleShear != 9999) rayAngle = parallelAngleShear;

                            // NaN, past the critical angle or with a zero velocity, leaves no
                            // refracted shear child.
                            if (!double.IsNaN(rayAngle))
                            {
                                // Gives the same origin-to-hit distance already stored on the
                                // node.
                                thisNode.Length = thisNode.Point.Distance(Origin.Point);
                                thisNode.RefractShearNode = TraceRay(thisNode, BeamNodeDescriptor.RefractShear, rayAngle, depth + 1, newStack, firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression, intersectedShearVelocity, SoundModes.Shear, parallelAngleCompression, parallelAngleShear, correction);
                            }
                        }
                    }
                    // The compression refraction repeats the shear steps with longitudinal
                    // velocities. The variable incomingShearVelocity holds the incoming speed for
                    // this mode, and its zero-velocity fallback is the default longitudinal
                    // velocity.
                    if (options.RenderCompress)
                    {
                        var incomingShearVelocity = TravelVelocity;
                        if (oldGeometry is IRayTrackBlackBoxProvider provider && provider.UseBlackBox(correction))
                            incomingShearVelocity = (float)provider.GetBlackBox().GetVelocityAtExitPoint(Origin.Point, originalProjectingAngle, TravelSoundMode);//must be the angle that brought us here, not the angle after it gets modified
                        if (oldGeometry.Velocity == 0) incomingShearVelocity = options.DefaultVelocityLong;

                        if (intersectedGeometry is IRayTraceRefractBlackBox blackBox)
                        {
                            var newStartAngle = IntersectPoint.Angle(Origin.Point);
                            thisNode.RefractCompressNode = blackBox.TraceIncomingRay(this, Origin, BeamNodeDescriptor.RefractComp, thisNode, newStartAngle, depth + 1, newStack, firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression, incomingShearVelocity, SoundModes.Compression, parallelAngleCompression, parallelAngleShear, correction);
                        }
                        else
                        {
                            var intersectedLongVelocity = intersectedGeometry.VelocityLong;
                            if (intersectedGeometry.Velocity == 0) intersectedLongVelocity = options.DefaultVelocityLong;

                            rayAngle = RefractionAngle(IntersectLine, IntersectPoint, IntersectRefLine, incomingShearVelocity, intersectedLongVelocity);
                            // Same override order: the parallel compression angle wins over the
                            // first-skip compression angle.
                            if (depth == 1 && firstSkipOverrideRefractionAngleCompression != 0) rayAngle = firstSkipOverrideRefractionAngleCompression;
                            if (depth == 1 && parallelAngleCompression != 9999) rayAngle = parallelAngleCompression;

                            if (!double.IsNaN(rayAngle))
                            {
                                thisNode.Length = thisNode.Point.Distance(Origin.Point);
                                thisNode.RefractCompressNode = TraceRay(thisNode, BeamNodeDescriptor.RefractComp, rayAngle, depth + 1, newStack, firstSkipOverrideRefractionAngleShear, firstSkipOverrideRefractionAngleCompression, intersectedLongVelocity, SoundModes.Compression, parallelAngleCompression, parallelAngleShear, correction);
                            }
                        }
                    }
                }
            }
            return thisNode;
        }

        /// <summary>
        /// Updates a medium stack for crossing from oldGeometry into newGeometry. Hitting the
        /// current medium again means leaving it, so it is popped unless it is the last entry,
        /// which keeps the stack from emptying. A different geometry is pushed as a nested medium,
        /// but a shared hit replaces the top instead. For example, [A] hitting B gives [B, A],
        /// hitting B again gives [A], and [B, A] with a shared hit on C gives [C, A].
        /// </summary>
        private void ModifyStack(Stack<esgGraphic> geometryStack, esgGraphic newGeometry, 
            esgGraphic oldGeometry, bool sharedIntersect)
        {
            if (newGeometry.Equals(oldGeometry))
            {
                if (geometryStack.Count > 1) geometryStack.Pop();
            }
            else
            {
                if (sharedIntersect)
                {
                    geometryStack.Pop();
                    geometryStack.Push(newGeometry);
                }
                else
                    geometryStack.Push(newGeometry);
            }
        }

        /// <summary>
        /// Finds the geometry the start point lies in by moving the point one unit back against
        /// rayAngle, given in degrees. The first geometry hit forward from there is returned, or
        /// null if nothing is hit. Stepping back lets a surface through the start point be found,
        /// since hits nearer than BUFFER to the beam start are ignored.
        /// </summary>
        private esgGraphic DetermineInitialGeometry(esgPoint startPoint, double rayAngle)
        {
            esgLine IntersectLine = null;
            esgGraphic IntersectGeometry = null;
            esgPoint IntersectPoint = new esgPoint();

            esgLine IntersectRefLine = null;
            bool sharedIntersect = false;
            var cosAngle = -Math.Cos(rayAngle / 180 * Math.PI);
            var sinAngle = -Math.Sin(rayAngle / 180 * Math.PI);
            startPoint = startPoint.Offset(cosAngle, sinAngle);
            LocateClosestIntersectGeometry(startPoint, rayAngle, out IntersectLine, out IntersectGeometry, out IntersectPoint, out IntersectRefLine, out sharedIntersect, out var solidObject);

            return IntersectGeometry;
        }

        /// <summary>
        /// Convenience overload using options.Z, the tag filter and _layerScene. It returns the
        /// BEAM_LENGTH segment it searched in Beam.
        /// </summary>
        public bool LocateClosestIntersectGeometry(esgPoint Start, double Angle, out esgLine Beam, 
            out esgGraphic IntersectGeometry, out esgPoint IntersectPoint, out esgLine IntersectLine, 
            out bool sharedIntersect, out ISceneSolidObject2D solidObject, 
            esgGraphic currentGeometry = null)
        {
            Beam = new esgLine(Start, Start.Project(BEAM_LENGTH, Angle));

            return LocateClosestIntersectGeometry(options.Z, options.ExcludeGeometryTag, _layerScene, Beam, out IntersectGeometry, out IntersectPoint, out IntersectLine, out sharedIntersect, out solidObject, currentGeometry);
        }

        /// <summary>
        /// Same search with Z, tag and scene passed in explicitly; currentGeometry is handed on to
        /// the static overload.
        /// </summary>
        public bool LocateClosestIntersectGeometry(double Z, string ExcludeGeometryTag, RayTraceScene2D scene, 
            esgPoint Start, double Angle, out esgLine Beam, 
            out esgGraphic IntersectGeometry, out esgPoint IntersectPoint, out esgLine IntersectLine, 
            out bool sharedIntersect, out ISceneSolidObject2D solidObject, 
            esgGraphic currentGeometry = null)
        {
            Beam = new esgLine(Start, Start.Project(BEAM_LENGTH, Angle));

            return LocateClosestIntersectGeometry(Z, ExcludeGeometryTag, scene, Beam, out IntersectGeometry, out IntersectPoint, out IntersectLine, out sharedIntersect, out solidObject, currentGeometry);
        }

        /// <summary>
        /// Picks the nearest valid hit along Beam, or returns false with all outputs cleared when
        /// there is none. Excluded tags are filtered first, then the remaining hits are ranked by
        /// distance from the beam start. sharedIntersect reports whether another hit lies within
        /// THRESHOLD_INTERSECT of the nearest.
        /// </summary>
        public static bool LocateClosestIntersectGeometry(double Z, string? ExcludeGeometryTag, RayTraceScene2D scene,
            esgLine Beam, out esgGraphic? IntersectGeometry, out esgPoint IntersectPoint, out esgLine? IntersectLine, 
            out bool sharedIntersect, out ISceneSolidObject2D? solidObject, 
            esgGraphic? currentGeometry = null)
        {

            IntersectGeometry = null;
            IntersectLine = null;
            IntersectPoint = default;
            // The point is invalidated so a caller can tell a miss from a real hit at the origin.
            IntersectPoint.Invalidate();
            solidObject = null;
            sharedIntersect = false;

            // A blank tag skips filtering. Otherwise the scene is narrowed through WithAnyRemoved
            // using the negated result of ExcludeGeometryByTag.
            if (!string.IsNullOrWhiteSpace(ExcludeGeometryTag))
                scene = scene.WithAnyRemoved(g => !ExcludeGeometryByTag(g, ref ExcludeGeometryTag));

            var intersections = FindValidIntersections(Z, ExcludeGeometryTag, scene, Beam).ToArray();
            if (intersections.Length == 0) return false;

            var results = intersections.Select(x => (dst: x.IntersectPoint.Distance(Beam.StartPoint), isect: x)).ToArray();

            // MoreLinq's MinBy returns every element at the minimum distance, so First picks the
            // earliest of any ties.
            var min = results.MinBy(x => x.dst).First();
            // The nearest hit counts itself, so two or more entries means another hit within the
            // threshold. Hits at 5.00 and 5.02 are shared; hits at 5.00 and 5.04 are not.
            var nearHits = results.Where(x => x.dst - min.dst < THRESHOLD_INTERSECT).ToArray();

            IntersectGeometry = min.isect.IntersectGeometry;

            IntersectLine = min.isect.IntersectLine;
            IntersectPoint = min.isect.IntersectPoint;
            solidObject = min.isect.SolidObject;
            sharedIntersect = nearHits.Length > 1;

            return true;
        }

        /// <summary>
        /// One candidate hit: the geometry, the point, the surface line there and the solid object
        /// the geometry belongs to, if any.
        /// </summary>
        public class Intersection
        {
            public esgGraphic IntersectGeometry;
            public esgPoint IntersectPoint;
            public esgLine IntersectLine;
            public ISceneSolidObject2D SolidObject;
        }

        /// <summary>
        /// Collects one hit for each reflective or refractive graphic that passes the Z check and
        /// meets the beam. It then drops hits on a solid object that lie inside any solid of higher
        /// RayTracePriority, so overlapping solids present only the surface of the higher one. Hits
        /// not tied to a solid are always kept.
        /// </summary>
        public static IEnumerable<Intersection> FindValidIntersections(double Z, string? ExcludeGeometryTag, RayTraceScene2D scene, esgLine Beam)
        {
            esgPoint currentIntersectPoint = new
                esgPoint();
            esgLine currentIntersectLine = new esgLine();
            var intersectList = new List<Intersection>();

            // Graphics that neither reflect nor refract never produce a hit.
            foreach (var (geom, solidObj) in scene.AllGraphicsWithOptionalObj(true).ToList())
            {
                if (geom.Reflective || geom.Refractive)
                    if (PerformZCheck(Z, geom) && FindIntersection(Beam, geom, out currentIntersectPoint, out currentIntersectLine))
                        intersectList.Add(new Intersection()
                        {
                            IntersectGeometry = geom,
                            IntersectLine = currentIntersectLine,
                            IntersectPoint = currentIntersectPoint,
                            SolidObject = solidObj
                        });
            }

            // Only strictly higher priorities count, so solids of equal priority never hide each
            // other's hits.
            Func<ISceneSolidObject2D, IEnumerable<ISceneSolidObject2D>> higherPriorityObjs = o => scene.SolidObjects.Where(v => v.RayTracePriority > o.RayTracePriority);

            return intersectList.Where(x =>
            {
                if (x.SolidObject == null) return true;
                return higherPriorityObjs(x.SolidObject).All(g => !g.ContainsPoint(x.IntersectPoint));
            }).ToArray();
        }

        /// <summary>
        /// Finds the nearest hit of Beam on one graphic and the surface line there. The graphic's
        /// alternative ray trace graphic is used instead if it has one, and the first matching type
        /// branch handles it. A hit must lie more than BUFFER from the beam start and closer to the
        /// beam end than the beam's length. Curved shapes return a chord or tangent line as the
        /// surface line. Null input returns false, as does an unlisted type.
        /// </summary>
        public static bool FindIntersection(esgLine Beam, esgGraphic? Geometry, out esgPoint IntersectPoint, out esgLine? IntersectLine)
        {
            IntersectLine = null;
            IntersectPoint = default;
            IntersectPoint.Invalidate();
            if (Beam == null || Geometry == null) return false;

            esgPoint Point1 = new esgPoint();
            esgPoint Point2 = new esgPoint();

            var alt = Geometry.AlternativeRayTraceGraphic();
            if (alt is not null) Geometry = alt;

            if (Geometry is esgArc3pt arcSP)
            {
                if (arcSP.Intersect(Beam, ref Point1, ref Point2))
                {
                    // BestArcPoint picks which of the two crossings to use before the range checks
                    // run.
                    Point1 = BestArcPoint(Beam, Point1, Point2);
                    if (Point1.IsValid && Point1.Distance(Beam.End) < Beam.Length && !(Point1.Distance(Beam.Start) < BUFFER))
                    {
                        IntersectLine = arcSP.AngleCord(Point1);
                        IntersectPoint = Point1;
                        return true;
                    }
                }
                return false;
            }
            else if (Geometry is esgArcCenter arcCP)
            {
                if (arcCP.Intersect(Beam, ref Point1, ref Point2))
                {
                    Point1 = BestArcPoint(Beam, Point1, Point2);
                    if (Point1.IsValid && Point1.Distance(Beam.End) < Beam.Length && !(Point1.Distance(Beam.Start) < BUFFER))
                    {
                        IntersectLine = arcCP.AngleCord(Point1);
                        IntersectPoint = Point1;
                        return true;
                    }
                }
                return false;
            }
            else if (Geometry is esgEllipse2 ellipse2)
            {
                // The ellipse is intersected with an unbounded ray built from the beam. Hits
                // beyond BUFFER are kept and the nearest one is taken.
                var beamSegment = Beam.GetLineSegment2D().ToRay();
                var ellipse = ellipse2.GetEllipse2D();

                var intersects = MathUtils.Geometry.Intersect2D.RayIntersection(beamSegment, ellipse)
                    .Where(p => p.Point.IsValid && p.Point.Distance(beamSegment.StartPoint) > BUFFER).ToList();

                if (intersects.Count == 0) return false;
                var closest = intersects.MinBy(p => p.Point.Distance(beamSegment.StartPoint)).First();

                IntersectPoint = closest.Point.ToEsgPoint();
                // The surface line runs 1000 units each way from the hit along the Left direction
                // of the reflection normal, so it comes from the normal rather than from a chord.
                var normal = closest.ReflectionNormalVector.Value.Left;
                IntersectLine = new esgLine((closest.Point + normal * 1000).ToEsgPoint(), (closest.Point - normal * 1000).ToEsgPoint());
                return true;
            }
            else if (Geometry is esgEllipse)
            {
                var ellipse = Geometry as esgEllipse;
                // A false Intersect result here falls through to the final return false. An
                // accepted point must also lie on both the ellipse and the beam within 0.1.
                if (ellipse.Intersect(Beam, ref Point1, ref Point2))
                {
                    Point1 = BestArcPoint(Beam, Point1, Point2);
                    if (Point1.Distance(Beam.Start) > BUFFER && Point1.Distance(Beam.End) < Beam.Length &&
                        ellipse!.OnSegment(ref Point1, 0.1F) &&
                        Beam.OnSegment(ref Point1, 0.1F))// on closed segments with the same start and end points, intersections were found on both ends
                    {
                        IntersectLine = ellipse.AngleCord(Point1);
                        IntersectPoint = Point1;
                        return true;
                    }
                    else return false;
                }
            }

            //#EC2 Rectangle with LocalCoords features
            else if (Geometry is esgRectangle)
            {
                var Rectangle = Geometry as esgRectangle;
                // Starts at the BEAM_LENGTH value so any accepted edge crossing on the beam is
                // nearer.
                double ClosestPointDistance = 20000;
                double CurrentPointDist = 0;
                // Each edge is tested as a line segment and the nearest accepted crossing wins.
                foreach (esgLine line in Rectangle.Lines())
                {
                    if (line.Intersect(Beam, out Point1)
                        && Point1.Distance(Beam.Start) > BUFFER
                        && Point1.Distance(Beam.End) < Beam.Length
                        && line.OnSegment(ref Point1, 0.1F)
                        && Beam.OnSegment(ref Point1, 0.1F))// on closed segments with the same start and end points, intersections were found on both ends
                    {

                        CurrentPointDist = esgMath.Distance(Beam.Start, Point1);
                        if (CurrentPointDist < ClosestPointDistance)
                        {
                            ClosestPointDistance = CurrentPointDist;
                            IntersectLine = line;
                            IntersectPoint = Point1;
                        }
                    }
                }
                // CurrentPointDist is only assigned for accepted crossings, all farther than
                // BUFFER, so it is positive exactly when some edge was hit.
                return CurrentPointDist > 0;
            }
            //#EC2 Rectangle with WorldCoords Features (isLocal == false)
            else if (Geometry is esgRectangle2)
            {
                // World-coordinate rectangles follow the same edge-by-edge nearest search.
                var Rectangle = Geometry as esgRectangle2;
                double ClosestPointDistance = 20000;
                double CurrentPointDist = 0;
                foreach (esgLine line in Rectangle.Lines())
                {
                    if (line.Intersect(Beam, out Point1)
                        && Point1.Distance(Beam.Start) > BUFFER
                        && Point1.Distance(Beam.End) < Beam.Length
                        && line.OnSegment(ref Point1, 0.1F)
                        && Beam.OnSegment(ref Point1, 0.1F))// on closed segments with the same start and end points, intersections were found on both ends
                    {

                        CurrentPointDist = esgMath.Distance(Beam.Start, Point1);
                        if (CurrentPointDist < ClosestPointDistance)
                        {
                            ClosestPointDistance = CurrentPointDist;
                            IntersectLine = line;
                            IntersectPoint = Point1;
                        }
                    }
                }
                return CurrentPointDist > 0;
            }
            else if (Geometry is esgLine)
            {
                var line = Geometry as esgLine;
                // A single line needs the crossing on both the line and the beam within 0.1, as
                // well as the range checks.
                if (line.Intersect(Beam, out Point1)
                    && Point1.Distance(Beam.Start) > BUFFER
                    && Point1.Distance(Beam.End) < Beam.Length
                    && line.OnSegment(ref Point1, 0.1F)
                    && Beam.OnSegment(ref Point1, 0.1F))// on closed segments with the same start and end points, intersections were found on both ends
                {

                    IntersectLine = line;
                    IntersectPoint = Point1;
                    return true;
                }
            }
            else if (Geometry is esgCircle)
            {
                var Circle = Geometry as esgCircle;
                // Circles follow the arc rule: BestArcPoint chooses the crossing, and AngleCord
                // gives the surface line.
                if (Circle.Intersect(Beam, ref Point1, ref Point2))
                {
                    Point1 = BestArcPoint(Beam, Point1, Point2);
                    if (Point1.IsValid && Point1.Distance(Beam.End) < Beam.Length && !(Point1.Distance(Beam.Start) < BUFFER))
                    {
                        IntersectLine = Circle.AngleCord(Point1);
                        IntersectPoint = Point1;
                        return true;
                    }
                }
                return false;
            }
            //Composit polyline with LocalCoords features - checks for open arcs, but intersect point has to be on segment when closed
            else if (Geometry is esgCompositPolyline)
            {
                // Arc segments go through BestArcPoint and AngleCord, and other segments are
                // tested as lines. The nearest accepted crossing is kept, and intersectionResult
                // records whether any was accepted.
                var polylineObj = Geometry as esgCompositPolyline;
                double ClosestPointDistance = 20000;
                double CurrentPointDist = 0;
                var intersectionResult = false;

                foreach (esgLine CompositSegment in polylineObj.CompositeSegments)
                {
                    if (CompositSegment is esgArc3pt)
                    {
                        var arc = CompositSegment as esgArc3pt;
                        if (arc.Intersect(Beam, ref Point1, ref Point2))
                        {
                            Point1 = BestArcPoint(Beam, Point1, Point2);
                            if (Point1.IsValid)
                            {
                                CurrentPointDist = esgMath.Distance(Beam.Start, Point1);
                                if (CurrentPointDist < ClosestPointDistance && Point1.Distance(Beam.End) < Beam.Length && !(Point1.Distance(Beam.Start) < BUFFER))
                                {
                                    intersectionResult = true;
                                    ClosestPointDistance = CurrentPointDist;
                                    IntersectLine = arc.AngleCord(Point1);
                                    IntersectPoint = Point1;
                                }
                            }
                        }
                    }
                    else
                        if (CompositSegment.Intersect(Beam, out Point1)
                        && Point1.Distance(Beam.Start) > BUFFER
                        && Point1.Distance(Beam.End) < Beam.Length
                        && CompositSegment.OnSegment(ref Point1, 0.1F)
                        && Beam.OnSegment(ref Point1, 0.1F))// on closed segments with the same start and end points, intersections were found on both ends
                    {

                        var thisBeamDist = esgMath.Distance(Beam.Start, Point1);
                        if (thisBeamDist < ClosestPointDistance)
                        {
                            intersectionResult = true;
                            ClosestPointDistance = thisBeamDist;
                            IntersectLine = CompositSegment;
                            IntersectPoint = Point1;
                        }
                    }
                }
                return intersectionResult;
            }
            //#EC2 Polyline with WorldCoords features (isLocal == false)
            else if (Geometry is esgPolyline)
            {
                // World-coordinate polylines use the same edge-by-edge nearest search as the
                // rectangles.
                var polyline = Geometry as esgPolyline;
                double ClosestPointDistance = 20000;
                double CurrentPointDist = 0;
                foreach (esgLine line in polyline.Lines())
                {
                    if (line.Intersect(Beam, out Point1)
                        && Point1.Distance(Beam.Start) > BUFFER
                        && Point1.Distance(Beam.End) < Beam.Length
                        && line.OnSegment(ref Point1, 0.1F)
                        && Beam.OnSegment(ref Point1, 0.1F))
                    {

                        CurrentPointDist = esgMath.Distance(Beam.Start, Point1);
                        if (CurrentPointDist < ClosestPointDistance)
                        {
                            ClosestPointDistance = CurrentPointDist;
                            IntersectLine = line;
                            IntersectPoint = Point1;
                        }
                    }
                }
                return CurrentPointDist > 0;
            }
            else if (Geometry is esgOpenNURBSCurve openNURBSCurve)
            {
                // The curve is intersected with the infinite line through the beam. The result is
                // then limited to points on the beam segment beyond BUFFER, and the nearest one is
                // taken.
                var nurbsIntersects = openNURBSCurve.IntersectInfiniteLine(Beam)
                    .Where(p => Beam.OnSegment(ref p.point, 0.1F))
                    .Select(p => new { p, dst = p.point.Distance(Beam.Start) })
                    .Where(v => v.dst > BUFFER)
                    .ToArray();

                if (nurbsIntersects.Length == 0) return false;
                IntersectPoint = nurbsIntersects.MinBy(v => v.dst).First().p.point;
                // The surface line is centered on the hit and follows the curve's tangent angle
                // there.
                IntersectLine = esgLine.FromCenterPoint(IntersectPoint, openNURBSCurve.TangentAngleAtPoint_deg(IntersectPoint), 1000);
                return true;
            }


            return false;
        }

        /// <summary>
        /// Decides whether a graphic's extrusion band contains the trace height Z; NaN height, NaN
        /// extrusion values or zero depth let every graphic pass. ExtrudeFrom makes ExtrudeZ the
        /// band's start, center or end. With ExtrudeZ 10 and depth 4, the band is [10, 14], [8, 12]
        /// or [6, 10], ends inclusive. Any other mode fails.
        /// </summary>
        private static bool PerformZCheck(double Z, esgGraphic geometry)
        {
            if (double.IsNaN(Z) || double.IsNaN(geometry.ExtrudeDepth) || double.IsNaN(geometry.ExtrudeZ) || geometry.ExtrudeDepth == 0)
                return true;

            switch (geometry.ExtrudeFrom)
            {
                case (ExtrudeFromModes.Start):
                    return (Z >= geometry.ExtrudeZ) && (Z <= (geometry.ExtrudeZ + geometry.ExtrudeDepth));
                case (ExtrudeFromModes.Center):
                    return (Z >= (geometry.ExtrudeZ - (geometry.ExtrudeDepth / 2))) && (Z <= (geometry.ExtrudeZ + (geometry.ExtrudeDepth / 2)));
                case (ExtrudeFromModes.End):
                    return (Z >= (geometry.ExtrudeZ - geometry.ExtrudeDepth)) && (Z <= (geometry.ExtrudeZ));
                default: return false;
            }
        }

        /// <summary>
        /// Walks the polyline's segments in order and returns the hit on the first segment that
        /// meets the geometry, not the nearest hit along the whole path.
        /// </summary>
        public bool FindIntersection(esgPolyline Beam, esgGraphic Geometry, out esgPoint IntersectPoint, out esgLine IntersectLine)
        {
            IntersectLine = null;
            IntersectPoint = new esgPoint();
            IntersectPoint.Invalidate();

            foreach (esgLine line in Beam.Segments)
            {
                if (FindIntersection(line, Geometry, out IntersectPoint, out IntersectLine))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as a second segment meets the geometry. FindIntersection reports
        /// one hit per segment, so several crossings on one segment count once.
        /// </summary>
        public bool FindMultipleIntersection(esgPolyline Beam, esgGraphic Geometry)
        {
            esgLine IntersectLine = null;
            esgPoint IntersectPoint = new esgPoint();
            IntersectPoint.Invalidate();
            int cnt = 0;
            foreach (esgLine line in Beam.Segments)
            {
                if (FindIntersection(line, Geometry, out IntersectPoint, out IntersectLine))
                {
                    cnt++;
                }
                if (cnt > 1) return true;
            }
            return false;
        }

        #region statics for esGraphics lib

        /// <summary>
        /// Mirror reflection: the reversed beam angle is turned by twice the deviation of the
        /// incidence from 90. Which side of the surface the beam start lies on picks the sign. When
        /// RelativeAngle gives 90 the turn is zero, so a beam at 0 reflects to 180.
        /// </summary>
        public static double ReflectionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection)
        {
            var beamReverseAngle = FixAngle(lineBeam.Angle + 180);

            lineIntersection = lineIntersection.Normalized();

            // A 10-unit cross line normal to the surface at the hit; whichever end is nearer the
            // beam start picks the sign of the turn.
            esgLine intersectClockwise = new esgLine(ptIntersection.Project(5, lineIntersection.Angle - 90, PointTypes.Vertex),
                                                   ptIntersection.Project(5, lineIntersection.Angle + 90, PointTypes.Vertex));

            double relativeAngle;
            if (intersectClockwise.Start.Distance(ref lineBeam.Start) < intersectClockwise.End.Distance(ref lineBeam.Start))
                relativeAngle = (90 - lineBeam.RelativeAngle(lineIntersection)) * 2;
            else relativeAngle = (lineBeam.RelativeAngle(lineIntersection) - 90) * 2;

            return FixAngle(beamReverseAngle + relativeAngle);
        }

        /// <param name="lineBeam"> These ae lines;  *NOT* vectors</param>
        public static double ReflectionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection, float VelocityFrom, float VelocityTo)
        {
            // Reflection with a possible mode change: the same side test gives the deviation from
            // 90 once, not doubled, and Snell's law adds the reflected deviation. With equal
            // velocities, Asin(Sin(x)) returns x for deviations within 90 either way, so the
            // result equals the mirror ReflectionAngle. Unequal velocities tilt the reflected ray,
            // and a NaN passes through when no converted angle exists.
            var beamReverseAngle = FixAngle(lineBeam.Angle + 180);

            lineIntersection = lineIntersection.Normalized();

            esgLine intersectClockwise = new esgLine(
                ptIntersection.Project(5, lineIntersection.Angle - 90, PointTypes.Vertex),
                ptIntersection.Project(5, lineIntersection.Angle + 90, PointTypes.Vertex));

            double relativeAngle;
            if (intersectClockwise.Start.Distance(ref lineBeam.Start) < intersectClockwise.End.Distance(ref lineBeam.Start))
                relativeAngle = 90 - lineBeam.RelativeAngle(lineIntersection);
            else
                relativeAngle = lineBeam.RelativeAngle(lineIntersection) - 90;

            var ang = RefractedAngle(relativeAngle, VelocityFrom, VelocityTo);

            return FixAngle(beamReverseAngle + relativeAngle + ang);
        }

        /// <param name="lineBeam"> These ae lines;  *NOT* vectors</param>
        public static double RefractionAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection, float VelocityFrom, float VelocityTo)
        {
            // Chooses the normal on the beam origin's side and measures incidence as the angle
            // from hit to origin against that normal. The beam's own angle is then turned by
            // Snell's refracted angle minus that incidence. Example: 20 degrees from velocity 1000
            // into 2000 gives Sin(20) times 2 = 0.684 and a refracted angle near 43.2, adding
            // about 23.2 to lineBeam.Angle. At 35 degrees the product passes 1 and the result is
            // NaN.
            esgPoint beamOrigin = lineBeam.Start;

            // Determines which direction the normal is currently along
            esgLine normalOnRight = new esgLine(ptIntersection, ptIntersection.Project(.1, lineIntersection.Angle + 90, PointTypes.Vertex));
            esgLine normalOnLeft = new esgLine(ptIntersection, ptIntersection.Project(.1, lineIntersection.Angle - 90, PointTypes.Vertex));

            esgLine toBeUsedNormal;

            if (beamOrigin.Distance(normalOnRight.End) < beamOrigin.Distance(normalOnLeft.End))
                toBeUsedNormal = normalOnRight;
            else
                toBeUsedNormal = normalOnLeft;

            var beamAngle = ptIntersection.Angle(ref beamOrigin) - toBeUsedNormal.Angle;

            var rot = RefractedAngle(beamAngle, VelocityFrom, VelocityTo);

            rot = lineBeam.Angle + (rot - beamAngle);

            return FixAngle(rot);
        }

        /// <summary>
        /// Same computation as RefractionAngle, returning both the FixAngle result and the raw sum
        /// before FixAngle.
        /// </summary>
        public static (double angle1, double angle2) RefractionAngle2(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection, float VelocityFrom, float VelocityTo)
        {
            esgPoint beamOrigin = lineBeam.Start;

            // Determines which direction the normal is currently along
            esgLine normalOnRight = new esgLine(ptIntersection, ptIntersection.Project(.1, lineIntersection.Angle + 90, PointTypes.Vertex));
            esgLine normalOnLeft = new esgLine(ptIntersection, ptIntersection.Project(.1, lineIntersection.Angle - 90, PointTypes.Vertex));

            esgLine toBeUsedNormal;

            if (beamOrigin.Distance(normalOnRight.End) < beamOrigin.Distance(normalOnLeft.End))
                toBeUsedNormal = normalOnRight;
            else
                toBeUsedNormal = normalOnLeft;

            var beamAngle = ptIntersection.Angle(ref beamOrigin) - toBeUsedNormal.Angle;

            var rot = RefractedAngle(beamAngle, VelocityFrom, VelocityTo);

            rot = lineBeam.Angle + (rot - beamAngle);

            return (FixAngle(rot), rot);
        }

        /// <summary>
        /// Snell's law in degrees: the sine of the angle is scaled by velocityTo over velocityFrom
        /// and inverted with Asin. Zero velocities give NaN, as does a scaled sine outside [-1, 1].
        /// Example: 30 degrees from 1500 into 3000 gives 0.5 times 2 = 1, so exactly 90.
        /// </summary>
        public static double RefractedAngle(double angle, double velocityFrom, double velocityTo)
        {
            if (velocityFrom == 0 || velocityTo == 0) return double.NaN;

            angle = angle * Math.PI / 180;
            angle = Math.Asin(Math.Sin(angle) * velocityTo / velocityFrom);
            angle = angle * 180 / Math.PI;

            return angle;
        }

        /// <summary>
        /// 90 minus the mirror reflection angle, passed through FixAngle.
        /// </summary>
        public double RelativeAngle(esgLine lineBeam, esgPoint ptIntersection, esgLine lineIntersection)
        {
            return FixAngle(90 - ReflectionAngle(lineBeam, ptIntersection, lineIntersection));
        }

        /// <summary>
        /// A BEAM_LENGTH segment from Start along Angle, the same shape the searches in this class
        /// use.
        /// </summary>
        public esgLine Beam(esgPoint Start, double Angle)
        {
            return new esgLine(Start, Start.Project(BEAM_LENGTH, Angle));
        }

        #endregion stack
        #region helpers
        //esgCompositPolyline.self_intersects_infinite_v0.v1 generates some extra points close to the points we are looking for such that sometimes Point1 is not the one we want
        //this function makes sure that we chose correctly

        private static esgPoint BestArcPoint(esgLine Beam, esgPoint Candidate1, esgPoint Candidate2)
        {
            if (!Beam.OnSegment(ref Candidate1, 0.1F)) return Candidate2;
            if (!Beam.OnSegment(ref Candidate2, 0.1F)) return Candidate1;
            var newPt = Candidate1;
            if (esgMath.Distance(Beam.Start, newPt) < BUFFER) newPt = Candidate2;
            return newPt;
        }

        /// <summary>
        /// True when Tag is non-empty and equals the graphic's _Tag ignoring case; an empty tag
        /// excludes nothing.
        /// </summary>
        public static bool ExcludeGeometryByTag(esgGraphic? Graphic, ref string Tag)
        {

            if (Tag.Length == 0)
                return false;

            if (string.Equals(Graphic._Tag, Tag, StringComparison.OrdinalIgnoreCase))
                return true;


            return false;
        }

        #endregion

        /// <summary>
        /// Gives a parallel trace its own instance by way of Clone.
        /// </summary>
        public esgRayTrace CloneForParallelRayTrace()
        {
            return this.Clone();
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the copy shares the options,
        /// _initialGeometry and _layerScene objects with the source. ProjectRay reassigns options
        /// and _layerScene only on the instance that runs it.
        /// </summary>
        public esgRayTrace Clone()
        {
            return this.MemberwiseClone() as esgRayTrace;
        }
    }
}
