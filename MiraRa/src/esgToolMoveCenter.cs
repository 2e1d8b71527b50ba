/*
 * Shifts the selection so that a chosen reference point ends up at the origin: one click, or a
 * point typed at the command line, moves every selected graphic by the negative of that point. If
 * nothing is selected when the tool starts, everything is selected first. After the move the view
 * is centred on 0,0 and a geometry change is raised, while ending without a move just finalizes.
 */
using System;
using System.Windows.Forms;

namespace MiraRa;

internal class esgToolMoveCenter : esgTool, ISelectSetTool
{
    private bool _moved;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawLine.cur");
    }

    public override void Init(string Command)
    {
        if (Surface.CountSelected == 0)
        {
            Surface.SelectAll();
        }

        Surface.CLIPrompt("");
        Surface.AllowSnapSelected = true;
        base.Init(Command);
        _moved = false;
        _blnLeftMouseDown = false;
        Surface.RaisePrompt("Select the reference point to move to 0,0.");
        Surface.CLIPrompt("Reference Point", "PointStart");
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        HandleClick(e.Snap);
    }

    private void HandleClick(esgPoint p)
    {
        _moved = true;
        foreach (esgGraphic selection in Surface.Layers.Selection)
        {
            // Clicking at (10, -5) moves each graphic by (-10, 5), which takes that point to 0,0.
            selection.Move(0.0 - p.X, 0.0 - p.Y, Surface);
        }

        EndDraw();
    }

    public override void EndDraw()
    {
        if (_moved)
        {
            Finalize(false);
            Surface.ZoomCenter(0.0, 0.0);
            Surface.RaiseGeometriesChanged("Move Geometries");
        }
        else
        {
            Stop();
            Finalize(true);
        }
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
            // The point is parsed before the parameter is checked, so a parse error is swallowed
            // whatever the parameter is.
            esgPoint end = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
            if (Parameter == "PointStart" && !end.IsEmpty)
            {
                HandleClick(end);
            }
        }
        catch (Exception)
        {
        }
    }

    public override void Stop()
    {
    }

    public override esgPoint LastPoint()
    {
        return esgPoint.EmptyPoint;
    }
}
