/*
 * Models a circular arc stored as three values: a chord (the Start and End points inherited from
 * esgLine), a height from the chord midpoint to the arc midpoint, and a winding direction. Radius,
 * circle center, sweep and arc length are not stored; each is recomputed from those three values
 * whenever it is read. Drawing, hit regions, intersection, snapping, splitting and DXF export all
 * start by rebuilding the circle center and the sweep between the two endpoint angles. Intersect,
 * OnArc and SnapNearest then use AngleOnSweep to decide whether a point on the full circle also
 * lies on the arc. One convention holds throughout: a counterclockwise arc runs from Start to End
 * through decreasing center angles, and a clockwise arc through increasing ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using SYTAREX.Services;
using MiraRa;
using MiraRa.Utilities;

using MathUtils;
using static MathUtils.Angles;

namespace MiraRa
{
	/// <summary>
	/// Summary description for esgArc3pt.
	/// </summary>
	public class esgArc3pt : esgLine, IDXF, IGeometryFill
	{
		/// <summary>
		/// Chooses how Draw closes a filled arc: Cord, the default value 0, closes it with the
		/// chord from End back to Start. Radius closes it through the circle center, giving a pie
		/// slice.
		/// </summary>
		public enum ArcFillMode {Cord,Radius};
		public ArcFillMode FillMode;
		/// <summary>
		/// Sagitta: the distance from the chord midpoint to the arc midpoint. Its side of the chord
		/// comes from ArcDirection, not from its sign. Only the (esgPoint, esgPoint, double)
		/// constructor turns a negative height into a clockwise direction; the other constructors
		/// store the value as given.
		/// </summary>
		private double _Height;
		public ArcDirections ArcDirection = ArcDirections.CounterClockwise;

		public esgArc3pt()
		{

		}
		/// <summary>
		/// Stores the height as given. The direction stays at its counterclockwise default even
		/// when Height is negative.
		/// </summary>
		public esgArc3pt(Color Color,float Weight,double StartX,double StartY,double EndX,double EndY,double Height) : base(Color,Weight,StartX,StartY,EndX,EndY)
		{
			_Height = Height;
		}
		public esgArc3pt(double StartX,double StartY,double EndX,double EndY,double Height) : base(StartX,StartY,EndX,EndY)
		{
			_Height = Height;
		}
		public esgArc3pt(esgPoint Start,esgPoint End,double Height) : base(Start,End)
		{
			// A negative height selects the clockwise side, so -3 gives a clockwise arc whose
			// stored height is 3.
			if(Height < 0)
			{
				ArcDirection = ArcDirections.Clockwise;
			}
			// always make height positive
			_Height = Math.Abs(Height);
		}

		public esgArc3pt(Color Color,float Weight,esgPoint Start,esgPoint End,double Height) : base(Color,Weight,Start,End)
		{
			_Height = Height;
		}
		public esgArc3pt(Color Color,float Weight,esgPoint Start,esgPoint End,esgPoint Arc) : base(Color,Weight,Start,End)
		{
			// Handle 2 is the arc-midpoint handle. Moving it to Arc derives both the height and
			// the direction from that third point, so Arc must be the actual midpoint of the arc.
			MoveHandleTo(null ,Arc,2);
		}
		public esgArc3pt(esgPoint Start,esgPoint End,esgPoint Arc) : base(Start,End)
		{
			MoveHandleTo(null, Arc, 2);
		}

		/// <summary>
		/// Projects both endpoints onto the circle, then lets the Radius setter derive the height
		/// from the resulting chord. Unlike the five-argument constructor, the end angle comes
		/// before the start angle in the argument list.
		/// </summary>
		public esgArc3pt(esgPoint CircleCenter, double radius, double endAngle, double startAngle)
		{
			this.Start = CircleCenter.Project(radius, startAngle, PointTypes.Vertex);
			this.End = CircleCenter.Project(radius, endAngle, PointTypes.Vertex);
			// Radius is assigned after Start and End because its setter measures the chord between
			// them.
			this.Radius = radius;
			this.ArcDirection = MathUtils.ArcDirections.CounterClockwise;
		}

		public esgArc3pt(esgPoint CircleCenter, double radius, double startAngle, double endAngle, ArcDirections arcDirection)
		{
			this.Start = CircleCenter.Project(radius, startAngle, PointTypes.Vertex);
			this.End = CircleCenter.Project(radius, endAngle, PointTypes.Vertex);
			this.Radius = radius;
			this.ArcDirection = arcDirection;
		}

		/// <summary>
		/// In view space, renders the arc with GDI+ DrawArc and optionally fills it. A height of
		/// zero has no finite radius, so that case falls back to a straight line.
		/// </summary>
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			//---------------------------------------------------------------
			// We will figure the Arc center and bounding rectangle here
			// WinCAD represents the arc angle using the Arc center angle
			//---------------------------------------------------------------

			// if its a chord we don't want div by 0
			if (_Height == 0)
			{
				dc.DrawLine(this.LineStyle, Surface.TransWorldToView(this.Start), Surface.TransWorldToView(this.End));
				return;
			}

			esgPoint ptCenter = this.CenterCircle;

			double Sweep = this.Sweep;
			double TheAngle;

			// GDI+ sweeps clockwise on screen from its start angle. The drawing therefore begins
			// at the endpoint with the larger world angle: Start for counterclockwise arcs, End
			// for clockwise ones. From there it sweeps by the positive Sweep value.
			if (this.ArcDirection == ArcDirections.CounterClockwise)
				TheAngle = ptCenter.Angle(this.Start);
			else
				TheAngle = ptCenter.Angle(this.End);
			ptCenter = (esgPoint)Surface.TransWorldToView(ptCenter);

			//------------------------------
			// Converting the radius
			//------------------------------
			double Radius = Surface.TransWorldToView(this.Radius);
			// The view radius comes from the actual distance between the center and Start,
			// converted to view units.
			Radius = Surface.TransWorldToView(this.CenterCircle.Distance(this.Start));

			// DrawArc takes the bounding square of the full circle, centered on the converted
			// circle center with a side of twice the radius.
			RectangleF BoundingRectangle = new RectangleF((float)(ptCenter.X - Radius), (float)(ptCenter.Y - Radius), (float)(Radius * 2), (float)(Radius * 2));

			//---------------------
			// Drawing the arc
			//---------------------
			if (Sweep < 360 && BoundingRectangle.Width > 0 && BoundingRectangle.Height > 0)
			{
				// convert to directX Circle angles
				TheAngle = (float)FixAngle(360 - TheAngle);


				// The highlight pen is drawn first so that the normal pen paints over it.
				if (_Hilighted)
					dc.DrawArc(HilightPen, BoundingRectangle, (float)TheAngle, (float)Sweep);
				dc.DrawArc(this.GetDrawLineStyle(Surface), BoundingRectangle, (float)TheAngle, (float)Sweep);
				// filled
				if (this.FillStyle != null)
				{
					esgPoint TheStart = (esgPoint)Surface.TransWorldToView(this.Start);
					esgPoint TheEnd = (esgPoint)Surface.TransWorldToView(this.End);

					GraphicsPath SliceArc = new GraphicsPath();

					// The fill path retraces the same arc, then closes it back to Start using the
					// segment chosen by FillMode.
					SliceArc.AddArc(BoundingRectangle, (float)TheAngle, (float)Sweep);
					// add in the extras
					if (this.FillMode == 0)
					{
						SliceArc.AddLine(TheEnd, TheStart);
					}
					else
					{
						SliceArc.AddLine(TheEnd, ptCenter);
						SliceArc.AddLine(ptCenter, TheStart);
					}

					// Closes the arc through the center when FillMode is Radius.
					dc.FillPath(GetDrawFillStyle(Surface), SliceArc);

				}

			}

		}

		#region Public Properties

		[Category("Geometry")]
		public override double Height
		{
			get { return _Height; }
			set
			{
				// Only the sagitta changes; the endpoints stay fixed, so the radius and center
				// move with it.
				_Height = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Angular extent in degrees, measured from the circle center to Start and to End.
		/// Counterclockwise counts downward from Start to End, and clockwise counts upward.
		/// </summary>
		[Category("Geometry")]
		public virtual double Sweep
		{
			get
			{
				//----------------------------
				// Sweep angle
				//----------------------------
				//	Sweep is translated to
				//  directX terms convert
				//  to directX at this level 
				//------------------------------
				// Get the parameters
				//------------------------------
				esgPoint ptCenter = this.CenterCircle;

				double AngleStart, AngleEnd, Sweep;
				AngleStart = ptCenter.Angle(this.Start);
				AngleEnd = ptCenter.Angle(this.End);
				// Example: counterclockwise with Start at 90 and End at 0 gives 90. Start at 10
				// and End at 350 wraps to 10 + (360 - 350) = 20. Clockwise with Start at 350 and
				// End at 10 also gives 20.
				if (ArcDirection == ArcDirections.CounterClockwise)
				{
					if (AngleEnd > AngleStart)
					{
						Sweep = AngleStart + (360 - AngleEnd);
					}
					else
					{
						Sweep = AngleStart - AngleEnd;
					}
				}
				else
				{
					if (AngleStart > AngleEnd)
					{
						Sweep = AngleEnd + (360 - AngleStart);
					}
					else
					{
						Sweep = AngleEnd - AngleStart;
					}
				}
					


				return Sweep;
			}
		}

		/// <summary>
		/// The center of the parent circle
		/// </summary>
		[Category("Geometry")]
		public esgPoint CenterCircle
		{
			get
			{
				// The center lies on the chord's perpendicular at a distance of Radius - height
				// from the chord midpoint, on the side opposite the arc. The integer value of
				// ArcDirection chooses that side. When the height exceeds the radius, the offset
				// is negative and the center crosses to the arc side.
				return this.Center.Project(this.Radius - _Height, this.Angle - (90 * (int)ArcDirection), PointTypes.Vertex);
			}
		}

		/// <summary>
		/// The center of the arc
		/// </summary>
		[Category("Geometry")]
		public esgPoint CenterArc
		{
			get
			{
				// Same perpendicular as CenterCircle but on the opposite side, at a distance equal
				// to the height. This is the point halfway along the arc.
				esgPoint Pt = this.Center.Project(_Height, this.Angle + (90 * (int)ArcDirection), PointTypes.Vertex);

				Pt.PointType = PointTypes.Arc;
				return Pt;
			}
			set
			{
				// Only the distance from the chord midpoint is used. The side of the chord, and
				// therefore the direction, is not changed by this setter.
				_Height = this.Center.Distance(value);
				Invalidate();
			}
		}
		[Category("Geometry")]
		public double Radius
		{
			get
			{
				// Sagitta formula r = (c² + 4h²) / 8h. Example: chord 10 and height 2 give (100 +
				// 16) / 16 = 7.25; chord 10 and height 5 give 5, a semicircle. A height of zero
				// divides by zero.
				return (Math.Pow(this.Length, 2) + 4 * Math.Pow(_Height, 2)) / (8 * _Height);
			}
			set
			{
				// A radius below half the chord cannot span it, so it is raised to exactly half
				// the chord, which makes a semicircle.
				if (value < this.Length / 2)
					value = this.Length / 2;

				// The inverse of the getter, h = r - ½√(4r² - c²). It always returns the smaller
				// of the two possible heights. Example: r 7.25 and chord 10 give 7.25 - ½√110.25 =
				// 7.25 - 5.25 = 2.
				_Height = value - 0.5 * Math.Pow(4 * Math.Pow(value, 2) - Math.Pow(this.CordLength, 2), 0.5);
				Invalidate();
			}
		}
		[Category("Geometry")]
		public double StartAngle
		{
			get
			{
				return this.CenterCircle.Angle(this.Start);
			}
			set
			{
				// The old circle radius is captured before Start moves, because CenterCircle
				// depends on Start.
				double RadiusCircle = this.CenterCircle.Distance(this.Start);
				this.Start = this.CenterCircle.Project(RadiusCircle, value, PointTypes.Vertex);
				// Reassigning the radius recomputes the height for the new chord, so the arc stays
				// on a circle of the same radius.
				this.Radius = RadiusCircle;
				Invalidate();
			}
		}
		[Category("Geometry")]
		public double EndAngle
		{
			get { return this.CenterCircle.Angle(this.End); }
			set
			{
				// Same as StartAngle, but moves End around the circle.
				double RadiusCircle = this.CenterCircle.Distance(this.End);
				this.End = this.CenterCircle.Project(RadiusCircle, value, PointTypes.Vertex);
				this.Radius = RadiusCircle;
				Invalidate();
			}
		}
		[Category("Geometry")]
		public double CordLength
		{
			get { return base.Length; }
		}
		[Category("Geometry")]
		public double ArcLength
		{
			get
			{
				// 2·atan(2h/c) is half the central angle, and the final doubling gives the whole
				// angle. Example: chord 10 and height 5 give atan(1)·2·5·2 = 15.71, half of a
				// circle of radius 5.
				return Math.Atan(_Height / (this.Length / 2)) * 2 * this.Radius * 2;
			}
		}



		public override string GeometryTypeName
		{
			get { return "Arc3pt"; }
		}

		public override Bitmap GeometryGlyph
		{
			get
			{

				return MiraRa.Properties.Resources.GeometryArc;
			}
		}


		#endregion


		//------------------------------------
		// Arc Info
		//------------------------------------
		private void ArcInfo(out esgPoint ptCenter, out double Radius, out double AngleStart, out double AngleEnd, out double Sweep)
		{
			//------------------------
			// Get the Radius
			//------------------------
			Radius = (this.Length * this.Length + 4 * (_Height * _Height)) / (8 * _Height);
			//------------------------
			// Get the Arc Center
			//------------------------
			ptCenter = esgMath.OffsetDistanceDegrees(this.Center, Radius - _Height, this.Angle - (90 * (int)ArcDirection));
			AngleStart = ptCenter.Angle(this.Start);
			AngleEnd = ptCenter.Angle(this.End);
			//------------------------
			// Get the Sweep Angle
			//------------------------
			if (ArcDirection == ArcDirections.CounterClockwise)
			{
				if (AngleEnd > AngleStart)
				{
					Sweep = AngleStart + (360 - AngleEnd);
				}
				else
				{
					Sweep = AngleStart - AngleEnd;
				}
			}
			else
			{
				if (AngleStart > AngleEnd)
				{
					Sweep = AngleEnd + (360 - AngleStart);
				}
				else
				{
					Sweep = AngleEnd - AngleStart;
				}
			}
		}

		public override esgPoint[] BoundingPoints()
		{

			// These are the endpoints and arc midpoint, not the arc's extreme coordinates.
			return new esgPoint[] { this.Start, this.End, this.CenterArc };

		}

		public override string ToString()
		{
			return string.Format("[{0} -> {1}  H:{2}  D:{3}", this.Start, this.End, _Height, ArcDirection);
		}

		//-----------------------------------------------------
		// Gets the candidates for intersection... we must 
		// check to see if intercept points are OnSweep()
		//-----------------------------------------------------
		public bool Intersect(esgLine TheLine, ref esgPoint IntersectPoint, ref esgPoint IntersectPoint2)
		{
			esgPoint Point1, Point2, ptCenter;
			double Radius, AngleStart, AngleEnd, Sweep;

			ptCenter = new esgPoint();
			Radius = 0;
			AngleStart = 0;
			AngleEnd = 0;
			Sweep = 0;

			//-------------------
			// Arc Info
			//-------------------
			ArcInfo(out ptCenter, out Radius, out AngleStart, out AngleEnd, out Sweep);

			//--------------
			// Intersect
			//--------------
			if (IntersectCandidates(TheLine, out Point1, out Point2))
			{
				// Distances are taken before the candidates are filtered, so invalidated points
				// still have a distance.
				double Dist1 = esgMath.Distance(TheLine.Start,Point1);
				double Dist2 = esgMath.Distance(TheLine.Start,Point2);

				//-------------------------------------
				// Intercept on this arc?
				//-------------------------------------
				if (!AngleOnSweep(esgMath.Angle(ptCenter, Point1), AngleStart, Sweep) || !TheLine.OnSegment(ref Point1, 0.1f))
					Point1.Invalidate();

				// A candidate survives only if its center angle is inside the sweep and it lies on
				// the segment within 0.1.
				if (!AngleOnSweep(esgMath.Angle(ptCenter, Point2), AngleStart, Sweep) || !TheLine.OnSegment(ref Point2, 0.1f))
					Point2.Invalidate();

				//-----------------
				// Identify Cases
				//-----------------
				if (!Point1.IsValid && !Point2.IsValid)
				{
					return false;
				}
				else if (Point1.IsValid && Dist1 < Dist2)
				{
					// case1
					IntersectPoint = Point1;
					IntersectPoint2 = Point2;
				}
				else if (Point2.IsValid)
				{
					// case 2
					IntersectPoint = Point2;
					// Reached when Point2 is valid and Point1 is either invalid or not nearer, so
					// Point2 is reported first.
					IntersectPoint2 = Point1;
				}
	            else
				{
					//There is no second point, first point is the only point
					IntersectPoint = Point1;
					IntersectPoint2 = Point2;
				}

				return true;
			}

			return false;
		}


		public esgLine AngleCord(esgPoint Intersect)
		{
			// The line through Intersect perpendicular to its radius is the tangent there. The
			// returned tangent segment extends one radius to each side.
			double AngleCord = esgMath.Angle(this.CenterCircle, Intersect);
			double RadiusCircle = this.Radius;

			return new esgLine(Intersect.Project(RadiusCircle, AngleCord + 90, PointTypes.Vertex), Intersect.Project(RadiusCircle, AngleCord - 90, PointTypes.Vertex), GeometryCategories.None);


		}
		/// <summary>
		/// Throws when the point is not on the arc within 0.0001. The angle is taken from Start in
		/// the arc's direction, wrapped into 0..360.
		/// </summary>
		public double Distance(esgPoint RefPoint)
		{

			// The point must pass OnArc with a tolerance of 0.0001, or an exception is thrown.
			if (!this.OnArc(ref RefPoint, 0.0001))
			{
				throw new Exception("Attemping to get distance to point not on arc");
			}

			double Angle = this.ArcDirection == ArcDirections.Clockwise ? this.CenterCircle.Angle(RefPoint) - this.StartAngle : this.StartAngle - this.CenterCircle.Angle(RefPoint);
			// Arc length is radius times angle in radians. Example: clockwise, radius 5,
			// StartAngle 350 and the point at 20: 20 - 350 = -330, which wraps to 30 degrees,
			// giving 5 × 0.5236 = 2.618.
			return Math.Abs(this.Radius * Radians(FixAngle(Angle)));
		}
		public esgPoint PointAlongArc(double Distance)
		{
			esgPoint PointReturn;
			double Buffer;


			// Converts the distance to a central angle in degrees. Nothing limits the distance, so
			// values beyond ArcLength or below zero give points past End or before Start on the
			// same circle.
			Buffer = Degrees(Distance / this.Radius);

			// This steps from Start toward End: a clockwise arc's angles rise from Start, a
			// counterclockwise arc's fall, also when the sweep crosses 0 degrees.
			if (this.ArcDirection == ArcDirections.Clockwise)
			{
				PointReturn = this.CenterCircle.Project(this.Radius, this.StartAngle + Buffer, PointTypes.Vertex);

			}
			else
			{
				PointReturn = this.CenterCircle.Project(this.Radius, this.StartAngle - Buffer, PointTypes.Vertex);

			}

			return PointReturn;

		}
		/// <summary>
		/// Value overload; it forwards to the ref version, which does not reassign the point.
		/// </summary>
		public bool OnArc(esgPoint ThePoint, double tol = 0.0001)
		{
			return OnArc(ref ThePoint, tol);
		}

		public bool OnArc(ref esgPoint ThePoint, double tol = 0.0001)
		{
			esgPoint ptCenter;
			double dblRadius, dblAngleStart, dblAngleEnd, dblSweep;

			ptCenter = new esgPoint();
			dblRadius = 0;
			dblAngleStart = 0;
			dblAngleEnd = 0;
			dblSweep = 0;

			// Rebuilds the center and sweep so that the angle test and the radius test use the
			// same circle.
			ArcInfo(out ptCenter, out dblRadius, out dblAngleStart, out dblAngleEnd, out dblSweep);

			//--------------------
			// Same angle?
			//--------------------
			if (!AngleOnSweep(esgMath.Angle(ptCenter, ThePoint), dblAngleStart, dblSweep))
				return false;

			//-------------------
			// Same Radius?
			//-------------------
			if (Math.Abs(ptCenter.Distance(this.Start) - ptCenter.Distance(ThePoint)) > tol)
				return false;

			return true;
		}

		public void BreakAtDistance(double Distance, out esgArc3pt Arc1, out esgArc3pt Arc2)
		{
			// Builds each piece from three points: its two ends and its own arc midpoint. The
			// third point fixes both the height and the direction of the new arc.
			esgPoint BreakPoint = this.PointAlongArc(Distance);
			esgPoint MiddleArcArc1 = this.PointAlongArc(Distance / 2);
			// Midpoint of the remaining length, measured from Start: Distance + (ArcLength -
			// Distance) / 2.
			esgPoint MiddleArcArc2 = this.PointAlongArc((this.ArcLength - Distance) / 2 + Distance);


			Arc1 = new esgArc3pt(this.Start, BreakPoint, MiddleArcArc1);
			Arc2 = new esgArc3pt(BreakPoint, this.End, MiddleArcArc2);
		}

		public esgLine LineGeometry
		{
			get
			{
				// Only the chord is returned. Reflective is carried over, and Hide3D is set to
				// true.
				return new esgLine(this.Start, this.End, GeometryCategories.None) { Reflective = this.Reflective, Hide3D = true };
			}
		}

		public override void FlipH(esgPoint Center)
		{
			//------------------
			// NOTE:  Be sure to flip only the points that are 
			//        scaled, don't transform the Arc.X / arc.Y 
			//        directly as they are also scaled
			//------------------

			Start.X = Center.X + (Center.X - Start.X);
			// Mirroring reverses the winding. Swapping Start and End below restores it, so
			// ArcDirection and the height still describe the mirrored arc.
			End.X = Center.X + (Center.X - End.X);
			//------------------------------------
			// make sure 3 pt arc doesn't flip dir
			//------------------------------------
			esgPoint T = this.Start;
			this.Start = this.End;
			this.End = T;

			Invalidate();
		}

		public override void  FlipV(esgPoint Center)
		{
			//------------------
			// NOTE:  Be sure to flip only the points that are 
			//        scaled, don't transform the Arc.X / arc.Y 
			//        directly as they are also scaled
			//------------------

			Start.Y = Center.Y + (Center.Y - Start.Y);
			// Vertical counterpart of FlipH: mirror the Y coordinates, then swap the endpoints.
			End.Y = Center.Y + (Center.Y - End.Y);
			
			//------------------------------------
			// make sure 3 pt arc doesn't flip dir
			//------------------------------------
			esgPoint T = this.Start;
			this.Start = this.End;
			this.End = T;

			Invalidate();
		}

		/// <summary>
		/// Approximates the arc with vertices every half degree from Start, plus an exact final
		/// vertex at End.
		/// </summary>
		public override esgPolyline Polyline()
		{
			//---------------------------
			// Setup the parameters
			//---------------------------
			esgLine CordAtoB = new esgLine(this.Start, this.End, GeometryCategories.None);

			esgPoint PointIntersect = CordAtoB.Center;

			// This path offsets by -90 and measures the sweep as counterclockwise, so a clockwise
			// arc is traced as its reverse and turned back.
			if (ArcDirection == ArcDirections.Clockwise)
			{
				// Reversed swaps the endpoints and turns the arc counterclockwise. Reversing the
				// traced point list restores the order from Start to End.
				esgPolyline Reverse = Reversed().Polyline();
				Reverse.Points.Reverse();
				return Reverse;
			}
			double Radius = (Math.Pow(CordAtoB.Length, 2) + 4 * Math.Pow(_Height, 2)) / (8 * this._Height);
			// The fixed -90 offset matches CenterCircle only for counterclockwise arcs, which is
			// why clockwise ones were redirected above.
			esgPoint PointParent = esgMath.OffsetDistanceDegrees(PointIntersect, Radius - _Height, CordAtoB.Angle - (90));

			//--------------------------
			// Make polyline
			//--------------------------
			esgPolyline TheLines = new esgPolyline(this.Start);
			TheLines.LineStyle = Pens.LightBlue;

			//--------------------------
			// Calculate the sweep
			//--------------------------
			double AngleStart = esgMath.Angle(PointParent, this.Start);
			double AngleEnd = esgMath.Angle(PointParent, this.End);
			double Sweep;
			double TheAngle = esgMath.Angle(PointParent, this.Start);

			// Same counterclockwise sweep rule as the Sweep property.
			if (AngleStart > AngleEnd)
			{
				Sweep = AngleStart - AngleEnd;
			}
			else
			{
				Sweep = AngleStart + (360 - AngleEnd);
			}

			// Pre-adding half a degree makes the first loop pass emit a point exactly at
			// AngleStart. Example: a sweep of 1.2 emits AngleStart, AngleStart - 0.5 and
			// AngleStart - 1.0, then the loop stops and End is added at AngleStart - 1.2.
			TheAngle += .5;

			while (Sweep > 0)
			{
				TheAngle -= .5;
				Sweep -= .5;

				TheLines.Points.Add(PointParent.Project(Radius, TheAngle, PointTypes.Vertex));
			}
			TheLines.Points.Add(PointParent.Project(Radius, AngleEnd, PointTypes.Vertex));
			return TheLines;
		}

		public override esgLine[] Lines()
		{
			return Polyline().Lines();
		}

		#region Distortion

		public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
		{
			// The arc midpoint is scaled about the old chord midpoint before the endpoints move.
			// Because CenterArc's setter measures from the current chord midpoint, the new height
			// is the length of the scaled sagitta vector.
			esgPoint ptCenter = this.CenterArc;

			ptCenter.Scale(this.Center, ScaleX, ScaleY);

			this.CenterArc = ptCenter;
			this.Start.Scale(RefPoint, ScaleX, ScaleY);
			this.End.Scale(RefPoint, ScaleX, ScaleY);
		}
		#endregion

		#region Splits


		/// <summary>
		/// Splits at the arc midpoint into two halves of the same circle.
		/// </summary>
		public void SplitArcCenter(out esgArc3pt Arc1, out esgArc3pt Arc2)
		{
			if (ArcDirection == ArcDirections.CounterClockwise)
			{
				// h/2 is only a starting height; assigning Radius on the next line recomputes the
				// true height of each half from its chord.
				Arc1 = new esgArc3pt(this.Start, this.CenterArc, _Height / 2);
				Arc1.Radius = this.Radius;
				((esgGraphic)Arc1).Copy(this);
				Arc2 = new esgArc3pt(this.CenterArc, this.End, this._Height / 2);
				Arc2.Radius = this.Radius;
				((esgGraphic)Arc2).Copy(this);
			}
			else
			{
				Arc1 = new esgArc3pt(this.Start, this.CenterArc, _Height / 2);
				// The constructor received a positive height and so left the direction
				// counterclockwise; clockwise halves must be set explicitly.
				Arc1.ArcDirection = this.ArcDirection;
				Arc1.Radius = this.Radius;
				((esgGraphic)Arc1).Copy(this);
				Arc2 = new esgArc3pt(this.CenterArc, this.End, this._Height / 2);
				Arc2.ArcDirection = this.ArcDirection;
				Arc2.Radius = this.Radius;
				((esgGraphic)Arc2).Copy(this);
			}
		}

		public IEnumerable<esgArc3pt> SplitArc(esgPoint p, bool returnThisIfNoSplit = true)
		{
			esgArc3pt arc1, arc2;
			if (SplitArc(p, out arc1, out arc2))
			{
				yield return arc1;
				yield return arc2;
			}
			else
			{
				if (returnThisIfNoSplit)
					yield return this;
			}
		}

		/// <summary>
		/// Splits at the angle of p seen from the circle center; p need not lie on the circle.
		/// Returns false when that angle falls outside the sweep.
		/// </summary>
		public bool SplitArc(esgPoint p, out esgArc3pt a, out esgArc3pt b)
		{
			a = null;
			b = null;
			var circ = GetCircle();
			var pCenterLine = new esgLine(circ.Center, p);
			var angleToPoint = pCenterLine.Angle;
			if (ArcDirection == ArcDirections.Clockwise)
			{
				AngleSweepSub360 arc = new AngleSweepSub360(MathUtils.Angle.FromDegrees(StartAngle), MathUtils.Angle.FromDegrees(Sweep), false);
				if (!arc.AngleLiesBetweenSweep(MathUtils.Angle.FromDegrees(angleToPoint))) return false;
				// For clockwise arcs, a is the piece from p to End and b the piece from Start to
				// p, the reverse of the counterclockwise order below.
				a = new esgArc3pt(circ.Center, circ.Radius, angleToPoint, EndAngle, ArcDirections.Clockwise);
				b = new esgArc3pt(circ.Center, circ.Radius, StartAngle, angleToPoint, ArcDirections.Clockwise);
				return true;
			}
			else
			{
				AngleSweepSub360 arc = new AngleSweepSub360(MathUtils.Angle.FromDegrees(StartAngle), MathUtils.Angle.FromDegrees(Sweep), true);
				if (!arc.AngleLiesBetweenSweep(MathUtils.Angle.FromDegrees(angleToPoint))) return false;
				a = new esgArc3pt(circ.Center, circ.Radius, StartAngle, angleToPoint, ArcDirections.CounterClockwise);
				b = new esgArc3pt(circ.Center, circ.Radius, angleToPoint, EndAngle, ArcDirections.CounterClockwise);
				return true;
			}
		}

		/// <param name="closestPoint">closest point - must pre-calculate this</param>
		public bool SplitArc(esgLine splitLine, bool onSegment, esgPoint closestPoint, out esgArc3pt a, out esgArc3pt b)
		{
			a = null;
			b = null;
			esgPoint p0Closest, p1Closest;
			var circ = GetCircle();
			// Fails when the line does not meet the circle or the first result is invalid.
			// Otherwise the split is made at the caller's closestPoint.
			if (!circ.IntersectByDistance(splitLine, closestPoint, out p0Closest, out p1Closest)) return false;
			if (!p0Closest.IsValid) return false;
			return SplitArc(closestPoint, out a, out b);
		}

		/// <summary>
		/// Cuts the arc at every crossing with the given lines and yields the pieces in order from
		/// Start to End. With onSegment set, only crossings on the line segments within 0.1 count.
		/// </summary>
		public IEnumerable<esgArc3pt> SplitArc(IEnumerable<esgLine> splitLines, bool onSegment)
		{
			var circ = GetCircle();
			esgPoint IntersectPoint, IntersectPoint2;
			var intersections = new List<esgPoint>();
			foreach (var splitLine in splitLines)
			{
				if (circ.IntersectCandidates(splitLine, out IntersectPoint, out IntersectPoint2))
				{
					if (IntersectPoint.IsValid && (!onSegment || splitLine.OnSegment(ref IntersectPoint, 0.1f))) intersections.Add(IntersectPoint);
					if (IntersectPoint2.IsValid && (!onSegment || splitLine.OnSegment(ref IntersectPoint2, 0.1f))) intersections.Add(IntersectPoint2);
				}
			}
			if (intersections.Count > 0)
			{
				// minAngle and maxAngle are the endpoint angles as plain numbers. Crossing angles
				// are kept only when strictly between them, then sorted upward.
				var minAngle = ArcDirection == ArcDirections.CounterClockwise ? EndAngle : StartAngle;
				var maxAngle = ArcDirection == ArcDirections.CounterClockwise ? StartAngle : EndAngle;

				var intersectionAngles = intersections.Select(p => new esgLine(circ.Center, p).Angle).Where(a => a > minAngle && a < maxAngle).Select(a => a).OrderBy(a => a).ToList();
				intersectionAngles.Insert(0, minAngle);
				intersectionAngles.Add(maxAngle);
				// The sorted angles rise from min to max. Counterclockwise arcs run from Start at
				// the higher angle, so the list is reversed to keep the pieces in order.
				if (ArcDirection == ArcDirections.CounterClockwise) intersectionAngles.Reverse();
				foreach (var t in intersectionAngles.MovingWindow(2))
				{
					// Each window of two angles from MovingWindow becomes one arc on the same
					// circle, with the same direction.
					yield return new esgArc3pt(circ.Center, circ.Radius, t[0], t[1], ArcDirection);
				}
			}
			else
			{
				// With no crossings at all, the result is a copy of this arc.
				yield return this.Clone() as esgArc3pt;
			}
		}

		#endregion


		#region Handles
		public override int HandleCount
		{
			get
			{
				return 3;
			}
		}
		public override esgPoint GetHandle(int handleNumber, double Scale)
		{
			if (handleNumber == 1)
			{
				return this.Start;
			}
			else if (handleNumber == 2)
			{
				// Handle 2 is the arc midpoint, computed the same way as CenterArc.
				esgPoint Pt = this.Center.Project(this._Height, this.Angle + (90 * (int)ArcDirection), PointTypes.Vertex);

				Pt.PointType = PointTypes.Arc;
				return Pt;
			}
			else
			{
				return this.End;
			}
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			if (handleNumber == 1 || handleNumber == 2 || handleNumber == 3)
			{
				return Cursors.SizeAll;
			}
			else
			{
				return Cursors.Default;
			}
		}
		/// <summary>
		/// Moving handle 1 or 3 moves an endpoint and keeps the height, so the curve reshapes
		/// around the new chord. Handle 2 resets the height and direction from the dragged point.
		/// </summary>
		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{

			//------------------------
			// Setup the Parameters
			//------------------------
			esgLine CordAtoB = new esgLine(this.Start, this.End, GeometryCategories.None);

			if (handleNumber == 1)
				this.Start = point;
			else if (handleNumber == 2)
			{
				// The height becomes the distance to the chord midpoint. This matches the sagitta
				// only when the point lies on the chord's perpendicular.
				_Height = esgMath.Distance(CordAtoB.Center, point);
				//------------------
				// Reverse if needed
				//------------------

				if (PointOnSide(point) == LineSides.Right)
				{
					ArcDirection = ArcDirections.CounterClockwise;
				}
				else
				{
					ArcDirection = ArcDirections.Clockwise;
				}
			}
			else
				this.End = point;

			Invalidate();
		}
		#endregion

		#region Geometry Move
		public override void Move(double deltaX, double deltaY, RenderSurface surface)
		{
			// Both endpoints shift by the same amount, and the height is relative to the chord, so
			// the whole arc translates rigidly.
			Start.X += deltaX;
			Start.Y += deltaY;
			End.X += deltaX;
			End.Y += deltaY;
			Invalidate();
		}
		#endregion

		#region Interactive Region
		protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			AreaPath = new GraphicsPath();
			AddArcToAreaPath(Surface, AreaPath, this);


			if (FillStyle == null)
			{
				try
				{

					// An unfilled arc is only a curve, so its path is widened by AreaPen into a
					// band that can be hit. If Widen throws, the unwidened path is used.
					AreaPath.Widen(AreaPen);
				}
				catch
				{
					// if area can't be widened
				}
			}
			AreaRegion = new Region(AreaPath);
		}

		/// <summary>
		/// Adds the arc to a path in view coordinates, always starting at Start. GDI+ angles run
		/// the opposite way to world angles, so the start angle becomes 360 minus the world angle.
		/// The final sweep is positive for counterclockwise arcs and negative for clockwise ones.
		/// </summary>
		public static void AddArcToAreaPath(RenderSurface Surface, GraphicsPath Path, esgArc3pt Arc)
		{
			//---------------------------
			// Get the values
			//---------------------------
			esgPoint ptCenter = Arc.CenterCircle;
			double Sweep = Arc.Sweep;
			double TheAngle = ptCenter.Angle(Arc.Start);

			if (Arc.ArcDirection == ArcDirections.CounterClockwise)
				Sweep *= -1;

			//---------------------------
			// Convert the parameteres
			//---------------------------
			ptCenter = (esgPoint)Surface.TransWorldToView(ptCenter);

			//------------------------------
			// Converting the radius
			//------------------------------
			double Radius = Surface.TransWorldToView(Arc.Radius);
			RectangleF BoundingRectangle = new RectangleF((float)(ptCenter.X - Radius), (float)(ptCenter.Y - Radius), (float)(Radius * 2), (float)(Radius * 2));

			//---------------------
			// Drawing the arc
			//---------------------
			if (Sweep < 360 && BoundingRectangle.Width > 0 && BoundingRectangle.Height > 0)
			{
				// convert to directX Circle angles
				TheAngle = FixAngle(360 - TheAngle);
				Path.AddArc(BoundingRectangle, (float)TheAngle, (float)-Sweep);
			}
		}

		/// <summary>
		/// Uses world coords to add arc to path
		/// </summary>
		/// <param name="Path"></param>
		/// <param name="Arc"></param>
		public static void AddArcToAreaPath(GraphicsPath Path, esgArc3pt Arc)
		{
			//---------------------------
			// Get the values
			//---------------------------
			esgPoint ptCenter = Arc.CenterCircle;
			// World-coordinate variant: angles are used unconverted, and the sweep is negative for
			// counterclockwise arcs, matching their decreasing world angles from Start.
			double Sweep = Arc.Sweep;
			double TheAngle = ptCenter.Angle(Arc.Start);

			if (Arc.ArcDirection == ArcDirections.CounterClockwise)
				Sweep *= -1;

			//------------------------------
			// Converting the radius
			//------------------------------
			double Radius = Arc.Radius;
			RectangleF BoundingRectangle = new RectangleF((float)(ptCenter.X - Radius), (float)(ptCenter.Y - Radius), (float)(Radius * 2), (float)(Radius * 2));

			//---------------------
			// Drawing the arc
			//---------------------
			if (Sweep < 360 && BoundingRectangle.Width > 0 && BoundingRectangle.Height > 0)
			{
				Path.AddArc(BoundingRectangle, (float)TheAngle, (float)Sweep);
			}
		}

		#endregion



		#region Serialize


		public esgArc3pt CloneGeometry()
		{
			// The height is positive here, so the constructor keeps the counterclockwise default
			// until the initializer assigns ArcDirection.
			var a = new esgArc3pt(this.Start, this.End, _Height) { Reflective = this.Reflective, ArcDirection = this.ArcDirection };
			return a;

		}

		public override esgGraphic Clone()
		{
			esgArc3pt Temp = new esgArc3pt();

			Temp.Copy(this);

			return Temp;
		}

		/// <summary>
		/// Copies the arc's own fields, then lets esgLine copy the rest.
		/// </summary>
		public void Copy(esgArc3pt Source)
		{
			_Height = Source._Height;
			this.ArcDirection = Source.ArcDirection;
			this.FillMode = Source.FillMode;
			base.Copy(Source);
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			base.XMLNodeSave(Node);

			Node.AddAttribute("Height", this._Height);
			Node.AddAttribute("ArcDirection", (int)this.ArcDirection);
			// CenterCircle is written for readers of the file. XMLNodeLoad does not read it back
			// and recomputes the center from the endpoints and height.
			Node.AddAttribute("CenterCircle", this.CenterCircle.XMLString);


		}
		public override void XMLNodeLoad(XmlElement Node)
		{

			base.XMLNodeLoad(Node);

			this._Height = Node.GetAttributeDouble("Height");
			this.ArcDirection = (ArcDirections)Node.GetAttributeInt("ArcDirection");
			// A stored direction value of 0 is read as counterclockwise.
			if (this.ArcDirection == 0)
				this.ArcDirection = ArcDirections.CounterClockwise;
		}
		#endregion

		#region DXF Export

		/// <summary>
		/// Writes a DXF ARC entity: handle, layer "0", center point, radius (group 40), start angle
		/// (group 50) and end angle (group 51).
		/// </summary>
		public override void DxfExport(StringBuilder Buffer)
		{
			Buffer.AppendLine("0");
			Buffer.AppendLine("ARC");
			Buffer.AppendLine(DXF.DatabaseHandle());
			// Layer Name
			Buffer.AppendLine("8");
			Buffer.AppendLine("0");

			Buffer.AppendLine(DXF.ExportPoint(0, this.CenterCircle));

			// Circle Radius
			Buffer.AppendLine("40");
			Buffer.AppendLine(this.Radius.ToString(esgMath.NeutralNumberFormat));

			// DXF arcs run counterclockwise in increasing angle from group 50 to group 51. Here
			// counterclockwise arcs run through decreasing angles, so End's angle is written as
			// the DXF start and Start's angle as the DXF end.
			if (ArcDirection == ArcDirections.CounterClockwise)
			{
				// Start Angle
				Buffer.AppendLine("50");
				Buffer.AppendLine(this.CenterCircle.Angle(this.End).ToString(esgMath.NeutralNumberFormat));

				// End Angle
				Buffer.AppendLine("51");
				Buffer.AppendLine(this.CenterCircle.Angle(this.Start).ToString(esgMath.NeutralNumberFormat));
			}
			else
			{
				// Start Angle
				Buffer.AppendLine("50");
				Buffer.AppendLine(this.CenterCircle.Angle(this.Start).ToString(esgMath.NeutralNumberFormat));

				// End Angle
				Buffer.AppendLine("51");
				Buffer.AppendLine(this.CenterCircle.Angle(this.End).ToString(esgMath.NeutralNumberFormat));
			}
		}

		#endregion

		#region Snap


		public override bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{

			esgPoint Snap;

			PointSnap = esgPoint.EmptyPoint;
			// Snaps only to the arc midpoint, and only within Tolerance of PointRef.
			Snap = this.CenterArc;

			// Check for tolerance
			if (Snap.Distance(PointRef) <= Tolerance)
			{
				PointSnap = Snap;
				return true;
			}
			else
				return false;
		}


		public override bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{

			double pt_angle;

			esgPoint PointAt;
			esgPoint ptCenter;

			double dblRadius, dblAngleStart, dblAngleEnd, dblSweep;


			PointSnap = esgPoint.EmptyPoint;

			ptCenter = new esgPoint();
			dblRadius = 0;
			dblAngleStart = 0;
			dblAngleEnd = 0;
			dblSweep = 0;

			// Arc Info
			ArcInfo(out ptCenter, out dblRadius, out dblAngleStart, out dblAngleEnd, out dblSweep);

			// Angle
			pt_angle = ptCenter.Angle(PointRef);

			// Tolerance check
			if (AngleOnSweep(pt_angle, dblAngleStart, dblSweep) && System.Math.Abs(dblRadius - (ptCenter.Distance(PointRef))) <= Tolerance)
			{
				// Projects PointRef radially onto the circle. This is accepted only when
				// PointRef's angle is inside the sweep and its distance from the circle is within
				// Tolerance.
				PointAt = ptCenter.Project(dblRadius, pt_angle, PointTypes.Vertex);
				PointSnap = PointAt;
				return true;
			}
			else
				return false;
		}
		#endregion

		#region Utility

		/// <summary>
		/// a line intersects the circle at most at 2 points
		/// </summary>
		public bool IntersectCandidates(esgLine TheLine, out esgPoint ptIntercept1, out esgPoint ptIntercept2)
		{
			ptIntercept1 = new esgPoint();
			ptIntercept2 = new esgPoint();

			//find arc center
			double Radius = (Math.Pow(this.Length, 2) + 4 * Math.Pow(_Height, 2)) / (8 * this._Height);
			// Candidates are found on the full circle; deciding whether they lie on the arc is
			// left to the caller.
			esgPoint PointParent = esgMath.OffsetDistanceDegrees(Center, Radius - _Height, Angle - (90 * (int)ArcDirection));

			//------------------------
			// Find the Slope/Offset
			//------------------------
			double Ly = Math.Round(TheLine.End.Y, 6) - Math.Round(TheLine.Start.Y, 6);
			// Rounding to six places makes a line whose X coordinates differ only beyond that
			// precision count as vertical. If both differences round to zero, m is NaN, the
			// radical is NaN, and the method returns false.
			double Lx = Math.Round(TheLine.End.X, 6) - Math.Round(TheLine.Start.X, 6);

			double m = Ly / Lx;
			double b = TheLine.Start.Y - (m * TheLine.Start.X);
			//-----------
			// Radical
			//-----------
			double ax = m * m + 1;
			// Substituting y = mx + b into (x - cx)² + (y - cy)² = R² gives (m² + 1)x² + (2m(b -
			// cy) - 2cx)x + cx² + (b - cy)² - R² = 0. Example: center (0,0), R 5, line y = x gives
			// 2x² - 25 = 0, so x = ±3.536.
			double bx = -2 * PointParent.X + m * ((b - PointParent.Y) * 2);
			double cx = Math.Pow(PointParent.X, 2) + Math.Pow(b - PointParent.Y, 2) - Math.Pow(Radius, 2);
			// a NaN radical means no intersection
			double radical = Math.Sqrt((Math.Pow(bx, 2) - (4 * ax * cx)));

			//-------------------------------
			// is the line vertical?
			//-------------------------------
			if (double.IsInfinity(m))
			{
				//math
				ax = 1;
				// For a vertical line x = x0, the quadratic is solved in y instead: y² - 2cy·y +
				// (x0 - cx)² + cy² - R² = 0.
				bx = 2 * PointParent.Y;
				cx = Math.Pow(TheLine.Start.X, 2) + (TheLine.Start.X * -PointParent.X * 2) + Math.Pow(-PointParent.X, 2) + Math.Pow(-PointParent.Y, 2) - Math.Pow(Radius, 2);
				radical = Math.Sqrt((Math.Pow(bx, 2) - (4 * ax * cx)));

				ptIntercept1.X = TheLine.Start.X;
				ptIntercept1.Y = -(-bx + radical) / (2 * ax);

				// NaN means the vertical line misses the circle. A tangent vertical line returns
				// two equal points.
				if (double.IsNaN(ptIntercept1.Y))
				{
					return false;
				}


				ptIntercept2.X = TheLine.Start.X;
				ptIntercept2.Y = -(-bx - radical) / (2 * ax);


				return true;
			}
			else if (double.IsNaN(radical) || radical <= 0)
			{
				// No cross point
				return false;
			}

			// A non-vertical tangent, where the radical is exactly 0, was already rejected above,
			// so both roots here are distinct.
			ptIntercept1.X = (-bx - radical) / (2 * ax);
			ptIntercept1.Y = (m * ptIntercept1.X) + b;

			ptIntercept2.X = (-bx + radical) / (2 * ax);
			ptIntercept2.Y = (m * ptIntercept2.X) + b;

			return true;
		}


		/// <summary>
		/// Tests whether an angle lies within the sweep that starts at SweepStart and runs in the
		/// arc's direction. The range is split in two when it wraps past 0 or 360 degrees.
		/// </summary>
		private bool AngleOnSweep(double TheAngle, double SweepStart, double SweepDegrees)
		{
			//--------------------
			// Sweep Positive?
			//--------------------
			if (ArcDirection == ArcDirections.CounterClockwise)
			{
				if (SweepStart - SweepDegrees < 0)
				{
					// Example: start 10 and sweep 30 span -20..10, so angles from 0 to 10 and
					// angles above 340 both pass.
					return ((TheAngle <= SweepStart && TheAngle >= (SweepStart - SweepDegrees)) || TheAngle > FixAngle(SweepStart - SweepDegrees));
				}
				else
				{
					return TheAngle <= SweepStart && TheAngle >= (SweepStart - SweepDegrees);
				}
			}
			else
			{
				if ((SweepStart + SweepDegrees) > 360)
				{
					// Example: start 350 and sweep 20 span 350..370, so angles from 350 up and
					// angles below 10 both pass.
					return ((TheAngle >= SweepStart && TheAngle <= (SweepStart + SweepDegrees)) || TheAngle < FixAngle(SweepStart + SweepDegrees));
				}
				else
				{
					return (TheAngle >= SweepStart && TheAngle <= (SweepStart + SweepDegrees));
				}
			}
		}

		#endregion

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			if (!(Compare is esgArc3pt))
			{
				return false;
			}
			esgArc3pt CompareTo = (esgArc3pt)Compare;

			// Height is compared with exact double equality, with no tolerance.
			return this.Start == CompareTo.Start && this.End == CompareTo.End
				&& this._Height == CompareTo._Height && this.ArcDirection == CompareTo.ArcDirection;
		}

		public esgCircle GetCircle()
		{
			// This is the full circle the arc lies on, not the arc alone.
			return new esgCircle(CenterCircle, Radius);
		}

		public override esgCompositPolyline GetCompositePolyline()
		{
			var polyline = new esgCompositPolyline();
			polyline.AddPoint(StartPoint);
			// The middle vertex is the arc midpoint, typed as Arc so the three points describe the
			// curve.
			polyline.AddPoint( CenterArc, PointTypes.Arc);
			polyline.AddPoint(EndPoint);
			return polyline;
		}

		public esgCompositPolygon ToClosedCompositePolygon()
		{
			esgCompositPolygon p = new esgCompositPolygon();
			p.AddPoint(StartPoint);
			p.AddPoint(CenterArc, PointTypes.Arc);
			p.AddPoint(EndPoint);
			p.ClosePolygon();
			return p;
		}

        public override esgRectangle BoundingRectangle()
        {
            // This is the bounding box of the whole circle, so it can be larger than the arc's own
            // extent.
            return GetCircle().BoundingRectangle();
        }

	    public override void Transform(Matrix2 m)
	    {
	        var centerArc = this.CenterArc.CloneAndTransform(m);
	        var s = this.Start.CloneAndTransform(m);
            var e = this.End.CloneAndTransform(m); 
            // The endpoints are assigned before CenterArc, because the CenterArc setter measures
            // the height from the new chord midpoint.
            this.Start = s;
	        this.End = e;
            this.CenterArc = centerArc;
            // A reflection reverses the winding.
            if (m.ContainsFlip())
                this.ArcDirection =  this.ArcDirection == ArcDirections.Clockwise ? ArcDirections.CounterClockwise : ArcDirections.Clockwise;
        }
        
        public esgPoint ClosestPointToArc(esgPoint p)
        {
            var circ = this.GetCircle();
            var pointCenterVector = p - circ.Center;
            // Every point of the circle is equally close to its center, so the arc midpoint is
            // returned in that case.
            if(pointCenterVector.X == 0 && pointCenterVector.Y == 0)
            {
                return this.CenterArc;
            }
            var angleOfTangentVector = pointCenterVector.AngleWithXAxis;
            var projectedPoint = circ.Center.Project(circ.Radius, angleOfTangentVector, PointTypes.Vertex);
            if(OnArc(projectedPoint))
            {
                return projectedPoint;
            }
            // When the radial projection falls outside the sweep, the nearer endpoint is the
            // closest point on the arc.
            return (p.Distance(this.StartPoint) < p.Distance(this.EndPoint)) ? this.StartPoint : this.EndPoint;
        }

        public double TangentAngleAtPoint(esgPoint p)
        {
            var circ = this.GetCircle();
            var pointCenterVector = p - circ.Center;
            if (pointCenterVector.X == 0 && pointCenterVector.Y == 0)
            {
                return 0;
            }
            var angleOfTangentVector = pointCenterVector.AngleWithXAxis;
            // The tangent is perpendicular to the radius: -90 for counterclockwise arcs and +90
            // for clockwise ones. The result is not wrapped into 0..360.
            return (this.ArcDirection == ArcDirections.CounterClockwise) ? angleOfTangentVector - 90 : angleOfTangentVector + 90;
        }

	    public static ArcDirections ReverseArcDirection(ArcDirections direction)
	    {
	        return direction == ArcDirections.CounterClockwise ? ArcDirections.Clockwise : ArcDirections.CounterClockwise;
	    }

	    public esgArc3pt Reversed()
	    {
	        // Same circle and the same set of points, traversed from the other end. The height is
	        // unchanged.
	        var a = this.Clone() as esgArc3pt;
            a.Start = this.End;
	        a.End = this.Start;
	        a.ArcDirection = ReverseArcDirection(this.ArcDirection);
	        return a;
	    }


        public IEnumerable<esgPoint> Points
        {
            get
            {
                return new[] { this.Start, this.CenterArc, this.End };
            }
        }

        /// <summary>
        /// True when p is inside the circle and on the right side of the chord. The chord is taken
        /// from Start to End for counterclockwise arcs and from End to Start for clockwise ones.
        /// </summary>
        public bool ClosedArcContainsPoint(esgPoint p)
        {
            var circ = this.GetCircle();
            if(!circ.ContainsPoint(p))
            {
                return false;
            }
            var side = this.ArcDirection == ArcDirections.Clockwise ? new esgLine(this.End, this.Start).PointOnSide(p) : new esgLine(this.Start, this.End).PointOnSide(p);

            if(side == LineSides.Right)
            {
                return true; // point on circle and does not cross the direction of the arc midpoint
            }
            return false;
        }

        public static IEnumerable<esgPoint> IntersectArcsMax2Intersects(esgArc3pt a, esgArc3pt b)
        {
            // parallel case and disjoint circle case produce no intersections
            if (a.CenterCircle == b.CenterCircle)
            {
                if (a.Radius == b.Radius && a.Center == b.Center)
                {
                    // Same center, same radius and same chord midpoint are treated as identical
                    // arcs.
                    throw new ArgumentException(); // identical arcs - best to check for this before calling
                }
                yield break;
            }
            var aCircle = a.GetCircle();
            var bCircle = b.GetCircle();
            var has_1_or_2_intersections = esgCircle.IntersectCircles(aCircle, bCircle, out var i0, out var i1);
            if(!has_1_or_2_intersections)
            {
                yield break;
            }
            // note this case won't catch a1==b1 or a2==b2 but we assume intersect points are not redundant
            if (a.OnArc(i0) && b.OnArc(i0))
            {
                yield return i0;
            }
            if(a.OnArc(i1) && b.OnArc(i1))
            {
                yield return i1;
            }
        }

        public MathUtils.Geometry.Primitives.ArcSegment2D GetArcSegment2D()
        {
            // Converts to the library's three-point arc form: Start, arc midpoint, End.
            return new MathUtils.Geometry.Primitives.ArcSegment2D(this.StartPoint.ToVPoint2D(), this.CenterArc.ToVPoint2D(), this.EndPoint.ToVPoint2D());
       }

	    public override MathUtils.Geometry.ICurve2D GetCurve2D()
	    {
	        return this.GetArcSegment2D();
	    }
	}
}
