/*
 * Draws a flat-bottomed hole target seen from the top as a set of simple shapes, rebuilt on every
 * draw from the target's lines, bore size and position. BuildGraphics turns TopLine, BottomLine,
 * Position and BoreSize into ellipses, an optional arc and dashed or dotted lines. Draw and
 * BoundingPoints take a fresh list and apply the stored rotation, then the horizontal flip, then
 * the vertical flip, so transforms never pile up across redraws. Rotate, FlipH and FlipV only
 * record their parameters for that step. CreateInteractiveRegion reads the list kept by the last
 * Draw, so hit testing follows what was last drawn.
 */
using SYTAREX;
using System;
using MathUtils;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace MiraRa
{
	public class esgTargetFlatHoleTop : esgTargetFlatHole
	{
		/// <summary>
		/// Holds the shapes built by the last Draw for hit testing; before any draw the list is
		/// empty, so the hit region is empty too.
		/// </summary>
		private List<esgGraphic> _graphics = new List<esgGraphic>();
		/// <summary>
		/// The rotation and flip settings below are recorded by Rotate, FlipH and FlipV and applied
		/// to every rebuilt shape in Draw and BoundingPoints.
		/// </summary>
		private esgPoint _rotateRefPoint;
		private double _rotateDegrees;
		private ArcDirections _rotateDirection;
		private bool _flipH;
		private esgPoint _flipHPoint;
		private bool _flipV;
		private esgPoint _flipVPoint;
		public override esgGraphic Clone()
		{
			var clone = new esgTargetFlatHoleTop();
			clone.Copy(this);
			return clone;
		}

		/// <summary>
		/// Copies the transform settings and clones each cached shape, then lets the base class
		/// copy the hole geometry.
		/// </summary>
		public void Copy(esgTargetFlatHoleTop Source)
		{
			this._rotateRefPoint = Source._rotateRefPoint;
			this._rotateDegrees = Source._rotateDegrees;
			this._rotateDirection = Source._rotateDirection;
			this._flipH = Source._flipH;
			this._flipHPoint = Source._flipHPoint;
			this._flipV = Source._flipV;
			this._flipVPoint = Source._flipVPoint;
			foreach (esgGraphic g in Source._graphics)
			{
				this._graphics.Add(g.Clone());
			}
			base.Copy(Source);
		}

		/// <summary>
		/// Builds the shapes in world coordinates; the bore band runs from Position - BoreSize/2 to
		/// Position + BoreSize/2, so Position 10 and BoreSize 3 give edges at 8.5 and 11.5.
		/// </summary>
		private List<esgGraphic> BuildGraphics()
		{
			List<esgGraphic> list = new List<esgGraphic>();
			double lineCenterX = 0;
			// Rounding to ten decimals lets the equality tests below treat a nearly level or
			// nearly vertical top line as exactly level or vertical.
			double x1 = Math.Round(this.TopLine.Start.X, 10);
			double y1 = Math.Round(this.TopLine.Start.Y, 10);
			double x2 = Math.Round(this.TopLine.End.X, 10);
			double y2 = Math.Round(this.TopLine.End.Y, 10);
			double ym = Math.Min(y1, y2);
			double upperline = this.Position - this.BoreSize / 2;
			double lowerline = this.Position + this.BoreSize / 2;


			//This is the background line going all the way through
			esgEllipse e = new esgEllipse(this.BottomLine.Start.X, upperline, this.BottomLine.End.X, lowerline);
			e.LineDashStyle = DashStyle.Dash;
			list.Add(e);
			// A level top line shows the hole end as a full ellipse across its X range, dashed
			// when it lies below zero Y.
			if (y1 == y2)
			{
				esgEllipse fullCircle = new esgEllipse(this.TopLine.Start.X, upperline, this.TopLine.End.X, lowerline);
				if (y1 < 0) { fullCircle.LineDashStyle = DashStyle.Dash; }
				list.Add(fullCircle);
				lineCenterX = fullCircle.Center.X;
			}
			else if (x1 == x2)
			{
				// A vertical top line is seen edge-on, so the hole end collapses to one dashed
				// line at its X.
				esgLine topline = new esgLine(this.TopLine.Center.X, upperline, this.TopLine.Center.X, lowerline);
				topline.LineDashStyle = DashStyle.Dash;
				list.Add(topline);
				lineCenterX = this.TopLine.Center.X;
			}
			else
			{
				double _x1, _x2, h, startAngle;
				// For a sloped top line, the end at zero Y, or else the lower end, becomes _x1, h
				// is the height to the other end, and startAngle is taken from Angle by which case
				// applies.
				if (y1 == 0)
				{
					_x1 = this.TopLine.Start.X;
					_x2 = this.TopLine.End.X;
					h = -y2;
					startAngle = this.Angle;
				}
				else if (y2 == 0)
				{
					_x1 = this.TopLine.End.X;
					_x2 = this.TopLine.Start.X;
					h = -y1;
					startAngle = this.Angle - 180;
				}
				else if (y1 == ym)
				{
					_x1 = this.TopLine.Start.X;
					_x2 = this.TopLine.End.X;
					h = -ym + y2;
					startAngle = 180 - this.Angle;
				}
				else
				{
					_x1 = this.TopLine.End.X;
					_x2 = this.TopLine.Start.X;
					h = -ym + y1;
					startAngle = 360 - this.Angle;
				}

				// ellp is the horizontal run that carries the slope past _x2: y1 = 0, y2 = -2 and
				// Angle 45 give h = 2, startAngle 45 and ellp = 2 / tan 45° = 2, so the ellipse
				// spans from _x1 to _x2 + 2.
				double ellp = h / Math.Tan(MathUtils.Angles.Radians(startAngle));
				esgLine li = new esgLine(_x2, upperline, _x2, lowerline);
				esgEllipse ellpse = new esgEllipse(_x1, upperline, _x2 + ellp, lowerline);
				esgPoint int1 = default(esgPoint), int2 = default(esgPoint);
				// The vertical line at _x2 cuts the ellipse in two points, and their angles from
				// the ellipse centre bound the part of the arc that is drawn.
				ellpse.Intersect(li, ref int1, ref int2);
				double inta = ellpse.Center.Angle(int1);
				double intb = ellpse.Center.Angle(int2);
				double startinga, Anglea;
				// The sign of ellp tells which side of _x2 the ellipse centre lies on; that picks
				// the arc's start and sweep and the X where the edge lines begin.
				if (ellp > 0)
				{
					startinga = intb;
					Anglea = inta - intb;
					lineCenterX = Math.Min(_x2, ellpse.Center.X);
				}
				else
				{
					startinga = inta;
					Anglea = (360 - inta) * 2;
					lineCenterX = Math.Max(_x2, ellpse.Center.X);
				}
				esgRectangleArc a = new esgRectangleArc(Color.Black, 1, new esgRectangle(_x1, upperline, _x2 + ellp, lowerline), startinga, Anglea, 0);

				//This is the hole
				if (this.TopLine.End.Y < 0 && this.BottomLine.End.Y < 0 && this.TopLine.Start.Y < 0 && this.BottomLine.Start.Y < 0) { a.LineDashStyle = DashStyle.Dash; }
				// At startAngle 0 or 360 the tangent in ellp is zero or nearly so, and no arc is
				// added.
				if (startAngle != 0 && startAngle != 360) { list.Add(a); }
			}


			// The dashed upper and lower bore edges run from the hole end at lineCenterX to the
			// middle of the bottom line.
			esgLine lin1 = new esgLine(lineCenterX, upperline, this.BottomLine.Center.X, upperline);
			lin1.LineDashStyle = DashStyle.Dash;
			list.Add(lin1);
			esgLine lin2 = new esgLine(lineCenterX, lowerline, this.BottomLine.Center.X, lowerline);
			lin2.LineDashStyle = DashStyle.Dash;
			list.Add(lin2);

			// The dotted centreline is stretched a quarter bore past End in the Start-to-End
			// direction; BoreSize 3 gives 0.75, and the tick at End then spans Position ± 0.75.
			double p = this.Start.X < this.End.X ? this.BoreSize / 4 : -this.BoreSize / 4;
			esgLine lin3 = new esgLine(this.Start.X, this.Position, this.End.X + p, this.Position);
			lin3.LineDashStyle = DashStyle.Dot;
			list.Add(lin3);
			esgLine lin5 = new esgLine(this.End.X, this.Position - this.BoreSize / 4, this.End.X, this.Position + this.BoreSize / 4);
			lin5.LineDashStyle = DashStyle.Dot;
			list.Add(lin5);

			return list;
		}
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			esgGraphic g;
			// The list is rebuilt from current geometry before the transforms are applied, so each
			// draw starts untransformed; rotation comes first, then the flips.
			this._graphics = BuildGraphics();
			foreach (esgGraphic gr in this._graphics)
			{
				g = gr;
				if (this._rotateDegrees != 0)
				{
                    g.Rotate(this._rotateRefPoint, this._rotateDegrees, this._rotateDirection);
                }

				if (this._flipH)
				{
					g.FlipH(this._flipHPoint);
				}

				if (this._flipV)
				{
					g.FlipV(this._flipVPoint);
				}
				g.Draw(Surface, dc);
			}
		}

		/// <summary>
		/// Creates the region of interaction to be used on mouse hit tests
		/// </summary>
		protected internal override void CreateInteractiveRegion(RenderSurface Surface)
		{
			base.AreaPath = new GraphicsPath();

			// A target that is not selectable keeps an empty path, so it cannot be hit.
			if (this.Selectable)
			{
				// Polylines add their outline, ellipses their view rectangle and lines their
				// segment in view coordinates; shapes of any other type add nothing.
				foreach (esgGraphic g in this._graphics)
				{
					if (g is esgPolyline)
					{
						esgPolyline p = (esgPolyline)g;
						base.AreaPath.AddPolygon(p.DrawPath(Surface));
					}
					else if (g is esgEllipse)
					{
						esgEllipse z = (esgEllipse)g;
						base.AreaPath.AddEllipse(z.ViewRectangle(Surface));
					}
					else if (g is esgLine)
					{
						esgLine j = (esgLine)g;
						esgPoint p1 = (esgPoint)(Surface.TransWorldToView(j.Start));
						esgPoint p2 = (esgPoint)(Surface.TransWorldToView(j.End));
						base.AreaPath.AddLine((float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
					}

				}
			}

			base.AreaRegion = new Region(base.AreaPath);
		}

		public override int HandleCount
		{
			get { return this.Selectable ? 2 : 0; }
		}

		/// <summary>
		/// Used to return the esgPoint that defines the coordinates of the handle 
		/// </summary>
		/// <param name="handleNumber"></param>
		/// <param name="Scale"></param>
		/// <returns></returns>
		public override esgPoint GetHandle(int handleNumber, double Scale)
		{
			// Handle 1 sits at the Start X and handle 2 at the End X, both on the bore centreline;
			// any other number falls back to Center.
			switch (handleNumber)
			{
				case 1:
					return new esgPoint(Start.X, Position, PointTypes.Vertex);
				case 2:
					return new esgPoint(End.X, Position, PointTypes.Vertex);
				default:
					return Center;
			}
		}
		public override Cursor GetHandleCursor(int handleNumber)
		{
			// Handles are dragged sideways only, which matches the X-only changes made in
			// MoveHandleTo.
			return System.Windows.Forms.Cursors.SizeWE;
		}
		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			// Handle 1 moves Start along X and keeps its Y. Any other handle leaves End alone and
			// resets Angle to the direction from Start toward the pointer's X at End's Y.
			if (handleNumber == 1)
			{
				Start = new esgPoint(point.X, Start.Y, PointTypes.Vertex);
			}
			else
			{
				Angle = Start.Angle(new esgPoint(point.X, End.Y, PointTypes.Vertex));
			}
				
			this.DoUpdateDynamics(Surface);
			this.Invalidate();
		}

		/// <summary>
		/// Moves the Flat hole target.
		/// </summary>
		/// <param name="deltaX"></param>
		/// <param name="deltaY"></param>
		public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
		{
			// The X change moves the start and end of the target; the Y change goes into Position,
			// the bore centreline, rather than into their Y.
			Start.X += deltaX;
			End.X += deltaX;
			this.Position = this.Position + deltaY;
			this.DoUpdateDynamics(surface);
			this.Invalidate();
		}


		public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
		{
			// The rotation is only stored here; the next Draw or BoundingPoints applies it.
			this._rotateRefPoint = RefPoint;
			this._rotateDegrees = Degrees;
			this._rotateDirection = Direction;
		}

		public override void FlipH(esgPoint Center)
		{
			// This sets the flip rather than toggling it, so a repeated call keeps the flip on and
			// only moves its reference point.
			this._flipH = true;
			this._flipHPoint = Center;
		}
		public override void FlipV(esgPoint Center)
		{
			this._flipV = true;
			this._flipVPoint = Center;
		}

		public override esgPoint[] BoundingPoints()
		{
			esgGraphic g;
			List<esgPoint> l = new List<esgPoint>();
			// Works on a fresh list and leaves the cached one untouched, applying the same
			// transforms as Draw so the bounds match the drawn shapes.
			foreach (esgGraphic gr in BuildGraphics())
			{
				g = gr;
				if (this._rotateDegrees != 0)
				{
                    g.Rotate(this._rotateRefPoint, this._rotateDegrees, this._rotateDirection);
                }

				if (this._flipH)
				{
					g.FlipH(this._flipHPoint);
				}

				if (this._flipV)
				{
					g.FlipV(this._flipVPoint);
				}
				foreach (esgPoint point in g.BoundingPoints())
				{
					l.Add(point);
				}
			}
			return l.ToArray();
		}

	}
}
