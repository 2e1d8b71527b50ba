/*
 * Models one ultrasonic transducer element, round or square, and turns its size fields into
 * drawing entities and XML. All geometry comes from the owning Probe: the baseline is built across
 * the probe's pre-piece beam path and moved by the probe's local transform. The side outline, the
 * optional 3D cylinder and the part label all start from that baseline, so Probe must be assigned
 * before any drawing method runs. Saving and loading go through PopulateXMLNode and ParseXMLNode,
 * and the base class handles the shared fields first.
 */
using MiraRa;
using MiraRa.Primitives;
using SYTAREX.Services;
using System.Drawing;
using System.Xml;

namespace ZennoRia.UTObjects.Traditional
{
    public class UTTransducer : TransducerBase
    {
        /// <summary>
        /// Owning probe; the baseline, outlines and label read its beam path, transform, side
        /// position and pin mode.
        /// </summary>
        public UTProbe Probe;
        /// <summary>
        /// The transducer diameter in mm.
        /// </summary>
        public float Diameter = 10;
        /// <summary>
        /// The width of the transducer for square elements
        /// </summary>
        public float Width = 10;
        /// <summary>
        /// Extent of the element at right angles to the baseline in the side view; it is also the
        /// cylinder length of the round 3D primitive.
        /// </summary>
        public float Height = 8;
        /// <summary>
        /// The length used for square transducers
        /// </summary>
        public float Length = 10;
        /// <summary>
        /// the K value of the transducer
        /// </summary>
        public float KFactor = 0.93f;
        /// <summary>
        /// The DBDrop value for AVG
        /// </summary>
        public float DBDrop = -12;
        /// <summary>
        /// Chooses between the Diameter and the Length wherever an element size is needed.
        /// </summary>
        public UTTransducerType ShapeType = UTTransducerType.Round;

        /// <summary>
        /// Returns the size of the element regardless of shape
        /// </summary>
        public float Size => ShapeType == UTTransducerType.Round ? Diameter : Length;

        /// <summary>
        /// Width in inch
        /// </summary>
        public float WidthIN
        {
            // 25.4 mm per inch; for example, a Width of 10 mm gives about 0.394 in.
            get { return Width / 25.4f; }
        }
        /// <summary>
        /// Height in inch
        /// </summary>
        public float HeightIN
        {
            get { return Height / 25.4f; }
        }
        /// <summary>
        /// Length in Inch
        /// </summary>
        public float LengthIN
        {
            get { return Length / 25.4f; }
        }
        /// <summary>
        /// Diameter in inch
        /// </summary>
        public float DiameterIN
        {
            get { return Diameter / 25.4f; }
        }

        /// <summary>
        /// Snapshot of the element and the inherited channel, frequency and part number fields;
        /// Probe is not part of it.
        /// </summary>
        public UTTransducerConfig GetConfig()
        {
            return new UTTransducerConfig()
            {
                Diameter = this.Diameter,
                Width = this.Width,
                Height = this.Height,
                Length = this.Length,
                KFactor = this.KFactor,
                DBDrop = this.DBDrop,
                ShapeType = this.ShapeType,
                EndChannel = this.EndChannel,
                Frequency = this.Frequency,
                PartNumber = this.PartNumber,
                StartChannel = this.StartChannel,
                ThirdChannel = this.ThirdChannel,
            };
        }

        /// <summary>
        /// Return an esgLine to use as a baseline for the transducer
        /// </summary>
        public override esgLine TransducerBaseline()
        {
            // The baseline lies across the beam path at its start point, centred on that point.
            esgLine ln = Probe.ConstructPrePieceBeamPath();
            double width = ShapeType == UTTransducerType.Round ? Diameter : Length;
            double a = ln.Angle + 90;
            // With a size of 10 and a beam angle of 0, a is 90, so the ends are 5 units either
            // side of the start along 90 degrees, giving a 10-unit segment.
            esgLine ls = new esgLine(ln.Start.Project(-width / 2, a), ln.Start.Project(width / 2, a));

            // The segment is built in the beam-path frame first and then moved by the probe's
            // local transform.
            ls.Transform(Probe.LocalProbeTransform);
            return ls;
        }

        public override esgPoint TransducerBaseLineNormalVector()
        {
            // Follows the beam path angle directly, without the LocalProbeTransform that
            // TransducerBaseline applies.
            esgPoint x = esgPoint.Project(0, 0, 1, Probe.ConstructPrePieceBeamPath().Angle);
            return x;
        }

        public override esgPolygon SideViewOutline()
        {
            // This local copy hides the field, so a round element uses its Diameter as the outline
            // length.
            float Length = this.Length;
            if (ShapeType == UTTransducerType.Round)
            {
                Length = Diameter;
            }
            esgLine baseline = TransducerBaseline();
            double bAngle = baseline.Angle;
            esgPolygon tPoly = new esgPolygon(baseline);
            // From the baseline end, the polygon steps out by Height at right angles to the
            // baseline, then back by the element length. With a baseline angle of 0, an end at
            // (5,0), a Height of 8 and a size of 10, the points are (5,8) and (-5,8).
            tPoly.AddPoint(tPoly.LastPoint.Project(Height, bAngle + 90));
            tPoly.AddPoint(tPoly.LastPoint.Project(Length, bAngle + 180));
            tPoly.ClosePolygon();
            tPoly.LineStyle = new Pen(LineColor);
            tPoly.FillStyle = new SolidBrush(FillColor);
            // The extrusion is centred on the probe's side position; a SidePosition of 0 and a
            // Width of 10 give an ExtrudeZ of -5.
            tPoly.ExtrudeDepth = Width;
            tPoly.ExtrudeZ = Probe.SidePosition - (tPoly.ExtrudeDepth / 2);
            tPoly.Snappable = false;
            // The cylinder is only built when the probe has no 3D model of its own, and
            // Construct3DPrimitive yields null for square elements.
            if (Probe.Probe3D == null)
                tPoly.Primative = Construct3DPrimitive();

            tPoly.Parent = this;
            tPoly.LineStyle = new Pen(LineColor);
            tPoly.FillStyle = new SolidBrush(FillColor);
            return tPoly;
        }

        private esg3DPrimitive Construct3DPrimitive()
        {
            // The cylinder axis runs from the baseline centre out by Height, at Z equal to the
            // probe side position, with radius Diameter / 2. The result is also stored in
            // Primative.
            if (ShapeType == UTTransducerType.Round)
            {
                esgLine baseline = TransducerBaseline();
                esgLine sideLine = new esgLine(baseline.Center, baseline.Center.Project(Height, baseline.Angle + 90));
                sideLine.Start.Z = Probe.SidePosition;
                sideLine.End.Z = sideLine.Start.Z;
                Primative = new esg3DCylinder(sideLine.Start, sideLine.End, Diameter / 2);
                return Primative;
            }
            else return null;
        }

        public override esgGraphic TopViewOutline()
        {
            // Without a wedge, the centre X is the probe's front position with offset.
            double x = Probe.FrontPositionWithOffset;
            if (Probe.HasWedge)
            {
                // With a wedge, pin mode and offset angle are set to none and zero only long
                // enough to read the baseline centre X, then restored. DisableUpdates stays raised
                // for that span.
                Probe.DisableUpdates = true;
                ProbePinModes oldPin = Probe.PinMode;
                float oldOffsetAngle = Probe.OffsetAngle;

                bool oldmirrored = Probe.Mirrored;
                bool oldWedgeMirrored = Probe.Wedge.Mirror;
                Probe.PinMode = ProbePinModes.PinNone;
                Probe.OffsetAngle = 0;
                esgLine baseline = TransducerBaseline();
                x = baseline.Center.X;
                Probe.PinMode = oldPin;
                Probe.OffsetAngle = oldOffsetAngle;
                Probe.Mirrored = oldmirrored;
                Probe.DisableUpdates = false;
            }
            // The top view uses the probe side position as Y.
            esgPoint center = new esgPoint(x, Probe.SidePosition);
            if (ShapeType == UTTransducerType.Round)
            {

                esgCircle circ = new esgCircle(center, Diameter / 2);
                circ.LineStyle = new Pen(LineColor);
                circ.FillStyle = new SolidBrush(FillColor);
                circ.Snappable = false;
                return circ;
            }
            else if (ShapeType == UTTransducerType.Square)
            {
                // Length runs along X and Width along Y; a centre of (0,0), a Length of 10 and a
                // Width of 6 give corners (-5,-3) and (5,3).
                esgPoint p1 = new esgPoint(center.X - (Length / 2), center.Y - (Width / 2));
                esgPoint p2 = new esgPoint(center.X + (Length / 2), center.Y + (Width / 2));
                esgRectangle rect = new esgRectangle(p1, p2);
                rect.LineStyle = new Pen(LineColor);
                rect.FillStyle = new SolidBrush(FillColor);
                rect.Snappable = false;
                return rect;
            }
            // A shape type other than Round or Square gives no outline.
            return null;
        }

        public void ApplyColor(devDept.Eyeshot.Entities.Entity ent)
        {
            ent.Color = FillColor;
        }

        public void PreviewToLayer(esgLayer Layer)
        {
            Layer.Add(SideViewOutline());
        }

        public void RenderSidePartLabel(esgLayer Layer)
        {
            esgLine ln = TransducerBaseline();
            double a = ln.Angle;
            TextAlignmentEnum alignment = TextAlignmentEnum.CenterMiddle;
            // On an axial piece with an ID pin, the label is turned 180 degrees and left-aligned.
            if (Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && Probe.PinMode == ProbePinModes.PinID)
            {
                a -= 180;
                alignment = TextAlignmentEnum.LeftMiddle;
            }
            // Text sits at the baseline centre, rotated to the baseline angle, at size 0.6, in the
            // label colour from the options.
            Layer.Add(new esgText(Controller.Options.LabelTextColor, ln.Center.X, ln.Center.Y, PartNumber, alignment, a, .6f));
        }

        public void RenderTopView(esgLayer Layer)
        {
            Layer.Add(TopViewOutline());
        }
        /// <summary>
        /// BuildXMLNode already yields a UTTransducer element, so the string nests one UTTransducer
        /// element inside another.
        /// </summary>
        public override string XML()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("UTTransducer");
            root.AppendChild(BuildXMLNode(doc));
            doc.AppendChild(root);
            return doc.InnerXml;
        }

        public override void LoadXML(string XML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XML);
            // The element found here is passed to ParseXMLNode, which returns at once if none was
            // found.
            XmlElement node = sytarexXML.FindNode(doc.FirstChild, "UTTransducer", false);
            ParseXMLNode(node);
        }

        public UTTransducer Clone()
        {
            UTTransducer tr = new UTTransducer();
            // Field copying goes through Copy, so anything Copy does not assign keeps the new
            // instance's defaults.
            tr.Copy(this);
            return tr;
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement("UTTransducer");
            PopulateXMLNode(root);
            return root;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            if (node == null) return;
            base.PopulateXMLNode(node);
            node.AddAttribute("Frequency", Frequency);
            node.AddAttribute("DBDrop", DBDrop);
            node.AddAttribute("KFactor", KFactor);
            node.AddAttribute("ShapeType", (int)ShapeType);
            node.AddAttribute("Length", Length);
            node.AddAttribute("Width", Width);
            node.AddAttribute("Height", Height);

            node.AddAttribute("Diameter", (float)Diameter);
        }

        public override void ParseXMLNode(XmlElement node)
        {
            // Plain parsing passes preserveChannels as false.
            ParseXMLNode(node, false);
        }

        public override void ParseXMLNode(XmlElement node, bool preserveChannels)
        {
            if (node == null) return;
            base.ParseXMLNode(node, preserveChannels);
            // Attributes are read by name after the base fields, so their order in the node does
            // not matter.
            ShapeType = (UTTransducerType)node.GetAttributeInt("ShapeType");
            Length = node.GetAttributeFloat("Length");
            Frequency = node.GetAttributeFloat("Frequency");
            DBDrop = node.GetAttributeFloat("DBDrop");
            KFactor = node.GetAttributeFloat("KFactor");
            Width = node.GetAttributeFloat("Width");
            Height = node.GetAttributeFloat("Height");
            Diameter = node.GetAttributeFloat("Diameter");
        }

        public void Copy(UTTransducer Source)
        {
            // Probe is not assigned here, so a copy must be attached to a probe before it is
            // drawn.
            base.Copy(Source);
            this.Diameter = Source.Diameter;
            this.Width = Source.Width;
            this.Height = Source.Height;
            this.Length = Source.Length;
            this.KFactor = Source.KFactor;
            this.DBDrop = Source.DBDrop;
            this.ShapeType = Source.ShapeType;
        }
    }
}
