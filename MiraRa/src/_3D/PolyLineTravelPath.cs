/*
 * Models travel along a polyline where each segment has its own velocity. Init precomputes
 * cumulative lengths and arrival times at each vertex. The parameter t is the arc length itself,
 * so tAtDistance and Distanceatt return their argument and tMax equals Length. Lookups for
 * position, direction, velocity and time find the segment with PointStartIndexAtDistance and
 * interpolate from those tables. GetSubsection builds a new path from a cut range.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using SYTAREX.Services.Extensions;
using MathUtils;
using MoreLinq;

namespace MiraRa._3D
{
    public class PolyLineTravelPath : ITravelPath
    {
        List<Point3D> _points;
        List<double> _velocities;

        List<double> _times;
        List<double> _lengths;
        double _length;
        LinearPath _curve;

        /// <summary>
        /// Points go into the XZ plane at extrudePosition; there must be one velocity per segment,
        /// one fewer than the points.
        /// </summary>
        public PolyLineTravelPath(IEnumerable<esgPoint> points, IEnumerable<double> velocities, double extrudePosition)
        {
            _points = points.Select(p => p.ToPoint3DXZ(extrudePosition)).ToList();
            _velocities = new List<double>(velocities);
            if (_points.Count - 1 != _velocities.Count)
                throw new ArgumentException();

            Init();
        }

        public PolyLineTravelPath(IEnumerable<Point3D> points, IEnumerable<double> velocities)
        {
            _points = new List<Point3D>(points.Select(p => p.Clone() as Point3D));
            _velocities = new List<double>(velocities);
            if (_points.Count - 1 != _velocities.Count)
                throw new ArgumentException();

            Init();
        }

        

        /// <summary>
        /// Example: points (0,0,0), (3,0,0), (3,4,0) with velocities 1.5 and 2 give _lengths 0, 3,
        /// 7 and _times 0, 2, 4.
        /// </summary>
        private void Init()
        {
            _curve = new LinearPath(_points);
            _length = _curve.Length();


            _times = new List<double>(_points.Count);
            _lengths = new List<double>(_points.Count);
            var t = 0.0;
            var currentLength = 0.0;
            _lengths.Add(0);
            _times.Add(0);
            for (int i = 0; i < _points.Count - 1; i++)
            {
                var length = _points[i].DistanceTo(_points[i + 1]);
                currentLength += length;
                _lengths.Add(currentLength);
                t += length / _velocities[i];
                _times.Add(t);
            }
        }


        public double Length
        {
            get { return _length; }
        }

        public ICurve PathCurve
        {
            get { return _curve; }
        }

        public double tMax
        {
            get { return Length; }
        }

        public double Distanceatt(double t)
        {
            return t;
        }

        public double tAtDistance(double distance)
        {
            return distance;
        }

        public ITravelPath GetSubsection(double t1, double t2)
        {
            if (t1 > t2)
                throw new ArgumentException();
            
            // A start at or past the end gives a zero-length path at the end point.
            if (t1 >= _length)
                return new ConstantTravelPath(_curve.EndPoint, _curve.EndPoint, _velocities.Last());

            int start1, start2;
            double base1, base2;
            PointStartIndexAtDistance(t1, out start1, out base1);
            PointStartIndexAtDistance(t2, out start2, out base2);

            var ray1 = new ImmutableRay3D(_points[start1], _points[start1 + 1]);
            var ray2 = new ImmutableRay3D(_points[start2], _points[start2 + 1]);
            var p1 = ray1.PointAtDistance(t1-_lengths[start1]);
            var p2 = ray2.PointAtDistance(t2-_lengths[start2]);

            // The new path runs from p1 through the vertices strictly between to p2, keeping the
            // velocity of each segment it touches. With the Init example, t1 = 1 and t2 = 5 give
            // points (1,0,0), (3,0,0), (3,2,0) and velocities 1.5, 2.
            var newPoints = Enumerable.Prepend(_points.GetRange(start1 + 1, start2 - start1), p1)
                .With(p2);
            var newVelocities = _velocities.GetRange(start1, start2 - start1 + 1);
            return new PolyLineTravelPath(newPoints, newVelocities);
        }

        public Point3D PointAtDistance(double distance)
        {
            return RayAtDistance(distance).Point;
        }

        /// <summary>
        /// Picks the first segment whose end length exceeds distance, so a distance exactly on a
        /// vertex selects the following segment, and a distance past the end clamps to the last
        /// segment. baseDistance ends as the length at that segment's end, not its start, so
        /// callers read _lengths instead.
        /// </summary>
        private void PointStartIndexAtDistance(double distance, out int i, out double baseDistance)
        {
            baseDistance = 0;
            for (i = 0; i < _points.Count - 1; i++)
            {
                var length = _points[i].DistanceTo(_points[i+1]);
                baseDistance += length;
                if (baseDistance > distance) break;
            }
            if (i > _points.Count - 2) i = _points.Count - 2;
        }

        public ImmutableRay3D RayAtDistance(double distance)
        {
            double baseDist;
            int startI;

            PointStartIndexAtDistance(distance, out startI, out baseDist);
            var segment = new Segment3D(_points[startI], _points[startI + 1]);
            // Interpolates by the fraction of the segment covered; in the Init example, distance 5
            // is in segment 1 with fraction (5−3)/4 = 0.5, giving (3,2,0).
            return new ImmutableRay3D(segment.PointAt((distance - _lengths[startI]) / (_lengths[startI + 1] - _lengths[startI])),
                new Vector3D(segment.P0, segment.P1));
        }

        public double tAtClosestPoint(Point3D point)
        {
            double t;
            // Returns the parameter reported by the curve's ClosestPointTo, not a value computed
            // from _lengths.
            _curve.ClosestPointTo(point, out t);
            return t;
        }

        /// <summary>
        /// Inverts the time table: it finds the last vertex reached by time us and adds velocity
        /// times the remaining time. Example: us = 3 reaches vertex 1 at time 2, giving 3 + 2×1 =
        /// 5. Later times continue along the last segment at its velocity; negative times give 0.
        /// </summary>
        public double tAtTime(double us)
        {
            if (us < 0)
                return 0;
            int i = 0;
            for (; i < _points.Count; i++)
            {
                if (_times[i] > us)
                    break;
            }
            i--;
            if (i > _points.Count - 2) i = _points.Count - 2;
            var remainder = us - _times[i];
            var deltaLen = _velocities[i]*remainder;
            return _lengths[i] + deltaLen;
        }

        public double TravelTime_us()
        {
            return _times.Last();
        }

        public double VelocityAt(double t)
        {
            int start;
            double baseD;
            PointStartIndexAtDistance(t, out start, out baseD);
            return _velocities[start];
        }

        public double TravelTimeAt(double t)
        {
            int start;
            double baseD;
            PointStartIndexAtDistance(t, out start, out baseD);
            var baseT = _times[start];
            var remainder = t - _lengths[start];
            // Example from Init: t = 5 gives 2 + 2/2 = 3, matching tAtTime.
            return baseT + remainder/_velocities[start];
        }

        public double TravelTime(double t1, double t2)
        {
            return TravelTimeAt(t2) - TravelTimeAt(t1);
        }

        public bool Intersects(Plane plane, out Point3D point)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Point3D> PiecewiseApproximation()
        {
            return _points;
        }
    }
}
