/*
 * Models a dual-mode wedge in 3D: where its two transducer faces sit, its drawable solid, its
 * bottom face used for ray tests, and its outline segments. Geometry is built in wedge-local
 * coordinates from WedgePoints and moved into the scene with the owning probe's WorldTransform.
 * The probe-to-wedge transform is the identity. The right half is built directly and the left half
 * is made by mirroring across the ZX plane.
 */
using MiraRa;
using MiraRa._3D;
using System.Collections.Generic;
using System.Linq;
using MathUtils;
using ZennoRia.PA;
using ZennoRia.UTObjects.Base3D;
using static MiraRa.MiraRaExtensions3D;
using MathUtils.Geometry;
using static MathUtils.DevDeptStuff;
using static ZennoRia.UTObjects.PhasedArray3D.Probe3DHelpers;

using DDG = devDept.Geometry;
using DDE = devDept.Eyeshot.Entities;

namespace ZennoRia.UTObjects.PhasedArray3D
{
    public class PAWedgeMinozaDMA : IWedge3D
    {
        // The 3D Wedge is always Placed in 3D coordinates as though the wedge is coming from the right side
        // Go Right, then the other direction for the left side
        private readonly PAProbe _probe;

        /// <summary>
        /// The offset and the rotations come from the wedge's X, YPos, Z, Angle, RoofAngle and
        /// SquintAngle, and they are recomputed on every read.
        /// </summary>
        public DDG.Transformation WedgeToRightTransducerTransform
        {
            get
            {
                        var ret = new DDG.Translation(-PAWedge.X, -PAWedge.YPos, PAWedge.Z)
                          * new DDG.Rotation(-Angles.Radians(PAWedge.Angle), DDG.Vector3D.AxisY)
                          * new DDG.Rotation(Angles.Radians(PAWedge.RoofAngle), DDG.Vector3D.AxisX)
                          * new DDG.Rotation(Angles.Radians(PAWedge.SquintAngle), DDG.Vector3D.AxisZ);
                return ret;
            }
        }
        
        /// <summary>
        /// Left is the right placement mirrored across the XZ plane. The Y offset, roof angle and
        /// squint angle change sign, while X, Z and the Y-axis wedge angle stay the same.
        /// </summary>
        public DDG.Transformation WedgeToLeftTransducerTransform
        {
            get
            {
                var ret = new DDG.Translation(-PAWedge.X, PAWedge.YPos, PAWedge.Z)
                            * new DDG.Rotation(-Angles.Radians(PAWedge.Angle), DDG.Vector3D.AxisY)
                            * new DDG.Rotation(-Angles.Radians(PAWedge.RoofAngle), DDG.Vector3D.AxisX)
                            * new DDG.Rotation(-Angles.Radians(PAWedge.SquintAngle), DDG.Vector3D.AxisZ);
                return ret;
            }
        }

        /// <summary>
        /// Wedge coordinates coincide with probe coordinates, so the probe's WorldTransform places
        /// the wedge directly.
        /// </summary>
        public DDG.Transformation ProbeToWedgeTransform => new DDG.Identity();

        public PAWedgeMinozaDMA(PAProbe probe)
        {
            _probe = probe;
        }

        public PAWedge PAWedge => _probe.Wedge;
        
        public WedgeBase Wedge => PAWedge;
        
        public IProbe3D Probe3D => _probe.Probe3D;
        
        

        #region 3D Implementation

        public IDictionary<DDE.Entity, esgGraphic> GetDrawEntities(SceneBuilder3D builder)
        {
            var retVal = new System.Collections.Generic.Dictionary<DDE.Entity, esgGraphic>();
            
            // Each entity gets the wedge colour and is then moved from wedge-local coordinates
            // into the scene.
            var t = Probe3D.WorldTransform;

            foreach (var ent in GetDrawEntitiesLocalCoords(PAWedge))
            {
                PAWedge.ApplyColor(ent);
                ent.TransformBy(t);
                retVal[ent] = null;
            }

            return retVal;
        }

        public MiraRa._3D.RayTracing.IRayTraceableFace BottomFace =>
            Probe3DHelpers.CalcBottomFace(PAWedge, forceFlat: false);

        public MiraRa._3D.RayTracing.IRayTraceableFace BottomFaceFlat =>
            Probe3DHelpers.CalcBottomFace(PAWedge, forceFlat: true);

        /// <summary>
        /// Tells whether a straight travel path meets the wedge bottom within its length (hits up
        /// to 50 before its start count too), as the simple wedge does: on a curved bottom a hit
        /// counts within 5 past the path's end and must also lie within the flat bottom's outline.
        /// </summary>
        public System.Func<ITravelPath, bool> GetIntersectsBottomFace(ITransducerFace3D face)
        {
            // Both faces are computed once, when the test is created, and the returned closure
            // reuses them for every path.
            var bottomFace = BottomFace;
            var bottomFaceFlat = BottomFaceFlat;
            // Only the AOD and COD bottom shapes get the second test against the true bottom
            // surface; every other shape is tested only against the flat face.
            bool curved = PAWedge.BottomFaceShape == "AOD" || PAWedge.BottomFaceShape == "COD";
            return path =>
            {
                switch (path.PathCurve)
                {
                    case DDE.Line line:
                        var ray = MathUtils.DevDeptStuff.ToRay(line).AddedDistance(-50);
                        // Distances are measured from the ray's shifted start, not from the line's
                        // own start. For a line of length 100, this flat test accepts hits up to
                        // distance 150.
                        if (bottomFaceFlat.RayIntersect_NormalRays(ray).Any(res => res.Distance <= line.Length() + 50))
                            return true;
                        // For the same 100-long line, this test accepts hits up to distance 105,
                        // and only if the hit point also lies inside the flat bottom's outline.
                        return curved && bottomFace.RayIntersect_NormalRays(ray)
                            .Any(res => res.Distance <= line.Length() + 5 && bottomFaceFlat.ContainsPoint(res.NormalRay.Point));
                    default:
                        // Only straight path curves can be tested.
                        throw new System.NotImplementedException();
                }
            };
        }

        public IEnumerable<DDG.Segment3D> SegmentOutline
        {
            get
            {
                var t = Probe3D.WorldTransform;

                // The outline lines are built in wedge coordinates and moved to the scene, using
                // the same transform as the drawn solid.
                return new Probe3DHelpers.WedgePoints(PAWedge).AllLines.Select(l => l.Transformed(t));
            }
        }

        #endregion 3D Implementation

        #region 3D Building

        /// <summary>
        /// Returns a lazy sequence, so the meshes and the Boolean subtraction run only when the
        /// caller enumerates it.
        /// </summary>
        public static IEnumerable<DDE.Entity> GetDrawEntitiesLocalCoords(PAWedge wedge)
        {
            var wp = new Probe3DHelpers.WedgePoints(wedge);

            DDE.Mesh MakeFace(IEnumerable<DDG.Point3D> pts)
            {
                var face = new DDE.Mesh((DDE.Mesh.natureType)5);
                face.FromPlanarPolygon(pts.ClonePoints(), true); // assume clockwise points
                return face;
            }

            var side = MakeFace(wp.RightSide);
            var top = MakeFace(wp.RightTop);
            var right = new[] { side, top };

            // Mirroring the right side and top across the ZX plane gives the left half, so the two
            // halves match exactly.
            var flip = new DDG.Mirror(DDG.Plane.ZX);
            var left = right.Select(x => x.Transformed(flip)).ToArray();

            var bottom = MakeFace(wp.Bottom);
            var front = MakeFace(wp.Front);
            var back = MakeFace(wp.Back);
            var symmetric = new[] { bottom, front, back };

            // All seven faces are merged into a single mesh so that it can be turned into one
            // closed solid.
            var wedgeMesh = symmetric.Concat(right).Concat(left).MergeMeshes();

            var solid = wedgeMesh.ConvertToSolid();

            // When there is chop geometry for the bottom, it is subtracted from the solid.
            var chop = Probe3DHelpers.GetBottomFaceChopGeometry(wedge, wp);

            if (chop != null)
            {
                var finalSolids = DDE.Solid.Difference(solid, chop);

                // If the subtraction gives no result, the code falls through and yields the uncut
                // solid instead.
                if (finalSolids != null)
                {
                    foreach (var sd in finalSolids)
                        yield return sd;

                    yield break;
                }
            }

            yield return solid;
        }

        #endregion 3D Building
    }
}
