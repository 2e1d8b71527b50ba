/*
 * Runs an interactive tool that draws an arc B-spline from a start point and an end point, given
 * by clicks, by typed points, or by a typed angle and distance. Init puts a new spline on the
 * current layer in edit mode so it can preview. The first point sets Start and seeds all four
 * points, mouse moves drag End, and a second point goes to EndDraw, which places the two control
 * points along the chord and commits. intPoints carries progress between the mouse, click and
 * command-line handlers. Stop takes the spline off the layer again unless the tool has completed.
 */
using System;
using System.Windows.Forms;
using SYTAREX;
using SYTAREX.Services;
using MathUtils;

namespace MiraRa
{
    /// <summary>
    /// Two-point arc B-spline tool. The control points are placed only when the spline is
    /// committed.
    /// </summary>
    public class esgToolDrawArcBSpline : esgTool
    {
        /// <summary>
        /// Number of points placed: 0 before the start, 1 after it, and 2 or more once the end is
        /// set, which EndDraw treats as ready to commit.
        /// </summary>
        private int intPoints;
        private esgArcBSpline theArcBSpline;
        /// <summary>
        /// The typed distance, in base units, and the typed angle, in degrees, are used together to
        /// project End from Start.
        /// </summary>
        private double _dblDistance;
        private float _fltAngle;

        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawLine.cur");
        }

        public override void Init(string Command)
        {
            base.Init(Command);
            intPoints = 0;
            // −1 means no angle has been typed yet.
            _fltAngle = -1;
            _blnLeftMouseDown = false;
            Surface.ClearSelection();

            // The spline takes the surface's default graphic properties before it is added, so the
            // preview is drawn with them.
            theArcBSpline = new esgArcBSpline();
            theArcBSpline.Copy(Surface.DefaultGraphicProperties);
            Surface.Layers.CurrentLayer.Add(theArcBSpline);
            theArcBSpline.InEdit = true;

            // A typed "start end" pair commits the spline here and the prompts are skipped;
            // otherwise the tool waits for the start point.
            if (ProcessDrawCommand(Command, true))
                return;

            Surface.RaisePrompt("Select the start point of the spline.");
            Surface.CLIPrompt("Starting Point", "PointStart");
        }

        public override void Stop()
        {
            // _blnComplete comes from the base tool; while it is false, the unfinished spline is
            // removed from the layer and the field is set to null.
            if (!_blnComplete)
            {
                Surface.Layers.CurrentLayer.Remove(theArcBSpline);
                theArcBSpline = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            // Before the first point there is nothing to preview, so mouse moves do nothing until
            // intPoints is 1.
            if (intPoints == 1)
            {
                esgPoint pt = e.Snap;
                // Holding Ctrl snaps the end point orthogonally from Start and uses the raw world
                // point, not the snapped one.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    pt = Surface.CalcSnapOrtho(theArcBSpline.Start, e.World);

                // CEnd follows End during the preview, so the curve shows as a straight segment
                // until it is committed.
                theArcBSpline.End = theArcBSpline.CEnd = pt;

                Surface.ToolTipText(theArcBSpline.Readout(Surface));
            }
        }


        protected override void ProcessToolClick(ToolEventArgs e)
        {
            AddPoint(e);
        }

        /// <summary>
        /// Shared by mouse clicks and typed start points: the first call places the start and
        /// prompts for the end, and every later call commits through EndDraw.
        /// </summary>
        private void AddPoint(ToolEventArgs e)
        {
            intPoints += 1;
            if (intPoints == 1)
            {
                // All four points start on the same spot, so the first preview is a zero-length
                // segment.
                theArcBSpline.Start = theArcBSpline.CStart = e.Snap;
                theArcBSpline.End = theArcBSpline.CEnd = e.Snap;
                Surface.RaisePrompt("Select the end point of the spline.  Hold CTRL for ortho.");
                Surface.CLIPrompt("Angle", "");
            }
            else
                EndDraw();
        }

        /// <summary>
        /// The outcome depends on progress: with no point the tool is cancelled, with one the
        /// spline is removed and the tool finishes without cancelling, and with two or more the
        /// spline is committed. For example, if Length is 8 with Start (0,0) and End (8,0), CStart
        /// lands at (2,0) and CEnd at (6,0).
        /// </summary>
        public override void EndDraw()
        {
            if (intPoints == 0)
            {
                Stop();
                Finalize(true);
            }
            else if (intPoints == 1)
            {
                Stop();
                Finalize(false);
            }
            else
            {
                // Each control point is placed one quarter of the length inward from its end,
                // along the chord, giving a symmetric initial curve.
                theArcBSpline.CStart =
                    theArcBSpline.Start.Project(theArcBSpline.Length * 0.25, theArcBSpline.Angle, PointTypes.Vertex);
                theArcBSpline.CEnd = theArcBSpline.End.Project(theArcBSpline.Length * 0.25,
                    theArcBSpline.End.Angle(theArcBSpline.Start), PointTypes.Vertex);
                theArcBSpline.Selected = true;
                theArcBSpline.InEdit = false;
                Surface.RaiseGeometriesChanged("Add Arc B-Spline", true, null);
                Finalize(false);
            }
        }

        /// <summary>
        /// After the start point this returns Start; at any other stage it returns the empty point.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
                return theArcBSpline.Start;
            else
                return esgPoint.EmptyPoint;
        }

        public override void OnCLICommand(string Command, string Parameter = "")
        {
            // Cancel goes through EndDraw, so the result depends on progress: with no points it is
            // a cancel, with one point the spline is discarded.
            if (Command == "cancel")
            {
                EndDraw();
                return;
            }

            // Any exception from parsing or placing a point is swallowed, leaving the tool at
            // whatever stage it had reached.
            try
            {
                if (Parameter == "PointStart")
                {
                    if (Command.Contains(" "))
                    {
                        ProcessDrawCommand(Command, false);
                    }
                    else
                    {
                        // A lone typed start point is read as absolute and sent through AddPoint
                        // as a left click, so it takes the same path as a mouse click; the
                        // space-separated form above reads its first point as relative instead.
                        esgPoint p = CLIProcessPointComand(Command, PointPlacementTypes.Absolute);
                        if (!p.IsEmpty)
                            AddPoint(new ToolEventArgs(MouseButtons.Left, 0, 0, 0, 0, p, p));
                    }
                }
                else if (Parameter == "Distance")
                {
                    // A point typed at this prompt is read as relative and sets End directly; the
                    // count goes up by one so that EndDraw commits.
                    if (CLIIsPointParameter(Command))
                    {
                        theArcBSpline.End = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                        intPoints += 1;
                        EndDraw();
                    }
                    else
                    {
                        // The number is converted from display units to base units. With an angle
                        // of 30 and a distance of 10, End is projected 10 base units from Start at
                        // 30 degrees, and then the spline is committed.
                        _dblDistance = ConvertToBaseUnit(SafeDataCaster.ToDouble(Command, 0d));
                        // If no angle was entered, the projection uses −1 degrees.
                        theArcBSpline.End = theArcBSpline.Start.Project(_dblDistance, (double)_fltAngle, PointTypes.Vertex);
                        intPoints += 1;
                        EndDraw();
                    }
                }
                else if (Parameter == "Angle")
                {
                    if (CLIIsPointParameter(Command))
                    {
                        theArcBSpline.End = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                        intPoints += 1;
                        EndDraw();
                    }
                    else
                    {
                        // An unparsable angle becomes 0. The angle constrains the end point, and
                        // the distance is asked for next.
                        _fltAngle = SafeDataCaster.ToFloat(Command, 0f);
                        SetAngleConstraint(_fltAngle);
                        Surface.CLIPrompt("Distance", "");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles a space-separated "start end" command. Both points are read as relative, and
        /// both must parse for the spline to be committed and true returned.
        /// </summary>
        protected override bool ProcessDrawCommand(string Command, bool Cancel = false)
        {
            if (Command.Contains(" "))
            {
                string[] strCmds = Command.ParseOnSpace();
                theArcBSpline.Start = CLIProcessPointComand(strCmds[0], PointPlacementTypes.Relative);
                // With a single token or an empty start, the tool stays at the start stage. A
                // parsed start with an empty end leaves intPoints at 1, so drawing continues from
                // that start.
                if (!theArcBSpline.Start.IsEmpty && strCmds.Length > 1)
                {
                    intPoints = 1;
                    theArcBSpline.End = CLIProcessPointComand(strCmds[1], PointPlacementTypes.Relative);
                    if (!theArcBSpline.End.IsEmpty)
                    {
                        // Control points are placed along the chord as in EndDraw.
                        theArcBSpline.CStart =
                            theArcBSpline.Start.Project(theArcBSpline.Length * 0.25, theArcBSpline.Angle, PointTypes.Vertex);
                        theArcBSpline.CEnd = theArcBSpline.End.Project(theArcBSpline.Length * 0.25,
                            theArcBSpline.End.Angle(theArcBSpline.Start), PointTypes.Vertex);
                        // Finalize runs before the flags are set. During Init, Cancel is true.
                        Finalize(Cancel);
                        theArcBSpline.Selected = true;
                        theArcBSpline.InEdit = false;
                        Surface.RaiseGeometriesChanged("Add Arc B-Spline", true, null);
                        return true;
                    }
                }
            }
            // False means nothing was committed, and the tool keeps waiting for input.
            return false;
        }
    }
}
