/*
 * Models a 2D straight segment between two point fields, Start and End, and supplies everything
 * the drawing program needs from it: bounds, angle and length, moving, rotating, flipping,
 * snapping, alignment, intersection and distance queries, and export to XML, SVG and DXF. Several
 * queries use the implicit-form coefficients m_A, m_B and m_C, which SetUpABC derives from the
 * endpoints. Every method here that reads them calls SetUpABC first, so assigning Start or End
 * directly needs no extra step. Angles are in degrees: a line pointing along +X reads 0 and one
 * along +Y reads 90. FindIntersection treats the segment as a beam from Start toward End, and
 * IntersectClosest builds on it to pick the nearest hit across a set of graphics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using MiraRa.Utilities;
using SYTAREX.Services;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;

namespace MiraRa
{
	/// <summary>
	/// Bit flags read by Extend. Both sets both bits. StraightLineRay has the same value as End
	/// (2), so passing it extends only the End side.
	/// </summary>
	[Flags]
	public enum LineExtensions
	{
		None = 0,
		Start = 1,
		End = 2,
		Both = Start | End,
		StraightLineRay = End
	}

	/// <summary>
	/// The endpoints are value types (esgPoint is used as esgPoint?), so each assignment copies a
	/// point, and setters such as Top edit the stored field in place.
	/// </summary>
	public class esgLine : esgGraphic, IDXF, ISnapHelper, IAlignmentHelper, ILength
	{
		/// <summary>
		/// Leaves both ends at the origin. m_A, m_B and m_C stay zero until some method calls
		/// SetUpABC.
		/// </summary>
		public esgLine()
		{
			this.CanRayTrace = true;
		}

		/// <summary>
		/// Every full constructor ends by computing the coefficients once and letting each point
		/// run its own Validate.
		/// </summary>
		public esgLine(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY)
		{
			this.CanRayTrace = true;
			this.Color = Color;
			this.Weight = Weight;
			this.Start = new esgPoint(StartX, StartY, PointTypes.Vertex);
			this.End = new esgPoint(EndX, EndY, PointTypes.Vertex);
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(Pen Pen, double StartX, double StartY, double EndX, double EndY)
		{
			this.CanRayTrace = true;
			this.LineStyle = Pen;
			this.Start = new esgPoint(StartX, StartY, PointTypes.Vertex);
			this.End = new esgPoint(EndX, EndY, PointTypes.Vertex);
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(double StartX, double StartY, double EndX, double EndY)
		{
			this.CanRayTrace = true;
			this.Start = new esgPoint(StartX, StartY, PointTypes.Vertex);
			this.End = new esgPoint(EndX, EndY, PointTypes.Vertex);
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(esgPoint Start, esgPoint End, GeometryCategories Category = GeometryCategories.None)
		{
			this.CanRayTrace = true;
			this.Start = Start;
			this.End = End;
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(esgPoint Start, double distance, double angle, GeometryCategories Category = GeometryCategories.None)
		{
			this.CanRayTrace = true;
			this.Start = Start;
			// End is Start projected by distance along angle degrees, so the new line starts at
			// Start with that length and direction.
			this.End = Start.Project(distance, angle, PointTypes.Vertex);
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(Color Color, float Weight, esgPoint Start, esgPoint End)
		{
			this.CanRayTrace = true;
			this.Color = Color;
			this.Weight = Weight;
			this.Start = Start;
			this.End = End;
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(Pen Pen, esgPoint Start, esgPoint End)
		{
			this.CanRayTrace = true;
			this.LineStyle = Pen;
			this.Start = Start;
			this.End = End;
			this.SetUpABC();
			this.ValidatePoints();
		}

		public esgLine(esgLine line)
		{
			// Copies only the two endpoint values, so the new line shares no points with the
			// source. Style, CanRayTrace and the coefficients keep their defaults.
			this.Start = line.Start;
			this.End = line.End;
		}

		public esgLine(LineSegment2D line)
		{
			// Like the copy constructor, this takes only the endpoints, here converted from the
			// LineSegment2D points.
			this.Start = line.StartPoint.ToEsgPoint();
			this.End = line.EndPoint.ToEsgPoint();
		}

		public static esgLine FromCenterPoint(esgPoint lineCenter, double angle_deg, double totalLineLength)
		{
			// Both ends sit half the length from the center, Start at angle_deg + 180 and End at
			// angle_deg, so the line passes through lineCenter. For example, totalLineLength 10
			// puts each end 5 from the center.
			return new esgLine(lineCenter.Project(totalLineLength / 2.0, angle_deg + 180.0, PointTypes.Vertex), lineCenter.Project(totalLineLength / 2.0, angle_deg, PointTypes.Vertex), GeometryCategories.None);
		}

		[TypeConverter(typeof(PointPConverter))]
		[Category("Geometry")]
		public esgPoint StartPoint
		{
			get
			{
				return this.Start;
			}
			set
			{
				this.Start = value;
			}
		}

		[Category("Geometry")]
		[TypeConverter(typeof(PointPConverter))]
		public esgPoint EndPoint
		{
			get
			{
				return this.End;
			}
			set
			{
				this.End = value;
			}
		}

		/// <summary>
		/// When no pen is stored, the getter builds one from Color and Weight. That pen is made
		/// anew on each read and is not kept in the base.
		/// </summary>
		public override Pen LineStyle
		{
			get
			{
				Pen pen = base.LineStyle;
				Pen result;
				if (pen == null)
				{
					result = new Pen(this.Color, this.Weight);
				}
				else
				{
					result = pen;
				}
				return result;
			}
			set
			{
				base.LineStyle = value;
			}
		}

		[DisplayName("Length (IN)")]
		[Category("Imperial")]
		public double LengthIN
		{
			get
			{
				return this.MMtoIN(this.Length);
			}
			set
			{
				this.Length = this.INtoMM(value);
			}
		}

		[Category("Geometry")]
		public double Top
		{
			get
			{
				double result;
				if (this.Start.Y > this.End.Y)
				{
					result = this.Start.Y;
				}
				else
				{
					result = this.End.Y;
				}
				return result;
			}
			set
			{
				if (this.Start.Y > this.End.Y)
				{
					this.Start.Y = value;
				}
				else
				{
					this.End.Y = value;
				}
			}
		}

		[Category("Geometry")]
		public double Left
		{
			get
			{
				double result;
				if (this.Start.X < this.End.X)
				{
					result = this.Start.X;
				}
				else
				{
					result = this.End.X;
				}
				return result;
			}
			set
			{
				if (this.Start.X < this.End.X)
				{
					this.Start.X = value;
				}
				else
				{
					this.End.X = value;
				}
			}
		}

		[Category("Geometry")]
		public double Bottom
		{
			get
			{
				double result;
				if (this.Start.Y < this.End.Y)
				{
					result = this.Start.Y;
				}
				else
				{
					result = this.End.Y;
				}
				return result;
			}
			set
			{
				if (this.Start.Y < this.End.Y)
				{
					this.Start.Y = value;
				}
				else
				{
					this.End.Y = value;
				}
			}
		}

		[Category("Geometry")]
		public double Right
		{
			get
			{
				double result;
				if (this.Start.X > this.End.X)
				{
					result = this.Start.X;
				}
				else
				{
					result = this.End.X;
				}
				return result;
			}
			set
			{
				if (this.Start.X > this.End.X)
				{
					this.Start.X = value;
				}
				else
				{
					this.End.X = value;
				}
			}
		}

		/// <summary>
		/// Corners of the axis-aligned box around the segment, built from Left, Top, Right, Bottom
		/// and Center, so they need not lie on the line. For example, (0,0)-(4,2) gives TopLeft
		/// (0,2).
		/// </summary>
		[Category("Geometry")]
		public esgPoint TopLeft
		{
			get
			{
				return new esgPoint(this.Left, this.Top, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint TopCenter
		{
			get
			{
				return new esgPoint(this.Center.X, this.Top, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint BottomCenter
		{
			get
			{
				return new esgPoint(this.Center.X, this.Bottom, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint LeftCenter
		{
			get
			{
				return new esgPoint(this.Left, this.Center.Y, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint RightCenter
		{
			get
			{
				return new esgPoint(this.Right, this.Center.Y, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint BottomRight
		{
			get
			{
				return new esgPoint(this.Right, this.Bottom, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint TopRight
		{
			get
			{
				return new esgPoint(this.Right, this.Top, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public esgPoint BottomLeft
		{
			get
			{
				return new esgPoint(this.Left, this.Bottom, PointTypes.Vertex);
			}
		}

		/// <summary>
		/// Absolute X extent. The setter places End at Start.X + value, so a positive value leaves
		/// End to the right of Start whichever side it was on before.
		/// </summary>
		[Category("Geometry")]
		public virtual double Width
		{
			get
			{
				return System.Math.Abs(this.End.X - this.Start.X);
			}
			set
			{
				this.End.X = this.Start.X + value;
			}
		}

		/// <summary>
		/// Absolute Y extent. The setter places End at Start.Y - value, that is, value below Start.
		/// For a line drawn upward this reverses its vertical direction.
		/// </summary>
		[Category("Geometry")]
		public virtual double Height
		{
			get
			{
				return System.Math.Abs(this.End.Y - this.Start.Y);
			}
			set
			{
				this.End.Y = this.Start.Y - value;
			}
		}

		[Category("Geometry")]
		public override esgPoint Center
		{
			get
			{
				return new esgPoint(this.Start.X + (this.End.X - this.Start.X) / 2.0, this.Start.Y + (this.End.Y - this.Start.Y) / 2.0, PointTypes.Vertex);
			}
			set
			{
				esgPoint offset = value - this.Center;
				this.Move(offset.X, offset.Y, null);
			}
		}

		[DisplayName("Length (mm)")]
		[Category("Metric")]
		public virtual double Length
		{
			get
			{
				return esgMath.Distance(this.Start, this.End);
			}
			set
			{
				this.End = this.Start.Project(value, this.Angle, PointTypes.Vertex);
			}
		}

		[Category("Geometry")]
		public virtual double AngleOnCenter
		{
			get
			{
				// atan2 of the absolute deltas gives an angle in 0..90. The branches below move it
				// into the right quadrant.
				double angle = 57.29577951308232 * System.Math.Atan2(System.Math.Abs(this.Start.Y - this.End.Y), System.Math.Abs(this.Start.X - this.End.X));
				// Worked example: Start (0,0) to End (-1,1) gives 45 from atan2, which this branch
				// turns into 135. End (1,-1) instead takes the third branch and gives 315.
				if (this.End.X <= this.Start.X && this.End.Y >= this.Start.Y)
				{
					angle = 180.0 - angle;
				}
				else if (this.End.X <= this.Start.X && this.End.Y <= this.Start.Y)
				{
					angle = 180.0 + angle;
				}
				else if (this.End.X >= this.Start.X && this.End.Y <= this.Start.Y)
				{
					angle = 360.0 - angle;
				}
				// A line pointing along +X with equal Y values falls into the 360 - angle branch
				// and yields 360. That is folded back to 0, so results stay in [0, 360).
				if (angle == 360.0)
				{
					angle = 0.0;
				}
				return angle;
			}
			set
			{
				esgPoint center = this.Center;
				double halfLength = this.Length / 2.0;
				this.Start = center.Project(halfLength, value + 180.0, PointTypes.Vertex);
				this.End = center.Project(halfLength, value, PointTypes.Vertex);
				this.Invalidate();
			}
		}

		public double TangentAngle
		{
			get
			{
				// Passes the signed atan2 of the raw deltas, without the quadrant folding Angle
				// does. For End (1,-1) from the origin it passes -pi/4 to Angles.Degrees.
				return Angles.Degrees(System.Math.Atan2(this.End.Y - this.Start.Y, this.End.X - this.Start.X));
			}
		}

		[Category("Geometry")]
		public virtual double Angle
		{
			get
			{
				double angle = 57.29577951308232 * System.Math.Atan2(System.Math.Abs(this.Start.Y - this.End.Y), System.Math.Abs(this.Start.X - this.End.X));
				if (this.End.X <= this.Start.X && this.End.Y >= this.Start.Y)
				{
					angle = 180.0 - angle;
				}
				else if (this.End.X <= this.Start.X && this.End.Y <= this.Start.Y)
				{
					angle = 180.0 + angle;
				}
				else if (this.End.X >= this.Start.X && this.End.Y <= this.Start.Y)
				{
					angle = 360.0 - angle;
				}
				if (angle == 360.0)
				{
					angle = 0.0;
				}
				return angle;
			}
			set
			{
				// Keeps Start and Length and re-projects End along the new direction.
				this.End = this.Start.Project(this.Length, value, PointTypes.Vertex);
				this.Invalidate();
			}
		}

		public override string GeometryTypeName
		{
			get
			{
				return "Line";
			}
		}

		public override Bitmap GeometryGlyph
		{
			get
			{
				return global::MiraRa.Properties.Resources.GeometryLine;
			}
		}

		public override void Align(esgPoint ReferencePoint, AlignmentModes Mode)
		{
			// Each mode sets only one axis offset: Top, Middle and Bottom move the line
			// vertically, Left, Center and Right horizontally. Any other mode moves it by (0,0).
			double X = 0.0;
			double Y = 0.0;
			if (Mode == AlignmentModes.Top)
			{
				Y = ReferencePoint.Y - this.Top;
			}
			else if (Mode == AlignmentModes.Middle)
			{
				Y = ReferencePoint.Y - this.Center.Y;
			}
			else if (Mode == AlignmentModes.Bottom)
			{
				Y = ReferencePoint.Y - this.Bottom;
			}
			else if (Mode == AlignmentModes.Left)
			{
				X = ReferencePoint.X - this.Left;
			}
			else if (Mode == AlignmentModes.Center)
			{
				X = ReferencePoint.X - this.Center.X;
			}
			else if (Mode == AlignmentModes.Right)
			{
				X = ReferencePoint.X - this.Right;
			}
			this.Move(X, Y, null);
		}

		public string CLICommand()
		{
			return string.Format("LINE #{0},{1} {2}@{3}", new object[]
			{
				this.Start.X,
				this.Start.Y,
				this.Length,
				this.Angle
			});
		}

		/// <summary>
		/// Both endpoints, copied into the array.
		/// </summary>
		public override esgPoint[] BoundingPoints()
		{
			return new esgPoint[]
			{
				this.Start,
				this.End
			};
		}

		/// <summary>
		/// A single new line with the same ends but default style.
		/// </summary>
		public override esgLine[] Lines()
		{
			return new esgLine[]
			{
				new esgLine(this.Start, this.End, GeometryCategories.None)
			};
		}

		public override esgRegion MBR()
		{
			return new esgRegion(this);
		}

		public void Extend(double Length, LineExtensions Side)
		{
			// Start moves Length further along the End-to-Start direction, and End moves along the
			// Start-to-End direction. Each flag present in Side is applied independently.
			if ((Side & LineExtensions.Start) == LineExtensions.Start)
			{
				this.Start = this.Start.Project(Length, this.End.Angle(this.Start), PointTypes.Vertex);
			}
			if ((Side & LineExtensions.End) == LineExtensions.End)
			{
				this.End = this.End.Project(Length, this.Start.Angle(this.End), PointTypes.Vertex);
			}
		}

		public void Extend(double Length)
		{
			// Extends only the End side, the same as Extend(Length, LineExtensions.End).
			this.End = this.End.Project(Length, this.Start.Angle(this.End), PointTypes.Vertex);
		}

		public bool Snap(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;
			double perpendicular = Angles.FixAngle(this.Angle + 90.0);
			esgLine crossLine = new esgLine(PointRef.Project(Tolerance, perpendicular, PointTypes.Vertex), PointRef.Project(Tolerance, Angles.FixAngle(perpendicular + 180.0), PointTypes.Vertex), GeometryCategories.None);
			return this.Intersect(crossLine, out PointSnap, false) && this.OnSegment(ref PointSnap, (double)0.1f) && crossLine.OnSegment(ref PointSnap, (double)0.1f);
		}

		public double RelativeAngle(esgLine RelativeLine)
		{
			// Unsigned angle between the two direction vectors, in 0..180, from their normalised
			// dot product. For parallel lines the cosine can round just above 1, so that case is
			// forced to 0. For example, (0,0)-(1,0) against (0,0)-(0,1) gives cosine 0, so 90
			// degrees.
			double dx1 = this.End.X - this.Start.X;
			double dy1 = this.End.Y - this.Start.Y;
			double dx2 = RelativeLine.End.X - RelativeLine.Start.X;
			double dy2 = RelativeLine.End.Y - RelativeLine.Start.Y;
			double cosine = (dx1 * dx2 + dy1 * dy2) / (System.Math.Sqrt(dx1 * dx1 + dy1 * dy1) * System.Math.Sqrt(dx2 * dx2 + dy2 * dy2));
			double result;
			if (cosine > 1.0)
			{
				result = 0.0;
			}
			else
			{
				result = System.Math.Acos(cosine) * 180.0 / 3.1415926535897931;
			}
			return result;
		}

		public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
		{
			// Scales each endpoint about RefPoint in place. The coefficients are refreshed by
			// whichever method next reads them.
			this.Start.Scale(RefPoint, ScaleX, ScaleY);
			this.End.Scale(RefPoint, ScaleX, ScaleY);
		}

		public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
		{
			// Re-projects each end from RefPoint at its own distance and a shifted angle.
			// Clockwise subtracts Degrees, any other direction adds them, and FixAngle wraps the
			// result.
			if (Direction == ArcDirections.Clockwise)
			{
				this.Start = RefPoint.Project(RefPoint.Distance(this.Start), Angles.FixAngle(RefPoint.Angle(this.Start) - Degrees), PointTypes.Vertex);
				this.End = RefPoint.Project(RefPoint.Distance(this.End), Angles.FixAngle(RefPoint.Angle(this.End) - Degrees), PointTypes.Vertex);
			}
			else
			{
				this.Start = RefPoint.Project(RefPoint.Distance(this.Start), Angles.FixAngle(RefPoint.Angle(this.Start) + Degrees), PointTypes.Vertex);
				this.End = RefPoint.Project(RefPoint.Distance(this.End), Angles.FixAngle(RefPoint.Angle(this.End) + Degrees), PointTypes.Vertex);
			}
		}

		public bool LeftSide(ref esgPoint thePoint)
		{
			// Uses the slope -A/B from the coefficients, refreshed here for the line's present
			// endpoints.
			this.SetUpABC();
			// With A = dy and B = -dx, A/B is minus the slope, so the test is y - y0 < slope * (x
			// - x0): true when the point is below the line in Y. For example, (0,0)-(2,2) and
			// point (1,0) give 0 + (-1)(1) = -1 < 0, so true. A vertical line has B = 0 and the
			// ratio becomes infinite.
			return thePoint.Y - this.Start.Y + this.m_A / this.m_B * (thePoint.X - this.Start.X) < 0.0;
		}

		public override void FlipH(esgPoint Center)
		{
			// After the base flip, mirrors both X values across Center.X; for example, with
			// Center.X 5 an X of 2 becomes 8. Y values and the order of the ends are kept.
			base.FlipH(Center);
			this.Start.X = Center.X + (Center.X - this.Start.X);
			this.End.X = Center.X + (Center.X - this.End.X);
			this.Invalidate();
		}

		public override void FlipV(esgPoint Center)
		{
			// Mirrors both Y values across Center.Y after the base flip, keeping X values and the
			// order of the ends.
			base.FlipV(Center);
			this.Start.Y = Center.Y + (Center.Y - this.Start.Y);
			this.End.Y = Center.Y + (Center.Y - this.End.Y);
			this.Invalidate();
		}

		/// <summary>
		/// Only the two ends are offered here; the midpoint is handled by SnapMiddle.
		/// </summary>
		public override esgPoint[] SnapPoints()
		{
			return new esgPoint[]
			{
				this.Start,
				this.End
			};
		}

		public override string Readout(IFormatReadout Formatter)
		{
			// Length and Angle are rounded to one decimal before the formatter turns them into
			// text.
			return string.Format("{0} {1}", Formatter.FormatDistance(System.Math.Round(this.Length, 1)), Formatter.FormatAngle(System.Math.Round(this.Angle, 1)));
		}

		public override bool IsValid()
		{
			// Any pair of endpoints counts as valid, including a zero-length line.
			return true;
		}

		public void ValidatePoints()
		{
			this.Start.Validate();
			this.End.Validate();
		}

		public override string ToString()
		{
			return string.Format("{0} -> {1}", this.Start, this.End);
		}

		public virtual void Align(esgPoint PointRef, double ExcludeBuffer, ref double XTolerance, ref double YTolerance, ref double XAlign, ref double YAlign)
		{
			// While InEdit, an endpoint within ExcludeBuffer of PointRef is skipped, so a point at
			// the reference cannot match itself. Outside editing, both ends always feed
			// AlignHelper.
			if (!this.InEdit || this.Start.Distance(PointRef) > ExcludeBuffer)
			{
				this.Start.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
			}
			if (!this.InEdit || this.End.Distance(PointRef) > ExcludeBuffer)
			{
				this.End.AlignHelper(PointRef, ref XTolerance, ref YTolerance, ref XAlign, ref YAlign);
			}
		}

		public esgPoint PercentAlongLine(double Percent)
		{
			// Percent is a fraction, not 0..100: 0 gives Start, 1 gives End and 0.5 the midpoint.
			// Values outside 0..1 extrapolate along the line.
			return new esgPoint(this.Start.X + (this.End.X - this.Start.X) * Percent, this.Start.Y + (this.End.Y - this.Start.Y) * Percent, PointTypes.Vertex);
		}

		public esgPoint PointAlongLine(double Distance)
		{
			// Walks Distance from Start along Angle. The result lies on the infinite line and is
			// not limited to the segment.
			return this.Start.Project(Distance, this.Angle, PointTypes.Vertex);
		}

		public esgPoint PointAlongLine_Horizontal(double xdistance)
		{
			// Converts a horizontal distance into distance along the line by similar triangles.
			// For example, (0,0)-(3,4) with xdistance 1.5 gives ratio 0.5, ydistance 2 and
			// distance 2.5, which is the midpoint. A vertical line has Width 0, which is the
			// divisor here.
			double ratio = xdistance / this.Width;
			double ydistance = this.Height * ratio;
			double distance = System.Math.Sqrt(xdistance * xdistance + ydistance * ydistance);
			return this.PointAlongLine(distance);
		}

		public esgPoint PointAlongLine_Vertical(double ydistance)
		{
			// Vertical counterpart: ydistance / Height fixes the matching X run, and the
			// hypotenuse of the two becomes the distance along the line.
			double ratio = ydistance / this.Height;
			double xdistance = this.Width * ratio;
			double distance = System.Math.Sqrt(xdistance * xdistance + ydistance * ydistance);
			return this.PointAlongLine(distance);
		}

		public esgLine Invert()
		{
			// Swaps the ends into a new line with default style; Reversed keeps the style instead.
			return new esgLine(this.End, this.Start, GeometryCategories.None);
		}

		public esgLine ParallelLine(double Offset)
		{
			// (dy, -dx) is normal to the direction. It is scaled to unit length, then by Offset,
			// and added to both ends. For example, (0,0)-(10,0) with Offset 2 gives normal
			// (0,-10), unit (0,-1) and the new line (0,-2)-(10,-2).
			double dx = this.End.X - this.Start.X;
			double offsetX = this.End.Y - this.Start.Y;
			double offsetY = -dx;
			double length = System.Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
			offsetX /= length;
			offsetY /= length;
			offsetX *= Offset;
			offsetY *= Offset;
			esgPoint start = this.Start;
			esgPoint end = this.End;
			// For a zero-length line the normalisation divides 0 by 0 and gives NaN, so the
			// original ends are reused unchanged.
			if (!double.IsNaN(offsetX) && !double.IsNaN(offsetY))
			{
				start = new esgPoint(this.Start.X + offsetX, this.Start.Y + offsetY, PointTypes.Vertex);
				end = new esgPoint(this.End.X + offsetX, this.End.Y + offsetY, PointTypes.Vertex);
			}
			// The new line carries Color and Weight but not a stored LineStyle pen.
			return new esgLine(this.Color, this.Weight, start, end);
		}

		public void BreakAtDistance(double Distance, out esgLine Line1, out esgLine Line2)
		{
			// Splits at the point Distance along Angle from Start. Both pieces share that point
			// and get default style.
			esgPoint breakPoint = this.PointAlongLine(Distance);
			Line1 = new esgLine(this.Start, breakPoint, GeometryCategories.None);
			Line2 = new esgLine(breakPoint, this.End, GeometryCategories.None);
		}

		public void BreakAtPoint(esgPoint BreakPoint, out esgLine Line1, out esgLine Line2)
		{
			// BreakPoint is used as given, so a point off the line yields two lines that bend
			// there.
			Line1 = new esgLine(this.Start, BreakPoint, GeometryCategories.None);
			Line2 = new esgLine(BreakPoint, this.End, GeometryCategories.None);
		}

		public bool OnLine(ref esgPoint ThePoint, double Tolerance = (double)0.1f)
		{
			bool result;
			// A zero-length line has A = B = C = 0, so the test falls back to plain distance from
			// Start.
			if (this.Length == 0.0)
			{
				result = (ThePoint.Distance(this.Start) < Tolerance);
			}
			else
			{
				this.SetUpABC();
				// The residual A*x + B*y - C equals the perpendicular distance times Length, so
				// the allowed distance is Tolerance / Length. For (0,0)-(10,0), A is 0, B is -10
				// and C is 0: point (5,0.005) gives 0.05 and passes, while (5,0.02) gives 0.2 and
				// fails.
				result = (System.Math.Abs(this.m_A * ThePoint.X + this.m_B * ThePoint.Y - this.m_C) < Tolerance);
			}
			return result;
		}

		public virtual bool OnSegment(esgPoint ThePoint, double Tolerance = (double)0.1f)
		{
			// Forwards to the ref overload, so overriding that one covers both.
			return this.OnSegment(ref ThePoint, Tolerance);
		}

		public virtual bool OnSegment(ref esgPoint ThePoint, double Tolerance = (double)0.1f)
		{
			// After OnLine, the point must also fall inside the segment's bounding box, with both
			// sides rounded to 3 decimals to absorb float error at the ends. The non-short-circuit
			// & evaluates every range check.
			return this.OnLine(ref ThePoint, Tolerance) && System.Math.Round(System.Math.Min(this.Start.X, this.End.X), 3) <= System.Math.Round(ThePoint.X, 3) & System.Math.Round(System.Math.Max(this.Start.X, this.End.X), 3) >= System.Math.Round(ThePoint.X, 3) & System.Math.Round(System.Math.Min(this.Start.Y, this.End.Y), 3) <= System.Math.Round(ThePoint.Y, 3) & System.Math.Round(System.Math.Max(this.Start.Y, this.End.Y), 3) >= System.Math.Round(ThePoint.Y, 3);
		}

		public bool OnSegmentExclusive(ref esgPoint ThePoint, double Tolerance = (double)0.1f)
		{
			// Excludes the ends by exact coordinate equality with no tolerance, so a point 1e-9
			// from an end still counts as inside.
			return this.OnSegment(ref ThePoint, Tolerance) && !(ThePoint.X == this.Start.X & ThePoint.Y == this.Start.Y | ThePoint.X == this.End.X & ThePoint.Y == this.End.Y);
		}

		public virtual void Normalize()
		{
			// Swaps the ends in place when Start is right of End, so X increases from Start. Lines
			// with equal X, including vertical ones, are left as they are.
			if (this.Start.X > this.End.X)
			{
				double swap = this.Start.X;
				this.Start.X = this.End.X;
				this.End.X = swap;
				swap = this.Start.Y;
				this.Start.Y = this.End.Y;
				this.End.Y = swap;
			}
		}

		/// <summary>
		/// With copyLineStyle the result comes from Reversed or Clone and keeps the style;
		/// otherwise it is a bare line with default style.
		/// </summary>
		public esgLine Normalized(bool copyLineStyle = false)
		{
			esgLine result;
			if (copyLineStyle)
			{
				if (this.Start.X > this.End.X)
				{
					result = this.Reversed();
				}
				else
				{
					result = (this.Clone() as esgLine);
				}
			}
			else if (this.Start.X > this.End.X)
			{
				result = new esgLine(this.End, this.Start, GeometryCategories.None);
			}
			else
			{
				result = new esgLine(this.Start, this.End, GeometryCategories.None);
			}
			return result;
		}

		public bool IntersectInclusive(esgLine TheLine, out esgPoint ThePoint)
		{
			// Intersects the two infinite lines, then requires the point to lie on both segments
			// within 0.1, ends included.
			return this.Intersect(TheLine, out ThePoint, false) && this.OnSegment(ref ThePoint, (double)0.1f) && TheLine.OnSegment(ref ThePoint, (double)0.1f);
		}

		public bool Intersect_OnSegmentInclusive(esgLine TheLine, out esgPoint ThePoint)
		{
			// Accepts the point when it is strictly inside each segment or equal, by esgPoint's
			// ==, to one of that segment's ends.
			return this.Intersect(TheLine, out ThePoint, false) && (this.OnSegmentExclusive(ref ThePoint, (double)0.1f) || (ThePoint == this.Start || ThePoint == this.End)) && (TheLine.OnSegmentExclusive(ref ThePoint, (double)0.1f) || (ThePoint == TheLine.Start || ThePoint == TheLine.End));
		}

		public esgPoint? IntersectSegments(esgLine TheLine)
		{
			esgPoint point;
			esgPoint? result;
			if (this.Intersect(TheLine, out point, true))
			{
				result = new esgPoint?(point);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public esgPoint? IntersectInfiniteLines(esgLine TheLine)
		{
			esgPoint point;
			esgPoint? result;
			if (this.Intersect(TheLine, out point, false))
			{
				result = new esgPoint?(point);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public bool Intersect(esgLine TheLine, out esgPoint ThePoint, bool OnSegmentExclusive = false)
		{
			// Both lines' coefficients are refreshed first, since either set of endpoints may have
			// changed.
			this.SetUpABC();
			TheLine.SetUpABC();
			bool result;
			try
			{
				// Cramer's rule on A1x + B1y = C1 and A2x + B2y = C2. The determinant's sign is
				// flipped relative to the usual form, and so are both numerators, so the point
				// comes out the same.
				double determinant = TheLine.m_A * this.m_B - TheLine.m_B * this.m_A;
				// The determinant is zero for parallel or coincident lines, and when either line
				// has zero length (A = B = 0).
				if (determinant == 0.0)
				{
					ThePoint = esgPoint.EmptyPoint;
					return false;
				}
				// Coordinates are rounded to 13 decimals to drop float noise before equality tests
				// such as those in OnSegmentExclusive. For example, (0,0)-(2,2) against
				// (0,2)-(2,0) gives determinant 8 and the point (1,1).
				ThePoint = new esgPoint(System.Math.Round((TheLine.m_C * this.m_B - TheLine.m_B * this.m_C) / determinant, 13), System.Math.Round((TheLine.m_A * this.m_C - this.m_A * TheLine.m_C) / determinant, 13), PointTypes.Vertex);
				if (OnSegmentExclusive)
				{
					result = this.OnSegmentExclusive(ref ThePoint, (double)0.1f);
				}
				else
				{
					result = true;
				}
			}
			catch
			{
				ThePoint = esgPoint.EmptyPoint;
				result = false;
			}
			return result;
		}

		public bool IntersectLineSegements(esgLine TheLine, out esgPoint ThePoint)
		{
			this.SetUpABC();
			TheLine.SetUpABC();
			bool result;
			try
			{
				double determinant = TheLine.m_A * this.m_B - TheLine.m_B * this.m_A;
				// Same solve as Intersect, but the point must lie strictly inside both segments,
				// ends excluded.
				ThePoint = new esgPoint(System.Math.Round((TheLine.m_C * this.m_B - TheLine.m_B * this.m_C) / determinant, 13), System.Math.Round((TheLine.m_A * this.m_C - this.m_A * TheLine.m_C) / determinant, 13), PointTypes.Vertex);
				result = (this.OnSegmentExclusive(ref ThePoint, (double)0.1f) && TheLine.OnSegmentExclusive(ref ThePoint, (double)0.1f));
			}
			catch
			{
				ThePoint = esgPoint.EmptyPoint;
				result = false;
			}
			return result;
		}

		public bool IntersectClosest(IEnumerable<esgGraphic> layer, esgPoint ptRef, out esgPoint ThePoint)
		{
			ThePoint = esgPoint.EmptyPoint;
			// Tests each graphic with FindIntersection and keeps the hit nearest ptRef, not
			// nearest Start; on a tie the earlier hit stays. Returns false when nothing is hit.
			foreach (esgGraphic graphic in layer)
			{
				esgPoint point;
				esgLine line;
				if (this.FindIntersection(graphic, out point, out line))
				{
					if (ThePoint.IsEmpty)
					{
						ThePoint = point;
					}
					else if (ptRef.Distance(point) < ptRef.Distance(ThePoint))
					{
						ThePoint = point;
					}
				}
			}
			return !ThePoint.IsEmpty;
		}

		public bool FindIntersection(esgGraphic Geometry, out esgPoint IntersectPoint, out esgLine IntersectLine)
		{
			// Treats this line as a beam from Start. A hit must be more than BUFFER from Start and
			// closer to End than Length, which rejects points behind Start. The out values start
			// as an invalidated point and null, and an unlisted geometry type returns false.
			esgPoint point1 = default(esgPoint);
			esgPoint point2 = default(esgPoint);
			IntersectLine = null;
			IntersectPoint = default(esgPoint);
			IntersectPoint.Invalidate();
			// esgArc3pt is a subtype of esgLine (the composite loop below casts line segments to
			// it), so the arc tests must come before the esgLine branch.
			if (Geometry is esgArc3pt)
			{
				esgArc3pt arc = (esgArc3pt)Geometry;
				if (arc.Intersect(this, ref point1, ref point2))
				{
					// Of two curve hits, the first is kept unless it lies within BUFFER of Start,
					// as when the beam starts on the curve.
					point1 = this.BestArcPoint(this, point1, point2);
					if (point1.IsValid && esgMath.Distance(point1, this.End) < this.Length && !(esgMath.Distance(point1, this.Start) < BUFFER))
					{
						// IntersectLine is the chord AngleCord returns at the hit point, not the
						// arc itself.
						IntersectLine = arc.AngleCord(point1);
						IntersectPoint = point1;
						return true;
					}
				}
			}
			else if (Geometry is esgArcCenter)
			{
				esgArcCenter arcCenter = (esgArcCenter)Geometry;
				if (arcCenter.Intersect(this, ref point1, ref point2))
				{
					point1 = this.BestArcPoint(this, point1, point2);
					if (point1.IsValid && esgMath.Distance(point1, this.End) < this.Length && !(esgMath.Distance(point1, this.Start) < BUFFER))
					{
						IntersectLine = arcCenter.AngleCord(point1);
						IntersectPoint = point1;
						return true;
					}
				}
			}
			else if (Geometry is esgEllipse)
			{
				esgEllipse ellipse = (esgEllipse)Geometry;
				if (ellipse.Intersect(this, ref point1, ref point2))
				{
					point1 = this.BestArcPoint(this, point1, point2);
					// The ellipse branch also requires the point on both shapes within 0.1, and
					// returns false as soon as the chosen candidate fails.
					if (esgMath.Distance(point1, this.Start) > BUFFER && esgMath.Distance(point1, this.End) < this.Length && ellipse.OnSegment(ref point1, (double)0.1f) && this.OnSegment(ref point1, (double)0.1f))
					{
						IntersectLine = ellipse.AngleCord(point1);
						IntersectPoint = point1;
						return true;
					}
					return false;
				}
			}
			else if (Geometry is esgRectangle2)
			{
				esgRectangle2 rectangle = (esgRectangle2)Geometry;
				// Keeps the side hit nearest Start. distance changes only on a qualifying hit,
				// which is always more than BUFFER from Start, so distance > 0 holds exactly when
				// some side was hit.
				double closest = this.Length;
				double distance = 0.0;
				foreach (esgLine side in rectangle.Lines())
				{
					if (side.Intersect(this, out point1, false) && esgMath.Distance(point1, this.Start) > BUFFER && esgMath.Distance(point1, this.End) < this.Length && side.OnSegment(ref point1, (double)0.1f) && this.OnSegment(ref point1, (double)0.1f))
					{
						distance = esgMath.Distance(this.Start, point1);
						if (distance < closest)
						{
							closest = distance;
							IntersectLine = side;
							IntersectPoint = point1;
						}
					}
				}
				return distance > 0.0;
			}
			else if (Geometry is esgLine)
			{
				esgLine line = (esgLine)Geometry;
				// A plain line must pass the beam distance tests and lie on both segments within
				// 0.1.
				if (line.Intersect(this, out point1, false) && esgMath.Distance(point1, this.Start) > BUFFER && esgMath.Distance(point1, this.End) < this.Length && line.OnSegment(ref point1, (double)0.1f) && this.OnSegment(ref point1, (double)0.1f))
				{
					IntersectLine = line;
					IntersectPoint = point1;
					return true;
				}
			}
			else if (Geometry is esgCircle)
			{
				esgCircle circle = (esgCircle)Geometry;
				if (circle.Intersect(this, ref point1, ref point2))
				{
					point1 = this.BestArcPoint(this, point1, point2);
					if (point1.IsValid && esgMath.Distance(point1, this.End) < this.Length && !(esgMath.Distance(point1, this.Start) < BUFFER))
					{
						IntersectLine = circle.AngleCord(point1);
						IntersectPoint = point1;
						return true;
					}
				}
				return false;
			}
			else if (Geometry is esgCompositPolyline)
			{
				esgCompositPolyline composite = (esgCompositPolyline)Geometry;
				double closest = this.Length;
				double distance = 0.0;
				// Arc segments update distance only when they are closer than the best so far.
				// Straight segments follow the rectangle rule, and the same distance > 0 test
				// reports whether any hit was found.
				foreach (esgLine segment in composite.CompositeSegments)
				{
					if (segment is esgArc3pt)
					{
						esgArc3pt segmentArc = (esgArc3pt)segment;
						if (segmentArc.Intersect(this, ref point1, ref point2))
						{
							point1 = this.BestArcPoint(this, point1, point2);
							if (point1.IsValid)
							{
								double arcDistance = esgMath.Distance(this.Start, point1);
								if (arcDistance < closest && esgMath.Distance(point1, this.End) < this.Length && !(esgMath.Distance(point1, this.Start) < BUFFER))
								{
									distance = arcDistance;
									closest = distance;
									IntersectLine = segmentArc.AngleCord(point1);
									IntersectPoint = point1;
								}
							}
						}
					}
					else if (segment.Intersect(this, out point1, false) && esgMath.Distance(point1, this.Start) > BUFFER && esgMath.Distance(point1, this.End) < this.Length && segment.OnSegment(ref point1, (double)0.1f) && this.OnSegment(ref point1, (double)0.1f))
					{
						distance = esgMath.Distance(this.Start, point1);
						if (distance < closest)
						{
							closest = distance;
							IntersectLine = segment;
							IntersectPoint = point1;
						}
					}
				}
				return distance > 0.0;
			}
			else if (Geometry is esgPolyline)
			{
				esgPolyline polyline = (esgPolyline)Geometry;
				double closest = this.Length;
				double distance = 0.0;
				foreach (esgLine segment in polyline.Lines())
				{
					if (segment.Intersect(this, out point1, false) && esgMath.Distance(point1, this.Start) > BUFFER && esgMath.Distance(point1, this.End) < this.Length && segment.OnSegment(ref point1, (double)0.1f) && this.OnSegment(ref point1, (double)0.1f))
					{
						distance = esgMath.Distance(this.Start, point1);
						// Compares at 5 decimals with <=, so when two segments meet the beam at
						// the same point, such as a shared vertex, the later segment becomes
						// IntersectLine.
						if (System.Math.Round(distance, 5) <= System.Math.Round(closest, 5))
						{
							closest = distance;
							IntersectLine = segment;
							IntersectPoint = point1;
						}
					}
				}
				return distance > 0.0;
			}
			return false;
		}

		public double Distance(esgLine line, out esgLine closestLine)
		{
			// If FindIntersection reports a crossing, the result is 0 with a zero-length
			// closestLine at the hit. Otherwise it is the minimum of the four endpoint-to-segment
			// distances, and closestLine runs from that endpoint to its nearest point on the other
			// segment.
			closestLine = new esgLine();
			esgPoint intersection;
			esgLine intersectLine;
			if (this.FindIntersection(line, out intersection, out intersectLine))
			{
				closestLine = new esgLine(intersection, intersection, GeometryCategories.None);
				return 0.0;
			}
			double minimum = double.MaxValue;
			esgPoint closest;
			double distance = line.Distance(this.Start, out closest);
			if (distance < minimum)
			{
				minimum = distance;
				closestLine = new esgLine(this.Start, closest, GeometryCategories.None);
			}
			distance = line.Distance(this.End, out closest);
			if (distance < minimum)
			{
				minimum = distance;
				closestLine = new esgLine(this.End, closest, GeometryCategories.None);
			}
			distance = this.Distance(line.Start, out closest);
			if (distance < minimum)
			{
				minimum = distance;
				closestLine = new esgLine(line.Start, closest, GeometryCategories.None);
			}
			distance = this.Distance(line.End, out closest);
			if (distance < minimum)
			{
				minimum = distance;
				closestLine = new esgLine(line.End, closest, GeometryCategories.None);
			}
			return minimum;
		}

		public double Distance(esgPoint point, out esgPoint closest)
		{
			// Projects onto the segment and clamps. For example, (0,0)-(10,0) and point (4,3) give
			// t 0.4, closest (4,0) and distance 3, while point (-2,0) gives t -0.2, clamps to
			// Start and returns distance 2.
			double dx = this.End.X - this.Start.X;
			double dy = this.End.Y - this.Start.Y;
			double result;
			// A zero-length line has no direction, so the nearest point is Start.
			if (dx == 0.0 && dy == 0.0)
			{
				closest = this.Start;
				dx = point.X - this.Start.X;
				dy = point.Y - this.Start.Y;
				result = System.Math.Sqrt(dx * dx + dy * dy);
			}
			else
			{
				// t is the projection parameter: 0 at Start and 1 at End.
				double t = ((point.X - this.Start.X) * dx + (point.Y - this.Start.Y) * dy) / (dx * dx + dy * dy);
				if (t < 0.0)
				{
					closest = new esgPoint(this.Start.X, this.Start.Y, PointTypes.Vertex);
					dx = point.X - this.Start.X;
					dy = point.Y - this.Start.Y;
				}
				else if (t > 1.0)
				{
					closest = new esgPoint(this.End.X, this.End.Y, PointTypes.Vertex);
					dx = point.X - this.End.X;
					dy = point.Y - this.End.Y;
				}
				else
				{
					closest = new esgPoint(this.Start.X + t * dx, this.Start.Y + t * dy, PointTypes.Vertex);
					dx = point.X - closest.X;
					dy = point.Y - closest.Y;
				}
				result = System.Math.Sqrt(dx * dx + dy * dy);
			}
			return result;
		}

		private esgPoint BestArcPoint(esgLine Beam, esgPoint Candidate1, esgPoint Candidate2)
		{
			// Falls back to Candidate2 only when Candidate1 lies within BUFFER of the beam's
			// Start; Candidate2 is not checked.
			esgPoint result = Candidate1;
			if (esgMath.Distance(Beam.Start, result) < BUFFER)
			{
				result = Candidate2;
			}
			return result;
		}

		public esgLine ClipToLength(double ClipLength)
		{
			esgLine result;
			// Returns a copy when the line is shorter than ClipLength; otherwise a line from Start
			// exactly ClipLength long in the same direction. Start is never moved.
			if (this.Length < ClipLength)
			{
				result = new esgLine(this.Start, this.End, GeometryCategories.None);
			}
			else
			{
				result = new esgLine(this.Start, esgMath.OffsetDistanceDegrees(this.Start, ClipLength, this.Angle), GeometryCategories.None);
			}
			return result;
		}

		public LineSides PointOnSide(esgPoint thePoint)
		{
			// Places two probes 0.1 from the midpoint, at Angle - 90 and Angle + 90. Reports Left
			// when the point is nearer the Angle - 90 probe; a point equally distant from both,
			// such as one on the line, reports Right.
			esgPoint center = this.Center;
			esgLine cross = new esgLine(center.Project(0.1, this.Angle - 90.0, PointTypes.Vertex), center.Project(0.1, this.Angle + 90.0, PointTypes.Vertex), GeometryCategories.None);
			LineSides result;
			if (thePoint.Distance(cross.Start) < thePoint.Distance(cross.End))
			{
				result = LineSides.Left;
			}
			else
			{
				result = LineSides.Right;
			}
			return result;
		}

		public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
		{
			// Shifts both ends and lets dynamic geometry react only when a surface is given. It
			// then refreshes the coefficients and invalidates.
			this.Start.Move(deltaX, deltaY);
			this.End.Move(deltaX, deltaY);
			if (this is IDynamicGeometry && surface != null)
			{
				((IDynamicGeometry)this).UpdateDynamics(surface);
			}
			this.SetUpABC();
			this.Invalidate();
		}

		protected void SetUpABC()
		{
			// Implicit form A*x + B*y = C with A = dy, B = -dx and C taken from Start. For
			// example, (1,1)-(3,5) gives A 4, B -2 and C 2, and End satisfies it: 12 - 10 = 2.
			this.m_A = this.End.Y - this.Start.Y;
			this.m_B = this.Start.X - this.End.X;
			this.m_C = this.m_A * this.Start.X + this.m_B * this.Start.Y;
		}

		public override void XMLNodeSave(XmlElement Node)
		{
			// Writes the base attributes first, then each point as its own XMLString text.
			base.XMLNodeSave(Node);
			Node.AddAttribute("PointStart", this.Start.XMLString);
			Node.AddAttribute("PointEnd", this.End.XMLString);
		}

		public override void XMLNodeLoad(XmlElement Node)
		{
			// Style is reset to a black pen before base.XMLNodeLoad runs, so whatever the base
			// reads is applied over that default rather than over the line's earlier pen.
			this.LineStyle = new Pen(Color.Black);
			base.XMLNodeLoad(Node);
			this.Start.XMLString = Node.GetAttribute("PointStart");
			this.End.XMLString = Node.GetAttribute("PointEnd");
		}

		public override string SVG(XmlDocument doc = null, RenderSurface Surface = null)
		{
			// Without a Surface the coordinates are raw world values; with one they are mapped to
			// view coordinates. A new document is made when none is passed, only to create the
			// element.
			if (doc == null)
			{
				doc = new XmlDocument();
			}
			XmlElement element = doc.CreateElement("line");
			PointF start = (PointF)this.Start;
			PointF end = (PointF)this.End;
			if (Surface != null)
			{
				start = Surface.TransWorldToView(this.Start);
				end = Surface.TransWorldToView(this.End);
			}
			element.AddAttribute("x1", start.X);
			element.AddAttribute("y1", start.Y);
			element.AddAttribute("x2", end.X);
			element.AddAttribute("y2", end.Y);
			this.SGVStyle(element);
			return element.OuterXml;
		}

		public string XMLString
		{
			get
			{
				// Two point strings joined by ';'. The setter applies only when splitting yields
				// exactly two parts, so a point string that itself held ';' would leave the line
				// unchanged.
				return string.Format("{0};{1}", this.Start.XMLString, this.End.XMLString);
			}
			set
			{
				if (value.Contains(";"))
				{
					string[] parts = value.Split(new char[]
					{
						';'
					});
					if (parts.Length == 2)
					{
						this.Start.XMLString = parts[0];
						this.End.XMLString = parts[1];
					}
				}
			}
		}

		public override XmlElement SVGElement(XmlDocument doc)
		{
			// Always writes world coordinates, unlike SVG when it is given a surface.
			XmlElement element = doc.CreateElement("line");
			this.SVGNodeSave(element);
			return element;
		}

		public override void SVGNodeSave(XmlElement node)
		{
			node.AddAttribute("x1", this.Start.X);
			node.AddAttribute("y1", this.Start.Y);
			node.AddAttribute("x2", this.End.X);
			node.AddAttribute("y2", this.End.Y);
			base.SVGNodeSave(node);
		}

		public override void SVGNodeLoad(XmlElement node)
		{
		}

		public static implicit operator esgLine(RectangleF Value)
		{
			// Diagonal from (Left, Top) to (Right, Bottom). For example, RectangleF(1,2,3,4) gives
			// (1,2)-(4,6).
			return new esgLine((double)Value.Left, (double)Value.Top, (double)Value.Right, (double)Value.Bottom);
		}

		public static implicit operator RectangleF(esgLine Value)
		{
			// The box spans the ends: location is the min X and min Y, size is the absolute
			// deltas. The diagonal's direction is lost and values narrow to float.
			PointF location = default(PointF);
			if (Value.Start.X < Value.End.X)
			{
				location.X = (float)Value.Start.X;
			}
			else
			{
				location.X = (float)Value.End.X;
			}
			if (Value.Start.Y < Value.End.Y)
			{
				location.Y = (float)Value.Start.Y;
			}
			else
			{
				location.Y = (float)Value.End.Y;
			}
			SizeF size = new SizeF((float)System.Math.Abs(Value.End.X - Value.Start.X), (float)System.Math.Abs(Value.End.Y - Value.Start.Y));
			return new RectangleF(location, size);
		}

		public virtual esgLine CloneGeometry()
		{
			// Copies the ends and Reflective only; style and other base state keep their defaults,
			// unlike Clone.
			return new esgLine(this.Start, this.End, GeometryCategories.None)
			{
				Reflective = this.Reflective
			};
		}

		public override esgGraphic Clone()
		{
			// Goes through Copy, which sets the points and then copies the base state.
			esgLine line = new esgLine();
			line.Copy(this);
			return line;
		}

		public void Copy(esgLine Source)
		{
			this.Start = Source.Start;
			this.End = Source.End;
			base.Copy(Source);
		}

		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			// The highlight stroke is drawn first, so the normal stroke from GetDrawLineStyle lies
			// over it.
			if (this._Hilighted)
			{
				dc.DrawLine(this.HilightPen, Surface.TransWorldToView(this.Start), Surface.TransWorldToView(this.End));
			}
			dc.DrawLine(this.GetDrawLineStyle(Surface), Surface.TransWorldToView(this.Start), Surface.TransWorldToView(this.End));
		}

		public virtual PointF[] DrawPath(RenderSurface Surface)
		{
			return new PointF[]
			{
				Surface.TransWorldToView(this.Start),
				Surface.TransWorldToView(this.End)
			};
		}

		protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			// The hit region is built in view coordinates and widened by AreaPen so clicks near
			// the line count. If Widen throws, the region uses the unwidened path.
			esgPoint start = (esgPoint)Surface.TransWorldToView(this.Start);
			esgPoint end = (esgPoint)Surface.TransWorldToView(this.End);
			this.AreaPath = new GraphicsPath();
			this.AreaPath.AddLine((float)start.X, (float)start.Y, (float)end.X, (float)end.Y);
			try
			{
				this.AreaPath.Widen(esgGraphic.AreaPen);
			}
			catch
			{
			}
			this.AreaRegion = new Region(this.AreaPath);
		}

		public override int HandleCount
		{
			get
			{
				// One handle per end: 1 is Start, 2 is End.
				return 2;
			}
		}

		public override esgPoint GetHandle(int handleNumber, double Scale)
		{
			esgPoint result;
			// Handle 1 maps to Start and every other number to End; Scale is not used.
			if (handleNumber == 1)
			{
				result = this.Start;
			}
			else
			{
				result = this.End;
			}
			return result;
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			Cursor result;
			if (handleNumber == 1 || handleNumber == 2)
			{
				result = Cursors.SizeAll;
			}
			else
			{
				result = Cursors.Default;
			}
			return result;
		}

		public override Cursor GetHandleCursor(esgPoint HandlePoint)
		{
			return Cursors.Default;
		}

		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			// Uses the same mapping as GetHandle: 1 moves Start, anything else moves End, then
			// dynamics update and the line invalidates.
			if (handleNumber == 1)
			{
				this.Start = point;
			}
			else
			{
				this.End = point;
			}
			this.DoUpdateDynamics(Surface);
			this.Invalidate();
		}

		public override esgPoint OrthoRefPoint(int Handle)
		{
			esgPoint result;
			// Returns the end opposite the given handle, the one that stays fixed while that
			// handle moves.
			if (Handle == 1)
			{
				result = this.End;
			}
			else
			{
				result = this.Start;
			}
			return result;
		}

		public virtual void DxfExport(StringBuilder Buffer)
		{
			// Group code 0 with LINE opens the entity, then comes the handle, then group 8 naming
			// layer "0", then both points.
			Buffer.AppendLine("0");
			Buffer.AppendLine("LINE");
			Buffer.AppendLine(DXF.DatabaseHandle());
			Buffer.AppendLine("8");
			Buffer.AppendLine("0");
			Buffer.AppendLine(DXF.ExportPoint(0, this.Start));
			Buffer.AppendLine(DXF.ExportPoint(1, this.End));
		}

		public virtual bool SnapMiddle(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			PointSnap = esgPoint.EmptyPoint;
			bool result;
			// The tolerance test is inclusive: a midpoint exactly Tolerance away still snaps.
			if (this.Center.Distance(PointRef) <= Tolerance)
			{
				PointSnap = this.Center;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public virtual bool SnapNearest(esgPoint PointRef, double Tolerance, out esgPoint PointSnap)
		{
			// Nearest-point snapping is the perpendicular-foot search in Snap.
			return this.Snap(PointRef, Tolerance, out PointSnap);
		}

		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			// Direction matters: a line with its ends swapped is not a duplicate. Points are
			// compared with esgPoint's ==.
			if (!(Compare is esgLine))
			{
				return false;
			}
			esgLine line = (esgLine)Compare;
			return this.Start == line.Start && this.End == line.End;
		}

		public esgPoint ProjectPointOffSide(LineSides side, double distance = 1.0)
		{
			esgPoint result;
			if (side == LineSides.Left)
			{
				// Left projects from the midpoint at Angle - 90, the same convention PointOnSide
				// uses, so PointOnSide on the result gives back the requested side for any
				// positive distance.
				result = this.Center.Project(distance, this.Angle - 90.0, PointTypes.Vertex);
			}
			else
			{
				result = this.Center.Project(distance, this.Angle + 90.0, PointTypes.Vertex);
			}
			return result;
		}

		public static esgLine ProjectLine(double X, double Y, double height, float angle)
		{
			esgPoint start = new esgPoint(X, Y, PointTypes.Vertex);
			// The float angle is widened to double before projecting; height is the line's length.
			return new esgLine(start, start.Project(height, (double)angle, PointTypes.Vertex), GeometryCategories.None);
		}

		public static esgLine ProjectLine(esgPoint start, double height, float angle)
		{
			return new esgLine(start, start.Project(height, (double)angle, PointTypes.Vertex), GeometryCategories.None);
		}

		public void ExtendTo(esgLine toBoundingLine)
		{
			esgPoint intersection;
			// Moves whichever end is nearer the intersection onto it; on a tie, Start moves. For
			// example, (0,0)-(4,0) extended to the line x = 10 moves End to (10,0). An
			// intersection inside the segment shortens it, and parallel lines throw
			// ApplicationException.
			if (!this.Intersect(toBoundingLine, out intersection, false))
			{
				throw new ApplicationException("no intersection");
			}
			if (esgMath.Distance(intersection, this.Start) > esgMath.Distance(intersection, this.End))
			{
				this.End = intersection;
			}
			else
			{
				this.Start = intersection;
			}
		}

		public esgPoint ClosestPointToSegment(esgPoint point)
		{
			// Projects onto the infinite line, then clamps. A negative dot with the direction
			// means the foot is before Start; a squared offset longer than the squared length
			// means it is past End.
			esgPoint projected = this.ClosestPointToLine(point);
			esgPoint direction = new esgPoint(this.End.X - this.Start.X, this.End.Y - this.Start.Y, PointTypes.Vertex);
			esgPoint offset = new esgPoint(projected.X - this.Start.X, projected.Y - this.Start.Y, PointTypes.Vertex);
			esgPoint result;
			if (direction.Dot(offset) < 0.0)
			{
				result = this.Start;
			}
			else if (offset.Dot(offset) > direction.Dot(direction))
			{
				result = this.End;
			}
			else
			{
				result = projected;
			}
			return result;
		}

		public double DistanceToPoint(esgPoint point)
		{
			// Same clamped projection as Distance(point, out closest), with t limited by Max/Min,
			// returning only the distance.
			double dx = this.End.X - this.Start.X;
			double dy = this.End.Y - this.Start.Y;
			double lengthSquared = dx * dx + dy * dy;
			if (lengthSquared == 0.0)
			{
				return point.Distance(this.StartPoint);
			}
			double px = point.X - this.Start.X;
			double py = point.Y - this.Start.Y;
			double t = (px * dx + py * dy) / lengthSquared;
			double clamped = System.Math.Max(0.0, System.Math.Min(1.0, t));
			esgPoint closest = new esgPoint(this.Start.X + clamped * dx, this.Start.Y + clamped * dy, PointTypes.Vertex);
			return point.Distance(closest);
		}

		public esgPoint ClosestPointToLine(esgPoint point)
		{
			// t is the signed perpendicular offset divided by the length, and the foot is point +
			// t * (-dy, dx). For example, (0,0)-(10,0) and point (4,3) give t = -30/100 = -0.3 and
			// the foot (4,0).
			double dx = this.End.X - this.Start.X;
			double dy = this.End.Y - this.Start.Y;
			double startX = this.Start.X;
			double startY = this.Start.Y;
			double pointX = point.X;
			double pointY = point.Y;
			double lengthSquared = dx * dx + dy * dy;
			double t = ((startY - pointY) * dx + (pointX - startX) * dy) / lengthSquared;
			double x = -dy * t + pointX;
			double y = dx * t + pointY;
			return new esgPoint(x, y, PointTypes.Vertex);
		}

		public Matrix2 GetMyTransMatrix(bool ignoreLength = false)
		{
			// Appends, in order, a scale by Length on X, a rotation by Angle, then a translation
			// to Start; ignoreLength drops the scale.
			Matrix2 matrix = new Matrix2();
			if (!ignoreLength)
			{
				matrix.Scale((float)this.Length, 1.0, MatrixOrder.Append);
			}
			matrix.Rotate((float)this.Angle, MatrixOrder.Append);
			matrix.Translate((float)this.StartPoint.X, (float)this.StartPoint.Y, MatrixOrder.Append);
			return matrix;
		}

		public override void Transform(Matrix2 m)
		{
			// Transforms both endpoint fields in place.
			this.Start.Transform(m);
			this.End.Transform(m);
		}

		public esgLine CloneAndTransform(Matrix2 m)
		{
			// The copy constructor copies point values, so transforming the copy leaves this line
			// unchanged; style is not carried over.
			esgLine line = new esgLine(this);
			line.Transform(m);
			return line;
		}

		public override bool ContainsPoint(esgPoint p)
		{
			// A line has no interior, so this always returns false; OnSegment is the test for
			// points on the line.
			return false;
		}

		public override bool HasArea()
		{
			return false;
		}

		public override esgRectangle BoundingRectangle()
		{
			// Built from the two ends as opposite corners.
			return new esgRectangle(this.StartPoint, this.EndPoint);
		}

		public override GraphicsPath GetGraphicsPath()
		{
			// Uses world coordinates as floats, unlike CreateInteractiveRegion, which works in
			// view coordinates.
			GraphicsPath path = new GraphicsPath();
			PointF start = new PointF((float)this.StartPoint.X, (float)this.StartPoint.Y);
			PointF end = new PointF((float)this.EndPoint.X, (float)this.EndPoint.Y);
			path.AddLine(start, end);
			return path;
		}

		public void GetUnitRay(out double x, out double y)
		{
			// Direction scaled to length 1. For example, (0,0)-(3,4) gives (0.6, 0.8); a
			// zero-length line gives NaN components.
			double dx = this.End.X - this.Start.X;
			double dy = this.End.Y - this.Start.Y;
			double inverseLength = 1.0 / System.Math.Sqrt(dx * dx + dy * dy);
			x = dx * inverseLength;
			y = dy * inverseLength;
		}

		public esgLine Reversed()
		{
			// Clone keeps the style; then the ends are swapped.
			esgLine line = this.Clone() as esgLine;
			line.Start = this.End;
			line.End = this.Start;
			return line;
		}

		public virtual esgCompositPolyline GetCompositePolyline()
		{
			// Wraps this line as the only segment appended to a new composite polyline.
			esgCompositPolyline polyline = new esgCompositPolyline();
			polyline.Append(this);
			return polyline;
		}

		public LineSegment2D GetLineSegment2D()
		{
			return new LineSegment2D(this.StartPoint.ToVPoint2D(), this.EndPoint.ToVPoint2D());
		}

		public override ICurve2D GetCurve2D()
		{
			return this.GetLineSegment2D();
		}

		/// <summary>
		/// Equals 1/1024. It is the minimum distance from Start for a beam hit in FindIntersection
		/// and the range within which BestArcPoint discards the first candidate.
		/// </summary>
		private const double BUFFER = 0.0009765625;

		/// <summary>
		/// Public value-type field; setters such as Top and Width write into its coordinates in
		/// place.
		/// </summary>
		public esgPoint Start = new esgPoint(0.0, 0.0, PointTypes.Vertex);

		public esgPoint End = new esgPoint(0.0, 0.0, PointTypes.Vertex);

		/// <summary>
		/// Pen width used when no LineStyle is stored; the pen's color comes from the inherited
		/// Color.
		/// </summary>
		public float Weight = 1f;

		/// <summary>
		/// Implicit-form coefficients written by SetUpABC. They go stale when an endpoint changes,
		/// until a method that reads them refreshes them.
		/// </summary>
		protected double m_A;

		protected double m_B;

		protected double m_C;
	}
}
