/*
 * Places a side-hole target with one click. Init adds an in-edit target to the current layer. The
 * click sets its Center and calls EndDraw immediately, which commits it. Calling EndDraw before
 * any click removes the target through Stop, because _blnComplete is still false.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Places a side-drilled hole target: one click sets the center of the hole.
/// </summary>
internal class esgToolDrawTargetSideHole : esgTool
{
    /// <summary>
    /// Clicks taken so far. One click completes the tool, so it only goes from 0 to 1.
    /// </summary>
    private int intPoints;

    private esgTargetSideHole theGraphic;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curCenter.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theGraphic = new esgTargetSideHole();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the center of the hole.");
    }

    public override void Stop()
    {
        if (!_blnComplete)
        {
            Surface.Layers.CurrentLayer.Remove(theGraphic);
            theGraphic = null;
        }
    }

    /// <summary>
    /// This override is empty: the target does not follow the cursor, and no readout is shown
    /// before the click.
    /// </summary>
    public override void OnMouseMove(ToolEventArgs e)
    {
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            // Center is the target's only position and must be set before EndDraw commits it.
            theGraphic.Center = e.Snap;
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
        if (intPoints < 1)
        {
            Stop();
            Finalize(false);
            return;
        }
        // On completion Stop is skipped, so the target stays on the layer as the selected graphic.
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Target");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            return theGraphic.Center;
        }
        return esgPoint.EmptyPoint;
    }
}
