using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MathUtils;

namespace MiraRa._3D
{
    /// <summary>
    /// A straight path at one velocity, as a ray segment travels it between two boundaries. The t
    /// parameter is the distance from the start, so tMax equals Length; times are Length / velocity
    /// (mm and mm/µs give µs), and 0 for a path of no length (a beam tree's root, of velocity 0).
    /// </summary>
    public class ConstantTravelPath : ITravelPath
    {
        private readonly Point3D _start;
        private readonly Point3D _end;
        private readonly double _velocity;
        private readonly Line _curve;

        public ConstantTravelPath(Point3D start, Point3D end, double velocity)
        {
            _start = (Point3D)start.Clone();
            _end = (Point3D)end.Clone();
            _velocity = velocity;
            _curve = new Line(_start, _end);
        }

        public double Velocity => _velocity;

        public double Length => _start.DistanceTo(_end);

        public ICurve PathCurve => _curve;

        public double tMax => Length;

        /// <summary>
        /// Unit vector from start to end; zero for a path of no length.
        /// </summary>
        private Vector3D Direction => Length == 0 ? new Vector3D(0, 0, 0) : new Vector3D(_start, _end).Normalized();

        public double tAtClosestPoint(Point3D point)
        {
            var length = Length;
            if (length == 0) return 0;
            var t = Vector3D.Dot(new Vector3D(_start, point), Direction);
            return Math.Max(0, Math.Min(length, t));
        }

        public bool Intersects(Plane plane, out Point3D point)
        {
            point = null;
            var length = Length;
            if (length == 0) return false;
            if (!plane.IntersectRay(new ImmutableRay3D(_start, _end), out var hit)) return false;
            var t = _start.DistanceTo(hit);
            if (t > length) return false;
            point = hit;
            return true;
        }

        public double TravelTime_us() => Length == 0 ? 0 : Length / _velocity;

        public double TravelTime(double t1, double t2) => TravelTimeAt(t2) - TravelTimeAt(t1);

        public double TravelTimeAt(double t) => t / _velocity;

        public double VelocityAt(double t) => _velocity;

        public ITravelPath GetSubsection(double t1, double t2)
        {
            if (t1 > t2)
                throw new ArgumentException();
            return new ConstantTravelPath(PointAtDistance(t1), PointAtDistance(t2), _velocity);
        }

        public double tAtDistance(double distance) => distance;

        public double tAtTime(double us) => us * _velocity;

        public Point3D PointAtDistance(double distance)
        {
            var length = Length;
            if (length == 0) return (Point3D)_start.Clone();
            return _start + Direction * distance;
        }

        public ImmutableRay3D RayAtDistance(double distance) => new ImmutableRay3D(PointAtDistance(distance), Direction);

        public double Distanceatt(double t) => t;

        public IEnumerable<Point3D> PiecewiseApproximation()
        {
            yield return _start;
            yield return _end;
        }
    }
}
