using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using MathUtils;
using MiraRa;
using MiraRa._3D;
using MiraRa._3D.RayTracing;
using Xunit;

namespace ZennoRia.Tests
{
    public class BeamTreeTests
    {
        // Beamsets save their hidden tree branches and their FMC transmit/receive paths as path
        // strings; those must read back as the same paths, an unknown or empty text must not
        // parse (so the caller's default applies), and hiding a branch hides what lies below it.
        [Fact]
        public void PathDescriptorPrintsParsesAndComparesPaths()
        {
            var skip = BeamPathDescriptor.RefractShear.Append(BeamNodeDescriptor.ReflectShear);
            Assert.Equal("RefractShear-ReflectShear", skip.ToPathString("-"));
            Assert.Equal(1, BeamPathDescriptor.RefractShear.Count);

            Assert.True(BeamPathDescriptor.TryParse("RefractShear-ReflectShear", out var parsed, "-"));
            Assert.True(parsed.Matches(BeamPathDescriptor.RefractShear_ReflectShear));
            Assert.False(parsed.Matches(BeamPathDescriptor.RefractComp_ReflectComp));
            Assert.Equal(skip, BeamPathDescriptor.FromPathString(skip.ToPathString(","), ","));
            Assert.Equal("RefractComp,RefractShear",
                BeamPathDescriptor.RefractShear.Prepend(BeamNodeDescriptor.RefractComp).ToPathString(","));

            Assert.False(BeamPathDescriptor.TryParse("RefractShear-Bounce", out var bad, "-"));
            Assert.Null(bad);
            Assert.False(BeamPathDescriptor.TryParse("", out bad, "-"));
            Assert.Equal(0, BeamPathDescriptor.FromPathString("", ",").Count);

            Assert.True(BeamPathDescriptor.RefractShear.IsSubPathOf(skip));
            Assert.False(skip.IsSubPathOf(skip));
            Assert.False(BeamPathDescriptor.RefractComp.IsSubPathOf(skip));
        }

        // A shear beam in a 10 mm plate: down at 45° to the back wall, where it reflects as shear
        // (and converts to a compression branch), back up to the top and down again.
        private static (BeamTree3D tree, BeamNode3D first, BeamNode3D bounce, BeamNode3D converted, BeamNode3D last) ShearSkipTree()
        {
            var source = new Point3D(0, 0, 0);
            var root = new BeamNode3D
            {
                Incoming = new RayTraceResult(new Vector3D(0, 0, 1), false, null, null, SoundModes.None,
                    new ConstantTravelPath(source, source, 0), new ImmutableRay3D(source, new Vector3D(0, 0, 1)), null)
            };
            var tree = new BeamTree3D { RootNode = root };
            root.Tree = tree;
            var first = Segment(tree, root, ReflectRefract.Refract, SoundModes.Shear, new Point3D(10, 0, -10), 3.2);
            var bounce = Segment(tree, first, ReflectRefract.Reflect, SoundModes.Shear, new Point3D(20, 0, 0), 3.2);
            var converted = Segment(tree, first, ReflectRefract.Reflect, SoundModes.Compression, new Point3D(16, 0, 0), 5.9);
            var last = Segment(tree, bounce, ReflectRefract.Reflect, SoundModes.Shear, new Point3D(30, 0, -10), 3.2);
            return (tree, first, bounce, converted, last);
        }

        private static BeamNode3D Segment(BeamTree3D tree, BeamNode3D parent, ReflectRefract reflectRefract, SoundModes mode, Point3D end, double velocity)
        {
            var start = parent.Point;
            var parameters = new RayTraceParameters(null, tree, parent, new ImmutableRay3D(start, end), parent.Incoming.EndNormalRay,
                mode, reflectRefract, parent.Depth + 1, null, new List<IRayTraceable>(), velocity, null);
            var node = new BeamNode3D
            {
                Tree = tree,
                Parameters = parameters,
                Incoming = new RayTraceResult(new Vector3D(0, 0, 1), false, null, null, mode,
                    new ConstantTravelPath(start, end, velocity), parent.Incoming.EndNormalRay, null)
            };
            parent.SetChild(node);
            return node;
        }

        // The path a beamset reads follows its own wave mode past the mode-converted branch; a
        // path descriptor finds the branch it names, and one the tree lacks finds nothing when the
        // whole path is asked for. Nodes at depth 2 are both branches of the first bounce, in the
        // order reflect compression, reflect shear, refract compression, refract shear.
        [Fact]
        public void BeamsetPathFollowsItsModeAndDescriptorsFindBranches()
        {
            var (tree, first, bounce, converted, last) = ShearSkipTree();

            var path = tree.GetBeamNodePathFromBeamset(VelocityModes.Shear);
            Assert.Equal(new[] { tree.RootNode, first, bounce, last }, path.ToArray());
            Assert.Equal(3, path.NumSegments);
            Assert.Equal(10 * System.Math.Sqrt(2) * 3 / 3.2, path.CalcTravelTime(), 6);

            Assert.Equal(new[] { converted, bounce }, tree.NodesAtDepth(2).ToArray());
            Assert.Equal("RefractShear,ReflectComp", converted.GetBeamPathDescriptor().ToString());
            Assert.Same(converted, tree.GetBeamNodePath(converted.GetBeamPathDescriptor()).Last());
            var missing = converted.GetBeamPathDescriptor().Append(BeamNodeDescriptor.RefractShear);
            Assert.Same(converted, tree.GetBeamNodePath(missing).Last());
            Assert.Empty(tree.GetBeamNodePath(missing, matchCount: true));
        }

        // Cropping by skips counts legs in the piece (half skips): one full skip keeps the leg
        // down and the leg back up. By distance or time each branch is cut where the sum along
        // the beam reaches the value.
        [Fact]
        public void CropAfterOneSkipAndAtDistanceOrTime()
        {
            var (tree, first, bounce, converted, last) = ShearSkipTree();
            tree.CropBeam(null, BeamCropTypes.Skips, 2);
            Assert.Equal(new[] { first, converted, bounce }, tree.AllNodesButRoot.ToArray());

            (tree, first, bounce, _, _) = ShearSkipTree();
            var leg = 10 * System.Math.Sqrt(2);
            tree.CropBeam(null, BeamCropTypes.Distance, (float)(leg + 5));
            Assert.Empty(bounce.ChildNodes);
            Assert.Equal(5, bounce.Incoming.TravelLength, 3);
            Assert.Equal(10 + 5 / System.Math.Sqrt(2), bounce.Point.X, 3);

            (tree, first, bounce, converted, _) = ShearSkipTree();
            tree.CropBeam(null, BeamCropTypes.Time, (float)(leg / 3.2 + 1));
            Assert.Equal(3.2, bounce.Incoming.TravelLength, 3);
            Assert.Equal(5.9, converted.Incoming.TravelLength, 3);
        }

        // The side view of a 3-D tree: each node lands on its XZ position, keeps its wave mode and
        // path, and the builder maps every 3-D node to its 2-D node.
        [Fact]
        public void TwoDimensionalViewOfA3DTree()
        {
            var (tree, first, bounce, converted, last) = ShearSkipTree();
            var side = tree.GetBeamTree2D(new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisZ));
            var built = (BeamTree3D.BeamTree2DBuilderResult)side.sourceBeamTree3dBuilderResult;

            var bounce2D = built.SourceMappings[bounce];
            Assert.Equal(20, bounce2D.Point.X, 6);
            Assert.Equal(0, bounce2D.Point.Y, 6);
            Assert.Equal(10, built.SourceMappings[first].Point.X, 6);
            Assert.Equal(-10, built.SourceMappings[first].Point.Y, 6);
            Assert.Equal(SoundModes.Compression, built.SourceMappings[converted].SoundMode);
            Assert.Equal(converted.GetBeamPathDescriptor(), built.SourceMappings[converted].GetBeamPathDescriptor());

            var sidePath = side.GetBeamPath(VelocityModes.Shear);
            Assert.Equal(4, sidePath.Points.Count);
            Assert.Equal(30, sidePath.Points[3].X, 6);
            Assert.Equal(-10, sidePath.Points[3].Y, 6);
            Assert.Equal(side.GetBeamNodePathFromBeamset(VelocityModes.Shear).CalcTravelLength(), 3 * 10 * System.Math.Sqrt(2), 6);
        }

        // A shear beam started on the top of a 10 mm steel plate at 45° bounces between the back
        // wall and the top: the beamset path gives the V points, its time is length over the
        // shear velocity, and a crop after one full skip (two legs) keeps the V only.
        [Fact]
        public void BeamTracedThroughAPlateGivesItsPathAndCropsAfterOneSkip()
        {
            var plate = new esgPolygon(new esgPoint(0, 0), new esgPoint(100, 0), new esgPoint(100, -10), new esgPoint(0, -10), new esgPoint(0, 0))
            {
                Reflective = true,
                VelocityShear = 3.2f,
                VelocityLong = 5.9f,
            };
            var tracer = new esgRayTrace();
            var tree = tracer.ProjectRay(new esgPoint(10, 0), -45, 0, 3, RayTraceScene2D.From(new esgGraphic[] { plate }));

            var path = tree.GetBeamPath(VelocityModes.Shear);
            var expected = new[] { (10.0, 0.0), (20.0, -10.0), (30.0, 0.0), (40.0, -10.0) };
            Assert.Equal(expected.Length, path.Points.Count);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Item1, path.Points[i].X, 3);
                Assert.Equal(expected[i].Item2, path.Points[i].Y, 3);
            }
            var nodePath = tree.GetBeamNodePathFromBeamset(VelocityModes.Shear);
            Assert.Equal(3 * 10 * System.Math.Sqrt(2) / 3.2, nodePath.CalcTravelTime(), 3);
            Assert.Equal(SoundModes.Shear, nodePath.GetSegmentSoundMode(1));

            tree.CropBeam(null, BeamCropTypes.Skips, 2);
            var cropped = tree.GetBeamPath(VelocityModes.Shear);
            Assert.Equal(3, cropped.Points.Count);
            Assert.Equal(30, cropped.Points[2].X, 3);
        }

        // A depth gate is set in the probe's frame (X forward, Z up): a gate from 2 to 6 mm deep on
        // a beam going down at 45° opens and closes at those depths along the beam, wherever the
        // probe frame sits in the world.
        [Fact]
        public void DepthGateInTheProbeFrameLandsAtItsDepthsAlongTheBeam()
        {
            var (tree, first, bounce, converted, last) = ShearSkipTree();
            var probeFrame = new CoordinateFrame(new Point3D(0, 0, 0), Vector3D.AxisX, Vector3D.AxisY);
            var gate = Gate3D.GetGatesDepth(probeFrame, tree, tree.RootNode, 2, 4).Single();
            Assert.Same(first, gate.StartPointEndNode);
            Assert.Equal(2, gate.StartRay.Point.X, 6);
            Assert.Equal(-2, gate.StartRay.Point.Z, 6);
            Assert.Equal(-6, gate.EndRay.Point.Z, 6);
            Assert.Equal(4 * System.Math.Sqrt(2), gate.Length(), 6);

            // The same frame moved 1 mm down: the gate starts 1 mm deeper in the world.
            var lowered = probeFrame.Transformed(new Translation(0, 0, -1));
            var deeper = Gate3D.GetGatesDepth(lowered, tree, tree.RootNode, 2, 4).Single();
            Assert.Equal(-3, deeper.StartRay.Point.Z, 6);
            Assert.Equal(-7, deeper.EndRay.Point.Z, 6);
        }

        // Focal laws trace a beam back from the end of a path towards the probe and read the same
        // path backwards in that tree: the way back from the second bounce passes the same
        // bounces in reverse, whatever the back beam's first segment is labelled.
        [Fact]
        public void ReturnBeamFollowsThePathBackwards()
        {
            var plate = new esgPolygon(new esgPoint(0, 0), new esgPoint(100, 0), new esgPoint(100, -10), new esgPoint(0, -10), new esgPoint(0, 0))
            {
                Reflective = true,
                VelocityShear = 3.2f,
                VelocityLong = 5.9f,
            };
            var scene = RayTraceScene2D.From(new esgGraphic[] { plate });
            var forward = new esgRayTrace().ProjectRay(new esgPoint(10, 0), -45, 0, 3, scene).GetBeamNodePathFromBeamset(VelocityModes.Shear);
            var back = new esgRayTrace().ProjectRay(forward.Last().Point, 135, 0, 3, scene, waveMode: SoundModes.Shear);

            var withoutProbe = forward.Clone();
            withoutProbe.RemoveAt(0);
            var backPath = back.GetBeamNodePath(withoutProbe, isReverse: true, incrementing: false, guarenteeNodeChain: true);
            Assert.Equal(3, backPath.Count);
            Assert.Equal(30, backPath[1].Point.X, 3);
            Assert.Equal(0, backPath[1].Point.Y, 3);
            Assert.Equal(20, backPath[2].Point.X, 3);
            Assert.Equal(-10, backPath[2].Point.Y, 3);

            // A path the back tree cannot follow (a mode conversion it never traced) gives nothing.
            withoutProbe[1].SoundMode = SoundModes.Compression;
            Assert.Empty(back.GetBeamNodePath(withoutProbe, isReverse: true, incrementing: false, guarenteeNodeChain: true));
        }
    }
}
