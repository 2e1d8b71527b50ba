namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// One entry of a cloud file list (user, job or simulation files).
    /// </summary>
    public class CloudFile
    {
    }
}
