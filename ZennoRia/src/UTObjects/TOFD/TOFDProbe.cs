using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base3D;
using ZennoRia.UTObjects.TOFD3D;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia.TOFD
{
    /// <summary>
    /// A time-of-flight diffraction pair: two conventional probes on one kind of wedge, facing
    /// each other across the weld, centred on IndexOffset and PCS apart (probe centre separation,
    /// exit point to exit point). Their beams cross at CrossoverDepth; PCS and crossover depth are
    /// tied through the refracted angle, and whichever was set last decides the other. A tandem
    /// pair adds one more wedge TandemOffset further out on the chosen side.
    /// </summary>
    public class TOFDProbe : UTProbe
    {
        public enum TOFDProbeTandemType
        {
            None,
            Left,
            Right
        }

        private readonly TOFDProbe3D _tofdProbe3D;
        private float _pcs = 60;
        private float _crossoverDepth = -1;

        public float IndexOffset = 0;
        /// <summary>
        /// Lifts one wedge off the surface: a negative value the left wedge, a positive one the
        /// right.
        /// </summary>
        public float WedgeElevation = 0;
        /// <summary>
        /// Depth of the back wall, used where the piece has no thickness of its own (custom
        /// pieces).
        /// </summary>
        public float BackWallDepth = 25;
        public TOFDProbeTandemType TandemType = TOFDProbeTandemType.None;
        public float TandemOffset = 0;
        public bool ShowCrossoverDim = true;
        public bool ShowDeadZones = false;
        public bool ShowSpatialResolution = false;
        public bool ShowLocusCurve = false;

        public TOFDProbe()
        {
            Name = StaticLocalization.GetLocalizedString("$1253 Time-of-Flight Diffraction");
            Wedge.DefaultTOFD();
            // The pair starts centred on the index (the weld centre); FrontPosition follows the
            // index offset, as the edit panel keeps them.
            FrontPosition = IndexOffset;
            Usage = Usages.TOFD;
            _tofdProbe3D = new TOFDProbe3D(this);
        }

        public override IProbe3D Probe3D => _tofdProbe3D;

        public float IndexOffsetWithOffset => IndexOffset + Controller.Document.SubjectPiece.Index;

        /// <summary>
        /// Refracted angle in the piece, degrees, from the wedge angle and the two velocities.
        /// </summary>
        public float RefractedAngle => utMath.RefractedAngle(Wedge.Angle, Wedge.Velocity, PieceVelocity);

        /// <summary>
        /// Depth where the two beams cross. Set to a negative value, it follows PCS instead.
        /// </summary>
        public float CrossoverDepth
        {
            get
            {
                if (_crossoverDepth >= 0) return _crossoverDepth;
                return (float)DepthForHalfSeparation(_pcs / 2);
            }
            set { _crossoverDepth = value; }
        }

        /// <summary>
        /// Probe centre separation, exit point to exit point along the surface. Follows the
        /// crossover depth while one is set; setting PCS after clearing the crossover depth (to a
        /// negative value) makes the depth follow PCS.
        /// </summary>
        public float PCS
        {
            get
            {
                if (_crossoverDepth >= 0) return (float)(2 * Math.Abs(ComputeArcLength(_crossoverDepth)));
                return _pcs;
            }
            set
            {
                _pcs = value;
                if (_crossoverDepth >= 0) _crossoverDepth = (float)DepthForHalfSeparation(value / 2);
            }
        }

        double TanRefracted
        {
            get
            {
                double tan = Math.Tan(utMath.Radians((double)RefractedAngle));
                // Past the critical angle there is no refracted beam; a tangent of 1 keeps the
                // placement finite, as the 3D model does.
                return double.IsNaN(tan) ? 1 : tan;
            }
        }

        /// <summary>
        /// Distance along the surface from the probe centre to one exit point, for beams that
        /// cross at the given depth below the surface. Flat: depth × tan(refracted angle). On a
        /// pipe the surface is the OD (or ID) circle and the beams meet on the radius through the
        /// probe centre.
        /// </summary>
        public double ComputeArcLength(double depth)
        {
            var piece = Controller.Document.SubjectPiece;
            double theta = utMath.Radians((double)RefractedAngle);
            if (double.IsNaN(theta)) theta = Math.PI / 4;
            if (piece.PieceMode == PieceTypeEnum.Axial && PinMode == ProbePinModes.PinOD)
            {
                double r = piece.OD / 2;
                // Triangle centre, exit point, crossing point: the angle at the centre is what
                // the exit point is turned by.
                double s = Math.Min(1, r * Math.Sin(theta) / (r - depth));
                return r * (Math.Asin(s) - theta);
            }
            if (piece.PieceMode == PieceTypeEnum.Axial && PinMode == ProbePinModes.PinID)
            {
                double r = piece.ID / 2;
                double s = Math.Min(1, r * Math.Sin(theta) / (r + depth));
                return r * (theta - Math.Asin(s));
            }
            return depth * TanRefracted;
        }

        /// <summary>
        /// The depth whose crossing puts each exit point halfSeparation from the centre (the
        /// inverse of ComputeArcLength, found by bisection over the wall).
        /// </summary>
        double DepthForHalfSeparation(double halfSeparation)
        {
            var piece = Controller.Document.SubjectPiece;
            if (!(piece.PieceMode == PieceTypeEnum.Axial && (PinMode == ProbePinModes.PinOD || PinMode == ProbePinModes.PinID)))
                return halfSeparation / TanRefracted;
            double low = 0, high = Math.Max(piece.Thickness, 1) * 4;
            for (int i = 0; i < 60; i++)
            {
                double mid = (low + high) / 2;
                if (Math.Abs(ComputeArcLength(mid)) < halfSeparation) low = mid; else high = mid;
            }
            return (low + high) / 2;
        }

        /// <summary>
        /// Puts the one wedge model in the left wedge's place: unmirrored, its exit point half the
        /// separation before the centre, raised by a negative wedge elevation.
        /// </summary>
        public void SetLeftWedgePosition(UTWedge wedge)
        {
            wedge.Mirror = false;
            wedge.ExitPosition = IndexOffsetWithOffset - PCS / 2;
            wedge.FrontY = FrontY + (WedgeElevation < 0 ? -WedgeElevation : 0);
        }

        /// <summary>
        /// Draws both probes of the pair: the left one facing forward, the right one mirrored, each
        /// at its exit position, then the crossover depth when shown.
        /// </summary>
        public override void RenderSideView(esgLayer Layer, bool Simple = false)
        {
            if (!DisplayOnDrawing && !Controller.IgnoreRenderVisibility) return;
            DisableUpdates = true;
            float frontPosition = FrontPosition, frontY = FrontY;
            bool mirrored = Mirrored;
            float half = PCS / 2;

            Mirrored = false;
            FrontPosition = IndexOffset - half;
            FrontY = frontY + (WedgeElevation < 0 ? -WedgeElevation : 0);
            base.RenderSideView(Layer, Simple);

            Mirrored = true;
            FrontPosition = IndexOffset + half;
            FrontY = frontY + (WedgeElevation > 0 ? WedgeElevation : 0);
            base.RenderSideView(Layer, true);

            FrontPosition = frontPosition;
            FrontY = frontY;
            Mirrored = mirrored;
            DisableUpdates = false;

            if (!Simple && ShowCrossoverDim)
            {
                var surface = new esgPoint(IndexOffsetWithOffset, FrontY);
                Common.AddStandardDimension(Layer, surface, surface.Project(CrossoverDepth, 270), 3);
            }

            // The zones are worked out for a flat surface, so a pair pinned to a pipe shows none.
            bool pinnedToPipe = Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Axial && PinMode != ProbePinModes.PinNone;
            if (!Simple && !pinnedToPipe)
                RenderZones(Layer);
        }

        /// <summary>
        /// Depth of the part below the pair: the piece thickness, or the back-wall depth on a
        /// custom piece, which has no thickness of its own.
        /// </summary>
        float PartDepth => Controller.Document.SubjectPiece.PieceMode == PieceTypeEnum.Custom ? BackWallDepth : Controller.Document.SubjectPiece.Thickness;

        /// <summary>
        /// Length of the pulse, µs: two cycles at the transducer frequency.
        /// </summary>
        double PulseLength_us => 2.0 / Transducer.Frequency;

        /// <summary>
        /// The dead zones (tips near the surface arrive within one pulse of the lateral wave, tips
        /// near the back wall within one pulse of its echo), the depth resolution at the crossover
        /// depth, and the locus of tips with the crossover point's time of flight (an ellipse with
        /// the exit points as foci), each when shown.
        /// </summary>
        void RenderZones(esgLayer Layer)
        {
            double s = PCS / 2, c = PieceVelocity, tp = PulseLength_us, depth = PartDepth;
            double x0 = IndexOffsetWithOffset, surface = FrontY, dc = CrossoverDepth;

            if (ShowDeadZones)
            {
                double lateral = Math.Sqrt(Math.Pow(c * tp / 2, 2) + c * tp * s);
                Layer.Add(Zone(x0 - s, surface, x0 + s, surface - Math.Min(lateral, depth), Color.FromArgb(60, Color.Red)));
                double r = Math.Sqrt(s * s + depth * depth) - c * tp / 2;
                double backWall = r > s ? Math.Sqrt(r * r - s * s) : 0;
                if (backWall < depth)
                    Layer.Add(Zone(x0 - s, surface - backWall, x0 + s, surface - depth, Color.FromArgb(60, Color.Red)));
            }

            if (ShowSpatialResolution && dc > 0)
            {
                double resolution = c * tp * Math.Sqrt(s * s + dc * dc) / (2 * dc);
                Layer.Add(Zone(x0 - s, surface - dc + resolution / 2, x0 + s, surface - dc - resolution / 2, Color.FromArgb(60, Color.Blue)));
            }

            if (ShowLocusCurve && dc > 0)
            {
                double a = Math.Sqrt(s * s + dc * dc);
                var locus = new esgPolyline(new esgPoint(x0 + a, surface));
                for (int i = 1; i <= 90; i++)
                {
                    double t = Math.PI * i / 90;
                    locus.AddPoint(new esgPoint(x0 + a * Math.Cos(t), surface - Math.Min(dc * Math.Sin(t), depth)));
                }
                locus.LineStyle = new Pen(Color.Blue) { DashStyle = DashStyle.Dash };
                locus.Snappable = false;
                Layer.Add(locus);
            }
        }

        static esgRectangle Zone(double x1, double y1, double x2, double y2, Color color)
        {
            var zone = new esgRectangle(x1, y1, x2, y2);
            zone.LineStyle = new Pen(color);
            zone.FillStyle = new SolidBrush(color);
            zone.Snappable = false;
            return zone;
        }

        public override ProbeBase Clone()
        {
            var probe = new TOFDProbe();
            probe.Wedge = Wedge.Clone();
            probe.Wedge.Probe = probe;
            probe.Wedge.Parent = probe;
            probe.Transducer = Transducer.Clone();
            probe.Transducer.Probe = probe;
            probe.Transducer.Parent = probe;
            probe.Copy(this);
            return probe;
        }

        public override void Copy(UTProbe Source)
        {
            base.Copy(Source);
            if (!(Source is TOFDProbe tofd)) return;
            IndexOffset = tofd.IndexOffset;
            WedgeElevation = tofd.WedgeElevation;
            BackWallDepth = tofd.BackWallDepth;
            TandemType = tofd.TandemType;
            TandemOffset = tofd.TandemOffset;
            ShowCrossoverDim = tofd.ShowCrossoverDim;
            ShowDeadZones = tofd.ShowDeadZones;
            ShowSpatialResolution = tofd.ShowSpatialResolution;
            ShowLocusCurve = tofd.ShowLocusCurve;
            _pcs = tofd._pcs;
            _crossoverDepth = tofd._crossoverDepth;
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            XmlElement node = base.BuildXMLNode(doc);
            // The type tells the workspace loader to make a TOFD probe of this node.
            node.SetAttribute("Type", "TOFD");
            return node;
        }

        protected override void PopulateXMLNode(XmlElement node)
        {
            base.PopulateXMLNode(node);
            node.AddAttribute("IndexOffset", IndexOffset);
            node.AddAttribute("PCS", _pcs);
            node.AddAttribute("CrossoverDepth", _crossoverDepth);
            node.AddAttribute("WedgeElevation", WedgeElevation);
            node.AddAttribute("BackWallDepth", BackWallDepth);
            node.AddAttribute("TandemType", TandemType.ToString());
            node.AddAttribute("TandemOffset", TandemOffset);
            node.AddAttribute("ShowCrossoverDim", ShowCrossoverDim);
            node.AddAttribute("ShowDeadZones", ShowDeadZones);
            node.AddAttribute("ShowSpatialResolution", ShowSpatialResolution);
            node.AddAttribute("ShowLocusCurve", ShowLocusCurve);
        }

        /// <summary>
        /// Missing attributes keep the current values.
        /// </summary>
        public override void ParseXMLNode(XmlElement node)
        {
            base.ParseXMLNode(node);
            IndexOffset = node.GetAttributeFloat("IndexOffset", IndexOffset);
            _pcs = node.GetAttributeFloat("PCS", _pcs);
            _crossoverDepth = node.GetAttributeFloat("CrossoverDepth", _crossoverDepth);
            WedgeElevation = node.GetAttributeFloat("WedgeElevation", WedgeElevation);
            BackWallDepth = node.GetAttributeFloat("BackWallDepth", BackWallDepth);
            TandemType = node.GetAttributeEnum("TandemType", TandemType);
            TandemOffset = node.GetAttributeFloat("TandemOffset", TandemOffset);
            ShowCrossoverDim = node.GetAttributeBool("ShowCrossoverDim", ShowCrossoverDim);
            ShowDeadZones = node.GetAttributeBool("ShowDeadZones", ShowDeadZones);
            ShowSpatialResolution = node.GetAttributeBool("ShowSpatialResolution", ShowSpatialResolution);
            ShowLocusCurve = node.GetAttributeBool("ShowLocusCurve", ShowLocusCurve);
        }
    }
}
