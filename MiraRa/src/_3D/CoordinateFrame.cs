using devDept.Geometry;
using MathUtils;

namespace MiraRa._3D
{
    /// <summary>
    /// A right-handed orthonormal frame placed in the world: an origin and three axes. It is made
    /// from an X axis and a second vector that fixes the XY plane; Z is X × Y, and Y is made square
    /// to X. A probe frame has X pointing forward and Z up, so depth is along -Z.
    /// </summary>
    public class CoordinateFrame
    {
        public Point3D Origin { get; }
        public Vector3D AxisX { get; }
        public Vector3D AxisY { get; }
        public Vector3D AxisZ { get; }

        public CoordinateFrame(Point3D origin, Vector3D axisX, Vector3D axisY)
        {
            Origin = (Point3D)origin.Clone();
            AxisX = axisX.Normalized();
            AxisZ = Vector3D.Cross(AxisX, axisY).Normalized();
            AxisY = Vector3D.Cross(AxisZ, AxisX).Normalized();
        }

        /// <summary>
        /// The world frame: origin at 0,0,0 and the world axes.
        /// </summary>
        public static CoordinateFrame OriginFrame() => new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisY);

        /// <summary>
        /// Same as <see cref="OriginFrame"/>.
        /// </summary>
        public static CoordinateFrame Global() => OriginFrame();

        /// <summary>
        /// A frame at the world origin whose XY plane is the world XZ plane (the side view the 2-D
        /// drawing shows): X is world X and Y is world Z.
        /// </summary>
        public static CoordinateFrame XZFrame() => new CoordinateFrame(Point3D.Origin, Vector3D.AxisX, Vector3D.AxisZ);

        /// <summary>
        /// The frame moved by a transformation; the axes keep their length of one.
        /// </summary>
        public CoordinateFrame Transformed(Transformation transformation)
        {
            var origin = Origin.Transformed(transformation);
            var x = (Origin + AxisX).Transformed(transformation) - origin;
            var y = (Origin + AxisY).Transformed(transformation) - origin;
            return new CoordinateFrame(origin, x, y);
        }

        /// <summary>
        /// Maps coordinates given in this frame to world coordinates: local (1,0,0) lands on
        /// Origin + AxisX.
        /// </summary>
        public Transformation AlignFromOrigin()
        {
            // Row-vector layout, as Transformation2D.ToTransformation3D writes it.
            return new Transformation(new double[]
            {
                AxisX.X, AxisX.Y, AxisX.Z, 0,
                AxisY.X, AxisY.Y, AxisY.Z, 0,
                AxisZ.X, AxisZ.Y, AxisZ.Z, 0,
                Origin.X, Origin.Y, Origin.Z, 1
            }, false);
        }

        /// <summary>
        /// Maps world coordinates to coordinates in this frame: Origin becomes 0,0,0 and AxisX the
        /// X axis. The inverse of <see cref="AlignFromOrigin"/>.
        /// </summary>
        public Transformation AlignToOrigin()
        {
            var o = Origin.ToVector();
            return new Transformation(new double[]
            {
                AxisX.X, AxisY.X, AxisZ.X, 0,
                AxisX.Y, AxisY.Y, AxisZ.Y, 0,
                AxisX.Z, AxisY.Z, AxisZ.Z, 0,
                -Vector3D.Dot(o, AxisX), -Vector3D.Dot(o, AxisY), -Vector3D.Dot(o, AxisZ), 1
            }, false);
        }

        /// <summary>
        /// Moves what sits in frame <paramref name="from"/> to the same place in frame
        /// <paramref name="to"/>.
        /// </summary>
        public static Transformation Align(CoordinateFrame from, CoordinateFrame to) => to.AlignFromOrigin() * from.AlignToOrigin();

        public override string ToString() => $"Origin {Origin} X {AxisX} Y {AxisY} Z {AxisZ}";
    }
}
