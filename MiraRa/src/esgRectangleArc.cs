/*
 * Draws an elliptical arc inside a rectangle, turned by Angle about the rectangle centre, and
 * provides its bounds, stroked points and transforms. StartAngle and SweepAngle are degrees in the
 * GDI+ sense, counted clockwise on screen. Draw hands them to DrawArc after moving the graphics
 * origin to Center and turning it by -Angle. BoundingPoints, GetPolyline and GetPolygon work in
 * the rectangle's own unturned axes, and only the two stroked shapes are then turned by Angle
 * about the ellipse centre. Move, Rotate and the flips change Center, Rectangle and the angles
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using SYTAREX.Services;
using MathUtils;

namespace MiraRa
{
    public class esgRectangleArc : esgGraphic, IIsPolyline
    {
        public esgPoint Center;
        public esgRectangle Rectangle;
        public esgEllipse Ellipse;
        public float StartAngle, SweepAngle;
        public float Angle; //angle of the rectangle

        /// <summary>
        /// The angles arrive as doubles and are stored as floats through SafeDataCaster, with 0 as
        /// the fallback; Ellipse is built from the same two corners as the rectangle.
        /// </summary>
        public esgRectangleArc(Color Color, float Weight, esgRectangle rectangle, double startAngle, double sweepAngle, double rectangleAngle)
        {
            LineStyle = new Pen(Color);
            LineStyle.Width = Weight;
            Rectangle = rectangle;
            Ellipse = new esgEllipse(rectangle.Start.X, rectangle.Start.Y, rectangle.End.X, rectangle.End.Y);
            Center = Rectangle.Center;
            StartAngle = SafeDataCaster.ToFloat(startAngle, 0f);
            SweepAngle = SafeDataCaster.ToFloat(sweepAngle, 0f);
            Angle = SafeDataCaster.ToFloat(rectangleAngle, 0f);
            Reflective = true;
        }

        /// <summary>
        /// Used by Clone, which then fills every field through CopyFrom.
        /// </summary>
        private esgRectangleArc()
        {
        }

        public override esgGraphic Clone()
        {
            esgRectangleArc RectangleArc = new esgRectangleArc();
            RectangleArc.CopyFrom(this);
            return RectangleArc;
        }

        /// <summary>
        /// Copy handles the base esgGraphic fields first; Rectangle and Ellipse are cloned so the
        /// copy can be moved or flipped apart from the source.
        /// </summary>
        public void CopyFrom(esgRectangleArc Source)
        {
            Copy(Source);
            Center = Source.Center;
            Rectangle = Source.Rectangle.Clone() as esgRectangle;
            Ellipse = Source.Ellipse.Clone() as esgEllipse;
            StartAngle = Source.StartAngle;
            SweepAngle = Source.SweepAngle;
            Angle = Source.Angle;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            // The current transform is saved here and put back at the end, so the translate and
            // rotate below do not carry over to whatever is drawn after this arc.
            Matrix myMatrix = dc.Transform;

            //translate
            PointF TransCenter = Surface.TransWorldToView(Center);
            // The origin moves to the view position of Center so that the rotation turns the arc
            // about its own centre.
            dc.TranslateTransform(TransCenter.X, TransCenter.Y);

            //rotate
            dc.RotateTransform(-Angle);

            //new rectangle
            RectangleF myRect = Surface.TransWorldToView((RectangleF)(Rectangle));
            // This makes the rectangle relative to the new origin. For example, a 60 by 40 view
            // rectangle at (100, 50) has its centre at (130, 70), so it becomes (-30, -20) and its
            // middle sits on the origin.
            myRect.X -= TransCenter.X;
            myRect.Y -= TransCenter.Y;
            // A zero or negative size or a zero sweep would make DrawArc fail or draw nothing, so the
            // call is skipped. Flipped arcs, whose sweep is negative, are drawn in the reverse direction.
            if (myRect.Height > 0 && myRect.Width > 0 && SweepAngle != 0)
            {
                dc.DrawArc(LineStyle, myRect, StartAngle, SweepAngle);
            }

            dc.ResetTransform();
            dc.Transform = myMatrix;
        }

        public override string GeometryTypeName
        {
            get { return "ArcRectangle"; }
        }

        public override void Align(esgPoint ReferencePoint, AlignmentModes Mode)
        {
            // A mode that matches none of the six branches leaves dx and dy at 0, so the Move at
            // the end does nothing.
            double dx = 0, dy = 0;

            // The offsets are measured from the region around the arc's bounding points, so the
            // drawn part of the ellipse lines up with ReferencePoint rather than the whole
            // rectangle.
            esgRegion Region = new esgRegion(BoundingPoints());

            if (Mode == AlignmentModes.Top)
            {
                dy = ReferencePoint.Y - Region.Top;
            }
            else if (Mode == AlignmentModes.Middle)
            {
                dy = ReferencePoint.Y - Region.Center.Y;
            }
            else if (Mode == AlignmentModes.Bottom)
            {
                dy = ReferencePoint.Y - Region.Bottom;
            }
            else if (Mode == AlignmentModes.Left)
            {
                dx = ReferencePoint.X - Region.Left;
            }
            else if (Mode == AlignmentModes.Center)
            {
                dx = ReferencePoint.X - Region.Center.X;
            }
            else if (Mode == AlignmentModes.Right)
            {
                dx = ReferencePoint.X - Region.Right;
            }

            // Center, Rectangle and Ellipse move together.
            Move(dx, dy, null);
        }

        public override esgPoint[] BoundingPoints()
        {
            // smA is the horizontal semi-axis and bgA the vertical one, whichever of the two is
            // larger.
            double smA = Rectangle.Width / 2.0;
            double bgA = Rectangle.Height / 2.0;
            // StartAngle is the true angle of the arc end seen from the centre. atan2(sin θ / b,
            // cos θ / a) turns it into the ellipse parameter t whose point is (a cos t, b sin t).
            // For a = 2, b = 1 and θ = 45°, t ≈ 63.4°, giving about (0.894, 0.894), which does lie
            // at 45°.
            var a1Deg = Angles.Degrees(Math.Atan2(Math.Sin(Angles.Radians(StartAngle))/bgA, Math.Cos(Angles.Radians(StartAngle)) / smA));
            var a2Deg = Angles.Degrees(Math.Atan2(Math.Sin(Angles.Radians(StartAngle + SweepAngle)) / bgA, Math.Cos(Angles.Radians(StartAngle + SweepAngle)) / smA));
            List<esgPoint> Temp = new List<esgPoint>();

            double a1x; double a1y; double a2x; double a2y;
            if (smA > bgA)
            {
                a1x = Math.Cos(Angles.Radians(a1Deg)) * smA;
                a1y = Math.Sin(Angles.Radians(a1Deg)) * bgA;
                a2x = Math.Cos(Angles.Radians(a2Deg)) * smA;
                a2y = Math.Sin(Angles.Radians(a2Deg)) * bgA;
            }
            else
            {
                a1x = Math.Cos(Angles.Radians(a1Deg)) * smA;
                a1y = Math.Sin(Angles.Radians(a1Deg)) * bgA;
                a2x = Math.Cos(Angles.Radians(a2Deg)) * smA;
                a2y = Math.Sin(Angles.Radians(a2Deg)) * bgA;
            }

            // TopLeft.X + smA and TopLeft.Y - bgA give the centre, since world y grows upwards.
            // The y offset is subtracted because the arc angles turn clockwise on screen, where y
            // grows downwards.
            esgPoint ep1 = new esgPoint(Rectangle.TopLeft.X + smA + a1x, Rectangle.TopLeft.Y - bgA - a1y, PointTypes.Vertex);
            // The end point is found the same way from the opposite corner, where BottomRight.Y +
            // bgA is again the centre's y.
            esgPoint ep2 = new esgPoint(Rectangle.BottomRight.X - smA + a2x, Rectangle.BottomRight.Y + bgA - a2y,PointTypes.Vertex);
            Temp.Add(ep1);
            Temp.Add(ep2);

            //evaluate each quad and add the extreme points of a given quadrant if in the arc sweep range
            if (StartAngle < 0 && StartAngle + SweepAngle > 0) //go through 0
            {
                Temp.Add(new esgPoint(Rectangle.Right,Rectangle.Top-bgA,PointTypes.Vertex));
            }
           
            // Like the 0° check above, which adds the right edge, each check adds the edge point
            // at that multiple of 90° when it lies strictly inside the sweep. 90° is the bottom
            // middle and 270° the top, because angles run clockwise on screen. For StartAngle 45
            // and SweepAngle 90, only this check passes.
            if (StartAngle < 90 && StartAngle + SweepAngle > 90)
            {
                Temp.Add(new esgPoint(Rectangle.Left+smA,Rectangle.Bottom, PointTypes.Vertex));
            }

            if (StartAngle < 180 && StartAngle + SweepAngle > 180)
            {
                Temp.Add(new esgPoint(Rectangle.Left, Rectangle.Top-bgA, PointTypes.Vertex));
            }

            if (StartAngle < 270 && StartAngle + SweepAngle > 270)
            {
                Temp.Add(new esgPoint(Rectangle.Left+smA, Rectangle.Top, PointTypes.Vertex));
            }

            // 360° repeats the right edge for arcs that start before it and run past it, such as
            // StartAngle 300 with SweepAngle 90.
            if (StartAngle < 360 && StartAngle + SweepAngle > 360)
            {
                Temp.Add(new esgPoint(Rectangle.Right, Rectangle.Top - bgA, PointTypes.Vertex));
            }

            return Temp.ToArray();
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            Center.X += deltaX;
            Center.Y += deltaY;
            Rectangle.Move(deltaX, deltaY, surface);
            Ellipse.Move(deltaX, deltaY, surface);
            Invalidate();
        }
        public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
        {
            Rectangle.Rotate(RefPoint, Degrees, Direction);
            // Center orbits RefPoint by Degrees, subtracted from its world angle for a clockwise
            // turn. Because arc angles count clockwise on screen, a clockwise turn of 30° adds 30
            // to StartAngle.
            if (Direction == ArcDirections.Clockwise)
            {
                Center = RefPoint.Project(RefPoint.Distance(Center),
                    Angles.FixAngle(RefPoint.Angle(Center) - Degrees), PointTypes.Vertex);
                StartAngle += (float)(Degrees);
            }
            else
            {
                Center = RefPoint.Project(RefPoint.Distance(Center),
                    Angles.FixAngle(RefPoint.Angle(Center) + Degrees), PointTypes.Vertex);
                StartAngle += (float)(-Degrees);
            }
        }
        public override void FlipH(esgPoint FlipCenter)
        {
            Rectangle.FlipH(FlipCenter);
            Center.X = FlipCenter.X + (FlipCenter.X - Center.X);
            // A horizontal mirror maps an angle θ to 180 − θ and reverses the direction of travel.
            // So StartAngle 30 with sweep 60, spanning 30°–90°, becomes 150 with sweep -60,
            // spanning the mirrored 90°–150°.
            StartAngle = 180 - StartAngle;
            SweepAngle = -SweepAngle;
            Invalidate();
        }
        public override void FlipV(esgPoint FlipCenter)
        {
            Rectangle.FlipV(FlipCenter);
            Center.Y = FlipCenter.Y + (FlipCenter.Y - Center.Y);
            // A vertical mirror reflects the start angle as −θ, and the sweep changes sign.
            StartAngle = -StartAngle;
            SweepAngle = -SweepAngle;
            Invalidate();
        }
        /// <summary>
        /// Returns a polyline based on this arc.
        /// 2D
        /// </summary>
        /// <param name="StrokeStep">Angle in degree between strokes. Default 1</param>
        /// <returns></returns>
        public esgPolyline GetPolyline(float StrokeStep = 1)
        {
            // The points are stroked in the unturned rectangle and only then turned by Angle about
            // the ellipse centre; the extrude values and line style come from this arc.
            esgPoint[] Points = GetStrokePoints(StrokeStep);

            esgPolyline polyline = new esgPolyline(Points);
            polyline.Rotate(Ellipse.Center, this.Angle);
            polyline.ExtrudeDepth = base.ExtrudeDepth;
            polyline.ExtrudeZ = base.ExtrudeZ;
            polyline.LineStyle = base.LineStyle;

            return polyline;
        }

        /// <summary>
        /// Returns a polygon based on this arc.
        /// 2D 
        /// </summary>
        /// <param name="StrokeStep">Angle in degree between strokes. Default 1</param>
        /// <returns></returns>
        public esgPolygon GetPolygon(float StrokeStep = 1)
        {
            esgPoint[] Points = GetStrokePoints(StrokeStep);
            esgPolygon polygon = new esgPolygon(Points);
            // Turned by Angle about the ellipse centre, as the polyline is.
            polygon.Rotate(Ellipse.Center, this.Angle);
            return polygon;
        }
        #region private method

        private esgPoint[] GetStrokePoints(float StrokeStep)
        {
            PointF sp;

            // The number of strokes is 180 divided by StrokeStep as an int, whatever the sweep.
            // StrokeStep 1 gives 180 slots and 2 gives 90, so the angular spacing is the sweep
            // divided by that count.
            int maxStrokes = 180 / SafeDataCaster.ToInt(StrokeStep, 0);
            var Points = new esgPoint[maxStrokes];

            // a and b are the half-width and half-height, and the points are centred on the
            // rectangle's own centre.
            var a = Rectangle.Width / 2;
            var b = Rectangle.Height / 2;

            var x = Rectangle.Center.X;
            var y = Rectangle.Center.Y;

            // lowerLimit is the half-width a. Points whose x lies outside the ellipse's width are
            // dropped; the limits are rounded to float like the stroke points.
            double lowerLimit = (double)a;
            double lowX = (float)(x - lowerLimit);
            double highX = (float)(x + lowerLimit);

            // Degrees become radians here; the factor is π / 180.
            double Start = 0.017453292519943295 * StartAngle;

            double End = 0.017453292519943295 * (StartAngle + SweepAngle);
            // The step is the signed sweep divided by the number of strokes.
            var delta = ((End - Start) / maxStrokes);

            int Count = 0;
            // The angles are negated so that a clockwise on-screen sweep lands below the centre in
            // the y-up world. For StartAngle 0, SweepAngle 90 and StrokeStep 1, delta is π/360 and
            // Ang climbs from -π/2 to 0, where sin is negative.
            for (double Ang = -End; Ang <= -Start; Ang += delta)
            {
                sp = new PointF(
                    SafeDataCaster.ToFloat(x + a * Math.Cos(Ang), 0f),
                    SafeDataCaster.ToFloat(y + b * (float)Math.Sin(Ang), 0f));

                if (sp.X > highX || sp.X < lowX)
                    continue;

                Points[Count].X = sp.X;
                Points[Count].Y = sp.Y;

                ++Count;
                // Count is capped at maxStrokes because the accumulated floating-point steps can
                // let the loop run once more than the array holds.
                if (Count == maxStrokes) break;
            }

            // Only the filled slots are returned, so each dropped point shortens the array instead
            // of leaving a gap.
            var temp = new esgPoint[Count];
            Array.Copy(Points, temp, Count);
            return temp;
        }

        #endregion

    }
}
