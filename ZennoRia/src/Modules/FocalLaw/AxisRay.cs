using System;
using System.Linq;

using MathUtils;
using MiraRa;

namespace ZennoRia.Modules.FocalLaw
{
	//represents arrow forming a center line of a beam, based on the position of the elements on the probe, 
	//as well as the time delay of each element calculated for the cells in the wedge.  this ray is used 
	//for aligning with ray paths to get correct timing delays for focal laws.
	public class AxisRay
	{
		private esgPoint _originPoint;
		private esgLine _longAxisLine;
		private esgPoint _pointLineVector;
		private esgPoint _pointLinePerpVector;
		private double _angle;
		private esgPoint _point00 = new esgPoint(0, 0);
		private const double LONG_LINE_LENGTH = 1000;
		

		/// <summary>
		/// Origin and direction of the centre line of a beam; the direction comes from the line,
		/// shifted to start at the point.
		/// </summary>
		public AxisRay(esgPoint point, esgLine line)
		{
			_originPoint = new esgPoint(point);
			// When the point is off the line or equals its end, the line is copied and moved to
			// start at the point, keeping its direction and length.
			if (!line.ContainsPoint(point) || _originPoint == line.EndPoint)
			{
				line = new esgLine(line);
				double lineX = line.End.X - line.Start.X;
				double lineY = line.End.Y - line.Start.Y;
				line.StartPoint = point;
				line.End.X = line.Start.X + lineX;
				line.End.Y = line.Start.Y + lineY;
			}
			xdest = new esgPoint(line.EndPoint);
			_longAxisLine = new esgLine(_originPoint, xdest);
			// The axis is extended by 1000 so intersections well beyond the short line can still
			// be found.
			_longAxisLine.Extend(LONG_LINE_LENGTH);
			_pointLineVector = getVector(xdest);
			// Perpendicular is the direction rotated 90 degrees counterclockwise, (x, y) to (-y,
			// x).
			_pointLinePerpVector = new esgPoint(-_pointLineVector.Y, _pointLineVector.X);
			_angle = _point00.Angle(_pointLineVector);
		}

		/// <summary>
		/// A zero-length vector gives NaN components.
		/// </summary>
		private esgPoint NormalizeVector(esgPoint point)
		{
			double length = Math.Sqrt((point.X * point.X) + (point.Y * point.Y));
			return new esgPoint(point.X / length, point.Y / length);
		}

		private esgPoint OriginPoint
		{
			get
			{
				return _originPoint;
			}
		}

		public esgPoint Vector
		{
			get
			{
				return _pointLineVector;
			}
		}

		private esgPoint getVector(esgPoint point)
		{
			return new esgPoint(point.X - OriginPoint.X, point.Y - OriginPoint.Y);
		}

		/// <summary>
		/// Line through the origin along the perpendicular, extended 1000 at both ends.
		/// </summary>
		public esgLine GetLongPerpLine()
		{
			esgPoint lineEnd = new esgPoint(_originPoint.X + _pointLinePerpVector.X, _originPoint.Y + _pointLinePerpVector.Y);
			esgPoint lineStart = new esgPoint(_originPoint.X - _pointLinePerpVector.X, _originPoint.Y - _pointLinePerpVector.Y);
			esgLine rt = new esgLine(lineEnd, lineStart);
			rt.Extend(LONG_LINE_LENGTH, LineExtensions.Start | LineExtensions.End);
			return rt;
		}

		public AxisRay GetPerpAxisRay()
		{
			var rt = new AxisRay(_originPoint, GetLongPerpLine());
			return rt;
		}

		public static double Dot(esgPoint a, esgPoint b)
		{
			return (a.X * b.X) + (a.Y * b.Y);
		}

		public esgLine VectorToLine(esgPoint vector)
		{
			return new esgLine(_originPoint, new esgPoint(_pointLineVector.X + vector.X, _pointLineVector.Y + vector.Y));
		}

		public esgLine shortLine {
			get {
				return new esgLine(_originPoint, xdest);
			}
		}
		private esgPoint xdest;

		public bool GetIntersectionScalar(esgLine otherLine, out double scalar)
		{
			esgPoint vector;
			return GetIntersection(otherLine, out vector, out scalar);
		}

		public bool GetIntersectionScalar(esgPoint otherPoint, out double scalar)
		{
			esgPoint vector;
			return GetIntersection(otherPoint, out vector, out scalar);
		}

		/// <summary>
		/// looks for intersection between this and a line to determine where the element should reside on the probe, if it is on the other side
		/// of my intersection line any delay is multiplied by -1 because it occurs 'behind' the wedge.
		/// </summary>
		/// <returns>vector from my origin point, to the intersection point</returns>
		public bool GetIntersection(esgLine otherLine, out esgPoint vector, out double scalar)
		{
			if (GetIntersectionVector(otherLine, out vector))
			{
				var distance = vector.Distance(new esgPoint(0, 0));
				// The scalar's sign is positive ahead of the origin along the direction and
				// negative behind it; its size is the distance.
				if (Dot(vector, _pointLineVector) > 0)
				{
					scalar = distance;
				}
				else
				{
					scalar = -distance;
				}
				return true;
			}
			scalar = 0;
			return false;
		}

		public bool GetIntersectionVector(esgLine otherLine, out esgPoint vector)
		{
			esgPoint intersectPoint;

			if (_longAxisLine.Intersect(otherLine, out intersectPoint, false))
			{
				vector = getVector(intersectPoint);
				return true;
			}
			vector = default(esgPoint);
			return false;
		}

		public bool GetIntersection(esgPoint otherPoint, out esgPoint vector, out double scalar)
		{
			// The point is projected onto the axis along the perpendicular direction, so the
			// scalar is its signed position along the axis.
			esgPoint lineEnd = new esgPoint(otherPoint.X + _pointLinePerpVector.X, otherPoint.Y + _pointLinePerpVector.Y);
			esgLine perpLine = new esgLine(otherPoint, lineEnd);
			perpLine.Extend(LONG_LINE_LENGTH, LineExtensions.Start | LineExtensions.End);
			return GetIntersection(perpLine, out vector, out scalar);
		}

		public void TransformFromMyCoordinates(esgPolygon poly, esgPoint polyCenter)
		{
			Matrix2 matrix = new Matrix2();
			// Rotation is applied before translation, so the polygon turns about the world origin
			// and then moves by the origin minus polyCenter.
			matrix.Rotate(_angle, System.Drawing.Drawing2D.MatrixOrder.Append);
			matrix.Translate(_originPoint.X - polyCenter.X, _originPoint.Y - polyCenter.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
			poly.Transform(matrix);
		}
	}
}
