/*
 * Makes a 2D line ray-traceable as the cone swept by revolving it about an axis parallel to world
 * X. The constructor extends the line to the axis height and takes the crossing as the apex. It
 * stores a translation to that apex and the quadric of a cone about X with the line's angle. Hits
 * are solved against the quadric in apex-centred coordinates, mapped back, and kept only within
 * the X span of the original line, so only the revolved segment counts.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using MiraRa._3D.RayTracing;
using MathUtils;
using static MiraRa._3D.QuadricSurface;

using devDept.Geometry;
using NDTLib;
using MoreLinq;

namespace MiraRa._3D
{
    public class LineWrapperCone : IRayTraceable
    {
        public const double MINSLOPE = 0.0000001;
        private esgGraphic _baseGraphic;
        private double _y1, _y2;
        private double _length;
        private Transformation _trans, _transInv;
        private double _minX, _maxX;
        private double[,] _surf;
        
        public LineWrapperCone(esgLine line, esgGraphic baseGraphic, double y1, double y2,
            ImmutableRay3D revolveOrigin, Vector3D yHat)
        {
            // The axis must run along X within 1e-5; a line with equal start and end Y never
            // reaches the axis height and has no apex, so it is rejected.
            if (!Vector3D.AreParallel(revolveOrigin.Direction, Vector3D.AxisX, 0.00001))
                throw new ArgumentException();
            if (line.Start.Y == line.End.Y)
                throw new ArgumentException();

            // Horizontal 2D line spanning ±1e6 in X at the axis height; its crossing with the
            // given line is the apex, and no crossing throws.
            var plane = new esgLine(-1e6, revolveOrigin.Point.Z, 1e6, revolveOrigin.Point.Z);
            esgPoint ip;
            if (!line.Intersect(plane, out ip, false))
                throw new ArgumentException();

            _baseGraphic = baseGraphic;
            _y1 = y1;
            _y2 = y2;
            _length = line.Length;
            _minX = Math.Min(line.Start.X, line.End.X);
            _maxX = Math.Max(line.Start.X, line.End.X);
            // 2D Y maps to world Z, so the apex is (ip.X, 0, ip.Y) and the cone axis lies at world
            // Y = 0. Example: line (2,1)–(4,3) with the axis at Z 0 extends to X 1, so the apex is
            // (1,0,0), and hits are kept only for X from 2 to 4.
            _trans = new Translation(ip.X, 0, ip.Y);
            _transInv = _trans.Inverse();
            _surf = ConeXAxis(line.Angle);
        }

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
        static esgLine AxisX = new esgLine(-1e6, 0, 1e6, 0);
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
            // Of all kept hits, picks the one whose point is nearest the ray origin.
            return RayIntersect_NormalRays(ray).MinBy(n => n.NormalRay.Point.DistanceTo(ray.Point)).First();
        }

        public IEnumerable<RayIntersectResult> RayIntersect_NormalRays(ImmutableRay3D ray)
        {
            var transRay = ray.Transformed(_transInv);
            double t1, t2;
            // count is the number of roots; t1 is always used, and t2 only when count is above 1.
            var count = IntersectRay(transRay, _surf, out t1, out t2);
            if (count == 0)
                yield break;

            var n0 = NormRay(transRay, t1, _surf);
            n0 = n0.Transformed(_trans);
            // The X-span filter drops hits beyond the segment's ends, including the opposite nappe
            // when the apex lies outside that span.
            if (n0.Point.X >= _minX && n0.Point.X <= _maxX)
            {
                yield return new RayIntersectResult(n0, ray.Point.DistanceTo(n0.Point), UnderlyingEsg, SurfaceNormalDirection.Unknown);
            }
            if (count > 1)
            {
                var n1 = NormRay(transRay, t2, _surf);
                n1 = n1.Transformed(_trans);
                if (n1.Point.X >= _minX && n1.Point.X <= _maxX)
                {
                    yield return new RayIntersectResult(n1, ray.Point.DistanceTo(n1.Point), UnderlyingEsg, SurfaceNormalDirection.Unknown);
                }
            }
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
