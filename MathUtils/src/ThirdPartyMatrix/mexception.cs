/*
 * Exception type for the matrix code that adds no state of its own; every constructor hands its
 * arguments unchanged to the matching Exception constructor.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;


namespace ThirdPartyMatrix
{
    public class MException : Exception
    {
        public MException(string Message) : base(Message)
        { }
        public MException() : base()
        { }
        public MException(string message, Exception innerException) : base(message, innerException)
        { }
        /// <summary>
        /// Serialization constructor that lets the runtime rebuild the exception from
        /// SerializationInfo; it is protected, so subclasses can chain to it.
        /// </summary>
        [SecuritySafeCritical]
        protected MException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
