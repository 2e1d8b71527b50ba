/*
 * Holds one traced segment of a beam: the path it travelled, the geometry it hit and the geometry
 * it crossed, the sound mode, and the unit surface normal at its end. Everything else, such as end
 * point, directions, lengths, velocities and angles, is read from the path curve each time it is
 * asked for. CutAtPointAlongPath makes a shortened copy whose end normal points back along the
 * path and whose intersection result is null.
 */
using MathUtils;
using SYTAREX.Services;
using System;
using devDept.Geometry;
using MiraRa.Controls;

namespace MiraRa._3D.RayTracing
{
    public class RayTraceResult
    {
        public Vector3D EndNormal { get; }

        public bool IsInfiniteRay { get; }
        public IRayTraceable IntersectGeometry { get; }
        public IRayTraceable TravelGeometry { get; }
        public SoundModes SoundMode { get; }
        public ITravelPath TravelPath { get; }
        public ImmutableRay3D StartNormalRay { get; }
        public RayIntersectResult RayIntersectResult { get; }
        public RayTraceResult(Vector3D EndNormal, bool IsInfiniteRay, IRayTraceable IntersectGeometry, IRayTraceable TravelGeometry, SoundModes SoundMode, ITravelPath TravelPath, ImmutableRay3D StartNormalRay, RayIntersectResult RayIntersectResult)
        {
            // Normalized here so the angle and plane properties below, and the refraction and
            // reflection math that reads EndNormal, get a unit vector.
            this.EndNormal = MathUtils.DevDeptStuff.Normalized(EndNormal);
            this.IsInfiniteRay = IsInfiniteRay;
            this.IntersectGeometry = IntersectGeometry;
            this.TravelGeometry = TravelGeometry;
            this.SoundMode = SoundMode;
            this.TravelPath = TravelPath;
            this.StartNormalRay = StartNormalRay;
            this.RayIntersectResult = RayIntersectResult;
        }

        public ImmutableRay3D EndNormalRay => new ImmutableRay3D(Point, EndNormal);

        public ImmutableRay3D EndRay => new ImmutableRay3D(Point, EndVector);

        public Vector3D EndVector => TravelPath.PathCurve.EndTangent;

        public Point3D Point => TravelPath.PathCurve.EndPoint;

        public ImmutableRay3D StartRay => new ImmutableRay3D(TravelPath.PathCurve.StartPoint, TravelPath.PathCurve.StartTangent);

        /// <summary>
        /// A null path gives zero time here.
        /// </summary>
        public double TravelTime_us => TravelPath?.TravelTime_us() ?? 0.0d;
        public double StraightLineLength => TravelPath.PathCurve.StartPoint.DistanceTo(TravelPath.PathCurve.EndPoint);

        public double TravelLength => TravelPath.PathCurve.Length();
        /// <summary>
        /// Path length divided by travel time; a zero time makes the double division give infinity
        /// or NaN.
        /// </summary>
        public double AverageVelocity => TravelPath.PathCurve.Length() / TravelTime_us;

        public double StartVelocity => TravelPath.VelocityAt(0.0d);

        /// <summary>
        /// The full travel length is turned into a curve parameter, and the velocity is sampled
        /// there, at the path's end.
        /// </summary>
        public double EndVelocity => TravelPath.VelocityAt(TravelPath.tAtDistance(TravelLength));

        /// <summary>
        /// The reversed end direction points back toward the source, so this is the incidence angle
        /// against the end normal, folded into 0 to π/2.
        /// </summary>
        public MathUtils.Angle EndAlphaAngle => MathUtils.Angle.FromRadians(GetAngleWithNormal(MathUtils.DevDeptStuff.Reversed(EndVector), EndNormal));
        public MathUtils.Angle EndAngleWithIntersectPlaneRadians => MathUtils.Angle.FromRadians(Math.PI * .5 - EndAlphaAngle.Radians);

        public MathUtils.Angle StartRefractedAngle => MathUtils.Angle.FromRadians(GetAngleWithNormal(MathUtils.DevDeptStuff.Reversed(StartNormalRay.Direction),TravelPath.PathCurve.StartTangent));

        public devDept.Geometry.Plane NormalPlane => new devDept.Geometry.Plane(Point, EndNormal);

        /// <summary>
        /// Folds an angle above π/2 to its supplement so the result does not depend on which way
        /// either vector points, e.g. 2.5 rad gives π − 2.5 ≈ 0.64 rad.
        /// </summary>
        private static double GetAngleWithNormal(Vector3D v1, Vector3D v2)
        {
            double angle = Math.Abs(Vector3D.AngleBetween(v1, v2));
            if (angle > Math.PI / 2)
                return Math.PI - angle;
            else
                return angle;
        }

        public RayTraceResult CutAtPointAlongPath(Point3D inPoint)
        {
            
            // Only the curve parameter of the nearest point is kept; the point itself is
            // discarded.
            TravelPath.PathCurve.ClosestPointTo(inPoint, out double t);
            
            return CutAtPointAlongPath(t);
        }


        public RayTraceResult CutAtPointAlongPath(double t)
        {
           
            // The new end normal is the reversed direction at the end of the subsection, so it
            // points back along the path. IsInfiniteRay is false and there is no intersection
            // result.
            var newPath = TravelPath.GetSubsection(0, t);
            return new RayTraceResult(MathUtils.DevDeptStuff.Reversed(newPath.RayAtDistance(newPath.Length).Direction), 
                false,
                IntersectGeometry,
                 TravelGeometry,
                SoundMode,
                newPath,
                StartNormalRay,
                null);
        }


    }
}
