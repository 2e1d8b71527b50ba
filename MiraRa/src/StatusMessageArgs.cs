namespace MiraRa
{
    /// <summary>
    /// Handler for the status-bar messages a surface raises (prompts and cursor position).
    /// </summary>
    public delegate void StatusMessageArgs(string Message);
}
