/*
 * Groups one rendered beam's transmit and receive delays, split into 2D and 3D results. Each delay
 * set is wrapped in an ITaskWrapper rather than exposed directly.
 */
using ZennoRia.Modules.FocalLaw;
using MiraRa.Utilities;

namespace ZennoRia.PA {
    public interface IBeamRenderResult {
        IBeamRenderResult2D Result2D { get; }
        IBeamRenderResult3D Result3D { get; }
    }

    public interface IBeamRenderResult2D {
        ITaskWrapper<IFocalLawDelays> TXDelays { get; }
        ITaskWrapper<IFocalLawDelays> RXDelays { get; }
    }

    public interface IBeamRenderResult3D {
        ITaskWrapper<IFocalLawDelays3D> TXDelays { get; }
        ITaskWrapper<IFocalLawDelays3D> RXDelays { get; }
    }
}
