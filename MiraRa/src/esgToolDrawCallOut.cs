/*
 * Builds a callout in two clicks. Init adds an in-edit graphic to the current layer straight away.
 * Each click raises intPoints: the first fixes Start, mouse moves then drag End, and the second
 * click calls EndDraw. EndDraw either removes the unfinished graphic through Stop or commits it
 * and opens its text for editing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Draws a callout: the first click sets the point the arrow shows, the second where the text stands; the text is then typed in place.
/// </summary>
internal class esgToolDrawCallOut : esgTool
{
    /// <summary>
    /// Clicks taken so far: 0 means nothing is placed, 1 means End follows the mouse, and 2 ends
    /// the drawing.
    /// </summary>
    private int intPoints;

    private esgCallOut theGraphic;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawLine.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theGraphic = new esgCallOut();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the point for the callout arrow.");
    }

    public override void Stop()
    {
        if (!_blnComplete)
        {
            Surface.Layers.CurrentLayer.Remove(theGraphic);
            theGraphic = null;
        }
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
        if (intPoints == 1)
        {
            // End follows the snapped mouse, so the callout previews until the second click fixes
            // it.
            theGraphic.End = e.Snap;
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            // End is set with Start so the graphic has no stale End before the first mouse move.
            theGraphic.Start = e.Snap;
            theGraphic.End = e.Snap;
            Surface.RaisePrompt("Select the position of the callout text.");
        }
        else if (intPoints == 2)
        {
            EndDraw();
        }
    }

    public override void EndDraw()
    {
        // With no points the tool is cancelled; with too few the unfinished graphic is taken out.
        if (intPoints == 0)
        {
            Stop();
            Finalize(true);
            return;
        }
        if (intPoints < 2)
        {
            Stop();
            Finalize(false);
            return;
        }
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add CallOut");
        Finalize(false);
        // Text editing starts only after the graphic has left edit mode and the change has been
        // raised.
        Surface.EditGeometryText(theGraphic);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            // Before the first click Start is unset, so an empty point is returned instead.
            return theGraphic.Start;
        }
        return esgPoint.EmptyPoint;
    }
}
