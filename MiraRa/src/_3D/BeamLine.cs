using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MiraRa._3D
{
    /// <summary>
    /// One beam segment in the 3-D view: a line entity of its own type, so the viewport can tell
    /// beam lines from the piece's geometry.
    /// </summary>
    public class BeamLine : Line
    {
        public BeamLine(Point3D start, Point3D end) : base(start, end)
        {
        }

        public BeamLine(double x1, double y1, double z1, double x2, double y2, double z2) : base(x1, y1, z1, x2, y2, z2)
        {
        }
    }
}
