/*
 * Adds plane sectioning to ray-traceable objects, returning every intersection curve or a single
 * curve chosen using a given point.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;

namespace MiraRa._3D.RayTracing
{
    public interface IRayTraceableFace : IRayTraceable
    {
        IEnumerable<ICurve> IntersectWith(Plane plane);

        ICurve IntersectWithClosest(Plane plane, Point3D point);
    }
}
