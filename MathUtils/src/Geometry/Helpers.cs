/*
 * Finds where 2D curves meet and decides whether a point lies inside a region bounded by curves.
 * Intersect2D handles bounded curves (line segments, rays, arcs) by intersecting their unbounded
 * carrier line or circle and then keeping only points that lie on the original curve. Composite
 * curves are split into their segments, and each segment pair goes to a closed-form solver: line
 * with line, line with circle, line with ellipse, or circle with circle. Results come back as
 * RayCurveIntersection sequences or CurveIntersectResult objects that flag overlapping (colinear)
 * cases. Helpers uses ray intersections for an even-odd point-in-region test and also adds
 * tolerance-gated closest-point and normal queries.
 */
using devDept.Eyeshot;
using MathUtils.Geometry.Primitives;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace MathUtils.Geometry
{
    /// <summary>
    /// Extension and utility methods built on ICurve2D and on the intersection routines in
    /// Intersect2D.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Tolerance used as the default by the tolerance-gated queries and by every intersection
        /// routine in this file.
        /// </summary>
        public const double DefaultTolerance = 1e-5;
        /// <summary>
        /// Passing this as a tolerance makes the distance check in ClosestPointTo accept any finite
        /// distance.
        /// </summary>
        public const double MaxTolerance = double.MaxValue;

        /// <summary>
        /// Returns the curve's closest point to p, or null when that point is farther than
        /// tolerance from p.
        /// </summary>
        public static VPoint2D? ClosestPointTo(this ICurve2D curve, VPoint2D p, double tolerance)
        {
            VPoint2D cPt = curve.ClosestPointTo(p);

            // The negated comparison also rejects a NaN distance, because NaN <= tolerance is
            // false.
            if (!(cPt.Distance(p) <= tolerance))
            {
                return null;
            }
            else
                return cPt;
        }

        /// <summary>
        /// Returns null when p is more than tolerance from the curve. Otherwise it returns the
        /// curve's own NormalLeft, evaluated at p itself rather than at the closest point found.
        /// </summary>
        public static VVector2D? NormalLeft(this ICurve2D curve, VPoint2D p, double tolerance = DefaultTolerance)
        {
            VPoint2D? cpt = curve.ClosestPointTo(p, tolerance);
            if (!cpt.HasValue)
            {
                return null;
            }

            return curve.NormalLeft(p);
        }
        /// <summary>
        /// Mirror of NormalLeft: the same tolerance gate, then the curve's right-hand normal at p.
        /// </summary>
        public static VVector2D? NormalRight(this ICurve2D curve, VPoint2D p, double tolerance = DefaultTolerance)
        {
            VPoint2D? cpt = curve.ClosestPointTo(p, tolerance);
            if (!cpt.HasValue)
            {
                return null;
            }

            return curve.NormalRight(p);
        }

        /// <summary>
        /// Default ray directions for the containment test: five rays at 0, 90, 45, 22.5 and 115
        /// degrees, so that a ray grazing a vertex or running along an edge can be outvoted or
        /// dropped.
        /// </summary>
        private static readonly Angle[] RayIntersectAlgorithm_TestAngles = new[] {0.0, 90, 45, 22.5, 115}.Select(x => Angle.FromDegrees(x)).ToArray();
        
        /// <summary>
        /// Single-curve convenience overload; the curve is treated as the only boundary segment.
        /// </summary>
        public static bool ContainsPoint_RayIntersectionAlgorithm(ICurve2D curve, VPoint2D point, Angle[] testAngles = null)
        {
            return ContainsPoint_RayIntersectionAlgorithm(new[] {curve}, point, testAngles);
        }

        /// <summary>
        /// Even-odd point-in-region test. A ray is cast from the point in each test direction, and
        /// the distinct points where it meets the boundary segments are counted. An odd count means
        /// inside. The counts from all rays are combined by majority vote.
        /// </summary>
        public static bool ContainsPoint_RayIntersectionAlgorithm(IEnumerable<ICurve2D> curveSegments, VPoint2D point, Angle[] testAngles = null)
        {
            testAngles = testAngles ?? RayIntersectAlgorithm_TestAngles;

            // For each ray, every segment is intersected with it. A ray is dropped entirely if any
            // segment overlaps it colinearly. Distinct() collapses a vertex shared by two adjacent
            // segments, or a repeated tangent root, into one crossing. Example: for a point inside
            // a square, a ray usually crosses one edge, giving a count of 1. For a point outside,
            // a ray crossing the square enters and leaves, giving a count of 2.
            var inclusiveAverages = testAngles.Select(x => new VRay2D(point, x.ToUnitVector())).
                                        ToList().Select(ray => curveSegments.Select(seg => Intersect2D.IntersectCurves(ray, seg)).ToList()).ToList().Where(lst => lst.All(isect => !isect.AnyColinear)).Select(lst => lst.SelectMany(isect => isect.ValidIntersections.Select(x => x.Point)).Distinct().Count()).
                                        ToList();

            // Every ray overlapped some segment colinearly, so there is nothing to vote on, and
            // the point is reported as outside.
            if (inclusiveAverages.Count == 0)
                return false;

            // Groups the crossing counts and takes the most frequent one. MoreLinq's MaxBy keeps
            // source order, so on a tie the count that appeared first wins. Example: counts [1, 1,
            // 3, 2, 1] give 1, which is odd, so the point is inside.
            if (inclusiveAverages.GroupBy(x => x).MaxBy(group => group.Count()).First().Key % 2 == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Composes a translation to point, a rotation by xhat's angle, and a scale by the lengths
        /// of xhat and yhat. Only yhat's length is used; its direction has no effect.
        /// </summary>
        public static Transformation2D GetXHatTransformation(VPoint2D point, VVector2D xhat, VVector2D yhat)
        {
            return Transformation2D.Translation(point.X, point.Y) *
                   Transformation2D.Rotation(xhat.Angle) *
                   Transformation2D.Scale(xhat.Length, yhat.Length);
        }
    }

    /// <summary>
    /// One hit of a ray on a curve. The reflection normal and outward normal are computed lazily,
    /// because most callers only need the point. A colinear hit carries VPoint2D.Invalid as its
    /// point.
    /// </summary>
    public class RayCurveIntersection
    {
        public VRay2D Ray { get; }
        public ICurve2D Curve { get; }
        public bool Colinear { get; }
        public VPoint2D Point { get; }
        public Lazy<VVector2D> ReflectionNormalVector { get; }
        public Lazy<VVector2D?> OutwardNormal { get; }

        /// <summary>
        /// Wraps the factories in PublicationOnly lazies: if several threads read the value at the
        /// same time, each factory may run more than once, but only one result is published.
        /// </summary>
        public RayCurveIntersection(VRay2D Ray, ICurve2D Curve, VPoint2D Point, Func<VVector2D> ReflectionNormalVector, Func<VVector2D?> OutwardNormal, bool Colinear)
        {
            this.Ray = Ray;
            this.Curve = Curve;
            this.Point = Point;
            this.ReflectionNormalVector = new Lazy<VVector2D>(ReflectionNormalVector, LazyThreadSafetyMode.PublicationOnly);
            this.OutwardNormal = new Lazy<VVector2D?>(OutwardNormal, LazyThreadSafetyMode.PublicationOnly);
            this.Colinear = Colinear;
        }
        /// <summary>
        /// Takes existing Lazy instances as given, so a value computed through one object is also
        /// seen by any other object holding the same Lazy.
        /// </summary>
        public RayCurveIntersection(VRay2D Ray, ICurve2D Curve, VPoint2D Point, Lazy<VVector2D> ReflectionNormalVector, Lazy<VVector2D?> OutwardNormal, bool Colinear)
        {
            this.Ray = Ray;
            this.Curve = Curve;
            this.Point = Point;
            this.ReflectionNormalVector = ReflectionNormalVector;
            this.OutwardNormal = OutwardNormal;
            this.Colinear = Colinear;
        }

        /// <summary>
        /// Maps the ray, curve and point into the new frame right away. The normals are transformed
        /// only when they are first read, by reading the source object's lazies. A null outward
        /// normal stays null through the ?. operator.
        /// </summary>
        public RayCurveIntersection Transformed(Transformation2D xform)
        {
            return new RayCurveIntersection(Ray.Transformed(xform), Curve.TransformedCurve2D(xform), Point.Transformed(xform), () => ReflectionNormalVector.Value.Transformed(xform), 
                         () => OutwardNormal.Value?.Transformed(xform), Colinear);
        }
    }

    /// <summary>
    /// A point where two curves meet, or, when Colinear is set, a marker that the curves overlap. A
    /// marker usually carries VPoint2D.Invalid as its point.
    /// </summary>
    public class CurveCurveIntersection
    {
        public bool Colinear { get; }
        public VPoint2D Point { get; }

        public CurveCurveIntersection(VPoint2D Point, bool Colinear)
        {
            this.Point = Point;
            this.Colinear = Colinear;
        }
        /// <summary>
        /// Accepts normal lazies for signature compatibility, but stores only the point and the
        /// colinear flag.
        /// </summary>
        public CurveCurveIntersection(VPoint2D Point, Lazy<VVector2D> ReflectionNormalVector, Lazy<VVector2D?> OutwardNormal, bool Colinear)
        {
            this.Point = Point;
            this.Colinear = Colinear;
        }

        public CurveCurveIntersection Transformed(Transformation2D xform)
        {
            return new CurveCurveIntersection(Point.Transformed(xform), Colinear);
        }
    }

    /// <summary>
    /// Snapshot of all intersections between two curves, with the subset that has usable points and
    /// summary flags derived once in the constructor.
    /// </summary>
    public class CurveIntersectResult
    {
        public bool AnyColinear { get; }
        public bool HasValid { get; }
        /// <summary>
        /// Includes colinear markers whose point is invalid; ValidIntersections filters those out.
        /// </summary>
        public ImmutableList<CurveCurveIntersection> AllIntersections;
        public ImmutableList<CurveCurveIntersection> ValidIntersections;

        public CurveIntersectResult(IEnumerable<CurveCurveIntersection> AllIntersections)
        {
            this.AllIntersections = AllIntersections.ToImmutableList();

            // Only entries whose point passes IsValid count as real points. So a pure colinear
            // overlap gives AnyColinear true but HasValid false.
            ValidIntersections = this.AllIntersections.Where(x => x.Point.IsValid).ToImmutableList();

            this.AnyColinear = AllIntersections.Any(x => x.Colinear);

            this.HasValid = ValidIntersections.Count > 0;
        }

        /// <summary>
        /// Wraps a single intersection by forwarding to the sequence constructor.
        /// </summary>
        public CurveIntersectResult(CurveCurveIntersection Intersection) : this(new[] {Intersection})
        {
            
        }

        /// <summary>
        /// The cast forces the sequence constructor, so this params overload does not call itself.
        /// </summary>
        public CurveIntersectResult(params CurveCurveIntersection[] Intersections) : this((IEnumerable<CurveCurveIntersection>) Intersections)
        {
            
        }

        /// <summary>
        /// Rebuilds the result from the transformed intersections, so the valid subset and both
        /// flags are recomputed in the new frame.
        /// </summary>
        public CurveIntersectResult Transformed(Transformation2D xform)
        {
            return new CurveIntersectResult(AllIntersections.Select(x => x.Transformed(xform)));
        }

        /// <summary>
        /// Shared instances: Empty has no entries, and SingleColinearResult is one colinear marker
        /// with an invalid point, used for coincident circles.
        /// </summary>
        public static readonly CurveIntersectResult Empty = new CurveIntersectResult(ImmutableList<CurveCurveIntersection>.Empty);
        public static readonly CurveIntersectResult SingleColinearResult = new CurveIntersectResult(new CurveCurveIntersection(VPoint2D.Invalid, true));
    }

    public static class Intersect2D
    {
        /// <summary>
        /// Maps a bounded curve type to a function that returns its unbounded carrier. Intersecting
        /// the carrier and then filtering by IsPointOnCurve on the original curve is how segments,
        /// rays and arcs are handled.
        /// </summary>
        public static ImmutableDictionary<Type, Func<ICurve2D, ICurve2D>> IntersectDelegates;

        /// <summary>
        /// A segment becomes the line through its endpoints. A ray becomes the line through its
        /// start along its direction. An arc becomes its full circle.
        /// </summary>
        static Intersect2D()
        {
            var IntersectDelegates__tmp=ImmutableDictionary.CreateBuilder<Type, Func<ICurve2D, ICurve2D>>();
            IntersectDelegates__tmp[typeof(LineSegment2D)] = c => new InfiniteLine2D((c as LineSegment2D).StartPoint,(c as LineSegment2D).EndPoint);
            IntersectDelegates__tmp[typeof(VRay2D)] = c =>
            {
                var tmp = (VRay2D)c;
                return new InfiniteLine2D(tmp.StartPoint, tmp.Direction);
            };
            IntersectDelegates__tmp[typeof(ArcSegment2D)] = c => (c as ArcSegment2D).Circle;

            IntersectDelegates = IntersectDelegates__tmp.ToImmutable();
        }
        #region Ray Intersections
        /// <summary>
        /// Intersects a ray with any supported curve and returns lazily evaluated hits. When
        /// allowBackwardsRay is true, the ray acts as a full line, and hits behind its start are
        /// kept.
        /// </summary>
        public static IEnumerable<RayCurveIntersection> RayIntersection(VRay2D ray, ICurve2D curve, double tolerance = Helpers.DefaultTolerance, bool allowBackwardsRay = false)
        {
            var type = curve.GetType();
            // Lookup is by exact runtime type, so a subclass of a listed type is not converted
            // here. Colinear hits skip the on-curve filter because their point is invalid.
            if (IntersectDelegates.ContainsKey(type))
                return RayIntersection(ray, IntersectDelegates[type].Invoke(curve), tolerance, allowBackwardsRay).Where(X => X.Colinear || curve.IsPointOnCurve(X.Point));

            IEnumerable<RayCurveIntersection> ret;
            var otherAsComposite = curve as ICompositeCurve2D;
            if (otherAsComposite != null)
            {
                // A composite curve contributes the hits of each of its segments. Each recursive
                // call already applies the backwards filter.
                ret = otherAsComposite.CurveSegments.SelectMany(c => RayIntersection(ray, c, tolerance, allowBackwardsRay));
            }
            else
            {
                // The solvers work on full lines, so the ray is widened here, and points behind
                // its start are removed afterwards.
                InfiniteLine2D rayLine = new InfiniteLine2D(ray);

                if (curve is InfiniteLine2D)
                {
                    ret = InfiniteLine_InfiniteLine(rayLine, curve as InfiniteLine2D, tolerance);
                }
                else if (curve is Circle2D)
                {
                    ret = InfiniteLine_Circle(rayLine, curve as Circle2D, tolerance);
                }
                else if (curve is Ellipse2D)
                {
                    ret = InfiniteLine_Ellipse(rayLine, curve as Ellipse2D, tolerance);
                }
                else
                {
                    throw new NotImplementedException();
                }
            }

            // Keeps only hits that lie on the ray itself, which drops intersections behind its
            // start point.
            if (!allowBackwardsRay)
            {
                ret = ret.Where(X => ray.IsPointOnCurve(X.Point));
            }

            return ret;
        }

        #endregion Ray Intersections

        #region Curve Intersections
        /// <summary>
        /// General curve-curve intersection. Each argument is first reduced by the carrier and
        /// composite rules, then dispatched to a closed-form solver. Type pairs with no solver,
        /// such as ellipse with circle, throw NotImplementedException.
        /// </summary>
        public static CurveIntersectResult IntersectCurves(ICurve2D curve1, ICurve2D curve2, double tolerance = Helpers.DefaultTolerance)
        {
           
            var type1 = curve1.GetType();
            var type2 = curve2.GetType();
            // Curve1 is reduced before curve2. A segment-segment pair therefore recurses twice:
            // each carrier result is filtered against its own original segment, which leaves only
            // points on both segments.
            if(IntersectDelegates.ContainsKey(type1))
                return new CurveIntersectResult(IntersectCurves(IntersectDelegates[type1].Invoke(curve1), curve2, tolerance).AllIntersections.Where(X => X.Colinear || curve1.IsPointOnCurve(X.Point)));
            if (IntersectDelegates.ContainsKey(type2))
                return new CurveIntersectResult(IntersectCurves(curve1, IntersectDelegates[type2].Invoke(curve2), tolerance).AllIntersections.Where(X => X.Colinear || curve2.IsPointOnCurve(X.Point)));


            // Composite curves are split into segments, and all per-segment intersections are
            // merged into one result.
            ICompositeCurve2D curve1AsComposite = curve1 as ICompositeCurve2D;
            if (curve1AsComposite != null)
            {
                return new CurveIntersectResult(curve1AsComposite.CurveSegments.SelectMany(seg => IntersectCurves(seg, curve2, tolerance).AllIntersections).ToList());
            }

            ICompositeCurve2D curve2AsComposite = curve2 as ICompositeCurve2D;
            if (curve2AsComposite != null)
            {
                return new CurveIntersectResult(curve2AsComposite.CurveSegments.SelectMany(seg => IntersectCurves(curve1, seg, tolerance).AllIntersections).ToList());
            }

            // Line cases reuse the ray-based solvers, keeping only each hit's point and colinear
            // flag.
            InfiniteLine2D curve1AsInfLine = curve1 as InfiniteLine2D;
            if (curve1AsInfLine != null)
            {
                IEnumerable<RayCurveIntersection> mRet = null;

                InfiniteLine2D mCurve2AsInfLine = curve2 as InfiniteLine2D;
                if (mCurve2AsInfLine != null)
                {
                    mRet = InfiniteLine_InfiniteLine(curve1AsInfLine, mCurve2AsInfLine, tolerance);
                }
                else
                {
                    Circle2D mCurve2AsCircle = curve2 as Circle2D;
                    if (mCurve2AsCircle != null)
                    {
                        mRet = InfiniteLine_Circle(curve1AsInfLine, mCurve2AsCircle, tolerance);
                    }
                    else
                    {
                        Ellipse2D mCurve2AsEllipse = curve2 as Ellipse2D;
                        if (mCurve2AsEllipse != null)
                        {
                            mRet = InfiniteLine_Ellipse(curve1AsInfLine, mCurve2AsEllipse, tolerance);
                        }
                        else
                        {
                            NURBSCurve mCurve2AsNurb = curve2 as NURBSCurve;
                            if (mCurve2AsNurb != null)
                            {
                                throw new NotImplementedException();
                            }
                        }
                    }
                }

                return new CurveIntersectResult(mRet.Select(x => new CurveCurveIntersection(x.Point, x.Colinear)));
            }
            // Intersection is symmetric, so a line in second position is swapped to the front to
            // reach the line solvers above.
            if (curve2 is InfiniteLine2D)
               return IntersectCurves(curve2, curve1, tolerance);

            Circle2D curve1AsCircle = curve1 as Circle2D;
            if (curve1AsCircle != null)
            {
                Circle2D mCurve2AsCircle = curve2 as Circle2D;
                if (mCurve2AsCircle != null)
                {
                    return Circle_Circle(curve1AsCircle, mCurve2AsCircle);
                }
                else
               
                {
                    NURBSCurve mCurve2AsNurb = curve2 as NURBSCurve;
                    if (mCurve2AsNurb != null)
                    {
                        throw new NotImplementedException();
                    }
                }
            }

            Ellipse2D curve1AsEllipse = curve1 as Ellipse2D;
            if (curve1AsEllipse != null)
            {
                throw new NotImplementedException();
            }

            throw new NotImplementedException();
        }
        #endregion Curve Intersections

        #region methods

        /// <summary>
        /// Solves p1 + t·d1 = p2 + u·d2 for t using 2D cross products: t = cross(p2 − p1, d2) /
        /// cross(d1, d2). The intersection is produced lazily through yield, so it is recomputed on
        /// every enumeration.
        /// </summary>
        public static IEnumerable<RayCurveIntersection> InfiniteLine_InfiniteLine(InfiniteLine2D rayLine, InfiniteLine2D other, double tolerance = Helpers.DefaultTolerance)
        {
            var start1 = rayLine.Ray.Point;
            var dir1 = rayLine.Ray.Direction;

            var start2 = other.Ray.Point;
            var dir2 = other.Ray.Direction;

            var par = VVector2D.CrossProductZ(dir1, dir2);

            // A zero cross product of the directions means the lines are parallel. If the offset
            // between start points is also parallel to dir1, the lines coincide, and one colinear
            // marker is returned; otherwise there are no hits.
            if (par == 0)
            {
                // Check if it is colinear

                if (VVector2D.CrossProductZ(start2 - start1, dir1) == 0)
                {
                    yield return new RayCurveIntersection(rayLine.Ray, other, VPoint2D.Invalid, () => VVector2D.Invalid, () => null, true);
                }
                // Didnt intersect.
                yield break;
            }

            // If not parallel
            var t1 = VVector2D.CrossProductZ(start2 - start1, dir2) / par;

            // Example: a line from (0,0) with direction (1,0), and a line from (2,−1) with
            // direction (0,1). Then par = 1 and t1 = cross((2,−1), (0,1)) = 2, so the point at
            // distance 2 along the ray is (2,0).
            var intersectionPoint = rayLine.Ray.PointAtDistance(t1);
            yield return new RayCurveIntersection(rayLine.Ray, other, intersectionPoint, () => other.StartTangent.Left.ReversedRelativeTo(rayLine.Ray.Direction), () => null, false);
        }

        public static bool LineSegment_InfiniteLine(LineSegment2D seg, InfiniteLine2D inf, out VPoint2D p, double tolerance = Helpers.DefaultTolerance) => ExtractSingle(IntersectCurves(seg, inf, tolerance), out p);
        public static bool LineSegment_Ray(LineSegment2D seg, VRay2D ray, out VPoint2D p, double tolerance = Helpers.DefaultTolerance) => ExtractSingle(IntersectCurves(seg, ray, tolerance), out p);
        /// <summary>
        /// Reduces a result to its first valid point, or to false with an invalid point when there
        /// is none. Any further valid points are ignored.
        /// </summary>
        private static bool ExtractSingle(CurveIntersectResult result, out VPoint2D p)
        {
            if (!result.HasValid)
            {
                p = VPoint2D.Invalid;
                return false;
            }

            p = result.ValidIntersections[0].Point;
            return true;
        }

        public static bool LineSegment_LineSegment(LineSegment2D a, LineSegment2D b, out VPoint2D p, double tolerance = Helpers.DefaultTolerance) => ExtractSingle(IntersectCurves(a, b, tolerance), out p);
        

        /// <summary>
        /// Finds the x where a segment crosses the horizontal line at y. The first branch handles
        /// segments rising from start to end; the second handles falling ones. Example: from (0,0)
        /// to (4,2) at y = 1, the fraction is 0.5, so the point lies halfway along and x = 2.
        /// </summary>
        public static bool LineSegment_HorizontalLine(LineSegment2D a, double y, out double x)
        {
            if (a.StartPoint.Y <= y)
            {
                if (a.EndPoint.Y >= y)
                {
                    double totalY = a.EndPoint.Y - a.StartPoint.Y;
                    double selectY = (y - a.StartPoint.Y) / totalY;
                    double totalLength = a.Length;
                    x = a.PointAtLength(totalLength * selectY).X;
                    return true;
                }
            }
            else if (a.EndPoint.Y <= y)
            {
                if (a.StartPoint.Y >= y)
                {
                    // Falling case: the fraction is measured from the end point, then flipped.
                    // Example: from (0,2) to (4,0) at y = 1.5, selectY = 1.5 and totalY = 2, so
                    // pctY = 0.25 and x = 1.
                    double totalY = a.StartPoint.Y - a.EndPoint.Y;
                    double selectY = y - a.EndPoint.Y;
                    double pctY = 1 - (selectY / totalY);
                    double totalLength = a.Length;
                    x = a.PointAtLength(totalLength * pctY).X;
                    return true;
                }
            }
            x = double.NaN;
            return false;
        }

        /// <summary>
        /// Solves x = x0 + (y − y0)·dx/dy on the line's ray. A horizontal line has no single
        /// crossing, so it returns false with NaN.
        /// </summary>
        public static bool InfiniteLine_HorizontalLine(InfiniteLine2D a, double y, out double x)
        {
            VRay2D ray = a.Ray;

            if (a.Ray.Direction.Y == 0)
            {
                x = double.NaN;
                return false;
            }

            // Example: start (1,0), direction (1,2), y = 4 gives (4·1 + 1·2)/2 = 3, and (3,4) does
            // lie on the line.
            double temp1 = (y - ray.StartPoint.Y) * ray.Direction.X + ray.StartPoint.X * ray.Direction.Y;
            x = temp1/ray.Direction.Y;
            return true;
        }

        
        /// <summary>
        /// Parametrizes the line as P(t) = P1 + t·(P2 − P1) and solves |P(t) − center|² = r² for t.
        /// Each real root becomes the point at root·length along the helper segment.
        /// </summary>
        public static IEnumerable<RayCurveIntersection> InfiniteLine_Circle(InfiniteLine2D infLine, Circle2D circle, double tolerance = Helpers.DefaultTolerance)
        {
            LineSegment2D mSeg = new LineSegment2D(infLine.Point1, infLine.Point2);
            // Intersect the circle with the entire line.
            double x1 = mSeg.StartPoint.X;
            double y1 = mSeg.StartPoint.Y;
            double x2 = mSeg.EndPoint.X;
            double y2 = mSeg.EndPoint.Y;
            double cx = circle.Center.X;
            double cy = circle.Center.Y;

            double dx = x2 - x1;
            double dy = y2-y1;
            double X1Prime = x1 - cx;
            double Y1Prime = y1 - cy;
            // Coefficients of A·t² + B·t + C = 0. MathNet's Quadratic takes them in the order
            // constant, linear, quadratic. Example: from (0,0) to (1,0), centre (0,0), r = 2 gives
            // A = 1, B = 0, C = −4, so t = ±2 and the points are (2,0) and (−2,0).
            double A = dx*dx + dy*dy;
            double B = 2*dx*X1Prime + 2*dy*Y1Prime;
            double C = X1Prime*X1Prime + Y1Prime*Y1Prime - circle.Radius*circle.Radius;

            //QuadraticFormula.
            var z = MathNet.Numerics.FindRoots.Quadratic(C, B, A);

            // A complex root means the line misses the circle; NaN marks it, so the point becomes
            // invalid and is filtered out. A tangent line gives a double root and therefore the
            // same point twice.
            var root1 = z.Item1.Imaginary == 0 ? z.Item1.Real : double.NaN;
            var root2 = z.Item2.Imaginary == 0 ? z.Item2.Real : double.NaN;

            VPoint2D pt1 = double.IsNaN(root1)
                               ? VPoint2D.Invalid
                               : mSeg.PointAtLength(root1*mSeg.Length);
            VPoint2D pt2 = double.IsNaN(root2)
                               ? VPoint2D.Invalid
                               : mSeg.PointAtLength(root2*mSeg.Length);

            var listOfPoints = new[] {pt1, pt2}.Where(x => x.IsValid).ToList();
            if (listOfPoints.Count>0)
                return listOfPoints.Select(x => new RayCurveIntersection(infLine.Ray, circle, x, () => circle.OutwardNormalAt(x).ReversedRelativeTo(infLine.Ray.Direction), () => circle.OutwardNormalAt(x), false));

            return Enumerable.Empty<RayCurveIntersection>();
        }

        public static bool Ray_Ray(VRay2D a, VRay2D b, out VPoint2D p) => ExtractSingle(IntersectCurves(a, b), out p);

        /// <summary>
        /// Maps the ellipse to the unit circle, intersects the mapped line with that circle, and
        /// maps each hit back. The normals are computed on the original ellipse.
        /// </summary>
        public static IEnumerable<RayCurveIntersection> InfiniteLine_Ellipse(InfiniteLine2D line, Ellipse2D ell, double tolerance = Helpers.DefaultTolerance)
        {
            // After ToOriginEllipse, scaling by 2/width and 2/height turns the width × height
            // bounding rectangle into the 2 × 2 box of the unit circle.
            var toCircle = (Transformation2D.Scale(2 / ell.RectangleRegion.Width, 2 / ell.RectangleRegion.Height) * ell.ToOriginEllipse);
            var fromCircle = toCircle.Inverse();

            var tempLine = line.Transformed(toCircle);

            // The average stretch of the two unit axes rescales the tolerance into the circle's
            // frame.
            double circleScale = (VVector2D.XHat.Transformed(toCircle).Length + VVector2D.YHat.Transformed(toCircle).Length)/2;
            return InfiniteLine_Circle(tempLine, new Circle2D(VPoint2D.Origin, 1), tolerance * circleScale).Select(x =>
                {
                    var ellipsePoint = x.Point.Transformed(fromCircle);
                    return new RayCurveIntersection(line.Ray, ell, ellipsePoint, () => ell.OutwardNormalAt(ellipsePoint).ReversedRelativeTo(line.StartTangent), () => ell.OutwardNormalAt(ellipsePoint), false);
                });
        }

        /// <summary>
        /// Closed-form circle-circle intersection. It returns two points, one tangent point, no
        /// points, or a colinear marker when the circles coincide.
        /// </summary>
        public static CurveIntersectResult Circle_Circle(Circle2D circ1, Circle2D circ2, double tolerance = Helpers.DefaultTolerance)
        {
            // Concentric circles have no radical line: equal radii overlap everywhere, and
            // different radii never meet.
            if (circ1.Center == circ2.Center)
            {
                if (circ1.Radius == circ2.Radius)
                {
                    return CurveIntersectResult.SingleColinearResult;
                }
                else
                {
                    return CurveIntersectResult.Empty;
                }
            }

            VVector2D c1 = circ1.Center.ToVector();
            VVector2D c2 = circ2.Center.ToVector();

            double r1 = circ1.Radius;
            double r2 = circ2.Radius;


            // https://gamedev.stackexchange.com/questions/75756/sphere-sphere-intersection-and-circle-sphere-intersection
            double centerDistance = c1.Distance(c2);
            double centerDistSqrd = centerDistance * centerDistance;
            double cSqrd = centerDistSqrd * centerDistSqrd;
            double nomRad = r1 * r1 - r2 * r2;

            // Foot of the common chord on the centre line: the midpoint of the centres, shifted by
            // (r1² − r2²)/(2d²) of the centre-to-centre vector.
            VVector2D mid = 0.5 * (c1 + c2 + (nomRad / centerDistSqrd) * (c2 - c1));

            // The half-chord vector, built from the perpendicular (c2.Y − c1.Y, c1.X − c2.X),
            // whose length is d, scaled by sqrt(r1² − a²)/d, where a is the distance from c1 to
            // the chord. Example: centres (0,0) and (2,0) with both radii 2 give mid (1,0) and
            // tempVec (0, −√3), so the points are (1, ∓√3).
            VVector2D tempVec = 0.5 * Math.Sqrt(2 * ((r1 * r1 + r2 * r2) / centerDistSqrd) - (((nomRad) * (nomRad)) / (cSqrd)) -1) * new VVector2D(c2.Y - c1.Y, c1.X - c2.X);


            // Circles that are too far apart, or nested, make the square-root argument negative.
            // The result is then NaN, which IsValid is relied on to reject.
            if (!tempVec.IsValid)
                return CurveIntersectResult.Empty;

            VPoint2D testpt1 = (mid+tempVec).ToPoint();
            VPoint2D testpt2 = (mid - tempVec).ToPoint();

            // when radii intesect exactly.
            if (tempVec.LengthSquared == 0)
            {
                // A zero half-chord means the circles touch at one point. Example: centres (0,0)
                // and (3,0) with radii 1 and 2 give mid (1,0) and a zero square root, so the
                // single point is (1,0).
                return new CurveIntersectResult(new CurveCurveIntersection(testpt1, false));
            }
            else
            {
                return new CurveIntersectResult(new CurveCurveIntersection(testpt1, false), new CurveCurveIntersection(testpt2, false));
            }
        }

        #endregion
    }
}
