/*
 * Cuts a polyline at the clicked point and keeps the longer part. Each click hit-tests the current
 * layer only and trims at most one unlocked polyline. It then raises a geometry change. The tool
 * creates no graphic of its own, so Stop has nothing to remove.
 */
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Trims polylines: a click on a polyline cuts it at the clicked point and drops the shorter part.
/// </summary>
internal class esgToolTrim : esgTool
{
    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawLine.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.RaisePrompt("Select the point of a polyline to trim at.");
    }

    public override void Stop()
    {
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        // Hit testing works in view coordinates, while the trim itself uses the world point
        // e.World.
        esgPoint pointView = (esgPoint)Surface.TransWorldToView(e.World);
        foreach (esgGraphic graphic in Surface.Layers.CurrentLayer)
        {
            esgPolyline poly = graphic as esgPolyline;
            // Locked polylines and other graphic types are skipped; the first match in layer order
            // is the one trimmed.
            if (poly != null && !poly.Locked && poly.PointInInteractiveRegion(pointView, Surface))
            {
                poly.TrimAtPoint(e.World, TrimModes.TrimShortest);
                Surface.RaiseGeometriesChanged("Trim");
                // Returning here limits each click to one polyline, even where several overlap the
                // point.
                return;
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
