/*
 * Models an angled wedge from a few dimensions (in millimetres, as the inch properties show) and
 * derives its outline, beam path, views and XML from them together with the attached Probe.
 * PointFrontBottom is the anchor: it comes from FrontPosition, which is wrapped onto a circle in
 * axial pinned modes, and every other corner is projected from it along directions built from
 * Probe.BaseAngle and Probe.Flip. RawWedgeOutline turns those dimensions into a 4- or 5-point
 * polygon in Probe.LocalProbeTransform space. SideViewOutline and the Render methods then rotate,
 * mirror, validate, style and dimension that polygon. Probe must be set, and
 * Controller.Document.SubjectPiece available, before any geometry member is read.
 */
using MiraRa;
using SYTAREX.Services;
using MathUtils;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;

namespace ZennoRia.UTObjects.Traditional
{
    public class UTWedge : WedgeBase
    {
        public float RoofAngle = 0;
        /// <summary>
        /// Degrees; CapWidth converts it with Angles.Radians before taking the tangent.
        /// </summary>
        public float Angle = 40.5f;
        public float BackHeight = 6;
        public float ExitPoint = 16;
        public float FrontHeight = 25;
        public float Length = 42;
        public float ExitPointOffsetY = 0;
       
        /// <summary>
        /// Position of the exit point along the piece; FrontPosition, the top-view rectangle and
        /// the exit line are all placed relative to it.
        /// </summary>
        public float ExitPosition;
        /// <summary>
        /// Y of the front bottom corner in the flat case, and the bottom edge of the front-view
        /// rectangle.
        /// </summary>
        public float FrontY;

        /// <summary>
        /// Picks the direction of the top-view outline and its dimension offsets through
        /// esgMath.BoolFactor; the side view uses Probe.Flip and Probe.WedgeMirrored instead.
        /// </summary>
        public bool Mirror;

        /// <summary>
        /// Left null by the constructor and by Copy, yet read by nearly every geometry member, so
        /// it must be assigned first.
        /// </summary>
        public UTProbe Probe;

        public UTWedge()
        {
        }

        /// <summary>
        /// Overwrites only these six values; Width, RoofAngle, ExitPointOffsetY and the positions
        /// keep what they had.
        /// </summary>
        public void DefaultTOFD()
        {
            FrontHeight = 12.75f;
            BackHeight = 8;
            Length = 20.95f;
            ExitPoint = 8.4f;
            Angle = 16;
            Velocity = 2.4f;
        }

        /// <summary>
        /// The five geometric values match the field initialisers, so this restores a newly
        /// constructed wedge's shape.
        /// </summary>
        public void DefaultUT()
        {
            FrontHeight = 25;
            BackHeight = 6;
            Length = 42;
            ExitPoint = 16;
            Angle = 40.5f;
            Velocity = 2.4f;
        }

        /// <summary>
        /// Flat snapshot that includes inherited fields; Probe.BaseAngle is not part of it.
        /// </summary>
        public UTWedgeConfig GetConfig()
        {
            return new UTWedgeConfig() {
                Angle = Angle,
                BackHeight = BackHeight,
                ExitPoint = ExitPoint,
                ExitPointOffsetY =ExitPointOffsetY,
                ExitPosition=ExitPosition,                FrontHeight = FrontHeight,
                FrontY =FrontY,            
                Length = Length,
                Mirror = Mirror,
                RoofAngle =RoofAngle,
                ActualVelocity = ActualVelocity,
                DampingGrooveDepth = DampingGrooveDepth,
                FrontSlope = FrontSlope,
                MaterialName = MaterialName,
                TransducerInset =TransducerInset,
                Width = Width,
                CarbideInsetBack = CarbideInsetBack,
                CarbideInsetFront = CarbideInsetFront,
                CarbideInsetSide = CarbideInsetSide
            };
        }


        /// <summary>
        /// Example with ExitPosition 100, ExitPoint 16, Flip 1: a wedged probe gives 116, axial
        /// PinID gives 84, and a probe without a wedge gives 100.
        /// </summary>
        public float FrontPosition
        {
            get
            {
                if(Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial 
                    && Probe.PinMode==ProbePinModes.PinID) return ExitPosition - ExitPoint * Probe.Flip;
                else
                    if (Probe.HasWedge) return ExitPosition + ExitPoint * Probe.Flip;
                else return ExitPosition;
            }
        }

        /// <summary>
        /// 25.4 millimetres per inch.
        /// </summary>
        public float FrontHeightIN { get { return FrontHeight / 25.4f; } }
        public float BackHeightIN { get { return BackHeight / 25.4f; } }
        public float ExitPointIN { get { return ExitPoint / 25.4f; } }
        public float LengthIN { get { return Length / 25.4f; } }

        /// <summary>
        /// In the axial pinned modes FrontPosition is treated as an arc length on a circle of
        /// radius r and turned into an angle counted from 90 degrees. Example: r 100 and
        /// FrontPosition 157.08 give 360·157.08/628.32 = 90, so the point is projected at 0
        /// degrees. Otherwise the point is simply (FrontPosition, FrontY).
        /// </summary>
        public esgPoint PointFrontBottom
        {
            get
            {
                if(Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial 
                    && Probe.PinMode == ProbePinModes.PinOD)
                {
                    esgPoint center = Controller.Document.SubjectPiece.IDODCenter;
                    float OD = Controller.Document.SubjectPiece.OD;
                    float r = OD / 2;

                return center.Project(OD / 2, (float)(90 - 360 * FrontPosition / (2 * Math.PI * r)));

                } else if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial
                  && Probe.PinMode == ProbePinModes.PinID)
                {
                    esgPoint center = Controller.Document.SubjectPiece.IDODCenter;
                    float ID = Controller.Document.SubjectPiece.ID;
                    float r = ID / 2;

                    return center.Project(r, (float)(90 - 360 * FrontPosition / (2 * Math.PI * r)));
                }
                    return new esgPoint(FrontPosition, FrontY);
            }
        }

        /// <summary>
        /// BaseAngle·Flip+90 is perpendicular to the base; adding 90·Flip more runs along the base
        /// toward the back. With BaseAngle 0 and Flip 1 that is 180, the same direction
        /// RawWedgeOutline uses.
        /// </summary>
        public esgPoint PointFrontTop { get { return PointFrontBottom.Project(FrontHeight, Probe.BaseAngle * Probe.Flip + 90); } }
        public esgPoint PointBackCapTop { get { return PointFrontTop.Project(CapWidth, Probe.BaseAngle * Probe.Flip + 90 + 90 * Probe.Flip); } }
        public esgPoint PointBackBottom { get { return PointFrontBottom.Project(Length, Probe.BaseAngle * Probe.Flip + 90 + 90 * Probe.Flip); } }
        public esgPoint PointBackTop { get { return PointBackBottom.Project(BackHeight, Probe.BaseAngle * Probe.Flip + 90); } }
        public esgPoint PointExitBottom { get { return PointFrontBottom.Project(ExitPoint, Probe.BaseAngle * Probe.Flip + 90 + 90 * Probe.Flip); } }

        /// <summary>
        /// Length minus the horizontal run of the slope. Defaults: 42 − 19/tan(40.5°) ≈ 42 − 22.25
        /// = 19.75. When Angle is 0 the tangent is zero, which is why the outline code tests Angle
        /// first.
        /// </summary>
        public float CapWidth { get { return (float)(Length - ((FrontHeight - BackHeight) / Math.Tan(Angles.Radians(Angle)))); } }

        /// <summary>
        /// Rotation and mirroring both pivot on PointFrontBottom, so the front bottom corner stays
        /// in place. An invalid outline is still returned but drawn with a red dotted pen and
        /// hatch. The extrude settings give it Width depth starting at Probe.SidePosition.
        /// </summary>
        public override esgPolygon SideViewOutline(bool includeAODOverlap = false)
        {
            esgPolygon wedgeOutline=RawWedgeOutline();
           
            if (Probe.BaseAngle != 0) wedgeOutline.Rotate(PointFrontBottom, Probe.BaseAngle);
            if(Probe.WedgeMirrored) wedgeOutline.FlipH(PointFrontBottom);

            if (!IsValid(wedgeOutline,Mirror))
            {
                wedgeOutline.LineStyle = new Pen(Color.Red, 5);
                wedgeOutline.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                wedgeOutline.FillStyle = new HatchBrush(HatchStyle.OutlinedDiamond, Color.Red, FillColor);
               
            }
            else
            {
                wedgeOutline.LineStyle = new Pen(LineColor);
                wedgeOutline.FillStyle = new SolidBrush(FillColor);
               
            }
            wedgeOutline.Name = "WedgeOutline";

            wedgeOutline.ExtrudeDepth = Width;
            wedgeOutline.ExtrudeZ = Probe.SidePosition;
            wedgeOutline.ExtrudeFrom = ExtrudeFromModes.FromZ;
            wedgeOutline.ExtrudeTransformMode = ExtrudeTransformMode.FromZ;
            wedgeOutline.Snappable = false;
            return wedgeOutline;
        }

        /// <summary>
        /// Translates by the negative of PointFrontBottom, which is computed before
        /// Probe.LocalProbeTransform, while the outline has already been transformed.
        /// </summary>
        public esgPolygon RawWedgeOutlineOnLeftSideAt00()
        {
            esgPolygon outline = RawWedgeOutline();
            
            Matrix2 m = new Matrix2();
            
            m.Translate(-PointFrontBottom.X, -PointFrontBottom.Y, MatrixOrder.Append);
           

            outline.Transform(m);
            return outline;

        }

        /// <summary>
        /// Points are added in this order: front bottom, back bottom, back top, cap end (sloped
        /// case only), front top. RenderSideOutlineDimensions indexes them in that order. The local
        /// directions 180 and 90 ignore BaseAngle; rotation comes later.
        /// </summary>
        public esgPolygon RawWedgeOutline()
        {
            esgPoint p1 = PointFrontBottom,
                     p2 = p1.Project(Length, 180),
                     p3 = p2.Project(BackHeight, 90),
                     p4;
            esgPolygon Shape = new esgPolygon(p1);
            Shape.AddPoint(p2);
            Shape.AddPoint(p3);

            // Flat top: only four points, with the front top lowered to BackHeight.
            if (Angle == 0 || FrontHeight == BackHeight)
                p4 = p1.Project(BackHeight, 90);
            else
            {
                esgPoint p5;
                p4 = p1.Project(FrontHeight, 90);
                p5 = p4.Project(CapWidth, 180);
                Shape.AddPoint(p5);
            }
            Shape.AddPoint(p4);

            Shape.ClosePolygon();
            Shape.Parent = this;
            Shape.Transform(Probe.LocalProbeTransform);
            return Shape;
        }

        /// <summary>
        /// Example: Length 20 with heights 25/6 and Angle 40.5 needs a run of 22.25, so CapWidth is
        /// −2.25 and the outline is invalid.
        /// </summary>
        bool IsValid(esgPolygon Outline, bool Mirror)
        {
            if (Outline.PolylineSelfIntersects()) return false;
            if (Angle == 0 || FrontHeight == BackHeight) return true;
            return CapWidth > 0;
        }

        /// <summary>
        /// Runs from the back top corner to the end of the flat cap.
        /// </summary>
        public esgLine ConstructWedgeSlope()
        {
            return new esgLine(PointBackTop, PointBackCapTop);
        }

        /// <summary>
        /// Three cases. A contact probe with a pin gets a short ray from the exit point,
        /// BackHeight+0.1 long, at the beam direction. A flat top runs from BackHeight down to the
        /// exit point. Otherwise a ray twice FrontHeight long is cut where it meets the slope line.
        /// </summary>
        public esgLine ConstructBeamPath()
        {
            esgPoint p1 = PointExitBottom;
            if (Probe.WedgeMode == ProbeWedgeModes.Contact && Probe.PinMode != ProbePinModes.PinNone) return new esgLine(p1, p1.Project(BackHeight + 0.1, 90 + (Probe.BaseAngle + Angle) * Probe.Flip));
            if (Angle == 0 || FrontHeight == BackHeight) return new esgLine(p1.Project(BackHeight, 90 + (Probe.BaseAngle + Angle) * Probe.Flip), p1);
            esgLine l1 = ConstructWedgeSlope(), l2 = new esgLine(p1, p1.Project(FrontHeight * 2, 90 + (Probe.BaseAngle + Angle) * Probe.Flip));
            l2.Intersect(l1, out l2.End, false);
            // The ray is shortened by TransducerInset and then inverted, so like the flat case it
            // runs from the transducer side to the exit point.
            return l2.ClipToLength(l2.Length - TransducerInset).Invert();
        }


        /// <summary>
        /// Local frame with the exit point at (−ExitPoint, 0) and the back top corner at (−Length,
        /// BackHeight). It ignores FrontHeight and Probe.
        /// </summary>
        public esgPoint LocalTXPoint
        {
            get
            {
                // With Angle 0 the point sits straight above the exit point at BackHeight.
                if (Angle == 0) return new esgPoint(-ExitPoint, BackHeight);
                else
                {
                    // One line passes through the back top corner at Angle, and the other leaves
                    // the exit point at Angle+90; the result is where they meet.
                    esgPoint BottomRefPoint = new esgPoint(-ExitPoint, 0), TopRefPoint = new esgPoint(-Length, BackHeight);
                    esgLine RefLine = new esgLine(TopRefPoint.Project(-1000, Angle), TopRefPoint.Project(1000, Angle)),
                        XLine = new esgLine(BottomRefPoint, BottomRefPoint.Project(1000, Angle + 90));
                    esgPoint pnt;
                    if (!RefLine.Intersect(XLine, out pnt, false)) throw new ApplicationException();
                    return pnt;
                }
            }
        }

        public esgPoint LocalExitPoint { get { return new esgPoint(-ExitPoint, 0); } }
        /// <summary>
        /// X and Z are magnitudes of LocalTXPoint; Xt measures the rest of Length beyond X.
        /// </summary>
        public double X { get { return Math.Abs(LocalTXPoint.X); } }
        public double Z { get { return Math.Abs(LocalTXPoint.Y); } }
        public double Xt { get { return Length - X; } }
        public double Yt { get { return 0; } }
        public double YPos { get { return 0; } }

        /// <summary>
        /// Adds three dimensions: overall length, back edge to ExitPosition, and width at the far
        /// edge. Factor flips their offset side.
        /// </summary>
        public void RenderTopView(esgLayer Layer, bool ShowDimensions)
        {
            esgRectangle Outline = TopViewOutline();
            Layer.Add(Outline);
            esgLine ExitLine = ConstructTopExitLine();
            ExitLine.LineStyle = Outline.LineStyle;
            ExitLine.Snappable = false;
            Layer.Add(ExitLine);
            if (ShowDimensions)
            {
                int Factor = esgMath.BoolFactor(Mirror);
                Common.AddStandardDimension(Layer, Outline.Start, new esgPoint(Outline.End.X, Outline.Start.Y), 8 * Factor);
                Common.AddStandardDimension(Layer, new esgPoint(Outline.Start.X, Outline.Start.Y), new esgPoint(ExitPosition, Outline.Start.Y), 3 * Factor);
                // ExitPosition + (Length − ExitPoint)·Factor equals the rectangle's far edge,
                // BackEdge + Length·Factor.
                Common.AddStandardDimension(Layer, new esgPoint(ExitPosition + (Length - ExitPoint) * Factor, Probe.SidePosition + Width / 2), new esgPoint(ExitPosition + (Length - ExitPoint) * Factor, Probe.SidePosition - Width / 2), 3 * Factor);
            }
        }

        public override esgRectangle TopViewOutline()
        {
            esgRectangle Outline = ConstructTopOutline();
            Outline.LineStyle = new Pen(LineColor);
            Outline.FillStyle = new SolidBrush(FillColor);
            Outline.Snappable = false;
            return Outline;
        }

        public esgLine ConstructTopExitLine()
        {
            return new esgLine(ExitPosition, Probe.SidePosition + Width / 2, ExitPosition, Probe.SidePosition - Width / 2);
        }

        /// <summary>
        /// Example with ExitPosition 100, ExitPoint 16, Length 42 and Factor 1: x runs from 84 to
        /// 126. The width is centred on Probe.SidePosition.
        /// </summary>
        public esgRectangle ConstructTopOutline()
        {
            int Factor = esgMath.BoolFactor(Mirror);
            float BackEdge = ExitPosition - ExitPoint * Factor;
            return new esgRectangle(BackEdge, Probe.SidePosition + Width / 2, BackEdge + Length * Factor, Probe.SidePosition - Width / 2);
        }

        /// <summary>
        /// Returns early for a flat top, whose outline has only four points. Otherwise index 1 is
        /// back bottom, 2 back top, 3 cap end and 4 front top.
        /// </summary>
        public void RenderSideOutlineDimensions(esgLayer Layer, bool Mirror, esgPolygon WedgeOutline)
        {
            int Factor = esgMath.BoolFactor(Mirror);
            if (Angle == 0 || FrontHeight == BackHeight) return;

            Common.AddStandardDimension(Layer, WedgeOutline.Points[1], WedgeOutline.Points[5], 8 * Factor);
            Common.AddStandardDimension(Layer, WedgeOutline.Points[3], WedgeOutline.Points[4], 3 * -Factor);
            Common.AddStandardDimension(Layer, WedgeOutline.Points[2], WedgeOutline.Points[1], 3 * Factor);
            Common.AddStandardDimension(Layer, WedgeOutline.Points[5], WedgeOutline.Points[4], 3 * Factor);
        }

        /// <summary>
        /// Spans Width horizontally from a fixed offset, and vertically from FrontY to FrontY +
        /// FrontHeight.
        /// </summary>
        public void RenderFrontView(esgLayer Layer)
        {
            esgRectangle Rectangle = new esgRectangle(LineColor, 1, 7, FrontHeight + FrontY, 7 + Width, FrontY);
            Rectangle.FillStyle = new SolidBrush(FillColor);
            Layer.Add(Rectangle);
            Common.AddStandardDimension(Layer, Rectangle.BottomRight, Rectangle.BottomLeft, 3);
        }

        /// <summary>
        /// Anchored at the front top corner and rotated perpendicular to the base; Mirror only
        /// changes the alignment.
        /// </summary>
        public void RenderSidePartLabel(esgLayer Layer, bool Mirror, float ExitPointX)
        {

            esgPoint pnt = PointFrontTop;
            if (!Mirror) Layer.Add(new esgText(Controller.Options.LabelTextColor, pnt.X, pnt.Y, PartNumber, TextAlignmentEnum.BottomLeft, Probe.BaseAngle * Probe.Flip - 90, 0.6f));
            else
            {
                Layer.Add(new esgText(Controller.Options.LabelTextColor, pnt.X, pnt.Y, PartNumber, TextAlignmentEnum.BottomRight, Probe.BaseAngle * Probe.Flip - 90, 0.6f));
            }
        }

        /// <summary>
        /// The node from BuildXMLNode is itself named UTWedge, so the string nests one UTWedge
        /// element inside another.
        /// </summary>
        public override string XML()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("UTWedge");

            root.AppendChild(BuildXMLNode(doc));
            doc.AppendChild(root);
            return doc.InnerXml;
        }

        /// <summary>
        /// Searches from the document's first child for a UTWedge element; ParseXMLNode ignores a
        /// null result.
        /// </summary>
        public override void LoadXML(string XML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XML);
            XmlElement root = sytarexXML.FindNode(doc.FirstChild, "UTWedge", false);
            ParseXMLNode(root);
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("UTWedge");
            PopulateXMLNode(node);
            return node;
        }

        /// <summary>
        /// BaseAngle is written from Probe, but ParseXMLNode does not read it back.
        /// </summary>
        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            node.AddAttribute("Length", Length);
            node.AddAttribute("ExitPoint", ExitPoint);
            node.AddAttribute("Width", Width);
            node.AddAttribute("FrontHeight", FrontHeight);
            node.AddAttribute("BackHeight", BackHeight);
            node.AddAttribute("Angle", Angle);
            node.AddAttribute("BaseAngle", Probe.BaseAngle);
        }

        public override void ParseXMLNode(XmlElement node)
        {
            if (node == null) return;
            base.ParseXMLNode(node);
            Length = node.GetAttributeFloat("Length");
            // Stored as an absolute value, so a negative saved exit point loads as positive.
            ExitPoint = Math.Abs(node.GetAttributeFloat("ExitPoint"));
            Width = node.GetAttributeFloat("Width");
            FrontHeight = node.GetAttributeFloat("FrontHeight");
            BackHeight = node.GetAttributeFloat("BackHeight");
            Angle = node.GetAttributeFloat("Angle");

        }

        /// <summary>
        /// The clone has no Probe, because Copy does not assign it.
        /// </summary>
        public UTWedge Clone()
        {
            UTWedge Clone = new UTWedge();
            Clone.Copy(this);
            return Clone;
        }

        /// <summary>
        /// Leaves RoofAngle, ExitPointOffsetY and Probe on this instance untouched.
        /// </summary>
        public void Copy(UTWedge Source)
        {
            base.Copy(Source);
            Angle = Source.Angle;
            BackHeight = Source.BackHeight;
            ExitPoint = Source.ExitPoint;
            ExitPosition = Source.ExitPosition;
            FrontHeight = Source.FrontHeight;
            FrontY = Source.FrontY;
            Length = Source.Length;
            Mirror = Source.Mirror;
        }

        /// <summary>
        /// Returns true whatever the dimensions are; the outline checks live in IsValid.
        /// </summary>
        public bool IsWedgeValid()
        {
            return true;
        }

        /// <summary>
        /// Sets the Eyeshot entity's colour to FillColor.
        /// </summary>
        public void ApplyColor(devDept.Eyeshot.Entities.Entity ent)
        {
            ent.Color = FillColor;
        }
    }
}
