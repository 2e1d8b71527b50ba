/*
 * Works as the 3D counterpart of the focus search. A focus setting becomes a path length along the
 * first straight leg from the start node, and each branch of the BeamNode3D tree that reaches that
 * length yields a Gate3D ending there. Segment geometry comes from each node's Incoming travel
 * path and length rather than from a tree lookup. CropBeamAtFocusPoint runs the same search, then
 * chops each found end node at its local distance.
 */
namespace MiraRa._3D
{
    using System.Collections.Generic;
    using System.Linq;

    public class FocusPoint3D
    {
        public static IEnumerable<Gate3D> GetFocusPoints(FocusMarker focusType, CoordinateFrame probeCoordinates, 
            BeamNode3D startNode, double focusLength, BeamNode3D firstInsidePieceNode = null)
        {
            // Focus types other than those checked below keep focusLength as the path length.
            double? t = focusLength;

            if (focusType == MiraRa._3D.FocusMarker.Depth)
                t = GateFocusHelpers.GetDepthDistanceFromPlane(probeCoordinates, startNode.Tree, startNode, firstInsidePieceNode)?.Invoke(focusLength);
            else if (focusType == MiraRa._3D.FocusMarker.Projection)
                t = GateFocusHelpers.GetProjectionDistanceFromPlane(probeCoordinates, startNode.Tree, startNode, firstInsidePieceNode)?.Invoke(focusLength);
            else if (focusType == MiraRa._3D.FocusMarker.FocusNone)
                t = GateFocusHelpers.GetNoFocusDistanceFromPlane(probeCoordinates, startNode.Tree, startNode, firstInsidePieceNode)?.Invoke(0);

            // Null here also covers the helper returning no function at all (a start node without
            // children), through the ?. calls.
            if (!t.HasValue)
                return Enumerable.Empty<Gate3D>();

            return GetFocusPoints_HalfPath(startNode, t.Value);
        }

        public static IEnumerable<Gate3D> GetFocusPoints_HalfPath(BeamNode3D startNode, double focusLength)
        {
            double start = 0;

            // Each child is a separate branch starting at path length 0; start fields are set here
            // because the search only fills in the end point.
            foreach (var nd in startNode.ChildNodes)
                foreach (var gate in GetFocusPointsSearch(nd, focusLength, start, nd))
                {
                    gate.StartNode = nd;
                    gate.StartPointEndNode = nd;
                    gate.StartPointLengthFromStart = 0;

                    yield return gate;
                }
        }

        private static IEnumerable<Gate3D> GetFocusPointsSearch(BeamNode3D node, double focusLength, double startPathLength, BeamNode3D startNode)
        {
            var path = node.Incoming.TravelPath;
            // Accumulated path length at the end of this node's incoming segment; the segment
            // covers [startPathLength, nextPathLength).
            var nextPathLength = startPathLength + node.Incoming.TravelLength;

            if (focusLength >= startPathLength && focusLength < nextPathLength)
            {
                // The offset inside this segment becomes a point, then a curve parameter, then a
                // length along the same path.
                var pointOnCurve = node.Incoming.TravelPath.PointAtDistance(focusLength - startPathLength);
                var tOnCurve = path.tAtClosestPoint(pointOnCurve);
                var lengthToT = path.Distanceatt(tOnCurve);

                yield return new Gate3D { EndPointEndNode = node, EndPointLengthFromStart = lengthToT };
                yield break;
            }

            foreach (var nxtNode in node.ChildNodes)
                foreach (var gate in GetFocusPointsSearch(nxtNode, focusLength, nextPathLength, startNode))
                {
                    // Nodes are prepended as the recursion unwinds, giving travel order and
                    // leaving out the first and the end segment.
                    if (node != startNode)
                        gate.IntermediateNodes.Insert(0, node);

                    yield return gate;
                }
        }

        /// <summary>
        /// Every branch that reaches the focus length is chopped; branches ending before it are
        /// untouched, since the search yields nothing for them.
        /// </summary>
        public static void CropBeamAtFocusPoint(FocusMarker focusType, CoordinateFrame probeCoordinates, BeamNode3D startNode, double focusLength)
        {
            var tree = startNode.Tree;
            foreach (var gate in GetFocusPoints(focusType, probeCoordinates, startNode, focusLength))
                gate.EndPointEndNode.ChopAtDistance(gate.EndPointLengthFromStart);
        }
    }
}
