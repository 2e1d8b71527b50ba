namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// A cloud file to download, sent to the console as JSON and returned with each progress report.
    /// </summary>
    public class FileDownloadDetails
    {
    }
}
