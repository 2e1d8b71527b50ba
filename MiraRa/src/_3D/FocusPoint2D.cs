/*
 * Finds where a focus distance falls along a 2D beam tree and returns one Gate2D per branch that
 * reaches it. GetFocusPoints first turns the focus length into a path length, through a depth or
 * projection plane when asked. GetFocusPoints_HalfPath then walks each child of the start node
 * depth-first, adding up segment lengths until it finds the segment containing that length.
 */
namespace MiraRa._3D
{
    using System.Collections.Generic;
    using System.Linq;

    public class FocusPoint2D
    {
        public static IEnumerable<Gate2D> GetFocusPoints(FocusMarker focusType, CoordinateFrame probeCoordinates, BeamTree tree, BeamNode startNode, double focusLength, BeamNode firstInsidePieceNode = null)
        {
            // Focus types other than Depth and Projection use focusLength directly as a path
            // length.
            double? t = focusLength;

            if (focusType == MiraRa._3D.FocusMarker.Depth)
                t = GateFocusHelpers.GetDepthDistanceFromPlane(probeCoordinates, tree, startNode, firstInsidePieceNode)?.Invoke(focusLength);
            else if (focusType == MiraRa._3D.FocusMarker.Projection)
                t = GateFocusHelpers.GetProjectionDistanceFromPlane(probeCoordinates, tree, startNode, firstInsidePieceNode)?.Invoke(focusLength);

            // Null when the plane is not crossed or the start node has no children.
            if (!t.HasValue)
                return Enumerable.Empty<Gate2D>();

            return GetFocusPoints_HalfPath(tree, startNode, t.Value);
        }

        public static IEnumerable<Gate2D> GetFocusPoints_HalfPath(BeamTree tree, BeamNode startNode, double focusLength)
        {
            double start = 0;

            // Each child is its own branch starting at path length 0; its gates get tree and start
            // fields here, since the search fills in only the end.
            foreach (var nd in startNode.ChildNodes)
                foreach (var gate in GetFocusPointsSearch(tree, nd, focusLength, start, nd))
                {
                    gate.BeamTree2D = tree;
                    gate.StartNode = nd;
                    gate.StartPointEndNode = nd;
                    gate.StartPointLengthFromStart = 0;

                    yield return gate;
                }
        }

        private static IEnumerable<Gate2D> GetFocusPointsSearch(BeamTree tree, BeamNode node, double focusLength, double startPathLength, BeamNode startNode)
        {
            var path = node.TravelPath(tree);
            var nextPathLength = startPathLength + path.Length;

            // Half-open range, so a focus length exactly at a segment's end falls to the next
            // segment. E.g. segments of 10 and 15 with focus 18: the first covers [0,10), the
            // second [10,25) and takes offset 8.
            if (focusLength >= startPathLength && focusLength < nextPathLength)
            {
                // The offset becomes a point, then a curve parameter, then a length again, so the
                // stored length follows the path's own parameterisation.
                var pointOnCurve = path.PointAtDistance(focusLength - startPathLength);
                var tOnCurve = path.tAtClosestPoint(pointOnCurve);
                var lengthToT = path.Distanceatt(tOnCurve);

                yield return new Gate2D { EndPointEndNode = node, EndPointLengthFromStart = lengthToT };
                yield break;
            }

            foreach (var nxtNode in node.ChildNodes)
                foreach (var gate in GetFocusPointsSearch(tree, nxtNode, focusLength, nextPathLength, startNode))
                {
                    // Prepending while the recursion unwinds keeps intermediate nodes in travel
                    // order; the first segment is left out as the gate's start node, and the end
                    // node is stored separately.
                    if (node != startNode)
                        gate.IntermediateNodes.Insert(0, node);

                    yield return gate;
                }
        }
    }
}
