/*
 * Has the same arguments as GeometriesChangedArgs, plus the affected graphics as an enumerable.
 */
using System.Collections.Generic;

namespace MiraRa
{
    public delegate void GeometriesChanged2Args(object sender, string Caption, bool GeometryChanged, IEnumerable<esgGraphic> Graphics);
}
