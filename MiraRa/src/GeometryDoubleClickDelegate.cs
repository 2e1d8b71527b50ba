/*
 * Handler signature that receives the graphic which was double-clicked.
 */
namespace MiraRa
{
    public delegate void GeometryDoubleClickDelegate(esgGraphic Geometry);
}
