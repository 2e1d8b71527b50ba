/*
 * Adapts one or more Eyeshot entities plus their esgGraphic settings to IRayTraceable. Reflection,
 * refraction, material, priority and name all come from the graphic, while geometry questions go
 * to the entities. Containment goes through each closed-body type's IsPointInside, and ray hits
 * through the meshes only. A bounding box over all entity vertices is built once at construction
 * and serves as a cheap pre-check before either geometric test.
 */
namespace MiraRa._3D
{
    using System.Linq;
    using sysColls = System.Collections.Generic;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using esged = devDept.Eyeshot.Entities.Entity;
    using _3D.RayTracing;
    using sysCol = System.Collections.IEnumerable;
    using esgraphic = MiraRa.esgGraphic;
    using MathUtils;

    public class EntityWrapper : IRayTraceable
    {
        /// <summary>
        /// The wrapper's own list of the entities; adding to or removing from the caller's
        /// collection later does not change it.
        /// </summary>
        protected readonly sysColls.List<esged> _entities;
        protected readonly esgraphic _graphic;
        protected readonly BoundingRectangle _boundingRect;

        public EntityWrapper(sysColls.IEnumerable<esged> entities, esgraphic esg)
        {
            this._graphic = esg;
            this._entities = entities.ToList();
            // Entities whose Vertices is null add no points; if none have any, Create returns the
            // all-space box, so the box pre-checks pass for every point and ray.
            this._boundingRect = BoundingRectangle.Create(entities.SelectMany(ent => ent.Vertices ?? new Point3D[] { }));
        }

        public EntityWrapper(esged entity, esgraphic esg)
        {
            this._graphic = esg;
            this._entities = new[] { entity }.ToList();
            this._boundingRect = BoundingRectangle.Create(entity.Vertices ?? new Point3D[] { });
        }

        public int RaytracePriority => this.UnderlyingEsg.RayTracePriority;

        public string DebugName => this.UnderlyingEsg.DebugName;

        public virtual bool CanReflect => this._graphic.Reflective;

        public virtual bool CanRefract => this._graphic.Refractive;

        public NDTLib.SceneMaterial GetMaterial(Point3D point) => this._graphic.Material;

        public virtual esgraphic UnderlyingEsg => this._graphic;

        public virtual sysColls.IEnumerable<esged> DebugEntities => this._entities;

        /// <summary>
        /// True when at least one Mesh, Solid or Solid3D entity is closed; other entity types never
        /// count.
        /// </summary>
        public virtual bool HasVolume
        {
            get
            {
                foreach (var g in this._entities.OfType<devDept.Eyeshot.Entities.Mesh>())
                    if (g.IsClosed)
                        return true;

                foreach (var g in this._entities.OfType<devDept.Eyeshot.Entities.Solid>())
                    if (g.IsClosed)
                        return true;

                foreach (var g in this._entities.OfType<devDept.Eyeshot.Entities.Solid3D>())
                    if (g.IsClosed)
                        return true;

                return false;
            }
        }

        public virtual bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection)
        {
            return this._graphic.Refractive;
        }

        public virtual bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection)
        {
            return this._graphic.Reflective;
        }

        /// <summary>
        /// Only Mesh, Solid and Solid3D can answer containment; any other entity reports false.
        /// </summary>
        private bool ContainsPoint(Point3D point, esged ent)
        {
            if (ent as Mesh != null)
                return (ent as devDept.Eyeshot.Entities.Mesh).IsPointInside(point);
            else if (ent as Solid != null)
                return (ent as devDept.Eyeshot.Entities.Solid).IsPointInside(point);
            else if (ent as Solid3D != null)
                return (ent as devDept.Eyeshot.Entities.Solid3D).IsPointInside(point);

            return false;
        }

        public virtual bool ContainsPoint(Point3D point)
        {
            // The box test runs first, so the per-entity tests are skipped for points outside it;
            // the point is inside if any one entity contains it.
            return this._boundingRect.ContainsPoint(point) && this._entities.Any(ent => ContainsPoint(point, ent));
        }

        /// <summary>
        /// Lazy, so nothing is computed until enumerated; a ray whose line misses the box yields no
        /// results.
        /// </summary>
        private sysColls.IEnumerable<RayIntersectResult> RayIntersect(Mesh mesh, MathUtils.ImmutableRay3D ray)
        {
            if (!this._boundingRect.LineIntersects(ray))
                yield break;

            var hitTriangles = mesh.FindClosestTriangle(new Identity(), MathUtils.DevDeptStuff.ToSegment(ray));

            foreach (var hitTriangle in hitTriangles)
            {
                var triangle = mesh.Triangles[hitTriangle.TriangleIndex];
                var a = mesh.Vertices[triangle.V1];
                var b = mesh.Vertices[triangle.V2];
                var c = mesh.Vertices[triangle.V3];
                // Normal from the hit triangle's three vertices, flipped when its product with the
                // ray direction is positive so that it faces back toward the incoming ray.
                var triangleNormal = new Vector3D(a, b, c);
                if ((triangleNormal * ray.Direction) > 0)
                    triangleNormal.Negate();

                var dist = ray.Point.DistanceTo(hitTriangle.IntersectionPoint);

                // Each result's ray starts at the hit point and points along that normal; dist is
                // measured from the ray origin.
                yield return new RayIntersectResult(new MathUtils.ImmutableRay3D(hitTriangle.IntersectionPoint, triangleNormal), dist, this.UnderlyingEsg, SurfaceNormalDirection.Unknown);
            }
        }

        /// <summary>
        /// Non-mesh entities are skipped, so a wrapper holding only solids yields no hits here.
        /// </summary>
        public virtual sysColls.IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
        {
            foreach (var mesh in this._entities.OfType<Mesh>())
                foreach (var intsct in this.RayIntersect(mesh, ray))
                    yield return intsct;
        }

        public RayIntersectResult ClosestRayIntersect_NormalRay(MathUtils.ImmutableRay3D ray)
        {
            // Picks the nearest hit by distance from the ray origin to the hit point; returns null
            // when there are no hits.
            return this.RayIntersect_NormalRays(ray).OrderBy(r => (r.NormalRay.Point).DistanceTo(ray.Point)).FirstOrDefault();
        }

        /// <summary>
        /// The base wrapper offers no surface normal and returns null; overrides may supply one.
        /// </summary>
        public virtual RayIntersectResult SurfaceNormal(Point3D point)
        {
            return null;
        }
    }
}
