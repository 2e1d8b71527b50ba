using System.Linq;
using MiraRa;
using MiraRa._3D.RayTracing;
using Xunit;

namespace ZennoRia.Tests
{
    public class BeamTreeTests
    {
        // Focal laws trace a beam back from the end of a path and read the path backwards in that
        // tree: the way back passes the same bounces in reverse whatever its first segment is
        // labelled; a path the back tree never traced (a mode conversion) gives nothing.
        [Fact]
        public void ReturnBeamFollowsThePathBackwards()
        {
            var plate = new esgPolygon(new esgPoint(0, 0), new esgPoint(100, 0), new esgPoint(100, -10), new esgPoint(0, -10), new esgPoint(0, 0))
                { Reflective = true, VelocityShear = 3.2f, VelocityLong = 5.9f };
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

            withoutProbe[1].SoundMode = SoundModes.Compression;
            Assert.Empty(back.GetBeamNodePath(withoutProbe, isReverse: true, incrementing: false, guarenteeNodeChain: true));
        }
    }
}
