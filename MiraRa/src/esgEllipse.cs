using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using SYTAREX.Services;
using MathUtils.Geometry.Primitives;
using MathUtils.Geometry;
using System.Linq;

namespace MiraRa
{
  /// <summary>
  /// <para>esgEllipse is a <see cref="esgRectangle"/> that defines its constraining area.</para>
  /// The esgEllipse class handles all methods and properties of an ellipse.
  /// </summary>
  public class esgEllipse : esgRectangle, IAlignmentHelper
  {
    /// <summary>
    /// Class constructor
    /// </summary>
    public esgEllipse() : base() { }
    /// <summary>
    /// Ellipse class constructor, overloaded
    /// </summary>
    /// <param name="Color">Graphic color</param>
    /// <param name="Weight">Width of outline (pixels)</param>
    /// <param name="StartX">X coordinate of top left corner of the rectangle</param>
    /// <param name="StartY">Y coordinate of top left corner of the rectangle</param>
    /// <param name="EndX">X coordinate of bottom right corner of the rectangle</param>
    /// <param name="EndY">Y coordinate of bottom right corner of the rectangle</param>
    public esgEllipse(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY) : base(Color, Weight, StartX, StartY, EndX, EndY) { }
    /// <summary>
    /// Ellipse class constructor, overloaded
    /// </summary>
    /// <param name="StartX">X coordinate of top left corner of constraining region</param>
    /// <param name="StartY">Y coordinate of top left corner of constraining region</param>
    /// <param name="EndX">X coordinate of bottom right corner of constraining region</param>
    /// <param name="EndY">Y coordinate of bottom right corner of constraining region</param>
    public esgEllipse(double StartX, double StartY, double EndX, double EndY) : base(StartX, StartY, EndX, EndY) { }
    /// <summary>
    /// Ellipse class constructor, overloaded
    /// </summary>
    /// <param name="Start">top left corner of the rectangle</param>
    /// <param name="End">bottom right corner of the rectangle</param>
    public esgEllipse(esgPoint Start, esgPoint End) : base(Start, End) { }
    /// <summary>
    /// Ellipse class constructor, overloaded
    /// </summary>
    /// <param name="Color">Color for outline</param>
    /// <param name="Weight">Weight of outline</param>
    /// <param name="Start">Top left corner of the rectangle</param>
    /// <param name="End">Bottom right corner of the rectangle</param>
    public esgEllipse(Color Color, float Weight, esgPoint Start, esgPoint End) : base(Color, Weight, Start, End) { }
    /// <summary>
    /// Ellipse class constructor, overloaded
    /// </summary>
    /// <param name="Center">the center of the ellipse</param>
    /// <param name="Radius">the x and y radius</param>
    public esgEllipse(esgPoint Center, float Radius)
    {
      // Start is the top left with the higher Y and End is the bottom right, so this world space
      // has Y increasing upward.
      this.Start.X = Center.X - Radius;
      this.Start.Y = Center.Y + Radius;
      this.End.X = Center.X + Radius;
      this.End.Y = Center.Y - Radius;
    }
    #region Base overrides
    /// <summary>
    /// Clones the ellipse
    /// </summary>
    public override esgGraphic Clone()
    {
      // clone the ellipse
      esgEllipse cloned = new esgEllipse();
      cloned.Copy(this);
      return cloned;
    }
    /// <summary>
    /// The name of the esgGraphic derived class
    /// </summary>
    public override string GeometryTypeName
    {
      get { return "Ellipse"; }
    }

    public override Bitmap GeometryGlyph
    {
      get { return MiraRa.Properties.Resources.redToolDrawEllipse; }
    }

    protected internal override void CreateInteractiveRegion(RenderSurface Surface)
    {
      this.AreaPath = new GraphicsPath();
      this.AreaPath.AddEllipse(this.ViewRectangle(Surface));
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

    /// <summary>
    /// Provides access to the guide points of the rectangle for drafting purposes.
    /// </summary>
    /// <returns>The SnapPoints are the middle points of each line segment</returns>
    public override esgPoint[] SnapPoints()
    {
      // Handles 2, 4, 6 and 8 are the edge midpoints of the bounding rectangle, which are where
      // the ellipse touches its box.
      return new esgPoint[] {this.GetHandle(2,0),this.GetHandle(4,0),this.GetHandle(6,0),this.GetHandle(8,0)};
    }

    /// <summary>
    /// An ellipse has no straight line segments
    /// </summary>
    public override esgLine[] Lines()
    {
      return new esgLine[0];
    }

    /// <summary>
    /// Method returns whether or not a line intersects the ellipse
    /// <param name="line">the line to intersect with</param>
    /// <param name="point1">the first point of intersection</param>
    /// <param name="point2">the second point of intersection</param>
    /// <returns>a boolean, true when the line intersects the ellipse</returns>
    /// </summary>
    public bool Intersect(esgLine line, ref esgPoint point1, ref esgPoint point2)
    {
      bool intersect = false;

      // Rounding to 13 places makes a nearly vertical line exactly vertical, so the slope becomes
      // infinity and the vertical case below handles it.
      double lineslope = (Math.Round(line.End.Y,13) - Math.Round(line.Start.Y,13)) / (Math.Round(line.End.X,13) - Math.Round(line.Start.X,13));

      double lineconstant = line.Start.Y - lineslope * line.Start.X;

      // Putting y = m x + k into ((x-cx)/rx)^2 + ((y-cy)/ry)^2 = 1 and clearing the denominators
      // gives a x^2 + b x + c = 0.
      double a = Math.Pow(Height / 2, 2) + Math.Pow((Width / 2) * lineslope, 2);
      double b = -2 * Math.Pow(Height / 2, 2) * Center.X - 2 * Math.Pow(Width / 2, 2) * lineslope * (Center.Y - lineconstant);
      double c = Math.Pow((Height / 2) * Center.X, 2) + Math.Pow((Width / 2) * lineconstant, 2) -
        (2 * Math.Pow(Width / 2, 2) * Center.Y * lineconstant) + Math.Pow((Width / 2) * Center.Y, 2) - Math.Pow((Width / 2) * (Height / 2), 2);
      double plusminus = Math.Pow(b, 2) - 4 * a * c; 
      
      // Case: Vertical line
      if ( Double.IsInfinity( lineslope ))
      {
        // A vertical line at the left or right edge touches the ellipse at one point, so both
        // results are that same point.
        if(line.Start.X == this.Left || line.Start.X == this.Right)
        {
          point1.X = line.Start.X;
          point1.Y = this.Center.Y;
          point2 = point1;
          intersect = true;
        }
        else if (line.Start.X >= this.Left && line.Start.X <= this.Right)
        {
          // Solves the ellipse equation for y at that x, for example rx = ry = 5 and x = cx + 3
          // gives an offset of 4.
          double lineYStart = Math.Sqrt((Math.Pow(Width / 2, 2) * Math.Pow(Height / 2, 2) - Math.Pow(Height / 2, 2) * Math.Pow(line.Start.X - Center.X, 2)) / Math.Pow(Width / 2, 2));

          point1.X = line.Start.X;
          point1.Y = Center.Y + lineYStart;
          point2.X = line.Start.X;
          point2.Y = Center.Y - lineYStart;

          intersect = true;
        }
       
      }
      
      // Case: Horizontal line and Regular lines with slope
      if (plusminus > 0)
      {
        point1.X = (-b - Math.Sqrt( Math.Pow(b, 2) - 4 * a * c))/( 2 * a);
        point1.Y = lineslope * point1.X + lineconstant;

        point2.X = (-b + Math.Sqrt(Math.Pow(b, 2) - 4 * a * c)) / (2 * a);
        point2.Y = lineslope * point2.X + lineconstant;

        intersect = true;
      }
      else if (plusminus == 0)
      {
        point1.X = (-b + Math.Sqrt(Math.Pow(b, 2) - 4 * a * c)) / (2 * a);
        point1.Y = lineslope * point1.X + lineconstant;

        point2 = point1;
        intersect = true;
      }

      double distance = Math.Sqrt(Math.Pow(line.Start.X - point1.X, 2) + Math.Pow(line.Start.Y - point1.Y, 2));

      // Orders the results so point1 is nearer the line start; when nothing intersects, the inputs
      // are just compared unchanged.
      if (Math.Sqrt(Math.Pow(line.Start.X - point2.X, 2) + Math.Pow(line.Start.Y - point2.Y, 2)) < distance)
      {
        esgPoint temp = point1;
        point1 = point2;
        point2 = temp;
      }

      return intersect;
    }

    public override bool OnSegment(ref esgPoint ThePoint, double Tolerance = 0.1F)
    {
      esgPoint Ctr = this.Center;
      // Scales the offset so the ellipse becomes a unit circle; the result is 0 exactly on the
      // outline, so the tolerance is unitless, not a distance.
      esgPoint delta = ThePoint - Ctr; delta.X /=  (this.Width * 0.5); delta.Y /= (this.Height * 0.5);
      double result = Math.Pow(delta.X, 2) + Math.Pow(delta.Y, 2) - 1;
      return (Tolerance - Math.Abs(result) >= 0);
    }

    /// <summary>
    /// A string of the form "Ellipse [center - width,height]" for easy reading
    /// </summary>
    public override string ToString()
    {
        return String.Format("Ellipse [{0} - {1},{2}]", this.Center, this.Width, this.Height);
    }

    /// <summary>
    /// Returns the tangential line construction
    /// </summary>
    /// <param name="PointOnEllipse">Point on the ellipse that is used as a reference</param>
    /// <returns>Returns a line that is the tangent to the ellipse</returns>
    public esgLine AngleCord(esgPoint PointOnEllipse)
    {
      // Find the focii
      esgPoint FocusA;
      esgPoint FocusB;
      this.Foci(out FocusA, out FocusB);
      // Find the bisecting angle for the focii and point
      double BisectorAngle = esgMath.BisectingAngle(PointOnEllipse, FocusA, FocusB);
      // The bisector of the angle to the two foci is the normal, so turning 90 degrees each way
      // gives a tangent of length 10 through the point.
      return new esgLine(PointOnEllipse.Project(5, (BisectorAngle + 90), PointTypes.Vertex),  PointOnEllipse.Project(5, (BisectorAngle + - 90), PointTypes.Vertex), GeometryCategories.None);
    }

    /// <summary>
    /// Returns the foci of the ellipse
    /// </summary>
    /// <param name="F1">First location of foci</param> 
    /// <param name="F2">Second location of foci</param> 
    public void Foci(out esgPoint F1, out esgPoint F2)
    {
      // Return the center if circle (both foci in same place)
      F1 = this.Center;
      F2 = F1;
      if (Width != Height)
      {
        if (Width > Height)
        {
          // The focal distance is sqrt(a^2 - b^2), for example a width of 10 and a height of 6 put
          // the foci 4 from the centre on X.
          double distance = Math.Sqrt(Math.Pow(Width / 2, 2) - Math.Pow(Height / 2, 2));
          F1.X -= distance;
          F2.X += distance;
        }
        else if (Height > Width)
        {
          double distance = Math.Sqrt(Math.Pow(Height / 2, 2) - Math.Pow(Width / 2, 2));
          F1.Y += distance;
          F2.Y -= distance;
        }
      }


    }
    /// <summary>
    /// Draws the ellipse to the drawing surface
    /// </summary>
    public override void Draw(RenderSurface Surface, Graphics dc)
    {
      RectangleF R = this.ViewRectangle(Surface);
      if(this._Hilighted)
        dc.DrawEllipse(HilightPen, R);
      if (this.FillStyle != null)
        dc.FillEllipse(this.FillStyle, R);
      dc.DrawEllipse(this.LineStyle, R);
    }
    /// <summary>
    /// Constructs the coordinates of the ellipse's constraining region
    /// </summary>
    /// <param name="ptStart">High end point of the constraining region</param>
    /// <param name="ptEnd">Low end point of the constraining region</param>
    public void ConstructEllipse(esgPoint ptStart, esgPoint ptEnd)
    {
      this.Start = ptStart;
      this.End = ptEnd;
    }
    public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
    {
      PointSnap = esgPoint.EmptyPoint;
      if(this.Center.Distance(PointRef) <= Tolerance)
      {
        PointSnap = this.Center;
        return true;
      }
      return false;
    }
    /// <summary>
    /// Gets the point nearest the PointRef that resides on the circumference
    /// </summary>
    /// <param name="PointRef">Source Point</param>
    /// <param name="Tolerance">Search tolerance</param>
    /// <param name="PointSnap">The nearest point on the circumference to the PointRef</param>
    /// <returns>True if a point was found in the Tolerance range</returns>
    public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
    {
      PointSnap = esgPoint.EmptyPoint;
      esgPoint AngPoint1 = esgPoint.EmptyPoint;
      esgPoint AngPoint2 = esgPoint.EmptyPoint;

      // Looks for the angle that intersects the circumference
      esgLine AngLine = new esgLine(this.Center, this.Center.Project(this.Center.Distance(PointRef) * 2, this.Center.Angle(PointRef)), GeometryCategories.None);
      // Finds the nearest intersect
      double minDist = Tolerance * 2;
      if (this.Intersect(AngLine, ref AngPoint1, ref AngPoint2))
      {
        double ptDist = PointRef.Distance(AngPoint1);
        if (ptDist <= Tolerance)
        {
          minDist = ptDist;
          PointSnap = AngPoint1;
        }
        ptDist = PointRef.Distance(AngPoint2);
        if ((ptDist <= Tolerance) && (ptDist <= minDist))
        {
          minDist = ptDist;
          PointSnap = AngPoint2;
        }
      }
      // Strict less-than, so a hit at exactly the tolerance sets PointSnap but still returns
      // false.
      return minDist < Tolerance;
    }

    public override void DxfExport(StringBuilder Buffer)
    {
      Buffer.AppendLine("0");
      // The DXF is written as a CIRCLE with radius half the width, so the height is dropped and a
      // non-circular ellipse is exported as a circle.
      Buffer.AppendLine("CIRCLE");
      Buffer.AppendLine(DXF.DatabaseHandle());
      Buffer.AppendLine("8"); // All geometry drawn on Default layer
      Buffer.AppendLine("0");
      Buffer.AppendLine(DXF.ExportPoint(0, this.Center));
      Buffer.AppendLine("40"); Buffer.AppendLine((Width / 2).ToString(esgMath.NeutralNumberFormat)); // Radius
    }
    #endregion

    #region Esgraphic Compare overrides


    #region Alignment Interface methods


    public override bool IsGeometryDuplicate(esgGraphic Compare)
    {
      // The type test stops a plain rectangle with the same corners from counting as a duplicate.
      if (!(Compare is esgEllipse))
        return false;
      return base.IsGeometryDuplicate(Compare);
    }

    /// <summary>
    /// Aligns an object to center
    /// </summary>
    /// <param name="PointRef">End point of segment that will used</param>
    /// <param name="ExcludeBuffer">Area avoided so alignment doesn't align with original instance of object being aligned</param>
    /// <param name="XTolerance">Maximum difference for alignment to occur in X</param>
    /// <param name="YTolerance">Maximum difference for alignment to occur in Y</param>
    /// <param name="XAlign">used to store points of alignment in X</param>
    /// <param name="YAlign">used to store points of alignment in Y</param>
    public override void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign)
    {
      // While this ellipse is being edited, its own centre is skipped near the reference point so
      // it does not align to itself.
      if (!this.InEdit || (this.Center.Distance(PointRef) > ExcludeBuffer))
        this.Center.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
    }
    #endregion

    #endregion


    #region esgBoundaryGraphic implementation

    /// <summary>
    /// Gets the corresponding <see cref="Ellipse2D"/> object.
    /// </summary>
    public Ellipse2D GetEllipse2D()
    {
      return new Ellipse2D(this.GetRectangle2D());
    }
    /// <summary>
    /// Gets the corresponding <see cref="ICurve"/> object.
    /// </summary>
    public override ICurve2D GetCurve2D()
    {
      return this.GetEllipse2D();
    }
    /// <summary>
    /// Condition the ellipse to be at the origin and have diameters X (width) and Y (height)
    /// </summary>
    public MathUtils.Transformation2D ToOriginEllipse()
    {
      return this.GetEllipse2D().ToOriginEllipse;
    }

    /// <summary>
    /// With an ellipse at the origin, and with diameters as X (width) , Y (height), move it to this location and orientation
    /// </summary>
    public MathUtils.Transformation2D FromOriginEllipse()
    {
      return this.GetEllipse2D().FromOriginEllipse;
    }

    #endregion

    #region Composite Polygon

    public override esgCompositPolygon GetCompositePolygon()
    {
      esgCompositPolygon Result = new esgCompositPolygon();
      Result.CopyEsgGraphicClassProperties(this);
      Result.Points.Add(this.LeftCenter);
      esgPoint TopCenter = this.TopCenter;
      // The top and bottom points are tagged as arc points, so the closed path
      // left-top-right-bottom gives two half-ellipse arcs, not a diamond.
      TopCenter.PointType = PointTypes.Arc;
      Result.Points.Add(TopCenter);
      Result.Points.Add(RightCenter);
      esgPoint BottomCenter = this.BottomCenter;
      BottomCenter.PointType = PointTypes.Arc;
      Result.Points.Add(BottomCenter);
      Result.ClosePolygon();
      return Result;
    }

    public override esgCompositPolyline GetCompositePolyline()
    {
      return GetCompositePolygon();
    }

    #endregion
  }
}
