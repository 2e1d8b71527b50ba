using System;

namespace MiraRa
{
    /// <summary>
    /// Right-triangle helpers. Sides a, b, c lie opposite the angles A, B, C, with the right angle
    /// at A, so a is the hypotenuse.
    /// </summary>
    public static class esgTrig
    {
        /// <summary>
        /// The hypotenuse a from the angle B (degrees) and its adjacent side c: a = c / cos(B).
        /// </summary>
        public static double Length_a_Bc_deg(double B, double c)
        {
            return c / Math.Cos(B * Math.PI / 180.0);
        }
    }
}
