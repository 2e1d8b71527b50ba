/*
 * Callback signature carrying whether a distance is constrained and its constraining value.
 */
namespace MiraRa
{
    public delegate void DistanceConstraintChangedDelegate(object sender, bool constrained, double constrainTo);
}
