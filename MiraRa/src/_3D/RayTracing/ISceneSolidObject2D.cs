using System.Collections.Generic;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// 2D interface for scene containers and scatterers
    /// </summary>
    public interface ISceneSolidObject2D
    {
        /// <summary>
        /// determines the order in which the IsInside and SurfaceNormal queries are performed with other objects.
        /// lower values are tested earlier
        /// </summary>
        int RayTracePriority { get; }

        /// <summary>
        /// The graphics that bound this solid in 2D.
        /// </summary>
        IEnumerable<esgGraphic> Boundaries { get; }

        /// <summary>
        /// Highest level entry point for IsInside testing - esgPoint based
        /// </summary>
        bool ContainsPoint(esgPoint p);

        /// <summary>
        /// the surface normal at the given esgPoint
        /// </summary>
        esgRay2D SurfaceNormal(esgPoint p);

        /// <summary>
        /// The graphic this solid object is built from.
        /// </summary>
        esgGraphic UnderlyingEsg { get; }
    }
}
