/*
 * Draws a text box from two points, given by mouse or typed at the command line. Init or InitText
 * adds an empty or pre-filled box to the current layer; the first point sets both corners, mouse
 * moves drag the end, and the second point completes the box and opens it for text editing.
 * intPoints counts the points placed, and Stop removes the box unless the tool has completed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

internal class esgToolDrawText : esgTool
{
    private int intPoints;

    private esgTextBox theTextBox;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawText.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theTextBox = new esgTextBox();
        theTextBox.InEdit = false;
        Surface.Layers.CurrentLayer.Add(theTextBox);
        Surface.RaisePrompt("Select the start point of the text box.");
        Surface.CLIPrompt("Starting Point", "PointStart");
    }

    /// <summary>
    /// Same setup as Init, except that the box's text is set first and an empty command is passed
    /// to the base.
    /// </summary>
    public void InitText(string Text)
    {
        base.Init("");
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theTextBox = new esgTextBox();
        theTextBox.Text = Text;
        theTextBox.InEdit = false;
        Surface.Layers.CurrentLayer.Add(theTextBox);
        Surface.RaisePrompt("Select the start point of the text box.");
        Surface.CLIPrompt("Starting Point", "PointStart");
    }

    public override void Stop()
    {
        if (!_blnComplete)
        {
            Surface.Layers.CurrentLayer.Remove(theTextBox);
            theTextBox = null;
        }
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
        if (intPoints == 1)
        {
            theTextBox.End = e.Snap;
            Surface.ToolTipText(theTextBox.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        AddPoint(e);
    }

    /// <summary>
    /// Shared by mouse clicks and typed start points; any point after the first ends the drawing.
    /// </summary>
    private void AddPoint(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            theTextBox.Start = e.Snap;
            theTextBox.End = e.Snap;
            Surface.RaisePrompt("Select the end point of the text box.");
            Surface.CLIPrompt("Ending Point", "PointEnd");
        }
        else
        {
            EndDraw();
        }
    }

    /// <summary>
    /// With fewer than two points the box is removed through Stop. On completion the tool is
    /// finalized first; the box then gets a Color.Empty pen, is selected and normalised, and is
    /// handed to the surface's text editor.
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
            Finalize(true);
            theTextBox.LineStyle = new Pen(Color.Empty);
            theTextBox.Selected = true;
            theTextBox.InEdit = false;
            theTextBox.Normalize();
            Surface.EditGeometryText(theTextBox);
        }
    }

    public override esgPoint LastPoint()
    {
        if (intPoints == 1)
        {
            return theTextBox.Start;
        }

        return esgPoint.EmptyPoint;
    }

    /// <summary>
    /// The cancel command removes the box and finalizes. A typed start point is wrapped in a
    /// left-button event that carries the point in both positions, so AddPoint treats it like a
    /// click. A typed end point must pass CLIIsPointParameter; it then sets End directly and raises
    /// the count to 2, so EndDraw completes. Parsing errors are swallowed, and the tool keeps
    /// waiting for the same point.
    /// </summary>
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
                esgPoint esgPoint = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                if (!esgPoint.IsEmpty)
                {
                    ToolEventArgs e = new ToolEventArgs(MouseButtons.Left, 0, 0, 0, 0, esgPoint, esgPoint);
                    AddPoint(e);
                }
            }
            else if (Parameter == "PointEnd" && CLIIsPointParameter(Command))
            {
                esgPoint end = CLIProcessPointComand(Command, PointPlacementTypes.Relative);
                theTextBox.End = end;
                intPoints++;
                EndDraw();
            }
        }
        catch (Exception)
        {
        }
    }
}
