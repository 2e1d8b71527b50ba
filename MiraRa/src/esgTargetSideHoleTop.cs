using SYTAREX;
using MathUtils;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace MiraRa
{
	/// <summary>
	/// Top view of a side-drilled hole: a rectangle bore wide from Position to Position + ZLength,
	/// with a dotted centre line.
	/// </summary>
	public class esgTargetSideHoleTop : esgTargetSideHole
	{
		private esgRectangle _rect = new esgRectangle();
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
			var clone = new esgTargetSideHoleTop();
			clone.Copy(this);
			return clone;
		}

		public void Copy(esgTargetSideHoleTop Source)
		{
			// Rotation and flips are stored as pending transforms, not applied to geometry, so
			// they must be copied along.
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
		/// Defines the coordinates of the front point (crossing the holes) on the Y axis. (X coordinates are the same as Center, right in the middle of da hole)
		/// </summary>
		public esgPoint FrontPoint
		{
			get { return new esgPoint(this.Center.X, this.Position, PointTypes.Vertex); }
		}

		/// <summary>
		/// Defines the coordinates of the back point (height of target) on the Y axis. (X coordinates are the same as Center, right in the middle of da hole)
		/// </summary>
		public esgPoint BackPoint
		{
			get { return new esgPoint(Center.X, this.Position + this.ZLength, PointTypes.Vertex); }
		}

		private List<esgGraphic> BuildGraphics()
		{
			List<esgGraphic> list = new List<esgGraphic>();
			// The rectangle is kept in a field so the hit region can use it; e.g. Center.X 10,
			// bore 3, Position 5, ZLength 20 gives X 8.5 to 11.5, Y 5 to 25.
			_rect = new esgRectangle(this.Center.X - this.BoreSize / 2, this.Position, this.Center.X + this.BoreSize / 2, this.Position + this.ZLength);
			list.Add(_rect);

            esgLine l = new esgLine(this.Center.X, this.Position, this.Center.X, this.Position + this.ZLength);
			l.LineDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			list.Add(l);
			return list;
		}
		public override void Draw(RenderSurface Surface, Graphics dc)
		{
			esgGraphic g;
			// Shapes are rebuilt from the properties on each draw, then the stored rotation,
			// horizontal and vertical flips are applied in that order.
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


			// The hit region uses the last built rectangle, which each draw rotates and flips in
			// place, so it follows the drawn shape.
			base.AreaPath.AddRectangle(_rect.ViewRectangle(Surface));
			base.AreaRegion = new Region(base.AreaPath);
		}

		public override int HandleCount
		{
			get { return 2; }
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
					return FrontPoint;
				case 2:
					return BackPoint;
				default:
					return Center;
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
				double deltaY = point.Y - this.FrontPoint.Y;
				// Moving the front point shifts Position and shrinks ZLength by the same amount so
				// the back stays put; a drag that would make ZLength zero or negative is ignored.
				if (this.ZLength - deltaY <= 0) { return; }
				this.Position = this.Position + deltaY;
				this.ZLength = this.ZLength - deltaY;
			}
			else
			{
				double deltaY = point.Y - this.BackPoint.Y;
				// The back handle changes only ZLength; the length must stay positive.
				if (this.ZLength + deltaY <= 0) { return; }
				this.ZLength = this.ZLength + deltaY;
			}
				
			this.DoUpdateDynamics(Surface);
			this.Invalidate();
		}

		/// <summary>
		/// Moves the side hole target.
		/// </summary>
		/// <param name="deltaX"></param>
		/// <param name="deltaY"></param>
		public override void Move(double deltaX, double deltaY, RenderSurface surface = null)
		{
			// Writes the center field directly; Y movement goes through Position.
			_Center.X += deltaX;
			this.Position += deltaY;
			this.DoUpdateDynamics(surface);
			this.Invalidate();
		}


		public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
		{
			// Only the latest rotation is kept; a second call replaces the first instead of adding
			// to it.
			this._rotateRefPoint = RefPoint;
			this._rotateDegrees = Degrees;
			this._rotateDirection = Direction;
		}

		public override void FlipH(esgPoint Center)
		{
			// Each flip toggles the stored flip, so flipping twice undoes it.
			this._flipH = !this._flipH;
			this._flipHPoint = Center;
		}
		public override void FlipV(esgPoint Center)
		{
			this._flipV = !this._flipV;
			this._flipVPoint = Center;
		}

		public override esgPoint[] BoundingPoints()
		{
			// Builds fresh shapes with the same transforms as Draw, so the bounds match what is
			// drawn.
			esgGraphic g;
			List<esgPoint> l = new List<esgPoint>();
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
