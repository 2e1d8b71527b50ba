using System.Drawing.Design;

namespace MiraRa
{
    /// <summary>
    /// The property-grid editor named for composite polygons: no drop-down or dialog of its own,
    /// so the polygon's points are edited through their own properties.
    /// </summary>
    public class esgPointEditor : UITypeEditor
    {
    }
}
