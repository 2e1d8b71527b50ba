using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MathUtils;
using System.Collections.Generic;

namespace MiraRa._3D
{
    /// <summary>
    /// Interface for a travel path through 3D space
    /// </summary>
    public interface ITravelPath
    {
        /// <summary>
        /// Determine the path parameter t of the path point closest to the given point
        /// </summary>
        double tAtClosestPoint(Point3D point);

        /// <summary>
        /// Determine the total length of this travel path
        /// </summary>
        double Length { get; }

        /// <summary>
        /// Determine if the travel path passes this plane
        /// </summary>
        bool Intersects(Plane plane, out Point3D point);

        /// <summary>
        /// Determine the total travel time
        /// </summary>
        double TravelTime_us();

        /// <summary>
        /// Determine the travel time (in microseconds) between path parameter times t1 to t2
        /// </summary>
        /// <param name="t1">A value in the range (0,1)</param>
        /// <param name="t2">A value in the range (0,1)</param>
        double TravelTime(double t1, double t2);

        /// <summary>
        /// Determine the travel time (in microseconds) for the given path parameter time
        /// </summary>
        /// <param name="t">A value in the range (0,1)</param>
        double TravelTimeAt(double t);

        /// <summary>
        /// Determine the velocity for the given path parameter time
        /// </summary>
        /// <param name="t">A value in the range (0,1)</param>
        double VelocityAt(double t);

        /// <summary>
        /// Returns a new path covering only the part between parameters t1 and t2.
        /// </summary>
        ITravelPath GetSubsection(double t1, double t2);

        /// <summary>
        /// Return the ICurve object used by devDept.
        /// </summary>
        ICurve PathCurve { get; }

        /// <summary>
        /// Returns the path parameter based on which distance you are along the line.  Usefull for synthesized A-scans.
        /// </summary>
        double tAtDistance(double distance);

        /// <summary>
        /// Returns the path parameter based on how much time has passed.  Useful for synthesized A-scans.
        /// </summary>
        double tAtTime(double us);

        /// <summary>
        /// Point on the path at the given distance along it, in the same length units as Length.
        /// </summary>
        Point3D PointAtDistance(double distance);

        /// <summary>
        /// Ray at the given distance along the path, with its origin on the path.
        /// </summary>
        ImmutableRay3D RayAtDistance(double distance);

        /// <summary>
        /// Returns how far along the line we are at the given parameter (0 - 1).
        /// </summary>
        double Distanceatt(double t);

        /// <summary>
        /// Gets the maximum value for the parameter (t).
        /// </summary>
        double tMax { get; }

        /// <summary>
        /// Points approximating the path by straight segments, in path order.
        /// </summary>
        IEnumerable<Point3D> PiecewiseApproximation();
    }
}
