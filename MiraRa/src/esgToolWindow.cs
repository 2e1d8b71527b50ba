/*
 * Zooms the view to a dragged window. A left press starts a rubber-band rectangle in world
 * coordinates, dragging stretches it, and releasing zooms to it and ends the tool through
 * Finalize. A right release or Escape also ends the tool, and every release saves the view.
 */
namespace MiraRa
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  public class esgToolWindow : esgTool, ISelectSetTool
  {
    public override void Stop()
    {
    }

    public override Cursor ToolCursor()
    {
      try {
        return new Cursor(this.GetType(), "Cursors.curWindow.cur");
      } catch(Exception ex) {
      }
      return Cursors.Default;
    }

    public override void Init(string Command)
    {
      this.Surface.CLIPrompt("", "");
      this.Surface.RaisePrompt("Click first point to window on and drag to second point.  Release button to window.");
    }

    public override bool ShowConstructionMarkers()
    {
      return false;
    }

    readonly esgLine rectSelection = new esgLine();

    public override void OnMouseDown(ToolEventArgs e)
    {
      if (e.Button == MouseButtons.Left) {
        // Pixel coordinates are stored first and then converted, so Start and End hold world
        // points from here on.
        rectSelection.Start.X = e.X;
        rectSelection.Start.Y = e.Y;
        rectSelection.End.X = e.X;
        rectSelection.End.Y = e.Y;
        rectSelection.Start = Surface.TransViewToWorld((PointF)rectSelection.Start);
        rectSelection.End = Surface.TransViewToWorld((PointF)rectSelection.End);
        Surface.rectSelection = rectSelection;
        Surface.RefreshDrawing();
      }
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
      if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
        return;
      rectSelection.End.X = e.X;
      rectSelection.End.Y = e.Y;
      rectSelection.End = Surface.TransViewToWorld((PointF)rectSelection.End);
      Surface.RefreshDrawing();
    }

    protected override void _OnMouseUp(ToolEventArgs e)
    {
      if (e.Button == MouseButtons.Left) {
        if (rectSelection.Width > 0 && rectSelection.Height > 0) {
          Surface.rectSelection = null;
          // Rectangles under one world unit on either side are not applied, so a click without a
          // drag only ends the tool.
          if (rectSelection.MBR().Height >= 1) {
            if (rectSelection.MBR().Width >= 1) {
              Surface.SetExtents(rectSelection.MBR(), true);
              Surface.FixAspectRatio();
            }
          }
        }
        this.Finalize();
      } else if (e.Button == MouseButtons.Right) {
        // Passing true always returns to the default tool, while the plain Finalize used for
        // Escape and left releases may restart this tool if the surface retains it.
        Finalize(true);
      }
      Surface.SaveView();
    }

    public override void OnKeyDown(KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape) {
        Finalize();
      }
    }

    public override esgPoint LastPoint()
    {
      return esgPoint.EmptyPoint;
    }
  }
}
