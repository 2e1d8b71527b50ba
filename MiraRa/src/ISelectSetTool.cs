namespace MiraRa
{
    /// <summary>
    /// Marks a tool that works on the current selection, so starting it keeps the selection.
    /// </summary>
    public interface ISelectSetTool
    {
    }
}
