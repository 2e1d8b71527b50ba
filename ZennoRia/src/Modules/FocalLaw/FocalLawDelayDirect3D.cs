/*
 * Holds per-element focal-law delays taken straight from travel values keyed by 2D transducer
 * position, with no surface fitting. The constructor drops NaN entries and turns each remaining
 * value into its distance from the largest one. Lookups by position index, by integer indices and
 * by rounded fractional indices, along with the zeroed set, all read that one dictionary.
 * Get1DDelays wraps the instance so channel-indexed callers reach the same delays through an
 * element mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZennoRia.UTObjects.PhasedArray3D;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.PA;
using ZennoRia.UTObjects;

using MiraRa._3D;

using MathNet.Numerics;

using devDept.Geometry;

namespace ZennoRia.Modules.FocalLaw
{
    /// <summary>
    /// 3D's.focal law.Delay直接得到的delay,并不是经过2D拟合的
    /// FocalLawDelayDirect3D
    /// </summary>
    public class FocalLawDelayDirect3D : IFocalLawDelays3D
    {
        private IPATransducerFace3D _face;
        public Dictionary<TransducerPositionIndex, double> _delays;

        public FocalLawDelayDirect3D(IPATransducerFace3D face
            , Dictionary<TransducerPositionIndex, double> fitPoints)
        {
            _face = face;
            // NaN values are dropped here, so their positions become missing keys and later read
            // back as NaN.
            var pts = fitPoints.Where(fp => !double.IsNaN(fp.Value)).ToArray();

            if (pts.Any())
            {
                var max = pts.Max(fp => fp.Value);
                // Every value is at most max, so this equals max minus value: inputs 5, 7 and 9
                // give delays 4, 2 and 0, and the largest input gets zero delay.
                _delays = pts.ToDictionary(fp => fp.Key, fp => Math.Abs(fp.Value - max));
            }
            else
                _delays = new Dictionary<TransducerPositionIndex, double>();
        }

        public IPATransducerFace3D Face { get => _face; }

        public double GetDelayByPosition(UVPoint point)
        {
            throw new NotSupportedException();
        }

        public double GetDelay(TransducerPositionIndex positionIndex)
        {
            // Positions absent from the dictionary, including those dropped as NaN, yield NaN
            // instead of throwing.
            if (_delays.ContainsKey(positionIndex))
                return _delays[positionIndex];
            else return double.NaN;
        }

        public double GetDelay(int axis1ElementIndex, int axis2ElementIndex)
        {
            return GetDelay(new TransducerPositionIndex(axis1ElementIndex, axis2ElementIndex));
        }

        public double GetDelay(double axis1ElementIndex, double axis2ElementIndex)
        {
            // Math.Round uses its default round-half-to-even rule, so 1.5 and 2.5 both map to
            // index 2.
            return GetDelay(new TransducerPositionIndex((int)Math.Round(axis1ElementIndex), (int)Math.Round(axis2ElementIndex)));
        }

        public Dictionary<TransducerPositionIndex, double> GetZeroedDelays(IEnumerable<TransducerPositionIndex> elementIndices)
        {
            var delays = elementIndices.ToDictionary(i => i, i => GetDelay(i));
            var visDelays = delays.Where(kv => !double.IsNaN(kv.Value));
            // Only non-NaN delays set the minimum. NaN entries stay NaN after the subtraction, and
            // when none are valid nothing is shifted. Duplicate indices make ToDictionary throw.
            var mindelay3d = visDelays.Any() ? visDelays.Min(kv => kv.Value) : 0d;
            var adjustedDelays = delays.ToDictionary(kv => kv.Key, kv => kv.Value - mindelay3d);
            return adjustedDelays;
        }

        public IFocalLawDelays Get1DDelays(TransducerFaceElementMapping mapping)
        {
            var focallaw = new MapTo1DDelays() {
                face = _face,
                parent = this,
                mapping = mapping
            };
            return focallaw;
        }
    }
}
