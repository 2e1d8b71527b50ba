/*
 * Places a field box with two clicks. Init adds a new box to the current layer in edit mode with
 * the surface's default properties; the first click fixes its start, mouse moves drag its end
 * while showing a readout, and the second click completes it. intPoints counts the clicks and
 * decides what EndDraw and LastPoint do, and if the tool stops before completing, Stop takes the
 * box back off the layer.
 */
using System.Drawing;
using System.Windows.Forms;
using devDept.Graphics;

namespace MiraRa;

internal class esgToolDrawFieldBox : esgTool
{
    private int intPoints;

    private esgFieldBox theFieldBox;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawRectangle.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theFieldBox = new esgFieldBox();
        theFieldBox.Copy(Surface.DefaultGraphicProperties);
        theFieldBox.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theFieldBox);
        Surface.RaisePrompt("Select the start point of the field box.");
    }

    public override void Stop()
    {
        if (!_blnComplete)
        {
            Surface.Layers.CurrentLayer.Remove(theFieldBox);
            theFieldBox = null;
        }
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
        if (intPoints == 1)
        {
            theFieldBox.End = e.Snap;
            Surface.ToolTipText(theFieldBox.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            theFieldBox.Start = e.Snap;
            theFieldBox.End = e.Snap;
            Surface.RaisePrompt("Select the end point of the field box.");
        }
        else if (intPoints == 2)
        {
            EndDraw();
        }
    }

    /// <summary>
    /// With no click the box is removed and Finalize gets true; with one click it is removed and
    /// Finalize gets false. After two clicks the box is kept, selected and taken out of edit mode,
    /// and a geometry change is raised.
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
            theFieldBox.Selected = true;
            theFieldBox.InEdit = false;
            Surface.RaiseGeometriesChanged("Add Rectangle");
            Finalize(false);
        }
    }

    /// <summary>
    /// The start counts as the last point only while the end is being dragged.
    /// </summary>
    public override esgPoint LastPoint()
    {
        if (intPoints == 1)
        {
            return theFieldBox.Start;
        }

        return esgPoint.EmptyPoint;
    }
}
