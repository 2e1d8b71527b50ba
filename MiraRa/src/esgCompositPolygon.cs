/*
 * A closed outline built from points, where each point marked Arc is the middle of a three-point
 * arc between its neighbours and the other points are plain corners; the point list repeats the
 * first point at the end. Handle edits and point-type changes rewrite Points, then CleanArcPoints
 * snaps arc points and re-syncs the closing copy before Invalidate triggers a redraw.
 * CompositeSegments turns the ring into lines and arcs, and ConstructPath uses them for both
 * drawing and hit regions. Conversion to and from CompositePolygon2D adds or drops the closing
 * point, and TryBuildFromLineSegments chains loose segments end to end. When the shape is not
 * Closed, most overrides defer to the polyline base.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using NDTLib;
using MiraRa.Utilities;
using SYTAREX.Services.Extensions;
using MathUtils;
using System.Linq;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;
using Newtonsoft.Json;
using System;

namespace MiraRa
{
	[Editor(typeof(esgPointEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class esgCompositPolygon : esgCompositPolyline, IGeometryFill
	{
		#region Constructors, etc

		public esgCompositPolygon()
		{

		}

		public esgCompositPolygon(esgPoint StartPoint)
			: base(StartPoint)
		{
		}

		public esgCompositPolygon(esgLine StartLine)
			: base(StartLine)
		{
		}

		public esgCompositPolygon(double X, double Y)
			: base(X, Y)
		{
		}

		public esgCompositPolygon(esgPolyline Polyline)
		{
			// Point state comes from the polyline through the inherited Copy overload.
			Copy(Polyline);
		}

		public esgCompositPolygon(MaterialInfo Material)
		{
			// Only the material fields are set here, so this instance starts with no points.
			_MaterialName = Material.MaterialName;
			_VelocityLong = Material.VelocityLong;
			_VelocityShear = Material.VelocityShear;
		}

		public esgCompositPolygon(System.Drawing.Color Color, float Weight, esgPoint[] ThePoints)
			: base(Color, Weight, ThePoints)
		{
		}

		public esgCompositPolygon(IEnumerable<esgPoint> ThePoints)
			: base(ThePoints.ToArray())
		{
		}

		public esgCompositPolygon(CompositePolygon2D polygonGeometry)
		{
			// The first point and its arc flag are appended so the list ends with the closing
			// copy. For example, A, B, C with flags false, true, false become A(Vertex), B(Arc),
			// C(Vertex), A(Vertex). The input needs at least one point, because index 0 is read.
			var polyPoints = polygonGeometry.Points.Append(polygonGeometry.Points[0]).ToList();
			var polyIsArcPoints = polygonGeometry.IsArcPoint.Append(polygonGeometry.IsArcPoint[0]).ToList();
			var polygonEsgePointArc = new List<esgPoint>();
			for (var i = 0; i < polyPoints.Count; i++)
			{
				polygonEsgePointArc.Add(polyIsArcPoints[i] ? new esgPoint(polyPoints[i].X, polyPoints[i].Y, PointTypes.Arc) : new esgPoint(polyPoints[i].X, polyPoints[i].Y, PointTypes.Vertex));
			}

			Points.AddRange(polygonEsgePointArc);
		}

		public esgCompositPolygon(CompositePolygon2D polygonGeometry, NDTMaterial material) : this(polygonGeometry)
		{
			SetTrueMaterial(material);
		}


		/// <summary>
		/// Create an esgCompositPolygon from a MathUtils-style polygon (CompositePolygon2D).
		/// This preserves arc points and maps them to ESG's internal representation.
		/// </summary>
		/// <param name="polygonGeometry">The input polygon in geometric form.</param>
		/// <returns>A new esgCompositPolygon object with ESG-style points and arc flags.</returns>
		static public esgCompositPolygon FromCompositePolygon2D(CompositePolygon2D polygonGeometry)
		{
			return new esgCompositPolygon(polygonGeometry);
		}

		#endregion

		#region Public Properties

		[Category("Appearance")]
		[Description("The FillStyle with which the polygon is drawn.")]
		[Editor(typeof(esgGraphic.esgGraphicBrushEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override System.Drawing.Brush FillStyle
		{
			// Setting the fill calls Invalidate so the shape is redrawn; a null fill also changes
			// hit-testing in CreateInteractiveRegion.
			get => _fillStyle;
			set
			{
				_fillStyle = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public override string GeometryTypeName => "CompositPolygon";

		[Browsable(false)]
		public override Bitmap GeometryGlyph => Properties.Resources.GeometryPolygon;

		#endregion  Public Properties

		#region Public Methods

		public override esgGraphic Clone()
		{
			// A fresh instance plus Copy keeps the concrete polygon type in the clone.
			var result = new esgCompositPolygon();
			result.Copy(this);
			return result;
		}

		public void Copy(esgCompositPolygon Source)
		{
			base.Copy(Source);
		}

		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			// Handles are 1-based, so handle 1 edits Points[0]. The incoming point takes on the
			// arc flag of the point it replaces.
			if (Points[handleNumber - 1].PointType == PointTypes.Arc)
			{
				point.PointType = PointTypes.Arc; // preserve the pointtype
			}
			Points[handleNumber - 1] = point;
			if (handleNumber == 1) //start point
			{
				// Moving the first corner also moves the closing copy, so the ring stays closed.
				Points[Points.Count - 1] = point; //make end point match in closed polygons
			}
			CleanArcPoints();
			Invalidate();
		}

		#endregion

		#region Protected Methods

		internal protected override void CreateInteractiveRegion(RenderSurface Surface)
		{
			// With no fill, the closed path is widened by AreaPen so only a band around the
			// outline is hit-testable. A failed widen is ignored, which leaves the plain filled
			// area.
			AreaPath = ConstructPath(Surface);
			AreaPath.CloseFigure();
			if (FillStyle == null)
			{
				try { AreaPath.Widen(AreaPen); }
				catch { }
			}
			AreaRegion = new Region(AreaPath);
		}

		public override int HandleCount
		{
			get
			{
				// The closing copy is not a handle, so five stored points give four handles.
				return (Points.Count - 1);
			}
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			GraphicsPath MyPath = ConstructPath(Surface);
			// The highlight is drawn first, so the fill and outline are painted over it.
			if (_Hilighted)
			{
				dc.DrawPath(HilightPen, MyPath);
			}
			if (FillStyle != null)
			{
				dc.FillPath(GetDrawFillStyle(Surface), MyPath);
			}
			dc.DrawPath(GetDrawLineStyle(Surface), MyPath);
		}

		protected internal override GraphicsPath ConstructPath(RenderSurface Surface)
		{
			// When the shape is closed, the path is built from CompositeSegments in view
			// coordinates, so arcs are drawn as curves.
			if (!Closed)
			{
				return base.ConstructPath(Surface);
			}
			var myPath = new GraphicsPath();
			foreach (var g in CompositeSegments)
			{
				if (g is esgArc3pt arc3Pt)
				{
					esgArc3pt.AddArcToAreaPath(Surface, myPath, arc3Pt);
				}
				else if (g is esgLine line)
				{
					myPath.AddLine(Surface.TransWorldToView(line.Start), Surface.TransWorldToView(line.End));
				}
				else
				{
					throw new ApplicationException("not an esgLine or esgArc3pt");
				}
			}
			return myPath;
		}
		#endregion Protected Methods

		#region Construction helpers

		static public esgCompositPolygon FromRectangle(esgRectangle r)
		{
			// The four corners go in TopLeft, TopRight, BottomRight, BottomLeft order;
			// ClosePolygon then completes the ring.
			esgCompositPolygon result = new esgCompositPolygon
			{
				Points =
			{
				r.TopLeft,
				r.TopRight,
				r.BottomRight,
				r.BottomLeft
			}
			};
			result.ClosePolygon();
			return result;
		}

		static public esgCompositPolygon FromRectangle(esgRectangle2 r)
		{
			esgCompositPolygon result = new esgCompositPolygon
			{
				Points =
			{
				r.TopLeft,
				r.TopRight,
				r.BottomRight,
				r.BottomLeft
			}
			};
			result.ClosePolygon();
			return result;
		}


		private static bool CloseEnough(esgPoint p1, esgPoint p2, double tol = 0.01)
		{
			// The test is strictly less than tol, so points exactly 0.01 apart do not count as
			// joined.
			if (p1.Distance(p2) < tol)
			{ return true; }
			else
			{ return false; }
		}

		private static esgLine Reversed(esgLine line)
		{
			esgLine result = line.Clone() as esgLine;
			result.Start = line.End;
			result.End = line.Start;
			// Swapping the ends of an arc reverses its direction of travel, so the direction flag
			// is flipped to keep the same curve.
			if (line is esgArc3pt)
			{
				var a = result as esgArc3pt;
				if (a.ArcDirection == ArcDirections.Clockwise)
				{
					a.ArcDirection = ArcDirections.CounterClockwise;
				}
				else
				{
					a.ArcDirection = ArcDirections.Clockwise;
				}
			}
			return result;
		}

		private static bool GetAndRemoveNext(esgLine curr, List<esgLine> lines, out esgLine originalLine, out esgLine lineToUse)
		{
			lineToUse = null;
			originalLine = null;
			// The first matching line in list order wins, and with no current line the first line
			// is taken. If only the far end matches, a reversed copy is returned as lineToUse,
			// while originalLine stays the untouched input. Removing the line inside the foreach
			// is followed at once by return, so the loop never resumes after the change.
			foreach (esgLine s in lines)
			{
				if (curr == null)
				{
					lineToUse = s;
				}
				else if (CloseEnough(curr.End, s.Start))
				{
					lineToUse = s;
				}
				else if (CloseEnough(curr.End, s.End))
				{
					lineToUse = Reversed(s);
				}
				if (lineToUse != null)
				{
					originalLine = s;
					lines.Remove(s);
					return true;
				}
			}
			return false;
		}

		public static bool TryBuildFromLineSegments(IEnumerable<esgLine> allLines, out esgCompositPolygon poly, out List<esgLine> usedLines)
		{
			// The chain grows from the first line, each step taking a line whose end touches the
			// current end. Lines that never connect are left out of usedLines. Empty input skips
			// the loop and returns the Closed state of an empty polygon.
			usedLines = new List<esgLine>();
			var lines = allLines.ToList();
			poly = new esgCompositPolygon();
			esgLine curr = null;
			esgLine orig = null;
			while (lines.Any())
			{
				if (!GetAndRemoveNext(curr, lines, out orig, out curr))
				{
					// With no connecting line left, the chain counts as finished only when its
					// first and last points lie within 0.01; otherwise the build fails.
					if (CloseEnough(poly.Points.First(), poly.Points.Last()))
					{
						break;
					}
					return false;
				}
				usedLines.Add(orig);
				if (poly.Points.Any())
				{
					// The new segment starts at the previous last point, so that point is removed
					// before the segment's points are added.
					poly.Points.RemoveAt(poly.Points.Count - 1); //pop off previous last.  Will get added agian
				}
				if (curr is esgArc3pt a)
				{
					poly.AddArc(curr as esgArc3pt);
				}
				else
				{
					poly.AddPoint(curr.Start);
					poly.AddPoint(curr.End);
				}

			}
			return poly.Closed;
		}

		public override bool HasArea()
		{
			return true;
		}

		public esgCompositPolygon ClosePointsRemoved(double minDistance = 0.001)
		{
			return base.ClosePointsRemoved(minDistance) as esgCompositPolygon;
		}
		#endregion Construction helpers


		#region modified from esgPolygon

		/// <summary>
		/// This wraps negative indexes: ModPositive(-1, 4) gives 3, whereas -1 % 4 gives -1.
		/// </summary>
		public int ModPositive(int x, int m)
		{
			return ((x % m) + m) % m;
		}

		public override void SetHandleType(PointTypes PointType, int handleNumber)
		{
			if (!Closed)
			{
				base.SetHandleType(PointType, handleNumber);
				return;
			}
			else
			{
				if (PointType == PointTypes.Arc)
				{
					// On a closed shape, arc requests for handles outside 1 to Points.Count - 1
					// are ignored.
					if (handleNumber <= 0)
					{
						return;
					}
					if (handleNumber >= Points.Count)
					{
						return;
					}
				}
				var c = Points.Count - 1;
				// The handle index wraps over the distinct points. With c = 4, handle 1 gives n =
				// 0 and its neighbours are 3 and 1.
				var n = ModPositive(handleNumber - 1, c);
				// The corner is set to the requested type.
				SetPointType(n, PointType);
				if (PointType == PointTypes.Arc)
				{
					// Neighbours of an arc point are forced to Vertex so each arc has corner
					// endpoints and no two arc points sit next to each other.
					SetPointType(ModPositive(n - 1, c), PointTypes.Vertex);
					SetPointType(ModPositive(n + 1, c), PointTypes.Vertex);
				}
				CleanArcPoints();
				Invalidate();
			}
		}

		public override void CleanArcPoints()
		{
			if (!Closed)
			{
				base.CleanArcPoints();
				return;
			}
			else
			{
				int c = Points.Count - 1; //since polygon, last point is same as first
				for (int n = 0; n < c; n++)
				{
					if (Points[n].PointType == PointTypes.Arc)
					{
						int prev = ModPositive(n - 1, c);
						int next = ModPositive(n + 1, c);
						// Each arc point is replaced by handle 2 of the arc through its two
						// neighbours and itself.
						esgArc3pt temp = new esgArc3pt(Points[prev], Points[next], Points[n]);
						Points[n] = temp.GetHandle(2);
					}
				}
				// After arc points may have moved, the closing copy is re-synced to the first
				// point.
				Points[c] = Points[0];  //since polygon, last point is same as first
			}
		}

		#endregion modified from esgPolygon

		public override List<esgGraphic> CompositeSegments
		{
			get
			{
				var result = new List<esgGraphic>();
				if (!Closed)
				{ return base.CompositeSegments; }


				if (Points.Count <= 0)
				{
					return result;
				}
				//start with first vertex
				var index = Points.FindIndex(p => p.PointType == PointTypes.Vertex);
				if (index < 0)
				{
					return result;
				}

				esgPoint current = Points[index];

				var numPoints = Points.Count - 1;//Closed polygon has last point == first point


				for (int i = 1; i < Points.Count; i++)
				{


					// For example, V0, A1, V2, V3, V0 (numPoints 4) gives an arc V0→V2 through A1;
					// i then jumps to 3, giving lines V2→V3 and V3→V0.
					int currentIndex = (index + i) % numPoints; //use modulo numbers

					esgPoint ePoint = Points[currentIndex];

					if (ePoint.PointType == PointTypes.Arc)
					{
						int nextIndex = (index + i + 1) % numPoints; //use modulo numbers
						esgPoint end = Points[nextIndex];
						esgArc3pt g = new esgArc3pt(current, end, ePoint);
						result.Add(g);
						ePoint = end;
						i++; //also advance past next point
					}
					else
					{
						esgLine g = new esgLine(current, ePoint);
						result.Add(g);
					}
					current = ePoint;
				}
				return result;
			}
		}

		private esgArc3pt HalfOfFirstArc()
		{
			// This rebuilds the arc that spans the closing seam and returns an arc from its
			// CenterArc to its End through the point three quarters along it. It requires a closed
			// shape whose first point is an arc, and throws otherwise.
			if (Points[0].PointType != PointTypes.Arc || !Closed)
			{ throw new ApplicationException(); }
			var n = Points.Count - 1;
			var arc = new esgArc3pt(Points[n - 1], Points[1], Points[0]);
			return new esgArc3pt(arc.CenterArc, arc.End, arc.PointAlongArc(arc.Length * 0.75));
		}

		/// <summary>
		/// Return true if the specified point lies on a polygon edge. The The point is considered to lie on an edge if the shortest distance between the point and the edge of the polygon (including line segments and arcs) is between -tol and tol.
		/// </summary>
		/// <param name="lineOrArc">A polygon edge, or the base class to a polygon edge</param>
		/// <param name="p">The point being tested.</param>
		/// <param name="tol">edge tolerance - must be greater than zero</param>
		/// <returns></returns>
		public static bool OnLineOrArc(esgLine lineOrArc, esgPoint p, double tol = 0.0001)
		{
			// Arcs are tested with OnArc; any other line is tested with OnLine.
			var arc = lineOrArc as esgArc3pt;
			if (arc != null)
			{
				return arc.OnArc(p, tol);
			}
			return lineOrArc.OnLine(ref p, tol);
		}

		public override esgPoint PointAlongLine(double Distance, bool IgnoreFirstSegment, out esgLine SegmentWithPoint, out int SegmentIndex)
		{
			throw new NotImplementedException();
		}

		public override esgPolyline ClipToLength(double ClipLength)
		{
			// These length-based operations throw when the first point is an arc; otherwise the
			// polyline base handles them.
			if (Points.Count > 0 && Points[0].PointType == PointTypes.Arc)
			{
				throw new NotImplementedException();
			}
			return base.ClipToLength(ClipLength);
		}


		public override void BreakAtDistance(double Distance, out esgCompositPolyline Line1, out esgCompositPolyline Line2)
		{

			if (Points.Count > 0 && Points[0].PointType == PointTypes.Arc)
			{
				throw new NotImplementedException();
			}

			base.BreakAtDistance(Distance, out Line1, out Line2);

		}




		public override bool DistanceAlongPath(ref esgPoint ThePoint, out double TheDistance, bool ignoreFirstSegment = false)
		{



			if (Points.Count > 0 && Points[0].PointType == PointTypes.Arc)
			{

				throw new NotImplementedException();
			}

			return base.DistanceAlongPath(ref ThePoint, out TheDistance, ignoreFirstSegment);

		}

		public bool IsClockwise()
		{
			// The sum of (x2 - x1)(y2 + y1) over consecutive points is positive for clockwise
			// order with y upward. For the square (0,0), (0,1), (1,1), (1,0), (0,0) the sum is 2.
			// Arc points count as plain corners here.
			var sum = Points.ConsecutivePairs(false).Sum(v => (v.Item2.X - v.Item1.X) * (v.Item2.Y + v.Item1.Y));
			return sum > 0;
		}

		/// <summary>
		/// Gets an esgCompositePolygon holding a copy of this polygon's points
		/// </summary>
		/// <returns></returns>
		public esgCompositPolygon GetCompositePolygon()
		{
			esgCompositPolygon result = new esgCompositPolygon();
			// Only the points are carried over; style and material are not set on the result.
			result.Points.AddRange(Points.ToArray());
			return result;
		}

		public override bool ContainsPoint(esgPoint p)
		{
			// The test goes through the CompositePolygon2D form, so arc edges are honoured rather
			// than their chords.
			return (GetCurve2D() as IClosedCurve2D).ContainsPoint(p.ToVPoint2D());
		}

		public static esgCompositPolygon MakeClosed(IEnumerable<esgPoint> points)
		{
			esgCompositPolygon result = new esgCompositPolygon();
			result.Points.AddRange(points);
			result.ClosePolygon();
			return result;
		}

		public (esgCompositPolyline, esgCompositPolyline) SubPolylines(double distance1, double distance2)
		{
			if (distance1 > distance2)
			{
				// When the distances come in reverse order, the pieces are computed in order and
				// returned swapped.
				var result0 = SubPolylines(distance2, distance1);
				return (result0.Item2, result0.Item1);
			}

			var totalLength = Length;
			if (distance1 == distance2)
			{
				throw new ArgumentException();
			}
			var d1 = Math.Min(distance1, distance2);
			var d2 = Math.Max(distance1, distance2);
			// Equal distances, or the span 0 to Length, would leave one piece empty, so both
			// throw.
			if (d1 == 0 && d2 == totalLength)
			{
				throw new ArgumentException();
			}
			if (d1 == 0)
			{
				BreakAtDistance(d2, out var brk1, out var brk2);
				return (brk1, brk2);
			}
			else if (d2 == totalLength)
			{
				BreakAtDistance(d1, out var brk1, out var brk2);
				return (brk1, brk2);
			}
			else
			{
				// The second piece wraps around the seam, from d2 to the end and then from the
				// start to d1. Skip(1) drops the start of left, which repeats the last point of
				// right.
				var p = SubPolyline(distance1, distance2);
				BreakAtDistance(d2, out _, out var right);
				BreakAtDistance(d1, out var left, out _);
				var q = new esgCompositPolyline(right.Points.Concat(left.Points.Skip(1)).ToArray());
				return (p, q);
			}
		}

		public (esgCompositPolyline, esgCompositPolyline) SubPolylines(esgPoint p1, esgPoint p2)
		{
			// Points are turned into path distances and then split as above.
			var distance1 = DistanceAlongPath(p1);
			var distance2 = DistanceAlongPath(p2);
			return SubPolylines(distance1, distance2);
		}

		public CompositePolygon2D GetCompositePolygon2D()
		{
			var points = Points.Select(p => new VPoint2D(p.X, p.Y)).ToImmutableArray();
			var isArc = Points.Select(p=>p.PointType == PointTypes.Arc).ToImmutableArray();
			// The closing copy is dropped from both arrays, reversing the constructor that takes a
			// CompositePolygon2D.
			return new CompositePolygon2D(points.RemoveAt(points.Length - 1), isArc.RemoveAt(isArc.Length - 1));
		}

		public override ICurve2D GetCurve2D()
		{
			return GetCompositePolygon2D();
		}

		public esgCompositPolygon ExpandCompositPolygon(double amount)
		{

			// The offset is done on the CompositePolygon2D form, and the result copies this
			// graphic's class properties.
			var poly = MathUtils.Geometry.Algorithms.ExpandPoly.OffsetCompositePolygon(GetCompositePolygon2D(), amount);
			var result = new esgCompositPolygon(poly);
			result.CopyEsgGraphicClassProperties(this);
			return result;
		}
	}
}
