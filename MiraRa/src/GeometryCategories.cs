namespace MiraRa
{
    /// <summary>
    /// Flags: a graphic may belong to several categories, tested with &amp;.
    /// </summary>
    [System.Flags]
    public enum GeometryCategories
    {
        None = 0,
        Unnamed = 1,
        Weld = 2,
        Mechanical = 4,
        Line = 8,
        BeamAxisLine = 16,
        Beams = 32,
        UtilityPlane = 64,
        Property = 128,
        Specialty = 256,
        Miscellaneous = 512,
        ToolGeometry = 1024,
        DoNotToSnap = 2048,
        NotAvailable = 4096
    }
}
