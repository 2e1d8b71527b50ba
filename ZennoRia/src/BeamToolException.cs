using System;

namespace ZennoRia
{
    /// <summary>
    /// Error raised by the program's own model code; it carries text attachments (such as the
    /// XML of the object that failed) so the failing state can be reproduced from a report.
    /// </summary>
    public class BeamToolException : ApplicationException
    {
        public string[] Attachments { get; }

        public BeamToolException(string message, Exception innerException, string[] attachments)
            : base(message, innerException)
        {
            Attachments = attachments ?? new string[0];
        }

        public override string ToString()
        {
            return base.ToString() + "\n" + string.Join("\n", Attachments);
        }
    }
}
