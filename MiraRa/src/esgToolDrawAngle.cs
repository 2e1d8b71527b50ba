/*
 * Builds an angle dimension from three clicks: the end of the first leg, the vertex, then the end
 * of the second leg. The graphic is added to the current layer in Init and marked InEdit, so it is
 * drawn while the points are picked. Stop takes it back out unless the tool completed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Draws an angle dimension: the end of the first leg, the vertex, then the end of the second leg.
/// </summary>
internal class esgToolDrawAngle : esgTool
{
    private int intPoints;

    private esgAngle theGraphic;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawAngle.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theGraphic = new esgAngle();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the end of the first leg.");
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
            // Between the first and second clicks, the vertex and the second leg's end follow the
            // pointer together.
            theGraphic.Center = e.Snap;
            theGraphic.End = e.Snap;
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
        if (intPoints == 2)
        {
            theGraphic.End = e.Snap;
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            theGraphic.Start = e.Snap;
            theGraphic.Center = e.Snap;
            theGraphic.End = e.Snap;
            Surface.RaisePrompt("Select the vertex of the angle.");
        }
        else if (intPoints == 2)
        {
            // The vertex is not set from this click; it keeps the position the last mouse move
            // gave it.
            Surface.RaisePrompt("Select the end of the second leg.");
        }
        else if (intPoints == 3)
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
        if (intPoints < 3)
        {
            Stop();
            Finalize(false);
            return;
        }
        // After the third click the graphic stays on the layer, selected and out of edit mode.
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Angle");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            // Right after the first click the vertex still equals the first leg's end, so that
            // point is returned until the pointer moves.
            return theGraphic.Center;
        }
        return esgPoint.EmptyPoint;
    }
}
