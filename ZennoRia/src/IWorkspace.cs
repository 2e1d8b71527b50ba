/*
 * Defines the piece type choices and a read-only workspace view. The view exposes the piece mode,
 * the UT and PA probes, the workspace as XML and the piece.
 */
using ZennoRia.UTObjects.Traditional;
using ZennoRia.PA;
using System.Collections.Generic;
using ZennoRia.PublicAPI;


namespace ZennoRia {
    public enum PieceTypeEnum{
        Plate = 0,
        Custom = 1,
        Axial = 2,
        Circumferential = 3,
        T = 4
    }

    /// <summary>
    /// Every member is a getter, so nothing can be replaced through this interface.
    /// </summary>
    public interface IWorkspace {
        PieceTypeEnum PieceMode { get; }
        IEnumerable<UTProbe> UTProbes { get; }
        IEnumerable<PAProbe> PAProbes { get; }
        string WorkspaceXML { get; }
        IPiece Piece { get; }
    }
}
