/*
 * Exposes the built scene geometry of a piece through one read-only property.
 */
namespace ZennoRia.UTObjects.Piece
{
    public interface IPieceBuilder
    {
        PieceSceneGeometries Scene { get; }
    }
}
