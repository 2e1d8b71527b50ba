namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// State of one simulation job on the cloud.
    /// </summary>
    public class JobDetails
    {
    }
}
