/*
 * Callback signature carrying whether an angle is constrained and its constraining value.
 */
namespace MiraRa
{
    public delegate void AngleConstraintChangedDelegate(object sender, bool constrained, double constrainTo);
}
