/*
 * Places an esgArc3ptDimension through three clicks or command-line entries: start point, end
 * point, then height. intPoint counts the completed steps and decides what OnMouseMove updates,
 * what the prompt asks for and how EndDraw finishes. The arc is added to the current layer as soon
 * as the tool starts, so it is drawn as a preview while the mouse moves. Stop removes it again
 * unless drawing completed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using devDept.Geometry;
using devDept.Graphics;
using MiraRa.Properties;
using SYTAREX.Services;

namespace MiraRa
{
    internal class esgToolDrawArcDimension : esgTool
    {

        /// <summary>
        /// Number of steps completed so far, 0 to 3; reaching 3 ends the tool.
        /// </summary>
        internal int intPoint = 0;
        internal esgArc3ptDimension theArc;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawArc.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            Surface.ClearSelection();
            this.intPoint = 0;
            theArc = new esgArc3ptDimension();
            // Default properties are copied first, then the pen is replaced with a green one.
            theArc.Copy(Surface.DefaultGraphicProperties);
            theArc.LineStyle = new Pen(Color.Green);
            theArc.InEdit = true;
            Surface.Layers.CurrentLayer.Add(theArc);
            UpdatePrompt();
        }

        public override void Stop()
        {
            if (!_blnComplete)
            {
                // make sure to remove the temporary arc
                Surface.Layers.CurrentLayer.Remove(theArc);
                theArc = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {

            // Before the first click the arc collapses onto the cursor with height 0. After it,
            // the end follows the cursor and the height is a quarter of the chord, e.g. Start
            // (0,0) and cursor (40,0) give 10. After the second click, handle 2 drags the height
            // and picks the side.
            if (intPoint == 0)
            {
                theArc.Start = e.Snap;
                theArc.End = e.Snap;
                theArc.Height = 0;
            }
            if (intPoint == 1)
            {
                theArc.End = e.Snap;
                theArc.Height = esgMath.Distance(theArc.Start, theArc.End) / 4.0;
            }
            if (intPoint == 2)
            {
                theArc.MoveHandleTo(Surface, e.Snap, 2);
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            // Each click advances one step; the third click finishes, and the others only update
            // the prompt.
            intPoint++;
            if (intPoint == 3)
            {
                this.EndDraw();
            }
            else
            {
                UpdatePrompt();
            }
        }

        private void UpdatePrompt()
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
            // With no point placed, Finalize(true) is called, as cancel does. With one or two
            // points, the temporary arc is removed and Finalize(false) is called. With all three,
            // the arc stays, is selected and the change is announced.
            if (intPoint == 0)
            {
                this.Stop();
                this.Finalize(true);
            }
            else if (intPoint < 3)
            {
                this.Stop();
                this.Finalize(false);
            }
            else
            {
                theArc.InEdit = false;
                theArc.Selected = true;
                Surface.RaiseGeometriesChanged("Add Arc Dimension", true, null);
                this.Finalize(false);
            }

        }

        public override esgPoint LastPoint()
        {
            // Start is offered as the previous point only while the end point is being placed.
            if (intPoint == 1)
            {
                return theArc.Start;
            }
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

                // An empty point leaves the step unchanged; any exception is caught below and the
                // command is ignored.
                try
                {
                    if (Parameter == "PointStart")
                    {
                        esgPoint pt = this.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                        if (!pt.IsEmpty)
                        {
                            theArc.Start = pt;
                            theArc.End = pt;
                            theArc.Height = 0;
                            this.intPoint = 1;
                            UpdatePrompt();
                        }
                    }
                    else if (Parameter == "PointEnd")
                    {
                        esgPoint pt = this.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                        if (!pt.IsEmpty)
                        {
                            theArc.End = pt;
                            this.intPoint = 2;
                            UpdatePrompt();                        
                        }
                    }
                    else if (Parameter == "Radius")
                    {
                        // The typed value, with 0 passed as the fallback, is converted to base
                        // units and set as Radius directly, and drawing ends at once.
                        theArc.Radius = this.ConvertToBaseUnit(SafeDataCaster.ToDouble(Command, 0));
                        this.intPoint = 3;
                        EndDraw();
                    }
                }
                catch (Exception)
                {
                    // do nothing
                    return;
                }
        }

    }
}
