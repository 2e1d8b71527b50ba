/*
 * Draws a notch target seen from the top as one closed outline, rebuilt on every draw from the top
 * line, bore size, ZLength and position. BuildGraphics makes a four-cornered outline across the
 * top line's X range and the ZLength band, with bulged sides when Radiused. Draw and
 * BoundingPoints apply the stored rotation and flips to that fresh shape. Two handles at the front
 * and back edges resize ZLength while keeping the opposite edge in place. Hit testing uses the
 * shapes kept by the last Draw.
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
	public class esgTargetNotchTop : esgTargetNotch
	{
		/// <summary>
		/// Holds the shapes from the last Draw for hit testing; the list is empty before the first
		/// draw.
		/// </summary>
		private List<esgGraphic> _graphics = new List<esgGraphic>();
		private esgPoint _rotateRefPoint;
		private double _rotateDegrees;
		private ArcDirections _rotateDirection;
		private bool _flipH;
		private esgPoint _flipHPoint;
		private bool _flipV;
		private esgPoint _flipVPoint;
		public override esgGraphic Clone()
		{
			var clone = new esgTargetNotchTop();
			clone.Copy(this);
			return clone;
		}

		public void Copy(esgTargetNotchTop Source)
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
		/// Defines the coordinates of the front point on the Y axis. (X coordinate is the same as End)
		/// </summary>
		public esgPoint FrontPoint
		{
			// Places the edge half of ZLength on each side of Position, the same band the outline
			// uses.
			get { return new esgPoint(End.X, this.Position - (this.ZLength/2), PointTypes.Vertex); }
		}

		/// <summary>
		/// Defines the coordinates of the back point on the Y axis. (X coordinate is the same as End)
		/// </summary>
		public esgPoint BackPoint
		{
			get { return new esgPoint(End.X, Position + (this.ZLength/2), PointTypes.Vertex); }
		}

		private List<esgGraphic> BuildGraphics()
		{
			List<esgGraphic> list = new List<esgGraphic>();
			// x1 is the right end and x2 the left end, whichever way the top line runs.
			double x1 = Math.Max(this.TopLine.Start.X, this.TopLine.End.X);
			double x2 = Math.Min(this.TopLine.Start.X, this.TopLine.End.X);
			double xc = this.TopLine.Center.X;
			double w = this.BoreSize / 2;
			double height = this.ZLength / 2;
			// Radiused bulges the pair of sides that runs along the longer dimension. A bore wider
			// than ZLength bulges the left and right ends; otherwise the front and back are
			// bulged. When Radiused, exactly one of the two flags holds.
			bool xrad = this.Radiused && this.BoreSize > this.ZLength;
			bool yrad = this.Radiused && this.ZLength >= this.BoreSize;

			esgCompositPolygon b = new esgCompositPolygon();
			b.AddPoint(x1, this.Position - height, PointTypes.Vertex);
			// The corners go right front, right back, left back, left front. Each arc point bulges
			// out by half the shorter dimension: BoreSize 4 and ZLength 2 put the right arc point
			// at x1 + 1 on Position.
			if (xrad) { b.AddPoint(x1 + height, this.Position, PointTypes.Arc); }
			b.AddPoint(x1, this.Position + height, PointTypes.Vertex);
			if (yrad) { b.AddPoint(xc, this.Position + height + w, PointTypes.Arc); }
			b.AddPoint(x2, this.Position + height, PointTypes.Vertex);
			if (xrad) { b.AddPoint(x2 - height, this.Position, PointTypes.Arc); }
			b.AddPoint(x2, this.Position - height, PointTypes.Vertex);
			if (yrad) { b.AddPoint(xc, (float)(this.Position - height - w), PointTypes.Arc); }
			b.ClosePolygon();
			// The outline is dashed when the top line starts below zero Y.
			if (this.TopLine.Start.Y < 0) { b.LineDashStyle = DashStyle.Dash; }
			list.Add(b);

			return list;
		}
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			esgGraphic g;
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

			if (this.Selectable)
			{
				// Only esgPolyline entries add to the path, and the list comes from the last Draw.
				foreach (esgGraphic g in this._graphics)
				{
					if (g is esgPolyline)
					{
						esgPolyline p = (esgPolyline)g;
						base.AreaPath.AddPolygon(p.DrawPath(Surface));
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
			switch (handleNumber)
			{
				case 1:
					return this.FrontPoint;
				case 2:
					return this.BackPoint;
				default:
					return this.Center;
			}
		}
		public override Cursor GetHandleCursor(int handleNumber)
		{
			return System.Windows.Forms.Cursors.SizeNS;
		}

		public override void MoveHandleTo(RenderSurface Surface, esgPoint point, int handleNumber)
		{
			if (handleNumber == 1)
			{
				// Dragging the front edge keeps the back edge fixed. Position 10 and ZLength 4 put
				// the front at 8; dragging it to 7 gives deltaY -1, Position 9.5 and ZLength 5, so
				// the back stays at 12. A move that would make ZLength zero or negative is
				// ignored.
				double deltaY = point.Y - this.FrontPoint.Y;
				if (this.ZLength - deltaY <= 0) { return; }
				this.Position = this.Position + (deltaY / 2);
				this.ZLength = this.ZLength - deltaY;
			}
			else
			{
				// The back handle mirrors this: dragging the back from 12 to 13 gives Position
				// 10.5 and ZLength 5, keeping the front at 8.
				double deltaY = point.Y - this.BackPoint.Y;
				if (this.ZLength + deltaY <= 0) { return; }
				this.Position = this.Position + (deltaY / 2);
				this.ZLength = this.ZLength + deltaY;
			}
				
			this.DoUpdateDynamics(Surface);
			this.Invalidate();
		}
		
		/// <summary>
		/// Moves the notch target.
		/// </summary>
		/// <param name="deltaX"></param>
		/// <param name="deltaY"></param>
		public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
		{
			// The X change moves the ends of the target, and the Y change moves Position.
			base.Start.X = base.Start.X + deltaX;
			base.End.X = base.End.X + deltaX;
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
			// This sets the flip rather than toggling it, so a repeated call only moves the
			// reference point.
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
			// Works on a fresh list with the same transforms as Draw and leaves the cached shapes
			// untouched.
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
