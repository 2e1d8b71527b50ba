namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// A new simulation job to submit to the cloud, sent to the console as JSON.
    /// </summary>
    public class JobSubmit
    {
    }
}
