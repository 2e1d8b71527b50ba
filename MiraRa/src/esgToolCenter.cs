/*
 * A one-click tool: the clicked snap point becomes the view's center and the tool finishes with
 * Finalize(false), while EndDraw finishes it with Finalize(true). It holds no points, so LastPoint
 * always returns the empty point.
 */
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Centers the view on the clicked point, keeping the zoom.
/// </summary>
internal class esgToolCenter : esgTool
{
    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curCenter.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.RaisePrompt("Select the new center of the view.");
    }

    public override void Stop()
    {
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        Surface.ZoomCenter(e.Snap);
        Finalize(false);
    }

    public override void EndDraw()
    {
        Finalize(true);
    }

    public override esgPoint LastPoint()
    {
        return esgPoint.EmptyPoint;
    }
}
