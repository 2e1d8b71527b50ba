using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SYTAREX.Services
{
    /// <summary>
    /// Provides general authentication utilities
    /// </summary>
    public static class Authentication
    {
        /// <summary>
        /// Generates a one-way hash from the provided password
        /// </summary>
        /// <param name="password">plain-text password string</param>
        /// <returns>A byte array containing the password hash</returns>
        public static byte[] GeneratePasswordHash(string password)
        {
            SHA256Managed shash = new SHA256Managed();
            // The UTF-8 bytes are hashed, so the same password always yields the same 32-byte
            // digest. Changing the encoding would change every stored hash.
            byte[] byteArrPassword = Encoding.UTF8.GetBytes(password);
            return shash.ComputeHash(byteArrPassword);
        }
    }
}
