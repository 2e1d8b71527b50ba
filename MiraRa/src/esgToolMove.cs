/*
 * Interactive move tool that works only on an existing selection and otherwise hands control back
 * to the default tool. The user gives a reference point and then a destination, by mouse click or
 * command line. After the first point, a green arrow preview on the current layer follows the
 * snapped cursor. The second point removes the preview, shifts every selected graphic by the
 * arrow's X and Y deltas and raises a geometries-changed event. intPoints counts the points taken
 * and decides prompts, preview tracking and how EndDraw finalizes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MiraRa
{
    internal class esgToolMove : esgTool, ISelectSetTool
    {
        /// <summary>
        /// Points taken so far: 0 before the reference point, 1 while choosing the destination, 2
        /// once the move is applied.
        /// </summary>
        private int intPoints;
        /// <summary>
        /// Preview arrow whose Start and End also supply the move offset, so it must stay in sync
        /// with both points.
        /// </summary>
        private esgLine theLine;

        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawLine.cur");
        }

        public override void Init(string Command)
        {
            Surface = Surface;

            // With nothing selected, the tool exits before the preview is created, so later Stop
            // calls have nothing to remove.
            if (Surface.CountSelected == 0)
            {
                Surface.StartDefaultTool();
                return;
            }

            Surface.CLIPrompt("", "");
            Surface.AllowSnapSelected = true;

            base.Init(Command);

            intPoints = 0;
            _blnLeftMouseDown = false;

            theLine = new esgLine();
            theLine.LineStyle = new Pen(Color.Green);
            theLine.LineEndCap = LineCap.Custom;
            // The arrowhead size follows the view scale: a ScaleFactor of 2 gives a cap 3.6 wide
            // and 3.6 high.
            float fltSize = (float)(Surface.ScaleFactor * 1.8f);
            theLine.LineStyle.CustomEndCap = new AdjustableArrowCap(fltSize, fltSize, false);
            Surface.Layers.CurrentLayer.Add(theLine);
            theLine.InEdit = true;

            Surface.RaisePrompt("Select the move reference point.");
            Surface.CLIPrompt("Reference Point", "PointStart");
        }

        public override void Stop()
        {
            // The preview is removed only when the tool has not completed.
            if (!_blnComplete)
            {
                Surface.Layers.CurrentLayer.Remove(theLine);
                theLine = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            // The arrow tracks the cursor only between the two points; before the reference point
            // there is no start to draw from.
            if (intPoints == 1)
            {
                theLine.End = e.Snap;
                Surface.ToolTipText(theLine.Readout(Surface));
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            AddPoint(e);
        }

        /// <summary>
        /// Shared by mouse clicks and command-line input. The first call sets both ends to the same
        /// point, so the preview starts at zero length. The second call applies the move; for
        /// example, Start (1,2) and End (4,6) move each graphic by (3,4).
        /// </summary>
        private void AddPoint(ToolEventArgs e)
        {
            intPoints += 1;

            if (intPoints == 1)
            {
                theLine.Start = e.Snap;
                theLine.End = e.Snap;
                Surface.RaisePrompt("Select point to move reference point to.");
                Surface.CLIPrompt("Move To", "PointEnd");
                return;
            }

            // The preview is taken off the layer before the selection is moved, and EndDraw relies
            // on it already being gone.
            Surface.Layers.CurrentLayer.Remove(theLine);

            foreach (esgGraphic Graphic in Surface.Layers.Selection)
                Graphic.Move(theLine.End.X - theLine.Start.X, theLine.End.Y - theLine.Start.Y, Surface);

            EndDraw();
        }

        /// <summary>
        /// With 0 points, Finalize gets true. With 1 point, Stop removes the half-drawn preview and
        /// Finalize gets false. With 2 points, the move is already done, so the tool just finalizes
        /// and announces the change.
        /// </summary>
        public override void EndDraw()
        {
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

            Finalize(false);

            Surface.RaiseGeometriesChanged("Move Geometries");
        }

        public override void OnCLICommand(string Command, string Parameter = "")
        {
            if (Command == "cancel")
            {
                Stop();
                Finalize(true);
                return;
            }

            try
            {
                if (Parameter == "PointStart")
                {
                    // Input containing a space goes to the general draw-command handler rather
                    // than being parsed as a single point.
                    if (Command.Contains(" "))
                    {
                        ProcessDrawCommand(Command, false);
                        return;
                    }

                    esgPoint P = CLIProcessPointComand(Command);

                    if (!P.IsEmpty)
                    {
                        // A typed start point is fed through AddPoint as a synthetic left click,
                        // so it takes the same path as a mouse click.
                        AddPoint(new ToolEventArgs(MouseButtons.Left, 0, 0, 0, 0, P, P));
                        return;
                    }

                    return;
                }

                if (Parameter == "PointEnd")
                {
                    // The point is parsed with the reference point passed in as the base.
                    esgPoint P = CLIProcessPointComand(Command, theLine.Start);

                    if (!P.IsEmpty)
                    {
                        theLine.End = P;
                        // Passing null is fine here, because on the second point AddPoint never
                        // reads its argument; it uses the End that was just set.
                        AddPoint(null);
                        return;
                    }

                    return;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the reference point while a destination is pending, and an empty point
        /// otherwise.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
                return theLine.Start;

            return esgPoint.EmptyPoint;
        }
    }
}
