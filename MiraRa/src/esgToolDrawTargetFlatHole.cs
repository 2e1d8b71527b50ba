/*
 * Interactive tool that places a target from a start point and a direction, taken from mouse
 * clicks or typed commands. Init creates the target, adds it to the current layer in edit mode and
 * prompts for the start. The first point sets Start and End together; mouse moves then drag handle
 * 2 to show the direction. A second point, or a typed distance and angle, completes the target.
 * EndDraw uses the number of points placed to decide whether the target is kept, and Stop removes
 * it unless the draw completed.
 */
using SYTAREX;
using SYTAREX.Services;
using System;
using MathUtils;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace MiraRa
{
    class esgToolDrawTargetFlatHole : esgTool
    {
        /// <summary>
        /// Counts the points placed so far: 0 before the start, 1 while the direction is chosen, 2
        /// when complete.
        /// </summary>
        private int intPoints;
        private esgTargetLine theLine;
        /// <summary>
        /// Holds the distance typed at the Distance prompt, in base units, for the later Angle
        /// step.
        /// </summary>
        private double _dblDistance;

        /// <summary>
        /// The target the tool places; the notch tool places a notch the same way.
        /// </summary>
        protected virtual esgTargetLine NewTarget()
        {
            return new esgTargetFlatHole();
        }

        public override Cursor ToolCursor()
        {
            // Loads the cursor resource embedded alongside this tool's type.
            return new System.Windows.Forms.Cursor(this.GetType(), "Cursors.curDrawLine.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            intPoints = 0;
            _blnLeftMouseDown = false;
            Surface.ClearSelection();
            theLine = NewTarget();
            theLine.Copy(base.Surface.DefaultGraphicProperties);
            // The target goes into the layer at once so it is drawn while being placed; Stop takes
            // it out again if the draw is abandoned.
            Surface.Layers.CurrentLayer.Add(theLine);
            theLine.InEdit = true;

            // A start command holding a space places the whole target from two points and skips
            // the prompts.
            if (ProcessDrawCommand(Command, true)) { return; }

            Surface.RaisePrompt("Select target point.");
            Surface.CLIPrompt("Starting Point", "PointStart");
        }

        public override void Stop()
        {
            if (_blnComplete == false)
            {
                Surface.Layers.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            if (intPoints == 1)
            {
				// Only after the start point is placed, mouse moves drag handle 2 to the snapped
				// point and show the readout as a tooltip.
				theLine.MoveHandleTo(Surface, e.Snap, 2);
                Surface.ToolTipText(theLine.Readout(Surface));
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            AddPoint(e);
        }

        private void AddPoint(ToolEventArgs e)
        {
            intPoints++;
            if (intPoints == 1)
            {
				// Start and End coincide until the direction is chosen, and a target in edit with
				// zero length draws nothing.
				theLine.Start = e.Snap;
				theLine.End = e.Snap;
				Surface.RaisePrompt("Select the orientation of the target.");
				Surface.CLIPrompt("Distance", "");
                return;
            }

            EndDraw();
        }

        public override void EndDraw()
        {
            // With no point, or only the start point, EndDraw calls Stop, which removes the target
            // while the draw is not complete. Only two points keep it, selected and out of edit
            // mode.
            if (intPoints == 0)
            {
                Stop();
                Finalize(true);
                return;
            }
            if (intPoints == 1)
            {
                Stop();
                Finalize(false);
                return;
            }
            theLine.Selected = true;
            theLine.InEdit = false;
            Surface.RaiseGeometriesChanged("Add Target");
            Finalize(false);
        }

        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
            {
                return theLine.Start;
            }
            return esgPoint.EmptyPoint;
        }

        public override void OnCLICommand(string Command, string Parameter = "")
        {
            if (Command == "cancel")
            {
                EndDraw();
                return;
            }

            // Any exception raised while handling a step is caught and ignored.
            try
            {
                switch (Parameter)
                {
                    case "PointStart":
                        if (Command.Contains(" "))
                        {
                            ProcessDrawCommand(Command);
                            return;
                        }

						// A typed start point is fed through AddPoint as a synthetic left click at
						// that point.
						esgPoint p1 = CLIProcessPointComand(Command, PointPlacementTypes.Absolute);
						if (!p1.IsEmpty) { AddPoint(new ToolEventArgs(MouseButtons.Left, 0, 0, 0, 0, p1, p1)); }
                        break;
                    case "Distance":
						// A point answer ends the target at that relative point. A number becomes
						// a distance constraint, and the angle is asked for next.
						if (CLIIsPointParameter(Command))
						{
							theLine.End = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
							intPoints++;
							EndDraw();
						}
                        else
						{
							_dblDistance = ConvertToBaseUnit(SafeDataCaster.ToDouble(Command, 0));
							SetDistanceConstraint(_dblDistance);
							Surface.CLIPrompt("Angle", "");
						}
						break;
                    case "Angle":
						// End lies _dblDistance from Start at the typed angle.
						theLine.End = theLine.Start.Project(_dblDistance, SafeDataCaster.ToFloat(Command, 0), PointTypes.Vertex);
						intPoints++;
						EndDraw();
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
                string[] Args = Command.ParseOnSpace();
				// Both points are read as relative. intPoints becomes 1 as soon as the start
				// parses, even if the end then fails and false is returned.
				theLine.Start = CLIProcessPointComand(Args[0], PointPlacementTypes.Relative);
                if (!theLine.Start.IsEmpty)
                {
                    intPoints = 1;
					theLine.End = CLIProcessPointComand(Args[1], PointPlacementTypes.Relative);
                    if (!theLine.End.IsEmpty)
                    {
                        Finalize(Cancel);
						theLine.Selected = true;
						theLine.InEdit = false;
						Surface.RaiseGeometriesChanged("Add Target");
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
