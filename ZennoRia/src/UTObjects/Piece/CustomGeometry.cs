/*
 * Supplies an empty scene for a custom piece: no drawing layers, an empty 2D ray-trace scene and a
 * 3D scene built from no objects. Only the material and the scene builder come from the piece.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils.Geometry.Primitives;

namespace ZennoRia.UTObjects.Piece
{
    public class CustomGeometry : IPieceBuilder
    {
        public IEnumerable<esgGraphic> ForegroundLayer => Enumerable.Empty<esgGraphic>();

        public IEnumerable<esgGraphic> BackgroundLayer => Enumerable.Empty<esgGraphic>();

        public IEnumerable<esgGraphic> DrawGraphics => Enumerable.Empty<esgGraphic>();

        public RayTraceScene3D RayTraceScene3D { get; private set; }

        public SceneBuilder3D Builder { get; }

        public RayTraceScene2D RayTraceScene2D { get; private set; } = RayTraceScene2D.Empty;

        public IEnumerable<IRayTraceable> RayTraceObjects3D { get; private set; } = new List<IRayTraceable>();

        public IEnumerable<esgGraphic> OverlayLayer { get; private set; } = new List<esgGraphic>();

        public CustomGeometry(SubjectPiece piece)
        {
            // Built from an empty sequence, so the 3D scene holds no traceable objects from this
            // class.
            this.RayTraceScene3D = piece.BuildBasicRayTraceScene3D(Enumerable.Empty<IRayTraceable>());
            this.Builder = piece.GetSceneBuilder(true);
            // The material geometry carries only the material, with null edges and a null polygon,
            // and all graphics slots are empty.
            this.Scene = new PieceSceneGeometries(new PieceGeometry2D(piece.Material, null, null, null), PieceGraphics.Empty, PieceGraphics.Empty, ImmutableList<esgGraphic>.Empty, this.RayTraceScene2D, this.RayTraceScene3D, this.Builder);
        }

        /// <summary>
        /// Assigned only in the constructor, so the empty scene is fixed for the life of the
        /// object.
        /// </summary>
        public PieceSceneGeometries Scene { get; }
    }
}
