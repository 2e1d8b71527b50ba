/*
 * Exposes a 3D focal law through single-index channel access. Each channel index is translated by
 * the mapping into a transducer position, and the delay is read from the parent 3D delays. The
 * mapping and parent fields must be set before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.PA;

namespace ZennoRia.Modules.FocalLaw
{
    public class MapTo1DDelays:IFocalLawDelays
    {
        public TransducerFaceElementMapping mapping;
        public IFocalLawDelays3D parent;
        public IPATransducerFace3D face;
        /// <summary>
        /// This is null when the face's transducer is not a PATransducer.
        /// </summary>
        public PATransducer Transducer => face.Transducer3D.Transducer as PATransducer;

        public double GetDelayByPosition_us(double distanceFromFirstElementStart)
        {
            throw new NotSupportedException();
        }

        public double GetDelay_us(int elementIndex)
        {
            var index3d = mapping.ChannelIndexToTransducerIndex(elementIndex);
            return parent.GetDelay(index3d);
        }

        public Dictionary<int, double> GetZeroedDelays_us(IEnumerable<int> elementIndices)
        {
            var delays = elementIndices.ToDictionary(i => i, i => GetDelay_us(i));
            // Min over no values throws, so elementIndices must not be empty. The smallest delay
            // becomes zero.
            var minDelay = delays.Values.Min();
            return delays.ToDictionary(kv => kv.Key, kv => kv.Value - minDelay);
        }

        public Dictionary<int, double> GetZeroedDelays_us(IEnumerable<int> elementIndices, double zeroElementIndex)
        {
            var delays = elementIndices.ToDictionary(i => i, i => GetDelay_us(i));
            // The rounded reference channel gets zero and the others may go negative: delays 3 and
            // 5 on channels 0 and 1, with reference 1, become -2 and 0.
            var zeroDelay = GetDelay_us((int)Math.Round(zeroElementIndex));
            return delays.ToDictionary(kv => kv.Key, kv => kv.Value - zeroDelay);
        }
    }
}
