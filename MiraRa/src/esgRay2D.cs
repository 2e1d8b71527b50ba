/*
 * Represents a 2D ray as an origin plus an angle in degrees, because Direction uses the
 * degree-based sine and cosine. The ray can be built from an explicit angle or from a second
 * point, and can be lifted to a 3D ray lying in or tilted out of the XZ plane.
 */
using System;

namespace MiraRa 
{
    public class esgRay2D
    {
        private esgPoint _point;
        private double _angle;

        public esgPoint Point { get { return _point; } }
        public double Angle { get { return _angle; } }

        public esgRay2D(esgPoint p, double angle)
        {
            _point = p;
            _angle = angle;
        }
        /// <summary>
        /// The angle is that of the vector from p to p2 against the X axis.
        /// </summary>
        public esgRay2D(esgPoint p, esgPoint p2)
        {
            _point = p;
            esgPoint vec = new esgPoint(p2.X - p.X, p2.Y - p.Y);
            _angle = vec.AngleWithXAxis;
        }

        public MathUtils.ImmutableRay3D ToRay3DXZ(double YPoint = 0, double unitNormYDir = 0)
        {
            esgPoint p0 = esgPoint.Origin00.Project(1, _angle);            
            // The factor scales the in-plane direction so the full 3D direction has unit length.
            // For unitNormYDir 0.6 it is 0.8, giving (0.8·cos, 0.6, 0.8·sin). A magnitude above 1
            // gives NaN.
            double factor = Math.Sqrt((1-unitNormYDir*unitNormYDir) / (p0.X * p0.X + p0.Y * p0.Y));

            // 2D X maps to 3D X and 2D Y maps to 3D Z, and the origin is placed at height YPoint.
            return new MathUtils.ImmutableRay3D(new devDept.Geometry.Point3D(_point.X,YPoint,_point.Y), new devDept.Geometry.Vector3D(factor * p0.X, unitNormYDir, factor * p0.Y));


        }

        public esgPoint Direction { get { return new esgPoint(MathUtils.Angles.CosDeg(_angle), MathUtils.Angles.SinDeg(_angle)); } }
    }
}
