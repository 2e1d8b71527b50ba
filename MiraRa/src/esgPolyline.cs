using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using MiraRa.Utilities;
using SYTAREX.Services;
using SYTAREX.Services.Extensions;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Algorithms;
using MathUtils.Geometry.Primitives;
using MoreLinq;
using static MiraRa.MiraRaExtensions3D;

namespace MiraRa {
  public class esgPolyline : esgGraphic, IPolyHelper, ISnapHelper, IAlignmentHelper, IDXF {
    public esgPointList Points;
    Polyline2D _polyline;
    public float Weight = 1f;

    public esgPolyline() {
      Points = new esgPointList(PointsChanged);
      CanRayTrace = true;
    }

    public esgPolyline(string PointsString) : this() {
      if (!string.IsNullOrEmpty(PointsString))
        Points.PointsString = PointsString;
    }

    public esgPolyline(esgPoint StartPoint) : this() {
      StartPoint.Validate();
      Points.Add(StartPoint);
    }

    public esgPolyline(esgLine StartLine) : this() {
      Points.Add(StartLine.Start);
      Points.Add(StartLine.End);
    }

    public esgPolyline(Color Color, float Weight, esgPoint StartPoint) : this() {
      this.Color = Color;
      this.Weight = Weight;
      StartPoint.Validate();
      Points.Add(StartPoint);
      CanRayTrace = true;
    }

    public esgPolyline(double X, double Y) : this() {
      Points.Add(new esgPoint(X, Y, PointTypes.Vertex));
    }

    public esgPolyline(Color Color, float Weight, double X, double Y) : this() {
      this.Color = Color;
      this.Weight = Weight;
      var p = new esgPoint(X, Y, PointTypes.Vertex);
      p.Validate();
      Points.Add(p);
    }

    public esgPolyline(Color Color, float Weight, esgPoint[] ThePoints) : this() {
      this.Color = Color;
      this.Weight = Weight;
      VerifyPoints(ref ThePoints);
      Points.AddRange(ThePoints);
    }

    public esgPolyline(params esgPoint[] ThePoints) : this() {
      VerifyPoints(ref ThePoints);

      foreach (var p in ThePoints) {
        // Consecutive duplicates are dropped, but repeats that are not next to each other are
        // kept.
        if (Points.Length == 0)
          Points.Add(p);
        else {
          // Don't duplicate consecutive points
          if (p != LastPoint)
            Points.Add(p);
        }
      }
    }

    public esgPolyline(IEnumerable<esgPoint> ThePoints) : this() {
      foreach (var p in ThePoints) {
        p.Validate();
        if (Points.Length == 0)
          Points.Add(p);
        else {
          // Don't duplicate consecutive points
          if (p != LastPoint)
            Points.Add(p);
        }
      }
    }

    public esgPolyline(Polyline2D polyline) : this() {
      Points.AddRange(polyline.Points.Select(p => p.ToEsgPoint()));
    }

    public override esgPoint[] BoundingPoints() {
      return Points.ToArray();
    }

    public override esgPolyline Polyline() {
      return this;
    }

    public override esgLine[] Lines() {
      esgLine[] lines = new esgLine[NumSegments];
      for (int i = 0; i < NumSegments; i++)
        lines[i] = SegmentGraphicBasic(i);
      return lines;
    }

    public override esgPoint[] SnapPoints() {
      return Points.ToArray();
    }

    public override string Readout(IFormatReadout Formatter) {
      return $"{Formatter.FormatDistance(Length)}";
    }

    public override void FlipH(esgPoint Center) {
      for (var i = 0; i < Points.Count; i++) {
        var p = Points[i];
        p.X = Center.X + (Center.X - p.X);
        Points[i] = p;
      }

      Invalidate();
    }

    public override void FlipV(esgPoint Center) {
      for (var i = 0; i < Points.Count; i++) {
        var p = Points[i];
        p.Y = Center.Y + (Center.Y - p.Y);
        Points[i] = p;
      }

      Invalidate();
    }

    public override esgGraphic Clone() {
      var g = new esgPolyline();
      g.Copy(this);
      return g;
    }

    public void Copy(esgPolyline Source) {
      base.Copy(Source);
      foreach (esgPoint p in Source.Points)
        Points.Add(p);
    }

    #region "******* Properties ******************************"

    public override esgPoint Center => BoundingRectangle().Center;

    [Category("Geometry")]
    public esgPoint Start {
      // An empty polyline returns a flagged point instead of throwing. The setter needs at least
      // one point.
      get => Points.Count > 0 ? Points[0] : new esgPoint(true);
      set => Points[0] = value;
    }

    [Category("Geometry")]
    public virtual esgPoint FirstPoint {
      get => Points.Count == 0 ? esgPoint.EmptyPoint : Points[0];
      set => Points[0] = value;
    }

    [Category("Geometry")]
    public esgPoint LastPoint {
      get => Points.LastPoint;
      set => Points.LastPoint = value;
    }

    [Category("Geometry")]
    public bool Closed => FirstPoint == LastPoint;

    [Category("Geometry")]
    public int NumSegments => Points.Count - 1;

    [Category("Geometry")]
    public double Length {
      get {
        var d = 0.0;
        for (var i = 1; i < Points.Count; i++)
          d = d + Math.Sqrt(Math.Pow(Points[i].X - Points[i - 1].X, 2) + Math.Pow(Points[i].Y - Points[i - 1].Y, 2));
        return d;
      }
    }

    [Category("Geometry")]
    public double Height => Math.Abs(FirstPoint.Y - LastPoint.Y);

    [Category("Geometry")]
    public double Width => Math.Abs(FirstPoint.X - LastPoint.X);

    public override Pen LineStyle {
      // With no stored style, a new Pen is built on each get.
      get => base.LineStyle != null ? base.LineStyle : new Pen(Color, Weight) {
        MiterLimit = 0
      };
      set => base.LineStyle = value;
    }

    public IEnumerable<esgGraphic> Segments {
      get {
        for (var i = 0; i < NumSegments; i++)
          yield return Segment(i);
      }
    }

    #endregion

    public override string GeometryTypeName => "Polyline";

    public override Bitmap GeometryGlyph => Properties.Resources.GeometryPolyline;

    public override void Align(esgPoint ReferencePoint, AlignmentModes Mode) {
      var r = new esgRegion(Points);
      double XDiff = 0, YDiff = 0;
      if (Mode == AlignmentModes.Top)
        YDiff = ReferencePoint.Y - r.Top;
      else if (Mode == AlignmentModes.Middle)
        YDiff = ReferencePoint.Y - r.Center.Y;
      else if (Mode == AlignmentModes.Bottom)
        YDiff = ReferencePoint.Y - r.Bottom;
      else if (Mode == AlignmentModes.Left)
        XDiff = ReferencePoint.X - r.Left;
      else if (Mode == AlignmentModes.Center)
        XDiff = ReferencePoint.X - r.Center.X;
      else if (Mode == AlignmentModes.Right)
        XDiff = ReferencePoint.X - r.Right;

      // Points are moved here and again by Move, so the call to Move is the one that reliably
      // updates the stored points.
      foreach (esgPoint p in Points)
        p.Move(XDiff, YDiff);
      Move(XDiff, YDiff);
    }

    public esgLine FirstSegment() {
      return Segment(0);
    }

    public esgLine LastSegment() {
      return Segment(NumSegments - 1);
    }

    public override void Draw(RenderSurface Surface, Graphics dc) {
      var pts = Surface.TransWorldToView(Points);

      // DrawLines needs at least two points.
      if (pts.Length <= 1)
        return;

      if (_Hilighted)
        dc.DrawLines(HilightPen, pts);

      dc.DrawLines(GetDrawLineStyle(Surface), pts);
    }

    public PointF[] DrawPath(RenderSurface Surface) {
      var pts = new PointF[Points.Count];
      for (var i = 0; i < Points.Count; i++)
        pts[i] = Surface.TransWorldToView(Points[i]);
      return pts;
    }

    public override int HandleCount => Points.Count;

    protected internal override void CreateInteractiveRegion(RenderSurface Surface) {
      AreaPath = new GraphicsPath();
      var pts = new PointF[Points.Count];
      for (var i = 0; i < Points.Count; i++)
        pts[i] = Surface.TransWorldToView(Points[i]);
      // Widen can throw on degenerate paths, such as when all points are the same. The unwidened
      // path is still used to build the region.
      try {
        AreaPath.AddLines(pts);
        AreaPath.Widen(AreaPen);
      } catch {
      }
      AreaRegion = new Region(AreaPath);
    }

    public override esgPoint GetHandle(int handleNumber, double Scale) {
      // Handle numbers run from 1 to Points.Count.
      return Points[handleNumber - 1];
    }

    public override Cursor GetHandleCursor(int handleNumber) {
      return Cursors.SizeAll;
    }

    public override esgPoint OrthoRefPoint(int Handle) {
      // Handles are 1-based. Handle 1 refers to the next point and every other handle refers to
      // the previous point, which gives an ortho reference.
      if (Handle == 1)
        return Points[1];
      if (Handle > Points.Count)
        return esgPoint.EmptyPoint;
      return Points[Handle - 2];
    }

    public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber) {
      // Keeps the arc or vertex role of the handle when it is dragged.
      point.PointType = Points[handleNumber - 1].PointType; // transfer handle type to new point
      Points[handleNumber - 1] = point;
      Invalidate();
    }

    #region Point types

    public delegate void ModifyPointDelegate(ref esgPoint p);

    public void ModifyPointInList(int pointIndex, ModifyPointDelegate a) {
      var p = Points[pointIndex];
      a(ref p);
      Points[pointIndex] = p;
    }

    public void SetPointType(int pointIndex, PointTypes pointType) => ModifyPointInList(pointIndex, (ref esgPoint p) => p.PointType = pointType);

    public virtual void SetHandleType(PointTypes PointType, int handleNumber) {
      // switch to arc or back to vertex
      if (PointType == PointTypes.Arc) {
        // cannot set first or last points to arc
        if (handleNumber <= 1)
          return; // can't set the starting point to an arc
        // The first and last points cannot be arcs because an arc needs a point on each side.
        if (handleNumber >= Points.Count)
          return; // can't set the end point to an arc
      }

      // set point type
      SetPointType(handleNumber - 1, PointType);

      // reduce arc point to a simple arc
      if (PointType == PointTypes.Arc) {
        // set the two adjacent points back to vertex points
        SetPointType(handleNumber - 2, PointTypes.Vertex);
        // handleNumber is 1-based. After the arc point at index handleNumber - 1, the neighbours
        // are at indexes handleNumber - 2 and handleNumber.
        SetPointType(handleNumber, PointTypes.Vertex);
      }

      // look for errant arc types, switch them back to vertex
      CleanArcPoints();
      Invalidate();
    }

    public virtual void CleanArcPoints() {
      // look for errant arc points
      for (var i = 1; i < Points.Count - 1; i++)
        if (Points[i].PointType == PointTypes.Arc) {
          // Update the arc center point
          var a = new esgArc3pt(Points[i - 1], Points[i + 1], Points[i]);
          // Replaces the middle point with the arc's own middle handle. Because of this, the
          // stored point can shift slightly each time.
          Points[i] = a.GetHandle(2); // The center handle could move slightly from this operation.
        }
    }

    public void Validate() {
      var p = LastPoint;
      // Forces the end point back to a vertex so it can never be an arc middle.
      p.PointType = PointTypes.Vertex;
      LastPoint = p;
    }
    #endregion

    #region "Load and Save Geometry to/from an XML Node"

    public override void XMLNodeSave(XmlElement Node) {
      base.XMLNodeSave(Node);
      XMLExtensions.AddAttribute(Node, "Points", PointsString);
    }

    public string PointsString {
      get {
        var sb = new StringBuilder();
        for (var i = 0; i < Points.Count; i++) {
          if (i > 0)
            sb.Append(';');
          sb.Append(Points[i].XMLString);
        }

        return sb.ToString();
      }
    }

    public string PointsStringSVG {
      get {
        var sb = new StringBuilder();
        for (var i = 0; i < Points.Count; i++) {
          if (i > 0)
            sb.Append(' ');
          sb.Append(Points[i].SVGString);
        }

        return sb.ToString();
      }
    }

    public string PointsStringSimple {
      get {
        var sb = new StringBuilder();
        for (var i = 0; i < Points.Count; i++) {
          if (i > 0)
            sb.Append(';');
          sb.Append(Points[i].SVGString);
        }

        return sb.ToString();
      }
    }

    public override void XMLNodeLoad(XmlElement Node) {
      base.XMLNodeLoad(Node);
      var sa = Node.GetAttribute("Points").Split(';');
      // Replaces the list instead of clearing it, so any earlier reference to Points still sees
      // the old points.
      Points = new esgPointList(PointsChanged);
      foreach (var s in sa) {
        var P = new esgPoint();
        P.XMLString = s;
        Points.Add(P);
      }
    }

    #endregion

    #region "Svg generation"

    public override XmlElement SVGElement(XmlDocument doc) {
      var node = doc.CreateElement("polyline");
      SVGNodeSave(node);
      return node;
    }

    public override void SVGNodeSave(XmlElement node) {
      XMLExtensions.AddAttribute(node, "points", PointsStringSVG);
      base.SVGNodeSave(node);
    }

    public override void SVGNodeLoad(XmlElement node) { }

    #endregion

    #region "Points"

    /// <summary>
    /// Adds a point to the polyline if not a duplicate of last point
    /// </summary>
    /// <param name="ThePoint"></param>
    public void AddPoint(esgPoint ThePoint) {
      if (Points.Count > 0 && LastPoint == ThePoint)
        return;

      ThePoint.Validate();
      Points.Add(ThePoint);
    }

    /// <summary>
    /// Adds multiple point to the polyline if not a duplicate of last point
    /// </summary>
    /// <param name="ThePoint"></param>
    public void AddPoints(IEnumerable<esgPoint> points, bool Force = false) {
      foreach (var point in points) {
        if (Force || Points.Count <= 0 || !(LastPoint == point))
          Points.Add(point);
      }
    }

    /// <summary>
    /// Adds a point to the polyline if not a duplicate or the Force is set to true
    /// </summary>
    /// <param name="ThePoint"></param>
    public void AddPoint(esgPoint ThePoint, bool Force) {
      if (Points.Count > 0 && LastPoint == ThePoint && !Force)
        return;

      ThePoint.Validate();
      Points.Add(ThePoint);
    }

    public void AddPoint(double X, double Y) {
      var p = new esgPoint(X, Y, PointTypes.Vertex);
      p.Validate();
      Points.Add(p);
    }

    public void ExtendLastSegment(double Distance) {
      if (Points.Count < 2)
        return;
      var L = LastSegment();
      Points.Add(L.End.Project(Distance, L.Angle));
    }

    public esgPolyline Append(esgPolyline Polyline) {
      for (var i = 0; i < Polyline.Points.Count; i++)
        if (LastPoint != Polyline.Points[i])
          AddPoint(Polyline.Points[i]);

      return this;
    }

    public void Append(esgPoint Point) {
      Points.Add(Point);
    }

    public void Append(double X, double Y) {
      Points.Add(new esgPoint(X, Y, PointTypes.Vertex));
    }

    public void Append(esgLine Line) {
      Points.Add(Line.Start);
      Points.Add(Line.End);
    }

    #endregion

    #region "Segments"
    //
    // Method:   Segment(i)
    // Purpose:  Returns the i'th segment of the polyline
    public esgLine Segment(int Index) {
      // With fewer than two points there is no segment, and null is returned.
      if (Points.Count < 2)
        return null;
      // An index past the end is clamped to the last segment instead of throwing.
      if (Index >= Points.Count - 1)
        return LastSegment();

      return new esgLine(Points[Index], Points[Index + 1]);
    }

    public esgLine SegmentGraphic(int Index) {
      return new esgLine(Points[Index], Points[Index + 1]) {
        Color = Color,
        Weight = Weight,
        LineStyle = LineStyle,
        Reflective = Reflective,
        _Tag = _Tag
      };
    }

    public esgLine SegmentGraphicBasic(int Index) {
      return new esgLine((Pen)null, Points[Index], Points[Index + 1]);
    }
    #endregion
    #region "Geometric Transformations"

    public override void Move(double deltaX, double deltaY, RenderSurface surface = null) {
      for (var i = 0; i < Points.Count; i++) {
        var p = Points[i];
        p.X = p.X + deltaX;
        p.Y = p.Y + deltaY;
        Points[i] = p;
      }

      Invalidate();
    }

    public void Rotate(esgPoint Center, float Angle) {
      for (var i = 0; i < Points.Count; i++) {
        var p = Points[i];
        p = Center.Project(Center.Distance(p), Center.Angle(p) + Angle, p.PointType);
        Points[i] = p;
      }

      Invalidate();
    }
    #endregion

    #region "Point and Length Calculations"

    /// <summary>
    ///   Returns the point on the polyline that is +PointDistance+ distance from
    ///   the begining of the polyline.
    /// </summary>
    /// <param name="Distance">The distance from the beginning of the polyline</param>
    public esgPoint PointAlongLine(double Distance) {
      return PointAlongLine(Distance, false, out _);
    }

    /// <summary>
    ///   Returns the point on the polyline that is +PointDistance+ distance from
    ///   the begining of the polyline.
    /// </summary>
    /// <param name="Distance">The distance from the beginning of the polyline</param>
    /// <param name="IgnoreFirstSegment">Ignore first segement of the polyline</param>
    public esgPoint PointAlongLine(double Distance, bool IgnoreFirstSegment, out esgLine SegmentWithPoint) {
      return PointAlongLine(Distance, IgnoreFirstSegment, out SegmentWithPoint, out _);
    }

    /// <summary>
    ///   Returns the point on the polyline that is +PointDistance+ distance from
    ///   the begining of the polyline.
    /// </summary>
    /// <param name="Distance">The distance from the beginning of the polyline</param>
    /// <param name="IgnoreFirstSegment">Ignore first segement of the polyline</param>
    public virtual esgPoint PointAlongLine(double Distance, bool IgnoreFirstSegment, out esgLine SegmentWithPoint, out int SegmentIndex) {
      var Len = Length;
      if (IgnoreFirstSegment)
        Len -= Segment(0).Length;

      // A distance beyond the usable length returns EmptyPoint with SegmentIndex -1 rather than
      // throwing.
      if (Distance <= Len) {
        var i = 0;
        // if ignoring the first segment, then start at the second segment
        if (IgnoreFirstSegment) {
          i++;
        }

        // Stops on the first segment whose length is at least the remaining distance, so a point
        // exactly on a vertex is taken at the end of the earlier segment.
        while (Distance > Segment(i).Length) {
          Distance -= Segment(i).Length;
          i++;
        }

        SegmentWithPoint = Segment(i);
        SegmentIndex = i;
        return Segment(i).PointAlongLine(Distance);
      }

      SegmentWithPoint = new esgLine();
      SegmentIndex = -1;
      return esgPoint.EmptyPoint;
    }

    public virtual esgPolyline ClipToLength(double ClipLength) {
      if (ClipLength < 0)
        return null;

      var PL = new esgPolyline(Points[0]);
      for (var i = 1; PL.Length < ClipLength && i < Points.Count; i++)
        PL.AddPoint(Points[i]);

      // The loop stops after crossing ClipLength, so the last vertex is pulled back along its
      // segment by the overshoot. Example: if the length is 12 and the clip length is 10, the last
      // segment is shortened by 2.
      if (PL.Length > ClipLength) {
        // trim the last point
        var diff = PL.Length - ClipLength;
        var l = PL.LastSegment();
        PL.Points[PL.Points.Count - 1] = esgMath.OffsetDistanceDegrees(l.Start, l.Length - diff, l.Angle);
      }

      return PL;
    }

    public void BreakAtDistance(double Distance, out esgPolyline Line1, out esgPolyline Line2) {
      // A distance past the end returns a clone and a null Line2. Callers test for that null.
      if (Distance > Length) {
        Line1 = Clone() as esgPolyline;
        Line2 = null;
        return;
      }

      Line1 = new esgPolyline(Points[0]);
      var i = 0;
      // Whole segments are consumed while the remaining distance is larger. The break point ends
      // Line1 and starts Line2.
      while (Distance > Segment(i).Length) {
        Distance -= Segment(i).Length;
        Line1.Points.Add(Points[i + 1]);
        i++;
      }

      var P = Segment(i).PointAlongLine(Distance);
      Line1.Points.Add(P);
      i++;
      Line2 = new esgPolyline(P);
      while (i < Points.Count) {
        Line2.Points.Add(Points[i]);
        i++;
      }
    }

    #endregion
    #region "Other methods"

    public void ClosePolygon() {
      if (Points[0] != LastPoint)
        AddPoint(Points[0]);
    }

    public override bool IsValid() {
      return Points.Count > 1;
    }

    public void Scale(double X, double Y) {
      for (var i = 0; i < Points.Count; i++) {
        var tp = Points[i];
        tp.X = tp.X * X;
        tp.Y = tp.Y * Y;
        Points[i] = tp;
      }
    }

    public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction) {
      for (var i = 0; i < Points.Count; i++)
        if (Direction == ArcDirections.Clockwise)
          Points[i] = RefPoint.Project(RefPoint.Distance(Points[i]), Angles.FixAngle(RefPoint.Angle(Points[i]) - Degrees),
          Points[i].PointType);
        else
          Points[i] = RefPoint.Project(RefPoint.Distance(Points[i]), Angles.FixAngle(RefPoint.Angle(Points[i]) + Degrees),
          Points[i].PointType);
    }

    public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY) {
      for (var i = 0; i < Points.Count; i++) {
        var p = Points[i];
        p.Scale(RefPoint, ScaleX, ScaleY);
        Points[i] = p;
      }
    }

    /// <summary>
    ///   This method determines if the point lands on the line represented by the polyline
    /// </summary>
    /// <param name="ThePoint">Point to test if on line</param>
    /// <returns>true if the point is on the line, false otherwise</returns>
    public bool OnLine(ref esgPoint ThePoint) {
      for (var i = 0; i < NumSegments; i++)
        if (Segment(i).OnLine(ref ThePoint, 0.1f))
          return true;

      return false;
    }

    /// <summary>
    ///   This method determines if the point lands on one of the segments represented by the polyline
    /// </summary>
    /// <param name="ThePoint">Point to test if on line</param>
    /// <returns>true if the point is on the line, false otherwise</returns>
    public bool OnSegment(ref esgPoint ThePoint) {
      for (var i = 0; i < NumSegments; i++)
        if (Segment(i).OnSegment(ref ThePoint, 0.1f))
          return true;

      return false;
    }

    /// <summary>
    ///   This method determines if the point lands on one of the segments represented by the polyline
    /// </summary>
    /// <param name="ThePoint">Point to test if on line</param>
    /// <returns>true if the point is on the line, false otherwise</returns>
    public bool OnSegmentExclusive(ref esgPoint ThePoint) {
      for (var i = 0; i < NumSegments; i++)
        if (Segment(i).OnSegmentExclusive(ref ThePoint, 0.1f))
          return true;

      return false;
    }

    /// <summary>
    ///   Receives a line and returns if a segment of this polyline intersects the parameter line
    /// </summary>
    /// <param name="TheLine">Line segment to test</param>
    /// <param name="ThePoint">Intersection point</param>
    /// <param name="SegmentNum">
    ///   The index of the polyline segment that intersects the line. If the line does not interset
    ///   any segments fo the polyline then -1 is returned.
    /// </param>
    /// <returns>True is there was an intersection found, false otherwise</returns>
    public virtual bool Intersect(ref esgLine TheLine, out esgPoint ThePoint, out int SegmentNum) {
      for (var i = 0; i < NumSegments; i++) {
        var s = Segment(i);
        // The unbounded line intersection is checked on both segments with a 0.1 tolerance, so
        // only crossings within both finite pieces count.
        if (s.Intersect(TheLine, out ThePoint, false)) {
          // allowing intersection on both lines
          var sok = s.OnSegment(ref ThePoint, 0.1f);
          var lok = TheLine.OnSegment(ref ThePoint, 0.1f);
          if (sok && lok) {
            SegmentNum = i;
            return true;
          }
        }
      }

      ThePoint = esgPoint.EmptyPoint;
      SegmentNum = -1;
      return false;
    }

    public virtual bool IntersectAll(esgLine TheLine, out List<esgPoint> points, out List<int> segmentIndices) {
      points = new List<esgPoint>();
      segmentIndices = new List<int>();
      for (var i = 0; i < NumSegments; i++) {
        var s = Segment(i);
        if (s.Intersect(TheLine, out var ThePoint, false)) {
          // allowing intersection on both lines
          var sok = s.OnSegment(ref ThePoint, 0.1f);
          var lok = TheLine.OnSegment(ref ThePoint, 0.1f);
          if (sok && lok) {
            segmentIndices.Add(i);
            points.Add(ThePoint);
          }
        }
      }

      return points.Count > 0;
    }

    /// <summary>
    ///   Gets the furthest away point if multiple points are found on the polyline. Useful when for example you have a ray and
    ///   you want to find the point
    ///   where the ray is first reflected. Use this function to ensure that the furthest away points is found.
    /// </summary>
    /// <param name="TheLine"></param>
    /// <param name="pointToBeFarAwayFrom">
    ///   This is where the ray starts from. The furthest away point from this point along the polyline is
    ///   found.
    /// </param>
    /// <param name="ThePoint">The resulting point</param>
    /// <param name="SegmentNum">The segment number on this polyline</param>
    /// <returns>True if found and proper point, false otherwise</returns>
    public bool IntersectFurthestAway(ref esgLine TheLine, esgPoint pointToBeFarAwayFrom, out esgPoint ThePoint, out int SegmentNum) {
      SegmentNum = -1;
      ThePoint = (esgPoint)Point.Empty;
      if (!IntersectAll(TheLine, out var pts, out var segIndexes))
        return false;
      // Starting at -1 means a hit at distance 0 can still be chosen.
      var maxDistance = -1.0;
      for (var i = 0; i < pts.Count; i++) {
        var distance = esgMath.Distance(pointToBeFarAwayFrom, pts[i]);
        if (distance > maxDistance) {
          maxDistance = distance;
          SegmentNum = segIndexes[i];
          ThePoint = pts[i];
        }
      }

      return SegmentNum >= 0;
    }

    /// <summary>
    ///   Gets the closest point if multiple points are found on the polyline. Useful when for example you have a ray and you
    ///   want to find the point
    ///   where the ray is first reflected. Use this function to ensure that the closest points is found.
    /// </summary>
    /// <param name="TheLine"></param>
    /// <param name="pointToBeCloseTo">
    ///   This is where the ray starts from. The closest point from this point along the polyline is
    ///   found.
    /// </param>
    /// <param name="ThePoint">The resulting point</param>
    /// <param name="SegmentNum">The segment number on this polyline</param>
    /// <returns>True if found and proper point, false otherwise</returns>
    public bool IntersectClosest(ref esgLine TheLine, esgPoint pointToBeCloseTo, out esgPoint ThePoint, out int SegmentNum) {
      SegmentNum = -1;
      ThePoint = (esgPoint)Point.Empty;
      if (!IntersectAll(TheLine, out var pts, out var segIndexes))
        return false;
      var minDistance = double.MaxValue;
      for (var i = 0; i < pts.Count; i++) {
        var distance = esgMath.Distance(pointToBeCloseTo, pts[i]);
        if (distance < minDistance) {
          minDistance = distance;
          SegmentNum = segIndexes[i];
          ThePoint = pts[i];
        }
      }

      return SegmentNum >= 0;
    }

    public esgPoint? IntersectClosest(esgLine line, esgPoint pointToBeCloseTo) {
      if (IntersectClosest(ref line, pointToBeCloseTo, out var pt, out _))
        return pt;
      return null;
    }

    public bool IntersectClosestAlongRay(esgPoint point, esgPoint direction, out esgPoint ThePoint, out int SegmentNum) {
      return IntersectClosestAlongRay(point, direction.Angle(), out ThePoint, out SegmentNum);
    }

    public bool IntersectClosestAlongRay(esgPoint point, double angle, out esgPoint ThePoint, out int SegmentNum) {
      // The ray is given a unit length only to carry its direction. The hit search then runs along
      // an infinite X axis.
      var ray = new esgLine(point, point.Project(1, angle));
      var tm = ray.GetMyTransMatrix(false).CloneInverse();
      return IntersectClosestAlongPositiveX(tm, out ThePoint, out SegmentNum);
    }

    public bool IntersectClosestAlongPositiveX(Matrix2 positiveXAxisTransform, out esgPoint thePoint, out int segmentNum) {
      // positiveXAxisTransform maps the ray onto the positive X axis. Its inverse maps the chosen
      // hit back to world coordinates.
      var tm = positiveXAxisTransform.Clone();
      tm.Invert();
      segmentNum = -1;
      thePoint = (esgPoint)Point.Empty;
      var xAxis = InfiniteLine.XAxis();
      var pl2 = CloneAndTransform(positiveXAxisTransform) as esgPolyline;

      if (!pl2.IntersectAll(xAxis, out var pts, out var segIndexes))
        return false;
      var origin = esgPoint.Origin00;
      var minDistance = double.MaxValue;
      for (var i = 0; i < pts.Count; i++)
        if (pts[i].X >= 0) {
          var distance = esgMath.Distance(origin, pts[i]);
          if (distance < minDistance) {
            minDistance = distance;
            segmentNum = segIndexes[i];
            thePoint = pts[i].CloneAndTransform(tm);
          }
        }

      return segmentNum >= 0;
    }

    public esgPoint ClosestPointTo(esgPoint point) {
      var ClosestPoint = Segment(0).ClosestPointToSegment(point);
      var dist = esgMath.Distance(ClosestPoint, point);
      for (var i = 1; i < NumSegments; i++) {
        var Pt = Segment(i).ClosestPointToSegment(point);
        var ptDist = esgMath.Distance(Pt, point);
        if (ptDist< dist) {
          dist= ptDist;
          ClosestPoint= Pt;
        }
      }
      return ClosestPoint;
    }

    /// <summary>
    /// Returns a polyline which is inverted relative to this
    /// </summary>
    /// <returns></returns>
    public esgPolyline Invert() {
      var pl = new esgPolyline();
      // The copy has its points in reverse order and every point type reset to Vertex, so arcs
      // become straight corners.
      for (var i = Points.Count - 1; i >= 0; i--) pl.Points.Add(new esgPoint(Points[i].X, Points[i].Y, PointTypes.Vertex));
      return pl;
    }

    public override string ToString() {
      var str = new StringBuilder("{");
      for (var i = 0; i < Points.Count; i++) {
        if (i > 0)
          str.Append("  ");
        str.Append(Points[i].X + "," + Points[i].Y);
      }

      str.Append("}");
      return str.ToString();
    }

    public void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign,
    ref double YAlign) {
      foreach (var P in Points)
        if (!InEdit || P.Distance(PointRef) > ExcludeBuffer)
          P.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
    }

    public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, out double TheDistanceAfter,
    bool ignoreFirstSegment = false, bool ignoreLastSegment = false) {
      var line = new esgLine();
      return DistanceAlongPath(ref ThePoint, out TheDistance, out TheDistanceAfter, out line, ignoreFirstSegment,
      ignoreLastSegment);
    }

    public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, out double TheDistanceAfter, out esgLine TheSegment,
    bool ignoreFirstSegment = false, bool ignoreLastSegment = false) {
      TheDistance = 0;
      TheDistanceAfter = 0;
      TheSegment = null;
      // Returns false with both distances 0 when the point is on no segment within 0.1.
      if (!OnSegment(ref ThePoint))
        return false;
      var start = 0;
      if (ignoreFirstSegment)
        start++;
      var end = NumSegments;
      if (ignoreLastSegment)
        end--;
      // foundFirstOne is true until the first segment that holds the point is found. Segments
      // before it add to TheDistance, and segments after it add to TheDistanceAfter.
      var foundFirstOne = true;
      for (var i = start; i < end; i++)
        if (Segment(i).OnSegment(ref ThePoint, 0.1f)) {
          if (foundFirstOne) {
            TheDistance = TheDistance + Segment(i).Start.Distance(ThePoint);
            TheDistanceAfter = TheDistanceAfter + Segment(i).End.Distance(ThePoint);
            TheSegment = Segment(i);
            foundFirstOne = false;
          } else {
            TheDistanceAfter = TheDistanceAfter + Segment(i).End.Distance(ThePoint);
          }
        } else {
          if (foundFirstOne) {
            TheDistance = TheDistance + Segment(i).Length;
          } else {
            TheDistanceAfter = TheDistanceAfter + Segment(i).Length;
          }
        }
      if (TheSegment == null)
        return false;
      return true;
    }

    protected void VerifyPoints(ref esgPoint[] ThePoints) {
      for (var i = 0; i < ThePoints.Length; i++)
        ThePoints[i].Validate();
    }

    public string VRML() {
      return VRML(false);
    }

    public string VRML(bool InvertLine) {
      var pl = this;
      if (InvertLine)
        pl = Invert();
      var points = new StringBuilder();
      for (var i = 0; i < pl.Points.Count; i++) {
        if (points.Length > 0) points.Append(", ");
        points.Append(pl.Points[i].X + " " + pl.Points[i].Y);
      }

      return " [ " + points + " ] ";
    }

    /// <summary>
    ///  Appends a new point at the end of the last segment
    /// </summary>
    public virtual void AppendPoint() {
      // Extends the last segment by its own length in the same direction, which needs at least two
      // points.
      Points.Add(LastPoint.Project(LastSegment().Length, LastSegment().Angle));
    }

    /// <summary>
    ///   Will remove the last point from the polyline
    ///   To have an end point inbetween we need at least 3 points
    /// </summary>
    public virtual void TruncatePoint() {
      // Never goes below two points, so the polyline always keeps at least one segment.
      if (Points.Count > 2) Points.RemoveAt(Points.Count - 1);
    }
    #endregion

    #region "DXF Output"

    public virtual void DxfExport(StringBuilder Buffer) {
      foreach (var G in Lines()) {
        G.DxfExport(Buffer);
      }
    }
    #endregion

    #region "Interface-Based Methods"

    public bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap) {
      PointSnap = esgPoint.EmptyPoint;
      // Starting at twice the tolerance lets any snap the segment accepts win the first
      // comparison.
      double Dist = Tolerance * 2;
      foreach (esgLine G in Segments) {
        esgPoint P;
        if (G.SnapMiddle(PointRef, Tolerance, out P)) {
          double D = PointRef.Distance(P);
          if (D < Dist) {
            Dist = D;
            PointSnap = P;
          }
        }
      }
      return PointSnap.IsValid;
    }

    public bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap) {
      PointSnap = esgPoint.EmptyPoint;
      double Dist = Tolerance * 2;
      foreach (esgLine G in Segments) {
        esgPoint P;
        if (G.SnapNearest(PointRef, Tolerance, out P)) {
          var D = PointRef.Distance(P);
          if (D < Dist) {
            Dist = D;
            PointSnap = P;
          }
        }
      }
      return PointSnap.IsValid;
    }
    #endregion

    public void Simplify(float Threshold = 1f) {
      // if the middle point between the two adjacent points distance is good then remove...
      var i = 0;
      while (i + 2 < Points.Count) {
        // Arc points are never removed, because that would change the arc geometry.
        if (Points[i].PointType == PointTypes.Vertex && Points[i + 1].PointType == PointTypes.Vertex && Points[i + 2].PointType == PointTypes.Vertex) {
          // Drops the middle of three vertex points when it lies within Threshold of the chord
          // between its neighbours. It does not advance i, so the next triple is tested from the
          // same start point.
          if (new esgLine(Points[i], Points[i + 2]).SnapNearest(Points[i + 1], Threshold, out var snapPoint)) {
            // A snap that lands on an endpoint means the middle point projects beyond the chord.
            // That point is a real corner and is kept.
            if (snapPoint != Points[i] && snapPoint != Points[i + 2])
              Points.RemoveAt(i + 1);
            else
              i++;
          } else
            i++;
        } else
          i++;
      }
    }

    public override bool IsGeometryDuplicate(esgGraphic Compare) {
      if (!(Compare is esgPolyline))
        return false;
      var p = (esgPolyline)Compare;
      if (p.Points.Count != Points.Count)
        return false;
      for (var i = 0; i < Points.Count; i++)
        if (Points[i] != p.Points[i])
          return false;
      return true;
    }

    /// <summary>
    /// This function inserts a new pt along the polyline. The actual point selected is based on
    /// a snap. It uses the default snap distance for checking.
    /// </summary>
    /// <param name="pt"></param>
    public void InsertVertex(esgPoint pt) {
      for (int i = 0; i < Points.Count - 1; i++)
        if (SegmentGraphic(i).Snap(pt, 1, out var pt1)) {
          Points.Insert(i + 1, pt1);
          Invalidate();
          return;
        }
    }

    /// <summary>
    /// Trims this polyline at the provided point. The method used to trim is specified.
    /// </summary>
    /// <param name="point"></param>
    /// <param name="mode"></param>
    public void TrimAtPoint(esgPoint point, TrimModes mode = TrimModes.TrimShortest) {
      for (int i = 0; i < Points.Count - 1; i++)
        if (SegmentGraphic(i).Snap(point, 1, out var pt1)) {
          BreakAtPoint(pt1, out var leftpoly, out var rightpoly);
          // BreakAtDistance leaves Line2 null when the point lies beyond the length. In that case
          // nothing is trimmed.
          if (leftpoly == null || rightpoly == null)
            return;

          Debug.Assert(new[] { TrimModes.TrimEnd, TrimModes.TrimShortest, TrimModes.TrimStart }.Contains(mode));
          if (mode == TrimModes.TrimStart) {
            // Replacing Points with the other list's object means esgPointList now carries that
            // polyline's change callback.
            Points = rightpoly.Points;
            return;
          } else if (mode == TrimModes.TrimEnd) {
            Points = leftpoly.Points;
            return;
          } else if (mode == TrimModes.TrimShortest) {
            // TrimShortest keeps the longer piece and discards the shorter one.
            if (leftpoly.Length < rightpoly.Length) {
              Points = rightpoly.Points;
              return;
            } else {
              Points = leftpoly.Points;
              return;
            }
          }
          break;
        }
    }

    public void BreakAtPoint(esgPoint point, out esgPolyline Line1, out esgPolyline Line2) {
      var dist = 0.0;
      var distAfter = 0.0;
      // The return value is ignored. If the point is not on a segment, dist stays 0 and the break
      // happens at the start.
      DistanceAlongPath(ref point, out dist, out distAfter);
      // break line at point
      BreakAtDistance(dist, out Line1, out Line2);
    }

    public override void Transform(Matrix2 m) {
      // Copies the points first because the list is cleared and rebuilt through AddPoint. That
      // path also drops consecutive points that become equal after the transform.
      var pts = new List<esgPoint>(Points);
      Points.Clear();
      foreach (var p in pts) {
        p.Transform(m);
        AddPoint(p);
      }
    }

    public override bool ContainsPoint(esgPoint p) {
      return false;
    }

    public override bool HasArea() {
      return false;
    }

    public override esgRectangle BoundingRectangle() {
      if (Points.Count == 0)
        return new esgRectangle();

      double minX = Points.Select(p => p.X).Min();
      double maxX = Points.Select(p => p.X).Max();
      double minY = Points.Select(p => p.Y).Min();
      double maxY = Points.Select(p => p.Y).Max();
      return new esgRectangle(new esgPoint(minX, minY, PointTypes.Vertex), new esgPoint(maxX, maxY, PointTypes.Vertex));
    }

    public esgRectangle BestTryBoundingRectangle() {
      // A polyline with a single distinct point, or none, gets a unit rectangle so callers never
      // divide by a zero size.
      var distinctCount = Points.Distinct().ToList().Count;
      if (distinctCount <= 1)
        return new esgRectangle(0, 0, 1, 1);
      var rect = BoundingRectangle();
      if (rect.Width == 0 && rect.Height == 0)
        return new esgRectangle(0, 0, 1, 1);
      // A flat rectangle takes its nonzero side for the zero side, so the result always has area.
      if (rect.Width == 0)
        rect.Width = rect.Height;
      if (rect.Height == 0)
        rect.Height = rect.Width;
      return rect;
    }

    public void RemoveConsecutiveDuplicatePoints(double tol = 0.0) {
      // Walks backward so that RemoveAt does not shift indexes that are still to be visited. With
      // the default tolerance of 0, only exact repeats are removed.
      for (int i = Points.Count - 1; i > 0; i--)
        if (Points[i].Distance(Points[i - 1]) <= tol) {
          Points.RemoveAt(i);
        }
    }

    /// <summary>
    ///   Given a light source and a vector of no shadow, returns the start and end points of where
    ///   shadow will be
    /// </summary>
    /// <param name="lightPoint">Lgiht source point</param>
    /// <param name="noShadowVector">
    ///   A vector from the this obstacle/polyline towards a direction that is not shadowed. e.g.
    ///   relative to a wall window, this vector may be perpendicular to the wall pointing outside towards the ground.
    /// </param>
    /// <param name="startPoint">Start of shadow area along polyline</param>
    /// <param name="endPoint">End of shadow area along polyline</param>
    /// <returns></returns>
    public virtual bool FindShadowRegion(esgPoint lightPoint, esgPoint noShadowVector, out esgPoint startPoint, out esgPoint endPoint) {
      // get the angle relative to noShadowVector angle
      double baseAngle = noShadowVector.Angle();
      Func<double, double> fixAngle = (a =>
      {
        // Angles are normalised into -180..180 around the no-shadow direction, so min and max give
        // the two outer points on either side. Example: with a base of 350, an angle of 10 becomes
        // 20 rather than -340.
        a -= baseAngle;
        for (; a > 180; a -= 360) { }

        for (; a < -180; a += 360) { }

        return a;
      });

      var signed = from p in Points
                   select new Tuple<esgPoint, double>(p, fixAngle(lightPoint.Angle(p)));
      // get the two outter most points from this polyline
      var start = signed.MinBy(pp => pp.Item2).First();
      var end = signed.MaxBy(pp => pp.Item2).First();

      // also check any tangential points found on arcs in the polyline
      foreach (var arc in Segments.OfType<esgArc3pt>()) {
        esgPoint a, b;
        // Only arcs with two tangent points can widen the shadow range. Each tangent point may
        // replace either extreme.
        if (arc.GetCircle().GetTangentPoints(lightPoint, out a, out b) == 2) {
          var a1 = new Tuple<esgPoint, double>(a, fixAngle(lightPoint.Angle(a)));
          var b1 = new Tuple<esgPoint, double>(b, fixAngle(lightPoint.Angle(b)));
          if (a1.Item2 < start.Item2)
            start = a1;
          if (b1.Item2 < start.Item2)
            start = b1;
          if (a1.Item2 > end.Item2)
            end = a1;
          if (b1.Item2 > end.Item2)
            end = b1;
        }
      }

      startPoint = start.Item1;
      endPoint = end.Item1;

      return true;
    }

    public esgCompositPolyline GetCompositePolyline() {
      var pl = new esgCompositPolyline();
      pl.Points.AddRange(Points.ToArray());
      return pl;
    }

    public static IEnumerable<esgPoint> ClosePointsRemoved(IEnumerable<esgPoint> points, double minDistance = 0.001) {
      var first = true;
      esgPoint prev = default(esgPoint);

      foreach (var p in points) {
        if (first
        || prev.Distance(p) > minDistance
        // edge case, if 2 pt arc, leave alone
        || (prev.PointType != PointTypes.Vertex || p.PointType != PointTypes.Vertex)) {
          yield return p;
          prev = p;
        }

        first = false;
      }
    }

    /// <summary>
    /// the "correct" way
    /// </summary>
    public static IEnumerable<esgPoint> SmallArcsRemoved(IEnumerable<esgPoint> points, double minDistance = 0.001) {
      var pl = new esgCompositPolyline();
      pl.Points.AddRange(points);
      var segments = pl.CompositeSegments;
      var first = true;
      foreach (var seg in segments) {
        if (seg is esgArc3pt arc) {
          // An arc whose ends are no farther apart than minDistance is dropped whole. Only the
          // first segment also emits its start point, so a shared point between segments is
          // written once.
          if (arc.Start.Distance(arc.End) > minDistance) {
            if (first)
              yield return arc.Start;
            yield return arc.CenterArc;
            yield return arc.End;
          }
        } else {
          var line = seg as esgLine;
          if (first)
            yield return line.Start;
          yield return line.End;
        }

        first = false;
      }
    }

    /// <summary>
    /// Removes the closet points from the polyline geometry. If the points are so close such the polyline length is less than default minDistance (to 1 mm) those points will be removed.
    /// </summary>
    /// <param name="minDistance"></param>
    /// <returns></returns>
    public esgPolyline ClosePointsRemoved(double minDistance = 0.001) {
      var polyline_copy = Clone() as esgPolyline;
      polyline_copy.Points.Clear();
      // Short arcs are dropped first, then close consecutive vertices. The close-point pass never
      // drops a point next to a non-vertex point, so the arc markers that are left keep their
      // neighbours.
      polyline_copy.Points.AddRange(ClosePointsRemoved(SmallArcsRemoved(Points, minDistance), minDistance));
      return polyline_copy;
    }

    /// <summary>
    /// Given a numPoints argument, where the whole polyline is cut equally into that many segments,
    /// the mid point of each segment region is found, and is returned as a point on the line.
    /// </summary>
    /// <param name="numPoints"></param>
    /// <param name="offset"></param>
    /// <returns></returns>
    public IEnumerable<esgPoint> SampleNEquidistantPointsOnPolyline(int numPoints, double? offset = null) {
      var L = Length;
      if (L == 0)
        yield break;

      // Each sample gets an equal share of the length, and by default the first sample sits half a
      // share in. Example: length 10 and 4 samples give a share of 2.5, so the samples fall at
      // 1.25, 3.75, 6.25 and 8.75.
      var dr = L / numPoints;
      var totalr = offset ?? (dr / 2.0);

      var segIdx = 0;
      var segr = totalr;

      var lines = Lines();
      for (var i = 0; i < numPoints; i++) {
        var line = lines[segIdx];
        // Skips segments until the running remainder fits, and also skips zero-length segments so
        // the point is never taken on a degenerate line. The walk does not check the segment index
        // against the segment count.
        while (segr > line.Length || line.Length == 0) {
          segr -= line.Length;
          segIdx++;
          line = lines[segIdx];
        }

        var p = line.PointAlongLine(segr);
        yield return p;

        segr += dr;
        totalr += dr;
      }
    }

    public esgPolyline Reversed() {
      var p = Clone() as esgPolyline;
      p.Points.Reverse();
      return p;
    }

    public IEnumerable<esgPoint> PolylineSelfIntersectionPoints() {
      var segs = Segments.Cast<esgLine>().ToList();
      // there are better ways to get all pairwise combinations but this is easy enough
      bool neighbors(int i, int j) => (i + 1) % segs.Count == j || (j + 1) % segs.Count == i;
      return segs.Select((seg, i) => new { seg, i })
           .Pairs(true)
           .Where(pair => !neighbors(pair.Item1.i, pair.Item2.i))
           .SelectMany(pair => pair.Item1.seg.IntersectLineSegements(pair.Item2.seg, out var pt) ? new[] { pt } : Enumerable.Empty<esgPoint>());
    }

    public bool PolylineSelfIntersects() {
      return PolylineSelfIntersectionPoints().Any();
    }

    public virtual void PointsChanged() {
      // points changed... cache it here
      _polyline = new Polyline2D(Points.Select(p => p.ToVPoint2D()).ToImmutableArray());
    }

    public Polyline2D GetPolyline2D() {
      var polyline = new Polyline2D(Points.Select(p => p.ToVPoint2D()).ToImmutableArray());
      return polyline;
    }

    public override ICurve2D GetCurve2D() {
      return GetPolyline2D();
    }

    public esgPolyline ExpandPolyline(double amount) {
      var geom = MathUtils.Geometry.Algorithms.ExpandPoly.OffsetPolyline(GetPolyline2D(), amount);
      var poly = new esgPolyline(geom);
      poly.CopyEsgGraphicClassProperties(this);
      return poly;
    }
  }
}
