using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// A click on a graphic reports it to the surface's UUIDLinkedGraphicClicked listeners (the host
/// finds the object the graphic stands for by its UUID).
/// </summary>
internal class esgToolLinkInspector : esgTool
{
    public override Cursor ToolCursor()
    {
        return Cursors.Help;
    }

    public override void Stop()
    {
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        esgPoint pointView = (esgPoint)Surface.TransWorldToView(e.World);
        foreach (esgLayer layer in Surface.Layers)
        {
            if (!layer.Visible) continue;
            for (int i = layer.Count - 1; i >= 0; i--)
            {
                esgGraphic graphic = layer[i];
                if (!string.IsNullOrEmpty(graphic.UUID) && graphic.PointInInteractiveRegion(pointView, Surface))
                {
                    Surface.RaiseUUIDLinkedGraphicClicked(graphic);
                    return;
                }
            }
        }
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
