/*
 * Interactive tool that adds a viewport from two points, taken either from mouse clicks or from
 * command-line input. Init creates the viewport in edit mode and puts it on the viewport layer at
 * once, so OnMouseMove can stretch its End for a live preview. intPoints counts the accepted
 * points, and it decides what AddPoint, EndDraw and LastPoint do. Stop takes the unfinished
 * viewport off the layer unless the draw has been completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;
using SYTAREX;


namespace MiraRa
{
    class esgToolDrawViewPort : esgTool
    {
        /// <summary>
        /// The count is 0 before the start point, 1 while waiting for the end point, and 2 once the
        /// viewport is complete.
        /// </summary>
        int intPoints = 0;                   // Tracker of points entered 
        esgViewPort theViewPort = null;     // Reference to the viewport we're drawing
        esgPoint ptStart;                    // Reference to the start point of the viewport 
               
        public override Cursor ToolCursor()
        {
          return new System.Windows.Forms.Cursor(this.GetType(), "Cursors.curDrawRectangle.cur"); 
        }

        public override void Init(string Command)
        {
          base.Init(Command);
          Surface.ClearSelection();
          this.intPoints = 0;
          _blnLeftMouseDown = false;
          this.theViewPort = new esgViewPort();
          // The new viewport takes the surface's default graphic properties before it is shown.
          this.theViewPort.Copy(Surface.DefaultGraphicProperties);
          this.theViewPort.InEdit = true;
          // The viewport is added before any point is chosen, so the preview can be drawn. Stop or
          // an early EndDraw must remove it if the draw is abandoned.
          Surface.Layers.ViewportLayer.Add(this.theViewPort);
          // A command that already holds both points finishes the draw here and skips the prompts.
          if (ProcessDrawCommand(Command, true))
            return;
          Surface.RaisePrompt("Select the start point of the ViewPort.");
          this.Surface.CLIPrompt("Starting Point", "PointStart");
        }
        public override void Stop()
        {
          // The viewport is removed only if the draw is not complete, so a viewport that has been
          // finished stays on the layer.
          if(!_blnComplete)
          {
            Surface.Layers.ViewportLayer.Remove(this.theViewPort);
            this.theViewPort = null;
          }
        }
        public override void OnMouseMove(ToolEventArgs e)
        {
          // After the first point, each move resets End to the snapped cursor and shows the
          // viewport's readout as a tooltip.
          if(this.intPoints == 1)
          {
            this.theViewPort.End = e.Snap;
            this.Surface.ToolTipText(this.theViewPort.Readout(this.Surface));
          }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            AddPoint(e);
        }
        private void AddPoint(ToolEventArgs e)
        {
          this.intPoints++;
          // The first point stores the start and asks for the end. Any later point ends the draw.
          if(this.intPoints == 1)
          {
            this.ptStart = e.Snap;
            this.theViewPort.Start = this.ptStart;
            this.Surface.RaisePrompt("Select the end point of the ViewPort.");
            this.Surface.CLIPrompt("Ending Point", "PointEnd");
          }
          else
            this.EndDraw();
        }

        public override void EndDraw()
        {
          // With no points, or only a start point, the unfinished viewport is removed before
          // Finalize. Only with both points is it kept, selected, taken out of edit mode and
          // reported as a geometry change.
          if(this.intPoints == 0)
          {
            this.Stop();
            this.Finalize(true);
          }
          else if(this.intPoints == 1)
          {
            this.Stop();
            this.Finalize(false);
          }
          else
          {
            this.Finalize(true);
            this.theViewPort.Selected = true;
            this.theViewPort.InEdit = false;
            Surface.RaiseGeometriesChanged("Add ViewPort", true, null);
          }
        }

        public override esgPoint LastPoint()
        {
          // Returns the start only while the end point is still awaited, so other code can use it
          // as a reference.
          if(this.intPoints == 1)
            return this.theViewPort.Start;
          else
            return esgPoint.EmptyPoint;
        }

        public override void OnCLICommand(string Command, string Parameter = "")
        {
          if(Command == "cancel")
          {
            this.Stop();
            this.Finalize(true);
          }
          else
          {
            try
            {
              if (Parameter == "PointStart")
              {
                if(Command.Contains(" "))
                    ProcessDrawCommand(Command);
                else
                {
                  // A single token is parsed relative to the last point and fed through AddPoint
                  // as a synthetic left click, the same path a mouse click takes.
                  esgPoint SelectedPos = this.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                  if(!SelectedPos.IsEmpty)
                    this.AddPoint(new ToolEventArgs(MouseButtons.Left, 0, 0, 0, 0, SelectedPos, SelectedPos));
                }
              }
              else if(Parameter == "PointEnd")
              {
                if (CLIIsPointParameter(Command))
                {
                  esgPoint SelectedPos = this.CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                  // The end point skips AddPoint: the viewport is built from the stored start, and
                  // the count is raised so that EndDraw takes the completion branch.
                  this.theViewPort.ConstructViewport(this.ptStart, SelectedPos);
                  this.intPoints++;
                  this.EndDraw();
                }
              }
            }
            catch(Exception)
            {
            }
          }
        }

        protected override bool ProcessDrawCommand(string Command, bool Cancel=false)
        {
            if (Command.Contains(" "))
            {
                // The first token is the start and the second is the end. The end is offset by
                // ptStart, the start point stored by AddPoint.
                var points = Command.ParseOnSpace();
                this.theViewPort.Start = this.CLIProcessPointComand(points[0], PointPlacementTypes.Relative);
                if (!this.theViewPort.Start.IsEmpty)
                {
                    // Once the start parses, the count becomes 1 even if the end fails, so the
                    // tool goes on to wait for an end point.
                    this.intPoints = 1;
                    this.theViewPort.End = this.CLIProcessPointComand(points[1], PointPlacementTypes.Relative);
                    if (!this.theViewPort.End.IsEmpty)
                    {
                        theViewPort.End.X += ptStart.X; // Adds the starting point to the end point if one drawing this thru standard process (NOT type start end) 
                        theViewPort.End.Y += ptStart.Y;
                        this.theViewPort.ConstructViewport(this.theViewPort.Start, this.theViewPort.End);

                        Finalize(Cancel);
                        this.theViewPort.Selected = true;
                        this.theViewPort.InEdit = false;
                        Surface.RaiseGeometriesChanged("Add Viewport", true, null);
                        return true;
                    }
                }

                
            }
            // Returns false when the command has no space or when either point fails to parse, so
            // the caller goes on to normal point entry.
            return false;
        }
    }
}
