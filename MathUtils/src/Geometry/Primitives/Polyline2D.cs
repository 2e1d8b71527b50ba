/*
 * Models an open chain of straight segments through an immutable list of vertices, where {A, B, C}
 * gives AB and BC. The constructor hands the points and one false flag per point to a
 * CompositePolyline2D, Comp, and keeps its segments as LineSegment2D values. Nearly every curve
 * query (points, tangents, lengths, parameters, closest points) is delegated to Comp. Editing and
 * transform methods never change an instance: each builds a new Polyline2D from a changed point
 * list, which rebuilds Comp and Segments.
 */
using SYTAREX.Services.Extensions;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MathUtils.Geometry.Primitives
{
    public class Polyline2D : IOpenCurve2D
    {
        /// <summary>
        /// Initializes a new polyline from an array of points.
        /// </summary>
        /// <param name="Points">
        /// An array of points {A, B, C} to be joined by implicit line segments AB and BC.
        /// </param>
        public Polyline2D(ImmutableArray<VPoint2D> Points)
        {
            this.Points = Points;

            // Comp is built from the same Points array, so vertices and segments stay in step;
            // there is one flag per vertex.
            Comp = new CompositePolyline2D(Points,
                                           Points.Select(x => false).ToImmutableArray());


            // The Cast expects Comp to produce only LineSegment2D segments; any other segment type
            // would throw during construction.
            Segments = Comp.Segments.Cast<LineSegment2D>().ToImmutableArray();
        }



        public CompositePolyline2D Comp { get; }
        public ImmutableArray<VPoint2D> Points { get; }
        public ImmutableArray<LineSegment2D> Segments { get; }

        public Polyline2D AddPoint(VPoint2D point)
        {
            return new Polyline2D(Points.Add(point));
        }

        public Polyline2D RemoveAt(int i)
        {
            return new Polyline2D(Points.RemoveAt(i));
        }

        public Polyline2D InsertPoint(int i, VPoint2D point)
        {
            return new Polyline2D(Points.Insert(i, point));
        }

        /// <summary>
        /// InsertRange puts the new points in front of the point now at index i, in the order they
        /// are given; i may equal Points.Length to append them.
        /// </summary>
        public Polyline2D InsertPoints(int i, IEnumerable<VPoint2D> points)
        {
            return new Polyline2D(Points.InsertRange(i, points));
        }

        public Polyline2D Transform(Transformation2D xform)
        {
            // Only the vertices are transformed. Because the segments are straight lines between
            // vertices, rebuilding from the moved points gives the transformed polyline.
            return new Polyline2D(Points.Select(x => x.Transformed(xform)).ToImmutableArray());
        }

        public VPoint2D StartPoint => Comp.StartPoint;
        public VVector2D StartTangent => Comp.StartTangent;
        public VVector2D EndTangent => Comp.EndTangent;
        public VPoint2D EndPoint => Comp.EndPoint;
        public double Length => Comp.Length;
        public double DomainStart => Comp.DomainStart;
        public double DomainEnd => Comp.DomainEnd;
        public bool HasContinuousDerivative => Comp.HasContinuousDerivative;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => Comp.NonContinuousDerivativePoints;
        public IEnumerable<ICurve2D> CurveSegments => Segments;
        public bool IsFinite => true;
        /// <summary>
        /// Recomputed from Points on every access, not cached.
        /// </summary>
        public BoundingBox2D BoundingBox => new BoundingBox2D(Points);
        public IEnumerable<VPoint2D> Vertices => Points;

        public VPoint2D PointAt(double u) => Comp.PointAt(u);

        public VPoint2D PointAtLength(double distanceFromStart) => Comp.PointAtLength(distanceFromStart);

        public VVector2D TangentAt(double u) => Comp.TangentAt(u);

        public VVector2D TangentAtLength(double distanceFromStart) => Comp.TangentAtLength(distanceFromStart);

        public double? uAtPoint(VPoint2D p, double tolerance = 1.0E-08) => Comp.uAtPoint(p, tolerance);

        public double? DistanceFromStart(VPoint2D p, double tolerance = 1.0E-08) => Comp.DistanceFromStart(p, tolerance);

        public VPoint2D ClosestPointTo(VPoint2D p) => Comp.ClosestPointTo(p);

        public double uAtClosestPointTo(VPoint2D p) => Comp.uAtPoint(p);

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1.0E-08) => Comp.IsPointOnCurve(p, tolerance);

        public double uAtPoint(VPoint2D p) => Comp.uAtPoint(p);

        public double DistanceFromStart(VPoint2D p) => Comp.uAtPoint(p);


        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transform(xform);

        /// <summary>
        /// Keeps both end points when trimming. Example: five points with maxPoints 3 gives the
        /// first two points followed by the last point. With maxPoints 1, Take(0) leaves only the
        /// last point. When maxPoints is at least the vertex count, the vertices are returned
        /// unchanged.
        /// </summary>
        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            if (maxPoints >= Points.Length)
            {
                return Points;
            }
            else
            {
                return Points.Take(maxPoints - 1).Append(Points.Last());
            }
        }
    }
}
