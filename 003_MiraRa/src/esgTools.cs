namespace MiraRa
{
    public enum esgTools
    {
        None,
        Arrow,
        Select = Arrow,
        Pan,
        LinkInspector
    }
}
