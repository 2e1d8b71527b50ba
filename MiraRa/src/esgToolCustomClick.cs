/*
 * Hands each left-button release point, in world coordinates, to the callback given at
 * construction, and stays active until Escape finalizes it. It creates no geometry, shows no
 * construction markers and reports no last point.
 */
using System;
using System.Windows.Forms;
using devDept.Geometry;
using devDept.Graphics;

namespace MiraRa;

public class esgToolCustomClick : esgTool, ISelectSetTool
{
    private Action<esgPoint> _onClickPoint;

    public esgToolCustomClick(Action<esgPoint> onClickPoint)
    {
        _onClickPoint = onClickPoint;
    }

    public override void Stop()
    {
    }

    public override Cursor ToolCursor()
    {
        // Falls back to the default cursor if the embedded cursor resource cannot be loaded.
        try
        {
            return new Cursor(GetType(), "Cursors.curCenter.cur");
        }
        catch
        {
        }

        return Cursors.Default;
    }

    public override void Init(string Command)
    {
        Surface.CLIPrompt("");
        Surface.RaisePrompt("Click point");
    }

    public override bool ShowConstructionMarkers()
    {
        return false;
    }

    public override void OnMouseDown(ToolEventArgs e)
    {
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
    }

    protected override void _OnMouseUp(ToolEventArgs e)
    {
        // The button is tested as a bit mask, so a release that includes the left button along
        // with others still counts.
        if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
        {
            return;
        }

        // The callback receives e.World, not the snapped point.
        _onClickPoint(e.World);
    }

    public override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            Finalize(false);
        }
    }

    public override esgPoint LastPoint()
    {
        return esgPoint.EmptyPoint;
    }
}
