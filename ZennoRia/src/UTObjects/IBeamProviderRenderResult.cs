/*
 * Pairs the subject piece config with a read-only list of per-beam render results.
 */
using System.Collections.Generic;
using ZennoRia.PA;

namespace ZennoRia.UTObjects {
    public interface IBeamProviderRenderResult {
        SubjectPieceConfig SubjectPieceConfig { get; }
        IReadOnlyList<IBeamRenderResult> Beams { get; }
    }
}
