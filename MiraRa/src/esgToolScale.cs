/*
 * Scales the selection interactively: the user picks two reference points, shown as a temporary
 * green dimension, then types the distance they should be apart. Init adds the dimension to the
 * current layer, the first click sets its start, end and centre, mouse moves drag its handles, and
 * the second click opens the dialog in EndDraw. After the dialog the dimension is removed either
 * way, and on OK the selection is scaled about the first point.
 */
using System.Drawing;
using System.Windows.Forms;
using MiraRa.Tools;

namespace MiraRa;

internal class esgToolScale : esgTool, ISelectSetTool
{
    private int intPoints;

    private esgDimension theDimension;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawDimLinear.cur");
    }

    public override void Init(string Command)
    {
        Surface.CLIPrompt("");
        Surface.AllowSnapSelected = true;
        base.Init(Command);
        intPoints = 0;
        _blnLeftMouseDown = false;
        theDimension = new esgDimension();
        theDimension.Copy(Surface.DefaultGraphicProperties);
        theDimension.LineStyle = new Pen(Color.Green);
        theDimension.TextScale = 0.75f;
        theDimension.FillStyle = new SolidBrush(Color.White);
        theDimension.InEdit = true;
        Surface.Layers.CurrentLayer.Add(theDimension);
        Surface.RaisePrompt("Select first reference point");
    }

    public override void Stop()
    {
        if (!_blnComplete)
        {
            Surface.Layers.CurrentLayer.Remove(theDimension);
            theDimension = null;
        }
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
        // With one point placed, handles 2 and 3 both follow the pointer; with two, only handle 3
        // does.
        if (intPoints == 1)
        {
            theDimension.MoveHandleTo(Surface, e.Snap, 2);
            theDimension.MoveHandleTo(Surface, e.Snap, 3);
            Surface.ToolTipText(theDimension.Readout(Surface));
        }

        if (intPoints == 2)
        {
            theDimension.MoveHandleTo(Surface, e.Snap, 3);
            Surface.ToolTipText(theDimension.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            theDimension.Start = e.Snap;
            theDimension.End = e.Snap;
            theDimension.Center = e.Snap;
            Surface.RaisePrompt("Select second reference point.");
        }
        else if (intPoints == 2)
        {
            EndDraw();
        }
    }

    public override void EndDraw()
    {
        if (intPoints == 0)
        {
            Stop();
            Finalize(true);
            return;
        }

        if (intPoints < 2)
        {
            Stop();
            Finalize(false);
            return;
        }

        // The dialog starts at the measured length with a maximum of twice that, for example 40
        // and 80 for points 40 units apart.
        using (frmInteractiveScale frmInteractiveScale = new frmInteractiveScale())
        {
            frmInteractiveScale.Distance.Value = (float)theDimension.Length;
            frmInteractiveScale.Distance.Max = frmInteractiveScale.Distance.Value * 2f;
            // Any other dialog result takes the else branch: the dimension is removed, Finalize
            // gets true, and the selection stays unscaled.
            if (frmInteractiveScale.ShowDialog() == DialogResult.OK && theDimension.Length > 0.0)
            {
                Surface.Layers.CurrentLayer.Remove(theDimension);
                // Ratio of the typed distance in millimetres to the measured length; a length of
                // 50 typed as 100 scales by 2. A zero-length measurement is handled as a cancel
                // above.
                double num = frmInteractiveScale.Distance.ValueMM / theDimension.Length;
                foreach (esgGraphic selection in Surface.Layers.Selection)
                {
                    // Scaling is about the first reference point, so that point stays fixed while
                    // everything else moves toward or away from it.
                    selection.Scale(theDimension.Start, num, num);
                }

                Finalize(false);
                Surface.RaiseGeometriesChanged("Scale Geometries");
            }
            else
            {
                Surface.Layers.CurrentLayer.Remove(theDimension);
                Finalize(true);
            }
        }
    }

    /// <summary>
    /// With one or two points placed, the tool reports the dimension's centre, which the first
    /// click set to that point.
    /// </summary>
    public override esgPoint LastPoint()
    {
        if (intPoints == 1)
        {
            return theDimension.Center;
        }

        if (intPoints == 2)
        {
            return theDimension.Center;
        }

        return esgPoint.EmptyPoint;
    }
}
