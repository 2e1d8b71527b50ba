/*
 * Models a 2D polyline whose point list mixes straight runs with three-point arcs: a point typed
 * Arc holds an arc's CenterArc, the point after it ends that arc, and other points end straight
 * segments. CompositeSegments and GetCompositeSegmentsWithStartIndex decode that list into esgLine
 * and esgArc3pt objects, and most measuring, intersecting, splitting and export methods work on
 * those decoded segments, not on the raw points. Drawing builds GDI+ paths from the same encoding,
 * in view coordinates through ConstructPath and in world coordinates through GetGraphicsPath. Move
 * and MoveHandleTo edit Points in place and then call Invalidate.
 */
using MathUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Drawing;
using MoreLinq;
using SYTAREX.Services;
using System.Xml;
using MiraRa.Properties;
using System.Xml.Linq;
using devDept.Geometry;
using System.Collections.Immutable;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;

namespace MiraRa
{
	/// <summary>
	/// Composite polyline stored as one flat point list, where an Arc-typed point plus the point
	/// after it form one arc segment that starts at the point before.
	/// </summary>
	public class esgCompositPolyline : esgPolyline, IDXF
	{
		#region Constructors

		/// <summary>
		/// Each constructor except the CompositePolyline2D one sets CanRayTrace to true.
		/// </summary>
		public esgCompositPolyline()
		{
			CanRayTrace = true;
		}

		public esgCompositPolyline(esgPoint StartPoint)
		{
			StartPoint.Validate();
			CanRayTrace = true;

			Points.Add(StartPoint);
		}

		/// <summary>
		/// Takes the line's two end points as they are, without calling Validate on them.
		/// </summary>
		public esgCompositPolyline(esgLine StartLine)
		{
			Points.Add(StartLine.Start);
			Points.Add(StartLine.End);

			CanRayTrace = true;
		}

		public esgCompositPolyline(System.Drawing.Color Color, float Weight, esgPoint StartPoint)
		{
			this.Color = Color;
			this.Weight = Weight;
			StartPoint.Validate();

			Points.Add(StartPoint);

			CanRayTrace = true;
		}

		public esgCompositPolyline(Double X, Double Y)
		{
			Points.Add(new esgPoint(X, Y, PointTypes.Vertex));

			CanRayTrace = true;
		}

		public esgCompositPolyline(System.Drawing.Color Color, float Weight, Double X, Double Y)
		{
			this.Color = Color;
			this.Weight = Weight;
			var p = new esgPoint(X, Y, PointTypes.Vertex);
			p.Validate();
			Points.Add(p);

			CanRayTrace = true;
		}

		/// <summary>
		/// VerifyPoints gets the array by ref, so the points stored are whatever array it leaves in
		/// ThePoints.
		/// </summary>
		public esgCompositPolyline(System.Drawing.Color Color, float Weight, esgPoint[] ThePoints)
		{
			this.Color = Color;
			this.Weight = Weight;
			VerifyPoints(ref ThePoints);
			Points.AddRange(ThePoints);

			CanRayTrace = true;
		}

		public esgCompositPolyline(esgPoint[] ThePoints)
		{
			VerifyPoints(ref ThePoints);
			Points.AddRange(ThePoints);

			CanRayTrace = true;
		}

		/// <summary>
		/// Copies each point, arc flags included, through ToEsgPoint; this is the only constructor
		/// that leaves CanRayTrace unset.
		/// </summary>
		public esgCompositPolyline(CompositePolyline2D polyline)
		{
			Points.AddRange(polyline.Points.Select(x => x.ToEsgPoint()));
		}

		#endregion //Constructors

		#region esgGraphic Overrides

		public override string GeometryTypeName
		{
			get { return "CompositPolyline"; }
		}

		public override Bitmap GeometryGlyph
		{
			get { return Resources.ToolDrawCompositPolyline; }
		}

		/// <summary>
		/// Counts Vertex points minus one, so arc CenterArc points add nothing; e.g. Vertex, Arc,
		/// Vertex, Vertex gives 3 - 1 = 2 segments (one arc, one line), and an empty list gives -1.
		/// </summary>
		public int NumSegments
		{
			get
			{
				int ct = -1;
				
				foreach (esgPoint P in Points)
					if (P.PointType == PointTypes.Vertex)
						ct++;

				return ct;
			}
		}
		
		/// <summary>
		/// Sums segment lengths from CompositeSegments; arcs are tested before lines so an arc is
		/// measured along its curve, not by its chord.
		/// </summary>
		public double Length
		{
			get
			{
				double len = 0;

				foreach (esgGraphic line in CompositeSegments)
				{
					if (line is esgArc3pt)
					{
						esgArc3pt arc = (esgArc3pt)line;
						len += arc.ArcLength;
					}
					else if (line is esgLine)
					{
						esgLine cord = (esgLine)line;
						len += cord.Length;
					}
				}

				return len;
			}
		}

		/// <summary>
		/// The highlight pen is drawn first, so the normal line style is painted on top of it.
		/// </summary>
		public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
		{
			GraphicsPath path = ConstructPath(Surface);
			if (_Hilighted) { dc.DrawPath(HilightPen, path); }
			dc.DrawPath(GetDrawLineStyle(Surface), path);
		}

		/// <summary>
		/// Builds the outline in view coordinates; an Arc point in last position makes Points[i +
		/// 1] throw, and the catch then returns the path built up to that point.
		/// </summary>
		protected internal virtual GraphicsPath ConstructPath(RenderSurface Surface)
		{
			var path = new GraphicsPath();

			if (Points.Count <= 0)
				return path;

			esgPoint lastPt = Points[0];
			path.StartFigure();
			try
			{
				for (int i = 1; i < Points.Count; i++)
				{
					if (Points[i].PointType == PointTypes.Vertex)
						path.AddLine(Surface.TransWorldToView(lastPt), Surface.TransWorldToView(Points[i]));
					else if (Points[i].PointType == PointTypes.Arc)
					{
						// Arc is built from the previous point as start, the following point as
						// end and the Arc-typed point as its CenterArc.
						esgArc3pt.AddArcToAreaPath(Surface, path, new esgArc3pt(lastPt, Points[i + 1], Points[i]));
						i++;// 0n Arcs, skip the center and end point. They are gathered in AddArc above.
					}
					else
						path.AddLine(Surface.TransWorldToView(lastPt), Surface.TransWorldToView(Points[i]));
					// After an arc the index already points at the arc end, so the next segment
					// starts from there.
					lastPt = Points[i];
				}
			}
			catch { }
			return path;
		}

		public override esgGraphic Clone()
		{
			var p = new esgCompositPolyline();
			p.Copy(this);
			return p;
		}

		public void Copy(esgCompositPolyline Source)
		{
			base.Copy(Source);
		}

		/// <summary>
		/// Widening the outline by AreaPen gives a band around the curve that the region uses for
		/// hit testing; if Widen throws, the unwidened outline is used.
		/// </summary>
		protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			AreaPath = ConstructPath(Surface);
			try { AreaPath.Widen(esgGraphic.AreaPen); }
			catch { }
			AreaRegion = new Region(AreaPath); // { set; get; } &thus must be re-generated each time graphics redraws in order to stay up todate (eg zoom)
		}

		/// <summary>
		/// Handle numbers start at 1, so handle n edits Points[n - 1]; the Arc type is kept so
		/// dragging a CenterArc point does not turn the arc into two lines.
		/// </summary>
		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			//take account for arc handle, to maintain arc nature
			if (Points[handleNumber - 1].PointType == PointTypes.Arc)
				point.PointType = PointTypes.Arc;
			Points[handleNumber - 1] = point;
			// Runs after the replacement so CleanArcPoints sees the new point.
			CleanArcPoints();//arc deletion

			Invalidate();
		}

		public override int HandleCount
		{
			get { return Points.Count; }
		}
		#endregion //esgGraphic Overrides

		#region Public Functions

		#region Functions for curves

		public void AddPoint(esgPoint ThePoint, PointTypes PointType)
		{
			ThePoint.PointType = PointType;
			AddPoint(ThePoint);
		}

		/// <summary>
		/// Force is passed on to the base AddPoint, which decides how it is used.
		/// </summary>
		public void AddPoint(esgPoint ThePoint, PointTypes PointType, bool Force = true)
		{
			ThePoint.PointType = PointType;
			base.AddPoint(ThePoint, Force);
		}

		public void AddPoint(double X, double Y, PointTypes PointType = PointTypes.Vertex)
		{
			AddPoint(new esgPoint(X, Y, PointType));
		}

		/// <summary>
		/// Same decoding as CompositeSegments, but each segment is paired with the index of its
		/// start point; e.g. Vertex0, Arc1, Vertex2, Vertex3 gives (arc, 0) and (line, 2).
		/// </summary>
		public virtual List<ValueTuple<esgGraphic, int>> GetCompositeSegmentsWithStartIndex()
		{
			var segs = new List<ValueTuple<esgGraphic, int>>();

			for (int i = 0; i < Points.Count - 1; i++)
			{
				if (Points[i + 1].PointType == PointTypes.Arc)
				{
					// An Arc point with no end point after it produces no segment, but its index
					// is still skipped.
					if (Points.Length > i + 2)
						segs.Add(new ValueTuple<esgGraphic, int>(new esgArc3pt(Points[i], Points[i + 2], Points[i + 1]), i)); // store start index
					i += 1;
				}
				else
				{
					segs.Add(new ValueTuple<esgGraphic, int>(new esgLine(Points[i], Points[i + 1], GeometryCategories.None), i));
				}
			}

			return segs;
		}

		/// <summary>
		/// Builds new segment objects on every read, so callers that use it several times should
		/// keep the list; an Arc point with no following point is dropped.
		/// </summary>
		public virtual List<esgGraphic> CompositeSegments
		{
			get
			{
				List<esgGraphic> segs = new List<esgGraphic>();

				for (int i = 0; i < Points.Count - 1; i++)
				{
					if (Points[i + 1].PointType == PointTypes.Arc)
					{
						if (Points.Length > i + 2)
							segs.Add(new esgArc3pt(Points[i], Points[i + 2], Points[i + 1]));
						i += 1;
					}
					else
					{
						segs.Add(new esgLine(Points[i], Points[i + 1], GeometryCategories.None));
					}
				}

				return segs;
			}
		}

		/// <summary>
		/// Each point is changed and then written back into the list by index.
		/// </summary>
		public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
		{
			for (int i = 0; i < Points.Count; i++)
			{
				esgPoint p = Points[i];
				p.X += deltaX;
				p.Y += deltaY;
				Points[i] = p;
			}
			Invalidate();
		}


		/// <summary>
		/// Find the point Distance from the beginning
		/// </summary>
		/// <param name="Distance"></param>
		/// <param name="SegmentWithPoint"></param>
		/// <param name="SegmentIndex"></param>
		/// <returns></returns>
		public override esgPoint PointAlongLine(double Distance, bool IgnoreFirstSegment, out esgLine SegmentWithPoint, out int SegmentIndex)
		{
			// Outputs default to -1 and null so callers can tell when no segment holds the point.
			SegmentIndex = -1;
			SegmentWithPoint = null;
			// Distance is walked segment by segment; e.g. with lengths 3 and 4 and Distance 5, the
			// first segment leaves 2, SegmentIndex becomes 1, and the point is 2 units along the
			// second segment.
			if (Distance <= Length)
			{
				// find which segment
				SegmentIndex = IgnoreFirstSegment ? 1 : 0;
				// When the first segment is skipped, SegmentIndex starts at 1 so it still matches
				// indexes in CompositeSegments.
				foreach (var segment in CompositeSegments.Skip(IgnoreFirstSegment ? 1 : 0))
				{
					SegmentWithPoint = segment as esgLine;
					double len = 0;
					if (segment is esgArc3pt)
					{
						esgArc3pt arc = (esgArc3pt)segment;
						len = arc.ArcLength;
					}
					else if (segment is esgLine)
					{
						esgLine cord = (esgLine)segment;
						len = cord.Length;
					}
					if (Distance <= len)
						break;
					else
					{	// move to the next segment
						Distance -= len;
						SegmentIndex += 1;
					}
				}

				// Null means no segment was visited, which happens when the list is empty or only
				// the skipped first segment exists.
				if (SegmentWithPoint == null)
				{
					SegmentIndex = -1;
					return new esgPoint(true);
				}

				if (SegmentWithPoint is esgArc3pt)
					return ((esgArc3pt)SegmentWithPoint).PointAlongArc(Distance);
				else
					return SegmentWithPoint.PointAlongLine(Distance);
			}

			// A distance past Length gets the same point esgPoint(true) builds for the no-segment
			// case.
			return new esgPoint(true);
		}
		#endregion //Functions for curves

		public virtual void BreakAtDistance(double Distance, out esgCompositPolyline Line1, out esgCompositPolyline Line2)
		{
			InternalBreakAtDistance(Distance, out Line1, out Line2);
		}

		/// <summary>
		/// Line1 runs from the start to the break and Line2 from the break to the end; each full
		/// segment before the break adds only its remaining points to Line1, since its start is
		/// already the previous end.
		/// </summary>
		private void InternalBreakAtDistance(double Distance, out esgCompositPolyline Line1, out esgCompositPolyline Line2)
		{
			// A break at or past the end gives a clone and a null Line2, which SubPolyline and
			// SplitPolyline test for.
			if (Distance >= Length)
			{	// split beyond entire line length...return as is
				Line1 = (esgCompositPolyline)Clone();
				Line2 = null;
				return;
			}

			Line1 = new esgCompositPolyline(Points[0]);

			List<esgGraphic> segments = this.CompositeSegments;
			int i = 0;
			esgGraphic segment = null;
			for (i = 0; i < segments.Count(); i++)
			{
				segment = segments[i];
				double len = 0;
				var points = new List<esgPoint>();
				if (segment is esgArc3pt)
				{
					esgArc3pt arc = (esgArc3pt)segment;
					len = arc.ArcLength;
					points.Add(arc.CenterArc);
					points.Add(arc.EndPoint);
				}
				else if (segment is esgLine)
				{
					esgLine cord = (esgLine)segment;
					len = cord.Length;
					points.Add(cord.EndPoint);
				}
				// The segment that holds the break point stops the loop with Distance now measured
				// from that segment's start; e.g. lengths 3 and 4 with Distance 5 stops on the
				// second segment with Distance 2.
				if (Distance <= len)
					break;

				// Full Segment so add to first
				Distance -= len;

				Line1.Points.AddRange(points);
			}

			Line2 = new esgCompositPolyline();

			// An arc is split in two, so Line1 ends with the first half's CenterArc and end, and
			// Line2 starts with the whole second half.
			if (segment is esgArc3pt)
			{
				esgArc3pt arc1, arc2;
				((esgArc3pt)segment).BreakAtDistance(Distance, out arc1, out arc2);

				Line1.AddPoint(arc1.CenterArc);
				Line1.AddPoint(arc1.End);

				Line2.AddPoint(arc2.Start);
				Line2.AddPoint(arc2.CenterArc);
				Line2.AddPoint(arc2.End);
			}
			else if (segment is esgLine)
			{
				// A line is cut at one point, which ends Line1 and starts Line2.
				esgLine cord = (esgLine)segment;
				esgPoint p1 = cord.PointAlongLine(Distance);

				Line1.AddPoint(p1);
				Line2.AddPoint(p1);

				Line2.AddPoint(cord.End);
			}

			// Moves past the segment that was split so its remaining points are not added to Line2
			// twice.
			i++; // FORWARD TO NEXT SEGMENT
			for (; i < segments.Count(); i++)
			{
				segment = segments[i];
				if (segment is esgArc3pt)
				{
					esgArc3pt arc = (esgArc3pt)segment;
					Line2.Points.Add(arc.CenterArc);
					Line2.Points.Add(arc.EndPoint);
				}
				else if (segment is esgLine)
				{
					esgLine cord = (esgLine)segment;
					Line2.Points.Add(cord.EndPoint);
				}
			}
		}

		/// <summary>
		/// Returns the first segment, in path order, that TheLine crosses; line hits must lie on
		/// both the segment and TheLine within 0.1, while arc hits rely on the arc's own Intersect
		/// test.
		/// </summary>
		public override bool Intersect(ref esgLine TheLine, out esgPoint ThePoint, out int SegmentNum)
		{
			List<esgGraphic> segments = this.CompositeSegments;
			esgGraphic segment;
			// Loops over NumSegments, which counts Vertex points, and uses that count as an index
			// into the decoded segment list.
			for (int i = 0; i < NumSegments; i++)
			{
				segment = segments[i];
				if (segment is esgArc3pt)
				{
					esgArc3pt arc1 = (esgArc3pt)segment;
					ThePoint = esgPoint.EmptyPoint;
					esgPoint p2 = esgPoint.EmptyPoint;
					if (arc1.Intersect(TheLine, ref ThePoint, ref p2))
					{

						SegmentNum = i;
						return true;
					}

				}
				else
				{
					esgLine cord = (esgLine)segment;
					if (cord.Intersect(TheLine, out ThePoint, false))
					{
						Boolean TmpFndIt = cord.OnSegment(ref ThePoint, 0.1f);
						Boolean TmpFndIt2 = TheLine.OnSegment(ref ThePoint, 0.1f);
						if (TmpFndIt && TmpFndIt2)
						{
							SegmentNum = i;
							return true;
						}
					}
				}
			}
			ThePoint = esgPoint.EmptyPoint;
			SegmentNum = -1;
			return false;
		}

		/// <summary>
		/// Cuts at firstDistance, then cuts the tail at the span length and keeps the middle; e.g.
		/// on a length-10 path, 2 and 7 cut at 2, then 5 units into the tail, giving the 2 to 7
		/// piece.
		/// </summary>
		public esgCompositPolyline SubPolyline(double firstDistance, double lastDistance)
		{
			esgCompositPolyline tmp1 = null, tmp2 = null, tmp3 = null, tmp4 = null;
			this.BreakAtDistance(firstDistance, out tmp1, out tmp2);
			// A first distance at or past Length leaves no tail, so the method returns null.
			if (tmp2 != null)
				tmp2.BreakAtDistance(lastDistance - firstDistance, out tmp3, out tmp4);
			return tmp3;
		}

		/// <summary>
		/// Either point off the path gives null; the two distances are sorted so the points may
		/// come in any order.
		/// </summary>
		public esgCompositPolyline SubPolyline(esgPoint point1, esgPoint point2)
		{
			double dst1, dst2;
			if (!DistanceAlongPath(ref point1, out dst1) || !DistanceAlongPath(ref point2, out dst2)) return null;

			double distfirst = dst1;
			double distlast = dst2;

			if (dst1 > dst2)
			{
				distlast = dst1;
				distfirst = dst2;
			}
			return SubPolyline(distfirst, distlast);
		}

		/// <summary>
		/// Gives false only when the point is not on the path; otherwise it adds full lengths of
		/// the segments before the one holding the point, plus the offset within that segment.
		/// </summary>
		public virtual bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, bool ignoreFirstSegment = false)
		{
			TheDistance = 0;
			if (!this.OnSegment(ref ThePoint))
				return false;

			bool ignored = false;
			foreach (esgGraphic segment in CompositeSegments)
			{
				// Skipping the first segment also leaves its length out of the total.
				if (ignoreFirstSegment && !ignored) { ignored = true; continue; }

				if (segment is esgArc3pt)
				{
					esgArc3pt arc = (esgArc3pt)segment;
					if (arc.OnArc(ref ThePoint))
					{
						TheDistance += arc.Distance(ThePoint);
						break;
					}
					TheDistance += arc.ArcLength;
				}
				else if (segment is esgLine)
				{
					esgLine cord = (esgLine)segment;
					if (cord.OnSegment(ref ThePoint))
					{
						// Line offsets are the straight distance from the segment start, which
						// equals the distance along the line.
						TheDistance += cord.Start.Distance(ThePoint);
						break;
					}
					TheDistance += cord.Length;
				}
			}

			return true;
		}


		/// <summary>
		/// Returns NaN when the point is off the path, which SplitPolyline relies on when it maps
		/// intersection points to distances.
		/// </summary>
		public double DistanceAlongPath(esgPoint p)
		{
			double dist;
			if (!DistanceAlongPath(ref p, out dist))
				return Double.NaN;
			return dist;
		}

		/// <summary>
		/// Needs at least two points; the first point is appended only when the last point is not
		/// already equal to it.
		/// </summary>
		public void ClosePolygon()
		{
			if (!this.IsValid()) return;

			if (Points[0] != LastPoint)
				AddPoint(Points[0]);
		}

		public override bool IsValid()
		{
			return Points != null && Points.Count > 1;
		}

		/// <summary>
		/// Finds the angle that bisects the smaller gap between two directions; a gap of 0 or 180
		/// has no single bisector, so it returns false.
		/// </summary>
		private bool GetMiddleAngle(double a, double b, ref double middle)
		{
			a = Angles.FixAngle(a);
			b = Angles.FixAngle(b);
			if (a > b) { var t = a; a = b; b = t; }
			var diff = b - a;
			if (diff == 180 || diff == 0) return false;
			middle = (a + b) / 2;
			// A gap over 180 means the plain mean points into the larger gap, so it is turned by
			// 180; e.g. 10 and 350 give a mean of 180, corrected to 0.
			if (diff > 180)
				middle -= 180;
			return true;
		}

		/// <summary>
		/// Finds the two outermost points of the curve as seen from lightPoint, measured as angles
		/// around the light.
		/// </summary>
		public override bool FindShadowRegion(esgPoint lightPoint, esgPoint noShadowVector, out esgPoint startPoint, out esgPoint endPoint)
		{
			startPoint = new esgPoint();
			endPoint = new esgPoint();
			if (Points.Count < 2) return false;

			// The reference angle comes from the first consecutive point pair that has a bisector;
			// if none has one, there is no reference and the method fails.
			var angles = Points.Select(p => lightPoint.Angle(p)).ToList();
			var basePolyAngle = Double.NaN;
			for (int i = 1; i < angles.Count; i++)
				if (GetMiddleAngle(angles[i - 1], angles[i], ref basePolyAngle)) break;

			if (Double.IsNaN(basePolyAngle)) return false;

			// Re-expresses each angle relative to the reference and wraps it into -180 to 180, so
			// min and max compare directions on either side of it without a jump at 0 or 360.
			Func<double, double> fixAngle = (a) =>
			{
				a -= basePolyAngle;
				for (; a > 180; a -= 360) ;
				for (; a < -180; a += 360) ;
				return a;
			};

			var lightPointsForSeg = Points.Select(p => new Tuple<esgPoint, double>(p, fixAngle(lightPoint.Angle(p))));

			var leftMostPoint = lightPointsForSeg.MinBy(pp => pp.Item2).First();
			var rightMostPoint = lightPointsForSeg.MaxBy(pp => pp.Item2).First();

			// An arc can bulge past its end points, so tangent points from the light that lie on
			// the arc can replace the extremes found from the stored points.
			foreach (esgArc3pt arc in CompositeSegments.OfType<esgArc3pt>())
			{
				esgPoint tp1, tp2;
				var numtp = arc.GetCircle().GetTangentPoints(lightPoint, out tp1, out tp2);
				if (numtp == 2)
				{
					var tp1atpp = new Tuple<esgPoint, double>(tp1, fixAngle(lightPoint.Angle(tp1)));
					var tp2atpp = new Tuple<esgPoint, double>(tp2, fixAngle(lightPoint.Angle(tp2)));

					if (arc.OnArc(tp1atpp.Item1))
					{
						if (tp1atpp.Item2 < leftMostPoint.Item2)
							leftMostPoint = tp1atpp;

						if (tp1atpp.Item2 > rightMostPoint.Item2)
							rightMostPoint = tp1atpp;
					}

					if (arc.OnArc(tp2atpp.Item1))
					{
						if (tp2atpp.Item2 < leftMostPoint.Item2)
							leftMostPoint = tp2atpp;

						if (tp2atpp.Item2 > rightMostPoint.Item2)
							rightMostPoint = tp2atpp;
					}
				}
			}

			startPoint = leftMostPoint.Item1;
			endPoint = rightMostPoint.Item1;

			return true;
		}

		/// <summary>
		/// Scales every stored point, including arc CenterArc points, about RefPoint.
		/// </summary>
		public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
		{
			for (int i = 0; i < Points.Count; i++)
			{
				esgPoint p = Points[i];
				p.Scale(RefPoint, ScaleX, ScaleY);
				Points[i] = p;
			}
		}

		public bool FindIntersectionSegment(esgPoint point, out int index, double tol = 0.0001)
		{
			return FindIntersectionSegment(ref point, out index, tol);
		}

		/// <summary>
		/// Gives the index of the first segment, in path order, that holds the point within tol, or
		/// -1 with false when none does.
		/// </summary>
		public bool FindIntersectionSegment(ref esgPoint point, out int index, double tol = 0.0001)
		{
			var segList = this.CompositeSegments;
			index = 0;
			while (index < segList.Count)
			{
				if (segList[index] is esgArc3pt && ((esgArc3pt)segList[index]).OnArc(ref point, tol))
					return true;
				else if (segList[index] is esgLine && ((esgLine)segList[index]).OnSegment(ref point, tol))
					return true;
				index += 1;
			}
			index = -1;
			return false;
		}

		/// <summary>
		/// Returns true if the point lies on the segment
		/// </summary>
		/// <param name="ThePoint">The point to test</param>
		/// <returns>Returns true if point lies on segment</returns>
		public bool OnSegment(esgPoint ThePoint)
		{
			return OnSegment(ref ThePoint);
		}

		/// <summary>
		/// Uses the default tolerance of 0.0001 from FindIntersectionSegment.
		/// </summary>
		public bool OnSegment(ref esgPoint ThePoint)
		{
			int ignore;
			var t = FindIntersectionSegment(ref ThePoint, out ignore);
			return t;
		}

		/// <summary>
		/// Line segments use their exclusive test with a 0.1 tolerance, while arcs use the ordinary
		/// OnArc test.
		/// </summary>
		public bool OnSegmentExclusive(ref esgPoint ThePoint)
		{
			foreach (var segment in CompositeSegments)
			{
				if (segment is esgArc3pt && ((esgArc3pt)segment).OnArc(ref ThePoint))
					return true;
				else if (segment is esgLine && ((esgLine)segment).OnSegmentExclusive(ref ThePoint, 0.1f))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Output form is "{x1,y1  x2,y2}" with two spaces between points; e.g. points (0,0) and
		/// (3,4) give "{0,0  3,4}".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("{");
			for (int i = 0; i < Points.Count; i++)
			{
				if (i > 0)
					builder.Append("  ");
				builder.Append(Points[i].X.ToString() + "," + Points[i].Y.ToString());
			}
			
			builder.Append("}");
			return builder.ToString();
		}
		#endregion //Public Functions

		/// <summary>
		/// Center point of the boundary.
		/// </summary>
		/// <returns></returns>
		public override esgPoint Center
		{
			// Centre of the box around the stored points, arc CenterArc points included, so arc
			// bulges beyond those points are not counted; with no points it falls back to the base
			// centre.
			get
			{
				if (!Points.Any()) return base.Center;
				Double xmin = Points.Select(p => p.X).Min();
				Double xmax = Points.Select(p => p.X).Max();
				Double ymin = Points.Select(p => p.Y).Min();
				Double ymax = Points.Select(p => p.Y).Max();
				return new esgPoint((xmax + xmin) / 2, (ymax + ymin) / 2, PointTypes.Vertex);
			}
			// Moves the whole curve by value minus the current centre; e.g. centre (2,3) set to
			// (5,5) moves every point by (3,2).
			set
			{
				var mtx = new Matrix2();
				var ctr = Center;
				mtx.Translate(-Center.X, -Center.Y, MatrixOrder.Append);
				mtx.Translate(value.X, value.Y, MatrixOrder.Append);
				Transform(mtx);
			}
		}

		#region XML Methods

		/// <summary>
		/// This function is only called if the derived class does not have its own version of XMLNodeSave.
		/// This way, the node can be modified as necessary by the derived class.
		/// </summary>
		/// <param name="Node"></param>
		public override void XMLNodeSave(XmlElement Node)
		{
			// Writes the base polyline data and marks the element as composite with the Composit
			// attribute.
			base.XMLNodeSave(Node);
			Node.AddAttribute("Composit", true);
		}

		/// <summary>
		/// This function is only called if the derived class does not have its own version of XMLNodeLoad.
		/// This way, the node can be modified as necessary by the derived class.
		/// </summary>
		/// <param name="Node"></param>
		public override void XMLNodeLoad(XmlElement Node)
		{
			base.XMLNodeLoad(Node);
		}

		/// <summary>
		/// World-coordinate outline with winding fill, closed at the end; unlike ConstructPath, a
		/// trailing Arc point with no end point stops the loop instead of throwing.
		/// </summary>
		public override GraphicsPath GetGraphicsPath()
		{
			GraphicsPath path = new GraphicsPath(FillMode.Winding);
			if (Points.Count <= 0)
				return path;
			esgPoint lastPt = Points[0];
			path.StartFigure();
			for (int i = 1; i < Points.Count; i++)
			{
				if (Points[i].PointType == PointTypes.Vertex)
					path.AddLine(lastPt.ToPointF(), Points[i].ToPointF());
				else if (Points[i].PointType == PointTypes.Arc)
				{
					if (i + 1 >= Points.Count)
						break;
					esgArc3pt.AddArcToAreaPath(path, new esgArc3pt(lastPt, Points[i + 1], Points[i]));
					i++;// 0n Arcs, skip the center and end point. They are gathered in AddArc above.
				}
				else
					path.AddLine(lastPt.ToPointF(), Points[i].ToPointF());
				lastPt = Points[i];
			}
			path.CloseFigure();
			return path;
		}
		#endregion //XML Methods

		/// <summary>
		/// Chooses the point order from the arc's direction, then appends the arc as start,
		/// CenterArc and end points.
		/// </summary>
		public void AddArc(esgArc3pt arc)
		{
			if (arc.ArcDirection == ArcDirections.Clockwise) AddArcCW(arc);
			else AddArcCCW(arc);
		}


		/// <summary>
		/// A positive sweep appends start to end and any other sweep appends end to start, so the
		/// stored arc always runs the same way round.
		/// </summary>
		public void AddArcCCW(esgArc3pt arc)
		{
			if (arc.Sweep > 0)
			{
				AddPoint(arc.Start);
				// The middle point is appended as it comes, so its own PointType decides whether
				// segment readers treat it as an arc point.
				AddPoint(arc.CenterArc);
				AddPoint(arc.End);
			}
			else //CCW
			{
				AddPoint(arc.End);
				AddPoint(arc.CenterArc);
				AddPoint(arc.Start);
			}
		}


		/// <summary>
		/// Mirror of AddArcCCW: a positive sweep is stored end to start, and any other sweep start
		/// to end.
		/// </summary>
		public void AddArcCW(esgArc3pt arc)
		{
			if (arc.Sweep > 0)//CW
			{
				AddPoint(arc.End);
				AddPoint(arc.CenterArc);
				AddPoint(arc.Start);
			}
			else
			{
				AddPoint(arc.Start);
				AddPoint(arc.CenterArc);
				AddPoint(arc.End);
			}
		}

		/// <summary>
		/// Appends straight to Points with the Arc type set, so the next point added becomes this
		/// arc's end point.
		/// </summary>
		public void AddArcPoint(esgPoint ThePoint)
		{
			//if last elem too close then return
			if (Points.Count > 0 && LastPoint == ThePoint)
				return;

			ThePoint.PointType = PointTypes.Arc;
			ThePoint.Validate();
			Points.Add(ThePoint);
		}


		/// <summary>
		/// bounding box iterates over arc elements
		/// </summary>
		/// <returns></returns>
		public override esgRectangle BoundingRectangle()
		{
			esgRectangle rect = base.BoundingRectangle();

			foreach (esgArc3pt arc in CompositeSegments.OfType<esgArc3pt>())
			{
				esgCircle c = arc.GetCircle();
				esgPoint leftPoint = c.Center.Offset(-c.Radius, 0);
				esgPoint rightPoint = c.Center.Offset(c.Radius, 0);
				esgPoint topPoint = c.Center.Offset(0, c.Radius);
				esgPoint bottomPoint = c.Center.Offset(0, -c.Radius);

				var pts = new List<esgPoint>();
				pts.Add(leftPoint);
				pts.Add(rightPoint);
				pts.Add(topPoint);
				pts.Add(bottomPoint);

				foreach (var pt in pts)
				{
					if (arc.OnArc(pt))
					{
						// Top takes the larger Y and Bottom the smaller, so Y grows upwards in
						// this box.
						rect.Top = Math.Max(rect.Top, pt.Y);
						rect.Bottom = Math.Min(rect.Bottom, pt.Y);
						rect.Left = Math.Min(rect.Left, pt.X);
						rect.Right = Math.Max(rect.Right, pt.X);
					}
				}
			}
			return rect;
		}

		public IEnumerable<ValueTuple<esgRay2D, double, esgGraphic>> IntersectRay(esgPoint p, double angle)
		{
			return IntersectRay(CompositeSegments, p, angle);
		}

		/// <summary>
		/// Casts a 10000-unit beam from p at angle and, for each hit, yields a ray from the hit
		/// point with the segment's tangent angle and the segment itself.
		/// </summary>
		public static IEnumerable<ValueTuple<esgRay2D, double, esgGraphic>> IntersectRay(IEnumerable<esgGraphic> CompositeSegments, esgPoint p, double angle)
		{
			List<esgPoint> ptIntersections = new List<esgPoint>();
			List<double> beamAngles = new List<double>();

			esgLine Beam = new esgLine(p, p.Project(10000, angle), GeometryCategories.None);

			var beamAngle = Angles.ClampDegreesTo360(angle);
			// Ray direction is the segment normal, flipped when it lies within 90 degrees of the
			// beam; e.g. a beam at 0 hitting a line at angle 270 gives 360, i.e. 0, which is
			// flipped to 180, back toward p.
			Func<esgPoint, esgLine, double, esgGraphic, ValueTuple<esgRay2D, double, esgGraphic>> getResult = (point, line, tangentAngle, esg) =>
			{
				var rayAngle = Angles.ClampDegreesTo360(line.Angle + 90);
				if (Math.Abs(Angles.DegreesToPlusMinus180(rayAngle - beamAngle)) < 90) rayAngle = Angles.ClampDegreesTo360(rayAngle + 180);
				return new ValueTuple<esgRay2D, double, esgGraphic>(new esgRay2D(point, rayAngle), tangentAngle, esg);
			};

			foreach (var grf in CompositeSegments)
			{
				if (grf is esgArc3pt)
				{
					esgArc3pt arc = (esgArc3pt)grf;
					esgPoint ptIntersection = new esgPoint();
					esgPoint ptIntersection2 = new esgPoint();

					if (arc.Intersect(Beam, ref ptIntersection, ref ptIntersection2))
					{
						if (ptIntersection.IsValid)
							yield return getResult(ptIntersection, arc.AngleCord(ptIntersection), arc.TangentAngleAtPoint(ptIntersection), grf);

						if (ptIntersection2.IsValid)
							yield return getResult(ptIntersection2, arc.AngleCord(ptIntersection2), arc.TangentAngleAtPoint(ptIntersection2), grf);
					}
				}
				else
				{
					esgLine line = (esgLine)grf;
					esgPoint ptIntersection;
					if (line.Intersect_OnSegmentInclusive(Beam, out ptIntersection))
						yield return getResult(ptIntersection, line, line.TangentAngle, grf);
				}
			}
		}

		public IEnumerable<esgPoint> IntersectAll(esgLine line) { return IntersectByLineAllWithSegmentIndexes(line).Select(x => x.Item1); }

		/// <summary>
		/// Each segment of pl is cast with as, so a segment that is not an esgLine reaches
		/// IntersectByLineAllWithSegmentIndexes as null.
		/// </summary>
		public IEnumerable<esgPoint> IntersectAllPolyline(esgPolyline pl) { return pl.Segments.SelectMany(line => IntersectByLineAllWithSegmentIndexes(line as esgLine).Select(x => x.Item1)); }

		#region other
		/// <summary>
		/// Yields intersection points only; the segment indexes from the helpers are dropped.
		/// </summary>
		public IEnumerable<esgPoint> IntersectAllCompositPolyline(esgCompositPolyline pl)
		{
			foreach (var seg in pl.CompositeSegments)
			{
				var arc = seg as esgArc3pt;
				if (arc != null)
					foreach (var p in IntersectByArcAllWithSegmentIndexes(arc)) yield return p.Item1;

				var line = seg as esgLine;
				if (line != null)
					foreach (var p in IntersectByLineAllWithSegmentIndexes(line)) yield return p.Item1;
			}
		}

		/// <summary>
		/// Returns the index of the nearest segment and the nearest point on it, or -1 with an
		/// empty point when there are no segments.
		/// </summary>
		public int ClosestSegmentToPoint(esgPoint p, out esgPoint perpedicularIntersectionPoint)
		{
			var segments = CompositeSegments;
			perpedicularIntersectionPoint = esgPoint.EmptyPoint;
			int segI = -1;
			var minDist = Double.MaxValue;
			for (int i = 0; i < NumSegments; i++)
			{
				var seg = segments[i];

				if (seg is esgArc3pt)
				{
					var arc = seg as esgArc3pt;
					var ptInt = arc.ClosestPointToArc(p);
					var dist = p.Distance(ptInt);
					if (dist < minDist)
					{
						perpedicularIntersectionPoint = ptInt;
						minDist = dist;
						segI = i;
					}
				}
				else
				{
					var line = seg as esgLine;
					double dist = 0;
					esgPoint ptInt = esgPoint.EmptyPoint;
					// A line is counted only when DistancePointLine returns a positive value.
					if (esgMath.DistancePointLine(p, line.Start, line.End, ref dist, ref ptInt) > 0)
					{
						if (dist < minDist)
						{
							perpedicularIntersectionPoint = ptInt;
							minDist = dist;
							segI = i;
						}
					}
				}
			}
			return segI;
		}

		#region esgLine
		/// <summary>
		/// Lazily yields each intersection with the index of the segment it lies on; point1 and
		/// point2 are reused across segments, so every result is checked with IsValid before it is
		/// yielded.
		/// </summary>
		public IEnumerable<Tuple<esgPoint, int>> IntersectByLineAllWithSegmentIndexes(esgLine line)
		{
			esgPoint point1 = (esgPoint)System.Drawing.Point.Empty, point2 = (esgPoint)System.Drawing.Point.Empty;
			var segments = CompositeSegments;
			for (int i = 0; i < segments.Count; i++)
			{
				var seg = segments[i];
				if (seg is esgArc3pt)
				{
					if (((esgArc3pt)seg).Intersect(line, ref point1, ref point2))
					{
						if (point1.IsValid) yield return Tuple.Create(point1, i);
						if (point2.IsValid) yield return Tuple.Create(point2, i);
					}
				}
				else
				{
					var lineSegment = (esgLine)seg;
					// Intersect is called with false, so a hit is kept only when it also lies on
					// both the segment and the given line.
					if (lineSegment.Intersect(line, out point1, false))
					{
						if (point1.IsValid && line.OnSegment(ref point1) && lineSegment.OnSegment(ref point1))
							yield return Tuple.Create(point1, i);
					}
					else
					{
						// When Intersect reports no point, the ends of the given line that lie on
						// the segment are yielded instead, so a line running along the segment
						// still gives results.
						if (lineSegment.OnSegment(ref line.Start))
							yield return Tuple.Create(line.Start, i);
						if (lineSegment.OnSegment(ref line.End))
							yield return Tuple.Create(line.End, i);
					}
				}
			}
		}
		#endregion //esgLine

		#region esgArc3pt
		/// <summary>
		/// Arc counterpart of IntersectByLineAllWithSegmentIndexes: arc against arc uses the
		/// max-two-intersections helper, and arc against line falls back to the arc's end points
		/// lying on the line.
		/// </summary>
		public IEnumerable<Tuple<esgPoint, int>> IntersectByArcAllWithSegmentIndexes(esgArc3pt arc)
		{
			esgPoint point1 = (esgPoint)System.Drawing.Point.Empty, point2 = (esgPoint)System.Drawing.Point.Empty;
			var segments = CompositeSegments;
			for (int i = 0; i < segments.Count; i++)
			{
				var seg = segments[i];
				if (seg is esgArc3pt)
				{
					foreach (var p in esgArc3pt.IntersectArcsMax2Intersects(arc, seg as esgArc3pt).ToArray())
						yield return Tuple.Create(p, i);
				}
				else
				{
					var lineSegment = (esgLine)seg;
					if (arc.Intersect(lineSegment, ref point1, ref point2))
					{
						if (point1.IsValid) yield return Tuple.Create(point1, i);
						if (point2.IsValid) yield return Tuple.Create(point2, i);
					}
					else
					{
						if (lineSegment.OnSegment(ref arc.Start))
							yield return Tuple.Create(arc.Start, i);
						if (lineSegment.OnSegment(ref arc.End))
							yield return Tuple.Create(arc.End, i);
					}
				}
			}
		}
		#endregion //esgArc3pt

		/// <summary>
		/// The as cast gives null if the base method returns anything other than an
		/// esgCompositPolyline.
		/// </summary>
		public esgCompositPolyline ClosePointsRemoved(double minDistance = .001) { return base.ClosePointsRemoved(minDistance) as esgCompositPolyline; }

		public IEnumerable<esgCompositPolyline> SplitPolyline(esgCompositPolyline splitPolylineBy)
		{
			// The exact-type filter keeps only plain lines in this list, since OfType alone would
			// also admit any subtype of esgLine.
			List<esgLine> lines = splitPolylineBy.CompositeSegments.OfType<esgLine>().Where(l => l.GetType() == typeof(esgLine)).ToList();
			List<esgArc3pt> arcs = splitPolylineBy.CompositeSegments.OfType<esgArc3pt>().Where(l => l.GetType() == typeof(esgArc3pt)).ToList();
			return SplitPolyline(lines, arcs, .0001);
		}

		public IEnumerable<esgCompositPolyline> SplitPolyline(IEnumerable<esgCompositPolyline> splitPolylines)
		{
			List<esgLine> lines = splitPolylines.SelectMany(pl => pl.CompositeSegments).OfType<esgLine>().Where(l => l.GetType() == typeof(esgLine)).ToList();
			List<esgArc3pt> arcs = splitPolylines.SelectMany(pl => pl.CompositeSegments).OfType<esgArc3pt>().Where(l => l.GetType() == typeof(esgArc3pt)).ToList();
			return SplitPolyline(lines, arcs, .0001);
		}

		/// <summary>
		/// Cuts this curve at every point where the given lines and arcs cross it and yields the
		/// pieces from the end back to the start; e.g. cuts at 3 and 7 on a length-10 path yield
		/// 7..10, then 3..7, then 0..3.
		/// </summary>
		public IEnumerable<esgCompositPolyline> SplitPolyline(IEnumerable<esgLine> splitLines, IEnumerable<esgArc3pt> splitArcs, double TOL = .0001)
		{
			// Distances are sorted largest first; points off the path map to NaN, which fails the
			// tests below and is skipped.
			var allInt_i_d_unique = splitLines.SelectMany(l => IntersectByLineAllWithSegmentIndexes(l))
			.Concat(splitArcs.SelectMany(a => IntersectByArcAllWithSegmentIndexes(a)))
			.Select(x => DistanceAlongPath(x.Item1))
			.OrderBy(x => -x);

			// go from largest to smallest so that the smaller ones do not fail because of the line first having been split
			esgCompositPolyline curr = this;
			double lastDst = 0;
			foreach (var d in allInt_i_d_unique)
			{
				//not close to last one
				if (d > TOL && Math.Abs(d - lastDst) > TOL)
				{
					esgCompositPolyline first1, second2;
					curr.BreakAtDistance(d, out first1, out second2);
					lastDst = d;

					//break including point i => ready to next iteraton
					if (second2 != null)
					{
						curr = first1;
						yield return second2;
					}
				}
			}
			if (curr == null) curr = null;//last piece
			yield return curr;
		}
		#endregion // Intersect

		#region DXFExport
		/// <summary>
		/// Writes one DXF entity per segment that implements IDXF rather than one polyline entity.
		/// </summary>
		public override void DxfExport(StringBuilder Buffer)
		{
			foreach (IDXF ds in CompositeSegments.OfType<IDXF>())
				ds.DxfExport(Buffer);
		}
		#endregion //DXFExport

		/// <summary>
		/// Works on a clone, going from the last segment back so earlier start indexes stay valid
		/// after each removal.
		/// </summary>
		public esgCompositPolyline WithSmallSegmentsRemoved(double minLineLen = 0.00001, double minArcLen = 0.00001)
		{
			var segList_StartI = GetCompositeSegmentsWithStartIndex();

			var cloned_ec = Clone() as esgCompositPolyline;

			for (int i = segList_StartI.Count - 1; i >= 0; i--)
			{
				var arc = segList_StartI[i].Item1 as esgArc3pt;
				if (arc != null && arc.ArcLength < minArcLen)
				{
					// Removing at the start index twice drops the arc's start point and its Arc
					// point, leaving its end point to join the segment before.
					cloned_ec.Points.RemoveAt(segList_StartI[i].Item2);
					cloned_ec.Points.RemoveAt(segList_StartI[i].Item2);
					continue;
				}

				var line = segList_StartI[i].Item1 as esgLine;
				if (line != null && line.Length < minLineLen)
				{
					// Dropping a short line's start point joins its end point to the segment
					// before; e.g. V0, V1, V2 with a tiny V0-V1 gives V1, V2.
					cloned_ec.Points.RemoveAt(segList_StartI[i].Item2);
					continue;
				}
			}

			// Removals can create new short segments, so it repeats until a pass removes nothing;
			// the recursion ends then.
			if (cloned_ec.Points.Count != this.Points.Count)
				return cloned_ec.WithSmallSegmentsRemoved(minLineLen, minArcLen);

			return cloned_ec;
		}

		public CompositePolyline2D GetCompositePolyline2D()
		{
			// Coordinates and arc flags are kept in two parallel arrays, so index i of the flags
			// tells whether point i is an Arc point.
			return new CompositePolyline2D(Points.Select(p => new VPoint2D(p.X, p.Y)).ToImmutableArray(), Points.Select(p => p.PointType == PointTypes.Arc).ToImmutableArray());
		}
		public override ICurve2D GetCurve2D()
		{
			return GetCompositePolyline2D();
		}


		/// <summary>
		/// Lazily replaces each line whose ends match toReplaceWith within tol: a same-direction
		/// match gets a clone, and a reversed match gets a reversed copy with the class properties
		/// copied over; every other segment passes through unchanged.
		/// </summary>
		public static IEnumerable<esgGraphic> ContiguousCompositeSegmentsReplaceLine(IEnumerable<esgGraphic> segments, esgLine toReplaceWith, double tol = 1e-5)
		{
			esgPoint p0 = toReplaceWith.Start;
			esgPoint p1 = toReplaceWith.End;

			foreach (var seg in segments)
			{
				var line = seg as esgLine;

				if (line != null)
					if (line.StartPoint.Distance(p0) < tol && line.EndPoint.Distance(p1) < tol)
						yield return toReplaceWith.Clone();
					else if (line.StartPoint.Distance(p1) < tol && line.EndPoint.Distance(p0) < tol)
					{
						esgLine rev = toReplaceWith.Reversed();
						rev.CopyEsgGraphicClassProperties(toReplaceWith);
						yield return rev;
					}
					else
						yield return seg;
				else
					yield return seg;
			}


		}

		#region expand
		/// <summary>
		/// Offsets the curve by amount through the ExpandPoly algorithm on its CompositePolyline2D
		/// form, then copies this object's esgGraphic class properties onto the result.
		/// </summary>
		public esgCompositPolyline ExpandCompositePolyline(double amount)
		{
			esgCompositPolyline pl = new esgCompositPolyline(MathUtils.Geometry.Algorithms.ExpandPoly.OffsetCompositePolyline(GetCompositePolyline2D(), amount));
			pl.CopyEsgGraphicClassProperties(this);
			return pl;
		}
		#endregion //expand
	}
}
