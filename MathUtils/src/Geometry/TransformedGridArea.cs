/*
 * Places a pixel grid in another frame by pairing a GridArea with a transformation. Pixel indices
 * go to grid world coordinates and then through Transform2D, and world points come back through
 * the inverse before GridArea.WorldToPixel converts them. The corners, axis rays and bounding box
 * are computed once from the grid's first and last indices. A supplied InverseTransform2D is used
 * as given, so it must match Transform2D.
 */
using MathUtils.Geometry.Primitives;
using System.Linq;

namespace MathUtils.Geometry {
public class TransformedGridArea {
        public int NX { get; }
        public int NY { get; }
        public GridArea GridArea { get; }
        public BoundingBox2D BoundingBox { get; }
        public Transformation2D Transform2D { get; }
        public Transformation2D InverseTransform2D { get; }

        public VRay2D RayX { get; }
        public VRay2D RayY { get; }
        public VPoint2D BottomLeft { get; }
        public VPoint2D BottomRight { get; }
        public VPoint2D TopLeft { get; }
        public VPoint2D TopRight { get; }

        public TransformedGridArea(GridArea GridArea, Transformation2D Transform2D, Transformation2D InverseTransform2D = null) {
            this.GridArea = GridArea;
            this.Transform2D = Transform2D;
            this.InverseTransform2D = InverseTransform2D ?? Transform2D.Inverse();
            BottomLeft = 
                GridArea.PixelToWorld(0,0)
                .Transformed(Transform2D);
            // Last() throws on a grid with no indices, so the grid needs at least one pixel along
            // each axis.
            BottomRight = 
                GridArea.PixelToWorld(GridArea.XIndices.Last(), 0)
                .Transformed(Transform2D);
            TopLeft = 
                GridArea.PixelToWorld(0, GridArea.YIndices.Last())
                .Transformed(Transform2D);
            TopRight = 
                GridArea.PixelToWorld(GridArea.XIndices.Last(), GridArea.YIndices.Last())
                .Transformed(Transform2D);
            // Both rays start at pixel (0,0) and follow the grid's x and y axes, giving those
            // directions after the transformation.
            RayX = 
                new VRay2D(GridArea.PixelToWorld(0,0), VVector2D.XHat)
                .Transformed(Transform2D);
            RayY = 
                new VRay2D(GridArea.PixelToWorld(0,0),VVector2D.YHat)
                .Transformed(Transform2D);
            NX = GridArea.XIndices.Length;
            NY = GridArea.YIndices.Length;
            // The world extent of the grid's box, over which its image is drawn.
            var box = GridArea.BoundingBox;
            // All four box corners are transformed and enclosed again, because a rotation can move
            // the minimum and maximum to other corners.
            BoundingBox = new BoundingBox2D(new[] { box.MinCorner, new VPoint2D(box.X2, box.Y1), new VPoint2D(box.X1, box.Y2), box.MaxCorner }.Select(p => p.Transformed(Transform2D)));
        }

        public VPoint2D PixelToWorld(int ix, int iy) => 
            GridArea.PixelToWorld(ix, iy)
            .Transformed(this.Transform2D);

        public VPoint2I WorldToPixel(VPoint2D p) => 
            GridArea.WorldToPixel(p.Transformed(InverseTransform2D));
}
}
