/*
 * Holds a private beam count and a minimum and maximum refracted angle for a sectorial beamset.
 */
namespace ZennoRia.PublicAPI
{
    class SectorialBeamsetConfig
    {
        int NumBeams;
        MathUtils.Angle RefractedAngleMin;
        MathUtils.Angle RefractedAngleMax;

        public SectorialBeamsetConfig()
        {
        }
    }
}
