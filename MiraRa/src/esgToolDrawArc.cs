/*
 * Builds a three-point arc interactively, from two clicks and a drag or from typed command-line
 * values. intPoint counts the points fixed so far: 0 waits for the start, 1 for the end, 2 for the
 * height, and 3 means done. Init puts the arc on the current layer in edit mode at once so mouse
 * moves show it. Stop takes it off again unless the drawing completed, and EndDraw either commits
 * it with a geometries-changed event or closes the tool without it.
 */
using System;
using System.Windows.Forms;
using SYTAREX;
using SYTAREX.Services;
using MathUtils;

namespace MiraRa
{
    public class esgToolDrawArc : esgTool
    {
        /// <summary>
        /// Ranges from 0 to 3; OnMouseMove, UpdatePrompt, EndDraw and LastPoint all branch on it.
        /// </summary>
        internal int intPoint;
        internal esgArc3pt theArc;

        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawArc.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            Surface.ClearSelection();
            intPoint = 0;

            // The arc takes the surface's default properties and is added before any point is set,
            // so it follows the cursor from the first move.
            theArc = new esgArc3pt();
            theArc.Copy(Surface.DefaultGraphicProperties);
            theArc.InEdit = true;
            Surface.Layers.CurrentLayer.Add(theArc);

            // A command carrying all three values finishes the arc straight away; otherwise the
            // prompt for the start point is shown.
            if (ProcessDrawCommand(Command, true))
                return;

            UpdatePrompt(Surface);
        }

        public override void Stop()
        {
            // While _blnComplete is false, the half-drawn arc is taken off the layer and dropped.
            if (!_blnComplete)
            {
                Surface.Layers.CurrentLayer.Remove(theArc);
                theArc = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            // Before the first click the arc collapses onto the cursor. After it, the end follows
            // the cursor and the height is a quarter of the chord, so a chord of 40 gives a height
            // of 10. After the second click, handle 2 is dragged to set the height.
            if (intPoint == 0)
            {
                theArc.Start = e.Snap;
                theArc.End = e.Snap;
                theArc.Height = 0;
            }
            if (intPoint == 1)
            {
                theArc.End = e.Snap;
                theArc.Height = esgMath.Distance(theArc.Start, theArc.End) / 4;
            }
            if (intPoint == 2)
            {
                theArc.MoveHandleTo(Surface, e.Snap, 2);
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            // The points themselves were already set by OnMouseMove, so a click only advances the
            // count, and the third one ends the drawing.
            intPoint += 1;
            if (intPoint == 3)
                EndDraw();
            else
                UpdatePrompt(Surface);
        }

        private void UpdatePrompt(RenderSurface Surface)
        {
            if (intPoint == 0)
            {
                Surface.RaisePrompt("Select the start point of the arc.");
                Surface.CLIPrompt("Starting Point", "PointStart");
            }
            else if (intPoint == 1)
            {
                Surface.RaisePrompt("Select the end point of the arc.");
                Surface.CLIPrompt("Ending Point", "PointEnd");
            }
            else if (intPoint == 2)
            {
                Surface.RaisePrompt("Select the height of the arc.");
                Surface.CLIPrompt("Radius", "Radius");
            }
        }

        public override void EndDraw()
        {
            // With no point given the drawing is cancelled. With one or two, Stop takes the
            // unfinished arc away before Finalize(false). After three, the arc stays, selected and
            // out of edit mode.
            if (intPoint == 0)
            {
                Stop();
                Finalize(true);
            }
            else if (intPoint < 3)
            {
                Stop();
                Finalize(false);
            }
            else
            {
                theArc.InEdit = false;
                theArc.Selected = true;
                Surface.RaiseGeometriesChanged("Add Arc", true, null);
                Finalize(false);
            }
        }

        public override esgPoint LastPoint()
        {
            // A last point, the arc's start, is reported only while the end point is being chosen.
            if (intPoint == 1)
                return theArc.Start;
            else
                return esgPoint.EmptyPoint;
        }

        public override void OnCLICommand(string Command, string Parameter = "")
        {
            if (Command == "cancel")
            {
                Stop();
                Finalize(true);
                return;
            }

            // Any exception from parsing or setting a value is swallowed, and the tool stays in
            // its current phase.
            try
            {
                if (Parameter == "PointStart")
                {
                    esgPoint p = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                    if (!p.IsEmpty)
                    {
                        theArc.Start = p;
                        theArc.End = p;
                        theArc.Height = 0;
                        intPoint = 1;
                        UpdatePrompt(Surface);
                    }
                }
                else if (Parameter == "PointEnd")
                {
                    esgPoint p = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                    // As with PointStart, an empty point is ignored.
                    if (!p.IsEmpty)
                    {
                        theArc.End = p;
                        intPoint = 2;
                        UpdatePrompt(Surface);
                    }
                }
                else if (Parameter == "Radius")
                {
                    // The typed radius goes through SafeDataCaster, with 0 as the fallback, then
                    // to base units, and completes the arc at once.
                    theArc.Radius = ConvertToBaseUnit(SafeDataCaster.ToDouble(Command, 0d));
                    intPoint = 3;
                    EndDraw();
                }
            }
            catch (Exception)
            {
            }
        }

        protected override bool ProcessDrawCommand(string Command, bool Cancel = false)
        {
            // Only a command containing a space is read as values: the first token is the start,
            // the second the end and a third the radius. Each token that parses advances intPoint,
            // and true is returned only once all three are set and the arc is finalized.
            if (Command.Contains(" "))
            {
                string[] strCmds = Command.ParseOnSpace();
                theArc.Start = CLIProcessPointComand(strCmds[0], PointPlacementTypes.Relative);
                if (!theArc.Start.IsEmpty)
                {
                    intPoint = 1;
                    // A command with no second token leaves the end empty.
                    theArc.End = strCmds.Length > 1 ? CLIProcessPointComand(strCmds[1], PointPlacementTypes.Relative) : esgPoint.EmptyPoint;
                    if (!theArc.End.IsEmpty)
                    {
                        intPoint = 2;
                        if (strCmds.Length > 2)
                        {
                            // As with the Radius prompt, the radius is passed through ConvertToBaseUnit.
                            theArc.Radius = ConvertToBaseUnit(SafeDataCaster.ToDouble(strCmds[2], 0d));
                            Finalize(Cancel);
                            theArc.Selected = true;
                            theArc.InEdit = false;
                            Surface.RaiseGeometriesChanged("Add Arc", true, null);
                            return true;
                        }
                        else
                            Surface.RefreshDrawing();
                    }
                }
            }
            return false;
        }
    }
}
