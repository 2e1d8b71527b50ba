/*
 * Builds functions that turn a distance measured against a plane in the probe's frame into a
 * distance along the beam's first straight leg. Each builder picks the first leg (the given node
 * or the start node's first child) and transforms its start ray by
 * probeCoordinates.AlignToOrigin(). The returned closure builds the requested plane for each input
 * and measures from the ray's start to where the ray meets it. The 2D overloads take BeamTree and
 * BeamNode, the 3D ones BeamTree3D and BeamNode3D, with the same planes.
 */
namespace MiraRa._3D
{
    using MathUtils;
    using System;
    using System.Linq;
    using devDept.Geometry;

    public static class GateFocusHelpers
    {
        /// <summary>
        /// Separate from FocusMarker; callers reach these values through the named wrapper methods.
        /// </summary>
        public enum Planes { FocusNone, Depth, Projection }
        public static Func<double, double?> GetDepthDistanceFromPlane(CoordinateFrame probeCoordinates, BeamTree tree,
            BeamNode startNode, BeamNode firstInsidePieceNode = null)
        {
            return GetDistanceFromPlane(Planes.Depth, probeCoordinates, tree, startNode, firstInsidePieceNode);
        }

        public static Func<double, double?> GetProjectionDistanceFromPlane(CoordinateFrame probeCoordinates,
            BeamTree tree, BeamNode startNode, BeamNode firstInsidePieceNode = null)
        {
            return GetDistanceFromPlane(Planes.Projection, probeCoordinates, tree, startNode, firstInsidePieceNode);
        }

        public static Func<double, double?> GetDistanceFromPlane(Planes planeType, CoordinateFrame probeCoordinates, 
            BeamTree tree, BeamNode startNode, BeamNode firstInsidePieceNode = null)
        {
            // A childless start node yields a function returning null for every input, so callers
            // get no distance rather than an exception.
            if (!startNode.ChildNodes.Any())
                return x => null;

            firstInsidePieceNode = firstInsidePieceNode ?? startNode.ChildNodes.First();

            // Only a straight first leg is supported; any other throws NotImplementedException.
            if (!firstInsidePieceNode.IncomingBeamIsStraightLine)
                throw new NotImplementedException();

            var coordinateFrame = probeCoordinates.AlignToOrigin();
            // Computed once and captured, so each call of the returned function only builds a
            // plane and intersects.
            var firstRay = firstInsidePieceNode.TravelPath(tree).RayAtDistance(0).Transformed(coordinateFrame);

            return distance =>
            {
                Plane plane = null;
                // Depth uses the plane z = -distance, Projection x = distance, anything else
                // (FocusNone) y = distance. E.g. Depth 10 with a ray starting at z = 0 and heading
                // down at 60 degrees from the Z axis gives 10 / cos 60 = 20.
                switch(planeType)
                {
                    case Planes.Depth:
                        plane = new Plane(new Point3D(0, 0, -distance), Vector3D.AxisZ);
                        break;
                    case Planes.Projection:
                        plane = new Plane(new Point3D(distance, 0, 0), Vector3D.AxisX);
                        break;
                    default:
                        plane = new Plane(new Point3D(0,distance, 0), Vector3D.AxisY);
                        break;
                }
                // No crossing gives null, which callers turn into no gate or focus point.
                if (!DevDeptStuff.IntersectRay(plane, firstRay, out var intersectPoint, false))
                    return null;

                // Measured from the ray's start, not from the frame origin.
                return firstRay.Point.DistanceTo(intersectPoint);
            };
        }

        public static Func<double, double?> GetDepthDistanceFromPlane(CoordinateFrame probeCoordinates, BeamTree3D tree,
            BeamNode3D startNode, BeamNode3D firstInsidePieceNode = null)
        {
            return GetDistanceFromPlane(Planes.Depth, probeCoordinates, tree, startNode, firstInsidePieceNode);
        }

        public static Func<double, double?> GetProjectionDistanceFromPlane(CoordinateFrame probeCoordinates,
            BeamTree3D tree, BeamNode3D startNode, BeamNode3D firstInsidePieceNode = null)
        {
            return GetDistanceFromPlane(Planes.Projection, probeCoordinates, tree, startNode, firstInsidePieceNode);
        }
        public static Func<double, double?> GetNoFocusDistanceFromPlane(CoordinateFrame probeCoordinates, BeamTree3D tree,
        BeamNode3D startNode, BeamNode3D firstInsidePieceNode = null)
        {
            return GetDistanceFromPlane(Planes.FocusNone, probeCoordinates, tree, startNode, firstInsidePieceNode);
        }
        public static Func<double, double?> GetDistanceFromPlane(Planes planeType, CoordinateFrame probeCoordinates,
            BeamTree3D tree, BeamNode3D startNode, BeamNode3D firstInsidePieceNode = null)
        {
            // Unlike the 2D overload, a childless start node returns no function at all, so
            // callers must use ?.Invoke.
            if (!startNode.ChildNodes.Any())
                return null;

            firstInsidePieceNode = firstInsidePieceNode ?? startNode.ChildNodes.First();

            // Only a ConstantTravelPath first leg is supported; any other throws
            // NotImplementedException.
            if (!(firstInsidePieceNode.Incoming.TravelPath is ConstantTravelPath))
                throw new NotImplementedException();

            var coordinateFrame = probeCoordinates.AlignToOrigin();
            // Uses the 3D node's own StartRay instead of a tree lookup.
            var firstRay = firstInsidePieceNode.Incoming.StartRay.Transformed(coordinateFrame);

            return distance =>
            {
                Plane plane = null;
                switch (planeType)
                {
                    case Planes.Depth:
                        plane = new Plane(new Point3D(0, 0, -distance), Vector3D.AxisZ);
                        break;
                    case Planes.Projection:
                        plane = new Plane(new Point3D(distance, 0, 0), Vector3D.AxisX);
                        break;
                    default:
                        plane = new Plane(new Point3D(0, distance, 0), Vector3D.AxisY);
                        break;
                }
                if (!DevDeptStuff.IntersectRay(plane, firstRay, out var intersectPoint, false))
                    return null;

                return firstRay.Point.DistanceTo(intersectPoint);
            };
        }
    }
}
