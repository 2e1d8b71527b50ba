/*
 * Models a curved block as an annular sector of a circle, centred on the 90° direction, and builds
 * drawing geometry for it: its outline, target shapes anchored at one of four corners, and linear
 * and arc dimensions. The constructor derives the radii, edge angles, arc lengths and six corner
 * points once, and the other methods read these readonly fields. Points are polar coordinates
 * about the circle centre, offset by refPoint00, so the midpoint of the outer arc is the origin.
 * Target and dimension builders share CalcAngle, which turns a corner plus an arc-length offset
 * into an angle, so a dimension lines up with the target it measures.
 */
namespace ZennoRia.CalBlock
{
    using Controls.Misc_IU;
    using MiraRa;
    using MathUtils;
    using System;
    using System.Drawing;
    public class CalBlockPieceCirc
    {
        public readonly double OuterRadius;
        public readonly double Sweep; // Sweep of the arc in degrees
        /// <summary>
        /// Measured radially inward from OuterRadius, so InnerRadius = OuterRadius - Thickness.
        /// </summary>
        public readonly double Thickness;

        /// <summary>
        /// Polar angles in degrees of the left edge, right edge and centreline; the block is
        /// centred on 90°, so with Sweep 60 these are 120, 60 and 90.
        /// </summary>
        public readonly double SweepAngleLeft;
        public readonly double SweepAngleRight;
        public readonly double SweepAngleCenter;

        public readonly double InnerRadius;
        /// <summary>
        /// Arc lengths of the outer and inner faces; with OuterRadius 100, Sweep 60 and Thickness
        /// 20 they are about 104.72 and 83.78.
        /// </summary>
        public readonly double OuterArcLength;
        public readonly double InnerArcLength;

        /// <summary>
        /// Top of the outer arc, (0, OuterRadius), in circle-centred coordinates; subtracting it
        /// from every computed point moves TopCenter to the origin.
        /// </summary>
        private readonly esgPoint refPoint00;
        /// <summary>
        /// Corner and mid points of the inner (Bottom) and outer (Top) arcs in the offset
        /// coordinates; with the numbers above, TopLeft is about (-50, -13.40) and BottomCenter is
        /// (0, -20).
        /// </summary>
        public readonly esgPoint BottomLeft;
        public readonly esgPoint BottomRight;
        public readonly esgPoint BottomCenter;
        public readonly esgPoint TopLeft;
        public readonly esgPoint TopRight;
        public readonly esgPoint TopCenter;

        /// <summary>
        /// Centre of the circle in the offset coordinates, (0, -OuterRadius); used as the pivot of
        /// the arc dimensions.
        /// </summary>
        public readonly esgPoint CircleCenter;

        public CalBlockPieceCirc(double OuterRadius, double Sweep, double Thickness)
        {
            this.OuterRadius = OuterRadius;
            this.Sweep = Sweep;
            this.Thickness = Thickness;

            SweepAngleCenter = 90;
            SweepAngleLeft = 90 + Sweep / 2;
            SweepAngleRight = 90 - Sweep / 2;

            // Not checked: a Thickness larger than OuterRadius gives a negative InnerRadius.
            InnerRadius = OuterRadius - Thickness;
            OuterArcLength = Angles.Radians(Sweep) * OuterRadius;
            InnerArcLength = Angles.Radians(Sweep) * InnerRadius;

            // Must be set before the CalcPointFromArcLen calls below, which subtract it from each
            // point.
            refPoint00 = new esgPoint(0, OuterRadius, 0);
            // Half of a face's arc length on either side of 0 lands exactly on SweepAngleLeft or
            // SweepAngleRight, since (InnerArcLength / 2) / InnerRadius is half the sweep in
            // radians.
            BottomLeft = CalcPointFromArcLen(-InnerArcLength / 2, -Thickness);
            BottomCenter = CalcPointFromArcLen(0, -Thickness);
            BottomRight = CalcPointFromArcLen(InnerArcLength / 2, -Thickness);
            TopLeft = CalcPointFromArcLen(-OuterArcLength / 2, 0);
            TopCenter = CalcPointFromArcLen(0, 0);
            TopRight = CalcPointFromArcLen(OuterArcLength / 2, 0);

            CircleCenter = new esgPoint(-refPoint00.X, -refPoint00.Y, 0);
        }

        /// <summary>
        /// blockY is the depth below the outer face (0 for the outer face, -Thickness for the
        /// inner). Positive arcLen moves clockwise toward the right edge, because it is subtracted
        /// from the 90° centreline angle.
        /// </summary>
        public esgPoint CalcPointFromArcLen(double arcLen, double blockY)
        {
            double r = blockY + OuterRadius;
            // arcLen / r is the angle in radians; e.g. arcLen 52.36 on r 100 gives 0.5236 rad, so
            // the point sits at 60°, the right edge when Sweep is 60.
            double angle = Angles.Radians(SweepAngleCenter) - arcLen / r;
            return new esgPoint(r * Math.Cos(angle) - refPoint00.X, r * Math.Sin(angle) - refPoint00.Y, 0);
        }

        /// <summary>
        /// angle is in degrees about the circle centre and radius is absolute, not a depth; the
        /// result is offset by refPoint00 like the points from CalcPointFromArcLen.
        /// </summary>
        public esgPoint CalcPointFromAngle(double angle, double radius)
            => new esgPoint(Angles.CosDeg(angle) * radius, Angles.SinDeg(angle) * radius, 0) - refPoint00;

        /// <summary>
        /// DY is a depth into the block from the anchored face: bottom corners add it to
        /// InnerRadius and top corners subtract it from OuterRadius. Any other corner value throws
        /// ArgumentException.
        /// </summary>
        public esgPoint CalcPointFromAngle(TargetAnchorCorners corner, double angle, double DY)
        {
            if (corner == TargetAnchorCorners.BL)
                return CalcPointFromAngle(angle, InnerRadius + DY);
            else if (corner == TargetAnchorCorners.BR)
                return CalcPointFromAngle(angle, InnerRadius + DY);
            else if (corner == TargetAnchorCorners.TL)
                return CalcPointFromAngle(angle, OuterRadius - DY);
            else if (corner == TargetAnchorCorners.TR)
                return CalcPointFromAngle(angle, OuterRadius - DY);
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// xOffset is an arc length along the anchored face from the corner toward the centreline,
        /// converted to degrees with that face's radius. Example: BL, InnerRadius 80, xOffset 20
        /// gives 0.25 rad, about 14.32°, so the angle is 120 - 14.32 = 105.68° when Sweep is 60.
        /// </summary>
        public double CalcAngle(TargetAnchorCorners corner, double xOffset)
        {
            if (corner == TargetAnchorCorners.BL)
                return SweepAngleLeft - Angles.Degrees(xOffset / InnerRadius);
            else if (corner == TargetAnchorCorners.BR)
                return SweepAngleRight + Angles.Degrees(xOffset / InnerRadius);
            else if (corner == TargetAnchorCorners.TL)
                return SweepAngleLeft - Angles.Degrees(xOffset / OuterRadius);
            else if (corner == TargetAnchorCorners.TR)
                return SweepAngleRight + Angles.Degrees(xOffset / OuterRadius);
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// The outline walks the inner arc from left to right, then the outer arc from right to
        /// left. Each centre point is added as PointTypes.Arc between its two corners, and
        /// ClosePolygon joins TopLeft back to BottomLeft.
        /// </summary>
        public esgCompositPolygon BuildPolygon()
        {
            esgCompositPolygon polygon_ccw = new esgCompositPolygon() { Name = "Cal block piece circ" };

            polygon_ccw.AddPoint(BottomLeft);
            polygon_ccw.AddPoint(BottomCenter, PointTypes.Arc);
            polygon_ccw.AddPoint(BottomRight);

            polygon_ccw.AddPoint(TopRight);
            polygon_ccw.AddPoint(TopCenter, PointTypes.Arc);
            polygon_ccw.AddPoint(TopLeft);
            polygon_ccw.ClosePolygon();

            return polygon_ccw;
        }

        /// <summary>
        /// Measures from the circle target's centre to its base point on the anchored face. The ±2
        /// argument picks the side for each corner: positive for BL and TR, negative for BR and TL.
        /// Unknown corners throw ArgumentException from CalcAngle before the
        /// NotImplementedException is reached.
        /// </summary>
        public esgDimension BuildYDimensionCirc(TargetAnchorCorners corner, double xOffset, double DX, double DY, double radius)
        {
            var target = SideViewCircTarget(corner, xOffset, DX, DY, radius);
            if (corner == TargetAnchorCorners.BL)
                return new esgDimension(target.Circle.Center, target.BasePoint, 2, 0.8f, "");
            else if (corner == TargetAnchorCorners.BR)
                return new esgDimension(target.Circle.Center, target.BasePoint, -2, 0.8f, "");
            else if (corner == TargetAnchorCorners.TL)
                return new esgDimension(target.Circle.Center, target.BasePoint, -2, 0.8f, "");
            else if (corner == TargetAnchorCorners.TR)
                return new esgDimension(target.Circle.Center, target.BasePoint, 2, 0.8f, "");
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Measures the tip-to-base edge on the side nearer the block centreline: the right edge
        /// (angle - phi) for left corners and the left edge (angle + phi) for right corners.
        /// </summary>
        public esgDimension BuildYDimensionRect(TargetAnchorCorners corner, double xOffset, double DX, double DY, bool curvedTip)
        {
            var target = ClampedSideViewRectTarget(corner, xOffset, DX, DY, curvedTip);
            if (corner == TargetAnchorCorners.BL)
                return new esgDimension(target.TipRight, target.BaseRight, 2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else if (corner == TargetAnchorCorners.BR)
                return new esgDimension(target.TipLeft, target.BaseLeft, -2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else if (corner == TargetAnchorCorners.TL)
                return new esgDimension(target.TipRight, target.BaseRight, -2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else if (corner == TargetAnchorCorners.TR)
                return new esgDimension(target.TipLeft, target.BaseLeft, 2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Spans the tip from left to right; the sign of the offset depends only on the face,
        /// positive for bottom corners and negative for top corners.
        /// </summary>
        public esgDimension BuildXDimension(TargetAnchorCorners corner, double xOffset, double DX, double DY, bool curvedTip)
        {
            var target = ClampedSideViewRectTarget(corner, xOffset, DX, DY, curvedTip);
            if (corner == TargetAnchorCorners.BL)
                return new esgDimension(target.TipLeft, target.TipRight, 2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else if (corner == TargetAnchorCorners.BR)
                return new esgDimension(target.TipLeft, target.TipRight, 2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else if (corner == TargetAnchorCorners.TL)
                return new esgDimension(target.TipLeft, target.TipRight, -2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else if (corner == TargetAnchorCorners.TR)
                return new esgDimension(target.TipLeft, target.TipRight, -2, 0.8f, "") { LineColor = Controller.Options.DimensionLineColor };
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// The arc runs from the block edge to the target's angle at radius DY inside the anchored
        /// face. Left corners use CW and right corners use CCW, so the arc always runs toward the
        /// centre. Bottom handles point one way (10) and top handles the other (-10).
        /// </summary>
        public esgArcDimension BuildLeftRightDimension(TargetAnchorCorners corner, double xoffset, double DY)
        {
            // The end angles equal CalcAngle for the same corner and offset, so the arc stops on
            // the centreline of a target built with that xoffset.
            if (corner == TargetAnchorCorners.BL)
                return new esgArcDimension(CircleCenter, InnerRadius + DY, SweepAngleLeft, SweepAngleLeft - Angles.Degrees(xoffset / InnerRadius), ArcDirections.Clockwise) { LineColor = Controller.Options.DimensionLineColor, HandleHeight = 10 };
            else if (corner == TargetAnchorCorners.BR)
                return new esgArcDimension(CircleCenter, InnerRadius + DY, SweepAngleRight, SweepAngleRight + Angles.Degrees(xoffset / InnerRadius), ArcDirections.CounterClockwise) { LineColor = Controller.Options.DimensionLineColor, HandleHeight = 10 };
            else if (corner == TargetAnchorCorners.TL)
                return new esgArcDimension(CircleCenter, OuterRadius - DY, SweepAngleLeft, SweepAngleLeft - Angles.Degrees(xoffset / OuterRadius), ArcDirections.Clockwise) { LineColor = Controller.Options.DimensionLineColor, HandleHeight = -10 };
            else if (corner == TargetAnchorCorners.TR)
                return new esgArcDimension(CircleCenter, OuterRadius - DY, SweepAngleRight, SweepAngleRight + Angles.Degrees(xoffset / OuterRadius), ArcDirections.CounterClockwise) { LineColor = Controller.Options.DimensionLineColor, HandleHeight = -10 };
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Uses the same arc with DY 0, so it lies on the anchored face itself. The handle is
        /// flipped and halved: 10 becomes -5 for bottom corners, and -10 becomes 5 for top corners.
        /// </summary>
        public esgArcDimension BuildBaseLeftRightDimension(TargetAnchorCorners corner, double xoffset)
        {
            var res = BuildLeftRightDimension(corner, xoffset, 0);
            res.HandleHeight *= -0.5;
            return res;
        }

        #region Side (YZ) View

        /// <summary>
        /// A rectangle-like target: three tip points away from the anchored face, three base points
        /// on it, and the closed outline built from them.
        /// </summary>
        public class SideViewRectLikeTarget
        {
            public esgPoint TipLeft, TipRight, TipCenter;
            public esgPoint BaseLeft, BaseRight, BaseCenter;

            public esgCompositPolygon Polygon_ccw;
        }

        /// <summary>
        /// A round target: a circle at depth DY, plus the point on the anchored face directly below
        /// it along the same radius.
        /// </summary>
        public class SideViewCircLikeTarget
        {
            public esgCircle Circle;
            public esgPoint BasePoint;
        }

        /// <summary>
        /// Both points share the angle from CalcAngle: the circle centre sits DY into the block and
        /// BasePoint lies on the face, so the two differ only in radius. The else branch is reached
        /// only for TL and TR, because CalcAngle throws for any other value.
        /// </summary>
        public SideViewCircLikeTarget SideViewCircTarget(TargetAnchorCorners corner, double xoffset, double DX, double DY, double radius)
        {
            double angle = CalcAngle(corner, xoffset);
            if (corner == TargetAnchorCorners.BL || corner == TargetAnchorCorners.BR)
            {
                return new SideViewCircLikeTarget()
                {
                    Circle = new esgCircle(CalcPointFromAngle(angle, InnerRadius + DY), radius),
                    BasePoint = CalcPointFromAngle(angle, InnerRadius),
                };
            }
            else
            {
                return new SideViewCircLikeTarget()
                {
                    Circle = new esgCircle(CalcPointFromAngle(angle, OuterRadius - DY), radius),
                    BasePoint = CalcPointFromAngle(angle, OuterRadius),
                };
            }
        }

        /// <summary>
        /// Builds a target of width DX and height DY whose base is clamped to the anchored face:
        /// the base corners sit on that arc, and the tip lies DY into the block.
        /// </summary>
        public SideViewRectLikeTarget ClampedSideViewRectTarget(TargetAnchorCorners corner, double xoffset, double DX, double DY, bool curvedTip)
        {
            double angle = CalcAngle(corner, xoffset);
            if (corner == TargetAnchorCorners.BL || corner == TargetAnchorCorners.BR)
            {
                double r = InnerRadius;
                double tipR = r + DY;

                // phi is the half-angle subtended by a chord of length DX on radius r, that is
                // acos(x / r), so the base chord is exactly DX wide. E.g. r 80 and DX 20 give x =
                // sqrt(6300), about 79.37, and phi about 7.18°. If DX exceeds 2r, Math.Sqrt
                // returns NaN and so do all derived points.
                double x = Math.Sqrt(r * r - DX / 2 * DX / 2);
                double xs = r - x;
                double phi = Angles.Degrees(Math.Acos((r - xs) / r));

                // The base centre lies on the inner face; the tip centre is projected DY along the
                // same radial angle, which on the inner face points into the block.
                var baseCenter = CalcPointFromAngle(angle, InnerRadius);
                esgPoint tipCenter = baseCenter.Project(DY, angle, PointTypes.Line);

                SideViewRectLikeTarget result;
                // With a curved tip, each tip corner is projected DY along its own base corner's
                // radial angle, so the side edges run radially and the tip follows a circle
                // concentric with the block. With a straight tip, the tip corners lie DX/2 on
                // either side of tipCenter, at right angles to the radius.
                if (curvedTip)
                {
                    esgPoint baseLeft = CalcPointFromAngle(angle + phi, InnerRadius);
                    esgPoint baseRight = CalcPointFromAngle(angle - phi, InnerRadius);
                    result = new SideViewRectLikeTarget()
                    {
                        BaseCenter = CalcPointFromAngle(angle, InnerRadius),
                        BaseLeft = baseLeft,
                        BaseRight = baseRight,
                        TipCenter = tipCenter,
                        TipLeft = baseLeft.Project(DY, angle + phi, PointTypes.Line),
                        TipRight = baseRight.Project(DY, angle - phi, PointTypes.Line),
                        Polygon_ccw = new esgCompositPolygon(),
                    };
                }
                else
                {
                    result = new SideViewRectLikeTarget()
                    {
                        BaseCenter = CalcPointFromAngle(angle, InnerRadius),
                        BaseLeft = CalcPointFromAngle(angle + phi, InnerRadius),
                        BaseRight = CalcPointFromAngle(angle - phi, InnerRadius),
                        TipCenter = tipCenter,
                        TipLeft = tipCenter.Project(DX / 2, angle + 90, PointTypes.Line),
                        TipRight = tipCenter.Project(DX / 2, angle - 90, PointTypes.Line),
                        Polygon_ccw = new esgCompositPolygon(),
                    };
                }
                // The outline walks base-left, across the tip, then to base-right and back along
                // the base arc through BaseCenter; TipCenter is an arc point only when the tip is
                // curved.
                result.Polygon_ccw.AddPoint(result.BaseLeft);
                result.Polygon_ccw.AddPoint(result.TipLeft);
                result.Polygon_ccw.AddPoint(result.TipCenter, curvedTip ? PointTypes.Arc : PointTypes.Line);
                result.Polygon_ccw.AddPoint(result.TipRight);
                result.Polygon_ccw.AddPoint(result.BaseRight);
                result.Polygon_ccw.AddPoint(result.BaseCenter, PointTypes.Arc);
                result.Polygon_ccw.ClosePolygon();
                result.Polygon_ccw.Color = Color.Black;
                return result;
            }
            else if (corner == TargetAnchorCorners.TL || corner == TargetAnchorCorners.TR)
            {
                // On the outer face the tip lies toward the circle centre, so the projection uses
                // angle + 180.
                var tipCenter0 = CalcPointFromAngle(angle, OuterRadius);
                var tipCenter = tipCenter0.Project(DY, angle + 180, PointTypes.Line);

                double r = OuterRadius;
                double tipR = r - DY;

                // Same chord half-angle as in the bottom branch, but on OuterRadius; with r 100
                // and DX 20, phi is about 5.74°.
                double x = Math.Sqrt(r * r - DX / 2 * DX / 2);
                double xs = r - x;

                double phi = Angles.Degrees(Math.Acos((r - xs) / r));

                SideViewRectLikeTarget result;
                if (curvedTip)
                {
                    // Tip corners are projected inward (angle + 180) from each base corner,
                    // mirroring the bottom branch.
                    esgPoint baseLeft = CalcPointFromAngle(angle + phi, OuterRadius);
                    esgPoint baseRight = CalcPointFromAngle(angle - phi, OuterRadius);

                    result = new SideViewRectLikeTarget()
                    {
                        BaseCenter = CalcPointFromAngle(angle, OuterRadius),
                        BaseLeft = baseLeft,
                        BaseRight = baseRight,
                        TipCenter = tipCenter,
                        TipLeft = baseLeft.Project(DY, angle + phi + 180, PointTypes.Line),
                        TipRight = baseRight.Project(DY, angle - phi + 180, PointTypes.Line),
                        Polygon_ccw = new esgCompositPolygon(),
                    };
                }
                else
                {
                    result = new SideViewRectLikeTarget()
                    {
                        BaseLeft = CalcPointFromAngle(angle + phi, OuterRadius),
                        BaseRight = CalcPointFromAngle(angle - phi, OuterRadius),
                        TipRight = tipCenter.Project(DX / 2, angle - 90, PointTypes.Line),
                        TipLeft = tipCenter.Project(DX / 2, angle + 90, PointTypes.Line),
                        BaseCenter = CalcPointFromAngle(angle, OuterRadius),
                        TipCenter = tipCenter,
                        Polygon_ccw = new esgCompositPolygon(),
                    };
                }
                // The base is added first here, the reverse of the bottom branch, because the tip
                // now lies inside the base arc.
                result.Polygon_ccw.AddPoint(result.BaseLeft);
                result.Polygon_ccw.AddPoint(result.BaseCenter, PointTypes.Arc);
                result.Polygon_ccw.AddPoint(result.BaseRight);
                result.Polygon_ccw.AddPoint(result.TipRight);
                result.Polygon_ccw.AddPoint(result.TipCenter, curvedTip ? PointTypes.Arc : PointTypes.Line);
                result.Polygon_ccw.AddPoint(result.TipLeft);
                result.Polygon_ccw.ClosePolygon();
                result.Polygon_ccw.Color = Color.Black;
                return result;
            }
            // Not reached with an unknown corner, because CalcAngle has already thrown
            // ArgumentException.
            return null;
        }
        #endregion
    }
}
