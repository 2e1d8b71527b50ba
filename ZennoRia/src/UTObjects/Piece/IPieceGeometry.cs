using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using System.Collections.Generic;

namespace ZennoRia.UTObjects.Piece
{
    /// <summary>
    /// Shape contract for a test piece: three drawing layers, the flat surfaces beams reflect off,
    /// and shapes a 3D scene can trace beams through.
    /// </summary>
    public interface IPieceGeometry
    {
        IEnumerable<esgGraphic> BackgroundLayer { get; }                // low levels will energize, can't be selected, point can't be snapped
        IEnumerable<esgGraphic> DrawGraphics { get; }                   // medium levels will energize, can be selected, points can be snapped
        IEnumerable<esgGraphic> ForegroundLayer { get; }                // top levels will energize, can't be selected, point can't be snapped
        IEnumerable<esgGraphic> ReflectiveGeometries2D { get; }      // this is for a plane geometries that rays will reflect on
      

        /// <summary>
        /// Built against the given scene builder, so each call can return new shapes.
        /// </summary>
        IEnumerable<IRayTraceable> GetRayTraceable(SceneBuilder3D builder);
        
    }
}
