/*
 * Holds an ordered path of beam nodes in which segment i runs from node i to node i+1, so there is
 * always one fewer segment than node. Segment accessors accept negative indices counted back from
 * the end, and they read per-segment properties such as velocity and sound mode from the segment's
 * end node. Interface queries check the reflect and refract links between neighbouring nodes to
 * decide how the beam crossed. Travel time and length are summed segment by segment, using
 * straight-line length over velocity or the end node's stored time for curved segments, with
 * partial scaling of the first and last segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;

namespace MiraRa
{
    public class BeamNodePath : List<BeamNode>
    {
        public double debugVal1;
        public double debugVal2;

        BeamTree _beamTree;
        public BeamTree Tree
        {
            get
            {
                return _beamTree;
            }
        }

        /// <summary>
        /// With an empty path this is -1, so the segment loops below run zero times instead of
        /// failing.
        /// </summary>
        public int NumSegments
        {
            get
            {
                return Count - 1;
            }
        }

        public BeamNodePath(BeamTree beamTree)
        {
            _beamTree = beamTree;            
        }

        public BeamNodePath(BeamTree beamTree, List<BeamNode> nodes)
        {
            _beamTree = beamTree;
            // The node references are appended in the given order; the BeamNode objects themselves
            // are shared, not copied.
            this.AddRange(nodes);
        }

        public BeamNodePath Clone()
        {
            // Shallow copy: the new path has its own list but points at the same tree and the same
            // BeamNode objects, so trimming the clone leaves this path intact while edits to a
            // node show in both.
            BeamNodePath ret = new BeamNodePath(_beamTree);
            ret.AddRange(this);
            return ret;
        }

        public esgPolyline getPolyLine()
        {
            esgPolyline line = new esgPolyline();
            foreach (BeamNode node in this)
            {
                line.AddPoint(node.Point);
            }
            return line;
        }

        /// <summary>
        /// Negative segments count from the end: with 4 nodes there are 3 segments, so -1 becomes 2
        /// and the line runs from node 2 to node 3.
        /// </summary>
        public esgLine getSegmentLine(int segment)
        {            
            segment = calcSegment(segment);
            return new esgLine(this[segment].Point, this[segment + 1].Point, GeometryCategories.None);            
        }

        public int calcSegmentStartNode(int segment)
        {
            segment = calcSegment(segment);
            return segment;
            
        }
        public int calcSegmentEndNode(int segment)
        {
            segment = calcSegment(segment);
            return segment+1;
        }
        public BeamNode getSegmentEndNode(int segment)
        {            
            return this[calcSegmentEndNode(segment)];
        }
        /// <summary>
        /// Only negative values are shifted, by adding NumSegments. Values below -NumSegments stay
        /// negative, and positive values are not range-checked, so either case fails later in the
        /// list indexer.
        /// </summary>
        private int calcSegment(int segment)
        {
            if (segment < 0)
            {
                return NumSegments + segment;
            }
            return segment;
        }
        
        /// <summary>
        /// The velocity comes from the end node of the segment, the node the beam arrives at.
        /// </summary>
        public double GetSegmentVelocity(int segment)
        {
            segment = calcSegment(segment);
            return this[segment+1].Velocity;
        }
        public SoundModes GetSegmentSoundMode(int segment)
        {
            segment = calcSegment(segment);
            return this[segment+1].SoundMode;
        }
        /// <summary>
        /// Maps the end node's sound mode to a velocity mode; any mode other than compression or
        /// shear throws.
        /// </summary>
        public VelocityModes GetSegmentVelocityMode(int segment)
        {
            segment = calcSegment(segment);
            if (this[segment+1].SoundMode == SoundModes.Compression)
            {
                return VelocityModes.Compression;
            }
            if (this[segment + 1].SoundMode == SoundModes.Shear)
            {
                return VelocityModes.Shear;
            }
            throw new ArgumentException("GetSegmentVelocityMode unknown mode");
        }

        /// <summary>
        /// An interface index is a node index, and interface k lies between node k-1 and node k.
        /// Negative values count back from Count rather than NumSegments, so -1 is the interface
        /// between the last two nodes. Index 0 would read node -1 and throw.
        /// </summary>
        public bool GetInterfaceReflect(int interf)
        {
            if (interf < 0)
            {
                interf = this.Count + interf;
            }

            BeamNode prev = this[interf - 1];
            BeamNode next = this[interf];

            // Links are checked in both directions. Reflect links are tested first, so a pair
            // joined by both kinds counts as a reflection.
            if (prev.ReflectCompressNode == next || prev.ReflectShearNode == next || next.ReflectCompressNode == prev || next.ReflectShearNode == prev)
            {
                return true;
            }
            else if (prev.RefractCompressNode == next || prev.RefractShearNode == next || next.RefractCompressNode == prev || next.RefractShearNode == prev)
            {
                return false;                
            }
            else
            {
                throw new ApplicationException("node not found");
            }
        }

        public void TrimToSegmentCount(int count, bool fromStart = false)
        {
            // Keeping n segments means keeping n+1 nodes.
            TrimToCount(count + 1, fromStart);
        }
        public void TrimToCount(int count, bool fromStart=false)
        {
            if (fromStart)
            {
                // Keeps the last count nodes. If count exceeds Count, the range length is negative
                // and RemoveRange throws, while the other branch simply does nothing.
                this.RemoveRange(0,Count - count);
            }
            else
            {
                while (this.Count > count)
                {
                    RemoveAt(Count - 1);
                }
            }
            
        }
        /// <summary>
        /// Walks the segments in order, or from last to first when backwards is set, subtracting
        /// each length from the remaining distance. Example: lengths 3 and 4 with distance 5 leave
        /// 2 after segment 0 and -2 after segment 1, so segment 1 is chosen with 2 passed to
        /// getPoint. If the distance exceeds the total length, the method returns false with
        /// segment -1.
        /// </summary>
        public bool FindPointAlongPath(double distance,
                                        Func<esgLine,double> getLength, 
                                        Func<esgLine,double,esgPoint> getPoint, 
                                        out esgPoint point,
                                        out int segment,
                                        int startSegment = 0, 
                                        bool backwards = false)
        {
            double leftover = distance;                        
            for (int i = 0; i < NumSegments; i++)
            {
                
                int seg = backwards ? (NumSegments - 1 - i) : i;

                esgLine line = getSegmentLine(seg);
                leftover -= getLength(line);
                if (leftover <= 0)
                {
                    segment = seg;
                    // Adding the length back turns the overshoot into the distance consumed inside
                    // this segment.
                    point = getPoint(line, leftover + getLength(line));
                    return true;
                }                       
            }
            point = default(esgPoint);
            segment = -1;
            return false;
        }
        /// <summary>
        /// Same walk as above, but the callbacks receive the segment index, so callers can supply
        /// lengths and points that are not taken from the straight segment line.
        /// </summary>
        public bool FindPointAlongPath(double distance,
                                     Func<int,double> getLength,
                                     Func<int,double, esgPoint> getPoint,
                                     out esgPoint point,
                                     out int segment,
                                     int startSegment = 0,
                                     bool backwards = false)
        {
            double leftover = distance;
            for (int i = 0; i < NumSegments; i++)
            {

                int seg = backwards ? (NumSegments - 1 - i) : i;
                
                leftover -= getLength(seg);
                if (leftover <= 0)
                {
                    segment = seg;
                    point = getPoint(seg, leftover + getLength(seg));
                    return true;
                }                
            }
            point = default(esgPoint);
            segment = -1;
            return false;
        }
        /// <summary>
        /// Only segment indices found in the collection contribute, each at most once however often
        /// it appears. Negative indices are never matched, because the loop only visits 0 to
        /// NumSegments-1.
        /// </summary>
        public double CalcTravelTime(IEnumerable<int> segments)
        {
            double time = 0;
			for (int i = 0; i < NumSegments; i++)
			{
                if (segments.Contains(i))
                {
                    BeamNode b = this[i + 1];
                    if (b.IncomingBeamIsStraightLine)
                    {
                        esgLine seg = getSegmentLine(i);
                        // Straight-line time divides by the segment velocity, which
                        // GetSegmentVelocity reads from the end node.
                        double velocity = GetSegmentVelocity(i);
                        double dt = seg.Length / velocity;
                        time += dt;
                    }
                    else
                    {
                        // Curved segments use the time stored on their end node instead of length
                        // over velocity.
                        time += b.TravelTimeIfNotStraightLine;
                    }
                }
				
			}
            return time;
        }

        /// <summary>
        /// Calc travel time for the entire segment of beam
        /// </summary>
        /// <param name="percentAlongFirstSegment">in the first segment, what percent along it is the end of the beam</param>
        /// <param name="percentAlongEndSegment">in the last segment, what percent along it is the end of the beam</param>
        /// <returns></returns>
        public double CalcTravelTime(double percentAlongFirstSegment=0, double percentAlongEndSegment=1)
        {
            double time = 0;
            for (int i = 0; i < NumSegments; i++)            
            {
                double dt;
                BeamNode b = this[i + 1];
                if (b.IncomingBeamIsStraightLine)
                {
                    // The focal-law paths timed here carry each segment's velocity on its start
                    // node (FocalLawFinder sets the node before the wedge leg to the wedge's).
                    esgLine seg = getSegmentLine(i);                    
                    double velocity = this[i].Velocity;
                    dt = seg.Length / velocity;
                }
                else
                {
                    dt = b.TravelTimeIfNotStraightLine;
                }
                
                // The first segment keeps only the part after the start fraction, and the last
                // keeps only the part up to the end fraction. With a single segment both apply:
                // start 0.25 and end 0.75 give dt*0.75*0.75 = 0.5625*dt.
                if (i == 0)
                {
                    dt = (1d - percentAlongFirstSegment) * dt;
                }
                if (i == NumSegments - 1)
                {
                    dt = percentAlongEndSegment * dt;
                }
                    
                time += dt; 
                                
            }
            return time;
        }
        /// <summary>
        /// Uses the same first and last segment scaling as CalcTravelTime, applied to geometric
        /// length. Example: segments of 10 and 6 with both fractions 0.5 give 5+3 = 8. Any curved
        /// segment throws NotImplementedException.
        /// </summary>
        public double CalcTravelLength(double percentAlongFirstSegment = 0, double percentAlongEndSegment = 1)
        {
            double length = 0;
            for (int i = 0; i < NumSegments; i++)
            {
                double dl;
                if (this[i + 1].IncomingBeamIsStraightLine)
                {
                    esgLine seg = getSegmentLine(i);
                    dl = seg.Length;
                }
                else
                {
                    throw new NotImplementedException();
                }

                if (i == 0)
                {
                    dl = (1d - percentAlongFirstSegment) * dl;
                }
                if (i == NumSegments - 1)
                {
                    dl = percentAlongEndSegment * dl;
                }

                length+= dl;

            }
            return length;
        }

        /// <summary>
        /// Requires at least two nodes; otherwise the index is negative and the indexer throws.
        /// </summary>
        public BeamNode SecondLast()
        {
            return this[Count - 2];
        }

        /// <summary>
        /// Compares only node positions, index by index, so paths of different lengths never match,
        /// and node identity, modes and velocities are ignored.
        /// </summary>
        public bool NodePointsEqual(BeamNodePath other)
        {
            if (Count != other.Count)
            {
                return false;
            }

            for (int i = 0; i < Count;i++ )
            {
                //here we use != on esgPoint which uses a grossly loose equals
                //we want loose here
                if (this[i].Point != other[i].Point)
                {
                    return false;
                }
            }

            return true;
            
        }
    }
}
