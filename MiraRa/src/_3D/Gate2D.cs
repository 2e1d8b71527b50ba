/*
 * Describes a stretch of 2D beam path, from a start point (a node plus a distance into its
 * segment) through whole intermediate nodes to an end point. GetGatesDepth turns depth limits into
 * path lengths with GateFocusHelpers. GetGatesHalfPath then walks every branch from the start
 * node, opening a gate where its start falls and closing it where its end falls or at a leaf.
 * TravelPaths, StartRay, EndRay and Length all need BeamTree2D, which the static builders set
 * before yielding.
 */
namespace MiraRa._3D
{
    using MathUtils;
    using System.Collections.Generic;
    using System.Linq;

    public class Gate2D
    {
        /// <summary>
        /// Needed by every path lookup below; SearchGates leaves it unset until GetGatesHalfPath
        /// assigns it.
        /// </summary>
        public BeamTree BeamTree2D;
        public Gate3D Source3D;

        public BeamNode StartNode;
        public BeamNode StartPointEndNode;
        public BeamNode EndPointEndNode;
        public double StartPointLengthFromStart;
        public double EndPointLengthFromStart;

        /// <summary>
        /// For a single node, yields one piece from startT to endT. Otherwise it yields the rest of
        /// the start segment, each intermediate segment whole, and the end segment up to endT.
        /// </summary>
        public IEnumerable<ITravelPath> TravelPaths()
        {
            var startPath = StartPointEndNode.TravelPath(BeamTree2D);
            var endPath = EndPointEndNode.TravelPath(BeamTree2D);

            var startT = startPath.tAtDistance(StartPointLengthFromStart);
            var endT = endPath.tAtDistance(EndPointLengthFromStart);

            if (StartPointEndNode == EndPointEndNode)
            {
                yield return startPath.GetSubsection(startT, endT);
                yield break;
            }

            yield return startPath.GetSubsection(startT, startPath.tMax);

            foreach (var p in IntermediateNodes)
                yield return p.TravelPath(BeamTree2D);

            yield return endPath.GetSubsection(0, endT);
        }

        public MathUtils.ImmutableRay3D StartRay => this.StartPointEndNode.TravelPath(this.BeamTree2D).RayAtDistance(this.StartPointLengthFromStart);
        public MathUtils.ImmutableRay3D EndRay => this.EndPointEndNode.TravelPath(this.BeamTree2D).RayAtDistance(this.EndPointLengthFromStart);

        public double Length()
        {
            return TravelPaths().Sum(path => path.Length);
        }

        /// <summary>
        /// Memberwise copy plus a fresh IntermediateNodes list, so branches cloned from one partial
        /// gate can add nodes without affecting each other; node references stay shared.
        /// </summary>
        public Gate2D Clone()
        {
            var cpy = MemberwiseClone() as Gate2D;
            cpy.IntermediateNodes = new List<BeamNode>(cpy.IntermediateNodes);
            return cpy;
        }

        public static IEnumerable<Gate2D> GetGatesDepth(CoordinateFrame probeCoordinates, BeamTree tree, 
            BeamNode startNode, double gateStart, double gateLength, BeamNode firstInsidePieceNode = null)
        {
            var depthProjection = GateFocusHelpers.GetDepthDistanceFromPlane(probeCoordinates, tree, startNode, firstInsidePieceNode);

            // Both limits go through the same mapping and the gate length is their difference;
            // e.g. if depths 10 and 15 map to path lengths 14 and 21, the search gets start 14 and
            // length 7.
            var gateStartOffset = depthProjection?.Invoke(gateStart);
            var gateEndOffset = depthProjection?.Invoke(gateStart + gateLength);

            // Yields no gates when the start node has no children or either plane is not crossed.
            if (!gateStartOffset.HasValue || !gateEndOffset.HasValue)
                return Enumerable.Empty<Gate2D>();

            return GetGatesHalfPath(tree, startNode, gateStartOffset.Value, gateEndOffset.Value - gateStartOffset.Value);
        }

        public static IEnumerable<Gate2D> GetGatesHalfPath(BeamTree tree, BeamNode startNode, double gateStart, double gateLength)
        {
            var gateEnd = gateStart + gateLength;

            foreach (var nd in startNode.ChildNodes)
                foreach (var gate in SearchGates(startNode, nd, gateStart, gateEnd, null, 0d))
                {
                    gate.BeamTree2D = tree;
                    yield return gate;
                }
        }

        public List<BeamNode> IntermediateNodes = new List<BeamNode>();

        /// <summary>
        /// Depth-first search along one branch: currGate is the partial gate inherited from the
        /// parent, or null while the start is not yet reached, and startPathLength is the path
        /// length where nd begins.
        /// </summary>
        private static IEnumerable<Gate2D> SearchGates(BeamNode startNode, BeamNode nd, double gateStart, double gateEnd, Gate2D currGate, double startPathLength)
        {
            var nextPathLength = startPathLength + nd.Length;

            // A gate opens once per branch, where gateStart falls in this node's half-open range,
            // at its offset inside the node.
            if (currGate == null && gateStart >= startPathLength && gateStart < nextPathLength)
                currGate = new Gate2D
                {
                    StartNode = startNode,
                    StartPointEndNode = nd,
                    StartPointLengthFromStart = gateStart - startPathLength,
                    IntermediateNodes = new List<BeamNode>()
                };

            if (currGate != null)
            {
                // Checked after opening, so a gate can start and end inside one node. E.g. chain
                // lengths 10, 15, 20 and gate 12 to 40: it opens in the second node at offset 2
                // and closes in the third (range [25,45)) at offset 15, with no intermediates.
                if (gateEnd >= startPathLength && gateEnd < nextPathLength)
                {
                    currGate.EndPointEndNode = nd;
                    currGate.EndPointLengthFromStart = gateEnd - startPathLength;
                    yield return currGate;

                    yield break;
                }

                // Reaching a leaf before gateEnd closes the gate at the end of that leaf, so it is
                // shorter than asked.
                if (!nd.ChildNodes.Any())
                {
                    currGate.EndPointEndNode = nd;
                    currGate.EndPointLengthFromStart = nd.Length;
                    yield return currGate;
                    yield break;
                }

                // The start-point node is kept in its own field, not in the list.
                if (nd != currGate.StartPointEndNode)
                    currGate.IntermediateNodes.Add(nd);
            }

            foreach (var nxtNode in nd.ChildNodes)
                foreach (var gate in SearchGates(startNode, nxtNode, gateStart, gateEnd, currGate?.Clone(), nextPathLength))
                    yield return gate;
        }
    }
}
