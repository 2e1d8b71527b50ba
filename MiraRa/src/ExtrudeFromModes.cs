/*
 * Extrusion origins, where center aliases Center and Z aliases FromZ, so each pair shares one
 * value.
 */
namespace MiraRa
{
    public enum ExtrudeFromModes
    {
        Start,
        Center,
        center = Center,
        End,
        Base,
        Front,
        CenterOfTextOrPoint,
        MinExtreme,
        MinusOneToPlusOne,
        FromZ,
        Z = FromZ
    }
}
