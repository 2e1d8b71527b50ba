/*
 * Makes a 2D line ray-traceable as a flat strip: the line, placed in the XZ plane, is extruded
 * along Y from y1 to y2. The constructor builds a transform between world coordinates and a frame
 * whose origin is the line start, whose X axis runs along the line, and whose Y is world Y. In
 * that frame the strip is the rectangle from 0 to length by y1 to y2 on the plane Z = 0.
 * Intersection is tested there and the result is mapped back, with at most one hit per ray and no
 * volume.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using MiraRa._3D.RayTracing;
using MathUtils;

using devDept.Geometry;
using NDTLib;
namespace MiraRa._3D
{
    public class LineWrapper : IRayTraceable
    {
        private esgGraphic _baseGraphic;
        /// <summary>
        /// A ray whose local Z direction is smaller than this counts as parallel to the strip and
        /// misses it.
        /// </summary>
        public const double MINSLOPE = 0.0000001;
        public int RaytracePriority { get; set; }
        public string DebugName
        {
            get { return _baseGraphic.DebugName; }
        }

        public bool CanReflect
        {
            get { return _baseGraphic.Reflective; }
        }

        public bool CanRefract
        {
            get { return _baseGraphic.Refractive; }
        }

        public bool HasVolume
        {
            get { return false; }
        }

        public IEnumerable<devDept.Eyeshot.Entities.Entity> DebugEntities
        {
            get { return Enumerable.Empty<devDept.Eyeshot.Entities.Entity>(); }
        }

        public esgGraphic UnderlyingEsg
        {
            get { return _baseGraphic; }
        }

        private double _y1, _y2;
        private Transformation _trans, _transInv;
        private double _length;

        public LineWrapper(esgLine line, esgGraphic baseGraphic, double y1, double y2)
        {
            _baseGraphic = baseGraphic;
            _y1 = y1;
            _y2 = y2;
            _length = line.Length;
            var baseFrame = new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY);

            var lineRay = new ImmutableRay3D(MiraRaExtensions3D.ToPoint3DXZ(line.Start), MiraRaExtensions3D.ToPoint3DXZ(line.End));
            var lineFrame = new CoordinateFrame(lineRay.Point, lineRay.Direction, Vector3D.AxisY);

            _trans = CoordinateFrame.Align(baseFrame, lineFrame);
            _transInv = _trans.Inverse();
        }

        public SceneMaterial GetMaterial(Point3D point)
        {
            return _baseGraphic.Material;
        }

        public bool ContainsPoint(Point3D point)
        {
            return false;
        }

        public RayIntersectResult ClosestRayIntersect_NormalRay(ImmutableRay3D ray)
        {
            // Rays go into the line frame with the inverse transform; normals come back with
            // _trans.
            var transRay = ray.Transformed(_transInv);

            if (Math.Abs(transRay.Direction.Z) < MINSLOPE)
                return null;

            // Parameter where the ray reaches local Z = 0; for example, origin Z 2 and direction Z
            // −0.5 give t = 4. Values of 0 or less mean the plane is at or behind the origin.
            var t = -transRay.Point.Z / transRay.Direction.Z;
            if (t <= 0)
                return null;

            var p = transRay.PointAtDistance(t);

            if (p.Y < _y1 || p.Y > _y2)
                return null;
            if (p.X > _length || p.X < 0)
                return null;

            // The normal faces the side the ray starts on, back toward the incoming ray.
            var sign = transRay.Point.Z > 0 ? 1 : -1;
            var n = Vector3D.AxisZ * sign;

            var normal = new ImmutableRay3D(p, n).Transformed(_trans);
            // Distance is measured in world coordinates, from the original ray origin to the
            // mapped hit point.
            return new RayIntersectResult(normal, normal.Point.DistanceTo(ray.Point), UnderlyingEsg, SurfaceNormalDirection.Unknown);
        }

        public IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
        {
            var result = ClosestRayIntersect_NormalRay(ray);
            if (result != null)
                yield return result;
        }

        public bool CanRefractAt(VPoint3D intersectPoint, VVector3D incomingDirection)
        {
            return _baseGraphic.Refractive;
        }

        public bool CanReflectAt(VPoint3D intersectPoint, VVector3D incomingDirection)
        {
            return _baseGraphic.Reflective;
        }
    }
}
