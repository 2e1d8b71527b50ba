namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// One cloud account the signed-in user may run jobs under.
    /// </summary>
    public class AccountDetails
    {
    }
}
