namespace MiraRa
{
    public enum GeometryCategories
    {
        None,
        Unnamed,
        Weld,
        Mechanical,
        Line,
        BeamAxisLine,
        Beams,
        UtilityPlane,
        Property,
        Specialty,
        Miscellaneous,
        ToolGeometry,
        DoNotToSnap,
        NotAvailable
    }
}
