using System;
using System.Collections.Generic;
using System.Linq;
using MathUtils.Geometry.Primitives;
using MiraRa.Utilities;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// A 2-D solid for ray tracing, made from one closed graphic (polygon, composite polygon,
    /// circle or rectangle) and any extra graphics passed in, such as end caps. The 2-D tracer,
    /// through ISceneSolidObject2D.Boundaries, hits the closed graphic and the extra graphics;
    /// Boundaries of this class gives the outline's line and arc segments (each with the closed
    /// graphic's properties) and the extra graphics, which CommonEsgWrapper intersects one by one.
    /// </summary>
    public class SceneSolidObject2D : ISceneSolidObject2D
    {
        private readonly Func<esgPoint, bool> _containsPoint;
        private readonly esgGraphic[] _graphics;
        private readonly Lazy<CompositePolygon2D> _outline;

        public int RayTracePriority => UnderlyingEsg.RayTracePriority;
        public IEnumerable<esgGraphic> Boundaries { get; }
        IEnumerable<esgGraphic> ISceneSolidObject2D.Boundaries => _graphics;
        public esgGraphic UnderlyingEsg { get; }

        private SceneSolidObject2D(esgGraphic closedGraphic, esgCompositPolygon outline, esgGraphic underlyingEsg, Func<esgPoint, bool> containsPoint, IEnumerable<esgGraphic> additionalBoundaries)
        {
            UnderlyingEsg = underlyingEsg ?? closedGraphic;
            _containsPoint = containsPoint;
            _graphics = new[] { closedGraphic }.Concat(additionalBoundaries).Where(b => b != null).ToArray();
            _outline = new Lazy<CompositePolygon2D>(outline.GetCompositePolygon2D);
            Boundaries = outline.CompositeSegments.Select(s => s.CopyEsgGraphicClassProperties(closedGraphic))
                .Concat(additionalBoundaries.Where(b => b != null)).ToArray();
        }

        public static SceneSolidObject2D FromPolygon(esgPolygon polygon, params esgGraphic[] additionalBoundaries)
        {
            return new SceneSolidObject2D(polygon, polygon.ToCompositePolygon(), null, polygon.ContainsPoint, additionalBoundaries);
        }

        /// <summary>
        /// underlyingEsg null takes the polygon itself as the underlying graphic.
        /// </summary>
        public static SceneSolidObject2D FromCompositPolygon(esgCompositPolygon polygon, esgGraphic underlyingEsg = null, params esgGraphic[] additionalBoundaries)
        {
            return new SceneSolidObject2D(polygon, polygon, underlyingEsg, polygon.ContainsPoint, additionalBoundaries);
        }

        public static SceneSolidObject2D FromCircle(esgCircle circle)
        {
            return new SceneSolidObject2D(circle, circle.ToCompositePolygon(), null, circle.ContainsPoint, new esgGraphic[0]);
        }

        public static SceneSolidObject2D FromRectangle(esgRectangle rectangle)
        {
            return new SceneSolidObject2D(rectangle, rectangle.GetCompositePolygon(), null, rectangle.ContainsPoint, new esgGraphic[0]);
        }

        public bool ContainsPoint(esgPoint p)
        {
            return _containsPoint(p);
        }

        /// <summary>
        /// The outward normal of the outline segment nearest p (the one a ray hit), turned outward
        /// by the outline's winding; an arc's normal is taken from the arc itself, not from the
        /// sampled points ContainsPoint uses.
        /// </summary>
        public esgRay2D SurfaceNormal(esgPoint p)
        {
            return new esgRay2D(p, _outline.Value.OutwardNormalAt(p.ToVPoint2D()).Angle.Degrees);
        }
    }
}
