/*
 * Wraps ProtectedData with CurrentUser scope, so protected data can be unprotected under the same
 * user account. The string overloads protect UTF-16 bytes and carry the result as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SYTAREX.Services.Security
{
    public class Protector
    {
        public static byte[] Protect(byte[] data)
        {
            return ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
        }

        public static string Protect(string secret)
        {
            return Convert.ToBase64String(Protect(Encoding.Unicode.GetBytes(secret)));
        }

        /// <summary>
        /// Reverses Protect(string): Base64-decodes, unprotects, then decodes UTF-16; malformed
        /// Base64 throws FormatException.
        /// </summary>
        public static string Unprotect(string secret)
        {
            var binary = Unprotect(Convert.FromBase64String(secret));
            return Encoding.Unicode.GetString(binary);
        }

        public static byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
        }
    }
}
