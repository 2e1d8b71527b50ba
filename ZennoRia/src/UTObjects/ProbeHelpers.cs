/*
 * Converts between a box given in probe-local XZ coordinates and a rectangle in world coordinates,
 * using the probe's coordinate frame. The two methods apply opposite alignments of the same frame.
 * Each reduces the 3D transform to a 2D XZ transform, and each refuses frames whose transform
 * leaves the XZ plane family.
 */
using System;
using MiraRa._3D;
using devDept.Geometry;
using MathUtils;
using MiraRa;
using ZennoRia.UTObjects.Base3D;
using MathUtils.Geometry.Primitives;

namespace ZennoRia.UTObjects
{
    public static class ProbeHelpers
    {

        public static Rectangle2D BoundingBoxToWorldRectangle(CoordinateFrame probeCoordinateFrame, BoundingBox2D boxRelativeToProbe)
        {
            var transformation = probeCoordinateFrame.AlignFromOrigin();
            // The 2D reduction is only valid when the transform stays in the XZ family, so any
            // other frame raises ApplicationException.
            if (!transformation.StaysInPlaneFamilyXZ()) throw new ApplicationException();

            Rectangle2D baseRectangle = new Rectangle2D(boxRelativeToProbe);

            Rectangle2D rectangle = baseRectangle.Transformed(transformation.ToTransformation2DXZ());
            return rectangle;
        }

        /// <summary>
        /// Uses AlignToOrigin, the reverse of the alignment above, to take world coordinates back
        /// into the probe frame.
        /// </summary>
        public static BoundingBox2D WorldRectangleToBoundingBox(CoordinateFrame probeCoordinateFrame, Rectangle2D worldRectangle)
        {
            var transformation = probeCoordinateFrame.AlignToOrigin();
            if (!transformation.StaysInPlaneFamilyXZ()) throw new ApplicationException();

            Rectangle2D rectangle = worldRectangle.Transformed(transformation.ToTransformation2DXZ());
            // The box is rebuilt from the transformed corner points of the rectangle.
            return new BoundingBox2D(rectangle.Points);
        }

  
    }
}
