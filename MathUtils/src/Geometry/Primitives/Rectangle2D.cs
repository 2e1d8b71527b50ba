using SYTAREX.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace MathUtils.Geometry.Primitives
{
    /// <summary>
    /// Represents a geometric rectangle as a counter-clockwise spin polygon:
    /// <para /> Top
    /// <code> Left    Right </code>
    /// <para /> Bottom
    /// </summary>
    public class Rectangle2D : IClosedCurve2D
    {
        public static readonly Rectangle2D UnitSquare0to1 = new Rectangle2D(VPoint2D.Origin, VVector2D.XHat, 1, 1);

        /// <param name="BottomLeft">
        /// The start of width and height.
        /// </param>
        /// <param name="XHat">
        /// The direction vector of the rectangle. Does not have to be normalized.
        /// After normalization, XHat describes the widthVector of the rectangle:
        /// widthVector = XHat * width.
        /// The heightDirection is defined as the normalized XHat rotated 90 degrees counter clockwise:
        /// heightVector = heightDirection * height. 
        /// </param>
        public Rectangle2D(VPoint2D BottomLeft, VVector2D XHat, double Width, double Height)
        {
            this.Width = Width;
            this.Height = Height;
            // Only the normalized direction is stored, so scaling of XHat does not affect Width.
            this.XHat = XHat.Normalized();
            // YHat is XHat rotated a quarter turn, which makes the corner order counter-clockwise
            // for positive Width and Height.
            this.YHat = this.XHat.Transformed(Transformation2D.Rotate90);

            this.BottomLeft = BottomLeft;
            this.TopLeft = BottomLeft + YHat * Height;
            TopRight = TopLeft + this.XHat * Width;
            BottomRight = BottomLeft + this.XHat * Width;
            // The average of the four corners; for a rectangle this is the midpoint of either
            // diagonal.
            Center = (BottomLeft + BottomRight + TopLeft + TopRight) / 4;

            // Vertex order starts at TopLeft, so parameter positions and segment order begin on
            // the left side going down.
            Points = ImmutableArray.Create(TopLeft, BottomLeft, BottomRight, TopRight);

            CompositePolygon = new CompositePolygon2D(Points, Points.Select(x => false).ToImmutableArray());

            Left = new LineSegment2D(TopLeft, BottomLeft);
            Bottom = new LineSegment2D(BottomLeft, BottomRight);
            Right = new LineSegment2D(BottomRight, TopRight);
            Top = new LineSegment2D(TopRight, TopLeft);

            // Same order as Points: Left, Bottom, Right, Top, each running counter-clockwise.
            Segments = ImmutableArray.Create(Left, Bottom, Right, Top);
        }

        public Rectangle2D(BoundingBox2D box)
        : this(box.MinCorner, VVector2D.XHat, box.LengthX, box.LengthY)
        { }

        public static Rectangle2D FromBottomLine_CCW(LineSegment2D BottomLine_CCW, double Height)
        {
            return new Rectangle2D(BottomLine_CCW.StartPoint,
                                          BottomLine_CCW.Tangent,
                                          BottomLine_CCW.Length,
                                          Height);
        }

        public static Rectangle2D FromCenterLine_CCW(LineSegment2D CenterLine_CCW, double Height)
        {
            var n = CenterLine_CCW.Tangent.Transformed(Transformation2D.Rotate90);
            // Moves down by half the height along the left normal, so the centre line runs through
            // the middle. Example: Height 4 shifts the start point by 2.
            return new Rectangle2D(CenterLine_CCW.StartPoint + -n * Height / 2,
                                          CenterLine_CCW.Tangent,
                                          CenterLine_CCW.Length,
                                          Height);
        }

        public static Rectangle2D FromBottomCenterPoint_CCW(VPoint2D bottomCenterPoint, VVector2D bottomOutwardNormal, double Width, double Height)
        {
            var heightVector = bottomOutwardNormal.Transformed(Transformation2D.Rotate90);
            // The X direction is the normal rotated 90 degrees; starting half the width back makes
            // bottomCenterPoint the midpoint of the bottom edge.
            return new Rectangle2D(bottomCenterPoint - heightVector * Width / 2, heightVector, Width, Height);
        }

        public double Width { get; }
        public double Height { get; }
        public VPoint2D BottomLeft { get; }
        public VPoint2D BottomRight { get; }
        public VPoint2D TopLeft { get; }
        public VPoint2D TopRight { get; }
        public VPoint2D CenterLeft => BottomLeft + YHat * Height / 2;
        public VPoint2D CenterRight => BottomRight + YHat * Height / 2;
        public VVector2D XHat { get; }
        public VVector2D YHat { get; }
        /// <summary>
        /// 2022-03-30: An array of four points that specify the rectangle.
        /// </summary>
        public ImmutableArray<VPoint2D> Points { get; }
        /// <summary>
        /// 2022-03-30:An array of four line segments, which begin and end at the outer corners of this rectangle.
        /// </summary>
        public ImmutableArray<LineSegment2D> Segments { get; }
        /// <summary>
        /// 2021-01-20: Represents the leftmost line segment connecting the TopLeft and BottomLeft points.
        /// </summary>
        public LineSegment2D Left { get; }
        /// <summary>
        /// 2021-01-20: Represents the rightmost line segment connecting the BottomRight and TopRight points.
        /// </summary>
        public LineSegment2D Right { get; }
        public LineSegment2D Top { get; }
        public LineSegment2D Bottom { get; }
        public VPoint2D Center { get; }
        public CompositePolygon2D CompositePolygon { get; }

        /// <summary>
        /// Makes a new rectangle with a decreased or increased width that has gained or lost a
        /// rectangle attached to anchorPointFromLeft, which is expressed as a unit interval percentage
        /// of the width from the left. Anchor point's x-value does not change (0 = left, 1 = right).
        /// </summary>
        /// <param name="anchorPointFromLeft">
        /// 1 means that the right side of rectangle is anchored to its before-scaling place.
        /// </param>
        /// <param name="width">
        /// The width to increase or decrease.
        /// </param>
        public Rectangle2D ScaleToWidth(Percent anchorPointFromLeft, double width)
        {
            if (width < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(width));
            }
            // The anchor point on the bottom edge. Example: Width 10, anchor 0.5 gives a point 5
            // along from BottomLeft.
            var leftReferencePoint = (BottomLeft + XHat * Width * anchorPointFromLeft.AsUnitInterval);
            // Steps back by the same fraction of the new width. Example: new width 4 puts the left
            // edge 2 before the anchor, so the anchor stays fixed.
            var newLeftPoint = leftReferencePoint - (XHat * width) * anchorPointFromLeft.AsUnitInterval;

            return new Rectangle2D(
                    newLeftPoint,
                    XHat,
                    width,
                    Height
                );
        }

        /// <summary>
        /// Transforms the rectangle by the given transformation matrix.
        /// </summary>
        /// <param name="xform">
        /// The transformation to apply to each point in the rectangle.
        /// </param>
        public Rectangle2D Transformed(Transformation2D xform)
        {
            var p1 = BottomLeft.Transformed(xform);

            var p2 = BottomRight.Transformed(xform);
            var p3 = TopLeft.Transformed(xform);
            // Lengths are measured after the transform so scaling carries over; XHat is normalized
            // again in the constructor.
            var transformedXHat = XHat.Transformed(xform);
            var width = p1.Distance(p2);
            var height = p1.Distance(p3);
            var candidate = new Rectangle2D(
                BottomLeft.Transformed(xform),
                transformedXHat,
                width,
                height
                );
            // A mirroring transform puts the height on the other side; then the image of TopLeft
            // is the start of the counter-clockwise rectangle covering the same area.
            if (candidate.TopLeft.Distance(p3) > height)
            {
                return new Rectangle2D(p3, transformedXHat, width, height);
            }
            return candidate;
        }

        public IEnumerable<ICurve2D> CurveSegments => Segments;

        /// <summary>
        /// See Polygon2D.Clockwise for more information on the right-hand-rule.
        /// </summary>
        /// <example>
        /// Rectangles' XHat vector determines orientation.
        /// A Rectangle{XHat = VVector2D.XHat} will have a CCW orientation:
        /// <code>
        ///                 n = Z
        /// spin: CCW ⤾     ↑       
        /// *---→ X    *---→ n   CCW=1  
        ///
        ///                 n = -Z
        /// spin: CW  ⤿    *---→ n     CW=-1
        /// ↓       
        /// Y
        /// </code>
        /// </example>
        public bool Clockwise => CompositePolygon.Clockwise;
        public double Length => CompositePolygon.Length;
        public double DomainStart => CompositePolygon.DomainStart;
        public double DomainEnd => CompositePolygon.DomainEnd;
        public bool HasContinuousDerivative => CompositePolygon.HasContinuousDerivative;
        public IEnumerable<VPoint2D> NonContinuousDerivativePoints => CompositePolygon.NonContinuousDerivativePoints;
        public bool IsFinite => true;
        public BoundingBox2D BoundingBox => new BoundingBox2D(Points);
        public IEnumerable<VPoint2D> Vertices => Points;

        public bool ContainsPoint(VPoint2D point) => CompositePolygon.ContainsPoint(point);

        public VPoint2D PointAt(double u) => CompositePolygon.PointAt(u);

        public VPoint2D PointAtLength(double distanceFromStart) => CompositePolygon.PointAtLength(distanceFromStart);

        public VVector2D TangentAt(double u) => CompositePolygon.TangentAt(u);

        public VVector2D TangentAtLength(double distanceFromStart) => CompositePolygon.TangentAtLength(distanceFromStart);

        public double? uAtPoint(VPoint2D p, double tolerance = 1.0E-08) => CompositePolygon.uAtPoint(p, tolerance);

        public double? DistanceFromStart(VPoint2D p, double tolerance = 1.0E-08) => CompositePolygon.DistanceFromStart(p, tolerance);

        public VPoint2D ClosestPointTo(VPoint2D p) => CompositePolygon.ClosestPointTo(p);

        public double uAtClosestPointTo(VPoint2D p) => CompositePolygon.uAtPoint(p);

        public bool IsPointOnCurve(VPoint2D p, double tolerance = 1.0E-08) => CompositePolygon.IsPointOnCurve(p, tolerance);

        public VVector2D OutwardNormalAt(VPoint2D point) => CompositePolygon.OutwardNormalAt(point);

        public double uAtPoint(VPoint2D p) => CompositePolygon.uAtPoint(p);

        public double DistanceFromStart(VPoint2D p) => CompositePolygon.DistanceFromStart(p);


        public ICurve2D TransformedCurve2D(Transformation2D xform) => Transformed(xform);

        public IEnumerable<VPoint2D> ApproximatePolyline(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // One slot is reserved for the closing point that Repeat(1) appends.
            return ApproximatePolygon(approximationDistance, maxPoints - 1).Repeat(1);
        }

        public IEnumerable<VPoint2D> ApproximatePolygon(double approximationDistance, int maxPoints = int.MaxValue)
        {
            // A rectangle has exactly four vertices, so a limit of four or more returns them all.
            if (maxPoints >= 4)
            {
                return Points;
            }
            else
            {
                return Points.Take(maxPoints);
            }
        }
    }
}
