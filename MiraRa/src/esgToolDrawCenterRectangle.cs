/*
 * Builds a rectangle from two clicks: its center, then a corner. The graphic joins the current
 * layer at Init in edit mode so it shows while it is sized. Stop removes it again unless the tool
 * completed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Draws a rectangle from its center (first click) and one corner (second click).
/// </summary>
internal class esgToolDrawCenterRectangle : esgTool
{
    private int intPoints;

    private esgCenterRectangle theGraphic;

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
        theGraphic = new esgCenterRectangle();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the center of the rectangle.");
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
            // Width and height are twice the pointer's distance from the center along each axis: a
            // center at (0, 0) and a pointer at (3, -2) give 6 by 4, whichever quadrant the corner
            // is in.
            theGraphic.Size = new SizeF((float)(2 * System.Math.Abs(e.Snap.X - theGraphic.Center.X)), (float)(2 * System.Math.Abs(e.Snap.Y - theGraphic.Center.Y)));
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            theGraphic.Center = e.Snap;
            Surface.RaisePrompt("Select a corner of the rectangle.");
        }
        else if (intPoints == 2)
        {
            // The size is not taken from this click; it is the one set by the last mouse move.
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
        // A finished rectangle stays on the layer, selected and out of edit mode, and the change
        // is raised as Add Rectangle.
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Rectangle");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            // Returns the center once it is placed, and the empty point before the first click.
            return theGraphic.Center;
        }
        return esgPoint.EmptyPoint;
    }
}
