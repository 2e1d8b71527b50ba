using System;
using devDept.Geometry;
using MathUtils;

namespace MiraRa._3D
{
    /// <summary>
    /// Takes 3-D points into the 2-D drawing. The drawing shows the XZ plane of a frame: 2-D x is
    /// the frame's X and 2-D y its Z (ToPoint3DXZ goes the other way). A rotation projection
    /// unrolls a revolved piece instead: a point is turned about the axis into the frame's XZ plane,
    /// so 2-D x is the distance along the axis and 2-D y the centre's height plus the radius.
    /// </summary>
    public class Project2D
    {
        private readonly CoordinateFrame _frame;
        private readonly Transformation _toFrame;
        private readonly Point3D _rotationCenter;
        private readonly Vector3D _rotationAxis;

        private Project2D(CoordinateFrame frame, Point3D rotationCenter, Vector3D rotationAxis)
        {
            _frame = frame;
            _toFrame = frame.AlignToOrigin();
            _rotationCenter = rotationCenter;
            _rotationAxis = rotationAxis?.Normalized();
        }

        public static Project2D GetProject2D(CoordinateFrame frame) => new Project2D(frame, null, null);

        /// <summary>
        /// <paramref name="center"/> and <paramref name="axis"/> are given in the frame's coordinates.
        /// </summary>
        public static Project2D GetRotationProject2D(CoordinateFrame frame, Point3D center, Vector3D axis) =>
            new Project2D(frame, center, axis);

        public CoordinateFrame Frame => _frame;

        public bool IsRotation => _rotationAxis != null;

        public esgPoint getesgPoint(Point3D point)
        {
            var local = point.Transformed(_toFrame);
            if (!IsRotation)
                return new esgPoint(local.X, local.Z);

            var fromCenter = new Vector3D(_rotationCenter, local);
            var along = Vector3D.Dot(fromCenter, _rotationAxis);
            var radial = fromCenter - _rotationAxis * along;
            var alongOrigin = Vector3D.Dot(_rotationCenter.ToVector(), _rotationAxis);
            return new esgPoint(alongOrigin + along, _rotationCenter.Z + radial.Length);
        }
    }
}
