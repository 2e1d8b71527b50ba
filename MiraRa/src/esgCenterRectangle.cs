/*
 * Models a rectangle stored as a center point, a size and a clockwise rotation angle in degrees,
 * rather than as two corners. The corner and edge-midpoint properties are computed on each read by
 * projecting from Center with the half-diagonal or half-side length, so every drawing,
 * hit-testing, snapping, bounding and export method works from the same three fields. Handle
 * drags, Scale, Rotate and Move change only Center, Size or Angle and then call Invalidate. Size
 * is a struct field, so the setters change its Width and Height in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using SYTAREX.Services;
using System.Windows.Forms;


namespace MiraRa
{
    /// <summary>
    /// Six handles are exposed: the center, a rotation handle just beyond the top edge, and the
    /// four edge midpoints, which resize the rectangle symmetrically about the center.
    /// </summary>
    class esgCenterRectangle : esgGraphic, IGeometryFill
    {
        #region declarations
        public esgPoint Center;                                          // Center point of Rectangle
        public SizeF Size;                                               // Size of rectangle
        public double Angle;                                             // Clockwise rotation angle of the rectangle
        #endregion

        public esgCenterRectangle() {
            CanRayTrace = true;
        }
        public esgCenterRectangle(esgPoint Center, SizeF Size) {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
        }
        public esgCenterRectangle(esgPoint Center, SizeF Size, double Angle) {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
            this.Angle = Angle;
        }
        public esgCenterRectangle(Color Color, float Weight, esgPoint Center, SizeF Size) {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
            this._Pen = new Pen(Color, Weight);
        }
        public esgCenterRectangle(Color Color, float Weight, esgPoint Center, SizeF Size, double Angle) {
            CanRayTrace = true;
            this.Center = Center;
            this.Size = Size;
            this.Angle = Angle;
            this._Pen = new Pen(Color, Weight);
        }

        #region properties
        #region calculated
        /// <summary>
        /// Distance from center to any vertex
        /// </summary>
        public float CordLength
        {
          // Half of the diagonal. For a size of 8 by 6 this is sqrt(16 + 9) = 5, which is the
          // radius at which all four corners lie.
          get { return (float)Math.Sqrt(Math.Pow(this.Size.Width/2, 2) + Math.Pow(this.Size.Height/2, 2)); }
        }

        private esgPoint AngleHandlePoint
        {
          // Sits 2 units beyond the top-edge midpoint along the same direction, so it turns with
          // the rectangle. MoveHandleTo inverts the same 90 - Angle relation to recover Angle from
          // a dragged point.
          get { return this.Center.Project((this.Size.Height / 2) + 2, 90 - Angle); }
        }


        /// <summary>
        /// Sets the height and width of the rectancle given the center and new top right location
        /// </summary>
        internal esgPoint DrawHandlePoint { set 
        { 
          // Set the size of the rectangle
          this.Size.Width = (float) Math.Abs(Center.X - value.X) * 2;
          // Rotation is ignored here: each dimension is twice the axis-aligned offset from the
          // center. A value of (3,2) with the center at the origin gives a size of 6 by 4.
          this.Size.Height = (float)Math.Abs(Center.Y - value.Y) * 2;
        } }

        public esgPoint TopLeft
        {
          get
          {
            // The corner direction is atan(h/w) in degrees, measured from the horizontal. For a
            // size of 8 by 6 that is 36.87, so TopLeft is at 180 - 36.87 = 143.13 degrees minus
            // Angle. A zero width makes the ratio infinite and the angle 90.
            float AngleCod = (float)MathUtils.Angles.FixAngle(180 -  MathUtils.Angles.Degrees(Math.Atan(this.Size.Height/2/ (this.Size.Width/2))) - this.Angle);
            return Center.Project(this.CordLength, AngleCod);
          }
        }
        public esgPoint TopRight
        {
          // Uses the same corner angle, unmirrored (36.87 for a size of 8 by 6). Here FixAngle is
          // applied before Angle is subtracted, so the result is not re-normalized.
          get { return Center.Project(this.CordLength, MathUtils.Angles.FixAngle(MathUtils.Angles.Degrees(Math.Atan(this.Size.Height / 2 / (this.Size.Width / 2)))) - Angle); }
        }
        public esgPoint BottomLeft
        {
          // The corner angle is offset by 180 degrees, pointing opposite TopRight through the
          // center (216.87 for a size of 8 by 6).
          get { return Center.Project(this.CordLength, MathUtils.Angles.FixAngle(180 + MathUtils.Angles.Degrees(Math.Atan(this.Size.Height / 2 / (this.Size.Width / 2)))) - Angle); }
        }
        public esgPoint BottomRight
        {
          // The corner angle is mirrored below the horizontal as 360 minus it (323.13 for a size
          // of 8 by 6).
          get { return Center.Project(this.CordLength, MathUtils.Angles.FixAngle(360 - MathUtils.Angles.Degrees(Math.Atan(this.Size.Height / 2 / (this.Size.Width / 2)))) - Angle); }
        }

        public esgPoint CenterTop
        {
            get { return Center.Project(this.Size.Height / 2, 90 - Angle); }
            // Only the distance to the value is used, not its direction. Height becomes twice that
            // distance, so the top and bottom edges move together about the fixed center.
            set { Size.Height = (float)(Center.Distance(value)*2); }
        }
        public esgPoint CenterBottom
        {
            get { return Center.Project(this.Size.Height / 2, 270 - Angle); }
            set { Size.Height = (float)(Center.Distance(value) * 2); }
        }
        public esgPoint CenterRight
        {
            get { return Center.Project(this.Size.Width / 2, -Angle); }
            // The same symmetric rule applies to Width: a point 4 units from the center gives a
            // width of 8, whatever side it lies on.
            set { Size.Width = (float)(Center.Distance(value) * 2); }
        }
        public esgPoint CenterLeft
        {
            get { return Center.Project(this.Size.Width / 2, 180 - Angle); }
            set { Size.Width = (float)(Center.Distance(value) * 2); }
        }

        public float Width
        {
            get { return this.Size.Width; }
            set { Size.Width = value; }
        }
        public float Height
        {
            get { return this.Size.Height; }
            set { Size.Height = value; }
        }


        public override string GeometryTypeName
        {
          get { return "CenterRectangle"; }
        }

        public override void Align(esgPoint ReferencePoint, AlignmentModes Mode)
        {
          double Adjustx = 0;
          double AdjustY = 0;

          // The box is built from the four rotated corners, so alignment uses the axis-aligned
          // extent of the rotated shape. Each mode shifts along only one axis; any other mode
          // leaves both adjustments at 0.
          esgRegion BoundingBox = new esgRegion(this.BoundingPoints());
          if(Mode == AlignmentModes.Top)
            AdjustY = ReferencePoint.Y - BoundingBox.Top;
          else if(Mode == AlignmentModes.Middle)
            AdjustY = ReferencePoint.Y - BoundingBox.Center.Y;
          else if(Mode == AlignmentModes.Bottom)
            AdjustY = ReferencePoint.Y - BoundingBox.Bottom;
          else if(Mode == AlignmentModes.Left)
            Adjustx = ReferencePoint.X - BoundingBox.Left;
          else if(Mode == AlignmentModes.Center)
            Adjustx = ReferencePoint.X - BoundingBox.Center.X;
          else if(Mode == AlignmentModes.Right)
            Adjustx = ReferencePoint.X - BoundingBox.Right;
          this.Center.Move(Adjustx, AdjustY);
        }

        #endregion

        #endregion

        protected internal override void CreateInteractiveRegion(RenderSurface Surface)
        {
          // The polygon is built in view coordinates from the same corners that Draw uses.
          this.AreaPath = new GraphicsPath();
          this.AreaPath.AddPolygon(this.DrawPath(Surface));
          // An unfilled rectangle is hit only near its outline, so the path is widened by AreaPen.
          // If Widen throws, the exception is swallowed and the plain polygon area is kept.
          if(FillStyle == null)
          {
              try
              {
                this.AreaPath.Widen(AreaPen);
              }
              catch { }
              
          }
          this.AreaRegion = new Region(this.AreaPath);
        }
        #region base overrides
        public override int HandleCount
        {
          get { return 6; }
        }

        /// <summary>
        /// Handle numbers run from 1 to 6 and follow the order given in the class comment. Any
        /// other number falls back to the center.
        /// </summary>
        public override esgPoint GetHandle(int handleNumber, double Scale)
        {
          switch(handleNumber)
          {
            case 1:
              return this.Center;
            case 2:
              return this.AngleHandlePoint;
            case 3:
              return this.CenterTop;
            case 4:
              return this.CenterRight;
            case 5:
              return this.CenterBottom;
            case 6:
              return this.CenterLeft;
            default:
              return this.Center;
          }
        }
        public override Cursor GetHandleCursor(int handleNumber)
        {
            if (handleNumber == 2)
            {
                return Cursors.UpArrow;
            }
            else
                return Cursors.SizeAll;
        }
        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    Center = point;
                    break;
                case 2:
                    // Angle is recovered from the direction of the dragged point seen from the
                    // center, through the same 90-minus relation that positions the angle handle.
                    this.Angle = 90 - this.Center.Angle(point);
                    break;
                case 3:
                    this.CenterTop = point;
                    break;
                case 4:
                    this.CenterRight = point;
                    break;
                case 5:
                    this.CenterBottom = point;
                    break;
                case 6:
                    this.CenterLeft = point;
                    break;
            }
            // Called after every branch, including unknown handle numbers, so that cached regions
            // are rebuilt.
            this.Invalidate();
        }

        public override esgPoint OrthoRefPoint(int Handle)
        {
          return this.Center;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF[] Points = DrawPath(Surface);
            if(FillStyle != null)
              dc.FillPolygon(FillStyle, Points);
            dc.DrawPolygon(this._Pen, Points);
        }

        private PointF[] DrawPath(RenderSurface Surface)
        {
            // The corner order TL, TR, BR, BL traces the perimeter without crossing. Both filling
            // and outlining depend on that order.
            return new PointF[] { Surface.TransWorldToView(TopLeft), Surface.TransWorldToView(TopRight), Surface.TransWorldToView(BottomRight), Surface.TransWorldToView(BottomLeft)};
        }

        public override esgPoint[] BoundingPoints()
        {
          return new esgPoint[] { this.TopLeft, this.TopRight, this.BottomRight, this.BottomLeft };
        }

        public override esgPolyline Polyline()
        {
          // The result is returned as a closed polygon that carries the fill, line style and
          // reflective flag but not the angle, since the corners are already rotated.
          esgPolygon Result = new esgPolygon(this.TopLeft);
          Result.AddPoint(this.TopRight);
          Result.AddPoint(this.BottomRight);
          Result.AddPoint(this.BottomLeft);
          Result.ClosePolygon();
          Result.FillStyle = this.FillStyle;
          Result.LineStyle = this.LineStyle;
          Result.Reflective = this.Reflective;
          return Result;
        }

        protected esgLine[] ConvertToLines()
        {
          return Lines();
        }
        public override esgLine[] Lines()
        {
          esgPoint TL = this.TopLeft;
          esgPoint TR = this.TopRight;
          esgPoint BR = this.BottomRight;
          esgPoint BL = this.BottomLeft;
          // The corners are read once into locals, because each property recomputes trigonometry.
          // The four edges run clockwise in the same corner order, and each edge's end is the next
          // edge's start.
          return new esgLine[] { new esgLine(TL, TR, GeometryCategories.None), new esgLine(TR, BR, GeometryCategories.None), new esgLine(BR, BL, GeometryCategories.None), new esgLine(BL, TL, GeometryCategories.None) };
        }

        public override esgPoint[] SnapPoints()
        {
          return this.BoundingPoints();
        }

        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
        {
            this.Center.Scale(RefPoint, ScaleX, ScaleY);
            // Width and Height are scaled in the rectangle's own axes regardless of Angle, while
            // Center is scaled about RefPoint.
            Size.Width *= (float)ScaleX;
            Size.Height *= (float)ScaleY;
            this.Invalidate();
        }

        public override void Rotate(esgPoint RefPoint, double Degrees, MathUtils.ArcDirections Direction)
        {
            // The horizontal midline stands in for the whole shape. Rotating it about RefPoint
            // gives the new center at its midpoint and the new orientation from its direction,
            // negated to match the clockwise Angle. Size is unchanged.
            esgLine LineRotate = new esgLine(this.CenterLeft, this.CenterRight, GeometryCategories.None);
            LineRotate.Rotate(RefPoint, Degrees, Direction);
            this.Center = LineRotate.Center;
            this.Angle = (float)MathUtils.Angles.FixAngle(-LineRotate.Angle);
            this.Invalidate();
        }

        public override void Move(double deltaX, double deltaY, RenderSurface surface)
        {
            this.Center.X += deltaX;
            this.Center.Y += deltaY;
            this.Invalidate();
        }

        public virtual esgCenterRectangle CloneGeometry()
        {
          // Only the geometry and the reflective flag are carried over. The pen and fill are not,
          // unlike Clone, which goes through Copy.
          var Result = new esgCenterRectangle(this.Center, this.Size, this.Angle);
          Result.Reflective = this.Reflective;
          return Result;
        }

        public override esgGraphic Clone()
        {
            esgCenterRectangle Result = new esgCenterRectangle();
            Result.Copy(this);
            return Result;
        }

        public void Copy(esgCenterRectangle Source)
        {
            this.Center = Source.Center;
            this.Size = Source.Size;
            this.Angle = Source.Angle;
            // The base properties are copied after the geometry fields.
            base.Copy(Source);
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Center", this.Center.XMLString);
            Node.AddAttribute("Size", this.Size);
            Node.AddAttribute("Angle", this.Angle);
        }
        public override void XMLNodeLoad(XmlElement Node)
        {
          // A black pen is assigned before base.XMLNodeLoad runs, so the base load starts from
          // that line style.
          this.LineStyle = new System.Drawing.Pen(System.Drawing.Color.Black);
          base.XMLNodeLoad(Node);
          this.Center.XMLString = Node.GetAttribute("Center");
          this.Size = Node.GetAttributeSizeF("Size");
          this.Angle = Node.GetAttributeFloat("Angle");
        }
        #endregion
    }
}
