/*
 * Holds private settings for a compound beamset: an element number range, a refracted angle range
 * and an angle step.
 */
using MathUtils;
namespace ZennoRia.PublicAPI
{
    class CompoundSBeamsetConfig
    {
        int StartElementNumber;
        int EndElementNumber;
        Angle RefractedAngleMin;
        Angle RefractedAngleMax;
        Angle angleStep;
        public CompoundSBeamsetConfig()
        {
        }
    }
}
