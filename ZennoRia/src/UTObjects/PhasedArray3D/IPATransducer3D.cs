/*
 * Extends ITransducer3D with its phased-array transducer and with faces typed as phased-array
 * faces.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using System.Collections.Generic;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public interface IPATransducer3D: ITransducer3D
    {
        PATransducer PATransducer { get; }
        IEnumerable<IPATransducerFace3D> PAFaces { get; }
    }
}
