/*
 * Geometry questions (containment, ray hits and debug entities) go to the two faces. Refraction,
 * reflection, material, priority and name all come from the underlying graphic and are the same at
 * every point. Ray hits from both faces are pooled, and the closest is picked by its distance from
 * the ray's start.
 */
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MathUtils;
using NDTLib;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// 3D solid made of an outer face with an inner face cut out, such as a pipe wall; the 3D
    /// counterpart of TwoFaceShell2D. Rays meet both faces; points inside the inner face count as
    /// outside the shell.
    /// </summary>
    public class TwoFaceShell : IRayTraceable
    {
        readonly IRayTraceableFace outer, inner;

        public esgGraphic UnderlyingEsg { get; }

        public TwoFaceShell(IRayTraceableFace outer, IRayTraceableFace inner, esgGraphic underlyingEsg)
        {
            this.outer = outer;
            this.inner = inner;
            UnderlyingEsg = underlyingEsg;
        }

        public bool ContainsPoint(Point3D point)
        {
            // Inner is tested first because a point in the hole also lies inside the outer face.
            if (inner.ContainsPoint(point)) return false;
            return outer.ContainsPoint(point);
        }

        public bool HasVolume => true;

        public bool CanRefract => UnderlyingEsg.Refractive;

        public bool CanReflect => UnderlyingEsg.Reflective;

        /// <summary>
        /// The point and direction are not used; the answer is the same as CanRefract.
        /// </summary>
        public bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection)
        {
            return UnderlyingEsg.Refractive;
        }

        public bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection)
        {
            return UnderlyingEsg.Reflective;
        }

        public IEnumerable<Entity> DebugEntities => outer.DebugEntities.Concat(inner.DebugEntities);

        public int RaytracePriority => UnderlyingEsg.RayTracePriority;

        public string DebugName => UnderlyingEsg.DebugName;

        public IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
        {
            // Outer hits come first, then inner ones, in no distance order.
            return outer.RayIntersect_NormalRays(ray).Concat(inner.RayIntersect_NormalRays(ray));
        }

        public RayIntersectResult ClosestRayIntersect_NormalRay(ImmutableRay3D ray)
        {
            // OrderBy is stable, so at equal distance an outer hit wins; when there are no hits at
            // all, the result is the type's default.
            return RayIntersect_NormalRays(ray).OrderBy(r => r.NormalRay.Point.DistanceTo(ray.Point)).FirstOrDefault();
        }

        public SceneMaterial GetMaterial(Point3D point)
        {
            return UnderlyingEsg.Material;
        }
    }
}
