using System;
using System.Collections.Generic;
using System.Linq;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// A 2-D solid for ray tracing, made from one closed graphic (polygon, composite polygon,
    /// circle or rectangle). Its boundaries are that graphic plus any extra graphics passed in,
    /// such as end caps.
    /// </summary>
    public class SceneSolidObject2D : ISceneSolidObject2D
    {
        /// <summary>
        /// Distance from a boundary point at which inside and outside are probed for the normal.
        /// </summary>
        private const double NORMAL_PROBE_DISTANCE = 1e-3;
        private const int NORMAL_PROBE_COUNT = 16;

        private readonly Func<esgPoint, bool> _containsPoint;

        public int RayTracePriority => UnderlyingEsg.RayTracePriority;
        public IEnumerable<esgGraphic> Boundaries { get; }
        public esgGraphic UnderlyingEsg { get; }

        private SceneSolidObject2D(esgGraphic underlyingEsg, Func<esgPoint, bool> containsPoint, IEnumerable<esgGraphic> boundaries)
        {
            UnderlyingEsg = underlyingEsg;
            _containsPoint = containsPoint;
            Boundaries = boundaries.Where(b => b != null).ToArray();
        }

        public static SceneSolidObject2D FromPolygon(esgPolygon polygon, params esgGraphic[] additionalBoundaries)
        {
            return new SceneSolidObject2D(polygon, polygon.ContainsPoint, new esgGraphic[] { polygon }.Concat(additionalBoundaries));
        }

        /// <summary>
        /// underlyingEsg null takes the polygon itself as the underlying graphic.
        /// </summary>
        public static SceneSolidObject2D FromCompositPolygon(esgCompositPolygon polygon, esgGraphic underlyingEsg = null, params esgGraphic[] additionalBoundaries)
        {
            return new SceneSolidObject2D(underlyingEsg ?? polygon, polygon.ContainsPoint, new esgGraphic[] { polygon }.Concat(additionalBoundaries));
        }

        public static SceneSolidObject2D FromCircle(esgCircle circle)
        {
            return new SceneSolidObject2D(circle, circle.ContainsPoint, new esgGraphic[] { circle });
        }

        public static SceneSolidObject2D FromRectangle(esgRectangle rectangle)
        {
            return new SceneSolidObject2D(rectangle, rectangle.ContainsPoint, new esgGraphic[] { rectangle });
        }

        public bool ContainsPoint(esgPoint p)
        {
            return _containsPoint(p);
        }

        /// <summary>
        /// The outward normal at a boundary point: the mean direction of the probe points around p
        /// that lie outside the solid. Null when every probe point is inside or every one outside.
        /// </summary>
        public esgRay2D SurfaceNormal(esgPoint p)
        {
            double x = 0, y = 0;
            int outside = 0;
            for (int i = 0; i < NORMAL_PROBE_COUNT; i++)
            {
                double angle = 360.0 * i / NORMAL_PROBE_COUNT;
                esgPoint probe = p.Project(NORMAL_PROBE_DISTANCE, angle);
                if (!_containsPoint(probe))
                {
                    x += probe.X - p.X;
                    y += probe.Y - p.Y;
                    outside++;
                }
            }
            if (outside == 0 || outside == NORMAL_PROBE_COUNT || (x == 0 && y == 0)) return null;
            return new esgRay2D(p, new esgPoint(p.X + x, p.Y + y));
        }
    }
}
