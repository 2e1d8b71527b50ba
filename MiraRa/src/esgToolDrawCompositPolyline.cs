/*
 * Interactive tool that builds an open composite polyline from mouse clicks or command-line
 * points. Init adds an in-edit polyline to the current layer. While drawing, the last entry is
 * always a rubber-band preview that follows the cursor, so the last placed point is at Count-2.
 * EndDraw removes the preview and commits the polyline if at least two points remain; otherwise it
 * calls Stop, which removes the polyline from the layer unless _blnComplete is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MiraRa
{
    public class esgToolDrawCompositPolyline : esgTool
    {
        internal esgCompositPolyline theLine;

        public override System.Windows.Forms.Cursor ToolCursor()
        {
            return new System.Windows.Forms.Cursor(this.GetType(), "Cursors.curDrawPolyline.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            Surface.ClearSelection();
            // Create a polyline
            theLine = new esgCompositPolyline();
            theLine.Copy(Surface.DefaultGraphicProperties);
            theLine.InEdit = true;
            Surface.Layers.CurrentLayer.Add(theLine);

            Surface.RaisePrompt("Select the first point of the polyline.");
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
            // Runs only after the first click has created the list; with Ctrl held, the preview is
            // constrained orthogonally from the last placed point.
            if (theLine.Points.Count > 1)
            {
                esgPoint pnt = e.Snap;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    pnt = Surface.CalcSnapOrtho(theLine.Points[theLine.Points.Count - 2], e.World);
                }
                // Writing pnt back into e.Snap makes the constrained point visible to anything
                // that reads this event afterwards.
                theLine.Points[theLine.Points.Count - 1] = e.Snap = pnt;
                Surface.ToolTipText($"{theLine.NumSegments}:   {((IFormatReadout)Surface).FormatDistance(Math.Round(theLine.LastSegment().Length, 1))}   {Math.Round(theLine.LastSegment().Angle, 1):0.0}°");
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            // The first point
            if (theLine.Points.Count == 0)
            {
                theLine.Points.Add(e.Snap);
                Surface.CLIPrompt("Next Point", "PointNext");

            }

            Surface.RaisePrompt("Select the next point of the polyline.  Double click to end.   Hold CTRL for ortho.");
            theLine.Points.Add(e.Snap);
        }

        public override void OnKeyDown(KeyEventArgs e)
        {

            // Remove a segment
            Keys theKey = e.KeyCode;

            if (theKey == Keys.Back)
            {
                // With fewer than three entries there is no placed point to remove besides the
                // first, so Backspace acts as Escape and ends drawing; otherwise the last placed
                // point at Count-2 is removed.
                if (theLine.Points.Count < 3)
                {
                    theKey = Keys.Escape;
                }
                else
                {
                    theLine.Points.RemoveAt(theLine.Points.Count - 2);
                }
                Surface.RefreshDrawing();
            }
            else if (theKey == Keys.Return)
            {
                EndDraw();
            }

            if (theKey == Keys.Escape)
            {
                EndDraw();
            }
        }

        protected override void _OnDoubleClick(EventArgs e)
        {
            EndDraw();
        }

        public override void EndDraw()
        {
            // Remove preview point
            if (theLine.Points.Count > 0)
            {
                theLine.Points.RemoveAt(theLine.Points.Count - 1);
            }

            // If no other points, then stop, deselect
            if (theLine.Points.Count <= 0)
            {
                Stop();
                // Notify
                Finalize(_blnCanceled: true);
                return;
            }

            // A single remaining point cannot form a segment, so the tool stops without committing
            // but reports no cancellation.
            if (theLine.Points.Count < 2)
            {
                Stop();
                Finalize(_blnCanceled: false);
                return;
            }

            theLine.Selected = true;
            theLine.InEdit = false;

            // Finalize
            Surface.RaiseGeometriesChanged("Add Polyline", true);
            Finalize(_blnCanceled: false);
        }

        public override esgPoint LastPoint()
        {
            // Count-2 is the last placed point, because the final entry is the preview.
            if (theLine.Points.Count > 1)
            {
                return theLine.Points[theLine.Points.Count - 2];
            }
            // By posting an empty point, we will make the ortho tool know when to start tracking a base point
            return esgPoint.EmptyPoint;
        }

        /// <summary>
        /// "cancel" aborts. PointStart adds the point plus a preview copy, matching the first-click
        /// layout. PointNext with empty text ends drawing; otherwise the point overwrites the
        /// preview and a fresh preview is appended.
        /// </summary>
        public override void OnCLICommand(string Command, string Parameter = "")
        {
            if (Command == "cancel")
            {
                Stop();
                Finalize(true);
                return;
            }

            // Parsing and placement run inside a try; any exception is ignored, and the tool keeps
            // its current points and prompt.
            try
            {
                if (Parameter == "PointStart")
                {
                    esgPoint pnt = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                    if (!pnt.IsEmpty)
                    {
                        // We need the first point and then Plot needs a preview point
                        theLine.Points.Add(pnt);
                        theLine.Points.Add(pnt);
                        Surface.CLIPrompt("Next Point", "PointNext");
                    }
                }
                else if (Parameter == "PointNext")
                {
                    if (Command.Length == 0)
                    {
                        // End of Line
                        EndDraw();
                    }
                    else
                    {
                        esgPoint pnt = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                        if (!pnt.IsEmpty)
                        {
                            // Place the point
                            theLine.Points[theLine.Points.Count - 1] = pnt;
                            // Add another preview point
                            theLine.Points.Add(pnt);
                            Surface.RefreshDrawing();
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
