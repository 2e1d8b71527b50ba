/*
 * Represents a single line of text as a drawable geometry, anchored at one point with a rotation
 * angle, a nine-way alignment and a scale. The alignment names where the anchor sits on the text's
 * box: the first letter (T, C, B) is vertical and the second (L, C, R) is horizontal, and both
 * Draw and BoundingPoints read it that way. BoundingPoints measures the string with GDI+ and works
 * back from the anchor to two opposite corners, which Align then uses to shift the text. Move,
 * Rotate and FlipH change only the anchor, the angle and the alignment, and the XML methods store
 * these fields on top of the base graphic's attributes.
 */
using System;
using System.Drawing;
using System.Xml;
using devDept.Graphics;
using MiraRa.Properties;
using SYTAREX.Services;
using MathUtils;

namespace MiraRa;

public class esgText : esgGraphic
{
    public double Angle;

    /// <summary>
    /// Default for the parameterless constructor and so for Clone; the positional constructors
    /// default to CC instead, except the four-argument one, which passes BL.
    /// </summary>
    public TextAlignmentEnum Alignment = TextAlignmentEnum.BL;

    /// <summary>
    /// When set, Draw gives text whose angle is from 90 up to but not including 270 degrees an
    /// extra half turn, so that it does not appear upside down.
    /// </summary>
    public bool AutoOrient;

    public esgPoint Point;

    /// <summary>
    /// Size factor: in Object scale mode the font is 3 × Scale world units high, so the default of
    /// 1 gives 3 units; in Screen mode Draw uses Scale directly as a point size.
    /// </summary>
    public float Scale = 1f;

    /// <summary>
    /// Object makes the text grow and shrink with the zoom; any other mode draws it at a fixed
    /// point size.
    /// </summary>
    public TextScaleModes ScaleMode;

    public string Text;

    public string FontName = "Arial Unicode MS";

    /// <summary>
    /// Used by Clone, which then fills every field through Copy; Point is not assigned here.
    /// </summary>
    public esgText()
    {
        CanRayTrace = false;
        Snappable = false;
    }

    /// <summary>
    /// Builds the anchor from X and Y as a vertex point and validates it; every constructor also
    /// excludes text from ray tracing and snapping.
    /// </summary>
    public esgText(Color Color, double X, double Y, string Text,
        TextAlignmentEnum Alignment = TextAlignmentEnum.CC, double Angle = 0.0, float Scale = 1f)
    {
        this.Color = Color;
        this.Text = Text;
        Point = new esgPoint(X, Y, PointTypes.Vertex);
        this.Alignment = Alignment;
        this.Angle = Angle;
        this.Scale = Scale;
        Point.Validate();
        CanRayTrace = false;
        Snappable = false;
    }

    /// <summary>
    /// Takes Location as the anchor itself and keeps the inherited colour.
    /// </summary>
    public esgText(esgPoint Location, string Text, TextAlignmentEnum Alignment = TextAlignmentEnum.CC,
        double Angle = 0.0, float Scale = 1f)
    {
        this.Text = Text;
        Point = Location;
        this.Alignment = Alignment;
        this.Angle = Angle;
        this.Scale = Scale;
        Point.Validate();
        CanRayTrace = false;
        Snappable = false;
    }

    public esgText(esgPoint Location, string Text, Color Color, TextAlignmentEnum Alignment = TextAlignmentEnum.CC,
        double Angle = 0.0, float Scale = 1f)
    {
        this.Color = Color;
        this.Text = Text;
        Point = Location;
        this.Alignment = Alignment;
        this.Angle = Angle;
        this.Scale = Scale;
        Point.Validate();
        CanRayTrace = false;
        Snappable = false;
    }

    /// <summary>
    /// Chains to the full constructor with BL alignment, angle 0 and scale 1, so text made this way
    /// is anchored at its bottom-left corner.
    /// </summary>
    public esgText(Color Color, double X, double Y, string Text) : this(Color, X, Y, Text, TextAlignmentEnum.BL)
    {
        CanRayTrace = false;
        Snappable = false;
    }

    /// <summary>
    /// Chains with angle 0 and the default scale of 1.
    /// </summary>
    public esgText(Color Color, double X, double Y, string Text, TextAlignmentEnum Alignment)
        : this(Color, X, Y, Text, Alignment, 0.0)
    {
        CanRayTrace = false;
        Snappable = false;
    }

    public override string GeometryTypeName => "Text";

    public override Bitmap GeometryGlyph => Resources.GeometryText;

    /// <summary>
    /// Copy carries over the base graphic's properties and every text field, including ScaleMode
    /// and FontName.
    /// </summary>
    public override esgGraphic Clone()
    {
        esgText esgText = new esgText();
        esgText.Copy(this);
        return esgText;
    }

    public void Copy(esgText Source)
    {
        base.Copy(Source);
        Point = Source.Point;
        Text = Source.Text;
        Angle = Source.Angle;
        Alignment = Source.Alignment;
        Scale = Source.Scale;
        AutoOrient = Source.AutoOrient;
        ScaleMode = Source.ScaleMode;
        FontName = Source.FontName;
    }

    /// <summary>
    /// Lines up one edge or the centre of the measured text box with the reference point. Top,
    /// Middle and Bottom change only Y, Left, Center and Right change only X, and any other mode
    /// leaves both deltas at zero. For example, a box whose left edge is at 12, aligned Left to a
    /// point at X 10, moves by -2 in X.
    /// </summary>
    public override void Align(esgPoint ReferencePoint, AlignmentModes Mode)
    {
        double deltaX = 0.0;
        double deltaY = 0.0;
        esgRegion esgRegion = new esgRegion(BoundingPoints());
        if (Mode == AlignmentModes.Top)
        {
            deltaY = ReferencePoint.Y - esgRegion.Top;
        }
        else if (Mode == AlignmentModes.Middle)
        {
            deltaY = ReferencePoint.Y - esgRegion.Center.Y;
        }
        else if (Mode == AlignmentModes.Bottom)
        {
            deltaY = ReferencePoint.Y - esgRegion.Bottom;
        }
        else if (Mode == AlignmentModes.Left)
        {
            deltaX = ReferencePoint.X - esgRegion.Left;
        }
        else if (Mode == AlignmentModes.Center)
        {
            deltaX = ReferencePoint.X - esgRegion.Center.X;
        }
        else if (Mode == AlignmentModes.Right)
        {
            deltaX = ReferencePoint.X - esgRegion.Right;
        }

        // The Center is shifted together with Point, so the text anchor moves as well.
        Center.Move(deltaX, deltaY);
        Point.X += deltaX;
        Point.Y += deltaY;
        Invalidate();
    }

    /// <summary>
    /// Returns the top-left and bottom-right corners of the text box, measured along the text
    /// direction so that both turn with Angle. The 1×1 bitmap exists only to supply a Graphics for
    /// MeasureString.
    /// </summary>
    public override esgPoint[] BoundingPoints()
    {
        esgPoint esgPoint = default(esgPoint);
        esgPoint esgPoint2 = default(esgPoint);
        using (Bitmap image = new Bitmap(1, 1))
        {
            using (Graphics graphics = Graphics.FromImage(image))
            {
                // In Object mode the measuring font is 3 × Scale pixels, matching the world-unit
                // height that Draw scales to the view; Screen mode swaps in a point-sized font.
                Font font = new Font("Arial Unicode MS", 3f * Scale, GraphicsUnit.Pixel);
                if (ScaleMode == TextScaleModes.Screen)
                {
                    font = new Font("Arial Unicode MS", Scale / 3f, GraphicsUnit.Point);
                }

                SizeF sizeF = graphics.MeasureString(Text, font);
                float width = sizeF.Width;
                float height = sizeF.Height;
                // Each case walks from the anchor to the top-left corner. Angle + 180 steps back
                // along the baseline (half the width for centred text, all of it for
                // right-aligned), and Angle + 90 steps up (half the height for C rows, all of it
                // for B rows); TL needs no step. For CC at Angle 0 with width 10 and height 4 at
                // the origin, the corner ends up 5 back and 2 up.
                switch (Alignment)
                {
                    case TextAlignmentEnum.TL:
                        esgPoint = Point;
                        break;
                    case TextAlignmentEnum.TC:
                        esgPoint = Point.Project(width / 2f, Angle + 180.0);
                        break;
                    case TextAlignmentEnum.TR:
                        esgPoint = Point.Project(width, Angle + 180.0);
                        break;
                    case TextAlignmentEnum.CL:
                        esgPoint = Point.Project(height / 2f, Angle + 90.0);
                        break;
                    case TextAlignmentEnum.CC:
                        esgPoint = Point.Project(width / 2f, Angle + 180.0).Project(height / 2f, Angle + 90.0);
                        break;
                    case TextAlignmentEnum.CR:
                        esgPoint = Point.Project(width, Angle + 180.0).Project(height / 2f, Angle + 90.0);
                        break;
                    case TextAlignmentEnum.BL:
                        esgPoint = Point.Project(height, Angle + 90.0);
                        break;
                    case TextAlignmentEnum.BC:
                        esgPoint = Point.Project(width / 2f, Angle + 180.0).Project(height, Angle + 90.0);
                        break;
                    case TextAlignmentEnum.BR:
                        esgPoint = Point.Project(width, Angle + 180.0).Project(height, Angle + 90.0);
                        break;
                }

                // The opposite corner lies the full width along the text and the full height down
                // from the first; in the CC example it lands 5 forward and 2 down from the anchor.
                esgPoint2 = esgPoint.Project(width, Angle).Project(height, Angle - 90.0);
            }
        }

        return new esgPoint[2]
        {
            esgPoint,
            esgPoint2
        };
    }

    /// <summary>
    /// Text is never rejected as invalid, whatever it contains.
    /// </summary>
    public override bool IsValid()
    {
        return true;
    }

    /// <summary>
    /// Moves only the anchor, then invalidates.
    /// </summary>
    public override void Move(double deltaX, double deltaY, RenderSurface surface)
    {
        Point.X += deltaX;
        Point.Y += deltaY;
        Invalidate();
    }

    /// <summary>
    /// Rotates the anchor about RefPoint by keeping its distance and changing its polar angle,
    /// which FixAngle normalises. The text then turns by the same amount: Clockwise subtracts
    /// Degrees and any other direction adds them. Angle itself is not normalised, so repeated turns
    /// can leave it outside 0 to 360, which matters for the AutoOrient ranges in Draw.
    /// </summary>
    public override void Rotate(esgPoint RefPoint, double Degrees, ArcDirections Direction)
    {
        if (Direction == ArcDirections.Clockwise)
        {
            Point = RefPoint.Project(RefPoint.Distance(Point), Angles.FixAngle(RefPoint.Angle(Point) - Degrees),
                PointTypes.Vertex);
            Angle -= Degrees;
        }
        else
        {
            Point = RefPoint.Project(RefPoint.Distance(Point), Angles.FixAngle(RefPoint.Angle(Point) + Degrees),
                PointTypes.Vertex);
            Angle += Degrees;
        }
    }

    /// <summary>
    /// Mirrors the anchor's X about Center.X; for example, a point at X 3 flipped about 5 goes to
    /// 7.
    /// </summary>
    public override void FlipH(esgPoint Center)
    {
        Point.X = Center.X + (Center.X - Point.X);
        // Left and right alignments are swapped only for unrotated text. Centred columns have no
        // mirror and keep their value, and rotated text keeps its alignment.
        if (Angle == 0.0)
        {
            switch (Alignment)
            {
                case TextAlignmentEnum.BL:
                    Alignment = TextAlignmentEnum.BR;
                    break;
                case TextAlignmentEnum.BR:
                    Alignment = TextAlignmentEnum.BL;
                    break;
                case TextAlignmentEnum.CL:
                    Alignment = TextAlignmentEnum.CR;
                    break;
                case TextAlignmentEnum.CR:
                    Alignment = TextAlignmentEnum.CL;
                    break;
                case TextAlignmentEnum.TL:
                    Alignment = TextAlignmentEnum.TR;
                    break;
                case TextAlignmentEnum.TR:
                    Alignment = TextAlignmentEnum.TL;
                    break;
            }
        }

        Invalidate();
    }

    /// <summary>
    /// Does the same left-right swap as FlipH, as a pure function; the C column and any other value
    /// come back unchanged.
    /// </summary>
    public static TextAlignmentEnum AlignmentMirroredAroundY(TextAlignmentEnum a)
    {
        switch (a)
        {
            case TextAlignmentEnum.BL:
                return TextAlignmentEnum.BR;
            case TextAlignmentEnum.BR:
                return TextAlignmentEnum.BL;
            case TextAlignmentEnum.CL:
                return TextAlignmentEnum.CR;
            case TextAlignmentEnum.CR:
                return TextAlignmentEnum.CL;
            case TextAlignmentEnum.TL:
                return TextAlignmentEnum.TR;
            case TextAlignmentEnum.TR:
                return TextAlignmentEnum.TL;
            default:
                return a;
        }
    }

    /// <summary>
    /// Draws the string at the anchor's view position. The origin is moved there and rotated, so
    /// DrawString at 0,0 places the text according to the StringFormat built from Alignment.
    /// </summary>
    public override void Draw(RenderSurface Surface, Graphics dc)
    {
        using (StringFormat stringFormat = new StringFormat())
        {
            // The second letter of the alignment sets the horizontal StringAlignment: R is Far, C
            // is Center and L is Near.
            if (Alignment == TextAlignmentEnum.TR || Alignment == TextAlignmentEnum.CR ||
                Alignment == TextAlignmentEnum.BR)
            {
                stringFormat.Alignment = StringAlignment.Far;
            }
            else if (Alignment == TextAlignmentEnum.TC || Alignment == TextAlignmentEnum.CC ||
                     Alignment == TextAlignmentEnum.BC)
            {
                stringFormat.Alignment = StringAlignment.Center;
            }
            else
            {
                stringFormat.Alignment = StringAlignment.Near;
            }

            // The first letter sets the vertical LineAlignment: B is Far, C is Center and T is
            // Near.
            if (Alignment == TextAlignmentEnum.BR || Alignment == TextAlignmentEnum.BC ||
                Alignment == TextAlignmentEnum.BL)
            {
                stringFormat.LineAlignment = StringAlignment.Far;
            }
            else if (Alignment == TextAlignmentEnum.CR || Alignment == TextAlignmentEnum.CC ||
                     Alignment == TextAlignmentEnum.CL)
            {
                stringFormat.LineAlignment = StringAlignment.Center;
            }
            else
            {
                stringFormat.LineAlignment = StringAlignment.Near;
            }

            // The incoming transform is saved here and restored at the end, so the translation and
            // rotation below do not carry over to later drawing on the same Graphics.
            System.Drawing.Drawing2D.Matrix transform = dc.Transform;
            PointF pointF = Surface.TransWorldToView(Point);
            dc.TranslateTransform(pointF.X, pointF.Y);
            // GDI+ RotateTransform turns clockwise on screen, hence -Angle. With AutoOrient,
            // angles from 90 up to but not including 270 get an extra 180: Angle 180 gives -360, a
            // full turn, so the text reads left to right. Angle 270 is excluded and gives 90, the
            // same result as -Angle.
            if (AutoOrient)
            {
                if (Angle == 270.0)
                {
                    dc.RotateTransform(90f);
                }
                else if (Angle >= 90.0 && Angle <= 270.0)
                {
                    dc.RotateTransform((float)(-Angle - 180.0));
                }
                else
                {
                    dc.RotateTransform((float)(0.0 - Angle));
                }
            }
            else
            {
                dc.RotateTransform((float)(0.0 - Angle));
            }

            // In Object mode the font's pixel size is view pixels per world unit times 3 × Scale.
            // A surface 800 pixels wide showing 200 units gives 4 × 3 = 12 pixels at Scale 1, so
            // the text follows the zoom. Otherwise Scale is used as a fixed point size.
            if (ScaleMode == TextScaleModes.Object)
            {
                esgRegion extents = Surface.Extents;
                dc.DrawString(Text,
                    new Font(FontName, (float)((double)Surface.Width / extents.Width) * (3f * Scale),
                        GraphicsUnit.Pixel), new SolidBrush(Color), 0f, 0f, stringFormat);
            }
            else
            {
                dc.DrawString(Text, new Font(FontName, Scale, GraphicsUnit.Point), new SolidBrush(Color), 0f, 0f,
                    stringFormat);
            }

            dc.ResetTransform();
            dc.Transform = transform;
        }
    }

    /// <summary>
    /// Writes the text, scale, angle, orientation flag, anchor string and alignment as an integer;
    /// ScaleMode and FontName are not among the attributes.
    /// </summary>
    public override void XMLNodeSave(XmlElement Node)
    {
        base.XMLNodeSave(Node);
        Node.AddAttribute("Text", Text);
        Node.AddAttribute("Scale", Scale);
        Node.AddAttribute("Angle", Angle);
        Node.AddAttribute("AutoOrient", AutoOrient);
        Node.AddAttribute("Point", Point.XMLString);
        Node.AddAttribute("Alignment", (int)Alignment);
    }

    /// <summary>
    /// Reads the same attributes back: Angle comes through GetAttributeFloat, Alignment is cast
    /// from the stored integer, and the existing Point is filled from its XMLString.
    /// </summary>
    public override void XMLNodeLoad(XmlElement Node)
    {
        base.XMLNodeLoad(Node);
        Text = Node.GetAttribute("Text");
        Scale = Node.GetAttributeFloat("Scale");
        Angle = Node.GetAttributeFloat("Angle");
        AutoOrient = Node.GetAttributeBool("AutoOrient");
        Point.XMLString = Node.GetAttribute("Point");
        Alignment = (TextAlignmentEnum)Node.GetAttributeInt("Alignment");
    }
}
