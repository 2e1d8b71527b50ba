/*
 * Draws a linear dimension in three clicks, counted in intPoints. The first click sets Start and
 * End. After it, mouse moves drag handle 2 to the cursor, and after the second click they drag
 * handle 3. The third click calls EndDraw, which commits the graphic. Stop removes the unfinished
 * graphic from the current layer while _blnComplete is false.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Draws a linear dimension: two clicks for the measured points, a third for the bar offset.
/// </summary>
internal class esgToolDrawDimension : esgTool
{
    /// <summary>
    /// Clicks taken so far. This value picks which handle OnMouseMove drags (2 after one click, 3
    /// after two) and which prompt each click raises.
    /// </summary>
    private int intPoints;

    private esgDimension theGraphic;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawDimLinear.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theGraphic = new esgDimension();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the first point of the dimension.");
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
            // Handle 2 follows the cursor until the second click fixes it; handle 3 takes over
            // afterwards.
            theGraphic.MoveHandleTo(Surface, e.Snap, 2);
            Surface.ToolTipText(theGraphic.Readout(Surface));
        }
        if (intPoints == 2)
        {
            theGraphic.MoveHandleTo(Surface, e.Snap, 3);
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
            Surface.RaisePrompt("Select the second point of the dimension.");
        }
        else if (intPoints == 2)
        {
            // The second click adds no point of its own. Handle 2 keeps the position of the last
            // mouse move before the click.
            Surface.RaisePrompt("Select the position of the dimension bar.");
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
        // One or two clicks leave the dimension without its bar position, so it is removed instead
        // of committed.
        if (intPoints < 3)
        {
            Stop();
            Finalize(false);
            return;
        }
        // Stop is skipped on completion, so the dimension stays on the layer as the selected
        // graphic.
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Dimension");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            // End is returned rather than Start, so after the first click this is the same point
            // as Start.
            return theGraphic.End;
        }
        return esgPoint.EmptyPoint;
    }
}
