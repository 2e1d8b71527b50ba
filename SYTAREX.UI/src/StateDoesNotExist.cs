using System;

namespace SYTAREX.UI
{
    /// <summary>
    /// Just decorating an base exception with what I've found to be more intuitive nomenclature.
    /// </summary>
    public class StateDoesNotExist : Exception
    {
        /// <summary>
        /// This carries only a message; no inner exception can be attached.
        /// </summary>
        public StateDoesNotExist(string message) : base(message)
        {

        }
    }
}
