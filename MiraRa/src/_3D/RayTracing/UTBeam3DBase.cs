using MathUtils;

namespace MiraRa._3D.RayTracing
{
    /// <summary>
    /// What RayTracer3D needs to trace one beam: where it starts and which way it goes, the normal
    /// of the face it leaves, how many skips to follow, its starting wave mode, the correction and
    /// the scene and options to trace in. A null InitialTravelGeometry lets the tracer find the
    /// body the beam starts in.
    /// </summary>
    public class UTBeam3DBase
    {
        public ImmutableRay3D Ray { get; }
        public VVector3D SourceNormal { get; }
        public int Skips { get; }
        public SoundModes SoundMode { get; }
        public BeamCorrection Correction { get; }
        public RayTraceScene3D Scene { get; }
        public RayTraceOptions Options { get; }
        public IRayTraceable InitialTravelGeometry { get; }

        /// <summary>
        /// The angle (degrees) of the beam as launched, from straight down (-Z) towards +X.
        /// </summary>
        public double BeamAngle => System.Math.Atan2(Ray.Direction.X, -Ray.Direction.Z) * 180 / System.Math.PI;

        public UTBeam3DBase(
            ImmutableRay3D Ray,
            VVector3D SourceNormal,
            int Skips,
            SoundModes SoundMode,
            BeamCorrection Correction,
            RayTraceScene3D Scene,
            RayTraceOptions Options,
            IRayTraceable InitialTravelGeometry)
        {
            this.Ray = Ray;
            this.SourceNormal = SourceNormal;
            this.Skips = Skips;
            this.SoundMode = SoundMode;
            this.Correction = Correction;
            this.Scene = Scene;
            this.Options = Options;
            this.InitialTravelGeometry = InitialTravelGeometry;
        }
    }
}
