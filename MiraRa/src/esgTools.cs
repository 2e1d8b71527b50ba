namespace MiraRa
{
    public enum esgTools
    {
        Arrow,
        Select = Arrow,
        // CurrentTool reads back only Arrow or Pan, so a designer's None is the arrow tool.
        None = Arrow,
        Pan,
        LinkInspector
    }
}
