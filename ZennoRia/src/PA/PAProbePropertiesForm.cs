/*
 * Adds a shared set of bottom-face shape strings to the probe properties form.
 */
using System.Collections.Generic;
using ZennoRia.UTObjects.Base;

namespace ZennoRia.PA
{
    public partial class PAProbePropertiesForm : ProbePropertiesForm
    {
        /// <summary>
        /// Public, static and mutable, so any change is seen by every form instance.
        /// </summary>
        public static HashSet<string> BottomFaceShapes = new HashSet<string>() { "", "AOD", "COD" };
    }
}
