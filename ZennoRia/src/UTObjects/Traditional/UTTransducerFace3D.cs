/*
 * Models the emitting face of an ultrasonic transducer as a flat square or round patch. In its
 * local frame the face lies in the z = 0 plane, centred on the origin, and elements fire along -Z.
 * A composed transform places that frame in the world. Rays, points and curves are brought into
 * the local frame, checked against the shape's extents, and mapped back to world coordinates. The
 * same local geometry drives the rendered mesh and the UV extent queries. The transform is
 * recomputed on every access, so most results follow probe motion, but the closures returned by
 * the Get…Intersects… methods keep the transform they saw when they were created.
 */
using ZennoRia.UTObjects.Base3D;
using MiraRa;
using MiraRa._3D;
using MathUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia.UTObjects.Traditional
{
    public class UTTransducerFace3D : ITransducerFace3D
    {
        string _friendlyName;
        ITransducer3D _transducer3D;
        /// <summary>
        /// Invoked on every read of WedgeToTransducerTransform, so the transducer's pose within the
        /// wedge is never cached here.
        /// </summary>
        Func<Transformation> _getTransducerTransform;
        IWedge3D _wedge;


        public UTTransducerFace3D(ITransducer3D transducer, IWedge3D wedge, Func<Transformation> getTransducerTransform, string friendlyName)
        {
            _transducer3D = transducer;
            _wedge = wedge;
            _getTransducerTransform = getTransducerTransform;
            _friendlyName = friendlyName;
        }


        public double Radius => UTTransducer.Diameter / 2.0f;
        public double LengthX => UTTransducer.Length;
        public double LengthY => UTTransducer.Width;
        public double LengthZ => UTTransducer.Height; //depth

        /// <summary>
        /// Nearly all shape and dimension logic below reads through this cast of the wrapped
        /// transducer.
        /// </summary>
        public UTTransducer UTTransducer => _transducer3D.Transducer as UTTransducer;
        public IProbe3D Probe3D
        {
            get
            {
                return _transducer3D.Probe3D;
            }
        }
        public ITransducer3D Transducer3D => _transducer3D;
   
        public string TransducerFaceIdentifier => _friendlyName;

        
        public Transformation WedgeToTransducerTransform => _getTransducerTransform(); //T-> W->P->ToolCoord
        /// <summary>
        /// The product maps transducer-local coordinates to world: probe world transform, then
        /// probe-to-wedge if a wedge is present, then wedge-to-transducer.
        /// </summary>
        public Transformation WorldToTransducerTransform => Probe3D.HasWedge ? Probe3D.WorldTransform * _wedge.ProbeToWedgeTransform * this.WedgeToTransducerTransform : Probe3D.WorldTransform * this.WedgeToTransducerTransform;
        public UTProbe3D UTProbe3D => Probe3D as UTProbe3D;
        public UTWedge UTWedge => this.UTProbe3D.UTWedge;


        #region IRayElementGenerator3D implementation
        /// <summary>
        /// A frame at the local origin with local X and Y axes, moved into world space, so element
        /// 0 sits at the face centre.
        /// </summary>
        public CoordinateFrame Element0CoordinateFrame => new CoordinateFrame(devDept.Geometry.Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY).Transformed(WorldToTransducerTransform);

        /// <summary>
        /// A round face uses its diameter on both axes; a square face uses Length on axis 1 and
        /// Width on axis 2.
        /// </summary>
        public double ElementWidth => UTTransducer.ShapeType == UTTransducerType.Round ? UTTransducer.Diameter : UTTransducer.Length;
        public double ElementWidthAxis2 => UTTransducer.ShapeType == UTTransducerType.Round ? UTTransducer.Diameter : UTTransducer.Width;
        public double Frequency => UTTransducer.Frequency;
        public IWedge3D Wedge => _wedge;
        public ImmutableRay3D GetElementRayLocal() => new ImmutableRay3D(Point3D.Origin, new Vector3D(0,0,-1));
        /// <summary>
        /// Offsets are fractions of the element width. For a square face of length 10, an
        /// axis1Offset of 0.5 puts the ray origin at x = 5, the face edge.
        /// </summary>
        public ImmutableRay3D GetElementRayLocal(double axis1Offset, double axis2Offset) => new ImmutableRay3D(new Point3D(axis1Offset * this.ElementWidth,axis2Offset * this.ElementWidthAxis2, 0), new Vector3D(0, 0, -1));
    public ImmutableRay3D GetElementRay() => GetElementRayLocal().Transformed(WorldToTransducerTransform);
        
        public ImmutableRay3D GetElementRay(double axis1Offset, double axis2Offset) => GetElementRayLocal(axis1Offset, axis2Offset).Transformed(WorldToTransducerTransform);


    /// <summary>
    /// The single value is scaled by ElementWidth like an offset, with axis 2 fixed at 0.
    /// </summary>
    public ImmutableRay3D GetElementRay(double axis1ElementIndex) => GetElementRayLocal(axis1ElementIndex, 0).Transformed(WorldToTransducerTransform);


    public ImmutableRay3D GetElementRayAngled(double axis1ElementIndex, double angleDegrees) => GetElementRayAngled(axis1ElementIndex, 0.0f, angleDegrees);


    public ImmutableRay3D GetElementRayAngled(double axis1ElementIndex, double axis2ElementIndex, double angleDegrees)
        {
            var ret = GetElementRayLocal(axis1ElementIndex, axis2ElementIndex);
            // The rotation about local Y passes through the ray's own origin, so the start point
            // stays put and only the direction tilts within the X–Z plane. At 0 degrees the ray
            // still points along -Z.
            var rot = new Rotation(MathUtils.Angles.Radians(angleDegrees), Vector3D.AxisY, ret.Point);
            ret = ret.Transformed(rot);
            // The tilt is applied before placement, so the angle is measured in the transducer's
            // frame rather than the world frame.
            ret = ret.Transformed(WorldToTransducerTransform);
            return ret;
        }

        public ITransducerFace3D Frozen() => this;

        /// <summary>
        /// The transform and its inverse are computed once, when the closure is built, so later
        /// probe motion does not change what the returned function tests.
        /// </summary>
        public Func<ImmutableRay3D, Point3D> GetRayIntersectsTransducerFace()
        {

            // Declared outside the lambda, so every call of the returned function writes this same
            // captured variable.
            Point3D point;

            var xform = this.WorldToTransducerTransform;
            var xformInv = xform.Inverse();
            var transducerPlane = this.GetElementRayLocal().ToPlane();

            return (ray) =>
            {
                var rayLocal = ray.Transformed(xformInv);
                if (!transducerPlane.IntersectRay(rayLocal, out point)) return null;
                var ptUV = new UVPoint(point.X, point.Y);
                // Uses zero tolerance, so hits on the boundary count and anything outside is
                // rejected.
                if (!IsPointOnTransducerFaceLocal2D(ptUV, 0)) return null;

                // The hit is found in local coordinates and is converted back to world before it
                // is returned.
                point.TransformBy(xform);
                return point;
            };
        }
        public bool RayIntersectsTransducerFace(ImmutableRay3D ray, out Point3D point)
        {
            // Builds a new closure on each call, which recomputes the transform and its inverse
            // every time.
            point = this.GetRayIntersectsTransducerFace()(ray);
            if (point == null) return false;
            return true;
          
        }
        public bool PointIsOnTransducerFace(Point3D point, double tol = 0.01)
        {
            var inv = this.WorldToTransducerTransform.Inverse();
            var pointLocal = point.Transformed(inv);

            // The same tol bounds the distance out of the face plane and widens the in-plane
            // extents.
            if (Math.Abs(pointLocal.Z) > tol) return false;
            return this.IsPointOnTransducerFaceLocal2D(pointLocal, tol);
        }
        
        public Func<ICurve, Point3D> GetCurveIntersectsTransducerFace()
        {
            var getIntersect = this.GetRayIntersectsTransducerFace();
            return (curve) =>
            {
                // Only Line curves are handled, converted to a ray; any other curve type throws
                // NotImplementedException.
                if (curve is Line)
                {
                    var line = curve as Line;
                    var ray = line.ToRay();
                    var ret_pt = getIntersect(ray);
                    if (ret_pt != null) return ret_pt;
                    return null;
                }
                else
                    throw new NotImplementedException();
            };
        }

        public bool CurveIntersectsTransducerFace(ICurve curve, out Point3D point)
        {
            point = this.GetCurveIntersectsTransducerFace()(curve);
            if (point == null) return false;
            return true;
        }
#endregion

        #region IEntityObject3D implementation

        public IDictionary<Entity, esgGraphic> GetEntities(SceneBuilder3D builder)
        {
            var dict = new Dictionary<Entity, esgGraphic>();
            // The shape is built in local coordinates and then moved into the world.
            var element = TransducerBoxLocal();
            element.TransformBy(this.WorldToTransducerTransform);
            UTTransducer.ApplyColor(element);
            dict[element] = new esgGraphic() { Name = "UTTransducerFace3D", FillStyle = new SolidBrush(Color.FromArgb(50, Color.Black)) };
            return dict;
        }

        public Mesh TransducerBoxLocal()
        {
            if (UTTransducer.ShapeType == UTTransducerType.Square)
            {
                var mesh = Mesh.CreateBox(this.LengthX, this.LengthY, this.LengthZ);
                // Shifting by minus half the length and half the width centres the box on the
                // local origin in X and Y, matching the extents used by
                // IsPointOnTransducerFaceLocal2D.
                mesh.TransformBy(new devDept.Geometry.Translation(-LengthX / 2.0f, -LengthY / 2.0f, 0));
                return mesh;
            }
            else if (UTTransducer.ShapeType == UTTransducerType.Round)
            {
                // 50 slices approximate the round face; the radius is half the diameter.
                var mesh = Mesh.CreateCylinder(this.Radius, this.LengthZ, 50);
                return mesh;
            }
            throw new NotImplementedException();
        }
        #endregion

        #region ITransducerFace3D implementation
        public Vector3D GetNormal(Point3D point)
        {
            // The point is ignored; a flat face has one normal, the world direction of the centre
            // element ray.
            return this.GetElementRay().Direction;
        }

        //gets the face location of the passed 3D point.  
        public UVPoint UVPointOnFace(Point3D point)
        {
            // The inverse maps world to local; U and V are the local X and Y, and the local Z is
            // dropped.
            var ptToolCoord = point.Transformed(WorldToTransducerTransform.Inverse());
            var uv = new UVPoint() { U = ptToolCoord.X, V = ptToolCoord.Y};
            return uv;
        }

        //this is assuming 0,0 is the middle 
        public UVPointExtents GetUVPointFaceExtents()
        {
            return this.GetUVPointFaceExtents(new UVPoint(0,0));
        }
        public UVPointExtents GetUVPointFaceExtents(UVPoint uv)
        {
            var ret = new UVPointExtents();
            if (UTTransducer.ShapeType == UTTransducerType.Round)
            {
                // Squared radius. With Diameter 10 this is 25, so uv.X = 3 gives Axis2Max (3, 4)
                // and Axis2Min (3, -4). Past the rim the square root returns NaN.
                var distFromEdgeSqr = UTTransducer.Diameter / 2.0f * UTTransducer.Diameter / 2.0f;
                ret.Axis2Max = new UVPoint(uv.X, Math.Sqrt(distFromEdgeSqr - uv.X * uv.X));
                ret.Axis2Min = new UVPoint(uv.X, -Math.Sqrt(distFromEdgeSqr - uv.X * uv.X));

                ret.Axis1Max = new UVPoint(Math.Sqrt(distFromEdgeSqr - uv.Y * uv.Y), uv.Y);
                ret.Axis1Min = new UVPoint(-Math.Sqrt(distFromEdgeSqr - uv.Y * uv.Y), uv.Y);
            }
            else
            {
                // For a rectangle the bounds are fixed half-widths; uv only supplies the
                // coordinate on the other axis.
                ret.Axis2Max = new UVPoint(uv.X, UTTransducer.Width / 2.0);
                ret.Axis2Min = new UVPoint(uv.X, -UTTransducer.Width / 2.0);

                ret.Axis1Max = new UVPoint(UTTransducer.Length / 2.0, uv.Y);
                ret.Axis1Min = new UVPoint(-UTTransducer.Length / 2.0, uv.Y);
            }
            return ret;
        }
        
        public bool IsInTransducerFaceExtents(UVPoint uv, double tol = 0.00)
        {
            return IsPointOnTransducerFaceLocal2D(uv, tol);
        }

        /// <summary>
        /// On a square face, tol widens each half-extent. On a round face, tol is subtracted from
        /// the squared distance: radius 5 and tol 0.01 accept x² + y² ≤ 25.01.
        /// </summary>
        bool IsPointOnTransducerFaceLocal2D(Point2D point, double tol = 0.01)
        {
            if (UTTransducer.ShapeType == UTTransducerType.Square)
            {
                if (Math.Abs(point.X) - tol > this.LengthX / 2.0) return false;
                if (Math.Abs(point.Y) - tol > this.LengthY / 2.0) return false;

                return true;
            }
            else if (UTTransducer.ShapeType == UTTransducerType.Round)
            {
                if (point.X * point.X + point.Y * point.Y - tol > Radius * Radius) return false;
                return true;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public Point3D UVPointToPoint (UVPoint point)
        {
            // The UV point lies in the local z = 0 plane before it is placed in the world.
            var pt = new Point3D(point.X, point.Y);
            return pt.Transformed(WorldToTransducerTransform);
        }
    }
        #endregion
}
