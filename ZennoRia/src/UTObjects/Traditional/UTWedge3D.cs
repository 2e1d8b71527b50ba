using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using MathUtils;
using ZennoRia.UTObjects.Base3D;

namespace ZennoRia.UTObjects.Traditional
{
    /// <summary>
    /// The 3D wedge of a conventional probe: the wedge's side outline extruded across its width,
    /// in probe coordinates with the front bottom at the origin, the wedge running back along -X
    /// and up along +Z, centred on Y = 0. getProbeToWedgeTransform places it within the probe
    /// (identity for a single probe, one of the pair for TOFD).
    /// </summary>
    public class UTWedge3D : IWedge3D
    {
        private readonly UTProbe _probe;
        private readonly Func<Transformation> _getProbeToWedgeTransform;

        public UTWedge3D(UTProbe probe, Func<Transformation> getProbeToWedgeTransform)
        {
            _probe = probe;
            _getProbeToWedgeTransform = getProbeToWedgeTransform;
        }

        /// <summary>
        /// The wedge whose measures are used; TOFD first puts its shared wedge in place.
        /// </summary>
        protected virtual UTWedge GetUTWedgeHack()
        {
            return _probe.Wedge;
        }

        public IProbe3D Probe3D => _probe.Probe3D;

        public WedgeBase Wedge => _probe.Wedge;

        public Transformation ProbeToWedgeTransform => _getProbeToWedgeTransform();

        /// <summary>
        /// From the wedge to the transducer face: to the transducer point (X back from the front,
        /// Z up), turned by the wedge angle.
        /// </summary>
        public virtual Transformation WedgeTransducerTransformation
        {
            get
            {
                var wedge = GetUTWedgeHack();
                return new Translation(-wedge.X, -wedge.YPos, wedge.Z) * new Rotation(Angles.Radians(-(double)wedge.Angle), Vector3D.AxisY);
            }
        }

        Transformation WorldTransform => Probe3D.WorldTransform * ProbeToWedgeTransform;

        /// <summary>
        /// The side outline in wedge coordinates (X, Z): front bottom, back bottom, back top, the
        /// top of the slope, front top. Without a slope the top is flat at the back height.
        /// </summary>
        private List<Point2D> SidePointsLocal()
        {
            var wedge = GetUTWedgeHack();
            var points = new List<Point2D> { new Point2D(0, 0), new Point2D(-wedge.Length, 0), new Point2D(-wedge.Length, wedge.BackHeight) };
            if (wedge.Angle == 0 || wedge.FrontHeight == wedge.BackHeight)
                points.Add(new Point2D(0, wedge.BackHeight));
            else
            {
                points.Add(new Point2D(-wedge.CapWidth, wedge.FrontHeight));
                points.Add(new Point2D(0, wedge.FrontHeight));
            }
            return points;
        }

        private (List<Point3D>, List<Point3D>) SidePolygonPointsLocal()
        {
            double y = GetUTWedgeHack().Width / 2.0;
            var points = SidePointsLocal();
            return (points.Select(p => new Point3D(p.X, y, p.Y)).ToList(), points.Select(p => new Point3D(p.X, -y, p.Y)).ToList());
        }

        public IDictionary<Entity, esgGraphic> GetDrawEntities(SceneBuilder3D builder)
        {
            var (side1, side2) = SidePolygonPointsLocal();
            var faces = new List<Mesh>();
            for (int i = 0; i < side1.Count; i++)
            {
                int i2 = (i + 1) % side1.Count;
                var m = new Mesh();
                m.FromPlanarPolygon(new List<Point3D> { side1[i], side2[i], side2[i2], side1[i2] }, false);
                faces.Add(m);
            }
            foreach (var side in new[] { side1, side2 })
            {
                var m = new Mesh();
                m.FromPlanarPolygon(side, false);
                faces.Add(m);
            }

            var t = WorldTransform;
            var dict = new Dictionary<Entity, esgGraphic>();
            foreach (var m in faces)
            {
                GetUTWedgeHack().ApplyColor(m);
                m.TransformBy(t);
                // The colour is already applied, so no graphic is given.
                dict[m] = null;
            }
            return dict;
        }

        /// <summary>
        /// The flat bottom of the wedge, in world coordinates.
        /// </summary>
        public IRayTraceableFace BottomFace
        {
            get
            {
                var wedge = GetUTWedgeHack();
                double y = wedge.Width / 2.0;
                var t = WorldTransform;
                var mesh = new Mesh(Mesh.natureType.RichPlain);
                mesh.FromPlanarPolygon(new[] { new Point3D(0, -y, 0), new Point3D(-wedge.Length, -y, 0), new Point3D(-wedge.Length, y, 0), new Point3D(0, y, 0) }, true);
                mesh.TransformBy(t);
                var plane = new Plane(Point3D.Origin, Vector3D.AxisZ);
                plane.TransformBy(t);
                return new FastFlatMeshWrapperFace(plane, mesh, new esgGraphic() { Name = "WedgeBottomFace" });
            }
        }

        /// <summary>
        /// A conventional wedge's bottom is always flat.
        /// </summary>
        public IRayTraceableFace BottomFaceFlat => BottomFace;

        /// <summary>
        /// Tells whether a straight travel path meets the wedge bottom within its length (hits
        /// up to 50 before its start count too).
        /// </summary>
        public Func<ITravelPath, bool> GetIntersectsBottomFace(ITransducerFace3D face)
        {
            var bottomFace = BottomFace;
            return path =>
            {
                switch (path.PathCurve)
                {
                    case Line line:
                        var ray = MathUtils.DevDeptStuff.ToRay(line).AddedDistance(-50);
                        return bottomFace.RayIntersect_NormalRays(ray).Any(res => res.Distance <= line.Length() + 50);
                    default:
                        // Only straight path curves can be tested.
                        throw new NotImplementedException();
                }
            };
        }

        public IEnumerable<Segment3D> SegmentOutline
        {
            get
            {
                var (side1, side2) = SidePolygonPointsLocal();
                var t = WorldTransform;
                foreach (var side in new[] { side1, side2 })
                    for (int i = 0; i < side.Count; i++)
                        yield return new Segment3D(side[i], side[(i + 1) % side.Count]).Transformed(t);
                foreach (var s in side1.Zip(side2, (a, b) => new Segment3D(a, b).Transformed(t)))
                    yield return s;
            }
        }
    }
}
