using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MiraRa._3D.RayTracing;
using NDTLib;
using NDTLib.TransmissionReflectionCoefficients;

namespace MiraRa._3D
{
    /// <summary>
    /// The tree RayTracer3D builds for one beam: the root sits at the source with a zero-length
    /// path, its child is the first segment, and below that each hit branches into the reflected
    /// and refracted compression and shear segments that were traced. It answers the node paths
    /// the beamsets read, crops itself, and gives its 2-D view for the drawing.
    /// </summary>
    public class BeamTree3D
    {
        public UTBeam3DBase Beam;

        public BeamNode3D RootNode;

        /// <summary>
        /// Every node, the root first, depth first.
        /// </summary>
        public IEnumerable<BeamNode3D> AllNodes => RootNode == null
            ? Enumerable.Empty<BeamNode3D>()
            : new[] { RootNode }.Concat(RootNode.AllChildren);

        public IEnumerable<BeamNode3D> AllNodesButRoot => AllNodes.Skip(1);

        /// <summary>
        /// The nodes <paramref name="depth"/> segments below the root (1 gives the first segment).
        /// </summary>
        public IEnumerable<BeamNode3D> NodesAtDepth(int depth) => AllNodes.Where(nd => nd.Depth == depth);

        #region Node paths

        /// <summary>
        /// Follows the descriptor down from the root. The path holds the root and every node found;
        /// it stops where the tree has no such child. With <paramref name="matchCount"/> a path
        /// that does not follow the whole descriptor comes back empty.
        /// </summary>
        public BeamNodePath3D GetBeamNodePath(BeamPathDescriptor desc, bool matchCount = false)
        {
            var path = new BeamNodePath3D(this);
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
        /// whose nodes this tree's nodes retrace; the first segment is this tree's first segment.
        /// With <paramref name="isReverse"/> this tree was traced from the end of that path back
        /// towards its start, and the result runs from the path's last node back to its first: at
        /// each node the beam does what the path did there (see
        /// <see cref="BeamNode3D.CalcBackwardsBeamNodeDescriptorForParent"/>). With
        /// <paramref name="matchCount"/> a path that cannot be followed to its end comes back empty.
        /// </summary>
        public BeamNodePath3D GetBeamNodePath(BeamNodePath3D path, bool isReverse = false, bool matchCount = false)
        {
            var steps = new List<BeamNodeDescriptor>();
            if (!isReverse)
                for (int i = 2; i < path.Count; i++)
                    steps.Add(path[i].GetBeamNodeDescriptor());
            else
                for (int j = path.Count - 1; j >= 2; j--)
                    steps.Add(BeamNode3D.CalcBackwardsBeamNodeDescriptorForParent(path[j - 1], path[j]));

            var result = new BeamNodePath3D(this);
            var node = RootNode?.ChildNodes.FirstOrDefault();
            if (node != null && path.Count > 1)
            {
                result.Add(RootNode);
                result.Add(node);
                foreach (var step in steps)
                {
                    node = node.GetChild(step);
                    if (node == null) break;
                    result.Add(node);
                }
            }
            if (matchCount && result.Count != steps.Count + 2)
                result.Clear();
            return result;
        }

        /// <summary>
        /// The path a beamset of this velocity mode follows: the first segment, then at each node the
        /// child in the beamset's mode, the reflected one before the refracted one: the beam skips
        /// between the walls of the piece, and crosses a boundary (the wedge into the piece) only
        /// where it is not reflected.
        /// </summary>
        public BeamNodePath3D GetBeamNodePathFromBeamset(VelocityModes velocityMode)
        {
            var path = new BeamNodePath3D(this);
            var node = RootNode;
            while (node != null)
            {
                path.Add(node);
                // The first segment (in the probe or wedge) is taken whatever its mode.
                node = node == RootNode ? node.ChildNodes.FirstOrDefault() : NextOnBeamsetPath(node, velocityMode);
            }
            return path;
        }

        /// <summary>
        /// The path of a tree traced to hold one path: the first child at every node.
        /// </summary>
        public BeamNodePath3D GetBeamNodePathFromTreeWithSinglePath()
        {
            var path = new BeamNodePath3D(this);
            for (var node = RootNode; node != null; node = node.ChildNodes.FirstOrDefault())
                path.Add(node);
            return path;
        }

        internal static bool ModeFits(VelocityModes velocityMode, SoundModes soundMode)
        {
            if (velocityMode == VelocityModes.Shear) return soundMode == SoundModes.Shear;
            if (velocityMode == VelocityModes.Compression) return soundMode == SoundModes.Compression;
            return true;
        }

        private static BeamNode3D NextOnBeamsetPath(BeamNode3D node, VelocityModes velocityMode)
        {
            var fitting = node.ChildNodes.Where(c => ModeFits(velocityMode, c.Incoming.SoundMode)).ToList();
            return fitting.FirstOrDefault(c => c.GetBeamNodeDescriptor()?.ReflectRefract == ReflectRefract.Reflect)
                   ?? fitting.FirstOrDefault();
        }

        #endregion

        #region Cropping

        /// <summary>
        /// Cuts the beam short as <paramref name="cropType"/> says: after cropValue skips (legs in
        /// the piece, each a half skip, counted after the wedge segment when there is one), after a
        /// path length (mm) or a time of flight (µs) from the source or from where the beam leaves
        /// the wedge, at a depth (mm) below that point, or where the signal has dropped below
        /// cropValue percent.
        /// </summary>
        public void CropBeam(IBeamTreeProviderContext context, BeamCropTypes cropType, float cropValue)
        {
            if (RootNode == null) return;
            switch (cropType)
            {
                case BeamCropTypes.Skips:
                    var keepDepth = (int)cropValue + (WedgeExitNode == RootNode ? 0 : 1);
                    foreach (var node in NodesAtDepth(keepDepth).ToList())
                        node.ClearChildren();
                    break;
                case BeamCropTypes.Distance:
                    CropAlong(RootNode, 0, cropValue, nd => nd.Incoming.TravelLength, (nd, left) => nd.ChopAtDistance(left));
                    break;
                case BeamCropTypes.Time:
                    CropAlong(RootNode, 0, cropValue, nd => nd.Incoming.TravelTime_us, ChopAtTime);
                    break;
                case BeamCropTypes.DistanceFromWedge:
                    CropAlong(WedgeExitNode, 0, cropValue, nd => nd.Incoming.TravelLength, (nd, left) => nd.ChopAtDistance(left));
                    break;
                case BeamCropTypes.TimeFromWedge:
                    CropAlong(WedgeExitNode, 0, cropValue, nd => nd.Incoming.TravelTime_us, ChopAtTime);
                    break;
                case BeamCropTypes.DepthDistanceFromWedge:
                    CropAtDepth(WedgeExitNode, WedgeExitNode.Point.Z, cropValue);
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
        public BeamNode3D WedgeExitNode
        {
            get
            {
                var first = RootNode.ChildNodes.FirstOrDefault();
                if (first != null && first.ChildNodes.Any(c => c.GetBeamNodeDescriptor()?.ReflectRefract == ReflectRefract.Refract))
                    return first;
                return RootNode;
            }
        }

        private static void ChopAtTime(BeamNode3D node, double time_us)
        {
            var path = node.Incoming.TravelPath;
            node.ChopAtDistance(path.Distanceatt(path.tAtTime(time_us)));
        }

        /// <summary>
        /// Each branch below <paramref name="node"/> is chopped where the summed measure reaches the limit.
        /// </summary>
        private static void CropAlong(BeamNode3D node, double before, double limit,
            Func<BeamNode3D, double> measure, Action<BeamNode3D, double> chop)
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
        /// <paramref name="topZ"/> (world Z points up).
        /// </summary>
        private static void CropAtDepth(BeamNode3D node, double topZ, double depth)
        {
            foreach (var child in node.ChildNodes.ToList())
            {
                var start = topZ - child.Incoming.StartRay.Point.Z;
                var end = topZ - child.Point.Z;
                if (start < depth && end >= depth)
                    child.ChopAtDistance((depth - start) / (end - start) * child.Incoming.TravelLength);
                else
                    CropAtDepth(child, topZ, depth);
            }
        }

        /// <summary>
        /// The signal is the product of the reflection and transmission factors met on the way;
        /// a segment whose signal is below <paramref name="minSignal"/> is dropped with what follows.
        /// </summary>
        private static void CropAtSignal(BeamNode3D node, double signal, double minSignal)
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
        private static double TransmissionFactor(BeamNode3D node, BeamNode3D child)
        {
            var m1 = node.Incoming.TravelGeometry?.GetMaterial(node.Point)?.RayTraceMaterial;
            var m2 = child.Incoming.TravelGeometry?.GetMaterial(node.Point)?.RayTraceMaterial;
            var desc = child.GetBeamNodeDescriptor();
            if (m1 == null || m2 == null || desc == null) return double.NaN;
            if (desc.ReflectRefract == ReflectRefract.Reflect)
                m2 = node.Incoming.IntersectGeometry?.GetMaterial(node.Point)?.RayTraceMaterial ?? m1;
            var coeff = TRCalculator.Calculate(node.Incoming.SoundMode == SoundModes.Compression,
                node.Incoming.EndAlphaAngle.Degrees, m1, m2).Item2;
            if (desc.ReflectRefract == ReflectRefract.Reflect)
                return Math.Abs(desc.SoundMode == SoundModes.Compression ? coeff.ReflectCompress : coeff.ReflectShear);
            return Math.Abs(desc.SoundMode == SoundModes.Compression ? coeff.TransmitCompress : coeff.TransmitShear);
        }

        private static void RemoveChild(BeamNode3D node, BeamNode3D child)
        {
            child.ClearChildren();
            if (node.ReflectCompress == child) node.ReflectCompress = null;
            if (node.ReflectShear == child) node.ReflectShear = null;
            if (node.RefractCompress == child) node.RefractCompress = null;
            if (node.RefractShear == child) node.RefractShear = null;
        }

        #endregion

        #region 2-D view

        /// <summary>
        /// What a 2-D tree made from a 3-D one keeps: the 3-D tree, the projection used, and which
        /// 2-D node each 3-D node became.
        /// </summary>
        public class BeamTree2DBuilderResult
        {
            public BeamTree3D SourceTree { get; }
            public BeamTree2DBuilder Builder { get; }
            public Dictionary<BeamNode3D, BeamNode> SourceMappings { get; } = new Dictionary<BeamNode3D, BeamNode>();

            public BeamTree2DBuilderResult(BeamTree3D sourceTree, BeamTree2DBuilder builder)
            {
                SourceTree = sourceTree;
                Builder = builder;
            }
        }

        /// <summary>
        /// Takes 3-D points into the plane of a 2-D tree.
        /// </summary>
        public class BeamTree2DBuilder
        {
            public Project2D Project { get; }

            public BeamTree2DBuilder(Project2D project)
            {
                Project = project;
            }

            public esgPoint GetPoint2D(Point3D point) => Project.getesgPoint(point);
        }

        /// <summary>
        /// The tree seen in the XY plane of <paramref name="frame"/> (2-D x along the frame's X,
        /// 2-D y along its Y); the 2-D tree's ExtrudeZ is how far the source lies off that plane,
        /// along -Z of the frame (world Y for the XZ plane, as ToPoint3DXZ places it).
        /// </summary>
        public BeamTree GetBeamTree2D(CoordinateFrame frame)
        {
            var drawingFrame = new CoordinateFrame(frame.Origin, frame.AxisX, new Vector3D(-frame.AxisZ.X, -frame.AxisZ.Y, -frame.AxisZ.Z));
            return BuildBeamTree2D(Project2D.GetProject2D(drawingFrame), drawingFrame, nd => nd.ChildNodes);
        }

        /// <summary>
        /// The tree unrolled about an axis, as a revolved piece is drawn: see
        /// <see cref="Project2D.GetRotationProject2D"/>.
        /// </summary>
        public BeamTree GetBeamTree2D(Point3D center, Vector3D axis)
        {
            var frame = CoordinateFrame.OriginFrame();
            return BuildBeamTree2D(Project2D.GetRotationProject2D(frame, center, axis), frame, nd => nd.ChildNodes);
        }

        /// <summary>
        /// The 2-D view, in the XZ plane of <paramref name="frame"/>, of the ray as it goes on from
        /// each hit in its own wave mode: one child per node (the reflected before the refracted),
        /// so every incidence gives one ray.
        /// </summary>
        public BeamTree ToSingleIncidenceBeamTree(CoordinateFrame frame) =>
            BuildBeamTree2D(Project2D.GetProject2D(frame), frame, nd =>
            {
                var next = nd == RootNode
                    ? nd.ChildNodes.FirstOrDefault()
                    : NextOnBeamsetPath(nd, nd.Incoming.SoundMode == SoundModes.Compression ? VelocityModes.Compression : VelocityModes.Shear);
                return next == null ? Enumerable.Empty<BeamNode3D>() : new[] { next };
            });

        private BeamTree BuildBeamTree2D(Project2D project, CoordinateFrame frame, Func<BeamNode3D, IEnumerable<BeamNode3D>> children)
        {
            var builder = new BeamTree2DBuilder(project);
            var result = new BeamTree2DBuilderResult(this, builder);
            var rootPoint = builder.GetPoint2D(RootNode.Point);
            var tree = new BeamTree(rootPoint)
            {
                sourceBeamTree3dBuilderResult = result,
                CorrectionUsed = Beam?.Correction,
                ExtrudeZ = Vector3D.Dot(new Vector3D(frame.Origin, RootNode.Point), frame.AxisY),
            };
            tree.RootNode.Velocity = (float)(RootNode.ChildNodes.FirstOrDefault()?.Incoming.StartVelocity ?? 0);
            result.SourceMappings[RootNode] = tree.RootNode;
            AddChildren2D(RootNode, tree.RootNode, builder, result, children);
            return tree;
        }

        private static void AddChildren2D(BeamNode3D node3D, BeamNode node2D, BeamTree2DBuilder builder,
            BeamTree2DBuilderResult result, Func<BeamNode3D, IEnumerable<BeamNode3D>> children)
        {
            foreach (var child3D in children(node3D))
            {
                var desc = child3D.GetBeamNodeDescriptor();
                var incoming = child3D.Incoming;
                var start = node2D.Point;
                var end = builder.GetPoint2D(child3D.Point);
                var child2D = new BeamNode(node2D, desc, end)
                {
                    StartPoint = start,
                    StartIntersectRefLine = node2D.IntersectRefLine,
                    Length = start.Distance(end),
                    Velocity = (float)incoming.StartVelocity,
                    SoundMode = incoming.SoundMode,
                    IsInfinite = incoming.IsInfiniteRay,
                    Geometry = incoming.TravelGeometry?.UnderlyingEsg,
                    Reflector = incoming.IntersectGeometry?.UnderlyingEsg,
                    IncomingBeamIsStraightLine = true,
                    IncomingBeamStartVelocity = incoming.StartVelocity,
                    IncomingBeamEndVelocity = incoming.EndVelocity,
                    IncomingBeamTravelTime = incoming.TravelTime_us,
                    IncomingBeamStartWorldAngle = start.Angle(end),
                    IncomingBeamEndWorldAngle = start.Angle(end),
                };
                if (!incoming.IsInfiniteRay && incoming.IntersectGeometry != null)
                {
                    // The boundary is drawn through the hit, square to the projected normal.
                    var normalEnd = builder.GetPoint2D(incoming.Point + incoming.EndNormal);
                    var surfaceAngle = end.Angle(normalEnd) + 90;
                    child2D.IntersectRefLine = new esgLine(end.Project(10, surfaceAngle), end.Project(-10, surfaceAngle));
                    child2D.AngleIntersect = 90 - incoming.EndAlphaAngle.Degrees;
                }
                SetChild2D(node2D, desc, child2D);
                result.SourceMappings[child3D] = child2D;
                AddChildren2D(child3D, child2D, builder, result, children);
            }
        }

        private static void SetChild2D(BeamNode node, BeamNodeDescriptor desc, BeamNode child)
        {
            if (desc.SoundMode == SoundModes.Compression)
            {
                if (desc.ReflectRefract == ReflectRefract.Reflect) node.ReflectCompressNode = child;
                else node.RefractCompressNode = child;
            }
            else
            {
                if (desc.ReflectRefract == ReflectRefract.Reflect) node.ReflectShearNode = child;
                else node.RefractShearNode = child;
            }
        }

        #endregion
    }
}
