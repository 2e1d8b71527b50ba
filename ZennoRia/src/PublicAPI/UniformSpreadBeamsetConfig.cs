/*
 * Defines a uniform spread beamset configuration with no fields and an empty constructor.
 */
namespace ZennoRia.PublicAPI
{
    class UniformSpreadBeamsetConfig
    {
        public UniformSpreadBeamsetConfig()
        {
        }
    }
}
