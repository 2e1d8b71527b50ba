using System;

namespace SYTAREX
{
    /// <summary>
    /// Structure that identifies the operational environment the code is running in
    /// </summary>
    public static class OperationalContext
    {
        /// <summary>
        /// When an error occurs  this holds string with additional information about what was going on at the time.
        /// </summary>
        public static String OpInfo { get; set; } = "";

        /// <summary>
        /// The name of the user, or application name
        /// </summary>
        public static String UserFullName { get; set; } = "";

        /// <summary>
        /// the User EMail address
        /// </summary>
        public static String UserEMail { get; set; } = "";

        /// <summary>
        /// User phone number
        /// </summary>
        public static String UserPhone { get; set; } = "";

    }
}
