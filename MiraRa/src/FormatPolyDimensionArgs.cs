/*
 * Callback that returns display text for a length, given shear and longitudinal velocities.
 */
namespace MiraRa
{
    public delegate string FormatPolyDimensionArgs(object sender, double Length, float VelocityShear, float VelocityLong);
}
