/*
 * Interactive tool that builds a cardinal spline from clicked or typed points. It adds the spline
 * to the current layer at Init and keeps a trailing rubber-band point that mouse moves overwrite.
 * EndDraw drops that point, then discards the spline if fewer than two points remain and keeps it
 * otherwise.
 */
using MiraRa;
using MiraRa.Properties;
using SYTAREX;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using T = MiraRa.Properties.Resources;

namespace MiraRa
{
	public class esgToolDrawCardinalSpline : esgTool
	{
		internal esgCardinalSpline theLine;


		public override Cursor ToolCursor()
		{
			return new Cursor(GetType(), "Cursors.curDrawPolyline.cur");
		}


		public override void Init(string Command)
		{
			base.Init(Command);
			this.Surface.ClearSelection();
			this.theLine = new esgCardinalSpline();
			this.theLine.Copy(this.Surface.DefaultGraphicProperties);
			this.theLine.InEdit = true;
			this.Surface.Layers.CurrentLayer.Add(this.theLine);
			this.Surface.RaisePrompt("Select the first point of the spline.");
			this.Surface.CLIPrompt("Starting Point", "PointStart");
		}


		public override void Stop()
		{
			// An unfinished spline is taken off the layer when the tool stops without completing.
			if (!this._blnComplete)
			{
				this.Surface.Layers.CurrentLayer.Remove(this.theLine);
				this.theLine = null;
			}
		}


		public override void OnMouseMove(ToolEventArgs e)
		{
			// With two or more points the last one follows the mouse; with CTRL held it snaps
			// ortho from the previous fixed point.
			if (this.theLine.Points.Count > 1)
			{
				esgPoint snap = e.Snap;
				if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
				{
					snap = this.Surface.CalcSnapOrtho(this.theLine.Points[this.theLine.Points.Count - 2], e.World);
				}
				this.theLine.Points[this.theLine.Points.Count - 1] = (e.Snap = snap);
				this.Surface.ToolTipText(string.Format("{0}:   {1}   {2:0.0}°", this.theLine.NumSegments, ((IFormatReadout)this.Surface).FormatDistance(Math.Round(this.theLine.LastSegment().Length, 1)), Math.Round(this.theLine.LastSegment().Angle, 1)));
			}
		}


		protected override void ProcessToolClick(ToolEventArgs e)
		{
			// The first click adds its point twice, as fixed start and rubber-band point, and each
			// later click appends a new rubber-band point. Example: clicks at A then B give [A, A]
			// then [A, B, B].
			if (this.theLine.Points.Count == 0)
			{
				this.theLine.Points.Add(e.Snap);
				this.Surface.CLIPrompt("Next Point", "PointNext");
			}
			this.Surface.RaisePrompt("Select the next point of the spline.  Double click to end.  Hold CTRL for ortho.");
			this.theLine.Points.Add(e.Snap);
		}


		public override void OnKeyDown(KeyEventArgs e)
		{
			Keys keyCode = e.KeyCode;
			if (keyCode == Keys.Back)
			{
				// Backspace removes the second-to-last point, the last fixed one; with fewer than
				// three points it becomes Escape and ends the draw.
				if (this.theLine.Points.Count < 3)
				{
					keyCode = Keys.Escape;
				}
				else
				{
					this.theLine.Points.RemoveAt(this.theLine.Points.Count - 2);
				}
				this.Surface.RefreshDrawing();
			}
			else if (keyCode == Keys.Return)
			{
				this.EndDraw();
			}
			// This is a separate if, so a Backspace turned into Escape reaches EndDraw.
			if (keyCode == Keys.Escape)
			{
				this.EndDraw();
			}
		}


		protected override void _OnDoubleClick(EventArgs e)
		{
			this.EndDraw();
		}


		public override void EndDraw()
		{
			// Drops the rubber-band point. Then none left cancels, one left discards, and two or
			// more keep the spline.
			if (this.theLine.Points.Count > 0)
			{
				this.theLine.Points.RemoveAt(this.theLine.Points.Count - 1);
			}
			if (this.theLine.Points.Count <= 0)
			{
				this.Stop();
				this.Finalize(true);
				return;
			}
			if (this.theLine.Points.Count < 2)
			{
				this.Stop();
				this.Finalize(false);
				return;
			}
			this.theLine.Selected = true;
			this.theLine.InEdit = false;
			this.Surface.RaiseGeometriesChanged("Add Spline", true, null);
			this.Finalize(false);
		}


		public override esgPoint LastPoint()
		{
			if (this.theLine.Points.Count > 1)
			{
				// Second to last is the previous fixed point, because the last is the rubber-band
				// point.
				return this.theLine.Points[this.theLine.Points.Count - 2];
			}
			return esgPoint.EmptyPoint;
		}


		public override void OnCLICommand(string Command, string Parameter = "")
		{
			if (Command == "cancel")
			{
				this.Stop();
				this.Finalize(true);
				return;
			}
			try
			{
				if (Parameter == "PointStart")
				{
					esgPoint esgPoint = base.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
					if (!esgPoint.IsEmpty)
					{
						// A typed start is added twice, matching the first mouse click.
						this.theLine.Points.Add(esgPoint);
						this.theLine.Points.Add(esgPoint);
						this.Surface.CLIPrompt("Next Point", "PointNext");
					}
				}
				else if (Parameter == "PointNext")
				{
					if (Command.Length == 0)
					{
						this.EndDraw();
					}
					else
					{
						esgPoint esgPoint2 = base.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
						if (!esgPoint2.IsEmpty)
						{
							// A typed point fixes the rubber-band point and is added again as the
							// next rubber-band point.
							this.theLine.Points[this.theLine.Points.Count - 1] = esgPoint2;
							this.theLine.Points.Add(esgPoint2);
							this.Surface.RefreshDrawing();
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
