using System;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Draws a path dimension point by point. One trailing preview point at Count-1 follows the
/// mouse; a double click, Return or a right click ends the path.
/// </summary>
internal class esgToolDrawPolyDimension : esgTool
{
    private esgPolyDimension theLine;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawPolyline.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        theLine = new esgPolyDimension();
        theLine.Copy(Surface.DefaultGraphicProperties);
        theLine.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theLine);
        Surface.RaisePrompt("Select the first point of the dimension path.");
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
        if (theLine.Points.Count > 1)
        {
            theLine.Points[theLine.Points.Count - 1] = e.Snap;
            Surface.ToolTipText(theLine.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        // The first click adds the point twice: one stays as the start vertex, the other is the
        // preview point.
        if (theLine.Points.Count == 0)
        {
            theLine.Points.Add(e.Snap);
        }
        Surface.RaisePrompt("Select the next point of the dimension path.  Double click to end.");
        theLine.Points.Add(e.Snap);
    }

    public override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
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
        if (theLine.Points.Count > 0)
        {
            theLine.Points.RemoveAt(theLine.Points.Count - 1);
        }
        if (theLine.Points.Count <= 0)
        {
            Stop();
            Finalize(true);
            return;
        }
        if (theLine.Points.Count < 2)
        {
            Stop();
            Finalize(false);
            return;
        }
        theLine.Selected = true;
        theLine.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Dimension");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (theLine.Points.Count > 1)
        {
            return theLine.Points[theLine.Points.Count - 2];
        }
        return esgPoint.EmptyPoint;
    }
}
