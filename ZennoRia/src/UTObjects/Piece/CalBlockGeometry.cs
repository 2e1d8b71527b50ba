/*
 * Builds the drawing, 2D ray-trace and 3D ray-trace geometry for a calibration block piece in one
 * constructor pass and packs it into a PieceSceneGeometries. The 2D scene comes from the piece's
 * reflective geometry without the flag, while the 3D scene is built from the scene builder's
 * ray-trace objects for the flagged variant. The side view is drawn into a layer before that layer
 * is copied, and the material outline is either a rectangle or a pair of arcs, depending on the
 * block shape.
 */
using ZennoRia.CalBlock;
using MiraRa;
using MiraRa._3D.RayTracing;
using System.Collections.Generic;
using System.Linq;
using MiraRa.Utilities;
using MathUtils.Geometry.Primitives;
using System.Collections.Immutable;

namespace ZennoRia.UTObjects.Piece
{
    public class CalBlockGeometry : IPieceBuilder
    {
        private IEnumerable<esgGraphic> BackgroundLayer { get; }

        private IEnumerable<esgGraphic> DrawGraphics { get; }

        private IEnumerable<esgGraphic> ForegroundLayer { get; }

        private IEnumerable<esgGraphic> OverlayLayer { get; }

        private RayTraceScene2D RayTraceScene2D { get; }

        private RayTraceScene3D RayTraceScene3D { get; }

        private MiraRa._3D.SceneBuilder3D Builder { get; }

        public PieceSceneGeometries Scene { get; }

        internal CalBlockGeometry(CalBlockPiece piece)
        {
            // RenderSideView fills this layer further down, and DrawGraphics refers to this same
            // object, so the copies made below include what was drawn.
            var drawGraphics = new esgLayer("");
            this.BackgroundLayer = new List<esgGraphic>();
            this.DrawGraphics = drawGraphics;
            this.ForegroundLayer = new List<esgGraphic>();
            this.OverlayLayer = new List<esgGraphic>();
            this.RayTraceScene2D = RayTraceScene2D.From(piece.ReflectiveGeometry(false));
            this.Builder = piece.GetSceneBuilder(true);
            var rayTraceObjects = this.Builder.GetRayTraceObjects(piece.ReflectiveGeometry(true));
            this.RayTraceScene3D = piece.BuildBasicRayTraceScene3D(rayTraceObjects);
            // This must run before the ToImmutableList calls below, since those calls take
            // snapshots; drawing afterwards would leave the stored graphics without the side view.
            piece.RenderSideView(drawGraphics, false);
            PieceGeometry2D pieceMatGeometry;
            PieceGraphics g2dLines, details;
            if (piece.CalBlockShape == CalBlockShapes.Regular)
            {
                var region = piece.BlockSideRegion;
                // The top edge runs left to right and the bottom edge runs right to left, so the
                // four endpoints walk the rectangle's outline in order: top-left, top-right,
                // bottom-right, bottom-left.
                var l1 = new LineSegment2D(region.Left, region.Top, region.Right, region.Top);
                var l2 = new LineSegment2D(region.Right, region.Bottom, region.Left, region.Bottom);
                var poly = Polygon2D.FromPoints(l1.StartPoint, l1.EndPoint, l2.StartPoint, l2.EndPoint);
                pieceMatGeometry = new PieceGeometry2D(piece.Material, l1, l2, poly);
            }
            else
            {
                var circParts = piece.GetCalBlockCirc();
                var top = new ArcSegment2D(circParts.TopLeft.ToVPoint2D(), circParts.TopCenter.ToVPoint2D(), circParts.TopRight.ToVPoint2D());
                // The bottom arc runs from right to left, so after the top arc's points the
                // outline continues around the shape instead of crossing itself.
                var bot = new ArcSegment2D(circParts.BottomRight.ToVPoint2D(), circParts.BottomCenter.ToVPoint2D(), circParts.BottomLeft.ToVPoint2D());
                // Points and their arc flags are joined in the same order, keeping each flag
                // aligned with its point.
                var poly = new CompositePolygon2D(top.Points.Concat(bot.Points).ToImmutableArray(), top.PointsIsArc.Concat(bot.PointsIsArc).ToImmutableArray());
                pieceMatGeometry = new PieceGeometry2D(piece.Material, top, bot, poly);
            }
            g2dLines = new PieceGraphics(this.BackgroundLayer.ToImmutableList(), this.DrawGraphics.ToImmutableList(), this.ForegroundLayer.ToImmutableList());
            // Only the foreground slot of the details is set, from the overlay list; the other
            // slots are passed as null to With.
            details = PieceGraphics.Empty.With(null, null, this.OverlayLayer.ToImmutableList());
            this.Scene = new PieceSceneGeometries(pieceMatGeometry, g2dLines, details, this.DrawGraphics.ToImmutableList(), RayTraceScene2D, RayTraceScene3D, this.Builder);
        }
    }
}
