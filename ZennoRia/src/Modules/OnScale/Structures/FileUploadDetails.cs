namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// A file to upload to the simulation cloud, sent to the console as JSON and returned with each progress report.
    /// </summary>
    public class FileUploadDetails
    {
    }
}
