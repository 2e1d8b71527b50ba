/*
 * Interactive tool that places a ruler line from two points, given by mouse, by typed coordinates,
 * or by a typed angle and distance. intPoints counts fixed points. The first point sets both ends,
 * mouse moves then drag End, and a second point or a finished angle-and-distance entry ends the
 * draw. A command containing a space is read as start and end together and finishes the line at
 * once, both from Init and at the start-point prompt.
 */
using MiraRa;
using SYTAREX;
using SYTAREX.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
	class esgToolDrawRulerLine : esgTool
	{

		#region Private Variables 

		/// <summary>
		/// Count of fixed points; EndDraw uses it to choose between cancelling, discarding and
		/// keeping the line.
		/// </summary>
		private int intPoints = 0;
		private esgRulerLine theLine;
        private double _dblDistance = 0;
        /// <summary>
        /// Starts at -1 on each Init; the Distance branch projects along whatever angle it holds.
        /// </summary>
        private float _fltAngle;

		#endregion

		#region Public Properties 

		public override Cursor ToolCursor()
		{
			return new Cursor(GetType(), "Cursors.curDrawLine.cur");
		}

		#endregion


		#region Public Functions 
		public override void Init(string Command)
        {
            base.Init(Command);
            intPoints = 0;
            _fltAngle = -1;
            _blnLeftMouseDown = false;
            Surface.ClearSelection();
			theLine = new esgRulerLine();
            theLine.Copy(Surface.DefaultGraphicProperties);
            Surface.Layers.CurrentLayer.Add(theLine);
            theLine.InEdit = true;
            // Init passes Cancel = true, so a line completed from the initial command is finalized
            // with true.
            if (ProcessDrawCommand(Command, true))
                return;  // Command Complete, line was drawn with CLI Command.
            Surface.RaisePrompt("Select the start point of the line.");
            Surface.CLIPrompt("Starting Point", "PointStart");
        }

		public override void Stop()
        {
            if (!_blnComplete)
            {
                Surface.Layers.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            // The mouse drags End only after the start is fixed; with CTRL held, End snaps ortho
            // from Start.
            if (intPoints == 1)
            {
                esgPoint ptSnap = e.Snap;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    ptSnap = Surface.CalcSnapOrtho(theLine.Start, e.World);
                theLine.End = ptSnap;
                Surface.ToolTipText(theLine.Readout(Surface));
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            AddPoint(e);
        }

        private void AddPoint(ToolEventArgs e)
        {
            intPoints = intPoints + 1;
            // The first point sets both ends, so the line has zero length until the mouse moves;
            // any later point ends the draw.
            if (intPoints == 1)
            {
                // start point
                theLine.Start = e.Snap;
                theLine.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the line.  Hold CTRL for ortho.");
                Surface.CLIPrompt("Angle", "");
            }
            else
                EndDraw();
        }

        public override void EndDraw()
        {
            // No point cancels; one point removes the line and finalizes; two points keep the
            // line, select it and raise a change.
            if (intPoints == 0)
            {
                Stop();
                Finalize(true);
            }
            else if (intPoints == 1)
            {
                Stop();
                Finalize();
            }
            else
            {
                theLine.Selected = true;
                theLine.InEdit = false;
                Surface.RaiseGeometriesChanged("Add Line", true, null);
                Finalize();
            }
        }

        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
            {
                return theLine.Start;
            }
            else
            {
                return esgPoint.EmptyPoint;
            }
        }


		public override void OnCLICommand(string Command, string Parameter = "")
		{
			if (Command == "cancel")
			{
				// Typed cancel goes through EndDraw, so the outcome depends on how many points
				// were fixed.
				EndDraw();
				return;
			}
			try
			{
				switch (Parameter)
				{
					case "PointStart":
						// A space means start and end were typed together.
						if (Command.Contains(" "))
                            // User Entered AutoCAD Style Line Coordinates.
							ProcessDrawCommand(Command);
						else
						{
							// The start point is read as absolute and passed to AddPoint as a left
							// click at that point.
							var pt = CLIProcessPointComand(Command, PointPlacementTypes.Absolute);
							if (!pt.IsEmpty)
								AddPoint(new ToolEventArgs(MouseButtons.Left, 0, 0, 0, 0, pt, pt));
						}
						break;
                    case "Distance":
                        // A point entry sets End directly, read as relative, and completes the
                        // line. A number is converted to base units and projected from Start along
                        // the typed angle. Example: angle 90 then 10 puts End 10 units from Start
                        // at 90.
                        if (CLIIsPointParameter(Command))
                        {
                            theLine.End = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                            intPoints = intPoints + 1;
                            EndDraw();
                        }
                        else
                        {
                            _dblDistance = ConvertToBaseUnit(Command.ToDouble());
                            theLine.End = theLine.Start.Project(_dblDistance, _fltAngle);
                            intPoints += 1;
                            EndDraw();
						}
                        break;
                    case "Angle":
                        if (CLIIsPointParameter(Command))
                        {
                            theLine.End = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                            intPoints = intPoints + 1;
                            EndDraw();
                        } else
                        {
                            // Stores the angle, constrains drawing to it, then asks for a
                            // distance.
                            _fltAngle = Command.ToFloat();
                            SetAngleConstraint(_fltAngle);
                            Surface.CLIPrompt("Distance", "");
                        }
                        break;
				}
			}
			catch (Exception)
			{
			}
        }

        protected override bool ProcessDrawCommand(string Command, bool Cancel = false)
        {
            if (Command.Contains(" "))
            {
                // Only the first two space-separated pieces are read, both as relative points.
                string[] StringParameters = Command.ParseOnSpace();
                theLine.Start = CLIProcessPointComand(StringParameters[0], PointPlacementTypes.Relative);
                if (!theLine.Start.IsEmpty)
                {
                    // intPoints becomes 1 once the start parses, so if the end fails, the start
                    // stays fixed for mouse input.
                    intPoints = 1;
                    theLine.End = CLIProcessPointComand(StringParameters[1], PointPlacementTypes.Relative);
                    if (!theLine.End.IsEmpty)
                    {
                        // Finalize runs before the line is marked selected and the change is
                        // raised.
                        Finalize(Cancel);
                        theLine.Selected = true;
                        theLine.InEdit = false;
                        Surface.RaiseGeometriesChanged("Add Line", true, null);
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
