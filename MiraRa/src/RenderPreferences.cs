namespace MiraRa
{
    /// <summary>
    /// This static class stores values used in various geometries
    /// </summary>
    public static class RenderPreferences
    {
        ///<summary>
        ///This is the dimension format for dimensions
        ///</summary>
        public static string DimensionFormat = "{0:0.00}mm ({1:0.000}in)";
        ///<summary>
        ///This is the dimension format for dimensions with no units. will be used to display without units
        ///</summary>

        public static string DimensionFormatNoUnit = "{0:0.00} ({1:0.000})";
    }
}
