/*
 * Puts editable text inside a rectangle whose corners come from the base class. Draw wraps the
 * text into that box, using a font sized from the zoom, the stored text scale and the factor built
 * up by Scale. The box is hit-tested on its world bounds, but it gives no line segments and writes
 * nothing in DxfExport. Text, text scale and text colour are carried by Copy and saved as XML
 * attributes alongside the rectangle's own.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa;

public class esgTextBox : esgRectangle, IGeometryText, IEditableText
{
    protected Color _TextColor = Color.Black;

    /// <summary>
    /// Font size factor: the drawn font is 3 × _TextScale world units high, so the default of 1.4
    /// gives 4.2 units before any Scale factor.
    /// </summary>
    protected float _TextScale = 1.4f;

    public string _Text = "";

    /// <summary>
    /// This is the product of the X factors passed to Scale. It multiplies the font size but is neither copied
    /// nor saved, so clones and reloaded boxes start again at 1.
    /// </summary>
    private double _Scale = 1.0;

    public esgTextBox()
    {
        CanRayTrace = false;
    }

    public esgTextBox(Color Color, float Weight, double StartX, double StartY, double EndX, double EndY)
        : base(Color, Weight, StartX, StartY, EndX, EndY)
    {
        CanRayTrace = false;
    }

    public esgTextBox(double StartX, double StartY, double EndX, double EndY)
        : base(StartX, StartY, EndX, EndY)
    {
        CanRayTrace = false;
    }

    public esgTextBox(esgPoint Start, esgPoint End) : base(Start, End)
    {
        CanRayTrace = false;
    }

    public esgTextBox(Color Color, float Weight, esgPoint Start, esgPoint End) : base(Color, Weight, Start, End)
    {
        CanRayTrace = false;
    }

    public override string GeometryTypeName => "TextBox";

    public override Bitmap GeometryGlyph => MiraRa.Properties.Resources.GeometryText;

    public override esgGraphic Clone()
    {
        esgTextBox esgTextBox = new esgTextBox();
        esgTextBox.Copy(this);
        return esgTextBox;
    }

    public void Copy(esgTextBox Source)
    {
        base.Copy(Source);
        _Text = Source._Text;
        _TextScale = Source._TextScale;
        _TextColor = Source._TextColor;
    }

    public override esgLine[] Lines()
    {
        return new esgLine[0];
    }

    public override void DxfExport(System.Text.StringBuilder Buffer)
    {
    }

    /// <summary>
    /// Only ScaleX feeds the font, so scaling by 2 and then by 0.5 brings the factor back to 1;
    /// ScaleY affects only the rectangle.
    /// </summary>
    public override void Scale(esgPoint RefPoint, double ScaleX, double ScaleY)
    {
        base.Scale(RefPoint, ScaleX, ScaleY);
        _Scale *= ScaleX;
    }

    public override bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface)
    {
        // The hit test runs in world coordinates with inclusive edges, and treats Top as the
        // larger Y.
        PointView = Surface.TransViewToWorld((PointF)PointView);
        if (PointView.X >= Left && PointView.X <= Right && PointView.Y <= Top && PointView.Y >= Bottom)
        {
            return true;
        }

        return false;
    }

    public override void XMLNodeSave(XmlElement Node)
    {
        base.XMLNodeSave(Node);
        Node.AddAttribute("Text", _Text);
        // The Scale attribute holds _TextScale, not the _Scale factor.
        Node.AddAttribute("Scale", _TextScale);
        Node.AddAttribute("TextColor", _TextColor);
    }

    public override void XMLNodeLoad(XmlElement Node)
    {
        base.XMLNodeLoad(Node);
        _Text = Node.GetAttribute("Text");
        _TextScale = Node.GetAttributeFloat("Scale");
        _TextColor = Node.GetAttributeColor("TextColor");
    }

    public override void Draw(RenderSurface Surface, Graphics dc)
    {
        // Start and End may be any two opposite corners, so the view rectangle is built from the
        // smaller X and Y and the absolute differences, giving the positive width and height GDI+
        // expects.
        PointF a = Surface.TransWorldToView(Start);
        PointF b = Surface.TransWorldToView(End);
        PointF pointF = default(PointF);
        if (a.X < b.X)
        {
            pointF.X = a.X;
        }
        else
        {
            pointF.X = b.X;
        }

        if (a.Y < b.Y)
        {
            pointF.Y = a.Y;
        }
        else
        {
            pointF.Y = b.Y;
        }

        SizeF sizeF = new SizeF(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
        RectangleF rectangleF = new RectangleF(pointF.X, pointF.Y, sizeF.Width, sizeF.Height);
        if (FillStyle != null)
        {
            dc.FillRectangle(GetDrawFillStyle(Surface), rectangleF);
        }

        esgRegion extents = Surface.Extents;
        // The pixel size is view pixels per world unit times 3 × _TextScale × _Scale, which gives
        // 16.8 pixels at 4 pixels per unit with the default text scale. DrawString with a
        // rectangle wraps the text inside the box.
        using (Font font = new Font("Arial Unicode MS",
                   (float)((double)Surface.Width / extents.Width) * (3f * _TextScale * (float)_Scale),
                   GraphicsUnit.Pixel))
        {
            dc.DrawString(_Text, font, new SolidBrush(_TextColor), rectangleF);
            // When highlighted, the text is drawn a second time over itself with the highlight
            // brush.
            if (_Hilighted)
            {
                dc.DrawString(_Text, font, HilightBrush, rectangleF);
            }
        }

        dc.DrawRectangle(LineStyle, pointF.X, pointF.Y, sizeF.Width, sizeF.Height);
        // Selection adds a dashed gray outline on top of the normal border.
        if (Selected)
        {
            using (Pen pen = new Pen(Color.Gray))
            {
                pen.DashStyle = DashStyle.Dash;
                dc.DrawRectangle(pen, pointF.X, pointF.Y, sizeF.Width, sizeF.Height);
            }
        }
    }

    public Color TextColor
    {
        get { return _TextColor; }
        set { _TextColor = value; }
    }

    public float TextScale
    {
        get { return _TextScale; }
        set { _TextScale = value; }
    }

    public string Text
    {
        get { return _Text; }
        set { _Text = value; }
    }

    /// <summary>
    /// A plain rectangle with the same corners does not count as a duplicate; only two text boxes
    /// go on to the rectangle comparison.
    /// </summary>
    public override bool IsGeometryDuplicate(esgGraphic Compare)
    {
        if (!(Compare is esgTextBox))
        {
            return false;
        }

        return base.IsGeometryDuplicate(Compare);
    }
}
