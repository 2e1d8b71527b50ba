using System.Drawing;
using System.Windows.Forms;

namespace MiraRa;

/// <summary>
/// Places a picture in the rectangle of two opposite corners. The picture is the one handed to
/// Init (a paste), or else the user picks a file once the rectangle is set.
/// </summary>
internal class esgToolDrawImage2 : esgTool
{
    private int intPoints;
    private esgPoint ptFirst;
    private Image _image;

    private esgImage2 theImage;

    public override Cursor ToolCursor()
    {
        return new Cursor(GetType(), "Cursors.curDrawRectangle.cur");
    }

    public override void Init(string Command)
    {
        base.Init(Command);
        Surface.ClearSelection();
        intPoints = 0;
        _blnLeftMouseDown = false;
        theImage = new esgImage2();
        theImage.Copy(Surface.DefaultGraphicProperties);
        theImage.InEdit = true;
        if (_image != null)
        {
            theImage.Image.Image = _image;
        }
        Surface.Layers.CurrentLayer.Add(theImage);
        Surface.RaisePrompt("Select the first corner of the picture.");
    }

    /// <summary>
    /// Starts the tool with the picture to place.
    /// </summary>
    public void Init(Image Picture)
    {
        _image = Picture;
        Init("");
    }

    public override void Stop()
    {
        if (!_blnComplete)
        {
            Surface.Layers.CurrentLayer.Remove(theImage);
            theImage = null;
        }
    }

    /// <summary>
    /// The picture's rectangle, unturned, from the first corner to the given corner.
    /// </summary>
    private void SetCorners(esgPoint corner)
    {
        double midY = (ptFirst.Y + corner.Y) / 2;
        theImage.Start = new esgPoint(System.Math.Min(ptFirst.X, corner.X), midY, PointTypes.Vertex);
        theImage.End = new esgPoint(System.Math.Max(ptFirst.X, corner.X), midY, PointTypes.Vertex);
        theImage._Height = System.Math.Abs(corner.Y - ptFirst.Y);
        theImage.Invalidate();
    }

    public override void OnMouseMove(ToolEventArgs e)
    {
        if (intPoints == 1)
        {
            SetCorners(e.Snap);
            Surface.ToolTipText(theImage.Readout(Surface));
        }
    }

    protected override void ProcessToolClick(ToolEventArgs e)
    {
        intPoints++;
        if (intPoints == 1)
        {
            ptFirst = e.Snap;
            SetCorners(e.Snap);
            Surface.RaisePrompt("Select the opposite corner of the picture.");
        }
        else if (intPoints == 2)
        {
            SetCorners(e.Snap);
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
        // Without a pasted picture the user picks one; giving none drops the rectangle.
        if (intPoints < 2 || (theImage.Image.Image == null && !theImage.PickPicture(Surface)))
        {
            Stop();
            Finalize(false);
            return;
        }
        theImage.Selected = true;
        theImage.InEdit = false;
        Surface.RaiseGeometriesChanged("Add Image");
        Finalize(false);
    }

    public override esgPoint LastPoint()
    {
        if (intPoints == 1)
        {
            return ptFirst;
        }
        return esgPoint.EmptyPoint;
    }
}
