using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MathUtils;

namespace MiraRa._3D
{
    /// <summary>
    /// An ordered chain of 3-D beam nodes, as <see cref="BeamNodePath"/> is for 2-D ones. Segment i
    /// is the incoming path of node i+1, so a path of N nodes has N-1 segments; negative segment
    /// indices count from the end (-1 is the last segment).
    /// </summary>
    public class BeamNodePath3D : List<BeamNode3D>
    {
        public BeamTree3D Tree { get; }

        public BeamNodePath3D(BeamTree3D beamTree)
        {
            Tree = beamTree;
        }

        public BeamNodePath3D(BeamTree3D beamTree, IEnumerable<BeamNode3D> nodes)
        {
            Tree = beamTree;
            AddRange(nodes);
        }

        public BeamNodePath3D Clone() => new BeamNodePath3D(Tree, this);

        public int NumSegments => Count - 1;

        private int calcSegment(int segment) => segment < 0 ? NumSegments + segment : segment;

        public int calcSegmentStartNode(int segment) => calcSegment(segment);

        public int calcSegmentEndNode(int segment) => calcSegment(segment) + 1;

        public BeamNode3D getSegmentEndNode(int segment) => this[calcSegmentEndNode(segment)];

        /// <summary>
        /// The curve the beam follows along the segment.
        /// </summary>
        public ICurve getSegmentLine(int segment) => getSegmentEndNode(segment).Incoming.TravelPath.PathCurve;

        public double GetSegmentVelocity(int segment) => getSegmentEndNode(segment).Incoming.StartVelocity;

        public SoundModes GetSegmentSoundMode(int segment) => getSegmentEndNode(segment).Incoming.SoundMode;

        /// <summary>
        /// A path with count segments keeps count+1 nodes.
        /// </summary>
        public void TrimToSegmentCount(int count, bool fromStart = false) => TrimToCount(count + 1, fromStart);

        public void TrimToCount(int count, bool fromStart = false)
        {
            if (fromStart)
                RemoveRange(0, Count - count);
            else
                while (Count > count)
                    RemoveAt(Count - 1);
        }

        public BeamNode3D SecondLast() => this[Count - 2];

        /// <summary>
        /// Sums the travel time (µs) of the listed segments; other indices are ignored.
        /// </summary>
        public double CalcTravelTime(IEnumerable<int> segments)
        {
            var set = new HashSet<int>(segments);
            double time = 0;
            for (int i = 0; i < NumSegments; i++)
                if (set.Contains(i))
                    time += this[i + 1].Incoming.TravelTime_us;
            return time;
        }

        /// <summary>
        /// Travel time (µs) of the whole path, where the beam starts a fraction along the first
        /// segment and ends a fraction along the last one.
        /// </summary>
        public double CalcTravelTime(double percentAlongFirstSegment = 0, double percentAlongEndSegment = 1)
        {
            double time = 0;
            for (int i = 0; i < NumSegments; i++)
            {
                var dt = this[i + 1].Incoming.TravelTime_us;
                if (i == 0) dt *= 1d - percentAlongFirstSegment;
                if (i == NumSegments - 1) dt *= percentAlongEndSegment;
                time += dt;
            }
            return time;
        }

        /// <summary>
        /// Length counterpart of <see cref="CalcTravelTime(double, double)"/>.
        /// </summary>
        public double CalcTravelLength(double percentAlongFirstSegment = 0, double percentAlongEndSegment = 1)
        {
            double length = 0;
            for (int i = 0; i < NumSegments; i++)
            {
                var dl = this[i + 1].Incoming.TravelLength;
                if (i == 0) dl *= 1d - percentAlongFirstSegment;
                if (i == NumSegments - 1) dl *= percentAlongEndSegment;
                length += dl;
            }
            return length;
        }

        /// <summary>
        /// Walks the segments from the start, taking off each one's length as getLength measures it
        /// (path length, depth change ...), until the distance is used up; the ray starts at
        /// getPoint(segment, what is left) and runs along that segment. Segment is the index of that
        /// segment and percentAlongLastSegment how far into it the point lies by that measure.
        /// False when the path is shorter than the distance.
        /// </summary>
        public bool FindRayAlongPath(double distance,
                                     Func<ICurve, double> getLength,
                                     Func<ICurve, double, Point3D> getPoint,
                                     out ImmutableRay3D ray,
                                     out int segment,
                                     out double percentAlongLastSegment)
        {
            double leftover = distance;
            for (int i = 0; i < NumSegments; i++)
            {
                var line = getSegmentLine(i);
                var length = getLength(line);
                leftover -= length;
                if (leftover <= 0)
                {
                    var along = leftover + length;
                    segment = i;
                    percentAlongLastSegment = length == 0 ? 1 : along / length;
                    ray = new ImmutableRay3D(getPoint(line, along), getSegmentEndNode(i).Incoming.EndVector);
                    return true;
                }
            }
            ray = null;
            segment = -1;
            percentAlongLastSegment = 0;
            return false;
        }
    }
}
