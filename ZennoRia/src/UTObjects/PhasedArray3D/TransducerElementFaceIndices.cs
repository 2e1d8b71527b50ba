/*
 * Maps each element of a two-axis transducer face to a channel index and back. The constructor
 * walks every grid position, asks the supplied mapping function for that position's channel, and
 * stores the pair in two dictionaries kept in step: position to channel and channel to position.
 * Lookups then read those dictionaries. The helper methods build new mappings from an existing one
 * by shifting channel numbers to start at zero or by mirroring one axis. TransducerPositionIndex
 * is the value-type key for grid positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYTAREX.Services.Extensions;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public class TransducerFaceElementMapping
    {
        public int Axis1Elements { get; private set; }
        public int Axis2Elements { get; private set; }
        public int NumChannels { get => Axis1Elements * Axis2Elements; }

        /// <summary>
        /// Takes the smallest stored channel with Min, which throws on an empty mapping, such as
        /// when either axis count is zero.
        /// </summary>
        public int FirstChannelIndex { get => _channelToid.Keys.Min(); }

        /// <summary>
        /// Kept so ZeroOffsetted can run the original function again when it builds a shifted copy.
        /// </summary>
        Func<TransducerPositionIndex, int> _mapping;
        Dictionary<TransducerPositionIndex, int> _idToChannel = new Dictionary<TransducerPositionIndex, int>();
        Dictionary<int, TransducerPositionIndex> _channelToid = new Dictionary<int, TransducerPositionIndex>();

        /// <summary>
        /// The mapping must give a different channel for each position, because Dictionary.Add
        /// throws when a channel index repeats. It is called exactly once per position, in
        /// AllPositions order.
        /// </summary>
        public TransducerFaceElementMapping(int axis1Elements, int axis2Elements, Func<TransducerPositionIndex, int> mapping)
        {
            Axis1Elements = axis1Elements;
            Axis2Elements = axis2Elements;
            _mapping = mapping;
            foreach (var p in AllPositions)
            {
                var index = mapping(p);
                _idToChannel.Add(p, index);
                _channelToid.Add(index, p);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for indices outside the grid.
        /// </summary>
        public int TransducerIndexToChannelIndex(int axis1Index, int axis2Index)
        {
            var id = new TransducerPositionIndex { Axis1Index = axis1Index, Axis2Index = axis2Index };
            return _idToChannel[id];
        }
        public int TransducerPositionIndexToChannelIndex(TransducerPositionIndex p)
        {
            return _idToChannel[p];
        }
        public IEnumerable<int> AllChannelIndices { get => _channelToid.Keys; }
        public TransducerPositionIndex ChannelIndexToTransducerIndex(int channelIndex)
        {
            return _channelToid[channelIndex];
        }

        /// <summary>
        /// Each of these two checks only reports whether the key is present and never throws.
        /// </summary>
        public bool ContainsChannelIndex(int channelIndex) => _channelToid.Keys.Contains(channelIndex);
        public bool ContainsPositionIndex(TransducerPositionIndex positionIndex) => _idToChannel.Keys.Contains(positionIndex);
        /// <summary>
        /// Runs the axis-1 index in the outer loop and the axis-2 index in the inner loop. For
        /// example, a 2×3 face yields (0,0), (0,1), (0,2), (1,0), (1,1), (1,2).
        /// </summary>
        public IEnumerable<TransducerPositionIndex> AllPositions
        {
            get
            {
                for (int axis1I = 0; axis1I < Axis1Elements; axis1I++)
                    for (int axis2I = 0; axis2I < Axis2Elements; axis2I++)
                    {
                        yield return new TransducerPositionIndex { Axis1Index = axis1I, Axis2Index = axis2I };
                    }
            }
        }


        #region helpers
        /// <summary>
        /// Subtracts this map's lowest channel from every channel. For example, channels 16 to 31
        /// become 0 to 15.
        /// </summary>
        public TransducerFaceElementMapping ZeroOffsetted()
        {
            var newFaceMap = new TransducerFaceElementMapping(Axis1Elements, Axis2Elements,
                pos => this._mapping(pos) - this.FirstChannelIndex
                );
            return newFaceMap;
        }
        /// <summary>
        /// Each position in the new map takes the channel of its mirror image along axis 1 in this
        /// map. With 4 elements, position (0,j) gets the channel that (3,j) has here.
        /// </summary>
        public TransducerFaceElementMapping Axis1Reversed()
        {
            var newFaceMap = new TransducerFaceElementMapping(Axis1Elements, Axis2Elements,
                pos =>
                {
                    var newPos = new TransducerPositionIndex { Axis1Index = Axis1Elements - 1 - pos.Axis1Index, Axis2Index = pos.Axis2Index };
                    var ci = _idToChannel[newPos];
                    return ci;
                }
                );
            return newFaceMap;
        }
        /// <summary>
        /// This is the same mirroring as Axis1Reversed, applied along axis 2: with 4 elements,
        /// (i,0) gets the channel of (i,3).
        /// </summary>
        public TransducerFaceElementMapping Axis2Reversed()
        {
            var newFaceMap = new TransducerFaceElementMapping(Axis1Elements, Axis2Elements,
                pos =>
                {
                    var newPos = new TransducerPositionIndex { Axis1Index = pos.Axis1Index, Axis2Index = Axis2Elements - 1 - pos.Axis2Index };
                    var ci = _idToChannel[newPos];
                    return ci;
                }
                );
            return newFaceMap;
        }
        public IEnumerable<TransducerPositionIndex> CornerPositionIndices
        {
            get
            {
                // Reads the lowest and highest index on each axis from the enumerated grid.
                var as1 = new[] { AllPositions.Select(p => p.Axis1Index).Min(), AllPositions.Select(p => p.Axis1Index).Max() };
                var as2 = new[] { AllPositions.Select(p => p.Axis2Index).Min(), AllPositions.Select(p => p.Axis2Index).Max() };
                // Combines every axis-1 extreme with every axis-2 extreme through
                // CartesianProduct_Arrays, and turns each pair into a position.
                var pairs = new[] { as1, as2 }.CartesianProduct_Arrays().Select(p => new TransducerPositionIndex(p[0], p[1]));
                return pairs.Where(c => ContainsPositionIndex(c));
            }
        }
        #endregion
    }
    /// <summary>
    /// Used as a dictionary key. The default struct equality compares both index fields.
    /// </summary>
    public struct TransducerPositionIndex
    {
        public int Axis1Index;
        public int Axis2Index;
        public TransducerPositionIndex(int axis1Index, int axis2Index)
        {
            Axis1Index = axis1Index;
            Axis2Index = axis2Index;
        }

        /// <summary>
        /// Formats as "axis1, axis2", for example "2, 5".
        /// </summary>
        public override string ToString()
        {
            return $"{Axis1Index}, {Axis2Index}";
        }
    }
}
