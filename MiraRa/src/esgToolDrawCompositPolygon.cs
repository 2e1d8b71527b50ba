/*
 * Interactive tool that builds a closed composite polygon from mouse clicks or command-line
 * points. Init adds an in-edit polygon to the current layer. While drawing, the list ends with a
 * rubber-band preview point at Count-2 and a closing point at Count-1, so the last placed point
 * sits at Count-3. EndDraw removes the preview and commits the polygon if at least four points
 * remain; otherwise it calls Stop, which removes the polygon from the layer unless _blnComplete is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MiraRa
{
    public class esgToolDrawCompositPolygon : esgTool
    {
        public esgCompositPolygon theLine;

        public override System.Windows.Forms.Cursor ToolCursor()
        {
            return new System.Windows.Forms.Cursor(this.GetType(), "Cursors.curDrawPolygon.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            Surface.ClearSelection();
            // Create a polyline
            theLine = new esgCompositPolygon();
            theLine.Copy(Surface.DefaultGraphicProperties);
            theLine.InEdit = true;
            Surface.Layers.CurrentLayer.Add(theLine);

            Surface.RaisePrompt("Select the first point of the polygon.");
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
            // Runs only after the first click has created the list; the preview point follows the
            // snapped cursor, and with Ctrl held it is constrained orthogonally from the last
            // placed point.
            if (theLine.Points.Count > 2)
            {
                esgPoint pnt = e.Snap;
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    pnt = Surface.CalcSnapOrtho(theLine.Points[theLine.Points.Count - 3], e.World);
                }

                theLine.Points[theLine.Points.Count - 2] = pnt;
                
                if (theLine.Points.Count > 2)
                {
                    // Reports the segment that ends at the preview point, with its length rounded
                    // to one decimal and its angle in degrees.
                    esgLine ln = theLine.Segment(theLine.NumSegments - 2);
                    Surface.ToolTipText($"{theLine.NumSegments}:   {((IFormatReadout)Surface).FormatDistance(Math.Round(ln.Length, 1))}   {Math.Round(ln.Angle, 1):0.0}°");
                }
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            // The first point
            if (theLine.Points.Count == 0)
            {
                theLine.Points.Add(e.Snap);
                theLine.Points.Add(e.Snap);
                Surface.CLIPrompt("Next Point", "PointNext");

            }

            Surface.RaisePrompt("Select the next point of the polygon.  Double click to end.   Hold CTRL for ortho.");
            theLine.Points.Insert(theLine.Points.Count - 1, e.Snap);
        }

        public override void OnKeyDown(KeyEventArgs e)
        {

            // Remove a segment
            Keys theKey = e.KeyCode;

            // With fewer than four entries there is no placed point to remove besides the first,
            // so Backspace acts as Escape and ends drawing; otherwise the last placed point at
            // Count-3 is removed.
            if (theKey == Keys.Back)
            {
                if (theLine.Points.Count < 4)
                {
                    theKey = Keys.Escape;
                }
                else
                {
                    theLine.Points.RemoveAt(theLine.Points.Count - 3);
                    Surface.RefreshDrawing();
                }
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
            if (theLine.Points.Count > 1)
            {
                theLine.Points.RemoveAt(theLine.Points.Count - 2);
            }

            // If no other points, then stop, deselect
            if (theLine.Points.Count <= 0)
            {
                Stop();
                // Notify
                Finalize(_blnCanceled: true);
                return;
            }

            // Fewer than four entries means fewer than three placed corners, so the tool stops
            // without committing but reports no cancellation.
            if (theLine.Points.Count < 4)
            {
                Stop();
                Finalize(_blnCanceled: false);
                return;
            }

            theLine.Selected = true;
            theLine.InEdit = false;

            // Finalize
            Surface.RaiseGeometriesChanged("Add Polygon", true);
            Finalize(_blnCanceled: false);
        }

        /// <summary>
        /// Returns the last placed point as the ortho base, or EmptyPoint before three entries
        /// exist or after Stop has cleared theLine.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (theLine != null)
            {
                if (theLine.Points.Count > 2)
                {
                    return theLine.Points[theLine.Points.Count - 3];
                }
            }
            // By posting an empty point, we will make the ortho tool know when to start tracking a base point
            return esgPoint.EmptyPoint;
        }

        /// <summary>
        /// "cancel" aborts. PointStart seeds three copies of the point, matching the first-click
        /// layout. PointNext with empty text ends drawing; otherwise it inserts the point before
        /// the preview and closing entries.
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
                            theLine.Points.Insert(theLine.Points.Count - 2, pnt);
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
