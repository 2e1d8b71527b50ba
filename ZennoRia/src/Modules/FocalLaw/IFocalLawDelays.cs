/*
 * Declares the focusing modes and two read interfaces for focal law delays. The 1D interface works
 * on a transducer indexed by element. The 3D interface works on a face indexed by two axis indices
 * or a position index, and can produce a 1D view through an element mapping.
 */
using System.Collections.Generic;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.PhasedArray3D;

namespace ZennoRia.Modules.FocalLaw {
    public enum FocusModes {
        Standard = 0,
        Enhanced = 1,
        Advanced = 2
    }

    public interface IFocalLawDelays {
        PATransducer Transducer { get; }
        double GetDelay_us(int elementIndex);
        /// <summary>
        /// Takes a distance measured from where the first element starts, not an element index.
        /// </summary>
        double GetDelayByPosition_us(double distanceFromFirstElementStart);
        Dictionary<int, double> GetZeroedDelays_us(IEnumerable<int> elementIndices);
        /// <summary>
        /// The zero reference index is a double, so it may fall between two elements.
        /// </summary>
        Dictionary<int, double> GetZeroedDelays_us(IEnumerable<int> elementIndices, double zeroElementIndex);
    }

    public interface IFocalLawDelays3D {
        IPATransducerFace3D Face { get; }
        double GetDelay(int axis1ElementIndex, int axis2ElementIndex);
        double GetDelay(TransducerPositionIndex positionIndex);
        double GetDelayByPosition(UVPoint point);
        /// <summary>
        /// This overload accepts fractional axis indices, unlike the integer overload above.
        /// </summary>
        double GetDelay(double axis1ElementIndex, double axis2ElementIndex);
        Dictionary<TransducerPositionIndex, double> GetZeroedDelays(IEnumerable<TransducerPositionIndex> elementIndices);
        IFocalLawDelays Get1DDelays(TransducerFaceElementMapping mapping);
    }
}
