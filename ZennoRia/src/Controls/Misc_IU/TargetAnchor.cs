/*
 * Draws a calibration block as a rectangle inset from the control's edges, with the target at its
 * centre (a dot for SDH, otherwise a notch hanging from the top edge) and a square marker at each
 * corner. The chosen corner is filled red and joined to the target by a line. A click picks the
 * corner nearest the pointer and raises Changed only if that corner differs from the current one.
 * Setting either property from code repaints the control without raising Changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Controls.Misc_IU
{
	/// <summary>
	/// Picks the corner of a calibration block a standard target (side-drilled hole or notch) is
	/// positioned from: the block is drawn with the target in the middle and a marker in each
	/// corner; clicking near a corner picks it.
	/// </summary>
	public class TargetAnchor : Control
	{
		private TargetAnchorCorners _anchorCorner = TargetAnchorCorners.BL;
		private TargetAnchorTypes _anchorTypes = TargetAnchorTypes.SDH;

		public event SimpleEventHandler Changed;

		public TargetAnchor()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		public TargetAnchorCorners AnchorCorner
		{
			get { return _anchorCorner; }
			set
			{
				_anchorCorner = value;
				Invalidate();
			}
		}

		public TargetAnchorTypes AnchorTypes
		{
			get { return _anchorTypes; }
			set
			{
				_anchorTypes = value;
				Invalidate();
			}
		}

		private Rectangle BlockRectangle
		{
			// The 8-pixel inset leaves room for the 10-pixel corner boxes. With a width of 100,
			// Right is 8 + 83 = 91, so the right-hand boxes span 86 to 96. Max(1, ...) keeps the
			// block from being empty on a tiny control.
			get { return new Rectangle(8, 8, Math.Max(1, Width - 17), Math.Max(1, Height - 17)); }
		}

		private Point CornerPoint(TargetAnchorCorners corner)
		{
			Rectangle r = BlockRectangle;
			switch (corner)
			{
				case TargetAnchorCorners.TL: return new Point(r.Left, r.Top);
				case TargetAnchorCorners.TR: return new Point(r.Right, r.Top);
				case TargetAnchorCorners.BR: return new Point(r.Right, r.Bottom);
				// Any value other than TL, TR or BR falls to bottom left.
				default: return new Point(r.Left, r.Bottom);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			Rectangle r = BlockRectangle;
			g.FillRectangle(Brushes.LightSteelBlue, r);
			g.DrawRectangle(Pens.SteelBlue, r);

			Point c = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
			if (_anchorTypes == TargetAnchorTypes.SDH)
				g.FillEllipse(Brushes.Black, c.X - 4, c.Y - 4, 8, 8);
			else
				g.FillPolygon(Brushes.Black, new[] { new Point(c.X - 4, r.Top), new Point(c.X + 4, r.Top), new Point(c.X, r.Top + 12) });

			foreach (TargetAnchorCorners corner in new[] { TargetAnchorCorners.TL, TargetAnchorCorners.TR, TargetAnchorCorners.BR, TargetAnchorCorners.BL })
			{
				Point p = CornerPoint(corner);
				var box = new Rectangle(p.X - 5, p.Y - 5, 10, 10);
				g.FillRectangle(corner == _anchorCorner ? Brushes.OrangeRed : Brushes.White, box);
				g.DrawRectangle(Pens.Black, box);
				if (corner == _anchorCorner)
					g.DrawLine(Pens.OrangeRed, p, c);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			// Every click selects some corner, because there is no distance limit.
			TargetAnchorCorners nearest = _anchorCorner;
			double best = double.MaxValue;
			foreach (TargetAnchorCorners corner in new[] { TargetAnchorCorners.TL, TargetAnchorCorners.TR, TargetAnchorCorners.BR, TargetAnchorCorners.BL })
			{
				Point p = CornerPoint(corner);
				// Squared distance is enough for comparing corners. On a tie the earlier corner
				// wins, since only a strictly smaller distance replaces it.
				double d = Math.Pow(p.X - e.X, 2) + Math.Pow(p.Y - e.Y, 2);
				if (d < best)
				{
					best = d;
					nearest = corner;
				}
			}
			if (nearest != _anchorCorner)
			{
				AnchorCorner = nearest;
				Changed?.Invoke(this);
			}
		}
	}
}
