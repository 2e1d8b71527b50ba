using System.Collections.Generic;
using MiraRa._3D;

namespace MiraRa.Utilities
{
    /// <summary>
    /// A body that traces its own inside (a wedge with a temperature gradient, say) in place of
    /// the straight segments of esgRayTrace: rays coming in through it, rays starting inside it,
    /// and its velocities.
    /// </summary>
    public interface IRayTraceRefractBlackBox
    {
        /// <summary>
        /// Traces a ray that enters the body from <paramref name="Origin"/> and hangs what leaves it
        /// under <paramref name="currentNode"/>; null when nothing comes out.
        /// </summary>
        BeamNode TraceIncomingRay(esgRayTrace rayTracer, BeamNode Origin, BeamNodeDescriptor desc, BeamNode currentNode,
            double incomingRayAngle, int depth, Stack<esgGraphic> geometryStack,
            double firstSkipOverrideRefractionAngleShear, double firstSkipOverrideRefractionAngleCompression,
            float OriginVelocity, SoundModes WaveMode,
            double parallelAngleCompression = 9999, double parallelAngleShear = 9999, BeamCorrection correction = null);

        /// <summary>
        /// Traces a ray that starts inside the body; false when the body does not handle it (then
        /// the plain trace runs).
        /// </summary>
        bool TraceInternalRay(out BeamNode outNode,
            esgRayTrace rayTracer, BeamNode Origin, BeamNodeDescriptor desc, double incomingRayAngle, int depth,
            Stack<esgGraphic> geometryStack,
            double firstSkipOverrideRefractionAngleShear, double firstSkipOverrideRefractionAngleCompression,
            float OriginVelocity, SoundModes WaveMode,
            double parallelAngleCompression = 9999, double parallelAngleShear = 9999, BeamCorrection correction = null);

        double GetVelocityAtPoint(esgPoint point, SoundModes soundMode);

        /// <summary>
        /// The velocity a ray leaves with when it starts at <paramref name="point"/> at <paramref name="angle"/>.
        /// </summary>
        double GetVelocityAtExitPoint(esgPoint point, double angle, SoundModes soundMode);
    }
}
