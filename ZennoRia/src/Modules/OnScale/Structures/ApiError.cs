namespace ZennoRia.Modules.OnScale.Structures
{
    /// <summary>
    /// Status that the console returns first with every reply; an errorCode of 300 or more is a
    /// failure (for example, not signed in).
    /// </summary>
    public class ApiError
    {
        public int errorCode;
        public string errorMessage;

        public override string ToString()
        {
            return errorCode + ": " + errorMessage;
        }
    }
}
