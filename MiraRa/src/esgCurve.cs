/*
 * Holds an editable open or closed drawing figure as an ordered PointList. It is drawn through
 * GDI+ as a cardinal spline with a stored Tension, while length, segments, hit testing and
 * measurement treat consecutive points as straight segments. Segment(i) builds an esgLine between
 * points i and i+1 on demand, and PointAlongLine, DistanceAlongPath, OnSegment, Intersect and
 * ClipToLength walk these in order. Handles are 1-based indexes into Points, and the editing
 * methods replace points by index and then call Invalidate. Points and Tension are saved to XML as
 * a semicolon-joined string of each point's XMLString.
 */
using SYTAREX.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

namespace MiraRa
{
    /// <summary>
    /// Every constructor clears CanRayTrace; at least two points are needed for IsValid, Draw or
    /// Segment to produce a line.
    /// </summary>
    public class esgCurve : esgGraphic
    {
        /// <summary>
        /// Ordered vertices; XMLNodeLoad replaces this list with a new object rather than refilling
        /// it, so outside references to the old list no longer track the curve.
        /// </summary>
        public PointList Points = new PointList();
        /// <summary>
        /// Spline tension passed to DrawCurve; defaults to 0.5, is copied by Clone and saved and
        /// loaded with XML, but no length or hit-test calculation uses it.
        /// </summary>
        float Tension = 0.5f;

        #region Constructors

        public esgCurve() { CanRayTrace = false; }
        /// <summary>
        /// A null or empty string leaves Points empty instead of being parsed.
        /// </summary>
        public esgCurve(string PointsString)
        {
            CanRayTrace = false;
            if (!string.IsNullOrEmpty(PointsString))
                Points.PointsString = PointsString;
        }
        public esgCurve(esgPoint StartPoint)
        {
            StartPoint.Validate();
            CanRayTrace = false;
            Points.Add(StartPoint);
        }
        public esgCurve(esgLine StartLine)
        {
            Points.Add(StartLine.Start);
            Points.Add(StartLine.End);
            CanRayTrace = false;
        }
        public esgCurve(Color Color, esgPoint StartPoint) {
            this.Color = Color;
            StartPoint.Validate();
            Points.Add(StartPoint);
            CanRayTrace = false;
        }
        public esgCurve(double X,double Y) {
            Points.Add(new esgPoint(X,Y,PointTypes.Vertex));
            CanRayTrace = false;
        }
        public esgCurve(System.Drawing.Color Color, float Weight, double X, double Y)
        {
            this.Color = Color;
            esgPoint TempPoint = new esgPoint(X,Y,PointTypes.Vertex);
            TempPoint.Validate();
            Points.Add(TempPoint);
            CanRayTrace = false;
        }
        public esgCurve(Color Color, float Weight, esgPoint[] ThePoints) {
            this.Color = Color;
            VerifyPoints(ref ThePoints);
            Points.AddRange(ThePoints);
            CanRayTrace = false;
        }
        /// <summary>
        /// Validates every point, then drops any point equal to the one just added, so
        /// (0,0),(0,0),(1,1) yields two points; only consecutive repeats are removed.
        /// </summary>
        public esgCurve(params esgPoint[] ThePoints) {
            VerifyPoints(ref ThePoints);
            foreach (esgPoint i in ThePoints) {
                if (Points.Length == 0) {
                    Points.Add(i);
                } else {
                    if (i != LastPoint)
                        Points.Add(i);
                }
            }
            CanRayTrace = false;
        }

        #endregion

        #region Copy Methods

        /// <summary>
        /// Bounding and snap points are the raw control points, not points sampled on the drawn
        /// spline.
        /// </summary>
        public override esgPoint[] BoundingPoints() { return Points.ToArray(); }
        public override esgPoint[] SnapPoints() { return Points.ToArray(); }
        /// <summary>
        /// Reports Length, the straight-line path length through the points.
        /// </summary>
        public override string Readout(IFormatReadout Formatter) { return string.Format("{0}", Formatter.FormatDistance( Length)); }

        #endregion

        #region Flippers

        /// <summary>
        /// Mirrors each X about Center.X as 2*Center.X - X, so with Center.X 5 an X of 2 becomes 8;
        /// each point is read, changed and written back by index.
        /// </summary>
        public override void FlipH(esgPoint Center) {
            foreach (int i in Enumerable.Range(0,Points.Count)) {
               esgPoint p = Points[i];
                p.X = Center.X + (Center.X - p.X);
                Points[i] = p;
            }
            Invalidate();
        }

        /// <summary>
        /// Same mirror applied to Y; X values are left as they are.
        /// </summary>
        public override void FlipV(esgPoint Center)
        {
            foreach (int i in Enumerable.Range(0, Points.Count))
            {
                esgPoint p = Points[i];
                p.Y = Center.Y + (Center.Y - p.Y);
                Points[i] = p;
            }
            Invalidate();
        }

        #endregion

		#region Cloners

		/// <summary>
		/// Carries only the points and Color: Tension falls back to 0.5, other base properties are
		/// not copied, and the params constructor drops consecutive duplicate points.
		/// </summary>
		public virtual esgCurve CloneGeometry()
        {
            return new esgCurve(Points.ToArray()) { Color = this.Color };
        }
        /// <summary>
        /// Full copy: base properties through the esgGraphic overload of Copy (the cast keeps
        /// Copy(esgPolyline) from being chosen), then every point, then Tension.
        /// </summary>
        public override esgGraphic Clone()
        {
            esgCurve CloneMe = new esgCurve();
            ((esgGraphic)CloneMe).Copy(this);
            foreach (esgPoint s in Points)
                CloneMe.Points.Add(s);
            CloneMe.Tension = Tension;
            return CloneMe;
        }
        /// <summary>
        /// Adds the source's points after any already present, so on a non-empty curve it
        /// concatenates rather than replaces.
        /// </summary>
        public void Copy(esgPolyline Source)
        {
            base.Copy(Source);
            foreach (esgPoint s in Source.Points)
                Points.Add(s);
        }

        #endregion

        #region Properties

        [System.ComponentModel.Category("Geometry")]
        public esgPoint Start {
            get {
                if (Points.Count>0)
                    return Points[0];
                return new esgPoint(true);
            }
            set {
                Points[0] = value;
            }
        }

        [System.ComponentModel.Category("Geometry")]
        public virtual esgPoint FirstPoint {
			get { return (Points[0]); }
			set { Points[0] = value;}
		}

		[System.ComponentModel.Category("Geometry")]
        public esgPoint LastPoint {
			get { return (Points.LastPoint);}
			set {Points.LastPoint = value;}
		}

		[System.ComponentModel.Category("Geometry")]
        public bool Closed {
			get { return (FirstPoint == LastPoint); } 
		}

		[Category("Geometry")]
		public int NumSegments { get { return Points.Count - 1; } }

        [System.ComponentModel.Category("Geometry")]
        public double Length {
			get {
                double total = 0;
                for (int i = 1; i < Points.Count; i++)
                    total += Math.Sqrt(Math.Pow(Points[i].X - Points[i - 1].X, 2) + Math.Pow(Points[i].Y - Points[i - 1].Y, 2));
				return total;
			}
		}

		[System.ComponentModel.Category("Geometry")]
        public double Height {
			get	{ return Math.Abs(FirstPoint.Y - LastPoint.Y); }
		}

		[System.ComponentModel.Category("Geometry")]
        public double Width	{
			get	{ return Math.Abs(FirstPoint.X - LastPoint.X); }
		}

        /// <summary>
        /// Lazily yields Segment(0) through Segment(NumSegments-1) on each enumeration; with fewer
        /// than two points nothing is yielded.
        /// </summary>
        public IEnumerable<esgGraphic> Segments {
			get {
				for (int i = 0; i < NumSegments; ++i)
					yield return Segment(i);
			}
		}
        public override string GeometryTypeName { get { return "Curve"; } }
        public override Bitmap GeometryGlyph {
			get { return Properties.Resources.GeometryPolyline; }
		}

		#endregion

		#region Publics
		/// <summary>
		/// Takes the points' bounding region and computes a shift along one axis only: Top, Middle
		/// and Bottom set MoveY, while Left, Center and Right set MoveX. For Top with
		/// ReferencePoint.Y 10 and a bounds Top of 4, the shift is (0, 6).
		/// </summary>
		public override void Align(esgPoint ReferencePoint, AlignmentModes Mode)
		{
			esgRegion PolyBounds = new esgRegion(Points);
			double MoveX=0,MoveY=0;
			if (Mode == AlignmentModes.Top) {
				MoveY = ReferencePoint.Y - PolyBounds.Top;
			} else if (Mode == AlignmentModes.Middle) {
				MoveY = ReferencePoint.Y - PolyBounds.Center.Y;
			} else if (Mode == AlignmentModes.Bottom) {
				MoveY = ReferencePoint.Y - PolyBounds.Bottom;
			} else if (Mode == AlignmentModes.Left) {
                MoveX = ReferencePoint.X - PolyBounds.Left;
			} else if (Mode == AlignmentModes.Center) {
                MoveX = ReferencePoint.X - PolyBounds.Center.X;
			} else if (Mode == AlignmentModes.Right) {
                MoveX = ReferencePoint.X - PolyBounds.Right;
			}
			foreach (esgPoint p in Points)
				p.Move(MoveX, MoveY);
			Move(MoveX,MoveY);
        }
		public esgLine FirstSegment() { return Segment(0); }
		/// <summary>
		/// With fewer than two points the index is negative, but Segment returns null before
		/// indexing.
		/// </summary>
		public esgLine LastSegment() { return Segment( NumSegments-1); }
		/// <summary>
		/// Converts the points to view coordinates and draws only when there are at least two. The
		/// highlight stroke goes first, with GDI+'s default tension, so the styled stroke with
		/// Tension is painted over it.
		/// </summary>
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			PointF[] p = Surface.TransWorldToView(Points);
			if (p.Length > 1)
			{
				if (_Hilighted)
					dc.DrawCurve(HilightPen, p);
				dc.DrawCurve(GetDrawLineStyle(Surface), p, Tension);
			}
		}
		public override int HandleCount { get { return Points.Count;} }
		/// <summary>
		/// Builds the hit-test region from straight lines between the view-space points, widened by
		/// AreaPen, not from the spline. Any exception from adding or widening is caught, and the
		/// region is then built from the path as it stands.
		/// </summary>
		protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			AreaPath = new GraphicsPath();
			PointF[] p = new PointF[Points.Count];
			for (int i = 0; i < Points.Count; i++)
				p[i] = Surface.TransWorldToView(Points[i]);
			try	{
				AreaPath.AddLines(p);
				AreaPath.Widen(AreaPen);
			} catch { }
			AreaRegion = new Region(AreaPath);
		}
		/// <summary>
		/// Handle numbers are 1-based, so handle 1 is Points[0] and HandleCount equals
		/// Points.Count.
		/// </summary>
		public override esgPoint GetHandle(int handleNumber, double Scale) { return Points[handleNumber-1];	}
		public override Cursor GetHandleCursor(int handleNumber) { return Cursors.SizeAll; }
        /// <summary>
        /// Handle 1 uses the next point, Points[1]; any other handle in range uses its previous
        /// point, so handle 3 uses Points[1]; handles past Count give EmptyPoint.
        /// </summary>
        public override esgPoint OrthoRefPoint(int Handle) {
            if (Handle == 1) {
                return Points[1];
            } else if (Handle > Points.Count) {
                return esgPoint.EmptyPoint;
            } else {
                return Points[Handle - 2];
            }
		}
        /// <summary>
        /// The new position keeps the existing point's PointType, so dragging an arc handle does
        /// not turn it into a vertex.
        /// </summary>
        public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber) {
            point.PointType = Points[handleNumber-1].PointType;
            Points[handleNumber-1] = point;
            Invalidate();
        }
        /// <summary>
        /// Arc is refused for the first and last handles (outside 2..Count-1) because an arc point
        /// is paired with a neighbour on each side. On four points, setting handle 2 to Arc marks
        /// Points[1] as Arc and forces Points[0] and Points[2] to Vertex; CleanArcPoints then
        /// repositions the arc points.
        /// </summary>
        public void SetHandleType(PointTypes PointType, int handleNumber) {
            if ( PointType == PointTypes.Arc) {
                if (handleNumber <= 1) { return; }
                if (handleNumber >= Points.Count) { return; }
            }
            esgPoint TempPoint = Points[handleNumber-1];
            TempPoint.PointType = PointType;
            Points[handleNumber-1] = TempPoint;
            if (PointType == PointTypes.Arc) {
                TempPoint = Points[handleNumber-2];
                TempPoint.PointType = PointTypes.Vertex;
                Points[handleNumber-2] = TempPoint;
                TempPoint = Points[handleNumber];
                TempPoint.PointType = PointTypes.Vertex;
                Points[handleNumber] = TempPoint;
            }
            CleanArcPoints();
            Invalidate();
        }
        /// <summary>
        /// For each arc point from index 1 onward, builds a three-point arc from the previous
        /// point, the next point and the arc point itself, and replaces the arc point with that
        /// arc's second handle.
        /// </summary>
        public void CleanArcPoints() {
            int i;
            for (i = 1; i < Points.Count; i++) {
                if (Points[i].PointType == PointTypes.Arc) {
                    esgArc3pt Temp = new esgArc3pt(Points[i-1], Points[i+1], Points[i]);
                    Points[i] = Temp.GetHandle(2);
                }
            }
        }

        #endregion

        #region Xml

        /// <summary>
        /// Writes the base attributes, then Points as PointsString and Tension; XMLNodeLoad reads
        /// both back in the same form.
        /// </summary>
        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("Points",PointsString);
            Node.AddAttribute("Tension",Tension);
        }
        /// <summary>
        /// Joins each point's XMLString with ';', so three points give A;B;C; XMLNodeLoad splits on
        /// the same character.
        /// </summary>
        public string PointsString
        {
            get 
            {
                StringBuilder Bob = new StringBuilder();
                int i;
                for (i = 0; i <= Points.Count-1; i++)
                {
                    if (i > 0)
                        Bob.Append(';');
                    Bob.Append(Points[i].XMLString);
                }
                return Bob.ToString(); 
            }
        }
        /// <summary>
        /// Same walk, but joins each SVGString with single spaces.
        /// </summary>
        public string PointsStringSVG
        {
            get
            {
                StringBuilder Bob = new StringBuilder();
                int i;
                for (i = 0; i <= Points.Count - 1; i++)
                {
                    if (i > 0)
                        Bob.Append(' ');
                    Bob.Append(Points[i].SVGString);
                }
                return Bob.ToString();
            }
        }
        /// <summary>
        /// Each SVGString joined with ';' instead of spaces.
        /// </summary>
        public string PointsStringSimple
        {
            get
            {
                StringBuilder Bob = new StringBuilder();
                int i;
                for (i = 0; i <= Points.Count - 1; i++)
                {
                    if (i > 0)
                        Bob.Append(';');
                    Bob.Append(Points[i].SVGString);
                }
                return Bob.ToString();
            }
        }
        
        /// <summary>
        /// Splits the Points attribute on ';', parses each part into a new esgPoint through its
        /// XMLString setter, and adds the results to a fresh list; a missing Tension attribute
        /// falls back to 0.5.
        /// </summary>
        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            string[] TempArray = Node.GetAttribute("Points").Split(';');
            Tension = Node.GetAttributeFloat("Tension", 0.5f);
            Points = new PointList();
            foreach (string thePoint in TempArray) {
                esgPoint TempPoint = new esgPoint();
                TempPoint.XMLString = thePoint;
                Points.Add(TempPoint);
            }
        }
        #endregion

        #region Management of Points
        
        /// <summary>
        /// Skips a point equal to the current last point, so repeated input at one spot adds
        /// nothing; on an empty curve the point is always added.
        /// </summary>
        public void AddPoint(esgPoint ThePoint)
		{
			if (Points.Count > 0 && LastPoint == ThePoint) return;
			ThePoint.Validate();
			Points.Add(ThePoint);
		}
		/// <summary>
		/// Passing Force as true adds the point even when it repeats the last one.
		/// </summary>
		public void AddPoint(esgPoint ThePoint, bool Force)
		{
			if (Points.Count > 0 && LastPoint == ThePoint && !Force) return;
			ThePoint.Validate();
			Points.Add(ThePoint);
		}
        /// <summary>
        /// Adds without the repeat check that the esgPoint overloads apply.
        /// </summary>
        public void AddPoint(double X, double Y) {
            esgPoint p = new esgPoint(X, Y, PointTypes.Vertex);
            p.Validate();
            Points.Add(p);
        }

        /// <summary>
        /// With one point, projects from it using Angle as an absolute direction. Otherwise it
        /// projects from the end of the last segment at that segment's angle plus Angle, so a
        /// segment angle of 90 and an Angle of 30 give 120. Only the first branch passes through
        /// AddPoint's repeat check.
        /// </summary>
        public void AddRelativePoint(double Distance, float Angle) {
            if (Points.Count == 1) {
                AddPoint(Points[0].Project(Distance, Angle, PointTypes.Vertex));
            } else {
                esgLine TempSeg = LastSegment();
                Points.Add(TempSeg.End.Project(Distance, TempSeg.Angle + Angle, PointTypes.Vertex));
            }
        }
        /// <summary>
        /// The Append overloads add raw points with no Validate and no repeat check; the line
        /// overload adds both ends.
        /// </summary>
        public void Append(esgPoint Point)
        {
            Points.Add(Point);
        }
        public void Append(double X, double Y)
        {
            Points.Add(new esgPoint(X, Y, PointTypes.Vertex));
        }
        public void Append(esgLine Line)
        {
            Points.Add(Line.Start);
            Points.Add(Line.End);
        }
        
        #endregion

        #region Line

        /// <summary>
        /// Returns null for fewer than two points; any Index at or past the last segment is clamped
        /// to the last one, so Segment(10) on three points spans Points[1] to Points[2].
        /// </summary>
        public esgLine Segment(int Index) {
            if (Points.Count < 2) { return null; }
            if (Index >= Points.Count-1) { return LastSegment(); }
            return new esgLine(Points[Index],Points[Index+1],GeometryCategories.None);
        }
        
        #endregion

        #region Misc Modifiers

        /// <summary>
        /// Shifts each point by the deltas, writes it back by index and invalidates.
        /// </summary>
        public override void Move(double deltaX, double deltaY, RenderSurface surface = null) {
            for (int i = 0; i < Points.Count; i++) {
                esgPoint p = Points[i];
                p.X += deltaX;
                p.Y += deltaY;
                Points[i]=p;
            }
            Invalidate();
        }
        /// <summary>
        /// Keeps each point's distance from Center and its PointType, and adds Angle to its polar
        /// angle around Center.
        /// </summary>
        public void Rotate(esgPoint Center, float Angle) {
            foreach (int i in Enumerable.Range(0, Points.Count)) {
                esgPoint p = Points[i];
                p = Center.Project(Center.Distance(p), Center.Angle(p) + Angle, p.PointType);
                Points[i] = p;
            }
            Invalidate();
        }
        public esgPoint PointAlongLine(double Distance) {
            esgLine SegmentWithPoint;
            return PointAlongLine(Distance, false, out SegmentWithPoint);
        }
        /// <summary>
        /// Subtracts whole segment lengths in order until the remaining distance fits, then returns
        /// the point that far along that segment. With lengths 3 and 4 and a Distance of 5, 3 is
        /// subtracted and the point lies 2 along segment 1. IgnoreFirstSegment starts at segment 1
        /// and shortens the allowed total; a Distance beyond the total gives EmptyPoint and a
        /// default line.
        /// </summary>
        public esgPoint PointAlongLine(double Distance, bool IgnoreFirstSegment, out esgLine SegmentWithPoint) {
            double TotalLength = Length;
            if (IgnoreFirstSegment)
                TotalLength -= Segment(0).Length;
            if (Distance <= TotalLength ) {
                int i = 0;
                if (IgnoreFirstSegment)
                    i++;
                while (Distance > Segment(i).Length) {
                    Distance-= Segment(i).Length;
                    i++;
                }
                SegmentWithPoint = Segment(i);
                return Segment(i).PointAlongLine(Distance);
            } else {
                SegmentWithPoint = new esgLine();
                return esgPoint.EmptyPoint;
            }
        }

        /// <summary>
        /// Copies points into a new esgPolyline until its length reaches ClipLength, then pulls the
        /// last point back along the last segment by the overshoot. For (0,0),(3,0),(3,4) and a
        /// ClipLength of 5, the copy reaches 7 with an overshoot of 2, so the end moves to 2 along
        /// the 4-long segment from (3,0). A negative length returns null.
        /// </summary>
        public esgPolyline ClipToLength(double ClipLength) {
            if (ClipLength < 0) { return null; }
            esgPolyline polyClip;
            polyClip = new esgPolyline(Points[0]);
            for (int i = 1; ((polyClip.Length < ClipLength) && (i < Points.Count)); i++) {
                polyClip.AddPoint(Points[i]); }
            if (polyClip.Length > ClipLength) {
                double Extra = polyClip.Length - ClipLength;
                esgLine LastSeg = polyClip.LastSegment();
                polyClip.Points[polyClip.Points.Count-1] = esgMath.OffsetDistanceDegrees(LastSeg.Start, LastSeg.Length - Extra, LastSeg.Angle);
            }
            return polyClip;
        }
        /// <summary>
        /// Appends a copy of the first point only when the last point differs, so calling it on a
        /// closed curve changes nothing.
        /// </summary>
        public void ClosePolygon() {
            if (Points[0] != LastPoint)
				AddPoint(Points[0]);
        }
        #endregion

        #region Curve
        /// <summary>
        /// A segment needs at least two points.
        /// </summary>
        public override bool IsValid()
        {
            return Points.Count > 1;
        }
        /// <summary>
        /// Scales coordinates about the origin (0,0), unlike the overload that takes a reference
        /// point.
        /// </summary>
        public void Scale(double X, double Y) {
            for (int i = 0; i < Points.Count; i++) {
                esgPoint TempPoint = Points[i];
                TempPoint.X = TempPoint.X * X;
                TempPoint.Y = TempPoint.Y * Y;
                Points[i] = TempPoint;
            }
        }
        /// <summary>
        /// Clockwise subtracts Degrees from each point's angle around RefPoint and the other
        /// direction adds it; FixAngle normalises the angle before the point is projected at its
        /// old distance.
        /// </summary>
        public override void Rotate(esgPoint RefPoint, double Degrees, MathUtils.ArcDirections Direction) {
            int i;
            for (i = 0; i < Points.Count; i++) {
                if (Direction == MathUtils.ArcDirections.Clockwise) {
                    Points[i] = RefPoint.Project(
                       RefPoint.Distance(Points[i]),
                       MathUtils.Angles.FixAngle(RefPoint.Angle(Points[i]) - Degrees),
                       Points[i].PointType);
                } else {
                    Points[i] = RefPoint.Project(
                       RefPoint.Distance(Points[i]),
                       MathUtils.Angles.FixAngle(RefPoint.Angle(Points[i]) + Degrees),
                       Points[i].PointType);
                }
            }
        }
        /// <summary>
        /// Delegates to each point's own Scale about RefPoint and writes each result back by index.
        /// </summary>
        public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY) {
            for (int i = 0; i < Points.Count; i++) {
                esgPoint TempPoint = Points[i];
                TempPoint.Scale(RefPoint, ScaleX, ScaleY);
                Points[i] = TempPoint;
            }
        }
        /// <summary>
        /// Tests the segments in order with a tolerance of 0.1 and stops at the first that accepts
        /// the point; the point goes by ref to each segment test.
        /// </summary>
        public bool OnLine(ref esgPoint ThePoint)
        {
            int i;
            for (i = 0; i < NumSegments; i++)
            {
                if (Segment(i).OnLine(ref ThePoint, 0.1f)) { return true; }
            }
            return false;
        }
        /// <summary>
        /// Same walk, using each segment's OnSegment test.
        /// </summary>
        public bool OnSegment(ref esgPoint ThePoint)
        {
            int i;
            for (i=0; i<NumSegments; i++)
                if (Segment(i).OnSegment(ref ThePoint, 0.1f))
                    return true;
            return false;
        }
        /// <summary>
        /// Same walk, using OnSegmentExclusive.
        /// </summary>
        public bool OnSegmentExclusive(ref esgPoint ThePoint) {
            for (int i = 0; i < NumSegments; i++) {
                if (Segment(i).OnSegmentExclusive(ref ThePoint, 0.1f)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// For each segment in order, finds its intersection with TheLine and accepts it only if
        /// the point lies within 0.1 on both this segment and TheLine. The first such segment wins
        /// and its index is returned; with no hit the point is EmptyPoint and the index is -1.
        /// </summary>
        public bool Intersect(ref esgLine TheLine, out esgPoint ThePoint, out int SegmentNum) {
            for (int i = 0; i < NumSegments; i++) {
                esgLine TempLine = Segment(i);
                if (TempLine.Intersect(TheLine, out ThePoint, false)) {
                    bool POnPolySegment = TempLine.OnSegment(ref ThePoint, 0.1f);
                    bool POnLine = TheLine.OnSegment(ref ThePoint, 0.1f);
                    if (POnPolySegment && POnLine) {
                        SegmentNum = i;
                        return true;
                    }
                }
            }
            ThePoint = esgPoint.EmptyPoint;
            SegmentNum = -1;
            return false;
        }

        /// <summary>
        /// Builds a new esgPolyline with the points in reverse order; every point becomes a Vertex,
        /// so arc markers are lost, and color and other properties are not copied.
        /// </summary>
        public esgPolyline Invert() {
            esgPolyline TempPoly = new esgPolyline();
            int i;
            for (i = Points.Count - 1; i >= 0; i--) {
                TempPoly.Points.Add(new esgPoint(Points[i].X, Points[i].Y, PointTypes.Vertex));
            }
            return TempPoly;
        }

        /// <summary>
        /// Formats as {x,y  x,y} with two spaces between points, using default number formatting.
        /// </summary>
        public override string ToString() {
            StringBuilder TempString = new StringBuilder("{");
            for (int i = 0; i < Points.Count; i++) {
                if (i > 0)
                    TempString.Append("  ");
                TempString.Append(Points[i].X.ToString() + "," + Points[i].Y.ToString());
            }
            TempString.Append("}");
            return TempString.ToString();
        }
        /// <summary>
        /// While the curve is in edit, points within ExcludeBuffer of PointRef are skipped, which
        /// excludes a point sitting at PointRef; every other point updates the running tolerances
        /// and alignment values through AlignHelper.
        /// </summary>
        public void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign) {
            foreach (esgPoint p in Points) {
                if (InEdit && p.Distance(PointRef) <= ExcludeBuffer)
                    continue;
                p.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
            }
        }
        public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, bool ignoreFirstSegment = false) {
            esgLine TempSeg = new esgLine();
            return DistanceAlongPath(ref ThePoint, out TheDistance, out TempSeg, ignoreFirstSegment);
        }
        /// <summary>
        /// Returns false when no segment holds the point. Otherwise it adds the full lengths of the
        /// segments before the containing one, plus the distance from that segment's start; lengths
        /// 3 and 4 with the point 1 into segment 1 give 4. TheSegment is set to the containing
        /// segment.
        /// </summary>
        public bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, out esgLine TheSegment, bool ignoreFirstSegment = false){
            TheDistance = 0;
            TheSegment = null;
            if (!this.OnSegment(ref ThePoint))
                return false;
            int i = 0;
            if (ignoreFirstSegment)
                i++;
            while( i<NumSegments){
                if (Segment(i).OnSegment( ref ThePoint, 0.1f)){
                    TheDistance += Segment(i).Start.Distance(ThePoint);
                    break;
                }
                else
                {
                    TheDistance += Segment(i).Length;
                    i++;
                }
            }
            TheSegment = Segment(i);
            return true;
        }
		/// <summary>
		/// Validates each element in place through the array.
		/// </summary>
		protected void VerifyPoints(ref esgPoint[] ThePoints) {
			for (int i = 0; i < ThePoints.Length; i++)
				ThePoints[i].Validate();
		}
		#endregion

		/// <summary>
		/// A duplicate only when the other graphic is an esgCurve with the same count and equal
		/// points in the same order; a reversed copy does not match, and Tension and style are not
		/// compared.
		/// </summary>
		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			if (Compare is esgCurve == false)
				return false;
			esgCurve test = (esgCurve)Compare;
			if (test.Points.Count != Points.Count)
				return false;
			for (int i = 0; i < Points.Count; ++i)
			{
				if (Points[i] != test.Points[i])
					return false;
			}
			return true;
		}
    }//End Class
}
