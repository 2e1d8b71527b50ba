/*
 * Places a symbol with a single click. Init creates the symbol from the command text and puts it
 * on the current layer in edit mode. The click sets its Point and calls EndDraw at once, which
 * commits it. If EndDraw runs before any click, Stop removes the symbol again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Places a symbol (the command text) at the clicked point.
/// </summary>
internal class esgToolDrawSymbol : esgTool
{
    /// <summary>
    /// Clicks taken so far. The first click completes the tool, so it only ever goes from 0 to 1
    /// while drawing.
    /// </summary>
    private int intPoints;

    private esgSymbol theGraphic;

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
        theGraphic = new esgSymbol();
        theGraphic.Copy(Surface.DefaultGraphicProperties);
        // The command text is the symbol to place.
        theGraphic.Text = Command;
        theGraphic.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theGraphic);
        Surface.RaisePrompt("Select the position of the symbol.");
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
    /// This override is empty, so nothing follows the cursor before the click and no readout is
    /// shown.
    /// </summary>
    public override void OnMouseMove(ToolEventArgs e)
    {
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            // Point is set before EndDraw so the committed symbol has its position.
            theGraphic.Point = e.Snap;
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
        // On completion Stop is not called, so the symbol stays on the layer and is left selected.
        theGraphic.Selected = true;
        theGraphic.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Symbol");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints > 0)
        {
            // After the click this is the placed symbol's Point; before it, EmptyPoint.
            return theGraphic.Point;
        }
        return esgPoint.EmptyPoint;
    }
}
