using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Pans the view while the left button is held, the way the middle button pans under any tool.
/// A right click or Escape returns to the default tool.
/// </summary>
public class esgToolPan : esgTool
{
    private PointF ptMouseDown;

    public override Cursor ToolCursor()
    {
        return Cursors.Hand;
    }

    public override void Stop()
    {
    }

    public override void OnMouseDown(ToolEventArgs e)
    {
        base.OnMouseDown(e);
        ptMouseDown = new PointF(e.X, e.Y);
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
        if (!_blnLeftMouseDown) return;
        var click = new PointF(e.X - ptMouseDown.X, e.Y - ptMouseDown.Y);
        ptMouseDown = new PointF(e.X, e.Y);
        esgRegion rRegion = Surface.Extents;
        // The pixel delta becomes world units; X is negated so the drawing follows the cursor. Y
        // is not negated because screen Y already runs opposite to world Y.
        click.X = click.X * (-1 * (float)rRegion.Width / Surface.Width);
        click.Y = click.Y * ((float)rRegion.Height / Surface.Height);
        rRegion.Offset(click.X, click.Y);
        Surface.SetExtents(rRegion, true);
    }

    public override void OnMouseUp(ToolEventArgs e)
    {
        if (e.Button == MouseButtons.Left && _blnLeftMouseDown)
        {
            _blnLeftMouseDown = false;
            Surface.SaveView();
            return;
        }
        base.OnMouseUp(e);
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
