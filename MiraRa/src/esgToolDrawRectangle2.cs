using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Draws a turned rectangle: two clicks set the middle line from Start to End, the third the height across it.
/// </summary>
internal class esgToolDrawRectangle2 : esgTool
{
    private int intPoints;

    private esgRectangle2 theGraphic;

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
        theGraphic = new esgRectangle2();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the start point of the rectangle.");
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
            theGraphic.End = e.Snap;
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
        if (intPoints == 2)
        {
            // The height is twice the distance of the cursor from the middle line.
            theGraphic._Height = 2 * new esgLine(theGraphic.Start, theGraphic.End).DistanceToPoint(e.Snap);
            theGraphic.Invalidate();
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            theGraphic.Start = e.Snap;
            theGraphic.End = e.Snap;
            Surface.RaisePrompt("Select the end point of the rectangle.");
        }
        else if (intPoints == 2)
        {
            Surface.RaisePrompt("Select the height of the rectangle.");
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
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Rectangle");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            return theGraphic.End;
        }
        return esgPoint.EmptyPoint;
    }
}
