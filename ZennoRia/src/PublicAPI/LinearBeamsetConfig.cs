/*
 * Holds a private beam count and refracted angle for a linear beamset.
 */
namespace ZennoRia.PublicAPI
{
    class LinearBeamsetConfig
    {
        int NumBeams;
        MathUtils.Angle RefractedAngle;
        public LinearBeamsetConfig()
        {
        }
    }
}
