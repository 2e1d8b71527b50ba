namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// Which cloud portal the console talks to; sent to it by name.
    /// </summary>
    public enum PortalTarget
    {
        Production
    }
}
