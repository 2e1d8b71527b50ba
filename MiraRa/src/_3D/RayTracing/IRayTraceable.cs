using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MathUtils;
using NDTLib;
using System.Collections.Generic;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// An object that can be ray-traced (e.g. scatterer, receiver, boundary layer).
    /// </summary>
    public interface IRayTraceable
    {
        /// <summary>
        /// Determines whether a given point is inside this ray traceable object
        /// </summary>
        bool ContainsPoint(Point3D point);

        /// <summary>
        /// Tells whether the object encloses a volume, as opposed to being only a surface.
        /// </summary>
        bool HasVolume { get; }

        bool CanRefract { get; }

        bool CanReflect { get; }

        /// <summary>
        /// Decides refraction at one intersection point for the given incoming direction, beyond
        /// the blanket CanRefract flag.
        /// </summary>
        bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection);

        bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection);

        /// <summary>
        /// Entities used to show this object when debugging.
        /// </summary>
        IEnumerable<Entity> DebugEntities { get; }

        /// <summary>
        /// determines the order in which these objects are traced between P and Q in Raytrace
        /// lower values are traced earlier
        /// </summary>
        int RaytracePriority { get; }

        string DebugName { get; }

        esgGraphic UnderlyingEsg { get; }

        /// <summary>
        /// An intersect algorithm for the no-refract no-reflect case, for use with beam modelling
        /// </summary>
        IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray);
        /// <summary>
        /// Single-result form of RayIntersect_NormalRays, giving only the nearest hit.
        /// </summary>
        RayIntersectResult ClosestRayIntersect_NormalRay(ImmutableRay3D ray);

        /// <summary>
        /// which material this is constructed from/known to
        /// </summary>
        SceneMaterial GetMaterial(Point3D point);
    }

    /// <summary>
    /// Starts at 1, so the default value 0 matches neither member.
    /// </summary>
    public enum ReflectRefract { Reflect = 1, Refract }

    /// <summary>
    /// Unknown is the default value, so an unset direction reads as Unknown.
    /// </summary>
    public enum SurfaceNormalDirection { Unknown, Inward, Outward }
}
