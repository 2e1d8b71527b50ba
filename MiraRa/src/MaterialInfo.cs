/*
 * Holds a material name, two velocities and a density, with defaults named Steel.
 */
using MathUtils;
using MiraRa;

namespace MiraRa
{
    public class MaterialInfo
    {
        public string MaterialName = "Steel";
        public float VelocityLong = (float)5.89;
        public float VelocityShear = (float)3.24;
        public float Density = (float)7.8;
    }
}
