/*
 * Interactive tool that draws a single line from two clicks or from typed command-line input. Init
 * puts an editable line into the current layer right away so it can follow the mouse. intPoints
 * counts placed points: the first click fixes Start, mouse moves drag End, and the second click
 * goes to EndDraw. Typed input can give both points at once, an absolute start, or an angle
 * followed by a distance.
 */
using SYTAREX;
using SYTAREX.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiraRa
{
    public class esgToolDrawLine : esgTool
    {
        // Methods
        public override System.Windows.Forms.Cursor ToolCursor()
        {
            return new System.Windows.Forms.Cursor(base.GetType(), "Cursors.curDrawLine.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            // _fltAngle starts at -1 until an angle is typed, so a distance entered first projects
            // along an angle of -1.
            this.intPoints = 0;
            _fltAngle = -1f;
            this._blnLeftMouseDown = false;
            this.Surface.ClearSelection();
            this.theLine = new esgLine();
            // The line takes the surface's default graphic properties before it is added to the
            // layer.
            this.theLine.Copy(this.Surface.DefaultGraphicProperties);
            this.Surface.Layers.CurrentLayer.Add(this.theLine);
            this.theLine.InEdit = true;
            // A command holding both points can finish the line at once; otherwise the user is
            // asked for the start.
            if (!this.ProcessDrawCommand(Command, true))
            {
                this.Surface.RaisePrompt("Select the start point of the line.");
                this.Surface.CLIPrompt("Starting Point", "PointStart");
            }
        }

        public override void Stop()
        {
            // The unfinished line is taken back out of the layer unless the tool is marked
            // complete.
            if (!this._blnComplete)
            {
                this.Surface.Layers.CurrentLayer.Remove(this.theLine);
                this.theLine = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            if (this.intPoints == 1)
            {
                esgPoint pointFromWorld = e.Snap;
                // With Ctrl held, the unsnapped world point is constrained orthogonally from Start
                // instead of using the snap point.
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                {
                    pointFromWorld = this.Surface.CalcSnapOrtho(this.theLine.Start, e.World);
                }
                this.theLine.End = pointFromWorld;
                this.Surface.ToolTipText(this.theLine.Readout(Surface));
            }
        }


        protected override void ProcessToolClick(ToolEventArgs e)
        {
            this.AddPoint(e);
        }

        private void AddPoint(ToolEventArgs e)
        {
            this.intPoints++;
            if (this.intPoints == 1)
            {
                // Start and End are set together, so the line has zero length until the mouse
                // moves.
                this.theLine.Start = e.Snap;
                this.theLine.End = e.Snap;
                this.Surface.RaisePrompt("Select the end point of the line.  Hold CTRL for ortho.");
                this.Surface.CLIPrompt("Angle", "");
            }
            else
            {
                this.EndDraw();
            }
        }

        public override void EndDraw()
        {
            // With no points, the line is removed and Finalize gets true. With one point, it is
            // removed and Finalize gets false. With two or more, the line is kept, selected and
            // reported as an added geometry.
            if (this.intPoints == 0)
            {
                this.Stop();
                this.Finalize(true);
            }
            else if (this.intPoints == 1)
            {
                this.Stop();
                this.Finalize(false);
            }
            else
            {
                this.theLine.Selected = true;
                this.theLine.InEdit = false;
                this.Surface.RaiseGeometriesChanged("Add Line", true, null);
                this.Finalize(false);
            }
        }

        public override esgPoint LastPoint()
        {
            if (this.intPoints == 1)
            {
                return this.theLine.Start;
            }
            return esgPoint.EmptyPoint;
        }

        public override void OnCLICommand(string Command, string Parameter = "")
        {
            if (Command == "cancel")
            {
                this.EndDraw();
                return;
            }

            // Any exception thrown while parsing or placing is caught and ignored, leaving the
            // tool in its current state.
            try
            {
                if (Parameter == "PointStart")
                {
                    // A start entry containing a space is treated as a full two-point command.
                    if (Command.Contains(" "))
                    {
                        this.ProcessDrawCommand(Command, false);
                    }
                    else
                    {
                        // A single absolute point is fed to AddPoint as a simulated left click,
                        // with the point in both point arguments.
                        esgPoint Point = this.CLIProcessPointComand(Command, MiraRa.esgTool.PointPlacementTypes.Absolute);
                        if (!Point.IsEmpty)
                        {
                            this.AddPoint(new ToolEventArgs(System.Windows.Forms.MouseButtons.Left, 0, 0, 0, 0, Point, Point));
                        }
                    }
                }
                else if (Parameter == "Distance")
                {
                    if (this.CLIIsPointParameter(Command))
                    {
                        // A point entered here is read relative to the placed start and counts as
                        // the second point.
                        this.theLine.End = this.CLIProcessPointComand(Command, MiraRa.esgTool.PointPlacementTypes.Relative);
                        this.intPoints++;
                        this.EndDraw();
                    }
                    else
                    {
                        // A plain number is a distance, converted to base units and projected from
                        // Start at _fltAngle. Angle 45 and distance 10 put End 10 units from Start
                        // at 45 degrees.
                        this._dblDistance = this.ConvertToBaseUnit(SafeDataCaster.ToDouble(Command, 0.0));
                        this.theLine.End = this.theLine.Start.Project(this._dblDistance, (double)this._fltAngle);
                        this.intPoints++;
                        this.EndDraw();
                    }
                }
                else if (Parameter == "Angle")
                {
                    if (this.CLIIsPointParameter(Command))
                    {
                        this.theLine.End = this.CLIProcessPointComand(Command, MiraRa.esgTool.PointPlacementTypes.Relative);
                        this.intPoints++;
                        this.EndDraw();
                    }
                    else
                    {
                        // A number sets the angle, applies it as a constraint and asks for the
                        // distance next; text that does not parse becomes 0.
                        this._fltAngle = SafeDataCaster.ToFloat(Command, 0f);
                        this.SetAngleConstraint(this._fltAngle);
                        this.Surface.CLIPrompt("Distance", "");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override bool ProcessDrawCommand(string Command, bool Cancel = false)
        {
            // Expects two space-separated points, both read as relative placements. intPoints
            // becomes 1 once Start parses, and only a valid End as well finishes the line and
            // returns true.
            if (Command.Contains(" "))
            {
                string[] strPoints = Command.ParseOnSpace();
                this.theLine.Start = this.CLIProcessPointComand(strPoints[0], esgTool.PointPlacementTypes.Relative);
                if (!this.theLine.Start.IsEmpty)
                {
                    this.intPoints = 1;
                    this.theLine.End = this.CLIProcessPointComand(strPoints[1], esgTool.PointPlacementTypes.Relative);
                    if (!this.theLine.End.IsEmpty)
                    {
                        this.Finalize(Cancel);
                        this.theLine.Selected = true;
                        this.theLine.InEdit = false;
                        this.Surface.RaiseGeometriesChanged("Add Line", true, null);
                        return true;
                    }
                }
            }
            // Returning false leaves the tool waiting for input, though Start may already have
            // been set from the first token.
            return false;
        }

        // Fields
        private int intPoints;
        /// <summary>
        /// The line under construction; it sits in the current layer from Init until it is kept or
        /// removed.
        /// </summary>
        private esgLine theLine;
        private double _dblDistance;
        private float _fltAngle;
    }
}
