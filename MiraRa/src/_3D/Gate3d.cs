/*
 * Finds and represents gates: stretches of beam path in a 3D beam tree that lie between two
 * path-length distances from a start node. GetGatesHalfPath walks the tree depth first through
 * SearchGates, adding up path-curve lengths along each branch. A gate opens in the node whose
 * incoming path contains the start distance and closes where the end distance falls, or at a leaf.
 * Each branch below gets its own clone, so one start node can yield several gates. TravelPaths
 * cuts the covered pieces out of the nodes' incoming travel paths, and GetGate2D maps a gate onto
 * a 2D beam tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils;
using devDept.Geometry;

namespace MiraRa._3D
{
    public class Gate3D
    {
        /// <summary>
        /// Nodes whose whole incoming path lies inside the gate, in walk order; StartPointEndNode
        /// and EndPointEndNode are never added.
        /// </summary>
        public List<BeamNode3D> IntermediateNodes = new List<BeamNode3D>();
        public BeamNode3D StartNode;
        public BeamNode3D StartPointEndNode;
        public BeamNode3D EndPointEndNode;
        /// <summary>
        /// Offset into StartPointEndNode's incoming path, measured from that path's start, where
        /// the gate begins; EndPointLengthFromStart is the same offset for the end node.
        /// </summary>
        public double StartPointLengthFromStart;
        public double EndPointLengthFromStart;
        public ImmutableRay3D StartRay => StartPointEndNode.Incoming.TravelPath.RayAtDistance(StartPointLengthFromStart);
        public ImmutableRay3D EndRay => EndPointEndNode.Incoming.TravelPath.RayAtDistance(EndPointLengthFromStart);

        public double Length()
        {
            return TravelPaths().Sum(path => path.Length);
        }

        /// <summary>
        /// When start and end share a node, a single subsection is returned; otherwise the tail of
        /// the start path from t1, each intermediate path whole, then the head of the end path up
        /// to t2. Example: start offset 5 in a 10-long path and end offset 15 in the next node give
        /// pieces of 5 and 15, so Length() is 20.
        /// </summary>
        public IEnumerable<ITravelPath> TravelPaths()
        {
            var startPath = StartPointEndNode.Incoming.TravelPath;
            var endPath = EndPointEndNode.Incoming.TravelPath;
            var t1 = startPath.tAtDistance(StartPointLengthFromStart);
            var t2 = endPath.tAtDistance(EndPointLengthFromStart);

            if (StartPointEndNode == EndPointEndNode)
            {
                yield return startPath.GetSubsection(t1, t2);
                yield break;
            }

            yield return startPath.GetSubsection(t1, startPath.tMax);
            foreach (var node in IntermediateNodes)
                yield return node.Incoming.TravelPath;
            yield return endPath.GetSubsection(0, t2);
        }

        public Gate3D Clone()
        {
            var ret =  MemberwiseClone() as Gate3D;
            // MemberwiseClone shares the list reference, so it is copied here; otherwise nodes
            // added on one branch during SearchGates would show up in gates on sibling branches.
            ret.IntermediateNodes = new List<BeamNode3D>(ret.IntermediateNodes);
            return ret;
        }

        public Gate2D GetGate2D(BeamTree beamTree)
        {
            var ret = new Gate2D { Source3D = this };
            var buildRes = beamTree.sourceBeamTree3dBuilderResult as BeamTree3D.BeamTree2DBuilderResult;
            // The tree must have been built by the BeamTree3D 2D builder, whose node mappings and
            // projection are needed below.
            if (buildRes == null)
                throw new ArgumentException("beamTree builder not set");
            // Endpoints are turned into 3D points, projected to 2D and re-measured by closest
            // point along the mapped 2D nodes, rather than copying the 3D offsets.
            var start1 = StartPointEndNode.Incoming.TravelPath.PointAtDistance(StartPointLengthFromStart);
            var start3 = EndPointEndNode.Incoming.TravelPath.PointAtDistance(EndPointLengthFromStart);
            esgPoint start2 = buildRes.Builder.Project.getesgPoint(start1);
            esgPoint start4 = buildRes.Builder.Project.getesgPoint(start3);
            ret.BeamTree2D = beamTree;
            ret.StartNode = buildRes.SourceMappings[StartNode];
            ret.StartPointEndNode = buildRes.SourceMappings[StartPointEndNode];
            ret.EndPointEndNode = buildRes.SourceMappings[EndPointEndNode];
            ret.StartPointLengthFromStart = ret.StartPointEndNode.LengthAtClosestPointTo(start2);
            ret.EndPointLengthFromStart = ret.EndPointEndNode.LengthAtClosestPointTo(start4);
            ret.IntermediateNodes = IntermediateNodes.Select(nd => buildRes.SourceMappings[nd]).ToList();
            return ret;
        }

        public static IEnumerable<Gate3D> GetGatesDepth(CoordinateFrame probeCoordinates, BeamTree3D tree, BeamNode3D startNode, double gateStart, double gateLength, BeamNode3D firstInsidePieceNode=null)
        {
            // The returned function converts depths into path lengths along the beam; a null
            // function or a null result for either end yields no gates.
            var distanceFun = GateFocusHelpers.GetDepthDistanceFromPlane(probeCoordinates, tree, startNode, firstInsidePieceNode);
            var gateStart2 = distanceFun?.Invoke(gateStart);
            var gateEnd = distanceFun?.Invoke(gateStart+gateLength);
            if (!gateStart2.HasValue || !gateEnd.HasValue)
                return Enumerable.Empty<Gate3D>();
            return GetGatesHalfPath(tree, startNode, gateStart2.Value, gateEnd.Value-gateStart2.Value);
        }

        public static IEnumerable<Gate3D> GetGatesHalfPath(BeamTree3D tree, BeamNode3D startNode, double gateStart, double gateLength)
        {
            var gateEnd = gateStart + gateLength;

            // Each child branch is searched separately, with accumulated path length starting at 0
            // at startNode.
            foreach (var child in startNode.ChildNodes)
                foreach (var gate in SearchGates(startNode, child, gateStart, gateEnd, null, 0))
                    yield return gate;
        }

        private static IEnumerable<Gate3D> SearchGates(BeamNode3D startNode, BeamNode3D nd, double gateStart, double gateEnd, Gate3D currGate, double startPathLength)
        {
            var path = nd.Incoming.TravelPath;
            // nextPathLength is the accumulated length at the end of nd's path; the half-open
            // range from startPathLength to nextPathLength decides which node holds a distance, so
            // a distance exactly on a boundary belongs to the later node.
            var nextPathLength = startPathLength + path.PathCurve.Length();

            if (currGate == null && gateStart >= startPathLength && gateStart < nextPathLength)
                currGate = new Gate3D {StartNode = startNode, StartPointEndNode = nd, StartPointLengthFromStart = gateStart - startPathLength};

            if (currGate != null)
            {
                if (gateEnd >= startPathLength && gateEnd < nextPathLength)
                {
                    currGate.EndPointEndNode = nd;
                    currGate.EndPointLengthFromStart = gateEnd - startPathLength;
                    yield return currGate;
                    yield break;
                }
                // At a leaf the gate closes at the end of the last path even if gateEnd lies
                // further out, so a gate can be shorter than requested.
                if (!nd.ChildNodes.Any())
                {
                        currGate.EndPointEndNode = nd;
                        currGate.EndPointLengthFromStart = nd.Incoming.TravelLength;
                    yield return currGate;
                    yield break;
                }

                // The start node is skipped because its path is already covered from the start
                // offset.
                if (nd != currGate.StartPointEndNode)
                    currGate.IntermediateNodes.Add(nd);
            }
            // Branches where gateStart is never reached yield nothing.
            foreach (var child in nd.ChildNodes)
                foreach (var gate in SearchGates(startNode, child, gateStart, gateEnd, currGate?.Clone(), nextPathLength))
                    yield return gate;
        }
    }
}
