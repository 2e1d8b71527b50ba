namespace MiraRa
{
    public enum TextScaleModes
    {
        /// <summary>
        /// Object is zero and so the default of any unset field.
        /// </summary>
        Object,
        Screen
    }
}
