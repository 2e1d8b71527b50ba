/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace MiraRa.Utilities
{
    internal class GeometryConstruction
    {

        public GeometryConstruction()
        {
        }
    }
}
