/*
 * Wraps an Eyeshot NURBS curve so geometry code can work with immutable copies of its degree,
 * knots and weighted control points. Both constructors fill these properties, keep a matching
 * Eyeshot Curve in _eyeshotCurve and then call hack(). Point, tangent, closest-point,
 * plane-intersection and bounding-box queries are all answered by that Eyeshot curve. Transforms
 * never change this instance: they transform a clone of the Eyeshot curve and wrap it in a new
 * NURBSCurve.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Point3D = devDept.Geometry.Point3D;
namespace MathUtils.Geometry.Primitives
{
    public partial class NURBSCurve : ICurve2D
    {
        public readonly Curve _eyeshotCurve;

        public NURBSCurve(int Degree, System.Collections.Immutable.ImmutableArray<double> KnotVector, System.Collections.Immutable.ImmutableArray<VPoint4D> ControlPoints)
        {
            this.Degree = Degree;
            this.KnotVector = KnotVector;
            this.ControlPoints = ControlPoints;

            // The Eyeshot curve is built from the same degree, knots and control points, so the
            // immutable properties and the queried curve describe one curve.
            _eyeshotCurve = new Curve(Degree, KnotVector.ToArray(), ControlPoints.Select(p => p.ToPoint4D()).ToArray());

            _eyeshotCurve.LayerIndex = 0;
            hack();
        }

        public NURBSCurve(Curve curve)
        {
            // Works on a clone, so the LayerIndex change below and the reference kept in
            // _eyeshotCurve apply to the clone, not to the caller's object.
            curve = curve.Clone() as Curve;
            Degree = curve.Degree;
            KnotVector = curve.KnotVector.ToImmutableArray();
            ControlPoints = curve.ControlPoints.Select(x => x.ToVPoint4D()).ToImmutableArray();
            _eyeshotCurve = curve;
            _eyeshotCurve.LayerIndex = 0;

            hack();
        }

        /// <summary>
        /// Under a lock on the shared ViewportLayoutHack.VPLayout, this clears every entity from
        /// that layout, adds only this curve and renders it to a bitmap. The lock keeps another
        /// thread's Clear/Add/Render on the same layout from interleaving with these steps.
        /// </summary>
        private void hack()
        {
            if (_eyeshotCurve == null) return;

            var vpl = ViewportLayoutHack.VPLayout;
            lock (vpl)
            {
                vpl.Entities.Clear();
                vpl.Entities.Add(_eyeshotCurve);
                vpl.RenderToBitmap(1);
            }
        }

        public System.Collections.Immutable.ImmutableArray<double> KnotVector { get; }
        public int Degree { get; }
        public System.Collections.Immutable.ImmutableArray<VPoint4D> ControlPoints { get; }

        public VPoint3D PointAtT(double t)
        {
            return _eyeshotCurve.PointAt(t).ToVPoint3D();
        }

        public VVector3D TangentAtT(double t)
        {
            return _eyeshotCurve.TangentAt(t).ToVVector3D();
        }

        public VPoint3D ClosestPointTo(VPoint3D p)
        {
            return DevDeptStuff.ClosestPointTo(_eyeshotCurve, p.ToPoint3D()).ToVPoint3D();
        }

        /// <summary>
        /// Converts the point to an Eyeshot Point3D and uses the overload below, which returns only
        /// the parameter that Eyeshot's ClosestPointTo reports.
        /// </summary>
        public double tAtClosestPointTo(VPoint3D p)
        {
            return tAtClosestPointTo(p.ToPoint3D());
        }

        public double tAtClosestPointTo(Point3D p)
        {
            _eyeshotCurve.ClosestPointTo(p, out double t);
            return t;
        }

        public double TMin => _eyeshotCurve.Domain.Min;
        public double TMax => _eyeshotCurve.Domain.Max;

        public NURBSCurve Transformed(Transformation2D xform)
        {
            return Transformed(xform.ToTransformation3D());
        }

        /// <summary>
        /// Clones before transforming, so this curve stays unchanged; the constructor then clones
        /// once more and calls hack().
        /// </summary>
        public NURBSCurve Transformed(Transformation3D xform)
        {
            var clone = _eyeshotCurve.Clone() as Curve;
            clone.TransformBy(xform.xform);
            return new NURBSCurve(clone);
        }

        /// <summary>
        /// Uses exact equality with no tolerance. An empty control point list gives true, because
        /// All holds for an empty sequence.
        /// </summary>
        public bool Is2D => ControlPoints.All(x => x.Z == 0);

        /// <summary>
        /// Samples at equal parameter steps and then always adds the end point. Example: domain
        /// [0,1] with numSegments 4 gives incT 0.25 and points at t = 0, 0.25, 0.5, 0.75, then 1.
        /// </summary>
        public IEnumerable<VPoint3D> ApproximatePolyline(int numSegments)
        {
            double tStart = TMin;
            double tEnd = TMax;

            double incT = (tEnd - tStart) / numSegments;
            for (double t = tStart; t < tEnd; t += incT)
            {
                yield return PointAtT(t);
            }
            yield return PointAtT(tEnd);
        }

        public IEnumerable<double> IntersectPlane(ImmutableRay3D ray)
        {
            return IntersectPlane(ray.ToPlane());
        }

        /// <summary>
        /// Eyeshot returns intersection points; each one is mapped back to its curve parameter
        /// through a closest-point search, so the caller gets t values.
        /// </summary>
        public IEnumerable<double> IntersectPlane(Plane plane, double tol = 1e-5)
        {
            return _eyeshotCurve.IntersectWith(plane, tol)
                .Select(p => tAtClosestPointTo(p));
        }

        public BoundingBox3D BoundingBox()
        {
            return new BoundingBox3D(_eyeshotCurve.BoxMin, _eyeshotCurve.BoxMax);
        }

        public bool IsFinite => true;
    }
}
