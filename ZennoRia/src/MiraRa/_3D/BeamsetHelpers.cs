/*
 * Builds a fan of traced 3D sound beams between a top and a bottom beam tree, finds near-field
 * gate points in 3D and 2D beam trees, draws catch-beam graphics, and multiplies
 * transmission/reflection coefficients along node chains. CalculateBeamSpread traces the two
 * boundary beams and an odd number of inner beams through TraceBeamForBeamspread. Each of those
 * calls interpolates a start point and direction, then installs BeamSpread_Modify as a hook that
 * rotates the ray at every trace step by an angle supplied by SpreadOptions. The near-field
 * methods walk a tree with a distance budget that is scaled at each interface and reduced by each
 * segment's length. The sound-drop methods combine per-interface coefficients from TRCalculator by
 * multiplying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using ZennoRia.UTObjects.Base3D;
using MiraRa;
using MiraRa._3D.RayTracing;
using MathUtils;
using MoreLinq;
using NDTLib;
using NDTLib.TransmissionReflectionCoefficients;

namespace MiraRa._3D
{
    public static class BeamsetHelpers
    {
        /// <summary>
        /// Runs as the ModifyRayTraceParameters hook for every step of a spread trace. It returns a
        /// changed clone and leaves nextpm as it is. The new ray keeps its start point, but its
        /// direction is either the current ray direction or a blend of the matching node's incoming
        /// direction in the top and bottom trees. That direction is then rotated about PlaneNormal
        /// by half the spread angle times signedPct.
        /// </summary>
        public static RayTraceParameters BeamSpread_Modify(
            BeamTree3D btTop,
            BeamTree3D btBottom,
            RayTraceParameters nextpm,
            SpreadOptions options,
            double signedPct)
        {
            var copy = nextpm.Clone();
            // Builds the full descriptor path of this step, from the parent's path plus this
            // node's descriptor, so that the same node can be looked up in both the top and the
            // bottom trees.
            var nodeDescriptor = nextpm.ParentNode.GetBeamPathDescriptor(false).Append(nextpm.BeamNodeDescriptor);

            var spreadBase = options.CalcSpreadBase(copy, btTop);
            Vector3D direction = null;
            if (spreadBase == SpreadOptions.SpreadBase.OriginalBeamPath)
            {
                // A tree that lacks this path gives a null vector, and CalcVectorAvg then uses the
                // other tree's vector. If both are null, direction stays null and the ray is left
                // unchanged.
                var btTop_Nodes = btTop.GetBeamNodePath(nodeDescriptor);
                var V1 = btTop_Nodes?.LastOrDefault()?.Incoming?.StartRay?.Direction;
                var btBottom_Nodes = btBottom.GetBeamNodePath(nodeDescriptor);
                var V2 = btBottom_Nodes?.LastOrDefault()?.Incoming?.StartRay?.Direction;
                direction = CalcVectorAvg(V1, V2, signedPct);
            }
            else
            {
                direction = copy.Ray.Direction;
            }
            double spreadAngleDegrees = options.CalcBeamSpreadAngleDegrees(copy, btTop);
            // With a zero angle, the ray is not touched even when the base is OriginalBeamPath, so
            // the blended direction is only used when there is a rotation to apply.
            if (spreadAngleDegrees != 0 && direction != null)
            {
                // Each reflection mirrors the beam, so an odd count reverses the sense of
                // rotation. For example, two reflections give 0 and keep the sign, while three
                // give 1 and flip it.
                int nReflections = nodeDescriptor.Count(d => d.ReflectRefract == ReflectRefract.Reflect) % 2;
                spreadAngleDegrees *= (nReflections == 0 ? 1 : -1);
                // The spread angle covers the whole fan, so each edge gets half of it. For
                // example, a spread of 10° with pct 1 gives +5°, and with pct -0.5 gives -2.5°.
                var signedRad = MathUtils.Angles.Radians(spreadAngleDegrees / 2 * signedPct);
                var transformation = new Rotation(signedRad, options.PlaneNormal.Direction, options.PlaneNormal.Point);
                copy.Ray = new ImmutableRay3D(copy.Ray.Point, direction.Transformed(transformation));
            }
            return copy;
        }

        /// <summary>
        /// Blends two directions by signedPct in [-1, 1]. A value of 0 gives the midpoint. A
        /// positive value moves from the midpoint toward top, and a negative value moves toward
        /// bottom. For example, pct 0.5 gives 0.5·top + 0.5·avg = 0.75·top + 0.25·bottom. No
        /// normalization is done here. A null input makes the method return the other input.
        /// </summary>
        private static Vector3D CalcVectorAvg(Vector3D top, Vector3D bottom, double signedPct)
        {
            if (top == null && bottom == null) return null;
            if (top == null) return bottom;
            if (bottom == null) return top;
            if (signedPct == 1.0) return top;
            if (signedPct == -1.0) return bottom;

            double absolutePct = Math.Abs(signedPct);
            Vector3D P1 = bottom;
            Vector3D P2 = top;
            Vector3D AVG = (P1 + P2) / 2;
            Vector3D chosen;
            if (signedPct == 0) chosen = AVG;
            else if (signedPct > 0) chosen = P2 * absolutePct + AVG * (1 - absolutePct);
            else chosen = P1 * absolutePct + AVG * (1 - absolutePct);
            return chosen;
        }

        /// <summary>
        /// Traces one beam of the fan at position signedPct. Both start points are mapped to UV
        /// coordinates on the top beam's transmitting transducer face and interpolated there. The
        /// result is mapped back to 3D and given a blended direction. The beam is then traced with
        /// cloned options that carry the BeamSpread_Modify hook, so the top beam's own options stay
        /// unchanged.
        /// </summary>
        public static BeamTree3D TraceBeamForBeamspread(
            BeamTree3D btTop,
            BeamTree3D btBottom,
            SpreadOptions options,
            double signedPct)
        {
            var generatedTop = btTop.Beam as UTBeam3D;
            var transducerFace = generatedTop.TXTransducerFace;

            var bottomWorldPoint = btBottom.Beam.Ray.Point;
            var topWorldPoint = btTop.Beam.Ray.Point;

            var bottomFP = transducerFace.UVPointOnFace(bottomWorldPoint);
            var topFP = transducerFace.UVPointOnFace(topWorldPoint);

            Point2D middleFP = ((Point2D)topFP + (Point2D)bottomFP) / 2;
            Point2D axisFP = (Point2D)topFP - (Point2D)bottomFP;
            // A value of pct 1 lands on topFP, -1 lands on bottomFP and 0 lands on the midpoint.
            // For example, with top (4,2) and bottom (0,0), the midpoint is (2,1) and the axis is
            // (4,2), so pct 0.5 gives (3,1.5).
            Point2D targetFP = middleFP + (signedPct * axisFP) / 2;

            Point3D newWorldPoint = transducerFace.UVPointToPoint(new UVPoint(targetFP.X, targetFP.Y));

            var direction = CalcVectorAvg(btTop.Beam.Ray.Direction, btBottom.Beam.Ray.Direction, signedPct);

            RayTraceOptions beamspreadOptions = btTop.Beam.Options.Clone();
            beamspreadOptions.ModifyRayTraceParameters = x => BeamSpread_Modify(btTop, btBottom, x, options, signedPct);

            var generatedBeam = btTop.Beam as UTBeam3D;
            var newRay = new ImmutableRay3D(newWorldPoint, direction);

            UTBeam3D newBeam = generatedBeam.With(Ray: newRay, Options: beamspreadOptions);

            var bt = RayTracer3D.TraceRay(newBeam);

            return bt;
        }

        /// <summary>
        /// Passing the same tree as top and bottom makes the UV axis zero and both blended
        /// directions equal. All beams then start from one point with one direction, and only the
        /// per-step rotation spreads them.
        /// </summary>
        public static SpreadResultResult CalculateBeamSpread(BeamTree3D bt, SpreadOptions options)
        {
            return CalculateBeamSpread(bt, bt, options);
        }

        public static SpreadResultResult CalculateBeamSpread(
            BeamTree3D btTop,
            BeamTree3D btBottom,
            SpreadOptions options)
        {
            // The two boundary beams are the fan edges, at pct +1 and -1.
            var result = new SpreadResultResult
            {
                SpreadTop = TraceBeamForBeamspread(btTop, btBottom, options, 1),
                SpreadBottom = TraceBeamForBeamspread(btTop, btBottom, options, -1)
            };

            // If either boundary trace fails, Inner keeps its empty initial list and no inner
            // beams are traced.
            if (result.SpreadBottom != null && result.SpreadTop != null)
            {
                // The first child of the root is treated as the transducer node, and its
                // parameters are used to ask for the spread angle that sizes the inner fan.
                var firstTransducerNode = btTop.RootNode.ChildNodes.FirstOrDefault();
                if (firstTransducerNode == null) return EmptySpreadResult();

                double refractAngle = options.CalcBeamSpreadAngleDegrees(firstTransducerNode.Parameters, btTop);
                if (double.IsNaN(refractAngle)) return EmptySpreadResult();

                var TXProbeDist = btBottom.Beam.Ray.Point.DistanceTo(btTop.Beam.Ray.Point);


                if (options.MaxInnerBeams == 0)
                {
                    result.Inner = new List<BeamTree3D>();
                }
                else
                {
                    // The beam count grows with the spread angle and the distance between the two
                    // start points. For example, 10° and a distance of 2 give 80 + 16 = 96, which
                    // is then clamped to [MinInnerBeams, MaxInnerBeams]. Because Min is applied
                    // last, Max wins if Min is larger.
                    int numAngles = (int)(refractAngle * 8 + TXProbeDist * 8);
                    numAngles = Math.Max(numAngles, options.MinInnerBeams);
                    numAngles = Math.Min(numAngles, options.MaxInnerBeams);
                    // The range -n..n yields 2n+1 beams with pct = i/n, covering -1..1 including
                    // both ends. PLINQ without AsOrdered does not promise that Inner follows the
                    // order of i.
                    result.Inner = Enumerable.Range(-numAngles, numAngles * 2 + 1).AsParallel()
                        .Select(i =>
                        {
                            double pct = (double)i / numAngles;
                            var bt = TraceBeamForBeamspread(btTop, btBottom, options, pct);
                            return bt;
                        })
                        .ToList();
                }
            }


            // Checks every traced fan beam, both inner and boundary, and skips traces that came
            // back null.
            foreach (var bt in result.Inner.Concat(result.Boundaries).Where(b => b != null))
            {
                foreach (var node in bt.NodesAtDepth(2))
                {
                    if (Vector3D.Dot(node.Incoming.StartRay.Direction, node.Incoming.StartNormalRay.Direction) > 0.00)    // to ensure only beams pointing into the probe front wall fail, not the case where beamspread beams point away from the wall
                    {
                        // Clearing the parent's children cuts the whole branch at this point, so
                        // the beam ends before that node.
                        node.Parent.ClearChildren();
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Collects one gate per branch, running from the root to where the near-field budget
        /// nfLength runs out. Where the budget outlasts a branch, the gate runs to the branch's
        /// leaf instead. The callback always returns false, so the gates are gathered through found
        /// rather than through the walk's result.
        /// </summary>
        public static IEnumerable<Gate3D> GetNearFieldPoints3D(BeamTree3D bt, double nfLength)
        {
            var found = new List<Gate3D>();
            bt.RootNode.SearchWalkTree(
                (nd, oldDst, nextDst) =>
                {
                    // The budget crosses zero inside this node's segment. nextDst + length is the
                    // distance along the segment where it hits zero. For example, with a budget of
                    // 30, a correction of 1 and a 50-long segment, nextDst is -20 and the gate
                    // ends 30 along the segment.
                    if (nextDst <= 0 && oldDst > 0)
                    {
                        found.Add(new Gate3D
                        {
                            EndPointEndNode = nd,
                            EndPointLengthFromStart = nextDst + nd.Incoming.TravelLength,
                            StartNode = bt.RootNode,
                            StartPointEndNode = bt.RootNode,
                            StartPointLengthFromStart = 0,
                            IntermediateNodes = nd.ParentChainExclusive.Reverse().Skip(1).ToList()
                        });
                    }
                    else if (!nd.ChildNodes.Any() && nextDst > 0)
                    {
                        found.Add(new Gate3D
                        {
                            EndPointEndNode = nd,
                            EndPointLengthFromStart = nd.Incoming.TravelLength,
                            StartNode = bt.RootNode,
                            StartPointEndNode = bt.RootNode,
                            StartPointLengthFromStart = 0,
                            IntermediateNodes = nd.ParentChainExclusive.Reverse().Skip(1).ToList()
                        });
                    }
                    return false;
                },
                (nd, last) =>
                {
                    // Segments leaving the root directly are not corrected. Every later segment
                    // scales the remaining budget by the near-field factor for its interface
                    // before its own length is subtracted.
                    double correction = 1;
                    if (nd.Parent != bt.RootNode)
                    {
                        correction = UTBeam.AdjustNearFieldFactor(
                            nd.Parent.Incoming.EndVelocity, nd.Incoming.StartVelocity, nd.Incoming.StartRefractedAngle.Degrees, nd.Parent.Incoming.EndAlphaAngle.Degrees);
                    }
                    var next = last * correction - nd.Incoming.TravelLength;
                    return next;
                },
                nfLength);

            return found;
        }

        /// <summary>
        /// Lazily lists the ancestors of nd through the lookup, stopping at the first null parent.
        /// A node missing from the dictionary makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static IEnumerable<BeamNode> GetParentList(Dictionary<BeamNode, BeamNode> parentLookup, BeamNode nd)
        {
            var parent = parentLookup[nd];
            if (parent == null) return Enumerable.Empty<BeamNode>();
            return new[] { parent }.Concat(GetParentList(parentLookup, parent));
        }


        /// <summary>
        /// The 2D counterpart of GetNearFieldPoints3D. Here the interface angles for the correction
        /// are worked out from 2D line geometry, and IntermediateNodes is kept in
        /// ParentChainExclusive order without reversing.
        /// </summary>
        public static IEnumerable<Gate2D> GetNearFieldPoints2D(BeamTree bt, double nfLength)
        {
            var found = new List<Gate2D>();
            bt.RootNode.SearchWalkTree(
                (nd, oldDst, nextDst) =>
                {
                    if (nextDst <= 0 && oldDst > 0)
                    {
                        found.Add(new Gate2D
                        {
                            BeamTree2D = bt,
                            EndPointEndNode = nd,
                            EndPointLengthFromStart = nextDst + nd.Length,
                            IntermediateNodes = nd.ParentChainExclusive.ToList(),
                            StartNode = bt.RootNode,
                            StartPointEndNode = bt.RootNode,
                            StartPointLengthFromStart = 0
                        });
                    }
                    else if (!nd.ChildNodes.Any() && nextDst > 0)
                    {
                        found.Add(new Gate2D
                        {
                            BeamTree2D = bt,
                            EndPointEndNode = nd,
                            EndPointLengthFromStart = nd.Length,
                            IntermediateNodes = nd.ParentChainExclusive.ToList(),
                            StartNode = bt.RootNode,
                            StartPointEndNode = bt.RootNode,
                            StartPointLengthFromStart = 0
                        });
                    }
                    return false;
                },
                (nd, last) =>
                {
                    double correction = 1;

                    if (nd.Parent != bt.RootNode)
                    { 
                        double refracted_angle;
                        double beam_alpha_angle;
                        double old_v;

                        // For a straight incoming segment, the refracted angle is 90° minus the
                        // angle between the segment and the parent's intersect reference line. The
                        // old velocity is the node's constant velocity.
                        if (nd.IncomingBeamIsStraightLine)
                        {
                            var RefractedLine = new esgLine(nd.StartPoint, nd.Point);
                            var RefractedLine_angle = nd.Parent.IntersectRefLine.RelativeAngle(RefractedLine);
                            refracted_angle = 90 - RefractedLine_angle;
                            beam_alpha_angle = 90 - nd.Parent.AngleIntersect;
                            old_v = nd.Velocity;
                        }
                        else
                        { 
                            var VelocityComparison2 = Math.Abs(nd.IncomingBeamStartWorldAngle - nd.Parent.IntersectRefLine.Angle);
                            // Folds the direction difference into 0..90°. For example, 120°
                            // becomes 60°, giving a refracted angle of 30°.
                            if (VelocityComparison2 > 90) VelocityComparison2 = 180 - VelocityComparison2;
                             refracted_angle = 90 - VelocityComparison2;
                              beam_alpha_angle = 90 - nd.Parent.AngleIntersect;
                            old_v = nd.IncomingBeamStartVelocity;
                        }

                        // The velocity on the far side of the interface comes from the parent. For
                        // a curved incoming path, that is the velocity at the end of the path.
                        var new_v = nd.Parent.IncomingBeamIsStraightLine ? nd.Parent.Velocity : nd.Parent.IncomingBeamEndVelocity;

                         correction = UTBeam.AdjustNearFieldFactor(new_v, old_v, refracted_angle, beam_alpha_angle);
                    }

                    var next = last * correction - nd.Length;
                    return next;
                },
                nfLength);

            return found;
        }

        /// <summary>
        /// Sets beamTree.NearField and returns near-field gates, with two paths. A 2D tree built
        /// from a 3D tree gets its gates from the 3D source, projected into 2D. Its NearField is
        /// found by extending past the node where the beam meets the piece. A plain 2D tree takes
        /// its NearField from its first segment and its gates from GetNearFieldPoints2D.
        /// </summary>
        public static IEnumerable<Gate2D> RenderNearField(
            BeamTree beamTree,
            double refractedAngle,
            double nfLength,
            VelocityModes velocityMode,
            Func<BeamTree3D, BeamNode3D> GetPieceIntersectNode,
            Func<double, double> AlphaAngle,
            Func<double, double, double, double> NearFieldCorrected)
        {
            if (beamTree.sourceBeamTree3dBuilderResult is BeamTree3D.BeamTree2DBuilderResult)
            {
                BeamTree3D.BeamTree2DBuilderResult sourceResult = (BeamTree3D.BeamTree2DBuilderResult)beamTree.sourceBeamTree3dBuilderResult;
                BeamTree3D ourTreeSource = sourceResult.SourceTree;
                BeamNode3D intersectPieceNode = GetPieceIntersectNode(ourTreeSource);
                if (intersectPieceNode == null) return Enumerable.Empty<Gate2D>();
                var points = BeamsetHelpers.GetNearFieldPoints3D(ourTreeSource, nfLength);
                // Select is deferred, so GetGate2D runs only when the caller enumerates the
                // result.
                var points2 = points.Select(p => p.GetGate2D(beamTree));
                var path = ourTreeSource.GetBeamNodePathFromBeamset(velocityMode);
                int intersectIndex = path.IndexOf(intersectPieceNode);
                if (intersectIndex < 0) throw new ApplicationException();
                // When nothing follows the intersect node, the method returns early and NearField
                // is left unchanged.
                if (path.Count <= intersectIndex + 1) return Enumerable.Empty<Gate2D>();
                var nextNode = path[intersectIndex + 1];
                if (!(nextNode.Incoming.TravelPath is ConstantTravelPath)) throw new NotImplementedException();

                // Sums the travel lengths of every path node up to and including the intersect
                // node.
                double wedgePathDistance = Enumerable.Range(0, intersectIndex + 1).Sum(n => path[n].Incoming.TravelLength);

                double modifiedSegmentLength = NearFieldCorrected(intersectPieceNode.Incoming.TravelLength, nextNode.Incoming.StartRefractedAngle.Degrees, intersectPieceNode.Incoming.EndAlphaAngle.Degrees);

                // The corrected length reaches past the intersect node, so the near field ends
                // part-way along the next segment. For example, with a wedge distance of 20 and a
                // corrected length of 35, the point is 15 along nextNode's start ray, mapped to 2D
                // and measured along the 2D path.
                if (modifiedSegmentLength > wedgePathDistance)
                {
                    var overElementDistancePoint = nextNode.Incoming.StartRay.PointAtDistance(modifiedSegmentLength - wedgePathDistance);
                    var FPoint = sourceResult.Builder.GetPoint2D(overElementDistancePoint);
                    var nfPointLength = beamTree.GetPathLengthToPoint(FPoint);

                    beamTree.NearField = nfPointLength;
                }
                else
                {
                    beamTree.NearField = 0;
                }
                return points2;
            }
            else
            {
                var firstSegment = beamTree.FirstLine();
                if (firstSegment == null) return Enumerable.Empty<Gate2D>();
                // Corrects the first segment's length using the refracted angle and its matching
                // alpha angle.
                beamTree.NearField = NearFieldCorrected(firstSegment.Length, refractedAngle, AlphaAngle(refractedAngle));
                var points = GetNearFieldPoints2D(beamTree, nfLength);
                return points;
            }
        }



        /// <summary>
        /// Draws a catch beam as a straight line between the start and end of the catch node's
        /// travel path. The 2D graphics, projected through the builder, are hidden in 3D. A
        /// separate graphic carries the 3D line instead, coloured like the first 2D graphic.
        /// beamTree must come from a 3D builder, and DrawCatchBeam must yield at least one graphic
        /// for First to succeed.
        /// </summary>
        public static void AddCatchGraphics3D(esgLayer layer, BeamTree beamTree, UTBeam3D.CatchResult catchResult, bool Ghosted)
        {
            var builderResult = beamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
            var builder = builderResult.Builder;

            var travelForDrawing = catchResult.NewNode.Incoming.TravelPath;
            if (!(travelForDrawing is ConstantTravelPath)) throw new NotImplementedException();
            var dentLine = new Line(travelForDrawing.PathCurve.StartPoint, travelForDrawing.PathCurve.EndPoint);

            var dentLine2d = new esgLine(builder.GetPoint2D(dentLine.StartPoint), builder.GetPoint2D(dentLine.EndPoint));
            var grfx = UTBeam.DrawCatchBeam(beamTree, Ghosted, dentLine2d).ToList();
            foreach (var g in grfx) g.Hide3D = true;
            layer.AddRange(grfx);



            var g1 = new esgGraphic { Reflective = true, Name = "dummy catch line", Color = grfx.First().Color, ApplyAlphaTo3D = false };
            g1.SetGet3DEntitiesSimple(dentLine, g1);
            layer.Add(g1);
        }



        /// <summary>
        /// Multiplies the backward coefficients of each qualifying node from finalNode up its
        /// chain. With a seed of 1.0, an empty chain gives 1. For example, factors of 0.8 and 0.5
        /// give 0.4.
        /// </summary>
        public static double CalculateTotalTRSoundDropOverPath_Backwards(BeamNode3D finalNode) =>
            finalNode.ParentChainInclusive.Where(nd => nd.Parent?.Parent != null)    // Where: exclude both (a) the RootNode/TransducerNode - which won't have a TR calc performed
                                                                                          // and (b) the BeamNode which originally reflected off of the TransducerNode, which will fail the TR calculation typically due to the front wall's material not being present in the material lookup
                .Aggregate(1.0, (acc, nd) => acc * CalculateSoundDropOverPreviousNode_Backwards(nd));


        /// <summary>
        /// The forward version, with the same node filter as the backwards product, using each
        /// node's forward coefficient.
        /// </summary>
        public static double CalculateTotalTRSoundDropOverPath(BeamNode3D finalNode) =>
            finalNode.ParentChainInclusive.Where(nd => nd.Parent?.Parent != null)
                .Aggregate(1.0, (acc, nd) => acc * CalculateSoundDropOverPreviousNode(nd));

        /// <summary>
        /// The same product over 2D nodes.
        /// </summary>
        public static double CalculateTotalTRSoundDropOverPath(MiraRa.BeamNode finalNode) =>
            finalNode.ParentChainInclusive.Where(nd => nd.Parent?.Parent != null)
                .Aggregate(1.0, (acc, nd) => acc * CalculateSoundDropOverPreviousNode(nd));

        /// <summary>
        /// Works out coefficients at the interface the beam crossed from parent to node. It picks
        /// the value that matches the node's reflect/refract kind and sound mode.
        /// </summary>
        public static double CalculateSoundDropOverPreviousNode(MiraRa.BeamNode node)
        {
            if (node.Parent == null) throw new ArgumentException();
            var coeff = CalculateTRCoefficients(node.Parent, node);
            return coeff.GetTRValue(node.GetBeamNodeDescriptor());
        }

        public static double CalculateSoundDropOverPreviousNode(this BeamNode3D node)
        {
            if (node.Parent == null) throw new ArgumentException();
            var coeff = CalculateTRCoefficients(node.Parent, node);
            return coeff.GetTRValue(node.GetBeamNodeDescriptor());
        }
        /// <summary>
        /// Works out coefficients for travel in reverse, from node back into its parent's medium.
        /// It uses a descriptor computed for that reversed direction.
        /// </summary>
        public static double CalculateSoundDropOverPreviousNode_Backwards(BeamNode3D node)
        {
            if (node.Parent == null) throw new ArgumentException();
            var coeff = CalculateTRCoefficients_Backwards(node.Parent, node);
            var desc = BeamNode3D.CalcBackwardsBeamNodeDescriptorForParent(node.Parent, node);
            return coeff.GetTRValue(desc);
        }

        /// <summary>
        /// Any descriptor that is not Reflect counts as transmitted, and any mode that is not
        /// Compression counts as shear.
        /// </summary>
        public static double GetTRValue(this TRCoefficients coeff, BeamNodeDescriptor desc)
        {
            if (desc.ReflectRefract == ReflectRefract.Reflect)
            {
                if (desc.SoundMode == SoundModes.Compression) return coeff.ReflectCompress;
                else return coeff.ReflectShear;
            }
            else
            {
                if (desc.SoundMode == SoundModes.Compression) return coeff.TransmitCompress;
                else return coeff.TransmitShear;
            }
        }

        /// <summary>
        /// Material1 is the medium the node's incoming path travels through at the node point.
        /// Material2 is the next node's medium or, failing that, the intersected geometry's
        /// material. If either is missing, Invalid is returned. The incidence angle is the incoming
        /// path's end alpha angle, and Item2 of the calculator result holds the coefficients.
        /// </summary>
        public static TRCoefficients CalculateTRCoefficients(BeamNode3D node, BeamNode3D nextNode = null)
        {
            var result = node.Incoming;

            var Material1 = result.TravelGeometry?.GetMaterial(node.Point)?.RayTraceMaterial;
            var Material2 = nextNode?.Incoming?.TravelGeometry?.GetMaterial(node.Point)?.RayTraceMaterial
                ?? result.IntersectGeometry?.GetMaterial(node.Point)?.RayTraceMaterial;
            if (Material1 == null || Material2 == null) return TRCoefficients.Invalid;
            var theta = result.EndAlphaAngle.Degrees;
            var wavemode = result.SoundMode == SoundModes.Compression ? WaveMode.Compression : WaveMode.Shear;
            var coeff = TRCalculator.Calculate(wavemode == WaveMode.Compression, theta, Material1, Material2).Item2;
            return coeff;
        }

        /// <summary>
        /// Reverses the media: the beam is taken as leaving the next node's medium into the node's
        /// medium. The incidence angle is the next segment's start refracted angle.
        /// </summary>
        public static TRCoefficients CalculateTRCoefficients_Backwards(BeamNode3D node, BeamNode3D nextNode)
        {
            var Material1 = nextNode?.Incoming?.TravelGeometry?.GetMaterial(node.Point)?.RayTraceMaterial;
            var Material2 = node?.Incoming?.TravelGeometry?.GetMaterial(node.Point)?.RayTraceMaterial;
            if (Material1 == null || Material2 == null) return TRCoefficients.Invalid;
            var theta = nextNode.Incoming.StartRefractedAngle.Degrees;
            var wavemode = nextNode.Incoming.SoundMode == SoundModes.Compression ? WaveMode.Compression : WaveMode.Shear;
            var coeff = TRCalculator.Calculate(wavemode == WaveMode.Compression, theta, Material1, Material2).Item2;
            return coeff;
        }

        public static TRCoefficients CalculateTRCoefficients(MiraRa.BeamNode node, MiraRa.BeamNode nextNode = null)
        {
            var Material1 = node.Geometry?.Material?.RayTraceMaterial;
            var Material2 = nextNode?.Geometry?.Material?.RayTraceMaterial
                ?? node.Reflector?.Material?.RayTraceMaterial;
            if (Material1 == null || Material2 == null) return TRCoefficients.Invalid;
            // AngleIntersect is measured from the surface, so it is converted to the angle from
            // the normal. For example, 60° becomes 30°.
            var theta = 90 - node.AngleIntersect;
            var wavemode = node.SoundMode == SoundModes.Compression ? WaveMode.Compression : WaveMode.Shear;
            var coeff = TRCalculator.Calculate(wavemode == WaveMode.Compression, theta, Material1, Material2).Item2;
            return coeff;
        }

        /// <summary>
        /// Inner keeps its empty initializer list, so Success is false and All yields only the two
        /// nulls.
        /// </summary>
        internal static SpreadResultResult EmptySpreadResult() => new SpreadResultResult
        {
            SpreadBottom = null,
            SpreadTop = null,
        };

        /// <summary>
        /// Holds two per-step callbacks that the fan tracing calls with the step's parameters and
        /// the original top tree. One callback gives the spread angle in degrees, and the other
        /// chooses which direction the rotation starts from. PlaneNormal supplies the rotation axis
        /// direction and the point it passes through.
        /// </summary>
        public class SpreadOptions
        {
            public SpreadOptions(
                CalcBeamSpreadAngleDegreesDelegate calcBeamSpread,
                CalcSpreadBaseDelegate calcSpreadBase,
                ImmutableRay3D planeNormal,
                int minInnerBeams = 40,
                int maxInnerBeams = 500)
            {
                CalcBeamSpreadAngleDegrees = calcBeamSpread;
                CalcSpreadBase = calcSpreadBase;
                MinInnerBeams = minInnerBeams;
                MaxInnerBeams = maxInnerBeams;
                PlaneNormal = planeNormal;
            }

            public enum SpreadBase
            {
                Standard,
                OriginalBeamPath
            }

            public delegate double CalcBeamSpreadAngleDegreesDelegate(RayTraceParameters pm, BeamTree3D originalBeamTree);

            public delegate SpreadBase CalcSpreadBaseDelegate(RayTraceParameters pm, BeamTree3D originalBeamTree);

            public CalcBeamSpreadAngleDegreesDelegate CalcBeamSpreadAngleDegrees;
            public CalcSpreadBaseDelegate CalcSpreadBase;

            public ImmutableRay3D PlaneNormal;
            public int MinInnerBeams;
            public int MaxInnerBeams;

            /// <summary>
            /// Spreads by firstBeamSpread when Skip is 1 and by the sound-mode-dependent value when
            /// Skip is 2. Every other step gets no spread.
            /// </summary>
            public static SpreadOptions CreateMatch2D(
                double firstBeamSpread, Func<SoundModes, double> firstRefractionSpread, ImmutableRay3D planeNormal, int minInnerBeams = 40, int maxInnerBeams = 500)
            {
                var refraction = new CalcBeamSpreadAngleDegreesDelegate(
                    (pm, bt) => {
                    if (pm.Skip == 1) return firstBeamSpread;
                    if (pm.Skip == 2) return firstRefractionSpread(pm.SoundMode);
                    return 0;
                });
                return CreateMatch2D(refraction, planeNormal, minInnerBeams, maxInnerBeams);
            }

            /// <summary>
            /// Uses refractionSpread for Skip values 1 and 2 only. At Skip 2, the rotation starts
            /// from the top/bottom blend of the matching original node rather than the current ray.
            /// </summary>
            public static SpreadOptions CreateMatch2D(
                CalcBeamSpreadAngleDegreesDelegate refractionSpread, ImmutableRay3D planeNormal, int minInnerBeams = 40, int maxInnerBeams = 500)
            {
                var spread = new CalcBeamSpreadAngleDegreesDelegate((pm, bt) =>
                {
                    if (pm.Skip == 1) return refractionSpread(pm, bt);
                    if (pm.Skip == 2) return refractionSpread(pm, bt);
                    return 0;
                });
                var spreadBase = new CalcSpreadBaseDelegate((pm, bt) =>
                {
                    if (pm.Skip == 1) return SpreadBase.Standard;
                    if (pm.Skip == 2) return SpreadBase.OriginalBeamPath;
                    return SpreadBase.Standard;
                });
                return new SpreadOptions(spread, spreadBase, planeNormal, minInnerBeams, maxInnerBeams);
            }

            /// <summary>
            /// Spreads only at the Skip 1 step and always rotates from the current ray direction.
            /// </summary>
            public static SpreadOptions CreateOnlyAtOrigin(
                double firstBeamSpread, ImmutableRay3D planeNormal, int minInnerBeams = 40, int maxInnerBeams = 500)
            {
                return new SpreadOptions(
                    (pm, bt) => pm.Skip == 1 ? firstBeamSpread : 0,
                    (pm, bt) => SpreadBase.Standard,
                    planeNormal,
                    minInnerBeams,
                    maxInnerBeams);
            }
        }

        /// <summary>
        /// Success needs both boundary traces. Boundaries always has two entries, which may be
        /// null. All lists the boundaries first and then the inner beams.
        /// </summary>
        public class SpreadResultResult
        {
            public BeamTree3D SpreadBottom;
            public BeamTree3D SpreadTop;
            public List<BeamTree3D> Inner = new List<BeamTree3D>();

            public bool Success { get => this.SpreadBottom != null && this.SpreadTop != null; }

            public IEnumerable<BeamTree3D> Boundaries { get => new[] { this.SpreadBottom, this.SpreadTop }; }
            public IEnumerable<BeamTree3D> All { get => this.Boundaries.Concat(this.Inner); }
        }
    }
}
