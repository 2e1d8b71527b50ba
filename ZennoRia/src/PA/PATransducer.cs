using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using MathUtils;
using ZennoRia.UTObjects;

namespace ZennoRia.PA
{
    /// <summary>
    /// The element array of a phased-array probe: TotalElements elements at ElementPitch along
    /// axis 1 (each ElementWidth wide and ElementPassiveWidth long across the array), and, for a
    /// matrix array, Axis2TotalElements rows at Axis2ElementPitch. On a wedge the array lies on
    /// the sloped top, its first element at the wedge's first-element point, running up the slope
    /// toward the front; without a wedge it lies on the piece behind the probe front.
    /// TransducerReversed numbers the elements from the other end.
    /// </summary>
    public class PATransducer : TransducerBase
    {
        public float ElementPitch = 0.6f;
        public float ElementPassiveWidth = 10;
        public int TotalElements = 64;
        public bool TransducerReversed = false;
        public int Axis2TotalElements = 1;
        public float Axis2ElementPitch = 0.6f;
        public float ElementWidth = 0.5f;
        public TransducerAndFaceChannelMappings ChannelMappings = TransducerAndFaceChannelMappings.Empty;

        public PATransducer(PAProbe probe)
        {
            _Probe = probe;
        }

        public PAProbe Probe => (PAProbe)_Probe;

        /// <summary>
        /// Length of the array along axis 1: TotalElements × ElementPitch (64 × 0.6 = 38.4).
        /// </summary>
        public float Length => TotalElements * ElementPitch;

        /// <summary>
        /// Thickness the array is drawn with, above its face.
        /// </summary>
        public float DrawElementHeight => 5f;

        public IEnumerable<int> AllAxis1ElementIndices => Enumerable.Range(0, TotalElements);

        /// <summary>
        /// Direction, in the drawing, from the face into the wedge (or piece): the baseline turned
        /// by -90°, or +90° when the probe is flipped.
        /// </summary>
        double InwardAngle(esgLine baseline) => baseline.Angle - 90 * Probe.Flip;

        /// <summary>
        /// The line through the element centres, from the first element to the last (its length is
        /// (TotalElements − 1) × ElementPitch), in drawing coordinates.
        /// </summary>
        public override esgLine TransducerBaseline()
        {
            double span = (TotalElements - 1) * ElementPitch;
            esgPoint start, end;
            if (Probe.HasWedge)
            {
                var wedge = Probe.Wedge;
                double a = Angles.Radians(wedge.Angle);
                start = new esgPoint(-wedge.X, wedge.Z);
                end = new esgPoint(-wedge.X + Math.Cos(a) * span, wedge.Z + Math.Sin(a) * span);
            }
            else
            {
                start = new esgPoint(-Length + ElementPitch / 2, 0);
                end = new esgPoint(start.X + span, 0);
            }
            var matrix = Probe.GetFrontBottomTransformMatrix();
            start.Transform(matrix);
            end.Transform(matrix);
            return new esgLine(start, end);
        }

        public override esgPoint TransducerBaseLineNormalVector()
        {
            return esgPoint.Project(0, 0, 1, InwardAngle(TransducerBaseline()));
        }

        /// <summary>
        /// The array in side view: a block DrawElementHeight thick on the face, half a pitch past
        /// the outer element centres at each end.
        /// </summary>
        public override esgPolygon SideViewOutline()
        {
            esgLine baseline = TransducerBaseline();
            double along = baseline.Angle;
            double outward = InwardAngle(baseline) + 180;
            esgPoint p1 = baseline.Start.Project(ElementPitch / 2, along + 180);
            esgPoint p2 = baseline.End.Project(ElementPitch / 2, along);
            var outline = new esgPolygon(p1);
            outline.AddPoint(p2);
            outline.AddPoint(p2.Project(DrawElementHeight, outward));
            outline.AddPoint(p1.Project(DrawElementHeight, outward));
            outline.ClosePolygon();
            outline.LineStyle = new Pen(LineColor);
            outline.FillStyle = new SolidBrush(FillColor);
            outline.ExtrudeDepth = Axis2Width;
            outline.ExtrudeZ = Probe.SidePosition - Axis2Width / 2;
            outline.Snappable = false;
            outline.Parent = this;
            return outline;
        }

        /// <summary>
        /// Size of the array across axis 1: the rows of a matrix array, or one element's passive
        /// width.
        /// </summary>
        float Axis2Width => Axis2TotalElements > 1 ? Axis2TotalElements * Axis2ElementPitch : ElementPassiveWidth;

        /// <summary>
        /// The array seen from above: the side outline's extent along the piece by the array's
        /// width, centred on the probe's side position.
        /// </summary>
        public override esgGraphic TopViewOutline()
        {
            var points = SideViewOutline().Points;
            double min = points.Min(p => p.X), max = points.Max(p => p.X);
            var outline = new esgRectangle(min, Probe.SidePosition + Axis2Width / 2, max, Probe.SidePosition - Axis2Width / 2);
            outline.LineStyle = new Pen(LineColor);
            outline.FillStyle = new SolidBrush(FillColor);
            outline.Snappable = false;
            return outline;
        }

        public void RenderTopView(esgLayer Layer)
        {
            Layer.Add(TopViewOutline());
        }

        /// <summary>
        /// Adds the array block and its face line to Layer; a preview also shows every element.
        /// </summary>
        public void AddTransducerBaseLineToLayer(esgLayer Layer, esgLayer OuterLayer, bool Preview)
        {
            Layer.Add(SideViewOutline());
            esgLine baseline = TransducerBaseline();
            baseline.LineStyle = new Pen(LineColor);
            baseline.Snappable = false;
            Layer.Add(baseline);
            if (Preview)
                Layer.AddRange(DrawElements(DrawElementHeight / 2));
        }

        /// <summary>
        /// One block per element, ElementWidth wide along the face and Height thick, on the face.
        /// </summary>
        public esgLayer DrawElements(float Height)
        {
            var layer = new esgLayer("Elements");
            esgLine baseline = TransducerBaseline();
            double along = baseline.Angle;
            for (int i = 0; i < TotalElements; i++)
            {
                esgPoint center = baseline.Start.Project(i * ElementPitch, along);
                var element = new esgRectangle2(LineColor, 1f, center.Project(ElementWidth / 2, along + 180), center.Project(ElementWidth / 2, along), Height);
                element.FillStyle = new SolidBrush(FillColor);
                element.Snappable = false;
                layer.Add(element);
            }
            return layer;
        }

        public void ConstructTransducerDrawing(esgLayer Layer)
        {
            AddTransducerBaseLineToLayer(Layer, Layer, false);
        }

        public void AddPartNumberToLayer(esgLayer Layer)
        {
            esgLine baseline = TransducerBaseline();
            esgPoint at = baseline.Center.Project(DrawElementHeight / 2, InwardAngle(baseline) + 180);
            Layer.Add(new esgText(Controller.Options.LabelTextColor, at.X, at.Y, PartNumber, TextAlignmentEnum.CenterMiddle, baseline.Angle, .6f));
        }

        public void ApplyColor(devDept.Eyeshot.Entities.Entity ent)
        {
            ent.Color = FillColor;
        }

        public PATransducerConfig GetPATransducerConfig()
        {
            return new PATransducerConfig()
            {
                ChannelMappings = ChannelMappings,
                ElementPitch = ElementPitch,
                ElementPassiveWidth = ElementPassiveWidth,
                TotalElements = TotalElements,
                TransducerReversed = TransducerReversed,
                Axis2TotalElements = Axis2TotalElements,
                Axis2ElementPitch = Axis2ElementPitch,
                _fltElementWidth = ElementWidth,
                Frequency = Frequency,
                PartNumber = PartNumber,
                StartChannel = StartChannel,
                EndChannel = EndChannel,
                ThirdChannel = ThirdChannel,
                FillColor = FillColor,
                LineColor = LineColor
            };
        }

        public new PATransducer Clone()
        {
            var clone = new PATransducer(Probe);
            clone.Copy(this);
            return clone;
        }

        /// <summary>
        /// The probe reference is not copied.
        /// </summary>
        public void Copy(PATransducer Source)
        {
            base.Copy(Source);
            ElementPitch = Source.ElementPitch;
            ElementPassiveWidth = Source.ElementPassiveWidth;
            TotalElements = Source.TotalElements;
            TransducerReversed = Source.TransducerReversed;
            Axis2TotalElements = Source.Axis2TotalElements;
            Axis2ElementPitch = Source.Axis2ElementPitch;
            ElementWidth = Source.ElementWidth;
            ChannelMappings = Source.ChannelMappings;
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("Transducer");
            PopulateXMLNode(node);
            return node;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            node.AddAttribute("ElementPitch", ElementPitch);
            node.AddAttribute("ElementPassiveWidth", ElementPassiveWidth);
            node.AddAttribute("TotalElements", TotalElements);
            node.AddAttribute("TransducerReversed", TransducerReversed);
            node.AddAttribute("Axis2TotalElements", Axis2TotalElements);
            node.AddAttribute("Axis2ElementPitch", Axis2ElementPitch);
            node.AddAttribute("ElementWidth", ElementWidth);
            node.AppendChild(ChannelMappings.BuildXMLNode(node.OwnerDocument));
        }

        public override void ParseXMLNode(XmlElement node)
        {
            ParseXMLNode(node, false);
        }

        /// <summary>
        /// Missing attributes keep the current values; saved channel mappings replace the current
        /// ones only when channels are not preserved.
        /// </summary>
        public override void ParseXMLNode(XmlElement node, bool preserveChannels)
        {
            if (node == null) return;
            base.ParseXMLNode(node, preserveChannels);
            ElementPitch = node.GetAttributeFloat("ElementPitch", ElementPitch);
            ElementPassiveWidth = node.GetAttributeFloat("ElementPassiveWidth", ElementPassiveWidth);
            TotalElements = node.GetAttributeInt("TotalElements", TotalElements);
            TransducerReversed = node.GetAttributeBool("TransducerReversed", TransducerReversed);
            Axis2TotalElements = node.GetAttributeInt("Axis2TotalElements", Axis2TotalElements);
            Axis2ElementPitch = node.GetAttributeFloat("Axis2ElementPitch", Axis2ElementPitch);
            ElementWidth = node.GetAttributeFloat("ElementWidth", ElementWidth);
            var mappings = node["ChannelMappings"];
            if (mappings != null && !preserveChannels)
                ChannelMappings = TransducerAndFaceChannelMappings.ParseXMLNode(mappings);
        }
    }
}
