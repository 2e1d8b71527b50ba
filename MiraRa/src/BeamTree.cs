using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using NDTLib;
using NDTLib.TransmissionReflectionCoefficients;

namespace MiraRa
{
    /// <summary>
    /// A 2-D beam as esgRayTrace traces it: a tree of BeamNodes whose root sits at the beam's
    /// source and whose children are the reflected and refracted segments met on the way. As a
    /// graphic it draws every segment, coloured by its path, with its gate, focus and near-field
    /// markers. It answers the node paths and polylines the beamsets read and crops itself.
    /// A tree made from a 3-D one keeps the builder result in sourceBeamTree3dBuilderResult.
    /// </summary>
    public class BeamTree : esgGraphic
    {
        public BeamNode RootNode;

        /// <summary>
        /// The correction the beam was traced with.
        /// </summary>
        public BeamCorrection CorrectionUsed;

        /// <summary>
        /// How this tree was made from a 3-D tree; null for a tree traced in 2-D.
        /// </summary>
        public BeamTree3D.BeamTree2DBuilderResult sourceBeamTree3dBuilderResult;

        /// <summary>
        /// The near-field length (mm along the beam) found for this beam.
        /// </summary>
        public double NearField;

        /// <summary>
        /// The measurements of this tree as its beamset reads them.
        /// </summary>
        public IBeamTreeProperties BeamTreeProperties;

        /// <summary>
        /// Pen for compression segments after the first one; LineStyle draws the others.
        /// </summary>
        public Pen LineStyle2 = new Pen(Color.Black) { DashStyle = DashStyle.Dash };

        /// <summary>
        /// Opacity of the drawn beam, 0 to 1.
        /// </summary>
        public float MaxAmplitude = 1f;

        /// <summary>
        /// Leaves the first segment (the one in the probe or wedge) out of the drawing.
        /// </summary>
        public bool IgnoreFirstBeam;

        /// <summary>
        /// Writes the time of flight at the end of each drawn branch.
        /// </summary>
        public bool ShowTOFLabel;

        public Func<BeamPathDescriptor, Color> CustomBeamColors;
        public Func<BeamPathDescriptor, bool> CustomBeamVisibility;

        private Color[] _colorList;
        private bool _ghosted;

        public Dictionary<Gate2D, Color> Gates = new Dictionary<Gate2D, Color>();
        public List<Gate2D> FocusPoints = new List<Gate2D>();
        public Color FocusColor;
        public List<Gate2D> NearFieldPoints = new List<Gate2D>();
        public Color NearFieldColor;

        public BeamTree(esgPoint start)
        {
            RootNode = new BeamNode(null, null, start);
        }

        /// <summary>
        /// A copy with its own nodes and pens, so the copy can be cropped and styled apart.
        /// </summary>
        public new BeamTree Clone()
        {
            var copy = new BeamTree(RootNode.Point);
            copy.Copy(this);
            copy.LineStyle = (Pen)LineStyle.Clone();
            copy.LineStyle2 = (Pen)LineStyle2.Clone();
            copy.RootNode = CloneNode(RootNode, null);
            copy.CorrectionUsed = CorrectionUsed;
            copy.sourceBeamTree3dBuilderResult = sourceBeamTree3dBuilderResult;
            copy.NearField = NearField;
            copy.BeamTreeProperties = BeamTreeProperties;
            copy.MaxAmplitude = MaxAmplitude;
            copy.IgnoreFirstBeam = IgnoreFirstBeam;
            copy.ShowTOFLabel = ShowTOFLabel;
            copy.CustomBeamColors = CustomBeamColors;
            copy.CustomBeamVisibility = CustomBeamVisibility;
            copy._colorList = _colorList;
            copy._ghosted = _ghosted;
            copy.FocusColor = FocusColor;
            copy.NearFieldColor = NearFieldColor;
            return copy;
        }

        private static BeamNode CloneNode(BeamNode node, BeamNode parent)
        {
            if (node == null) return null;
            var copy = new BeamNode(parent, node.GetBeamNodeDescriptor(), node.Point)
            {
                SoundMode = node.SoundMode,
                StartPoint = node.StartPoint,
                Geometry = node.Geometry,
                Reflector = node.Reflector,
                IntersectRefLine = node.IntersectRefLine,
                StartIntersectRefLine = node.StartIntersectRefLine,
                SolidObjectRefractInteraction = node.SolidObjectRefractInteraction,
                Annotation = node.Annotation,
                IsInfinite = node.IsInfinite,
                Length = node.Length,
                Velocity = node.Velocity,
                ReflectionCoefficient = node.ReflectionCoefficient,
                AngleIntersect = node.AngleIntersect,
                IncomingBeamIsStraightLine = node.IncomingBeamIsStraightLine,
                IncomingBeamStartWorldAngle = node.IncomingBeamStartWorldAngle,
                IncomingBeamStartVelocity = node.IncomingBeamStartVelocity,
                IncomingBeamEndWorldAngle = node.IncomingBeamEndWorldAngle,
                IncomingBeamEndVelocity = node.IncomingBeamEndVelocity,
                IncomingBeamTravelTime = node.IncomingBeamTravelTime,
                NonStraightTravelPath = node.NonStraightTravelPath,
                TravelTimeIfNotStraightLine = node.TravelTimeIfNotStraightLine,
            };
            copy.ReflectCompressNode = CloneNode(node.ReflectCompressNode, copy);
            copy.ReflectShearNode = CloneNode(node.ReflectShearNode, copy);
            copy.RefractCompressNode = CloneNode(node.RefractCompressNode, copy);
            copy.RefractShearNode = CloneNode(node.RefractShearNode, copy);
            return copy;
        }

        #region Nodes

        /// <summary>
        /// Every segment node, depth first; with <paramref name="includeRoot"/> the root first.
        /// </summary>
        public IEnumerable<BeamNode> AllNodes(bool includeRoot = false) =>
            RootNode == null
                ? Enumerable.Empty<BeamNode>()
                : (includeRoot ? new[] { RootNode }.Concat(RootNode.AllChildren) : RootNode.AllChildren);

        public IEnumerable<(BeamNode, BeamPathDescriptor)> AllNodesAndDescriptors() =>
            AllNodes().Select(nd => (nd, nd.GetBeamPathDescriptor()));

        private static int Depth(BeamNode node) => node.ParentChainExclusive.Count();

        /// <summary>
        /// The first segment: from the source to the first boundary.
        /// </summary>
        public esgLine FirstLine()
        {
            var first = RootNode.FirstChildNode;
            return new esgLine(RootNode.Point, first.Point);
        }

        /// <summary>
        /// Path length (mm) from the source to the point of the beam nearest <paramref name="point"/>.
        /// </summary>
        public double GetPathLengthToPoint(esgPoint point)
        {
            var nearest = MoreLinq.MoreEnumerable.MinBy(AllNodes(),
                nd => new esgLine(nd.StartPoint, nd.Point).ClosestPointToSegment(point).Distance(point)).First();
            return nearest.ParentChainExclusive.Sum(nd => nd.Length) + nearest.LengthAtClosestPointTo(point);
        }

        #endregion

        #region Node paths

        /// <summary>
        /// Follows the descriptor down from the root. The path holds the root and every node found;
        /// it stops where the tree has no such child. With <paramref name="matchCount"/> a path
        /// that does not follow the whole descriptor comes back empty.
        /// </summary>
        public BeamNodePath GetBeamNodePath(BeamPathDescriptor desc, bool matchCount = false)
        {
            var path = new BeamNodePath(this);
            if (RootNode == null) return path;
            path.Add(RootNode);
            var node = RootNode;
            foreach (var step in desc)
            {
                node = node.GetChild(step);
                if (node == null) break;
                path.Add(node);
            }
            if (matchCount && path.Count != desc.Count + 1)
                path.Clear();
            return path;
        }

        /// <summary>
        /// Follows in this tree the same turns as <paramref name="path"/>, a path of another tree
        /// whose nodes this tree's nodes retrace; the first segment is this tree's first segment,
        /// whatever it is labelled. Walked <paramref name="incrementing"/>, the path is read from its
        /// start. Otherwise this tree was traced from the end of the path back towards its start,
        /// and the result runs from the path's last node back to its first: with
        /// <paramref name="isReverse"/> each turn is read as a beam coming the other way meets it
        /// (the boundary does what it did forwards, and the beam leaves in the mode of the segment
        /// before). With <paramref name="guarenteeNodeChain"/> a path that cannot be followed to
        /// its end comes back empty.
        /// </summary>
        public BeamNodePath GetBeamNodePath(BeamNodePath path, bool isReverse = false, bool incrementing = true, bool guarenteeNodeChain = false)
        {
            var steps = new List<BeamNodeDescriptor>();
            if (incrementing)
            {
                for (int i = 2; i < path.Count; i++)
                    steps.Add(isReverse
                        ? BeamNodeDescriptor.GetBeamNodeDescriptor(path[i].GetBeamNodeDescriptor().ReflectRefract, path[i - 1].SoundMode)
                        : path[i].GetBeamNodeDescriptor());
            }
            else
            {
                for (int j = path.Count - 1; j >= 2; j--)
                    steps.Add(isReverse
                        ? BeamNodeDescriptor.GetBeamNodeDescriptor(path[j].GetBeamNodeDescriptor().ReflectRefract, path[j - 1].SoundMode)
                        : path[j - 1].GetBeamNodeDescriptor());
            }

            var result = new BeamNodePath(this);
            var node = RootNode?.FirstChildNode;
            if (node != null && path.Count > 1)
            {
                result.Add(RootNode);
                foreach (var step in new[] { (BeamNodeDescriptor)null }.Concat(steps))
                {
                    if (step != null) node = node.GetChild(step);
                    if (node == null) break;
                    result.Add(node);
                }
            }
            if (guarenteeNodeChain && result.Count != steps.Count + 2)
                result.Clear();
            return result;
        }

        /// <summary>
        /// The path a beamset of this velocity mode follows: the first segment, then at each node
        /// the child in the beamset's mode, the reflected one before the refracted one: the beam
        /// skips between the walls of the piece, and crosses a boundary (the wedge into the piece)
        /// only where it is not reflected.
        /// </summary>
        public BeamNodePath GetBeamNodePathFromBeamset(VelocityModes velocityMode)
        {
            var path = new BeamNodePath(this);
            var node = RootNode;
            while (node != null)
            {
                path.Add(node);
                if (node == RootNode)
                {
                    node = node.FirstChildNode;
                    continue;
                }
                var fitting = node.ChildNodes.Where(c => BeamTree3D.ModeFits(velocityMode, c.SoundMode)).ToList();
                node = fitting.FirstOrDefault(c => c.GetBeamNodeDescriptor()?.ReflectRefract == ReflectRefract.Reflect)
                       ?? fitting.FirstOrDefault();
            }
            return path;
        }

        /// <summary>
        /// The path of a tree traced to hold one path: the first child at every node.
        /// </summary>
        public BeamNodePath GetBeamNodePathFromTreeWithSinglePath()
        {
            var path = new BeamNodePath(this);
            for (var node = RootNode; node != null; node = node.FirstChildNode)
                path.Add(node);
            return path;
        }

        /// <summary>
        /// The beamset path of this velocity mode as a polyline.
        /// </summary>
        public esgPolyline GetBeamPath(VelocityModes velocityMode) => GetBeamNodePathFromBeamset(velocityMode).getPolyLine();

        public esgPolyline GetShearBeamPath() => GetBeamPath(VelocityModes.Shear);

        /// <summary>
        /// The shear beamset path up to where it first hits <paramref name="graphic"/>;
        /// <paramref name="node"/> is that hit, or null (and the whole path) when it never does.
        /// </summary>
        public esgPolyline GetShearBeamPathToGraphic(esgGraphic graphic, out BeamNode node) =>
            GetBeamPathToGraphic(VelocityModes.Shear, graphic, out node);

        public esgPolyline GetCompressBeamPathToGraphic(esgGraphic graphic, out BeamNode node) =>
            GetBeamPathToGraphic(VelocityModes.Compression, graphic, out node);

        private esgPolyline GetBeamPathToGraphic(VelocityModes velocityMode, esgGraphic graphic, out BeamNode node)
        {
            var path = GetBeamNodePathFromBeamset(velocityMode);
            var index = path.FindIndex(nd => nd != RootNode && nd.Reflector == graphic);
            node = index < 0 ? null : path[index];
            if (index >= 0)
                path.TrimToCount(index + 1);
            return path.getPolyLine();
        }

        #endregion

        #region Cropping

        /// <summary>
        /// Cuts the beam short as <paramref name="cropType"/> says: after cropValue skips (legs in
        /// the piece, each a half skip, counted after the wedge segment when there is one, as
        /// esgRayTrace counts its segments), after a path length (mm) or a time of flight (µs) from
        /// the source or from where the beam leaves the wedge, at a depth (mm) below that point, or
        /// where the signal has dropped below cropValue percent.
        /// </summary>
        public void CropBeam(IBeamTreeProviderContext context, BeamCropTypes cropType, float cropValue)
        {
            if (RootNode == null) return;
            switch (cropType)
            {
                case BeamCropTypes.Skips:
                    var keepDepth = (int)cropValue + (WedgeExitNode == RootNode ? 0 : 1);
                    foreach (var node in AllNodes().Where(nd => Depth(nd) == keepDepth).ToList())
                        node.ClearChildren();
                    break;
                case BeamCropTypes.Distance:
                    CropAlong(RootNode, 0, cropValue, nd => nd.Length, ChopAtDistance);
                    break;
                case BeamCropTypes.Time:
                    CropAlong(RootNode, 0, cropValue, TravelTime, ChopAtTime);
                    break;
                case BeamCropTypes.DistanceFromWedge:
                    CropAlong(WedgeExitNode, 0, cropValue, nd => nd.Length, ChopAtDistance);
                    break;
                case BeamCropTypes.TimeFromWedge:
                    CropAlong(WedgeExitNode, 0, cropValue, TravelTime, ChopAtTime);
                    break;
                case BeamCropTypes.DepthDistanceFromWedge:
                    CropAtDepth(WedgeExitNode, WedgeExitNode.Point.Y, cropValue);
                    break;
                case BeamCropTypes.Signal:
                    CropAtSignal(RootNode, 1.0, cropValue / 100.0);
                    break;
            }
        }

        /// <summary>
        /// The node where the beam leaves the first medium into the next one through a refraction
        /// (the wedge exit); the root when the first segment already runs in the piece.
        /// </summary>
        public BeamNode WedgeExitNode
        {
            get
            {
                var first = RootNode.FirstChildNode;
                if (first != null && first.ValidChildNodeDescriptors.Any(d => d.ReflectRefract == ReflectRefract.Refract))
                    return first;
                return RootNode;
            }
        }

        private double TravelTime(BeamNode node) =>
            node.IncomingBeamIsStraightLine ? node.Length / node.Velocity : node.TravelTimeIfNotStraightLine;

        private static void ChopAtDistance(BeamNode node, double distance)
        {
            node.Point = node.PointAtLength(Math.Max(0, Math.Min(distance, node.Length)));
            node.Length = node.StartPoint.Distance(node.Point);
            node.IntersectRefLine = null;
            node.Reflector = null;
            node.IsInfinite = false;
            node.ClearChildren();
        }

        private void ChopAtTime(BeamNode node, double time)
        {
            var total = TravelTime(node);
            ChopAtDistance(node, total <= 0 ? 0 : node.Length * time / total);
        }

        private static void CropAlong(BeamNode node, double before, double limit,
            Func<BeamNode, double> measure, Action<BeamNode, double> chop)
        {
            foreach (var child in node.ChildNodes.ToList())
            {
                var after = before + measure(child);
                if (after >= limit)
                    chop(child, limit - before);
                else
                    CropAlong(child, after, limit, measure, chop);
            }
        }

        /// <summary>
        /// Each branch is chopped where it first gets <paramref name="depth"/> below
        /// <paramref name="topY"/> (the drawing's y points up).
        /// </summary>
        private static void CropAtDepth(BeamNode node, double topY, double depth)
        {
            foreach (var child in node.ChildNodes.ToList())
            {
                var start = topY - child.StartPoint.Y;
                var end = topY - child.Point.Y;
                if (start < depth && end >= depth)
                    ChopAtDistance(child, (depth - start) / (end - start) * child.Length);
                else
                    CropAtDepth(child, topY, depth);
            }
        }

        /// <summary>
        /// The signal is the product of the reflection and transmission factors met on the way;
        /// a segment whose signal is below <paramref name="minSignal"/> is dropped with what follows.
        /// </summary>
        private static void CropAtSignal(BeamNode node, double signal, double minSignal)
        {
            foreach (var child in node.ChildNodes.ToList())
            {
                var childSignal = node.Parent == null ? signal : signal * TransmissionFactor(node, child);
                if (double.IsNaN(childSignal) || childSignal < minSignal)
                {
                    RemoveChild(node, child);
                    continue;
                }
                CropAtSignal(child, childSignal, minSignal);
            }
        }

        /// <summary>
        /// The amplitude factor for the beam arriving at <paramref name="node"/> and leaving as
        /// <paramref name="child"/>.
        /// </summary>
        private static double TransmissionFactor(BeamNode node, BeamNode child)
        {
            var m1 = node.Geometry?.Material?.RayTraceMaterial;
            var m2 = child.Geometry?.Material?.RayTraceMaterial ?? node.Reflector?.Material?.RayTraceMaterial;
            var desc = child.GetBeamNodeDescriptor();
            if (m1 == null || m2 == null || desc == null) return double.NaN;
            var coeff = TRCalculator.Calculate(node.SoundMode == SoundModes.Compression, 90 - node.AngleIntersect, m1, m2).Item2;
            if (desc.ReflectRefract == ReflectRefract.Reflect)
                return Math.Abs(desc.SoundMode == SoundModes.Compression ? coeff.ReflectCompress : coeff.ReflectShear);
            return Math.Abs(desc.SoundMode == SoundModes.Compression ? coeff.TransmitCompress : coeff.TransmitShear);
        }

        private static void RemoveChild(BeamNode node, BeamNode child)
        {
            child.ClearChildren();
            if (node.ReflectCompressNode == child) node.ReflectCompressNode = null;
            if (node.ReflectShearNode == child) node.ReflectShearNode = null;
            if (node.RefractCompressNode == child) node.RefractCompressNode = null;
            if (node.RefractShearNode == child) node.RefractShearNode = null;
        }

        #endregion

        #region Colours and markers

        /// <summary>
        /// The colour a segment is drawn in: the caller's choice if set, else the colour list by
        /// segment depth (first segment, second ...), else the tree's line colour.
        /// </summary>
        public Color GetNodeDrawColor(BeamPathDescriptor desc)
        {
            if (CustomBeamColors != null) return CustomBeamColors(desc);
            if (_colorList != null && _colorList.Length > 0)
                return _colorList[Math.Max(0, desc.Count - 1) % _colorList.Length];
            return LineStyle.Color;
        }

        public void EnableColorList(Color[] colors)
        {
            _colorList = colors;
        }

        /// <summary>
        /// Draws the beam faintly, as a ghost of where it was.
        /// </summary>
        public void EnableGhosting()
        {
            _ghosted = true;
        }

        public void EnableGateMarkers(IEnumerable<Gate2D> gates, Color color)
        {
            foreach (var gate in gates)
                Gates[gate] = color;
        }

        public void EnableFocusMarkers(IEnumerable<Gate2D> focusPoints, Color color)
        {
            FocusPoints.AddRange(focusPoints);
            FocusColor = color;
        }

        public void EnableNearFieldMarkers(IEnumerable<Gate2D> nearFieldPoints, Color color)
        {
            NearFieldPoints.AddRange(nearFieldPoints);
            NearFieldColor = color;
        }

        /// <summary>
        /// Adds a Snell's law chart where the beamset path refracts into the piece: the normal to
        /// the boundary there and the incident and refracted angles (degrees from the normal).
        /// </summary>
        public void AddSnellsChartToLayer(esgLayer layer, VelocityModes velocityMode, Color lineColor, Color textColor)
        {
            var path = GetBeamNodePathFromBeamset(velocityMode);
            if (path.Count < 3 || path[1].IntersectRefLine == null) return;
            var hit = path[1];
            var next = path[2];
            if (next.GetBeamNodeDescriptor()?.ReflectRefract != ReflectRefract.Refract) return;

            var surfaceAngle = hit.IntersectRefLine.Angle;
            var size = Math.Max(5, Math.Min(hit.Length, next.Length) / 2);
            var pen = new Pen(lineColor) { DashStyle = DashStyle.Dash };
            layer.Add(new esgLine(pen, hit.Point.Project(size, surfaceAngle + 90), hit.Point.Project(-size, surfaceAngle + 90)));

            var incident = AngleWithNormal(hit.IntersectRefLine, new esgLine(hit.StartPoint, hit.Point));
            var refracted = AngleWithNormal(hit.IntersectRefLine, new esgLine(next.StartPoint, next.Point));
            layer.Add(new esgText(hit.StartPoint.Project(size / 4, hit.Point.Angle(hit.StartPoint)), $"{incident:0.0}°", textColor));
            layer.Add(new esgText(hit.Point.Project(size / 2, next.StartPoint.Angle(next.Point)), $"{refracted:0.0}°", textColor));
        }

        /// <summary>
        /// The angle (degrees, 0 to 90) between a beam segment and the normal of a boundary.
        /// </summary>
        private static double AngleWithNormal(esgLine boundary, esgLine beam)
        {
            var angle = boundary.RelativeAngle(beam);
            if (angle >= 180) angle -= 180;
            angle = Math.Abs(angle);
            if (angle > 90) angle = 180 - angle;
            return 90 - angle;
        }

        #endregion

        #region Drawing

        private bool IsDrawn(BeamNode node) =>
            !(IgnoreFirstBeam && node.Parent == RootNode)
            && (CustomBeamVisibility == null || CustomBeamVisibility(node.GetBeamPathDescriptor()));

        private Pen PenFor(BeamNode node, BeamPathDescriptor desc)
        {
            var style = node.SoundMode == SoundModes.Compression && node.Parent != RootNode ? LineStyle2 : LineStyle;
            var pen = (Pen)style.Clone();
            var alpha = (int)(255 * Math.Max(0, Math.Min(1, MaxAmplitude)) * (_ghosted ? 0.3 : 1));
            pen.Color = Color.FromArgb(alpha, GetNodeDrawColor(desc));
            return pen;
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            foreach (var node in AllNodes().Where(IsDrawn))
                using (var pen = PenFor(node, node.GetBeamPathDescriptor()))
                    dc.DrawLine(pen, Surface.TransWorldToView(node.StartPoint), Surface.TransWorldToView(node.Point));

            foreach (var kv in Gates)
                using (var pen = new Pen(kv.Value, 3))
                    DrawGate(Surface, dc, kv.Key, pen);

            using (var pen = new Pen(NearFieldColor, 3) { DashStyle = DashStyle.Dash })
                foreach (var nf in NearFieldPoints)
                    DrawGate(Surface, dc, nf, pen);

            using (var pen = new Pen(FocusColor, 2))
                foreach (var fp in FocusPoints)
                {
                    var p = Surface.TransWorldToView(GatePoints(fp).Last());
                    dc.DrawLine(pen, p.X - 4, p.Y - 4, p.X + 4, p.Y + 4);
                    dc.DrawLine(pen, p.X - 4, p.Y + 4, p.X + 4, p.Y - 4);
                }

            if (ShowTOFLabel)
                using (var brush = new SolidBrush(LineStyle.Color))
                using (var font = new Font(FontFamily.GenericSansSerif, 8))
                    foreach (var leaf in AllNodes().Where(nd => !nd.ChildNodes.Any() && !nd.IsInfinite && IsDrawn(nd)))
                    {
                        var tof = leaf.ParentChainInclusive.Where(nd => nd != RootNode).Sum(TravelTime);
                        dc.DrawString($"{tof:0.00} µs", font, brush, Surface.TransWorldToView(leaf.Point));
                    }
        }

        /// <summary>
        /// The drawn points of a gate: its start, the nodes it passes and its end.
        /// </summary>
        private static IEnumerable<esgPoint> GatePoints(Gate2D gate)
        {
            var start = gate.StartPointEndNode;
            if (start != null)
                yield return start.PointAtLength(gate.StartPointLengthFromStart);
            if (start != null && start != gate.EndPointEndNode)
            {
                yield return start.Point;
                foreach (var nd in gate.IntermediateNodes)
                    yield return nd.Point;
            }
            yield return gate.EndPointEndNode.PointAtLength(gate.EndPointLengthFromStart);
        }

        private static void DrawGate(RenderSurface Surface, Graphics dc, Gate2D gate, Pen pen)
        {
            var points = GatePoints(gate).Select(p => Surface.TransWorldToView(p)).ToArray();
            if (points.Length > 1)
                dc.DrawLines(pen, points);
        }

        /// <summary>
        /// The source and every boundary hit; the long ends of beams that leave the scene are left
        /// out so they do not stretch the drawing.
        /// </summary>
        public override esgPoint[] BoundingPoints() =>
            AllNodes(true).Where(nd => !nd.IsInfinite).Select(nd => nd.Point).ToArray();

        #endregion
    }
}
